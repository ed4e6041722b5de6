/*
 * Draws one or more Y series against a shared X list as lines and wraps the grid in a bordered
 * flow-document Section. The constructor only stores titles, data and legend names. GetChart lays
 * the grid out at a fixed size, validates the data and builds linear axes from the combined
 * ranges. It then draws each series in palette order and builds one legend pane from cloned
 * templates, giving legend entry i the same colour as Y list i.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using calnoVio.Report.Reports.Charts.Common;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Interaction logic for BaseLineChart.xaml
    /// </summary>
    public partial class BaseLineChart : Grid
    {
        private List<string> legendNames;
        private List<double> xList;
        private List<List<double>> yLists;

        /// <summary>
        /// The lists are stored by reference and are not read until GetChart.
        /// </summary>
        public BaseLineChart(string chartTitle, string modelTitle, string xAxisName, string yAxisName, List<string> legendNames, List<double> xList, List<List<double>> yLists)
        {
            InitializeComponent();
            txtTitle.Text = chartTitle;
            txtModelTitle.Text = modelTitle;
            txtXAxis.Text = xAxisName;
            txtYAxis.Text = yAxisName;
            this.legendNames = legendNames;
            this.xList = xList;
            this.yLists = yLists;
        }

        public Section GetChart()
        {
            Size s = new Size(604.8, 288);
            Rect r = new Rect(s);

            this.Measure(s);
            this.Arrange(r);

            // X and Y ranges
            Range rangeX = new Range(xList);
            Range rangeY = new Range();

            // Verify that all Y lists are the same size as the X list and possibly determine ranges
            var xCount = xList.Count;
            // Every Y list must have exactly as many values as xList; the first mismatch throws
            // before any axis or line is drawn. With 10 X values, a Y list of 9 values throws.
            foreach (var yList in yLists)
            {
                if (yList.Count != xCount)
                {
                    throw new System.ApplicationException("Invalid line chart data. Lists are not the same size!");
                }

                rangeY.Merge(yList);
            }

            if (rangeX.NotValid || rangeY.NotValid)
            {
                throw new System.ApplicationException("From BaseLineChart: Invalid chart input data.");
            }

            // Same tick settings as the linear axes in BaseChart; the returned ranges replace the
            // data ranges for the conversion below.
            rangeX = AxisHelper.BuildAxis(paneXTicks, rangeX, new TickInterval(2, 2, 1), isX: true);
            rangeY = AxisHelper.BuildAxis(paneYTicks, rangeY, new TickInterval(10, 1, 10), false);

            for (var i = 0; i < yLists.Count; i++)
            {
                // Each series takes its colour from the palette by the Y list's position, with no
                // explicit brush.
                LineChartData lcd = new LineChartData(canvasChart, ChartConstants.Series_Colors[i], xList, yLists[i]);
                lcd.ConvertToGraphData(rangeX, rangeY);
                lcd.Draw();
            }

            // Save current visual state of lineLegend/txtLegend (so we can re-draw later, with modifications)
            string lineStr = XamlWriter.Save(lineLegend);
            lineStr = lineStr.Replace("Name=\"lineLegend\" ", ""); // For some reason XamlReader doesn't like it when you name the object AFTER you've created the save string. Who knows
            string txtStr = XamlWriter.Save(txtLegend);
            txtStr = txtStr.Replace("Name=\"txtLegend\" ", "");
            paneLegendOutter.Children.Clear();
            // The number of legend entries follows legendNames, independent of how many Y lists
            // were drawn.
            for (var i = 0; i < legendNames.Count; i++)
            {
                Line loadedLineLegend = (Line)XamlReader.Parse(lineStr);
                loadedLineLegend.Stroke = ChartConstants.Series_Colors[i];

                TextBlock loadedTxtLegend = (TextBlock)XamlReader.Parse(txtStr);
                loadedTxtLegend.Text = legendNames[i];
                loadedTxtLegend.Foreground = ChartConstants.Series_Colors[i];

                paneLegendOutter.Children.Add(loadedLineLegend);
                paneLegendOutter.Children.Add(loadedTxtLegend);
            }

            BlockUIContainer block = new BlockUIContainer();
            block.Child = this;

            // Unlike BaseChart.GetChart, this returns a Section whenever it does not throw; it
            // never returns null.
            Section s1 = new Section();
            s1.Margin = new Thickness(0.0, 10, 0.0, 0.0);
            s1.BorderBrush = Brushes.Black;
            s1.BorderThickness = new Thickness(1);
            s1.Blocks.Add(block);

            return s1;
        }
    }
}

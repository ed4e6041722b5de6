/*
 * Builds a fixed-size chart grid and turns it into a flow-document Section. Callers first register
 * series through the Add* methods, which wrap each data set in an AbstractChartData subclass bound
 * to canvasChart, and supply legends through a constructor or SetLegends. GetChart then clones the
 * legend templates into two panes and lays the grid out. It merges the series ranges into X and Y
 * axes, linear or logarithmic per IsXLog/IsYLog, draws each visible series and wraps the grid in a
 * bordered Section.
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
    /// Interaction logic for BaseChart.xaml
    /// </summary>
    public partial class BaseChart : Grid
    {
        /// <summary>
        /// Legend entries rendered by GetChart; entries whose Brush is null get a palette colour
        /// filled in there.
        /// </summary>
        public List<LegendData> legendList;
        public List<AbstractChartData> chartDataList;
        /// <summary>
        /// Next position in ChartConstants.Series_Colors for the Add* overloads that take no brush;
        /// overloads given an explicit brush leave it unchanged.
        /// </summary>
        private int colorIndex;

        public bool IsXLog { get; set; }
        public bool IsYLog { get; set; }

        public BaseChart(string chartTitle, string modelTitle, string xAxisName, string yAxisName, List<string> legendNames) : this(chartTitle, modelTitle, xAxisName, yAxisName)
        {
            legendList = new List<LegendData>();
            for (int i = 0; i < legendNames.Count; i++)
            {
                // Colours cycle by index modulo the palette length, so with a palette of N
                // colours, legend entry N reuses colour 0.
                Brush brush = ChartConstants.Series_Colors[i % ChartConstants.Series_Colors.Length];
                legendList.Add(new LegendData() { Title = legendNames[i], Brush = brush });
            }
        }

        public BaseChart(string chartTitle, string modelTitle, string xAxisName, string yAxisName, List<LegendData> legends) : this(chartTitle, modelTitle, xAxisName, yAxisName)
        {
            legendList = legends;
        }

        #region Log features

        /// <summary>
        /// Each starts at int.MinValue and is passed as is to AxisHelper.BuildLogAxis, the X pair
        /// when IsXLog is set and the Y pair when IsYLog is set.
        /// </summary>
        public int MinXLog = int.MinValue;
        public int MaxXLog = int.MinValue;
        public int MinYLog = int.MinValue;
        public int MaxYLog = int.MinValue;
        #endregion

        /// <summary>
        /// Base constructor that the legend-taking overloads chain to; it fills the title and axis
        /// labels and starts an empty series list, while legendList stays null until a legend
        /// overload or SetLegends assigns it, which GetChart needs before it runs.
        /// </summary>
        public BaseChart(string chartTitle, string modelTitle, string xAxisName, string yAxisName)
        {
            InitializeComponent();
            txtTitle.Text = chartTitle;
            txtModelTitle.Text = modelTitle;
            txtXAxis.Text = xAxisName;
            txtYAxis.Text = yAxisName;
            chartDataList = new List<AbstractChartData>();
        }

        /// <summary>
        /// Stores the caller's list reference, so the brushes GetChart fills in for null entries
        /// show up in the caller's list too.
        /// </summary>
        public void SetLegends(List<LegendData> legends)
        {
            legendList = legends;
        }

        public void AddLineData(List<double> xList, List<double> yList)
        {
            // Takes the current palette colour and advances colorIndex, so series added one after
            // another through brushless overloads get colours 0, 1, 2 and so on.
            chartDataList.Add(new LineChartData(canvasChart, ChartConstants.Series_Colors[colorIndex++], xList, yList));
        }

        public void AddCircleData(double r)
        {
            chartDataList.Add(new CircleChartData(canvasChart, ChartConstants.Series_Colors[colorIndex++], r));
        }

        public void AddCircleData(double r, Brush brush)
        {
            chartDataList.Add(new CircleChartData(canvasChart, brush, r));
        }

        public void AddPointData(double r, double x = 0, double y = 0)
        {
            chartDataList.Add(new PointChartData(canvasChart, ChartConstants.Series_Colors[colorIndex++], r, x, y));
        }

        public void AddPointData(double r, Brush brush, double x = 0, double y = 0)
        {
            chartDataList.Add(new PointChartData(canvasChart, brush, r, x, y));
        }

        public void AddPointData(List<double> xList, List<double> yList)
        {
            chartDataList.Add(new PointChartData(canvasChart, ChartConstants.Series_Colors[colorIndex++], xList, yList));
        }

        public void AddPointData(List<double> xList, List<double> yList, Brush brush)
        {
            chartDataList.Add(new PointChartData(canvasChart, brush, xList, yList));
        }

        public void AddPolygonData(List<double> xList, List<double> yList)
        {
            chartDataList.Add(new PolygonChartData(canvasChart, ChartConstants.Series_Colors[colorIndex++], xList, yList));
        }

        public void AddPolygonData(List<double> xList, List<double> yList, Brush brush)
        {
            chartDataList.Add(new PolygonChartData(canvasChart, brush, xList, yList));
        }
        
        public void AddHashFilledPolygonData(List<double> xList, List<double> yList)
        {

            // A new ResourceDictionary is loaded from the component resource on every call; the
            // brush is looked up under the key "hatchBrush", and the as-cast yields null if that
            // entry is not a Brush.
            var resourceDictionary = new ResourceDictionary() { Source = new Uri("/ioReportLib;component/Reports/Charts/Common/Brushes.xaml", UriKind.RelativeOrAbsolute) };
            var hatchBrush = resourceDictionary["hatchBrush"] as Brush;

            // This constructor overload takes the hatch fill, Brushes.DarkRed and 1 in place of a
            // single series brush; colorIndex is not advanced.
            chartDataList.Add(new PolygonChartData(canvasChart, hatchBrush, Brushes.DarkRed, 1, xList, yList));
        }

        /// <summary>
        /// Returns null when no series has points; the legend panes are still rebuilt and the grid
        /// laid out in that case.
        /// </summary>
        public Section GetChart()
        {
            Section retSection = null;

            Size s = new Size(604.8, 288);
            Rect r = new Rect(s);

            int i;

            // Each legend template is serialized to XAML once, so every entry below can get a
            // fresh copy by parsing the string; the Name attribute is stripped from each string
            // before parsing.
            string str1 = XamlWriter.Save(lineLegend);
            str1 = str1.Replace("Name=\"lineLegend\" ", ""); // For some reason XamlReader doesn't like it when you name the object AFTER you've created the save string. Who knows

            string str2 = XamlWriter.Save(lineLegend1);
            str2 = str2.Replace("Name=\"lineLegend1\" ", "");

            string str3 = XamlWriter.Save(txtLegend);
            str3 = str3.Replace("Name=\"txtLegend\" ", "");

            string str4 = XamlWriter.Save(txtLegend1);
            str4 = str4.Replace("Name=\"txtLegend1\" ", "");

            // The template strings are captured before the panes are emptied.
            paneLegendOutter.Children.Clear();
            paneLegendOutter1.Children.Clear();

            for (i = 0; i < legendList.Count; i++)
            {
                LegendData ld = legendList[i];

                Line line = null;

                // The first Count/2 entries (integer division) use the first template pair and go
                // to paneLegendOutter; the rest go to paneLegendOutter1. With 5 entries, indices 0
                // and 1 go to the first pane and 2 to 4 to the second; a single entry goes to the
                // second pane.
                if (i < legendList.Count / 2) line = XamlReader.Parse(str1) as Line;
                else line = XamlReader.Parse(str2) as Line;

                if (ld.Brush == null)
                {
                    // The chosen colour is written back into the LegendData object, so it stays in
                    // legendList after this call.
                    ld.Brush = ChartConstants.Series_Colors[i];
                }


                if (line != null)
                    line.Stroke = ld.Brush;

                TextBlock txtBlock = null;

                if (i < legendList.Count / 2) txtBlock = XamlReader.Parse(str3) as TextBlock;
                else txtBlock = XamlReader.Parse(str4) as TextBlock;

                if (txtBlock != null)
                {
                    txtBlock.Text = ld.Title;
                    txtBlock.Foreground = ld.Brush;
                }

                if (i < legendList.Count / 2)
                {
                    if (line != null)
                        paneLegendOutter.Children.Add(line);
                    if (txtBlock != null)
                        paneLegendOutter.Children.Add(txtBlock);
                }
                else
                {
                    if (line != null)
                        paneLegendOutter1.Children.Add(line);
                    if (txtBlock != null)
                        paneLegendOutter1.Children.Add(txtBlock);
                }
            }

            // Layout runs at the fixed size after the legend panes are filled and before the axes
            // are built and the series converted.
            this.Measure(s);
            this.Arrange(r);

            // Build x-axis from input data
            Range rangeX = new Range();
            Range rangeY = new Range();
            // Something is drawn only if at least one series has points; otherwise the method
            // returns null instead of a section.
            if (chartDataList.Exists(c => c.ListHasPoints()))
            {
                foreach (AbstractChartData c in chartDataList)
                {
                    // Build X axis with union of ALL x coordinate ranges
                    rangeX.Merge(c.GetXRange());

                    // Only series flagged UserYRange feed the Y range, while every series feeds
                    // the X range.
                    if (c.UserYRange)
                    {
                        rangeY.Merge(c.GetYRange());
                    }
                }

                if (IsXLog)
                {
                    // The builder returns the range the axis actually uses; it replaces the merged
                    // data range and is the one the series are converted against.
                    rangeX = AxisHelper.BuildLogAxis(paneXTicks, rangeX, true, true, MinXLog, MaxXLog);
                }
                else
                {
                    rangeX = AxisHelper.BuildAxis(paneXTicks, rangeX, new TickInterval(2, 2, 1), isX: true);
                }


                if (IsYLog)
                {
                    rangeY = AxisHelper.BuildLogAxis(paneYTicks, rangeY, false, true, MinYLog, MaxYLog);
                }
                else
                {
                    rangeY = AxisHelper.BuildAxis(paneYTicks, rangeY, new TickInterval(10, 1, 10), false);
                }

                foreach (AbstractChartData c in chartDataList)
                {
                    // Hidden series are skipped here but have already contributed to the axis
                    // ranges above.
                    if (c.ShowData)
                    {
                        // Convert to graph coordinates
                        c.ConvertToGraphData(rangeX, rangeY);
                        // Draw RecordData
                        c.Draw();
                    }
                }

                // Prepare chart for Word document insertion
                BlockUIContainer block = new BlockUIContainer();
                // The grid itself becomes the container's child, so the returned Section holds
                // this element.
                block.Child = this;

                retSection = new Section();
                retSection.Margin = new Thickness(0.0, 10, 0.0, 0.0);
                retSection.BorderBrush = Brushes.Black;
                retSection.BorderThickness = new Thickness(1);
                retSection.Blocks.Add(block);
            }

            return retSection;
        }
    }
}

/*
 * Draws one circle per value in RadiusList on a square chart whose axes both span from minus to
 * plus the largest radius, with a gray legend entry for each circle taken from LegendList. Drawing
 * runs once, on the first layout pass, going from Grid_LayoutUpdated through WireData to
 * DrawChart. RadiusList and LegendList must be filled before that pass, and LegendList needs at
 * least as many labels as there are radii. The constructor saves the XAML legend line and text as
 * templates so AddLegend can build fresh copies. The helpers at the end drop NaN or infinite x/y
 * pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ScObj;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    public partial class PoolDiameterChart : Grid
    {
        #region CTOR
        public PoolDiameterChart()
        {
            this.InitializeComponent();
            txtXAxis.Text = $"X Coordinate, {UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";
            txtYAxis.Text = $"Y Coordinate., {UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";
            this.LegendList = new List<string>();
            // The designer legend line is serialized as a template, and its Name attribute is then
            // stripped so each parsed copy is an unnamed element.
            legendLineTemp = System.Windows.Markup.XamlWriter.Save(lineLegend);
            legendLineTemp = legendLineTemp.Replace("Name=\"lineLegend\" ", "");
            legendTextTemp = System.Windows.Markup.XamlWriter.Save(txtLegend);
            legendTextTemp = legendTextTemp.Replace("Name=\"txtLegend\" ", "");
            // The template elements are cleared once saved, so only entries generated by AddLegend
            // appear.
            paneLegendOutter.Children.Clear();
            paneLegendOutter2.Children.Clear();
        }
        

        #endregion

        #region Properties

        /// <summary>
        /// Each radius becomes one circle, drawn and given a legend entry in list order.
        /// </summary>
        public List<double> RadiusList { get; set; }
        public string ModelKey { get; set; }
        public string Msg { get; set; }
        /// <summary>
        /// Starts empty and is filled by callers. Entry i labels RadiusList[i].
        /// </summary>
        public List<string> LegendList { get; private set; }
        private Range xRange;
        private Range yRange;
        private string legendLineTemp;
        private string legendTextTemp;
        private bool hasDataWired = false;

        #endregion

        #region Public and private functions

        /// <summary>
        /// Add one curve legend
        /// </summary>
        /// <param name="brush"></param>
        /// <param name="text"></param>
        private void AddLegend(Brush brush, string text)
        {
            Line line = System.Windows.Markup.XamlReader.Parse(legendLineTemp) as Line;
            line.Stroke = brush;

            TextBlock tbText = System.Windows.Markup.XamlReader.Parse(legendTextTemp) as TextBlock;
            tbText.Text = text;
            tbText.Foreground = brush;

            // Each entry adds two children. The first panel therefore takes five entries (count 0,
            // 2, 4, 6, 8 before adding), and the sixth entry onward goes to the second panel.
            if (paneLegendOutter.Children.Count < 10)
            {
                paneLegendOutter.Children.Add(line);
                paneLegendOutter.Children.Add(tbText);
            }
            else
            {
                paneLegendOutter2.Children.Add(line);
                paneLegendOutter2.Children.Add(tbText);
            }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Wire the data after layout has updated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            this.WireData();
        }

        private void WireData()
        {
            // LayoutUpdated fires on every layout pass, so this flag makes drawing one-shot.
            // Changes to RadiusList after the first pass are not redrawn.
            if (!hasDataWired)
            {
                // The flag is set before drawing, so a throw in DrawChart is not retried on later
                // layout passes.
                hasDataWired = true;
                DrawChart();
            }
        }

        private void DrawChart()
        {
            // An empty RadiusList makes Max throw. Both axes use the largest radius so every
            // circle fits and the chart stays square.
            double nMax = RadiusList.Max();
            xRange = new Range(-nMax, nMax);
            yRange = new Range(-nMax, nMax);

            if (xRange.NotValid || yRange.NotValid)
            {
                throw new ApplicationException("Invalid pool diameter chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            // The ranges returned by BuildAxis replace the raw ones, and the circles are mapped
            // with these returned ranges.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36, 72);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1,10), false, false, "0.#####", 36, 72);
            for (int i = 0; i < RadiusList.Count; i++)
            {
                SolidColorBrush color = new SolidColorBrush();
                // Successive circles get darker grays. For example, i=0 gives 230, i=1 gives 205,
                // and i=9 gives 5.
                int code = (25 * (10 - i) - 20) % 255;
                color.Color = Color.FromArgb(255, (byte)code, (byte)code, (byte)code);
                CircleChartData circle = new CircleChartData(canvasChart, color, RadiusList[i]);
                circle.ConvertToGraphData(xRange, yRange);
                circle.Draw();
                // Throws if LegendList has fewer entries than RadiusList.
                AddLegend(color, LegendList[i]);
            }
        }
        #endregion

        #region Helper

        /// <summary>
        /// Returns true for NaN and for both positive and negative infinity.
        /// </summary>
        private static bool DataNotValid(double d)
        {
            if (double.IsNaN(d))
            {
                return true;
            }
            if (double.IsInfinity(d))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Remove data that is not valid, such as infinity and nan
        /// </summary>
        /// <param name="xList"></param>
        /// <param name="yList"></param>
        /// <param name="newXList"></param>
        /// <param name="newYList"></param>
        private static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList, out List<double> newYList)
        {
            // A pair is kept only when both values are finite. For example, x [1, NaN, 3] with y
            // [4, 5, ∞] gives [1] and [4].
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());
            int num = xList.Count();
            // Lists of different lengths throw before any filtering.
            if (yList.Count() != xList.Count)
            {
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            }

            for (int j = 0; j < num; j++)
            {
                if (!PoolDiameterChart.DataNotValid(xList[j]) && !PoolDiameterChart.DataNotValid(yList[j]))
                {
                    newXList.Add(xList[j]);
                    newYList.Add(yList[j]);
                }
            }
        }
      
        #endregion
    }
}

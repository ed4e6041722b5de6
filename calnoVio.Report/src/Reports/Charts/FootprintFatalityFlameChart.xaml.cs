/*
 * Draws, on the first layout pass only, one red-shaded circle and legend entry per value in
 * RadiusList, then a single dark red rectangle (RectW by RectL) or circle (Radius). Both axes
 * start from minus to plus the largest radius and are then rebuilt by AxisHelper. All data
 * properties must be set before the control first lays out, because the drawing is never repeated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ScObj;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{

    public partial class FootprintFatalityFlameChart : Grid
    {
        private Range xRange;
        private Range yRange;

        public List<double> RadiusList { get; set; }
        public bool IsRect { get; set; }
        public double RectW { get; set; }
        public double RectL { get; set; }
        public double Radius { get; set; }
        public string ModelKey { get; set; }
        public string Msg { get; set; }
        /// <summary>
        /// Indexed in step with RadiusList, so it needs an entry for every radius; callers fill it
        /// with Add because the setter is private.
        /// </summary>
        public List<string> LegendList { get; private set; }


        #region constructor

        public FootprintFatalityFlameChart()
        {
            InitializeComponent();
            this.txtXAxis.Text = string.Format("Downwind Distance., {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
            this.txtYAxis.Text = string.Format("Crosswind Distance., {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));

            this.LegendList = new List<string>();

            // The XAML legend line and text become templates; removing the Name attribute keeps
            // each parsed copy from carrying that name.
            this.legendLineTemp = XamlWriter.Save(this.lineLegend);
            this.legendLineTemp = this.legendLineTemp.Replace("Name=\"lineLegend\" ", "");

            this.legendTextTemp = XamlWriter.Save(this.txtLegend);
            this.legendTextTemp = this.legendTextTemp.Replace("Name=\"txtLegend\" ", "");

            // Drops the first two legend children; AddLegend inserts before the two children left
            // at the end.
            this.paneLegendOutter.Children.RemoveRange(0, 2);
        }

        #endregion


        private void AddLegend(Brush brush, string text)
        {
            Line line = XamlReader.Parse(this.legendLineTemp) as Line;
            line.Stroke = brush;

            TextBlock block = XamlReader.Parse(this.legendTextTemp) as TextBlock;
            block.Text = text;
            block.Foreground = brush;

            // Both inserts use one index, so the line lands before its text. With only the two
            // trailing children, insertAt is 0 and the next call uses 2, so entries stay in call
            // order.
            int insertAt = this.paneLegendOutter.Children.Count - 2;
            this.paneLegendOutter.Children.Insert(insertAt, block);
            this.paneLegendOutter.Children.Insert(insertAt, line);
        }

        private string legendLineTemp;
        private string legendTextTemp;


        /// <summary>
        /// Layout runs repeatedly; WireData turns it into a single draw.
        /// </summary>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            this.WireData();
        }

        private bool hasDataWired = false;

        private void WireData()
        {
            if (this.hasDataWired == false)
            {
                // The flag is set before drawing, so a throw from DrawChart is not retried on
                // later passes.
                this.hasDataWired = true;
                this.DrawChart(); 
            }
        }

        private void DrawChart()
        {
            // Max throws on an empty RadiusList, so at least one radius is required.
            var r = this.RadiusList.Max();
            this.xRange = new Range(-r, r);
            this.yRange = new Range(-r, r);

            if (this.xRange.NotValid || this.yRange.NotValid)
            {
                throw new ApplicationException("Invalid Footprint Fatality Flame Chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            // Later mapping uses the range BuildAxis returns, not the symmetric one built above.
            this.xRange = AxisHelper.BuildAxis(
                this.paneXTicks,
                this.xRange,
                new TickInterval(2,2,1),
                true,
                false,
                "0.#####",
                36, 72);
            this.yRange = AxisHelper.BuildAxis(
                this.paneYTicks,
                this.yRange,
                new TickInterval(10,1,10),
                false,
                false,
                "0.#####",
                36, 72);

            for (var i = 0; i < this.RadiusList.Count; i++)
            {
                SolidColorBrush brush = new SolidColorBrush();
                // With three radii, c is 153, 102 and 51 for i = 0, 1 and 2, so later circles are
                // deeper red. With five radii the first gives 255 % 255 = 0, pure red, so the
                // shades cycle every five.
                var c = (this.RadiusList.Count - i) * 255 / 5 % 255;
                brush.Color = Color.FromArgb(255, 255, (byte)c, (byte)c);
                CircleChartData data = new CircleChartData(
                    this.canvasChart,
                    brush,
                    this.RadiusList[i]);
                data.ConvertToGraphData(this.xRange, this.yRange);
                data.Draw();
                this.AddLegend(brush, this.LegendList[i]);
            }

            SolidColorBrush brush2 = new SolidColorBrush();
            brush2.Color = Colors.DarkRed;
            if (this.IsRect)
            {
                RectChartData data2 = new RectChartData(
                    this.canvasChart,
                    brush2,
                    this.RectW, this.RectL);
                data2.ConvertToGraphData(this.xRange, this.yRange);
                data2.Draw();
            }
            else
            {
                CircleChartData data2 = new CircleChartData(
                    this.canvasChart,
                    brush2,
                    this.Radius);
                data2.ConvertToGraphData(this.xRange, this.yRange);
                data2.Draw();
            }
        }
    }
}

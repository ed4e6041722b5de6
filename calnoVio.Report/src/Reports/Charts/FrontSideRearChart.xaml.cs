using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using calnoVio.ioUnit;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ScObj;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Front, side and rear wall loadings of a building against time (ms).
    /// </summary>
    public partial class FrontSideRearChart : Grid
    {
        public List<double> xfrontList { get; set; }
        public List<double> FrontList { get; set; }
        public List<double> xsideList { get; set; }
        public List<double> SideList { get; set; }
        public List<double> xrearList { get; set; }
        public List<double> RearList { get; set; }

        public FrontSideRearChart()
        {
            InitializeComponent();
            txtXAxis.Text = string.Format("Time. {0}", "ms");
            txtYAxis.Text = string.Format("Overpressure. {0}", UnitTool.GetCurrentUnitDisplay(UnitEnum.AbsolutePressure));
        }

        /// <summary>
        /// LayoutUpdated fires on every layout pass; the chart is drawn on the first, once the
        /// canvases have their sizes.
        /// </summary>
        private bool hasDataWired = false;
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            if (hasDataWired)
                return;
            hasDataWired = true;
            ChartSeriesDrawer.Draw(canvasChart, paneXTicks, paneYTicks, false,
                new LineChartData(canvasChart, Brushes.Blue, xfrontList, FrontList),
                new LineChartData(canvasChart, Brushes.Green, xsideList, SideList),
                new LineChartData(canvasChart, Brushes.Red, xrearList, RearList));
        }
    }
}

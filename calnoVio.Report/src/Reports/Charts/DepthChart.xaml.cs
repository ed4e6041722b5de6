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
    /// Average pool liquid depth against time.
    /// </summary>
    public partial class DepthChart : Grid
    {
        public string ModelKey { get; set; }
        public List<double> AxialDistanceList { get; set; }
        public List<double> DepthList { get; set; }

        public DepthChart()
        {
            InitializeComponent();
            txtXAxis.Text = string.Format("Time. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
            txtYAxis.Text = string.Format("Average Pool Liquid Depth. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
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
                new LineChartData(canvasChart, Brushes.Blue, AxialDistanceList, DepthList));
        }
    }
}

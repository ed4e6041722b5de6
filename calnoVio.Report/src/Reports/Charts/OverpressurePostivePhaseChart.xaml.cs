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
    /// Overpressure against time (ms) in the positive phase.
    /// </summary>
    public partial class OverpressurePostivePhaseChart : Grid
    {
        public List<double> AxialDistanceList { get; set; }
        public List<double> dpList { get; set; }

        public OverpressurePostivePhaseChart()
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
                new LineChartData(canvasChart, Brushes.Blue, AxialDistanceList, dpList));
        }
    }
}

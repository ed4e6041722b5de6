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
    /// Overpressure against area on a log axis: the profile (log10 areas in AxialDistanceList) and the "Op" values at the areas of AdList. The caller shows the legends it uses.
    /// </summary>
    public partial class OverpressureAreaChart : Grid
    {
        public string ModelKey { get; set; }
        public List<double> AxialDistanceList { get; set; }
        public List<double> xDistanceList { get; set; }
        public List<double> AdList { get; set; }
        public List<double> oppList { get; set; }
        public List<double> opcList { get; set; }

        public OverpressureAreaChart()
        {
            InitializeComponent();
            txtXAxis.Text = string.Format("Area. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA));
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
            // The "Op" values stand at the areas of AdList, or of the profile when AdList is not set.
            var opcX = AdList ?? AxialDistanceList;
            ChartSeriesDrawer.Draw(canvasChart, paneXTicks, paneYTicks, true,
                new LineChartData(canvasChart, Brushes.Blue, AxialDistanceList, oppList),
                new LineChartData(canvasChart, Brushes.Green, opcX, opcList));
        }
    }
}

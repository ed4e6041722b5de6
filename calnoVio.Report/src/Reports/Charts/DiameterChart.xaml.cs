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
    /// Pool diameter against time; the "hcfp" model adds a second diameter series with its own times.
    /// </summary>
    public partial class DiameterChart : Grid
    {
        public string ModelKey { get; set; }
        public List<double> AxialDistanceList { get; set; }
        public List<double> DiameterList { get; set; }
        public List<double> DAxialDistanceList { get; set; }
        public List<double> DDiameterList { get; set; }

        public DiameterChart(string model)
        {
            InitializeComponent();
            txtXAxis.Text = string.Format("Time. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
            txtYAxis.Text = string.Format("Pool Diameter. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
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
            if (DDiameterList != null && DDiameterList.Count > 0)
            {
                ddiam.Visibility = Visibility.Visible;
                ddiamLine.Visibility = Visibility.Visible;
            }
            ChartSeriesDrawer.Draw(canvasChart, paneXTicks, paneYTicks, false,
                new LineChartData(canvasChart, Brushes.Blue, AxialDistanceList, DiameterList),
                new LineChartData(canvasChart, Brushes.Red, DAxialDistanceList, DDiameterList));
        }
    }
}

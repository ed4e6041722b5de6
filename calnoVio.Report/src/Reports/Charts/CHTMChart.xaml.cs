/*
 * Plots the heat flows of one pool run as lines against a shared time axis in a WPF grid. The
 * caller fills the list properties after construction, and nothing is drawn until the first layout
 * pass. On that pass, Grid_LayoutUpdated hands every series to ChartSeriesDrawer in one call, each
 * paired with AxialDistanceList as its x values. The fire series' legend items are switched on
 * only when FireList has values.
 */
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
    /// The heat flows of a pool against time: solar, water and moisture, ground, bulk, convection and evaporation, plus fire for "hcfp".
    /// </summary>
    public partial class CHTMChart : Grid
    {
        public string ModelKey { get; set; }
        public List<double> AxialDistanceList { get; set; }
        public List<double> SolarList { get; set; }
        public List<double> WaterMoistureList { get; set; }
        public List<double> CondList { get; set; }
        public List<double> BulkList { get; set; }
        public List<double> ConList { get; set; }
        public List<double> EvapoList { get; set; }
        public List<double> FireList { get; set; }

        public CHTMChart(string model)
        {
            InitializeComponent();
            // Both axis titles take the unit display current at construction. A later unit change
            // does not retitle a chart that already exists.
            txtXAxis.Text = string.Format("Time. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
            txtYAxis.Text = string.Format("Heat Flow. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.POWER));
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
            // The flag is set before drawing. Adding shapes to canvasChart causes further layout
            // passes, and those return at once instead of drawing the series again.
            hasDataWired = true;
            // A null or empty FireList leaves fire and fireLine as they are, but its series is
            // still passed to the drawer with the others.
            if (FireList != null && FireList.Count > 0)
            {
                fire.Visibility = Visibility.Visible;
                fireLine.Visibility = Visibility.Visible;
            }
            // Colours pair with the lists in argument order: orange SolarList, blue
            // WaterMoistureList, brown CondList, green BulkList, purple ConList, teal EvapoList
            // and red FireList.
            ChartSeriesDrawer.Draw(canvasChart, paneXTicks, paneYTicks, false,
                new LineChartData(canvasChart, Brushes.Orange, AxialDistanceList, SolarList),
                new LineChartData(canvasChart, Brushes.Blue, AxialDistanceList, WaterMoistureList),
                new LineChartData(canvasChart, Brushes.Brown, AxialDistanceList, CondList),
                new LineChartData(canvasChart, Brushes.Green, AxialDistanceList, BulkList),
                new LineChartData(canvasChart, Brushes.Purple, AxialDistanceList, ConList),
                new LineChartData(canvasChart, Brushes.Teal, AxialDistanceList, EvapoList),
                new LineChartData(canvasChart, Brushes.Red, AxialDistanceList, FireList));
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace calnoVio.Report.Reports.Charts.Common
{
    /// <summary>
    /// Lays out the axes of a chart control from the ranges of its series, then maps and draws
    /// every series; series without valid points are left out.
    /// </summary>
    public static class ChartSeriesDrawer
    {
        /// <summary>
        /// With logX the x values are log10 values and the x axis shows decades.
        /// </summary>
        public static void Draw(Canvas canvasChart, Canvas paneXTicks, Canvas paneYTicks, bool logX, params AbstractChartData[] series)
        {
            var drawn = series.Where(s => s.ListHasPoints()).ToList();
            if (drawn.Count == 0)
                return;
            var xRange = new Range();
            var yRange = new Range();
            foreach (var s in drawn)
            {
                xRange.Merge(s.GetXRange());
                yRange.Merge(s.GetYRange());
            }
            xRange = logX ? AxisHelper.BuildLogAxis(paneXTicks, xRange, true, true)
                : AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36, 72);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);
            foreach (var s in drawn)
            {
                s.ConvertToGraphData(xRange, yRange);
                s.Draw();
            }
        }
    }
}

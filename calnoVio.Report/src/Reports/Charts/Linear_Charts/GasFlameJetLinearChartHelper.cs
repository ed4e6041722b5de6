/*
 * Builds report sections for flame jet results that are plain x-y lines. Each public getter names
 * two result entries and the unit converters for its axes. GetLineChart then reads both lists from
 * SuperHelper.Db, converts them and lets BaseChart render the section. GetJetCenterlineChart
 * instead hands the work to a chart view model. A null return means no section, and callers leave
 * it out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.DBObj;
using calnoVio.Report.Common;
using calnoVio.Report.Reports.Charts.ChartVM;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ScObj;
using Helpers;
using System.Windows.Documents;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts.Linear_Charts
{
    /// <summary>
    /// Linear-axis charts of the gas flame jet ("gfjet"): the radial profile and the centreline
    /// velocity, temperature and density against the jet path, read from
    /// "&lt;scenario&gt;.scenario.&lt;model&gt;.o.*", and the jet centreline profile.
    /// </summary>
    public static class GasFlameJetLinearChartHelper
    {
        public static Section GetRadialChart(string scName, string model)
        {
            // For scName "S1" and model "gfjet", this reads "S1.scenario.gfjet.o.r" as x and
            // "S1.scenario.gfjet.o.Ur" as y.
            return GetLineChart(scName, model, "Radial Profile", "o.r", "o.Ur",
                "Radial Distance", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH), UnitTool.ToLen, "Velocity", UnitTool.GetCurrentUnitDisplay(UnitConverter.VELOCITY), UnitTool.ToVelocity);
        }

        public static Section GetCenterlineVelocityChart(string scName, string model)
        {
            // All three centreline getters use "o.s" as their x entry, so they share one jet-path
            // axis. Only the y entry and its converter change.
            return GetLineChart(scName, model, "Centerline Flame Velocity", "o.s", "o.Uj",
                "Jet Path", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH), UnitTool.ToLen, "Flame Velocity", UnitTool.GetCurrentUnitDisplay(UnitConverter.VELOCITY), UnitTool.ToVelocity);
        }

        public static Section GetCenterlineTempChart(string scName, string model)
        {
            return GetLineChart(scName, model, "Centerline Flame Temperature", "o.s", "o.Tj",
                "Jet Path", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH), UnitTool.ToLen, "Flame Temperature", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP), UnitTool.ToTemp);
        }

        public static Section GetCenterlineDensityChart(string scName, string model)
        {
            return GetLineChart(scName, model, "Centerline Flame Density", "o.s", "o.Rhoj",
                "Jet Path", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH), UnitTool.ToLen, "Flame Density", UnitTool.GetCurrentUnitDisplay(UnitConverter.DENMASS), UnitTool.ToDensityMass);
        }

        /// <summary>
        /// The centreline of the jet, elevation against downwind distance.
        /// </summary>
        public static Section GetJetCenterlineChart(string scName, string model)
        {
            // This call has no try block of its own. An exception from the view model therefore
            // reaches the caller instead of turning into null.
            return new GasFlameJetCenterlineProfileChartVM(scName, model).BuildChart();
        }

        /// <summary>
        /// One line of yEntry against xEntry, both converted from SI into the current units; null
        /// when the data are missing or the chart fails.
        /// </summary>
        internal static Section GetLineChart(string scName, string model, string title, string xEntry, string yEntry,
            string xName, string xUnit, Func<double, double> toX, string yName, string yUnit, Func<double, double> toY)
        {
            DBManager db = SuperHelper.Db;
            try
            {
                string m = $"{scName}.scenario.{model}.";
                List<double> xs = db.GetList(m + xEntry);
                List<double> ys = db.GetList(m + yEntry);
                // Only a missing list or an empty x list stops the chart. An empty y list with x
                // values still goes on to BaseChart.
                if (xs == null || ys == null || xs.Count == 0)
                    return null;
                string xTitle = $"{xName}. {xUnit}";
                string yTitle = $"{yName}. {yUnit}";
                // The single legend entry repeats the y axis title, for example "Velocity. "
                // followed by the current velocity unit display.
                var legends = new List<LegendData> { new LegendData { Title = yTitle } };
                BaseChart chart = new BaseChart(title, Constants.Model_Name_Dict[model], xTitle, yTitle, legends);
                // Each raw value goes through the converter passed in, such as UnitTool.ToLen for
                // the x values. The plotted numbers then match the units named in the axis titles.
                chart.AddLineData(xs.Select(toX).ToList(), ys.Select(toY).ToList());
                return chart.GetChart();
            }
            catch (Exception e)
            {
                // Any failure in the block, including the model name lookup, is logged with the
                // scenario, model and title, and the caller gets null.
                Global.LogError(scName, model, title, e);
                return null;
            }
        }
    }
}

/*
 * Draws the vapor cloud fire footprints from SuperHelper.Db. GetFootprintChart reads the list of
 * levels under one kind, then fetches one downwind and one crosswind list per level index. It
 * converts both lists to the current length unit and adds them as a polygon with a matching legend
 * entry. The two public getters differ only in title and kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.DBObj;
using calnoVio.Report.Common;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ScObj;
using Helpers;
using System.Windows.Documents;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts.Linear_Charts
{
    /// <summary>
    /// Footprints of the vapor cloud fire model ("vcfire"): for each level i the outline of
    /// downwind "o.&lt;kind&gt;.dw.i" against crosswind "o.&lt;kind&gt;.cw.i", one red shade per level.
    /// </summary>
    public static class VaporFireChartHelper
    {
        /// <summary>
        /// Footprints of the irradiance levels ("o.flux.*").
        /// </summary>
        public static Section GetChart(string scName, string model)
        {
            return GetFootprintChart(scName, model, "Footprint Irradiance Flame Profile", "flux");
        }

        /// <summary>
        /// Footprints of the user-specified flammable concentrations ("o.conc.*").
        /// </summary>
        public static Section GetFootprintToUserSpecConcentrationChart(string scName, string model)
        {
            return GetFootprintChart(scName, model, "Footprint to User Specified Concentration", "conc");
        }

        private static Section GetFootprintChart(string scName, string model, string title, string kind)
        {
            DBManager db = SuperHelper.Db;
            try
            {
                // For scName "S1", model "vcfire" and kind "flux", the prefix is
                // "S1.scenario.vcfire.o.flux.", which gives the keys "…levels", "…dw.0", "…cw.0"
                // and so on.
                string m = $"{scName}.scenario.{model}.o.{kind}.";
                List<double> levels = db.GetList(m + "levels");
                if (levels == null || levels.Count == 0)
                    return null;
                string unit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var legends = new List<LegendData>();
                var chart = new BaseChartLongLegend(title, Constants.Model_Name_Dict[model], $"Downwind Distance. {unit}", $"Crosswind Distance. {unit}", legends);
                // One shade is requested per level. brushes[i] stays tied to level i even when
                // other levels are skipped below.
                var brushes = ChartConstants.GetRedGradientColors(levels.Count);
                for (int i = 0; i < levels.Count; i++)
                {
                    List<double> dw = db.GetList($"{m}dw.{i}");
                    List<double> cw = db.GetList($"{m}cw.{i}");
                    // A level with a missing outline list gets neither a polygon nor a legend
                    // entry. With levels 10, 20 and 30 and level 20 missing, only 10 and 30
                    // appear, coloured brushes[0] and brushes[2].
                    if (dw == null || cw == null)
                        continue;
                    // The legend shows at most three decimals, so 12.34567 appears as 12.346 and 5
                    // as 5.
                    legends.Add(new LegendData { Title = $"{levels[i]:0.###}", Brush = brushes[i] });
                    chart.AddPolygonData(dw.Select(UnitTool.ToLen).ToList(), cw.Select(UnitTool.ToLen).ToList(), brushes[i], true, true);
                }
                // If no level had both lists, no section is returned, even though levels existed.
                return legends.Count == 0 ? null : chart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(scName, model, title, e);
                return null;
            }
        }
    }
}

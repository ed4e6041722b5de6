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
    /// Charts of the fireball model ("fball") from the outputs that CalcFireBallObj reads: the
    /// thermal dose U at the calculated distances X, the received flux F, the radiation footprint
    /// (Ys against Xs) and the fatality Fat along Xs.
    /// </summary>
    public static class FireballChartHelper
    {
        public static Section GetCalcDistanceChart(string scName, string model)
        {
            return GasFlameJetLinearChartHelper.GetLineChart(scName, model, "Fireball Thermal Dose to Calculated Distance", "o.X", "o.U",
                "Distance", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH), UnitTool.ToLen, "Thermal Dose", UnitTool.GetCurrentUnitDisplay(UnitEnum.EnergyPerArea), UnitTool.ToEnergyPerArea);
        }

        /// <summary>
        /// F is stored in kJ/m2 and shown in the current energy per area unit.
        /// </summary>
        public static Section GetCalcRadiantHeatChart(string scName, string model)
        {
            return GasFlameJetLinearChartHelper.GetLineChart(scName, model, "Fireball Calculated Radiant Heat", "o.Xs", "o.F",
                "Distance", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH), UnitTool.ToLen, "Radiant Heat", UnitTool.GetCurrentUnitDisplay(UnitEnum.EnergyPerArea), UnitTool.ToEnergyPerAreaFromKj);
        }

        public static Section GetThermalRadiationFootprintChart(string scName, string model)
        {
            DBManager db = SuperHelper.Db;
            string title = "Fireball Thermal Radiation Footprint";
            try
            {
                string m = $"{scName}.scenario.{model}.";
                List<double> xs = db.GetList(m + "o.Xs");
                List<double> ys = db.GetList(m + "o.Ys");
                if (xs == null || ys == null || xs.Count == 0)
                    return null;
                string unit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var legends = new List<LegendData> { new LegendData { Title = "Thermal Radiation Footprint" } };
                var chart = new BaseChartLongLegend(title, Constants.Model_Name_Dict[model], $"Downwind Distance. {unit}", $"Crosswind Distance. {unit}", legends);
                chart.AddPolygonData(xs.Select(UnitTool.ToLen).ToList(), ys.Select(UnitTool.ToLen).ToList(), ChartConstants.Series_Colors[0], true, true);
                return chart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(scName, model, title, e);
                return null;
            }
        }

        /// <summary>
        /// The fatality fraction is shown as a percentage.
        /// </summary>
        public static Section GetThermalRadiationFootprintFataChart(string scName, string model)
        {
            return GasFlameJetLinearChartHelper.GetLineChart(scName, model, "Fireball Thermal Radiation Fatality", "o.Xs", "o.Fat",
                "Distance", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH), UnitTool.ToLen, "Fatality", "%", f => f * 100);
        }
    }
}

/*
 * Builds a line chart of thermal radiation flux against distance for one scenario. The constructor
 * only registers a definition, which the base class runs when BuildChart is called: it reads the
 * linked thermal scenario's Z elevation for the title, sets axes in length and power-per-area
 * units, and adds one series.
 */
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ScObj;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts.ChartVM
{
    public class ThermalRadiationFluxChartVM : ChartVM
    {
        public ThermalRadiationFluxChartVM(string scenarioName, string modelKey) : base(scenarioName, modelKey)
        {
            SetDefinition(
                () =>
                {
                    var threamlScenarioName = this.db.GetDesc($"{scenarioName}.scenario.i.Thm", "");
                    // GetDouble yields NaN if the Z entry is absent, so the title would then show
                    // NaN.
                    var Z                   = GetDouble($"{threamlScenarioName}.thermal.i.Z", UnitTool.ToLen);
                    ChartTitle = $"Thermal radiation flux vs. distance at Z = {Z}";
                    SetAxis(Axis.X, "Distance", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH),
                            (x) => UnitTool.ToLen(x));
                    SetAxis(Axis.Y, "Flux", UnitTool.GetCurrentUnitDisplay(UnitConverter.POWER) + "/" + UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA),
                            (y) => UnitTool.ToPowerPerAreaFromKw(y));

                    // No label is passed, so the series takes the Y axis label; GetPoints throws
                    // on missing or unequal lists, and BuildChart turns that into a null result.
                    AddSeries(GetPoints($"{EntryBase}o.flux.X", $"{EntryBase}o.flux.I"));

                    ChartType = GraphType.LineChart;
                }
            );
        }
    }
}

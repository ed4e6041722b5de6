/*
 * Defines a line chart of sound pressure level against radial distance from the stored o.plt X/Y
 * pairs, which ChartVM runs when BuildChart is called.
 */
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ScObj;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts.ChartVM
{
    public class GasFlameJetDistanceUserDefinedNoiseLimits : ChartVM
    {
        public GasFlameJetDistanceUserDefinedNoiseLimits(string scenarioName, string modelKey) : base(scenarioName, modelKey)
        {
            // The Y axis has no transform, so sound level is plotted as stored in dBA.
            SetDefinition(
                () =>
                {
                    ChartTitle = "DistanceUserDefinedNoiseLimits";
                    SetAxis(Axis.X, "Radial Distance", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH),
                            (x) => UnitTool.ToLen(x));
                    SetAxis(Axis.Y, "Sound Pressure Level", "dBA");

                    // With no label given, the series takes the Y axis label "Sound Pressure Level
                    // dBA".
                    AddSeries(GetPoints($"{EntryBase}o.plt.X", $"{EntryBase}o.plt.Y"));

                    ChartType = GraphType.LineChart;
                }
            );
        }
    }
}

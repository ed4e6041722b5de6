using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ScObj;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts.ChartVM
{
    /// <summary>
    /// A C# class representing the gas flame jet centerline profile specific ChartVM.
    /// </summary>
    public class GasFlameJetCenterlineProfileChartVM : ChartVM
    {
        /// <summary>
        /// Initializes a new instance of the GasFlameJetCenterlineProfileChartVM class.
        /// </summary>
        /// <param name="scenarioName">Name of the scenario.</param>
        /// <param name="modelKey">The model key.</param>
        public GasFlameJetCenterlineProfileChartVM(string scenarioName, string modelKey) : base(scenarioName, modelKey)
        {
            // The centreline is stored as X/Y pairs and both axes are converted to the current
            // length unit.
            SetDefinition(
                () =>
                {
                    ChartTitle = "Centerline Profile";
                    SetAxis(Axis.X, "Downwind Distance", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH),
                            (x) => UnitTool.ToLen(x));
                    SetAxis(Axis.Y, "Centerline Elevation", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH),
                            (y) => UnitTool.ToLen(y));

                    // The series label falls back to the Y axis label, so the Y axis must be set
                    // before this call.
                    AddSeries(GetPoints($"{EntryBase}o.plt.X", $"{EntryBase}o.plt.Y"));

                    ChartType = GraphType.LineChart;
                }
            );
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ScObj;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts.ChartVM
{
    /// <summary>
    /// A C# class representing the fatality scenario specific ChartVM.
    /// </summary>
    public class FatalityChartVM : ChartVM
    {
        /// <summary>
        /// Initializes a new instance of the FatalityChartVM class.
        /// </summary>
        /// <param name="fatality">The fatality type.</param>
        /// <param name="scenarioName">Name of the scenario.</param>
        /// <param name="modelKey">The model key.</param>
        public FatalityChartVM(Fatality fatality, string scenarioName, string modelKey) : base(scenarioName, modelKey)
        {
            // Fatality contours are drawn as polygons of downwind against crosswind, one for each
            // fatality level read from the linked thermal scenario.
            SetDefinition(
                () =>
                {
                    string f = fatality.ToString();
                    string fatalityString      = f.Replace('_', ' ');
                    // The title gives the thermal target height already converted to the current
                    // length unit.
                    ChartTitle = $"Fatality, {fatalityString} at {this.ThermalTargetZ()} {UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";

                    SetAxis(Axis.X, "Downwind Distance", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH),
                            (x) => UnitTool.ToLen(x));
                    SetAxis(Axis.Y, "Crosswind Distance", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH),
                            (y) => UnitTool.ToLen(y));

                    this.AddSeries(GetFatalityPoints(fatality), GetFatalityValues());

                    ChartType = GraphType.Polygon;
                }
            );
        }

        /// <summary>
        /// Get the fatality thermal target Z.
        /// </summary>
        /// <returns>The thermal target Z in the current length unit.</returns>
        public double ThermalTargetZ()
        {
            string thremalScenarioName = this.db.GetDesc($"{ScenarioName}.scenario.i.Thm", "");
            return GetDouble($"{thremalScenarioName}.thermal.i.Z", UnitTool.ToLen);
        }

        /// <summary>
        /// Get the fatality values.
        /// </summary>
        /// <returns>List of strings.</returns>
        public List<string> GetFatalityValues()
        {
            var threamlScenarioName = this.db.GetDesc($"{ScenarioName}.scenario.i.Thm", "");
            // Fractions are shown as percentages, e.g. 0.5 becomes "50%". The order must match the
            // contour index so that each label goes with its contour.
            return this.db.GetList($"{threamlScenarioName}.thermal.i.fatality").Select(l => (l * 100).ToString() + "%").ToList();
        }

        /// <summary>
        /// Get the fatality points for each fatality value.
        /// </summary>
        /// <returns>List of double dimentional points.</returns>
        public List<List<Point>> GetFatalityPoints(Fatality fatality)
        {
            var data = new List<List<Point>>();
            var size = NumberOfFatalityValues();
            // The count comes back as a double, so a NaN count makes the loop run zero times and
            // the chart has no contours.
            for (var i = 0; i < size; i++)
            {
                // The numeric value of the enum selects the stored result key.
                data.Add(GetPoints($"{EntryBase}o.Y{(int)fatality}.dw.{i}", $"{EntryBase}o.Y{(int)fatality}.cw.{i}"));
            }

            return data;
        }
        
        /// <summary>
        /// Get the number of fatality values.
        /// </summary>
        /// <returns>double of type double.</returns>
        public double NumberOfFatalityValues()
        {
            var threamlScenarioName = this.db.GetDesc($"{ScenarioName}.scenario.i.Thm", "");
            return GetDouble($"{threamlScenarioName}.thermal.i.nfat");
        }
    }
}

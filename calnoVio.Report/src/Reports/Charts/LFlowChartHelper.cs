/*
 * Builds report chart sections for a liquid-flow scenario. The constructor loads a time series and
 * five result series from the shared database, and each GetGraph method plots one of those result
 * series against time. Every GetGraph method formats axis titles from unit display strings, makes
 * a single legend entry from the y-axis title and passes the work to one of two MakeLFlowGraph
 * overloads. Those overloads convert each point from SI to the current display unit, feed the line
 * to a BaseChart and return its Section. Any exception on this path is logged under the helper's
 * name and becomes a null result, so callers must handle null.
 */
using calnoVio.DBObj;
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.Report.Reports.Charts.Common;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System;
using calnoVio.ScObj;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Read-only report object whose series lists are filled in the constructor and then read by
    /// the graph methods.
    /// </summary>
    public class LFlowChartHelper : ReadonlyObject
    {
        #region submodel 정보
        /// <summary>
        /// Unit system name that the constructor installs in both unit managers and that
        /// theUnitSystem returns.
        /// </summary>
        private const string modelUnitSystem = "flow";

        public string theUnitSystem() { return modelUnitSystem; }
        /// <summary>
        /// The key is an empty string, not a value derived from the name.
        /// </summary>
        public override string Key { get { return "" ; } }
        #endregion submodel 정보

        /// <summary>
        /// Field initializers run before the constructor body, so these display strings come from
        /// the unit system active when the helper is created, before the constructor switches it to
        /// flow.
        /// </summary>
        private string lengthUnitString = UnitTool.Len_Type.CurrentUnit.UnitDisplay;
        private string timeUnitString = UnitTool.Time_Type.CurrentUnit.UnitDisplay;
        private string areaUnitString = UnitTool.Area_Type.CurrentUnit.UnitDisplay;
        private string massUnitString = UnitTool.Mass_Type.CurrentUnit.UnitDisplay;
        private string volUnitString = UnitTool.Vol_Type.CurrentUnit.UnitDisplay;
        /// <summary>
        /// Description passed to every chart built here, taken from the model name table under the
        /// lflow key.
        /// </summary>
        private string modelDesc = Constants.Model_Name_Dict["lflow"];
        /// <summary>
        /// The value series are paired with TimeList by index, so point i of any series is plotted
        /// at TimeList[i].
        /// </summary>
        public List<double> TimeList { get; set; }
        public List<double> LiquidLevelList { get; set; }
        public List<double> LiquidVolumeList { get; set; }
        public List<double> LiquidMassList { get; set; }
        public List<double> MassFlowList { get; set; }
        public List<double> MassFluxList { get; set; }

        public LFlowChartHelper(string name) : base(name, false)
        {
            var db = SuperHelper.Db;
            // All series share this key prefix. For a name of tank1, the time series is read from
            // tank1.scenario.lflow.o.Time and the level series from tank1.scenario.lflow.o.ZL.
            var scenario = $"{name}.scenario.lflow.o";
            this.TimeList = db.GetList($"{scenario}.Time");
            this.LiquidLevelList = db.GetList($"{scenario}.ZL");
            this.LiquidVolumeList = db.GetList($"{scenario}.Vliq");
            this.LiquidMassList = db.GetList($"{scenario}.Mliq");
            this.MassFlowList = db.GetList($"{scenario}.Mdot");
            this.MassFluxList = db.GetList($"{scenario}.Mflux");

            // The loaded values stay as read. They are converted from SI only when a graph is
            // drawn, through the unit types after this switch.
            ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
            ScObj.UnitTool.UnitSystem = modelUnitSystem;
        }

        #region graph Help
        /// <summary>
        /// Charts liquid level against time, with the y values converted through the length unit
        /// type.
        /// </summary>
        public Section GetGraphVCLLiquidLevel(String name)
        {
            Section section = null;
            var errTitle = "Graph VCL Liquid Level";
            try
            {
                // The four spaces separate the quantity from its unit in the axis label.
                var strAxisXTitle = string.Format("Time    {0}", timeUnitString);
                var strAxisYTitle = string.Format("Liquid Level    {0}", lengthUnitString);
                var strChartTitle = string.Format("Level");
                List<LegendData> legends = new List<LegendData>();
                // The single legend entry reuses the y-axis title, so the line is labelled with
                // its quantity and unit.
                legends.Add(new LegendData() { Title = strAxisYTitle });

                section = MakeLFlowGraph(strChartTitle, modelDesc, strAxisXTitle, strAxisYTitle,
                    TimeList, LiquidLevelList, UnitTool.Time_Type, UnitTool.Len_Type, legends);
            }
            catch (Exception ex)
            {
                // Failures are logged with this helper's name, the lflow tag and the chart title,
                // and the caller receives null instead of an exception.
                Helpers.Global.LogError(this.Name, "lflow", errTitle, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Charts liquid volume against time, converting values through the volume unit type.
        /// </summary>
        public Section GetGraphVCLLiquidVolume(String name)
        {
            Section section = null;
            var errTitle = "Graph VCL Liquid Volume";
            try
            {
                var strAxisXTitle = string.Format("Time    {0}", timeUnitString);
                var strAxisYTitle = string.Format("Liquid Volume    {0}", volUnitString);
                var strChartTitle = string.Format("Volume");
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData() { Title = strAxisYTitle });

                section = MakeLFlowGraph(strChartTitle, modelDesc, strAxisXTitle, strAxisYTitle,
                    TimeList, LiquidVolumeList, UnitTool.Time_Type, UnitTool.Vol_Type, legends);
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(this.Name, "lflow", errTitle, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Charts liquid mass against time, converting values through the mass unit type.
        /// </summary>
        public Section GetGraphVCLLiquidMass(String name)
        {
            Section section = null;
            var errTitle = "Graph VCL Liquid Mass";
            try
            {
                var strAxisXTitle = string.Format("Time    {0}", timeUnitString);
                var strAxisYTitle = string.Format("Liquid Mass    {0}", massUnitString);
                var strChartTitle = string.Format("Mass");
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData() { Title = strAxisYTitle });

                section = MakeLFlowGraph(strChartTitle, modelDesc, strAxisXTitle, strAxisYTitle,
                    TimeList, LiquidMassList, UnitTool.Time_Type, UnitTool.Mass_Type, legends);
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(this.Name, "lflow", errTitle, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// No single unit type is used for flow rate. The y unit label is composed as mass over
        /// time, and ToMassPerTime is passed as a function, which selects the Func overload of
        /// MakeLFlowGraph.
        /// </summary>
        public Section GetGraphVCLMassFlowRate(String name)
        {
            Section section = null;
            var errTitle = "Graph VCL Mass Flow Rate";
            try
            {
                var strAxisXTitle = string.Format("Time    {0}", timeUnitString);
                // With a mass unit of kg and a time unit of s, this gives kg/s, and the axis title
                // becomes "Mass Flow Rate    kg/s".
                var strAxisYUnit = string.Format("{0}/{1}", massUnitString, timeUnitString);
                var strAxisYTitle = string.Format("Mass Flow Rate    {0}", strAxisYUnit);
                var strChartTitle = string.Format("Rate");
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData() { Title = strAxisYTitle });

                section = MakeLFlowGraph(strChartTitle, modelDesc, strAxisXTitle, strAxisYTitle,
                    TimeList, MassFlowList, UnitTool.Time_Type, UnitTool.ToMassPerTime, legends);
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(this.Name, "lflow", errTitle, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Charts mass flux against time. ToMassPerTimePerArea is passed as a function, which
        /// selects the Func overload.
        /// </summary>
        public Section GetGraphVCLMassFlux(String name)
        {
            Section section = null;
            var errTitle = "Graph VCL Mass Flux";
            try
            {
                // The unit label is built as mass, then area, then time. For example, kg, m2 and s
                // give kg/m2/s.
                var strAxisYUnit = string.Format("{0}/{1}/{2}", massUnitString, areaUnitString, timeUnitString);
                var strAxisXTitle = string.Format("Time    {0}", timeUnitString);
                var strAxisYTitle = string.Format("Mass Flux    {0}", strAxisYUnit);
                var strChartTitle = string.Format("Flux");
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData() { Title = strAxisYTitle });

                section = MakeLFlowGraph(strChartTitle, modelDesc, strAxisXTitle, strAxisYTitle,
                    TimeList, MassFluxList, UnitTool.Time_Type, UnitTool.ToMassPerTimePerArea, legends);
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(this.Name, "lflow", errTitle, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Overload for composite y units. It converts each y value with the given function and
        /// each x value with the x unit type's SiToCurrent.
        /// </summary>
        public Section MakeLFlowGraph(String strChartTitle, String modelDesc, String xAxisTitle, String yAxisTitle,
            List<double> XList, List<double> YList, UnitType unitTypeX, Func<double, double> func, List<LegendData> legends)
        {
            Section section = null;
            var errTitle = "LFlow Graph";
            try
            {
                List<double> xValList = new List<double>();
                List<double> yValList = new List<double>();

                // The loop count comes from XList alone. If YList is shorter, YList[i] throws, is
                // caught below and null is returned. For example, with 3 times and 2 values the
                // loop fails at i = 2. Y values beyond the x count are ignored.
                for (int i = 0; i < XList.Count; ++i)
                {
                    xValList.Add(unitTypeX.SiToCurrent(XList[i]));
                    yValList.Add(func(YList[i]));
                }

                var chart = new BaseChart(strChartTitle, modelDesc, xAxisTitle, yAxisTitle, legends);
                chart.AddLineData(xValList, yValList);

                // A Section is returned only when the chart holds at least one data entry.
                // Otherwise the method returns null without logging.
                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception ex)
            {
                // Errors inside chart building are logged under the shared title LFlow Graph, so
                // the log does not show which quantity was being drawn.
                Helpers.Global.LogError(this.Name, "lflow", errTitle, ex);
                section = null;
            }

            return section;
        }
        /// <summary>
        /// Overload for quantities that have their own unit type (level, volume, mass). The y
        /// values are converted with that type's SiToCurrent. The modelDesc parameter hides the
        /// field of the same name, and the chart uses the value passed in.
        /// </summary>
        public Section MakeLFlowGraph(String strChartTitle, String modelDesc, String xAxisTitle, String yAxisTitle,
            List<double> XList, List<double> YList, UnitType unitTypeX, UnitType unitTypeY, List<LegendData> legends)
        {
            Section section = null;
            var errTitle = "LFlow Graph";
            try
            {
                List<double> xValList = new List<double>();
                List<double> yValList = new List<double>();

                // This loop uses the same index pairing as the other overload, so a y series
                // shorter than the x series makes the method return null.
                for (int i = 0; i < XList.Count; ++i)
                {
                    xValList.Add(unitTypeX.SiToCurrent(XList[i]));
                    yValList.Add(unitTypeY.SiToCurrent(YList[i]));
                }

                var chart = new BaseChart(strChartTitle, modelDesc, xAxisTitle, yAxisTitle, legends);
                chart.AddLineData(xValList, yValList);

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(this.Name, "lflow", errTitle, ex);
                section = null;
            }

            return section;
        }
        #endregion graph Help
    }
}

/*
 * Builds pressure-versus-temperature chart sections from stored scenario results, shown in the
 * current display units. Each of the three public chart methods fixes its axis and legend titles
 * and forms a lookup prefix from the scenario and model names. It then fetches temperature and
 * pressure lists in pairs and passes each complete pair to ProcessChart, which converts the values
 * and appends one line to the shared chart. A section is returned only when chartDataList has an
 * entry; a missing pair is skipped silently, and any exception is logged and turned into a null
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;

using log4net;

using calnoVio.Databanks;
using calnoVio.ScObj;

using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Builds the pressure vs temperature phase envelope charts.
    /// </summary>
    public class OverlayPTPhaseEnvelopeChartHelper : ReadonlyObject
    {
        #region constructors

        /// <summary>
        /// None of the chart methods below read this constant; their units come from UnitTool.
        /// </summary>
        const string modelUnitSystem = "";

        public OverlayPTPhaseEnvelopeChartHelper(
         string name)
            : base(name, true)
        {
        }

        /// <summary>
        /// Returns the class constant, so every instance reports the same value whatever its name
        /// or loaded data.
        /// </summary>
        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        #endregion constructors

        #region overrides
        /// <summary>
        /// Fixed key for this object; the chart methods build their own lookup prefixes from scName
        /// and model and do not use it.
        /// </summary>
        public override string Key
        {
            get
            {
                return "scenario.missile";
            }
        }

        #endregion overrides

        #region methods

      
        /// <summary>
        /// Empty override: this class adds no step of its own here, and the chart methods fetch
        /// their data at call time through db.GetList.
        /// </summary>
        public override void AfterRead()
        {
        }

        /// <summary>
        /// This creates the P-vs-T phase envelope chart for initial phase envelope conditions
        /// </summary>
        public Section GetPvsTInitialPhaseChart(string scName, string model)
        {
            // Stays null unless chartDataList has an entry and GetChart completes, which is the
            // method's "no chart" result.
            Section sect = null;
            BaseChart chart = null;

            string chartTitle = string.Format("P vs T (Initial Phase Envelope Conditions)");

            List<LegendData> legTitle = new List<LegendData>();

            // Everything from the unit lookups to GetChart sits inside the try, so a failure in
            // any of them goes to the catch instead of propagating.
            try
            {
                // Axis titles take the current unit display text from UnitTool at call time, so
                // they follow whatever unit is selected when the chart is built.
                string xAxisLegend = string.Format("Temperature. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));

                string yAxisLegend = string.Format("Pressure. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));

                // Legend titles are listed in the same order the series are added below (pressure,
                // dew, bubble); the list is built before any data is read, so a skipped series
                // still keeps its title.
                legTitle.Add(new LegendData { Title = "Pressure. " + UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES) });

                string legTitle2 = string.Format("Dew Point Pressure. {0} - Initial Conditions", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                legTitle.Add(new LegendData { Title = legTitle2 });

                string legTitle3 = string.Format("Bubble Point Pressure. {0} - Initial Conditions", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                legTitle.Add(new LegendData { Title = legTitle3 });

                // Get the chart
                string key = string.Format("{0}.scenario.{1}.", scName, model);

                // With scName "S1" and model "M", key is "S1.scenario.M.", and the first lookup
                // below becomes "S1.scenario.M.o.Temp".
                chart = new BaseChart(chartTitle, model, xAxisLegend, yAxisLegend, legTitle);
                
                // Inlet Pressure vs Temperature
                List<double> dblTInList = db.GetList(key + "o.Temp");
                List<double> dblPInList = db.GetList(key + "o.Pres");
                // Both lists of a pair must be non-null; if either lookup returns null the whole
                // series is left out.
                if (dblTInList != null && dblPInList != null)
                {
                    // ProcessChart returns the same chart object it was given, so this assignment
                    // keeps the same reference.
                    chart = ProcessChart(dblTInList, dblPInList, chart);
                }

                // Input Dew Point Temperature 
                List<double> dblTdewInList = db.GetList(key + "o.tppstab.Tdew");
                List<double> dblPdewInList = db.GetList(key + "o.tppstab.Pdew");
                if (dblTdewInList != null && dblPdewInList != null)
                {
                    chart = ProcessChart(dblTdewInList, dblPdewInList, chart);
                }

                // Input Bubble Point Temperature 
                List<double> dblTbubInList = db.GetList(key + "o.tppstab.Tbub");
                List<double> dblPbubInList = db.GetList(key + "o.tppstab.Pbub");
                if (dblTbubInList != null && dblPbubInList != null)
                {
                    chart = ProcessChart(dblTbubInList, dblPbubInList, chart);
                }

                // Only add the chart if it has some data.
                if (chart.chartDataList.Count() > 0)
                {
                    // GetChart runs only if chartDataList holds an entry, so a scenario where no
                    // pair was charted gives null rather than an empty chart.
                    sect = chart.GetChart();
                }
            }
            catch (Exception ex)
            {
                // Any exception, from a unit lookup, a list fetch or GetChart, is logged with the
                // scenario, model and title; the method then returns null, the same as when no
                // data was found.
                Helpers.Global.LogError(scName, model, chartTitle, ex);
                sect = null;
            }
            return sect;
        }

        /// <summary>
        /// This creates the P-vs-T phase envelope chart for final phase envelope conditions
        /// </summary>
        public Section GetPvsTFinalPhaseChart(string scName, string model)
        {
            Section sect = null;
            BaseChart chart = null;

            // Same flow as the initial chart; only the title, the legend suffix and the dew and
            // bubble keys differ.
            string chartTitle = string.Format("P vs T (Final Phase Envelope Conditions)");

            List<LegendData> legTitle = new List<LegendData>();

            try
            {
                string xAxisLegend = string.Format("Temperature. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));

                string yAxisLegend = string.Format("Pressure. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));

                legTitle.Add(new LegendData { Title = "Pressure. " + UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES) });

                string legTitle2 = string.Format("Dew Point Pressure. {0} - Final Conditions", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                legTitle.Add(new LegendData { Title = legTitle2 });

                string legTitle3 = string.Format("Bubble Point Pressure. {0} - Final Conditions", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                legTitle.Add(new LegendData { Title = legTitle3 });

                string key = string.Format("{0}.scenario.{1}.", scName, model);

                chart = new BaseChart(chartTitle, model, xAxisLegend, yAxisLegend, legTitle);

                // Input Temperature vs Pressure
                List<double> dblTInList = db.GetList(key + "o.Temp");
                List<double> dblPInList = db.GetList(key + "o.Pres");
                if (dblTInList != null && dblPInList != null)
                {
                    chart = ProcessChart(dblTInList, dblPInList, chart);
                }

                // Input Dew Point Temperature
                List<double> dblTdewList = db.GetList(key + "o.tppstab.final.Tdew");
                // Final-condition lists sit under an extra "final" segment, e.g.
                // "S1.scenario.M.o.tppstab.final.Tdew"; the Temp and Pres series above uses the
                // same keys as the initial chart.
                List<double> dblPdewList = db.GetList(key + "o.tppstab.final.Pdew");
                if (dblTdewList != null && dblPdewList != null)
                {
                    chart = ProcessChart(dblTdewList, dblPdewList, chart);
                }

                // Input Bubble Point Temperature
                List<double> dblTbubList = db.GetList(key + "o.tppstab.final.Tbub");
                List<double> dblPbubList = db.GetList(key + "o.tppstab.final.Pbub");
                if (dblTbubList != null && dblPbubList != null)
                {
                    chart = ProcessChart(dblTbubList, dblPbubList, chart);
                }

                // Only add the chart if it has some data.
                if (chart.chartDataList.Count() > 0)
                {
                    sect = chart.GetChart();
                }
            }
            catch (Exception ex)
            {
                // Both a failure and missing data reach the caller as null, so the two cases
                // cannot be told apart from the return value.
                Helpers.Global.LogError(scName, model, chartTitle, ex);
                sect = null;
            }
            return sect;
        }

        /// <summary>
        /// This creates the P-vs-T phase envelope chart for initial and final phase envelope conditions
        /// </summary>
        public Section GetPvsTInitialFinalPhaseChart(string scName, string model)
        {
            Section sect = null;
            BaseChart chart = null;

            // Combines both sets on one chart: the Temp and Pres series plus the initial and final
            // dew and bubble series, up to five lines.
            string chartTitle = string.Format("P vs T (Initial & Final Phase Envelope Conditions)");

            List<LegendData> legTitle = new List<LegendData>();

            try
            {
                string xAxisLegend = string.Format("Temperature. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                string yAxisLegend = string.Format("Pressure. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));

                // Five legend titles, ordered to match the series added below: pressure, initial
                // dew, final dew, initial bubble, final bubble.
                legTitle.Add(new LegendData { Title = "Pressure. " + UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES) });

                string legTitle2 = string.Format("Dew Point Pressure. {0} - Initial Conditions", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                legTitle.Add(new LegendData { Title = legTitle2 });

                string legTitle3 = string.Format("Dew Point Pressure. {0} - Final Conditions", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                legTitle.Add(new LegendData { Title = legTitle3 });

                string legTitle4 = string.Format("Bubble Point Pressure. {0} - Initial Conditions", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                legTitle.Add(new LegendData { Title = legTitle4 });

                string legTitle5 = string.Format("Bubble Point Pressure. {0} - Final Conditions", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                legTitle.Add(new LegendData { Title = legTitle5 });

                // Get the chart
                string key = string.Format("{0}.scenario.{1}.", scName, model);

                chart = new BaseChart(chartTitle, model, xAxisLegend, yAxisLegend, legTitle);

                // The inlet pressure vs temperature value
                List<double> dblTInList = db.GetList(key + "o.Temp");
                List<double> dblPInList = db.GetList(key + "o.Pres");
                if (dblTInList != null && dblPInList != null)
                {
                    chart = ProcessChart(dblTInList, dblPInList, chart);
                }

                // Input Dew Point Temperature || Initial phase envelope conditions
                List<double> dblTdewInitList = db.GetList(key + "o.tppstab.Tdew");
                List<double> dblPdewInitList = db.GetList(key + "o.tppstab.Pdew");
                if (dblTdewInitList != null && dblPdewInitList != null)
                {
                    chart = ProcessChart(dblTdewInitList, dblPdewInitList, chart);
                }

                // Final phase envelope conditions dew point
                List<double> dblTdewFinalList = db.GetList(key + "o.tppstab.final.Tdew");
                // Each pair is checked on its own, so a run with initial but no final envelope
                // data still charts the initial lines.
                List<double> dblPdewFinalList = db.GetList(key + "o.tppstab.final.Pdew");
                if (dblTdewFinalList != null && dblPdewFinalList != null)
                {
                    chart = ProcessChart(dblTdewFinalList, dblPdewFinalList, chart);
                }

                // Input Bubble Point Temperature || Initial phase envelope conditions
                List<double> dblTbubInitList = db.GetList(key + "o.tppstab.Tbub");
                List<double> dblPbubInitList = db.GetList(key + "o.tppstab.Pbub");
                if (dblTbubInitList != null && dblPbubInitList != null)
                {
                    chart = ProcessChart(dblTbubInitList, dblPbubInitList, chart);
                }

                // Final phase envelope conditions
                List<double> dblTbubFinalList = db.GetList(key + "o.tppstab.final.Tbub");
                List<double> dblPbubFinalList = db.GetList(key + "o.tppstab.final.Pbub");
                if (dblTbubFinalList != null && dblPbubFinalList != null)
                {
                    chart = ProcessChart(dblTbubFinalList, dblPbubFinalList, chart);
                }

                // Only add the chart if it has some data.
                if (chart.chartDataList.Count() > 0)
                {
                    // A section is produced if any line was added to chartDataList.
                    sect = chart.GetChart();
                }
            }
            catch (Exception ex)
            {
                // Logged with this chart's combined title, so the log shows which of the three
                // charts failed.
                Helpers.Global.LogError(scName, model, chartTitle, ex);
                sect = null;
            }
            return sect;
        }

        /// <summary>
        /// Converts a pair of raw lists into display units and appends them to chart as one line,
        /// with X values going through UnitTool.ToTemp and Y values through UnitTool.ToP. If either
        /// input is null, nothing is added and chart comes back untouched. The list lengths are not
        /// compared; both converted lists go to AddLineData as they are.
        /// </summary>
        public BaseChart ProcessChart(List<double> dblXList, List<double> dblYList, BaseChart chart)
        {
            // Despite the dew names, these hold whichever X and Y series is passed in; they are
            // new lists, so the caller's lists are never modified here.
            List<double> tdewList = new List<double>();
            List<double> pdewList = new List<double>();

            if (dblXList != null && dblYList != null)
            {
                for (int i = 0; i < dblXList.Count(); i++)
                {
                    // Values are converted in index order, so the converted list keeps the point
                    // order of the input; three temperatures give three converted values in the
                    // same positions.
                    tdewList.Add(UnitTool.ToTemp(dblXList[i]));
                }

                if (dblYList != null)
                {
                    for (int i = 0; i < dblYList.Count(); i++)
                    {
                        pdewList.Add(UnitTool.ToP(dblYList[i]));
                    }
                    // Reached only when both inputs were non-null, and it receives the converted
                    // lists rather than the raw ones.
                    chart.AddLineData(tdewList, pdewList);
                }
            }
            // Returns the chart passed in, changed in place, so callers can reassign it without
            // losing earlier lines.
            return chart;
        }

        #endregion methods
    }
}

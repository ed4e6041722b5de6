/*
 * Turns one scenario's stored model results into WPF document Sections for a report. Two kinds of
 * chart are built: time-series line charts (source rate, source size, and concentration, dosage
 * and fatality at user locations) and closed outline polygons for plan-view and vertical
 * footprints at concentration, dosage and fatality limits. Each chart method takes the same path.
 * It builds keys from the scenario name, or from the site or toxic record that the scenario names,
 * and reads them from the shared ScObj.SuperHelper.Db. It converts values in place to the current
 * display units through ScObj.UnitTool, feeds them to a BaseChart, BaseChartLongLegend or
 * BaseChartNoChart, and returns that object's GetChart result. The footprint methods also call
 * GetReceptor for the height shown in their titles, and several legends use GetFormatString to
 * format areas and dosages.
 */
using calnoVio.DBObj;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.Report.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts.Linear_Charts
{
    /// <summary>
    /// Each method reads one scenario's model output from the shared database and returns a report
    /// Section. Most return null on failure or when there is no data, so callers must handle null.
    /// </summary>
    class GaussianPuffChartHelper
    {
        /// <summary>
        /// Plots emission rate against time, both converted to the user's units.
        /// </summary>
        public static Section GetSourceStregthChart(string scName, string model)
        {
            // rtn starts as null and is only replaced by a built chart at the end of the try, so
            // any exception before that point leaves null for the caller.
            Section rtn = null;
            // Chart name passed to the error log so a failure can be traced to this chart for the
            // given scenario and model.
            string cur = "Source Stregth Chart";

            try
            {
                var db = ScObj.SuperHelper.Db;
                // Key prefix for this scenario's model output, built as scenario name,
                // ".scenario.", model key and a trailing dot. For scenario "S1" and model "igpc"
                // it is "S1.scenario.igpc.", so the rate key becomes "S1.scenario.igpc.i.rate".
                var scPath = $"{scName}.scenario.{model}.";
                // Display label of the user's current time unit, used only in the x-axis title.
                var chartUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);
                // The y-axis unit label is built from two lookups, the current mass unit and the
                // current time unit, joined with a slash. It therefore follows whatever units the
                // user has selected.
                var chartYUnity = $"{ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS)}/{ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME)}";

                var strTitle = $"Time. {chartUnit}";
                var strYTitle = $"Source Emission Rate or Strength. {chartYUnity}";


                var strRefX = String.Format("Souce Strength");
                var strModel = calnoVio.Report.Common.Constants.Model_Name_Dict[model];

                // Rate and time are separate lists under the same prefix, and they are paired by
                // index when plotted.
                var qi = db.GetList(scPath+"i.rate");
                var ti = db.GetList(scPath+"i.Time");

                List<LegendData> strLegendData = new List<LegendData>();

                // A single legend entry is enough because this chart carries one line.
                strLegendData.Add(new LegendData() { Title = String.Format("Source Emission Rate or Strength. {0}", chartYUnity) });
                // Arguments are, in order, reference text, model display name, x title, y title
                // and legend entries. The chart is created before the data is converted, and data
                // is attached to it afterwards.
                var chart = new BaseChart(strRefX, strModel, strTitle, strYTitle, strLegendData);
                // Only the time list is null-checked; a null rate list throws inside the loop and
                // the method returns null.
                if (ti != null)
                {
                    // Converts both lists in place, index by index, so the rate list must be at
                    // least as long as the time list.
                    for (int i = 0; i < ti.Count; i++)
                    {
                        // ToTime and ToMassPerTime overwrite the values held in the fetched lists,
                        // so the lists handed to AddLineData already hold display units.
                        ti[i] = ScObj.UnitTool.ToTime(ti[i]);
                        qi[i] = ScObj.UnitTool.ToMassPerTime(qi[i]);
                    }
                }
                // Time goes on the x axis and rate on the y axis; the two lists are matched point
                // by point.
                chart.AddLineData(ti, qi);
                rtn = chart.GetChart();
            }
            catch (Exception ex)
            {
                // The exception is logged with the scenario, model and chart name, and the chart
                // is dropped.
                Helpers.Global.LogError(scName, model, cur, ex);
                rtn = null;
            }


            return rtn;
        }

        /// <summary>
        /// Plots source diameter against time, with time in the user's time unit and diameter in
        /// the user's length unit. The flow matches GetSourceStregthChart, except that the values
        /// come from the diameter list and are converted with ToLen.
        /// </summary>
        public static Section GetSourceDimensionChart(string scName, string model)
        {
            Section rtn = null;
            string cur = "Source Dimension Chart";

            try
            {
                var db = ScObj.SuperHelper.Db;
                var scPath = $"{scName}.scenario.{model}.";
                var chartUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);
                // Only a length unit is needed here, because a dimension has no time part.
                var chartYUnity = $"{ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";

                var strTitle = $"Time. {chartUnit}";
                var strYTitle = $"Source Dimension or Width. {chartYUnity}";


                var strRefX = String.Format("Source Dimension");
                var strModel = calnoVio.Report.Common.Constants.Model_Name_Dict[model];

                // Diameter values are read from the "i.diameter" list under the same prefix as the
                // time list they are paired with.
                var qi = db.GetList(scPath + "i.diameter");
                var ti = db.GetList(scPath + "i.Time");

                List<LegendData> strLegendData = new List<LegendData>();

                strLegendData.Add(new LegendData() { Title = String.Format("Source Dimension or Width. {0}", chartYUnity) });
                var chart = new BaseChart(strRefX, strModel, strTitle, strYTitle, strLegendData);

                // The check is on the diameter list, but the loop runs over the time list's count.
                if (qi != null)
                {
                    for (int i = 0; i < ti.Count; i++)
                    {
                        ti[i] = ScObj.UnitTool.ToTime(ti[i]);
                        // Diameters are lengths, so they go through ToLen rather than the
                        // mass-per-time conversion used for source strength.
                        qi[i] = ScObj.UnitTool.ToLen(qi[i]);
                    }
                }
                // Both converted lists are passed as x and y, paired by index.
                chart.AddLineData(ti, qi);
                rtn = chart.GetChart();
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, cur, ex);
                rtn = null;
            }

            return rtn;
        }

        /// <summary>
        /// Plots one line per user-specified location; returns null when the site defines no
        /// locations (nfl of zero).
        /// </summary>
        public static Section GetConcentrationToUserPPMChart(string scName, string model)
        {
            Section rtn = null;
            string cur = "Concentration To User PPM Chart";

            try
            {
                var db = ScObj.SuperHelper.Db;
                var scPath = $"{scName}.scenario.{model}.";
                var chartUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);
                var strTitle = $"Time. {chartUnit}";
                var strYTitle = $"Concentration. PPM";
                var strReferenceText = $"Concentration at User Specified Locations. PPM";
                var strModel = calnoVio.Report.Common.Constants.Model_Name_Dict[model];

                #region check if concentration is provided or not
                // The location coordinates belong to the site record that the scenario names, not
                // to the scenario itself. The site name is read first and then used as the prefix
                // for the site keys.
                var sitename = db.GetDesc(scName + ".scenario.i.Site", "");
                // nfl is the number of user locations. If the key is absent, the default of 0
                // sends the method to the null branch.
                var nfl = db.GetInt($"{sitename}.site.i.nfl", 0);
                #endregion
                if (nfl > 0)
                {
                    // The fx, fy and fz lists hold one coordinate per location and are indexed by
                    // the same i as the loop below, so each must have at least nfl entries.
                    var fx = db.GetList(sitename + ".site.i.fx");
                    var fy = db.GetList(sitename + ".site.i.fy");
                    var fz = db.GetList(sitename + ".site.i.fz");

                    var chartLegendDatas = new List<LegendData>();
                    // The long-legend chart is created without legend entries; they are collected
                    // while looping and attached once with SetLegends.
                    var chart = new BaseChartLongLegend(strReferenceText, strModel, strTitle, strYTitle);
                    for (int i = 0; i < nfl; i++)
                    {
                        var data = new List<double>();
                        var dataT = new List<double>();
                        // The output keys use the fixed "igpc" segment and the location index, not
                        // the model argument. For i = 2 the concentration key is
                        // "<scenario>.scenario.igpc.o.xyz_2.c" and the matching times are under
                        // "xyz_2.t".
                        var d = db.GetList(scName + ".scenario.igpc.o.xyz_" + i + ".c");
                        var t = db.GetList(scName + ".scenario.igpc.o.xyz_" + i + ".t");

                        // The converted coordinates are written back into the fetched lists.
                        fx[i] = ScObj.UnitTool.ToLen(fx[i]);
                        fy[i] = ScObj.UnitTool.ToLen(fy[i]);
                        fz[i] = ScObj.UnitTool.ToLen(fz[i]);
                        // The "0" format shows each coordinate as a whole number. For example,
                        // converted values 123.6, 0 and 1.4 give "(124,0,1)" followed by the
                        // length unit label.
                        var text = $"({fx[i]:0},{fy[i]:0},{fz[i]:0}){ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";
                        // Colours are picked by location index; more locations than Series_Colors
                        // holds throws.
                        chartLegendDatas.Add(new LegendData() { Title = text, Brush = Common.ChartConstants.Series_Colors[i] });

                        // Uses t[j] for each entry of d, so t must be at least as long as d. Time
                        // values are converted to the user's time unit before plotting.
                        for (int j = 0, count = d.Count; j < count; j++)
                        {
                            // Negative model concentrations are clamped to zero before plotting.
                            // This changes the list taken from the database in place.
                            if (d[j] < 0)
                            {
                                d[j] = 0;
                            }
                            // Fresh data and dataT lists are built for each location, so each line
                            // gets its own series rather than sharing the lists fetched from the
                            // database.
                            data.Add(d[j]);
                            dataT.Add(ScObj.UnitTool.ToTime(t[j]));
                        }
                        // One line is added per location, in location order, which matches the
                        // order of the legend entries.
                        chart.AddLineData(dataT, data);
                    }
                    // Legends are attached only after every line exists, so legend entry i
                    // describes line i.
                    chart.SetLegends(chartLegendDatas);
                    // GetChart turns the configured chart into the Section that is returned.
                    rtn = chart.GetChart();
                }
                else
                {
                    // No locations means no chart; the caller receives null without an error being
                    // logged.
                    rtn = null;
                }

            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, cur, ex);
                rtn = null;
            }


            return rtn;
        }


        /// <summary>
        /// Same flow as GetConcentrationToUserPPMChart, but it reads each location's ".mg" series
        /// and labels the y axis in mg/m3. The plotted values are not unit-converted, so the axis
        /// title describes them as stored.
        /// </summary>
        public static Section GetConcentrationToUserChart(string scName, string model)
        {
            Section rtn = null;
            string cur = "Concentration To User Chart";

            try
            {
                var db = ScObj.SuperHelper.Db;
                var scPath = $"{scName}.scenario.{model}.";
                var chartUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);
                var strTitle = $"Time. {chartUnit}";
                var strYTitle = $"Concentration. mg/m3";
                var strReferenceText = $"Concentration at User Specified Locations. MG/M3";
                var strModel = calnoVio.Report.Common.Constants.Model_Name_Dict[model];

                #region check if concentration is provided or not
                // The site name comes from the scenario record, and the number of locations and
                // their coordinates are then read from that site.
                var sitename = db.GetDesc(scName + ".scenario.i.Site", "");
                var nfl = db.GetInt($"{sitename}.site.i.nfl", 0);
                #endregion
                if (nfl > 0)
                {
                    var fx = db.GetList(sitename + ".site.i.fx");
                    var fy = db.GetList(sitename + ".site.i.fy");
                    var fz = db.GetList(sitename + ".site.i.fz");

                    var chartLegendDatas = new List<LegendData>();
                    var chart = new BaseChartLongLegend(strReferenceText, strModel, strTitle, strYTitle);
                    for (int i = 0; i < nfl; i++)
                    {
                        var data = new List<double>();
                        var dataT = new List<double>();
                        // The ".mg" series is paired with the same ".t" time list that the PPM
                        // chart uses for this location.
                        var d = db.GetList(scName + ".scenario.igpc.o.xyz_" + i + ".mg");
                        var t = db.GetList(scName + ".scenario.igpc.o.xyz_" + i + ".t");

                        // Coordinates are converted in the shared fx, fy and fz lists, each index
                        // once, because each location index is visited a single time.
                        fx[i] = ScObj.UnitTool.ToLen(fx[i]);
                        fy[i] = ScObj.UnitTool.ToLen(fy[i]);
                        fz[i] = ScObj.UnitTool.ToLen(fz[i]);
                        var text = $"({fx[i]:0},{fy[i]:0},{fz[i]:0}){ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";
                        // The legend text is the converted location, so a reader can match each
                        // line to its receptor point.
                        chartLegendDatas.Add(new LegendData() { Title = text, Brush = Common.ChartConstants.Series_Colors[i] });

                        // count is taken from the concentration list, so any extra time entries
                        // are ignored.
                        for (int j = 0, count = d.Count; j < count; j++)
                        {
                            if (d[j] < 0)
                            {
                                // Negative concentrations are plotted as zero, and the zero is
                                // also written back into the fetched list.
                                d[j] = 0;
                            }
                            data.Add(d[j]);
                            // Each time value is converted to the user's time unit as it is
                            // copied.
                            dataT.Add(ScObj.UnitTool.ToTime(t[j]));
                        }
                        chart.AddLineData(dataT, data);
                    }

                    // Legends are set once, after all locations have been added, keeping them in
                    // location order.
                    chart.SetLegends(chartLegendDatas);

                    rtn = chart.GetChart();
                }
                else
                {
                    rtn = null;
                }
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, cur, ex);
                rtn = null;
            }


            return rtn;
        }


        /// <summary>
        /// Plots concentration at each location, with the integrated dosage shown in the legend.
        /// </summary>
        public static Section GetDosageStUserChart(string scName, string model)
        {
            Section rtn = null;
            string cur = "Dosage at User Specified Locations Chart";

            try
            {
                var db = ScObj.SuperHelper.Db;
                var scPath = $"{scName}.scenario.{model}.";
                // The axis titles are fixed to minutes and PPM rather than taken from the unit
                // tool, and the time values below are plotted as stored.
                var strTitle = $"Time. MIN";
                var strYTitle = $"Concentration. PPM";
                var strReferenceText = $"Dosage at User Specified Locations";
                var strModel = calnoVio.Report.Common.Constants.Model_Name_Dict[model];

                #region check if concentration is provided or not
                // The location count and coordinates come from the scenario's site record, as in
                // the concentration charts.
                var sitename = db.GetDesc(scName + ".scenario.i.Site", "");
                var nfl = db.GetInt($"{sitename}.site.i.nfl", 0);
                #endregion
                if (nfl > 0)
                {
                    var fx = db.GetList(sitename + ".site.i.fx");
                    var fy = db.GetList(sitename + ".site.i.fy");
                    var fz = db.GetList(sitename + ".site.i.fz");

                    var chartLegendDatas = new List<LegendData>();
                    var chart = new BaseChartLongLegend(strReferenceText, strModel, strTitle, strYTitle);
                    for (int i = 0; i < nfl; i++)
                    {
                        var data = new List<double>();
                        var dataT = new List<double>();
                        // Concentration and time for location i, read from the same keys as the
                        // PPM concentration chart.
                        var d = db.GetList(scName + ".scenario.igpc.o.xyz_" + i + ".c");
                        var t = db.GetList(scName + ".scenario.igpc.o.xyz_" + i + ".t");

                        fx[i] = ScObj.UnitTool.ToLen(fx[i]);
                        fy[i] = ScObj.UnitTool.ToLen(fy[i]);
                        fz[i] = ScObj.UnitTool.ToLen(fz[i]);
                        // Coordinate label with whole-number rounding and the user's length unit,
                        // used as the first part of both legend titles.
                        var text = $"({fx[i]:0},{fy[i]:0},{fz[i]:0}){ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";
                        // count comes from the time list, and t[count - 1] is the last time. An
                        // empty time list makes t[0] fail, and the catch then returns null.
                        var count = t.Count;
                        // Dosage is the trapezoid integral of concentration over the whole time
                        // series. It is taken before the negative values are clamped, so negative
                        // values lower it.
                        var val = MathHelper.traprule(t, d, t[0], t[count - 1]);
                        // Each location gets two legend entries with the same colour: one
                        // formatted by GetFormatString and one with two decimals.
                        chartLegendDatas.Add(new LegendData() { Title = $"{text};{GetFormatString(val)}PPM-MIN", Brush = Common.ChartConstants.Series_Colors[i] });
                        // The second entry shows the same dosage with the fixed "0.00" format.
                        // Below one million the two titles read the same; above it, the first uses
                        // scientific notation.
                        chartLegendDatas.Add(new LegendData() { Title = $"{text};{val:0.00}PPM-MIN", Brush = Common.ChartConstants.Series_Colors[i] });

                        // The loop length comes from the concentration list, and t must have at
                        // least as many entries.
                        for (int j = 0, lenD = d.Count; j < lenD; j++)
                        {
                            if (d[j] < 0)
                            {
                                d[j] = 0;
                            }
                            data.Add(d[j]);
                            // Times are added without conversion, consistent with the fixed "MIN"
                            // axis title.
                            dataT.Add(t[j]);
                        }
                        // Each location becomes one line, while its dosage appears only in the
                        // legend.
                        chart.AddLineData(dataT, data);
                    }


                    // The legend holds two entries per location, so it has twice as many entries
                    // as there are lines.
                    chart.SetLegends(chartLegendDatas);


                    rtn = chart.GetChart();
                }
                else
                {
                    rtn = null;
                }
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, cur, ex);
                rtn = null;
            }


            return rtn;
        }

        /// <summary>
        /// The legend shows the model's own dosage and fatality values at each location, not values
        /// computed here.
        /// </summary>
        public static Section GetProbabilityOfFatalityChart(string scName, string model)
        {
            Section rtn = null;
            string cur = "Probability Of Fatality Chart";

            try
            {
                var db = ScObj.SuperHelper.Db;
                var scPath = $"{scName}.scenario.{model}.";
                // As in the dosage chart, the axis titles are fixed strings and time is plotted
                // without conversion.
                var strTitle = $"Time. MIN";
                var strYTitle = $"Concentration. PPM";
                var strReferenceText = $"Probability of Fatality at User Specified Locations";
                var strModel = calnoVio.Report.Common.Constants.Model_Name_Dict[model];

                #region check if concentration is provided or not
                var sitename = db.GetDesc(scName + ".scenario.i.Site", "");
                var nfl = db.GetInt($"{sitename}.site.i.nfl", 0);
                #endregion
                if (nfl > 0)
                {
                    var fx = db.GetList(sitename + ".site.i.fx");
                    var fy = db.GetList(sitename + ".site.i.fy");
                    var fz = db.GetList(sitename + ".site.i.fz");

                    var chartLegendDatas = new List<LegendData>();
                    var chart = new BaseChartLongLegend(strReferenceText, strModel, strTitle, strYTitle);
                    for (int i = 0; i < nfl; i++)
                    {
                        var data = new List<double>();
                        var dataT = new List<double>();
                        // The concentration and time series per location use the same keys as the
                        // other location charts.
                        var d = db.GetList(scName + ".scenario.igpc.o.xyz_" + i + ".c");
                        var t = db.GetList(scName + ".scenario.igpc.o.xyz_" + i + ".t");
                        // Both lists are fetched again for every location; index i picks this
                        // location's values.
                        var dosageArr = db.GetList(scName + ".scenario.igpop.o.userxyz.Dosage");
                        // Dosage and fatality are read from the "igpop" output, while the plotted
                        // concentrations come from "igpc".
                        var fatal = db.GetList(scName + ".scenario.igpop.o.userxyz.Fatality");

                        //convert fatality data to percentage
                        fatal[i] = fatal[i] * 100;
                        // This assignment leaves the value unchanged.
                        dosageArr[i] = dosageArr[i];

                        fx[i] = ScObj.UnitTool.ToLen(fx[i]);
                        fy[i] = ScObj.UnitTool.ToLen(fy[i]);
                        fz[i] = ScObj.UnitTool.ToLen(fz[i]);
                        var text = $"({fx[i]:0},{fy[i]:0},{fz[i]:0}){ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";
                        // The legend combines the location label, the model's dosage with two
                        // decimals and the fatality percentage. For example, a stored fatality of
                        // 0.125 becomes 12.5 and prints as "12.50%Fatality".
                        chartLegendDatas.Add(new LegendData() { Title = $"{text};{dosageArr[i]:0.00}PPM-MIN;{fatal[i]:0.00}%Fatality", Brush = Common.ChartConstants.Series_Colors[i] });

                        // Negative concentrations are clamped to zero here too, both in the
                        // plotted copy and in the fetched list.
                        for (int j = 0, lenD = d.Count; j < lenD; j++)
                        {
                            if (d[j] < 0)
                            {
                                d[j] = 0;
                            }
                            data.Add(d[j]);
                            // Time values go to the chart as read, in line with the fixed "MIN"
                            // axis title.
                            dataT.Add(t[j]);
                        }
                        chart.AddLineData(dataT, data);
                    }

                    // One legend entry per location, set after every line has been added.
                    chart.SetLegends(chartLegendDatas);


                    rtn = chart.GetChart();
                }
                else
                {
                    rtn = null;
                }
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, cur, ex);
                rtn = null;
            }


            return rtn;
        }


        /// <summary>
        /// Builds the same chart as GetProbabilityOfFatalityChart from the same keys, including the
        /// "igpop" Dosage and Fatality lists. Only the chart-name string and the reference title
        /// differ, which mark it as the optimal variant.
        /// </summary>
        public static Section GetOptProbabilityOfFatalityChart(string scName, string model)
        {
            Section rtn = null;
            string cur = "Optimal Probability Of Fatality Chart";

            try
            {
                var db = ScObj.SuperHelper.Db;
                var scPath = $"{scName}.scenario.{model}.";
                var strTitle = $"Time. MIN";
                var strYTitle = $"Concentration. PPM";
                var strReferenceText = $"Optimal Probability of Fatality at User Specified Locations";
                var strModel = calnoVio.Report.Common.Constants.Model_Name_Dict[model];

                #region check if concentration is provided or not
                // Site name and location count are read as in the other location charts; zero
                // locations gives a null result.
                var sitename = db.GetDesc(scName + ".scenario.i.Site", "");
                var nfl = db.GetInt($"{sitename}.site.i.nfl", 0);
                #endregion
                if (nfl > 0)
                {
                    var fx = db.GetList(sitename + ".site.i.fx");
                    var fy = db.GetList(sitename + ".site.i.fy");
                    var fz = db.GetList(sitename + ".site.i.fz");

                    var chartLegendDatas = new List<LegendData>();
                    var chart = new BaseChartLongLegend(strReferenceText, strModel, strTitle, strYTitle);
                    for (int i = 0; i < nfl; i++)
                    {
                        var data = new List<double>();
                        var dataT = new List<double>();
                        var d = db.GetList(scName + ".scenario.igpc.o.xyz_" + i + ".c");
                        var t = db.GetList(scName + ".scenario.igpc.o.xyz_" + i + ".t");
                        // The dosage and fatality lists for all locations are read on each pass,
                        // and only index i is used in this pass.
                        var dosageArr = db.GetList(scName + ".scenario.igpop.o.userxyz.Dosage");
                        var fatal = db.GetList(scName + ".scenario.igpop.o.userxyz.Fatality");

                        //convert fatality data to percentage
                        fatal[i] = fatal[i] * 100;
                        dosageArr[i] = dosageArr[i];

                        fx[i] = ScObj.UnitTool.ToLen(fx[i]);
                        fy[i] = ScObj.UnitTool.ToLen(fy[i]);
                        fz[i] = ScObj.UnitTool.ToLen(fz[i]);
                        var text = $"({fx[i]:0},{fy[i]:0},{fz[i]:0}){ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";

                        // Legend text shows the location, the dosage in PPM-MIN and the fatality
                        // percentage, each with two decimals.
                        chartLegendDatas.Add(new LegendData() { Title = $"{text};{dosageArr[i]:0.00}PPM-MIN;{fatal[i]:0.00}%Fatality", Brush = Common.ChartConstants.Series_Colors[i] });

                        for (int j = 0, lenD = d.Count; j < lenD; j++)
                        {
                            if (d[j] < 0)
                            {
                                d[j] = 0;
                            }
                            data.Add(d[j]);
                            // Times are copied unconverted, so the x axis stays in the stored
                            // minutes that its title states.
                            dataT.Add(t[j]);
                        }
                        chart.AddLineData(dataT, data);
                    }

                    // Legends are attached once, after every location's line exists.
                    chart.SetLegends(chartLegendDatas);


                    rtn = chart.GetChart();
                }
                else
                {
                    rtn = null;
                }
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, cur, ex);
                rtn = null;
            }


            return rtn;
        }

        /// <summary>
        /// Plan-view footprints for each concentration limit of the scenario's toxic.
        /// </summary>
        public static Section GetFootprintToUserSpecConcentrationChart(string scName, string model)
        {
            Section rtn = null;
            string cur = "Footprint To User Specified Concentration Chart";

            try
            {
                var db = ScObj.SuperHelper.Db;
                // These values start empty so that both branches below, chart and no-chart notice,
                // can fill in what they need.
                var strModel = "";
                var mxY = 0.0;
                BaseChartLongLegend chart = null;
                var strXTitle = "";
                var strYTitle = "";
                var n = 0;
                // Empty jagged arrays, replaced by arrays sized to the number of limits once the
                // toxic record has been read.
                var polygonX = new double[][] { };
                var polygonY = new double[][] { };
                // The first contour's half-widths decide visibility; when this list is null no
                // chart is built and the method returns null.
                var temp = db.GetList(scName + ".scenario.igpc.o.cw0.y1");
                if (temp != null)
                {
                    // mxY starts at 0.0, so a list that is empty, or holds only values at or below
                    // zero, leaves mxY at 0 and leads to the not-visible branch.
                    foreach (var v in temp)
                    {
                        if (v > mxY)
                        {
                            mxY = v;
                        }
                    }

                    var isNotVisible = false;
                    // When the widest half-width of the first contour is under 0.5 (native units,
                    // before conversion), the footprint is treated as not visible at the receptor
                    // height and a no-chart notice is returned instead.
                    if (mxY < 0.5)
                    {
                        isNotVisible = true;
                    }
                    else
                    {
                        isNotVisible = false;
                    }


                    var chartLegendDatas = new List<LegendData>();
                    // The receptor height from GetReceptor is printed with three decimals, for
                    // example "at 1.500" followed by the length unit. A failed lookup prints
                    // -1.000.
                    var chartTitle = String.Format("Footprint To User Specified Concentration Limits at {0:0.000} {1}", GetReceptor(db, scName), ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));

                    if (!isNotVisible)
                    {
                        //Updated for unit settings method in v@9.0.0.
                        var chartXUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                        var chartYUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                        strXTitle = $"Downwind Distance. {chartYUnit}";
                        strYTitle = $"Crosswind Distance. {chartXUnit}";

                        // The concentration limits belong to the toxic record that the scenario
                        // names. nc is the number of limits, and conc holds their values for the
                        // legend.
                        var objToxic = db.GetDesc(string.Format("{0}.scenario.i.Toxic", scName), "");
                        n = db.GetInt(string.Format("{0}.toxic.i.nc", objToxic), 0);
                        var toxicConcs = db.GetList(string.Format("{0}.toxic.i.conc", objToxic));
                        // One outline per concentration limit; each inner array is sized once the
                        // length of its contour is known.
                        polygonX = new double[n][];
                        polygonY = new double[n][];

                        for (int i = 0; i < n; i++)
                        {
                            //v 8.8.0: upgrade to handle maximum 11 grid points across hazard range
                            var gained = db.GetList($"{scName}.scenario.igpc.o.cw{i}.x");
                            var gainedW = db.GetList($"{scName}.scenario.igpc.o.cw{i}.y1");

                            //v9.0.0 fix for isclo00 output problem
                            var len = gained.Count;
                            var len2 = len * 2;
                            polygonX[i] = new double[len2];
                            polygonY[i] = new double[len2];

                            //convert object to new unit
                            for (var j = 0; j < len; j++)
                            {
                                // Both lists are converted in place before they are used, so the
                                // polygon and the area are both in the user's length unit.
                                gained[j] = ScObj.UnitTool.ToLen(gained[j]);
                                gainedW[j] = ScObj.UnitTool.ToLen(gainedW[j]);
                            }

                            // Builds a closed outline: the first len points follow the upper
                            // half-width outward, the next len points come back in reverse with
                            // the sign flipped. Example: len = 3 with x = {0,10,20} and y =
                            // {0,5,2} gives x = {0,10,20,20,10,0} and y = {0,5,2,-2,-5,0}.
                            for (int j = 0; j < len; j++)
                            {
                                polygonX[i][j] = gained[j];
                                polygonY[i][j] = gainedW[j];
                                polygonX[i][j + len] = gained[len - j - 1];
                                polygonY[i][j + len] = -gainedW[len - j - 1];
                            }

                            // The area is taken from the first to the last point of the contour.
                            // The trapezoid integral covers one half-width, so doubling it gives
                            // the full footprint area.
                            var area = MathHelper.traprule(gained, gainedW, gained[0], gained[len - 1]);
                            // Doubled because only one side of the centreline was integrated.
                            area = area * 2;
                            if (!isNotVisible)
                            {
                                // The legend shows the limit with two decimals and the area
                                // through GetFormatString, followed by the length unit and "2" for
                                // square units.
                                chartLegendDatas.Add(new LegendData() { Title = $"Footprint To {toxicConcs[i]:0.00} PPM, {GetFormatString(area)} {chartXUnit}2", Brush = Common.ChartConstants.Series_Colors[i] });
                            }
                        }


                        // The model's display name is looked up only on this branch, because the
                        // notice branch puts its own message in strModel.
                        strModel = calnoVio.Report.Common.Constants.Model_Name_Dict[model];
                        // Legend entries are passed to the constructor here, unlike the location
                        // charts, which call SetLegends after adding data.
                        chart = new BaseChartLongLegend(chartTitle, strModel, strXTitle, strYTitle, chartLegendDatas);

                        for (int i = 0; i < n; i++)
                        {
                            // Polygons are added in limit order, the same order in which the
                            // legend entries were built, so colour i and outline i match.
                            chart.AddPolygonData(polygonX[i].ToList(), polygonY[i].ToList(), true, true);
                        }

                        rtn = chart.GetChart();
                    }
                    else
                    {
                        // On this branch strModel holds the notice text shown in place of a chart,
                        // not a model name.
                        strModel = "Footprint to User Specified Concentration Limits is NOT Visible at the Receptor Elevation";
                        // BaseChartNoChart shows only the title and the message; no axes or data
                        // are added.
                        var content = new BaseChartNoChart(chartTitle, strModel);
                        var backcolor = new SolidColorBrush();
                        backcolor.Color = Color.FromRgb(194, 214, 154);
                        // The notice's model-title text gets a solid background brush built from
                        // the RGB values above.
                        content.txtModelTitle.Background = backcolor;
                        rtn = content.GetChart();
                    }
                }
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, cur, ex);
                rtn = null;
            }


            return rtn;
        }
        /// <summary>
        /// Vertical profiles for each concentration limit; shows a notice when every contour is
        /// degenerate.
        /// </summary>
        public static Section GetFootprintToUserSpecConcentrationChartVert(string scName, string model)
        {
            // These reads and declarations sit outside the try, so an error in ScObj access here
            // is not caught by this method.
            var db = ScObj.SuperHelper.Db;
            var strModel = "";
            BaseChartLongLegend chart = null;
            var strXTitle = "";
            var strYTitle = "";
            var n = 0;
            var polygonX = new double[][] { };
            var polygonY = new double[][] { };
            // area holds the doubled upper-edge integral for each limit once n is known.
            var area = new double[] { };
            var isInvalid = false;

            Section rtn = null;
            string cur = "Vertical Profile To User Specified Concentration Limits";
            try
            {
                // Only the first contour's upper elevations are checked for null; when they are
                // missing, rtn stays null and nothing is logged.
                var plMax = db.GetList(scName + ".scenario.igpc.o.zw0.zup");
                if (plMax != null)
                {
                    var plds = db.GetList(scName + ".scenario.igpc.o.Impact.yn");

                    var objToxic = db.GetDesc(string.Format("{0}.scenario.i.Toxic", scName), "");
                    // nc on the toxic record sets how many vertical contours are read, the same
                    // count the plan-view footprint uses.
                    n = db.GetInt(string.Format("{0}.toxic.i.nc", objToxic), 0);
                    area = new double[n];

                    // Starts out invalid and becomes valid as soon as any contour spans more than
                    // 1 unit downwind. With no contours (n = 0) the result stays invalid and the
                    // notice is shown.
                    isInvalid = true;
                    for (int i = 0; i < n; i++)
                    {
                        // Each contour's downwind list is scanned only until one spanning more
                        // than 1 unit is found.
                        var downwind = db.GetList(scName + ".scenario.igpc.o.zw" + i + ".x");
                        // Max and Min throw on an empty list, which the catch turns into a null
                        // result.
                        var maxX = downwind.Max();
                        var minX = downwind.Min();
                        // The span is measured in stored units before any conversion. For example,
                        // x values from 10 to 10.5 span 0.5 and count as degenerate, while 10 to
                        // 12 spans 2 and makes the results valid.
                        if (Math.Abs(maxX - minX) > 1)
                        {
                            isInvalid = false;
                            break;
                        }
                    }

                    var chartLegendDatas = new List<LegendData>();

                    //Updated for unit settings method in v@9.0.0.
                    var chartTitle = String.Format("Vertical Profile To User Specified Concentration Limits at {0:0.000} {1}", GetReceptor(db, scName), ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                    if (!isInvalid)
                    {
                        var chartXUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                        var chartYUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                        strXTitle = $"Downwind Distance. {chartYUnit}";
                        strYTitle = $"Elevation. {chartXUnit}";

                        // Concentration labels come from the model output here, whereas the
                        // plan-view footprint reads them from the toxic record.
                        var toxicConcs = db.GetList(scName + ".scenario.igpc.o.plt.PPM");
                        // One outline per limit, each twice as long as its contour, because the
                        // lower edge is traced back along the same x values.
                        polygonX = new double[n][];
                        polygonY = new double[n][];

                        for (int i = 0; i < n; i++)
                        {
                            // Upper and lower elevations are indexed like the x list, so both must
                            // have at least as many entries.
                            var up = db.GetList(scName + ".scenario.igpc.o.zw" + i + ".zup");
                            var dn = db.GetList(scName + ".scenario.igpc.o.zw" + i + ".zdn");
                            var gained = db.GetList(scName + ".scenario.igpc.o.zw" + i + ".x");

                            //v9.0.0 fix for isclo00 output problem
                            var len = gained.Count;
                            var len2 = len * 2;
                            polygonX[i] = new double[len2];
                            polygonY[i] = new double[len2];

                            //convert object to new unit
                            for (var j = 0; j < len; j++)
                            {
                                // All three lists are converted in place, so the area below and
                                // the drawn outline share the user's length unit.
                                gained[j] = ScObj.UnitTool.ToLen(gained[j]);
                                up[j] = ScObj.UnitTool.ToLen(up[j]);
                                dn[j] = ScObj.UnitTool.ToLen(dn[j]);
                            }

                            // Outward along the upper edge, then back along the lower edge. For x
                            // = {0,10,20}, zup = {1,4,2} and zdn = {1,-1,0}, the outline x is
                            // {0,10,20,20,10,0} and y is {1,4,2,0,-1,1}.
                            for (int j = 0; j < len; j++)
                            {
                                polygonX[i][j] = gained[j];
                                polygonY[i][j] = up[j];
                                polygonX[i][j + len] = gained[len - j - 1];
                                polygonY[i][j + len] = dn[len - j - 1];
                            }

                            // Only the upper edge is integrated and doubled, so the area treats
                            // the profile as symmetric about zero even though the lower edge comes
                            // from zdn.
                            var area1 = MathHelper.traprule(gained, up, gained[0], gained[len - 1]);
                            area1 = area1 * 2;
                            area[i] = area1;
                            // The limit value comes with two decimals and the area with one,
                            // followed by the length unit and "2".
                            chartLegendDatas.Add(new LegendData() { Title = $"{toxicConcs[i]:0.00} PPM; Footprint = {area[i]:0.0} {chartXUnit}2", Brush = Common.ChartConstants.Series_Colors[i] });

                        }

                        strModel = calnoVio.Report.Common.Constants.Model_Name_Dict[model];
                        // Legends are passed in the constructor, so they exist before any polygon
                        // is drawn.
                        chart = new BaseChartLongLegend(chartTitle, strModel, strXTitle, strYTitle, chartLegendDatas);

                        for (int i = 0; i < n; i++)
                        {
                            // Fresh lists for each limit hold the outline after any negative
                            // elevations are clipped.
                            var posX = new List<double>();
                            var posY = new List<double>();
                            // Points below zero elevation are clipped to zero so the vertical
                            // outline never draws under the ground. Each point still adds exactly
                            // one x and one y, so posX and posY stay the same length.
                            for (int j = 0; j < polygonX[i].Length; j++)
                            {
                                if (polygonY[i][j] < 0)
                                {
                                    posY.Add(0);
                                    if (j > 0 && polygonY[i][j - 1] > 0)
                                    {
                                        // Previous point is above zero and this one is below:
                                        // linear interpolation finds where the edge crosses zero
                                        // elevation. Example: (100, 4) then (120, -1) gives x =
                                        // 100 + 20*4/5 = 116, clipped to y = 0.
                                        posX.Add(polygonX[i][j - 1] + (polygonX[i][j] - polygonX[i][j - 1]) * polygonY[i][j - 1] / (polygonY[i][j - 1] - polygonY[i][j]));
                                    }
                                    else if (j < polygonY[i].Length - 1 && polygonY[i][j + 1] > 0)
                                    {
                                        // Next point is above zero: interpolate toward it instead.
                                        // Example: (200, -2) then (220, 6) gives x = 200 + 20*2/8
                                        // = 205.
                                        posX.Add(polygonX[i][j] + (polygonX[i][j + 1] - polygonX[i][j]) * -1 * polygonY[i][j] / (polygonY[i][j + 1] - polygonY[i][j]));
                                    }
                                    else
                                    {
                                        // Both neighbours are at or below zero, so the point is
                                        // only pulled up to the ground with its x kept.
                                        posX.Add(polygonX[i][j]);
                                    }
                                }
                                else
                                {
                                    // Points at or above zero are kept unchanged.
                                    posX.Add(polygonX[i][j]);
                                    posY.Add(polygonY[i][j]);
                                }

                            }

                            // The clipped outline is drawn in the same limit order as the legend
                            // entries.
                            chart.AddPolygonData(posX, posY, true, true);
                        }

                        rtn = chart.GetChart();
                    }
                    else
                    {
                        // The notice names the scenario, and the same text is written to the error
                        // log before the no-chart section is built.
                        strModel = $"{scName} - Footprint at user specified concentration limits is not shown due to invalid results";
                        Helpers.Global.LogError(scName, model, cur, strModel);
                        var content = new BaseChartNoChart(chartTitle, strModel);
                        var backcolor = new SolidColorBrush();
                        backcolor.Color = Color.FromRgb(194, 214, 154);
                        // The no-chart notice gets a solid background brush on its model-title
                        // text.
                        content.txtModelTitle.Background = backcolor;
                        rtn = content.GetChart();
                    }
                }
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, cur, ex);
                rtn = null;
            }

            return rtn;
        }


        /// <summary>
        /// Plan-view footprints for each dosage limit; returns null if the last dosage contour is
        /// missing.
        /// </summary>
        public static Section GetFootprintToUserSpecDosageChart(string scName, string model)
        {
            Section rtn = null;
            string cur = "Footprint To User Specified User Dosage Chart";

            try
            {
                var db = ScObj.SuperHelper.Db;
                // X and W are declared outside the loop, so after it they hold the lists from the
                // last limit that was read.
                var X = default(List<Double>);
                var W = default(List<Double>);
                var scPath = $"{scName}.scenario.{model}.";
                var chartLegendDatas = new List<LegendData>();

                //Updated for unit settings method in v@9.0.0.
                var chartXUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var chartYUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var strXTitle = $"Downwind Distance. {chartYUnit}";
                var strYTitle = $"Crosswind Distance. {chartXUnit}";

                // Despite its name, PPM holds the name of the toxic record; nd gives the number of
                // dosage limits and the dosage list gives their values.
                var PPM = db.GetDesc($"{scName}.scenario.i.Toxic", "");
                var n = db.GetInt($"{PPM}.toxic.i.nd", 0);
                var DSG = db.GetList($"{PPM}.toxic.i.dosage");
                var polygonX = new double[n][];
                var polygonY = new double[n][];
                // The result of this read is not used for any check below.
                var isVisible = db.GetList($"{scName}.scenario.igpd.o.Impact.yn");

                for (int i = 0; i < n; i++)
                {
                    //v 8.8.0: upgrade to handle maximum 11 grid points across hazard range
                    X = db.GetList($"{scName}.scenario.igpd.o.userdsg.x.{i}"); //5 specified dose distances (m)
                    // When a contour is missing, its polygon arrays stay null. The check below
                    // only looks at the last contour read, so a missing earlier contour makes
                    // AddPolygonData throw and the catch returns null.
                    if (X != null)
                    {
                        W = db.GetList($"{scName}.scenario.igpd.o.userdsg.y.{i}");//5 specified dose half-widths (m)
                        if (W != null)
                        {
                            // Fixed at 22 points, meaning 11 grid points out and 11 back. X and W
                            // need at least 11 entries, otherwise the catch returns null.
                            polygonX[i] = new double[22];
                            polygonY[i] = new double[22];
                            for (var j = 0; j < 11; j++)
                            {
                                // Only the first 11 entries are converted and used, so any further
                                // points in the lists are ignored.
                                X[j] = ScObj.UnitTool.ToLen(X[j]);
                                W[j] = ScObj.UnitTool.ToLen(W[j]);
                            }

                            for (int j = 0; j < 11; j++)
                            {
                                // The mirrored outline has the same shape as in the concentration
                                // footprint, but its size is fixed at 11 points each way.
                                polygonX[i][j] = X[j];
                                polygonY[i][j] = W[j];
                                polygonX[i][j + 11] = X[11 - j - 1];
                                polygonY[i][j + 11] = -W[11 - j - 1];
                            }

                            // The integral runs from the first to the eleventh downwind point, the
                            // same span used to draw the outline.
                            var area = MathHelper.traprule(X, W, X[0], X[10]);
                            area = area * 2;
                            // The "00" format rounds the area to a whole number with at least two
                            // digits.
                            chartLegendDatas.Add(new LegendData() { Title = $"Footprint To {DSG[i]:0.00} PPM, {area:00} {chartXUnit}2", Brush = Common.ChartConstants.Series_Colors[i] });

                        }
                    }
                }

                // Title printed with the receptor height to three decimals and the current length
                // unit.
                var chartTitle = String.Format("Footprint To User Specified Dosage Limits at {0:0.000} {1}", GetReceptor(db, scName), ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                // The model name is looked up from the model key passed in, even though the data
                // keys above use the fixed "igpd" segment.
                var strModel = calnoVio.Report.Common.Constants.Model_Name_Dict[model];
                var chart = new BaseChartLongLegend(chartTitle, strModel, strXTitle, strYTitle, chartLegendDatas);
                // X and W hold only the last contour's lists, so this checks just the last one.
                if (X != null && W != null)
                {
                    for (int i = 0; i < n; i++)
                    {
                        // Polygons are drawn in limit order, one per dosage limit.
                        chart.AddPolygonData(polygonX[i].ToList(), polygonY[i].ToList(), true, true);
                    }
                    rtn = chart.GetChart();
                }

            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, cur, ex);
                rtn = null;
            }


            return rtn;
        }

        /// <summary>
        /// Vertical profiles for each dosage limit, drawn from the upper and lower elevations of
        /// the "igpd" zw contours. Null is returned when the last contour's x or upper list is
        /// missing.
        /// </summary>
        public static Section GetFootprintToUserSpecDosageVertChart(string scName, string model)
        {
            Section rtn = null;
            string cur = "Vertical Profile To User Specified Dosage Limits";

            try
            {
                var db = ScObj.SuperHelper.Db;
                var X = default(List<Double>);
                var up = default(List<Double>);
                var dn = default(List<Double>);
                var scPath = $"{scName}.scenario.{model}.";
                var chartLegendDatas = new List<LegendData>();

                //Updated for unit settings method in v@9.0.0.
                var chartXUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var chartYUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var strXTitle = $"Downwind Distance. {chartYUnit}";
                var strYTitle = $"Elevation. {chartXUnit}";

                // The toxic record named by the scenario gives the number of dosage limits (nd)
                // and their values.
                var Toxic = db.GetDesc(scName + ".scenario.i.Toxic", "");
                var n = db.GetInt($"{Toxic}.toxic.i.nd", 0);
                var Toxicity = db.GetList($"{Toxic}.toxic.i.dosage");
                var polygonX = new double[n][];
                var polygonY = new double[n][];
                var isVisible = db.GetList($"{scName}.scenario.igpd.o.Impact.yn");

                for (int i = 0; i < n; i++)
                {
                    // Contour i's downwind positions and elevations are keyed as "zw" plus the
                    // index, for example "zw1.x".
                    X = db.GetList($"{scName}.scenario.igpd.o.zw{i}.x");
                    if (X != null)
                    {
                        up = db.GetList($"{scName}.scenario.igpd.o.zw{i}.zup");
                        if (up != null)
                        {
                            // The lower edge is optional, and null here switches the outline to a
                            // mirrored upper edge below.
                            dn = db.GetList($"{scName}.scenario.igpd.o.zw{i}.zdn");
                            //v 8.8.0: upgrade to handle maximum 11 grid points across hazard range
                            polygonX[i] = new double[22];
                            polygonY[i] = new double[22];
                            for (var j = 0; j < 11; j++)
                            {
                                // Only the first 11 points are converted, so all three lists must
                                // have at least 11 entries.
                                X[j] = ScObj.UnitTool.ToLen(X[j]);
                                up[j] = ScObj.UnitTool.ToLen(up[j]);
                                // When there is no lower edge, the outline is mirrored from the
                                // upper edge instead.
                                if (dn != null)
                                {
                                    dn[j] = ScObj.UnitTool.ToLen(dn[j]);
                                }
                            }

                            for (int j = 0; j < 11; j++)
                            {
                                polygonX[i][j] = X[j];
                                polygonY[i][j] = up[j];
                                polygonX[i][j + 11] = X[11 - j - 1];
                                if (dn != null)
                                {
                                    polygonY[i][j + 11] = dn[11 - j - 1];
                                }
                                else { polygonY[i][j + 11] = -up[11 - j - 1]; }
                            }

                            // The area is integrated over the upper edge only and doubled,
                            // whichever way the lower edge was drawn.
                            var area = MathHelper.traprule(X, up, X[0], X[10]);
                            area = area * 2;
                            // strArea holds the same formatted text that the legend builds inline.
                            var strArea = GetFormatString(area);
                            // The dosage limit is printed with default formatting, unlike the
                            // two-decimal limits in the other footprint legends.
                            chartLegendDatas.Add(new LegendData() { Title = $"Footprint To {Toxicity[i]} PPM-MIN, {GetFormatString(area)} {chartXUnit}2", Brush = Common.ChartConstants.Series_Colors[i] });
                        }
                    }
                }


                var chartTitle = String.Format("Vertical Profile To User Specified Dosage Limits at {0:0.000} {1}", GetReceptor(db, scName), ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                var strModel = calnoVio.Report.Common.Constants.Model_Name_Dict[model];
                var chart = new BaseChartLongLegend(chartTitle, strModel, strXTitle, strYTitle, chartLegendDatas);
                // Drawing depends only on the last limit's lists, as in the plan-view dosage
                // chart.
                if (X != null && up != null)
                {
                    for (int i = 0; i < n; i++)
                    {
                        chart.AddPolygonData(polygonX[i].ToList(), polygonY[i].ToList(), true, true);
                    }
                    rtn = chart.GetChart();
                }

            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, cur, ex);
                rtn = null;
            }

            return rtn;
        }

        /// <summary>
        /// Plan-view footprints for each fatality limit.
        /// </summary>
        public static Section GetFootprintToUserSpecFatalityChart(string scName, string model)
        {
            Section rtn = null;
            string cur = "Footprint To User Specified Fatality Limits Chart";

            try
            {
                // These lists are declared outside the loop, so after the loop they hold the last
                // limit's data for the check before drawing.
                List<double> X = null;
                List<double> W = null;
                List<double> Fk = null;
                var db = ScObj.SuperHelper.Db;
                var scPath = $"{scName}.scenario.{model}.";
                var chartLegendDatas = new List<LegendData>();

                //Updated for unit settings method in v@9.0.0.
                var chartXUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var chartYUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var strXTitle = $"Downwind Distance. {chartYUnit}";
                var strYTitle = $"Crosswind Distance. {chartXUnit}";

                var Toxic = db.GetDesc(scName + ".scenario.i.Toxic", "");
                // nf on the toxic record gives the number of fatality limits and sizes the outline
                // arrays.
                var n = db.GetInt($"{Toxic}.toxic.i.nf", 0);
                var polygonX = new double[n][];
                var polygonY = new double[n][];
                var isVisible = db.GetList($"{scName}.scenario.igpp.o.Impact.yn");

                for (int i = 0; i < n; i++)
                {
                    // tmparea is reset for each limit, so one limit's area never carries into the
                    // next legend entry.
                    var tmparea = 0.0;
                    // Per-limit x and y lists come from the "igpp" output, keyed by the limit
                    // index.
                    X = db.GetList($"{scName}.scenario.igpp.o.userpbt.x.{i}");
                    if (X != null)
                    {
                        W = db.GetList($"{scName}.scenario.igpp.o.userpbt.y.{i}");
                        if (W != null)
                        {
                            // Fk holds the fatality fractions for all limits and is read again for
                            // each limit; index i picks this limit's value.
                            Fk = db.GetList($"{scName}.scenario.igpp.o.Fat"); //fatality factor
                            if (Fk != null)
                            {
                                polygonX[i] = new double[22];
                                polygonY[i] = new double[22];
                                for (var j = 0; j < 11; j++)
                                {
                                    // The first 11 points of X and W are converted in place before
                                    // the outline and the area use them.
                                    X[j] = ScObj.UnitTool.ToLen(X[j]);
                                    W[j] = ScObj.UnitTool.ToLen(W[j]);
                                }

                                for (int j = 0; j < 11; j++)
                                {
                                    // Same mirrored 22-point outline as the dosage footprint: the
                                    // upper half-width outward, then the negated half-width back.
                                    polygonX[i][j] = X[j];
                                    polygonY[i][j] = W[j];
                                    polygonX[i][j + 11] = X[11 - j - 1];
                                    polygonY[i][j + 11] = -W[11 - j - 1];
                                }

                                // Area between the first and eleventh downwind points, doubled
                                // below for both sides of the centreline.
                                tmparea = MathHelper.traprule(X, W, X[0], X[10]);
                                tmparea = tmparea * 2;
                                // The fraction is shown as a percentage; for example, Fk[i] = 0.5
                                // prints "50.00". The area uses the "00" format, a whole number
                                // with at least two digits.
                                chartLegendDatas.Add(new LegendData() { Title = $"Footprint To {100 * Fk[i]:0.00} Fatality, {tmparea:00} {chartXUnit}2", Brush = Common.ChartConstants.Series_Colors[i] });
                            }

                        }
                    }
                }


                // Title printed with the receptor height to three decimals and the length unit.
                var chartTitle = String.Format("Footprint To User Specified Fatality Limits at {0:0.000} {1}", GetReceptor(db, scName), ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                var strModel = calnoVio.Report.Common.Constants.Model_Name_Dict[model];
                var chart = new BaseChartLongLegend(chartTitle, strModel, strXTitle, strYTitle, chartLegendDatas);
                // All three lists from the last pass must be present before any polygon is drawn;
                // otherwise null is returned.
                if (X != null && W != null && Fk != null)
                {
                    for (int i = 0; i < n; i++)
                    {
                        // One polygon per fatality limit, in the same order as the legend entries.
                        chart.AddPolygonData(polygonX[i].ToList(), polygonY[i].ToList(), true, true);
                    }
                    rtn = chart.GetChart();
                }

            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, cur, ex);
                rtn = null;
            }



            return rtn;
        }

        /// <summary>
        /// Vertical profiles for each fatality limit from the "igpp" zw contours. Only the upper
        /// elevations are read, and the lower edge is their mirror image.
        /// </summary>
        public static Section GetFootprintToUserSpecFatalityChartVert(string scName, string model)
        {
            Section rtn = null;
            string cur = "Footprint To User Specified Fatality Chart Vert";

            try
            {
                List<double> X = null;
                List<double> up = null;
                List<double> Fk = null;
                var db = ScObj.SuperHelper.Db;
                var scPath = $"{scName}.scenario.{model}.";
                var chartLegendDatas = new List<LegendData>();

                //Updated for unit settings method in v@9.0.0.
                var chartXUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var chartYUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var strXTitle = $"Downwind Distance. {chartYUnit}";
                var strYTitle = $"Elevation. {chartXUnit}";

                var Toxic = db.GetDesc(scName + ".scenario.i.Toxic", "");
                // The toxic record's nf gives the number of fatality limits, as in the plan-view
                // fatality chart.
                var n = db.GetInt($"{Toxic}.toxic.i.nf", 0);
                var polygonX = new double[n][];
                var polygonY = new double[n][];
                var isVisible = db.GetList($"{scName}.scenario.igpp.o.Impact.yn");

                for (int i = 0; i < n; i++)
                {
                    var tmparea = 0.0;
                    // Contour i's downwind positions come from the zw lists under the "igpp"
                    // output.
                    X = db.GetList($"{scName}.scenario.igpp.o.zw{i}.x");
                    if (X != null)
                    {
                        up = db.GetList($"{scName}.scenario.igpp.o.zw{i}.zup");
                        if (up != null)
                        {
                            // Fatality fractions for all limits are reread on each pass, and index
                            // i selects this limit's value for the legend.
                            Fk = db.GetList($"{scName}.scenario.igpp.o.Fat"); //fatality factor
                            if (Fk != null)
                            {
                                polygonX[i] = new double[22];
                                polygonY[i] = new double[22];
                                for (var j = 0; j < 11; j++)
                                {
                                    // X and up are converted in place, over their first 11 entries
                                    // only.
                                    X[j] = ScObj.UnitTool.ToLen(X[j]);
                                    up[j] = ScObj.UnitTool.ToLen(up[j]);
                                }

                                for (int j = 0; j < 11; j++)
                                {
                                    polygonX[i][j] = X[j];
                                    polygonY[i][j] = up[j];
                                    polygonX[i][j + 11] = X[11 - j - 1];
                                    // The lower half of the outline is the upper elevation with
                                    // its sign flipped, so each profile is symmetric about zero
                                    // elevation.
                                    polygonY[i][j + 11] = -up[11 - j - 1];
                                }

                                // The area is integrated over the upper edge and doubled, which
                                // matches the symmetric outline drawn above.
                                tmparea = MathHelper.traprule(X, up, X[0], X[10]);
                                tmparea = tmparea * 2;
                                // The fatality percentage has two decimals, and the area goes
                                // through GetFormatString, so large areas switch to scientific
                                // notation.
                                chartLegendDatas.Add(new LegendData() { Title = $"Footprint To {100 * Fk[i]:0.00} Fatality, {GetFormatString(tmparea)} {chartXUnit}2", Brush = Common.ChartConstants.Series_Colors[i] });
                            }

                        }
                    }

                }


                // The title says concentration even though this chart plots fatality contours.
                var chartTitle = String.Format("Footprint To User Specified Concentration Limits at {0:0.000} {1}", GetReceptor(db, scName), ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                var strModel = calnoVio.Report.Common.Constants.Model_Name_Dict[model];
                var chart = new BaseChartLongLegend(chartTitle, strModel, strXTitle, strYTitle, chartLegendDatas);
                // The check looks only at the lists kept from the last pass through the loop.
                if (X != null && up != null && Fk != null)
                {
                    for (int i = 0; i < n; i++)
                    {
                        // Polygons are drawn one per fatality limit in index order.
                        chart.AddPolygonData(polygonX[i].ToList(), polygonY[i].ToList(), true, true);
                    }
                    rtn = chart.GetChart();
                }

            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, cur, ex);
                rtn = null;
            }



            return rtn;
        }


        /// <summary>
        /// No try/catch surrounds this method, so any data error reaches the caller.
        /// </summary>
        public static Section GetFootprintToUserSpecFatalityOPTChart(string scName, string model)
        {
            // rtn stays null unless the last limit's lists are all present.
            Section rtn = null;
            List<double> X = null;
            List<double> W = null;
            List<double> Fk = null;
            var db = ScObj.SuperHelper.Db;
            var scPath = $"{scName}.scenario.{model}.";
            var chartLegendDatas = new List<LegendData>();


            //Updated for unit settings method in v@9.0.0.
            var chartXUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
            var chartYUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
            var strXTitle = $"Downwind Distance. {chartYUnit}";
            var strYTitle = $"Crosswind Distance. {chartXUnit}";

            var Toxic = db.GetDesc(scName + ".scenario.i.Toxic", "");
            // The optimal charts use the same nf count from the toxic record as the standard
            // fatality charts.
            var n = db.GetInt($"{Toxic}.toxic.i.nf", 0);
            var polygonX = new double[n][];
            var polygonY = new double[n][];
            var isVisible = db.GetList($"{scName}.scenario.igpop.o.Impact.yn");

            for (int i = 0; i < n; i++)
            {
                var tmparea = 0.0;
                // The optimal variant reads its contours from the "igpop" output rather than
                // "igpp".
                X = db.GetList($"{scName}.scenario.igpop.o.userpbt.x.{i}");
                if (X != null)
                {
                    W = db.GetList($"{scName}.scenario.igpop.o.userpbt.y.{i}");
                    if (W != null)
                    {
                        // The optimal variant reads its fatality fractions from FatXc rather than
                        // Fat. They are scaled by 100 to give percentages in the legend.
                        Fk = db.GetList($"{scName}.scenario.igpop.o.FatXc"); //fatality factor
                        if (Fk != null)
                        {
                            polygonX[i] = new double[22];
                            polygonY[i] = new double[22];
                            // The first 11 points are converted in place, so X and W must hold at
                            // least 11 entries.
                            for (var j = 0; j < 11; j++)
                            {
                                X[j] = ScObj.UnitTool.ToLen(X[j]);
                                W[j] = ScObj.UnitTool.ToLen(W[j]);
                            }

                            // The outline is the upper half-width out and its negated mirror back,
                            // 22 points in all.
                            for (int j = 0; j < 11; j++)
                            {
                                polygonX[i][j] = X[j];
                                polygonY[i][j] = W[j];
                                polygonX[i][j + 11] = X[11 - j - 1];
                                polygonY[i][j + 11] = -W[11 - j - 1];
                            }

                            // Doubled trapezoid area over the first to eleventh points, as in the
                            // other fatality footprints.
                            tmparea = MathHelper.traprule(X, W, X[0], X[10]);
                            tmparea = tmparea * 2;
                            // The area is printed with the "00" format, a whole number, while the
                            // vertical optimal chart uses GetFormatString.
                            chartLegendDatas.Add(new LegendData() { Title = $"Footprint To {100 * Fk[i]:0.00} Fatality, {tmparea:00} {chartXUnit}2", Brush = Common.ChartConstants.Series_Colors[i] });
                        }
                    }
                }
            }


            // The title marks the optimal variant and includes the receptor height to three
            // decimals.
            var chartTitle = String.Format("Footprint to User Specified Fatality Limits[Optimal] at {0:0.000} {1}", GetReceptor(db, scName), ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
            var strModel = calnoVio.Report.Common.Constants.Model_Name_Dict[model];
            var chart = new BaseChartLongLegend(chartTitle, strModel, strXTitle, strYTitle, chartLegendDatas);
            // Drawing happens only when the lists from the last limit read are all non-null.
            if (X != null && W != null && Fk != null)
            {
                for (int i = 0; i < n; i++)
                {
                    chart.AddPolygonData(polygonX[i].ToList(), polygonY[i].ToList(), true, true);
                }
                rtn = chart.GetChart();
            }
            return rtn;
        }

        /// <summary>
        /// Vertical profiles for the optimal fatality limits, built from the "igpop" zw contours
        /// with a mirrored lower edge.
        /// </summary>
        public static Section GetFootprintToUserSpecFatalityOPTChartVert(string scName, string model)
        {
            Section rtn = null;
            List<double> X = null;
            List<double> up = null;
            List<double> Fk = null;
            var db = ScObj.SuperHelper.Db;
            var scPath = $"{scName}.scenario.{model}.";
            var chartLegendDatas = new List<LegendData>();

            //Updated for unit settings method in v@9.0.0.
            var chartXUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
            var chartYUnit = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
            var strXTitle = $"Downwind Distance. {chartYUnit}";
            var strYTitle = $"Elevation. {chartXUnit}";

            var Toxic = db.GetDesc(scName + ".scenario.i.Toxic", "");
            // The number of fatality limits comes from the toxic record, as in the other fatality
            // charts.
            var n = db.GetInt($"{Toxic}.toxic.i.nf", 0);
            var polygonX = new double[n][];
            var polygonY = new double[n][];
            var isVisible = db.GetList($"{scName}.scenario.igpop.o.Impact.yn");

            for (int i = 0; i < n; i++)
            {
                var tmparea = 0.0;
                // Contour i's downwind list under the "igpop" output; a null entry skips this
                // limit's outline and legend entry.
                X = db.GetList($"{scName}.scenario.igpop.o.zw{i}.x");
                if (X != null)
                {
                    up = db.GetList($"{scName}.scenario.igpop.o.zw{i}.zup");
                    if (up != null)
                    {
                        // The optimal fatality fractions are read from FatXc, matching the
                        // plan-view optimal chart.
                        Fk = db.GetList($"{scName}.scenario.igpop.o.FatXc"); //fatality factor
                        if (Fk != null)
                        {
                            polygonX[i] = new double[22];
                            polygonY[i] = new double[22];
                            for (var j = 0; j < 11; j++)
                            {
                                // Downwind and upper values are converted in place over the first
                                // 11 points.
                                X[j] = ScObj.UnitTool.ToLen(X[j]);
                                up[j] = ScObj.UnitTool.ToLen(up[j]);
                            }
                            for (int j = 0; j < 11; j++)
                            {
                                polygonX[i][j] = X[j];
                                polygonY[i][j] = up[j];
                                polygonX[i][j + 11] = X[11 - j - 1];
                                // The lower edge is the negated upper edge, giving an outline
                                // symmetric about zero elevation.
                                polygonY[i][j + 11] = -up[11 - j - 1];
                            }

                            // The doubled trapezoid area over the upper edge matches the symmetric
                            // outline.
                            tmparea = MathHelper.traprule(X, up, X[0], X[10]);
                            tmparea = tmparea * 2;
                            chartLegendDatas.Add(new LegendData() { Title = $"Footprint To {100 * Fk[i]:0.00} Fatality, {GetFormatString(tmparea)} {chartXUnit}2", Brush = Common.ChartConstants.Series_Colors[i] });
                        }
                    }
                }
            }


            // The title names the vertical profile and the optimal variant, with the receptor
            // height to three decimals.
            var chartTitle = String.Format("Vertical Profile to User Specified Fatality Limits[Optimal] at {0:0.000} {1}", GetReceptor(db, scName), ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
            var strModel = calnoVio.Report.Common.Constants.Model_Name_Dict[model];
            var chart = new BaseChartLongLegend(chartTitle, strModel, strXTitle, strYTitle, chartLegendDatas);

            var posX = new List<double>();
            var posY = new List<double>();
            // Only the polygon drawing is guarded here, so an error while reading or converting
            // data above reaches the caller.
            try
            {
                // Polygons are drawn only when the last limit's x, upper and fatality lists were
                // all found.
                if (X != null && up != null && Fk != null)
                {
                    for (int i = 0; i < n; i++)
                    {
                        chart.AddPolygonData(polygonX[i].ToList(), polygonY[i].ToList(), true, true);
                    }
                    rtn = chart.GetChart();
                }
            }
            catch (Exception ex)
            {
                // The message is only kept in a local, so a drawing error leaves rtn null and
                // nothing is logged.
                var ss = ex.Message;
            }



            return rtn;

        }


        /// <summary>
        /// Formats an area or a dosage for a legend.
        /// </summary>
        public static string GetFormatString(double dblNum)
        {
            var rtn = string.Empty;
            // Values above one million switch to scientific notation so the legends stay short.
            // Example: 2500000 gives "2.5E+06", and 1234.5 gives "1234.50".
            if (dblNum > 1000000)
            {
                // The format gives up to five mantissa decimals and at least two exponent digits;
                // for example, 12345678 gives "1.23457E+07".
                rtn = String.Format("{0:#.#####E+00}", dblNum);
            }
            else
            {
                // The check is strictly greater than, so exactly 1000000 prints "1000000.00".
                // Negative values always take this fixed branch; for example, -2000000 prints
                // "-2000000.00".
                rtn = String.Format("{0:0.00}", dblNum);
            }



            return rtn;
        }

        /// <summary>
        /// Returns the receptor height in the user's length unit, or -1 on error.
        /// </summary>
        public static double GetReceptor(DBManager db, string strScenario)
        {
            // -1 is the value returned when reading or converting the height throws.
            var rtn = -1.0;
            try
            {
                // NaN is the default when the receptor height is missing, so the titles then show
                // NaN rather than -1.
                rtn = db.GetVal(string.Format("{0}.scenario.igp.i.Ho", strScenario), double.NaN);

                // The stored height is converted to the user's length unit, the same unit the
                // calling titles print beside it.
                rtn = ScObj.UnitTool.ToLen(rtn);
            }
            catch (Exception ex)
            {
                // Only a generic message is written; the exception itself is not passed to the
                // log.
                Helpers.Global.writeLog("Error getting receptor", false, null);
                // -1 marks a failed lookup; the titles print it as the receptor height.
                rtn = -1.0;
            }
            return rtn;
        }
    }
}

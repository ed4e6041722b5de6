/*
 * Builds report chart sections from one scenario's stored result lists. There is one static
 * builder per chart, and no state is kept between calls. Each builder looks up the model title,
 * reads an x list and one or two y lists from the shared database in ScObj.SuperHelper.Db, and
 * converts the x values into the current display unit. It then hands the labels, legend entries
 * and series to BaseLineChart and returns the Section from GetChart. Time-based builders use the
 * drops Time list for x, and distance-based builders use Xd. Builders can be called in any order.
 */
using calnoVio.Databanks;
using calnoVio.DBObj;
using calnoVio.Report.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using calnoVio.ioUnit;


namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Each builder reads a scenario's output lists from the shared database. It converts the x
    /// values and wraps the series in a BaseLineChart section. Any exception is logged and the
    /// method returns null, so callers must handle a missing section.
    /// </summary>
    public static class DropletTrajectoryChartHelper
    {
        /// <summary>
        /// Plots elevation (Yd) against downwind distance (Xd). Xd is read from the tdrop key while
        /// Yd comes from drops, so both lists must come from the same run for the points to pair
        /// up.
        /// </summary>
        public static Section GetGraphDropletTrajectory(string scName, string scModel)
        {
            // One counter serves every conversion loop in the method, and each loop resets it to
            // 0, so reusing it across loops carries no value over.
            int i = 0;

            // All builders read from this same database object, so each chart reflects whatever
            // results the database holds for scName at the moment of the call.
            var sdb = calnoVio.ScObj.SuperHelper.Db;

            // Starting at null means any exception thrown before GetChart finishes leaves null as
            // the value returned after the catch.
            Section section = null;
            // Used only as the chart name passed to the error log, not as the chart title.
            var strName = "Droplet Trajectory";

            try
            {
                // Throws KeyNotFoundException for an unknown model key. The catch logs it and
                // returns null.
                string scTitle = Constants.Model_Name_Dict[scModel];
                // Display text of the user's current length unit, placed in the legend entry
                // below; if the display text is "m", the entry reads "Elevation m".
                string levelUnit = string.Format("{0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                var levelLegend = new List<string>();
                levelLegend.Add(string.Format("Elevation {0}", levelUnit));
                
                // Keys are the scenario name plus a dotted path, so for scName "S1" this reads
                // "S1.scenario.tdrop.o.Xd". The space inside the braces belongs to the
                // interpolation hole, not to the key.
                var xList = sdb.GetList($"{ scName}.scenario.tdrop.o.Xd");
                // Converts each stored value in place with ToLen so the x values match the length
                // unit named in the x label; an empty list skips the loop and is passed on empty.
                for (i = 0; i < xList.Count; i++)
                {
                    xList[i] = ScObj.UnitTool.ToLen(xList[i]);
                }
                string xLegend = string.Format("Downwind Distance, {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                // The outer list holds one inner list per curve, and this chart has a single
                // curve.
                var yList = new List<List<double>>();
                var yList1 = sdb.GetList($"{ scName}.scenario.drops.o.Yd");
                for (i = 0; i < yList1.Count; i++)
                {
                    // Elevation values get the same length conversion as the x values, so both
                    // axes are in one unit.
                    yList1[i] = ScObj.UnitTool.ToLen(yList1[i]);
                }
                yList.Add(yList1);

                string yLegend = string.Format("Elevation. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));

                // Arguments go in the order chart title, model title, x label, y label, legend
                // entries, x values, y series; swapping the two label strings would mislabel the
                // axes.
                var lineChart = new BaseLineChart("Droplet Trajectory", scTitle, xLegend, yLegend, levelLegend, xList, yList);
                // GetChart turns the configured chart into the Section this method returns.
                section = lineChart.GetChart();

                // This early return gives the same result as the return after the catch. The catch
                // path is the only one that reaches the final return.
                return section;
            }
            catch (Exception ex)
            {
                // The log gets the scenario, model and chart name so a failed chart can be traced
                // to its inputs; the exception is not rethrown.
                Helpers.Global.LogError(scName, scModel, strName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Two series share one time axis. The order of the y lists must match the legend order: Uy
        /// first, then Ux.
        /// </summary>
        public static Section GetGraphDropletVelocityComponentsVsTime(string scName, string scModel)
        {
            int i = 0;

            var sdb = calnoVio.ScObj.SuperHelper.Db;

            Section section = null;
            var strName = "Droplet Velocity Components Vs Time";

            try
            {
                string scTitle = Constants.Model_Name_Dict[scModel];
                string levelUnit = string.Format("{0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                var levelLegend = new List<string>();
                // Legend entries are matched to the y series by position, so keep this order in
                // step with the yList.Add calls below.
                levelLegend.Add(string.Format("Uy"));
                levelLegend.Add(string.Format("Ux"));

                // x and y values are paired by index, so the Time, Uy and Ux lists are expected to
                // have matching lengths.
                var xList = sdb.GetList($"{ scName}.scenario.drops.o.Time");
                for (i = 0; i < xList.Count; i++)
                {
                    // ToTime converts each time value into the current time unit, which the x
                    // label below names.
                    xList[i] = ScObj.UnitTool.ToTime(xList[i]);
                }
                // The label uses the time unit, which keeps it consistent with the ToTime
                // conversion above.
                string xLegend = string.Format("Time. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                var yList = new List<List<double>>();
                var yList1 = sdb.GetList($"{ scName}.scenario.drops.o.Uy");
                yList.Add(yList1);
                var yList2 = sdb.GetList($"{ scName}.scenario.drops.o.Ux");
                yList.Add(yList2);

                // The velocity unit is built as length unit over time unit, for example "m/s". The
                // y values themselves are not converted here.
                string yLegend = string.Format("Velocity. {0}/{1}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH),
                    ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));

                // The chart title writes "vs" in lower case while strName uses "Vs"; only strName
                // reaches the log.
                var lineChart = new BaseLineChart("Droplet Velocity Components vs Time", scTitle, xLegend, yLegend, levelLegend, xList, yList);
                // Whatever GetChart returns becomes the result; only an exception takes the catch
                // path.
                section = lineChart.GetChart();
                
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, scModel, strName, ex);
                section = null;
            }

            // Reached on both paths: the built section on success, or null after a logged failure.
            return section;
        }

        /// <summary>
        /// Diameter is labelled in microns regardless of the user's length unit, and the DD values
        /// are passed through unconverted.
        /// </summary>
        public static Section GetGraphDropletDiameterVsTime(string scName, string scModel)
        {
            int i = 0;

            var sdb = calnoVio.ScObj.SuperHelper.Db;

            Section section = null;
            var strName = "Droplet Diameter Vs Time";

            try
            {
                string scTitle = Constants.Model_Name_Dict[scModel];

                var levelLegend = new List<string>();
                levelLegend.Add("Diameter  microns");

                // The time axis is read and converted exactly as in the velocity-time builder.
                var xList = sdb.GetList($"{ scName}.scenario.drops.o.Time");
                for (i = 0; i < xList.Count; i++)
                {
                    xList[i] = ScObj.UnitTool.ToTime(xList[i]);
                }
                string xLegend = string.Format("Time. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                var yList = new List<List<double>>();
                // DD is the only series, so the single legend entry above labels it.
                var yList1 = sdb.GetList($"{ scName}.scenario.drops.o.DD");
                yList.Add(yList1);

                string yLegend = "Diameter. microns";

                var lineChart = new BaseLineChart("Droplet Diameter vs Time", scTitle, xLegend, yLegend, levelLegend, xList, yList);
                section = lineChart.GetChart();

            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, scModel, strName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Mass is plotted as the ratio M/Mo, so it needs no unit. The legend reads "M/Mo" while
        /// the axis reads "Mf/Mo".
        /// </summary>
        public static Section GetGraphDropletMassVsTime(string scName, string scModel)
        {
            int i = 0;

            var sdb = calnoVio.ScObj.SuperHelper.Db;

            Section section = null;
            var strName = "Droplet Mass Vs Time";

            try
            {
                string scTitle = Constants.Model_Name_Dict[scModel];

                var levelLegend = new List<string>();
                // One legend entry for the single MD curve added below.
                levelLegend.Add("M/Mo");

                var xList = sdb.GetList($"{ scName}.scenario.drops.o.Time");
                for (i = 0; i < xList.Count; i++)
                {
                    xList[i] = ScObj.UnitTool.ToTime(xList[i]);
                }
                string xLegend = string.Format("Time. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                var yList = new List<List<double>>();
                // MD values are plotted as stored; no UnitTool call touches them.
                var yList1 = sdb.GetList($"{ scName}.scenario.drops.o.MD");
                yList.Add(yList1);

                string yLegend = "Mf/Mo";

                var lineChart = new BaseLineChart("Droplet Mass vs Time", scTitle, xLegend, yLegend, levelLegend, xList, yList);
                section = lineChart.GetChart();
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, scModel, strName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// The temperature unit string is reused for both the legend and the axis label. The TD
        /// values are not converted.
        /// </summary>
        public static Section GetGraphDropletTemperatureVsTime(string scName, string scModel)
        {
            int i = 0;

            var sdb = calnoVio.ScObj.SuperHelper.Db;

            Section section = null;
            var strName = "Droplet Temperature Vs Time";

            try
            {
                string scTitle = Constants.Model_Name_Dict[scModel];
                // Display text of the current temperature unit, computed once before the legend
                // and axis strings are built.
                string levelUnit = string.Format("{0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));

                var levelLegend = new List<string>();
                levelLegend.Add(string.Format("Droplet Temperature {0}", levelUnit));

                var xList = sdb.GetList($"{ scName}.scenario.drops.o.Time");
                for (i = 0; i < xList.Count; i++)
                {
                    // Only the time values are converted in this method; TD goes to the chart as
                    // read.
                    xList[i] = ScObj.UnitTool.ToTime(xList[i]);
                }
                string xLegend = string.Format("Time. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                var yList = new List<List<double>>();
                // TD is the single curve, paired by index with the converted Time values.
                var yList1 = sdb.GetList($"{ scName}.scenario.drops.o.TD");
                yList.Add(yList1);

                string yLegend = string.Format("Droplet Temperature {0}", levelUnit);

                var lineChart = new BaseLineChart("Droplet Temperature vs Time", scTitle, xLegend, yLegend, levelLegend, xList, yList);
                section = lineChart.GetChart();
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, scModel, strName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Only the first component column (C.0) is plotted, under a single "Mass Fraction" legend
        /// entry.
        /// </summary>
        public static Section GetGraphDropletFractionsVsTime(string scName, string scModel)
        {
            int i = 0;

            var sdb = calnoVio.ScObj.SuperHelper.Db;

            Section section = null;
            var strName = "Droplet Fractions Vs Time";

            try
            {
                string scTitle = Constants.Model_Name_Dict[scModel];

                var levelLegend = new List<string>();
                // One legend entry for one curve; the downwind-distance version instead builds one
                // entry per chemical in the mixture.
                levelLegend.Add("Mass Fraction");

                var xList = sdb.GetList($"{ scName}.scenario.drops.o.Time");
                for (i = 0; i < xList.Count; i++)
                {
                    xList[i] = ScObj.UnitTool.ToTime(xList[i]);
                }
                string xLegend = string.Format("Time. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                var yList = new List<List<double>>();
                // The series comes from the tdrop output group while x comes from drops, so the
                // two lists must line up index by index for the curve to be correct.
                var yList1 = sdb.GetList($"{ scName}.scenario.tdrop.o.C.0");
                // Rounds to three decimals for display, for example 0.12345 becomes 0.123. Values
                // below 0.0005 show as 0.
                for (i = 0; i < yList1.Count; i++)
                {
                    yList1[i] = Math.Round(yList1[i], 3);
                }

                yList.Add(yList1);

                string yLegend = "Mass Fractions";

                var lineChart = new BaseLineChart("Droplet Fractions vs Time", scTitle, xLegend, yLegend, levelLegend, xList, yList);
                section = lineChart.GetChart();

            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, scModel, strName, ex);
                section = null;
            }

            return section;
        }


        /// <summary>
        /// Same series as the time version, but plotted against downwind distance Xd instead of
        /// Time.
        /// </summary>
        public static Section GetGraphDropletVelocityComponentsVsDownwindDistance(string scName, string scModel)
        {
            int i = 0;

            var sdb = calnoVio.ScObj.SuperHelper.Db;

            Section section = null;
            var strName = "Droplet Velocity Components Vs Downwind Distance";

            try
            {
                string scTitle = Constants.Model_Name_Dict[scModel];
                string levelUnit = string.Format("{0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                var levelLegend = new List<string>();
                levelLegend.Add(string.Format("Uy"));
                levelLegend.Add(string.Format("Ux"));

                // Xd from drops is converted with ToLen, the same length conversion used by the
                // trajectory chart.
                var xList = sdb.GetList($"{ scName}.scenario.drops.o.Xd");
                for (i = 0; i < xList.Count; i++)
                {
                    xList[i] = ScObj.UnitTool.ToLen(xList[i]);
                }
                string xLegend = string.Format("Downwind Distance. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                var yList = new List<List<double>>();
                // Uy is added before Ux to match the order of the two legend entries set above.
                var yList1 = sdb.GetList($"{ scName}.scenario.drops.o.Uy");
                yList.Add(yList1);
                var yList2 = sdb.GetList($"{ scName}.scenario.drops.o.Ux");
                yList.Add(yList2);

                string yLegend = string.Format("Velocity. {0}/{1}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH),
                    ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));

                var lineChart = new BaseLineChart("Droplet Velocity Components vs Downwind Distance", scTitle, xLegend, yLegend, levelLegend, xList, yList);
                section = lineChart.GetChart();

            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, scModel, strName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Section has no initial value here. Both the try path and the catch path assign it before
        /// the return.
        /// </summary>
        public static Section GetGraphDropletDiameterVsDownwindDistance(string scName, string scModel)
        {
            int i = 0;

            var sdb = calnoVio.ScObj.SuperHelper.Db;

            Section section;
            var strName = "Droplet Diameter Vs Downwind Distance";

            try
            {
                string scTitle = Constants.Model_Name_Dict[scModel];

                var levelLegend = new List<string>();
                levelLegend.Add("Diameter  microns");

                // Here Xd is read from drops, the same output group as the DD series it is paired
                // with.
                var xList = sdb.GetList($"{ scName}.scenario.drops.o.Xd");
                for (i = 0; i < xList.Count; i++)
                {
                    xList[i] = ScObj.UnitTool.ToLen(xList[i]);
                }
                string xLegend = string.Format("Downwind Distance. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                var yList = new List<List<double>>();
                // DD values are passed as stored, while only the distance axis is unit-converted.
                var yList1 = sdb.GetList($"{ scName}.scenario.drops.o.DD");
                yList.Add(yList1);

                string yLegend = "Diameter. microns";

                var lineChart = new BaseLineChart("Droplet Diameter vs Downwind Distance", scTitle, xLegend, yLegend, levelLegend, xList, yList);
                section = lineChart.GetChart();

            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, scModel, strName, ex);
                // Besides giving the failure result, this assignment lets the compiler accept the
                // return of section, which has no initial value.
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Plots MD against downwind distance. It uses the same series and labels as the mass-time
        /// chart, with the length-converted Xd list as the x axis.
        /// </summary>
        public static Section GetGraphDropletMassVsDownwindDistance(string scName, string scModel)
        {
            int i = 0;

            var sdb = calnoVio.ScObj.SuperHelper.Db;

            Section section = null;
            var strName = "Droplet Mass Vs Downwind Distance";

            try
            {
                string scTitle = Constants.Model_Name_Dict[scModel];

                var levelLegend = new List<string>();
                levelLegend.Add("M/Mo");

                // Xd is read from drops and converted to the current length unit before plotting.
                var xList = sdb.GetList($"{ scName}.scenario.drops.o.Xd");
                for (i = 0; i < xList.Count; i++)
                {
                    xList[i] = ScObj.UnitTool.ToLen(xList[i]);
                }
                string xLegend = string.Format("Downwind Distance. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                var yList = new List<List<double>>();
                var yList1 = sdb.GetList($"{ scName}.scenario.drops.o.MD");
                yList.Add(yList1);

                string yLegend = "Mf/Mo";

                var lineChart = new BaseLineChart("Droplet Mass vs Downwind Distance", scTitle, xLegend, yLegend, levelLegend, xList, yList);
                section = lineChart.GetChart();

            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, scModel, strName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Plots TD against downwind distance. It reuses one temperature unit string for the legend
        /// and axis text, as the time version does.
        /// </summary>
        public static Section GetGraphDropletTemperatureVsDownwindDistance(string scName, string scModel)
        {
            int i = 0;

            var sdb = calnoVio.ScObj.SuperHelper.Db;

            Section section = null;
            var strName = "Droplet Temperature Vs Downwind Distance";

            try
            {
                string scTitle = Constants.Model_Name_Dict[scModel];
                // Display text of the current temperature unit; it is used in both the legend
                // entry and the axis label, while TD values stay as stored.
                string levelUnit = string.Format("{0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));

                var levelLegend = new List<string>();
                levelLegend.Add(string.Format("Droplet Temperature {0}", levelUnit)) ;

                var xList = sdb.GetList($"{ scName}.scenario.drops.o.Xd");
                for (i = 0; i < xList.Count; i++)
                {
                    xList[i] = ScObj.UnitTool.ToLen(xList[i]);
                }
                string xLegend = string.Format("Downwind Distance. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                var yList = new List<List<double>>();
                // TD is the single curve, paired by index with the converted Xd values.
                var yList1 = sdb.GetList($"{ scName}.scenario.drops.o.TD");
                yList.Add(yList1);

                string yLegend = string.Format("Droplet Temperature {0}", levelUnit);

                var lineChart = new BaseLineChart("Droplet Temperature vs Downwind Distance", scTitle, xLegend, yLegend, levelLegend, xList, yList);
                section = lineChart.GetChart();

            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, scModel, strName, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// The legend has one entry per chemical in the scenario's mixture, but only the C.0 series
        /// is added. Legend entries beyond the first therefore have no matching curve.
        /// </summary>
        public static Section GetGraphDropletFractionsVsDownwindDistance(string scName, string scModel)
        {
            int i = 0;

            var sdb = calnoVio.ScObj.SuperHelper.Db;

            Section section = null;
            var strName = "Droplet Fractions Vs Downwind Distance";

            try
            {
                string scTitle = Constants.Model_Name_Dict[scModel];


                // Looks up the mixture key for this scenario. The chemical ids and names are then
                // read under that key.
                string strMixKey = sdb.GetDesc($"{scName}.scenario.i.Mixture", "");
                // Only the count of this list is used, to decide how many names to read.
                var cids = sdb.GetList($"{strMixKey}.chem.i.cid");

                var levelLegend = new List<string>();
                // An empty cid list leaves the legend empty, while the C.0 series below is still
                // added.
                for (i = 0; i < cids.Count; i++)
                {
                    // Names are indexed by position 0..cids.Count-1, not by the cid values
                    // themselves.
                    string str2 = $"{strMixKey}.chem.o.name.{i.ToString()}";
                    // Each name is read with the same empty-string second argument used for the
                    // mixture key, and is added in index order.
                    var name = sdb.GetDesc(str2, "");
                    levelLegend.Add(name);
                }

                var xList = sdb.GetList($"{ scName}.scenario.drops.o.Xd");
                for (i = 0; i < xList.Count; i++)
                {
                    xList[i] = ScObj.UnitTool.ToLen(xList[i]);
                }
                string xLegend = string.Format("Downwind Distance. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                var yList = new List<List<double>>();
                // As in the time version, only the C.0 series is read, and it comes from the tdrop
                // group.
                var yList1 = sdb.GetList($"{ scName}.scenario.tdrop.o.C.0");
                for (i = 0; i < yList1.Count; i++)
                {
                    // Same three-decimal rounding as the time version, applied in place before the
                    // series is added.
                    yList1[i] = Math.Round(yList1[i], 3);
                }

                yList.Add(yList1);

                string yLegend = "Mass Fractions";

                var lineChart = new BaseLineChart("Droplet Fractions vs Downwind Distance", scTitle, xLegend, yLegend, levelLegend, xList, yList);
                section = lineChart.GetChart();
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, scModel, strName, ex);
                section = null;
            }

            // Returns the built section, or null when the catch has logged a failure.
            return section;
        }
    }

}

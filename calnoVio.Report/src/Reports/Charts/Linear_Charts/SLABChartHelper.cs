/*
 * Builds report chart sections from scenario results stored in the shared database. Each public
 * static method forms the key prefix "{scName}.scenario.{model}." and fetches numeric lists under
 * fixed suffixes. It converts them in place into the current display units through UnitTool, hands
 * them to a chart object and returns the chart's GetChart result. Four methods draw line series
 * against downwind distance, and the footprint method draws one mirrored polygon per concentration
 * contour. Any exception inside a method's try block is logged through Helpers.Global.LogError
 * with the scenario, model and a method label, and the method then returns null instead of a
 * section.
 */
using calnoVio.DBObj;
using calnoVio.Report.Common;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts.Linear_Charts
{
    /// <summary>
    /// Has no fields and all its members are static; each call reads SuperHelper.Db afresh, so the
    /// methods can be called independently and in any order.
    /// </summary>
    internal class SLABChartHelper
    {
        /// <summary>
        /// Plots maximum centerline concentration ("o.max.c") against its downwind position
        /// ("o.max.x") as a single line series.
        /// </summary>
        public static Section GetMaxCloudConcentrationChart(string scName, string model)
        {
            Section flow = null;

            // Used only as the label passed to LogError, so a failure in the log can be traced to
            // this chart.
            string methodName = "Max Cloud Concentration Chart";

            try
            {
                DBManager _db = SuperHelper.Db;

                // With scName "S1" and model "M" the prefix is "S1.scenario.M.", so the first read
                // below asks for "S1.scenario.M.o.max.c".
                string dbPath = string.Format("{0}.scenario.{1}.", scName, model);

                string downwindUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xLabel = string.Format("Downwind Distance. {0}", downwindUnit);
                string yLabel = string.Format("C. " + "PPM");
                string heading = string.Format("Maximum Cloud Centerline Concentration");
                string subHeading = Constants.Model_Name_Dict[model];

                List<LegendData> legInfo = new List<LegendData>();
                legInfo.Add(new LegendData()
                {
                    Title = "Maximum Cloud Centerline Concentration. PPM"
                });
                BaseChart chart = new BaseChart(heading, subHeading, xLabel, yLabel, legInfo);

                List<double> listY = _db.GetList(dbPath + "o.max.c");
                List<double> listX = _db.GetList(dbPath + "o.max.x");
                // The null check covers only listY, while the loop runs over listX.Count; a listY
                // shorter than listX throws ArgumentOutOfRangeException, which the catch turns
                // into a null result.
                if (listY != null)
                {
                    for (int i = 0; i < listX.Count; i++)
                    {
                        // Distances are converted to the display length unit in place; the
                        // concentrations are written back unchanged, so the y axis keeps the
                        // stored values under the fixed PPM label.
                        listX[i] = UnitTool.ToLen(listX[i]);

                        double yVal = listY[i];
                        listY[i] = yVal;
                    }
                }
                // When listY is null the loop is skipped and both lists go to AddLineData
                // unconverted.
                chart.AddLineData(listX, listY);
                flow = chart.GetChart();
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, methodName,  ex);
                flow = null;
            }

            return flow;
        }

        /// <summary>
        /// Follows the same steps as the concentration chart, but the y series is the time of
        /// maximum concentration ("o.max.t"), converted with ToTime to match the time unit shown in
        /// the axis and legend labels.
        /// </summary>
        public static Section GetMaxTimeConcentrationChart(string scName, string model)
        {
            Section flow = null;

            string methodName = "Max Time Concentration Chart";

            try
            {
                DBManager _db = SuperHelper.Db;

                string dbPath = string.Format("{0}.scenario.{1}.", scName, model);

                string downwindUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string timeUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);
                string xLabel = string.Format("Downwind Distance. {0}", downwindUnit);
                string yLabel = string.Format("Time of maximum concentration. {0}", timeUnit);
                string heading = string.Format("Time of Maximum Concentration");
                string subHeading = Constants.Model_Name_Dict[model];

                List<LegendData> legInfo = new List<LegendData>();
                legInfo.Add(new LegendData()
                {
                    Title = string.Format("Time of Maximum Concentration. {0}", timeUnit)
                });
                BaseChart chart = new BaseChart(heading, subHeading, xLabel, yLabel, legInfo);

                List<double> listY = _db.GetList(dbPath + "o.max.t");
                List<double> listX = _db.GetList(dbPath + "o.max.x");
                if (listY != null)
                {
                    // Both lists are indexed by listX.Count, so listY needs at least as many
                    // entries as listX or the method logs and returns null.
                    for (int i = 0; i < listX.Count; i++)
                    {
                        listY[i] = UnitTool.ToTime(listY[i]);

                        listX[i] = UnitTool.ToLen(listX[i]);
                    }
                }
                chart.AddLineData(listX, listY);
                flow = chart.GetChart();
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, methodName,  ex);
                flow = null;
            }

            return flow;
        }

        /// <summary>
        /// Draws two height series on one axis: the cloud height profile ("o.cld.h" over "o.cld.x")
        /// and the height at maximum concentration ("o.max.z" over "o.max.x").
        /// </summary>
        public static Section GetCloudHeightChart(string scName, string model)
        {
            Section flow = null;

            string methodName = "Cloud Height Chart";

            try
            {
                DBManager _db = SuperHelper.Db;

                string dbPath = string.Format("{0}.scenario.{1}.", scName, model);

                string downwindUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                // Both axes use the length unit, so heightUnit and downwindUnit hold the same
                // display string.
                string heightUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xLabel = string.Format("Downwind Distance. {0}", downwindUnit);
                string yLabel = string.Format("Cloud Height. {0}", heightUnit);
                string heading = string.Format("Cloud Height");
                string subHeading = Constants.Model_Name_Dict[model];

                List<double> listZ = _db.GetList(dbPath + "o.max.z");
                List<double> listX = _db.GetList(dbPath + "o.max.x");

                List<double> listCloudHeight = _db.GetList(dbPath + "o.cld.h");

                List<double> listCloudHeightX = _db.GetList(dbPath + "o.cld.x");

                List<LegendData> legInfo = new List<LegendData>();
                legInfo.Add(new LegendData()
                {
                    Title = string.Format("Cloud Height. {0}", heightUnit)
                });
                legInfo.Add(new LegendData()
                {
                    Title = string.Format("Height at maximum concentration. {0}", heightUnit)
                });
                BaseChart chart = new BaseChart(heading, subHeading, xLabel, yLabel, legInfo);

                // Only listCloudHeight is null-checked; the max-concentration lists are indexed by
                // listX.Count and the cloud lists by listCloudHeightX.Count.
                if (listCloudHeight != null)
                {
                    for (int i = 0; i < listX.Count; i++)
                    {
                        listZ[i] = UnitTool.ToLen(listZ[i]);
                        listX[i] = UnitTool.ToLen(listX[i]);
                    }
                    for (int i = 0; i < listCloudHeightX.Count; i++)
                    {
                        listCloudHeight[i] = UnitTool.ToLen(listCloudHeight[i]);
                        listCloudHeightX[i] = UnitTool.ToLen(listCloudHeightX[i]);
                    }
                }
                // Series are added in the same order as the two legend entries above, cloud height
                // first, then height at maximum concentration.
                chart.AddLineData(listCloudHeightX, listCloudHeight);
                chart.AddLineData(listX, listZ);
                flow = chart.GetChart();
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, methodName,  ex);
                flow = null;
            }

            return flow;
        }

        /// <summary>
        /// Plots cloud duration ("o.max.tc") against downwind distance, converting y with ToTime
        /// and x with ToLen, as the time-of-maximum chart does.
        /// </summary>
        public static Section GetCloudDurationChart(string scName, string model)
        {
            Section flow = null;

            string methodName = "Cloud Duration Chart";

            try
            {
                DBManager _db = SuperHelper.Db;

                string dbPath = string.Format("{0}.scenario.{1}.", scName, model);

                string downwindUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string durationUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);
                string xLabel = string.Format("Downwind Distance. {0}", downwindUnit);
                string yLabel = string.Format("Cloud Duration. {0}", durationUnit);
                string heading = string.Format("Cloud Duration");
                string subHeading = Constants.Model_Name_Dict[model];

                List<LegendData> legInfo = new List<LegendData>();
                legInfo.Add(new LegendData()
                {
                    Title = string.Format("Cloud Duration. {0}", durationUnit)
                });
                BaseChart chart = new BaseChart(heading, subHeading, xLabel, yLabel, legInfo);

                List<double> listY = _db.GetList(dbPath + "o.max.tc");
                List<double> listX = _db.GetList(dbPath + "o.max.x");
                if (listY != null)
                {
                    for (int i = 0; i < listX.Count; i++)
                    {
                        listY[i] = UnitTool.ToTime(listY[i]);

                        listX[i] = UnitTool.ToLen(listX[i]);
                    }
                }
                chart.AddLineData(listX, listY);
                flow = chart.GetChart();
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, methodName,  ex);
                flow = null;
            }

            return flow;
        }

        /// <summary>
        /// Draws the toxic footprint: for each of nc concentration contours it builds a closed
        /// outline from a half-width profile, adds it as a polygon and appends one legend line.
        /// </summary>
        public static Section GetFootprintToUserSpecConcentrationChart(string scName, string model)
        {
            Section flow = null;

            string methodName = "Footprint To User Spec Concentration Chart";

            try
            {
                DBManager _db = SuperHelper.Db;

                string dbPath = string.Format("{0}.scenario.{1}.", scName, model);

                List<LegendData> legData = new List<LegendData>();

                string horzUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string downWindUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xLabel = string.Format("Downwind Distance. {0}", downWindUnit);
                string yLabel = string.Format("Crosswind Distance. {0}", horzUnit);
                // The toxic object name read from the scenario is the key prefix for nc and Z,
                // unlike the contour lists, which use dbPath.
                string lc_obj1 = _db.GetDesc(scName + ".scenario.i.Toxic", "");
                // With nc at its default of 0 the loop never runs, and the chart is produced with
                // no polygons and no legend entries.
                int nc = _db.GetInt(lc_obj1 + ".toxic.i.nc", 0);
                double Z = _db.GetVal(lc_obj1 + ".toxic.i.Z", double.NaN);
                Z = UnitTool.ToLen(Z);
                // 42 = 2 × 21: the first 21 slots hold one edge of the footprint and the last 21
                // its mirror image, and the two arrays are reused for every contour.
                double[] X = new double[42];
                double[] Y = new double[42];
                // The elevation is shown with three decimals and the length unit; for example, 1.5
                // becomes "1.500" followed by the unit.
                string title = String.Format("Footprint to User Specified Concentration Limit; Receptor Elevation = {0:0.000}{1}",
                    Z, horzUnit);
                string subHeading = Constants.Model_Name_Dict[model];

                BaseChartLongLegend chart = new BaseChartLongLegend(title, subHeading, xLabel, yLabel, legData);
                chart.txtTitle.FontSize = 13.5;
                chart.txtModelTitle.FontSize = 10;
                chart.txtLegend.FontSize = 6;

                for (int i = 0; i < nc; i++)
                {
                    // Each contour i has its own keys, such as "o.cw0.x" and "o.cw0.y1" for i = 0.
                    // Only the first 21 entries are used, and a list with fewer entries throws,
                    // making the whole chart null.
                    List<double> XX = _db.GetList(dbPath + string.Format("o.cw{0}.x", i));
                    List<double> YY = _db.GetList(dbPath + string.Format("o.cw{0}.y1", i));
                    for (int j = 0; j < 21; j++)
                    {
                        XX[j] = UnitTool.ToLen(XX[j]);
                        YY[j] = UnitTool.ToLen(YY[j]);
                    }
                    // Trace: j = 0 gives X[0] = XX[0], Y[0] = YY[0] and X[21] = XX[20], Y[21] =
                    // -YY[20]; j = 20 gives X[20] = XX[20] and X[41] = XX[0], Y[41] = -YY[0]. The
                    // outline runs out along the positive crosswind edge and returns along the
                    // negated one.
                    for (int j = 0; j < 21; j++)
                    {
                        X[j] = XX[j];
                        Y[j] = YY[j];
                        X[j + 21] = XX[21 - j - 1];
                        Y[j + 21] = -YY[21 - j - 1];
                    }
                    // The legend text is the stored label for contour i with the length unit
                    // appended.
                    var cw_value = _db.GetDesc(dbPath + string.Format("o.legend.{0}", i), "");

                    legData.Add(new LegendData()
                    {
                        Title = string.Format("{0}{1}", cw_value, horzUnit)
                    });
                    MathHelper.traprule(XX, YY, XX[0], XX[20]);
                    // ToList copies the shared arrays, so overwriting X and Y for the next contour
                    // leaves this polygon's points unchanged.
                    chart.AddPolygonData(X.ToList(), Y.ToList(), true, true);

                }

                flow = chart.GetChart();
            }
            catch (Exception ex)
            {
                Helpers.Global.LogError(scName, model, methodName,  ex);
                flow = null;
            }

            return flow;
        }
    }
}

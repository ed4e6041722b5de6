/*
 * Builds report chart sections for one scenario and model from output values kept in the shared
 * database manager. Each public static method forms the key prefix "scName.scenario.model.", reads
 * lists and values under it, converts them to the current display units and passes them to a
 * BaseChart or BaseChartLongLegend, whose GetChart result it returns. The footprint and contour
 * charts mirror crosswind half-widths about the downwind axis to draw closed outlines. The profile
 * charts plot one quantity against log10 of the cloud center downwind distance. The methods share
 * no state and can be called in any order; an exception in any of them is logged and yields null.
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
    /// Static chart builders only; no instance state is kept, so every call reads fresh data from
    /// SuperHelper.Db.
    /// </summary>
    class HeavyInstantaneousChartHelper
    {
        /// <summary>
        /// Draws the single outline of the cloud at the user's limit concentration and prints its
        /// area in the chart title, with the limit shown as the only legend entry.
        /// </summary>
        public static Section GetFootprintToSpecChart(string scName, string model)
        {
            Section section = null;
            string chartName = "Footprint To Specified Concentration Chart";
            try
            {
                var dbmgr = SuperHelper.Db;
                // The trailing dot lets each read append a bare key, e.g. scName "S1" and model
                // "M" plus "o.dw" give "S1.scenario.M.o.dw".
                string scenarioPath = string.Format("{0}.scenario.{1}.", scName, model);

                string disLenUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xTitle = string.Format("Downwind Distance. {0}", xUnit);
                string yTitle = string.Format("Crosswind Distance. {0}", disLenUnit);

                List<double> downwardDistance = dbmgr.GetList(scenarioPath + "o.dw");
                List<double> crosswindDistance = dbmgr.GetList(scenarioPath + "o.semiw");

                List<double> time = dbmgr.GetList(scenarioPath + "o.time");

                int lastc = dbmgr.GetInt(scenarioPath + "o.lastc");
                // The point count comes from the time list, so the distance and half-width lists
                // must hold at least this many entries or the indexing below throws and the chart
                // is dropped.
                int count = time.Count;

                // Room for two passes over the points: the upper edge going out and the mirrored
                // lower edge coming back.
                double[] X = new double[count*2];
                double[] Z = new double[count * 2];

                // Distances are converted to display length units in place before both the polygon
                // and the area use them, so the printed area is in the same units as the axes.
                for (int i = 0; i < count; i++)
                {
                    downwardDistance[i] = UnitTool.ToLen(downwardDistance[i]);
                    crosswindDistance[i] = UnitTool.ToLen(crosswindDistance[i]);
                }

                //组装成多边形
                for (int i = 0; i < count; i++)
                {
                    // Example with count 3, distances 1,2,3 and half-widths a,b,c: X becomes
                    // 1,2,3,3,2,1 and Z becomes a,b,c,-c,-b,-a, tracing the upper edge outward and
                    // the lower edge back so the outline closes.
                    X[i] = downwardDistance[i];
                    Z[i] = crosswindDistance[i];

                    X[i + count] = downwardDistance[count - i - 1];
                    Z[i + count] = -crosswindDistance[count - i - 1];
                }
                //面积
                double footPrint = MathHelper.traprule(downwardDistance, crosswindDistance, downwardDistance[0], downwardDistance[count - 1]);
                // Only the positive half-widths are integrated, so the result is doubled for the
                // mirrored half below the axis.
                footPrint *= 2;
                // The "2" after the unit makes the label read as squared length, e.g. 123.45 in
                // "m" prints "123.5m2".
                string foot = string.Format("FOOTPRINT TO USER SPECIFIED CONCENTRATION LIMIT = {0:0.0}{1}2", footPrint, disLenUnit);

                string modelName = Constants.Model_Name_Dict[model];
                //  Legend
                List<LegendData> legendDatas = new List<LegendData>();
                // The limit concentration is read as a single value under the i. prefix, unlike
                // the o. output lists, and is printed with two decimals.
                double lowerLimit = dbmgr.GetVal(scenarioPath + "i.Cl");
                legendDatas.Add(new LegendData() { Title = string.Format("{0:0.00} PPM", lowerLimit) });

                BaseChartLongLegend baseChart = new BaseChartLongLegend(foot, modelName, xTitle, yTitle, legendDatas);
                baseChart.AddPolygonData(X.ToList(), Z.ToList());
                section = baseChart.GetChart();

            }
            catch (Exception e)
            {
                // Any failure, including a missing key in Constants.Model_Name_Dict or a list
                // shorter than expected, is logged with the scenario, model and chart name;
                // callers receive null and must handle a missing chart.
                Helpers.Global.LogError(scName, model, chartName, e);
                section = null;
            }
            return section;
        }
        /// <summary>
        /// Draws several concentration contours on one chart, one red-gradient polygon and one
        /// legend entry per contour, choosing between two sets of keys.
        /// </summary>
        public static Section GetFlammableContoursVertChart(string scName, string model)
        {
            Section section = null;
            string chartName = "Flammable Contours Vert Chart";
            try
            {
                var dbmgr = SuperHelper.Db;
                string scenarioPath = string.Format("{0}.scenario.{1}.", scName, model);

                string disLenUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xTitle = string.Format("DOWNWIND DISTANCE. {0}", xUnit);
                string yTitle = string.Format("CROSSWIND DISTANCE. {0}", disLenUnit);

                //  Legend
                List<LegendData> legendDatas = new List<LegendData>();

                string title = "MULTIPLE USER DEFINED CONCENTRATIONS";
                string modelName = Constants.Model_Name_Dict[model];
                BaseChartLongLegend baseChart = new BaseChartLongLegend(title, modelName, xTitle, yTitle, legendDatas);

                List<double> downwardDistance = new List<double>();
                List<double> crosswindDistance = new List<double>();

                bool isMore = true;
                // Only the lists read for index 3 survive this loop, so the branch below depends
                // on whether that last key under the o.fl. prefix is present.
                for (int i = 0; i < 4; i++)
                {
                    downwardDistance = dbmgr.GetList(string.Format(scenarioPath + "o.fl.dw(x).{0}", i));
                    crosswindDistance = dbmgr.GetList(string.Format(scenarioPath + "o.fl.semiw(x).{0}", i));
                }
                // A non-null list selects the fixed four-contour o.fl. keys; a null one switches
                // to the plain o. keys with a contour count taken from the data.
                if (downwardDistance != null)
                {
                    isMore = true;
                }
                else
                {
                    isMore = false;
                }
                if (isMore)
                {
                    // The concentrations list supplies the legend labels by index, so it needs at
                    // least four entries for this branch.
                    List<double> concs = dbmgr.GetList(scenarioPath + "o.fl.Cd(x)");
                    for (int i = 0; i < 4; i++)
                    {
                        downwardDistance = dbmgr.GetList(string.Format(scenarioPath + "o.fl.dw(x).{0}", i));
                        crosswindDistance = dbmgr.GetList(string.Format(scenarioPath + "o.fl.semiw(x).{0}", i));

                        // Four shades are requested and indexed by contour number, so contour 0
                        // through 3 each gets its own shade in the same order as the legend.
                        System.Windows.Media.Brush color = ChartConstants.GetRedGradientColors(4)[i % 4];
                        string concTitle = string.Format("{0:0.00} PPM", concs[i]);
                        legendDatas.Add(new LegendData() { Title = concTitle, Brush = color });

                        int count = downwardDistance.Count;
                        double[] X = new double[count * 2];
                        double[] Z = new double[count * 2];

                        for (int j = 0; j < count; j++)
                        {
                            downwardDistance[j] = UnitTool.ToLen(downwardDistance[j]);
                            crosswindDistance[j] = UnitTool.ToLen(crosswindDistance[j]);
                        }

                        //组装成多边形
                        for (int j = 0; j < count; j++)
                        {
                            // Same mirroring as the footprint chart: forward along the upper edge,
                            // then backward with negated half-widths.
                            X[j] = downwardDistance[j];
                            Z[j] = crosswindDistance[j];

                            X[j + count] = downwardDistance[count - j - 1];
                            Z[j + count] = -crosswindDistance[count - j - 1];
                        }

                        //面积
                        double footPrint = MathHelper.traprule(downwardDistance, crosswindDistance, downwardDistance[0], downwardDistance[count - 1]);

                        // The colour passed here matches the legend entry added above, so each
                        // outline and its label pair up.
                        baseChart.AddPolygonData(X.ToList(), Z.ToList(), color);
                    }
                }
                else
                {
                    // In this branch the number of contours is the number of concentrations, e.g.
                    // three values produce three polygons.
                    List<double> concs = dbmgr.GetList(scenarioPath + "o.Cd(x)");
                    // With no concentrations there is nothing to draw; the exception lands in the
                    // catch below and the method returns null.
                    if (concs == null) throw new ApplicationException();
                    int concCount = concs.Count;
                    for (int k = 0; k < concCount; k++)
                    {
                        downwardDistance = dbmgr.GetList(string.Format(scenarioPath + "o.dw(x).{0}", k));
                        crosswindDistance = dbmgr.GetList(string.Format(scenarioPath + "o.semiw(x).{0}", k));

                        // The gradient is sized to the contour count, so k % concCount always
                        // equals k and every contour gets a distinct shade.
                        System.Windows.Media.Brush color = ChartConstants.GetRedGradientColors(concCount)[k % concCount];

                        string concTitle = string.Format("{0:0.00} PPM", concs[k]);
                        legendDatas.Add(new LegendData() { Title = concTitle, Brush = color });

                        int count = downwardDistance.Count;
                        double[] X = new double[count * 2];
                        double[] Z = new double[count * 2];

                        for (int i = 0; i < count; i++)
                        {
                            downwardDistance[i] = UnitTool.ToLen(downwardDistance[i]);
                            crosswindDistance[i] = UnitTool.ToLen(crosswindDistance[i]);
                        }

                        //组装成多边形
                        for (int i = 0; i < count; i++)
                        {
                            X[i] = downwardDistance[i];
                            Z[i] = crosswindDistance[i];

                            X[i + count] = downwardDistance[count - i - 1];
                            Z[i + count] = -crosswindDistance[count - i - 1];
                        }
                        //面积
                        double footPrint = MathHelper.traprule(downwardDistance, crosswindDistance, downwardDistance[0], downwardDistance[count - 1]);

                        baseChart.AddPolygonData(X.ToList(), Z.ToList(), color);
                    }
                }

                section = baseChart.GetChart();
            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model, chartName, e);
                section = null;
            }
            return section;
        }
        /// <summary>
        /// Plots cloud concentration against cloud center downwind distance on log-log axes.
        /// </summary>
        public static Section GetConcentrationChart(string scName, string model)
        {
            Section section = null;
            string chartName = "Concentration Chart";
            try
            {
                var dbmgr = SuperHelper.Db;
                string scenarioPath = string.Format("{0}.scenario.{1}.", scName, model);

                string uUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xTitle = string.Format("Cloud Center Downwind Distance. {0}", uUnit);
                string yTitle = "Concentration. PPM";

                string chartTitle = "CONCENTRATION. PPM";

                string modelName = Constants.Model_Name_Dict[model];

                //  Legend
                List<LegendData> legendDatas = new List<LegendData>();
                legendDatas.Add(new LegendData() { Title = "Cloud concentration.(PPM)" });

                BaseChart baseChart = new BaseChart(chartTitle, modelName, xTitle, yTitle, legendDatas);
                // The data passed below is already log10, so these bounds are exponents: Y spans 3
                // to 6 and X spans -1 to 3, e.g. X covers 0.1 to 1000 display length units.
                baseChart.MinYLog = 3; //chartcon 最小值
                baseChart.MaxYLog = 6;
                baseChart.MinXLog = -1;//chartcon 最小值
                baseChart.MaxXLog = 3;

                List<double> concs = dbmgr.GetList(scenarioPath + "o.conc");
                List<double> downWardDis = dbmgr.GetList(scenarioPath + "o.cx");

                // The loop bound comes from the distance list, so concentrations need at least as
                // many entries; a zero value becomes negative infinity under Math.Log10.
                if (concs != null)
                {
                    for (int i = 0; i < downWardDis.Count; i++)
                    {
                        concs[i] = Math.Log10(concs[i]);
                        // Distances are converted to display units before the logarithm, since
                        // log10 of a converted value is not a shift of the raw one.
                        downWardDis[i] = Math.Log10(UnitTool.ToLen(downWardDis[i]));
                    }
                }
                // If concentrations are null the lists pass through unconverted and unlogged.
                baseChart.AddLineData(downWardDis, concs);
                // The log flags are set after the data has been added; the values themselves are
                // already log10.
                baseChart.IsXLog = true;
                baseChart.IsYLog = true;

                section = baseChart.GetChart();

            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model, chartName, e);
                section = null;
            }
            return section;
        }
        /// <summary>
        /// Plots cloud temperature against log10 of the cloud center downwind distance, on a linear
        /// Y axis.
        /// </summary>
        public static Section GetTempChart(string scName, string model)
        {
            Section section = null;
            string chartName = "Temp Chart";
            try
            {
                var dbmgr = SuperHelper.Db;
                string scenarioPath = string.Format("{0}.scenario.{1}.", scName, model);

                string tempUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP);
                string uUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xTitle = string.Format("Cloud Center Downwind Distance. {0}", uUnit);
                string yTitle = string.Format("Temperature. {0}", tempUnit);

                string chartTitle = "TEMPERATURE";

                string modelName = Constants.Model_Name_Dict[model];



                //  Legend
                List<LegendData> legendDatas = new List<LegendData>();
                legendDatas.Add(new LegendData() { Title = string.Format("Temperature. {0}", tempUnit) });


                BaseChart baseChart = new BaseChart(chartTitle, modelName, xTitle, yTitle, legendDatas);
                // Same X exponent range as the concentration chart, -1 to 3; the Y axis has no log
                // bounds because temperatures are plotted unscaled.
                baseChart.MinXLog = -1;//chartcon 最小值
                baseChart.MaxXLog = 3;

                // Both lists are read by index in step, so they must be of equal length for the
                // pairs to line up.
                List<double> temps = dbmgr.GetList(scenarioPath + "o.temp");
                List<double> concs = dbmgr.GetList(scenarioPath + "o.cx");

                int tempsCount = temps.Count;
                int concsCount = concs.Count;

                if (temps != null)
                {
                    for (int i = 0; i < concsCount; i++)
                    {
                        // A zero distance is dropped first because log10 of zero is negative
                        // infinity; the other two tests drop points below both lower tick limits
                        // or above both upper ones, using the raw values before unit conversion.
                        if (concs[i] == 0 || (temps[i] < baseChart.paneYTicks.MinHeight && concs[i] < baseChart.paneXTicks.MinWidth) || (temps[i] > baseChart.paneYTicks.MaxHeight && concs[i] > baseChart.paneXTicks.MaxWidth))
                        {
                            concs.RemoveAt(i);
                            temps.RemoveAt(i);
                            tempsCount--;
                            concsCount--;
                            // After RemoveAt the next element has shifted into slot i, so i is
                            // stepped back to check it; e.g. distances 0,5 remove index 0, then 5
                            // is tested at index 0.
                            i--;
                            continue;
                        }
                        // Conversion to display units happens only for kept points, so no value is
                        // ever converted twice.
                        temps[i] = UnitTool.ToTemp(temps[i]);
                        concs[i] = Math.Log10(UnitTool.ToLen(concs[i]));
                    }
                }
                // Distance is the X series and temperature the Y series, matching the axis titles
                // built above.
                baseChart.AddLineData(concs, temps);
                baseChart.IsXLog = true;

                section = baseChart.GetChart();

            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model, chartName, e);
                section = null;
            }
            return section;
        }
        /// <summary>
        /// Plots cloud density in the current mass-density unit against log10 of the cloud center
        /// downwind distance, filtering points the same way as the temperature chart.
        /// </summary>
        public static Section GetDensityChart(string scName, string model)
        {
            Section section = null;
            string chartName = "Density Chart";
            try
            {
                var dbmgr = SuperHelper.Db;
                string scenarioPath = string.Format("{0}.scenario.{1}.", scName, model);

                string densityUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.DENMASS);
                string uUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xTitle = string.Format("Cloud Center Downwind Distance. {0}", uUnit);
                string yTitle = string.Format("Density. {0}", densityUnit);

                string chartTitle = "DENSITY";

                string modelName = Constants.Model_Name_Dict[model];

                //  Legend
                List<LegendData> legendDatas = new List<LegendData>();
                legendDatas.Add(new LegendData() { Title = string.Format("Density. {0}", densityUnit) });

                BaseChart baseChart = new BaseChart(chartTitle, modelName, xTitle, yTitle, legendDatas);
                baseChart.MinXLog = -1;//chartcon 最小值
                baseChart.MaxXLog = 3;

                List<double> densitys = dbmgr.GetList(scenarioPath + "o.den");
                List<double> downWardDis = dbmgr.GetList(scenarioPath + "o.cx");

                int densitysCount = densitys.Count;
                int downWardDisCount = downWardDis.Count;

                if (densitys != null)
                {
                    // The loop reads distances.Count on each pass, so the bound shrinks as points
                    // are removed.
                    for (int i = 0; i < downWardDis.Count; i++)
                    {
                        // Zero distances are removed because their log is undefined; points
                        // outside the pane on both axes at once are dropped, compared in raw
                        // units.
                        if (downWardDis[i] == 0 || (densitys[i] < baseChart.paneYTicks.MinWidth  && downWardDis[i] < baseChart.paneXTicks.MinWidth) || (densitys[i] > baseChart.paneYTicks.MaxHeight && downWardDis[i] > baseChart.paneXTicks.MaxWidth))
                        {
                            downWardDis.RemoveAt(i);
                            densitys.RemoveAt(i);
                            densitysCount--;
                            downWardDisCount--;
                            // Stepping i back after a removal makes the element that moved into
                            // slot i the next one tested.
                            i--;
                            continue;
                        }
                        // Density is converted to the display mass-density unit, while the
                        // distance gets both length conversion and log10.
                        densitys[i] = UnitTool.ToDensityMass(densitys[i]);
                        downWardDis[i] = Math.Log10(UnitTool.ToLen(downWardDis[i]));
                    }
                }
                // The two lists stay aligned because every removal takes the same index from both.
                baseChart.AddLineData(downWardDis, densitys);
                baseChart.IsXLog = true;

                section = baseChart.GetChart();

            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model, chartName, e);
                section = null;
            }
            return section;
        }
        /// <summary>
        /// Plots the fraction of chemical in the vapor phase against log10 of the cloud center
        /// downwind distance; the fraction is plotted without unit conversion.
        /// </summary>
        public static Section GetMixVaporMoleChart(string scName, string model)
        {
            Section section = null;
            string chartName = "Mix Vapor Mole Chart";
            try
            {
                var dbmgr = SuperHelper.Db;
                string scenarioPath = string.Format("{0}.scenario.{1}.", scName, model);

                string uUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xTitle = string.Format("Cloud Center Downwind Distance. {0}", uUnit);
                string yTitle = "Vapor Mole Fraction.";

                string chartTitle = "MIXTURE VAPOR MOLE FRACTION(V/F)";

                string modelName = Constants.Model_Name_Dict[model];

                //  Legend
                List<LegendData> legendDatas = new List<LegendData>();
                legendDatas.Add(new LegendData() { Title ="Fraction of chemical in vapor phase" });

                BaseChart baseChart = new BaseChart(chartTitle, modelName, xTitle, yTitle, legendDatas);
                baseChart.MinXLog = -1;//chartcon 最小值
                baseChart.MaxXLog = 3;

                List<double> cfractvs = dbmgr.GetList(scenarioPath + "o.cfracv");

                List<double> downWardDis = dbmgr.GetList(scenarioPath + "o.cx");

                int cfractvsCount = cfractvs.Count;
                int downWardDisCount = downWardDis.Count;

                if (cfractvs != null)
                {
                    for (int i = 0; i < downWardDis.Count; i++)
                    {
                        // Points are removed on a zero distance or when both coordinates lie
                        // beyond the pane tick limits on the same side, with the same step-back
                        // indexing as the other profile charts.
                        if (downWardDis[i] == 0 || (cfractvs[i] < baseChart.paneYTicks.MinHeight && downWardDis[i] < baseChart.paneXTicks.MinWidth) || (cfractvs[i] > baseChart.paneYTicks.MaxHeight && downWardDis[i] > baseChart.paneXTicks.MaxWidth))
                        {
                            downWardDis.RemoveAt(i);
                            cfractvs.RemoveAt(i);
                            cfractvsCount--;
                            downWardDisCount--;
                            i--;
                            continue;
                        }
                        cfractvs[i] = (cfractvs[i]);
                        // Only the distance is transformed, to log10 of display length, matching
                        // the IsXLog flag set below.
                        downWardDis[i] = Math.Log10(UnitTool.ToLen(downWardDis[i]));
                    }
                }
                baseChart.AddLineData(downWardDis, cfractvs);
                baseChart.IsXLog = true;

                section = baseChart.GetChart();

            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model, chartName, e);
                section = null;
            }
            return section;
        }
        /// <summary>
        /// Plots the fraction of entrained water in the vapor phase against log10 of the cloud
        /// center downwind distance, using the same filter as the chemical vapor fraction chart.
        /// </summary>
        public static Section GetFactVaporChart(string scName, string model)
        {
            Section section = null;
            string chartName = "Fact Vapor Chart";
            try
            {
                var dbmgr = SuperHelper.Db;
                string scenarioPath = string.Format("{0}.scenario.{1}.", scName, model);

                string uUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xTitle = string.Format("Cloud Center Downwind Distance. {0}", uUnit);
                string yTitle = "Mole Fraction";

                string chartTitle = "FRACTION VAPOR(WATER)";

                string modelName = Constants.Model_Name_Dict[model];

                //  Legend
                List<LegendData> legendDatas = new List<LegendData>();
                legendDatas.Add(new LegendData() { Title = "Fraction of entrained water in vapor phase" });

                BaseChart baseChart = new BaseChart(chartTitle, modelName, xTitle, yTitle, legendDatas);
                baseChart.MinXLog = -1;//chartcon 最小值
                baseChart.MaxXLog = 3;

                List<double> wfractvs = dbmgr.GetList(scenarioPath + "o.wfracv");

                List<double> downWardDis = dbmgr.GetList(scenarioPath + "o.cx");

                int wfractvsCount = wfractvs.Count;
                int downWardDisCount = downWardDis.Count;

                if (wfractvs != null)
                {
                    for (int i = 0; i < downWardDis.Count; i++)
                    {
                        // Zero distances are removed before the log is taken; the other two tests
                        // compare raw values with the pane's lower and upper tick limits.
                        if (downWardDis[i] == 0 || (wfractvs[i] < baseChart.paneYTicks.MinHeight && downWardDis[i] < baseChart.paneXTicks.MinWidth) || (wfractvs[i] > baseChart.paneYTicks.MaxHeight && downWardDis[i] > baseChart.paneXTicks.MaxWidth))
                        {
                            downWardDis.RemoveAt(i);
                            wfractvs.RemoveAt(i);
                            wfractvsCount--;
                            downWardDisCount--;
                            i--;
                            continue;
                        }
                        wfractvs[i] = (wfractvs[i]);
                        // The distance is converted to display units and then to log10; the
                        // fraction is left as a plain ratio.
                        downWardDis[i] = Math.Log10(UnitTool.ToLen(downWardDis[i]));
                    }
                }
                // The filtered lists, still equal in length, become the single line on the chart.
                baseChart.AddLineData(downWardDis, wfractvs);
                baseChart.IsXLog = true;

                section = baseChart.GetChart();

            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model, chartName, e);
                section = null;
            }
            return section;
        }
    }
}

/*
 * Builds report chart sections from one scenario's stored model outputs: plan-view footprint
 * outlines, vertical profile outlines, concentration and isopleth-area lines, and flammable
 * contour plots. Each method reads lists and scalars from SuperHelper.Db under keys built from the
 * scenario name, the ".scenario." segment and the model key. It converts the values to the current
 * display units with UnitTool, passes them to a BaseChartLongLegend and returns that chart's
 * GetChart result. The outline charts mirror each stored half-profile into a closed polygon. Their
 * area is computed by MathHelper.traprule on separately fetched unconverted copies, then doubled
 * and converted with ToArea. Any exception is logged with scenario, model and chart name and
 * yields null; the flammable charts also return null, without logging, when no PPM list exists.
 */
using calnoVio.DBObj;
using calnoVio.Report.Common;
using Helpers;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Media;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts.Linear_Charts
{
    /// <summary>
    /// All members are static and fetch their inputs from SuperHelper.Db on every call, so the
    /// class keeps no state of its own and the methods can be called in any order.
    /// </summary>
    class GaussianFiniteChartHelper
    {

        #region Footprint To User Specified Concentration Chart
        /// <summary>
        /// Builds the footprint chart for the user specified concentration limit.
        /// </summary>
        public static Section GetFootprintToUserSpecifiedConcentrationChart(string scName, string model)
        {
            // Stays null unless every step succeeds, so callers must treat null as "no chart for
            // this scenario and model".
            Section chart = null;
            string Chart_Name = @"Footprint To User Specified Concentration Chart";
            try {
                string dbName = "";
                DBManager db = SuperHelper.Db;

                double footprint = 0;
                string footprintTitle = string.Empty;
                string toxName = db.GetDesc(scName + ".scenario.i.Toxic", "");
                int compnum = db.GetInt(toxName + ".toxic.i.nc", 0);

                List<double> dwdn = new List<double>();//downwind x list
                List<double> cwup = new List<double>();//crosswind y up list
                List<double> cwdown = new List<double>();//crosswind y down list
                List<double> x = new List<double>();//ppm = x labled data

                string modelId = scName + ".scenario." + model + ".";
                // The user concentration limit comes from input i.Clim; a missing value stays NaN
                // and is printed as such in the legend.
                double ppm = db.GetVal(modelId + "i.Clim", Double.NaN);

                List<LegendData> LegendData = new List<LegendData>();

                string footprintUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA);
                string footUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string downUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string Title_Left = "Downwind Distance (" + downUnit + ")";
                string Title_Bottom = "Maximum Crosswind Distance (" + footUnit + ")";

                dbName = modelId + "o.dw(x)";
                dwdn = db.GetList(dbName);
                // Fetching the same key a second time gives a separate list, so the mirroring and
                // conversion below leave cwdown in stored units.
                cwdown = db.GetList(dbName);//needs unadjusted downwind data for area calcs

                // Appends the points in reverse so the outline comes back along the same downwind
                // stations: [1, 2, 3] becomes [1, 2, 3, 3, 2, 1]. Starting from the original Count
                // keeps the loop on the original elements even though Add grows the list.
                for (int i = dwdn.Count; i > 0; i--)
                {
                    dwdn.Add(dwdn[i - 1]);
                }
                dbName = modelId + "o.cw(x)";
                cwup = db.GetList(dbName);
                // x is a second, unmirrored copy of the crosswind half-widths in stored units,
                // used as the integrand for the area.
                x = db.GetList(dbName);
                // Mirrors with a sign flip so the return path traces the other side of the
                // centreline: [a, b, c] becomes [a, b, c, -c, -b, -a], matching the mirrored
                // downwind list point for point.
                for (int i = cwup.Count; i > 0; i--)
                {
                    cwup.Add(cwup[i - 1] * -1);

                }
                // Only the two plotting lists are converted to display length; cwdown and x stay
                // in stored units so the area is converted once, with ToArea, after integration.
                for (int i = 0; i < dwdn.Count; i++)
                {
                    dwdn[i] = UnitTool.ToLen(dwdn[i]);
                }
                for (int i = 0; i < cwup.Count; i++)
                {
                    cwup[i] = UnitTool.ToLen(cwup[i]);
                }

                // Limits are the first and last raw downwind values; an empty list throws on
                // cwdown[0], which the catch turns into a null chart.
                footprint = MathHelper.traprule(cwdown, x, cwdown[0], cwdown[cwdown.Count() - 1]);
                // Doubling covers both sides of the centreline and Abs drops any sign from the
                // integration, e.g. a half area of -1000 becomes a footprint of 2000 before
                // conversion.
                footprint = Math.Abs(2 * footprint);
                footprint = UnitTool.ToArea(footprint);
                LegendData.Add(new LegendData { Title = $"{ppm:0.####} PPM;", Brush = ChartConstants.Series_Colors[0] });

                // i.Tz is converted as a length and shown after "at" in the title, in the downwind
                // length unit.
                double tz = db.GetVal(modelId + "i.Tz", Double.NaN);                
                tz = UnitTool.ToLen(tz);
                // The threshold is checked on the converted area: below 10000 it prints with up to
                // three decimals, otherwise in E5 scientific form, so 12345.6 prints as
                // 1.23456E+004.
                if (footprint < 10000)
                {
                    footprintTitle = $"Footprint To User Specified Concentration Limit {footprint:0.###} {footprintUnit} at {tz:0.###} {downUnit}";
                }
                else
                {
                    footprintTitle = $"Footprint To User Specified Concentration Limit {footprint:E5} {footprintUnit} at {tz:0.###} {downUnit}";
                }

                // A model key missing from the dictionary throws KeyNotFoundException, which the
                // catch turns into a null chart.
                var modelName = Constants.Model_Name_Dict[model];

                var line = new BaseChartLongLegend(footprintTitle, modelName, Title_Left, Title_Bottom, LegendData);
                line.AddPolygonData(dwdn.ToList(), cwup.ToList(), true, true);
                
                chart = line.GetChart();

            } catch (Exception ex) {
                // Every failure, including missing or short database lists, ends here and is
                // logged under this chart's name.
                Helpers.Global.LogError(scName, model, Chart_Name, ex);
                chart = null;
            }

            return chart;
        }
        #endregion

        #region Vertical Profile Chart
        /// <summary>
        /// Builds the vertical profile chart.
        /// </summary>
        /// <param name="scName"></param>
        /// <param name="model"></param>
        public static Section GetVerticalProfileChart(string scName, string model)
        {
            Section chart = null;
            string Chart_Name = @"Vertical Profile Chart";
            try {
                string dbName = "";
                DBManager db = SuperHelper.Db;

                double footprint = 0;
                string footprintTitle = string.Empty;
                List<LegendData> LegendData = new List<LegendData>();

                string toxName = db.GetDesc(scName + ".scenario.i.Toxic", "");
                int compnum = db.GetInt(toxName + ".toxic.i.nc", 0);

                //variable declaration
                List<double> dwdn = new List<double>();//downwind x list
                List<double> cwup = new List<double>();//zdn list
                List<double> cwdown = new List<double>();//unadjusted downwind x list
                List<double> zup = new List<double>();//zup list
                List<double> zdn = new List<double>();//unadjusted zup list
                string modelId = scName + ".scenario." + model + ".";
                // The legend concentration here comes from output o.plt.PPM, not from the i.Clim
                // input used by the plan-view footprint.
                double ppm = db.GetVal(modelId + "o.plt.PPM", Double.NaN);
                string footprintUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA);
                string downUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string Title_Left = "Downwind Distance (" + downUnit + ")";
                string Title_Bottom = "Maximum Crosswind Distance (" + downUnit + ")";

                //X data mirroring
                dbName = modelId + "o.zw.x";
                dwdn = db.GetList(dbName);
                // cwdown keeps an unmirrored copy of the x stations in stored units for the area
                // integration.
                cwdown = db.GetList(dbName);
                for (int i = dwdn.Count; i > 0; i--)
                {
                    dwdn.Add(dwdn[i - 1]);
                }

                //Y data mirroring
                dbName = modelId + "o.zw.zup";
                // zup receives the upper edge and zdn a raw copy of that same upper edge for
                // integration; cwup is then filled with the lower edge from o.zw.zdn.
                zup = db.GetList(dbName);
                zdn = db.GetList(dbName);
                dbName = modelId + "o.zw.zdn";
                cwup = db.GetList(dbName);

                // Appends the lower edge in reverse after the upper edge, without a sign flip, so
                // the outline runs forward along the top and back along the bottom: upper [5, 8,
                // 6] and lower [1, 0, 2] give [5, 8, 6, 2, 0, 1].
                for (int i = cwup.Count(); i > 0; i--)
                {
                    zup.Add(cwup[i - 1]);
                }

                // One loop converts both lists up to the mirrored x count, so the combined
                // elevation list must be at least that long; a shorter lower edge throws and the
                // chart becomes null.
                for (int i = 0; i < dwdn.Count; i++)
                {
                    dwdn[i] = UnitTool.ToLen(dwdn[i]);
                    zup[i] = UnitTool.ToLen(zup[i]);
                }

                // The area integrates only the raw upper edge over the raw x stations, then
                // doubles it, makes it positive and converts it to area units.
                footprint = MathHelper.traprule(cwdown, zdn, cwdown[0], cwdown[cwdown.Count() - 1]);
                footprint = Math.Abs(2 * footprint);
                footprint = UnitTool.ToArea(footprint);

                LegendData.Add(new LegendData { Title = $"{ppm:0.####} PPM", Brush = ChartConstants.Series_Colors[0] });


                // Uses the same 10000 threshold between fixed and E5 formatting as the footprint
                // title.
                if (footprint < 10000)
                {
                    footprintTitle = $"Vertical Profile {footprint:0.###} {footprintUnit}";
                }
                else
                {
                    footprintTitle = $"Vertical Profile {footprint:E5} {footprintUnit}";
                }

                var modelName = Constants.Model_Name_Dict[model];

                var line = new BaseChartLongLegend(footprintTitle, modelName, Title_Left, Title_Bottom, LegendData);
                line.AddPolygonData(dwdn.ToList(), zup.ToList(), true, true);

                chart = line.GetChart();

            } catch (Exception ex) {
                Helpers.Global.LogError(scName, model, Chart_Name, ex);
                chart = null;
            }

            return chart;
        }
        #endregion

        #region Concentration Chart
        /// <summary>
        /// Builds the concentration profile chart for the first component.
        /// </summary>
        public static Section GetConcentrationChart(string scName, string model)
        {
            Section chart = null;
            // With an empty name, errors from this chart are logged without a chart name.
            string Chart_Name = @"";
            try {
                DBManager db = SuperHelper.Db;

                string scenario = $"{scName}.scenario.{model}.";

                var footUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var downUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var Title_Left = $"Downwind Distance. ({downUnit})";
                var Title_Bottom = $"Concentration. PPM";// this chart used first component so just use PPM
                var subTitle = $"Concentration Profile";
                var modelName = Constants.Model_Name_Dict[model];

                // Concentration and centerline values are each plotted against downwindDistance,
                // so the three o.*(x) lists are expected to align index by index.
                var ppm = db.GetList(scenario + "o.ppm(x)");
                var cloudCenterline = db.GetList(scenario + "o.Cs(x)");
                var downwindDistance = db.GetList(scenario + "o.dw(x)");
                var tz = db.GetVal(scenario + "i.Tz", Double.NaN);
                //unit : output from c++ is meter
                tz = UnitTool.ToLen(tz);

                List<LegendData> Legend_Data = new List<LegendData>();
                var heightTitle = $"At {tz:0.###} {downUnit}";
                // Legend entries are added only when a concentration series exists, and they set
                // no Brush.
                if (ppm != null) {
                    Legend_Data.Add(new LegendData { Title = heightTitle });
                    Legend_Data.Add(new LegendData { Title = "Cloud Centerline" });
                }

                var linechart = new BaseChartLongLegend(subTitle, modelName, Title_Left, Title_Bottom, Legend_Data);
                // Only the distances are converted; concentration and centerline values are
                // plotted as stored.
                if (ppm != null) {
                    for (int i = 0; i < downwindDistance.Count; i++) {
                        downwindDistance[i] = UnitTool.ToLen(downwindDistance[i]);

                    }
                }

                // The series are added in the same order as the legend entries above,
                // concentration first.
                linechart.AddLineData(downwindDistance, ppm);
                linechart.AddLineData(downwindDistance, cloudCenterline);

                chart = linechart.GetChart();

            } catch (Exception ex) {
                Helpers.Global.LogError(scName, model, Chart_Name, ex);
                chart = null;
            }

            return chart;
        }
        #endregion


        #region Isopleth Area Chart
        /// <summary>
        /// Builds the isopleth area chart for the first component.
        /// </summary>
        public static Section GetIsoplethAreaChart(string scName, string model)
        {
            Section chart = null;
            string Chart_Name = @"Isopleth Area Chart";
            try {
                DBManager db = SuperHelper.Db;

                string scenario = $"{scName}.scenario.{model}.";

                var footUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                // Here downUnit is the area unit display and only appears inside the legend text.
                var downUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA);
                var Title_Left = $"Downwind Distance ({footUnit})";
                var Title_Bottom = $"Isopleth Area Profile";
                var modelName = Constants.Model_Name_Dict[model];

                var tz_val = db.GetVal(scenario + "i.Tz", Double.NaN);
                tz_val = UnitTool.ToLen(tz_val);
                // Yields "at {height} {length unit} in {area unit}", shared by the legend entry
                // and the label passed to the chart.
                string tz = $"at {tz_val:0.###} {footUnit} in {downUnit}";

                var area = db.GetList(scenario + "o.area(x)");
                var downwindDistance = db.GetList(scenario + "o.dw(x)");
                List<LegendData> Legend_Data = new List<LegendData>();

                string Line_One = $"Footprint {tz}";

                if (area != null) {
                    Legend_Data.Add(new LegendData { Title = Line_One });
                }

                string label = String.Format(Line_One);

                // Title_Bottom goes in the first constructor position, where the other methods
                // pass their chart title, and label goes in the fourth, where they pass the bottom
                // axis title.
                var modelArea = new BaseChartLongLegend(Title_Bottom, modelName, Title_Left, label, Legend_Data);
                if (area != null) {
                    // The loop runs to downwindDistance.Count, so area must have at least that
                    // many elements; areas become display area units and distances display
                    // lengths.
                    for (int i = 0; i < downwindDistance.Count; i++) {
                        area[i] = UnitTool.ToArea(area[i]);
                        downwindDistance[i] = UnitTool.ToLen(downwindDistance[i]);
                    }
                }

                modelArea.AddLineData(downwindDistance, area);

                chart = modelArea.GetChart();

            } catch (Exception ex) {
                Helpers.Global.LogError(scName, model, Chart_Name, ex);
                chart = null;
            }

            return chart;
        }
        #endregion

        #region Mutiple User Define Footprint Chart
        /// <summary>
        /// Builds the footprint chart for every user defined concentration limit.
        /// </summary>
        public static Section GetMutipleUserDefineFootprintChart(string scName, string model)
        {
            Section chart = null;
            string Chart_Name = @"Mutiple User Define Footprint Chart";
            try {
                DBManager db = SuperHelper.Db;

                string scenario = $"{scName}.scenario.{model}.";
                List<LegendData> Legend_Data = new List<LegendData>();

                //Variable Declaraion
                var footUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var downUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var Title_Left = $"Downwind Distance ({downUnit})";//downUnit is downwind disppaly real value from scObj
                var Title_Bottom = $"Crosswind Distance ({footUnit})";//footUnit is crosswind disppaly real value from scObj
                // Holds one concentration level per component, indexed in step with the
                // o.dw(x).{i} series.
                var dwdnx = db.GetList(scenario + "o.dw(x).PPM");
                var toxName = db.GetDesc(scName + ".scenario.i.Toxic", "");
                // The component count comes from the toxic's i.nc value and defaults to 0, which
                // leaves every array empty and adds no outlines.
                var compnum = db.GetInt(toxName + ".toxic.i.nc", 0);

                double[][] dwdn = new double[compnum][];//downwind x entries
                double[][] cwup = new double[compnum][];//crosswind y entries
                double[] footprint = new double[compnum];

                //getting and deshifting data
                for (int i = 0; i < compnum; i++) {
                    // Each component's series is fetched twice: the first pair is converted and
                    // mirrored for plotting, the second pair stays raw for the area.
                    List<double> dwdn_c = db.GetList(String.Format(scenario + "o.dw(x).{0}", i));
                    List<double> cwup_c = db.GetList(String.Format(scenario + "o.cw(x).{0}", i));
                    List<double> dwdnArray_c = db.GetList(String.Format(scenario + "o.dw(x).{0}", i));
                    List<double> cwupArray_c = db.GetList(String.Format(scenario + "o.cw(x).{0}", i));
                    // c comes from the downwind series, so the crosswind series must be at least
                    // as long or the indexing below throws.
                    int c = dwdn_c.Count();
                    int c2 = c * 2;//mirror count
                    dwdn[i] = new double[c2];
                    cwup[i] = new double[c2];
                    for (int m = 0; m < c; m++) {
                        dwdn_c[m] = UnitTool.ToLen(dwdn_c[m]);
                        cwup_c[m] = UnitTool.ToLen(cwup_c[m]);
                    }

                    for (int j = 0; j < c; j++) {
                        dwdn[i][j] = dwdn_c[j];
                        cwup[i][j] = cwup_c[j];
                        
                    }
                    // Fills the second half from the end backwards with negated crosswind values;
                    // for c = 3, downwind [1, 2, 3] becomes [1, 2, 3, 3, 2, 1] and crosswind [a,
                    // b, c] becomes [a, b, c, -c, -b, -a].
                    for (int k = 0; k < c; k++) {
                        dwdn[i][k + c] = dwdn_c[c - k - 1];
                        cwup[i][k + c] = (cwup_c[c - k - 1]) * -1;
                    }

                    //calculating Footprint to user specified value
                    double total = MathHelper.traprule(dwdnArray_c, cwupArray_c, dwdnArray_c[0], dwdnArray_c[c - 1]);
                    total *= 2;//mirror
                    total = UnitTool.ToArea(total);
                    footprint[i] = total;
                    var footPrintAreaUnitDisplay = UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA);
                    // Adds one legend entry per component, using dwdnx[i] and Series_Colors[i], so
                    // both must have at least compnum elements.
                    Legend_Data.Add(new LegendData { Title = $"{dwdnx[i]:0.00} PPM; Footprint = {footprint[i]:0.0000} {footPrintAreaUnitDisplay}", Brush = ChartConstants.Series_Colors[i] });
                }

                var title_Toxic = $"Mutiple User Define Footprint to User Specified Concentration Limits";
                var modelName = Constants.Model_Name_Dict[model];

                //chart making
                var linechart = new BaseChartLongLegend(title_Toxic, modelName, Title_Left, Title_Bottom, Legend_Data);
                // Outlines are added in component order, the same order as the legend entries.
                for (int i = 0; i < compnum; i++) {
                    linechart.AddPolygonData(dwdn[i].ToList(), cwup[i].ToList(), true, true);                    
                }
                
                chart = linechart.GetChart();
            }catch (Exception ex) {
                Helpers.Global.LogError(scName, model, Chart_Name, ex);
                chart = null;
            }

            return chart;
        }
        #endregion

        #region Multiple User Defined Vertical Chart
        /// <summary>
        /// Builds the vertical profile chart for every user defined concentration limit.
        /// </summary>
        public static Section GetMultipleUserDefinedVerticalChart(string scName, string model)
        {
            Section chart = null;
            // With an empty name, errors from this chart are logged without a chart name.
            string Chart_Name = @"";
            try {
                string dbName = "";
                DBManager db = SuperHelper.Db;

                string toxName = db.GetDesc(scName + ".scenario.i.Toxic", "");
                int compnum = db.GetInt(toxName + ".toxic.i.nc", 0);
                double[] area = new double[compnum];
                List<double>[] dwdn = new List<double>[compnum];
                List<double>[] cwup = new List<double>[compnum];
                // cwUpStatic and cwDownStatic get their own GetList calls so each component's
                // upper edge and x stations stay in stored units for the area calculation.
                List<double>[] cwUpStatic = new List<double>[compnum];
                List<double>[] cwDownStatic = new List<double>[compnum];
                // Reused as a scratch list for each component's lower edge.
                List<double> zdn = new List<double>();

                string scenario = scName + ".scenario." + model + ".";
                List<double> dwdnStatic = db.GetList(scenario + "o.dw(x).PPM");

                List<LegendData> Legend_Data = new List<LegendData>();

                var footUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var downUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string Title_Left = "Downwind Distance (" + downUnit + ")";
                string Title_Bottom = "Elevation (" + footUnit + ")";

                //Y-data mirroring
                for (int i = 0; i < compnum; i++) {

                    dbName = scenario + "o.zw.x(x)." + i;
                    dwdn[i] = db.GetList(dbName);
                    cwDownStatic[i] = db.GetList(dbName);
                    // Mirrors each component's x stations so they pair with the upper edge
                    // followed by the reversed lower edge.
                    for (int j = dwdn[i].Count; j > 0; j--) {
                        dwdn[i].Add(dwdn[i][j - 1]);
                    }

                    //data mirroring
                    dbName = scenario + "o.zw.zup(x)." + i;
                    cwup[i] = db.GetList(dbName);
                    cwUpStatic[i] = db.GetList(dbName);
                    dbName = scenario + "o.zw.zdn(x)." + i;
                    zdn = db.GetList(dbName);
                    // Appends the lower edge in reverse behind the upper edge, as in the single
                    // vertical profile.
                    for (int k = zdn.Count(); k > 0; k--) {
                        cwup[i].Add(zdn[k - 1]);
                    }
                }

                //unit conversion
                for (int i = 0; i < compnum; i++) {
                    // Conversion runs to the mirrored x count, so each component's combined
                    // elevation list must be at least that long.
                    for (int j = 0; j < dwdn[i].Count(); j++) {
                        dwdn[i][j] = UnitTool.ToLen(dwdn[i][j]);
                        cwup[i][j] = UnitTool.ToLen(cwup[i][j]);
                    }
                }

                for (int i = 0; i < cwup.Length; i++) {

                    if (cwup[i] != null) {

                        List<double> temp = new List<double>();
                        List<double> tempUp = new List<double>();

                        // Rebuilds both lists from the last point back to the first, so the same
                        // outline is traversed in the opposite direction; dwdn[i] must be at least
                        // as long as cwup[i].
                        for (int j = cwup[i].ToList().Count() - 1; j >= 0; j--) {

                            if (cwup[i].ToList()[j] > 0.0) {//values <= 0 are clamped to 0

                                temp.Add(dwdn[i].ToList()[j]);
                                tempUp.Add(cwup[i].ToList()[j]);

                            } else {

                                temp.Add(dwdn[i].ToList()[j]);
                                tempUp.Add(0.0);
                            }
                        }
                        // The rebuilt, converted lists replace the plotting lists only; the raw
                        // copies used for the area come from separate fetches.
                        dwdn[i] = temp;
                        cwup[i] = tempUp;
                    }
                }

                db.GetVal(scenario + "i.Clim", Double.NaN);

                var Title_Toxic = $"Multiple User Defined Vertical Profile";
                var modelName = Constants.Model_Name_Dict[model];
                var linechart = new BaseChartLongLegend(Title_Toxic, modelName, Title_Left, Title_Bottom, Legend_Data);
                for (int i = 0; i < compnum; i++) {
                    // Integrates each raw upper edge over its raw x stations between the first and
                    // last station, then doubles it, makes it positive and converts it to area
                    // units.
                    area[i] = MathHelper.traprule(cwDownStatic[i], cwUpStatic[i], cwDownStatic[i][0], cwDownStatic[i][cwDownStatic[i].Count() - 1]);
                    area[i] = Math.Abs(2 * area[i]);
                    area[i] = UnitTool.ToArea(area[i]);

                    var footPrintAreaUnitDisplay = UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA);
                    // Legend entries are appended after the chart object is created, one per
                    // component, in the same order as the outlines added next.
                    Legend_Data.Add(new LegendData { Title = $"{dwdnStatic[i]:0.00} PPM; Footprint = {area[i]:0.0000} {footPrintAreaUnitDisplay}", Brush = ChartConstants.Series_Colors[i] });
                    linechart.AddPolygonData(dwdn[i].ToList(), cwup[i].ToList(), true, true);
                }

                chart = linechart.GetChart();

            } catch (Exception ex) {
                Helpers.Global.LogError(scName, model, Chart_Name, ex);
                chart = null;
            }

            return chart;
        }
        #endregion

        #region Flammable Contours Footprint Chart
        /// <summary>
        /// Builds the flammable contours footprint chart.
        /// </summary>
        public static Section GetFlammableContoursFootprintChart(string scName, string model)
        {
            Section chart = null;
            string Chart_Name = @"Flammable Contours Footprint Chart";
            try {
                List<double> ppm = new List<double>();
                string ext = string.Empty;
                DBManager db = SuperHelper.Db;
                
                string scenario = $"{scName}.scenario.{model}.";
                List<LegendData> Legend_Data = new List<LegendData>();

                // Prefers the flammability-limit outputs under o.lfl; if that list is missing, it
                // falls back to o.dw(x).PPM and leaves ext empty, so keys become o.dw(x).{i}.
                ppm = db.GetList(scenario + "o.lfl.dw(x).PPM");
                if (ppm != null) {
                    ext = ".lfl";
                } else {
                    ppm = db.GetList(scenario + "o.dw(x).PPM");
                }
                // With neither list present the method returns null directly, without reaching the
                // logging catch.
                if (ppm == null) return null;

                // With ext ".lfl", contour 2's downwind key becomes "{scenario}o.lfl.dw(x).2".
                string dwName = $"{scenario}o{ext}.dw(x).";
                string cwName = $"{scenario}o{ext}.cw(x).";

                var footUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var downUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var Title_Left = $"Downwind Distance ({downUnit})";
                var Title_Bottom = $"Crosswind Distance ({footUnit})";

                string toxName = db.GetDesc(scName + ".scenario.i.Toxic", "");

                // The number of PPM levels sets the number of contours, so per-contour keys 0
                // through ppmLength - 1 must all exist.
                int ppmLength = ppm.Count();
                List<double>[] dw = new List<double>[ppmLength];
                List<double>[] cw = new List<double>[ppmLength];
                List<double>[] dwRaw = new List<double>[ppmLength];
                List<double>[] cwRaw = new List<double>[ppmLength];
                double[] footprint = new double[ppmLength];

                //data loading and mirroring
                for (int i = 0; i < ppmLength; i++) {
                    // Each pass fetches the same key again and overwrites dwRaw[i] and dw[i], so
                    // the result equals a single fetch.
                    for (int j = 0; j < ppmLength; j++) {
                        dwRaw[i] = db.GetList(String.Format("{0}{1}", dwName, i));
                        dw[i] = db.GetList(String.Format("{0}{1}", dwName, i));

                    }


                    // Reverse-appends the downwind points to close the outline, as in the other
                    // footprint charts.
                    for (int j = dw[i].Count(); j > 0; j--) {
                        dw[i].Add(dw[i][j - 1]);
                    }
                    cwRaw[i] = db.GetList(String.Format("{0}{1}", cwName, i));
                    cw[i] = db.GetList(String.Format("{0}{1}", cwName, i));

                    // Mirrors the crosswind half-widths with a sign flip to draw the opposite
                    // side.
                    for (int j = cw[i].Count(); j > 0; j--) {
                        cw[i].Add(cw[i][j - 1] * -1);
                    }


                    // Bounded by the mirrored downwind count, so the mirrored crosswind list must
                    // be at least as long.
                    for (int j = 0; j < dw[i].Count(); j++) {
                        dw[i][j] = UnitTool.ToLen(dw[i][j]);
                        cw[i][j] = UnitTool.ToLen(cw[i][j]);
                    }
                }

                for (int i = 0; i < ppmLength; i++) {
                    // dwRaw and cwRaw stay in stored units, so the doubled result is converted to
                    // area units only afterwards.
                    double downwind = MathHelper.traprule(dwRaw[i], cwRaw[i], dwRaw[i][0], dwRaw[i][dwRaw[i].Count() - 1]);
                    downwind *= 2;// mirrored it so total twice of its size 
                    downwind = UnitTool.ToArea(downwind);
                    footprint[i] = downwind;
                }

                string footprintPrefix = string.Empty;

                for (int i = 0; i < ppmLength; i++) {
                    // Maps contour index to its label: 0 to 1/4 LFL, 1 to 1/2 LFL, 2 to LFL and 3
                    // to UFL. footprintPrefix is never reset, so any index above 3 keeps the "UFL
                    // = " label.
                    switch (i) {
                        case 0:
                            footprintPrefix = $"1/4 LFL = ";
                            break;
                        case 1:
                            footprintPrefix = $"1/2 LFL = ";
                            break;
                        case 2:
                            footprintPrefix = $"LFL = ";
                            break;
                        case 3:
                            footprintPrefix = $"UFL = ";
                            break;
                    }

                    var footprintUnitStirng = UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA);
                    // Series_Colors must have an entry for every contour index.
                    Legend_Data.Add(new LegendData { Title = $"{footprintPrefix}{ppm[i]:0.00} PPM; Footprint = {footprint[i]:0.####} {footprintUnitStirng}", Brush = ChartConstants.Series_Colors[i] });
                }

                var title_Toxic = $"Flammable Contours Footprint to User Specified Concentration Limits";
                var modelName = Constants.Model_Name_Dict[model];

                var LineChart = new BaseChartLongLegend(title_Toxic, modelName, Title_Left, Title_Bottom, Legend_Data);
                for (int i = 0; i < ppmLength; i++) {
                    // dw[i] and cw[i] are passed directly, each already mirrored and converted.
                    LineChart.AddPolygonData(dw[i], cw[i], true, true);
                }

                chart = LineChart.GetChart();

            } catch (Exception ex) {
                Helpers.Global.LogError(scName, model, Chart_Name, ex);
                chart = null;
            }

            return chart;
        }
        #endregion

        #region Flammable Contours Vertical Chart
        /// <summary>
        /// Builds the flammable contours vertical profile chart.
        /// </summary>
        public static Section GetFlammableContoursVertChart(string scName, string model)
        {
            Section chart = null;
            string Chart_Name = @"Flammable Contours Vertical Chart";
            try {
                string extension = string.Empty;//ext
                DBManager db = SuperHelper.Db;
                // scenario has no trailing dot here, so every key below starts with ".o".
                string scenario = $"{scName}.scenario.{model}";
                List<LegendData> Legend_Data = new List<LegendData>();

                List<double> ppm = new List<double>();
                // Uses the same .lfl preference and plain-output fallback as the flammable
                // footprint chart.
                ppm = db.GetList(scenario + ".o.lfl.dw(x).PPM");
                if (ppm != null) {
                    extension = ".lfl";
                } else ppm = db.GetList(scenario + ".o.dw(x).PPM");

                if (ppm == null) return null;

                string dbName = string.Empty;
                // With extension ".lfl", contour 1's station key becomes
                // "{scenario}.o.lfl.zw.x(x).1".
                string vertdwdnName = $"{scenario}.o{extension}.zw.x(x).";//vertical profile height or dw  portion
                string vertcwupName = $"{scenario}.o{extension}.zw.zup(x).";
                string vertcwdnName = $"{scenario}.o{extension}.zw.zdn(x).";
                var footUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var downUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var Title_Left = $"Downwind Distance ({downUnit})";
                var Title_Bottom = $"Elevation ({footUnit})";


                var Title_Toxic = $"Flammable Contours Vertical Profiles";
                var modelName = Constants.Model_Name_Dict[model];

                var LineChart = new BaseChartLongLegend(Title_Toxic, modelName, Title_Left, Title_Bottom, Legend_Data);

                List<double>[] dw = new List<double>[ppm.Count()];
                List<double>[] dwdn = new List<double>[ppm.Count()];//unadjusted zup
                List<double>[] cwup = new List<double>[ppm.Count()];//height
                List<double>[] cwdnArray = new List<double>[ppm.Count()];//unadjusted downwind
                double[] area = new double[ppm.Count()];

                for (int i = 0; i < ppm.Count(); i++) {
                    ChartConstants.GetRedGradientColors(ppm.Count);

                    dbName = vertdwdnName + i.ToString();
                    dw[i] = db.GetList(dbName);
                    cwdnArray[i] = db.GetList(dbName);

                    // Mirrors the x stations so they pair with the upper edge followed by the
                    // reversed lower edge.
                    for (int j = dw[i].Count(); j > 0; j--) {
                        dw[i].Add(dw[i][j - 1]);
                    }

                    dwdn[i] = db.GetList(vertcwupName + i);
                    cwup[i] = db.GetList(vertcwupName + i);
                    var checkCDn = db.GetList(vertcwdnName + i);

                    // index counts down from the last element, so the lower edge is appended in
                    // reverse behind the upper edge.
                    for (int j = 0; j < checkCDn.Count(); j++) {
                        int index = checkCDn.Count() - j - 1;
                        cwup[i].Add(checkCDn[index]);
                    }


                    // Bounded by the mirrored x count, so the combined elevation list must be at
                    // least that long.
                    for (int j = 0; j < dw[i].Count; j++) {
                        dw[i][j] = UnitTool.ToLen(dw[i][j]);
                        cwup[i][j] = UnitTool.ToLen(cwup[i][j]);
                    }


                    // Integrates the raw upper edge over the raw stations; the result is doubled
                    // without Abs and then converted to area units.
                    double downwind = Tools.MathHelper.traprule(cwdnArray[i], dwdn[i], cwdnArray[i][0], cwdnArray[i][cwdnArray[i].Count - 1]);
                    downwind *= 2;//mirror
                    downwind = UnitTool.ToArea(downwind);
                    area[i] = downwind;

                }

                string footprintPrefix = string.Empty;
                // Computes the same index-to-label mapping as the footprint chart, while the
                // legend text below is built from ppm[i] and area[i] alone.
                for (int i = 0; i < ppm.Count(); i++) {
                    switch (i) {
                        case 0:

                            footprintPrefix = $"1/4 LFL = ";
                            break;
                        case 1:

                            footprintPrefix = $"1/2 LFL = ";
                            break;
                        case 2:

                            footprintPrefix = $"LFL = ";
                            break;
                        case 3:

                            footprintPrefix = $"UFL = ";
                            break;
                    }


                    var footprintUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA);
                    // Appends a literal "2" directly after the area unit display text.
                    Legend_Data.Add(new LegendData { Title = $"{ppm[i]:0.00} PPM; Footprint = {area[i]:0.####} {footprintUnit}2", Brush = ChartConstants.Series_Colors[i] });
                }

                // Outlines are added after all legend entries, in the same index order.
                for (int i = 0; i < ppm.Count(); i++) {
                    LineChart.AddPolygonData(dw[i], cwup[i], true, true);
                }

                chart = LineChart.GetChart();

            } catch (Exception ex) {
                Helpers.Global.LogError(scName, model, Chart_Name, ex);
                chart = null;
            }

            return chart;
        }
        #endregion
    }
}

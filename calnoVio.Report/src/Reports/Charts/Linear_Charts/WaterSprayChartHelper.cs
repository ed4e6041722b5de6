/*
 * Builds report chart sections for a water spray scenario from values stored in the shared
 * database, under keys made from the scenario name and, for the first three charts, the model.
 * Each public method reads its lists and converts them in place to the user's current display
 * units. It then adds them as line or filled polygon series to a BaseChartLongLegend and returns
 * that chart's Section. The first three charts pair series read under plain keys with series read
 * under "wo." keys; the nozzle charts read the spraynoz profile indexed by height and can flip it
 * for a nozzle pointing down. The methods keep no state of their own between calls, need no call
 * order, and on any exception log it and return null.
 */
#region using directives
using calnoVio.DBObj;
using calnoVio.Report.Common;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.Report.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Media;
using calnoVio.ioUnit;
#endregion

namespace calnoVio.Report.Reports.Charts.Linear_Charts {
    /// <summary>
    /// Holds only static methods, and each call rereads the database and current unit settings, so
    /// a chart reflects whatever they hold at call time.
    /// </summary>
    internal class WaterSprayChartHelper {


        #region Footprint water to chem chart

        /// <summary>
        /// Draws the area the cloud covers as a closed outline. Each half-width is plotted against
        /// downwind distance, mirrored below the axis, and the enclosed area is reported in the
        /// legend.
        /// </summary>
        public static Section GetFootprintWaterToChemChart(string scName, string model) {

            Section output = null;

            string nonSplash = "";
            try {
               
                DBManager db = ScObj.SuperHelper.Db;

                // For scName "A" and model "m" the prefix is "A.scenario.m.", so the ratio below
                // is read from "A.scenario.m.o.mr".
                string scenarioName = $"{scName}.scenario.{model}.";

                var xUnits = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var yUnits = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

                string xAxisName = $"Downwind Distance. {xUnits}";
                string yAxisName = $"Maximum Crosswind Distance. {yUnits}";

                // A missing ratio stays NaN and prints as the culture's NaN symbol in the title
                // rather than failing.
                double cc = db.GetVal($"{scenarioName}o.mr", defaultVal: double.NaN);

                string chartTitle = $"FOOTPRINT. WATER TO CHEMICAL MASS RATIO OF {cc:0.00}";

                //Model name
                string modelName = Constants.Model_Name_Dict[model];

                var footprint = db.GetList($"{scenarioName}o.cw(x)");

                var distance = db.GetList($"{scenarioName}o.dw(x)");

                var footprintWS = db.GetList($"{scenarioName}o.wo.cw(x)");

                var distanceWS = db.GetList($"{scenarioName}o.wo.dw(x)");

                // Only used as text in the legend, so a missing value shows up as NaN there.
                var clim = db.GetVal(scenarioName + "i.clim", double.NaN);

                // The point count comes from the ppm list, not from the four lists used here, so
                // each of them must hold at least this many entries or indexing throws and the
                // catch returns null. With zero points, distance[numElements - 1] below indexes -1
                // and also ends in null.
                int numElements = db.GetList($"{scenarioName}o.ppm(x)").Count;
                // Twice the point count, because each outline is the forward half followed by the
                // mirrored half.
                var crossWindWithWS = new double[(numElements * 2)];
                var downWindWithWS = new double[(numElements * 2)];

                var crossWindWithoutWS = new double[(numElements * 2)];
                var downWindWithoutWS = new double[(numElements * 2)];


                // Conversion happens in place before mirroring and integration, so both the
                // plotted outline and the computed area use display units.
                for (int i = 0; i < numElements; i++) {
                    distance[i] = ScObj.UnitTool.ToLen(distance[i]);
                    footprint[i] = ScObj.UnitTool.ToLen(footprint[i]);
                    distanceWS[i] = ScObj.UnitTool.ToLen(distanceWS[i]);
                    footprintWS[i] = ScObj.UnitTool.ToLen(footprintWS[i]);
                }

                // With 3 points, x becomes [d0, d1, d2, d2, d1, d0] and y becomes [f0, f1, f2,
                // -f2, -f1, -f0]. The outline runs out along the upper side and back along the
                // lower side, which closePath then joins.
                for (int i = 0; i < numElements; i++) {
                    crossWindWithWS[i] = distance[i];
                    downWindWithWS[i] = footprint[i];

                    crossWindWithWS[i + numElements] = distance[numElements - i - 1];
                    downWindWithWS[i + numElements] = -footprint[numElements - i - 1];

                    crossWindWithoutWS[i] = distanceWS[i];
                    downWindWithoutWS[i] = footprintWS[i];

                    crossWindWithoutWS[i + numElements] = distanceWS[numElements - i - 1];
                    downWindWithoutWS[i + numElements] = -footprintWS[numElements - i - 1];
                }

                // Integrates half-width over distance from the first to the last distance. Since
                // inputs are already converted, the result is in squared display length, labelled
                // in the legend as the length unit followed by 2.
                var combinedDataWithWS = MathHelper.traprule(distance, footprint, distance[0], distance[numElements - 1]);
                combinedDataWithWS *= 2;     // account for otherside mirror direction

                var combinedDataWithoutWS = MathHelper.traprule(distanceWS, footprintWS, distanceWS[0], distanceWS[numElements - 1]);
                combinedDataWithoutWS *= 2; // account for otherside mirror direction

                var legendData = new List<LegendData>();
                // Only an exact zero hides the entry; a NaN area compares unequal to zero and is
                // still listed.
                if (combinedDataWithWS != 0) {
                    legendData.Add(new LegendData() {
                        Title = $"FOOTPRINT TO {clim} PPM = {combinedDataWithWS:0.00}{xUnits} 2 [WITH SPRAY]"
                    });
                }

                if (combinedDataWithoutWS != 0) {
                    legendData.Add(new LegendData() {
                        Title = $"FOOTPRINT TO {clim} PPM = {combinedDataWithoutWS:0.00}{xUnits} 2 [WITHOUT SPRAY]"
                    });
                }

                var chart = new BaseChartLongLegend(chartTitle, modelName, xAxisName, yAxisName, legendData);
                chart.AddPolygonData(crossWindWithWS.ToList(), downWindWithWS.ToList(), fillPolygon: true, closePath: true);
                chart.AddPolygonData(crossWindWithoutWS.ToList(), downWindWithoutWS.ToList(), fillPolygon: true, closePath: true);
                output = chart.GetChart();

            }
            catch (Exception e) {
                // Every method passes an empty third argument here, and the chart result becomes
                // null so the caller gets nothing to insert.
                Helpers.Global.LogError(scName, model, nonSplash, e);
                output = null;
            }

            return output;
        }
        #endregion
        #region Concentration Chart    
        /// <summary>
        /// Plots concentration in ppm against downwind distance, once from the plain keys and once
        /// from the "wo." keys.
        /// </summary>
        public static Section GetConcentrationChart(string scName, string model) {

            Section output = null;

            string nonSplash = "";
            try {
                DBManager db=ScObj.SuperHelper.Db;
                string scenarioName = $"{scName}.scenario.{model}.";

                var xUnits = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

                string xAxisName = $"Downwind Distance. {xUnits}";
                string yAxisName = $"Concentration. PPM";
                

                double cc = db.GetVal($"{scenarioName}o.mr", defaultVal: double.NaN);

                string chartTitle = $"CONCENTRATION PROFILE; WATER TO CHEMICAL MASS RATIO OF {cc:0.00}";

                //Model name
                string modelName = Constants.Model_Name_Dict[model];

                var concentration = db.GetList($"{scenarioName}o.ppm(x)");

                var distance = db.GetList($"{scenarioName}o.dw(x)");

                var concentrationWS = db.GetList($"{scenarioName}o.wo.ppm(x)");

                var distanceWS = db.GetList($"{scenarioName}o.wo.dw(x)");

                var legendData = new List<LegendData>();
                // Each legend entry is added only when its series was found, and the two entries
                // are added in the same order as the lines below.
                if (concentration != null) {
                    legendData.Add(new LegendData() {
                        Title = $"With spray"
                    });
                }

                if (distanceWS != null) {
                    legendData.Add(new LegendData() {
                        Title = $"Without spray"
                    });
                }

                var chart = new BaseChartLongLegend(chartTitle, modelName, xAxisName, yAxisName, legendData);

                if (concentration != null) {
                    // The loop runs over distance.Count while guarded by the concentration check,
                    // so both lists must be present and concentration needs at least as many
                    // entries as distance. Concentration keeps its stored ppm values; only
                    // distances are converted.
                    for (int n = 0; n < distance.Count; n++) {
                        concentration[n] = concentration[n];
                        distance[n] = ScObj.UnitTool.ToLen(distance[n]);
                    }
                }

                if (distanceWS != null) {
                    for (int n = 0; n < distanceWS.Count; n++) {
                        concentrationWS[n] = concentrationWS[n];
                        distanceWS[n] = ScObj.UnitTool.ToLen(distanceWS[n]);
                    }
                }

                // Both series are passed even when one was not found; the null checks above only
                // skip conversion and legend text.
                chart.AddLineData(distance, concentration);
                chart.AddLineData(distanceWS, concentrationWS);
                output = chart.GetChart();

            }
            catch (Exception e) {
                Helpers.Global.LogError(scName, model, nonSplash, e);
                output = null;
            }

            return output;
        }
        #endregion
        #region Footprint Chart
        /// <summary>
        /// Same structure as the concentration chart, but plots footprint area against downwind
        /// distance, with area converted to the current area unit.
        /// </summary>
        public static Section GetFootprintChart(string scName, string model) {

            Section output = null;

            string nonSplash = "";
            try {
               
                DBManager db = ScObj.SuperHelper.Db;

                string scenarioName = $"{scName}.scenario.{model}.";

                var xUnits = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var yUnits = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA);

                string xAxisName = $"Downwind Distance. {xUnits}";
                string yAxisName = $"Footprint. {yUnits}";

                double cc = db.GetVal($"{scenarioName}o.mr", defaultVal: double.NaN);

                string chartTitle = $"FOOTPRINT PROFILE. WATER TO CHEMICAL MASS RATIO OF {cc:0.00}";

                //Model name
                string modelName = Constants.Model_Name_Dict[model];

                // These are the area lists paired with the same distance lists used by the other
                // two plume charts.
                var area = db.GetList($"{scenarioName}o.area(x)");

                var distance = db.GetList($"{scenarioName}o.dw(x)");

                var areaWS = db.GetList($"{scenarioName}o.wo.area(x)");

                var distanceWS = db.GetList($"{scenarioName}o.wo.dw(x)");

                var legendData = new List<LegendData>();
                if (area != null) {
                    legendData.Add(new LegendData() {
                        Title = $"With spray"
                    });
                }

                if (distanceWS != null) {
                    legendData.Add(new LegendData() {
                        Title = $"Without spray"
                    });
                }

                var chart = new BaseChartLongLegend(chartTitle, modelName, xAxisName, yAxisName, legendData);
                // Converts area and distance in place, one index at a time. The area list needs at
                // least as many entries as its distance list, because distance.Count bounds the
                // loop.
                if (area != null) {
                    for (int n = 0; n < distance.Count; n++) {
                        area[n] = ScObj.UnitTool.ToArea(area[n]);
                        distance[n] = ScObj.UnitTool.ToLen(distance[n]);
                    }
                }
                if (distanceWS != null) {
                    for (int n = 0; n < distanceWS.Count; n++) {
                        areaWS[n] = ScObj.UnitTool.ToArea(areaWS[n]);
                        distanceWS[n] = ScObj.UnitTool.ToLen(distanceWS[n]);
                    }
                }
                // Lines are added in the order of the legend entries above.
                chart.AddLineData(distance, area);
                chart.AddLineData(distanceWS, areaWS);
                output = chart.GetChart();

            }
            catch (Exception e) {
                Helpers.Global.LogError(scName, model, nonSplash, e);
                output = null;
            }

            return output;
        }
        #endregion
        #region ResideTime Chart
        /// <summary>
        /// Plots droplet residence time against spray elevation from the nozzle profile; up chooses
        /// whether elevations are paired in stored or reversed order.
        /// </summary>
        public static Section GetWaterDropletResideTimeChart(string scName, string model, bool up = true) {

            Section output = null;
            string nonSplash = "";

            try {
                DBManager db = ScObj.SuperHelper.Db;
                

                //Chart Name
                var xUnits = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);
                var yUnits = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

                string xAxisName = $"Water droplet residence time. {xUnits}";
                string yAxisName = $"Spray elevation. {yUnits}";
                string chartTitle = "Water Droplet Residence Time";

                //Model name
                string modelName = Constants.Model_Name_Dict[model];

                // These keys depend only on the scenario name; model is used just for the caption
                // and error logging.
                var zVals = db.GetList($"{scName}.scenario.spraynoz.o.f(z).z");

                var tdVals = db.GetList($"{scName}.scenario.spraynoz.o.f(z).td");

                // Read a second time only to get a list of the right length, whose entries the
                // loop below overwrites.
                var zValsDown = db.GetList($"{scName}.scenario.spraynoz.o.f(z).z");
                int length = zVals.Count;
                // Each elevation is converted first and then written to the mirrored slot. For
                // stored heights [a, b, c], zValsDown ends as [c', b', a'] in display units.
                // tdVals must have at least as many entries as zVals.
                for (int n = 0; n < length; n++) {
                    zVals[n] = ScObj.UnitTool.ToLen(zVals[n]);
                    zValsDown[length - n - 1] = zVals[n];
                    tdVals[n] = ScObj.UnitTool.ToTime(tdVals[n]);

                }
                var legendData = new List<LegendData>();
                legendData.Add(new LegendData() { Title = $"Spray elevation. {yUnits}" });

                var chart = new BaseChartLongLegend(chartTitle, modelName, xAxisName, yAxisName, legendData);
                // Residence times stay in stored order either way, so the down variant pairs the
                // first time with the last stored elevation.
                if (up)
                    chart.AddLineData(tdVals, zVals);
                else
                    chart.AddLineData(tdVals, zValsDown);

                output = chart.GetChart();
            }
            catch (Exception e) {
                Helpers.Global.LogError(scName, model, nonSplash, e);
                output = null;
            }

            return output;
        }
        #endregion
        #region Chart for vairEntranin with droplet elevation
        /// <summary>
        /// Same layout as the residence time chart, but with air entrainment rate on the x axis.
        /// </summary>
        public static Section GetWaterSprayAirEntrainmentChart(string Name, string model, bool up = true) {
            Section output = null;
            string nonSplash = "";

            try {
                DBManager db = ScObj.SuperHelper.Db;
                

                //Chart Name
                string chartTitle = $"Air Entrainment Rate Profile";
                // The rate unit label is put together from the current volume and time units, for
                // example volume then "/" then time.
                var xUnits = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.VOLUME) + "/" + ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);
                var yUnits = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);


                string xAxisName = $"Air entrainment rate. {xUnits}";
                string yAxisName = $"Spray elevation. {yUnits}";

                //Model name
                string modelName = Constants.Model_Name_Dict[model];

                var zVals = db.GetList($"{Name}.scenario.spraynoz.o.f(z).z");

                var vaVals = db.GetList($"{Name}.scenario.spraynoz.o.f(z).va");

                var zValsDown = db.GetList($"{Name}.scenario.spraynoz.o.f(z).z");
                int length = zVals.Count;
                // Converts elevations and rates in place while filling zValsDown with the
                // converted elevations in reverse order. vaVals must be at least as long as zVals.
                for (int n = 0; n < length; n++) {
                    zVals[n] = ScObj.UnitTool.ToLen(zVals[n]);
                    zValsDown[length - n - 1] = zVals[n];
                    vaVals[n] = ScObj.UnitTool.ToVolPerTime(vaVals[n]);
                }

                var legendData = new List<LegendData>();
                legendData.Add(new LegendData() { Title = $"Spray elevation. {yUnits}" });

                var chart = new BaseChartLongLegend(chartTitle, modelName, xAxisName, yAxisName, legendData);
                if (!up)
                    chart.AddLineData(vaVals, zValsDown);
                else
                    chart.AddLineData(vaVals, zVals);

                output = chart.GetChart();
            }
            catch (Exception e) {
                Helpers.Global.LogError(Name, model, nonSplash, e);
                output = null;
            }

            return output;
        }
        #endregion
        #region Chart for airVelocity and DropletVelocity
        /// <summary>
        /// Plots air and droplet velocity against spray elevation as two lines sharing one height
        /// axis, flipped in the same way as the other nozzle charts.
        /// </summary>
        public static Section GetWaterSprayDropletAndAirVelocityChart(string Name, string model, bool up = true) {
            Section output = null;
            string nonSplash = "";

            try {
                DBManager db = ScObj.SuperHelper.Db;

                //Chart Name
                string chartTitle = $"Droplet and Air Velocities";
                var xUnits = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.VELOCITY);
                var yUnits = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

                string xAxisName = $"Velocity. {xUnits}";
                string yAxisName = $"Spray elevation. {yUnits}";

                var zVals = db.GetList($"{Name}.scenario.spraynoz.o.f(z).z");

                var uaVals = db.GetList($"{Name}.scenario.spraynoz.o.f(z).ua");

                var udVals = db.GetList($"{Name}.scenario.spraynoz.o.f(z).ud");

                var zValsDown = db.GetList($"{Name}.scenario.spraynoz.o.f(z).z");
                string modelName = Constants.Model_Name_Dict[model];

                // Both velocity lists are indexed up to the elevation count, so each must have at
                // least that many entries.
                int length = zVals.Count;
                for (int n = 0; n < length; n++) {
                    zVals[n] = ScObj.UnitTool.ToLen(zVals[n]);
                    zValsDown[length - n - 1] = zVals[n];
                    uaVals[n] = ScObj.UnitTool.ToVelocity(uaVals[n]);
                    udVals[n] = ScObj.UnitTool.ToVelocity(udVals[n]);
                }

                var chartVals = new List<List<double>>();
                var chartDownVals = new List<List<double>>();

                chartVals.Add(uaVals);
                chartVals.Add(udVals);

                var legendData = new List<LegendData>();
                legendData.Add(new LegendData() { Title = $"Air" });
                legendData.Add(new LegendData() { Title = $"Droplet" });

                var chart = new BaseChartLongLegend(chartTitle, modelName, xAxisName, $"Spray elevation. {yUnits}", legendData);

                // Air is added before droplet to match the order of the legend entries.
                if (!up) {
                    chart.AddLineData(uaVals, zValsDown);
                    chart.AddLineData(udVals, zValsDown);
                }
                else {
                    chart.AddLineData(uaVals, zVals);
                    chart.AddLineData(udVals, zVals);
                }

                output = chart.GetChart();
            }
            catch (Exception e) {
                Helpers.Global.LogError(Name, model, nonSplash, e);
                output = null;
            }

            return output;
        }
        #endregion
        #region Chart for sprayNozzle
        /// <summary>
        /// Draws the nozzle's spray cone as a filled outline of radius against elevation, mirrored
        /// about zero radius, with its two edges drawn again as lines.
        /// </summary>
        public static Section GetWaterSpraySprayNozzleChart(string Name, string model, bool up = true) {
            Section output = null;
            string nonSplash = "";

            try {
                DBManager db = ScObj.SuperHelper.Db;

                //Caption
                string modelName = Constants.Model_Name_Dict[model];


                // The outer loop runs once with this value. The line loop further down uses
                // legendData[i + 1], so chartData may hold at most two lists, which is what one
                // pass adds.
                int numberOfRadius = 1;

                var xUnits = ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

                string chartTitle;
                if (up) {
                    chartTitle = $"Spray Nozzle Profile";
                }
                else {
                    chartTitle = $"Spray Nozzle Profile (pointing down)";
                }

                // The first brush matches the polygon fill, and the next two colour the two edge
                // lines in the order they are added.
                var legendData = new List<LegendData>();
                legendData.Add(new LegendData() {
                    Title = $"Spray elevation. {xUnits}",
                    Brush = Brushes.LightBlue
                });

                legendData.Add(new LegendData() {
                    Title = $"Spray elevation. {xUnits}",
                    Brush = Brushes.Green
                });

                legendData.Add(new LegendData() {
                    Title = $"Spray elevation. {xUnits}",
                    Brush = Brushes.Blue
                });

                //Chart Name
                var chart = new BaseChartLongLegend(chartTitle, modelName, $"Spray radius. {xUnits}", $"Spray elevation. {xUnits}", legendData);

                double[][] sprayRadiusWithWS = new double[numberOfRadius][];
                double[][] sprayHeightWithWS = new double[numberOfRadius][];




                var chartData = new List<List<double>>();
                var chartDataHeights = new List<List<double>>();

                // chartData and chartDataHeights are declared outside this loop and keep growing
                // on each pass.
                for (int n = 0; n < numberOfRadius; n++) {
                    var zVals = db.GetList($"{Name}.scenario.spraynoz.o.f(z).z");
                    var zValsDown = db.GetList($"{Name}.scenario.spraynoz.o.f(z).z");

                    var radiusVals = db.GetList($"{Name}.scenario.spraynoz.o.f(z).r");
                    var radiusValsDown = db.GetList($"{Name}.scenario.spraynoz.o.f(z).r");


                    int len = zValsDown.Count;
                    int combLength = len * 2;
                    for (int n1 = 0; n1 < len; n1++) {
                        zVals[n1] = ScObj.UnitTool.ToLen(zVals[n1]);
                        zValsDown[n1] = ScObj.UnitTool.ToLen(zValsDown[n1]);
                        radiusVals[n1] = ScObj.UnitTool.ToLen(radiusVals[n1]);
                        radiusValsDown[n1] = ScObj.UnitTool.ToLen(radiusValsDown[n1]);
                    }

                    // Rebuilds zValsDown as the already converted heights in reverse. For [z0, z1,
                    // z2] it becomes [z2, z1, z0].
                    for (int n1 = 0; n1 < len; n1++) {
                        zValsDown[n1] = zVals[len - n1 - 1];
                    }

                    // Each outline holds the outward edge followed by the mirrored return edge, so
                    // it needs twice the point count.
                    sprayRadiusWithWS[n] = new double[combLength];
                    sprayHeightWithWS[n] = new double[combLength];

                    // When pointing down, both halves take heights from the reversed list. When
                    // pointing up, they take them from zVals in stored order. The radius pattern
                    // is the same either way.
                    if (!up) {
                        // With heights [z0, z1, z2] and radii [r0, r1, r2], y is [z2, z1, z0, z0,
                        // z1, z2] and x is [r0, r1, r2, -r2, -r1, -r0]. The cone is drawn upside
                        // down.
                        for (int i1 = 0; i1 < len; i1++) {
                            sprayHeightWithWS[n][i1] = zValsDown[i1];
                            sprayRadiusWithWS[n][i1] = radiusValsDown[i1];

                            sprayHeightWithWS[n][i1 + len] = zValsDown[len - i1 - 1];
                            sprayRadiusWithWS[n][i1 + len] = -radiusVals[len - i1 - 1];
                        }

                        chartData.Add(radiusVals);
                        chartData.Add(radiusValsDown);

                        chartDataHeights.Add(zValsDown);//this list is only to feed chart function
                        chartDataHeights.Add(zValsDown);//this list is only to feed chart function

                    }
                    else {
                        // With the same inputs, y is [z0, z1, z2, z2, z1, z0] and x is [r0, r1,
                        // r2, -r2, -r1, -r0].
                        for (int i1 = 0; i1 < len; i1++) {
                            sprayHeightWithWS[n][i1] = zVals[i1];
                            sprayRadiusWithWS[n][i1] = radiusValsDown[i1];

                            sprayHeightWithWS[n][i1 + len] = zVals[len - i1 - 1];
                            sprayRadiusWithWS[n][i1 + len] = -radiusVals[len - i1 - 1];
                        }

                        chartData.Add(radiusVals);
                        chartData.Add(radiusValsDown);

                        chartDataHeights.Add(zVals);//this list is only to feed chart function
                        chartDataHeights.Add(zVals);//this list is only to feed chart function

                    }

                    // radiusVals is already in chartData by reference, so negating it here makes
                    // the first line the left edge. This must come after the outline loop, which
                    // negates radiusVals itself; negating earlier would put both halves on the
                    // positive side.
                    for (int i1 = 0; i1 < len; i1++) {
                        radiusVals[i1] = -radiusVals[i1];
                    }
                    // The fill is added before the lines so they are drawn as edges over it.
                    chart.AddPolygonData(sprayRadiusWithWS[n].ToList(), sprayHeightWithWS[n].ToList(), fillColor: Brushes.LightBlue, fillPolygon: true, closePath: true);

                    //Add Line chart data

                    for (int i = 0; i < chartData.Count; i++) {
                        // Pairs each radius list with its height list. With one pass this draws
                        // the negated left edge in green and the right edge in blue.
                        chart.AddLineData(chartData[i], chartDataHeights[i], brush: legendData[i + 1].Brush);
                    }

                }

                output = chart.GetChart();
            }
            catch (Exception e) {
                Helpers.Global.LogError(Name, model, nonSplash, e);
                output = null;
            }

            return output;
        }
        #endregion
    }
}

/*
 * Builds report chart sections for a pool fire footprint: concentric rings at stored hazard
 * distances, each labelled in a legend, with the pool outline added last in dark red. The two flux
 * methods and the fatality method each read results from SuperHelper.Db, convert lengths with
 * UnitTool.ToLen, create a BaseChartLongLegend with a legend list they fill afterwards, add one
 * circle per ring and then a rectangle or circle for the pool, and return the Section from
 * GetChart. Ring labels are paired with distances by index, so the value lists must share an order
 * and be long enough. The flux methods pass their values through ConvertList, which turns stored
 * kW figures into DivQuantity power-per-area values. Each method catches any exception, logs it
 * and returns null instead of throwing.
 */
using calnoVio.DBObj;
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Media;

namespace calnoVio.Report.Reports.Charts.Area_Charts
{
    /// <summary>
    /// Holds only static methods with no shared fields, so every call reads the database afresh
    /// through SuperHelper.Db.
    /// </summary>
    class PoolDiameterChartHelper
    {
        /// <summary>
        /// Draws the immediate-ignition flux footprint: rings at the first half of o.Xhaz, labelled
        /// by the hcfp o.Flux(X) values, plus the pool outline.
        /// </summary>
        public static Section GetFootprintFluxFlameChart(string name, string model, Piping piping)
        {
            DBManager db = SuperHelper.Db;
            // Every model-specific key hangs off this prefix, e.g. name "S1" and model "hcfp" give
            // "S1.scenario.hcfp.o.Th".
            string entryBase = $"{name}.scenario.{model}.";

            // Stays null unless every step succeeds, and the catch resets it to null as well.
            Section section = null;
            string currentMethod = "Footprint Flux Flame Chart";
           
            try
            {
                // The tilt is read as an integer, so the rounding below leaves it unchanged, e.g.
                // 12 stays 12 and 13 stays 13.
                double tilt = db.GetInt(entryBase + "o.Th", 0);
                List<double> imageDistanceX = new List<double>();

                // If the stored list is null, foreach throws and the catch returns a null chart;
                // each value is converted from its stored length to the current length unit.
                foreach (var i in db.GetList(entryBase + "o.Xhaz"))
                {
                    double xPoint = UnitTool.ToLen(i);
                    imageDistanceX.Add(xPoint);
                }

                // Rect defaults to false, so a scenario without that entry gets the round pool.
                bool isSquarePool = db.GetBool($"{entryBase}o.Rect", false);
                // Width and length are converted like the distances, so the pool and the rings
                // share one length unit on the chart.
                double squarePoolWidth = UnitTool.ToLen(db.GetVal($"{entryBase}o.RectW", double.NaN));
                double squarePoolLength = UnitTool.ToLen(db.GetVal($"{entryBase}o.RectL", double.NaN));
                double roundPoolDia = UnitTool.ToLen(db.GetVal($"{entryBase}o.Dmax", double.NaN));
                var lengthUnits = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xTitle = String.Format("Downwind Distance. {0}", lengthUnits);
                string yTitle = String.Format("Crosswind Distance. {0}", lengthUnits);
                // The title uses the hcfp display name whatever model was passed, so
                // Model_Name_Dict must hold that key or the chart comes back null.
                string chartTitle = String.Format("{0} - Footprint Flux Flame",
                    calnoVio.Report.Common.Constants.Model_Name_Dict["hcfp"]);
                string subTitle = String.Format("Footprint Flux Flame Tilt = {0} Degrees From Vertical (Immediate)", Math.Round(tilt));
                // Without piping, the tilt subtitle is replaced by the chart title.
                if(piping == null)
                {
                    subTitle = chartTitle;
                }
                // The list is filled after the chart is created: ring entries first, in ring
                // order, then the pool entry.
                List<LegendData> legendDatas = new List<LegendData>();
                BaseChartLongLegend chart = new BaseChartLongLegend(subTitle, chartTitle, xTitle, yTitle, legendDatas);
                // Only the first half of the hazard distances is drawn, e.g. 6 values give 3
                // rings. The flux list must have at least that many entries, otherwise indexing
                // throws and the method returns null.
                var minRaduisSize             = imageDistanceX.Count / 2;
                // Flux is always read from the hcfp results, while distances, tilt and pool size
                // come from the passed model's prefix; when model is not hcfp these are two
                // different entry sets.
                var flux                   = $"{name}.scenario.hcfp.o.Flux(X)";
                // If ConvertList fails it returns null and list2[i] then throws inside this try; a
                // null stored list gives an empty list, which throws as soon as one ring is
                // needed.
                List<DivQuantity> list2      = ConvertList(db.GetList(flux));
                // One gradient brush is requested per ring, and since i is below minRaduisSize, i
                // % minRaduisSize equals i, e.g. 3 rings take brushes 0, 1 and 2; with zero rings
                // the loop and its modulo never run.
                var minRadiusBrushes         = ChartConstants.GetRedGradientColors(minRaduisSize);
                for (int i = 0; i < minRaduisSize; i++)
                {
                    var brush = minRadiusBrushes[i % minRaduisSize];
                    // The 0.0## format keeps one to three decimals, e.g. 5 shows as "5.0" and
                    // 12.34567 as "12.346", followed by the current power and area unit names
                    // joined by a slash.
                    string temp = $"{list2[i].Val:0.0##} {UnitTool.GetCurrentUnitDisplay(UnitConverter.POWER)}/{UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA)}";
                    // The i-th flux label goes with the i-th distance, so both lists must be in
                    // the same order.
                    legendDatas.Add(new LegendData{ Title = temp, Brush = brush });
                    var diameter = imageDistanceX[i];
                    // Each distance is passed as the ring size in the current length unit.
                    chart.AddCircleData(diameter, brush);
                }
                var redBrush        = new SolidColorBrush();
                redBrush.Color      = Colors.DarkRed;
                AbstractChartData d3 = null;
                // The pool is drawn centred on the origin as either a rectangle or a circle of
                // radius Dmax/2. When the needed stored values are absent, these are NaN.
                if (isSquarePool)
                {
                    d3 = new RectChartData(chart.canvasChart,redBrush, squarePoolWidth , squarePoolLength);
                } else
                {
                    d3 = new CircleChartData(chart.canvasChart, redBrush, roundPoolDia/2);
                }
                legendDatas.Add(new LegendData { Title = "ACTUAL POOL", Brush = redBrush });
                chart.AddData(d3);
                section = chart.GetChart();
            }
            catch (Exception e)
            {
                // Errors are logged and null is returned, so the report leaves this chart out.
                Helpers.Global.LogError(name, model, currentMethod, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Titles end in "(Delayed)", and when piping is null the subtitle again becomes the chart
        /// title.
        /// </summary>
        public static Section GetFootprintDelayedFluxFlameChart(string name, string model, Piping piping)
        {
            DBManager db = SuperHelper.Db;

            string entryBase = $"{name}.scenario.{model}.";

            string currentMethod = "Footprint Delayed Flux Flame Chart";
            Section section = null;
            try
            {
                // Tilt, pool shape and pool size come from the same keys as the immediate chart;
                // only the distances and the flux list use the o.di entries.
                double tilt = db.GetInt(entryBase + "o.Th", 0);
                List<double> imageDistanceX = new List<double>();

                // This is the same as the immediate chart but reads the delayed-ignition entries
                // ("o.di").
                foreach (var i in db.GetList(entryBase + "o.di.Xhaz"))
                {
                    double xPoint = UnitTool.ToLen(i);
                    imageDistanceX.Add(xPoint);
                }

                bool isSquarePool = db.GetBool($"{entryBase}o.Rect", false);
                double squarePoolWidth = UnitTool.ToLen(db.GetVal($"{entryBase}o.RectW", double.NaN));
                double squarePoolLength = UnitTool.ToLen(db.GetVal($"{entryBase}o.RectL", double.NaN));
                double roundPoolDia = UnitTool.ToLen(db.GetVal($"{entryBase}o.Dmax", double.NaN));
                var lengthUnits = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xTitle = String.Format("Downwind Distance. {0}", lengthUnits);
                string yTitle = String.Format("Crosswind Distance. {0}", lengthUnits);
                string chartTitle = String.Format("{0} - Footprint Flux Flame (Delayed)",
                    calnoVio.Report.Common.Constants.Model_Name_Dict["hcfp"]);
                string subTitle = String.Format("Footprint Flux Flame Tilt = {0} Degrees From Vertical (Delayed)", Math.Round(tilt));
                if (piping == null)
                {
                    subTitle = chartTitle;
                }
                List<LegendData> legendDatas = new List<LegendData>();
                BaseChartLongLegend chart = new BaseChartLongLegend(subTitle, chartTitle, xTitle, yTitle, legendDatas);
                // Half the o.di distances are drawn, e.g. 8 values give 4 rings, and o.di.Flux(X)
                // needs at least that many entries.
                int minRaduisSize             = imageDistanceX.Count / 2;
                // As in the immediate chart, the hcfp prefix is fixed here whatever model was
                // passed.
                string entry                  = $"{name}.scenario.hcfp.o.di.Flux(X)";
                List<DivQuantity> list2         = ConvertList(db.GetList(entry));
                
                var colors = ChartConstants.GetRedGradientColors(minRaduisSize);
                
                var radiusBrushes = colors;
                for (int i = 0; i < minRaduisSize; i++)
                {
                    // The index again equals i, so each ring takes the gradient brush at its own
                    // position.
                    var brush = radiusBrushes[i % minRaduisSize];
                    string temp = $"{list2[i].Val:0.0##} {UnitTool.GetCurrentUnitDisplay(UnitConverter.POWER)}/{UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA)}";
                    legendDatas.Add(new LegendData { Title = temp, Brush = brush });
                    var diameter = imageDistanceX[i];
                    chart.AddCircleData(diameter, brush);
                }
                var redBrush = new SolidColorBrush();
                redBrush.Color = Colors.DarkRed;
                AbstractChartData d3 = null;

                if (isSquarePool)
                {
                    d3 = new RectChartData(chart.canvasChart, redBrush, squarePoolWidth, squarePoolLength);
                }
                else
                {
                    d3 = new CircleChartData(chart.canvasChart, redBrush, roundPoolDia / 2);
                }
                legendDatas.Add(new LegendData { Title = "ACTUAL POOL", Brush = redBrush });
                chart.AddData(d3);
                section = chart.GetChart();
            } catch (Exception e)
            {
                // The log entry carries the delayed chart's method name.
                Helpers.Global.LogError(name, model, currentMethod, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Draws fatality rings at every o.Y1d crosswind distance, labelled by the stored hcfp
        /// fatality fractions, plus the pool outline.
        /// </summary>
        public static Section GetFootprintFatalityFlameChart(string name, string model, Piping piping)
        {
            DBManager db = SuperHelper.Db;
            string entryBase = $"{name}.scenario.{model}.";

            string currentMethod = "Footprint Fatality Flame Chart";
            Section section = null;
            try {
                string legendTitle = "";
                double tilt = db.GetInt(entryBase + "o.Th", 0);
                List<double> cwList = new List<double>();
                // One ring is drawn for each crosswind distance, and the fatality list must be at
                // least as long as that.
                foreach (var i in db.GetList(entryBase + "o.Y1d"))
                {
                    double cw = UnitTool.ToLen(i);
                    cwList.Add(cw);
                }

                bool isSquarePool         = db.GetBool($"{entryBase}o.Rect", false);
                double squarePoolWidth    = UnitTool.ToLen(db.GetVal($"{entryBase}o.RectW", double.NaN));
                double squarePoolLength   = UnitTool.ToLen(db.GetVal($"{entryBase}o.RectL", double.NaN));
                double roundPoolDia       = UnitTool.ToLen(db.GetVal($"{entryBase}o.Dmax", double.NaN));
                var lengthUnits           = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xTitle      = $"Downwind Distance. {lengthUnits}";
                string yTitle      = $"Crosswind Distance. {lengthUnits}";
                string chartTitle         = calnoVio.Report.Common.Constants.Model_Name_Dict["hcfp"];
                // The subtitle always shows the tilt here, e.g. a stored 20 gives "Tilt = 20
                // Degrees", and the chart title is the hcfp display name alone.
                string subTitle           = $"Footprint % Fatality [Unprotected] Flame Tilt = {Math.Round(tilt)} Degrees From Vertical";
                List<LegendData> legendData = new List<LegendData>();
                BaseChartLongLegend chart = new BaseChartLongLegend(subTitle, chartTitle, xTitle, yTitle, legendData);
                string entry                  = $"{name}.scenario.hcfp.o.Fatality";
                // Fatality values are used as stored, without ConvertList; a null list makes
                // list2[i] throw and the method return null.
                List<double> list2        = db.GetList(entry);
                // Unlike the flux charts, all crosswind distances are drawn, so the brush count
                // equals cwList.Count, e.g. 4 distances give 4 rings.
                var cwBrushes           = ChartConstants.GetRedGradientColors(cwList.Count);
                
                for (int i = 0; i < cwList.Count; i++)
                {
                    var brush = cwBrushes[i % cwList.Count];
                    // The fraction is shown as a percent, e.g. 0.01 gives "1 Percent Fatality".
                    legendTitle = $"{list2[i]*100} Percent Fatality";
                    legendData.Add(new LegendData { Title = legendTitle, Brush = brush });
                    var cw = cwList[i];
                    // The ring size is the crosswind distance already in the current length unit.
                    chart.AddCircleData(cw, brush);
                }
                var redBrush = new SolidColorBrush();
                redBrush.Color = Colors.DarkRed;
                AbstractChartData d3 = null;
                
                if (isSquarePool)
                {
                    d3 = new RectChartData(chart.canvasChart, redBrush, squarePoolWidth, squarePoolLength);
                }
                else
                {
                    d3 = new CircleChartData(chart.canvasChart, redBrush, roundPoolDia / 2);
                }
                legendData.Add(new LegendData { Title = "ACTUAL POOL", Brush = redBrush });
                chart.AddData(d3);
                section = chart.GetChart();
            }
            catch (Exception e) {
                Helpers.Global.LogError(name, model, currentMethod, e);
                section = null;
            }
            return section;
        }
       
        /// <summary>
        /// Converts each flux value into a flux-per-area quantity. If any step throws, the result
        /// is null rather than a partial list. A null input gives an empty list.
        /// </summary>
        public static List<DivQuantity> ConvertList(List<double> list3)
        {
            List<DivQuantity> list4 = new List<DivQuantity>();
            try
            {
                // These type ids are handed to each DivQuantity as its power and area kinds.
                int flux      = UnitConverter.POWER;
                int area      = UnitConverter.AREA;
                // The Convert methods of these two unit types do the SI conversions in the loop
                // below.
                UnitType unit = UnitManager.Instance.GetUnitType(flux);
                UnitType unit2 = UnitManager.Instance.GetUnitType(area);
                var num = UnitTool.Power_Type.CurrentUnitIndex;
                var num2 = UnitTool.Area_Type.CurrentUnitIndex;
                var currentUnitIndex = unit.CurrentUnitIndex;
                var currentUnitIndex2 = unit2.CurrentUnitIndex;

                if (list3 != null)
                {
                    foreach (var diameter in list3)
                    {
                        // Each stored value is converted from kW into the power type's SI unit.
                        var valueToSi = unit.Convert(UnitConverter.KWATT, unit.SiIndex, diameter);
                        // The area factor is the same for every element, since it converts 1 and
                        // not the value.
                        var valueFromSi = unit2.Convert(UnitConverter.METERS, unit2.SiIndex, 1);
                        // The value is the SI power divided by the SI size of one METERS area
                        // unit; if that factor is 1, a stored 2.5 becomes 2.5 kW expressed in SI
                        // power.
                        list4.Add(new DivQuantity(flux, area, valueToSi / valueFromSi));
                    }
                }
            } catch (Exception e) {
                // Logged with empty name and model because this method receives no scenario; the
                // null result makes the caller's indexing throw, so the caller's chart is null
                // too.
                Helpers.Global.LogError(string.Empty, string.Empty, "Convert List", e);
                list4 = null;
            }
            return list4;
        }
    }
}

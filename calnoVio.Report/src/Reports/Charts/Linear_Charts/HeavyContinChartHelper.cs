/*
 * Builds report chart sections for a heavy gas dispersion scenario. Each public static method
 * reads a downwind-distance series and one result series from SuperHelper.Db under keys prefixed
 * "{scName}.scenario.{model}.", converts them to the current display units, and hands them to a
 * BaseChart or BaseChartLongLegend whose GetChart call produces the Section. The methods share no
 * fields and may be called in any order. Any exception is logged through Helpers.Global.LogError
 * with the scenario, model and chart name, and the method then returns null. The two footprint
 * methods turn half-width series into closed polygons mirrored about the centerline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Documents;
using calnoVio.ScObj;
using calnoVio.Report.Common;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.Report.Tools;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts.Linear_Charts
{
    /// <summary>
    /// chart for binary heavy gas test
    /// </summary>
    class HeavyContinChartHelper
    {
        /// <summary>
        /// Get the concentration at some distance chart 
        /// </summary>
        public static Section GetConcentrationChart(string scName,string model)
        {
            Section section = null;
            string chartName = "Concentration Chart";
            try {
                var helper = SuperHelper.Db;
                // The prefix joins scenario and model, so scName "S1" and model "M" give
                // "S1.scenario.M.", and the key below becomes "S1.scenario.M.o.conc".
                var prefix = String.Format("{0}.scenario.{1}.", scName, model);
                var xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var xTitle = String.Format("Downwind Distance. {0}", xUnit);
                var yTitle = String.Format("Concentration. PPM");
                var title = String.Format("Concentration. PPM");
                // The model key selects the display name of the data series; a lookup that throws
                // ends in the catch below.
                var dataName = Constants.Model_Name_Dict[model];
                var legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Cloud concentration.(PPM)"});
                var chart = new BaseChart(title, dataName, xTitle, yTitle, legends);

                var concs = helper.GetList(prefix + "o.conc");
                var dws = helper.GetList(prefix + "o.dw");
                // Values are overwritten in place in the lists returned by GetList. The loop runs
                // to dws.Count, so every index of dws must also exist in concs.
                if (concs!=null)
                {
                    for (var i = 0; i < dws.Count; i++)
                    {
                        // Both axes are plotted as base-10 exponents, so 1000 PPM becomes 3 and 10
                        // length units become 1. Distances are converted to the display length
                        // unit before the logarithm is taken. Math.Log10 gives negative infinity
                        // for zero and NaN for a negative value.
                        concs[i] = Math.Log10(concs[i]);
                        dws[i] = Math.Log10(UnitTool.ToLen(dws[i]));
                    }
                }

                chart.AddLineData(dws,concs);
                chart.IsXLog = true;
                chart.IsYLog = true;
                // The limits are exponents that match the log10 data: X from 0 to 3 spans 1 to
                // 1000 in the display length unit, and Y from 3 to 6 spans 1,000 to 1,000,000 PPM.
                chart.MinXLog = 0;
                chart.MaxXLog = 3;
                chart.MinYLog = 3;
                chart.MaxYLog = 6;
                section = chart.GetChart();

            } catch (System.Exception ex) {
                // A failure anywhere in building the chart is logged with this chart's name. The
                // caller then gets null instead of an exception, so callers must handle a missing
                // section.
                Helpers.Global.LogError(scName, model, chartName, ex);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Get the temperature at some distance chart
        /// </summary>
        public static Section GetTempChart(string scName, string model)
        {
            Section section = null;
            string chartName = "Temperature Chart";
            try {
                var helper = SuperHelper.Db;
                var prefix = String.Format("{0}.scenario.{1}.", scName, model);
                var unit = UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP);
                var xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var xTitle = String.Format("Downwind Distance. {0}", xUnit);
                var yTitle = String.Format("Temperature. {0}", unit);
                var title = String.Format("Temperature");
                var dataName = Constants.Model_Name_Dict[model];
                var legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Cloud concentration.(PPM)" });
                var chart = new BaseChart(title, dataName, xTitle, yTitle, legends);
                // Temperatures and distances are plotted on linear axes, unlike the concentration
                // chart.
                var temps= helper.GetList(prefix + "o.temp");
                var dws = helper.GetList(prefix + "o.dw");
                if (temps != null)
                {
                    for (var i = 0; i < dws.Count; i++)
                    {
                        // ToTemp converts each stored temperature to the unit named by
                        // GetCurrentUnitDisplay(TEMP), so the values agree with the axis title
                        // built above.
                        temps[i] = UnitTool.ToTemp(temps[i]);
                        dws[i] = UnitTool.ToLen(dws[i]);
                    }
                }
                chart.AddLineData(dws, temps);
                section = chart.GetChart();

            } catch (System.Exception ex) {
                Helpers.Global.LogError(scName, model, chartName, ex);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Get the density at some distance chart
        /// </summary>
        public static Section GetDensityChart(string scName, string model)
        {
            Section section = null;
            string chartName = "";
            try {
                var helper = SuperHelper.Db;
                var prefix = String.Format("{0}.scenario.{1}.", scName, model);
                var unit = UnitTool.GetCurrentUnitDisplay(UnitConverter.DENMASS);
                var xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var xTitle = String.Format("Downwind Distance. {0}", xUnit);
                var yTitle = String.Format("Density. {0}", unit);
                var title = String.Format("Density");
                var dataName = Constants.Model_Name_Dict[model];
                var legends = new List<LegendData>();
                legends.Add(new LegendData { Title = String.Format("Density. {0}",unit) });
                var chart = new BaseChart(title, dataName, xTitle, yTitle, legends);
                var dens = helper.GetList(prefix + "o.den");
                var dws = helper.GetList(prefix + "o.dw");
                if (dens!= null)
                {
                    for (var i = 0; i < dws.Count; i++)
                    {
                        // Densities are converted with the same DENMASS unit that labels the axis
                        // and the legend, so numbers and labels stay consistent.
                        dens[i] = UnitTool.ToDensityMass(dens[i]);
                        dws[i] = UnitTool.ToLen(dws[i]);
                    }
                }
                chart.AddLineData(dws, dens);
                section = chart.GetChart();
            } catch (System.Exception ex) {
                Helpers.Global.LogError(scName, model, chartName, ex);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Get the vapor moler fraction at some distance chart
        /// </summary>
        public static Section GetMixVaporMoleChart(string scName,string model)
        {
            Section section = null;
            string chartName = "";
            try {
                var helper = SuperHelper.Db;
                var prefix = String.Format("{0}.scenario.{1}.", scName, model);
                var xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var xTitle = String.Format("Downwind Distance. {0}", xUnit);
                var yTitle = String.Format("Vapor Mole Fraction.");
                var title = String.Format("Mixture Vapor Mole Fraction(V/F)");
                var dataName = Constants.Model_Name_Dict[model];
                var legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Fraction of chemical in vapor phase" });
                var chart = new BaseChartLongLegend(title, dataName, xTitle, yTitle, legends);
                // o.cfracv holds the fraction of chemical in the vapor phase at each downwind
                // point.
                var dims = helper.GetList(prefix + "o.cfracv");
                var dws = helper.GetList(prefix + "o.dw");
                if (dims != null)
                {
                    for (var i = 0; i < dws.Count; i++)
                    {
                        // Mole fractions are dimensionless, so only the distances go through a
                        // unit conversion.
                        dims[i] = dims[i];
                        dws[i] = UnitTool.ToLen(dws[i]);
                    }
                }
                chart.AddLineData(dws, dims);
                section = chart.GetChart();

            } catch (System.Exception ex) {
                Helpers.Global.LogError(scName, model, chartName, ex);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Get the mole fraction of air in vapor phase at some distance chart
        /// </summary>
        public static Section GetFactVaporChart(string scName, string model)
        {
            Section section = null;
            string chartName = "";
            BaseChartLongLegend chart = null;
            try {
                //get the data
                var helper = SuperHelper.Db;
                var prefix = String.Format("{0}.scenario.{1}.", scName, model);
                var xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var xTitle = String.Format("Downwind Distance. {0}", xUnit);
                var yTitle = String.Format("Water Vapor Mole Fraction");
                var title = String.Format("Water Fraction Vapor");
                var dataName = Constants.Model_Name_Dict[model];
                var legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Fraction of entrained water in vapor phase" });
                chart = new BaseChartLongLegend(title, dataName, xTitle, yTitle, legends);
                // o.wfracv holds the fraction of entrained water in the vapor phase, paired index
                // by index with the distances in o.dw.
                var dims = helper.GetList(prefix + "o.wfracv");
                var dws = helper.GetList(prefix + "o.dw");
                if (dims != null)
                {
                    for (var i = 0; i < dws.Count; i++)
                    {
                        dims[i] = dims[i];
                        dws[i] = UnitTool.ToLen(dws[i]);
                    }

                }
                chart.AddLineData(dws, dims);
                section= chart.GetChart();

            } catch (System.Exception ex) {
                Helpers.Global.LogError(scName, model, chartName, ex);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Get the footprint to the user specified concentration limit.
        /// Uses the half-widths versus distance downwind to build the contour.
        /// </summary>
        public static Section GetFootprintToUserSpecConcentrationChart(String scName,string model)
        {
            Section section = null;
            string chartName = "";
            try {
                var helper = SuperHelper.Db;
                var prefix = String.Format("{0}.scenario.{1}.", scName, model);
                var legends = new List<LegendData>();
                var xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var yUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var yTitle = String.Format("Downwind Distance. {0}",yUnit);
                var xTitle = String.Format("Maximum Crosswind Distance. {0}", xUnit);
                // Distances, half-widths and times are read together. The count comes from the
                // time series, so o.dw and o.semiw must each hold at least that many entries.
                var dws = helper.GetList(String.Format(prefix + "o.dw"));
                var semives = helper.GetList(String.Format(prefix + "o.semiw"));
                var times = helper.GetList(String.Format(prefix + "o.time"));
                // The concentration limit is only used for the legend text. If it is missing, it
                // defaults to NaN and the legend reads "NaN PPM".
                var Cl = helper.GetVal(String.Format(prefix + "i.Cl"), Double.NaN);
                var count = times.Count;
                // The polygon needs two points per sample: the first half traces the upper edge
                // outward, and the second half traces the lower edge back toward the source.
                var xCoords = new double[count * 2];
                var yCoords = new double[count * 2];
                // Conversion happens before both the polygon and the area are built, so the area
                // comes out in the display length unit squared.
                for (var i = 0; i < count;++i ) {
                    dws[i] = UnitTool.ToLen(dws[i]);
                    semives[i] = UnitTool.ToLen(semives[i]);
                }
                //pay attention to the order of the elements in xCoords and yCoords
                for (var i = 0; i < count; ++i) {
                    xCoords[i] = dws[i];
                    yCoords[i] = semives[i];
                    xCoords[i + count] = dws[count - i - 1];
                    yCoords[i + count] = -semives[count - i - 1];
                }
                //get area
                legends.Add(new LegendData { Title = String.Format("{0:0.00} PPM", Cl) });
                // The half-width is integrated over the full downwind range, which gives the area
                // on one side of the centerline, so it is doubled. For the sample above, a
                // trapezoid sum gives 15+25=40, which is 80 after doubling.
                var area = MathHelper.traprule(dws, semives, dws[0], dws[count - 1]);
                area *= 2;
                // The title appends the length unit followed by " 2" to mark a squared unit.
                var title = String.Format("Footprint to User Specified Concentration Limit = {0:0.0}{1} 2", area,  xUnit);
                var dataName = Constants.Model_Name_Dict[model];
                // The downwind title goes into the slot the other methods use for the x title,
                // because xCoords holds downwind distances here.
                var chart = new BaseChartLongLegend(title, dataName, yTitle, xTitle, legends);
                chart.AddPolygonData(xCoords.ToList(), yCoords.ToList(), true, true);
                section=chart.GetChart();
            } catch (System.Exception ex) {
                Helpers.Global.LogError(scName, model, chartName, ex);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Get the footprint contours at multiple user concentrations
        /// </summary>
        public static Section GetFlammableContoursVertChart(string scName, string model)
        {
            Section section = null;
            string chartName = "";
            try {
                var helper = SuperHelper.Db;
                var prefix = String.Format("{0}.scenario.{1}.", scName, model);
                var xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var yUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                var yTitle = String.Format("Downwind Distance. {0}", yUnit);
                var xTitle = String.Format("Crosswind Distance. {0}", xUnit);
                var legends = new List<LegendData>();
                var title = String.Format("Impact Footprint at Multiple User Concentrations");
                var dataName = Constants.Model_Name_Dict[model];
                // Legend entries are added to this same list inside the loops below, after the
                // chart has been constructed with it.
                var chart = new BaseChartLongLegend(title, dataName, yTitle, xTitle, legends);


                var dws = new List<double>();
                var semives= new List<double>();
                var useVariable = true;
                // After this loop, dws holds the series for index 3. The o.fl key family is chosen
                // only when that fourth o.fl distance series exists; otherwise the plain o.dw(x)
                // family is used.
                for(var i=0;i<4;++i)
                {
                    dws = helper.GetList(String.Format(prefix + "o.fl.dw(x).{0}", i));
                    semives = helper.GetList(String.Format(prefix + "o.fl.semiw(x).{0}", i));
                }
                if(dws!=null)
                {
                    useVariable = true;
                }
                else
                {
                    useVariable = false;
                }

                if(useVariable)
                {
                    // The o.fl branch always draws four contours, so o.fl.Cd(x) needs at least
                    // four concentrations, one per contour index.
                    var concs = helper.GetList(String.Format(prefix + "o.fl.Cd(x)"));
                    for (var n = 0; n < 4; ++n)
                    {
                        dws = helper.GetList(String.Format(prefix + "o.fl.dw(x).{0}", n));
                        semives = helper.GetList(String.Format(prefix + "o.fl.semiw(x).{0}", n));
                        // Four red gradient shades are requested, and n % 4 keeps the index in
                        // range, so contour 2 gets the third shade. The same brush goes to the
                        // legend entry and to the polygon, so they match.
                        var brush = ChartConstants.GetRedGradientColors(4)[n % 4];
                        var legendTitle = String.Format("{0:0.00} PPM", concs[n]);
                        legends.Add(new LegendData() { Title = legendTitle,Brush=brush });
                        // Each contour has its own length, taken from its own distance series. Its
                        // half-widths must be at least as long.
                        var count=dws.Count;
                        var xCoords = new double[count * 2];
                        var yCoords = new double[count * 2];
                        for (var i = 0; i < count; ++i)
                        {
                            dws[i] = UnitTool.ToLen(dws[i]);
                            semives[i] = UnitTool.ToLen(semives[i]);
                        }
                        //pay attention to the order of the elements in xCoords and yCoords
                        for (var i = 0; i < count; ++i)
                        {
                            xCoords[i] = dws[i];
                            yCoords[i] = semives[i];
                            xCoords[i + count] = dws[count - i - 1];
                            yCoords[i + count] = -semives[count - i - 1];
                        }
                        //get area
                        var area = MathHelper.traprule(dws, semives, dws[0], dws[count - 1]);
                        // All contours are added to one chart, in index order, so the legend order
                        // follows the drawing order.
                        chart.AddPolygonData(xCoords.ToList(), yCoords.ToList(), brush, true, true);
                    }
                }
                else
                {
                    // In the fallback branch, the number of contours comes from the length of
                    // o.Cd(x). A missing list raises an exception, which sends control to the
                    // catch and makes the method return null.
                    var concs1 = helper.GetList(String.Format(prefix + "o.Cd(x)"));
                    if (concs1==null)
                    {
                        throw new ApplicationException();
                    }

                    var count1 = concs1.Count;
                    for (var n = 0; n < count1; ++n)
                    {
                        dws = helper.GetList(String.Format(prefix + "o.dw(x).{0}", n));
                        semives = helper.GetList(String.Format(prefix + "o.semiw(x).{0}", n));
                        // The gradient is sized to the number of contours, so three concentrations
                        // give three shades indexed 0 to 2.
                        var brush = ChartConstants.GetRedGradientColors(count1)[n % count1];
                        var legendTitle = String.Format("{0:0.00} PPM", concs1[n]);
                        legends.Add(new LegendData() { Title = legendTitle, Brush = brush });
                        // Distances and half-widths for contour n are read under o.dw(x).n and
                        // o.semiw(x).n. They are converted and mirrored the same way as in the
                        // o.fl branch.
                        var count = dws.Count;
                        var xCoords = new double[count * 2];
                        var yCoords = new double[count * 2];
                        for (var i = 0; i < count; ++i)
                        {
                            dws[i] = UnitTool.ToLen(dws[i]);
                            semives[i] = UnitTool.ToLen(semives[i]);
                        }
                        //pay attention to the order of the elements in xCoords and yCoords
                        for (var i = 0; i < count; ++i)
                        {
                            xCoords[i] = dws[i];
                            yCoords[i] = semives[i];
                            xCoords[i + count] = dws[count - i - 1];
                            yCoords[i + count] = -semives[count - i - 1];
                        }
                        //get area
                        var area = MathHelper.traprule(dws, semives, dws[0], dws[count - 1]);
                        chart.AddPolygonData(xCoords.ToList(), yCoords.ToList(), brush, true, true);
                    }



                }




                // The section is built once, after every contour polygon and legend entry has been
                // added from whichever branch ran.
                section = chart.GetChart();

            } catch (System.Exception ex) {
                Helpers.Global.LogError(scName, model, chartName, ex);
                section = null;
            }
            return section;
        }
    }
}

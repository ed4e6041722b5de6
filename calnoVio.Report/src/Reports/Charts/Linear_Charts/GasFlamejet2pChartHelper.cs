/*
 * Builds report chart sections for jet model results read from the shared database. The charts
 * cover vertical and horizontal thermal radiation contours, profiles along the jet of velocity,
 * temperature, density, concentration, vapor fractions and arrival time, plus a footprint outline
 * and a jet outline. Each public static method reads parallel arrays from SuperHelper.Db, using
 * keys built from the scenario name and the model string, and converts them to display units
 * through UnitTool. It then hands them to a BaseChart or BaseChartLongLegend, whose GetChart
 * produces the returned Section. Any exception is logged through Global.LogError and the method
 * returns null, so a failed chart is simply left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.DBObj;
using calnoVio.Report.Common;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using Helpers;
using System.Windows.Media;
using System.Windows.Documents;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts.Linear_Charts
{
    /// <summary>
    /// Holds no state: every method is static, reads fresh values from the database on each call
    /// and can be called in any order.
    /// </summary>
    class GasFlamejet2pChartHelper
    {
        #region Model Charts

        /// <summary>
        /// Gets the Vertical Thermal Chart
        /// </summary>
        /// <param name="scName">Session Name</param>
        /// <param name="model">Model Name (gfjet or 2pjet)</param>
        /// <returns>Chart</returns>
        public static Section GetVerticalThermalChart(string scName, string model)
        {
            DBObj.DBManager db = SuperHelper.Db;
            string chartName = "Vertical Thermal Chart";
            try
            {
                // The scenario refers to its thermal input by name, and that name is the prefix of
                // every thermal key read below.
                string thm = db.GetDesc($"{scName}.scenario.i.Thm");
                int nf = db.GetInt($"{thm}.thermal.i.nf");
                // With no flux levels there is nothing to draw, so the caller gets null rather
                // than an empty chart.
                if (nf <= 0)
                    return null;

                string valueUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string title = $"Vertical Thermal Radiation Profiles";
                string xtitle = $"Downwind Distance. {valueUnit}";
                string ytitle = $"Elevation. {valueUnit}";
                // The model label is always the "2pfjet" dictionary entry, whatever model string
                // is passed in.
                string xmodel = Constants.Model_Name_Dict["2pfjet"];
                BaseChartLongLegend chart = new BaseChartLongLegend(title, xmodel, xtitle, ytitle);

                // Holds one flux value per contour and is indexed by j up to nf - 1. A shorter
                // list throws inside the try, so the method returns null.
                List<double> fls = db.GetList($"{thm}.thermal.i.flux");

                // Caps the gradient at 11 colors, and the brush index j % turn reuses them
                // cyclically. For example, nf = 14 gives turn = 11, so contour 12 gets
                // redgradient[1].
                int turn = nf > 11? 11 : nf;

                Brush[] redgradient = ChartConstants.GetRedGradientColors(turn);

                List<LegendData> legends = new List<LegendData>();
                int num;
                for (int j = 0; j < nf; j++)
                {
                    Brush brush = redgradient[j % turn];
                    string kwunit = UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA);
                    string unit = UnitTool.GetCurrentUnitDisplay(UnitConverter.POWER);
                    // Converts the stored flux into the current power-per-area unit before the
                    // legend adjustments below.
                    double values = UnitTool.ToPowerPerArea(fls[j]);
                    // For a centimetre-based area unit the legend switches to SI area and power
                    // units, and the value is converted back from the current unit to SI to match.
                    if (kwunit.Contains("cm"))
                    {
                        kwunit = UnitTool.GetSiUnitDisplay(UnitConverter.AREA);
                        unit = UnitTool.GetSiUnitDisplay(UnitConverter.POWER);
                        values = UnitTool.ToPowerPerAreaFromCurrentToSi(values);
                    }
                    else if (string.Compare(kwunit, "in²") == 0)
                    {
                        // One square foot is 144 square inches, so a per-in² value is restated per
                        // ft². For example, 0.01 per in² becomes 1.44 per ft².
                        values *= 144;
                        kwunit = "ft²";
                    }
                    // The displayed value is the converted flux times 1000. The format "#,0.0##"
                    // adds thousands separators and one to three decimals, so 1234.5 prints as
                    // "1,234.5".
                    values *= 1000;
                    legends.Add(new LegendData { Title = $"{values:#,0.0##} {unit}/{kwunit}", Brush = brush });
                    // Per-contour outline keyed by contour index. xe holds the downwind positions
                    // shared by both edges, while ze and zel are the two elevation edges at those
                    // positions.
                    List<double> xes = db.GetList($"{scName}.scenario.2pfjet.o.{j}.xe");
                    List<double> zes = db.GetList($"{scName}.scenario.2pfjet.o.{j}.ze");
                    List<double> zels = db.GetList($"{scName}.scenario.2pfjet.o.{j}.zel");

                    // The point count comes from ze, so xe and zel must have at least as many
                    // entries.
                    num = zes.Count;
                    double[] xvals = new double[num * 2];
                    double[] zvals = new double[num*2];
                    // Builds a closed outline. The first half walks ze forward, and the second
                    // half walks zel backward with xe reversed, so the path returns to its start
                    // without crossing. With num = 3, the order is ze[0], ze[1], ze[2], zel[2],
                    // zel[1], zel[0].
                    for (int k = 0; k < num; k++)
                    {
                        zvals[k] = UnitTool.ToLen(zes[k]);
                        xvals[k] = UnitTool.ToLen(xes[k]);
                        zvals[k + num] = UnitTool.ToLen(zels[num - k - 1]);
                        xvals[k + num] = UnitTool.ToLen(xes[num - k - 1]);
                        // Negative elevations are clamped to 0 so no contour is drawn below ground
                        // level.
                        if (zvals[k] < 0)
                            zvals[k] = 0;
                        if (zvals[k + num] < 0)
                            zvals[k + num] = 0;
                    }
                    chart.AddPolygonData(xvals.ToList(), zvals.ToList(), brush, true, true);
                }


                db.GetLongData($"{scName}.scenario.gfjet.o.plt.path");
                // The flame outline uses a lower edge (Xjl, Yjl) and an upper edge (Xju, Yju). Its
                // point count comes from Yjl, so the other three lists must be at least that long.
                List<double> Xjlowners = db.GetList($"{scName}.scenario.2pfjet.o.Xjl");
                List<double> Xjuppers = db.GetList($"{scName}.scenario.2pfjet.o.Xju");
                List<double> Yjlowners = db.GetList($"{scName}.scenario.2pfjet.o.Yjl");
                List<double> Yjuppers = db.GetList($"{scName}.scenario.2pfjet.o.Yju");
                num = Yjlowners.Count;
                double[] xvalsa = new double[num * 2];
                double[] zvalsa = new double[num * 2];
                for (int k = 0; k < num; k++)
                {
                    // Converts the lists in place to display length units before they are copied
                    // into the polygon arrays.
                    Yjlowners[k] = UnitTool.ToLen(Yjlowners[k]);
                    Xjlowners[k] = UnitTool.ToLen(Xjlowners[k]);
                    Yjuppers[k] = UnitTool.ToLen(Yjuppers[k]);
                    Xjuppers[k] = UnitTool.ToLen(Xjuppers[k]);
                    xvalsa[k] = Xjlowners[k];zvalsa[k] = Yjlowners[k];
                    // Only the lower edge is clamped at ground level. Upper edge values are used
                    // as converted.
                    if (zvalsa[k] < 0)
                        zvalsa[k] = 0;
                }
                // Appends the upper edge in reverse after the lower edge, closing the flame
                // outline in the same way as the contours above.
                for (int j = 0; j < num; j++)
                {
                    xvalsa[j + num] = Xjuppers[num - j - 1];
                    zvalsa[j + num] = Yjuppers[num - j - 1];
                }
                // The flame entry is added after one entry per contour, so the legend order
                // matches the order in which the polygons are added.
                legends.Add(new LegendData { Title = "Flame Jet/Flare", Brush = Brushes.DarkRed });
                // Legends are set only after every entry exists, including the flame entry just
                // added.
                chart.SetLegends(legends);
                chart.AddPolygonData(xvalsa.ToList(), zvalsa.ToList(), Brushes.DarkRed, true, true);
                
                SuperHelper.Db.GetBool($"{scName}.scenario.2pfjet.o.iVPlane");

                return chart.GetChart(); 
            }
            catch (Exception e)
            {
                // Logs the scenario, model and chart name with the exception; returning null lets
                // the report skip this chart.
                Global.LogError(scName, model, chartName, e);
                return null;
            }
        }

        /// <summary>
        /// Gets the velocity profile chart
        /// </summary>
        /// <param name="scName">Session Name</param>
        /// <param name="model">Model Name (gfjet or 2pjet)</param>
        /// <returns>Chart</returns>
        public static Section GetVelocityProfileChart(string scName, string model)
        {
            DBObj.DBManager db = SuperHelper.Db;
            string chartName = "Velocity Profile Chart";
            try
            {
                // Key prefix for model outputs. For example, scName "S1" and model "2pjet" give
                // "S1.scenario.2pjet.", to which suffixes such as "o.Uj" are appended.
                string m = $"{scName}.scenario.{model}.";
                string yUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.VELOCITY);
                string xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

                string xName;
                string yName;
                // Only "2pjet" gets the jet-path labels. Every other model string, "2pfjet"
                // included, falls to the axial-distance labels.
                if (model == "2pjet")
                {
                    xName = $"Jet Path. {xUnit}";
                    yName = $"Jet Velocity. {yUnit}";
                }
                else
                {
                    xName = $"Axial Distance. {xUnit}";
                    yName = $"Velocity. {yUnit}";
                }

                string title = $"Velocity Profile";
                // An unknown model string throws KeyNotFoundException here, which is caught and
                // yields null.
                string xmodel = Constants.Model_Name_Dict[model];
                List<LegendData> legenddata = new List<LegendData>();
                if (model == "2pjet")
                {
                    legenddata.Add(new LegendData { Title = $"Jet Velocity. {yUnit}" });
                }
                else
                {
                    legenddata.Add(new LegendData { Title = $"Velocity. {yUnit}" });
                }
                BaseChart chart = new BaseChart(title, xmodel, xName, yName, legenddata);

                // The bounds are base-10 exponents. For 2pjet, x runs from 10^0 to 10^3 and y from
                // 10^1 to 10^3. Other model strings than the two handled keep the chart's
                // defaults.
                if (model == "2pjet")
                {
                    chart.MinXLog = 0;
                    chart.MaxXLog = 3;
                    chart.MinYLog = 1;
                    chart.MaxYLog = 3;
                }
                else if (model == "2pfjet")
                {
                    chart.MinXLog = -2;
                    chart.MaxXLog = 2;
                    chart.MinYLog = 1;
                    chart.MaxYLog = 3;
                }


                // Uj and s are parallel arrays, where index j pairs a velocity with its distance
                // along the path.
                List<double> uas = db.GetList(m + "o.Uj");
                List<double> ss = db.GetList(m + "o.s");

                // rows shrinks as points are removed, so the loop bound always matches the list
                // length.
                int rows = ss.Count;
                int rows1 = uas.Count;

                // When ss[j] is zero, both lists drop index j and j steps back, so the element
                // that shifted into slot j is examined next. Zero distances are dropped because
                // Log10(0) is negative infinity. For example, ss = [0, 2, 5] leaves [2, 5].
                for (int j = 0; j < rows; j++)
                {
                    if (ss[j] == 0)
                    {
                        ss.RemoveAt(j);
                        uas.RemoveAt(j);
                        rows--;
                        rows1--;
                        j--;
                        continue;
                    }
                    // The values are stored already as logarithms and then plotted on log axes.
                    // For example, a converted distance of 100 becomes 2.
                    ss[j] = Math.Log10(UnitTool.ToLen(ss[j]));

                    // Velocity is converted to the current unit and also logged, matching the y
                    // bounds given as exponents above.
                    uas[j] = Math.Log10(UnitTool.ToVelocity(uas[j]));

                }

                // Both series are passed in log form, and the log flags are set after the data is
                // added.
                chart.AddLineData(ss, uas);
                chart.IsXLog = true;
                chart.IsYLog = true;
                return chart.GetChart();             

            }
            catch (Exception e)
            {
                Global.LogError(scName, model, chartName, e);
                return null;
            }
        }
        /// <summary>
        /// Gets the temperature profile chart
        /// </summary>
        /// <param name="scName">Session Name</param>
        /// <param name="model">Model Name (gfjet or 2pjet)</param>
        /// <returns>Chart</returns>
        public static Section GetTempProfileChart(string scName, string model)
        {
            DBObj.DBManager db = SuperHelper.Db;
            string chartName = "Temperature Profile Chart";
            try
            {
                string m = $"{scName}.scenario.{model}.";
                string yUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP);
                string xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

                string xName;
                string yName;
                if (model == "2pjet")
                {
                    xName = $"Jet Path. {xUnit}";
                    yName = $"Jet Temperature. {yUnit}";
                }
                else
                {
                    xName = $"Axial Distance. {xUnit}";
                    yName = $"Temperature. {yUnit}";
                }

                string title = $"Temperature Profile";
                string xmodel = Constants.Model_Name_Dict[model];
                List<LegendData> legenddata = new List<LegendData>();
                if (model == "2pjet")
                {
                    legenddata.Add(new LegendData { Title = $"Jet Temperature. {yUnit}" });
                }
                else
                {
                    legenddata.Add(new LegendData { Title = $"Temperature. {yUnit}" });
                }
                BaseChart chart = new BaseChart(title, xmodel, xName, yName, legenddata);

                if (model == "2pjet")
                {
                    // Only the x axis is logarithmic here, so only x bounds are set and
                    // temperature stays linear.
                    chart.MinXLog = 0;
                    chart.MaxXLog = 3;
                }
                else if (model == "2pfjet")
                {
                    chart.MinXLog = -2;
                    chart.MaxXLog = 2;
                }

                // Tj holds temperatures and s holds distances along the path, paired by index.
                List<double> tjs = db.GetList(m + "o.Tj");
                List<double> ss = db.GetList(m + "o.s");

                int rows = ss.Count;
                int rows1 = tjs.Count;

                for (int j = 0; j < rows; j++)
                {
                    // A point is dropped if its distance is zero, or if both values lie below the
                    // pane's minimum ticks, or if both lie above its maximum ticks. The comparison
                    // uses raw stored values, since conversion happens after it. A point below
                    // MinHeight in y but not below MinWidth in x is kept.
                    if ((ss[j] == 0)||((tjs[j] < chart.paneYTicks.MinHeight && ss[j] < chart.paneXTicks.MinWidth)||(tjs[j] > chart.paneYTicks.MaxHeight && ss[j] > chart.paneXTicks.MaxWidth)))
                    {
                        ss.RemoveAt(j);
                        tjs.RemoveAt(j);
                        rows--;
                        rows1--;
                        j--;
                        continue;
                    }
                    // Only distance is logged, to match IsXLog; temperature is converted but left
                    // linear.
                    ss[j] = Math.Log10(UnitTool.ToLen(ss[j]));

                    tjs[j] = UnitTool.ToTemp(tjs[j]);

                }
                chart.AddLineData(ss, tjs);
                chart.IsXLog = true;
                return chart.GetChart();                
            }
            catch (Exception e)
            {
                Global.LogError(scName, model, chartName, e);
                return null;
            }
        }
        /// <summary>
        /// Gets the density profile chart
        /// </summary>
        /// <param name="scName">Session Name</param>
        /// <param name="model">Model Name (gfjet or 2pjet)</param>
        /// <returns>Chart</returns>
        public static Section GetDensityProfileChart(string scName, string model)
        {
            DBObj.DBManager db = SuperHelper.Db;
            string chartName = "Density Profile Chart";
            try
            {
                // Key prefix for model outputs, built the same way as in the other profile charts.
                string m = $"{scName}.scenario.{model}.";
                string yUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.DENMASS);
                string xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);


                string xName;
                string yName;
                if (model == "2pjet")
                {
                    xName = $"Jet Path. {xUnit}";
                    yName = $"Jet Density. {yUnit}";
                }
                else
                {
                    // Non-2pjet models label the x axis by distance along the axis.
                    xName = $"Axis Distance. {xUnit}";
                    yName = $"Fluid Density. {yUnit}";
                }


                string title = $"Density Profile";
                string xmodel = Constants.Model_Name_Dict[model];
                List<LegendData> legenddata = new List<LegendData>();
                if (model == "2pjet")
                {
                    legenddata.Add(new LegendData { Title = $"Jet Density. {yUnit}" });
                }
                else
                {
                    legenddata.Add(new LegendData { Title = $"Density. {yUnit}" });
                }
                BaseChart chart = new BaseChart(title, xmodel, xName, yName, legenddata);
                // Density is plotted on a linear y axis, so only the x exponent bounds depend on
                // the model.
                if (model == "2pjet")
                {
                    chart.MinXLog = 0;
                    chart.MaxXLog = 3;
                }
                else if (model == "2pfjet")
                {
                    chart.MinXLog = -2;
                    chart.MaxXLog = 2;
                }


                // Rhoj holds densities and s holds path distances, paired by index.
                List<double> rhos = db.GetList(m + "o.Rhoj");
                List<double> ss = db.GetList(m + "o.s");

                int rows = ss.Count;
                int rows1 = rhos.Count;

                for (int j = 0; j < rows; j++)
                {
                    // Uses the same removal rule as the temperature chart: zero distance, or both
                    // raw values outside the same side of the pane tick limits.
                    if ((ss[j] == 0) || ((rhos[j] < chart.paneYTicks.MinHeight && ss[j] < chart.paneXTicks.MinWidth) || (rhos[j] > chart.paneYTicks.MaxHeight && ss[j] > chart.paneXTicks.MaxWidth)))
                    {
                        ss.RemoveAt(j);
                        rhos.RemoveAt(j);
                        rows--;
                        rows1--;
                        j--;
                        continue;
                    }
                    // Distance is logged for the log x axis, while density stays linear after unit
                    // conversion.
                    ss[j] = Math.Log10(UnitTool.ToLen(ss[j]));

                    rhos[j] = UnitTool.ToDensityMass(rhos[j]);
                }
                chart.AddLineData(ss, rhos);
                chart.IsXLog = true;
                return chart.GetChart();               
            }
            catch (Exception e)
            {
                Global.LogError(scName, model, chartName, e);
                return null;
            }
        }
        /// <summary>
        /// Gets the mixture overall concentration chart
        /// </summary>
        /// <param name="scName">Session Name</param>
        /// <param name="model">Model Name (gfjet or 2pjet)</param>
        /// <returns>Chart</returns>
        public static Section GetMixtureOverallConcenChart(string scName, string model)
        {
            DBObj.DBManager db = SuperHelper.Db;
            string chartName = "Mixture Overall Concentration Chart";
            try
            {
                string m = $"{scName}.scenario.{model}.";
                string xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

                string xName;
                string yName;
                if (model == "2pjet")
                {
                    xName = $"Jet Downwind Distance. {xUnit}";
                    yName = $"Concentration. PPM";
                }
                else
                {
                    xName = $"Axis Distance. {xUnit}";
                    yName = $"Concentration. PPM";
                }

                string title = $"Mixture Overall Concentration";
                string xmodel = Constants.Model_Name_Dict[model];
                List<LegendData> legenddata = new List<LegendData>();
                legenddata.Add(new LegendData { Title = $"Overall Concentration. PPM" });
                BaseChart chart = new BaseChart(title, xmodel, xName, yName, legenddata);

                // The y bounds are exponents of ppm. 2pjet shows 10^3 to 10^6 ppm, and 2pfjet
                // shows 10^4 to 10^6 ppm.
                if (model == "2pjet")
                {
                    chart.MinXLog = 0;
                    chart.MaxXLog = 3;
                    chart.MinYLog = 3;
                    chart.MaxYLog = 6;
                }
                else if (model == "2pfjet")
                {
                    chart.MinXLog = -2;
                    chart.MaxXLog = 2;
                    chart.MinYLog = 4;
                    chart.MaxYLog = 6;
                }

                // This chart pairs Xcm with the X distance series rather than with s.
                List<double> xcms = db.GetList(m + "o.Xcm");
                List<double> xs = db.GetList(m + "o.X");

                int rows = xs.Count;
                int rows1 = xcms.Count;

                for (int j = 0; j < rows; j++)
                {
                    // Zero distances are removed with the same step-back pattern, because their
                    // logarithm is undefined.
                    if (xs[j] == 0)
                    {
                        xs.RemoveAt(j);
                        xcms.RemoveAt(j);
                        rows--;
                        rows1--;
                        j--;
                        continue;
                    }
                    xs[j] = Math.Log10(UnitTool.ToLen(xs[j]));
                    
                    // Xcm is a fraction; multiplying by one million gives ppm before taking the
                    // logarithm. For example, 0.001 becomes 1000 ppm, which is 3 and lies in the
                    // 2pjet y range.
                    xcms[j] = Math.Log10(xcms[j] * 1000000);
                    
                }
                chart.AddLineData(xs, xcms);
                chart.IsXLog = true;
                chart.IsYLog = true;
                return chart.GetChart();             
            }
            catch (Exception e)
            {
                Global.LogError(scName, model, chartName, e);
                return null;
            }
        }
        /// <summary>
        /// Gets the Water Vapor Fraction Chart
        /// </summary>
        /// <param name="scName">Session Name</param>
        /// <param name="model">Model Name (gfjet or 2pjet)</param>
        /// <returns>Chart</returns>
        public static Section GetWaterVaporFractionChart(string scName, string model)
        {
            DBManager db = SuperHelper.Db;
            string chartName = "Water Vapor Fraction Chart";
            try
            {
                string m = $"{scName}.scenario.{model}.";
                string xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

                string xName;
                string yName;
                if (model == "2pjet")
                {
                    xName = $"Jet Path. {xUnit}";
                    yName = $"Water Vapor Fraction";
                }
                else
                {
                    xName = $"Axis Distance. {xUnit}";
                    yName = $"Water Vapor Fraction";
                }


                string title = $"Water Vapor Fraction";
                string xmodel = Constants.Model_Name_Dict[model];
                List<LegendData> legenddata = new List<LegendData>();
                legenddata.Add(new LegendData { Title = $"Water V/F Ratio" });
                // The fraction is plotted on a linear y axis, so only x exponent bounds are set
                // below.
                BaseChart chart = new BaseChart(title, xmodel, xName, yName, legenddata);
                if (model == "2pjet")
                {
                    chart.MinXLog = 0;
                    chart.MaxXLog = 3;
                }
                else if (model == "2pfjet")
                {
                    chart.MinXLog = -2;
                    chart.MaxXLog = 2;
                }

                // Xw holds water vapor fractions and s holds path distances, paired by index.
                List<double> xws = db.GetList(m + "o.Xw");
                List<double> xs = db.GetList(m + "o.s");

                int rows = xs.Count;
                int rows1 = xws.Count;

                for (int j = 0; j < rows; j++)
                {
                    // Same filter as the other linear-y profiles: zero distance, or both raw
                    // values beyond the same pane tick limit.
                    if ((xs[j] == 0) || ((xws[j] < chart.paneYTicks.MinHeight && xs[j] < chart.paneXTicks.MinWidth) || (xws[j] > chart.paneYTicks.MaxHeight && xs[j] > chart.paneXTicks.MaxWidth)))
                    {
                        xs.RemoveAt(j);
                        xws.RemoveAt(j);
                        rows--;
                        rows1--;
                        j--;
                        continue;
                    }
                    // Distance is logged for the log x axis; the fraction itself is plotted
                    // without unit conversion.
                    xs[j] = Math.Log10(UnitTool.ToLen(xs[j]));

                    xws[j] = xws[j];
                }
                chart.AddLineData(xs, xws);
                chart.IsXLog = true;
                return chart.GetChart();              
            }
            catch (Exception e)
            {
                Global.LogError(scName, model, chartName, e);
                return null;
            }
        }
        /// <summary>
        /// Gets the Mixture Vapor Fraction Chart
        /// </summary>
        /// <param name="scName">Session Name</param>
        /// <param name="model">Model Name (gfjet or 2pjet)</param>
        /// <returns>Chart</returns>
        public static Section GetMixtureVaporFractionChart(string scName, string model)
        {
            DBManager db = SuperHelper.Db;
            string chartName = "Mixture Vapor Fraction Chart";
            try
            {
                string m = $"{scName}.scenario.{model}.";
                string xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

                string xName;
                string yName;
                if (model == "2pjet")
                {
                    xName = $"Jet Path. {xUnit}";
                    yName = $"Mixture Vapor Fraction";
                }
                else
                {
                    xName = $"Axis Distance. {xUnit}";
                    yName = $"Mixture Vapor Fraction";
                }

                string title = $"Mixture Vapor Fraction";
                string xmodel = Constants.Model_Name_Dict[model];
                List<LegendData> legenddata = new List<LegendData>();
                legenddata.Add(new LegendData { Title = $"Chemical V/F Ratio" });
                // Same layout as the water vapor chart, but it plots the chemical vapor fraction
                // Xc.
                BaseChart chart = new BaseChart(title, xmodel, xName, yName, legenddata);
                if (model == "2pjet")
                {
                    chart.MinXLog = 0;
                    chart.MaxXLog = 3;
                }
                else if (model == "2pfjet")
                {
                    chart.MinXLog = -2;
                    chart.MaxXLog = 2;
                }

                // Xc holds the chemical vapor fractions and s holds distances, paired by index.
                List<double> xs = db.GetList(m + "o.Xc");
                List<double> ss = db.GetList(m + "o.s");

                int rows = ss.Count;
                int rows1 = xs.Count;

                for (int j = 0; j < rows; j++)
                {
                    // Drops zero distances and points where both raw values fall beyond the same
                    // pane tick limit.
                    if ((ss[j] == 0) || ((xs[j] < chart.paneYTicks.MinHeight && ss[j] < chart.paneXTicks.MinWidth) || (xs[j] > chart.paneYTicks.MaxHeight && ss[j] > chart.paneXTicks.MaxWidth)))
                    {
                        ss.RemoveAt(j);
                        xs.RemoveAt(j);
                        rows--;
                        rows1--;
                        j--;
                        continue;
                    }
                    // Distance is logged for the log x axis; the fraction is plotted unchanged.
                    ss[j] = Math.Log10(UnitTool.ToLen(ss[j]));

                    xs[j] = xs[j];
                }
                chart.AddLineData(ss, xs);
                chart.IsXLog = true;
                return chart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(scName, model, chartName, e);
                return null;
            }
        }
        /// <summary>
        /// Gets the dispersion time chart
        /// </summary>
        /// <param name="scName">Session Name</param>
        /// <param name="model">Model Name (gfjet or 2pjet)</param>
        /// <returns>Chart</returns>
        public static Section GetDispersionTimeChart(string scName, string model)
        {
            DBObj.DBManager db = SuperHelper.Db;
            string chartName = "Dispersion Time Chart";
            try
            {
                string m = $"{scName}.scenario.{model}.";
                string yUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);
                string xUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

                string xName;
                string yName;
                if (model == "2pjet")
                {
                    xName = $"Jet Path. {xUnit}";
                    yName = $"Jet Arrival Time";
                }
                else
                {
                    xName = $"Axis Distance. {xUnit}";
                    yName = $"Jet Arrival Time";
                }

                string title = $"Dispersion Time";
                string xmodel = Constants.Model_Name_Dict[model];
                List<LegendData> legenddata = new List<LegendData>();
                if (model == "2pjet")
                {
                    legenddata.Add(new LegendData { Title = $"Jet Arrival Time" });
                }
                else
                {
                    legenddata.Add(new LegendData { Title = $"Arrival Time" });
                }
                // No log bounds or log flags are set, so both axes stay linear.
                BaseChart chart = new BaseChart(title, xmodel, xName, yName, legenddata);

                // Lower-case "tj" holds arrival times, a different key from the "Tj" temperatures.
                List<double> tjs = db.GetList(m + "o.tj");
                List<double> ss = db.GetList(m + "o.s");

                int rows = ss.Count;
                int rows1 = tjs.Count;

                // Only zero distances are removed; no pane tick filter is applied here.
                for (int j = 0; j < rows; j++)
                {
                    if (ss[j] == 0)
                    {
                        ss.RemoveAt(j);
                        tjs.RemoveAt(j);
                        rows--;
                        rows1--;
                        j--;
                        continue;
                    }
                    // Both values are converted to display units but not logged, matching the
                    // linear axes.
                    ss[j] = UnitTool.ToLen(ss[j]);
                    tjs[j] = UnitTool.ToTime(tjs[j]);
                }
                chart.AddLineData(ss, tjs);
                return chart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(scName, model, chartName, e);
                return null;
            }
        }
        /// <summary>
        /// Gets the footprint chart
        /// </summary>
        /// <param name="scName">Session Name</param>
        /// <param name="model">Model Name (gfjet or 2pjet)</param>
        /// <returns>Chart</returns>
        public static Section GetFootprint(string scName, string model)
        {
            DBObj.DBManager db = SuperHelper.Db;
            string chartName = "Footprint";
            try
            {
                string m = $"{scName}.scenario.{model}.";
                string valueUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xname = $"Jet Downwind Distance. {valueUnit}";
                string yname = $"Jet 1/2 Width.{valueUnit}";

                // The toxic input is referenced by name. It supplies nc, the number of outline
                // rows, and Z, the elevation used to find where the outline starts.
                string model_toxic = db.GetDesc($"{scName}.scenario.i.Toxic");
                int nc = db.GetInt($"{model_toxic}.toxic.i.nc");
                List<double> conc = db.GetList($"{model_toxic}.toxic.i.conc");
                double Z = db.GetVal($"{model_toxic}.toxic.i.Z");

                // Cl is read from the model inputs and shown only in the title and legend.
                double Cl = db.GetVal(m + "i.Cl");

                // The r1 and r2 series are the two sides of the footprint, and the l series is the
                // lower edge, which is searched against Z.
                List<double> zr1s = db.GetList(m + "o.Xjr1");
                List<double> xyr1s = db.GetList(m + "o.Yjr1");

                List<double> zr2s = db.GetList(m + "o.Xjr2");
                List<double> xyr2s = db.GetList(m + "o.Yjr2");

                List<double> zls = db.GetList(m + "o.Xjl");
                List<double> xyls = db.GetList(m + "o.Yjl");

                // zval becomes the downwind start of the outline. A flag of 1 marks the case where
                // the search falls back to the first r1 position.
                double zval = 0;
                int flag = 0;

                // Each side is sampled at 500 points, so each row holds 1000 points in total.
                int num = 500;

                // nrows is the r1 point count; it bounds the fallback check and gives the last r1
                // position used as the outline's end.
                var nrows = zr1s.Count;

                int i, j;

                i = nc - 1;

                double[,] zvals = new double[nc, 2 * num];
                double[,] xyvals = new double[nc, 2 * num];


                var zzvals = new List<double>();
                var xyxyvals = new List<double>();

                // Rows are filled from nc - 1 down to 0. The search over the lower edge does not
                // use i, so each pass finds the same zval.
                for (; i >= 0; i--)
                {
                    for (int k = 0; k < zls.Count; k++)
                    {
                        zval = zls[k];
                        // The scan stops at the first lower-edge point at or below elevation Z,
                        // and that point's downwind position becomes the start.
                        if (xyls[k] <= Z)
                            break;
                        // If the scan reaches index nrows - 1 without breaking, the start falls
                        // back to zr1s[0] and the flag is set to 1.
                        if (k >= nrows - 1)
                        {
                            zval = zr1s[0];
                            flag = 1;
                        }
                    }
                    for (j = 0; j < num; j++)
                    {
                        // Evenly spaced positions run from zval to the last r1 position. For
                        // example, with zval = 10, an end of 110 and num = 500, j = 0 gives 10, j
                        // = 1 gives about 10.2 and j = 499 gives 110.
                        double zvalx = zval + (zr1s[nrows - 1] - zval) * j / (num - 1);
                        // Downwind positions are stored in stored units and converted later while
                        // flattening, whereas the widths are converted now.
                        zvals[i, j] = zvalx;
                        // The r1 side is interpolated into the first half of the row, and the r2
                        // side into the mirrored slot 2*num - 1 - j. j = 0 therefore fills slots 0
                        // and 999, closing the outline.
                        var retxy = MathHelper.linint(zr1s, xyr1s, zvalx);

                        xyvals[i, j] = UnitTool.ToLen(retxy);
                        zvals[i, 2 * num - 1 - j] = zvalx;

                        retxy = MathHelper.linint(zr2s, xyr2s, zvalx);
                        xyvals[i, 2 * num - 1 - j] = UnitTool.ToLen(retxy);
                        // In the fallback case both sides become a thin strip of +0.01 and -0.01.
                        // This fixed width is not passed through ToLen.
                        if (flag == 1)
                        {
                            xyvals[i, j] = 0.01;
                            xyvals[i, 2 * num - 1 - j] = -xyvals[i, j];
                        }

                    }
                }

                // The trapezoid rule over the r1 side, from the start position to the last r1
                // position, gives the half-area.
                double area = MathHelper.traprule(zr1s, xyr1s, zval, zr1s[nrows - 1]);
                // The result is doubled for both sides, and ToLen is applied twice so the length
                // factor is used once per dimension. Multiplying by 1 - flag makes the area zero
                // in the fallback case. For example, a raw value of 50 gives 100 times the factor
                // squared.
                area = Math.Abs(2 * UnitTool.ToLen(UnitTool.ToLen(area))) * (1 - flag);
                string value = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                // The title shows Cl and the area with one decimal, followed by the length unit
                // and a literal "2" for squared.
                string title = $"Footprint; {Cl:0.0} ppm; {area:0.0}{value}2";

                string jmodel = Constants.Model_Name_Dict[model];
                List<LegendData> legenddata = new List<LegendData>();
                legenddata.Add(new LegendData { Title = title });
                BaseChartLongLegend jchart = new BaseChartLongLegend(title, jmodel, xname, yname, legenddata);

                // Rows are flattened in order 0 to nc - 1, 1000 points each, and downwind
                // positions are converted here as they are copied.
                for (i = 0; i < nc; i++)
                {
                    for (j = 0; j < 2 * num; j++)
                    {
                        zzvals.Add(UnitTool.ToLen(zvals[i, j]));
                        xyxyvals.Add(xyvals[i, j]);
                    }
                }
                // All rows go into a single line series, so the end of one row joins the start of
                // the next.
                jchart.AddLineData(zzvals, xyxyvals);
                return jchart.GetChart();
                
            }
            catch (Exception e)
            {
                Global.LogError(scName, model, chartName, e);
                return null;
            }
        }
        /// <summary>
        /// Gets the horizontal thermal radiation chart
        /// </summary>
        /// <param name="scName">Session Name</param>
        /// <param name="model">Model Name (gfjet or 2pjet)</param>
        /// <returns>Chart</returns>
        public static Section GetHorizontalThermalRadiationChart(string scName, string model)
        {
            DBObj.DBManager db = SuperHelper.Db;
            string chartName = "Horizontal Thermal Radiation Chart";
            try
            {
                // maxV tracks the largest absolute crosswind extent over all contours and the
                // footprint; it decides at the end whether the chart is worth returning.
                double maxV = 0;
                double fl;
                string m = $"{scName}.scenario.{model}.";
                string valueUnitx = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string valueUnity = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xname = $"Downwind Distance. {valueUnitx}";
                string yname = $"Crosswind Distance. {valueUnity}";

                string thm = db.GetDesc($"{scName}.scenario.i.Thm");
                // The thermal input's elevation Z is shown in the title, converted and formatted
                // with thousands separators.
                double jZ = db.GetVal($"{thm}.thermal.i.Z");

                int nf = db.GetInt($"{thm}.thermal.i.nf");
                // Returns null when there are no flux levels, the same as the vertical chart.
                if (nf <= 0)
                    return null;

                double Cl = db.GetVal(m + "i.Cl");

                List<double> yls = db.GetList(m + "o.Yjl");
                List<double> fls = db.GetList($"{thm}.thermal.i.flux");

                List<double> yr1s = db.GetList(m + "o.Yjr1");
                List<double> xr1s = db.GetList(m + "o.Xjr1");

                List<double> yr2s = db.GetList(m + "o.Yjr2");
                List<double> xr2s = db.GetList(m + "o.Xjr2");

                string z = $"{UnitTool.ToLen(jZ):#,0.0##}";
                string title = $"Horizontal Thermal Radiation Profiles at {z} {valueUnitx} Elevation";
                string xmodel = Constants.Model_Name_Dict[model];


                // Jagged arrays hold one closed outline per flux level, and the outlines can
                // differ in length.
                double[][] xes = new double[nf][];
                double[][] yes = new double[nf][];

                List<LegendData> legenddata = new List<LegendData>();

                // Unlike the vertical chart, the gradient is not capped, so each flux level gets
                // its own color.
                Brush[] redgradient = ChartConstants.GetRedGradientColors(nf);

                for (int i = 0; i < nf; i++)
                {
                    // Each level's half-outline is stored under keys indexed by level, such as
                    // "o.0.x" and "o.0.y".
                    List<double> xetemps = db.GetList(m + $"o.{i}.x");
                    List<double> yetemps = db.GetList(m + $"o.{i}.y");

                    int num = xetemps.Count;
                    xes[i] = new double[num * 2];
                    yes[i] = new double[num * 2];

                    // Mirrors the half-outline across the downwind axis. The first half keeps y,
                    // and the second half walks back with y negated. For example, y = [0, 2, 0]
                    // becomes [0, 2, 0, -0, -2, -0].
                    for (int j = 0; j < num; j++)
                    {
                        xes[i][j] = UnitTool.ToLen(xetemps[j]);
                        yes[i][j] = UnitTool.ToLen(yetemps[j]);
                        xes[i][j + num] = UnitTool.ToLen(xetemps[num - j - 1]);
                        yes[i][j + num] = UnitTool.ToLen(-yetemps[num - j - 1]);
                    }
                    Brush brush = redgradient[i];
                    string kwunit = UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA);
                    string unit = UnitTool.GetCurrentUnitDisplay(UnitConverter.POWER);
                    // Flux legend text is built exactly as in the vertical chart: the centimetre
                    // area switches to SI, in² is restated per ft², and the value is then scaled
                    // by 1000.
                    fl = UnitTool.ToPowerPerArea(fls[i]);
                    if (kwunit.Contains("cm"))
                    {
                        kwunit = UnitTool.GetSiUnitDisplay(UnitConverter.AREA);
                        unit = UnitTool.GetSiUnitDisplay(UnitConverter.POWER);
                        fl = UnitTool.ToPowerPerAreaFromCurrentToSi(fl);
                    }
                    else if (string.Compare(kwunit, "in²") == 0)
                    {
                        fl *= 144;
                        kwunit = "ft²";
                    }
                    fl *= 1000;
                    legenddata.Add(new LegendData { Title = $"{fl:#,0.0##} {unit}/{kwunit}", Brush = brush });
                }

                // The footprint point count comes from Yjl, so the r1 and r2 lists must have at
                // least that many entries.
                int num1 = yls.Count;
                int nn = num1 * 2;
                double[] xvals = new double[nn];
                double[] yvals = new double[nn];
                // Converts the edges in place first, so the polygon and its area are in display
                // length units.
                for (int j = 0; j < num1; j++)
                {
                    xr1s[j] = UnitTool.ToLen(xr1s[j]);
                    yr1s[j] = UnitTool.ToLen(yr1s[j]);
                    xr2s[j] = UnitTool.ToLen(xr2s[j]);
                    yr2s[j] = UnitTool.ToLen(yr2s[j]);
                }
                // Joins the r1 side forward with the r2 side reversed into one closed polygon.
                for (int i = 0; i < num1; i++)
                {
                    xvals[i] = xr1s[i];
                    yvals[i] = yr1s[i];
                    xvals[i + num1] = xr2s[num1 - i - 1];
                    yvals[i + num1] = yr2s[num1 - i - 1];
                }
                // The area is computed from the closed outline in display units and appears in the
                // legend with two decimals.
                double area =  MathHelper.PolygonArea(xvals.ToList(), yvals.ToList());
                // The footprint entry comes after the flux entries, matching the order in which
                // the polygons are added.
                legenddata.Add(new LegendData { Title = $"Projected Ground Level Footprint; {Cl:0.0} PPM {area:0.00} {valueUnitx}2", Brush = Brushes.DarkRed });
                var ter = new BaseChartLongLegend(title, xmodel, xname, yname, legenddata);

                for (int i = 0; i < nf; i++)
                {
                    // Computes the largest absolute y of each contour and keeps the overall
                    // maximum.
                    if (yes[i].Max(x => Math.Abs(x)) > maxV)
                        maxV = yes[i].Max(x => Math.Abs(x));
                    ter.AddPolygonData(xes[i].ToList(), yes[i].ToList(), redgradient[i], true, true);
                }
                if (yvals.Max(x => Math.Abs(x)) > maxV)
                    maxV = yvals.Max(x => Math.Abs(x));
                ter.AddPolygonData(xvals.ToList(), yvals.ToList(), Brushes.DarkRed, true, true);

                // The 0.5 threshold is passed through ToLen so it compares in the same display
                // units as maxV. A chart whose widest extent is smaller than that is returned as
                // null.
                if (maxV < UnitTool.ToLen(.5))
                    return null;
                else
                    return ter.GetChart();
                
            }
            catch (Exception e)
            {
                Global.LogError(scName, model, chartName, e);
                return null;
            }
        }
        /// <summary>
        /// Gets the jet path chart
        /// </summary>
        /// <param name="scName">Session Name</param>
        /// <param name="model">Model Name (gfjet or 2pjet)</param>
        /// <returns>Chart</returns>
        public static Section GetJetPathChart(string scName, string model)
        {
            DBObj.DBManager db = SuperHelper.Db;
            string chartName = "Jet Path Chart";
            try
            {
                string m = $"{scName}.scenario.{model}.";
                string valueUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

                string title = $"Flame Jet Profile";
                string xname = $"Downwind Distance. {valueUnit}";
                string yname = $"Elevation. {valueUnit}";
                string jmodel = Constants.Model_Name_Dict[model];
                BaseChartLongLegend chart = new BaseChartLongLegend(title, jmodel, xname, yname);
                // The toxic input supplies nc, the number of outline rows, and Z, the elevation
                // used in the lower-edge search. Z is read through GetInt.
                string model_toxic = db.GetDesc($"{scName}.scenario.i.Toxic");

                int nc = db.GetInt($"{model_toxic}.toxic.i.nc");
                double Z = db.GetInt($"{model_toxic}.toxic.i.Z");

                int i = nc - 1;
                List<double> zls = db.GetList(m + "o.Xjl");
                List<double> xyls = db.GetList(m + "o.Yjl");

                List<double> zp1s = db.GetList(m + "o.Xjr1");
                List<double> ss = db.GetList(m + "o.s");

                List<double> zus = db.GetList(m + "o.Xju");
                List<double> xyus = db.GetList(m + "o.Yju");

                // nrows is the lower-edge point count and is also used as the index bound into ss,
                // so ss must have at least nrows entries.
                int nrows = zls.Count;

                double zval = 0;
                int num = 500;

                int num1 = num * 2;

                // Jagged arrays hold one outline of 2 * num points per row.
                double[][] zvals = new double[nc][];
                double[][] xyvals = new double[nc][];

                for (; i >= 0; i--)
                {
                    // Allocates the row for index i with room for both halves.
                    for (int j = 0; j < num; j++)
                    {
                        zvals[i] = new double[num1];
                        xyvals[i] = new double[num1];
                    }
                    // Uses the same search as the footprint: the first lower-edge point at or
                    // below Z gives zval, and zp1s[0] is the fallback when the scan reaches the
                    // end.
                    for (int j = 0; j < nrows; j++)
                    {
                        zval = zls[j];
                        if (xyls[j] <= Z)
                            break;
                        if (j >= nrows - 1)
                            zval = zp1s[0];
                    }

                    zval = UnitTool.ToLen(zval);
                    for (int j = 0; j < num; j++)
                    {
                        // Quadratic spacing puts samples densely near the start of the path. For
                        // example, with s from 0 to 100, j = 1 gives about 0.0004, j = 249 about
                        // 24.9 and j = 499 gives 100.
                        double umm = ss[0] + (ss[nrows - 1] - ss[0]) * j * j / (num - 1) / (num - 1);
                        // Interpolates the lower edge's downwind position and elevation at path
                        // position umm.
                        double zm = MathHelper.linint(ss, zls, umm);
                        double xym = MathHelper.linint(ss, xyls, umm);
                        
                        // The lower edge fills the first half of row nc - 1.
                        zvals[nc-1][j] = UnitTool.ToLen(zm);
                        xyvals[nc-1][j] = UnitTool.ToLen(xym);

                        // The upper edge is interpolated at the same path position and stored in
                        // the mirrored slot, closing the outline.
                        zm = MathHelper.linint(ss, zus, umm);
                        xym = MathHelper.linint(ss, xyus, umm);
                        
                        zvals[nc-1][2 * num - 1 - j] = UnitTool.ToLen(zm);
                        xyvals[nc-1][2 * num - 1 - j] = UnitTool.ToLen(xym);
                    }
                }

                var legenddatas = new List<LegendData>();
                // Cl is shown with two decimals here, while the footprint title uses one.
                double Cl = db.GetVal($"{m}i.Cl");
                string legendstring = $"{Cl:0.00} PPM";
                legenddatas.Add(new LegendData { Title = legendstring });
                chart.SetLegends(legenddatas);

                // Polygons are added from the last row down to the first.
                for (i = nc - 1; i >= 0; i--)
                {
                    chart.AddPolygonData(zvals[i].ToList(), xyvals[i].ToList(), true, true);
                }

                return chart.GetChart();
                
            }
            catch (Exception e)
            {
                Global.LogError(scName, model, chartName, e);
                return null;
            }
        }

        #endregion
    }
}

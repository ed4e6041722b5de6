/*
 * Builds report chart sections for the two-phase jet results stored under a scenario in the shared
 * database. Each chart method reads its lists from SuperHelper.Db. The keys are built from the
 * scenario name and, in the profile, footprint and jet path charts, from the model name. The
 * values are converted to the user's display units with UnitTool and passed to a BaseChart or
 * BaseChartLongLegend together with axis labels and legend entries, and the Section from GetChart
 * is returned. Every chart method catches any exception, logs it through Helpers.Global.LogError
 * with the scenario, model and a chart label, and returns null, so callers get null both after a
 * failure and when a chart is held back on purpose. The methods keep no state between calls and
 * can be called in any order, and RemoveBelowZero is a standalone list helper.
 */
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Media;
using calnoVio.Report.Reports.Charts.Common;
using System.Windows.Documents;
using calnoVio.DBObj;
using static calnoVio.ScObj.UnitTool;
using calnoVio.Report.Tools;
using calnoVio.Report.Common;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts.Linear_Charts
{
    /// <summary>
    /// Holds only static methods and no fields. Each chart method reads what it needs from
    /// SuperHelper.Db and UnitTool when it is called, so its result depends on the current database
    /// contents and unit settings, not on earlier calls.
    /// </summary>
    class Gasjet2pChartHelper
    {
        /// <summary>
        /// Returns a new list of the same length in which every negative value becomes 0 and the
        /// rest are copied in order; the input list is not modified. A null list throws.
        /// </summary>
        public static List<double> RemoveBelowZero(List<double> dblList)
        {
            List<double> newList = new List<double>();

            foreach (var item in dblList)
            {
                // Zero passes the >= test and is copied as it is. NaN fails every comparison, so
                // it takes the else branch and is written as 0. Example: [-2.5, 0, 3, NaN] becomes
                // [0, 0, 3, 0].
                if (item >= 0)
                {
                    newList.Add(item);
                }
                else
                {
                    newList.Add(0);
                }
            }

            return newList;
        }

        /// <summary>
        /// Builds the flammable-contour chart: the projected footprints are filled polygons and the
        /// vertical jet-path outlines are drawn unfilled on the same axes. Any exception is logged
        /// and turns into a null section.
        /// </summary>
        public static Section GetFlammableContoursJetPathProjChart(string scName, string model)
        {
            // retVal stays null unless a later step assigns the chart, so every path that skips
            // GetChart, and the catch block, ends in a null section.
            Section retVal = null;
            // methodName is only the label handed to the logger when something fails; each chart
            // method has its own.
            var methodName = "Flammable Contours Jet Path Proj Chart";

            try
            {
                DBManager db = SuperHelper.Db;
                double maxY = 0.00;
                string path = string.Format("{0}.scenario.2pjet.", scName);
                List<LegendData> legends = new List<LegendData>();
                // Only the unit label is fetched here. The numbers are converted point by point
                // with UnitTool.ToLen further down, so the labels and the data both follow the
                // current length setting.
                string unit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xAxisText = string.Format("Downwind Distance. {0}", unit);
                string yAxisText = string.Format("Crosswind Distance. {0}", unit);
                string title = "Footprint";
                
                string modelName = Constants.Model_Name_Dict["2pjet"];
                // The legends list is still empty when it is handed to the chart. The loop below
                // fills this same list object with one entry per drawn footprint.
                BaseChartLongLegend chart = new BaseChartLongLegend(title, modelName, xAxisText, yAxisText, legends);
                int pnt = 500;

                // Flammable levels are read from the "pfl(lfl)" key first, and the plain "pfl" key
                // is used when that key is absent.
                List<double> vals = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl(lfl).PPM", scName));
                if (vals == null)
                {
                    vals = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl.PPM", scName));
                }

                // If neither level key exists, vals is null and the footprint pass is skipped.
                // maxY then stays 0, which makes the final check return null.
                if (vals != null)
                {
                    int ct = vals.Count;
                    // One shade per contour level. Because i stays below ct, the i % ct index
                    // always picks the matching shade.
                    Brush[] brushes = Common.ChartConstants.GetRedGradientColors(ct);

                    for (int i = 0; i < ct; i++)
                    {
                        int idx = i;
                        // Coordinates for level i are stored under keys ending in the level index.
                        // The first key carries the "scenario" segment and the "pfl(lfl)" suffix,
                        // and the fallback drops both. If both reads return null, the later Max or
                        // Count call throws and the catch returns null.
                        List<double> l_x = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl(lfl).proj.X.{1}", scName, idx));
                        if (l_x == null)
                        {
                            l_x = db.GetList(string.Format("{0}.2pjet.o.pfl.proj.X.{1}", scName, idx));
                        }

                        List<double> l_y = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl(lfl).proj.Y.{1}", scName, idx));
                        if (l_y == null)
                        {
                            l_y = db.GetList(string.Format("{0}.2pjet.o.pfl.proj.Y.{1}", scName, idx));
                        }

                        // maxY is taken from the raw stored values, before the length conversion
                        // below, so the later 0.5 limit is in stored units.
                        if (l_y.Max(x => Math.Abs(x)) > maxY)
                        {
                            maxY = l_y.Max(x => Math.Abs(x));
                        }


                        // The loop length comes from the X list alone. Each footprint keeps all
                        // its X points, and the matching Y points are converted in lockstep.
                        int count = l_x.Count;
                        for (int j = 0; j < count; j++)
                        {
                            // X and Y are converted in place with one index, so l_y must have at
                            // least as many points as l_x.
                            l_x[j] = UnitTool.ToLen(l_x[j]);
                            l_y[j] = UnitTool.ToLen(l_y[j]);
                        }



                        var brush = brushes[i % ct];
                        // The legend entry is added in the same pass as its polygon, so legend
                        // order and colours follow the contour order.
                        var title1 = string.Format("{0:0.00} PPM", vals[i]);
                        legends.Add(new LegendData { Title = title1, Brush = brush });
                        // Footprints are filled and bordered in their level's shade. The second
                        // pass draws the vertical outlines over them using the same shades.
                        chart.AddPolygonData(l_x, l_y, brush, fillPolygon: true, lineBorder: true);
                    }
                }


                int pnt1 = 500;


                // The level list is read again with the same primary and fallback keys as the
                // first pass.
                List<double> vals1 = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl(lfl).PPM", scName));
                if (vals1 == null)
                {
                    vals1 = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl.PPM", scName));
                }

                if (vals1 != null)
                {
                    int ct = vals.Count;
                    Brush[] brushes = Common.ChartConstants.GetRedGradientColors(ct);



                    for (int i = 0; i < ct; i++)
                    {
                        int idx = i;
                        // Second pass over the same levels: the vertical outlines reuse the
                        // footprint shades but are drawn unfilled and without a border.
                        List<double> l_x = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl(lfl).vert.X.{1}", scName, idx));
                        if (l_x == null)
                        {
                            l_x = db.GetList(string.Format("{0}.2pjet.o.pfl.vert.X.{1}",scName, idx));
                        }

                        List<double> l_y = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl(lfl).vert.Y.{1}", scName, idx));
                        if (l_y == null)
                        {
                            l_y = db.GetList(string.Format("{0}.2pjet.o.pfl.vert.Y.{1}",scName, idx));
                        }

                        // As in the first pass, one index converts both lists, so each vertical Y
                        // list must be at least as long as its X list.
                        int count = l_x.Count;

                        for (int j = 0; j < count; j++)
                        {
                            l_x[j] = UnitTool.ToLen(l_x[j]);
                            l_y[j] = UnitTool.ToLen(l_y[j]);
                        }


                        var brush = brushes[i % ct];
                        chart.AddPolygonData(l_x, l_y, brush, fillPolygon: false, lineBorder: false);
                    }

                    // GetChart is called only after both passes. The section therefore carries the
                    // filled footprints and the outlines on one set of axes, with legend entries
                    // from the first pass only.
                    retVal = chart.GetChart();
                }
                else
                {
                    // Without levels no chart is returned. The maxY check below would give null in
                    // this case as well, because maxY is still 0.
                    retVal = null;
                }

                // When the widest crosswind extent of every footprint is under 0.5 in stored
                // units, no section is returned, even if a chart was built.
                if (maxY < 0.5)
                {
                    retVal = null;
                }
            }
            catch (Exception er)
            {
                // Any failure, including a missing list that makes Count or Max throw, is logged
                // with the scenario, the model and the chart label, and the caller receives null.
                Helpers.Global.LogError(scName, model, methodName, er);
                retVal = null;
            }

            return retVal;
        }
        /// <summary>
        /// Plots jet velocity against path length. For "2pjet" the axis and legend labels say
        /// "Jet"; other models get generic labels.
        /// </summary>
        public static Section GetVelocityProfileChart(string scName, string model)
        {
            Section retVal = null;
            var methodName = "Velocity Profile Chart";

            try
            {
                DBManager db = SuperHelper.Db;
                // path ends in a dot, so keys such as "o.Uj" and "o.s" are appended directly. With
                // scName "S1" and model "2pjet", the velocity key is "S1.scenario.2pjet.o.Uj".
                string path = string.Format("{0}.scenario.{1}.", scName, model);
                string lUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string vUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.VELOCITY);
                string xAxisText, yAxisText;
                
                // The model test is an exact, case-sensitive string match. Any other model,
                // including "2PJET", gets the generic labels.
                if (model == "2pjet")
                {
                    xAxisText = string.Format("Jet Path, {0}", lUnit);
                    yAxisText = string.Format("Jet Velocity, {0}", vUnit);
                }
                else
                {
                    xAxisText = string.Format("Axial Distance, {0}", lUnit);
                    yAxisText = string.Format("Velocity, {0}", vUnit);
                }
            // The format text has no placeholders, so string.Format returns it unchanged and the
            // title is the literal text.
            string title = string.Format("Velocity Profile", new object[] { });
                string modelName = Constants.Model_Name_Dict[model];
                List<LegendData> legends = new List<LegendData>();
                if (model == "2pjet")
                {
                    // Legend entries here set only Title and leave Brush unset. The contour
                    // charts, by contrast, pass an explicit shade with each entry.
                    legends.Add(new LegendData { Title = string.Format("Jet Velocity, {0}", vUnit) });
                }
                else
                {
                    legends.Add(new LegendData { Title = string.Format("Velocity, {0}", vUnit) });
                }
                
                BaseChart chart = new BaseChart(title, modelName, xAxisText, yAxisText, legends);

                // The two lists are paired by index: vals[i] is the stored velocity at path length
                // lenVals[i]. Removing from one list without the other would shift every later
                // pair.
                List<double> vals = db.GetList(path + "o.Uj");
                List<double> lenVals = db.GetList(path + "o.s");
            // pnt follows the current length of lenVals as zero-length points are removed, so the
            // loop never indexes past the shrunken list.
            int pnt = lenVals.Count;
            int pnt2 = vals.Count;
            // After a RemoveAt, the loop steps i back so that the element that slid into slot i is
            // tested next. Example: lengths [0, 0, 2.5] lose index 0 twice and leave [2.5] with
            // its paired velocity.
            for (int i = 0; i < pnt; i++)
            {
                // Only an exact zero length is dropped; a tiny positive length such as 1e-9 stays.
                // vals must hold at least as many entries as lenVals, because both lists are
                // indexed by i.
                if (lenVals[i] == 0.00)
                {
                    lenVals.RemoveAt(i);
                    vals.RemoveAt(i);
                    pnt--;
                    pnt2--;
                    i--;
                    continue;
                }

                // Length and velocity are converted to the user's display units in the same pass.
                lenVals[i] = UnitTool.ToLen(lenVals[i]);
                vals[i] = UnitTool.ToVelocity(vals[i]);

            }

            chart.AddLineData(lenVals, vals);

                // The section is built from the filtered and converted lists. If either list was
                // missing, Count throws before this point and the catch returns null.
                retVal = chart.GetChart();
            }
            catch (Exception er)
            {
                Helpers.Global.LogError(scName, model, methodName, er);
                retVal = null;
            }
            return retVal;
        }

        /// <summary>
        /// Plots jet temperature against path length in display units.
        /// </summary>
        public static Section GetTempProfileChart(string scName, string model)
        {
            Section retVal = null;
            var methodName = "Temp Profile Chart";

            try
            {
                DBManager db = SuperHelper.Db;
                string path = string.Format("{0}.scenario.{1}.", scName, model);
                string lUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string vUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP);
                string xAxisText, yAxisText;

                if (model == "2pjet")
                {
                    xAxisText = string.Format("Jet Path, {0}", lUnit);
                    yAxisText = string.Format("Jet Temperature, {0}", vUnit);
                }
                else
                {
                    xAxisText = string.Format("Axial Distance, {0}", lUnit);
                    yAxisText = string.Format("Temperature, {0}", vUnit);
                }
                string title = string.Format("Temperature Profile", new object[] { });
                string modelName = Constants.Model_Name_Dict[model];
                List<LegendData> legends = new List<LegendData>();
                if (model == "2pjet")
                {
                    legends.Add(new LegendData { Title = string.Format("Jet Temperature, {0}", vUnit) });
                }
                else
                {
                    legends.Add(new LegendData { Title = string.Format("Temperature, {0}", vUnit) });
                }
                
                BaseChart chart = new BaseChart(title, modelName, xAxisText, yAxisText, legends);

                // o.Tj is paired by index with the path lengths in o.s, the same way as in the
                // velocity chart.
                List<double> vals = db.GetList(path + "o.Tj");
                List<double> lenVals = db.GetList(path + "o.s");
                int pnt = lenVals.Count;
                int pnt2 = vals.Count;
                // && binds tighter than ||, so a point is dropped when its length is zero, when
                // both its value and its length are below the pane minimums, or when both are
                // above the pane maximums. Example: a value under MinHeight at a length above
                // MinWidth is kept, because only one half of the pair is out of range.
                for (int i = 0; i < pnt; i++)
                {
                    // The limits tested here are in stored units, because the values are converted
                    // only after this check.
                    if (lenVals[i] == 0||vals[i]< chart.paneYTicks.MinHeight && lenVals[i]< chart.paneXTicks.MinWidth || vals[i]> chart.paneYTicks.MaxHeight && lenVals[i]>chart.paneXTicks.MaxWidth)
                    {
                        lenVals.RemoveAt(i);
                        vals.RemoveAt(i);
                        pnt--;
                        pnt2--;
                        i--;
                        continue;
                    }

                    // Only kept points reach this line, so every value handed to AddLineData is in
                    // display units.
                    lenVals[i] = UnitTool.ToLen(lenVals[i]);
                    // Temperature goes through UnitTool.ToTemp rather than a plain scale factor.
                    vals[i] = UnitTool.ToTemp(vals[i]);

                }

                chart.AddLineData(lenVals, vals);

                retVal = chart.GetChart();
            }
            catch (Exception er)
            {
                Helpers.Global.LogError(scName, model, methodName, er);
                retVal = null;
            }
            return retVal;
        }

        /// <summary>
        /// Plots jet mass density against path length in display units.
        /// </summary>
        public static Section GetDensityProfileChart(string scName, string model)
        {
            Section retVal = null;
            var methodName = "Density Profile Chart";

            try
            {
                DBManager db = SuperHelper.Db;
                string path = string.Format("{0}.scenario.{1}.", scName, model);
                string lUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string dUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.DENMASS);
                string xAxisText, yAxisText;

                if (model == "2pjet")
                {
                    xAxisText = string.Format("Jet Path, {0}", lUnit);
                    yAxisText = string.Format("Jet Density, {0}", dUnit);
                }
                else
                {
                    xAxisText = string.Format("Axis Distance, {0}", lUnit);
                    yAxisText = string.Format("Fluid Density, {0}", dUnit);
                }

                string title = string.Format("Density Profile", new object[] { });
                string modelName = Constants.Model_Name_Dict[model];
                List<LegendData> legends = new List<LegendData>();
                if (model == "2pjet")
                {
                    legends.Add(new LegendData { Title = string.Format("Jet Density, {0}", dUnit) });
                }
                else
                {
                    legends.Add(new LegendData { Title = string.Format("Density, {0}", dUnit) });
                }
                
                BaseChart chart = new BaseChart(title, modelName, xAxisText, yAxisText, legends);

                // Mass density from o.Rhoj is paired by index with o.s. It is filtered with the
                // same zero-length and pane-limit test as the temperature chart.
                List<double> vals = db.GetList(path + "o.Rhoj");
                List<double> lenVals = db.GetList(path + "o.s");
                int pnt = lenVals.Count;
                int pnt2 = vals.Count;
                for (int i = 0; i < pnt; i++)
                {
                    // Example: with pane limits of 0 to 100 on both axes, a raw point at length
                    // 150 with density 120 is dropped because both values exceed the maximums,
                    // while length 150 with density 50 is kept.
                    if (lenVals[i] == 0 || vals[i] < chart.paneYTicks.MinHeight && lenVals[i] < chart.paneXTicks.MinWidth || vals[i] > chart.paneYTicks.MaxHeight && lenVals[i] > chart.paneXTicks.MaxWidth)
                    {
                        lenVals.RemoveAt(i);
                        vals.RemoveAt(i);
                        pnt--;
                        pnt2--;
                        i--;
                        continue;
                    }

                    lenVals[i] = UnitTool.ToLen(lenVals[i]);
                    // Density goes through UnitTool.ToDensityMass, which matches the DENMASS unit
                    // shown in the axis label.
                    vals[i] = UnitTool.ToDensityMass(vals[i]);

                }

                chart.AddLineData(lenVals, vals);

                retVal = chart.GetChart();
            }
            catch (Exception er)
            {
                Helpers.Global.LogError(scName, model, methodName, er);
                retVal = null;
            }
            return retVal;
        }

        /// <summary>
        /// Plots overall mixture concentration against o.X, not o.s.
        /// </summary>
        public static Section GetMixtureOverallConcenChart(string scName, string model)
        {
            Section retVal = null;
            var methodName = "Mixture Overall Concencentration Chart";

            try
            {
                DBManager db = SuperHelper.Db;
                string path = string.Format("{0}.scenario.{1}.", scName, model);
                string lUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xAxisText, yAxisText;

                if (model == "2pjet")
                {
                    xAxisText = string.Format("Jet Downwind Distance, {0}", lUnit);
                    // Both branches give the same Y label; only the X label depends on the model.
                    yAxisText = string.Format("Concentration. PPM", new object[] { });
                }
                else
                {
                    xAxisText = string.Format("Axis Distance, {0}", lUnit);
                    yAxisText = string.Format("Concentration. PPM", new object[] { });
                }
                string title = string.Format("Mixture Overall Concentration", new object[] { });
                string modelName = Constants.Model_Name_Dict[model];
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Overall Concentration. PPM" });
                BaseChart chart = new BaseChart(title, modelName, xAxisText, yAxisText, legends);

                List<double> vals = db.GetList(path + "o.Xcm");
                // o.Xcm is paired by index with o.X, the downwind coordinate, so this curve runs
                // along X rather than along the path length used by the other profiles.
                List<double> lenVals = db.GetList(path + "o.X");
                int pnt = lenVals.Count;
                int pnt2 = vals.Count;
                for (int i = 0; i < pnt; i++)
                {
                    // Only a zero X is removed here. There is no pane-limit test, so concentration
                    // points outside the pane ranges stay in the data.
                    if (lenVals[i] == 0.00)
                    {
                        lenVals.RemoveAt(i);
                        vals.RemoveAt(i);
                        pnt--;
                        pnt2--;
                        i--;
                        continue;
                    }

                    lenVals[i] = UnitTool.ToLen(lenVals[i]);
                    // The stored value is treated as a fraction and scaled to PPM: 0.0025 becomes
                    // 2500 PPM.
                    vals[i] = vals[i] * 1000000;

                }

                // AddLineData receives X in display length and Y in PPM.
                chart.AddLineData(lenVals, vals);

                retVal = chart.GetChart();
            }
            catch (Exception er)
            {
                Helpers.Global.LogError(scName, model, methodName, er);
                retVal = null;
            }

            return retVal;
        }

        /// <summary>
        /// Plots the water vapor fraction. It is unitless, so only the length axis is converted.
        /// </summary>
        public static Section GetWaterVaporFractionChart(string scName, string model)
        {
            Section retVal = null;
            var methodName = "Water Vapor Fraction Chart";

            try
            {
                DBManager db = SuperHelper.Db;
                string path = string.Format("{0}.scenario.{1}.", scName, model);
                string lUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xAxisText, yAxisText;

                if (model == "2pjet")
                {
                    xAxisText = string.Format("Jet Path, {0}", lUnit);
                    yAxisText = string.Format("Water Vapor Fraction", new object[] { });
                }
                else
                {
                    xAxisText = string.Format("Axis Distance, {0}", lUnit);
                    yAxisText = string.Format("Water Vapor Fraction", new object[] { });
                }
                string title = string.Format("Water Vapor/Liquid Fraction", new object[] { });
                string modelName = Constants.Model_Name_Dict[model];
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Water V/F Ratio" });
                BaseChart chart = new BaseChart(title, modelName, xAxisText, yAxisText, legends);

                // o.Xw is paired with o.s. The values are plotted as stored, because a fraction
                // has no unit to convert.
                List<double> vals = db.GetList(path + "o.Xw");
                List<double> lenVals = db.GetList(path + "o.s");
                int pnt = lenVals.Count;
                int pnt2 = vals.Count;
                for (int i = 0; i < pnt; i++)
                {
                    // The Y values are never converted, so the pane Y limits are compared with the
                    // same numbers that get plotted. The X limits are compared with raw lengths.
                    if (lenVals[i] == 0 || vals[i] < chart.paneYTicks.MinHeight && lenVals[i] < chart.paneXTicks.MinWidth || vals[i] > chart.paneYTicks.MaxHeight && lenVals[i] > chart.paneXTicks.MaxWidth)
                    {
                        lenVals.RemoveAt(i);
                        vals.RemoveAt(i);
                        pnt--;
                        pnt2--;
                        i--;
                        continue;
                    }

                    lenVals[i] = UnitTool.ToLen(lenVals[i]);

                }

                chart.AddLineData(lenVals, vals);

                retVal = chart.GetChart();
            }
            catch (Exception er)
            {
                Helpers.Global.LogError(scName, model, methodName, er);
                retVal = null;
            }

            return retVal;
        }

        /// <summary>
        /// Plots the chemical vapor fraction. It is unitless, so only the length axis is converted.
        /// </summary>
        public static Section GetMixtureVaporFractionChart(string scName, string model)
        {
            Section retVal = null;
            var methodName = "Mixture Vapor Fraction Chart";

            try
            {
                DBManager db = SuperHelper.Db;
                string path = string.Format("{0}.scenario.{1}.", scName, model);
                string lUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xAxisText, yAxisText;

                if (model == "2pjet")
                {
                    xAxisText = string.Format("Jet Path, {0}", lUnit);
                    yAxisText = string.Format("Mixture Vapor Fraction", new object[] { });
                }
                else
                {
                    xAxisText = string.Format("Axis Distance, {0}", lUnit);
                    yAxisText = string.Format("Mixture Vapor Fraction", new object[] { });
                }
                string title = string.Format("Mixture Vapor Fraction", new object[] { });
                string modelName = Constants.Model_Name_Dict[model];
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Chemical V/F Ratio" });
                BaseChart chart = new BaseChart(title, modelName, xAxisText, yAxisText, legends);

                // o.Xc is paired with o.s and filtered the same way as the water fraction.
                List<double> vals = db.GetList(path + "o.Xc");
                List<double> lenVals = db.GetList(path + "o.s");
                int pnt = lenVals.Count;
                int pnt2 = vals.Count;
                for (int i = 0; i < pnt; i++)
                {
                    if (lenVals[i] == 0 || vals[i] < chart.paneYTicks.MinHeight && lenVals[i] < chart.paneXTicks.MinWidth || vals[i] > chart.paneYTicks.MaxHeight && lenVals[i] > chart.paneXTicks.MaxWidth)
                    {
                        lenVals.RemoveAt(i);
                        vals.RemoveAt(i);
                        pnt--;
                        pnt2--;
                        i--;
                        continue;
                    }

                    // Only the length is converted; the fraction keeps its stored value.
                    lenVals[i] = UnitTool.ToLen(lenVals[i]);

                }

                chart.AddLineData(lenVals, vals);

                retVal = chart.GetChart();
            }
            catch (Exception er)
            {
                Helpers.Global.LogError(scName, model, methodName, er);
                retVal = null;
            }

            return retVal;
        }

        /// <summary>
        /// Plots jet arrival time against path length, with both in display units.
        /// </summary>
        public static Section GetDispersionTimeChart(string scName, string model)
        {
            Section retVal = null;
            var methodName = "Dispersion Time Chart";

            try
            {
                DBManager db = SuperHelper.Db;
                string path = string.Format("{0}.scenario.{1}.", scName, model);
                string lUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string tUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);
                string xAxisText, yAxisText;

                if (model == "2pjet")
                {
                    xAxisText = string.Format("Jet Path, {0}", lUnit);
                    // The format string has no placeholder, so the time unit is not shown in this
                    // label.
                    yAxisText = string.Format("Jet Arrival Time", tUnit);
                }
                else
                {
                    xAxisText = string.Format("Axis Distance, {0}", lUnit);
                    yAxisText = string.Format("Jet Arrival Time", tUnit);
                }
                string title = string.Format("Dispersion Time", new object[] { });
                string modelName = Constants.Model_Name_Dict[model];
                List<LegendData> legends = new List<LegendData>();
                if (model == "2pjet")
                {
                    legends.Add(new LegendData { Title = string.Format("Jet Arrival Time", tUnit) });
                }
                else
                {
                    legends.Add(new LegendData { Title = string.Format("Arrival Time", tUnit) });
                }
                BaseChart chart = new BaseChart(title, modelName, xAxisText, yAxisText, legends);

                // o.tj holds the arrival times and is paired by index with o.s.
                List<double> vals = db.GetList(path + "o.tj");
                List<double> lenVals = db.GetList(path + "o.s");
                int pnt = lenVals.Count;
                int pnt2 = vals.Count;
                for (int i = 0; i < pnt; i++)
                {
                    // Only zero path lengths are removed. Like the velocity chart, this chart
                    // applies no pane-limit filter.
                    if (lenVals[i] == 0)
                    {
                        lenVals.RemoveAt(i);
                        vals.RemoveAt(i);
                        pnt--;
                        pnt2--;
                        i--;
                        continue;
                    }

                    lenVals[i] = UnitTool.ToLen(lenVals[i]);
                    // Times go through UnitTool.ToTime, which matches the TIME unit fetched for
                    // the labels.
                    vals[i] = UnitTool.ToTime(vals[i]);

                }

                chart.AddLineData(lenVals, vals);

                retVal = chart.GetChart();
            }
            catch (Exception er)
            {
                Helpers.Global.LogError(scName, model, methodName, er);
                retVal = null;
            }

            return retVal;
        }

        /// <summary>
        /// Builds one closed footprint outline from the two jet edge curves (Xjr1/Yjr1 and
        /// Xjr2/Yjr2). The area is put in the title.
        /// </summary>
        public static Section GetFootprint(string scName, string model)
        {
            Section retVal = null;
            var methodName = "Footprint";

            try
            {
                DBManager db = SuperHelper.Db;
                string path = string.Format("{0}.scenario.{1}.", scName, model);
                string unit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xAxisText = string.Format("Jet Downwind Distance. {0}", unit);
                string yAxisText = string.Format("Jet 1/2 Width.{0}", unit);

                // The toxic record is found through the scenario's "i.Toxic" description. Its
                // count, levels and contour elevation come from that record.
                string ToxicPath = db.GetDesc(string.Format("{0}.scenario.i.Toxic", scName), "");
                // num_concs is 0 when the count is absent. The arrays then have no rows, the
                // outline loop never runs, and yPlotList stays empty, so its Max call throws and
                // the catch returns null.
                int num_concs = db.GetInt(string.Format("{0}.toxic.i.nc", ToxicPath), 0);
                List<double> defined_contours = db.GetList(string.Format("{0}.toxic.i.conc", ToxicPath));
                // With no stored elevation, the NaN default makes every Yjl[i] <= elevation test
                // false, so the search below never breaks early.
                double defined_contour_elev = db.GetVal(string.Format("{0}.toxic.i.Z", ToxicPath), double.NaN);
                // Cl appears only in the chart title, printed with one decimal: 150 becomes
                // "150.0".
                double Cl = db.GetVal(path + "i.Cl", double.NaN);
                List<double> Xjr1 = db.GetList(path + "o.Xjr1");
                List<double> Yjr1 = db.GetList(path + "o.Yjr1");
                List<double> Xjr2 = db.GetList(path + "o.Xjr2");
                List<double> Yjr2 = db.GetList(path + "o.Yjr2");
                // Xjl and Yjl are used only to choose xstart. The outline itself comes from the
                // two edge curves.
                List<double> Xjl = db.GetList(path + "o.Xjl");
                List<double> Yjl = db.GetList(path + "o.Yjl");

                // Both variables are declared outside the level loop and are read after it by the
                // area formula. half_width acts as a 0/1 flag; once set to 1 it is not reset, so
                // it stays 1 for the remaining rows and for the area.
                double xstart = 0;
                int half_width = 0;

                // Each edge is sampled at 500 points, so every outline row holds 1000 points.
                int num_pnts = 500;

                // num_xpnts_l counts Xjr1, and Xjr1[num_xpnts_l - 1] is the downwind end of every
                // sampled row. An empty Xjr1 makes that index -1, which throws and ends in the
                // catch.
                int num_xpnts_l = Xjr1.Count;
                // j starts at the last level and counts down to 0, so rows are filled from last to
                // first: with num_concs 3, the rows run 2, 1, 0.
                int j = num_concs - 1;

                // Each row holds 2 * num_pnts = 1000 slots. Slots 0 to 499 take the first edge,
                // and slots 999 down to 500 take the second.
                double[,] xpts = new double[num_concs, 2 * num_pnts];
                double[,] ypts = new double[num_concs, 2 * num_pnts];

                List<double> xPlotList = new List<double>();
                List<double> yPlotList = new List<double>();
                // Every level row is filled from the same edge curves, so all rows get the same
                // outline.
                for (; j >= 0; j--)
                {
                    // xstart becomes the first centreline X at or below the contour elevation. If
                    // the last point is reached without that happening, it falls back to the start
                    // of Xjr1 and the footprint is marked as having no width.
                    for (int i = 0; i < Xjl.Count; i++)
                    {
                        xstart = Xjl[i];

                        if (Yjl[i] <= defined_contour_elev) break;
                        else if (i >= num_xpnts_l - 1)
                        {
                            xstart = Xjr1[0];
                            half_width = 1;
                        }
                    }

                    for (int i = 0; i < num_pnts; i++)
                    {
                        // Samples the distance from xstart to the last Xjr1 point evenly. With
                        // xstart 10 and an end of 109.8, i = 0 gives 10 and i = 499 gives 109.8.
                        double xpt = xstart + (Xjr1[num_xpnts_l - 1] - xstart) * i / (num_pnts - 1);
                        xpts[j, i] = xpt;
                        // MathHelper.linint is given the first edge's X list, its Y list and the
                        // sample X. The result is converted to display length before it is stored.
                        double ypt = MathHelper.linint(Xjr1, Yjr1, xpt);
                        // Y is converted here, but X is stored raw and converted only when the
                        // lists are built further down.
                        ypts[j, i] = UnitTool.ToLen(ypt);

                        // The second edge is written from the back of the row (i = 0 goes to slot
                        // 999), so the points run out along one edge and back along the other,
                        // which closes the polygon.
                        xpts[j, 2 * num_pnts - 1 - i] = xpt;
                        // The second edge is read at the same sample X, so each X value appears
                        // twice in the row, once for each edge.
                        ypt = MathHelper.linint(Xjr2, Yjr2, xpt);
                        ypts[j, 2 * num_pnts - 1 - i] = UnitTool.ToLen(ypt);
                        if (half_width == 1)
                        {
                            // A footprint with no width is drawn as a thin band at ±0.010 in
                            // display units.
                            ypts[j, i] = 0.010;
                            ypts[j, 2 * num_pnts - 1 - i] = -ypts[j, i];
                        }
                    }


                }

                // The area is taken under the first edge from the raw xstart found by the search
                // to the last Xjr1 point.
                double Area = MathHelper.traprule(Xjr1, Yjr1, xstart, Xjr1[num_xpnts_l - 1]);
                // The trapezoid area under one edge is doubled to cover both sides. Multiplying by
                // (1 - half_width) makes the area 0 when the footprint has no width.
                Area = (Math.Abs(2.0 * Area)) * (1.0 - half_width);
                var tempUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                // The area unit is shown as the length unit followed by "2", for example "m2".
                string title = string.Format("FOOTPRINT; {0:0.0} ppm; {1:0.0}{2}2", Cl, Area, tempUnit);
                string modelName = Constants.Model_Name_Dict[model];
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = title });
                BaseChartLongLegend chart = new BaseChartLongLegend(title, modelName, xAxisText, yAxisText, legends);
                // push points into list
                for (int j1 = 0; j1 < num_concs; j1++)
                {
                    for (int i = 0; i < 2 * num_pnts; i++)
                    {
                        // Rows are appended one after another, so with num_concs 3 the lists hold
                        // 3000 points. X is converted here because the rows hold raw X, while the
                        // Y values were converted when stored and are copied as they are.
                        xPlotList.Add(UnitTool.ToLen(xpts[j1, i]));
                        yPlotList.Add(ypts[j1, i]);
                    }
                }

                // Both lists already hold display units, so the 0.5 limit is converted too. A
                // footprint narrower than that gives no section.
                if (yPlotList?.Max(x => Math.Abs(x)) < UnitTool.ToLen(0.5))
                {
                    retVal = null;
                }
                else
                {
                    // This overload is called without a brush, so this method gives the footprint
                    // no explicit shade.
                    chart.AddPolygonData(xPlotList, yPlotList, fillPolygon: true, lineBorder: true);
                    retVal = chart.GetChart();
                }
            }
            catch (Exception er)
            {
                Helpers.Global.LogError(scName, model, methodName, er);
                retVal = null;
            }

            return retVal;
        }

        /// <summary>
        /// Draws the jet outline between the lower edge (Xjl/Yjl) and the upper edge (Xju/Yju)
        /// against path length. The droplet trajectory, when present, is drawn as a line.
        /// </summary>
        public static Section GetJetPathChart(string scName, string model)
        {
            Section retVal = null;
            var methodName = "Jet Path Chart";
            try
            {
                DBManager db = SuperHelper.Db;
                string path = string.Format("{0}.scenario.{1}.", scName, model);
                string unit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string title = "Jet Profile";
                string xAxisText = string.Format("Jet downwind Distance. {0}", unit);
                string yAxisText = string.Format("Jet elevation. {0}", unit);

                string modelName = Constants.Model_Name_Dict[model];
                // The chart is created without legends. They are attached with SetLegends once the
                // droplet check has settled how many entries there are.
                BaseChartLongLegend chart = new BaseChartLongLegend(title, modelName, xAxisText, yAxisText);

                string ToxicPath = db.GetDesc(string.Format("{0}.scenario.i.Toxic", scName), "");
                int num_concs = db.GetInt(string.Format("{0}.toxic.i.nc", ToxicPath), 0);
                // Here the elevation is read with GetInt and defaults to 0. With no stored value,
                // the search stops at the first point whose Yjl is 0 or below.
                int defined_contour_elev = db.GetInt(string.Format("{0}.toxic.i.Z", ToxicPath), 0);





                // j is the index of the last level; the level loop below starts from it.
                int j = num_concs - 1;
                List<double> Xjl = db.GetList(path + "o.Xjl");
                List<double> Yjl = db.GetList(path + "o.Yjl");
                List<double> Xjr1 = db.GetList(path + "o.Xjr1");
                List<double> s = db.GetList(path + "o.s");
                List<double> Xju = db.GetList(path + "o.Xju");
                List<double> Yju = db.GetList(path + "o.Yju");
                List<double> Yjdt = db.GetList(path + "o.Yjdt");
                List<double> Xjdt = db.GetList(path + "o.Xjdt");



                
                // num_xpnts_l counts Xjl. It bounds the xstart search and picks the last path
                // length s[num_xpnts_l - 1], so s needs at least that many entries.
                int num_xpnts_l = Xjl.Count;
                double xstart = 0;
                // npnts points are sampled per edge, and num_pnts = 1000 slots hold both edges in
                // one closed row.
                int npnts = 500;
                int num_pnts = npnts * 2;


                // Jagged arrays with one row per level, created inside the level loop. With
                // num_concs 0 there are no rows and no polygons, and only the droplet line is
                // added.
                double[][] xpts = new double[num_concs][];
                double[][] ypts = new double[num_concs][];

                for (int i = 0; i < Xjdt.Count; i++)
                {
                    // The droplet coordinates are converted once, up front, because they are
                    // passed to the chart as they are.
                    Xjdt[i] = UnitTool.ToLen(Xjdt[i]);
                    Yjdt[i] = UnitTool.ToLen(Yjdt[i]);
                }

                for (int k = j; k >= 0; k--)
                {
                    for (int i = 0; i < npnts; i++)
                    {
                        // Each level row gets fresh 1000-element arrays before the edges are
                        // written.
                        xpts[k] = new double[num_pnts];
                        ypts[k] = new double[num_pnts];
                    }


                    // Searches Xjl for the first point at or below the contour elevation. If the
                    // last point is reached first, xstart falls back to Xjr1[0].
                    for (int i = 0; i < num_xpnts_l; i++)
                    {
                        xstart = Xjl[i];

                        if (Yjl[i] <= defined_contour_elev) break;
                        else if (i >= num_xpnts_l - 1)
                        {
                            xstart = Xjr1[0];
                        }
                    }

                    xstart = UnitTool.ToLen(xstart);

                    for (int i = 0; i < npnts; i++)
                    {
                        // The spacing is quadratic in i, so points bunch up near the source: the
                        // fraction of the path is i²/499², so i = 1 gives about 0.000004 and i =
                        // 250 gives about 0.25.
                        double xpt = s[0] + (s[num_xpnts_l - 1] - s[0]) * i * i / (npnts - 1) / (npnts - 1);
                        // Both edges are interpolated against path length s, not against X, so the
                        // outline follows the curved jet.
                        double xpt_yl = MathHelper.linint(s, Xjl, xpt);
                        double ypt_yl = MathHelper.linint(s, Yjl, xpt);
                        // The lower edge fills slots 0 to 499 in sampling order, from s[0] to the
                        // last path length.
                        xpts[j][i] = UnitTool.ToLen(xpt_yl);
                        ypts[j][i] = UnitTool.ToLen(ypt_yl);

                        xpt_yl = MathHelper.linint(s, Xju, xpt);
                        ypt_yl = MathHelper.linint(s, Yju, xpt);
                        // The upper edge fills the row from the end backwards, so the edges join
                        // into a closed polygon.
                        xpts[j][2 * npnts - 1 - i] = UnitTool.ToLen(xpt_yl);
                        ypts[j][2 * npnts - 1 - i] = UnitTool.ToLen(ypt_yl);
                    }
                }

                List<LegendData> legends = new List<LegendData>();
                // Cl labels the single contour entry with two decimals: 150 gives "150.00 PPM".
                double Cl = db.GetVal(path + "i.Cl", double.NaN);
                string temptitle = string.Format("{0:0.00} PPM", Cl);
                legends.Add(new LegendData { Title = temptitle });

                // The droplet legend entry is added only when droplet points exist.
                if (Xjdt.Count != 0)
                {
                    legends.Add(new LegendData { Title = "LIQUID DROPLETS TRAJECTORY" });
                }

                // SetLegends is called after the optional droplet entry is added, so the list is
                // complete when it is attached.
                chart.SetLegends(legends);

                // j is reused here, and polygons are added from the last row to the first. The
                // droplet line colour below comes from index legends.Count - 1, which is 0 with no
                // droplets and 1 with them.
                for (j = num_concs - 1; j >= 0; j--)
                {
                    chart.AddPolygonData(xpts[j].ToList(), ypts[j].ToList(), fillPolygon: true, lineBorder: true);
                }

                // The droplet line takes the series colour at the last legend index, so it matches
                // the final legend entry.
                chart.AddLineData(Xjdt, Yjdt, Common.ChartConstants.Series_Colors[legends.Count - 1]);
                retVal = chart.GetChart();
            }
            catch (Exception er)
            {
                Helpers.Global.LogError(scName, model, methodName, er);
                retVal = null;
            }
            return retVal;
        }

        #region 2+Jet Charts
        /// <summary>
        /// Vertical jet-path contours for the defined concentrations. Each level is a filled
        /// polygon with a legend entry that gives its PPM value and, when it is stored, its
        /// footprint area.
        /// </summary>
        public static Section Get2pJetDefinedConcentrationsJetPathVertChart(string scName, string model)
        {
            Section retVal = null;
            var methodName = "Defined Concentrations Jet Path Vertical Chart";

            try
            {
                DBManager db = SuperHelper.Db;

                string nullString;
                List<LegendData> legends = new List<LegendData>();
                string unit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xAxisText = string.Format("Downwind Distance. {0}", unit);
                string yAxisText = string.Format("Elevation. {0}", unit);
                string title = "Jet Path";
                string modelName = Constants.Model_Name_Dict["2pjet"];
                BaseChartLongLegend chart = new BaseChartLongLegend(title, modelName, xAxisText, yAxisText, legends);
                int pnt = 500;


                // If the level list is absent, vals.Count below throws and the catch returns null.
                List<double> vals = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl.PPM", scName));
                if (vals == null)
                {
                    vals = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl.PPM", scName));
                }

                // Footprint areas are read from the "jetd" scenario key and indexed by the same
                // contour number as the levels.
                List<double> footPrint = db.GetList(string.Format("{0}.scenario.jetd.o.ctr.mArea(x)", scName));

                // ct is the number of levels. It sizes the shade array and the loop, so legend
                // entry i and polygon i share shade i.
                int ct = vals.Count;
                Brush[] brushes = Common.ChartConstants.GetRedGradientColors(ct);

                for (int i = 0; i < ct; i++)
                {
                    int idx = i;
                    // Vertical coordinates use the "o.pfl.vert" keys, with a fallback that drops
                    // the "scenario" segment. A level missing under both keys throws at Count and
                    // ends in the catch.
                    List<double> l_x = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl.vert.X.{1}", scName, idx));
                    if (l_x == null)
                    {
                        l_x = db.GetList(string.Format("{0}.2pjet.o.pfl.vert.X.{1}",scName, idx));
                    }

                    List<double> l_y = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl.vert.Y.{1}", scName, idx));
                    if (l_y == null)
                    {
                        l_y = db.GetList(string.Format("{0}.2pjet.o.pfl.vert.Y.{1}", scName, idx));
                    }

                    int count = l_x.Count;
                    for (int j = 0; j < count; j++)
                    {
                        l_x[j] = UnitTool.ToLen(l_x[j]);
                        l_y[j] = UnitTool.ToLen(l_y[j]);
                    }



                    var brush = brushes[i % ct];
                    // When areas exist they are indexed by i, so the area list needs at least ct
                    // entries. Example: 500 PPM with a converted area of 12.5 reads "500.00 PPM;
                    // Footprint = 12.5000000000" followed by the area unit.
                    if (footPrint != null)
                    {
                        // The area is converted to display units and printed with ten decimals.
                        nullString = string.Format("{0:0.00} PPM; Footprint = {1:0.0000000000} {2}",
                                          vals[i], UnitTool.ToArea(footPrint[i]),
                                          UnitTool.Area_Type.CurrentUnit.UnitDisplay);
                    }
                    else
                    {
                        // Without areas, the label keeps only the level and a trailing "; ".
                        nullString = string.Format("{0:0.00} PPM; ", vals[i]);
                    }

                    legends.Add(new LegendData { Title = nullString, Brush = brush });
                    chart.AddPolygonData(l_x, l_y, brush, fillPolygon: true, lineBorder: true);
                }

                // No width check is applied here, unlike the projected charts, so any run without
                // an exception returns a section.
                retVal = chart.GetChart();
            }
            catch (Exception er)
            {
                Helpers.Global.LogError(scName, model, methodName, er);
                retVal = null;
            }

            return retVal;
        }

        /// <summary>
        /// Projected footprints for the defined concentrations. A level whose X or Y list is
        /// missing under both keys is skipped.
        /// </summary>
        public static Section Get2pJetDefinedConcentrationsProjectedFootprintChart(string scName, string model)
        {
            Section retVal = null;
            var methodName = "Defined Concentrations Projected Footprint Chart";

            try
            {
                DBManager db = SuperHelper.Db;
                string path = string.Format("{0}.scenario.2pjet.", scName);
                // Both flags are set together whenever a level is drawn, so together they mean
                // that at least one footprint reached the chart.
                bool drawPolygon = false, fillPolygon = false;
                double maxY = 0.00;
                string labelText;

                List<LegendData> legends = new List<LegendData>();
                string unit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xAxisText = string.Format("Downwind Distance. {0}", unit);
                string yAxisText = string.Format("Crosswind Distance. {0}", unit);
                double y1conc = UnitTool.ToLen(db.GetVal(string.Format("{0}.scenario.2pjet.i.y1", scName), double.NaN));
                string concUnit = UnitTool.GetCurrentUnitDisplay(UnitEnum.None);
                string title = string.Format("Footprint", new object[] { });
                string modelName = Constants.Model_Name_Dict["2pjet"];
                BaseChartLongLegend chart = new BaseChartLongLegend(title, modelName, xAxisText, yAxisText, legends);
                int pnt = 500;


                // There is no fallback key for the levels here. A missing list makes vals.Count
                // throw, and the method returns null.
                List<double> vals = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl.PPM", scName));
                List<double> footPrint = db.GetList(string.Format("{0}.scenario.jetd.o.ctr.mArea(x)", scName));

                int ct = vals.Count;
                Brush[] brushes = Common.ChartConstants.GetRedGradientColors(ct);

                for (int i = 0; i < ct; i++)
                {
                    int idx = i;
                    List<double> l_x = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl.proj.X.{1}", scName, idx));
                    if (l_x == null)
                    {
                        l_x = db.GetList(string.Format("{0}.2pjet.o.pfl.proj.X.{1}",scName, idx));
                    }

                    List<double> l_y = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl.proj.Y.{1}", scName, idx));
                    if (l_y == null)
                    {
                        l_y = db.GetList(string.Format("{0}.2pjet.o.pfl.proj.Y.{1}",scName, idx));
                    }

                    // A level missing either coordinate list gets no polygon and no legend entry.
                    // Later levels keep their shade index i, so colours stay tied to level
                    // position, not to drawn order.
                    if (l_x != null && l_y != null)
                    {
                        // As elsewhere, maxY is measured before conversion, in stored units.
                        if (l_y.Max(x => Math.Abs(x)) > maxY)
                        {
                            maxY = l_y.Max(x => Math.Abs(x));
                        }

                        drawPolygon = true;
                        fillPolygon = true;
                        int count = l_x.Count;
                        for (int j = 0; j < count; j++)
                        {
                            l_x[j] = UnitTool.ToLen(l_x[j]);
                            l_y[j] = UnitTool.ToLen(l_y[j]);
                        }

                        // The shade is chosen by level index even when earlier levels were
                        // skipped.
                        var brush = brushes[i % ct];
                        if (footPrint != null)
                        {
                            labelText = string.Format("{0:0.00} PPM; Footprint = {1:0.0000000000} {2}",
                                               vals[i], UnitTool.ToArea(footPrint[i]),
                                               UnitTool.Area_Type.CurrentUnit.UnitDisplay);
                        }
                        else
                        {
                            labelText = string.Format("{0:0.00} PPM; ", vals[i]);
                        }

                        legends.Add(new LegendData { Title = labelText, Brush = brush });
                        chart.AddPolygonData(l_x, l_y, brush, fillPolygon: true, lineBorder: true);
                    }
                }

                // The section is returned only when a level was drawn and the widest raw crosswind
                // value reached 0.5. Example: a maxY of 0.42 leaves retVal null, and nothing is
                // logged.
                if (drawPolygon)
                {
                    if (fillPolygon && maxY >= 0.5)
                    {
                        retVal = chart.GetChart();
                    }
                }
            }
            catch (Exception er)
            {
                Helpers.Global.LogError(scName, model, methodName, er);
                retVal = null;
            }

            return retVal;
        }

        /// <summary>
        /// Vertical flammable contours. Legend entries are labelled by position: the first four
        /// levels are read as 1/4 LFL, 1/2 LFL, LFL and UFL.
        /// </summary>
        public static Section Get2pJetFlammableContoursJetPathVertChart(string scName, string model)
        {
            Section retVal = null;
            var methodName = "Flammable Contours Jet Path Vertical Chart";

            try
            {
                DBManager db = SuperHelper.Db;

                // The switch below sets contourName on every pass, so a name never carries over
                // from an earlier level.
                string contourName = string.Empty;
                string path = string.Format("{0}.scenario.2pjet.", scName);
                string labelText;
                List<LegendData> legends = new List<LegendData>();
                string unit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xAxisText = string.Format("Downwind Distance. {0}", unit);
                string yAxisText = string.Format("Elevation. {0}", unit);
                string title = "Jet Path";
                string modelName = Constants.Model_Name_Dict["2pjet"];
                BaseChartLongLegend chart = new BaseChartLongLegend(title, modelName, xAxisText, yAxisText, legends);
                int pnt = 500;


                List<double> vals = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl(lfl).PPM", scName));
                if (vals == null)
                {
                    vals = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl.PPM", scName));
                }

                // Flammable areas come from the "2pjet" key "o.f(lfl).mArea", not from the "jetd"
                // key used by the defined-concentration charts.
                List<double> footPrint = db.GetList(string.Format("{0}.scenario.2pjet.o.f(lfl).mArea", scName));

                int ct = vals.Count;
                Brush[] brushes = Common.ChartConstants.GetRedGradientColors(ct);

                for (int i = 0; i < ct; i++)
                {
                    int idx = i;
                    List<double> l_x = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl(lfl).vert.X.{1}", scName, idx));
                    if (l_x == null)
                    {
                        l_x = db.GetList(string.Format("{0}.2pjet.o.pfl.vert.X.{1}", scName, idx));
                    }

                    List<double> l_y = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl(lfl).vert.Y.{1}", scName, idx));
                    if (l_y == null)
                    {
                        l_y = db.GetList(string.Format("{0}.2pjet.o.pfl.vert.Y.{1}", scName, idx));
                    }

                    // The vertical lists are converted in place with one index, so each Y list
                    // must be at least as long as its X list. A level missing under both keys
                    // throws here and ends in the catch.
                    int count = l_x.Count;
                    for (int j = 0; j < count; j++)
                    {
                        l_x[j] = UnitTool.ToLen(l_x[j]);
                        l_y[j] = UnitTool.ToLen(l_y[j]);
                    }

                    var brush = brushes[i % ct];

                    // These labels depend on the stored levels being in this order. A fifth level
                    // or later gets no name.
                    switch (i)
                    {
                        case 0:
                            contourName = "1/4 LFL = ";
                            break;
                        case 1:
                            contourName = "1/2LFL = ";
                            break;
                        case 2:
                            contourName = "LFL = ";
                            break;
                        case 3:
                            contourName = "UFL = ";
                            break;
                        default:
                            contourName = string.Empty;
                            break;
                    }

                    // When footprint areas exist, the label shows the area and drops the contour
                    // name. The name is used only when there are no areas.
                    if (footPrint != null)
                    {
                        labelText = string.Format("{0:0.00} PPM; Footprint = {1:0.0000000000} {2}",
                                               vals[i], UnitTool.ToArea(footPrint[i]),
                                               UnitTool.Area_Type.CurrentUnit.UnitDisplay);
                    }
                    else
                    {
                        // Example: level 2 at 1200 gives "LFL =  1200.00 PPM; " with two spaces,
                        // because the name ends in a space and the format adds another.
                        labelText = string.Format("{0} {1:0.00} PPM; ", contourName, vals[i]);
                    }

                    legends.Add(new LegendData { Title = labelText, Brush = brush });
                    chart.AddPolygonData(l_x, l_y, brush, fillPolygon: true, lineBorder: true);
                }

                // Like the defined-concentration vertical chart, this returns a section without
                // any width check.
                retVal = chart.GetChart();
            }
            catch (Exception er)
            {
                Helpers.Global.LogError(scName, model, methodName, er);
                retVal = null;
            }

            return retVal;
        }

        /// <summary>
        /// Projected flammable footprints with the same positional LFL/UFL naming. Levels with
        /// missing coordinates are skipped.
        /// </summary>
        public static Section Get2pJetFlammableContoursProjectedFootprintChart(string scName, string model)
        {
            Section retVal = null;
            var methodName = "Flammable Contours Projected Footprint Chart";

            try
            {
                DBManager db = SuperHelper.Db;
                List<double> ftPrint = new List<double>();
                string labelText;
                string contourName = string.Empty;
                bool drawPolygon = false, fillPolygon = false;
                double maxY = 0.00;

                List<LegendData> legends = new List<LegendData>();
                                
                string unit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string xAxisText = string.Format("Downwind Distance. {0}", unit);
                string yAxisText = string.Format("Crosswind Distance. {0}", unit);
                double y1conc = UnitTool.ToLen(db.GetVal(string.Format("{0}.scenario.2pjet.i.y1", scName), double.NaN));

                // The levels use the same primary and fallback keys as the vertical flammable
                // chart.
                List<double> vals = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl(lfl).PPM", scName));
                if (vals == null)
                {
                    vals = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl.PPM", scName));
                }
                // Flammable footprint areas come from "f(lfl).mArea" and are indexed by contour
                // number.
                List<double> footPrint = db.GetList(string.Format("{0}.scenario.2pjet.o.f(lfl).mArea", scName));

                string title = string.Format("Footprint", new object[] { });
                string modelName = Constants.Model_Name_Dict["2pjet"];
                BaseChartLongLegend chart = new BaseChartLongLegend(title, modelName, xAxisText, yAxisText, legends);
                int pnt = 500;




                int ct = vals.Count;
                Brush[] brushes = Common.ChartConstants.GetRedGradientColors(ct);

                for (int i = 0; i < ct; i++)
                {
                    int idx = i;
                    List<double> l_x = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl(lfl).proj.X.{1}", scName, idx));
                    if (l_x == null)
                    {
                        l_x = db.GetList(string.Format("{0}.2pjet.o.pfl.proj.X.{1}", scName, idx));
                    }

                    List<double> l_y = db.GetList(string.Format("{0}.scenario.2pjet.o.pfl(lfl).proj.Y.{1}", scName, idx));
                    if (l_y == null)
                    {
                        l_y = db.GetList(string.Format("{0}.2pjet.o.pfl.proj.Y.{1}", scName, idx));
                    }

                    // Levels whose X or Y list is missing under both keys are skipped. The switch
                    // below still names levels by i, so a skipped level leaves a gap in the name
                    // sequence.
                    if (l_x != null && l_y != null)
                    {
                        if (l_y.Max(x => Math.Abs(x)) > maxY)
                        {
                            maxY = l_y.Max(x => Math.Abs(x));
                        }

                        drawPolygon = true;
                        fillPolygon = true;
                        int count = l_x.Count;
                        for (int j = 0; j < count; j++)
                        {
                            l_x[j] = UnitTool.ToLen(l_x[j]);
                            l_y[j] = UnitTool.ToLen(l_y[j]);
                        }

                        var brush = brushes[i % ct];


                        // Uses the same positional naming as the vertical chart; only i from 0 to
                        // 3 gets a name.
                        switch (i)
                        {
                            case 0:
                                contourName = "1/4 LFL = ";
                                break;
                            case 1:
                                contourName = "1/2LFL = ";
                                break;
                            case 2:
                                contourName = "LFL = ";
                                break;
                            case 3:
                                contourName = "UFL = ";
                                break;
                            default:
                                contourName = string.Empty;
                                break;
                        }
                        if (footPrint != null)
                        {
                            labelText = string.Format("{0:0.00} PPM; Footprint = {1:0.0000000000} {2}",
                                               vals[i], UnitTool.ToArea(footPrint[i]),
                                               UnitTool.Area_Type.CurrentUnit.UnitDisplay);
                        }
                        else
                        {
                            // Without areas, the contour name comes before the level: level 0 at
                            // 250 gives "1/4 LFL =  250.00 PPM; ".
                            labelText = string.Format("{0} {1:0.00} PPM; ", contourName, vals[i]);
                        }

                        legends.Add(new LegendData { Title = labelText, Brush = brush });
                        chart.AddPolygonData(l_x, l_y, brush, fillPolygon: true, lineBorder: true);
                    }
                }


                // Uses the same 0.5 raw crosswind threshold as the defined footprint chart, so a
                // narrow footprint gives null and nothing is logged.
                if (drawPolygon)
                {
                    if (fillPolygon && maxY >= 0.5)
                    {
                        retVal = chart.GetChart();
                    }
                }
            }
            catch (Exception er)
            {
                Helpers.Global.LogError(scName, model, methodName, er);
                retVal = null;
            }

            return retVal;
        }
        #endregion
    }
}

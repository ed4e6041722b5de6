/*
 * Builds the WPF report sections for the gas flame jet model: plan-view limiting flux contours,
 * vertical thermal radiation profiles, plan and vertical noise contours, and the jet path outline.
 * Each public chart method reads its arrays from the shared `SuperHelper.Db` store under keys
 * built from the scenario name. It converts them to the current display units and closes open
 * curves into polygons by appending a reversed or mirrored copy. It then feeds them to a
 * `BaseChartLongLegend` and returns the rendered `Section`. Any exception is logged through
 * `Global.LogError` and turns into a null section, so callers must treat null as "no chart".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.Report.Common;
using Helpers;
using calnoVio.ScObj;
using calnoVio.DBObj;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Stateless helper: every method reads the database afresh on each call and keeps nothing
    /// between calls.
    /// </summary>
    public static class GasFlameJetChartHelper
    {
        #region core charts

        /// <summary>
        /// Draws one mirrored plan-view polygon per flux level, a hash-filled outline from the Jr1
        /// results, the side-view level envelopes and the flame path on one chart. Returns null if
        /// the Jr1 list or the flux list is missing, if no drawn shape reaches half a base length
        /// unit of crosswind extent, or on any exception.
        /// </summary>
        public static Section GetFluxContoursChart(string scName)
        {
            Section section = null;
            string chartTitle = "Flux Contours Chart";
            DBManager db = SuperHelper.Db;

            int i, j, len;
            double maxVal = 0.0;

            try
            {
                // The scenario only names its thermal settings entry; the flux levels, their count
                // and the target elevation are all read under that second name.
                string _sctThm = db.GetDesc(String.Format("{0}.scenario.i.Thm", scName), "");

                double targetElevation = db.GetVal(String.Format("{0}.thermal.i.Z", _sctThm), Double.NaN);
                // A missing elevation stays NaN through the conversion and is printed as such in
                // the title rather than stopping the chart.
                targetElevation = UnitTool.ToLen(targetElevation);

                string m = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string title = "Limiting Flux Contours" + String.Format(" at {0:#,0.00##} {1} Elevation", targetElevation, m);

                string xLabel = String.Format("Downwind Distance. {0}", m);
                string yLabel = String.Format("Crosswind Distance. {0}", m);

                string modelName = Constants.Model_Name_Dict["gfjet"];

                List<LegendData> legends = new List<LegendData>();

                BaseChartLongLegend chart = new BaseChartLongLegend(title, modelName, xLabel, yLabel);

                List<double> yvaluesPort;
                List<double> xvaluesStr;

                // The iVPlane flag selects which result set supplies the hashed outline: the
                // per-plane Jr1 series or the 3D grid JR1 series, each paired with its own
                // downwind X series.
                bool is3dBgSet = db.GetBool(String.Format("{0}.scenario.gfjet.o.iVPlane", scName), false);
                if (!is3dBgSet)
                {
                    // plot per horizontal plane analysis contour results
                    yvaluesPort = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.Jr1", scName));

                    // When the packed path record exists, its element 1 holds the downwind X
                    // values; otherwise a separate plt.X list is read.
                    List<IEntryData> yPath = db.GetLongData(String.Format("{0}.scenario.gfjet.o.plt.path", scName));
                    if (yPath == null)
                        xvaluesStr = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.X", scName));
                    else
                        xvaluesStr = (yPath[1] as ArrayData).DataList;
                }
                else
                {
                    // plot 3d bg analysis contour results
                    yvaluesPort = db.GetList(String.Format("{0}.scenario.gfjet.o.VP.grd.JR1", scName));
                    xvaluesStr = db.GetList(String.Format("{0}.scenario.gfjet.o.VP.grd.X", scName));
                }

                // Only the crosswind list is checked here; a missing X list surfaces later as an
                // exception and is caught below.
                if (yvaluesPort == null)
                    return null;

                len = yvaluesPort.Count;
                // Arrays are twice the input length because the outline is the half-width curve
                // followed by its mirror image below the downwind axis.
                double[] yvalues = new double[len * 2];
                double[] xvalues = new double[len * 2];

                for (i = 0; i < len; i++)
                {
                    yvalues[i] = UnitTool.ToLen(yvaluesPort[i]);
                    xvalues[i] = UnitTool.ToLen(xvaluesStr[i]);
                }

                // The second half walks the first half backwards with y negated, closing the
                // shape; for y = [0, 2, 1] and x = [a, b, c] this gives y = [0, 2, 1, -1, -2, -0]
                // and x = [a, b, c, c, b, a].
                for (i = 0; i < len; i++)
                {
                    yvalues[i + len] = -1.0 * yvalues[len - i - 1];
                    xvalues[i + len] = xvalues[len - i - 1];
                }

                // `nf` drives both loops below, so `fluxes`, the per-level x/y lists and the
                // ze/zel/xe lists must each have at least `nf` entries or the indexing throws.
                int nf = db.GetInt(String.Format("{0}.thermal.i.nf", _sctThm), 0);
                List<double> fluxes = db.GetList(String.Format("{0}.thermal.i.flux", _sctThm));

                // With no flux list nothing is drawn and `section` stays null, so the method
                // returns null even when the outline data exists.
                if (fluxes != null)
                {
                    // The gradient holds at most 11 brushes; levels beyond that reuse colours via
                    // `i % maxColors`, so level 11 gets the same brush as level 0.
                    int maxColors = nf > 11 ? 11 : nf;
                    Brush[] brushes = ChartConstants.GetRedGradientColors(maxColors);

                    for (i = 0; i < nf; i++)
                    {
                        Brush brush = brushes[i % maxColors];

                        string tm = UnitTool.GetCurrentUnitDisplay(UnitConverter.POWER);
                        string am = UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA);

                        double val = UnitTool.ToPowerPerArea(fluxes[i]);
                        // The converted flux is scaled by 1000 before display; for example a
                        // converted value of 1.5 is shown as 1,500.
                        val = val * 1000;

                        List<double> xs = db.GetList(String.Format("{0}.scenario.gfjet.o.{1}.x", scName, i));
                        List<double> ys = db.GetList(String.Format("{0}.scenario.gfjet.o.{1}.y", scName, i));

                        // `len` is reused here and now counts points in this level's contour, not
                        // the outline length set above.
                        len = xs.Count;
                        double[] _xs = new double[len * 2];
                        double[] _ys = new double[len * 2];
                        // Each point is written twice, once forward and once at the mirrored tail
                        // with negated y; for xs = [1, 2] and ys = [0, 3] this gives _xs = [1, 2,
                        // 2, 1] and _ys = [0, 3, -3, -0].
                        for (j = 0; j < len; j++)
                        {
                            double xt = UnitTool.ToLen(xs[j]);
                            _xs[j] = xt;
                            _xs[len * 2 - 1 - j] = xt;

                            xt = UnitTool.ToLen(ys[j]);

                            _ys[j] = xt;
                            _ys[len * 2 - 1 - j] = -1.0 * xt;
                        }

                        // Levels whose half-width stays under 0.5 base length units, compared
                        // after both sides are converted to display units, are neither drawn nor
                        // listed in the legend.
                        if (_ys.Max(x => Math.Abs(x)) >= UnitTool.ToLen(0.5))
                        {
                            if (_ys.Max(x => Math.Abs(x)) > maxVal)
                                maxVal = _ys.Max(x => Math.Abs(x));

                            // Legend entries are added only for drawn levels, so legend order
                            // matches the order of the coloured polygons.
                            string s = val.ToString("#,0.####");
                            legends.Add(new LegendData() { Title = string.Format("{0:#,0.0##} {1}/{2}", s, tm, am), Brush = brush });
                            chart.AddPolygonData(_xs.ToList(), _ys.ToList(), brush);
                        }
                    }

                    // The hashed outline also counts toward `maxVal`, so a wide enough outline
                    // alone keeps the chart from being discarded.
                    if (yvalues.Max(x => Math.Abs(x)) > maxVal)
                        maxVal = yvalues.Max(x => Math.Abs(x));

                    // Added after the level polygons, so it is drawn on top of them in the chart's
                    // series order.
                    chart.AddHashFilledPolygonData(xvalues.ToList(), yvalues.ToList());

                    // jetpath chart
                    Brush[] _brushes = ChartConstants.GetRedGradientColors(maxColors);
                    List<LegendData> _legends = new List<LegendData>();

                    // Second pass over the same levels: each level's envelope in the
                    // downwind/elevation plane, using the same colour index as its plan-view
                    // polygon.
                    for (i = 0; i < nf; i++)
                    {
                        Brush brush = _brushes[i % maxColors];

                        List<double> zles = db.GetList(String.Format("{0}.scenario.gfjet.o.{1}.ze", scName, i));
                        List<double> zels = db.GetList(String.Format("{0}.scenario.gfjet.o.{1}.zel", scName, i));
                        List<double> _xs = db.GetList(String.Format("{0}.scenario.gfjet.o.{1}.xe", scName, i));

                        len = zles.Count;
                        double[] _xs0 = new double[len * 2];
                        double[] _ys0 = new double[len * 2];

                        // The shape runs out along the ze curve and back along the zel curve in
                        // reverse, both against the shared xe positions; with len = 2 the x order
                        // is xe0, xe1, xe1, xe0.
                        for (j = 0; j < len; j++)
                        {
                            _ys0[j] = UnitTool.ToLen(zles[j]);
                            _xs0[j] = UnitTool.ToLen(_xs[j]);

                            _ys0[j + len] = UnitTool.ToLen(zels[len - j - 1]);
                            _xs0[j + len] = UnitTool.ToLen(_xs[len - j - 1]);
                        }


                        chart.AddPolygonData(_xs0.ToList(), _ys0.ToList(), brush, false, false);
                    }

                    // plot flame jet path
                    List<IEntryData> jetPath = db.GetLongData(String.Format("{0}.scenario.gfjet.o.plt.path", scName));

                    List<double> yles1, yuws1, xles1, xuws1;
                    // The four edge series come either as separate I.* lists or as elements 6 to 9
                    // of the packed path record. This is the same source choice made in
                    // `GetVerticalThermalChart` and for the inner series in `GetJetPathChart`.
                    if (jetPath == null)
                    {
                        yles1 = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.I.LE", scName));
                        xles1 = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.I.XL", scName));
                        yuws1 = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.I.UE", scName));
                        xuws1 = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.I.XU", scName));
                    }
                    else
                    {
                        yles1 = (jetPath[6] as ArrayData).DataList;
                        xles1 = (jetPath[7] as ArrayData).DataList;
                        yuws1 = (jetPath[8] as ArrayData).DataList;
                        xuws1 = (jetPath[9] as ArrayData).DataList;
                    }

                    len = yles1.Count;
                    double[] yvalsPath = new double[len * 2];
                    double[] xvalsPath = new double[len * 2];
                    // Values are converted in place in the lists just read, and then copied into
                    // the forward half of the path polygon.
                    for (j = 0; j < len; j++)
                    {
                        yles1[j] = UnitTool.ToLen(yles1[j]);
                        xles1[j] = UnitTool.ToLen(xles1[j]);
                        yuws1[j] = UnitTool.ToLen(yuws1[j]);
                        xuws1[j] = UnitTool.ToLen(xuws1[j]);

                        xvalsPath[j] = xles1[j];
                        yvalsPath[j] = yles1[j];
                    }

                    // The upper edge is appended in reverse so the lower and upper edges form one
                    // closed outline.
                    for (j = 0; j < len; j++)
                    {
                        xvalsPath[j + len] = xuws1[len - j - 1];
                        yvalsPath[j + len] = yuws1[len - j - 1];
                    }

                    // Legends are set before the path polygon is added, so the dark red path has
                    // no legend entry on this chart.
                    chart.SetLegends(legends);

                    chart.AddPolygonData(xvalsPath.ToList(), yvalsPath.ToList(), Brushes.DarkRed, false, false);

                    // `maxVal` is in display units, so the threshold is converted the same way; if
                    // no drawn polygon reached it the whole built chart is dropped.
                    if (maxVal < UnitTool.ToLen(0.5))
                        section = null;
                    else section = chart.GetChart();
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing key, a short list or a null packed element, is
                // logged against this scenario and model and yields no section.
                Global.LogError(scName, "gfjet", chartTitle, ex);
                section = null;                
            }
            return section;
        }

        /// <summary>
        /// Draws each flux level's envelope against downwind distance and elevation, the flame path
        /// in dark red, and then the plan-view level polygons and hashed outline in the same way as
        /// `GetFluxContoursChart`. Returns null when there are no flux levels, when any of the four
        /// path edge lists is missing, or on any exception.
        /// </summary>
        public static Section GetVerticalThermalChart(string scName)
        {
             string chartTitle = "Vertical Thermal Chart";
             
            Section section = null;
            List<LegendData> legends = new List<LegendData>();
            DBManager db = SuperHelper.Db;

            int maxColors = 0;
            try
            {
                double valR;
                int j, k, len;

                string _sctThm = db.GetDesc(String.Format("{0}.scenario.i.Thm", scName), "");

                int nf = db.GetInt(String.Format("{0}.thermal.i.nf", _sctThm), 0);
                // A zero or negative level count means there is nothing to plot, so the method
                // exits before building a chart.
                if (nf <= 0)
                    return null;

                string lenDisp = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);

                string title = "Vertical Thermal Radiation Profiles";
                string xLabel = String.Format("Downwind Distance. {0}", lenDisp);
                string yLabel = String.Format("Elevation. {0}", lenDisp);

                string modelName = Constants.Model_Name_Dict["gfjet"];

                BaseChartLongLegend chart = new BaseChartLongLegend(title, modelName, xLabel, yLabel);

                List<double> fluxes = db.GetList(String.Format("{0}.thermal.i.flux", _sctThm));
                if (fluxes != null)
                {
                    // `maxColors` is declared outside this block because the later plan-view pass
                    // reuses it. If `fluxes` is null it stays 0, the later `j % maxColors` throws,
                    // and the catch returns null.
                    maxColors = nf > 11 ? 11 : nf;

                    Brush[] brushes = ChartConstants.GetRedGradientColors(maxColors);
                    legends = new List<LegendData>();

                    for (j = 0; j < nf; j++)
                    {
                        List<double> zles = db.GetList(String.Format("{0}.scenario.gfjet.o.{1}.ze", scName, j));
                        List<double> xels = db.GetList(String.Format("{0}.scenario.gfjet.o.{1}.zel", scName, j));
                        List<double> yles = db.GetList(String.Format("{0}.scenario.gfjet.o.{1}.xe", scName, j));

                        // A level missing any of its three lists is skipped without a legend
                        // entry, so its colour index is simply unused.
                        if ((zles == null) || (xels == null) || (yles == null))
                        {
                            continue;
                        }

                        Brush brush = brushes[j % maxColors];

                        string tm = UnitTool.GetCurrentUnitDisplay(UnitConverter.POWER);
                        string am = UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA);
                        
                        valR = UnitTool.ToPowerPerArea(fluxes[j]);

                        // Legend units are adjusted. A square-inch area unit is restated per
                        // square foot. Any centimetre-based area unit is replaced by the SI power
                        // and area units, with the value converted to SI. Other units pass through
                        // unchanged.
                        if (!am.Contains("cm"))
                        {
                            if (String.Compare(am, "in²") == 0)
                            {
                                // There are 144 square inches in a square foot, so a flux per in²
                                // times 144 is the same flux per ft²; for example 0.01 per in²
                                // becomes 1.44 per ft².
                                valR = valR * 144;
                                am = "ft²";
                            }
                        }
                        else
                        {
                            am = UnitTool.GetSiUnitDisplay(UnitConverter.AREA);
                            tm = UnitTool.GetSiUnitDisplay(UnitConverter.POWER);
                            valR = UnitTool.ToPowerPerAreaFromCurrentToSi(valR);
                        }

                        // Applied after any unit switch, so the displayed number is always the
                        // final-unit value times 1000.
                        valR = valR * 1000;
                        legends.Add(new LegendData()
                            {
                                Title = string.Format("{0:#,0.0##} {1}/{2}", valR, tm, am),
                                Brush = brush
                            });

                        len = zles.Count;
                        double[] yvals = new double[len * 2];
                        double[] xvals = new double[len * 2];

                        // Forward half uses ze and backward half uses zel reversed, both paired
                        // with xe. Negative ze/zel values are raised to 0 so no envelope dips
                        // below ground level.
                        for (k = 0; k < len; k++)
                        {
                            xvals[k] = UnitTool.ToLen(zles[k]);
                            yvals[k] = UnitTool.ToLen(yles[k]);

                            xvals[k + len] = UnitTool.ToLen(xels[len - k - 1]);
                            yvals[k + len] = UnitTool.ToLen(yles[len - k - 1]);

                            if (xvals[k] < 0.0)
                                xvals[k] = 0;

                            if (xvals[k + len] < 0.0)
                                xvals[k + len] = 0;
                        }

                        // The arguments are passed swapped: the xe positions go to the horizontal
                        // axis and the clamped ze/zel values to the vertical (elevation) axis.
                        chart.AddPolygonData(yvals.ToList(), xvals.ToList(), brush);
                    }
                }

                // Same packed-record-or-separate-lists choice as in `GetFluxContoursChart`; here
                // missing lists are tolerated by the null check below instead of throwing.
                List<IEntryData> pathEntries = db.GetLongData(String.Format("{0}.scenario.gfjet.o.plt.path", scName));

                List<double> yles0, yuws, xles, xuws;
                if (pathEntries == null)
                {
                    yles0 = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.I.LE", scName));
                    xles = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.I.XL", scName));
                    yuws = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.I.UE", scName));
                    xuws = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.I.XU", scName));
                }
                else
                {
                    yles0 = (pathEntries[6] as ArrayData).DataList;
                    xles = (pathEntries[7] as ArrayData).DataList;
                    yuws = (pathEntries[8] as ArrayData).DataList;
                    xuws = (pathEntries[9] as ArrayData).DataList;
                }

                // Everything after this check, including the plan-view overlay and the assignment
                // of `section`, runs only when all four path edges exist; otherwise the method
                // returns null.
                if ((yles0 != null)
                    && (xles != null)
                    && (yuws != null)
                    && (xuws != null)
                    )
                {
                    len = yles0.Count;
                    double[] yvalsPath = new double[len * 2];
                    double[] xvalsPath = new double[len * 2];
                    for (j = 0; j < len; j++)
                    {
                        yles0[j] = UnitTool.ToLen(yles0[j]);
                        xles[j] = UnitTool.ToLen(xles[j]);
                        yuws[j] = UnitTool.ToLen(yuws[j]);
                        xuws[j] = UnitTool.ToLen(xuws[j]);

                        xvalsPath[j] = xles[j];
                        yvalsPath[j] = yles0[j];

                        // Path elevations below zero are raised to 0 on both edges, matching the
                        // clamping of the level envelopes.
                        if (yvalsPath[j] < 0.0)
                            yvalsPath[j] = 0.0;
                    }

                    for (j = 0; j < len; j++)
                    {
                        xvalsPath[j + len] = xuws[len - j - 1];
                        yvalsPath[j + len] = yuws[len - j - 1];

                        if (yvalsPath[j + len] < 0.0)
                            yvalsPath[j + len] = 0.0;
                    }

                    // The path is the last legend entry, after the flux levels, and legends are
                    // set before the remaining series are added.
                    legends.Add(new LegendData() { Title = "Flame Jet/Flare", Brush = Brushes.DarkRed });

                    chart.SetLegends(legends);

                    chart.AddPolygonData(xvalsPath.ToList(), yvalsPath.ToList(), Brushes.DarkRed);



                    List<double> yvaluesPort;
                    List<double> xvaluesStr;

                    // From here the plan-view data is rebuilt exactly as in
                    // `GetFluxContoursChart`: the source choice, mirroring and per-level polygons
                    // all match, but there is no 0.5 width filter and no extra legend entries.
                    bool is3dBgSet = db.GetBool(String.Format("{0}.scenario.gfjet.o.iVPlane", scName), false);
                    if (!is3dBgSet)
                    {
                        // plot per horizontal plane analysis contour results
                        yvaluesPort = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.Jr1", scName));

                        List<IEntryData> yPath = db.GetLongData(String.Format("{0}.scenario.gfjet.o.plt.path", scName));
                        if (yPath == null)
                            xvaluesStr = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.X", scName));
                        else
                            xvaluesStr = (yPath[1] as ArrayData).DataList;
                    }
                    else
                    {
                        // plot 3d bg analysis contour results
                        yvaluesPort = db.GetList(String.Format("{0}.scenario.gfjet.o.VP.grd.JR1", scName));
                        xvaluesStr = db.GetList(String.Format("{0}.scenario.gfjet.o.VP.grd.X", scName));
                    }

                    // Unlike the other method there is no null check on `yvaluesPort` here; a
                    // missing list throws and is caught below.
                    len = yvaluesPort.Count;
                    double[] yvalues = new double[len * 2];
                    double[] xvalues = new double[len * 2];

                    for (j = 0; j < len; j++)
                    {
                        yvalues[j] = UnitTool.ToLen(yvaluesPort[j]);
                        xvalues[j] = UnitTool.ToLen(xvaluesStr[j]);
                    }

                    for (j = 0; j < len; j++)
                    {
                        yvalues[j + len] = -1.0 * yvalues[len - j - 1];
                        xvalues[j + len] = xvalues[len - j - 1];
                    }

                    // A fresh gradient of the same size is built, so each plan-view polygon gets
                    // the same colour as its level's envelope and legend entry.
                    Brush[] brushes = ChartConstants.GetRedGradientColors(maxColors);
                    for (j = 0; j < nf; j++)
                    {
                        Brush brush = brushes[j % maxColors];

                        List<double> xs = db.GetList(String.Format("{0}.scenario.gfjet.o.{1}.x", scName, j));
                        List<double> ys = db.GetList(String.Format("{0}.scenario.gfjet.o.{1}.y", scName, j));

                        len = xs.Count;
                        double[] _xs = new double[len * 2];
                        double[] _ys = new double[len * 2];
                        for (k = 0; k < len; k++)
                        {
                            double xt = UnitTool.ToLen(xs[k]);
                            _xs[k] = xt;
                            _xs[len * 2 - 1 - k] = xt;

                            xt = UnitTool.ToLen(ys[k]);

                            _ys[k] = xt;
                            _ys[len * 2 - 1 - k] = -1.0 * xt;
                        }

                        chart.AddPolygonData(_xs.ToList(), _ys.ToList(), brush, false, false);
                    }

                    // The hashed outline is added last, after all level polygons.
                    chart.AddHashFilledPolygonData(xvalues.ToList(), yvalues.ToList(), false, false);

                    // This is the only place `section` gets a value, so it stays null on every
                    // path that skips this block.
                    section = chart.GetChart();
                }

            }
            catch (Exception ex)
            {
                Global.LogError(scName, "gfjet", chartTitle, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Plots the user noise-limit contours in plan view with one legend entry per contour. The
        /// vertical noise contours are then overlaid in matching colours without legend entries.
        /// Rows of the 2-D x and y arrays are individual contours and columns are their points.
        /// </summary>
        public static Section GetNoiseContoursChart(string scName)
        {
            string chartTitle = "Noise Contours Chart";
            
            Section section;
            DBManager db = SuperHelper.Db;
            try
            {
                int i;

                // The first element of the user sound z list is taken as the target elevation
                // shown in the title; an empty or missing list throws and is caught.
                double tGVal = UnitTool.ToLen(db.GetList(String.Format("{0}.scenario.gfjet.o.sound.user.z", scName))[0]);

                string m = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string title = "Noise Contours at User Specified Noise Limits" + String.Format(". Target elevation =  {0:#,0.00##} {1}", tGVal, m);

                string xLabel = String.Format("Downwind Distance. {0}", m);
                string yLabel = String.Format("Crosswind Distance. {0}", m);

                string modelName = Constants.Model_Name_Dict["gfjet"];

                BaseChartLongLegend chart = new BaseChartLongLegend(title, modelName, xLabel, yLabel);

                ArrayData dataYEntity;
                // If the lookup fails, `dataYEntity` has no array and `ToArray2` throws, so
                // missing noise data ends in the catch and a null section.
                db.TryGetArray(String.Format("{0}.scenario.gfjet.o.sound.user.poly.y", scName), out dataYEntity);
                double[,] yvalues = dataYEntity.ToArray2();

                ArrayData dataXEntity;
                db.TryGetArray(String.Format("{0}.scenario.gfjet.o.sound.user.poly.x", scName), out dataXEntity);
                double[,] xvalues = dataXEntity.ToArray2();

                // Sizes[0] is the contour count and Sizes[1] the points per contour, both taken
                // from the x array; the y array is assumed to have at least the same shape.
                int s1 = dataXEntity.Sizes[0];
                int s2 = dataXEntity.Sizes[1];

                int maxColors = s1 > 11 ? 11 : s1;
                Brush[] brushes = ChartConstants.GetRedGradientColors(maxColors);

                List<LegendData> legends = new List<LegendData>();

                for (i = 0; i < s1; i++)
                {
                    List<double> xs = new List<double>();
                    List<double> ys = new List<double>();

                    // Contour colours come from the fixed series palette by row index, not from
                    // the gradient computed above, so the palette must hold at least as many
                    // colours as there are contours.
                    Brush brush = ChartConstants.Series_Colors[i];
                    for (int j = 0; j < s2; j++)
                    {
                        xs.Add(UnitTool.ToLen(xvalues[i, j]));
                        ys.Add(UnitTool.ToLen(yvalues[i, j]));
                    }

                    chart.AddPolygonData(xs, ys, brush);

                    // Legend text is stored per contour index under sound.legend.{i}; a missing
                    // entry gives an empty title but still keeps the colour slot.
                    string dt = db.GetDesc(String.Format("{0}.scenario.gfjet.o.sound.legend.{1}", scName, i), "");
                    legends.Add(new LegendData() { Title = dt, Brush = brush });
                }


                // The same `dataYEntity`/`dataXEntity` variables are reused for the vertical
                // arrays, so the dimensions are re-read from the new x array below.
                db.TryGetArray(String.Format("{0}.scenario.gfjet.o.sound.user.poly.vertical.y", scName), out dataYEntity);
                yvalues = dataYEntity.ToArray2();

                db.TryGetArray(String.Format("{0}.scenario.gfjet.o.sound.user.poly.vertical.x", scName), out dataXEntity);
                xvalues = dataXEntity.ToArray2();

                int _s1 = dataXEntity.Sizes[0];
                int _s2 = dataXEntity.Sizes[1];

                maxColors = _s1 > 11 ? 11 : _s1;
                ChartConstants.GetRedGradientColors(maxColors);

                for (i = 0; i < _s1; i++)
                {
                    List<double> xs = new List<double>();
                    List<double> ys = new List<double>();

                    Brush brush = ChartConstants.Series_Colors[i];
                    for (int j = 0; j < _s2; j++)
                    {
                        xs.Add(UnitTool.ToLen(xvalues[i, j]));
                        ys.Add(UnitTool.ToLen(yvalues[i, j]));
                    }

                    // Row i of the vertical set reuses palette colour i, so it matches plan
                    // contour i and shares its legend entry.
                    chart.AddPolygonData(xs, ys, brush, false, false);
                }

                // Legends hold only the plan-view contours, set once after all polygons are added.
                chart.SetLegends(legends);

                section = chart.GetChart();
            }
            catch (Exception ex)
            {
                Global.LogError(scName, "gfjet", chartTitle, ex);
                section = null;
            }

            return section;
        }
        
        /// <summary>
        /// Mirror of `GetNoiseContoursChart` with the roles swapped: vertical contours (radial
        /// distance against elevation) are drawn with legend entries, and the plan-view contours
        /// are then overlaid in matching palette colours without entries.
        /// </summary>
        public static Section GetVerticalNoiseContoursChart(string scName)
        {
            Section section = null;
            string chartTitle = "Vertical Noise Contours Chart";
            
            DBManager db = SuperHelper.Db;
            try
            {
                int i;

                string m = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string title = "Vertical Noise Contours at User Specified Noise Limits";

                string xLabel = String.Format("Radial Distance. {0}", m);
                string yLabel = String.Format("Elevation. {0}", m);

                string modelName = Constants.Model_Name_Dict["gfjet"];

                BaseChartLongLegend chart = new BaseChartLongLegend(title, modelName, xLabel, yLabel);

                ArrayData dataYEntity;
                // A missing vertical array makes `ToArray2` throw, and the catch turns that into a
                // null section.
                db.TryGetArray(String.Format("{0}.scenario.gfjet.o.sound.user.poly.vertical.y", scName), out dataYEntity);
                double[,] yvalues = dataYEntity.ToArray2();

                ArrayData dataXEntity;
                db.TryGetArray(String.Format("{0}.scenario.gfjet.o.sound.user.poly.vertical.x", scName), out dataXEntity);
                double[,] xvalues = dataXEntity.ToArray2();

                int s1 = dataXEntity.Sizes[0];
                int s2 = dataXEntity.Sizes[1];

                int maxColors = s1 > 11 ? 11 : s1;
                ChartConstants.GetRedGradientColors(maxColors);

                List<LegendData> legends = new List<LegendData>();

                for (i = 0; i < s1; i++)
                {
                    List<double> xs = new List<double>();
                    List<double> ys = new List<double>();

                    Brush brush = ChartConstants.Series_Colors[i];
                    for (int j = 0; j < s2; j++)
                    {
                        xs.Add(UnitTool.ToLen(xvalues[i, j]));
                        ys.Add(UnitTool.ToLen(yvalues[i, j]));
                    }

                    chart.AddPolygonData(xs, ys, brush);

                    string dt = db.GetDesc(String.Format("{0}.scenario.gfjet.o.sound.legend.{1}", scName, i), "");
                    legends.Add(new LegendData() { Title = dt, Brush = brush });
                }


                // The plan-view arrays overwrite the vertical ones in the same variables; row i
                // again takes palette colour i so both sets share the legend built above.
                db.TryGetArray(String.Format("{0}.scenario.gfjet.o.sound.user.poly.y", scName), out dataYEntity);
                yvalues = dataYEntity.ToArray2();

                db.TryGetArray(String.Format("{0}.scenario.gfjet.o.sound.user.poly.x", scName), out dataXEntity);
                xvalues = dataXEntity.ToArray2();

                int _s1 = dataXEntity.Sizes[0];
                int _s2 = dataXEntity.Sizes[1];

                maxColors = _s1 > 11 ? 11 : _s1;
                ChartConstants.GetRedGradientColors(maxColors);

                for (i = 0; i < _s1; i++)
                {
                    List<double> xs = new List<double>();
                    List<double> ys = new List<double>();

                    Brush brush = ChartConstants.Series_Colors[i];
                    for (int j = 0; j < _s2; j++)
                    {
                        xs.Add(UnitTool.ToLen(xvalues[i, j]));
                        ys.Add(UnitTool.ToLen(yvalues[i, j]));
                    }

                    chart.AddPolygonData(xs, ys, brush, false, false);
                }

                chart.SetLegends(legends);
                section = chart.GetChart();
            }
            catch (Exception ex)
            {
                Global.LogError(scName, "gfjet", chartTitle, ex);
                section = null;
            }

            return section;
        }
        #endregion

        /// <summary>
        /// Draws two closed outlines, the outer flame bounds and the inner flame jet, from
        /// lower-edge and upper-edge series of the jet path. Every value is clamped to be
        /// non-negative before conversion.
        /// </summary>
        public static Section GetJetPathChart(string scName)
        {
            Section section = null;
            string chartTitle = "Jet Path Chart";

            DBManager db = SuperHelper.Db;
            try
            {
                int i, j;

                string m = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
                string t = "Jet Path";
                string x = String.Format("Downwind Distance. {0}", m);
                string y = String.Format("Elevation. {0}", m);

                string mn = Constants.Model_Name_Dict["gfjet"];

                BaseChartLongLegend c = new BaseChartLongLegend(t, mn, x, y);

                
                List<double> yles0, xles, yuws, xuws;
                List<double> yles, xels, yers, xers;
                List<IEntryData> pathEntries = db.GetLongData(String.Format("{0}.scenario.gfjet.o.plt.path", scName));

                // Without the packed record, the bounds come from the plain plt.path.* lists and
                // the inner outline from the plt.path.I.* lists. With it, elements 2 to 5 hold the
                // bounds and elements 6 to 9 the inner series.
                if (pathEntries == null)
                {
                    yles0 = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.LE", scName));
                    xles = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.XL", scName));
                    yuws = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.UE", scName));
                    xuws = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.XU", scName));

                    yles = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.I.LE", scName));
                    xels = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.I.XL", scName));
                    yers = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.I.UE", scName));
                    xers = db.GetList(String.Format("{0}.scenario.gfjet.o.plt.path.I.XU", scName));
                }
                else
                {
                    yles0 = (pathEntries[2] as ArrayData).DataList;
                    xles = (pathEntries[3] as ArrayData).DataList;
                    yuws = (pathEntries[4] as ArrayData).DataList;
                    xuws = (pathEntries[5] as ArrayData).DataList;

                    yles = (pathEntries[6] as ArrayData).DataList;
                    xels = (pathEntries[7] as ArrayData).DataList;
                    yers = (pathEntries[8] as ArrayData).DataList;
                    xers = (pathEntries[9] as ArrayData).DataList;
                }

                // `RemoveBelowZero` returns new lists, so the in-place unit conversions below
                // change only these copies and not the lists returned by the database.
                yles0 = RemoveBelowZero(yles0);
                xles = RemoveBelowZero(xles);
                yuws = RemoveBelowZero(yuws);
                xuws = RemoveBelowZero(xuws);

                yles = RemoveBelowZero(yles);
                xels = RemoveBelowZero(xels);
                yers = RemoveBelowZero(yers);
                xers = RemoveBelowZero(xers);

                // All eight series are indexed up to the length of the inner lower-edge list, so
                // each must have at least that many values or the loop throws.
                int len = yles.Count;
                double[] yvals = new double[len * 2];
                double[] xvals = new double[len * 2];
                double[] yvals0 = new double[len * 2];
                double[] xvals0 = new double[len * 2];

                for (i = 0; i < len; i++)
                {
                    yles0[i] = UnitTool.ToLen(yles0[i]);
                    xles[i] = UnitTool.ToLen(xles[i]);
                    yuws[i] = UnitTool.ToLen(yuws[i]);
                    xuws[i] = UnitTool.ToLen(xuws[i]);

                    yles[i] = UnitTool.ToLen(yles[i]);
                    xels[i] = UnitTool.ToLen(xels[i]);
                    yers[i] = UnitTool.ToLen(yers[i]);
                    xers[i] = UnitTool.ToLen(xers[i]);

                    // The names are crossed here and crossed back when the polygon is added, so in
                    // the end XL/XU give the horizontal positions and LE/UE the elevations.
                    yvals0[i] = xels[i];
                    xvals0[i] = yles[i];

                    xvals[i] = xles[i];
                    yvals[i] = yles0[i];
                }

                // The upper bound edge is appended in reverse to close the outer outline. Because
                // every value was clamped to zero or above, each reversed point is written.
                for (i = 0; i < len; i++)
                {
                    if (yuws[len - i - 1] >= 0)
                    {
                        yvals[i + len] = yuws[len - i - 1];
                        xvals[i + len] = xuws[len - i - 1];
                    }
                }

                // The inner outline is closed the same way: XU values reversed on the horizontal
                // and UE values reversed on the vertical.
                for (i = 0; i < len; i++)
                {
                    yvals0[i + len] = xers[len - i - 1];
                    xvals0[i + len] = yers[len - i - 1];
                }

                // The outer bounds polygon is added first and the inner flame polygon second, in
                // the same order as the two legend entries below.
                c.AddPolygonData(xvals.ToList(), yvals.ToList());
                c.AddPolygonData(yvals0.ToList(), xvals0.ToList());

                List<LegendData> legends = new List<LegendData>();

                // Legend colours are palette entries 0 and 1, listed in the order the two polygons
                // were added.
                legends.Add(new LegendData() { Title = "Flame Jet/Flare Bounds", Brush = ChartConstants.Series_Colors[0] });
                legends.Add(new LegendData() { Title = "Flame Jet/Flare", Brush = ChartConstants.Series_Colors[1] });

                c.SetLegends(legends);

                section = c.GetChart();
            }
            catch (Exception ex)
            {
                Global.LogError(scName, "gfjet", chartTitle, ex);
                section = null;
            }

            return section;
        }

        /// <summary>
        /// Returns a new list of the same length with every negative value replaced by 0; for
        /// [-1.5, 2, 0] it returns [0, 2, 0]. A null list throws when enumerated.
        /// </summary>
        public static List<double> RemoveBelowZero(List<double> dblList)
        {
            List<double> newlist = new List<double>();
            foreach (double dbl in dblList)
            {
                // NaN fails this test and is therefore written as 0, as are all negative values.
                if (dbl >= 0)
                {
                    newlist.Add(dbl);
                }
                else
                {
                    newlist.Add(0);
                }
            }

            return newlist;
        }
    }
}

/*
 * Turns a missile scenario's stored output series into WPF flow-document Sections that hold line
 * charts. Each public Get...Chart method first calls DoInit to reset the shared static legend list
 * and read the current display units. It then builds a key prefix from the scenario and model
 * names, reads one X series and one or two Y series from db, converts each value in place from SI
 * to the current unit, and passes the lists to FillChart. FillChart wraps them in a BaseChart and
 * returns its Section, or null when nothing was plotted. Any exception along the way is logged and
 * becomes a null result instead of propagating.
 */
using calnoVio.DBObj;
using calnoVio.Report.Common;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using static calnoVio.ScObj.UnitTool;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;



namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// The instance members only supply Key and an empty AfterRead. All chart building is static
    /// and shares the fields below, so each chart call depends on the state left by DoInit.
    /// </summary>
    class MissileChartHelper : ReadonlyObject
    {
        /// <summary>
        /// Source of every series the chart methods read through GetList. DoInit does not set it,
        /// so it must already hold an instance; if it is null, the GetList call throws inside the
        /// try, and the chart method logs the error and returns null.
        /// </summary>
        static DBManager db;
        /// <summary>
        /// Unit display strings are filled by DoInit from UnitTool's current units and used in axis
        /// titles and legends, so they reflect the unit setting at the time of the latest DoInit.
        /// </summary>
        static string strUnitDistance;
        /// <summary>
        /// Taken from Constants.Model_Name_Dict["missile"] in DoInit. It is passed to BaseChart for
        /// every chart and is also written into FillChart's error log.
        /// </summary>
        static string modelDesc;
        static string strUnitTime;
        static string strUnitVelocity;
        /// <summary>
        /// Recreated by DoInit. Each chart method then appends one or two entries before FillChart,
        /// so without the reset a second chart would also carry the previous chart's titles.
        /// </summary>
        static List<LegendData> legends;
        static List<double> dListX0;
        static List<double> dListY0;
        /// <summary>
        /// Reset to an empty list by DoInit. The single-series charts pass it as FillChart's
        /// optional second series, and its zero count makes FillChart add only one line.
        /// </summary>
        static List<double> dListY1;
        const string modelUnitSystem = "";

        /// <summary>
        /// Returns the class constant modelUnitSystem unchanged.
        /// </summary>
        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public MissileChartHelper(string name) : base(name, true)
        {

        }
        /// <summary>
        /// Fixed key for this object, the same whatever name is given to the constructor.
        /// </summary>
        public override string Key
        {
            get
            {
                return "scenario.missile";
            }
        }

        /// <summary>
        /// The static series properties carry ScAttribute names such as X, Z, ux and dux, which
        /// match suffixes the chart methods read from db; the chart methods themselves read db
        /// directly and do not use these properties.
        /// </summary>
        [ScAttribute("X", true, true)]
        static public List<double> DistanceList
        {
            get; set;
        }

        // Missile Elevation List
        [ScAttribute("Z", true, true)]
        static public List<double> ElevationList
        {
            get; set;
        }

        [ScAttribute("Time", true, true)]
        static public List<double> TimeList
        {
            get; set;
        }

        [ScAttribute("ux", true, true)]
        static public List<double> VelocityXList
        {
            get; set;
        }

        [ScAttribute("uy", true, true)]
        static public List<double> VelocityYList
        {
            get; set;
        }

        [ScAttribute("dux", true, true)]
        static public List<double> AccelXList
        {
            get; set;
        }

        [ScAttribute("duy", true, true)]
        static public List<double> AccelYList
        {
            get; set;
        }

        public override void AfterRead()
        {
        }

        /// <summary>
        /// Plots elevation (o.Z) against horizontal distance (o.X), both converted to the current
        /// length unit. It returns null if either list is missing or any step throws.
        /// </summary>
        public static System.Windows.Documents.Section GetTrajYVsXChart(string scName, string model)
        {
            Section chartSection = null;

            string chartName = string.Format("TRAJECTORY Y Vs X");
            try
            {
                // Must run before the titles are built, because it sets the unit strings used
                // below and empties the shared legend list that the next line appends to.
                DoInit();
                string strXAxisTitle = string.Format("Horizontal Distance. {0}", strUnitDistance);
                string strYAxisTitle = string.Format("Elevation. {0}", strUnitDistance);

                legends.Add(new LegendData() { Title = "Elevation. " + strUnitDistance });

                // Output current values
                string rootName = string.Format("{0}.scenario.{1}.", scName, model);
                // Example key: scName "S1" and model "m" give "S1.scenario.m.o.X". The loop below
                // overwrites each element of the returned list with its current-unit value.
                List<double> returnX0 = db.GetList(rootName + "o.X");
                // A missing X series skips the chart entirely, and null is returned without any
                // log entry.
                if (returnX0 != null)
                {
                    for (int i = 0; i < returnX0.Count; i++)
                    {
                        returnX0[i] = calnoVio.ScObj.UnitTool.Len_Type.SiToCurrent(returnX0[i]);
                    }

                    List<double> returnY0 = db.GetList(rootName + "o.Z");
                    if (returnY0 != null)
                    {
                        for (int i = 0; i < returnY0.Count; i++)
                        {
                            returnY0[i] = calnoVio.ScObj.UnitTool.Len_Type.SiToCurrent(returnY0[i]);
                        }


                        // dListY1 was just reset to an empty list by DoInit, so FillChart draws
                        // only the elevation line.
                        chartSection = FillChart(chartName, strXAxisTitle, strYAxisTitle,  returnX0, returnY0, legends, dListY1);
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged with scenario, model and chart name, and the caller receives
                // null instead of the exception.
                Helpers.Global.LogError(scName, model, chartName, e);
                chartSection = null;
            }

            return chartSection;
        }
        /// <summary>
        /// Plots elevation (o.Z) against time (o.TIME). Time is converted with Time_Type and
        /// elevation with Len_Type, and the result is null on a missing series or an exception.
        /// </summary>
        public static System.Windows.Documents.Section GetEvalVsTimeChart(string scName, string model)
        {
            Section chartSection = null;

            string chartName = string.Format("ELEVATION Vs TIME");
            try
            {
                DoInit();
                string strXAxisTitle = string.Format("Time. {0}", strUnitTime);
                string strYAxisTitle = string.Format("Elevation. {0}", strUnitDistance);
                legends.Add(new LegendData() { Title = "Elevation. " + strUnitDistance });


                // Output current values
                string rootName = string.Format("{0}.scenario.{1}.", scName, model);
                List<double> returnX0 = db.GetList(rootName + "o.TIME");
                if (returnX0 != null)
                {
                    for (int i = 0; i < returnX0.Count; i++)
                    {
                        returnX0[i] = calnoVio.ScObj.UnitTool.Time_Type.SiToCurrent(returnX0[i]);
                    }

                    List<double> returnY0 = db.GetList(rootName + "o.Z");
                    if (returnY0 != null)
                    {
                        for (int i = 0; i < returnY0.Count; i++)
                        {
                            returnY0[i] = calnoVio.ScObj.UnitTool.Len_Type.SiToCurrent(returnY0[i]);
                        }


                        chartSection = FillChart(chartName, strXAxisTitle, strYAxisTitle, returnX0, returnY0, legends, dListY1);
                    }
                }
            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model, chartName, e);
                chartSection = null;
            }

            return chartSection;
        }

        /// <summary>
        /// Same flow as GetEvalVsTimeChart, but the Y series is o.X, giving horizontal distance
        /// over time in the current length unit.
        /// </summary>
        public static System.Windows.Documents.Section GetHorizDistVsTimeChart(string scName, string model)
        {
            Section chartSection = null;

            string chartName = string.Format("HORIZONTAL DISTANCE VS TIME");
            try
            {
                DoInit();
                string strXAxisTitle = string.Format("Time. {0}", strUnitTime);
                string strYAxisTitle = string.Format("Horizontal Distance. {0}", strUnitDistance);
                legends.Add(new LegendData() { Title = "Horizontal Distance " + strUnitDistance });

                // Output current values
                string rootName = string.Format("{0}.scenario.{1}.", scName, model);
                List<double> returnX0 = db.GetList(rootName + "o.TIME");
                if (returnX0 != null)
                {
                    for (int i = 0; i < returnX0.Count; i++)
                    {
                        returnX0[i] = calnoVio.ScObj.UnitTool.Time_Type.SiToCurrent(returnX0[i]);
                    }

                    List<double> returnY0 = db.GetList(rootName + "o.X");
                    if (returnY0 != null)
                    {
                        for (int i = 0; i < returnY0.Count; i++)
                        {
                            returnY0[i] = calnoVio.ScObj.UnitTool.Len_Type.SiToCurrent(returnY0[i]);
                        }


                        chartSection = FillChart(chartName, strXAxisTitle, strYAxisTitle, returnX0, returnY0, legends, dListY1);
                    }
                }
            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model, chartName, e);
                chartSection = null;
            }

            return chartSection;






        }

        /// <summary>
        /// Plots both velocity components, o.ux and o.uy, against horizontal distance. All three
        /// lists must be non-null for a chart to be built, and both velocity series share the one
        /// converted X list.
        /// </summary>
        public static System.Windows.Documents.Section GetVelocityVsXChart(string scName, string model)
        {
            Section chartSection = null;

            string chartName = string.Format("VELOCITY Vs X");
            try
            {
                DoInit();
                string strXAxisTitle = string.Format("Horizontal Distance. {0}", strUnitDistance);
                string strYAxisTitle = string.Format("Velocity. {0}", strUnitVelocity);
                // The legend entries are appended X first, then Y, in the same order that ux and
                // uy are passed to FillChart as dListY0 and dListY1.
                legends.Add(new LegendData() { Title = "VELOCITY - X " + strUnitVelocity });
                legends.Add(new LegendData() { Title = "VELOCITY - Y " + strUnitVelocity });
                                 // Output current values
                string rootName = string.Format("{0}.scenario.{1}.", scName, model);
                List<double> returnX0 = db.GetList(rootName + "o.X");
                if (returnX0 != null)
                {
                    for (int i = 0; i < returnX0.Count; i++)
                    {
                        returnX0[i] = calnoVio.ScObj.UnitTool.Len_Type.SiToCurrent(returnX0[i]);
                    }

                    List<double> returnY0 = db.GetList(rootName + "o.ux");
                    if (returnY0 != null)
                    {
                        for (int i = 0; i < returnY0.Count; i++)
                        {
                            returnY0[i] = calnoVio.ScObj.UnitTool.Velocity_Type.SiToCurrent(returnY0[i]);
                        }

                        var returnY1 = db.GetList(rootName + "o.uy");
                        if (returnY1 != null)
                        {
                            for (int i = 0; i < returnY1.Count; i++)
                            {
                                returnY1[i] = calnoVio.ScObj.UnitTool.Velocity_Type.SiToCurrent(returnY1[i]);
                            }


                            // returnY1 goes in as the optional second series. If it came back
                            // empty, FillChart plots only the ux line.
                            chartSection = FillChart(chartName, strXAxisTitle, strYAxisTitle, returnX0, returnY0, legends, returnY1);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model, chartName, e);
                chartSection = null;
            }

            return chartSection;

        }

        /// <summary>
        /// Same as GetVelocityVsXChart but with o.TIME on the X axis, converted with Time_Type, and
        /// slightly longer legend titles.
        /// </summary>
        public static System.Windows.Documents.Section GetVelocityVsTimeChart(string scName, string model)
        {
            Section chartSection = null;

            string chartName = string.Format("VELOCITY Vs TIME");
            try
            {
                DoInit();
                string strXAxisTitle = string.Format("Time. {0}", strUnitTime);
                string strYAxisTitle = string.Format("Velocity. {0}", strUnitVelocity);
                legends.Add(new LegendData() { Title = "VELOCITY - X Component " + strUnitVelocity });
                legends.Add(new LegendData() { Title = "VELOCITY - Y Component " + strUnitVelocity });

                // Output current values
                string rootName = string.Format("{0}.scenario.{1}.", scName, model);
                List<double> returnX0 = db.GetList(rootName + "o.TIME");
                if (returnX0 != null)
                {
                    for (int i = 0; i < returnX0.Count; i++)
                    {
                        returnX0[i] = calnoVio.ScObj.UnitTool.Time_Type.SiToCurrent(returnX0[i]);
                    }

                    List<double> returnY0 = db.GetList(rootName + "o.ux");
                    if (returnY0 != null)
                    {
                        for (int i = 0; i < returnY0.Count; i++)
                        {
                            returnY0[i] = calnoVio.ScObj.UnitTool.Velocity_Type.SiToCurrent(returnY0[i]);
                        }

                        var returnY1 = db.GetList(rootName + "o.uy");
                        if (returnY1 != null)
                        {
                            for (int i = 0; i < returnY1.Count; i++)
                            {
                                returnY1[i] = calnoVio.ScObj.UnitTool.Velocity_Type.SiToCurrent(returnY1[i]);
                            }


                            chartSection = FillChart(chartName, strXAxisTitle, strYAxisTitle, returnX0, returnY0, legends, returnY1);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model, chartName, e);
                chartSection = null;
            }

            return chartSection;
        }

        /// <summary>
        /// Plots both acceleration components, o.dux and o.duy, against horizontal distance. The
        /// acceleration values are scaled with one combined factor instead of a per-value converter
        /// call.
        /// </summary>
        public static System.Windows.Documents.Section GetAccelVsXChart(string scName, string model)
        {
            Section chartSection = null;

            string chartName = string.Format("ACCELERATION Vs X");
            try
            {
                DoInit();
                string strXAxisTitle = string.Format("Horizontal Distance. {0}", strUnitDistance);
                // No acceleration unit is read; the title joins the velocity and time display
                // strings, e.g. a velocity unit V and time unit T give "ACCELERATION. V/T".
                string strYAxisTitle = string.Format("ACCELERATION. {0}/{1}", strUnitVelocity, strUnitTime);
                legends.Add(new LegendData() { Title = "ACCELERATION - X Component " + strUnitVelocity + "/" + strUnitTime });
                legends.Add(new LegendData() { Title = "ACCELERATION - Y Component " + strUnitVelocity + "/" + strUnitTime });

                // Output current values
                string rootName = string.Format("{0}.scenario.{1}.", scName, model);
                List<double> returnX0 = db.GetList(rootName + "o.X");
                if (returnX0 != null)
                {
                    for (int i = 0; i < returnX0.Count; i++)
                    {
                        returnX0[i] = calnoVio.ScObj.UnitTool.Len_Type.SiToCurrent(returnX0[i]);
                    }

                    List<double> returnY0 = db.GetList(rootName + "o.dux");

                    if (returnY0 != null)
                    {
                        // We need to convert to desired system procedurally
                        double scaleFactor = Velocity_Type.SiToCurrent(1.0) / Time_Type.SiToCurrent(1.0);

                        for (int i = 0; i < returnY0.Count; i++)
                        {
                            // Multiplying by this factor gives the right result only because both
                            // conversions are applied as pure scale factors of 1.0.
                            returnY0[i] = returnY0[i] * scaleFactor;
                        }

                        // The same factor is reused for the Y component, so both acceleration
                        // lines share one unit.
                        var returnY1 = db.GetList(rootName + "o.duy");
                        if (returnY1 != null)
                        {
                            for (int i = 0; i < returnY1.Count; i++)
                            {
                                returnY1[i] = returnY1[i] * scaleFactor;
                            }


                            chartSection = FillChart(chartName, strXAxisTitle, strYAxisTitle, returnX0, returnY0, legends, returnY1);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model, chartName, e);
                chartSection = null;
            }

            return chartSection;

        }

        /// <summary>
        /// Same as GetAccelVsXChart but with o.TIME on the X axis, converted with Time_Type, and
        /// "TIME" as the axis title.
        /// </summary>
        public static System.Windows.Documents.Section GetAccelVsTime(string scName, string model)

        {
            Section chartSection = null;

            string chartName = string.Format("ACCELERATION Vs TIME");
            try
            {
                DoInit();
                string strXAxisTitle = string.Format("TIME. {0}", strUnitTime);
                string strYAxisTitle = string.Format("ACCELERATION. {0}/{1}", strUnitVelocity, strUnitTime);
                legends.Add(new LegendData() { Title = "ACCELERATION - X Component " + strUnitVelocity + "/" + strUnitTime }) ;
                legends.Add(new LegendData() { Title = "ACCELERATION - Y Component " + strUnitVelocity + "/" + strUnitTime });

                // Output current values
                string rootName = string.Format("{0}.scenario.{1}.", scName, model);
                List<double> returnX0 = db.GetList(rootName + "o.TIME");
                if (returnX0 != null)
                {
                    for (int i = 0; i < returnX0.Count; i++)
                    {
                        returnX0[i] = calnoVio.ScObj.UnitTool.Time_Type.SiToCurrent(returnX0[i]);
                    }

                    List<double> returnY0 = db.GetList(rootName + "o.dux");

                    if (returnY0 != null)
                    {
                        // We need to convert to desired system procedurally
                        double scaleFactor = Velocity_Type.SiToCurrent(1.0) / Time_Type.SiToCurrent(1.0);

                        for (int i = 0; i < returnY0.Count; i++)
                        {
                            returnY0[i] = returnY0[i] * scaleFactor;
                        }

                        var returnY1 = db.GetList(rootName + "o.duy");
                        if (returnY1 != null)
                        {
                            for (int i = 0; i < returnY1.Count; i++)
                            {
                                returnY1[i] = returnY1[i] * scaleFactor;
                            }




                            chartSection = FillChart(chartName, strXAxisTitle, strYAxisTitle, returnX0, returnY0, legends, returnY1);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Helpers.Global.LogError(scName, model, chartName, e);
                chartSection = null;
            }

            return chartSection;


        }

        /// <summary>
        /// Builds one BaseChart from an X list and one or two Y lists, using modelDesc from the
        /// last DoInit. It returns the chart's Section, or null if X is null, no line data was
        /// recorded, or anything throws.
        /// </summary>
        public static System.Windows.Documents.Section FillChart(string strChartName,string strXAxisTitle, string strYAxisTitle,
                                        List<double> dListX0, List<double> dListY0,List<LegendData> legends, 
                                        List<double> dListY1 = null)
        {
            Section chartDocSec = null;

            try
            {
                // Only the X list is checked here; the Y lists are handed on to BaseChart as they
                // are.
                if (dListX0 != null)
                {
                    BaseChart chart = new BaseChart(strChartName, modelDesc, strXAxisTitle, strYAxisTitle,legends);
                    chart.AddLineData(dListX0, dListY0);

                    // The second line reuses the same X values, and it is added only when the list
                    // is non-null and has at least one value.
                    if (dListY1 != null && dListY1.Count > 0)
                    {
                        chart.AddLineData(dListX0, dListY1);
                    }

                    // GetChart is called only if BaseChart recorded line data; otherwise the
                    // method returns null.
                    if (chart.chartDataList.Count() > 0)
                    {
                        chartDocSec = chart.GetChart();
                    }
                }
            }
            catch (Exception e)
            {
                // This log entry names only the model description, not the scenario or chart, and
                // the caller receives null.
                Helpers.Global.writeLog(string.Format("Error in FillChart - Model = {0} ", modelDesc), false, e);
                chartDocSec = null;
            }

            return chartDocSec;
        }

        /// <summary>
        /// Prepares the shared static state for one chart: fresh legend and series lists, unit
        /// display strings for the current unit settings, and the model description. Every
        /// Get...Chart method calls it first.
        /// </summary>
        public static void DoInit()
        {
            try
            {
                // Fresh lists stop legend entries from a previous chart from carrying over into
                // this one.
                legends = new List<LegendData>();
                dListX0 = new List<double>();
                dListY0 = new List<double>();
                dListY1 = new List<double>();

                // Set Units
                strUnitDistance = calnoVio.ScObj.UnitTool.Len_Type.CurrentUnit.UnitDisplay;
                strUnitTime = calnoVio.ScObj.UnitTool.Time_Type.CurrentUnit.UnitDisplay;
                strUnitVelocity = calnoVio.ScObj.UnitTool.Velocity_Type.CurrentUnit.UnitDisplay;

                // Get Model Name
                modelDesc = Constants.Model_Name_Dict["missile"];
            }
            catch (Exception e)
            {
                // The failure is logged and swallowed, so the calling chart method carries on with
                // whatever state was set before the exception.
                Helpers.Global.writeLog("error in DoInit", false, e);
            }
        }
    }
}

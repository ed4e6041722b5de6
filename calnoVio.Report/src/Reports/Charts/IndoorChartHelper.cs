/*
 * Turns the indoor scenario's result series into printable chart sections. The list properties are
 * filled through their Sc attributes. Each chart method pairs one series as x values with another
 * as y values, builds axis titles and legend text, and passes them to PrintGraph, which wraps a
 * BaseChart and returns its Section. Unit text comes either from strings captured at construction
 * or from the first element's UnitDisplay. A chart method returns null when its y series is
 * missing or empty, when the chart ends up with no line data, or when any step throws, which
 * Global.LogError records. The lists must be populated before any chart method is called.
 */
namespace calnoVio.Report.Reports.Charts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using calnoVio.ioUnit;
    using calnoVio.Report.Reports.Charts.Common;
    using calnoVio.ScObj;
    using calnoVio.ScObj.Attributes;
    using Helpers;
    using calnoVio.Report.Common;
    using Constants = calnoVio.Report.Common.Constants;

    /// <summary>
    /// Builds the chart sections of the indoor scenario report.
    /// </summary>
    class IndoorChartHelper : ReadonlyObject
    {
        const string modelUnitSystem = "";

        /// <summary>
        /// These three unit labels are read from UnitTool once, when the instance is constructed. A
        /// later change of the current time, pressure or temperature unit does not alter the titles
        /// of charts built by this instance.
        /// </summary>
        private string timeUnitString = UnitTool.Time_Type.CurrentUnit.UnitDisplay;
        private string pressureUnitString = UnitTool.P_Type.CurrentUnit.UnitDisplay;
        private string temperatureUnitString = UnitTool.Temp_Type.CurrentUnit.UnitDisplay;
        /// <summary>
        /// Holds the series drawn by the two-line relief-device chart. It lives on the instance
        /// rather than inside that method, so each call appends two entries and the chart draws
        /// every entry present at that moment.
        /// </summary>
        private List<ChartXY> lstChartXY = new List<ChartXY>();

        /// <summary>
        /// Forwards the name to ReadonlyObject with a fixed true flag. No list is assigned here, so
        /// every list property stays null until it is set from outside.
        /// </summary>
        public IndoorChartHelper(string name)
            : base(name, true)
        {
        }

        /// <summary>
        /// Returns the constant modelUnitSystem unchanged; no instance state is consulted.
        /// </summary>
        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        /// <summary>
        /// Gets key.
        /// </summary>
        public override string Key
        {
            // The key is fixed and does not depend on the name passed to the constructor.
            get { return "scenario.indoor"; }
        }

        /// <summary>
        /// Gets or sets the Time List .
        /// </summary>
        [ScQuantityListAttribute("Time", true, UnitType = UnitConverter.TIME)]
        public List<Quantity> TimeList { get; set; }

        /// <summary>
        /// Gets or sets the Pressure List .
        /// </summary>
        [ScQuantityListAttribute("Pres", true, UnitType = UnitConverter.PRES)]
        public List<Quantity> PressList { get; set; }

        /// <summary>
        /// Gets or sets the Temperature List .
        /// </summary>
        [ScQuantityListAttribute("Temp", true, UnitType = UnitConverter.TEMP)]
        public List<Quantity> TempList { get; set; }

        /// <summary>
        /// Gets or sets the Flow List .
        /// </summary>
        [ScDivQuantityListAttribute("Flow", true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public List<DivQuantity> FlowList { get; set; }

        /// <summary>
        /// Plain double series with no unit attribute. FlowReductionFactor plots it directly as the
        /// y values, so it is charted with no conversion and no unit label.
        /// </summary>
        [ScAttribute("Fred", true, true)]
        public List<double> FredList { get; set; }

        /// <summary>
        /// Plotted as stored by ThermalInertiaHistory.
        /// </summary>
        [ScAttribute("phi", true, true)]
        public List<double> phiList { get; set; }

        /// <summary>
        /// Plotted as stored by CriticalPressureRatioHistory as a unitless ratio.
        /// </summary>
        [ScAttribute("Pcrit", true, true)]
        public List<double> PcritList { get; set; }

        /// <summary>
        /// Plotted as stored by IndoorCriticalTemperatureRatioHistory as a unitless ratio.
        /// </summary>
        [ScAttribute("Tcrit", true, true)]
        public List<double> TcritList { get; set; }
        /// <summary>
        /// A rate whose unit is a temperature difference per time. Its first element's UnitDisplay
        /// labels both temperature rise rate charts.
        /// </summary>
        [ScDivQuantityListAttribute("Tdot", true, UnitType1 = UnitConverter.DELTA_T, UnitType2 = UnitConverter.TIME)]
        public List<DivQuantity> TdotList { get; set; }
        /// <summary>
        /// A pressure-per-time rate. It is plotted as stored, without the conversion that PressList
        /// gets, and is labeled from its first element's unit.
        /// </summary>
        [ScDivQuantityListAttribute("Pdot", true, UnitType1 = UnitConverter.PRES, UnitType2 = UnitConverter.TIME)]
        public List<DivQuantity> PdotList { get; set; }
        /// <summary>
        /// Enclosure mass series used by EnclosureContentsMassHistory, which takes its unit label
        /// from the first element.
        /// </summary>
        [ScQuantityListAttribute("Mvap", true, UnitType = UnitConverter.MASS)]
        public List<Quantity> MvapList { get; set; }
        /// <summary>
        /// Pressure at the first relief device. The relief-device chart scales it by 1000000
        /// directly instead of calling ConvertMpaToPa.
        /// </summary>
        [ScQuantityListAttribute("p1rd", true, UnitType = UnitConverter.PRES)]
        public List<Quantity> P1rdList { get; set; }
        /// <summary>
        /// Pressure at the second relief device. It is scaled the same way as P1rdList and drawn as
        /// the second line.
        /// </summary>
        [ScQuantityListAttribute("p2rd", true, UnitType = UnitConverter.PRES)]
        public List<Quantity> P2rdList { get; set; }

        /// <summary>
        /// The override does nothing, so reading finishes without reshaping or validating the
        /// lists. Time and value series of different lengths reach the charts unchanged.
        /// </summary>
        public override void AfterRead()
        {

        }

        /// <summary>
        /// Returns true at the first nonzero element; for example, [0, 0, 1.5] returns true at the
        /// third value. An empty list or an all-zero list returns false, and a null list throws
        /// NullReferenceException because nothing here guards it.
        /// </summary>
        public bool HasData(List<double> list)
        {
            foreach (double d in list)
            {
                if (d != 0.0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Plots PressList against TimeList after passing the pressures through ConvertMpaToPa. The
        /// y-axis and legend show the pressure unit captured at construction, not a unit read from
        /// the values.
        /// </summary>
        public System.Windows.Documents.Section GetPressureHistory(string name, string model)
        {
            System.Windows.Documents.Section pressureSectionGraph = null;
            string convertType = "";
            try
            {
                List<double> xList = GetValsFromQuantity(TimeList);
                List<double> yList = GetValsFromQuantity(PressList);
                // Replaces the raw values with converted copies. If conversion throws partway,
                // ConvertMpaToPa returns only the values converted so far, so y can be shorter
                // than x.
                yList = ConvertMpaToPa(yList);

                // Every chart uses this same model description, looked up under the key "indoor",
                // and passes it to BaseChart as modelDesc.
                string title = Constants.Model_Name_Dict["indoor"];
                string txtTitle = "Pressure History";
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Enclosure Contents Pressure. {0}", pressureUnitString);
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Enclosure Contents Pressure. " + pressureUnitString });
                pressureSectionGraph = PrintGraph(xList, yList, txtTitle, title, strXAxisTitle, strYAxisTitle, legends);
            }
            catch (Exception ex) { Global.LogError(name, model, convertType, ex); pressureSectionGraph = null; }
            // A null return tells the caller there is no section to add. The convertType passed to
            // LogError is never changed from its initial value in any chart method.
            return pressureSectionGraph;

        }
        /// <summary>
        /// Follows the same steps as GetPressureHistory, but TempList is plotted without any
        /// conversion. It is labeled with the temperature unit captured at construction.
        /// </summary>
        public System.Windows.Documents.Section GetTemperatureHistory(string name, string model)
        {
            System.Windows.Documents.Section pressureSectionGraph = null;
            string convertType = "";
            try
            {
                List<double> xList = GetValsFromQuantity(TimeList);
                List<double> yList = GetValsFromQuantity(TempList);
                string title = Constants.Model_Name_Dict["indoor"];
                string txtTitle = "Temperature History";
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Enclosure Contents Temperature. {0}", temperatureUnitString);
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Enclosure Contents Temperature. " + temperatureUnitString });
                pressureSectionGraph = PrintGraph(xList, yList, txtTitle, title, strXAxisTitle, strYAxisTitle, legends);
            }
            catch (Exception ex) { Global.LogError(name, model, convertType, ex); pressureSectionGraph = null; }
            return pressureSectionGraph;

        }
        /// <summary>
        /// Plots pressure against temperature rather than time, so point i pairs TempList[i] with
        /// PressList[i]. Only the pressures are converted; the temperatures are used as stored.
        /// </summary>
        public System.Windows.Documents.Section GetPressureVsTemperature(string name, string model)
        {
            System.Windows.Documents.Section pressureSectionGraph = null;
            string convertType = "";
            try
            {
                List<double> xList = GetValsFromQuantity(TempList);
                List<double> yList = GetValsFromQuantity(PressList);
                yList = ConvertMpaToPa(yList);
                string title = Constants.Model_Name_Dict["indoor"];
                string txtTitle = "Pressure vs. Temperature";
                string strXAxisTitle = string.Format("Enclosure Contents Temperature {0}", temperatureUnitString);
                string strYAxisTitle = string.Format("Enclosure Contents Pressure {0}", pressureUnitString);
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Enclosure Contents Pressure " + pressureUnitString });
                pressureSectionGraph = PrintGraph(xList, yList, txtTitle, title, strXAxisTitle, strYAxisTitle, legends);

            }
            catch (Exception ex) { Global.LogError(name, model, convertType, ex); pressureSectionGraph = null; }
            return pressureSectionGraph;
        }
        /// <summary>
        /// Unlike the pressure and temperature charts, the flow unit is taken from FlowList's first
        /// element. A null FlowList gives an empty value list and a null unit, so PrintGraph
        /// returns null without the catch being reached.
        /// </summary>
        public System.Windows.Documents.Section GetVentingHistory(string name, string model)
        {
            System.Windows.Documents.Section pressureSectionGraph = null;
            string convertType = "";
            try
            {

                List<double> xList = GetValsFromQuantity(TimeList);
                List<double> yList = GetValsFromQuantity(FlowList);

                string title = Constants.Model_Name_Dict["indoor"];
                string txtTitle = "Venting History";
                string strXAxisTitle = string.Format("Time {0}", timeUnitString);
                // A null unit is formatted as nothing. An empty FlowList therefore produces the
                // title "Mass Flow Rate " with a trailing space, though no chart is built from it.
                string units = GetUnitsFromQuantity(FlowList);
                string strYAxisTitle = string.Format("Mass Flow Rate {0}", units);
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Total Mass Flow Rate " + units });

                pressureSectionGraph = PrintGraph(xList, yList, txtTitle, title, strXAxisTitle, strYAxisTitle, legends);

            }
            catch (Exception ex) { Global.LogError(name, model, convertType, ex); pressureSectionGraph = null; }
            return pressureSectionGraph;
        }
        /// <summary>
        /// FredList is used directly, without GetValsFromQuantity. A null FredList therefore
        /// reaches PrintGraph, whose null check returns a null section without throwing. The y-axis
        /// shows the fixed ratio text G/GMax instead of a unit.
        /// </summary>
        public System.Windows.Documents.Section FlowReductionFactor(string name, string model)
        {
            System.Windows.Documents.Section pressureSectionGraph = null;
            string convertType = "";
            try
            {

                List<double> xList = GetValsFromQuantity(TimeList);
                List<double> yList = FredList;

                string title = Constants.Model_Name_Dict["indoor"];
                string txtTitle = "Flow Reduction Factor History";
                string strXAxisTitle = string.Format("Time {0}", timeUnitString);
                string ratioTitle = "G/GMax";
                string strYAxisTitle = string.Format("{0}", ratioTitle);
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = string.Format("Flow Reduction Factor ({0}) ", ratioTitle) });
                pressureSectionGraph = PrintGraph(xList, yList, txtTitle, title, strXAxisTitle, strYAxisTitle, legends);

            }
            catch (Exception ex) { Global.LogError(name, model, convertType, ex); pressureSectionGraph = null; }
            return pressureSectionGraph;
        }
        /// <summary>
        /// phiList is plotted as stored. The y-axis title is a fixed formula string and the legend
        /// carries no unit.
        /// </summary>
        public System.Windows.Documents.Section ThermalInertiaHistory(string name, string model)
        {
            System.Windows.Documents.Section pressureSectionGraph = null;
            string convertType = "";
            try
            {

                List<double> xList = GetValsFromQuantity(TimeList);
                List<double> yList = phiList;

                string title = Constants.Model_Name_Dict["indoor"];
                string txtTitle = "Thermal Inertia History";
                string strXAxisTitle = string.Format("Time {0}", timeUnitString);
                string strYAxisTitle = "1+MV*CV/M*C";
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Thermal Inertia phi Factor" });
                pressureSectionGraph = PrintGraph(xList, yList, txtTitle, title, strXAxisTitle, strYAxisTitle, legends);

            }
            catch (Exception ex) { Global.LogError(name, model, convertType, ex); pressureSectionGraph = null; }
            return pressureSectionGraph;
        }
        /// <summary>
        /// Plots TdotList values against time, labeled with TdotList's first-element unit rather
        /// than a captured unit string.
        /// </summary>
        public System.Windows.Documents.Section TemperatureRiseRateHistory(string name, string model)
        {
            System.Windows.Documents.Section pressureSectionGraph = null;
            string convertType = "";
            try
            {
                string title = Constants.Model_Name_Dict["indoor"];
                List<double> xList = GetValsFromQuantity(TimeList);
                List<double> yList = GetValsFromQuantity(TdotList);
                string txtTitle = "Temperature Rise Rate History";
                string strXAxisTitle = string.Format("Time {0}", timeUnitString);
                string units = GetUnitsFromQuantity(TdotList);
                string strYAxisTitle = string.Format("Temperature Rise Rate {0}", units);
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Temperature Rise Rate " + units });
                pressureSectionGraph = PrintGraph(xList, yList, txtTitle, title, strXAxisTitle, strYAxisTitle, legends);
            }
            catch (Exception ex) { Global.LogError(name, model, convertType, ex); pressureSectionGraph = null; }
            return pressureSectionGraph;
        }

        /// <summary>
        /// PdotList values are plotted as stored; they do not pass through ConvertMpaToPa the way
        /// PressList does. The label comes from the first element's UnitDisplay.
        /// </summary>
        public System.Windows.Documents.Section PressureRiseRateHistory(string name, string model)
        {
            System.Windows.Documents.Section pressureSectionGraph = null;
            string convertType = "";
            try
            {
                string title = Constants.Model_Name_Dict["indoor"];

                List<double> xList = GetValsFromQuantity(TimeList);
                List<double> yList = GetValsFromQuantity(PdotList);
                string txtTitle = "Pressure Rise Rate History";
                string strXAxisTitle = string.Format("Time {0}", timeUnitString);
                string units = GetUnitsFromQuantity(PdotList);
                string strYAxisTitle = string.Format("Pressure Rise Rate {0}", units);
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Pressure Rise Rate " + units });
                pressureSectionGraph = PrintGraph(xList, yList, txtTitle, title, strXAxisTitle, strYAxisTitle, legends);
            }
            catch (Exception ex) { Global.LogError(name, model, convertType, ex); pressureSectionGraph = null; }
            return pressureSectionGraph;
        }
        /// <summary>
        /// Plots MvapList against time, with the mass unit taken from MvapList's first element.
        /// </summary>
        public System.Windows.Documents.Section EnclosureContentsMassHistory(string name, string model)
        {
            System.Windows.Documents.Section pressureSectionGraph = null;
            string convertType = "";
            try
            {
                string title = Constants.Model_Name_Dict["indoor"];
                List<double> xList = GetValsFromQuantity(TimeList);
                List<double> yList = GetValsFromQuantity(MvapList);
                string txtTitle = "Enclosure Contents Mass History";
                string strXAxisTitle = string.Format("Time {0}", timeUnitString);
                string units = GetUnitsFromQuantity(MvapList);
                string strYAxisTitle = string.Format("Enclosure Contents Mass {0}", units);
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Enclosure Contents Total Mass " + units });
                pressureSectionGraph = PrintGraph(xList, yList, txtTitle, title, strXAxisTitle, strYAxisTitle, legends);
            }
            catch (Exception ex) { Global.LogError(name, model, convertType, ex); pressureSectionGraph = null; }
            return pressureSectionGraph;
        }

        /// <summary>
        /// PcritList is used directly, so a null list yields a null section through PrintGraph's
        /// check. The ratio is shown with no unit text.
        /// </summary>
        public System.Windows.Documents.Section CriticalPressureRatioHistory(string name, string model)
        {
            System.Windows.Documents.Section sectionGraph = null;
            string convertType = "";
            try
            {
                string title = Constants.Model_Name_Dict["indoor"];
                List<double> xList = GetValsFromQuantity(TimeList);
                List<double> yList = PcritList;
                string txtTitle = "Critical Pressure Ratio History";
                string strXAxisTitle = string.Format("Time {0}", timeUnitString);
                string units = "";
                string strYAxisTitle = string.Format("P/Po {0}", units);
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Critical Pressure Ratio at Pipe Exit " + units });
                sectionGraph = PrintGraph(xList, yList, txtTitle, title, strXAxisTitle, strYAxisTitle, legends);
            }
            catch (Exception ex) { Global.LogError(name, model, convertType, ex); sectionGraph = null; }
            return sectionGraph;
        }
        /// <summary>
        /// Mirrors CriticalPressureRatioHistory but plots TcritList, again as a unitless ratio.
        /// </summary>
        public System.Windows.Documents.Section IndoorCriticalTemperatureRatioHistory(string name, string model)
        {
            System.Windows.Documents.Section pressureSectionGraph = null;
            string convertType = "";
            try
            {
                string title = Constants.Model_Name_Dict["indoor"];
                List<double> xList = GetValsFromQuantity(TimeList);
                List<double> yList = TcritList;
                string txtTitle = "Critical Temperature Ratio History";
                string strXAxisTitle = string.Format("Time {0}", timeUnitString);
                string units = "";
                string strYAxisTitle = string.Format("T/To {0}", units);
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Critical Temperature Ratio at Pipe Exit " + units });
                pressureSectionGraph = PrintGraph(xList, yList, txtTitle, title, strXAxisTitle, strYAxisTitle, legends);
            }
            catch (Exception ex) { Global.LogError(name, model, convertType, ex); pressureSectionGraph = null; }
            return pressureSectionGraph;

        }

        /// <summary>
        /// Pairs TempList[i] with TdotList[i] by index. The x-axis unit here comes from TempList's
        /// first element rather than from the temperature unit captured at construction.
        /// </summary>
        public System.Windows.Documents.Section TemperatureRiseRateVsTemperature(string name, string model)
        {
            System.Windows.Documents.Section pressureSectionGraph = null;
            string convertType = "";
            try
            {
                string title = Constants.Model_Name_Dict["indoor"];
                var qDataX = TempList;
                var qDataY = TdotList;
                List<double> xList = GetValsFromQuantity(qDataX);
                List<double> yList = GetValsFromQuantity(qDataY);
                string txtTitle = "Temperature Rise Rate vs Temperature";
                string units = GetUnitsFromQuantity(qDataX);
                string strXAxisTitle = string.Format("Enclosure Contents Temperature {0}", units);
                // Reassigning units after the x title is built keeps TempList's unit on the x-axis
                // and gives the y-axis and legend TdotList's unit.
                units = GetUnitsFromQuantity(qDataY);
                string strYAxisTitle = string.Format("Temperature Rise Rate {0}", units);
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Temperature Rise Rate " + units });
                pressureSectionGraph = PrintGraph(xList, yList, txtTitle, title, strXAxisTitle, strYAxisTitle, legends);

            }
            catch (Exception ex) { Global.LogError(name, model, convertType, ex); pressureSectionGraph = null; }
            return pressureSectionGraph;
        }

        /// <summary>
        /// Same pattern as TemperatureRiseRateVsTemperature, with PdotList as y. Neither series is
        /// converted.
        /// </summary>
        public System.Windows.Documents.Section PressureRiseRateVsTemperature(string name, string model)
        {
            System.Windows.Documents.Section pressureSectionGraph = null;
            string convertType = "";
            try
            {
                string title = Constants.Model_Name_Dict["indoor"];
                var qDataX = TempList;
                var qDataY = PdotList;
                List<double> xList = GetValsFromQuantity(qDataX);
                List<double> yList = GetValsFromQuantity(qDataY);
                string txtTitle = "Pressure Rise Rate vs Temperature";
                string units = GetUnitsFromQuantity(qDataX);
                string strXAxisTitle = string.Format("Enclosure Contents Temperature {0}", units);
                units = GetUnitsFromQuantity(qDataY);
                string strYAxisTitle = string.Format("Pressure Rise Rate {0}", units);
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Pressure Rise Rate " + units });
                pressureSectionGraph = PrintGraph(xList, yList, txtTitle, title, strXAxisTitle, strYAxisTitle, legends);
            }
            catch (Exception ex) { Global.LogError(name, model, convertType, ex); pressureSectionGraph = null; }
            return pressureSectionGraph;
        }

        /// <summary>
        /// Draws two lines that share the time axis, using the multi-series PrintGraph overload.
        /// Both pressure lists are scaled by 1000000 in place; for example, 0.25 becomes 250000.
        /// The axis label uses the pressure unit captured at construction.
        /// </summary>
        public System.Windows.Documents.Section Pressure_HistoryAtInletOf1stAnd2ndReliefDevices(string name, string model)
        {
            System.Windows.Documents.Section pressureSectionGraph = null;
            string convertType = "";
            try
            {
                string title = Constants.Model_Name_Dict["indoor"];
                var tDataList = TimeList;
                var p1Datalist = P1rdList;
                var p2Datalist = P2rdList;
                List<double> timeList = GetValsFromQuantity(tDataList);
                List<double> pressure1List = GetValsFromQuantity(p1Datalist);
                List<double> pressure2List = GetValsFromQuantity(p2Datalist);
                // The loop bound is the source list's count, which matches the value list because
                // GetValsFromQuantity adds one value per element. A null P1rdList makes Count
                // throw, and the outer catch turns that into a null section.
                for (int i = 0; i < p1Datalist.Count; i++)
                {
                    pressure1List[i] = pressure1List[i] * 1000000;
                }
                for (int i = 0; i < p2Datalist.Count; i++)
                {
                    pressure2List[i] = pressure2List[i] * 1000000;
                }
                // Both ChartXY objects reference the same timeList instance as their XList.
                var chartXY1 = new ChartXY();
                chartXY1.XList = timeList;
                chartXY1.YList = pressure1List;
                lstChartXY.Add(chartXY1);
                var chartXY2 = new ChartXY();
                chartXY2.XList = timeList;
                chartXY2.YList = pressure2List;
                lstChartXY.Add(chartXY2);
                string txtTitle = "Pressure History at Inlet of 1st and 2nd Relief Devices";
                // The time unit is read from TimeList's first element, whereas the other time
                // charts use the captured timeUnitString.
                string xAxisUnits = GetUnitsFromQuantity(tDataList);
                string yAxisUnits = pressureUnitString;
                string strXAxisTitle = string.Format("Time {0}", xAxisUnits);
                string strYAxisTitle = string.Format("Pressure at Relief Devices Inlet {0}", yAxisUnits);
                List<LegendData> legends = new List<LegendData>();
                legends.Add(new LegendData { Title = "Pressure at Inlet of 1st Relief Device  " + yAxisUnits });
                legends.Add(new LegendData { Title = "Pressure at Inlet of 2nd Relief Device  " + yAxisUnits });
                // Passes the instance-level list, so every ChartXY it currently holds is drawn on
                // this chart.
                pressureSectionGraph = PrintGraph(lstChartXY, txtTitle, title, strXAxisTitle, strYAxisTitle, legends);
            }
            catch (Exception ex) { Global.LogError(name, model, convertType, ex); pressureSectionGraph = null; }
            return pressureSectionGraph;
        }


        /// <summary>
        /// Builds a new list and leaves the input untouched. Each value is copied into a local and
        /// converted by reference through UnitConverter.Convert, with the pressure type and the
        /// unit indices 9 and 11. A null input or a failing conversion is logged, and the values
        /// converted before the failure are returned, so the result may be empty or shorter than
        /// the input.
        /// </summary>
        public List<double> ConvertMpaToPa(List<double> dblValsList)
        {
            List<double> progressAndPercentageList = new List<double>();
            try
            {
                foreach (double dblVal in dblValsList)
                {
                    double valInPa = dblVal;
                    UnitConverter.Convert(UnitConverter.PRES, 9, 11, ref valInPa);
                    progressAndPercentageList.Add(valInPa);
                }
            }
            catch (Exception ex) { Helpers.Global.writeLog("Error in Convert Mpa To Pa", false, ex); }
            return progressAndPercentageList;
        }

        /// <summary>
        /// Copies each Val in order. A null list is logged and yields an empty result. A null
        /// element stops the copy at that point, and the values read so far are returned.
        /// </summary>
        public List<double> GetValsFromQuantity(List<Quantity> qList)
        {
            List<double> progressAndPercentageList = new List<double>();
            try
            {
                foreach (Quantity q in qList)
                {
                    progressAndPercentageList.Add(q.Val);
                }
            }
            catch (Exception ex) { Global.writeLog("Error in Get Vals From Quantity", false, ex); }
            return progressAndPercentageList;
        }
        /// <summary>
        /// Reads the unit label from the first element only, so every element of the series is
        /// shown in that one unit. An empty or null list is logged and returns null, which
        /// string.Format and string concatenation render as nothing in titles.
        /// </summary>
        public string GetUnitsFromQuantity(List<Quantity> qList)
        {
            string progressAndPercentageList = null;
            try
            {
                progressAndPercentageList = qList[0].UnitDisplay;
            }
            catch (Exception ex) { Global.writeLog("Error in Get Units From Quantity", false, ex); progressAndPercentageList = null; }
            return progressAndPercentageList;
        }

        /// <summary>
        /// Same behavior as the Quantity overload, for rate series such as FlowList, TdotList and
        /// PdotList. The compiler picks between the two overloads by the list's element type.
        /// </summary>
        public List<double> GetValsFromQuantity(List<DivQuantity> qList)
        {
            List<double> progressAndPercentageList = new List<double>();
            try
            {
                foreach (DivQuantity q in qList)
                {
                    progressAndPercentageList.Add(q.Val);
                }
            }
            catch (Exception ex) { Global.writeLog("Error in Get Vals From Quantity", false, ex); }
            return progressAndPercentageList;
        }
        /// <summary>
        /// DivQuantity counterpart of the unit lookup. It logs under its own message text and
        /// returns null on an empty or null list.
        /// </summary>
        public string GetUnitsFromQuantity(List<DivQuantity> qList)
        {
            string progressAndPercentageList = null;
            try
            {
                progressAndPercentageList = qList[0].UnitDisplay;
            }
            catch (Exception ex) { Global.writeLog("Error in Get Units From Quantity2", false, ex); progressAndPercentageList = null; }
            return progressAndPercentageList;
        }
        /// <summary>
        /// Only the y list is checked: a null or empty y list returns null before any BaseChart is
        /// built. Exceptions are not caught here; they propagate to the calling chart method's
        /// catch.
        /// </summary>
        public System.Windows.Documents.Section PrintGraph(List<double> lstdblXVals, List<double> lstdblYVals,
            string strTitle, string modelDesc, string xAxisTitle, string yAxisTitle, List<LegendData> legends)
        {
            System.Windows.Documents.Section pressureSectionGraph = null;
            if (lstdblYVals != null && lstdblYVals.Count() > 0)
            {
                BaseChart pressChart = new BaseChart(strTitle, modelDesc, xAxisTitle, yAxisTitle, legends);
                pressChart.AddLineData(lstdblXVals, lstdblYVals);
                // The section is returned only if AddLineData left something in chartDataList, so
                // a line the chart declines to add also yields null.
                if (pressChart.chartDataList.Count() > 0)
                {
                    pressureSectionGraph = pressChart.GetChart();

                }
            }
            return pressureSectionGraph;
        }

        /// <summary>
        /// Adds one line per ChartXY, in list order, to a single chart. A null lstChartVals throws
        /// from Count, and the caller's catch handles it.
        /// </summary>
        public System.Windows.Documents.Section PrintGraph(List<ChartXY> lstChartVals,
            string strTitle, string modelDesc, string xAxisTitle, string yAxisTitle, List<LegendData> legends)
        {
            System.Windows.Documents.Section pressureSectionGraph = null;
            if (lstChartVals.Count() > 0)
            {
                BaseChart pressChart = new BaseChart(strTitle, modelDesc, xAxisTitle, yAxisTitle, legends);
                foreach (ChartXY chartXY in lstChartVals)
                {
                    pressChart.AddLineData(chartXY.XList, chartXY.YList);
                }

                if (pressChart.chartDataList.Count() > 0)
                {

                    pressureSectionGraph = pressChart.GetChart();

                }
            }
            return pressureSectionGraph;
        }

    }

}

/*
 * Builds the report charts for one m2p scenario and returns each one as a WPF document Section.
 * Output series arrive in two ways: as list properties tagged with ScAttribute keys, and as lists
 * read from the database by name, such as "<scenario>.scenario.m2p.o.Time". AfterRead caches the
 * vessel heat-transfer area and the energy lists. DoConversions then refills private
 * unit-converted lists, and every chart built with BaseChart or BaseChartLongLegend calls it
 * before plotting against TimeList or TempList. The composition and piping charts read the
 * database on each call and pass whole series lists to BaseLineChart. DrawCharts asks the report
 * arguments which charts are wanted and appends each non-null Section in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using calnoVio.DBObj;
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using Helpers;
using calnoVio.Report.Model;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ReportCommon;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Collects the output series of one scenario and builds each report chart as a WPF document
    /// Section. Every chart method returns null when it has nothing to plot or when it fails, so
    /// that one bad chart never stops the rest of the report.
    /// </summary>
    public class M2pChartHelper : ReadonlyObject
    {
        /// <summary>
        /// theUnitSystem returns this value unchanged. No other member of this class reads it, so
        /// changing it affects only callers of theUnitSystem.
        /// </summary>
        private const string modelUnitSystem = "flow";

        /// <summary>
        /// This holds a second copy of the scenario name passed to the constructor. DrawCharts
        /// passes it to each OverlayPTPhaseEnvelopeChartHelper, both as the constructor argument
        /// and as the first argument of the phase chart call. Every other method builds its
        /// database keys from the inherited Name instead.
        /// </summary>
        private string strName = string.Empty;

        /// <summary>
        /// TimeList is the x axis for nearly every BaseChart in this class. It starts empty, and
        /// DoConversions clears and refills it on each call, so it always holds the converted time
        /// points of the latest pass. Because the list object itself is kept, references taken by a
        /// chart earlier point to the same list that a later DoConversions clears.
        /// </summary>
        private List<double> TimeList = new List<double>();
        /// <summary>
        /// This holds the converted absolute temperatures. It is the x axis for the "versus
        /// temperature" charts and the y axis of the temperature history chart. It pairs with
        /// TimeList by index because both are filled in the same loop iteration.
        /// </summary>
        private List<double> TempList = new List<double>();
        /// <summary>
        /// This holds the vessel pressures converted from MPa to the current pressure unit. The
        /// vessel pressure charts plot it, and the backpressure chart copies it unchanged into a
        /// new list.
        /// </summary>
        private List<double> PressList = new List<double>();
        /// <summary>
        /// This holds the bottom pressures, converted exactly as PressList is. It appears only in
        /// the charts that also show PressList, where each series is tested separately with
        /// HasData.
        /// </summary>
        private List<double> PressBottomList = new List<double>();
        /// <summary>
        /// This holds the temperature rise rates in current temperature units per current time
        /// unit. DoConversions scales it with dTu / u, so no temperature offset enters it.
        /// </summary>
        private List<double> TdotList = new List<double>();
        /// <summary>
        /// This holds the pressure rise rates after UnitTool.ToAbsoluteP and division by u. Both
        /// rate charts label it with absPressUnitString rather than pressureUnitString.
        /// </summary>
        private List<double> PdotList = new List<double>();
        /// <summary>
        /// This holds the fire heat input in the current power unit. The heat input chart adds it
        /// without a HasData test.
        /// </summary>
        private List<double> QFireList = new List<double>();
        /// <summary>
        /// This holds the fire heat flux, which is each QFireList value divided by vArea.Val. For
        /// example, 1000 in the power unit over an area of 40 stores 25.
        /// </summary>
        private List<double> QFireFluxList = new List<double>();
        /// <summary>
        /// This list is cleared on every DoConversions pass and refilled only when QFluidListOrg is
        /// non-null. Otherwise it stays empty, HasData returns false for it, and the jacket lines
        /// are left out of both heat charts.
        /// </summary>
        private List<double> QFluidList = new List<double>();

        /// <summary>
        /// GetPressureVsTemperatureChart assigns this field and the three below on each call, using
        /// whatever SuperHelper.Db.GetList returns. The empty lists created here therefore last
        /// only until that chart is drawn.
        /// </summary>
        private List<double> DesignTList = new List<double>();
        private List<double> DesignPMinList = new List<double>();
        private List<double> DesignPMin10List = new List<double>();
        private List<double> DesignPMin21List = new List<double>();

        /// <summary>
        /// These unit display strings are read once, by the field initializers, when the object is
        /// constructed. The labels and legends use these cached strings. DoConversions and the
        /// per-point conversions ask UnitTool for the current unit on every call, and dTu is fixed
        /// at construction just as these strings are.
        /// </summary>
        private string lengthUnitString = UnitTool.Len_Type.CurrentUnit.UnitDisplay;
        private string timeUnitString = UnitTool.Time_Type.CurrentUnit.UnitDisplay;
        private string pressureUnitString = UnitTool.P_Type.CurrentUnit.UnitDisplay;
        /// <summary>
        /// The absolute pressure unit string labels only the two pressure rise rate charts. This
        /// matches the UnitTool.ToAbsoluteP conversion applied to PdotList. Every other pressure
        /// label uses pressureUnitString.
        /// </summary>
        private string absPressUnitString = UnitTool.GetAbsolutePUnit();
        private string tempUnitString = UnitTool.Temp_Type.CurrentUnit.UnitDisplay;
        private string powerUnitString = UnitTool.Power_Type.CurrentUnit.UnitDisplay;
        private string areaUnitString = UnitTool.Area_Type.CurrentUnit.UnitDisplay;
        private string energyUnitString = UnitTool.Energy_Type.CurrentUnit.UnitDisplay;
        private string massUnitString = UnitTool.Mass_Type.CurrentUnit.UnitDisplay;
        /// <summary>
        /// The model description is looked up once with the key "m2p". It is passed as the second
        /// constructor argument of every chart in this class, both BaseChart and BaseLineChart.
        /// </summary>
        private string modelDesc = Constants.Model_Name_Dict["m2p"];
        private string volumeUnitString = UnitTool.Vol_Type.CurrentUnit.UnitDisplay;
        private string velocityUnitString = UnitTool.Velocity_Type.CurrentUnit.UnitDisplay;
        private string forceUnitString = UnitTool.Force_Type.CurrentUnit.UnitDisplay;

        /// <summary>
        /// This is the size of one kelvin step in the current temperature unit. Taking the
        /// difference of two converted values cancels any offset. Kelvin and Celsius give 1.0;
        /// Fahrenheit and Rankine give 1.8.
        /// </summary>
        double dTu = UnitTool.Temp_Type.SiToCurrent(273.15 + 1.0) - UnitTool.Temp_Type.SiToCurrent(273.15);

        /// <summary>
        /// The name goes to the base ReadonlyObject constructor and is also kept in strName. The
        /// inherited Name is what AfterRead, Rdat and the database queries use.
        /// </summary>
        public M2pChartHelper(string name) : base(name)
        {
            this.strName = name;
        }

        /// <summary>
        /// This returns the constant "flow" and reads no scenario data, so it can be called before
        /// AfterRead.
        /// </summary>
        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        #region Scenario Module Output Fields for Charts
        /// <summary>
        /// The same ScAttribute keys ("FlowG", "2.FlowG", "3.FlowG", "bot.FlowG" and the FlowL set)
        /// appear again below on FlowGList, SecFlowGList and the other venting properties. The
        /// venting chart reads those later properties.
        /// </summary>
        [ScAttribute("FlowG", true, true)]
        public List<double> FlowG_list1 { get; set; }
        [ScAttribute("2.FlowG", true, true)]
        public List<double> FlowG_list_sec { get; set; }
        [ScAttribute("3.FlowG", true, true)]
        public List<double> FlowG_list_tier { get; set; }
        [ScAttribute("bot.FlowG", true, true)]
        public List<double> FlowG_list_bot { get; set; }
        [ScAttribute("FlowL", true, true)]
        public List<double> FlowL_list1 { get; set; }
        [ScAttribute("2.FlowL", true, true)]
        public List<double> FlowL_list_sec { get; set; }
        [ScAttribute("3.FlowL", true, true)]
        public List<double> FlowL_list_tier { get; set; }
        [ScAttribute("bot.FlowL", true, true)]
        public List<double> FlowL_list_bot { get; set; }
        [ScAttribute("FPFlowG", true, true)]
        public List<double> FPFlowG_list1 { get; set; }
        [ScAttribute("FPFlowL", true, true)]
        public List<double> FPFlowL_list1 { get; set; }
        /// <summary>
        /// The per-component piping charts read entries named ".PCvap.{j}", one per component index
        /// j, straight from the database. They do not read these list properties.
        /// </summary>
        [ScAttribute("PCvap", true, true)]
        public List<double> PCvap_list1 { get; set; }
        [ScAttribute("2.PCvap", true, true)]
        public List<double> PCvap_list_sec { get; set; }
        [ScAttribute("3.PCvap", true, true)]
        public List<double> PCvap_list_tier { get; set; }
        [ScAttribute("bot.PCvap", true, true)]
        public List<double> PCvap_list_bot { get; set; }

        /// <summary>
        /// TimeListOrg is the source of TimeList and the bound of the DoConversions loop. If it is
        /// null, the loop header throws inside that method's try; the exception is logged and
        /// DoConversions still returns true with the target lists left empty.
        /// </summary>
        [ScAttribute("Time", true, true)] // sec 
        public List<double> TimeListOrg { get; set; }

        /// <summary>
        /// DoConversions converts these kelvin values with Temp_Type.SiToCurrent, which includes
        /// the unit offset. AfterRead also reads this list's Count. If the list is null at that
        /// point, the comparison throws, the catch logs it, and hasVesselEnergy stays false.
        /// </summary>
        [ScAttribute("Temp", true, true)] // K 
        public List<double> TempListOrg { get; set; }

        /// <summary>
        /// DoConversions passes these values to P_Type.ToCurrent with UnitConverter.MPA as the
        /// source unit. The bottom pressure list below is converted the same way.
        /// </summary>
        [ScAttribute("Pres", true, true)] // bar, a 
        public List<double> PressListOrg { get; set; }

        /// <summary>
        /// This list is converted into PressBottomList. Only the bottom-pressure chart and the
        /// backpressure chart plot that list, each beside PressList.
        /// </summary>
        [ScAttribute("Presb", true, true)] // bar, a 
        public List<double> PressBottomListOrg { get; set; }

        /// <summary>
        /// The vapor mole fraction chart plots this list as stored against TimeList, with no unit
        /// conversion. The three pvof lists below supply that chart's piping exit lines.
        /// </summary>
        [ScAttribute("vof", true, true)] // mole fraction
        public List<double> VofList { get; set; }

        /// <summary>
        /// This list supplies the "Primary piping exit" line of the vapor mole fraction chart. It
        /// is skipped when it is null or all zero.
        /// </summary>
        [ScAttribute("pvof", true, true)] // mole fraction
        public List<double> VofP1List { get; set; }

        [ScAttribute("2.pvof", true, true)] // mole fraction
        public List<double> VofP2List { get; set; }

        [ScAttribute("3.pvof", true, true)] // mole fraction
        public List<double> VofP3List { get; set; }

        /// <summary>
        /// DoConversions multiplies each rate by dTu and divides it by u. This rescales the
        /// temperature step and the time step separately, so the unit offset never enters the
        /// result.
        /// </summary>
        [ScAttribute("dT", true, true)] // K/sec 
        public List<double> TdotListOrg { get; set; }

        /// <summary>
        /// DoConversions passes each value to UnitTool.ToAbsoluteP and divides the result by u.
        /// That gives pressure per current time unit.
        /// </summary>
        [ScAttribute("dP", true, true)] // Pa/sec 
        public List<double> PdotListOrg { get; set; }

        /// <summary>
        /// DoConversions converts this list into QFireList and then divides the converted value by
        /// vArea.Val to fill QFireFluxList. Both lists depend on every point here.
        /// </summary>
        [ScAttribute("Qfire", true, true)] // W 
        public List<double> QFireListOrg { get; set; }

        /// <summary>
        /// This list is optional. When it is null, DoConversions skips QFluidList and
        /// QFluidFluxList for every point, and the jacket lines are left out of the heat charts.
        /// </summary>
        [ScAttribute("Qfluid", true, true)] // W 
        public List<double> QFluidListOrg { get; set; }

        /// <summary>
        /// This list is optional. When it is non-null, DoConversions converts each point into
        /// QinsList and also writes element i of QinsFluxListOrg.
        /// </summary>
        [ScAttribute("Qins", true, true)] // W 
        public List<double> QinsListOrg { get; set; }

        /// <summary>
        /// Unlike the other conversion targets, QinsList is a tagged property rather than a private
        /// field. DoConversions requires it to be non-null, clears it, and refills it from
        /// QinsListOrg when that list exists. The heat input and heat flux charts then read it.
        /// </summary>
        [ScAttribute("Qins", true, true)] // W 
        public List<double> QinsList { get; set; }
        /// <summary>
        /// This property carries the same "Qfire" key as QFireListOrg. The heat flux chart plots
        /// the private QFireFluxList built in DoConversions instead of this list.
        /// </summary>
        [ScAttribute("Qfire", true, true)] // W 
        public List<double> QFireFluxListOrg { get; set; }

        /// <summary>
        /// DoConversions writes this list by index (element i set to QFluidList[i] / vArea.Val)
        /// instead of appending to it. When QFluidListOrg is present, this list must already hold
        /// at least as many points as TimeListOrg.
        /// </summary>
        [ScAttribute("Qfluid", true, true)] // W 
        public List<double> QFluidFluxList { get; set; }

        /// <summary>
        /// DoConversions also writes this list by index, setting element i to QinsListOrg[i] /
        /// vArea.Val. The same length rule applies whenever QinsListOrg is non-null.
        /// </summary>
        [ScAttribute("Qins", true, true)] // W 
        public List<double> QinsFluxListOrg { get; set; }

        /// <summary>
        /// This is the total mass flow in kg/s, plotted first in the venting chart after
        /// UnitTool.ToMassPerTime. The overall flow chart does not read this property. It declares
        /// a local of the same name and fills it from the database key ".o.FlowT".
        /// </summary>
        [ScAttribute("FlowT", true, true)] // kg/sec
        public List<double> FlowTList { get; set; }

        /// <summary>
        /// These four vapor flows (primary, secondary, tertiary and bottom) are each converted into
        /// a new list in the venting chart. Each is skipped when it is null or all zero.
        /// </summary>
        [ScAttribute("FlowG", true, true)] // kg/sec
        public List<double> FlowGList { get; set; }

        [ScAttribute("2.FlowG", true, true)] // kg/sec
        public List<double> SecFlowGList { get; set; }

        [ScAttribute("3.FlowG", true, true)] // kg/sec
        public List<double> TierFlowGList { get; set; }

        [ScAttribute("bot.FlowG", true, true)] // kg/sec
        public List<double> BotFlowGList { get; set; }

        /// <summary>
        /// These are the liquid counterparts of the vapor flows above. The venting chart adds them
        /// after all the vapor lines, in the same pipe order.
        /// </summary>
        [ScAttribute("FlowL", true, true)] // kg/sec
        public List<double> FlowLList { get; set; }

        [ScAttribute("2.FlowL", true, true)] // kg/sec
        public List<double> SecFlowLList { get; set; }

        [ScAttribute("3.FlowL", true, true)] // kg/sec
        public List<double> TierFlowLList { get; set; }

        [ScAttribute("bot.FlowL", true, true)] // kg/sec
        public List<double> BotFlowLList { get; set; }

        /// <summary>
        /// These are the flow reduction factors for the four piping paths. They are copied into new
        /// lists and plotted unchanged on the "G/Gmax" axis.
        /// </summary>
        [ScAttribute("Cd", true, true)] // [-] 
        public List<double> CdList { get; set; }

        [ScAttribute("2.Cd", true, true)] // [-] 
        public List<double> SecondaryCdList { get; set; }

        [ScAttribute("3.Cd", true, true)] // [-] 
        public List<double> TertiaryCdList { get; set; }

        [ScAttribute("bot.Cd", true, true)] // [-] 
        public List<double> BotCdList { get; set; }

        /// <summary>
        /// The fill level chart reads this fraction. It turns each point into a vapor percentage
        /// and a liquid percentage, and a single HasData test on this list decides both lines.
        /// </summary>
        [ScAttribute("void", true, true)] // [-] 
        public List<double> VoidList { get; set; }

        /// <summary>
        /// The liquid height chart converts these heights from metres with UnitTool.ToLen. That
        /// chart calls Count() on this list without first testing it for null.
        /// </summary>
        [ScAttribute("zliq", true, true)] // m 
        public List<double> ZliqList { get; set; }

        /// <summary>
        /// The mass-versus-time and mass-versus-temperature charts both read Mliq, Mvap and Mtot.
        /// Each converts the values into a new list with UnitTool.ToMass, so these properties keep
        /// their kilogram values across draws.
        /// </summary>
        [ScAttribute("Mliq", true, true)] // kg 
        public List<double> MliqList { get; set; }

        [ScAttribute("Mvap", true, true)] // kg 
        public List<double> MvapList { get; set; }

        [ScAttribute("Mtot", true, true)] // kg 
        public List<double> MtotList { get; set; }

        /// <summary>
        /// The STP chart converts these values with UnitTool.ToVolPerTime into a new list. It is
        /// the only series in that chart, so an all-zero list means no chart.
        /// </summary>
        [ScAttribute("energy.dV(STP)", true, true)] // m3/sec 
        public List<double> EnergyDvStpList { get; set; }

        /// <summary>
        /// These pressure ratios are plotted as stored on the "P/Po" axis. The legend titles name
        /// the noz entries as the nozzle ratio and the pip entries as the pipe ratio, giving two
        /// lines per pipe.
        /// </summary>
        [ScAttribute("Pcnoz", true, true)] // [-] 
        public List<double> PcnozList { get; set; }

        [ScAttribute("Pcpip", true, true)] // [-] 
        public List<double> PcpipList { get; set; }

        [ScAttribute("2.Pcnoz", true, true)] // [-] 
        public List<double> PcnozList2 { get; set; }

        [ScAttribute("2.Pcpip", true, true)] // [-] 
        public List<double> PcpipList2 { get; set; }

        [ScAttribute("3.Pcnoz", true, true)] // [-] 
        public List<double> PcnozList3 { get; set; }

        [ScAttribute("3.Pcpip", true, true)] // [-] 
        public List<double> PcpipList3 { get; set; }

        /// <summary>
        /// These temperature ratios are laid out like the pressure ratios and plotted unconverted
        /// on the "T/To" axis, nozzle before pipe for each pipe.
        /// </summary>
        [ScAttribute("Tcnoz", true, true)] // [-] 
        public List<double> TcnozList { get; set; }

        [ScAttribute("Tcpip", true, true)] // [-] 
        public List<double> TcpipList { get; set; }

        [ScAttribute("2.Tcnoz", true, true)] // [-] 
        public List<double> TcnozList2 { get; set; }

        [ScAttribute("2.Tcpip", true, true)] // [-] 
        public List<double> TcpipList2 { get; set; }

        [ScAttribute("3.Tcnoz", true, true)] // [-] 
        public List<double> TcnozList3 { get; set; }

        [ScAttribute("3.Tcpip", true, true)] // [-] 
        public List<double> TcpipList3 { get; set; }

        /// <summary>
        /// The impulse chart converts these forces with UnitTool.ToForce. Its legend titles label
        /// each Frc1 list as the exit and each Frc2 list as the inlet.
        /// </summary>
        [ScAttribute("Frc1", true, true)] // N 
        public List<double> PriFrc1List { get; set; }

        [ScAttribute("Frc2", true, true)] // N 
        public List<double> PriFrc2List { get; set; }

        [ScAttribute("2.Frc1", true, true)] // N 
        public List<double> SecFrc1List { get; set; }

        [ScAttribute("2.Frc2", true, true)] // N 
        public List<double> SecFrc2List { get; set; }

        [ScAttribute("3.Frc1", true, true)] // N 
        public List<double> TiertFrc1List { get; set; }

        [ScAttribute("3.Frc2", true, true)] // N 
        public List<double> TiertFrc2List { get; set; }

        [ScAttribute("bot.Frc1", true, true)] // N 
        public List<double> BotFrc1List { get; set; }

        [ScAttribute("bot.Frc2", true, true)] // N 
        public List<double> BotFrc2List { get; set; }

        /// <summary>
        /// The velocity chart's legend titles label Ul entries as liquid and Uv entries as
        /// vapor/gas, noz as inlet and pip as exit. The primary lines are added liquid first. The
        /// secondary, tertiary and bottom lines are added vapor first.
        /// </summary>
        [ScAttribute("Ulnoz", true, true)] // m/sec 
        public List<double> PriUlnozList { get; set; }

        [ScAttribute("Ulpip", true, true)] // m/sec 
        public List<double> PriUlpipList { get; set; }

        [ScAttribute("Uvnoz", true, true)] // m/sec 
        public List<double> PriUvnozList { get; set; }

        [ScAttribute("Uvpip", true, true)] // m/sec 
        public List<double> PriUvpipList { get; set; }

        [ScAttribute("2.Ulnoz", true, true)] // m/sec 
        public List<double> SecUlnozList { get; set; }

        [ScAttribute("2.Ulpip", true, true)] // m/sec 
        public List<double> SecUlpipList { get; set; }

        [ScAttribute("2.Uvnoz", true, true)] // m/sec 
        public List<double> SecUvnozList { get; set; }

        [ScAttribute("2.Uvpip", true, true)] // m/sec 
        public List<double> SecUvpipList { get; set; }

        [ScAttribute("3.Ulnoz", true, true)] // m/sec 
        public List<double> TiertUlnozList { get; set; }

        [ScAttribute("3.Ulpip", true, true)] // m/sec 
        public List<double> TiertUlpipList { get; set; }

        [ScAttribute("3.Uvnoz", true, true)] // m/sec 
        public List<double> TiertUvnozList { get; set; }

        [ScAttribute("3.Uvpip", true, true)] // m/sec 
        public List<double> TiertUvpipList { get; set; }

        [ScAttribute("bot.Ulnoz", true, true)] // m/sec 
        public List<double> BotUlnozList { get; set; }

        [ScAttribute("bot.Ulpip", true, true)] // m/sec 
        public List<double> BotUlpipList { get; set; }

        [ScAttribute("bot.Uvnoz", true, true)] // m/sec 
        public List<double> BotUvnozList { get; set; }

        [ScAttribute("bot.Uvpip", true, true)] // m/sec 
        public List<double> BotUvpipList { get; set; }

        /// <summary>
        /// The relief-device inlet chart multiplies each stored point by 10^6 and then converts it
        /// with UnitTool.ToP. Each pipe has a first-device and a second-device list.
        /// </summary>
        [ScAttribute("p1rd", true, true)] // Pa 
        public List<double> P1rdList { get; set; }

        [ScAttribute("p2rd", true, true)] // Pa 
        public List<double> P2rdList { get; set; }

        [ScAttribute("2.p1rd", true, true)] // Pa 
        public List<double> P1rdList2 { get; set; }

        [ScAttribute("2.p2rd", true, true)] // Pa 
        public List<double> P2rdList2 { get; set; }

        [ScAttribute("3.p1rd", true, true)] // Pa 
        public List<double> P1rdList3 { get; set; }

        [ScAttribute("3.p2rd", true, true)] // Pa 
        public List<double> P2rdList3 { get; set; }

        [ScAttribute("bot.p1rd", true, true)] // Pa 
        public List<double> BotP1rdList { get; set; }

        [ScAttribute("bot.p2rd", true, true)] // Pa 
        public List<double> BotP2rdList { get; set; }

        /// <summary>
        /// The percent backpressure chart plots these ratios unconverted. It pairs the 1st and 2nd
        /// relief device for the primary, secondary and tertiary pipes, in that order.
        /// </summary>
        [ScAttribute("bp1rd", true, true)] // [-] 
        public List<double> Bp1rdList { get; set; }

        [ScAttribute("bp2rd", true, true)] // [-] 
        public List<double> Bp2rdList { get; set; }

        [ScAttribute("2.bp1rd", true, true)] //[-] 
        public List<double> Bp1rdList2 { get; set; }

        [ScAttribute("2.bp2rd", true, true)] //[-] 
        public List<double> Bp2rdList2 { get; set; }

        [ScAttribute("3.bp1rd", true, true)] //[-] 
        public List<double> Bp1rdList3 { get; set; }

        [ScAttribute("3.bp2rd", true, true)] //[-] 
        public List<double> Bp2rdList3 { get; set; }

        /// <summary>
        /// GetM2PUserSpecifiedAndOrConnectedVesselsPipingBackpressure reads these four backpressure
        /// lists and converts each point from Pa with P_Type.ToCurrent.
        /// </summary>
        [ScAttribute("BackP", true, true)] // Pa 
        public List<double> BackPList { get; set; }

        [ScAttribute("2.BackP", true, true)] // Pa 
        public List<double> BackPList2 { get; set; }

        [ScAttribute("3.BackP", true, true)] // Pa 
        public List<double> BackPList3 { get; set; }

        [ScAttribute("bot.BackP", true, true)] // Pa 
        public List<double> BotBackPList { get; set; }
        #endregion

        #region M2pRdat Interface

        /// <summary>
        /// AfterRead reads the energy lists from the database and fetches dH only when dU
        /// qualified. The energy charts convert both lists with UnitTool.ToEnergyPerMass at draw
        /// time, so the cached values stay as stored.
        /// </summary>
        private List<double> dUList;
        private List<double> dHList;
        /// <summary>
        /// AfterRead sets this flag from HasVarEntry on the rdat Time key. It reflects only whether
        /// that one entry exists.
        /// </summary>
        private bool hasRdat = false;
        /// <summary>
        /// DrawCharts checks this flag before it considers either energy chart. It stays false if
        /// AfterRead never runs, or if AfterRead throws before it reaches the count test.
        /// </summary>
        private bool hasVesselEnergy = false;
        /// <summary>
        /// This field is null until AfterRead sets it. DoConversions divides by vArea.Val, and the
        /// heat flux label formats it. Before AfterRead, or after AfterRead failed early, both
        /// throw into their own catch blocks.
        /// </summary>
        private Quantity vArea;

        /// <summary>
        /// This field holds the wrapper created by Rdat. It is created once per helper and is never
        /// reset.
        /// </summary>
        private M2pRdat rdat;

        /// <summary>
        /// Creates the M2pRdat wrapper on first access and reuses it afterwards, keyed by this
        /// scenario's name.
        /// </summary>
        public M2pRdat Rdat
        {
            get
            {
                if (rdat == null)
                {
                    rdat = new M2pRdat(this.Name);
                }

                return rdat;
            }
        }
        #endregion

        /// <summary>
        /// The key is fixed. The same "scenario.m2p" segment appears in the names AfterRead builds,
        /// such as ".scenario.m2p.i.usejacket", and in the chart queries.
        /// </summary>
        public override string Key
        {
            get
            {
                return "scenario.m2p";
            }
        }

        /// <summary>
        /// Runs after the scenario is loaded. It reads the vessel heat-transfer area and caches the
        /// energy lists used by the energy charts. Any failure is logged, and the fields keep their
        /// defaults, so hasVesselEnergy stays false.
        /// </summary>
        public override void AfterRead()
        {
            try
            {
                // The scenario's "Vessel" input entry holds the vessel's name. That name prefixes
                // the two area queries below and the design-limit queries in
                // GetPressureVsTemperatureChart.
                string vesselName = db.GetDesc(this.Name + ".scenario.i.Vessel");
                double vAreaVal;
                
                // A jacketed vessel uses the jacket area and a plain vessel uses its own area. The
                // chosen value divides every heat flux series in DoConversions.
                if (db.GetBool(this.Name + ".scenario.m2p.i.usejacket")) // Jacketed vessel
                {
                    vAreaVal = db.GetVal(vesselName + ".vessel.i.JacketAt");
                }
                else // Conventional vessel
                {
                    vAreaVal = db.GetVal(vesselName + ".vessel.i.At");
                }
                // The area is kept as a Quantity so that its value can be shown in the flux axis
                // label with two decimals.
                vArea = new Quantity(0, vAreaVal);

                // This records whether the scenario stored rdat output, by checking for its Time
                // entry.
                hasRdat = db.HasVarEntry(this.Name + ".scenario.m2p.i.rdat.Time");

                
                // If GetList returns null, hasVesselEnergy keeps its default of false and dHList
                // stays null, so DrawCharts skips both energy charts.
                dUList = db.GetList(this.Name + ".scenario.m2p.o.energy.dU");
                if (dUList != null)
                {
                    // The energy charts are enabled only when dU has exactly one point per
                    // temperature point. The energy series are plotted against TimeList and
                    // TempList index by index, so the counts must match. TempList is filled from
                    // TempListOrg only later, in DoConversions, so the stored list is counted.
                    hasVesselEnergy = dUList.Count == TempListOrg.Count;
                    if (hasVesselEnergy)
                    {
                        // dH is fetched only when dU qualified, so dHList is null whenever
                        // hasVesselEnergy is false.
                        dHList = db.GetList(this.Name + ".scenario.m2p.o.energy.dH");
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here is only logged. vArea may stay null, which later makes
                // DoConversions throw inside its own try for every chart that calls it.
                Global.writeLog("Error in AfterRead() Scenario = " + this.Name, true, ex);
            }
        }

        /// <summary>
        /// Returns true if any value is non-zero. Empty lists and all-zero lists both count as no
        /// data, so their series and legends are left out. A null list throws, which is why callers
        /// test with "is" first.
        /// </summary>
        public bool HasData(List<double> list)
        {
            // This returns on the first non-zero value, so an all-zero list is scanned once. NaN
            // compares unequal to zero, so a list containing a NaN counts as having data.
            foreach (double d in list) if (d != 0) return true;

            return false;
        }

        /// <summary>
        /// Appends the requested chart sections to blockList in a fixed order. That order becomes
        /// the order of the sections in the report. A method that returns null adds nothing.
        /// </summary>
        public void DrawCharts(List<Block> blockList, ReportArgs args)
        {
            // Pressure
            if (args.HasGraph((int)ReportType.M2p, (ulong)M2pChartType.PressureVsTime))
            {
                // Each chart method runs DoConversions itself where it needs converted lists. No
                // conversion pass is needed before DrawCharts, only AfterRead.
                Section csect = this.GetPressureHistoryChart();
                if (csect != null)
                    blockList.Add(csect);
            }

            // For every HasGraph test, the report type is cast to int and the chart enum to ulong.
            // The pressure and temperature charts here all use ReportType.M2p.
            if (args.HasGraph((int)ReportType.M2p, (ulong)M2pChartType.PressureBottomVsTime))
            {
                Section csect = this.GetPressureHistoryAtVesselBottomChart();
                if (csect != null)
                    blockList.Add(csect);
            }

            // Temperature
            if (args.HasGraph((int)ReportType.M2p, (ulong)M2pChartType.TempVsTime))
            {
                // The temperature chart comes after both pressure charts and before the
                // pressure-versus-temperature chart. Moving these blocks reorders the report.
                Section csect = this.GetTemperatureHistoryChart();
                if (csect != null)
                    blockList.Add(csect);
            }

            // Pressure vs. Temperature 
            if (args.HasGraph((int)ReportType.M2p, (ulong)M2pChartType.PressureVsTemp))
            {
                Section csect = this.GetPressureVsTemperatureChart();
                if (csect != null)
                    blockList.Add(csect);
            }

            // Vapor Fraction
            if (args.HasGraph((int)ReportType.M2p, (ulong)M2pChartType.VaporFractionVsTime))
            {
                // The vapor mole fraction chart uses BaseChartLongLegend, but DrawCharts adds it
                // exactly as it adds the others.
                Section csect = this.GetVaporMoleFractionChart();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2p, (ulong)M2pChartType.TempRiseRateVsTime))
            {
                // The four rate charts follow: temperature and pressure rates against time, then
                // against temperature.
                Section csect = this.GetTemperatureRiseRateHistoryChart();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2p, (ulong)M2pChartType.PressRiseRateVsTime))
            {
                Section csect = this.GetPressureRiseRateHistoryChart();
                if (csect != null)
                    blockList.Add(csect);
            }

            // Temperature Rise Rate vs Temperature
            if (args.HasGraph((int)ReportType.M2p, (ulong)M2pChartType.TempRiseRateVsTemp))
            {
                Section csect = this.GetTempRiseRateVsTempChart();
                if (csect != null)
                    blockList.Add(csect);
            }

            // Pressure Rise Rate vs Temperature
            if (args.HasGraph((int)ReportType.M2p, (ulong)M2pChartType.PressRiseRateVsTemp))
            {
                Section csect = this.GetPresRiseRateVsTempChart();
                if (csect != null)
                    blockList.Add(csect);
            }
            
            // Energy vs Time 
            if (hasVesselEnergy)
            {
                // The energy charts need both hasVesselEnergy and the requested chart type. When
                // either is false, neither energy method is called.
                if (args.HasGraph((int)ReportType.M2p, (ulong)M2pChartType.EnergyVsTime))
                {
                    Section csect = this.GetEnergyVsTimeChart();
                    if (csect != null)
                        blockList.Add(csect);
                }

                // Energy vs Temperature
                if (args.HasGraph((int)ReportType.M2p, (ulong)M2pChartType.EnergyVsTemp))
                {
                    Section csect = this.GetEnergyVsTempChart();
                    if (csect != null)
                        blockList.Add(csect);
                }
            }

            // Venting and flow
            if (args.HasGraph((int)ReportType.M2pFlow, (ulong)M2pFlowChartType.VentingHistory))
            {
                // From here the chart types come from ReportType.M2pFlow and M2pFlowChartType, but
                // the add-if-not-null pattern is the same.
                Section csect = this.GetM2PVentingHistory();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pFlow, (ulong)M2pFlowChartType.FlowReductionFactorHistory))
            {
                Section csect = this.GetM2PFlowReductionFactorHistory();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pFlow, (ulong)M2pFlowChartType.VesselFillLevelHistory))
            {
                Section csect = this.GetM2PVesselFillLevelHistory();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pFlow, (ulong)M2pFlowChartType.VesselLiquidHeight))
            {
                Section csect = this.GetM2PVesselLiquidHeight();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pFlow, (ulong)M2pFlowChartType.VesselContentsMassVsTime))
            {
                Section csect = this.GetM2PVesselContentsMassVsTime();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pFlow, (ulong)M2pFlowChartType.VaporVolumeChangeAtStp))
            {
                Section csect = this.GetM2PVesselContentsVaporVolumeChangeAtStp();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pFlow, (ulong)M2pFlowChartType.VesselContentsMassVsTemp))
            {
                Section csect = this.GetM2PVesselContentsMassVsTemperature();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pFlow, (ulong)M2pFlowChartType.CriticalPressureRatioHistory))
            {
                Section csect = this.GetM2PTopFlowCriticalPressureRatioHistory();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pFlow, (ulong)M2pFlowChartType.CriticalTemperatureRatioHistory))
            {
                Section csect = this.GetM2PTopFlowCriticalTemperatureRatioHistory();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pFlow, (ulong)M2pFlowChartType.FlowImpulseHistory))
            {
                Section csect = this.GetM2PFlowImpulseHistory();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pFlow, (ulong)M2pFlowChartType.DischargeVelocityHistory))
            {
                Section csect = this.GetM2PPipingDischargeVelocityHistory();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pFlow, (ulong)M2pFlowChartType.ReliefDeviceInletPressureHistory))
            {
                // The relief-device inlet pressure chart and the percent backpressure chart come
                // last in the flow group.
                Section csect = this.GetM2PPressureHistoryAtInletOfFirstAndSecondReliefDevices();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pFlow, (ulong)M2pFlowChartType.ReliefDeviceBackpressure))
            {
                Section csect = this.GetM2PPercentBackpressureOnFirstAndSecondReliefDevices();
                if (csect != null)
                    blockList.Add(csect);
            }

            // Composition
            if (args.HasGraph((int)ReportType.M2pComposition, (ulong)M2pCompositionChartType.TotalCompositionHistory))
            {
                // The composition charts read their series from the database on each call. They do
                // not depend on DoConversions or on the tagged list properties.
                Section csect = this.GetM2P_TotalCompositionHistory();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pComposition, (ulong)M2pCompositionChartType.LiquidCompositionHistory))
            {
                Section csect = this.GetM2P_LiquidCompositionHistory();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pComposition, (ulong)M2pCompositionChartType.VaporCompositionHistory))
            {
                Section csect = this.GetM2P_VaporCompositionHistory();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pComposition, (ulong)M2pCompositionChartType.TotalComponentMassHistory))
            {
                Section csect = this.GetM2P_TotalComponentMassHistory();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pComposition, (ulong)M2pCompositionChartType.LiquidComponentMassHistory))
            {
                Section csect = this.GetM2P_LiquidComponentMassHistory();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pComposition, (ulong)M2pCompositionChartType.VaporComponentMassHistory))
            {
                Section csect = this.GetM2P_VaporComponentMassHistory();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pComposition, (ulong)M2pCompositionChartType.TotalCompositionVsTemp))
            {
                Section csect = this.GetM2P_TotalCompositionVsTemp();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pComposition, (ulong)M2pCompositionChartType.LiquidCompositionVsTemp))
            {
                Section csect = this.GetM2P_LiquidCompositionVsTemp();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pComposition, (ulong)M2pCompositionChartType.VaporCompositionVsTemp))
            {
                Section csect = this.GetM2P_VaporCompositionVsTemp();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pComposition, (ulong)M2pCompositionChartType.TotalComponentMassVsTemp))
            {
                Section csect = this.GetM2P_TotalComponentMassVsTemp();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pComposition, (ulong)M2pCompositionChartType.LiquidComponentMassVsTemp))
            {
                Section csect = this.GetM2P_LiquidComponentMassVsTemp();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pComposition, (ulong)M2pCompositionChartType.VaporComponentMassVsTemp))
            {
                Section csect = this.GetM2P_VaporComponentMassVsTemp();
                if (csect != null)
                    blockList.Add(csect);
            }

            // Flow rate by pipe
            if (args.HasGraph((int)ReportType.M2pPiping, (ulong)M2pPipingChartType.OverallFlowRateAllPiping))
            {
                // The piping charts use ReportType.M2pPiping. The fusible plug chart type, further
                // down, is requested the same way but its method returns null.
                Section csect = this.GetM2P_OverallFlowRateHistoryAllPiping();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pPiping, (ulong)M2pPipingChartType.ComponentVaporFlowAllPiping))
            {
                Section csect = this.GetM2P_CVLFRH_AllPiping();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pPiping, (ulong)M2pPipingChartType.ComponentVaporFlowPrimaryPiping))
            {
                Section csect = this.GetM2P_CVLFRH_PrimaryPiping();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pPiping, (ulong)M2pPipingChartType.ComponentVaporFlowSecondaryPiping))
            {
                Section csect = this.GetM2P_CVLFRH_SecondaryPiping();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pPiping, (ulong)M2pPipingChartType.ComponentVaporFlowTertiaryPiping))
            {
                Section csect = this.GetM2P_CVLFRH_TertiaryPiping();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pPiping, (ulong)M2pPipingChartType.ComponentVaporFlowBottomPiping))
            {
                Section csect = this.GetM2P_CVLFRH_BottomPiping();
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pPiping, (ulong)M2pPipingChartType.ComponentVaporFlowFusiblePlugs))
            {
                Section csect = this.GetM2P_CVLFRH_FusiblePlugs();
                if (csect != null)
                    blockList.Add(csect);
            }

            // Phase envelope
            if (args.HasGraph((int)ReportType.M2pPiping, (ulong)M2pPipingChartType.PvsTInitialPhase))
            {
                // A new phase-envelope helper is built per chart. Each is given this scenario's
                // name and the "m2p" model key.
                OverlayPTPhaseEnvelopeChartHelper phaseHelper = new OverlayPTPhaseEnvelopeChartHelper(strName);
                // The phase helper receives the model key "m2p" as a literal, separate from the
                // strName it was built with.
                Section csect = phaseHelper.GetPvsTInitialPhaseChart(strName, "m2p");
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pPiping, (ulong)M2pPipingChartType.PvsTFinalPhase))
            {
                OverlayPTPhaseEnvelopeChartHelper phaseHelper = new OverlayPTPhaseEnvelopeChartHelper(strName);
                Section csect = phaseHelper.GetPvsTFinalPhaseChart(strName, "m2p");
                if (csect != null)
                    blockList.Add(csect);
            }

            if (args.HasGraph((int)ReportType.M2pPiping, (ulong)M2pPipingChartType.PvsTInitialFinalPhase))
            {
                OverlayPTPhaseEnvelopeChartHelper phaseHelper = new OverlayPTPhaseEnvelopeChartHelper(strName);
                Section csect = phaseHelper.GetPvsTInitialFinalPhaseChart(strName, "m2p");
                if (csect != null)
                    blockList.Add(csect);
            }
        }

        /// <summary>
        /// Converts the raw SI time, temperature, pressure, rate and heat series into the user's
        /// current units. The results go into the private lists shared by the chart methods. It
        /// returns false only when one of the target lists is null.
        /// </summary>
        public bool DoConversions()
        {
            // status stays true when an exception is caught inside the loop. A true result
            // therefore means only that every tested target list was non-null. The lists may then
            // hold fewer points than TimeListOrg.
            bool status = true;

            try
            {
                // The "is" checks are true only when the lists are non-null. If any list is null,
                // the method returns false and builds nothing.
                if ((TimeList is List<double>) && (PressList is List<double>) && (PressBottomList is List<double>) && (TdotList is List<double>)
                    && (PdotList is List<double>) && (QFireList is List<double>) && (QFireFluxList is List<double>) && (QinsList is List<double>))
                {
                    // Every chart method calls DoConversions, so the derived lists are cleared
                    // before they are rebuilt. Without the clears, each chart drawn would append
                    // another copy of the series.
                    TimeList.Clear();
                    TempList.Clear();
                    PressList.Clear();
                    PressBottomList.Clear();
                    TdotList.Clear();
                    PdotList.Clear();
                    QFireList.Clear();
                    QFireFluxList.Clear();
                    QFluidList.Clear();
                    QinsList.Clear();

                    // The loop runs over TimeListOrg, and every other source list is indexed with
                    // the same i. Each of those lists must therefore hold at least as many points
                    // as Time. A shorter list throws; the catch below logs it while status stays
                    // true.
                    for (int i = 0; i < TimeListOrg.Count; i++)
                    {
                        // SiToCurrent converts from seconds. For example, with minutes as the
                        // current unit, 120 becomes 2.
                        TimeList.Add(UnitTool.Time_Type.SiToCurrent(TimeListOrg[i]));
                        // This is an absolute conversion that includes the offset. For example,
                        // 300 K becomes 26.85 in Celsius.
                        TempList.Add(UnitTool.Temp_Type.SiToCurrent(TempListOrg[i]));
                        // MPa is passed as the source unit. For example, with bar as the current
                        // unit, 0.5 becomes 5.
                        PressList.Add(UnitTool.P_Type.ToCurrent(UnitConverter.MPA, PressListOrg[i]));
                        PressBottomList.Add(UnitTool.P_Type.ToCurrent(UnitConverter.MPA, PressBottomListOrg[i]));

                        // This is one second expressed in the current time unit. Dividing a
                        // per-second rate by it rescales the rate to that unit. With minutes, u =
                        // 1/60, so a rate per second is multiplied by 60.
                        double u = UnitManager.Instance.GetUnitType(UnitConverter.TIME).SiToCurrent(1.0); // time unit
                        // The rate is converted from K/s by scaling the temperature step and the
                        // time step separately. Applying the absolute temperature conversion to a
                        // rate would wrongly add the unit offset. Example: 2 K/s in Fahrenheit per
                        // minute is 2 × 1.8 / (1/60) = 216.
                        TdotList.Add(TdotListOrg[i] * dTu / u);
                        // The pressure rate is divided by u so its time base matches the time
                        // axis. The result is labelled with the absolute pressure unit string.
                        PdotList.Add(UnitTool.ToAbsoluteP(PdotListOrg[i]) / u);

                        // This is converted from watts. For example, with kilowatts current, 1500
                        // becomes 1.5.
                        QFireList.Add(UnitTool.Power_Type.SiToCurrent(QFireListOrg[i]));
                        // The fire flux is the converted power divided by the vessel area read in
                        // AfterRead. An area of zero gives infinity rather than an exception,
                        // because this is double division.
                        QFireFluxList.Add(QFireList[i] / vArea.Val);

                        if (QFluidListOrg != null)
                        {
                            // The fluid and insulation series are optional. They are converted
                            // only when the scenario produced them, so vessels without a jacket or
                            // insulation skip them.
                            QFluidList.Add(UnitTool.Power_Type.SiToCurrent(QFluidListOrg[i]));
                            // This assigns by index rather than appending, and QFluidFluxList is
                            // not among the lists cleared above. Each pass overwrites element i in
                            // place.
                            QFluidFluxList[i] = QFluidList[i] / vArea.Val;
                        }

                        if (QinsListOrg != null)
                        {
                            QinsList.Add(UnitTool.Power_Type.SiToCurrent(QinsListOrg[i]));   // Insulation
                            // This overwrites element i of QinsFluxListOrg with QinsListOrg[i]
                            // divided by the area. Like the line for QFluidFluxList, it needs an
                            // existing element at i.
                            QinsFluxListOrg[i] = QinsListOrg[i] / vArea.Val; // INSULATION <---> WALL
                        }
                    }
                }
                else
                {
                    // A false result is returned without clearing any list. Callers that check
                    // status skip their chart.
                    status = false;
                }
            }
            catch (Exception localException)
            {
                // An exception is logged here but does not change status. The caller sees true
                // with partly filled lists.
                Global.writeLog("Pipes Containing Liquid - Error in conversions", true, localException);
            }

            return status;
        }

        /// <summary>
        /// This plots PressList against TimeList under one legend entry. It is the only chart here
        /// that writes a log line when the list is null, all zero or the conversion returned false.
        /// The other charts return null without logging in those cases.
        /// </summary>
        public Section GetPressureHistoryChart()
        {
            Section csect = null;
            string ctitle = "Pressure History Chart";

            try
            {
                // Each label is a fixed caption, a period and space, then the cached unit display.
                // For example, "Time. " is followed by the time unit.
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string presLab = string.Format("Vessel Contents Pressure. {0}", pressureUnitString);

                // The status is checked together with the data, so a failed conversion logs a
                // message instead of plotting stale lists.
                bool status = DoConversions();

                if ((PressList is List<double>) && (HasData(PressList)) && (status != false))
                {
                    List<LegendData> legendList = new List<LegendData>();
                    legendList.Add(new LegendData
                    {
                        Title = "Vessel Contents Pressure. " + pressureUnitString
                    });

                    // The legend list is filled before the chart is built, so the chart receives a
                    // complete list. Later charts in this class fill the same list object after
                    // construction instead.
                    BaseChart theChart = new BaseChart("Pressure History", modelDesc, timeLab, presLab, legendList);

                    theChart.AddLineData(TimeList, PressList);
                    // AddLineData may refuse a series, so the chart is produced only when at least
                    // one series was accepted.
                    if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                    {
                        csect = theChart.GetChart();
                    }
                }
                else
                {
                    Global.writeLog("Pipes Containing Liquid - Pressure History Chart Error -  No Pressure List", true, null);
                }
            }
            catch (Exception localException)
            {
                // "pipel" is the category string passed to every LogError call in this class. Any
                // exception from the conversion, the chart or GetChart ends here, and the method
                // returns null.
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This plots the vessel pressure and the bottom pressure against TimeList. Each series is
        /// tested separately, so a chart with only one of the two lines is still produced.
        /// </summary>
        public Section GetPressureHistoryAtVesselBottomChart()
        {
            Section csect = null;
            string ctitle = "Pressure History at Vessel Bottom";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string presLab = string.Format("Vessel Contents Pressure. {0}", pressureUnitString);

                // The boolean result is not tested here. The series below are chosen only by their
                // own null and HasData checks.
                this.DoConversions();
                List<LegendData> legendList = new List<LegendData>();
                // The legend list is passed to the chart while it is still empty. It is the same
                // List object that the branches below fill, so the entries added later can reach
                // the chart through that shared reference.
                BaseChart theChart = new BaseChart("Pressure History at Vessel Bottom", modelDesc, timeLab, presLab, legendList);

                // Each series is added together with its legend entry. This keeps the legend
                // entries in the same order as the lines.
                if ((PressList is List<double>) && (HasData(PressList)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Vessel Contents Pressure. " + pressureUnitString
                    });
                    theChart.AddLineData(TimeList, PressList);
                }

                if ((PressBottomList is List<double>) && (HasData(PressBottomList)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Pressure at Vessel Bottom"
                    });

                    theChart.AddLineData(TimeList, PressBottomList);
                }

                if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                {
                    csect = theChart.GetChart();
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        public Section GetM2PWallStressvsTime()
        {
            Section csect = null;
            string ctitle = "Wall Stress vs. Time";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string presLab = string.Format("Stress. {0}", pressureUnitString);  // For PSI stress is display instead of pressure

                this.DoConversions();
                List<LegendData> legendList = new List<LegendData>();
                BaseChart theChart = new BaseChart("Wall Stress vs. Time", modelDesc, timeLab, presLab, legendList);

                legendList.Add(new LegendData
                {
                    Title = "Wall Stress vs. Time. " + pressureUnitString
                });

                if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                {
                    csect = theChart.GetChart();
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }
        /// <summary>
        /// This plots TempList against TimeList. A series that is exactly zero at every point in
        /// the current unit, such as 273.15 K shown in Celsius, counts as no data and gives no
        /// chart.
        /// </summary>
        public Section GetTemperatureHistoryChart()
        {
            Section csect = null;
            string ctitle = "Temperature History Chart";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string tempLab = string.Format("Temperature. {0}", tempUnitString);

                this.DoConversions();
                if ((TempList is List<double>) && (HasData(TempList)))
                {
                    List<LegendData> legendList = new List<LegendData>();
                    legendList.Add(new LegendData
                    {
                        Title = "Temperature History Chart. " + tempUnitString
                    });

                    BaseChart theChart = new BaseChart("Temperature History", modelDesc, timeLab, tempLab, legendList);

                    theChart.AddLineData(TimeList, TempList);
                    if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                    {
                        csect = theChart.GetChart();
                    }
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This plots PressList against TempList. Both come from the DoConversions pass at the top,
        /// so the pairs match by index. The design-limit lists are refreshed as a side effect of
        /// every call.
        /// </summary>
        public Section GetPressureVsTemperatureChart()
        {
            Section csect = null;
            string ctitle = "Pressure vs. Temperature";

            try
            {
                string tempLab = string.Format("Temperature. {0}", tempUnitString);
                string presLab = string.Format("Pressure. {0}", pressureUnitString);

                this.DoConversions();

                // The vessel name is read through db, while the design lists below are read
                // through SuperHelper.Db. The keys follow the "<vessel>.vessel.i.metal.sh.<entry>"
                // pattern.
                string vslName = db.GetDesc(this.Name + ".scenario.i.Vessel");
                string queryDesignT = String.Format("{0}.vessel.i.metal.sh.DesignT", vslName);
                string queryDesignPmin = String.Format("{0}.vessel.i.metal.sh.DesignPmin", vslName);
                string queryDesignPmin10 = String.Format("{0}.vessel.i.metal.sh.DesignPmin10", vslName);
                string queryDesignPmin21 = String.Format("{0}.vessel.i.metal.sh.DesignPmin21", vslName);

                // The design limit lists are read into fields here, and the chart below plots
                // pressure against temperature only.
                DesignTList = SuperHelper.Db.GetList(queryDesignT);
                DesignPMinList = SuperHelper.Db.GetList(queryDesignPmin);
                SuperHelper.Db.GetDesc(queryDesignPmin);
                DesignPMin10List = SuperHelper.Db.GetList(queryDesignPmin10);
                SuperHelper.Db.GetDesc(queryDesignPmin10);
                DesignPMin21List = SuperHelper.Db.GetList(queryDesignPmin21);
                SuperHelper.Db.GetDesc(queryDesignPmin21);

                List<LegendData> legendList = new List<LegendData>();
                BaseChart theChart = new BaseChart("Pressure vs. Temperature", modelDesc, tempLab, presLab, legendList);

                if ((PressList is List<double>) && (HasData(PressList)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Pressure. " + pressureUnitString
                    });
                    // Temperature is the x axis here. Both lists come from the same DoConversions
                    // pass, so their points pair index by index.
                    theChart.AddLineData(TempList, PressList);
                }

                if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                {
                    csect = theChart.GetChart();
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This draws up to four lines against TimeList: the vessel, then the primary, secondary
        /// and tertiary piping exits. The order of the branches fixes the legend order.
        /// </summary>
        public Section GetVaporMoleFractionChart()
        {
            Section csect = null;
            string ctitle = "Vapor Mole Fraction";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                // The y label is a fixed string with no unit, because mole fractions are plotted
                // as stored.
                string presLab = "V/F [MOLAR]";

                this.DoConversions();
                List<LegendData> legendList = new List<LegendData>();
                // The long-legend chart type is used because the piping legend titles are long
                // sentences.
                BaseChartLongLegend theChart = new BaseChartLongLegend("Vessel and Flow Overall Vapor Mole Fraction", modelDesc, timeLab, presLab, legendList);

                if ((VofList is List<double>) && (HasData(VofList)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Vessel overall vapor mole fraction"
                    });
                    theChart.AddLineData(TimeList, VofList);
                }

                if ((VofP1List is List<double>) && (HasData(VofP1List)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Primary piping exit overall vapor mole fraction"
                    });
                    theChart.AddLineData(TimeList, VofP1List);
                }

                if ((VofP2List is List<double>) && (HasData(VofP2List)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Secondary piping exit overall vapor mole fraction"
                    });
                    theChart.AddLineData(TimeList, VofP2List);
                }

                if ((VofP3List is List<double>) && (HasData(VofP3List)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Tertiary piping exit overall vapor mole fraction"
                    });
                    theChart.AddLineData(TimeList, VofP3List);
                }

                if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                {
                    csect = theChart.GetChart();
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        // TemperatureRate vs, time
        public Section GetTemperatureRiseRateHistoryChart()
        {
            Section csect = null;
            string ctitle = "Temperature Rise Rate History";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string tdotLab = string.Format("Temperature Rate. {0}/{1}", tempUnitString, timeUnitString);

                this.DoConversions();
                List<LegendData> legendList = new List<LegendData>();
                BaseChart theChart = new BaseChart("Temperature Rise Rate History", modelDesc, timeLab, tdotLab, legendList);

                legendList.Add(new LegendData
                {
                    Title = tdotLab
                });

                // This series is added without a HasData check, so an all-zero rate still produces
                // a chart with a flat line.
                theChart.AddLineData(TimeList, TdotList);

                if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                {
                    csect = theChart.GetChart();
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        // PressureRate vs time
        public Section GetPressureRiseRateHistoryChart()
        {
            Section csect = null;
            string ctitle = "Pressure Rise Rate History";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string pdotLab = string.Format("Pressure Rise Rate. {0}/{1}", absPressUnitString, timeUnitString);

                this.DoConversions();
                List<LegendData> legendList = new List<LegendData>();
                BaseChart theChart = new BaseChart("Pressure Rate History", modelDesc, timeLab, pdotLab, legendList);

                legendList.Add(new LegendData
                {
                    Title = pdotLab
                });

                // As with the temperature rate, this series is plotted even when it is all zero.
                theChart.AddLineData(TimeList, PdotList);

                if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                {
                    csect = theChart.GetChart();
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        // TemperatureRate vs, Temperature
        public Section GetTempRiseRateVsTempChart()
        {
            Section csect = null;
            string ctitle = "Temperature Rise Rate vs Temperature";

            try
            {
                string tdotLab = string.Format("Vessel Contents Temperature. {0}", tempUnitString);
                string tempLab = string.Format("Temperature Rate. {0}/{1}", tempUnitString, timeUnitString);

                this.DoConversions();
                List<LegendData> legendList = new List<LegendData>();
                BaseChart theChart = new BaseChart("Temperature Rate vs. Temperature", modelDesc, tdotLab, tempLab, legendList);

                legendList.Add(new LegendData
                {
                    Title = tempLab
                });
                // TempList is the x axis and TdotList the y axis. Both are filled in the same
                // DoConversions iteration, so index i pairs the temperature and the rate at one
                // time point.
                theChart.AddLineData(TempList, TdotList);

                if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                {
                    csect = theChart.GetChart();
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }
            return csect;
        }

        // PressureRate vs, Temperature
        public Section GetPresRiseRateVsTempChart()
        {
            Section csect = null;
            string ctitle = "Pressure Rise Rate vs Temperature";

            try
            {
                string tdotLab = string.Format("Vessel Contents Temperature. {0}", tempUnitString);
                string pdotLab = string.Format("Pressure Rate. {0}/{1}", absPressUnitString, timeUnitString);

                this.DoConversions();
                List<LegendData> legendList = new List<LegendData>();
                BaseChart theChart = new BaseChart("Pressure Rate vs. Temperature", modelDesc, tdotLab, pdotLab, legendList);

                legendList.Add(new LegendData
                {
                    Title = pdotLab
                });
                theChart.AddLineData(TempList, PdotList);

                if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                {
                    csect = theChart.GetChart();
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This plots the fire heat input, plus the wall-to-contents and insulation power when
        /// present, against TimeList. Every series is in the current power unit from DoConversions.
        /// </summary>
        public Section GetHeatInputChart()
        {
            Section csect = null;
            string ctitle = "Heat Input Chart";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string qfireLab = string.Format("Heating Rate. {0}", powerUnitString);

                this.DoConversions();
                List<LegendData> legendList = new List<LegendData>();
                BaseChart theChart = new BaseChart("Heat Input into Vessel Wall and Contents", modelDesc, timeLab, qfireLab, legendList);

                legendList.Add(new LegendData
                {
                    Title = "FIRE ---> WALL OR INSULATION. " + powerUnitString
                });
                // The fire series is always plotted. The wall-to-contents and insulation series
                // are added only when they carry non-zero data.
                theChart.AddLineData(TimeList, QFireList);

                // QFluidList is left empty when QFluidListOrg was null. HasData then returns false
                // and the jacketed line is omitted without an error.
                if ((QFluidList is List<double>) && (HasData(QFluidList))) // Jacketed vessel
                {
                    legendList.Add(new LegendData
                    {
                        Title = "WALL <--> CONTENTS. " + powerUnitString
                    });
                    theChart.AddLineData(TimeList, QFluidList);
                }

                if ((QinsList is List<double>) && (HasData(QinsList))) // Insulated vessel
                {
                    legendList.Add(new LegendData
                    {
                        Title = "INSULATION <---> WALL. " + powerUnitString
                    });
                    theChart.AddLineData(TimeList, QinsList);
                }

                if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                {
                    csect = theChart.GetChart();
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This plots heat flux against TimeList. The fire and wall-to-contents fluxes come from
        /// DoConversions, while the insulation flux is computed here from QinsList.
        /// </summary>
        public Section GetAvgHeatFluxChart()
        {
            Section csect = null;
            string ctitle = "Average Heat Flux Chart";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                // The area shown in the label is the same area that divides QFireFluxList,
                // formatted with two decimals. For example, 12.5 is shown as "12.50".
                string pressLab = string.Format("Heat Flux. {0}/{1}. [Vessel Total Area = {2}]", powerUnitString, areaUnitString, vArea.Val.ToString("0.00"));

                // If AfterRead never set vArea, the label line above has already thrown into the
                // catch, so this method returns null before any conversion.
                this.DoConversions();
                List<LegendData> legendList = new List<LegendData>();
                BaseChart theChart = new BaseChart("Average Heat Flux into Vessel Wall and Contents", modelDesc, timeLab, pressLab, legendList);

                legendList.Add(new LegendData
                {
                    Title = "FIRE ---> WALL OR INSULATION. " + powerUnitString + "/" + areaUnitString
                });
                theChart.AddLineData(TimeList, QFireFluxList);

                if ((QFluidList is List<double>) && (HasData(QFluidList))) // Jacketed vessel
                {
                    legendList.Add(new LegendData
                    {
                        Title = "WALL <--> CONTENTS. " + powerUnitString + "/" + areaUnitString
                    });
                    // DoConversions divides the converted power by the vessel area, as for the
                    // fire flux.
                    theChart.AddLineData(TimeList, QFluidFluxList);
                }

                if ((QinsList is List<double>) && (HasData(QinsList))) // Insulated vessel
                {
                    legendList.Add(new LegendData
                    {
                        Title = "INSULATION <---> WALL. " + powerUnitString + "/" + areaUnitString
                    });
                    // The insulation flux is built here, point by point, from the converted
                    // QinsList. For example, 500 in the power unit over an area of 20 gives 25.
                    List<double> newQinsList = new List<double>();
                    foreach (double d in QinsList)
                    {
                        double val2 = d / vArea.Val;
                        newQinsList.Add(val2);
                    }
                    theChart.AddLineData(TimeList, newQinsList);
                }

                if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                {
                    csect = theChart.GetChart();
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This plots the converted dH and dU against TimeList. DrawCharts calls it only when
        /// hasVesselEnergy is true, which AfterRead sets only when dU has as many points as the
        /// stored temperatures.
        /// </summary>
        public Section GetEnergyVsTimeChart()
        {
            Section csect = null;
            string ctitle = "Energy vs Time Chart";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                // Both energy charts use the same y label, built from the energy and mass unit
                // strings. For example, the unit part reads "<energy>/<mass>".
                string enLabel = string.Format("Heat of Vaporization. {0}/{1}", energyUnitString, massUnitString);

                this.DoConversions();
                List<LegendData> legendList = new List<LegendData>();
                BaseChart theChart = new BaseChart("Vessel Energy of Vaporization vs. Time", modelDesc, timeLab, enLabel, legendList);

                // dHList and dUList are null unless AfterRead found matching energy data. The "is"
                // test makes a null list skip its series.
                if ((dHList is List<double>) && (HasData(dHList)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Enthalpy"
                    });
                    List<double> newList1 = new List<double>();
                    foreach (double d in dHList)
                    {
                        // Each value is converted point by point into the current energy-per-mass
                        // unit for the axis label.
                        double val1 = UnitTool.ToEnergyPerMass(d);
                        newList1.Add(val1);
                    }

                    theChart.AddLineData(TimeList, newList1);
                }

                if ((dUList is List<double>) && (HasData(dUList)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Internal Energy"
                    });
                    List<double> newList2 = new List<double>();
                    foreach (double d1 in dUList)
                    {
                        double val2 = UnitTool.ToEnergyPerMass(d1);
                        newList2.Add(val2);
                    }

                    theChart.AddLineData(TimeList, newList2);
                }

                if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                {
                    csect = theChart.GetChart();
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This is the same pair of energy series as the time chart, plotted against TempList
        /// instead. The conversion loops build new lists, so dHList and dUList keep their stored
        /// values.
        /// </summary>
        public Section GetEnergyVsTempChart()
        {
            Section csect = null;
            string ctitle = "Energy vs Temperature Chart";

            try
            {
                string tempLab = string.Format("Vessel Contents Temperature. {0}", tempUnitString);
                string enLabel = string.Format("Heat of Vaporization. {0}/{1}", energyUnitString, massUnitString);
                this.DoConversions();

                List<LegendData> legendList = new List<LegendData>();
                BaseChart theChart = new BaseChart("Vessel Energy of Vaporization vs. Temperature", modelDesc, tempLab, enLabel, legendList);

                if ((dHList is List<double>) && (HasData(dHList)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Enthalpy"
                    });
                    List<double> newList1 = new List<double>();
                    foreach (double d in dHList)
                    {
                        double val1 = UnitTool.ToEnergyPerMass(d);
                        newList1.Add(val1);
                    }

                    // The energy points pair with TempList by index. AfterRead required the same
                    // count.
                    theChart.AddLineData(TempList, newList1);
                }

                if ((dUList is List<double>) && (HasData(dUList)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Internal Energy"
                    });
                    List<double> newList2 = new List<double>();
                    foreach (double d1 in dUList)
                    {
                        double val2 = UnitTool.ToEnergyPerMass(d1);
                        newList2.Add(val2);
                    }

                    theChart.AddLineData(TempList, newList2);
                }

                if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                {
                    csect = theChart.GetChart();
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This plots up to nine mass flow lines against TimeList: the total first, then vapor and
        /// liquid for the primary, secondary, tertiary and bottom piping. Each line is skipped when
        /// it is null or all zero.
        /// </summary>
        public Section GetM2PVentingHistory()
        {
            Section csect = null;
            string ctitle = "Venting History";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string flowLab = string.Format("Total Mass Flow Rate. {0}/{1}", massUnitString, timeUnitString);

                // DoConversions is called only to refresh TimeList. The flow lists are converted
                // locally in each branch.
                this.DoConversions();

                List<LegendData> legendList = new List<LegendData>();
                BaseChart theChart = new BaseChart("Venting History", modelDesc, timeLab, flowLab, legendList);

                // Each flow series is converted from kg/s to the current mass-per-time unit before
                // plotting. A series is added only when it holds a non-zero value.
                if ((FlowTList is List<double>) && (HasData(FlowTList))) // M2p
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Total Mass Flow. " + massUnitString + "/" + timeUnitString
                    });

                    // The conversion writes into a new list, so the tagged FlowTList stays in kg/s
                    // and a second draw never converts it twice. For example, in kg/h, 0.5 kg/s
                    // plots as 1800.
                    List<double> newFlowTList = new List<double>();
                    foreach (double d in FlowTList)
                    {
                        double val = UnitTool.ToMassPerTime(d);
                        newFlowTList.Add(val);
                    }

                    theChart.AddLineData(TimeList, newFlowTList);
                }

                if ((FlowGList is List<double>) && (HasData(FlowGList))) // M2p
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Primary Gas/Vap Mass Flow. " + massUnitString + "/" + timeUnitString
                    });

                    List<double> newFlowGList = new List<double>();
                    foreach (double d in FlowGList)
                    {
                        double val2 = UnitTool.ToMassPerTime(d);
                        newFlowGList.Add(val2);
                    }

                    theChart.AddLineData(TimeList, newFlowGList);
                }

                if ((SecFlowGList is List<double>) && (HasData(SecFlowGList))) // M2p
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Secondary Gas/Vap Mass Flow." + massUnitString + "/" + timeUnitString
                    });

                    List<double> newFlowGList2 = new List<double>();
                    foreach (double d2 in SecFlowGList)
                    {
                        double val2 = UnitTool.ToMassPerTime(d2);
                        newFlowGList2.Add(val2);
                    }

                    theChart.AddLineData(TimeList, newFlowGList2);
                }

                if ((TierFlowGList is List<double>) && (HasData(TierFlowGList))) // M2p
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Tertiary Gas/Vap Mass Flow. " + massUnitString + "/" + timeUnitString
                    });

                    List<double> newFlowGList3 = new List<double>();
                    foreach (double d3 in TierFlowGList)
                    {
                        double val3 = UnitTool.ToMassPerTime(d3);
                        newFlowGList3.Add(val3);
                    }

                    theChart.AddLineData(TimeList, newFlowGList3);
                }

                if ((BotFlowGList is List<double>) && (HasData(BotFlowGList))) // M2p
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Bottom Gas/Vap Mass Flow. " + massUnitString + "/" + timeUnitString
                    });

                    List<double> newFlowGList4 = new List<double>();
                    foreach (double d4 in BotFlowGList)
                    {
                        double val4 = UnitTool.ToMassPerTime(d4);
                        newFlowGList4.Add(val4);
                    }

                    theChart.AddLineData(TimeList, newFlowGList4);
                }

                if ((FlowLList is List<double>) && (HasData(FlowLList))) // M2p
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Primary Liq. Mass Flow. " + massUnitString + "/" + timeUnitString
                    });

                    List<double> newFlowLList = new List<double>();
                    foreach (double d in FlowLList)
                    {
                        double val5 = UnitTool.ToMassPerTime(d);
                        newFlowLList.Add(val5);
                    }

                    theChart.AddLineData(TimeList, newFlowLList);
                }

                if ((SecFlowLList is List<double>) && (HasData(SecFlowLList))) // M2p
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Secondary Liq. Mass Flow. " + massUnitString + "/" + timeUnitString
                    });

                    List<double> newFlowLList2 = new List<double>();
                    foreach (double d5 in SecFlowLList)
                    {
                        double val6 = UnitTool.ToMassPerTime(d5);
                        newFlowLList2.Add(val6);
                    }

                    theChart.AddLineData(TimeList, newFlowLList2);
                }

                if ((TierFlowLList is List<double>) && (HasData(TierFlowLList)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Tertiary Liq. Mass Flow. " + massUnitString + "/" + timeUnitString
                    });

                    List<double> newFlowLList3 = new List<double>();
                    foreach (double d6 in TierFlowLList)
                    {
                        double val7 = UnitTool.ToMassPerTime(d6);
                        newFlowLList3.Add(val7);
                    }

                    theChart.AddLineData(TimeList, newFlowLList3);
                }

                if ((BotFlowLList is List<double>) && (HasData(BotFlowLList)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Bottom Liq. Mass Flow. " + massUnitString + "/" + timeUnitString
                    });

                    List<double> newFlowLList4 = new List<double>();
                    foreach (double d7 in BotFlowLList)
                    {
                        double val8 = UnitTool.ToMassPerTime(d7);
                        newFlowLList4.Add(val8);
                    }

                    theChart.AddLineData(TimeList, newFlowLList4);
                }

                if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                {
                    csect = theChart.GetChart();
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This draws up to four reduction factor lines (primary, secondary, tertiary and bottom)
        /// against TimeList. Each is skipped when it is null or all zero.
        /// </summary>
        public Section GetM2PFlowReductionFactorHistory()
        {
            Section csect = null;
            string ctitle = "Flow Reduction Factor History";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string redLab = string.Format("G/Gmax");

                this.DoConversions();
                List<LegendData> legendList = new List<LegendData>();
                BaseChart theChart = new BaseChart("Flow Reduction Factor History", modelDesc, timeLab, redLab, legendList);

                if ((CdList is List<double>) && (HasData(CdList)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Primary Piping Flow Reduction Factor (Actual Flux with Pipe/Ideal Flux)"
                    });
                    // The reduction factor is dimensionless, so it is copied into a new list
                    // without conversion.
                    List<double> newCdList = new List<double>();
                    foreach (double d in CdList)
                    {
                        newCdList.Add(d);
                    }

                    theChart.AddLineData(TimeList, newCdList);
                }

                if ((SecondaryCdList is List<double>) && (HasData(SecondaryCdList)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Secondary Piping Flow Reduction Factor (Actual Flux with Pipe/Ideal Flux)"
                    });
                    List<double> newCdList2 = new List<double>();
                    foreach (double d in SecondaryCdList)
                    {
                        newCdList2.Add(d);
                    }

                    theChart.AddLineData(TimeList, newCdList2);
                }

                if ((TertiaryCdList is List<double>) && (HasData(TertiaryCdList)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Tertiary Piping Flow Reduction Factor (Actual Flux with Pipe/Ideal Flux)"
                    });
                    List<double> newCdList3 = new List<double>();
                    foreach (double d in TertiaryCdList)
                    {
                        newCdList3.Add(d);
                    }

                    theChart.AddLineData(TimeList, newCdList3);
                }

                if ((BotCdList is List<double>) && (HasData(BotCdList)))
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Bottom Flow Reduction Factor (Actual Flux with Pipe/Ideal Flux)"
                    });
                    List<double> newCdList4 = new List<double>();
                    foreach (double d in BotCdList)
                    {
                        newCdList4.Add(d);
                    }

                    theChart.AddLineData(TimeList, newCdList4);
                }

                if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                {
                    csect = theChart.GetChart();
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// One HasData test on VoidList covers both lines. When every void value is zero, the
        /// liquid line, which would sit at 100 %, is left out as well, and no chart is made.
        /// </summary>
        public Section GetM2PVesselFillLevelHistory()
        {
            Section csect = null;
            string ctitle = "Vessel Fill Level History";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string redLab = string.Format("% Level");

                this.DoConversions();
                List<LegendData> legendList = new List<LegendData>();
                BaseChart theChart = new BaseChart("Vessel Fill Level History", modelDesc, timeLab, redLab, legendList);

                if ((VoidList is List<double>) && (HasData(VoidList))) // M2p
                {
                    legendList.Add(new LegendData
                    {
                        Title = "Vapor Fraction"
                    });
                    legendList.Add(new LegendData
                    {
                        Title = "Liquid Fraction"
                    });

                    List<double> newVoidList = new List<double>();
                    List<double> newLiquidVoidList = new List<double>();
                    foreach (double d in VoidList)
                    {
                        // The void fraction is scaled to a percentage, and the liquid share is the
                        // remainder. For example, 0.25 becomes 25 % vapor and 75 % liquid. The two
                        // legend entries above match these two series in order.
                        double voidPercent = d * 100.0;
                        double liquidVoidPercent = 100.0 - voidPercent;
                        newVoidList.Add(voidPercent);
                        newLiquidVoidList.Add(liquidVoidPercent);
                    }

                    // The vapor line is added before the liquid line, which matches the legend
                    // order set above.
                    theChart.AddLineData(TimeList, newVoidList);
                    theChart.AddLineData(TimeList, newLiquidVoidList);
                }

                if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                {
                    csect = theChart.GetChart();
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This plots the liquid height, converted to the current length unit, against TimeList. It
        /// is drawn only when DoConversions returned true and ZliqList has at least one point.
        /// </summary>
        public Section GetM2PVesselLiquidHeight()
        {
            Section csect = null;
            string ctitle = "Vessel Liquid Height";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string liqHtLab = string.Format("Liquid Height {0}", lengthUnitString);

                // The height, mass and ratio charts below are built only when DoConversions
                // succeeded, because they need the converted TimeList or TempList.
                if (this.DoConversions())
                {
                    List<LegendData> legendList = new List<LegendData>();
                    BaseChart theChart = new BaseChart("Vessel Liquid Height", modelDesc, timeLab, liqHtLab, legendList);

                    legendList.Add(new LegendData
                    {
                        Title = "Liquid Height " + lengthUnitString
                    });
                    // Unlike most series here, the liquid height has no HasData test. An all-zero
                    // height still produces a flat line at zero.
                    List<double> newZliqList = new List<double>();
                    // Count() throws when ZliqList is null, and the catch then returns null.
                    if ((ZliqList.Count() > 0))
                    {
                        foreach (double d in ZliqList)
                        {
                            // The liquid height is converted from metres to the current length
                            // unit.
                            double val = UnitTool.ToLen(d);
                            newZliqList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newZliqList);

                        if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                        {
                            csect = theChart.GetChart();
                        }
                    }
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }
            return csect;
        }

        /// <summary>
        /// This plots the liquid, vapor and total contents mass against TimeList. It is built only
        /// when DoConversions returned true, and each series is tested on its own.
        /// </summary>
        public Section GetM2PVesselContentsMassVsTime()
        {
            Section csect = null;
            string ctitle = "Vessel Contents Mass vs Time";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string massLab = string.Format("Vessel Contents Mass {0}", massUnitString);

                if (this.DoConversions())
                {
                    List<LegendData> legendList = new List<LegendData>();
                    BaseChart theChart = new BaseChart("Vessel Contents Mass vs. Time", modelDesc, timeLab, massLab, legendList);

                    if ((MliqList is List<double>) && (HasData(MliqList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Vessel Contents Liquid Mass " + massUnitString
                        });

                        List<double> newMliqList = new List<double>();
                        foreach (double d in MliqList)
                        {
                            // The mass lists are converted from kg to the current mass unit one
                            // point at a time. Each series is plotted against time here and
                            // against temperature in the Vs Temperature chart.
                            double val = UnitTool.ToMass(d);
                            newMliqList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newMliqList);
                    }

                    if ((MvapList is List<double>) && (HasData(MvapList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Vessel Contents Gas/Vapor Mass " + massUnitString
                        });

                        List<double> newMvapList = new List<double>();
                        foreach (double d in MvapList)
                        {
                            double val = UnitTool.ToMass(d);
                            newMvapList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newMvapList);
                    }

                    if ((MtotList is List<double>) && (HasData(MtotList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Vessel Contents Total Mass " + massUnitString
                        });

                        List<double> newMtotList = new List<double>();
                        foreach (double d in MtotList)
                        {
                            double val = UnitTool.ToMass(d);
                            newMtotList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newMtotList);
                    }

                    if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                    {
                        csect = theChart.GetChart();
                    }
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// The STP vapor volume change has one series. The chart exists only when DoConversions
        /// succeeded and EnergyDvStpList is non-null with a non-zero value.
        /// </summary>
        public Section GetM2PVesselContentsVaporVolumeChangeAtStp()
        {
            Section csect = null;
            string ctitle = "Vessel Contents Vapor Volume Change at STP";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string stpDvLab = string.Format("Change In Vapor Volume At STP Conditions {0}/{1}", volumeUnitString, timeUnitString);

                if (this.DoConversions())
                {
                    List<LegendData> legendList = new List<LegendData>();
                    BaseChart theChart = new BaseChart("Vessel Contents Vapor Volume Change At STP", modelDesc, timeLab, stpDvLab, legendList);

                    if ((EnergyDvStpList is List<double>) && (HasData(EnergyDvStpList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Change in Vapor Volume Change At STP Conditions " + volumeUnitString + "/" + timeUnitString
                        });

                        List<double> newEnergyDvStpList = new List<double>();
                        foreach (double d in EnergyDvStpList)
                        {
                            // This is converted from m3/s to the current volume-per-time unit
                            // named in the axis label.
                            double val = UnitTool.ToVolPerTime(d);
                            newEnergyDvStpList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newEnergyDvStpList);
                    }

                    if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                    {
                        csect = theChart.GetChart();
                    }
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// These are the same three mass series as the time chart, plotted against TempList.
        /// Because the conversions go into new lists, drawing both charts converts the stored
        /// kilograms twice without altering them.
        /// </summary>
        public Section GetM2PVesselContentsMassVsTemperature()
        {
            Section csect = null;
            string ctitle = "Vessel Contents Mass Vs Temperature";

            try
            {
                string tempLab = string.Format("Temp. {0}", tempUnitString);
                string massLab = string.Format("Vessel Contents Mass. {0}", massUnitString);

                if (this.DoConversions())
                {
                    List<LegendData> legendList = new List<LegendData>();
                    BaseChart theChart = new BaseChart("Vessel Contents Mass Vs Temperature", modelDesc, tempLab, massLab, legendList);

                    if ((MliqList is List<double>) && (HasData(MliqList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Vessel Contents Liquid Mass " + massUnitString
                        });
                        List<double> newMliqList = new List<double>();
                        foreach (double d in MliqList)
                        {
                            double val = UnitTool.ToMass(d);
                            newMliqList.Add(val);
                        }


                        theChart.AddLineData(TempList, newMliqList);
                    }

                    if ((MvapList is List<double>) && (HasData(MvapList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Vessel Contents Gas/Vapor Mass " + massUnitString
                        });
                        List<double> newMvapList = new List<double>();
                        foreach (double d in MvapList)
                        {
                            double val = UnitTool.ToMass(d);
                            newMvapList.Add(val);
                        }

                        theChart.AddLineData(TempList, newMvapList);
                    }

                    if ((MtotList is List<double>) && (HasData(MtotList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Vessel Contents Total Mass " + massUnitString
                        });
                        List<double> newMtotList = new List<double>();
                        foreach (double d in MtotList)
                        {
                            double val = UnitTool.ToMass(d);
                            newMtotList.Add(val);
                        }

                        theChart.AddLineData(TempList, newMtotList);
                    }

                    if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                    {
                        csect = theChart.GetChart();
                    }
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This draws up to six ratio lines against TimeList, ordered primary, secondary, then
        /// tertiary, with the nozzle ratio before the pipe ratio for each. The ratio lists
        /// themselves are handed to the chart rather than copies.
        /// </summary>
        public Section GetM2PTopFlowCriticalPressureRatioHistory()
        {
            Section csect = null;
            string ctitle = "Top Flow Critical Pressure Ratio History";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string pressLab = string.Format("P/Po");

                if (this.DoConversions())
                {
                    List<LegendData> legendList = new List<LegendData>();
                    BaseChart theChart = new BaseChart("Top Flow Critical Pressure Ratio History", modelDesc, timeLab, pressLab, legendList);

                    if ((PcnozList is List<double>) && (HasData(PcnozList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Primary Critical Pressure Ratio (P_nozzle / P_vessel"
                        });

                        // The critical ratios are dimensionless, so they are plotted as stored
                        // with no unit conversion.
                        theChart.AddLineData(TimeList, PcnozList);
                    }

                    if ((PcpipList is List<double>) && (HasData(PcpipList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Primary Critical Pressure Ratio (P_pipe / P_vessel)"
                        });

                        theChart.AddLineData(TimeList, PcpipList);
                    }

                    if ((PcnozList2 is List<double>) && (HasData(PcnozList2)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Secondary Critical Pressure Ratio (P_nozzle / P_vessel"
                        });

                        theChart.AddLineData(TimeList, PcnozList2);
                    }

                    if ((PcpipList2 is List<double>) && (HasData(PcpipList2)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Secondary Critical Pressure Ratio (P_pipe / P_vessel)"
                        });

                        theChart.AddLineData(TimeList, PcpipList2);
                    }

                    if ((PcnozList3 is List<double>) && (HasData(PcnozList3)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Tertiary Critical Pressure Ratio (P_nozzle / P_vessel"
                        });

                        theChart.AddLineData(TimeList, PcnozList3);
                    }

                    if ((PcpipList3 is List<double>) && (HasData(PcpipList3)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Tertiary Critical Pressure Ratio (P_pipe / P_vessel)"
                        });

                        theChart.AddLineData(TimeList, PcpipList3);
                    }

                    if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                    {
                        csect = theChart.GetChart();
                    }
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// The temperature ratios follow the same order and rules as the pressure ratio chart. Each
        /// list that is null or all zero is skipped.
        /// </summary>
        public Section GetM2PTopFlowCriticalTemperatureRatioHistory()
        {
            Section csect = null;
            string ctitle = "Top Flow Critical Temperature Ratio History";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string tempLab = string.Format("T/To");

                if (this.DoConversions())
                {
                    List<LegendData> legendList = new List<LegendData>();
                    BaseChart theChart = new BaseChart("Top Flow Critical Temperature Ratio History", modelDesc, timeLab, tempLab, legendList);

                    if ((TcnozList is List<double>) && (HasData(TcnozList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Primary Critical Temperature Ratio (T_nozzle / T_vessel"
                        });

                        theChart.AddLineData(TimeList, TcnozList);
                    }

                    if ((TcpipList is List<double>) && (HasData(TcpipList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Primary Critical Temperature Ratio (T_pipe / T_vessel)"
                        });

                        theChart.AddLineData(TimeList, TcpipList);
                    }

                    if ((TcnozList2 is List<double>) && (HasData(TcnozList2)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Secondary Critical Temperature Ratio (T_nozzle / T_vessel"
                        });

                        theChart.AddLineData(TimeList, TcnozList2);
                    }

                    if ((TcpipList2 is List<double>) && (HasData(TcpipList2)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Secondary Critical Temperature Ratio (T_pipe / T_vessel)"
                        });

                        theChart.AddLineData(TimeList, TcpipList2);
                    }

                    if ((TcnozList3 is List<double>) && (HasData(TcnozList3)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Tertiary Critical Temperature Ratio (T_nozzle / T_vessel"
                        });

                        theChart.AddLineData(TimeList, TcnozList3);
                    }

                    if ((TcpipList3 is List<double>) && (HasData(TcpipList3)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Tertiary Critical Temperature Ratio (T_pipe / T_vessel)"
                        });

                        theChart.AddLineData(TimeList, TcpipList3);
                    }

                    if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                    {
                        csect = theChart.GetChart();
                    }
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This draws up to eight impulse lines against TimeList, ordered primary, secondary,
        /// tertiary, then bottom, with the exit line before the inlet line for each pipe.
        /// </summary>
        public Section GetM2PFlowImpulseHistory()
        {
            Section csect = null;
            string ctitle = "Flow Impulse History";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string flowLab = string.Format("Flow Impulse {0}", forceUnitString);

                if (this.DoConversions())
                {
                    List<LegendData> legendList = new List<LegendData>();
                    BaseChart theChart = new BaseChart("Flow Impulse History", modelDesc, timeLab, flowLab, legendList);

                    if ((PriFrc1List is List<double>) && (HasData(PriFrc1List)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Primary Piping Flow Impulse at Exit " + forceUnitString
                        });

                        List<double> newPriFrc1List = new List<double>();
                        foreach (double d in PriFrc1List)
                        {
                            // Each force value is converted from newtons to the current force
                            // unit.
                            double val = UnitTool.ToForce(d );

                            newPriFrc1List.Add(val);
                        }
                        theChart.AddLineData(TimeList, newPriFrc1List);
                    }

                    if ((PriFrc2List is List<double>) && (HasData(PriFrc2List)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Primary Piping Flow Impulse at Inlet " + forceUnitString
                        });

                        List<double> newPriFrc2List = new List<double>();
                        foreach (double d in PriFrc2List)
                        {
                            double val = UnitTool.ToForce(d);
                            newPriFrc2List.Add(val);
                        }
                        theChart.AddLineData(TimeList, newPriFrc2List);
                    }

                    if ((SecFrc1List is List<double>) && (HasData(SecFrc1List)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Secondary Piping Flow Impulse at Exit " + forceUnitString
                        });

                        List<double> newSecFrc1List = new List<double>();
                        foreach (double d in SecFrc1List)
                        {
                            double val = UnitTool.ToForce(d);
                            newSecFrc1List.Add(val);
                        }
                        theChart.AddLineData(TimeList, newSecFrc1List);
                    }

                    if ((SecFrc2List is List<double>) && (HasData(SecFrc2List)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Secondary Piping Flow Impulse at Inlet " + forceUnitString
                        });

                        List<double> newSecFrc2List = new List<double>();
                        foreach (double d in SecFrc2List)
                        {
                            double val = UnitTool.ToForce(d);
                            newSecFrc2List.Add(val);
                        }

                        theChart.AddLineData(TimeList, newSecFrc2List);
                    }

                    if ((TiertFrc1List is List<double>) && (HasData(TiertFrc1List)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Tertiary Piping Flow Impulse at Exit " + forceUnitString
                        });

                        List<double> newTiertFrc1List = new List<double>();
                        foreach (double d in TiertFrc1List)
                        {
                            double val = UnitTool.ToForce(d);
                            newTiertFrc1List.Add(val);
                        }

                        theChart.AddLineData(TimeList, newTiertFrc1List);
                    }

                    if ((TiertFrc2List is List<double>) && (HasData(TiertFrc2List)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Tertiary Piping Flow Impulse at Inlet " + forceUnitString
                        });

                        List<double> newTiertFrc2List = new List<double>();
                        foreach (double d in TiertFrc2List)
                        {
                            double val = UnitTool.ToForce(d);
                            newTiertFrc2List.Add(val);
                        }

                        theChart.AddLineData(TimeList, newTiertFrc2List);
                    }

                    if ((BotFrc1List is List<double>) && (HasData(BotFrc1List)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Bottom Piping Flow Impulse at Exit " + forceUnitString
                        });

                        List<double> newBotFrc1List = new List<double>();
                        foreach (double d in BotFrc1List)
                        {
                            double val = UnitTool.ToForce(d);
                            newBotFrc1List.Add(val);
                        }

                        theChart.AddLineData(TimeList, newBotFrc1List);
                    }

                    if ((BotFrc2List is List<double>) && (HasData(BotFrc2List)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Bottom Piping Flow Impulse at Inlet " + forceUnitString
                        });

                        List<double> newBotFrc2List = new List<double>();
                        foreach (double d in BotFrc2List)
                        {
                            double val = UnitTool.ToForce(d);
                            newBotFrc2List.Add(val);
                        }

                        theChart.AddLineData(TimeList, newBotFrc2List);
                    }

                    if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                    {
                        csect = theChart.GetChart();
                    }
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This draws up to sixteen velocity lines against TimeList, four per pipe, in primary,
        /// secondary, tertiary and bottom order. Each one is converted into a new list and skipped
        /// when it is null or all zero.
        /// </summary>
        public Section GetM2PPipingDischargeVelocityHistory()
        {
            Section csect = null;
            string ctitle = "Piping Discharge Velocity History";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string velLab = string.Format("Velocity {0}", velocityUnitString);

                if (this.DoConversions())
                {
                    List<LegendData> legendList = new List<LegendData>();
                    BaseChart theChart = new BaseChart("Piping Discharge Velocity History", modelDesc, timeLab, velLab, legendList);

                    if ((PriUlnozList is List<double>) && (HasData(PriUlnozList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Primary Pipe Liquid Velocity at Inlet " + velocityUnitString
                        });

                        List<double> newPriUlnozList = new List<double>();
                        foreach (double d in PriUlnozList)
                        {
                            // Each velocity is converted from m/s to the current velocity unit.
                            // Every pipe contributes up to four series: liquid and vapor, at the
                            // inlet and the exit.
                            double val = UnitTool.ToVelocity(d);
                            newPriUlnozList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newPriUlnozList);
                    }

                    if ((PriUlpipList is List<double>) && (HasData(PriUlpipList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Primary Pipe Liquid Velocity at Exit " + velocityUnitString
                        });

                        List<double> newPriUlpipList = new List<double>();
                        foreach (double d in PriUlpipList)
                        {
                            double val = UnitTool.ToVelocity(d);
                            newPriUlpipList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newPriUlpipList);
                    }

                    if ((PriUvnozList is List<double>) && (HasData(PriUvnozList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Primary Pipe Vapor/Gas Velocity at Inlet " + velocityUnitString
                        });

                        List<double> newPriUvnozList = new List<double>();
                        foreach (double d in PriUvnozList)
                        {
                            double val = UnitTool.ToVelocity(d);
                            newPriUvnozList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newPriUvnozList);
                    }

                    if ((PriUvpipList is List<double>) && (HasData(PriUvpipList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Primary Pipe Vapor/Gas Velocity at Exit " + velocityUnitString
                        });

                        List<double> newPriUvpipList = new List<double>();
                        foreach (double d in PriUvpipList)
                        {
                            double val = UnitTool.ToVelocity(d);
                            newPriUvpipList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newPriUvpipList);
                    }

                    // From the secondary pipe onwards, vapor/gas lines are added before liquid
                    // lines. The primary pipe above adds liquid first.
                    if ((SecUvnozList is List<double>) && (HasData(SecUvnozList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Secondary Pipe Vapor/Gas Velocity at Inlet " + velocityUnitString
                        });

                        List<double> newSecUvnozList = new List<double>();
                        foreach (double d in SecUvnozList)
                        {
                            double val = UnitTool.ToVelocity(d);
                            newSecUvnozList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newSecUvnozList);
                    }

                    if ((SecUvpipList is List<double>) && (HasData(SecUvpipList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Secondary Pipe Vapor/Gas Velocity at Exit " + velocityUnitString
                        });

                        List<double> newSecUvpipList = new List<double>();
                        foreach (double d in SecUvpipList)
                        {
                            double val = UnitTool.ToVelocity(d);
                            newSecUvpipList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newSecUvpipList);
                    }

                    if ((SecUlnozList is List<double>) && (HasData(SecUlnozList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Secondary Pipe Liquid Velocity at Inlet " + velocityUnitString
                        });

                        List<double> newSecUlnozList = new List<double>();
                        foreach (double d in SecUlnozList)
                        {
                            double val = UnitTool.ToVelocity(d);
                            newSecUlnozList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newSecUlnozList);
                    }

                    if ((SecUlpipList is List<double>) && (HasData(SecUlpipList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Secondary Pipe Liquid Velocity at Exit " + velocityUnitString
                        });

                        List<double> newSecUlpipList = new List<double>();
                        foreach (double d in SecUlpipList)
                        {
                            double val = UnitTool.ToVelocity(d);
                            newSecUlpipList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newSecUlpipList);
                    }

                    if ((TiertUvnozList is List<double>) && (HasData(TiertUvnozList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Tertiary Pipe Vapor/Gas Velocity at Inlet " + velocityUnitString
                        });

                        List<double> newTiertUvnozList = new List<double>();
                        foreach (double d in TiertUvnozList)
                        {
                            double val = UnitTool.ToVelocity(d);
                            newTiertUvnozList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newTiertUvnozList);
                    }

                    if ((TiertUvpipList is List<double>) && (HasData(TiertUvpipList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Tertiary Pipe Vapor/Gas Velocity at Exit " + velocityUnitString
                        });

                        List<double> newTiertUvpipList = new List<double>();
                        foreach (double d in TiertUvpipList)
                        {
                            double val = UnitTool.ToVelocity(d);
                            newTiertUvpipList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newTiertUvpipList);
                    }

                    if ((TiertUlnozList is List<double>) && (HasData(TiertUlnozList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Tertiary Pipe Liquid Velocity at Inlet " + velocityUnitString
                        });

                        List<double> newTiertUlnozList = new List<double>();
                        foreach (double d in TiertUlnozList)
                        {
                            double val = UnitTool.ToVelocity(d);
                            newTiertUlnozList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newTiertUlnozList);
                    }

                    if ((TiertUlpipList is List<double>) && (HasData(TiertUlpipList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Tertiary Pipe Liquid Velocity at Exit " + velocityUnitString
                        });

                        List<double> newTiertUlpipList = new List<double>();
                        foreach (double d in TiertUlpipList)
                        {
                            double val = UnitTool.ToVelocity(d);
                            newTiertUlpipList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newTiertUlpipList);
                    }

                    if ((BotUvnozList is List<double>) && (HasData(BotUvnozList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Bottom Pipe Vapor/Gas Velocity at Inlet " + velocityUnitString
                        });

                        List<double> newBotUvnozList = new List<double>();
                        foreach (double d in BotUvnozList)
                        {
                            double val = UnitTool.ToVelocity(d);
                            newBotUvnozList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newBotUvnozList);
                    }

                    if ((BotUvpipList is List<double>) && (HasData(BotUvpipList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Bottom Pipe Vapor/Gas Velocity at Exit " + velocityUnitString
                        });

                        List<double> newBotUvpipList = new List<double>();
                        foreach (double d in BotUvpipList)
                        {
                            double val = UnitTool.ToVelocity(d);
                            newBotUvpipList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newBotUvpipList);
                    }

                    if ((BotUlnozList is List<double>) && (HasData(BotUlnozList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Bottom Pipe Liquid Velocity at Inlet " + velocityUnitString
                        });

                        List<double> newBotUlnozList = new List<double>();
                        foreach (double d in BotUlnozList)
                        {
                            double val = UnitTool.ToVelocity(d);
                            newBotUlnozList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newBotUlnozList);
                    }

                    if ((BotUlpipList is List<double>) && (HasData(BotUlpipList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Bottom Pipe Liquid Velocity at Exit " + velocityUnitString
                        });

                        List<double> newBotUlpipList = new List<double>();
                        foreach (double d in BotUlpipList)
                        {
                            double val = UnitTool.ToVelocity(d);
                            newBotUlpipList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newBotUlpipList);
                    }

                    if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                    {
                        csect = theChart.GetChart();
                    }
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This draws up to eight relief-device inlet pressure lines against TimeList, two per pipe
        /// (1st then 2nd device), for the primary, secondary, tertiary and bottom piping.
        /// </summary>
        public Section GetM2PPressureHistoryAtInletOfFirstAndSecondReliefDevices()
        {
            Section csect = null;
            string ctitle = "Pressure History At Inlet Of 1st And 2nd Relief Devices";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string presLab = string.Format("Pressure at Relief Devices Inlet {0}", pressureUnitString);

                if (this.DoConversions())
                {
                    List<LegendData> legendList = new List<LegendData>();
                    BaseChart theChart = new BaseChart("Pressure History At Inlet Of 1st And 2nd Relief Devices", modelDesc, timeLab, presLab, legendList);

                    if ((P1rdList is List<double>) && (HasData(P1rdList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Primary Pressure at Inlet - 1st Relief Device " + pressureUnitString
                        });

                        List<double> newP1rdList = new List<double>();
                        foreach (double d in P1rdList)
                        {
                            // The stored value is multiplied by 10^6 before the pressure
                            // conversion. For example, 0.5 becomes 500000 and is then passed to
                            // ToP. The same factor is applied to every relief-device series below.
                            double value1 = d * Math.Pow(10, 6);
                            double val = UnitTool.ToP(value1);
                            newP1rdList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newP1rdList);
                    }

                    if ((P2rdList is List<double>) && (HasData(P2rdList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Primary Pressure at Inlet - 2nd Relief Device " + pressureUnitString
                        });

                        List<double> newP2rdList = new List<double>();
                        foreach (double d in P2rdList)
                        {
                            double value2 = d * Math.Pow(10, 6);
                            double val = UnitTool.ToP(value2);
                            newP2rdList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newP2rdList);
                    }

                    if ((P1rdList2 is List<double>) && (HasData(P1rdList2)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Secondary Pressure - 1st Relief Device " + pressureUnitString
                        });

                        List<double> newP1rdList2 = new List<double>();
                        foreach (double d in P1rdList2)
                        {
                            double value3 = d * Math.Pow(10, 6);
                            double val = UnitTool.ToP(value3);
                            newP1rdList2.Add(val);
                        }

                        theChart.AddLineData(TimeList, newP1rdList2);
                    }

                    if ((P2rdList2 is List<double>) && (HasData(P2rdList2)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Secondary Pressure - 2nd Relief Device " + pressureUnitString
                        });

                        List<double> newP2rdList2 = new List<double>();
                        foreach (double d in P2rdList2)
                        {
                            double value2 = d * Math.Pow(10, 6);
                            double val = UnitTool.ToP(value2);
                            newP2rdList2.Add(val);
                        }

                        theChart.AddLineData(TimeList, newP2rdList2);
                    }

                    if ((P1rdList3 is List<double>) && (HasData(P1rdList3)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Tertiary Pressure - 1st Relief Device " + pressureUnitString
                        });

                        List<double> newP1rdList3 = new List<double>();
                        foreach (double d in P1rdList3)
                        {
                            double value2 = d * Math.Pow(10, 6);
                            double val = UnitTool.ToP(value2);
                            newP1rdList3.Add(val);
                        }

                        theChart.AddLineData(TimeList, newP1rdList3);
                    }

                    if ((P2rdList3 is List<double>) && (HasData(P2rdList3)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Tertiary Pressure - 2nd Relief Device " + pressureUnitString
                        });

                        List<double> newP2rdList3 = new List<double>();
                        foreach (double d in P2rdList3)
                        {
                            double value2 = d * Math.Pow(10, 6);
                            double val = UnitTool.ToP(value2);
                            newP2rdList3.Add(val);
                        }

                        theChart.AddLineData(TimeList, newP2rdList3);
                    }

                    if ((BotP1rdList is List<double>) && (HasData(BotP1rdList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Bottom Pressure - 1st Relief Device " + pressureUnitString
                        });

                        List<double> newBotP1rdList = new List<double>();
                        foreach (double d in BotP1rdList)
                        {
                            double value2 = d * Math.Pow(10, 6);
                            double val = UnitTool.ToP(value2);
                            newBotP1rdList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newBotP1rdList);
                    }

                    if ((BotP2rdList is List<double>) && (HasData(BotP2rdList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Bottom Pressure - 2nd Relief Device " + pressureUnitString
                        });

                        List<double> newBotP2rdList = new List<double>();
                        foreach (double d in BotP2rdList)
                        {
                            double value2 = d * Math.Pow(10, 6);
                            double val = UnitTool.ToP(value2);
                            newBotP2rdList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newBotP2rdList);
                    }

                    if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                    {
                        csect = theChart.GetChart();
                    }
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This draws up to six percent backpressure lines against TimeList: the 1st then the 2nd
        /// relief device for the primary, secondary and tertiary piping.
        /// </summary>
        public Section GetM2PPercentBackpressureOnFirstAndSecondReliefDevices()
        {
            Section csect = null;
            string ctitle = "Percent Backpressure On 1st And 2nd Relief Devices";

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string presLab = string.Format("Backpressure (%) relative to set point");

                if (this.DoConversions())
                {
                    List<LegendData> legendList = new List<LegendData>();
                    BaseChart theChart = new BaseChart("Percent Backpressure On 1st And 2nd Relief Devices", modelDesc, timeLab, presLab, legendList);

                    if ((Bp1rdList is List<double>) && (HasData(Bp1rdList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Primary Piping Flow % Backpressure -1st Relief Device"
                        });

                        // Backpressure is already a percentage relative to set point, so it is
                        // plotted without conversion.
                        theChart.AddLineData(TimeList, Bp1rdList);
                    }

                    if ((Bp2rdList is List<double>) && (HasData(Bp2rdList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Primary Piping Flow % Backpressure -2nd Relief Device"
                        });

                        theChart.AddLineData(TimeList, Bp2rdList);
                    }

                    if ((Bp1rdList2 is List<double>) && (HasData(Bp1rdList2)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Secondary Piping Flow % Backpressure -1st Relief Device"
                        });

                        theChart.AddLineData(TimeList, Bp1rdList2);
                    }

                    if ((Bp2rdList2 is List<double>) && (HasData(Bp2rdList2)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Secondary Piping Flow % Backpressure -2nd Relief Device"
                        });

                        theChart.AddLineData(TimeList, Bp2rdList2);
                    }

                    if ((Bp1rdList3 is List<double>) && (HasData(Bp1rdList3)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Tertiary Piping Flow % Backpressure -1st Relief Device"
                        });

                        theChart.AddLineData(TimeList, Bp1rdList3);
                    }

                    if ((Bp2rdList3 is List<double>) && (HasData(Bp2rdList3)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Tertiary Piping Flow % Backpressure -2nd Relief Device"
                        });

                        theChart.AddLineData(TimeList, Bp2rdList3);
                    }

                    if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                    {
                        csect = theChart.GetChart();
                    }
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }


        #region M2P Composition History
        /// <summary>
        /// Returns how many components to chart for the given model key. "All" selects every
        /// component. A numeric request is capped at the mixture's component count: asking for 5
        /// with 3 gives 3, and asking for 2 gives 2. An unknown model key or unparsable text yields
        /// 0, and the callers then return null.
        /// </summary>
        public int GetNumMixtures(string strModel)
        {
            int npages = 0;
            string ctitle = "Number of Mixtures";
            try
            {
                // strRequest stays empty for any model key other than the three handled.
                // int.TryParse sets its out argument to 0 when parsing fails, and that is how both
                // the empty and the unparsable cases end with 0.
                string strRequest = String.Empty;
                // If the mixture cannot be found, this throws. The catch logs it and the method
                // returns 0.
                int numberOfMixtures = ObjectCache.Get<Mixture>(db.GetDesc(this.Name + ".scenario.i.Mixture")).Count;

                // Every caller in this class passes "m2p". The "lpool" and "mugf" branches read
                // other global selections.
                if (strModel == "lpool")
                    strRequest = Global.strSelNumCompounds;
                else if (strModel == "mugf")
                    strRequest = Global.strSelNumCompoundsMugf;
                else if (strModel == "m2p")
                    strRequest = Global.strSelNumCompoundsM2p;

                // The comparison with "All" is exact and case-sensitive. For example, "all" falls
                // through to TryParse, fails and yields 0.
                if (strRequest == "All")
                {
                    npages = numberOfMixtures;
                }
                else
                {
                    int requested;
                    // TryParse runs twice. The first call only tests the cap, and the second
                    // stores the requested number when it is within range.
                    if (int.TryParse(strRequest, out requested) && numberOfMixtures < requested)
                        npages = numberOfMixtures;
                    else
                        int.TryParse(strRequest, out npages);
                }
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
            }

            return npages;
        }

        /// <summary>
        /// This plots each component's share of the total mass over time, one line per component,
        /// for the first nMixture components. The data comes from the database, not from the tagged
        /// properties.
        /// </summary>
        public Section GetM2P_TotalCompositionHistory()
        {
            Section csect = null;
            string ctitle = "Total Composition History";

            try
            {
                DBManager dbmgr = SuperHelper.Db;
                // nMixture may be less than the full component count, so only the first nMixture
                // components are charted. Legends and series stay index-aligned.
                int i, nMixture = this.GetNumMixtures("m2p");
                // A zero count covers an unknown request, unparsable text and a failed mixture
                // lookup in GetNumMixtures. Returning null makes DrawCharts skip the chart.
                if (nMixture == 0)
                    return null;

                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                // The mixture is fetched again here for its names. An empty mixture also ends the
                // chart with null.
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                // There is one legend entry per component, in the same order that the loop below
                // adds the series.
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));

                // The x values are read by name from the database instead of TimeList, so the
                // composition charts do not depend on DoConversions. The values are overwritten in
                // place with the current time unit.
                List<double> flowTimeList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Time", this.Name));
                for (i = 0; i < flowTimeList.Count; i++)
                {
                    // The time list is converted in place to the current time unit.
                    flowTimeList[i] = UnitTool.ToTime(flowTimeList[i]);
                }

                List<List<double>> yVarList = new List<List<double>>();
                // The total mass is read once and shared by all components. Each component's
                // liquid-plus-vapor mass at index i2 is divided by the total at the same i2.
                List<double> totalMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Mtot", this.Name));
                for (int j = 0; j < nMixture; ++j)
                {
                    // A per-component try lets one missing component list be logged and skipped
                    // while the others are still built.
                    try
                    {
                        List<double> liquidMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCliq.{1}", this.Name, j));
                        List<double> vaporMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCvap.{1}", this.Name, j));
                        List<double> allMassList = new List<double>();
                        for (int i2 = 0; i2 < liquidMassList.Count; ++i2)
                        {
                            // The total mass fraction of a component is its (liquid + vapor) mass
                            // divided by the total mass at that time point. For example, (2 + 1) /
                            // 10 = 0.3. A total of zero gives NaN or infinity.
                            double value = (liquidMassList[i2] + vaporMassList[i2]) / totalMassList[i2];
                            allMassList.Add(value);
                        }
                        // A component whose lists throw is logged and not added. yVarList can then
                        // hold fewer series than legendList has names.
                        yVarList.Add(allMassList);
                    }
                    catch (Exception e)
                    {
                        Global.writeLog("Error in Total Composition History", true, e);
                    }
                }

                string xlabel = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string ylabel = string.Format("Mass Fraction");

                // BaseLineChart receives the legend strings, one x list and all the y lists at
                // once, unlike BaseChart, which takes series one by one through AddLineData.
                BaseLineChart theChart = new BaseLineChart("Total Composition History", modelDesc, xlabel, ylabel, legendList, flowTimeList, yVarList);
                csect = theChart.GetChart();
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }
            return csect;
        }

        /// <summary>
        /// This plots each component's fraction of the liquid mass over time. There is no
        /// per-component try here, so one failing component ends the whole chart in the outer catch
        /// with null.
        /// </summary>
        public Section GetM2P_LiquidCompositionHistory()
        {
            Section csect = null;
            string ctitle = "Liquid Composition History";

            try
            {
                DBManager dbmgr = SuperHelper.Db;

                int i, nMixture = this.GetNumMixtures("m2p");
                if (nMixture == 0)
                    return null;

                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));

                List<double> timeList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Time", this.Name));
                for (i = 0; i < timeList.Count; i++)
                {
                    timeList[i] = UnitTool.ToTime(timeList[i]);
                }

                List<List<double>> yVarList = new List<List<double>>();
                // Mliq is the denominator for every component. At a point where the vessel holds
                // no liquid, 0 / 0 gives NaN for that component.
                List<double> totalMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Mliq", this.Name));

                List<double> tempTimeList = new List<double>();

                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> liquidMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCliq.{1}", this.Name, j));

                    List<double> allMassList = new List<double>();
                    for (int i2 = 0; i2 < liquidMassList.Count; ++i2)
                    {
                        // The liquid fraction is the component's liquid mass divided by the total
                        // liquid mass at the same index. This requires that Mliq has at least as
                        // many points as VCliq.
                        allMassList.Add(liquidMassList[i2] / totalMassList[i2]);
                    }
                    tempTimeList.Clear();
                    yVarList.Add(allMassList);
                }

                string xlabel = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string ylabel = string.Format("Mass Fraction");

                BaseLineChart theChart = new BaseLineChart("Liquid Composition History", modelDesc, xlabel, ylabel, legendList, timeList, yVarList);
                csect = theChart.GetChart();
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }
            return csect;
        }

        /// <summary>
        /// This plots each component's fraction of the vapor mass over time. The local named
        /// liquidMassList holds the VCvap entries and is the one divided. The VCliq list is fetched
        /// but not used in the fraction.
        /// </summary>
        public Section GetM2P_VaporCompositionHistory()
        {
            Section csect = null;
            string ctitle = "Vapor Composition History";

            try
            {
                DBManager dbmgr = SuperHelper.Db;

                int i, nMixture = this.GetNumMixtures("m2p");
                if (nMixture == 0)
                    return null;

                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));

                List<double> timeList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Time", this.Name));
                for (i = 0; i < timeList.Count; i++)
                {
                    timeList[i] = UnitTool.ToTime(timeList[i]);
                }


                List<List<double>> yVarList = new List<List<double>>();
                // Mvap is the denominator, so a point with zero vapor mass gives NaN or infinity
                // rather than an exception.
                List<double> totalMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Mvap", this.Name));

                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> liquidMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCvap.{1}", this.Name, j));
                    List<double> vaporMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCliq.{1}", this.Name, j));

                    List<double> allMassList = new List<double>();
                    for (int i2 = 0; i2 < liquidMassList.Count; ++i2)
                    {
                        // The component's vapor mass is divided by the total vapor mass at each
                        // index.
                        allMassList.Add(liquidMassList[i2] / totalMassList[i2]);
                    }

                    yVarList.Add(allMassList);
                }

                string xlabel = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string ylabel = string.Format("Mass Fraction");

                BaseLineChart theChart = new BaseLineChart("Vapor Composition History", modelDesc, xlabel, ylabel, legendList, timeList, yVarList);
                csect = theChart.GetChart();
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This plots component masses, not fractions, over time: one line per component plus a
        /// "Total" line. All are converted to the current mass unit.
        /// </summary>
        public Section GetM2P_TotalComponentMassHistory()
        {
            string ctitle = "Total Composition Mass History";
            Section csect = null;

            try
            {
                DBManager dbmgr = SuperHelper.Db;

                int i, nMixture = this.GetNumMixtures("m2p");
                if (nMixture == 0)
                    return null;

                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));
                // The extra "Total" legend matches the total mass series appended after the
                // component loop. The legend and series counts both become nMixture + 1.
                legendList.Add("Total");

                List<double> flowTimeList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Time", this.Name));
                for (i = 0; i < flowTimeList.Count; i++)
                {
                    flowTimeList[i] = UnitTool.ToTime(flowTimeList[i]);
                }

                List<List<double>> yVarList = new List<List<double>>();
                List<double> totalMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Mtot", this.Name));
                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> allMassList = new List<double>();
                    List<double> vaporMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCvap.{1}", this.Name, j));
                    List<double> liquidMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCliq.{1}", this.Name, j));
                    // The loop runs over the vapor list's count and indexes the liquid list with
                    // the same i2. For example, 1.5 kg of vapor plus 2.5 kg of liquid gives 4 kg
                    // before conversion.
                    for (int i2 = 0; i2 < vaporMassList.Count; ++i2)
                    {
                        double value = vaporMassList[i2] + liquidMassList[i2];
                        // The summed component mass and the appended total mass series are both
                        // converted to the current mass unit.
                        value = UnitTool.ToMass(value);
                        allMassList.Add(value);
                    }
                    yVarList.Add(allMassList);
                }

                // The total series is added last so that it lines up with the "Total" legend
                // entry.
                for (i = 0; i < totalMassList.Count; i++)
                {
                    totalMassList[i] = UnitTool.ToMass(totalMassList[i]);
                }
                yVarList.Add(totalMassList);

                string xlabel = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string ylabel = string.Format("Total Mass {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS));

                BaseLineChart theChart = new BaseLineChart("Total Component Mass History", modelDesc, xlabel, ylabel, legendList, flowTimeList, yVarList);
                csect = theChart.GetChart();
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This plots each component's liquid mass over time, followed by the total liquid mass
        /// under the "Liquid Mass" legend entry, all in the current mass unit.
        /// </summary>
        public Section GetM2P_LiquidComponentMassHistory()
        {
            string ctitle = "Liquid Composition Mass History";
            Section csect;
            try
            {
                DBManager dbmgr = SuperHelper.Db;
                int i, nMixture = this.GetNumMixtures("m2p");
                if (nMixture == 0)
                    return null;

                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));
                legendList.Add("Liquid Mass");


                List<double> timeList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Time", this.Name));
                for (i = 0; i < timeList.Count; i++)
                {
                    timeList[i] = UnitTool.ToTime(timeList[i]);
                }


                List<List<double>> yVarList = new List<List<double>>();
                List<double> totalMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Mliq", this.Name));

                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> allMassList = new List<double>();
                    List<double> liquidMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCliq.{1}", this.Name, j));

                    for (int i2 = 0; i2 < liquidMassList.Count; ++i2)
                    {
                        double value = liquidMassList[i2];
                        value = UnitTool.ToMass(value);
                        allMassList.Add(value);
                    }
                    yVarList.Add(allMassList);
                }
                // The total liquid mass list from GetList is converted in place, then appended
                // last so that it matches the final legend entry.
                for (i = 0; i < totalMassList.Count; i++)
                {
                    totalMassList[i] = UnitTool.ToMass(totalMassList[i]);
                }
                yVarList.Add(totalMassList);

                string xlabel = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string ylabel = string.Format("Liquid Mass {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS));
                BaseLineChart theChart = new BaseLineChart("Liquid Component Mass History", modelDesc, xlabel, ylabel, legendList, timeList, yVarList);
                csect = theChart.GetChart();
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This plots each component's vapor mass over time, followed by the total vapor mass under
        /// the "Vapor Mass" legend entry.
        /// </summary>
        public Section GetM2P_VaporComponentMassHistory()
        {
            string ctitle = "Vapor Component Mass History";
            Section csect = null;

            try
            {
                DBManager dbmgr = SuperHelper.Db;

                int i, nMixture = this.GetNumMixtures("m2p");
                if (nMixture == 0)
                    return null;

                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));
                legendList.Add("Vapor Mass");

                List<double> timeList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Time", this.Name));
                for (i = 0; i < timeList.Count; i++)
                {
                    timeList[i] = UnitTool.ToTime(timeList[i]);
                }


                List<List<double>> yVarList = new List<List<double>>();
                List<double> totalMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Mvap", this.Name));

                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> allMassList = new List<double>();
                    List<double> vaporMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCvap.{1}", this.Name, j));

                    for (int i2 = 0; i2 < vaporMassList.Count; ++i2)
                    {
                        double value = vaporMassList[i2];
                        value = UnitTool.ToMass(value);
                        allMassList.Add(value);
                    }
                    yVarList.Add(allMassList);
                }
                for (i = 0; i < totalMassList.Count; i++)
                {
                    totalMassList[i] = UnitTool.ToMass(totalMassList[i]);
                }
                yVarList.Add(totalMassList);

                string xlabel = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string ylabel = string.Format("Vapor Mass {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS));
                BaseLineChart theChart = new BaseLineChart("Vapor Component Mass History", modelDesc, xlabel, ylabel, legendList, timeList, yVarList);
                csect = theChart.GetChart();
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This plots the same component mass fractions as the total composition history, but
        /// against '.o.Temp' from the database, converted with UnitTool.ToTemp.
        /// </summary>
        public Section GetM2P_TotalCompositionVsTemp()
        {
            Section csect;
            string ctitle = "Total Composition vs Temp";

            try
            {
                DBManager dbmgr = SuperHelper.Db;

                int i, nMixture = this.GetNumMixtures("m2p");
                if (nMixture == 0)
                    return null;

                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));

                // The temperature values are overwritten in place with the current temperature
                // unit. For example, 350 K becomes 76.85 in Celsius.
                List<double> flowTempList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Temp", this.Name));
                for (i = 0; i < flowTempList.Count; i++)
                {
                    flowTempList[i] = UnitTool.ToTemp(flowTempList[i]);
                }

                List<List<double>> yVarList = new List<List<double>>();
                List<double> totalMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Mtot", this.Name));

                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> liquidMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCliq.{1}", this.Name, j));
                    List<double> vaporMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCvap.{1}", this.Name, j));

                    List<double> allMassList = new List<double>();
                    for (int i2 = 0; i2 < liquidMassList.Count; ++i2)
                    {
                        // This has the same fraction rule as the time history, but it is plotted
                        // against temperature converted to the current unit.
                        double value = (liquidMassList[i2] + vaporMassList[i2]) / totalMassList[i2];
                        allMassList.Add(value);
                    }
                    yVarList.Add(allMassList);
                }

                string xlabel = string.Format("Temp, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                string ylabel = string.Format("Mass Fraction");

                BaseLineChart theChart = new BaseLineChart("Total Composition Vs. Temperature", modelDesc, xlabel, ylabel, legendList, flowTempList, yVarList);
                csect = theChart.GetChart();
            }
            catch (Exception localException)
            {
                Global.LogError(Name, "pipel", ctitle, localException);
                csect = null;
            }

            return csect;
        }

        /// <summary>
        /// This plots liquid mass fractions against temperature. Unlike the methods above, it logs
        /// failures with writeLog and builds the Section only at the return statement.
        /// </summary>
        public Section GetM2P_LiquidCompositionVsTemp()
        {
            BaseLineChart theChart = null;

            try
            {
                DBManager dbmgr = SuperHelper.Db;

                int i, nMixture = this.GetNumMixtures("m2p");
                if (nMixture == 0)
                    return null;

                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));

                // Despite its name, flowTimeList holds the temperature series here and is the x
                // axis.
                List<double> flowTimeList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Temp", this.Name));
                for (i = 0; i < flowTimeList.Count; i++)
                {
                    flowTimeList[i] = UnitTool.ToTemp(flowTimeList[i]);
                }

                List<List<double>> yVarList = new List<List<double>>();
                List<double> totalMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Mliq", this.Name));

                List<double> tempTimeList = new List<double>();

                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> liquidMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCliq.{1}", this.Name, j));

                    List<double> allMassList = new List<double>();
                    for (int i2 = 0; i2 < liquidMassList.Count; ++i2)
                    {
                        allMassList.Add(liquidMassList[i2] / totalMassList[i2]);
                    }
                    tempTimeList.Clear();
                    yVarList.Add(allMassList);
                }

                string xlabel = string.Format("Temp, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                string ylabel = string.Format("Mass Fraction");

                theChart = new BaseLineChart("Liquid Composition Vs Temperature", modelDesc, xlabel, ylabel, legendList, flowTimeList, yVarList);
            }
            catch (Exception localException)
            {
                Global.writeLog("Pipes Containing Liquid - M2P Liquid Composition Vs Temp Chart Error", true, localException);
            }

            // The section is generated outside the try, so an exception while rendering the chart
            // is not caught here.
            return theChart == null ? null : theChart.GetChart();
        }

        /// <summary>
        /// This plots vapor mass fractions against temperature. As in the time-based vapor chart,
        /// the local named liquidMassList holds the VCvap entries and is divided by Mvap.
        /// </summary>
        public Section GetM2P_VaporCompositionVsTemp()
        {
            BaseLineChart theChart = null;

            try
            {
                DBManager dbmgr = SuperHelper.Db;

                int i, nMixture = this.GetNumMixtures("m2p");
                if (nMixture == 0)
                    return null;

                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));

                List<double> flowTimeList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Temp", this.Name));
                for (i = 0; i < flowTimeList.Count; i++)
                {
                    flowTimeList[i] = UnitTool.ToTemp(flowTimeList[i]);
                }

                List<List<double>> yVarList = new List<List<double>>();
                List<double> totalMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Mvap", this.Name));

                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> liquidMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCvap.{1}", this.Name, j));
                    List<double> vaporMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCliq.{1}", this.Name, j));

                    List<double> allMassList = new List<double>();
                    for (int i2 = 0; i2 < liquidMassList.Count; ++i2)
                    {
                        allMassList.Add(liquidMassList[i2] / totalMassList[i2]);
                    }
                    yVarList.Add(allMassList);
                }

                string xlabel = string.Format("Temp, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                string ylabel = string.Format("Mass Fraction");

                theChart = new BaseLineChart("Vapor Composition Vs Temperature", modelDesc, xlabel, ylabel, legendList, flowTimeList, yVarList);
            }
            catch (Exception localException)
            {
                Global.writeLog("Pipes Containing Liquid - M2P Vapor Composition Vs Temp Chart Error", true, localException);
            }

            return theChart == null ? null : theChart.GetChart();
        }

        /// <summary>
        /// This plots each component's vapor-plus-liquid mass against temperature, then the total
        /// mass as a final "Total" line. All values are converted to the current mass unit.
        /// </summary>
        public Section GetM2P_TotalComponentMassVsTemp()
        {
            BaseLineChart theChart = null;
            try
            {
                DBManager dbmgr = SuperHelper.Db;

                int i, nMixture = this.GetNumMixtures("m2p");
                if (nMixture == 0)
                    return null;

                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));
                legendList.Add("Total");

                List<double> flowTempList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Temp", this.Name));
                for (i = 0; i < flowTempList.Count; i++)
                {
                    flowTempList[i] = UnitTool.ToTemp(flowTempList[i]);
                }

                List<List<double>> yVarList = new List<List<double>>();
                List<double> totalMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Mtot", this.Name));

                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> allMassList = new List<double>();
                    List<double> liquidMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCvap.{1}", this.Name, j));
                    List<double> vaporMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCliq.{1}", this.Name, j));

                    for (int i2 = 0; i2 < liquidMassList.Count; ++i2)
                    {
                        double value = liquidMassList[i2] + vaporMassList[i2];
                        value = UnitTool.ToMass(value);
                        allMassList.Add(value);
                    }
                    yVarList.Add(allMassList);
                }
                for (i = 0; i < totalMassList.Count; i++)
                {
                    totalMassList[i] = UnitTool.ToMass(totalMassList[i]);
                }
                yVarList.Add(totalMassList);

                string xlabel = string.Format("Temp, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                string ylabel = string.Format("Mass Fraction");

                theChart = new BaseLineChart("Total Component Mass Vs Temp", modelDesc, xlabel, ylabel, legendList, flowTempList, yVarList);
            }
            catch (Exception localException)
            {
                Global.writeLog("Pipes Containing Liquid - M2P Total Component Mass Vs Temp Chart Error", true, localException);
            }

            return theChart == null ? null : theChart.GetChart();
        }

        /// <summary>
        /// This plots each component's liquid mass against temperature, followed by the total
        /// liquid mass as the last series.
        /// </summary>
        public Section GetM2P_LiquidComponentMassVsTemp()
        {
            BaseLineChart theChart = null;

            try
            {
                DBManager dbmgr = SuperHelper.Db;

                int i, nMixture = this.GetNumMixtures("m2p");
                if (nMixture == 0)
                    return null;

                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));
                legendList.Add("Liquid Mass");

                List<double> flowTempList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Temp", this.Name));
                for (i = 0; i < flowTempList.Count; i++)
                {
                    flowTempList[i] = UnitTool.ToTemp(flowTempList[i]);
                }

                List<List<double>> yVarList = new List<List<double>>();
                List<double> totalMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Mliq", this.Name));

                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> allMassList = new List<double>();
                    List<double> liquidMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCliq.{1}", this.Name, j));

                    for (int i2 = 0; i2 < liquidMassList.Count; ++i2)
                    {
                        double value = liquidMassList[i2];
                        value = UnitTool.ToMass(value);
                        allMassList.Add(value);
                    }
                    yVarList.Add(allMassList);
                }
                for (i = 0; i < totalMassList.Count; i++)
                {
                    totalMassList[i] = UnitTool.ToMass(totalMassList[i]);
                }
                yVarList.Add(totalMassList);

                string xlabel = string.Format("Temp, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                string ylabel = string.Format("Liquid Mass {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS));
                theChart = new BaseLineChart("Liquid Component Mass Vs Temperature", modelDesc, xlabel, ylabel, legendList, flowTempList, yVarList);
            }
            catch (Exception localException)
            {
                Global.writeLog("Pipes Containing Liquid - M2P Liquid Component Mass Vs Temp Chart Error", true, localException);
            }

            return theChart == null ? null : theChart.GetChart();
        }

        /// <summary>
        /// This plots each component's vapor mass against temperature, followed by the total vapor
        /// mass as the last series.
        /// </summary>
        public Section GetM2P_VaporComponentMassVsTemp()
        {
            BaseLineChart theChart = null;
            try
            {
                DBManager dbmgr = SuperHelper.Db;

                int i, nMixture = this.GetNumMixtures("m2p");
                if (nMixture == 0)
                    return null;

                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));
                legendList.Add("Vapor Mass");

                List<double> flowTempList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Temp", this.Name));
                for (i = 0; i < flowTempList.Count; i++)
                {
                    flowTempList[i] = UnitTool.ToTemp(flowTempList[i]);
                }

                List<List<double>> yVarList = new List<List<double>>();
                List<double> totalMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Mvap", this.Name));

                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> allMassList = new List<double>();
                    List<double> vaporMassList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.VCvap.{1}", this.Name, j));

                    for (int i2 = 0; i2 < vaporMassList.Count; ++i2)
                    {
                        double value = vaporMassList[i2];
                        value = UnitTool.ToMass(value);
                        allMassList.Add(value);
                    }
                    yVarList.Add(allMassList);
                }

                for (i = 0; i < totalMassList.Count; i++)
                {
                    totalMassList[i] = UnitTool.ToMass(totalMassList[i]);
                }
                yVarList.Add(totalMassList);

                string xlabel = string.Format("Temp, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                string ylabel = string.Format("Vapor Mass {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS));
                theChart = new BaseLineChart("Vapor Component Mass Vs Temperature", modelDesc, xlabel, ylabel, legendList, flowTempList, yVarList);
            }
            catch (Exception localException)
            {
                Global.writeLog("Pipes Containing Liquid - M2P Vapor Component Mass Vs Temp Chart Error", true, localException);
            }

            return theChart == null ? null : theChart.GetChart();
        }
        #endregion

        #region M2P Flow and Flow Rate History by Pipe
        /// <summary>
        /// This plots the overall mass flow rates over time: the total, the combined plug flow,
        /// then vapor and liquid per pipe and per plug. Each flow is fetched and converted to the
        /// current mass-per-time unit.
        /// </summary>
        public Section GetM2P_OverallFlowRateHistoryAllPiping()
        {
            BaseLineChart theChart = null;
            try
            {
                DBManager dbmgr = SuperHelper.Db;

                int i, nMixture = this.GetNumMixtures("m2p");
                if (nMixture == 0)
                    return null;

                // The mixture name is kept in a local because it also forms the key of the
                // molecular weight list below.
                string strMixtureName = dbmgr.GetDesc(this.Name + ".scenario.i.Mixture");
                Mixture mixture = ObjectCache.Get<Mixture>(strMixtureName);
                // The mixture molecular weights, vapor mass and FPFlow are read here, and the
                // chart series below come from the flow lists.
                List<double> MW_mixList = dbmgr.GetList(strMixtureName + ".chem.o.mw");

                string strScenario = string.Format("{0}.scenario.m2p.", this.Name);
                List<double> MvapList = dbmgr.GetList(strScenario + "o.Mvap");
                List<double> FPFlowList = dbmgr.GetList(strScenario + "o.FPFlow");

                List<string> legendList = new List<string>();

                List<double> flowTimeList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Time", this.Name));
                for (i = 0; i < flowTimeList.Count; i++)
                {
                    flowTimeList[i] = UnitTool.ToTime(flowTimeList[i]);
                }

                List<List<double>> yVarList = new List<List<double>>();

                // A copy is made so that converting in place does not modify the list returned by
                // the database.
                List<double> FlowTList = new List<double>(dbmgr.GetList(String.Format("{0}.scenario.m2p.o.FlowT", this.Name)));      // M2p  // Total flow all pipes (all Gas & All Liquid) + plug
                // A series and its legend are added only when the flow sums to more than zero.
                // Both are added in the same branch, so the legend stays aligned with yVarList.
                if (FlowTList.Sum() > 0.0)
                {
                    for (i = 0; i < FlowTList.Count; i++) // M2p
                    {
                        FlowTList[i] = UnitTool.ToMassPerTime(FlowTList[i]);
                    }
                    yVarList.Add(FlowTList);
                    legendList.Add("All Piping and Fusible Plugs");
                }

                // flist collects the combined plug flow, one point per FPFlowG entry. It is built
                // before any per-pipe series.
                List<double> flist = new List<double>();  // M2p // Plug total vapor and liquid 
                List<double> FPFlowGList = new List<double>(dbmgr.GetList(String.Format("{0}.scenario.m2p.o.FPFlowG", this.Name)));  // M2p
                List<double> FPFlowLList = new List<double>(dbmgr.GetList(String.Format("{0}.scenario.m2p.o.FPFlowL", this.Name)));  // M2p

                for (i = 0; i < FPFlowGList.Count; i++)  //  M2p
                {
                    // The plug flow combines vapor and liquid at each index. FPFlowL must
                    // therefore have at least as many points as FPFlowG.
                    double plugFlowRate = FPFlowGList[i] + FPFlowLList[i];  // M2p
                    plugFlowRate = UnitTool.ToMassPerTime(plugFlowRate);
                    flist.Add(plugFlowRate);
                }
                // This plug series is always added, even when it is all zero, and its legend is
                // added with it.
                yVarList.Add(flist);
                legendList.Add("Fusible Plugs - Vapor");

                // FlowTList is reused for each pipe. A new list is assigned before each
                // conversion, so earlier series already in yVarList are not altered.
                FlowTList = new List<double>(dbmgr.GetList(String.Format("{0}.scenario.m2p.o.FlowG", this.Name)));  // M2p // primary gas 
                // The test is on the sum, so a list whose values cancel to zero or below is
                // skipped even if some points are non-zero. For example, 2 and -2 sum to 0.
                if (FlowTList.Sum() > 0.0)
                {
                    for (i = 0; i < FlowTList.Count; i++)// M2p
                    {
                        FlowTList[i] = UnitTool.ToMassPerTime(FlowTList[i]);
                    }
                    yVarList.Add(FlowTList);
                    legendList.Add("Primary Piping - Vapor");
                }

                FlowTList = new List<double>(dbmgr.GetList(String.Format("{0}.scenario.m2p.o.2.FlowG", this.Name)));  // M2p // Secondary gas 
                if (FlowTList.Sum() > 0.0)
                {
                    for (i = 0; i < FlowTList.Count; i++) // M2p
                    {
                        FlowTList[i] = UnitTool.ToMassPerTime(FlowTList[i]);
                    }
                    yVarList.Add(FlowTList);
                    legendList.Add("Secondary Piping - Vapor");
                }

                FlowTList = new List<double>(dbmgr.GetList(String.Format("{0}.scenario.m2p.o.3.FlowG", this.Name)));  // M2p // tier gas 
                if (FlowTList.Sum() > 0.0)
                {
                    for (i = 0; i < FlowTList.Count; i++) // M2p
                    {
                        FlowTList[i] = UnitTool.ToMassPerTime(FlowTList[i]);
                    }
                    yVarList.Add(FlowTList);
                    legendList.Add("Tiertiary Piping - Vapor");
                }

                FlowTList = new List<double>(dbmgr.GetList(String.Format("{0}.scenario.m2p.o.bot.FlowG", this.Name)));  // M2p // bot gas 
                if (FlowTList.Sum() > 0.0)
                {
                    for (i = 0; i < FlowTList.Count; i++) // M2p
                    {
                        FlowTList[i] = UnitTool.ToMassPerTime(FlowTList[i]);
                    }
                    yVarList.Add(FlowTList);
                    legendList.Add("Bottom Piping - Vapor");
                }


                ///////////////Add plug flow vapor to the chart//////////////////////////
                FlowTList = new List<double>(dbmgr.GetList(String.Format("{0}.scenario.m2p.o.FPFlowG", this.Name)));  // M2p // FPFlowG
                // The plug vapor series on its own follows the four pipe vapor series and uses the
                // same legend text as the combined plug series added earlier.
                if (FlowTList.Sum() > 0.0)
                {
                    for (i = 0; i < FlowTList.Count; i++) // M2p
                    {
                        FlowTList[i] = UnitTool.ToMassPerTime(FlowTList[i]);
                    }
                    yVarList.Add(FlowTList);
                    legendList.Add("Fusible Plugs - Vapor");
                }
                ////////////////Add plug vapor flow rate to the chart- end////////////////////

                FlowTList = new List<double>(dbmgr.GetList(String.Format("{0}.scenario.m2p.o.FlowL", this.Name)));  // M2p // primary liquid 
                if (FlowTList.Sum() > 0.0)
                {
                    for (i = 0; i < FlowTList.Count; i++) // M2p
                    {
                        FlowTList[i] = UnitTool.ToMassPerTime(FlowTList[i]);
                    }
                    yVarList.Add(FlowTList);
                    legendList.Add("Primary Piping - Liquid");
                }

                FlowTList = new List<double>(dbmgr.GetList(String.Format("{0}.scenario.m2p.o.2.FlowL", this.Name)));  // M2p // secondary liquid 
                if (FlowTList.Sum() > 0.0)
                {
                    for (i = 0; i < FlowTList.Count; i++) // M2p
                    {
                        FlowTList[i] = UnitTool.ToMassPerTime(FlowTList[i]);
                    }
                    yVarList.Add(FlowTList);
                    legendList.Add("Secondary Piping - Liquid");
                }

                FlowTList = new List<double>(dbmgr.GetList(String.Format("{0}.scenario.m2p.o.3.FlowL", this.Name)));  // M2p // tier liquid
                if (FlowTList.Sum() > 0.0)
                {
                    for (i = 0; i < FlowTList.Count; i++) // M2p
                    {
                        FlowTList[i] = UnitTool.ToMassPerTime(FlowTList[i]);
                    }
                    yVarList.Add(FlowTList);
                    legendList.Add("Tiertiary Piping - Liquid");
                }

                FlowTList = new List<double>(dbmgr.GetList(String.Format("{0}.scenario.m2p.o.bot.FlowL", this.Name)));  // M2p // bottom liquid 
                if (FlowTList.Sum() > 0.0)
                {
                    for (i = 0; i < FlowTList.Count; i++) // M2p
                    {
                        FlowTList[i] = UnitTool.ToMassPerTime(FlowTList[i]);
                    }
                    yVarList.Add(FlowTList);
                    legendList.Add("Bottom Piping - Liquid");
                }

                /////////////plug flow liquid ////////////////////////////////////
                FlowTList = new List<double>(dbmgr.GetList(String.Format("{0}.scenario.m2p.o.FPFlowL", this.Name)));  // M2p // FPFlowL
                // The plug liquid series is the last candidate. When it is present, it sits at the
                // end of both yVarList and legendList.
                if (FlowTList.Sum() > 0.0)
                {
                    for (i = 0; i < FlowTList.Count; i++) // M2p
                    {
                        FlowTList[i] = UnitTool.ToMassPerTime(FlowTList[i]);
                    }
                    yVarList.Add(FlowTList);
                    legendList.Add("Fusible Plugs - Liquid");
                }
                ////////////// plug flow liquid - end/////////////////////////////////

                string xlabel = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string ylabel = string.Format("{0}/{1}",
                    UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS),
                    UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));

                theChart = new BaseLineChart("Overall Flow Rate History - All Piping", modelDesc, xlabel, ylabel, legendList, flowTimeList, yVarList);
            }
            catch (Exception localException)
            {
                Global.writeLog("Pipes Containing Liquid - M2P Overall Flow Rate History All Piping Chart Error", true, localException);
            }
            return theChart == null ? null : theChart.GetChart();
        }

        /// <summary>
        /// This sums each component's vapor flow over the primary, secondary, tertiary and bottom
        /// piping at each time point and converts it to the current mass-per-time unit. There is no
        /// test for nMixture being 0, so in that case both loops run zero times and a chart with no
        /// series is still built.
        /// </summary>
        public Section GetM2P_CVLFRH_AllPiping()
        {
            BaseLineChart theChart = null;

            try
            {
                DBManager dbmgr = SuperHelper.Db;
                int i, nMixture = this.GetNumMixtures("m2p");
                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));

                List<double> flowTimeList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Time", this.Name));
                for (i = 0; i < flowTimeList.Count; i++)
                {
                    flowTimeList[i] = UnitTool.ToTime(flowTimeList[i]);
                }

                List<List<double>> yVarList = new List<List<double>>();
                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> cVaporList = new List<double>();
                    List<double> p1VaporList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.PCvap.{1}", this.Name, j));
                    List<double> p2VaporList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.2.PCvap.{1}", this.Name, j));
                    List<double> p3VaporList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.3.PCvap.{1}", this.Name, j));
                    List<double> pbVaporList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.bot.PCvap.{1}", this.Name, j));

                    // num is the length of the longest of the four pipe lists. All four are
                    // indexed up to num, so they must have equal lengths. If not, the exception is
                    // logged and the chart is skipped.
                    int num = 0;
                    if (num < p1VaporList.Count) num = p1VaporList.Count;
                    if (num < p2VaporList.Count) num = p2VaporList.Count;
                    if (num < p3VaporList.Count) num = p3VaporList.Count;
                    if (num < pbVaporList.Count) num = pbVaporList.Count;

                    for (int i2 = 0; i2 < num; ++i2)
                    {
                        // A component's vapor flow across all piping is the sum of its primary,
                        // secondary, tertiary and bottom flows at the same time point. For
                        // example, 1 + 0.5 + 0 + 0.2 = 1.7.
                        double value = p1VaporList[i2] + p2VaporList[i2] + p3VaporList[i2] + pbVaporList[i2];
                        value = UnitTool.ToMassPerTime(value);
                        cVaporList.Add(value);
                    }
                    yVarList.Add(cVaporList);
                }

                string xlabel = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string ylabel = string.Format("{0}/{1}",
                    UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS),
                    UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                theChart = new BaseLineChart("All Piping", modelDesc, xlabel, ylabel, legendList, flowTimeList, yVarList);
            }
            catch (Exception localException)
            {
                Global.writeLog("Pipes Containing Liquid - M2P CVLFRH All Piping Chart Error", true, localException);
            }
            return theChart == null ? null : theChart.GetChart();
        }

        /// <summary>
        /// This plots each component's vapor flow through the primary piping over time, one line
        /// per component, converted to the current mass-per-time unit.
        /// </summary>
        public Section GetM2P_CVLFRH_PrimaryPiping()
        {
            BaseLineChart theChart = null;
            try
            {
                DBManager dbmgr = SuperHelper.Db;

                int i, nMixture = this.GetNumMixtures("m2p");
                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));

                List<double> flowTimeList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Time", this.Name));
                for (i = 0; i < flowTimeList.Count; i++)
                {
                    flowTimeList[i] = UnitTool.ToTime(flowTimeList[i]);
                }

                List<List<double>> yVarList = new List<List<double>>();
                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> p1VaporList = new List<double>();
                    // This is the component's vapor flow through the primary piping, converted
                    // from kg/s to the current mass-per-time unit.
                    List<double> vaporList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.PCvap.{1}", this.Name, j));
                    for (int i2 = 0; i2 < vaporList.Count; ++i2)
                    {
                        double value = vaporList[i2];
                        value = UnitTool.ToMassPerTime(value);
                        p1VaporList.Add(value);
                    }
                    yVarList.Add(p1VaporList);
                }

                string xlabel = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));  // sec
                string ylabel = string.Format("{0}/{1}",
                    UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS),
                    UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));

                theChart = new BaseLineChart("Primary Piping", modelDesc, xlabel, ylabel, legendList, flowTimeList, yVarList);
            }
            catch (Exception localException)
            {
                Global.writeLog("Pipes Containing Liquid - M2P CVLFRH Primary Piping Chart Error", true, localException);
            }
            return theChart == null ? null : theChart.GetChart();
        }

        /// <summary>
        /// This is the same as the primary chart, but it reads the secondary piping entries
        /// ".2.PCvap.{j}".
        /// </summary>
        public Section GetM2P_CVLFRH_SecondaryPiping()
        {
            BaseLineChart theChart = null;
            try
            {
                DBManager dbmgr = SuperHelper.Db;

                int i, nMixture = this.GetNumMixtures("m2p");
                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));

                List<double> flowTimeList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Time", this.Name));
                for (i = 0; i < flowTimeList.Count; i++)
                {
                    flowTimeList[i] = UnitTool.ToTime(flowTimeList[i]);
                }

                List<List<double>> yVarList = new List<List<double>>();
                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> p2VaporList = new List<double>();
                    List<double> vaporList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.2.PCvap.{1}", this.Name, j));
                    for (int i2 = 0; i2 < vaporList.Count; ++i2)
                    {
                        double value = vaporList[i2];
                        value = UnitTool.ToMassPerTime(value);
                        p2VaporList.Add(value);
                    }
                    yVarList.Add(p2VaporList);
                }

                string xlabel = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));  // sec
                string ylabel = string.Format("{0}/{1}",
                    UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS),
                    UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));

                theChart = new BaseLineChart("Secondary Piping", modelDesc, xlabel, ylabel, legendList, flowTimeList, yVarList);
            }
            catch (Exception localException)
            {
                Global.writeLog("Pipes Containing Liquid - M2P CVLFRH Secondary Piping Chart Error", true, localException);
            }
            return theChart == null ? null : theChart.GetChart();
        }

        /// <summary>
        /// This is the same as the primary chart, but it reads the tertiary piping entries
        /// ".3.PCvap.{j}".
        /// </summary>
        public Section GetM2P_CVLFRH_TertiaryPiping()
        {
            BaseLineChart theChart = null;

            try
            {
                DBManager dbmgr = SuperHelper.Db;

                int i, nMixture = this.GetNumMixtures("m2p");
                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));

                List<double> flowTimeList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Time", this.Name));
                for (i = 0; i < flowTimeList.Count; i++)
                {
                    flowTimeList[i] = UnitTool.ToTime(flowTimeList[i]);
                }

                List<List<double>> yVarList = new List<List<double>>();
                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> p3VaporList = new List<double>();
                    List<double> vaporList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.3.PCvap.{1}", this.Name, j));
                    for (int i2 = 0; i2 < vaporList.Count; ++i2)
                    {
                        double value = vaporList[i2];
                        value = UnitTool.ToMassPerTime(value);
                        p3VaporList.Add(value);
                    }
                    yVarList.Add(p3VaporList);
                }

                string xlabel = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));  // sec
                string ylabel = string.Format("{0}/{1}",
                    UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS),
                    UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));

                theChart = new BaseLineChart("Tertiary Piping", modelDesc, xlabel, ylabel, legendList, flowTimeList, yVarList);
            }
            catch (Exception localException)
            {
                Global.writeLog("Pipes Containing Liquid - M2P CVLFRH Tertiary Piping Chart Error", true, localException);
            }
            return theChart == null ? null : theChart.GetChart();
        }

        /// <summary>
        /// This is the same as the primary chart, but it reads the bottom piping entries
        /// ".bot.PCvap.{j}".
        /// </summary>
        public Section GetM2P_CVLFRH_BottomPiping()
        {
            BaseLineChart theChart = null;

            try
            {
                DBManager dbmgr = SuperHelper.Db;
                int i, nMixture = this.GetNumMixtures("m2p");
                Mixture mixture = ObjectCache.Get<Mixture>(dbmgr.GetDesc(this.Name + ".scenario.i.Mixture"));
                if (mixture.Count == 0)
                    return null;

                List<string> legendList = new List<string>();
                for (i = 0; i < nMixture; ++i)
                    legendList.Add(string.Format("{0}", mixture.Names[i]));

                List<double> flowTimeList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.Time", this.Name));
                for (i = 0; i < flowTimeList.Count; i++)
                {
                    flowTimeList[i] = UnitTool.ToTime(flowTimeList[i]);
                }

                List<List<double>> yVarList = new List<List<double>>();
                for (int j = 0; j < nMixture; ++j)
                {
                    List<double> pbVaporList = new List<double>();
                    List<double> vaporList = dbmgr.GetList(String.Format("{0}.scenario.m2p.o.bot.PCvap.{1}", this.Name, j));
                    for (int i2 = 0; i2 < vaporList.Count; ++i2)
                    {
                        double value = vaporList[i2];
                        value = UnitTool.ToMassPerTime(value);
                        pbVaporList.Add(value);
                    }
                    yVarList.Add(pbVaporList);
                }

                string xlabel = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));  // sec
                string ylabel = string.Format("{0}/{1}",
                    UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS),
                    UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));

                theChart = new BaseLineChart("Bottom Piping", modelDesc, xlabel, ylabel, legendList, flowTimeList, yVarList);
            }
            catch (Exception localException)
            {
                Global.writeLog("Pipes Containing Liquid - M2P CVLFRH Bottom Piping Chart Error", true, localException);
            }
            return theChart == null ? null : theChart.GetChart();
        }

        public Section GetM2P_CVLFRH_FusiblePlugs()
        {
            // No section is produced for fusible plugs, so DrawCharts adds nothing for this chart
            // type.
            return null;
        }
       
        /// <summary>
        /// This draws up to six pressure lines against TimeList: four backpressure series converted
        /// from Pa, then the vessel and bottom pressures already converted by DoConversions. Errors
        /// go to writeLog, and the method returns null.
        /// </summary>
        public Section GetM2PUserSpecifiedAndOrConnectedVesselsPipingBackpressure()
        {
            Section csect = null;

            try
            {
                string timeLab = string.Format("Time. {0}", timeUnitString);
                string backpLab = string.Format("Backpressure {0}", pressureUnitString);
                // The chart is built only when DoConversions returned true. This is needed because
                // the vessel pressure series and TimeList come from that pass.
                bool status = this.DoConversions();

                if (status)
                {
                    List<LegendData> legendList = new List<LegendData>();
                    BaseChart theChart = new BaseChart("User Specified And/Or Connected Vessels Piping Backpressure", modelDesc, timeLab, backpLab, legendList);

                    if ((BackPList is List<double>) && (HasData(BackPList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Primary Backpressure " + pressureUnitString
                        });
                        List<double> newBackPList = new List<double>();
                        foreach (double d in BackPList)
                        {
                            // Each backpressure value (Pa) goes to the current pressure unit,
                            // as the vessel pressures below do.
                            double val = UnitTool.P_Type.ToCurrent(UnitConverter.PA, d);

                            newBackPList.Add(val);
                        }


                        theChart.AddLineData(TimeList, newBackPList);
                    }

                    if ((BackPList2 is List<double>) && (HasData(BackPList2)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Secondary Backpressure " + pressureUnitString
                        });
                        List<double> newBackPList2 = new List<double>();
                        foreach (double d in BackPList2)
                        {
                            double val = UnitTool.P_Type.ToCurrent(UnitConverter.PA, d);

                            newBackPList2.Add(val);
                        }

                        theChart.AddLineData(TimeList, newBackPList2);
                    }

                    if ((BackPList3 is List<double>) && (HasData(BackPList3)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Tertiary Backpressure " + pressureUnitString
                        });
                        List<double> newBackPList3 = new List<double>();
                        foreach (double d in BackPList3)
                        {
                            double val = UnitTool.P_Type.ToCurrent(UnitConverter.PA, d);

                            newBackPList3.Add(val);
                        }

                        theChart.AddLineData(TimeList, newBackPList3);
                    }

                    if ((BotBackPList is List<double>) && (HasData(BotBackPList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Bottom Backpressure " + pressureUnitString
                        });
                        List<double> newBotBackPList = new List<double>();
                        foreach (double d in BotBackPList)
                        {
                            double val = UnitTool.P_Type.ToCurrent(UnitConverter.PA, d);

                            newBotBackPList.Add(val);
                        }

                        theChart.AddLineData(TimeList, newBotBackPList);
                    }

                    if ((PressList is List<double>) && (HasData(PressList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Vessel Contents Pressure " + pressureUnitString
                        });
                        List<double> newPressList = new List<double>();
                        // The vessel pressures are already converted by DoConversions, so they are
                        // copied unchanged. This lets them share the chart with the backpressure
                        // series.
                        foreach (double d in PressList)
                        {
                            newPressList.Add(d);
                        }

                        theChart.AddLineData(TimeList, newPressList);
                    }

                    if ((PressBottomList is List<double>) && (HasData(PressBottomList)))
                    {
                        legendList.Add(new LegendData
                        {
                            Title = "Pressure @ Vessel Bottom " + pressureUnitString
                        });
                        List<double> newPressBottomList = new List<double>();
                        foreach (double d in PressBottomList)
                        {
                            newPressBottomList.Add(d);
                        }

                        theChart.AddLineData(TimeList, newPressBottomList);
                    }

                    if (theChart.chartDataList.Count() > 0) // only generate a chart when there is data
                    {
                        csect = theChart.GetChart();
                    }
                }
            }
            catch (Exception localException)
            {
                Global.writeLog("Pipes Containing Liquid - M2P User Specified And / Or Connected Vessels Piping Backpressure Chart Error", true, localException);
            }

            return csect;
        }
        #endregion
    }
}

/*
 * Maps three kinds of scenario results (dust venting, DIERS relief sizing and two-phase relief
 * headers) into sections of a calculation report. Each class names its scenario key, its report
 * section and the unit system it reports in. Its Sc-attributed properties are bound to named
 * database values. DustObj colours a message paragraph before handing the section to its base
 * class. DiersObj and Header2pObj put converted, formatted values into "@Name" dictionaries and
 * pass them with the section to ObjectHelper.WireDict. Header2pObj also turns per-component molar
 * rates into mass rates after reading, and works out each node's flow by interpolating database
 * curves at the node pressure.
 */
using calnoVio.DBObj;
using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Media;

namespace calnoVio.Report.Model.Methods
{

    /// <summary>
    /// Dust scenario reported in the "hazards" unit system; only the DDT message paragraph gets
    /// custom wiring here, and the base class wires the rest.
    /// </summary>
    public class DustObj : SimpleCalcObject
    {
        private double roughness = 0;
        /// <summary>
        /// Unit system name handed out by theUnitSystem.
        /// </summary>
        private const string modelUnitSystem = "hazards";

        public override string theUnitSystem()
        {
            return DustObj.modelUnitSystem;
        }

        public DustObj(string name) : base(name)
        {
        }

        public override string Key
        {
            get
            {
                return "scenario.dust";
            }
        }

        public override string GetDocName()
        {
            return "CalcDustSection";
        }

        /// <summary>
        /// Each attribute binds the property to the quoted name; ScUnit properties also carry the
        /// unit used for conversion, and Format, where given, is the display pattern.
        /// </summary>
        [ScBool("metal", false)]
        public bool IsMetalDust { get; set; }

        [ScVal("Kst", false)]
        public double DeflagIndex { get; set; }

        [ScUnit("Pmax", false, Unit = UnitName.P)]
        public double PMax { get; set; }

        [ScUnit("Pinit", false, Unit = UnitName.P)]
        public double PInit { get; set; }

        [ScUnit("Pstat", false, Unit = UnitName.P)]
        public double PBurst { get; set; }

        [ScUnit("Pred", false, Unit = UnitName.P)]
        public double PReduced { get; set; }

        [ScUnit("Mp", false, Unit = UnitName.Mass)]
        public double MassOfPanel { get; set; }

        [ScAttribute("Np", false, true)]
        public int NumberOfPanels { get; set; }

        [ScBool("cubic", false)]
        public bool IsCubic { get; set; }

        [ScBool("bldg", false)]
        public bool IsBuilding { get; set; }

        [ScBool("silo", false)]
        public bool IsSilo { get; set; }

        [ScUnit("Vol", false, Unit = UnitName.Vol, Format = "#,0.00")]
        public double EnclosureVol { get; set; }

        [ScVal("lod", false)]
        public double EnclosureRatio { get; set; }

        [ScVal("Xr", false)]
        public double FillFrac { get; set; }

        [ScUnit("Ac", false, Unit = UnitName.Area, Format = "#,0.00")]
        public double CrossArea { get; set; }

        [ScUnit("As", false, Unit = UnitName.Area, Format = "#,0.00")]
        public double TotalArea { get; set; }

        [ScUnit("Qa", false, Unit = UnitName.VolPerTime)]
        public double VolFlowRate { get; set; }

        [ScUnit("Vtan", false, Unit = UnitName.Velocity)]
        public double AirVelocity { get; set; }

        [ScUnit("La", false, Unit = UnitName.Len)]
        public double EquipLength { get; set; }

        [ScUnit("Ld", false, Unit = UnitName.Len)]
        public double VentLength { get; set; }

        /// <summary>
        /// Overrides the base Coeff only to bind it to "Kd" and show it with three decimals.
        /// </summary>
        [ScVal("Kd", false, Format = "0.000")]
        public override double Coeff { get; set; }

        /// <summary>
        /// Plain wrapper over the roughness field, which starts at 0 until a value is set.
        /// </summary>
        [ScUnit("eps", false, Unit = UnitName.Len, Format = "0.00########")]
        public double Roughness
        {
            get
            {
                return roughness;
            }
            set
            {
                this.roughness = value;
            }
        }

        /// <summary>
        /// WireSection uses Desc as the message text and a nonzero Val as the error flag.
        /// </summary>
        [ScAttribute("Error_ddt", true, true)]
        public DBPair ErrorDDT { get; set; }

        [ScUnit("A", true, Unit = UnitName.Area)]
        public double CalcVentSize { get; set; }

        [ScUnit("Lmax", true, Unit = UnitName.Len)]
        public double MaxLength { get; set; }

        [ScUnit("Leff", true, Unit = UnitName.Len)]
        public double EffectiveLength { get; set; }

        [ScUnit("Lddt", true, Unit = UnitName.Len)]
        public double DDTLength { get; set; }

        [ScUnit("Fr", true, Unit = UnitName.Force)]
        public double MaxForce { get; set; }

        [ScUnit("Imp", true, Unit = UnitName.ForceDotTime, Format = "0.00##")]
        public double TotalImpulse { get; set; }

        [ScUnit("tr", true, Unit = UnitName.Time, Format = "0.00")]
        public double Duration { get; set; }

        [ScUnit("trh", true, Unit = UnitName.Time, Format = "0.00")]
        public double DurationHigh { get; set; }

        [ScUnit("trl", true, Unit = UnitName.Time, Format = "0.00")]
        public double DurationLow { get; set; }

        /// <summary>
        /// The section must contain a Paragraph named "para_ddt_msg" whose first inline is a Run.
        /// Otherwise the `as` casts yield null and the next dereference throws
        /// NullReferenceException. The text is always replaced. It turns red only when both
        /// VentLength &gt; 0 and ErrorDDT.Val != 0: for example, VentLength 2.5 with Val 1 is red,
        /// while VentLength 0 with Val 1 keeps the default colour.
        /// </summary>
        public override void WireSection(Section section)
        {
            Paragraph p = section.FindName("para_ddt_msg") as Paragraph;
            Run run = p.Inlines.FirstInline as Run;
            run.Text = ErrorDDT.Desc;

            if (VentLength > 0 && ErrorDDT.Val != 0)
            {
                p.Foreground = Brushes.Red;
            }

            base.WireSection(section);
        }

        /// <summary>
        /// Adds no entries to dict for this scenario.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {

        }

    }

    /// <summary>
    /// DIERS relief-sizing scenario reported in the "flow" unit system; its section is filled
    /// entirely from the dictionary built in WireSection.
    /// </summary>
    public class DiersObj : SimpleCalcObject
    {
        /// <summary>
        /// Backing field for the ReliefRate override.
        /// </summary>
        private DivQuantity reliefRate;
        private const string modelUnitSystem = "flow";

        public DiersObj(string name) : base(name)
        {
        }

        public override string Key
        {
            get
            {
                return "scenario.qsz2pfl";
            }
        }

        public override string theUnitSystem()
        {
            return DiersObj.modelUnitSystem;
        }

        // Return the file name of the calculation report section for docs embedding
        public override string GetDocName()
        {
            return "CalcDiersSection";
        }

        [ScAttribute("iopt", false, true)]
        public string FireOrUserHeating { get; set; }

        [ScUnit("M", false, Unit = UnitName.Mass, Format = "#,0.00")]
        public double LiqMass { get; set; }

        [ScUnit("Q", false, Unit = UnitName.Power, Format = "#,0.00")]
        public double HeatingLoad { get; set; }

        /// <summary>
        /// Quantity values are read through SiVal and converted by UnitTool when wired.
        /// </summary>
        [ScQuantity("Pset", false, UnitType = UnitConverter.PRES)]
        public Quantity PSet { get; set; }

        [ScVal("op", false)]
        public double PercentOverP { get; set; }

        [ScVal("Cd", false, Format = "0.000")]
        public override double Coeff { get; set; }

        [ScQuantity("Tmax", true, UnitType = UnitConverter.TEMP)]
        public Quantity ReliefT { get; set; }

        [ScQuantity("Pmax", true, UnitType = UnitConverter.PRES)]
        public Quantity ReliefP { get; set; }

        [ScVal("Ymax", true)]
        public double VaporFrac { get; set; }

        [ScUnit("Mmax", true, Unit = UnitName.Mass, Format = "#,0.00")]
        public double MassInVessel { get; set; }

        [ScDivQuantity("Mdot", true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME, Format = "#,0.00")]
        public override DivQuantity ReliefRate
        {
            get
            {
                return this.reliefRate;
            }
            set
            {
                this.reliefRate = value;
            }
        }

        [ScQuantity("A", true, UnitType = UnitConverter.AREA, HasFormat2 = true, Format = "#,0.000", Threshold = 0.01, Format2 = "0.000E+0")]
        public override Quantity RequiredArea { get; set; }

        /// <summary>
        /// Both unit settings are switched to "flow" before any conversion, because the
        /// UnitTool.To* calls below convert into whatever system is current. Every number is
        /// formatted with "#,0.000", so 1234.5 becomes "1,234.500". FireOrUserHeating, PSet,
        /// ReliefT, ReliefP, ReliefRate and RequiredArea must be non-null or the calls throw. The
        /// keys are distinct, so Dictionary.Add does not throw.
        /// </summary>
        public override void WireSection(Section section)
        {
            UnitManager.Instance.UnitSystem = DiersObj.modelUnitSystem;
            UnitTool.UnitSystem = DiersObj.modelUnitSystem;

            Dictionary<string, string> dict = new Dictionary<string, string>();

            // Wire up attributes for the header              
            dict.Add("@FireOrUserHeating", FireOrUserHeating.ToString());
            dict.Add("@LiqMass", UnitTool.ToMass(LiqMass).ToString("#,0.000"));
            dict.Add("@HeatingLoad", UnitTool.ToPower(HeatingLoad).ToString("#,0.000"));
            dict.Add("@PSet", UnitTool.ToP(this.PSet.SiVal).ToString("#,0.000"));
            dict.Add("@PercentOverP", PercentOverP.ToString("#,0.000"));
            dict.Add("@Coeff", Coeff.ToString("#,0.000"));
            dict.Add("@ReliefT", UnitTool.ToTemp(ReliefT.SiVal).ToString("#,0.000"));
            dict.Add("@ReliefP", UnitTool.ToP(ReliefP.SiVal).ToString("#,0.000"));
            dict.Add("@VaporFrac", VaporFrac.ToString("#,0.000"));
            dict.Add("@MassInVessel", UnitTool.ToMass(MassInVessel).ToString("#,0.000"));
            dict.Add("@ReliefRate", UnitTool.ToMassPerTime(ReliefRate.SiVal).ToString("#,0.000"));
            dict.Add("@RequiredArea", UnitTool.ToArea(RequiredArea.SiVal).ToString("#,0.000"));

            ObjectHelper.WireDict(section, dict);
        }

        /// <summary>
        /// Adds no entries to dict for this scenario.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {

        }
    }

    /// <summary>
    /// Two-phase relief header scenario in the "flow" unit system. It adds vapour and liquid
    /// per-component rates to the stream rows and the node flow table built by HeaderObjBase.
    /// </summary>
    public class Header2pObj : HeaderObjBase
    {
        private const string modelUnitSystem = "flow";

        public Header2pObj(string name) : base(name)
        {
        }

        public override string theUnitSystem()
        {
            return Header2pObj.modelUnitSystem;
        }

        public override string Key
        {
            get
            {
                return "scenario.header2p";
            }
        }

        protected override string ModelKey
        {
            get
            {
                return "header2p";
            }
        }

        public override string GetDocName()
        {
            return "CalcHeader2pSection";
        }

        /// <summary>
        /// base.AfterRead runs first so that the rate lists and Mixture are loaded. Each loop
        /// multiplies entry k of a rate list by Mixture.MwList[k] and sums the products. For
        /// example, VapOutRateList [2, 1] with MwList [18, 44] gives 2·18 + 1·44 = 80. The shared
        /// index i is reset between the loops, so both lists line up with MwList from its start. A
        /// rate list longer than MwList throws ArgumentOutOfRangeException.
        /// </summary>
        public override void AfterRead()
        {
            int i = 0;
            base.AfterRead();
            double valueVapor = 0;
            foreach (double item in VapOutRateList)
            {
                double rate = item;
                rate = rate * Mixture.MwList[i++];
                valueVapor += rate;
            }
            double valueLiquid = 0;
            i = 0;
            foreach (double item in LiqOutRateList)
            {
                double rate = item;
                rate = rate * Mixture.MwList[i++];
                valueLiquid += rate;
            }
            VaporRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, valueVapor);
            LiquidRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, valueLiquid);
        }

        /// <summary>
        /// Per-component rate lists, one entry per Mixture member in the same order as MwList;
        /// AfterRead uses only the two outlet lists.
        /// </summary>
        [ScVal("p.SCFH", true, Format = "#,0.00")]
        public double VolFlowRate { get; set; }

        [ScAttribute("p.Ndoti", true, true)]
        public List<double> VapInRateList { get; set; }

        [ScAttribute("p.Ndot", true, true)]
        public List<double> VapOutRateList { get; set; }

        [ScAttribute("p.ndoti", true, true)]
        public List<double> LiqInRateList { get; set; }

        [ScAttribute("p.ndot", true, true)]
        public List<double> LiqOutRateList { get; set; }

        /// <summary>
        /// Set only by AfterRead as total mass rates built from the outlet lists; ScFormat gives
        /// the display pattern and the NaN handling.
        /// </summary>
        [ScFormat("#,0.00", NanMethod.ShowFalseVal)]
        public DivQuantity VaporRate { get; private set; }

        [ScFormat("#,0.00", NanMethod.ShowFalseVal)]
        public DivQuantity LiquidRate { get; private set; }

        /// <summary>
        /// For stream i, each of the four list entries is wrapped as a mass/time DivQuantity. Its
        /// Val is multiplied by the stream's molecular weight dMw and formatted with two decimals,
        /// so a Val of 0.5 with dMw 18 gives "9.00". The four keys are added with Add, so dict must
        /// not already hold them. Each list must have an entry at index i.
        /// </summary>
        protected override void FillExtraStreamData(Dictionary<string, string> dict, int i, double dMw)
        {
            double value = 0.0;
            DivQuantity dq1 = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, VapInRateList[i]);
            value = dq1.Val * dMw;
            dict.Add("@VaporIn", value.ToString("#,0.00"));
            DivQuantity dq2 = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, VapOutRateList[i]);
            value = dq2.Val * dMw;
            dict.Add("@VaporOut", value.ToString("#,0.00"));
            DivQuantity dq3 = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, LiqInRateList[i]);
            value = dq3.Val * dMw;
            dict.Add("@LiquidIn", value.ToString("#,0.00"));
            DivQuantity dq4 = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, LiqOutRateList[i]);
            value = dq4.Val * dMw;
            dict.Add("@LiquidOut", value.ToString("#,0.00"));
        }

        protected override string StreamDocName
        {
            get
            {
                return "CalcHeader2pStreamSection";
            }
        }

        /// <summary>
        /// Works out one relief source node's contribution to the header. It resolves the pipe
        /// model, reads the source conditions and the outlet curves, sums the component mass flows
        /// interpolated at NodePressure, and writes the row's "@" values into dict. The node's
        /// maximum outflow is always added to TotalMaximumFlow. Its interpolated flow is added to
        /// TotalActualFlow, and that flow is 0 when the pid layout excludes the node.
        /// </summary>
        protected override void GetActualNodeFlow(Dictionary<string, string> dict, string NodeScRef, string NodeFlowType, double NodePressure, bool recalcBackP, ref double TotalMaximumFlow, ref double TotalActualFlow, int pidElm)
        {
            bool bLiq = false, bVap = false;
            double sourceT = 0, sourceP = 0, backP = 0;
            List<double> listT = null;
            List<double> listP = null;
            string model = null;
            string vaporSectionString = null;
            string liquidSectionString = null;


            string pipeModel = GetPipeModel(NodeFlowType);
            // An unmapped flow type is fatal for the whole report rather than giving a blank row.
            if (pipeModel == null)
            {
                throw new System.ApplicationException(String.Format("Unknown node flow type {0}, for" +
                " scenario {1}", NodeFlowType, Name));
            }

            // Prefix of the outlet curve keys, read below as model.Pa, model.Po and model.Mo.
            model = String.Format("scenario.{0}.o.f(Pa)", pipeModel);
            // The userflow model has no source T and P keys here; for it, sourceT and sourceP are
            // filled later by interpolation.
            if (pipeModel != "userflow")
            {
                sourceT = db.GetVal(String.Format("{0}.scenario.{1}.i.T", NodeScRef, pipeModel), double.NaN);
                sourceP = db.GetVal(String.Format("{0}.scenario.{1}.i.P", NodeScRef, pipeModel), double.NaN);
            }

            backP = db.GetVal(String.Format("{0}.scenario.{1}.i.Pa", NodeScRef, pipeModel), double.NaN);

            // "Gas" is tested before "Liquid" and "Twophase". A flow type that matches none of
            // them, with a model other than userflow, leaves both flags false, so the node's flow
            // stays 0.
            if (NodeFlowType.Contains("Gas"))
            {
                vaporSectionString = "{0}.scenario." + pipeModel + ".o.f(Pa).Ndot.{1}";

                bVap = true;
                bLiq = false;
            }
            else if (NodeFlowType.Contains("Liquid"))
            {
                // The pipel model keeps its liquid rates under "Ndot", while the other models use
                // "ndot"; the {0} and {1} slots take the node reference and the component index.
                if (pipeModel == "pipel")
                    liquidSectionString = "{0}.scenario." + pipeModel + ".o.f(Pa).Ndot.{1}";
                else
                    liquidSectionString = "{0}.scenario." + pipeModel + ".o.f(Pa).ndot.{1}";

                bVap = false;
                bLiq = true;
            }
            else if (NodeFlowType.Contains("Twophase") || pipeModel == "userflow")
            {
                vaporSectionString = "{0}.scenario." + pipeModel + ".o.f(Pa).Ndot.{1}";
                liquidSectionString = "{0}.scenario." + pipeModel + ".o.f(Pa).ndot.{1}";

                bVap = true;
                bLiq = true;
            }


            // Temperature and pressure profiles over the back-pressure grid exist only for header
            // and userflow models.
            if (pipeModel.Contains("header") || pipeModel == "userflow")
            {
                listT = db.GetList(String.Format("{0}.scenario.{1}.o.f(Pa).Ti", NodeScRef, pipeModel));
                listP = db.GetList(String.Format("{0}.scenario.{1}.o.f(Pa).Pi", NodeScRef, pipeModel));
            }

            // listN is the back-pressure grid used as the x-axis for every interpolation below,
            // listO holds the matching outlet pressures and listMaximumOutFlow holds the maximum
            // outflows.
            List<double> listN = db.GetList(String.Format("{0}.{1}.Pa", NodeScRef, model));
            db.GetList(String.Format("{0}.{1}.To", NodeScRef, model));
            List<double> listO = db.GetList(String.Format("{0}.{1}.Po", NodeScRef, model));
            List<double> listMaximumOutFlow = db.GetList(String.Format("{0}.{1}.Mo", NodeScRef, model));

            // sSection starts as the mixture key and is reused below for each component's
            // rate-list key.
            string sSection = String.Format("{0}.scenario.i.Mixture", NodeScRef);
            string sMixtureName = db.GetDesc(String.Format("{0}.scenario.i.Mixture", NodeScRef), "");
            // Without the node's mixture name the component index j cannot be found, so the report
            // stops.
            if (string.IsNullOrEmpty(sMixtureName))
            {
                throw new System.ApplicationException(String.Format("Cannot find the mixture for the header scenario reference {0}!", NodeScRef));
            }

            List<double> mixtureCidList = db.GetList(String.Format("{0}.chem.i.cid", sMixtureName));
            int nMembers = mixtureCidList.Count();
            int nScenarioMembers = this.Mixture.Count;

            // If the maximum and minimum of the grid are equal, the grid is treated as flat and
            // the back pressure read from the database is kept.
            double maxBackP = GetMax(listN);
            double minBackP = GetMin(listN);
            double globalMaxOut = GetMax(listMaximumOutFlow);

            double valueTotalFlow = 0;

            // Replaces the source conditions with the profile values at NodePressure.
            if (pipeModel.Contains("header") || pipeModel == "userflow")
            {
                sourceP = MathHelper.linint(listN, listP, NodePressure);
                sourceT = MathHelper.linint(listN, listT, NodePressure);
            }

            // A true flag at this pid path leaves both flow loops unrun, so the node reports zero
            // actual flow.
            string sPidPath = String.Format("HEADER LAYOUT.pid.uop{0}.NoNode.{1}", pidElm.ToString(), Name);
            bool bExcludeFromTotal = db.GetBool(sPidPath, false);

            if (bVap && !bExcludeFromTotal)
            {
                string sValuepath = vaporSectionString;
                // Components are matched by cid between this scenario's mixture and the node's
                // mixture. A scenario component that is absent from the node's mixture adds 0.
                // Negative interpolated rates are clamped to 0 before being multiplied by
                // molecular weight.
                for (int i = 0; i < nScenarioMembers; i++)
                {
                    double valueExpected = 0;
                    for (int j = 0; j < nMembers; j++)
                    {
                        if (this.Mixture.CidList[i] == mixtureCidList[j])
                        {
                            sSection = String.Format(sValuepath, NodeScRef, j);
                            List<double> dblListOut = db.GetList(sSection);
                            valueExpected = MathHelper.linint(listN, dblListOut, NodePressure);
                            break;
                        }
                    }
                    valueTotalFlow += Math.Max(valueExpected, 0) * this.Mixture.MwList[i];
                }

            }

            if (bLiq && !bExcludeFromTotal)
            {
                string sValuepath = liquidSectionString;

                // Same matching as the vapour loop, adding the liquid rates to the same total.
                for (int i = 0; i < nScenarioMembers; i++)
                {
                    double valueExpected = 0;
                    for (int j = 0; j < nMembers; j++)
                    {
                        if (this.Mixture.CidList[i] == mixtureCidList[j])
                        {
                            sSection = String.Format(sValuepath, NodeScRef, j);
                            List<double> dblListOut = db.GetList(sSection);
                            valueExpected = MathHelper.linint(listN, dblListOut, NodePressure);
                            break;
                        }
                    }
                    valueTotalFlow += Math.Max(valueExpected, 0) * this.Mixture.MwList[i];
                }
            }

            // When back-pressure recalculation is requested, the outlet pressure is interpolated
            // at NodePressure. If that value is no more than the highest grid back pressure on a
            // non-flat grid, NodePressure is reported as the back pressure.
            if (recalcBackP)
            {
                double dblFactor = MathHelper.linint(listN, listO, NodePressure);
                if (maxBackP != minBackP && dblFactor <= maxBackP)
                {
                    backP = NodePressure;
                }
            }


            // The divisor has a floor of 1e-16, so a zero maximum does not divide by zero. For
            // example, flow 50 against a maximum of 200 gives 25.00, while zero flow against zero
            // maximum gives 0.00.
            double pc = valueTotalFlow * 100 / Math.Max(globalMaxOut, 1e-16);
            TotalMaximumFlow += globalMaxOut;
            TotalActualFlow += valueTotalFlow;
            // For a grid from 1e5 to 3e5 with NodePressure 2e5, backP becomes 2e5. On a flat grid,
            // or with NodePressure above the grid maximum, the value from the database is kept.
            if (maxBackP != minBackP && NodePressure <= maxBackP)
            {
                backP = NodePressure;
            }

            // Every row key is added with Add, so dict must be fresh for each node.
            dict.Add("@ScRef", NodeScRef);
            string pid = db.GetDesc(String.Format("{0}.scenario.i.Piping", NodeScRef), "");
            dict.Add("@Pid", pid);
            dict.Add("@Source", NodeFlowType);
            dict.Add("@SourceT", UnitTool.ToTemp(sourceT).ToString("0.00"));
            dict.Add("@SourceP", UnitTool.ToP(sourceP).ToString("0.00"));
            dict.Add("@BackP", UnitTool.ToP(backP).ToString("0.00"));

            // Both rates are converted to the current mass-per-time unit before StringHelper
            // formats them.
            string MaxFlow = StringHelper.ToRateString(UnitTool.ToMassPerTime(globalMaxOut));
            string ActFlow = StringHelper.ToRateString(UnitTool.ToMassPerTime(valueTotalFlow));
            string PercentRelieved = (pc).ToString("0.00");
            dict.Add("@MaxNodeFlow", MaxFlow);
            dict.Add("@ActNodeFlow", ActFlow);
            dict.Add("@PercentOfMaxFlow", PercentRelieved);
        }


        /// <summary>
        /// Same wiring pattern as DiersObj.WireSection. The inlet, surface and exit values come
        /// from the base class and must be non-null. VolFlowRate is formatted as read, with no unit
        /// conversion.
        /// </summary>
        public override void WireSection(Section section)
        {
            UnitManager.Instance.UnitSystem = "flow";
            UnitTool.UnitSystem = "flow";
            Dictionary<string, string> dict = new Dictionary<string, string>();

            dict.Add("@InletTemp", UnitTool.ToTemp(InletTemp.SiVal).ToString("#,0.000"));
            dict.Add("@InletPres", UnitTool.ToP(InletPres.SiVal).ToString("#,0.000"));
            dict.Add("@SurPres", UnitTool.ToP(SurPres.SiVal).ToString("#,0.000"));
            dict.Add("@ExitTemp", UnitTool.ToTemp(ExitTemp.SiVal).ToString("#,0.000"));
            dict.Add("@ExitPres", UnitTool.ToP(ExitPres.SiVal).ToString("#,0.000"));
            dict.Add("@ReliefRate", UnitTool.ToMassPerTime(ReliefRate.SiVal).ToString("#,0.000"));
            dict.Add("@VolFlowRate", VolFlowRate.ToString("#,0.000"));

            ObjectHelper.WireDict(section, dict);
        }

        /// <summary>
        /// Adds no entries to dict for this scenario.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {

        }
    }
}

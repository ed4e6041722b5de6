/*
 * Turns one vapor relief-header scenario into report text by formatting values bound through the
 * Sc attributes into placeholder dictionaries that are wired into flow-document sections. For each
 * header node, GetActualNodeFlow reads pressure-indexed tables from db and interpolates every
 * component's molar rate at the node pressure. It converts the result to a mass rate with
 * molecular weights and adds it, along with the node's tabulated maximum, to totals the caller
 * owns. A layout flag keyed by the piping element number and this object's name can drop a node's
 * actual flow from the totals while its maximum still counts. WireSection writes "flow" into the
 * shared unit settings before formatting, and that setting persists after the call.
 */
using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using calnoVio.Report.Reports;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Linq;

namespace calnoVio.Report.Model.Methods
{
    public class CapacityHeaderVapObj : HeaderObjBase, ICapacityObj
    {
        #region Constructor
        public CapacityHeaderVapObj(string name) : base(name) { }
        #endregion Constructor

        /// <summary>
        /// Unit system name used by theUnitSystem and pushed into UnitManager.Instance and UnitTool
        /// by WireSection.
        /// </summary>
        private const String modelUnitSystem = "flow";
        public override string theUnitSystem() { return CapacityHeaderVapObj.modelUnitSystem; }
        public override string Key { get { return "scenario.headerg"; } }
        protected override string ModelKey { get { return "headerg"; } }
        public override string GetDocName() { return "CalcHeaderVapSection"; }

        #region Stream Specific
        /// <summary>
        /// Exit Mach number as bound, shown empty when NaN; WireSection prints it with three
        /// decimals.
        /// </summary>
        [ScVal("p.Mach", NanMethod = NanMethod.Empty)]
        public double ExitMachNum { get; set; }

        /// <summary>
        /// Volume flow as bound; WireSection prints it without unit conversion.
        /// </summary>
        [ScVal("p.SCFH", NanMethod = NanMethod.Empty, Format = "#,0.00")]
        public double VolFlowRate { get; set; }  //SCFH

        /// <summary>
        /// One entry per stream row, read by FillExtraStreamData at the row index.
        /// </summary>
        [Sc("p.Ndoti", ArrayRow = true)]
        public List<double> VapInRateList { get; set; }

        [Sc("p.Ndot", ArrayRow = true)]
        public List<double> VapOutRateList { get; set; }

        /// <summary>
        /// inherited from HeaderObjBase
        /// </summary>
        protected override void FillExtraStreamData(Dictionary<string, string> dict, int i, double dMw)
        {
            // Each rate is wrapped in a DivQuantity, and its Val is scaled by dMw. A row past the
            // end of either list gets an empty string, so @Input and @Output are both always
            // added. dict must not already contain them, because Add throws on duplicates.
            double tempval = 0.0;
            DivQuantity tempdivq;
            //we would expect these arrays to have the same length. they are the same in the data and code strings
            //Vap
            if (i < VapInRateList.Count)
            {
                tempdivq = new DivQuantity(6, 10, VapInRateList[i]);
                tempval = tempdivq.Val * dMw;
                dict.Add("@Input", tempval.ToString("#,0.00"));
            }
            else { dict.Add("@Input", "");}

            // The output list is checked on its own, so lists of different lengths still yield one
            // value or one blank per key.
            if (i < VapOutRateList.Count)
            {
                tempdivq = new DivQuantity(6, 10, VapOutRateList[i]);
                tempval = tempdivq.Val * dMw;
                dict.Add("@Output", tempval.ToString("#,0.00"));
            }
            else { dict.Add("@Output", ""); }
        }

        protected override string StreamDocName
        {
            get { return "CalcHeaderStreamSection";}
        }

        #endregion Stream Specific

        #region Node Info Specific
        /// <summary>
        /// inherited from HeaderObjBase
        /// </summary>
        protected override void GetActualNodeFlow(Dictionary<string, string> dict, string NodeScRef, string NodeFlowType,
                            double NodePressure, bool recalcBackP, ref double TotalMaximumFlow, ref double TotalActualFlow, int pidElm)
        {
            double TempSource = 0.0;
            double BackP = 0.0;
            double SourceP = 0.0;
            List<double> node_Ti = null;
            List<double> node_Pi = null;
            string pathBase = null;
            string path = null;
            // An unknown flow type throws with this scenario's name in the message.
            string sc_ref = GetPipeModel(NodeFlowType);
            if (sc_ref == null)
            {
                throw new ApplicationException(String.Format("Unknown node flow type {0}, for scenario {1}", NodeFlowType, base.Name));
            }
            pathBase = String.Format("scenario.{0}.o.f(Pa)", sc_ref);
            // {0} is the node reference and {1} the component's index in the node's mixture; every
            // vapor model uses Ndot.
            path = "{0}.scenario." + sc_ref + ".o.f(Pa).Ndot.{1}";

            // Inputs missing from db read as NaN; userflow keeps 0.0 here, and the interpolation
            // below replaces it.
            if (sc_ref != "userflow")
            {
                TempSource = db.GetVal(String.Format("{0}.scenario.{1}.i.T", NodeScRef, sc_ref), defaultVal: Double.NaN);
                SourceP = db.GetVal(String.Format("{0}.scenario.{1}.i.P", NodeScRef, sc_ref), defaultVal: Double.NaN);
            }
            //n.b.. These are INPUTS not outputs... this time...
            BackP = db.GetVal(String.Format("{0}.scenario.{1}.i.Pa", NodeScRef, sc_ref), defaultVal: Double.NaN);

            // Header and userflow models supply source T and P tables indexed by back pressure.
            if (sc_ref.Contains("header") || sc_ref == "userflow")
            {
                node_Ti = db.GetList(String.Format("{0}.scenario.{1}.o.f(Pa).Ti", NodeScRef, sc_ref));
                node_Pi = db.GetList(String.Format("{0}.scenario.{1}.o.f(Pa).Pi", NodeScRef, sc_ref));
            }

            //vector path_data[i+1]
            List<double> node_Pa = db.GetList(String.Format("{0}.{1}.Pa", NodeScRef, pathBase));
            //vector path_data[i+2]
            List<double> node_To = db.GetList(String.Format("{0}.{1}.To", NodeScRef, pathBase));
            //vector path_data[i+3]
            List<double> node_Po = db.GetList(String.Format("{0}.{1}.Po", NodeScRef, pathBase));
            //vector path_data[i+4]
            List<double> node_Mo = db.GetList(String.Format("{0}.{1}.Mo", NodeScRef, pathBase));

            string nodePath = String.Format("{0}.scenario.i.Mixture", NodeScRef);

            // Component ids are matched against the node's own mixture, so an empty reference
            // throws.
            String nodeMixRef = db.GetDesc(String.Format("{0}.scenario.i.Mixture", NodeScRef), ""); //mixtNo
            if (String.IsNullOrEmpty(nodeMixRef))
            {
                throw new ApplicationException(String.Format("Cannot find the mixture for the header scenario reference {0}!", NodeScRef));
            }

            List<double> cidList = db.GetList(String.Format("{0}.chem.i.cid", nodeMixRef));
            int iCidList = cidList.Count();
            int iMixtList = this.Mixture.Count;

            // Equal max and min mark a flat Pa table, which blocks the back-pressure override;
            // NodeMaxFlow is the largest Mo value.
            double HeaderMaxP = GetMax(node_Pa);
            double HeaderMinP = GetMin(node_Pa);
            double NodeMaxFlow = GetMax(node_Mo);
            double MassRate = 0.0;

            // Interpolated source values replace any values read from inputs for these models.
            if (sc_ref.Contains("header") || sc_ref == "userflow")
            {
                SourceP = MathHelper.linint(node_Pa, node_Pi, NodePressure);
                TempSource = MathHelper.linint(node_Pa, node_Ti, NodePressure);
            }

            // Calculate the maximum available flow of the actual source
            for (int i = 0; i < iMixtList; i++)
            {
                // A component with no matching id in the node's mixture contributes zero; when an
                // id repeats, the first match is used.
                double TempMassRate = 0.0;
                for (int j = 0; j < iCidList; j++)
                {
                    // Is this component on the pipe's mixture to be specified?
                    if (Mixture.CidList[i] == cidList[j])
                    {
                        // Linear Interpolation
                        nodePath = String.Format(path, NodeScRef, j);
                        // The rate table is indexed by j, the position in the node's mixture, then
                        // interpolated at NodePressure along Pa.
                        List<double> path_data = db.GetList(nodePath);
                        TempMassRate = MathHelper.linint(node_Pa, path_data, NodePressure);
                        break;
                    }
                }
                //Check for nodes ignored from relief load calc
                string noNodeKey = string.Format("HEADER LAYOUT.pid.uop{0}.NoNode.{1}", pidElm.ToString(), base.Name);
                // The key does not depend on i, so one true flag excludes every component of the
                // node. MassRate then stays 0, the percent prints 0.00, and NodeMaxFlow is still
                // added to TotalMaximumFlow.
                if (!db.GetBool(noNodeKey, false))
                {
                    // Negative rates are clipped to zero: rates 3 and -2 with weights 28 and 44
                    // add 84.
                    MassRate = MassRate + Math.Max(TempMassRate, 0.0) * this.Mixture.MwList[i];
                }
            }

            // NodePressure replaces the input back pressure only when the Pa table is not flat and
            // the Po value at NodePressure is no higher than the top of Pa.
            if (recalcBackP)
            {
                double PathP = MathHelper.linint(node_Pa, node_Po, NodePressure);
                if ((HeaderMaxP != HeaderMinP) && (PathP <= HeaderMaxP))
                {
                    BackP = NodePressure;
                }
            }

            // Calculate the node's actual percent flow
            double TempPct = (MassRate * 100.0) / Math.Max(NodeMaxFlow, 1e-16);

            // Update the total flows
            TotalMaximumFlow = TotalMaximumFlow + NodeMaxFlow;
            // The caller sums these ref totals across nodes. The percent above guards its divisor
            // with 1e-16, so a zero maximum with nonzero flow gives a very large percent instead
            // of a division by zero.
            TotalActualFlow = TotalActualFlow + MassRate;
            
            // Keys repeat on every call, so each node needs a fresh dictionary.
            dict.Add("@ScRef", NodeScRef);
            dict.Add("@Pid", db.GetDesc(String.Format("{0}.scenario.i.Piping", NodeScRef), ""));
            dict.Add("@Source", NodeFlowType);

            // Formatted with the unit system UnitTool holds when the method runs.
            dict.Add("@SourceT", UnitTool.ToTemp(TempSource).ToString("0.00"));
            dict.Add("@SourceP", UnitTool.ToP(SourceP).ToString("0.00"));
            dict.Add("@BackP", UnitTool.ToP(BackP).ToString("0.00"));
            dict.Add("@MaxNodeFlow", StringHelper.ToRateString(UnitTool.ToMassPerTime(NodeMaxFlow)));
            dict.Add("@ActNodeFlow", StringHelper.ToRateString(UnitTool.ToMassPerTime(MassRate)));
            dict.Add("@PercentOfMaxFlow", TempPct.ToString("0.00"));
        } //end GetActualNodeFlow()

        #endregion

        #region Section Specific

        /// <summary>
        /// The unit holders are set first so every SI value below converts in "flow" units; the
        /// change stays in effect for later conversions.
        /// </summary>
        public override void WireSection(System.Windows.Documents.Section section)
        {
            //we're definitely going to fudge pressures for this
            UnitManager.Instance.UnitSystem = CapacityHeaderVapObj.modelUnitSystem;
            UnitTool.UnitSystem = CapacityHeaderVapObj.modelUnitSystem;
            Dictionary<string, string> dict = new Dictionary<string, string>();
            // Unlike the liquid section, this one also shows the piping name and exit Mach number.
            dict.Add("@PidName", this.Piping.Name);
            dict.Add("@InletTemp", UnitTool.ToTemp(InletTemp.SiVal).ToString("#,0.000"));
            dict.Add("@InletPres", UnitTool.ToP(InletPres.SiVal).ToString("#,0.000"));
            dict.Add("@SurPres", UnitTool.ToP(SurPres.SiVal).ToString("#,0.000"));
            dict.Add("@ExitTemp", UnitTool.ToTemp(ExitTemp.SiVal).ToString("#,0.000"));
            dict.Add("@ExitPres", UnitTool.ToP(ExitPres.SiVal).ToString("#,0.000"));
            dict.Add("@ExitMachNum", this.ExitMachNum.ToString("#,0.000"));
            dict.Add("@ReliefRate", UnitTool.ToMassPerTime(ReliefRate.SiVal).ToString("#,0.000"));
            dict.Add("@VolFlowRate", this.VolFlowRate.ToString("#,0.000"));
            ObjectHelper.WireDict<Section>(section, dict);
        }

        public override void GetPageValues(Dictionary<string, string> dict)
        {
            return; //headers don't need page values
        }

        #endregion Section Specific

        #region ICapacityObj Interface
        public DivQuantity DeviceCapacity { get; set; }

        /// <summary>
        /// Always NaN for headers; the attribute carries NanMethod.ReturnZero.
        /// </summary>
        [ScFormat(NanMethod.ReturnZero)]
        public double PercentPDrop { get { return Double.NaN; } }    //don't care. just does the json and excel things
        [ScFormat(NanMethod.ReturnZero)]
        public double PercentBackP { get { return Double.NaN; } }    //don't care. just does the json and excel things

        [ScQuantity("Tr", NanMethod = NanMethod.Empty, UnitType = UnitConverter.TEMP)]
        public Quantity ReliefT { get; set; }

        [ScQuantity("Pr", NanMethod = NanMethod.Empty, UnitType = UnitConverter.PRES)]
        public Quantity ReliefP { get; set; }

        [ScQuantity("Pa", UnitType = UnitConverter.PRES)]
        public Quantity BackP { get; set; }

        /// <summary>
        /// output value for vapor heaters with heat transfer/sys-ctrl-temp. we can't have a string output in a Double
        /// </summary>
        [ScUnit("T", NanMethod = NanMethod.Empty, Unit = UnitName.Temp)]
        public Double OutletTVal { get; set; }
        /// <summary>
        /// Blank for NaN; otherwise two decimals with grouping.
        /// </summary>
        public String OutletT { get { return Double.IsNaN(OutletTVal) ? "" : OutletTVal.ToString("#,0.00"); } }



        /// <summary>
        /// Output temperature for solids
        /// </summary>
        [ScUnit("T", NanMethod = NanMethod.Empty, Unit = UnitName.Temp)]
        public Double ExitTVal { get; set; }
        /// <summary>
        /// Same NaN-to-blank rule, applied to ExitTVal, which is bound from the same "T" key as
        /// OutletTVal.
        /// </summary>
        public String ExitTemperature { get { return Double.IsNaN(ExitTVal) ? "" : ExitTVal.ToString("#,0.00"); } }

        /// <summary>
        /// Sets the title before wiring the values; WireSection also changes the shared unit
        /// system.
        /// </summary>
        public void WireCapacitySection(Section sec, CapacityScenario capSc)
        {
            string title = this.GetDataSectionTitle(capSc);
            SectionHelpers.SetSectionTitle(sec, title);
            this.WireSection(sec);
        }

        /// <summary>
        /// Flags are tested in order, so Support outranks Stability, and Stability outranks a spare
        /// piping.
        /// </summary>
        public string GetCommentsSectionTitle(CapacityScenario capSc)
        {
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
                return "VAPOR RELIEF USING API 520 COMMENTS";

            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability))
                return $"RELIEF STABILITY COMMENTS - {capSc.Piping.Name}";

            // Does it have spare nodes...
            if (capSc.Piping.IsSpare)
                return $"RELIEF CAPACITY COMMENTS - {capSc.Piping.Name}[SPARE]";

            return $"RELIEF CAPACITY COMMENTS - {capSc.Piping.Name}";
        }

        public string GetDataSectionTitle(CapacityScenario capSc)
        {
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))  
                return "VAPOR RELIEF USING API 520 INFORMATION";
            
            string reliefdevicename;
            // Without a relief device, the title uses the piping name.
            if (capSc.ReliefDevice == null)
                reliefdevicename = capSc.Piping.Name;
            else
                reliefdevicename = capSc.ReliefDevice.Name;

             if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability))
                return $"{reliefdevicename} RELIEF STABILITY INFORMATION";

            return $"{reliefdevicename} RELIEF CAPACITY INFORMATION";
        }

        //support calculation. don't do a stream section
        public bool ShouldGetStreamSection(ModelPropertyEnum prop) { return !prop.HasFlag(ModelPropertyEnum.Support); }

        /// <summary>
        /// Both phase flags always return true.
        /// </summary>
        public bool HasLiq { get { return true; } }
        public bool HasVap { get { return true; } }
        #endregion
    }
}

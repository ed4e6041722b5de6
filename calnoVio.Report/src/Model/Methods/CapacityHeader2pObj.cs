/*
 * Reports a two-phase header relief scenario. AfterRead turns per-component vapor and liquid
 * outlet molar rates into total mass rates. WireSection fills the header summary section, and
 * FillExtraStreamData adds per-component inlet and outlet rates to each stream row.
 * GetActualNodeFlow reads one node's flow curves from the database, interpolates them at the node
 * pressure and writes one row of source, back pressure and flow figures. It takes running totals
 * by ref, so successive calls accumulate. The title and flag members choose report titles from the
 * scenario's model property flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using calnoVio.ioUnit;
using calnoVio.Report.Reports;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
    public class CapacityHeader2pObj : HeaderObjBase, ICapacityObj
    {
        private const string modelUnitSystem = "flow";
        /// <summary>
        /// Backing field for DeviceCapacity; nothing in this class sets it, so it stays null until
        /// assigned through the property.
        /// </summary>
        private DivQuantity deviceCapacity;

        public CapacityHeader2pObj(string name)
            : base(name)
        {

        }
        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key
        {
            get { return "scenario.header2p"; }
        }

        protected override string ModelKey { get { return "header2p"; } }

        public override string GetDocName()
        {
            return "CalcHeader2pSection";
        }

        public override void AfterRead()
        {
            // One index walks both rate lists alongside Mixture.MwList, so each list must have no
            // more entries than MwList.
            int i = 0;
            // The base read runs first so the rate lists and Mixture are filled before they are
            // summed.
            base.AfterRead();
            double vapRate = 0.0;
            foreach (double p in VapOutRateList)
            {
                // Each molar component rate times its molecular weight gives a mass rate, so rates
                // of 2 and 3 with weights 18 and 44 sum to 36 + 132 = 168.
                double y = p;
                y *= Mixture.MwList[i++];
                vapRate += y;
            }
            double liqRate = 0.0;
            i = 0;
            foreach (double p in LiqOutRateList)
            {
                double y = p;
                y *= Mixture.MwList[i++];
                liqRate += y;
            }

            // The summed mass rates are wrapped in DivQuantity with the same two arguments used
            // for every rate in this class.
            VaporRate = new DivQuantity(6, 10, vapRate);
            LiquidRate = new DivQuantity(6, 10, liqRate);
        }

        [ScVal("p.SCFH", true, Format = "#,0.00")]
        public double VolFlowRate { get; set; }

        /// <summary>
        /// The four lists are indexed by mixture component; FillExtraStreamData reads entry i from
        /// each, so all must cover that index.
        /// </summary>
        [ScAttribute("p.Ndoti", true, true)]
        public List<double> VapInRateList { get; set; }

        [ScAttribute("p.Ndot", true, true)]
        public List<double> VapOutRateList { get; set; }

        [ScAttribute("p.ndoti", true, true)]
        public List<double> LiqInRateList { get; set; }

        [ScAttribute("p.ndot", true, true)]
        public List<double> LiqOutRateList { get; set; }

        [ScFormat]
        public DivQuantity VaporRate { get; private set; }

        [ScFormat]
        public DivQuantity LiquidRate { get; private set; }

        /// <summary>
        /// Entry i of each inlet and outlet rate list is wrapped in a DivQuantity, and its Val is
        /// scaled by dMw to a mass rate formatted with thousands separators and two decimals.
        /// </summary>
        protected override void FillExtraStreamData(Dictionary<string, string> dict, int i, double dMw)
        {
            double val = 0.0;

            DivQuantity q1 = new DivQuantity(6, 10, VapInRateList[i]);
            val = q1.Val * dMw;
            dict.Add("@VaporIn", val.ToString("#,0.00"));

            DivQuantity q2 = new DivQuantity(6, 10, VapOutRateList[i]);
            val = q2.Val * dMw;
            dict.Add("@VaporOut", val.ToString("#,0.00"));

            DivQuantity q3 = new DivQuantity(6, 10, LiqInRateList[i]);
            val = q3.Val * dMw;
            dict.Add("@LiquidIn", val.ToString("#,0.00"));

            DivQuantity q4 = new DivQuantity(6, 10, LiqOutRateList[i]);
            val = q4.Val * dMw;
            dict.Add("@LiquidOut", val.ToString("#,0.00"));
        }

        protected override string StreamDocName
        {
            get { return "CalcHeader2pStreamSection"; }
        }

        /// <summary>
        /// Fills one node's row in dict and adds its maximum and actual flows to the totals passed
        /// by ref.
        /// </summary>
        protected override void GetActualNodeFlow(Dictionary<string, string> dict, string NodeScRef, string NodeFlowType, double NodePressure, bool recalcBackP, ref double TotalMaximumFlow, ref double TotalActualFlow, int pidElm)
        {
            bool vapFlow = false;
            bool liqFlow = false;

            double NodeTemp = 0.0;

            double Pa = 0.0;
            double NodeSourcePressure = 0.0;

            List<double> NodeTList = null;
            List<double> NodePList = null;

            string strFlow = null;
            string vapFlowKey = null;
            string liqFlowKey = null;

            // The flow type picks the database model key; every later key in this method is built
            // from it, so an unknown type aborts with an exception.
            string pipeKey = GetPipeModel(NodeFlowType);

            if (pipeKey == null)
                throw new ApplicationException(string.Format("Unknown node flow type {0}, for scenario {1}", NodeFlowType, Name));

            strFlow = string.Format("scenario.{0}.o.f(Pa)", pipeKey);

            // The userflow model has no stored T and P inputs, so its source temperature and
            // pressure stay 0 unless the interpolation below sets them.
            if (pipeKey != "userflow")
            {
                NodeTemp = db.GetVal(string.Format("{0}.scenario.{1}.i.T", NodeScRef, pipeKey), Double.NaN);
                NodeSourcePressure = db.GetVal(string.Format("{0}.scenario.{1}.i.P", NodeScRef, pipeKey), Double.NaN);
            }

            Pa = db.GetVal(string.Format("{0}.scenario.{1}.i.Pa", NodeScRef, pipeKey), Double.NaN);

            // Checks run in order, so a type containing Gas is read as vapor only even if it also
            // names another phase. A type that matches no branch leaves both flags false and the
            // node flow at 0.
            if (NodeFlowType.Contains("Gas"))
            {
                vapFlowKey = "{0}.scenario." + pipeKey + ".o.f(Pa).Ndot.{1}";
                vapFlow = true;
                liqFlow = false;
            }
            else
                if (NodeFlowType.Contains("Liquid"))
                {
                    // The pipel model keeps its liquid rates under Ndot, while the other liquid
                    // models use ndot.
                    if (pipeKey == "pipel")
                        liqFlowKey = "{0}.scenario." + pipeKey + ".o.f(Pa).Ndot.{1}";
                    else
                        liqFlowKey = "{0}.scenario." + pipeKey + ".o.f(Pa).ndot.{1}";
                        
                    vapFlow = false;
                    liqFlow = true;
                }
                else
                    if (NodeFlowType.Contains("Twophase") || (pipeKey == "userflow"))
                    {
                        vapFlowKey = "{0}.scenario." + pipeKey + ".o.f(Pa).Ndot.{1}";
                        liqFlowKey = "{0}.scenario." + pipeKey + ".o.f(Pa).ndot.{1}";
                        vapFlow = true;
                        liqFlow = true;
                    }

            // Only header and userflow models have per-pressure temperature and pressure curves;
            // they are interpolated below in place of the single input values.
            if (pipeKey.Contains("header") || (pipeKey == "userflow"))
            {
                NodeTList = db.GetList(string.Format("{0}.scenario.{1}.o.f(Pa).Ti", NodeScRef, pipeKey));
                NodePList = db.GetList(string.Format("{0}.scenario.{1}.o.f(Pa).Pi", NodeScRef, pipeKey));
            }

            // All curves are indexed alike against the Pa list, which is the x-axis for every
            // interpolation in this method.
            List<double> NodePaList = db.GetList(string.Format("{0}.{1}.Pa", NodeScRef, strFlow));
            List<double> NodeToList = db.GetList(string.Format("{0}.{1}.To", NodeScRef, strFlow));
            List<double> NodePoList = db.GetList(string.Format("{0}.{1}.Po", NodeScRef, strFlow));

            List<double> NodeMoList = db.GetList(string.Format("{0}.{1}.Mo", NodeScRef, strFlow));

            string strkey = string.Format("{0}.scenario.i.Mixture", NodeScRef);
            // The node's mixture gives the component ids of its flow lists; without it the
            // per-component keys cannot be resolved, so the method throws.
            string strFluidChemRef = db.GetDesc(string.Format("{0}.scenario.i.Mixture", NodeScRef), "");
            if (String.IsNullOrEmpty(strFluidChemRef))
                throw new ApplicationException(string.Format("Cannot find the mixture for the header scenario reference {0}!", NodeScRef));
            List<double> CidList = db.GetList(string.Format("{0}.chem.i.cid", strFluidChemRef));
            int CidCount = CidList.Count();
            int MixtureCidCount = Mixture.Count;
            // MaxMo is the node's maximum mass flow. MaxPa and MinPa show whether the back
            // pressure curve spans a range; equal values mean it is flat.
            double MaxPa = GetMax(NodePaList);
            double MinPa = GetMin(NodePaList);
            double MaxMo = GetMax(NodeMoList);
            double NodeFlow = 0.0;

            if (pipeKey.Contains("header") || (pipeKey == "userflow"))
            {
                NodeSourcePressure = MathHelper.linint(NodePaList, NodePList, NodePressure);
                NodeTemp = MathHelper.linint(NodePaList, NodeTList, NodePressure);
            }

            // A NoNode flag stored for this scenario under the pid element skips both flow sums,
            // leaving the node's actual flow at 0.
            string strFilter = string.Format("HEADER LAYOUT.pid.uop{0}.NoNode.{1}", pidElm.ToString(), Name);
            bool bNoNode = db.GetBool(strFilter, false);


            if (vapFlow && !bNoNode)
            {
                // For each component of this scenario's mixture, the matching id in the node's own
                // chem list gives the index j used in the flow key. A component absent from the
                // node contributes 0.
                for (int i = 0; i < MixtureCidCount; i++)
                {
                    double MixtureVflow = 0.0;
                    for (int j = 0; j < CidCount; j++)
                    {
                        if (Mixture.CidList[i] == CidList[j])
                        {
                            strkey = string.Format(vapFlowKey, NodeScRef, j);

                            List<double> VaporOfNodePList = db.GetList(strkey);
                            MixtureVflow = MathHelper.linint(NodePaList, VaporOfNodePList, NodePressure);

                            break;
                        }
                    }
                    // Negative interpolated rates are clamped to 0 before the molecular weight
                    // turns the molar rate into a mass rate.
                    NodeFlow += Math.Max(MixtureVflow, 0) * Mixture.MwList[i];
                }
            }


            if (liqFlow && !bNoNode)
            {
                for (int i = 0; i < MixtureCidCount; i++)
                {
                    double MixtureLflow = 0.0;

                    for (int j = 0; j < CidCount; j++)
                    {
                        // loop through all the components in the mixture, and find the ones that's currently in
                        // the mixture, and get the flowrate and mol wgt from the flow.
                        if (Mixture.CidList[i] == CidList[j])
                        {
                            strkey = string.Format(liqFlowKey, NodeScRef, j);

                            List<double> LiquidOfNodePList = db.GetList(strkey);
                            MixtureLflow = MathHelper.linint(NodePaList, LiquidOfNodePList, NodePressure);
                            break;
                        }
                    }

                    NodeFlow += Math.Max(MixtureLflow, 0) * Mixture.MwList[i];
                }
            }

            if (recalcBackP)
            {
                // The Po curve is interpolated at the node pressure; when the Pa curve is not flat
                // and that value is at most MaxPa, the back pressure becomes the node pressure.
                double NodeMoListAtP = MathHelper.linint(NodePaList, NodePoList, NodePressure);
                if (MaxPa != MinPa && NodeMoListAtP <= MaxPa)
                    Pa = NodePressure;
            }

            // The floor of 1e-16 avoids division by zero when the maximum flow is 0; a flow of 50
            // against a maximum of 200 gives 25.00.
            double dPercentOfMaxFlow = NodeFlow * 100 / Math.Max(MaxMo, 1e-16);

            TotalMaximumFlow = TotalMaximumFlow + MaxMo;
            TotalActualFlow = TotalActualFlow + NodeFlow;

            // When the Pa curve is not flat and the node pressure lies at or below its top, the
            // node pressure is reported as the back pressure; otherwise the stored Pa input
            // stands.
            if (MaxPa != MinPa && (NodePressure <= MaxPa))
                Pa = NodePressure;

            dict.Add("@ScRef", NodeScRef);
            dict.Add("@Pid", db.GetDesc(string.Format("{0}.scenario.i.Piping", NodeScRef), ""));
            dict.Add("@Source", NodeFlowType);
            dict.Add("@SourceT", UnitTool.ToTemp(NodeTemp).ToString("0.00"));
            dict.Add("@SourceP", UnitTool.ToP(NodeSourcePressure).ToString("0.00"));
            dict.Add("@BackP", UnitTool.ToP(Pa).ToString("0.00"));
            dict.Add("@MaxNodeFlow", StringHelper.ToRateString(UnitTool.ToMassPerTime(MaxMo)));
            dict.Add("@ActNodeFlow", StringHelper.ToRateString(UnitTool.ToMassPerTime(NodeFlow)));
            dict.Add("@PercentOfMaxFlow", dPercentOfMaxFlow.ToString("0.00"));
        }
  
        public override void WireSection(Section section)
        {
            // Sets the shared unit system for every later UnitTool and UnitManager conversion, not
            // just this section's.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            var dict = new Dictionary<string, string>();
            dict.Add("@InletTemp", UnitTool.ToTemp(InletTemp.SiVal).ToString("#,0.000"));
            dict.Add("@InletPres", UnitTool.ToP(InletPres.SiVal).ToString("#,0.000"));
            dict.Add("@SurPres", UnitTool.ToP(SurPres.SiVal).ToString("#,0.000"));
            dict.Add("@ExitTemp", UnitTool.ToTemp(ExitTemp.SiVal).ToString("#,0.000"));
            dict.Add("@ExitPres", UnitTool.ToP(ExitPres.SiVal).ToString("#,0.000"));
            dict.Add("@ReliefRate", UnitTool.ToMassPerTime(ReliefRate.SiVal).ToString("#,0.000"));
            // VolFlowRate is printed as read, without unit conversion, unlike the values above it.
            dict.Add("@VolFlowRate", VolFlowRate.ToString("#,0.000"));

            ObjectHelper.WireDict(section, dict);
        }

        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }


        public DivQuantity DeviceCapacity
        {
            get { return deviceCapacity; }
            set { deviceCapacity = value; }
        }


        /// <summary>
        /// Always NaN, so the attribute's NaN handling decides what the report shows for this
        /// header model.
        /// </summary>
        [ScFormat(NanMethod.NA)]
        public double PercentPDrop { get { return double.NaN; } }


        [ScFormat(NanMethod.NA)]
        public double PercentBackP { get { return double.NaN; } }

        [ScQuantity("Tr", true, UnitType = 9)]
        public Quantity ReliefT { get; set; }

        [ScQuantity("Pr", true, UnitType = 8)]
        public Quantity ReliefP { get; set; }

        [ScQuantity("Pa", false, UnitType = 8)]
        public Quantity BackP { get; set; }

        [ScUnit("T", true, Unit = UnitName.Temp)]
        public double OutletTVal { get; set; }

        /// <summary>
        /// Gives an empty string for NaN instead of printing NaN; 1234.5 prints as 1,234.50.
        /// </summary>
        public string OutletT
        {
            get
            {
                if (Double.IsNaN(OutletTVal))
                    return "";
                else
                    return OutletTVal.ToString("#,0.00");
            }
        }

        [ScUnit("T", true, Unit = UnitName.Temp)]
        public double ExitTVal { get; set; }

        /// <summary>
        /// Same rule as OutletT but for ExitTVal, which is bound to the same T attribute.
        /// </summary>
        public string ExitTemperature
        {
            get
            {
                if (Double.IsNaN(ExitTVal))
                    return "";
                else
                    return ExitTVal.ToString("#,0.00");
            }
        }

        /// <summary>
        /// The section title is set from the scenario before the values are wired, so both come
        /// from this call.
        /// </summary>
        public void WireCapacitySection(Section sec, CapacityScenario capSc)
        {
            string tag = GetDataSectionTitle(capSc);
            SectionHelpers.SetSectionTitle(sec, tag);

            WireSection(sec);
        }


        public string GetCommentsSectionTitle(CapacityScenario capSc)
        {
            // Flags are tested in order, so a Support scenario gets the API 520 title even if
            // Stability is also set. A spare piping name gets a [SPARE] suffix only on capacity
            // titles.
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
                return "VAPOR RELIEF USING API 520 COMMENTS";

            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability))
                return string.Format("RELIEF STABILITY COMMENTS - {0}", capSc.Piping.Name);

            if (capSc.Piping.IsSpare)
                return string.Format("RELIEF CAPACITY COMMENTS - {0}[SPARE]", capSc.Piping.Name);
            return string.Format("RELIEF CAPACITY COMMENTS - {0}", capSc.Piping.Name);

        }


        public string GetDataSectionTitle(CapacityScenario capSc)
        {
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
                return "VAPOR RELIEF USING API 520 INFORMATION";

            var relDevName = "NO NAME";

            // Without a relief device the piping name is used in the title.
            if (capSc.ReliefDevice == null)
            {
                relDevName = capSc.Piping.Name;
            }
            else
            {
                relDevName = capSc.ReliefDevice.Name;
            }

            // Any scenario that is neither Support nor flagged Capacity gets the stability title.
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Capacity))
                return string.Format("{0} RELIEF CAPACITY INFORMATION", relDevName);
            return string.Format("{0} RELIEF STABILITY INFORMATION", relDevName);
        }


        public bool ShouldGetStreamSection(ModelPropertyEnum prop)
        {
            // Support scenarios get no stream section; any other flag combination does.
            return !prop.HasFlag(ModelPropertyEnum.Support);
        }

        /// <summary>
        /// Both phases are always reported for a two-phase header.
        /// </summary>
        public bool HasLiq
        {
            get { return true; }
        }

        public bool HasVap
        {
            get { return true; }
        }

        
    }
}

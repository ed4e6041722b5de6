/*
 * Two report models, one for a vapor header and one for a liquid header, override HeaderObjBase
 * hooks to turn scenario results into string dictionaries for report sections. WireSection
 * switches the global unit system to "flow" and then formats the page-level values.
 * FillExtraStreamData adds per-component input and output mass columns for one stream row.
 * GetActualNodeFlow reads one node's pressure-indexed result curves from db, interpolates them at
 * the system pressure, sums component mass flows and adds the node's maximum and actual flow to
 * running totals passed by ref.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System.Windows.Documents;
using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using System.Windows;

namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// Vapor header model, stored under "scenario.headerg" with model key "headerg"; its report
    /// section includes the exit Mach number and the piping name.
    /// </summary>
    public class HeaderVapObj : HeaderObjBase
    {
        /// <summary>
        /// Returned by theUnitSystem and written into both global unit settings by WireSection.
        /// </summary>
        private const string modelUnitSystem = "flow";

        public HeaderVapObj(string name) : base(name) { }

        #region Properties
        [ScVal(ScAtt.K.p.Mach, true)]
        public double ExitMachNum { get; set; }

        [ScVal(ScAtt.K.p.SCFH, true, Format = "#,0.00")]
        public double VolFlowRate { get; set; }

        /// <summary>
        /// Per-component inlet rates; FillExtraStreamData checks the index against the count, so
        /// this list may be shorter than the number of stream rows.
        /// </summary>
        [Sc(ScAtt.K.p.Ndoti, true, true)]
        public List<double> VapInRateList { get; set; }

        [Sc(ScAtt.K.p.Ndot, true, true)]
        public List<double> VapOutRateList { get; set; }

	#endregion
	
        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key
        {
            get { return "scenario.headerg"; }
        }

        protected override string ModelKey
        {
            get { return "headerg"; }
        }

        public override string GetDocName()
        {
            return DocNames.CalcHeaderVapSection;
        }

        /// <summary>
        /// Both values are built the same way: the rate at index i goes through DivQuantity(6, 10,
        /// rate).Val and is multiplied by the molecular weight dMw, e.g. a Val of 2.5 and dMw 18
        /// give 45, written "45.00". An index past the end of a list writes an empty string, so
        /// both keys are always present; dict.Add throws if the row dictionary already holds Input
        /// or Output.
        /// </summary>
        protected override void FillExtraStreamData(Dictionary<string, string> dict, int i, double dMw)
        {
            double d = 0;

            if (i < VapInRateList.Count)
            {
                DivQuantity dq = new DivQuantity(6, 10, VapInRateList[i]);
                d = dq.Val * dMw;
                dict.Add(DicKeys.Input, d.ToString("#,0.00"));
            }
            else
            {
                dict.Add(DicKeys.Input, "");
            }

            if (i < VapOutRateList.Count)
            {
                DivQuantity dq = new DivQuantity(6, 10, VapOutRateList[i]);
                d = dq.Val * dMw;
                dict.Add(DicKeys.Output, d.ToString("#,0.00"));
            }
            else
            {
                dict.Add(DicKeys.Output, "");
            }

        }
        protected override string StreamDocName
        {
            get
            {
                return DocNames.CalcHeaderStreamSection;
            }
        }

        /// <summary>
        /// For a single node, results come from keys of the form "{NodeScRef}.scenario.{model}..."
        /// and are evaluated at NodePressure by linear interpolation against the node's Pa curve.
        /// One row of nine keys is added to dict, and the two ref totals are only increased, so the
        /// caller must set their starting values.
        /// </summary>
        protected override void GetActualNodeFlow(Dictionary<string, string> dict, string NodeScRef, string NodeFlowType,
                        double NodePressure, bool recalcBackP, ref double TotalMaximumFlow, ref double TotalActualFlow,
                        int pidElm)
        {
            double NodeTemp = 0;
            double CalcBackPres = 0;
            double NodePress = 0;
            List<double> nodeData = null;
            List<double> nodeData2 = null;
            string headersn = null;
            string headermix = null;
            // A flow type with no pipe model stops the report with an ApplicationException naming
            // the flow type and this scenario.
            string NodePipeModel = GetPipeModel(NodeFlowType);
            if (NodePipeModel == null)
            {
                throw new ApplicationException(string.Format("Unknown node flow type {0}, for scenario {1}", NodeFlowType, Name));
            }


            // headersn is the key suffix of the outputs tabulated against Pa; headermix is a
            // format with {0} for the node reference and {1} for the component's index in the
            // node's own mixture.
            headersn = String.Format("scenario.{0}.o.f(Pa)", NodePipeModel);
            headermix = "{0}.scenario." + NodePipeModel + ".o.f(Pa).Ndot.{1}";

            // For "userflow" the inlet T and P keys are not read, so both values stay 0 until the
            // interpolation below replaces them.
            if (NodePipeModel != "userflow")
            {
                NodeTemp = db.GetVal(String.Format("{0}.scenario.{1}.i.T", NodeScRef, NodePipeModel), double.NaN);
                NodePress = db.GetVal(String.Format("{0}.scenario.{1}.i.P", NodeScRef, NodePipeModel), double.NaN);
            }

            // Missing keys give NaN, which then shows in the row as the formatted NaN text.
            CalcBackPres = db.GetVal(String.Format("{0}.scenario.{1}.i.Pa", NodeScRef, NodePipeModel), double.NaN);

            // get the temperature and pressure at the node for linear interpolation with system presure 
            if (NodePipeModel.Contains("header") || NodePipeModel == "userflow")
            {
                // Temperature and pressure curves against Pa exist only for header models and
                // "userflow".
                nodeData = db.GetList(String.Format("{0}.scenario.{1}.o.f(Pa).Ti", NodeScRef, NodePipeModel));
                nodeData2 = db.GetList(String.Format("{0}.scenario.{1}.o.f(Pa).Pi", NodeScRef, NodePipeModel));
            }

            // get the major data
            List<double> airp = db.GetList(String.Format("{0}.{1}.Pa", NodeScRef, headersn));
            List<double> airt = db.GetList(String.Format("{0}.{1}.To", NodeScRef, headersn));
            List<double> airpo = db.GetList(String.Format("{0}.{1}.Po", NodeScRef, headersn));
            List<double> airndot = db.GetList(String.Format("{0}.{1}.Mo", NodeScRef, headersn));

            // get mixture for the node
            string mixturei = String.Format("{0}.scenario.i.Mixture", NodeScRef);
            // A node without a mixture reference cannot be matched component by component, so an
            // empty description throws.
            string mixtureref = db.GetDesc(String.Format("{0}.scenario.i.Mixture", NodeScRef), "");
            if (string.IsNullOrEmpty(mixtureref))
            {
                throw new ApplicationException(string.Format("Cannot find the mixture for the header scenario reference {0}!", NodeScRef));
            }
            // Component ids of the node's mixture; they are matched by value against this header's
            // Mixture.CidList, so the two lists may be in different orders or have different
            // lengths.
            List<double> cids = db.GetList(String.Format("{0}.chem.i.cid", mixtureref));
            int mixturesi = cids.Count();
            int mixtureo = Mixture.Count;

            // determine the max vapor flow for this node
            double maxpres = GetMax(airp);
            double minpres = GetMin(airp);
            double maxndot = GetMax(airndot);
            double ActVapFlow = 0;
            if (NodePipeModel.Contains("header") || NodePipeModel == "userflow")
            {
                // For header and "userflow" nodes these interpolated values replace the i.T and
                // i.P values read above.
                NodePress = MathHelper.linint(airp, nodeData2, NodePressure);
                NodeTemp = MathHelper.linint(airp, nodeData, NodePressure);
            }

            // For each header component i, the first node component j with the same id supplies
            // the curve ".Ndot.{j}", interpolated at NodePressure. A component with no match
            // contributes 0, and a negative interpolated rate is clamped to 0 before weighting by
            // MwList[i]; e.g. a rate of 0.5 with Mw 44 adds 22.
            for (int i = 0; i < mixtureo; i++)
            {
                double ndi = 0;

                for (int j = 0; j < mixturesi; j++)
                {
                    if (Mixture.CidList[i] == cids[j])
                    {
                        mixturei = String.Format(headermix, NodeScRef, j);
                        List<double> nd = db.GetList(mixturei);
                        ndi = MathHelper.linint(airp, nd, NodePressure);
                        break;
                    }
                }

                // The flag key depends only on pidElm and Name, not on i, so it reads the same for
                // every component; when it is true the node's actual flow stays 0 while its
                // maximum still counts toward the totals.
                var nodeflagid = String.Format("HEADER LAYOUT.pid.uop{0}.NoNode.{1}", pidElm.ToString(), Name);

                bool isWrite = db.GetBool(nodeflagid, false);
                if (!isWrite)
                {
                    ActVapFlow = ActVapFlow + Math.Max(ndi, 0) * Mixture.MwList[i];
                }
            }


            // When requested, the Po curve is interpolated at NodePressure; if the Pa curve spans
            // a range and that result does not exceed its maximum, the reported back pressure
            // becomes NodePressure itself instead of the stored i.Pa. E.g. Pa from 100 to 300 and
            // an interpolated 250 report NodePressure.
            if (recalcBackP)
            {
                var calcbackp = MathHelper.linint(airp, airpo, NodePressure);
                if (maxpres != minpres && calcbackp <= maxpres)
                {
                    CalcBackPres = NodePressure;
                }
            }

            // The 1e-16 floor avoids division by zero: a maximum of 0 with actual flow 0 gives 0,
            // and actual 5 against maximum 20 gives "25.00".
            double PerOfMaxFlow = ActVapFlow * 100 / Math.Max(maxndot, 1e-16);
            TotalMaximumFlow += maxndot;
            TotalActualFlow += ActVapFlow;

            // Dictionary.Add throws on a key already present, so dict has to be a fresh row for
            // each node.
            dict.Add(DicKeys.ScRef, NodeScRef);
            dict.Add(DicKeys.Pid, db.GetDesc(String.Format("{0}.scenario.i.Piping", NodeScRef), ""));
            dict.Add(DicKeys.Source, NodeFlowType);
            dict.Add(DicKeys.SourceT, UnitTool.ToTemp(NodeTemp).ToString("0.00"));
            dict.Add(DicKeys.SourceP, UnitTool.ToP(NodePress).ToString("0.00"));
            dict.Add(DicKeys.BackP, UnitTool.ToP(CalcBackPres).ToString("0.00"));
            dict.Add(DicKeys.MaxNodeFlow, StringHelper.ToRateString(UnitTool.ToMassPerTime(maxndot)));
            dict.Add(DicKeys.ActNodeFlow, StringHelper.ToRateString(UnitTool.ToMassPerTime(ActVapFlow)));
            dict.Add(DicKeys.PercentOfMaxFlow, PerOfMaxFlow.ToString("0.00"));
        }

        /// <summary>
        /// Both global unit settings are assigned before any conversion so every value below is
        /// converted in the "flow" system; the setting stays in effect after this method returns.
        /// </summary>
        public override void WireSection(Section section)
        {
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            Dictionary<string, string> pageKeys = new Dictionary<string, string>();

            pageKeys.Add(SectionKeys.PidName, Piping.Name);
            pageKeys.Add(SectionKeys.InletTemp, UnitTool.ToTemp(InletTemp.SiVal).ToString("#,0.000"));
            pageKeys.Add(SectionKeys.InletPres, UnitTool.ToP(InletPres.SiVal).ToString("#,0.000"));
            pageKeys.Add(SectionKeys.SurPres, UnitTool.ToP(SurPres.SiVal).ToString("#,0.000"));
            pageKeys.Add(SectionKeys.ExitTemp, UnitTool.ToTemp(ExitTemp.SiVal).ToString("#,0.000"));
            pageKeys.Add(SectionKeys.ExitPres, UnitTool.ToP(ExitPres.SiVal).ToString("#,0.000"));
            pageKeys.Add(SectionKeys.ExitMachNum, ExitMachNum.ToString("#,0.000"));
            pageKeys.Add(SectionKeys.ReliefRate, UnitTool.ToMassPerTime(ReliefRate.SiVal).ToString("#,0.000"));
            // VolFlowRate is formatted as stored, without a unit conversion.
            pageKeys.Add(SectionKeys.VolFlowRate, VolFlowRate.ToString("#,0.000"));
            section.WireDict(pageKeys);
        }

        public override void GetPageValues(Dictionary<string, string> dict)
        {

        }
    }

    /// <summary>
    /// Liquid counterpart of HeaderVapObj under "scenario.headerl"; it has no exit Mach number, no
    /// piping name on the page, no bounds check on the rate lists, and no per-node flag that
    /// suppresses the actual flow.
    /// </summary>
    public class HeaderLiqObj : HeaderObjBase
    {
        private const string modelUnitSystem = "flow";
        public HeaderLiqObj(string name) : base(name) { }

        #region Properties
        [ScVal(ScAtt.K.p.GPM, true, Format = "#,0.00")]
        public double VolFlowRate { get; set; }

        [Sc(ScAtt.K.p.ndoti, true, true)]
        public List<double> LiqInRateList { get; set; }

        [Sc(ScAtt.K.p.ndot, true, true)]
        public List<double> LiqOutRateList { get; set; }

        #endregion

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key
        {
            get { return "scenario.headerl"; }
        }

        protected override string ModelKey
        {
            get { return "headerl"; }
        }

        public override string GetDocName()
        {
            return DocNames.CalcHeaderLiqSection;
        }

        /// <summary>
        /// Unlike the vapor version, i must be below the count of both lists, otherwise the indexer
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        protected override void FillExtraStreamData(Dictionary<string, string> dict, int i, double dMw)
        {
            double d = 0;

            // Same conversion as for vapor: DivQuantity(6, 10, rate).Val times dMw, formatted with
            // thousands separators and two decimals.
            DivQuantity dqvap = new DivQuantity(6, 10, LiqInRateList[i]);
            d = dqvap.Val * dMw;
            dict.Add(DicKeys.Input, d.ToString("#,0.00"));

            DivQuantity dqliq = new DivQuantity(6, 10, LiqOutRateList[i]);
            d = dqliq.Val * dMw;
            dict.Add(DicKeys.Output, d.ToString("#,0.00"));

        }
        protected override string StreamDocName
        {
            get
            {
                return DocNames.CalcHeaderStreamSection;
            }
        }

        /// <summary>
        /// Same procedure as the vapor override; pidElm defaults to 0 and is not read in this
        /// version.
        /// </summary>
        protected override void GetActualNodeFlow(Dictionary<string, string> dict, string NodeScRef, string NodeFlowType,
                        double NodePressure, bool recalcBackP, ref double TotalMaximumFlow, ref double TotalActualFlow,
                        int pidElm = 0)
        {
            double NodeTemp = 0;
            double CalcBackPres = 0;
            double NodePress = 0;
            List<double> nodeData = null;
            List<double> nodeData2 = null;
            string headersn = null;
            string headermix = null;
            string NodePipeModel = GetPipeModel(NodeFlowType);
            if (NodePipeModel == null)
            {
                throw new ApplicationException(string.Format("Unknown node flow type {0}, for scenario {1}", NodeFlowType, Name));
            }

            headersn = String.Format("scenario.{0}.o.f(Pa)", NodePipeModel);
            // The component rate curve is named "Ndot" for the "pipel" model and "ndot" for every
            // other model.
            if (NodePipeModel == "pipel")
            {
                headermix = "{0}.scenario." + NodePipeModel + ".o.f(Pa).Ndot.{1}";
            }
            else
            {
                headermix = "{0}.scenario." + NodePipeModel + ".o.f(Pa).ndot.{1}";
            }

            // "userflow" nodes have no inlet T and P keys; the values stay 0 unless the
            // interpolation below sets them.
            if (NodePipeModel != "userflow")
            {
                NodeTemp = db.GetVal(String.Format("{0}.scenario.{1}.i.T", NodeScRef, NodePipeModel), double.NaN);
                NodePress = db.GetVal(String.Format("{0}.scenario.{1}.i.P", NodeScRef, NodePipeModel), double.NaN);
            }

            CalcBackPres = db.GetVal(String.Format("{0}.scenario.{1}.i.Pa", NodeScRef, NodePipeModel), double.NaN);

            // get the temperature and pressure at the node for linear interpolation with system presure 
            if (NodePipeModel.Contains("header") || NodePipeModel == "userflow")
            {
                nodeData = db.GetList(String.Format("{0}.scenario.{1}.o.f(Pa).Ti", NodeScRef, NodePipeModel));
                nodeData2 = db.GetList(String.Format("{0}.scenario.{1}.o.f(Pa).Pi", NodeScRef, NodePipeModel));
            }

            // get the major data
            List<double> airp = db.GetList(String.Format("{0}.{1}.Pa", NodeScRef, headersn));
            List<double> airt = db.GetList(String.Format("{0}.{1}.To", NodeScRef, headersn));
            List<double> airpo = db.GetList(String.Format("{0}.{1}.Po", NodeScRef, headersn));
            List<double> airndot = db.GetList(String.Format("{0}.{1}.Mo", NodeScRef, headersn));

            // get mixture for the node
            string mixturei = String.Format("{0}.scenario.i.Mixture", NodeScRef);
            // An empty mixture reference throws, since the components cannot then be matched.
            string mixtureref = db.GetDesc(String.Format("{0}.scenario.i.Mixture", NodeScRef), "");
            if (string.IsNullOrEmpty(mixtureref))
            {
                throw new ApplicationException(string.Format("Cannot find the mixture for the header scenario reference {0}!", NodeScRef));
            }
            List<double> cids = db.GetList(String.Format("{0}.chem.i.cid", mixtureref));
            int mixturesi = cids.Count();
            int mixtureo = Mixture.Count;

            // determine the max Liquid flow for this node
            double maxpres = GetMax(airp);
            double minpres = GetMin(airp);
            double maxndot = GetMax(airndot);
            double ActLiqFlow = 0;
            // Header and "userflow" nodes report T and P interpolated at NodePressure rather than
            // the inlet values.
            if (NodePipeModel.Contains("header") || NodePipeModel == "userflow")
            {
                NodePress = MathHelper.linint(airp, nodeData2, NodePressure);
                NodeTemp = MathHelper.linint(airp, nodeData, NodePressure);
            }

            for (int i = 0; i < mixtureo; i++)
            {
                double ndi = 0;

                // First node component whose id equals this header's component id; with no match
                // the component contributes 0.
                for (int j = 0; j < mixturesi; j++)
                {
                    if (Mixture.CidList[i] == cids[j])
                    {
                        mixturei = String.Format(headermix, NodeScRef, j);
                        List<double> nd = db.GetList(mixturei);
                        ndi = MathHelper.linint(airp, nd, NodePressure);
                        break;
                    }
                }

                // Negative interpolated rates are clamped to 0 and each matched component is
                // weighted by its molecular weight, with no flag check.
                ActLiqFlow = ActLiqFlow + Math.Max(ndi, 0) * Mixture.MwList[i];
            }

            // Back pressure is replaced by NodePressure only when Pa spans a range and the
            // interpolated outlet pressure is at most the top of that range.
            if (recalcBackP)
            {
                var calcbackp = MathHelper.linint(airp, airpo, NodePressure);
                if (maxpres != minpres && calcbackp <= maxpres)
                {
                    CalcBackPres = NodePressure;
                }
            }

            // The floor keeps the percentage finite when the maximum flow is 0.
            double PerOfMaxFlow = ActLiqFlow * 100 / Math.Max(maxndot, 1e-16);
            // Totals only grow here; the caller owns their starting values.
            TotalMaximumFlow += maxndot;
            TotalActualFlow += ActLiqFlow;

            dict.Add(DicKeys.ScRef, NodeScRef);
            dict.Add(DicKeys.Pid, db.GetDesc(String.Format("{0}.scenario.i.Piping", NodeScRef), ""));
            dict.Add(DicKeys.Source, NodeFlowType);
            dict.Add(DicKeys.SourceT, UnitTool.ToTemp(NodeTemp).ToString("0.00"));
            dict.Add(DicKeys.SourceP, UnitTool.ToP(NodePress).ToString("0.00"));
            dict.Add(DicKeys.BackP, UnitTool.ToP(CalcBackPres).ToString("0.00"));
            dict.Add(DicKeys.MaxNodeFlow, StringHelper.ToRateString(UnitTool.ToMassPerTime(maxndot)));
            dict.Add(DicKeys.ActNodeFlow, StringHelper.ToRateString(UnitTool.ToMassPerTime(ActLiqFlow)));
            dict.Add(DicKeys.PercentOfMaxFlow, PerOfMaxFlow.ToString("0.00"));
        }

        /// <summary>
        /// Sets the same global unit system before converting, then wires the page values without
        /// the piping name or Mach number.
        /// </summary>
        public override void WireSection(Section section)
        {
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            Dictionary<string, string> pageKeys = new Dictionary<string, string>();

            pageKeys.Add(SectionKeys.InletTemp, UnitTool.ToTemp(InletTemp.SiVal).ToString("#,0.000"));
            pageKeys.Add(SectionKeys.InletPres, UnitTool.ToP(InletPres.SiVal).ToString("#,0.000"));
            pageKeys.Add(SectionKeys.SurPres, UnitTool.ToP(SurPres.SiVal).ToString("#,0.000"));
            pageKeys.Add(SectionKeys.ExitTemp, UnitTool.ToTemp(ExitTemp.SiVal).ToString("#,0.000"));
            pageKeys.Add(SectionKeys.ExitPres, UnitTool.ToP(ExitPres.SiVal).ToString("#,0.000"));
            pageKeys.Add(SectionKeys.ReliefRate, UnitTool.ToMassPerTime(ReliefRate.SiVal).ToString("#,0.000"));
            pageKeys.Add(SectionKeys.VolFlowRate, VolFlowRate.ToString("#,0.000"));

            section.WireDict(pageKeys);
        }

        public override void GetPageValues(Dictionary<string, string> dict)
        {

        }
    }
}

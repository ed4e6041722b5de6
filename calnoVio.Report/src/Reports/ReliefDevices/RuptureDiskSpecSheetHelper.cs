/*
 * Builds a rupture disk specification sheet from a flow-document template. The constructor picks
 * the design scenario: among the scenario pairs on the disk and on its close-coupled PRV, the one
 * whose required area times capacity ratio is largest. GenerateReport then gathers header and body
 * values into one dictionary of @ keys and wires it into the template's first table before
 * returning the paginator. Most body values are copied straight from disk properties, and
 * scenario-based values are left blank when no design scenario was found.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.DBObj;
using calnoVio.ioUnit;
using calnoVio.Report.Model;
using calnoVio.Report.Tools;
using calnoVio.ScObj;

namespace calnoVio.Report.Reports.ReliefDevices
{
    class RuptureDiskSpecSheetHelper
    {
        FlowDocument  flowDoc;

        RD rd;

        Scenario maxSc;
        CapacityScenario maxCapSc;

        private DBManager db = SuperHelper.Db;

        public RuptureDiskSpecSheetHelper(RD rd)
        {
            this.flowDoc = XamlHelper.Load("ReliefDevices.RuptureDiskGenericSpecSheet");
            this.rd = rd;

            // Copies the disk's list, so adding the close-coupled PRV's pairs leaves the disk's
            // own list unchanged.
            List<ScenarioPair> spList = new List<ScenarioPair>(rd.ScenarioPairList);
            PRV prv = rd.CloseCoupledPRV;
            if (prv != null)
            {
                foreach (ScenarioPair sp in prv.ScenarioPairList)
                {
                    spList.Add(sp);
                }
            }

            // Starting at -1 lets the first pair with an area above -1 win. The strict > keeps the
            // earlier pair on ties, so disk pairs beat PRV pairs of equal area. For example, a
            // disk area of 2.0 against a PRV area of 3.0 x 0.5 = 1.5 picks the disk pair. A NaN
            // area never compares greater, so it is passed over. Each pair's Sc is dereferenced,
            // so it must be set here.
            double maxArea = -1;
            foreach (ScenarioPair sp in spList)
            {
                Scenario sc = sp.Sc;
                CapacityScenario capSc = sp.CapSc;
                double area = sc.RequiredArea.SiVal * capSc.Ratio;
                if (area > maxArea)
                {
                    // find the design scenario
                    maxArea = area;
                    // Both fields are assigned together, so they stay null together when the list
                    // is empty or no area exceeds -1.
                    this.maxSc = sc;
                    this.maxCapSc = capSc;
                }
            }
        }

        public DocumentPaginator GenerateReport()
        {
            // FillHeader and FillData share one dictionary, so a key added by one must not be
            // added by the other.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            FillHeader(dict);
            FillData(dict);

            ObjectHelper.WireDict(flowDoc.Blocks.FirstBlock as Table, dict);

            return ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
        }

        private void FillHeader(Dictionary<string, string> dict)
        {
            dict.Add("@RequisitionNo", "");
            dict.Add("@JobNo", rd.ProjectNumber);
            dict.Add("@Date", StringHelper.ToShortDateStr(rd.Revision.CalculationRevision.Date1));
            dict.Add("@Revised", GetCalculationRevised(rd));
            dict.Add("@By", GetCalculationBy(rd));
        }

        /// <summary>
        /// Returns the latest calculation signer: By3 if it is not string.Empty, else By2, else
        /// By1, else empty. A null entry is not equal to string.Empty, so it counts as set and is
        /// returned.
        /// </summary>
        private string GetCalculationBy(RD rd)
        {
            string ret = string.Empty;
            if (rd.Revision.CalculationRevision.By3 != string.Empty)
            {
                ret = rd.Revision.CalculationRevision.By3;
            }
            else if (rd.Revision.CalculationRevision.By2 != string.Empty)
            {
                ret = rd.Revision.CalculationRevision.By2;
            }
            else if (rd.Revision.CalculationRevision.By1 != string.Empty)
            {
                ret = rd.Revision.CalculationRevision.By1;
            }
            return ret;
        }

        /// <summary>
        /// Applies the same latest-first rule to the revision marks, Rev3 down to Rev1.
        /// </summary>
        private string GetCalculationRevised(RD rd)
        {
            string ret = string.Empty;
            if (rd.Revision.CalculationRevision.Rev3 != string.Empty)
            {
                ret = rd.Revision.CalculationRevision.Rev3;
            }
            else if (rd.Revision.CalculationRevision.Rev2 != string.Empty)
            {
                ret = rd.Revision.CalculationRevision.Rev2;
            }
            else if (rd.Revision.CalculationRevision.Rev1 != string.Empty)
            {
                ret = rd.Revision.CalculationRevision.Rev1;
            }
            return ret;
        }

        private void FillData(Dictionary<string, string> dict)
        {
            // These are either both set or both null, which is why the maxCapSc branch below reads
            // maxSc.RequiredFlowRate without its own check.
            Scenario maxSc = this.maxSc;
            CapacityScenario maxCapSc = this.maxCapSc;

            dict.Add("@ItemNo", rd.ItemNo);
            dict.Add("@TagNo", rd.Name);
            dict.Add("@EquipNo", rd.LineNo);
            dict.Add("@Code", rd.ApplicableCode);

            // MAWP is the design pressure of the design scenario's vessel, and blank when there is
            // no scenario or vessel.
            if (maxSc == null || maxSc.Vessel == null)
            {
                dict.Add("@MAWP", "");
            }
            else
            {
                Quantity maxMawp = maxSc.Vessel.DesignP;
                dict.Add("@MAWP", StringHelper.ToStrWithUnit(maxMawp, "#,0.00"));
            }

            if (maxCapSc != null)
            {
                dict.Add("@Fluid", maxCapSc.Mixture);
                dict.Add("@State", maxCapSc.CapStream.State);
                // Required capacity is the design scenario's flow rate scaled by the capacity
                // ratio, formatted with two decimals.
                string req = (maxSc.RequiredFlowRate * maxCapSc.Ratio).ToString("#,0.00");
                dict.Add("@Capacity", req);
                Quantity reliefP = maxCapSc.CapObj.BackP;
                dict.Add("@MwOrSp", maxCapSc.CapStream.MwOrGravity);
                dict.Add("@Viscosity", maxCapSc.CapStream.Viscosity);
                dict.Add("@Comp", StringHelper.ToStr(maxCapSc.CapStream.CompressFactor, "Z,v = {0:0.000}"));
                dict.Add("@Ratio", StringHelper.ToStr(maxCapSc.CapStream.HeatRatioVal, "#,0.##"));
                dict.Add("@BackP", StringHelper.ToStrWithUnit(reliefP, "#,0.00"));
                dict.Add("@Builtup", "");
                dict.Add("@TotalBackP", "");
                // The capacity scenario's vessel can be missing even when a design pair exists, so
                // the operating limits fall back to blank.
                dict.Add("@MaxOpP", maxCapSc.Vessel == null ? "" : StringHelper.ToStrWithUnit(maxCapSc.Vessel.MaxP, "#,0.00"));
                dict.Add("@MaxOpT", maxCapSc.Vessel == null ? "" : StringHelper.ToStrWithUnit(maxCapSc.Vessel.MaxT, "#,0.00"));
            }
            else
            {
                dict.Add("@Fluid", "");
                dict.Add("@State", "");
                dict.Add("@Capacity", "");
                dict.Add("@MwOrSp", "");
                dict.Add("@Viscosity", "");
                dict.Add("@Comp", "");
                dict.Add("@Ratio", "");
                dict.Add("@BackP", "");
                // Builtup and TotalBackP are not computed here, so they are blank on both paths.
                dict.Add("@Builtup", "");
                dict.Add("@TotalBackP", "");
                dict.Add("@MaxOpP", "");
                dict.Add("@MaxOpT", "");
            }

            dict.Add("@Fluctuation", rd.Fluctuations);
            dict.Add("@InletVacCondi", rd.InletVacuum);
            dict.Add("@OutletVacCondi", rd.OutletVacuum);
            dict.Add("@UpStreamValve", rd.UpstreamOfValve);
            dict.Add("@DownStreamValve", rd.DownstreamOfValve);
            dict.Add("@NonfragDesign", rd.HasNonFrag);

            dict.Add("@NPS", rd.Nps);
            dict.Add("@FlangeFace", rd.FlangeRatingFacing);
            dict.Add("@FlangeClass", rd.FlangeClass);
            dict.Add("@Schedule", rd.Schd);
            dict.Add("@HoldTagNo", rd.HolderTag);
            dict.Add("@HolderSize", rd.HolderNPS);
            dict.Add("@DesType", rd.HolderType);
            dict.Add("@HolderModelDesign", rd.HolderModel);
            dict.Add("@HolderQuantity", rd.HolderNumber);
            dict.Add("@HolderInletMaterial", rd.HolderMateriallnlet);
            dict.Add("@HolderOutletMaterial", rd.HolderMaterialOutlet);
            dict.Add("@GaugeTap", rd.HolderGuage);
            dict.Add("@Stud", rd.Studs);
            dict.Add("@Jackscrews", rd.JackScrews);
            dict.Add("@Tellt", StringHelper.NormalizeYesNo(rd.TellTale));
            dict.Add("@Other", rd.other);

            dict.Add("@NorDiskSize", rd.Nps);
            if (maxSc != null && maxCapSc != null)
            {
                // Uses the same scaling as the selection in the constructor, so this is the area
                // that won it.
                Quantity area = maxSc.RequiredArea * maxCapSc.Ratio;
                dict.Add("@RequiredArea", StringHelper.ToStrWithUnit(area, "#,0.00"));
            }
            else
            {
                dict.Add("@RequiredArea", "");
            }

            dict.Add("@DiskType", rd.Type);
            dict.Add("@Model", rd.Model);
            dict.Add("@Quantity", rd.RdNumber);
            // The tolerances print with at most two decimals, e.g. 5 and 10 give "5% to 10%".
            dict.Add("@ManDesignRange", string.Format("{0:0.##}% to {1:0.##}%", rd.tol1, rd.tol2));
            dict.Add("@TSet", StringHelper.ToStrWithUnit(rd.Tset, "#,0.00"));
            dict.Add("@PSet", StringHelper.ToStrWithUnit(rd.BurstP, "#,0.00"));
            // The marked pressure range values are printed as stored, beside the current pressure
            // unit label.
            dict.Add("@MaxMarkedPres", string.Format("{0:0.00} {1}", rd.PressureRangeHigh, UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES)));
            dict.Add("@MinMarkedPres", string.Format("{0:0.00} {1}", rd.PressureRangeLow, UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES)));

            // The operating ratio needs a valid burst pressure and a valid vessel maximum
            // pressure. Both are taken in pascals, so the ratio does not depend on display units,
            // e.g. 900,000 Pa against 1,000,000 Pa prints "90.00 %".
            if (rd.BurstP.IsValid && maxCapSc != null && maxCapSc.Vessel != null && maxCapSc.Vessel.MaxP.IsValid)
            {
                double maxOperatingP = maxCapSc.Vessel.MaxP.To(UnitConverter.PA);
                double maxMarkedPres = rd.BurstP.To(UnitConverter.PA);
                double result = maxOperatingP * 100 / maxMarkedPres;
                dict.Add("@OperRatio", string.Format("{0:0.00} %", result));
            }
            else
            {
                dict.Add("@OperRatio", "");
            }

            // The flow resistance Kr is printed to two decimals.
            dict.Add("@MaxFlowRes", rd.Kr.ToString("0.00"));
            dict.Add("@RDMater", rd.Material);
            dict.Add("@ManuData", rd.Manufacturer);
        }
    }
}

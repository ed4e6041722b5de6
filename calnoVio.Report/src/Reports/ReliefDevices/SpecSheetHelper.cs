/*
 * Builds the relief-valve specification sheet for one PRV. The constructor loads a pilot-operated
 * or spring-loaded template and ranks the PRV's scenario pairs by required relief area.
 * GenerateReport then runs the Fill methods, which write placeholder keys such as "@SetP" and
 * their display text into one dictionary. That dictionary is wired into the template's first
 * table, the document is saved as a XAML file and a paginator is returned. Every Fill method uses
 * Dictionary.Add, so each key may be added only once per report.
 */
using calnoVio.DBObj;
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using Helpers;

namespace calnoVio.Report.Reports.ReliefDevices
{
    /// <summary>
    /// Holds one PRV, its template document and the top-ranked scenario data that the Fill methods
    /// read.
    /// </summary>
    internal class SpecSheetHelper
    {
        /// <summary>
        /// Unit index assigned to area quantities just before they are formatted with
        /// ToAreaWithUnit.
        /// </summary>
        private const int AreaInchesUnit = 10;
        /// <summary>
        /// Unit index passed to Quantity.To to get psig values. The -14.7 cold-pressure test and
        /// the built-up subtractions rely on these values being in psig.
        /// </summary>
        private const int PsigUnit = 13;

        private FlowDocument flowDoc;
        private IProject project;
        private PRV prv;
        /// <summary>
        /// Taken from the piping of the top-ranked capacity scenario. They are left null when there
        /// is none, and FillBasis reads them only for the rupture disk flag.
        /// </summary>
        private RD inletRd, outletRd;

        /// <summary>
        /// Parallel lists: the same index in each list refers to the same scenario pair. Index 0
        /// always holds the pair with the largest required area, and it is the only index the Fill
        /// methods read.
        /// </summary>
        List<Scenario> scList = new List<Scenario>();
        List<CapacityScenario> capScList = new List<CapacityScenario>();
        List<double> requiredAreaList = new List<double>();

        DBManager db = SuperHelper.Db;

        public SpecSheetHelper(PRV prv) 
        {
            // This choice also decides which set of Fill methods runs, so the keys they add must
            // match placeholders in the chosen template.
            if (prv.IsPilotOperated)
            {
                flowDoc = XamlHelper.Load("ReliefDevices.SpecSheetPilot");
            }
            else { flowDoc = XamlHelper.Load("ReliefDevices.SpecSheetSpring"); }

            project = ProjectHelper.Project;
            this.prv = prv;

            #region find selected sc

            foreach (ScenarioPair scPair in prv.ScenarioPairList)
            {
                Scenario sc = scPair.Sc;
                CapacityScenario capSc = scPair.CapSc;

                // The area is scaled by the capacity scenario's ratio. A missing scenario or
                // required area counts as 0, so such pairs rank lowest.
                double requiredArea = (sc == null || sc.RequiredArea == null) ? 0 : sc.RequiredArea.SiVal * capSc.Ratio;
                for (int i = 0; i < 3; i++)
                {
                    // Only the first three slots are compared, and the strict comparison keeps the
                    // earlier pair on ties. Worked example with areas 2, 5, 3: the list goes [2],
                    // then [5,2], then [5,3,2]. Once three entries exist, a pair that beats none
                    // of them is not inserted.
                    if (requiredAreaList.Count == i || requiredAreaList[i] < requiredArea)
                    {
                        requiredAreaList.Insert(i, requiredArea);
                        scList.Insert(i,sc);
                        capScList.Insert(i, capSc);
                        break;
                    }
                }
            }
            // When there are no pairs or no piping, both RD fields stay null.
            if (capScList.Count >= 1)
            { 
                CapacityScenario capSc = capScList[0];
                if (capSc.Piping != null) 
                {
                    inletRd = capSc.Piping.InletRD;
                    outletRd = capSc.Piping.OutletRD;
                }
            }

            #endregion
        }

        /// <summary>
        /// Fills a fresh dictionary for each call. FillPRVData must run before FillSizing, whose
        /// ContainsKey guards skip any key that is already present. Writes the filled template to
        /// disk and returns the same document for paging.
        /// </summary>
        public DocumentPaginator GenerateReport()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            Scenario sc = null;
            if (scList.Count > 0) { sc = scList[0]; }
            CapacityScenario capSc = null;
            if (capScList.Count > 0) { capSc = capScList[0]; }

            FillPRVData(dict);
            FillSizing(dict, sc, capSc);

            // Uses an "as" cast, so a first block that is not a Table is passed as null.
            ObjectHelper.WireDict(flowDoc.Blocks.FirstBlock as System.Windows.Documents.Table, dict);

            // The file is named after the PRV and placed in the base folder. Its path is recorded
            // in the global XAML list before the file is written.
            string filePath = Path.Combine(calnoVio.Base.Path.GetFolder(), prv.Name + ".xaml");
            Helpers.Global.xamlFiles.Add(filePath);
            // The old file is deleted first because FileMode.OpenOrCreate does not truncate. A
            // shorter new document would otherwise leave stale bytes from the old one at the end
            // of the file.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            using (FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write))
            {
                // Saves the whole content, start to end, in XAML format.
                TextRange tr = new TextRange(flowDoc.ContentStart, flowDoc.ContentEnd);
                tr.Save(fs, DataFormats.Xaml);
            }

            return (flowDoc as IDocumentPaginatorSource).DocumentPaginator;
        }

        private void FillPRVData(Dictionary<string, string> dict) 
        {
            Scenario sc = null;
            CapacityScenario capSc = null;
            if (scList.Count > 0) { sc = scList[0]; }
            if (capScList.Count > 0) { capSc =  capScList[0]; }

            FillHeader(dict);
            FillGeneral(dict);
            FillBasis(sc, dict);
            FillConnections(dict);

            if (prv.IsPilotOperated)
            {
                FillValveDesignPilot(dict);
                FillMaterialPilot(dict);
                FillAccessoryPilot(dict);
            }
            else
            {
                FillValveDesignSpring(dict);
                FillMaterialSpring(dict);
                FillAccessorySpring(dict);
            }

            FillServiceConditions(dict, sc, capSc);

            dict.Add("@Note", prv.VendorNotes);
        }
        /// <summary>
        /// Calculated area is RequiredArea times the capacity ratio, and selected area is the
        /// capacity scenario's ActualArea. If either scenario is missing, calculated area is blank
        /// and selected area falls back to the PRV's FlowArea.
        /// </summary>
        private void FillSizing(Dictionary<string, string> dict, Scenario sc, CapacityScenario capSc)
        {
            if(sc!=null && capSc != null)
            {
                if (sc.RequiredArea != null)
                {
                    Quantity reqArea = sc.RequiredArea * capSc.Ratio;
                    reqArea.UnitIndex = AreaInchesUnit;
                    dict.Add("@CalcArea", reqArea.ToAreaWithUnit());
                }
                else { dict.Add("@CalcArea", ""); }
                
                Quantity selArea = new Quantity(capSc.ActualArea);
                selArea.UnitIndex = AreaInchesUnit;
                dict.Add("@SelectedArea", selArea.ToAreaWithUnit());
            }
            else
            {
                dict.Add("@CalcArea", "");
                Quantity selArea = new Quantity(prv.FlowArea);
                selArea.UnitIndex = AreaInchesUnit;
                dict.Add("@SelectedArea", selArea.ToAreaWithUnit());
            }

            // The guards stop Add from throwing if an earlier method has already supplied one of
            // these keys.
            if (!dict.ContainsKey("@Letter")) { dict.Add("@Letter", prv.Letter); }
            if (!dict.ContainsKey("@Manufacturer")) { dict.Add("@Manufacturer", prv.Manufacturer); }
            if (!dict.ContainsKey("@Model")) { dict.Add("@Model", prv.Model); }
            if (!dict.ContainsKey("@VendorRequired")) { dict.Add("@VendorRequired", "Yes"); }
            if (!dict.ContainsKey("@RestrictedLift"))
            {
                // Formatted with "#,0.##", so an amount of 1234.5 shows as "1,234.5".
                if (prv.RestrictedLift) { dict.Add("@RestrictedLift", prv.RestrictedLiftAmount.ToString("#,0.##")); }
                else { dict.Add("@RestrictedLift", "No"); }
            }
        }
        /// <summary>
        /// Fills operating, back-pressure, cold-pressure and fluid keys. Each branch adds blank
        /// strings for its keys when data is missing, so the template placeholders are still
        /// replaced.
        /// </summary>
        private void FillServiceConditions(Dictionary<string, string> dict, Scenario sc, CapacityScenario capSc)
        {
            string strP = string.Empty;

            #region Operating
            if (sc != null && sc.Vessel != null)
            {
                Vessel vessel = sc.Vessel;
                // Tube-side data takes precedence over jacket data, and the vessel's own maxima
                // are used when neither applies.
                if (prv.ImportFromTube && vessel.HasTubeSideData)
                {
                    dict.Add("@OP", vessel.TubeSideData.MaxP.ToStrWithUnit("#,0.00"));
                    dict.Add("@OpTemp", vessel.TubeSideData.MaxT.ToStrWithUnit("#,0.00"));
                }
                else if (prv.ImportFromJacket && vessel.HasJacketData)
                {
                    dict.Add("@OP", vessel.JacketData.MaxP.ToStrWithUnit("#,0.00"));
                    dict.Add("@OpTemp", vessel.JacketData.MaxT.ToStrWithUnit("#,0.00"));
                }
                else
                {
                    dict.Add("@OP", vessel.MaxP.ToStrWithUnit("#,0.00"));
                    dict.Add("@OpTemp", vessel.MaxT.ToStrWithUnit("#,0.00"));
                }
            }
            else
            {
                dict.Add("@OP", "");
                dict.Add("@OpTemp", "");
            }
            #endregion

            dict.Add("@SetP", prv.SetP.ToStrWithUnit("#,0.00"));
            // Blowdown is shown with three decimals, so 7 shows as "7.000 %".
            dict.Add("@Blowdown", $"{prv.MaxBlowdown:0.000} %");

            #region Builtup, TotalBackP, PDrop
            // All four back-pressure keys are blanked together when the back pressure is absent or
            // marked NotValid.
            if (capSc == null || capSc.CapObj == null || capSc.CapObj.BackP == null || capSc.CapObj.BackP.NotValid)
            {
                dict.Add("@BackP", "");
                dict.Add("@Builtup", "");
                dict.Add("@TotalBackP", "");
                dict.Add("@PDrop", "");
            }
            else
            {
                Quantity qBackP = capSc.CapObj.BackP;
                dict.Add("@BackP", qBackP.ToStrWithUnit("#,0.00"));

                CapacityObjBase capBase = capSc.CapObj as CapacityObjBase;
                // In this branch total back pressure is a percentage of the pressure at the device
                // inlet. Worked example: inlet 100 psig with PercentBackP 10 gives a total of 10
                // psig; with BackP at 4 psig the built-up value is 6 psig.
                if(capBase != null && !capBase.UseActualSetPoint)
                {
                    Quantity qPAtInlet = new Quantity(8, UnitTool.P_Type.CurrentUnitIndex, capBase.PAtDeviceInlet);

                    Quantity qTotalBackP = qPAtInlet * capBase.PercentBackP / 100;
                    dict.Add("@TotalBackP", qTotalBackP.ToStrWithUnit("#,0.00"));

                    double totalBackP_psig = qTotalBackP.To(PsigUnit);
                    double backP_psig = qBackP.To(PsigUnit);
                    Quantity qBuiltup = new Quantity(8, PsigUnit, totalBackP_psig - backP_psig);
                    // The subtraction is done in psig so both operands share one unit. The result
                    // is then shown in the same unit as BackP.
                    qBuiltup.UnitIndex = qBackP.UnitIndex;

                    dict.Add("@Builtup", qBuiltup.ToStrWithUnit("#,0.00"));

                    dict.Add("@PDrop", (qPAtInlet * capSc.CapObj.PercentPDrop / 100).ToStrWithUnitWithoutG("#,0.00"));
                }
                else
                {
                    // Reached when the capacity object is not a CapacityObjBase or uses the actual
                    // set point. Here set pressure replaces inlet pressure as the base. Worked
                    // example: SetP 150 psig with PercentBackP 10 gives a total of 15 psig; with
                    // BackP at 5 psig the built-up value is 10 psig. A NaN or negative percentage
                    // blanks these keys.
                    double percentBackP = capSc.CapObj.PercentBackP;
                    if (!(Double.IsNaN(percentBackP) || percentBackP < 0))
                    {
                        double backP_psig = qBackP.To(PsigUnit);
                        double totalBackP_psig = prv.SetP.To(PsigUnit) * percentBackP / 100;
                        Quantity qBuiltup = new Quantity(8, PsigUnit, totalBackP_psig - backP_psig);
                        qBuiltup.UnitIndex = qBackP.UnitIndex;

                        dict.Add("@Builtup", qBuiltup.ToStrWithUnit("#,0.00"));

                        Quantity qTotalBackP = new Quantity(8, PsigUnit, totalBackP_psig);
                        qTotalBackP.UnitIndex = qBackP.UnitIndex;

                        dict.Add("@TotalBackP", qTotalBackP.ToStrWithUnit("#,0.00"));
                        dict.Add("@PDrop", (prv.SetP*capSc.CapObj.PercentPDrop / 100).ToStrWithUnitWithoutG("#,0.00"));
                    }
                    else
                    {
                        dict.Add("@Builtup", "");
                        dict.Add("@TotalBackP", "");
                        dict.Add("@PDrop", "");
                    }
                }
            }
            #endregion

            #region ColdP
            // A cold pressure at or below -14.7 psig, which is roughly zero absolute pressure, is
            // shown as "NA". Other values are shown as a bare psig number.
            if (prv.ColdP.To(PsigUnit) <= -14.7)
            {
                dict.Add("@ColdP", "NA");
            }
            else
            {
                string coldPressure = prv.ColdP.To(PsigUnit).ToString("#,0.##");
                dict.Add("@ColdP", coldPressure);
            }
            #endregion

            // Latent heat is filled only when the calculation object is a CalcIObj, and it is
            // shown without a unit.
            if (sc != null && sc.CalcObj is CalcIObj)
            {
                dict.Add("@Latent", (sc.CalcObj as CalcIObj).HeatOfVap.ToString("#,0.00"));

            }
            else
            {
                dict.Add("@Latent", "");
            }

            #region Fluid State

            if (capSc != null)
            {
                // Fluid text is "mixture / stream state".
                strP = string.Format("{0} / {1}", capSc.Mixture, capSc.CapStream.State);

                // Capacity per valve is the scenario's required flow rate scaled by the capacity
                // ratio, and it is blank without a scenario.
                string capacityPerValve = (sc == null) ? "" : (sc.RequiredFlowRate*capSc.Ratio).ToString("#,0.00");

                dict.Add("@Fluid", strP);
                dict.Add("@CapacityPerValve", capacityPerValve);
                dict.Add("@CalcCapacity", capSc.CapObj == null ? "" : capSc.CapObj.DeviceCapacity.ToStrWithUnit("#,0.00"));
                dict.Add("@MwOrSp", capSc.CapStream.MwOrGravity);
                dict.Add("@Viscosity", capSc.CapStream.Viscosity);
                dict.Add("@ReliefT", capSc.CapObj == null ? "" : capSc.CapObj.ReliefT.ToString("#,0.00"));

                if (capSc.CapObj == null) { dict.Add("@Allowable", ""); }
                else
                {
                double setP = prv.SetP.To(PsigUnit);
                double pPalsopsig = capSc.CapObj.ReliefP.To(PsigUnit);
                // Allowable overpressure is a percentage of set pressure in psig. Worked example:
                // SetP 100 with ReliefP 110 gives (110 - 100) * 100 / 100, shown as "10.00 %".
                double allowable = (pPalsopsig - setP) * 100 / setP;
                dict.Add("@Allowable", $"{allowable:#,0.00} %");
                }

                dict.Add("@Comp", capSc.CapStream.CompressFactor.ToStr("Z,v = {0:0.000}"));
                double ratio = capSc.CapStream.HeatRatioVal;
                // A heat ratio of exactly zero is treated as absent and left blank.
                if (ratio == 0) { dict.Add("@Ratio", ""); }
                else
                {
                    dict.Add("@Ratio", ratio.ToStr("#,0.##"));
                }
            }
            else
            {
                dict.Add("@Fluid", "");
                dict.Add("@CapacityPerValve", "");
                dict.Add("@CalcCapacity", "");
                dict.Add("@MwOrSp", "");
                dict.Add("@Viscosity", "");
                dict.Add("@ReliefT", "");
                dict.Add("@Allowable", "");
                dict.Add("@Comp", "");
                dict.Add("@Ratio", "");
            }

            #endregion
        }
        private void FillAccessorySpring(Dictionary<string, string> dict)
        {
            PrvAccessories acc = prv.Accessories;
            dict.Add("@Cap", acc.Cap);
            dict.Add("@Lever", acc.Lever);
            dict.Add("@TestGag", acc.Gag);
            dict.Add("@Bug", acc.Screen);
            dict.Add("@OtherAccessories", acc.Other);
        }
        private void FillAccessoryPilot(Dictionary<string, string> dict)
        {
            PilotPrvAccessory acc = prv.PilotAccessory;
            dict.Add("@ExtFilter", acc.PilotFilter);
            dict.Add("@Lever", acc.Lever);
            dict.Add("@FieldTestConnection", acc.PilotTestConnection);
            dict.Add("@FieldTestIndicator", acc.PilotIndicator);
            dict.Add("@Preventer", acc.PilotBackflow);
            dict.Add("@ManualValve", acc.PilotManual);
            dict.Add("@TestGauge", acc.PilotTestGauge);
            dict.Add("@OtherAccessories", acc.Other);
        }

        private void FillMaterialSpring(Dictionary<string, string> dict) 
        {
            PrvMaterial mat = prv.Material;
            dict.Add("@Body", mat.Body);
            dict.Add("@Bonnet", mat.Bonnet);
            dict.Add("@Seat", mat.NozzleRing);
            dict.Add("@Disk", mat.Disk);
            dict.Add("@RSeat", mat.RSeat);
            dict.Add("@Guide", mat.Guide);
            dict.Add("@AdjustRing", "");
            dict.Add("@Spring", mat.Spring);
            dict.Add("@Washer", "");
            dict.Add("@Bellows", mat.Bellows);
            dict.Add("@Piston", mat.Piston);
            dict.Add("@Nace", mat.MR0175);
            dict.Add("@Gasket", mat.Gasket);
            dict.Add("@OtherMaterial", "");
        }
        private void FillMaterialPilot(Dictionary<string, string> dict)
        {
            PilotPrvMaterial mat = prv.PilotMaterial;
            dict.Add("@Body", mat.Body);
            dict.Add("@Seat", mat.Seat);
            dict.Add("@Piston", mat.Piston);
            dict.Add("@RSeat", mat.RSeat);
            dict.Add("@Seals", mat.Seals);
            dict.Add("@PistonSeal", mat.PistonSeal);
            dict.Add("@Guide", mat.PistonLiner);
            dict.Add("@Bellows", mat.Diaphragm);
            dict.Add("@Bonnet", mat.PilotBody);
            dict.Add("@Internals", mat.PilotInternals);
            dict.Add("@PilotSeat", mat.PilotSeat);
            dict.Add("@PilotSeals", mat.PilotSeals);
            dict.Add("@PilotDiaphragm", mat.PilotDiaphragm);
            dict.Add("@Tubing", mat.PilotTubing);
            dict.Add("@FilterBody", mat.PilotFilter);
            dict.Add("@Cartridge", mat.PilotCartridge);
            dict.Add("@PilotSpring", mat.PilotSpring);
            dict.Add("@Nace", mat.MR0175);
            dict.Add("@OtherMaterial", mat.PilotOther);
        }

        /// <summary>
        /// Pilot design fields come from PilotInfo, while seat type and seat tightness come from
        /// the PRV itself, as in the spring variant.
        /// </summary>
        private void FillValveDesignPilot(Dictionary<string, string> dict)
        {
            PrvPilotInfo info = prv.PilotInfo;
            dict.Add("@DesignType", info.DesignType);
            dict.Add("@PilotsNumber", info.Number);
            dict.Add("@PilotType", info.Type);
            dict.Add("@PilotAction", info.Action);
            dict.Add("@PilotSense", info.Sense);
            dict.Add("@SeatType", prv.SeatType);
            dict.Add("@SeatTight", prv.API527);
            dict.Add("@PilotVent", info.Vent);
        }


        private void FillValveDesignSpring(Dictionary<string, string> dict) 
        {
            dict.Add("@DesignType", prv.DesignType);
            dict.Add("@NozType", prv.NozzleType);
            dict.Add("@BonnetType", prv.BonnetType);
            dict.Add("@SeatType", prv.SeatType);
            dict.Add("@SeatTight", prv.API527);
        }

        /// <summary>
        /// Both the date and the author come from the calculation revision, and the revised date
        /// comes from the PRV.
        /// </summary>
        private void FillHeader(Dictionary<string, string> dict)
        {
            dict.Add("@RequisitionNo", prv.RequisitionNumber.ToString());
            dict.Add("@JobNo", prv.ProjectNumber);
            dict.Add("@Date", prv.Revision.CalculationRevision.Date1.ToShortDateStr());
            dict.Add("@Revised", prv.RevisedDate.ToShortDateStr());
            dict.Add("@By", prv.Revision.CalculationRevision.By1);
        }

        private void FillGeneral(Dictionary<string, string> dict)
        {
            dict.Add("@ItemNo", prv.ItemNo);

            string strTag;
            // A spare device gets a suffix on its tag, so "PSV-1" becomes "PSV-1[SPARE]".
            if(prv.IsSpare)
            {
                strTag = $"{prv.Name}[SPARE]";
            }
            else
            {
                strTag = prv.Name;
            }
            dict.Add("@TagNo", strTag);

            dict.Add("@EquipNo", prv.LineNo);
            dict.Add("@NoReq", prv.NumberRequired);

            // "Yes" or "No" flags show whether an associated RD exists and whether other devices
            // are present. A null device list counts as "No".
            RD rd = prv.GetAssociatedRD();
            dict.Add("@HasAssociatedRd", (rd == null) ? "No" : "Yes");

            List<IReliefDevice> rdList = prv.GetOtherDevices();
            dict.Add("@MultiPrv", (rdList == null || rdList.Count == 0) ? "No" : "Yes");
        }

        private void FillBasis(Scenario sc, Dictionary<string, string> dict) 
        {
            dict.Add("@Code", prv.Code);

            if (scList.Count > 0 && sc != null)
            {
                bool isFireCase = Constants.IsFire(sc.Name);
                dict.Add("@Fire", isFireCase ? "Yes" : "No");
                dict.Add("@Other", isFireCase ? "N/A" : Constants.GetShortName(sc.Name));
            }
            else
            {
                dict.Add("@Fire", "");
                dict.Add("@Other", "");
            }

            dict.Add("@Stamp", prv.Stamp);
            dict.Add("@API526", prv.API526);

            // Reports a rupture disk if the top capacity scenario's piping has one at the inlet or
            // the outlet.
            if (inletRd != null || outletRd != null)
            {
                dict.Add("@RuptureDisk", "Yes");
            }
            else
            {
                dict.Add("@RuptureDisk", "No");
            }
        }

        private void FillConnections(Dictionary<string, string> dict)
        {
            dict.Add("@InSize", prv.Npsi);
            dict.Add("@OutSize", prv.Npso);

            dict.Add("@InRating", prv.InRating.Val.ToStr("#,0.##"));
            dict.Add("@OutRating", prv.OutRating.Val.ToStr("#,0.##"));

            dict.Add("@InFacing", prv.InFacing);
            dict.Add("@OutFacing", prv.OutFacing);

            dict.Add("@OtherConnection", "");
        }


    }
}

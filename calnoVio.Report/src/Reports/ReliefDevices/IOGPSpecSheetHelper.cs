/*
 * Builds a relief-valve specification sheet by filling a XAML flow-document template, saving the
 * filled document as a .xaml file named after the valve, and returning its paginator. The
 * constructor ranks the valve's scenario pairs by required area. It builds the IOGPPRV from the
 * first ranked scenario that has a vessel. GenerateReport then fills the template in two
 * dictionary passes: the first comes from that IOGPPRV, the second from the top-ranked scenario,
 * its capacity scenario and the valve. The section field must be set before GetCaseTable runs.
 * GetCaseTable sets the service-case field that FillServiceConditions reads right after calling
 * it.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.ioUnit;
using calnoVio.ScObj;
using calnoVio.Report.Model;
using calnoVio.Report.Reports.ReliefDevices;
using calnoVio.Report.Tools;

using calnoVio.DBObj;
using calnoVio.Report.Model.Methods;
using System.IO;

namespace calnoVio.Report.Reports.ReliefDevices
{
    /// <summary>
    /// This helper generates an IOGP specification sheet for a pressure relief valve.
    /// </summary>
    public class IOGPSpecSheetHelper
    {
        /// <summary>
        /// Template document loaded once per helper; GetCaseTable removes the unused case tables
        /// from it in place, so the saved file and the returned paginator both show only the table
        /// for the detected phase.
        /// </summary>
        FlowDocument flowDoc;
        IProject project;
        PRV prv;
        /// <summary>
        /// Source of every value in the first dictionary pass and of the max rated capacity written
        /// in the second pass.
        /// </summary>
        IOGPPRV iprv;
        RD inletRd;
        RD outletRd;
        /// <summary>
        /// These match the literals GetCaseTable assigns: 0 when only vapor is present, 1 when only
        /// liquid is present, 2 when both are.
        /// </summary>
        const int VAPOR = 0, LIQUID = 1, TWO_PHASE = 2;
        int iServiceCase = -1;
        /// <summary>
        /// Set in FillPRVData from the "sec_iogp" element; GetCaseTable dereferences it, so it must
        /// be assigned before any call to GetCaseTable.
        /// </summary>
        Section sec;



        DBManager db = SuperHelper.Db;
        /// <summary>
        /// The three lists are parallel: the same index in each refers to one scenario pair,
        /// ordered by scaled required area with the largest first.
        /// </summary>
        List<Scenario> scList = new List<Scenario>();
        List<CapacityScenario> capScList = new List<CapacityScenario>();
        List<double> requiredAreaList = new List<double>();
        public IOGPSpecSheetHelper(PRV prv)
        {
            flowDoc = XamlHelper.Load("ReliefDevices.SpecSheetIOGP");
            project = ProjectHelper.Project;
            this.prv = prv;
            Scenario pcvScenario = null;
            foreach (ScenarioPair sp in (prv).ScenarioPairList)
            {
                pcvScenario = sp.Sc;
                CapacityScenario capSc = sp.CapSc;
                double requiredArea;
                // A pair with no scenario or no required area ranks as area 0, so it sorts after
                // any pair with a positive area.
                if (pcvScenario == null || pcvScenario.RequiredArea == null)
                {
                    requiredArea = 0;
                }
                else
                {
                    // The scenario's SI area is scaled by the capacity scenario's share; for
                    // example, 2.0 × 0.5 ranks as 1.0.
                    requiredArea = pcvScenario.RequiredArea.SiVal * capSc.Ratio;
                }
                // Sorted insert that only compares against the first three positions. Areas 5, 3
                // and 8 give [8, 5, 3]. A later 1 is smaller than all three entries, so no
                // position matches and the pair is dropped. An equal area is not strictly greater,
                // so it is placed after the existing entry.
                for (int index = 0; index < 3; index++)
                {
                    // The count check comes first so that the list is never indexed past its end
                    // when the new pair belongs at the tail.
                    if (requiredAreaList.Count == index || requiredAreaList[index] < requiredArea)
                    {
                        requiredAreaList.Insert(index, requiredArea);
                        scList.Insert(index, pcvScenario);
                        capScList.Insert(index, capSc);
                        break;
                    }
                }
            }
            // Inlet and outlet lines are taken from the top-ranked capacity scenario, and only
            // when it has piping.
            if (capScList.Count >= 1)
            {
                CapacityScenario capSc = capScList[0];
                if(capSc.Piping != null)
                {
                    this.inletRd = capSc.Piping.InletRD;
                    this.outletRd = capSc.Piping.OutletRD;
                }
            }

            // This uses the highest-ranked scenario in scList that has a vessel. It needs at
            // least one pair with a non-null scenario and vessel.
            Scenario governingSc = scList.Find(s => s != null && s.Vessel != null);
            // The valve name and the governing vessel's name are the only inputs the IOGPPRV
            // receives here.
            iprv = new IOGPPRV(prv.Name, governingSc.Vessel.Name);
        }

        /// <summary>
        /// Fills the template, writes it to disk and returns a paginator over the same in-memory
        /// document.
        /// </summary>
        public DocumentPaginator GenerateReport()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            Scenario sc = null;
            CapacityScenario capSc = null;
            if (scList.Count > 0)
            {
                sc = scList[0];
            }
            
            // The constructor throws unless it found a scenario, which means the ranked lists
            // already hold at least one entry by this point.
            capSc = capScList[0];
            FillPRVData(dict);
            // The file is named after the valve, so two valves with the same name write to the
            // same path.
            string path = Path.Combine(Base.Path.GetFolder(), prv.Name + ".xaml");
            // Each call registers the path in the global list, whether or not the file existed
            // before.
            Helpers.Global.xamlFiles.Add(path);
            // FileMode.OpenOrCreate does not truncate, so the old file is deleted first; otherwise
            // a shorter document would leave stale trailing bytes from the previous file.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            using (FileStream xamlFile = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
            {
                // The range spans the whole document, and saving it in DataFormats.Xaml writes its
                // content as XAML to the stream.
                TextRange textRange = new TextRange(this.flowDoc.ContentStart, this.flowDoc.ContentEnd);
                textRange.Save(xamlFile, System.Windows.DataFormats.Xaml);
            }
            // The paginator comes from the filled in-memory document, not from the file just
            // written.
            return ((IDocumentPaginatorSource)(this.flowDoc)).DocumentPaginator;
        }

        /// <summary>
        /// Runs two passes. The first builds keys from the IOGPPRV and the vendor notes. The second
        /// builds keys from the governing scenario pair. Dictionary.Add throws on a duplicate key,
        /// so every key within one pass must be distinct.
        /// </summary>
        void FillPRVData(Dictionary<string, string> dict)
        {
            Scenario sc = null;
            CapacityScenario capSc = null;
            if (scList.Count > 0)
            {
                sc = scList[0];
                capSc = capScList[0];
            }

            // This must be done before FillServiceConditions, because GetCaseTable uses the
            // section to remove blocks.
            sec = XamlHelper.GetElementByName<System.Windows.Documents.Section>(this.flowDoc, "sec_iogp");
            FillHeader(dict);
            FillProjectRequirements(dict);
            FillBasisOfSelection(dict);
            FillGeneral(dict);
            FillPilotDesign(dict);
            FillMainValveBody(dict);
            FillMaterial(dict);
            FillAccessories(dict);
            FillServiceConditionsCaseA(dict);
            FillServiceConditionsCaseB(dict);
            FillServiceConditionsCaseC(dict);
            FillSizingAndSelection(dict);
            dict.Add("@Note", prv.VendorNotes);
            var element = XamlHelper.GetElementByName(flowDoc, "Tbl_iogp_Main") as Table;
            // The first pass is wired into the main and sizing tables only; the case tables get no
            // IOGPPRV keys.
            ObjectHelper.WireDict(element, dict);
            ObjectHelper.WireDict(XamlHelper.GetElementByName(flowDoc, "TblSizing") as Table, dict);

            // A fresh dictionary keeps the second pass separate from the first, so its keys are
            // checked for duplicates only among themselves.
            dict = new Dictionary<string, string>();
            FillServiceConditions(dict, sc, capSc);
            ObjectHelper.WireDict(element, dict);
            // GetCaseTable runs a second time here to obtain the table for the detected phase;
            // FillServiceConditions has already removed the other two case tables.
            ObjectHelper.WireDict(GetCaseTable(capSc), dict);
            ObjectHelper.WireDict(XamlHelper.GetElementByName(flowDoc, "TblSizing") as Table, dict);
        }

        /// <summary>
        /// Chooses the case table from the phases the capacity object reports and removes the other
        /// two from the section. It needs a non-null capacity scenario and capacity object.
        /// </summary>
        private Table GetCaseTable(CapacityScenario capSc)
        {
            Table tbl = null;
            bool isLiq = capSc.CapObj.HasLiq;
            bool isVap = capSc.CapObj.HasVap;
            var lig = XamlHelper.GetElementByName(flowDoc, "TblIOGPLiquid");
            var igv = XamlHelper.GetElementByName(flowDoc, "TblIOGPVapor");
            var gp = XamlHelper.GetElementByName(flowDoc, "TblIOGP2P");
            // When both liquid and vapor are present, the two-phase table is kept.
            if (isLiq && isVap)
            {
                sec.Blocks.Remove(sec.FindName("TblIOGPLiquid") as Block);
                sec.Blocks.Remove(sec.FindName("TblIOGPVapor") as Block);
                tbl = sec.FindName("TblIOGP2P") as Table;
                iServiceCase = 2;
            }
            else if (isLiq && !isVap)
            {
                sec.Blocks.Remove(sec.FindName("TblIOGP2P") as Block);
                sec.Blocks.Remove(sec.FindName("TblIOGPVapor") as Block);
                tbl = sec.FindName("TblIOGPLiquid") as Table;
                iServiceCase = 1;
            }
            else if (!isLiq && isVap)
            {
                sec.Blocks.Remove(sec.FindName("TblIOGP2P") as Block);
                sec.Blocks.Remove(sec.FindName("TblIOGPLiquid") as Block);
                tbl = sec.FindName("TblIOGPVapor") as Table;
                iServiceCase = 0;
            }
            else
            {
                // When neither phase is present, no table is removed, null is returned and the
                // service case keeps its previous value.
                tbl = null;
            }
            return tbl;
        }

        /// <summary>
        /// Fills the service-condition keys for one scenario pair. Blank strings stand in for
        /// values the inputs cannot supply, so a key usually exists even when its value cannot be
        /// computed.
        /// </summary>
        void FillServiceConditions(Dictionary<string, string> dict, Scenario sc, CapacityScenario capSc)
        {
            string cap = string.Empty;
            if (sc != null && sc.Vessel != null)
            {
                Vessel ves = sc.Vessel;
                // Tube-side data wins over jacket data when both flags are set. If neither flag
                // matches available data, the vessel's own maxima are used.
                if (prv.ImportFromTube && ves.HasTubeSideData)
                {
                    dict.Add("@OP", StringHelper.ToStrWithUnit(ves.TubeSideData.MaxP, @"#,0.00"));
                    dict.Add("@OpTemp", StringHelper.ToStrWithUnit(ves.TubeSideData.MaxT, @"#,0.00"));
                }
                else if (prv.ImportFromJacket && ves.HasJacketData)
                {
                    dict.Add("@OP", StringHelper.ToStrWithUnit(ves.JacketData.MaxP, @"#,0.00"));
                    dict.Add("@OpTemp", StringHelper.ToStrWithUnit(ves.JacketData.MaxT, @"#,0.00"));
                }
                else
                {
                    dict.Add("@OP", StringHelper.ToStrWithUnit(ves.MaxP, @"#,0.00"));
                    dict.Add("@OpTemp", StringHelper.ToStrWithUnit(ves.MaxT, @"#,0.00"));
                }
            }
            else
            {
                dict.Add("@OP", "");
                dict.Add("@OpTemp", "");
            }
            dict.Add("@SetP", StringHelper.ToStrWithUnit(prv.SetP, @"#,0.00"));
            // Blowdown always shows three decimals; for example, 7 becomes "7.000 %".
            dict.Add("@Blowdown", string.Format("{0:0.000} %", prv.MaxBlowdown));
            // This call must come before the phase checks below, because it is what sets
            // iServiceCase.
            Table caseTable = GetCaseTable(capSc);
            if (iServiceCase == LIQUID)
            {
                dict.Add("@MaxDesiredRatedCapacityPerValve", iprv.Iogp_liquid_max_rated_capacity.ToString(@"#,0.####"));
            }
            else if (iServiceCase == VAPOR)
            {
                dict.Add("@MaxDesiredRatedCapacityPerValve", iprv.Iogp_vapor_max_rated_capacity.ToString(@"#,0.####"));
            }
            else if (iServiceCase == TWO_PHASE)
            {
                dict.Add("@MaxDesiredRatedCapacityPerValve", iprv.Iogp_2p_max_rated_capacity.ToString(@"#,0.####"));
            }
            
            


            // Any missing or invalid back pressure blanks all four back-pressure keys, and
            // "@CoefficientOfDischarge" is then not written at all.
            if (capSc == null || capSc.CapObj == null || capSc.CapObj.BackP == null || capSc.CapObj.BackP.NotValid)
            {
                dict.Add("@BackP", "");
                dict.Add("@Builtup", "");
                dict.Add("@TotalBackP", "");
                dict.Add("@PDrop", "");
            }
            else
            {
                dict.Add("@CoefficientOfDischarge", prv.CoefficientOfDischarge.ToString(@"#,0.00"));
                Quantity backP = capSc.CapObj.BackP;
                dict.Add("@BackP", StringHelper.ToStrWithUnit(backP, @"#,0.00"));
                CapacityObjBase obj = capSc.CapObj as CapacityObjBase;
                // Pressure at the device inlet is used as the base only when the capacity object
                // is a CapacityObjBase that does not use the actual set point. Every other case
                // uses the valve's set pressure in the branch below.
                if (obj != null && !obj.UseActualSetPoint)
                {
                    // The base pressure is built in the current pressure unit from PAtDeviceInlet.
                    Quantity setP = new Quantity(8, ScObj.UnitTool.P_Type.CurrentUnitIndex, obj.PAtDeviceInlet);
                    var totalBackP = setP * obj.PercentBackP / 100;
                    dict.Add("@TotalBackP", StringHelper.ToStrWithUnit(totalBackP, @"#,0.00"));
                    // Built-up back pressure is total back pressure minus back pressure, both
                    // converted to unit 13 before subtracting. For example, an inlet pressure of
                    // 100 at 10 % gives a total of 10; with a back pressure of 4, the built-up
                    // value is 6.
                    double value1 = totalBackP.To(13);
                    double value2 = backP.To(13);
                    var d = new Quantity(8, 13, (value1 -  value2));
                    // The difference is then displayed in the back pressure's own unit.
                    d.UnitIndex = backP.UnitIndex;
                    dict.Add("@Builtup", StringHelper.ToStrWithUnit(d, @"#,0.00"));
                    dict.Add("@PDrop", StringHelper.ToStrWithUnitWithoutG(setP * capSc.CapObj.PercentPDrop / 100, @"#,0.00"));
                }
                else
                {
                    double percentBackP = capSc.CapObj.PercentBackP;
                    // A NaN or negative percentage blanks the three derived keys instead of
                    // printing a meaningless number.
                    if (!double.IsNaN(percentBackP) && percentBackP >= 0)
                    {
                        double value2 = backP.To(13);
                        // For example, a set pressure of 150 at 10 % gives a total of 15; with a
                        // back pressure of 5, the built-up value is 10.
                        double value1 = prv.SetP.To(13) * percentBackP / 100;
                        var d = new Quantity(8, 13, value1 - value2);
                        d.UnitIndex = backP.UnitIndex;
                        dict.Add("@Builtup", StringHelper.ToStrWithUnit(d, @"#,0.00"));
                        var d2 = new Quantity(8, 13, value1);
                        d2.UnitIndex = backP.UnitIndex;
                        dict.Add("@TotalBackP", StringHelper.ToStrWithUnit(d2, @"#,0.00"));
                        dict.Add("@PDrop", StringHelper.ToStrWithUnitWithoutG(prv.SetP * capSc.CapObj.PercentPDrop / 100, @"#,0.00"));
                    }
                    else
                    {
                        dict.Add("@Builtup", "");
                        dict.Add("@TotalBackP", "");
                        dict.Add("@PDrop", "");
                    }
                }
            }
            // Cold pressure at or below -14.7 in unit 13 prints "NA". Anything above prints as a
            // plain number without a unit, for example 50.256 as "50.26".
            if (prv.ColdP.To(13) <= -14.7)
            {
                dict.Add("@ColdP", "NA");
            }
            else
            {
                var value = prv.ColdP.To(13);
                string strVal = value.ToString(@"#,0.##");
                dict.Add("@ColdP", strVal);
            }

            // Latent heat is shown only when the scenario's calculation object is a CalcIObj;
            // otherwise it is blank.
            if (sc != null && sc.CalcObj is CalcIObj)
            {
                dict.Add("@Latent", (sc.CalcObj as CalcIObj).HeatOfVap.ToString(@"#,0.00"));
            }
            else
            {
                dict.Add("@Latent", "");
            }

            

            // With no capacity scenario, only part of the keys get blanks: "@FluidState",
            // "@HeatRatio", "@ExpansionCoeff" and "@CalculatedEffectiveOrificeArea" are not
            // written at all.
            if (capSc != null)
            {
                dict.Add("@Fluid", capSc.Mixture);
                dict.Add("@FluidState", capSc.CapStream.State);
                // A capacity scenario paired with a null scenario leaves the capacity blank. The
                // rated flow is scaled by the valve's share: 1000 ×
                // 0.5 gives 500.
                string cCapacity = sc == null ? "" : (sc.RequiredFlowRate * capSc.Ratio).ToString(@"#,0.00");
                dict.Add("@CapacityPerValve", cCapacity);
                dict.Add("@CalcCapacity", StringHelper.ToStrWithUnit(capSc.CapObj.DeviceCapacity, @"#,0.00"));
                dict.Add("@MwOrSp", capSc.CapStream.MwOrGravity);
                dict.Add("@Viscosity", capSc.CapStream.Viscosity);

                dict.Add("@ReliefT", capSc.CapObj.ReliefT.ToString(@"#,0.00"));
                var setP = prv.SetP.To(13);
                // Overpressure is relief pressure above set pressure as a percent of set pressure,
                // both in unit 13. Set 100 and relief 110 give "10.00 %". A zero set pressure
                // yields an infinite or NaN double, not an exception.
                var percentReliefP = (capSc.CapObj.ReliefP.To(13) - setP) * 100 / setP;


                dict.Add("@Allowable", string.Format(@"{0:#,0.00} %", percentReliefP));

                dict.Add("@Comp", StringHelper.ToStr(capSc.CapStream.CompressFactor, @"Z,v = {0:0.000}"));
                var heatRatioVal = capSc.CapStream.HeatRatioVal;
                // A zero heat ratio blanks "@Ratio", but "@HeatRatio" below is still written and
                // then shows "0".
                if (heatRatioVal == 0)
                {
                    dict.Add("@Ratio", "");
                }
                else
                {
                    dict.Add("@Ratio", StringHelper.ToStr(heatRatioVal, @"#,0.##"));
                }
                
                dict.Add("@HeatRatio", heatRatioVal.ToString(@"#,0.##"));
                dict.Add("@ExpansionCoeff", capSc.CapStream.ExpansionCoeff);
                dict.Add("@CalculatedEffectiveOrificeArea", prv.FlowArea.ToString(@"#,0.##"));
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

        }

        void FillHeader(Dictionary<string, string> dict)
        {
            dict.Add("@TagNo", this.iprv.Iogp_tag_number);
            dict.Add("@EquipNo", this.iprv.Iogp_service);
        }

        void FillProjectRequirements(Dictionary<string, string> dict)
        {
            dict.Add("@ConformityAssessmentSystem", this.iprv.Iogp_conformity);
            dict.Add("@Project", this.iprv.Iogp_project);
            dict.Add("@Plant", this.iprv.Iogp_plant);
            dict.Add("@Location", this.iprv.Iogp_location);
            dict.Add("@PID", this.iprv.Iogp_pid_reference);
            dict.Add("@EquipNoService", this.iprv.Iogp_service_line);
        }

        void FillBasisOfSelection(Dictionary<string, string> dict)
        {
            dict.Add("@GoverningSizingCase", this.iprv.Iogp_sizing_case);
        }

        /// <summary>
        /// Numeric fields use "#,0.####": a thousands separator and up to four decimals, so
        /// 1234.56789 becomes "1,234.5679".
        /// </summary>
        void FillGeneral(Dictionary<string, string> dict)
        {
            dict.Add("@Manufacturer", this.iprv.Iogp_prv_manufacturer);
            dict.Add("@TagNumber", this.iprv.Iogp_tag_number);
            dict.Add("@DesignType", this.iprv.Iogp_design_type);
            dict.Add("@EnvironmentalCorrosivity", this.iprv.Iogp_environmental_corrosivity);
            dict.Add("@CorrosiveCompounds", this.iprv.Iogp_corrosive_compounds);
            dict.Add("@CoatingSystem", this.iprv.Iogp_coating_system);
            dict.Add("@RuptureDisk", this.iprv.Iogp_rd_inlet);
            dict.Add("@MAWP", this.iprv.Iogp_design_pressure.ToString(@"#,0.####"));
            dict.Add("@MinimumDesignTemp", this.iprv.Iogp_min_design_temperature.ToString(@"#,0.####"));
            dict.Add("@MaximumDesignTemp", this.iprv.Iogp_max_design_temperature.ToString(@"#,0.####"));
            dict.Add("@MinimumOperatingPressure", this.iprv.Iogp_min_operating_pressure.ToString(@"#,0.####"));
            dict.Add("@MaximumOperatingPressure", this.iprv.Iogp_max_operating_pressure.ToString(@"#,0.####"));
            dict.Add("@SetPressure", this.iprv.Iogp_set_pressure.ToString(@"#,0.####"));
            dict.Add("@ColdDifferentialTestPressure", this.iprv.Iogp_cold_pressure.ToString(@"#,0.####"));
            dict.Add("@OperatingTemperature", this.iprv.Iogp_operating_temperature.ToString(@"#,0.####"));
            dict.Add("@UVStamp", this.iprv.Iogp_uv_stamp);
            dict.Add("@LocalRegionalRegulations", this.iprv.Iogp_regulations);
        }

        void FillPilotDesign(Dictionary<string, string> dict)
        {
            dict.Add("@PilotModel", this.iprv.Iogp_pilot_model);
            dict.Add("@PilotSense", this.iprv.Iogp_pilot_sense);
            dict.Add("@PilotLineSize", this.iprv.Iogp_pilot_size.ToString(@"#,0.####"));
            dict.Add("@PilotVent", this.iprv.Iogp_pilot_vent);
        }

        void FillMainValveBody(Dictionary<string, string> dict)
        {
            dict.Add("@Model", this.iprv.Iogp_valve_model);
            dict.Add("@IOGPNozzleType", iprv.Iogp_valve_nozzle);
            dict.Add("@IOGPBonnetType", iprv.Iogp_valve_bonnet);
            dict.Add("@IOGPSeatType", iprv.Iogp_valve_seat);
            dict.Add("@InSize", this.iprv.Iogp_valve_inlet_flange_size.ToString(@"#,0.####"));
            dict.Add("@InRating", this.iprv.Iogp_valve_inlet_flange_rating);
            dict.Add("@InFacing", this.iprv.Iogp_valve_inlet_flange_facing);
            dict.Add("@OutSize", this.iprv.Iogp_valve_outlet_flange_size.ToString(@"#,0.####"));
            dict.Add("@OutRating", this.iprv.Iogp_valve_outlet_flange_rating);
            dict.Add("@OutFacing", this.iprv.Iogp_valve_outlet_flange_facing);
            dict.Add("@MainRestrictedLift", this.iprv.Iogp_valve_restricted_lift.ToString(@"#,0.####"));
        }

        void FillMaterial(Dictionary<string, string> dict)
        {
            dict.Add("@Nace", this.iprv.Iogp_nace_compliance);
            dict.Add("@Bonnet", this.iprv.Iogp_body_material);
            dict.Add("@Spring", this.iprv.Iogp_spring_material);
            dict.Add("@ElastomerExplosiveDecompressionGrade", this.iprv.Iogp_explosive_grade);
            dict.Add("@Tubing_pilot", this.iprv.Iogp_tubing);
            dict.Add("@Fittings_pilot", this.iprv.Iogp_fittings);
        }

        void FillAccessories(Dictionary<string, string> dict)
        {
            dict.Add("@Cap", this.iprv.Iogp_cap_type);
            dict.Add("@Lever", this.iprv.Iogp_lifting_lever);
            dict.Add("@TestGag", this.iprv.Iogp_test_gag);
            dict.Add("@FieldTestConnection", this.iprv.Iogp_test_connector);
            dict.Add("@FieldTestIndicator", this.iprv.Iogp_test_indicator);
            dict.Add("@Preventer", this.iprv.Iogp_backF_preventer);
            dict.Add("@ExtFilter", this.iprv.Iogp_pilot_filter);
        }

        /// <summary>
        /// Vapor case keys. The blowdown percentage gets a " %" suffix, for example "10 %".
        /// </summary>
        void FillServiceConditionsCaseA(Dictionary<string, string> dict)
        {
            dict.Add("@VaporFluid", this.iprv.Iogp_vapor_fluid);
            dict.Add("@VaporRequiredCapacityPerValve", this.iprv.Iogp_vapor_required_capacity.ToString(@"#,0.####"));
            dict.Add("@VaporCoefficientOfDischarge", this.iprv.Iogp_vapor_Cd.ToString(@"#,0.####"));
            dict.Add("@VaporMolecularWeight", this.iprv.Iogp_vapor_MW.ToString(@"#,0.####"));
            dict.Add("@VaporBuiltUpBackPressure", this.iprv.Iogp_vapor_builtup_pressure.ToString(@"#,0.####"));
            dict.Add("@VaporSuperimposedBackPressureConstant", this.iprv.Iogp_vapor_super_backpressure.ToString(@"#,0.####"));
            dict.Add("@VaporSuperimposedBackPressureVariable", this.iprv.Iogp_vapor_super_backpressure_variable.ToString(@"#,0.####"));
            dict.Add("@VaporTotalBackPressure", this.iprv.Iogp_vapor_total_backpressure.ToString(@"#,0.####"));
            dict.Add("@VaporBlowdownRequirement", this.iprv.Iogp_vapor_blowdown);
            dict.Add("@VaporBlowdownAsAPercentageOfSetPressure", string.Format("{0} %", this.iprv.Iogp_vapor_blowdown_percent.ToString(@"#,0.####")));
            dict.Add("@VaporRelievingTemperature", this.iprv.Iogp_vapor_relieving_temperature.ToString(@"#,0.####"));
            dict.Add("@VaporAllowableOverpressure", this.iprv.Iogp_vapor_allowable_pressure.ToString(@"#,0.####"));
            dict.Add("@VaporCompressibilityFactorZ", this.iprv.Iogp_vapor_Z.ToString(@"#,0.####"));
            dict.Add("@VaporSpecificHeatRatioIsentropicExpansionCoefficient", this.iprv.Iogp_vapor_specific_heat.ToString(@"#,0.####"));
            dict.Add("@VaporCalculatedEffectiveOrificeArea", this.iprv.Iogp_vapor_effective_area.ToString(@"#,0.####"));
        }

        /// <summary>
        /// Liquid case keys. They follow the vapor layout but use relative density and viscosity in
        /// place of molecular weight, Z and heat ratio.
        /// </summary>
        void FillServiceConditionsCaseB(Dictionary<string, string> dict)
        {
            dict.Add("@LiquidFluid", this.iprv.Iogp_liquid_fluid);
            dict.Add("@LiquidRequiredCapacityPerValve", this.iprv.Iogp_liquid_required_capacity.ToString(@"#,0.####"));
            dict.Add("@LiquidMaxDesiredRatedCapacityPerValve", this.iprv.Iogp_liquid_max_rated_capacity.ToString(@"#,0.####"));
            dict.Add("@LiquidCoefficientOfDischarge", this.iprv.Iogp_liquid_Cd.ToString(@"#,0.####"));
            dict.Add("@LiquidRelativeDensity", this.iprv.Iogp_liquid_relative_density.ToString(@"#,0.####"));
            dict.Add("@LiquidViscosityAtFlowingTemperature", this.iprv.Iogp_liquid_viscosity.ToString(@"#,0.####"));
            dict.Add("@LiquidBuiltUpBackPressure", this.iprv.Iogp_liquid_builtup_pressure.ToString(@"#,0.####"));
            dict.Add("@LiquidSuperimposedBackPressureConstant", this.iprv.Iogp_liquid_super_backpressure.ToString(@"#,0.####"));
            dict.Add("@LiquidSuperimposedBackPressureVariable", this.iprv.Iogp_liquid_super_backpressure_variable.ToString(@"#,0.####"));
            dict.Add("@LiquidTotalBackPressure", this.iprv.Iogp_liquid_total_backpressure.ToString(@"#,0.####"));
            dict.Add("@LiquidBlowdownRequirement", this.iprv.Iogp_liquid_blowdown);
            dict.Add("@LiquidBlowdownAsAPercentageOfSetPressure", string.Format("{0} %", this.iprv.Iogp_liquid_blowdown_percent.ToString(@"#,0.####")));
            dict.Add("@LiquidRelievingTemperature", this.iprv.Iogp_liquid_relieving_temperature.ToString(@"#,0.####"));
            dict.Add("@LiquidAllowableOverpressure", this.iprv.Iogp_liquid_allowable_pressure.ToString(@"#,0.####"));
            dict.Add("@LiquidCalculatedEffectiveOrificeArea", this.iprv.Iogp_liquid_effective_area.ToString(@"#,0.####"));
        }

        /// <summary>
        /// Two-phase case keys. Unlike the vapor and liquid cases, the blowdown percentage has no "
        /// %" suffix, and the mass flux is formatted from its Val number alone.
        /// </summary>
        void FillServiceConditionsCaseC(Dictionary<string, string> dict)
        {
            dict.Add("@2PFluidState", this.iprv.Iogp_2p_fluid_state);
            dict.Add("@2pFluid", this.iprv.Iogp_2p_fluid);
            dict.Add("@2pRequiredCapacityPerValve", this.iprv.Iogp_2p_required_capacity.ToString(@"#,0.####"));
            dict.Add("@2pMaxDesiredRatedCapacityPerValve", this.iprv.Iogp_2p_max_rated_capacity.ToString(@"#,0.####"));
            dict.Add("@2pCoefficientOfDischargeKd", this.iprv.Iogp_2p_Cd.ToString(@"#,0.####"));
            dict.Add("@2pMassFlux", this.iprv.Iogp_2p_massflux.Val.ToString(@"#,0.####"));
            dict.Add("@2pViscosityAtFlowingTemperature", this.iprv.Iogp_2p_viscosity.ToString(@"#,0.####"));
            dict.Add("@2pBuiltUpBackPressure", this.iprv.Iogp_2p_builtup_pressure.ToString(@"#,0.####"));
            dict.Add("@2pSuperimposedBackPressureConstant", this.iprv.Iogp_2p_super_backpressure.ToString(@"#,0.####"));
            dict.Add("@2pSuperimposedBackpressureVariable", this.iprv.Iogp_2p_super_backpressure_variable.ToString(@"#,0.####"));
            dict.Add("@2pTotalBackPressure", this.iprv.Iogp_2p_total_backpressure.ToString(@"#,0.####"));
            dict.Add("@2pBlowdownRequirement", this.iprv.Iogp_2p_blowdown);
            dict.Add("@2pBlowdownAsAPercentageOfSetPressure", this.iprv.Iogp_2p_blowdown_percent.ToString(@"#,0.####"));
            dict.Add("@2pRelievingTemperature", this.iprv.Iogp_2p_relieving_temperature.ToString(@"#,0.####"));
            dict.Add("@2pAllowableOverpressure", this.iprv.Iogp_2p_allowable_pressure.ToString(@"#,0.####"));
            dict.Add("@2pCalculatedEffectiveOrificeArea", this.iprv.Iogp_2p_effective_area.ToString(@"#,0.####"));
        }

        /// <summary>
        /// The sound pressure level gets a " dba" suffix, for example "85 dba".
        /// </summary>
        void FillSizingAndSelection(Dictionary<string, string> dict)
        {
            dict.Add("@SelectedArea", this.iprv.Iogp_effective_orifice_area.ToString(@"#,0.####"));
            dict.Add("@Letter", this.iprv.Iogp_orifice_designation);
            dict.Add("@RestrictedLift", this.iprv.Iogp_restricted_lift.ToString(@"#,0.####"));
            dict.Add("@MaxSoundPressureLevel", string.Format("{0} dba", this.iprv.Iogp_max_sound_pressure.ToString(@"#,0.####")));
        }

    }
}

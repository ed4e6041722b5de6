/*
 * Builds a printable summary of the relief and flow devices attached to one Piping object from a
 * loaded flow-document template. GenerateReport fills the header first. It then fills or removes
 * the valve sections depending on whether a PRV is present. Next it inserts rupture disk, orifice,
 * control valve, pump and compressor sections parsed from separate XAML strings. Each inserted
 * section goes after a running currBlock anchor, so the sections appear in the order they are
 * wired. Values reach the document as "@Key" placeholder replacements, sometimes combined with
 * object binding through ObjectHelper, and every step works on the single FlowDocument held by the
 * instance.
 */
using calnoVio.DBObj;
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Markup;

namespace calnoVio.Report.Reports.ReliefDevices
{
    /// <summary>
    /// Holds device references taken from one Piping object and turns them into a paginated summary
    /// document. The unit system is global state, shared through UnitManager.Instance and UnitTool.
    /// </summary>
    class DeviceSummaryHelper : ReadonlyObject
    {
        /// <summary>
        /// Template document loaded once in the constructor. GenerateReport edits it in place,
        /// removing and inserting sections, so a second call would start from the already edited
        /// document rather than the template.
        /// </summary>
        FlowDocument flowDoc;

        /// <summary>
        /// Device references copied from the Piping object when the helper is constructed. A null
        /// reference means that device is absent. Absent devices cause their sections to be removed
        /// or skipped, and they are passed over when FillHeader and FillEquips choose a device.
        /// </summary>
        PRV prv;
        RD inletRd;
        RD outletRd;
        CVL cvl;
        Orifice orifice;
        Pump pump;
        Compressor compressor;
        string strName;
        Piping piping;
        /// <summary>
        /// Unit system name assigned to both UnitManager.Instance and UnitTool before any value is
        /// converted or formatted.
        /// </summary>
        public const string modelUnitSystem = "flow";
        /// <summary>
        /// Returns the same constant as modelUnitSystem.
        /// </summary>
        public string theUnitSystem()
        {
            return modelUnitSystem;
        }
        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public override string Key
        {
            get
            {

                return "";
            }
        }
        /// <summary>
        /// Captures each device reference from piping once, here. The Wire methods read some values
        /// directly through this.piping as well, for example piping.CVL and piping.Compressor.
        /// </summary>
        public DeviceSummaryHelper(string name, Piping piping)
            : base(name, false)
        {
            // The template must contain the named sections and rows that GenerateReport and
            // FillEquips look up, for example sec_valve, trg_valve and trg_equip.
            flowDoc = XamlHelper.Load("ReliefDevices.DeviceSummaryI");
            prv = piping.PRV;
            inletRd = piping.InletRD;
            outletRd = piping.OutletRD;
            cvl = piping.CVL;
            orifice = piping.Orifice;
            pump = piping.Pump;
            compressor = piping.Compressor;
            this.piping = piping;
            strName = name;
        }

        /// <summary>
        /// needCalc only changes how the PRV valve block is filled: either stored area strings, or
        /// converted areas plus the associated-RD and multiple-PRV flags. The returned paginator
        /// wraps the same flowDoc this method edited.
        /// </summary>
        public DocumentPaginator GenerateReport(bool needCalc)
        {
            // Sets the shared unit system before FillHeader and the valve wiring run, so every
            // UnitTool conversion below uses the model system.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            FillHeader();

            string temp, strValue;
            // currBlock is the insertion anchor. It starts at the header table, moves to
            // sec_access when a PRV exists, and then advances to each inserted section whose
            // return value is kept.
            Block currBlock = flowDoc.Blocks.FirstBlock as Table;

            Section sec_valve = XamlHelper.GetElementByName<Section>(flowDoc, "sec_valve");
            Section sec_mat = XamlHelper.GetElementByName<Section>(flowDoc, "sec_material");
            Section sec_dynamics = XamlHelper.GetElementByName<Section>(flowDoc, "sec_dynamics");
            Section sec_access = XamlHelper.GetElementByName<Section>(flowDoc, "sec_access");
            Section sec_pilot_valve = XamlHelper.GetElementByName<Section>(flowDoc, "sec_pilot_valve");
            TableRow tr_matHeader = XamlHelper.GetElementByName<TableRow>(flowDoc, "tr_matHeader");
            // One dictionary is shared by the valve block, the pilot section and the material
            // header. Dictionary.Add throws on a repeated key, so each key may be added only once
            // per call. Later WireDict calls also receive the keys added earlier.
            Dictionary<string, string> replace = new Dictionary<string, string>();
            // Without a PRV, all five PRV-related sections are removed. The material header row is
            // left untouched, and currBlock stays on the header table.
            if (prv == null)
            {
                flowDoc.Blocks.Remove(sec_valve);
                flowDoc.Blocks.Remove(sec_mat);
                flowDoc.Blocks.Remove(sec_dynamics);
                flowDoc.Blocks.Remove(sec_access);
                flowDoc.Blocks.Remove(sec_pilot_valve);
            }
            else
            {
                // trg_valve is looked up inside sec_valve, not in the whole document.
                TableRowGroup trg_val = XamlHelper.GetElementByName<TableRowGroup>(sec_valve, "trg_valve");
                // Stored mode formats FlowArea and DesignArea directly with ToAreaString(-1).
                // Calculated mode converts their SI values through UnitTool.ToArea and formats
                // them with ToRateString instead.
                if (!needCalc)
                {
                    //Valve
                    replace.Add("@FlowArea", prv.FlowArea.ToAreaString(-1));
                    replace.Add("@DesignArea", prv.DesignArea.ToAreaString(-1));
                    ObjectHelper.WireDictObject<TableRowGroup, PRV>(trg_val, replace, prv);
                }
                else
                {
                    // "Yes" or "No" depending on whether GetAssociatedRD returns a rupture disk.
                    RD rd = prv.GetAssociatedRD();
                    replace.Add("@HasAssociatedRd", rd == null ? "No" : "Yes");
                    // A null list and an empty list both give "No"; one or more other devices give
                    // "Yes".
                    List<IReliefDevice> otherPrvs = prv.GetOtherDevices();
                    replace.Add("@MultiPrv", (otherPrvs == null || otherPrvs.Count == 0) ? "No" : "Yes");
                    replace.Add("@FlowArea", UnitTool.ToArea(prv.FlowArea.SiVal).ToRateString());
                    replace.Add("@DesignArea", UnitTool.ToArea(prv.DesignArea.SiVal).ToRateString());
                    ObjectHelper.WireDictObject<TableRowGroup, PRV>(trg_val, replace, prv);
                }

                //Valve material
                TableRowGroup trg_mat = XamlHelper.GetElementByName<TableRowGroup>(sec_mat, "trg_material");
                // Binds the PRV material object directly to the material rows, without placeholder
                // replacements.
                ObjectHelper.WireObject<TableRowGroup, PrvMaterial>(trg_mat, prv.Material);

                //Valve Dynamics
                if (PrvHasDynamicData())
                {
                    // The dynamics section is bound to a PrvDynamics object built from the PRV
                    // name. It is kept only when the project reports dynamic data for that name.
                    PrvDynamics dyn = new PrvDynamics(prv.Name);
                    ObjectHelper.WireObject<Section, PrvDynamics>(sec_dynamics, dyn);
                }
                else
                    flowDoc.Blocks.Remove(sec_dynamics);

                //PrvAccessories
                TableRowGroup trg_acc = XamlHelper.GetElementByName<TableRowGroup>(sec_access, "trg_access");
                // After the accessories rows are bound, sec_access becomes the anchor, so device
                // sections inserted later follow the PRV blocks.
                ObjectHelper.WireObject<TableRowGroup, PrvAccessories>(trg_acc, prv.Accessories);
                currBlock = sec_access;
            }

            //RD
            if (inletRd != null || outletRd != null)
            {
                // One XAML string serves both disks. WireRuptureDisk parses it separately for
                // each, so the inlet and outlet sections are independent element trees.
                string secStr = XamlHelper.LoadString("ReliefDevices.DeviceSummaryI_RD_Section");
                // The inlet section becomes the new anchor, so the outlet section is inserted
                // after it.
                if (inletRd != null)
                    currBlock = WireRuptureDisk(currBlock, secStr, true);
                // The outlet call's return value is not kept. Later orifice, control valve, pump
                // and compressor sections are therefore inserted after the current anchor, ahead
                // of the outlet disk section.
                if (outletRd != null)
                    WireRuptureDisk(currBlock, secStr, false);
            }

            //Equipments
            FillEquips();

            // Runs after FillEquips. It uses the same replace dictionary as the valve block, so
            // the pilot keys and @MatHeader must not already be present.
            if (prv != null)
            {
                // Only a PRV whose Type equals "Pilot" keeps the pilot section; any other type
                // removes it. The header text differs between the two cases.
                if (prv.Type == "Pilot")
                {
                    DBManager db = SuperHelper.Db;

                    // Heading used for the material header row when the valve is a pilot type.
                    temp = "MAIN VALVE MATERIALS OF CONSTRUCTION";
                    // Each description is looked up by a key formed from the PRV's string form
                    // followed by a material path. GetDesc receives an empty string as its second
                    // argument.
                    strValue = db.GetDesc(string.Format("{0}.prv.i.spec.mat.pltbody", prv), "");
                    replace.Add("@Body_pilot", strValue);
                    strValue = db.GetDesc(string.Format("{0}.prv.i.spec.mat.plttubing", prv), "");
                    replace.Add("@Tubing_pilot", strValue);
                    strValue = db.GetDesc(string.Format("{0}.prv.i.spec.mat.pltbonnet", prv), "");
                    replace.Add("@Bonnet_pilot", strValue);
                    strValue = db.GetDesc(string.Format("{0}.prv.i.spec.mat.pltfitting", prv), "");
                    replace.Add("@Fittings_pilot", strValue);
                    strValue = db.GetDesc(string.Format("{0}.prv.i.spec.mat.pltinter", prv), "");
                    replace.Add("@Internal_pilot", strValue);
                    strValue = db.GetDesc(string.Format("{0}.prv.i.spec.mat.pltfilter.", prv), "");
                    replace.Add("@FilterBody_pilot", strValue);
                    strValue = db.GetDesc(string.Format("{0}.prv.i.spec.mat.pltseals", prv), "");
                    replace.Add("@Seals_pilot", strValue);
                    strValue = db.GetDesc(string.Format("{0}.prv.i.spec.mat.pltcart", prv), "");
                    replace.Add("@Cartridge_pilot", strValue);
                    strValue = db.GetDesc(string.Format("{0}.prv.i.spec.mat.pltdiaph", prv), "");
                    replace.Add("@Diaphram_pilot", strValue);
                    strValue = db.GetDesc(string.Format("{0}.prv.i.spec.mat.pltother", prv), "");
                    replace.Add("@Other_pilot", strValue);

                    // The pilot section is wired with the whole shared dictionary. This includes
                    // the valve keys added earlier in this call.
                    ObjectHelper.WireDict<Section>(sec_pilot_valve, replace);
                }
                else
                {
                    // A non-pilot PRV drops the pilot section and uses the shorter material
                    // heading.
                    flowDoc.Blocks.Remove(sec_pilot_valve);
                    temp = "MATERIALS OF CONSTRUCTION";
                }
                // Both branches set temp before this point, so the header row always receives a
                // heading when a PRV exists.
                replace.Add("@MatHeader", temp);
                ObjectHelper.WireDict<TableRow>(tr_matHeader, replace);
            }

            //Orifice
            if (orifice != null)
            {
                // Each remaining device section is parsed from its own XAML string. It is inserted
                // after the anchor, and the anchor then moves to it, in the fixed order orifice,
                // control valve, pump, compressor.
                string secStr = XamlHelper.LoadString("ReliefDevices.DeviceSummaryI_Orifice_Section");
                currBlock = WireOrifice(currBlock, secStr, true);
            }

            //control Valve
            if (cvl != null)
            {
                string secStr = XamlHelper.LoadString("ReliefDevices.ControlValveDeviceSummary_Section");
                currBlock = WireCVL(currBlock, secStr, true);
            }

            //pump
            if (pump != null)
            {
                string secStr = XamlHelper.LoadString("ReliefDevices.PumpDeviceSummary_Section");
                currBlock = WirePump(currBlock, secStr, true);
            }

            //compressor
            if (compressor != null)
            {
                string secStr = XamlHelper.LoadString("ReliefDevices.CompressorDeviceSummary_Section");
                currBlock = WireCompressor(currBlock, secStr, true);
            }

            // FlowDocument implements IDocumentPaginatorSource. The cast exposes the paginator
            // over the edited document.
            return ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
        }

        private bool PrvHasDynamicData()
        {
            // Asks the project by PRV name. It reads prv.Name, so it is only called on the branch
            // where prv is not null.
            return ProjectHelper.Project.PrvHasDynamicData(prv.Name);
        }

        //Control valve

        private Block WireCVL(Block currBlock, string secStr, bool isInlet)
        {
            // Resets the shared unit system before formatting. Boolean flags become "Yes" or "No".
            // Numbers are formatted with fixed decimals and group separators, for example
            // "#,0.0000" turns 1234.5 into "1,234.5000". Most values are read through
            // this.piping.CVL, while the cvl field supplies the name and the object passed to
            // WireDictObject.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            Dictionary<string, string> replace = new Dictionary<string, string>();

            Section sec1 = XamlReader.Parse(secStr) as Section;
            SectionHelpers.SetSectionTitle(sec1, "Control Valve Data");
            replace.Add("@Name", cvl.Name);
            replace.Add("@AssociatedEquipment", this.piping.CVL.AssociatedEquipment);
            replace.Add("@GeneralDescription", this.piping.CVL.GeneralDescription);
            replace.Add("@ControlValveNumericID", this.piping.CVL.ControlValveNumericID);
            replace.Add("@Manufacturer", this.piping.CVL.Manufacturer);
            replace.Add("@ModelNumber", this.piping.CVL.ModelNumber);
            replace.Add("@SerialNumber", this.piping.CVL.SerialNumber);
            replace.Add("@MaterialOfConstruction", this.piping.CVL.MaterialOfConstruction);
            replace.Add("@FlowService", this.piping.CVL.FlowService);
            replace.Add("@FlowDirection", this.piping.CVL.FlowDirection);
            replace.Add("@FailPosition", this.piping.CVL.FailPosition);
            replace.Add("@ActuatorType", this.piping.CVL.ActuatorType);
            replace.Add("@BodyType", this.piping.CVL.BodyType);
            replace.Add("@BonnetType", this.piping.CVL.BonnetType);
            replace.Add("@PackingType", this.piping.CVL.PackingType);
            replace.Add("@PackingMaterial", this.piping.CVL.PackingMaterial);
            replace.Add("@TrimType", this.piping.CVL.TrimType);
            replace.Add("@TrimCharactaristic", this.piping.CVL.TrimCharactaristic);
            if (!(this.piping.CVL.ValveMechanicalStop))
                replace.Add("@ValveMechanicalStop", "No");
            else
                replace.Add("@ValveMechanicalStop", "Yes");
            if (!(this.piping.CVL.ValveRotaryDevice))
                replace.Add("@ValveRotaryDevice", "No");
            else
                replace.Add("@ValveRotaryDevice", "Yes");
            if (!(this.piping.CVL.TrimBalanced))
                replace.Add("@TrimBalanced", "No");
            else
                replace.Add("@TrimBalanced", "Yes");
            replace.Add("@MinPercentTravel", this.piping.CVL.MinPercentTravel.ToString());
            replace.Add("@MaxPercentTravel", this.piping.CVL.MaxPercentTravel.ToString());
            replace.Add("@InletConnectionNominalPipeSize", this.piping.CVL.Npsi);
            replace.Add("@InletConnectionPipingSchedule", this.piping.CVL.Schdi);
            replace.Add("@InletFlangePressure", this.piping.CVL.InletFlangePressure.Val.ToString("#,0.0000"));
            replace.Add("@OutletConnectionNominalPipeSize", this.piping.CVL.Npso);
            replace.Add("@OutletConnectionPipingSchedule", this.piping.CVL.Schdo);
            replace.Add("@OutletFlangePressure", this.piping.CVL.OutletFlangePressure.Val.ToString("#,0.0000"));
            replace.Add("@FlowAreaInitialPosition", this.piping.CVL.FlowAreaInitialPosition.Val.ToString("#,0.00000"));
            replace.Add("@CVInitialPosition", this.piping.CVL.CVInitialPosition.ToString("#,0.000"));
            replace.Add("@CGFullyOpen", this.piping.CVL.CGFullyOpen.ToString("#,0.000"));
            replace.Add("@PortFlowArea", this.piping.CVL.PortFlowArea.Val.ToString("#,0.00000"));
            replace.Add("@CV", this.piping.CVL.Cv100.ToString("#,0.000"));
            replace.Add("@XT", this.piping.CVL.XT.ToString("#,0.000"));
            replace.Add("@FL", this.piping.CVL.FL.ToString("#,0.000"));
            replace.Add("@FD", this.piping.CVL.FD.ToString("#,0.000"));
            replace.Add("@ValveInitialPosition", this.piping.CVL.ValveInitialPosition.ToString("#,0.000"));
            // The "e4" format gives exponent notation with four decimals, for example 12345.6
            // becomes "1.2346e+004".
            replace.Add("@CoefficientLiquidFlow", this.piping.CVL.CoefficientLiquidFlow.Val.ToString("e4"));
            replace.Add("@CoefficientVaporTwoPhaseFlow", this.piping.CVL.CoefficientVaporTwoPhaseFlow.Val.ToString("e4"));
            replace.Add("@Angle", this.piping.CVL.Angle.ToString("#,0.000"));
            replace.Add("@Length", this.piping.CVL.Length.Val.ToString("#,0.000"));
            replace.Add("@TwoPhaseMultiplier", this.piping.CVL.TwoPhaseMultiplier.ToString("#,0.000"));
            replace.Add("@TwoPhaseExponent", this.piping.CVL.TwoPhaseExponent.ToString("#,0.000"));
            replace.Add("@AdditionalCalVelocity", this.piping.CVL.AdditionalCalVelocity.ToString("#,0.000"));
            replace.Add("@SurfaceRoughness", this.piping.CVL.Roughness.Val.ToString("#,0.000"));
            if (!(this.piping.CVL.KBasedPipeSolver))
                replace.Add("@KBasedPipeSolver", "No");
            else
                replace.Add("@KBasedPipeSolver", "Yes");
            replace.Add("@InPipeConnectionsOD", this.piping.CVL.InPipeConnectionsOD.Val.ToString("#,0.000000"));
            replace.Add("@InPipeConnectionsID", this.piping.CVL.InPipeConnectionsID.Val.ToString("#,0.000000"));
            replace.Add("@InPipeConnectionsWallThickness", this.piping.CVL.InPipeConnectionsWallThickness.Val.ToString("#,0.000000"));
            replace.Add("@InPipeConnectionsFlowArea", this.piping.CVL.InPipeConnectionsFlowArea.Val.ToString("#,0.000000"));
            replace.Add("@OutPipeConnectionsOD", this.piping.CVL.OutPipeConnectionsOD.Val.ToString("#,0.0000000"));
            replace.Add("@OutPipeConnectionsID", this.piping.CVL.OutPipeConnectionsID.Val.ToString("#,0.0000000"));
            replace.Add("@OutPipeConnectionsWallThickness", this.piping.CVL.OutPipeConnectionsWallThickness.Val.ToString("#,0.000000"));
            replace.Add("@OutPipeConnectionsFlowArea", this.piping.CVL.OutPipeConnectionsFlowArea.Val.ToString("#,0.000000"));
            // Placeholders are replaced, and the section is bound to the CVL object, before the
            // section is inserted after the anchor. The new section is returned as the next
            // anchor.
            ObjectHelper.WireDictObject<Section, CVL>(sec1, replace, cvl);
            flowDoc.Blocks.InsertAfter(currBlock, sec1);
            currBlock = sec1;
            return currBlock;
        } 

        //Compressor

        private Block WireCompressor(Block currBlock, string secStr, bool isInlet)
        {
            // Compressor values pass through UnitTool conversions (pressure, length, temperature,
            // energy per mass, power, area) before formatting. "#,0.####" keeps up to four
            // decimals and drops trailing zeros, so 1234.5 prints as "1,234.5". Booleans are
            // printed with ToString, giving "True" or "False" rather than "Yes" or "No".
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            Dictionary<string, string> replace = new Dictionary<string, string>();

            Section sec1 = XamlReader.Parse(secStr) as Section;
            string title = string.Format("{0} Compressor / Turbine Data", piping.Compressor.Name);
            SectionHelpers.SetSectionTitle(sec1, title);

            replace.Add("@CompressorName", piping.Compressor.Name);
            replace.Add("@Manufacturer", piping.Compressor.Manufacturer);
            replace.Add("@Description", piping.Compressor.Description);
            replace.Add("@InletNominalPipeSize", piping.Compressor.InletNominalPipeSize);
            replace.Add("@InletPipingSchedule", piping.Compressor.InletPipingSchedule.ToString());
            replace.Add("@OutletNominalPipeSize", piping.Compressor.OutletNominalPipeSize);
            replace.Add("@OutletPipingSchedule", piping.Compressor.OutletPipingSchedule.ToString());
            replace.Add("@ThermodynamicEfficiency", piping.Compressor.ThermodynamicEfficiency.ToString("#,0.####"));
            replace.Add("@MechanicalEfficiency", piping.Compressor.MechanicalEfficiency.ToString("#,0.####"));
            replace.Add("@CompressorDesignPressure", UnitTool.ToP(piping.Compressor.CompressorDesignPressure).ToString("#,0.####"));
            replace.Add("@CompressorLength", UnitTool.ToLen(piping.Compressor.CompressorLength).ToString("#,0.####"));
            replace.Add("@CompressorOutputPressure", UnitTool.ToP(piping.Compressor.CompressorOutputPressure).ToString("#,0.####"));
            replace.Add("@LastSolution", piping.Compressor.LastSolution.ToString("#,0.####"));
            replace.Add("@Polytropic", piping.Compressor.Polytropic.ToString());
            replace.Add("@ConsiderFlowKineticEnergy", piping.Compressor.ConsiderFlowKineticEnergy.ToString());
            replace.Add("@SetAfterCoolerHeaterTemperature", piping.Compressor.SetAfterCoolerHeaterTemperature.ToString());
            replace.Add("@Temperature", UnitTool.ToTemp(piping.Compressor.Temperature).ToString("#,0.####"));
            replace.Add("@SetAfterCoolerHeaterSpecificDuty", piping.Compressor.SetAfterCoolerHeaterSpecificDuty.ToString());
            replace.Add("@SpecificDuty", UnitTool.ToEnergyPerMass(piping.Compressor.SpecificDuty).ToString("#,0.####"));
            replace.Add("@SetAfterCoolerHeaterDuty", piping.Compressor.SetAfterCoolerHeaterDuty.ToString());
            replace.Add("@Duty", UnitTool.ToPower(piping.Compressor.Duty).ToString("#,0.####"));
            replace.Add("@InletOutsideDiameter", UnitTool.ToLen(piping.Compressor.InletOutsideDiameter).ToString("#,0.####"));
            replace.Add("@OutletOutsideDiameter", UnitTool.ToLen(piping.Compressor.OutletOutsideDiameter).ToString("#,0.####"));
            replace.Add("@InletInsideDiameter", UnitTool.ToLen(piping.Compressor.InletInsideDiameter).ToString("#,0.####"));
            replace.Add("@OutletInsideDiameter", UnitTool.ToLen(piping.Compressor.OutletInsideDiameter).ToString("#,0.####"));
            replace.Add("@InletWallThickness", UnitTool.ToLen(piping.Compressor.InletWallThickness).ToString("#,0.####"));
            replace.Add("@OutletWallThickness", UnitTool.ToLen(piping.Compressor.OutletWallThickness).ToString("#,0.####"));
            replace.Add("@InletFlowArea", UnitTool.ToArea(piping.Compressor.InletFlowArea).ToString("#,0.####"));
            replace.Add("@OutletFlowArea", UnitTool.ToArea(piping.Compressor.OutletFlowArea).ToString("#,0.####"));
            // Uses WireDict only, so everything the section shows comes from the dictionary; there
            // is no object binding.
            ObjectHelper.WireDict<Section>(sec1, replace);
            flowDoc.Blocks.InsertAfter(currBlock, sec1);
            currBlock = sec1;
            return currBlock;
        } 

        //Pump

        private Block WirePump(Block currBlock, string secStr, bool isInlet)
        {
            // Unlike the compressor, pump values are printed as stored, with no UnitTool
            // conversion. Efficiencies and lengths keep up to three decimals, and pipe dimensions
            // keep up to six.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            Dictionary<string, string> replace = new Dictionary<string, string>();

            Section sec1 = XamlReader.Parse(secStr) as Section;
            string title = string.Format("{0} Pump Data", pump.Name);
            SectionHelpers.SetSectionTitle(sec1, title);

            replace.Add("@PumpName", piping.Pump.Name);
            replace.Add("@Manufacturer", piping.Pump.Manufacturer);
            string description = string.Empty;            
            // A description containing the text "Enter a short" is treated as unfilled and printed
            // as an empty string.
            if(!piping.Pump.Description.Contains("Enter a short")) { description = piping.Pump.Description; }
            replace.Add("@Description", description);
            replace.Add("@Type", piping.Pump.Type);
            replace.Add("@MechanicalEfficiency", piping.Pump.MechanicalEfficiency.ToString("#,0.###"));
            replace.Add("@ActualPumpEfficiency", piping.Pump.ActualPumpEfficiency.ToString("#,0.###"));
            replace.Add("@PumpLength", piping.Pump.PumpLength.ToString("#,0.###"));
            replace.Add("@InletNominalPipeSize", piping.Pump.InletNominalPipeSize.ToString());
            replace.Add("@InletPipingSchedule", piping.Pump.InletPipingSchedule);
            replace.Add("@OutletNominalPipeSize", piping.Pump.OutletNominalPipeSize.ToString());
            replace.Add("@OutletPipingSchedule", piping.Pump.OutletPipingSchedule);
            replace.Add("@PumpOutputPressure", piping.Pump.PumpOutputPressure.ToString("#,0.###"));
            replace.Add("@PumpElectricHorsepower", piping.Pump.PumpElectricHorsepower.ToString("#,0.###"));
            replace.Add("@EstimateActualPumpEfficiency", piping.Pump.EstimateActualPumpEfficiency.ToString());
            replace.Add("@InletOutsideDiameter", piping.Pump.InletOutsideDiameter.ToString("#,0.######"));
            replace.Add("@InletInsideDiameter", piping.Pump.InletInsideDiameter.ToString("#,0.######"));
            replace.Add("@InletWallThickness", piping.Pump.InletWallThickness.ToString("#,0.######"));
            replace.Add("@InletFlowArea", piping.Pump.InletFlowArea.ToString("#,0.######"));
            replace.Add("@OutletOutsideDiameter", piping.Pump.OutletOutsideDiameter.ToString("#,0.######"));
            replace.Add("@OutletInsideDiameter", piping.Pump.OutletInsideDiameter.ToString("#,0.######"));
            replace.Add("@OutletWallThickness", piping.Pump.OutletWallThickness.ToString("#,0.######"));
            replace.Add("@OutletFlowArea", piping.Pump.OutletFlowArea.ToString("#,0.######"));
            // Inserted after the anchor; the pump section is returned as the next anchor.
            ObjectHelper.WireDict<Section>(sec1, replace);
            flowDoc.Blocks.InsertAfter(currBlock, sec1);
            currBlock = sec1;
            return currBlock;
        }

        /// <summary>
        /// isInlet selects inletRd or outletRd and the section title. An inlet disk gets the PSV
        /// inlet title only when a PRV exists; otherwise the template's own title is left. The
        /// outlet disk always gets the outlet title.
        /// </summary>
        private Block WireRuptureDisk(Block currBlock, string secStr, bool isInlet)
        {
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            Section sec1 = XamlReader.Parse(secStr) as Section;
            RD rd;
            if (isInlet)
            {
                rd = inletRd;
                if (prv != null)
                    SectionHelpers.SetSectionTitle(sec1, "RUPTURE DISK DATA (PSV INLET)");
            }
            else
            {
                rd = outletRd;
                SectionHelpers.SetSectionTitle(sec1, "RUPTURE DISK DATA (PSV OUTLET)");
            }
            Dictionary<string, string> replace = new Dictionary<string, string>();
            // NPS is forced to "NA" unless the disk is sized by NPS. In that edit state, the
            // template binding supplies it.
            if (rd.Edit != Constants.Edit_Nps)
                replace.Add("@Nps", "NA");
            // Burst pressure and flow area are converted from SI values into the model unit
            // system, then formatted with ToAreaString.
            double burstP = UnitTool.ToP(rd.BurstP.SiVal);
            replace.Add("@BurstP", burstP.ToAreaString());
            double flowArea = UnitTool.ToArea(rd.FlowArea.SiVal);
            replace.Add("@FlowArea", flowArea.ToAreaString());
            // The dictionary entries and the RD object both feed the section. When @Nps was not
            // added, the binding from rd supplies it.
            ObjectHelper.WireDictObject<Section, RD>(sec1, replace, rd);
            flowDoc.Blocks.InsertAfter(currBlock, sec1);
            currBlock = sec1;
            return currBlock;
        }

        /// <summary>
        /// Fills the orifice section. Flow area, lengths and angles are printed with three decimals
        /// from their stored values. The flow diameter also carries its unit label, for example
        /// "0.100 in". isInlet does not change the output.
        /// </summary>
        private Block WireOrifice(Block currBlock, string secStr, bool isInlet)
        {
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            Section sec1 = XamlReader.Parse(secStr) as Section;
            SectionHelpers.SetSectionTitle(sec1, "ORIFICE DATA");
            string temp = string.Empty;
            Dictionary<string, string> replace = new Dictionary<string, string>();
            replace.Add("@MaterialOfConstruction", orifice.Material);
            replace.Add("@GeneralDescription", orifice.Description);
            string value = string.Format("{0:0.000}", orifice.FlowArea.Val);
            replace.Add("@FlowArea", value);
            value = string.Format("{0:0.000} {1}", orifice.FlowDiameter.Val, orifice.FlowDiameter.UnitDisplay);
            replace.Add("@FlowDiameter", value);
            replace.Add("@Angle", string.Format("{0:0.000}", orifice.Angle));
            replace.Add("@LengthOrThickness", string.Format("{0:0.000}", orifice.LengthOrThickness.Val));
            // Length-to-diameter ratio taken from stored values, for example a length of 0.5 and a
            // diameter of 0.1 give "5.000".
            double ld = orifice.Length.Val / orifice.FlowDiameter.Val;
            string temp2 = string.Format("{0:0.000}", ld);
            replace.Add("@LD", temp2);
            // Solver codes 0, 1 and 2 map to Normal, Isothermal and Throttle. Any other value
            // leaves the text empty.
            double solver = orifice.PipingFlowSolver;
            if (solver == 0)
                temp = "Normal";
            else if (solver == 1)
                temp = "Isothermal";
            else if (solver == 2)
                temp = "Throttle";
            replace.Add("@Solver", temp);
            if (!(orifice.ISODischargeCoefficient))
                replace.Add("@ISODisCoeff", "No");
            else
                replace.Add("@ISODisCoeff", "Yes");
            if (!(orifice.ASMEDischargeCoefficient))
                replace.Add("@ASMEDisCoeff", "No");
            else
                replace.Add("@ASMEDisCoeff", "Yes");
            if (!(orifice.FixedDischargeCoefficient))
                replace.Add("@FixedDisCoeff", "No");
            else
                replace.Add("@FixedDisCoeff", "Yes");
            replace.Add("@FixedDischargeCoefficientVal", string.Format("{0}", orifice.FixedDischargeCoefficientVal));
            if (!orifice.CornerTappings)
                replace.Add("@CornerTappings", "No");
            else
                replace.Add("@CornerTappings", "Yes");
            if (!orifice.FlangeTappings)
                replace.Add("@FlangeTappings", "No");
            else
                replace.Add("@FlangeTappings", "Yes");
            if (!orifice.DAndD2Tappings)
                replace.Add("@tappings", "No");
            else
                replace.Add("@tappings", "Yes");
            // IDi is the only orifice value converted through UnitTool, here to a length in the
            // model unit system.
            double id = UnitTool.ToLen(orifice.IDi);
            replace.Add("@Id", string.Format("{0:0.000}", id));
            // Placeholders and binding to the Orifice object are applied before the section is
            // inserted after the anchor.
            ObjectHelper.WireDictObject<Section, Orifice>(sec1, replace, orifice);
            flowDoc.Blocks.InsertAfter(currBlock, sec1);
            currBlock = sec1;
            return currBlock;
        }

        /// <summary>
        /// Fills the header table with location, P&amp;ID number and title, then adds the main
        /// logo. GenerateReport calls it before any section is inserted, while the header is still
        /// the first block.
        /// </summary>
        private void FillHeader()
        {
            // The header is taken as the first block of the template and must be a Table.
            Table hdr_tb = flowDoc.Blocks.FirstBlock as Table;

            // The outlet disk follows the inlet disk in this order.
            IReliefDevice device = null;
            // Picks the first non-null device in the same priority order FillEquips uses, starting
            // with the PRV. The header describes that device only.
            if (prv != null)
                device = prv;
            else if (inletRd != null)
                device = inletRd;
            else if (outletRd != null)
                device = outletRd;
            else if (cvl != null)
                device = cvl;
            else if (orifice != null)
                device = orifice;
            else if (pump != null)
                device = pump;
            else if (compressor != null)
                device = compressor;
            // Location and PidNo are read from the chosen device, so at least one device reference
            // must be non-null.
            Dictionary<string, string> replace = new Dictionary<string, string>()
            {
                { "@Location", device.Location },
                { "@PidNo", device.PidNo }
            };

            string title;
            // A device that is itself a Piping gets the "Open Vent: " prefix. Any other device
            // shows its name alone.
            if (device is Piping)
                title = "Open Vent: " + device.Name;
            else
                title = device.Name;
            // Spare devices get "[SPARE]" appended with no space, for example "V1" becomes
            // "V1[SPARE]".
            if (device.IsSpare)
                title = string.Format("{0}[SPARE]", title);
            replace.Add("@Name", title);
            ObjectHelper.WireDict<Table>(hdr_tb, replace);

            // The logo goes into the header cell named logoCell.
            ImageHelper.AddMainLogoToCell(XamlHelper.GetElementByName<TableCell>(hdr_tb, "logoCell"));
        }

        /// <summary>
        /// Expands one template row into a row per protected vessel of the chosen device, inside
        /// the trg_equip row group of sec_equip.
        /// </summary>
        private void FillEquips()
        {
            // The equipment section and its row group are found by name in the current document.
            Section equip_sec = XamlHelper.GetElementByName<Section>(flowDoc, "sec_equip");
            TableRowGroup trg = XamlHelper.GetElementByName<TableRowGroup>(equip_sec, "trg_equip");
            BaseReliefDevice brd = null;
            if (prv != null)
                brd = prv;
            else if (inletRd != null)
                brd = inletRd;
            else if (outletRd != null)
                brd = outletRd;
            else if (cvl != null)
                brd = cvl;
            else if (orifice != null)
                brd = orifice;
            else if (pump != null)
                brd = pump;
            else if (compressor != null)
                brd = compressor;
            // With no protected equipment, only the first (template) row is removed and the
            // section stays.
            if (brd.ProtectedEquip.Count == 0)
            {
                trg.Rows.RemoveAt(0);
                return;
            }

            // The first row is serialized to XAML before the rows are cleared, so it can be reused
            // as text for every vessel.
            string rowXaml = XamlWriter.Save(trg.Rows[0]);
            trg.Rows.Clear();
            // Each entry of ProtectedEquip is cast to Vessel by the foreach.
            foreach (Vessel eq in brd.ProtectedEquip)
            {
                var link = new Dictionary<string, string>() 
                { 
                    { "@Name", eq.Name }, 
                    { "@Desc", eq.Desc }, 
                    { "@PidNo", eq.PidNo } 
                };
                // Substitutes the vessel's name, description and P&ID number into the saved row
                // text, parses it back into a TableRow and appends it. The rows keep the order of
                // ProtectedEquip.
                TableRow newRow = XamlReader.Parse(StringHelper.WireDict(rowXaml, link, true)) as TableRow;
                trg.Rows.Add(newRow);
            }
        }
    }
}

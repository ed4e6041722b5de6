/*
 * Builds a printable summary of one relief device from a flow-document template. The summary has a
 * header of device fields, then one section per scenario pair. The controlling pair fills the
 * design section already in the template. Every other pair gets a freshly loaded non-design
 * section, appended in list order, with page breaks set as each is added. FillSection or
 * FillSectionWithoutScenario puts scenario values into a dictionary, and FillDict adds the
 * capacity-side values before the dictionary is wired into the section. GenerateReport runs this
 * filling and then returns the document's paginator.
 */
using calnoVio.ioUnit;
using calnoVio.Report.Model;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.Windows.Documents;

namespace calnoVio.Report.Reports.ReliefDevices
{
    class DeviceSummaryHelperIII
    {
        FlowDocument flowDoc;
        IProject project;
        IReliefDevice device;
        bool useRatedArea;

        public const string modelUnitSystem = "flow";
        public string theUnitSystem() { return modelUnitSystem; }
        /// <summary>
        /// Sorts the device's own scenario pair list in place, so the non-design sections come out
        /// in that order and the device keeps the new order afterwards.
        /// </summary>
        public DeviceSummaryHelperIII(IReliefDevice device, bool useRatedArea = false)
        {
            this.flowDoc = XamlHelper.Load("ReliefDevices.DeviceSummaryIII");

            this.project = ProjectHelper.Project;
            this.device = device;
            this.device.ScenarioPairList.Sort();
            this.useRatedArea = useRatedArea;
        }

        /// <summary>
        /// Summarises the relief device attached to a piping object. Its UseDeratedArea flag
        /// becomes useRatedArea, which FillDict reads when the device is a PRV.
        /// </summary>
        public DeviceSummaryHelperIII(Piping piping)
        {
            this.flowDoc = XamlHelper.Load("ReliefDevices.DeviceSummaryIII");

            this.project = ProjectHelper.Project;
            this.device = piping.ReliefDevice;
            this.device.ScenarioPairList.Sort();
            this.useRatedArea = piping.UseDeratedArea;
        }

        /// <summary>
        /// Fills the loaded template in place and then hands back its paginator.
        /// </summary>
        public DocumentPaginator GenerateReport(PageManager pm, IReliefDevice mainDevice, string pageTitle)
        {
            FillData(pm, mainDevice, pageTitle);

            return ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
        }

        private void FillData(PageManager pm, IReliefDevice mainDevice, string pageTitle)
        {
            // fill header section
            Table header = flowDoc.Blocks.FirstBlock as Table;

            // @Name is added after the label has been built below.
            Dictionary<string, string> headerDict = new Dictionary<string, string>()
            {
                { "@Location", device.Location },
                { "@PidNo", device.PidNo },
              
            };

            // Piping devices are labelled as open vents, and a spare gets "[SPARE]" appended after
            // that, e.g. "Open Vent: X[SPARE]".
            var name = "";
            if(device is Piping)
            {
                name = "Open Vent: "+device.Name;
            }else
            {
                name = device.Name;
            }
            if (device.IsSpare) name = string.Format("{0}[SPARE]", name);

            headerDict.Add("@Name", name);

            ObjectHelper.WireDict(header, headerDict);
            ImageHelper.AddMainLogoToCell(XamlHelper.GetElementByName<TableCell>(header, "logoCell"));

           
            // fill scenario sections
            int val = 0;
            // val counts the sections on the current page, and firstPage tracks whether the first
            // page is still open. The controlling section, when present, counts as one.
            bool firstPage = true;
            // The block right after the header table is the design section. It is removed when the
            // device has no controlling pair, so the document then goes straight to non-design
            // sections.
            Section newSection = header.NextBlock as Section;
            ScenarioPair controllingPair = device.ControllingPair;
            if (controllingPair == null)
                flowDoc.Blocks.Remove(newSection);
            else
            {
                Scenario worstSc = controllingPair.Sc;
                CapacityScenario worstCapSc = controllingPair.CapSc;

                FillSection(newSection, worstSc, worstCapSc, true);
                val++;
            }

            // Every pair except the controlling one gets its own section. A pair whose Sc is null
            // shows capacity data only.
            foreach (ScenarioPair pair in device.ScenarioPairList)
            {                
                if (pair != device.ControllingPair)
                {
                    Section newSection2 = XamlHelper.Load<Section>("ReliefDevices.DeviceSummaryIII_NonDesignSection");
                    Scenario sc = pair.Sc;
                    CapacityScenario capSc = pair.CapSc;

                    if (sc == null)
                        FillSectionWithoutScenario(newSection2, capSc);
                    else
                        FillSection(newSection2, sc, capSc, false);

                    flowDoc.Blocks.Add(newSection2);
                    val++;
                    // The first page holds two sections and later pages three. With a controlling
                    // pair and others A to E: A makes val 2, and B makes val 3 while firstPage is
                    // true, so B starts page two with val 1. C and D raise val to 3, and E reaches
                    // 4 and starts page three. Without a controlling pair, the third non-design
                    // section breaks instead, again leaving two on page one.
                    if (!firstPage && val == 4)
                    {
                        newSection2.BreakPageBefore = true;
                        val = 1;
                    }
                    if (firstPage && val == 3)
                    {
                        newSection2.BreakPageBefore = true;
                        firstPage = false;
                        val = 1;
                    }
                }
            }
        }

        /// <summary>
        /// sc is dereferenced here, so it must not be null. Required area and rate are both scaled
        /// by capSc.Ratio, e.g. an SI flow of 2.0 with Ratio 0.5 becomes 1.0 before conversion to
        /// the display unit.
        /// </summary>
        private void FillSection(Section section, Scenario sc, CapacityScenario capSc, bool isDesignBasis)
        {
            // The unscaled area is formatted only as a test: when that gives empty text the field
            // stays blank. Otherwise the text is replaced by the scaled area, converted to the
            // display area unit and formatted with ToRateString.
            String s1 = StringHelper.ToAreaString(sc.RequiredArea, -1);
            if (s1 != "")
                s1 = StringHelper.ToRateString(UnitTool.ToArea(sc.RequiredArea.SiVal * capSc.Ratio));

            Dictionary<string, string> sectionDict;
            // Any exception while scaling or converting the flow rate shows "N/A" for the rate,
            // while the scenario name and area still print.
            try
            {
                string s2 = StringHelper.ToRateString(UnitTool.ToMassPerTime(sc.RequiredFlowRate.SiVal * capSc.Ratio));
                sectionDict = new Dictionary<string, string>
                {
                    { "@BaseScenario", sc.Name },
                    { "@RequiredRate", s2 },
                    { "@RequiredArea", s1 }
                };
            }
            catch (Exception ex)
            {
                sectionDict = new Dictionary<string, string>
                {
                    { "@BaseScenario", sc.Name },
                    { "@RequiredRate", "N/A" },
                    { "@RequiredArea", s1 }
                };
                string msg = ex.Message;
            }

            // Latent heat is shown only for CalcIObj calculations, converted to the current
            // energy-per-mass unit. Other calculation objects get "NA" and no unit.
            if (sc.CalcObj is CalcIObj)
            {
                DivQuantity h = (sc.CalcObj as CalcIObj).HeatOfVap;
                h.Val = UnitTool.ToEnergyPerMass(h.SiVal);
                // "#,0.00" gives group separators and two decimals in the current culture, e.g.
                // 1234.5 prints as "1,234.50".
                sectionDict.Add("@LatentHeat", h.Val.ToString("#,0.00"));
                sectionDict.Add("@HeatUnit", h.UnitDisplay);
            }
            else
            {
                sectionDict.Add("@LatentHeat", "NA");
                sectionDict.Add("@HeatUnit", "");
            }
            sectionDict.Add("@ReactionForce", capSc.ReactionForce);

            // FillDict adds to this same dictionary, so no key added above may be added there too,
            // because Dictionary.Add throws on a duplicate key.
            FillDict(capSc, sectionDict);

            ObjectHelper.WireDict(section, sectionDict);
        }

        private void FillSectionWithoutScenario(Section section, CapacityScenario capSc)
        {
            Dictionary<string, string> sectionDict = new Dictionary<string, string>
            {
                { "@BaseScenario", capSc.Name },
                { "@RequiredRate", "" },
                { "@RequiredArea", "" }
            };
            sectionDict.Add("@LatentHeat", "NA");
            sectionDict.Add("@HeatUnit", "");

            FillDict(capSc, sectionDict);

            ObjectHelper.WireDict(section, sectionDict);
        }

        /// <summary>
        /// Adds capacity, area, relief conditions, overpressure, backpressure, fluid and exit data.
        /// Several groups sit in try blocks: when one throws, the keys it had not yet added stay
        /// missing while the rest of the method still runs.
        /// </summary>
        private void FillDict(CapacityScenario capSc, Dictionary<string, string> dict)
        {
            double capacity = capSc.CapObj.DeviceCapacity.SiVal;
            string capStr;
            // A NaN capacity prints as a blank cell.
            if (double.IsNaN(capacity))
                capStr = "";
            else
                capStr = StringHelper.ToRateString(UnitTool.ToMassPerTime(capacity));

            dict.Add("@Capacity", capStr);

            // required area is already adjusted before.
            if (useRatedArea && device is PRV)
            {
                // The design area is used only for a PRV when useRatedArea is set. Every other
                // device or flag value shows the device's flow area.
                double actualArea = UnitTool.ToArea((device as PRV).DesignArea.SiVal);
                dict.Add("@ActualArea", StringHelper.ToAreaString(actualArea));
            }
            else
            {
                double actualArea = UnitTool.ToArea(device.FlowArea.SiVal);
                dict.Add("@ActualArea", StringHelper.ToAreaString(actualArea));
            }

            double reliefP = UnitTool.ToP(capSc.CapObj.ReliefP.SiVal);
            dict.Add("@ReliefP", StringHelper.ToRateString(reliefP));

            double relifT = UnitTool.ToTemp(capSc.CapObj.ReliefT.SiVal);
            dict.Add("@ReliefT", relifT.ToString("#,0.00"));

            // isPipe is true only for a Piping device marked IsOpenPipe. Like a low-pressure PRV
            // vent, it replaces the backpressure fields with "NA" below.
            bool isPipe = false;
            if (device is Piping)
            {
                isPipe = (device as Piping).IsOpenPipe;
            }

            bool isLocalVent = false;
            bool lowPress = false;
            bool notApply = false;

            PRV prv = device as PRV;
            RD rd = device as RD;

            // A failure reading the exit temperature is logged and leaves @ExitTemperature unset.
            try
            {
                dict.Add("@ExitTemperature", capSc.CapObj.ExitTemperature);
            }
            catch (Exception ex)
            {
                Helpers.Global.writeLog("Exit Temperature error", false, ex);
            }

            // Overpressure is the relief pressure's excess over a reference pressure, as a
            // percentage of it in psig: burst pressure for a rupture disk, set pressure for a PRV.
            // For example, 110 against 100 psig gives (110 - 100) * 100 / 100 = 10.00. The
            // division is done in double, so a reference of 0 psig gives an infinite or NaN value
            // rather than an exception. Devices that are neither get "NA", and notApply blanks
            // both units.
            if (prv == null)
            {
                if (rd != null)
                {
                    dict.Add("@OutletT", capSc.CapObj.OutletT);
                    double relief = UnitTool.ToPsig(capSc.CapObj.ReliefP);
                    double original = UnitTool.ToPsig(rd.BurstP);
                    double overPP = ((relief - original) * 100) / original;
                    dict.Add("@OverP", overPP.ToString("#,0.00"));
                }
                else
                {
                    dict.Add("@OutletT", "NA");
                    dict.Add("@OverP", "NA");
                    notApply = true;
                }
            }
            else
            {
                // A SystemException while reading OutletT puts "ERROR " in the cell, and
                // overpressure is still computed.
                try
                {
                    dict.Add("@OutletT", capSc.CapObj.OutletT);
                }
                catch (SystemException e)
                {
                    dict.Add("@OutletT", "ERROR ");
                    string msg = e.Message;
                }
                Quantity realiefP = capSc.CapObj.ReliefP;
                double realief = UnitTool.ToPsig(capSc.CapObj.ReliefP);
                double setP = UnitTool.ToPsig(prv.SetPressure);
                double overPP = ((realief - setP) * 100) / setP;
                dict.Add("@OverP", overPP.ToString("#,0.00"));

                lowPress = prv.IsLowPressureVent;
            }

            if (notApply)
            {
                dict.Add("@OverPUnit", "");
                dict.Add("@OutletTUnit", "");
            }
            else
            {
                dict.Add("@OverPUnit", "%");
                dict.Add("@OutletTUnit", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
            }

            // Low-pressure vents and open pipes get "NA" for inlet loss and backpressure and no
            // unit. Other devices get values from NumberHelper, labelled with the current pressure
            // unit.
            if (lowPress || isLocalVent || isPipe)
            {

                //--------------  Fill in backpressure correction factors

                dict.Add("@InletPLoss", "NA");
                dict.Add("@Backpressure", "NA");
                dict.Add("@BackpressureValue", "NA");
                dict.Add("@BackpressureUnit", "");
            }
            else
            {
                dict.Add("@InletPLoss", NumberHelper.GetInletPStr(capSc));
                string backPcontribution = NumberHelper.GetBackP(capSc, true);
                dict.Add("@BackpressureValue", backPcontribution);
                dict.Add("@Backpressure", NumberHelper.GetBackPStr(capSc, false));
                string backPDisplayUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES);
                dict.Add("@BackpressureUnit", backPDisplayUnit);
            }
            dict.Add("@Fluid", capSc.Mixture);
            // If reading the capacity stream throws, the error is logged and the fluid keys not
            // yet added stay missing.
            try
            {
                dict.Add("@FluidPhase", capSc.CapStream.State);
                // A NaN vapour mass percent prints blank.
                if (double.IsNaN(capSc.CapStream.MassPercentVap))
                    dict.Add("@MassVapor", "");
                else
                    dict.Add("@MassVapor", capSc.CapStream.MassPercentVap.ToString("#,0.00"));
                dict.Add("@VaporMw", capSc.CapStream.MwOrGravity);
                dict.Add("@Viscosity", capSc.CapStream.Viscosity);
                dict.Add("@CompFactor", StringHelper.ToStr(capSc.CapStream.CompressFactor, "Z,v = {0:0.000}"));
                dict.Add("@ExpanCoeff", capSc.CapStream.ExpansionCoeff);
                dict.Add("@HeatRatio", capSc.CapStream.HeatRatio);
            }
            catch (Exception e)
            {
                Helpers.Global.writeLog("Stream Not Created", true, e);
            }
            // Kb is shown only for CapacityObjBase objects. Exit Mach is shown to two decimals for
            // two-phase or vapour capacity objects, and as "NA" otherwise.
            if (capSc.CapObj is CapacityObjBase)
            {
                CapacityObjBase capb = capSc.CapObj as CapacityObjBase;
                dict.Add("@Kb", capb.Kb);
                if (capSc.CapObj is Capacity2pObj)
                {
                    Capacity2pObj cap2p = capSc.CapObj as Capacity2pObj;
                    dict.Add("@ExitMach", cap2p.ExitMach.ToString("0.00"));
                }
                else if (capSc.CapObj is CapacityVapObj)
                {
                    CapacityVapObj capVap = capSc.CapObj as CapacityVapObj;
                    dict.Add("@ExitMach", capVap.ExitMach.ToString("0.00"));
                }
                else
                {
                    dict.Add("@ExitMach", "NA");
                }
            }
            else
            {
                dict.Add("@Kb", "NA");
                dict.Add("@ExitMach", "NA");
            }
        }
    }
}

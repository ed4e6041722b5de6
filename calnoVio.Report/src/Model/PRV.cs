/*
 * Models one pressure relief valve for reporting. Most properties are tagged with Sc attributes,
 * each pairing the property with a store key and, for quantities, a unit type. Derived values are
 * built from them: AfterRead sets the vent flag after loading, and lazy getters cache valve type,
 * API area, multi-valve status, Kd display strings and the material, accessory and pilot helper
 * objects. Other getters read the store on every access, keyed by the device Name. GetAssociatedRD
 * follows the controlling scenario pair to a rupture disk. GetOtherDevices and MultiPrv scan the
 * project systems for other devices listed with this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model

{
    /// <summary>
    /// This class represents a Pressure Relief Valve.
    /// </summary>
    public class PRV : BaseReliefDevice, IReliefDevice
    {
        #region Constructor Region

        /// <summary>
        /// Name is kept by the base and used below to build per-device keys such as
        /// "{Name}.prv.i.isspare" and to construct the lazily created helper objects.
        /// </summary>
        public PRV(string name) : base(name, true)
        {

        }

        #endregion

        #region IDb Implementation

        /// <summary>
        /// Every PRV reports the same unit system, because theUnitSystem returns this constant
        /// unchanged.
        /// </summary>
        private const string modelUnitSystem = "flow";

        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        #endregion

        #region properties

        /// <summary>
        /// Unlike most properties here this flag carries no Sc attribute, so it gets its value only
        /// from code that assigns it directly.
        /// </summary>
        public bool LinkedToVessel { get; set; }  // the PRV is linked to Vessel
        #endregion

        #region Db Processing methods

        /// <summary>
        /// The fixed key segment "prv" matches the ".prv." part of the per-device keys used
        /// throughout this class.
        /// </summary>
        public override string Key
        {
            get
            {
                return "prv";
            }
        }
        /// <summary>
        /// Read from the store on every access, with no caching. For example, a device named V1
        /// looks up "V1.prv.i.isspare".
        /// </summary>
        public override bool IsSpare
        {
            get
            {
                return db.GetBool(string.Format("{0}.prv.i.isspare", Name), false);
            }
        }


        /// <summary>
        /// Looks up a public instance property by exact, case-sensitive name through reflection and
        /// returns its value boxed as object. An unknown name makes GetProperty return null, so the
        /// GetValue call then throws.
        /// </summary>
        public object GetPropValue(string propName)
        {
            return this.GetType().GetProperty(propName).GetValue(this, null);
        }
        #endregion IDb Processing methods


        #region Stamp Logic
        /// <summary>
        /// Runs after the property values have been loaded. It is the only place that sets
        /// IsLowPressureVent, which has a private setter, so the flag stays false until this method
        /// has run.
        /// </summary>
        public override void AfterRead()
        {
            HasAssociatedRd = StringHelper.NormalizeYesNo(HasAssociatedRd);

            // IsLowP takes precedence: when it is set, the Type string is not examined at all.
            if (IsLowP)
            {
                IsLowPressureVent = true;
            }
            else
            {
                // Type is trimmed and lower-cased before the comparison, so " Vacuum Vent "
                // matches "vacuum vent". A null Type becomes empty and gives false.
                string trimmedType = (Type ?? string.Empty).Trim().ToLower();
                IsLowPressureVent = trimmedType == "vacuum vent" || trimmedType == "t and p vent" ||
                                    trimmedType == "pressure vent";
            }
        }

        /// <summary>
        /// Walks ControllingPair, then CapSc, then Piping. The inlet rupture disk wins over the
        /// outlet one when both exist. Returns null if any link in the chain is missing or if
        /// neither disk is set.
        /// </summary>
        public RD GetAssociatedRD()
        {
            var scp = this.ControllingPair;
            if (scp != null && scp.CapSc != null)
            {
                var piping = scp.CapSc.Piping;
                if (piping != null)
                {
                    if (piping.InletRD != null)
                    {
                        return piping.InletRD;
                    }
                    if (piping.OutletRD != null)
                    {
                        return piping.OutletRD;
                    }
                }
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Returns null rather than an empty list in two cases: when no system lists this device,
        /// and when it is the only primary device of its system. Callers must null-check.
        /// </summary>
        public List<IReliefDevice> GetOtherDevices()
        {
            List<IReliefDevice> otherdevices = null;
            foreach (var sys in ProjectHelper.Project.SystemList)
            {
                // Only the first system whose PrimaryDeviceList contains this device is
                // considered; the break stops the scan there, whether or not other devices were
                // found.
                if (sys.PrimaryDeviceList.Contains(this))
                {
                    if (sys.PrimaryDeviceList.Count > 1)
                    {
                        // The copy keeps the system's own list unchanged. Remove then drops only
                        // the first entry equal to this device.
                        otherdevices = new List<IReliefDevice>(sys.PrimaryDeviceList);
                        otherdevices.Remove(this);
                    }
                    break;
                }
            }
            return otherdevices;
        }


        // calc items
        private Quantity valveBodyWeight;
        /// <summary>
        /// Store key "dyn.mPRV" with a mass unit type. The other attributed quantity properties
        /// below follow the same pattern.
        /// </summary>
        [ScQuantity("dyn.mPRV", UnitType = UnitConverter.MASS)]
        public Quantity ValveBodyWeight { get { return valveBodyWeight; } set { valveBodyWeight = value; } }


        private Quantity orficeArea;
        /// <summary>
        /// The property and field keep the spelling "Orfice". Its key "flowa" is distinct from
        /// "flowadesign", which DesignArea uses.
        /// </summary>
        [ScQuantity("flowa", UnitType = UnitConverter.AREA)]
        public Quantity OrficeArea { get { return orficeArea; } set { orficeArea = value; } }

        // api calc items for display in description on force balance view
        [ScAttribute("dyn.psi", false, true)]
        public double DischargeCoefficient { get; set; }


        /// <summary>
        /// Liquid counterpart key ("dyn.liq.psi") of DischargeCoefficient's "dyn.psi".
        /// </summary>
        [ScAttribute("dyn.liq.psi", false, true)]
        public double DischargeCoefficientFactor { get; set; }
        private string sheetNumber;
        [ScAttribute("spec.sheetno", false, true)]
        public string SheetNumber { get { return sheetNumber; } set { sheetNumber = value; } }
        /// <summary>
        /// Shares the key "spec.po" with PoNumber, so both properties refer to the same stored
        /// value.
        /// </summary>
        [ScAttribute("spec.po", false, true)]
        public string RequisitionNumber { get; set; }

        /// <summary>
        /// The date is written with a day/abbreviated-month/four-digit-year pattern.
        /// </summary>
        [ScDate("spec.date.1", Format = "dd/MMM/yyyy")]
        public DateTime RevisedDate { get; set; }
        [ScQuantity("lmax", UnitType = UnitConverter.LENGTH)]
        public Quantity MaxLift { get; set; }


        [ScQuantity("dyn.mD", UnitType = UnitConverter.MASS)]
        public Quantity MassInMotion { get; set; }



        /// <summary>
        /// Spring constant as a force-per-length pair of unit types, held in a DivQuantity.
        /// </summary>
        [ScDivQuantity("dyn.Ks", UnitType1 = UnitConverter.FORCE, UnitType2 = UnitConverter.LENGTH)]
        public DivQuantity SpringConstant { get; set; }
        [ScAttribute("dyn.liq.theta", false, true)]
        public double ExitAngle { get; set; }
        [ScAttribute("dyn.liq.alpha", false, true)]
        public double ExitAngleParameter { get; set; }
        [ScAttribute("dyn.liq.eta", false, true)]
        public double ForceConversionEfficiency { get; set; }
        [ScAttribute("dyn.zeta", false, true)]
        public double CriticalDampeningFactor { get; set; }
        [ScAttribute("dyn.beta", false, true)]
        public double CoefficientOfRestitution { get; set; }


        [ScQuantity("dyn.topen", UnitType = UnitConverter.TIME)]
        public Quantity OpeningTime { get; set; }
        [ScQuantity("dyn.tclose", UnitType = UnitConverter.TIME)]
        public Quantity ClosingTime { get; set; }

        private double restrictedLiftAmount;
        /// <summary>
        /// Plain value read from "lrest", with no unit type attached. It is separate from the
        /// RestrictedLift flag keyed "islift".
        /// </summary>
        [ScVal("lrest")]
        public double RestrictedLiftAmount { get { return restrictedLiftAmount; } set { restrictedLiftAmount = value; } }

        /// <summary>
        /// Three independent import flags, one each for vessel, jacket and heat-exchanger tube.
        /// Nothing here keeps them mutually exclusive.
        /// </summary>
        [ScAttribute(@"spec.imptves", false, true)]
        public bool ImportFromVessel { get; set; }
        [ScAttribute("spec.imptjckt", false, true)]
        public bool ImportFromJacket { get; set; }
        [ScAttribute(@"spec.impthxtube", false, true)]
        public bool ImportFromTube { get; set; }

        /// <summary>
        /// Assigned only in AfterRead.
        /// </summary>
        public bool IsLowPressureVent { get; private set; }

        /// <summary>
        /// Case-insensitive substring test, so "Pilot Operated" and "PILOT" both give true. A null
        /// DesignType gives false.
        /// </summary>
        public bool IsPilotOperated => DesignType != null && DesignType.ToLower().Contains("pilot");

        [ScAttribute]
        public bool IsLowP { get; set; }

        /// <summary>
        /// A null value means "not yet computed". LoadKdStrings fills all three fields together, so
        /// whichever Kd string getter runs first loads all of them.
        /// </summary>
        string _kdLiq = null;
        string _kdGas = null;
        string _kd2p = null;
        /// <summary>
        /// Decides which discharge-coefficient strings to show from the phases present across all
        /// scenario pairs. Pairs without a CapSc or CapObj are skipped.
        /// </summary>
        void LoadKdStrings()
        {
            bool hasLiquidPresent = false, hasVapPresent = false;

            foreach (var pair in ScenarioPairList)
            {
                var capObj = pair.CapSc?.CapObj;
                if (!hasVapPresent && capObj != null && capObj.HasVap)
                    hasVapPresent = true;
                if (!hasLiquidPresent && capObj != null && capObj.HasLiq)
                    hasLiquidPresent = true;
            }

            // When no phase was found, including when ScenarioPairList is empty, both liquid and
            // gas Kd are shown and the two-phase Kd is blank.
            if (!hasLiquidPresent && !hasVapPresent)
            {
                _kdLiq = KdLiq.ToString("0.000");
                _kdGas = KdGas.ToString("0.000");
                _kd2p = @"";
            }
            else
            {
                // Otherwise only the Kd of each phase that is present is shown, and the two-phase
                // Kd only when both phases are present. Example: a single vapor-only pair with
                // KdGas 0.975 gives "0.975" for gas and blank for liquid and two-phase.
                _kdLiq = hasLiquidPresent ? KdLiq.ToString("0.000") : "";
                _kdGas = hasVapPresent ? KdGas.ToString("0.000") : "";
                _kd2p = hasLiquidPresent && hasVapPresent ? Kd2p.ToString("0.000") : "";
            }
        }
        /// <summary>
        /// Loads lazily and then keeps the result. Later changes to KdGas or to the scenario pairs
        /// are not reflected, because the cached string is no longer null.
        /// </summary>
        public string KdGasString
        {
            get
            {
                if (_kdGas == null)
                    LoadKdStrings();

                // A formatted zero means no coefficient was given, so it is shown blank. The blank
                // is stored back into the field, and later calls return it directly.
                if (_kdGas.CompareTo("0.000") == 0)
                    _kdGas = string.Empty;

                return _kdGas;
            }
        }
        public string KdLiqString
        {
            get
            {
                if (_kdLiq == null)
                    LoadKdStrings();
                // Same zero-to-blank rule as KdGasString.
                if (_kdLiq.CompareTo("0.000") == 0)
                    _kdLiq = string.Empty;

                return _kdLiq;
            }
        }
        public string Kd2pString
        {
            get
            {
                if (_kd2p == null)
                    LoadKdStrings();
                // Same zero-to-blank rule as KdGasString.
                if (_kd2p.CompareTo("0.000") == 0)
                    _kd2p = string.Empty;

                return _kd2p;
            }
        }
        [ScAttribute(@"spec.item", false, true)]
        public string ItemNo { get; set; }
        [ScAttribute("spec.vloc", false, true)]
        public override string Location { get; set; }

        private Quantity setP;
        /// <summary>
        /// Shares the key "Pset" with SetPressure, but each property keeps its own backing field.
        /// </summary>
        [ScQuantity("Pset", UnitType = UnitConverter.PRES)]
        public Quantity SetP
        {
            get
            {
                // Builds a new Quantity from the stored one and replaces its Val with setP.SiVal
                // passed through ToP. The backing field itself is not changed, and it must be
                // assigned before this getter is read.
                var q = new Quantity(this.setP);
                q.Val = setP.SiVal.ToP();
                return q;
            }
            set { this.setP = value; }
        }

        private double coefficientOfDischarge;
        /// <summary>
        /// Shares the key "UserCd" with KdGas.
        /// </summary>
        [ScVal("UserCd")]
        public double CoefficientOfDischarge { get { return coefficientOfDischarge; } set { coefficientOfDischarge = value; } }

        private Quantity setPressure;
        [ScQuantity("Pset", UnitType = UnitConverter.PRES)]
        public Quantity SetPressure { get { return setPressure; } set { setPressure = value; } }

        [ScAttribute("maxbd", false, true)]
        public double MaxBlowdown { get; set; }

        [ScAttribute("Model", false, true)]
        public string Model { get; set; }

        [ScAttribute("letter", false, true)]
        public string Letter { get; set; }

        [ScAttribute]
        public string Type { get; set; }

        private string npsi;
        [ScAttribute]
        public string Npsi { get { return npsi; } set { npsi = value; } }

        [ScAttribute]
        public string Npso { get; set; }
        [ScAttribute]
        public string Schdi { get; set; }
        [ScAttribute]
        public string Schdo { get; set; }

        [ScAttribute("cert8", false, true)]
        public bool IsASMEVIII { get; set; }

        [ScAttribute("spec.unit", false, true)]
        public string Unit { get; set; }

        [ScAttribute("spec.plant", false, true)]
        public string Plant { get; set; }

        [ScAttribute("spec.process", false, true)]
        public string ProcessDepartment { get; set; }

        [ScAttribute]
        public string Serial { get; set; }
        [ScAttribute("spec.proj", false, true)]
        public string ProjectNumber { get; set; }

        [ScAttribute("spec.po", false, true)]
        public string PoNumber { get; set; }
        [ScAttribute("spec.pid", false, true)]
        public string Pid { get; set; }

        [ScAttribute("spec.loc", false, true)]
        public string DeviceLocation { get; set; }
        [ScAttribute("spec.prvnum", false, true)]
        public string NumberRequired { get; set; }
        [ScAttribute("Service", false, true)]
        public string Service { get; set; }
        [ScAttribute("spec.service", false, true)]
        public string ServiceName { get; set; }
        [ScAttribute("spec.equip", false, true)]
        public string LineNo { get; set; }
        [ScAttribute(@"NozzleType", false, true)]
        public string NozzleType { get; set; }

        /// <summary>
        /// DesignType is the property keyed "Type". It is the one used by IsPilotOperated and
        /// BPCurveDesc, whereas the Type property above is the one AfterRead inspects.
        /// </summary>
        [ScAttribute(@"Type", false, true)]
        public string DesignType { get; set; }

        private string bonnetType;
        [ScAttribute(@"Bonnet", false, true)]
        public string BonnetType { get { return bonnetType; } set { bonnetType = value; } }

        /// <summary>
        /// Keyed "mat.bonnet", separate from BonnetType, which is keyed "Bonnet".
        /// </summary>
        [ScAttribute(@"mat.bonnet", false, true)]
        public string Bonnet_Type { get; set; }

        [ScAttribute(@"Seat", false, true)]
        public string SeatType { get; set; }
        private string trim;
        private string valveType;

        /// <summary>
        /// Derived from Service by exact, case-sensitive match; for example, "gas" yields an empty
        /// string. The result, including an empty one, is cached on first read, so later changes to
        /// Service are not seen.
        /// </summary>
        public string ValveType
        {
            get
            {
                if (valveType == null)
                {
                    if (this.Service == "Gas")
                    {
                        valveType = "SAFETY VALVE";
                    }
                    else if (this.Service == "Liquid")
                    {
                        valveType = "RELIEF VALVE";
                    }
                    else if (this.Service == "Twophase")
                    {
                        valveType = "SAFETY RELIEF VALVE";
                    }
                    else
                    {
                        valveType = "";
                    }
                }
                return valveType;
            }
        }
        /// <summary>
        /// Joins the inlet and outlet nominal sizes. For example, Npsi "2" and Npso "3" give "2 x
        /// 3"; if both are null the result is " x ".
        /// </summary>
        public string Size
        {
            get { return string.Format("{0} x {1}", Npsi, Npso); }
        }

        [ScAttribute]
        public string Trim { get { return trim; } set { trim = value; } }

        private Quantity designArea;
        /// <summary>
        /// Format "#,0.000" shows thousands separators and three decimals.
        /// </summary>
        [ScQuantity("flowadesign", UnitType = UnitConverter.AREA, Format = @"#,0.000")]
        public Quantity DesignArea { get; set; }

        /// <summary>
        /// Empty when ApiAreaQ is flagged NotValid. Otherwise Val is formatted like 1234.5 →
        /// "1,234.500".
        /// </summary>
        public string ApiArea
        {
            get
            {
                if (ApiAreaQ.NotValid)
                    return @"";
                return ApiAreaQ.Val.ToString(@"#,0.000");
            }
        }
        private Quantity apiAreaQ;
        /// <summary>
        /// Computed once and cached, so a later change to Letter is ignored. A blank Letter, or one
        /// not found in Letter_Area_Dict, gives a Quantity holding NaN.
        /// </summary>
        public Quantity ApiAreaQ
        {
            get
            {
                if (apiAreaQ == null)
                {
                    if (Letter == null || Letter.Trim().Length == 0)
                    {
                        apiAreaQ = new Quantity(0, double.NaN);
                    }
                    else
                    {
                        double area;
                        // The lookup uses Letter as stored; trimming applies only to the blank
                        // check above. The tabulated area is converted with
                        // ToSiAreaFromInchSquare.
                        if (Constants.Letter_Area_Dict.TryGetValue(Letter, out area))
                        {
                            apiAreaQ = new Quantity(0, area.ToSiAreaFromInchSquare());
                        }
                        else
                        {
                            apiAreaQ = new Quantity(0, double.NaN);
                        }
                    }
                }

                return apiAreaQ;
            }
        }
        [ScVal("actbd")]
        public double Blowdown { get; set; }

        [ScAttribute(@"spec.apcode", false, true)]
        public string Code { get; set; }
        [ScAttribute(@"spec.rdy", false, true)]
        public string HasAssociatedRd { get; set; }
        [ScAttribute(@"spec.stamp", false, true)]
        public string Stamp { get; set; }
        [ScAttribute(@"spec.api526", false, true)]
        public string API526 { get; set; }

        [ScAttribute(@"spec.api527", false, true)]
        public string API527 { get; set; }

        private string multiPrv;
        /// <summary>
        /// Computed on first read and cached.
        /// </summary>
        [ScFormat(NanMethod.Empty)]
        public string MultiPrv
        {
            get
            {
                if (multiPrv == null)
                {
                    bool found = false;

                    // Object-based projects read a stored description at "{Name}.prv.i.spec.mprv",
                    // using "" if none is given. Other projects derive "Yes" or "No" from the
                    // system membership.
                    if (ProjectHelper.Project is ObjectBasedProject)
                    {
                        multiPrv = db.GetDesc(@"{0}.prv.i.spec.mprv".F(Name), "");
                    }
                    else
                    {
                        // Same scan as GetOtherDevices: only the first system listing this device
                        // counts. "Yes" means that system has more than one primary device; a
                        // device in no system gives "No".
                        foreach (var sys in ProjectHelper.Project.SystemList)
                        {
                            if (sys.PrimaryDeviceList.Contains(this))
                            {
                                if (sys.PrimaryDeviceList.Count > 1)
                                {
                                    found = true;
                                }
                                break;
                            }
                        }
                        multiPrv = found ? "Yes" : "No";
                    }

                }

                return multiPrv;
            }
        }
        [ScAttribute("spec.disto", false, true)]
        public string DischargeTo { get; set; }

        /// <summary>
        /// Each helper object is created on first access with this device's Name and then reused.
        /// The material, pilot material and pilot accessory objects pass true as a second argument;
        /// the accessories and pilot info objects take only the name.
        /// </summary>
        PrvMaterial material;
        public PrvMaterial Material
        {
            get
            {
                if (material == null)
                {
                    material = new PrvMaterial(this.Name, true);
                }

                return material;
            }
        }

        PilotPrvMaterial pilotMaterial;
        public PilotPrvMaterial PilotMaterial
        {
            get
            {
                if (pilotMaterial == null)
                {
                    pilotMaterial = new PilotPrvMaterial(this.Name, true);
                }

                return pilotMaterial;
            }
        }

        PrvAccessories accessories;
        public PrvAccessories Accessories
        {
            get
            {
                if (accessories == null)
                {
                    accessories = new PrvAccessories(this.Name);

                }
                return accessories;
            }
        }

        private PilotPrvAccessory pilotAccessory;
        public PilotPrvAccessory PilotAccessory
        {
            get
            {
                if (pilotAccessory == null)
                {
                    pilotAccessory = new PilotPrvAccessory(this.Name, true);

                }
                return pilotAccessory;
            }
        }

        PrvPilotInfo pilotInfo;
        public PrvPilotInfo PilotInfo
        {
            get
            {
                if (pilotInfo == null)
                {
                    pilotInfo = new PrvPilotInfo(this.Name);
                }
                return pilotInfo;
            }
        }

        [ScAttribute("flowabasis", false, true)]
        public string FlowAreaBasis { get; set; }

        [ScAttribute("spec.pfluc", false, true)]
        public string Pressfluc { get; set; }

        /// <summary>
        /// Three Kd values for gas, two-phase and liquid, each shown with three decimals. They feed
        /// LoadKdStrings.
        /// </summary>
        [ScVal("UserCd", Format = @"0.000")]
        public double KdGas { get; set; }
        [ScVal("UserCd2P", Format = @"0.000")]
        public double Kd2p { get; set; }
        [ScVal("UserCdL", Format = @"0.000")]
        public double KdLiq { get; set; }

        [ScQuantity("spec.To1", UnitType = UnitConverter.TEMP)]
        public Quantity OutletT { get; set; }

        /// <summary>
        /// These ScUnit values carry a fixed psig unit rather than a unit type.
        /// </summary>
        [ScUnit("spec.sicbp1", Unit = UnitName.Psig)]
        public double ConstBackP { get; set; }

        [ScUnit("spec.bubp1", Unit = UnitName.Psig)]
        public double BuiltUpBackP { get; set; }

        /// <summary>
        /// HasNull is set here and on Hotp, unlike the other pressure quantities.
        /// </summary>
        [ScQuantity("spec.coldp", UnitType = UnitConverter.PRES, HasNull = true)]
        public Quantity ColdP { get; set; }

        [ScAttribute]
        public string Spring { get; set; }

        [ScUnit("spec.SpringP1", Unit = UnitName.Psig)]
        public double SpringRangeLow { get; set; }

        [ScUnit("spec.SpringP2", Unit = UnitName.Psig)]
        public double SpringRangeHigh { get; set; }

        /// <summary>
        /// The only quantity in this class flagged as an absolute pressure.
        /// </summary>
        [ScQuantity("spec.pbarom", UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public Quantity AmbientP { get; set; }

        [ScQuantity("spec.mawt", UnitType = UnitConverter.TEMP)]
        public Quantity MAWT { get; set; }

        [ScQuantity("spec.mawp", UnitType = UnitConverter.PRES)]
        public Quantity MAWP { get; set; }

        [ScQuantity("spec.hotp", UnitType = UnitConverter.PRES, HasNull = true)]
        public Quantity Hotp { get; set; }

        private string reviewerString;
        /// <summary>
        /// The property name differs from its backing field's name; both hold the value keyed
        /// "spec.ff.ck.1".
        /// </summary>
        [ScAttribute("spec.ff.ck.1", false, true)]
        public string SupervisorString { get { return reviewerString; } set { reviewerString = value; } }
        [ScAttribute(@"islift", false, true)]
        public bool RestrictedLift { get; set; }

        /// <summary>
        /// The list is fetched from the store on every access; the field only holds the most recent
        /// result.
        /// </summary>
        List<double> fracOpen;
        public List<double> FracOpen
        {
            get
            {
                fracOpen = db.GetList(@"{0}.prv.i.UserKb".F(Name));
                return fracOpen;
            }
        }
        private bool testGag;
        [ScAttribute(@"spec.gag", false, true)]
        public bool Gag { get { return testGag; } set { testGag = value; } }
        private string cap;
        [ScAttribute(@"spec.cap", false, true)]
        public string Cap { get { return cap; } set { cap = value; } }
        List<double> percentBackP;
        public List<double> PercentBackP
        {
            get
            {
                // Same per-access re-read as FracOpen, from "{Name}.prv.i.UserKbBp".
                percentBackP = db.GetList(@"{0}.prv.i.UserKbBp".F(Name));
                return percentBackP;
            }
        }
        string backPressureCurveDesc;
        public string BackPressureCurveDesc
        {
            get
            {
                // The key has no device name, so every PRV reads the same entry. If that entry is
                // null or empty, a fixed caption is used instead.
                backPressureCurveDesc = db.GetDesc(@"sdofprvgas.o.LiftRatio".F(), "");
                if (string.IsNullOrEmpty(backPressureCurveDesc))
                {
                    backPressureCurveDesc = "Back Pressure For Liquid Bellows";
                }
                return backPressureCurveDesc;
            }
        }
        List<double> gasKbAct;
        public List<double> GasKbAct
        {
            get
            {
                gasKbAct = db.GetList(@"{0}.prv.i.dyn.gas.kw".F(Name));
                return gasKbAct;
            }
        }
        List<double> liqKwAct;
        public List<double> LiqKwAct
        {
            get
            {
                liqKwAct = db.GetList(@"{0}.prv.i.dyn.liq.kw".F(Name));
                return liqKwAct;
            }
        }
        /// <summary>
        /// Like most of the sdof lists below, this key has no device name, so every PRV returns the
        /// same shared data. LiqSdofKb is the exception.
        /// </summary>
        List<double> gasSdofLiftRatio;
        public List<double> GasSdofLiftRatio
        {
            get
            {
                gasSdofLiftRatio = db.GetList(@"sdofprvgas.o.LiftRatio".F());
                return gasSdofLiftRatio;
            }
        }
        List<double> liqSdofLiftRatio;
        public List<double> LiqSdofLiftRatio
        {
            get
            {
                liqSdofLiftRatio = db.GetList(@"sdofprvliq.o.LiftRatio".F());
                return liqSdofLiftRatio;
            }
        }
        /// <summary>
        /// Holds null until the setter runs.
        /// </summary>
        string bPCurveDesc;
        public string BPCurveDesc
        {
            get { return bPCurveDesc; }
            // The setter ignores the assigned value and composes the text from Manufacturer, Trim
            // and DesignType at the time of the call. For example, Manufacturer "M1", Trim
            // "Bellows" and DesignType "Conventional" give "M1 Back Pressure for Bellows
            // Conventional".
            set { bPCurveDesc = "{0} Back Pressure for {1} {2}".F(Manufacturer, Trim, DesignType); }

        }
        string bPCurveGraphDesc;
        public string BPCurveGraphDesc { get { return bPCurveGraphDesc; } set { bPCurveGraphDesc = value; } }
        string getActVsCalcKWDesc;
        /// <summary>
        /// As with BPCurveDesc, assigning any value stores this fixed caption; the getter returns
        /// null until the setter has run. The two model-implied captions below behave the same way.
        /// </summary>
        public string GetActVsKWDesc { get { return getActVsCalcKWDesc; } set { getActVsCalcKWDesc = "Actual KW vs. Calculated KW"; } }
        string getActVsCalcKWGraphDesc;
        public string GetActVsKWGraphDesc { get { return getActVsCalcKWGraphDesc; } set { getActVsCalcKWGraphDesc = value; } }
        string getModelImpliedBackpressureDesc;
        public string GetModelImpliedBackpressureDesc { get { return getModelImpliedBackpressureDesc; } set { getModelImpliedBackpressureDesc = "Model Implied Backpressure Correction"; } }
        string getModelImpliedBackpressureGraphDesc;
        public string GetModelImpliedBackpressureGraphDesc { get { return getModelImpliedBackpressureGraphDesc; } set { getModelImpliedBackpressureGraphDesc = value; } }
        string getModelImpliedBlowdownDesc;
        public string GetModelImpliedBlowdownDesc { get { return getModelImpliedBlowdownDesc; } set { getModelImpliedBlowdownDesc = "Model Implied Blowdown"; } }
        string getModelImpliedBlowdownGraphDesc;
        public string GetModelImpliedBlowdownGraphDesc { get { return getModelImpliedBlowdownGraphDesc; } set { getModelImpliedBlowdownGraphDesc = value; } }
        List<double> liqSdofBlowDown;
        public List<double> LiqSdofBlowDown
        {
            get
            {
                liqSdofBlowDown = db.GetList(@"sdofprvliq.o.BlowDown".F());
                return liqSdofBlowDown;
            }
        }
        List<double> gasSdofBlowdown;
        public List<double> GasSdofBlowdown
        {
            get
            {
                gasSdofBlowdown = db.GetList(@"sdofprvgas.o.Blowdown".F());
                return gasSdofBlowdown;
            }
        }
        List<double> liqSdofKb;
        public List<double> LiqSdofKb
        {
            get
            {
                // Unlike its gas counterpart and the other sdof lists, this key is prefixed with
                // the device name.
                liqSdofKb = db.GetList(@"{0}.sdofprvliq.o.Kb".F(Name));
                return liqSdofKb;
            }
        }
        List<double> gasSdofKb;
        public List<double> GasSdofKb
        {
            get
            {
                gasSdofKb = db.GetList(@"sdofprvgas.o.Kb".F());
                return gasSdofKb;
            }
        }
        List<double> liqSdofTime;
        public List<double> LiqSdofTime
        {
            get
            {
                liqSdofTime = db.GetList(@"sdofprvliq.o.Time".F());
                return liqSdofTime;
            }
        }
        List<double> gasSdofTime;
        public List<double> GasSdofTime
        {
            get
            {
                gasSdofTime = db.GetList(@"sdofprvgas.o.Time".F());
                return gasSdofTime;
            }
        }
        /// <summary>
        /// Maps the RestrictedLift flag to "Yes" or "No" for display.
        /// </summary>
        public string HasRestrictedLift
        {
            get
            {
                var hasRestrictedLift = "No";

                if (this.RestrictedLift)
                {
                    hasRestrictedLift = "Yes";
                }

                return hasRestrictedLift;
            }
        }

        /// <summary>
        /// Backing fields for the Iogp properties below. Each setter returns early when the new
        /// value equals the stored one and otherwise stores it; nothing else happens on change.
        /// </summary>
        private string iogp_sizing_case;
        private string iogp_conformity;
        private string iogp_environmental_corrosivity;
        private string iogp_corrosive_compounds;
        private string iogp_coating_system;
        private string iogp_uv_stamp;
        private string iogp_regulations;
        private Quantity iogp_max_sound_pressure;
        private Quantity iogp_max_design_temperature;
        private Quantity iogp_min_operating_pressure;
        private DivQuantity iogp_max_rated_capacity;
        private DivQuantity iogp_liquid_max_rated_capacity;
        private DivQuantity iogp_vapor_max_rated_capacity;
        private DivQuantity iogp_2p_max_rated_capacity;
        private DivQuantity iogp_2p_massflux;
        private Quantity iogp_pilot_size;

        /// <summary>
        /// The only Iogp attribute that sets IsOutput to false.
        /// </summary>
        [ScAttribute("spec.iogp.sizing_case", false, true, IsOutput = false)]
        public string Iogp_sizing_case
        {
            get { return iogp_sizing_case; }
            set
            {
                if (value == iogp_sizing_case)
                    return;
                iogp_sizing_case = value;
            }
        }

        [ScAttribute("spec.iogp.conformity", false, true)]
        public string Iogp_conformity
        {
            get { return iogp_conformity; }
            set
            {
                if (value == iogp_conformity)
                    return;
                iogp_conformity = value;
            }
        }

        [ScAttribute("spec.iogp.environmental_corrosivity", false, true)]
        public string Iogp_environmental_corrosivity
        {
            get { return iogp_environmental_corrosivity; }
            set
            {
                if (value == iogp_environmental_corrosivity)
                    return;
                iogp_environmental_corrosivity = value;
            }
        }

        [ScAttribute("spec.iogp.corrosive_compounds", false, true)]
        public string Iogp_corrosive_compounds
        {
            get { return iogp_corrosive_compounds; }
            set
            {
                if (value == iogp_corrosive_compounds)
                    return;
                iogp_corrosive_compounds = value;
            }
        }

        [ScAttribute("spec.iogp.coating_system", false, true)]
        public string Iogp_coating_system
        {
            get { return iogp_coating_system; }
            set
            {
                if (value == iogp_coating_system)
                    return;
                iogp_coating_system = value;
            }
        }

        [ScAttribute("spec.iogp.uv_stamp", false, true)]
        public string Iogp_uv_stamp
        {
            get { return iogp_uv_stamp; }
            set
            {
                if (value == iogp_uv_stamp)
                    return;
                iogp_uv_stamp = value;
            }
        }

        [ScAttribute("spec.iogp.regulations", false, true)]
        public string Iogp_regulations
        {
            get { return iogp_regulations; }
            set
            {
                if (value == iogp_regulations)
                    return;
                iogp_regulations = value;
            }
        }

        /// <summary>
        /// This and several other Iogp quantities use an empty key with false as the second
        /// attribute argument.
        /// </summary>
        [ScQuantity("", false, UnitType = UnitConverter.PRES)]
        public Quantity Iogp_max_sound_pressure
        {
            get { return iogp_max_sound_pressure; }
            set
            {
                if (value == iogp_max_sound_pressure)
                    return;
                iogp_max_sound_pressure = value;
            }
        }

        [ScQuantity("", false, UnitType = UnitConverter.TEMP)]
        public Quantity Iogp_max_design_temperature
        {
            get { return iogp_max_design_temperature; }
            set
            {
                if (value == iogp_max_design_temperature)
                    return;
                iogp_max_design_temperature = value;
            }
        }

        /// <summary>
        /// Carries no Sc attribute, unlike its neighbours.
        /// </summary>
        public Quantity Iogp_min_operating_pressure
        {
            get { return iogp_min_operating_pressure; }
            set
            {
                if (value == iogp_min_operating_pressure)
                    return;
                iogp_min_operating_pressure = value;
            }
        }

        /// <summary>
        /// Rated capacities are mass-per-time pairs of unit types, with separate liquid, vapor and
        /// two-phase values.
        /// </summary>
        [ScDivQuantity("", false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity Iogp_max_rated_capacity
        {
            get { return iogp_max_rated_capacity; }
            set
            {
                if (value == iogp_max_rated_capacity)
                    return;
                iogp_max_rated_capacity = value;
            }
        }

        [ScDivQuantity("", false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity Iogp_liquid_max_rated_capacity
        {
            get { return iogp_liquid_max_rated_capacity; }
            set
            {
                if (value == iogp_liquid_max_rated_capacity)
                    return;
                iogp_liquid_max_rated_capacity = value;
            }
        }

        [ScDivQuantity("", false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity Iogp_vapor_max_rated_capacity
        {
            get { return iogp_vapor_max_rated_capacity; }
            set
            {
                if (value == iogp_vapor_max_rated_capacity)
                    return;
                iogp_vapor_max_rated_capacity = value;
            }
        }

        [ScDivQuantity("", false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity Iogp_2p_max_rated_capacity
        {
            get { return iogp_2p_max_rated_capacity; }
            set
            {
                if (value == iogp_2p_max_rated_capacity)
                    return;
                iogp_2p_max_rated_capacity = value;
            }
        }

        [ScDivQuantity("", false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity Iogp_2p_massflux
        {
            get { return iogp_2p_massflux; }
            set
            {
                if (value == iogp_2p_massflux)
                    return;
                iogp_2p_massflux = value;
            }
        }

        [ScQuantity("spec.iogp.pilot_size", false, UnitType = UnitConverter.LENGTH)]
        public Quantity Iogp_pilot_size
        {
            get { return iogp_pilot_size; }
            set
            {
                if (value == iogp_pilot_size)
                    return;
                iogp_pilot_size = value;
            }
        }

        /// <summary>
        /// Explicit interface member that forwards to the Name this class inherits from its base.
        /// </summary>
        string IReliefDevice.Name => Name;
    }
}

/*
 * Collects the inputs and results of a vapor relief-sizing calculation and writes them into report
 * sections. The attribute-tagged properties are bound to result keys and filled by the base
 * class's Read(), which the constructor calls. AfterRead turns the wetted areas into display
 * strings. WireSection then fills the "@Name" placeholders of a section with formatted values. The
 * ICapacityObj members choose section titles from scenario flags, give a lazily computed relief
 * pressure, and report the calculation as vapor-only.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.Report.Reports;
using calnoVio.Report.Tools;
using calnoVio.ioUnit;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
    public class CalcIObj : CalcObject, ICapacityObj
    {
        private DivQuantity reliefRate;
        private double volFlowRate;
        private Quantity requiredArea;
        private Quantity heatingRate;
        private Quantity setP;
        private Quantity backP;
        private Quantity overP;
        private Quantity tMax;
        private Quantity density;
        private Quantity heatOfVap;
        private Quantity cFVapDensity;
        private Quantity cFLiqDensity;
        /// <summary>
        /// Unit-system name returned by theUnitSystem().
        /// </summary>
        private const string modelUnitSystem = "flow";
        /// <summary>
        /// Read only by AfterRead, which falls back to the vessel's total surface area when no
        /// wetted area is valid.
        /// </summary>
        private readonly Vessel vessel;
        private DivQuantity deviceCapacity;
        private Quantity reliefP;
        private Quantity reliefT;

        /// <summary>
        ///     constructor
        /// </summary>
        public CalcIObj(string name, Vessel vessel) : base(name, false)
        {
            this.vessel = vessel;
            Read();
        }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key => "scenario.qszfirev";

        public override string GetDocName()
        {
            return "CalcISection";
        }

        public override void WireSection(Section section)
        {
            TableRowGroup trg = XamlHelper.GetElementByName<TableRowGroup>(section, "trg_inputs");
            // A nonzero Option removes the first two input rows. RemoveRange throws if the group
            // holds fewer than two rows.
            if (Option != 0)
            {
                trg.Rows.RemoveRange(0, 2);
            }
            // The dictionary keys match "@Name" placeholders in the section, and WireDict writes
            // the values into them.
            Dictionary<string, string> dict = FillDict();
            ObjectHelper.WireDict(section, dict);
        }

        private Dictionary<string, string> FillDict()
        {
            // "#,0.####" adds thousands separators and keeps up to four decimals, so 12345.678912
            // becomes "12,345.6789". Pressures, temperatures, densities and rates are converted
            // from SiVal through UnitTool. HeatingRate and HeatOfVap print Val, and the
            // HeatingRate getter has already converted that value. A null Quantity among these
            // throws.
            Dictionary<string, string> dict = new Dictionary<string, string>
            {
                {"@WettedAreaStr", WettedAreaStr},
                {"@WettedArea2Str", WettedArea2Str},
                {"@HeatingRate", $"{HeatingRate.Val:#,0.####}"},
                {"@SetP", $"{UnitTool.ToP(SetP.SiVal):#,0.####}"},
                {"@BackP", $"{UnitTool.ToP(BackP.SiVal):#,0.####}"},
                {"@OverP", $"{OverP:#,0.####}"},
                {"@Coeff", $"{Coeff:#,0.####}"},
                {"@TMax", $"{UnitTool.ToTemp(TMax.SiVal):#,0.####}"},
                {"@ZFactor", $"{ZFactor:#,0.####}"},
                {"@Density", $"{UnitTool.ToDensityMass(Density.SiVal):#,0.####}"},
                {"@HeatOfVap", $"{HeatOfVap.Val:#,0.####}"},
                {"@AvgMW", $"{AvgMW:#,0.####}"},
                {"@CorrectionFactor", $"{CorrectionFactor:#,0.####}"},
                {"@CFVapDensity", $"{UnitTool.ToDensityMass(CFVapDensity.SiVal):#,0.####}"},
                {"@CFLiqDensity", $"{UnitTool.ToDensityMass(CFLiqDensity.SiVal):#,0.####}"},
                {"@BackPCF", $"{BackPCF:#,0.####}"},
                {"@FlowCritical", FlowCritical},
                {"@ReliefRate", $"{UnitTool.ToMassPerTime(ReliefRate.SiVal):#,0.####}"},
                {"@VolFlowRate", $"{VolFlowRate:#,0.####}"},
                {"@RequiredArea", $"{UnitTool.ToArea(RequiredArea.SiVal):#,0.####}"}
            };
            return dict;
        }

        public override void AfterRead()
        {
            Quantity quantity;
            double val;
            // With no valid WettedArea, the vessel's total surface area is shown and the second
            // area string is left empty.
            if (WettedArea.NotValid)
            {
                quantity = new Quantity(vessel.TotalSurfaceArea);
                // Val is replaced by the area converted from SI for display, then printed with two
                // decimals, for example 1234.5 becomes "1,234.50".
                quantity.Val = UnitTool.ToArea(quantity.SiVal);
                val = quantity.Val;
                WettedAreaStr = val.ToString("#,0.00");
                WettedArea2Str = "";
            }
            else
            {
                quantity = new Quantity(WettedArea);
                quantity.Val = UnitTool.ToArea(quantity.SiVal);
                val = quantity.Val;
                WettedAreaStr = val.ToString("#,0.00");
                // WettedArea2 is formatted whenever WettedArea is valid, and its own validity is
                // not checked.
                var quantity2 = new Quantity(WettedArea2);
                quantity2.Val = UnitTool.ToArea(quantity2.SiVal);
                val = quantity2.Val;
                WettedArea2Str = val.ToString("#,0.00");
            }
        }

        /// <summary>
        /// Nonzero values make WireSection drop the first two rows of the input table.
        /// </summary>
        [ScAttribute("iopt", false, true)]
        public int Option { get; set; }

        [ScQuantity("Awv", false, UnitType = UnitConverter.AREA)]
        public Quantity WettedArea { get; set; }

        [ScQuantity("Awu", false, UnitType = UnitConverter.AREA)]
        public Quantity WettedArea2 { get; set; }

        public string WettedAreaStr { get; private set; }
        public string WettedArea2Str { get; private set; }

        [ScQuantity("Q", false, UnitType = UnitConverter.POWER, Format = "#,0.00")]
        public Quantity HeatingRate
        {
            // Each get builds a new Quantity whose Val holds the power converted from SI. The
            // stored field is unchanged, and a null field throws here.
            get => new Quantity(heatingRate) { Val = UnitTool.ToPower(heatingRate.SiVal) };
            set => heatingRate = value;
        }

        [ScQuantity("Pset", false, UnitType = UnitConverter.PRES)]
        public Quantity SetP { get; set; }

        [ScQuantity("Pb", false, UnitType = UnitConverter.PRES)]
        public Quantity BackP { get; set; }

        /// <summary>
        /// A percentage: ReliefP scales the gauge set pressure by (1 + OverP / 100).
        /// </summary>
        [ScVal("op", false)] public double OverP { get; set; }

        [ScVal("Cd", false, Format = "0.000")] public override double Coeff { get; set; }

        [ScQuantity("Tmax", true, UnitType = UnitConverter.TEMP)]
        public Quantity TMax { get; set; }

        [ScVal("scenario.qszfirev.apigrv.o.Zo", false, IsFull = true)]
        public double ZFactor { get; set; }

        [ScQuantity("scenario.qszfirev.apigrv.o.rhoo", false, IsFull = true, UnitType = UnitConverter.DENMASS)]
        public Quantity Density { get; set; }

        [ScDivQuantity("scenario.qszfirev.o.dH", false, IsFull = true, UnitType1 = UnitConverter.ENERGY,
            UnitType2 = UnitConverter.MASS, Format = "#,0.00")]
        public DivQuantity HeatOfVap { get; set; }

        [ScVal("scenario.qszfirev.apigrv.o.mwv", false, IsFull = true)]
        public double AvgMW { get; set; }

        [ScVal("scenario.qszfirev.o.cf", false, IsFull = true)]
        public double CorrectionFactor { get; set; }

        [ScQuantity("scenario.qszfirev.o.cf.rhov", false, IsFull = true, UnitType = UnitConverter.DENMASS)]
        public Quantity CFVapDensity { get; set; }

        [ScQuantity("scenario.qszfirev.o.cf.rhol", false, IsFull = true, UnitType = UnitConverter.DENMASS)]
        public Quantity CFLiqDensity { get; set; }

        [ScVal("scenario.qszfirev.apigrv.o.Kb", false, IsFull = true)]
        public double BackPCF { get; set; }

        [ScAttribute("scenario.qszfirev.apigrv.o.fail", false, true, IsFull = true)]
        public string FlowIsCritical { get; set; }

        /// <summary>
        /// Returns "Yes" only when the lowercased message starts with "flow is critical", and "No"
        /// for any other text. A null FlowIsCritical throws.
        /// </summary>
        public string FlowCritical
        {
            get
            {
                if (!FlowIsCritical.ToLower().StartsWith("flow is critical"))
                {
                    return "No";
                }

                return "Yes";
            }
        }

        [ScVal("scenario.qszfirev.apigrv.o.scfh", false, IsFull = true)]
        public double VolFlowRate
        {
            get => volFlowRate;
            set => volFlowRate = value;
        }

        [ScQuantity("scenario.qszfirev.apigrv.o.Ain2", false, IsFull = true, UnitType = UnitConverter.AREA,
            DataSourceIsSI = false, Unit = 10, Format = "#,0.000", HasFormat2 = true, Threshold = .01,
            Format2 = "0.000E+0")]
        public override Quantity RequiredArea { get; set; }

        [ScDivQuantity("scenario.qszfirev.apigrv.o.lbshr", false, IsFull = true, UnitType1 = UnitConverter.MASS,
            UnitType2 = UnitConverter.TIME, Unit1 = 10, Unit2 = 0, DataSourceIsSI = false)]
        public override DivQuantity ReliefRate
        {
            get => reliefRate;
            set => reliefRate = value;
        }

        public DivQuantity DeviceCapacity
        {
            get => deviceCapacity;
            set => deviceCapacity = value;
        }

        /// <summary>
        /// Checks the flags in order Support, Stability, spare piping. Support therefore wins when
        /// Support and Stability are both set.
        /// </summary>
        public string GetCommentsSectionTitle(CapacityScenario capSc)
        {
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
            {
                return "VAPOR RELIEF USING API 520 COMMENTS";
            }

            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability))
            {
                return $"RELIEF STABILITY COMMENTS - {capSc.Piping.Name}";
            }

            if (capSc.Piping.IsSpare)
            {
                return $"RELIEF CAPACITY COMMENTS - {capSc.Piping.Name}[SPARE]";
            }

            return $"RELIEF CAPACITY COMMENTS - {capSc.Piping.Name}";
        }

        public string GetDataSectionTitle(CapacityScenario capSc)
        {
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
            {
                return "VAPOR RELIEF USING API 520 INFORMATION";
            }

            string devName;
            // Falls back to the piping name when the scenario has no relief device.
            if (capSc.ReliefDevice == null)
            {
                devName = capSc.Piping.Name;
            }
            else
            {
                devName = capSc.ReliefDevice.Name;
            }

            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability))
            {
                return $"{devName} RELIEF STABILITY INFORMATION";
            }

            return $"{devName} RELIEF CAPACITY INFORMATION";
        }

        /// <summary>
        /// The model is vapor-only: HasLiq is always false and HasVap always true.
        /// </summary>
        public bool HasLiq => false;


        public bool HasVap => true;

        [ScUnit("T", true, Unit = UnitName.Temp)]
        public double OutletTVal { get; set; }

        /// <summary>
        /// Shows an empty string when OutletTVal is NaN, otherwise two decimals with separators.
        /// </summary>
        public string OutletT
        {
            get
            {
                if (double.IsNaN(OutletTVal))
                {
                    return "";
                }

                return OutletTVal.ToString("#,0.00");
            }
        }

        [ScUnit("T", true, Unit = UnitName.Temp)]
        public double ExitTVal { get; set; }

        /// <summary>
        /// Same NaN-to-empty rule as OutletT, applied to ExitTVal.
        /// </summary>
        public string ExitTemperature
        {
            get
            {
                if (double.IsNaN(ExitTVal))
                {
                    return "";
                }

                return ExitTVal.ToString("#,0.00");
            }
        }

        /// <summary>
        /// Always NaN for this model.
        /// </summary>
        [ScFormat(NanMethod.Empty)]
        public double PercentBackP
        {
            get => double.NaN;
        }

        [ScFormat(NanMethod.Empty)]
        public double PercentPDrop
        {
            get => double.NaN;
        }

        /// <summary>
        /// Computed on first access and cached, so later changes to SetP or OverP are not
        /// reflected.
        /// </summary>
        public Quantity ReliefP
        {
            get
            {
                if (reliefP == null)
                {
                    // Converts the absolute set pressure to gauge by removing 101325 Pa, raises it
                    // by the overpressure percentage, then adds 101325 Pa back. With SetP at
                    // 1,101,325 Pa and OverP 10: 1.1 × 1,000,000 + 101,325 = 1,201,325 Pa.
                    double pe = (1.0 + OverP / 100.0) * (SetP.SiVal - 101325.0) + 101325.0;
                    reliefP = new Quantity(UnitConverter.PRES, pe);
                }

                return this.reliefP;
            }
        }

        public Quantity ReliefT
        {
            get => reliefT;
            set => reliefT = value;
        }

        public bool ShouldGetStreamSection(ModelPropertyEnum prop)
        {
            return !prop.HasFlag(ModelPropertyEnum.Support);
        }

        public void WireCapacitySection(Section sec, CapacityScenario capSc)
        {
            string secTitle = GetDataSectionTitle(capSc);
            SectionHelpers.SetSectionTitle(sec, secTitle);
            WireSection(sec);
            Dictionary<string, string> dict = new Dictionary<string, string>();
            if (ReliefT != null)
            {
                var t = UnitTool.ToTemp(ReliefT.SiVal);
                dict.Add("@ReliefT", t.ToAreaString());
                ObjectHelper.WireDict(sec, dict);
            }
        }

        /// <summary>
        /// Adds no page values.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
    }
}

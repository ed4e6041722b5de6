/*
 * Holds one vapour-only capacity scenario for report output. The constructor stores the piping and
 * scenario, derives two flags from them, and then calls the base Read. AfterRead converts dSVap
 * with UnitTool. WireCapacitySection formats the relief and exit conditions into "@"-keyed
 * strings, builds a title from the scenario's Stability, Support and spare settings, and passes
 * the dictionary to the section. The comment and data title helpers apply their own variants of
 * the same caption rules.
 */
using System;
using System.Windows.Documents;

using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.ioUnit;

namespace calnoVio.Report.Model.Methods
{
    public class CapacityUbhlObj : ReadonlyObject, ICapacityObj
    {
        protected Piping piping;
        protected CapacityScenario capSc;
        /// <summary>
        /// True only when the piping has an inlet rupture disk entry (InletRD) and no PRV entry.
        /// </summary>
        private bool isStandaloneRD;
        /// <summary>
        /// True only when the scenario's relief device is a PRV whose IsLowPressureVent is set; any
        /// other device type, or a null device, leaves it false.
        /// </summary>
        private bool isLowPressureVent;
        /// <summary>
        /// Returned unchanged by theUnitSystem.
        /// </summary>
        private const string modelUnitSystem = "flow";

        /// <summary>
        /// Both piping and capSc must be non-null, because the flags dereference them. Read runs
        /// last, after both fields and both flags are assigned.
        /// </summary>
        public CapacityUbhlObj(string name, Piping piping, CapacityScenario capSc) : base(name, false)
        {
            this.piping = piping;
            this.capSc = capSc;
            isStandaloneRD =
                piping.InletRD != null && piping.PRV == null;
            // The "as" cast yields null for a null or non-PRV device, so the next line gives false
            // instead of throwing.
            var prv = capSc.ReliefDevice as PRV;
            isLowPressureVent = prv != null && prv.IsLowPressureVent;
            Read();
        }

        /// <summary>
        /// The conversion overwrites dSVap in place, so each call converts whatever value is
        /// currently stored.
        /// </summary>
        public override void AfterRead()
        {
            dSVap = UnitTool.ToEnergyPerMassPerTemp(dSVap);
        }

        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key => "scenario.ubhl";

        [ScVal("scfh", true, Format = "#,0.00")]
        public double SCFH { get; set; }

        [ScDivQuantity("DHv", true, UnitType1 = 3, UnitType2 = 6, Format = "#,0.00")]
        public DivQuantity dHVap { get; set; }

        [ScVal("DSv", true, Format = "#,0.00")]
        public double dSVap { get; set; }

        [ScDivQuantity("Mr", false, UnitType1 = 6, UnitType2 = 10, Format = "#,0.00")]
        public DivQuantity ReliefRate { get; set; }

        [ScVal("Zo", true, Format = "#,0.00")]
        public double InletCompressFactor { get; set; }
        [ScQuantity("rhoo", true, UnitType = 1, Format = "#,0.00")]
        public Quantity InletDensity { get; set; }

        [ScQuantity("Tr", false, UnitType = 9)]
        public Quantity ReliefT { get; set; }
        [ScQuantity("Pr", false, UnitType = 8)]
        public Quantity ReliefP { get; set; }

        [ScQuantity("Te", true, UnitType = 9, Format = "#,0.00")]
        public Quantity ExitT { get; set; }

        [ScQuantity("Pe", true, UnitType = 8, Format = "#,0.00")]
        public Quantity ExitP { get; set; }

        [ScQuantity("Area", true, UnitType = 0, Format = "#,0.00")]
        public Quantity DeviceArea { get; set; }

        [ScVal("Ze", true, Format = "#,0.00")]
        public double ExitCompressFactor { get; set; }
        [ScQuantity("rhoe", true, UnitType = 1, Format = "#,0.00")]
        public Quantity ExitDensity { get; set; }
        [ScQuantity("ue", true, UnitType = 11, Format = "#,0.00")]
        public Quantity ExitVelocity { get; set; }

        [ScVal("Kb", true, Format = "#,0.00")]
        public double Kb { get; set; }

        [ScAttribute("ifail", true, true)]
        public string FlowIsCritical { get; set; }

        /// <summary>
        /// Yields "Yes" when the lower-cased FlowIsCritical text begins with "flow is critical".
        /// For example, "Flow is critical at exit" gives "Yes" and "Subcritical" gives "No".
        /// FlowIsCritical must be non-null here, or ToLower throws.
        /// </summary>
        public string FlowCritical
        {
            get
            {
                return FlowIsCritical.ToLower().StartsWith("flow is critical")
                    ? "Yes"
                    : "No";
            }
        }

        public string GetDocName()
        {
            return "UbhlSection";
        }

        /// <summary>
        /// The capSc parameter shadows the field of the same name, so every scenario check below
        /// uses the argument. Each "@" key is added exactly once on every path, because
        /// Dictionary.Add would throw on a repeated key.
        /// </summary>
        public void WireCapacitySection(Section sec, CapacityScenario capSc)
        {
            var dict = new System.Collections.Generic.Dictionary<string, string>();

            // Converts the SI value with ToTemp and formats it with thousands separators and at
            // most four decimals. For example, 1234.56789 becomes "1,234.5679" and 300 becomes
            // "300".
            dict.Add("@ReliefT",
                string.Format("{0:#,0.####}", ReliefT.SiVal.ToTemp()));
            dict.Add("@ReliefP",
                string.Format("{0:#,0.####}", ReliefP.SiVal.ToP()));

            dict.Add("@ExitT",
                string.Format("{0:#,0.####}", ExitT.SiVal.ToTemp()));
            dict.Add("@ExitP",
                string.Format("{0:#,0.####}", ExitP.SiVal.ToP()));
            dict.Add("@DeviceArea",
                string.Format("{0:#,0.####}", DeviceArea.SiVal.ToArea()));

            // Kb is a plain double, so it is formatted directly with no unit conversion.
            dict.Add("@Kb",
                string.Format("{0:#,0.####}", Kb));

            // The derated design area is used only when the piping asks for it and the device is a
            // PRV; otherwise the device flow area is used when a relief device is present.
            if (capSc.Piping != null && capSc.Piping.UseDeratedArea &&
                capSc.ReliefDevice is PRV)
            {
                StringHelper.ToAreaString(
                    (capSc.ReliefDevice as PRV).DesignArea.SiVal.ToArea());
            }
            else if (capSc.ReliefDevice != null)
            {
                StringHelper.ToAreaString(
                    capSc.ReliefDevice.FlowArea.SiVal.ToArea());
            }


            // The Stability flag takes precedence: any scenario carrying it is titled STABILITY,
            // and all others are titled CAPACITY.
            var caption = capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability)
                ? "STABILITY"
                : "CAPACITY";
            // With no relief device, the title ignores the Support and spare settings, and
            // capSc.Piping must be non-null. A piping named P1 gives "RELIEF CAPACITY - P1".
            if (capSc.ReliefDevice == null)    // laminar or plt
            {
                if (capSc.Piping.IsOpenPipe)
                {
                    var area = capSc.Piping.MinArea.ToString("#,0.000");
                }
                dict.Add("@Title", string.Format("RELIEF {0} - {1}",
                    caption, capSc.Piping.Name));
            }
            else
            {
                string str;
                // The title depends on two choices: whether the Support flag is set, and whether
                // the piping is a spare. A non-support spare P1 in a stability scenario gives
                // "RELIEF STABILITY - P1[SPARE]".
                if (!capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
                {
                    if (capSc.Piping.IsSpare)
                    {
                        var spareName = string.Format("{0}[SPARE]", capSc.Piping.Name);
                        str = string.Format("RELIEF {0} - {1}", caption, spareName);
                    }
                    else
                    {
                        str = string.Format("RELIEF {0} - {1}",
                            caption,
                            capSc.Piping.Name);
                    }
                }
                else
                {
                    // With the Support flag set and a spare P1, the result is "RELIEF CAPACITY
                    // (SUPPORT)- P1[SPARE]", taken literally from the format string.
                    if (capSc.Piping.IsSpare)
                    {
                        var spareName = string.Format("{0}[SPARE]", capSc.Piping.Name);
                        str = string.Format("RELIEF {0} (SUPPORT)- {1}", caption, spareName);
                    }
                    else
                    {
                        str = string.Format("RELIEF {0} (SUPPORT) - {1}",
                            caption,
                            capSc.Piping.Name);
                    }
                }

                if (capSc.Piping != null && capSc.Piping.UseDeratedArea &&
                    capSc.ReliefDevice is PRV)
                {
                    StringHelper.ToAreaString(
                      (capSc.ReliefDevice as PRV).DesignArea.SiVal.ToArea());
                }
                else
                {
                    StringHelper.ToAreaString(
                     capSc.ReliefDevice.FlowArea.SiVal.ToArea());
                }
                dict.Add("@Title", str);
            }

            // Hands over both the placeholder dictionary and this object, so the section receives
            // the formatted strings and the object itself.
            sec.WireDictObject(dict, this);
        }

        /// <summary>
        /// The Stability check comes first and never adds the spare marker. Only capacity titles
        /// mark a spare piping, and the Support flag has no effect on this title. A stability
        /// scenario on spare P1 gives "RELIEF STABILITY COMMENTS - P1".
        /// </summary>
        public string GetCommentsSectionTitle(CapacityScenario capSc)
        {
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability))
            {
                return string.Format("RELIEF STABILITY COMMENTS - {0}", capSc.Piping.Name);
            }
            else
            {
                if (capSc.Piping.IsSpare)
                {
                    return string.Format("RELIEF CAPACITY COMMENTS - {0}[SPARE]",
                        capSc.Piping.Name);
                }
                else
                {
                    return string.Format("RELIEF CAPACITY COMMENTS - {0}",
                        capSc.Piping.Name);
                }
            }
        }

        /// <summary>
        /// Returns true for every prop value.
        /// </summary>
        public bool ShouldGetStreamSection(ModelPropertyEnum prop)
        {
            return true;
        }

        /// <summary>
        /// The spare marker appears only under the Support flag. A spare P1 without Support gives
        /// "RELIEF CAPACITY - P1", while the same piping with Support returns early as "RELIEF
        /// CAPACITY (SUPPORT) - P1[SPARE]".
        /// </summary>
        public string GetDataSectionTitle(CapacityScenario capSc)
        {
            var caption = capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability)
                ? "STABILITY"
                : "CAPACITY";

            string str;
            if (!capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
            {
                str = string.Format("RELIEF {0} - {1}", caption, capSc.Piping.Name);
            }
            else
            {
                if (capSc.Piping.IsSpare)
                {
                    return string.Format("RELIEF {0} (SUPPORT) - {1}[SPARE]",
                        caption, capSc.Piping.Name);
                }
                else
                {
                    str = string.Format("RELIEF {0} (SUPPORT) - {1}",
                        caption, capSc.Piping.Name);
                }
            }

            return str;
        }

        #region ICapacityObj Members

        /// <summary>
        /// Marks this scenario as vapour-only: HasLiq is always false and HasVap is always true.
        /// </summary>
        public bool HasLiq { get { return false; } }

        public bool HasVap { get { return true; } }

        public calnoVio.ioUnit.DivQuantity DeviceCapacity
        {
            get { throw new NotImplementedException(); }
        }

        public double PercentPDrop { get { throw new NotImplementedException(); } }

        public double PercentBackP { get { throw new NotImplementedException(); } }

        public Quantity BackP
        {
            get { throw new NotImplementedException(); }
        }

        public string OutletT
        {
            get { throw new NotImplementedException(); }
        }

        public string ExitTemperature
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
    }
}

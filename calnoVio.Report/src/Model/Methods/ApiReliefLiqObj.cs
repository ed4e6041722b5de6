/*
 * Reports a liquid relief scenario sized with API 520. It picks a rate or an area layout and fills
 * that layout's placeholders, and its titles depend on whether the scenario is a support,
 * stability or capacity case. WireSection switches both unit services to the flow system before it
 * converts the inherited rate, temperature, pressure and area values into display strings. It then
 * passes the placeholder map to ObjectHelper.WireDict.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.Report.Reports;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// The API Relief liquid, vapor, and steam
    /// </summary>
    public class ApiReliefLiqObj : ApiReliefBase2Obj, ICapacityObj
    {
        /// <summary>
        /// Unit system name pushed into both UnitManager and UnitTool before any conversion in this
        /// class.
        /// </summary>
        private const string modelUnitSystem = "flow";

        public bool hasFlow = false;

        // Convenience
        public ApiReliefLiqObj(string name, bool shouldLoad = true)
            : base(name, shouldLoad)
        { }
        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }
        public override string Key { get { return "scenario.apilrv"; } }
        /// <summary>
        /// EstimateRate chooses the layout: true picks the rate section, false the area section.
        /// </summary>
        public override string GetDocName()
        {
            if (EstimateRate)
                return "ApiReliefLiqRateSection";

            return "ApiReliefLiqAreaSection";
        }

        public string Msg
        {
            get
            {
                // With certification required, Kp is fixed at 1.0, so no stored value is read.
                if (IsCertRequired)
                {
                    return "ASME capacity certification is required (Kp = 1.0)";
                }
                else
                {
                    // Key follows name.scenario-key.o.Kp, for example S1.scenario.apilrv.o.Kp for
                    // a scenario named S1; NaN is passed as the fallback to GetVal.
                    string key = string.Format("{0}.{1}.o.Kp", Name, Key);
                    return string.Format("Overpressure Correction Factor (Kp) = {0:0.000}", 
                                            db.GetVal(key, double.NaN));
                }
            }
        }

        [ScAttribute("asme")]
        public bool IsCertRequired { get; set; }

        [ScAttribute("copt")]
        public override bool EstimateRate
        {
            get;
            set;
        }

        [ScValAttribute("gpm", true)]
        public double GPM { get; set; }

        [ScDivQuantityAttribute("Vdot", true, UnitType1 = UnitConverter.VOLUME, UnitType2 = UnitConverter.TIME)]
        public DivQuantity VolRate { get; set; }

        /// <summary>
        /// Liquid relief has no outlet or exit temperature to show, so both are empty strings.
        /// </summary>
        public string OutletT { get { return ""; } }
        public string ExitTemperature { get { return ""; } }

        /// <summary>
        /// Support is tested before Stability, so a scenario with both flags gets the support
        /// title; only capacity titles mark a spare pipe.
        /// </summary>
        public string GetCommentsSectionTitle(CapacityScenario capSc)
        {
            // Stability Scenario
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
                return "LIQUID RELIEF USING API 520 COMMENTS";
            else if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability))
                return string.Format("RELIEF STABILITY COMMENTS - {0}", capSc.Piping.Name);

            // Capacity Scenario
            if (capSc.Piping.IsSpare)
                return string.Format("RELIEF CAPACITY COMMENTS - {0}[SPARE]", capSc.Piping.Name);

            return string.Format("RELIEF CAPACITY COMMENTS - {0}", capSc.Piping.Name);
        }
        /// <summary>
        /// Same flag order as the comments title, but capacity data titles carry no spare marker.
        /// </summary>
        public override string GetDataSectionTitle(CapacityScenario capSc)
        {
            // Stability Scenario
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
                return "LIQUID RELIEF USING API 520 INFORMATION";
            else if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability))
                return string.Format("{0} RELIEF STABILITY INFORMATION", capSc.Piping.Name);

            // Capacity Scenario
            return string.Format("{0} RELIEF CAPACITY INFORMATION", capSc.Piping.Name);
        }
        public bool HasLiq { get { return true; } }
        public bool HasVap { get { return false; } }
        public override void WireSection(Section section)
        {
            // The conversions below go through UnitTool, so its unit system is set first.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            Dictionary<string, string> dict = new Dictionary<string, string>();

            dict.Add("@ReliefRate", UnitTool.ToMassPerTime(ReliefRate.SiVal).ToString("#,0.000"));
            dict.Add("@TAtMaxP", UnitTool.ToTemp(TAtMaxP.SiVal).ToString("#,0.000"));
            dict.Add("@SetP", UnitTool.ToP(SetP.SiVal).ToString("#,0.000"));
            dict.Add("@BackP", UnitTool.ToP(BackP.SiVal).ToString("#,0.000"));
            // OverP, Coeff and GPM are plain numbers and are formatted without unit conversion.
            dict.Add("@OverP", OverP.ToString("#,0.000"));
            dict.Add("@Coeff", Coeff.ToString("#,0.000"));
            dict.Add("@Msg", Msg.ToString());
            dict.Add("@RequiredArea", UnitTool.ToArea(RequiredArea.SiVal).ToString("#,0.000"));
            dict.Add("@GPM", GPM.ToString("#,0.000"));

            // Each placeholder is added once; Dictionary.Add throws if a key is added twice.
            ObjectHelper.WireDict(section, dict);
        }

        public override void GetPageValues(Dictionary<string, string> dict)
        {

        }
    }
}

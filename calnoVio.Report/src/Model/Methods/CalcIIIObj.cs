/*
 * Reports a liquid thermal relief scenario. It binds set temperature, set pressure, back pressure,
 * heating load and discharge coefficient as inputs, plus density, expansivity, heat capacity,
 * rates and required area as results. WireSection switches to the flow unit system, narrows to the
 * nested sec_info section, converts each value to display units and hands the placeholder map to
 * ObjectHelper.WireDict.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
    public class CalcIIIObj : CalcObject
    {
        private const string modelUnitSystem = "flow";

        // Convenience
        public CalcIIIObj(string name)
            : base(name, true)
        { }
        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }
        public override string Key { get { return "scenario.liqthrel"; } }
        public override string GetDocName()
        {
            return "CalcIIISection";

        }

        // InputObj

        [ScQuantity("Tset", UnitType = UnitConverter.TEMP)]
        public Quantity Temp { get; set; }

        /// <summary>
        /// Here the relief pressure is the set pressure itself (Pset), with no overpressure added.
        /// </summary>
        [ScQuantity("Pset", UnitType = UnitConverter.PRES)]
        public Quantity ReliefP { get; set; }

        [ScQuantity("Pa", UnitType = UnitConverter.PRES)]
        public Quantity BackP { get; set; }

        [ScUnit("Qdot", Unit = UnitName.PowerPerArea, Format = "#,0.00")]
        public double HeatingLoad { get; set; }

        [ScValAttribute("Cd", Format = "0.000")]
        public override double Coeff { get; set; }

        [ScQuantityAttribute("rhol", true, UnitType = UnitConverter.DENMASS)]
        public Quantity Density { get; set; }

        [ScUnitAttribute("beta", true, Unit = UnitName.TempMinorsOne, Format = "G5")]
        public double Expansivity { get; set; }

        [ScUnitAttribute("cpl", true, Unit = UnitName.EnergyPerMassPerTemp)]
        public double HeatCapacity { get; set; }

        [ScDivQuantityAttribute("Vdot", true, UnitType1 = UnitConverter.VOLUME, UnitType2 = UnitConverter.TIME)]
        public DivQuantity VolReliefRate { get; set; }

        // CImpCalcMethodObject

        DivQuantity reliefRate;

        [ScDivQuantityAttribute("Mdot", true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public override DivQuantity ReliefRate { get { return reliefRate; } set { reliefRate = value; } }

        [ScQuantityAttribute("Ah", true, UnitType = UnitConverter.AREA, Format = "#,0.000", HasFormat2 = true, Threshold = 0.01, Format2 = "0.000E+0")]
        public override Quantity RequiredArea { get; set; }

        #region CalcObject

        /// <param name="section"></param>
        public override void WireSection(Section section)
        {
            // The UnitTool conversions below run after this switch, so both services must be set
            // here first.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            // All placeholders are replaced inside the nested section named sec_info, not in the
            // section passed in, so the passed section must contain it.
            section = section.FindName("sec_info") as Section;

            Dictionary<string, string> dict = new Dictionary<string, string>();

            // Inputs
            dict.Add("@Temp", UnitTool.ToTemp(Temp.SiVal).ToString("#,0.000"));
            dict.Add("@ReliefP", UnitTool.ToP(ReliefP.SiVal).ToString("#,0.000"));
            dict.Add("@BackP", UnitTool.ToP(BackP.SiVal).ToString("#,0.000"));
            dict.Add("@Coeff", Coeff.ToString("#,0.000"));
            // HeatingLoad and Coeff are formatted as stored; only the quantity-typed values pass
            // through UnitTool.
            dict.Add("@HeatingLoad", HeatingLoad.ToString("#,0.000"));

            // Calcs
            dict.Add("@Density", UnitTool.ToDensityMass(Density.SiVal).ToString("#,0.000"));
            // Expansivity goes through StringHelper.ToRateString instead of the fixed #,0.000
            // format used for the other values.
            dict.Add("@Expansivity", StringHelper.ToRateString(Expansivity));
            dict.Add("@HeatCapacity", HeatCapacity.ToString("#,0.000"));
            dict.Add("@ReliefRate", UnitTool.ToMassPerTime(ReliefRate.SiVal).ToString("#,0.000"));
            dict.Add("@VolReliefRate", UnitTool.ToVolPerTime(VolReliefRate.SiVal).ToString("#,0.000"));
            dict.Add("@RequiredArea", UnitTool.ToArea(RequiredArea.SiVal).ToString("#,0.000"));

            // Each placeholder key is added once; a repeated Add would throw.
            ObjectHelper.WireDict(section, dict);
        }
        public override void GetPageValues(Dictionary<string, string> dict)
        {

        }
        #endregion CalcObject
    }
}

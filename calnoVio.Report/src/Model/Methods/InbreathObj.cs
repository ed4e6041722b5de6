/*
 * Binds inbreathing results of a breathing calculation to properties through Sc* attributes, most
 * of them flagged IsArray. The section is rendered from "CalcBreathingSection", with fixed
 * "INBREATHING" and "Out of" texts for the direction. No page values are added.
 */
using System.Collections.Generic;
using calnoVio.ioUnit;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
    public class InbreathObj : CalcObject
    {
        private DivQuantity reliefRate;
        private const string modelUnitSystem = "flow";

        /// <summary>
        ///     constructor
        /// </summary>
        public InbreathObj(string name) : base(name, true)
        {
            OutOfInto = "Out of";
        }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        /// <summary>
        /// Root key of this object's results.
        /// </summary>
        public override string Key => "scenario.api2000";

        public override string GetDocName()
        {
            return "CalcBreathingSection";
        }

        public string InOut => "INBREATHING";

        [ScUnit("Vt", true, Unit = UnitName.VolPerTime)]
        public double Volume { get; set; }

        public string OutOfInto { get; private set; }

        [ScUnit("flowout", false, Unit = UnitName.VolPerTime)]
        public double MoveRate { get; set; }


        [ScVal("inout.mw", false, IsArray = true)]
        public double Mw { get; set; }

        [ScVal("inout.kr", false, IsArray = true)]
        public double CpCv { get; set; }

        [ScVal("inout.Cd", false, IsArray = true, Format = "0.000")]
        public override double Coeff { get; set; }

        [ScQuantity("inout.T", false, IsArray = true, UnitType = UnitConverter.TEMP)]
        public Quantity ReliefT { get; set; }

        /// <summary>
        /// ReliefP and BackP are flagged IsAbsolutePressure = false. Here ReliefP is read directly,
        /// not derived from a set pressure.
        /// </summary>
        [ScQuantity("inout.P1", false, IsArray = true, UnitType = UnitConverter.PRES, IsAbsolutePressure = false)]
        public Quantity ReliefP { get; set; }

        [ScQuantity("inout.P2", false, IsArray = true, UnitType = UnitConverter.PRES, IsAbsolutePressure = false)]
        public Quantity BackP { get; set; }


        [ScUnit("liqout", true, Unit = UnitName.VolPerTime)]
        public double MoveRate2 { get; set; }

        [ScUnit("thmout", true, Unit = UnitName.VolPerTime)]
        public double ThermalRate { get; set; }

        [ScQuantity("inout.A", true, IsArray = true, UnitType = UnitConverter.AREA, Format = "#,0.000",
            HasFormat2 = true, Threshold = .01, Format2 = "0.000E+0")]
        public override Quantity RequiredArea { get; set; }

        /// <summary>
        /// Backed by a private field, like CalcIObj's ReliefRate, and bound to "Mdot".
        /// </summary>
        [ScDivQuantity("Mdot", true, IsArray = true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public override DivQuantity ReliefRate
        {
            get => reliefRate;
            set => reliefRate = value;
        }

        /// <summary>
        /// Adds no page values.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
    }
}

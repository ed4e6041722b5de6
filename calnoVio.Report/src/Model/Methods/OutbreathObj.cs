using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml.Wordprocessing;
using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using Table = System.Windows.Documents.Table;
using TableCell = System.Windows.Documents.TableCell;

namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// Used to model relief from a column or vessel.
    /// </summary>
    public class OutbreathObj: CalcObject
    {
        private DivQuantity reliefRate;
        const string modelUnitSystem = "flow";

        /// <summary>
        /// Create a instance based on the model's name
        /// </summary>
        /// <param name="name"></param>
        public OutbreathObj(string name)
            : base(name, true)
        {
            // Fixed for this class, so every report built from it reads "Into".
            OutOfInto = "Into";

        }

        /// <summary>
        /// Gets the single unit system we used for unit casting.
        /// </summary>
        /// <returns>The system of units represented by this report object.</returns>
        public override String theUnitSystem()
        {
            // One fixed unit system for this object, whatever system the caller has active.
            return modelUnitSystem;
        }

        /// <summary>
        /// Key
        /// </summary>
        public override string Key
        {
            // Scenario key that locates this object's stored values; it must match the key the
            // calculation was saved under.
            get { return "scenario.api2000"; }
        }

        /// <summary>
        /// The group of model calc document
        /// </summary>
        /// <returns></returns>
        public override string GetDocName()
        {
            // Must match the name of the report section template that this object fills.
            return "CalcBreathingSection";
        }

        /// <summary>
        /// IN or OUT
        /// </summary>
        public string InOut
        { 
            // Constant label; this class only ever reports the outbreathing case.
            get { return "OUTBREATHING"; }
        }

        /// <summary>
        /// Relief Volume
        /// </summary>
        [ScUnitAttribute("Vt", true, Unit = UnitName.Vol)]
        public double Volume{ get; set; }

        /// <summary>
        /// Out of <- Into
        /// </summary>
        public string OutOfInto
        {
            // Set only in the constructor.
            get; private set;
        }
        /// <summary>
        /// Breathing rate in terms of gas volume flow - NO effect on the view, fake one
        /// </summary>
        [ScUnitAttribute("flowin", false, Unit = UnitName.VolPerTime)]
        public new double MoveRate { get; set; }

        /// <summary>
        /// Molecular weight
        /// </summary>
        [ScValAttribute("inout.mw", false, IsArray = true, ArrayIndex = 1)]
        public double Mw { get; set; }
        /// <summary>
        /// Ratio of Specific Heats. Same as Cp/Cv
        /// </summary>
        [ScValAttribute("inout.kr", false, IsArray = true, ArrayIndex = 1)]
        public double CpCv { get; set; }

        /// <summary>
        /// Coefficent of Discharge
        /// </summary>
        [ScValAttribute("inout.Cd", false, IsArray = true, ArrayIndex = 1, Format="0.000")]
        public override double Coeff { get; set; }

        /// <summary>
        /// Relief Temperature
        /// </summary>
        [ScQuantityAttribute("inout.T", false, IsArray = true, ArrayIndex=1 ,UnitType = UnitConverter.TEMP)]
        public Quantity ReliefT{ get; set; }

        /// <summary>
        /// Relief Pressure
        /// </summary>
        [ScQuantityAttribute("inout.P1", false, IsArray = true, ArrayIndex = 1, UnitType = UnitConverter.PRES, IsAbsolutePressure = false)]
        public Quantity ReliefP { get; set; }
        /// <summary>
        /// Back Pressure
        /// </summary>
        [ScQuantityAttribute("inout.P2", false, IsArray = true, ArrayIndex = 1, UnitType = UnitConverter.PRES, IsAbsolutePressure = false)] 

        public Quantity BackP { get; set; }
        /// <summary>
        /// Liquid rate
        /// </summary>
        [ScUnitAttribute("liqin", true, Unit = UnitName.VolPerTime)]
        public double MoveRate2 { get; set; }
        /// <summary>
        /// Thermal rate
        /// </summary>
        [ScUnitAttribute("thmin", true, Unit = UnitName.VolPerTime)]
        public double ThermalRate { get; set; }
        /// <summary>
        /// Relief Rate
        /// </summary>
        [ScDivQuantityAttribute("Mdot", true, IsArray = true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME, ArrayIndex = 1)]
        public override DivQuantity ReliefRate
        {
            // Backing field kept explicit so the override can carry the Mdot attribute and be read
            // and written through one slot.
            get { return reliefRate; }
            set { reliefRate = value; }
        }
        /// <summary>
        /// Required Area
        /// </summary>
        [ScQuantityAttribute("inout.A", true, IsArray = true, ArrayIndex = 1, UnitType = UnitConverter.AREA, Format = "#,0.000", Format2 = "0.000E+0", Threshold = 0.01, HasFormat2 = true)]
        public override Quantity RequiredArea { get; set; }

        /// <summary>
        /// Left empty because every value shown comes through the attributed properties.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
    }
}

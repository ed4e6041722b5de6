/*
 * Stores a pipe calculation's inputs and results as unit-carrying quantities, and derived classes
 * do the calculating. Setters keep the Quantity as given. Getters build a new Quantity from the
 * stored one, with Val recomputed from its SI value through UnitTool. The Sc attributes attach a
 * label and unit type to each property.
 */
using calnoVio.ioUnit;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
    public abstract class PipeObjBase : CalcObject
    {
        //Default unit system for this calculation
        private const string modelUnitSystem = "flow";


        #region Variables

        //Options and Output
        private Quantity temp;
        private Quantity pressure;
        private Quantity backP;
        private Quantity outT;
        private Quantity outP;
        private DivQuantity reliefRate;
        #endregion


        public PipeObjBase(string name)
            : base(name, true)
        {
        }


        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        [ScQuantity("T", UnitType = UnitConverter.TEMP)]
        public Quantity Temp
        {
            // The stored field's own Val is left unchanged, and only the returned object carries
            // the converted value. Reading before any set fails because the field is still null.
            get { return new Quantity(temp) { Val = UnitTool.ToTemp(temp.SiVal) }; }
            set { temp = value; }
        }


        [ScQuantity("P", UnitType = UnitConverter.PRES)]
        public Quantity Pressure
        {
            get { return new Quantity(pressure) { Val = UnitTool.ToP(pressure.SiVal) }; }
            set { pressure = value; }
        }

        [ScQuantity("Pa", UnitType = UnitConverter.PRES)]
        public Quantity BackP
        {
            get { return new Quantity(backP) { Val = UnitTool.ToP(backP.SiVal) }; }
            set { backP = value; }
        }

        [ScQuantity("p.T", true, UnitType = UnitConverter.TEMP)]
        public Quantity OutT
        {
            get { return new Quantity(outT) { Val = UnitTool.ToTemp(outT.SiVal) }; }
            set { outT = value; }
        }

        [ScQuantity("p.P", true, UnitType = UnitConverter.PRES)]
        public Quantity OutP
        {
            get { return new Quantity(outP) { Val = UnitTool.ToP(outP.SiVal) }; }
            set { outP = value; }
        }

        [ScDivQuantity("p.M", true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public override DivQuantity ReliefRate
        {
            // This follows the same pattern as the single quantities, converting the SI value to
            // mass per time.
            get { return new DivQuantity(reliefRate) { Val = UnitTool.ToMassPerTime(reliefRate.SiVal) }; }
            set { reliefRate = value; }
        }

        [ScQuantity("Area", true, Format = "#,0.000", HasFormat2 = true, Format2 = "0.000E+0", Threshold = 0.01, UnitType = UnitConverter.AREA)]
        public override Quantity RequiredArea
        {
            // Unlike the other properties, no UnitTool conversion happens here, so the value is
            // returned exactly as set.
            get;
            set;
        }
    }
}

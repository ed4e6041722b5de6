/*
 * Holds a rate as a numerator Quantity over a denominator Quantity that stands for one of its
 * unit, and gives its value in SI, in chosen units or as text. Val and SiVal divide the two parts,
 * and their setters write the numerator and reset the denominator to one. The arithmetic operators
 * build new instances and leave their operands unchanged. An invalid operand gives a NaN result
 * whose parts use their types' current units. The shared Null instance, made from Quantity.Null
 * parts, is always NotValid.
 */
using System;

namespace calnoVio.ioUnit
{
    // Correctly implement numbers using the Quantity class.
    // Use this class when two units involved in the formula.
    [Serializable]
    public class DivQuantity : IQuantity
    {
        public static readonly DivQuantity Null = new DivQuantity();
        private Quantity q1;    // numerator
        private Quantity q2;    // denominator

        private DivQuantity()
        {
            q1 = Quantity.Null;
            q2 = Quantity.Null;
        }

        public DivQuantity(DivQuantity another)
        {
            // Each part is copied into a new Quantity, so later changes to one DivQuantity do not
            // touch the other, and UnitChanged handlers are not carried over.
            q1 = new Quantity(another.q1);
            q2 = new Quantity(another.q2);
        }

        public DivQuantity(int type1, int type2, double siVal = double.NaN)
        {
            q1 = new Quantity(type1, siVal);
            q2 = new Quantity(type2, 1);
        }

        public DivQuantity(int type1, int type2, int unit1, int unit2, double val = double.NaN)
        {
            q1 = new Quantity(type1, unit1, val);
            // Example: val 120 with an SI numerator unit and a denominator unit whose 1 equals 60
            // in SI gives Val 120 / 1 = 120 and SiVal 120 / 60 = 2.
            q2 = new Quantity(type2, unit2, 1);
        }

        public virtual bool NotValid
        { 
            get { return q1.NotValid || q2.NotValid; }
        }

        public bool IsValid { get { return !NotValid; } }

        public double SiVal
        {
            get
            {
                if (NotValid) return double.NaN;
                return q1.SiVal / q2.SiVal;
            }
            set
            {
                q1.SiVal = value;
                q2.SiVal = 1;
            }
        }

        public double Val
        {
            set
            {
                q1.Val = value;
                q2.Val = 1;
            }
            get
            {
                if (NotValid) return double.NaN;
                return q1.Val / q2.Val;
            }
        }

        public Quantity Q1
        {
            get { return q1; }
        }

        public Quantity Q2
        {
            get { return q2; }
        }

        public double To(int unitIndex1, int unitIndex2)
        {
            double val1 = Q1.To(unitIndex1);
            double val2 = Q2.To(unitIndex2);
            return val1 / val2;
        }

        public string UnitDisplay
        {
            get
            {
                if (this == Null) return "Null";
                return string.Format("{0}/{1}", q1.Unit.UnitDisplay, q2.Unit.UnitDisplay);
            }
        }

        public override string ToString()
        {
            if (NotValid) return "NaN";
            return string.Format("{0:G} {1}", Val, UnitDisplay);
        }

        public string ToStringWithoutUnit(string format)
        {
            if (this == Null) return "Null";
            // The format string is spliced into the composite format, so it must be a numeric
            // format specifier such as F2.
            return string.Format("{0:" + format + "}", Val);
        }

        public string ToString(string format)
        {
            if (this == Null) return "Null";
            return string.Format("{0:" + format + "} {1}", Val, UnitDisplay);
        }

        public static DivQuantity operator *(DivQuantity q, double d)
        {
            if (q.NotValid)
            {
                return new DivQuantity(q.Q1.UnitType.TypeIndex, q.Q2.UnitType.TypeIndex, double.NaN);
            }
            // Scales the value as shown in the operand's units and keeps those units for the
            // result.
            return new DivQuantity(q.Q1.UnitType.TypeIndex, q.Q2.UnitType.TypeIndex, q.Q1.UnitIndex, q.Q2.UnitIndex, q.Val * d);
        }

        public static DivQuantity operator *(double d, DivQuantity q)
        {
            return q * d;
        }

        public static DivQuantity operator +(DivQuantity q1, DivQuantity q2)
        {
            if (q1.NotValid || q2.NotValid)
            {
                return new DivQuantity(q1.Q1.UnitType.TypeIndex, q1.Q2.UnitType.TypeIndex, double.NaN);
            }
            // The SI values are added, so operands shown in different units combine directly. The
            // nested initializer then sets the result's display units to those of q1 without
            // changing its SI value.
            return new DivQuantity(q1.Q1.UnitType.TypeIndex, q1.Q2.UnitType.TypeIndex, q1.SiVal + q2.SiVal)
            { Q1 = { UnitIndex = q1.Q1.UnitIndex }, Q2 = { UnitIndex = q1.Q2.UnitIndex } };
        }

        public static DivQuantity operator -(DivQuantity q1, DivQuantity q2)
        {
            if (q1.NotValid || q2.NotValid)
            {
                return new DivQuantity(q1.Q1.UnitType.TypeIndex, q1.Q2.UnitType.TypeIndex, double.NaN);
            }
            return new DivQuantity(q1.Q1.UnitType.TypeIndex, q1.Q2.UnitType.TypeIndex, q1.SiVal - q2.SiVal)
            { Q1 = { UnitIndex = q1.Q1.UnitIndex }, Q2 = { UnitIndex = q1.Q2.UnitIndex } };
        }
    }
}

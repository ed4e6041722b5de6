/*
 * Represents a value per one unit of a second quantity per one unit of a third, as a numerator
 * Quantity divided by two denominator Quantities that each hold one unit. Reading SiVal or Val
 * divides the three parts, and writing either one sets the numerator and resets both denominators
 * to one. To converts each part to its chosen unit before dividing. The shared Null instance is
 * built from Quantity.Null parts, so it reports NotValid and prints as "Null" or "NaN".
 */
using System;

namespace calnoVio.ioUnit
{
    // Correctly implement numbers using the Quantity class.
    // Use this class when 3 units involved in the formula.
    [Serializable]
    public class Div3Quantity : IQuantity
    {
        public static readonly Div3Quantity Null = new Div3Quantity();
        private Quantity q1;    // numerator
        private Quantity q2;    // denominator
        private Quantity q3;    // denominator

        private Div3Quantity()
        {
            q1 = Quantity.Null;
            q2 = Quantity.Null;
            q3 = Quantity.Null;
        }

        public Div3Quantity(int type1, int type2, int type3, double siVal=double.NaN)
        {
            q1 = new Quantity(type1, siVal);
            // Both denominators hold 1 in SI here, so SiVal reads back siVal unchanged.
            q2 = new Quantity(type2, 1);
            q3 = new Quantity(type3, 1);
        }

        public Div3Quantity(int type1, int type2, int type3, 
                            int unit1, int unit2, int unit3, double val=double.NaN)
        {
            q1 = new Quantity(type1, unit1, val);
            // Each denominator holds one of its own unit, so Val reads back val, while SiVal
            // divides by the SI size of those denominator units.
            q2 = new Quantity(type2, unit2, 1);
            q3 = new Quantity(type3, unit3, 1);
        }

        public virtual bool NotValid
        {
            get { return q1.NotValid || q2.NotValid || q3.NotValid; }
        }

        public bool IsValid { get { return !NotValid; } }

        public double SiVal
        {
            get
            {
                if (NotValid) return double.NaN;
                return q1.SiVal / q2.SiVal / q3.SiVal;
            }
            set
            {
                q1.SiVal = value;
                q2.SiVal = 1;
                q3.SiVal = 1;
            }
        }

        public double Val
        {
            set
            {
                q1.Val = value;
                q2.Val = 1;
                q3.Val = 1;
            }
            get
            {
                if (NotValid) return double.NaN;
                return q1.Val / q2.Val / q3.Val;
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

        public Quantity Q3
        {
            get { return q3; }
        }

        public double To(int unitIndex1, int unitIndex2, int unitIndex3)
        {
            double val1 = Q1.To(unitIndex1);
            double val2 = Q2.To(unitIndex2);
            double val3 = Q3.To(unitIndex3);
            // Example: if the parts read 10, 2 and 5 in the chosen units, the result is 10 / 2 / 5
            // = 1.
            return (val1 / val2) / val3;
        }

        public string UnitDisplay
        {
            get
            {
                // This check comes first because the Null parts have no UnitType to look a Unit up
                // from.
                if (this == Null) return "Null";
                return string.Format("{0}/{1}/{2}", q1.Unit.UnitDisplay, q2.Unit.UnitDisplay, q3.Unit.UnitDisplay);
            }
        }

        public override string ToString()
        {
            if (NotValid) return "NaN";
            return string.Format("{0:G} {1}", Val, UnitDisplay);
        }

        public string ToString(string format)
        {
            if (this == Null) return "Null";
            return string.Format("{0:" + format + "} {1}", Val, UnitDisplay);
        }
    }
}

/*
 * Stores one measured value in SI together with the index of the unit it is shown in, so changing
 * the display unit never changes the stored amount. Val, To, ToCurrent and From convert between SI
 * and a unit through the UnitType looked up from UnitManager. UnitIndex changes only the display
 * unit and raises UnitChanged when the index actually changes. The operators return new Quantities
 * and turn any invalid operand into a NaN result in the type's current unit.
 */
using System;

namespace calnoVio.ioUnit
{
    [Serializable]
    public class Quantity : IQuantity
    {
        /// <summary>
        /// Built by the private constructor, so it has no UnitType. NotValid is true, so ToString
        /// gives "NaN", but members that read UnitType have nothing to read.
        /// </summary>
        public static readonly Quantity Null = new Quantity();
        private int unitIndex;
        private double siVal;

        public UnitType UnitType { get; private set; }

        public event EventHandler<UnitChangedEventArgs> UnitChanged;

        // For general member, initial unit is UnitType.CurrentUnitIndex.
        public Quantity(int unitTypeIndex, double siVal=double.NaN)
        {
            UnitType = UnitManager.Instance.GetUnitType(unitTypeIndex);
            this.siVal = siVal;
            unitIndex = UnitType.CurrentUnitIndex;
        }

        public Quantity(int unitTypeIndex, int unitIndex, double val=double.NaN)
        {
            UnitType = UnitManager.Instance.GetUnitType(unitTypeIndex);
            this.unitIndex = unitIndex;
            // val is given in unitIndex and converted to SI once, so later reads of Val convert
            // back from SI.
            siVal = UnitType.Convert(unitIndex, UnitType.SiIndex, val);
        }

        private Quantity()
        {
            siVal = double.NaN;
        }

        public Quantity(Quantity another)
        {
            CopyFrom(another);
        }

        public bool NotValid
        {
            get { return double.IsNaN(siVal); }
        }

        public bool IsValid { get { return !NotValid; } }

        public double SiVal
        {
            get { return siVal; }
            set { siVal = value; }
        }

        public double Val
        {
            get
            {
                int siUnitIndex = UnitType.SiIndex;
                return UnitType.Convert(siUnitIndex, unitIndex, siVal);
            }
            set
            {
                int siUnitIndex = UnitType.SiIndex;
                // The value is taken as being in the current display unit, and the unit itself is
                // left unchanged.
                siVal = UnitType.Convert(unitIndex, siUnitIndex, value);
            }
        }

        public double To(int aUnitIndex)
        {
            int siUnitIndex = UnitType.SiIndex;
            return UnitType.Convert(siUnitIndex, aUnitIndex, siVal);
        }

        public double ToCurrent()
        {
            int siUnitIndex = UnitType.SiIndex;
            int currentIndex = UnitType.CurrentUnitIndex;
            return UnitType.Convert(siUnitIndex, currentIndex, siVal);
        }

        public void From(double aVal, int aUnitIndex)
        {
            int siUnitIndex = UnitType.SiIndex;
            // Unlike setting Val, this reads aVal in any unit and keeps the display unit as it is.
            siVal = UnitType.Convert(aUnitIndex, siUnitIndex, aVal);
        }

        public int UnitIndex
        {
            get
            {
                return unitIndex;
            }
            set
            {
                if (unitIndex == value) return;
                unitIndex = value;
                // Copying the handler to a local keeps the null check and the call on the same
                // delegate if a subscriber detaches in between.
                EventHandler<UnitChangedEventArgs> eh = UnitChanged;
                if (eh != null)
                {
                    eh(this, new UnitChangedEventArgs(unitIndex));
                }
            }
        }

        public Unit Unit
        {
            get { return UnitType.GetUnit(UnitIndex); }
        }

        public void CopyFrom(Quantity another)
        {
            UnitType = another.UnitType;
            // The fields are copied directly, so no UnitChanged is raised and the other instance's
            // handlers are not taken over.
            unitIndex = another.unitIndex;
            siVal = another.siVal;
        }

        public void ToCurrentUnit()
        {
            UnitIndex = UnitType.CurrentUnitIndex;
        }

        //
        // Display function.
        // 
        public override string ToString()
        {
            if (NotValid) return "NaN";
            return string.Format("{0:G} {1}", Val, Unit.UnitDisplay);
        }

        public string ToString(string format)
        {
            return string.Format("{0:" + format + "} {1}", Val, Unit.UnitDisplay);
        }

        public string UnitDisplay
        {
            get { return Unit.UnitDisplay; }
        }

        // support the multiply of scalar.
        public static Quantity operator *(Quantity q, Double d)
        {
            if (q.NotValid)
            {
                // The result uses the type's current unit, not q's unit.
                return new Quantity(q.UnitType.TypeIndex, double.NaN);
            }
            return new Quantity(q.UnitType.TypeIndex, q.UnitIndex, q.Val * d);
        }

        public static Quantity operator /(Quantity q, Double d)
        {
            if (q.NotValid)
            {
                return new Quantity(q.UnitType.TypeIndex, double.NaN);
            }
            return new Quantity(q.UnitType.TypeIndex, q.UnitIndex, q.Val / d);
        }

        public static Quantity operator +(Quantity q1, Quantity q2)
        {
            if (q1.NotValid || q2.NotValid)
            {
                return new Quantity(q1.UnitType.TypeIndex, double.NaN);
            }
            double val = q1.siVal + q2.siVal;
            // SI values are added, so operands in different display units combine directly: 2 + 3
            // in SI gives 5 in SI, shown in q1's unit. No UnitChanged handler sees this change,
            // because nothing has subscribed to the new object yet.
            return new Quantity(q1.UnitType.TypeIndex, val) { UnitIndex = q1.UnitIndex };
        }

        public static Quantity operator -(Quantity q1, Quantity q2)
        {
            if (q1.NotValid || q2.NotValid)
            {
                return new Quantity(q1.UnitType.TypeIndex, double.NaN);
            }
            double val = q1.siVal - q2.siVal;
            return new Quantity(q1.UnitType.TypeIndex, val) { UnitIndex = q1.UnitIndex };
        }
    }
}

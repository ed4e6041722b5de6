/*
 * Maps a Div3Quantity property to a single numeric database entry through three unit types, which
 * must be set before Read, Write or NewDefault run. Read and NewDefault fetch the stored number
 * from the live or default database, optionally convert it, wrap it in a new Div3Quantity and
 * assign it to the property. Write takes the property's SiVal, applies the mirror-image conversion
 * and stores it. DataSourceIsSI chooses between passing the number through and converting it via
 * Unit1, Unit2 and Unit3. DisplayCurrentUnit decides whether the new quantity's parts are given
 * those unit indices.
 */
using calnoVio.ioUnit;
using calnoVio.DBObj;
using System;
using System.Reflection;
using System.Security.Policy;
using calnoVio.ScObj;

namespace calnoVio.ScObj.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class ScDiv3QuantityAttribute : ScValAttribute
    {
        /// <summary>
        /// Resolved by the matching UnitType setter and null until that setter runs, so the Unit
        /// getters and the non-SI conversions need the unit types set first.
        /// </summary>
        private UnitType type1;
        private UnitType type2;
        private UnitType type3;

        /// <summary>
        /// -1 means not configured; Read, Write and NewDefault throw if any of the three is still
        /// -1.
        /// </summary>
        private int unitType1 = -1;
        private int unitType2 = -1;
        private int unitType3 = -1;

        /// <summary>
        /// When true the stored number is used without conversion; when false Read, NewDefault and
        /// Write convert through Unit1, Unit2 and Unit3.
        /// </summary>
        private bool dataSourceIsSI = true;
        private bool displayCurrentUnit = true;

        /// <summary>
        /// -1 means use the unit type's current unit; the getter copies that index on first read
        /// and caches it, so later changes to the current unit are not picked up.
        /// </summary>
        private int unit1 = -1;
        private int unit2 = -1;
        private int unit3 = -1;

        public ScDiv3QuantityAttribute() : base()
        {
        }

        public ScDiv3QuantityAttribute(string entryName, bool isOut = false) : base(entryName, isOut)
        {
        }

        public bool DataSourceIsSI
        {
            get { return dataSourceIsSI; }
            set { dataSourceIsSI = value; }
        }
        public bool DisplayCurrentUnit
        {
            get { return displayCurrentUnit; }
            set { displayCurrentUnit = value; }
        }

        public int UnitType1
        {
            get { return unitType1; }
            set
            {
                unitType1 = value;
                type1 = UnitManager.Instance.GetUnitType(unitType1);
            }
        }

        public int UnitType2
        {
            get { return unitType2; }
            set
            {
                unitType2 = value;
                type2 = UnitManager.Instance.GetUnitType(unitType2);
            }
        }

        public int UnitType3
        {
            get { return unitType3; }
            set
            {
                unitType3 = value;
                type3 = UnitManager.Instance.GetUnitType(unitType3);
            }
        }

        public int Unit1
        {
            get
            {
                if (unit1 == -1)
                {
                    unit1 = type1.CurrentUnitIndex;
                }
                return unit1;
            }
            set { unit1 = value; }
        }

        public int Unit2
        {
            get
            {
                if (unit2 == -1)
                {
                    unit2 = type2.CurrentUnitIndex;
                }
                return unit2;
            }
            set { unit2 = value; }
        }

        public int Unit3
        {
            get
            {
                if (unit3 == -1)
                {
                    unit3 = type3.CurrentUnitIndex;
                }
                return unit3;
            }
            set { unit3 = value; }
        }

        /// <summary>
        /// Compares the declared type exactly, so a property typed as a class derived from
        /// Div3Quantity is rejected too.
        /// </summary>
        protected override void CheckType(string entryName, PropertyInfo info)
        {
            if (info.PropertyType != typeof(Div3Quantity))
            {
                throw new ApplicationException("ScDiv3QuantityAttribute must be used for DivQuantity data type! Entry name is " + entryName);
            }
        }
        public override void Read(object obj, string entryName, PropertyInfo info)
        {
            CheckType(entryName, info);
            // All three unit types must be configured before anything is read; the same three
            // checks open Write and NewDefault.
            if (UnitType1 == -1)
            {
                throw new ApplicationException("Please set unit type for ScDiv3QuantityAttribute! EntryName = " + entryName);
            }
            if (UnitType2 == -1)
            {
                throw new ApplicationException("Please set unit type for ScDiv3QuantityAttribute! EntryName = " + entryName);
            }
            if (UnitType3 == -1)
            {
                throw new ApplicationException("Please set unit type for ScDiv3QuantityAttribute! EntryName = " + entryName);
            }
            double dVal;

            // SI data source: the stored number goes straight into the quantity.
            if (DataSourceIsSI)
            {
                dVal = GetVal(entryName);
            }
            else
            {
                // Otherwise the stored number is converted between Unit1 and type1's SI unit,
                // while v2 and v3 are the SI size of one Unit2 and one Unit3; with v1 = 120, v2 =
                // 60 and v3 = 2, dVal = 120 / 60 / 2 = 1.
                double siVal = this.GetVal(entryName);
                double v1 = type1.Convert(Unit1, type1.SiIndex, siVal);
                double v2 = type2.Convert(Unit2, type2.SiIndex, 1);
                double v3 = type3.Convert(Unit3, type3.SiIndex, 1);
                dVal = v1 / v2 / v3;
            }

            Div3Quantity q = new Div3Quantity(UnitType1, UnitType2, UnitType3, dVal);
            // When false, each component gets the configured unit index instead of whatever index
            // the constructor gave it.
            if (!DisplayCurrentUnit)
            {
                q.Q1.UnitIndex = Unit1;
                q.Q2.UnitIndex = Unit2;
                q.Q3.UnitIndex = Unit3;
            }
            // The property receives a new object each time; an existing instance is not updated in
            // place.
            info.SetValue(obj, q, null);
        }

        public override void Write(object obj, string entryName, PropertyInfo info)
        {
            CheckType(entryName, info);
            if (UnitType1 == -1)
            {
                throw new ApplicationException("Please set unit type for ScDiv3QuantityAttribute! EntryName = " + entryName);
            }
            if (UnitType2 == -1)
            {
                throw new ApplicationException("Please set unit type for ScDiv3QuantityAttribute! EntryName = " + entryName);
            }
            if (UnitType3 == -1)
            {
                throw new ApplicationException("Please set unit type for ScDiv3QuantityAttribute! EntryName = " + entryName);
            }
            object val = info.GetValue(obj, null);
            // A null property writes nothing and leaves the database entry as it was.
            if (val == null) //CA_FLOWLOCKUP_OUTPUT may be null
            {
                return;
            }

            // The description defaults to the text after the last dot of the entry name, so
            // "Pump.Flow" gives "Flow" and "Flow" stays "Flow"; once set on this attribute it is
            // reused by later writes.
            if (DefaultDesc == null)
            {
                int idx = entryName.LastIndexOf('.');
                if (idx < 0)
                {
                    DefaultDesc = entryName;
                }
                else
                {
                    DefaultDesc = entryName.Substring(idx + 1);
                }
            }

            if (info.PropertyType == typeof(Div3Quantity))
            {
                var quantity = val as Div3Quantity;
                // The value is stored in SI when DataSourceIsSI is true; otherwise it is stored in
                // the form that Read converts from.
                double stored = quantity.SiVal;
                // Mirror of Read: the SI value is multiplied by the SI size of one Unit2 and one
                // Unit3, then converted with SiIndex and Unit1 in reversed argument order; with
                // SiVal = 1, v2 = 60 and v3 = 2 the conversion input is 120.
                if (!DataSourceIsSI)
                {
                    double v2 = type2.Convert(Unit2, type2.SiIndex, 1);
                    double v3 = type3.Convert(Unit3, type3.SiIndex, 1);
                    stored = type1.Convert(type1.SiIndex, Unit1, quantity.SiVal * v2 * v3);
                }
                SuperHelper.Db.SetVarEntryVal(entryName, stored, DefaultDesc, false);
            }
            else
                throw new ApplicationException(string.Format("Unknown data type {0}, entry name is {1}.", info.PropertyType, entryName));
        }

        /// <summary>
        /// Same steps as Read, but the number comes from GetDefaultDbVal, so the property is reset
        /// to its default.
        /// </summary>
        public override void NewDefault(object obj, string entryName, PropertyInfo info)
        {
            CheckType(entryName, info);
            if (UnitType1 == -1)
            {
                throw new ApplicationException("Please set unit type for ScDiv3QuantityAttribute! EntryName = " + entryName);
            }
            if (UnitType2 == -1)
            {
                throw new ApplicationException("Please set unit type for ScDiv3QuantityAttribute! EntryName = " + entryName);
            }
            if (UnitType3 == -1)
            {
                throw new ApplicationException("Please set unit type for ScDiv3QuantityAttribute! EntryName = " + entryName);
            }
            double dVal;

            if (DataSourceIsSI)
            {
                dVal = GetDefaultDbVal(entryName);
            }
            else
            {
                double siVal = this.GetDefaultDbVal(entryName);
                double v1 = type1.Convert(Unit1, type1.SiIndex, siVal);
                double v2 = type2.Convert(Unit2, type2.SiIndex, 1);
                double v3 = type3.Convert(Unit3, type3.SiIndex, 1);
                dVal = v1 / v2 / v3;
            }
            Div3Quantity q = new Div3Quantity(UnitType1, UnitType2, UnitType3, dVal);
            if (!DisplayCurrentUnit)
            {
                q.Q1.UnitIndex = Unit1;
                q.Q2.UnitIndex = Unit2;
                q.Q3.UnitIndex = Unit3;
            }
            info.SetValue(obj, q, null);
        }

        public override string ToStr(object obj)
        {
            var q = obj as Div3Quantity;
            if (q == null)
            {
                throw new ApplicationException("ScDiv3QuantityAttribute must be used for Quantity data type! Not for " + obj.GetType());
            }
            // Formats the quantity's Val, not its SiVal, through the base ValToStr.
            return ValToStr(q.Val);
        }
    }
}

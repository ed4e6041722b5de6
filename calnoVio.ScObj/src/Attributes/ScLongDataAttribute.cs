/*
 * Binds a property to one element of a long-data array entry, chosen by ArrayIndex, for properties
 * typed DivQuantity, Quantity or double. Read and NewDefault fetch the list from the live or
 * default database, take the VarData at ArrayIndex and build a new quantity from its Val with no
 * unit conversion, or assign Val directly for a double. Write stores SiVal, or the plain double,
 * back at that index. Quantity needs UnitType1 set, DivQuantity needs both unit types, and any
 * other property type throws.
 */
using calnoVio.ioUnit;
using calnoVio.DBObj;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace calnoVio.ScObj.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class ScLongDataAttribute : ScAttribute
    {
        /// <summary>
        /// Position inside the long-data list; it defaults to 0, negative values throw in every
        /// operation, and an index past the end of the list throws from the list indexer.
        /// </summary>
        public int ArrayIndex { get; set; }

        private UnitType type1;
        private UnitType type2;

        /// <summary>
        /// -1 means unset; the DivQuantity branches require both unit types, the Quantity branches
        /// only UnitType1, and the double branches neither.
        /// </summary>
        private int unitType1 = -1;
        private int unitType2 = -1;

        public ScLongDataAttribute() : base()
        {
        }

        public ScLongDataAttribute(string entryName, bool isOut = false) : base(entryName, isOut, true)
        {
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

        public override void Read(object obj, string entryName, PropertyInfo info)
        {
            // Checked before the property type, so a bad index throws even when the property type
            // is unsupported.
            if (ArrayIndex < 0)
            {
                throw new ApplicationException("ArrayIndex is null or negative!");
            }
            if (info.PropertyType == typeof(DivQuantity))
            {
                if (UnitType1 == -1)
                {
                    throw new ApplicationException("Please set unit type for ScDivQuantityAttribute! EntryName = " + entryName);
                }
                if (UnitType2 == -1)
                {
                    throw new ApplicationException("Please set unit type for ScDivQuantityAttribute! EntryName = " + entryName);
                }

                // A null list means the entry does not exist yet; the property keeps its current
                // value instead of being cleared.
                List<IEntryData> vDatas = SuperHelper.Db.GetLongData(entryName);
                if (vDatas == null) //In case the data has not yet initialized.
                {
                    return;
                }
                // Each element is cast with as, so the element at ArrayIndex must be a VarData for
                // the Val access that follows.
                VarData vd = vDatas[ArrayIndex] as VarData;

                // The stored Val goes to the constructor as is; no unit index or conversion is
                // applied here.
                DivQuantity q = new DivQuantity(UnitType1, UnitType2, vd.Val);
                info.SetValue(obj, q, null);
            }
            else if (info.PropertyType == typeof(Quantity))
            {
                if (UnitType1 == -1)
                {
                    throw new ApplicationException("Please set unit type for ScQuantityAttribute! EntryName = " + entryName);
                }

                List<IEntryData> vDatas = SuperHelper.Db.GetLongData(entryName);
                if (vDatas == null) //In case the data has not yet initialized.
                {
                    return;
                }
                VarData vd = vDatas[ArrayIndex] as VarData;

                Quantity q = new Quantity(UnitType1, vd.Val);
                info.SetValue(obj, q, null);
            }
            else if (info.PropertyType == typeof(double))
            {
                // Double properties need no unit type, and a missing list leaves the property
                // unchanged.
                List<IEntryData> vds = SuperHelper.Db.GetLongData(entryName);
                if (vds != null)
                {
                    VarData vd = vds[ArrayIndex] as VarData;
                    info.SetValue(obj, vd.Val, null);
                }
            }
            else
            {
                throw new ApplicationException(string.Format("{0} must be used for DivQuantity type! Entry name is {1}.", this.GetType(), entryName));
            }
        }


        public override void NewDefault(object obj, string entryName, PropertyInfo info)
        {
            if (ArrayIndex < 0)
            {
                throw new ApplicationException("ArrayIndex is null or negative!");
            }
            if (info.PropertyType == typeof(DivQuantity))
            {
                if (UnitType1 == -1)
                {
                    throw new ApplicationException("Please set unit type for ScDivQuantityAttribute! EntryName = " + entryName);
                }
                if (UnitType2 == -1)
                {
                    throw new ApplicationException("Please set unit type for ScDivQuantityAttribute! EntryName = " + entryName);
                }
                // Same lookup as Read but against the default database, so the property is reset
                // to its default element.
                VarData vd = ScDefault.EntryTool.DefaultDb.GetLongData(entryName)[ArrayIndex] as VarData;
                double dVal = vd.Val;
                DivQuantity q = new DivQuantity(UnitType1, UnitType2, dVal);
                info.SetValue(obj, q, null);
            }
            else if (info.PropertyType == typeof(Quantity))
            {
                if (UnitType1 == -1)
                {
                    throw new ApplicationException("Please set unit type for ScQuantityAttribute! EntryName = " + entryName);
                }
                VarData vd = ScDefault.EntryTool.DefaultDb.GetLongData(entryName)[ArrayIndex] as VarData;
                double dVal = vd.Val;
                Quantity q = new Quantity(UnitType1, dVal);
                info.SetValue(obj, q, null);
            }
            else if (info.PropertyType == typeof(double))
            {
                List<IEntryData> vds = ScDefault.EntryTool.DefaultDb.GetLongData(entryName);
                if (vds != null)
                {
                    VarData vd = vds[ArrayIndex] as VarData;
                    info.SetValue(obj, vd.Val, null);
                }
            }
            else
            {
                throw new ApplicationException(string.Format("{0} must be used for DivQuantity type! Entry name is {1}.", this.GetType(), entryName));
            }
        }

        public override void Write(object obj, string entryName, PropertyInfo info)
        {
            if (ArrayIndex < 0)
            {
                throw new ApplicationException("ArrayIndex is null or negative!");
            }
            if (info.PropertyType == typeof(DivQuantity))
            {
                if (UnitType1 == -1)
                {
                    throw new ApplicationException("Please set unit type for ScDivQuantityAttribute! EntryName = " + entryName);
                }
                if (UnitType2 == -1)
                {
                    throw new ApplicationException("Please set unit type for ScDivQuantityAttribute! EntryName = " + entryName);
                }
                // The as cast and null check mean an unset property writes nothing at this index.
                DivQuantity q = info.GetValue(obj, null) as DivQuantity;
                if (q == null) return;
                // The quantity's SI value is stored, not the value in its display unit.
                SuperHelper.Db.SetLongDataVal(entryName, ArrayIndex, q.SiVal);
            }
            else if (info.PropertyType == typeof(Quantity))
            {
                if (UnitType1 == -1)
                {
                    throw new ApplicationException("Please set unit type for ScQuantityAttribute! EntryName = " + entryName);
                }
                Quantity q = info.GetValue(obj, null) as Quantity;
                if (q == null) return;
                SuperHelper.Db.SetLongDataVal(entryName, ArrayIndex, q.SiVal);

            }
            else if (info.PropertyType == typeof(double))
            {
                // The property type is double on this branch, so the boxed value converts directly
                // to the number that is stored.
                double vd = Convert.ToDouble(info.GetValue(obj, null));
                SuperHelper.Db.SetLongDataVal(entryName, ArrayIndex, vd);
            }
            else
            {
                throw new ApplicationException(string.Format("{0} must be used for DivQuantity type! Entry name is {1}.", this.GetType(), entryName));
            }
        }
    }
}

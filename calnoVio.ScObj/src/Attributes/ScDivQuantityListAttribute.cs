/*
 * Moves a List<DivQuantity> property to and from a list entry in the database by reflection. Read
 * fills the property from SuperHelper.Db, NewDefault fills it from the default database, and Write
 * stores it back with SetArray. UnitType1 and UnitType2 must be set before any of these calls,
 * because their setters resolve the UnitType objects that the Unit getters and conversions use.
 * When DataSourceIsSI is false, stored numbers are in Unit1 per Unit2, and each element is
 * converted to or from SI on every call. Unit1 and Unit2 take the current unit on their first get
 * and then stay fixed.
 */
using calnoVio.ioUnit;
using calnoVio.DBObj;
using System;
using System.Collections.Generic;
using System.Reflection;
using calnoVio.ScObj;

namespace calnoVio.ScObj.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class ScDivQuantityListAttribute : ScAttribute
    {
        /// <summary>
        /// Resolved by the UnitType1 and UnitType2 setters and null until then, so the Unit getters
        /// and the non-SI conversions need both setters to have run.
        /// </summary>
        private UnitType type1;
        private UnitType type2;

        private int unitType1 = -1;
        private int unitType2 = -1;

        /// <summary>
        /// When true, stored numbers go straight into DivQuantity and SiVal is written back
        /// unchanged; when false, both directions go through Unit1 and Unit2.
        /// </summary>
        private bool dataSourceIsSI = true;

        /// <summary>
        /// -1 means unset: the getter replaces it with the unit type's current unit index on the
        /// first get and keeps that index afterwards.
        /// </summary>
        private int unit1 = -1;
        private int unit2 = -1;

        public ScDivQuantityListAttribute() : base()
        {
        }

        /// <summary>
        /// The third base argument is true here, unlike the single-quantity attribute.
        /// </summary>
        public ScDivQuantityListAttribute(string entryName, bool isOut = false) : base(entryName, isOut, true)
        {
        }

        public bool DataSourceIsSI
        {
            get { return dataSourceIsSI; }
            set { dataSourceIsSI = value; }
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


        public override void Read(object obj, string entryName, PropertyInfo info)
        {
            // The exact type is compared, so a property declared as IList<DivQuantity> or as a
            // subclass of the list is rejected.
            if (info.PropertyType != typeof(List<DivQuantity>))
            {
                throw new System.ApplicationException("ScDivQuantityListAttribute must be used for List<DivQuantity> data type! Entry name is " + entryName);
            }
            if (UnitType1 == -1)
            {
                throw new System.ApplicationException("Please set UnitType1 for ScDivQuantityListAttribute! EntryName = " + entryName);
            }
            if (UnitType2 == -1)
            {
                throw new System.ApplicationException("Please set UnitType2 for ScDivQuantityListAttribute! EntryName = " + entryName);
            }
            List<double> vals = SuperHelper.Db.GetList(entryName);
            List<DivQuantity> qList = new List<DivQuantity>();
            // A missing entry is tolerated only for output entries; those get an empty list rather
            // than null.
            if (vals == null)
            {
                if (!IsOutput)
                {
                    throw new System.ApplicationException("From ScDivQuantityListAttribute: Cannot find entry " + entryName);
                }
            }
            else
            {
                foreach (double dVal in vals)
                {
                    if (DataSourceIsSI)
                    {
                        qList.Add(new DivQuantity(UnitType1, UnitType2, dVal));
                    }
                    else
                    {
                        // Each element is converted from Unit1 to SI and divided by the SI size of
                        // one Unit2; an empty stored list gives an empty list.
                        double v1 = type1.Convert(Unit1, type1.SiIndex, dVal);
                        // v2 is the same for every element. Example: Unit1 is SI and one Unit2 is
                        // 60 SI units, so a stored 120 becomes 120 / 60 = 2.
                        double v2 = type2.Convert(Unit2, type2.SiIndex, 1);
                        qList.Add(new DivQuantity(UnitType1, UnitType2, v1 / v2));
                    }
                }
            }

            info.SetValue(obj, qList, null);
        }

        public override void Write(object obj, string entryName, PropertyInfo info)
        {
            if (info.PropertyType != typeof(List<DivQuantity>))
            {
                throw new System.ApplicationException("ScDivQuantityListAttribute must be used for List<DivQuantity> data type! Entry name is " + entryName);
            }
            if (UnitType1 == -1)
            {
                throw new System.ApplicationException("Please set UnitType1 for ScDivQuantityListAttribute! EntryName = " + entryName);
            }
            if (UnitType2 == -1)
            {
                throw new System.ApplicationException("Please set UnitType2 for ScDivQuantityListAttribute! EntryName = " + entryName);
            }
            object val = info.GetValue(obj, null);
            // A null list writes nothing, so the stored array keeps its previous contents.
            if (val == null) //CA_FLOWLOCKUP_OUTPUT may be null
            {
                return;
            }

            // The description defaults to the text after the last dot, so "A.B.Rate" gives "Rate".
            // It is cached on the attribute instance and reused for every later write.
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

            List<DivQuantity> qList = val as List<DivQuantity>;
            List<double> dVals = new List<double>();
            // The whole list is replaced by its SI values in the same order, or by its values in
            // Unit1 per Unit2 when DataSourceIsSI is false, as Read expects; an empty list writes
            // an empty array.
            foreach (var q in qList)
            {
                if (DataSourceIsSI)
                    dVals.Add(q.SiVal);
                else
                    dVals.Add(type1.Convert(type1.SiIndex, Unit1, q.SiVal * type2.Convert(Unit2, type2.SiIndex, 1)));
            }
            // SetArray is given the whole list, so elements removed from the property are not kept
            // in the entry.
            SuperHelper.Db.SetArray(entryName, dVals, DefaultDesc);
        }


        public override void NewDefault(object obj, string entryName, PropertyInfo info)
        {
            if (info.PropertyType != typeof(List<DivQuantity>))
            {
                throw new System.ApplicationException("ScDivQuantityListAttribute must be used for List<DivQuantity> data type! Entry name is " + entryName);
            }
            if (UnitType1 == -1)
            {
                throw new System.ApplicationException("Please set UnitType1 for ScDivQuantityListAttribute! EntryName = " + entryName);
            }
            if (UnitType2 == -1)
            {
                throw new System.ApplicationException("Please set UnitType2 for ScDivQuantityListAttribute! EntryName = " + entryName);
            }
            // Unlike Read, the values come from the default database. The Unit1/Unit2 conversion
            // below is the same as in Read.
            List<double> vals = ScDefault.EntryTool.DefaultDb.GetList(entryName);
            List<DivQuantity> qList = new List<DivQuantity>();
            // A missing default gives an empty list, with no error even for inputs, unlike Read.
            if (vals != null)
            {
                foreach (double dVal in vals)
                {
                    if (DataSourceIsSI)
                    {
                        qList.Add(new DivQuantity(UnitType1, UnitType2, dVal));
                    }
                    else
                    {
                        double v1 = type1.Convert(Unit1, type1.SiIndex, dVal);
                        double v2 = type2.Convert(Unit2, type2.SiIndex, 1);
                        qList.Add(new DivQuantity(UnitType1, UnitType2, v1 / v2));
                    }
                }
            }

            // The property always receives a new list, empty when the default is missing, and
            // never null.
            info.SetValue(obj, qList, null);
        }
    }
}

/*
 * Maps a List<Quantity> property to a numeric array entry in the database. Read and NewDefault
 * turn each stored number into a Quantity of the configured UnitType, optionally pass it through
 * UnitTool.ToAbsoluteP, and assign the new list. Write collects each quantity's SiVal and stores
 * the array with a description taken from the entry name. The property type must be exactly
 * List<Quantity> and UnitType must be set, or every operation throws.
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
    public class ScQuantityListAttribute : ScAttribute
    {
        private UnitType uType;

        /// <summary>
        /// UnitSystem is not read by Read, Write or NewDefault here. IsAbsolutePressure gives the
        /// quantities of Read and NewDefault the absolute pressure unit.
        /// </summary>
        private string unitSystem = "";
        /// <summary>
        /// -1 means unset; the setter also resolves uType, which the Unit getter needs.
        /// </summary>
        private int unitType = -1;
        private bool isAbsolutePressure = false;


        /// <summary>
        /// Stays -1 until Unit is first read, which then caches uType's current unit index; Read,
        /// Write and NewDefault here do not use it.
        /// </summary>
        private int unit = -1;
        public ScQuantityListAttribute() : base()
        {
        }

        public ScQuantityListAttribute(string entryName, bool isOut = false)
            : base(entryName, isOut, true)
        {
        }

        /// <summary>
        /// Sets IsAbsolutePressure at construction so the flag does not need a named argument.
        /// </summary>
        public ScQuantityListAttribute(string entryName, bool bAbsPres, bool isOut = false)
            : base(entryName, isOut, true)
        {
            IsAbsolutePressure = bAbsPres;
        }

        public string UnitSystem
        {
            get { return unitSystem; }
            set { unitSystem = value; }
        }

        public int UnitType
        {
            get { return unitType; }
            set
            {
                unitType = value;
                uType = UnitManager.Instance.GetUnitType(unitType);
            }
        }

        public bool IsAbsolutePressure
        {
            get { return isAbsolutePressure; }
            set
            {
                isAbsolutePressure = value;
            }
        }

        public int Unit
        {
            get
            {
                if (unit == -1)
                {
                    unit = uType.CurrentUnitIndex;
                }
                return unit;
            }
            set { unit = value; }
        }

        public override void Read(object obj, string entryName, PropertyInfo info)
        {
            if (info.PropertyType != typeof(List<Quantity>))
            {
                throw new System.ApplicationException("ScQuantityListAttribute must be used for List<Quantity> data type! Entry name is " + entryName);
            }
            if (UnitType == -1)
            {
                throw new System.ApplicationException("Please set unit type for ScQuantityListAttribute! EntryName = " + entryName);
            }
            List<double> vals = SuperHelper.Db.GetList(entryName);
            List<Quantity> quList = new List<Quantity>();
            // A missing list still leads to an empty list being assigned, so Read never leaves the
            // property null.
            if (vals != null)
            {
                foreach (double dVal in vals)
                {
                    Quantity q = new Quantity(UnitType, dVal);
                    // Each quantity is built from the stored number first and only then converted
                    // to absolute pressure in place.
                    if (IsAbsolutePressure)
                    {
                        UnitTool.ToAbsoluteP(q);
                    }
                    quList.Add(q);
                }
            }

            info.SetValue(obj, quList, null);
        }

        public override void Write(object obj, string entryName, PropertyInfo info)
        {
            if (info.PropertyType != typeof(List<Quantity>))
            {
                throw new System.ApplicationException("ScQuantityListAttribute must be used for List<Quantity> data type! Entry name is " + entryName);
            }
            if (UnitType == -1)
            {
                throw new System.ApplicationException("Please set unit type for ScQuantityAttribute! EntryName = " + entryName);
            }
            object val = info.GetValue(obj, null);
            // A null property writes nothing.
            if (val == null) //CA_FLOWLOCKUP_OUTPUT may be null
            {
                return;
            }

            // The description defaults to the last dot-separated segment of the entry name, so
            // "Line.Pressures" gives "Pressures".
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

            List<Quantity> qList = val as List<Quantity>;
            List<double> dVals = new List<double>();
            // Stores SiVal for each element in list order without any pressure adjustment; an
            // empty list writes an empty array.
            foreach (var q in qList)
            {
                dVals.Add(q.SiVal);
            }
            SuperHelper.Db.SetArray(entryName, dVals, DefaultDesc);
        }


        public override void NewDefault(object obj, string entryName, PropertyInfo info)
        {
            if (info.PropertyType != typeof(List<Quantity>))
            {
                throw new System.ApplicationException("ScQuantityListAttribute must be used for List<Quantity> data type! Entry name is " + entryName);
            }
            if (UnitType == -1)
            {
                throw new System.ApplicationException("Please set unit type for ScQuantityListAttribute! EntryName = " + entryName);
            }
            // Same list building as Read, but from the default database.
            List<double> vals = ScDefault.EntryTool.DefaultDb.GetList(entryName);
            List<Quantity> quList = new List<Quantity>();
            if (vals != null)
            {
                foreach (double dVal in vals)
                {
                    Quantity q = new Quantity(UnitType, dVal);
                    if (IsAbsolutePressure)
                    {
                        UnitTool.ToAbsoluteP(q);
                    }
                    quList.Add(q);
                }
            }

            info.SetValue(obj, quList, null);
        }
    }
}

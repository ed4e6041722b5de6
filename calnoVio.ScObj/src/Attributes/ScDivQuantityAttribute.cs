/*
 * Reads and writes DivQuantity properties, each built from a numerator and a denominator unit
 * type, using the number-fetching and formatting helpers inherited from ScValAttribute. Read and
 * NewDefault fetch one number, from SuperHelper.Db or EntryTool.DefaultDb. When the stored number
 * is in Unit1 per Unit2, they convert it to SI, and they build a DivQuantity from the SI value.
 * Write performs the reverse conversion. UnitType1 and UnitType2 must be set first, since their
 * setters resolve the unit type objects that the conversions and the Unit1 and Unit2 getters use.
 */
using calnoVio.ioUnit;
using System;
using System.Linq;
using System.Reflection;
using System.Text;

namespace calnoVio.ScObj.Attributes
{
    /// <summary>
    /// divide quantity with two units
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ScDivQuantityAttribute : ScValAttribute
    {
        #region fields
        /// <summary>
        /// Resolved from UnitManager when UnitType1 and UnitType2 are assigned; they stay null
        /// until then.
        /// </summary>
        private UnitType type1;
        private UnitType type2;

        private bool dataSourceIsSI = true;
        private bool displayCurrentUnit = true;
        private string unitSystem = "";
        /// <summary>
        /// -1 means not set: unit types left at -1 make Read, Write and NewDefault throw, and units
        /// left at -1 are filled from the unit type's current unit on first get.
        /// </summary>
        private int unitType1 = -1;
        private int unitType2 = -1;
        private int unit1 = -1;
        private int unit2 = -1;

        #endregion

        #region properties

        /// <summary>
        /// data source has unit or is a SI value where there is no unit
        /// </summary>
        public bool DataSourceIsSI
        {
            get { return dataSourceIsSI; }
            set { dataSourceIsSI = value; }
        }

        /// <summary>
        /// SI unit or original unit, default is true
        /// </summary>
        public bool DisplayCurrentUnit
        {
            get { return displayCurrentUnit; }
            set { displayCurrentUnit = value; }
        }

        /// <summary>
        /// unit system
        /// </summary>
        public string UnitSystem
        {
            get { return unitSystem; }
            set { unitSystem = value; }
        }
        /// <summary>
        /// numerator unit type
        /// </summary>
        public int UnitType1
        {
            get { return unitType1; }
            set { unitType1 = value;
                type1 = UnitManager.Instance.GetUnitType(unitType1); }
        }

        /// <summary>
        /// denomintor unit type
        /// </summary>
        public int UnitType2
        {
            get { return unitType2; }
            set
            {
                unitType2 = value;
                type2 = UnitManager.Instance.GetUnitType(unitType2);
            }
        }

        /// <summary>
        /// if not set, the default unit will be taken
        /// </summary>
        public int Unit1
        {
            get {
                // The current unit index is read once and cached in unit1, so a later change of
                // the current unit does not affect this attribute.
                if (unit1 == -1)
                {
                    unit1 = type1.CurrentUnitIndex;
                }
                return unit1; }
            set { unit1 = value; }
        }
        /// <summary>
        /// if not set, the default unit will be taken
        /// </summary>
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
        #endregion

        #region ctor and methods

        public ScDivQuantityAttribute() : base() { }

        /// <summary>
        /// ctor with entryName
        /// </summary>
        /// <param name="entryName"></param>
        /// <param name="isOut"></param>
        public ScDivQuantityAttribute(string entryName, bool isOut = false)
            : base(entryName, isOut)
        { }

        protected override void CheckType(string entryName, PropertyInfo info)
        {
            if (info.PropertyType != typeof(DivQuantity))
            {
                throw new ApplicationException("ScDivQuantityAttribute must be used for DivQuantity data type! Entry name is " + entryName);
            }
        }
        public override void Read(object obj, string entryName, PropertyInfo info)
        {
            // The property type is checked before the unit types, so a wrong type is reported
            // first.
            this.CheckType(entryName, info);
            if (UnitType1 == -1)
            {
                throw new ApplicationException("Please set unit type for ScDivQuantityAttribute! EntryName = " + entryName);
            }
            if (UnitType2 == -1)
            {
                throw new ApplicationException("Please set unit type for ScDivQuantityAttribute! EntryName = " + entryName);
            }

            double val;
            DivQuantity dq;
            if (this.DataSourceIsSI)
            {
                // GetVal comes from ScValAttribute, so IsArray, ArrayIndex and IsMax decide which
                // number is taken; a missing plain entry gives NaN.
                val = GetVal(entryName);
            }
            else
            {
                // get the data from database with quantity unit
                double valInQu = GetVal(entryName);
                // convert to SI unit
                double val1 = type1.Convert(Unit1, type1.SiIndex, valInQu);
                // The stored number is in Unit1 per Unit2, so the numerator in SI is divided by
                // the SI size of one Unit2; if Unit1 were kilometres and Unit2 hours, 60 would
                // become 60000 / 3600, about 16.67.
                double val2 = type2.Convert(Unit2, type2.SiIndex, 1);
                val = val1 / val2;
            }
            // The DivQuantity receives the SI value in both branches; only its displayed units
            // change below.
            dq = new DivQuantity(UnitType1, UnitType2, val);
            // should use original unit
            if (!this.DisplayCurrentUnit)
            {
                // With DisplayCurrentUnit false, the two parts show in this attribute's Unit1 and
                // Unit2 rather than the current units.
                dq.Q1.UnitIndex = Unit1;
                dq.Q2.UnitIndex = Unit2;
            }

            info.SetValue(obj, dq, null);
        }

        public override void Write(object obj, string entryName, PropertyInfo info)
        {
            // Write checks the same preconditions as Read before looking at the property, so an
            // unset unit type throws even when the value is null.
            this.CheckType(entryName, info);
            if (UnitType1 == -1)
            {
                throw new ApplicationException("Please set unit type for ScDivQuantityAttribute! EntryName = " + entryName);
            }
            if (UnitType2 == -1)
            {
                throw new ApplicationException("Please set unit type for ScDivQuantityAttribute! EntryName = " + entryName);
            }
            // get the object property's SI value
            object oVal = info.GetValue(obj, null);
            if (oVal == null)
            {
                return;
            }
            // As in the base Write, a missing description becomes the last dot-separated part of
            // the entry name and is kept on this instance.
            if (this.DefaultDesc == null)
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
            if (info.PropertyType == typeof(DivQuantity))
            {
                DivQuantity dq = oVal as DivQuantity;
                // Stored in SI, whatever unit the quantity is displayed in, when DataSourceIsSI is
                // true; otherwise in Unit1 per Unit2, as Read expects.
                double stored = dq.SiVal;
                // This inverts Read: the SI value times the SI size of one Unit2 gives the
                // numerator in SI, which is then converted to Unit1; in the kilometres per hour
                // case, 16.67 times 3600 gives about 60000, written as 60.
                if (!this.DataSourceIsSI)
                    stored = type1.Convert(type1.SiIndex, Unit1, stored * type2.Convert(Unit2, type2.SiIndex, 1));
                SuperHelper.Db.SetVarEntryVal(entryName, stored, DefaultDesc);
                return;
            }
            else
            {
                throw new ApplicationException(string.Format("Unknown data type {0}, entry name is {1}.",
                    info.PropertyType, entryName));
            }
        }

        /// <summary>
        /// Same steps as Read, but the number comes from the defaults database through
        /// GetDefaultDbVal.
        /// </summary>
        public override void NewDefault(object obj, string entryName, PropertyInfo info)
        {
            this.CheckType(entryName, info);
            if (UnitType1 == -1)
            {
                throw new ApplicationException("Please set unit type for ScDivQuantityAttribute! EntryName = " + entryName);
            }
            if (UnitType2 == -1)
            {
                throw new ApplicationException("Please set unit type for ScDivQuantityAttribute! EntryName = " + entryName);
            }

            // get the data from default database with SI unit
            double val;
            DivQuantity dq;
            if (this.DataSourceIsSI)
            {
                val = GetDefaultDbVal(entryName);
            }
            else
            {
                double valInQu = GetDefaultDbVal(entryName);
                // convert to SI unit
                double val1 = type1.Convert(Unit1, type1.SiIndex, valInQu);
                double val2 = type2.Convert(Unit2, type2.SiIndex, 1);
                val = val1 / val2;
            }
            dq = new DivQuantity(UnitType1, UnitType2, val);
            // should use original unit
            if (!this.DisplayCurrentUnit)
            {
                dq.Q1.UnitIndex = Unit1;
                dq.Q2.UnitIndex = Unit2;
            }

            info.SetValue(obj, dq, null);
        }

        public override string ToStr(object obj)
        {
            // Formats dq.Val with the inherited ValToStr, so Format, Format2, HasNull and
            // NanMethod all apply; any object that is not a DivQuantity throws.
            DivQuantity dq = obj as DivQuantity;
            if (dq == null)
            {
                throw new ApplicationException("ScDivQuantityAttribute must be used for Quantity data type! Not for " + obj.GetType());
            }
            return ValToStr(dq.Val);
        }
        #endregion

    }
}

using calnoVio.ioUnit;
using System;
using System.Linq;
using System.Reflection;
using System.Text;

namespace calnoVio.ScObj.Attributes
{
    /// <summary>
    /// Tag this attribute to a data member of a class.
    /// Data member must not be struct.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ScQuantityAttribute : ScValAttribute
    {
        #region fields

        /// <summary>
        /// Resolved whenever UnitType is set; it stays null until then, so Unit and the conversions
        /// need UnitType first.
        /// </summary>
        private UnitType uType;
        private bool dataSourceIsSI = true;
        private bool displayCurrentUnit = true;
        private int unitType = -1;
        private string unitSystem = "";
        private int unit = -1;
        #endregion

        #region properties

        /// <summary>
        /// data source has unit or is a SI value where there is no unit
        /// </summary>
        public bool DataSourceIsSI
        {
            get => dataSourceIsSI;
            set => dataSourceIsSI = value;
        }
        /// <summary>
        /// SI unit or original unit, default is true
        /// </summary>
        public bool DisplayCurrentUnit
        {
            get => displayCurrentUnit;
            set => displayCurrentUnit = value;
        }

        public bool IsAbsolutePressure { get; set; }

        /// <summary>
        /// unit type
        /// </summary>
        public int UnitType
        {
            get { return unitType; }
            set { unitType = value;
                uType = calnoVio.ioUnit.UnitManager.Instance.GetUnitType(unitType);
            }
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
        /// if not set, the default unit will be taken
        /// </summary>
        public int Unit
        {
            // Lazy default: the current unit index is captured on first access and cached.
            get {
                if(unit==-1)
                {
                    unit = uType.CurrentUnitIndex;
                }
                return unit; }
            set { unit = value; }
        }
        #endregion

        #region methods
        public ScQuantityAttribute() : base() { }

        /// <summary>
        /// ctor with entryName
        /// </summary>
        /// <param name="entryName"></param>
        /// <param name="isOut"></param>
        public ScQuantityAttribute(string entryName, bool isOut = false)
            : base(entryName, isOut)
        { }

        protected override void CheckType(string entryName, PropertyInfo info)
        {
            if(info.PropertyType!=typeof(Quantity))
            {
                throw new ApplicationException("ScQuantityAttribute must be used for Quantity data type! Entry name is "+entryName);
            }
        }
        public override void Read(object obj, string entryName, PropertyInfo info)
        {
            this.CheckType(entryName, info);
            if (UnitType==-1)
            {
                throw new ApplicationException("Please set unit type for ScQuantityAttribute! EntryName = "+entryName);
            }
            // get the data from database with SI unit
            double val;
            Quantity q;
            // An SI source is used as is; otherwise the stored number is in Unit and converted to
            // SI.
            if (this.DataSourceIsSI)
            {
                val = GetVal(entryName);                
            }
            else
            {
                // get the data from database with quantity unit
                double valInQu = GetVal(entryName);
                // convert to SI unit
                val = uType.Convert(Unit, uType.SiIndex, valInQu);
            }
            // Built from the SI value; setting UnitIndex below changes only the display unit.
            q = new Quantity(UnitType, val);
            // should use original unit
            if (!this.DisplayCurrentUnit)
            {
                q.UnitIndex = Unit;
            }
            // Applied after the display unit is chosen, so the conversion works on the final
            // quantity.
            if (this.IsAbsolutePressure)
            {
                UnitTool.ToAbsoluteP(q);
            }
            info.SetValue(obj, q, null);
        }

        public override void Write(object obj, string entryName, PropertyInfo info)
        {
            this.CheckType(entryName, info);
            if (UnitType == -1)
            {
                throw new ApplicationException("Please set unit type for ScQuantityAttribute! EntryName = " + entryName);
            }
            // get the object property's SI value
            object oVal = info.GetValue(obj, null);
            if (oVal == null)
            {
                return;
            }
            // The description defaults to the text after the last dot of the entry name and is
            // cached on the attribute.
            if (this.DefaultDesc == null)
            {
                int idx = entryName.LastIndexOf('.');
                if (idx < 0)
                {
                    DefaultDesc = entryName;
                }
                else
                {
                    DefaultDesc = entryName.Substring(idx+1);
                }
            }
            if (info.PropertyType == typeof(Quantity))
            {
                Quantity q = oVal as Quantity;
                // Stored in SI when DataSourceIsSI is true; otherwise in Unit, as Read expects.
                double stored = q.SiVal;
                if (!this.DataSourceIsSI)
                    stored = uType.Convert(uType.SiIndex, Unit, stored);
                SuperHelper.Db.SetVarEntryVal(entryName, stored, DefaultDesc);
                return;
            }
            else
            {
                throw new ApplicationException(string.Format("Unknown data type {0}, entry name is {1}.",
                    info.PropertyType, entryName));
            }
        }

        public override void NewDefault(object obj, string entryName, PropertyInfo info)
        {
            this.CheckType(entryName, info);
            if (UnitType == -1)
            {
                throw new ApplicationException("Please set unit type for ScQuantityAttribute! EntryName = " + entryName);
            }

            // get the data from default database with SI unit
            double val;
            Quantity q;
            if (this.DataSourceIsSI)
            {
                val = GetDefaultDbVal(entryName);
            }
            else
            {
                double valInQu = GetDefaultDbVal(entryName);
                // convert to SI unit
                val = uType.Convert(Unit, uType.SiIndex, valInQu);
            }
            q = new Quantity(UnitType, val);
            // should use original unit
            if (!this.DisplayCurrentUnit)
            {
                q.UnitIndex = Unit;
            }
            if (this.IsAbsolutePressure)
            {
                UnitTool.ToAbsoluteP(q);
            }
            info.SetValue(obj, q, null);
        }

        public override string ToStr(object obj)
        {
            Quantity q = obj as Quantity;
            if (q == null)
            {
                throw new ApplicationException("ScQuantityAttribute must be used for Quantity data type! Not for " + obj.GetType());
            }
            // Formats the displayed value in the current unit.
            return ValToStr(q.Val);
        }

        #endregion

    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace calnoVio.ScObj.Attributes
{
    /// <summary>
    /// Tag this attribute to a data member of a class.
    /// Data member must not be struct.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited =true)]
    public class ScValAttribute : ScAttribute
    {

        #region methods

        public ScValAttribute() : base() { }
        /// <summary>
        /// ctor with entryName
        /// </summary>
        /// <param name="entryName"></param>
        /// <param name="isOut"></param>
        public ScValAttribute(string entryName, bool isOut = false)
            : base(entryName, isOut, true)
        { }

        /// <summary>
        /// the entry is in an array
        /// </summary>
        public bool IsArray { get; set; }
        /// <summary>
        /// if the entry is array, ArrayIndex indicates the index that will be used
        /// </summary>
        public int ArrayIndex { get; set; }

        /// <summary>
        /// if the entry is array, IsMax indicates the Maximum value will be used
        /// If IsMax is true and ArrayIndex has no meanings.
        /// If IsMax is false, the ArrayIndex Will be used.
        /// </summary>
        public bool IsMax { get; set; }
        /// <summary>
        /// When true, the sentinel -9999 (within 0.0001) is shown like NaN.
        /// </summary>
        public bool HasNull { get; set; }
        private NanMethod nanMethod = NanMethod.NA;
        /// <summary>
        /// how a NaN value is shown as string
        /// </summary>
        public NanMethod NanMethod { get=>nanMethod; set=>nanMethod =value; }

        /// <summary>
        /// When true, values below Threshold use Format2 instead of Format.
        /// </summary>
        public bool HasFormat2 { get; set; }

        /// <summary>
        /// decimal point threshold
        /// </summary>
        public double Threshold { get; set; }
        /// <summary>
        /// second decimal point
        /// </summary>
        public string Format2 { get; set; }
        protected string format="#,0.00";
        /// <summary>
        /// for convert double to string in output
        /// </summary>
        public string Format { get=>format; set=>format =value; }

        protected const double default_null_value = -9999;
        private const double default_null_precision = 0.0001;

        protected virtual double GetVal(string entryName)
        {
            if (!IsArray)
            {
                return SuperHelper.Db.GetVal(entryName, double.NaN);
            }
            // Array entries require a non-empty list; a missing value throws instead of giving
            // NaN.
            List<double> list = SuperHelper.Db.GetList(entryName);
            if (list==null || list.Count==0)
            {
                throw new ApplicationException(string.Format("{0} cannot find the entry {1}.", this.GetType(), entryName));
            }
            if(!IsMax)
            {
                // ArrayIndex is not range-checked, so an index past the end throws
                // ArgumentOutOfRangeException.
                return list[ArrayIndex];
            }
            // List.Max returns NaN if any element is NaN.
            return list.Max();
        }

        protected virtual double GetDefaultDbVal(string entryName)
        {
            if (!IsArray)
            {
                return ScDefault.EntryTool.DefaultDb.GetVal(entryName, double.NaN);
            }
            List<double> list = ScDefault.EntryTool.DefaultDb.GetList(entryName);
            if (list == null || list.Count == 0)
            {
                throw new ApplicationException(string.Format("{0} cannot find the entry {1}.", this.GetType(), entryName));
            }
            if (!IsMax)
            {
                return list[ArrayIndex];
            }
            return list.Max();
        }

        protected virtual void CheckType(string entryName, PropertyInfo info)
        {
            if(info.PropertyType!=typeof(double))
            {
                throw new ApplicationException(string.Format("{0} must be used for double data type! Entry name is {1}.", this.GetType(), entryName));
            }
        }
        public override void Read(object obj, string entryName, PropertyInfo info)
        {
            this.CheckType(entryName, info);
            info.SetValue(obj, this.GetVal(entryName), null);
        }

        public override void NewDefault(object obj, string entryName, PropertyInfo info)
        {
            this.CheckType(entryName, info);
            info.SetValue(obj, GetDefaultDbVal(entryName), null);
        }

        /// <summary>
        /// Only checks the type; nothing is written to the database.
        /// </summary>
        public override void Write(object obj, string entryName, PropertyInfo info)
        {
            this.CheckType(entryName, info);
        }

        public override string ToStr(object obj)
        {
            double v = (double)obj;
            return ValToStr(v);
        }

        protected string ValToStr(double val)
        {
            // NaN and, with HasNull, the -9999 sentinel, for example -9999.00005, print as
            // NanMethod says: "NA", empty text, "0", "-" or the value's own text.
            if (NanMethod.IsMissing(val) ||
                (this.HasNull && Math.Abs(val- default_null_value)<default_null_precision))
            {
                return NanMethod.MissingText(val);
            }
            // Infinity prints as empty text, unless ShowFalseVal shows it as it is.
            if(double.IsInfinity(val))
            {
                return NanMethod == NanMethod.ShowFalseVal ? val.ToString() : "";
            }
            try
            {
                // Strictly below Threshold, so negative values also use Format2. For example, with
                // Threshold 1, the value 0.5 uses Format2 and 1.0 uses Format.
                if (this.HasFormat2 && val < Threshold)
                {
                    if (Format2 != null && Format2.Contains("{0"))
                    {
                        return string.Format(Format2, val);
                    }
                    return val.ToString(Format2);
                }

                if (Format != null && Format.Contains("{0"))
                {
                    return string.Format(Format, val);
                }
                return val.ToString(Format);
            }
            catch (FormatException) when (NanMethod == NanMethod.CatchExcep)
            {
                return "";
            }
        }
        #endregion
    }
}

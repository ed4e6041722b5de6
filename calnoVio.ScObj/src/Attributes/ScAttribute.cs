/*
 * Attributes placed on properties move each property's value between an object and a named
 * database entry by reflection. Read fills the property from SuperHelper.Db, NewDefault fills it
 * from EntryTool.DefaultDb, Write stores it back into SuperHelper.Db, and ToStr turns a value into
 * display text; callers pass in the object, the entry name and the PropertyInfo. The base
 * ScAttribute picks the conversion from the property's exact type, while ScBoolAttribute and
 * ScDateAttribute each accept one type and define how it is stored and shown. ScFormatAttribute
 * stands apart and only turns a double, a quantity or a string into formatted text.
 */
using calnoVio.DBObj;
using ScDefault;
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
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ScAttribute : Attribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public ScAttribute() { }
        /// <summary>
        /// ctor with entry name
        /// </summary>
        /// <param name="entryName"></param>
        /// <param name="isOut"></param>
        /// <param name="isRequired"></param>
        public ScAttribute(string entryName, bool isOut = false, bool isRequired = true)
        {
            // Unlike the parameterless constructor, which leaves IsRequired at false, this one
            // defaults IsRequired to true and IsOutput to false.
            Entry = entryName;
            IsOutput = isOut;
            IsRequired = isRequired;
        }

        /// <summary>
        /// Database entry. If not set, or set as null, the property name will be taken.
        /// </summary>
        public string Entry { get; set; }

        /// <summary>
        /// Whether to write in to output. Default value is false
        /// </summary>
        public bool IsOutput { get; set; }

        /// <summary>
        /// Whether it is required in the database. Default value is true.
        /// </summary>
        public bool IsRequired { get; set; }
        /// <summary>
        /// Whether full load of storage object occurs
        /// </summary>
        public bool IsFull { get; set; }

        /// <summary>
        /// The entry's description, used to update database, If not set or set as null,
        /// the member name will be taken
        /// </summary>
        public string DefaultDesc { get; set; }
        /// <summary>
        /// Value written along with a string entry
        /// </summary>
        public double DefaultVal { get; set; }

        /// <summary>
        /// The entry holds a two-dimensional array; a List&lt;double&gt; property takes its first row.
        /// </summary>
        public bool ArrayRow { get; set; }

        /// <summary>
        /// The property takes no initial value from the defaults project in NewDefault.
        /// </summary>
        public bool NoInit { get; set; }

        /// <summary>
        /// Read the db entry's double to property. Default entry name is the property name,
        /// like Abc => Abc
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="entryName"></param>
        /// <param name="info"></param>
        public virtual void Read(object obj, string entryName, PropertyInfo info)
        {
            // Types are compared exactly, so a subclass or a nullable form of a listed type
            // reaches the exception at the end. The second argument of each Get call is the
            // fallback for a missing entry: NaN for double, 0 for int, false for bool and empty
            // text for string.
            Type t = info.PropertyType;
            if (t == typeof(double))
            {
                double d = SuperHelper.Db.GetVal(entryName, double.NaN);
                info.SetValue(obj, d, null);
            }
            else if (t == typeof(int))
            {
                int i = SuperHelper.Db.GetInt(entryName, 0);
                info.SetValue(obj, i, null);
            }
            else if (t == typeof(bool))
            {
                bool b = SuperHelper.Db.GetBool(entryName, false);
                info.SetValue(obj, b, null);
            }
            else if(t==typeof(string))
            {
                string s = SuperHelper.Db.GetDesc(entryName, "");
                info.SetValue(obj, s, null);
            }
            else if (t == typeof(List<double>))
            {
                List<double> array = SuperHelper.Db.GetList(entryName);
                ArrayData ad;
                // With ArrayRow set and a stored array of more than one dimension, only the first
                // Sizes[1] values are kept; for Sizes {2, 3} and six stored values, the first
                // three become the property's list. Without ArrayRow the whole list from GetList
                // is assigned.
                if (ArrayRow && SuperHelper.Db.TryGetArray(entryName, out ad) && ad.Sizes.Length > 1)
                {
                    array = array.GetRange(0, ad.Sizes[1]);
                }
                info.SetValue(obj, array, null);
            }
            else if(t== typeof(List<int>))
            {
                List<double> array = SuperHelper.Db.GetList(entryName);
                // A null list leaves the property's current value in place. Each double is cast to
                // int, which truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
                if(array!=null)
                {
                    List<int> ints = new List<int>(array.Count);
                    for(int i=0;i<array.Count;i++)
                    {
                        ints.Add((int)array[i]);
                    }
                    info.SetValue(obj, ints, null);
                }
            }
            else if(t==typeof(ArrayData))
            {
                ArrayData ad;
                // The result of TryGetArray is not checked; whatever it left in ad is assigned,
                // whether or not the lookup succeeded.
                SuperHelper.Db.TryGetArray(entryName, out ad);
                info.SetValue(obj, ad, null);
            }
            else if(t==typeof(DBPair))
            {
                info.SetValue(obj, SuperHelper.Db.GetPair(entryName), null);
            }
            else
            {
                // DateTime and Quantity properties are read by the overrides in ScDateAttribute
                // and ScQuantityAttribute; with this base Read they throw here.
                throw new ApplicationException(string.Format("Unknown data type {0}, entry name is {1}.",
                    t, entryName));
            }
        }

        /// <summary>
        /// Write the double with default entry name
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="entryName"></param>
        /// <param name="info"></param>
        public virtual void Write(object obj, string entryName, PropertyInfo info)
        {
            // get the property value from instance
            object o = info.GetValue(obj, null);
            // A null property value writes nothing, so the entry keeps whatever the database
            // already holds.
            if (o == null)
            {
                // property value is not set
                return;
            }
            // When no description is given, the part of the entry name after its last dot is used,
            // so "Pump.Inlet.Flow" gives "Flow" and "Flow" stays "Flow". The result is stored in
            // DefaultDesc on this attribute instance, so any later Write through the same instance
            // reuses it, even for a different entry name.
            if(DefaultDesc==null)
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
            // Ints and doubles are stored as a double with the description; in the next branch
            // bools become 1.0 for true and 0.0 for false.
            if (info.PropertyType == typeof(double) || info.PropertyType == typeof(int))
            {
                double val = Convert.ToDouble(o);
                SuperHelper.Db.SetVarEntryVal(entryName, val, DefaultDesc);
                return;
            }
            else if (info.PropertyType == typeof(bool))
            {
                double val = (bool)o ? 1.0 : 0.0;
                SuperHelper.Db.SetVarEntryVal(entryName, val, DefaultDesc);
                return;
            }
            else if (info.PropertyType == typeof(ioUnit.Quantity))
            {
                // A Quantity is written as its SiVal, whatever unit it is currently shown in.
                ioUnit.Quantity q = o as ioUnit.Quantity;
                SuperHelper.Db.SetVarEntryVal(entryName, q.SiVal, DefaultDesc);
                return;
            }
            else if (info.PropertyType == typeof(string))
            {
                // For a string the text is stored as the entry's description and DefaultVal as its
                // number, the reverse of the numeric branches above.
                SuperHelper.Db.SetVarEntryDesc(entryName, o as string, DefaultVal);
                return;
            }
            else if (info.PropertyType == typeof(List<double>))
            {
                List<double> list = o as List<double>;
                SuperHelper.Db.SetArray(entryName, list, DefaultDesc);
                return;
            }
            else if(info.PropertyType==typeof(List<int>))
            {
                List<int> list = o as List<int>;
                // The ints are copied into a new List<double>, so the entry is stored the same way
                // as for a List<double> property; Read casts them back to int.
                List<double> doubs = new List<double>(list.Count);
                for(int i=0;i<list.Count;i++)
                {
                    doubs.Add(list[i]);
                }
                SuperHelper.Db.SetArray(entryName, doubs, DefaultDesc);
                return;
            }
            else if(info.PropertyType==typeof(ArrayData))
            {
                ArrayData ad = o as ArrayData;
                SuperHelper.Db.SetArray(entryName, ad, DefaultDesc);
                return;
            }
            else if(info.PropertyType == typeof(DBPair))
            {
                SuperHelper.Db.SetPair(entryName, o as DBPair);
                return;
            }
            else
            {
                throw new ApplicationException(string.Format("Unknown data type {0}, entry name is {1}.",
                    info.PropertyType, entryName));
            }
        }

        /// <summary>
        /// set the default value of entry
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="entryName"></param>
        /// <param name="info"></param>
        public virtual void NewDefault(object obj, string entryName, PropertyInfo info)
        {
            // With NoInit set the property keeps whatever value the object already gave it.
            if (NoInit)
            {
                return;
            }
            Type t = info.PropertyType;
            // Same type dispatch and fallbacks as Read, but from the defaults database
            // EntryTool.DefaultDb; here a List<double> is taken whole, with no ArrayRow trimming.
            if (t == typeof(double))
            {
                double d = EntryTool.DefaultDb.GetVal(entryName, double.NaN);
                info.SetValue(obj, d, null);
            }
            else if (t == typeof(int))
            {
                int i = EntryTool.DefaultDb.GetInt(entryName, 0);
                info.SetValue(obj, i, null);
            }
            else if (t == typeof(bool))
            {
                bool b = EntryTool.DefaultDb.GetBool(entryName, false);
                info.SetValue(obj, b, null);
            }
            else if (t == typeof(string))
            {
                string s = EntryTool.DefaultDb.GetDesc(entryName, "");
                info.SetValue(obj, s, null);
            }
            else if (t == typeof(List<double>))
            {
                List<double> array = EntryTool.DefaultDb.GetList(entryName);
                info.SetValue(obj, array, null);
            }
            else if (t == typeof(List<int>))
            {
                List<double> array = EntryTool.DefaultDb.GetList(entryName);
                // As in Read, a missing list leaves the property unchanged.
                if(array!=null)
                {
                    List<int> ints = new List<int>(array.Count);
                    for(int i=0;i<array.Count;i++)
                    {
                        ints.Add((int)array[i]);
                    }
                    info.SetValue(obj, ints, null);
                }
            }
            else if(t==typeof(ArrayData))
            {
                ArrayData ad;
                // As in Read, the outcome of TryGetArray is ignored and ad is assigned as it was
                // left.
                EntryTool.DefaultDb.TryGetArray(entryName, out ad);
                info.SetValue(obj, ad, null);
            }
            else if(t==typeof(DBPair))
            {
                info.SetValue(obj, EntryTool.DefaultDb.GetPair(entryName), null);
            }
            else
            {
                throw new ApplicationException(string.Format("Unknown data type {0}, entry name is {1}.",
                    t, entryName));
            }
        }

        /// <summary>
        /// convert to string
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public virtual string ToStr(object obj)
        {
            // The base text is the value's own ToString; for a double this follows the current
            // culture.
            return obj.ToString();
        }
    }

    /// <summary>
    /// Attribute for bool data stored in the database
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ScBoolAttribute : ScAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public ScBoolAttribute() : base() { }
        /// <summary>
        /// ctor with entryName
        /// </summary>
        /// <param name="entryName"></param>
        /// <param name="isOut"></param>
        public ScBoolAttribute(string entryName, bool isOut = false) : base(entryName, isOut, true) { }

        #region fields

        /// <summary>
        /// Display texts for the two values; ToStr returns them, and Write uses them as the entry
        /// description when DefaultDesc is null.
        /// </summary>
        private string trueString = "Yes";
        private string falseString = "No";
        #endregion

        #region properties
        /// <summary>
        /// display the scored bool data
        /// </summary>
        public string TrueString { get => trueString; set => trueString = value; }
        /// <summary>
        /// display the scored bool data
        /// </summary>
        public string FalseString { get => falseString; set => falseString = value; }

        #endregion

        #region methods

        /// <summary>
        /// Unlike the base Read, this accepts only bool and reports any other property type by
        /// name; a missing entry reads as false.
        /// </summary>
        public override void Read(object obj, string entryName, PropertyInfo info)
        {
            if (info.PropertyType != typeof(bool))
            {
                throw new ApplicationException(string.Format("ScBool can only accept bool data type, but get {0}, entry name is {1}.",
                info.PropertyType, entryName));
            }
            info.SetValue(obj, SuperHelper.Db.GetBool(entryName, false), null);
        }

        public override void Write(object obj, string entryName, PropertyInfo info)
        {
            if (info.PropertyType != typeof(bool))
            {
                throw new ApplicationException(string.Format("ScBool can only accept bool data type, but get {0}, entry name is {1}.",
                info.PropertyType, entryName));
            }
            // The type check above makes this unboxing valid. The description is DefaultDesc if
            // set, otherwise the display text of the value, so true with the default texts writes
            // 1.0 described as "Yes"; unlike the base Write, no description is derived from the
            // entry name.
            bool val = (bool)info.GetValue(obj, null);
            string desc;
            if (DefaultDesc != null)
            {
                desc = DefaultDesc;
            }
            else
            {
                desc = val ? this.TrueString : this.FalseString;
            }
            SuperHelper.Db.SetVarEntry(entryName, val ? 1.0 : 0.0, desc);
        }

        public override void NewDefault(object obj, string entryName, PropertyInfo info)
        {
            if (info.PropertyType != typeof(bool))
            {
                throw new ApplicationException(string.Format("ScBool can only accept bool data type, but get {0}, entry name is {1}.",
                info.PropertyType, entryName));
            }
            // The default is looked up with false as the fallback, as in Read.
            info.SetValue(obj, EntryTool.DefaultDb.GetBool(entryName, false), null);
        }

        public override string ToStr(object obj)
        {
            // The cast throws InvalidCastException for anything but a boxed bool, including null.
            if ((bool)obj)
                return TrueString;
            else
                return FalseString;
        }
        #endregion

    }

    /// <summary>
    /// Attribute for date data stored in the database
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ScDateAttribute : ScAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public ScDateAttribute() : base() { }
        /// <summary>
        /// ctor with entryName
        /// </summary>
        /// <param name="entryName"></param>
        /// <param name="isOut"></param>
        public ScDateAttribute(string entryName, bool isOut = false)
            : base(entryName, isOut, true)
        { }
        /// <summary>
        /// Standard or custom DateTime format for ToStr; when null, ToStr uses the short date
        /// pattern of the current culture.
        /// </summary>
        public string Format { get; set; }

        public override void Read(object obj, string entryName, PropertyInfo info)
        {
            if (info.PropertyType != typeof(DateTime))
            {
                throw new ApplicationException(string.Format("ScDateAttribute can only accept DateTime data type, but get {0}, entry name is {1}.",
                info.PropertyType, entryName));
            }
            // Dates are stored as OLE Automation date numbers. NaN, which a missing entry yields,
            // and 0 both give DateTime.MinValue, which Write and ToStr treat as no date; any other
            // number goes through FromOADate, which throws ArgumentException outside its supported
            // range.
            double d = SuperHelper.Db.GetVal(entryName, double.NaN);
            if (double.IsNaN(d) || d == 0)
            {
                info.SetValue(obj, DateTime.MinValue, null);
            }
            else
            {
                DateTime time = DateTime.FromOADate(d);
                info.SetValue(obj, time, null);
            }
        }

        public override void NewDefault(object obj, string entryName, PropertyInfo info)
        {
            if (NoInit)
            {
                return;
            }
            // Mirrors Read, but takes the value from the default database.
            double d = EntryTool.DefaultDb.GetVal(entryName, double.NaN);
            info.SetValue(obj, double.IsNaN(d) || d == 0 ? DateTime.MinValue : DateTime.FromOADate(d), null);
        }

        public override void Write(object obj, string entryName, PropertyInfo info)
        {
            if (info.PropertyType != typeof(DateTime))
            {
                throw new ApplicationException(string.Format("ScDateAttribute can only accept DateTime data type, but get {0}, entry name is {1}.",
                info.PropertyType, entryName));
            }
            DateTime time = (DateTime)info.GetValue(obj, null);
            double d;
            // DateTime.MinValue is written as 0 so that Read maps it back to MinValue; other dates
            // are stored with ToOADate, where the fraction carries the time of day.
            if (time == DateTime.MinValue)
            {
                d = 0;
            }
            else
            {
                d = time.ToOADate();
            }
            string desc;
            if (DefaultDesc != null)
            {
                desc = DefaultDesc;
            }
            else
            {
                // Without DefaultDesc the description is empty, unlike the base Write, which
                // derives it from the entry name.
                desc = "";
            }
            SuperHelper.Db.SetVarEntryVal(entryName, d, desc);
        }

        public override string ToStr(object obj)
        {
            // MinValue, the no-date marker, shows as empty text.
            if ((DateTime)obj == DateTime.MinValue)
            {
                return "";
            }
            if (Format == null)
            {
                return ((DateTime)obj).ToShortDateString();
            }
            else
            {
                return ((DateTime)obj).ToString(Format);
            }
        }
    }
    /// <summary>
    /// for formatting string
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ScFormatAttribute : System.Attribute
    {
        public ScFormatAttribute(NanMethod nanMethod = NanMethod.NA)
        {
            // Defaults to the custom numeric format "#,0.00", so 1234.5 shows as "1,234.50" under
            // a culture with comma grouping and a dot decimal.
            Format = "#,0.00";
            NanMethod = nanMethod;
        }

        public ScFormatAttribute(string format, NanMethod nanMethod = NanMethod.NA)
        {
            Format = format;
            NanMethod = nanMethod;
        }

        public string Format { get; protected set; }

        /// <summary>
        /// how a NaN value is shown as string
        /// </summary>
        public NanMethod NanMethod { get; set; }

        public string ToStr(object obj)
        {
            // Only with NanMethod.CatchExcep are exceptions from formatting turned into text;
            // otherwise they reach the caller, including the one thrown for an unsupported type.
            try
            {
                return ObjToStr(obj);
            }
            catch (Exception) when (NanMethod == NanMethod.CatchExcep)
            {
                // A value that cannot be formatted prints as empty text.
                return "";
            }
        }

        private string ObjToStr(object obj)
        {
            // Null is shown the way NanMethod shows a NaN.
            if (obj == null)
            {
                return NanMethod.MissingText(double.NaN);
            }

            // Strings pass through unformatted; doubles and quantities, through IQuantity.Val, are
            // formatted, and any other type throws.
            if (obj is string)
            {
                return obj as string;
            }

            double v;
            if (obj is double)
            {
                v = (double)obj;
            }
            else if (obj is ioUnit.IQuantity)
            {
                v = (obj as ioUnit.IQuantity).Val;
            }
            else
            {
                throw new ApplicationException("ScFormatAttribute cannot be use for " + obj.GetType());
            }

            return DoubleToStr(v);
        }

        protected virtual string DoubleToStr(double val)
        {
            // Values that NanMethod.IsMissing reports as missing get NanMethod's text before any
            // format is applied.
            if (NanMethod.IsMissing(val))
            {
                return NanMethod.MissingText(val);
            }

            // A format containing "{0" is treated as a composite format string, so "{0:F1} m"
            // turns 2.34 into "2.3 m"; any other format goes to double.ToString, where a null
            // Format gives the general format.
            if (Format != null && Format.Contains("{0"))
            {
                return string.Format(Format, val);
            }
            return val.ToString(Format);
        }
    }
}

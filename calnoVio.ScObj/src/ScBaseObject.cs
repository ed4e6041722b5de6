using calnoVio.DBObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace calnoVio.ScObj
{
    [Serializable]
    public abstract class ScBaseObject : IComparable<ScBaseObject>, IComparable
    {
        public abstract string Key { get; }

        public string Name { get; set; }

        /// <summary>
        /// The database is taken from SuperHelper when the object is constructed.
        /// </summary>
        protected DBManager db = SuperHelper.Db;

        public ScBaseObject(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Maps public instance property names to their PropertyInfo.
        /// </summary>
        public static Dictionary<string, PropertyInfo> GetPropDict(Type theType)
        {
            Dictionary<string, PropertyInfo> dict = new Dictionary<string, PropertyInfo>();
            foreach (PropertyInfo info in theType.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                dict.Add(info.Name, info);
            }

            return dict;
        }

        protected string GetPartialEntryName(PropertyInfo info, ScAttribute scAttrib)
        {
            if (scAttrib.Entry == null)
                return info.Name;
            else
                return scAttrib.Entry;
        }

        /// <summary>
        /// A full entry gives "&lt;Name&gt;.&lt;Entry&gt;". Otherwise the name is
        /// "&lt;Name&gt;.&lt;Key&gt;.&lt;i|o&gt;.&lt;Entry or property name&gt;". For example, Name
        /// "Spec", Key "scenario.k1" and input property ABC give "Spec.scenario.k1.i.ABC".
        /// </summary>
        public virtual string GetEntryName(PropertyInfo info, ScAttribute scAttrib)
        {
            if (scAttrib.IsFull)
            {
                return $"{Name}.{scAttrib.Entry}";
            }

            string partial = GetPartialEntryName(info, scAttrib);
            string io = scAttrib.IsOutput ? "o" : "i";

            // "Spec.scenario.key.i.ABC"
            return $"{Name}.{Key}.{io}.{partial}";
        }

        public static ScAttribute GetAttrib(PropertyInfo info)
        {
            // Inherited attributes count too. More than one throws, and none returns null.
            object[] attributes = info.GetCustomAttributes(typeof(ScAttribute), true);
            if (attributes.Length != 1)
            {
                if (attributes.Length > 1)
                {
                    throw new ApplicationException($"The property {info.Name} of {info.ReflectedType} has more than one ScAttribute!");
                }
                return null;
            }

            return attributes[0] as ScAttribute;
        }

        /// <summary>
        /// Orders by Name using culture-sensitive comparison. A null other sorts before this
        /// object, and a null Name sorts first.
        /// </summary>
        public int CompareTo(ScBaseObject other)
        {
            if (other == null) return 1;
            if (other == this) return 0;
            return String.Compare(Name, other.Name);
        }

        public int CompareTo(object other)
        {
            ScBaseObject obj = other as ScBaseObject;
            return this.CompareTo(obj);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}

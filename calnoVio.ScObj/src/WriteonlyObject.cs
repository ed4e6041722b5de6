using calnoVio.DBObj;
using calnoVio.ScObj.Attributes;
using log4net;
using System;
using System.Linq;

namespace calnoVio.ScObj
{
    /// <summary>
    /// A workaround solution because the ScEquipment can only load data from SQL,
    /// but can write data to DB.
    /// </summary>
    public abstract class WriteonlyObject : ScBaseObject
    {
        /// <summary>
        /// Key appended after the object name to form the entry that WriteObj registers, as
        /// "Name.BigKey".
        /// </summary>
        public abstract string BigKey { get; }
        /// <summary>
        /// When shouldWrite is true, Write runs inside the base constructor chain, before any
        /// derived constructor body, so derived properties are still at their field defaults.
        /// </summary>
        public WriteonlyObject(string name, bool shouldWrite = false) : base(name)
        {
            if (shouldWrite)
            {
                Write();
            }
        }

        /// <summary>
        /// This function is called before write the data to the database into its memory.
        /// </summary>
        public virtual void BeforeWrite()
        {
            return;
        }

        /// <summary>
        /// This function is called after write the data to the database into its memory.
        /// </summary>
        public virtual void AfterWrite()
        {
            return;
        }

        /// <summary>
        /// Order is fixed: BeforeWrite, then the property writes, then AfterWrite. If a property
        /// write throws, AfterWrite is skipped.
        /// </summary>
        public void Write()
        {
            BeforeWrite();
            WriteWorker();
            AfterWrite();
        }

        /// <summary>
        /// This function should only be called for program usage.
        /// </summary>
        public virtual void WriteObj()
        {
            // Example: Name "Pump1" and BigKey "EQ" give the entry "Pump1.EQ", stored with value 0
            // and Name as its description.
            string entryName = string.Format("{0}.{1}", Name, BigKey);
            SuperHelper.Db.SetVarEntry(entryName, 0, Name);
        }

        /// <summary>
        /// The worker to write the data to the database.
        /// </summary>
        private void WriteWorker()
        {
            if (Name == null)
            {
                throw new InvalidOperationException("The name must be set before writeing data!");
            }
            // Only public instance properties are visited; properties without a ScAttribute are
            // skipped, so adding a property without the attribute writes nothing.
            foreach (var info in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                ScAttribute attrib = GetAttrib(info);
                if (attrib != null)
                {
                    string entryName = GetEntryName(info, attrib);
                    attrib.Write(this, entryName, info);
                }
            }
        }

        private static readonly ILog log = LogManager.GetLogger(typeof(WriteonlyObject));
    }
}

using calnoVio.DBObj;
using calnoVio.ScObj.Attributes;
using log4net;
using System;
using System.Reflection;

namespace calnoVio.ScObj
{
    [Serializable]
    public abstract class ReadonlyObject : ScBaseObject
    {
        /// <summary>
        /// When shouldRead is true, Read runs inside the base constructor, before any derived
        /// constructor body has set its fields.
        /// </summary>
        public ReadonlyObject(string name, bool shouldRead = false) : base(name)
        {
            if (shouldRead)
            {
                Read();
            }
        }

        public virtual void BeforeRead() { }

        public virtual void AfterRead() { }

        /// <summary>
        /// The hooks always run in this order, around the attribute-driven property fill.
        /// </summary>
        public void Read()
        {
            BeforeRead();
            ReadWorker();
            AfterRead();
        }

        private static readonly ILog log = LogManager.GetLogger(typeof(ReadonlyObject));

        private void ReadWorker()
        {
            // A null Name would produce entry names with no prefix.
            if (Name == null)
            {
                throw new InvalidOperationException("The name must be set before reading data!");
            }

            // Only public instance properties that carry exactly one ScAttribute are read.
            // Properties with none are skipped.
            foreach (PropertyInfo info in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                ScAttribute scAttrib = ScBaseObject.GetAttrib(info);
                if (scAttrib != null)
                {
                    string entry = GetEntryName(info, scAttrib);
                    scAttrib.Read(this, entry, info);
                }
            }
        }

    }
}

using System;
using System.Reflection;
using calnoVio.ScObj.Attributes;
using log4net;

namespace calnoVio.ScObj
{
    /// <summary>
    /// This is the base that is equivalent to the Database Tables, i.e. the results of database queries.
    /// </summary>
    [Serializable]
    public abstract class ScObject : ScBaseObject
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ScObject));

        /// <summary>
        /// Fixed at 1 unless a derived class overrides it.
        /// </summary>
        public virtual int Version { get { return 1; } }

        /// <summary>
        /// Benötigt, da die Attributzeiten in einer BigTable von DATABANKS gespeichert werden
        /// 
        /// </summary>
        public abstract string BigKey { get; }

        /// <summary>
        /// Runs virtual hooks from the base constructor, so overrides in a derived class execute
        /// before that class's own constructor body and field initializers have run.
        /// </summary>
        public ScObject(string name, bool shouldRead = false)
            : base(name)
        {
            if (shouldRead)
            {
                Read();
            }
            else
            {
                NewDefault();
            }
        }

        #region "External operations:"

        /// <summary>
        /// Calls the virutal Before, Worker and After methods.
        /// </summary>
        public void Read()
        {
            // If BeforeRead or ReadWorker throws, AfterRead is not called; the same holds for the
            // other three operations.
            BeforeRead();
            ReadWorker();
            AfterRead();
        }

        /// <summary>
        /// Calls the virutal Before, Worker and After methods.
        /// </summary>
        public void Write()
        {
            BeforeWrite();
            WriteWorker();
            AfterWrite();
        }

        /// <summary>
        /// Calls the virutal Before, Worker and After methods.
        /// </summary>
        public void Delete()
        {
            BeforeDelete();
            DeleteWorker();
            AfterDelete();
        }

        /// <summary>
        /// Calls the virutal Before, Worker and After methods.
        /// </summary>
        public void NewDefault()
        {
            BeforeNewDefault();
            NewDefaultWorker();
            AfterNewDefault();
        }

        /// <summary>
        /// Optional callback which is called before reading.
        /// </summary>
        public virtual void BeforeRead() { }

        /// <summary>
        /// Optional callback which is called after reading.
        /// </summary>
        public virtual void AfterRead() { }

        /// <summary>
        /// Optional callback which is called before writing.
        /// </summary>
        public virtual void BeforeWrite() { }

        /// <summary>
        /// Optional callback which is called after writing.
        /// </summary>
        public virtual void AfterWrite() { }

        /// <summary>
        /// Optional callback which is called before deleting.
        /// </summary>
        public virtual void BeforeDelete() { }

        /// <summary>
        /// Optional callback which is called after deleting.
        /// </summary>
        public virtual void AfterDelete() { }

        /// <summary>
        /// Optional callback which is called before defaulting.
        /// </summary>
        public virtual void BeforeNewDefault() { }

        /// <summary>
        /// Optional callback which is called after defaulting.
        /// </summary>
        public virtual void AfterNewDefault() { }
        #endregion

        #region "Predefined operations:"
        /// <summary>
        /// Writes the source data (the object id and the ObjectArray).
        /// The virtual method can be overridden to write custom code around it.
        /// </summary>
        public virtual void WriteObj()
        {
            // Record key is "<Name>.<BigKey>", e.g. Name "Order7" and BigKey "Attr" give
            // "Order7.Attr"; DeleteObj builds the same key, so both must change together.
            var key = string.Format("{0}.{1}", Name, BigKey);
            SuperHelper.Db.SetVarEntry(key, 0d, Name);
        }

        /// <summary>
        /// Reads the attributes. Should not be called directrly. 
        /// Use instead ScObject.<see cref="Read"/>(...). 
        /// This methods contains the pattern how to access the attributes.
        /// </summary>
        private void ReadWorker()
        {
            // Thrown inside Read after BeforeRead has already run.
            if (Name == null)
                throw new InvalidOperationException("The name must be set before reading data!");

            // Iterate over the properties (public ones):
            PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo property in properties)
            {
                ScAttribute attribute = GetAttrib(property);
                if (attribute != null)
                {
                    string entryName = GetEntryName(property, attribute);
                    // Each attribute reads its own entry and sets the property value on this
                    // object.
                    attribute.Read(this, entryName, property);
                }
            }
        }

        /// <summary>
        /// Writes the attributes. Should not be called directrly. 
        /// Use instead ScObject.<see cref="Write"/>(...). 
        /// This methods contains the pattern how to access the attributes;
        /// </summary>
        private void WriteWorker()
        {
            // Checked before WriteObj so no record is written under a null name.
            if (Name == null)
                throw new InvalidOperationException("The name must be set before writeing data!");
            
            // Write the base (parent) data:
            WriteObj(); 

            // Iterate over the properties (public ones):
            PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo property in properties)
            {
                ScAttribute attribute = GetAttrib(property);
                if (attribute != null)
                {
                    string entryName = GetEntryName(property, attribute);
                    attribute.Write(this, entryName, property);
                }
            }
        }

        /// <summary>
        /// Deletes the source data (the object id and the ObjectArray).
        /// The virtual method can be overridden to delete custom code around it.
        /// </summary>
        public virtual void DeleteObj()
        {
            var key = string.Format("{0}.{1}", Name, BigKey);
            SuperHelper.Db.RemoveVarEntry(key);
        }

        /// <summary>
        /// Deletes the attributes. Should not be called directrly. 
        /// Use instead ScObject.<see cref="Delete"/>(...). 
        /// This methods contains the pattern how to access the attributes;
        /// </summary>
        private void DeleteWorker()
        {
            // Unlike Read and Write, a null Name here stops the call before DeleteObj removes
            // anything.
            if (Name == null)
                throw new InvalidOperationException("The name must be set before deleting data!");

            // Delete the base (parent) data:
            DeleteObj(); 

            // Iterate over the properties (public ones):
            PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo property in properties)
            {
                ScAttribute attribute = GetAttrib(property);
                if (attribute != null)
                {
                    string entryName = GetEntryName(property, attribute);
                    // Deletion goes straight to the database and does not go through the
                    // attribute, unlike the other three workers.
                    SuperHelper.Db.RemoveVarEntry(entryName);
                }
            }
        }

        /// <summary>
        /// Sets default values to the attributes. Should not be called directrly. 
        /// Use instead ScObject.<see cref="NewDefault"/>(...). 
        /// This methods contains the pattern how to access the attributes;
        /// </summary>
        private void NewDefaultWorker()
        {
            // Iterate over the properties (public ones):
            PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo property in properties)
            {
                ScAttribute attribute = GetAttrib(property);
                if (attribute != null)
                {
                    string entryName = GetEntryName(property, attribute);
                    // The attribute decides the default value given to the property.
                    attribute.NewDefault(this, entryName, property);
                }
            }
        }
        #endregion
    }
}

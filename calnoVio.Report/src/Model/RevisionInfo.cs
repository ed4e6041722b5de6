/*
 * Exposes a read-only set of three revision slots, each holding revision, description, date, by
 * and ap values, whose stored entries are addressed by the object's name, a separate key and each
 * property's attribute tag. The constructor stores the key and can trigger the base read at once.
 * GetEntryName builds each full entry name by putting the name and key ahead of the base's partial
 * entry name.
 */
using System;
using calnoVio.ScObj.Attributes;
using calnoVio.ScObj;
using calnoVio.ioUnit;
using System.Windows.Forms;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Model;

namespace calnoVio.Report.Model
{
    public class RevisionInfo:ReadonlyObject
    {
        const string modelUnitSystem = "";
        string key;


        /// <summary>
        /// Passing false for shouldLoad skips the base read, so the properties keep their defaults
        /// after construction.
        /// </summary>
        public RevisionInfo(string name, string key, bool shouldLoad =true)
            : base(name, false)
        {
            this.key = key;
            // The key is stored before this point because GetEntryName reads Key, and the base
            // read may build entry names while it runs.
            if (shouldLoad)
            {
                base.Read();
            }
        }

        /// <summary>
        /// Returns the empty constant for every instance.
        /// </summary>
        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        #region properties

        public override string Key
        {
            get
            {
                return key;
            }
        }
        #endregion



        /// <summary>
        /// Prefixes the base's partial entry with Name and Key. For example, with Name "P", Key "K"
        /// and partial entry "x", the result is "P.K.x".
        /// </summary>
        public override string GetEntryName(System.Reflection.PropertyInfo info, ScAttribute scAttrib)
        {
            string entry = base.GetPartialEntryName(info, scAttrib);
            return string.Format("{0}.{1}.{2}", Name, Key, entry);
        }

        #region properties of thi metaobject
        [ScAttribute("rev.1", false, true)]
        public string Rev1
        {
            get;
            set;
        }

        [ScAttribute("rev.2", false, true)]
        public string Rev2
        {
            get;
            set;
        }

        [ScAttribute("rev.3", false, true)]
        public string Rev3
        {
            get;
            set;
        }


        [ScAttribute("dsc.1", false, true)]
        public string Desc1
        {
            get;
            set;
        }
        [ScAttribute("dsc.2", false, true)]
        public string Desc2
        {
            get;
            set;
        }
        [ScAttribute("dsc.3", false, true)]
        public string Desc3
        {
            get;
            set;
        }

        /// <summary>
        /// The three date properties use a date attribute with a day, abbreviated month and
        /// four-digit year pattern, instead of the plain attribute used by the text slots.
        /// </summary>
        [ScDateAttribute("date.1", false, Format = "dd/MMM/yyyy")]
        public DateTime Date1
        {
            get;
            set;
        }

        [ScDateAttribute("date.2", false, Format = "dd/MMM/yyyy")]
        public DateTime Date2
        {
            get;
            set;
        }

        [ScDateAttribute("date.3", false, Format = "dd/MMM/yyyy")]
        public DateTime Date3
        {
            get;
            set;
        }


        [ScAttribute("by.1", false, true)]
        public string By1
        {
            get;
            set;
        }

        [ScAttribute("by.2", false, true)]
        public string By2
        {
            get;
            set;
        }

        [ScAttribute("by.3", false, true)]
        public string By3
        {
            get;
            set;
        }


        [ScAttribute("ap.1", false, true)]
        public string Ap1
        {
            get;
            set;
        }

        [ScAttribute("ap.2", false, true)]
        public string Ap2
        {
            get;
            set;
        }

        [ScAttribute("ap.3", false, true)]
        public string Ap3
        {
            get;
            set;
        }
        #endregion
    }
}

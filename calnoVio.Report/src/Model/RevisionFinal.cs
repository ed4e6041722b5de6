/*
 * Reads one revision-history row (revision, date and sign-off fields) as a read-only object under
 * a caller-supplied key.
 */
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Reflection;

namespace calnoVio.Report.Model
{
    public class RevisionFinal : ReadonlyObject
    {
        const string modelUnitSystem = ""; // no unit required here

        string key;
        public RevisionFinal(string name, string key, bool shouldLoad = true)
            : base(name, false)
        {
            this.key = key;
            // Passing shouldLoad as false skips Read, leaving the properties at their defaults for
            // the caller to fill.
            if (shouldLoad)
                this.Read();
        }

        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key
        {
            get { return key; }
        }

        /// <summary>
        /// IsFull is not checked here, unlike in Address, so every property nests under Name and
        /// Key. E.g. Name "R", Key "k" and a partial name "rev.1" give "R.k.rev.1".
        /// </summary>
        public override string GetEntryName(PropertyInfo info, ScAttribute scAttrib)
        {
            var partialEntry = base.GetPartialEntryName(info, scAttrib);
            return $"{Name}.{Key}.{partialEntry}";
        }

        [ScAttribute("rev.1", false, true)]
        public string Rev { get; set; }
        [ScDateAttribute("date.1", false, Format = "dd/MMM/yyyy")]
        public DateTime Date { get; set; }
        [ScAttribute("by.1", false, true)]
        public string By { get; set; }
        [ScAttribute("ck.1", false, true)]
        public string Ck { get; set; }
        [ScAttribute("ap.1", false, true)]
        public string Ap { get; set; }
    }
}

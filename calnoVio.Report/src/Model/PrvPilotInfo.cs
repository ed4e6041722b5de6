/*
 * Exposes the pilot section of a PRV specification. Its string properties are bound under
 * prv.i.spec.pilot through an overridden GetEntryName built as Name.Key.partial. Two further
 * values are fetched straight from SuperHelper.Db using keys built by hand on the prv.i.spec
 * branch, outside the pilot path.
 */
using System;
using System.Reflection;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model
{
    public class PrvPilotInfo : ReadonlyObject
    {
        private string multiPRV;
        private string hasAssocRD;

		private const string modelUnitSystem = "";

		public PrvPilotInfo(string name) : base(name, true)
        {
        }

        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key
        {
            get
            {
                return "prv.i.spec.pilot";
            }
        }

        public override string GetEntryName(PropertyInfo info, ScAttribute scAttrib)
        {
            string partialName = base.GetPartialEntryName(info, scAttrib);

            return string.Format("{0}.{1}.{2}", Name, Key, partialName);
        }

        [ScAttribute("dtype")]
        public string DesignType { get; set; }

        [ScAttribute("num")]
        public string Number { get; set; }

        [ScAttribute("type")]
        public string Type { get; set; }

        [ScAttribute("action")]
        public string Action { get; set; }

        [ScAttribute("sense")]
        public string Sense { get; set; }

        [ScAttribute("vent")]
        public string Vent { get; set; }

        /// <summary>
        /// Queried afresh on every get, with an empty-string default. The field only keeps the last
        /// result and is never read as a cache.
        /// </summary>
        public string MultiPRV {
            get {
                multiPRV = SuperHelper.Db.GetDesc (string.Format ("{0}.prv.i.spec.mprv", Name), "");

                return multiPRV;
            }
        }

        /// <summary>
        /// Same per-access lookup as MultiPRV, on the mprvl entry.
        /// </summary>
        public string HasAssocRD
        {
            get
            {
                hasAssocRD = SuperHelper.Db.GetDesc(string.Format("{0}.prv.i.spec.mprvl", Name), "");

                return hasAssocRD;
            }
        }
    }
}

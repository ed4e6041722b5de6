/*
 * Holds pilot-operated relief valve accessory text fields, each paired with an entry key fragment
 * by ScAttribute. GetEntryName turns each fragment into a full key made of the object name, the
 * fixed Key "prv.i.spec" and that fragment.
 */
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model
{
    public class PilotPrvAccessory : ReadonlyObject
    {
        /// <summary>
        /// shouldLoad defaults to true and is passed straight to ReadonlyObject.
        /// </summary>
        public PilotPrvAccessory(string name, bool shouldLoad = true) : base(name, shouldLoad) { }
        private const string modelUnitSystem = "";

        public string theUnitSystem()
        {
            return PilotPrvAccessory.modelUnitSystem;
        }

        #region Simple properties
        // simple properties
        [ScAttribute("pilot.filt")]
        public string PilotFilter { set; get; }
        [ScAttribute("lev")]
        public string Lever { set; get; }
        [ScAttribute("pilot.conn")]
        public string PilotTestConnection { set; get; }
        [ScAttribute("pilot.indic")]
        public string PilotIndicator { set; get; }
        [ScAttribute("pilot.bflow")]
        public string PilotBackflow { set; get; }
        [ScAttribute("pilot.manual")]
        public string PilotManual { set; get; }
        [ScAttribute("pilot.gauge")]
        public string PilotTestGauge { set; get; }
        [ScAttribute("accother")]
        public string Other { set; get; }
        [ScAttribute("cap")]
        public string Cap { set; get; }
        /// <summary>
        /// This Key is itself a dotted path, and GetEntryName places it between the object name and
        /// the attribute fragment.
        /// </summary>
        public override string Key { get { return "prv.i.spec"; } }

        /// <summary>
        /// For example, with Name "PSV-1" and a partial name of "pilot.filt", the result is
        /// "PSV-1.prv.i.spec.pilot.filt".
        /// </summary>
        public override string GetEntryName(System.Reflection.PropertyInfo info, ScAttribute scAttrib)
        {
            string attrToAppend = GetPartialEntryName(info, scAttrib);
            return string.Format("{0}.{1}.{2}", this.Name, this.Key, attrToAppend);
        }
        #endregion
    }
}

using System.Collections.Generic;
using calnoVio.ioUnit;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model
{
    /// <summary>
    /// Summary description for Mixture.
    /// </summary>
    public class Mixture : ReadonlyObject
    {
        /// <summary>
        /// The units used in the model section
        /// </summary>
        private const string modelUnitSystem = "";

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Mixture (string name)
            : base (name, true)
        {
        }

        /// <summary>
        /// Returns modelUnitSystem
        /// </summary>
        /// <returns></returns>
        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        /// <summary>
        /// Key
        /// </summary>
        public override string Key {  get { return "chem"; } }

        [ScAttribute()]
        public string Desc { get; set; }

        /// <summary>
        /// Names and Formulas load as notes from the key patterns, while CidList and MwList load as
        /// attributes. Each list is filled on its own, so entries match by index only if the stored
        /// data lines up.
        /// </summary>
        [ScNote("name.{0}", true, Loader = NoteEnum.IntLoader0)]
        public List<string> Names { get; set; }

        [ScAttribute("cid", false, true)]
        public List<double> CidList { get; set; }

        [ScNote("form.{0}", true, Loader = NoteEnum.IntLoader0)]
        public List<string> Formulas { get; set; }

        [ScAttribute("mw", true, true)]
        public List<double> MwList { get; set; }

        /// <summary>
        /// Count loads from its own key. Nothing in this class checks it against the lengths of the
        /// lists above.
        /// </summary>
        [ScAttribute("n", false, true)]
        public int Count { get; set; }
    }
}

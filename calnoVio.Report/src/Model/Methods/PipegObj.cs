using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System.Collections.Generic;
using System.Linq;

namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// createcalc:pipeg method
    /// </summary>
    public class PipegObj : PipeObjBase
    {
        /// <summary>
        /// Piping pipeg object
        /// </summary>
        /// <param name="name"></param>
        public PipegObj(string name) : base(name) { }

        /// <summary>
        /// The section key for this object.
        /// </summary>
        public override string Key { get { return "scenario.pipeg"; } }

        /// <summary>
        /// The group to which the object belongs from which we can fetch hard-coded values.
        /// </summary>
        /// <returns>The document name as a string.</returns>
        public override string GetDocName()
        {
            // Must match the report section template that this object fills.
            return "CalcPipegSection";
        }
        /// <summary>
        /// Volumetric Flow Rate in Standard Cubic Feet per Hour
        /// </summary>
        [ScValAttribute("p.SCFH", true, Format = "#,0.00")]
        public double VolFlowRate{ get; set; }

        /// <summary>
        /// Placeholder to get page-wise report values from a dictionary. Doesn't do anything here.
        /// </summary>
        /// <param name="dict">A dictionary from which to get the values.</param>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
    }
}

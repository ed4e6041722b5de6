using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// createcalc:pipel method
    /// </summary>
    public class PipelObj : PipeObjBase
    {
        /// <summary>
        /// The liquid pipe report is always cast in the flow unit system.
        /// </summary>
        const string modelUnitSystem = "flow";

        /// <summary>
        /// PipeLiquid calculation object
        /// </summary>
        /// <param name="name"></param>
        public PipelObj(string name) : base(name) { }

        /// <summary>
        /// Gets the single unit system we used for unit casting.
        /// </summary>
        /// <returns>The system of units represented by this report object.</returns>
        public override String theUnitSystem()
        {
            // Fixed, whatever system the caller has active.
            return modelUnitSystem;
        }

        //Key scenario.pipel
        public override string Key { get { return "scenario.pipel"; } }

        /// <summary>
        /// Documentation Name
        /// </summary>
        /// <returns></returns>
        public override string GetDocName()
        {
            // Must match the report section template that this object fills.
            return "CalcPipelSection";
        }

        /// <summary>
        /// Volumetric Flow Rate
        /// </summary>
        [ScValAttribute("p.GPM", true, Format = "#,0.00")]
        public double VolFlowRate { get; set; }


        /// <summary>
        /// Placeholder to get page-wise report values from a dictionary. Doesn't do anything here.
        /// </summary>
        /// <param name="dict">A dictionary from which to get the values.</param>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
    }
}

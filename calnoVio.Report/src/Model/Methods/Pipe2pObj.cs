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
    /// Represents the two-phase vapor relief rate calculation. Derived from PipeObjBase.
    /// </summary>
    public class Pipe2pObj : PipeObjBase
    {
        /// <summary>
        /// The two-phase report is always shown in the flow unit system.
        /// </summary>
        const string modelUnitSystem = "flow";

        /// <summary>
        /// Constructs a Pipe2p Object; passes its name in the base constructor.
        /// </summary>
        /// <param name="name">Name of the object.</param>
        public Pipe2pObj(string name) : base(name) { }

        /// <summary>
        /// Gets the single unit system we used for two-phase vapor workflow
        /// </summary>
        /// <returns>The system of units represented by this report object.</returns>
        public override String theUnitSystem()
        {
            return modelUnitSystem;
        }

        /// <summary>
        /// The section key for this object.
        /// </summary>
        public override string Key { get { return "scenario.pipe2p"; } }

        /// <summary>
        /// The group to which the object belongs from which we can fetch hard-coded values.
        /// </summary>
        /// <returns>The document name as a string.</returns>
        public override string GetDocName()
        {
            return "CalcPipe2pSection";
        }

        /// <summary>
        /// The last q value found by AfterRead, used as the vapour share of ReliefRate; it stays 0
        /// until AfterRead runs.
        /// </summary>
        double RateFactor;

        /// <summary>
        /// Stores the RateFactor.
        /// </summary>
        public override void AfterRead()
        {
            // Name and index fill the placeholders; entries run 0, 1, 2 … until the first missing
            // one.
            string searchKey = "{0}.scenario.pipe2p.o.{1}.q";
            string qKey = null;
            string lastQKey = null;
            int index = 0;
            while (true)
            {
                qKey = string.Format(searchKey, Name, index);
                // Probing stops at the first gap, so an index after a gap is never read.
                if (!db.HasArray(qKey))
                {
                    break;
                }
                lastQKey = qKey;
                ++index;
            }

            // Not even index 0 exists, so no rate factor can be set and the report is stopped.
            if (lastQKey == null)
            {
                throw new ApplicationException("Error from AfterRead scenario.pipe2p.o: Cannot find entry " + string.Format(searchKey, Name, 0));
            }
            List<double> qs = db.GetList(lastQKey);
            // Takes the final element of the highest-indexed array; an empty list makes the index
            // -1 and throws.
            RateFactor = qs[qs.Count - 1];
        }

        /// <summary>
        /// Gets the required vapour relief rate for the section. Represented as a division quantity.
        /// </summary>
        [ScFormatAttribute("#,0.00", NanMethod.Dash)]
        public DivQuantity VaporRate
        {
            get
            {
                // Vapour part of the total; with ReliefRate 1000 and RateFactor 0.25 this gives
                // 250.
                return ReliefRate * RateFactor;
            }
        }

        /// <summary>
        /// Gets the required liquid relief rate for the section.
        /// </summary>
        [ScFormatAttribute("#,0.00", NanMethod.Dash)]
        public DivQuantity LiquidRate
        {
            get
            {
                // What is left of the total goes to liquid, so with the numbers above this is 750;
                // the two parts always add back to ReliefRate.
                return ReliefRate - VaporRate;
            }
        }

        DivQuantity reliefRateTotal;

        /// <summary>
        /// Gets the total required relief rate for the section. Represented as a division quantity.
        /// </summary>
        [ScFormatAttribute("#,0.00", NanMethod.Dash)]
        public DivQuantity ReliefRateTotal
        {
            get
            {
                // Takes ReliefRate as it is each time the property is read, so the shown total
                // follows later changes.
                reliefRateTotal = ReliefRate;

                return reliefRateTotal;
            }
        }

        /// <summary>
        /// Placeholder to get page-wise report values from a dictionary. Doesn't do anything here.
        /// </summary>
        /// <param name="dict">A dictionary from which to get the values.</param>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
    }
}

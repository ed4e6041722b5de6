/*
 * Exposes noise results as read-only lists under the fixed key "sound" and the "props" unit
 * system. Each list property names its own entry in its ScAttribute and is flagged IsFull and
 * IsOutput. The values are held as lists of doubles, one list per result quantity.
 */
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System.Collections.Generic;

namespace calnoVio.Report.Model
{
    public class NoiseSummarySection : ReadonlyObject
    {
        const string modelUnitSystem = "props";
        /// <summary>
        /// Unlike Address and RevisionFinal, this constructor passes true to the base and does not
        /// call Read itself.
        /// </summary>
        public NoiseSummarySection(string name, string model = null)
            : base(name, true)
        {
        }

        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key
        {
            get { return "sound"; }
        }

        [ScAttribute("o.sound.user.dB", false, true, IsOutput = true, IsFull = true)]
        public List<double> SndPresLvlUser { get; set; }

        [ScAttribute("o.sound.user.R", false, true, IsOutput = true, IsFull = true)]
        public List<double> DistUser { get; set; }

        [ScAttribute("o.sound.user.tF", false, true, IsOutput = true, IsFull = true)]
        public List<double> MaxAllowExpTimeUser { get; set; }

        [ScAttribute("o.sound.fence.x", false, true, IsOutput = true, IsFull = true)]
        public List<double> DWDistFence { get; set; }

        [ScAttribute("o.sound.fence.y", false, true, IsOutput = true, IsFull = true)]
        public List<double> CwDistFence { get; set; }

        [ScAttribute("o.sound.fence.z", false, true, IsOutput = true, IsFull = true)]
        public List<double> ElevFence { get; set; }

        [ScAttribute("o.sound.fence.dB", false, true, IsOutput = true, IsFull = true)]
        public List<double> SndPresLvlFence { get; set; }

        [ScAttribute("o.sound.fence.tF", false, true, IsOutput = true, IsFull = true)]
        public List<double> MaxAllowExpTimeFence { get; set; }
        
        /// <summary>
        /// Carries no ScAttribute, unlike every list above.
        /// </summary>
        public string DurationCheck { get; set; }
    }

}

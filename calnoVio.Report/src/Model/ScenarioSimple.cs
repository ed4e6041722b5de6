/*
 * Scenario type adding an attribute-tagged boolean and a key tag derived from the scenario name.
 */
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model
{
    public class ScenarioSimple : ScenarioBase
    {
        public ScenarioSimple(string name, bool shouldLoad = true) : base(name, shouldLoad) { }

        [ScAttribute("isNotApp", false, true)]
        public bool IsNotApp { get; set; }
        /// <summary>
        /// Recomputed from Name on each read, not stored.
        /// </summary>
        public string KeyNumber => Common.Constants.GetScKeyTag(Name);
    }
}

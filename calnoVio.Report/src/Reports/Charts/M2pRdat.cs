using System.Collections.Generic;
using System.Reflection;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Read-only chart data holding a scenario's recorded time and pressure series.
    /// </summary>
    public class M2pRdat : ReadonlyObject
    {
        // there is no input arg in retrieving key. 
        // The unit is too small to make sense
        private const string modelUnitSystem = "";

        public M2pRdat(string name, bool shouldLoad = true) : base(name, shouldLoad)
        {
        }

        // there is no input arg in retrieving key. 
        // The unit is too small to make sense
        public string theUnitSystem()
        {
            // Always returns the empty constant; no unit system is reported.
            return modelUnitSystem; 
        }

        public override string Key => "scenario.m2p.i.rdat";

        public override string GetEntryName(PropertyInfo info, ScAttribute scAttrib)
        {
            var subKey = GetPartialEntryName(info, scAttrib);
            // Entry name is the object name, this Key and the field's partial name joined by dots,
            // e.g. name "A" with field "Time" gives "A.scenario.m2p.i.rdat.Time" if the partial
            // name is the field name.
            return string.Format("{0}.{1}.{2}", Name, Key, subKey);
        }

        [ScAttribute("Time", true, true)]
        public List<double> TimeList { get; set; }

        [ScAttribute("Pres", true, true)]
        public List<double> PressList { get; set; }
    }
}

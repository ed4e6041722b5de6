/*
 * Read-only record of a PRV's accessory specification, holding cap, gag, lever, screen and other
 * accessory strings. Each is bound through ScAttribute to an entry under the spec prefix. It
 * shares the Key prv with PrvDynamics and reports the fixed unit system label flow.
 */
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model
{
    /// <summary>
    /// PRV对象的辅助对象
    /// </summary>
    public class PrvAccessories : ReadonlyObject
    {
		private const string modelUnitSystem = "flow";
		
		public PrvAccessories(string name) : base(name, true)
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
                return "prv";
            }
        }

        [ScAttribute("spec.cap")]
        public string Cap { get; set; }

        [ScAttribute("spec.gag")]
        public string Gag { get; set; }

        [ScAttribute("spec.lev")]
        public string Lever { get; set; }

        [ScAttribute("spec.screen")]
        public string Screen { get; set; }

        [ScAttribute("spec.accother")]
        public string Other { get; set; }
    }
}

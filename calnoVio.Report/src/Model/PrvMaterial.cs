/*
 * Read-only list of material strings, one property per PRV part: body, trim, seals, spring,
 * coating and so on. Its Key is the full path prv.i.spec.mat rather than a short prefix. The
 * overridden GetEntryName joins the object name, that key and each attribute's partial name, so
 * every part is looked up under the same material branch.
 */
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System.Reflection;

namespace calnoVio.Report.Model
{
    /// <summary>
    /// PRV重要部件以及阀腔体材料定义在了这个对象里
    /// </summary>
    public class PrvMaterial : ReadonlyObject
    {
		private const string modelUnitSystem = "";
		
		/// <summary>
		/// shouldLoad defaults to true and goes straight to the base constructor, whereas the other
		/// PRV helper objects here always pass true.
		/// </summary>
		public PrvMaterial(string name, bool shouldLoad = true) : base(name, shouldLoad)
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
                return "prv.i.spec.mat";
            }
        }

        /// <summary>
        /// Composes the entry name as Name.Key.partial. For an object named V1 and a partial name
        /// body, the result is V1.prv.i.spec.mat.body. The partial part comes from
        /// base.GetPartialEntryName and is appended after the key.
        /// </summary>
        public override string GetEntryName(PropertyInfo info, ScAttribute scAttrib)
        {
            string partialName = base.GetPartialEntryName(info, scAttrib);

            return string.Format("{0}.{1}.{2}", Name, Key, partialName);
        }

        [ScAttribute("body")]
        public string Body { get; set; }

        [ScAttribute("holder")]
        public string DiskHolder { get; set; }

        [ScAttribute("bonnet")]
        public string Bonnet { get; set; }

        [ScAttribute("bellows")]
        public string Bellows { get; set; }

        [ScAttribute("nozzle")]
        public string Nozzle { get; set; }

        [ScAttribute("spindle")]
        public string Spindle { get; set; }

        [ScAttribute("nozring")]
        public string NozzleRing { get; set; }

        [ScAttribute("piston")]
        public string Piston { get; set; }

        [ScAttribute("disc")]
        public string Disk { get; set; }

        [ScAttribute("rseat")]
        public string RSeat { get; set; }

        [ScAttribute("seals")]
        public string Seals { get; set; }

        [ScAttribute("pseal")]
        public string PistonSeal { get; set; }

        [ScAttribute("pliner")]
        public string PistonLiner { get; set; }

        [ScAttribute("diaph")]
        public string Diaphragm { get; set; }

        [ScAttribute("oring")]
        public string ORing { get; set; }

        [ScAttribute("retainer")]
        public string Retainer { get; set; }

        [ScAttribute("guide")]
        public string Guide { get; set; }

        [ScAttribute("bolt")]
        public string Bolting { get; set; }

        [ScAttribute("gdring")]
        public string GuideRing { get; set; }

        [ScAttribute("soft")]
        public string SoftGoods { get; set; }

        [ScAttribute("spring")]
        public string Spring { get; set; }

        [ScAttribute("gasket")]
        public string Gasket { get; set; }

        [ScAttribute("spcoat")]
        public string SpringCoat { get; set; }

        [ScAttribute("mr0175")]
        public string MR0175 { get; set; }
    }
}

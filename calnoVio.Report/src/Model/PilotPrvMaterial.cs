using System.Reflection;

namespace calnoVio.Report.Model
{
    using ScObj;
    using ScObj.Attributes;

    /// <summary>
    /// The minimum data set for the PRV material report
    /// </summary>
    /// <seealso cref="calnoVio.ScObj.ReadonlyObject" />
    public class PilotPrvMaterial : ReadonlyObject
    {
        /// <summary>
        /// The model unit system's name
        /// </summary>
        private const string modelUnitSystem = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="PilotPrvMaterial"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="shouldLoad">if set to <c>true</c> [should load].</param>
        public PilotPrvMaterial(string name, bool shouldLoad = true)
            : base(name, shouldLoad)
        {
        }

        /// <summary>
        /// Gets the name of the unit system.
        /// </summary>
        /// <returns></returns>
        public string theUnitSystem()
        {
            // Returns a compile-time constant, so every instance reports the same unit system
            // name.
            return modelUnitSystem;
        }

        /// <summary>
        /// Gets the key of this class.
        /// </summary>
        /// <value>The key.</value>
        public override string Key
        {
            get
            {
                // A fixed key shared by all instances. It forms the middle part of every entry
                // name built by GetEntryName.
                return "prv.i.spec.mat";
            }
        }

        /// <summary>
        /// Gets the name of the entry.
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="scAttrib">The sc attribute.</param>
        /// <returns></returns>
        public override string GetEntryName(PropertyInfo info, ScAttribute scAttrib)
        {
            // The property-specific tail comes from the base class. Only the prefix is changed
            // here.
            string part = base.GetPartialEntryName(info, scAttrib);

            // Entry names take the form "<Name>.prv.i.spec.mat.<part>". For example, a name of
            // "PRV1" with part "body" gives "PRV1.prv.i.spec.mat.body". Renaming the object or
            // changing Key moves every entry it reads.
            return string.Format(format: "{0}.{1}.{2}", arg0: Name, arg1: Key, arg2: part);
        }

        #region Main Header

        /// <summary>
        /// Gets or sets the body.
        /// </summary>
        /// <value>The Description of Main Valve Body.</value>
        [ScAttribute("body", false, true)]
        public string Body { get; set; }

        /// <summary>
        /// Gets or sets the nozzle.
        /// </summary>
        /// <value>The Description of Main Valve Nozzle.</value>
        [ScAttribute("nozzle", false, true)]
        public string Nozzle { get; set; }

        /// <summary>
        /// Gets or sets the disc seat.
        /// </summary>
        /// <value>The Description of Main Valve Disc Seat.</value>
        [ScAttribute("disc", false, true)]
        public string Seat { get; set; }

        /// <summary>
        /// Gets or sets the retaining ring seat.
        /// </summary>
        /// <value>The Description of Main Valve Retaining Ring.</value>
        [ScAttribute("rseat", false, true)]
        public string RSeat { get; set; }

        /// <summary>
        /// Gets or sets the seals.
        /// </summary>
        /// <value>The Description of Main Valve Seals.</value>
        [ScAttribute("seals", false, true)]
        public string Seals { get; set; }

        /// <summary>
        /// Gets or sets the piston.
        /// </summary>
        /// <value>The Description of Main Valve Piston.</value>
        [ScAttribute("piston", false, true)]
        public string Piston { get; set; }

        /// <summary>
        /// Gets or sets the piston seal.
        /// </summary>
        /// <value>The Description of Main Valve Piston Seal.</value>
        [ScAttribute("pseal", false, true)]
        public string PistonSeal { get; set; }

        /// <summary>
        /// Gets or sets the piston liner.
        /// </summary>
        /// <value>The Description of Main Valve Piston Liner.</value>
        [ScAttribute("pliner", false, true)]
        public string PistonLiner { get; set; }

        /// <summary>
        /// Gets or sets the piston guide.
        /// </summary>
        /// <value>The Description of Main Valve Piston Guide.</value>
        [ScAttribute("guide", false, true)]
        public string PistonGuide { get; set; }

        /// <summary>
        /// Gets or sets the diaphragm.
        /// </summary>
        /// <value>The Description of Main Valve Diaphragm Type.</value>
        [ScAttribute("diaph", false, true)]
        public string Diaphragm { get; set; }

        /// <summary>
        /// Gets or sets the bellows.
        /// </summary>
        /// <value>The Description of Main Valve Bellows Type.</value>
        [ScAttribute("bellows", false, true)]
        public string Bellows { get; set; }

        #endregion

        #region Pilot

        /// <summary>
        /// Gets or sets the pilot body.
        /// </summary>
        /// <value>The Description of Pilot Valve Body.</value>
        [ScAttribute("pltbody", false, true)]
        public string PilotBody { get; set; }

        /// <summary>
        /// Gets or sets the pilot Bonnet.
        /// </summary>
        /// <value>The Description of Pilot Valve Bonnet.</value>
        [ScAttribute("pltbonnet", false, true)]
        public string PilotBonnet { get; set; }

        /// <summary>
        /// Gets or sets the pilot internals.
        /// </summary>
        /// <value>The Description of Pilot Valve Internal.</value>
        [ScAttribute("pltinter", false, true)]
        public string PilotInternals { get; set; }

        /// <summary>
        /// Gets or sets the pilot seat.
        /// </summary>
        /// <value>The Description of Pilot Valve Internal Seat.</value>
        [ScAttribute("pltseat", false, true)]
        public string PilotSeat { get; set; }

        /// <summary>
        /// Gets or sets the pilot seals.
        /// </summary>
        /// <value>The Description of Pilot Valve Seals.</value>
        [ScAttribute("pltseals", false, true)]
        public string PilotSeals { get; set; }

        /// <summary>
        /// Gets or sets the pilot diaphragm.
        /// </summary>
        /// <value>The Description of Pilot Valve Diaphragm.</value>
        [ScAttribute("pltdiaph", false, true)]
        public string PilotDiaphragm { get; set; }

        /// <summary>
        /// Gets or sets the pilot tubing.
        /// </summary>
        /// <value>The Description of Pilot Valve Tubing.</value>
        [ScAttribute("plttubing", false, true)]
        public string PilotTubing { get; set; }

        /// <summary>
        /// Gets or sets the pilot fitting.
        /// </summary>
        /// <value>The Description of Pilot Valve Fittings.</value>
        [ScAttribute("pltfitting", false, true)]
        public string PilotFitting { get; set; }

        /// <summary>
        /// Gets or sets the pilot filter.
        /// </summary>
        /// <value>The Description of Pilot Valve Filter.</value>
        [ScAttribute("pltfilter", false, true)]
        public string PilotFilter { get; set; }

        /// <summary>
        /// Gets or sets the pilot cartridge.
        /// </summary>
        /// <value>The Description of Pilot Valve Rubber Parts.</value>
        [ScAttribute("pltcart", false, true)]
        public string PilotCartridge { get; set; }

        /// <summary>
        /// Gets or sets the pilot spring.
        /// </summary>
        /// <value>The Description of Pilot Valve Spring.</value>
        [ScAttribute("pltspring", false, true)]
        public string PilotSpring { get; set; }

        /// <summary>
        /// Gets or sets the mr0175.
        /// </summary>
        /// <value>The Description of Ball Valve Body heat treatment.</value>
        [ScAttribute("mr0175", false, true)]
        public string MR0175 { get; set; }

        /// <summary>
        /// Gets or sets the pilot other.
        /// </summary>
        /// <value>The Description of Pilot Valve Other Components.</value>
        [ScAttribute("pltother", false, true)]
        public string PilotOther { get; set; }

        /// <summary>
        /// Gets or sets the type of the bonnet.
        /// </summary>
        /// <value>The type of the bonnet for pilot type.</value>
        [ScAttribute("bonnet", false, true)]
        public string BonnetType { get; set; }

        /// <summary>
        /// Gets or sets the tubing.
        /// </summary>
        /// <value>The tubing for pilot type.</value>
        [ScAttribute("plttubing", false, true)]
        public string Tubing { get; set; }

        /// <summary>
        /// Gets or sets the fittings.
        /// </summary>
        /// <value>The fittings for pilot type.</value>
        [ScAttribute("pltfitting", false, true)]
        public string Fittings { get; set; }
        #endregion
    }
}

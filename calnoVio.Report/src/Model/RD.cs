/*
 * Models a rupture disk as a relief device, with a long list of specification properties bound by
 * Sc attributes to entries under the rd key. These cover burst pressure and tolerances, holder
 * details, connections, site data and coatings. BurstP is a gauge Quantity of unit type PRES,
 * while the range and tolerance limits are plain doubles fixed to psig by ScUnitAttribute.
 * LinkedToVessel, CloseCoupledPRV, IsSpare and the explicit IReliefDevice.Name carry no binding
 * attribute.
 */
using System;
using calnoVio.ioUnit;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model
{
    /// <summary>
    /// 破裂盘
    /// </summary>
    public class RD : BaseReliefDevice, IReliefDevice
    {
		private Quantity burstP;
		private const string modelUnitSystem = "flow";
		
		/// <summary>
		/// Backing field of SupervisorString, the value bound to spec.ff.ck.1.
		/// </summary>
		private string reviewerString;

		public RD(string name) : base(name, true)
		{
		}
        
		/// <summary>
		/// Returns the fixed label flow, the same one PrvAccessories returns.
		/// </summary>
		public string theUnitSystem()
		{
			return modelUnitSystem;
		}

        public override string Key
        {
            get
            {
                return "rd";
            }
		}

        /// <summary>
        /// These two carry no Sc attribute, unlike the bound members around them, so no entry name
        /// is attached to them. CloseCoupledPRV links the disk to a PRV object.
        /// </summary>
        public bool LinkedToVessel { get; set; }

        public PRV CloseCoupledPRV { get; set; }

        /// <summary>
        /// Overrides the base Location and binds it to spec.rdloc; DeviceLocation further down is a
        /// separate value bound to spec.loc.
        /// </summary>
        [ScAttribute("spec.rdloc")]
        public override string Location { get; set; }

        /// <summary>
        /// IsAbsolutePressure = false marks the set pressure as gauge, and the value is held as a
        /// Quantity of unit type PRES rather than as a plain number.
        /// </summary>
        [ScQuantityAttribute("Pset", UnitType = UnitConverter.PRES, IsAbsolutePressure = false)]
        public Quantity BurstP
        {
            get { return burstP; }
            set { burstP = value; }
        }

        /// <summary>
        /// Kr is bound to the Kinf entry, not to an entry named after the property.
        /// </summary>
        [ScAttribute("Kinf")]
        public double Kr { get; set; }

        [ScAttribute]
        public string Model { get; set; }

        [ScAttribute]
        public double CCF { get; set; }

        [ScAttribute]
        public string Material { get; set; }

        [ScAttribute("cert")]
        public string Certification { get; set; }

        /// <summary>
        /// Edit holds an integer state; EditState.Type names the Edit_Nps value of that state.
        /// </summary>
        [ScAttribute]
        public int Edit { get; set; }

        /// <summary>
        /// Values of Edit: in the Type state the disk is given by its size (NPS), as Constants.Edit_Nps.
        /// </summary>
        public static class EditState
        {
            public const int Type = Common.Constants.Edit_Nps;
        }

        [ScAttribute]
        public string Nps { get; set; }

        [ScAttribute]
        public string Schd { get; set; }

        [ScAttribute]
        public string Holder { get; set; }

        [ScAttribute]
        public string Type { get; set; }

        [ScAttribute("spec.item")]
        public string ItemNo { get; set; }

        [ScAttribute("spec.equip")]
        public string LineNo { get; set; }

        [ScAttribute("spec.upprv")]
        public string UpstreamOfValve { get; set; }

        [ScAttribute("spec.dnprv")]
        public string DownstreamOfValve { get; set; }

        [ScAttribute("spec.vaci")]
        public string InletVacuum { get; set; }

        [ScAttribute("spec.vaco")]
        public string OutletVacuum { get; set; }

        [ScAttribute("spec.Pratio")]
        public double OperatingRatio { get; set; }

        [ScAttribute("spec.holder.Tag")]
        public string HolderTag { get; set; }

        [ScAttribute("spec.holder.nps")]
        public string HolderNPS { get; set; }

        [ScAttribute("Holder")]
        public string HolderType { get; set; }

        [ScAttribute("spec.holder.model")]
        public string HolderModel { get; set; }

        [ScAttribute("spec.holder.number")]
        public string HolderNumber { get; set; }

        [ScAttribute("spec.holder.inletm")]
        public string HolderMateriallnlet { get; set; }

        [ScAttribute("spec.holder.outletm")]
        public string HolderMaterialOutlet { get; set; }

        [ScAttribute("spec.holder.gauge")]
        public string HolderGuage { get; set; }

        [ScAttribute("spec.Npsi")]
        public string ConnNpsIn { get; set; }

        [ScAttribute("spec.Npso")]
        public string ConnNpsOut { get; set; }

        [ScAttribute("spec.unit")]
        public string Unit { get; set; }

        [ScAttribute("spec.plant")]
        public string Plant { get; set; }

        [ScAttribute("spec.process")]
        public string ProcessDepartment { get; set; }

        [ScAttribute("spec.loc")]
        public string DeviceLocation { get; set; }

        [ScAttribute("spec.po")]
        public string PoNumber { get; set; }

        [ScAttribute("spec.proj")]
        public string ProjectNumber { get; set; }

        [ScAttribute("spec.disto")]
        public string RelieveTo { get; set; }

        [ScAttribute("spec.stamp")]
        public string Stamped { get; set; }

        /// <summary>
        /// ScBoolAttribute makes the ASME entry read as a bool.
        /// </summary>
        [ScBoolAttribute("ASME")]
        public bool IsASME { get; set; }

        [ScAttribute("spec.service")]
        public string Service { get; set; }

        [ScAttribute("spec.prim")]
        public string Primary { get; set; }

        [ScAttribute("spec.corr")]
        public string CorrosiveAgents { get; set; }

        /// <summary>
        /// The four limits that follow are doubles whose unit is fixed to psig by ScUnitAttribute,
        /// unlike BurstP, which carries its own unit type.
        /// </summary>
        [ScUnitAttribute("spec.Pmin", Unit = UnitName.Psig)]
        public double PressureRangeLow { get; set; }

        [ScUnitAttribute("spec.Pmax", Unit = UnitName.Psig)]
        public double PressureRangeHigh { get; set; }

        [ScUnitAttribute("spec.Pbmin", Unit = UnitName.Psig)]
        public double BurstToleranceLow { get; set; }

        [ScUnitAttribute("spec.Pbmax", Unit = UnitName.Psig)]
        public double BurstToleranceHigh { get; set; }

        [ScAttribute("spec.rdnum")]
        public string RdNumber { get; set; }

        [ScAttribute("spec.frag")]
        public string HasNonFrag { get; set; }

        [ScAttribute("spec.tell")]
        public string TellTale { get; set; }

        [ScAttribute("spec.assem")]
        public string assembly { get; set; }

        [ScAttribute("spec.coat1")]
        public string InCoating { get; set; }

        [ScAttribute("spec.coat2")]
        public string OutCoating { get; set; }

        [ScAttribute("spec.studs")]
        public string Studs { get; set; }

        [ScAttribute("spec.jack")]
        public string JackScrews { get; set; }

        [ScAttribute("spec.efv")]
        public string ExcessFlowValve { get; set; }

        [ScAttribute("spec.other")]
        public string other { get; set; }

        [ScAttribute("spec.pfluc")]
        public string Fluctuations { get; set; }

        /// <summary>
        /// tol1 and tol2 are plain doubles with no unit attribute, as are the percentage burst
        /// tolerances that follow them.
        /// </summary>
        [ScAttribute("spec.tol1")]
        public double tol1 { get; set; }

        [ScAttribute("spec.tol2")]
        public double tol2 { get; set; }

        [ScAttribute("spec.btol1")]
        public double BurstTolerancePercentLow { get; set; }

        [ScAttribute("spec.btol2")]
        public double BurstTolerancePercentHigh { get; set; }

        /// <summary>
        /// Tset is a Quantity of unit type TEMP, while Tcoin below is a bare double.
        /// </summary>
        [ScQuantityAttribute("spec.Tset", UnitType = UnitConverter.TEMP)]
        public Quantity Tset { get; set; }

        [ScAttribute("spec.apcode")]
        public string ApplicableCode { get; set; }

        [ScAttribute("spec.Tcoin")]
        public double Tcoin { get; set; }

        [ScAttribute("spec.ff.ck.1")]
        public string SupervisorString
        {
            get { return reviewerString; }
            set { reviewerString = value; }
        }

        /// <summary>
        /// Always false: a rupture disk in this model is never reported as a spare.
        /// </summary>
        public override bool IsSpare
        {
            get
            {
                return false;
            }
        }

        #region IReliefDevice 成员
        /// <summary>
        /// Explicit implementation that hands IReliefDevice callers base.Name; it is reachable only
        /// through the interface.
        /// </summary>
        string IReliefDevice.Name
        {
            get
            {
                return base.Name;
            }
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using calnoVio.ioUnit;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

using calnoVio.Report.Model.PidElements;

namespace calnoVio.Report.Model
{
    /// <summary>
    /// A piping run read from the entries under "&lt;Name&gt;.pid.uopN". It stands as its own
    /// relief device when it is an open pipe or a header.
    /// </summary>
    public class Piping : AbstractReliefDevice, IReliefDevice
    {
        /// <summary>
        /// Relief locations: top, second, third and bottom.
        /// </summary>
        public const int iTop = 0, iSec = 1, iThi = 2, iBot = 3;

        /// <summary>
        /// Public constant, so every Piping reports the same unit system name without needing an
        /// instance.
        /// </summary>
        public const string modelUnitSystem = "flow";

        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        private PRV pRV;

        private Orifice orifice;

        private CVL cvl;

        private Pump pump;

        private Compressor compressor;

        private SortedSet<Vessel> protectedEquip;

        /// <summary>
        /// Always passes true to the base constructor, so a Piping is always built with loading
        /// requested.
        /// </summary>
        public Piping(string name)
            : base(name, true)
        {
        }

        /// <summary>
        /// Gets or sets the index of the primary device.
        /// This is used in conjunction with the Hydraulics class to
        /// see if the submitted pressures were for the inlet RD, outlet RD, or PRV.
        /// </summary>
        /// <value>The index of the primary device.</value>
        public int PrimaryDeviceIndex { get; private set; }

        /// <summary>
        /// Gets or sets the PRV.
        /// </summary>
        /// <value>The PRV.</value>
        public PRV PRV
        {
            get { return this.pRV; }
            set { this.pRV = value; }
        }

        /// <summary>
        /// Gets the inlet RD.
        /// </summary>
        /// <value>The inlet RD.</value>
        public RD InletRD { get; private set; }

        /// <summary>
        /// Gets the outlet RD.
        /// </summary>
        /// <value>The outlet RD.</value>
        public RD OutletRD { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance has outlet.
        /// </summary>
        /// <value><c>true</c> if this instance has outlet; otherwise, <c>false</c>.</value>
        public bool HasOutLet { get; private set; }

        /// <summary>
        /// Gets or sets the orifice.
        /// </summary>
        /// <value>The orifice.</value>
        public Orifice Orifice
        {
            get { return this.orifice; }
            set { this.orifice = value; }
        }

        /// <summary>
        /// Gets or sets the CVL.
        /// </summary>
        /// <value>The CVL.</value>
        public CVL CVL
        {
            get { return this.cvl; }
            set { this.cvl = value; }
        }

        /// <summary>
        /// Gets or sets the pump.
        /// </summary>
        /// <value>The pump.</value>
        public Pump Pump
        {
            get { return this.pump; }
            set { this.pump = value; }
        }

        /// <summary>
        /// Gets or sets the compressor.
        /// </summary>
        /// <value>The compressor.</value>
        public Compressor Compressor
        {
            get { return this.compressor; }
            set { this.compressor = value; }
        }

        /// <summary>
        /// Gets the primary pressure relief device.
        /// Note that this is just another way of saying the
        /// primary pressure relief device protects this item.
        /// </summary>
        /// <value>The primary pressure relief device.</value>
        public IReliefDevice ReliefDevice
        {
            get
            {
                // The order of these checks sets the priority: open pipe or header first, then
                // PRV, inlet RD, CVL, orifice, pump, compressor. OutletRD is never returned, and
                // the result is null when none is set.
                if (this.IsOpenPipe || this.IsHeader)
                {
                    return this;
                }

                if (this.PRV != null)
                {
                    return this.PRV;
                }

                if (this.InletRD != null)
                {
                    return this.InletRD;
                }

                if (this.CVL != null)
                {
                    return this.CVL;
                }

                if (this.Orifice != null)
                {
                    return this.Orifice;
                }

                if (this.Pump != null)
                {
                    return this.Pump;
                }

                if (this.Compressor != null)
                {
                    return this.Compressor;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the list of vessel that this instance protects.
        /// </summary>
        /// <value>The list of protected vessel.</value>
        public SortedSet<Vessel> ProtectedEquip
        {
            get
            {
                // Created on first read, so callers never get null and can add to the set
                // directly.
                if (this.protectedEquip == null)
                {
                    this.protectedEquip = new SortedSet<Vessel>();
                }

                return this.protectedEquip;
            }
        }

        /// <summary>
        /// Gets or sets the number of seg.
        /// </summary>
        /// <value>The number of segments.</value>
        [ScAttribute("Nseg", false, true)]
        public int NumberOfSeg { get; set; }

        /// <summary>
        /// Gets or sets the number of rd.
        /// </summary>
        /// <value>The number of rd.</value>
        [ScAttribute("Nrd", false, true)]
        public int NumberOfRd { get; set; }

        /// <summary>
        /// Gets or sets the number of prv.
        /// </summary>
        /// <value>The number of prv.</value>
        [ScAttribute("Nprv", false, true)]
        public int NumberOfPrv { get; set; }

        /// <summary>
        /// Gets or sets the number of comp.
        /// </summary>
        /// <value>The number of comp.</value>
        [ScAttribute("Ncomp", false, true)]
        public int NumberOfComp { get; set; }

        /// <summary>
        /// Gets or sets the number of pump.
        /// </summary>
        /// <value>The number of pump.</value>
        [ScAttribute("Npump", false, true)]
        public int NumberOfPump { get; set; }

        /// <summary>
        /// Gets or sets the number of cv.
        /// </summary>
        /// <value>The number of control valve.</value>
        [ScAttribute("Ncvl", false, true)]
        public int NumberOfCV { get; set; }

        /// <summary>
        /// Gets or sets the pid no.
        /// </summary>
        /// <value>The pid no.</value>
        [ScAttribute("Ref", false, true)]
        public string PidNo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use derated area].
        /// </summary>
        /// <value><c>true</c> if [use derated area]; otherwise, <c>false</c>.</value>
        [ScAttribute("UsePRVA", false, true)]
        public bool UseDeratedArea { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is open pipe.
        /// </summary>
        /// <value><c>true</c> if this instance is open pipe; otherwise, <c>false</c>.</value>
        [ScAttribute]
        public bool IsOpenPipe { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is header.
        /// </summary>
        /// <value><c>true</c> if this instance is header; otherwise, <c>false</c>.</value>
        [ScAttribute]
        public bool IsHeader { get; set; }

        /// <summary>
        /// Gets the location.
        /// </summary>
        /// <value>The location.</value>
        public string Location
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Gets the flow area.
        /// </summary>
        /// <value>The flow area.</value>
        public Quantity FlowArea
        {
            get
            {
                // Built once from MinArea and then kept. Later changes to PipingElmList do not
                // reach it.
                if (this.flowArea == null)
                {
                    this.flowArea = new Quantity(this.MinArea);
                }

                return this.flowArea;
            }      
        }

        private Quantity flowArea;

        /// <summary>
        /// Gets the minimum area.
        /// </summary>
        /// <value>The minimum area.</value>
        public Quantity MinArea
        {
            get
            {
                if (this.minArea == null)
                {
                    // double.MaxValue marks that no element has been counted yet. PipingElmList is
                    // null until AfterRead has run, so reading this earlier fails.
                    double area = double.MaxValue;

                    foreach(var elm in this.PipingElmList)
                    {
                        // PRV and RD entries are added as SimpleElement, so their areas never
                        // count toward the minimum.
                        if (!(elm is SimpleElement))
                        {
                            if (elm.MinFlowArea < area)
                            {
                                area = elm.MinFlowArea;
                            }
                        }
                    }

                    // Example: segments of 0.05 and 0.03 and a reducer of 0.02 give 0.02. An empty
                    // list, or one holding only SimpleElements, gives NaN.
                    if (area != double.MaxValue)
                    {
                        this.minArea = new Quantity(0, area);
                    }
                    else
                    {
                        this.minArea = new Quantity(0, double.NaN);
                    }
                }

                return this.minArea;
            }
        }

        private Quantity minArea;

        public List<IPipingElement> PipingElmList { get; private set; }

        public override void AfterRead()
        {
            // -1 means no primary device. It stays -1 when the run has neither a PRV nor an RD.
            this.PrimaryDeviceIndex = -1;
            this.PipingElmList = new List<IPipingElement>();

            int i = 0;
            int PidPRV = -1;
            int PidRD = -1;

            // Reads uop0, uop1, ... in order and stops at the first index with no entry, so a gap
            // hides every element after it.
            while (true)
            {
                // Example: for a piping named "P1" the first entry is "P1.pid.uop0".
                string nextElmName = string.Format("{0}.pid.uop{1}", this.Name, i);
                string elmTagFullName;
                if (!this.db.TryGetVarEntryDesc(nextElmName, out elmTagFullName))
                {
                    break;
                }

                string typeElmName = nextElmName + ".Type";

                // The element type is read from the sibling ".Type" entry, such as
                // "P1.pid.uop0.Type".
                string type = this.db.GetVarEntry(typeElmName).Desc;
                if (type == "PRV")
                {
                    // Only one PRV is allowed per run.
                    if (this.PRV != null)
                    {
                        throw new ApplicationException(string.Format("Piping {0} has more than one PRV", this.Name));
                    }

                    // A PRV may not follow two RDs that have already been read, because both of
                    // those would then sit upstream of it.
                    if (this.InletRD != null && this.OutletRD != null)
                    {
                        throw new ApplicationException(string.Format("Piping {0} has more than one inlet RD", this.Name));
                    }

                    // The shared cached PRV is exposed through the property. The list only gets a
                    // SimpleElement, so the PRV stays out of the area calculation.
                    this.PRV = ProjectHelper.Get<PRV>(elmTagFullName);
                    PidPRV = i;

                    var prv = new SimpleElement(elmTagFullName, "Pressure Relief Valve (orifice)");
                    this.PipingElmList.Add(prv);
                }
                else if (type == "RD")
                {
                    RD rd = ProjectHelper.Get<RD>(elmTagFullName);
                    // Before a PRV is read, RDs fill InletRD and then OutletRD. After a PRV, an RD
                    // can only be the outlet one. Only the first RD's index is recorded.
                    if (this.PRV == null)
                    {
                        if (this.InletRD == null)
                        {
                            this.InletRD = rd;
                            PidRD = i;
                        }
                        else if (this.OutletRD == null)
                        {
                            this.OutletRD = rd;
                        }
                        else
                        {
                            throw new ApplicationException(string.Format("Piping {0} has more than two RDs", this.Name));
                        }
                    }
                    else
                    {
                        if (this.OutletRD != null)
                        {
                            throw new ApplicationException(string.Format("Piping {0} has more than one outlet RD", this.Name));
                        }

                        this.OutletRD = rd;
                    }

                    var rupture = new SimpleElement(elmTagFullName, "Rupture Disk");
                    this.PipingElmList.Add(rupture);
                }
                else if (type == "Control Valve")
                {
                    // The property holds the shared cached instance, while the list gets a
                    // separately constructed one. The same pattern is used for orifice, pump and
                    // compressor.
                    this.cvl = ProjectHelper.Get<CVL>(elmTagFullName);
                    var elm = new CVL(elmTagFullName);
                    this.PipingElmList.Add(elm);
                }
                else if (type == "Orifice")
                {
                    this.Orifice = ProjectHelper.Get<Orifice>(elmTagFullName);
                    var elm = new Orifice(elmTagFullName);
                    this.PipingElmList.Add(elm);
                }
                else if (type == "Pump")
                {
                    this.Pump = ProjectHelper.Get<Pump>(elmTagFullName);
                    var elm = new Pump(elmTagFullName);
                    this.PipingElmList.Add(elm);
                }
                else if (type == "Compressor")
                {
                    this.Compressor = ProjectHelper.Get<Compressor>(elmTagFullName);
                    var elm = new Compressor(elmTagFullName);
                    this.PipingElmList.Add(elm);

                }
                else if (type == "Segment")
                {
                    var elm = new Segment(elmTagFullName);
                    this.PipingElmList.Add(elm);
                }
                else if (type == "Reducer" || type == "Expander")
                {
                    var elm = new Reducer(elmTagFullName, type);
                    this.PipingElmList.Add(elm);
                }
                else
                {
                    // An unknown type aborts the whole read with a plain Exception rather than the
                    // ApplicationException used above.
                    throw new Exception(string.Format(
                        "Found unknown piping element {0} with the name {1}!", type, elmTagFullName));
                }

                // When the loop ends, i equals the number of elements read.
                i++;
            }

            // A PRV's position takes precedence over the first RD's position.
            if (PidPRV >= 0)
            {
                this.PrimaryDeviceIndex = PidPRV;
            }
            else
            {
                this.PrimaryDeviceIndex = PidRD;
            }

            // True when more than one element lies at or after the primary device. Example: with 4
            // elements and the PRV at 1, 4 - 1 = 3 gives true; with the PRV at 3, 4 - 3 = 1 gives
            // false. With no device (-1), any run of one or more elements gives true.
            this.HasOutLet = i - this.PrimaryDeviceIndex > 1;
        }

        #region Key
        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        public override string Key
        {
            get { return "pid"; }
        }
        #endregion
      
        #region Coeff
        /// <summary>
        /// Gets or sets the coeff of the piping.
        /// </summary>
        /// <value>The coeff.</value>
        [ScValAttribute("Cd", Format="0.000")]
        public double Coeff { get; set; }

        /// <summary>
        /// Gets or sets the coeff l.
        /// </summary>
        /// <value>The coeff l.</value>
        [ScValAttribute("CdL", Format = "0.000")]
        public double CoeffL { get; set; }

        /// <summary>
        /// Gets or sets the coeff2p of the piping.
        /// </summary>
        /// <value>The coeff2p.</value>
        [ScValAttribute("Cd2p", Format="0.000")]
        public double Coeff2p { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use CCF].
        /// </summary>
        /// <value><c>true</c> if [use CCF]; otherwise, <c>false</c>.</value>
        [ScAttribute]
        public bool UseCCF { get; set; }
        #endregion

        #region IReliefDevice Members

        #region IsSpare
        /// <summary>
        /// Gets a value indicating whether this instance is spare.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is spare; otherwise, <c>false</c>.
        /// </value>
        public bool IsSpare
        {
            get
            {
                // Spare status comes only from the PRV. A run without a PRV is never spare.
                if (this.PRV != null)
                {
                    if (this.PRV.IsSpare)
                    {
                        return true;
                    }

                    return false;
                }

                return false;
            }
        }
        #endregion

        /// <summary>
        /// Explicit interface member, so it is reached only through an IReliefDevice reference and
        /// returns the base Name.
        /// </summary>
        string IReliefDevice.Name
        {
            get { return base.Name; }
        }

        #endregion
    }
}

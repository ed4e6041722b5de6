/*
 * Gathers the vessels, piping, scenario groups and ungrouped simple scenarios of one relief system
 * and derives system-wide views from them. Scenarios join only through TryAddGroup or
 * TryAddSimple, which accept them when their vessel is already in VesselList, so vessels must be
 * added first. Init then merges each vessel's relief devices and open lines into sorted sets and
 * picks the vessel with the most comments. Init2, which must follow Init, sorts each group and
 * records pairs of main and capacity scenarios on the relief devices. GoverningScenario,
 * AllSimpleScenarioList and Name are computed on first read and cached, so later additions do not
 * change them.
 */
using calnoVio.ioUnit;
using calnoVio.ScObj;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;

namespace calnoVio.Report.Model
{
    /// <summary>
    /// The scenario system
    /// </summary>
    public class ScSystem
    {
        #region Constructors

        /// <summary>
        /// the default constructor
        /// </summary>
        public ScSystem()
        {
            VesselList = new List<Vessel>();
            PipingList = new List<Piping>();
            SimpleScenarioList = new List<ScenarioSimple>();
            ScenarioGroupList = new List<ScenarioGroup>();
        }

        #endregion Constructors

        #region Private

        static readonly ILog log = LogManager.GetLogger(typeof(ScSystem));

        // The scenario with max required area
        Scenario governingScenario = null;

        /// <summary>
        /// Cache for AllSimpleScenarioList, built on its first read.
        /// </summary>
        private List<ScenarioSimple> allSimpleScenarioList = null;
        /// <summary>
        /// Cache for Name, null until its first read.
        /// </summary>
        private string name = null;

        #endregion Private

        #region Properties

        /// <summary>
        /// Vessel list
        /// </summary>
        public List<Vessel> VesselList { get; private set; }

        /// <summary>
        /// Piping list
        /// </summary>
        public List<Piping> PipingList { get; private set; }

        /// <summary>
        /// The scenario group list
        /// </summary>
        public List<ScenarioGroup> ScenarioGroupList { get; private set; }

        /// <summary>
        /// The ungrouped simple scenario list
        /// </summary>
        public List<ScenarioSimple> SimpleScenarioList { get; private set; }

        /// <summary>
        /// Governing scenario in the system
        /// </summary>
        public Scenario GoverningScenario
        {
            get
            {
                //if defined, from itself
                //else, find the larger scenario
                //can't be capacity scenario because then not defined
                if (governingScenario == null)
                {
                    // Starting at -1 lets any area of zero or more win, and the strict comparison
                    // keeps the earlier group on ties; areas 2.0, 3.5 and 3.5 pick the second
                    // group's scenario.
                    double maxSiArea = -1;
                    foreach (var scGroup in ScenarioGroupList)
                    {
                        // Each group offers its RequiredSc if set, otherwise the first entry of
                        // ReqSupportList; a group with neither is skipped.
                        Scenario sc = null;
                        if (scGroup.RequiredSc != null)
                        {
                            sc = scGroup.RequiredSc;
                        }
                        else if (scGroup.ReqSupportList.Count > 0)
                        {
                            sc = scGroup.ReqSupportList[0]; //list is sorted
                        }

                        if (sc != null && sc.RequiredArea != null && sc.RequiredArea.SiVal > maxSiArea)
                        {
                            maxSiArea = sc.RequiredArea.SiVal;
                            governingScenario = sc;
                        }
                    }
                }
                // Stays null when no candidate has a RequiredArea, and in that case the search
                // repeats on every read.
                return governingScenario;
            }
        }

        /// <summary>
        /// The vessels with most number of comments
        /// </summary>
        public Vessel VesselWithMaxComments { get; private set; }

        /// <summary>
        /// The primary relief devices of the system
        /// </summary>
        public SortedSet<IReliefDevice> PrimaryDeviceList { get; private set; }

        public SortedSet<IReliefDevice> AllDeviceList { get; private set; }

        public SortedSet<Piping> OpenLineList { get; private set; }

        /// <summary>
        /// The scenario that controlling the area of a device
        /// </summary>
        public Scenario ControllingScenario { get; set; }

        /// <summary>
        /// All simple scenarios, including the main scenarios of the groups
        /// </summary>
        public List<ScenarioSimple> AllSimpleScenarioList
        {
            get
            {
                if (allSimpleScenarioList == null)
                {
                    // Built as a copy so that merging in the group main scenarios leaves
                    // SimpleScenarioList unchanged.
                    allSimpleScenarioList = new List<ScenarioSimple>(SimpleScenarioList);
                    foreach (var scG in ScenarioGroupList)
                    {
                        // The Contains check stops a group's main scenario from being added twice
                        // when it was also added as an ungrouped simple scenario.
                        if (scG.MainSc != null && !allSimpleScenarioList.Contains(scG.MainSc))
                        {
                            allSimpleScenarioList.Add(scG.MainSc);
                        }
                    }

                    // When there are neither ungrouped scenarios nor group main scenarios, one
                    // ScenarioSimple is created per group from its ScName instead.
                    if (allSimpleScenarioList.Count == 0)
                    {
                        foreach (var scG in ScenarioGroupList)
                        {
                            var tmpSc = new ScenarioSimple(scG.ScName, true);
                            allSimpleScenarioList.Add(tmpSc);
                        }
                    }

                    // Sorted by the element type's own ordering; later reads return this same
                    // cached list object.
                    allSimpleScenarioList.Sort();
                }
                return allSimpleScenarioList;
            }

        }

        /// <summary>
        /// The name of the concerned items
        /// </summary>
        public string Name
        {
            get
            {
                // Reads PrimaryDeviceList and OpenLineList, so Init must have run before the first
                // read.
                if (name == null)
                {
                    List<string> deviceNameList = new List<string>();
                    foreach (var dev in PrimaryDeviceList)
                    {
                        deviceNameList.Add(dev.Name);
                    }
                    foreach (var opline in OpenLineList)
                    {
                        deviceNameList.Add(opline.Name);
                    }
                    var names = new List<string>();

                    foreach (var ves in VesselList)
                    {
                        names.Add(ves.Name);
                    }
                    var txt = new System.Text.StringBuilder();

                    // No devices and no vessels give "System without relief devices, no vessels";
                    // one device and two vessels give "Relief device: " plus the device
                    // description, then ", vessels: " plus the vessel description.
                    if (deviceNameList.Count == 0)
                    {
                        txt.Append("System without relief devices");
                    }
                    else
                    {
                        if (deviceNameList.Count == 1)
                        {
                            txt.Append("Relief device: ");
                        }
                        else
                        {
                            txt.Append("Relief devices: ");
                        }
                        var deviceDesc = calnoVio.Report.Tools.StringHelper.GetListDesc(deviceNameList);
                        txt.Append(deviceDesc);
                    }

                    txt.Append(", ");
                    if (names.Count == 0)
                    {
                        txt.Append("no vessels");
                    }
                    else
                    {
                        if (names.Count == 1)
                        {
                            txt.Append("vessel: ");
                        }
                        else
                        {
                            txt.Append("vessels: ");
                        }
                        var vesDesc = calnoVio.Report.Tools.StringHelper.GetListDesc(names);
                        txt.Append(vesDesc);
                    }
                    name = txt.ToString();
                }
                return name;
            }
        }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Add this scenario group to the system iff its vessel is already a member
        /// </summary>
        /// <param name="scGroup">A scenario group</param>
        /// <returns></returns>
        public bool TryAddGroup(ScenarioGroup scGroup)
        {
            // A group without a main vessel is refused; there is no duplicate check, so adding the
            // same group twice lists it twice.
            if (scGroup.MainVessel == null)
            {
                return false; //no reason to add
            }
            if (VesselList.Contains( scGroup.MainVessel ))
            {
                ScenarioGroupList.Add(scGroup);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Add simple scenario if the vessel is already a member
        /// </summary>
        /// <param name="scSimple"></param>
        /// <returns></returns>
        public bool TryAddSimple(ScenarioSimple scSimple)
        {
            // Returns true whenever the vessel is a member, even when the scenario is not stored
            // because a group already holds that name; the name check looks only in the groups,
            // not in SimpleScenarioList.
            if (VesselList.Contains(  scSimple.Vessel ))
            {
                if (!SystemContainSc(scSimple.Name))
                {
                    SimpleScenarioList.Add(scSimple);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Matches by scenario name through each group's Contains and stops at the first hit.
        /// </summary>
        bool SystemContainSc(string scName)
        {
            foreach(var g in ScenarioGroupList)
            {
                if (g.Contains( scName ))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Needs VesselWithMaxComments, which Init sets; comments are copied in order, that
        /// vessel's first and then the others in VesselList order, with duplicates kept.
        /// </summary>
        public List<string> GetCommentForAll()
        {
            var cmtList = new List<string>();

            
            // Make sure that the comments from the vessel with max comments will go into the
            // comment list first
            cmtList.AddRange(VesselWithMaxComments.Comments);

            foreach (var vessel in VesselList)
            {
                if (vessel != VesselWithMaxComments)
                {
                    cmtList.AddRange(vessel.Comments);
                }
            }

            return cmtList;
        }

        /// <summary>
        /// Init the scenario system
        /// </summary>
        public void Init()
        {
            // Starting at -1 makes the first vessel win even with zero comments; on ties the
            // earlier vessel in the unsorted list is kept, because sorting happens only after the
            // loop.
            int maxSize = -1;
            // The sets are rebuilt on each call; an entry that compares equal to one already
            // present, such as a device shared by two vessels, is stored once.
            PrimaryDeviceList = new SortedSet<IReliefDevice>();
            AllDeviceList = new SortedSet<IReliefDevice>();
            OpenLineList = new SortedSet<Piping>();

            foreach (var vessel in VesselList)
            {
                int cmtSize = vessel.Comments.Count;
                if (cmtSize > maxSize)
                {
                    maxSize = cmtSize;
                    VesselWithMaxComments = vessel;
                }

                foreach (var device in vessel.PrimaryDeviceList)
                {
                    PrimaryDeviceList.Add(device);
                }

                foreach (var device in vessel.AllDeviceList)
                {
                    AllDeviceList.Add(device);
                }

                foreach (var line in vessel.OpenLines)
                {
                    OpenLineList.Add(line);
                }

            }
            VesselList.Sort();
        }

        /// <summary>
        /// This must be called after Init().
        /// </summary>
        public void Init2()
        {
            foreach (var scGroup in ScenarioGroupList)
            {
                // Deflagration groups are skipped entirely: they are not sorted and create no
                // scenario pairs.
                if (calnoVio.Report.Common.Constants.IsDeflagrationScenario(scGroup.ScName))
                {
                    continue;
                }
                // All five group steps finish before the pairing below reads CapList and
                // SpareCapList.
                scGroup.Sort();
                scGroup.SortCapacity();
                scGroup.SetCapRatio();
                scGroup.RelateCapacityStability();
                scGroup.RelateDynamicObj();

                Scenario sc = scGroup.MainSc;

                try
                {
                    // Reading sc.CalcObj may build the calculation object and throws for an
                    // unknown model key; the catch logs the error with the scenario and processing
                    // of the group goes on.
                    if (sc != null && sc.CalcObj != null)
                    {
                        foreach (CapacityScenario capSc in scGroup.CapList)
                        {
                            var device = capSc.ReliefDevice;
                            if (device != null)
                            {
                                device.ScenarioPairList.Add(new ScenarioPair(sc, capSc));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Helpers.Global.writeLog( string.Format("Model error in scenario {0}", scGroup.MainSc), true, ex );
                }

                // Spare capacity scenarios are paired outside the try and without the CalcObj
                // check, so they are added even when sc is null or its model failed.
                foreach (var capSc in scGroup.SpareCapList)
                {
                    var device = capSc.ReliefDevice;
                    if (device != null)
                    {
                        device.ScenarioPairList.Add(new ScenarioPair(sc, capSc));
                    }
                }
            }

            // Group order is fixed only after every group has been processed.
            ScenarioGroupList.Sort();
        }
        #endregion Methods
    }
}

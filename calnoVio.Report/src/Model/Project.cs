/*
 * Builds the report's in-memory project from the key/value database. Init scans every database
 * entry once. It collects equipment and scenario names from suffixed keys and, for full builds,
 * per-model role flags from the i.obj.N entries. MakeScGroupDict turns those flags into
 * ScenarioGroup objects that sort each model into required, capacity, stability, support and
 * consequence roles. MakeSystem then joins vessels into ScSystem objects linked through their
 * relief devices, and each system is offered every group and simple scenario before Init2 runs.
 * Get<T> and SiteList read the lists filled by Init, so Init must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.ScObj;
using calnoVio.DBObj;
using calnoVio.Report.Common;
using calnoVio.Report.Model.Methods;

namespace calnoVio.Report.Model
{
    /// <summary>
    /// Holds the equipment and scenario lists built by Init; the list properties stay null until
    /// Init is called.
    /// </summary>
    public class Project : IProject
    {
        #region fields
        /// <summary>
        /// When true (the default), Init also reads model flags and builds scenario groups, systems
        /// and the orphan list. When false it fills only the flat name-based lists and leaves
        /// SystemList empty.
        /// </summary>
        private bool not4DiscussionList;
        /// <summary>
        /// Cache for SiteList, filled on its first read and never rebuilt, so a later Init does not
        /// change it.
        /// </summary>
        private List<Site> siteList = null;

        #endregion

        public Project(bool not4DiscussionList = true)
        {
            this.not4DiscussionList = not4DiscussionList;
        }

        /// <summary>
        /// Walks the systems of ProjectHelper.Project rather than this instance's lists. It returns
        /// true at the first regular or capacity scenario whose piping uses the PRV named prvName
        /// and whose pipe model is pipeg, pipel or pipe2p with a true iStab input. A missing key
        /// counts as false; for scenario S1 with model pipeg the key read is
        /// S1.scenario.pipeg.i.iStab.
        /// </summary>
        public bool PrvHasDynamicData(string prvName)
        {
            foreach (ScSystem system in ProjectHelper.Project.SystemList)
            {
                foreach (ScenarioGroup scGroup in system.ScenarioGroupList)
                {
                    foreach (Scenario sc in scGroup.GetScenarios())
                    {
                        // The null-conditional skips scenarios that have no piping or whose piping
                        // has no PRV.
                        if (sc.Piping?.PRV != null && sc.Piping.PRV.Name == prvName)
                        {
                            foreach (var model in sc.ModelList)
                            {
                                if (model.ModelKey == "pipeg" || model.ModelKey == "pipel" || model.ModelKey == "pipe2p")
                                {
                                    if (SuperHelper.Db.GetBool($"{sc.Name}.scenario.{model.ModelKey}.i.iStab", false))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }

                    // Capacity scenarios carry one PipeModel instead of a model list, so the same
                    // test is applied to that single key.
                    foreach (var sc in scGroup.GetCapScenarios())
                    {
                        if (sc.Piping?.PRV != null && sc.Piping.PRV.Name == prvName)
                        {
                            if (sc.PipeModel == "pipeg" || sc.PipeModel == "pipel" || sc.PipeModel == "pipe2p")
                            {
                                if (SuperHelper.Db.GetBool($"{sc.Name}.scenario.{sc.PipeModel}.i.iStab", false))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        public List<ScSystem> SystemList { get; private set; }
        public List<PRV> PRVList { get; private set; }
        public List<RD> RDList { get; private set; }
        public List<CVL> CVLList { get; set; }
        public List<Pump> PumpList { get; set; }
        public List<Compressor> CompressorList { get; set; }
        public List<Orifice> OrificeList { get; set; }
        public List<Piping> PipingList { get; private set; }
        public List<Vessel> VesselList { get; private set; }

        public Dictionary<string, List<string>> ScenarioModelDict { get; private set; }
        public List<Scenario> ScenarioList { get; private set; }
        public List<string> OrphanScList { get; private set; }

        /// <summary>
        /// Must be called before the list properties, Get&lt;T&gt; or SiteList are used; each call
        /// rebuilds the lists from the current database contents.
        /// </summary>
        public void Init()
        {
            DBManager db = SuperHelper.Db;

            List<string> cvlNameList = new List<string>(), orificeNameList = new List<string>(), pumpNameList = new List<string>(), compNameList = new List<string>();
            List<string> prvNameList = new List<string>(), rdNameList = new List<string>(), pipingNameList = new List<string>(), vesselNameList = new List<string>(), scenarioNameList = new List<string>();
            ScenarioSimpleList = new List<ScenarioSimple>();

            // Maps a group key from Constants.GetScenarioKey to the scenarios in that group, each
            // with the models flagged on it. ProcessModelEntry fills it and MakeScGroupDict
            // consumes it.
            var scInfoDict = new Dictionary<string, List<ScInfo>>();
            // Every entry is visited once and feeds at most one name list or one model flag.
            foreach (KeyValuePair<string, VarEntry> kv in db.MemoryDB)
            {
                string entryName = kv.Key;
                // Entries starting with an underscore, DEFAULT. or 1IN2., or containing .set.S,
                // take no part in building the project.
                if (entryName.StartsWith("_") || entryName.StartsWith("DEFAULT.") || entryName.StartsWith("1IN2.") || entryName.Contains(".set.S"))
                {
                    continue;
                }

                // Each object is stored under its name plus a suffix, with the name repeated in
                // Desc, and only entries where the two agree are taken. For key P1.PRV with Desc
                // P1, P1 is added. A matching suffix always ends processing of the entry, even
                // when Desc differs.
                string equipment = ".PRV";
                if (entryName.EndsWith(equipment))
                {
                    var subName = entryName.Substring(0, entryName.Length - equipment.Length);
                    if (subName == kv.Value.Desc)
                    {
                        prvNameList.Add(subName);
                    }
                    continue;
                }

                equipment = ".RD";
                if (entryName.EndsWith(equipment))
                {
                    var subName = entryName.Substring(0, entryName.Length - equipment.Length);
                    if (subName == kv.Value.Desc)
                    {
                        rdNameList.Add(subName);
                    }
                    continue;
                }

                equipment = ".PID";
                if (entryName.EndsWith(equipment))
                {
                    var subName = entryName.Substring(0, entryName.Length - equipment.Length);
                    if (subName == kv.Value.Desc)
                    {
                        pipingNameList.Add(subName);
                    }
                    continue;
                }

                equipment = ".V";
                if (entryName.EndsWith(equipment))
                {
                    var subName = entryName.Substring(0, entryName.Length - equipment.Length);
                    if (subName == kv.Value.Desc)
                    {
                        vesselNameList.Add(subName);
                    }
                    continue;
                }

                equipment = ".SC";
                if (entryName.EndsWith(equipment))
                {
                    var subName = entryName.Substring(0, entryName.Length - equipment.Length);
                    if (subName == kv.Value.Desc)
                    {
                        scenarioNameList.Add(subName);
                    }
                    continue;
                }

                equipment = ".CVL";
                if (entryName.EndsWith(equipment))
                {
                    var subName = entryName.Substring(0, entryName.Length - equipment.Length);
                    if (subName == kv.Value.Desc)
                    {
                        cvlNameList.Add(subName);
                    }
                    continue;
                }

                equipment = ".PUMP";
                if (entryName.EndsWith(equipment))
                {
                    var subName = entryName.Substring(0, entryName.Length - equipment.Length);
                    if (subName == kv.Value.Desc)
                    {
                        pumpNameList.Add(subName);
                    }
                    continue;
                }

                equipment = ".COMP";
                if (entryName.EndsWith(equipment))
                {
                    var subName = entryName.Substring(0, entryName.Length - equipment.Length);
                    if (subName == kv.Value.Desc)
                    {
                        compNameList.Add(subName);
                    }
                    continue;
                }

                // Model flags are read only for full builds, and an i.obj.N entry counts only when
                // its value is 1. ProcessModelEntry ORs one flag per entry, so
                // S1.scenario.pipeg.i.obj.1 and S1.scenario.pipeg.i.obj.3 both at 1 give pipeg
                // Required|Support.
                if (not4DiscussionList)
                {
                    equipment = ".i.obj.1";
                    if (entryName.EndsWith(equipment) && kv.Value.Val == 1)
                    {
                        ProcessModelEntry(db, entryName, equipment, scInfoDict, ModelPropertyEnum.Required);
                    }
                    else
                    {
                        equipment = ".i.obj.2";
                        if (entryName.EndsWith(equipment) && kv.Value.Val == 1)
                        {
                            ProcessModelEntry(db, entryName, equipment, scInfoDict, ModelPropertyEnum.Capacity);
                        }
                        else
                        {
                            equipment = ".i.obj.3";
                            if (entryName.EndsWith(equipment) && kv.Value.Val == 1)
                            {
                                ProcessModelEntry(db, entryName, equipment, scInfoDict, ModelPropertyEnum.Support);
                            }
                            else
                            {
                                equipment = ".i.obj.4";
                                if (entryName.EndsWith(equipment) && kv.Value.Val == 1)
                                {
                                    ProcessModelEntry(db, entryName, equipment, scInfoDict, ModelPropertyEnum.Consequence);
                                }
                                else
                                {
                                    equipment = ".i.obj.5";
                                    if (entryName.EndsWith(equipment) && kv.Value.Val == 1)
                                    {
                                        ProcessModelEntry(db, entryName, equipment, scInfoDict, ModelPropertyEnum.Stability);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            PRVList = new List<PRV>(prvNameList.Count);
            foreach (string name in prvNameList)
            {
                // A PRV whose isspare input is 1 is stored as name[SPARE], so Get<PRV> must be
                // given that decorated name. A missing key counts as not spare.
                var dbKey = $"{name}.prv.i.isspare";
                int isSpare = db.GetInt(dbKey, 0);
                if (isSpare == 1)
                {
                    var sName = $"{name}[SPARE]";
                    PRVList.Add(new PRV(sName));
                }
                else
                {
                    PRVList.Add(new PRV(name));

                }
            }

            RDList = new List<RD>(rdNameList.Count);
            foreach (string name in rdNameList)
            {
                RDList.Add(new RD(name));
            }

            CVLList = new List<CVL>(cvlNameList.Count);
            foreach(string name in cvlNameList)
            {
                CVLList.Add(new CVL(name));
            }

            PumpList = new List<Pump>(pumpNameList.Count);
            foreach(string name in pumpNameList)
            {
                PumpList.Add(new Pump(name));
            }

            CompressorList = new List<Compressor>(compNameList.Count);
            foreach(string name in compNameList)
            {
                CompressorList.Add(new Compressor(name));
            }

            OrificeList = new List<Orifice>(orificeNameList.Count);
            foreach(string name in orificeNameList)
            {
                OrificeList.Add(new Orifice(name));
            }

            PipingList = new List<Piping>();
            foreach (string name in pipingNameList)
            {
                PipingList.Add(new Piping(name));
            }

            VesselList = new List<Vessel>(vesselNameList.Count);
            // Created here so SystemList is an empty list rather than null when not4DiscussionList
            // is false.
            SystemList = new List<ScSystem>();
            foreach (string name in vesselNameList)
            {
                var v = new Vessel(name);
                VesselList.Add(v);
            }

            ScenarioList = new List<Scenario>();
            foreach (string name in scenarioNameList)
            {
                ScenarioList.Add(new Scenario(name));
            }

            // Only full builds create groups and systems; otherwise OrphanScList is left unset.
            if (not4DiscussionList)
            {
                // Groups are built before the systems, because each system is offered every group
                // below.
                Dictionary<string, ScenarioGroup> scenarioGroupDict = MakeScGroupDict(scInfoDict);

                // A copy is passed because MakeSystem empties the list it is given, which leaves
                // VesselList holding all vessels.
                SystemList = MakeSystem(new List<Vessel>(VesselList));
                foreach (ScSystem system in SystemList)
                {
                    // Init runs before any group is offered. Init2 runs only after all groups and
                    // simple scenarios have been placed, so the two calls must keep this order.
                    system.Init();
                    //try to add SG to System
                    foreach (ScenarioGroup scGroup in scenarioGroupDict.Values)
                    {
                        // Every group is offered to every system, and TryAddGroup decides
                        // acceptance; nothing here limits a group to one system.
                        system.TryAddGroup(scGroup);
                    }
                }

                //try to add ScenarioSimple
                OrphanScList = new List<string>();
                foreach (string scName in scenarioNameList)
                {
                    // Scenarios whose vessel is DEFAULT are skipped and not counted as orphans.
                    ScenarioSimple simpleSc = new ScenarioSimple(scName, true);
                    if (simpleSc.VesselName == "DEFAULT")
                    {
                        continue;
                    }

                    // A simple scenario goes to the first system that accepts it, in SystemList
                    // order before sorting. If no system accepts it, its name is recorded in
                    // OrphanScList.
                    bool result = false;
                    foreach (ScSystem system in SystemList)
                    {
                        if (system.TryAddSimple(simpleSc))
                        {
                            result = true;
                            break;
                        }
                    }
                    if (!result)
                    {
                        OrphanScList.Add(scName);
                    }
                }

                foreach (ScSystem system in SystemList)
                {
                    system.Init2();
                }

                //sort SystemList
                SystemList.Sort((ScSystem s1, ScSystem s2) => {
                    // Systems are ordered by Name using string.CompareTo.
                    return s1.Name.CompareTo(s2.Name);
                });
            }
        }

        /// <summary>
        /// Turns the gathered flags into one ScenarioGroup per group key. Each model is sorted into
        /// the group's lists by its flags: Capacity first, then Stability, and everything else
        /// becomes an ScModel entry of a Scenario. Throws ApplicationException for a model flagged
        /// both Required and Capacity, and for a second plain Required scenario in one group.
        /// </summary>
        private static Dictionary<string, ScenarioGroup> MakeScGroupDict(Dictionary<string, List<ScInfo>> scInfoDict)
        {
            // Declared outside the group loop, so it collects scenarios from every group processed
            // so far; the removal below checks membership in the current group.
            List<Scenario> removeScList = new List<Scenario>();
            Dictionary<string, ScenarioGroup> scenarioGroupDict = new Dictionary<string, ScenarioGroup>();
            foreach (KeyValuePair<string, List<ScInfo>> item in scInfoDict)
            {
                string groupKey = item.Key;
                List<ScInfo> scInfoList = item.Value;
                ScenarioGroup scGroup;
                // Keys of scInfoDict are unique, so this lookup always creates a new group; it
                // only guards the Add.
                if (!scenarioGroupDict.TryGetValue(groupKey, out scGroup))
                {
                    scGroup = new ScenarioGroup(groupKey);
                    scenarioGroupDict.Add(groupKey, scGroup);
                }

                //handle all ScInfo, which represent a scenario in the group

                foreach (var scInfo in scInfoList)
                {
                    //make sure required model is ahead of other models
                    List<ModelInfo> requiredModelList = new List<ModelInfo>();
                    List<ModelInfo> otherModelList = new List<ModelInfo>();
                    foreach (var modelInfo in scInfo.ModelList)
                    {
                        var modelProperty = modelInfo.ModelProperty;
                        // Only a property whose name is exactly Required goes first. A combined
                        // value such as Required|Support does not print as Required, so it stays
                        // with the other models.
                        if (string.Compare(modelProperty.ToString(), nameof(ModelPropertyEnum.Required)) == 0)
                        {
                            requiredModelList.Add(modelInfo);
                        }
                        else
                        {
                            otherModelList.Add(modelInfo);
                        }
                    }
                    // The list is rebuilt in place with required models first and each part in its
                    // original order. The required model is therefore the first ScModel attached
                    // to its Scenario, which the duplicate-required message reads back as
                    // ModelList[0].
                    scInfo.ModelList.RemoveRange(0, scInfo.ModelList.Count);
                    foreach (var modelInfo in requiredModelList)
                    {
                        scInfo.ModelList.Add(modelInfo);
                    }
                    foreach (var modelInfo in otherModelList)
                    {
                        scInfo.ModelList.Add(modelInfo);
                    }

                    //create model object for each model info
                    foreach (var modelInfo in scInfo.ModelList)
                    {
                        // HasFlag with a combined mask is true only when both bits are set, so
                        // this rejects only a model flagged Required and Capacity together.
                        if (modelInfo.ModelProperty.HasFlag((ModelPropertyEnum.Required | ModelPropertyEnum.Capacity)))
                        {
                            throw new ApplicationException($"Scenario {scInfo.ScName}, model {modelInfo.ModelKey}, has both required and capacity model attributes, which is not supported yet.");
                        }
                        else if (modelInfo.ModelProperty.HasFlag((ModelPropertyEnum.Capacity)))
                        {
                            // Dynamic capacity models are not listed. An m2p or mugf model sets
                            // the group's single DynamicCapacityObject, with a later one replacing
                            // an earlier one, and any other dynamic key is ignored.
                            if (Constants.IsDynamicModel(modelInfo.ModelKey))
                            {
                                if (modelInfo.ModelKey == "m2p")
                                {
                                    scGroup.DynamicCapacityObject = new Dynamic2pObj(scInfo.ScName);
                                }
                                else if (modelInfo.ModelKey == "mugf")
                                {
                                    scGroup.DynamicCapacityObject = new DynamicVapObj(scInfo.ScName);
                                }
                               
                            }
                            else
                            {
                                CapacityScenario capSc;
                                // Non-sizing model keys get the NonSizingCapacityScenario
                                // subclass; both kinds go into the same lists.
                                if (Constants.IsNonSizingModel(modelInfo.ModelKey))
                                {
                                    capSc = new NonSizingCapacityScenario(scInfo.ScName, modelInfo.ModelKey, true);
                                }
                                else
                                {
                                    capSc = new CapacityScenario(scInfo.ScName, modelInfo.ModelKey, true);
                                }
                                capSc.ModelProperty = modelInfo.ModelProperty;
                                // Support capacity models go to CapSupportList whatever their
                                // piping; the rest are split by whether their piping is marked
                                // spare.
                                if (modelInfo.ModelProperty.HasFlag(ModelPropertyEnum.Support))
                                {                                    
                                    scGroup.CapSupportList.Add(capSc);
                                }                              
                                else 
                                {
                                    if (capSc.Piping.IsSpare)                                
                                        scGroup.SpareCapList.Add(capSc);                                    
                                    else
                                        scGroup.CapList.Add(capSc);
                                }
                            }
                        }
                        else if (modelInfo.ModelProperty.HasFlag(ModelPropertyEnum.Stability))
                        {
                            CapacityScenario capSc;
                            if (Constants.IsNonSizingModel(modelInfo.ModelKey))
                            {
                                capSc = new NonSizingCapacityScenario(scInfo.ScName, modelInfo.ModelKey, true);
                            }
                            else
                            {
                                capSc = new CapacityScenario(scInfo.ScName, modelInfo.ModelKey, true);
                            }
                            capSc.ModelProperty = modelInfo.ModelProperty;

                            // Both Support and Stability are set here. The scenario joins
                            // StabilitySupportList once per name, and also joins StabilityList
                            // only when the same scenario has no plain Stability model. For
                            // example, pipeg flagged Stability|Support alone puts the scenario in
                            // both lists. Adding pipel flagged only Stability keeps pipeg out of
                            // StabilityList, and pipel's object goes there instead.
                            if (modelInfo.ModelProperty.HasFlag((ModelPropertyEnum.Support | ModelPropertyEnum.Stability)))
                            {
                                //PRV scenario may be in both stability list(at least one), and stability support list
                                if (!scGroup.StabilitySupportContains(capSc.Name))
                                {
                                    scGroup.StabilitySupportList.Add(capSc);
                                }
                                if (!scInfo.HasStabilityModel)
                                {
                                    if (!scGroup.StabilityContains(capSc.Name))
                                    {
                                        scGroup.StabilityList.Add(capSc);
                                    }
                                }
                            }
                            else if (!scGroup.StabilityContains(capSc.Name))
                            {
                                // A plain Stability model joins StabilityList unless an entry with
                                // the same name is already there.
                                scGroup.StabilityList.Add(capSc);
                            }
                        }
                        else
                        {
                            // Every model that is neither Capacity nor Stability becomes an
                            // ScModel on a Scenario for this name. The Scenario is reused when
                            // TryGetScenario finds one in the group.
                            Scenario sc;
                            if (!scGroup.TryGetScenario(scInfo.ScName, out sc))
                            {
                                sc = new Scenario(scInfo.ScName);
                            }

                            ScModel scModel = new ScModel(scInfo.ScName, modelInfo.ModelKey);
                            scModel.ModelProperty = modelInfo.ModelProperty;
                            scModel.Scenario = sc;
                            sc.ModelList.Add(scModel);
                            // Required with Support goes to ReqSupportList once. Required alone
                            // becomes the group's RequiredSc, and a second one throws with both
                            // scenario and method names.
                            if (modelInfo.ModelProperty.HasFlag(ModelPropertyEnum.Required))
                            {
                                if (modelInfo.ModelProperty.HasFlag(ModelPropertyEnum.Support))
                                {
                                    if (!scGroup.ReqSupportList.Contains(sc))
                                    {
                                        scGroup.ReqSupportList.Add(sc);
                                    }
                                }
                                else
                                {
                                    if (scGroup.RequiredSc != null)
                                    {
                                        throw new ApplicationException($"Two models have 'required' model attribute in one scenario group. They are:{Environment.NewLine}" +
                                            $"{scGroup.RequiredSc.Name}({Constants.GetMethodName(scGroup.RequiredSc.Name, scGroup.RequiredSc.ModelList[0].ModelKey)}){Environment.NewLine}" +
                                            $"{sc.Name}({Constants.GetMethodName(sc.Name, modelInfo.ModelKey)})");
                                    }
                                    scGroup.RequiredSc = sc;
                                }
                            }
                            else
                            {
                                // Scenarios whose model is not Required are gathered as
                                // candidates; the pass after the loop keeps only those whose
                                // models are all Consequence.
                                if (!scGroup.OtherScenarioList.Contains(sc))
                                {
                                    scGroup.OtherScenarioList.Add(sc);
                                }
                            }
                        }
                    }
                }

                //remove non-consequence scenario from OtherScenarioList
                foreach (Scenario sc in scGroup.OtherScenarioList)
                {
                    // A scenario is dropped when any of its models lacks the Consequence flag,
                    // including a Required model on the same Scenario object. It may be listed
                    // more than once, which the Contains check below tolerates.
                    foreach (var model in sc.ModelList)
                    {
                        if (!model.ModelProperty.HasFlag(ModelPropertyEnum.Consequence))
                        {
                            removeScList.Add(sc);
                        }
                    }
                }

                foreach (Scenario sc in removeScList)
                {
                    if (scGroup.OtherScenarioList.Contains(sc))
                    {
                        scGroup.OtherScenarioList.Remove(sc);
                    }
                }

                // StabilityList is sorted with the default comparer once the group is complete.
                scGroup.StabilityList.Sort();
            }
            return scenarioGroupDict;
        }

        /// <summary>
        /// Splits vessels into linked sets. Each pass starts a new ScSystem from the first
        /// remaining vessel and pulls in every vessel reachable through the protected equipment of
        /// relief devices. The loop relies on AddLinkedVessels removing that first vessel from the
        /// list.
        /// </summary>
        private static List<ScSystem> MakeSystem(List<Vessel> vesselList)
        {
            List<ScSystem> systemList = new List<ScSystem>();
            while (vesselList.Count > 0)
            {
                var v1 = vesselList[0];
                var system = new ScSystem();
                AddLinkedVessels(vesselList, v1, system); //this moves all linked Vessels from vesselList to system
                systemList.Add(system);
            }
            return systemList;
        }

        /// <summary>
        /// Depth-first walk in which the Contains check stops revisits, so mutual protection
        /// between vessels does not recurse forever. Each visited vessel moves from vesselList to
        /// the system, and its PID links are added once. If V1's device protects V1 and V2, and
        /// V2's device protects V3, all three land in one system.
        /// </summary>
        private static void AddLinkedVessels(List<Vessel> vesselList, Vessel vessel, ScSystem system)
        {
            if (system.VesselList.Contains(vessel))
            {
                return;
            }

            vesselList.Remove(vessel);
            system.VesselList.Add(vessel);
            foreach (Piping piping in vessel.PidLinks)
            {
                if (!system.PipingList.Contains(piping))
                {
                    system.PipingList.Add(piping);
                }
            }

            foreach (IReliefDevice rd in vessel.AllDeviceList)
            {
                foreach (Vessel sourceV in rd.ProtectedEquip)
                {
                    if (sourceV != vessel)
                    {
                        AddLinkedVessels(vesselList, sourceV, system);
                    }
                }
            }
        }

        #region private
        /// <summary>
        /// Logs models dropped by ProcessModelEntry.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Project));

        /// <summary>
        /// Records one flag for one model; entryKey is the matched .i.obj.N suffix and modelProp
        /// the flag it stands for. The model is dropped with an info log when the database has no
        /// o.TimeStamp output for it. Otherwise its group, scenario and model records are found or
        /// created in scInfoDict, and the flag is ORed in, so repeated entries for one model
        /// combine.
        /// </summary>
        private void ProcessModelEntry(DBManager db, string entryName, string entryKey, Dictionary<string, List<ScInfo>> scInfoDict, ModelPropertyEnum modelProp)
        {

            // Throws ApplicationException when the entry is not of the form Name.scenario.Model
            // followed by the suffix.
            var nameModelKey = GetNameModelKey(entryName, entryKey);

            //make sure the scenario is not orphaned(not simplexed).
            string strKey = $"{nameModelKey.Name}.scenario.{nameModelKey.Model}.o.TimeStamp";
            if (!db.TryGetVarEntryVal(strKey, out double val))
            {
                log.InfoFormat("Model {0} of {1} has no output and has been removed!", nameModelKey.Model, nameModelKey.Name);
                return;
            }

            List<ScInfo> scGroup;
            if (!scInfoDict.TryGetValue(nameModelKey.GroupKey, out scGroup))
            {
                scGroup = new List<ScInfo>();
                scInfoDict.Add(nameModelKey.GroupKey, scGroup);
            }

            // Scenario records are kept unique by name within a group key.
            ScInfo scInfo = scGroup.Find(sc4 => sc4.ScName == nameModelKey.Name);
            if (scInfo == null)
            {
                scInfo = new ScInfo(nameModelKey.Name);
                scGroup.Add(scInfo);
            }

            // Model records are unique per key within a scenario; a new one starts at None before
            // the flag is added.
            ModelInfo modelInfo = scInfo.ModelList.Find(m => m.ModelKey == nameModelKey.Model);
            if (modelInfo == null)
            {
                modelInfo = new ModelInfo(nameModelKey.Model);
                scInfo.ModelList.Add(modelInfo);
            }
            modelInfo.ModelProperty |= modelProp;
        }

        /// <summary>
        /// Splits the prefix left after removing key at its last two dots. For
        /// S1.scenario.pipeg.i.obj.1 with key .i.obj.1, the prefix S1.scenario.pipeg gives Model
        /// pipeg. Then S1.scenario gives Name S1, because the middle segment is scenario, and
        /// GroupKey is Constants.GetScenarioKey(S1). Because only the last two dots are used, names
        /// may contain dots.
        /// </summary>
        private NameModelKey GetNameModelKey(string entryName, string key)
        {
            NameModelKey nmk = new NameModelKey();
            string entry = entryName.Substring(0, entryName.Length - key.Length);
            var lastIndexOf = entry.LastIndexOf('.');
            // No dot, or a dot at the very start, leaves no name before the model, so the entry is
            // rejected.
            if (lastIndexOf > 0)
            {
                nmk.Model = entry.Substring(lastIndexOf + 1);
                entry = entry.Substring(0, lastIndexOf);
                lastIndexOf = entry.LastIndexOf('.');
                var subStr = entry.Substring(lastIndexOf + 1);
                if (subStr == "scenario")
                {
                    nmk.Name = entry.Substring(0, lastIndexOf);
                    nmk.GroupKey = Constants.GetScenarioKey(nmk.Name);
                    return nmk;
                }
            }
            throw new ApplicationException($"Cannot find the model or key for the entry <{entryName}>!");
        }

        #endregion//private

        #region IProject implement
        /// <summary>
        /// Finds the list by reflection on a public property named after the type plus List, so
        /// Get&lt;PRV&gt; reads PRVList and Get&lt;Vessel&gt; reads VesselList; T needs such a
        /// property. A property of another type, or a list not yet built by Init, makes the cast
        /// yield null and the method return null. Otherwise the first item whose Name equals name
        /// is returned, or null if none matches.
        /// </summary>
        public T Get<T>(string name) where T : ReadonlyObject
        {
            string propertyName = typeof(T).Name + "List";
            List<T> itemList = this.GetType().GetProperty(propertyName).GetValue(this, null) as List<T>;
            if (itemList == null)
            {
                return null;
            }

            foreach (var v in itemList)
            {
                if (v.Name == name)
                {
                    return v;
                }
            }
            return null;
        }

        public List<ScenarioSimple> ScenarioSimpleList { get; private set; }

        /// <summary>
        /// Result of GetNameModelKey; ToString joins the three parts with a bar for display.
        /// </summary>
        private class NameModelKey
        {
            public string Name { get; set; }
            public string Model { get; set; }

            public string GroupKey { get; set; }
            public override string ToString()
            {
                return $"{Name}|{Model}|{GroupKey}";
            }
        }

        /// <summary>
        /// One scenario inside a group while flags are gathered; ModelList holds one ModelInfo per
        /// model key, kept unique by ProcessModelEntry.
        /// </summary>
        private class ScInfo
        {
            internal ScInfo(string scName)
            {
                this.ScName = scName;
                this.ModelList = new List<ModelInfo>();
            }

            public string ScName { get; private set; }

            public List<ModelInfo> ModelList { get; private set; }

            /// <summary>
            /// True when some model has Stability without Support. MakeScGroupDict uses it to keep
            /// a Stability|Support model out of StabilityList when a plain stability model exists.
            /// </summary>
            public bool HasStabilityModel
            {
                get
                {
                    foreach (var modelInfo in ModelList)
                    {
                        if (modelInfo.ModelProperty.HasFlag(ModelPropertyEnum.Stability) && !modelInfo.ModelProperty.HasFlag(ModelPropertyEnum.Support))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Flags start at None and gain one bit for each matching i.obj.N entry.
        /// </summary>
        private class ModelInfo
        {
            internal ModelInfo(string modelKey)
            {
                this.ModelKey = modelKey;
                this.ModelProperty = ModelPropertyEnum.None;
            }
            public string ModelKey { get; private set; }

            public ModelPropertyEnum ModelProperty { get; set; }
        }

        #endregion

        #region Public Property

        /// <summary>
        /// Built lazily on first read from ScenarioList, so it must not be read before Init. Each
        /// scenario's i.Site entry supplies a site name through its Desc. DEFAULT and repeated
        /// names are dropped, and the rest are sorted and resolved through ObjectCache. Scenarios
        /// with no such entry add nothing.
        /// </summary>
        public List<Site> SiteList
        {
            get
            {
                if (siteList == null)
                {
                    siteList = new List<Site>();

                    List<string> siteNameList = new List<string>();
                    foreach (Scenario scenario in ScenarioList)
                    {
                        string siteName;
                        string strKey = $"{scenario.Name}.scenario.i.Site";
                        if (SuperHelper.Db.TryGetVarEntryDesc(strKey, out siteName))
                        {
                            if (siteName != "DEFAULT")
                            {
                                if (!siteNameList.Contains(siteName))
                                {
                                    siteNameList.Add(siteName);
                                }
                            }
                        }
                    }

                    //Sort siteNameList
                    siteNameList.Sort();

                    //Create Site objects.
                    foreach (string siteName in siteNameList)
                    {
                        var site = ObjectCache.Get<Site>(siteName);
                        siteList.Add(site);
                    }
                }
                return siteList;
            }
        }

    }
    #endregion

}

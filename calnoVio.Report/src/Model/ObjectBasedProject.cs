/*
 * Builds the lists of scenarios, piping, vessels and relief devices that a report reads, starting
 * from a caller's object list whose element type depends on the report method. Init must run
 * first: it fills ScenarioList and the other lists, which PrvHasDynamicData and SiteList then
 * walk. Most per-object data comes from keyed lookups on SuperHelper.Db, with keys built as
 * "{scenario}.scenario.{model}..." strings. Revision and ScenarioObjectBasedPart resolve their
 * data lazily or in their constructor from the same store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.ScObj;
using calnoVio.ReportCommon;
using calnoVio.Report.Common;

namespace calnoVio.Report.Model
{
    /// <summary>
    /// A project whose contents come from an explicit list of objects rather than from the whole
    /// store. Every list property stays null until Init is called.
    /// </summary>
    public class ObjectBasedProject : IProject
    {

        /// <summary>
        /// Holds scenario name strings for ScenarioBased, vessel name strings for EquipmentBased,
        /// and Tuple&lt;string, List&lt;string&gt;&gt; pairs of scenario name and model keys for
        /// ModelBased. Init casts elements to the type for the chosen method.
        /// </summary>
        private List<object> objList;
        /// <summary>
        /// Chooses which branch of Init interprets objList. An unlisted value makes Init throw.
        /// </summary>
        private ReportMethodEnum reportMethod;




        /// <summary>
        /// Only stores the arguments; nothing is read from the store until Init runs.
        /// </summary>
        public ObjectBasedProject(List<object> objList, ReportMethodEnum reportMethod)
        {

            this.objList = objList;
            this.reportMethod = reportMethod;

        }

        public List<PRV> PRVList { get; private set; }

        public List<RD> RDList { get; private set; }

        public List<CVL> CVLList { get; set; }


        public List<Pump> PumpList { get; private set; }

        public List<Compressor> CompressorList { get; private set; }

        public List<Orifice> OrificeList { get; set; }

        public List<Piping> PipingList { get; private set; }

        public List<Vessel> VesselList { get; private set; }

        public Dictionary<string, List<string>> ScenarioModelDict { get; private set; }

        public List<ScSystem> SystemList
        {
            get { throw new NotImplementedException(); }
        }


        /// <summary>
        /// Returns true as soon as any scenario whose piping PRV has this name has a pipe model
        /// with its stability flag set. Otherwise, including when no scenario matches, it returns
        /// false. For scenario "S1" and model "pipeg", the flag is read from
        /// "S1.scenario.pipeg.i.iStab", and a missing entry counts as false.
        /// </summary>
        public bool PrvHasDynamicData(string prvName)
        {
            // If more than one vessel is connected to that PRV. 
            // Then all vessel dynamic results needs to check for stability.;

            foreach (var sc in ScenarioList)
            {
                // Each null check guards the next member access, since a scenario may have no
                // piping and piping may have no PRV.
                if (sc.Piping != null && sc.Piping.PRV != null && sc.Piping.PRV.Name == prvName)
                {
                    foreach (var m in sc.ModelList)
                    {
                        // Only the three pipe model keys carry the stability input; other models
                        // in the scenario are skipped.
                        if (m.ModelKey == "pipeg" ||
                            m.ModelKey == "pipel" ||
                            m.ModelKey == "pipe2p")
                        {
                            if (
                                SuperHelper.Db.GetBool(string.Format("{0}.scenario.{1}.i.iStab", sc.Name, m.ModelKey),
                                    false))
                                return true;
                        }
                    }
                }

            }

            return false;
        }

        /// <summary>
        /// Set by Init; iterating it before Init runs throws because it is still null.
        /// </summary>
        public List<Scenario> ScenarioList { get; set; }

        public List<ScenarioSimple> ScenarioSimpleList { get; set; }


        private List<Site> siteList;

        /// <summary>
        /// Lazily builds the sorted, distinct sites named by the scenarios' site inputs. It is
        /// cached on first read and Init does not clear it, so it reflects ScenarioList at that
        /// moment.
        /// </summary>
        public List<Site> SiteList
        {
            get
            {

                // Needs ScenarioList already filled by Init; the first call caches the result for
                // all later calls.
                if (siteList == null)
                {
                    siteList = new List<Site>();
                    List<string> siteNameList = new List<string>();
                    foreach (var s in ScenarioList)
                    {
                        var scSite = string.Format("{0}.scenario.i.Site", s.Name);
                        string siteDesc;
                        if (SuperHelper.Db.TryGetVarEntryDesc(scSite, out siteDesc))
                        {
                            // Scenarios whose site entry is missing or reads "DEFAULT" add no
                            // site. For descriptions "B", "A", "B" and "DEFAULT", the names kept
                            // are "A" and "B".
                            if (siteDesc != "DEFAULT")
                            {
                                if (!siteNameList.Contains(siteDesc))
                                {
                                    siteNameList.Add(siteDesc);
                                }

                            }
                        }
                    }
                    // Sorting gives a stable alphabetical order of sites regardless of scenario
                    // order.
                    siteNameList.Sort();

                    foreach (var siteName in siteNameList)
                    {
                        // Sites are resolved by name through the shared object cache rather than
                        // being constructed here.
                        Site site = ObjectCache.Get<Site>(siteName);

                        siteList.Add(site);
                    }

                }
                return siteList;
            }
        }

        public List<string> OrphanScList
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Creates every list fresh, then fills scenarios, piping and vessels according to the
        /// report method. Finally it derives PRVs, inlet rupture disks and orifices from the
        /// collected piping. Calling it again rebuilds all these lists.
        /// </summary>
        public void Init()
        {


            PRVList = new List<PRV>();

            RDList = new List<RD>();

            CVLList = new List<CVL>();

            PumpList = new List<Pump>();

            CompressorList = new List<Compressor>();

            OrificeList = new List<Orifice>();

            PipingList = new List<Piping>();

            VesselList = new List<Vessel>();

            ScenarioList = new List<Scenario>();

            ScenarioSimpleList = new List<ScenarioSimple>();

            // Each branch fills ScenarioSimpleList and ScenarioList, then PipingList and
            // VesselList. Each Contains check keeps an item once, by the item type's equality.
            switch (reportMethod)
            {
                case ReportMethodEnum.ScenarioBased:

                    // Every requested scenario gets a ScenarioSimple entry, but only names without
                    // "Default" and not starting with "_" also get a full Scenario.
                    foreach (string scName in objList)
                    {
                        var sc = new ScenarioSimple(scName, true);


                        ScenarioSimpleList.Add(sc);


                        if (!sc.Name.Contains("Default") && !sc.Name.StartsWith("_"))
                        {
                            ScenarioList.Add(new Scenario(scName));
                        }


                    }

                    foreach (Scenario s in ScenarioList)
                    {
                        if (!s.Name.Contains("Default") || !s.Name.StartsWith("_"))
                            foreach (Piping piping in s.AllPiping)
                            {
                                if (!PipingList.Contains(piping))
                                {
                                    PipingList.Add(piping);
                                }
                            }
                        // Scenarios without a vessel contribute nothing to VesselList.
                        var vessel = s.Vessel;
                        if (vessel != null)
                        {
                            if (!VesselList.Contains(vessel))
                            {
                                VesselList.Add(vessel);
                            }
                        }
                    }
                    break;
                case ReportMethodEnum.EquipmentBased:

                    // Here the scenarios are not given directly: all scenario names in the store
                    // are scanned in sorted order, and those whose vessel is among the requested
                    // vessel names are kept.
                    var scNameList = SuperHelper.Db.GetObjList(".SC");
                    scNameList.Sort();

                    foreach (var scName in scNameList)
                    {
                        // Default and underscore-prefixed scenarios are dropped before any
                        // ScenarioSimple is built for them.
                        if (!scName.Contains("Default") && !scName.StartsWith("_"))
                        {
                            var sc = new ScenarioSimple(scName, true);

                            if (objList.Contains(sc.VesselName))
                            {
                                ScenarioSimpleList.Add(sc);


                                // Scenarios flagged as not applicable still appear in
                                // ScenarioSimpleList but get no full Scenario. As a result, their
                                // piping is not collected.
                                if (!sc.IsNotApp)
                                {
                                    ScenarioList.Add(new Scenario(scName));
                                }



                            }

                        }
                    }


                    foreach (var s in ScenarioList)
                    {

                        if (!s.Name.Contains("Default") || !s.Name.StartsWith("_"))
                        {
                            foreach (var p in s.AllPiping)
                            {

                                if (!PipingList.Contains(p))
                                {
                                    PipingList.Add(p);
                                }
                            }
                        }
                    }

                    // The vessel list comes straight from the requested names, one new Vessel per
                    // name, with no duplicate check.
                    foreach (var vesselName in objList)
                    {
                        Vessel vessel = new Vessel(vesselName as string);
                        //add to list
                        VesselList.Add(vessel);
                    }

                    break;

                case ReportMethodEnum.ModelBased:
                    //foreach object get scenario


                    foreach (Tuple<string, List<string>> item in objList)
                    {
                        // Each tuple's first item is the scenario name and its second is the model
                        // keys to load. No name filtering is applied in this branch.
                        string scName = item.Item1;

                        var sc = new ScenarioSimple(scName, true);


                        ScenarioSimpleList.Add(sc);
                        // The model key list is passed on, so the scenario builds only those
                        // models.
                        ScenarioList.Add(new Scenario(scName, item.Item2));
                    }



                    foreach (Scenario s in ScenarioList)
                    {
                        foreach (var p in s.AllPiping)
                        {

                            if (!PipingList.Contains(p))
                            {
                                PipingList.Add(p);
                            }
                        }
                        var vessel = s.Vessel;
                        if (vessel != null)
                            if (!VesselList.Contains(vessel))
                                VesselList.Add(vessel);


                    }

                    break;
                default:

                    // Any report method without a branch above is rejected here rather than
                    // leaving the lists empty.
                    throw new System.ApplicationException("From ObjectBasedProject: Unknown report method!");

            }


            // Runs after the branch for all methods. It gathers each distinct PRV, inlet rupture
            // disk and orifice referenced by the collected piping and skips null references.
            foreach (var piping in PipingList)
            {

                if (piping.PRV != null && !PRVList.Contains(piping.PRV))
                {
                    PRVList.Add(piping.PRV);
                }

                if (piping.InletRD != null && !RDList.Contains(piping.InletRD))
                {
                    RDList.Add(piping.InletRD);
                }
                if (piping.Orifice != null && !OrificeList.Contains(piping.Orifice))
                {
                    OrificeList.Add(piping.Orifice);
                }
                



            }


        }

        public List<SuperChemsProject> SuperChemsProjectList
        {
            get { throw new NotImplementedException(); }
        }
    }

    /// <summary>
    /// Names one revision and lazily loads its calculation, field and final revision data from keys
    /// derived from Key. Each is built on first read and reused afterwards.
    /// </summary>
    public class Revision
    {
        private RevisionInfo calculationRevision;

        private RevisionInfo fieldRevision;

        private RevisionFinal finalRevision;

        public Revision(string name, string key)

        {

            this.Name = name;
            this.Key = key;



        }

        public string Name { get; private set; }

        public string Key { get; private set; }


        public RevisionInfo CalculationRevision
        {
            get
            {

                if (calculationRevision == null)
                {

                    // For Key "R1" the calculation revision is read under "R1.i.spec".
                    var iKey = string.Format("{0}.i.spec", Key);

                    calculationRevision = new RevisionInfo(this.Name, iKey, true);

                }

                return calculationRevision;

            }
        }

        public RevisionInfo FieldRevision
        {
            get
            {

                if (fieldRevision == null)
                {

                    // The field revision uses the same key with ".f" appended, for example
                    // "R1.i.spec.f".
                    var iKey = string.Format("{0}.i.spec.f", Key);

                    fieldRevision = new RevisionInfo(this.Name, iKey, true);

                }

                return fieldRevision;

            }


        }

        public RevisionFinal FinalRevision
        {
            get
            {

                if (finalRevision == null)
                {

                    // The final revision uses ".ff", for example "R1.i.spec.ff", and is a
                    // RevisionFinal rather than a RevisionInfo.
                    var iKey = string.Format("{0}.i.spec.ff", Key);

                    finalRevision = new RevisionFinal(this.Name, iKey, true);

                }

                return finalRevision;

            }

        }


    }

    /// <summary>
    /// Loads, at construction, the models that have produced output for one scenario, plus its user
    /// stream name. The pipe models are kept apart as capacity scenarios.
    /// </summary>
    public class ScenarioObjectBasedPart
    {

        private Scenario sc;





        public ScenarioObjectBasedPart(Scenario sc)
        {

            this.sc = sc;

            this.ModelList = new List<ScModel>();

            this.CapModelList = new List<CapacityScenario>();



            // Candidate models are all keys of the model name dictionary, visited in that
            // dictionary's order.
            var modelKeyList = Constants.Model_Name_Dict.Keys;



            foreach (var modelKey in modelKeyList)
            {

                var timeStampKey = string.Format("{0}.scenario.{1}.o.TimeStamp", sc.Name, modelKey);

                // A model counts as run only if its output timestamp entry exists, for example
                // "S1.scenario.pipel.o.TimeStamp"; models without it are skipped.
                if (SuperHelper.Db.HasVarEntry(timeStampKey))
                {

                    // The three pipe keys go to CapModelList as CapacityScenario; every other run
                    // model goes to ModelList.
                    if (Capacity_Model_Keys.Contains(modelKey))
                    {

                        this.CapModelList.Add(new CapacityScenario(sc.Name, modelKey, true));
                    }
                    else
                    {
                        this.ModelList.Add(new ScModel(sc.Name, modelKey, sc));
                    }


                }

            }

            var userFlowKey = string.Format("{0}.scenario.i.Userflow", sc.Name);

            var userFlowDesc = SuperHelper.Db.GetDesc(userFlowKey, "");

            // UserStreamName stays null when the description is null, "DEFAULT" or "NO FLOW".
            if (userFlowDesc != null && userFlowDesc != "DEFAULT" && userFlowDesc != "NO FLOW")
            {

                UserStreamName = userFlowDesc;
            }


        }


        /// <summary>
        /// Same as the other constructor but limited to the given model keys. The order still
        /// follows the model name dictionary, not modelKeyList.
        /// </summary>
        public ScenarioObjectBasedPart(Scenario sc, List<string> modelKeyList)
        {

            this.sc = sc;

            this.ModelList = new List<ScModel>();

            this.CapModelList = new List<CapacityScenario>();





            foreach (var modelKey in Constants.Model_Name_Dict.Keys)
            {
                if (!modelKeyList.Contains(modelKey))
                    continue;

                var timeStampKey = string.Format("{0}.scenario.{1}.o.TimeStamp", sc.Name, modelKey);

                if (SuperHelper.Db.HasVarEntry(timeStampKey))
                {

                    if (Capacity_Model_Keys.Contains(modelKey))
                    {

                        this.CapModelList.Add(new CapacityScenario(sc.Name, modelKey, true));
                    }
                    else
                    {
                        this.ModelList.Add(new ScModel(sc.Name, modelKey, sc));
                    }


                }

            }

            var userFlowKey = string.Format("{0}.scenario.i.Userflow", sc.Name);

            var userFlowDesc = SuperHelper.Db.GetDesc(userFlowKey, "");

            if (userFlowDesc != null && userFlowDesc != "DEFAULT" && userFlowDesc != "NO FLOW")
            {

                UserStreamName = userFlowDesc;
            }


        }


        public string UserStreamName { get; private set; }

        public List<ScModel> ModelList { get; private set; }

        public List<CapacityScenario> CapModelList { get; private set; }




        /// <summary>
        /// Model keys treated as capacity models, which both constructors route to CapModelList.
        /// </summary>
        private static readonly string[] Capacity_Model_Keys = new string[]

        {   "pipeg",
            "pipel",
            "pipe2p", };

    }




}

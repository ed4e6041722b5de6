/*
 * Holds the current project in static state and derives report lists from it on demand. Assigning
 * Project discards every cached list and clears ObjectCache before initializing the new project,
 * so each lazy property rebuilds from the new project on its next read. Vessel-based lists merge
 * entries across all vessels. The outbound lists collect object names that scenarios refer to in
 * the database and fetch them through ObjectCache. Get finds a named object in the project's
 * matching list and otherwise creates it from the database and adds it to that list. The list
 * getters, Get and GetSupervisorName read the project field when they build, so Project must be
 * assigned first.
 */
using calnoVio.DBObj;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static calnoVio.ScObj.Attributes.ScAttribute;

namespace calnoVio.Report.Model
{
    public static class ProjectHelper
    {
        static IProject project = null;
        public static IProject Project
        {
            get { return project; }
            // Caches are cleared before the new value is stored and initialized, so no list built
            // from the previous project survives the switch.
            set
            {
                openLineList = null;
                vesselWithMaxComments = null;
                primaryDeviceList = null;
                vesselWithMaxComments = null;
                spillSurfaceList = null;
                reactionList = null;
                toxicCriteriaList = null;
                thermalCriteriaList = null;
                noiseCriteriaList = null;
                overpressureCriteriaList = null;
                superChemsProjectList = null;

                ObjectCache.Clear();

                project =  value;
                // Init is called only for a non-null project; assigning null just clears the
                // caches.
                if (project != null)
                {
                    project.Init();
                }
            }
        }

        /// <summary>
        /// Holds the result of the last GetSupervisorName call; the method resets it at its start.
        /// </summary>
        public static string strSupervisor = string.Empty;
        /// <summary>
        /// Takes names from the PRV list when it has items, else from the RD list when it has
        /// items, else from the Orifice list. The first non-empty name is kept, and a later
        /// non-empty name that differs replaces it, with the warning shown at most once per call.
        /// E.g. names "A", "", "B", "A" end as "A" after two replacements and one message. An empty
        /// source list gives an empty string.
        /// </summary>
        public static string GetSupervisorName()
        {
            strSupervisor = string.Empty;
            bool bShowMessage = false;
            
            if (project.PRVList.Count > 0)
            {
                foreach (PRV obj in project.PRVList)
                {
                    if (string.IsNullOrEmpty(strSupervisor))
                    {
                        strSupervisor = obj.SupervisorString;
                    }
                    else if (!string.IsNullOrEmpty(obj.SupervisorString))
                    {
                        if (strSupervisor.CompareTo(obj.SupervisorString) != 0)
                        {
                            strSupervisor = obj.SupervisorString;
                            if (!bShowMessage)
                            {
                                Messenger.Show($"Inconsistent reviewer’s names entered for the Spec Sheet Approval. The last name entered is included in the report.", true, true);
                                bShowMessage = true;
                            }
                        }

                    }
                }
            }
            else if (project.RDList.Count > 0)
            {
                foreach (RD obj in project.RDList)
                {
                    if (string.IsNullOrEmpty(strSupervisor))
                    {
                        strSupervisor = obj.SupervisorString;
                    }
                    else if (!string.IsNullOrEmpty(obj.SupervisorString))
                    {
                        if (strSupervisor.CompareTo(obj.SupervisorString) != 0)
                        {
                            strSupervisor = obj.SupervisorString;
                            if (!bShowMessage)
                            {
                                Messenger.Show($"Inconsistent reviewer’s names entered for the Spec Sheet Approval. The last name entered is included in the report.", true, true);
                                bShowMessage = true;
                            }
                        }

                    }
                }
            }else
            {
                foreach (Orifice obj in project.OrificeList)
                {
                    if (string.IsNullOrEmpty(strSupervisor))
                    {
                        strSupervisor = obj.SupervisorString;
                    }
                    else if (!string.IsNullOrEmpty(obj.SupervisorString))
                    {
                        if (strSupervisor.CompareTo(obj.SupervisorString) != 0)
                        {
                            strSupervisor = obj.SupervisorString;
                            if (!bShowMessage)
                            {
                                Messenger.Show($"Inconsistent reviewer’s names entered for the Spec Sheet Approval. The last name entered is included in the report.", true, true);
                                bShowMessage = true;
                            }
                        }

                    }
                }
            }
            

            return strSupervisor;
        }

        private static List<Piping> openLineList = null;
        /// <summary>
        /// Built once per project from the open lines of every vessel. Each line is added once even
        /// when several vessels share it, then the list is sorted by Piping's own ordering.
        /// </summary>
        public static List<Piping> OpenLineList
        {
            get
            {
                if (openLineList == null)
                {
                    openLineList = new List<Piping>();
                    foreach (Vessel vessel in project.VesselList)
                    {
                        foreach (var openLine in vessel.OpenLines)
                        {
                            // Contains uses Piping's equality, so that equality decides what
                            // counts as a duplicate.
                            if (openLineList.Contains(openLine) == false)
                                openLineList.Add(openLine);
                        }
                    }
                    openLineList.Sort();
                }
                return openLineList;
            }
        }

        private static List<IReliefDevice> primaryDeviceList = null;
        /// <summary>
        /// Same merge as OpenLineList, over each vessel's primary relief devices.
        /// </summary>
        public static List<IReliefDevice> PrimaryDeviceList
        {
            get
            {
                if (primaryDeviceList == null)
                {
                    primaryDeviceList = new List<IReliefDevice>();
                    foreach (Vessel vessel in project.VesselList)
                    {
                        foreach (var device in vessel.PrimaryDeviceList)
                        {
                            if (primaryDeviceList.Contains(device) == false)
                                primaryDeviceList.Add(device);
                        }
                    }
                    primaryDeviceList.Sort();
                }
                return primaryDeviceList;
            }
        }

        private static Vessel vesselWithMaxComments = null;
        /// <summary>
        /// Picks the first vessel with the highest comment count, since only a strictly greater
        /// count replaces the current pick. With no vessels it stays null and is searched again on
        /// the next read.
        /// </summary>
        public static Vessel VesselWithMaxComments
        {
            get
            {
                if (vesselWithMaxComments == null)
                {
                    int max = -1;
                    foreach (var vessel in project.VesselList)
                    {
                        var count = vessel.Comments.Count;
                        if (count > max)
                        {
                            max = count;
                            vesselWithMaxComments = vessel;
                        }
                    }
                }
                return vesselWithMaxComments;
            }
        }

        /// <summary>
        /// The max-comment vessel's comments come first, then those of every other vessel in list
        /// order. E.g. A with 1, B with 3 and C with 2 comments give B's 3, then A's 1, then C's 2.
        /// The empty-list check avoids reading comments from a null vessel.
        /// </summary>
        public static List<string> GetCommentForAll()
        {
            List<string> comments = new List<string>();
            if (project.VesselList.Count == 0)
                return comments;

            comments.AddRange(VesselWithMaxComments.Comments);

            foreach (var vessel in project.VesselList)
            {
                if (vessel != VesselWithMaxComments)
                {
                    comments.AddRange(vessel.Comments);
                }
            }

            return comments;
        }



        /// <summary>
        /// Looks up the project property named after the type plus "List", e.g. Vessel reads
        /// VesselList, and returns the item whose Name matches. If none matches, an object found in
        /// the database is appended to that list, so later calls return the same instance. A
        /// missing property, a list that is not exactly List&lt;T&gt;, or an exception during the
        /// lookup gives default(T).
        /// </summary>
        public static T Get<T>(string name) where T : ReadonlyObject
        {
            string listName = $"{typeof(T).Name}List";
            PropertyInfo projectProp = project.GetType().GetProperty(listName);
            try
            {
                List<T> list = projectProp.GetValue(project, null) as List<T>;
                if (list == null)
                {
                    return default(T);
                }
                foreach(var item in list)
                {
                    if (item.Name == name)
                        return item;
                }

                // not found in Project! 
                if (TryGetObject(name, out T obj))
                {
                    list.Add(obj);
                    return obj;
                }
                return default(T);
            }
            catch (Exception ex)
            {
                string s = ex.Message;
            }
            return default(T);
        }

        /// <summary>
        /// Maps each supported type to the suffix that TryGetObject appends to an object's name to
        /// form its database entry.
        /// </summary>
        static readonly Dictionary<Type, string> Big_Key_Dict = new Dictionary<Type, string>
        {
            {typeof(PRV), "PRV" },
            {typeof(RD), "RD" },
            {typeof(Piping), "PID"},
            { typeof(Scenario), "SC" },
            { typeof(Vessel), "V" },
            { typeof(Mixture), "CHM" },
            { typeof(SpillSurface), "SRF" },
            { typeof(Site), "SIT" },
            { typeof(NoiseCriteria), "SND" },
            { typeof(OverpressureCriteria), "OP" },
            { typeof(ThermalCriteria), "THM" },
            { typeof(ToxicCriteria), "TOX" },
            { typeof(Reaction), "RXN" },
            { typeof(SuperChemsProject), "SCD" },
            { typeof(CVL), "CVL"},
            { typeof(Orifice), "ORF"},
            { typeof(Pump), "Pump"},
            { typeof(Compressor), "Compressor"}
        };

        /// <summary>
        /// Forms the entry "{name}.{suffix}", e.g. "V1.V" for a Vessel named V1, and treats the
        /// object as existing only when that entry's description equals the name. It then calls the
        /// type's public constructor that takes a single string. A type absent from Big_Key_Dict
        /// throws KeyNotFoundException, which Get's catch turns into default(T).
        /// </summary>
        static bool TryGetObject<T>(string name, out T obj)  where T : ReadonlyObject
        {
            Type type = typeof(T);
            obj = default(T);
            DBManager db = SuperHelper.Db;
           string entry = $"{name}.{Big_Key_Dict[type]}";

            if (db.TryGetVarEntryDesc(entry, out string value) && value == name)
            {
                obj = type.GetConstructor(new Type[] { typeof(string) }).Invoke(new object[] { name }) as T;
                return true;
            }
            return false;
        }


        #region Get Outbound List
        
        /// <summary>
        /// Outbound lists are built on first read and cleared whenever Project is assigned.
        /// </summary>
        private static List<SpillSurface> spillSurfaceList;
        public static List<SpillSurface> SpillSurfaceList
        {
            get
            {
                if (spillSurfaceList == null)
                {
                    spillSurfaceList = GetList<SpillSurface>("Surf");
                }
                return spillSurfaceList;
            }
        }

        private static List<Reaction> reactionList;
        public static List<Reaction> ReactionList
        {
            get
            {
                if (reactionList == null)
                {
                    reactionList = GetList<Reaction>("React");
                }
                return reactionList;
            }
        }

        private static List<ToxicCriteria> toxicCriteriaList;
        public static List<ToxicCriteria> ToxicCriteriaList
        {
            get
            {
                if (toxicCriteriaList == null)
                {
                    toxicCriteriaList = GetList<ToxicCriteria>("Toxic");
                }
                return toxicCriteriaList;
            }
        }

        private static List<ThermalCriteria> thermalCriteriaList;
        public static List<ThermalCriteria> ThermalCriteriaList
        {
            get
            {
                if (thermalCriteriaList == null)
                {
                    thermalCriteriaList = GetList<ThermalCriteria>("Thm");
                }
                return thermalCriteriaList;
            }
        }

        private static List<NoiseCriteria> noiseCriteriaList;
        public static List<NoiseCriteria> NoiseCriteriaList
        {
            get
            {
                if (noiseCriteriaList == null)
                {
                    noiseCriteriaList = GetList<NoiseCriteria>("Snd");
                }
                return noiseCriteriaList;
            }
        }

        private static List<OverpressureCriteria> overpressureCriteriaList;
        public static List<OverpressureCriteria> OverpressureCriteriaList
        {
            get
            {
                if (overpressureCriteriaList == null)
                {
                    overpressureCriteriaList = GetList<OverpressureCriteria>("OverP");
                }
                return overpressureCriteriaList;
            }
        }

        private static List<SuperChemsProject> superChemsProjectList;
        public static List<SuperChemsProject> SuperChemsProjectList
        {
            get
            {
                if (superChemsProjectList == null)
                {
                    superChemsProjectList = GetList<SuperChemsProject>("Data");
                }
                return superChemsProjectList;
            }
        }

        /// <summary>
        /// Reads the entry "{scenario}.scenario.i.{scEntryKey}" for each scenario, e.g.
        /// "S1.scenario.i.Surf", and collects each distinct name. It leaves out "DEFAULT" and, for
        /// Reaction, "NO REACTION". Names are sorted before lookup, so the list is in name order
        /// however the scenarios reference them.
        /// </summary>
        public static List<T> GetList<T>(string scEntryKey) where T : ReadonlyObject
        {
            List<T> list = new List<T>();
            List<string> nameList = new List<string>();

            foreach (var scenario in project.ScenarioList)
            {
                var var = $"{scenario.Name}.scenario.i.{scEntryKey}";
                if (SuperHelper.Db.TryGetVarEntryDesc(var, out string name) &&
                    name != "DEFAULT" &&
                    !nameList.Contains(name))
                {
                    if(typeof(T) == typeof(Reaction) && name == "NO REACTION")
                    {
                        continue;
                    }
                    nameList.Add(name);
                }
            }
            nameList.Sort();
            foreach (string name in nameList)
            {
                // ObjectCache supplies the object for each name. The cache is cleared together
                // with the lists when Project changes, so it holds no objects from an earlier
                // project.
                var t = ObjectCache.Get<T>(name);
                list.Add(t);
            }
            return list;
        }
        #endregion
    }
}

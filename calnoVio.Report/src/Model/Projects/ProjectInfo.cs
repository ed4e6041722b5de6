/*
 * Holds the tree of systems, groups and scenarios for a report project and keeps it as an XML
 * entry inside the project database. The tree has two halves, selected and unselected systems,
 * each starting with its own default system. The constructor builds both defaults and then calls
 * Load. Load rebuilds the tree from the stored XML or, when none exists, puts every applicable
 * scenario into the unselected default system. Save walks both halves, assigns ids, writes each
 * model's flags and the XML back, and then saves the file. Scenarios that are not applicable are
 * kept apart in NotApplicableScenarios.
 */
using calnoVio.DBObj;
using calnoVio.Report.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace calnoVio.Report.Model.Projects
{
    public class ProjectInfo : AbstractInfo, INode, IExpandable
    {
        public const string Default_System_Name = "[Default System]";
        public const string Default_Group_Name = "[Default Group]";

        /// <summary>
        /// Name of the database entry that holds the serialized tree. Version is written into it as
        /// the ver attribute, and Load does not read it back.
        /// </summary>
        private const string Xml_Entry = "ioreport.project.xml";
        private const int Version = 1;

        // Fields
        private ObjectManager manager;

        /// <summary>
        /// Both sets order systems through SystemInfo.CompareTo: the default system first, the rest
        /// by name. Two systems with the same name therefore count as one entry, and the second Add
        /// is ignored.
        /// </summary>
        public SortedSet<SystemInfo> SelectedSystems { get; private set; }
        public SortedSet<SystemInfo> UnselectedSystems { get; private set; }

        public SystemInfo DefaultSelectedSystem { get; private set; }
        public SystemInfo DefaultUnselectedSystem { get; private set; }

        // Properties
        public ObjectManager ObjManager { get { return manager; } }

        public string FileName { get { return manager.Db.FileName; } }
        /// <summary>
        /// Load puts scenarios here, instead of into any system, when their isNotApp entry is
        /// nonzero or missing.
        /// </summary>
        public SortedSet<ScenarioInfo> NotApplicableScenarios = new SortedSet<ScenarioInfo>();

        // Constructors
        public ProjectInfo(ObjectManager manager)
        {
            this.manager = manager;

            SelectedSystems = new SortedSet<SystemInfo>();
            UnselectedSystems = new SortedSet<SystemInfo>();
            
            // The two defaults share one name but live in different sets. Load maps stored default
            // systems back onto these instances instead of creating new ones.
            DefaultSelectedSystem = new SystemInfo(Default_System_Name, this);
            DefaultSelectedSystem.IsExpanded = true;
            SelectedSystems.Add(DefaultSelectedSystem);
            
            DefaultUnselectedSystem = new SystemInfo(Default_System_Name, this);
            DefaultUnselectedSystem.IsExpanded = true;
            UnselectedSystems.Add(DefaultUnselectedSystem);

            // Load must run after both defaults exist, because it adds scenarios to them.
            Load();
        }

        public SortedSet<string> GetSystemNames()
        {
            // Names from both halves are merged into one sorted, de-duplicated set, so the default
            // system name appears once.
            var names = new SortedSet<string>();

            foreach(var sys in SelectedSystems)
            {
                names.Add(sys.Name);
            }

            foreach(var sys in UnselectedSystems)
            {
                names.Add(sys.Name);
            }

            return names;
        }

        public SortedSet<string> GetGroupNames()
        {
            // Group names across every system in both halves, de-duplicated. Each system's default
            // group contributes the default group name.
            var names = new SortedSet<string>();

            foreach(var sys in SelectedSystems)
            {
                foreach(var grp in sys.Groups)
                {
                    names.Add(grp.Name);
                }
            }

            foreach (var sys in UnselectedSystems)
            {
                foreach (var grp in sys.Groups)
                {
                    names.Add(grp.Name);
                }
            }

            return names;
        }

        public string GetNextSystemName()
        {
            // Returns the first "System N", counting from 1, that no system in either half uses.
            // With "System 1" and "System 3" taken, it returns "System 2". Names are compared
            // exactly, so "system 1" does not block "System 1".
            var idx = 1;
            bool ok = false;
            string name = null;
            while (!ok)
            {
                name = $"System {idx++}";
                ok = true;
                foreach(var sys in SelectedSystems)
                {
                    if(sys.Name == name)
                    {
                        ok = false;
                        break;
                    }
                }

                if (ok)
                {
                    foreach (var sys in UnselectedSystems)
                    {
                        if (sys.Name == name)
                        {
                            ok = false;
                            break;
                        }
                    }
                }
            }

            return name;
        }

        public string GetNextGroupName()
        {
            // Same search over group names, checking every system through HasGroupName. The result
            // is unique across the project, not just within one system.
            var idx = 1;
            bool ok = false;
            string name = null;
            while (!ok)
            {
                name = $"Group {idx++}";
                ok = true;
                foreach (var sys in SelectedSystems)
                {
                    if (sys.HasGroupName(name))
                    {
                        ok = false;
                        break;
                    }
                }

                if (ok)
                {
                    foreach (var sys in UnselectedSystems)
                    {
                        if (sys.HasGroupName(name))
                        {
                            ok = false;
                            break;
                        }
                    }
                }
            }

            return name;
        }

        // Methods
        public bool Save()
        {
            // Ids come from one counter shared by systems and groups, in set order: selected
            // systems and their groups first, then a divider value, then the unselected half. For
            // example, a selected default system (0) with its default group (1) gives divider 2,
            // and the unselected default system becomes 3. Load tells the halves apart by
            // comparing system ids with the stored divider.
            var db = ObjManager.Db;

            int id = 0;
            List<SystemInfo> sysList = new List<SystemInfo>();
            List<GroupInfo> groupList = new List<GroupInfo>();
            List<ScenarioInfo> scList = new List<ScenarioInfo>();

            // Selected systems
            foreach(var sys in SelectedSystems)
            {
                sys.Id = id++;
                sysList.Add(sys);

                foreach(var grp in sys.Groups)
                {
                    grp.Id = id++;
                    groupList.Add(grp);

                    foreach(var sc in grp.Scenarios)
                    {
                        scList.Add(sc);

                        // Model flags are written to the database here, before the XML, and stay
                        // written even if SetXml later returns false.
                        foreach(var model in sc.Models)
                        {
                            model.Save(db);
                        }
                    }
                }
            }

            // The divider takes an id of its own, so no system can equal it and the id > div test
            // in Load has one answer.
            var divider = id++;

            // Unselected systems
            foreach (var sys in UnselectedSystems)
            {
                sys.Id = id++;
                sysList.Add(sys);

                foreach (var grp in sys.Groups)
                {
                    // The unselected default group gets no id and is left out of the XML, so its
                    // scenarios are not listed. On Load, any scenario missing from the XML falls
                    // back into this same group. Its models are still saved.
                    if (grp.Name == Default_Group_Name && sys.Name == Default_System_Name)
                    {
                        foreach (var sc in grp.Scenarios)
                        {
                            foreach (var model in sc.Models)
                            {
                                model.Save(db);
                            }
                        }
                        continue;
                    }
                    
                    grp.Id = id++;
                    groupList.Add(grp);

                    foreach (var sc in grp.Scenarios)
                    {
                        scList.Add(sc);

                        foreach (var model in sc.Models)
                        {
                            model.Save(db);
                        }
                    }
                }
            }

            // Layout: a project element with ver and div, then sys elements (id, exp, name), grp
            // elements (id, parent system id as pid, type key or the text "null", exp, name) and
            // sc elements (parent group id as pid, exp, name). Names go in CDATA so any characters
            // survive. Scenarios carry no id and are matched by name on Load.
            XElement xml =
                new XElement("project",
                    new XAttribute("ver", Version),
                    new XAttribute("div", divider),
                    from sys in sysList
                    select new XElement("sys",
                                new XAttribute("id", sys.Id),
                                new XAttribute("exp", sys.IsExpanded),
                                new XElement("name", new XCData(sys.Name))
                    ),

                    from grp in groupList
                    select new XElement("grp",
                                new XAttribute("id", grp.Id),
                                new XAttribute("pid", grp.Parent.Id),
                                new XAttribute("type", grp.GroupType == null ? "null" : grp.GroupType.Key),
                                new XAttribute("exp", grp.IsExpanded),
                                new XElement("name", new XCData(grp.Name))
                    ),

                    from sc in scList
                    select new XElement("sc",
                                new XAttribute("pid", sc.Parent.Id),
                                new XAttribute("exp", sc.IsExpanded),
                                new XElement("name", new XCData(sc.Name))
                    )
                );

            // The file is saved only when SetXml returns true. On false, the model entries written
            // above are left in the database object without a file save.
            if(db.SetXml(Xml_Entry, xml))
            {
                db.SaveFile();
                return true;
            }

            return false;
        }

        private void Load()
        {
            var db = ObjManager.Db;
            var xml = db.GetXml(Xml_Entry);
            // Without a stored tree, every applicable scenario from ScList goes into the
            // unselected default system's default group.
            if(xml == null)
            {
                foreach (var scName in manager.ScList)
                {
                    var scInfo = new ScenarioInfo(scName, manager.Db);
                    if (scInfo.IsApplicable)
                    {
                        DefaultUnselectedSystem.AddScenario(scInfo);
                    }
                    else
                    {
                        NotApplicableScenarios.Add(scInfo);
                    }
                }

                return;
            }

            // These lookups index stored scenarios by name and groups and systems by id. A
            // repeated name or id makes Dictionary.Add throw ArgumentException, which aborts
            // construction.
            Dictionary<string, TempScObj> tempScObjDict = new Dictionary<string, TempScObj>();
            Dictionary<int, TempGroupObj> tempGroupObjDict = new Dictionary<int, TempGroupObj>();
            Dictionary<int, TempSysObj> tempSysObjDict = new Dictionary<int, TempSysObj>();

            foreach (var sc in from sc in xml.Descendants("sc")
                               select sc)
            {
                var tempSc = new TempScObj(sc);
                tempScObjDict.Add(tempSc.Name, tempSc);
            }

            foreach (var grp in from grp in xml.Descendants("grp")
                                select grp)
            {
                var tempObj = new TempGroupObj(grp);
                tempGroupObjDict.Add(tempObj.Id, tempObj);
            }

            foreach (var sys in from sys in xml.Descendants("sys")
                                select sys)
            {
                var tempObj = new TempSysObj(sys);
                tempSysObjDict.Add(tempObj.Id, tempObj);
            }

            // The div attribute must be present and numeric, or this line throws.
            var div = int.Parse(xml.Attribute("div").Value);

            // Just in case, projectinfo file is not correct, we create info objects based on sql
            foreach(var scName in manager.ScList)
            {
                // The database's scenario list drives the rebuild, so scenarios found only in the
                // XML are ignored. Scenarios absent from the XML go to the unselected default
                // system.
                var scInfo = new ScenarioInfo(scName, manager.Db);
                if(!scInfo.IsApplicable)
                {
                    NotApplicableScenarios.Add(scInfo);
                    continue;
                }

                if (tempScObjDict.TryGetValue(scName, out var tempScObj))
                {
                    scInfo.IsExpanded = tempScObj.IsExpanded;
                    // Systems and groups are built lazily and cached in each temp object's Info,
                    // so scenarios sharing a group reuse one GroupInfo. Only systems and groups
                    // that receive an applicable scenario are rebuilt. A pid with no matching
                    // stored group or system throws KeyNotFoundException.
                    var tempGrpObj = tempGroupObjDict[tempScObj.Pid];
                    if(tempGrpObj.Info == null)
                    {
                        var tempSysObj = tempSysObjDict[tempGrpObj.Pid];
                        if(tempSysObj.Info == null)
                        {
                            // Ids above the divider belong to the unselected half: with div 2, a
                            // system stored with id 3 goes to UnselectedSystems. A stored default
                            // system maps onto the existing default instance of its half.
                            if(tempSysObj.Id > div)
                            {
                                if(tempSysObj.Name == Default_System_Name)
                                {
                                    tempSysObj.Info = DefaultUnselectedSystem;
                                }
                                else
                                {
                                    tempSysObj.Info = new SystemInfo(tempSysObj.Name, this);
                                    UnselectedSystems.Add(tempSysObj.Info);
                                }
                            }
                            else
                            {
                                if (tempSysObj.Name == Default_System_Name)
                                {
                                    tempSysObj.Info = DefaultSelectedSystem;
                                }
                                else
                                {
                                    tempSysObj.Info = new SystemInfo(tempSysObj.Name, this);
                                    SelectedSystems.Add(tempSysObj.Info);
                                }
                            }

                            tempSysObj.Info.IsExpanded = tempSysObj.IsExpanded;
                        }

                        // A stored default group maps onto the system's own DefaultGroup, which
                        // the SystemInfo constructor has already added to Groups.
                        if(tempGrpObj.Name == Default_Group_Name)
                        {
                            tempGrpObj.Info = tempSysObj.Info.DefaultGroup;
                        }
                        else
                        {
                            tempGrpObj.Info = new GroupInfo(tempGrpObj.Name, tempSysObj.Info);
                            tempSysObj.Info.Groups.Add(tempGrpObj.Info);
                        }

                        tempGrpObj.Info.IsExpanded = tempGrpObj.IsExpanded;
                        // A key with no match in the group type list, or an absent type, leaves
                        // GroupType null.
                        tempGrpObj.Info.GroupType = GetGroupType(tempGrpObj.Key);
                    }

                    tempGrpObj.Info.AddScenario(scInfo);
                }
                else
                {
                    DefaultUnselectedSystem.AddScenario(scInfo);
                }
            }
        }

        /// <summary>
        /// Linear search of Constants.GroupType_List by Key. It returns null when no entry matches.
        /// </summary>
        private GroupType GetGroupType(string key)
        {
            foreach(var item in Constants.GroupType_List)
            {
                if (item.Key == key)
                    return item;
            }
            return null;
        }

        public override bool Validate(bool validateChild)
        {
            // Only selected systems are checked. With validateChild, every system is revalidated
            // and the loop does not stop early, so each system refreshes its state. Without it,
            // cached IsValid values are read and the first invalid system ends the loop.
            this.isValid = true;

            foreach (var sys in SelectedSystems)
            {
                if (validateChild)
                {
                    if (!sys.Validate(true))
                    {
                        isValid = false;
                    }
                }
                else if (!sys.IsValid)
                {
                    isValid = false;
                    break;
                }

            }

            return isValid;
        }

        /// <summary>
        /// The project root always reports itself as expanded, and assignments are ignored.
        /// </summary>
        public bool IsExpanded
        {
            get { return true; }
            set { }
        }        

        /// <summary>
        /// Scenario record read from an sc element. A missing exp attribute leaves IsExpanded
        /// false.
        /// </summary>
        private class TempScObj : IComparable<TempScObj>
        {
            public string Name { get; private set; }
            public int Pid { get; private set; }
            public bool IsExpanded { get; set; }

            public TempScObj(XElement scElm)
            {
                Name = scElm.Element("name").Value;
                Pid = int.Parse(scElm.Attribute("pid").Value);
                var exp = scElm.Attribute("exp");
                if(exp != null)
                {
                    IsExpanded = bool.Parse(exp.Value);
                }
            }

            public int CompareTo(TempScObj other)
            {
                return Name.CompareTo(other.Name);
            }
        }

        /// <summary>
        /// Group record read from a grp element. A missing type or the text "null" leaves Key null.
        /// Unlike scenarios, a missing exp attribute throws here.
        /// </summary>
        private class TempGroupObj
        {
            public TempGroupObj(XElement grpElm)
            {
                Name = grpElm.Element("name").Value;
                Id = int.Parse(grpElm.Attribute("id").Value);
                Pid = int.Parse(grpElm.Attribute("pid").Value);

                var type = grpElm.Attribute("type");
                if(type != null && type.Value != "null")
                {
                    Key = type.Value;
                }

                IsExpanded = bool.Parse(grpElm.Attribute("exp").Value);
            }

            public string Name { get; set; }
            public int Id { get; set; }
            public int Pid { get; set; }

            public string Key { get; set; }

            public bool IsExpanded { get; set; }
            /// <summary>
            /// Set by Load the first time a scenario refers to this group, then reused.
            /// </summary>
            public GroupInfo Info { get; set; }

        }

        /// <summary>
        /// System record read from a sys element. The name, id and exp entries are all required.
        /// </summary>
        private class TempSysObj
        {
            public TempSysObj(XElement sysElm)
            {
                Name = sysElm.Element("name").Value;
                Id = int.Parse(sysElm.Attribute("id").Value);
                IsExpanded = bool.Parse(sysElm.Attribute("exp").Value);
            }

            public string Name { get; set; }
            public int Id { get; set; }
            public bool IsExpanded { get; set; }

            public SystemInfo Info { get; set; }
        }
    }
}

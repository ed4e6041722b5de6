/*
 * Opens or adopts a project database and, in Init, files its object entries into sorted name lists
 * by key suffix. ProjectInfo and the rest of the report model then read these through the list
 * properties and Db. The lists are created before Init fills them, and both steps happen only when
 * a non-empty file name is given. GetModels reports which models a scenario has results for, using
 * the same TimeStamp test as ScenarioInfo.Models.
 */
using calnoVio.DBObj;
using calnoVio.Report.Common;
using System;
using System.Collections.Generic;

namespace calnoVio.Report.Model.Projects
{
    public class ObjectManager
    {
        DBManager db;
        DBManager dbx;

        public DBManager Db { get { return this.db; } }

        // Constructors
        public ObjectManager(string file)
        {
            // With a null or empty file name nothing is created: Db and every list stay null, so
            // callers reading them must check first.
            if(!string.IsNullOrEmpty(file))
            {
                this.db = new DBManager(file);
                this.PRVList = new List<string>();
                this.RDList = new List<string>();
                this.OrificeList = new List<string>();
                this.PipingList = new List<string>();
                this.VesselList = new List<string>();
                this.ScList = new List<string>();

                Init();
            }
        }

        public ObjectManager(string file, DBManager dbx)
        {
            // The supplied database is used as given. The file name only decides whether the lists
            // are built and Init scans that database, so an empty name leaves Db set but the lists
            // null.
            this.db = dbx;
            if(!string.IsNullOrEmpty(file))
            {
                this.PRVList = new List<string>();
                this.RDList = new List<string>();
                this.OrificeList = new List<string>();
                this.PipingList = new List<string>();
                this.VesselList = new List<string>();
                this.ScList = new List<string>();

                Init();
            }
        }

        // Properties
        public List<string> PRVList { get; private set; }
        public List<string> RDList { get; private set; }

        public List<string> PipingList { get; private set; }

        public List<string> OrificeList { get; private set; }

        public List<string> VesselList { get; private set; }

        public List<string> ScList { get; private set; }

        // Methods
        public List<string> GetModels(string scName, bool isSkBased = false)
        {
            // Collects each key of Constants.Model_Name_Dict that has a
            // "{scName}.scenario.{key}.o.TimeStamp" entry, in the dictionary's enumeration order.
            var list = new List<string>();
           
            foreach (var key in Constants.Model_Name_Dict.Keys)
            {
                var name = $"{scName}.scenario.{key}.o.TimeStamp";
                if (Db.HasVarEntry(name))
                {
                    list.Add(key);
                }
            }

            return list;
        }

        /// <summary>
        /// Scans every entry of the database once and files it by the first matching suffix among
        /// .PRV, .RD, .PID, .V, .SC and .ORF.
        /// </summary>
        private void Init()
        {
            int count = 0;
            foreach (var item in db.MemoryDB)
            {
                count++;
                var fullName = item.Key;

                // Keys starting with an underscore, "DEFAULT." or "1IN2." are skipped before any
                // suffix test.
                if (fullName.StartsWith("_") || fullName.StartsWith("DEFAULT.") || fullName.StartsWith("1IN2."))
                {
                    continue;
                }

                // An entry counts only when its key minus the suffix equals its Desc. For example,
                // key "T-101.V" with Desc "T-101" adds "T-101" to VesselList, while any other Desc
                // adds nothing. The continue after each block files a key under at most one list.
                var suffix = ".PRV";
                if (fullName.EndsWith(suffix))
                {
                    var name = fullName.Substring(0, fullName.Length - suffix.Length);
                    if (name == item.Value.Desc)
                    {
                        PRVList.Add(name);
                    }
                    continue;
                }

                suffix = ".RD";
                if (fullName.EndsWith(suffix))
                {
                    var name = fullName.Substring(0, fullName.Length - suffix.Length);
                    if (name == item.Value.Desc)
                    {
                        RDList.Add(name);
                    }
                    continue;
                }

                suffix = ".PID";
                if (fullName.EndsWith(suffix))
                {
                    var name = fullName.Substring(0, fullName.Length - suffix.Length);
                    if (name == item.Value.Desc)
                    {
                        PipingList.Add(name);
                    }
                    continue;
                }

                suffix = ".V";
                if (fullName.EndsWith(suffix))
                {
                    var name = fullName.Substring(0, fullName.Length - suffix.Length);
                    if (name == item.Value.Desc)
                    {
                        VesselList.Add(name);
                    }
                    continue;
                }

                suffix = ".SC";
                if (fullName.EndsWith(suffix))
                {
                    var name = fullName.Substring(0, fullName.Length - suffix.Length);
                    if (name == item.Value.Desc)
                    {
                        ScList.Add(name);
                    }
                    continue;
                }

                suffix = ".ORF";
                if (fullName.EndsWith(suffix))
                {
                    var name = fullName.Substring(0, fullName.Length - suffix.Length);
                    if (name == item.Value.Desc)
                    {
                        OrificeList.Add(name);
                    }
                    continue;
                }
            }

            // Sorting with the default string comparer puts every list in alphabetical order.
            // ProjectInfo.Load walks ScList in this order.
            PRVList.Sort();
            RDList.Sort();
            PipingList.Sort();
            VesselList.Sort();
            ScList.Sort();
            OrificeList.Sort();
        }
    }
}

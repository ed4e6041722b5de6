/*
 * Keeps the unit sets the program can offer: the built-in SI, English and metric lists, fetched
 * once, and named user-defined sets read from a text file in the user's local application data
 * folder. The static constructor creates that folder if needed and loads the file before any
 * member is used. DeleteUnits, SaveUnits and AddNew change only the in-memory list and set
 * UnitChanged. Nothing is written back until SaveToDisk is called. GetUnitsName turns a unit list
 * into a display label.
 */
using calnoVio.ioUnit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


namespace WinFormReport
{
    internal static class UnitDepot
    {
        /// <summary>
        /// Full path of the user-defined units file, set by the static constructor and reused by
        /// SaveToDisk.
        /// </summary>
        private static string userDefined_Full;
        /// <summary>
        /// Set to true by any successful edit and never reset in this class, so it tells whether
        /// anything was edited since startup.
        /// </summary>
        private static bool unit_changed;
        internal static List<UserDefinedUnits> UserUnits;
        internal static readonly List<Unit> SiUnits;
        internal static readonly List<Unit> EnglishUnits;
        internal static readonly List<Unit> MetricUnits;


        internal static bool UnitChanged { get { return unit_changed; } }


        static UnitDepot()
        {
            string Input = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string Input1 = Path.Combine(Input, @"ioUnit");
            if (!Directory.Exists(Input1))
            {
                Directory.CreateDirectory(Input1);
            }

            userDefined_Full = Path.Combine(Input1, "userDefinedUnits.txt");
            UnitDepot.UserUnits = UnitUtility.LoadUserDefinedUnits(userDefined_Full);

            UnitDepot.SiUnits = UnitUtility.GetUnits(UnitSystem.Si);
            UnitDepot.EnglishUnits = UnitUtility.GetUnits(UnitSystem.English);
            UnitDepot.MetricUnits = UnitUtility.GetUnits(UnitSystem.Metric);
        }


        /// <summary>
        /// Removes only the first set whose name matches exactly (ordinal, case-sensitive ==).
        /// Returns false and leaves UnitChanged untouched when no set matches.
        /// </summary>
        internal static bool DeleteUnits(string name)
        {
            int index = -1;
            for (int i = 0; i < UnitDepot.UserUnits.Count; i++)
            {
                UserDefinedUnits u = UnitDepot.UserUnits[i];
                if (name == u.Name)
                {
                    index = i;
                    break;
                }
            }

            if (index >= 0)
            {
                UnitDepot.UserUnits.RemoveAt(index);
                unit_changed = true;
                return true;
            }
            else return false;
        }


        /// <summary>
        /// Replaces the list of the first set with a matching name. If no name matches, nothing is
        /// added and UnitChanged is not set.
        /// </summary>
        internal static void SaveUnits(string name, List<Unit> unitList)
        {
            for (int i = 0; i < UnitDepot.UserUnits.Count; i++)
            {
                UserDefinedUnits u = UnitDepot.UserUnits[i];
                if (name == u.Name)
                {
                    u.UnitList = unitList;
                    unit_changed = true;
                    break;
                }
            }
        }


        /// <summary>
        /// Appends without checking for an existing name, so two sets can share a name; DeleteUnits
        /// and SaveUnits then reach only the first.
        /// </summary>
        internal static void AddNew(string name, List<Unit> unitList)
        {
            UserDefinedUnits u = new UserDefinedUnits();
            u.Name = name;
            u.UnitList = unitList;
            UnitDepot.UserUnits.Add(u);
            unit_changed = true;
        }
      
        
        internal static string GetUnitsName(List<Unit> unitList)
        {
            if (unitList == null ||
                unitList.Count == 0)
            {
                return "<No Name>";
            }
            else
            {
                // Built-in systems are tested before user sets, so a user set identical to the SI
                // list is labelled "<SI units>" rather than by its own name.
                UnitSystem sys = UnitUtility.GetSystem(unitList);
                if (sys == UnitSystem.Si)
                {
                    return "<SI units>";
                }
                else if (sys == UnitSystem.English)
                {
                    return "<English units>";
                }
                else if (sys == UnitSystem.Metric)
                {
                    return "<Metric units>";
                }
                else
                {
                    foreach (UserDefinedUnits u in UnitDepot.UserUnits)
                    {
                        if (UnitUtility.IsSameUnits(u.UnitList, unitList))
                            return u.Name;
                    }
                }
            }

            // Also reached when no user set holds the same units, so unmatched lists share the
            // label used for empty input.
            return "<No Name>";
        }


        internal static void SaveToDisk()
        {
            UnitUtility.SaveUserDefinedUnits(UnitDepot.UserUnits, userDefined_Full);
        }

    }
}

/*
 * Holds shared report state and small helpers: two section lists seeded with the same two fixed
 * sections, static fields for selected columns and analytics files, a loader that reads one unit
 * per unit type from a database file, and wrappers that show error, info and warning boxes through
 * Messenger.
 */
using calnoVio.DBObj;
using calnoVio.ioUnit;
using System;
using calnoVio.ReportCommon;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using WinFormReport.Helpers;

namespace WinFormReport
{
    public static class Helper
    {
        /// <summary>
        /// SectionList can be reassigned; Fixed_SectionList keeps its reference fixed, and each
        /// list gets its own FixedSection objects, so editing one list's entries leaves the other
        /// alone.
        /// </summary>
        public static List<AbstractSection> SectionList = new List<AbstractSection>();
        public static readonly List<AbstractSection> Fixed_SectionList = new List<AbstractSection>();

        public const String TOC_String = "Table of Contents";
        public static ArrayList selectedDLColumns;
        public static ArrayList analyticsCorFiles;

        public static DLColumnOpertator columnsOperator;
        public static bool chkEquipVal;

        /// <summary>
        /// Runs once before Helper is first used, so both lists start with the table-of-contents
        /// section followed by the report section.
        /// </summary>
        static Helper()
        {
            SectionList.Add(new FixedSection(TOC_String));
            SectionList.Add(new FixedSection("SuperChems™ Report"));

            Fixed_SectionList.Add(new FixedSection(TOC_String));
            Fixed_SectionList.Add(new FixedSection("SuperChems™ Report"));
        }

        public static List<Unit> GetUnits(string fileFull)
        {
            var units = new List<Unit>();
            var dbMngr = new DBManager(fileFull);
            foreach (var unitType in UnitManager.Instance.GetUnitTypes())
            {
                // Each type's id is stored under its ScEntryName; a missing entry gives 0, which
                // GetUnit then maps, and the list follows UnitManager's type order.
                int id = dbMngr.GetInt(unitType.ScEntryName, 0);
                units.Add(unitType.GetUnit(id));
            }
            return units;
        }

        public static void ShowError(string msg)
        {
            // Hand shows the same stop icon as MessageBoxIcon.Error.
            Messenger.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        public static void ShowError(string msg, IWin32Window win)
        {
            Messenger.Show(win, msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        public static void ShowInfo(string msg, string title)
        {
            Messenger.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public static void ShowInfo(string msg, string title, IWin32Window win)
        {
            Messenger.Show(win, msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public static void ShowWarning(string msg, string title)
        {
            Messenger.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        public static void ShowWarning(string msg, string title, IWin32Window win, bool logOnly = false)
        {
            // logOnly and a fixed false go straight to Messenger, which decides their effect.
            Messenger.Show(win, msg, title, MessageBoxButtons.OK, MessageBoxIcon.Warning, logOnly, false);
        }
    }

}

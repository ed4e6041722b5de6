/*
 * Shows a checked list of a project's scenarios, or in equipment mode the distinct vessels those
 * scenarios name. OK copies the checked names into SelectedList. Equipment mode is chosen when the
 * report method includes the EquipmentBased flag, and LoadNames does the reading and sorting for
 * both modes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using calnoVio.DBObj;
using calnoVio.ReportCommon;
using WinFormReport.Helpers;

namespace WinFormReport.Forms
{
    /// <summary>
    /// Picks the objects of a project that an object-based report covers: its scenarios
    /// (ScBased) or the vessels its scenarios relieve (EquipBased). OK leaves their names in
    /// SelectedList.
    /// </summary>
    public partial class ObjectFilterForm : Form
    {
        private CheckedListBox lstObjects;
        private Button btnSelectAll;
        private Button btnClearAll;
        private Button btnOK;
        private Button btnCancel;
        private ToolTip tip;

        public List<object> SelectedList { get; } = new List<object>();

        public ObjectFilterForm(string corFile, ReportMethodEnum method)
        {
            InitializeComponent();
            // HasFlag means equipment mode also applies when other flags are set alongside
            // EquipmentBased.
            bool equipment = method.HasFlag(ReportMethodEnum.EquipmentBased);
            Text = equipment ? "Select equipment" : "Select scenarios";
            lstObjects.Items.AddRange(LoadNames(corFile, equipment).ToArray());
        }

        /// <summary>
        /// Scenario names of the project, or the names of the vessels that they name, sorted;
        /// "DEFAULT" (no vessel) is left out.
        /// </summary>
        internal static List<string> LoadNames(string corFile, bool equipment)
        {
            var db = new DBManager(corFile);
            var scenarios = db.GetObjList(".SC");
            // Scenarios with no vessel read as "DEFAULT" and are dropped along with empty names.
            // Distinct keeps each vessel once even when several scenarios name it, comparing with
            // exact case.
            var names = equipment
                ? scenarios.Select(sc => db.GetDesc(sc + ".scenario.i.Vessel", "DEFAULT"))
                    .Where(v => !string.IsNullOrEmpty(v) && v != "DEFAULT").Distinct()
                : scenarios;
            // Sorting ignores case, so "pump" and "Pump" end up next to each other.
            return names.OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToList();
        }

        private void InitializeComponent()
        {
            tip = new ToolTip();
            lstObjects = new CheckedListBox { Name = "lstObjects", CheckOnClick = true, Location = new Point(12, 12), Size = new Size(360, 300) };
            btnSelectAll = new Button { Name = "btnSelectAll", Text = "Select All", Location = new Point(12, 322), Size = new Size(90, 30) };
            btnClearAll = new Button { Name = "btnClearAll", Text = "Clear All", Location = new Point(108, 322), Size = new Size(90, 30) };
            btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(210, 322), Size = new Size(78, 30) };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(294, 322), Size = new Size(78, 30) };
            btnSelectAll.Click += (s, e) => SetAll(true);
            btnClearAll.Click += (s, e) => SetAll(false);
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { lstObjects, btnSelectAll, btnClearAll, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(384, 364);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ObjectFilterForm";
            StartPosition = FormStartPosition.CenterParent;
            Load += (s, e) => Global.layout?.SetLanguage(this, tip);
        }

        private void SetAll(bool check)
        {
            // Checks or clears every item; SelectedList changes only when OK is clicked.
            for (int i = 0; i < lstObjects.Items.Count; i++)
                lstObjects.SetItemChecked(i, check);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SelectedList.Clear();
            // CheckedItems keeps list order, which is the sorted order from LoadNames.
            SelectedList.AddRange(lstObjects.CheckedItems.Cast<object>());
            DialogResult = DialogResult.OK;
        }
    }
}

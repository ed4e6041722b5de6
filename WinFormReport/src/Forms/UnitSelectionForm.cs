/*
 * Shows one drop-down of units for each unit type and builds the chosen unit list from them. A
 * dictionary keyed by type index links each drop-down to its type, so ShowUnits can set the boxes
 * from any unit list and ReadUnits can collect them. Saved sets come from UnitDepot: picking a set
 * loads its units into the boxes and its name into the name box, Save As stores the current boxes
 * under the typed name, Delete removes the set shown in the list, and OK copies the boxes into
 * MyUnits.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using calnoVio.ioUnit;

namespace WinFormReport.Forms
{
    /// <summary>
    /// Picks the user-defined units: one unit per quantity type, started from the given list or
    /// from a set saved in UnitDepot; a set can be saved under a name or deleted. On OK the choice
    /// is in MyUnits.
    /// </summary>
    public class UnitSelectionForm : Form
    {
        private readonly ComboBox cmbSets = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly TextBox txtName = new TextBox { Width = 150 };
        /// <summary>
        /// Keyed by UnitType.TypeIndex; a unit whose type has no box is ignored when shown.
        /// </summary>
        private readonly Dictionary<int, ComboBox> unitBoxes = new Dictionary<int, ComboBox>();

        /// <summary>
        /// Stays null unless OK is clicked.
        /// </summary>
        public List<Unit> MyUnits { get; private set; }

        public UnitSelectionForm(List<Unit> units)
        {
            Text = "User Defined Units";
            Size = new Size(460, 560);
            StartPosition = FormStartPosition.CenterParent;

            var grid = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, ColumnCount = 2 };
            foreach (UnitType type in UnitManager.Instance.GetUnitTypes())
            {
                var box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 180 };
                box.Items.AddRange(type.GetUnitList().ToArray());
                unitBoxes[type.TypeIndex] = box;
                grid.Controls.Add(new Label { Text = type.TypeName, AutoSize = true });
                grid.Controls.Add(box);
            }
            // A null list falls back to the SI units, and any type without a unit in the list
            // leaves its box empty.
            ShowUnits(units ?? UnitUtility.GetUnits(UnitSystem.Si));

            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            var delete = new Button { Text = "Delete", AutoSize = true };
            // The set list is refilled only when UnitDepot reports that the delete succeeded.
            delete.Click += (s, e) => { if (UnitDepot.DeleteUnits(cmbSets.Text)) FillSets(); };
            // The list items are the saved set objects themselves, so the selected one's UnitList
            // can be shown directly.
            cmbSets.SelectedIndexChanged += (s, e) => { ShowUnits(((UserDefinedUnits)cmbSets.SelectedItem).UnitList); txtName.Text = cmbSets.Text; };
            cmbSets.DisplayMember = "Name";
            top.Controls.AddRange(new Control[] { new Label { Text = "Saved sets:", AutoSize = true }, cmbSets, delete });

            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            var save = new Button { Text = "Save As", AutoSize = true };
            save.Click += (s, e) => SaveSet();
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            // The Click handler still runs when the button closes the form, so MyUnits is set
            // before ShowDialog returns.
            ok.Click += (s, e) => MyUnits = ReadUnits();
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            bottom.Controls.AddRange(new Control[] { new Label { Text = "Name:", AutoSize = true }, txtName, save, ok, cancel });

            // Docking works from the last control added, so the top and bottom panels take their
            // edges and the grid fills the rest.
            Controls.Add(grid);
            Controls.Add(top);
            Controls.Add(bottom);
            AcceptButton = ok;
            CancelButton = cancel;
            FillSets();
        }

        private void FillSets()
        {
            cmbSets.Items.Clear();
            cmbSets.Items.AddRange(UnitDepot.UserUnits.ToArray());
        }

        private void ShowUnits(List<Unit> units)
        {
            foreach (Unit unit in units)
            {
                if (unitBoxes.TryGetValue(unit.UnitType.TypeIndex, out ComboBox box))
                {
                    // Matches by UnitIndex rather than by object, so a unit from another list
                    // still selects the box's own instance; when nothing matches, the box is
                    // cleared.
                    box.SelectedItem = box.Items.Cast<Unit>().FirstOrDefault(u => u.UnitIndex == unit.UnitIndex);
                }
            }
        }

        private List<Unit> ReadUnits()
        {
            // Empty boxes are skipped, so the result can hold fewer units than there are types;
            // units come in the dictionary's enumeration order.
            return unitBoxes.Values.Where(b => b.SelectedItem != null).Select(b => (Unit)b.SelectedItem).ToList();
        }

        /// <summary>An existing name is overwritten; a new one is added.</summary>
        private void SaveSet()
        {
            // Blank or whitespace-only names save nothing, and names are compared with exact case.
            string name = txtName.Text.Trim();
            if (name.Length == 0) return;
            if (UnitDepot.UserUnits.Any(u => u.Name == name)) UnitDepot.SaveUnits(name, ReadUnits());
            else UnitDepot.AddNew(name, ReadUnits());
            FillSets();
        }
    }
}

/*
 * Shows report sections as a checked list in the order of the given sequence and lets the user
 * reorder them with Move Up and Move Down. On OK it writes back the new order and a bit mask of
 * the checked sections. Each list item keeps its own section index, so moving an item never
 * changes which bit it owns.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using calnoVio.ReportCommon;
using WinFormReport.Helpers;

namespace WinFormReport.Forms
{
    /// <summary>
    /// Orders and selects the sections of an SC report. The list shows the sections in the given
    /// sequence, checked where their bit (1 &lt;&lt; section index) is set in the selection. OK
    /// leaves the new order in SequenceArray and the checked sections' bits in NodesSelection.
    /// </summary>
    public partial class lanneTecContentFilterForm : Form
    {
        private CheckedListBox lstSections;
        private Button btnMoveUp;
        private Button btnMoveDown;
        private Button btnOK;
        private Button btnCancel;
        private ToolTip tip;

        public int[] SequenceArray { get; private set; }

        public int NodesSelection { get; private set; }

        public lanneTecContentFilterForm(int[] sequence, int selection, bool equipOnly, bool modelOnly, bool scKeyBased, IWin32Window owner)
        {
            InitializeComponent();
            // Both results start as the inputs, so after Cancel the caller reads back the values
            // it passed in.
            SequenceArray = sequence;
            NodesSelection = selection;
            Text = scKeyBased ? "Report contents (scenario key based)" : "Report contents";
            foreach (int index in sequence)
            {
                // A section index with no entry in the name table is shown as its number.
                var name = index < SectionNames.All_Sections.Length ? SectionNames.All_Sections[index] : index.ToString();
                // An item starts checked when its bit is set, so section 3 is checked when bit 8
                // (1 << 3) is on in selection.
                lstSections.Items.Add(new Section(index, name), (selection & (1 << index)) != 0);
            }
        }

        /// <summary>
        /// Pairs a section index with its display name; ToString supplies the text the list shows.
        /// </summary>
        private class Section
        {
            public Section(int index, string name) { Index = index; Name = name; }
            public int Index { get; }
            public string Name { get; }
            public override string ToString() => Name;
        }

        private void InitializeComponent()
        {
            tip = new ToolTip();
            lstSections = new CheckedListBox { Name = "lstSections", CheckOnClick = true, Location = new Point(12, 12), Size = new Size(380, 360) };
            btnMoveUp = new Button { Name = "btnMoveUp", Text = "Move Up", Location = new Point(402, 12), Size = new Size(90, 30) };
            btnMoveDown = new Button { Name = "btnMoveDown", Text = "Move Down", Location = new Point(402, 48), Size = new Size(90, 30) };
            btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(402, 306), Size = new Size(90, 30) };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(402, 342), Size = new Size(90, 30) };
            btnMoveUp.Click += (s, e) => Move(-1);
            btnMoveDown.Click += (s, e) => Move(1);
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { lstSections, btnMoveUp, btnMoveDown, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(504, 384);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "lanneTecContentFilterForm";
            StartPosition = FormStartPosition.CenterParent;
            Load += (s, e) => Global.layout?.SetLanguage(this, tip);
        }

        private void Move(int by)
        {
            // Does nothing when no item is selected or when the move would go past either end,
            // such as Move Up on the first item.
            int from = lstSections.SelectedIndex, to = from + by;
            if (from < 0 || to < 0 || to >= lstSections.Items.Count) return;
            var item = lstSections.Items[from];
            // The check state is read before removing, because removing and reinserting the item
            // would lose it.
            bool isChecked = lstSections.GetItemChecked(from);
            lstSections.Items.RemoveAt(from);
            lstSections.Items.Insert(to, item);
            lstSections.SetItemChecked(to, isChecked);
            // Keeps the moved item selected, so repeated clicks keep moving the same item.
            lstSections.SelectedIndex = to;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            var sections = lstSections.Items.Cast<Section>().ToList();
            SequenceArray = sections.Select(s => s.Index).ToArray();
            // Bits of sections not in the list stay as they were.
            int selection = NodesSelection;
            // Each listed section's bit is set or cleared from its check box, found by list
            // position. For example, selection 0101 with section 2 unchecked and section 1 checked
            // becomes 0011.
            for (int i = 0; i < sections.Count; i++)
            {
                int bit = 1 << sections[i].Index;
                selection = lstSections.GetItemChecked(i) ? selection | bit : selection & ~bit;
            }
            NodesSelection = selection;
            DialogResult = DialogResult.OK;
        }
    }
}

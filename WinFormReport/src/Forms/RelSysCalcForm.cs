/*
 * A small modal dialog with three check boxes whose states are combined into one number. Only the
 * first box starts checked, so the default result is 1. OK and Cancel close the form through their
 * DialogResult, and the caller reads GetDiscussionChoices afterwards.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WinFormReport.Forms
{
    /// <summary>
    /// Asks which discussion lists to make. GetDiscussionChoices gives a bit mask: 1 the
    /// discussion list, 2 the supplement, 4 the supplement with all flow data.
    /// </summary>
    public class RelSysCalcForm : Form
    {
        private readonly CheckBox chkList = new CheckBox { Text = "Discussion List", Checked = true, AutoSize = true, Location = new Point(15, 15) };
        private readonly CheckBox chkSupplement = new CheckBox { Text = "Discussion List Supplement", AutoSize = true, Location = new Point(15, 40) };
        private readonly CheckBox chkAllFlow = new CheckBox { Text = "Discussion List Supplement (all flow data)", AutoSize = true, Location = new Point(15, 65) };

        public RelSysCalcForm()
        {
            Text = "Discussion List";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // The chained assignment turns off both the maximize and minimize boxes.
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 135);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, 100) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 100) };
            Controls.AddRange(new Control[] { chkList, chkSupplement, chkAllFlow, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public int GetDiscussionChoices()
        {
            // Each box sets its own bit and the bits are ORed, so the list plus the all-flow
            // supplement gives 1 | 4 = 5, and no checked box gives 0.
            return (chkList.Checked ? 1 : 0) | (chkSupplement.Checked ? 2 : 0) | (chkAllFlow.Checked ? 4 : 0);
        }
    }
}

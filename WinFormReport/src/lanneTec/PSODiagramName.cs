/*
 * Modal dialog that asks for a diagram title and a page orientation. The caller passes the current
 * orientation, shows the dialog, then reads the results through GetDiagramName and GetOrientation.
 */
using System.Drawing;
using System.Windows.Forms;

using WinFormReport.Helpers;

namespace WinFormReport.lanneTec
{
    /// <summary>
    /// Asks for the title of the process-safety flow diagram page and its orientation.
    /// </summary>
    public partial class PSODiagramName : Form
    {
        /// <summary>No dialog: the viewer's value before one is opened.</summary>
        public static readonly PSODiagramName none = null;

        private TextBox txtDiagramName;
        private RadioButton rbtnPortrait;
        private RadioButton rbtnLandscape;
        private Button btnOK;
        private ToolTip tip;

        public PSODiagramName(bool isLandscape)
        {
            InitializeComponent();
            // Runs after InitializeComponent because the radio buttons exist only from then on,
            // and exactly one starts checked.
            rbtnLandscape.Checked = isLandscape;
            rbtnPortrait.Checked = !isLandscape;
        }

        private void InitializeComponent()
        {
            tip = new ToolTip();
            txtDiagramName = new TextBox { Name = "txtDiagramName", Text = "Process Safety Flow Diagram", Location = new Point(20, 40), Width = 340 };
            rbtnPortrait = new RadioButton { Name = "rbtnPortrait", Text = "Portrait", Location = new Point(20, 75), AutoSize = true };
            rbtnLandscape = new RadioButton { Name = "rbtnLandscape", Text = "Landscape", Location = new Point(140, 75), AutoSize = true };
            btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(280, 110), Size = new Size(80, 30) };
            Controls.Add(new Label { Text = "Diagram name", Location = new Point(18, 15), AutoSize = true });
            Controls.AddRange(new Control[] { txtDiagramName, rbtnPortrait, rbtnLandscape, btnOK });
            AcceptButton = btnOK;
            ClientSize = new Size(380, 155);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PSODiagramName";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Flow diagram";
            Load += (s, e) => Global.layout?.SetLanguage(this, tip);
        }

        /// <summary>The title as typed; the default title when left empty.</summary>
        public string GetDiagramName() =>
            string.IsNullOrWhiteSpace(txtDiagramName.Text) ? "Process Safety Flow Diagram" : txtDiagramName.Text.Trim();

        /// <summary>
        /// True means landscape and false means portrait, since the two buttons share a container
        /// and one of them is always checked.
        /// </summary>
        public bool GetOrientation() => rbtnLandscape.Checked;
    }
}

/*
 * Modal about box with the product name and running version. On load, the shared layout, when set,
 * localises its text and tooltips.
 */
using System.Drawing;
using System.Windows.Forms;

using WinFormReport.Helpers;

namespace WinFormReport.lanneTec
{
    /// <summary>Product name and version.</summary>
    public partial class AboutForm : Form
    {
        private Label lblProduct;
        private Label lblVersion;
        private Button btnOK;
        private ToolTip tip;

        public AboutForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            tip = new ToolTip();
            lblProduct = new Label { Name = "lblProduct", Text = Global.ProductName, Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold), Location = new Point(20, 20), AutoSize = true };
            lblVersion = new Label { Name = "lblVersion", Text = "Version " + Application.ProductVersion, Location = new Point(22, 60), AutoSize = true };
            btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(230, 100), Size = new Size(80, 30) };
            Controls.AddRange(new Control[] { lblProduct, lblVersion, btnOK });
            AcceptButton = btnOK;
            ClientSize = new Size(330, 145);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "About " + Global.ProductName;
            Load += (s, e) => Global.layout?.SetLanguage(this, tip);
        }
    }
}

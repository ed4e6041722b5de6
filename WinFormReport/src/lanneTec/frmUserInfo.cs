/*
 * Dialog that collects a name, company and e-mail address. OK checks the entries and writes them
 * to a text file beside the executable, and Cancel returns DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using WinFormReport.Helpers;

namespace WinFormReport.lanneTec
{
    /// <summary>
    /// Asks for the user's name, company and e-mail once. OK writes them, one a line, to
    /// userinfo.txt in the start-up folder, whose presence stops the question at later starts.
    /// </summary>
    public partial class frmUserInfo : Form
    {
        private TextBox txtName;
        private TextBox txtCompany;
        private TextBox txtEmail;
        private Button btnOK;
        private Button btnCancel;
        private ToolTip tip;

        public frmUserInfo()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            tip = new ToolTip();
            txtName = new TextBox { Name = "txtName", Location = new Point(120, 20), Width = 260 };
            txtCompany = new TextBox { Name = "txtCompany", Location = new Point(120, 55), Width = 260 };
            txtEmail = new TextBox { Name = "txtEmail", Location = new Point(120, 90), Width = 260 };
            btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(214, 130), Size = new Size(80, 30) };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(300, 130), Size = new Size(80, 30) };
            btnOK.Click += btnOK_Click;
            btnCancel.Click += (s, e) => DialogResult = DialogResult.Cancel;
            Controls.Add(new Label { Text = "Name", Location = new Point(15, 23), AutoSize = true });
            Controls.Add(new Label { Text = "Company", Location = new Point(15, 58), AutoSize = true });
            Controls.Add(new Label { Text = "E-mail", Location = new Point(15, 93), AutoSize = true });
            Controls.AddRange(new Control[] { txtName, txtCompany, txtEmail, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(400, 175);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmUserInfo";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "User information";
            Load += (s, e) => Global.layout?.SetLanguage(this, tip);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Name and e-mail are required, and whitespace-only text counts as empty, while
            // company may be blank. On failure the dialog stays open because DialogResult is left
            // unset.
            if (string.IsNullOrWhiteSpace(txtName.Text) || string.IsNullOrWhiteSpace(txtEmail.Text))
            {
                Messenger.Warning(this, "Please enter your name and e-mail.");
                return;
            }
            // Overwrites any earlier file with three trimmed lines: name, company, e-mail. A blank
            // company becomes an empty second line.
            File.WriteAllLines(Path.Combine(Application.StartupPath, "userinfo.txt"),
                new[] { txtName.Text.Trim(), txtCompany.Text.Trim(), txtEmail.Text.Trim() });
            DialogResult = DialogResult.OK;
        }
    }
}

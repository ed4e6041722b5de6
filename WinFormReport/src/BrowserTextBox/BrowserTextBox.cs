/*
 * A user control that pairs a text box filling its width with a 40-pixel button on the right.
 * Clicking the button opens a folder or file dialog, chosen by BrowserType, and writes the pick
 * back into the box. Text is passed through to the inner text box and is shown and saved by the
 * designer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WinFormReport.BrowserTextBox
{
    /// <summary>
    /// A text box with a browse button: BrowserType "file" picks a file through Filter, "folder"
    /// a folder. Text is the box's text.
    /// </summary>
    public partial class BrowserTextBox : UserControl
    {
        private TextBox txtPath;
        private Button btnBrowse;

        public BrowserTextBox()
        {
            txtPath = new TextBox { Dock = DockStyle.Fill };
            btnBrowse = new Button { Dock = DockStyle.Right, Text = "...", Width = 40 };
            btnBrowse.Click += btnBrowse_Click;
            // Docking works from the last control added, so the button takes the right edge first
            // and the text box fills what is left.
            Controls.Add(txtPath);
            Controls.Add(btnBrowse);
            // Height follows the text box, so the control stays one line tall.
            Height = txtPath.Height;
        }

        public string BrowserType { get; set; } = "file";

        public string Filter { get; set; } = "All files (*.*)|*.*";

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get => txtPath.Text;
            set => txtPath.Text = value;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // "folder" in any letter case opens the folder dialog; any other value, including
            // null, opens the file dialog.
            if (string.Equals(BrowserType, "folder", StringComparison.OrdinalIgnoreCase))
            {
                // The dialog starts at the current text, and cancelling leaves Text unchanged.
                using (var dlg = new FolderBrowserDialog { SelectedPath = Text })
                    if (dlg.ShowDialog(this) == DialogResult.OK) Text = dlg.SelectedPath;
                return;
            }
            // CheckFileExists makes the dialog accept only files that already exist.
            using (var dlg = new OpenFileDialog { Filter = Filter, CheckFileExists = true })
                if (dlg.ShowDialog(this) == DialogResult.OK) Text = dlg.FileName;
        }
    }
}

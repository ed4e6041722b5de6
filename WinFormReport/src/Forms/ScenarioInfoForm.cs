using System.Drawing;
using System.Windows.Forms;
using WinFormReport.Controls;

namespace WinFormReport.Forms
{
    /// <summary>
    /// Shows the scenarios of one project file in a ScenarioInfoControl. When the file cannot be
    /// loaded the message is shown at once and HasError is set, so the caller does not open it.
    /// </summary>
    public class ScenarioInfoForm : Form
    {
        public bool HasError { get; private set; }

        public ScenarioInfoForm(string file)
        {
            Text = "Scenario Information - " + System.IO.Path.GetFileName(file);
            Size = new Size(700, 600);
            StartPosition = FormStartPosition.CenterParent;
            var info = new ScenarioInfoControl { Dock = DockStyle.Fill };
            Controls.Add(info);
            string error = info.LoadFile(file);
            if (error != null)
            {
                HasError = true;
                Helper.ShowError(error);
            }
        }
    }
}

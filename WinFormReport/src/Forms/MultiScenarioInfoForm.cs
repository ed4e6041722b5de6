using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WinFormReport.Controls;

namespace WinFormReport.Forms
{
    /// <summary>
    /// Shows the scenarios of several project files, one tab per file; a file that cannot be
    /// loaded shows its message in its tab instead.
    /// </summary>
    public class MultiScenarioInfoForm : Form
    {
        public MultiScenarioInfoForm(List<string> files)
        {
            Text = "Scenario Information";
            Size = new Size(700, 600);
            StartPosition = FormStartPosition.CenterParent;
            var tabs = new TabControl { Dock = DockStyle.Fill };
            foreach (string file in files)
            {
                var page = new TabPage(Path.GetFileName(file)) { ToolTipText = file };
                var info = new ScenarioInfoControl { Dock = DockStyle.Fill };
                page.Controls.Add(info);
                string error = info.LoadFile(file);
                if (error != null)
                {
                    page.Controls.Clear();
                    page.Controls.Add(new Label { Dock = DockStyle.Fill, Text = error });
                }
                tabs.TabPages.Add(page);
            }
            Controls.Add(tabs);
        }
    }
}

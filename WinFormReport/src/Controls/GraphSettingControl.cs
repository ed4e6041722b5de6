/*
 * Shows one checkbox per graph enabled for a model and turns the ticked boxes into a 64-bit option
 * mask. SetReportOptions must run before SetIndex, because SetIndex reads reportOpts. SetIndex
 * rebuilds the boxes from G.EnabledGraphOptions and ticks them from reportOpts.GraphOptions for
 * the same model index. GetGraphOptions reads the mask back, and SelectAll, ClearAll and
 * EnableGraphGroupBox act on the boxes in checkboxList, which the designer part declares.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using calnoVio.ReportCommon;

using WinFormReport.Helpers;

namespace WinFormReport.Controls
{
    public partial class GraphSettingControl : UserControl
    {
        /// <summary>
        /// With AutoSize off and AutoEllipsis on, graph names longer than this width are cut with
        /// an ellipsis.
        /// </summary>
        private const int CheckBox_Width = 240;
        /// <summary>
        /// Holds the saved mask for each model; it stays null until SetReportOptions is called.
        /// </summary>
        private FixedReportOptions reportOpts;

        public GraphSettingControl()
        {
            InitializeComponent();
        }

        /// <param name="reportOpts"></param>
        public void SetReportOptions(FixedReportOptions reportOpts)
        {
            this.reportOpts = reportOpts;
        }

        /// <param name="modelIndex"></param>
        public void SetIndex(int modelIndex)
        {
            // The previous model's boxes are detached from the panel before the list is emptied;
            // clearing the list first would leave them on screen.
            SuspendLayout();

            foreach (CheckBox checkbox in checkboxList)
            {
                flowLayoutPanel1.Controls.Remove(checkbox);
            }

            checkboxList.Clear();

            ulong opts = G.EnabledGraphOptions[modelIndex];

            // Each of the 64 bits is one graph; for i = 3 the mask is 0x8. A box is made only if
            // that bit is set in opts and the graph name does not contain "Wall Stress".
            for (int i = 0; i < 64; ++i)
            {
                ulong bitMask = ((ulong)0x1 << i);

                if ((opts & bitMask) == 0) continue;
                if (G.GetGraphName(modelIndex, bitMask).Contains("Wall Stress")) continue;

                CheckBox checkBox = null;

                // Looks for a box already tagged with this bit. The Tag holds the bit as a ulong,
                // which GetGraphOptions and SetGraphOptions unbox.
                for (int j = 0; j < checkboxList.Count; j++)
                {
                    if ((ulong)checkboxList[j].Tag == bitMask)
                    {
                        checkBox = checkboxList[j];
                        break;
                    }
                }

                if (checkBox == null)
                {
                    checkBox = new CheckBox
                    {
                        AutoEllipsis = true,
                        AutoSize = false,
                        Size = new Size(CheckBox_Width, 22),
                        Text = G.GetGraphName(modelIndex, bitMask),
                        Tag = bitMask,
                        Visible = true,
                        UseVisualStyleBackColor = true
                    };


                    checkboxList.Add(checkBox);
                }

                checkBox.Text = G.GetGraphName(modelIndex, bitMask);
                checkBox.Visible = true;
                flowLayoutPanel1.Controls.Add(checkBox);
            }

            ResumeLayout();
            // Ticks each box whose bit is set in the stored mask for this model; this throws if
            // SetReportOptions was not called first.
            SetGraphOptions(reportOpts.GraphOptions[modelIndex]);

            flowLayoutPanel1.ResumeLayout();

            // The button colors follow the group's enabled state: the layout's button color when
            // enabled, light gray (240, 240, 240) otherwise.
            btnSelectAll.BackColor = grpGraph.Enabled ? Global.layout.buttonBGColor : Color.FromArgb(240, 240, 240);
            btnClearAll.BackColor = grpGraph.Enabled ? Global.layout.buttonBGColor : Color.FromArgb(240, 240, 240);
        }

        /// <returns></returns>
        public ulong GetGraphOptions()
        {
            // ORs the tag bits of the ticked boxes. With 0x1 and 0x4 ticked and 0x2 clear, the
            // result is 0x5; any bit that has no box stays 0.
            ulong selectedOptions = 0;

            foreach (CheckBox checkBox in checkboxList)
            {
                if (checkBox.Checked == false) continue;

                ulong opt = (ulong)checkBox.Tag;

                selectedOptions |= opt;
            }

            return selectedOptions;
        }

        public void ClearAll()
        {
            foreach (CheckBox checkBox in checkboxList)
            {
                checkBox.Checked = false;
            }
        }

        public void SelectAll()
        {
            foreach (CheckBox checkBox in checkboxList)
            {
                checkBox.Checked = true;
            }
        }

        /// <param name="bEnableGroup"></param>
        public void EnableGraphGroupBox(bool bEnableGroup)
        {
            grpGraph.Enabled = bEnableGroup;

            foreach (CheckBox checkBox in checkboxList)
            {
                checkBox.Enabled = bEnableGroup;
            }

            btnSelectAll.Enabled = bEnableGroup;
            btnClearAll.Enabled = bEnableGroup;

            btnSelectAll.BackColor = bEnableGroup ? Global.layout.buttonBGColor : Color.FromArgb(240, 240, 240);
            btnClearAll.BackColor = bEnableGroup ? Global.layout.buttonBGColor : Color.FromArgb(240, 240, 240);
        }

        private void SetGraphOptions(ulong opt)
        {
            foreach (CheckBox checkBox in checkboxList)
            {
                ulong graphOptions = (ulong)checkBox.Tag;

                // A box is ticked when its bit is in opt. With opt 0x5, tag 0x4 gives 0x4, so that
                // box is ticked; tag 0x2 gives 0, so that box is cleared.
                checkBox.Checked = ((opt & graphOptions) == 0) ? false : true;
            }
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll();
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            ClearAll();
        }

        private void GraphSettingControl_Load(object sender, EventArgs e)
        {
            // Language texts and tooltips are applied only when a layout is loaded.
            if (Global.layout != null)
            {
                Global.layout.SetLanguage(this, tip);
            }
        }
    }
}

/*
 * Holds the event handlers of the viewer's tabs. On the SC tab, ToggleRunButtons and CheckGetFiles
 * prepare a run, and the view and folder buttons open its output. The PHAGlobal and ioAuditor node
 * lists load on a BackgroundWorker whose DoWork starts an STA thread and blocks until it ends.
 * Sheet names come back as progress and are added to the tree on the UI thread; RunWorkerCompleted
 * closes the shared wait dialog and re-enables the tab. The PHA report completion turns Cancelled,
 * Error and Result "error" into messages and the view button's state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using WinFormReport.Helpers;
using Path = System.IO.Path;

namespace WinFormReport.lanneTec
{
    /// <summary>
    /// The viewer's run buttons, input check, file opening, and the PHAGlobal and ioAuditor
    /// study, node-list and output handlers that the designer wires.
    /// </summary>
    public partial class lanneTecMainForm
    {
        #region SC tab

        /// <summary>
        /// Enables the SC tab's input and run buttons, or disables them while a report runs. A
        /// project handed in by the caller (-C) stays fixed: its add and remove stay off.
        /// </summary>
        private void ToggleRunButtons(bool enable)
        {
            // _isFromSuperChems keeps add and remove off even when enable is true.
            btnAddSCProject.Enabled = enable && !_isFromSuperChems;
            btnRemoveSCProject.Enabled = enable && !_isFromSuperChems;
            btnSCReportOptions.Enabled = enable;
            btnSCBrowseOutput.Enabled = enable;
            btnGenerateSCReport.Enabled = enable;
        }

        /// <summary>
        /// Fills inputFiles with the selected projects of the list, or all of them when none is
        /// selected. False, with a warning, when there is none or one no longer exists.
        /// </summary>
        private bool CheckGetFiles(List<string> inputFiles)
        {
            // A selection wins; with nothing selected, every listed project is taken. Items are
            // appended to what inputFiles already holds.
            var items = listFiles.SelectedItems.Count > 0 ? listFiles.SelectedItems.Cast<object>() : listFiles.Items.Cast<object>();
            inputFiles.AddRange(items.Select(item => item.ToString()));
            if (inputFiles.Count == 0)
            {
                Messenger.Warning(this, "Please add a SuperChems™ project file.");
                return false;
            }
            // The first missing file is named. The list is then cleared, so the caller gets no
            // files on failure.
            var missing = inputFiles.FirstOrDefault(file => !File.Exists(file));
            if (missing != null)
            {
                Messenger.Warning(this, string.Format("The file {0} does not exist!", missing));
                inputFiles.Clear();
                return false;
            }
            return true;
        }

        /// <summary>Opens the reports made from the listed projects.</summary>
        private void btnView_Click(object sender, EventArgs e)
        {
            // InputFiles is null until a run has filled it, so the button does nothing before
            // then.
            if (_uiSettings.InputFiles == null)
                return;
            // GetOutputFileNames may give several outputs per project; only those that exist are
            // opened.
            foreach (string file in _uiSettings.InputFiles)
                foreach (string output in GetOutputFileNames(file).Where(File.Exists))
                    WinFormReport.Helpers.Global.ShowFile(this, output);
        }

        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            WinFormReport.Helpers.Global.ShowFile(this, cmbDir.Text.Trim());
        }

        #endregion

        #region PHAGlobal tab

        private void btnViewPHAReport_Click(object sender, EventArgs e)
        {
            if (lstPHAGlobal.Items.Count == 0)
                return;
            // Opens the PDF named after the first study in the work folder, e.g. "Plant.xlsx"
            // gives "Plant.pdf".
            WinFormReport.Helpers.Global.ShowFile(this, Path.Combine(calnoVio.Base.Path.GetFolder(), Path.GetFileNameWithoutExtension(lstPHAGlobal.Items[0].ToString()) + ".pdf"));
        }

        private void btnCancelPHAReport_Click(object sender, EventArgs e)
        {
            // The question is asked only while the worker is busy. CancelAsync only sets
            // CancellationPending, which DoRealPHAWork reads after its generator returns.
            if (bwPHAReport.IsBusy && Messenger.Show(this, "Are you sure you want to cancel?", "Confirm",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, false) == DialogResult.Yes)
            {
                bwPHAReport.CancelAsync();
            }
        }

        private void bwPHAReport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnCancelPHAReport.Visible = false;
            // The order matters: a cancel wins over an exception, and an exception wins over the
            // "error" result. An error disables the view button; a failed result hides it.
            if (e.Cancelled)
            {
                AddPHAMessage("Report generation cancelled!");
                btnViewPHAReport.Enabled = false;
            }
            else if (e.Error != null)
            {
                Messenger.Show("Error: " + e.Error.Message, true);
                btnViewPHAReport.Enabled = false;
            }
            else if (e.Result != null && e.Result.ToString() == "error")
            {
                AddPHAMessage("Failed to create report!");
                btnViewPHAReport.Visible = false;
            }
            else
            {
                AddPHAMessage("Report created successfully!" + Environment.NewLine);
                btnViewPHAReport.Visible = true;
                btnViewPHAReport.Enabled = true;
            }
            EnableDisablePHAGlobalIfExisting(true);
        }

        /// <summary>
        /// Join keeps DoWork running until the STA thread ends, so RunWorkerCompleted fires only
        /// after every sheet has been reported.
        /// </summary>
        private void bwPHAReportGetNodesList_DoWork(object sender, DoWorkEventArgs e)
        {
            var thread = new Thread(DoRealGetNodesListWork);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
        }

        /// <summary>Each node sheet of the study arrives as progress; the team-experience sheet only marks that there is one.</summary>
        private void bwPHAReportGetNodesList_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The team-experience sheet is matched in any case and never becomes a node; it only
            // enables its checkbox later.
            var sheet = e.UserState.ToString();
            if (sheet.ToLower() == "teamexperience")
                _hasTeamExperience = true;
            else
                treNodes.Nodes.Add(sheet);
        }

        private void bwPHAReportGetNodesList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The wait dialog is a shared field, closed and cleared so a later load can open its
            // own.
            wait?.Close();
            wait = null;
            btnGeneratePHAGlobalReport.Text = "Generate Report";
            // Team experience can be chosen only when attendance is checked and the study had that
            // sheet.
            chkIncludeTeamExperience.Enabled = chkIncludeAttendance.Checked && _hasTeamExperience;
            if (e.Error != null)
                Messenger.Error(this, e.Error.Message);
            // The all-sheets handler is called again so its state also reaches the nodes just
            // loaded.
            if (optAllSheetsAtOnce.Checked)
                optAllSheetsAtOnce_CheckedChanged(optAllSheetsAtOnce, EventArgs.Empty);
            EnableDisablePHAGlobalIfExisting(true);
        }

        #endregion

        #region ioAuditor tab

        private void btnSelectioAuditorStudy_Click(object sender, EventArgs e)
        {
            // Only one study is allowed; another must be removed first.
            if (lstioAuditor.Items.Count > 0)
            {
                Messenger.Warning("Only one Project file is allowed.");
                return;
            }
            using (var dlg = new OpenFileDialog { Title = "Add ioAuditor® study", Filter = "ioAuditor® Study (*.xlsx)|*.xlsx", CheckFileExists = true, Multiselect = false })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                lstioAuditor.Items.Add(dlg.FileName);
            }
            // The old nodes are cleared before DoioAuditorGetNodesListWork loads the new study's
            // sheets.
            treioAuditornodes.Nodes.Clear();
            DoioAuditorGetNodesListWork();
        }

        private void btnRemoveioAuditorStudy_Click(object sender, EventArgs e)
        {
            lstioAuditor.Items.Clear();
            treioAuditornodes.Nodes.Clear();
        }

        private void chkSelectAllNodesioAuditor_CheckedChanged(object sender, EventArgs e)
        {
            foreach (TreeNode node in treioAuditornodes.Nodes)
                node.Checked = chkSelectAllNodesioAuditor.Checked;
        }

        /// <summary>
        /// Checking select-all runs its handler, which, if the value changes, checks every node;
        /// the box is then locked.
        /// </summary>
        private void optioAuditorAllSheetsAtOnce_CheckedChanged(object sender, EventArgs e)
        {
            treioAuditornodes.CheckBoxes = false;
            chkSelectAllNodesioAuditor.Checked = true;
            chkSelectAllNodesioAuditor.Enabled = false;
        }

        /// <summary>
        /// Clearing select-all unchecks every node through its handler, so the user starts from an
        /// empty choice.
        /// </summary>
        private void optioAuditorOnlySelectedSheets_CheckedChanged(object sender, EventArgs e)
        {
            treioAuditornodes.CheckBoxes = true;
            chkSelectAllNodesioAuditor.Checked = false;
            chkSelectAllNodesioAuditor.Enabled = true;
        }

        // Each option with a page of settings shows that page only while it is checked.
        private void ShowioAuditorOptionPage(CheckBox option, DevExpress.XtraTab.XtraTabPage page)
        {
            // Pages are added at the end, so their order follows the order in which the options
            // were checked.
            if (option.Checked && !pgioAuditorReportOptionDetails.TabPages.Contains(page))
                pgioAuditorReportOptionDetails.TabPages.Add(page);
            else if (!option.Checked)
                pgioAuditorReportOptionDetails.TabPages.Remove(page);
        }

        private void chkioAuditorFindingsDetails_CheckedChanged(object sender, EventArgs e) =>
            ShowioAuditorOptionPage(chkioAuditorFindingsDetails, pgioAuditorFindings);

        private void chkioAuditorUserFiles_CheckedChanged(object sender, EventArgs e) =>
            ShowioAuditorOptionPage(chkioAuditorUserFiles, pgioAuditorUDF);

        private void chkioAuditorCoverPage_CheckedChanged(object sender, EventArgs e) =>
            ShowioAuditorOptionPage(chkioAuditorCoverPage, pgioAuditorCoverPage);

        private void bwioAuditorReportGetNodesList_DoWork(object sender, DoWorkEventArgs e)
        {
            var thread = new Thread(DoRealGetioAuditorNodesListWork);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
        }

        private void bwioAuditorReportGetNodesList_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Each progress state is one sheet name, added as a node on the UI thread.
            treioAuditornodes.Nodes.Add(e.UserState.ToString());
        }

        private void bwioAuditorReportGetNodesList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closes and clears the shared wait dialog before the tab is enabled again.
            wait?.Close();
            wait = null;
            if (e.Error != null)
                Messenger.Error(this, e.Error.Message);
            EnableDisableioAuditorIfExisting(true);
        }

        #endregion
    }
}

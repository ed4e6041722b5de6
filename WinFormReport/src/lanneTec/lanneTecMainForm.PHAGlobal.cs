/*
 * Runs batch audits and drives the PHAGlobal report screen of the main form. The audit path sets
 * up _uiSettings for a full PDF audit, then hands input files to DoWork one at a time, waiting for
 * backgroundWorker1 to go idle between files. The PHAGlobal path loads one study workbook, keeps
 * the option checkboxes, option tab pages and the report-order tree in step, and names and clears
 * temporary PDFs in Path.GetFolder(). Report options are written to ReportConfig.xml and a
 * per-tree XML file in that same folder by SaveReportConfig, which runs before each report, and
 * are read back by LoadReportOptions. Two helpers switch Excel add-in load behaviour in the
 * current user's registry.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Helpers;
using calnoVio.Base;
using calnoVio.ioUnit;
using calnoVio.ReportCommon;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using System.Xml.Linq;
using WinFormReport.Helpers;
using WinFormReport.Properties;
using Global = WinFormReport.Helpers.Global;
using Path = calnoVio.Base.Path;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
namespace WinFormReport.lanneTec
{
    public partial class lanneTecMainForm : XtraForm
    {
        #region Methods Related To Check&Prepare
        /// <summary>
        /// Audit entry point: fixes the settings to a full report in English units with no
        /// rounding, PDF output and the AuditStreamsByVessel method, then checks files one by one.
        /// When Global.auditFolder is empty the files come from Global.arrFiles; otherwise they are
        /// the .cor files found under that folder.
        /// </summary>
        private void CheckioXpressReady()
        {
            Global.isAudit = true;
            Global.continueforUnPrepared = false;
            // This list becomes _uiSettings.InputFiles, so the Clear and Add calls below change
            // the same list object that the settings hold.
            List<string> files = new List<string>();
            txtOutput.Clear();
            chkFull.Checked = true;
            const UnitSystem selectedSystem = UnitSystem.English;
            chkPdf.Checked = true;
            _uiSettings.InputFiles = files;
            // Options are cleared first, so the |= below adds FullReport to whatever flags
            // ClearOptions leaves set.
            _uiSettings.ClearOptions();
            _uiSettings.OutDir = cmbDir.Text;
            _uiSettings.ReportTypes |= ReportTypeEnum.FullReport;
            _uiSettings.FixedOptions.CoverFontSize = GetFontSizeType();
            _uiSettings.FixedOptions.Accuracy = AccuracyEnum.NoRoundingAtAll;
            _uiSettings.FixedOptions.SelectedSystem = selectedSystem;
            _uiSettings.FixedOptions.UnitList = null;
            _uiSettings.FixedOptions.SectionList = null;
            _uiSettings.ReportMethod = ReportMethodEnum.AuditStreamsByVessel;
            txtOutput.Text = "";
            _currMsg = "";
            _prevMsg = "";
            // Each audit run starts with an empty audit list.
            Global.auditList = new ArrayList();
            if (Global.auditFolder == "")
            {
                ArrayList filesToCheck = new ArrayList();
                // The loop below walks this copy, so it is not affected by changes to
                // Global.arrFiles made by events handled during the DoEvents waits.
                foreach (string file in Global.arrFiles)
                {
                    filesToCheck.Add(file);
                }
                foreach (var item in filesToCheck)
                {
                    // Pumps window messages until the worker is idle, so the previous file's run
                    // has finished before InputFiles is replaced. The do-while form runs DoEvents
                    // at least once even when the worker is already idle.
                    do
                    {
                        Application.DoEvents();
                    } while (backgroundWorker1.IsBusy);
                    // Clearing before adding means each DoWork call sees exactly one input file.
                    _uiSettings.InputFiles.Clear();
                    _uiSettings.InputFiles.Add(item.ToString());
                    AddMessage("Checking " + item);
                    this.DoWork();
                }
            }
            else
            {
                Global.auditList = new ArrayList();
                CheckioXpressReady(Global.auditFolder);

            }
        }
        /// <summary>
        /// Checks the .cor files directly inside the folder, then, only when Global.recursiveAudit
        /// is set, repeats for each subfolder, depth first. For example, a root holding a.cor and
        /// sub\b.cor checks a.cor, then b.cor; with recursion off only a.cor is checked.
        /// </summary>
        private void CheckioXpressReady(string folder)
        {
            foreach (var item in Directory.GetFiles(folder, "*.cor"))
            {
                // Same wait as in the file-list path: the next file is not queued while
                // backgroundWorker1 is still busy.
                do
                {
                    Application.DoEvents();
                } while (backgroundWorker1.IsBusy);
                _uiSettings.InputFiles.Clear();
                _uiSettings.InputFiles.Add(item);
                AddMessage("Checking " + item);
                DoWork();
            }
            if (Global.recursiveAudit)
            {
                foreach (var item in Directory.GetDirectories(folder))
                {
                    CheckioXpressReady(item);
                }
            }
        }
        # endregion
        /// <summary>
        /// F1 opens lanneTec.pdf from the application's startup folder through the shell; if the
        /// file is absent nothing happens.
        /// </summary>
        private void lanneTecMainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                var lanneTecHelpPath = System.IO.Path.Combine(Application.StartupPath, "lanneTec.pdf");
                if (File.Exists(lanneTecHelpPath))
                    Process.Start(lanneTecHelpPath);
            }
        }
        /// <summary>
        /// Same help lookup as F1: lanneTec.pdf beside the executable, opened only when it exists.
        /// </summary>
        private void picHelp_Click(object sender, EventArgs e)
        {
            var lanneTecHelpPath = System.IO.Path.Combine(Application.StartupPath, "lanneTec.pdf");
            if (File.Exists(lanneTecHelpPath))
                Process.Start(lanneTecHelpPath);
        }

        /// <summary>
        /// Advances the six scrolling banners on each timer tick. An exception from one banner
        /// skips the rest for that tick and is shown to the user.
        /// </summary>
        private void tmrAdvertisement_Tick(object sender, EventArgs e)
        {
            try
            {
                adRight.ContinueMoving();
                adBottom.ContinueMoving();
                adBottomPHAGlobal.ContinueMoving();
                adBottomioAuditor.ContinueMoving();
                adbottomPSMPro.ContinueMoving();
                adBottomioLogic.ContinueMoving();
            }
            catch (Exception ex)
            {
                Messenger.Show(ex.Message);
            }
        }

        /// <summary>
        /// Both the About button and the About picture show the same modal dialog.
        /// </summary>
        private void btnAbout_Click(object sender, EventArgs e)
        {
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog();
        }
        private void picAbout_Click(object sender, EventArgs e)
        {
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog();
        }

        /// <summary>
        /// Shows the diagram-name dialog only when the box has just been checked, the app is not
        /// running as a service, the main form has finished loading and bShowPSOCustomInfoDlg is
        /// set. The dialog starts from the stored orientation, and the chosen name and orientation
        /// are written back to Helpers.Global.
        /// </summary>
        private void chkPSFlowDiagPageOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (chkPSFlowDiagPageOnly.Checked && !Global.isService && Global.MainFormLoaded && bShowPSOCustomInfoDlg)
            {
                psoDiag = new PSODiagramName(global::Helpers.Global.PSOnlyIsLandscape);
                psoDiag.ShowDialog();
                global::Helpers.Global.PSDiagramNameOnly = psoDiag.GetDiagramName();
                global::Helpers.Global.PSOnlyIsLandscape = psoDiag.GetOrientation();
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here after its values are read.
                psoDiag.Dispose();
            }
        }
        private void rbtnReportMethod_ShowSelection(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Adds the single PHAGlobal study workbook (.xlsx). A second study is refused while one is
        /// already listed, so it has to be removed first.
        /// </summary>
        private void btnSelectPHAGlobalStudy_Click(object sender, EventArgs e)
        {
            if (lstPHAGlobal.Items.Count > 0)
            {
                Messenger.Warning("Only one Project file is allowed.");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            // Multiselect is off, so FileNames below holds at most one path.
            OpenFileDialog dlg =
                new OpenFileDialog
                {
                    Title = "Add PHAGlobal® study",
                    Filter = "PHAGlobal® Study (*.xlsx)|*.xlsx",
                    CheckFileExists = true,
                    Multiselect = false
                };
            if (lstPHAGlobal.SelectedItems.Count > 0)
            {
                var selected = lstPHAGlobal.SelectedItems[0].ToString();
                try
                {
                    var path = System.IO.Path.GetDirectoryName(selected);
                    dlg.InitialDirectory = path;
                }
                catch
                {
                }
            }

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // The button text shows progress while the node list is being loaded.
                btnGeneratePHAGlobalReport.Text = "Loading...";
                foreach (var file in dlg.FileNames)
                {
                    lstPHAGlobal.Items.Add(file);
                }
                // The node tree is emptied before loading, so nodes from an earlier study do not
                // remain.
                treNodes.Nodes.Clear();

                DoPHAGetNodesListWork();
            }
        }
        /// <summary>
        /// Writes the current PHAGlobal report options and the list of user files to
        /// ReportConfig.xml in Path.GetFolder(), then saves the column tree. LoadReportOptions
        /// reads this file back.
        /// </summary>
        private void SaveReportConfig()
        {
            try
            {
                string file = System.IO.Path.Combine(Path.GetFolder(), "ReportConfig.xml");
                var xmlRoot = new XElement("Settings");
                // The first three attributes are fixed values. Checkbox states are written as
                // "True" or "False", which Boolean.TryParse reads back in LoadReportOptions.
                var appSettings = new XElement("options",
                    new XAttribute("ReportLayout", "SpreadsheetFormat"),
                    new XAttribute("Sheetoption", "AllSheets"),
                    new XAttribute("ColumnOption", "AllColumnsToRecommendation"),
                    new XAttribute("ProjectScope", chkProjectScope.Checked),
                    new XAttribute("PastIncidentReview", chkPastIncidentReview.Checked),
                    new XAttribute("MOCReview", chkMOCReview.Checked),
                    new XAttribute("IncludeAttendance", chkIncludeAttendance.Checked),
                    new XAttribute("IncludeAttendanceExperience", chkIncludeTeamExperience.Checked),
                    new XAttribute("IncludeCover", chkIncludeCoverPage.Checked),
                    new XAttribute("IncludeDisclaimer", chkIncludeDisclaimer.Checked),
                    new XAttribute("CoverText", txtDescription.Text),
                    new XAttribute("ClientName", txtClientName.Text),
                    new XAttribute("PreparedBy", txtPreparedBy.Text),
                    new XAttribute("CustomLogo", txtCustomLogo.Text),
                    new XAttribute("IncludeUserFile", chkIncludeFile.Checked),
                    new XAttribute("IncludeOverallAttendance", chkOverAllAttendance.Checked),
                    new XAttribute("IncludeNodeSummary", chkNodeSummary.Checked),
                    new XAttribute("IncludeRiskMatrix", chkIncludeRiskMatrix.Checked),
                    new XAttribute("IncludeWaterMark", chkIncludeWatermark.Checked),
                    new XAttribute("WaterMarkText", txtWatermark.Text),
                    new XAttribute("RiskMatrixTitle", txtRiskMatrixTitle.Text),
                    new XAttribute("RiskMatrixDescription", txtRiskMatrixDescription.Text));
                xmlRoot.Add(appSettings);
                var userFile = new XElement("UserFiles");
                // Only rows whose UserFile cell is non-empty and names a file that exists are
                // saved; blank rows and missing files are dropped.
                foreach (DataGridViewRow row in grdUserFiles.Rows)
                {
                    if (GetValueIfNull(row.Cells["UserFile"].Value, "").ToString() != "" && File.Exists(row.Cells["UserFile"].Value.ToString()))
                    {
                        var xfile = new XElement("File");
                        xfile.Add(new XElement("FileName", row.Cells["UserFile"].Value.ToString()));
                        xfile.Add(new XElement("Title", GetValueIfNull(row.Cells["Title"].Value, "").ToString()));
                        xfile.Add(new XElement("Subtitle", GetValueIfNull(row.Cells["Subtitle"].Value, "").ToString()));
                        // FitImage is stored as "True" or "False" text; the loader lower-cases it
                        // and compares it with "true".
                        xfile.Add(new XElement("FitImage", GetValueIfNull(row.Cells["FitImage"].Value, false).ToString()));
                        userFile.Add(xfile);
                    }
                }
                xmlRoot.Add(userFile);
                xmlRoot.Save(file);
            }
            catch (Exception ex)
            {
                global::Helpers.Global.writeLog("Error in ", true, ex);
            }
            // The column tree is saved even when writing ReportConfig.xml failed, because this
            // call sits outside the try.
            SaveTree(lstColumns);
        }
        /// <summary>
        /// Saves the tree's top-level nodes to an XML file named after the control, such as
        /// lstColumns.xml, as Node elements carrying Text and Checked attributes. Child nodes are
        /// not written.
        /// </summary>
        public void SaveTree(TreeView tree)
        {
            try
            {
                var filename = System.IO.Path.Combine(Path.GetFolder(), tree.Name + ".xml");
                if (System.IO.File.Exists(filename))
                    System.IO.File.Delete(filename);
                using (Stream s = File.Open(filename, FileMode.Create))
                {
                    var xNodes = new XElement("Nodes",
                        tree.Nodes.Cast<TreeNode>().Select(n => new XElement("Node",
                            new XAttribute("Text", n.Text ?? ""),
                            new XAttribute("Checked", n.Checked))));
                    xNodes.Save(s);
                }
            }
            catch (Exception ex)
            {
                global::Helpers.Global.writeLog("Error in SaveTree", true, ex);
            }
        }
        /// <summary>
        /// Restores the options saved by SaveReportConfig. It does nothing when ReportConfig.xml is
        /// absent, and a read error is swallowed, leaving the controls as they are. Afterwards it
        /// adds any option tab pages whose checkbox ended up checked and loads the column tree.
        /// </summary>
        private void LoadReportOptions()
        {
            var file = System.IO.Path.Combine(Path.GetFolder(), "ReportConfig.xml");
            if (!File.Exists(file))
                return;

            try
            {
                XElement root = XElement.Load(file);
                // The grid is emptied first, so loading twice does not duplicate rows. A saved
                // file that no longer exists on disk is skipped.
                grdUserFiles.Rows.Clear();
                var appSettings = root.Element("Settings");
                XElement userFile = root.Element("UserFiles");
                if (userFile != null)
                {
                    foreach (XElement el in userFile.Elements("File"))
                    {
                        if (File.Exists(el.Element("FileName").Value))
                        {
                            grdUserFiles.Rows.Add();
                            // Count - 2 addresses the row just added, which sits before the grid's
                            // trailing new-row entry.
                            DataGridViewRow row = grdUserFiles.Rows[grdUserFiles.Rows.Count - 2];
                            row.Cells["UserFile"].Value = el.Element("FileName").Value;
                            row.Cells["Title"].Value = el.Element("Title").Value;
                            row.Cells["Subtitle"].Value = el.Element("Subtitle").Value;
                            row.Cells["FitImage"].Value = el.Element("FitImage").Value.ToLower() == "true";
                            grdUserFiles.NotifyCurrentCellDirty(true);
                            grdUserFiles.NotifyCurrentCellDirty(false);
                        }
                    }
                }
                var element = root.Element("options");
                            if (element != null)
                {
                    // TryParse accepts "True" and "false" in any letter case; a value it cannot
                    // parse leaves the checkbox unchanged.
                    if (Boolean.TryParse(element.Attribute("ProjectScope").Value, out bool b))
                    {
                        chkProjectScope.Checked = b;
                    }
                    if (Boolean.TryParse(element.Attribute("PastIncidentReview").Value, out b))
                    {
                        chkPastIncidentReview.Checked = b;
                    }
                    if (Boolean.TryParse(element.Attribute("MOCReview").Value, out b))
                    {
                        chkMOCReview.Checked = b;
                    }
                    if (Boolean.TryParse(element.Attribute("IncludeAttendance").Value, out b))
                    {
                        chkIncludeAttendance.Checked = b;
                    }
                    if (Boolean.TryParse(element.Attribute("IncludeAttendanceExperience").Value, out b))
                    {
                        chkIncludeTeamExperience.Checked = b;
                    }
                    if (Boolean.TryParse(element.Attribute("IncludeCover").Value, out b))
                    {
                        chkIncludeCoverPage.Checked = b;
                    }
                    if (Boolean.TryParse(element.Attribute("IncludeUserFile").Value, out b))
                    {
                        chkIncludeFile.Checked = b;
                    }
                    if (Boolean.TryParse(element.Attribute("IncludeDisclaimer").Value, out b))
                    {
                        chkIncludeDisclaimer.Checked = b;
                    }
                    if (Boolean.TryParse(element.Attribute("IncludeOverallAttendance").Value, out b))
                    {
                        chkOverAllAttendance.Checked = b;
                    }
                    if (Boolean.TryParse(element.Attribute("IncludeNodeSummary").Value, out b))
                    {
                        chkNodeSummary.Checked = b;
                    }
                    if (Boolean.TryParse(element.Attribute("IncludeRiskMatrix").Value, out b))
                    {
                        chkIncludeRiskMatrix.Checked = b;
                    }
                    if (Boolean.TryParse(element.Attribute("IncludeWaterMark").Value, out b))
                    {
                        chkIncludeWatermark.Checked = b;
                    }
                    // Text fields are applied only when their attribute is present, so an older
                    // file keeps the current text.
                    if (element.Attribute("CoverText") != null)
                    {
                        txtDescription.Text = element.Attribute("CoverText").Value;
                    }
                    if (element.Attribute("CustomLogo") != null)
                    {
                        txtCustomLogo.Text = element.Attribute("CustomLogo").Value;
                    }
                    if (element.Attribute("RiskMatrixTitle") != null)
                    {
                        txtRiskMatrixTitle.Text = element.Attribute("RiskMatrixTitle").Value;
                    }
                    if (element.Attribute("RiskMatrixDescription") != null)
                    {
                        txtRiskMatrixDescription.Text = element.Attribute("RiskMatrixDescription").Value;
                    }
                    if (element.Attribute("WaterMarkText") != null)
                    {
                        txtWatermark.Text = element.Attribute("WaterMarkText").Value;
                    }
                    if (element.Attribute("ClientName") != null)
                    {
                        txtClientName.Text = element.Attribute("ClientName").Value;
                    }
                    if (element.Attribute("PreparedBy") != null)
                    {
                        txtPreparedBy.Text = element.Attribute("PreparedBy").Value;
                    }
                }
            }
            catch
            {
            }
            // Setting Checked during loading raises CheckedChanged only when the value actually
            // changes, so pages are also added here. The Contains checks stop a page that the
            // handler already inserted from being added twice.
            if (chkIncludeRiskMatrix.Checked && !pgPHAGlobalOptions.TabPages.Contains(pgRiskMatrix))
                pgPHAGlobalOptions.TabPages.Add(pgRiskMatrix);

            if (chkIncludeCoverPage.Checked && !pgPHAGlobalOptions.TabPages.Contains(pgCoverPage))
                pgPHAGlobalOptions.TabPages.Add(pgCoverPage);

            if (chkIncludeFile.Checked && !pgPHAGlobalOptions.TabPages.Contains(pgUserDefinedFile))
                pgPHAGlobalOptions.TabPages.Add(pgUserDefinedFile);

            LoadTree(lstColumns);
        }
        /// <summary>
        /// Fills the tree from its saved XML file, falling back to the default _nodSummaryColumns
        /// list, all unchecked, when the file is missing, unreadable or holds a different number of
        /// nodes. If the node summary is enabled and any column is checked, it checks
        /// btnSelectColumns, whose handler slides the column panel open.
        /// </summary>
        public void LoadTree(TreeView tree)
        {
            var filename = System.IO.Path.Combine(Path.GetFolder(), tree.Name + ".xml");
            lstColumns.Nodes.Clear();

            if (!File.Exists(filename))
            {
                foreach (string col in _nodSummaryColumns)
                {
                    tree.Nodes.Add(col);
                }

                return;
            }
            using (Stream s = File.Open(filename, FileMode.Open))
            {
                tree.Nodes.Clear();
                List<TreeNode> lstNodes = new List<TreeNode>();
                try
                {
                    XElement xNodes = XElement.Load(s);
                    foreach (XElement el in xNodes.Elements("Node"))
                    {
                        // A missing Text attribute becomes an empty label, and a missing Checked
                        // attribute becomes unchecked.
                        TreeNode node = new TreeNode((string)el.Attribute("Text") ?? "");
                        node.Checked = (bool?)el.Attribute("Checked") ?? false;
                        lstNodes.Add(node);
                    }
                }
                catch (Exception ex)
                {
                    // A parse error discards any nodes already read, so a half-read file is never
                    // shown.
                    lstNodes.Clear();
                    global::Helpers.Global.writeLog("Error in LoadTree", true, ex);
                }
                TreeNode[] tn = lstNodes.ToArray();
                tree.Nodes.AddRange(tn);
            }
            // A saved file whose node count differs from the current column list is replaced by
            // the defaults. For example, 8 saved nodes against 9 columns resets all 9 to
            // unchecked.
            if (tree.Nodes.Count != _nodSummaryColumns.Count)
            {
                tree.Nodes.Clear();
                foreach (string col in _nodSummaryColumns)
                {
                    tree.Nodes.Add(col);
                }

                return;
            }

            if (chkNodeSummary.Checked)
            {
                foreach (TreeNode node in tree.Nodes)
                {
                    if (node.Checked)
                    {
                        btnSelectColumns.Checked = true;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Collects the sheet names to print, clears old temporary PDFs and PNGs, switches to the
        /// output tab, saves the options, then starts the PHA report work. Nothing runs if no sheet
        /// qualifies.
        /// </summary>
        private void btnGeneratePHAGlobalReport_Click(object sender, EventArgs e)
        {
            ClearTemp();
            PHAReportGenerator.PHAReportOptions options = new PHAReportGenerator.PHAReportOptions();
            options.NodesToPrint = new ArrayList();
            foreach (TreeNode node in treNodes.Nodes)
            {
                // && binds tighter than ||, so with optAllSheetsAtOnce checked every node is taken
                // whatever its check state. Otherwise only checked nodes are taken, and only when
                // optOnlySelectedSheets is checked.
                if (node.Checked && optOnlySelectedSheets.Checked || optAllSheetsAtOnce.Checked)
                {
                    options.NodesToPrint.Add(node.Text);
                }
            }
            if (options.NodesToPrint.Count == 0)
            {
                Messenger.Warning("Please select at least one node.");
                return;
            }
            // The configuration is saved before DoPHAWork, so the options used for this run are
            // the ones restored next time.
            pgPHAGlobal.SelectedTabPage = pgPHAGlobalOutput;
            SaveReportConfig();
            DoPHAWork();
        }
        /// <summary>
        /// Sets LoadBehavior for the PHAGlobal Excel add-in under HKCU: 3 loads it at Office
        /// startup, 2 leaves it unloaded. The key name is tried both with and without the ® sign.
        /// </summary>
        private void EnableDisablePHAGlobalIfExisting(bool Enabled)
        {
            RegistryKey rk = Registry.CurrentUser;
            try
            {
                // OpenSubKey returns null when the key is missing; the resulting exception is
                // logged. Each variant has its own try, so a missing first key does not stop the
                // second attempt.
                RegistryKey rk1 = rk.OpenSubKey(@"Software\Microsoft\Office\Excel\Addins\PHAGlobal®", true);
                rk1.SetValue("LoadBehavior", (Enabled ? "3" : "2"), RegistryValueKind.DWord);
                rk1.Close();
            }
            catch (Exception ex)
            {
                global::Helpers.Global.writeLog("Error in EnableDisablePHAGlobalIfExisting", true, ex);
            }
            try
            {
                RegistryKey rk2 = rk.OpenSubKey(@"Software\Microsoft\Office\Excel\Addins\PHAGlobal", true);
                rk2.SetValue("LoadBehavior", (Enabled ? "3" : "2"), RegistryValueKind.DWord);
                rk2.Close();
            }
            catch (Exception ex)
            {
                global::Helpers.Global.writeLog("Error in EnableDisablePHAGlobalIfExisting", true, ex);
            }
            rk.Close();
        }
        /// <summary>
        /// Same as the PHAGlobal version, for the ioAuditor add-in key with and without the ™ sign.
        /// </summary>
        private void EnableDisableioAuditorIfExisting(bool Enabled)
        {
            RegistryKey rk = Registry.CurrentUser;
            try
            {
                RegistryKey rk1 = rk.OpenSubKey(@"Software\Microsoft\Office\Excel\Addins\ioAuditor™", true);
                rk1.SetValue("LoadBehavior", (Enabled ? "3" : "2"), RegistryValueKind.DWord);
                rk1.Close();
            }
            catch (Exception ex)
            {
                global::Helpers.Global.writeLog("Error in EnableDisableioAuditorIfExisting", true, ex);
            }
            try
            {
                RegistryKey rk2 = rk.OpenSubKey(@"Software\Microsoft\Office\Excel\Addins\ioAuditor", true);
                rk2.SetValue("LoadBehavior", (Enabled ? "3" : "2"), RegistryValueKind.DWord);
                rk2.Close();
            }
            catch (Exception ex)
            {
                global::Helpers.Global.writeLog("Error in EnableDisableioAuditorIfExisting", true, ex);
            }
            rk.Close();

        }
        /// <summary>
        /// Deletes every .pdf and .png in Path.GetFolder(), not only the files named by
        /// SetTempPdfFileName. ReportConfig.xml and the tree XML files there are kept.
        /// </summary>
        private void ClearTemp()
        {
            string path = Path.GetFolder();
            foreach (var file in Directory.GetFiles(path, "*.pdf"))
            {
                Global.SafeDelete(file);
            }
            foreach (var file in Directory.GetFiles(path, "*.png"))
            {
                Global.SafeDelete(file);
            }
        }
        /// <summary>
        /// Gives each report section a temporary PDF path in Path.GetFolder().
        /// </summary>
        private void SetTempPdfFileName()
        {
            // One GUID is shared by all names, so the files of one run carry the same suffix, such
            // as "PSI-<guid>.pdf" and "TOC-<guid>.pdf", and do not clash with an earlier run's
            // files.
            string unique = System.Guid.NewGuid().ToString();
            string path = Path.GetFolder();
            projectScopePdf = System.IO.Path.Combine(path, "Project Scope-" + unique + ".pdf");
            psiCheckListPdf = System.IO.Path.Combine(path, "PSI-" + unique + ".pdf");
            phaQAQCPdf = System.IO.Path.Combine(path, "PHAQAQC-" + unique + ".pdf");
            pastIncidentPdf = System.IO.Path.Combine(path, "Past Incident-" + unique + ".pdf");
            mocReviewPdf = System.IO.Path.Combine(path, "MOC-" + unique + ".pdf");
            riskMatrixPdf = System.IO.Path.Combine(path, "RM-" + unique + ".pdf");
            dustCalculatorPdf = System.IO.Path.Combine(path, "DC-" + unique + ".pdf");
            attendanceExperiencePdf = System.IO.Path.Combine(path, "Attendance Experience-" + unique + ".pdf");
            overallAttendancePdf = System.IO.Path.Combine(path, "overall Attendance-" + unique + ".pdf");
            nodeSummaryPdf = System.IO.Path.Combine(path, "Node Summary-" + unique + ".pdf");
            nodesPdf = System.IO.Path.Combine(path, "Nodes-" + unique + ".pdf");
            userFilesPdf = System.IO.Path.Combine(path, "User Files-" + unique + ".pdf");
            tableOfContentsPdfTemp = System.IO.Path.Combine(path, "Temp TOC-" + unique + ".pdf");
            tableOfContentsPdf = System.IO.Path.Combine(path, "TOC-" + unique + ".pdf");
            recommendationSummaryPdf = System.IO.Path.Combine(path, "Recommendation Summary-" + unique + ".pdf");
        }

        /// <summary>
        /// Sets every top-level study node to the state of chkSelectAll; child nodes are not
        /// changed.
        /// </summary>
        private void chkSelectAllNodes_CheckedChanged(object sender, EventArgs e)
        {
            foreach (TreeNode node in treNodes.Nodes)
            {
                node.Checked = chkSelectAll.Checked;
            }
        }

        /// <summary>
        /// Team experience can be chosen only when attendance is included and _hasTeamExperience is
        /// set. It is unchecked on every change, so toggling attendance always clears it.
        /// </summary>
        private void chkIncludeAttendance_CheckedChanged(object sender, EventArgs e)
        {
            chkIncludeTeamExperience.Enabled = chkIncludeAttendance.Checked && _hasTeamExperience;
            chkIncludeTeamExperience.Checked = false;
        }

        /// <summary>
        /// Removing the study also clears its nodes, which allows a new study to be selected.
        /// </summary>
        private void btnRemovePHAGlobalStudy_Click(object sender, EventArgs e)
        {
            lstPHAGlobal.Items.Clear();
            treNodes.Nodes.Clear();
        }



        /// <summary>
        /// Turning the node summary off unchecks btnSelectColumns, whose handler collapses the
        /// column panel. The summary section is then added to or removed from the report-order
        /// tree.
        /// </summary>
        private void chkNodeSummary_CheckedChanged(object sender, EventArgs e)
        {
            btnSelectColumns.Enabled = chkNodeSummary.Checked;
            if (!chkNodeSummary.Checked)
                btnSelectColumns.Checked = false;

            CheckBoxCheckChanged(sender, e);
        }
        private void CheckBoxCheckChanged(object sender, EventArgs e)
        {
            AddOrRemoveNode(_rptProjectInfoRoot, (CheckBox)sender);
        }
        /// <summary>
        /// Slides the column panel open to 220 pixels in 5-pixel steps and closed in 10-pixel
        /// steps. DoEvents repaints between steps; opening from 0 takes 44 steps.
        /// </summary>
        private void btnSelectColumns_CheckedChanged(object sender, EventArgs e)
        {
            if (btnSelectColumns.Checked)
            {
                lstColumns.Visible = true;
                while (lstColumns.Width < 220)
                {
                    Application.DoEvents();
                    lstColumns.Width += 5;
                }
            }
            else
            {
                while (lstColumns.Width > 0)
                {
                    Application.DoEvents();
                    lstColumns.Width -= 10;
                }
                lstColumns.Visible = false;
            }
        }
        private void chkIncludeWatermark_CheckedChanged(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Client name and prepared-by fields are editable only while the disclaimer is included.
        /// </summary>
        private void chkIncludeDisclaimer_CheckedChanged(object sender, EventArgs e)
        {
            txtPreparedBy.Enabled = chkIncludeDisclaimer.Checked;
            txtClientName.Enabled = chkIncludeDisclaimer.Checked;
        }

        /// <summary>
        /// The risk-matrix page goes in at tab position 1, and its section is kept in step with the
        /// report-order tree.
        /// </summary>
        private void chkIncludeRiskMatrix_CheckedChanged(object sender, EventArgs e)
        {
            if (chkIncludeRiskMatrix.Checked)
                pgPHAGlobalOptions.TabPages.Insert(1, pgRiskMatrix);  // Index may vary.
            else                           // Remove page.
                pgPHAGlobalOptions.TabPages.Remove(pgRiskMatrix);
            AddOrRemoveNode(_rptProjectInfoRoot, (CheckBox)sender);
        }

        /// <summary>
        /// The user-file page is always appended as the last tab.
        /// </summary>
        private void chkIncludeFile_CheckedChanged(object sender, EventArgs e)
        {
            if (chkIncludeFile.Checked)
                pgPHAGlobalOptions.TabPages.Insert(pgPHAGlobalOptions.TabPages.Count, pgUserDefinedFile);  // Index may vary.
            else                           // Remove page.
                pgPHAGlobalOptions.TabPages.Remove(pgUserDefinedFile);
            AddOrRemoveNode(_rptProjectInfoRoot, (CheckBox)sender);
        }

        private void chkIncludeCoverPage_CheckedChanged(object sender, EventArgs e)
        {
            if (chkIncludeCoverPage.Checked)
                pgPHAGlobalOptions.TabPages.Insert(1, pgCoverPage);  // Index may vary.
            else                           // Remove page.
                pgPHAGlobalOptions.TabPages.Remove(pgCoverPage);
            AddOrRemoveNode(_rptProjectInfoRoot, (CheckBox)sender);
        }
        /// <summary>
        /// Treats both null and DBNull.Value as missing, for example GetValueIfNull(DBNull.Value,
        /// "") returns "". Grid cells may hold either.
        /// </summary>
        public static object GetValueIfNull(object fval, object fValIfNull)
        {
            if (fval == null) return fValIfNull;
            if (fval == DBNull.Value) return fValIfNull;
            return fval;
        }
        /// <summary>
        /// Adds a section node named after the checkbox under theParent when the box is checked,
        /// and removes it when unchecked. Nothing changes when theParent is null, but the first
        /// root of treReportOrder is still scrolled into view.
        /// </summary>
        private void AddOrRemoveNode(TreeNode theParent, CheckBox theCheckBox)
        {
            if (theParent != null)
            {
                if (theCheckBox.Checked)
                {
                    // TabIndex is only the default position; the _reportOrder lookup below
                    // replaces it.
                    int newIndex = theCheckBox.TabIndex;
                    if (_reportOrder.Contains(theCheckBox.Name))
                    {
                        newIndex = _reportOrder.IndexOf(theCheckBox.Name);
                        // Controls.Find searches nested controls too. "&&" is turned into "&"
                        // because WinForms shows a literal ampersand for "&&". For example, if
                        // _reportOrder holds A, B and C, checking C while only A's node is present
                        // gives index 1.
                        var before = _reportOrder.GetRange(0, newIndex).Cast<string>().SelectMany(name => Controls.Find(name, true))
                            .Select(box => box.Text.Replace("&&", "&")).ToList();
                        newIndex = theParent.Nodes.Cast<TreeNode>().Count(node => before.Contains(node.Text));
                    }
                    // A checkbox named in _reportOrder goes in after the sections listed that come
                    // before it in that list. Other checkboxes use their TabIndex, which has to be
                    // no greater than the parent's current node count, or Insert throws.
                    var newNodeItm = theParent.Nodes.Insert(newIndex, theCheckBox.Text.Replace("&&", "&"));
                    // The cover-page and user-file sections are tagged "FIXED"; other sections are
                    // tagged with their display text. Then "|" and the checkbox Tag, or "" if
                    // none, are appended, for example "FIXED|" or "MOC Review|x".
                    newNodeItm.Tag = theCheckBox.Name == chkIncludeCoverPage.Name ? "FIXED" : theCheckBox.Name == chkIncludeFile.Name ? "FIXED" : theCheckBox.Text.Replace("&&", "&");
                    newNodeItm.Tag += "|" + GetValueIfNull(theCheckBox.Tag, "");
                }
                else
                {
                    // The node to remove is found by its display text in treReportOrder and then
                    // removed from theParent.
                    TreeNode node = GetTreeNodeByText(treReportOrder, theCheckBox.Text.Replace("&&", "&"));
                    if (node != null)
                    {
                        theParent.Nodes.Remove(node);
                    }
                }
                theParent.ExpandAll();
            }
            treReportOrder.Nodes[0].EnsureVisible();
        }
        /// <summary>
        /// These handlers all do the same thing: keep each section checkbox's node in the
        /// report-order tree in step with its check state.
        /// </summary>
        private void chkPSIChecklist_CheckedChanged(object sender, EventArgs e)
        {
            AddOrRemoveNode(_rptProjectInfoRoot, (CheckBox)sender);
        }
        private void chkPHAQAQC_CheckedChanged(object sender, EventArgs e)
        {
            AddOrRemoveNode(_rptProjectInfoRoot, (CheckBox)sender);
        }
        private void chkPastIncidentReview_CheckedChanged(object sender, EventArgs e)
        {
            AddOrRemoveNode(_rptProjectInfoRoot, (CheckBox)sender);
        }
        private void chkMOCReview_CheckedChanged(object sender, EventArgs e)
        {
            AddOrRemoveNode(_rptProjectInfoRoot, (CheckBox)sender);
        }
        private void chkProjectScope_CheckedChanged(object sender, EventArgs e)
        {
            AddOrRemoveNode(_rptProjectInfoRoot, (CheckBox)sender);
        }
        private void chkOverAllAttendance_CheckedChanged(object sender, EventArgs e)
        {
            AddOrRemoveNode(_rptProjectInfoRoot, (CheckBox)sender);
        }
    }
}

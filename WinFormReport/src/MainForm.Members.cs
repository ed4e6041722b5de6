using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using calnoVio.ioUnit;
using calnoVio.Report;
using calnoVio.Report.Common;
using calnoVio.ReportCommon;
using calnoVio.ScObj;
using WinFormReport.Helpers;
using WinFormReport.lanneTec;

namespace WinFormReport
{
    /// <summary>
    /// The members MainForm's pieces and designer call: model and graph state, run buttons, file
    /// checks, the audit run, the report runs into calnoVio.Report's Worker, and the designer-wired handlers.
    /// </summary>
    public partial class MainForm
    {
        #region Models and graphs

        /// <summary>Model name to its radio button, from the buttons' GraphOptions tags.</summary>
        private void InitModelRbList()
        {
            SetRadioButtonTags();
            Model_Name_Selection.Clear();
            foreach (RadioButton rbtn in ControlsOf<RadioButton>(tabModels))
            {
                if (rbtn.Tag is int idx && calnoVio.Report.Common.Constants.Model_Name_Index_Dict.TryGetValue(idx, out string model))
                    Model_Name_Selection[model] = rbtn;
            }
        }

        /// <summary>Model name to its graph tab, from the tabs' GraphOptions tags.</summary>
        private void InitModelTabList()
        {
            SetTabTags();
            Model_TabName_Selection.Clear();
            foreach (TabPage tab in ControlsOf<TabPage>(tabModels))
            {
                if (tab.Tag is int idx && calnoVio.Report.Common.Constants.Model_Name_Index_Dict.TryGetValue(idx, out string model))
                    Model_TabName_Selection[model] = tab;
            }
        }

        private static IEnumerable<T> ControlsOf<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T match) yield return match;
                foreach (T inner in ControlsOf<T>(child)) yield return inner;
            }
        }

        /// <summary>Model buttons are enabled only by EnableGraphs, for the models the project holds.</summary>
        public void GrayOutGraphicRadioButtons()
        {
            foreach (RadioButton rbtn in Model_Name_Selection.Values)
                rbtn.Enabled = false;
        }

        public void GrayOutGraphicTabs()
        {
            foreach (TabPage tab in Model_TabName_Selection.Values)
                tab.Enabled = false;
        }

        /// <summary>True enables the graph group and the select/clear-all buttons; false disables them.</summary>
        public void EnableGraphsGroupBox(bool enable)
        {
            graphSettingControl.EnableGraphGroupBox(enable);
            btnSelectAllModels.Enabled = enable;
            btnClearAllModels.Enabled = enable;
            btnSelectAllModels.BackColor = btnSelectAllModels.Enabled ? Global.layout.buttonBGColor : Color.FromArgb(240, 240, 240);
            btnClearAllModels.BackColor = btnClearAllModels.Enabled ? Global.layout.buttonBGColor : Color.FromArgb(240, 240, 240);
        }

        /// <summary>
        /// Enables the buttons and tabs of the models the selected project (or, from SuperChems,
        /// its file) holds, and checks the first enabled model.
        /// </summary>
        public void EnableGraphs(bool bStartedFromSuperChems = false)
        {
            string selectedFile = bStartedFromSuperChems ? corFile ?? strSelectedItem : strSelectedItem;
            GrayOutGraphicRadioButtons();
            GrayOutGraphicTabs();
            strListCurModels = new List<string>();
            if (string.IsNullOrEmpty(selectedFile) || !File.Exists(selectedFile))
            {
                EnableGraphsGroupBox(false);
                return;
            }
            if (!SuperHelper.HasDb || SuperHelper.Db.FileName != selectedFile)
                SuperHelper.SetDb(selectedFile, true);
            strListCurModels = LoadProjModelList(selectedFile);
            foreach (string model in strListCurModels)
            {
                if (Model_Name_Selection.TryGetValue(model, out RadioButton rbtn)) rbtn.Enabled = true;
                if (Model_TabName_Selection.TryGetValue(model, out TabPage tab)) tab.Enabled = true;
            }
            RadioButton next = FindEnabledRadioButon(tabModels.SelectedTab ?? (Control)tabModels);
            EnableGraphsGroupBox(next != null);
            if (next != null) next.Checked = true;
        }

        private void ModelTabSelected(TabPage page)
        {
            if (page == null) return;
            RadioButton rbtn = FindSelectedRadioButon(page) ?? FindEnabledRadioButon(page);
            if (rbtn != null) ModelRadioButtonChanged(rbtn);
        }

        private void tabModels_Selected(object sender, TabControlEventArgs e) => ModelTabSelected(e.TabPage);
        private void tabFlowModelControl_Selected(object sender, TabControlEventArgs e) => ModelTabSelected(e.TabPage);
        private void tabNetFlowControl_Selected(object sender, TabControlEventArgs e) => ModelTabSelected(e.TabPage);
        private void tabDisperseModelControl_Selected(object sender, TabControlEventArgs e) => ModelTabSelected(e.TabPage);
        private void tabBurnModelControl_Selected(object sender, TabControlEventArgs e) => ModelTabSelected(e.TabPage);
        private void tabExplodeModelControl_Selected(object sender, TabControlEventArgs e) => ModelTabSelected(e.TabPage);

        private void cmbCompoundCount_SelectedIndexChanged(object sender, EventArgs e) =>
            global::Helpers.Global.strSelNumCompounds = cmbCompoundCount.Text;
        private void cmbCompoundCountMugf_SelectedIndexChanged(object sender, EventArgs e) =>
            global::Helpers.Global.strSelNumCompoundsMugf = cmbCompoundCountMugf.Text;
        private void cmbCompoundCountM2p_SelectedIndexChanged(object sender, EventArgs e) =>
            global::Helpers.Global.strSelNumCompoundsM2p = cmbCompoundCountM2p.Text;

        /// <summary>The PRV lift charts of calnoVio.Report's Worker are drawn when these are checked.</summary>
        private void OverP_CheckedChanged(object sender, EventArgs e) =>
            global::Helpers.Global.bLiftvsOp = chkLiftVsOverp.Checked;
        private void BackP_CheckChanged(object sender, EventArgs e) =>
            global::Helpers.Global.bLiftvsBackp = chkLiftVsBackp.Checked;

        private void graphSettingControl_Load(object sender, EventArgs e) { }
        private void groupBox8_Enter(object sender, EventArgs e) { }

        #endregion

        #region Settings

        /// <summary>0 small, 1 medium (the default), 2 large, 3 extra large, from the size buttons the combo keeps in step.</summary>
        private int GetFontSizeType()
        {
            if (rbtnSmall.Checked) return 0;
            if (rbtnLarge.Checked) return 2;
            if (rbtnExtra.Checked) return 3;
            return 1;
        }

        /// <summary>Selects the cover font size in the combo, which sets the size buttons; unknown values give medium.</summary>
        private void SetFontSizeType(int n)
        {
            cmbCoverFontSize.SelectedIndex = n >= 0 && n <= 3 ? n : 1;
        }

        public UnitSystem GetCurrentSelectedUnits()
        {
            if (rbtnSiUnit.Checked) return UnitSystem.Si;
            if (rbtnEnglishUnit.Checked) return UnitSystem.English;
            if (rbtnMetricUnit.Checked) return UnitSystem.Metric;
            if (rbtnScUnit.Checked) return UnitSystem.SuperChems;
            if (rbtnUserUnits.Checked) return UnitSystem.UserDefined;
            return UnitSystem.Other;
        }

        /// <summary>Puts the options back to the form's start values.</summary>
        private void DefaultSettings_Click(object sender, EventArgs e)
        {
            uiSettings = new UISettings();
            cmbReportMethod.SelectedIndex = 0;
            cmbUnits.SelectedIndex = 0;
            cmbCoverFontSize.SelectedIndex = 1;
            cmbSigDigits.SelectedIndex = 1;
            CustomAuthorString = CustomClientString = CustomSupervisorString = null;
            graphSettingControl.SetReportOptions(uiSettings.FixedOptions);
            if (currentRadioButton?.Tag is int idx) graphSettingControl.SetIndex(idx);
        }

        private void chkSaveSettings_CheckedChanged(object sender, EventArgs e) =>
            _chkSaveSettings = chkSaveSettings.Checked;

        private void btnViewChangeUnit_Click(object sender, EventArgs e) => linkUnit_LinkClicked(sender, null);

        /// <summary>The Excel spec sheets come only with the spec sheet report.</summary>
        private void chkSpecSheet_CheckedChanged(object sender, EventArgs e)
        {
            chkSpecSheetExcel.Enabled = chkSpecSheet.Checked;
            if (!chkSpecSheet.Checked) chkSpecSheetExcel.Checked = false;
        }

        private void rbtnReportMethod_ShowSelection(object sender, EventArgs e)
        {
        }

        #endregion

        #region Files and run state

        /// <summary>Disables the input and run buttons while a job runs, and enables them after.</summary>
        private void ToggleRunButtons(bool enable)
        {
            foreach (Control c in new Control[] { btnCreateReports, btnDiscussionList, btnPrepare, btnViewFileInfo, btnAnalytics,
                btnAdd, btnRemove, btnRemoveAll, btnSelectAll, btnDir, btnDefaultSettings, listFiles })
                c.Enabled = enable && (c != listFiles || !isFromSuperChems);
        }

        /// <summary>
        /// Fills files with the selected projects. False, with a warning, when none is selected
        /// or one no longer exists.
        /// </summary>
        private bool CheckGetFiles(List<string> files)
        {
            files.AddRange(listFiles.SelectedItems.Cast<object>().Select(item => item.ToString()));
            if (files.Count == 0)
            {
                Messenger.Warning(this, "Please select at least one SuperChems™ file!");
                return false;
            }
            string missing = files.FirstOrDefault(file => !File.Exists(file));
            if (missing != null)
            {
                Messenger.Warning(this, string.Format("The file {0} does not exist!", missing));
                files.Clear();
                return false;
            }
            return true;
        }

        /// <summary>A new selection opens its project and refreshes the models and drawings it offers.</summary>
        private void ProcessFileSelection()
        {
            if (!string.IsNullOrEmpty(strSelectedItem))
            {
                try
                {
                    EnableGraphs();
                }
                catch (Exception ex)
                {
                    log.Warn("Cannot read the models of " + strSelectedItem, ex);
                }
                CheckPSFlowExists();
                CheckPFDExists();
            }
            bShowPSOCustomInfoDlg = true;
        }

        private void listFiles_SelectedValueChanged(object sender, EventArgs e)
        {
        }

        private static string GetFileSize(string file)
        {
            double size = new FileInfo(file).Length;
            string[] units = { "bytes", "KB", "MB", "GB" };
            int u = 0;
            for (; size >= 1024 && u < units.Length - 1; u++) size /= 1024;
            return string.Format("{0:0.##} {1}", size, units[u]);
        }

        /// <summary>Shows a message from any thread, on the form's own.</summary>
        private void ShowMessage(string text, string caption, MessageBoxIcon icon)
        {
            if (InvokeRequired)
                Invoke(new Action(() => ShowMessage(text, caption, icon)));
            else
                Messenger.Show(this, text, caption, MessageBoxButtons.OK, icon);
        }

        /// <summary>The ioXpress check ended without a read log to send.</summary>
        private void NotifyUser()
        {
            AddMessage("ioXpress check finished: no read log was written.");
            log.Warn("ioXpress check finished without a read log");
        }

        /// <summary>Opens the discussion list just made, or else the reports of the input files.</summary>
        private void btnView_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(discussionListFile))
            {
                WinFormReport.Helpers.Global.ShowFile(this, discussionListFile);
                return;
            }
            foreach (string file in uiSettings.InputFiles ?? new List<string>())
                foreach (string output in GetOutputFileNames(file).Where(File.Exists))
                    WinFormReport.Helpers.Global.ShowFile(this, output);
        }

        private void btnOpenFolder_Click(object sender, EventArgs e) => WinFormReport.Helpers.Global.ShowFile(this, cmbDir.Text.Trim());

        /// <summary>Saves the results of the last audit as a tab-separated file.</summary>
        private void btnExportAudit_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "Text files (*.txt)|*.txt", FileName = "Audit.txt" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                var lines = new List<string> { "File\tResult\tOK" };
                foreach (Global.auditResult result in Global.auditList ?? new ArrayList())
                    lines.Add(string.Join("\t", result.filename, result.result, result.isOK));
                File.WriteAllLines(dialog.FileName, lines);
            }
        }

        private void picAbout_Click(object sender, EventArgs e)
        {
            using (var aboutForm = new AboutForm())
                aboutForm.ShowDialog(this);
        }

        /// <summary>The field group that needs attention flashes six times.</summary>
        private void tmrBlink_Tick(object sender, EventArgs e)
        {
            tmrBlink.Tag = (tmrBlink.Tag as int? ?? 0) + 1;
            if (_boxToBlink != null)
                _boxToBlink.BackColor = (int)tmrBlink.Tag % 2 == 1 ? Color.Yellow : SystemColors.Control;
            if ((int)tmrBlink.Tag >= 12)
            {
                tmrBlink.Enabled = false;
                tmrBlink.Tag = 0;
                if (_boxToBlink != null) _boxToBlink.BackColor = SystemColors.Control;
            }
        }

        /// <summary>An analytics run is cancelled by its caller creating the cancel file.</summary>
        private void tmrCancelListener_Tick(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Global.analyticsCancelFile) || !File.Exists(Global.analyticsCancelFile)) return;
            Global.SafeDelete(Global.analyticsCancelFile);
            if (bwDiscussionList.IsBusy) bwDiscussionList.CancelAsync();
        }

        #endregion

        #region Jobs

        /// <summary>
        /// The analytics discussion list of the selected projects, with the columns chosen for
        /// analytics, into the output folder.
        /// </summary>
        private void btnAnalytics_Click(object sender, EventArgs e)
        {
            var files = new List<string>();
            if (!CheckGetFiles(files)) return;
            if (!Directory.Exists(cmbDir.Text.Trim()))
            {
                Messenger.Warning(this, "Please select a valid output directory!");
                return;
            }
            if (Helper.selectedDLColumns == null) Helper.selectedDLColumns = calnoVio.Report.Reports.SpreadSheets.SYRAVIODiscussionListHelper.DefaultColumns();
            string output = Path.Combine(cmbDir.Text.Trim(), string.Format("Analytics - {0:yyyy-MM-dd_HHmmss}.xlsx", DateTime.Now));
            ProcessSYRAVIODiscussionList(output, files, new StringBuilder(), true, true, Global.continueforUnPrepared);
        }

        /// <summary>Sends the last discussion list and its log to PSE.</summary>
        private void btnPSE_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(discussionListFile) || !File.Exists(discussionListFile))
            {
                Messenger.Warning(this, "Please create a discussion list first!");
                return;
            }
            UploadFileToPSE(discussionListFile, Path.ChangeExtension(discussionListFile, ".log"));
        }

        private void btnSDOF_Click(object sender, EventArgs e)
        {
            if (!bwSDOFWordReport.IsBusy) bwSDOFWordReport.RunWorkerAsync();
        }

        /// <summary>
        /// The readiness audit: every listed file (or every .cor of the audit folder) is checked
        /// through DoWork in the fixed audit configuration, one at a time.
        /// </summary>
        private void CheckioXpressReady()
        {
            Global.isAudit = true;
            txtOutput.Clear();
            chkFull.Checked = true;
            chkPdf.Checked = true;
            uiSettings.InputFiles = new List<string>();
            uiSettings.ClearOptions();
            uiSettings.OutDir = cmbDir.Text;
            uiSettings.ReportTypes |= ReportTypeEnum.FullReport;
            uiSettings.FixedOptions.CoverFontSize = GetFontSizeType();
            uiSettings.FixedOptions.Accuracy = AccuracyEnum.NoRoundingAtAll;
            uiSettings.FixedOptions.SelectedSystem = UnitSystem.English;
            uiSettings.FixedOptions.UnitList = null;
            uiSettings.FixedOptions.SectionList = null;
            uiSettings.ReportMethod = ReportMethodEnum.AuditStreamsByVessel;
            currMsg = "";
            prevMsg = "";
            Global.auditList = new ArrayList();
            if (Global.auditFolder == "")
            {
                foreach (object item in new ArrayList(Global.arrFiles ?? new ArrayList()))
                    CheckioXpressReadyFile(item.ToString());
            }
            else
            {
                CheckioXpressReady(Global.auditFolder);
            }
        }

        private void CheckioXpressReady(string folder)
        {
            foreach (string item in Directory.GetFiles(folder, "*.cor"))
                CheckioXpressReadyFile(item);
            if (Global.recursiveAudit)
            {
                foreach (string sub in Directory.GetDirectories(folder))
                    CheckioXpressReady(sub);
            }
        }

        private void CheckioXpressReadyFile(string file)
        {
            do
            {
                Application.DoEvents();
            } while (backgroundWorker1.IsBusy);
            uiSettings.InputFiles.Clear();
            uiSettings.InputFiles.Add(file);
            AddMessage("Checking " + file);
            DoWork();
        }

        /// <summary>The separate files of a scenario-key run, named as GetOutputFileNames names them.</summary>
        private static readonly KeyValuePair<ReportTypeEnum, string>[] ScReportKinds =
        {
            new KeyValuePair<ReportTypeEnum, string>(ReportTypeEnum.FullReport, "Full"),
            new KeyValuePair<ReportTypeEnum, string>(ReportTypeEnum.OverpressureReport, "Overpressure"),
            new KeyValuePair<ReportTypeEnum, string>(ReportTypeEnum.SpecSheet, "SpecSheet"),
            new KeyValuePair<ReportTypeEnum, string>(ReportTypeEnum.VisioPIDReport, "VisioPID"),
            new KeyValuePair<ReportTypeEnum, string>(ReportTypeEnum.PSODiagram, "PSFlowDiagram"),
            new KeyValuePair<ReportTypeEnum, string>(ReportTypeEnum.PFDDiagramReport, "PFDFlowDiagram")
        };

        /// <summary>
        /// One engine run per project and chosen kind; the other chosen types go with the full
        /// report. In an audit each project is only checked, and its verdict goes to
        /// Global.auditList.
        /// </summary>
        private void RunScKeyBased(BackgroundWorker worker, DoWorkEventArgs e, UISettings settings, ReportArgs reportArgs)
        {
            ReportTypeEnum kinds = ScReportKinds.Aggregate(ReportTypeEnum.None, (all, kind) => all | kind.Key);
            reportArgs.SpecInFull = settings.ReportTypes.HasFlag(ReportTypeEnum.FullWithSpecSheets);
            RunReports(worker, e, settings, reportArgs, input =>
            {
                if (reportArgs.isAudit)
                {
                    reportArgs.ReportTypes = settings.ReportTypes;
                    string verdict = WinFormReport.Helpers.Global.RunWorker(() => new Worker(reportArgs, worker, e).DoWork(reportArgs, worker, e));
                    bool ok = string.IsNullOrEmpty(verdict) || verdict == "ok";
                    Global.auditList.Add(new Global.auditResult { filename = input, result = verdict, isOK = ok });
                    if (!ok) e.Result = "prepare";
                    return true;
                }
                foreach (var kind in ScReportKinds.Where(k => settings.ReportTypes.HasFlag(k.Key)))
                {
                    reportArgs.ReportTypes = kind.Key == ReportTypeEnum.FullReport ? settings.ReportTypes & ~kinds | kind.Key : kind.Key;
                    reportArgs.OutputFull = Path.Combine(settings.OutDir, Path.GetFileNameWithoutExtension(input) + " - " + kind.Value + ".xps");
                    string msg = WinFormReport.Helpers.Global.RunWorker(() => new Worker(reportArgs, worker, e).DoWork(reportArgs, worker, e));
                    if (!FinishReport(worker, e, settings, reportArgs.OutputFull, msg)) return false;
                }
                return true;
            });
        }

        /// <summary>The scenario-, equipment- or model-based report of each project, from the chosen objects.</summary>
        private void RunObjectBased(BackgroundWorker worker, DoWorkEventArgs e, UISettings settings, ReportArgs reportArgs)
        {
            reportArgs.ReportTypes = settings.ReportTypes;
            RunReports(worker, e, settings, reportArgs, input =>
            {
                reportArgs.OutputFull = GetOutputFileNames(input, "xps").First();
                string msg = WinFormReport.Helpers.Global.RunWorker(() => new Worker(reportArgs, worker, e).DoObjectBasedWork(reportArgs, worker, e));
                return FinishReport(worker, e, settings, reportArgs.OutputFull, msg);
            });
        }

        /// <summary>
        /// Runs the report of each input project. A project another running copy is reporting on
        /// is skipped; the list is cleared when this is the only copy, so entries left by a copy
        /// that ended early do not block. Stops when the report of a project returns false.
        /// </summary>
        private void RunReports(BackgroundWorker worker, DoWorkEventArgs e, UISettings settings, ReportArgs reportArgs, Func<string, bool> report)
        {
            reportArgs.continueForUnprepared = Global.continueforUnPrepared;
            reportArgs.NeedCreateStreams = true;
            reportArgs.ShowReportCover = reportArgs.HasSection(0, reportArgs.ReportMethod.HasFlag(ReportMethodEnum.ScKeyBased));
            var tracker = new FileTracker();
            if (tracker.GetNumInstances() <= 1) tracker.RemoveAllFiles();
            foreach (string input in settings.InputFiles)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                if (tracker.AddFile(input))
                {
                    worker.ReportProgress(0, string.Format("{0} is being reported by another copy of the program, skipped.", input));
                    continue;
                }
                try
                {
                    reportArgs.InputFull = input;
                    reportArgs.FileName = Path.GetFileName(input);
                    reportArgs.FileNameDir = Path.GetDirectoryName(input);
                    if (!report(input)) return;
                }
                finally
                {
                    tracker.RemoveFile(input);
                }
            }
        }

        /// <summary>
        /// After one engine run: an error message stops the run with "prepare" (streams not
        /// prepared) or "error"; otherwise the XPS and its outline ("xps.xml") become the PDF with
        /// bookmarks and the user sections, and the XPS stays only when XPS output was chosen.
        /// </summary>
        private bool FinishReport(BackgroundWorker worker, DoWorkEventArgs e, UISettings settings, string xps, string msg)
        {
            // The worker also sets Cancel when it fails; only the user's request cancels the run.
            e.Cancel = worker.CancellationPending;
            if (e.Cancel)
                return false;
            if (string.IsNullOrEmpty(msg) && settings.FixedOptions.Has(OptionEnum.Pdf))
            {
                worker.ReportProgress(0, "Creating PDF file...");
                string converted = Path.Combine(TempDir, Guid.NewGuid() + ".pdf");
                try
                {
                    PdfSharp.Xps.XpsConverter.Convert(xps, converted, 0);
                    if (File.Exists(xps + ".xml"))
                        msg = PdfHelper.CreateFinalReport(converted, Path.ChangeExtension(xps, ".pdf"), xps + ".xml", settings.FixedOptions.SectionList != null);
                    else
                        File.Copy(converted, Path.ChangeExtension(xps, ".pdf"), true);
                }
                catch (Exception ex)
                {
                    msg = ex.Message;
                }
                Global.SafeDelete(converted);
            }
            if (!string.IsNullOrEmpty(msg))
            {
                worker.ReportProgress(0, msg);
                e.Result = msg.Contains("prepare") ? "prepare" : "error";
                return false;
            }
            if (!settings.FixedOptions.Has(OptionEnum.Xps))
            {
                Global.SafeDelete(xps);
                Global.SafeDelete(xps + ".xml");
            }
            return true;
        }

        #endregion
    }
}

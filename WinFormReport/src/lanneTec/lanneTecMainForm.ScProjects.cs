/*
 * Handles the project and report pages of the main form: loading one project file, choosing
 * filters and output folder, and starting report generation. Loading a project fills listFiles,
 * sets the Global audit flags, and then pumps UI messages until backgroundWorker1 finishes the
 * audit. The audit results then decide whether key-based reporting stays available. Generating
 * reads every option control into _uiSettings, switches Global from audit to report mode, and
 * backs up existing output files. It then calls DoWork, after any model, scenario or equipment
 * selection dialog the chosen method needs. The remaining handlers cover browsing for the output
 * folder, tab changes, purchase and help links, and disposal.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraTab;

using WinFormReport.Helpers;
using WinFormReport.Forms;
using calnoVio.ioUnit;
using calnoVio.ScObj;
using calnoVio.ReportCommon;

using Application = System.Windows.Forms.Application;
using Label = System.Windows.Forms.Label;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using SuperHelper = calnoVio.ScObj.SuperHelper;
using Global = WinFormReport.Helpers.Global;

#endregion

namespace WinFormReport.lanneTec
{
    public partial class lanneTecMainForm : DevExpress.XtraEditors.XtraForm
    {
        private void btnAddSCProject_Click(object sender, EventArgs e)
        {

            // The list holds at most one project. Adding is refused while any file is listed, so a
            // new project needs btnRemoveSCProject_Click first.
            if (listFiles.Items.Count > 0)
            {
                Messenger.Warning("Only one Project file is allowed.", false, false);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            if (listFiles.SelectedItems.Count > 0)
            {
                string strSelItem = listFiles.SelectedItems[0].ToString();
                try
                {
                    string dirName = Path.GetDirectoryName(strSelItem);
                    openFileDialog1.InitialDirectory = dirName;
                }
                catch
                {
                }
            }

            // Everything below runs only when the dialog returns OK. On cancel the wait cursor set
            // above is left in place.
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                // A small borderless-close, topmost "Please wait" window is shown modelessly. The
                // handler keeps running and closes it once the background audit finishes.
                Form f = new Form
                {
                    Width = 250,
                    Height = 100,
                    Icon = Properties.Resources.ioReport,
                    FormBorderStyle = FormBorderStyle.FixedDialog
                };
                btnGenerateSCReport.Text = "Loading...";
                var label = new Label
                {
                    Width = f.Size.Width - 20,
                    Text = "Please wait...",
                    Top = 10,
                    Left = 10
                };
                f.Controls.Add(label);
                f.Text = "Please wait";
                f.StartPosition = FormStartPosition.CenterScreen;
                f.ControlBox = false;
                f.TopMost = true;
                f.Show();

                string[] selectedFiles = openFileDialog1.FileNames;


                foreach (string filename in openFileDialog1.FileNames)
                {
                    // Every chosen path is recorded in _inputFileSet before the unit files are
                    // refreshed from the same selection.
                    _inputFileSet.Add(filename);
                }
                // The helper state is cleared before RefreshUnitFiles receives the new selection.
                SuperHelper.ClearAll();
                RefreshUnitFiles(selectedFiles);

                if (selectedFiles.Length >= 1)
                {
                    var firstItem = selectedFiles[0];
                    // The output folder box defaults to the folder of the first selected file. For
                    // example, picking a file in C:\proj makes cmbDir show C:\proj.
                    cmbDir.Text = Path.GetDirectoryName(firstItem);
                }


                // These flags put Global into audit mode for the files now listed. auditFolder is
                // emptied and recursion is off, so only the paths copied from listFiles below are
                // audited.
                Global.auditFolder = "";
                Global.arrFiles = new ArrayList();
                Global.recursiveAudit = false;
                Global.isAudit = true;
                Global.lanneTec = true;

                // arrFiles is filled from listFiles.Items after RefreshUnitFiles has run, so it
                // reflects the refreshed list rather than the raw dialog selection.
                foreach (var item in this.listFiles.Items)
                {
                    Global.arrFiles.Add(item.ToString());
                }

                // CheckioXpressReady is followed by a do-while that pumps messages until
                // backgroundWorker1 is idle, keeping the UI responsive and the first tab selected.
                // The body always runs at least once, even if the worker never started.
                CheckioXpressReady();
                do
                {
                    Application.DoEvents();
                    if (pgSuperChemsReport.SelectedTabPageIndex != 0)
                        pgSuperChemsReport.SelectedTabPageIndex = 0;
                } while (backgroundWorker1.IsBusy);

                f.Close();
                f = null;
                // Each audit result overwrites Enabled, so the key-based option ends up following
                // the last entry in auditList. An empty list leaves it unchanged.
                foreach (Global.auditResult data in Global.auditList)
                {
                    rbtnScKeyBased.Enabled = data.isOK ? true : false;
                }
                // A disabled key-based option cannot stay selected. It is unchecked and
                // ToggleScBased is called so the dependent controls match.
                if (rbtnScKeyBased.Enabled == false && rbtnScKeyBased.Checked == true)
                {
                    rbtnScKeyBased.Checked = false;
                    ToggleScBased();
                }
                Cursor.Current = Cursors.Default;
                btnGenerateSCReport.Text = "Generate Report";
                txtOutput.Clear();

                // The dispatcher started here belongs to this UI thread; queuing an exit of its
                // loop at SystemIdle priority first means Run processes the work already queued on
                // it and then returns once the thread goes idle, instead of blocking the click
                // handler indefinitely.
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.SystemIdle, new Action(System.Windows.Threading.Dispatcher.ExitAllFrames));
                System.Windows.Threading.Dispatcher.Run();
            }
        }

        /// <summary>
        /// Clearing SelectedObjects makes the next Generate reopen the model or object filter
        /// dialog, since that dialog only appears when the selection is null or empty.
        /// </summary>
        private void btnRemoveSCProject_Click(object sender, EventArgs e)
        {
            _inputFileSet.Clear();
            listFiles.Items.Clear();
            _uiSettings.FixedOptions.SelectedObjects = null;
        }

        // FILTER OPTIONS
        private void btnSCReportOptions_Click(object sender, EventArgs e)
        {
            // The radio states are read once and passed to the filter dialog, so it knows which
            // report method it is configuring.
            var equipBased = rbtnEquipBased.Checked;
            var modelBased = rbtnModelBased.Checked;
            var ScKeyBased = rbtnScKeyBased.Checked;
            // Key-based reports keep their own section sequence and selection (the SC properties),
            // separate from those used by the other methods.
            if (ScKeyBased)
            {
                // A missing sequence is seeded with the default before the dialog opens, so the
                // dialog always gets a non-null sequence.
                if (_uiSettings.FixedOptions.ContentSectionSequenceSC == null)
                {
                    _uiSettings.FixedOptions.ContentSectionSequenceSC = SectionNames.Default_SequenceSC;
                }
                var nodes = _uiSettings.FixedOptions.ContentSectionSelectionSC;
                var uiDlg = new lanneTecContentFilterForm(_uiSettings.FixedOptions.ContentSectionSequenceSC,
                    nodes, equipBased, modelBased, ScKeyBased, this);
                if (uiDlg.ShowDialog(this) == DialogResult.OK)
                {

                    // Sequence and selection are written back only on OK; cancelling keeps the
                    // previous settings.
                    _uiSettings.FixedOptions.ContentSectionSequenceSC = uiDlg.SequenceArray;
                    _uiSettings.FixedOptions.ContentSectionSelectionSC = uiDlg.NodesSelection;
                }
            }
            else
            {
                // Same seeding and OK-only write-back as above, but on the general sequence and
                // selection used by the model, scenario and equipment methods.
                if (_uiSettings.FixedOptions.ContentSectionSequence == null)
                {
                    _uiSettings.FixedOptions.ContentSectionSequence = SectionNames.Default_Sequence;
                }
                var nodes = _uiSettings.FixedOptions.ContentSectionSelection;
                var uiDlg = new lanneTecContentFilterForm(_uiSettings.FixedOptions.ContentSectionSequence,
                    nodes, equipBased, modelBased, ScKeyBased, this);
                if (uiDlg.ShowDialog(this) == DialogResult.OK)
                {

                    _uiSettings.FixedOptions.ContentSectionSequence = uiDlg.SequenceArray;
                    _uiSettings.FixedOptions.ContentSectionSelection = uiDlg.NodesSelection;
                }
            }
        }

        // GENERATE
        private void btnGenerateSCReport_Click(object sender, EventArgs e)
        {
            // One of the four report methods must be chosen before anything else is checked.
            if (!rbtnScKeyBased.Checked && !rbtnScBased.Checked && !rbtnModelBased.Checked && !rbtnEquipBased.Checked)
            {
                Messenger.Warning(this, "Please select Report Method.", false, false);
                return;
            }
            var inputFiles = new List<string>();
            // CheckGetFiles fills inputFiles. When it returns false, the run is ended through
            // Global.ApplicationDone, as every later validation failure here does.
            if (!CheckGetFiles(inputFiles))
            {
                Global.ApplicationDone();
                return;
            }
            // Any existing log for the first input, with its path derived via ReplaceString, is
            // deleted before the run. A failed delete is ignored and generation continues.
            if (Global.lanneTec)
            {
                var logFile = global::Helpers.Global.ReplaceString(inputFiles[0], ".cor", ".log", StringComparison.OrdinalIgnoreCase);
                if (File.Exists(logFile))
                {
                    try
                    {
                        File.Delete(logFile);
                    }
                    catch { }
                }
            }
            // Report mode replaces the audit mode set when the project was loaded, and the first
            // input becomes the file Global refers to.
            Global.isAudit = false;
            Global.lanneTec = true;
            Global.inputFileFullPath = inputFiles[0];

            // THIS IS THE OUTPUT FOLDER
            var outDir = this.cmbDir.Text.Trim();
            // An empty or nonexistent folder fails this test, so nothing is written anywhere.
            if (!Directory.Exists(outDir))
            {
                Messenger.Warning(this, "Invalid output directory <" + outDir + ">!", false, false);
                Global.ApplicationDone();
                return;
            }

            if (rbtnScKeyBased.Checked)
            {
                // Key-based runs need at least one of these six report types. chkPID or
                // chkFullwithSpecSheet alone does not pass this check.
                if (!chkFull.Checked && !chkOverpressure.Checked && !chkSpecSheet.Checked && !chkVisioPageOnly.Checked && !chkPSFlowDiag.Checked && !chkPSFlowDiagPageOnly.Checked)
                {
                    Messenger.Warning(this, "Please select one or more report type(s) to generate!", false, false);
                    Global.ApplicationDone();
                    return;
                }
            }

            // UserDefined is the default, and unitList stays null unless the user-units option
            // supplies _userDefinedUnits. With no unit radio checked, the run uses UserDefined
            // with a null list.
            UnitSystem selectedSystem = UnitSystem.UserDefined;
            List<Unit> unitList = null;
            if (rbtnSiUnit.Checked)
            {
                selectedSystem = UnitSystem.Si;
            }
            else if (rbtnEnglishUnit.Checked)
            {
                selectedSystem = UnitSystem.English;
            }
            else if (rbtnMetricUnit.Checked)
            {
                selectedSystem = UnitSystem.Metric;
            }
            else if (rbtnScUnit.Checked)
            {
                selectedSystem = UnitSystem.SuperChems;
            }
            else if (rbtnUserUnits.Checked)
            {
                selectedSystem = UnitSystem.UserDefined;
                if (_userDefinedUnits == null)
                {
                    Messenger.Warning("Please select user defined units!", false, false);
                    Global.ApplicationDone();
                    return;
                }
                unitList = _userDefinedUnits;
            }
            // A custom logo must have a path before the run can start.
            if (rbtnUserLogo.Checked && _currentLogoPath == null)
            {
                Messenger.Warning("Please select logo image!", false, false);
                Global.ApplicationDone();
                return;
            }
            // At least one of XPS and PDF must be chosen; both may be.
            if (!chkXps.Checked && !chkPdf.Checked)
            {
                Messenger.Warning("Please select output format!", false, false);
                Global.ApplicationDone();
                return;
            }
            _uiSettings.InputFiles = inputFiles;
            _uiSettings.OutDir = outDir;
            // The options are cleared first, so flags left over from a previous run do not carry
            // into this one.
            _uiSettings.ClearOptions();

            // ENABLE OPTIONS
            if (chkFull.Checked)
            {
                // Each checked report type is OR-ed into the flags enum, so several types combine
                // into one run. For example, Full and SpecSheet together set both bits.
                _uiSettings.ReportTypes = _uiSettings.ReportTypes | ReportTypeEnum.FullReport;
            }
            if (chkOverpressure.Checked)
            {
                _uiSettings.ReportTypes = _uiSettings.ReportTypes | ReportTypeEnum.OverpressureReport;
            }
            if (chkSpecSheet.Checked)
            {
                _uiSettings.ReportTypes = _uiSettings.ReportTypes | ReportTypeEnum.SpecSheet;
            }
            if (chkPID.Checked)
            {
                _uiSettings.ReportTypes = _uiSettings.ReportTypes | ReportTypeEnum.VisioPid;
            }
            if (chkFullwithSpecSheet.Checked)
            {
                _uiSettings.ReportTypes = _uiSettings.ReportTypes | ReportTypeEnum.FullWithSpecSheets;
            }
            if (chkVisioPageOnly.Checked)
            {
                _uiSettings.ReportTypes = _uiSettings.ReportTypes | ReportTypeEnum.VisioPIDReport;
            }
            if (chkPSFlowDiag.Checked)
            {
                _uiSettings.ReportTypes = _uiSettings.ReportTypes | ReportTypeEnum.PSFlowDiagram;
            }
            if (chkPSFlowDiagPageOnly.Checked)
            {
                _uiSettings.ReportTypes = _uiSettings.ReportTypes | ReportTypeEnum.PSODiagram;
            }
            if (rbtnUserLogo.Checked)
            {
                // The logo path is stored together with the UseCompanyLogo option, so the path is
                // only set when that option is added.
                _uiSettings.FixedOptions.AddOption(OptionEnum.UseCompanyLogo);
                _uiSettings.FixedOptions.UserLogoPath = _currentLogoPath;
            }
            if (chkXps.Checked)
            {
                _uiSettings.FixedOptions.AddOption(OptionEnum.Xps);
            }
            if (chkPdf.Checked)
            {
                _uiSettings.FixedOptions.AddOption(OptionEnum.Pdf);
            }
            _uiSettings.FixedOptions.CoverFontSize = GetFontSizeType();

            // TOLERANCE
            _uiSettings.FixedOptions.Accuracy = AccuracyEnum.NoRoundingAtAll;
            // A preset in Global.percentTolerance overrides the form. "0", "0.0" or "0.00" ticks
            // the tolerance box and the matching format radio; any other value leaves the controls
            // as they are.
            if (!String.IsNullOrEmpty(Global.percentTolerance))
            {
                if (Global.percentTolerance == "0")
                {
                    chkTolerance.Checked = true;
                    rbtnFormat0.Checked = true;
                }
                else if (Global.percentTolerance == "0.0")
                {
                    chkTolerance.Checked = true;
                    rbtnFormat00.Checked = true;
                }
                else if (Global.percentTolerance == "0.00")
                {
                    chkTolerance.Checked = true;
                    rbtnFormat000.Checked = true;
                }
            }
            // The format radio maps to accuracy: "0" gives One, "0.0" gives Tenths, "0.00" gives
            // Digit3.
            if (chkTolerance.Checked)
            {
                if (rbtnFormat0.Checked)
                {
                    _uiSettings.FixedOptions.Accuracy = AccuracyEnum.One;
                }
                else if (rbtnFormat00.Checked)
                {
                    _uiSettings.FixedOptions.Accuracy = AccuracyEnum.Tenths;
                }
                else if (rbtnFormat000.Checked)
                {
                    _uiSettings.FixedOptions.Accuracy = AccuracyEnum.Digit3;
                }
            }
            if (chkTolerance.Checked)
            {
                if (rbtnFormat0.Checked)
                {
                    _uiSettings.FixedOptions.Accuracy = AccuracyEnum.One;
                }
                else if (rbtnFormat00.Checked)
                {
                    _uiSettings.FixedOptions.Accuracy = AccuracyEnum.Tenths;
                }
                else if (rbtnFormat000.Checked)
                {
                    _uiSettings.FixedOptions.Accuracy = AccuracyEnum.Digit3;
                }
            }

            _uiSettings.FixedOptions.SelectedSystem = selectedSystem;
            _uiSettings.FixedOptions.UnitList = unitList;

            // SectionList is reset to null on every run, whatever the previous run stored.
            _uiSettings.FixedOptions.SectionList = null;

            // The first checked radio in this order decides the method. The check at the top
            // guarantees one of them is set.
            if (rbtnScKeyBased.Checked == true)
            {
                _uiSettings.ReportMethod = ReportMethodEnum.ScKeyBased;
            }
            else if (rbtnModelBased.Checked == true)
            {
                _uiSettings.ReportMethod = ReportMethodEnum.ModelBased;
            }
            else if (rbtnScBased.Checked == true)
            {
                _uiSettings.ReportMethod = ReportMethodEnum.ScenarioBased;
            }
            else if (rbtnEquipBased.Checked == true)
            {
                _uiSettings.ReportMethod = ReportMethodEnum.EquipmentBased;
            }
            // Existing output files for each input are passed to BackupFile before generation. Any
            // exception aborts the whole run with a message naming the input file.
            foreach (string fileName in inputFiles)
            {
                try
                {
                    var outFiles = GetOutputFileNames(fileName);
                    foreach (var outFile in outFiles)
                    {
                        if (File.Exists(outFile))
                        {
                            BackupFile(outFile);
                        }
                    }
                }
                catch (Exception x)
                {
                    Messenger.Show(this,
                        "The file <" + fileName + "> or the targeted output file(s) may have been opened by another program!\n\n" + x.Message,
                        "Cannot Write to File", MessageBoxButtons.OK, MessageBoxIcon.Hand, false, false);
                    Global.ApplicationDone();
                    return;
                }
            }

            // Key-based runs, and runs with Global.isService set, go straight to DoWork. They skip
            // the single-file rule and the object selection dialogs.
            if (rbtnScKeyBased.Checked || Global.isService)
            {
                DoWork();
            }
            else
            {
                // Model, scenario and equipment reports work on exactly one input file.
                if (_uiSettings.InputFiles.Count != 1)
                {
                    Helper.ShowInfo("Please select one file only!", "One File Only", this);
                    Global.ApplicationDone();
                    return;
                }

                if (rbtnModelBased.Checked)
                {
                    // A selection made earlier is reused. The dialog only opens when
                    // SelectedObjects is null or empty, for example after the project was removed.
                    if (_uiSettings.FixedOptions.SelectedObjects == null ||
                        _uiSettings.FixedOptions.SelectedObjects.Count == 0)
                    {
                        var uiDlg = new ModelFilterForm(_uiSettings.InputFiles[0]);
                        if (uiDlg.ShowDialog(this) == DialogResult.OK)
                        {
                            // Confirming with nothing selected ends the run with a warning.
                            if (uiDlg.SelectedList.Count == 0)
                            {
                                Helper.ShowWarning("No selected models!", "No Model Selected", this, true);
                                Global.ApplicationDone();
                                return;
                            }
                            _uiSettings.FixedOptions.SelectedObjects = uiDlg.SelectedList;
                        }
                        else
                        {
                            // Cancelling returns without calling Global.ApplicationDone, unlike
                            // the validation failures above.
                            return;
                        }
                    }
                    DoWork();
                }
                else
                {
                    if (_uiSettings.FixedOptions.SelectedObjects == null ||
                        _uiSettings.FixedOptions.SelectedObjects.Count == 0)
                    {
                        ObjectFilterForm uiDlg;
                        string strObjectType;
                        // Scenario-based runs filter scenarios; otherwise equipment is filtered.
                        // strObjectType only names the objects in the empty-selection warning.
                        if (rbtnScBased.Checked)
                        {
                            uiDlg = new ObjectFilterForm(_uiSettings.InputFiles[0],
                                ReportMethodEnum.ScenarioBased);
                            strObjectType = "scenarios";
                        }
                        else
                        {
                            uiDlg = new ObjectFilterForm(_uiSettings.InputFiles[0],
                                ReportMethodEnum.EquipmentBased);
                            strObjectType = "equipments";
                        }
                        // Same rules as the model branch: OK with an empty list warns and ends the
                        // run, cancel just returns, and a non-empty list is stored for later runs.
                        if (uiDlg.ShowDialog(this) == DialogResult.OK)
                        {
                            if (uiDlg.SelectedList.Count == 0)
                            {
                                Messenger.Warning(this, "No selected " + strObjectType + "!", false, false);
                                Global.ApplicationDone();
                                return;
                            }
                            _uiSettings.FixedOptions.SelectedObjects = uiDlg.SelectedList;
                        }
                        else
                        {
                            return;
                        }
                    }
                    DoWork();
                }
            }
        }

        private void cmbDir_SelectedIndexChanged(object sender, EventArgs e)
        {

        }


        // OUTPUT FOLDER [...]
        private void btnSCBrowseOutput_Click(object sender, EventArgs e)
        {
            // The browser opens on the current folder only when that folder exists; otherwise it
            // keeps its previous path.
            var currentDir = this.cmbDir.Text.Trim();
            if (System.IO.Directory.Exists(currentDir))
            {
                folderBrowserDialog1.SelectedPath = System.IO.Path.GetFullPath(currentDir);
            }
            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
            {
                var currentSelectedDir = folderBrowserDialog1.SelectedPath;
                this.cmbDir.Text = currentSelectedDir;
                // The chosen folder is added to the stored list before the combo box is rebuilt,
                // so it appears among the choices.
                InsertToDirList(currentSelectedDir);
                RefreshOutputDirComboBox();
            }
        }

        private void ModelRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button being cleared as well as the one being set.
            // Returning on unchecked makes ModelRadioButtonChanged run once per switch, for the
            // newly checked button.
            var rb = (RadioButton)sender;

            if (!rb.Checked)
            {
                return;
            }

            ModelRadioButtonChanged(rb);
        }


        private void pgSuperChemsReport_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // _prevTabPage1 holds the page being left. Leaving the graphics page saves the options
            // for whichever pgModels tab is selected.
            if (_prevTabPage1 == pgSCGraphics)
            {
                SaveGraphicOptionForTab(pgModels.SelectedTabPage);
            }

            // Updated after the save check, so the next change compares against the page just
            // entered.
            _prevTabPage1 = pgSuperChemsReport.SelectedTabPage;
        }

        private void checkBox1_CheckedChanged_1(object sender, EventArgs e)
        {

        }

        private void chkioAuditorProcessDescription_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkioAuditorAuditTeamByMember_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkioAuditorFindingsSymmary_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkioAuditorAuditTeamByProtocol_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void groupControl40_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// The string goes to Process.Start as FileName, which may be a web address or a local file
        /// path. Exceptions from Process.Start are not caught here.
        /// </summary>
        private void LaunchURL(string url)
        {
            var startInfo = new ProcessStartInfo()
            {
                FileName = url
            };
            Process.Start(startInfo);

        }

        /// <summary>
        /// Opens a purchase page for a one-week subscription.
        /// </summary>
        private void btnBuy1WeekSC_Click(object sender, EventArgs e)
        {
            LaunchURL("https://billing.zohosecure.com/subscribe/SUBSCRIPTION_PAGE_ID/WEB-SC-1W?addon_code%5B0%5D=SC-1W-1U&addon_quantity%5B0%5D=0");
        }

        /// <summary>
        /// Opens a purchase page for a one-month subscription.
        /// </summary>
        private void btnBuy1MonthSC_Click(object sender, EventArgs e)
        {
            LaunchURL("https://billing.zohosecure.com/subscribe/SUBSCRIPTION_PAGE_ID/WEB-SC-1M?addon_code%5B0%5D=SC-1M-1U&addon_quantity%5B0%5D=0");
        }

        /// <summary>
        /// Opens the quote request page.
        /// </summary>
        private void btnRequestSoftwareQuote_Click(object sender, EventArgs e)
        {
            LaunchURL("https://software-vendor.example/services/enterprise-software/software-request-for-quote");
        }

        /// <summary>
        /// Opens a purchase page for a one-week subscription of the other product line.
        /// </summary>
        private void btnBuy1WeekPSMPro_Click(object sender, EventArgs e)
        {
            LaunchURL("https://billing.zohosecure.com/subscribe/SUBSCRIPTION_PAGE_ID/WEB-PP-1W");
        }

        /// <summary>
        /// Opens a purchase page for a one-year subscription of the other product line.
        /// </summary>
        private void btnBuy1YearPSMPro_Click(object sender, EventArgs e)
        {
            LaunchURL("https://billing.zohosecure.com/subscribe/SUBSCRIPTION_PAGE_ID/WEB-PP-1Y");
        }

        /// <summary>
        /// Opens a purchase page for a one-month subscription of the other product line.
        /// </summary>
        private void btnBuy1MonthPSMPro_Click(object sender, EventArgs e)
        {
            LaunchURL("https://billing.zohosecure.com/subscribe/SUBSCRIPTION_PAGE_ID/WEB-PP-1M");
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {


            // The help PDF is opened only if it sits in the application's startup folder;
            // otherwise the click does nothing.
            if (File.Exists(Path.Combine(Application.StartupPath, "lanneTec.pdf")))
            {
                LaunchURL(Path.Combine(Application.StartupPath, "lanneTec.pdf"));
                return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose. The base class is
            // disposed in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

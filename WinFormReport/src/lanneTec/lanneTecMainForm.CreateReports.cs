/*
 * Partial class of the report main form that handles report creation and the controls that feed
 * it. btnCreateReports_Click checks the form's choices in a fixed order and copies them into the
 * shared _uiSettings object: input files, output directory, report type flags, logo, output
 * formats, font size, accuracy, units and report method. It then backs up existing outputs, may
 * ask the user to pick models, scenarios or equipment, and calls DoWork. The list, check box and
 * radio button handlers keep the flow diagram boxes, content sections and object selection in step
 * with the selected input file. EnableGraphs opens the file's database through SuperHelper,
 * refills the compound-count combo boxes and enables the model radio buttons found in
 * modelNameSelection, so InitModelRbList must have filled that map first.
 */
using DevExpress.XtraEditors;
using Helpers;
using calnoVio;
using calnoVio.ioUnit;
using calnoVio.Report;
using calnoVio.Report.Model.Projects;
using calnoVio.Report.Reports.ReliefDevices;
using calnoVio.ReportCommon;
using calnoVio.ScObj;
using log4net;
using PdfSharp.Xps;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using WinFormReport.Forms;
using WinFormReport.Helpers;
using Control = System.Windows.Forms.Control;
using Global = WinFormReport.Helpers.Global;

namespace WinFormReport.lanneTec
{
    #region <<lannetec main form class>>

    public partial class lanneTecMainForm : XtraForm
    {
        /// <summary>
        /// Each failed check shows a message and returns before any file is touched. The checks run
        /// in this order: report method, input files, output directory, report types for the
        /// scenario-key method, user units, logo, then output format. Settings are filled and
        /// existing outputs backed up only after every check passes.
        /// </summary>
        private void btnCreateReports_Click(object sender, EventArgs e)
        {
            // This first exit does not call Global.ApplicationDone, unlike the later exits.
            if (!(rbtnScKeyBased.Checked || rbtnScBased.Checked || rbtnModelBased.Checked || rbtnEquipBased.Checked))
            {
                Messenger.Warning(this, "Please select Report Method.");
                return;
            }
            List<string> inputList = new List<string>();
            // CheckGetFiles fills inputList, and the code below reads inputList[0], so a false
            // result must stop the handler here.
            if (CheckGetFiles(inputList) == false)
            {
                Global.ApplicationDone();
                return;
            }
            // The old log is deleted only when an earlier run in this session already set
            // Global.lanneTec. The first run keeps whatever log is on disk.
            if (Global.lanneTec == true)
            {               
                // The log sits next to the first input file with the extension swapped
                // case-insensitively, e.g. "Plant.COR" becomes "Plant.log".
                string logFile = global::Helpers.Global.ReplaceString(inputList[0], ".cor", ".log", StringComparison.OrdinalIgnoreCase); // \log file main location
                if (File.Exists(logFile))
                {
                    // A failed delete is swallowed, so a locked old log does not block report
                    // creation.
                    try
                    {
                        File.Delete(logFile);
                    }
                    catch (Exception) {; }
                }
            }
            // These globals are set before the output directory check, so a run that fails a later
            // check still leaves Global.lanneTec true, and the next run deletes the log.
            Global.isAudit = false;
            Global.lanneTec = true;
            Global.inputFileFullPath = inputList[0];
            // The output directory is taken from the combo box text with surrounding spaces
            // removed; it must already exist because it is not created here.
            string outDir = cmbDir.Text.Trim();
            if (!Directory.Exists(outDir))
            {
                Messenger.Warning(this, string.Format("Invalid output directory <{0}>!", outDir));
                Global.ApplicationDone();
                return;
            }
            // Only the scenario-key method needs a report type box. chkPID and
            // chkFullwithSpecSheet do not satisfy this check on their own, and the other methods
            // can go on with no type box checked.
            if (rbtnScKeyBased.Checked
                && !chkFull.Checked
                && !chkOverpressure.Checked
                && !chkSpecSheet.Checked
                && !chkVisioPageOnly.Checked
                && !chkPSFlowDiag.Checked
                && !chkPSFlowDiagPageOnly.Checked)
            {
                Messenger.Warning(this, "Please select one or more report type(s) to generate!");
                Global.ApplicationDone();
                return;
            }
            // UnitSystem.Other is kept when no unit radio button is checked, and units stays null
            // for every choice except user-defined units.
            UnitSystem unitSystem = UnitSystem.Other;
            List<calnoVio.ioUnit.Unit> units = null;
            if (rbtnSiUnit.Checked)
            {
                unitSystem = UnitSystem.Si;
            }
            else if (rbtnEnglishUnit.Checked)
            {
                unitSystem = UnitSystem.English;
            }
            else if (rbtnMetricUnit.Checked)
            {
                unitSystem = UnitSystem.Metric;
            }
            else if (rbtnScUnit.Checked)
            {
                unitSystem = UnitSystem.SuperChems;
            }
            else if (rbtnUserUnits.Checked)
            {
                unitSystem = UnitSystem.UserDefined;

                // A null _userDefinedUnits means no unit set has been picked yet, so a
                // user-defined run cannot go on.
                if (_userDefinedUnits == null)
                {
                    Messenger.Warning("Please select user defined units!");
                    Global.ApplicationDone();
                    return;
                }
                units = _userDefinedUnits;
            }
            // A user logo needs a chosen image path, which is copied into
            // FixedOptions.UserLogoPath further down.
            if (rbtnUserLogo.Checked
                && _currentLogoPath == null)
            {
                Messenger.Warning("Please select logo image!");
                Global.ApplicationDone();
                return;
            }
            // At least one format is needed; when both are checked, both Xps and Pdf options are
            // added.
            if (!chkXps.Checked && !chkPdf.Checked)
            {
                Messenger.Warning("Please select output format!");
                Global.ApplicationDone();
                return;
            }

            _uiSettings.InputFiles = inputList;
            _uiSettings.OutDir = outDir;

            // The flags below are OR-ed together, so one run can ask for several types; for
            // example, Full plus Spec Sheet sets both FullReport and SpecSheet bits.
            _uiSettings.ClearOptions();
            if (chkFull.Checked)
            {
                _uiSettings.ReportTypes |= ReportTypeEnum.FullReport;
            }
            if (chkOverpressure.Checked)
            {
                _uiSettings.ReportTypes |= ReportTypeEnum.OverpressureReport;
            }
            if (chkSpecSheet.Checked)
            {
                _uiSettings.ReportTypes |= ReportTypeEnum.SpecSheet;
            }
            if (chkPID.Checked)
            {
                _uiSettings.ReportTypes |= ReportTypeEnum.VisioPid;
            }
            if (chkFullwithSpecSheet.Checked)
            {
                _uiSettings.ReportTypes |= ReportTypeEnum.FullWithSpecSheets;
            }
            if (chkVisioPageOnly.Checked)
            {
                _uiSettings.ReportTypes |= ReportTypeEnum.VisioPIDReport;
            }
            if (chkPSFlowDiag.Checked)
            {
                _uiSettings.ReportTypes |= ReportTypeEnum.PSFlowDiagram;
            }
            if(chkPSFlowDiagPageOnly.Checked) {
                _uiSettings.ReportTypes |= ReportTypeEnum.PSODiagram;
            }

            if (rbtnUserLogo.Checked)
            {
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
            // The cover font size is the integer from GetFontSizeType; for example, the Large
            // button gives 2.
            _uiSettings.FixedOptions.CoverFontSize = GetFontSizeType();
            // No rounding is the default; it is replaced below only when the tolerance box is
            // checked and a format button is on.
            _uiSettings.FixedOptions.Accuracy = AccuracyEnum.NoRoundingAtAll;

            // A Global.percentTolerance of "0", "0.0" or "0.00" ticks the tolerance box and the
            // matching format button on the form, so the mapping below picks it up; for example,
            // "0.0" ends as Tenths. Any other non-empty value leaves the controls as they are.
            if(!string.IsNullOrEmpty(Global.percentTolerance)) {
                if(Global.percentTolerance == "0") {
                    chkTolerance.Checked = true;
                    rbtnFormat0.Checked = true;
                } else if(Global.percentTolerance == "0.0") {
                    chkTolerance.Checked = true;
                    rbtnFormat00.Checked = true;
                } else if(Global.percentTolerance == "0.00") {
                    chkTolerance.Checked = true;
                    rbtnFormat000.Checked = true;
                }
            }
            // The mapping is rbtnFormat0 to One, rbtnFormat00 to Tenths and rbtnFormat000 to
            // Digit3. If the box is checked with no format button on, Accuracy stays
            // NoRoundingAtAll.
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

            // SectionList is reset to null on every run, while the unit system and the unit list
            // come from the choice made above.
            _uiSettings.FixedOptions.SelectedSystem = unitSystem;
            _uiSettings.FixedOptions.UnitList = units;
            _uiSettings.FixedOptions.SectionList = null;
            
            // Both rbtnScKeyBased and rbtnScBased map to ScenarioBased. The two are told apart
            // further down by the radio button itself: the scenario-key case goes straight to
            // DoWork with no object selection.
            if (this.rbtnScKeyBased.Checked)
			{
                /* scenario based report */
                _uiSettings.ReportMethod = ReportMethodEnum.ScenarioBased;
            }
            else if (rbtnModelBased.Checked)
            {
                /* model based report */
                _uiSettings.ReportMethod = ReportMethodEnum.ModelBased;
            }
            else if (this.rbtnScBased.Checked)
            {
                /* SC based report */
                _uiSettings.ReportMethod = ReportMethodEnum.ScenarioBased;
            }
            else if (this.rbtnEquipBased.Checked)
            {
                /* Equip based report */
                _uiSettings.ReportMethod = ReportMethodEnum.EquipmentBased;
            }

            // Every existing output file that GetOutputFileNames names for each input is moved to
            // a backup before generation. The first exception stops the whole click with an error;
            // backups already made for earlier files stay in place.
            foreach (string iFull in inputList)
            {
                try
                {
                    List<string> outList = GetOutputFileNames(iFull);
                    foreach (string outFull in outList)
                    {
                        if (File.Exists(outFull))
                        {
                            BackupFile(outFull);
                        }
                    }
                }
                catch(Exception ex)
                {
                    Messenger.Show(this, string.Format("The file <{0}> or the targeted output file(s) may have been opened by another program!\n\n{1}", iFull, ex.Message),
                        "Cannot Write to File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Global.ApplicationDone();
                    return;
                }
            }

            // Scenario-key runs and service mode skip the one-file rule and the selection dialogs,
            // so they can process several input files in one run.
            if (rbtnScKeyBased.Checked || Global.isService)
            {
                DoWork();
                return;
            }
            // The remaining methods need exactly one input file, because their selection dialogs
            // are built from InputFiles[0].
            if(_uiSettings.InputFiles.Count != 1)
            {

                Helper.ShowInfo("Please select one file only!", "One File Only", this);
                Global.ApplicationDone();
                return;
            }

            if (rbtnModelBased.Checked)
            {
                #region check model based

                // A selection already made in rbtnReportMethod_CheckedChanged is reused; the
                // dialog opens only when nothing is selected yet.
                if (_uiSettings.FixedOptions.SelectedObjects == null || _uiSettings.FixedOptions.SelectedObjects.Count == 0)
                {
                    ModelFilterForm dlg = new ModelFilterForm(_uiSettings.InputFiles[0]);
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        if (dlg.SelectedList.Count == 0)
                        {
                            Helper.ShowWarning("No selected models!", "No Model Selected", this, true);
                            Global.ApplicationDone();
                            return;
                        }
                        _uiSettings.FixedOptions.SelectedObjects = dlg.SelectedList;
                    }
                    else
                    {
                        // Cancelling the dialog returns without Global.ApplicationDone and without
                        // generating anything.
                        return;
                    }
                }
                #endregion

                DoWork();
                return;
            }

            // Only the scenario-based and equipment-based methods reach this point. rbtnScBased
            // picks the dialog kind, and selectionString only fills the warning text, for example
            // "No selected scenarios!".
            if (_uiSettings.FixedOptions.SelectedObjects == null || _uiSettings.FixedOptions.SelectedObjects.Count == 0)
            {
                ObjectFilterForm dlg;

                string selectionString;
                if (rbtnScBased.Checked)
                {
                    dlg = new ObjectFilterForm(_uiSettings.InputFiles[0], ReportMethodEnum.ScenarioBased);
                    selectionString = "scenarios";
                }
                else
                {
                    dlg = new ObjectFilterForm(_uiSettings.InputFiles[0], ReportMethodEnum.EquipmentBased);
                    selectionString = "equipments";
                }
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    if (dlg.SelectedList.Count == 0)
                    {
                        Messenger.Warning(this, string.Format("No selected {0}!", selectionString));
                        Global.ApplicationDone();
                        return;
                    }
                    _uiSettings.FixedOptions.SelectedObjects = dlg.SelectedList;
                }
                else
                {
                    return;
                }
            }

            DoWork();
        }
        /// <summary>
        /// Resets Accuracy to NoRoundingAtAll, then applies the same button mapping as the click
        /// handler. The result is written into _uiSettings and also returned; for example,
        /// tolerance checked with rbtnFormat000 returns Digit3. Global.percentTolerance is not read
        /// here.
        /// </summary>
        public AccuracyEnum GetFixedAccuracyOption()
        {
            _uiSettings.FixedOptions.Accuracy = AccuracyEnum.NoRoundingAtAll;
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
           
            return _uiSettings.FixedOptions.Accuracy;
        }
        /// <summary>
        /// Renames an output to a backup, for example "Plant.pdf" to "Plant.pdf.~bak". An older
        /// backup is deleted first because File.Move fails when the target exists, so only one
        /// backup per file is kept. Exceptions from Delete or Move go to the caller's catch, which
        /// cancels the run.
        /// </summary>
        private void BackupFile(string outFull)
        {
            string outBackup = outFull + ".~bak";
            if (File.Exists(outBackup))
            {
                File.Delete(outBackup);
            }
            File.Move(outFull, outBackup);
        }
        private void tabAll_SelectedIndexChanged(object sender, EventArgs e)
        {
            /* no need to process anything here */
        }

        /// <summary>
        /// The PID and full-with-spec-sheet boxes are usable only while Full is checked. The flow
        /// diagram boxes depend on strSelectedItem, which listFiles_SelectedIndexChanged sets,
        /// having a drawing: the page-only box needs just the drawing, while chkPSFlowDiag also
        /// needs Full. With no file or no drawing, both are disabled and page-only is unchecked,
        /// but chkPSFlowDiag keeps its checked state.
        /// </summary>
        private void chkFull_CheckedChanged(object sender, EventArgs e)
        {
            chkPID.Enabled = chkFull.Checked;
            chkFullwithSpecSheet.Enabled = chkFull.Checked;
            FlowDiagramHelper diag = new FlowDiagramHelper();
            if(!string.IsNullOrEmpty(strSelectedItem)) {
                if(diag.CheckPSFlowDrawingExists(strSelectedItem)) {
                    chkPSFlowDiagPageOnly.Enabled = true;
                    chkPSFlowDiag.Enabled = chkFull.Checked;
                } else {
                    chkPSFlowDiagPageOnly.Enabled = false;
                    chkPSFlowDiag.Enabled = false;
                    chkPSFlowDiagPageOnly.Checked = false;
                }
            } else {
                chkPSFlowDiagPageOnly.Enabled = false;
                chkPSFlowDiag.Enabled = false;
                chkPSFlowDiagPageOnly.Checked = false;
            }     
        }

        private void chkPSFlowDiag_CheckedChanged(object sender, EventArgs e)
        {
            // The dialog opens only when the box becomes checked in an interactive session after
            // the main form has loaded and bShowPSOCustomInfoDlg is set. It is given the current
            // landscape flag, and the name and orientation it returns are stored in shared
            // globals; DialogResult is not checked.
            if(chkPSFlowDiag.Checked && !Global.isService && Global.MainFormLoaded && bShowPSOCustomInfoDlg) {
                psoDiag = new PSODiagramName(global::Helpers.Global.PSIsLandscape);
                psoDiag.ShowDialog();

                global::Helpers.Global.PSDiagramName = psoDiag.GetDiagramName();
                global::Helpers.Global.PSIsLandscape = psoDiag.GetOrientation();
                psoDiag.Dispose();
            }
           
        }

        /// <summary>
        /// The scenario-key method keeps its own SC sequence and selection, apart from the other
        /// methods, so each keeps its own content choices. A missing sequence gets the SectionNames
        /// default before the dialog opens, and the results are stored only on OK, so Cancel keeps
        /// the earlier choices.
        /// </summary>
        private void btnContentOps_Click(object sender, EventArgs e)
        {
            bool equipOnly = rbtnEquipBased.Checked;
            bool modelOnly = rbtnModelBased.Checked;
            bool scKeyBased = rbtnScKeyBased.Checked;

            if(scKeyBased)
            {
                #region scKey based guid
                if(_uiSettings.FixedOptions.ContentSectionSequenceSC == null)
                {
                    _uiSettings.FixedOptions.ContentSectionSequenceSC = SectionNames.Default_SequenceSC;
                }
                var allNodes = _uiSettings.FixedOptions.ContentSectionSelectionSC;
                lanneTecContentFilterForm dlg = new lanneTecContentFilterForm(_uiSettings.FixedOptions.ContentSectionSequenceSC, _uiSettings.FixedOptions.ContentSectionSelectionSC, equipOnly, modelOnly, scKeyBased, this);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    _uiSettings.FixedOptions.ContentSectionSequenceSC = dlg.SequenceArray;
                    _uiSettings.FixedOptions.ContentSectionSelectionSC = dlg.NodesSelection;
                }
                #endregion
            }
            else
            {
                if (_uiSettings.FixedOptions.ContentSectionSequence == null)
                {
                    _uiSettings.FixedOptions.ContentSectionSequence = SectionNames.Default_Sequence;
                }

                var allNodes = _uiSettings.FixedOptions.ContentSectionSelection;
                lanneTecContentFilterForm dlg = new lanneTecContentFilterForm(_uiSettings.FixedOptions.ContentSectionSequence, _uiSettings.FixedOptions.ContentSectionSelection, equipOnly, modelOnly, scKeyBased, this);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    _uiSettings.FixedOptions.ContentSectionSequence = dlg.SequenceArray;
                    _uiSettings.FixedOptions.ContentSectionSelection = dlg.NodesSelection;
                }
            }

           
        }

        /// <summary>
        /// CheckedChanged fires for the button losing its check as well as the one gaining it. The
        /// losing button returns at once, so the work runs once per switch; a sender that is not a
        /// radio button goes on. The input files are then reloaded, any old selection is cleared,
        /// and the user is asked right away for models, scenarios or equipment; the scenario-key
        /// method asks for nothing. Cancelling leaves SelectedObjects null, so
        /// btnCreateReports_Click asks again.
        /// </summary>
        private void rbtnReportMethod_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.RadioButton rbtnSender = sender as System.Windows.Forms.RadioButton;
            if (rbtnSender != null && rbtnSender.Checked == false)
            {
                //do nothing
                return;
            }
            List<string> inputList = new List<string>();
            if (CheckGetFiles(inputList) == false)
            {
                Global.ApplicationDone();
                return;
            }
            _uiSettings.InputFiles = inputList;

            ToggleScBased();

            _uiSettings.FixedOptions.SelectedObjects = null;
            if (rbtnModelBased.Checked)
            {
                // The wait cursor covers only building the dialog from the input file path; it is
                // reset before the dialog is shown.
                Cursor = Cursors.WaitCursor;
                ModelFilterForm dlg = new ModelFilterForm(_uiSettings.InputFiles[0]);
                Cursor = Cursors.Default;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    if (dlg.SelectedList.Count == 0)
                    {
                        Helper.ShowWarning("No selected models!", "No Model Selected", this, false);
                        Global.ApplicationDone();
                        return;
                    }
                    _uiSettings.FixedOptions.SelectedObjects = dlg.SelectedList;
                }
            }
            else if (rbtnScBased.Checked)
            {
                Cursor = Cursors.WaitCursor;
                ObjectFilterForm dlg = new ObjectFilterForm(_uiSettings.InputFiles[0], ReportMethodEnum.ScenarioBased);
                Cursor = Cursors.Default;
                string selectionString = "scenarios";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    if (dlg.SelectedList.Count == 0)
                    {
                        Messenger.Warning(this, string.Format("No selected {0}!", selectionString));
                        Global.ApplicationDone();
                        return;
                    }
                    _uiSettings.FixedOptions.SelectedObjects = dlg.SelectedList;
                }
            }
            else if (rbtnEquipBased.Checked)
            {
                Cursor = Cursors.WaitCursor;
                ObjectFilterForm dlg = new ObjectFilterForm(_uiSettings.InputFiles[0], ReportMethodEnum.EquipmentBased);
                Cursor = Cursors.Default;
                string selectionString = "equipments";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    if (dlg.SelectedList.Count == 0)
                    {
                        Messenger.Warning(this, string.Format("No selected {0}!", selectionString));
                        Global.ApplicationDone();
                        return;
                    }
                    _uiSettings.FixedOptions.SelectedObjects = dlg.SelectedList;
                }
            }
        }
        /// <summary>
        /// For selection of COR file from list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            // strSelectedItem is a field that chkFull_CheckedChanged also reads, so it must be set
            // before the flow diagram check below.
            ListBox listBox = (ListBox)sender;

            //get the file selected
            strSelectedItem = listBox.SelectedItem as string;
            if (!string.IsNullOrEmpty(strSelectedItem))
            {
                try
                {
                    // Exceptions from CheckArgs or EnableGraphs are caught and not shown, so the
                    // flow diagram boxes below are still updated after a graph failure.
                    EnableGraphs(CheckArgs());
                }
                catch (Exception ex)
                {
                    string.Format(ex.Message);
                }

                FlowDiagramHelper diag = new FlowDiagramHelper();
                // Same rule as in chkFull_CheckedChanged: the full-report diagram box also needs
                // Full checked, while the page-only box needs only the drawing.
                if(diag.CheckPSFlowDrawingExists(strSelectedItem)) {
                    if(chkFull.Checked) {
                        chkPSFlowDiag.Enabled = true;
                    }
                    chkPSFlowDiagPageOnly.Enabled = true;
                } else {
                    chkPSFlowDiag.Enabled = false;
                    chkPSFlowDiagPageOnly.Enabled = false;
                    chkPSFlowDiagPageOnly.Checked = false;
                }
               
            }
        }
        /// <summary>
        /// To detect options applicable
        /// </summary>
        /// <param name="bStartedFromSuperChems"></param>
        public void EnableGraphs(bool bStartedFromSuperChems = false)
        {
            // When the parameter is true, the stored _corFile is used even if the list is empty;
            // otherwise the first selected list item is used.
            if (listFiles.Items.Count > 0 | bStartedFromSuperChems)
            {
               
                string selectedFile = (bStartedFromSuperChems) ? _corFile : listFiles.SelectedItems[0].ToString();

                if (!string.IsNullOrEmpty(selectedFile))
                {
                    // The database must be opened first, because EnableApplicableGraphs looks up
                    // variables through SuperHelper.Db.
                    SelectDatabase(selectedFile);
                    EnableApplicableGraphs(selectedFile);  

                    // FindEnabledRadioButon looks for a model radio button on the current tab to
                    // check. If it finds none, the graph group is disabled and nothing is checked.
                    RadioButton rbNextChecked = FindEnabledRadioButon(pgModels.SelectedTabPage, false);

                    if (rbNextChecked == null)
                    {
                        EnableGraphsGroupBox(false);
                        return;
                    }
                    else
                    {
                        EnableGraphsGroupBox(true);
                        rbNextChecked.Checked = true;
                    }
                }
            }
            else
            {
                // With no listed files and a false parameter, every model radio button and both
                // select and clear buttons are disabled; the light grey RGB 240,240,240 marks a
                // disabled button.
                GrayOutGraphicRadioButtons();
                EnableGraphsGroupBox(false);
                btnSCClearAllModels.Enabled = false;
                btnSCSelectAllModels.Enabled = false;
                btnSCSelectAllModels.BackColor = btnSCSelectAllModels.Enabled ? Global.layout.buttonBGColor : Color.FromArgb(240, 240, 240);
                btnSCClearAllModels.BackColor = btnSCClearAllModels.Enabled ? Global.layout.buttonBGColor : Color.FromArgb(240, 240, 240);
            }
        }
        /// <summary>
        /// To select database
        /// </summary>
        /// <param name="strFile"></param>
        private void SelectDatabase(string strFile)
        {
            // The database is reopened only when none is open or the file name differs, so picking
            // the same file again reuses the open database. The names are compared as exact
            // strings.
            if (!SuperHelper.HasDb || SuperHelper.Db.FileName != strFile)
            {
                SuperHelper.SetDb(strFile, true);
            }
        }
        /// <summary>
        /// Max Compound for lPool Model number
        /// </summary>
        /// <param name="strFile"></param>
        /// <returns></returns>
        public void GetMaxNumberLPoolCompoundsList(string strFile)
        {

            // Scans every scenario. For each one that has the lpool model and a mix name, the
            // combo is refilled with 1 to N plus a selected "All" entry, but only when N is larger
            // than the current item count minus the "All" entry. For example, mixes of 3 then 5
            // compounds first give 1,2,3,All, then 1 to 5 and All; a later mix of 2 leaves it
            // unchanged. An empty combo has count 0, so any N of 0 or more fills it.
            ObjectManager objMgr = new ObjectManager(strFile);
            Compounds comp = new Compounds();
            
            foreach (string strScenario in objMgr.ScList)
            {
                List<string> lstModels = objMgr.GetModels(strScenario, false);
                if (lstModels.Count > 0 && lstModels.Contains("lpool"))
                {
                    cmbCompoundCount.Enabled = true;
                    string strMixName = comp.GetMixName(strScenario);
                    if (!string.IsNullOrEmpty(strMixName))
                    {
                        int nNumberofCompounds = comp.GetNumCompounds(strMixName);
                        int nItems = cmbCompoundCount.Items.Count;

                        if (nNumberofCompounds > (nItems - 1))
                        {
                            cmbCompoundCount.Items.Clear();
                            for (int i = 1; i <= nNumberofCompounds; i++)
                            {
                                cmbCompoundCount.Items.Add(i);
                            }
                            cmbCompoundCount.SelectedIndex = cmbCompoundCount.Items.Add("All");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Max Compound for mugf Model number
        /// </summary>
        /// <param name="strFile"></param>
        /// <returns></returns>
        public void GetMaxNumberMugfCompounds(string strFile)
        {

            // Same sizing rule as the lpool list. The combo is enabled as soon as any scenario has
            // mugf, even when that scenario has no mix name.
            ObjectManager objMgr = new ObjectManager(strFile);
            Compounds comp = new Compounds();
            foreach (string strScenario in objMgr.ScList)
            {
                List<string> lstModels = objMgr.GetModels(strScenario, false);
                if (lstModels.Contains("mugf"))
                {
                    cmbCompoundCountMugf.Enabled = true;
                    string strMixName = comp.GetMixName(strScenario);
                    if (!string.IsNullOrEmpty(strMixName))
                    {
                        int nNumberofCompounds = comp.GetNumCompounds(strMixName);
                        int nItems = cmbCompoundCountMugf.Items.Count;
                        if (nNumberofCompounds > (nItems - 1))
                        {
                            cmbCompoundCountMugf.Items.Clear();
                            for (int i = 1; i <= nNumberofCompounds; i++)
                            {
                                cmbCompoundCountMugf.Items.Add(i);
                            }
                            cmbCompoundCountMugf.SelectedIndex = cmbCompoundCountMugf.Items.Add("All");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Max Compound for M2P Model number
        /// </summary>
        /// <param name="strFile"></param>
        /// <returns></returns>
        public void GetMaxNumberM2pCompounds(string strFile)
        {

            // Same sizing rule as the lpool list, applied to scenarios that contain the m2p model.
            ObjectManager objMgr = new ObjectManager(strFile);
            Compounds comp = new Compounds();
            foreach (string strScenario in objMgr.ScList)
            {
                List<string> lstModels = objMgr.GetModels(strScenario, false);
                if (lstModels.Contains("m2p"))
                {
                    cmbCompoundCountM2p.Enabled = true;
                    string strMixName = comp.GetMixName(strScenario);
                    if (!string.IsNullOrEmpty(strMixName))
                    {
                        int nNumberofCompounds = comp.GetNumCompounds(strMixName);
                        int nItems = cmbCompoundCountM2p.Items.Count;
                        if (nNumberofCompounds > (nItems - 1))
                        {
                            cmbCompoundCountM2p.Items.Clear();
                            for (int i = 1; i <= nNumberofCompounds; i++)
                            {
                                cmbCompoundCountM2p.Items.Add(i);
                            }
                            cmbCompoundCountM2p.SelectedIndex = cmbCompoundCountM2p.Items.Add("All");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// To show allow graphs as per varaiable mapping
        /// </summary>
        /// <param name="strFile"></param>
        /// <returns></returns>
        public bool EnableApplicableGraphs(string strFile)
        {
            // Runs in this order: disable every model radio button, clear and disable the three
            // compound combos, refill them from the file, then enable each radio button whose
            // model has a "<model>.o.TimeStamp" variable in the open database. Returns true if at
            // least one radio button was enabled.
            RadioButton rbTmp;
            bool bEnabled = false;
            string strModel = null;

            GrayOutGraphicRadioButtons();
            cmbCompoundCount.Items.Clear();
            cmbCompoundCountMugf.Items.Clear();
            cmbCompoundCountM2p.Items.Clear();
            cmbCompoundCount.Enabled = false;
            cmbCompoundCountMugf.Enabled = false;
            cmbCompoundCountM2p.Enabled = false;
            GetMaxNumberLPoolCompoundsList(strFile);
            GetMaxNumberMugfCompounds(strFile);
            GetMaxNumberM2pCompounds(strFile);
            foreach (string strModelKey in modelNameSelection.Keys)
            {
                //use number in mugf to seprate since both use same model
                if (strModelKey.Contains("mugf"))
                {
                    strModel = "mugf";
                }
                else if (strModelKey.Contains("m2p"))
                {
                    strModel = "m2p";
                }
                else
                {
                    strModel = strModelKey;
                }

                string strKey = string.Format("{0}.o.TimeStamp", strModel);
                if (SuperHelper.Db.HasVarEntry(strKey))
                {
                    modelNameSelection.TryGetValue(strModelKey, out rbTmp);
                    rbTmp.Enabled = true;
                    bEnabled = true;
                }
            }

            return bEnabled;
        }
        /// <summary>
        /// To get current selected units
        /// </summary>
        /// <returns></returns>
        public UnitSystem GetCurrentSelectedUnits()
        {
            // Uses the same mapping as the click handler. When user units are chosen but missing,
            // it only warns and still returns UserDefined; the unit list itself is not returned.
            UnitSystem unitSystem = UnitSystem.Other;

            if (rbtnSiUnit.Checked)
            {
                unitSystem = UnitSystem.Si;
            }
            else if (rbtnEnglishUnit.Checked)
            {
                unitSystem = UnitSystem.English;
            }
            else if (rbtnMetricUnit.Checked)
            {
                unitSystem = UnitSystem.Metric;
            }
            else if (rbtnScUnit.Checked)
            {
                unitSystem = UnitSystem.SuperChems;
            }
            else if (rbtnUserUnits.Checked)
            {
                unitSystem = UnitSystem.UserDefined;

                if (_userDefinedUnits == null)
                {
                    Messenger.Warning("Please select user defined units!");
                    Global.ApplicationDone();
                    return unitSystem;
                }
            }

            return unitSystem;
        }

        /// <summary>
        /// To reset for list of models
        /// </summary>
        public void GrayOutGraphicRadioButtons()
        {
            // Disables every mapped model radio button; EnableApplicableGraphs turns the ones with
            // data back on afterwards.
            foreach (string strModel in modelNameSelection.Keys)
            {
                RadioButton rbTemp;
                modelNameSelection.TryGetValue(strModel, out rbTemp);
                if (rbTemp != null)
                {
                    rbTemp.Enabled = false; //enable when needed
                }
            }
        }

        /// <summary>
        /// To enable or disable graph settings groupbox
        /// </summary>
        public void EnableGraphsGroupBox(bool bGrayOut)
        {
            // A true argument enables the group and the buttons. Enabled is set before BackColor
            // reads it, so each button's color matches its new state.
            graphSettingControl.EnableGraphGroupBox(bGrayOut);
            btnSCSelectAllModels.Enabled = bGrayOut;
            btnSCClearAllModels.Enabled = bGrayOut;
            btnSCSelectAllModels.BackColor = btnSCSelectAllModels.Enabled ? Global.layout.buttonBGColor : Color.FromArgb(240, 240, 240);
            btnSCClearAllModels.BackColor = btnSCClearAllModels.Enabled ? Global.layout.buttonBGColor : Color.FromArgb(240, 240, 240);
        }

        /// <summary>
        /// add all the model radio controls
        /// </summary>
        public void InitModelRbList()
        {
            // Keys are model names that EnableApplicableGraphs turns into "<key>.o.TimeStamp"
            // lookups; "m2p1" and "mugf1" are second radio buttons for the m2p and mugf models.
            // This must run before EnableGraphs, or no model radio button can be enabled.
            modelNameSelection.Add("lpool", rbtnLpool);
            modelNameSelection.Add("m2p", rbtnM2p);
            modelNameSelection.Add("m2p1", rbtnM2p1);
            modelNameSelection.Add("mugf", rbtnMugf);
            modelNameSelection.Add("mugf1", rbtnMugf1);
            modelNameSelection.Add("pipeg", rbtnPipeV);
            modelNameSelection.Add("pipe2p", rbtnPipe2p);
            modelNameSelection.Add("pipel", rbtnPipel);
            modelNameSelection.Add("headerg", rbtnHeaderV);
            modelNameSelection.Add("header2p", rbtnHeader2p);
            modelNameSelection.Add("headerl", rbtnHeaderL);
            modelNameSelection.Add("jetd", rbtnJetd);
            modelNameSelection.Add("2pjet", rbtnJet2p);
            modelNameSelection.Add("wcurt", rbtnWaterSp);
            modelNameSelection.Add("igpc", rbtnIgpc);
            modelNameSelection.Add("fdur", rbtnFdur);
            modelNameSelection.Add("ihgas", rbtnHeavyGasInt);
            modelNameSelection.Add("chgas", rbtnHeavyGasCont);
            modelNameSelection.Add("pb1", rbtnSLAB);
            modelNameSelection.Add("hcfp", rbtnHcfp);
            modelNameSelection.Add("vcfire", rbtnVCFire);
            modelNameSelection.Add("gfjet", rbtnGfjet);
            modelNameSelection.Add("2pfjet", rbtnFjet2p);
            modelNameSelection.Add("fball", rbtnFireball);
            modelNameSelection.Add("uvce", rbtnTNT);
            modelNameSelection.Add("shock", rbtnTNOShock);
            modelNameSelection.Add("multi", rbtnTNOMulti);
            modelNameSelection.Add("strehlow", rbtnStrehlow);
            modelNameSelection.Add("tkop", rbtnVapor);
            modelNameSelection.Add("tkop2p", rbtn2P);
        }

        /// <summary>
        /// Gets the int value of the font size selected
        /// </summary>
        /// <returns></returns>
        private int GetFontSizeType()
        {
            // Medium's value 1 is the default whenever Small, Large and Extra are all unchecked;
            // Extra gives 3.
            int nFontSizeType = 1;

            // Documentation says 0 = Small, 1 = Med, 2 = Large
            if (rbtnSmall.Checked)
            {
                nFontSizeType = 0;
            }
            else if (rbtnLarge.Checked)
            {
                nFontSizeType = 2;
            }
            else if (rbtnExtra.Checked)
            {
                nFontSizeType = 3;
            }
            return nFontSizeType;
        }

        /// <summary>
        /// Set font size value
        /// </summary>
        /// <param name="n"></param>
        private void SetFontSizeType(int n)
        {
            // The inverse of GetFontSizeType: 0, 2 and 3 check Small, Large and Extra. Any other
            // value, for example 1 or 7, checks Medium, so a value saved from GetFontSizeType
            // restores the same button.
            if (n == 0)
            {
                rbtnSmall.Checked = true;
                return;
            }

            if (n == 2)
            {
                rbtnLarge.Checked = true;
                return;
            }

            if (n == 3)
            {
                rbtnExtra.Checked = true;
                return;
            }
            //default
            rbtnMedium.Checked = true;
        }
    #endregion
    }
}

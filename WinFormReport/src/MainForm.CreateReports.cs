/*
 * Handles the report-generation button on the main form and the option controls that feed it. The
 * click handler checks the inputs in a fixed order and stops at the first one that fails. The
 * checks cover the selected files, the output folder, the report types, the units, the logo and
 * the output format. It then rebuilds `uiSettings` from the controls, renames existing output
 * files to backups, and hands off to `DoWork` (or to `DoWordReportWork` for Word reports),
 * sometimes after a filter dialog. The `CheckedChanged` handlers keep dependent checkboxes
 * enabled, checked or visible to match their parent options. State shared between the handlers
 * includes `uiSettings`, `currentLogoPath`, `logoBmp`, `strSelectedItem`, `bShowPSOCustomInfoDlg`
 * and several `Global` flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using log4net;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Linq;
using WinFormReport.Forms;
using WinFormReport.lanneTec;

using WinFormReport.Controls;
using WinFormReport.Helpers;
using calnoVio.ScObj;

using calnoVio.ReportCommon;
using calnoVio.Report.Reports.ReliefDevices;
using System.IO;
using calnoVio.ioUnit;
using calnoVio.DBObj;
using zalneTec;

namespace WinFormReport
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Validation comes before any option is written to `uiSettings`, and backups are made only
        /// after every check has passed. Most failed checks show a message, switch to the relevant
        /// tab, set `_boxToBlink` to the group that needs attention and start `tmrBlink` to flash
        /// it. They then call `Global.ApplicationDone` and return.
        /// </summary>
        private void btnCreateReports_Click(object sender, EventArgs e)
        {
            // Called before anything else, so whatever it sets is in place before any radio button
            // or combo below is read.
            SyncRepMethodRBCmb();

            // Settings are saved only when the form was not started from the host application and
            // a database manager is available; the database's own file name is passed along.
            if (!this.isFromSuperChems)
            {
                DBManager dBManager = SuperHelper.Db;
                if (dBManager != null)
                {
                    string filename = dBManager.FileName;
                    SaveSettings(this, dBManager, filename);
                }
            }

            List<string> checkedFiles = new List<string>();
            // Only interactive runs force this flag to true; in service mode it keeps whatever
            // value it already had.
            if (!Global.isService)
            {
                Global.continueforUnPrepared = true;
            }
            // The warning and audit state from a previous run is reset here, so each run starts
            // clean; the audit export button is hidden at the start of every run.
            global::Helpers.Global.bWarningEncountered = false;
            Global.isAudit = false;
            btnExportAudit.Visible = false;
            // `CheckGetFiles` fills `checkedFiles`; a false result ends the run with no message
            // from this method.
            if (!CheckGetFiles(checkedFiles))
            {
                Global.ApplicationDone();
                return; //No file selected
            }

            // The folder text is trimmed before the existence check and before it is stored in
            // `uiSettings.OutDir` further down.
            string outDir = cmbDir.Text.Trim();
            if (!Directory.Exists(outDir))
            {
                Messenger.Show(this, string.Format("Invalid output directory <{0}>!", outDir), "",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, false, true);
                tabAll.SelectedTab = tabReport;
                _boxToBlink = grpReportType;
                tmrBlink.Enabled = true;
                cmbDir.Focus();
                Global.ApplicationDone();
                return;
            }

            // The Word path runs only when the box is both checked and enabled. It skips every
            // later check (report type, units, logo and format) and builds its scenario list from
            // the first checked file only. It returns whether or not the dialog was accepted.
            if (chkGenerateWordReports.Checked && chkGenerateWordReports.Enabled)
            {
                _selectedScenarios = new List<object>();
                string title = "scenarios";

                ObjectFilterForm objectFilterForm = new ObjectFilterForm(checkedFiles[0], ReportMethodEnum.ScenarioBased);
                this.Cursor = Cursors.Default;
                if (objectFilterForm.ShowDialog(this) == DialogResult.OK)
                {
                    // An accepted dialog with nothing selected still ends the run, with a warning.
                    if (objectFilterForm.SelectedList.Count == 0)
                    {
                        Messenger.Warning(string.Format("No selected {0}!", title), false, false);
                        Global.ApplicationDone();
                        return;
                    }

                    // The selection, the input files and the output folder are stored before
                    // `DoWordReportWork` is called.
                    this._selectedScenarios = objectFilterForm.SelectedList;
                    uiSettings.InputFiles = checkedFiles;
                    uiSettings.OutDir = cmbDir.Text;
                    prgStatus.Visible = true;
                    DoWordReportWork();

                }
                return;
            }

            //------Checking the others...
            if (rbtnScKeyBased.Checked && (!chkFull.Checked) && (!chkOverpressure.Checked)
                && (!chkSpecSheet.Checked) && (!chkVisioPageOnly.Checked) && (!chkPSFlowDiag.Checked) && (!chkIncludeFaultTree.Checked)
                && (!chkPSFlowDiagPageOnly.Checked) && (!chkPFDFlowDiagPageOnly.Checked) && (!chkPID.Checked) && (!chkFullwithSpecSheet.Checked))
            {
                // Only the `ScKeyBased` method needs at least one report-type box; model, scenario
                // and equipment based runs pass this check with none of the boxes checked.
                Messenger.Show(this, "Please select one or more report type(s) to generate!", "",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, false, false);
                tabAll.SelectedTab = tabSettings;
                _boxToBlink = grpReportType;
                tmrBlink.Enabled = true;
                Global.ApplicationDone();
                tmrBlink.Enabled = true;
                return;
            }

            // If no unit radio button is checked, the system stays `Other`; `unitList` stays null
            // for every choice except user-defined.
            UnitSystem selectedUnitEnum = UnitSystem.Other;
            List<Unit> unitList = null;
            if (rbtnSiUnit.Checked)
            {
                selectedUnitEnum = UnitSystem.Si;
            }
            else if (rbtnEnglishUnit.Checked)
            {
                selectedUnitEnum = UnitSystem.English;
            }
            else if (rbtnMetricUnit.Checked)
            {
                selectedUnitEnum = UnitSystem.Metric;
            }
            else if (rbtnScUnit.Checked)
            {
                selectedUnitEnum = UnitSystem.SuperChems;
            }
            else if (rbtnUserUnits.Checked)
            {
                selectedUnitEnum = UnitSystem.UserDefined;
                // User-defined units need a list chosen beforehand; without one, the units group
                // blinks and the run stops.
                if (userDefinedUnits == null)
                {
                    Messenger.Show("Please select user defined units!", false, false);
                    tabAll.SelectedTab = tabSettings;
                    _boxToBlink = grpUnits;
                    tmrBlink.Enabled = true;
                    Global.ApplicationDone();
                    return;
                }
                else
                {
                    unitList = userDefinedUnits;
                }
            }

            //entry logo selections error checking			
            if (rbtnUserLogo.Checked && currentLogoPath == string.Empty)
            {
                // `btnBrowseLogo_Click` clears `currentLogoPath` when an image fails to load, so a
                // failed logo load also ends the run here while the user logo option is on.
                Messenger.Show("Please select logo image!", false, false);
                tabAll.SelectedTab = tabSettings;
                _boxToBlink = groupBoxLogo;
                tmrBlink.Enabled = true;
                Global.ApplicationDone();
                return;
            }


            // At least one format is required. Both may be checked, in which case both the Xps and
            // Pdf options are added below.
            if (!chkXps.Checked && !chkPdf.Checked)
            {
                Messenger.Show("Please select output format!", false, false);
                tabAll.SelectedTab = tabSettings;
                _boxToBlink = grpOutputFormat;
                tmrBlink.Enabled = true;
                Global.ApplicationDone();
                return;
            }

            // `ClearOptions` is called before any report-type flag or fixed option below is added
            // to `uiSettings`.
            uiSettings.InputFiles = checkedFiles;
            uiSettings.OutDir = outDir;
            uiSettings.ClearOptions();

            // The first input file sets the global input path and the name of the error log.
            global::Helpers.Global.inputFileFullPath = uiSettings.InputFiles[0];
            string defaultLogPath = Path.Combine(Application.StartupPath, @"Error.log");
            // The per-file log path is built by replacing ".cor" with ".log" in the first input
            // path, using an ordinal ignore-case comparison.
            string errorLogPath = global::Helpers.Global.ReplaceString(uiSettings.InputFiles[0], ".cor", ".log",
                           StringComparison.OrdinalIgnoreCase);
            // The default log in the startup folder is deleted only when the per-file log exists.
            // Exceptions from either deletion are swallowed so the run continues, and if the first
            // deletion throws, the second is not attempted.
            if (File.Exists(errorLogPath))
            {
                try
                {
                    File.Delete(errorLogPath);
                    if (File.Exists(defaultLogPath))
                    {
                        File.Delete(defaultLogPath);
                    }
                }
                catch (Exception)
                {
                }
            }

            // Unlike the boxes below it, the full report box is not also checked for `Enabled`.
            if (chkFull.Checked)
            {
                uiSettings.ReportTypes |= ReportTypeEnum.FullReport;
            }

            if (chkOverpressure.Checked && chkOverpressure.Enabled)
            {
                uiSettings.ReportTypes |= ReportTypeEnum.OverpressureReport;
            }

            if (chkSpecSheet.Checked && chkSpecSheet.Enabled)
            {
                uiSettings.ReportTypes |= ReportTypeEnum.SpecSheet;
                // The Excel spec sheet flag can only be added together with the spec sheet flag
                // itself.
                if (chkSpecSheetExcel.Checked && chkSpecSheetExcel.Enabled)
                {
                    uiSettings.ReportTypes |= ReportTypeEnum.FileIO_ExcelSpecSheet;
                }
            }

            if (chkPID.Checked && chkPID.Enabled)
            {
                uiSettings.ReportTypes |= ReportTypeEnum.VisioPid;
            }
            if (chkFullwithSpecSheet.Checked && chkFullwithSpecSheet.Enabled)
            {
                uiSettings.ReportTypes |= ReportTypeEnum.FullWithSpecSheets;
            }

            if (chkVisioPageOnly.Checked && chkVisioPageOnly.Enabled)
            {
                uiSettings.ReportTypes |= ReportTypeEnum.VisioPIDReport;
            }
            if (chkPSFlowDiag.Checked && chkPSFlowDiag.Enabled)
            {
                uiSettings.ReportTypes |= ReportTypeEnum.PSFlowDiagram;
            }

            if (chkPSFlowDiagPageOnly.Checked && chkPSFlowDiagPageOnly.Enabled)
            {
                uiSettings.ReportTypes |= ReportTypeEnum.PSODiagram;
            }
            #region PFD flow diagram
            if (chkPFDFlowDiag.Checked && chkPFDFlowDiag.Enabled)
            {
                uiSettings.ReportTypes |= ReportTypeEnum.PFDFlowDiagram;
            }
            if (chkPFDFlowDiagPageOnly.Checked && chkPFDFlowDiagPageOnly.Enabled)
            {
                uiSettings.ReportTypes |= ReportTypeEnum.PFDDiagramReport;
            }
            #endregion
            if (chkIncludeFaultTree.Checked && chkIncludeFaultTree.Enabled)
            {
                uiSettings.ReportTypes |= ReportTypeEnum.FaultTree;
            }

            //-----------
            if (rbtnUserLogo.Checked)
            {
                // The logo path is stored even when the user logo option is off; only the
                // `UseCompanyLogo` option depends on the radio button.
                uiSettings.FixedOptions.AddOption(OptionEnum.UseCompanyLogo);
            }
            uiSettings.FixedOptions.UserLogoPath = currentLogoPath;
            //-----------
            if (chkXps.Checked)
            {
                uiSettings.FixedOptions.AddOption(OptionEnum.Xps);
            }
            if (chkPdf.Checked)
            {
                uiSettings.FixedOptions.AddOption(OptionEnum.Pdf);
            }
            uiSettings.FixedOptions.CoverFontSize = GetFontSizeType();

            // Accuracy starts at no rounding and only the sig-digit combo below sets it; the
            // radio buttons set from Global.percentTolerance change the UI but not this value.
            uiSettings.FixedOptions.Accuracy = AccuracyEnum.NoRoundingAtAll;
            if (!string.IsNullOrEmpty(Global.percentTolerance))
            {
                if (Global.percentTolerance == "0")
                {
                    rbtnFormat0.Checked = true;
                }
                else if (Global.percentTolerance == "0.0")
                {
                    rbtnFormat00.Checked = true;
                }
                else if (Global.percentTolerance == "0.00")
                {
                    rbtnFormat000.Checked = true;
                }
            }
            // The combo overrides the radio buttons set from `percentTolerance` just above. For
            // example, a tolerance of "0.00" with the combo on "0.0" ends with `rbtnFormat00`
            // checked and `Accuracy` set to `Tenths`.
            string sigDigitOption = cmbSigDigits.SelectedItem as string;
            if (sigDigitOption != null)
            {
                switch (sigDigitOption)
                {
                    case "0":
                        rbtnFormat0.Checked = true;
                        rbtnFormat00.Checked = false;
                        rbtnFormat000.Checked = false;
                        uiSettings.FixedOptions.Accuracy = AccuracyEnum.One;
                        break;
                    case "0.0":
                        rbtnFormat0.Checked = false;
                        rbtnFormat00.Checked = true;
                        rbtnFormat000.Checked = false;
                        uiSettings.FixedOptions.Accuracy = AccuracyEnum.Tenths;
                        break;
                    case "0.00":
                        rbtnFormat0.Checked = false;
                        rbtnFormat00.Checked = false;
                        rbtnFormat000.Checked = true;
                        uiSettings.FixedOptions.Accuracy = AccuracyEnum.Digit3;
                        break;
                    // Any other text, or no selection, leaves Accuracy at no rounding.
                    default:
                        break;
                }
            }
            // Whether to exclude the tolerance follows the tolerance box directly; it does not
            // depend on the accuracy chosen above.
            uiSettings.FixedOptions.ExcludeTolerance = chkTolerance.Checked;
            uiSettings.FixedOptions.SelectedSystem = selectedUnitEnum;
            uiSettings.FixedOptions.UnitList = unitList;
            // Sections are passed only when the user-sections control reports some; otherwise the
            // list is explicitly set to null.
            if (userSectionsControl1.HasUserSections)
            {
                uiSettings.FixedOptions.SectionList = Helper.SectionList;
            }
            else
            {
                uiSettings.FixedOptions.SectionList = null;
            }
            //-----------
            if (rbtnScKeyBased.Checked)
            {
                // If none of the four method radio buttons is checked, `ReportMethod` keeps
                // whatever value it already had.
                uiSettings.ReportMethod = ReportMethodEnum.ScKeyBased;
            }
            else if (rbtnModelBased.Checked)
            {
                uiSettings.ReportMethod = ReportMethodEnum.ModelBased;
            }
            else if (rbtnScBased.Checked)
            {
                uiSettings.ReportMethod = ReportMethodEnum.ScenarioBased;
            }
            else if (rbtnEquipBased.Checked)
            {
                uiSettings.ReportMethod = ReportMethodEnum.EquipmentBased;
            }

            // Before any report is generated, every existing output file of every input is renamed
            // to a backup. The first exception stops the whole run, and any files already renamed
            // stay as backups.
            foreach (string inFull in checkedFiles)
            {
                try
                {
                    List<string> outNames = GetOutputFileNames(inFull);
                    foreach (string outFull in outNames)
                    {
                        if (File.Exists(outFull))
                        {
                            BackupFile(outFull);//No report! Just backup
                        }
                    }
                }
                catch (Exception ex)
                {
                    Messenger.Show(this, string.Format("The file <{0}> or the targeted output file(s) may have been opened by another program!\n\n{1}", inFull, ex.Message),
                        "Cannot Write to File", MessageBoxButtons.OK, MessageBoxIcon.Error, false, false);
                    Global.ApplicationDone();
                    return;
                }
            }

            // `ScKeyBased` is the only method that accepts several input files; every other method
            // continues below and needs exactly one.
            if (rbtnScKeyBased.Checked)
            {
                DoWork();
                return;
            }

            if (uiSettings.InputFiles.Count != 1)
            {
                Helper.ShowInfo("Please select one file only!", "One File Only", this);
                Global.ApplicationDone();
                return;
            }


            // In service mode no filter dialog is shown, so `SelectedObjects` is not set here
            // before `DoWork` runs.
            if (Global.isService)
            {
                DoWork();
                return;
            }

            if (rbtnModelBased.Checked)
            {
                this.Cursor = Cursors.WaitCursor;
                // The wait cursor covers only the construction of the filter form; it is reset
                // before the modal dialog opens. If the dialog is cancelled, nothing is generated.
                ModelFilterForm modelFilterForm = new ModelFilterForm(uiSettings.InputFiles[0]);
                this.Cursor = Cursors.Default;
                if (modelFilterForm.ShowDialog(this) == DialogResult.OK)
                {
                    if (modelFilterForm.SelectedList.Count == 0)
                    {
                        Helper.ShowWarning("No selected models!", "No Model Selected", this, false);
                        Global.ApplicationDone();
                        return;
                    }
                    uiSettings.FixedOptions.SelectedObjects = modelFilterForm.SelectedList;

                    DoWork();
                }
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
                ObjectFilterForm objectFilterForm;
                string title = "objects";
                // The scenario radio button picks the scenario list; any other method reaching
                // this branch gets the equipment list. `title` only changes the wording of the
                // warning.
                if (rbtnScBased.Checked)
                {
                    objectFilterForm = new ObjectFilterForm(uiSettings.InputFiles[0],
                        ReportMethodEnum.ScenarioBased);
                    title = "scenarios";
                }
                else
                {
                    objectFilterForm = new ObjectFilterForm(uiSettings.InputFiles[0],
                        ReportMethodEnum.EquipmentBased);
                    title = "equipments";
                }
                this.Cursor = Cursors.Default;
                if (objectFilterForm.ShowDialog(this) == DialogResult.OK)
                {
                    if (objectFilterForm.SelectedList.Count == 0)
                    {
                        Messenger.Show(this, string.Format("No selected {0}!", title), false, false);
                        Global.ApplicationDone();
                        return;
                    }
                    uiSettings.FixedOptions.SelectedObjects = objectFilterForm.SelectedList;

                    DoWork();
                }
            }

        }

        /// <summary>
        /// Reads the precision from the radio buttons, not the combo, and overwrites
        /// uiSettings.FixedOptions.Accuracy as a side effect; with the tolerance box unchecked it
        /// always yields NoRoundingAtAll.
        /// </summary>
        public AccuracyEnum GetFixedAccuracyOption()
        {
            uiSettings.FixedOptions.Accuracy = AccuracyEnum.NoRoundingAtAll;
            if (chkTolerance.Checked)
            {
                // This maps the radio buttons rather than `cmbSigDigits`: `rbtnFormat0` gives
                // `One`, `rbtnFormat00` gives `Tenths`, `rbtnFormat000` gives `Digit3`, and none
                // checked leaves no rounding.
                if (rbtnFormat0.Checked)
                {
                    uiSettings.FixedOptions.Accuracy = AccuracyEnum.One;
                }
                else if (rbtnFormat00.Checked)
                {
                    uiSettings.FixedOptions.Accuracy = AccuracyEnum.Tenths;
                }
                else if (rbtnFormat000.Checked)
                {
                    uiSettings.FixedOptions.Accuracy = AccuracyEnum.Digit3;
                }
            }
            return uiSettings.FixedOptions.Accuracy;
        }
        /// <summary>
        /// Keeps a single backup per output file. An existing backup is deleted first because
        /// `File.Move` throws when the destination exists. For example, Report.pdf becomes
        /// Report.pdf.~bak and replaces any older Report.pdf.~bak. Exceptions propagate to the
        /// caller's catch.
        /// </summary>
        void BackupFile(string outFull)
        {
            string bakFile = outFull + ".~bak";
            if (File.Exists(bakFile))
            {
                File.Delete(bakFile);
            }
            File.Move(outFull, bakFile);
        }

        private void tabAll_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Graphic options are saved when leaving the graphic tab, for the model tab selected
            // at that moment. `prevTabPage` must be updated after this check, otherwise the check
            // would compare against the new tab.
            if (prevTabPage == tabGraphic) //if leaving from graphicTab, save changes
            {
                SaveGraphicOptionForTab(tabModels.SelectedTab);
            }
            prevTabPage = tabAll.SelectedTab;
            if (currentRadioButton == null)
            {
                // With no current radio button, index 20 is used. Otherwise the button's `Tag`
                // must hold a boxed int, or the cast throws.
                graphSettingControl.SetIndex(20);
            }
            else
            {
                graphSettingControl.SetIndex((int)currentRadioButton.Tag);
            }
        }

        /// <summary>
        /// The sub-options of the full report are enabled only while the full box is checked, and
        /// unchecking it also clears them; the `chkPID` box additionally needs `HasVisio`. The
        /// flow-diagram section then overrides the enabled state of the PS and PFD boxes according
        /// to whether drawings exist for `strSelectedItem`.
        /// </summary>
        private void chkFull_CheckedChanged(object sender, EventArgs e)
        {
            chkPID.Enabled = chkFull.Checked && viszalneTec.HasVisio;
            if (!chkFull.Checked)
            {
                chkPID.Checked = chkFull.Checked && viszalneTec.HasVisio;
            }
            chkFullwithSpecSheet.Enabled = chkFull.Checked;
            if (!chkFull.Checked)
            {
                chkFullwithSpecSheet.Checked = chkFull.Checked;
            }

            #region PsoFlow diagram
            chkPSFlowDiag.Enabled = chkFull.Checked;
            if (!chkFull.Checked)
            {
                chkPSFlowDiag.Checked = chkFull.Checked;
            }
            chkPFDFlowDiag.Enabled = chkFull.Checked;
            if (!chkFull.Checked)
            {
                chkPFDFlowDiag.Checked = chkFull.Checked;
            }
            chkIncludeFaultTree.Enabled = chkFull.Checked;
            if (!chkFull.Checked)
            {
                chkIncludeFaultTree.Checked = chkFull.Checked;
            }
            // Both helpers are created afresh on each toggle and used only for the existence
            // checks below.
            FlowDiagramHelper flowDiagramHelper = new FlowDiagramHelper();
            PFDFlowDiagramHelper pfdFlowDiagramHelper = new PFDFlowDiagramHelper();
            if (!string.IsNullOrEmpty(strSelectedItem))
            {
                // The PS page-only box is enabled whenever a drawing exists, even with the full
                // report off; the PS box inside the full report still needs the full box. Both
                // boxes are disabled when there is no drawing.
                bool exists = flowDiagramHelper.CheckPSFlowDrawingExists(strSelectedItem);
                if (exists)
                {
                    this.chkPSFlowDiagPageOnly.Enabled = true;
                    //判断whole是否是checked
                    if (chkFull.Checked)
                    {
                        chkPSFlowDiag.Enabled = true;
                    }
                    else
                    {
                        chkPSFlowDiag.Enabled = false;
                    }
                }
                else
                {
                    // `chkPSFlowDiag` is disabled but not unchecked here. `btnCreateReports_Click`
                    // tests `Enabled` as well as `Checked`, so a disabled box adds no report flag.
                    this.chkPSFlowDiagPageOnly.Enabled = false;
                    this.chkPSFlowDiag.Enabled = false;
                    this.chkPSFlowDiagPageOnly.Checked = false;
                }

                // The PFD check mirrors the PS one, using the PFD helper, and is independent of
                // it, so either diagram type can be available without the other.
                bool exist = pfdFlowDiagramHelper.CheckPFDFlowDrawingExists(strSelectedItem);
                if (exist)
                {
                    this.chkPFDFlowDiagPageOnly.Enabled = true;
                    //whole is checked?
                    if (chkFull.Checked)
                    {
                        chkPFDFlowDiag.Enabled = true;
                    }
                    else
                    {
                        chkPFDFlowDiag.Enabled = false;
                    }
                }
                else
                {
                    this.chkPFDFlowDiagPageOnly.Enabled = false;
                    this.chkPFDFlowDiag.Enabled = false;
                    this.chkPFDFlowDiagPageOnly.Checked = false;
                }
            }
            else
            {
                // With no file selected, every flow-diagram box and the fault tree box are
                // disabled, even while the full report box is checked.
                this.chkPSFlowDiagPageOnly.Enabled = false;
                this.chkPSFlowDiag.Enabled = false;
                this.chkPSFlowDiagPageOnly.Checked = false;

                this.chkPFDFlowDiagPageOnly.Enabled = false;
                this.chkPFDFlowDiag.Enabled = false;
                this.chkPFDFlowDiagPageOnly.Checked = false;

                this.chkIncludeFaultTree.Enabled = false;
                this.chkIncludeFaultTree.Checked = false;
            }
            #endregion
        }

        private void chkOverpressure_CheckedChanged(object sender, EventArgs e)
        {
            // Together with `chkNoSysAdeq_CheckedChanged`, this keeps `chkNoShowRelief` visible
            // only while both overpressure and `chkNoSysAdeq` are checked, and clears it whenever
            // it is hidden.
            if (!chkOverpressure.Checked)
            {
                chkNoShowRelief.Checked = false;
                chkNoShowRelief.Hide();
            }
            else
            {
                if (chkNoSysAdeq.Checked)
                    chkNoShowRelief.Show();
            }
        }

        /// <summary>click browse button to open the file to update the logo picture
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowseLogo_Click(object sender, EventArgs e)
        {
            // The dialog opens in the current logo's folder only when that file still exists.
            if (!string.IsNullOrEmpty(currentLogoPath) && File.Exists(currentLogoPath))
            {
                openFileDialog2.InitialDirectory = Path.GetDirectoryName(currentLogoPath);
            }
            if (openFileDialog2.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    // The new bitmap is loaded before the old one is disposed; if the load
                    // throws, logoBmp still refers to the previous image.
                    String imgPath = openFileDialog2.FileName;//the path of the new logo picture
                    Bitmap newBmp = new Bitmap(imgPath);//created a new Bitmap by imgPath
                    if (logoBmp != null)
                        logoBmp.Dispose();
                    logoBmp = newBmp;
                    pictureBox1.Image = logoBmp;//and show it on the picturebox
                    currentLogoPath = imgPath;//get the updated logo picture path
                }
                catch (Exception ex)
                {
                    // On a load failure the path is cleared, but `logoBmp` and the picture box
                    // keep the previous image.
                    Messenger.Show(ex.Message, false, false);
                    currentLogoPath = string.Empty;
                }
            }
        }

        /// <summary>if select the UserLogo, change the Image to the selected image
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbtnUserLogo_CheckedChanged(object sender, EventArgs e)
        {
            // The browse button is usable only with the user logo option. The cached `logoBmp` is
            // not disposed when the option is turned off, so turning it back on shows the same
            // image again.
            btnBrowseLogo.Enabled = rbtnUserLogo.Checked;
            if (rbtnUserLogo.Checked)
            {
                if (logoBmp != null)
                {
                    pictureBox1.Image = logoBmp;
                }
            }
            else
            {
                pictureBox1.Image = null;
            }
        }

        private void chkPSFlowDiag_CheckedChanged(object sender, EventArgs e)
        {
            // The four flow-diagram handlers share one pattern, each using its own name and
            // orientation globals. The naming dialog opens only when the box becomes checked in an
            // interactive run, after the main form has loaded, and while `bShowPSOCustomInfoDlg`
            // is true. The dialog result is ignored, and the name and orientation are read back
            // before the dialog is disposed.
            if (chkPSFlowDiag.Checked && !Global.isService && Global.MainFormLoaded && this.bShowPSOCustomInfoDlg)
            {
                PSODiag = new PSODiagramName(global::Helpers.Global.PSIsLandscape);
                PSODiag.ShowDialog();
                global::Helpers.Global.PSDiagramName = PSODiag.GetDiagramName();
                global::Helpers.Global.PSIsLandscape = PSODiag.GetOrientation();
                PSODiag.Dispose();
            }
        }

        private void chkPSFlowDiagPageOnly_CheckedChanged(object sender, EventArgs e)
        {
            // Page-only PS diagram: reads and writes the `PSOnlyIsLandscape` and
            // `PSDiagramNameOnly` globals instead of the full-report ones.
            if (chkPSFlowDiagPageOnly.Checked && !Global.isService && Global.MainFormLoaded && this.bShowPSOCustomInfoDlg)
            {
                PSODiag = new PSODiagramName(global::Helpers.Global.PSOnlyIsLandscape);
                PSODiag.ShowDialog();
                global::Helpers.Global.PSDiagramNameOnly = PSODiag.GetDiagramName();
                global::Helpers.Global.PSOnlyIsLandscape = PSODiag.GetOrientation();
                PSODiag.Dispose();
            }
        }

        private void chkPFDFlowDiag_CheckedChanged(object sender, EventArgs e)
        {
            // PFD diagram within the full report: uses the `PFDIsLandscape` and `PFDDiagramName`
            // globals.
            if (chkPFDFlowDiag.Checked && !Global.isService && Global.MainFormLoaded && this.bShowPSOCustomInfoDlg)
            {
                PSODiag = new PSODiagramName(global::Helpers.Global.PFDIsLandscape);
                PSODiag.ShowDialog();
                global::Helpers.Global.PFDDiagramName = PSODiag.GetDiagramName();
                global::Helpers.Global.PFDIsLandscape = PSODiag.GetOrientation();
                PSODiag.Dispose();
            }
        }

        private void chkPFDFlowDiagPageOnly_CheckedChanged(object sender, EventArgs e)
        {
            // Page-only PFD diagram: uses the `PFDOnlyIsLandscape` and `PFDDiagramNameOnly`
            // globals.
            if (chkPFDFlowDiagPageOnly.Checked && !Global.isService && Global.MainFormLoaded && this.bShowPSOCustomInfoDlg)
            {
                PSODiag = new PSODiagramName(global::Helpers.Global.PFDOnlyIsLandscape);
                PSODiag.ShowDialog();
                global::Helpers.Global.PFDDiagramNameOnly = PSODiag.GetDiagramName();
                global::Helpers.Global.PFDOnlyIsLandscape = PSODiag.GetOrientation();
                PSODiag.Dispose();
            }
        }

        private void rbtnScUnit_CheckedChanged(object sender, EventArgs e)
        {
            // With the host application's units selected, the unit button is disabled and greyed
            // with a fixed light colour; otherwise it takes the layout's button colour.
            this.btnViewChangeUnit.Enabled = !rbtnScUnit.Checked;//unchecked to adjust units
            this.btnViewChangeUnit.BackColor = this.btnViewChangeUnit.Enabled ? Global.layout.buttonBGColor : Color.FromArgb(240, 240, 240);
        }

        private void btnViewFileInfo_Click(object sender, EventArgs e)
        {
            // An empty or failed file check returns silently here, with no `ApplicationDone` call.
            List<string> checkedList = new List<string>();
            if (!CheckGetFiles(checkedList))
            {
                return;
            }


            this.Cursor = Cursors.WaitCursor;
            // A single file opens the single-file info form, but only if building it reported no
            // error; several files open the multi-file form without that check.
            if (checkedList.Count == 1)
            {
                ScenarioInfoForm fileInfoForm = new ScenarioInfoForm(checkedList[0]);
                this.Cursor = Cursors.Default;
                if (!fileInfoForm.HasError)
                {
                    fileInfoForm.ShowDialog(this);
                }
            }
            else
            {
                MultiScenarioInfoForm fileInfoForm = new MultiScenarioInfoForm(checkedList);
                this.Cursor = Cursors.Default;
                fileInfoForm.ShowDialog(this);
            }
        }

        private void linkChangeDir_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Exactly one selected file is required, because its folder becomes the output
            // directory.
            if (listFiles.SelectedItems.Count != 1)
            {
                Helpers.Messenger.Show(this, "Please select one and only one file!", "Select one File",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, false, false);
                return;
            }
            string dir = Path.GetDirectoryName(listFiles.SelectedItem.ToString());

            cmbDir.Text = dir;
            // The folder is added to the stored list before the combo is refreshed, so the
            // refreshed list includes it.
            InsertToDirList(dir);

            RefreshOutputDirComboBox();
        }

        private void chkTolerance_CheckedChanged(object sender, EventArgs e)
        {
            // The format group follows the tolerance box. Unchecking the box resets the combo to
            // "0.0", and because `btnCreateReports_Click` maps the combo, a later run then uses
            // `Tenths` accuracy, provided "0.0" is one of the combo's items.
            grpFormat.Enabled = chkTolerance.Checked;
            if (!chkTolerance.Checked)
            {
                cmbSigDigits.SelectedItem = "0.0";
            }
        }

        private void chkNoSysAdeq_CheckedChanged(object sender, EventArgs e)
        {
            // `chkNoShowRelief` is shown only when both this box and overpressure are checked; in
            // every other case it is unchecked and hidden.
            if (chkNoSysAdeq.Checked && chkOverpressure.Checked)
            {
                chkNoShowRelief.Show();
            }
            else
            {
                chkNoShowRelief.Checked = false;
                chkNoShowRelief.Hide();
            }
        }

        private void chkNoShowRelief_CheckedChanged(object sender, EventArgs e)
        {
            // Only visibility follows the overpressure box here; the checked state is left as it
            // is.
            if (chkOverpressure.Checked)
            {
                chkNoShowRelief.Show();
            }
            else
            {
                chkNoShowRelief.Hide();
            }
        }

        private void btnContentOps_Click(object sender, EventArgs e)
        {
            bool isVesselAssessment, isAuditReport, useSpectCaptionSC;
            isVesselAssessment = isAuditReport = useSpectCaptionSC = false;
            // Report-method index 0 selects the SC caption and the SC sequence; index 2 marks an
            // audit report and index 3 a vessel assessment. Index 1 and any other index leave all
            // three flags false.
            switch (cmbReportMethod.SelectedIndex)
            {
                case 0:
                    useSpectCaptionSC = true;
                    break;
                case 2:
                    isAuditReport = true;
                    break;
                case 3:
                    isVesselAssessment = true;
                    break;
            }
            if (useSpectCaptionSC)
            {
                // The SC path supplies a default only for the sequence. The selection is passed to
                // the form as stored, and both values are replaced only when the form returns OK.
                if (uiSettings.FixedOptions.ContentSectionSequenceSC == null)
                {
                    uiSettings.FixedOptions.ContentSectionSequenceSC = SectionNames.Default_SequenceSC;
                }
                lanneTecContentFilterForm form = new lanneTecContentFilterForm(uiSettings.FixedOptions.ContentSectionSequenceSC,
                    uiSettings.FixedOptions.ContentSectionSelectionSC, isVesselAssessment, isAuditReport, useSpectCaptionSC, this);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    uiSettings.FixedOptions.ContentSectionSequenceSC = form.SequenceArray;
                    uiSettings.FixedOptions.ContentSectionSelectionSC = form.NodesSelection;
                }
                return;
            }

            if (uiSettings.FixedOptions.ContentSectionSequence == null)
            {
                uiSettings.FixedOptions.ContentSectionSequence = SectionNames.Default_Sequence;

            }
            // A selection of -1 is replaced by the fixed value 8388607 before the form opens; the
            // sequence falls back to `SectionNames.Default_Sequence` when null.
            if (uiSettings.FixedOptions.ContentSectionSelection == -1)
            {
                uiSettings.FixedOptions.ContentSectionSelection = 8388607;
            }
            {
                lanneTecContentFilterForm form = new lanneTecContentFilterForm(uiSettings.FixedOptions.ContentSectionSequence,
                     uiSettings.FixedOptions.ContentSectionSelection, isVesselAssessment, isAuditReport, useSpectCaptionSC, this);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    uiSettings.FixedOptions.ContentSectionSequence = form.SequenceArray;
                    uiSettings.FixedOptions.ContentSectionSelection = form.NodesSelection;
                }
            }
        }


        private void rbtnReportMethod_CheckedChanged(object sender, EventArgs e)
        {
            // Every report-method radio button wired to this handler defers to `ToggleScBased`.
            ToggleScBased();
        }

        private void rbtnScBased_Checked(object sender, EventArgs e)
        {
        }

        private void rbtnScKeyBased_Checked(object sender, EventArgs e)
        {
        }

        private void listFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The flag is cleared before `ProcessFileSelection` runs, so checkbox changes made
            // during file selection do not open the diagram-naming dialogs.
            bShowPSOCustomInfoDlg = false;
            ListBox listbox = (ListBox)sender;
            // The `as` cast leaves `strSelectedItem` null when nothing is selected or the item is
            // not a string; `chkFull_CheckedChanged` then treats this as no file selected.
            strSelectedItem = listbox.SelectedItem as string;

            ProcessFileSelection();
        }
    }
}

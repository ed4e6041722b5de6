/*
 * Runs the main window of a report generator and, at load time, picks a run mode from global flags
 * and command-line state. The constructor only sets control defaults. MainForm_Load then applies
 * language, licence and Visio-dependent visibility and reads the mode through CheckArgs. From
 * there it takes one of four paths: an interactive session that restores saved settings, a
 * single-file service run that starts report creation itself, an analytics run that writes a
 * discussion list and returns, or an ioXpress batch that works through a file list and exits.
 * EnableDrawings and CheckPSFlowExists enable or clear the diagram checkboxes according to whether
 * each drawing exists for the current file.
 */
using calnoVio.DBObj;
using calnoVio.ioUnit;
using calnoVio.Report;
using calnoVio.Report.Common;
using calnoVio.Report.Reports.ReliefDevices;
using calnoVio.ReportCommon;
using static calnoVio.ReportCommon.ReportArgs;
using calnoVio.ScObj;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WinFormReport.Controls;
using WinFormReport.Helpers;
using WinFormReport.lanneTec;
using System.Runtime.InteropServices.ComTypes;

namespace WinFormReport {
    public partial class MainForm : Form {
        /// <summary>
        /// Logger named after the declaring type, so its entries carry MainForm's full type name.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Input paths are kept sorted and unique, so adding a path that is already present changes
        /// nothing; RefreshUnitFiles fills the list box from this set.
        /// </summary>
        private readonly SortedSet<string> inputFileSet = new SortedSet<string>();

        private readonly List<string> outputDirList = new List<string>();

        /// <summary>
        /// Read-only access to the db field; EnableDrawings works from SuperHelper.Db instead.
        /// </summary>
        public calnoVio.DBObj.DBManager Db => db;
        private calnoVio.DBObj.DBManager db;

        private zalneTec.ViszalneTec viszalneTec = new zalneTec.ViszalneTec();

        private GroupBox _boxToBlink;

        private String currentLogoPath = String.Empty;

        private List<calnoVio.ioUnit.Unit> userDefinedUnits;

        private Bitmap logoBmp;

        private bool isFromSuperChems;

        private bool serviceConfig;

        public string DefaultAuthorString = "Author";
        public string strLastStrFile = string.Empty;
        public string strSelectedItem = string.Empty;
        public string strLastSelectedItem = string.Empty;
        public string DefaultClientString = "Client Approval";
        public string DefaultSupervisorString = "Reviewer Approval";

        public string CustomAuthorString;
        public string CustomClientString;
        public string CustomSupervisorString;

        public string strCurrentSelectedItem = string.Empty;

        public List<string> strListCurModels = new List<string>();

        public bool bShowPSOCustomInfoDlg = true;

        private string corFile;
        private string outDir;
        public PSODiagramName PSODiag;
        public string strDiagFileName;

        private string currMsg = "";

        private string prevMsg = "";

        private List<object> _selectedScenarios = null;

        public bool _chkSaveSettings = false;

        private System.Windows.Forms.RadioButton currentRadioButton;
        private System.Windows.Forms.TabPage selectedTabModelPage;
        private System.Windows.Forms.TabPage currentGraphTab;
        private System.Windows.Forms.TabPage prevTabPage;
        public static readonly string TempDir;
        private static string configFileFull;
        private int iContSeqSC;
        private const int Version = 12;
        private bool bReliefSystemChoice;
        private string discussionListFile;
        public UISettings uiSettings;


        /// <summary>
        /// Builds the controls, then resets the model radio buttons and graph tabs to a grayed,
        /// disabled state until a file is chosen. The combo SelectedIndex values of 1 need at least
        /// two items in each list.
        /// </summary>
        public MainForm() {
            InitializeComponent();
            uiSettings = new UISettings();
            if (isFromSuperChems) {
                this.chkSaveSettings.Visible = false;
                this.btnDefaultSettings.Visible = false;
            }

            this.btnShell.Visible = false;
            InitModelRbList();
            InitModelTabList();
            GrayOutGraphicRadioButtons();
            GrayOutGraphicTabs();
            EnableGraphsGroupBox(false);

            strCurrentSelectedItem = string.Empty;
            cmbReportMethod.SelectedIndex = 0;
            cmbUnits.SelectedIndex = 0;
            cmbCoverFontSize.SelectedIndex = 1;
            cmbSigDigits.SelectedIndex = 1;
            // The save-settings box starts checked only outside SuperChems mode.
            if (isFromSuperChems == false)
            {
                chkSaveSettings.Checked = true;
            } else
            {
                chkSaveSettings.Checked = false;
            }
        }

        private void MainForm_Load(object sender, EventArgs e) {
            // Applies the current language to the form's controls and tooltips, passing
            // linkLabel1's name in a separate list.
            WinFormReport.Helpers.Global.layout.SetLanguage(this, toolTip1, new ArrayList { linkLabel1.Name });

            log.Warn("Starting ioReport");

            bShowPSOCustomInfoDlg = true;

            // The Visio page-only option is usable only when the helper reports Visio as
            // installed.
            chkVisioPageOnly.Enabled = viszalneTec.HasVisio;
            int vVersion = viszalneTec.VisioVersion;
            string vPlatform = viszalneTec.VisioPlatform;
            bool hasVisio = viszalneTec.HasVisio;
            string vError = viszalneTec.LastError;

            // The analytics button appears only with the Enterprise licence edition, and the
            // output box is given a fixed height of 403 to fit it.
            btnAnalytics.Visible = Helpers.License.licenseType == (int)Helpers.License.Edition.Enterprise;

            chkGenerateWordReports.Visible = false; chkGenerateWordReports.Checked = false;
            btnSDOF.Enabled = false; btnSDOF.Visible = false;

            if (btnAnalytics.Visible)
                txtOutput.Height = 403;

            // A current radio button and graph tab must be set before the tag setup runs.
            currentRadioButton = rbtnLpool;
            SetRadioButtonTags();
            currentGraphTab = tablpool;
            SetTabTags();
            // The output tab is taken out of the tab control at startup.
            tabAll.TabPages.Remove(tabOutput);
            // CheckArgs decides whether the run came from SuperChems. In that mode the file list
            // and its editing buttons are locked, and the first listed file is selected.
            isFromSuperChems = CheckArgs();
            if (isFromSuperChems) {
                btnAdd.Enabled = false;
                btnSelectAll.Enabled = false;
                btnRemove.Enabled = false;
                btnRemoveAll.Enabled = false;
                listFiles.Enabled = false;
                linkLabel1.Enabled = false;
                btnPSE.Visible = false;
                if (listFiles.Items.Count > 0) {
                    listFiles.SelectedIndex = 0;
                }
                // In service mode the selected item is the global input path, which
                // CheckPSFlowExists then uses to look for the drawing.
                if (Helpers.Global.isService == true)
                {
                    strSelectedItem = WinFormReport.Helpers.Global.inputFileFullPath;
                }
                CheckPSFlowExists();
                CheckPFDExists();
            }

            // Saved settings are restored only in interactive runs, not in service or analytics
            // runs, so those runs keep the values passed to them.
            if (!Helpers.Global.isService && !Helpers.Global.GenerateAnalytics) {
                if (!isFromSuperChems)
                {
                    LoadSettings(!isFromSuperChems, this, null, true);
                }
                else
                {
                    LoadSettings(!isFromSuperChems, this, null, true);
                }
            }

            ToggleScBased();

            // With SC-based units selected, changing units is disabled; the back colour then
            // always resolves to the gray disabled shade, and the flow tab is shown.
            if (rbtnScUnit.Checked) {
                this.btnViewChangeUnit.Enabled = false;
                this.btnViewChangeUnit.BackColor = btnViewChangeUnit.Enabled ? Helpers.Global.layout.buttonBGColor : Color.FromArgb(0xF0, 0xF0, 0xF0);
                tabModels.SelectedTab = tabFlow;
            }

            graphSettingControl.SetReportOptions(uiSettings.FixedOptions);
            if (isFromSuperChems == true) {
                EnableGraphs(true);
            }
            graphSettingControl.SetIndex(20);
            // Keeps the form informed when the user sections control reports a change.
            userSectionsControl1.UserSectionsChanged += new Action<bool>(this.userSectionsControl1_UserSectionsChanged);

            // A non-empty global input file means an unattended single-file run. The file is
            // registered and selected, the output folder is set, the graph config is read and then
            // deleted (delete errors are ignored), and report creation is started by calling the
            // button handler directly.
            if (WinFormReport.Helpers.Global.inputFile != "") {
                WinFormReport.Helpers.Global.MainFormLoaded = true;
                
                WinFormReport.Helpers.Global.isService = true;

                string[] files = new string[1];
                    inputFileSet.Add(Helpers.Global.inputFileFullPath);
                    files[0] = Helpers.Global.inputFileFullPath;
                RefreshUnitFiles(files);
                cmbDir.Text = Helpers.Global.outputDir;
                listFiles.SelectedIndex = 0;

                LoadConfig(Helpers.Global.graphconfigFile);
                if (File.Exists(Helpers.Global.graphconfigFile)) {
                    try {
                        File.Delete(Helpers.Global.graphconfigFile);
                    } catch { }
                }
                setBanks();
                btnCreateReports_Click(btnCreateReports, e);
            }

            // Analytics run: every .cor file from the analytics list is loaded and selected, and a
            // discussion list is written to the analytics output file. The method returns early,
            // so EnableDrawings is skipped on this path.
            if (Helpers.Global.GenerateAnalytics) {
                Helpers.Global.MainFormLoaded = true;
                // Watches for the caller's cancel file until the run ends.
                tmrCancelListener.Start();
                inputFileSet.Clear();
                foreach (CorFile cf in Helper.analyticsCorFiles) {
                    inputFileSet.Add(cf.FullFilePath);
                }
                RefreshUnitFiles(null);
                for(int i=0; i < listFiles.Items.Count;i++)
                {
                    listFiles.SetSelected(i, true);
                }

                List<string> cFilesInAnalytics = new List<string>();
                // CheckGetFiles fills cFilesInAnalytics; when it returns false, nothing is
                // produced.
                bool getCFiles = CheckGetFiles(cFilesInAnalytics);
                if (getCFiles == false ) {
                    return;
                }

                StringBuilder errors = new StringBuilder();

                // If no database is open yet, the first analytics .cor file supplies it, so the
                // list must hold at least one file.
                if (SuperHelper.HasDb == false)
                {
                    SuperHelper.SetDb(((CorFile)Helper.analyticsCorFiles[0]).FullFilePath);
                }
                SuperHelper.SetUnitSystem((UnitSystem)3);


                // Rebuilds the selected column list in the same order, with each column's
                // TitleWithUnit passed through Global.ReplaceUnit so headings match the unit
                // system just set.
                var newList = new System.Collections.ArrayList();
                foreach (DiscussionListColumn dlColumn in Helper.selectedDLColumns)
                {
                    DiscussionListColumn col = dlColumn;
                    col.Format = dlColumn.Format;
                    col.ColumnWidth = dlColumn.ColumnWidth;
                    col.StyleIndex = dlColumn.StyleIndex;
                    col.UnderlyingField = dlColumn.UnderlyingField;
                    col.ShortName = dlColumn.ShortName;
                    col.TitleWithUnit = Global.ReplaceUnit(dlColumn.TitleWithUnit);
                    col.isFiltered = dlColumn.isFiltered;
                    col.FilterType = dlColumn.FilterType;
                    col.FilterValue = dlColumn.FilterValue;
                    newList.Add(col);
                }
                Helper.selectedDLColumns.Clear();
                foreach (var dlColumn in newList)
                {
                    Helper.selectedDLColumns.Add(dlColumn);
                }

                ProcessSYRAVIODiscussionList(Helpers.Global.analyticsOutputFile, cFilesInAnalytics, errors, true, true, false);
                return;
            }

            // ioXpress mode. The .cor path is taken from the analytics output name by swapping the
            // extension, for example "plant.ioxpress" becomes "plant.cor", and is stored in both
            // Global classes.
            if (WinFormReport.Helpers.Global.MakeioXpressReady) {
                WinFormReport.Helpers.Global.MainFormLoaded = true;
                global::Helpers.Global.inputFileFullPath = Helpers.Global.analyticsOutputFile.Replace(".ioxpress", ".cor");
                WinFormReport.Helpers.Global.inputFileFullPath = global::Helpers.Global.inputFileFullPath;

                string[] args = Environment.GetCommandLineArgs();
                // Needs at least one argument after the executable path. The "-iox" flag processes
                // a batch in which entry 0 of arrFiles is a marker file and entries 1 and up are
                // the inputs, matched by index to arrProjectNames and arrProjectIds.
                if (args[1].ToLower() == "-iox") {
                    for (int i = 1; i < WinFormReport.Helpers.Global.arrFiles.Count; i++) {
                        try {
                            string msg = string.Format("Checking {0} - ({1})", WinFormReport.Helpers.Global.arrProjectNames[i].ToString(), GetFileSize(WinFormReport.Helpers.Global.arrFiles[i].ToString()));
                            AddMessage(msg);
                            // Cancellation is checked before each file. On cancel, the current
                            // input is deleted, the marker file is created and the application
                            // ends.
                            if (backgroundWorker1.CancellationPending) {
                                WinFormReport.Helpers.Global.SafeDelete(WinFormReport.Helpers.Global.arrFiles[i].ToString());
                                File.Create(WinFormReport.Helpers.Global.arrFiles[0].ToString());
                                WinFormReport.Helpers.Global.ApplicationDone();
                                Application.Exit();
                                return;
                            }
                            // A file is uploaded only when the text file was created and the
                            // report launch succeeded; the input is deleted whether or not it was
                            // uploaded.
                            if (CreateTextFileAndLaunchioReport(WinFormReport.Helpers.Global.arrFiles[i].ToString(), WinFormReport.Helpers.Global.arrProjectNames[i].ToString())) {
                                UploadioXpressReady(WinFormReport.Helpers.Global.arrFiles[i].ToString(), WinFormReport.Helpers.Global.arrProjectIds[i].ToString());
                            }
                            WinFormReport.Helpers.Global.SafeDelete(WinFormReport.Helpers.Global.arrFiles[i].ToString());
                        } catch (Exception ex) {
                            string tmpFile = "C:\\Program Files (x86)\\calnovio\\ioreport\\tmp.txt";
                            try {
                                using (StreamWriter file = new StreamWriter(tmpFile, true)) {
                                    try {
                                        file.WriteLine(ex.Message);
                                    } catch { }
                                }
                            } catch { };

                        }
                    }
                    // After the batch, the marker file signals completion. If a log file was
                    // written it is sent, otherwise the user is notified, then the bank files are
                    // removed and the process exits.
                    string fileName = CreateioXpressReadLogFile();
                    File.Create(WinFormReport.Helpers.Global.arrFiles[0].ToString());
                    if (File.Exists(fileName)) {
                        SendPSELogFile(fileName);
                    } else {
                        NotifyUser();
                    }
                    WinFormReport.Helpers.Global.ApplicationDone();
                    WinFormReport.Helpers.Global.SafeDelete(WinFormReport.Helpers.Global.tBankPath);
                    WinFormReport.Helpers.Global.SafeDelete(WinFormReport.Helpers.Global.iBankPath);
                    System.Windows.Forms.Application.Exit();
                    return;
                } else if (args[1].ToLower() == "-ioxonefile")
                {
                    WinFormReport.Helpers.Global.continueforUnPrepared = true;
                    CheckioXpressReady();
                    return;
                } else if (args[1].ToLower() == "-ioxcheckonefile")
                {
                    WinFormReport.Helpers.Global.continueforUnPrepared = false;
                    CheckioXpressReady();
                    return;
                }

                // Reached only when the first argument matches none of the three ioXpress flags;
                // in SuperChems service mode it then starts report creation directly.
                if (isFromSuperChems && Helpers.Global.isService == true)
                {
                    Helpers.Global.MainFormLoaded = true;
                    setBanks();
                    btnCreateReports_Click(btnCreateReports, e);
                }

                btnSelectAllModels.BackColor = btnSelectAllModels.Enabled ? Helpers.Global.layout.buttonBGColor : Color.FromArgb(0xF0, 0xF0, 0xF0);
                btnClearAllModels.BackColor = btnClearAllModels.Enabled ? Helpers.Global.layout.buttonBGColor : Color.FromArgb(0xF0, 0xF0, 0xF0);

                Helpers.Global.MainFormLoaded = true;
            }
            // Runs for the interactive, single-file service and ioXpress fallthrough paths, after
            // any settings load, so the drawing checkbox states override restored values.
            EnableDrawings();
            Helpers.Global.MainFormLoaded = true;

        }
        /// <summary>
        /// Enables the report options for three drawing types (PS flow, PFD and fault tree)
        /// according to whether each drawing exists for the open database's file. A full-report
        /// checkbox is enabled only while chkFull is checked; otherwise it is left as it was. A
        /// page-only checkbox needs just the drawing, and the fault tree has no page-only option.
        /// </summary>
        public void EnableDrawings()
        {
            FlowDiagramHelper flowHelper = new FlowDiagramHelper();
            PFDFlowDiagramHelper pfdHelper = new PFDFlowDiagramHelper();
            var faultTreeHelper = new FaultTreeGraphHelper();
            // Reads the shared SuperHelper database; the local variable hides the form's db field
            // inside this method.
            DBManager db = SuperHelper.Db;
            if (db != null)
            {
                // For a file name containing "ONETOUCHREPORT.COR" (an exact-case match), the
                // drawing name is read from a database description entry instead of the file name.
                if (db.FileName.Contains("ONETOUCHREPORT.COR"))
                {
                    strDiagFileName = SuperHelper.Db.GetDesc("EAILC__", "");
                }
                else
                {
                    strDiagFileName = db.FileName;
                }
            
                var bFlow = flowHelper.CheckPSFlowDrawingExists(strDiagFileName);
                if (bFlow)
                {
                    if (chkFull.Checked) chkPSFlowDiag.Enabled = true;
                    chkPSFlowDiagPageOnly.Enabled = true;
                }
                else
                {
                    // When the drawing is missing, both options are disabled and only the
                    // page-only box is unchecked.
                    chkPSFlowDiag.Enabled = false;
                    chkPSFlowDiagPageOnly.Enabled = false;
                    chkPSFlowDiagPageOnly.Checked = false;
                }

                var bPFD = pfdHelper.CheckPFDFlowDrawingExists(strDiagFileName);
                if (bPFD)
                {
                    if (chkFull.Checked) chkPFDFlowDiag.Enabled = true;
                    chkPFDFlowDiagPageOnly.Enabled = true;
                }
                else
                {
                    chkPFDFlowDiag.Enabled = false;
                    chkPFDFlowDiagPageOnly.Enabled = false;
                    chkPFDFlowDiagPageOnly.Checked = false;
                }

                var loadedTree = faultTreeHelper.CheckFaultTreeExists(strDiagFileName);
                if (loadedTree)
                {
                    if (chkFull.Checked) chkIncludeFaultTree.Enabled = true;
                }
                else
                {
                    chkIncludeFaultTree.Enabled = false;
                    chkIncludeFaultTree.Checked = false;
                }
            }
            else
            {
                chkPSFlowDiag.Enabled = false;
                chkPSFlowDiag.Checked = false;
                chkPFDFlowDiag.Enabled = false;
                chkPFDFlowDiag.Checked = false;
                chkPFDFlowDiagPageOnly.Enabled = false;
                chkPFDFlowDiagPageOnly.Checked = false;
                chkPSFlowDiagPageOnly.Enabled = false;
                chkPSFlowDiagPageOnly.Checked = false;

                chkIncludeFaultTree.Enabled = false;
                chkIncludeFaultTree.Checked = false;
            }

        }

        /// <summary>
        /// Same PS flow check as in EnableDrawings, but keyed on strSelectedItem rather than the
        /// database file. When the drawing is missing, both the full and the page-only boxes are
        /// unchecked here.
        /// </summary>
        public void CheckPSFlowExists()
        {
            var ff = new FlowDiagramHelper();
            var bFlow = ff.CheckPSFlowDrawingExists(strSelectedItem);            
            if (bFlow)
            {
                if (chkFull.Checked) chkPSFlowDiag.Enabled = true;
                chkPSFlowDiagPageOnly.Enabled = true;                
            }
            else
            {
                chkPSFlowDiag.Enabled = false;
                chkPSFlowDiag.Checked = false;
                chkPSFlowDiagPageOnly.Enabled = false;
                chkPSFlowDiagPageOnly.Checked = false;
            }
        }
    }
}

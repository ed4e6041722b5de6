/*
 * Creates every control on the form, suspends layout on its containers, configures the first
 * controls, then hands the remaining setup to five further methods.
 */
using System;
using System.Windows.Forms;
using WinFormReport.Controls;
using PHAReportGenerator;
using log4net;
using Microsoft.Win32;
using System.Runtime.Serialization.Json;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Runtime.Remoting.Metadata.W3cXsd2001;

namespace WinFormReport.lanneTec
{
    public partial class lanneTecMainForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The five part methods run last, so they can use any field assigned above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listFiles = new System.Windows.Forms.ListBox();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.rbtnHeader2p = new System.Windows.Forms.RadioButton();
            this.rbtnHeaderV = new System.Windows.Forms.RadioButton();
            this.rbtnHeaderL = new System.Windows.Forms.RadioButton();
            this.rbtnPipel = new System.Windows.Forms.RadioButton();
            this.rbtnPipe2p = new System.Windows.Forms.RadioButton();
            this.rbtnPipeV = new System.Windows.Forms.RadioButton();
            this.rbtnIndoor = new System.Windows.Forms.RadioButton();
            this.rbtnSLAB = new System.Windows.Forms.RadioButton();
            this.rbtnJet2p = new System.Windows.Forms.RadioButton();
            this.rbtnHeavyGasCont = new System.Windows.Forms.RadioButton();
            this.rbtnHeavyGasInt = new System.Windows.Forms.RadioButton();
            this.rbtnWaterSp = new System.Windows.Forms.RadioButton();
            this.rbtnFdur = new System.Windows.Forms.RadioButton();
            this.rbtnIgpc = new System.Windows.Forms.RadioButton();
            this.rbtnJetd = new System.Windows.Forms.RadioButton();
            this.rbtnFireball = new System.Windows.Forms.RadioButton();
            this.rbtnVCFire = new System.Windows.Forms.RadioButton();
            this.rbtnFjet2p = new System.Windows.Forms.RadioButton();
            this.rbtnGfjet = new System.Windows.Forms.RadioButton();
            this.rbtnHcfp = new System.Windows.Forms.RadioButton();
            this.rbtnVaporDustDeflag = new System.Windows.Forms.RadioButton();
            this.rbtnStrehlow = new System.Windows.Forms.RadioButton();
            this.rbtn2P = new System.Windows.Forms.RadioButton();
            this.rbtnFragTraj = new System.Windows.Forms.RadioButton();
            this.rbtnVapor = new System.Windows.Forms.RadioButton();
            this.rbtnTNOMulti = new System.Windows.Forms.RadioButton();
            this.rbtnTNOShock = new System.Windows.Forms.RadioButton();
            this.rbtnTNT = new System.Windows.Forms.RadioButton();
            this.grpHidden = new System.Windows.Forms.GroupBox();
            this.groupBoxLogo = new System.Windows.Forms.GroupBox();
            this.btnBrowseLogo = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.rbtnUserLogo = new System.Windows.Forms.RadioButton();
            this.rbtnScLogo = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.grpFormat = new System.Windows.Forms.GroupBox();
            this.rbtnFormat000 = new System.Windows.Forms.RadioButton();
            this.rbtnFormat00 = new System.Windows.Forms.RadioButton();
            this.rbtnFormat0 = new System.Windows.Forms.RadioButton();
            this.chkTolerance = new System.Windows.Forms.CheckBox();
            this.grpCoverFont = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.rbtnExtra = new System.Windows.Forms.RadioButton();
            this.rbtnMedium = new System.Windows.Forms.RadioButton();
            this.rbtnLarge = new System.Windows.Forms.RadioButton();
            this.rbtnSmall = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkPdf = new System.Windows.Forms.CheckBox();
            this.chkXps = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblUserUnits = new System.Windows.Forms.Label();
            this.rbtnUserUnits = new System.Windows.Forms.RadioButton();
            this.rbtnMetricUnit = new System.Windows.Forms.RadioButton();
            this.rbtnEnglishUnit = new System.Windows.Forms.RadioButton();
            this.rbtnSiUnit = new System.Windows.Forms.RadioButton();
            this.rbtnScUnit = new System.Windows.Forms.RadioButton();
            this.linkViewChangeUnit = new System.Windows.Forms.LinkLabel();
            this.rbtnVaporExp = new System.Windows.Forms.RadioButton();
            this.rbtnDropEvapTraj = new System.Windows.Forms.RadioButton();
            this.cmbCompoundCountM2p = new System.Windows.Forms.ComboBox();
            this.cmbCompoundCountMugf = new System.Windows.Forms.ComboBox();
            this.rbtnM2p3 = new System.Windows.Forms.RadioButton();
            this.rbtnM2p2 = new System.Windows.Forms.RadioButton();
            this.rbtnMugf3 = new System.Windows.Forms.RadioButton();
            this.rbtnMugf2 = new System.Windows.Forms.RadioButton();
            this.cmbCompoundCount = new System.Windows.Forms.ComboBox();
            this.rbtniFlow = new System.Windows.Forms.RadioButton();
            this.rbtnMugf1 = new System.Windows.Forms.RadioButton();
            this.rbtnM2p1 = new System.Windows.Forms.RadioButton();
            this.rbtnMugf = new System.Windows.Forms.RadioButton();
            this.rbtnM2p = new System.Windows.Forms.RadioButton();
            this.rbtnLpool = new System.Windows.Forms.RadioButton();
            this.rbtnlflow = new System.Windows.Forms.RadioButton();
            this.chkIncludeDerateCapacity = new System.Windows.Forms.CheckBox();
            this.chkFullwithSpecSheet = new System.Windows.Forms.CheckBox();
            this.chkPID = new System.Windows.Forms.CheckBox();
            this.chkSpecSheet = new System.Windows.Forms.CheckBox();
            this.chkVisioPageOnly = new System.Windows.Forms.CheckBox();
            this.chkPSFlowDiagPageOnly = new System.Windows.Forms.CheckBox();
            this.chkPSFlowDiag = new System.Windows.Forms.CheckBox();
            this.chkFull = new System.Windows.Forms.CheckBox();
            this.chkOverpressure = new System.Windows.Forms.CheckBox();
            this.rbtnModelBased = new System.Windows.Forms.RadioButton();
            this.rbtnScKeyBased = new System.Windows.Forms.RadioButton();
            this.rbtnScBased = new System.Windows.Forms.RadioButton();
            this.rbtnEquipBased = new System.Windows.Forms.RadioButton();
            this.adRight = new calnoVio.ioAdvertise.Advertise();
            this.cmbDir = new System.Windows.Forms.ComboBox();
            this.adBottom = new calnoVio.ioAdvertise.Advertise();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.tmrAdvertisement = new System.Windows.Forms.Timer(this.components);
            this.adBottomioAuditor = new calnoVio.ioAdvertise.Advertise();
            this.chkioAuditorFindingsSymmary = new System.Windows.Forms.CheckBox();
            this.chkioAuditorFindingsDetails = new System.Windows.Forms.CheckBox();
            this.chkioAuditorAuditTeamByMember = new System.Windows.Forms.CheckBox();
            this.chkioAuditorUserFiles = new System.Windows.Forms.CheckBox();
            this.chkioAuditorCoverPage = new System.Windows.Forms.CheckBox();
            this.chkioAuditorProcessDescription = new System.Windows.Forms.CheckBox();
            this.chkioAuditorAuditTeamByProtocol = new System.Windows.Forms.CheckBox();
            this.txtioAuditorCustomLogo = new WinFormReport.BrowserTextBox.BrowserTextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtioAuditorCoverPageDescription = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.grdioAuditorUserFiles = new System.Windows.Forms.DataGridView();
            this.ioAuditorOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ioAuditorUserFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ioAuditorTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ioAuditorSubTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ioAuditorFitImage = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.chkioAuditorCategoryComplaint = new System.Windows.Forms.CheckBox();
            this.chkioAuditorCategoryLocalAttention = new System.Windows.Forms.CheckBox();
            this.chkioAuditorCategoryRAGAGEP = new System.Windows.Forms.CheckBox();
            this.chkioAuditorCategoryRegulatory = new System.Windows.Forms.CheckBox();
            this.treioAuditorReportOrder = new System.Windows.Forms.TreeView();
            this.lstioAuditor = new System.Windows.Forms.ListBox();
            this.treioAuditornodes = new System.Windows.Forms.TreeView();
            this.optioAuditorAllColumns = new System.Windows.Forms.RadioButton();
            this.optioAuditorCustomizeColumns = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.optioAuditorAllSheetsAtOnce = new System.Windows.Forms.RadioButton();
            this.optioAuditorOnlySelectedSheets = new System.Windows.Forms.RadioButton();
            this.txtPHAOutput = new System.Windows.Forms.TextBox();
            this.treReportOrder = new System.Windows.Forms.TreeView();
            this.lstPHAGlobal = new System.Windows.Forms.ListBox();
            this.treNodes = new System.Windows.Forms.TreeView();
            this.optAllColumnsToEnd = new System.Windows.Forms.RadioButton();
            this.optCustomizeColumns = new System.Windows.Forms.RadioButton();
            this.optAllColumns = new System.Windows.Forms.RadioButton();
            this.optRecommendationOnly = new System.Windows.Forms.RadioButton();
            this.optAllSheetsAtOnce = new System.Windows.Forms.RadioButton();
            this.optOnlySelectedSheets = new System.Windows.Forms.RadioButton();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.chkIncludeTeamExperience = new System.Windows.Forms.CheckBox();
            this.lstColumns = new System.Windows.Forms.TreeView();
            this.btnSelectColumns = new System.Windows.Forms.CheckBox();
            this.txtWatermark = new System.Windows.Forms.TextBox();
            this.chkIncludeWatermark = new System.Windows.Forms.CheckBox();
            this.chkIncludeRiskMatrix = new System.Windows.Forms.CheckBox();
            this.chkNodeSummary = new System.Windows.Forms.CheckBox();
            this.chkOverAllAttendance = new System.Windows.Forms.CheckBox();
            this.chkMOCReview = new System.Windows.Forms.CheckBox();
            this.chkIncludeFile = new System.Windows.Forms.CheckBox();
            this.chkIncludeAttendance = new System.Windows.Forms.CheckBox();
            this.chkIncludeCoverPage = new System.Windows.Forms.CheckBox();
            this.chkProjectScope = new System.Windows.Forms.CheckBox();
            this.chkPastIncidentReview = new System.Windows.Forms.CheckBox();
            this.txtCustomLogo = new WinFormReport.BrowserTextBox.BrowserTextBox();
            this.chkIncludeDisclaimer = new System.Windows.Forms.CheckBox();
            this.txtPreparedBy = new System.Windows.Forms.TextBox();
            this.lblPreparedBy = new System.Windows.Forms.Label();
            this.txtClientName = new System.Windows.Forms.TextBox();
            this.lblClientName = new System.Windows.Forms.Label();
            this.lblCoverPageDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblIncludeCustomLogo = new System.Windows.Forms.Label();
            this.grdUserFiles = new System.Windows.Forms.DataGridView();
            this.Order = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Title = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SubTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FitImage = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.grdCalculations = new System.Windows.Forms.DataGridView();
            this.Parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Unit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtRiskMatrixTitle = new System.Windows.Forms.TextBox();
            this.lblRiskMatrixTitle = new System.Windows.Forms.Label();
            this.lblRiskMatrixDescription = new System.Windows.Forms.Label();
            this.txtRiskMatrixDescription = new System.Windows.Forms.TextBox();
            this.adBottomPHAGlobal = new calnoVio.ioAdvertise.Advertise();
            this.bwPHAReport = new System.ComponentModel.BackgroundWorker();
            this.bwPHAReportGetNodesList = new System.ComponentModel.BackgroundWorker();
            this.bwioAuditorReport = new System.ComponentModel.BackgroundWorker();
            this.bwioAuditorReportGetNodesList = new System.ComponentModel.BackgroundWorker();
            this.bwioLogicReport = new System.ComponentModel.BackgroundWorker();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pglanneTec = new DevExpress.XtraTab.XtraTabControl();
            this.pgSC = new DevExpress.XtraTab.XtraTabPage();
            this.pgSuperChemsReport = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage7 = new DevExpress.XtraTab.XtraTabPage();
            this.btnRequestSoftwareQuote = new DevExpress.XtraEditors.SimpleButton();
            this.btnBuy1MonthSuperChems = new DevExpress.XtraEditors.SimpleButton();
            this.btnBuy1WeekSuperChems = new DevExpress.XtraEditors.SimpleButton();
            this.grpReportType = new DevExpress.XtraEditors.GroupControl();
            this.grpSCReportMethod = new DevExpress.XtraEditors.GroupControl();
            this.grpSCOutput = new DevExpress.XtraEditors.GroupControl();
            this.btnSCBrowseOutput = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.btnGenerateSCReport = new DevExpress.XtraEditors.SimpleButton();
            this.btnSCReportOptions = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveSCProject = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddSCProject = new DevExpress.XtraEditors.SimpleButton();
            this.pgSCGraphics = new DevExpress.XtraTab.XtraTabPage();
            this.graphSettingControl = new WinFormReport.Controls.GraphSettingControl1();
            this.pgModels = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl8 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl13 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl11 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl12 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl9 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl10 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.grpFlow = new DevExpress.XtraEditors.GroupControl();
            this.groupControl7 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl15 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl14 = new DevExpress.XtraEditors.GroupControl();
            this.xtraTabPage6 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl21 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl20 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl19 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl18 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl17 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl16 = new DevExpress.XtraEditors.GroupControl();
            this.xtraTabPage21 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl22 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl23 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl24 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl25 = new DevExpress.XtraEditors.GroupControl();
            this.xtraTabPage22 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl26 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl27 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl6 = new DevExpress.XtraEditors.GroupControl();
            this.btnSCClearAllModels = new DevExpress.XtraEditors.SimpleButton();
            this.btnSCSelectAllModels = new DevExpress.XtraEditors.SimpleButton();
            this.pgSCOutput = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl28 = new DevExpress.XtraEditors.GroupControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnViewLog = new DevExpress.XtraEditors.SimpleButton();
            this.btnView = new DevExpress.XtraEditors.SimpleButton();
            this.btnSCOpenFolder = new DevExpress.XtraEditors.SimpleButton();
            this.pgPSMPro = new DevExpress.XtraTab.XtraTabPage();
            this.pgPSMProTabs = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage17 = new DevExpress.XtraTab.XtraTabPage();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.btnBuy1YearPSMPro = new DevExpress.XtraEditors.SimpleButton();
            this.btnBuy1MonthPSMPro = new DevExpress.XtraEditors.SimpleButton();
            this.btnBuy1WeekPSMPro = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl44 = new DevExpress.XtraEditors.GroupControl();
            this.btnSelectCustomColumns = new DevExpress.XtraEditors.SimpleButton();
            this.rdCustomColumns = new System.Windows.Forms.RadioButton();
            this.rdUptoRecommendations = new System.Windows.Forms.RadioButton();
            this.rdPrintAllColumns = new System.Windows.Forms.RadioButton();
            this.groupControl43 = new DevExpress.XtraEditors.GroupControl();
            this.optVerticalNumbering = new System.Windows.Forms.RadioButton();
            this.optHorizontalNumbering = new System.Windows.Forms.RadioButton();
            this.groupControl42 = new DevExpress.XtraEditors.GroupControl();
            this.optVerticalHeaders = new System.Windows.Forms.RadioButton();
            this.optHorizontalHeaders = new System.Windows.Forms.RadioButton();
            this.chkRepeatHeaders = new System.Windows.Forms.CheckBox();
            this.groupControl39 = new DevExpress.XtraEditors.GroupControl();
            this.treSections = new System.Windows.Forms.TreeView();
            this.groupControl40 = new DevExpress.XtraEditors.GroupControl();
            this.trePSMProNodes = new System.Windows.Forms.TreeView();
            this.chkSelectAllPSMProNodes = new System.Windows.Forms.CheckBox();
            this.groupControl41 = new DevExpress.XtraEditors.GroupControl();
            this.lstPSMPro = new System.Windows.Forms.ListBox();
            this.btnGeneratePSMProReport = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemovePSMProStudy = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectPSMProStudy = new DevExpress.XtraEditors.SimpleButton();
            this.lblReportfilename = new System.Windows.Forms.Label();
            this.txtReportfilename = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.xtraTabPage19 = new DevExpress.XtraTab.XtraTabPage();
            this.pgPSMProReportOptions = new DevExpress.XtraTab.XtraTabControl();
            this.pgPSMProCoverpage = new DevExpress.XtraTab.XtraTabPage();
            this.ddlCoverPageFontSize = new System.Windows.Forms.ComboBox();
            this.label43 = new System.Windows.Forms.Label();
            this.lblCoverPageFontSize = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.btnLogo = new System.Windows.Forms.Button();
            this.label42 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.txtPSMProCustomLogo = new System.Windows.Forms.TextBox();
            this.chkPSMProIncludeDisclaimer = new System.Windows.Forms.CheckBox();
            this.txtPSMProPreparedBy = new System.Windows.Forms.TextBox();
            this.txtPSMProCoverpage = new System.Windows.Forms.TextBox();
            this.txtPSMProClientname = new System.Windows.Forms.TextBox();
            this.xtraTabPage9 = new DevExpress.XtraTab.XtraTabPage();
            this.pnlioAuditor = new System.Windows.Forms.Panel();
            this.chkAuditTeamByMember = new System.Windows.Forms.CheckBox();
            this.chkDetailedFinding = new System.Windows.Forms.CheckBox();
            this.chkAuditTeamByProtocol = new System.Windows.Forms.CheckBox();
            this.chkFindingSummary = new System.Windows.Forms.CheckBox();
            this.chkCoverpage = new System.Windows.Forms.CheckBox();
            this.pnlPHAGlobal = new System.Windows.Forms.Panel();
            this.btnColumnsforSummaryRec = new System.Windows.Forms.Button();
            this.chkColumnsforRecommendationSummary = new System.Windows.Forms.CheckBox();
            this.chkPI = new System.Windows.Forms.CheckBox();
            this.chkMOC = new System.Windows.Forms.CheckBox();
            this.chkRM = new System.Windows.Forms.CheckBox();
            this.chkItemswithRecommendations = new System.Windows.Forms.CheckBox();
            this.chkPSMProNodeSummary = new System.Windows.Forms.CheckBox();
            this.chkRecommendationsSummary = new System.Windows.Forms.CheckBox();
            this.chkPageNumberEveryPage = new System.Windows.Forms.CheckBox();
            this.chkProjectDescription = new System.Windows.Forms.CheckBox();
            this.chkPageNumberTOC = new System.Windows.Forms.CheckBox();
            this.chkExecutiveSummary = new System.Windows.Forms.CheckBox();
            this.chkTeamAttendance = new System.Windows.Forms.CheckBox();
            this.chkShowHiddenCols = new System.Windows.Forms.CheckBox();
            this.chkAppendices = new System.Windows.Forms.CheckBox();
            this.pgPSMProOptions = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl46 = new DevExpress.XtraEditors.GroupControl();
            this.ddlTOCFontSize = new System.Windows.Forms.ComboBox();
            this.ddPapersize = new System.Windows.Forms.ComboBox();
            this.lblTOCFontSize = new System.Windows.Forms.Label();
            this.lblPapersize = new System.Windows.Forms.Label();
            this.ddlCustomFontSize = new System.Windows.Forms.ComboBox();
            this.pnlLayout = new System.Windows.Forms.Panel();
            this.lblLayout = new System.Windows.Forms.Label();
            this.optPortrait = new System.Windows.Forms.RadioButton();
            this.optLandscape = new System.Windows.Forms.RadioButton();
            this.chkUseNodeFontSize = new System.Windows.Forms.CheckBox();
            this.pnlCustom = new System.Windows.Forms.Panel();
            this.nbrPaperHeight = new System.Windows.Forms.NumericUpDown();
            this.lblPaperWidth = new System.Windows.Forms.Label();
            this.lblPaperHeight = new System.Windows.Forms.Label();
            this.nbrPaperWidth = new System.Windows.Forms.NumericUpDown();
            this.lblFontSize = new System.Windows.Forms.Label();
            this.lblFonts = new System.Windows.Forms.Label();
            this.ddlCustomFont = new System.Windows.Forms.ComboBox();
            this.chkUseNodeFont = new System.Windows.Forms.CheckBox();
            this.pgPSMProRM = new DevExpress.XtraTab.XtraTabPage();
            this.ddFontSize = new System.Windows.Forms.ComboBox();
            this.txtRMDescription = new System.Windows.Forms.TextBox();
            this.lblSize = new System.Windows.Forms.Label();
            this.lblRMDescription = new System.Windows.Forms.Label();
            this.lblFont = new System.Windows.Forms.Label();
            this.lblRMTitle = new System.Windows.Forms.Label();
            this.ddFont = new System.Windows.Forms.ComboBox();
            this.txtRMTitle = new System.Windows.Forms.TextBox();
            this.pgPSMProOutput = new DevExpress.XtraTab.XtraTabPage();
            this.txtPSMProOutput = new System.Windows.Forms.TextBox();
            this.groupControl45 = new DevExpress.XtraEditors.GroupControl();
            this.btnCancelPSMPro = new DevExpress.XtraEditors.SimpleButton();
            this.btnViewPSMProReport = new DevExpress.XtraEditors.SimpleButton();
            this.adbottomPSMPro = new calnoVio.ioAdvertise.Advertise();
            this.pgphag = new DevExpress.XtraTab.XtraTabPage();
            this.pgPHAGlobal = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage10 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl32 = new DevExpress.XtraEditors.GroupControl();
            this.btnMoveDown2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnMoveUp2 = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl31 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl30 = new DevExpress.XtraEditors.GroupControl();
            this.grpNodes = new DevExpress.XtraEditors.GroupControl();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.btnGeneratePHAGlobalReport = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemovePHAGlobalProject = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddPHAGlobalProject = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPage11 = new DevExpress.XtraTab.XtraTabPage();
            this.pgPHAGlobalOptions = new DevExpress.XtraTab.XtraTabControl();
            this.pgOptions = new DevExpress.XtraTab.XtraTabPage();
            this.pgCoverPage = new DevExpress.XtraTab.XtraTabPage();
            this.pgUserDefinedFile = new DevExpress.XtraTab.XtraTabPage();
            this.simpleButton13 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton14 = new DevExpress.XtraEditors.SimpleButton();
            this.pgDustCalculator = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabControl6 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage8 = new DevExpress.XtraTab.XtraTabPage();
            this.pgRiskMatrix = new DevExpress.XtraTab.XtraTabPage();
            this.pgPHAGlobalOutput = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl33 = new DevExpress.XtraEditors.GroupControl();
            this.btnCancelPHAReport = new DevExpress.XtraEditors.SimpleButton();
            this.btnViewPHAReport = new DevExpress.XtraEditors.SimpleButton();
            this.pgioAuditor = new DevExpress.XtraTab.XtraTabPage();
            this.pgioAuditorTabs = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage13 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl36 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl29 = new DevExpress.XtraEditors.GroupControl();
            this.btnioAuditorMoveReportDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnioAuditorMoveReportUp = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl34 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl35 = new DevExpress.XtraEditors.GroupControl();
            this.btnioAuditorMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnioAuditorMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.chkSelectAllNodesioAuditor = new System.Windows.Forms.CheckBox();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.btnGenerateioAuditorReport = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton7 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton8 = new DevExpress.XtraEditors.SimpleButton();
            this.pgioAuditorReportOptions = new DevExpress.XtraTab.XtraTabPage();
            this.pgioAuditorReportOptionDetails = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.pgioAuditorCoverPage = new DevExpress.XtraTab.XtraTabPage();
            this.pgioAuditorUDF = new DevExpress.XtraTab.XtraTabPage();
            this.pgioAuditorFindings = new DevExpress.XtraTab.XtraTabPage();
            this.pgioAuditorOutput = new DevExpress.XtraTab.XtraTabPage();
            this.txtioAuditorOutput = new System.Windows.Forms.TextBox();
            this.groupControl37 = new DevExpress.XtraEditors.GroupControl();
            this.btnCancelioAuditorReport = new DevExpress.XtraEditors.SimpleButton();
            this.btnViewioAuditorReport = new DevExpress.XtraEditors.SimpleButton();
            this.pgioLogic = new DevExpress.XtraTab.XtraTabPage();
            this.pgioLogicTabs = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage16 = new DevExpress.XtraTab.XtraTabPage();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.lstioLogic = new System.Windows.Forms.ListBox();
            this.btnGenerateioLogicReport = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveioLogicProject = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddioLogicProject = new DevExpress.XtraEditors.SimpleButton();
            this.pgioLogicOutput = new DevExpress.XtraTab.XtraTabPage();
            this.txtioLogicOutput = new System.Windows.Forms.TextBox();
            this.groupControl38 = new DevExpress.XtraEditors.GroupControl();
            this.btnCancelioLogicReport = new DevExpress.XtraEditors.SimpleButton();
            this.btnViewioLogicReport = new DevExpress.XtraEditors.SimpleButton();
            this.adBottomioLogic = new calnoVio.ioAdvertise.Advertise();
            this.btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.btnHelpPSMPro = new DevExpress.XtraEditors.SimpleButton();
            this.btnHelpPHAGlobal = new DevExpress.XtraEditors.SimpleButton();
            this.btnHelpioAuditor = new DevExpress.XtraEditors.SimpleButton();
            this.btnHelpioLogic = new DevExpress.XtraEditors.SimpleButton();
            this.grpHidden.SuspendLayout();
            this.groupBoxLogo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.grpFormat.SuspendLayout();
            this.grpCoverFont.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdioAuditorUserFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCalculations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pglanneTec)).BeginInit();
            this.pglanneTec.SuspendLayout();
            this.pgSC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pgSuperChemsReport)).BeginInit();
            this.pgSuperChemsReport.SuspendLayout();
            this.xtraTabPage7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpReportType)).BeginInit();
            this.grpReportType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpSCReportMethod)).BeginInit();
            this.grpSCReportMethod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpSCOutput)).BeginInit();
            this.grpSCOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.pgSCGraphics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pgModels)).BeginInit();
            this.pgModels.SuspendLayout();
            this.xtraTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl8)).BeginInit();
            this.groupControl8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl13)).BeginInit();
            this.groupControl13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl11)).BeginInit();
            this.groupControl11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl12)).BeginInit();
            this.groupControl12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl9)).BeginInit();
            this.groupControl9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl10)).BeginInit();
            this.groupControl10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpFlow)).BeginInit();
            this.grpFlow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl7)).BeginInit();
            this.groupControl7.SuspendLayout();
            this.xtraTabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl15)).BeginInit();
            this.groupControl15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl14)).BeginInit();
            this.groupControl14.SuspendLayout();
            this.xtraTabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl21)).BeginInit();
            this.groupControl21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl20)).BeginInit();
            this.groupControl20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl19)).BeginInit();
            this.groupControl19.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl18)).BeginInit();
            this.groupControl18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl17)).BeginInit();
            this.groupControl17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl16)).BeginInit();
            this.groupControl16.SuspendLayout();
            this.xtraTabPage21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl22)).BeginInit();
            this.groupControl22.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl23)).BeginInit();
            this.groupControl23.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl24)).BeginInit();
            this.groupControl24.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl25)).BeginInit();
            this.groupControl25.SuspendLayout();
            this.xtraTabPage22.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl26)).BeginInit();
            this.groupControl26.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl27)).BeginInit();
            this.groupControl27.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl6)).BeginInit();
            this.groupControl6.SuspendLayout();
            this.pgSCOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl28)).BeginInit();
            this.groupControl28.SuspendLayout();
            this.pgPSMPro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pgPSMProTabs)).BeginInit();
            this.pgPSMProTabs.SuspendLayout();
            this.xtraTabPage17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            this.groupControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl44)).BeginInit();
            this.groupControl44.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl43)).BeginInit();
            this.groupControl43.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl42)).BeginInit();
            this.groupControl42.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl39)).BeginInit();
            this.groupControl39.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl40)).BeginInit();
            this.groupControl40.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl41)).BeginInit();
            this.groupControl41.SuspendLayout();
            this.xtraTabPage19.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pgPSMProReportOptions)).BeginInit();
            this.pgPSMProReportOptions.SuspendLayout();
            this.pgPSMProCoverpage.SuspendLayout();
            this.xtraTabPage9.SuspendLayout();
            this.pnlioAuditor.SuspendLayout();
            this.pnlPHAGlobal.SuspendLayout();
            this.pgPSMProOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl46)).BeginInit();
            this.groupControl46.SuspendLayout();
            this.pnlLayout.SuspendLayout();
            this.pnlCustom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbrPaperHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nbrPaperWidth)).BeginInit();
            this.pgPSMProRM.SuspendLayout();
            this.pgPSMProOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl45)).BeginInit();
            this.groupControl45.SuspendLayout();
            this.pgphag.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pgPHAGlobal)).BeginInit();
            this.pgPHAGlobal.SuspendLayout();
            this.xtraTabPage10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl32)).BeginInit();
            this.groupControl32.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl31)).BeginInit();
            this.groupControl31.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl30)).BeginInit();
            this.groupControl30.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpNodes)).BeginInit();
            this.grpNodes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            this.xtraTabPage11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pgPHAGlobalOptions)).BeginInit();
            this.pgPHAGlobalOptions.SuspendLayout();
            this.pgOptions.SuspendLayout();
            this.pgCoverPage.SuspendLayout();
            this.pgUserDefinedFile.SuspendLayout();
            this.pgDustCalculator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl6)).BeginInit();
            this.xtraTabControl6.SuspendLayout();
            this.xtraTabPage8.SuspendLayout();
            this.pgRiskMatrix.SuspendLayout();
            this.pgPHAGlobalOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl33)).BeginInit();
            this.groupControl33.SuspendLayout();
            this.pgioAuditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pgioAuditorTabs)).BeginInit();
            this.pgioAuditorTabs.SuspendLayout();
            this.xtraTabPage13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl36)).BeginInit();
            this.groupControl36.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl29)).BeginInit();
            this.groupControl29.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl34)).BeginInit();
            this.groupControl34.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl35)).BeginInit();
            this.groupControl35.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            this.pgioAuditorReportOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pgioAuditorReportOptionDetails)).BeginInit();
            this.pgioAuditorReportOptionDetails.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.pgioAuditorCoverPage.SuspendLayout();
            this.pgioAuditorUDF.SuspendLayout();
            this.pgioAuditorFindings.SuspendLayout();
            this.pgioAuditorOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl37)).BeginInit();
            this.groupControl37.SuspendLayout();
            this.pgioLogic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pgioLogicTabs)).BeginInit();
            this.pgioLogicTabs.SuspendLayout();
            this.xtraTabPage16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            this.pgioLogicOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl38)).BeginInit();
            this.groupControl38.SuspendLayout();
            this.SuspendLayout();
            // 
            // listFiles
            // 
            this.listFiles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.listFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listFiles.FormattingEnabled = true;
            this.listFiles.ItemHeight = 16;
            this.listFiles.Location = new System.Drawing.Point(10, 113);
            this.listFiles.Margin = new System.Windows.Forms.Padding(4);
            this.listFiles.Name = "listFiles";
            this.listFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listFiles.Size = new System.Drawing.Size(1212, 29);
            this.listFiles.TabIndex = 4;
            this.listFiles.SelectedIndexChanged += new System.EventHandler(this.listFiles_SelectedIndexChanged);
            // 
            // txtOutput
            // 
            this.txtOutput.BackColor = System.Drawing.SystemColors.Window;
            this.txtOutput.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOutput.Location = new System.Drawing.Point(10, 120);
            this.txtOutput.Margin = new System.Windows.Forms.Padding(0);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ReadOnly = true;
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtOutput.Size = new System.Drawing.Size(1248, 692);
            this.txtOutput.TabIndex = 5;
            // 
            // rbtnHeader2p
            // 
            this.rbtnHeader2p.AutoSize = true;
            this.rbtnHeader2p.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnHeader2p.Location = new System.Drawing.Point(10, 72);
            this.rbtnHeader2p.Name = "rbtnHeader2p";
            this.rbtnHeader2p.Size = new System.Drawing.Size(254, 23);
            this.rbtnHeader2p.TabIndex = 4;
            this.rbtnHeader2p.TabStop = true;
            this.rbtnHeader2p.Text = "Headers Containing Two Phase";
            this.rbtnHeader2p.UseVisualStyleBackColor = true;
            this.rbtnHeader2p.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnHeaderV
            // 
            this.rbtnHeaderV.AutoSize = true;
            this.rbtnHeaderV.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnHeaderV.Location = new System.Drawing.Point(10, 39);
            this.rbtnHeaderV.Name = "rbtnHeaderV";
            this.rbtnHeaderV.Size = new System.Drawing.Size(219, 23);
            this.rbtnHeaderV.TabIndex = 3;
            this.rbtnHeaderV.TabStop = true;
            this.rbtnHeaderV.Text = "Headers Containing Vapor";
            this.rbtnHeaderV.UseVisualStyleBackColor = true;
            this.rbtnHeaderV.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnHeaderL
            // 
            this.rbtnHeaderL.AutoSize = true;
            this.rbtnHeaderL.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnHeaderL.Location = new System.Drawing.Point(10, 101);
            this.rbtnHeaderL.Name = "rbtnHeaderL";
            this.rbtnHeaderL.Size = new System.Drawing.Size(220, 23);
            this.rbtnHeaderL.TabIndex = 5;
            this.rbtnHeaderL.TabStop = true;
            this.rbtnHeaderL.Text = "Headers Containing Liquid";
            this.rbtnHeaderL.UseVisualStyleBackColor = true;
            this.rbtnHeaderL.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnPipel
            // 
            this.rbtnPipel.AutoSize = true;
            this.rbtnPipel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnPipel.Location = new System.Drawing.Point(10, 101);
            this.rbtnPipel.Name = "rbtnPipel";
            this.rbtnPipel.Size = new System.Drawing.Size(200, 23);
            this.rbtnPipel.TabIndex = 2;
            this.rbtnPipel.Text = "Pipes Containing Liquid";
            this.rbtnPipel.UseVisualStyleBackColor = true;
            this.rbtnPipel.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnPipe2p
            // 
            this.rbtnPipe2p.AutoSize = true;
            this.rbtnPipe2p.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnPipe2p.Location = new System.Drawing.Point(10, 72);
            this.rbtnPipe2p.Name = "rbtnPipe2p";
            this.rbtnPipe2p.Size = new System.Drawing.Size(241, 23);
            this.rbtnPipe2p.TabIndex = 1;
            this.rbtnPipe2p.Text = "Pipes Containing Two Phases";
            this.rbtnPipe2p.UseVisualStyleBackColor = true;
            this.rbtnPipe2p.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnPipeV
            // 
            this.rbtnPipeV.AutoSize = true;
            this.rbtnPipeV.Checked = true;
            this.rbtnPipeV.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnPipeV.Location = new System.Drawing.Point(10, 39);
            this.rbtnPipeV.Name = "rbtnPipeV";
            this.rbtnPipeV.Size = new System.Drawing.Size(199, 23);
            this.rbtnPipeV.TabIndex = 0;
            this.rbtnPipeV.TabStop = true;
            this.rbtnPipeV.Text = "Pipes Containing Vapor";
            this.rbtnPipeV.UseVisualStyleBackColor = true;
            this.rbtnPipeV.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnIndoor
            // 
            this.rbtnIndoor.AutoSize = true;
            this.rbtnIndoor.Location = new System.Drawing.Point(10, 39);
            this.rbtnIndoor.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnIndoor.Name = "rbtnIndoor";
            this.rbtnIndoor.Size = new System.Drawing.Size(82, 23);
            this.rbtnIndoor.TabIndex = 16;
            this.rbtnIndoor.TabStop = true;
            this.rbtnIndoor.Text = "Indoor";
            this.rbtnIndoor.UseVisualStyleBackColor = true;
            this.rbtnIndoor.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnSLAB
            // 
            this.rbtnSLAB.AutoSize = true;
            this.rbtnSLAB.Location = new System.Drawing.Point(10, 39);
            this.rbtnSLAB.Name = "rbtnSLAB";
            this.rbtnSLAB.Size = new System.Drawing.Size(71, 23);
            this.rbtnSLAB.TabIndex = 7;
            this.rbtnSLAB.Text = "SLAB";
            this.rbtnSLAB.UseVisualStyleBackColor = true;
            this.rbtnSLAB.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnJet2p
            // 
            this.rbtnJet2p.AutoSize = true;
            this.rbtnJet2p.Location = new System.Drawing.Point(10, 72);
            this.rbtnJet2p.Name = "rbtnJet2p";
            this.rbtnJet2p.Size = new System.Drawing.Size(183, 23);
            this.rbtnJet2p.TabIndex = 1;
            this.rbtnJet2p.Text = "Vapor Two Phase Jet";
            this.rbtnJet2p.UseVisualStyleBackColor = true;
            this.rbtnJet2p.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnHeavyGasCont
            // 
            this.rbtnHeavyGasCont.AutoSize = true;
            this.rbtnHeavyGasCont.Location = new System.Drawing.Point(10, 72);
            this.rbtnHeavyGasCont.Name = "rbtnHeavyGasCont";
            this.rbtnHeavyGasCont.Size = new System.Drawing.Size(114, 23);
            this.rbtnHeavyGasCont.TabIndex = 6;
            this.rbtnHeavyGasCont.Text = "Continuous";
            this.rbtnHeavyGasCont.UseVisualStyleBackColor = true;
            this.rbtnHeavyGasCont.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnHeavyGasInt
            // 
            this.rbtnHeavyGasInt.AutoSize = true;
            this.rbtnHeavyGasInt.Location = new System.Drawing.Point(10, 39);
            this.rbtnHeavyGasInt.Name = "rbtnHeavyGasInt";
            this.rbtnHeavyGasInt.Size = new System.Drawing.Size(133, 23);
            this.rbtnHeavyGasInt.TabIndex = 5;
            this.rbtnHeavyGasInt.Text = "Instantaneous";
            this.rbtnHeavyGasInt.UseVisualStyleBackColor = true;
            this.rbtnHeavyGasInt.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnWaterSp
            // 
            this.rbtnWaterSp.AutoSize = true;
            this.rbtnWaterSp.Location = new System.Drawing.Point(10, 39);
            this.rbtnWaterSp.Name = "rbtnWaterSp";
            this.rbtnWaterSp.Size = new System.Drawing.Size(127, 23);
            this.rbtnWaterSp.TabIndex = 2;
            this.rbtnWaterSp.Text = "Water Sprays";
            this.rbtnWaterSp.UseVisualStyleBackColor = true;
            this.rbtnWaterSp.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnFdur
            // 
            this.rbtnFdur.AutoSize = true;
            this.rbtnFdur.Location = new System.Drawing.Point(10, 72);
            this.rbtnFdur.Name = "rbtnFdur";
            this.rbtnFdur.Size = new System.Drawing.Size(206, 23);
            this.rbtnFdur.TabIndex = 4;
            this.rbtnFdur.Text = "Gaussian Finite Duration";
            this.rbtnFdur.UseVisualStyleBackColor = true;
            this.rbtnFdur.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnIgpc
            // 
            this.rbtnIgpc.AutoSize = true;
            this.rbtnIgpc.Location = new System.Drawing.Point(10, 39);
            this.rbtnIgpc.Name = "rbtnIgpc";
            this.rbtnIgpc.Size = new System.Drawing.Size(130, 23);
            this.rbtnIgpc.TabIndex = 3;
            this.rbtnIgpc.Text = "Gaussian Puff";
            this.rbtnIgpc.UseVisualStyleBackColor = true;
            this.rbtnIgpc.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnJetd
            // 
            this.rbtnJetd.AutoSize = true;
            this.rbtnJetd.Checked = true;
            this.rbtnJetd.Location = new System.Drawing.Point(10, 39);
            this.rbtnJetd.Name = "rbtnJetd";
            this.rbtnJetd.Size = new System.Drawing.Size(101, 23);
            this.rbtnJetd.TabIndex = 0;
            this.rbtnJetd.TabStop = true;
            this.rbtnJetd.Text = "Vapor Jet";
            this.rbtnJetd.UseVisualStyleBackColor = true;
            this.rbtnJetd.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnFireball
            // 
            this.rbtnFireball.AutoSize = true;
            this.rbtnFireball.Location = new System.Drawing.Point(10, 39);
            this.rbtnFireball.Name = "rbtnFireball";
            this.rbtnFireball.Size = new System.Drawing.Size(85, 23);
            this.rbtnFireball.TabIndex = 4;
            this.rbtnFireball.Text = "Fireball";
            this.rbtnFireball.UseVisualStyleBackColor = true;
            this.rbtnFireball.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnVCFire
            // 
            this.rbtnVCFire.AutoSize = true;
            this.rbtnVCFire.Location = new System.Drawing.Point(10, 39);
            this.rbtnVCFire.Name = "rbtnVCFire";
            this.rbtnVCFire.Size = new System.Drawing.Size(160, 23);
            this.rbtnVCFire.TabIndex = 1;
            this.rbtnVCFire.Text = "Vapor Cloud Fires";
            this.rbtnVCFire.UseVisualStyleBackColor = true;
            this.rbtnVCFire.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnFjet2p
            // 
            this.rbtnFjet2p.AutoSize = true;
            this.rbtnFjet2p.Location = new System.Drawing.Point(10, 72);
            this.rbtnFjet2p.Name = "rbtnFjet2p";
            this.rbtnFjet2p.Size = new System.Drawing.Size(214, 23);
            this.rbtnFjet2p.TabIndex = 3;
            this.rbtnFjet2p.Text = "Two Phase Gas Flame Jet";
            this.rbtnFjet2p.UseVisualStyleBackColor = true;
            this.rbtnFjet2p.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnGfjet
            // 
            this.rbtnGfjet.AutoSize = true;
            this.rbtnGfjet.Location = new System.Drawing.Point(10, 39);
            this.rbtnGfjet.Name = "rbtnGfjet";
            this.rbtnGfjet.Size = new System.Drawing.Size(132, 23);
            this.rbtnGfjet.TabIndex = 2;
            this.rbtnGfjet.Text = "Gas Flame Jet";
            this.rbtnGfjet.UseVisualStyleBackColor = true;
            this.rbtnGfjet.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnHcfp
            // 
            this.rbtnHcfp.AutoSize = true;
            this.rbtnHcfp.Checked = true;
            this.rbtnHcfp.Location = new System.Drawing.Point(10, 39);
            this.rbtnHcfp.Name = "rbtnHcfp";
            this.rbtnHcfp.Size = new System.Drawing.Size(103, 23);
            this.rbtnHcfp.TabIndex = 0;
            this.rbtnHcfp.TabStop = true;
            this.rbtnHcfp.Text = "Pool Fires";
            this.rbtnHcfp.UseVisualStyleBackColor = true;
            this.rbtnHcfp.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnVaporDustDeflag
            // 
            this.rbtnVaporDustDeflag.AutoSize = true;
            this.rbtnVaporDustDeflag.Location = new System.Drawing.Point(342, 39);
            this.rbtnVaporDustDeflag.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnVaporDustDeflag.Name = "rbtnVaporDustDeflag";
            this.rbtnVaporDustDeflag.Size = new System.Drawing.Size(235, 23);
            this.rbtnVaporDustDeflag.TabIndex = 8;
            this.rbtnVaporDustDeflag.TabStop = true;
            this.rbtnVaporDustDeflag.Text = "Vapor and Dust Deflagration";
            this.rbtnVaporDustDeflag.UseVisualStyleBackColor = true;
            this.rbtnVaporDustDeflag.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnStrehlow
            // 
            this.rbtnStrehlow.AutoSize = true;
            this.rbtnStrehlow.Location = new System.Drawing.Point(10, 133);
            this.rbtnStrehlow.Name = "rbtnStrehlow";
            this.rbtnStrehlow.Size = new System.Drawing.Size(141, 23);
            this.rbtnStrehlow.TabIndex = 3;
            this.rbtnStrehlow.Text = "Baker-Strehlow";
            this.rbtnStrehlow.UseVisualStyleBackColor = true;
            this.rbtnStrehlow.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtn2P
            // 
            this.rbtn2P.AutoSize = true;
            this.rbtn2P.Location = new System.Drawing.Point(10, 72);
            this.rbtn2P.Name = "rbtn2P";
            this.rbtn2P.Size = new System.Drawing.Size(112, 23);
            this.rbtn2P.TabIndex = 5;
            this.rbtn2P.TabStop = true;
            this.rbtn2P.Text = "Two-Phase";
            this.rbtn2P.UseVisualStyleBackColor = true;
            this.rbtn2P.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnFragTraj
            // 
            this.rbtnFragTraj.AutoSize = true;
            this.rbtnFragTraj.Location = new System.Drawing.Point(10, 101);
            this.rbtnFragTraj.Name = "rbtnFragTraj";
            this.rbtnFragTraj.Size = new System.Drawing.Size(178, 23);
            this.rbtnFragTraj.TabIndex = 5;
            this.rbtnFragTraj.TabStop = true;
            this.rbtnFragTraj.Text = "Fragment Trajectory";
            this.rbtnFragTraj.UseVisualStyleBackColor = true;
            this.rbtnFragTraj.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnVapor
            // 
            this.rbtnVapor.AutoSize = true;
            this.rbtnVapor.Location = new System.Drawing.Point(10, 39);
            this.rbtnVapor.Name = "rbtnVapor";
            this.rbtnVapor.Size = new System.Drawing.Size(76, 23);
            this.rbtnVapor.TabIndex = 4;
            this.rbtnVapor.TabStop = true;
            this.rbtnVapor.Text = "Vapor";
            this.rbtnVapor.UseVisualStyleBackColor = true;
            this.rbtnVapor.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnTNOMulti
            // 
            this.rbtnTNOMulti.AutoSize = true;
            this.rbtnTNOMulti.Location = new System.Drawing.Point(10, 101);
            this.rbtnTNOMulti.Name = "rbtnTNOMulti";
            this.rbtnTNOMulti.Size = new System.Drawing.Size(154, 23);
            this.rbtnTNOMulti.TabIndex = 2;
            this.rbtnTNOMulti.Text = "TNO Multienergy";
            this.rbtnTNOMulti.UseVisualStyleBackColor = true;
            this.rbtnTNOMulti.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnTNOShock
            // 
            this.rbtnTNOShock.AutoSize = true;
            this.rbtnTNOShock.Location = new System.Drawing.Point(10, 72);
            this.rbtnTNOShock.Name = "rbtnTNOShock";
            this.rbtnTNOShock.Size = new System.Drawing.Size(150, 23);
            this.rbtnTNOShock.TabIndex = 1;
            this.rbtnTNOShock.Text = "TNO Shockwave";
            this.rbtnTNOShock.UseVisualStyleBackColor = true;
            this.rbtnTNOShock.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnTNT
            // 
            this.rbtnTNT.AutoSize = true;
            this.rbtnTNT.Checked = true;
            this.rbtnTNT.Location = new System.Drawing.Point(10, 39);
            this.rbtnTNT.Name = "rbtnTNT";
            this.rbtnTNT.Size = new System.Drawing.Size(153, 23);
            this.rbtnTNT.TabIndex = 0;
            this.rbtnTNT.TabStop = true;
            this.rbtnTNT.Text = "TNT Equivalence";
            this.rbtnTNT.UseVisualStyleBackColor = true;
            this.rbtnTNT.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // grpHidden
            // 
            this.grpHidden.Controls.Add(this.groupBoxLogo);
            this.grpHidden.Controls.Add(this.groupBox3);
            this.grpHidden.Controls.Add(this.grpCoverFont);
            this.grpHidden.Controls.Add(this.groupBox4);
            this.grpHidden.Controls.Add(this.groupBox2);
            this.grpHidden.Location = new System.Drawing.Point(370, 260);
            this.grpHidden.Margin = new System.Windows.Forms.Padding(4);
            this.grpHidden.Name = "grpHidden";
            this.grpHidden.Padding = new System.Windows.Forms.Padding(4);
            this.grpHidden.Size = new System.Drawing.Size(334, 95);
            this.grpHidden.TabIndex = 9;
            this.grpHidden.TabStop = false;
            this.grpHidden.Text = "HIDDEN";
            this.grpHidden.Visible = false;
            // 
            // groupBoxLogo
            // 
            this.groupBoxLogo.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBoxLogo.Controls.Add(this.btnBrowseLogo);
            this.groupBoxLogo.Controls.Add(this.pictureBox1);
            this.groupBoxLogo.Controls.Add(this.rbtnUserLogo);
            this.groupBoxLogo.Controls.Add(this.rbtnScLogo);
            this.groupBoxLogo.Location = new System.Drawing.Point(422, 398);
            this.groupBoxLogo.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxLogo.Name = "groupBoxLogo";
            this.groupBoxLogo.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxLogo.Size = new System.Drawing.Size(345, 281);
            this.groupBoxLogo.TabIndex = 11;
            this.groupBoxLogo.TabStop = false;
            this.groupBoxLogo.Text = "Report Logo";
            // 
            // btnBrowseLogo
            // 
            this.btnBrowseLogo.Enabled = false;
            this.btnBrowseLogo.Location = new System.Drawing.Point(186, 73);
            this.btnBrowseLogo.Margin = new System.Windows.Forms.Padding(4);
            this.btnBrowseLogo.Name = "btnBrowseLogo";
            this.btnBrowseLogo.Size = new System.Drawing.Size(102, 39);
            this.btnBrowseLogo.TabIndex = 2;
            this.btnBrowseLogo.Text = "Browse";
            this.btnBrowseLogo.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(16, 134);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(314, 129);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // rbtnUserLogo
            // 
            this.rbtnUserLogo.AutoSize = true;
            this.rbtnUserLogo.Location = new System.Drawing.Point(16, 79);
            this.rbtnUserLogo.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnUserLogo.Name = "rbtnUserLogo";
            this.rbtnUserLogo.Size = new System.Drawing.Size(129, 23);
            this.rbtnUserLogo.TabIndex = 1;
            this.rbtnUserLogo.Text = "User Selected";
            this.rbtnUserLogo.UseVisualStyleBackColor = true;
            // 
            // rbtnScLogo
            // 
            this.rbtnScLogo.AutoSize = true;
            this.rbtnScLogo.Checked = true;
            this.rbtnScLogo.Location = new System.Drawing.Point(16, 35);
            this.rbtnScLogo.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnScLogo.Name = "rbtnScLogo";
            this.rbtnScLogo.Size = new System.Drawing.Size(254, 23);
            // 
            // Remaining parts of InitializeComponent
            // 
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
            this.InitializeComponentPart6();
        }
    }
}

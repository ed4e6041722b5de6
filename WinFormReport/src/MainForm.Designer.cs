namespace WinFormReport
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox chkGenerateWordReports;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btnDiscussionList;
        private System.Windows.Forms.Button btnPrepare;
        private System.Windows.Forms.Button btnShell;
        private System.Windows.Forms.Button btnViewFileInfo;
        private System.Windows.Forms.PictureBox picAbout;
        private System.Windows.Forms.OpenFileDialog openFileDialog2;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.ComponentModel.BackgroundWorker bwWordReport;
        private System.ComponentModel.BackgroundWorker bwSDOFWordReport;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private System.Windows.Forms.TabPage tabOutput;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ProgressBar prgStatus;
        private System.Windows.Forms.TextBox txtOutput;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnExportAudit;
        private System.Windows.Forms.TabPage tabGraphic;
        private System.Windows.Forms.TabControl tabModels;
        private System.Windows.Forms.TabPage tabFlow;
        private System.Windows.Forms.TabControl tabFlowModelControl;
        private System.Windows.Forms.TabPage tablpool;
        private System.Windows.Forms.TabPage tablflow;
        private System.Windows.Forms.TabPage tabmugf;
        private System.Windows.Forms.TabPage tabm2p;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.GroupBox gbCompoundM2p;
        private System.Windows.Forms.ComboBox cmbCompoundCountM2p;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.GroupBox gbCompoundMugf;
        private System.Windows.Forms.ComboBox cmbCompoundCountMugf;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.RadioButton rbtnM2p3;
        private System.Windows.Forms.RadioButton rbtnM2p2;
        private System.Windows.Forms.RadioButton rbtnMugf3;
        private System.Windows.Forms.RadioButton rbtnMugf2;
        private System.Windows.Forms.GroupBox gbCompound;
        private System.Windows.Forms.ComboBox cmbCompoundCount;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.RadioButton rbtniFlow;
        private System.Windows.Forms.RadioButton rbtnMugf1;
        private System.Windows.Forms.RadioButton rbtnM2p1;
        private System.Windows.Forms.RadioButton rbtnMugf;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbtnM2p;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton rbtnLpool;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.RadioButton rbtnlflow;
        private System.Windows.Forms.TabPage tabNetflow;
        private System.Windows.Forms.TabControl tabNetFlowControl;
        private System.Windows.Forms.TabPage tabpipeg;
        private System.Windows.Forms.TabPage tabpipel;
        private System.Windows.Forms.TabPage tabpipe2p;
        private System.Windows.Forms.TabPage tabheaderg;
        private System.Windows.Forms.TabPage tabheaderl;
        private System.Windows.Forms.TabPage tabheader2p;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.RadioButton rbtnHeader2p;
        private System.Windows.Forms.RadioButton rbtnHeaderV;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.RadioButton rbtnHeaderL;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton rbtnPipel;
        private System.Windows.Forms.RadioButton rbtnPipe2p;
        private System.Windows.Forms.RadioButton rbtnPipeV;
        private System.Windows.Forms.TabPage tabDisperse;
        private System.Windows.Forms.TabControl tabDisperseModelControl;
        private System.Windows.Forms.TabPage tabjetd;
        private System.Windows.Forms.TabPage tab2pjet;
        private System.Windows.Forms.TabPage tabfdur;
        private System.Windows.Forms.TabPage tabigp;
        private System.Windows.Forms.TabPage tabihgas;
        private System.Windows.Forms.TabPage tabchgas;
        private System.Windows.Forms.TabPage tabwcurt;
        private System.Windows.Forms.TabPage tabpb1;
        private System.Windows.Forms.TabPage tabindoor;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.RadioButton rbtnIndoor;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.GroupBox groupBox16;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.RadioButton rbtnSLAB;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.RadioButton rbtnJet2p;
        private System.Windows.Forms.RadioButton rbtnHeavyGasCont;
        private System.Windows.Forms.RadioButton rbtnHeavyGasInt;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.RadioButton rbtnWaterSp;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.RadioButton rbtnFdur;
        private System.Windows.Forms.RadioButton rbtnIgpc;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rbtnJetd;
        private System.Windows.Forms.TabPage tabBurn;
        private System.Windows.Forms.TabControl tabBurnModelControl;
        private System.Windows.Forms.TabPage tabgfjet;
        private System.Windows.Forms.TabPage tab2pfjet;
        private System.Windows.Forms.TabPage tabhcfp;
        private System.Windows.Forms.TabPage tabvcfire;
        private System.Windows.Forms.TabPage tabfball;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.GroupBox groupBox18;
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.RadioButton rbtnFireball;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.RadioButton rbtnVCFire;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RadioButton rbtnFjet2p;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RadioButton rbtnGfjet;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton rbtnHcfp;
        private System.Windows.Forms.TabPage tabExplode;
        private System.Windows.Forms.TabControl tabExplodeModelControl;
        private System.Windows.Forms.TabPage tabuvce;
        private System.Windows.Forms.TabPage tabshock;
        private System.Windows.Forms.TabPage tabmulti;
        private System.Windows.Forms.TabPage tabstrehlow;
        private System.Windows.Forms.TabPage tabtkop;
        private System.Windows.Forms.TabPage tabtkop2p;
        private System.Windows.Forms.TabPage tabmissile;
        private System.Windows.Forms.TabPage tabconfined;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.RadioButton rbtnVaporDustDeflag;
        private System.Windows.Forms.GroupBox groupBox20;
        private System.Windows.Forms.GroupBox groupBox19;
        private System.Windows.Forms.RadioButton rbtnStrehlow;
        private System.Windows.Forms.RadioButton rbtn2P;
        private System.Windows.Forms.RadioButton rbtnFragTraj;
        private System.Windows.Forms.RadioButton rbtnVapor;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.RadioButton rbtnTNOMulti;
        private System.Windows.Forms.RadioButton rbtnTNOShock;
        private System.Windows.Forms.RadioButton rbtnTNT;
        private System.Windows.Forms.Button btnClearAllModels;
        private System.Windows.Forms.Button btnSelectAllModels;
        private System.Windows.Forms.RadioButton rbtnVaporExp;
        private System.Windows.Forms.RadioButton rbtnDropEvapTraj;
        private Controls.GraphSettingControl graphSettingControl;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.GroupBox grpDropTolerance;
        private System.Windows.Forms.GroupBox grpFormat;
        private System.Windows.Forms.ComboBox cmbSigDigits;
        private System.Windows.Forms.GroupBox groupBoxPRV;
        private System.Windows.Forms.CheckBox chkLiftVsBackp;
        private System.Windows.Forms.CheckBox chkLiftVsOverp;
        private System.Windows.Forms.CheckBox chkSaveSettings;
        private System.Windows.Forms.Button btnDefaultSettings;
        private System.Windows.Forms.GroupBox grpCoverFont;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox cmbCoverFontSize;
        private System.Windows.Forms.GroupBox groupBoxMethods;
        private System.Windows.Forms.ComboBox cmbReportMethod;
        private System.Windows.Forms.Button btnContentOps;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox chkTolerance;
        private System.Windows.Forms.CheckBox chkIncludeDerateCapacity;
        private System.Windows.Forms.CheckBox chkNoSysAdeq;
        private System.Windows.Forms.GroupBox grpOutputFormat;
        private System.Windows.Forms.CheckBox chkPdf;
        private System.Windows.Forms.CheckBox chkXps;
        private System.Windows.Forms.GroupBox groupBoxLogo;
        private System.Windows.Forms.Button btnBrowseLogo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.RadioButton rbtnUserLogo;
        private System.Windows.Forms.RadioButton rbtnScLogo;
        private System.Windows.Forms.GroupBox grpUnits;
        private System.Windows.Forms.Button btnViewChangeUnit;
        private System.Windows.Forms.Label lblUserUnits;
        private System.Windows.Forms.ComboBox cmbUnits;
        private System.Windows.Forms.GroupBox grpReportType;
        private System.Windows.Forms.CheckBox chkFull;
        private System.Windows.Forms.CheckBox chkPID;
        private System.Windows.Forms.CheckBox chkFullwithSpecSheet;
        private System.Windows.Forms.CheckBox chkPSFlowDiag;
        private System.Windows.Forms.CheckBox chkPFDFlowDiag;
        private System.Windows.Forms.CheckBox chkIncludeFaultTree;
        private System.Windows.Forms.CheckBox chkOverpressure;
        private System.Windows.Forms.CheckBox chkSpecSheetExcel;
        private System.Windows.Forms.CheckBox chkSpecSheet;
        private System.Windows.Forms.CheckBox chkVisioPageOnly;
        private System.Windows.Forms.CheckBox chkPSFlowDiagPageOnly;
        private System.Windows.Forms.CheckBox chkPFDFlowDiagPageOnly;
        private System.Windows.Forms.ComboBox cmbRepMethod;
        private System.Windows.Forms.RadioButton btnUserDefined;
        private System.Windows.Forms.RadioButton rbtnExtra;
        private System.Windows.Forms.RadioButton rbtnMedium;
        private System.Windows.Forms.RadioButton rbtnLarge;
        private System.Windows.Forms.RadioButton rbtnSmall;
        private System.Windows.Forms.RadioButton rbtnModelBased;
        private System.Windows.Forms.RadioButton rbtnScKeyBased;
        private System.Windows.Forms.RadioButton rbtnScBased;
        private System.Windows.Forms.RadioButton rbtnEquipBased;
        private System.Windows.Forms.RadioButton rbtnFormat000;
        private System.Windows.Forms.RadioButton rbtnFormat00;
        private System.Windows.Forms.RadioButton rbtnFormat0;
        private System.Windows.Forms.RadioButton rbtnUserUnits;
        private System.Windows.Forms.RadioButton rbtnMetricUnit;
        private System.Windows.Forms.RadioButton rbtnEnglishUnit;
        private System.Windows.Forms.RadioButton rbtnSiUnit;
        private System.Windows.Forms.RadioButton rbtnScUnit;
        private System.Windows.Forms.CheckBox chkNoShowRelief;
        private System.Windows.Forms.TabPage tabReport;
        private System.Windows.Forms.Panel panelFiles;
        private System.Windows.Forms.GroupBox grpOutputDirectory;
        private System.Windows.Forms.Button btnDir;
        private System.Windows.Forms.ComboBox cmbDir;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnSDOF;
        private System.Windows.Forms.Button btnAnalytics;
        private System.Windows.Forms.Button btnCreateReports;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.Button btnPSE;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Button btnRemoveAll;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.ListBox listFiles;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.TabControl tabAll;
        private System.Windows.Forms.TabPage tabUserSections;
        private Controls.UserSectionsControl userSectionsControl1;
        private System.Windows.Forms.Timer tmrBlink;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnViewLog;
        private System.Windows.Forms.Button btnOpenFolder;
        private System.Windows.Forms.Button btnView;
        private System.ComponentModel.BackgroundWorker bwDiscussionList;
        private System.Windows.Forms.Timer tmrCancelListener;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support 
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.chkGenerateWordReports = new System.Windows.Forms.CheckBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnDiscussionList = new System.Windows.Forms.Button();
            this.btnPrepare = new System.Windows.Forms.Button();
            this.btnShell = new System.Windows.Forms.Button();
            this.btnViewFileInfo = new System.Windows.Forms.Button();
            this.picAbout = new System.Windows.Forms.PictureBox();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.bwWordReport = new System.ComponentModel.BackgroundWorker();
            this.bwSDOFWordReport = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.tabOutput = new System.Windows.Forms.TabPage();
            this.lblProgress = new System.Windows.Forms.Label();
            this.prgStatus = new System.Windows.Forms.ProgressBar();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnViewLog = new System.Windows.Forms.Button();
            this.btnOpenFolder = new System.Windows.Forms.Button();
            this.btnView = new System.Windows.Forms.Button();
            this.btnExportAudit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabGraphic = new System.Windows.Forms.TabPage();
            this.tabModels = new System.Windows.Forms.TabControl();
            this.tabFlow = new System.Windows.Forms.TabPage();
            this.tabFlowModelControl = new System.Windows.Forms.TabControl();
            this.tablpool = new System.Windows.Forms.TabPage();
            this.tablflow = new System.Windows.Forms.TabPage();
            this.tabmugf = new System.Windows.Forms.TabPage();
            this.tabm2p = new System.Windows.Forms.TabPage();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.rbtnVaporExp = new System.Windows.Forms.RadioButton();
            this.rbtnDropEvapTraj = new System.Windows.Forms.RadioButton();
            this.gbCompoundM2p = new System.Windows.Forms.GroupBox();
            this.cmbCompoundCountM2p = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.gbCompoundMugf = new System.Windows.Forms.GroupBox();
            this.cmbCompoundCountMugf = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.rbtnM2p3 = new System.Windows.Forms.RadioButton();
            this.rbtnM2p2 = new System.Windows.Forms.RadioButton();
            this.rbtnMugf3 = new System.Windows.Forms.RadioButton();
            this.rbtnMugf2 = new System.Windows.Forms.RadioButton();
            this.gbCompound = new System.Windows.Forms.GroupBox();
            this.cmbCompoundCount = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.rbtniFlow = new System.Windows.Forms.RadioButton();
            this.rbtnMugf1 = new System.Windows.Forms.RadioButton();
            this.rbtnM2p1 = new System.Windows.Forms.RadioButton();
            this.rbtnMugf = new System.Windows.Forms.RadioButton();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbtnM2p = new System.Windows.Forms.RadioButton();
            this.label15 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.rbtnLpool = new System.Windows.Forms.RadioButton();
            this.label21 = new System.Windows.Forms.Label();
            this.rbtnlflow = new System.Windows.Forms.RadioButton();
            this.tabNetflow = new System.Windows.Forms.TabPage();
            this.tabNetFlowControl = new System.Windows.Forms.TabControl();
            this.tabpipeg = new System.Windows.Forms.TabPage();
            this.tabpipel = new System.Windows.Forms.TabPage();
            this.tabpipe2p = new System.Windows.Forms.TabPage();
            this.tabheaderg = new System.Windows.Forms.TabPage();
            this.tabheaderl = new System.Windows.Forms.TabPage();
            this.tabheader2p = new System.Windows.Forms.TabPage();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.rbtnHeader2p = new System.Windows.Forms.RadioButton();
            this.rbtnHeaderV = new System.Windows.Forms.RadioButton();
            this.label10 = new System.Windows.Forms.Label();
            this.rbtnHeaderL = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.rbtnPipel = new System.Windows.Forms.RadioButton();
            this.rbtnPipe2p = new System.Windows.Forms.RadioButton();
            this.rbtnPipeV = new System.Windows.Forms.RadioButton();
            this.tabDisperse = new System.Windows.Forms.TabPage();
            this.tabDisperseModelControl = new System.Windows.Forms.TabControl();
            this.tabjetd = new System.Windows.Forms.TabPage();
            this.tab2pjet = new System.Windows.Forms.TabPage();
            this.tabfdur = new System.Windows.Forms.TabPage();
            this.tabigp = new System.Windows.Forms.TabPage();
            this.tabihgas = new System.Windows.Forms.TabPage();
            this.tabchgas = new System.Windows.Forms.TabPage();
            this.tabwcurt = new System.Windows.Forms.TabPage();
            this.tabpb1 = new System.Windows.Forms.TabPage();
            this.tabindoor = new System.Windows.Forms.TabPage();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.rbtnIndoor = new System.Windows.Forms.RadioButton();
            this.label20 = new System.Windows.Forms.Label();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.rbtnSLAB = new System.Windows.Forms.RadioButton();
            this.label17 = new System.Windows.Forms.Label();
            this.rbtnJet2p = new System.Windows.Forms.RadioButton();
            this.rbtnHeavyGasCont = new System.Windows.Forms.RadioButton();
            this.rbtnHeavyGasInt = new System.Windows.Forms.RadioButton();
            this.label14 = new System.Windows.Forms.Label();
            this.rbtnWaterSp = new System.Windows.Forms.RadioButton();
            this.label13 = new System.Windows.Forms.Label();
            this.rbtnFdur = new System.Windows.Forms.RadioButton();
            this.rbtnIgpc = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.rbtnJetd = new System.Windows.Forms.RadioButton();
            this.tabBurn = new System.Windows.Forms.TabPage();
            this.tabBurnModelControl = new System.Windows.Forms.TabControl();
            this.tabgfjet = new System.Windows.Forms.TabPage();
            this.tab2pfjet = new System.Windows.Forms.TabPage();
            this.tabhcfp = new System.Windows.Forms.TabPage();
            this.tabvcfire = new System.Windows.Forms.TabPage();
            this.tabfball = new System.Windows.Forms.TabPage();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.rbtnFireball = new System.Windows.Forms.RadioButton();
            this.label12 = new System.Windows.Forms.Label();
            this.rbtnVCFire = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.rbtnFjet2p = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.rbtnGfjet = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.rbtnHcfp = new System.Windows.Forms.RadioButton();
            this.tabExplode = new System.Windows.Forms.TabPage();
            this.tabExplodeModelControl = new System.Windows.Forms.TabControl();
            this.tabuvce = new System.Windows.Forms.TabPage();
            this.tabshock = new System.Windows.Forms.TabPage();
            this.tabmulti = new System.Windows.Forms.TabPage();
            this.tabstrehlow = new System.Windows.Forms.TabPage();
            this.tabtkop = new System.Windows.Forms.TabPage();
            this.tabtkop2p = new System.Windows.Forms.TabPage();
            this.tabmissile = new System.Windows.Forms.TabPage();
            this.tabconfined = new System.Windows.Forms.TabPage();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.rbtnVaporDustDeflag = new System.Windows.Forms.RadioButton();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.groupBox19 = new System.Windows.Forms.GroupBox();
            this.rbtnStrehlow = new System.Windows.Forms.RadioButton();
            this.rbtn2P = new System.Windows.Forms.RadioButton();
            this.rbtnFragTraj = new System.Windows.Forms.RadioButton();
            this.rbtnVapor = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.rbtnTNOMulti = new System.Windows.Forms.RadioButton();
            this.rbtnTNOShock = new System.Windows.Forms.RadioButton();
            this.rbtnTNT = new System.Windows.Forms.RadioButton();
            this.btnClearAllModels = new System.Windows.Forms.Button();
            this.btnSelectAllModels = new System.Windows.Forms.Button();
            this.graphSettingControl = new WinFormReport.Controls.GraphSettingControl();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.panelMain = new System.Windows.Forms.Panel();
            this.grpDropTolerance = new System.Windows.Forms.GroupBox();
            this.grpFormat = new System.Windows.Forms.GroupBox();
            this.cmbSigDigits = new System.Windows.Forms.ComboBox();
            this.groupBoxPRV = new System.Windows.Forms.GroupBox();
            this.chkLiftVsBackp = new System.Windows.Forms.CheckBox();
            this.chkLiftVsOverp = new System.Windows.Forms.CheckBox();
            this.chkSaveSettings = new System.Windows.Forms.CheckBox();
            this.btnDefaultSettings = new System.Windows.Forms.Button();
            this.grpCoverFont = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cmbCoverFontSize = new System.Windows.Forms.ComboBox();
            this.groupBoxMethods = new System.Windows.Forms.GroupBox();
            this.cmbReportMethod = new System.Windows.Forms.ComboBox();
            this.btnContentOps = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkTolerance = new System.Windows.Forms.CheckBox();
            this.chkIncludeDerateCapacity = new System.Windows.Forms.CheckBox();
            this.chkNoSysAdeq = new System.Windows.Forms.CheckBox();
            this.grpOutputFormat = new System.Windows.Forms.GroupBox();
            this.chkPdf = new System.Windows.Forms.CheckBox();
            this.chkXps = new System.Windows.Forms.CheckBox();
            this.groupBoxLogo = new System.Windows.Forms.GroupBox();
            this.btnBrowseLogo = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.rbtnUserLogo = new System.Windows.Forms.RadioButton();
            this.rbtnScLogo = new System.Windows.Forms.RadioButton();
            this.grpUnits = new System.Windows.Forms.GroupBox();
            this.btnViewChangeUnit = new System.Windows.Forms.Button();
            this.lblUserUnits = new System.Windows.Forms.Label();
            this.cmbUnits = new System.Windows.Forms.ComboBox();
            this.grpReportType = new System.Windows.Forms.GroupBox();
            this.chkFull = new System.Windows.Forms.CheckBox();
            this.chkPID = new System.Windows.Forms.CheckBox();
            this.chkFullwithSpecSheet = new System.Windows.Forms.CheckBox();
            this.chkPSFlowDiag = new System.Windows.Forms.CheckBox();
            this.chkPFDFlowDiag = new System.Windows.Forms.CheckBox();
            this.chkIncludeFaultTree = new System.Windows.Forms.CheckBox();
            this.chkOverpressure = new System.Windows.Forms.CheckBox();
            this.chkSpecSheetExcel = new System.Windows.Forms.CheckBox();
            this.chkSpecSheet = new System.Windows.Forms.CheckBox();
            this.chkVisioPageOnly = new System.Windows.Forms.CheckBox();
            this.chkPSFlowDiagPageOnly = new System.Windows.Forms.CheckBox();
            this.chkPFDFlowDiagPageOnly = new System.Windows.Forms.CheckBox();
            this.cmbRepMethod = new System.Windows.Forms.ComboBox();
            this.btnUserDefined = new System.Windows.Forms.RadioButton();
            this.rbtnExtra = new System.Windows.Forms.RadioButton();
            this.rbtnMedium = new System.Windows.Forms.RadioButton();
            this.rbtnLarge = new System.Windows.Forms.RadioButton();
            this.rbtnSmall = new System.Windows.Forms.RadioButton();
            this.rbtnModelBased = new System.Windows.Forms.RadioButton();
            this.rbtnScKeyBased = new System.Windows.Forms.RadioButton();
            this.rbtnScBased = new System.Windows.Forms.RadioButton();
            this.rbtnEquipBased = new System.Windows.Forms.RadioButton();
            this.rbtnFormat000 = new System.Windows.Forms.RadioButton();
            this.rbtnFormat00 = new System.Windows.Forms.RadioButton();
            this.rbtnFormat0 = new System.Windows.Forms.RadioButton();
            this.rbtnUserUnits = new System.Windows.Forms.RadioButton();
            this.rbtnMetricUnit = new System.Windows.Forms.RadioButton();
            this.rbtnEnglishUnit = new System.Windows.Forms.RadioButton();
            this.rbtnSiUnit = new System.Windows.Forms.RadioButton();
            this.rbtnScUnit = new System.Windows.Forms.RadioButton();
            this.chkNoShowRelief = new System.Windows.Forms.CheckBox();
            this.tabReport = new System.Windows.Forms.TabPage();
            this.panelFiles = new System.Windows.Forms.Panel();
            this.grpOutputDirectory = new System.Windows.Forms.GroupBox();
            this.btnDir = new System.Windows.Forms.Button();
            this.cmbDir = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnSDOF = new System.Windows.Forms.Button();
            this.btnAnalytics = new System.Windows.Forms.Button();
            this.btnCreateReports = new System.Windows.Forms.Button();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.btnPSE = new System.Windows.Forms.Button();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.btnRemoveAll = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.listFiles = new System.Windows.Forms.ListBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.tabAll = new System.Windows.Forms.TabControl();
            this.tabUserSections = new System.Windows.Forms.TabPage();
            this.userSectionsControl1 = new WinFormReport.Controls.UserSectionsControl();
            this.tmrBlink = new System.Windows.Forms.Timer(this.components);
            this.bwDiscussionList = new System.ComponentModel.BackgroundWorker();
            this.tmrCancelListener = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picAbout)).BeginInit();
            this.tabOutput.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabGraphic.SuspendLayout();
            this.tabModels.SuspendLayout();
            this.tabFlow.SuspendLayout();
            this.tabFlowModelControl.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.gbCompoundM2p.SuspendLayout();
            this.gbCompoundMugf.SuspendLayout();
            this.gbCompound.SuspendLayout();
            this.tabNetflow.SuspendLayout();
            this.tabNetFlowControl.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.tabDisperse.SuspendLayout();
            this.tabDisperseModelControl.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tabBurn.SuspendLayout();
            this.tabBurnModelControl.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.tabExplode.SuspendLayout();
            this.tabExplodeModelControl.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.grpDropTolerance.SuspendLayout();
            this.grpFormat.SuspendLayout();
            this.groupBoxPRV.SuspendLayout();
            this.grpCoverFont.SuspendLayout();
            this.groupBoxMethods.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.grpOutputFormat.SuspendLayout();
            this.groupBoxLogo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.grpUnits.SuspendLayout();
            this.grpReportType.SuspendLayout();
            this.tabReport.SuspendLayout();
            this.panelFiles.SuspendLayout();
            this.grpOutputDirectory.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabAll.SuspendLayout();
            this.tabUserSections.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkGenerateWordReports
            // 
            this.chkGenerateWordReports.AutoSize = true;
            this.chkGenerateWordReports.Location = new System.Drawing.Point(267, 328);
            this.chkGenerateWordReports.Name = "chkGenerateWordReports";
            this.chkGenerateWordReports.Size = new System.Drawing.Size(155, 19);
            this.chkGenerateWordReports.TabIndex = 8;
            this.chkGenerateWordReports.Text = "Generate Word Reports";
            this.chkGenerateWordReports.UseVisualStyleBackColor = true;
            this.chkGenerateWordReports.Visible = false;
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.Description = "Please select a directory to store the generated reports";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "SuperChems™ File (*.cor)|*.cor";
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.Title = "Add SuperChems™ Files (Use \"Ctrl + click\" or \"Shift + click\" to Select Multiple " +
    "Files)";
            // 
            // btnDiscussionList
            // 
            this.btnDiscussionList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDiscussionList.Image = global::WinFormReport.Properties.Resources.GenerateDiscussionList_Icon;
            this.btnDiscussionList.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDiscussionList.Location = new System.Drawing.Point(18, 49);
            this.btnDiscussionList.Name = "btnDiscussionList";
            this.btnDiscussionList.Size = new System.Drawing.Size(175, 38);
            this.btnDiscussionList.TabIndex = 3;
            this.btnDiscussionList.Text = "Discussion List";
            this.btnDiscussionList.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDiscussionList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnDiscussionList, "Generate discussion list for selected files");
            this.btnDiscussionList.UseVisualStyleBackColor = true;
            this.btnDiscussionList.Click += new System.EventHandler(this.btnDiscussionList_Click);
            // 
            // btnPrepare
            // 
            this.btnPrepare.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrepare.Image = global::WinFormReport.Properties.Resources.ioXpress_Icon;
            this.btnPrepare.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPrepare.Location = new System.Drawing.Point(-13, 263);
            this.btnPrepare.Name = "btnPrepare";
            this.btnPrepare.Size = new System.Drawing.Size(157, 38);
            this.btnPrepare.TabIndex = 4;
            this.btnPrepare.Text = "ioXpress Ready";
            this.btnPrepare.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPrepare.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnPrepare, "Prepare selected files for ioXpress reporting");
            this.btnPrepare.UseVisualStyleBackColor = true;
            this.btnPrepare.Visible = false;
            this.btnPrepare.Click += new System.EventHandler(this.btnPrepare_Click);
            // 
            // btnShell
            // 
            this.btnShell.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShell.Image = global::WinFormReport.Properties.Resources.shell;
            this.btnShell.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnShell.Location = new System.Drawing.Point(18, 233);
            this.btnShell.Name = "btnShell";
            this.btnShell.Size = new System.Drawing.Size(177, 38);
            this.btnShell.TabIndex = 6;
            this.btnShell.Text = "Contoso SGM Reports";
            this.btnShell.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnShell.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnShell, "Generate Contoso SGM reports for selected files");
            this.btnShell.UseVisualStyleBackColor = true;
            // 
            // btnViewFileInfo
            // 
            this.btnViewFileInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewFileInfo.Image = global::WinFormReport.Properties.Resources.ViewScenario_Icon;
            this.btnViewFileInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnViewFileInfo.Location = new System.Drawing.Point(18, 95);
            this.btnViewFileInfo.Name = "btnViewFileInfo";
            this.btnViewFileInfo.Size = new System.Drawing.Size(177, 38);
            this.btnViewFileInfo.TabIndex = 5;
            this.btnViewFileInfo.Text = "Scenario Infomation";
            this.btnViewFileInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnViewFileInfo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnViewFileInfo, "View scenario information for selected files");
            this.btnViewFileInfo.UseVisualStyleBackColor = true;
            this.btnViewFileInfo.Click += new System.EventHandler(this.btnViewFileInfo_Click);
            // 
            // picAbout
            // 
            this.picAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.picAbout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picAbout.Image = global::WinFormReport.Properties.Resources.About_Icon;
            this.picAbout.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.picAbout.Location = new System.Drawing.Point(171, 349);
            this.picAbout.Name = "picAbout";
            this.picAbout.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.picAbout.Size = new System.Drawing.Size(22, 22);
            this.picAbout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picAbout.TabIndex = 42;
            this.picAbout.TabStop = false;
            this.toolTip1.SetToolTip(this.picAbout, "About");
            this.picAbout.Click += new System.EventHandler(this.picAbout_Click);
            // 
            // openFileDialog2
            // 
            this.openFileDialog2.Filter = "Image Files|*.bmp;*.jpg;*.jpeg;*.png;*.gif;*.tiff;*.emf;*.wmf|All Files|*.*";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // bwWordReport
            // 
            this.bwWordReport.WorkerReportsProgress = true;
            this.bwWordReport.WorkerSupportsCancellation = true;
            this.bwWordReport.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwWordReport_DoWork);
            this.bwWordReport.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwWordReport_ProgressChanged);
            this.bwWordReport.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwWordReport_RunWorkerCompleted);
            // 
            // bwSDOFWordReport
            // 
            this.bwSDOFWordReport.WorkerReportsProgress = true;
            this.bwSDOFWordReport.WorkerSupportsCancellation = true;
            this.bwSDOFWordReport.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwSDOFWordReport_DoWork);
            this.bwSDOFWordReport.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwSDOFWordReport_ProgressChanged);
            this.bwSDOFWordReport.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwSDOFWordReport_RunWorkerCompleted);
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.WorkerReportsProgress = true;
            this.backgroundWorker2.WorkerSupportsCancellation = true;
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwDiscussionList_ProgressChanged);
            this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            // 
            // tabOutput
            // 
            this.tabOutput.Controls.Add(this.lblProgress);
            this.tabOutput.Controls.Add(this.prgStatus);
            this.tabOutput.Controls.Add(this.txtOutput);
            this.tabOutput.Controls.Add(this.panel1);
            this.tabOutput.Location = new System.Drawing.Point(4, 24);
            this.tabOutput.Name = "tabOutput";
            this.tabOutput.Size = new System.Drawing.Size(874, 510);
            this.tabOutput.TabIndex = 2;
            this.tabOutput.Text = "Output";
            this.tabOutput.UseVisualStyleBackColor = true;
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProgress.Location = new System.Drawing.Point(10, 448);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(856, 24);
            this.lblProgress.TabIndex = 10;
            this.lblProgress.Text = "Analyzing Data";
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblProgress.Visible = false;
            // 
            // prgStatus
            // 
            this.prgStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prgStatus.Location = new System.Drawing.Point(10, 475);
            this.prgStatus.Name = "prgStatus";
            this.prgStatus.Size = new System.Drawing.Size(856, 28);
            this.prgStatus.TabIndex = 9;
            this.prgStatus.Visible = false;
            // 
            // txtOutput
            // 
            this.txtOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOutput.BackColor = System.Drawing.SystemColors.Window;
            this.txtOutput.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOutput.Location = new System.Drawing.Point(10, 45);
            this.txtOutput.Margin = new System.Windows.Forms.Padding(0);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ReadOnly = true;
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtOutput.Size = new System.Drawing.Size(856, 403);
            this.txtOutput.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnViewLog);
            this.panel1.Controls.Add(this.btnOpenFolder);
            this.panel1.Controls.Add(this.btnView);
            this.panel1.Controls.Add(this.btnExportAudit);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(874, 42);
            this.panel1.TabIndex = 8;
            // 
            // btnViewLog
            // 
            this.btnViewLog.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnViewLog.Image = global::WinFormReport.Properties.Resources.ViewReportLogs_Icon;
            this.btnViewLog.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnViewLog.Location = new System.Drawing.Point(317, 5);
            this.btnViewLog.Name = "btnViewLog";
            this.btnViewLog.Size = new System.Drawing.Size(146, 30);
            this.btnViewLog.TabIndex = 7;
            this.btnViewLog.Text = "View Log";
            this.btnViewLog.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnViewLog.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnViewLog.UseVisualStyleBackColor = true;
            this.btnViewLog.Click += new System.EventHandler(this.btnViewLog_Click);
            // 
            // btnOpenFolder
            // 
            this.btnOpenFolder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOpenFolder.Image = global::WinFormReport.Properties.Resources.OpenDirectory_Icon;
            this.btnOpenFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOpenFolder.Location = new System.Drawing.Point(10, 5);
            this.btnOpenFolder.Name = "btnOpenFolder";
            this.btnOpenFolder.Size = new System.Drawing.Size(146, 30);
            this.btnOpenFolder.TabIndex = 6;
            this.btnOpenFolder.Text = "Open Directory";
            this.btnOpenFolder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOpenFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOpenFolder.UseVisualStyleBackColor = true;
            this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
            // 
            // btnView
            // 
            this.btnView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnView.Image = global::WinFormReport.Properties.Resources.ViewFiles_Icon;
            this.btnView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnView.Location = new System.Drawing.Point(163, 5);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(146, 30);
            this.btnView.TabIndex = 5;
            this.btnView.Text = "View Files";
            this.btnView.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnView.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnExportAudit
            // 
            this.btnExportAudit.Image = ((System.Drawing.Image)(resources.GetObject("btnExportAudit.Image")));
            this.btnExportAudit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportAudit.Location = new System.Drawing.Point(471, 5);
            this.btnExportAudit.Name = "btnExportAudit";
            this.btnExportAudit.Size = new System.Drawing.Size(146, 30);
            this.btnExportAudit.TabIndex = 3;
            this.btnExportAudit.Text = "Export";
            this.btnExportAudit.UseVisualStyleBackColor = true;
            this.btnExportAudit.Visible = false;
            this.btnExportAudit.Click += new System.EventHandler(this.btnExportAudit_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(720, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(146, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabGraphic
            // 
            this.tabGraphic.Controls.Add(this.tabModels);
            this.tabGraphic.Controls.Add(this.btnClearAllModels);
            this.tabGraphic.Controls.Add(this.btnSelectAllModels);
            this.tabGraphic.Controls.Add(this.graphSettingControl);
            this.tabGraphic.Location = new System.Drawing.Point(4, 24);
            this.tabGraphic.Margin = new System.Windows.Forms.Padding(2);
            this.tabGraphic.Name = "tabGraphic";
            this.tabGraphic.Padding = new System.Windows.Forms.Padding(2);
            this.tabGraphic.Size = new System.Drawing.Size(874, 510);
            this.tabGraphic.TabIndex = 3;
            this.tabGraphic.Text = "Graphic Settings";
            this.tabGraphic.UseVisualStyleBackColor = true;
            // 
            // tabModels
            // 
            this.tabModels.Controls.Add(this.tabFlow);
            this.tabModels.Controls.Add(this.tabNetflow);
            this.tabModels.Controls.Add(this.tabDisperse);
            this.tabModels.Controls.Add(this.tabBurn);
            this.tabModels.Controls.Add(this.tabExplode);
            this.tabModels.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabModels.Location = new System.Drawing.Point(14, 40);
            this.tabModels.Margin = new System.Windows.Forms.Padding(2);
            this.tabModels.Multiline = true;
            this.tabModels.Name = "tabModels";
            this.tabModels.SelectedIndex = 0;
            this.tabModels.Size = new System.Drawing.Size(849, 261);
            this.tabModels.TabIndex = 8;
            this.tabModels.SelectedIndexChanged += new System.EventHandler(this.tabModels_SelectedIndexChanged);
            this.tabModels.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabModels_Selected);
            // 
            // tabFlow
            // 
            this.tabFlow.BackColor = System.Drawing.SystemColors.Control;
            this.tabFlow.Controls.Add(this.tabFlowModelControl);
            this.tabFlow.Controls.Add(this.groupBox8);
            this.tabFlow.Location = new System.Drawing.Point(4, 24);
            this.tabFlow.Name = "tabFlow";
            this.tabFlow.Padding = new System.Windows.Forms.Padding(3);
            this.tabFlow.Size = new System.Drawing.Size(841, 233);
            this.tabFlow.TabIndex = 2;
            this.tabFlow.Text = "Flow";
            // 
            // tabFlowModelControl
            // 
            this.tabFlowModelControl.Controls.Add(this.tablpool);
            this.tabFlowModelControl.Controls.Add(this.tablflow);
            this.tabFlowModelControl.Controls.Add(this.tabmugf);
            this.tabFlowModelControl.Controls.Add(this.tabm2p);
            this.tabFlowModelControl.Location = new System.Drawing.Point(7, 6);
            this.tabFlowModelControl.Multiline = true;
            this.tabFlowModelControl.Name = "tabFlowModelControl";
            this.tabFlowModelControl.SelectedIndex = 0;
            this.tabFlowModelControl.Size = new System.Drawing.Size(838, 10);
            this.tabFlowModelControl.TabIndex = 1;
            this.tabFlowModelControl.Visible = false;
            this.tabFlowModelControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabFlowModelControl_Selected);
            // 
            // tablpool
            // 
            this.tablpool.Location = new System.Drawing.Point(4, 24);
            this.tablpool.Name = "tablpool";
            this.tablpool.Size = new System.Drawing.Size(830, 0);
            this.tablpool.TabIndex = 0;
            this.tablpool.Text = "Liquid Pools";
            this.tablpool.UseVisualStyleBackColor = true;
            // 
            // tablflow
            // 
            this.tablflow.Location = new System.Drawing.Point(4, 24);
            this.tablflow.Name = "tablflow";
            this.tablflow.Size = new System.Drawing.Size(830, 0);
            this.tablflow.TabIndex = 1;
            this.tablflow.Text = "Vessels Containing Liquid";
            this.tablflow.UseVisualStyleBackColor = true;
            // 
            // tabmugf
            // 
            this.tabmugf.Location = new System.Drawing.Point(4, 24);
            this.tabmugf.Name = "tabmugf";
            this.tabmugf.Size = new System.Drawing.Size(830, 0);
            this.tabmugf.TabIndex = 2;
            this.tabmugf.Text = "Vessels Containing Vapor";
            this.tabmugf.UseVisualStyleBackColor = true;
            // 
            // tabm2p
            // 
            this.tabm2p.Location = new System.Drawing.Point(4, 24);
            this.tabm2p.Name = "tabm2p";
            this.tabm2p.Size = new System.Drawing.Size(830, 0);
            this.tabm2p.TabIndex = 3;
            this.tabm2p.Text = "Vessels Containing Two Phase";
            this.tabm2p.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox8.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox8.Controls.Add(this.rbtnVaporExp);
            this.groupBox8.Controls.Add(this.rbtnDropEvapTraj);
            this.groupBox8.Controls.Add(this.gbCompoundM2p);
            this.groupBox8.Controls.Add(this.gbCompoundMugf);
            this.groupBox8.Controls.Add(this.rbtnM2p3);
            this.groupBox8.Controls.Add(this.rbtnM2p2);
            this.groupBox8.Controls.Add(this.rbtnMugf3);
            this.groupBox8.Controls.Add(this.rbtnMugf2);
            this.groupBox8.Controls.Add(this.gbCompound);
            this.groupBox8.Controls.Add(this.rbtniFlow);
            this.groupBox8.Controls.Add(this.rbtnMugf1);
            this.groupBox8.Controls.Add(this.rbtnM2p1);
            this.groupBox8.Controls.Add(this.rbtnMugf);
            this.groupBox8.Controls.Add(this.label19);
            this.groupBox8.Controls.Add(this.label18);
            this.groupBox8.Controls.Add(this.groupBox1);
            this.groupBox8.Controls.Add(this.rbtnM2p);
            this.groupBox8.Controls.Add(this.label15);
            this.groupBox8.Controls.Add(this.label5);
            this.groupBox8.Controls.Add(this.rbtnLpool);
            this.groupBox8.Controls.Add(this.label21);
            this.groupBox8.Controls.Add(this.rbtnlflow);
            this.groupBox8.Location = new System.Drawing.Point(11, 6);
            this.groupBox8.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox8.Size = new System.Drawing.Size(813, 231);
            this.groupBox8.TabIndex = 0;
            this.groupBox8.TabStop = false;
            this.groupBox8.Enter += new System.EventHandler(this.groupBox8_Enter);
            // 
            // rbtnVaporExp
            // 
            this.rbtnVaporExp.AutoSize = true;
            this.rbtnVaporExp.Location = new System.Drawing.Point(30, 127);
            this.rbtnVaporExp.Name = "rbtnVaporExp";
            this.rbtnVaporExp.Size = new System.Drawing.Size(117, 19);
            this.rbtnVaporExp.TabIndex = 19;
            this.rbtnVaporExp.TabStop = true;
            this.rbtnVaporExp.Text = "Vapor Expansion";
            this.rbtnVaporExp.UseVisualStyleBackColor = true;
            this.rbtnVaporExp.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnDropEvapTraj
            // 
            this.rbtnDropEvapTraj.AutoSize = true;
            this.rbtnDropEvapTraj.Location = new System.Drawing.Point(29, 101);
            this.rbtnDropEvapTraj.Name = "rbtnDropEvapTraj";
            this.rbtnDropEvapTraj.Size = new System.Drawing.Size(175, 19);
            this.rbtnDropEvapTraj.TabIndex = 18;
            this.rbtnDropEvapTraj.TabStop = true;
            this.rbtnDropEvapTraj.Text = "Droplet Evap and Trajectory";
            this.rbtnDropEvapTraj.UseVisualStyleBackColor = true;
            this.rbtnDropEvapTraj.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // gbCompoundM2p
            // 
            this.gbCompoundM2p.Controls.Add(this.cmbCompoundCountM2p);
            this.gbCompoundM2p.Controls.Add(this.label28);
            this.gbCompoundM2p.Controls.Add(this.label29);
            this.gbCompoundM2p.Controls.Add(this.label30);
            this.gbCompoundM2p.Location = new System.Drawing.Point(543, 104);
            this.gbCompoundM2p.Name = "gbCompoundM2p";
            this.gbCompoundM2p.Size = new System.Drawing.Size(203, 70);
            this.gbCompoundM2p.TabIndex = 17;
            this.gbCompoundM2p.TabStop = false;
            // 
            // cmbCompoundCountM2p
            // 
            this.cmbCompoundCountM2p.FormattingEnabled = true;
            this.cmbCompoundCountM2p.Location = new System.Drawing.Point(63, 34);
            this.cmbCompoundCountM2p.Name = "cmbCompoundCountM2p";
            this.cmbCompoundCountM2p.Size = new System.Drawing.Size(46, 23);
            this.cmbCompoundCountM2p.TabIndex = 7;
            this.cmbCompoundCountM2p.SelectedIndexChanged += new System.EventHandler(this.cmbCompoundCountM2p_SelectedIndexChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(116, 34);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(79, 15);
            this.label28.TabIndex = 6;
            this.label28.Text = "Components";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(6, 34);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(51, 15);
            this.label29.TabIndex = 5;
            this.label29.Text = "Display ";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(9, 14);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(175, 15);
            this.label30.TabIndex = 4;
            this.label30.Text = "For Graphs with Components, ";
            // 
            // gbCompoundMugf
            // 
            this.gbCompoundMugf.Controls.Add(this.cmbCompoundCountMugf);
            this.gbCompoundMugf.Controls.Add(this.label25);
            this.gbCompoundMugf.Controls.Add(this.label26);
            this.gbCompoundMugf.Controls.Add(this.label27);
            this.gbCompoundMugf.Location = new System.Drawing.Point(287, 102);
            this.gbCompoundMugf.Name = "gbCompoundMugf";
            this.gbCompoundMugf.Size = new System.Drawing.Size(203, 70);
            this.gbCompoundMugf.TabIndex = 16;
            this.gbCompoundMugf.TabStop = false;
            // 
            // cmbCompoundCountMugf
            // 
            this.cmbCompoundCountMugf.FormattingEnabled = true;
            this.cmbCompoundCountMugf.Location = new System.Drawing.Point(63, 32);
            this.cmbCompoundCountMugf.Name = "cmbCompoundCountMugf";
            this.cmbCompoundCountMugf.Size = new System.Drawing.Size(46, 23);
            this.cmbCompoundCountMugf.TabIndex = 7;
            this.cmbCompoundCountMugf.SelectedIndexChanged += new System.EventHandler(this.cmbCompoundCountMugf_SelectedIndexChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(116, 32);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(79, 15);
            this.label25.TabIndex = 6;
            this.label25.Text = "Components";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(6, 32);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(51, 15);
            this.label26.TabIndex = 5;
            this.label26.Text = "Display ";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(9, 12);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(175, 15);
            this.label27.TabIndex = 4;
            this.label27.Text = "For Graphs with Components, ";
            // 
            // rbtnM2p3
            // 
            this.rbtnM2p3.AutoSize = true;
            this.rbtnM2p3.Location = new System.Drawing.Point(659, 79);
            this.rbtnM2p3.Name = "rbtnM2p3";
            this.rbtnM2p3.Size = new System.Drawing.Size(88, 19);
            this.rbtnM2p3.TabIndex = 15;
            this.rbtnM2p3.TabStop = true;
            this.rbtnM2p3.Text = "Flow Comp";
            this.rbtnM2p3.UseVisualStyleBackColor = true;
            this.rbtnM2p3.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnM2p2
            // 
            this.rbtnM2p2.AutoSize = true;
            this.rbtnM2p2.Location = new System.Drawing.Point(548, 78);
            this.rbtnM2p2.Name = "rbtnM2p2";
            this.rbtnM2p2.Size = new System.Drawing.Size(99, 19);
            this.rbtnM2p2.TabIndex = 14;
            this.rbtnM2p2.TabStop = true;
            this.rbtnM2p2.Text = "Vessel Comp";
            this.rbtnM2p2.UseVisualStyleBackColor = true;
            this.rbtnM2p2.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnMugf3
            // 
            this.rbtnMugf3.AutoSize = true;
            this.rbtnMugf3.Location = new System.Drawing.Point(407, 78);
            this.rbtnMugf3.Name = "rbtnMugf3";
            this.rbtnMugf3.Size = new System.Drawing.Size(88, 19);
            this.rbtnMugf3.TabIndex = 13;
            this.rbtnMugf3.TabStop = true;
            this.rbtnMugf3.Text = "Flow Comp";
            this.rbtnMugf3.UseVisualStyleBackColor = true;
            this.rbtnMugf3.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnMugf2
            // 
            this.rbtnMugf2.AutoSize = true;
            this.rbtnMugf2.Location = new System.Drawing.Point(295, 77);
            this.rbtnMugf2.Name = "rbtnMugf2";
            this.rbtnMugf2.Size = new System.Drawing.Size(99, 19);
            this.rbtnMugf2.TabIndex = 12;
            this.rbtnMugf2.TabStop = true;
            this.rbtnMugf2.Text = "Vessel Comp";
            this.rbtnMugf2.UseVisualStyleBackColor = true;
            this.rbtnMugf2.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // gbCompound
            // 
            this.gbCompound.Controls.Add(this.cmbCompoundCount);
            this.gbCompound.Controls.Add(this.label24);
            this.gbCompound.Controls.Add(this.label23);
            this.gbCompound.Controls.Add(this.label22);
            this.gbCompound.Location = new System.Drawing.Point(21, 150);
            this.gbCompound.Name = "gbCompound";
            this.gbCompound.Size = new System.Drawing.Size(203, 70);
            this.gbCompound.TabIndex = 11;
            this.gbCompound.TabStop = false;
            // 
            // cmbCompoundCount
            // 
            this.cmbCompoundCount.FormattingEnabled = true;
            this.cmbCompoundCount.Location = new System.Drawing.Point(63, 36);
            this.cmbCompoundCount.Name = "cmbCompoundCount";
            this.cmbCompoundCount.Size = new System.Drawing.Size(46, 23);
            this.cmbCompoundCount.TabIndex = 7;
            this.cmbCompoundCount.SelectedIndexChanged += new System.EventHandler(this.cmbCompoundCount_SelectedIndexChanged);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(116, 36);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(79, 15);
            this.label24.TabIndex = 6;
            this.label24.Text = "Components";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 36);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(51, 15);
            this.label23.TabIndex = 5;
            this.label23.Text = "Display ";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(9, 16);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(175, 15);
            this.label22.TabIndex = 4;
            this.label22.Text = "For Graphs with Components, ";
            // 
            // rbtniFlow
            // 
            this.rbtniFlow.AutoSize = true;
            this.rbtniFlow.Location = new System.Drawing.Point(29, 49);
            this.rbtniFlow.Name = "rbtniFlow";
            this.rbtniFlow.Size = new System.Drawing.Size(91, 19);
            this.rbtniFlow.TabIndex = 10;
            this.rbtniFlow.TabStop = true;
            this.rbtniFlow.Text = "Ideal Nozzle";
            this.rbtniFlow.UseVisualStyleBackColor = true;
            this.rbtniFlow.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnMugf1
            // 
            this.rbtnMugf1.AutoSize = true;
            this.rbtnMugf1.Location = new System.Drawing.Point(407, 52);
            this.rbtnMugf1.Name = "rbtnMugf1";
            this.rbtnMugf1.Size = new System.Drawing.Size(84, 19);
            this.rbtnMugf1.TabIndex = 9;
            this.rbtnMugf1.TabStop = true;
            this.rbtnMugf1.Text = "Mass Flow";
            this.rbtnMugf1.UseVisualStyleBackColor = true;
            this.rbtnMugf1.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnM2p1
            // 
            this.rbtnM2p1.AutoSize = true;
            this.rbtnM2p1.Location = new System.Drawing.Point(659, 52);
            this.rbtnM2p1.Name = "rbtnM2p1";
            this.rbtnM2p1.Size = new System.Drawing.Size(84, 19);
            this.rbtnM2p1.TabIndex = 8;
            this.rbtnM2p1.TabStop = true;
            this.rbtnM2p1.Text = "Mass Flow";
            this.rbtnM2p1.UseVisualStyleBackColor = true;
            this.rbtnM2p1.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnMugf
            // 
            this.rbtnMugf.AutoSize = true;
            this.rbtnMugf.Location = new System.Drawing.Point(295, 52);
            this.rbtnMugf.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnMugf.Name = "rbtnMugf";
            this.rbtnMugf.Size = new System.Drawing.Size(68, 19);
            this.rbtnMugf.TabIndex = 5;
            this.rbtnMugf.Text = "Results";
            this.rbtnMugf.UseVisualStyleBackColor = true;
            this.rbtnMugf.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(533, 33);
            this.label19.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(220, 15);
            this.label19.TabIndex = 3;
            this.label19.Text = "Vessel Containing 2 Phase: (Dynamic)";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(280, 33);
            this.label18.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(207, 15);
            this.label18.TabIndex = 4;
            this.label18.Text = "Vessel Containing Vapor: (Dynamic)";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Location = new System.Drawing.Point(240, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(10, 174);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // rbtnM2p
            // 
            this.rbtnM2p.AutoSize = true;
            this.rbtnM2p.Font = new System.Drawing.Font("Arial", 9F);
            this.rbtnM2p.Location = new System.Drawing.Point(548, 50);
            this.rbtnM2p.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnM2p.Name = "rbtnM2p";
            this.rbtnM2p.Size = new System.Drawing.Size(68, 19);
            this.rbtnM2p.TabIndex = 1;
            this.rbtnM2p.Text = "Results";
            this.rbtnM2p.UseVisualStyleBackColor = true;
            this.rbtnM2p.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(260, 15);
            this.label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(74, 15);
            this.label15.TabIndex = 1;
            this.label15.Text = "Vessel Flow";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(10, 18);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 15);
            this.label5.TabIndex = 0;
            this.label5.Text = "Flow";
            // 
            // rbtnLpool
            // 
            this.rbtnLpool.AutoSize = true;
            this.rbtnLpool.Checked = true;
            this.rbtnLpool.Location = new System.Drawing.Point(30, 75);
            this.rbtnLpool.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnLpool.Name = "rbtnLpool";
            this.rbtnLpool.Size = new System.Drawing.Size(94, 19);
            this.rbtnLpool.TabIndex = 0;
            this.rbtnLpool.TabStop = true;
            this.rbtnLpool.Text = "Liquid Pools";
            this.rbtnLpool.UseVisualStyleBackColor = true;
            this.rbtnLpool.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(267, 187);
            this.label21.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(208, 15);
            this.label21.TabIndex = 5;
            this.label21.Text = "Vessel Containing Liquid: (Dynamic)";
            // 
            // rbtnlflow
            // 
            this.rbtnlflow.AutoSize = true;
            this.rbtnlflow.Location = new System.Drawing.Point(300, 204);
            this.rbtnlflow.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnlflow.Name = "rbtnlflow";
            this.rbtnlflow.Size = new System.Drawing.Size(162, 19);
            this.rbtnlflow.TabIndex = 6;
            this.rbtnlflow.Text = "Vessel Containing Liquid";
            this.rbtnlflow.UseVisualStyleBackColor = true;
            this.rbtnlflow.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // tabNetflow
            // 
            this.tabNetflow.BackColor = System.Drawing.SystemColors.Control;
            this.tabNetflow.Controls.Add(this.tabNetFlowControl);
            this.tabNetflow.Controls.Add(this.groupBox9);
            this.tabNetflow.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabNetflow.Location = new System.Drawing.Point(4, 24);
            this.tabNetflow.Margin = new System.Windows.Forms.Padding(2);
            this.tabNetflow.Name = "tabNetflow";
            this.tabNetflow.Padding = new System.Windows.Forms.Padding(2);
            this.tabNetflow.Size = new System.Drawing.Size(841, 233);
            this.tabNetflow.TabIndex = 0;
            this.tabNetflow.Text = "Netflow";
            // 
            // tabNetFlowControl
            // 
            this.tabNetFlowControl.Controls.Add(this.tabpipeg);
            this.tabNetFlowControl.Controls.Add(this.tabpipel);
            this.tabNetFlowControl.Controls.Add(this.tabpipe2p);
            this.tabNetFlowControl.Controls.Add(this.tabheaderg);
            this.tabNetFlowControl.Controls.Add(this.tabheaderl);
            this.tabNetFlowControl.Controls.Add(this.tabheader2p);
            this.tabNetFlowControl.Location = new System.Drawing.Point(3, 4);
            this.tabNetFlowControl.Multiline = true;
            this.tabNetFlowControl.Name = "tabNetFlowControl";
            this.tabNetFlowControl.SelectedIndex = 0;
            this.tabNetFlowControl.Size = new System.Drawing.Size(846, 10);
            this.tabNetFlowControl.TabIndex = 1;
            this.tabNetFlowControl.Visible = false;
            this.tabNetFlowControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabNetFlowControl_Selected);
            // 
            // tabpipeg
            // 
            this.tabpipeg.Location = new System.Drawing.Point(4, 44);
            this.tabpipeg.Name = "tabpipeg";
            this.tabpipeg.Size = new System.Drawing.Size(838, 0);
            this.tabpipeg.TabIndex = 0;
            this.tabpipeg.Text = "Pipes Containing Vapor";
            this.tabpipeg.UseVisualStyleBackColor = true;
            // 
            // tabpipel
            // 
            this.tabpipel.Location = new System.Drawing.Point(4, 44);
            this.tabpipel.Name = "tabpipel";
            this.tabpipel.Size = new System.Drawing.Size(838, 0);
            this.tabpipel.TabIndex = 1;
            this.tabpipel.Text = "Pipes Containing Liquid";
            this.tabpipel.UseVisualStyleBackColor = true;
            // 
            // tabpipe2p
            // 
            this.tabpipe2p.Location = new System.Drawing.Point(4, 44);
            this.tabpipe2p.Name = "tabpipe2p";
            this.tabpipe2p.Size = new System.Drawing.Size(838, 0);
            this.tabpipe2p.TabIndex = 2;
            this.tabpipe2p.Text = "Pipes Containing Two Phase";
            this.tabpipe2p.UseVisualStyleBackColor = true;
            // 
            // tabheaderg
            // 
            this.tabheaderg.Location = new System.Drawing.Point(4, 44);
            this.tabheaderg.Name = "tabheaderg";
            this.tabheaderg.Size = new System.Drawing.Size(838, 0);
            this.tabheaderg.TabIndex = 3;
            this.tabheaderg.Text = "Headers Containing Vapor";
            this.tabheaderg.UseVisualStyleBackColor = true;
            // 
            // tabheaderl
            // 
            this.tabheaderl.Location = new System.Drawing.Point(4, 44);
            this.tabheaderl.Name = "tabheaderl";
            this.tabheaderl.Size = new System.Drawing.Size(838, 0);
            this.tabheaderl.TabIndex = 4;
            this.tabheaderl.Text = "Headers Containing Liquid";
            this.tabheaderl.UseVisualStyleBackColor = true;
            // 
            // tabheader2p
            // 
            this.tabheader2p.Location = new System.Drawing.Point(4, 44);
            this.tabheader2p.Name = "tabheader2p";
            this.tabheader2p.Size = new System.Drawing.Size(838, 0);
            this.tabheader2p.TabIndex = 5;
            this.tabheader2p.Text = "Headers Containing Two Phase";
            this.tabheader2p.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox9.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox9.Controls.Add(this.groupBox14);
            this.groupBox9.Controls.Add(this.groupBox13);
            this.groupBox9.Controls.Add(this.rbtnHeader2p);
            this.groupBox9.Controls.Add(this.rbtnHeaderV);
            this.groupBox9.Controls.Add(this.label10);
            this.groupBox9.Controls.Add(this.rbtnHeaderL);
            this.groupBox9.Controls.Add(this.label6);
            this.groupBox9.Controls.Add(this.rbtnPipel);
            this.groupBox9.Controls.Add(this.rbtnPipe2p);
            this.groupBox9.Controls.Add(this.rbtnPipeV);
            this.groupBox9.Location = new System.Drawing.Point(13, 4);
            this.groupBox9.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox9.Size = new System.Drawing.Size(809, 227);
            this.groupBox9.TabIndex = 0;
            this.groupBox9.TabStop = false;
            // 
            // groupBox14
            // 
            this.groupBox14.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox14.Location = new System.Drawing.Point(542, 0);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(10, 174);
            this.groupBox14.TabIndex = 7;
            this.groupBox14.TabStop = false;
            // 
            // groupBox13
            // 
            this.groupBox13.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox13.Location = new System.Drawing.Point(240, 0);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(10, 174);
            this.groupBox13.TabIndex = 6;
            this.groupBox13.TabStop = false;
            // 
            // rbtnHeader2p
            // 
            this.rbtnHeader2p.AutoSize = true;
            this.rbtnHeader2p.Location = new System.Drawing.Point(280, 65);
            this.rbtnHeader2p.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnHeader2p.Name = "rbtnHeader2p";
            this.rbtnHeader2p.Size = new System.Drawing.Size(200, 19);
            this.rbtnHeader2p.TabIndex = 4;
            this.rbtnHeader2p.TabStop = true;
            this.rbtnHeader2p.Text = "Headers Containing Two Phase";
            this.rbtnHeader2p.UseVisualStyleBackColor = true;
            this.rbtnHeader2p.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnHeaderV
            // 
            this.rbtnHeaderV.AutoSize = true;
            this.rbtnHeaderV.Location = new System.Drawing.Point(280, 38);
            this.rbtnHeaderV.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnHeaderV.Name = "rbtnHeaderV";
            this.rbtnHeaderV.Size = new System.Drawing.Size(170, 19);
            this.rbtnHeaderV.TabIndex = 3;
            this.rbtnHeaderV.TabStop = true;
            this.rbtnHeaderV.Text = "Headers Containing Vapor";
            this.rbtnHeaderV.UseVisualStyleBackColor = true;
            this.rbtnHeaderV.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(260, 15);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(127, 15);
            this.label10.TabIndex = 4;
            this.label10.Text = "Headers/Subheaders";
            // 
            // rbtnHeaderL
            // 
            this.rbtnHeaderL.AutoSize = true;
            this.rbtnHeaderL.Location = new System.Drawing.Point(280, 92);
            this.rbtnHeaderL.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnHeaderL.Name = "rbtnHeaderL";
            this.rbtnHeaderL.Size = new System.Drawing.Size(173, 19);
            this.rbtnHeaderL.TabIndex = 5;
            this.rbtnHeaderL.TabStop = true;
            this.rbtnHeaderL.Text = "Headers Containing Liquid";
            this.rbtnHeaderL.UseVisualStyleBackColor = true;
            this.rbtnHeaderL.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(10, 15);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(61, 15);
            this.label6.TabIndex = 0;
            this.label6.Text = "Pipe Flow";
            // 
            // rbtnPipel
            // 
            this.rbtnPipel.AutoSize = true;
            this.rbtnPipel.Location = new System.Drawing.Point(30, 92);
            this.rbtnPipel.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnPipel.Name = "rbtnPipel";
            this.rbtnPipel.Size = new System.Drawing.Size(157, 19);
            this.rbtnPipel.TabIndex = 2;
            this.rbtnPipel.Text = "Pipes Containing Liquid";
            this.rbtnPipel.UseVisualStyleBackColor = true;
            this.rbtnPipel.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnPipe2p
            // 
            this.rbtnPipe2p.AutoSize = true;
            this.rbtnPipe2p.Location = new System.Drawing.Point(30, 65);
            this.rbtnPipe2p.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnPipe2p.Name = "rbtnPipe2p";
            this.rbtnPipe2p.Size = new System.Drawing.Size(191, 19);
            this.rbtnPipe2p.TabIndex = 1;
            this.rbtnPipe2p.Text = "Pipes Containing Two Phases";
            this.rbtnPipe2p.UseVisualStyleBackColor = true;
            this.rbtnPipe2p.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnPipeV
            // 
            this.rbtnPipeV.AutoSize = true;
            this.rbtnPipeV.Checked = true;
            this.rbtnPipeV.Location = new System.Drawing.Point(30, 38);
            this.rbtnPipeV.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnPipeV.Name = "rbtnPipeV";
            this.rbtnPipeV.Size = new System.Drawing.Size(154, 19);
            this.rbtnPipeV.TabIndex = 0;
            this.rbtnPipeV.TabStop = true;
            this.rbtnPipeV.Text = "Pipes Containing Vapor";
            this.rbtnPipeV.UseVisualStyleBackColor = true;
            this.rbtnPipeV.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // tabDisperse
            // 
            this.tabDisperse.BackColor = System.Drawing.SystemColors.Control;
            this.tabDisperse.Controls.Add(this.tabDisperseModelControl);
            this.tabDisperse.Controls.Add(this.groupBox7);
            this.tabDisperse.Location = new System.Drawing.Point(4, 24);
            this.tabDisperse.Name = "tabDisperse";
            this.tabDisperse.Size = new System.Drawing.Size(841, 233);
            this.tabDisperse.TabIndex = 4;
            this.tabDisperse.Text = "Dispersion";
            // 
            // tabDisperseModelControl
            // 
            this.tabDisperseModelControl.Controls.Add(this.tabjetd);
            this.tabDisperseModelControl.Controls.Add(this.tab2pjet);
            this.tabDisperseModelControl.Controls.Add(this.tabfdur);
            this.tabDisperseModelControl.Controls.Add(this.tabigp);
            this.tabDisperseModelControl.Controls.Add(this.tabihgas);
            this.tabDisperseModelControl.Controls.Add(this.tabchgas);
            this.tabDisperseModelControl.Controls.Add(this.tabwcurt);
            this.tabDisperseModelControl.Controls.Add(this.tabpb1);
            this.tabDisperseModelControl.Controls.Add(this.tabindoor);
            this.tabDisperseModelControl.Location = new System.Drawing.Point(0, 5);
            this.tabDisperseModelControl.Multiline = true;
            this.tabDisperseModelControl.Name = "tabDisperseModelControl";
            this.tabDisperseModelControl.SelectedIndex = 0;
            this.tabDisperseModelControl.Size = new System.Drawing.Size(842, 10);
            this.tabDisperseModelControl.TabIndex = 5;
            this.tabDisperseModelControl.Visible = false;
            this.tabDisperseModelControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabDisperseModelControl_Selected);
            // 
            // tabjetd
            // 
            this.tabjetd.Location = new System.Drawing.Point(4, 44);
            this.tabjetd.Name = "tabjetd";
            this.tabjetd.Padding = new System.Windows.Forms.Padding(3);
            this.tabjetd.Size = new System.Drawing.Size(834, 0);
            this.tabjetd.TabIndex = 0;
            this.tabjetd.Text = " Vapor Jet";
            this.tabjetd.UseVisualStyleBackColor = true;
            // 
            // tab2pjet
            // 
            this.tab2pjet.Location = new System.Drawing.Point(4, 44);
            this.tab2pjet.Name = "tab2pjet";
            this.tab2pjet.Padding = new System.Windows.Forms.Padding(3);
            this.tab2pjet.Size = new System.Drawing.Size(834, 0);
            this.tab2pjet.TabIndex = 1;
            this.tab2pjet.Text = "Vapor Two Phase Jet";
            this.tab2pjet.UseVisualStyleBackColor = true;
            // 
            // tabfdur
            // 
            this.tabfdur.Location = new System.Drawing.Point(4, 44);
            this.tabfdur.Name = "tabfdur";
            this.tabfdur.Size = new System.Drawing.Size(834, 0);
            this.tabfdur.TabIndex = 2;
            this.tabfdur.Text = "Gaussian Puff";
            this.tabfdur.UseVisualStyleBackColor = true;
            // 
            // tabigp
            // 
            this.tabigp.Location = new System.Drawing.Point(4, 44);
            this.tabigp.Name = "tabigp";
            this.tabigp.Size = new System.Drawing.Size(834, 0);
            this.tabigp.TabIndex = 3;
            this.tabigp.Text = "Gaussian Finite Duration";
            this.tabigp.UseVisualStyleBackColor = true;
            // 
            // tabihgas
            // 
            this.tabihgas.Location = new System.Drawing.Point(4, 44);
            this.tabihgas.Name = "tabihgas";
            this.tabihgas.Size = new System.Drawing.Size(834, 0);
            this.tabihgas.TabIndex = 4;
            this.tabihgas.Text = "Heavy Gas Instantanious";
            this.tabihgas.UseVisualStyleBackColor = true;
            // 
            // tabchgas
            // 
            this.tabchgas.Location = new System.Drawing.Point(4, 44);
            this.tabchgas.Name = "tabchgas";
            this.tabchgas.Size = new System.Drawing.Size(834, 0);
            this.tabchgas.TabIndex = 5;
            this.tabchgas.Text = "Heavy Gas Continious";
            this.tabchgas.UseVisualStyleBackColor = true;
            // 
            // tabwcurt
            // 
            this.tabwcurt.Location = new System.Drawing.Point(4, 44);
            this.tabwcurt.Name = "tabwcurt";
            this.tabwcurt.Size = new System.Drawing.Size(834, 0);
            this.tabwcurt.TabIndex = 6;
            this.tabwcurt.Text = "Water Sprays";
            this.tabwcurt.UseVisualStyleBackColor = true;
            // 
            // tabpb1
            // 
            this.tabpb1.Location = new System.Drawing.Point(4, 44);
            this.tabpb1.Name = "tabpb1";
            this.tabpb1.Size = new System.Drawing.Size(834, 0);
            this.tabpb1.TabIndex = 7;
            this.tabpb1.Text = "SLAB";
            this.tabpb1.UseVisualStyleBackColor = true;
            // 
            // tabindoor
            // 
            this.tabindoor.Location = new System.Drawing.Point(4, 44);
            this.tabindoor.Name = "tabindoor";
            this.tabindoor.Size = new System.Drawing.Size(834, 0);
            this.tabindoor.TabIndex = 8;
            this.tabindoor.Text = "Indoor";
            this.tabindoor.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox7.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox7.Controls.Add(this.rbtnIndoor);
            this.groupBox7.Controls.Add(this.label20);
            this.groupBox7.Controls.Add(this.groupBox16);
            this.groupBox7.Controls.Add(this.groupBox15);
            this.groupBox7.Controls.Add(this.rbtnSLAB);
            this.groupBox7.Controls.Add(this.label17);
            this.groupBox7.Controls.Add(this.rbtnJet2p);
            this.groupBox7.Controls.Add(this.rbtnHeavyGasCont);
            this.groupBox7.Controls.Add(this.rbtnHeavyGasInt);
            this.groupBox7.Controls.Add(this.label14);
            this.groupBox7.Controls.Add(this.rbtnWaterSp);
            this.groupBox7.Controls.Add(this.label13);
            this.groupBox7.Controls.Add(this.rbtnFdur);
            this.groupBox7.Controls.Add(this.rbtnIgpc);
            this.groupBox7.Controls.Add(this.label2);
            this.groupBox7.Controls.Add(this.label3);
            this.groupBox7.Controls.Add(this.rbtnJetd);
            this.groupBox7.Location = new System.Drawing.Point(13, 2);
            this.groupBox7.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox7.Size = new System.Drawing.Size(809, 181);
            this.groupBox7.TabIndex = 4;
            this.groupBox7.TabStop = false;
            // 
            // rbtnIndoor
            // 
            this.rbtnIndoor.AutoSize = true;
            this.rbtnIndoor.Location = new System.Drawing.Point(580, 123);
            this.rbtnIndoor.Name = "rbtnIndoor";
            this.rbtnIndoor.Size = new System.Drawing.Size(60, 19);
            this.rbtnIndoor.TabIndex = 14;
            this.rbtnIndoor.TabStop = true;
            this.rbtnIndoor.Text = "Indoor";
            this.rbtnIndoor.UseVisualStyleBackColor = true;
            this.rbtnIndoor.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(565, 100);
            this.label20.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(43, 15);
            this.label20.TabIndex = 13;
            this.label20.Text = "Indoor";
            // 
            // groupBox16
            // 
            this.groupBox16.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox16.Location = new System.Drawing.Point(240, 0);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(10, 174);
            this.groupBox16.TabIndex = 12;
            this.groupBox16.TabStop = false;
            // 
            // groupBox15
            // 
            this.groupBox15.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox15.Location = new System.Drawing.Point(542, 0);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(10, 174);
            this.groupBox15.TabIndex = 11;
            this.groupBox15.TabStop = false;
            // 
            // rbtnSLAB
            // 
            this.rbtnSLAB.AutoSize = true;
            this.rbtnSLAB.Location = new System.Drawing.Point(585, 38);
            this.rbtnSLAB.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnSLAB.Name = "rbtnSLAB";
            this.rbtnSLAB.Size = new System.Drawing.Size(55, 19);
            this.rbtnSLAB.TabIndex = 7;
            this.rbtnSLAB.Text = "SLAB";
            this.rbtnSLAB.UseVisualStyleBackColor = true;
            this.rbtnSLAB.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(565, 13);
            this.label17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(152, 15);
            this.label17.TabIndex = 10;
            this.label17.Text = "Public Domain Dispersion";
            // 
            // rbtnJet2p
            // 
            this.rbtnJet2p.AutoSize = true;
            this.rbtnJet2p.Location = new System.Drawing.Point(30, 65);
            this.rbtnJet2p.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnJet2p.Name = "rbtnJet2p";
            this.rbtnJet2p.Size = new System.Drawing.Size(139, 19);
            this.rbtnJet2p.TabIndex = 1;
            this.rbtnJet2p.Text = "Vapor Two Phase Jet";
            this.rbtnJet2p.UseVisualStyleBackColor = true;
            this.rbtnJet2p.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnHeavyGasCont
            // 
            this.rbtnHeavyGasCont.AutoSize = true;
            this.rbtnHeavyGasCont.Location = new System.Drawing.Point(280, 150);
            this.rbtnHeavyGasCont.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnHeavyGasCont.Name = "rbtnHeavyGasCont";
            this.rbtnHeavyGasCont.Size = new System.Drawing.Size(151, 19);
            this.rbtnHeavyGasCont.TabIndex = 6;
            this.rbtnHeavyGasCont.Text = "Heavy Gas Continuous";
            this.rbtnHeavyGasCont.UseVisualStyleBackColor = true;
            this.rbtnHeavyGasCont.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnHeavyGasInt
            // 
            this.rbtnHeavyGasInt.AutoSize = true;
            this.rbtnHeavyGasInt.Location = new System.Drawing.Point(280, 123);
            this.rbtnHeavyGasInt.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnHeavyGasInt.Name = "rbtnHeavyGasInt";
            this.rbtnHeavyGasInt.Size = new System.Drawing.Size(166, 19);
            this.rbtnHeavyGasInt.TabIndex = 5;
            this.rbtnHeavyGasInt.Text = "Heavy Gas Instantaneous";
            this.rbtnHeavyGasInt.UseVisualStyleBackColor = true;
            this.rbtnHeavyGasInt.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(260, 100);
            this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(66, 15);
            this.label14.TabIndex = 7;
            this.label14.Text = "Heavy Gas";
            // 
            // rbtnWaterSp
            // 
            this.rbtnWaterSp.AutoSize = true;
            this.rbtnWaterSp.Location = new System.Drawing.Point(30, 123);
            this.rbtnWaterSp.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnWaterSp.Name = "rbtnWaterSp";
            this.rbtnWaterSp.Size = new System.Drawing.Size(98, 19);
            this.rbtnWaterSp.TabIndex = 2;
            this.rbtnWaterSp.Text = "Water Sprays";
            this.rbtnWaterSp.UseVisualStyleBackColor = true;
            this.rbtnWaterSp.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(10, 100);
            this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(160, 15);
            this.label13.TabIndex = 5;
            this.label13.Text = "Water Sprays and Curtains";
            // 
            // rbtnFdur
            // 
            this.rbtnFdur.AutoSize = true;
            this.rbtnFdur.Location = new System.Drawing.Point(280, 65);
            this.rbtnFdur.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnFdur.Name = "rbtnFdur";
            this.rbtnFdur.Size = new System.Drawing.Size(162, 19);
            this.rbtnFdur.TabIndex = 4;
            this.rbtnFdur.Text = "Gaussian Finite Duration";
            this.rbtnFdur.UseVisualStyleBackColor = true;
            this.rbtnFdur.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnIgpc
            // 
            this.rbtnIgpc.AutoSize = true;
            this.rbtnIgpc.Location = new System.Drawing.Point(280, 38);
            this.rbtnIgpc.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnIgpc.Name = "rbtnIgpc";
            this.rbtnIgpc.Size = new System.Drawing.Size(103, 19);
            this.rbtnIgpc.TabIndex = 3;
            this.rbtnIgpc.Text = "Gaussian Puff";
            this.rbtnIgpc.UseVisualStyleBackColor = true;
            this.rbtnIgpc.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(260, 15);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 15);
            this.label2.TabIndex = 4;
            this.label2.Text = "Gaussian";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(10, 15);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(25, 15);
            this.label3.TabIndex = 0;
            this.label3.Text = "Jet";
            // 
            // rbtnJetd
            // 
            this.rbtnJetd.AutoSize = true;
            this.rbtnJetd.Checked = true;
            this.rbtnJetd.Location = new System.Drawing.Point(30, 38);
            this.rbtnJetd.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnJetd.Name = "rbtnJetd";
            this.rbtnJetd.Size = new System.Drawing.Size(75, 19);
            this.rbtnJetd.TabIndex = 0;
            this.rbtnJetd.TabStop = true;
            this.rbtnJetd.Text = "Vapor Jet";
            this.rbtnJetd.UseVisualStyleBackColor = true;
            this.rbtnJetd.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // tabBurn
            // 
            this.tabBurn.BackColor = System.Drawing.SystemColors.Control;
            this.tabBurn.Controls.Add(this.tabBurnModelControl);
            this.tabBurn.Controls.Add(this.groupBox10);
            this.tabBurn.Location = new System.Drawing.Point(4, 24);
            this.tabBurn.Name = "tabBurn";
            this.tabBurn.Padding = new System.Windows.Forms.Padding(3);
            this.tabBurn.Size = new System.Drawing.Size(841, 233);
            this.tabBurn.TabIndex = 3;
            this.tabBurn.Text = "Fire";
            // 
            // tabBurnModelControl
            // 
            this.tabBurnModelControl.Controls.Add(this.tabgfjet);
            this.tabBurnModelControl.Controls.Add(this.tab2pfjet);
            this.tabBurnModelControl.Controls.Add(this.tabhcfp);
            this.tabBurnModelControl.Controls.Add(this.tabvcfire);
            this.tabBurnModelControl.Controls.Add(this.tabfball);
            this.tabBurnModelControl.Location = new System.Drawing.Point(13, 7);
            this.tabBurnModelControl.Multiline = true;
            this.tabBurnModelControl.Name = "tabBurnModelControl";
            this.tabBurnModelControl.SelectedIndex = 0;
            this.tabBurnModelControl.Size = new System.Drawing.Size(826, 10);
            this.tabBurnModelControl.TabIndex = 6;
            this.tabBurnModelControl.Visible = false;
            this.tabBurnModelControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabBurnModelControl_Selected);
            // 
            // tabgfjet
            // 
            this.tabgfjet.Location = new System.Drawing.Point(4, 24);
            this.tabgfjet.Name = "tabgfjet";
            this.tabgfjet.Padding = new System.Windows.Forms.Padding(3);
            this.tabgfjet.Size = new System.Drawing.Size(818, 0);
            this.tabgfjet.TabIndex = 0;
            this.tabgfjet.Text = "Gas Flame Jet";
            this.tabgfjet.UseVisualStyleBackColor = true;
            // 
            // tab2pfjet
            // 
            this.tab2pfjet.Location = new System.Drawing.Point(4, 24);
            this.tab2pfjet.Name = "tab2pfjet";
            this.tab2pfjet.Padding = new System.Windows.Forms.Padding(3);
            this.tab2pfjet.Size = new System.Drawing.Size(818, 0);
            this.tab2pfjet.TabIndex = 1;
            this.tab2pfjet.Text = "Two Phase Gas Flame Jet";
            this.tab2pfjet.UseVisualStyleBackColor = true;
            // 
            // tabhcfp
            // 
            this.tabhcfp.Location = new System.Drawing.Point(4, 24);
            this.tabhcfp.Name = "tabhcfp";
            this.tabhcfp.Size = new System.Drawing.Size(818, 0);
            this.tabhcfp.TabIndex = 2;
            this.tabhcfp.Text = "Pool Fires";
            this.tabhcfp.UseVisualStyleBackColor = true;
            // 
            // tabvcfire
            // 
            this.tabvcfire.Location = new System.Drawing.Point(4, 24);
            this.tabvcfire.Name = "tabvcfire";
            this.tabvcfire.Size = new System.Drawing.Size(818, 0);
            this.tabvcfire.TabIndex = 3;
            this.tabvcfire.Text = "Vapor Cloud Fires";
            this.tabvcfire.UseVisualStyleBackColor = true;
            // 
            // tabfball
            // 
            this.tabfball.Location = new System.Drawing.Point(4, 24);
            this.tabfball.Name = "tabfball";
            this.tabfball.Size = new System.Drawing.Size(818, 0);
            this.tabfball.TabIndex = 4;
            this.tabfball.Text = "Fireball";
            this.tabfball.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox10.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox10.Controls.Add(this.groupBox18);
            this.groupBox10.Controls.Add(this.groupBox17);
            this.groupBox10.Controls.Add(this.rbtnFireball);
            this.groupBox10.Controls.Add(this.label12);
            this.groupBox10.Controls.Add(this.rbtnVCFire);
            this.groupBox10.Controls.Add(this.label11);
            this.groupBox10.Controls.Add(this.rbtnFjet2p);
            this.groupBox10.Controls.Add(this.label7);
            this.groupBox10.Controls.Add(this.rbtnGfjet);
            this.groupBox10.Controls.Add(this.label4);
            this.groupBox10.Controls.Add(this.rbtnHcfp);
            this.groupBox10.Location = new System.Drawing.Point(13, 2);
            this.groupBox10.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox10.Size = new System.Drawing.Size(809, 226);
            this.groupBox10.TabIndex = 5;
            this.groupBox10.TabStop = false;
            // 
            // groupBox18
            // 
            this.groupBox18.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox18.Location = new System.Drawing.Point(240, 0);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(10, 174);
            this.groupBox18.TabIndex = 9;
            this.groupBox18.TabStop = false;
            // 
            // groupBox17
            // 
            this.groupBox17.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox17.Location = new System.Drawing.Point(542, 0);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(10, 174);
            this.groupBox17.TabIndex = 8;
            this.groupBox17.TabStop = false;
            // 
            // rbtnFireball
            // 
            this.rbtnFireball.AutoSize = true;
            this.rbtnFireball.Location = new System.Drawing.Point(280, 123);
            this.rbtnFireball.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnFireball.Name = "rbtnFireball";
            this.rbtnFireball.Size = new System.Drawing.Size(66, 19);
            this.rbtnFireball.TabIndex = 4;
            this.rbtnFireball.Text = "Fireball";
            this.rbtnFireball.UseVisualStyleBackColor = true;
            this.rbtnFireball.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(260, 100);
            this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(48, 15);
            this.label12.TabIndex = 7;
            this.label12.Text = "Fireball";
            // 
            // rbtnVCFire
            // 
            this.rbtnVCFire.AutoSize = true;
            this.rbtnVCFire.Location = new System.Drawing.Point(30, 123);
            this.rbtnVCFire.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnVCFire.Name = "rbtnVCFire";
            this.rbtnVCFire.Size = new System.Drawing.Size(123, 19);
            this.rbtnVCFire.TabIndex = 1;
            this.rbtnVCFire.Text = "Vapor Cloud Fires";
            this.rbtnVCFire.UseVisualStyleBackColor = true;
            this.rbtnVCFire.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(10, 100);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(99, 15);
            this.label11.TabIndex = 6;
            this.label11.Text = "Vapor Cloud Fire";
            // 
            // rbtnFjet2p
            // 
            this.rbtnFjet2p.AutoSize = true;
            this.rbtnFjet2p.Location = new System.Drawing.Point(280, 65);
            this.rbtnFjet2p.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnFjet2p.Name = "rbtnFjet2p";
            this.rbtnFjet2p.Size = new System.Drawing.Size(169, 19);
            this.rbtnFjet2p.TabIndex = 3;
            this.rbtnFjet2p.Text = "Two Phase Gas Flame Jet";
            this.rbtnFjet2p.UseVisualStyleBackColor = true;
            this.rbtnFjet2p.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(260, 15);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(25, 15);
            this.label7.TabIndex = 4;
            this.label7.Text = "Jet";
            // 
            // rbtnGfjet
            // 
            this.rbtnGfjet.AutoSize = true;
            this.rbtnGfjet.Location = new System.Drawing.Point(280, 38);
            this.rbtnGfjet.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnGfjet.Name = "rbtnGfjet";
            this.rbtnGfjet.Size = new System.Drawing.Size(105, 19);
            this.rbtnGfjet.TabIndex = 2;
            this.rbtnGfjet.Text = "Gas Flame Jet";
            this.rbtnGfjet.UseVisualStyleBackColor = true;
            this.rbtnGfjet.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(10, 15);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 15);
            this.label4.TabIndex = 0;
            this.label4.Text = "Pool Fires";
            // 
            // rbtnHcfp
            // 
            this.rbtnHcfp.AutoSize = true;
            this.rbtnHcfp.Checked = true;
            this.rbtnHcfp.Location = new System.Drawing.Point(30, 38);
            this.rbtnHcfp.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnHcfp.Name = "rbtnHcfp";
            this.rbtnHcfp.Size = new System.Drawing.Size(81, 19);
            this.rbtnHcfp.TabIndex = 0;
            this.rbtnHcfp.TabStop = true;
            this.rbtnHcfp.Text = "Pool Fires";
            this.rbtnHcfp.UseVisualStyleBackColor = true;
            this.rbtnHcfp.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // tabExplode
            // 
            this.tabExplode.BackColor = System.Drawing.SystemColors.Control;
            this.tabExplode.Controls.Add(this.tabExplodeModelControl);
            this.tabExplode.Controls.Add(this.groupBox11);
            this.tabExplode.Location = new System.Drawing.Point(4, 24);
            this.tabExplode.Name = "tabExplode";
            this.tabExplode.Padding = new System.Windows.Forms.Padding(3);
            this.tabExplode.Size = new System.Drawing.Size(841, 233);
            this.tabExplode.TabIndex = 5;
            this.tabExplode.Text = "Explosions";
            // 
            // tabExplodeModelControl
            // 
            this.tabExplodeModelControl.Controls.Add(this.tabuvce);
            this.tabExplodeModelControl.Controls.Add(this.tabshock);
            this.tabExplodeModelControl.Controls.Add(this.tabmulti);
            this.tabExplodeModelControl.Controls.Add(this.tabstrehlow);
            this.tabExplodeModelControl.Controls.Add(this.tabtkop);
            this.tabExplodeModelControl.Controls.Add(this.tabtkop2p);
            this.tabExplodeModelControl.Controls.Add(this.tabmissile);
            this.tabExplodeModelControl.Controls.Add(this.tabconfined);
            this.tabExplodeModelControl.Location = new System.Drawing.Point(13, 6);
            this.tabExplodeModelControl.Multiline = true;
            this.tabExplodeModelControl.Name = "tabExplodeModelControl";
            this.tabExplodeModelControl.SelectedIndex = 0;
            this.tabExplodeModelControl.Size = new System.Drawing.Size(829, 10);
            this.tabExplodeModelControl.TabIndex = 1;
            this.tabExplodeModelControl.Visible = false;
            this.tabExplodeModelControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabExplodeModelControl_Selected);
            // 
            // tabuvce
            // 
            this.tabuvce.Location = new System.Drawing.Point(4, 44);
            this.tabuvce.Name = "tabuvce";
            this.tabuvce.Padding = new System.Windows.Forms.Padding(3);
            this.tabuvce.Size = new System.Drawing.Size(821, 0);
            this.tabuvce.TabIndex = 0;
            this.tabuvce.Text = "TNT Equivalence";
            this.tabuvce.UseVisualStyleBackColor = true;
            // 
            // tabshock
            // 
            this.tabshock.Location = new System.Drawing.Point(4, 44);
            this.tabshock.Name = "tabshock";
            this.tabshock.Padding = new System.Windows.Forms.Padding(3);
            this.tabshock.Size = new System.Drawing.Size(821, 0);
            this.tabshock.TabIndex = 1;
            this.tabshock.Text = "TNO Shock";
            this.tabshock.UseVisualStyleBackColor = true;
            // 
            // tabmulti
            // 
            this.tabmulti.Location = new System.Drawing.Point(4, 44);
            this.tabmulti.Name = "tabmulti";
            this.tabmulti.Size = new System.Drawing.Size(821, 0);
            this.tabmulti.TabIndex = 2;
            this.tabmulti.Text = "TNO Multienergy";
            this.tabmulti.UseVisualStyleBackColor = true;
            // 
            // tabstrehlow
            // 
            this.tabstrehlow.Location = new System.Drawing.Point(4, 44);
            this.tabstrehlow.Name = "tabstrehlow";
            this.tabstrehlow.Size = new System.Drawing.Size(821, 0);
            this.tabstrehlow.TabIndex = 3;
            this.tabstrehlow.Text = "Baker Strehlow";
            this.tabstrehlow.UseVisualStyleBackColor = true;
            // 
            // tabtkop
            // 
            this.tabtkop.Location = new System.Drawing.Point(4, 44);
            this.tabtkop.Name = "tabtkop";
            this.tabtkop.Size = new System.Drawing.Size(821, 0);
            this.tabtkop.TabIndex = 4;
            this.tabtkop.Text = "Vessel Burst Vapor";
            this.tabtkop.UseVisualStyleBackColor = true;
            // 
            // tabtkop2p
            // 
            this.tabtkop2p.Location = new System.Drawing.Point(4, 44);
            this.tabtkop2p.Name = "tabtkop2p";
            this.tabtkop2p.Size = new System.Drawing.Size(821, 0);
            this.tabtkop2p.TabIndex = 5;
            this.tabtkop2p.Text = "Vessel Burst Two Phase";
            this.tabtkop2p.UseVisualStyleBackColor = true;
            // 
            // tabmissile
            // 
            this.tabmissile.Location = new System.Drawing.Point(4, 44);
            this.tabmissile.Name = "tabmissile";
            this.tabmissile.Size = new System.Drawing.Size(821, 0);
            this.tabmissile.TabIndex = 6;
            this.tabmissile.Text = "Vessel Burst Fragment Trajectory";
            this.tabmissile.UseVisualStyleBackColor = true;
            // 
            // tabconfined
            // 
            this.tabconfined.Location = new System.Drawing.Point(4, 44);
            this.tabconfined.Name = "tabconfined";
            this.tabconfined.Size = new System.Drawing.Size(821, 0);
            this.tabconfined.TabIndex = 7;
            this.tabconfined.Text = "Vapor and Dust Deflagration";
            this.tabconfined.UseVisualStyleBackColor = true;
            // 
            // groupBox11
            // 
            this.groupBox11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox11.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox11.Controls.Add(this.rbtnVaporDustDeflag);
            this.groupBox11.Controls.Add(this.groupBox20);
            this.groupBox11.Controls.Add(this.groupBox19);
            this.groupBox11.Controls.Add(this.rbtnStrehlow);
            this.groupBox11.Controls.Add(this.rbtn2P);
            this.groupBox11.Controls.Add(this.rbtnFragTraj);
            this.groupBox11.Controls.Add(this.rbtnVapor);
            this.groupBox11.Controls.Add(this.label8);
            this.groupBox11.Controls.Add(this.label9);
            this.groupBox11.Controls.Add(this.rbtnTNOMulti);
            this.groupBox11.Controls.Add(this.rbtnTNOShock);
            this.groupBox11.Controls.Add(this.rbtnTNT);
            this.groupBox11.Location = new System.Drawing.Point(13, 0);
            this.groupBox11.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox11.Size = new System.Drawing.Size(809, 215);
            this.groupBox11.TabIndex = 0;
            this.groupBox11.TabStop = false;
            // 
            // rbtnVaporDustDeflag
            // 
            this.rbtnVaporDustDeflag.AutoSize = true;
            this.rbtnVaporDustDeflag.Location = new System.Drawing.Point(578, 29);
            this.rbtnVaporDustDeflag.Name = "rbtnVaporDustDeflag";
            this.rbtnVaporDustDeflag.Size = new System.Drawing.Size(179, 19);
            this.rbtnVaporDustDeflag.TabIndex = 8;
            this.rbtnVaporDustDeflag.TabStop = true;
            this.rbtnVaporDustDeflag.Text = "Vapor and Dust Deflagration";
            this.rbtnVaporDustDeflag.UseVisualStyleBackColor = true;
            this.rbtnVaporDustDeflag.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // groupBox20
            // 
            this.groupBox20.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox20.Location = new System.Drawing.Point(542, 0);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(10, 174);
            this.groupBox20.TabIndex = 7;
            this.groupBox20.TabStop = false;
            // 
            // groupBox19
            // 
            this.groupBox19.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox19.Location = new System.Drawing.Point(240, 0);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(10, 174);
            this.groupBox19.TabIndex = 6;
            this.groupBox19.TabStop = false;
            // 
            // rbtnStrehlow
            // 
            this.rbtnStrehlow.AutoSize = true;
            this.rbtnStrehlow.Location = new System.Drawing.Point(30, 119);
            this.rbtnStrehlow.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnStrehlow.Name = "rbtnStrehlow";
            this.rbtnStrehlow.Size = new System.Drawing.Size(109, 19);
            this.rbtnStrehlow.TabIndex = 3;
            this.rbtnStrehlow.Text = "Baker-Strehlow";
            this.rbtnStrehlow.UseVisualStyleBackColor = true;
            this.rbtnStrehlow.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtn2P
            // 
            this.rbtn2P.AutoSize = true;
            this.rbtn2P.Location = new System.Drawing.Point(280, 65);
            this.rbtn2P.Margin = new System.Windows.Forms.Padding(2);
            this.rbtn2P.Name = "rbtn2P";
            this.rbtn2P.Size = new System.Drawing.Size(87, 19);
            this.rbtn2P.TabIndex = 5;
            this.rbtn2P.TabStop = true;
            this.rbtn2P.Text = "Two-Phase";
            this.rbtn2P.UseVisualStyleBackColor = true;
            this.rbtn2P.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnFragTraj
            // 
            this.rbtnFragTraj.AutoSize = true;
            this.rbtnFragTraj.Location = new System.Drawing.Point(280, 92);
            this.rbtnFragTraj.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnFragTraj.Name = "rbtnFragTraj";
            this.rbtnFragTraj.Size = new System.Drawing.Size(134, 19);
            this.rbtnFragTraj.TabIndex = 5;
            this.rbtnFragTraj.TabStop = true;
            this.rbtnFragTraj.Text = "Fragment Trajectory";
            this.rbtnFragTraj.UseVisualStyleBackColor = true;
            this.rbtnFragTraj.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnVapor
            // 
            this.rbtnVapor.AutoSize = true;
            this.rbtnVapor.Location = new System.Drawing.Point(280, 38);
            this.rbtnVapor.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnVapor.Name = "rbtnVapor";
            this.rbtnVapor.Size = new System.Drawing.Size(56, 19);
            this.rbtnVapor.TabIndex = 4;
            this.rbtnVapor.TabStop = true;
            this.rbtnVapor.Text = "Vapor";
            this.rbtnVapor.UseVisualStyleBackColor = true;
            this.rbtnVapor.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(260, 15);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(79, 15);
            this.label8.TabIndex = 4;
            this.label8.Text = "Vessel Burst";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(10, 15);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(133, 15);
            this.label9.TabIndex = 0;
            this.label9.Text = "Vapor Cloud Explosion";
            this.label9.Visible = false;
            // 
            // rbtnTNOMulti
            // 
            this.rbtnTNOMulti.AutoSize = true;
            this.rbtnTNOMulti.Location = new System.Drawing.Point(30, 92);
            this.rbtnTNOMulti.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnTNOMulti.Name = "rbtnTNOMulti";
            this.rbtnTNOMulti.Size = new System.Drawing.Size(115, 19);
            this.rbtnTNOMulti.TabIndex = 2;
            this.rbtnTNOMulti.Text = "TNO Multienergy";
            this.rbtnTNOMulti.UseVisualStyleBackColor = true;
            this.rbtnTNOMulti.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnTNOShock
            // 
            this.rbtnTNOShock.AutoSize = true;
            this.rbtnTNOShock.Location = new System.Drawing.Point(30, 65);
            this.rbtnTNOShock.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnTNOShock.Name = "rbtnTNOShock";
            this.rbtnTNOShock.Size = new System.Drawing.Size(115, 19);
            this.rbtnTNOShock.TabIndex = 1;
            this.rbtnTNOShock.Text = "TNO Shockwave";
            this.rbtnTNOShock.UseVisualStyleBackColor = true;
            this.rbtnTNOShock.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnTNT
            // 
            this.rbtnTNT.AutoSize = true;
            this.rbtnTNT.Checked = true;
            this.rbtnTNT.Location = new System.Drawing.Point(30, 38);
            this.rbtnTNT.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnTNT.Name = "rbtnTNT";
            this.rbtnTNT.Size = new System.Drawing.Size(118, 19);
            this.rbtnTNT.TabIndex = 0;
            this.rbtnTNT.TabStop = true;
            this.rbtnTNT.Text = "TNT Equivalence";
            this.rbtnTNT.UseVisualStyleBackColor = true;
            this.rbtnTNT.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // btnClearAllModels
            // 
            this.btnClearAllModels.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClearAllModels.Image = global::WinFormReport.Properties.Resources.Remove_Icon;
            this.btnClearAllModels.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClearAllModels.Location = new System.Drawing.Point(164, 5);
            this.btnClearAllModels.Name = "btnClearAllModels";
            this.btnClearAllModels.Size = new System.Drawing.Size(146, 30);
            this.btnClearAllModels.TabIndex = 7;
            this.btnClearAllModels.Text = "Clear All Models";
            this.btnClearAllModels.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnClearAllModels.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnClearAllModels.UseVisualStyleBackColor = true;
            this.btnClearAllModels.Click += new System.EventHandler(this.btnClearAllModels_Click);
            // 
            // btnSelectAllModels
            // 
            this.btnSelectAllModels.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSelectAllModels.Image = global::WinFormReport.Properties.Resources.SelectAll_Icon;
            this.btnSelectAllModels.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectAllModels.Location = new System.Drawing.Point(10, 5);
            this.btnSelectAllModels.Name = "btnSelectAllModels";
            this.btnSelectAllModels.Size = new System.Drawing.Size(146, 30);
            this.btnSelectAllModels.TabIndex = 6;
            this.btnSelectAllModels.Text = "Select All Models";
            this.btnSelectAllModels.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectAllModels.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSelectAllModels.UseVisualStyleBackColor = true;
            this.btnSelectAllModels.Click += new System.EventHandler(this.btnSelectAllModels_Click);
            // 
            // graphSettingControl
            // 
            this.graphSettingControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.graphSettingControl.Location = new System.Drawing.Point(14, 305);
            this.graphSettingControl.Margin = new System.Windows.Forms.Padding(2);
            this.graphSettingControl.MinimumSize = new System.Drawing.Size(300, 200);
            this.graphSettingControl.Name = "graphSettingControl";
            this.graphSettingControl.Size = new System.Drawing.Size(853, 200);
            this.graphSettingControl.TabIndex = 9;
            this.graphSettingControl.Load += new System.EventHandler(this.graphSettingControl_Load);
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.panelMain);
            this.tabSettings.Controls.Add(this.cmbRepMethod);
            this.tabSettings.Location = new System.Drawing.Point(4, 24);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabSettings.Size = new System.Drawing.Size(874, 510);
            this.tabSettings.TabIndex = 1;
            this.tabSettings.Text = "Settings";
            this.tabSettings.UseVisualStyleBackColor = true;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.grpDropTolerance);
            this.panelMain.Controls.Add(this.groupBoxPRV);
            this.panelMain.Controls.Add(this.chkSaveSettings);
            this.panelMain.Controls.Add(this.btnDefaultSettings);
            this.panelMain.Controls.Add(this.chkGenerateWordReports);
            this.panelMain.Controls.Add(this.grpCoverFont);
            this.panelMain.Controls.Add(this.groupBoxMethods);
            this.panelMain.Controls.Add(this.groupBox3);
            this.panelMain.Controls.Add(this.grpOutputFormat);
            this.panelMain.Controls.Add(this.groupBoxLogo);
            this.panelMain.Controls.Add(this.grpUnits);
            this.panelMain.Controls.Add(this.grpReportType);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(3, 3);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(868, 504);
            this.panelMain.TabIndex = 0;
            // 
            // grpDropTolerance
            // 
            this.grpDropTolerance.Controls.Add(this.grpFormat);
            this.grpDropTolerance.Location = new System.Drawing.Point(545, 106);
            this.grpDropTolerance.Name = "grpDropTolerance";
            this.grpDropTolerance.Size = new System.Drawing.Size(318, 91);
            this.grpDropTolerance.TabIndex = 14;
            this.grpDropTolerance.TabStop = false;
            this.grpDropTolerance.Text = "Tolerance";
            // 
            // grpFormat
            // 
            this.grpFormat.Controls.Add(this.cmbSigDigits);
            this.grpFormat.Enabled = false;
            this.grpFormat.Location = new System.Drawing.Point(98, 18);
            this.grpFormat.Name = "grpFormat";
            this.grpFormat.Size = new System.Drawing.Size(123, 54);
            this.grpFormat.TabIndex = 14;
            this.grpFormat.TabStop = false;
            this.grpFormat.Text = "Print Format";
            // 
            // cmbSigDigits
            // 
            this.cmbSigDigits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSigDigits.DropDownWidth = this.cmbSigDigits.Width;
            this.cmbSigDigits.Items.AddRange(new object[] {
            "0",
            "0.0",
            "0.00"});
            this.cmbSigDigits.Location = new System.Drawing.Point(24, 21);
            this.cmbSigDigits.Name = "cmbSigDigits";
            this.cmbSigDigits.Size = new System.Drawing.Size(75, 23);
            this.cmbSigDigits.TabIndex = 0;
            // 
            // groupBoxPRV
            // 
            this.groupBoxPRV.Controls.Add(this.chkLiftVsBackp);
            this.groupBoxPRV.Controls.Add(this.chkLiftVsOverp);
            this.groupBoxPRV.Location = new System.Drawing.Point(543, 419);
            this.groupBoxPRV.Name = "groupBoxPRV";
            this.groupBoxPRV.Size = new System.Drawing.Size(318, 79);
            this.groupBoxPRV.TabIndex = 12;
            this.groupBoxPRV.TabStop = false;
            this.groupBoxPRV.Text = "PRV Graphs";
            // 
            // chkLiftVsBackp
            // 
            this.chkLiftVsBackp.AutoSize = true;
            this.chkLiftVsBackp.Location = new System.Drawing.Point(20, 47);
            this.chkLiftVsBackp.Name = "chkLiftVsBackp";
            this.chkLiftVsBackp.Size = new System.Drawing.Size(137, 19);
            this.chkLiftVsBackp.TabIndex = 1;
            this.chkLiftVsBackp.Text = "Lift vs. Backpressure";
            this.chkLiftVsBackp.UseVisualStyleBackColor = true;
            this.chkLiftVsBackp.CheckedChanged += new System.EventHandler(this.BackP_CheckChanged);
            // 
            // chkLiftVsOverp
            // 
            this.chkLiftVsOverp.AutoSize = true;
            this.chkLiftVsOverp.Location = new System.Drawing.Point(20, 21);
            this.chkLiftVsOverp.Name = "chkLiftVsOverp";
            this.chkLiftVsOverp.Size = new System.Drawing.Size(135, 19);
            this.chkLiftVsOverp.TabIndex = 0;
            this.chkLiftVsOverp.Text = "Lift vs. Overpressure";
            this.chkLiftVsOverp.UseVisualStyleBackColor = true;
            this.chkLiftVsOverp.CheckedChanged += new System.EventHandler(this.OverP_CheckedChanged);
            // 
            // chkSaveSettings
            // 
            this.chkSaveSettings.AutoSize = true;
            this.chkSaveSettings.Location = new System.Drawing.Point(267, 374);
            this.chkSaveSettings.Name = "chkSaveSettings";
            this.chkSaveSettings.Size = new System.Drawing.Size(100, 19);
            this.chkSaveSettings.TabIndex = 11;
            this.chkSaveSettings.Text = "Save Settings";
            this.chkSaveSettings.UseVisualStyleBackColor = true;
            this.chkSaveSettings.CheckedChanged += new System.EventHandler(this.chkSaveSettings_CheckedChanged);
            // 
            // btnDefaultSettings
            // 
            this.btnDefaultSettings.Image = global::WinFormReport.Properties.Resources.Units_Icon;
            this.btnDefaultSettings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDefaultSettings.Location = new System.Drawing.Point(267, 400);
            this.btnDefaultSettings.Name = "btnDefaultSettings";
            this.btnDefaultSettings.Size = new System.Drawing.Size(200, 32);
            this.btnDefaultSettings.TabIndex = 10;
            this.btnDefaultSettings.Text = "Restore Default Settings";
            this.btnDefaultSettings.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDefaultSettings.UseVisualStyleBackColor = true;
            this.btnDefaultSettings.Click += new System.EventHandler(this.DefaultSettings_Click);
            // 
            // grpCoverFont
            // 
            this.grpCoverFont.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpCoverFont.Controls.Add(this.label16);
            this.grpCoverFont.Controls.Add(this.cmbCoverFontSize);
            this.grpCoverFont.Location = new System.Drawing.Point(267, 255);
            this.grpCoverFont.Name = "grpCoverFont";
            this.grpCoverFont.Size = new System.Drawing.Size(267, 65);
            this.grpCoverFont.TabIndex = 7;
            this.grpCoverFont.TabStop = false;
            this.grpCoverFont.Text = "Cover Font Size";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(39, 160);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(77, 15);
            this.label16.TabIndex = 5;
            this.label16.Text = "<NO NAME>";
            // 
            // cmbCoverFontSize
            // 
            this.cmbCoverFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCoverFontSize.DropDownWidth = this.cmbCoverFontSize.Width;
            this.cmbCoverFontSize.Items.AddRange(new object[] {
            "Small",
            "Medium",
            "Large",
            "Extra Large"});
            this.cmbCoverFontSize.Location = new System.Drawing.Point(19, 24);
            this.cmbCoverFontSize.Name = "cmbCoverFontSize";
            this.cmbCoverFontSize.Size = new System.Drawing.Size(200, 23);
            this.cmbCoverFontSize.TabIndex = 6;
            this.cmbCoverFontSize.SelectedIndexChanged += new System.EventHandler(this.coverFontChanged_Click);
            // 
            // groupBoxMethods
            // 
            this.groupBoxMethods.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBoxMethods.Controls.Add(this.cmbReportMethod);
            this.groupBoxMethods.Controls.Add(this.btnContentOps);
            this.groupBoxMethods.Location = new System.Drawing.Point(6, 3);
            this.groupBoxMethods.Name = "groupBoxMethods";
            this.groupBoxMethods.Size = new System.Drawing.Size(252, 110);
            this.groupBoxMethods.TabIndex = 4;
            this.groupBoxMethods.TabStop = false;
            this.groupBoxMethods.Text = "Report Method";
            // 
            // cmbReportMethod
            // 
            this.cmbReportMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbReportMethod.FormattingEnabled = true;
            this.cmbReportMethod.Items.AddRange(new object[] {
            "Scenario Key",
            "Scenario",
            "Model",
            "Equipment"});
            this.cmbReportMethod.Location = new System.Drawing.Point(20, 34);
            this.cmbReportMethod.Name = "cmbReportMethod";
            this.cmbReportMethod.Size = new System.Drawing.Size(190, 23);
            this.cmbReportMethod.TabIndex = 15;
            this.cmbReportMethod.SelectedIndexChanged += new System.EventHandler(this.repMethodChanged_Click);
            // 
            // btnContentOps
            // 
            this.btnContentOps.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnContentOps.Image = global::WinFormReport.Properties.Resources.ReportOptions_Icon;
            this.btnContentOps.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnContentOps.Location = new System.Drawing.Point(37, 65);
            this.btnContentOps.Name = "btnContentOps";
            this.btnContentOps.Size = new System.Drawing.Size(146, 30);
            this.btnContentOps.TabIndex = 14;
            this.btnContentOps.Text = "Report Options";
            this.btnContentOps.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnContentOps.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnContentOps.UseVisualStyleBackColor = true;
            this.btnContentOps.Click += new System.EventHandler(this.btnContentOps_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox3.Controls.Add(this.chkTolerance);
            this.groupBox3.Controls.Add(this.chkIncludeDerateCapacity);
            this.groupBox3.Controls.Add(this.chkNoSysAdeq);
            this.groupBox3.Location = new System.Drawing.Point(543, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(318, 104);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Report Adjustments";
            // 
            // chkTolerance
            // 
            this.chkTolerance.AutoSize = true;
            this.chkTolerance.Location = new System.Drawing.Point(7, 68);
            this.chkTolerance.Name = "chkTolerance";
            this.chkTolerance.Size = new System.Drawing.Size(224, 19);
            this.chkTolerance.TabIndex = 16;
            this.chkTolerance.Text = "Exclude pressure drop 5% tolerance";
            this.chkTolerance.UseVisualStyleBackColor = true;
            this.chkTolerance.CheckedChanged += new System.EventHandler(this.chkTolerance_CheckedChanged);
            // 
            // chkIncludeDerateCapacity
            // 
            this.chkIncludeDerateCapacity.AutoSize = true;
            this.chkIncludeDerateCapacity.Location = new System.Drawing.Point(7, 20);
            this.chkIncludeDerateCapacity.Name = "chkIncludeDerateCapacity";
            this.chkIncludeDerateCapacity.Size = new System.Drawing.Size(263, 19);
            this.chkIncludeDerateCapacity.TabIndex = 9;
            this.chkIncludeDerateCapacity.Text = "Include 0.9 factor (RD and Open Vents only)";
            this.chkIncludeDerateCapacity.UseVisualStyleBackColor = true;
            // 
            // chkNoSysAdeq
            // 
            this.chkNoSysAdeq.AutoSize = true;
            this.chkNoSysAdeq.Location = new System.Drawing.Point(7, 43);
            this.chkNoSysAdeq.Name = "chkNoSysAdeq";
            this.chkNoSysAdeq.Size = new System.Drawing.Size(247, 19);
            this.chkNoSysAdeq.TabIndex = 1;
            this.chkNoSysAdeq.Text = "Don\'t Show System Adequacy Statement";
            this.chkNoSysAdeq.UseVisualStyleBackColor = true;
            this.chkNoSysAdeq.CheckedChanged += new System.EventHandler(this.chkNoSysAdeq_CheckedChanged);
            // 
            // grpOutputFormat
            // 
            this.grpOutputFormat.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpOutputFormat.Controls.Add(this.chkPdf);
            this.grpOutputFormat.Controls.Add(this.chkXps);
            this.grpOutputFormat.Location = new System.Drawing.Point(267, 159);
            this.grpOutputFormat.Name = "grpOutputFormat";
            this.grpOutputFormat.Size = new System.Drawing.Size(267, 76);
            this.grpOutputFormat.TabIndex = 0;
            this.grpOutputFormat.TabStop = false;
            this.grpOutputFormat.Text = "Output Format";
            // 
            // chkPdf
            // 
            this.chkPdf.AutoSize = true;
            this.chkPdf.Checked = true;
            this.chkPdf.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPdf.Location = new System.Drawing.Point(133, 33);
            this.chkPdf.Name = "chkPdf";
            this.chkPdf.Size = new System.Drawing.Size(50, 19);
            this.chkPdf.TabIndex = 1;
            this.chkPdf.Text = "PDF";
            this.chkPdf.UseVisualStyleBackColor = true;
            // 
            // chkXps
            // 
            this.chkXps.AutoSize = true;
            this.chkXps.Location = new System.Drawing.Point(19, 33);
            this.chkXps.Name = "chkXps";
            this.chkXps.Size = new System.Drawing.Size(50, 19);
            this.chkXps.TabIndex = 0;
            this.chkXps.Text = "XPS";
            this.chkXps.UseVisualStyleBackColor = true;
            // 
            // groupBoxLogo
            // 
            this.groupBoxLogo.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBoxLogo.Controls.Add(this.btnBrowseLogo);
            this.groupBoxLogo.Controls.Add(this.pictureBox1);
            this.groupBoxLogo.Controls.Add(this.rbtnUserLogo);
            this.groupBoxLogo.Controls.Add(this.rbtnScLogo);
            this.groupBoxLogo.Location = new System.Drawing.Point(543, 205);
            this.groupBoxLogo.Name = "groupBoxLogo";
            this.groupBoxLogo.Size = new System.Drawing.Size(318, 207);
            this.groupBoxLogo.TabIndex = 1;
            this.groupBoxLogo.TabStop = false;
            this.groupBoxLogo.Text = "Report Logo";
            // 
            // btnBrowseLogo
            // 
            this.btnBrowseLogo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnBrowseLogo.Image = global::WinFormReport.Properties.Resources.Browse_Icon;
            this.btnBrowseLogo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBrowseLogo.Location = new System.Drawing.Point(137, 50);
            this.btnBrowseLogo.Name = "btnBrowseLogo";
            this.btnBrowseLogo.Size = new System.Drawing.Size(129, 27);
            this.btnBrowseLogo.TabIndex = 5;
            this.btnBrowseLogo.Text = "Browse";
            this.btnBrowseLogo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnBrowseLogo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnBrowseLogo.UseVisualStyleBackColor = true;
            this.btnBrowseLogo.Click += new System.EventHandler(this.btnBrowseLogo_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(46, 103);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(161, 76);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // rbtnUserLogo
            // 
            this.rbtnUserLogo.AutoSize = true;
            this.rbtnUserLogo.Location = new System.Drawing.Point(11, 54);
            this.rbtnUserLogo.Name = "rbtnUserLogo";
            this.rbtnUserLogo.Size = new System.Drawing.Size(102, 19);
            this.rbtnUserLogo.TabIndex = 1;
            this.rbtnUserLogo.Text = "User Selected";
            this.rbtnUserLogo.UseVisualStyleBackColor = true;
            this.rbtnUserLogo.CheckedChanged += new System.EventHandler(this.rbtnUserLogo_CheckedChanged);
            // 
            // rbtnScLogo
            // 
            this.rbtnScLogo.AutoSize = true;
            this.rbtnScLogo.Checked = true;
            this.rbtnScLogo.Location = new System.Drawing.Point(11, 24);
            this.rbtnScLogo.Name = "rbtnScLogo";
            this.rbtnScLogo.Size = new System.Drawing.Size(196, 19);
            this.rbtnScLogo.TabIndex = 0;
            this.rbtnScLogo.TabStop = true;
            this.rbtnScLogo.Text = "Logo in Selected File or Default";
            this.rbtnScLogo.UseVisualStyleBackColor = true;
            // 
            // grpUnits
            // 
            this.grpUnits.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpUnits.Controls.Add(this.btnViewChangeUnit);
            this.grpUnits.Controls.Add(this.lblUserUnits);
            this.grpUnits.Controls.Add(this.cmbUnits);
            this.grpUnits.Location = new System.Drawing.Point(267, 3);
            this.grpUnits.Name = "grpUnits";
            this.grpUnits.Size = new System.Drawing.Size(267, 156);
            this.grpUnits.TabIndex = 3;
            this.grpUnits.TabStop = false;
            this.grpUnits.Text = "Units Used by Report";
            // 
            // btnViewChangeUnit
            // 
            this.btnViewChangeUnit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnViewChangeUnit.Image = global::WinFormReport.Properties.Resources.Units_Icon;
            this.btnViewChangeUnit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnViewChangeUnit.Location = new System.Drawing.Point(19, 74);
            this.btnViewChangeUnit.Name = "btnViewChangeUnit";
            this.btnViewChangeUnit.Size = new System.Drawing.Size(220, 30);
            this.btnViewChangeUnit.TabIndex = 15;
            this.btnViewChangeUnit.Text = "View / Change Unit Details";
            this.btnViewChangeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnViewChangeUnit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnViewChangeUnit.UseVisualStyleBackColor = true;
            this.btnViewChangeUnit.Click += new System.EventHandler(this.btnViewChangeUnit_Click);
            // 
            // lblUserUnits
            // 
            this.lblUserUnits.AutoSize = true;
            this.lblUserUnits.Location = new System.Drawing.Point(39, 113);
            this.lblUserUnits.Name = "lblUserUnits";
            this.lblUserUnits.Size = new System.Drawing.Size(77, 15);
            this.lblUserUnits.TabIndex = 5;
            this.lblUserUnits.Text = "<NO NAME>";
            // 
            // cmbUnits
            // 
            this.cmbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUnits.DropDownWidth = this.cmbUnits.Width;
            this.cmbUnits.Items.AddRange(new object[] {
            "Units Defined in Selected Files",
            "Si",
            "English",
            "Metric",
            "User Defined"});
            this.cmbUnits.Location = new System.Drawing.Point(19, 34);
            this.cmbUnits.Name = "cmbUnits";
            this.cmbUnits.Size = new System.Drawing.Size(200, 23);
            this.cmbUnits.TabIndex = 16;
            this.cmbUnits.SelectedIndexChanged += new System.EventHandler(this.unitsChanged_Click);
            // 
            // grpReportType
            // 
            this.grpReportType.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpReportType.Controls.Add(this.chkFull);
            this.grpReportType.Controls.Add(this.chkPID);
            this.grpReportType.Controls.Add(this.chkFullwithSpecSheet);
            this.grpReportType.Controls.Add(this.chkPSFlowDiag);
            this.grpReportType.Controls.Add(this.chkPFDFlowDiag);
            this.grpReportType.Controls.Add(this.chkIncludeFaultTree);
            this.grpReportType.Controls.Add(this.chkOverpressure);
            this.grpReportType.Controls.Add(this.chkSpecSheetExcel);
            this.grpReportType.Controls.Add(this.chkSpecSheet);
            this.grpReportType.Controls.Add(this.chkVisioPageOnly);
            this.grpReportType.Controls.Add(this.chkPSFlowDiagPageOnly);
            this.grpReportType.Controls.Add(this.chkPFDFlowDiagPageOnly);
            this.grpReportType.Location = new System.Drawing.Point(8, 143);
            this.grpReportType.Name = "grpReportType";
            this.grpReportType.Size = new System.Drawing.Size(252, 355);
            this.grpReportType.TabIndex = 0;
            this.grpReportType.TabStop = false;
            this.grpReportType.Text = "Scenario Key Based Options";
            // 
            // chkFull
            // 
            this.chkFull.AutoSize = true;
            this.chkFull.Checked = true;
            this.chkFull.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFull.Location = new System.Drawing.Point(17, 25);
            this.chkFull.Name = "chkFull";
            this.chkFull.Size = new System.Drawing.Size(86, 19);
            this.chkFull.TabIndex = 0;
            this.chkFull.Text = "Full Report";
            this.chkFull.UseVisualStyleBackColor = true;
            this.chkFull.CheckedChanged += new System.EventHandler(this.chkFull_CheckedChanged);
            // 
            // chkPID
            // 
            this.chkPID.AutoSize = true;
            this.chkPID.Location = new System.Drawing.Point(34, 50);
            this.chkPID.Name = "chkPID";
            this.chkPID.Size = new System.Drawing.Size(153, 19);
            this.chkPID.TabIndex = 1;
            this.chkPID.Text = "Add Visio Piping Layout";
            this.chkPID.UseVisualStyleBackColor = true;
            // 
            // chkFullwithSpecSheet
            // 
            this.chkFullwithSpecSheet.AutoSize = true;
            this.chkFullwithSpecSheet.Location = new System.Drawing.Point(34, 75);
            this.chkFullwithSpecSheet.Name = "chkFullwithSpecSheet";
            this.chkFullwithSpecSheet.Size = new System.Drawing.Size(113, 19);
            this.chkFullwithSpecSheet.TabIndex = 2;
            this.chkFullwithSpecSheet.Text = "Add Spec Sheet";
            this.chkFullwithSpecSheet.UseVisualStyleBackColor = true;
            // 
            // chkPSFlowDiag
            // 
            this.chkPSFlowDiag.AutoSize = true;
            this.chkPSFlowDiag.Location = new System.Drawing.Point(34, 100);
            this.chkPSFlowDiag.Name = "chkPSFlowDiag";
            this.chkPSFlowDiag.Size = new System.Drawing.Size(146, 19);
            this.chkPSFlowDiag.TabIndex = 3;
            this.chkPSFlowDiag.Text = "Add PS Flow Diagram";
            this.chkPSFlowDiag.UseVisualStyleBackColor = true;
            this.chkPSFlowDiag.CheckedChanged += new System.EventHandler(this.chkPSFlowDiag_CheckedChanged);
            // 
            // chkPFDFlowDiag
            // 
            this.chkPFDFlowDiag.AutoSize = true;
            this.chkPFDFlowDiag.Location = new System.Drawing.Point(34, 125);
            this.chkPFDFlowDiag.Name = "chkPFDFlowDiag";
            this.chkPFDFlowDiag.Size = new System.Drawing.Size(154, 19);
            this.chkPFDFlowDiag.TabIndex = 4;
            this.chkPFDFlowDiag.Text = "Add PFD Flow Diagram";
            this.chkPFDFlowDiag.UseVisualStyleBackColor = true;
            this.chkPFDFlowDiag.CheckedChanged += new System.EventHandler(this.chkPFDFlowDiag_CheckedChanged);
            // 
            // chkIncludeFaultTree
            // 
            this.chkIncludeFaultTree.AutoSize = true;
            this.chkIncludeFaultTree.Location = new System.Drawing.Point(34, 150);
            this.chkIncludeFaultTree.Name = "chkIncludeFaultTree";
            this.chkIncludeFaultTree.Size = new System.Drawing.Size(105, 19);
            this.chkIncludeFaultTree.TabIndex = 8;
            this.chkIncludeFaultTree.Text = "Add Fault Tree";
            this.chkIncludeFaultTree.UseVisualStyleBackColor = true;
            // 
            // chkOverpressure
            // 
            this.chkOverpressure.AutoSize = true;
            this.chkOverpressure.Location = new System.Drawing.Point(17, 175);
            this.chkOverpressure.Name = "chkOverpressure";
            this.chkOverpressure.Size = new System.Drawing.Size(191, 19);
            this.chkOverpressure.TabIndex = 5;
            this.chkOverpressure.Text = "Overpressure Scenario Report";
            this.chkOverpressure.UseVisualStyleBackColor = true;
            this.chkOverpressure.CheckedChanged += new System.EventHandler(this.chkOverpressure_CheckedChanged);
            // 
            // chkSpecSheetExcel
            // 
            this.chkSpecSheetExcel.AutoSize = true;
            this.chkSpecSheetExcel.Enabled = false;
            this.chkSpecSheetExcel.Location = new System.Drawing.Point(34, 225);
            this.chkSpecSheetExcel.Name = "chkSpecSheetExcel";
            this.chkSpecSheetExcel.Size = new System.Drawing.Size(122, 19);
            this.chkSpecSheetExcel.TabIndex = 7;
            this.chkSpecSheetExcel.Text = "Spec Sheet Excel";
            this.chkSpecSheetExcel.UseVisualStyleBackColor = true;
            // 
            // chkSpecSheet
            // 
            this.chkSpecSheet.AutoSize = true;
            this.chkSpecSheet.Location = new System.Drawing.Point(17, 200);
            this.chkSpecSheet.Name = "chkSpecSheet";
            this.chkSpecSheet.Size = new System.Drawing.Size(164, 19);
            this.chkSpecSheet.TabIndex = 6;
            this.chkSpecSheet.Text = "Relief Device Spec Sheet";
            this.chkSpecSheet.UseVisualStyleBackColor = true;
            this.chkSpecSheet.CheckedChanged += new System.EventHandler(this.chkSpecSheet_CheckedChanged);
            // 
            // chkVisioPageOnly
            // 
            this.chkVisioPageOnly.AutoSize = true;
            this.chkVisioPageOnly.Location = new System.Drawing.Point(17, 250);
            this.chkVisioPageOnly.Name = "chkVisioPageOnly";
            this.chkVisioPageOnly.Size = new System.Drawing.Size(156, 19);
            this.chkVisioPageOnly.TabIndex = 8;
            this.chkVisioPageOnly.Text = "Visio Piping Layout Only";
            this.chkVisioPageOnly.UseVisualStyleBackColor = true;
            // 
            // chkPSFlowDiagPageOnly
            // 
            this.chkPSFlowDiagPageOnly.AutoSize = true;
            this.chkPSFlowDiagPageOnly.Location = new System.Drawing.Point(17, 275);
            this.chkPSFlowDiagPageOnly.Name = "chkPSFlowDiagPageOnly";
            this.chkPSFlowDiagPageOnly.Size = new System.Drawing.Size(149, 19);
            this.chkPSFlowDiagPageOnly.TabIndex = 9;
            this.chkPSFlowDiagPageOnly.Text = "PS Flow Diagram Only";
            this.chkPSFlowDiagPageOnly.UseVisualStyleBackColor = true;
            this.chkPSFlowDiagPageOnly.CheckedChanged += new System.EventHandler(this.chkPSFlowDiagPageOnly_CheckedChanged);
            // 
            // chkPFDFlowDiagPageOnly
            // 
            this.chkPFDFlowDiagPageOnly.AutoSize = true;
            this.chkPFDFlowDiagPageOnly.Location = new System.Drawing.Point(17, 300);
            this.chkPFDFlowDiagPageOnly.Name = "chkPFDFlowDiagPageOnly";
            this.chkPFDFlowDiagPageOnly.Size = new System.Drawing.Size(157, 19);
            this.chkPFDFlowDiagPageOnly.TabIndex = 10;
            this.chkPFDFlowDiagPageOnly.Text = "PFD Flow Diagram Only";
            this.chkPFDFlowDiagPageOnly.UseVisualStyleBackColor = true;
            this.chkPFDFlowDiagPageOnly.CheckedChanged += new System.EventHandler(this.chkPFDFlowDiagPageOnly_CheckedChanged);
            // 
            // cmbRepMethod
            // 
            this.cmbRepMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRepMethod.DropDownWidth = this.cmbRepMethod.Width;
            this.cmbRepMethod.Items.AddRange(new object[] {
            "Scenario Key",
            "Scenario",
            "Equipment",
            "Model"});
            this.cmbRepMethod.Location = new System.Drawing.Point(17, 26);
            this.cmbRepMethod.Name = "cmbRepMethod";
            this.cmbRepMethod.Size = new System.Drawing.Size(200, 23);
            this.cmbRepMethod.TabIndex = 15;
            this.cmbRepMethod.SelectedIndexChanged += new System.EventHandler(this.repMethodChanged_Click);
            // 
            // btnUserDefined
            // 
            this.btnUserDefined.AutoSize = true;
            this.btnUserDefined.Location = new System.Drawing.Point(19, 134);
            this.btnUserDefined.Name = "btnUserDefined";
            this.btnUserDefined.Size = new System.Drawing.Size(97, 19);
            this.btnUserDefined.TabIndex = 4;
            this.btnUserDefined.Text = "User Defined";
            this.btnUserDefined.UseVisualStyleBackColor = true;
            // 
            // rbtnExtra
            // 
            this.rbtnExtra.AutoSize = true;
            this.rbtnExtra.Location = new System.Drawing.Point(151, 44);
            this.rbtnExtra.Name = "rbtnExtra";
            this.rbtnExtra.Size = new System.Drawing.Size(88, 19);
            this.rbtnExtra.TabIndex = 3;
            this.rbtnExtra.Text = "Extra Large";
            this.rbtnExtra.UseVisualStyleBackColor = true;
            // 
            // rbtnMedium
            // 
            this.rbtnMedium.AutoSize = true;
            this.rbtnMedium.Checked = true;
            this.rbtnMedium.Location = new System.Drawing.Point(19, 48);
            this.rbtnMedium.Name = "rbtnMedium";
            this.rbtnMedium.Size = new System.Drawing.Size(71, 19);
            this.rbtnMedium.TabIndex = 2;
            this.rbtnMedium.TabStop = true;
            this.rbtnMedium.Text = "Medium";
            this.rbtnMedium.UseVisualStyleBackColor = true;
            // 
            // rbtnLarge
            // 
            this.rbtnLarge.AutoSize = true;
            this.rbtnLarge.Location = new System.Drawing.Point(151, 20);
            this.rbtnLarge.Name = "rbtnLarge";
            this.rbtnLarge.Size = new System.Drawing.Size(57, 19);
            this.rbtnLarge.TabIndex = 1;
            this.rbtnLarge.Text = "Large";
            this.rbtnLarge.UseVisualStyleBackColor = true;
            // 
            // rbtnSmall
            // 
            this.rbtnSmall.AutoSize = true;
            this.rbtnSmall.Location = new System.Drawing.Point(19, 24);
            this.rbtnSmall.Name = "rbtnSmall";
            this.rbtnSmall.Size = new System.Drawing.Size(57, 19);
            this.rbtnSmall.TabIndex = 0;
            this.rbtnSmall.Text = "Small";
            this.rbtnSmall.UseVisualStyleBackColor = true;
            // 
            // rbtnModelBased
            // 
            this.rbtnModelBased.AutoSize = true;
            this.rbtnModelBased.Location = new System.Drawing.Point(17, 72);
            this.rbtnModelBased.Name = "rbtnModelBased";
            this.rbtnModelBased.Size = new System.Drawing.Size(98, 19);
            this.rbtnModelBased.TabIndex = 9;
            this.rbtnModelBased.Text = "Model Based";
            this.rbtnModelBased.UseVisualStyleBackColor = true;
            this.rbtnModelBased.CheckedChanged += new System.EventHandler(this.rbtnReportMethod_CheckedChanged);
            this.rbtnModelBased.Click += new System.EventHandler(this.rbtnReportMethod_ShowSelection);
            // 
            // rbtnScKeyBased
            // 
            this.rbtnScKeyBased.AutoSize = true;
            this.rbtnScKeyBased.Checked = true;
            this.rbtnScKeyBased.Location = new System.Drawing.Point(17, 24);
            this.rbtnScKeyBased.Name = "rbtnScKeyBased";
            this.rbtnScKeyBased.Size = new System.Drawing.Size(135, 19);
            this.rbtnScKeyBased.TabIndex = 7;
            this.rbtnScKeyBased.TabStop = true;
            this.rbtnScKeyBased.Text = "Scenario Key Based";
            this.rbtnScKeyBased.UseVisualStyleBackColor = true;
            this.rbtnScKeyBased.CheckedChanged += new System.EventHandler(this.rbtnReportMethod_CheckedChanged);
            this.rbtnScKeyBased.Click += new System.EventHandler(this.rbtnReportMethod_ShowSelection);
            // 
            // rbtnScBased
            // 
            this.rbtnScBased.AutoSize = true;
            this.rbtnScBased.Location = new System.Drawing.Point(17, 40);
            this.rbtnScBased.Name = "rbtnScBased";
            this.rbtnScBased.Size = new System.Drawing.Size(112, 19);
            this.rbtnScBased.TabIndex = 6;
            this.rbtnScBased.Text = "Scenario Based";
            this.rbtnScBased.UseVisualStyleBackColor = true;
            this.rbtnScBased.CheckedChanged += new System.EventHandler(this.rbtnReportMethod_CheckedChanged);
            this.rbtnScBased.Click += new System.EventHandler(this.rbtnReportMethod_ShowSelection);
            // 
            // rbtnEquipBased
            // 
            this.rbtnEquipBased.AutoSize = true;
            this.rbtnEquipBased.Location = new System.Drawing.Point(17, 56);
            this.rbtnEquipBased.Name = "rbtnEquipBased";
            this.rbtnEquipBased.Size = new System.Drawing.Size(123, 19);
            this.rbtnEquipBased.TabIndex = 5;
            this.rbtnEquipBased.Text = "Equipment Based";
            this.rbtnEquipBased.UseVisualStyleBackColor = true;
            this.rbtnEquipBased.CheckedChanged += new System.EventHandler(this.rbtnReportMethod_CheckedChanged);
            this.rbtnEquipBased.Click += new System.EventHandler(this.rbtnReportMethod_ShowSelection);
            // 
            // rbtnFormat000
            // 
            this.rbtnFormat000.AutoSize = true;
            this.rbtnFormat000.Location = new System.Drawing.Point(16, 77);
            this.rbtnFormat000.Name = "rbtnFormat000";
            this.rbtnFormat000.Size = new System.Drawing.Size(49, 19);
            this.rbtnFormat000.TabIndex = 2;
            this.rbtnFormat000.Text = "0.00";
            this.rbtnFormat000.UseVisualStyleBackColor = true;
            // 
            // rbtnFormat00
            // 
            this.rbtnFormat00.AutoSize = true;
            this.rbtnFormat00.Checked = true;
            this.rbtnFormat00.Location = new System.Drawing.Point(16, 50);
            this.rbtnFormat00.Name = "rbtnFormat00";
            this.rbtnFormat00.Size = new System.Drawing.Size(42, 19);
            this.rbtnFormat00.TabIndex = 1;
            this.rbtnFormat00.TabStop = true;
            this.rbtnFormat00.Text = "0.0";
            this.rbtnFormat00.UseVisualStyleBackColor = true;
            // 
            // rbtnFormat0
            // 
            this.rbtnFormat0.AutoSize = true;
            this.rbtnFormat0.Location = new System.Drawing.Point(16, 23);
            this.rbtnFormat0.Name = "rbtnFormat0";
            this.rbtnFormat0.Size = new System.Drawing.Size(35, 19);
            this.rbtnFormat0.TabIndex = 0;
            this.rbtnFormat0.Text = "0.";
            this.rbtnFormat0.UseVisualStyleBackColor = true;
            // 
            // rbtnUserUnits
            // 
            this.rbtnUserUnits.AutoSize = true;
            this.rbtnUserUnits.Location = new System.Drawing.Point(19, 156);
            this.rbtnUserUnits.Name = "rbtnUserUnits";
            this.rbtnUserUnits.Size = new System.Drawing.Size(97, 19);
            this.rbtnUserUnits.TabIndex = 4;
            this.rbtnUserUnits.Text = "User Defined";
            this.rbtnUserUnits.UseVisualStyleBackColor = true;
            // 
            // rbtnMetricUnit
            // 
            this.rbtnMetricUnit.AutoSize = true;
            this.rbtnMetricUnit.Location = new System.Drawing.Point(19, 123);
            this.rbtnMetricUnit.Name = "rbtnMetricUnit";
            this.rbtnMetricUnit.Size = new System.Drawing.Size(90, 19);
            this.rbtnMetricUnit.TabIndex = 3;
            this.rbtnMetricUnit.Text = "Metric Units";
            this.rbtnMetricUnit.UseVisualStyleBackColor = true;
            // 
            // rbtnEnglishUnit
            // 
            this.rbtnEnglishUnit.AutoSize = true;
            this.rbtnEnglishUnit.Location = new System.Drawing.Point(19, 90);
            this.rbtnEnglishUnit.Name = "rbtnEnglishUnit";
            this.rbtnEnglishUnit.Size = new System.Drawing.Size(97, 19);
            this.rbtnEnglishUnit.TabIndex = 2;
            this.rbtnEnglishUnit.Text = "English Units";
            this.rbtnEnglishUnit.UseVisualStyleBackColor = true;
            // 
            // rbtnSiUnit
            // 
            this.rbtnSiUnit.AutoSize = true;
            this.rbtnSiUnit.Location = new System.Drawing.Point(19, 57);
            this.rbtnSiUnit.Name = "rbtnSiUnit";
            this.rbtnSiUnit.Size = new System.Drawing.Size(67, 19);
            this.rbtnSiUnit.TabIndex = 1;
            this.rbtnSiUnit.Text = "SI Units";
            this.rbtnSiUnit.UseVisualStyleBackColor = true;
            // 
            // rbtnScUnit
            // 
            this.rbtnScUnit.AutoSize = true;
            this.rbtnScUnit.Checked = true;
            this.rbtnScUnit.Location = new System.Drawing.Point(19, 24);
            this.rbtnScUnit.Name = "rbtnScUnit";
            this.rbtnScUnit.Size = new System.Drawing.Size(192, 19);
            this.rbtnScUnit.TabIndex = 0;
            this.rbtnScUnit.TabStop = true;
            this.rbtnScUnit.Text = "Units Defined in Selected Files";
            this.rbtnScUnit.UseVisualStyleBackColor = true;
            this.rbtnScUnit.CheckedChanged += new System.EventHandler(this.rbtnScUnit_CheckedChanged);
            // 
            // chkNoShowRelief
            // 
            this.chkNoShowRelief.AutoSize = true;
            this.chkNoShowRelief.Location = new System.Drawing.Point(7, 101);
            this.chkNoShowRelief.Name = "chkNoShowRelief";
            this.chkNoShowRelief.Size = new System.Drawing.Size(173, 19);
            this.chkNoShowRelief.TabIndex = 1;
            this.chkNoShowRelief.Text = "Don\'t Show Relief Systems";
            this.chkNoShowRelief.UseVisualStyleBackColor = true;
            this.chkNoShowRelief.CheckedChanged += new System.EventHandler(this.chkNoShowRelief_CheckedChanged);
            // 
            // tabReport
            // 
            this.tabReport.Controls.Add(this.panelFiles);
            this.tabReport.Location = new System.Drawing.Point(4, 24);
            this.tabReport.Name = "tabReport";
            this.tabReport.Padding = new System.Windows.Forms.Padding(3);
            this.tabReport.Size = new System.Drawing.Size(874, 510);
            this.tabReport.TabIndex = 0;
            this.tabReport.Text = "Report Generation";
            this.tabReport.UseVisualStyleBackColor = true;
            // 
            // panelFiles
            // 
            this.panelFiles.Controls.Add(this.grpOutputDirectory);
            this.panelFiles.Controls.Add(this.groupBox5);
            this.panelFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFiles.Location = new System.Drawing.Point(3, 3);
            this.panelFiles.Name = "panelFiles";
            this.panelFiles.Size = new System.Drawing.Size(868, 504);
            this.panelFiles.TabIndex = 1;
            // 
            // grpOutputDirectory
            // 
            this.grpOutputDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpOutputDirectory.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpOutputDirectory.Controls.Add(this.btnDir);
            this.grpOutputDirectory.Controls.Add(this.cmbDir);
            this.grpOutputDirectory.Location = new System.Drawing.Point(6, 404);
            this.grpOutputDirectory.Name = "grpOutputDirectory";
            this.grpOutputDirectory.Size = new System.Drawing.Size(860, 66);
            this.grpOutputDirectory.TabIndex = 1;
            this.grpOutputDirectory.TabStop = false;
            this.grpOutputDirectory.Text = "Output Directory";
            // 
            // btnDir
            // 
            this.btnDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDir.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDir.Image = global::WinFormReport.Properties.Resources.Browse_Icon;
            this.btnDir.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDir.Location = new System.Drawing.Point(714, 19);
            this.btnDir.Name = "btnDir";
            this.btnDir.Size = new System.Drawing.Size(129, 34);
            this.btnDir.TabIndex = 4;
            this.btnDir.Text = "Browse";
            this.btnDir.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDir.UseVisualStyleBackColor = true;
            this.btnDir.Click += new System.EventHandler(this.btnDir_Click);
            // 
            // cmbDir
            // 
            this.cmbDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbDir.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbDir.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.cmbDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbDir.FormattingEnabled = true;
            this.cmbDir.Location = new System.Drawing.Point(7, 24);
            this.cmbDir.Name = "cmbDir";
            this.cmbDir.Size = new System.Drawing.Size(701, 24);
            this.cmbDir.TabIndex = 0;
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox5.Controls.Add(this.panel2);
            this.groupBox5.Controls.Add(this.linkLabel1);
            this.groupBox5.Controls.Add(this.btnRemoveAll);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.btnSelectAll);
            this.groupBox5.Controls.Add(this.listFiles);
            this.groupBox5.Controls.Add(this.btnAdd);
            this.groupBox5.Controls.Add(this.btnRemove);
            this.groupBox5.Location = new System.Drawing.Point(6, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(856, 395);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Project Files";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnSDOF);
            this.panel2.Controls.Add(this.picAbout);
            this.panel2.Controls.Add(this.btnAnalytics);
            this.panel2.Controls.Add(this.btnCreateReports);
            this.panel2.Controls.Add(this.groupBox12);
            this.panel2.Controls.Add(this.btnPSE);
            this.panel2.Controls.Add(this.btnDiscussionList);
            this.panel2.Controls.Add(this.btnPrepare);
            this.panel2.Controls.Add(this.btnShell);
            this.panel2.Controls.Add(this.btnViewFileInfo);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(648, 17);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(205, 375);
            this.panel2.TabIndex = 12;
            // 
            // btnSDOF
            // 
            this.btnSDOF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSDOF.Image = global::WinFormReport.Properties.Resources.ViewScenario_Icon;
            this.btnSDOF.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSDOF.Location = new System.Drawing.Point(18, 307);
            this.btnSDOF.Name = "btnSDOF";
            this.btnSDOF.Size = new System.Drawing.Size(177, 38);
            this.btnSDOF.TabIndex = 43;
            this.btnSDOF.Text = "SDOF";
            this.btnSDOF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSDOF.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSDOF.UseVisualStyleBackColor = true;
            this.btnSDOF.Click += new System.EventHandler(this.btnSDOF_Click);
            // 
            // btnAnalytics
            // 
            this.btnAnalytics.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnalytics.Image = global::WinFormReport.Properties.Resources.Analytics;
            this.btnAnalytics.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAnalytics.Location = new System.Drawing.Point(18, 187);
            this.btnAnalytics.Name = "btnAnalytics";
            this.btnAnalytics.Size = new System.Drawing.Size(177, 38);
            this.btnAnalytics.TabIndex = 11;
            this.btnAnalytics.Text = "Analytics";
            this.btnAnalytics.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAnalytics.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAnalytics.UseVisualStyleBackColor = true;
            this.btnAnalytics.Visible = false;
            this.btnAnalytics.Click += new System.EventHandler(this.btnAnalytics_Click);
            // 
            // btnCreateReports
            // 
            this.btnCreateReports.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateReports.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCreateReports.Image = global::WinFormReport.Properties.Resources.GenerateReports_Icon;
            this.btnCreateReports.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCreateReports.Location = new System.Drawing.Point(18, 3);
            this.btnCreateReports.Name = "btnCreateReports";
            this.btnCreateReports.Size = new System.Drawing.Size(177, 38);
            this.btnCreateReports.TabIndex = 9;
            this.btnCreateReports.Text = "Generate Report";
            this.btnCreateReports.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCreateReports.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCreateReports.UseVisualStyleBackColor = true;
            this.btnCreateReports.Click += new System.EventHandler(this.btnCreateReports_Click);
            // 
            // groupBox12
            // 
            this.groupBox12.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox12.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox12.Location = new System.Drawing.Point(0, 0);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(10, 375);
            this.groupBox12.TabIndex = 10;
            this.groupBox12.TabStop = false;
            // 
            // btnPSE
            // 
            this.btnPSE.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPSE.Image = global::WinFormReport.Properties.Resources.PSE_Icon;
            this.btnPSE.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPSE.Location = new System.Drawing.Point(18, 141);
            this.btnPSE.Name = "btnPSE";
            this.btnPSE.Size = new System.Drawing.Size(177, 38);
            this.btnPSE.TabIndex = 8;
            this.btnPSE.Text = "ioXpress Ready";
            this.btnPSE.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPSE.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPSE.UseVisualStyleBackColor = true;
            this.btnPSE.Click += new System.EventHandler(this.btnPSE_Click);
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(7, 372);
            this.linkLabel1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(289, 15);
            this.linkLabel1.TabIndex = 5;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Change Output Directory Based on the Selected File";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkChangeDir_LinkClicked);
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.Image = global::WinFormReport.Properties.Resources.Remove_Icon;
            this.btnRemoveAll.Location = new System.Drawing.Point(382, 21);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(117, 35);
            this.btnRemoveAll.TabIndex = 2;
            this.btnRemoveAll.Text = "Remove All";
            this.btnRemoveAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRemoveAll.UseVisualStyleBackColor = true;
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(492, 24);
            this.label1.TabIndex = 7;
            this.label1.Text = "(Press \"Ctrl + click\" or \"Shift + click\" to select multiple files)";
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Image = global::WinFormReport.Properties.Resources.SelectAll_Icon;
            this.btnSelectAll.Location = new System.Drawing.Point(257, 21);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(117, 35);
            this.btnSelectAll.TabIndex = 1;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // listFiles
            // 
            this.listFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listFiles.FormattingEnabled = true;
            this.listFiles.ItemHeight = 16;
            this.listFiles.Location = new System.Drawing.Point(7, 88);
            this.listFiles.Name = "listFiles";
            this.listFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listFiles.Size = new System.Drawing.Size(635, 228);
            this.listFiles.TabIndex = 4;
            this.listFiles.SelectedIndexChanged += new System.EventHandler(this.listFiles_SelectedIndexChanged);
            this.listFiles.SelectedValueChanged += new System.EventHandler(this.listFiles_SelectedValueChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = global::WinFormReport.Properties.Resources.Add_Icon;
            this.btnAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAdd.Location = new System.Drawing.Point(7, 21);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(117, 35);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "Add";
            this.btnAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Image = global::WinFormReport.Properties.Resources.Remove_Icon;
            this.btnRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRemove.Location = new System.Drawing.Point(132, 21);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(117, 35);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "Remove";
            this.btnRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // tabAll
            // 
            this.tabAll.Controls.Add(this.tabReport);
            this.tabAll.Controls.Add(this.tabSettings);
            this.tabAll.Controls.Add(this.tabGraphic);
            this.tabAll.Controls.Add(this.tabUserSections);
            this.tabAll.Controls.Add(this.tabOutput);
            this.tabAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabAll.Location = new System.Drawing.Point(0, 0);
            this.tabAll.Name = "tabAll";
            this.tabAll.SelectedIndex = 0;
            this.tabAll.Size = new System.Drawing.Size(882, 538);
            this.tabAll.TabIndex = 0;
            this.tabAll.SelectedIndexChanged += new System.EventHandler(this.tabAll_SelectedIndexChanged);
            // 
            // tabUserSections
            // 
            this.tabUserSections.Controls.Add(this.userSectionsControl1);
            this.tabUserSections.Location = new System.Drawing.Point(4, 24);
            this.tabUserSections.Name = "tabUserSections";
            this.tabUserSections.Size = new System.Drawing.Size(874, 510);
            this.tabUserSections.TabIndex = 4;
            this.tabUserSections.Text = "User-Defined Sections";
            this.tabUserSections.UseVisualStyleBackColor = true;
            // 
            // userSectionsControl1
            // 
            this.userSectionsControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userSectionsControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userSectionsControl1.HasUserSections = false;
            this.userSectionsControl1.Location = new System.Drawing.Point(0, 0);
            this.userSectionsControl1.Name = "userSectionsControl1";
            this.userSectionsControl1.Size = new System.Drawing.Size(874, 510);
            this.userSectionsControl1.TabIndex = 0;
            // 
            // tmrBlink
            // 
            this.tmrBlink.Tick += new System.EventHandler(this.tmrBlink_Tick);
            // 
            // bwDiscussionList
            // 
            this.bwDiscussionList.WorkerReportsProgress = true;
            this.bwDiscussionList.WorkerSupportsCancellation = true;
            this.bwDiscussionList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwDiscussionList_DoWork);
            this.bwDiscussionList.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwDiscussionList_ProgressChanged);
            this.bwDiscussionList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwDiscussionList_RunWorkerCompleted);
            // 
            // tmrCancelListener
            // 
            this.tmrCancelListener.Interval = 1000;
            this.tmrCancelListener.Tick += new System.EventHandler(this.tmrCancelListener_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(882, 538);
            this.Controls.Add(this.tabAll);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(898, 576);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Report Writer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picAbout)).EndInit();
            this.tabOutput.ResumeLayout(false);
            this.tabOutput.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabGraphic.ResumeLayout(false);
            this.tabModels.ResumeLayout(false);
            this.tabFlow.ResumeLayout(false);
            this.tabFlowModelControl.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.gbCompoundM2p.ResumeLayout(false);
            this.gbCompoundM2p.PerformLayout();
            this.gbCompoundMugf.ResumeLayout(false);
            this.gbCompoundMugf.PerformLayout();
            this.gbCompound.ResumeLayout(false);
            this.gbCompound.PerformLayout();
            this.tabNetflow.ResumeLayout(false);
            this.tabNetFlowControl.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.tabDisperse.ResumeLayout(false);
            this.tabDisperseModelControl.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.tabBurn.ResumeLayout(false);
            this.tabBurnModelControl.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.tabExplode.ResumeLayout(false);
            this.tabExplodeModelControl.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.tabSettings.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.grpDropTolerance.ResumeLayout(false);
            this.grpFormat.ResumeLayout(false);
            this.groupBoxPRV.ResumeLayout(false);
            this.groupBoxPRV.PerformLayout();
            this.grpCoverFont.ResumeLayout(false);
            this.grpCoverFont.PerformLayout();
            this.groupBoxMethods.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.grpOutputFormat.ResumeLayout(false);
            this.grpOutputFormat.PerformLayout();
            this.groupBoxLogo.ResumeLayout(false);
            this.groupBoxLogo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.grpUnits.ResumeLayout(false);
            this.grpUnits.PerformLayout();
            this.grpReportType.ResumeLayout(false);
            this.grpReportType.PerformLayout();
            this.tabReport.ResumeLayout(false);
            this.panelFiles.ResumeLayout(false);
            this.grpOutputDirectory.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabAll.ResumeLayout(false);
            this.tabUserSections.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * Declares the fields of the lanneTecMainForm DevExpress form. These cover the cover-page strings,
 * static PDF path and page-count pairs, temp and config file locations, iTextSharp shading
 * objects, report tree nodes, background workers, and the WinForms and DevExpress controls. Static
 * members are shared by every instance of the form and outlive any one window, so a value written
 * during one report stays visible until something overwrites it. Static initializers run in
 * textual order, which is why TempDir comes before ConfigFileFull, whose path is built from it.
 * Instance fields hold their type defaults unless an initializer is written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using calnoVio.ioAdvertise;

using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Label = System.Windows.Forms.Label;
using Point = System.Drawing.Point;
using Unit = calnoVio.ioUnit.Unit;
using iTextSharp.text.pdf;
using ioAuditorReportGenerator;
using System.Windows.Forms;

// ReSharper disable RedundantBoolCompare
// ReSharper disable RedundantCheckBoxCompare
// ReSharper disable RedundantTernaryExpression

namespace WinFormReport.lanneTec
{
    public partial class lanneTecMainForm : XtraForm
    {

        #region Public Members

        /// <summary>
        /// These three public strings have no initializer, so they are null until assigned, and
        /// other classes can read or set them directly.
        /// </summary>
        public string customAuthorString;
        public string customClientString;
        public string customSupervisorString;
        /// <summary>
        /// This dictionary is static and has no initializer, so it is null until assigned. Every
        /// instance of the form shares it, so a second form instance reads and replaces the same
        /// map of string keys to radio buttons.
        /// </summary>
        public static Dictionary<string, RadioButton> modelNameSelection;

        /// <summary>
        /// No initializer, so this path and _outDir are null on a new form; anything reading them
        /// must expect null until they are set.
        /// </summary>
        private string _corFile;
        private string _outDir;
        /// <summary>
        /// Starts at PSODiagramName.none, so a new form reports that no diagram is chosen until
        /// another member is assigned; strDiagFileName below starts null.
        /// </summary>
        public PSODiagramName psoDiag = PSODiagramName.none;
        public string strDiagFileName;

        /// <summary>
        /// Inside a static field initializer, GetCurrentMethod returns the type initializer, so
        /// DeclaringType is lanneTecMainForm and the log4net logger is named after this class. All
        /// instances share this one logger.
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Private Members
        /// <summary>
        /// Holds calnoVio.ioUnit.Unit values through the alias above; the list is null until
        /// assigned.
        /// </summary>
        private List<Unit> _userDefinedUnits;
        private string _currentLogoPath;
        /// <summary>
        /// Bitmap wraps a GDI+ image and implements IDisposable, so whatever replaces this field's
        /// value owns disposing the previous image.
        /// </summary>
        private Bitmap _logoBmp;
        private RadioButton _currentRadioButton;
        /// <summary>
        /// Defaults to false until assigned.
        /// </summary>
        private bool _isFromSuperChems;
        // ReSharper disable once InconsistentNaming
        private TabPage _selectedTabModelPage;
        /// <summary>
        /// Pairs with _selectedTabModelPage above. That field is a WinForms TabPage and this one is
        /// a DevExpress XtraTabPage, so each can only track a page in the matching kind of tab
        /// control; the two are not interchangeable.
        /// </summary>
        private XtraTabPage _selectedTabModelPage1;
        // ReSharper disable once InconsistentNaming
        private TabPage _prevTabPage;
        /// <summary>
        /// Same split as the selected-page pair: _prevTabPage holds a WinForms page, this field a
        /// DevExpress page.
        /// </summary>
        private XtraTabPage _prevTabPage1;
        /// <summary>
        /// A folder under the user's temp path, named by Constants.AUDIT_DATA_FOLDER.
        /// Path.GetTempPath runs once, when the type is first initialised, so a later change to the
        /// temp environment variables is not picked up. Path.Combine only joins strings and does
        /// not create the folder.
        /// </summary>
        public static readonly string TempDir = Path.Combine(Path.GetTempPath(), Constants.AUDIT_DATA_FOLDER);
        /// <summary>
        /// Must stay below TempDir. Static initializers run top to bottom, so if this line came
        /// first TempDir would still be null, Path.Combine would throw ArgumentNullException, and
        /// the type initializer would fail. The result is TempDir, then a directory separator, then
        /// Constants.CONFIG_FILE_NAME.
        /// </summary>
        private static readonly string ConfigFileFull = Path.Combine(TempDir, Constants.CONFIG_FILE_NAME);
        /// <summary>
        /// The public static fields from here on pair a PDF path with a page count, one pair per
        /// report section. Being static, they are shared across form instances and keep the last
        /// assigned values, so a later report that does not assign a section still sees that
        /// section's previous path and count.
        /// </summary>
        public static string projectScopePdf;
        public static int projectScopePages;
        public static string psiCheckListPdf;
        public static int psiCheckListPages;
        public static int executiveSummaryPages;
        public static string phaQAQCPdf;
        public static int phaQAQCPages;
        public static string pastIncidentPdf;
        public static int pastIncidentPages;
        public static string mocReviewPdf;
        public static int mocReviewPages;
        public static string riskMatrixPdf;
        public static int riskMatrixPages;
        public static string dustCalculatorPdf;
        public static int dustCalculatorPages;
        public static string attendanceExperiencePdf;
        public static int attendanceExperiencePages;
        public static string overallAttendancePdf;
        public static int overallAttendancePages;
        public static string nodeSummaryPdf;
        public static int nodeSummaryPages;
        /// <summary>
        /// Two separate path fields are kept for the table of contents, one named as temporary;
        /// neither has a page-count partner in this list.
        /// </summary>
        public static string tableOfContentsPdfTemp;
        public static string tableOfContentsPdf;
        /// <summary>
        /// A path field with no matching page-count field, unlike its neighbours.
        /// </summary>
        public static string nodesPdf;
        public static string recommendationSummaryPdf;
        public static int recommendationSummaryPages;
        public static string userFilesPdf;
        public static int userFilesPages;

        /// <summary>
        /// Being const and private, this value is fixed at compile time and readable only inside
        /// this class.
        /// </summary>
        private const int Version = 12;

        /// <summary>
        /// Without an access modifier this field is private; it is typed as a plain Form and starts
        /// null.
        /// </summary>
        Form wait = null;
        /// <summary>
        /// In iTextSharp, a PdfShading is created against a PdfWriter, a PdfShadingPattern wraps a
        /// PdfShading, and a ShadingColor wraps a pattern. These four fields therefore belong
        /// together, and a shading stays tied to the writer it was made with.
        /// </summary>
        private PdfWriter _writer;
        private PdfShading _shading;
        private PdfShadingPattern _pattern;
        private ShadingColor _color;
        /// <summary>
        /// Public and explicitly null, so other classes can read or replace this user-files table
        /// directly.
        /// </summary>
        public DataTable dtUserFiles = null;
        private bool _ignoreChange;
        private bool _hasTeamExperience;
        private string _discussionListFile;

        /// <summary>
        /// None of these TreeNode roots, nor ReportRoot and ReportNodesRoot below, is initialised
        /// here, so each is null until assigned. A WinForms TreeNode can belong to only one tree at
        /// a time, and adding one that is already in another tree throws ArgumentException.
        /// </summary>
        private TreeNode _rptRoot;
        private TreeNode _rptProjectInfoRoot;
        private TreeNode _rptNodeRoot;
        /// <summary>
        /// Being readonly, this field can be assigned only in its declaration or a constructor. The
        /// reference is then fixed, though the settings object it points to can still change.
        /// </summary>
        private readonly UISettings _uiSettings;
        private TreeNode ReportRoot;
        private TreeNode ReportNodesRoot;
        /// <summary>
        /// Static, so one value is shared by every instance of the form; it is null until assigned.
        /// </summary>
        private static string _pdfPassword;
        #endregion

        #region Controls
        private IContainer components;
        /// <summary>
        /// The Advertise control type comes from the imported calnoVio.ioAdvertise namespace;
        /// adRight, adBottomPHAGlobal, adBottomioAuditor, adBottomioLogic and adbottomPSMPro use
        /// the same type.
        /// </summary>
        private Advertise adBottom;
        private ComboBox cmbDir;
        private Advertise adRight;
        private GroupBox grpHidden;
        private GroupBox groupBoxLogo;
        private Button btnBrowseLogo;
        private PictureBox pictureBox1;
        private RadioButton rbtnUserLogo;
        private RadioButton rbtnScLogo;
        private GroupBox groupBox3;
        private GroupBox grpFormat;
        /// <summary>
        /// WinForms radio buttons are exclusive only among siblings in one parent container. Which
        /// of these format, font and unit options can be checked together therefore depends on the
        /// group box that holds each, not on these field declarations.
        /// </summary>
        private RadioButton rbtnFormat000;
        private RadioButton rbtnFormat00;
        private RadioButton rbtnFormat0;
        private CheckBox chkTolerance;
        private GroupBox grpCoverFont;
        private Label label16;
        private RadioButton radioButton1;
        private RadioButton rbtnExtra;
        private RadioButton rbtnMedium;
        private RadioButton rbtnLarge;
        private RadioButton rbtnSmall;
        private GroupBox groupBox4;
        private CheckBox chkPdf;
        private CheckBox chkXps;
        private GroupBox groupBox2;
        private Label lblUserUnits;
        private RadioButton rbtnUserUnits;
        private RadioButton rbtnMetricUnit;
        private RadioButton rbtnEnglishUnit;
        private RadioButton rbtnSiUnit;
        private RadioButton rbtnScUnit;
        private LinkLabel linkViewChangeUnit;
        private ListBox listFiles;
        private RadioButton rbtnHeader2p;
        private RadioButton rbtnHeaderV;
        private RadioButton rbtnHeaderL;
        private RadioButton rbtnPipel;
        private RadioButton rbtnPipe2p;
        private RadioButton rbtnPipeV;
        private RadioButton rbtnSLAB;
        private RadioButton rbtnJet2p;
        private RadioButton rbtnHeavyGasCont;
        private RadioButton rbtnHeavyGasInt;
        private RadioButton rbtnWaterSp;
        private RadioButton rbtnFdur;
        private RadioButton rbtnIgpc;
        private RadioButton rbtnJetd;
        private RadioButton rbtnFireball;
        private RadioButton rbtnVCFire;
        private RadioButton rbtnFjet2p;
        private RadioButton rbtnGfjet;
        private RadioButton rbtnHcfp;
        private TextBox txtOutput;
        private FolderBrowserDialog folderBrowserDialog1;
        private OpenFileDialog openFileDialog1;
        private ToolTip toolTip1;
        /// <summary>
        /// BackgroundWorker.RunWorkerAsync throws InvalidOperationException while that worker's
        /// IsBusy is true. Each worker field can therefore run one job at a time, and separate
        /// fields let separate jobs run at once.
        /// </summary>
        private BackgroundWorker backgroundWorker1;
        private BackgroundWorker backgroundWorker2;
        private ImageList imageList1;
        private CheckBox chkFullwithSpecSheet;
        private CheckBox chkPID;
        private CheckBox chkSpecSheet;
        private CheckBox chkVisioPageOnly;
        private CheckBox chkPSFlowDiagPageOnly;
        private CheckBox chkPSFlowDiag;
        private CheckBox chkFull;
        private CheckBox chkOverpressure;
        /// <summary>
        /// These four report-method radio buttons share one exclusivity rule: checking one clears
        /// its siblings only if they sit in the same container.
        /// </summary>
        private RadioButton rbtnModelBased;
        private RadioButton rbtnScKeyBased;
        private RadioButton rbtnScBased;
        private RadioButton rbtnEquipBased;
        /// <summary>
        /// Fully qualified because System.Threading is also imported and declares its own Timer.
        /// The WinForms timer raises Tick on the UI thread, so its handler can touch controls
        /// directly.
        /// </summary>
        private System.Windows.Forms.Timer tmrAdvertisement;
        private CheckBox chkIncludeDerateCapacity;
        private ListBox lstPHAGlobal;
        private Advertise adBottomPHAGlobal;
        private TreeView treNodes;
        private CheckBox chkIncludeTeamExperience;
        private TreeView lstColumns;
        private CheckBox btnSelectColumns;
        private TextBox txtWatermark;
        private CheckBox chkIncludeWatermark;
        private CheckBox chkIncludeRiskMatrix;
        private CheckBox chkNodeSummary;
        private CheckBox chkOverAllAttendance;
        private CheckBox chkMOCReview;
        private CheckBox chkIncludeFile;
        private CheckBox chkIncludeAttendance;
        private CheckBox chkIncludeCoverPage;
        private CheckBox chkProjectScope;
        private CheckBox chkPastIncidentReview;
        private CheckBox chkIncludeDisclaimer;
        private TextBox txtPreparedBy;
        private Label lblPreparedBy;
        private TextBox txtClientName;
        private Label lblClientName;
        private Label lblCoverPageDescription;
        private TextBox txtDescription;
        private Label lblIncludeCustomLogo;
        private DataGridView grdUserFiles;
        /// <summary>
        /// Parameter, Unit and Source below are this grid's column fields; this Unit is a
        /// DataGridViewTextBoxColumn, not the alias type.
        /// </summary>
        private DataGridView grdCalculations;
        private DataGridViewTextBoxColumn Parameter;
        private DataGridViewTextBoxColumn Unit;
        private DataGridViewTextBoxColumn Source;
        private TextBox txtRiskMatrixTitle;
        private Label lblRiskMatrixTitle;
        private Label lblRiskMatrixDescription;
        private TextBox txtRiskMatrixDescription;
        private CheckBox chkSelectAll;
        /// <summary>
        /// Order, UserFile, Title, SubTitle and FitImage are column fields; the ioAuditor-prefixed
        /// columns further down repeat the same set for the auditor grid.
        /// </summary>
        private DataGridViewTextBoxColumn Order;
        private DataGridViewTextBoxColumn UserFile;
        private DataGridViewTextBoxColumn Title;
        private DataGridViewTextBoxColumn SubTitle;
        /// <summary>
        /// A check-box column, so its cells hold a checked state rather than text, and a cell that
        /// was never set can hold null instead of a boolean.
        /// </summary>
        private DataGridViewCheckBoxColumn FitImage;
        private WinFormReport.BrowserTextBox.BrowserTextBox txtCustomLogo;
        private TreeView treReportOrder;
        private RadioButton optAllSheetsAtOnce;
        private RadioButton optOnlySelectedSheets;
        private RadioButton optAllColumnsToEnd;
        private RadioButton optCustomizeColumns;
        private RadioButton optAllColumns;
        private RadioButton optRecommendationOnly;
        /// <summary>
        /// The PHA report build and the node-list fetch use separate workers, so each has its own
        /// IsBusy state and one can run while the other is idle.
        /// </summary>
        private BackgroundWorker bwPHAReport;
        private TextBox txtPHAOutput;
        private BackgroundWorker bwPHAReportGetNodesList;
        private TreeView treioAuditorReportOrder;
        private ListBox lstioAuditor;
        private TreeView treioAuditornodes;
        private RadioButton optioAuditorAllColumns;
        private RadioButton optioAuditorCustomizeColumns;
        private RadioButton radioButton4;
        private RadioButton radioButton5;
        private RadioButton optioAuditorAllSheetsAtOnce;
        private RadioButton optioAuditorOnlySelectedSheets;
        private CheckBox chkioAuditorFindingsSymmary;
        private CheckBox chkioAuditorFindingsDetails;
        private CheckBox chkioAuditorAuditTeamByMember;
        private CheckBox chkioAuditorUserFiles;
        private CheckBox chkioAuditorCoverPage;
        private CheckBox chkioAuditorProcessDescription;
        private CheckBox chkioAuditorAuditTeamByProtocol;
        private WinFormReport.BrowserTextBox.BrowserTextBox txtioAuditorCustomLogo;
        private Label label23;
        private TextBox txtioAuditorCoverPageDescription;
        private Label label24;
        private DataGridView grdioAuditorUserFiles;
        /// <summary>
        /// Same split as the PHA workers: report generation and node listing each have their own
        /// worker and busy state.
        /// </summary>
        private BackgroundWorker bwioAuditorReport;
        private BackgroundWorker bwioAuditorReportGetNodesList;
        private CheckBox chkioAuditorCategoryComplaint;
        private CheckBox chkioAuditorCategoryLocalAttention;
        private CheckBox chkioAuditorCategoryRAGAGEP;
        private CheckBox chkioAuditorCategoryRegulatory;
        private Advertise adBottomioAuditor;
        private DataGridViewTextBoxColumn ioAuditorOrder;
        private DataGridViewTextBoxColumn ioAuditorUserFile;
        private DataGridViewTextBoxColumn ioAuditorTitle;
        private DataGridViewTextBoxColumn ioAuditorSubTitle;
        private DataGridViewCheckBoxColumn ioAuditorFitImage;
        /// <summary>
        /// Only one worker is declared for ioLogic reports, so a second ioLogic job cannot start on
        /// it while the first is running.
        /// </summary>
        private BackgroundWorker bwioLogicReport;
        private RadioButton rbtnVaporExp;
        private RadioButton rbtnDropEvapTraj;
        /// <summary>
        /// Three compound-count combo boxes sit next to the M2p and Mugf radio-button sets; a
        /// ComboBox's SelectedItem is null while nothing is selected, so readers must allow for
        /// that.
        /// </summary>
        private ComboBox cmbCompoundCountM2p;
        private ComboBox cmbCompoundCountMugf;
        private RadioButton rbtnM2p3;
        private RadioButton rbtnM2p2;
        private RadioButton rbtnMugf3;
        private RadioButton rbtnMugf2;
        private ComboBox cmbCompoundCount;
        private RadioButton rbtniFlow;
        private RadioButton rbtnMugf1;
        private RadioButton rbtnM2p1;
        private RadioButton rbtnMugf;
        private RadioButton rbtnM2p;
        private RadioButton rbtnLpool;
        private RadioButton rbtnlflow;
        private RadioButton rbtnIndoor;
        private RadioButton rbtnVaporDustDeflag;
        private RadioButton rbtnStrehlow;
        private RadioButton rbtn2P;
        private RadioButton rbtnFragTraj;
        private RadioButton rbtnVapor;
        private RadioButton rbtnTNOMulti;
        private RadioButton rbtnTNOShock;
        private RadioButton rbtnTNT;
        private ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// The DevExpress tab-control and tab-page fields from here on are named per product area;
        /// XtraTabPage and the WinForms TabPage fields above are different types.
        /// </summary>
        private XtraTabControl pglanneTec;
        private XtraTabPage pgSC;
        private XtraTabPage pgphag;
        private XtraTabPage pgioAuditor;
        private XtraTabPage pgioLogic;
        private XtraTabPage pgPSMPro;
        private XtraTabControl pgSuperChemsReport;
        private XtraTabPage xtraTabPage7;
        private XtraTabPage pgSCGraphics;
        private XtraTabPage pgSCOutput;
        private XtraTabControl pgPHAGlobal;
        private XtraTabPage xtraTabPage10;
        private XtraTabPage xtraTabPage11;
        private XtraTabPage pgPHAGlobalOutput;
        private XtraTabControl pgioAuditorTabs;
        private XtraTabPage xtraTabPage13;
        private XtraTabPage pgioAuditorReportOptions;
        private XtraTabPage pgioAuditorOutput;
        private XtraTabControl pgioLogicTabs;
        private XtraTabPage xtraTabPage16;
        private XtraTabPage pgioLogicOutput;
        private XtraTabControl pgPSMProTabs;
        private XtraTabPage xtraTabPage17;
        private XtraTabPage xtraTabPage19;
        private XtraTabPage pgPSMProOutput;
        private GroupControl groupControl1;
        private SimpleButton btnAddSCProject;
        private SimpleButton btnRemoveSCProject;
        private SimpleButton btnSCReportOptions;
        private SimpleButton btnGenerateSCReport;
        private GroupControl grpSCOutput;
        private SimpleButton btnSCBrowseOutput;
        private GroupControl grpSCReportMethod;
        private GroupControl grpReportType;
        private GroupControl groupControl6;
        private SimpleButton btnSCClearAllModels;
        private SimpleButton btnSCSelectAllModels;
        private XtraTabControl pgModels;
        private XtraTabPage xtraTabPage4;
        private XtraTabPage xtraTabPage5;
        private XtraTabPage xtraTabPage6;
        private XtraTabPage xtraTabPage21;
        private XtraTabPage xtraTabPage22;
        private GroupControl grpFlow;
        private GroupControl groupControl7;
        private LabelControl labelControl1;
        private GroupControl groupControl8;
        private GroupControl groupControl9;
        private GroupControl groupControl10;
        private LabelControl labelControl2;
        private GroupControl groupControl11;
        private GroupControl groupControl12;
        private LabelControl labelControl3;
        private GroupControl groupControl13;
        private WinFormReport.Controls.GraphSettingControl1 graphSettingControl;
        private GroupControl groupControl14;
        private GroupControl groupControl15;
        private GroupControl groupControl16;
        private GroupControl groupControl21;
        private GroupControl groupControl20;
        private GroupControl groupControl19;
        private GroupControl groupControl18;
        private GroupControl groupControl17;
        private GroupControl groupControl22;
        private GroupControl groupControl23;
        private GroupControl groupControl24;
        private GroupControl groupControl25;
        private GroupControl groupControl26;
        private GroupControl groupControl27;
        private GroupControl groupControl28;
        private SimpleButton btnView;
        private SimpleButton btnSCOpenFolder;
        private SimpleButton btnCancel;
        private SimpleButton btnViewLog;
        private GroupControl groupControl2;
        private SimpleButton btnGeneratePHAGlobalReport;
        private SimpleButton btnRemovePHAGlobalProject;
        private SimpleButton btnAddPHAGlobalProject;
        private GroupControl groupControl3;
        private SimpleButton btnGenerateioAuditorReport;
        private SimpleButton simpleButton7;
        private SimpleButton simpleButton8;
        private GroupControl groupControl4;
        private SimpleButton btnGenerateioLogicReport;
        private SimpleButton btnRemoveioLogicProject;
        private SimpleButton btnAddioLogicProject;
        private GroupControl grpNodes;
        private SimpleButton simpleButton2;
        private SimpleButton simpleButton1;
        private GroupControl groupControl30;
        private GroupControl groupControl31;
        private GroupControl groupControl32;
        private SimpleButton btnMoveDown2;
        private SimpleButton btnMoveUp2;
        private XtraTabControl pgPHAGlobalOptions;
        private XtraTabPage pgOptions;
        private XtraTabPage pgCoverPage;
        private XtraTabPage pgUserDefinedFile;
        private XtraTabPage pgDustCalculator;
        private XtraTabPage pgRiskMatrix;
        private SimpleButton simpleButton13;
        private SimpleButton simpleButton14;
        private XtraTabControl xtraTabControl6;
        private XtraTabPage xtraTabPage8;
        private GroupControl groupControl33;
        private SimpleButton btnCancelPHAReport;
        private SimpleButton btnViewPHAReport;
        private GroupControl groupControl29;
        private GroupControl groupControl34;
        private GroupControl groupControl35;
        private SimpleButton btnioAuditorMoveReportDown;
        private SimpleButton btnioAuditorMoveReportUp;
        private SimpleButton btnioAuditorMoveDown;
        private SimpleButton btnioAuditorMoveUp;
        /// <summary>
        /// A check box whose Checked value is a plain bool; unlike a three-state CheckBox read
        /// through CheckState, it cannot report an indeterminate state.
        /// </summary>
        private CheckBox chkSelectAllNodesioAuditor;
        private GroupControl groupControl36;
        private XtraTabControl pgioAuditorReportOptionDetails;
        private XtraTabPage xtraTabPage1;
        private XtraTabPage pgioAuditorUDF;
        private XtraTabPage pgioAuditorCoverPage;
        private XtraTabPage pgioAuditorFindings;
        private GroupControl groupControl37;
        private SimpleButton btnCancelioAuditorReport;
        private SimpleButton btnViewioAuditorReport;
        private TextBox txtioAuditorOutput;
        private ListBox lstPSMPro;
        private RadioButton rdCustomColumns;
        private RadioButton rdPrintAllColumns;
        private RadioButton rdUptoRecommendations;
        private RadioButton optVerticalNumbering;
        private RadioButton optHorizontalNumbering;
        private RadioButton optVerticalHeaders;
        private RadioButton optHorizontalHeaders;
        private CheckBox chkRepeatHeaders;
        private TreeView treSections;
        private Label lblReportfilename;
        private TextBox txtReportfilename;
        private Button btnBrowse;
        private Panel pnlioAuditor;
        private CheckBox chkAuditTeamByMember;
        private CheckBox chkDetailedFinding;
        private CheckBox chkAuditTeamByProtocol;
        private CheckBox chkFindingSummary;
        private CheckBox chkPageNumberEveryPage;
        private CheckBox chkPageNumberTOC;
        private CheckBox chkTeamAttendance;
        private CheckBox chkAppendices;
        private CheckBox chkShowHiddenCols;
        private CheckBox chkCoverpage;
        private CheckBox chkExecutiveSummary;
        private CheckBox chkProjectDescription;
        private Panel pnlPHAGlobal;
        private Button btnColumnsforSummaryRec;
        private CheckBox chkColumnsforRecommendationSummary;
        private CheckBox chkPI;
        private CheckBox chkMOC;
        private CheckBox chkRM;
        private CheckBox chkItemswithRecommendations;
        private CheckBox chkPSMProNodeSummary;
        private CheckBox chkRecommendationsSummary;
        /// <summary>
        /// The font-size combo boxes here and below return null from SelectedItem when nothing is
        /// chosen, so code parsing a size must handle that case.
        /// </summary>
        private ComboBox ddlCoverPageFontSize;
        private Label lblCoverPageFontSize;
        private Button btnLogo;
        private TextBox txtPSMProCustomLogo;
        private TextBox txtPSMProPreparedBy;
        private TextBox txtPSMProClientname;
        private TextBox txtPSMProCoverpage;
        private CheckBox chkPSMProIncludeDisclaimer;
        private Label label41;
        private Label label42;
        private Label label43;
        private Label label44;
        private ComboBox ddFontSize;
        private Label lblSize;
        private Label lblFont;
        private ComboBox ddFont;
        private TextBox txtRMTitle;
        private TextBox txtRMDescription;
        private Label lblRMTitle;
        private Label lblRMDescription;
        private ListBox lstioLogic;
        private Advertise adBottomioLogic;
        private Advertise adbottomPSMPro;
        private PictureBox pictureBox4;
        private TextBox txtioLogicOutput;
        private GroupControl groupControl38;
        private SimpleButton btnCancelioLogicReport;
        private SimpleButton btnViewioLogicReport;
        private GroupControl groupControl5;
        private GroupControl groupControl39;
        private GroupControl groupControl40;
        private CheckBox chkSelectAllPSMProNodes;
        private GroupControl groupControl41;
        private SimpleButton btnGeneratePSMProReport;
        private SimpleButton btnRemovePSMProStudy;
        private SimpleButton btnSelectPSMProStudy;
        private TreeView trePSMProNodes;
        private GroupControl groupControl42;
        private GroupControl groupControl43;
        private GroupControl groupControl44;
        private XtraTabControl pgPSMProReportOptions;
        private XtraTabPage xtraTabPage9;
        private XtraTabPage pgPSMProCoverpage;
        private XtraTabPage pgPSMProRM;
        private TextBox txtPSMProOutput;
        private GroupControl groupControl45;
        private SimpleButton btnCancelPSMPro;
        private SimpleButton btnViewPSMProReport;
        private ComboBox ddlTOCFontSize;
        private Label lblTOCFontSize;
        private ComboBox ddlCustomFontSize;
        private CheckBox chkUseNodeFontSize;
        private Panel pnlCustom;
        /// <summary>
        /// A NumericUpDown Value is a decimal held between Minimum and Maximum. Typed input is
        /// clamped to that range, but assigning an out-of-range Value in code throws
        /// ArgumentOutOfRangeException; nbrPaperWidth below behaves the same way.
        /// </summary>
        private NumericUpDown nbrPaperHeight;
        private Label lblPaperWidth;
        private Label lblPaperHeight;
        private NumericUpDown nbrPaperWidth;
        private Label lblFontSize;
        private ComboBox ddlCustomFont;
        private CheckBox chkUseNodeFont;
        private Label lblFonts;
        private XtraTabPage pgPSMProOptions;
        private GroupControl groupControl46;
        private ComboBox ddPapersize;
        private Label lblPapersize;
        private Panel pnlLayout;
        private Label lblLayout;
        /// <summary>
        /// Portrait and landscape are named as a pair. They exclude each other only if both sit in
        /// the same container, such as pnlLayout.
        /// </summary>
        private RadioButton optPortrait;
        private RadioButton optLandscape;
        private SimpleButton btnSelectCustomColumns;
        private SimpleButton btnBuy1MonthSuperChems;
        private SimpleButton btnBuy1WeekSuperChems;
        private SimpleButton btnRequestSoftwareQuote;
        private SimpleButton simpleButton3;
        private SimpleButton btnBuy1MonthPSMPro;
        private SimpleButton btnBuy1WeekPSMPro;
        private SimpleButton btnBuy1YearPSMPro;
        /// <summary>
        /// One help button is declared for each product area: SuperChems, PSMPro, PHAGlobal,
        /// ioAuditor and ioLogic.
        /// </summary>
        private SimpleButton btnHelp;
        private SimpleButton btnHelpPSMPro;
        private SimpleButton btnHelpPHAGlobal;
        private SimpleButton btnHelpioAuditor;
        private SimpleButton btnHelpioLogic;
        #endregion
    }
}

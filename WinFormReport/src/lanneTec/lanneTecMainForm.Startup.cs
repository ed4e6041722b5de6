/*
 * Sets up the report main form at startup and keeps its lists of input files and output folders.
 * The constructor prepares settings and the skin. The Load handler then reads command-line
 * arguments or a path passed in through Global, restores saved state, and waits for a background
 * check of the listed files. It goes on to load shuffled ads from an embedded XML resource, fill
 * the font and paper-size choices, and build the default report trees and user-file grids of the
 * option tabs. Input files live in a sorted set that RefreshUnitFiles copies into the list box,
 * and chosen output folders go into a most-recent-first list shown in the folder combo box; on
 * closing, options and state are saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using calnoVio.ioAdvertise;
using calnoVio.PHAGlobal.HelperClasses;
using calnoVio.ScObj;
using DevExpress.XtraEditors;
using WinFormReport.Helpers;
using WinFormReport.Properties;

namespace WinFormReport.lanneTec
{
    public partial class lanneTecMainForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Input file paths. A SortedSet keeps them unique and in sorted order, which is the order
        /// RefreshUnitFiles shows them in the list box.
        /// </summary>
        private readonly SortedSet<string> _inputFileSet = new SortedSet<string>();
        /// <summary>
        /// Output folders, most recent first. InsertToDirList keeps the order and
        /// RefreshOutputDirComboBox copies it into cmbDir.
        /// </summary>
        private readonly List<string> _outputDirList = new List<string>();
        public string defaultAuthorString = "Author";
        public string defaultDiagName = "Process Safety Flow Diagram";

        public bool defaultPortrait = true;
        public string strSelectedItem = string.Empty;
        public string defaultClientString = "Client Approval";
        public string defaultSupervisorString = "Reviewer Approval";
        public bool bShowPSOCustomInfoDlg = true;
        private readonly iTextSharp.text.BaseColor _startColor = new iTextSharp.text.BaseColor(195, 214, 155);
        /// <summary>
        /// The PDF document starts with a fixed 1700 by 1100 page rectangle.
        /// </summary>
        private iTextSharp.text.Document _pdfDoc = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(1700, 1100));
        private System.Collections.ArrayList _reportOrder = new System.Collections.ArrayList();
        private System.Collections.ArrayList _nodSummaryColumns = new System.Collections.ArrayList();
        private string _currMsg = "";
        private string _prevMsg = "";
        public lanneTecMainForm()
        {
            // InitializeComponent must run first, because every following call works on the
            // designer-created controls; _uiSettings must exist before Load reads its
            // FixedOptions.
            InitializeComponent();
            _uiSettings = new UISettings();
            InitModelRbList();
            GrayOutGraphicRadioButtons();
            EnableGraphsGroupBox(false);
            Text = Global.ProductName;
            // Sets the skin on the default look-and-feel, so it applies to every DevExpress
            // control that uses the default, not just this form.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle("Office 2019 Colorful", "AppSkin");
        }
        /// <summary>
        /// Only forwards to the base property. Sealing it means the assignment in the constructor
        /// cannot reach an override in a further subclass.
        /// </summary>
        public sealed override string Text
        {
            get => base.Text;
            set => base.Text = value;
        }
        private void lanneTecMainForm_Load(object sender, EventArgs e)
        {
            WinFormReport.Helpers.Global.layout.SetLanguage(this, toolTip1);
            CheckUserInfo();
            _currentRadioButton=rbtnPipeV;
            SetRadioButtonTags();
            pgSuperChemsReport.TabPages.Remove(pgSCOutput);
            // CheckArgs may already have added a file to _inputFileSet and filled the list. When
            // it returns true, the buttons and list below are disabled so that set cannot be
            // edited by hand.
            _isFromSuperChems = CheckArgs();
            graphSettingControl.SetReportOptions(_uiSettings.FixedOptions);
            if (_isFromSuperChems)
            {
                btnAddSCProject.Enabled = false;
                btnRemoveSCProject.Enabled = false;
                btnRemoveSCProject.Enabled = false;
                listFiles.Enabled = false;
            }
            // A path handed over in Global.inputFileFullPath takes the place of restored files. It
            // is added to the set and then cleared, so it is used for this start only.
            if (string.IsNullOrEmpty(Global.inputFileFullPath))
            {
                LoadState(!_isFromSuperChems);
                if (listFiles.Items.Count > 0)
                {
                    // Selects the first restored file so the form opens with a current item.
                    listFiles.SelectedIndex = 0;
                }
            }
            else
            {
                LoadState(false);
                _inputFileSet.Add(Global.inputFileFullPath);
                RefreshUnitFiles(null);
                Global.inputFileFullPath = "";
            }
            ToggleScBased();
            Global.auditFolder = "";
            Global.arrFiles = new System.Collections.ArrayList();
            Global.recursiveAudit = false;
            Global.isAudit = false;
            Global.lanneTec = true;
            // Copies the list box entries into Global.arrFiles as strings before the check below
            // reads that list.
            foreach (object s in listFiles.Items)
            {
                Global.arrFiles.Add(s.ToString());
            }

            if (Global.arrFiles.Count > 0)
            {
                CheckioXpressReady();
                // Pumps window messages until backgroundWorker1 is no longer busy, keeping the
                // first tab page in front meanwhile. The loop body always runs at least once.
                do
                {
                    Application.DoEvents();
                    if (pgSuperChemsReport.SelectedTabPageIndex != 0)
                    {
                        pgSuperChemsReport.SelectedTabPageIndex = 0;
                    }
                } while (backgroundWorker1.IsBusy);

                foreach (Global.auditResult i in Global.auditList)
                {
                    rbtnScKeyBased.Enabled = i.isOK;
                }

                if (!rbtnScKeyBased.Enabled && rbtnScKeyBased.Checked)
                {
                    rbtnScKeyBased.Checked = false;
                    ToggleScBased();
                }
            }
            txtOutput.Clear();
            if (_isFromSuperChems)
            {
                EnableGraphs(true);
            }
            graphSettingControl.SetIndex(20);
            Global.isAudit = false;
            // With exactly one input file, that file becomes the selected item without the user
            // picking it.
            if (listFiles.Items.Count == 1)
            {
                strSelectedItem = listFiles.Items[0] as string;
            }

            string adList = GetResourceTextFile("Advertisement.xml");
            XmlDocument ad = new XmlDocument();
            ad.LoadXml(adList);
            List<calnoVio.ioAdvertise.Advertise.Advertisement> ads = new List<Advertise.Advertisement>();
            // Walks a fixed node path in the ad XML: the document's second child, then that
            // element's first child, whose children are the ad entries. Each entry's fields are
            // read by position: the image resource name first, then the link, then the
            // description.
            foreach (XmlNode nodes in ad.ChildNodes[1].ChildNodes[0].ChildNodes)
            {
                // Both images come from the project resources by name, the second with "_text"
                // appended. ResourceManager.GetObject returns null for a missing name, so an entry
                // can end up with no image.
                var tmp = new Advertise.Advertisement
                {
                    AdImage = (Image) Properties.Resources.ResourceManager.GetObject(nodes.ChildNodes[0].InnerText),
                    AdImage_text = (Image) Properties.Resources.ResourceManager.GetObject(nodes.ChildNodes[0].InnerText + "_text"),
                    Link = nodes.ChildNodes[1].InnerText,
                    Description = nodes.ChildNodes[2].InnerText
                };
                ads.Add(tmp);
            }
            // Sorting by a fresh Guid per item shuffles the ads, giving a different order on each
            // start. The same shuffled list is passed to every ad control below.
            ads = ads.OrderBy(x => Guid.NewGuid()).ToList();
            adRight.SetAds(false, ads);
            adBottomioLogic.SetAds(true, ads);
            adBottom.SetAds(true, ads);
            adBottomPHAGlobal.SetAds(true, ads);
            adBottomioAuditor.SetAds(true, ads);
            adbottomPSMPro.SetAds(true, ads);
            Global.MainFormLoaded = true;
            adRight.StartAnimation();
            adBottom.StartAnimation();
            adBottomPHAGlobal.StartAnimation();
            adBottomioAuditor.StartAnimation();
            adBottomioLogic.StartAnimation();
            adbottomPSMPro.StartAnimation();
            // Enabled buttons get the layout's button color and disabled ones a light gray.
            btnSCSelectAllModels.BackColor =btnSCSelectAllModels.Enabled==true? Global.layout.buttonBGColor : System.Drawing.Color.FromArgb(240,240,240);
            btnSCClearAllModels.BackColor = btnSCClearAllModels.Enabled == true ? Global.layout.buttonBGColor : System.Drawing.Color.FromArgb(240, 240, 240);
            SetPHAGlobalDefaults();
            SetioAuditorDefaults();
            ddlCustomFontSize.Items.AddRange(new object[]
            {
                "8", "9", "10", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "72"
            });
            ddlTOCFontSize.Items.AddRange(new object[]
            {
                "8", "9", "10", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "72"
            });
            ddlCoverPageFontSize.Items.AddRange(new object[]
            {
                "8", "9", "10", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "72"
            });
            // Index 2 picks "10" from the size list added above.
            ddlCustomFontSize.SelectedIndex = 2;
            ddlTOCFontSize.SelectedIndex=2;
            ddlCoverPageFontSize.SelectedIndex = 2;
            try
            {
                // Everything in this try block is skipped on any exception, and startup goes on.
                // That includes SelectedIndex 0 on an empty list, which leaves the paper-size box
                // unset.
                System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                ddPapersize.Items.Clear();
                PrinterHelper.LoadPaperSizes();
                PrinterHelper.LoadSystemFonts();
                var AvailablePaperSizes = new List<PrinterHelper.PHAGlobalPaperSize>();
                // Keeps one paper size per display name, the first of each group, and drops sizes
                // whose height or width is under 100.
                AvailablePaperSizes = (from p in PrinterHelper.AvailablePaperSizes
                                       group p by p.DisplayName into g
                                       select g.FirstOrDefault())
                        .Where(ps =>
                            ps.Height >= 100 && ps.Width >= 100)
                        .ToList();
                ddPapersize.DataSource = AvailablePaperSizes;
                ddPapersize.DisplayMember = "DisplayName";
                ddPapersize.ValueMember = "DisplayName";
                // Prefers the entry with Height 1654 and Width 1169; if none exists, it falls back
                // to the first entry.
                var letterSizePortrait = AvailablePaperSizes.Where(ps => ps.Height == 1654 && ps.Width == 1169).FirstOrDefault();
                if (letterSizePortrait != null)
                {
                    ddPapersize.SelectedValue = letterSizePortrait.DisplayName;
                }
                else
                    ddPapersize.SelectedIndex = 0;

            }
            catch (Exception ex)
            {

            }
            ddlCustomFont.Items.Clear();
            // The using block disposes the installed-font collection once all family names are
            // copied into the box.
            using (InstalledFontCollection ifc = new System.Drawing.Text.InstalledFontCollection())
            {
                foreach (FontFamily ff in ifc.Families)
                {
                    ddlCustomFont.Items.Add(ff.Name);
                }

            }

            ddFont.DataSource = PrinterHelper.SystemFonts;
            ddFont.Text = "Lucida Sans";
            ddFontSize.Text = "10";
            ddlCoverPageFontSize.Text = "10";

            // Builds the PSMPro section tree with a root node and a nodes branch named after
            // grpNodes.Text, keyed by that same text.
            ReportRoot = treSections.Nodes.Add("PSMPro™");
            ReportNodesRoot = ReportRoot.Nodes.Add(grpNodes.Text,grpNodes.Text);
            treSections.ExpandAll();
            // These option pages start hidden and are removed from the tab control here.
            pgPSMProReportOptions.TabPages.Remove(pgPSMProCoverpage);
            pgPSMProReportOptions.TabPages.Remove(pgPSMProRM);
}
        /// <summary>
        /// Returns true when userinfo.txt exists in the startup folder. Otherwise it shows
        /// frmUserInfo and returns true only when that dialog closes with OK.
        /// </summary>
        bool CheckUserInfo()
        {
            if (!System.IO.File.Exists(System.IO.Path.Combine(Application.StartupPath, "userinfo.txt")))
            {
                var frm = new frmUserInfo();
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return true;
                }

                return false;
            }
            return true;
        }

        private void SetioAuditorDefaults()
        {
            // These ioAuditor option pages start hidden.
            pgioAuditorReportOptionDetails.TabPages.Remove(pgioAuditorCoverPage);
            pgioAuditorReportOptionDetails.TabPages.Remove(pgioAuditorUDF);
            pgioAuditorReportOptionDetails.TabPages.Remove(pgioAuditorFindings);
            try
            {
                // Appends a "..." Browse button column after the designer columns of the ioAuditor
                // user-file grid.
                DataGridViewButtonColumn btnAddImage = new DataGridViewButtonColumn();
                btnAddImage.HeaderText = "Browse";
                btnAddImage.Name = "Browse";
                btnAddImage.Text = "...";
                btnAddImage.UseColumnTextForButtonValue = true;
                btnAddImage.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                btnAddImage.FlatStyle = FlatStyle.Standard;
                btnAddImage.CellTemplate.Style.BackColor = Color.Honeydew;
                btnAddImage.DisplayIndex = grdioAuditorUserFiles.Columns.Count;
                grdioAuditorUserFiles.Columns.Add(btnAddImage);
                grdioAuditorUserFiles.Columns["ioAuditorUserFile"].Width = 80;
                grdioAuditorUserFiles.Columns["ioAuditorTitle"].Width = 35;
                grdioAuditorUserFiles.Columns["ioAuditorSubtitle"].Width = 35;
                grdioAuditorUserFiles.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;

                // The fixed widths set just above are replaced by shares of the space left after
                // 75 pixels and the row headers: half for the file column and a quarter each for
                // title and subtitle. For example, a grid 600 wide with 45-pixel headers leaves
                // 480, giving widths 240, 120 and 120 with integer division.
                grdioAuditorUserFiles.Columns["ioAuditorUserFile"].Width = (grdioAuditorUserFiles.Width - 75 - grdioAuditorUserFiles.RowHeadersWidth) / 2;
                grdioAuditorUserFiles.Columns["ioAuditorTitle"].Width = (grdioAuditorUserFiles.Width -75 - grdioAuditorUserFiles.RowHeadersWidth) / 4;
                grdioAuditorUserFiles.Columns["ioAuditorSubtitle"].Width = (grdioAuditorUserFiles.Width -75 - grdioAuditorUserFiles.RowHeadersWidth) / 4;
            }
            catch (Exception ex)
            {
                // A missing column name gives a null column here. The resulting exception lands in
                // the log, and startup continues.
                global::Helpers.Global.writeLog("Error in SetioAuditorDefaults", true, ex);
            }
        }
        private void SetPHAGlobalDefaults()
        {
            // These PHAGlobal option pages start hidden.
            pgPHAGlobalOptions.TabPages.Remove(pgCoverPage);
            pgPHAGlobalOptions.TabPages.Remove(pgRiskMatrix);
            pgPHAGlobalOptions.TabPages.Remove(pgUserDefinedFile);
            pgPHAGlobalOptions.TabPages.Remove(pgDustCalculator);
            treReportOrder.Nodes.Clear();
            // Root, project information and nodes are tagged "FIXED" to mark them as the fixed
            // frame of the report-order tree.
            _rptRoot = treReportOrder.Nodes.Add("PHAGlobal® Report");
            _rptRoot.Tag = "FIXED";
            _rptProjectInfoRoot = _rptRoot.Nodes.Add("Project Information");
            _rptProjectInfoRoot.Tag = "FIXED";
            _rptNodeRoot = _rptRoot.Nodes.Add("Nodes");
            _rptNodeRoot.Tag = "FIXED";
            // The section boxes of the tab in their report order (AddOrRemoveNode).
            _reportOrder = new ArrayList { chkIncludeCoverPage.Name, chkPastIncidentReview.Name, chkMOCReview.Name, chkProjectScope.Name,
                chkIncludeTeamExperience.Name, chkOverAllAttendance.Name, chkIncludeRiskMatrix.Name, chkNodeSummary.Name, chkIncludeFile.Name };

            //configure columns
            _nodSummaryColumns = new ArrayList { "Description", "Drawing Numbers", "System", "Equipment/Lines", "Design Intent" };
            // Lists the node summary columns in a tree with all of them checked by default.
            lstColumns.Nodes.Clear();
            foreach (string str in _nodSummaryColumns)
            {
                TreeNode t = lstColumns.Nodes.Add(str);
                t.Checked = true;
            }

            //configure the user defined page options
            SetTempPdfFileName();
            // Appends "|" and the PDF name to each check box's existing Tag. A null Tag
            // concatenates as empty, giving "|name".
            chkPastIncidentReview.Tag += "|" + pastIncidentPdf;
            chkMOCReview.Tag += "|" + mocReviewPdf;
            chkIncludeTeamExperience.Tag += "|" + attendanceExperiencePdf;
            chkOverAllAttendance.Tag += "|" + overallAttendancePdf;
            chkNodeSummary.Tag += "|" + nodeSummaryPdf;
            chkIncludeRiskMatrix.Tag += "|" + riskMatrixPdf;
            chkProjectScope.Tag += "|" + projectScopePdf;

            // Holds the user-defined pages: an integer Order, file name, title, subtitle and a
            // boolean FitImage flag.
            dtUserFiles = new DataTable();
            dtUserFiles.Columns.Add("Order", System.Type.GetType("System.Int32"));
            dtUserFiles.Columns.Add("FileName");
            dtUserFiles.Columns.Add("Title");
            dtUserFiles.Columns.Add("Subtitle");
            dtUserFiles.Columns.Add("FitImage", System.Type.GetType("System.Boolean"));
            try
            {
                DataGridViewButtonColumn btnAddImage = new DataGridViewButtonColumn();
                btnAddImage.HeaderText = "Browse";
                btnAddImage.Name = "Browse";
                btnAddImage.Text = "...";
                btnAddImage.UseColumnTextForButtonValue = true;
                btnAddImage.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                btnAddImage.FlatStyle = FlatStyle.Standard;
                btnAddImage.CellTemplate.Style.BackColor = Color.Honeydew;
                btnAddImage.DisplayIndex =grdUserFiles.Columns.Count;
                grdUserFiles.Columns.Add(btnAddImage);
                grdUserFiles.Columns["UserFile"].Width = 80;
                grdUserFiles.Columns["Title"].Width = 35;
                grdUserFiles.Columns["SubTitle"].Width = 35;
                grdUserFiles.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;

                // Same sizing rule as the ioAuditor grid: half and two quarters of the width left
                // after 75 pixels and the row headers. The Browse column is then fixed at 45.
                grdUserFiles.Columns["UserFile"].Width = (grdUserFiles.Width - 75 - grdUserFiles.RowHeadersWidth) / 2;
                grdUserFiles.Columns["Title"].Width = (grdUserFiles.Width - 75 - grdUserFiles.RowHeadersWidth) / 4;
                grdUserFiles.Columns["SubTitle"].Width = (grdUserFiles.Width - 75 - grdUserFiles.RowHeadersWidth) / 4;
                grdUserFiles.Columns["Browse"].Width = 45;
            }
            catch (Exception ex)
            {
                global::Helpers.Global.writeLog("Error in SetPHAGlobalDefaults", true, ex);
            }

        }
        /// <summary>
        /// Reads a text resource embedded under the "WinFormReport.lanneTec." prefix and returns
        /// its whole content. For a name with no such resource, GetManifestResourceStream returns
        /// null, and the StreamReader constructor throws.
        /// </summary>
        public string GetResourceTextFile(string filename)
        {
            string result = string.Empty;

            using (Stream stream = this.GetType().Assembly.GetManifestResourceStream("WinFormReport.lanneTec." + filename))
            {
                using (StreamReader sr = new StreamReader(stream))
                {
                    result = sr.ReadToEnd();
                }
            }
            return result;
        }

        /// <summary>
        /// Reads arguments in pairs after the executable path: "-C" gives the input file and "-O"
        /// the output folder, in any case. For example, "-c X" with no "-O" adds X to the input set
        /// and sets the output folder to X's directory. It returns true only when a "-C" was given;
        /// with a repeated "-C", every file is added but _corFile keeps the last.
        /// </summary>
        private bool CheckArgs()
        {
            string[] args = Environment.GetCommandLineArgs();
            // At least three elements are needed: the executable path plus one option and its
            // value.
            if (args.Length >= 3)
            {
                for (int i = 1; i < args.Length; i += 2)
                {
                    if (args[i].ToUpper() == "-C")
                    {
                        _corFile = args[i + 1];
                        _inputFileSet.Add(_corFile);
                    }
                    else if (args[i].ToUpper() == "-O")
                    {
                        _outDir = args[i + 1];
                        cmbDir.Text = _outDir;
                    }
                }
                if (_corFile != null)
                {
                    if (_outDir == null)
                    {
                        string c = Path.GetDirectoryName(_corFile);
                        _outDir = c;
                        cmbDir.Text = _outDir;
                    }
                    RefreshUnitFiles(null);
                    return true;
                }
            }
            return false;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {

        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Clears both the file set and the list box, and drops the selected objects from the
            // settings, so later steps see no input files.
            _inputFileSet.Clear();
            listFiles.Items.Clear();
            _uiSettings.FixedOptions.SelectedObjects = null;
        }

        /// <summary>
        /// Rebuilds the list box from _inputFileSet in its sorted order. Then, when files is not
        /// null, it reselects every entry contained in files; passing null only rebuilds.
        /// BeginUpdate and EndUpdate hold off redrawing until the list is complete.
        /// </summary>
        private void RefreshUnitFiles(IEnumerable<string> files)
        {
            listFiles.BeginUpdate();
            listFiles.Items.Clear();
            if (_inputFileSet != null)
            {
                listFiles.Items.AddRange(_inputFileSet.ToArray());
            }
            if (files != null)
            {
                for (int i = 0; i < listFiles.Items.Count; i++)
                {
                    string s = listFiles.Items[i].ToString();
                    bool b = files.Contains(s);
                    if (b)
                    {
                        listFiles.SetSelected(i, true);
                    }
                }
            }
            listFiles.EndUpdate();
        }

        private void btnDir_Click(object sender, EventArgs e)
        {
            // Opens the folder dialog at the typed folder when that folder exists. A chosen folder
            // is written to cmbDir and moved to the top of the history.
            var folderName = cmbDir.Text.Trim();
            if (Directory.Exists(folderName))
            {
                folderBrowserDialog1.SelectedPath = Path.GetFullPath(folderName);
            }
            if (folderBrowserDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                var dir = folderBrowserDialog1.SelectedPath;
                cmbDir.Text = dir;
                InsertToDirList(dir);
                RefreshOutputDirComboBox();
            }
        }

        /// <summary>
        /// Puts dir first in the history, matching entries case-insensitively so no folder appears
        /// twice. For example, with [B, A], inserting "a" removes A and gives [a, B]. A folder
        /// already first is left as it is, keeping its original casing.
        /// </summary>
        private void InsertToDirList(string dir)
        {
            if (_outputDirList.Count == 0)
            {
                _outputDirList.Add(dir);
                return;
            }
            var sameDir = _outputDirList.FindIndex(d => d.ToLower() == dir.ToLower());
            if (sameDir == 0)
            {
                return;
            }
            if (sameDir > 0)
            {
                _outputDirList.RemoveAt(sameDir);
            }
            _outputDirList.Insert(0, dir);
        }

        /// <summary>
        /// Replaces all combo box items with the current history, in most-recent-first order.
        /// </summary>
        public void RefreshOutputDirComboBox()
        {
            cmbDir.BeginUpdate();
            cmbDir.Items.Clear();
            if (_outputDirList != null)
            {
                cmbDir.Items.AddRange(_outputDirList.ToArray());
            }
            cmbDir.EndUpdate();
        }

        private void lanneTecMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The options of the tab still open are stored before the overall state is saved.
            SaveGraphicOptionForTab(_selectedTabModelPage);
            SaveState();
            // The unit data is written to disk only when it has changed.
            if (UnitDepot.UnitChanged)
            {
                UnitDepot.SaveToDisk();
            }

            if (_logoBmp != null)
            {
                _logoBmp.Dispose();
            }
        }
    }
}

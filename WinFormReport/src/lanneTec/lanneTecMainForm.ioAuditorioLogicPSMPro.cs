/*
 * Event handlers and helpers for three report flows on the main form. Each flow builds its options
 * from checkboxes and trees, clears temporary files, and starts a BackgroundWorker whose DoWork
 * runs the real work on a joined STA thread. On completion the audit flow processes and opens the
 * PDF derived from its first listed file. A grid of appendix files stores each title with an
 * "Appendix <letter>: " prefix, which is stripped while the cell is edited and put back
 * afterwards. Loading a PSMPro file fills trePSMProNodes, enables section checkboxes from Reporter
 * flags, and mirrors the chosen sections into treSections under ReportRoot and ReportNodesRoot,
 * which CheckDefaultSectionLocations keeps in a fixed order. ReportRoot and ReportNodesRoot are
 * created by btnRemovePSMProStudy_Click, and the section handlers swallow any exception, including
 * one raised when these roots are missing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ioAuditorReportGenerator;
using iTextSharp.text.pdf;
using iTextSharp.text;
using Rectangle = iTextSharp.text.Rectangle;

namespace WinFormReport.lanneTec
{
    public partial class lanneTecMainForm : XtraForm
    {

        #region ioAuditor Events

        /// <summary>
        /// Builds the options from the form's checkboxes and collects the node names to print. The
        /// work starts only when at least one node qualifies, and ClearTemp runs before that check.
        /// </summary>
        private void btnGenerateioAuditorReport_Click(object sender, EventArgs e)
        {
            ClearTemp();
            var theOptions = new ioAuditorReportOptions();
            theOptions.NodesToPrint = new ArrayList();
            theOptions.IsAuditTeamByMember = chkioAuditorAuditTeamByMember.Checked;
            theOptions.IsAuditTeamByProtocol = chkioAuditorAuditTeamByProtocol.Checked;
            theOptions.IncludeProjectDescriptionAndScope = chkioAuditorProcessDescription.Checked;
            theOptions.IsSummaryReport = chkioAuditorFindingsSymmary.Checked;
            theOptions.IsDetailedFindingsReport = chkioAuditorFindingsDetails.Checked;
            theOptions.IncludeCoverPage = chkioAuditorCoverPage.Checked;
            // && binds tighter than ||, so with optioAuditorAllSheetsAtOnce checked every
            // top-level node is added whatever its check state. Otherwise only checked nodes are
            // added, and only while optioAuditorOnlySelectedSheets is checked. Child nodes of
            // treioAuditornodes are never visited.
            foreach (TreeNode node in treioAuditornodes.Nodes)
            {
                if (node.Checked && optioAuditorOnlySelectedSheets.Checked || optioAuditorAllSheetsAtOnce.Checked)
                {
                    theOptions.NodesToPrint.Add(node.Text);
                }
            }
            // With neither option selected, or no node checked, the list is empty and the user is
            // warned before the output tab is shown.
            if (theOptions.NodesToPrint.Count == 0)
            {
                WinFormReport.Helpers.Messenger.Warning("Please select at least one node.", false, false);
                return;
            }
            pgioAuditorTabs.SelectedTabPage = pgioAuditorOutput;
            // The first progress message is queued before DoioAuditorWork starts the work.
            bwioAuditorReport.ReportProgress(0, "Loading Audit...");
            DoioAuditorWork();
        }

        /// <summary>
        /// DoWork runs on a pool thread, so the real work is moved to a new
        /// single-threaded-apartment thread. Join blocks until that thread ends, so the
        /// BackgroundWorker raises RunWorkerCompleted only afterwards. The sender and
        /// DoWorkEventArgs travel in a workerParameters object, which gives the STA thread the same
        /// args object the worker reads when DoWork returns.
        /// </summary>
        private void bwioAuditorReport_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread t = new Thread(DoRealioAuditorWork);
            t.SetApartmentState(ApartmentState.STA);
            t.Start(new workerParameters() { Sender = sender, Args = e });
            t.Join();
        }

        /// <summary>
        /// Forwards both the text and the percentage. UserState must be non-null, since ToString is
        /// called on it.
        /// </summary>
        private void bwioAuditorReport_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            AddioAuditorMessage(e.UserState.ToString(), e.ProgressPercentage);
        }

        /// <summary>
        /// Runs on the UI thread. It checks for cancellation first, then an exception, then a
        /// Result whose string is "error"; any other outcome counts as success.
        /// </summary>
        private void bwioAuditorReport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnCancelioAuditorReport.Visible = false;
            if (e.Cancelled)
            {
                AddioAuditorMessage("Report generation cancelled!");
                btnViewioAuditorReport.Enabled = false;

            }
            else if (e.Error != null)
            {
                // An exception from the work is shown in a message box rather than in the message
                // list.
                calnoVio.Report.Tools.Messenger.Show("Error: " + e.Error.Message, true);
                btnViewioAuditorReport.Enabled = false;

            }
            else if (e.Result != null && e.Result.ToString() == "error")
            {
                // A failed run hides the view button, while cancellation and exceptions only
                // disable it and leave its visibility unchanged.
                AddioAuditorMessage("Failed to create report!");
                btnViewioAuditorReport.Visible = false;
            }
            else
            {
                string msg = "Report created successfully!";
                AddioAuditorMessage(msg + Environment.NewLine);
                btnViewioAuditorReport.Visible = true;
                // Needs at least one item in lstioAuditor. The PDF is expected in the folder from
                // calnoVio.Base.Path.GetFolder(), named after the audit file with a .pdf
                // extension: Plant.ioa gives Plant.pdf in that folder.
                string AuditFile = lstioAuditor.Items[0].ToString();
                string PdfFile = Path.Combine(calnoVio.Base.Path.GetFolder(), Path.GetFileNameWithoutExtension(AuditFile) + ".pdf");
                if (File.Exists(PdfFile))
                {
                    // The text of the report_ads.xml resource and the PDF path go to
                    // Reporter.EncryptPDF before the file is opened. If no PDF exists, both steps
                    // are skipped and success is still reported.
                    string adsfile = GetResourceTextFile("report_ads.xml");

                    calnoVio.PHAGlobal.Reporter.EncryptPDF(PdfFile,adsfile);
                    Process.Start(new ProcessStartInfo(PdfFile));
                }
            }
            // Runs after every outcome, including cancellation and error.
            EnableDisableioAuditorIfExisting(true);

        }
        /// <summary>
        /// Builds the same PDF path as RunWorkerCompleted and opens the file only if it exists. It
        /// needs at least one item in lstioAuditor.
        /// </summary>
        private void btnViewioAuditorReport_Click(object sender, EventArgs e)
        {
            string AuditFile = lstioAuditor.Items[0].ToString();
            string ReportFile = Path.Combine(calnoVio.Base.Path.GetFolder(), Path.GetFileNameWithoutExtension(AuditFile) + ".pdf");
            if (File.Exists(ReportFile))
            {
                Process.Start(new ProcessStartInfo(ReportFile));
            }
        }

        /// <summary>
        /// Handles clicks in the browse column of the appendix grid. It picks one PDF or image,
        /// stores its path, fills an empty order cell, and sets a title when the file is a PDF.
        /// </summary>
        private void grdioAuditorUserFiles_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks arrive with index -1 and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            // The column is matched by name, ignoring case.
            if (grdioAuditorUserFiles.Columns[e.ColumnIndex].Name.ToLower() == "browse")
            {
                OpenFileDialog theDialog = new OpenFileDialog();
                theDialog.Filter = "PDF Files | *.pdf; | Image Files | *.Jpg;*.png;*.bmp";
                theDialog.CheckPathExists = true;
                theDialog.CheckFileExists = true;
                theDialog.Multiselect = false;
                if (theDialog.ShowDialog() == DialogResult.OK)
                {
                    // The grid's new row keeps no values until the grid commits it, so the file goes
                    // into a row added for it.
                    if (grdioAuditorUserFiles.Rows[e.RowIndex].IsNewRow)
                        e = new DataGridViewCellEventArgs(e.ColumnIndex, grdioAuditorUserFiles.Rows.Add());
                    grdioAuditorUserFiles.Rows[e.RowIndex].Cells["ioAuditorUserFile"].Value = theDialog.FileName;
                    // An existing order value is kept. An empty one becomes Fillz of the current
                    // row count and 3, and that count is taken after any row added just above.
                    if (GetValueIfNull(grdioAuditorUserFiles.Rows[e.RowIndex].Cells["ioAuditorOrder"].Value, "").ToString() == "")
                    {
                        grdioAuditorUserFiles.Rows[e.RowIndex].Cells["ioAuditorOrder"].Value = Fillz(grdioAuditorUserFiles.Rows.Count.ToString(), 3);
                    }
                    // For a PDF, the title becomes the appendix prefix plus the Title entry of the
                    // document info. If that entry is missing, the null-conditional
                    // leaves the text after ": " empty.
                    if (theDialog.FileName != null && System.IO.Path.GetExtension(theDialog.FileName).ToLower() == ".pdf")
                    {
                        try
                        {
                            string defTitle = "Appendix";
                            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(theDialog.FileName);
                            grdioAuditorUserFiles.Rows[e.RowIndex].Cells["ioAuditorTitle"].Value = defTitle + " " + Letter(e.RowIndex + 1) + ": " + reader.Info["Title"]?.ToString();
                        }
                        catch (Exception ex)
                        {
                            // A PDF that iTextSharp can't open is logged, and the title cell keeps
                            // its previous value.
                            global::Helpers.Global.writeLog("Error in grdioAuditorUserFiles_CellClick", true, ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Before the title cell is edited, strips the "Appendix &lt;letter&gt;: " prefix so the
        /// user edits the bare title; CellEndEdit puts the prefix back.
        /// </summary>
        private void grdioAuditorUserFiles_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (grdioAuditorUserFiles.Columns[e.ColumnIndex].Name == "ioAuditorTitle")
            {
                _ignoreChange = true;
                string defTitle = "Appendix";
                string title = GetValueIfNull(grdioAuditorUserFiles.Rows[e.RowIndex].Cells[e.ColumnIndex].Value, "").ToString();
                if (title != "")
                {

                    // The match ignores case, and "appendix " may appear anywhere in the title;
                    // the cut is made at the first colon. Example: "Appendix A: Layout" has its
                    // colon at 10, so Substring(12) leaves "Layout". "Appendix A:" has length 11,
                    // so Math.Min turns 12 into 11 and the result is an empty string rather than
                    // an out-of-range error.
                    if (title.ToLower().Contains(defTitle.ToLower() + " "))
                    {
                        int indexSep = title.IndexOf(":");
                        // A colon at position 0, or no colon at all, leaves the title as it is.
                        if (indexSep > 0)
                        {
                            title = title.Substring(Math.Min(indexSep + 2, title.Length));
                            grdioAuditorUserFiles.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = title;
                        }
                    }
                }
                // _ignoreChange is true only while this method rewrites the value.
                _ignoreChange = false;


            }

        }

        /// <summary>
        /// After editing, restores the prefix, using Letter(e.RowIndex + 1) for this row. Text
        /// without "appendix " gets the prefix, so "Layout" becomes "Appendix &lt;letter&gt;:
        /// Layout". Text with "appendix " but no colon also gets it, so "Appendix notes" becomes
        /// "Appendix &lt;letter&gt;: Appendix notes". Text with both is kept as typed, and an empty
        /// title stays empty.
        /// </summary>
        private void grdioAuditorUserFiles_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (grdioAuditorUserFiles.Columns[e.ColumnIndex].Name == "ioAuditorTitle")
            {
                _ignoreChange = true;
                string title = GetValueIfNull(grdioAuditorUserFiles.Rows[e.RowIndex].Cells["ioAuditorTitle"].Value, "").ToString();
                string defTitle = "Appendix";
                if (title != "")
                {
                    if (title.ToLower().Contains(defTitle.ToLower() + " "))
                    {
                        int indexSep = title.IndexOf(":");
                        if (indexSep < 0)
                        {
                            title = defTitle + " " + Letter(e.RowIndex + 1) + ": " + title;
                            grdioAuditorUserFiles.Rows[e.RowIndex].Cells["ioAuditorTitle"].Value = title;
                            return;
                        }
                    }
                    else
                    {
                        title = defTitle + " " + Letter(e.RowIndex + 1) + ": " + title;
                        grdioAuditorUserFiles.Rows[e.RowIndex].Cells["ioAuditorTitle"].Value = title;
                    }

                }
            }
        }
        #endregion


        #region ioLogic Events

        /// <summary>
        /// Allows a single project. Once the list has an item the dialog never opens, and the
        /// project must be removed first.
        /// </summary>
        private void btnAddioLogicProject_Click(object sender, EventArgs e)
        {
            if (lstioLogic.Items.Count > 0)
            {
                WinFormReport.Helpers.Messenger.Warning("Only one Project file is allowed.", false, false);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            OpenFileDialog theDialog = new OpenFileDialog();
            theDialog.Title = "Add ioLogic™ project";
            theDialog.Filter = "ioLogic™ Project (*.ioLogic)|*.ioLogic";
            theDialog.CheckFileExists = true;
            theDialog.Multiselect = false;

            if (lstioLogic.SelectedItems.Count > 0)
            {
                string file = lstioLogic.SelectedItems[0].ToString();
                try
                {
                    string FolderName = Path.GetDirectoryName(file);
                    theDialog.InitialDirectory = FolderName;
                }
                catch { }
            }
            // Multiselect is off, so FileNames holds the one chosen path. The button shows
            // "Loading..." only while that path is added.
            if (theDialog.ShowDialog(this) == DialogResult.OK)
            {
                btnGenerateioLogicReport.Text = "Loading...";
                foreach (string t in theDialog.FileNames)
                {
                    lstioLogic.Items.Add(t);
                }
                btnGenerateioLogicReport.Text = "Generate Report";
            }
        }

        /// <summary>
        /// Empties the list so that a new project can be added.
        /// </summary>
        private void btnRemoveioLogicProject_Click(object sender, EventArgs e)
        {
            lstioLogic.Items.Clear();
        }


        /// <summary>
        /// With no project, warns, calls ApplicationDone and returns. Otherwise it clears temporary
        /// files, switches to the output tab and starts DoioLogicWOrk.
        /// </summary>
        private void btnGenerateioLogicReport_Click(object sender, EventArgs e)
        {
            if (lstioLogic.Items.Count == 0)
            {
                global::WinFormReport.Helpers.Messenger.Warning(this, "Please select ioLogic™ file!", false, false);
                global::WinFormReport.Helpers.Global.ApplicationDone();
                return;
            }
            ClearTemp();
            pgioLogicTabs.SelectedTabPage = pgioLogicOutput;
            DoioLogicWOrk();
        }

        /// <summary>
        /// Returns a FontSelector that gives each character the first added font with a glyph for
        /// it: blackFont first, then the system arabtype.TTF with Identity-H encoding, not
        /// embedded. If that font can't be loaded, the failure is swallowed and the selector holds
        /// blackFont alone.
        /// </summary>
        private FontSelector CreateSelector(iTextSharp.text.Font blackFont)
        {
            FontSelector selector = new FontSelector();
            selector.AddFont(blackFont);
            try
            {
                BaseFont arFont = BaseFont.CreateFont(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arabtype.TTF"), BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED);
                try
                {
                    iTextSharp.text.Font arabicFont = new iTextSharp.text.Font(arFont, 12, 0);
                    selector.AddFont(arabicFont);
                }
                catch { }
            }
            catch
            {
            }
            return selector;
        }

        /// <summary>
        /// Wraps one image file in a single-page PDF and returns its path. The file gets a new GUID
        /// name in the folder from calnoVio.Base.Path.GetFolder(), and the caller owns it
        /// afterwards.
        /// </summary>
        private string convertImagetoPDF(string sourceImage)
        {
            string tempFile = Path.Combine(Path.Combine(calnoVio.Base.Path.GetFolder(), System.Guid.NewGuid().ToString() + ".pdf"));
            Rectangle resultSize = null;
            // The Bitmap is read only for its size, and it is disposed before iTextSharp opens the
            // file again.
            using (var im = new Bitmap(sourceImage))
            {
                // The page is the image plus 100 in width and 150 in height. It is raised to at
                // least 850 by 1100 when portrait, or 1100 by 850 when landscape, and a square
                // result gets no minimum. Example: a 400x300 image gives 500x450, which is wider
                // than high, so the page becomes 1100x850. A 2000x3000 image gives 2100x3150,
                // unchanged. A 500x450 image gives 600x600, which stays as it is.
                int width = im.Width + 100;
                int height = im.Height + 150;
                if (height > width)
                {
                    if (width < 850) width = 850;
                    if (height < 1100) height = 1100;
                }
                else if (height < width)
                {
                    if (height < 850) height = 850;
                    if (width < 1100) width = 1100;
                }
                resultSize = new Rectangle(0, 0, width, height);
            }
            using (System.IO.MemoryStream outStream = new System.IO.MemoryStream())
            {
                // Margins are 75 left, 20 right, 75 top and 20 bottom. The PDF is built in memory
                // and written to disk only after Close has finished it.
                iTextSharp.text.Document doc = new iTextSharp.text.Document(resultSize, 75, 20, 75, 20);
                PdfWriter writer = PdfWriter.GetInstance(doc, outStream);
                writer.SetFullCompression();
                doc.Open();
                iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(sourceImage);
                doc.Add(image);
                doc.Close();
                File.WriteAllBytes(tempFile, outStream.ToArray());
            }
            return tempFile;
        }

        /// <summary>
        /// Creates a document of width by height points, 850 by 1100 by default, binds a writer to
        /// the caller's stream and opens the document; both come back through ref. The stream
        /// remains the caller's to close.
        /// </summary>
        private void CreatePdfDoc(ref iTextSharp.text.Document theDoc, ref PdfWriter theWriter, FileStream thestream, int width = 850, int height = 1100)
        {
            theDoc = new iTextSharp.text.Document(new Rectangle(width, height));
            theWriter = PdfWriter.GetInstance(theDoc, thestream);
            theDoc.Open();

            // The shading is made from the new writer, so _shading, _pattern and _color are
            // rebuilt for each document. They hold an axial blend from _startColor at (0,30) to
            // white at (600,0).
            _shading = PdfShading.SimpleAxial(theWriter, 0, 30, 600, 0, _startColor, iTextSharp.text.BaseColor.White);
            _pattern = new PdfShadingPattern(_shading);
            _color = new ShadingColor(_pattern);
        }

        /// <summary>
        /// Same pattern as the audit worker: the work runs on a joined STA thread, so
        /// RunWorkerCompleted follows its end.
        /// </summary>
        private void bwioLogicReport_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread t = new Thread(DoRealioLogicWork);
            t.SetApartmentState(ApartmentState.STA);
            t.Start(new workerParameters() { Sender = sender, Args = e });
            t.Join();
        }

        /// <summary>
        /// Only the text is shown; the percentage is dropped.
        /// </summary>
        private void bwioLogicReport_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            AddioLogicMessage(e.UserState.ToString());
        }

        private void bwioLogicReport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) { }

        /// <summary>
        /// CancelAsync only requests cancellation, and the running work has to notice the request.
        /// Nothing happens when the worker is idle or the user answers No.
        /// </summary>
        private void btnCancelioLogicReport_Click(object sender, EventArgs e)
        {
            if (bwioLogicReport.IsBusy)
            {
                if (WinFormReport.Helpers.Messenger.Show(this, "Are you sure you want to cancel?",
                            "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, false) == DialogResult.Yes)
                {

                    bwioLogicReport.CancelAsync();
                }
            }

        }

        private void btnCancelioAuditorReport_Click(object sender, EventArgs e)
        {
            if (bwioAuditorReport.IsBusy)
            {
                if (WinFormReport.Helpers.Messenger.Show(this, "Are you sure you want to cancel?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, false) == DialogResult.Yes)
                {

                    bwioAuditorReport.CancelAsync();
                }
            }
        }

        /// <summary>
        /// Derives the PDF path from the first project's name in the folder from GetFolder().
        /// lstioLogic must hold an item.
        /// </summary>
        private void btnViewioLogicReport_Click(object sender, EventArgs e)
        {
            string PdfFile = Path.Combine(calnoVio.Base.Path.GetFolder(), Path.GetFileNameWithoutExtension(lstioLogic.Items[0].ToString()) + ".pdf");
            WinFormReport.Helpers.Global.ShowFile(this, PdfFile);
        }

        #endregion

        #region PSMPro Events
        /// <summary>
        /// Loads one PSMPro file. It lists the file, fills trePSMProNodes from
        /// Reporter.GetNodesList, picks the option panel by extension, suggests an output path and
        /// enables section checkboxes from Reporter flags.
        /// </summary>
        private void btnSelectPSMProStudy_Click(object sender, EventArgs e)
        {
            if (lstPSMPro.Items.Count > 0)
            {
                WinFormReport.Helpers.Messenger.Warning("Only one Project file is allowed.", false, false);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            OpenFileDialog theDialog = new OpenFileDialog();
            theDialog.Title = "Add PSMPro™ project";
            theDialog.Filter = "PSMPro™ (*.phag, *.ioa)|*.phag;*.ioa";
            theDialog.CheckFileExists = true;
            theDialog.Multiselect = false;

            if (theDialog.ShowDialog(this) == DialogResult.OK)
            {
                // A topmost "Please wait" window that doesn't block stays up while the nodes are
                // read on this thread, and it is closed once they are listed.
                Form popup = new Form()
                {
                    Width = 250,
                    Height = 100,
                    Icon = WinFormReport.Properties.Resources.ioReport,
                    FormBorderStyle = FormBorderStyle.FixedDialog
                };
                Label textLabel = new Label() { Width = popup.Size.Width - 20, Text = "Please wait...", Top = 10, Left = 10 };
                popup.Controls.Add(textLabel);
                popup.Text = "Please wait";
                popup.StartPosition = FormStartPosition.CenterScreen;
                popup.ControlBox = false;
                popup.TopMost = true;
                popup.Show();
                btnGeneratePSMProReport.Text = "Loading...";
                foreach (string t in theDialog.FileNames)
                {
                    lstPSMPro.Items.Add(t);
                }
                // The node tree is cleared first so nodes from an earlier project don't mix in.
                // Only the first list entry is read.
                trePSMProNodes.Nodes.Clear();
                foreach (string node in calnoVio.PHAGlobal.Reporter.GetNodesList(lstPSMPro.Items[0].ToString()))
                {
                    trePSMProNodes.Nodes.Add(node);
                }
                popup.Close();
                popup = null;
                btnGeneratePSMProReport.Text = "Generate Report";
                // .phag shows pnlPHAGlobal and .ioa shows pnlioAuditor. txtReportfilename defaults
                // to the project path with .pdf, so Unit.phag becomes Unit.pdf in the same folder.
                string ext = Path.GetExtension(theDialog.FileName).ToLower();
                pnlPHAGlobal.Visible = (ext == ".phag");
                pnlioAuditor.Visible = (ext == ".ioa");
                txtReportfilename.Text = Path.ChangeExtension(theDialog.FileName, ".pdf");

                // The Reporter flags are read after GetNodesList has run for this file. A disabled
                // checkbox is also unchecked so it can't request its section. chkMOC is the
                // exception: it loses its checkmark only when the .phag panel is hidden.
                chkProjectDescription.Enabled = calnoVio.PHAGlobal.Reporter.ProjectDescription;
                if (!chkProjectDescription.Enabled)
                {
                    chkProjectDescription.Checked = false;
                }
                chkMOC.Enabled = calnoVio.PHAGlobal.Reporter.MOC;
                chkTeamAttendance.Enabled = calnoVio.PHAGlobal.Reporter.Team;
                if (!chkTeamAttendance.Enabled)
                {
                    chkTeamAttendance.Checked = false;
                }
                chkPI.Enabled = calnoVio.PHAGlobal.Reporter.PI;
                if (!chkPI.Enabled)
                {
                    chkPI.Checked = false;
                }
                // The hidden panel's options are unchecked, so their sections aren't still
                // requested from a previous file.
                if (!pnlPHAGlobal.Visible)
                {
                    chkPI.Checked = false;
                    chkMOC.Checked = false;
                    chkPSMProNodeSummary.Checked = false;
                    chkRM.Checked = false;
                }
                if (!pnlioAuditor.Visible)
                {
                    chkAuditTeamByMember.Checked = false;
                    chkAuditTeamByProtocol.Checked = false;
                    chkFindingSummary.Checked = false;
                    chkDetailedFinding.Checked = false;
                }
                // The audit team checkboxes are enabled by the Team flag, even after being
                // unchecked above for a non-.ioa file.
                chkAuditTeamByMember.Enabled = calnoVio.PHAGlobal.Reporter.Team;
                chkAuditTeamByProtocol.Enabled = calnoVio.PHAGlobal.Reporter.Team;
            }
        }
        #endregion


        private void pgPHAReportOptions_Click(object sender, EventArgs e)
        {

        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

        }

        #region Nodes

        /// <summary>
        /// Sets every top-level node to the select-all state and then rebuilds the section list
        /// once. The AfterCheck handler is detached during the loop, so setting each node doesn't
        /// trigger a rebuild of treSections. It is reattached at the end, even after a swallowed
        /// error.
        /// </summary>
        private void chkSelectAllPSMProNodes_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                trePSMProNodes.AfterCheck -= trePSMProNodes_AfterCheck;
                foreach (TreeNode node in trePSMProNodes.Nodes)
                {
                    node.Checked = chkSelectAllPSMProNodes.Checked;
                }
            }
            catch (Exception) { }

            try
            {

                // The mirror under ReportNodesRoot is rebuilt from scratch. Each node is keyed and
                // labelled by its text and tagged "Node", and without checkboxes every node is
                // copied. If ReportNodesRoot is null, nothing is added.
                ReportNodesRoot?.Nodes.Clear();
                treSections.BeginUpdate();

                foreach (TreeNode node in trePSMProNodes.Nodes)
                {
                    if (trePSMProNodes.CheckBoxes)
                    {
                        if (node.Checked)
                        {
                            ReportNodesRoot?.Nodes.Add(node.Text, node.Text).Tag = "Node";
                        }
                    }
                    else
                    {
                        ReportNodesRoot?.Nodes.Add(node.Text, node.Text).Tag = "Node";
                    }

                }
            }
            catch (Exception)
            {
            }
            treSections.EndUpdate();
            ReportNodesRoot?.Expand();
            trePSMProNodes.AfterCheck += trePSMProNodes_AfterCheck;
        }

        private void btnRemovePHAGlobalStudy_ClientSizeChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Resets the PSMPro flow. It clears the lists and trees, then recreates ReportRoot with
        /// one child, ReportNodesRoot, keyed by grpNodes.Text. Sections added by checkboxes are
        /// gone afterwards, even if those checkboxes stay checked.
        /// </summary>
        private void btnRemovePSMProStudy_Click(object sender, EventArgs e)
        {
            lstPSMPro.Items.Clear();
            trePSMProNodes.Nodes.Clear();
            treSections.Nodes.Clear();
            txtReportfilename.Clear();
            txtPSMProOutput.Clear();
            ReportRoot = treSections.Nodes.Add("PSMPro™");
            ReportNodesRoot = ReportRoot.Nodes.Add(grpNodes.Text, grpNodes.Text);
            treSections.ExpandAll();
        }

        /// <summary>
        /// Mirrors the checked nodes into ReportNodesRoot after any check change, using the same
        /// rules as the select-all handler.
        /// </summary>
        private void trePSMProNodes_AfterCheck(object sender, TreeViewEventArgs e)
        {
            treSections.BeginUpdate();
            try
            {
                ReportNodesRoot?.Nodes.Clear();
                foreach (TreeNode node in trePSMProNodes.Nodes)
                {
                    if (trePSMProNodes.CheckBoxes)
                    {
                        if (node.Checked)
                        {
                            ReportNodesRoot?.Nodes.Add(node.Text, node.Text).Tag = "Node";
                        }
                    }
                    else
                    {
                        ReportNodesRoot?.Nodes.Add(node.Text, node.Text).Tag = "Node";
                    }
                }
                ReportNodesRoot?.Expand();
                treSections.EndUpdate();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Report Options

        /// <summary>
        /// Keeps the cover page section first under ReportRoot, keyed by the checkbox text, and
        /// shows its options tab only while the box is checked. If ReportRoot is null, the
        /// exception is swallowed and nothing changes.
        /// </summary>
        private void chkCoverpage_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkCoverpage.Checked)
                {
                    if (!ReportRoot.Nodes.ContainsKey(chkCoverpage.Text))
                    {
                        ReportRoot.Nodes.Insert(0, chkCoverpage.Text, chkCoverpage.Text);
                    }

                    ReportRoot.Expand();
                    if (!pgPSMProReportOptions.TabPages.Contains(pgPSMProCoverpage))
                    {
                        pgPSMProReportOptions.TabPages.Add(pgPSMProCoverpage);
                    }
                }
                else
                {
                    ReportRoot.Nodes.RemoveByKey(chkCoverpage.Text);
                    pgPSMProReportOptions.TabPages.Remove(pgPSMProCoverpage);
                }
            }
            catch (Exception)
            {

            }

        }
        /// <summary>
        /// Adds the project description section at the end, and CheckDefaultSectionLocations then
        /// moves it into place. Unchecking removes it by key.
        /// </summary>
        private void chkProjectDescription_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkProjectDescription.Checked)
                {
                    if (!ReportRoot.Nodes.ContainsKey(chkProjectDescription.Text))
                    {
                        ReportRoot.Nodes.Add(chkProjectDescription.Text, chkProjectDescription.Text);
                    }
                    // Reordering runs only when a section is checked. Removing one leaves the rest
                    // in their current order.
                    CheckDefaultSectionLocations();
                    ReportRoot.Expand();
                }
                else
                {
                    ReportRoot.Nodes.RemoveByKey(chkProjectDescription.Text);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Moves each checked section, found by its checkbox text as key, into a fixed order: cover
        /// page, project description, executive summary, the nodes root, finding summary, detailed
        /// findings, audit team by member, audit team by protocol, and appendices last. Sections
        /// are only moved, never added or removed, and any error ends the pass silently.
        /// </summary>
        private void CheckDefaultSectionLocations()
        {
            try
            {
                if (chkCoverpage.Checked)
                {
                    if (ReportRoot.Nodes.ContainsKey(chkCoverpage.Text) && ReportRoot.Nodes.IndexOfKey(chkCoverpage.Text) != 0)
                    {
                        TreeNode n = ReportRoot.Nodes[chkCoverpage.Text];
                        ReportRoot.Nodes.Remove(n);
                        ReportRoot.Nodes.Insert(0, n);
                    }
                }
                if (chkProjectDescription.Checked)
                {
                    if (ReportRoot.Nodes.ContainsKey(chkProjectDescription.Text))
                    {
                        // Index 1 places the description after the cover page, or at 0 when there
                        // is no cover page.
                        int index = 1;
                        if (!ReportRoot.Nodes.ContainsKey(chkCoverpage.Text))
                        {
                            index -= 1;
                        }

                        TreeNode n = ReportRoot.Nodes[chkProjectDescription.Text];
                        ReportRoot.Nodes.Remove(n);
                        ReportRoot.Nodes.Insert(index, n);
                    }
                }
                if (chkExecutiveSummary.Checked)
                {
                    if (ReportRoot.Nodes.ContainsKey(chkExecutiveSummary.Text))
                    {
                        // Example: with no cover page but a project description, index 2 drops to
                        // 1, just after the description. With neither, it drops to 0.
                        int index = 2;
                        if (!ReportRoot.Nodes.ContainsKey(chkCoverpage.Text))
                        {
                            index -= 1;
                        }
                        if (!ReportRoot.Nodes.ContainsKey(chkProjectDescription.Text))
                        {
                            index -= 1;
                        }
                        TreeNode n = ReportRoot.Nodes[chkExecutiveSummary.Text];
                        ReportRoot.Nodes.Remove(n);
                        ReportRoot.Nodes.Insert(index, n);
                    }
                }
                if (chkFindingSummary.Checked)
                {
                    if (ReportRoot.Nodes.ContainsKey(chkFindingSummary.Text))
                    {
                        // Positions after the nodes root come from the root's index in ReportRoot,
                        // taken before the section is removed. Without the nodes root, these
                        // sections stay where they are.
                        int index = ReportRoot.Nodes.IndexOf(ReportNodesRoot);
                        if (index > -1)
                        {
                            TreeNode n = ReportRoot.Nodes[chkFindingSummary.Text];
                            ReportRoot.Nodes.Remove(n);
                            ReportRoot.Nodes.Insert(index + 1, n);
                        }
                    }
                }
                if (chkDetailedFinding.Checked)
                {
                    if (ReportRoot.Nodes.ContainsKey(chkDetailedFinding.Text))
                    {
                        int index = ReportRoot.Nodes.IndexOf(ReportNodesRoot);
                        if (index > -1)
                        {
                            // Each earlier section that is present pushes the slot one further.
                            // With the finding summary present, detailed findings goes to the
                            // nodes root's index plus 2.
                            int newIndex = index + 1;
                            if (ReportRoot.Nodes.ContainsKey(chkFindingSummary.Text))
                            {
                                newIndex += 1;
                            }
                            TreeNode n = ReportRoot.Nodes[chkDetailedFinding.Text];
                            ReportRoot.Nodes.Remove(n);
                            ReportRoot.Nodes.Insert(newIndex, n);

                        }
                    }
                }
                if (chkAuditTeamByMember.Checked)
                {
                    if (ReportRoot.Nodes.ContainsKey(chkAuditTeamByMember.Text))
                    {
                        int index = ReportRoot.Nodes.IndexOf(ReportNodesRoot);
                        if (index > -1)
                        {
                            int newIndex = index + 1;
                            if (ReportRoot.Nodes.ContainsKey(chkFindingSummary.Text))
                            {
                                newIndex += 1;
                            }
                            if (ReportRoot.Nodes.ContainsKey(chkDetailedFinding.Text))
                            {
                                newIndex += 1;
                            }
                            TreeNode n = ReportRoot.Nodes[chkAuditTeamByMember.Text];
                            ReportRoot.Nodes.Remove(n);
                            ReportRoot.Nodes.Insert(newIndex, n);

                        }
                    }
                }
                if (chkAuditTeamByProtocol.Checked)
                {
                    if (ReportRoot.Nodes.ContainsKey(chkAuditTeamByProtocol.Text))
                    {
                        int index = ReportRoot.Nodes.IndexOf(ReportNodesRoot);
                        if (index > -1)
                        {
                            int newIndex = index + 1;
                            if (ReportRoot.Nodes.ContainsKey(chkFindingSummary.Text))
                            {
                                newIndex += 1;
                            }
                            if (ReportRoot.Nodes.ContainsKey(chkDetailedFinding.Text))
                            {
                                newIndex += 1;
                            }
                            if (ReportRoot.Nodes.ContainsKey(chkAuditTeamByMember.Text))
                            {
                                newIndex += 1;
                            }
                            TreeNode n = ReportRoot.Nodes[chkAuditTeamByProtocol.Text];
                            ReportRoot.Nodes.Remove(n);
                            ReportRoot.Nodes.Insert(newIndex, n);

                        }
                    }
                }
                if (chkAppendices.Checked)
                {
                    // When the appendices node isn't already last, it is replaced at the end by a
                    // new node with the same key and text. Anything on the old node, such as a Tag
                    // or children, isn't carried over.
                    if (ReportRoot.Nodes.ContainsKey(chkAppendices.Text) && ReportRoot.Nodes.IndexOfKey(chkAppendices.Text) != ReportRoot.Nodes.Count - 1)
                    {
                        TreeNode n = ReportRoot.Nodes[chkAppendices.Text];
                        ReportRoot.Nodes.Remove(n);
                        ReportRoot.Nodes.Add(chkAppendices.Text, chkAppendices.Text);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        private void chkAppendices_CheckedChanged(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Same pattern as the project description: adds the section at the end, reorders, and adds
        /// pgPSMProRM to the options tabs only once. Unchecking removes both.
        /// </summary>
        private void chkRM_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkRM.Checked)
                {
                    if (!ReportRoot.Nodes.ContainsKey(chkRM.Text))
                    {
                        ReportRoot.Nodes.Add(chkRM.Text, chkRM.Text);
                    }
                    CheckDefaultSectionLocations();
                    ReportRoot.Expand();
                    if (!pgPSMProReportOptions.TabPages.Contains(pgPSMProRM))
                    {
                        pgPSMProReportOptions.TabPages.Add(pgPSMProRM);
                    }
                }
                else
                {
                    ReportRoot.Nodes.RemoveByKey(chkRM.Text);
                    pgPSMProReportOptions.TabPages.Remove(pgPSMProRM);
                }
            }
            catch (Exception)
            {

            }
        }

        #endregion

        /// <summary>
        /// Only sets the output path text; the chosen file isn't created here.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog theDialog = new SaveFileDialog();
                theDialog.Filter = "Pdf files|*.pdf";
                theDialog.Title = btnBrowse.Text;
                if (theDialog.ShowDialog() == DialogResult.OK)
                {
                    txtReportfilename.Text = theDialog.FileName;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Stores the chosen logo path in txtPSMProCustomLogo. Cancelling keeps the previous text.
        /// </summary>
        private void btnLogo_Click(object sender, EventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = "Image Files | *.Jpg;*.png;*.bmp";
            open.CheckPathExists = true;
            open.CheckFileExists = true;
            open.Multiselect = false;
            if (open.ShowDialog() == DialogResult.OK)
            {
                txtPSMProCustomLogo.Text = open.FileName;
            }

        }
        /// <summary>
        /// Deletes a file if it exists. A missing file returns at once, and a failed delete, such
        /// as one on a file still open, is swallowed and leaves the file in place.
        /// </summary>
        public  static void SafeDelete(string theFile)
        {
            if (File.Exists(theFile)==false) return;
            try
            {
                File.Delete(theFile);
            }
            catch
            {

            }

        }
    }
}

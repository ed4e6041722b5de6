/*
 * Builds the study's PDF report from the shared workbook and the static options. It first
 * refreshes each node worksheet's formulas and risk formatting. It then renders each chosen
 * section to its own PDF in the study temp folder and collects ReportSection entries in page
 * order. Those files are merged into options.outputFilename, which is then rewritten in place
 * several times: page numbers, a contents file, the cover and disclaimer in front, and bookmarks.
 * The section builders share the static document, writer and font selectors, so they run one after
 * another and only after CreateReportPDF has created the selectors.
 */
using Ionic.Zip;
using calnoVio.PHAGlobal.Abstraction;
using calnoVio.PHAGlobal.HelperClasses;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using calnoVio.PHAGlobal.Classes;

namespace calnoVio.PHAGlobal
{
    public static partial class Reporter
    {
        /// <summary>
        /// These three selectors are shared by every section builder and by AddPageNumbers. They
        /// are assigned only inside CreateReportPDF, so any builder called before it would find
        /// them unset.
        /// </summary>
        private static FontSelector _titleSelectorBold;
        private static FontSelector _contentSelectorNormal;
        private static FontSelector _contentSelectorBold;
        private static PdfShading _shading;
        private static PdfShadingPattern _pattern;
        private static ShadingColor _color;
        /// <summary>
        /// The document and writer are reused by each builder through CreatePdfDoc, and each
        /// builder closes the document before returning. Two sections therefore cannot be written
        /// at the same time.
        /// </summary>
        private static Document _pdfDoc;
        private static PdfWriter _writer;
        /// <summary>
        /// Polled before each report section. When set, CreateReportPDF returns at the next check
        /// without merging, so the output file is not written and any section files already made
        /// stay in the temp folder.
        /// </summary>
        public static bool Cancel { get; set; }
        public static bool ProjectDescription { get; set; }
        public static bool MOC { get; set; }
        public static bool Team { get; set; }
        public static bool PI { get; set; }
        /// <summary>
        /// Shared settings read across this class: the sections to include, the chosen node names,
        /// cover page data and the output path. It also holds the Sections and AppendicesList
        /// collections that the builders and merge steps fill.
        /// </summary>
        public static ReportOptions options = new ReportOptions();
        private static List<AFont> FontSelectors = new List<AFont>();
        /// <summary>
        /// statusLabel serves as a progress log: each section appends a line and scrolls to the
        /// end. The work runs in two phases with separate try blocks. The first refreshes the
        /// workbook; the second builds, merges and finishes the PDF.
        /// </summary>
        public static void CreateReportPDF(ref TextBox statusLabel)
        {
            // Batches the workbook edits. EndUpdate sits after the catch, so the workbook leaves
            // update mode even when refreshing a node throws.
            calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.book.BeginUpdate();
            try
            {
                foreach (StudyNode node in calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.Nodes)
                {
                    // Each study node has its own worksheet, found by the node's name; sNum is
                    // that sheet's index in Worksheets.
                    var sNum = calnoVio.PHAGlobal.Abstraction.SheetManagement.GetSheetNumberFromName(calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.book, node.Name);
                    // Formula cells whose value currently reads "0" are recalculated. ToList fixes
                    // the set of cells before any Calculate call changes their values.
                    calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.book.Worksheets[sNum].GetExistingCells().Where(c => c.HasFormula && c.Value.ToString().Equals("0")).ToList().ForEach(cell => cell.Calculate());
                    // Conditional formats are removed sheet by sheet here. The two RiskLevel calls
                    // after the loop then run once for the whole study.
                    calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.book.Worksheets[sNum].ConditionalFormattings.Clear();
                    calnoVio.PHAGlobal.Abstraction.SheetManagement.SelectSheet(calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.book, node.Name);
                    foreach (DevExpress.Spreadsheet.Cell cell in calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.book.Worksheets[sNum].GetExistingCells())
                    {
                        var nf = cell.NumberFormat;
                        if (!string.IsNullOrEmpty(nf))
                        {
                            NodeColumn c = node.Columns.Where(nccc => nccc.location == cell.LeftColumnIndex).FirstOrDefault();
                            if (c != null && nf.Contains("/") && c.Type != 4 && c.Usage != 9 && c.Usage != 15 && c.Usage != 12 && c.Usage != 19 && c.Usage != 23 && c.Usage != 38 && c.Usage != 36)
                            {
                                var n = c.Usage;
                            }
                        }
                    }
                    // Formulas are refreshed for this node after the per-cell pass, before the
                    // loop moves to the next node.
                    calnoVio.PHAGlobal.Abstraction.SheetManagement.RefreshFormulae(calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.book, node, false);
                }
                // Runs only after every node sheet has been handled. An exception anywhere in this
                // first phase is caught, and report building still continues.
                calnoVio.PHAGlobal.Abstraction.RiskLevel.SetConditionalFormatting();
                calnoVio.PHAGlobal.Abstraction.RiskLevel.UpdateRiskLevel(null);
            }
            catch (Exception e)
            {

            }
            calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.book.EndUpdate();

            try
            {
                var reportSections = new List<ReportSection>();
                List<ReportSection> nodesSections = new List<ReportSection>();
                // The selectors must exist before any builder runs: 12 pt bold for titles, and 10
                // pt bold and normal for content.
                _titleSelectorBold = CreateSelector(FontFactory.GetFont(ApplicationFont, 12f, Font.BOLD, BaseColor.Black));
                _contentSelectorBold = CreateSelector(FontFactory.GetFont(ApplicationFont, 10f, Font.BOLD, BaseColor.Black));
                _contentSelectorNormal = CreateSelector(FontFactory.GetFont(ApplicationFont, 10f, Font.NORMAL, BaseColor.Black));
                int stepsCount = options.nodes.Count;
                if (options.MOCReview) stepsCount++;
                if (options.PIReview) stepsCount++;
                if (options.ProjectDescription) stepsCount++;
                if (options.AuditTeamByMember) stepsCount++;
                if (options.AuditTeamByProtocol) stepsCount++;
                if (options.FindingSummary) stepsCount++;
                if (options.DetailedFindings) stepsCount++;
                // This fault tree block runs before the node sections are rendered. The fault tree
                // appendix itself is built later, and only when FaultTreeAsAppendix is also set.
                if (options.FTAOptions.FaultTree)
                {
                    if (Cancel) return;
                    statusLabel.Text += System.Environment.NewLine + Translation.GetString("addingreport") + " " + Translation.GetString("mnuFaultTree");

                    statusLabel.SelectionStart = statusLabel.TextLength;
                    statusLabel.ScrollToCaret();
                    // DoEvents lets the form repaint the log and handle pending input during the
                    // long build.
                    Application.DoEvents();
                    statusLabel.Text += System.Environment.NewLine + " " + Translation.GetString("lblTitle");
                    statusLabel.SelectionStart = statusLabel.TextLength;
                    statusLabel.ScrollToCaret();
                    CreateioLogicImages();

                }
                // Node sections are rendered first, but their entries are appended only after the
                // front matter and the risk matrix. The order of the list, not the order of the
                // calls, sets the page order.
                nodesSections = CreateNodesPDFS(ref statusLabel);
                if (options.CoverPage)
                {
                    if (Cancel) return;
                    statusLabel.Text += System.Environment.NewLine + Translation.GetString("addingreport") + " " + Translation.GetString("chkCoverpage");
                    statusLabel.SelectionStart = statusLabel.TextLength;
                    statusLabel.ScrollToCaret();
                    // The main cover is built with false and an empty title, while the finding
                    // sections below pass true and their own title. A disclaimer follows only when
                    // both the cover page and IncludeDisclaimer are chosen.
                    reportSections.Add(AddCoverPage(false, ""));
                    if (options.Coverpageoptions.IncludeDisclaimer)
                    {
                        reportSections.Add(AddDisclaimer());
                    }
                }
                if (options.ExecutiveSummary)
                {
                    if (Cancel) return;
                    statusLabel.Text += System.Environment.NewLine + Translation.GetString("addingreport") + " " + Translation.GetString("chkExecutiveSummary");
                    statusLabel.SelectionStart = statusLabel.TextLength;
                    statusLabel.ScrollToCaret();

                    reportSections.Add(AddExecutiveSummary());
                }
                // The MOC, PI review and project description sections are skipped when their
                // tables in VariablesData are missing or empty, even if the option is set. No log
                // line is written in that case.
                if (options.MOCReview)
                {
                    if (Cancel) return;
                    var mocTable = calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.VariablesData.Tables["MOC"];
                    if (mocTable != null && mocTable.Rows.Count > 0)
                    {
                        statusLabel.Text += System.Environment.NewLine + Translation.GetString("addingreport") + " " + Translation.GetString("chkMOC");
                        statusLabel.SelectionStart = statusLabel.TextLength;
                        statusLabel.ScrollToCaret();
                        reportSections.Add(CreateMOCReview());
                    }
                }
                if (options.PIReview)
                {
                    if (Cancel) return;
                    var piTable = calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.VariablesData.Tables["PIReview"];
                    if (piTable != null && piTable.Rows.Count > 0)
                    {
                        statusLabel.Text += System.Environment.NewLine + Translation.GetString("addingreport") + " " + Translation.GetString("chkPI");
                        statusLabel.SelectionStart = statusLabel.TextLength;
                        statusLabel.ScrollToCaret(); reportSections.Add(CreatePIReview());
                    }
                }
                if (options.ProjectDescription)
                {
                    if (Cancel) return;
                    var projTable = calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.VariablesData.Tables["ProjectDesc"];
                    if (projTable != null && projTable.Rows.Count > 0)
                    {
                        statusLabel.Text += System.Environment.NewLine + Translation.GetString("addingreport") + " " + Translation.GetString("chkProjectDescription");
                        statusLabel.SelectionStart = statusLabel.TextLength;
                        statusLabel.ScrollToCaret();
                        reportSections.Add(CreateProjectDescription());
                    }
                }

                if (options.RM)
                {
                    if (Cancel) return;
                    statusLabel.Text += System.Environment.NewLine + Translation.GetString("addingreport") + " " + Translation.rm.GetString("frmR1Matrix");
                    statusLabel.SelectionStart = statusLabel.TextLength;
                    statusLabel.ScrollToCaret();
                    reportSections.Add(AddRiskMatrix());
                }

                if (Cancel) return;
                // Cancel is checked again for each node entry, so a cancel stops the copying of
                // node sections partway through.
                foreach (ReportSection s in nodesSections)
                {
                    if (Cancel) return;
                    reportSections.Add(s);
                }

                if (options.NodeSummary)
                {
                    if (Cancel) return;
                    statusLabel.Text += System.Environment.NewLine + Translation.GetString("addingreport") + " " + Translation.rm.GetString("chkNodeSummary");
                    statusLabel.SelectionStart = statusLabel.TextLength;
                    statusLabel.ScrollToCaret();
                    reportSections.Add(CreateNodeSummary());
                }
                if (options.RecommendationsSummary)
                {
                    if (Cancel) return;
                    statusLabel.Text += System.Environment.NewLine + Translation.GetString("addingreport") + " " + Translation.rm.GetString("chkRecommendationsSummary");
                    statusLabel.SelectionStart = statusLabel.TextLength;
                    statusLabel.ScrollToCaret();
                    reportSections.Add(CreateRecommendationsSummary(ref statusLabel));
                }
                // CreateFTAAppendix registers the fault tree file in options.AppendicesList. When
                // Appendices is off, the appendices section is still created here so the fault
                // tree appears. When Appendices is on, the block below adds that section once.
                if (options.FTAOptions.FaultTree && options.FTAOptions.FaultTreeAsAppendix)
                {
                    if (Cancel) return;
                    CreateFTAAppendix();
                    if (!options.Appendices) reportSections.Add(CreateAppendices());
                }
                if (options.Appendices)
                {
                    if (Cancel) return;
                    statusLabel.Text += System.Environment.NewLine + Translation.GetString("addingreport") + " " + Translation.GetString("chkAppendices");
                    statusLabel.SelectionStart = statusLabel.TextLength;
                    statusLabel.ScrollToCaret();
                    reportSections.Add(CreateAppendices());
                }
                if (options.AuditTeamByMember)
                {
                    if (Cancel) return;
                    statusLabel.Text += System.Environment.NewLine + Translation.GetString("addingreport") + " " + Translation.GetString("chkAuditTeamByMember");
                    statusLabel.SelectionStart = statusLabel.TextLength;
                    statusLabel.ScrollToCaret();
                    reportSections.Add(CreateAuditTeamByMember());
                }
                if (options.AuditTeamByProtocol)
                {
                    if (Cancel) return;
                    statusLabel.Text += System.Environment.NewLine + Translation.GetString("addingreport") + " " + Translation.GetString("chkAuditTeamByProtocol");
                    statusLabel.SelectionStart = statusLabel.TextLength;
                    statusLabel.ScrollToCaret();
                    reportSections.Add(CreateAuditTeamByProtocol());
                }
                if (options.FindingSummary)
                {
                    if (Cancel) return;
                    statusLabel.Text += System.Environment.NewLine + Translation.GetString("addingreport") + " " + Translation.GetString("chkFindingSummary");
                    statusLabel.SelectionStart = statusLabel.TextLength;
                    statusLabel.ScrollToCaret();
                    // With a cover page chosen, Finding Summary and Detailed Findings each get
                    // their own cover, placed just ahead of them.
                    if (options.CoverPage) reportSections.Add(AddCoverPage(true, "Finding Summary"));
                    reportSections.Add(CreateFindingSummary());
                }
                if (options.DetailedFindings)
                {
                    if (Cancel) return;
                    statusLabel.Text += System.Environment.NewLine + Translation.GetString("addingreport") + " " + Translation.GetString("chkDetailedFinding");
                    statusLabel.SelectionStart = statusLabel.TextLength;
                    statusLabel.ScrollToCaret();
                    if (options.CoverPage) reportSections.Add(AddCoverPage(true, "Detailed Findings"));
                    reportSections.Add(CreateDetailedFindings());
                }
                // The ordered list is handed to SetSectionsPDFFiles, and the merge then reads
                // options.Sections. After this call the output file holds the body of the report
                // without its cover or disclaimer.
                SetSectionsPDFFiles(reportSections);
                CombineMultiplePDFs(options.Sections, options.outputFilename, true);
                //Numbering
                if (options.PageNumberEachPage) AddPageNumbers();
                // Page numbers are stamped on the merged body before this call, so they count only
                // body pages. When there is no cover page, the file AddTOC returns replaces the
                // output directly.
                var tocPDF = AddTOC();
                if (options.CoverPage)
                {
                    // The cover is found by its translated section name, and the disclaimer by the
                    // literal "Disclaimer" that AddDisclaimer returns. Both are merged ahead of
                    // the contents file into the output.
                    var coverSection = options.Sections.Where(s => s.Section == Translation.GetString("chkCoverpage")).FirstOrDefault();
                    var disclaimerSection = options.Sections.Where(s => s.Section == "Disclaimer").FirstOrDefault();
                    CombineMultiplePDFs(new List<ReportSection>() { coverSection, disclaimerSection, new ReportSection { PDFFilename = tocPDF } }, options.outputFilename, false);
                }
                else { File.Copy(tocPDF, options.outputFilename, true); }
                //Bookmarks
                File.Copy(AddBookmarks(), options.outputFilename, true);
                // Each chosen node's ioLogic temp folder is deleted only after the final file is
                // written. A cancel or an exception earlier in this phase skips the cleanup.
                if (Directory.Exists(Path.Combine(calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.tempFolder, "ioLogic")))
                {
                    foreach (string node in options.nodes)
                    {
                        if (Directory.Exists(Path.Combine(calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.tempFolder, "ioLogic", node)))
                        {
                            Directory.Delete(Path.Combine(calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.tempFolder, "ioLogic", node), true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failed step, such as the merge, ends the report with its message in the status.
                statusLabel.Text += System.Environment.NewLine + e.Message;
            }
        }
        private static void CreateioLogicImages()
        {

        }
        /// <summary>
        /// Writes one fault tree appendix PDF: an optional heading and description page, then one
        /// CreateFaultTree pass per chosen node. The file is then registered as the last entry in
        /// options.AppendicesList. Any exception ends the method without registering the appendix.
        /// </summary>
        private static void CreateFTAAppendix()
        {
            try
            {
                // The file has a fixed name in the temp folder, and FileMode.Create overwrites the
                // file from an earlier run.
                string outputFile = Path.Combine(calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.tempFolder, "FTAppendix.pdf");
                using (FileStream fs = new FileStream(outputFile, FileMode.Create))
                {
                    // Pages are 850 by 1100 points, the same size AddDisclaimer uses.
                    CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
                    float width = _pdfDoc.PageSize.Width;
                    float height = _pdfDoc.PageSize.Height;

                    // The heading page is written only when a description is given; otherwise the
                    // fault trees start the document.
                    if (!string.IsNullOrEmpty(options.FTAOptions.FTADescription))
                    {
                        _pdfDoc.SetPageSize(new Rectangle(850f, 1100f));
                        _pdfDoc.SetMargins(25f, 25f, 50f, 50f);
                        _pdfDoc.NewPage();
                        Paragraph paragraph = new Paragraph();
                        paragraph.SpacingBefore = 15f;
                        // The title bar is a one-column, full-width table: a 30 pt shaded title
                        // cell, then a 30 pt blank cell that gives a gap before the text.
                        PdfPTable table = new PdfPTable(1);
                        table.WidthPercentage = 100f;
                        PdfPCell cell = new PdfPCell(CreateSelector(FontFactory.GetFont(ApplicationFont, 11f, Font.NORMAL, BaseColor.Black)).Process(Translation.rm.GetString("mnuFaultTree")));
                        cell.Border = Rectangle.NO_BORDER;
                        cell.FixedHeight = 30f;
                        cell.BackgroundColor = _color;
                        cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                        cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                        table.AddCell(cell);
                        cell = new PdfPCell(new Phrase(""));
                        cell.FixedHeight = 30f;
                        cell.Border = Rectangle.NO_BORDER;
                        table.AddCell(cell);
                        paragraph.Add(table);
                        Phrase rptPara = _contentSelectorNormal.Process(options.FTAOptions.FTADescription);
                        paragraph.Add(rptPara);

                        _pdfDoc.Add(paragraph);
                    }
                    foreach (string node in options.nodes)
                    {
                        // Node names are matched exactly, and a chosen name with no matching study
                        // node is skipped.
                        StudyNode temp = calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.Nodes.FirstOrDefault(x => x.Name.Equals(node));
                        if (temp != null)
                        {
                            CreateFaultTree(temp, _pdfDoc);
                        }
                    }
                    // The document is closed before the stream so that the writer has flushed its
                    // content to the file.
                    _pdfDoc.Close();
                    fs.Close();
                }
                Appendix app = new Appendix();
                app.Filename = outputFile;
                app.Title = Translation.rm.GetString("mnuFaultTree");
                // The order equals the count before adding, so with two appendices already listed
                // this one gets 2 and sorts last.
                app.order = options.AppendicesList.Count;
                app.FitImage = false;
                options.AppendicesList.Add(app);
            }
            catch (Exception ex)
            {
            }
        }
        private static void AddPageNumbers()
        {
            try
            {
                string targetPDF = options.outputFilename;
                // The whole file is read into memory so that the reader does not hold the file
                // open, which lets WriteAllBytes overwrite it at the end.
                byte[] bytes = File.ReadAllBytes(targetPDF);
                Font blackFont = FontFactory.GetFont(ApplicationFont, 11f, Font.NORMAL, BaseColor.Black);
                using (var stream = new MemoryStream())
                {
                    PdfReader reader = new PdfReader(bytes);
                    using (PdfStamper stamper = new PdfStamper(reader, stream))
                    {
                        int pages = reader.NumberOfPages;
                        for (int i = 1; i <= pages; i++)
                        {
                            float width = reader.GetPageSizeWithRotation(i).Width;
                            float height = reader.GetPageSizeWithRotation(i).Height;

                            // Both numbers are shifted up by one. In a 10-page file the first page
                            // reads "2 of 11" and the last "11 of 11".
                            Phrase txtPage = _contentSelectorBold.Process((i + 1).ToString() + " of " + (pages + 1).ToString());
                            //Right
                            ColumnText.ShowTextAligned(stamper.GetUnderContent(i), Element.ALIGN_RIGHT, txtPage, width - 20, 15, 0);
                            //Left
                            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                            txtPage = _contentSelectorBold.Process((fileVersionInfo.LegalCopyright));
                            ColumnText.ShowTextAligned(stamper.GetUnderContent(i), Element.ALIGN_LEFT, txtPage, 10f, 15, 0f);
                            //Center
                            string name = "lanneTec";
                            txtPage = _contentSelectorBold.Process(name);
                            // The text is left-aligned at the page's midpoint, so it begins at the
                            // centre rather than being centred on it.
                            ColumnText.ShowTextAligned(stamper.GetUnderContent(i), Element.ALIGN_LEFT, txtPage, (width) / 2, 15, 0);
                        }
                    }
                    // The bytes are taken after the stamper is disposed, so all pages are written.
                    // ToArray still works on a closed MemoryStream.
                    bytes = stream.ToArray();
                }
                File.WriteAllBytes(targetPDF, bytes);
            }
            catch (Exception e)
            {
                //Do nothing
            }
        }
        /// <summary>
        /// Writes a one-page disclaimer PDF with a shaded title bar and a text built from the cover
        /// page options. It returns the section entry that the final cover merge looks up.
        /// </summary>
        private static ReportSection AddDisclaimer()
        {
            try
            {
                string outputFile = Path.Combine(calnoVio.PHAGlobal.Abstraction.GlobalClasses.CurrentStudy.tempFolder, "Disclaimer.pdf");
                using (FileStream fs = new FileStream(outputFile, FileMode.Create))
                {
                    CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
                    float width = _pdfDoc.PageSize.Width;
                    float height = _pdfDoc.PageSize.Height;
                    _pdfDoc.SetPageSize(new Rectangle(850f, 1100f));
                    _pdfDoc.SetMargins(25f, 25f, 50f, 50f);
                    _pdfDoc.NewPage();
                    Paragraph paragraph = new Paragraph();
                    paragraph.SpacingBefore = 15f;
                    PdfPTable table = new PdfPTable(1);
                    table.WidthPercentage = 100f;
                    PdfPCell cell = new PdfPCell(CreateSelector(FontFactory.GetFont(ApplicationFont, 11f, Font.NORMAL, BaseColor.Black)).Process(Translation.rm.GetString("lblDisclaimer")));
                    cell.FixedHeight = 30f;
                    cell.BackgroundColor = _color;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    cell.Border = Rectangle.NO_BORDER;
                    table.AddCell(cell);
                    cell = new PdfPCell(new Phrase(""));
                    cell.FixedHeight = 30f;
                    cell.Border = Rectangle.NO_BORDER;
                    table.AddCell(cell);
                    paragraph.Add(table);
                    // preparedBy and clientName are joined into the text as given, so an empty
                    // value leaves a gap in the sentences.
                    Phrase rptPara = _contentSelectorNormal.Process("This report was prepared by " + options.Coverpageoptions.preparedBy + " for the account of " + options.Coverpageoptions.clientName + ". This report represents " + options.Coverpageoptions.preparedBy + "’s best judgment in light of information made available to us. Opinions in this report are based in part upon data and information provided by " + options.Coverpageoptions.clientName + " and/or " + options.Coverpageoptions.clientName + "’s advisors and affiliates. The reader is advised that " + options.Coverpageoptions.preparedBy + " has not independently verified the data or the information contained therein. This report must be read in its entirety. The reader understands that no assurances can be made that all liabilities have been identified. This report does not constitute a legal opinion. No person has been authorized by " + options.Coverpageoptions.preparedBy + " to provide any information or make any representation not contained in this report. Any use the reader makes of this report, or any reliance upon or decisions to be made upon this report are the responsibility of the reader. " + options.Coverpageoptions.preparedBy + " does not accept any responsibility for damages, if any, suffered by the reader based upon this report.");
                    paragraph.Add(rptPara);

                    _pdfDoc.Add(paragraph);
                    _pdfDoc.Close();
                    fs.Close();
                }
                // The section name must stay "Disclaimer", because CreateReportPDF finds this
                // entry by that literal string.
                return new ReportSection { PDFFilename = outputFile, Section = "Disclaimer" };
            }
            catch (Exception ex)
            {
                // On failure the entry keeps the same section name but has an empty file name, so
                // the later lookup still finds it.
                return new ReportSection { PDFFilename = "", Section = "Disclaimer" };
            }
        }
    }
}

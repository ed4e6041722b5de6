/*
 * Builds the optional project scope section of the report as a separate PDF file from two cells of
 * the workbook's ProjectInfo sheet, then stores its page count in projectScopePages.
 * GenerateProjectScope writes through the shared _pdfDoc and _writer that CreatePdfDoc prepares.
 * It adds a "Project Scope" block for the hazard scope text and a "Project Notes" block for the
 * risks text, then closes the document so GetPdfPages can reopen the file and count pages. If the
 * option is off or both cells are empty, the file is deleted; if anything fails, DiscardSectionPdf
 * cleans up and the page count becomes zero.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using Font = iTextSharp.text.Font;
using Rectangle = iTextSharp.text.Rectangle;
using Color = iTextSharp.text.BaseColor;
using Image = iTextSharp.text.Image;

namespace PHAReportGenerator
{
    public partial class PhaReportGenerator
    {
        #region variables

        /// <summary>
        /// Holds PageCorrespondance entries (start page, title, tag); this section adds one only
        /// when the notes block opens the section.
        /// </summary>
        private ArrayList _pages = new ArrayList();
        private readonly ArrayList _nodes = new ArrayList();
        /// <summary>
        /// The default page is wider than tall (1700 by 1100); the scope section switches to 850 by
        /// 1100 before each page it starts.
        /// </summary>
        private Document _pdfDoc = new Document(new Rectangle(1700, 1100));
        private readonly Color _startColor = new Color(195, 214, 155);
        public string userDefinedFile = "";
        public string userDefinedFileSubtitle = "";
        public string userDefinedFileTitle = "";
        #endregion
        #region Generate Project Scope
        private void GenerateProjectScope()
        {
           
            // FileMode.Create creates the file or empties an existing one, so a scope file always
            // exists after this point until it is deleted below.
            using (FileStream msReport = new FileStream(_reportOptions.projectScopePdf, FileMode.Create))
            {
                // The document and writer are passed by ref, so whatever CreatePdfDoc assigns to
                // them is what the rest of this method writes into.
                CreatePdfDoc(ref _pdfDoc, ref _writer, msReport, 850, 1100);

                try
                {
                    #region ProjectInfo
                    Worksheet wsProjInfo = _PHAWorkBook.Worksheets["ProjectInfo"];
                    // Cell L2's displayed text goes through GetValueIfNull with an empty default
                    // and ToString, so the length checks below always test a string.
                    string hazardScope = GetValueIfNull(wsProjInfo.Cells[2, 12].Text, "").ToString();
                    string risks = GetValueIfNull(wsProjInfo.Cells[2, 11].Text, "").ToString();
                    if (_reportOptions.IncludeProjectScope)
                    {
                        // The file is kept only when at least one text is non-empty; with both
                        // empty, the else branch deletes it.
                        if (hazardScope.Length > 0 || risks.Length > 0)
                        {
                            #region Include Hazards/Risks Scope
                            if (_reportOptions.IncludeProjectScope)
                            {
                                if (hazardScope.Length > 0)
                                {
                                    // Page size and margins are set before NewPage because
                                    // iTextSharp applies them to the next page it starts.
                                    _pdfDoc.SetPageSize(new Rectangle(850, 1100));
                                    _pdfDoc.SetMargins(25, 25, 50, 50);
                                    _pdfDoc.NewPage();
                                    var pScope = new Paragraph();
                                    pScope.SpacingBefore = 15;
                                    // One-column table: a 30-pt shaded heading cell, then a 30-pt
                                    // borderless empty cell that acts as a gap before the body
                                    // text.
                                    PdfPTable table = new PdfPTable(1);
                                    table.WidthPercentage = 100;
                                    PdfPCell cell = new PdfPCell(_titleSelectorBold.Process("Project Scope"));
                                    cell.FixedHeight = 30;
                                    cell.BackgroundColor = _color;
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                    table.AddCell(cell);
                                    cell = new PdfPCell(new Phrase(""));
                                    cell.FixedHeight = 30;
                                    cell.Border = Rectangle.NO_BORDER;
                                    table.AddCell(cell);
                                    pScope.Add(table);
                                    var nText = _contentSelectorNormal.Process(hazardScope);
                                    pScope.Add(nText);
                                    _pdfDoc.Add(pScope);
                                }
                                // The notes follow the scope block in the same page flow, so they
                                // use less spacing before (1 instead of 15).
                                if (_reportOptions.IncludeProjectScope && risks.Length > 0)
                                {
                                    // Without scope text, the notes block starts the section: it
                                    // opens its own page and records the section's start page in
                                    // _pages. With scope text, no entry is added here.
                                    if (hazardScope.Length == 0)
                                    {
                                        _pdfDoc.SetPageSize(new Rectangle(850, 1100));
                                        _pdfDoc.SetMargins(25, 25, 50, 50);
                                        _pdfDoc.NewPage();
                                        var correspondanceTable = new PageCorrespondance();
                                        // Read after NewPage, this is the number of the page the
                                        // notes begin on.
                                        correspondanceTable.StartPage = _writer.CurrentPageNumber;
                                        correspondanceTable.Title = "Project Scope";
                                        correspondanceTable.Tag = "ProjectInfo";
                                        _pages.Add(correspondanceTable);
                                    }
                                    var pScope = new Paragraph();
                                    pScope.SpacingBefore = 1;
                                    PdfPTable table = new PdfPTable(1);
                                    table.WidthPercentage = 100;
                                    PdfPCell cell = new PdfPCell(_titleSelectorBold.Process("Project Notes"));
                                    cell.FixedHeight = 30;
                                    cell.BackgroundColor = _color;
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                    table.AddCell(cell);
                                    cell = new PdfPCell(new Phrase(""));
                                    cell.FixedHeight = 30;
                                    cell.Border = Rectangle.NO_BORDER;
                                    table.AddCell(cell);
                                    pScope.Add(table);
                                    var nText = _contentSelectorNormal.Process(risks);
                                    pScope.Add(nText);
                                    _pdfDoc.Add(pScope);

                                }
                            }
                            #endregion
                            #region Close/Move Project Info
                            // The document and stream must be closed before GetPdfPages opens the
                            // same file with PdfReader; the using block's later dispose of the
                            // closed stream does no harm.
                            _pdfDoc.Close();
                            msReport.Close();
                            projectScopePages = GetPdfPages(_reportOptions.projectScopePdf);

                            #endregion
                        }
                        else
                        {
                            // The stream is closed before the delete so the file is not held
                            // open.
                            msReport.Close();
                            System.IO.File.Delete(_reportOptions.projectScopePdf);
                        }
                    }
                    else //delete project scope file
                    {
                        // Option off: the empty file just created is removed, and
                        // projectScopePages is left unchanged.
                        msReport.Close();
                        System.IO.File.Delete(_reportOptions.projectScopePdf);
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    //was not able to add (problem with the data); the partial file is removed
                    DiscardSectionPdf(ex, msReport, _reportOptions.projectScopePdf);
                    // The file was deleted, so the section counts as zero pages.
                    projectScopePages = 0;
                }
            }
        }

        /// <summary>
        /// After a section failed: traces the exception, closes the document if it is still open,
        /// closes the section's stream and deletes its partial file.
        /// </summary>
        private void DiscardSectionPdf(Exception ex, Stream stream, string pdf)
        {
            Trace.WriteLine(ex);
            // A failure while closing is traced and swallowed, so the stream is still closed and
            // the partial file still deleted.
            try
            {
                // The check skips Close when the document was already closed before the failure
                // happened.
                if (_pdfDoc.IsOpen())
                    _pdfDoc.Close();
            }
            catch (Exception closeEx)
            {
                Trace.WriteLine(closeEx);
            }
            stream.Close();
            File.Delete(pdf);
        }
        internal static int GetPdfPages(string pdf)
        {
            // Starts at 1, so a file that cannot be read reports one page, not zero. For example,
            // a missing file makes PdfReader throw, and 1 is returned.
            int pageUsageCounter = 1;
            try
            {
                var count = new PdfReader(pdf);
                pageUsageCounter = count.NumberOfPages;
                // Closing the reader releases the file.
                count.Close();
            }
            catch
            {
                //unable to retrieve pages (something went wrong w/file).
            }
            return pageUsageCounter;
        }

        /// <summary>
        /// Searches only the first column for a cell whose whole value equals NodeName,
        /// case-insensitively (MatchCase is false). Find returns null when nothing matches, and any
        /// exception from the Excel call yields false.
        /// </summary>
        internal bool isNode(Worksheet wsNodes, string NodeName)
        {
            try
            {
                return (wsNodes.Columns[1, Type.Missing].Find(NodeName, Type.Missing, XlFindLookIn.xlValues, XlLookAt.xlWhole, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false, Type.Missing, Type.Missing) != null);
            }
            catch (Exception)
            {
                return false;
            }


        }
        #endregion
    }
}

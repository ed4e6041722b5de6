/*
 * Builds two standalone PDF sections with iTextSharp, each written to its own file path from
 * _reportOptions: a landscape node summary table and a portrait team experience table. Both
 * methods reuse the shared _pdfDoc and _writer fields through CreatePdfDoc, so they are meant to
 * run one at a time, since each replaces and then closes that shared document. After closing its
 * document, each method reads its finished file back with GetPdfPages and stores the result in a
 * field for later use. Data rows in both tables alternate between a pale green and a white
 * background.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using DevExpress.Spreadsheet;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ContentAlignment = System.Drawing.ContentAlignment;

namespace PHAReportGenerator
{
    public partial class PhaReportGenerator
    {
        /// <summary>
        /// Runs only when IncludeNodeSummary is set. The body rows come from _nodes, one row per
        /// node, with each optional column filled by getNodeInfo. The tables argument is read only
        /// for its count.
        /// </summary>
        private void GenerateNodeSummary(ArrayList tables)
        {
            if (_reportOptions.IncludeNodeSummary)
            {
                // FileMode.Create creates the file if it is missing. If it already exists, its
                // old bytes are discarded.
                using (var fs = new FileStream(_reportOptions.nodeSummaryPdf, FileMode.Create))
                {
                    // The document is created with portrait dimensions. Page size and margins are
                    // then switched to 1100 by 850 landscape before NewPage, so the content pages
                    // of this section use the landscape layout.
                    CreatePdfDoc(ref _pdfDoc, ref _writer, fs,850, 1100);
                    float pw = _pdfDoc.PageSize.Width;
                    float ph = _pdfDoc.PageSize.Height;
                    _pdfDoc.SetPageSize(new Rectangle(1100, 850));
                    _pdfDoc.SetMargins(25, 25, 60, 50);
                    _pdfDoc.NewPage();

                    // The entry in _pages records the page number where this section starts, as
                    // counted by the writer of this file, under the tag "NodeSummary". It is read
                    // after NewPage so it refers to the page that holds the table.
                    var cr = new PageCorrespondance();
                    cr.StartPage = _writer.CurrentPageNumber;
                    cr.Title = "Node Summary";
                    cr.Tag = "NodeSummary";
                    _pages.Add(cr);
                    Paragraph p = new Paragraph();
                    p.SpacingBefore = 15;
                    PdfPTable titleTable = new PdfPTable(1);
                    titleTable.WidthPercentage = 100; 
                    PdfPCell title = new PdfPCell(_titleSelectorBold.Process("Node Summary"));
                    title.FixedHeight = 30;
                    title.BackgroundColor = _color;
                    title.HorizontalAlignment = Element.ALIGN_CENTER;
                    title.VerticalAlignment = Element.ALIGN_MIDDLE;
                    // Header cells use this green background. Body rows get their own colors in
                    // the loop below.
                    var backgroundColor = new BaseColor(195, 214, 155);
                    
                    int numRiskSummData = tables.Count;
                    // The column count starts at 1 for the always-present "Node #" column and adds
                    // one for each enabled optional column. For example, with only Description and
                    // Unit enabled, cols becomes 3.
                    int cols = 1;
                    if (_reportOptions.RiskSummaryColumns.ShowDescription)
                    {
                        cols++;
                    }
                    
                    if (_reportOptions.RiskSummaryColumns.ShowDesign)
                    {
                        cols++;
                    }
                    
                    if (_reportOptions.RiskSummaryColumns.ShowDrawing)
                    {
                        cols++;
                    }
                    
                    if (_reportOptions.RiskSummaryColumns.ShowEquipment)
                    {
                        cols++;
                    }
                    
                    if (_reportOptions.RiskSummaryColumns.ShowUnit)
                    {
                        cols++;
                    }

                    // If no optional column is enabled, Description is forced on so the table has
                    // two columns. This writes back into _reportOptions, so the change persists
                    // for any later code that reads these flags.
                    if (cols == 1)
                    {
                        cols++;
                        _reportOptions.RiskSummaryColumns.ShowDescription = true;
                    }

                    PdfPTable table = new PdfPTable(cols); 
                    
                    // The first three rows are the title row, the spacer row and the column header
                    // row. Marking them as header rows makes iText repeat all three at the top of
                    // each page when the table breaks across pages.
                    table.HeaderRows = 3; 
                    // The widths are relative. The node column gets 7, middle columns get 15, and
                    // the last column is overwritten to 25. With cols = 3 that gives 7, 15 and 25
                    // out of 47. With cols = 2 it gives 7 and 25. SetWidths needs exactly cols
                    // entries.
                    int[] widths = new int[cols];
                    widths[0] = 7;
                    for (int i = 1; i < cols; i++)
                    {
                        widths[i] = 15; 
                    }

                    widths[cols- 1] = 25;
                    table.SetWidths(widths);
                    title.Colspan = cols;
                    table.AddCell(title);
                    backgroundColor = new BaseColor(195, 214, 155);
                    // This blank, borderless cell spans all columns and adds 50 points of space
                    // between the title and the column headers.
                    var space = new PdfPCell(new Phrase(""));
                    space.Colspan = cols;
                    space.FixedHeight = 50;
                    space.Border = 0;
                    table.AddCell(space);
                    var cell = new PdfPCell(new Phrase("Node #"));
                    cell.Colspan = 1;
                    cell.FixedHeight = 20;
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    // Border 15 is the sum of the top, bottom, left and right flags, so each cell
                    // is boxed on all four sides.
                    cell.Border = 15;
                    cell.BackgroundColor = backgroundColor;
                    table.AddCell(cell);
                    // The header cells are added in the order Description, Drawing, System (Unit),
                    // Equipment, Design. The data loop below adds cells in that same order.
                    // Because cells fill the table left to right, changing one order without the
                    // other would put values under the wrong headings.
                    if (_reportOptions.RiskSummaryColumns.ShowDescription)
                    {
                        cell = new PdfPCell(new Phrase("Description"));
                        cell.Colspan = 1;
                        cell.FixedHeight = 20;
                        cell.HorizontalAlignment = Element.ALIGN_LEFT;
                        cell.Border = 15;
                        cell.BackgroundColor = backgroundColor;
                        table.AddCell(cell);
                    }

                    if (_reportOptions.RiskSummaryColumns.ShowDrawing)
                    {
                        cell = new PdfPCell(new Phrase("Drawing Numbers"));
                        cell.Colspan = 1;
                        cell.FixedHeight = 20;
                        cell.HorizontalAlignment = Element.ALIGN_LEFT;
                        cell.Border = 15;
                        cell.BackgroundColor = backgroundColor;
                        table.AddCell(cell);
                    }
                   
                    if (_reportOptions.RiskSummaryColumns.ShowUnit)
                    {
                        cell = new PdfPCell(new Phrase("System"));
                        cell.Colspan = 1;
                        cell.FixedHeight = 20;
                        cell.HorizontalAlignment = Element.ALIGN_LEFT;
                        cell.Border = 15;
                        cell.BackgroundColor = backgroundColor;
                        table.AddCell(cell);
                    }

                    if (_reportOptions.RiskSummaryColumns.ShowEquipment)
                    {  
                        cell = new PdfPCell(new Phrase("Equipment/Lines"));
                        cell.Colspan = 1;
                        cell.FixedHeight = 20;
                        cell.HorizontalAlignment = Element.ALIGN_LEFT;
                        cell.Border = 15;
                        cell.BackgroundColor = backgroundColor;
                        table.AddCell(cell);
                    }

                    if (_reportOptions.RiskSummaryColumns.ShowDesign)
                    {
                        cell = new PdfPCell(new Phrase("Design Intent"));
                        cell.Colspan = 1;
                        cell.FixedHeight = 20;
                        cell.HorizontalAlignment = Element.ALIGN_LEFT;
                        cell.Border = 15;
                        cell.BackgroundColor = backgroundColor;
                        table.AddCell(cell);
                    }

                    // The index starts at 2, so the first node row takes the else branch and is
                    // white. The second row is pale green, the third is white again, and so on.
                    int dataSummaryIndex = 2;
                    for (int row = 0; row < _nodes.Count; row++)
                    {
                        if (dataSummaryIndex == 1)
                        {
                            dataSummaryIndex = 2;
                            backgroundColor = new BaseColor(247, 249, 242);
                        }
                        else
                        {
                            dataSummaryIndex = 1;
                            backgroundColor = new BaseColor(255, 255, 255);
                        }

                        // The node number cell strips "Node " from the node's text, so "Node 3"
                        // shows as "3". The lookups below still pass the full, unstripped text to
                        // getNodeInfo.
                        cell = new PdfPCell(new Phrase(_nodes[row].ToString().Replace("Node ","")));
                        cell.FixedHeight = 20;
                        cell.Border = 15;
                        cell.BackgroundColor = backgroundColor;
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                        table.AddCell(cell);
                        if (_reportOptions.RiskSummaryColumns.ShowDescription)
                        {
                            // getNodeInfo is called with the full node text and a field name. Its
                            // string is turned into a phrase by _contentSelectorNormal. These
                            // cells set no FixedHeight, so they grow with long text, unlike the
                            // node number cell.
                            var val = getNodeInfo(_nodes[row].ToString(), "Description");
                            var phrase = _contentSelectorNormal.Process(val);
                            cell = new PdfPCell(phrase);
                            cell.Border = 15;
                            cell.BackgroundColor = backgroundColor;
                            cell.HorizontalAlignment = Element.ALIGN_LEFT;
                            table.AddCell(cell);
                        }

                        if (_reportOptions.RiskSummaryColumns.ShowDrawing)
                        {
                            var val = getNodeInfo(_nodes[row].ToString(), "Drawing");
                            var phrase = _contentSelectorNormal.Process(val);
                            cell = new PdfPCell(phrase);
                            cell.Border = 15;
                            cell.BackgroundColor = backgroundColor;
                            cell.HorizontalAlignment = Element.ALIGN_LEFT;
                            table.AddCell(cell);
                        }
                        
                        if (_reportOptions.RiskSummaryColumns.ShowUnit)
                        {
                            var val = getNodeInfo(_nodes[row].ToString(), "Unit");
                            var phrase = _contentSelectorNormal.Process(val);
                            cell = new PdfPCell(phrase);
                            cell.Border = 15;
                            cell.BackgroundColor = backgroundColor;
                            cell.HorizontalAlignment = Element.ALIGN_LEFT;
                            table.AddCell(cell);
                        }
                        
                        if (_reportOptions.RiskSummaryColumns.ShowEquipment)
                        {
                            var val = getNodeInfo(_nodes[row].ToString(), "Equipment");
                            var phrase = _contentSelectorNormal.Process(val);
                            cell = new PdfPCell(phrase);
                            cell.Border = 15;
                            cell.BackgroundColor = backgroundColor;
                            cell.HorizontalAlignment = Element.ALIGN_LEFT;
                            table.AddCell(cell);
                        }

                        if (_reportOptions.RiskSummaryColumns.ShowDesign)
                        {
                            var val = getNodeInfo(_nodes[row].ToString(), "Design");
                            var phrase = _contentSelectorNormal.Process(val);
                            cell = new PdfPCell(phrase);
                            cell.Border = 15;
                            cell.BackgroundColor = backgroundColor;
                            cell.HorizontalAlignment = Element.ALIGN_LEFT;
                            table.AddCell(cell);
                        }
                    }

                    // The whole table is added at once, and iText splits it across landscape pages
                    // as needed. Closing the document completes the PDF, and the stream is closed
                    // before GetPdfPages reopens the file by path, so the reader sees the finished
                    // bytes.
                    _pdfDoc.Add(table);
                    _pdfDoc.Close();
                    fs.Close();
                    // The pages read back from the closed file are kept in nodeSummaryPages for
                    // later use.
                    nodeSummaryPages = GetPdfPages(_reportOptions.nodeSummaryPdf);
                }
            }
        }

        /// <summary>
        /// Runs only when both IncludeAttendance and IncludeTeamExperience are set. The rows come
        /// from the "TeamExperience" table of the dataset that GenerateOverAllAttendanceDataSet
        /// builds from _nodes.
        /// </summary>
        private void GenerateAttendanceWithExperience()
        {
            if (_reportOptions.IncludeAttendance && _reportOptions.IncludeTeamExperience)
            {
                // As with the node summary, Create creates the file if it is missing and discards
                // any existing content.
                using (var fs = new FileStream(_reportOptions.attendanceExperiencePdf, FileMode.Create))
                {
                    // The document is opened before the method knows whether there is any data.
                    // The empty-data branch at the end handles the file that has already been
                    // created.
                    CreatePdfDoc(ref _pdfDoc, ref _writer, fs,850, 1100);
                    float pw = _pdfDoc.PageSize.Width;
                    float ph = _pdfDoc.PageSize.Height;

                    // The dataset is expected to contain a table named "TeamExperience".
                    // DataTableCollection returns null for an unknown name, and the Rows access
                    // below relies on that table being present.
                    DataTable tsAttendance = GenerateOverAllAttendanceDataSet(_nodes).Tables["TeamExperience"];
                    
                    if (tsAttendance.Rows.Count > 0)
                    {
                        // This section stays in portrait, 850 by 1100, with a top margin 10 points
                        // smaller than the node summary's.
                        _pdfDoc.SetPageSize(new Rectangle(850, 1100));
                        _pdfDoc.SetMargins(25, 25, 50, 50);
                        _pdfDoc.NewPage();
                        
                        // The title table, the second one-column table and the main table are
                        // gathered into this paragraph. The paragraph is then added to the
                        // document in one call at the end.
                        Paragraph outerParagraph = new Paragraph();
                        outerParagraph.SpacingBefore = 1;
                        PdfPTable titleTable = new PdfPTable(1);
                        titleTable.WidthPercentage = 100;
                        PdfPCell title = new PdfPCell(_titleSelectorBold.Process("Team Experience"));
                        title.FixedHeight = 30;
                        title.BackgroundColor = _color;
                        title.HorizontalAlignment = Element.ALIGN_CENTER;
                        title.VerticalAlignment = Element.ALIGN_MIDDLE;
                        titleTable.AddCell(title);
                        
                        // A borderless spacer row 10 points high separates the title bar from the
                        // table below it.
                        var space = new PdfPCell(new Phrase(""));
                        space.FixedHeight = 10;
                        space.Border= 0;
                        titleTable.AddCell(space);
                        outerParagraph.Add(titleTable);
                        
                        PdfPTable resultMeetingTitleTable = new PdfPTable(1);
                        resultMeetingTitleTable.WidthPercentage = 100; 
                        var phrase = _contentSelectorNormal.Process("");
                        outerParagraph.Add(resultMeetingTitleTable);
                    
                        // Five columns with relative widths of 15, 30, 10, 30 and 10 out of 95.
                        // The two descriptive text columns each get about twice the name column's
                        // width, and the two year columns get about a third of it.
                        PdfPTable table = new PdfPTable(5);
                        table.WidthPercentage = 100;
                        var backgroundColor = new BaseColor(195, 214, 155);
                        int[] widths = new int[5];
                        widths[0]= 15;
                        widths[1]= 30;
                        widths[2] =10;
                        widths[3] = 30;
                        widths[4] =10;
                        table.SetWidths(widths);
                        table.HorizontalAlignment = Element.ALIGN_LEFT;

                        // Header cells here use the bold title selector rather than a plain
                        // Phrase. HeaderRows is left at its default of zero, so this header row
                        // appears only where the table starts and is not repeated on later pages.
                        var cell = new PdfPCell(_titleSelectorBold.Process("Name"));
                        cell.Border = 15;
                        cell.BackgroundColor = backgroundColor;
                        table.AddCell(cell);
                   
                        cell = new PdfPCell(_titleSelectorBold.Process("Overall Experience in an Industrial Setting"));
                        cell.Border = 15;
                        cell.HorizontalAlignment = Element.ALIGN_LEFT;
                        cell.BackgroundColor = backgroundColor;
                        table.AddCell(cell);
                    
                        cell = new PdfPCell(_titleSelectorBold.Process("Overall Years of Experience"));
                        cell.Border = 15;
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                        cell.BackgroundColor = backgroundColor;
                        table.AddCell(cell);
                        
                        cell = new PdfPCell(_titleSelectorBold.Process("Specific Experience with Unit to be Studied"));
                        cell.Border = 15;
                        cell.HorizontalAlignment = Element.ALIGN_LEFT;
                        cell.BackgroundColor = backgroundColor;
                        table.AddCell(cell);
                   
                        cell = new PdfPCell(_titleSelectorBold.Process("Specific Unit Experience Years"));
                        cell.Border = 15;
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                        cell.BackgroundColor = backgroundColor;
                  
                        table.AddCell(cell);
                        // Unlike the node summary, the index starts at 1 here, so the first data
                        // row is pale green and the second is white.
                        int dataSummaryIndex = 1;
                        foreach (DataRow r in tsAttendance.Rows)
                        {
                            if (dataSummaryIndex == 1)
                            {
                                dataSummaryIndex = 2;
                                backgroundColor = new BaseColor(247, 249, 242);
                            }
                            else
                            {
                                dataSummaryIndex = 1;
                                backgroundColor = new BaseColor(255, 255, 255);
                            }
                            // Each column is read by name, so the DataTable must contain the
                            // columns Name, OverallExperience, OverallYears, UnitExperience and
                            // UnitExperienceYears, or the DataRow indexer throws. A DBNull value
                            // prints as an empty string.
                            phrase = _contentSelectorNormal.Process(r["Name"].ToString().ToString());
                            cell = new PdfPCell(phrase);
                            cell.Border = 15;
                            cell.BackgroundColor = backgroundColor;
                            table.AddCell(cell);
                    
                            phrase = _contentSelectorNormal.Process(r["OverallExperience"].ToString());
                            cell = new PdfPCell(phrase);
                            cell.Border = 15;
                            cell.HorizontalAlignment = Element.ALIGN_LEFT;
                            cell.BackgroundColor = backgroundColor;
                            table.AddCell(cell);
                    
                            // The year values are centered, matching the centered "Overall Years
                            // of Experience" header above them.
                            phrase = _contentSelectorNormal.Process(r["OverallYears"].ToString());
                            cell = new PdfPCell(phrase);
                            cell.Border = 15;
                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                            cell.BackgroundColor = backgroundColor;
                            table.AddCell(cell);
                        
                            phrase = _contentSelectorNormal.Process(r["UnitExperience"].ToString());
                            cell = new PdfPCell(phrase);
                            cell.Border = 15;
                            cell.HorizontalAlignment = Element.ALIGN_LEFT;
                            cell.BackgroundColor = backgroundColor;
                            table.AddCell(cell);
                   
                            phrase = _contentSelectorNormal.Process(r["UnitExperienceYears"].ToString());
                            cell = new PdfPCell(phrase);
                            cell.Border = 15;
                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                            cell.BackgroundColor = backgroundColor;
                  
                            table.AddCell(cell);
                        }
                        // The table goes into the paragraph after the two title-area tables, so it
                        // prints below them. The document is then closed and the stream released
                        // before GetPdfPages reads the file.
                        outerParagraph.Add(table);
                        _pdfDoc.Add(outerParagraph);
                        _pdfDoc.Close();
                        fs.Close();
                        // The pages read back from the finished file are stored in
                        // attendanceExperiencePages.
                        attendanceExperiencePages = GetPdfPages(_reportOptions.attendanceExperiencePdf);
                    }
                    else
                    {
                        // With no attendance rows, the file that was already created is closed and
                        // deleted, so no empty section file remains. attendanceExperiencePages is
                        // not assigned on this path.
                        fs.Close();
                        System.IO.File.Delete(_reportOptions.attendanceExperiencePdf);
                    }
                }
            }
        }
    }
}

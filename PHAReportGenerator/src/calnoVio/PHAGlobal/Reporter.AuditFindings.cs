/*
 * Builds three PDF sections of a study report from the selected nodes' worksheets and the study's
 * Category lookup table. The first is a per-category listing of matching sheet rows, the second a
 * grid counting rows per node and category with a Total row, and the third a table of team members
 * per protocol. Each builder re-initialises the shared _pdfDoc and _writer through CreatePdfDoc
 * and writes a fixed-name PDF into the study's temp folder. It then returns a ReportSection
 * holding that path and a translated section title. When an exception is caught, the builder
 * returns a ReportSection whose file name is empty. GetAuditColNum maps a merged column name back
 * to a zero-based sheet column for the detailed listing.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;

using iText = iTextSharp.text;
using ExcelApp = DevExpress.Spreadsheet;
using iTextPDF = iTextSharp.text.pdf;
using calnoVio.PHAGlobal.Abstraction;
using calnoVio.PHAGlobal.HelperClasses;
using System.Text;
using calnoVio.PHAGlobal.Classes;


namespace calnoVio.PHAGlobal
{
    public static partial class Reporter
    {
        /// <summary>
        /// Writes DetailedSummary.pdf with one table per category row of the lookup table. Each
        /// table lists the sheet rows of every selected node whose category cell equals that
        /// category's Description. A category with no matching rows adds no table.
        /// </summary>
        private static ReportSection CreateDetailedFindings()
        {
            try
            {
                // FileMode.Create truncates an existing file, so each call replaces the previous
                // DetailedSummary.pdf in the temp folder.
                var tmpFile = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "DetailedSummary.pdf");

                using (var fs = new FileStream(tmpFile, FileMode.Create))
                {
                    _pdfDoc.SetPageSize(new iText.Rectangle(Reporter.options.Paperoptions.PaperWidth, Reporter.options.Paperoptions.PaperHeight));
                    // Margins are 50 points on each side, set on the shared document before
                    // CreatePdfDoc binds it to the new stream.
                    _pdfDoc.SetMargins(50, 50, 50, 50);
                    CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
                    var width = Reporter.options.Paperoptions.PaperWidth;
                    var height = Reporter.options.Paperoptions.PaperHeight;
                    var tmpDataSet = new DataSet();
                    var dt = new DataTable();
                    // The column sets of all selected nodes are merged into dt for the category
                    // loop below. Protocol and Audit always come first, and the per-node columns
                    // start at index 2.
                    foreach (var ele in options.nodes)
                    {
                        // First throws when no node has the selected name. The catch below then
                        // returns the section with an empty file name.
                        var node = GlobalClasses.CurrentStudy.Nodes.First(x => x.Name.Equals(ele));
                        if (dt.Columns.Count == 0)
                        {
                            dt.Columns.Add(new DataColumn() { ColumnName = "Protocol" });
                            dt.Columns.Add(new DataColumn() { ColumnName = "Audit" });
                        }
                        foreach (var item in node.Columns)
                        {
                            // This skips a name already added by an earlier node, the column named
                            // "#", and the category column itself, since the output is already
                            // split by category. Example: node A with Cause and Effect and node B
                            // with Cause and Safeguard give Protocol, Audit, Cause, Effect,
                            // Safeguard.
                            if (!dt.Columns.Contains(item.Name) && !item.Name.Equals("#") && item.Usage != (int)NodeColumn.BuiltInUsages.Category)
                            {
                                // A numbered column gets a companion "Name #" column placed just
                                // before it. GetAuditColNum maps that companion to the sheet
                                // column directly left of the named one.
                                if (item.Numbering)
                                    dt.Columns.Add(new DataColumn() { ColumnName = item.Name + " #" });

                                dt.Columns.Add(new DataColumn() { ColumnName = item.Name });
                            }
                        }
                    }
                    // One dt is reused for every category: its rows are cleared and its name set
                    // to the Description, while its merged column set stays the same.
                    foreach (DataRow cat in GlobalClasses.CurrentStudy.LookupData.Tables["Category"].Rows)
                    {
                        dt.Rows.Clear();
                        dt.TableName = cat["Description"].ToString();
                        foreach (var ele in options.nodes)
                        {
                            var sheet = GlobalClasses.CurrentStudy.book.Worksheets[ele];
                            var node = GlobalClasses.CurrentStudy.Nodes.First(x => x.Name.Equals(ele));
                            // Only the first category-usage column of the node is read. A node
                            // without one contributes no rows to any category.
                            var category = node.Columns.Where(x => x.Usage == (int)NodeColumn.BuiltInUsages.Category).FirstOrDefault();
                            if (category != null)
                            {
                                int lastUsedRow = SheetManagement.GetLastUsedRowInSheet(GlobalClasses.CurrentStudy.book, sheet.Index);
                                // Rows 0 through the last used row, inclusive, are scanned.
                                for (int i = 0; i <= lastUsedRow; i++)
                                {
                                    // A row is taken only when its category cell text equals the
                                    // Description exactly and case-sensitively. category.location
                                    // - 1 is the same location-to-index shift that GetAuditColNum
                                    // applies.
                                    if (SheetManagement.GetCellTextFromSheet(GlobalClasses.CurrentStudy.book, sheet.Index, i, category.location - 1).Equals(cat["Description"].ToString()))
                                    {
                                        var dr = dt.NewRow();
                                        dr["Protocol"] = node.Name;
                                        dr["Audit"] = node.TemplateType;
                                        // Each merged column is filled from this node's sheet only
                                        // when the node has a column of that name. Otherwise the
                                        // value stays DBNull and prints as an empty string.
                                        foreach (DataColumn element in dt.Columns)
                                            if (!element.ColumnName.Equals("Protocol") && !element.ColumnName.Equals("Audit"))
                                            {
                                                element.ColumnName.Contains("#");
                                                var index = GetAuditColNum(element.ToString(), node);
                                                // GetAuditColNum returns -1 when the node has no
                                                // such column, so those cells are left empty.
                                                if (index >= 0)
                                                {
                                                    // The text comes from the row that
                                                    // GetCellStartRowInSheet reports for row i and
                                                    // column index + 1, not from row i directly.
                                                    int numberRowIndex = SheetManagement.GetCellStartRowInSheet(GlobalClasses.CurrentStudy.book, sheet.Index, index + 1, i);
                                                    dr[element] = SheetManagement.GetCellTextFromSheet(GlobalClasses.CurrentStudy.book, sheet.Index, numberRowIndex, index);
                                                }
                                            }
                                        dt.Rows.Add(dr);
                                    }
                                }
                            }
                        }
                        // A copy is stored, so clearing dt for the next category does not empty
                        // the stored table.
                        tmpDataSet.Tables.Add(dt.Copy());
                        if (dt.Copy().Rows.Count > 0)
                        {
                            var paragraph = new iText.Paragraph();
                            paragraph.SpacingAfter = 25f;
                            var titleTable = new iTextPDF.PdfPTable(1);
                            titleTable.WidthPercentage = 100f;

                            // Border 15 is the iText box value (top 1 + bottom 2 + left 4 + right
                            // 8), which outlines the title cell on all four sides.
                            var vcell = new iTextPDF.PdfPCell(_titleSelectorBold.Process("Category : " + dt.TableName));
                            vcell.FixedHeight = 30f;
                            vcell.VerticalAlignment = Element.ALIGN_MIDDLE;
                            vcell.HorizontalAlignment = Element.ALIGN_CENTER;
                            vcell.Border = 15;
                            titleTable.AddCell(vcell);

                            paragraph.Add(titleTable);

                            var rTable = new iTextPDF.PdfPTable(dt.Columns.Count);
                            rTable.WidthPercentage = 100;
                            // Widths are relative units. Protocol and Audit get 15 each, any
                            // column whose name contains "#" gets 20, and all other columns get
                            // 30. Example: Protocol, Audit, Cause #, Cause sum to 80, which gives
                            // 18.75%, 18.75%, 25% and 37.5% of the page width.
                            int[] widths = new int[dt.Columns.Count];
                            widths[0] = 15;
                            widths[1] = 15;
                            for (int i = 2; i < widths.Length; i++)
                            {
                                if (dt.Columns[i].ColumnName.Contains("#"))
                                    widths[i] = 20;
                                else
                                    widths[i] = 30;
                            }

                            rTable.SetWidths(widths);

                            // iText fills a PdfPTable cell by cell, left to right. The column
                            // names therefore form the first row, and each DataRow then adds one
                            // cell per column.
                            foreach (DataColumn item in dt.Columns)
                            {
                                var cell = new iTextPDF.PdfPCell(_contentSelectorBold.Process(item.ColumnName));
                                cell.VerticalAlignment = Element.ALIGN_TOP;
                                cell.HorizontalAlignment = 5;
                                rTable.AddCell(cell);
                            }
                            foreach (DataRow row in dt.Rows)
                            {
                                foreach (DataColumn item in dt.Columns)
                                {
                                    var cell = new iTextPDF.PdfPCell(_contentSelectorNormal.Process(row[item].ToString()));
                                    cell.HorizontalAlignment = Element.ALIGN_LEFT;
                                    cell.VerticalAlignment = Element.ALIGN_TOP;
                                    rTable.AddCell(cell);
                                }
                            }

                            paragraph.Add(rTable);
                            _pdfDoc.Add(paragraph);
                        }
                        // NewPage follows every category, so each category table that is written
                        // starts on a fresh page.
                        _pdfDoc.NewPage();
                    }
                    // Closing the document finishes the PDF before the stream is closed and the
                    // path is returned.
                    _pdfDoc.Close();
                    fs.Close();
                }
                return new ReportSection() { PDFFilename = tmpFile, Section = Translation.GetString("chkDetailedFinding") };
            }
            catch (Exception Ex)
            {

                return new ReportSection() { PDFFilename = "", Section = Translation.GetString("chkDetailedFinding") };
            }
        }

        /// <summary>
        /// Returns the zero-based sheet column for a merged column name within node sn, or -1 when
        /// sn has no column of that name. A name ending in " #" selects the column just left of the
        /// named one. Example: "Cause" at location 5 gives 4, "Cause #" gives 3, and an unknown
        /// name gives -1.
        /// </summary>
        private static int GetAuditColNum(string colName, StudyNode sn)
        {
            string column = colName;

            bool isRisk = false;
            if (column.EndsWith(" #"))
            {
                isRisk = true;
                // The trailing " #" is removed before matching against the column names.
                column = column.Substring(0, column.Length - 2);
            }

            // Only the first column whose name matches exactly, including case, is used.
            var issueColNum = sn.Columns.Where(x => x.Name.Equals(column)).FirstOrDefault();
            if (issueColNum != null)
            {
                if (isRisk)
                    return issueColNum.location - 2;

                return issueColNum.location - 1;
            }
            return -1;
        }

        /// <summary>
        /// Writes FindingSummary.pdf as a grid with one row per selected node and one column per
        /// category. Each cell counts the cells in that node's category column whose text matches
        /// the category Description, ignoring case. A final Total row sums each category over the
        /// selected nodes.
        /// </summary>
        private static ReportSection CreateFindingSummary()
        {
            try
            {
                var tmpFile = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "FindingSummary.pdf");

                using (var fs = new FileStream(tmpFile, FileMode.Create))
                {
                    CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
                    var width = _pdfDoc.PageSize.Width;
                    var height = _pdfDoc.PageSize.Height;
                    _pdfDoc.SetPageSize(new iText.Rectangle(850f, 1100f));
                    _pdfDoc.SetMargins(50f, 50f, 50f, 50f);
                    _pdfDoc.NewPage();

                    // The Category lookup table supplies both the column headers and the values
                    // that are counted.
                    DataTable dt = GlobalClasses.CurrentStudy.LookupData.Tables["Category"];

                    // With no category table or no category rows, nothing is written and the
                    // section is reported as failed.
                    if (dt == null || dt.Rows.Count == 0)
                        return new ReportSection() { PDFFilename = "", Section = Translation.GetString("chkFindingSummary") };
                    if (dt != null)
                    {
                        int catCount = dt.Rows.Count;
                        if (catCount > 0)
                        {
                            PdfPTable table = new PdfPTable(catCount + 1);
                            table.SpacingBefore = 15f;
                            table.WidthPercentage = 100f;
                            // HeaderRows = 1 makes iText repeat the header row on each page the
                            // grid spans.
                            table.HeaderRows = 1;

                            // The first column takes 40 relative units, and the categories share
                            // 60 by integer division. Example: 4 categories give 40, 15, 15, 15,
                            // 15. 7 categories give 8 each for a sum of 96, and the widths still
                            // scale to the full table width.
                            int[] widths = new int[catCount + 1];
                            for (int i = 0; i < widths.Length; i++)
                            {
                                if (i == 0)
                                    widths[i] = 40;
                                else
                                    widths[i] = 60 / catCount;
                            }

                            table.SetWidths(widths);

                            // Header cells use bold white text on the product color returned by
                            // PrinterHelper.
                            var font = FontFactory.GetFont(ApplicationFont, 11, iText.Font.BOLD, iText.BaseColor.White);
                            var tblHeaderCl = PrinterHelper.GetProductColor();

                            PdfPCell cell = new PdfPCell(new Phrase("Protocol", font));
                            cell.FixedHeight = 30;
                            cell.BackgroundColor = tblHeaderCl;
                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                            cell.HorizontalAlignment = Element.ALIGN_CENTER;

                            table.AddCell(cell);
                            foreach (DataRow dr in dt.Rows)
                            {
                                cell = new PdfPCell(new Phrase(dr["Description"].ToString(), font));
                                cell.FixedHeight = 30;
                                cell.BackgroundColor = tblHeaderCl;
                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                table.AddCell(cell);
                            }

                            // backGroundColor records the shade of the last written row. Starting
                            // at 2 makes the first node row white, and later rows alternate with
                            // gray (209, 209, 224).
                            var backGroundColor = 2;
                            foreach (var ele in options.nodes)
                            {
                                if (backGroundColor == 1)
                                {
                                    backGroundColor = 2;
                                    tblHeaderCl = new iText.BaseColor(209, 209, 224);
                                }
                                else
                                {
                                    backGroundColor = 1;
                                    tblHeaderCl = new iText.BaseColor(255, 255, 255);
                                }

                                var node = GlobalClasses.CurrentStudy.Nodes.First(x => x.Name.Equals(ele));
                                // A node row's label is the node name followed by its template
                                // type.
                                cell = new PdfPCell(new Phrase(node.Name + " " + node.TemplateType.ToString()));
                                cell.FixedHeight = 30;
                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                cell.BackgroundColor = tblHeaderCl;
                                table.AddCell(cell);
                                var nodeAccessCol = node.Columns.Where(x => x.Usage == (int)NodeColumn.BuiltInUsages.Category).FirstOrDefault();
                                // The cells come from the first category-usage column, rows 0
                                // through the last used row. ExistingCells yields only cells
                                // present in the sheet, and a node without a category column
                                // counts 0 in every column.
                                var usedRowsInColumn = nodeAccessCol == null ? Enumerable.Empty<ExcelApp.Cell>() : GlobalClasses.CurrentStudy.book.Worksheets[node.Name].Range.FromLTRB(nodeAccessCol.location - 1, 0, nodeAccessCol.location - 1, SheetManagement.GetLastUsedRowInSheet(GlobalClasses.CurrentStudy.book, GlobalClasses.CurrentStudy.book.Worksheets.IndexOf(GlobalClasses.CurrentStudy.book.Worksheets[node.Name])))
                                    .ExistingCells;
                                foreach (DataRow row in dt.Rows)
                                {
                                    // Example: for category "High", category cells "high", "High"
                                    // and "Low" give 2.
                                    cell = new PdfPCell(new Phrase(usedRowsInColumn.Where(c => c.Value.ToString().Equals(row["Description"].ToString(), StringComparison.OrdinalIgnoreCase)).Count().ToString()));
                                    cell.FixedHeight = 30;
                                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                    cell.BackgroundColor = tblHeaderCl;
                                    table.AddCell(cell);
                                }
                            }
                            // The Total row continues the alternation. After three nodes shaded
                            // white, gray and white, the Total row is gray.
                            if (backGroundColor == 1)
                                tblHeaderCl = new iText.BaseColor(209, 209, 224);
                            else
                                tblHeaderCl = new iText.BaseColor(255, 255, 255);
                            cell = new PdfPCell(new Phrase("Total"));
                            cell.FixedHeight = 30;
                            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                            cell.HorizontalAlignment = Element.ALIGN_CENTER;
                            cell.BackgroundColor = tblHeaderCl;
                            table.AddCell(cell);

                            // Pairs each selected node with every category-usage column it has.
                            // The node rows count only the first such column, while a node with
                            // two category columns adds both here.
                            var nodeCollum = GlobalClasses.CurrentStudy.Nodes.Where(node => options.nodes.Contains(node.Name)).ToList().SelectMany(n => n.Columns, (n, column) => new { Node = n, Column = column }).Where(item => item.Column.Usage == (int)NodeColumn.BuiltInUsages.Category).ToList();

                            foreach (DataRow row in dt.Rows)
                            {
                                var total = 0;
                                foreach (var nc in nodeCollum)
                                {
                                    // The worksheet is picked by the node's position in Nodes, so
                                    // the totals depend on the worksheets being in the same order
                                    // as Nodes. The node rows, by contrast, look the sheet up by
                                    // name.
                                    var index = GlobalClasses.CurrentStudy.Nodes.IndexOf(nc.Node);
                                    var usedRowsInColumn = GlobalClasses.CurrentStudy.book.Worksheets[index].Range.FromLTRB(nc.Column.location - 1, 0, nc.Column.location - 1, SheetManagement.GetLastUsedRowInSheet(GlobalClasses.CurrentStudy.book, index)).ExistingCells.Where(c => c.Value.ToString().Equals(row["Description"].ToString(), StringComparison.OrdinalIgnoreCase));
                                    total += usedRowsInColumn.Count();
                                }
                                cell = new PdfPCell(new Phrase(total.ToString()));
                                cell.FixedHeight = 30;
                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                cell.BackgroundColor = tblHeaderCl;
                                table.AddCell(cell);
                            }


                            var p = new iText.Paragraph();
                            p.SpacingBefore = 15f;

                            #region  Create table with findingSummary of audits
                            // The grid is wrapped in a one-column table: a title cell in _color,
                            // then a blank 30-point spacer cell, then a cell holding the grid.
                            var ptable = new PdfPTable(1);
                            ptable.WidthPercentage = 100f;

                            var pcell = new PdfPCell(_contentSelectorBold.Process(calnoVio.PHAGlobal.Classes.Translation.GetString("chkFindingSummary")));
                            pcell.BackgroundColor = _color;
                            pcell.FixedHeight = 30;
                            pcell.Border = 0;
                            pcell.HorizontalAlignment = Element.ALIGN_CENTER;
                            pcell.VerticalAlignment = Element.ALIGN_MIDDLE;
                            ptable.AddCell(pcell);
                            // KeepTogether asks iText to keep the wrapper on one page when it fits
                            // there. SplitLate false lets a row split on the current page instead
                            // of moving to the next page.
                            ptable.KeepTogether = true;
                            ptable.SplitLate = false;
                            pcell = new PdfPCell();
                            pcell.Border = 0;
                            pcell.FixedHeight = 30;
                            ptable.AddCell(pcell);
                            pcell = new PdfPCell();
                            pcell.Border = 0;
                            pcell.AddElement(table);
                            ptable.AddCell(pcell);
                            ptable.SpacingAfter = 15f;
                            p.Add(ptable);
                            #endregion

                            _pdfDoc.Add(p);
                            // The document and stream are closed only on this path, after the grid
                            // has been added.
                            _pdfDoc.Close();
                            fs.Close();
                        }
                    }
                }
                return new ReportSection() { PDFFilename = tmpFile, Section = Translation.GetString("chkFindingSummary") };
            }
            catch (Exception Ex)
            {
                // Any caught exception, such as one from a selected name matching no node, returns
                // the section with an empty file name.
                return new ReportSection() { PDFFilename = "", Section = Translation.GetString("chkFindingSummary") };
            }
        }

        /// <summary>
        /// Writes AuditByProtocol.pdf as a two-column table. For each selected node it lists the
        /// distinct team members whose session attendance names that node.
        /// </summary>
        private static ReportSection CreateAuditTeamByProtocol()
        {
            try
            {
                var tmpFile = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "AuditByProtocol.pdf");
                using (var fs = new FileStream(tmpFile, FileMode.Create))
                {

                    CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
                    var width = _pdfDoc.PageSize.Width;
                    var height = _pdfDoc.PageSize.Height;
                    _pdfDoc.SetPageSize(new iText.Rectangle(850f, 1100f));
                    // Margins are 25 points left and right and 50 points top and bottom.
                    _pdfDoc.SetMargins(25f, 25f, 50f, 50f);
                    _pdfDoc.NewPage();


                    PdfPTable table = new PdfPTable(2);
                    table.WidthPercentage = 100;
                    table.HeaderRows = 1;
                    // The relative widths 30 and 70 give the protocol column 30% and the member
                    // column 70% of the table.
                    int[] widths = new int[2];
                    widths[0] = 30;
                    widths[1] = 70;

                    table.SetWidths(widths);

                    var font = FontFactory.GetFont(ApplicationFont, 11, iText.Font.BOLD, iText.BaseColor.White);
                    var tblHeaderCl = PrinterHelper.GetProductColor();

                    PdfPCell cell = new PdfPCell(new Phrase("Protocol", font));
                    cell.FixedHeight = 30;
                    cell.BackgroundColor = tblHeaderCl;
                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    table.AddCell(cell);

                    cell = new PdfPCell(new Phrase("Audit Team Member(s)", font));
                    cell.FixedHeight = 30;
                    cell.BackgroundColor = tblHeaderCl;
                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    table.AddCell(cell);

                    foreach (var ele in options.nodes)
                    {
                        StudyNode node = GlobalClasses.CurrentStudy.Nodes.Where(x => x.Name.Equals(ele)).First();
                        // DoEvents lets the Windows Forms message loop run between nodes, so the
                        // interface keeps responding while the table is built.
                        System.Windows.Forms.Application.DoEvents();
                        cell = new PdfPCell(new Phrase(node.Name));
                        cell.FixedHeight = 30;
                        cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                        // Attendees are gathered from every session whose attendance entry names
                        // this node. Distinct then drops repeats as TeamMember equality judges
                        // them.
                        var teamMembers = new List<Classes.TeamMember>();
                        foreach (var session in GlobalClasses.CurrentStudy.StudyTeam.Sessions)
                        {
                            var member = session.Attendees.Where(attendance => attendance.Node.Name.Equals(node.Name)).Select(attendance => attendance.Member);
                            teamMembers.AddRange(member);
                        }
                        teamMembers = teamMembers.Distinct().ToList();

                        // A node with no attendees adds no row. Otherwise its name cell spans one
                        // row per member, and each member cell shows name, role and company on
                        // three lines at a fixed height of 40.
                        if (teamMembers.Count> 0)
                        {
                            cell.Rowspan = teamMembers.Count();
                            table.AddCell(cell);
                            foreach (var element in teamMembers)
                            {
                                cell = new PdfPCell(new Phrase(element.Name + "\n" + element.Role + "\n" + element.Company));
                                cell.FixedHeight = 40;
                                cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                                table.AddCell(cell);
                            }
                        }
                    }


                    var p = new iText.Paragraph();
                    p.SpacingBefore = 15f;

                    #region  Create table with Audit team memebres of audits
                    var ptable = new PdfPTable(1);
                    ptable.WidthPercentage = 100f;

                    var pcell = new PdfPCell(_titleSelectorBold.Process(calnoVio.PHAGlobal.Classes.Translation.GetString("chkAuditTeamByProtocol")));
                    pcell.BackgroundColor = _color;
                    pcell.FixedHeight = 30;
                    pcell.Border = 0;
                    pcell.HorizontalAlignment = Element.ALIGN_CENTER;
                    pcell.VerticalAlignment = Element.ALIGN_MIDDLE;
                    ptable.AddCell(pcell);
                    ptable.KeepTogether = true;
                    ptable.SplitLate = false;

                    // The wrapper holds the title cell, then an empty spacer cell, then the cell
                    // containing the member table.
                    var milestone = new PdfPCell();
                    milestone.Border = 0;
                    milestone.AddElement(table);
                    pcell = new PdfPCell();
                    pcell.Border = 0;
                    ptable.AddCell(pcell);
                    ptable.AddCell(milestone);
                    p.Add(ptable);
                    p.KeepTogether = false;
                    #endregion

                    // The PDF is written only when the study has at least one team member.
                    // Otherwise the stream is closed and the temporary file deleted.
                    if (GlobalClasses.CurrentStudy.StudyTeam.TeamMembers.Count > 0)
                    {
                        _pdfDoc.Add(p);
                        _pdfDoc.Close();
                        fs.Close();
                    }
                    else
                    {
                        fs.Close();
                        File.Delete(tmpFile);
                    }
                }

                return new ReportSection() { PDFFilename = tmpFile, Section = Translation.GetString("chkAuditTeamByProtocol") };

            }
            catch (Exception Ex)
            {
                // Any caught exception, for example a selected name with no matching node, returns
                // the section with an empty file name.
                return new ReportSection() { PDFFilename = "", Section = Translation.GetString("chkAuditTeamByProtocol") };
            }
        }

    }
}

/*
 * Reads an audit workbook with ClosedXML and writes its report as a landscape Letter PDF with
 * iTextSharp. GetNodesList offers the protocol sheets for selection. GenerateReport then reads
 * each selected sheet into a DataTable through ReadTable. It adds the optional chapters (cover,
 * description, team lists, findings summary, findings by category), then one chapter per protocol,
 * then the user files. Table turns string rows into the PdfPTable that every chapter shows. All
 * chapter builders share the _chapter counter that GenerateReport resets, and errors come back as
 * a message string rather than as an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace ioAuditorReportGenerator
{
    /// <summary>
    /// The ioAuditor report of an audit workbook. The workbook is laid out like a PHAGlobal study:
    /// the sheet "attNod" lists the protocol sheets in its first column; a protocol sheet holds its
    /// column titles in row 1 and one finding a row below, its "Category" column naming the
    /// finding's category. "Team" lists Member and Protocol pairs, "ProjectDesc" a heading (column
    /// A) and its text (column B) a row.
    /// </summary>
    public partial class ioAuditorReportGenerator
    {
        /// <summary>
        /// Findings are matched on this column's value, ignoring case.
        /// </summary>
        private const string CategoryColumn = "Category";
        private static readonly Font TitleFont = FontFactory.GetFont(FontFactory.HELVETICA, 16, Font.BOLD);
        private static readonly Font HeaderFont = FontFactory.GetFont(FontFactory.HELVETICA, 9, Font.BOLD);
        private static readonly Font CellFont = FontFactory.GetFont(FontFactory.HELVETICA, 9);
        /// <summary>
        /// The number of the last chapter added. Every chapter builder pre-increments it, and
        /// GenerateReport sets it to 0, so numbering restarts with each report.
        /// </summary>
        private int _chapter;

        /// <summary>
        /// The protocol sheets of the audit workbook, each also reported as progress; null when the
        /// file cannot be read or has no "attNod" sheet.
        /// </summary>
        public ArrayList GetNodesList(string auditFullPath, BackgroundWorker bWorker)
        {
            try
            {
                using (var book = new XLWorkbook(auditFullPath))
                {
                    var nodes = new ArrayList();
                    foreach (string name in ProtocolSheets(book))
                    {
                        // ReportProgress throws unless the worker reports progress; that exception
                        // is caught below and also yields null.
                        bWorker.ReportProgress(0, name);
                        nodes.Add(name);
                    }
                    return nodes;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static IEnumerable<string> ProtocolSheets(XLWorkbook book)
        {
            // Only the used cells of the first column count, and the names are compared ignoring
            // case.
            var flags = new HashSet<string>(book.Worksheet("attNod").Column(1).CellsUsed().Select(c => c.GetString()), StringComparer.OrdinalIgnoreCase);
            // The result keeps the workbook's sheet order, and listed names with no sheet are
            // dropped. Example: attNod lists "ppe" and "Fire", and the sheets are Fire, Team, PPE;
            // the result is Fire, PPE.
            return book.Worksheets.Select(ws => ws.Name).Where(flags.Contains);
        }

        /// <summary>
        /// Writes the report of the options' protocols to pdfPath, one bookmarked chapter a section
        /// in the order of the options, and returns null, or the error that stopped it.
        /// </summary>
        public string GenerateReport(string auditFullPath, ioAuditorReportOptions options, string pdfPath, BackgroundWorker bWorker)
        {
            try
            {
                // FileMode.Create truncates any existing PDF before anything can fail, so a failed
                // run leaves a partial or empty file.
                using (var book = new XLWorkbook(auditFullPath))
                using (var stream = new FileStream(pdfPath, FileMode.Create))
                {
                    // All selected sheets are read before the first page, in the order of
                    // NodesToPrint. A name with no sheet throws, and the whole report then fails
                    // with that message.
                    var protocols = options.NodesToPrint.Cast<string>().Select(name => ReadTable(book.Worksheet(name))).ToList();
                    // Letter turned to landscape, with 36-point margins on every side.
                    var document = new Document(PageSize.Letter.Rotate(), 36, 36, 36, 36);
                    var writer = PdfWriter.GetInstance(document, stream);
                    // The viewer opens with the bookmark panel showing the chapter bookmarks.
                    writer.ViewerPreferences = PdfWriter.PageModeUseOutlines;
                    document.Open();
                    _chapter = 0;
                    string title = Path.GetFileNameWithoutExtension(auditFullPath);
                    if (options.IncludeCoverPage)
                        AddCoverPage(document, title, options.CoverPage);
                    // This table has no header row: each used row, row 1 included, becomes a
                    // heading and text pair.
                    if (options.IncludeProjectDescriptionAndScope && book.TryGetWorksheet("ProjectDesc", out var description))
                        AddChapter(document, bWorker, "Process Description and Scope",
                            Table(description.RowsUsed().Select(r => new[] { r.Cell(1).GetString(), r.Cell(2).GetString() }), null));
                    // Without a Team sheet the table has no columns, so both team chapters are
                    // skipped.
                    var team = book.TryGetWorksheet("Team", out var teamSheet) ? ReadTable(teamSheet) : new DataTable();
                    if (options.IsAuditTeamByMember && team.Columns.Contains("Member"))
                        AddChapter(document, bWorker, "Audit Team by Member", Grouped(team, "Member", "Protocol", "Protocol(s)"));
                    if (options.IsAuditTeamByProtocol && team.Columns.Contains("Protocol"))
                        AddChapter(document, bWorker, "Audit Team by Protocol", Grouped(team, "Protocol", "Member", "Audit Team Member(s)"));
                    // When no categories are selected, they are the non-empty Category values of
                    // the selected protocols in first-seen order. Distinct is case-sensitive while
                    // Findings ignores case, so "Minor" and "minor" become two categories, each
                    // counting both.
                    var categories = options.SelectedCategoryList.Count > 0 ? options.SelectedCategoryList
                        : protocols.Where(p => p.Columns.Contains(CategoryColumn)).SelectMany(p => p.Rows.Cast<DataRow>().Select(r => r[CategoryColumn].ToString()))
                            .Where(c => c != "").Distinct().ToList();
                    // Each row holds a protocol name and then one count per category. Example:
                    // categories Major and Minor, with PPE holding two Major findings, gives
                    // "PPE", "2", "0".
                    if (options.IsSummaryReport)
                        AddChapter(document, bWorker, "Findings Summary", Table(protocols.Select(p => new[] { p.TableName }
                            .Concat(categories.Select(c => Findings(p, c).Count().ToString())).ToArray()), new[] { "Protocol" }.Concat(categories).ToArray()));
                    if (options.IsDetailedFindingsReport)
                    {
                        foreach (string category in categories)
                        {
                            // Every finding row of this category, from all protocols, prefixed
                            // with its protocol's name.
                            var rows = protocols.SelectMany(p => Findings(p, category).Select(r => new[] { p.TableName }.Concat(r.ItemArray.Select(v => v.ToString())).ToArray())).ToList();
                            // Titles come from the first selected protocol only. Table pads
                            // shorter rows with empty cells and drops values beyond the header
                            // width.
                            var columns = protocols.Select(p => p.Columns.Cast<DataColumn>().Select(c => c.ColumnName)).FirstOrDefault() ?? new string[0];
                            // A category with no findings gets no chapter.
                            if (rows.Count > 0)
                                AddChapter(document, bWorker, "Findings: " + category, Table(rows, new[] { "Protocol" }.Concat(columns).ToArray()));
                        }
                    }
                    foreach (DataTable protocol in protocols)
                    {
                        // Cancellation is checked only here, between protocol chapters. It returns
                        // null, as success does, without closing the document.
                        if (bWorker.CancellationPending)
                            return null;
                        AddChapter(document, bWorker, protocol.TableName, Table(protocol.Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(v => v.ToString()).ToArray()),
                            protocol.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray()));
                    }
                    // dtUserFiles must have FileName and Title columns; the files follow its row
                    // order.
                    if (options.IncludeUserDefinedFile && options.dtUserFiles != null)
                    {
                        foreach (DataRow row in options.dtUserFiles.Rows)
                            AddUserFile(document, writer, row["FileName"].ToString(), row["Title"].ToString());
                    }
                    // Close writes out the rest of the PDF and must run before the stream is
                    // disposed.
                    document.Close();
                }
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>A sheet as a table named after it: row 1 gives the column names, each used row below one row.</summary>
        private static DataTable ReadTable(IXLWorksheet sheet)
        {
            // The sheet name becomes TableName, which serves as the protocol label in every
            // chapter.
            var table = new DataTable(sheet.Name);
            var used = sheet.RangeUsed();
            if (used == null)
                return table;
            // The width is the last used column of the used range, so the columns to the left of
            // it are kept even when blank.
            int columns = used.LastColumn().ColumnNumber();
            for (int c = 1; c <= columns; c++)
                table.Columns.Add(sheet.Cell(1, c).GetString() is var name && name != "" && !table.Columns.Contains(name) ? name : "Column" + c);
            // Rows with no used cell are skipped, and every value is kept as its text.
            foreach (var row in sheet.RowsUsed().Where(r => r.RowNumber() > 1))
                table.Rows.Add(Enumerable.Range(1, columns).Select(c => (object)row.Cell(c).GetString()).ToArray());
            return table;
        }

        /// <summary>
        /// A protocol without a Category column has no findings, so it counts zero in every
        /// category.
        /// </summary>
        private static IEnumerable<DataRow> Findings(DataTable protocol, string category)
        {
            return protocol.Columns.Contains(CategoryColumn)
                ? protocol.Rows.Cast<DataRow>().Where(r => string.Equals(r[CategoryColumn].ToString(), category, StringComparison.OrdinalIgnoreCase))
                : Enumerable.Empty<DataRow>();
        }

        /// <summary>One row a value of the key column, with the values of the other column it goes with.</summary>
        private static PdfPTable Grouped(DataTable team, string key, string value, string valueTitle)
        {
            // Rows are grouped by the key, and blank keys are skipped. The distinct non-blank
            // values are joined with ", ". Example by Member: (Ann, PPE), (Ann, Fire), (Ann, PPE)
            // gives "Ann" and "PPE, Fire".
            return Table(team.Rows.Cast<DataRow>().GroupBy(r => r[key].ToString()).Where(g => g.Key != "")
                .Select(g => new[] { g.Key, string.Join(", ", g.Select(r => r[value].ToString()).Where(v => v != "").Distinct()) }), new[] { key, valueTitle });
        }

        private static PdfPTable Table(IEnumerable<string[]> rows, string[] header)
        {
            var list = rows.ToList();
            // The header fixes the width. Without a header the widest row does, and with no rows
            // either it is 1.
            int columns = header?.Length ?? list.Select(r => r.Length).DefaultIfEmpty(1).Max();
            // With a header row, iTextSharp repeats it at the top of each page the table runs
            // onto.
            var table = new PdfPTable(columns) { WidthPercentage = 100, HeaderRows = header == null ? 0 : 1 };
            foreach (string title in header ?? new string[0])
                table.AddCell(new PdfPCell(new Phrase(title, HeaderFont)) { BackgroundColor = new BaseColor(195, 214, 155) });
            foreach (var row in list)
            {
                // PdfPTable fills cells left to right and wraps by count, so every row is padded
                // or cut to exactly the column count to keep the grid aligned.
                for (int c = 0; c < columns; c++)
                    table.AddCell(new Phrase(c < row.Length ? row[c] : "", CellFont));
            }
            return table;
        }

        /// <summary>A chapter starts a page and is bookmarked under its title.</summary>
        private void AddChapter(Document document, BackgroundWorker bWorker, string title, IElement content)
        {
            bWorker.ReportProgress(0, "Adding " + title + "...");
            // NumberDepth 0 hides the chapter number in the title; the number only orders the
            // chapters.
            var chapter = new Chapter(new Paragraph(title, TitleFont) { SpacingAfter = 12 }, ++_chapter) { NumberDepth = 0 };
            chapter.Add(content);
            document.Add(chapter);
        }

        private void AddCoverPage(Document document, string title, ioAuditorCoverPageOptions cover)
        {
            // The leading newlines push the title down the cover page.
            var chapter = new Chapter(new Paragraph("\n\n\n" + title, FontFactory.GetFont(FontFactory.HELVETICA, 28, Font.BOLD)) { Alignment = Element.ALIGN_CENTER }, ++_chapter)
            {
                NumberDepth = 0,
                BookmarkTitle = title
            };
            string logo = cover?.CustomLogo;
            Image image;
            // The custom logo is used only when its file exists. Otherwise the embedded logo
            // resource is written to PNG bytes for iTextSharp.
            if (!string.IsNullOrEmpty(logo) && File.Exists(logo))
                image = Image.GetInstance(logo);
            else
            {
                using (var png = new MemoryStream())
                {
                    Properties.Resources.New_ioAuditor_logo.Save(png, ImageFormat.Png);
                    image = Image.GetInstance(png.ToArray());
                }
            }
            // Fits within 300 by 150 points, keeping its proportions.
            image.ScaleToFit(300, 150);
            image.Alignment = Element.ALIGN_CENTER;
            chapter.Add(image);
            chapter.Add(new Paragraph(cover?.Description ?? "", FontFactory.GetFont(FontFactory.HELVETICA, 14)) { Alignment = Element.ALIGN_CENTER });
            document.Add(chapter);
        }

        /// <summary>A user file after the report under its title: a PDF page by page, or a picture.</summary>
        private void AddUserFile(Document document, PdfWriter writer, string file, string title)
        {
            // A missing file is skipped without a chapter and without using up a chapter number.
            if (!File.Exists(file))
                return;
            var chapter = new Chapter(new Paragraph(title == "" ? Path.GetFileName(file) : title, TitleFont), ++_chapter) { NumberDepth = 0 };
            var pages = new List<Image>();
            if (Path.GetExtension(file).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
            {
                var reader = new PdfReader(file);
                // Each PDF page is imported as a template and wrapped in an image, so it is scaled
                // like a picture.
                for (int page = 1; page <= reader.NumberOfPages; page++)
                    pages.Add(Image.GetInstance(writer.GetImportedPage(reader, page)));
            }
            else
                pages.Add(Image.GetInstance(file));
            foreach (var page in pages)
            {
                // Each page or picture shrinks, keeping its proportions, to the page width less
                // the two 36-point margins.
                page.ScaleToFit(document.PageSize.Width - 72, document.PageSize.Height - 110);
                chapter.Add(page);
            }
            document.Add(chapter);
        }
    }
}

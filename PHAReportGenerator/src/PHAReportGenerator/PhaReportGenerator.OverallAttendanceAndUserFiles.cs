/*
 * Uses iTextSharp to build two parts of a PDF report: an overall attendance summary sheet, and a
 * merged file of user-supplied documents with a generated cover page in front of each.
 * GenerateOverallAttendance writes one landscape page per non-empty table from
 * GenerateOverAllAttendanceDataSet into the attendance file named in the options. It deletes that
 * file if no table had rows, and otherwise records its page count. GenerateUserFiles goes through
 * the user file rows and, for each one, builds a cover with AddUserDefinedFileCoverPage and
 * converts non-PDF inputs with convertImagetoPDF. It then rewrites userFilesPdf as its previous
 * content plus the cover plus the document. The helpers read the shared fields userDefinedFile,
 * userDefinedFileTitle, userDefinedFileSubtitle and fitImageToPage, which each row sets before it
 * calls them.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;

using System.Collections;
using iTextSharp.text;
using iTextSharp.text.pdf;

using PHAReportGenerator.Properties;

namespace PHAReportGenerator
{
    public partial class PhaReportGenerator
    {
        /// <summary>
        /// Renders every attendance table into a landscape PDF and stores the resulting page count
        /// in overallAttendancePages; when no table qualifies, no file is left behind.
        /// </summary>
        private void GenerateOverallAttendance()
        {
            // When the option is off, nothing is created and overallAttendancePages keeps whatever
            // value it had.
            if (_reportOptions.IncludeOverallAttendance)
            {
                // FileMode.Create creates the file if it does not exist and otherwise discards
                // any bytes already in it.
                using (var stream = new FileStream(_reportOptions.overallAttendancePdf, FileMode.Create))
                {
                    // Stays true until a table other than TeamExperience has at least one row, and
                    // at the end decides whether the file is deleted or kept.
                    bool nodataFound = true;

                    // The document starts at 850 by 1100; every page that gets content is switched
                    // to landscape further down.
                    CreatePdfDoc(ref _pdfDoc, ref _writer, stream, 850, 1100);
                    var pWidth = _pdfDoc.PageSize.Width;
                    var pHeight = _pdfDoc.PageSize.Height;
                    var ds = GenerateOverAllAttendanceDataSet(_nodes);
                    // Makes the bold sheet title appear only above the first rendered table, not
                    // above every table.
                    var first = true;
                    var nodecolor = new iTextSharp.text.BaseColor(195, 214, 155);
                    foreach (DataTable table in ds.Tables)
                    {
                        // Skips the TeamExperience table and any table with no rows; the single &
                        // evaluates both sides, which changes nothing here.
                        if (table.TableName != "TeamExperience" & table.Rows.Count > 0)
                        {
                            nodataFound = false;
                            // A new page size only applies from the next page on, so it is set
                            // before NewPage to make that page 1100 wide by 850 high.
                            _pdfDoc.SetPageSize(new iTextSharp.text.Rectangle(1100f, 850f));
                            _pdfDoc.SetMargins(25f, 25f, 60f, 50f);
                            _pdfDoc.NewPage();
                            var empty = new Paragraph();
                            empty.SpacingBefore = 15;
                            var table2 = new PdfPTable(1);
                            table2.WidthPercentage = 100f;
                            var title = new PdfPCell(_titleSelectorBold.Process("Overall Attendance Sheet Summary"));
                            title.FixedHeight = 30;
                            title.BackgroundColor = _color;
                            title.HorizontalAlignment = Element.ALIGN_CENTER;
                            title.VerticalAlignment = Element.ALIGN_MIDDLE;
                            int colcount = table.Columns.Count;
                            PdfPTable mypdftable = new PdfPTable(colcount);
                            // The first three rows repeat on each page this table spills onto. For
                            // the first table they are the title, the spacer and the Node band;
                            // for later tables they are the spacer, the Node band and the
                            // column-name row.
                            mypdftable.HeaderRows = 3;
                            // Spanning all colcount columns makes the title fill exactly one row,
                            // which keeps the HeaderRows count of 3 aligned with whole rows.
                            title.Colspan = colcount;
                            if (first)
                            {
                                mypdftable.AddCell(title);
                                first = false;
                            }

                            title = new PdfPCell(new Phrase(""));
                            title.FixedHeight = 30;
                            title.Colspan = colcount;
                            title.Border = 0;
                            mypdftable.AddCell(title);

                            //actual width of the table's columns in % respectively
                            var widths = new int[colcount];
                            // Widths are relative. The first column gets 20, and each other column
                            // gets 80 / colcount with integer division: 5 columns give
                            // 20,16,16,16,16, and 3 columns give 20,26,26.
                            widths[0] = 20;
                            for (int i = 1; i < colcount; i++)
                            {
                                widths[i] = Convert.ToInt32(80 / colcount);

                            }
                            mypdftable.TotalWidth = 100f;
                            mypdftable.SetWidths(widths);

                            //dummy cell to fix missing row element in table body
                            PdfPCell dummyCell = new PdfPCell(new Phrase(""));
                            dummyCell.Border = 0;
                            dummyCell.FixedHeight = 20;
                            mypdftable.AddCell(dummyCell);
                            nodecolor = new iTextSharp.text.BaseColor(195, 214, 155);
                            dummyCell = new PdfPCell(new Phrase("Node"));
                            // Border 15 is the iTextSharp box value (top 1 + bottom 2 + left 4 +
                            // right 8), so the cell is fully outlined.
                            dummyCell.Border = 15;
                            dummyCell.HorizontalAlignment = Element.ALIGN_CENTER;
                            dummyCell.FixedHeight = 20;
                            dummyCell.Colspan = colcount - 1;
                            dummyCell.BackgroundColor = nodecolor;
                            mypdftable.AddCell(dummyCell);

                            dummyCell = new PdfPCell(_titleSelectorBold.Process("Name"));
                            dummyCell.Border = 15;
                            dummyCell.FixedHeight = 20;
                            dummyCell.BackgroundColor = nodecolor;
                            mypdftable.AddCell(dummyCell);

                            // Light tint used for the column-name header row.
                            nodecolor = new iTextSharp.text.BaseColor(247, 249, 242);
                            //writing headers row
                            for (int k = 1; k < table.Columns.Count; k++)
                            {
                                // Columns whose name contains "dummy" get an empty header with
                                // only a bottom rule (2); in the last column it is bottom plus
                                // right (10), which closes the table's right edge.
                                if (table.Columns[k].ColumnName.ToLower().Contains("dummy"))
                                {
                                    dummyCell = new PdfPCell(new Phrase(""));
                                    if (k == table.Columns.Count - 1)
                                    {
                                        dummyCell.Border = 10;
                                    }
                                    else
                                    {
                                        dummyCell.Border = 2;
                                    }
                                }
                                else
                                {
                                    // Drops the "Node " prefix so that a column named "Node 3" is
                                    // headed just "3".
                                    dummyCell = new PdfPCell(_contentSelectorNormal.Process(table.Columns[k].ColumnName.Replace("Node ", "")));
                                    dummyCell.Border = 15;
                                }
                                dummyCell.FixedHeight = 20;
                                dummyCell.BackgroundColor = nodecolor;
                                dummyCell.HorizontalAlignment = Element.ALIGN_CENTER;
                                mypdftable.AddCell(dummyCell);
                            }

                            //writing table body
                            var datacolor = 2;
                            foreach (DataRow row in table.Rows)
                            {
                                if (datacolor == 1)
                                {
                                    datacolor = 2;
                                    nodecolor = new iTextSharp.text.BaseColor(247, 249, 242);
                                }
                                else
                                {
                                    datacolor = 1;
                                    nodecolor = new iTextSharp.text.BaseColor(255, 255, 255);
                                }

                                dummyCell = new PdfPCell(_contentSelectorNormal.Process(row["Name"].ToString()));
                                dummyCell.FixedHeight = 20;
                                dummyCell.Border = 15;
                                dummyCell.BackgroundColor = nodecolor;
                                mypdftable.AddCell(dummyCell);
                                for (int k = 1; k < table.Columns.Count; k++)
                                {
                                    // Each attendance value picks its text and color without
                                    // regard to case. "f" is Full (darker tint), "p" is Partial
                                    // (lighter tint) and "x" becomes blank white. Anything else,
                                    // including empty text, is shown as "N" on white.
                                    var txt = row[table.Columns[k].ColumnName].ToString();
                                    if (txt.ToLower() == "f")
                                    {
                                        nodecolor = new iTextSharp.text.BaseColor(218, 225, 193);
                                    }
                                    else if (txt.ToLower() == "p")
                                    {
                                        nodecolor = new iTextSharp.text.BaseColor(232, 237, 216);
                                    }
                                    else if (txt.ToLower() == "x")
                                    {
                                        txt = "";
                                        nodecolor = new iTextSharp.text.BaseColor(255, 255, 255);
                                    }
                                    else
                                    {
                                        txt = "N";
                                        nodecolor = new iTextSharp.text.BaseColor(255, 255, 255);
                                    }
                                    // Upper-casing makes a stored "f" print as "F", the same as a
                                    // stored "F".
                                    txt = txt.ToUpper();
                                    dummyCell = new PdfPCell(new Phrase(txt));

                                    dummyCell.Border = 2;
                                    // Blank ("x") cells get only a bottom rule, plus a right rule
                                    // in the last column, matching the dummy header cells; every
                                    // other value gets a full box.
                                    if (txt == "")
                                    {
                                        if (k == table.Columns.Count - 1)
                                        {
                                            dummyCell.Border = 10;
                                        }
                                        else
                                        {
                                            dummyCell.Border = 2;
                                        }

                                    }
                                    else
                                    {
                                        dummyCell.Border = 15;
                                    }

                                    dummyCell.FixedHeight = 20;
                                    dummyCell.HorizontalAlignment = Element.ALIGN_CENTER;
                                    dummyCell.BackgroundColor = nodecolor;
                                    mypdftable.AddCell(dummyCell);
                                }
                            }
                            // Trailing borderless cell spanning all but one column, added after
                            // the body rows.
                            dummyCell = new PdfPCell(new Phrase(""));
                            dummyCell.Colspan = colcount - 1;
                            dummyCell.Border = 0;
                            dummyCell.HorizontalAlignment = Element.ALIGN_RIGHT;

                            mypdftable.AddCell(dummyCell);
                            _pdfDoc.Add(mypdftable);


                            // The legend has two columns with relative widths 20:80; KeepTogether
                            // keeps it from being split across pages.
                            var legend = new PdfPTable(2);
                            legend.TotalWidth = 40f;
                            legend.KeepTogether = true;
                            var legendWidths = new int[2];
                            legendWidths[0] = 20;
                            legendWidths[1] = 80;
                            legend.SetWidths(legendWidths);
                            // A 45-high blank row spacing the legend below the attendance table.
                            var c = new PdfPCell(new Phrase(""));
                            c.FixedHeight = 45;
                            c.Colspan = 2;
                            c.VerticalAlignment = Element.ALIGN_MIDDLE;
                            c.HorizontalAlignment = Element.ALIGN_CENTER;
                            c.Border = 0;
                            legend.AddCell(c);

                            // Each legend row puts its label in the narrow first column and leaves
                            // a blank borderless cell in the second.
                            c = new PdfPCell(new Phrase("Attendance"));
                            c.FixedHeight = 25;
                            c.BackgroundColor = _color;
                            c.VerticalAlignment = Element.ALIGN_MIDDLE;
                            c.HorizontalAlignment = Element.ALIGN_CENTER;
                            c.Border = 15;
                            legend.AddCell(c);
                            c = new PdfPCell(new Phrase(""));
                            c.FixedHeight = 25;
                            c.VerticalAlignment = Element.ALIGN_MIDDLE;
                            c.HorizontalAlignment = Element.ALIGN_CENTER;
                            c.Border = 0;
                            legend.AddCell(c);

                            c = new PdfPCell(new Phrase("Full"));
                            c.Border = 15;
                            c.FixedHeight = 20;
                            // Same color as a body cell holding "f", so the legend matches the
                            // sheet.
                            nodecolor = new iTextSharp.text.BaseColor(218, 225, 193);
                            c.BackgroundColor = nodecolor;
                            legend.AddCell(c);
                            c = new PdfPCell(new Phrase(""));
                            c.FixedHeight = 25;
                            c.VerticalAlignment = Element.ALIGN_MIDDLE;
                            c.HorizontalAlignment = Element.ALIGN_CENTER;
                            c.Border = 0;
                            legend.AddCell(c);

                            c = new PdfPCell(new Phrase("Partial"));
                            c.Border = 15;
                            c.FixedHeight = 20;
                            // Same color as a body cell holding "p".
                            nodecolor = new iTextSharp.text.BaseColor(232, 237, 216);
                            c.BackgroundColor = nodecolor;
                            legend.AddCell(c);
                            c = new PdfPCell(new Phrase(""));
                            c.FixedHeight = 25;
                            c.VerticalAlignment = Element.ALIGN_MIDDLE;
                            c.HorizontalAlignment = Element.ALIGN_CENTER;
                            c.Border = 0;
                            legend.AddCell(c);

                            // No background is set, so "None" looks like the white "N" cells.
                            c = new PdfPCell(new Phrase("None"));
                            c.Border = 15;
                            c.FixedHeight = 20;
                            legend.AddCell(c);

                            c = new PdfPCell(new Phrase(""));
                            c.FixedHeight = 25;
                            c.VerticalAlignment = Element.ALIGN_MIDDLE;
                            c.HorizontalAlignment = Element.ALIGN_CENTER;
                            c.Border = 0;
                            legend.AddCell(c);


                            // Each table gets its own legend, placed right after it on that
                            // table's page flow.
                            _pdfDoc.Add(legend);
                        }
                    }
                    // With no qualifying table, the stream is closed before File.Delete runs, and
                    // overallAttendancePages is not updated.
                    if (nodataFound == true)
                    {
                        stream.Close();
                        File.Delete(_reportOptions.overallAttendancePdf);
                        return;
                    }
                    // Closing the document finishes the PDF before the stream closes, so the file
                    // is complete when GetPdfPages reads it back by path.
                    _pdfDoc.Close();
                    stream.Close();

                    overallAttendancePages = GetPdfPages(_reportOptions.overallAttendancePdf);
                }
            }
        }

        /// <summary>
        /// Rewrites userFilesPdf for each row by appending that row's cover and document. It counts
        /// the merged pages in userFilesPages and records where each cover starts in
        /// _userFilesPager.
        /// </summary>
        private void GenerateUserFiles()
        {
            // Without the option, a table or at least one row, userFilesPages and _userFilesPager
            // are left untouched.
            if (!_reportOptions.IncludeUserDefinedFile)
                return;
            if (_reportOptions.dtUserFiles == null)
                return;
            if (_reportOptions.dtUserFiles.Rows.Count == 0)
                return;
            // Both are reset before the loop, so each run rebuilds the page count and the cover
            // index from scratch.
            userFilesPages = 0;
            _userFilesPager = new ArrayList();
            foreach (DataRow dr in _reportOptions.dtUserFiles.Rows)
            {
                // An exception while handling a row skips that row. userFilesPdf is written only
                // as the last step, so it keeps the previous rows' result.
                try
                {
                    // These row values go into shared fields because AddUserDefinedFileCoverPage
                    // and convertImagetoPDF read them rather than taking parameters.
                    userDefinedFile = dr["FileName"].ToString();
                    userDefinedFileTitle = GetValueIfNull(dr["Title"], "").ToString();
                    userDefinedFileSubtitle = GetValueIfNull(dr["Subtitle"], "").ToString();
                    // FitImage is parsed from its text, so a value other than a boolean string
                    // throws here and the row is skipped.
                    fitImageToPage = Convert.ToBoolean(GetValueIfNull(dr["FitImage"], false).ToString());
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        int pageOffset = 1;
                        // The merge is built in memory because userFilesPdf is also one of the
                        // inputs being read; it is overwritten only after the copy is finished.
                        Document document = new Document();
                        PdfCopy pdf = new PdfCopy(document, memoryStream);
                        document.Open();
                        // Built before the copy loop. It may also set userDefinedFileTitle to its
                        // default text, which the page index entry below then uses.
                        var coverFile = AddUserDefinedFileCoverPage();
                        // Any input without a .pdf extension is replaced by the path of a one-page
                        // PDF made from it as an image.
                        if (Path.GetExtension(userDefinedFile).ToLower() != ".pdf")
                        {
                            userDefinedFile = convertImagetoPDF(userDefinedFile);
                        }
                        // The order gives the merged layout: everything from earlier rows, then
                        // this row's cover, then this row's document.
                        foreach (var file in new[] { userFilesPdf, coverFile, userDefinedFile })
                        {
                            // Empty paths and missing files are skipped, for example userFilesPdf
                            // on the first row when it does not exist yet.
                            if (file != "")
                            {
                                if (File.Exists(file))
                                {
                                    if (file == coverFile)
                                    {
                                        // CurrentPageNumber is read before the cover's pages are
                                        // added, so StartPage is the page the cover lands on. The
                                        // entry uses the title, or the subtitle when the title is
                                        // empty.
                                        PageCorrespondance pg = new PageCorrespondance { StartPage = pdf.CurrentPageNumber, Title = userDefinedFileTitle != "" ? userDefinedFileTitle : userDefinedFileSubtitle, Tag = "UDF" };
                                        _userFilesPager.Add(pg);
                                    }
                                    // Only PDFs are copied; a non-PDF name that reaches this point
                                    // adds no pages.
                                    if (Path.GetExtension(file).ToLower() == ".pdf")
                                    {
                                        PdfReader reader = new PdfReader(file);
                                        int n = reader.NumberOfPages;
                                        // pageOffset starts at 1 and grows with each copied file,
                                        // and userFilesPages is set to the pages copied so far. For
                                        // example, 3 existing pages, a 1-page cover and a 2-page
                                        // document give offsets 4, 5 and 7, so userFilesPages
                                        // ends at 6.
                                        pageOffset = pageOffset + reader.NumberOfPages;
                                        userFilesPages = pageOffset - 1;

                                        for (int i = 1; i <= n; i++)
                                        {
                                            PdfImportedPage page = pdf.GetImportedPage(reader, i);
                                            pdf.AddPage(page);
                                        }
                                    }
                                }
                            }
                        }
                        // Closing the document completes the PDF in the memory stream before its
                        // bytes are written over userFilesPdf.
                        document.Close();
                        File.WriteAllBytes(userFilesPdf, memoryStream.ToArray());
                    }
                }
                catch (Exception)
                {


                }
            }
        }

        /// <summary>
        /// Writes a single 850 by 1100 cover page to Report-UDF.pdf in the application folder and
        /// returns that path; each call overwrites the previous cover.
        /// </summary>
        private string AddUserDefinedFileCoverPage()
        {
            // When both title and subtitle are empty, the title becomes "User supplied document",
            // and that shared field keeps the new value after this method returns.
            if (userDefinedFileSubtitle == "" & userDefinedFileTitle == "")
                userDefinedFileTitle = "User supplied document";
            string cPdfPath = Path.Combine(calnoVio.Base.Path.GetFolder(), "Report-UDF.pdf");
            var _document = new Document(new Rectangle(850f, 1100f));
            using (FileStream stream = new FileStream(cPdfPath, FileMode.Create))
            {
                // Replaces the shared _writer field with this cover's writer.
                _writer = PdfWriter.GetInstance(_document, stream);
                _document.Open();
                _document.SetPageSize(new Rectangle(850f, 1100f));
                _document.SetMargins(0f, 0f, 0f, 30f);
                _document.NewPage();
                Paragraph empty = new Paragraph();
                // Three full-width columns with relative widths 3:10:87. ExtendLastRow stretches
                // the final row down to the bottom of the page.
                PdfPTable maintable = new PdfPTable(3);
                maintable.ExtendLastRow = true;
                int[] widths = new int[3];
                widths[0] = 3;
                widths[1] = 10;
                widths[2] = 87;
                maintable.SetWidths(widths);
                maintable.WidthPercentage = 100;

                // The cover image resource is saved as cover.png and loaded back by path.
                // UNDERLYING draws it behind the table, scaled to fit the whole page.
                Resources.cover.Save(Path.Combine(calnoVio.Base.Path.GetFolder(), "cover.png"));
                iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(Path.Combine(calnoVio.Base.Path.GetFolder(), "cover.png"));
                img.ScaleToFit(850f, 1100f);
                img.Alignment = iTextSharp.text.Image.UNDERLYING;
                _document.Add(img);

                Paragraph p1 = new Paragraph();

                // A 65-high spacer row made of one cell plus one cell spanning the other two
                // columns.
                PdfPCell c = new PdfPCell();
                c.FixedHeight = 65;
                c.Border = 0;
                maintable.AddCell(c);

                c = new PdfPCell();
                c.Border = 0;
                c.Colspan = 2;
                maintable.AddCell(c);

                c = new PdfPCell();
                c.Border = 0;
                c.FixedHeight = 88;
                maintable.AddCell(c);

                // Without a custom logo, the product logo cell spans both remaining columns; with
                // one, it takes the middle column and the custom logo fills the last.
                c = new PdfPCell();
                c.Border = 0;
                if (_reportOptions.CoverPage.CustomLogo == "")
                {
                    c.Colspan = 2;
                }
                var img2 = iTextSharp.text.Image.GetInstance(calnoVio.PHAGlobal.HelperClasses.PrinterHelper.ImageBytes(Resources.PHAGlobalLogo_S));

                img2.ScaleToFit(88f, 88f);
                c.AddElement(img2);
                maintable.AddCell(c);
                if (_reportOptions.CoverPage.CustomLogo != "")
                {
                    c = new PdfPCell();
                    c.Border = 0;
                    c.PaddingLeft = 15;
                    c.VerticalAlignment = Element.ALIGN_MIDDLE;
                    c.HorizontalAlignment = Element.ALIGN_CENTER;
                    var imgProfile = iTextSharp.text.Image.GetInstance(_reportOptions.CoverPage.CustomLogo);
                    var fh = imgProfile.Height;
                    var fw = imgProfile.Width;
                    // Scales the custom logo to 70 high while keeping its proportions: an image
                    // 140 high and 280 wide gives a percentage of 0.5, so it fits 140 by 70.
                    float percentage = 70 / fh;
                    fh = fh * percentage;
                    fw = fw * percentage;

                    imgProfile.ScaleToFit(fw, fh);

                    c.AddElement(imgProfile);
                    maintable.AddCell(c);
                }
                BaseColor myColor;
                iTextSharp.text.Font FONT;
                myColor = new iTextSharp.text.BaseColor(51, 77, 29);
                FONT = FontFactory.GetFont("Calibri", 38, Font.BOLD, myColor);

                // Heading row: a 90-high spacer in the first column, then the two-color product
                // name and the "User supplied document" line across the other two.
                c = new PdfPCell();
                c.Border = 0;
                c.FixedHeight = 90;
                maintable.AddCell(c);
                c = new PdfPCell();
                c.FixedHeight = 90;
                c.Border = 0;
                c.Colspan = 2;
                c.PaddingTop = 0;
                c.VerticalAlignment = Element.ALIGN_TOP;
                Chunk apt = new Chunk(" PHAGlobal®", FONT);

                myColor = new iTextSharp.text.BaseColor(200, 0, 35);
                FONT = FontFactory.GetFont("Calibri", 32, Font.NORMAL, myColor);
                Chunk t2 = new Chunk("Report", FONT);


                Phrase p = new Phrase(apt);
                p.Add(t2);
                c.AddElement(p);
                myColor = new iTextSharp.text.BaseColor(0, 0, 0);
                FONT = FontFactory.GetFont("Calibri", 17, Font.BOLD, myColor);
                t2 = new Chunk("  User supplied document", FONT);
                c.AddElement(t2);
                maintable.AddCell(c);

                // Spacer row (350 and 150 high cells) that pushes the title and subtitle down the
                // page.
                c = new PdfPCell();
                c.Border = 0;
                c.FixedHeight = 350;
                maintable.AddCell(c);
                c = new PdfPCell(new Phrase(" "));
                c.Border = 0;
                c.Colspan = 2;
                c.FixedHeight = 150;
                maintable.AddCell(c);

                // Title row. The empty first cell keeps the title in the two right columns,
                // right-aligned with 195 left and 30 right padding.
                c = new PdfPCell();
                c.Border = 0;
                maintable.AddCell(c);

                FONT = FontFactory.GetFont("Calibri", 20f, Font.NORMAL, BaseColor.Black);
                c = new PdfPCell(new Phrase(userDefinedFileTitle, FONT));
                c.HorizontalAlignment = Element.ALIGN_RIGHT;
                c.Border = 0;
                c.Padding = 1;
                c.Colspan = 2;
                c.PaddingRight = 30;
                c.PaddingLeft = 195;
                maintable.AddCell(c);

                c = new PdfPCell();
                c.Border = 0;
                c.FixedHeight = 150;
                maintable.AddCell(c);

                FONT = FontFactory.GetFont("Calibri", 18f, Font.NORMAL, BaseColor.Black);

                // Subtitle row, right-aligned with a fixed height of 150.
                c = new PdfPCell(new Phrase(userDefinedFileSubtitle, FONT));
                c.HorizontalAlignment = Element.ALIGN_RIGHT;
                c.Border = 0;
                c.Colspan = 2;
                c.Padding = 1;
                c.PaddingRight = 30;
                c.FixedHeight = 150;
                maintable.AddCell(c);

                c = new PdfPCell();
                c.Border = 0;
                maintable.AddCell(c);
                FONT = FontFactory.GetFont("Calibri", 18f, Font.NORMAL, BaseColor.Black);

                // Bottom logo: the built-in resource when there is no custom logo, or otherwise
                // the custom logo again, fitted within 60 by 123.
                iTextSharp.text.Image img3;
                if (_reportOptions.CoverPage.CustomLogo == "")
                {
                    img3 = iTextSharp.text.Image.GetInstance(calnoVio.PHAGlobal.HelperClasses.PrinterHelper.ImageBytes(Resources.calnoVioLogo));
                }
                else
                {
                    img3 = iTextSharp.text.Image.GetInstance(_reportOptions.CoverPage.CustomLogo);
                }
                img3.ScaleToFit(60, 123);
                c = new PdfPCell(img3);
                c.HorizontalAlignment = Element.ALIGN_CENTER;
                c.VerticalAlignment = Element.ALIGN_BOTTOM;
                c.Border = 0;
                c.Colspan = 2;
                c.Padding = 1;
                c.PaddingRight = 50;
                // This second alignment setting replaces ALIGN_CENTER above, so the logo sits to
                // the right with 50 right padding.
                c.HorizontalAlignment = Element.ALIGN_RIGHT;
                maintable.AddCell(c);

                p1.Add(maintable);
                _document.Add(p1);

                // Closing writes the page out; the using block then closes the file stream.
                _document.Close();
            }
            return cPdfPath;
        }
        /// <summary>
        /// Renders one image file onto a single Letter page in Output.pdf in the application folder
        /// and returns that path; each call overwrites the last output.
        /// </summary>
        private string convertImagetoPDF(string sourceImage)
        {
            var _document = new Document(iTextSharp.text.PageSize.Letter);
            _document.SetMargins(20, 20, 20, 20);
            var cPdfPath = Path.Combine(Path.Combine(calnoVio.Base.Path.GetFolder(), "Output.pdf"));
            var cPdfStream = new FileStream(cPdfPath, FileMode.Create, FileAccess.Write, FileShare.Read);
            PdfWriter.GetInstance(_document, cPdfStream);
            _document.Open();
            _document.NewPage();
            // The image is loaded from the path in userDefinedFile, and the using block below
            // disposes it.
            System.Drawing.Image autoImage = System.Drawing.Image.FromFile(sourceImage);

            System.Drawing.Imaging.ImageFormat imageFormat = autoImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed ||
                        autoImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format4bppIndexed ||
                        autoImage.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed
                        ? System.Drawing.Imaging.ImageFormat.Tiff
                        : System.Drawing.Imaging.ImageFormat.Jpeg;

            // Disposing the System.Drawing image after its bytes are taken releases the source
            // file.
            using (var tmp = autoImage)
            {
                // iTextSharp function to read image as iTextSharp.Image object
                iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(calnoVio.PHAGlobal.HelperClasses.PrinterHelper.ImageBytes(tmp));


                image.Alignment = Element.ALIGN_CENTER;

                // With fitting on, the image is scaled down or up to fit the page less 10 points
                // each way, keeping its proportions (Letter 612 by 792 gives at most 602 by 782);
                // otherwise it keeps its natural size.
                if (fitImageToPage)
                {
                    image.ScaleToFit(_document.PageSize.Width - 10, _document.PageSize.Height - 10);
                }

                _document.Add(image);
            }

            // Closing the document completes the PDF before the stream is closed explicitly.
            _document.Close();
            cPdfStream.Close(); // iTextSharp.LGPLv2.Core leaves the output stream open
            return cPdfPath;
        }
    }


}

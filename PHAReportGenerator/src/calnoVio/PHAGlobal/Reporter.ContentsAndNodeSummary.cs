/*
 * Builds parts of the PDF report and post-processes the finished report file. It swaps placeholder
 * column names for real ones, copies the report with a bookmark tree, and writes a
 * table-of-contents document followed by the report's pages. It also renders a node summary table,
 * attaches generated section files to the configured sections, and reorders rows by likelihood.
 * The methods share the static report state: options (output file, sections, node names, paper
 * settings), the _pdfDoc and _writer fields, and the current study's temp folder. AddTOC lists
 * only sections whose PDFFilename is set, which SetSectionsPDFFiles fills in from generated files
 * such as the one CreateNodeSummary returns. Most methods catch every exception and return a
 * fallback value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.util;
using System.Text;
using System.Windows.Forms;
using calnoVio.PHAGlobal.Abstraction;
using calnoVio.PHAGlobal.HelperClasses;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;
using PHAReportGenerator.Properties;
using System.IO;
using calnoVio.PHAGlobal.Classes;

namespace calnoVio.PHAGlobal
{



    public static partial class Reporter
    {
        #region Common Replacements
        /// <summary>
        /// Picks the first selected node whose template is not LOPA, or is LOPA when LOPA is true.
        /// If that node has no column named exactly columnName, each "Numbering" in the name
        /// becomes "#", so "FirstColumnNumbering" turns into "FirstColumn#". A name that does exist
        /// is returned unchanged.
        /// </summary>
        private static string GetNumberingColumnName(string columnName, List<StudyNode> nodesSelected, bool LOPA = false)
        {
            try
            {
                if (!LOPA)
                {
                    // If no selected node passes the template filter, FirstOrDefault yields null
                    // and the dereference throws. The empty catch then returns columnName as it
                    // was passed in. The name match uses string.Equals, which is ordinal and
                    // case-sensitive.
                    if (nodesSelected.Where(ns => ns.TemplateType != Enumerations.TemplateType.LOPA).FirstOrDefault().Columns.Where(c => c.Name.Equals(columnName)).FirstOrDefault() == null)
                        columnName = columnName.Replace("Numbering", "#");
                }
                else
                {
                    if (nodesSelected.Where(ns => ns.TemplateType == Enumerations.TemplateType.LOPA).FirstOrDefault().Columns.Where(c => c.Name.Equals(columnName)).FirstOrDefault() == null)
                        columnName = columnName.Replace("Numbering", "#");
                }
            }

            catch (Exception ex)
            {
            }

            return columnName;
        }

        /// <summary>
        /// Resolves placeholder DataColumn names against the first matching node. "FirstColumn"
        /// gives the name of its lowest-ID non-numbering column, and "FirstColumnNumbering" gives
        /// that name plus "#". Any other column name, or a throw such as no matching node or no
        /// non-numbering column, yields the empty string.
        /// </summary>
        private static string GetFirstColumnName(DataColumn col, List<StudyNode> nodesSelected, bool LOPA = false)
        {
            string result = "";
            try
            {
                if (!LOPA)
                {
                    // Ordering by ID before filtering makes "first" mean the smallest column ID,
                    // not the position in the Columns list.
                    if (col.ColumnName == "FirstColumn")
                        result = nodesSelected.Where(ns => ns.TemplateType != Enumerations.TemplateType.LOPA).FirstOrDefault().Columns.OrderBy(c => c.ID).Where(c => !c.IsNumberingColumn).FirstOrDefault().Name;
                    else if (col.ColumnName == "FirstColumnNumbering")
                        result = nodesSelected.Where(ns => ns.TemplateType != Enumerations.TemplateType.LOPA).FirstOrDefault().Columns.OrderBy(c => c.ID).Where(c => !c.IsNumberingColumn).FirstOrDefault().Name + "#";

                }
                else
                {
                    if (col.ColumnName == "FirstColumn")
                        result = nodesSelected.Where(ns => ns.TemplateType == Enumerations.TemplateType.LOPA).FirstOrDefault().Columns.OrderBy(c => c.ID).Where(c => !c.IsNumberingColumn).FirstOrDefault().Name;
                    else if (col.ColumnName == "FirstColumnNumbering")
                        result = nodesSelected.Where(ns => ns.TemplateType == Enumerations.TemplateType.LOPA).FirstOrDefault().Columns.OrderBy(c => c.ID).Where(c => !c.IsNumberingColumn).FirstOrDefault().Name + "#";
                }
            }
            catch (Exception ex)
            {
            }
            return result;
        }
        #endregion


        /// <summary>
        /// Copies every page of options.outputFilename into Bookmarks.pdf in the temp folder and
        /// attaches an outline tree. Its single root is titled after the product and opens page 1.
        /// Node, appendix and project-information sections are gathered under group entries, and
        /// other section types sit directly under the root.
        /// </summary>
        private static string AddBookmarks()
        {
            string outputFileWithBookMarks = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "Bookmarks.pdf");
            try
            {
                PdfReader reader = new PdfReader(options.outputFilename);
                // Page 1's size only serves to open the document; PdfCopy adds each imported page
                // with that page's own size.
                Document document = new Document(reader.GetPageSizeWithRotation(1));

                using (FileStream fs = new FileStream(outputFileWithBookMarks, FileMode.Create))
                {
                    PdfCopy copy = new PdfCopy(document, fs);
                    document.Open();

                    // PdfReader pages are numbered from 1, hence index + 1.
                    for (int index = 0; index < reader.NumberOfPages; index++)
                    {
                        var page = copy.GetImportedPage(reader, index + 1);
                        copy.AddPage(page);
                    }

                    // map0 is the root. map1, map2 and map3 are the group entries for node,
                    // appendix and project-information sections, and each collects its children in
                    // the matching kids list.
                    var map0 = new NullValueDictionary<string, object>();
                    var kids0 = new List<INullValueDictionary<string, object>>();

                    var map1 = new NullValueDictionary<string, object>();
                    var kids1 = new List<INullValueDictionary<string, object>>();

                    var map2 = new NullValueDictionary<string, object>();
                    var kids2 = new List<INullValueDictionary<string, object>>();

                    var map3 = new NullValueDictionary<string, object>();
                    var kids3 = new List<INullValueDictionary<string, object>>();

                    var outlines = new List<INullValueDictionary<string, object>>();

                    map0.Add("Title", Application.ProductName + " Report");
                    map0.Add("Action", "GoTo");
                    map0.Add("Page", "1");
                    map0.Add("Kids", kids0);

                    // Group entries get no Action or Page, so they only fold their children and do
                    // not jump anywhere.
                    map1.Add("Title", Translation.GetString("lblNodes"));
                    map1.Add("Kids", kids1);

                    map3.Add("Title", Translation.GetString("chkProjectDescription"));
                    map3.Add("Kids", kids3);

                    map2.Add("Title", Translation.GetString("chkAppendices"));
                    map2.Add("Kids", kids2);

                    // Each flag attaches its group under the root the first time a section of that
                    // type is met. A group with no sections is left out, and the groups appear in
                    // the order their types first occur in options.Sections.
                    bool bNodeAdded = false;
                    bool bAppendixAdded = false;
                    bool bInformationAdded = false;

                    foreach (var Section in options.Sections)
                    {
                        var mapChildren = new NullValueDictionary<string, object>();

                        switch (Section.SectionType)
                        {
                            case Enumerations.ReportSectionType.Node:
                                kids1.Add(mapChildren);
                                if (!bNodeAdded)
                                {
                                    kids0.Add(map1);
                                    bNodeAdded = true;
                                }

                                break;
                            case Enumerations.ReportSectionType.Appendix:
                                kids2.Add(mapChildren);
                                if (!bAppendixAdded)
                                {
                                    kids0.Add(map2);
                                    bAppendixAdded = true;
                                }

                                break;
                            case Enumerations.ReportSectionType.ProjectInfo:
                                kids3.Add(mapChildren);
                                if (!bInformationAdded)
                                {
                                    kids0.Add(map3);
                                    bInformationAdded = true;
                                }

                                break;
                            default:
                                // Types without a group, the cover page among them, are placed
                                // under the root in section order.
                                kids0.Add(mapChildren);
                                break;
                        }

                        // The child dictionary was added to its list before being filled; this
                        // works because the list holds the same object.
                        mapChildren["Title"] = Section.Section;
                        mapChildren["Action"] = "GoTo";

                        // The cover page is always page 1. Other sections are shifted past the
                        // contents page: a section at StartPage 3 bookmarks page 4 (StartPage
                        // already counts a cover page and disclaimer).
                        if (Section.SectionType == Enumerations.ReportSectionType.CoverPage)
                        {
                            mapChildren["Page"] = string.Format("{0}", 1);
                        }
                        else
                        {
                            mapChildren["Page"] = string.Format("{0}",
                                (Section.StartPage) + 1);
                        }
                    }

                    // Outlines must be set before document.Close, because closing is when PdfCopy
                    // writes the file out.
                    outlines.Add(map0);
                    copy.Outlines = outlines;
                    document.Close();
                }
            }
            catch (Exception ex)
            {

            }
            // The path is returned even if an exception stopped the copy, so the caller may get a
            // missing or partial file.
            return outputFileWithBookMarks;
        }



        /// <summary>
        /// Writes TOC.pdf: one or more contents pages followed by every page of
        /// options.outputFilename. Each entry links to its section's page inside this combined
        /// file, and the file path is returned.
        /// </summary>
        private static string AddTOC()
        {
            // The contents pages use a fixed 850 by 1100 page; the appended report pages later
            // switch to each source page's own size.
            Document pdfDoc = new Document(new Rectangle(850, 1100));
            string reportTmpName = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "TOC.pdf");
            try
            {
                var tocStream = new FileStream(reportTmpName, FileMode.Create);
                PdfWriter writer = PdfWriter.GetInstance(pdfDoc, tocStream);

                string inputFilePath = options.outputFilename;
                byte[] inputFile = File.ReadAllBytes(inputFilePath); // Read from an existing PDF

                PdfReader pdfReader = new PdfReader(inputFile);

                PdfStamper pdfStamper;
                MemoryStream ms;
                using (ms = new MemoryStream())
                {
                    pdfStamper = new PdfStamper(pdfReader, ms);

                    pdfDoc.Open();

                    string sourcePath = inputFilePath;
                    PdfReader pdfReader1 = new PdfReader(sourcePath);

                    Font fontTOC1 = FontFactory.GetFont(ApplicationFont, 11, Font.NORMAL, BaseColor.Black);

                    // New margins apply to pages begun after the call, which is why NewPage
                    // follows SetMargins.
                    pdfDoc.SetMargins(30, 30, 50, 50);
                    pdfDoc.NewPage();
                    iTextSharp.text.Paragraph para = new iTextSharp.text.Paragraph();
                    para.SpacingBefore = 10f;

                    // The layout uses two columns at 90:10. The title cell spans both, and a blank
                    // 20-point borderless row separates it from the entries.
                    PdfPTable tableLayout = new PdfPTable(2);
                    int[] headers1 = { 90, 10 }; //Header Widths 
                    tableLayout.WidthPercentage = 90;
                    tableLayout.SetWidths(headers1);

                    PdfPCell cell = new PdfPCell(CreateSelector(fontTOC1).Process(Translation.GetString("txtTableofContents")));

                    BaseColor productColor = PrinterHelper.GetProductColor();
                    // The title band's shading runs along the axis from (0,30) to (600,0),
                    // blending the product colour into white.
                    ShadingColor shading = new ShadingColor(new PdfShadingPattern(PdfShading.SimpleAxial(writer, 0, 30, 600, 0, productColor, BaseColor.White)));

                    cell.BackgroundColor = shading;
                    cell.Colspan = 2;
                    cell.FixedHeight = 30f;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    cell.Border = 0;
                    tableLayout.AddCell(cell);

                    cell = new PdfPCell(new Phrase(" ", fontTOC1));
                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                    cell.FixedHeight = 20f;
                    cell.Colspan = 2;
                    cell.Border = 0;

                    tableLayout.AddCell(cell);

                    fontTOC1 = FontFactory.GetFont(ApplicationFont, 10, Font.NORMAL, BaseColor.Black);

                    FontSelector _selector = CreateSelector(fontTOC1);

                    // One dotted-leader chunk is reused for every entry to fill the gap between
                    // the title and the page number.
                    Chunk chunk1 = new Chunk(new DottedLineSeparator());

                    para.Add(tableLayout);

                    MultiColumnText mct = new MultiColumnText();
                    // Lays out one column between x 72 and 750 with a 24-point gutter.
                    mct.AddRegularColumns(72, 750, 24, 1);

                    Paragraph p;
                    Font fPages = FontFactory.GetFont(ApplicationFont, Convert.ToInt32(options.Paperoptions.TOCFontSize), Font.NORMAL, BaseColor.Blue);
                    Font fTitle = FontFactory.GetFont(ApplicationFont, Convert.ToInt32(options.Paperoptions.TOCFontSize), Font.NORMAL, BaseColor.Black);

                    // A section is listed only if it has a generated PDF file. Node sections must
                    // also be among the selected options.nodes. The cover page, the "Disclaimer"
                    // section and internal covers are never listed.
                    foreach (var item in options.Sections)
                    {
                        if (!string.IsNullOrEmpty(item.PDFFilename))
                        {
                            if (item.SectionType != Enumerations.ReportSectionType.Node || options.nodes.Contains(item.Section))
                            {
                                if (item.Section != Translation.GetString("chkCoverpage") && item.Section != "Disclaimer" && item.SectionType != Enumerations.ReportSectionType.InternalCover)
                                {
                                    Chunk c1 = new Chunk(item.Section, fTitle);
                                    // The link goes to StartPage when options.CoverPage is true
                                    // and to StartPage + 1 otherwise. For example, StartPage 5
                                    // links to page 5 with a cover page and page 6 without one.
                                    c1.SetAction(PdfAction.GotoLocalPage(item.StartPage + ((options.CoverPage == true) ? 0 : 1), new PdfDestination(PdfDestination.XYZ), writer));
                                    p = new Paragraph(c1);

                                    if (options.PageNumberTOC)
                                    {
                                        p.Add(chunk1);

                                        // The printed number is StartPage unchanged, so without a
                                        // cover page it is one less than the link target.
                                        int page = item.StartPage;
                                        Chunk c2 = new Chunk(page.ToString(), fPages);
                                        c2.SetAction(PdfAction.GotoLocalPage(item.StartPage + ((options.CoverPage == true) ? 0 : 1), new PdfDestination(PdfDestination.XYZ), writer));
                                        p.Add(c2);
                                    }
                                    mct.AddElement(p);
                                }
                            }
                        }
                    }

                    pdfDoc.Add(para);
                    pdfDoc.Add(mct);


                    // Appends each report page after the contents pages. SetPageSize must come
                    // before NewPage so that the new page takes the source page's rotated size.
                    for (int page = 1; page < pdfReader1.NumberOfPages + 1; page++)
                    {
                        pdfDoc.SetPageSize(pdfReader1.GetPageSizeWithRotation(page));
                        pdfDoc.NewPage();

                        // On the first report page, a blank chunk carries a named destination
                        // whose name is the source file path.
                        if (page == 1)
                        {
                            Chunk ck = new Chunk(" ");
                            ck.SetLocalDestination(sourcePath);
                            pdfDoc.Add(ck);
                        }

                        PdfImportedPage importedPage = writer.GetImportedPage(pdfReader1, page);

                        // The page box already has the rotation applied, so the content is drawn
                        // back upright to fill it.
                        AddUnrotated(writer.DirectContent, importedPage, pdfReader1, page);
                    }


                    // Closing pdfDoc finishes TOC.pdf; tocStream is then closed separately.
                    pdfStamper.Close();
                    pdfDoc.Close();
                    tocStream.Close(); // iTextSharp.LGPLv2.Core leaves the output stream open
                }
            }
            catch (Exception ex)
            {
            }

            // The path is returned even when an exception interrupted writing.
            return reportTmpName;
        }

        /// <summary>
        /// Draws an imported page as a template with matrices that undo the source rotation. For
        /// 90°, (0,-1,1,0,0,height) turns the content back and lifts it up by the page height so
        /// it lands inside the page box.
        /// </summary>
        internal static void AddUnrotated(PdfContentByte cb, PdfImportedPage importedPage, PdfReader reader, int page)
        {
            // Both sizes come with rotation applied, so for 90 and 270 degrees width and height
            // are swapped relative to the unrotated media box. The translations below use these
            // swapped values.
            float width = reader.GetPageSizeWithRotation(page).Width;

            float height = reader.GetPageSizeWithRotation(page).Height;

            switch (reader.GetPageRotation(page))
            {
                case 90:
                    cb.AddTemplate(importedPage, 0, -1.0F, 1.0F, 0, 0, height);
                    break;
                case 180:
                    // For 180 degrees the matrix maps (x, y) to (width - x, height - y), which
                    // flips both axes and keeps the content inside the box.
                    cb.AddTemplate(importedPage, -1.0F, 0, 0, -1.0F, width, height);
                    break;
                case 270:
                    // For 270 degrees, (x, y) maps to (width - y, x). Take a 600 by 800 page
                    // rotated 270: width is 800 and height 600, so corner (600, 800) lands at (0,
                    // 600) and the origin at (800, 0), filling the 800 by 600 box.
                    cb.AddTemplate(importedPage, 0, 1.0F, -1.0F, 0, width, 0);
                    break;
                default:
                    // Rotation 0, and any value not handled above, draws the page at the origin
                    // unchanged.
                    cb.AddTemplate(importedPage, 0, 0);
                    break;
            }
        }



        #region Fault Trees
        private static void CreateFaultTree(StudyNode nd, Document _pdfDoc)
        {
        }
        #endregion

        #region Node Info
        /// <summary>
        /// Renders NodeSummary.pdf, a titled table with one row per selected node name giving its
        /// name, description and drawing numbers. It returns a ReportSection naming the file.
        /// </summary>
        private static Reporter.ReportSection CreateNodeSummary()
        {
            try
            {
                string output = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "NodeSummary.pdf");
                using (FileStream fs = new FileStream(output, FileMode.Create))
                {
                    // CreatePdfDoc sets the shared _pdfDoc and _writer fields through ref, so
                    // these statics refer to this file's document until it is closed.
                    CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);

                    _pdfDoc.SetPageSize(new Rectangle(850, 1100));
                    _pdfDoc.SetMargins(25, 25, 50, 50);
                    _pdfDoc.NewPage();

                    PdfPTable dataTable = new PdfPTable(3);

                    dataTable.WidthPercentage = 100;
                    // HeaderRows = 1 repeats the header row on every page the table spans.
                    dataTable.HeaderRows = 1;
                    int[] headers = { 20, 40, 40 }; //Header Widths
                    dataTable.SetWidths(headers);

                    Font fh = FontFactory.GetFont(ApplicationFont, 11, Font.BOLD, BaseColor.Black);

                    BaseColor cellColor = PrinterHelper.GetProductColor();
                    PdfPCell cell = new PdfPCell(new Phrase(Translation.GetString("Node"), fh));
                    cell.FixedHeight = 30;
                    cell.BackgroundColor = cellColor;
                    cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    dataTable.AddCell(cell);

                    cell = new PdfPCell(new Phrase(Translation.GetString("colDescription"), fh));
                    cell.FixedHeight = 30;
                    cell.BackgroundColor = cellColor;
                    cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    dataTable.AddCell(cell);

                    cell = new PdfPCell(new Phrase(Translation.GetString("colDrawingNumbers"), fh));
                    cell.FixedHeight = 30;
                    cell.BackgroundColor = cellColor;
                    cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    dataTable.AddCell(cell);

                    // Starting at 2 makes the first row white and the second tinted, with the two
                    // colours alternating from there.
                    int i = 2;

                    //=========================Table Rows==================================
                    foreach (var node in options.nodes)
                    {
                        // Application.DoEvents lets the WinForms message loop run while rows are
                        // built.
                        Application.DoEvents();
                        if (i == 1)
                        {
                            i = 2;
                            cellColor = new BaseColor(247, 249, 242);
                        }
                        else
                        {
                            i = 1;
                            cellColor = new BaseColor(255, 255, 255);
                        }

                        // Looks up the node by exact name, taking the first match if names repeat.
                        // If there is no match, nodesel is null and the next line throws into the
                        // catch.
                        var nodesel = GlobalClasses.CurrentStudy.Nodes.Where(x => x.Name.Equals(node)).FirstOrDefault();

                        cell = new PdfPCell(_contentSelectorNormal.Process(nodesel.Name));
                        cell.HorizontalAlignment = Element.ALIGN_LEFT;
                        cell.BackgroundColor = cellColor;
                        cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                        // Name cells stay at a fixed 30 points, while the description and drawing
                        // cells have no fixed height and grow with their text.
                        cell.FixedHeight = 30;
                        dataTable.AddCell(cell);

                        string description = nodesel.Info.Description;
                        // Null and empty descriptions both become "" before being passed to the
                        // font selector.
                        if (string.IsNullOrEmpty(description))
                            description = "";

                        cell = new PdfPCell(_contentSelectorNormal.Process(description));
                        cell.BackgroundColor = cellColor;
                        cell.HorizontalAlignment = Element.ALIGN_LEFT;
                        dataTable.AddCell(cell);

                        string DrawingNumbers = nodesel.Info.DrawingNumbers;
                        if (string.IsNullOrEmpty(DrawingNumbers))
                            DrawingNumbers = "";

                        cell = new PdfPCell(_contentSelectorNormal.Process(DrawingNumbers));
                        cell.BackgroundColor = cellColor;
                        cell.HorizontalAlignment = Element.ALIGN_LEFT;
                        dataTable.AddCell(cell);
                    }

                    //=========================Table Rows==================================

                    Paragraph p = new Paragraph();
                    p.SpacingBefore = 35;

                    PdfPTable tableLayout = new PdfPTable(1);
                    tableLayout.WidthPercentage = 100;

                    PdfPCell cell1 = new PdfPCell(CreateSelector(FontFactory.GetFont(ApplicationFont, 11, Font.NORMAL, BaseColor.Black)).Process(Translation.rm.GetString("chkNodeSummary")));
                    cell1.BackgroundColor = _color;
                    cell1.FixedHeight = 30f;
                    cell1.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    cell1.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    cell1.Border = 0;
                    tableLayout.AddCell(cell1);

                    // KeepTogether moves the block to a new page rather than splitting it, when it
                    // fits on one page. SplitLate false lets the row holding the whole data table
                    // split on the current page.
                    tableLayout.KeepTogether = true;
                    tableLayout.SplitLate = false;

                    PdfPCell cell3 = new PdfPCell();
                    cell3.Border = 0;
                    // Nesting the data table in a single borderless cell keeps the title band and
                    // the table together as one block.
                    cell3.AddElement(dataTable);
                    tableLayout.AddCell(cell3);

                    p.Add(tableLayout);

                    _pdfDoc.Add(p);
                    _pdfDoc.Close();

                    // fs is closed after _pdfDoc, and the using block disposes it again.
                    fs.Close();
                }

                // The trimmed title is the key SetSectionsPDFFiles matches against
                // options.Sections.
                return new ReportSection()
                {
                    PDFFilename = output,
                    Section = Translation.rm.GetString("chkNodeSummary").Trim()
                };
            }

            catch (Exception ex)
            {
                // On any failure the section comes back with an empty PDFFilename and an untrimmed
                // title.
                return new ReportSection()
                {
                    PDFFilename = "",
                    Section = Translation.rm.GetString("chkNodeSummary")
                };
            }

        }
        #endregion

        /// <summary>
        /// Copies file paths from generated sections onto options.Sections by exact, case-sensitive
        /// title match. If titles repeat, the first match wins. Sections with no match keep their
        /// current PDFFilename.
        /// </summary>
        private static void SetSectionsPDFFiles(List<Reporter.ReportSection> pdfFiles)
        {
            try
            {
                foreach (var item in options.Sections)
                {
                    var result = pdfFiles.Where(p => p.Section == item.Section).FirstOrDefault();
                    if (result != null)
                    {
                        item.PDFFilename = result.PDFFilename;
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns a copy of temp with rows grouped by their "Likelyhood" text. Values that parse
        /// as integers are ordered numerically, and the rest by text. For "ASC", values 2, 10, B,
        /// A, 2 give rows 2, 2, 10, A, B; for "DESC" they give B, A, 10, 2, 2.
        /// </summary>
        private static DataTable SortLikelihood(DataTable temp, string lSort)
        {
            try
            {
                DataTable dt = new DataTable();

                List<string> Unsortedlikelyhoods = new List<string>();

                foreach (DataRow r in temp.Rows)
                {
                    Unsortedlikelyhoods.Add(r["Likelyhood"].ToString());
                }

                List<int> numericValues = new List<int>();
                List<string> stringValues = new List<string>();

                // Distinct ensures each value's rows are imported once; within a value, rows keep
                // their order in temp.
                foreach (var l in Unsortedlikelyhoods.Distinct())
                {
                    int n;
                    bool isNumeric = int.TryParse(l, out n);
                    if (isNumeric)
                        numericValues.Add(n);
                    else
                        stringValues.Add(l.ToString());
                }

                // Clone copies only the schema, so dt starts with no rows.
                dt = temp.Clone();
                // Any lSort other than "ASC" or "DESC" matches no case, so an empty table with
                // temp's columns is returned.
                switch (lSort)
                {
                    case "ASC":

                        numericValues.Sort();
                        // Both the numbers and the strings are sorted ascending, and numeric
                        // values come before text.
                        stringValues.Sort();


                        foreach (int i in numericValues)
                        {
                            // Each value is matched back to its rows by string equality, and
                            // every row with that value is imported.
                            var likelyValues = temp.AsEnumerable().Where(x => x["Likelyhood"].ToString() == i.ToString());
                            foreach (var row in likelyValues) dt.ImportRow(row);
                        }

                        foreach (string letter in stringValues)
                        {
                            var likelyValues = temp.AsEnumerable().Where(x => x["Likelyhood"].ToString() == letter.ToString());
                            foreach (var row in likelyValues) dt.ImportRow(row);
                        }

                        break;
                    case "DESC":
                        numericValues = numericValues.OrderByDescending(i => i).ToList();
                        stringValues = stringValues.OrderByDescending(i => i).ToList();

                        // Descending order reverses the grouping: text values come first, then
                        // numbers from largest to smallest.
                        foreach (string letter in stringValues)
                        {
                            var likelyValues = temp.AsEnumerable().Where(x => x["Likelyhood"].ToString() == letter.ToString());
                            foreach (var row in likelyValues) dt.ImportRow(row);
                        }

                        foreach (int i in numericValues)
                        {
                            var likelyValues = temp.AsEnumerable().Where(x => x["Likelyhood"].ToString() == i.ToString());
                            foreach (var row in likelyValues) dt.ImportRow(row);
                        }

                        break;
                }
                return dt;
            }
            catch (Exception ex)
            {
                // A failure, such as temp having no "Likelyhood" column, returns null rather than
                // a table.
                return null;
            }

        }
    }
}

/*
 * Builds separate report sections as PDF files in the current study's temp folder: a main or
 * per-section cover page, an executive summary and an MOC review table. Each builder calls
 * CreatePdfDoc to place a new document and writer into the shared static fields _pdfDoc and
 * _writer. It then lays the content out with iTextSharp tables, closes the document and returns a
 * ReportSection pairing the file path with a section title. Because the builders share those
 * fields, calls must not overlap. Exceptions are caught and reported as a ReportSection with an
 * empty PDFFilename. Small helpers for colour packing, font overrides, node lookup, file names and
 * the date pattern follow.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using calnoVio.PHAGlobal.Abstraction;
using System.IO;
using calnoVio.PHAGlobal.HelperClasses;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using Ionic.Zip;
using PHAReportGenerator.Properties;
using calnoVio.PHAGlobal.Classes;

namespace calnoVio.PHAGlobal
{
    public static partial class Reporter
    {
        public static ReportSection AddCoverPage(bool section = false, string sectionName = "")
        {
            try
            {
                // With section true the title becomes the section name plus " Cover", e.g.
                // "Finding Summary" gives "Finding Summary Cover". Otherwise the translated
                // cover-page string is used. The chosen title also names the PDF file.
                var sectionA = sectionName + " Cover";
                string strSectionName = section == true ? sectionA : Translation.GetString("chkCoverpage");
                var fileName = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, strSectionName + ".pdf");
                // FileMode.Create truncates any file left from an earlier run with the same
                // section name.
                using (var fs = new FileStream(fileName, FileMode.Create))
                {
                    // CreatePdfDoc replaces the shared _pdfDoc and _writer for this file, so
                    // everything below writes into the newly created document.
                    CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
                    _pdfDoc.SetPageSize(new Rectangle(850, 1100));

                    // Left, right and top margins are zero and the bottom margin is 30, so the
                    // full-page background image can reach the page edges.
                    _pdfDoc.SetMargins(0f, 0f, 0f, 30f);
                    _pdfDoc.NewPage();
                    var pHtml = new Paragraph();
                    // The four columns get relative widths 3:10:27:60, i.e. 3%, 10%, 27% and 60%
                    // of the page width. ExtendLastRow stretches the final row down to the bottom
                    // of the page.
                    var htmlTable = new PdfPTable(4) { ExtendLastRow = true };
                    htmlTable.SetWidths(new int[] { 3, 10, 27, 60 });
                    htmlTable.WidthPercentage = 100;
                    // The front-cover artwork is used for the main cover, and the mid-cover
                    // artwork replaces it when a section cover is requested.
                    System.Drawing.Image objImage = Resources.PSMPro_FrontCover;
                    if (section == true)
                    {
                        objImage = Resources.PSMPro_MidCover;
                    }
                    // The path is built by plain concatenation, so tempFolder must end with a
                    // directory separator for cover.png to land inside it.
                    objImage.Save(GlobalClasses.CurrentStudy.tempFolder + "cover.png");
                    var image = Image.GetInstance(GlobalClasses.CurrentStudy.tempFolder + "cover.png");
                    image.ScaleToFit(850, 1100);
                    // UNDERLYING draws the image behind later content, so the layout table is laid
                    // over the artwork.
                    image.Alignment = Image.UNDERLYING;
                    _pdfDoc.Add(image);

                    // Cells fill rows left to right across four columns. Row 1 takes the 65-high
                    // spacer, the two-column spacer and the first 88-high spacer. Row 2 takes the
                    // second 88-high spacer, the logo and the two-column title cell. Row 3 takes
                    // the 280 spacer, the 150 blank and one 220 spacer. Row 4 takes two more 220
                    // spacers and the description. Row 5 takes the 210 and 90 spacers and the
                    // customer logo.
                    var pc = new Paragraph();
                    PdfPCell cell = new PdfPCell { FixedHeight = 65, Border = 0 };
                    htmlTable.AddCell(cell);
                    cell = new PdfPCell
                    {
                        Border = 0,
                        Colspan = 2
                    };
                    htmlTable.AddCell(cell);

                    cell = new PdfPCell { Border = 0, FixedHeight = 88 };
                    htmlTable.AddCell(cell);
                    // The same spacer instance is added twice. The first copy ends row 1 in column
                    // 4 and the second starts row 2 in column 1.
                    htmlTable.AddCell(cell);

                    cell = new PdfPCell { Border = 0, Colspan = 1 };
                    System.Drawing.Image img = Resources.PSMProLogo_NoBackground;
                    Image image2 = Image.GetInstance(PrinterHelper.ImageBytes(img));
                    // ScaleToFit keeps the aspect ratio while fitting the logo inside an 88 by 88
                    // box.
                    image2.ScaleToFit(88, 88);
                    cell.AddElement(image2);
                    htmlTable.AddCell(cell);

                    BaseColor cs = new BaseColor(51, 77, 29);
                    Font f = FontFactory.GetFont(ApplicationFont, 38, Font.BOLD, cs);
                    // This two-column cell in columns 3 and 4 of row 2 holds either the section
                    // heading or the product title, plus a grey second line.
                    cell = new PdfPCell { FixedHeight = 90, Border = 0, Colspan = 2, PaddingTop = 0, VerticalAlignment = Element.ALIGN_TOP, PaddingLeft = 20 };
                    if (section == true)
                    {
                        var c1 = new Chunk(" ", f);
                        cs = PrinterHelper.GetProductColor();
                        f = FontFactory.GetFont(ApplicationFont, 32, Font.NORMAL, cs);
                        var section_name = "";

                        // Only these two section names produce heading text. Any other name leaves
                        // the heading chunk empty, so only the leading space is drawn.
                        if (sectionName.Equals("Finding Summary"))
                        {
                            section_name = "Finding Summary";
                        }
                        else if (sectionName.Equals("Detailed Findings"))
                        {
                            section_name = "Detailed Findings";
                        }

                        var c2 = new Chunk(section_name, f);

                        var p = new Phrase(c1);
                        p.Add(c2);
                        cell.AddElement(p);


                        cs = new BaseColor(179, 179, 179);
                        f = FontFactory.GetFont(ApplicationFont, 17, Font.BOLD, cs);

                        var version = System.Reflection.Assembly.GetExecutingAssembly();
                        c1 = new Chunk("  ", f);
                        cell.AddElement(c1);

                        htmlTable.AddCell(cell);
                    }
                    else
                    {
                        // The main cover title is white 38-point text built from three chunks in
                        // bold, normal and italic weights within one phrase.
                        cs = new BaseColor(255, 255, 255);
                        f = FontFactory.GetFont(ApplicationFont, 38, Font.BOLD, cs);
                        var c1 = new Chunk(" " + Application.ProductName, f);
                        c1 = new Chunk("PSM", f);

                        var p = new Phrase(c1);

                        f = FontFactory.GetFont(ApplicationFont, 38, Font.NORMAL, cs);
                        c1 = new Chunk("Pro™ ", f);
                        p.Add(c1);

                        f = FontFactory.GetFont(ApplicationFont, 38, Font.ITALIC, cs);
                        var c2 = new Chunk("Report", f);
                        p.Add(c2);

                        cell.AddElement(p);


                        cs = new BaseColor(179, 179, 179);
                        f = FontFactory.GetFont(ApplicationFont, 17, Font.BOLD, cs);

                        // The grey line under the title shows the Comments field of the executing
                        // assembly's file version information.
                        var version = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                        c2 = new Chunk("  " + version.Comments, f);
                        cell.AddElement(c2);

                        htmlTable.AddCell(cell);
                    }

                    cell = new PdfPCell { Border = 0, FixedHeight = 280 };
                    htmlTable.AddCell(cell);
                    cell = new PdfPCell(new Phrase(" ")) { Border = 0, Colspan = 2, FixedHeight = 150 };
                    htmlTable.AddCell(cell);

                    cell = new PdfPCell { Border = 0, FixedHeight = 220 };
                    cell.Border = 0;

                    htmlTable.AddCell(cell);
                    htmlTable.AddCell(cell);
                    htmlTable.AddCell(cell);

                    // The description font size comes from the paper options. A value that
                    // Convert.ToInt32 cannot parse throws, and the catch below turns that into an
                    // empty PDFFilename.
                    f = FontFactory.GetFont(ApplicationFont, Convert.ToInt32(options.Paperoptions.CoverPageFontSize), Font.NORMAL, BaseColor.Black);
                    // The 350-point left padding pushes the right-aligned description into the
                    // right half of columns 3 and 4. The text is passed through the content
                    // selector built for this font.
                    cell = new PdfPCell(CreateSelector(f).Process(options.Coverpageoptions.description)) { HorizontalAlignment = Element.ALIGN_RIGHT, Border = 0, Padding = 1, Colspan = 2, PaddingRight = 30, PaddingLeft = 350 };
                    htmlTable.AddCell(cell);

                    cell = new PdfPCell { Border = 0, FixedHeight = 210 };
                    htmlTable.AddCell(cell);

                    cell = new PdfPCell { Border = 0, FixedHeight = 90 };
                    htmlTable.AddCell(cell);
                    f = FontFactory.GetFont(ApplicationFont, 18, Font.NORMAL, BaseColor.Black);
                    Image objPictureFrame;
                    // An empty customLogoPath selects the built-in logo. Any other value is loaded
                    // as an image file, and a missing or unreadable file falls into the catch.
                    if (options.Coverpageoptions.customLogoPath == "")
                    {
                        objPictureFrame = Image.GetInstance(PrinterHelper.ImageBytes(Resources.calnoVioLogo));
                    }
                    else
                    {
                        objPictureFrame = Image.GetInstance(options.Coverpageoptions.customLogoPath);
                    }
                    // The logo is scaled proportionally to fit within 60 wide by 123 high.
                    objPictureFrame.ScaleToFit(60, 123);
                    cell = new PdfPCell(objPictureFrame);
                    cell.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
                    cell.VerticalAlignment = PdfPCell.ALIGN_BOTTOM;
                    cell.Border = 0;
                    cell.Colspan = 2;
                    cell.Padding = 1;
                    cell.PaddingRight = 50;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
                    htmlTable.AddCell(cell);




                    // The table is wrapped in a paragraph and added after the background image, so
                    // it is laid over it.
                    pc.Add(htmlTable);
                    _pdfDoc.Add(pc);
                    // The document must be closed before the stream so iTextSharp can flush the
                    // final PDF structure into the still-open file.
                    _pdfDoc.Close();
                    fs.Close();
                }
                return new ReportSection { PDFFilename = fileName, Section = strSectionName };
            }
            catch (Exception ex)
            {
                // Callers tell a failed cover from a built one by the empty PDFFilename.
                return new ReportSection { PDFFilename = "", Section = Translation.GetString("chkCoverPage") };
            }

        }

        private static Paragraph CreatHtmlParagraph(string text)
        {

            return null;
        }

        public static ReportSection AddExecutiveSummary()
        {
            try
            {

                var fileName = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "ExecutiveSummary.pdf");
                using (var fs = new FileStream(fileName, FileMode.Create))
                {

                    // Uses the same 850 by 1100 page as the cover, but with 25-point side margins
                    // and 50-point top and bottom margins.
                    CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
                    var pageWidth = _pdfDoc.PageSize.Width;
                    var pageHeight = _pdfDoc.PageSize.Height;
                    _pdfDoc.SetPageSize(new Rectangle(850, 1100));
                    _pdfDoc.SetMargins(25f, 25f, 50f, 50f);
                    _pdfDoc.NewPage();

                    var htmlTable = new PdfPTable(1);
                    htmlTable.WidthPercentage = 100;
                    htmlTable.HeaderRows = 1;
                    var hpf = iTextSharp.text.FontFactory.GetFont(ApplicationFont, 11, Font.BOLD, BaseColor.Black);
                    var bSGrey = PrinterHelper.GetProductColor();

                    var pHtml = new Paragraph();
                    pHtml.SpacingBefore = 15;

                    var htmlTableObj = new PdfPTable(1);
                    htmlTableObj.WidthPercentage = 100;


                    // A single-cell table forms the centred banner with the translated heading on
                    // the _color background. It is followed by 20 points of spacing.
                    var cell = new PdfPCell(CreateSelector(FontFactory.GetFont(ApplicationFont, 11, Font.NORMAL, BaseColor.Black)).Process(Translation.rm.GetString("chkExecutiveSummary")))
                    {
                        BackgroundColor = _color,
                        FixedHeight = 30,
                        HorizontalAlignment = Element.ALIGN_CENTER,
                        VerticalAlignment = Element.ALIGN_MIDDLE,
                        Border = 0

                    };
                    htmlTableObj.SpacingAfter = 20;
                    htmlTableObj.AddCell(cell);
                    pHtml.Add(htmlTableObj);

                    // The body comes from the executive summary option text via CreatHtmlParagraph
                    // and follows the banner inside the same paragraph.
                    var contentReport = CreatHtmlParagraph(options.ExecutiveSummaryoptions.ExecutiveSummary);
                    pHtml.Add(contentReport);

                    _pdfDoc.Add(pHtml);
                    _pdfDoc.Close();
                    fs.Close();
                }
                // The returned section title is the translated executive summary string, the same
                // key used for the banner.
                return new ReportSection { PDFFilename = fileName, Section = Translation.GetString("chkExecutiveSummary") };
            }
            catch (Exception)
            {
                return new ReportSection { PDFFilename = "", Section = Translation.GetString("chkExecutiveSummary") };
            }
        }

        private static ReportSection CreateMOCReview()
        {
            try
            {
                var fileName = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "MOC.pdf");
                using (var fs = new FileStream(fileName, FileMode.Create))
                {

                    CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
                    var pageWidth = _pdfDoc.PageSize.Width;
                    var pageHeight = _pdfDoc.PageSize.Height;
                    _pdfDoc.SetPageSize(new Rectangle(850, 1100));
                    _pdfDoc.SetMargins(25f, 25f, 50f, 50f);
                    _pdfDoc.NewPage();

                    // The four columns (MOC number, date, unit, description) get 10%, 10%, 20% and
                    // 60% of the width. HeaderRows = 1 repeats the header row on each page the
                    // table spans.
                    var htmlTable = new PdfPTable(4);
                    htmlTable.WidthPercentage = 100;
                    htmlTable.HeaderRows = 1;
                    htmlTable.SetWidths(new int[] { 10, 10, 20, 60 });
                    var hpf = iTextSharp.text.FontFactory.GetFont(ApplicationFont, 11, Font.BOLD, BaseColor.Black);
                    var bSGrey = PrinterHelper.GetProductColor();

                    // The header cells use the product colour as background and a bold 11-point
                    // font. The unit and description headers are left aligned, unlike the first
                    // two.
                    var cell = new PdfPCell(new Phrase("MOC #", hpf))
                    {
                        FixedHeight = 30,
                        BackgroundColor = bSGrey,
                        VerticalAlignment = Element.ALIGN_MIDDLE,
                        HorizontalAlignment = Element.ALIGN_CENTER
                    };

                    htmlTable.AddCell(cell);

                    cell = new PdfPCell(new Phrase(Translation.GetString("lblDate"), hpf))
                    {
                        FixedHeight = 30,
                        BackgroundColor = bSGrey,
                        VerticalAlignment = Element.ALIGN_MIDDLE,
                        HorizontalAlignment = Element.ALIGN_CENTER
                    };
                    htmlTable.AddCell(cell);

                    cell = new PdfPCell(new Phrase(Translation.GetString("lblUnit"), hpf))
                    {
                        FixedHeight = 30,
                        BackgroundColor = bSGrey,
                        VerticalAlignment = Element.ALIGN_MIDDLE,
                        HorizontalAlignment = Element.ALIGN_LEFT

                    };
                    htmlTable.AddCell(cell);

                    cell = new PdfPCell(new Phrase(Translation.GetString("colDescription"), hpf))
                    {

                        FixedHeight = 30,
                        BackgroundColor = bSGrey,
                        VerticalAlignment = Element.ALIGN_MIDDLE,
                        HorizontalAlignment = Element.ALIGN_LEFT

                    };
                    htmlTable.AddCell(cell);

                    // A staging table keeps only the MOC rows that carry some content, so its row
                    // count later decides whether the section is written.
                    var dt = new DataTable();
                    dt.Columns.Add("MOC#");
                    dt.Columns.Add("Date");
                    dt.Columns.Add("Unit");
                    dt.Columns.Add("Description");

                    foreach (DataRow r in GlobalClasses.CurrentStudy.VariablesData.Tables["MOC"].Rows)
                    {
                        // A row is kept if any one of its four fields is non-empty. For example, a
                        // row with only a Date is kept, and a row with all four fields empty is
                        // dropped. DBNull values convert to empty strings through ToString.
                        if (GetValueIfNull(r["MOC#"].ToString(), "").ToString() != "" || GetValueIfNull(r["Date"].ToString(), "").ToString() != "" || GetValueIfNull(r["Unit"].ToString(), "").ToString() != "" || GetValueIfNull(r["Description"].ToString(), "").ToString() != "")
                        {
                            var drr = dt.NewRow();
                            drr["MOC#"] = GetValueIfNull(r["MOC#"].ToString(), "").ToString();
                            drr["Date"] = GetValueIfNull(r["Date"].ToString(), "").ToString();
                            drr["Unit"] = GetValueIfNull(r["Unit"].ToString(), "").ToString();
                            drr["Description"] = GetValueIfNull(r["Description"].ToString(), "").ToString();


                            dt.Rows.Add(drr);
                        }

                    }
                    // With toggle starting at 2, the first data row goes to the else branch and is
                    // white, the second is light-tinted, and they alternate after that.
                    var toggle = 2;
                    foreach (DataRow row in dt.Rows)
                    {
                        // Lets the Windows Forms message loop run between rows so the UI keeps
                        // responding while a long table is built.
                        Application.DoEvents();
                        if (toggle == 1)
                        {
                            toggle = 2;
                            bSGrey = new BaseColor(247, 249, 242);
                        }
                        else
                        {
                            toggle = 1;
                            bSGrey = new BaseColor(255, 255, 255);
                        }

                        // Only the MOC number cell has a fixed 30-point height. The other three
                        // cells use the same band colour so the whole row shares one background.
                        cell = new PdfPCell(_contentSelectorNormal.Process(row["MOC#"].ToString()))
                        {
                            HorizontalAlignment = Element.ALIGN_LEFT,
                            BackgroundColor = bSGrey,
                            VerticalAlignment = Element.ALIGN_TOP,
                            FixedHeight = 30
                        };
                        htmlTable.AddCell(cell);

                        cell = new PdfPCell(_contentSelectorNormal.Process(row["Date"].ToString()))
                        {
                            BackgroundColor = bSGrey,
                            HorizontalAlignment = Element.ALIGN_CENTER
                        };
                        htmlTable.AddCell(cell);

                        cell = new PdfPCell(_contentSelectorNormal.Process(row["Unit"].ToString()))
                        {
                            BackgroundColor = bSGrey,
                            HorizontalAlignment = Element.ALIGN_LEFT
                        };
                        htmlTable.AddCell(cell);

                        cell = new PdfPCell(_contentSelectorNormal.Process(row["Description"].ToString()))
                        {
                            BackgroundColor = bSGrey,
                            HorizontalAlignment = Element.ALIGN_LEFT
                        };
                        htmlTable.AddCell(cell);
                    }



                    var pHtml = new Paragraph();
                    pHtml.SpacingBefore = 15;

                    var htmlTableObj = new PdfPTable(1);
                    htmlTableObj.WidthPercentage = 100;


                    // The outer single-column table puts the translated MOC banner above the
                    // detail table.
                    cell = new PdfPCell(CreateSelector(FontFactory.GetFont(ApplicationFont, 11, Font.NORMAL, BaseColor.Black)).Process(Translation.rm.GetString("chkMOC")))
                    {
                        BackgroundColor = _color,
                        Border = 0,
                        FixedHeight = 30,
                        HorizontalAlignment = Element.ALIGN_CENTER,
                        VerticalAlignment = Element.ALIGN_MIDDLE
                    };

                    htmlTableObj.AddCell(cell);

                    // The detail table is nested in a borderless cell so it spans the same width
                    // as the banner above it.
                    cell = new PdfPCell
                    {
                        Border = 0
                    };
                    cell.AddElement(htmlTable);

                    htmlTableObj.AddCell(cell);


                    pHtml.Add(htmlTableObj);

                    // The section is written only when at least one MOC row survived filtering.
                    if (dt.Rows.Count > 0)
                    {
                        _pdfDoc.Add(pHtml);
                        _pdfDoc.Close();
                        fs.Close();
                    }
                    else
                    {
                        // With no rows, the stream is closed and the empty file is deleted from
                        // the temp folder.
                        fs.Close();
                        File.Delete(fileName);
                    }

                }
                return new ReportSection { PDFFilename = fileName, Section = Translation.GetString("chkMOC") };
            }
            catch (Exception ex)
            {
                return new ReportSection { PDFFilename = "", Section = Translation.GetString("chkMOC") };
            }
        }

        /// <summary>
        /// Packs the channels with red in the low byte, green in the second and blue in the third,
        /// the Win32 COLORREF layout. For example, (51, 77, 29) gives 51 + 19712 + 1900544 =
        /// 1920307. Inputs above 255 spill into the neighbouring channel's bits.
        /// </summary>
        public static int RGBtoInt(int r, int g, int b)
        {
            return r | (g << 8) | (b << 16);
        }

        /// <summary>
        /// Overwrites per-cell font settings in every row with the paper-wide custom values, unless
        /// the options say to keep each node's own font or size. An empty custom value leaves the
        /// cells unchanged.
        /// </summary>
        private static void OverridePaperStyle(DataTable dtData)
        {
            foreach (DataRow dr in dtData.Rows)
            {
                foreach (DataColumn dtc in dtData.Columns)
                {
                    // The column-name match is a case-insensitive substring test, so any column
                    // containing "_Font" (e.g. "Title_Font") receives CustomFont.
                    if (!options.Paperoptions.UseNodeFont && dtc.ColumnName.IndexOf("_Font", StringComparison.OrdinalIgnoreCase) != -1) //column name found
                    {
                        if (!string.IsNullOrEmpty(options.Paperoptions.CustomFont))
                        {
                            dr[dtc] = options.Paperoptions.CustomFont;
                        }
                    }

                    // "_FStyle" also contains "_FS", so it is excluded here. Thus "Title_FS" gets
                    // CustomFontSize while "Title_FStyle" keeps its value.
                    if (!options.Paperoptions.UseNodeFontSize && dtc.ColumnName.IndexOf("_FS", StringComparison.OrdinalIgnoreCase) != -1 && (dtc.ColumnName.IndexOf("_FStyle", StringComparison.OrdinalIgnoreCase) == -1)) //column name found
                    {
                        if (!string.IsNullOrEmpty(options.Paperoptions.CustomFontSize))
                        {
                            dr[dtc] = options.Paperoptions.CustomFontSize;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the position of the first node whose name matches case-insensitively. It returns
        /// 0 both for a match at the first node and when no node matches.
        /// </summary>
        private static int GetNodeIndexFromName(string name)
        {
            for (var i = 0; i < GlobalClasses.CurrentStudy.Nodes.Count; i++)
            {
                if (GlobalClasses.CurrentStudy.Nodes[i].Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// removes any invalide characters from a valid filename
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private static string ToValidFileName(string filename)
        {
            // Only colons are stripped. For example, "Node 1: Feed" becomes "Node 1 Feed", and
            // other characters pass through unchanged.
            return filename.Replace(":", "");
        }

        public static string GetDateFormat()
        {
            // A fixed day-first pattern is returned whatever the current culture, so day and month
            // order never follows regional settings.
            return "dd/MM/yyyy";
        }
    }
}

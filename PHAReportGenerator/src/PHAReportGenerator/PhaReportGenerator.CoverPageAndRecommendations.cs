/*
 * Builds an optional cover page for a PDF report with iTextSharp. When the cover page is enabled,
 * it switches the document to an 850 by 1100 point page and starts a new page. It then places a
 * full-page background image beneath the content and lays out spacers, logos, title text, the
 * description, an optional disclaimer and a bottom logo in a borderless three-column table. The
 * finished table is added once, wrapped in a paragraph, and another new page is started so the
 * report body begins on a fresh page with zero margins.
 */
using System.Drawing.Imaging;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PHAReportGenerator.Properties;

namespace PHAReportGenerator
{
    public partial class PhaReportGenerator
    {
        private void AddCoverPage(Document pdfDoc)
        {
            // Add the cover page
            if (!_reportOptions.IncludeCoverPage)
                return;

            // Size and margins are set before NewPage so that the page it starts uses them: no
            // left, right or top margin, and 30 points at the bottom.
            pdfDoc.SetPageSize(new Rectangle(850f, 1100f));
            pdfDoc.SetMargins(0f, 0f, 0f, 30f);

            pdfDoc.NewPage();

            // ExtendLastRow stretches the final row down to the bottom margin, which pushes the
            // bottom logo row to the foot of the page.
            var coverTable = new PdfPTable(3)
            {
                ExtendLastRow = true
            };
            // The widths are relative: across the full 850-point page they come to about 25.5, 85
            // and 739.5 points. Every row below is one narrow spacer cell plus cells spanning the
            // other two columns.
            coverTable.SetWidths(new[] { 3, 10, 87 });
            coverTable.WidthPercentage = 100f;

            // The embedded cover bitmap is written to cover.png in the folder from GetFolder,
            // overwriting any earlier copy, and then reloaded by path for iTextSharp.
            Resources.cover.Save(Path.Combine(calnoVio.Base.Path.GetFolder(), "cover.png"));
            var coverImg = Image.GetInstance(Path.Combine(calnoVio.Base.Path.GetFolder(), "cover.png"));
            coverImg.ScaleToFit(850f, 1100f);
            // UNDERLYING draws the image behind the later content, so the table prints over it as
            // a background.
            coverImg.Alignment = Image.UNDERLYING;
            pdfDoc.Add(coverImg);
            var paragraph2 = new Paragraph();

            //space
            var cell = new PdfPCell
            {
                FixedHeight = 65f,
                Border = Rectangle.NO_BORDER
            };
            coverTable.AddCell(cell);

            var cell2 = new PdfPCell
            {
                Border = Rectangle.NO_BORDER,
                Colspan = 2
            };

            coverTable.AddCell(cell2);

            //space
            cell = new PdfPCell
            {
                Border = Rectangle.NO_BORDER,
                FixedHeight = 88f
            };
            coverTable.AddCell(cell);

            //Proesss safety report logo
            cell2 = new PdfPCell
            {
                Border = Rectangle.NO_BORDER
            };

            //custom logo
            if (_reportOptions.CoverPage.CustomLogo == "")
                cell2.Colspan = 2;

            var logo = Image.GetInstance(calnoVio.PHAGlobal.HelperClasses.PrinterHelper.ImageBytes(Resources.PHAGlobalLogo_S));
            logo.ScaleToFit(88, 88);
            cell2.AddElement(logo);
            coverTable.AddCell(cell2);

            if (_reportOptions.CoverPage.CustomLogo != "")
            {
                cell2 = new PdfPCell
                {
                    Border = Rectangle.NO_BORDER,
                    PaddingLeft = 15,
                    VerticalAlignment = Element.ALIGN_MIDDLE,
                    HorizontalAlignment = Element.ALIGN_CENTER
                };

                logo = Image.GetInstance(_reportOptions.CoverPage.CustomLogo);
                var h = logo.Height;
                var width = logo.Width;
                // Scales the custom logo to 70 points high and keeps its aspect ratio. For
                // example, a 200 by 100 image gives a ratio of 0.7, which makes it 140 by 70;
                // ScaleToFit then scales to that same box.
                var ratio = 70 / h;
                h = h * ratio;
                width = width * ratio;
                logo.ScaleToFit(width, h);
                cell2.AddElement(logo);
                coverTable.AddCell(cell2);
            }

            //space
            cell = new PdfPCell
            {
                Border = Rectangle.NO_BORDER,
                FixedHeight = 90f
            };
            coverTable.AddCell(cell);

            //PHA REPORT and PROCESS SAFETY OFFICE

            var titleColor = new BaseColor(51, 77, 29);
            var titleFont = FontFactory.GetFont("Calibri", 38f, Font.BOLD, titleColor);

            // Title row: the fixed 90-point cell holds the green and red title phrase with the
            // gray tagline below it, aligned to the top.
            cell2 = new PdfPCell
            {
                FixedHeight = 90f,
                Border = Rectangle.NO_BORDER,
                Colspan = 2,
                PaddingTop = 0,
                VerticalAlignment = Element.ALIGN_TOP
            };

            //PHAGlobal Text
            var chunk = new Chunk(" PHAGlobal®", titleFont);
            //Red
            titleColor = new BaseColor(200, 0, 35);
            titleFont = FontFactory.GetFont("Calibri", 32, Font.NORMAL, titleColor);

            var chunk2 = new Chunk("Report", titleFont);

            var phrase2 = new Phrase(chunk);
            phrase2.Add(chunk2);

            cell2.AddElement(phrase2);

            //Footing Text
            //Gray
            titleColor = new BaseColor(179, 179, 179);
            titleFont = FontFactory.GetFont("Calibri", 17f, Font.BOLD, titleColor);
            chunk = new Chunk("  A Component of Process Safety Office®", titleFont);
            cell2.AddElement(chunk);


            coverTable.AddCell(cell2);

            //space
            cell = new PdfPCell
            {
                Border = Rectangle.NO_BORDER,
                FixedHeight = 280f
            };
            // The 280-point spacer and the 150-point blank cell share one row, reserving the empty
            // middle of the cover.
            coverTable.AddCell(cell);

            //space
            cell2 = new PdfPCell(new Phrase(" "))
            {
                Border = Rectangle.NO_BORDER,
                Colspan = 2,
                FixedHeight = 150f
            };
            coverTable.AddCell(cell2);

            cell = new PdfPCell
            {
                Border = Rectangle.NO_BORDER,
                FixedHeight = 220f

            };
            cell.Border = Rectangle.NO_BORDER;
            coverTable.AddCell(cell);

            var regularFont = FontFactory.GetFont("Calibri", 11f, Font.NORMAL, BaseColor.Black);
            // The description text goes through the selector built from the 11-point regular font.
            // The element it returns fills the two right columns, with 195 points of left padding
            // and 30 of right padding.
            var selr = CreateSelector(regularFont);

            cell2 = new PdfPCell(selr.Process(_reportOptions.CoverPage.Description))
            {
                HorizontalAlignment = Element.ALIGN_RIGHT,
                Border = Rectangle.NO_BORDER,
                Padding = 1,
                Colspan = 2,
                PaddingRight = 30f,
                PaddingLeft = 195f
            };
            coverTable.AddCell(cell2);

            //space
            if (_reportOptions.CoverPage.IncludeDisclaimer)
            {
                cell = new PdfPCell
                {
                    Border = Rectangle.NO_BORDER,
                    FixedHeight = 210f
                };
                coverTable.AddCell(cell);

                // The disclaimer is a fixed text that has the PreparedBy and ClientName values
                // spliced in several times; whatever those strings hold appears as-is in each
                // spot.
                var disclaimer = selr.Process("This report was prepared by " + _reportOptions.CoverPage.PreparedBy + " for the account of " + _reportOptions.CoverPage.ClientName + ". This report represents " + _reportOptions.CoverPage.PreparedBy + "’s best judgment in light of information made available to us. " +
                                              "Opinions in this report are based in part upon data and information provided by " + _reportOptions.CoverPage.ClientName + " and/or " + _reportOptions.CoverPage.ClientName + "’s advisors and affiliates. The reader is advised that " + _reportOptions.CoverPage.PreparedBy + " has not independently verified the data or the information contained therein. This report must be read in its entirety. The reader understands that no assurances can be made that all liabilities " +
                                              "have been identified. This report does not constitute a legal opinion. No person has been authorized by " + _reportOptions.CoverPage.PreparedBy + " to provide any information or make any representation not contained in this report. " +
                                              "Any use the reader makes of this report, or any reliance upon or decisions to be made upon this report are the responsibility of the reader. " + _reportOptions.CoverPage.PreparedBy + " does not accept any responsibility for damages, if any, suffered by the reader based upon this report.");

                cell2 = new PdfPCell();

                // The disclaimer is added as a Paragraph element inside the cell, with 130 points
                // of left padding and 75 of right padding to narrow the text block.
                var paragraph3 = new Paragraph(disclaimer);

                //disclaimer text
                cell2.HorizontalAlignment = Element.ALIGN_CENTER;
                cell2.VerticalAlignment = Element.ALIGN_BOTTOM;
                cell2.Border = Rectangle.NO_BORDER;
                cell2.Colspan = 2;
                cell2.Padding = 1;
                cell2.PaddingRight = 75f;
                cell2.PaddingLeft = 130;
                cell2.AddElement(paragraph3);

                coverTable.AddCell(cell2);
            }

            //space
            cell = new PdfPCell
            {
                Border = Rectangle.NO_BORDER,
                FixedHeight = 90f
            };
            coverTable.AddCell(cell);

            var url = "";
            Image img;
            // The embedded logo resource is converted to bytes by ImageBytes and loaded from those
            // bytes; the else branch loads an image from the url string instead.
            if (url == "")
                img = Image.GetInstance(calnoVio.PHAGlobal.HelperClasses.PrinterHelper.ImageBytes(Resources.calnoVioLogo));
            else
                img = Image.GetInstance(url);

            // ScaleToFit keeps the aspect ratio within a box 60 points wide and 123 points high.
            img.ScaleToFit(60, 123);

            // This is the table's last row, so ExtendLastRow stretches it. Bottom alignment then
            // sits the logo just above the 30-point bottom margin, 50 points in from the right
            // edge.
            cell2 = new PdfPCell(img)
            {
                HorizontalAlignment = Element.ALIGN_RIGHT,
                VerticalAlignment = Element.ALIGN_BOTTOM,
                Border = Rectangle.NO_BORDER,
                Colspan = 2,
                Padding = 1,
                PaddingRight = 50f
            };

            coverTable.AddCell(cell2);


            paragraph2.Add(coverTable);

            pdfDoc.Add(paragraph2);
            // Resets the margins to zero before NewPage, so the page after the cover is the same
            // size with no margins.
            pdfDoc.SetPageSize(new Rectangle(850f, 1100f));
            pdfDoc.SetMargins(0f, 0f, 0f, 0f);
            pdfDoc.NewPage();
        }

        private void GenerateRecommendationSummary()
        {
        }
    }
}

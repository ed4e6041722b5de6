/*
 * Builds the risk-matrix section of the report as its own PDF, reading named ranges from the open
 * Excel workbook through Office interop and laying them out with iTextSharp tables. Output is
 * written through the shared _pdfDoc and _writer fields, and _PHAWorkBook must already hold an
 * open workbook with a "Risk Ranking" sheet. Every table is gathered into one Paragraph that is
 * added to the document only at the end, so nothing reaches the page until all ranges have been
 * read. The document is then closed and its page count stored in riskMatrixPages, which is reset
 * to 0 on failure.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;


namespace PHAReportGenerator
{
    public partial class PhaReportGenerator
    {
        /// <summary>
        /// Renders the risk-matrix section (likelihood table, consequence table, colour-coded
        /// matrix, risk-level table) into the file at riskMatrixPdf, reading named ranges from the
        /// "Risk Ranking" sheet. Does nothing when IncludeRiskMatrix is false. A failure inside the
        /// try is traced, and the partial file is removed with riskMatrixPages set to 0.
        /// </summary>
        private void GenerateRiskMatrix()
        {
            if (_reportOptions.IncludeRiskMatrix)
            {
                // FileMode.Create creates the file if absent and otherwise discards existing
                // bytes.
                using (var oStream = new FileStream(_reportOptions.riskMatrixPdf, FileMode.Create))
                {
                    // The document and writer are passed by ref, so the shared _pdfDoc and _writer
                    // fields may be replaced for this section; 850 by 1100 points is the page size
                    // requested here.
                    CreatePdfDoc(ref _pdfDoc, ref _writer, oStream, 850, 1100);

                    // These page dimensions are read right after the document is created, before
                    // the try block sets the page size again.
                    int maxpageWidth = (int)_pdfDoc.PageSize.Width;
                    int maxpageHeight = (int)_pdfDoc.PageSize.Height;

                    try
                    {
                        string title = _reportOptions.RiskMatrix.Title;
                        string description = _reportOptions.RiskMatrix.Description;

                        // In iText a page size and margins set here take effect on the next page,
                        // which is why NewPage follows them. The margin order is left, right, top,
                        // bottom: 25, 25, 50, 50.
                        _pdfDoc.SetPageSize(new iTextSharp.text.Rectangle(850, 1100));
                        _pdfDoc.SetMargins(25, 25, 50, 50);

                        _pdfDoc.NewPage();

                        // Collects every table and phrase in the section; it is added to the
                        // document once, just before closing.
                        Paragraph pRiskMatrix = new Paragraph();
                        pRiskMatrix.SpacingBefore = 1;
                        // Heading block with three one-column rows: a coloured "Risk Matrix"
                        // banner, the configured title over a bottom rule, and an empty 10-point
                        // spacer row.
                        PdfPTable titleTable = new PdfPTable(1);
                        titleTable.WidthPercentage = 100;
                        PdfPCell titleCell = new PdfPCell(_titleSelectorBold.Process("Risk Matrix"))
                        {
                            FixedHeight = 30,
                            BackgroundColor = _color,
                            HorizontalAlignment = PdfPCell.ALIGN_CENTER,
                            VerticalAlignment = PdfPCell.ALIGN_MIDDLE
                        };
                        titleTable.AddCell(titleCell);

                        titleCell = new PdfPCell(_titleSelectorBold.Process(title))
                        {
                            FixedHeight = 30,
                            Border = PdfPCell.BOTTOM_BORDER,
                            HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                            VerticalAlignment = PdfPCell.ALIGN_MIDDLE
                        };
                        titleTable.AddCell(titleCell);

                        titleCell = new PdfPCell(_titleSelectorBold.Process(""))
                        {
                            FixedHeight = 10,
                            Border = PdfPCell.NO_BORDER,
                            HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                            VerticalAlignment = PdfPCell.ALIGN_MIDDLE
                        };
                        titleTable.AddCell(titleCell);
                        pRiskMatrix.Add(titleTable);

                        Phrase p;

                        PdfPCell cell = new PdfPCell();
                        PdfPTable table = new PdfPTable(1);
                        table.WidthPercentage = 100;
                        _titleSelectorBold.Process("");


                        // The description text sits under the heading as one phrase, ahead of the
                        // likelihood table.
                        p = _contentSelectorNormal.Process(description);

                        pRiskMatrix.Add(p);

                        Worksheet oSheet;


                        // A missing sheet or named range raises a COM exception here, which the
                        // catch block below handles.
                        oSheet = _PHAWorkBook.Worksheets["Risk Ranking"];
                        Range oRange;
                        Range oRange1;
                        Range oRange2;
                        Range oRange3;

                        // These first lookups size the matrix grid. oRange1 and oRange2 are
                        // reassigned before the grid is drawn, so they are fetched again further
                        // down.
                        oRange = oSheet.Range["ConsequenceList"];
                        oRange1 = oSheet.Range["LikelyList"];
                        oRange2 = oSheet.Range["Matrix"];
                        oRange3 = oSheet.Range["RiskLevel"];


                        // The grid has one column per ConsequenceList column plus two: one for the
                        // rotated "Likelihood" caption and one for the likelihood labels.
                        PdfPTable mainTable = new PdfPTable(oRange.Columns.Count + 2);
                        // Integer arithmetic: with 5 consequence columns, 100 / 7 is 14, and times
                        // 2 gives a 28 percent table width.
                        mainTable.WidthPercentage = 100 / (oRange.Columns.Count + 2) * 2;
                        BaseColor bgcolor = new BaseColor(255, 255, 255);
                        int[] spacings = new int[oRange.Columns.Count + 2];
                        for (int x = 0; x < oRange.Columns.Count + 2; x++)
                        {
                            spacings[x] = 30;
                        }
                        // Every column gets the same relative weight of 30, so all grid columns
                        // come out equal in width.
                        mainTable.SetWidths(spacings); // then set the column's __relative__ widths
                        // KeepTogether asks iText not to split the table across a page break.
                        mainTable.KeepTogether = true;
                        mainTable.HorizontalAlignment = Element.ALIGN_LEFT;

                        // oRange1 now points at the "Likely" range, which feeds the likelihood
                        // legend instead of the matrix labels.
                        oRange1 = oSheet.Range["Likely"];
                        PdfPCell mCell;

                        // Likelihood legend: a bold caption row spanning all three columns, then
                        // one row per range row.
                        PdfPTable xtable = new PdfPTable(3);
                        xtable.WidthPercentage = 100;

                        bgcolor = new BaseColor(255, 255, 255);
                        mCell = new PdfPCell(_titleSelectorBold.Process("Likelihood"))
                        {
                            Border = PdfPCell.TOP_BORDER,
                            FixedHeight = 20,
                            Colspan = 3,
                            VerticalAlignment = PdfPCell.ALIGN_MIDDLE,
                            HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                            BackgroundColor = bgcolor
                        };
                        xtable.KeepTogether = true;
                        xtable.AddCell(mCell);

                        // Relative widths 10:100:100 make the first column about 10/210, under 5
                        // percent of the table width.
                        spacings = new int[3];
                        spacings[0] = 10;
                        for (int x = 1; x < 3; x++)
                        {
                            spacings[x] = 100; // then set the column's __relative__ widths
                        }
                        xtable.SetWidths(spacings);
                        xtable.HorizontalAlignment = Element.ALIGN_LEFT;

                        bgcolor = new BaseColor(195, 214, 155);
                        // Row 1 is drawn as a green header band whose first cell reads "Range" in
                        // place of its sheet value. bgcolor is reset to white at the end of each
                        // pass, so every later row is white.
                        for (int y = 1; y <= oRange1.Rows.Count; y++)
                        {
                            // add to cell
                            if (y == 1)
                            {
                                mCell = new PdfPCell(_contentSelectorNormal.Process("Range"));
                            }
                            else
                            {
                                // Value2 is null for an empty Excel cell, so GetValueIfNull is
                                // given an "" fallback before ToString.
                                mCell = new PdfPCell(_contentSelectorNormal.Process(GetValueIfNull(oRange1.Cells[y, 1].Value2, "").ToString()));
                            }
                            // BOX already includes TOP_BORDER and BOTTOM_BORDER, so this
                            // combination draws all four sides.
                            mCell.Border = PdfPCell.BOX | PdfPCell.BOTTOM_BORDER | PdfPCell.TOP_BORDER;
                            mCell.MinimumHeight = 20;
                            mCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                            mCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                            mCell.BackgroundColor = bgcolor;

                            xtable.AddCell(mCell);

                            // The second and third table columns come from sheet columns 2 and 4;
                            // column 3 of the range is not shown.
                            mCell = new PdfPCell(_contentSelectorNormal.Process(GetValueIfNull(oRange1.Cells[y, 2].Value2, "").ToString()));

                            mCell.Border = PdfPCell.BOX | PdfPCell.BOTTOM_BORDER | PdfPCell.TOP_BORDER;
                            mCell.MinimumHeight = 20;
                            mCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                            mCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                            mCell.BackgroundColor = bgcolor;
                            xtable.AddCell(mCell);

                            mCell = new PdfPCell(_contentSelectorNormal.Process(GetValueIfNull(oRange1.Cells[y, 4].Value2, "").ToString()));

                            mCell.Border = PdfPCell.BOX | PdfPCell.BOTTOM_BORDER | PdfPCell.TOP_BORDER;
                            mCell.MinimumHeight = 20;
                            mCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                            mCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                            mCell.BackgroundColor = bgcolor;
                            xtable.AddCell(mCell);

                            bgcolor = new BaseColor(255, 255, 255);
                        }
                        pRiskMatrix.Add(xtable);

                        // A 30-point empty row with a bottom rule separates this legend from the
                        // next section. The same spacer is repeated after each table.
                        table = new PdfPTable(1);
                        table.WidthPercentage = 100;

                        cell = new PdfPCell(new Phrase(""))
                        {
                            FixedHeight = 30,
                            Border = PdfPCell.BOTTOM_BORDER,
                            HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                            VerticalAlignment = PdfPCell.ALIGN_MIDDLE
                        };

                        table.AddCell(cell);

                        pRiskMatrix.Add(table);
                        // oRange1 now refers to "Consequence". Its row count is reused below for
                        // the rotated caption of the matrix grid.
                        oRange1 = oSheet.Range["Consequence"];

                        // Consequence legend: five table columns filled from sheet columns 1, 2,
                        // 4, 6 and 8 of each range row.
                        xtable = new PdfPTable(5);
                        xtable.WidthPercentage = 100;

                        bgcolor = new BaseColor(255, 255, 255);
                        mCell = new PdfPCell(_titleSelectorBold.Process("Consequence"))
                        {
                            Border = PdfPCell.TOP_BORDER,
                            FixedHeight = 20,
                            Colspan = 5,
                            VerticalAlignment = PdfPCell.ALIGN_MIDDLE,
                            HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                            BackgroundColor = bgcolor
                        };
                        xtable.KeepTogether = true;
                        xtable.AddCell(mCell);

                        spacings = new int[5];
                        // Relative widths 20:100:100:100:100 give the first column 20/420, about 5
                        // percent of the width.
                        spacings[0] = 20;
                        for (int x = 1; x < 5; x++)
                        {
                            spacings[x] = 100; // then set the column's __relative__ widths
                        }
                        xtable.SetWidths(spacings);
                        xtable.HorizontalAlignment = Element.ALIGN_LEFT;

                        bgcolor = new BaseColor(195, 214, 155);

                        // As in the likelihood table, row 1 is a green header band labelled
                        // "Range" and the rows after it are white.
                        for (int y = 1; y <= oRange1.Rows.Count; y++)
                        {
                            // add to cell

                            if (y == 1)
                            {
                                mCell = new PdfPCell(_contentSelectorNormal.Process("Range"));
                            }
                            else
                            {
                                mCell = new PdfPCell(_contentSelectorNormal.Process(GetValueIfNull(oRange1.Cells[y, 1].Value2, "").ToString()));
                            }

                            mCell.Border = PdfPCell.BOX | PdfPCell.BOTTOM_BORDER | PdfPCell.TOP_BORDER;
                            // This first cell uses FixedHeight, so long text is clipped to 20
                            // points. The other cells use MinimumHeight and can grow the row.
                            mCell.FixedHeight = 20;
                            mCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                            mCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                            mCell.BackgroundColor = bgcolor;

                            xtable.AddCell(mCell);

                            mCell = new PdfPCell(_contentSelectorNormal.Process(GetValueIfNull(oRange1.Cells[y, 2].Value2, "").ToString()))
                            {
                                Border = PdfPCell.BOX | PdfPCell.BOTTOM_BORDER | PdfPCell.TOP_BORDER,
                                MinimumHeight = 20,
                                VerticalAlignment = PdfPCell.ALIGN_MIDDLE,
                                HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                                BackgroundColor = bgcolor
                            };

                            xtable.AddCell(mCell);

                            mCell = new PdfPCell(_contentSelectorNormal.Process(GetValueIfNull(oRange1.Cells[y, 4].Value2, "").ToString()))
                            {
                                Border = PdfPCell.BOX | PdfPCell.BOTTOM_BORDER | PdfPCell.TOP_BORDER,
                                MinimumHeight = 20,
                                VerticalAlignment = PdfPCell.ALIGN_MIDDLE,
                                HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                                BackgroundColor = bgcolor
                            };

                            xtable.AddCell(mCell);

                            mCell = new PdfPCell(_contentSelectorNormal.Process(GetValueIfNull(oRange1.Cells[y, 6].Value2, "").ToString()));
                            mCell.Border = PdfPCell.BOX | PdfPCell.BOTTOM_BORDER | PdfPCell.TOP_BORDER;
                            mCell.MinimumHeight = 20;
                            mCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                            mCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                            mCell.BackgroundColor = bgcolor;

                            xtable.AddCell(mCell);

                            mCell = new PdfPCell(_contentSelectorNormal.Process(GetValueIfNull(oRange1.Cells[y, 8].Value2, "").ToString()));
                            mCell.Border = PdfPCell.BOX | PdfPCell.BOTTOM_BORDER | PdfPCell.TOP_BORDER;
                            mCell.MinimumHeight = 20;
                            mCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                            mCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                            mCell.BackgroundColor = bgcolor;

                            xtable.AddCell(mCell);
                            bgcolor = new BaseColor(255, 255, 255);
                        }

                        pRiskMatrix.Add(xtable);
                        table = new PdfPTable(1);
                        table.WidthPercentage = 100;

                        cell = new PdfPCell(new Phrase(""))
                        {
                            FixedHeight = 30,
                            Border = PdfPCell.BOTTOM_BORDER,
                            HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                            VerticalAlignment = PdfPCell.ALIGN_MIDDLE
                        };

                        table.AddCell(cell);
                        pRiskMatrix.Add(table);

                        // Leading spaces push the rotated caption toward the middle. With 6
                        // Consequence rows, (6 - 2) / 2 * 10 gives 20 spaces; with fewer than 4
                        // rows the integer result is 0 and no padding is added.
                        cell = new PdfPCell(_titleSelectorBold.Process(new string(' ', (oRange1.Rows.Count - 2) / 2 * 10) + "Likelihood"))
                        {
                            // The caption fills the first grid column down through Consequence row
                            // count + 2 rows. Rotation = 90 turns the text so it reads upward
                            // along the side.
                            Rowspan = oRange1.Rows.Count + 2,
                            Border = PdfPCell.NO_BORDER,
                            FixedHeight = 30,
                            HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                            VerticalAlignment = PdfPCell.ALIGN_MIDDLE,
                            Rotation = 90
                        };
                        mainTable.AddCell(cell);

                        // Padding works the same way: 5 columns give (5 - 2) / 2 = 1, times 30 is
                        // 30 spaces. Colspan n + 1 fills the rest of the first grid row beside the
                        // rotated cell.
                        cell = new PdfPCell(_titleSelectorBold.Process(new string(' ', (oRange.Columns.Count - 2) / 2 * 30) + " Consequence"));
                        cell.Colspan = oRange.Columns.Count + 1;
                        cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                        cell.Border = PdfPCell.NO_BORDER;
                        cell.FixedHeight = 30;
                        cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                        mainTable.AddCell(cell);

                        // A blank cell over the likelihood-label column, so the consequence
                        // headings line up over the matrix columns.
                        cell = new PdfPCell(new Phrase(""))
                        {
                            Border = PdfPCell.NO_BORDER
                        };
                        mainTable.AddCell(cell);

                        // These are fetched again because oRange1 was pointed at "Likely" and
                        // "Consequence" for the legends. The grid needs the list and matrix
                        // ranges.
                        oRange = oSheet.Range["ConsequenceList"];
                        oRange1 = oSheet.Range["LikelyList"];
                        oRange2 = oSheet.Range["Matrix"];
                        for (int x = 1; x <= oRange.Columns.Count; x++)
                        {
                            // Column headings come from the first row of ConsequenceList. bgcolor
                            // here is whatever the consequence loop left, which is white once that
                            // loop has run.
                            mCell = new PdfPCell(_contentSelectorNormal.Process(GetValueIfNull(oRange.Cells[1, x].Value2, "").ToString()));
                            mCell.Border = PdfPCell.BOX;
                            mCell.FixedHeight = 40;
                            mCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                            mCell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                            mCell.BackgroundColor = bgcolor;

                            mainTable.AddCell(mCell);
                        }

                        // Every row of LikelyList is drawn; row y of LikelyList is paired with
                        // row y of Matrix, so both ranges must line up row for row.
                        for (int y = 1; y <= oRange1.Rows.Count; y++)
                        {
                            bgcolor = new BaseColor(255, 255, 255);
                            // Each grid row starts with the LikelyList label in white, followed by
                            // one cell per consequence column.
                            mCell = new PdfPCell(_contentSelectorNormal.Process(GetValueIfNull(oRange1.Cells[y, 1].Value2, "").ToString()));

                            mCell.Border = PdfPCell.BOX;
                            mCell.FixedHeight = 40;
                            mCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                            mCell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                            mCell.BackgroundColor = bgcolor;

                            mainTable.AddCell(mCell);

                            for (int x = 1; x <= oRange.Columns.Count; x++)
                            {
                                // Cell text comes from Matrix at the same row and column, so
                                // Matrix must have at least as many columns as ConsequenceList.
                                mCell = new PdfPCell(_contentSelectorNormal.Process(GetValueIfNull(oRange2.Cells[y, x].Value2, "").ToString()));
                                mCell.Border = PdfPCell.BOX;
                                mCell.FixedHeight = 40;
                                mCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                mCell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                                // Interior.Color gives an OLE colour in BGR order as a double.
                                // Convert.ToInt32 and FromOle turn it into RGB: 255 becomes red
                                // 255, green 0, blue 0. The PDF cell therefore keeps the sheet
                                // cell's fill.
                                bgcolor = new BaseColor(System.Drawing.ColorTranslator.FromOle(Convert.ToInt32(oRange2.Cells[y, x].Interior.Color)));
                                mCell.BackgroundColor = bgcolor;
                                mainTable.AddCell(mCell);
                            }
                        }
                        pRiskMatrix.Add(mainTable);

                        table = new PdfPTable(1);
                        table.WidthPercentage = 100;

                        cell = new PdfPCell(new Phrase(""))
                        {
                            FixedHeight = 30,
                            Border = PdfPCell.BOTTOM_BORDER,
                            HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                            VerticalAlignment = PdfPCell.ALIGN_MIDDLE
                        };
                        table.AddCell(cell);

                        pRiskMatrix.Add(table);

                        // Risk-level legend: shown in the order of sheet columns 1, 5 and 3 of
                        // each RiskLevel row.
                        oRange3 = oSheet.Range["RiskLevel"];

                        xtable = new PdfPTable(3);
                        xtable.WidthPercentage = 100;
                        xtable.KeepTogether = true;

                        bgcolor = new BaseColor(255, 255, 255);
                        mCell = new PdfPCell(_titleSelectorBold.Process("Risk Level"))
                        {
                            Border = PdfPCell.TOP_BORDER,
                            FixedHeight = 20,
                            Colspan = 3,
                            VerticalAlignment = PdfPCell.ALIGN_MIDDLE,
                            HorizontalAlignment = PdfPCell.ALIGN_LEFT,
                            BackgroundColor = bgcolor
                        };
                        xtable.AddCell(mCell);

                        spacings = new int[3];
                        spacings[0] = 10;
                        for (int x = 1; x < 3; x++)
                        {
                            spacings[x] = 100; // then set the column's __relative__ widths
                        }
                        xtable.SetWidths(spacings);
                        xtable.HorizontalAlignment = Element.ALIGN_LEFT;

                        bgcolor = new BaseColor(195, 214, 155);
                        // Despite its name, this value is the background of the first column, not
                        // a border colour. It starts green for the header row.
                        BaseColor borderColor = new BaseColor(195, 214, 155);
                        for (int y = 1; y <= oRange3.Rows.Count; y++)
                        {
                            if (y == 1)
                            {
                                mCell = new PdfPCell(_contentSelectorNormal.Process("Range"));
                            }
                            else
                            {
                                mCell = new PdfPCell(_contentSelectorNormal.Process(GetValueIfNull(oRange3.Cells[y, 1].Value2, "").ToString()));
                                // From row 2 on, the first column takes the fill colour of the
                                // sheet's level cell, using the same OLE-to-RGB conversion as the
                                // matrix. The other two columns stay white.
                                borderColor = new BaseColor(System.Drawing.ColorTranslator.FromOle(Convert.ToInt32(oRange3.Cells[y, 1].Interior.Color)));
                            }

                            mCell.Border = PdfPCell.BOX | PdfPCell.BOTTOM_BORDER | PdfPCell.TOP_BORDER;
                            mCell.MinimumHeight = 20;
                            mCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                            mCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                            mCell.BackgroundColor = borderColor;

                            xtable.AddCell(mCell);

                            // Sheet column 5 is drawn before column 3, so the middle table column
                            // holds column 5.
                            mCell = new PdfPCell(_contentSelectorNormal.Process(GetValueIfNull(oRange3.Cells[y, 5].Value2, "").ToString()));

                            mCell.Border = PdfPCell.BOX | PdfPCell.BOTTOM_BORDER | PdfPCell.TOP_BORDER;
                            mCell.MinimumHeight = 20;
                            mCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                            mCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                            mCell.BackgroundColor = bgcolor;

                            xtable.AddCell(mCell);

                            mCell = new PdfPCell(_contentSelectorNormal.Process(GetValueIfNull(oRange3.Cells[y, 3].Value2, "").ToString()));

                            mCell.Border = PdfPCell.BOX | PdfPCell.BOTTOM_BORDER | PdfPCell.TOP_BORDER;
                            mCell.MinimumHeight = 20;
                            mCell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                            mCell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                            mCell.BackgroundColor = bgcolor;

                            xtable.AddCell(mCell);
                            bgcolor = new BaseColor(255, 255, 255);
                        }
                        pRiskMatrix.Add(xtable);

                        // The whole section, with heading, description, legends and grid, enters
                        // the document here in one call.
                        _pdfDoc.Add(pRiskMatrix);
                        _pdfDoc.Close();
                        // The stream is closed before the page count is taken, so the file is
                        // complete and no longer held open when its path is handed to GetPdfPages.
                        oStream.Close();
                        riskMatrixPages = GetPdfPages(_reportOptions.riskMatrixPdf);
                    }
                    catch (Exception ex)
                    {
                        // The section could not be built; the partial file is removed.
                        DiscardSectionPdf(ex, oStream, _reportOptions.riskMatrixPdf);
                        // The count is set to 0 explicitly, so no earlier value survives a failed
                        // build.
                        riskMatrixPages = 0;
                    }
                }
            }
        }
    }
}

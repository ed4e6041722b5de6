/*
 * Renders the study's risk matrix as a standalone PDF in the study's temp folder and returns it as
 * a report section. AddRiskMatrix reads the sort and transpose settings from the study's Variables
 * table and reorders copies of the likelihood and consequence range tables. It then builds, in
 * order, a banner, title, description, severity list, likelihood table, consequence table,
 * risk-level legend and finally the coloured letter grid. Every block is appended to one
 * Paragraph, which reaches the document only at the end, just before the document is closed. It
 * works through static fields of Reporter: _pdfDoc, _writer, options, _color and the selector
 * fields it reassigns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraSpreadsheet;
using calnoVio.PHAGlobal.Abstraction;
using iTextSharp.text;
using iTextSharp.text.pdf;
using calnoVio.PHAGlobal.HelperClasses;
using Color = iTextSharp.text.BaseColor;
using System.IO.Compression;
using Ionic.Zip;
using calnoVio.PHAGlobal.Classes;

namespace calnoVio.PHAGlobal
{
    public static partial class Reporter
    {
        /// <summary>
        /// Returns a section holding the PDF path on success. It returns null when anything throws
        /// after the file is opened, and a section with an empty PDFFilename when the outer steps
        /// fail.
        /// </summary>
        private static ReportSection AddRiskMatrix()
        {
            try
            {
                // FileMode.Create below truncates an existing file of this name, so each run
                // replaces the previous matrix PDF. If tempFolder is null, Path.Combine throws and
                // the outer catch returns a section with an empty filename.
                string reportFilename = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, "Risk Matrix.pdf");

                // The stream stays open for the whole build. fs is closed explicitly after
                // _pdfDoc.Close in both layout branches, and the using block also disposes it on
                // every exit, including the inner catch's early return.
                using (FileStream fs = new FileStream(reportFilename, FileMode.Create))
                {
                    // _pdfDoc and _writer are passed by ref so this call can set the static fields
                    // that every later step writes through.
                    CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
                    double width = _pdfDoc.PageSize.Width;
                    double height = _pdfDoc.PageSize.Height;
                    try
                    {
                        var RiskMatrixTitle = options.RiskMatrixoptions.Title;
                        var RiskMatrixDescription = options.RiskMatrixoptions.Description;

                        // Titles are two points larger than body text and bold, and the bold
                        // content font is one point larger than body text. For example, a FontSize
                        // of 10 gives 12-point bold titles, 10-point normal text and 11-point bold
                        // column headers.
                        Font fntTitle = FontFactory.GetFont(options.RiskMatrixoptions.Font, options.RiskMatrixoptions.FontSize + 2, Font.BOLD, BaseColor.Black);
                        Font fntContent = FontFactory.GetFont(options.RiskMatrixoptions.Font, options.RiskMatrixoptions.FontSize, Font.NORMAL, BaseColor.Black);
                        Font fntContentBold = FontFactory.GetFont(options.RiskMatrixoptions.Font, options.RiskMatrixoptions.FontSize + 1, Font.BOLD, BaseColor.Black);

                        // In iTextSharp a new page size and new margins take effect on the next
                        // page, so NewPage follows them. The margins are left 25, right 25, top 50
                        // and bottom 50 points on an 850 by 1100 page.
                        _pdfDoc.SetPageSize(new Rectangle(850f, 1100f));
                        _pdfDoc.SetMargins(25f, 25f, 50f, 50f);
                        _pdfDoc.NewPage();

                        // ps collects every block in order. Nothing is drawn until ps is added to
                        // _pdfDoc in the chosen matrix branch.
                        Paragraph ps = new Paragraph();
                        ps.SpacingBefore = 1f;
                        // Banner: a 30-point shaded cell with the translated section name,
                        // followed by a borderless 10-point spacer row.
                        PdfPTable table = new PdfPTable(1);
                        table.WidthPercentage = 100;
                        // _titleSelectorBold is reassigned here and reused for later headings,
                        // including the severity, likelihood and non-transposed consequence
                        // titles.
                        _titleSelectorBold = CreateSelector(fntTitle);
                        var table1 = new PdfPCell(CreateSelector(FontFactory.GetFont(ApplicationFont, 11f, Font.NORMAL, BaseColor.Black)).Process(Translation.rm.GetString("frmR1Matrix")))
                        {
                            FixedHeight = 30,
                            BackgroundColor = _color,
                            Border = PdfPCell.NO_BORDER,
                            HorizontalAlignment = Element.ALIGN_CENTER,
                            VerticalAlignment = Element.ALIGN_BOTTOM,
                        };
                        table.AddCell(table1);
                        table1 = new PdfPCell(new Phrase(""))
                        {
                            FixedHeight = 10,
                            Border = PdfPCell.NO_BORDER,
                        };
                        table.AddCell(table1);

                        ps.Add(table);

                        // The options title is drawn with the bold title selector, outside any
                        // table, directly after the banner.
                        Phrase phr = _titleSelectorBold.Process(RiskMatrixTitle);
                        ps.Add(phr);

                        // A 3-point borderless row spaces the title from the description.
                        PdfPCell c = new PdfPCell();
                        c.FixedHeight = 3;
                        c.Border = PdfPCell.NO_BORDER;
                        c.HorizontalAlignment = Element.ALIGN_LEFT;
                        c.VerticalAlignment = Element.ALIGN_TOP;
                        PdfPTable table2 = new PdfPTable(1);
                        table2.WidthPercentage = 100;
                        _titleSelectorBold.Process("");
                        table2.AddCell(c);
                        ps.Add(table2);

                        // The description uses the normal content font. _contentSelectorNormal is
                        // reassigned many times below, so each block sets it before use.
                        _contentSelectorNormal = CreateSelector(fntContent);
                        phr = _contentSelectorNormal.Process(RiskMatrixDescription);
                        ps.Add(phr);

                        // First throws InvalidOperationException when a key is absent from the
                        // Variables table, which the inner catch turns into a null result. The
                        // sort values are matched against ASC and DESC in the switches below.
                        string ConsequenceValue = GlobalClasses.CurrentStudy.VariablesData.Tables["Variables"].AsEnumerable().First(row => row["Key"].Equals("ConsequenceSort"))["Value"].ToString();
                        string LikelyHoodValue = GlobalClasses.CurrentStudy.VariablesData.Tables["Variables"].AsEnumerable().First(row => row["Key"].Equals("LikelyhoodSort"))["Value"].ToString();
                        // Only the exact text 1 turns transposition on. Any other value, including
                        // 0 or true, leaves the default layout.
                        bool isTranspose = GlobalClasses.CurrentStudy.VariablesData.Tables["Variables"].AsEnumerable().First(row => row["Key"].Equals("IsTranspose"))["Value"].ToString() == "1" ? true : false;
                        // dt1 is the study's own table, not a copy. It may be replaced by a
                        // transposed table below.
                        DataTable dt1 = GlobalClasses.CurrentStudy.RiskMatrixData.Tables["Matrix"];

                        DataTable rngLikely = new DataTable();
                        // A copy is reordered so that the study's MatrixLikelyhood table keeps its
                        // own row order.
                        rngLikely = GlobalClasses.CurrentStudy.RiskMatrixData.Tables["MatrixLikelyhood"].Copy();


                        // Whitespace-only and duplicate ranges are dropped, so only distinct
                        // non-blank ranges are placed in the reordered table. Likelihood rows with
                        // a blank Range do not appear in any table below or in the grid.
                        List<string> RangeValues = rngLikely.AsEnumerable().Select(r => r.Field<string>("Range")).ToList().Where(s => !String.IsNullOrWhiteSpace(s)).ToList().Distinct().ToList();
                        List<int> temp = new List<int>();
                        List<string> temp1 = new List<string>();
                        // Ranges are split so that numbers sort numerically and text sorts as
                        // text. For example, 3, 1, High and 2 give temp = [3, 1, 2] and temp1 =
                        // [High]. Numeric sorting puts 10 after 9, where a text sort would put it
                        // right after 1.
                        foreach (string item in RangeValues)
                        {
                            int outval;
                            if (int.TryParse(item, out outval))
                            {
                                temp.Add(outval);
                            }
                            else
                            {
                                temp1.Add(item.ToString());
                            }
                        }
                        // Clone copies only the schema, so tempData starts empty and receives rows
                        // in the chosen order.
                        DataTable tempData = rngLikely.Clone();
                        // ASC puts numbers first, then text, each ascending: 1, 2, 3, High. DESC
                        // puts text first, then numbers, each descending: High, 3, 2, 1. Any other
                        // value matches no case, so tempData stays empty and no likelihood ranges
                        // appear in the tables or the grid.
                        switch (LikelyHoodValue)
                        {
                            case "ASC":
                                temp.Sort();
                                temp1.Sort();
                                foreach (int row in temp)
                                {
                                    // Rows that share a range give the first of them. This
                                    // returns null when the integer's text form differs from the
                                    // stored text, for example "01" parses to 1 but matches no
                                    // "Range = '1'". A null row then fails at ItemArray, and the
                                    // inner catch returns null.
                                    DataRow drTemp = rngLikely.Select(string.Format("Range = '{0}'", row)).FirstOrDefault();
                                    DataRow dr2 = tempData.NewRow();
                                    // ItemArray copies the field values by position. This lines up
                                    // because tempData was cloned from the same schema.
                                    dr2.ItemArray = drTemp.ItemArray;
                                    tempData.Rows.Add(dr2);
                                    tempData.AcceptChanges();
                                }

                                foreach (string row in temp1)
                                {
                                    // Single quotes are doubled to escape them inside the Select
                                    // filter literal, so a range such as Can't becomes 'Can''t'.
                                    // The integer loops need no escaping because an int's text
                                    // holds no quote.
                                    DataRow drTemp = rngLikely.Select("Range = '" + row.Replace("'", "''") + "'").FirstOrDefault();
                                    DataRow dr2 = tempData.NewRow();
                                    dr2.ItemArray = drTemp.ItemArray;
                                    tempData.Rows.Add(dr2);
                                }
                                break;
                            case "DESC":
                                // OrderByDescending builds new lists instead of sorting in place,
                                // so the results are assigned back.
                                temp = temp.OrderByDescending(value => value).ToList();
                                temp1 = temp1.OrderByDescending(value => value).ToList();
                                foreach (string row in temp1)
                                {
                                    DataRow drTemp = rngLikely.Select("Range = '" + row.Replace("'", "''") + "'").FirstOrDefault();
                                    DataRow dr2 = tempData.NewRow();
                                    dr2.ItemArray = drTemp.ItemArray;
                                    tempData.Rows.Add(dr2);
                                }

                                foreach (int row in temp)
                                {
                                    DataRow drTemp = rngLikely.Select(string.Format("Range = '{0}'", row)).FirstOrDefault();
                                    DataRow dr2 = tempData.NewRow();
                                    dr2.ItemArray = drTemp.ItemArray;
                                    tempData.Rows.Add(dr2);
                                    tempData.AcceptChanges();
                                }
                                break;
                        }
                        // rngLikely now holds one row per distinct range in display order. Later
                        // tables and the grid read it by index.
                        rngLikely = tempData.Copy();
                        DataTable rngRow = new DataTable();
                        // The consequence ranges go through the same split, sort and copy steps,
                        // driven by ConsequenceSort instead of LikelyhoodSort.
                        rngRow = GlobalClasses.CurrentStudy.RiskMatrixData.Tables["MatrixConsequences"].Copy();
                        List<string> RangeValues1 = rngRow.AsEnumerable().Select(r => r.Field<string>("Range")).ToList().Where(s => !String.IsNullOrWhiteSpace(s)).ToList().Distinct().ToList();
                        temp = new List<int>();
                        temp1 = new List<string>();
                        foreach (string item in RangeValues1)
                        {
                            int outval;
                            if (int.TryParse(item, out outval))
                            {
                                temp.Add(outval);
                            }
                            else
                            {
                                temp1.Add(item.ToString());
                            }
                        }
                        DataTable tempData1 = rngRow.Clone();
                        // Same rule as the likelihood switch: ASC gives numbers then text
                        // ascending, DESC gives text then numbers descending, and any other value
                        // leaves no consequence rows.
                        switch (ConsequenceValue)
                        {
                            case "ASC":
                                temp.Sort();
                                temp1.Sort();
                                foreach (int row in temp)
                                {
                                    DataRow drTemp = rngRow.Select(string.Format("Range = '{0}'", row)).FirstOrDefault();
                                    DataRow dr2 = tempData1.NewRow();
                                    dr2.ItemArray = drTemp.ItemArray;
                                    tempData1.Rows.Add(dr2);
                                    tempData1.AcceptChanges();
                                }

                                foreach (string row in temp1)
                                {
                                    DataRow drTemp = rngRow.Select("Range = '" + row.Replace("'", "''") + "'").FirstOrDefault();
                                    DataRow dr2 = tempData1.NewRow();
                                    dr2.ItemArray = drTemp.ItemArray;
                                    tempData1.Rows.Add(dr2);
                                }
                                break;
                            case "DESC":
                                temp = temp.OrderByDescending(value => value).ToList();
                                temp1 = temp1.OrderByDescending(value => value).ToList();
                                foreach (string row in temp1)
                                {
                                    DataRow drTemp = rngRow.Select("Range = '" + row.Replace("'", "''") + "'").FirstOrDefault();
                                    DataRow dr2 = tempData1.NewRow();
                                    dr2.ItemArray = drTemp.ItemArray;
                                    tempData1.Rows.Add(dr2);
                                }
                                foreach (int row in temp)
                                {
                                    DataRow drTemp = rngRow.Select(string.Format("Range = '{0}'", row)).FirstOrDefault();
                                    DataRow dr2 = tempData1.NewRow();
                                    dr2.ItemArray = drTemp.ItemArray;
                                    tempData1.Rows.Add(dr2);
                                    tempData1.AcceptChanges();
                                }
                                break;
                        }
                        // rngRow now holds the ordered consequence rows. consRange below reads its
                        // Range column in this order.
                        rngRow = tempData1.Copy();
                        // dt3 holds the risk levels, each with a RiskMatrix text, a Letter and a
                        // Color. It feeds the legend and the letter-to-colour map.
                        DataTable dt3 = GlobalClasses.CurrentStudy.RiskMatrixData.Tables["MatrixRiskLevel"];

                        // The transposed grid below reads dt1 by a consequence column and uses
                        // likelihood ranges as column names, so the table TransposeGrid returns
                        // must have that shape.
                        if (isTranspose)
                        {
                            dt1 = TransposeGrid(dt1, LikelyHoodValue);
                        }

                        Color testDefault = new Color(255, 255, 255);
                        Color testColor = new Color(255, 255, 255);

                        PdfPTable sectionTable = new PdfPTable(1);
                        sectionTable.WidthPercentage = 100;
                        sectionTable.HeaderRows = 1;
                        int[] Widths = new[] { 100 };
                        sectionTable.SetWidths(Widths);
                        testDefault = new Color(255, 255, 255);
                        // In iTextSharp, Border is a bit mask: 1 is top, 2 bottom, 4 left and 8
                        // right. Here 1 draws only a rule above this heading, and 15 later draws a
                        // full box.
                        PdfPCell pc = new PdfPCell(_titleSelectorBold.Process(Translation.rm.GetString("txtSeverityCriteria")))
                        {
                            Border = 1,
                            FixedHeight = 20,
                            Colspan = 1,
                            VerticalAlignment = Element.ALIGN_BOTTOM,
                            HorizontalAlignment = Element.ALIGN_LEFT,
                            BackgroundColor = testDefault,
                        };
                        sectionTable.KeepTogether = true;
                        sectionTable.HorizontalAlignment = Element.ALIGN_LEFT;

                        // The product colour fills the column-header cells that follow.
                        testDefault = PrinterHelper.GetProductColor();
                        PdfPTable nestedTable = new PdfPTable(1);
                        nestedTable.WidthPercentage = 100;
                        // HeaderRows = 1 repeats the first row, the Severity Criteria heading, at
                        // the top of each page when the table breaks across pages.
                        nestedTable.HeaderRows = 1;
                        nestedTable.AddCell(pc);
                        _contentSelectorNormal = CreateSelector(fntContentBold);
                        pc = new PdfPCell(_contentSelectorNormal.Process(Translation.GetString("colDescription")))
                        {
                            FixedHeight = 30,
                            BackgroundColor = testDefault,
                            VerticalAlignment = Element.ALIGN_BOTTOM,
                            HorizontalAlignment = Element.ALIGN_CENTER,
                        };
                        nestedTable.AddCell(pc);
                        // rowNo starts at 2 so the first data row is white and the next is tinted.
                        // Tracing it: 2 goes to 1 with white, 1 goes to 2 with the 247, 249, 242
                        // tint, and so on.
                        Int16 rowNo = 2;
                        _contentSelectorNormal = CreateSelector(fntContent);
                        foreach (DataRow row in GlobalClasses.CurrentStudy.RiskMatrixData.Tables["SeverityCriteria"].Rows)
                        {
                            // DoEvents lets the Windows message loop run between rows so the UI
                            // stays responsive. UI event handlers can run during this call.
                            Application.DoEvents();
                            if (rowNo == 1)
                            {
                                rowNo = 2;
                                testDefault = new Color(247, 249, 242);
                            }
                            else
                            {
                                rowNo = 1;
                                testDefault = new Color(255, 255, 255);
                            }
                            // FixedHeight keeps each description row at 30 points, so text longer
                            // than that does not make the row taller.
                            PdfPCell dc = new PdfPCell(_contentSelectorNormal.Process(row["Description"].ToString()))
                            {
                                HorizontalAlignment = Element.ALIGN_LEFT,
                                BackgroundColor = testDefault,
                                VerticalAlignment = Element.ALIGN_TOP,
                                FixedHeight = 30,
                            };
                            nestedTable.AddCell(dc);
                        }
                        ps.Add(nestedTable);



                        // A 30-point row whose only border is the bottom (Border = 2) draws a
                        // horizontal rule between sections. The same block follows each table
                        // below.
                        table = new PdfPTable(1);
                        table.WidthPercentage = 100;
                        table1 = new PdfPCell(new Phrase(""))
                        {
                            FixedHeight = 30,
                            Border = 2,
                            HorizontalAlignment = Element.ALIGN_LEFT,
                            VerticalAlignment = Element.ALIGN_BOTTOM,
                        };
                        table.AddCell(table1);
                        ps.Add(table);

                        Application.DoEvents();

                        PdfPTable propertiesTable = new PdfPTable(3);
                        propertiesTable.WidthPercentage = 100;
                        testDefault = new Color(255, 255, 255);
                        _contentSelectorNormal = CreateSelector(fntTitle);
                        // This heading spans all three columns and becomes the repeated header row
                        // of the likelihood table.
                        pc = new PdfPCell(_titleSelectorBold.Process(Translation.rm.GetString("lblLikelyHood")))
                        {
                            Border = 1,
                            FixedHeight = 20,
                            Colspan = 3,
                            VerticalAlignment = Element.ALIGN_BOTTOM,
                            HorizontalAlignment = Element.ALIGN_LEFT,
                            BackgroundColor = testDefault,
                        };
                        propertiesTable.KeepTogether = true;

                        Widths = new[] { 10, 100, 100 };
                        // HeadersData holds the likelihood rows as plain text in display order. A
                        // row is skipped only when Range, Event and Impact are all empty.
                        DataTable HeadersData = new DataTable();
                        HeadersData.Columns.Add("Range");
                        HeadersData.Columns.Add("Event");
                        HeadersData.Columns.Add("Impact");
                        string[] cellWidth = new string[3];
                        foreach (DataRow dr in rngLikely.Rows)
                        {
                            if (GetValueIfNull(dr["Range"].ToString(), "").ToString() != "" || GetValueIfNull(dr["Event"].ToString(), "").ToString() != ""
                                || GetValueIfNull(dr["Impact"].ToString(), "").ToString() != "")
                            {
                                DataRow dr1 = HeadersData.NewRow();
                                dr1["Range"] = GetValueIfNull(dr["Range"].ToString(), "").ToString();
                                dr1["Event"] = GetValueIfNull(dr["Event"].ToString(), "").ToString();
                                dr1["Impact"] = GetValueIfNull(dr["Impact"].ToString(), "").ToString();
                                HeadersData.Rows.Add(dr1);
                            }
                        }
                        // Each column's width sample is the longer of its longest cell text and
                        // its header label. For example, if the longest Event is Fire and the
                        // label is longer, the label is used. With no likelihood rows,
                        // FirstOrDefault returns null, reading Length throws, and the inner catch
                        // returns null.
                        cellWidth[0] = HeadersData.AsEnumerable().Select(row => row["Range"].ToString()).OrderByDescending(st => st.Length).FirstOrDefault();
                        if (cellWidth[0].Length < Translation.GetString("lblCurrentConsequenceRange").Length)
                        {
                            cellWidth[0] = Translation.GetString("lblCurrentConsequenceRange");
                        }
                        cellWidth[1] = HeadersData.AsEnumerable().Select(row => row["Event"].ToString()).OrderByDescending(st => st.Length).FirstOrDefault();
                        if (cellWidth[1].Length < Translation.GetString("lblCurrentEvent").Length)
                        {
                            cellWidth[1] = Translation.GetString("lblCurrentEvent");
                        }
                        cellWidth[2] = HeadersData.AsEnumerable().Select(row => row["Impact"].ToString()).OrderByDescending(st => st.Length).FirstOrDefault();
                        if (cellWidth[2].Length < Translation.GetString("lblCurrentImpact").Length)
                        {
                            cellWidth[2] = Translation.GetString("lblCurrentImpact");
                        }
                        propertiesTable.SetWidths(GetHeaderWidths(fntContentBold, cellWidth));

                        testDefault = PrinterHelper.GetProductColor();
                        nestedTable = new PdfPTable(3);
                        nestedTable.WidthPercentage = 100;
                        // Column widths come from GetHeaderWidths over the three sample strings
                        // and the bold header font. SetWidths treats the values as relative
                        // proportions.
                        nestedTable.SetWidths(GetHeaderWidths(fntContentBold, cellWidth));
                        // HeaderRows = 1 repeats only the first row, which is the Likelihood
                        // heading spanning all three columns.
                        nestedTable.HeaderRows = 1;
                        nestedTable.AddCell(pc);
                        _contentSelectorNormal = CreateSelector(fntContentBold);

                        // Three header cells in the product colour follow, one per column. Their
                        // labels come from the translation resource.
                        pc = new PdfPCell(_contentSelectorNormal.Process(Translation.GetString("lblCurrentConsequenceRange")))
                        {
                            FixedHeight = 30,
                            BackgroundColor = testDefault,
                            VerticalAlignment = Element.ALIGN_BOTTOM,
                            HorizontalAlignment = Element.ALIGN_CENTER,
                        };
                        nestedTable.AddCell(pc);

                        pc = new PdfPCell(_contentSelectorNormal.Process(Translation.GetString("lblCurrentEvent")))
                        {
                            FixedHeight = 30,
                            BackgroundColor = testDefault,
                            VerticalAlignment = Element.ALIGN_BOTTOM,
                            HorizontalAlignment = Element.ALIGN_CENTER,
                        };
                        nestedTable.AddCell(pc);

                        pc = new PdfPCell(_contentSelectorNormal.Process(Translation.GetString("lblCurrentImpact")))
                        {
                            FixedHeight = 30,
                            BackgroundColor = testDefault,
                            VerticalAlignment = Element.ALIGN_BOTTOM,
                            HorizontalAlignment = Element.ALIGN_CENTER,
                        };
                        nestedTable.AddCell(pc);
                        // rowNo is reset so the likelihood rows restart the stripe with white.
                        rowNo = 2;
                        _contentSelectorNormal = CreateSelector(fntContent);
                        foreach (DataRow dr in HeadersData.Rows)
                        {
                            Application.DoEvents();
                            if (rowNo == 1)
                            {
                                rowNo = 2;
                                testDefault = new Color(247, 249, 242);
                            }
                            else
                            {
                                rowNo = 1;
                                testDefault = new Color(255, 255, 255);
                            }
                            // Range cells are fixed at 30 points, while Event and Impact cells
                            // have no fixed height and grow to fit their text.
                            PdfPCell dc = new PdfPCell(_contentSelectorNormal.Process(dr["Range"].ToString()))
                            {
                                HorizontalAlignment = Element.ALIGN_CENTER,
                                BackgroundColor = testDefault,
                                VerticalAlignment = Element.ALIGN_TOP,
                                FixedHeight = 30,
                            };
                            nestedTable.AddCell(dc);

                            dc = new PdfPCell(_contentSelectorNormal.Process(dr["Event"].ToString()))
                            {
                                BackgroundColor = testDefault,
                                HorizontalAlignment = Element.ALIGN_LEFT,
                                VerticalAlignment = Element.ALIGN_TOP,
                            };
                            nestedTable.AddCell(dc);

                            dc = new PdfPCell(_contentSelectorNormal.Process(dr["Impact"].ToString()))
                            {
                                BackgroundColor = testDefault,
                                HorizontalAlignment = Element.ALIGN_LEFT,
                                VerticalAlignment = Element.ALIGN_TOP,
                            };
                            nestedTable.AddCell(dc);
                        }
                        ps.Add(nestedTable);

                        table = new PdfPTable(1);
                        table.WidthPercentage = 100;
                        table1 = new PdfPCell(new Phrase(""))
                        {
                            FixedHeight = 30,
                            Border = 2,
                            HorizontalAlignment = Element.ALIGN_LEFT,
                            VerticalAlignment = Element.ALIGN_BOTTOM,
                        };
                        table.AddCell(table1);
                        ps.Add(table);


                        // The column count is the consequence table's columns minus 2, for the ID
                        // and RiskMatrix columns skipped below. For example, ID, RiskMatrix,
                        // Range, TargetFrequency, A and B give 4 columns. The count matches the
                        // header cells written only when both of those columns exist.
                        PdfPTable rangesTable = new PdfPTable(GlobalClasses.CurrentStudy.RiskMatrixData.Tables["MatrixConsequences"].Columns.Count - 2);
                        rangesTable.WidthPercentage = 100;
                        rangesTable.HeaderRows = 1;
                        testDefault = new Color(255, 255, 255);
                        _contentSelectorNormal = CreateSelector(fntTitle);
                        // The heading spans every column and, with HeaderRows = 1, repeats on each
                        // page.
                        pc = new PdfPCell(_contentSelectorNormal.Process(Translation.rm.GetString("lblConsequence")))
                        {
                            Border = 1,
                            FixedHeight = 20,
                            Colspan = GlobalClasses.CurrentStudy.RiskMatrixData.Tables["MatrixConsequences"].Columns.Count - 2,
                            VerticalAlignment = Element.ALIGN_BOTTOM,
                            HorizontalAlignment = Element.ALIGN_LEFT,
                            BackgroundColor = testDefault,
                        };
                        rangesTable.KeepTogether = true;
                        rangesTable.AddCell(pc);

                        // The relative widths make the first column half as wide as each other
                        // column. With 4 columns, 50:100:100:100 gives the first column 50/350,
                        // about 14 percent.
                        Widths = new int[GlobalClasses.CurrentStudy.RiskMatrixData.Tables["MatrixConsequences"].Columns.Count - 2];
                        Widths[0] = 50;
                        for (int nc = 1; nc < GlobalClasses.CurrentStudy.RiskMatrixData.Tables["MatrixConsequences"].Columns.Count - 2; nc++)
                        {
                            Widths[nc] = 100; ;
                        }
                        rangesTable.SetWidths(Widths);
                        rangesTable.HorizontalAlignment = Element.ALIGN_LEFT;

                        testDefault = PrinterHelper.GetProductColor();
                        // dt mirrors the displayed consequence columns by name and holds the row
                        // values as text.
                        DataTable dt = new DataTable();
                        _contentSelectorNormal = CreateSelector(fntContentBold);
                        // Headers follow the column order of the study's MatrixConsequences table.
                        // Range and TargetFrequency get translated labels, and other columns show
                        // their raw names.
                        foreach (DataColumn dcol in GlobalClasses.CurrentStudy.RiskMatrixData.Tables["MatrixConsequences"].Columns)
                        {
                            if (dcol.ColumnName != "ID" && dcol.ColumnName != "RiskMatrix")
                            {
                                if (dcol.ColumnName == "Range")
                                {
                                    pc = new PdfPCell(_contentSelectorNormal.Process(Translation.GetString("lblCurrentConsequenceRange")))
                                    {
                                        FixedHeight = 30,
                                        BackgroundColor = testDefault,
                                        VerticalAlignment = Element.ALIGN_BOTTOM,
                                        HorizontalAlignment = Element.ALIGN_LEFT,
                                    };
                                }
                                else if (dcol.ColumnName == "TargetFrequency")
                                {
                                    pc = new PdfPCell(_contentSelectorNormal.Process(Translation.GetString("lblTargetFrequency")))
                                    {
                                        FixedHeight = 30,
                                        BackgroundColor = testDefault,
                                        VerticalAlignment = Element.ALIGN_BOTTOM,
                                        HorizontalAlignment = Element.ALIGN_LEFT,
                                    };
                                }
                                else
                                {
                                    pc = new PdfPCell(_contentSelectorNormal.Process(dcol.ColumnName))
                                    {
                                        FixedHeight = 30,
                                        BackgroundColor = testDefault,
                                        VerticalAlignment = Element.ALIGN_BOTTOM,
                                        HorizontalAlignment = Element.ALIGN_LEFT,
                                    };
                                }
                                rangesTable.AddCell(pc);
                                dt.Columns.Add(dcol.ColumnName);
                            }
                        }

                        // Row values come from the ordered copy rngRow, which shares the schema.
                        // Order is skipped here but not in the header loop above, so if such a
                        // column exists its cells stay empty.
                        foreach (DataRow dr in rngRow.Rows)
                        {
                            DataRow dr2 = dt.NewRow();
                            foreach (DataColumn dc1 in rngRow.Columns)
                            {
                                if (dc1.ColumnName != "ID" && dc1.ColumnName != "RiskMatrix" && dc1.ColumnName != "Order")
                                    dr2[dc1.ColumnName] = GetValueIfNull(dr[dc1.ColumnName].ToString(), "").ToString();
                            }
                            dt.Rows.Add(dr2);
                        }

                        // rowNo is not reset here, so the shade of the first consequence row
                        // depends on the likelihood row count. An even count leaves rowNo at 2 and
                        // the first row white; an odd count leaves it at 1 and the first row
                        // tinted.
                        foreach (DataRow dr in dt.Rows)
                        {
                            Application.DoEvents();
                            if (rowNo == 1)
                            {
                                rowNo = 2;
                                testDefault = new Color(247, 249, 242);
                            }
                            else
                            {
                                rowNo = 1;
                                testDefault = new Color(255, 255, 255);
                            }
                            _contentSelectorNormal = CreateSelector(fntContent);
                            foreach (DataColumn col in dt.Columns)
                            {
                                // These cells have no fixed height, so each row grows to fit its
                                // tallest value.
                                PdfPCell dc = new PdfPCell(_contentSelectorNormal.Process(dr[col].ToString()))
                                {
                                    HorizontalAlignment = Element.ALIGN_LEFT,
                                    BackgroundColor = testDefault,
                                    VerticalAlignment = Element.ALIGN_TOP,
                                };
                                rangesTable.AddCell(dc);
                            }
                        }
                        ps.Add(rangesTable);

                        table = new PdfPTable(1);
                        table.WidthPercentage = 100;
                        table1 = new PdfPCell(new Phrase(""))
                        {
                            FixedHeight = 30,
                            Border = 2,
                            HorizontalAlignment = Element.ALIGN_LEFT,
                            VerticalAlignment = Element.ALIGN_BOTTOM,
                        };
                        table.AddCell(table1);
                        ps.Add(table);


                        // The risk-level legend is a single column a quarter of the page width.
                        PdfPTable lettersTable = new PdfPTable(1);
                        lettersTable.WidthPercentage = 25;
                        lettersTable.HeaderRows = 1;
                        testDefault = new Color(255, 255, 255);

                        DataTable dtLetters = new DataTable();
                        dtLetters.Columns.Add("RiskMatrix");
                        dtLetters.Columns.Add("Letter");
                        dtLetters.Columns.Add("Color");
                        // dtColor maps each letter to its colour text for the grid. Dictionary.Add
                        // throws on a repeated key, so two kept risk-level rows with the same
                        // Letter, including two with empty letters, throw, and the inner catch
                        // returns null.
                        Dictionary<string, string> dtColor = new Dictionary<string, string>();
                        foreach (DataRow dr in dt3.Rows)
                        {
                            // A row is kept when its RiskMatrix or Letter is non-empty. Color may
                            // be empty.
                            if (GetValueIfNull(dr["RiskMatrix"].ToString(), "").ToString() != "" ||
                                GetValueIfNull(dr["Letter"].ToString(), "").ToString() != "")
                            {
                                DataRow dr1 = dtLetters.NewRow();
                                dr1["RiskMatrix"] = GetValueIfNull(dr["RiskMatrix"].ToString(), "").ToString();
                                dr1["Letter"] = GetValueIfNull(dr["Letter"].ToString(), "").ToString();
                                dr1["Color"] = GetValueIfNull(dr["Color"].ToString(), "").ToString();
                                dtColor.Add(dr1["Letter"].ToString(), dr1["Color"].ToString());
                                dtLetters.Rows.Add(dr1);
                            }
                        }

                        // The width sample is the longer of the longest letter and the Risk Level
                        // label. With no kept risk-level rows, FirstOrDefault returns null and
                        // reading Length throws into the inner catch.
                        cellWidth = new string[1];
                        cellWidth[0] = dtLetters.AsEnumerable().Select(row => row["Letter"].ToString()).OrderByDescending(st => st.Length).FirstOrDefault();
                        if (cellWidth[0].Length < Translation.GetString("pgRiskLevel").Length)
                        {
                            cellWidth[0] = Translation.GetString("pgRiskLevel");
                        }

                        _contentSelectorNormal = CreateSelector(fntTitle);
                        pc = new PdfPCell(_contentSelectorNormal.Process(Translation.rm.GetString("pgRiskLevel")))
                        {
                            Border = 1,
                            FixedHeight = 20,
                            Colspan = 2,
                            VerticalAlignment = Element.ALIGN_BOTTOM,
                            HorizontalAlignment = Element.ALIGN_LEFT,
                            BackgroundColor = testDefault,
                        };
                        lettersTable.KeepTogether = true;
                        lettersTable.AddCell(pc);

                        Widths = new[] { 100 };
                        // The widths come from the single sample string measured in the title
                        // font.
                        lettersTable.SetWidths(GetHeaderWidths(fntTitle, cellWidth));
                        lettersTable.HorizontalAlignment = Element.ALIGN_LEFT;



                        testDefault = PrinterHelper.GetProductColor();
                        _contentSelectorNormal = CreateSelector(fntContentBold);
                        // Header cell in the product colour for the legend column.
                        pc = new PdfPCell(_contentSelectorNormal.Process(Translation.GetString("lblRiskLevelRange")))
                        {
                            FixedHeight = 30,
                            BackgroundColor = testDefault,
                            VerticalAlignment = Element.ALIGN_BOTTOM,
                            HorizontalAlignment = Element.ALIGN_LEFT,
                        };
                        lettersTable.AddCell(pc);



                        _contentSelectorNormal = CreateSelector(fntContent);
                        foreach (DataRow dr in dtLetters.Rows)
                        {
                            Application.DoEvents();
                            if (rowNo == 1)
                            {
                                rowNo = 2;
                                testDefault = new Color(247, 249, 242);
                            }
                            else
                            {
                                rowNo = 1;
                                testDefault = new Color(255, 255, 255);
                            }
                            // Each legend cell is filled with its level's own colour rather than
                            // the stripe shade computed just above.
                            PdfPCell dc = new PdfPCell(_contentSelectorNormal.Process(dr["Letter"].ToString()));
                            // With no stored colour, the cell falls back to ToOle(White), which is
                            // 0x00FFFFFF (16777215). FromArgb reads the top byte as alpha, so this
                            // gives red, green and blue of 255 with alpha 0. The grid cells use
                            // Color.White.ToArgb(), which is -1 (0xFFFFFFFF), instead.
                            int colorArgb = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.White);
                            if (!string.IsNullOrEmpty(dr["Color"].ToString()))
                            {
                                // Convert.ToInt32 throws FormatException on non-numeric text,
                                // which ends the build through the inner catch. The value is read
                                // as a packed 32-bit colour; for example, 0x00FF0000 gives alpha 0
                                // and red 255.
                                colorArgb = Convert.ToInt32(dr["Color"].ToString());
                            }

                            testColor = new Color(System.Drawing.Color.FromArgb(colorArgb));
                            dc.BackgroundColor = testColor;
                            dc.HorizontalAlignment = Element.ALIGN_CENTER;
                            dc.VerticalAlignment = Element.ALIGN_TOP;
                            lettersTable.AddCell(dc);
                        }
                        ps.Add(lettersTable);

                        table = new PdfPTable(1);
                        table.WidthPercentage = 100;
                        table1 = new PdfPCell(new Phrase(""))
                        {
                            FixedHeight = 30,
                            Border = 2,
                            HorizontalAlignment = Element.ALIGN_LEFT,
                            VerticalAlignment = Element.ALIGN_BOTTOM,
                        };
                        table.AddCell(table1);
                        ps.Add(table);


                        // consRange lists the consequence ranges in display order. It drives the
                        // grid's consequence axis and that axis's row or column count.
                        List<string> consRange = new List<string>();
                        foreach (DataRow dr in rngRow.Rows)
                        {
                            consRange.Add(dr["Range"].ToString());
                        }
                        // Transposed layout: consequence ranges run down the rows and likelihood
                        // ranges run across the columns. The table has one column for the rotated
                        // Consequence label, one for the row headers and one per likelihood range;
                        // for example, 4 likelihood ranges give 6 columns.
                        if (isTranspose)
                        {
                            Widths = new int[rngLikely.Rows.Count + 2];
                            for (int nc = 0; nc < rngLikely.Rows.Count + 2; nc++)
                            {
                                Widths[nc] = 100;
                            }
                            PdfPTable matrixTable = new PdfPTable(rngLikely.Rows.Count + 2);
                            // More than 8 consequence rows fixes the width at 50 percent.
                            // Otherwise the width is (200 / columns) * 2 in integer arithmetic: 4
                            // likelihood ranges give 200 / 6 = 33, then 66 percent, and 3 give 200
                            // / 5 = 40, then 80 percent.
                            if ((consRange.Count > 8))
                            {
                                matrixTable.WidthPercentage = 50;
                            }
                            else
                            {
                                matrixTable.WidthPercentage = (200 / (rngLikely.Rows.Count + 2)) * 2;
                            }

                            matrixTable.SetWidths(Widths);
                            matrixTable.KeepTogether = true;
                            matrixTable.HorizontalAlignment = Element.ALIGN_LEFT;
                            _contentSelectorNormal = CreateSelector(fntTitle);
                            // The rotated label spans consRange.Count + 2 rows: the Likelihood
                            // title row, the likelihood range row and one row per consequence
                            // range.
                            pc = new PdfPCell(_contentSelectorNormal.Process(Translation.rm.GetString("lblConsequence")))
                            {
                                Rowspan = consRange.Count + 2,
                                Border = 0,
                                FixedHeight = 30,
                                HorizontalAlignment = Element.ALIGN_CENTER,
                                VerticalAlignment = Element.ALIGN_BOTTOM,
                                Rotation = 90
                            };
                            matrixTable.AddCell(pc);

                            // The Likelihood title spans every column to the right of the rotated
                            // label.
                            pc = new PdfPCell(_contentSelectorNormal.Process(Translation.rm.GetString("lblLikelyHood")))
                            {
                                Colspan = rngLikely.Rows.Count + 1,
                                Border = 0,
                                FixedHeight = 30,
                                VerticalAlignment = Element.ALIGN_BOTTOM,
                                HorizontalAlignment = Element.ALIGN_CENTER,
                            };
                            matrixTable.AddCell(pc);

                            // An empty borderless corner cell sits above the consequence row
                            // headers, so the likelihood ranges line up with the grid columns.
                            pc = new PdfPCell(new Phrase(""))
                            {
                                Border = 0
                            };
                            matrixTable.AddCell(pc);

                            _contentSelectorNormal = CreateSelector(fntContentBold);
                            // The likelihood ranges become column headers, boxed (Border = 15) and
                            // white.
                            for (int i = 0; i < rngLikely.Rows.Count; i++)
                            {
                                testDefault = new Color(255, 255, 255);
                                pc = new PdfPCell(_contentSelectorNormal.Process(rngLikely.Rows[i]["Range"].ToString()))
                                {
                                    Border = 15,
                                    FixedHeight = 40,
                                    VerticalAlignment = Element.ALIGN_BOTTOM,
                                    HorizontalAlignment = Element.ALIGN_CENTER,
                                    BackgroundColor = testDefault,
                                };
                                matrixTable.AddCell(pc);
                            }

                            // Each consequence range gives one row: a boxed header cell, then one
                            // letter cell per likelihood range.
                            for (int i = 0; i < consRange.Count; i++)
                            {
                                _contentSelectorNormal = CreateSelector(fntContentBold);
                                testDefault = new Color(255, 255, 255);
                                pc = new PdfPCell(_contentSelectorNormal.Process(consRange[i].ToString()))
                                {
                                    Border = 15,
                                    FixedHeight = 40,
                                    VerticalAlignment = Element.ALIGN_BOTTOM,
                                    HorizontalAlignment = Element.ALIGN_CENTER,
                                    BackgroundColor = testDefault,
                                };
                                matrixTable.AddCell(pc);
                                int cellColorArgb = System.Drawing.Color.White.ToArgb();
                                _contentSelectorNormal = CreateSelector(fntContent);
                                for (int j = 0; j < rngLikely.Rows.Count; j++)
                                {

                                    // Inside this branch isTranspose is true, so these pick the
                                    // consequence column as the key, consRange[i] as the value to
                                    // find, and the likelihood range as the column to read.
                                    var headercolumn = isTranspose ? "consequence" : "likelyhood";
                                    var columnComparer = isTranspose ? consRange[i].ToString() : rngLikely.Rows[j]["Range"].ToString();

                                    var rowComparer = isTranspose ? rngLikely.Rows[j]["Range"].ToString() : consRange[i].ToString();

                                    // Example: consequence B with likelihood 3 reads column 3 of
                                    // the dt1 row whose consequence is B. No matching row makes
                                    // FirstOrDefault return null, and ToString then throws. A
                                    // missing column named by the range throws ArgumentException.
                                    // Both end in the inner catch, while a DBNull value gives an
                                    // empty letter.
                                    string letter = dt1.AsEnumerable().Where(item => item[headercolumn].ToString() == columnComparer).Select(item => item[rowComparer]).FirstOrDefault().ToString();

                                    pc = new PdfPCell(_contentSelectorNormal.Process(letter))
                                    {
                                        Border = 15,
                                        FixedHeight = 40,
                                        VerticalAlignment = Element.ALIGN_BOTTOM,
                                        HorizontalAlignment = Element.ALIGN_CENTER,
                                    };

                                    // Cells default to opaque white (ToArgb is -1). A letter found
                                    // in dtColor takes its stored colour, and Convert.ToInt32
                                    // throws on non-numeric text, which ends the build through the
                                    // inner catch.
                                    cellColorArgb = System.Drawing.Color.White.ToArgb();
                                    if (!string.IsNullOrEmpty(letter) && dtColor.ContainsKey(letter))
                                    {
                                        cellColorArgb = Convert.ToInt32(dtColor[letter].ToString());
                                    }

                                    testColor = new Color(System.Drawing.Color.FromArgb(cellColorArgb));
                                    pc.BackgroundColor = testColor;
                                    matrixTable.AddCell(pc);




                                }
                            }
                            ps.Add(matrixTable);


                            // ps reaches the document only here, after the whole matrix is built.
                            // Close finishes the PDF, and then the stream is closed.
                            _pdfDoc.Add(ps);
                            _pdfDoc.Close();
                            fs.Close();
                        }
                        else
                        {
                            // Default layout: likelihood ranges run down the rows and consequence
                            // ranges run across the columns. There is one column for the rotated
                            // Likelihood label, one for the row headers and one per consequence
                            // range.
                            Widths = new int[consRange.Count + 2];
                            for (int nc = 0; nc < consRange.Count + 2; nc++)
                            {
                                Widths[nc] = 100;
                            }
                            PdfPTable matrixTable = new PdfPTable(consRange.Count + 2);
                            // Same width rule as the transposed branch with the roles swapped:
                            // more than 8 likelihood rows gives 50 percent, otherwise (200 /
                            // (consequences + 2)) * 2. For example, 5 consequence ranges give 200
                            // / 7 = 28, then 56 percent.
                            if ((rngLikely.Rows.Count > 8))
                            {
                                matrixTable.WidthPercentage = 50;
                            }
                            else
                            {
                                matrixTable.WidthPercentage = (200 / (consRange.Count + 2)) * 2;
                            }

                            matrixTable.SetWidths(Widths);
                            matrixTable.KeepTogether = true;
                            matrixTable.HorizontalAlignment = Element.ALIGN_LEFT;
                            _contentSelectorNormal = CreateSelector(fntTitle);
                            pc = new PdfPCell(_contentSelectorNormal.Process(Translation.rm.GetString("lblLikelyHood")))
                            {
                                // The Rowspan covers the Consequence title row, the consequence
                                // range row and one row per likelihood range.
                                Rowspan = rngLikely.Rows.Count + 2,
                                Border = 0,
                                FixedHeight = 30,
                                HorizontalAlignment = Element.ALIGN_CENTER,
                                VerticalAlignment = Element.ALIGN_BOTTOM,
                                Rotation = 90
                            };
                            matrixTable.AddCell(pc);

                            pc = new PdfPCell(_titleSelectorBold.Process(Translation.rm.GetString("lblConsequence")))
                            {
                                Colspan = consRange.Count + 1,
                                Border = 0,
                                FixedHeight = 30,
                                VerticalAlignment = Element.ALIGN_BOTTOM,
                                HorizontalAlignment = Element.ALIGN_CENTER,
                            };
                            matrixTable.AddCell(pc);

                            pc = new PdfPCell(new Phrase(""))
                            {
                                Border = 0
                            };
                            matrixTable.AddCell(pc);

                            _contentSelectorNormal = CreateSelector(fntContentBold);
                            // These header cells use whatever testDefault last held, which is the
                            // stripe shade set for the last risk-level row. The transposed branch
                            // sets white explicitly instead.
                            for (int i = 0; i < consRange.Count; i++)
                            {
                                pc = new PdfPCell(_contentSelectorNormal.Process(consRange[i].ToString()))
                                {
                                    Border = 15,
                                    FixedHeight = 40,
                                    VerticalAlignment = Element.ALIGN_BOTTOM,
                                    HorizontalAlignment = Element.ALIGN_CENTER,
                                    BackgroundColor = testDefault,
                                };
                                matrixTable.AddCell(pc);
                            }

                            int cellColorArgb = System.Drawing.Color.White.ToArgb();
                            // Each likelihood range gives one row: its boxed header cell, then one
                            // letter per consequence range.
                            for (int i = 0; i < rngLikely.Rows.Count; i++)
                            {
                                _contentSelectorNormal = CreateSelector(fntContentBold);
                                testDefault = new Color(255, 255, 255);
                                pc = new PdfPCell(_contentSelectorNormal.Process(rngLikely.Rows[i]["Range"].ToString()))
                                {
                                    Border = 15,
                                    FixedHeight = 40,
                                    VerticalAlignment = Element.ALIGN_BOTTOM,
                                    HorizontalAlignment = Element.ALIGN_CENTER,
                                    BackgroundColor = testDefault,
                                };
                                matrixTable.AddCell(pc);

                                _contentSelectorNormal = CreateSelector(fntContent);
                                for (int j = 0; j < consRange.Count; j++)
                                {
                                    // Looks up the dt1 row whose likelyhood equals this row's
                                    // range and reads the column named by the consequence range.
                                    // For example, likelihood 3 with consequence B reads column B
                                    // of the row with likelyhood 3. A missing row or column throws
                                    // into the inner catch, and DBNull gives an empty letter.
                                    string letter = dt1.AsEnumerable().Where(item => item["likelyhood"].ToString() == rngLikely.Rows[i]["Range"].ToString())
                                        .Select(item => item[consRange[j].ToString()]).FirstOrDefault().ToString();

                                    pc = new PdfPCell(_contentSelectorNormal.Process(letter))
                                    {
                                        Border = 15,
                                        FixedHeight = 40,
                                        VerticalAlignment = Element.ALIGN_BOTTOM,
                                        HorizontalAlignment = Element.ALIGN_CENTER,
                                    };

                                    // Unlike the transposed branch, a non-numeric stored colour
                                    // does not throw here. TryParse fails and the cell falls back
                                    // to opaque white (-1), as does any letter that is missing
                                    // from dtColor.
                                    cellColorArgb = 0;
                                    if (!string.IsNullOrEmpty(letter) && dtColor.ContainsKey(letter))
                                    {
                                        if (int.TryParse(dtColor[letter].ToString(), out cellColorArgb))
                                        {
                                            cellColorArgb = cellColorArgb;
                                        }
                                        else
                                        {
                                            cellColorArgb = System.Drawing.Color.White.ToArgb();
                                        }

                                    }
                                    else
                                    {
                                        cellColorArgb = System.Drawing.Color.White.ToArgb();
                                    }


                                    testColor = new Color(System.Drawing.Color.FromArgb(cellColorArgb));
                                    pc.BackgroundColor = testColor;
                                    matrixTable.AddCell(pc);




                                }
                            }
                            // As in the transposed branch, ps is added once and the document is
                            // closed before the stream.
                            ps.Add(matrixTable);
                            _pdfDoc.Add(ps);
                            _pdfDoc.Close();
                            fs.Close();

                        }

                    }
                    catch (Exception ex)
                    {
                        // Any failure after the file is opened, such as a missing Variables key, a
                        // duplicate letter or a failed grid lookup, returns null rather than a
                        // section. The using block still disposes the stream, and this method does
                        // not delete the file it created.
                        return null;
                    }
                }
                // Success returns the PDF path with the translated section name, which uses the
                // same resource key as the banner.
                return new ReportSection
                {
                    PDFFilename = reportFilename,
                    Section = Translation.GetString("frmR1Matrix"),
                };
            }
            catch (Exception ex)
            {
                // Reached when the outer steps fail, for example a null tempFolder in Path.Combine
                // or a FileStream that cannot be opened. The caller then gets a section with an
                // empty PDFFilename instead of null.
                return new ReportSection
                {
                    PDFFilename = "",
                    Section = Translation.GetString("frmR1Matrix"),
                };
            }
        }
    }
}

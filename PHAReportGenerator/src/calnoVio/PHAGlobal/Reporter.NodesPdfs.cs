/*
 * Turns each selected study node's worksheet into its own PDF file in the study's temp folder and
 * returns one ReportSection for each PDF that was written. For each node, the sheet is first
 * copied into a DataTable cell by cell. Each printed column becomes a value column, plus a
 * numbering column where needed, plus eleven helper columns that hold merge span, colors,
 * alignment, font and width. The table's columns are then counted and sized, and the PDF gets an
 * optional team attendance page followed by one worksheet table whose cells take their font,
 * colors, alignment and row span from those helper columns. The method shares Reporter members
 * with the rest of the class: options, Cancel, _pdfDoc, _writer, _color, the content selectors,
 * and the FontSelectors cache that is reset at the start of each call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Spreadsheet;
using calnoVio.PHAGlobal.Abstraction;
using calnoVio.PHAGlobal.Classes;
using calnoVio.PHAGlobal.HelperClasses;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace calnoVio.PHAGlobal
{
    public static partial class Reporter
    {
        /// <summary>
        /// The result has three forms: null once Cancel is seen, an empty list if an exception
        /// reaches the outer catch, and otherwise one ReportSection per selected node whose PDF was
        /// finished, in the order of CurrentStudy.Nodes. statusLabel is used only for progress
        /// text. Its text when a node starts is kept in originalText, and each progress message is
        /// built on top of it. A node whose PDF build fails twice is left out of the list rather
        /// than stopping the other nodes.
        /// </summary>
        private static List<ReportSection> CreateNodesPDFS(ref TextBox statusLabel)
        {
            // This is the same workbook object as CurrentStudy.book. Several sheet helpers below
            // receive only this workbook and no sheet number, so they are called after the node's
            // sheet has been selected.
            IWorkbook workbook = GlobalClasses.CurrentStudy.book;
            FontSelector selector;

            // This bold black 12 point ApplicationFont is the title font when no paper options are
            // set.
            iTextSharp.text.Font fontd = FontFactory.GetFont(ApplicationFont, 12, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);
            if (options.Paperoptions != null)
            {
                // With paper options, the title selector uses CustomFont and CustomFontSize when
                // they are set, and ApplicationFont at 12 otherwise, always bold and black.
                // int.Parse runs before any try block, so a CustomFontSize that is not a whole
                // number throws to the caller instead of producing an empty list.
                selector = CreateSelector(FontFactory.GetFont(options.Paperoptions.CustomFont != null ? options.Paperoptions.CustomFont : ApplicationFont, options.Paperoptions.CustomFontSize != null ? int.Parse(options.Paperoptions.CustomFontSize) : 12, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black));
            }
            else
            {
                selector = CreateSelector(fontd);
            }

            try
            {
                // Registering the system font folder lets FontFactory.GetFont resolve the font
                // names read from sheet cells further down. A failure here is swallowed, and the
                // report goes on with whatever fonts FontFactory already has registered.
                FontFactory.RegisterDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Fonts));
            }
            catch (Exception)
            {
            }

            // This cache maps a font, size, style, foreground and background combination to a
            // FontSelector. It starts empty on each call and is shared by every node in the call,
            // so a combination built for one node is reused for later ones.
            FontSelectors = new List<AFont>();
            try
            {
                List<ReportSection> tempSections = new List<ReportSection>();
                int i = 1;
                int lenght = options.nodes.Count;
                // This holds the status text from before the current node began. It is captured
                // while empty at the top of the node loop and cleared only after a node's PDF is
                // closed, so a retried node keeps the same base text.
                string originalText = "";

                int pageNumber = 0;
                foreach (StudyNode nd in GlobalClasses.CurrentStudy.Nodes)
                {
                    // 1 marks the first attempt at a node. The catch below sets it to 2 and reruns
                    // the node, and that second attempt repeats only the title row on each page.
                    pageNumber = 1;
                    // In the normal case this loop body runs once per node. It repeats only
                    // through the continue in the catch; every other path leaves through the break
                    // at the bottom or through a return.
                    while (true)
                    {
                        // Returning null here, and at every other Cancel check, tells the caller
                        // the user stopped the run. This is kept apart from the empty list
                        // returned on errors.
                        if (Cancel)
                        {
                            return null;
                        }
                        // The base text is captured once per node attempt chain and also for nodes
                        // that are not selected. A node that fails twice does not clear it, so the
                        // next node reuses the same base text.
                        if (string.IsNullOrEmpty(originalText))
                        {
                            originalText = statusLabel.Text;
                        }

                        // Nodes are selected by name. A node that is not in options.nodes skips
                        // straight to the break and gets no section.
                        if (options.nodes.Contains(nd.Name))
                        {
                            // The sheet number is what the format and text readers below use to
                            // find this node's cells.
                            int sheetNumber = SheetManagement.GetSheetNumberFromName(GlobalClasses.CurrentStudy.book, nd.Name);
                            GetNodeIndexFromName(nd.Name);

                            // The sheet is selected before any call that takes only the workbook,
                            // such as GetLastUsedRow, IsMerged and GetColumnWidth.
                            SheetManagement.SelectSheet(GlobalClasses.CurrentStudy, GlobalClasses.CurrentStudy.book, nd.Name);
                            i += 1;
                            // The progress line is appended to the existing box text, then the
                            // caret is moved to the end so the newest line scrolls into view.
                            statusLabel.Text = statusLabel.Text + originalText + " " + Environment.NewLine + " " + Translation.GetString("addingreport") + " " + nd.Name;
                            statusLabel.SelectionStart = statusLabel.TextLength;
                            statusLabel.ScrollToCaret();
                            // The table schema is built column by column. For a column named
                            // "Cause" with numbering, the table gets "CauseNumbering", "Cause",
                            // then "Cause_MergeStart" through "Cause_Width". That order is relied
                            // on later by the width array and by the header and cell writers.
                            DataTable table = new DataTable();
                            foreach (NodeColumn col in nd.Columns)
                            {
                                // The print status check, the hidden-column rule and the
                                // IsNumberingColumn test here match the row loop below exactly.
                                // The row loop writes only to columns that exist, because DataRow
                                // indexing by an unknown column name throws.
                                if (GetColumnPrintStatus(col, false))
                                {
                                    if (!options.ShowHiddenColumns && col.Hidden && col.Usage == 86)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        if (Cancel)
                                        {
                                            return null;
                                        }
                                        // Columns flagged IsNumberingColumn get no entries of
                                        // their own. Numbering reaches the table only through the
                                        // "Numbering" column added for a parent whose Numbering
                                        // flag is set.
                                        if (!col.IsNumberingColumn)
                                        {

                                            try
                                            {
                                                var width = SheetManagement.GetColumnWidth(workbook, col);
                                            }
                                            catch
                                            {
                                            }

                                            // The numbering column is added before its value
                                            // column, so it comes first in every later walk over
                                            // table.Columns. It is left out only when the parent
                                            // is hidden and hidden columns are not shown, and
                                            // every write to it below repeats that same guard.
                                            if (col.Numbering)
                                            {
                                                if (col.ParentHidden)
                                                {
                                                    if (options.ShowHiddenColumns)
                                                    {
                                                        table.Columns.Add(col.Name + "Numbering");
                                                    }
                                                }
                                                else
                                                {
                                                    table.Columns.Add(col.Name + "Numbering");
                                                }
                                            }

                                            // These eleven helper columns carry per-cell layout
                                            // data alongside the value. Each one has "_" or
                                            // "RowsCount" in its name, and the width, header and
                                            // cell loops use that to leave them out of the visible
                                            // output.
                                            table.Columns.Add(col.Name);
                                            table.Columns.Add(col.Name + "_MergeStart");
                                            table.Columns.Add(col.Name + "_MergeEnd");
                                            table.Columns.Add(col.Name + "RowsCount");
                                            table.Columns.Add(col.Name + "_BG");
                                            table.Columns.Add(col.Name + "_FG");
                                            table.Columns.Add(col.Name + "_VA");
                                            table.Columns.Add(col.Name + "_HA");
                                            table.Columns.Add(col.Name + "_FS");
                                            table.Columns.Add(col.Name + "_FStyle");
                                            table.Columns.Add(col.Name + "_Font");
                                            table.Columns.Add(col.Name + "_Width");
                                        }
                                    }

                                }
                            }

                            // Sheet rows 0 through rowcount are copied. rowcount is also the
                            // denominator for both progress percentages, even after blank rows are
                            // removed.
                            int rowcount = SheetManagement.GetLastUsedRow(workbook);

                            // Each sheet row j becomes exactly one DataRow, so until
                            // RemoveBlankRows runs, a table row index equals the sheet row index
                            // that the merge helpers return.
                            for (int j = 0; j <= rowcount; j++)
                            {
                                // DoEvents lets the window repaint and process input during the
                                // long copy, so a user action that sets Cancel can be seen here.
                                Application.DoEvents();
                                if (Cancel)
                                {
                                    return null;
                                }
                                statusLabel.Text = string.Format("{0} {1} {2} {3} ({4} %)", originalText, System.Environment.NewLine, Translation.GetString("txtAdding"), nd.Name, (int)Math.Round((float)(j / 2) / rowcount * 100, 0));
                                statusLabel.SelectionStart = statusLabel.TextLength;
                                statusLabel.ScrollToCaret();
                                // Columns that the loop below skips for a row stay DBNull, which
                                // the PDF writer later meets through GetValueIfNull for RowsCount.
                                DataRow row = table.NewRow();
                                // The loop index c is the column's position in nd.Columns and is
                                // passed to the format reader. Cell text is read at location - 1,
                                // and numbering text at location - 2.
                                for (int c = 0; c < nd.Columns.Count; c++)
                                {
                                    NodeColumn column = nd.Columns[c];
                                    if (GetColumnPrintStatus(column, false))
                                    {
                                        if (!options.ShowHiddenColumns && column.Hidden && column.Usage == 86)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            if (!column.IsNumberingColumn)
                                            {
                                                string FontName = "";
                                                bool Bold = false;
                                                bool Italic = false;
                                                System.Drawing.Color FColor = new System.Drawing.Color();
                                                short fontSize = 1;
                                                // The cell format supplies font name, bold, italic,
                                                // size, text color, fill color and the two
                                                // alignments for sheet row j.
                                                CellFormat cellFormat = FormattingManagement.GetCellFormatFromSheet(workbook, sheetNumber, j, c);

                                                FontName = cellFormat.fontName;
                                                Bold = cellFormat.Bold;
                                                Italic = cellFormat.Italic;
                                                // The size arrives as a string. A value that does
                                                // not parse as a short, such as a fractional size,
                                                // throws here and ends the whole method through the
                                                // outer catch with an empty list.
                                                fontSize = short.Parse(cellFormat.fontSize);
                                                FColor = cellFormat.Color;

                                                // Defaults are set before the format is applied:
                                                // black text, left horizontal alignment (0) and top
                                                // vertical alignment (4), using the iTextSharp
                                                // Element alignment values.
                                                row[column.Name + "_FG"] = ColorTranslator.ToOle(System.Drawing.Color.Black);
                                                row[column.Name + "_HA"] = 0.ToString();
                                                row[column.Name + "_VA"] = 4.ToString();
                                                row[column.Name + "_FS"] = 10;
                                                row[column.Name + "_FS"] = fontSize;
                                                row[column.Name + "_FStyle"] = 0.ToString();
                                                row[column.Name + "_Font"] = FontName;

                                                // The style is built from iTextSharp font flags ORed
                                                // together, so bold gives 1, italic gives 2, and
                                                // bold italic gives 1 | 2 = 3. The value is stored
                                                // as a string and parsed back when the cell font is
                                                // built.
                                                if (Bold)
                                                {
                                                    row[column.Name + "_FStyle"] = (Convert.ToInt32(row[column.Name + "_FStyle"]) | iTextSharp.text.Font.BOLD).ToString();
                                                }
                                                if (Italic)
                                                {
                                                    row[column.Name + "_FStyle"] = (Convert.ToInt32(row[column.Name + "_FStyle"]) | iTextSharp.text.Font.ITALIC).ToString();
                                                }
                                                // Center, left and right map to the Element values
                                                // 1, 0 and 2. Any other spreadsheet alignment keeps
                                                // the default of 0, so the text is printed left
                                                // aligned.
                                                if (cellFormat.HorizontalAlignment == SpreadsheetHorizontalAlignment.Center)
                                                {
                                                    row[column.Name + "_HA"] = 1.ToString();
                                                }
                                                else if (cellFormat.HorizontalAlignment == SpreadsheetHorizontalAlignment.Left)
                                                {
                                                    row[column.Name + "_HA"] = 0.ToString();
                                                }
                                                else if (cellFormat.HorizontalAlignment == SpreadsheetHorizontalAlignment.Right)
                                                {
                                                    row[column.Name + "_HA"] = 2.ToString();
                                                }

                                                // Center, bottom and top map to Element.ALIGN_MIDDLE
                                                // (5), ALIGN_BOTTOM (6) and ALIGN_TOP (4), and
                                                // justify maps to 3. Any other value keeps the top
                                                // default of 4.
                                                if (cellFormat.VerticalAlignment == SpreadsheetVerticalAlignment.Center)
                                                {
                                                    row[column.Name + "_VA"] = 5.ToString();
                                                }
                                                else if (cellFormat.VerticalAlignment == SpreadsheetVerticalAlignment.Bottom)
                                                {
                                                    row[column.Name + "_VA"] = 6.ToString();
                                                }
                                                else if (cellFormat.VerticalAlignment == SpreadsheetVerticalAlignment.Top)
                                                {
                                                    row[column.Name + "_VA"] = 4.ToString();
                                                }
                                                else if (cellFormat.VerticalAlignment == SpreadsheetVerticalAlignment.Justify)
                                                {
                                                    row[column.Name + "_VA"] = 3.ToString();
                                                }
                                                // When the cell color is not equal to Color.Black,
                                                // the stored foreground is replaced by RGBtoInt's
                                                // value. Otherwise it stays at the OLE value of
                                                // black, which is 0.
                                                if (FColor != System.Drawing.Color.Black)
                                                {
                                                    row[column.Name + "_FG"] = RGBtoInt(FColor.R, FColor.G, FColor.B);
                                                }
                                                row[column.Name + "_BG"] = ColorTranslator.ToOle(System.Drawing.Color.White);
                                                // The width lookup is guarded here so that a failing
                                                // lookup leaves 15000 in the cell's width column
                                                // instead of aborting the row.
                                                try
                                                {
                                                    row[column.Name + "_Width"] = SheetManagement.GetColumnWidth(workbook, column);
                                                }
                                                catch
                                                {
                                                    row[column.Name + "_Width"] = 15000;
                                                }
                                                // This background value replaces the white default
                                                // set above, and the writer reads it back through
                                                // ColorTranslator.FromOle.
                                                row[column.Name + "_BG"] = RGBtoInt(cellFormat.FillColor.R, cellFormat.FillColor.G, cellFormat.FillColor.B);

                                                // A merged region becomes one spanning PDF cell. Its
                                                // first row carries the text and a RowsCount equal
                                                // to the merge height, and the rows below carry the
                                                // "merge" placeholder so the writer skips them. For
                                                // example, rows 4 to 6 merged gives RowsCount 1 + 6
                                                // - 4 = 3 on row 4, and "merge" on rows 5 and 6.
                                                if (SheetManagement.IsMerged(workbook, j, column.location - 1))
                                                {
                                                    //now check wether merged cell is meant for this column or its parent
                                                    int createMerge = column.location == 1 ? column.location : column.location - 1;
                                                    // The column index passed to the merge bound helpers
                                                    // depends on the Numbering flag. Location 3 with
                                                    // numbering gives 2, location 1 with numbering stays
                                                    // 1, and any column without numbering uses its own
                                                    // location, here 3.
                                                    if (!column.Numbering)
                                                    {
                                                        createMerge = column.location;
                                                    }
                                                    // Both bounds are sheet row indexes, and they are
                                                    // compared directly with j.
                                                    int mergestartRow = SheetManagement.GetCellStartRow(workbook, createMerge, j);
                                                    int mergeEndRow = SheetManagement.GetCellEndRow(workbook, createMerge, j);


                                                    // Only the first row of the merged region reads real
                                                    // text. Every other row of the region takes the else
                                                    // branch and gets either a placeholder or a repeated
                                                    // value.
                                                    if (j == mergestartRow)
                                                    {
                                                        //we are at the start of a merged cell
                                                        if (column.Numbering)
                                                        {
                                                            if (column.ParentHidden)
                                                            {
                                                                if (options.ShowHiddenColumns)
                                                                {
                                                                    // The numbering text comes from the sheet column
                                                                    // just left of the value column, read at the merge
                                                                    // start row so it lines up with the spanning value
                                                                    // cell.
                                                                    row[column.Name + "Numbering"] = SheetManagement.GetCellTextFromSheet(workbook, sheetNumber, mergestartRow, column.location - 2);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                row[column.Name + "Numbering"] = SheetManagement.GetCellTextFromSheet(workbook, sheetNumber, mergestartRow, column.location - 2);
                                                            }

                                                        }

                                                        string value = SheetManagement.GetCellTextFromSheet(workbook, sheetNumber, mergestartRow, column.location - 1);
                                                        row[column.Name] = value;
                                                        row[column.Name + "_MergeStart"] = mergestartRow;
                                                        row[column.Name + "_MergeEnd"] = mergeEndRow;
                                                        // RowsCount becomes the PDF Rowspan of both the
                                                        // value cell and its numbering cell. It must equal
                                                        // the number of following rows that hold "merge", or
                                                        // the table's cells shift out of place.
                                                        row[column.Name + "RowsCount"] = 1 + mergeEndRow - mergestartRow;
                                                        row[column.Name + "_Width"] = 30;
                                                        // With custom columns, the chain of child columns is
                                                        // walked, each child being the first column whose
                                                        // ParentColumn is the previous one's ID. If any
                                                        // column in that chain is not in CustomCols, the
                                                        // span collapses to a single row. The merged text is
                                                        // then printed on every row instead of spanning,
                                                        // which matches the else branch below.
                                                        if (options.CustomColumns)
                                                        {
                                                            NodeColumn childColumn = nd.Columns.Where(col => col.ParentColumn == column.ID).FirstOrDefault();
                                                            while (childColumn != null)
                                                            {
                                                                if (!options.CustomCols.Contains(childColumn.Name))
                                                                {
                                                                    row[column.Name + "_MergeStart"] = mergestartRow;
                                                                    row[column.Name + "_MergeEnd"] = mergestartRow;
                                                                    row[column.Name + "RowsCount"] = 1;
                                                                    break;
                                                                }
                                                                childColumn = nd.Columns.Where(col => col.ParentColumn == childColumn.ID).FirstOrDefault();
                                                            }

                                                        }
                                                    }
                                                    else
                                                    {
                                                        // These are continuation rows of a merged region.
                                                        // The same child chain test decides whether they
                                                        // repeat the merged text or become placeholders
                                                        // under the first row's span.
                                                        if (options.CustomColumns)
                                                        {
                                                            NodeColumn childColumn = nd.Columns.Where(col => col.ParentColumn == column.ID).FirstOrDefault();
                                                            // Found stays true when the column has no child, or
                                                            // when every column in its chain is in CustomCols.
                                                            // Only in that case are these rows turned into
                                                            // placeholders.
                                                            bool Found = true;
                                                            while (childColumn != null)
                                                            {
                                                                if (!options.CustomCols.Contains(childColumn.Name))
                                                                {
                                                                    row[column.Name + "_MergeStart"] = mergestartRow;
                                                                    row[column.Name + "_MergeEnd"] = mergestartRow;
                                                                    row[column.Name + "RowsCount"] = 1;
                                                                    Found = false;
                                                                    break;
                                                                }
                                                                childColumn = nd.Columns.Where(col => col.ParentColumn == childColumn.ID).FirstOrDefault();
                                                            }
                                                            // When a child is left out, this row gets its own
                                                            // one-row cell holding the region's text. For
                                                            // example, with rows 4 to 6 merged and one child
                                                            // dropped, rows 4, 5 and 6 each print the row 4
                                                            // text.
                                                            if (!Found)
                                                            {
                                                                if (column.Numbering)
                                                                {
                                                                    if (column.ParentHidden)
                                                                    {
                                                                        if (options.ShowHiddenColumns)
                                                                        {
                                                                            row[column.Name + "Numbering"] = SheetManagement.GetCellTextFromSheet(workbook, sheetNumber, mergestartRow, column.location - 2);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        row[column.Name + "Numbering"] = SheetManagement.GetCellTextFromSheet(workbook, sheetNumber, mergestartRow, column.location - 2);
                                                                    }
                                                                }

                                                                // The bounds are looked up again at location - 1,
                                                                // and the text is read from the start row of that
                                                                // region.
                                                                mergestartRow = SheetManagement.GetCellStartRow(workbook, column.location - 1, j);
                                                                mergeEndRow = SheetManagement.GetCellEndRow(workbook, column.location - 1, j);
                                                                string value = SheetManagement.GetCellTextFromSheet(workbook, sheetNumber, mergestartRow, column.location - 1);
                                                                row[column.Name] = value;
                                                                row[column.Name + "_MergeStart"] = mergestartRow;
                                                                row[column.Name + "_MergeEnd"] = mergeEndRow;
                                                                row[column.Name + "RowsCount"] = 1;
                                                            }
                                                            else
                                                            {
                                                                // When every child is included, this row is covered
                                                                // by the first row's span and becomes a placeholder.
                                                                // The numbering column gets the same treatment so
                                                                // both spans cover the same rows.
                                                                if (column.Numbering)
                                                                {
                                                                    if (column.ParentHidden)
                                                                    {
                                                                        if (options.ShowHiddenColumns)
                                                                        {
                                                                            row[column.Name + "Numbering"] = "merge";
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        row[column.Name + "Numbering"] = "merge";
                                                                    }
                                                                }
                                                                string value = "merge";
                                                                row[column.Name ?? ""] = value;
                                                                // The PDF writer below reads only the text,
                                                                // RowsCount and the style columns, so the merge
                                                                // bounds stored here have no effect on the output.
                                                                row[column.Name + "_MergeStart"] = 0;
                                                                row[column.Name + "_MergeEnd"] = 0;
                                                                row[column.Name + "RowsCount"] = 1;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Without custom columns, every continuation row of
                                                            // a merge is a placeholder. The writer drops these
                                                            // cells, and the first row's Rowspan fills their
                                                            // space.
                                                            if (column.Numbering)
                                                            {
                                                                if (column.ParentHidden)
                                                                {
                                                                    if (options.ShowHiddenColumns)
                                                                    {
                                                                        row[column.Name + "Numbering"] = "merge";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    row[column.Name + "Numbering"] = "merge";
                                                                }
                                                            }
                                                            string value = "merge";
                                                            row[column.Name] = value;
                                                            row[column.Name + "_MergeStart"] = mergestartRow;
                                                            row[column.Name + "_MergeEnd"] = mergeEndRow;
                                                            row[column.Name + "RowsCount"] = 1;
                                                        }
                                                    }

                                                }
                                                else
                                                {
                                                    // An unmerged cell is copied directly from row j
                                                    // with a one-row span.
                                                    if (column.Numbering)
                                                    {
                                                        if (column.ParentHidden)
                                                        {

                                                            if (options.ShowHiddenColumns)
                                                            {
                                                                row[column.Name + "Numbering"] = SheetManagement.GetCellTextFromSheet(workbook, sheetNumber, j, column.location - 2);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            row[column.Name + "Numbering"] = SheetManagement.GetCellTextFromSheet(workbook, sheetNumber, j, column.location - 2);
                                                        }
                                                    }
                                                    string value = SheetManagement.GetCellTextFromSheet(workbook, sheetNumber, j, column.location - 1);
                                                    row[column.Name ?? ""] = value;
                                                    row[column.Name + "_MergeStart"] = 0;
                                                    row[column.Name + "_MergeEnd"] = 0;
                                                    row[column.Name + "RowsCount"] = 1;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Every sheet row is added, even when all of its cells are empty.
                                // Removing such rows is left to RemoveBlankRows.
                                table.Rows.Add(row);
                            }

                            // The returned table replaces the built one. rowcount is not updated,
                            // so it keeps the sheet's row count.
                            table = RemoveBlankRows(table);

                            // Every helper column name has "_" or "RowsCount" in it, so this count
                            // covers only value columns and Numbering columns. That is the number
                            // of cells in one PDF table row. For example, two columns with
                            // numbering on one of them gives 3.
                            int visibleColumns = 0;
                            foreach (DataColumn column in table.Columns)
                            {
                                Application.DoEvents();
                                if (Cancel)
                                {
                                    return null;
                                }
                                if (column.ColumnName.IndexOf("Width", StringComparison.OrdinalIgnoreCase) == -1)
                                {
                                    if (column.ColumnName.IndexOf("BG", StringComparison.OrdinalIgnoreCase) == -1)
                                    {
                                        if (column.ColumnName.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) == -1)
                                        {
                                            if (column.ColumnName.IndexOf("_", StringComparison.OrdinalIgnoreCase) == -1)
                                            {
                                                visibleColumns += 1;
                                            }
                                        }
                                    }
                                }
                            }

                            // This array needs one slot per counted column, in table column order,
                            // because SetWidths below requires exactly visibleColumns entries.
                            int[] widths = new int[visibleColumns];
                            int columnCount = 0;
                            // This loop also leaves out Numbering columns, and fills their slot
                            // when it reaches the matching value column. Because the numbering
                            // column sits directly before its value column, "CauseNumbering" then
                            // "Cause" gives widths 300 then the width of Cause.
                            foreach (DataColumn column in table.Columns)
                            {
                                if (Cancel)
                                {
                                    return null;
                                }

                                if (column.ColumnName.IndexOf("Width", StringComparison.OrdinalIgnoreCase) == -1
                                    && column.ColumnName.IndexOf("BG", StringComparison.OrdinalIgnoreCase) == -1
                                    && column.ColumnName.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) == -1
                                     && column.ColumnName.IndexOf("Numbering", StringComparison.OrdinalIgnoreCase) == -1 &&
                                    column.ColumnName.IndexOf("_", StringComparison.OrdinalIgnoreCase) == -1)
                                {
                                    NodeColumn col = nd.Columns.Where(c => c.Name == column.ColumnName).FirstOrDefault();
                                    // A table column whose name matches no node column gets a
                                    // width of 20. The widths are relative, so this is a share of
                                    // the table width and not a size in points.
                                    if (col == null)
                                    {
                                        widths[columnCount] = 20;
                                    }
                                    else
                                    {
                                        // A width of 300 is placed for the numbering column only
                                        // under the same ParentHidden and ShowHiddenColumns rule
                                        // that decided whether that column was added.
                                        if (col.Numbering)
                                        {
                                            if (col.ParentHidden)
                                            {
                                                if (options.ShowHiddenColumns)
                                                {
                                                    widths[columnCount++] = 300;
                                                }
                                            }
                                            else
                                            {
                                                widths[columnCount++] = 300;
                                            }

                                        }
                                        widths[columnCount] = SheetManagement.GetColumnWidth(workbook, col);
                                    }

                                    columnCount += 1;
                                }
                            }

                            // The section points at the same temp-folder path that the FileStream
                            // below writes, built from ToValidFileName of the node name.
                            ReportSection reportSection = new ReportSection();
                            reportSection.PDFFilename = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, ToValidFileName(nd.Name) + ".pdf");
                            reportSection.Section = nd.Name;
                            // The section is recorded before the PDF is written and is taken out
                            // again if the PDF build fails.
                            tempSections.Add(reportSection);


                            // FileMode.Create truncates any existing file, so a retried node
                            // overwrites what its failed first attempt left behind.
                            using (var strm = new FileStream(Path.Combine(GlobalClasses.CurrentStudy.tempFolder, ToValidFileName(nd.Name) + ".pdf"), FileMode.Create))
                            {
                                // The attendance page uses an 850 by 1100 page. SetPageSize comes
                                // before NewPage because iTextSharp applies a new page size from
                                // the next page on.
                                CreatePdfDoc(ref _pdfDoc, ref _writer, strm, 850, 1100);
                                _pdfDoc.SetPageSize(new iTextSharp.text.Rectangle(850f, 1100f));

                                _pdfDoc.NewPage();
                                try
                                {
                                    // When TeamAttendance is set, each node's PDF opens with a
                                    // node name banner and one attendance table per study session,
                                    // all on the 850 by 1100 page size.
                                    if (options.TeamAttendance)
                                    {
                                        Paragraph heading = new Paragraph();
                                        PdfPTable header = new PdfPTable(1) { WidthPercentage = 100f };
                                        // The banner is a single full-width cell 30 points high,
                                        // filled with _color and centered both ways.
                                        PdfPCell hcell = new PdfPCell(selector.Process(nd.Name)) { FixedHeight = 30, BackgroundColor = _color, VerticalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_MIDDLE, HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER };
                                        header.AddCell(hcell);
                                        heading.Add(header);
                                        _pdfDoc.Add(heading);

                                        // Each session gets a heading with its date, time and
                                        // duration, followed by a four-column table that lists
                                        // every team member.
                                        foreach (Session session in GlobalClasses.CurrentStudy.StudyTeam.Sessions)
                                        {
                                            PdfPTable tableHeader = new PdfPTable(1) { WidthPercentage = 100f };
                                            // An empty date format setting falls back to
                                            // day/month/year.
                                            string dateFormat = GetDateFormat();
                                            if (string.IsNullOrEmpty(dateFormat))
                                            {
                                                dateFormat = "dd/MM/yyyy";
                                            }

                                            string sessionDate = Convert.ToDateTime(session.SessionDate).ToString(dateFormat);
                                            // SessionTime is added to today's date only to format
                                            // it. "hh" gives 12-hour time, so 14:05 prints as
                                            // "02:05:00" followed by the current culture's PM
                                            // designator.
                                            DateTime sessionTime = DateTime.Today.Add(session.SessionTime);
                                            string displayTime = sessionTime.ToString("hh:mm:ss tt");
                                            PdfPCell sessionHeading = new PdfPCell(_contentSelectorBold.Process(sessionDate + " " + displayTime + " ( " + session.Duration + " Minutes )")) { FixedHeight = 30, BackgroundColor = _color, VerticalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_MIDDLE, HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER };
                                            tableHeader.AddCell(sessionHeading);

                                            _pdfDoc.Add(tableHeader);

                                            // The four equal relative widths give each column a
                                            // quarter of the page. KeepTogether is false, so a
                                            // long member list can continue on the next page.
                                            PdfPTable attendeTableHeader = new PdfPTable(4) { WidthPercentage = 100f, KeepTogether = false };
                                            int[] attendeSeaderWidths = new int[] { 30, 30, 30, 30 };
                                            attendeTableHeader.SetWidths(attendeSeaderWidths);

                                            // The four header labels are fixed English strings and
                                            // are not translated.
                                            Phrase txtName = _contentSelectorBold.Process("Name");
                                            PdfPCell cName = new PdfPCell(txtName) { VerticalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_MIDDLE, HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER, FixedHeight = 30 };
                                            attendeTableHeader.AddCell(cName);

                                            txtName = _contentSelectorBold.Process("Role/Position");
                                            cName = new PdfPCell(txtName) { VerticalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_MIDDLE, HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER, FixedHeight = 30 };
                                            attendeTableHeader.AddCell(cName);

                                            txtName = _contentSelectorBold.Process("Company");
                                            cName = new PdfPCell(txtName) { VerticalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_MIDDLE, HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER, FixedHeight = 30 };
                                            attendeTableHeader.AddCell(cName);

                                            txtName = _contentSelectorBold.Process("Attendance");
                                            cName = new PdfPCell(txtName) { VerticalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_MIDDLE, HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER, FixedHeight = 30 };
                                            attendeTableHeader.AddCell(cName);

                                            // Each team member adds exactly four cells, one for
                                            // each column, so every member fills one table row.
                                            foreach (TeamMember teamMember in GlobalClasses.CurrentStudy.StudyTeam.TeamMembers)
                                            {
                                                txtName = _contentSelectorNormal.Process(teamMember.Name);
                                                cName = new PdfPCell(txtName) { VerticalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_MIDDLE, HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER, FixedHeight = 30 };
                                                attendeTableHeader.AddCell(cName);

                                                txtName = _contentSelectorNormal.Process(teamMember.Role);
                                                cName = new PdfPCell(txtName) { VerticalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_MIDDLE, HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER, FixedHeight = 30 };
                                                attendeTableHeader.AddCell(cName);

                                                txtName = _contentSelectorNormal.Process(teamMember.Company);
                                                cName = new PdfPCell(txtName) { VerticalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_MIDDLE, HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER, FixedHeight = 30 };
                                                attendeTableHeader.AddCell(cName);

                                                // Attendance is matched by member name and node
                                                // name. When several records match, the first one is
                                                // used, and a member with no record gets a blank
                                                // cell.
                                                SessionAttendance attendeeAttendence = session.Attendees.Where(attendee => attendee.Member.Name.Equals(teamMember.Name) && attendee.Node.Name.Equals(nd.Name)).FirstOrDefault();
                                                if (attendeeAttendence != null)
                                                {
                                                    // The recorded attendance value is shown as it is,
                                                    // and an "X" value highlights the attendance cell.
                                                    txtName = _contentSelectorNormal.Process(attendeeAttendence.Attendance);
                                                }
                                                else
                                                {
                                                    txtName = _contentSelectorNormal.Process(" ");
                                                }
                                                cName = new PdfPCell(txtName) { VerticalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_MIDDLE, HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER, FixedHeight = 30 };
                                                // The highlight test ignores case, so "x" is
                                                // highlighted as well as "X".
                                                if (attendeeAttendence != null && attendeeAttendence.Attendance.Equals("X", StringComparison.OrdinalIgnoreCase))
                                                {
                                                    cName.BackgroundColor = _color;
                                                }
                                                attendeTableHeader.AddCell(cName);
                                            }

                                            _pdfDoc.Add(attendeTableHeader);
                                        }
                                    }

                                    // The worksheet pages switch to the configured paper size.
                                    // This is set before NewPage for the same reason as the
                                    // attendance page size.
                                    _pdfDoc.SetPageSize(new iTextSharp.text.Rectangle(options.Paperoptions.PaperWidth, options.Paperoptions.PaperHeight));

                                    _pdfDoc.NewPage();

                                    // The node information table is added before the worksheet
                                    // table, so it appears above it on the first worksheet page.
                                    PdfPTable topTable= AddNodeInformationTable(nd);
                                    _pdfDoc.Add(topTable);
                                    //Start the Worksheet Table Creation
                                    PdfPTable wt = new PdfPTable(visibleColumns)
                                    {
                                        HeaderRows = options.RepeatHeaders ? 2 : 1
                                    };
                                    // HeaderRows counts the first rows added to the table: the
                                    // title row, then the column name row. With RepeatHeaders,
                                    // both repeat on every page; otherwise only the title repeats.
                                    wt.SplitLate = false;
                                    wt.SplitRows = true;
                                    // On the retry after a failure, only the title row is kept as
                                    // a repeating header, whatever RepeatHeaders says.
                                    if (pageNumber == 2)
                                    {
                                        wt.HeaderRows = 1;
                                    }

                                    wt.DefaultCell.Padding = 3;
                                    wt.WidthPercentage = 100f;
                                    wt.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                                    wt.DefaultCell.BorderWidth = 1;
                                    wt.KeepTogether = false;
                                    wt.SplitRows = false;
                                    // iTextSharp throws when the array length differs from the
                                    // column count. That would land in the node catch and trigger
                                    // the retry.
                                    wt.SetWidths(widths);

                                    //Add the Worksheet title
                                    PdfPCell title = new PdfPCell()
                                    {
                                        Colspan = visibleColumns,
                                        FixedHeight = 30,
                                        Border = 0
                                    };

                                    // The left title part is the study name without its file
                                    // extension.
                                    Phrase titlePhrase = selector.Process(Path.GetFileNameWithoutExtension(GlobalClasses.CurrentStudy.StudyName));

                                    // The title bar is a nested three-column table inside one cell
                                    // that spans every column. Each third gets the ceiling of page
                                    // width / 3, so an 850 point page gives 284, 284, 284, which
                                    // SetWidths treats as equal shares.
                                    PdfPTable ph = new PdfPTable(3);
                                    PdfPCell p = new PdfPCell(new Phrase(""));
                                    p = new PdfPCell(titlePhrase)
                                    {
                                        FixedHeight = 30,
                                        Border = 0
                                    };
                                    int[] headerWidths = new int[] { (int)Math.Ceiling(_pdfDoc.PageSize.Width / 3), (int)Math.Ceiling(_pdfDoc.PageSize.Width / 3), (int)Math.Ceiling(_pdfDoc.PageSize.Width / 3) };
                                    ph.SetWidths(headerWidths);
                                    ph.WidthPercentage = 100f;
                                    ph.AddCell(p);
                                    string title2 = nd.Name;
                                    // LOPA nodes get " (LOPA)" after the node name in the centered
                                    // title.
                                    if (nd.TemplateType == Enumerations.TemplateType.LOPA)
                                    {
                                        title2 += " (LOPA)";
                                    }
                                    p = new PdfPCell(selector.Process(title2))
                                    {
                                        HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER,
                                        Border = 0
                                    };
                                    ph.AddCell(p);
                                    // The right part is a translated label followed by today's
                                    // date, written as the full month name, a two-digit day and a
                                    // four-digit year.
                                    p = new PdfPCell(selector.Process(Translation.rm.GetString("worksheetGenerated") + " " + DateTime.Now.ToString("MMMM dd, yyyy")));
                                    p.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_RIGHT;
                                    p.Border = 0;
                                    ph.AddCell(p);
                                    title.AddElement(ph);
                                    // The title cell is added first, so it is the first of the
                                    // header rows counted in HeaderRows.
                                    wt.AddCell(title);
                                    //Add the worksheet headers
                                    foreach (DataColumn column in table.Columns)
                                    {
                                        // The header filter matches the count filter, so exactly
                                        // visibleColumns header cells are added and the column
                                        // name row is complete.
                                        if (Cancel)
                                        {
                                            return null;
                                        }
                                        if (column.ColumnName.IndexOf("Width", StringComparison.OrdinalIgnoreCase) == -1
                                            && column.ColumnName.IndexOf("BG", StringComparison.OrdinalIgnoreCase) == -1
                                            && column.ColumnName.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) == -1
                                            && column.ColumnName.IndexOf("_", StringComparison.OrdinalIgnoreCase) == -1)
                                        {
                                            // A numbering column's header shows the parent name
                                            // followed by " #", so "CauseNumbering" prints as
                                            // "Cause #". Both kinds of header turn 90 degrees when
                                            // VertHeaders is set.
                                            if (column.ColumnName.IndexOf("Numbering", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                PdfPCell d2 = new PdfPCell(selector.Process(column.ColumnName.Replace("Numbering", " #")))
                                                {
                                                    HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_MIDDLE,
                                                    VerticalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_CENTER,
                                                    Rotation = options.VertHeaders ? 90 : 0

                                                };
                                                wt.AddCell(d2);
                                            }
                                            else
                                            {
                                                PdfPCell d1 = new PdfPCell(selector.Process(column.ColumnName))
                                                {
                                                    Rotation = options.VertHeaders ? 90 : 0,
                                                    HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_MIDDLE
                                                };
                                                wt.AddCell(d1);
                                            }
                                        }
                                    }
                                    //Write the table rows

                                    OverridePaperStyle(table);
                                    // count drives the second progress figure as count / rowcount.
                                    // For example, the 50th row against a rowcount of 200 shows
                                    // 25%.
                                    int count = 1;
                                    int charCount = 0;

                                    foreach (DataRow row in table.Rows) //Iterate through each row added, we don't use For i = 0 to rows.Count, because we might not be adding all rows
                                    {
                                        #region DataRow
                                        // Each table row turns into PDF cells left to right.
                                        // iTextSharp places them after any spans still open from
                                        // rows above.
                                        if (Cancel)
                                        {
                                            return null;
                                        }
                                        charCount = 0;
                                        Application.DoEvents();

                                        statusLabel.Text = string.Format("{0} {1} {2} {3} ({4} %)", originalText, System.Environment.NewLine, Translation.GetString("txtAdding"), nd.Name, (int)Math.Round((float)count / rowcount * 100, 0));
                                        statusLabel.SelectionStart = statusLabel.TextLength;
                                        statusLabel.ScrollToCaret();
                                        count++;

                                        // The columns are walked in schema order, so numbering
                                        // cells are written just before their value cells,
                                        // matching the header and width order.
                                        foreach (DataColumn cell in table.Columns)
                                        {
                                            if (Cancel)
                                            {
                                                return null;
                                            }
                                            Application.DoEvents();


                                            // Only value and Numbering columns are written. Cells
                                            // that hold the "merge" placeholder are dropped
                                            // because an earlier cell's Rowspan already covers
                                            // their space.
                                            if (cell.ColumnName.IndexOf("Width", StringComparison.OrdinalIgnoreCase) == -1
                                                && cell.ColumnName.IndexOf("_BG", StringComparison.OrdinalIgnoreCase) == -1
                                                && cell.ColumnName.IndexOf("_FG", StringComparison.OrdinalIgnoreCase) == -1
                                                && cell.ColumnName.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) == -1
                                                && cell.ColumnName.IndexOf("_HA", StringComparison.OrdinalIgnoreCase) == -1
                                                && cell.ColumnName.IndexOf("_VA", StringComparison.OrdinalIgnoreCase) == -1
                                                && cell.ColumnName.IndexOf("_FS", StringComparison.OrdinalIgnoreCase) == -1
                                                && cell.ColumnName.IndexOf("_FStyle", StringComparison.OrdinalIgnoreCase) == -1
                                                && cell.ColumnName.IndexOf("_Font", StringComparison.OrdinalIgnoreCase) == -1
                                                && cell.ColumnName.IndexOf("_", StringComparison.OrdinalIgnoreCase) == -1
                                                && row[cell.ColumnName].ToString().ToLower() != "merge")
                                            {
                                                #region If Not numbering
                                                // Value cells take their style from their own helper
                                                // columns. Numbering cells take it from the parent's
                                                // helper columns, in the else branch.
                                                if (cell.ColumnName.IndexOf("Numbering", StringComparison.OrdinalIgnoreCase) == -1)
                                                {
                                                    // Background and foreground are stored as OLE color
                                                    // integers and converted back to iTextSharp colors
                                                    // here.
                                                    iTextSharp.text.BaseColor cellColor = new iTextSharp.text.BaseColor(ColorTranslator.FromOle(Convert.ToInt32(row[cell.ColumnName + "_BG"].ToString())));
                                                    iTextSharp.text.BaseColor fgcellColor = new iTextSharp.text.BaseColor(ColorTranslator.FromOle(Convert.ToInt32(row[cell.ColumnName + "_FG"].ToString())));

                                                    // A cached selector is reused only when all five
                                                    // values match. The first matching entry is taken.
                                                    if (FontSelectors.Any(af => af.Font == row[cell.ColumnName + "_Font"].ToString() && af.FontSize == Convert.ToInt32(row[cell.ColumnName + "_FS"].ToString()) && af.FontStyle == Convert.ToInt32(row[cell.ColumnName + "_FStyle"].ToString()) && af.FG == Convert.ToInt32(row[cell.ColumnName + "_FG"].ToString()) && af.BG == Convert.ToInt32(row[cell.ColumnName + "_BG"].ToString())))
                                                    {
                                                        _contentSelectorNormal = FontSelectors.Where(af => af.Font == row[cell.ColumnName + "_Font"].ToString() && af.FontSize == Convert.ToInt32(row[cell.ColumnName + "_FS"].ToString()) && af.FontStyle == Convert.ToInt32(row[cell.ColumnName + "_FStyle"].ToString()) && af.FG == Convert.ToInt32(row[cell.ColumnName + "_FG"].ToString()) && af.BG == Convert.ToInt32(row[cell.ColumnName + "_BG"].ToString())).FirstOrDefault().Selector;
                                                    }
                                                    else
                                                    {
                                                        // When no cached selector matches, a new one is
                                                        // built with this cell's font, size, style and
                                                        // foreground color, and added to the cache under the
                                                        // same five values.
                                                        _contentSelectorNormal = new FontSelector();
                                                        iTextSharp.text.Font cfont = FontFactory.GetFont(row[cell.ColumnName + "_Font"].ToString(), Convert.ToInt32(row[cell.ColumnName + "_FS"].ToString()), Convert.ToInt32(row[cell.ColumnName + "_FStyle"].ToString()), fgcellColor);
                                                        _contentSelectorNormal.AddFont(cfont);
                                                        FontSelectors.Add(new AFont { Font = row[cell.ColumnName + "_Font"].ToString(), FontSize = Convert.ToInt32(row[cell.ColumnName + "_FS"].ToString()), FontStyle = Convert.ToInt32(row[cell.ColumnName + "_FStyle"].ToString()), FG = Convert.ToInt32(row[cell.ColumnName + "_FG"].ToString()), BG = Convert.ToInt32(row[cell.ColumnName + "_BG"].ToString()), Selector = _contentSelectorNormal });
                                                    }
                                                    // An empty cell is still added, with its span and
                                                    // background, so the row keeps its full cell count
                                                    // and any merge span stays intact.
                                                    if (row[cell.ColumnName].ToString() == "")
                                                    {
                                                        // GetValueIfNull supplies a span of 1 when RowsCount
                                                        // is DBNull, which happens for cells that the row
                                                        // copy never wrote.
                                                        PdfPCell d = new PdfPCell(_contentSelectorNormal.Process(""))
                                                        {
                                                            Rowspan = Convert.ToInt32(GetValueIfNull(row[cell.ColumnName + "RowsCount"], 1)),
                                                            HorizontalAlignment = Element.ALIGN_LEFT,
                                                            BackgroundColor = cellColor
                                                        };
                                                        wt.AddCell(d);
                                                    }
                                                    else
                                                    {
                                                        // Cells with text get their own selector built from
                                                        // their stored font values, and the text is trimmed
                                                        // before it is turned into a phrase.
                                                        _contentSelectorNormal = new FontSelector();
                                                        fgcellColor = new iTextSharp.text.BaseColor(ColorTranslator.FromOle(Convert.ToInt32(row[cell.ColumnName + "_FG"].ToString())));
                                                        iTextSharp.text.Font cfont = FontFactory.GetFont(row[cell.ColumnName + "_Font"].ToString(), Convert.ToInt32(row[cell.ColumnName + "_FS"].ToString()), Convert.ToInt32(row[cell.ColumnName + "_FStyle"].ToString()), fgcellColor);
                                                        _contentSelectorNormal.AddFont(cfont);

                                                        var ddd = _contentSelectorNormal.Process(row[cell.ColumnName].ToString().Trim());

                                                        PdfPCell d = new PdfPCell(ddd)
                                                        {
                                                            Rowspan = Convert.ToInt32(GetValueIfNull(row[cell.ColumnName + "RowsCount"], 1)),
                                                            HorizontalAlignment = Convert.ToInt32(row[cell.ColumnName + "_HA"].ToString()),
                                                            BackgroundColor = cellColor,
                                                            VerticalAlignment = Convert.ToInt32(row[cell.ColumnName + "_VA"].ToString())
                                                        };
                                                        wt.AddCell(d);
                                                    }
                                                    charCount++;
                                                }
                                                //Write the numbering columns
                                                else
                                                {
                                                    // The parent's helper column names come from
                                                    // removing "Numbering" from the name, so
                                                    // "CauseNumbering" reads "Cause_BG", "Cause_FG" and
                                                    // so on.
                                                    iTextSharp.text.BaseColor cellColor = new iTextSharp.text.BaseColor(ColorTranslator.FromOle(Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_BG"].ToString())));
                                                    iTextSharp.text.BaseColor fgcellColor;
                                                    // A stored foreground of 0 is the OLE value of
                                                    // black, so black is set directly.
                                                    if (Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_FG"].ToString()) == 0)
                                                    {
                                                        fgcellColor = new iTextSharp.text.BaseColor(System.Drawing.Color.Black);
                                                    }
                                                    else
                                                    {
                                                        fgcellColor = new iTextSharp.text.BaseColor(ColorTranslator.FromOle(Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_FG"].ToString())));
                                                    }

                                                    // The numbering cell's font lookup and cache entry
                                                    // use the same five-value key as value cells, here
                                                    // built from the parent column's helper values.
                                                    if (FontSelectors.Any(af => af.Font == row[cell.ColumnName.Replace("Numbering", "") + "_Font"].ToString() && af.FontSize == Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_FS"].ToString()) && af.FontStyle == Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_FStyle"].ToString()) && af.FG == Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_FG"].ToString()) && af.BG == Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_BG"].ToString())))
                                                    {
                                                        _contentSelectorNormal = FontSelectors.Where(af => af.Font == row[cell.ColumnName.Replace("Numbering", "") + "_Font"].ToString() && af.FontSize == Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_FS"].ToString()) && af.FontStyle == Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_FStyle"].ToString()) && af.FG == Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_FG"].ToString()) && af.BG == Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_BG"].ToString())).FirstOrDefault().Selector;
                                                    }
                                                    else
                                                    {
                                                        _contentSelectorNormal = new FontSelector();
                                                        iTextSharp.text.Font cfont = FontFactory.GetFont(row[cell.ColumnName.Replace("Numbering", "") + "_Font"].ToString(), Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_FS"].ToString()), Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_FStyle"].ToString()), fgcellColor);
                                                        _contentSelectorNormal.AddFont(cfont);
                                                        FontSelectors.Add(new AFont { Font = row[cell.ColumnName.Replace("Numbering", "") + "_Font"].ToString(), FontSize = Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_FS"].ToString()), FontStyle = Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_FStyle"].ToString()), FG = Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_FG"].ToString()), BG = Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_BG"].ToString()), Selector = _contentSelectorNormal });
                                                    }
                                                    // The numbering cell takes its span from the
                                                    // parent's RowsCount, so the number covers the same
                                                    // rows as the merged value. VerticalNumbering turns
                                                    // it 90 degrees.
                                                    PdfPCell d = new PdfPCell(_contentSelectorNormal.Process(row[cell.ColumnName].ToString().Trim()))
                                                    {
                                                        HorizontalAlignment = Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_HA"].ToString()),
                                                        VerticalAlignment = Convert.ToInt32(row[cell.ColumnName.Replace("Numbering", "") + "_VA"].ToString()),
                                                        Padding = 3,
                                                        Rotation = options.VerticalNumbering ? 90 : 0,
                                                        Rowspan = Convert.ToInt32(GetValueIfNull(row[cell.ColumnName.Replace("Numbering", "") + "RowsCount"], 0)),
                                                        BackgroundColor = cellColor
                                                    };
                                                    wt.AddCell(d);
                                                    charCount++;
                                                }

                                                #endregion

                                            }
                                        }
                                        #endregion
                                    }
                                    // The status line is set to 100% once every row has been
                                    // turned into cells, before the table is written.
                                    statusLabel.Text = originalText + " " + Environment.NewLine + " " + Translation.GetString("txtAdding") + " " + nd.Name + " (100%)";

                                    //And finally write out the completed table
                                    _pdfDoc.Add(wt);
                                    // Closing the document finishes this node's PDF. originalText
                                    // is then cleared so the next node captures the status text as
                                    // it now stands.
                                    _pdfDoc.Close();
                                    strm.Close();
                                    originalText = "";
                                }
                                catch (Exception)
                                {
                                    // The first failure on a node retries the whole node once with
                                    // only the title row repeating. A second failure ends the loop,
                                    // and that node's section is left out of the list.
                                    tempSections.Remove(reportSection);
                                    // Only the first failure reruns the node. On the second
                                    // failure the catch does nothing more, and control reaches the
                                    // break below.
                                    if (pageNumber == 1)
                                    {
                                        pageNumber = 2;
                                        continue;
                                    }
                                }
                            }
                        }
                        // Reached after a node succeeds, after a node that was not selected, and
                        // after a second failure on the same node.
                        break;
                    }
                }

                // Sections follow node order and include only PDFs that were closed without an
                // exception.
                return tempSections;
            }
            catch (Exception)
            {
                // An exception outside the per-node catch, such as a failed parse while copying
                // the sheet, discards every section built so far. PDF files already written stay
                // in the temp folder.
                return new List<ReportSection>();
            }
        }
    }
}

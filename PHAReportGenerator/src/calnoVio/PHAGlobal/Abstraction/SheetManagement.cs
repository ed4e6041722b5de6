/*
 * Static helpers around a DevExpress spreadsheet workbook that read, write, format and recalculate
 * cells, either on the active worksheet or on a sheet chosen by index or name. Row and column
 * arguments are mostly zero-based cell indexes, while Letter and the column locations of study
 * nodes are one-based and are turned into A1 range text before ranges are looked up. Recalculation
 * matches the study's nodes to worksheets by sheet name and limits each column range by the result
 * of GetLastUsedRowInSheet. The SelectSheet overloads keep a study's SelectedNodeIndex equal to
 * the active worksheet's index. Several readers resolve a merged cell by moving to the top row of
 * its first merged range.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Spreadsheet;
using Color = System.Drawing.Color;
using calnoVio.PHAGlobal.Classes;

namespace calnoVio.PHAGlobal.Abstraction
{
    internal static class SheetManagement
    {
        /// <summary>
        /// Indexes the active worksheet by zero-based row and column, so (0, 0) is A1.
        /// </summary>
        internal static Cell GetCell(IWorkbook book, int r, int c)
        {
            return book.Worksheets.ActiveWorksheet[r, c];
        }

        /// <summary>
        /// With a null node every worksheet is processed, otherwise only the sheet named after the
        /// node, and each recalculation covers one column from row 1 to row lastrow + 1.
        /// Non-numbering columns are calculated before numbering columns, each group in ascending
        /// location order, and RiskLevelOnly set to true skips the non-numbering group entirely.
        /// </summary>
        internal static void RefreshFormulae(IWorkbook book, StudyNode node, bool RiskLevelOnly = false)
        {
            if (node == null)
            {
                foreach (var ws in book.Worksheets)
                {
                    // A sheet is matched to the first study node with the same name; sheets with
                    // no matching node are skipped without error.
                    var currentNode = GlobalClasses.CurrentStudy.Nodes.Where(n => n.Name == ws.Name).FirstOrDefault();
                    if (currentNode != null)
                    {
                        // GetLastUsedRowInSheet returns -1 for a sheet with no existing cells,
                        // which skips the sheet.
                        int lastrow = GetLastUsedRowInSheet(book, book.Worksheets.IndexOf(ws));
                        if (lastrow != -1)
                        {
                            if (!RiskLevelOnly)
                            {
                                foreach (var column in currentNode.Columns.Where(c => c.IsNumberingColumn == false).OrderBy(nc => nc.location).ToList())
                                {

                                    string letter = Letter(column.location);
                                    // column.location is 1-based, matching Letter, and lastrow is a
                                    // zero-based row index; a location of 3 on a sheet with 12 used
                                    // rows gives "C1:C12".
                                    letter = $"{letter}1:{letter}{lastrow + 1}";
                                    var cellrng = ws.Range[letter];
                                    book.Calculate(cellrng);
                                }
                            }

                            // Numbering columns are recalculated whether or not RiskLevelOnly is
                            // set, and always after the other columns.
                            foreach (var column in currentNode.Columns.Where(c => c.IsNumberingColumn == true).OrderBy(nc => nc.location).ToList())
                            {
                                string letter = Letter(column.location);
                                letter = $"{letter}1:{letter}{lastrow + 1}";
                                var cellrng = ws.Range[letter];
                                book.Calculate(cellrng);
                            }




                        }
                    }
                }
            }

            else
            {
                // The node's sheet is looked up by Name, so the node name must match a worksheet
                // name.
                var ws = book.Worksheets[node.Name];
                // As in the all-sheets branch, -1 means the sheet has no existing cells, so there
                // is nothing to recalculate.
                int lastrow  = GetLastUsedRowInSheet(book, book.Worksheets.IndexOf(ws));
                if (lastrow == -1) return;
                if (!RiskLevelOnly)
                {
                    foreach (var column in node.Columns.Where(c => c.IsNumberingColumn == false).OrderBy(nc => nc.location).ToList())
                    {

                        string letter = Letter(column.location);
                        letter = $"{letter}1:{letter}{lastrow + 1}";
                        var cellrng = ws.Range[letter];
                        book.Calculate(cellrng);
                    }
                }

                foreach (var column in node.Columns.Where(c => c.IsNumberingColumn == true).OrderBy(nc => nc.location).ToList())
                {
                    string letter = Letter(column.location);
                    letter = $"{letter}1:{letter}{lastrow + 1}";
                    var cellrng = ws.Range[letter];
                    book.Calculate(cellrng);
                }
            }
           
        }
        /// <summary>
        /// Converts the zero-based indexes to a single-cell A1 range on the active sheet and
        /// recalculates only that range; columnIndex 2 and rowIndex 4 give "C5:C5".
        /// </summary>
        internal static void RefreshFormulaForCell(IWorkbook document, int columnIndex, int rowIndex)
        {
            string letter = Letter(columnIndex + 1);
            letter = $"{letter}{rowIndex + 1}:{letter}{rowIndex + 1}";
            var cellrng = document.Worksheets.ActiveWorksheet.Range[letter];
            document.Calculate(cellrng);
        }

        /// <summary>
        /// Same as RefreshFormulaForCell, but on the worksheet at the given index instead of the
        /// active one.
        /// </summary>
        internal static void RefreshformulaForCell(IWorkbook document, int sheet, int columnIndex, int rowIndex)
        {
            string letter = Letter(columnIndex + 1);
            letter = $"{letter}{rowIndex + 1}:{letter}{rowIndex + 1}";
            var cellrng = document.Worksheets[sheet].Range[letter];
            document.Calculate(cellrng);
        }

        /// <summary>
        /// Activates the named sheet and stores its position in the global study's
        /// SelectedNodeIndex; any exception is swallowed, and if the lookup throws, neither the
        /// active sheet nor SelectedNodeIndex changes.
        /// </summary>
        internal static void SelectSheet(IWorkbook document, string sheetName)
        {
            try
            {
                document.Worksheets.ActiveWorksheet = document.Worksheets[sheetName];
                GlobalClasses.CurrentStudy.SelectedNodeIndex = document.Worksheets.IndexOf(document.Worksheets.ActiveWorksheet);
            }
            catch (Exception)
            {


            }


        }
        /// <summary>
        /// Colours a whole column, with col zero-based so col 2 covers "C:C", from the
        /// MatrixRiskLevel table of the study's risk matrix. A blank-cell rule fills white first,
        /// then each table row adds an EqualTo rule against its Letter with that row's fill,
        /// followed by another blank-cell white rule. Every rule has StopIfTrue set, and the column
        /// finally gets thin light-gray borders on all sides.
        /// </summary>
        internal static void AddConditionalFormatting(IWorkbook book, int col, Worksheet ws)
        {
            int ix = book.Worksheets.IndexOf(ws);
            Color white;
            white = Color.White;
            var formattings = ws.ConditionalFormattings;
            int lastrow = GetLastUsedRowInSheet(book, ix);
          
            string letter = Letter(col + 1) + ":" + Letter(col + 1);
            var defaultformat = formattings.AddSpecialConditionalFormatting(ws.Range[letter], ConditionalFormattingSpecialCondition.ContainBlanks);
            defaultformat.StopIfTrue = true;
            defaultformat.Formatting.Fill.BackgroundColor = white;



            foreach (DataRow row in GlobalClasses.CurrentStudy.RiskMatrixData.Tables["MatrixRiskLevel"].Rows)
            {
                string letter1 = row["Letter"].ToString();
                int result;
                // Rows whose Color is not an integer add no rule at all; a parsed integer is read
                // by Color.FromArgb as a packed 32-bit value with alpha in the top byte.
                if (int.TryParse(row["Color"].ToString(), out result))
                {
                    Color fill = Color.FromArgb(result);


                    var newformat = formattings.AddExpressionConditionalFormatting(ws.Range[letter], ConditionalFormattingExpressionCondition.EqualTo, letter1);
                    newformat.StopIfTrue = true;
                    newformat.Formatting.Fill.BackgroundColor = fill;

                    var tmp = formattings.AddSpecialConditionalFormatting(ws.Range[letter], ConditionalFormattingSpecialCondition.ContainBlanks);
                    tmp.StopIfTrue = true;
                    tmp.Formatting.Fill.BackgroundColor = Color.White;
                }
            }

            // Borders go on the same whole-column range as the rules, not only on the used rows.
            var loc = ws.Range[letter];

            loc.Borders.SetAllBorders(Color.LightGray,
           BorderLineStyle.Thin);
        }


        /// <summary>
        /// Same as the name-based overload but takes the sheet object directly; exceptions are
        /// swallowed here too.
        /// </summary>
        internal static void SelectSheet(IWorkbook document, Worksheet ws)
        {
            try
            {
                document.Worksheets.ActiveWorksheet = ws;
                GlobalClasses.CurrentStudy.SelectedNodeIndex = document.Worksheets.IndexOf(ws);
            }
            catch (Exception)
            {


            }


        }
        /// <summary>
        /// Writes the formula in invariant syntax into the active sheet, passing the same
        /// zero-based col that addresses the cell; col 5 gives "=RiskLevel(ROW(),5)" in column F.
        /// </summary>
        internal static void SetFormulaInvariantForRisk(IWorkbook book, int row, int col)
        {
            book.Worksheets.ActiveWorksheet[row, col].FormulaInvariant = string.Format("=RiskLevel(ROW(),{0})", col);
        }

        /// <summary>
        /// Turns a one-based column number into up to three letters by splitting it, after
        /// subtracting one, into a base-676 part, a base-26 part and a remainder; leading parts
        /// that come out as 64 become spaces that Trim removes. For 28, the value 27 gives first 64
        /// (space), second 27/26+64 = 'A' and third 27%26+65 = 'B', so "AB"; 1 gives "A" and 27
        /// gives "AA". The number must be 1 or more.
        /// </summary>
        public static string Letter(int intCol)
        {
            intCol -= 1;
            int intFirstLetter = ((intCol) / 676) + 64;
            int intSecondLetter = ((intCol % 676) / 26) + 64;
            int intThirdLetter = (intCol % 26) + 65;

            char FirstLetter = (intFirstLetter > 64)
                ? (char)intFirstLetter : ' ';
            char SecondLetter = (intSecondLetter > 64)
                ? (char)intSecondLetter : ' ';
            char ThirdLetter = (char)intThirdLetter;

            return string.Concat(FirstLetter, SecondLetter,
                ThirdLetter).Trim();
        }

        /// <summary>
        /// Here col is one more than the target cell's zero-based column: col 4 writes into column
        /// D (index 3) a formula whose arguments after ROW() are 4 and 3. parentColumnReference is
        /// inserted verbatim as the last argument, so it must already be valid formula text.
        /// </summary>
        internal static void SetFormulaInvariantForNumbering(IWorkbook book, int sheet,  int row, int col, string parentColumnReference)
        {
            book.Worksheets[sheet][row,col-1].FormulaInvariant = string.Format("=NUMBER(ROW(),{0},{1}, {2})", col, col-1, parentColumnReference);
           
        }

        /// <summary>
        /// Starts a fresh document and then only adds sheets, so a target below the new document's
        /// sheet count leaves that count as it is instead of removing sheets. Because
        /// CreateNewDocument swallows failures, sheets are added to the existing content if the
        /// reset throws.
        /// </summary>
        public static void SetNumOfSheets(IWorkbook book, int numOfSheets)
        {
            CreateNewDocument(book);

            while (book.Worksheets.Count < numOfSheets)
            {
                book.Worksheets.Add();
            }

        }


        /// <summary>
        /// Replaces the workbook's content with a new empty document and turns undo history on; any
        /// exception is caught and ignored, so callers get no sign of failure.
        /// </summary>
        public static void CreateNewDocument(IWorkbook book)
        {
            try
            {
                book.CreateNewDocument();
                book.History.IsEnabled = true;
            }
            catch (Exception)
            { }
        }

        public static int GetNumOfSheets(IWorkbook book)
        {
            return book.Worksheets.Count;
        }

        /// <summary>
        /// Adds numOfSheetsToAdd sheets; zero or a negative count adds none.
        /// </summary>
        internal static void AddSheet(IWorkbook book, int numOfSheetsToAdd)
        {
            for (var i = 1; i <= numOfSheetsToAdd; i++)
            {
                book.Worksheets.Add();
            }
        }

        internal static void SelectLastSheet(IWorkbook document)
        {
            var last = document.Worksheets[document.Worksheets.Count - 1];

        }

        /// <summary>
        /// A merged cell is read from the top row of its first merged range in the same column and
        /// returns the raw Value as text. An unmerged cell returns DisplayText, the text as the
        /// cell shows it.
        /// </summary>
        internal static string GetCellTextFromSheet(IWorkbook document, int sheet, int row,
            int col)
        {
            if (IsMerged(document, sheet, row, col))
            {
                var rowtostart = document.Worksheets[sheet][row, col].GetMergedRanges()[0].TopRowIndex;
                return document.Worksheets[sheet][rowtostart, col].Value.ToString();
            }

            return document.Worksheets[sheet][row, col].DisplayText;
        }

        /// <summary>
        /// Returns the cell that holds a merged block's content by the same top-row rule as
        /// GetCellTextFromSheet, or the requested cell when it is not merged.
        /// </summary>
        internal static Cell GetCellFromSheet(IWorkbook document, int sheet, int row,
            int col)
        {
            if (IsMerged(document, sheet, row, col))
            {
                var rowtostart = document.Worksheets[sheet][row, col].GetMergedRanges()[0].TopRowIndex;
                return document.Worksheets[sheet][rowtostart, col];
            }

            return document.Worksheets[sheet][row, col];
        }

        internal static void SetCellTextInSheet(IWorkbook document, int sheet, int row, int col, string text)
        {
            document.Worksheets[sheet][row, col].Value = text;
        }

        internal static void SetSheetName(Worksheet worksheet, string title)
        {
            worksheet.Name = title;
        }

        internal static string GetSheetName(Worksheet worksheet)
        {
            return worksheet.Name;
        }

        internal static void SetColumnHeader(IWorkbook document, int column, string text)
        {
        }

        /// <summary>
        /// The leading apostrophe makes the input be stored as a string, so text such as "12" or
        /// "=A1" is not parsed as a number or formula. A null value throws at value.ToString().
        /// </summary>
        internal static void SetCellText(IWorkbook document, int row, int col, string value, bool setWrapText)
        {

            var type = document.Worksheets.ActiveWorksheet[row, col].Value.Type;
            document.Worksheets.ActiveWorksheet[row, col].SetValueFromText("'" + value.ToString(), true);


            if (setWrapText)
            {
                SetWordWrap(document, row, col);
            }
        }

        internal static void SetCellFormula(IWorkbook document, int row, int col, string value, bool setWrapText)
        {
            document.Worksheets.ActiveWorksheet[row, col].Formula = value;
            if (setWrapText)
            {
                SetWordWrap(document, row, col);
            }
        }

        /// <summary>
        /// The number becomes text in the current culture's format and is then parsed back through
        /// SetValueFromText.
        /// </summary>
        internal static void SetCellNumeric(IWorkbook document, int row, int col, double value, bool setWrapText)
        {
            document.Worksheets.ActiveWorksheet[row, col].SetValueFromText(value.ToString(), true);
            if (setWrapText)
            {
                SetWordWrap(document, row, col);
            }
        }

        internal static void SetBackgroundColor(IWorkbook document, int row, int col, Color color)
        {

            document.Worksheets.ActiveWorksheet.Cells[row, col].FillColor = color;
        }

        internal static Color GetBackgroundColor(IWorkbook document, int row, int col)
        {
            return document.Worksheets.ActiveWorksheet.Cells[row, col].FillColor;
        }

        internal static void ResetCellFormat(IWorkbook document, int row, int col)
        {
            document.Worksheets.ActiveWorksheet.Cells[row, col].Style = document.Styles.DefaultStyle;
        }

        /// <summary>
        /// Unlike GetCellTextFromSheet, an unmerged cell returns its raw Value text rather than
        /// DisplayText. Merged cells resolve to the top row of the first merged range in the same
        /// column.
        /// </summary>
        internal static string GetCellText(IWorkbook document, int row, int col)
        {

            if (IsMerged(document, row, col))
            {
                var rowtostart = document.Worksheets.ActiveWorksheet[row, col].GetMergedRanges()[0].TopRowIndex;
                return document.Worksheets.ActiveWorksheet[rowtostart, col].Value.ToString();
            }

            return document.Worksheets.ActiveWorksheet[row, col].Value.ToString();
        }

        /// <summary>
        /// Changes made to the Formatting object between BeginUpdateFormatting and
        /// EndUpdateFormatting are committed to the cell by EndUpdateFormatting.
        /// </summary>
        internal static void SetWordWrap(IWorkbook document, int row, int col)
        {
            var cell = document.Worksheets.ActiveWorksheet.Cells[row, col];

            Formatting range = cell.BeginUpdateFormatting();
            range.Alignment.WrapText = true;

            cell.EndUpdateFormatting(range);
        }

        /// <summary>
        /// Plain pair of column and row indexes with no behaviour of its own.
        /// </summary>
        public class CellObj
        {
            public int ColIndex { get; set; }
            public int RowIndex { get; set; }
        }

        /// <summary>
        /// The cell is always selected; the view scrolls to it only when ScrollToCell is true.
        /// </summary>
        internal static void SetActiveCell(IWorkbook document, int row, int col, bool ScrollToCell = false)
        {
           
            document.Worksheets.ActiveWorksheet.SelectedCell =
                document.Worksheets.ActiveWorksheet[row, col];

            if (ScrollToCell)
            {
                document.Worksheets.ActiveWorksheet.ScrollTo(row, col);
            }
        }

        internal static double GetColumnWidth(IWorkbook document, int col)
        {
            return document.Worksheets.ActiveWorksheet.Columns[col].Width;
        }

        /// <summary>
        /// Derives a display width from a node column: a width of 0 falls back to 4500, numbering
        /// columns always get 300, and other widths are divided by 7 with integer division, so 0
        /// becomes 642 and 700 becomes 100. A null column ends in the catch block, which returns
        /// 4500 without the division.
        /// </summary>
        internal static short GetColumnWidth(IWorkbook document, NodeColumn nc)
        {
            try
            {
                var width = nc.Width == 0 ?  (short)4500:nc.Width;

                if (nc.IsNumberingColumn)
                {
                    width = 300;
                }
                else
                {
                    width /= 7;
                }

                return width;
            }

            catch (Exception)
            {

                return 4500;

            }




        }

        /// <summary>
        /// Returns the one-based number of the last row on the active sheet that holds a non-empty
        /// value or a formula, or -1 when the sheet has no existing cells. If every existing cell
        /// is empty the result is 1; when the last filled cell is at row index 11 the result is 12.
        /// </summary>
        internal static int GetLastUsedRow(IWorkbook document)
        {
            var ws = document.Worksheets.ActiveWorksheet;
            if (ws.GetExistingCells().Count() > 0)
            {
                var cellRange = ws.GetUsedRange();
                int lastRow;

                List<Cell> cells = cellRange.ExistingCells
    .Where(c => (!string.IsNullOrEmpty(c.Value.ToString())
    || !string.IsNullOrEmpty(c.Formula))).ToList();

                if (cells != null)
                {
                    if (cells.Count == 0)

                        lastRow = 0;
                    else
                    {
                        // Sorting by BottomRowIndex descending puts the lowest filled row first;
                        // ThenBy only orders ties and does not change which row is taken.
                        cells = cells.OrderByDescending(c => c.BottomRowIndex).ThenBy(c => c.RightColumnIndex).ToList();

                        lastRow = cells[0].BottomRowIndex;
                    }

                }
                else
                {
                    lastRow = cellRange.BottomRowIndex;
                }

                return lastRow + 1;
            }


            return -1;
        }




        /// <summary>
        /// Here column is one-based and rowIndex zero-based; a merged cell yields the top row of
        /// its first merged range, and an unmerged cell returns rowIndex unchanged.
        /// </summary>
        internal static int GetCellStartRow(IWorkbook document, int column, int rowIndex)
        {
            int ret = rowIndex;
            var range = document.Worksheets.ActiveWorksheet[rowIndex, column - 1].GetMergedRanges();
            if (range != null && range.Count > 0)
            {
                ret = range[0].TopRowIndex;
            }

            return ret;
                    
        }

        /// <summary>
        /// Same as GetCellStartRow, but on the worksheet at the given index.
        /// </summary>
        internal static int GetCellStartRowInSheet(IWorkbook document, int sheet, int column, int rowIndex)
        {
            int ret = rowIndex;
            var range = document.Worksheets[sheet][rowIndex, column - 1].GetMergedRanges();
            if (range != null && range.Count > 0)
            {
                ret = range[0].TopRowIndex;
            }

            return ret;

        }



        /// <summary>
        /// Returns the bottom row of the first merged range containing the cell, and 0 rather than
        /// rowIndex when the cell is not merged.
        /// </summary>
        internal static int GetCellEndRow(IWorkbook document, int column, int rowIndex)
        {
            int ret = 0;
            var range = document.Worksheets.ActiveWorksheet[rowIndex, column - 1].GetMergedRanges();
            if (range != null && range.Count > 0)
            {
                ret = range[0].BottomRowIndex;
            }

            return ret;

        }

        /// <summary>
        /// ColumnCount is the width of the used range, which equals the last used column number
        /// only when the used range begins at column A.
        /// </summary>
        internal static int GetLastUsedColumn(IWorkbook document)
        {
            return document.Worksheets.ActiveWorksheet.GetUsedRange().ColumnCount;
        }



        internal static bool IsMerged(IWorkbook book, int r, int c)
        {
            return book.Worksheets.ActiveWorksheet[r, c].IsMerged;
        }

        internal static bool IsMerged(IWorkbook book, int sheet, int r, int c)
        {
            return book.Worksheets[sheet][r, c].IsMerged;
        }

        /// <summary>
        /// string.Equals compares ordinally, so the match is case-sensitive; the result is the
        /// worksheet's Index, or -1 when no sheet has that name.
        /// </summary>
        internal static int GetSheetNumberFromName(IWorkbook document, string sheetName)
        {
            foreach (Worksheet ws in document.Worksheets)
            {
                if (ws.Name.Equals(sheetName))
                {
                    return ws.Index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Applies the rule of GetLastUsedRow to the sheet at the given index: -1 for no existing
        /// cells, 1 when every existing cell is empty, otherwise the one-based number of the last
        /// row with a value or formula. RefreshFormulae relies on the -1 result to skip empty
        /// sheets.
        /// </summary>
        public static int GetLastUsedRowInSheet(IWorkbook book, int sheet)
        {
            var ws = book.Worksheets[sheet];

            if (ws.GetExistingCells().Count() > 0)
            {
                var cellRange = ws.GetUsedRange();
                int lastRow;
                List<Cell> cells = cellRange.ExistingCells
                    .Where(c => (!string.IsNullOrEmpty(c.Value.ToString())
                                 || !string.IsNullOrEmpty(c.Formula))).ToList();
                if (cells != null)
                {
                    if (cells.Count == 0)
                        lastRow = 0;
                    else
                    {
                        cells = cells.OrderByDescending(c => c.BottomRowIndex).ThenBy(c => c.RightColumnIndex)
                            .ToList();
                        lastRow = cells[0].BottomRowIndex;
                    }
                }
                else
                {
                    lastRow = cellRange.BottomRowIndex;
                }

                return lastRow + 1;
            }


            return -1;
        }

        /// <summary>
        /// Selects the sheet as the global-study overloads do, but records the index in the given
        /// study instead of GlobalClasses.CurrentStudy.
        /// </summary>
        internal static void SelectSheet(Study s,IWorkbook document, string sheetName)
        {
            try
            {
                document.Worksheets.ActiveWorksheet = document.Worksheets[sheetName];
                s.SelectedNodeIndex = document.Worksheets.IndexOf(document.Worksheets.ActiveWorksheet);
            }
            catch (Exception)
            {


            }


        }
        /// <summary>
        /// Worksheet-object form of the study-specific overload; exceptions are swallowed as well.
        /// </summary>
        internal static void SelectSheet(Study s, IWorkbook document, Worksheet ws)
        {
            try
            {
                document.Worksheets.ActiveWorksheet = ws;
                s.SelectedNodeIndex = document.Worksheets.IndexOf(ws);
            }
            catch (Exception)
            {


            }


        }



    }
}

/*
 * Builds hierarchical dotted numbers such as "2.3" for the current study's spreadsheet. A
 * numbering column takes its prefix from its parent column's number and its last part from the
 * nearest earlier sibling row. A parent is found by matching NodeColumn.ParentColumn against
 * column IDs, and two rows are siblings when the parent column's merged cell spans both. Most
 * methods read GlobalClasses.CurrentStudy and its CurrentNode, so a study and node must be loaded
 * before any call.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Spreadsheet;
using calnoVio.PHAGlobal.Classes;

namespace calnoVio.PHAGlobal.Abstraction
{
    internal static class NumberingManagement
    {
        public static bool _editing;
        public static bool _loading;
        public static bool removing;
        public static bool _converting;

        /// <summary>
        /// Matches a column by its 1-based location. Returns null when no column matches, and also
        /// when the lookup throws, for example when no current study or node is set.
        /// </summary>
        public static NodeColumn GetColumn(int curCol)
        {
            try
            {
                return GlobalClasses.CurrentStudy.CurrentNode.Columns.Where(c => c.location == curCol).FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void SetCellNumber(DevExpress.Spreadsheet.IWorkbook book, int curRow, int curCol, bool forceNumberingforBlanks = false)
        {
        }

        private static void SetCellNumberForSiblings(IWorkbook book, int curRow, NodeColumn nodeColumn)
        {
        }

        private static void SetOneCellNumber(IWorkbook book, int r, int location)
        {
        }



        /// <summary>
        /// columnIndex is the 0-based sheet column, so it is matched against location columnIndex +
        /// 1. Only columns flagged Numbering get a formula, and every exception is swallowed.
        /// </summary>
        internal static void ComputeFormulaforNumberingColumns(int rowIndex, int columnIndex)
        {

            try
            {
                NodeColumn nc =
                GlobalClasses.CurrentStudy.CurrentNode.Columns.Where(cl => cl.location == columnIndex + 1)
                    .FirstOrDefault();
                if (nc != null && nc.Numbering)
                {


                    NodeColumn nodeColumn = GlobalClasses.CurrentStudy.CurrentNode.Columns.Where(c => c.ID == nc.ParentColumn).FirstOrDefault();
                    // This default reference is kept when the parent column is not found.
                    string formula = "A1";
                    if (nodeColumn != null)
                    {
                        // A parent numbering column is referenced at its own location; any other
                        // parent is referenced at location - 1. For rowIndex 4 the row part of the
                        // reference is "5", because rowIndex is 0-based.
                        if (nodeColumn.IsNumberingColumn)
                        {
                            formula = SheetManagement.Letter(nodeColumn.location) + (rowIndex + 1).ToString();
                        }
                        else
                        {
                            formula = SheetManagement.Letter(nodeColumn.location - 1) + (rowIndex + 1).ToString();
                        }
                    }
                    SheetManagement.SetFormulaInvariantForNumbering(GlobalClasses.CurrentStudy.book, GlobalClasses.CurrentStudy.book.Worksheets.ActiveWorksheet.Index, rowIndex,
                        columnIndex, formula);

                    // Formulas are refreshed after the new one is written, so dependent numbers
                    // update at once.
                    SheetManagement.RefreshFormulae(GlobalClasses.CurrentStudy.book, GlobalClasses.CurrentStudy.CurrentNode, false);

                }
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// When a cell is emptied, a numbered column has its number cell cleared, which sits one
        /// column to the left. A numbering column instead gets oldValue written back, so its number
        /// survives the edit.
        /// </summary>
        internal static void RemoveNumberingforEmptyCell(int rowIndex, int columnIndex, string oldValue)
        {
            try
            {
                NodeColumn nc =
                GlobalClasses.CurrentStudy.CurrentNode.Columns.Where(cl => cl.location == columnIndex + 1)
                    .FirstOrDefault();

                if (nc != null)
                {
                    if (nc.Numbering)
                    {
                        SheetManagement.SetCellText(GlobalClasses.CurrentStudy.book, rowIndex, columnIndex - 1, "", true);
                    }
                    else if (nc.IsNumberingColumn)
                    {
                        SheetManagement.SetCellText(GlobalClasses.CurrentStudy.book, rowIndex, columnIndex, oldValue, true);
                    }
                }
            }
            catch (Exception ex)
            {
            }

        }


        /// <summary>
        /// Returns the next last-part number for curRow. It reads the number column at curCol - 2
        /// and scans upward through rows that share curRow's parent.
        /// </summary>
        public static int getPreviousNumber(IWorkbook book, int sheet, int curRow, int curCol, NodeColumn nodeColumn)
        {
            //Start numbering from 1
            if (curRow == 0)
            {
                return 1;
            }


            int numberBeforePoint = 0;
            int j = curRow - 1;
            string prevNumber = "";
            try
            {
                // The scan stops at the first non-empty number, at row 0, or at the first row
                // outside the parent's merged block.
                while (string.IsNullOrEmpty(prevNumber) && j >= 0 && IsSameParent(j, sheet, curRow, nodeColumn))
                {
                    prevNumber = SheetManagement.GetCellTextFromSheet(book, sheet, j, curCol - 2);
                    if (j == 0)
                    {
                        break;
                    }

                    j--;
                }

                // With no earlier sibling, "1.0" makes the result 0 + 1 = 1.
                if (string.IsNullOrEmpty(prevNumber))
                {
                    prevNumber = "1.0";
                }

                // The part after the last '.' is incremented, so "2.3" gives 4. Text with no '.',
                // or with '.' at position 0, leaves 0. A non-numeric part throws inside the try
                // and also yields 0.
                int pointposition = prevNumber.LastIndexOf(".");
                if (pointposition > 0)
                {
                    numberBeforePoint = Convert.ToInt32(prevNumber.Substring(pointposition + 1, prevNumber.Length - pointposition - 1));
                    numberBeforePoint++;
                }
            }
            catch (Exception ex)
            {
            }

            return numberBeforePoint;

        }



        /// <summary>
        /// Uses the active worksheet. prevRow and curRRow are siblings only when the parent cell at
        /// prevRow is merged and its range covers curRRow. location - 1 turns the 1-based location
        /// into a 0-based column index.
        /// </summary>
        private static bool IsSameParent(int prevRow, int curRRow, NodeColumn nodeColumn)
        {
            //If nodeColumn.ParentColumn == 0 there is no parent to comapre, But should be a sibling if between prevRow & curRow
            if (nodeColumn.ParentColumn == 0)
            {
                return true;
            }

            try
            {
                NodeColumn parentNodeColumn =
                    GlobalClasses.CurrentStudy.CurrentNode.Columns.Where(c => c.ID == nodeColumn.ParentColumn)
                        .FirstOrDefault();
                

                var rangeMerged = ((CellRange)GlobalClasses.CurrentStudy.book.Worksheets.ActiveWorksheet[prevRow, parentNodeColumn.location - 1]).GetMergedRanges();
                if (rangeMerged[0].TopRowIndex <= curRRow &&
                    rangeMerged[0].BottomRowIndex >= curRRow &&
                    (rangeMerged[0].IsMerged))
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                // Any failure, such as a parent column that is not found, counts as "not a
                // sibling".
                return false;
            }
        }

        /// <summary>
        /// Same test as the overload above, but on the worksheet at index sheet instead of the
        /// active one.
        /// </summary>
        private static bool IsSameParent(int prevRow, int sheet, int curRRow, NodeColumn nodeColumn)
        {
            //If nodeColumn.ParentColumn == 0 there is no parent to comapre, But should be a sibling if between prevRow & curRow
            if (nodeColumn.ParentColumn == 0)
            {
                return true;
            }

            try
            {
                NodeColumn parentNodeColumn =
                    GlobalClasses.CurrentStudy.CurrentNode.Columns.Where(c => c.ID == nodeColumn.ParentColumn)
                        .FirstOrDefault();

                var rangeMerged = ((CellRange)GlobalClasses.CurrentStudy.book.Worksheets[sheet][prevRow, parentNodeColumn.location - 1]).GetMergedRanges();

                if (rangeMerged[0].TopRowIndex <= curRRow &&
                    rangeMerged[0].BottomRowIndex >= curRRow &&
                    (rangeMerged[0].IsMerged))
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// True when curRow is the top row of the parent's merged block, or when that block holds
        /// no value yet. False when there is no parent, when the block already has a value and
        /// curRow lies below its top, or when an error occurs.
        /// </summary>
        public static bool FirstEntryInParent(IWorkbook book, NodeColumn nodeColumn, int curRow)
        {
            try
            {
                //If nodeColumn.ParentColumn == 0 there is no parent to comapre, But should be a sibling if between prevRow & curRow
                if (nodeColumn.ParentColumn == 0)
                {
                    return false;
                }
                NodeColumn parentNodeColumn =
                                      GlobalClasses.CurrentStudy.CurrentNode.Columns.Where(c => c.ID == nodeColumn.ParentColumn)
                                          .FirstOrDefault();
                var rangeMerged = ((CellRange)book.Worksheets.ActiveWorksheet.Cells[curRow, parentNodeColumn.location - 1]).GetMergedRanges();

                if (rangeMerged[0].TopRowIndex == curRow)
                {
                    return true;
                }
                if (!string.IsNullOrEmpty(rangeMerged[0].Value.ToString()))
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the prefix for a number. Without a parent this is the 1-based sheet number, so
        /// sheet 2 gives "3". Otherwise it is the parent's number text, or "" when the parent
        /// column is missing or does not number.
        /// </summary>
        public static string getParentNumber(IWorkbook book, int sheet, NodeColumn nodeColumn, int row, bool forceNumberingforBlanks = false)
        {
            //If there is no parent for nodeColumn return sheet number

            if (nodeColumn.ParentColumn == 0)
            {
                if (sheet == 0)
                {
                    return "1";
                }
                return (sheet + 1).ToString();
            }

            // The parent is looked up in the node whose Name equals the sheet's name, not in
            // CurrentNode, so other sheets resolve correctly.
            NodeColumn parentNodeColumn = GlobalClasses.CurrentStudy.Nodes.Where(n => n.Name == GlobalClasses.CurrentStudy.book.Worksheets[sheet].Name).FirstOrDefault().Columns.Where(c => c.ID == nodeColumn.ParentColumn).FirstOrDefault();

            if (parentNodeColumn == null)
            {
                return "";
            }

            if (!parentNodeColumn.Numbering)
            {
                return "";
            }



            // The parent's number sits at 0-based column location - 2. A merged cell's text is
            // read from its top row, so row is moved there first.
            if (SheetManagement.IsMerged(book, sheet, row, parentNodeColumn.location - 2))
            {
                row = ((CellRange)book.Worksheets[sheet][row, parentNodeColumn.location - 2]).GetMergedRanges()[0].TopRowIndex;
            }

            string parentNumber = SheetManagement.GetCellTextFromSheet(book, sheet, row, parentNodeColumn.location - 2);

            return parentNumber;
        }

        /// <summary>
        /// Compares dotted parts from index onward, and the first differing part decides. When one
        /// array runs out with all parts equal so far, the longer one wins: [1,2] against [1,2,1]
        /// returns y. Arrays that are fully equal return x.
        /// </summary>
        private static int[] GetGreatestNumber(int[] x, int[] y, int index)
        {
            if (index == x.Length && index == y.Length)
            {
                return x;
            }
            else if (index == x.Length)
            {
                return y;
            }
            else if (index == y.Length)
            {
                return x;
            }
            else if (x[index] > y[index])
            {
                return x;
            }
            else if (x[index] < y[index])
            {
                return y;
            }
            else
            {
                return GetGreatestNumber(x, y, index + 1);
            }
        }

        /// <summary>
        /// Compares parts as numbers, not text, so "1.10" beats "1.9". Equal strings return
        /// unparsed. An empty or non-numeric part, as in "1.", makes Int32.Parse throw to the
        /// caller.
        /// </summary>
        internal static string GetGreatestNumber(string num1, string num2)
        {
            if (num1.Equals(num2))
            {
                return num1;
            }

            var lib1Vals = Array.ConvertAll(num1.Split('.'), Int32.Parse);
            var lib2Vals = Array.ConvertAll(num2.Split('.'), Int32.Parse);
            var max = GetGreatestNumber(lib1Vals, lib2Vals, 0);

            return String.Join(".", max);
        }

    }
}

/*
 * Swaps the axes of a risk matrix table, reorders a table's value columns by numeric and text
 * name, and computes relative PDF column widths from header text. TransposeGrid picks its
 * orientation from whether a "Likelyhood" or "Consequence" column is present, and in the first
 * case reorders rows through SortLikelihood with the given sort key before building a new table.
 * SortConsequence rearranges the table it receives in place and returns that same instance. Both
 * table methods turn any exception into a null result.
 */
using DevExpress.Spreadsheet;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace calnoVio.PHAGlobal
{
    public static partial class Reporter
    {
        /// <summary>
        /// Source rows become columns and source value columns become rows. For example, columns
        /// ID, Likelyhood, A, B with rows labelled 1, 2, 3 give columns ID, Consequence, 1, 2, 3
        /// and two rows, A with ID 1 and B with ID 2.
        /// </summary>
        static DataTable TransposeGrid(DataTable matrix, string sorting)
        {
            try
            {
                DataTable dt1 = new DataTable();

                if (matrix.Columns.Contains("Likelyhood"))
                {
                    matrix = SortLikelihood(matrix, sorting);
                    // The first column name is copied as is, but the second is renamed to the
                    // opposite axis label.
                    dt1.Columns.Add(matrix.Columns[0].ColumnName);
                    dt1.Columns.Add(matrix.Columns[1].ColumnName);
                    dt1.Columns[1].ColumnName = "Consequence";
                    for (int rows = 0; rows < matrix.Rows.Count; rows++)
                    {
                        // Each source row's label becomes a column name, so a repeated label makes
                        // Columns.Add throw and the method return null.
                        dt1.Columns.Add(matrix.Rows[rows]["Likelyhood"].ToString());
                    }

                    int id = 0;
                    // Value columns start at index 2, which relies on the first two source columns
                    // being the identifier and the axis label.
                    for (int columns = 2; columns < matrix.Columns.Count; columns++)
                    {
                        DataRow dr = dt1.NewRow();
                        dr[0] = id + 1;
                        dr[1] = matrix.Columns[columns].ToString();
                        for (int rows = 0; rows < matrix.Rows.Count; rows++)
                        {
                            dr[rows + 2] = matrix.Rows[rows][columns];
                        }
                        dt1.Rows.Add(dr);
                        id++;
                    }
                    dt1.AcceptChanges();
                }
                else if (matrix.Columns.Contains("Consequence"))
                {
                    // Same construction as above, but the rows are used in their existing order
                    // with no sorting step. A table with neither label column yields an empty
                    // table.
                    dt1 = new DataTable();
                    dt1.Columns.Add(matrix.Columns[0].ColumnName);
                    dt1.Columns.Add(matrix.Columns[1].ColumnName);
                    dt1.Columns[1].ColumnName = "Likelyhood";
                    for (int rows = 0; rows < matrix.Rows.Count; rows++)
                    {
                        dt1.Columns.Add(matrix.Rows[rows]["Consequence"].ToString());
                    }

                    int id = 0;
                    for (int columns = 2; columns < matrix.Columns.Count; columns++)
                    {
                        DataRow dr = dt1.NewRow();
                        dr[0] = id + 1;
                        dr[1] = matrix.Columns[columns].ToString();
                        for (int rows = 0; rows < matrix.Rows.Count; rows++)
                        {
                            dr[rows + 2] = matrix.Rows[rows][columns];
                        }
                        dt1.Rows.Add(dr);
                        id++;
                    }
                    dt1.AcceptChanges();
                }

                return dt1;
            }
            catch (Exception)
            {
                // Callers receive null on any failure and must check for it.
                return null;
            }
        }

        /// <summary>
        /// Only columns other than ID and Consequence are moved. Those two keep their relative
        /// place ahead of the moved columns.
        /// </summary>
        static DataTable SortConsequence(DataTable temp, string cSort)
        {
            try
            {
                List<string> colList = new List<string>();
                List<int> intList = new List<int>();
                List<string> strList = new List<string>();

                foreach (DataColumn col in temp.Columns)
                {
                    if (col.ColumnName != "ID" && col.ColumnName != "Consequence")
                    {
                        colList.Add(col.ColumnName);
                    }
                }
                int num;

                foreach (var item in colList)
                {
                    // Names that parse as integers are sorted as numbers, so "10" follows "9"
                    // rather than "1".
                    bool isNumeric = int.TryParse(item, out num);
                    if (isNumeric == true)
                        intList.Add(num);
                    else
                        strList.Add(item.ToString());
                }
                colList.Clear();
                // ASC puts numbers ascending and then text ascending, while DESC puts text
                // descending and then numbers descending. Any other key leaves colList empty, so
                // no columns move.
                switch (cSort)
                {
                    case "ASC":
                        intList.Sort();
                        strList.Sort();
                        colList = intList.ConvertAll(Convert.ToString);
                        colList.AddRange(strList);
                        break;
                    case "DESC":
                        intList = intList.OrderByDescending(i => i).ToList();
                        strList = strList.OrderByDescending(i => i).ToList();
                        colList = strList;
                        colList.AddRange(intList.ConvertAll(Convert.ToString));
                        break;
                }
                for (int i = 0; i < colList.Count; i++)
                    temp.Columns[colList[i]].SetOrdinal(temp.Columns.Count - 1);
                return temp;
            }
            catch (Exception)
            {
                return null;
            }
        }
        public static float[] GetHeaderWidths(iTextSharp.text.Font font, params string[] headers)
        {
            int totalWidth = 0;
            int numberOfColumns = headers.Length;
            int[] widths = new int[numberOfColumns];
            try
            {
                for (int k = 0; k < numberOfColumns; ++k)
                {
                    // Widths are the base font's glyph widths in text-space units and do not
                    // depend on the font size.
                    int width = font.GetCalculatedBaseFont(true).GetWidth(headers[k]);
                    totalWidth += width;
                    widths[k] = width;
                }
            }
            catch (Exception)
            {

            }
            float[] relativeWidths = new float[numberOfColumns];
            for (int k = 0; k < numberOfColumns; ++k)
                relativeWidths[k] = (float)widths[k] / (float)totalWidth * 100.0f;
            return relativeWidths;
        }
    }
}

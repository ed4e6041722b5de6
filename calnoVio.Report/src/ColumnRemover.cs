/*
 * Removes the given columns from a table: it narrows the spanning first header cell, deletes the
 * matching cells from the named header and body row groups, and then spreads 6.4 inches of width
 * evenly across the columns that remain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows;
using System.Linq;

namespace calnoVio.Report
{
    public static class ColumnRemover
    {
        public static TableRowGroup RemoveColumn(Table table, List<int> columnIndexes, string headerTrgName, string bodyTrgName)
        {
            // Sorts the caller's list in place; the loop below also empties it.
            columnIndexes.Sort();

            TableRowGroup headerRtg = table.RowGroups[0];
            // The first cell of the first row group spans all columns, so it loses one span per
            // removed index.
            int CompondColumnSpan = headerRtg.Rows.First().Cells.First().ColumnSpan - columnIndexes.Count;
            headerRtg.Rows.First().Cells.First().ColumnSpan = CompondColumnSpan;

            TableRowGroup trgHeader = table.FindName(headerTrgName) as TableRowGroup;
            TableRowGroup trgBody = table.FindName(bodyTrgName) as TableRowGroup;
            
            while (columnIndexes.Count > 0)
            {
                // Removing the highest index first keeps lower indexes valid: for [1, 3], removing
                // 1 first would shift the old column 3 to index 2.
                int columnToBeRemoved = columnIndexes[columnIndexes.Count - 1]; //Removes from lastcolumn
                table.Columns.RemoveAt(columnToBeRemoved);
                foreach (TableRow tr in trgHeader.Rows)
                {
                    tr.Cells.RemoveAt(columnToBeRemoved);
                }

                foreach (TableRow tr in trgBody.Rows)
                {
                    tr.Cells.RemoveAt(columnToBeRemoved);
                }
                columnIndexes.RemoveAt(columnIndexes.Count - 1); 
            }

            int colCount = table.Columns.Count;
            // Example: 4 columns left gives 1.6 inches each, converted to pixels at 96 DPI.
            double width = (6.4 / colCount) * Common.Constants.INCH_TO_96_DPI;
            foreach (TableColumn tc in table.Columns)
            {
                tc.Width = new GridLength(width, GridUnitType.Pixel);
            }

            return trgBody;
        }
    }

}

/*
 * Writes spec sheet tables, stored as XAML documents, into one Excel workbook through ClosedXML.
 * Each existing file becomes a worksheet. Every TableRow element at any depth becomes the next
 * spreadsheet row, and each TableCell fills the next column, widened by a merge when it spans
 * columns. Errors are not thrown; their message is returned in place of "done".
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ClosedXML.Excel;

namespace SpecSheetExcelGenerator
{
    /// <summary>
    /// Exports the spec sheets that SpecSheetHelper and IOGPSpecSheetHelper saved as XAML (a
    /// section of tables) to one workbook, one worksheet per sheet, one spreadsheet row per table
    /// row.
    /// </summary>
    public class SpecSheetGenerator
    {
        /// <summary>
        /// Returns "done", or the message of what went wrong.
        /// </summary>
        public string GenerateSpecSheets(ArrayList xamlFiles, string xlsxFile, BackgroundWorker bkWorker)
        {
            try
            {
                using (var workbook = new XLWorkbook())
                {
                    // The loop variable is a string, so a non-string item in the ArrayList throws
                    // an InvalidCastException, and the catch returns its message.
                    foreach (string file in xamlFiles)
                    {
                        if (!File.Exists(file))
                            continue;
                        string name = Path.GetFileNameWithoutExtension(file);
                        // Progress is always reported as 0 percent. Only the state text changes
                        // from file to file.
                        bkWorker?.ReportProgress(0, "Spec sheet " + name);
                        var sheet = workbook.Worksheets.Add(SheetName(workbook, name));
                        // row restarts at 1 for each file. Rows from all the tables in one file
                        // follow one another with no blank row between them.
                        int row = 1;
                        foreach (var tableRow in XDocument.Load(file).Descendants().Where(e => e.Name.LocalName == "TableRow"))
                        {
                            int col = 1;
                            foreach (var cell in tableRow.Elements().Where(e => e.Name.LocalName == "TableCell"))
                            {
                                var paragraphs = cell.Descendants().Where(e => e.Name.LocalName == "Paragraph");
                                // A cell's text joins its paragraphs with line breaks, and within
                                // a paragraph the runs are concatenated. Each run gives its Text
                                // attribute when present and its element content otherwise.
                                sheet.Cell(row, col).Value = string.Join("\n", paragraphs.Select(p => string.Concat(
                                    p.Descendants().Where(e => e.Name.LocalName == "Run").Select(r => (string)r.Attribute("Text") ?? r.Value))));
                                // A missing ColumnSpan attribute converts to null and falls back
                                // to 1. With spans 2 and then 1, the first cell fills A and B
                                // merged, and the next cell lands in C.
                                int span = (int?)cell.Attribute("ColumnSpan") ?? 1;
                                if (span > 1)
                                    sheet.Range(row, col, row, col + span - 1).Merge();
                                col += span;
                            }
                            row++;
                        }
                    }
                    // When every path is missing, nothing is saved and this message is returned
                    // instead.
                    if (workbook.Worksheets.Count == 0)
                        return "No spec sheet was found.";
                    workbook.SaveAs(xlsxFile);
                }
                return "done";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Worksheet names are at most 31 characters, without []:*?/\, and unique.
        /// </summary>
        static string SheetName(XLWorkbook workbook, string name)
        {
            // Each of the characters []:*?/\ becomes an underscore, so "A/B" turns into "A_B". A
            // name left empty becomes "Sheet".
            string clean = new string(name.Select(c => "[]:*?/\\".IndexOf(c) >= 0 ? '_' : c).ToArray());
            if (clean.Length == 0) clean = "Sheet";
            if (clean.Length > 31) clean = clean.Substring(0, 31);
            string result = clean;
            for (int i = 2; workbook.Worksheets.Contains(result); i++)
            {
                string suffix = " (" + i + ")";
                // The suffix counts up from 2 until a free name is found, and the base is cut so
                // that the total stays at 31 characters. A taken 31-character name becomes its
                // first 27 characters plus " (2)".
                result = (clean.Length + suffix.Length > 31 ? clean.Substring(0, 31 - suffix.Length) : clean) + suffix;
            }
            return result;
        }
    }
}

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

namespace PHAReportGenerator;

public partial class PhaReportGenerator
{
    /// <summary>
    /// Writes the PDF report of a PHAGlobal study workbook with the given options and returns the
    /// report's path (the workbook's name with .pdf, in the work folder). Must run on an STA thread.
    /// </summary>
    public string GenerateReport(string PHAGlobalStudyFullPath, PHAReportOptions options, BackgroundWorker bWorker)
    {
        _reportOptions = options;
        _frmControls = new frmControls();
        dynamic xlapp = Activator.CreateInstance(typeof(Microsoft.Office.Interop.Excel.Application));
        xlapp.Visible = false;
        xlapp.DisplayAlerts = false;
        try
        {
            _PHAWorkBook = xlapp.Workbooks.Open(PHAGlobalStudyFullPath,
              Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
              Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
              Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }
        catch
        {
            xlapp.Quit();
            throw;
        }
        try
        {
            _options = SheetOrNull("Options");
            _teamExperience = SheetOrNull("teamexperience");
            _dsNodeReports = new DataSet();
            foreach (string node in options.NodesToPrint)
                _dsNodeReports.Tables.Add(ReadNodeTable(_PHAWorkBook.Worksheets[node]));

            SetTempPdfFileName();
            GenerateActualPDFReport(bWorker);
        }
        finally
        {
            _PHAWorkBook.Close(false, Type.Missing, Type.Missing);
            xlapp.Quit();
        }

        string report = System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), System.IO.Path.ChangeExtension(_PHAWorkBook.Name, ".pdf"));
        return System.IO.File.Exists(report) ? report : null;
    }

    private Worksheet SheetOrNull(string name)
    {
        try
        {
            return _PHAWorkBook.Worksheets[name];
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// One table per node sheet: row 1 holds the column names ("#" marks the numbering column of
    /// the column to its right), the rows below it the entries. Beside each column X stand XBG
    /// (cell colour), XRowsCount (rows a merged cell spans; the rows it covers hold "merge") with
    /// its colour XRowsCountBG (the grid formats every column it sizes),
    /// and, for a named column, XWidth (pixels) and XHeaderBG (header colour).
    /// </summary>
    private DataTable ReadNodeTable(Worksheet sheet)
    {
        var table = new DataTable(sheet.Name);
        Range used = sheet.UsedRange;
        int lastColumn = used.Column + used.Columns.Count - 1, lastRow = used.Row + used.Rows.Count - 1;
        for (int c = 1; c <= lastColumn; c++)
        {
            string header = sheet.Cells[1, c].Text;
            string name = header == "#" ? sheet.Cells[1, c + 1].Text + "Numbering" : header;
            if (name == "") continue;
            table.Columns.Add(name);
            table.Columns.Add(name + "BG");
            table.Columns.Add(name + "RowsCount", typeof(int));
            table.Columns.Add(name + "RowsCountBG");
            if (header != "#")
            {
                table.Columns.Add(name + "Width");
                table.Columns.Add(name + "HeaderBG");
            }
        }

        for (int r = 2; r <= lastRow; r++)
        {
            DataRow row = table.NewRow();
            for (int c = 1; c <= lastColumn; c++)
            {
                string header = sheet.Cells[1, c].Text;
                string name = header == "#" ? sheet.Cells[1, c + 1].Text + "Numbering" : header;
                if (name == "") continue;
                Range cell = sheet.Cells[r, c];
                Range area = cell.MergeArea;
                row[name] = area.Row == r ? cell.Text : "merge";
                row[name + "RowsCount"] = area.Row == r ? area.Rows.Count : 1;
                row[name + "BG"] = row[name + "RowsCountBG"] = ColorTranslator.ToHtml(ColorTranslator.FromOle(Convert.ToInt32(cell.Interior.Color)));
                if (header != "#")
                {
                    row[name + "Width"] = sheet.Cells[1, c].ColumnWidth * 7;
                    row[name + "HeaderBG"] = ColorTranslator.ToHtml(ColorTranslator.FromOle(Convert.ToInt32(sheet.Cells[1, c].Interior.Color)));
                }
            }
            table.Rows.Add(row);
        }
        return table;
    }
}

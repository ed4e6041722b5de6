/*
 * Helpers for the report generator: they format durations, list the node sheets of a PHA workbook
 * through Excel automation, and look up study values on its "nodInfo" sheet. Others build
 * iTextSharp font selectors, open a PDF document with a shading color, and make temporary PDF
 * paths. The grid helpers color cells from paired "BG" columns and drop rows that hold nothing but
 * helper-column data. Workbook, data set, fonts and PDF paths live in fields shared with the rest
 * of the partial class.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Microsoft.Office.Interop.Excel;
using Font = iTextSharp.text.Font;
using Rectangle = iTextSharp.text.Rectangle;

namespace PHAReportGenerator
{
  public partial class PhaReportGenerator
  {
    /// <summary>
    /// Picks the largest unit in which the span is at least one, e.g. 90 seconds gives TotalMinutes
    /// 1.5, so "1.5 minutes"; 0.4 seconds falls through to "400 milliseconds".
    /// </summary>
    private static string TimeSpanToStr(TimeSpan span)
    {
      string val;
      if (span.TotalMinutes >= 1d)
        val = span.TotalMinutes.ToString("0.## minutes");
      else if (span.TotalSeconds >= 1d)
        val = span.TotalSeconds.ToString("0.## seconds");
      else
        val = span.TotalMilliseconds.ToString("0.## milliseconds");
      return val;
    }

    /// <summary>
    ///     <para>Get the names of the node sheets in the PHA workbook</para>
    /// </summary>
    /// <param name="PHAGlobalStudyFullPath"> Full path for PHA excel sheet</param>
    ///  <param name="bWorker"> background worker that reports the found sheets</param>
    public ArrayList GetNodesList(string PHAGlobalStudyFullPath, BackgroundWorker bWorker)
    {
      // The node report data set is replaced on every call, so tables built from an earlier
      // workbook are dropped.
      _dsNodeReports = new System.Data.DataSet();
      dynamic excel = null;

      try
      {
        // Create a new Excel Application
        excel = Activator.CreateInstance(typeof(Microsoft.Office.Interop.Excel.Application)); // Excel's CLSID {00024500-0000-0000-C000-000000000046}: the stand-in
        excel.Visible = false;
        excel.DisplayAlerts = false;
        dynamic xlapp = excel;
        ArrayList nodes = new ArrayList();

        // Open a workbook
        _PHAWorkBook = xlapp.Workbooks.Open(PHAGlobalStudyFullPath,
          Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
          Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
          Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        // Get the attribute sheet for check if it a node or not
        Worksheet AttributeSheet;
        // The "attNod" sheet decides which sheets count as nodes; if it is absent, the indexer
        // throws and the method returns null.
        AttributeSheet = _PHAWorkBook.Sheets["attNod"];

        // go through all sheets
        foreach (Worksheet aSheet in _PHAWorkBook.Sheets)
        {
          // add the sheet in the nodes list if it is node 
          if (isNode(AttributeSheet, aSheet.Name))
          {
            // Progress is always reported as 0 percent; the sheet name travels as the user state.
            bWorker.ReportProgress(0, aSheet.Name);
            nodes.Add(aSheet.Name);
          }
          else if (aSheet.Name.ToLower() == "teamexperience")
          {
            // The team experience sheet is reported to the worker but not returned as a node.
            bWorker.ReportProgress(0, aSheet.Name);
          }
        }

        // show the prompted windows in Excel which were hided previous
        xlapp.DisplayAlerts = true;
        // Close PHA excel file
        _PHAWorkBook.Close(false, Type.Missing, Type.Missing); // close the Workbook
        // Close Excel
        xlapp.Quit();
        xlapp = null;

        return nodes;
      }
      catch (Exception)
      {
        // Any failure, including a missing file or sheet, yields null, so callers must check for
        // it. Quitting Excel also closes the workbook, unsaved.
        if (excel != null)
          excel.Quit();
        return null;
      }
    }

    /// <summary>
    /// FontSelector uses, for each character, the first added font that has the glyph, so Calibri
    /// comes first and the Arabic and Chinese fonts only fill in missing glyphs.
    /// </summary>
    FontSelector CreateSelector(Font blackFont)
    {
      FontSelector selector = new FontSelector();
      selector.AddFont(blackFont);

      try
      {
        // The Arabic font is read from the system Fonts folder; if it cannot be loaded, the empty
        // catch leaves the selector with the other fonts.
        BaseFont baseFont = BaseFont.CreateFont(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts),
          "arabtype.TTF"), BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED);

        {
          // The fallback is always 12 point normal, whatever size and style the given font has.
          Font normalFont = new Font(baseFont, 12, Font.NORMAL);
          selector.AddFont(normalFont);
        }
      }
      catch
      {
      }

      try
      {
        // Failure to build the Chinese font is also ignored, so a selector always holds at least
        // the given font.
        selector.AddFont(CreateChineseFont());
      }
      catch
      {
      }

      return selector;
    }

    public Font CreateChineseFont()
    {
      Font ChineseFont = new Font(BaseFont.CreateFont("STSong-Light", "UniGB-UCS2-H", true));

      return ChineseFont;
    }

    /// <summary>
    /// Builds the three selectors the PDF text uses: 12 point bold titles, 10 point bold content
    /// and 10 point normal content.
    /// </summary>
    void CreateFontSelectors()
    {
      Font chunkCaptionFont;
      Font chunkContentFont;
      chunkCaptionFont = FontFactory.GetFont("Calibri", 12, Font.BOLD, iTextSharp.text.BaseColor.Black);
      _titleSelectorBold = CreateSelector(chunkCaptionFont);

      chunkContentFont = FontFactory.GetFont("Calibri", 10, Font.BOLD, iTextSharp.text.BaseColor.Black);
      _contentSelectorBold = CreateSelector(chunkContentFont);

      chunkContentFont = FontFactory.GetFont("Calibri", 10, Font.NORMAL, iTextSharp.text.BaseColor.Black);
      _contentSelectorNormal = CreateSelector(chunkContentFont);
    }
    private void grdReport_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      // Each cell's background comes from the column named after it plus "BG" in _currentDt, at
      // the same row index, so grid and table rows must stay in the same order.
      grdReport.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = ColorTranslator.FromHtml(_currentDt.Rows[e.RowIndex][grdReport.Columns[e.ColumnIndex].Name + "BG"].ToString());
    }

    void theGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      // Helper columns whose names contain "BG" or "width" are left uncolored; the others look up
      // their color in the data set table that has the grid's Name.
      if (((DataGridView)sender).Columns[e.ColumnIndex].Name.IndexOf("BG", StringComparison.OrdinalIgnoreCase) == -1 &&
          ((DataGridView)sender).Columns[e.ColumnIndex].Name.IndexOf("width", StringComparison.OrdinalIgnoreCase) == -1)
        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor =
          ColorTranslator.FromHtml(_dsNodeReports.Tables[((DataGridView)sender).Name].Rows[e.RowIndex][((DataGridView)sender).Columns[e.ColumnIndex].Name + "BG"]
            .ToString());
    }

    /// <summary>
    /// Treats both null and DBNull as missing, so database and grid values can share one default.
    /// </summary>
    public static object GetValueIfNull(object fval, object fValIfNull)
    {
      if (fval == null) return fValIfNull;
      if (fval == DBNull.Value) return fValIfNull;
      return fval;
    }
    public static void SetTempPdfFileName()
    {
      // One GUID is shared by all four paths, so the files of one run carry the same suffix and
      // don't clash with other runs.
      string m_sTemporalName = Guid.NewGuid().ToString();
      var sDestinationPath = calnoVio.Base.Path.GetFolder();
      nodesPdf = Path.Combine(sDestinationPath, "Nodes-" + m_sTemporalName + ".pdf");
      userFilesPdf = Path.Combine(sDestinationPath, "User Files-" + m_sTemporalName + ".pdf");
      tableOfContentsPdfTemp = Path.Combine(sDestinationPath, "Temp TOC-" + m_sTemporalName + ".pdf");
      tableOfContentsPdf = Path.Combine(sDestinationPath, "TOC-" + m_sTemporalName + ".pdf");
    }
    private void CreatePdfDoc(
      ref Document theDoc,
      ref PdfWriter theWriter,
      FileStream thestream,
      int width = 850,
      int height = 1100)
    {


      // Page size is in points; the default of 850 by 1100 is used unless the caller gives other
      // sizes.
      theDoc = new Document(new Rectangle(width, height));
      theWriter = PdfWriter.GetInstance(theDoc, thestream);

      _events page = new _events();
      // The page event is attached before Open, so it also receives the opening of the document
      // and its first page.
      theWriter.PageEvent = page;
      theDoc.Open();

      // The axial shading needs the writer, so it can only be built here. It runs from _startColor
      // at (0, 30) to white at (600, 0) and is wrapped into the pattern color in _color.
      _shading = PdfShading.SimpleAxial(theWriter, 0f, 30f, 600f, 0f, _startColor, iTextSharp.text.BaseColor.White);

      _pattern = new PdfShadingPattern(_shading);

      _color = new ShadingColor(_pattern);
    }

    private void RemoveBlankRows(DataGridView grd)
    {
      // Walks from the last row down, so removing a row doesn't shift the rows still to be
      // checked.
      for (int i = grd.Rows.Count - 1; i >= 0; i--)
      {
        var row = grd.Rows[i];
        bool isEmptyRow = true;
        foreach (dynamic Column in grd.Columns)
        {
          // Width, BG and RowsCount columns are ignored; a row is kept as soon as any other cell
          // has non-empty text.
          if (
              Column.Name.IndexOf("Width", StringComparison.OrdinalIgnoreCase) == -1
              && Column.Name.IndexOf("BG", StringComparison.OrdinalIgnoreCase) == -1
              && Column.Name.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) == -1
              && GetValueIfNull(row.Cells[Column.Index].Value, "").ToString() != "") {
            isEmptyRow = false;
            break;
          }
        }

        if (isEmptyRow)
        {
          grd.Rows.Remove(row);
        }
      }
    }

    public String getNodeInfo(string studyName, string dataToGet)
    {
      var val = "";
      if (NodeInfo == null)
      {
        try
        {
          NodeInfo = _PHAWorkBook.Worksheets["nodInfo"];
        }
        catch
        {
        }
      }

      if (NodeInfo != null)
      {
        try
        {
          // Reading Name checks whether the cached sheet reference still works; if it throws, the
          // sheet is fetched again.
          var nn = NodeInfo.Name;
        }
        catch
        {
          NodeInfo = _PHAWorkBook.Worksheets["nodInfo"];
        }

        // Writing a space into an empty A1 makes UsedRange start at A1, so rangeAll.Cells[1, i]
        // refers to the sheet's header row.
        if (NodeInfo.Cells[1, 1].Value2 + "" == "")
        {
          NodeInfo.Cells[1, 1].Value2 = " ";
        }
        Range rangeAll;
        rangeAll = NodeInfo.UsedRange;
        dynamic aHeaderRow = null;

        aHeaderRow = rangeAll.Find(studyName, Type.Missing,
          XlFindLookIn.xlValues, XlLookAt.xlWhole,
          XlSearchOrder.xlByRows,
          XlSearchDirection.xlNext, false, Type.Missing,
          Type.Missing);

        if (aHeaderRow != null)
        {
          // Scans the header row for the wanted caption. The value is taken relative to the cell
          // that holds the study name: Cells[1, i - 5] lies i - 6 columns to its right. With the
          // name in column 6 and the caption in column 8, it reads column 8.
          for (var i = 1; i < aHeaderRow.EntireRow.Columns.Count; i++)
          {
            if (rangeAll.Cells[1,i].Text == dataToGet)
            {
              aHeaderRow.Cells[1, i - 5].EntireColumn.AutoFit();
              val = aHeaderRow.Cells[1, i - 5].Text;
              break;
            }
          }
        }
      }
      // Returns "" when the sheet, the study name or the caption is not found.
      return val;
    }
  }
}

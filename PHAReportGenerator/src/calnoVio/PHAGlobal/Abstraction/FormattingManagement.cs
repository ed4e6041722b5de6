/*
 * Reads one worksheet cell's font, colours and alignment into a CellFormat, so the cell's look can
 * be carried elsewhere without keeping the workbook cell. GetCellFormatFromSheet fills every
 * property from the cell in a single call.
 */
using System.Drawing;
using DevExpress.Spreadsheet;

namespace calnoVio.PHAGlobal.Abstraction
{
    /// <summary>The font, colours and alignment of one sheet cell.</summary>
    public class CellFormat
    {
        public string fontName { get; set; }
        public string fontSize { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public Color Color { get; set; }
        public Color FillColor { get; set; }
        public SpreadsheetHorizontalAlignment HorizontalAlignment { get; set; }
        public SpreadsheetVerticalAlignment VerticalAlignment { get; set; }
    }

    internal static class FormattingManagement
    {
        /// <summary>The format of a cell; a cell without fill is white.</summary>
        internal static CellFormat GetCellFormatFromSheet(IWorkbook book, int sheet, int row, int col)
        {
            // The sheet is picked by position, not by name, and row and col are zero-based, so (0,
            // 0, 0) is cell A1 of the first sheet.
            Cell cell = book.Worksheets[sheet][row, col];
            Color fill = cell.FillColor;
            // The font size is cut to a whole number before it becomes text, so a size of 10.5 is
            // stored as "10".
            return new CellFormat
            {
                fontName = cell.Font.Name,
                fontSize = ((int)cell.Font.Size).ToString(),
                Bold = cell.Font.Bold,
                Italic = cell.Font.Italic,
                Color = cell.Font.Color,
                FillColor = fill.IsEmpty ? Color.White : fill,
                HorizontalAlignment = cell.Alignment.Horizontal,
                VerticalAlignment = cell.Alignment.Vertical
            };
        }
    }
}

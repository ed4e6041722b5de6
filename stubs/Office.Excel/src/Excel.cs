// Stand-in for Microsoft.Office.Interop.Excel (no interop assembly is served, and Excel is a host
// program): the application, workbooks, sheets, ranges and shapes that PHAReportGenerator calls, opening the
// real .xlsx through ClosedXML. Indexes are one-based as in Excel; Cells[r, c] of a range is
// relative to its top-left cell. The Interior interface is PHAReportGenerator's own file, compiled in here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using ClosedXML.Excel;
using ClosedXML.Excel.Drawings;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFindLookIn { xlFormulas = -4123, xlComments = -4144, xlValues = -4163 }
    public enum XlLookAt { xlWhole = 1, xlPart = 2 }
    public enum XlSearchOrder { xlByRows = 1, xlByColumns = 2 }
    public enum XlSearchDirection { xlNext = 1, xlPrevious = 2 }

    public class Application
    {
        public Application() { Workbooks = new Workbooks(); }
        /// <summary>
        /// Visible and DisplayAlerts are only stored and change nothing in this stub, unlike Excel,
        /// where they show the window and suppress prompts.
        /// </summary>
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public Workbooks Workbooks { get; }
        /// <summary>
        /// Quit does nothing in this stub, whereas Excel's Quit closes the application.
        /// </summary>
        public void Quit() { }
    }

    public class Workbooks
    {
        /// <summary>
        /// Every argument but Filename is ignored, so ReadOnly, Password and the rest have no
        /// effect here, unlike Excel's Open.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            return new Workbook(Filename);
        }
    }

    public class Workbook
    {
        internal readonly XLWorkbook Book;
        internal Workbook(string fileName)
        {
            Book = new XLWorkbook(fileName);
            Path = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(fileName));
            Name = System.IO.Path.GetFileName(fileName);
            Sheets = new Sheets(this);
        }
        public string Path { get; }
        public string Name { get; }
        public Sheets Sheets { get; }
        public Sheets Worksheets => Sheets;
        /// <summary>
        /// SaveChanges and Filename are ignored and nothing is saved, whereas Excel saves the
        /// workbook on close when SaveChanges is true.
        /// </summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null) => Book.Dispose();
    }

    public class Sheets : IEnumerable
    {
        private readonly Workbook book;
        internal Sheets(Workbook book) { this.book = book; }
        public int Count => book.Book.Worksheets.Count;
        public Worksheet this[object index] => index is string name
            ? new Worksheet(book, book.Book.Worksheet(name))
            : new Worksheet(book, book.Book.Worksheet(Convert.ToInt32(index)));
        public IEnumerator GetEnumerator() => book.Book.Worksheets.Select(ws => new Worksheet(book, ws)).ToList().GetEnumerator();
    }

    public class Worksheet
    {
        internal readonly Workbook Book;
        internal readonly IXLWorksheet Sheet;
        internal Worksheet(Workbook book, IXLWorksheet sheet) { Book = book; Sheet = sheet; }

        public string Name => Sheet.Name;
        public Range Cells => new Range(this, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber);
        public Range Columns => new Range(this, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber, RangeKind.Columns);
        public Range Rows => new Range(this, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber, RangeKind.Rows);
        /// <summary>Range["A1:B2"] or Range["DefinedName"].</summary>
        public Range Range => Cells;
        public Shapes Shapes => new Shapes(Sheet);

        public Range UsedRange
        {
            get
            {
                var used = Sheet.RangeUsed();
                if (used == null) return new Range(this, 1, 1, 1, 1);
                var a = used.RangeAddress;
                return new Range(this, a.FirstAddress.RowNumber, a.FirstAddress.ColumnNumber, a.LastAddress.RowNumber, a.LastAddress.ColumnNumber);
            }
        }
    }

    public enum RangeKind { Cells, Rows, Columns }

    public class Range
    {
        private readonly Worksheet ws;
        private readonly RangeKind kind;
        public Range(Worksheet ws, int top, int left, int bottom, int right, RangeKind kind = RangeKind.Cells)
        {
            this.ws = ws; this.kind = kind; Row = top; Column = left; LastRow = bottom; LastColumn = right;
        }

        public int Row { get; }
        public int Column { get; }
        private int LastRow { get; }
        private int LastColumn { get; }
        private IXLCell Cell => ws.Sheet.Cell(Row, Column);

        public Range Cells => new Range(ws, Row, Column, LastRow, LastColumn);
        public Range Rows => new Range(ws, Row, Column, LastRow, LastColumn, RangeKind.Rows);
        public Range Columns => new Range(ws, Row, Column, LastRow, LastColumn, RangeKind.Columns);
        public Range EntireRow => new Range(ws, Row, 1, LastRow, XLHelper.MaxColumnNumber, RangeKind.Rows);
        public Range EntireColumn => new Range(ws, 1, Column, XLHelper.MaxRowNumber, LastColumn, RangeKind.Columns);

        public int Count =>
            kind == RangeKind.Rows ? LastRow - Row + 1
            : kind == RangeKind.Columns ? LastColumn - Column + 1
            : (LastRow - Row + 1) * (LastColumn - Column + 1);

        /// <summary>The i-th row or column of a Rows/Columns range, or the i-th cell row by row.</summary>
        public Range this[int index] => this[index, Missing.Value];

        public Range this[object rowIndex, object columnIndex]
        {
            get
            {
                int i = Convert.ToInt32(rowIndex);
                if (columnIndex == null || columnIndex == Missing.Value)
                {
                    if (kind == RangeKind.Rows) return new Range(ws, Row + i - 1, Column, Row + i - 1, LastColumn, RangeKind.Rows);
                    if (kind == RangeKind.Columns) return new Range(ws, Row, Column + i - 1, LastRow, Column + i - 1, RangeKind.Columns);
                    int width = LastColumn - Column + 1;
                    int r = Row + (i - 1) / width, c = Column + (i - 1) % width;
                    return new Range(ws, r, c, r, c);
                }
                int row = Row + i - 1, col = Column + Convert.ToInt32(columnIndex) - 1;
                return new Range(ws, row, col, row, col);
            }
        }

        /// <summary>A defined name of the workbook or sheet, or an A1 reference on this sheet.</summary>
        public Range this[string name]
        {
            get
            {
                IXLRange r;
                if (ws.Sheet.NamedRanges.TryGetValue(name, out var local)) r = local.Ranges.First();
                else if (ws.Book.Book.NamedRanges.TryGetValue(name, out var global)) r = global.Ranges.First();
                else r = ws.Sheet.Range(name);
                var a = r.RangeAddress;
                var sheet = r.Worksheet.Name == ws.Name ? ws : new Worksheet(ws.Book, r.Worksheet);
                return new Range(sheet, a.FirstAddress.RowNumber, a.FirstAddress.ColumnNumber, a.LastAddress.RowNumber, a.LastAddress.ColumnNumber);
            }
        }

        public object Value2
        {
            get
            {
                var c = Cell;
                if (c.IsEmpty() && !c.HasFormula) return null;
                object v;
                try { v = c.Value; } catch (Exception) { v = c.CachedValue; }
                if (v is DateTime d) return d.ToOADate();
                if (v is string s && s.Length == 0) return null;
                return v;
            }
            set { Cell.Value = value; }
        }

        /// <summary>The value as text (ClosedXML's number-format rendering needs another ExcelNumberFormat than the one served).</summary>
        public string Text => CellText(Cell);

        private static string CellText(IXLCell cell)
        {
            object v;
            try { v = cell.Value; } catch (Exception) { v = cell.CachedValue; }
            return Convert.ToString(v);
        }

        public Interior Interior => new CellInterior(Cell);

        /// <summary>
        /// AutoFit does nothing in this stub, while Excel resizes the rows or columns to fit their
        /// contents.
        /// </summary>
        public void AutoFit() { }

        /// <summary>The width of the first column, in characters.</summary>
        public double ColumnWidth => ws.Sheet.Column(Column).Width;

        /// <summary>The merged area holding the first cell, or that cell.</summary>
        public Range MergeArea
        {
            get
            {
                var merged = Cell.MergedRange();
                if (merged == null) return new Range(ws, Row, Column, Row, Column);
                var a = merged.RangeAddress;
                return new Range(ws, a.FirstAddress.RowNumber, a.FirstAddress.ColumnNumber, a.LastAddress.RowNumber, a.LastAddress.ColumnNumber);
            }
        }

        /// <summary>
        /// After, LookIn, MatchByte and SearchFormat are ignored, so the search starts at the
        /// range's first cell rather than after the given cell as in Excel. Only a What of "*" on
        /// its own acts as a wildcard, while Excel treats * and ? as wildcards anywhere in What.
        /// </summary>
        public Range Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
            object SearchDirection = null, object MatchCase = null, object MatchByte = null, object SearchFormat = null)
        {
            string what = Convert.ToString(What);
            bool whole = !(LookAt is XlLookAt at) || at == XlLookAt.xlWhole;
            var comparison = MatchCase is bool mc && mc ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var cells = ws.Sheet.CellsUsed(c => c.Address.RowNumber >= Row && c.Address.RowNumber <= LastRow
                                              && c.Address.ColumnNumber >= Column && c.Address.ColumnNumber <= LastColumn);
            var ordered = SearchOrder is XlSearchOrder o && o == XlSearchOrder.xlByColumns
                ? cells.OrderBy(c => c.Address.ColumnNumber).ThenBy(c => c.Address.RowNumber)
                : cells.OrderBy(c => c.Address.RowNumber).ThenBy(c => c.Address.ColumnNumber);
            var list = SearchDirection is XlSearchDirection d && d == XlSearchDirection.xlPrevious ? ordered.Reverse() : ordered;
            foreach (var c in list)
            {
                string text = CellText(c);
                if (string.IsNullOrEmpty(text)) continue;
                bool match = what == "*" || (whole ? string.Equals(text, what, comparison) : text.IndexOf(what, comparison) >= 0);
                if (match) return new Range(ws, c.Address.RowNumber, c.Address.ColumnNumber, c.Address.RowNumber, c.Address.ColumnNumber);
            }
            return null;
        }

        private class CellInterior : Interior
        {
            private readonly IXLCell cell;
            public CellInterior(IXLCell cell) { this.cell = cell; }
            /// <summary>The fill colour as an OLE colour number.</summary>
            public object Color
            {
                get
                {
                    var fill = cell.Style.Fill.BackgroundColor;
                    // Fills that are not a plain RGB colour, such as theme colours, read as white
                    // in this stub, while Excel reports the colour actually shown.
                    return ColorTranslator.ToOle(fill.ColorType == XLColorType.Color ? fill.Color : System.Drawing.Color.White);
                }
                set { cell.Style.Fill.BackgroundColor = XLColor.FromColor(ColorTranslator.FromOle(Convert.ToInt32(value))); }
            }
        }
    }

    public class Shapes
    {
        private readonly List<IXLPicture> pictures;
        /// <summary>
        /// Only pictures are listed, whereas Excel's Shapes also holds charts, text boxes and other
        /// drawing objects.
        /// </summary>
        internal Shapes(IXLWorksheet sheet) { pictures = sheet.Pictures.ToList(); }
        public int Count => pictures.Count;
        public Shape Item(object index) => new Shape(pictures[Convert.ToInt32(index) - 1]);
    }

    public class Shape
    {
        private readonly IXLPicture picture;
        internal Shape(IXLPicture picture) { this.picture = picture; }
        public string Name => picture.Name;

        /// <summary>The shape's picture as a bitmap.</summary>
        public Bitmap Picture
        {
            get
            {
                picture.ImageStream.Position = 0;
                return new Bitmap(picture.ImageStream);
            }
        }

        /// <summary>Places the picture on the Clipboard as a bitmap.</summary>
        public void Copy() => System.Windows.Forms.Clipboard.SetImage(Picture);
    }
}

// Stand-in for DevExpress.Spreadsheet (not served): the workbook, sheets, cells and ranges that
// PHAReportGenerator calls, handing the work on to ClosedXML. Row and column indexes are zero-based as in the
// original API. ClosedXML has no custom functions: a formula it cannot evaluate shows its cached value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    public enum SpreadsheetHorizontalAlignment { General, Left, Center, Right, Fill, Justify }
    public enum SpreadsheetVerticalAlignment { Top, Center, Bottom, Justify, Distributed }
    public enum ConditionalFormattingSpecialCondition { ContainBlanks }
    public enum ConditionalFormattingExpressionCondition { EqualTo }
    public enum BorderLineStyle { None, Thin }
    public enum CellValueType { None, Boolean, Numeric, DateTime, Text, Error }

    /// <summary>A function that formulas may call by name; registered on the workbook.</summary>
    public interface ICustomFunction
    {
        string Name { get; }
    }

    public class CustomFunctionCollection : List<ICustomFunction>
    {
        public bool Contains(string name) => this.Any(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public interface IWorkbook
    {
        WorksheetCollection Worksheets { get; }
        CustomFunctionCollection GlobalCustomFunctions { get; }
        WorkbookHistory History { get; }
        StyleCollection Styles { get; }
        void CreateNewDocument();
        bool LoadDocument(string fileName);
        void SaveDocument(string fileName);
        void Calculate(CellRange range);
        void BeginUpdate();
        void EndUpdate();
    }

    /// <summary>
    /// IsEnabled is stored only. DevExpress uses it to switch undo history on or off.
    /// </summary>
    public class WorkbookHistory { public bool IsEnabled { get; set; } }
    public class Style { }
    public class StyleCollection { public Style DefaultStyle { get; } = new Style(); }

    public class Workbook : IWorkbook
    {
        private static readonly CustomFunctionCollection functions = new CustomFunctionCollection();
        internal XLWorkbook Book;
        public Workbook() { CreateNewDocument(); }
        public WorksheetCollection Worksheets { get; private set; }
        public CustomFunctionCollection GlobalCustomFunctions => functions;
        public WorkbookHistory History { get; } = new WorkbookHistory();
        public StyleCollection Styles { get; } = new StyleCollection();

        public void CreateNewDocument()
        {
            Book = new XLWorkbook();
            Book.AddWorksheet("Sheet1");
            Worksheets = new WorksheetCollection(this);
        }

        public bool LoadDocument(string fileName)
        {
            Book = new XLWorkbook(fileName);
            Worksheets = new WorksheetCollection(this);
            return true;
        }

        public void SaveDocument(string fileName) => Book.SaveAs(fileName);

        public void Calculate(CellRange range)
        {
            foreach (var cell in range.ExistingCells.Where(c => c.HasFormula)) cell.Calculate();
        }

        /// <summary>
        /// Both do nothing here, while DevExpress suspends and then resumes updates between the two
        /// calls.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly Workbook book;
        private Worksheet active;
        internal WorksheetCollection(Workbook book) { this.book = book; }

        private IEnumerable<Worksheet> All => book.Book.Worksheets.Select(ws => new Worksheet(ws));
        public int Count => book.Book.Worksheets.Count;
        public Worksheet this[int index] => new Worksheet(book.Book.Worksheet(index + 1));
        public Worksheet this[string name] => new Worksheet(book.Book.Worksheet(name));
        public int IndexOf(Worksheet ws) => ws == null ? -1 : ws.Index;
        public Worksheet Add() => new Worksheet(book.Book.AddWorksheet());

        public Worksheet ActiveWorksheet
        {
            get { return active ?? (Count > 0 ? this[0] : null); }
            set { active = value; }
        }

        public IEnumerator<Worksheet> GetEnumerator() => All.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Worksheet
    {
        internal readonly IXLWorksheet Sheet;
        internal Worksheet(IXLWorksheet sheet)
        {
            Sheet = sheet;
            Cells = new CellCollection(this);
            Range = new RangeAccessor(this);
            Columns = new ColumnCollection(this);
            ConditionalFormattings = new ConditionalFormattingCollection(this);
        }

        public string Name { get => Sheet.Name; set => Sheet.Name = value; }
        public int Index => Sheet.Position - 1;
        public Cell this[int row, int column] => new Cell(this, row, column);
        public CellCollection Cells { get; }
        public RangeAccessor Range { get; }
        public ColumnCollection Columns { get; }
        public ConditionalFormattingCollection ConditionalFormattings { get; }
        /// <summary>
        /// Setting it only stores the cell here, while in DevExpress it changes the worksheet's
        /// selection.
        /// </summary>
        public Cell SelectedCell { get; set; }
        /// <summary>
        /// Does nothing here, while DevExpress scrolls the view to the cell.
        /// </summary>
        public void ScrollTo(int row, int column) { }

        public IEnumerable<Cell> GetExistingCells() => Sheet.CellsUsed().Select(c => new Cell(this, c.Address.RowNumber - 1, c.Address.ColumnNumber - 1));

        public CellRange GetUsedRange()
        {
            var used = Sheet.RangeUsed();
            return used == null ? new CellRange(this, 0, 0, 0, 0) : new CellRange(this, used);
        }

        public override bool Equals(object obj) => obj is Worksheet w && w.Sheet == Sheet;
        public override int GetHashCode() => Sheet.GetHashCode();
    }

    public class CellCollection
    {
        private readonly Worksheet ws;
        internal CellCollection(Worksheet ws) { this.ws = ws; }
        public Cell this[int row, int column] => ws[row, column];
    }

    public class RangeAccessor
    {
        private readonly Worksheet ws;
        internal RangeAccessor(Worksheet ws) { this.ws = ws; }
        public CellRange this[string reference] => new CellRange(ws, ws.Sheet.Range(reference));
        public CellRange FromLTRB(int left, int top, int right, int bottom) => new CellRange(ws, top, left, bottom, right);
    }

    public class ColumnCollection
    {
        private readonly Worksheet ws;
        internal ColumnCollection(Worksheet ws) { this.ws = ws; }
        public Column this[int index] => new Column(ws.Sheet.Column(index + 1));
    }

    public class Column
    {
        private readonly IXLColumn column;
        internal Column(IXLColumn column) { this.column = column; }
        public double Width { get => column.Width; set => column.Width = value; }
    }

    public class CellRange
    {
        internal readonly Worksheet Worksheet;
        internal CellRange(Worksheet ws, int top, int left, int bottom, int right)
        {
            Worksheet = ws; TopRowIndex = top; LeftColumnIndex = left; BottomRowIndex = bottom; RightColumnIndex = right;
        }
        internal CellRange(Worksheet ws, IXLRange r)
            : this(ws, r.RangeAddress.FirstAddress.RowNumber - 1, r.RangeAddress.FirstAddress.ColumnNumber - 1,
                  r.RangeAddress.LastAddress.RowNumber - 1, r.RangeAddress.LastAddress.ColumnNumber - 1) { }

        public int TopRowIndex { get; }
        public int BottomRowIndex { get; }
        public int LeftColumnIndex { get; }
        public int RightColumnIndex { get; }
        public int ColumnCount => RightColumnIndex - LeftColumnIndex + 1;
        public int RowCount => BottomRowIndex - TopRowIndex + 1;
        internal IXLRange XLRange => Worksheet.Sheet.Range(TopRowIndex + 1, LeftColumnIndex + 1, BottomRowIndex + 1, RightColumnIndex + 1);

        public IEnumerable<Cell> ExistingCells => XLRange.CellsUsed().Select(c => new Cell(Worksheet, c.Address.RowNumber - 1, c.Address.ColumnNumber - 1));

        public IList<CellRange> GetMergedRanges()
        {
            var r = XLRange;
            return Worksheet.Sheet.MergedRanges.Where(m => m.Intersects(r)).Select(m => new CellRange(Worksheet, m)).ToList();
        }

        /// <summary>The borders of the range, down to the last used row of the sheet.</summary>
        public Borders Borders
        {
            get
            {
                int lastUsed = Worksheet.Sheet.LastRowUsed()?.RowNumber() ?? 1;
                return new Borders(Worksheet.Sheet.Range(TopRowIndex + 1, LeftColumnIndex + 1, Math.Max(TopRowIndex + 1, Math.Min(BottomRowIndex + 1, lastUsed)), RightColumnIndex + 1));
            }
        }
        public bool IsMerged => XLRange.IsMerged();
        internal IXLCell XLCell => Worksheet.Sheet.Cell(TopRowIndex + 1, LeftColumnIndex + 1);

        /// <summary>The value of the top-left cell; a formula ClosedXML cannot evaluate gives its cached value.</summary>
        public CellValue Value
        {
            get
            {
                var c = XLCell;
                if (!c.HasFormula) return new CellValue(c.Value);
                try { return new CellValue(c.Value); }
                catch (Exception) { return new CellValue(c.CachedValue); }
            }
            set { XLCell.Value = value?.ToString(); }
        }

    }

    public class Borders
    {
        private readonly IXLRange range;
        internal Borders(IXLRange range) { this.range = range; }
        /// <summary>
        /// The style argument is ignored here and thin lines are always drawn, while DevExpress
        /// uses the given line style.
        /// </summary>
        public void SetAllBorders(Color color, BorderLineStyle style)
        {
            range.Style.Border.SetInsideBorder(XLBorderStyleValues.Thin).Border.SetOutsideBorder(XLBorderStyleValues.Thin)
                .Border.SetInsideBorderColor(XLColor.FromColor(color)).Border.SetOutsideBorderColor(XLColor.FromColor(color));
        }
    }

    public class CellValue
    {
        private readonly object value;
        internal CellValue(object value) { this.value = value; }
        /// <summary>
        /// Never reports Error here, while DevExpress gives Error for error values.
        /// </summary>
        public CellValueType Type =>
            value == null || (value is string s && s.Length == 0) ? CellValueType.None
            : value is bool ? CellValueType.Boolean
            : value is DateTime ? CellValueType.DateTime
            : value is string ? CellValueType.Text
            : CellValueType.Numeric;
        public bool IsEmpty => Type == CellValueType.None;
        public override string ToString() => value == null ? "" : Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
        public static implicit operator CellValue(string text) => new CellValue(text);
        public static implicit operator CellValue(double number) => new CellValue(number);
    }

    public class Cell : CellRange
    {
        internal Cell(Worksheet ws, int row, int column) : base(ws, row, column, row, column) { }
        /// <summary>The value as text (ClosedXML's number-format rendering needs another ExcelNumberFormat than the one served).</summary>
        public string DisplayText => Value.ToString();

        public string Formula
        {
            get { var f = XLCell.FormulaA1; return string.IsNullOrEmpty(f) ? "" : "=" + f; }
            set { XLCell.FormulaA1 = value?.TrimStart('='); }
        }

        public string FormulaInvariant { get => Formula; set => Formula = value; }
        public bool HasFormula => XLCell.HasFormula;
        /// <summary>
        /// Only marks the formula for recalculation here, while DevExpress computes the cell's
        /// value at once.
        /// </summary>
        public void Calculate() { var c = XLCell; if (c.HasFormula) c.InvalidateFormula(); }

        /// <summary>
        /// preserveNumberFormat is ignored here, while DevExpress uses it to keep or replace the
        /// cell's number format.
        /// </summary>
        public void SetValueFromText(string text, bool preserveNumberFormat)
        {
            if (text != null && text.StartsWith("'")) XLCell.SetValue(text.Substring(1));
            else if (double.TryParse(text, out double d)) XLCell.SetValue(d);
            else XLCell.SetValue(text);
        }

        public Color FillColor
        {
            get { var c = XLCell.Style.Fill.BackgroundColor; return c.ColorType == XLColorType.Color ? c.Color : Color.Empty; }
            set { XLCell.Style.Fill.BackgroundColor = XLColor.FromColor(value); }
        }

        /// <summary>
        /// A plain stored value here, never applied to the cell, while DevExpress applies the
        /// assigned style.
        /// </summary>
        public Style Style { get; set; }
        public string NumberFormat { get => XLCell.Style.NumberFormat.Format; set => XLCell.Style.NumberFormat.Format = value; }
        public SpreadsheetFont Font => new SpreadsheetFont(XLCell.Style.Font);
        public Alignment Alignment => new Alignment(XLCell.Style.Alignment);

        public Formatting BeginUpdateFormatting() => new Formatting { Alignment = Alignment };
        /// <summary>
        /// Does nothing here, so changes to the Fill of the formatting never reach the cell, while
        /// DevExpress applies them.
        /// </summary>
        public void EndUpdateFormatting(Formatting formatting) { }
    }

    public class SpreadsheetFont
    {
        private readonly IXLFont font;
        internal SpreadsheetFont(IXLFont font) { this.font = font; }
        public string Name => font.FontName;
        public double Size => font.FontSize;
        public bool Bold => font.Bold;
        public bool Italic => font.Italic;
        public Color Color => font.FontColor.ColorType == XLColorType.Color ? font.FontColor.Color : Color.Black;
    }

    public class Alignment
    {
        private readonly IXLAlignment alignment;
        internal Alignment(IXLAlignment alignment) { this.alignment = alignment; }
        public bool WrapText { get => alignment.WrapText; set => alignment.WrapText = value; }

        public SpreadsheetHorizontalAlignment Horizontal =>
            alignment.Horizontal == XLAlignmentHorizontalValues.Center ? SpreadsheetHorizontalAlignment.Center
            : alignment.Horizontal == XLAlignmentHorizontalValues.Right ? SpreadsheetHorizontalAlignment.Right
            : alignment.Horizontal == XLAlignmentHorizontalValues.Left ? SpreadsheetHorizontalAlignment.Left
            : SpreadsheetHorizontalAlignment.General;

        public SpreadsheetVerticalAlignment Vertical =>
            alignment.Vertical == XLAlignmentVerticalValues.Top ? SpreadsheetVerticalAlignment.Top
            : alignment.Vertical == XLAlignmentVerticalValues.Center ? SpreadsheetVerticalAlignment.Center
            : alignment.Vertical == XLAlignmentVerticalValues.Justify ? SpreadsheetVerticalAlignment.Justify
            : SpreadsheetVerticalAlignment.Bottom;
    }

    public class Fill { public Color BackgroundColor { get; set; } }

    public class Formatting
    {
        public Alignment Alignment { get; internal set; }
        public Fill Fill { get; } = new Fill();
    }

    public class ConditionalFormatting
    {
        public bool StopIfTrue { get; set; }
        public Formatting Formatting { get; } = new Formatting();
    }

    /// <summary>Conditional formats are kept as rules; the workbook is read only for reports.</summary>
    public class ConditionalFormattingCollection : List<ConditionalFormatting>
    {
        internal ConditionalFormattingCollection(Worksheet ws) { }
        /// <summary>
        /// The range and condition are ignored here, so no rule ever affects the cells, while
        /// DevExpress applies the rule to the range.
        /// </summary>
        public ConditionalFormatting AddSpecialConditionalFormatting(CellRange range, ConditionalFormattingSpecialCondition condition) => AddRule();
        public ConditionalFormatting AddExpressionConditionalFormatting(CellRange range, ConditionalFormattingExpressionCondition condition, string value) => AddRule();
        private ConditionalFormatting AddRule() { var f = new ConditionalFormatting(); Add(f); return f; }
    }
}

namespace DevExpress.XtraSpreadsheet
{
    /// <summary>Stand-in for the spreadsheet control: a plain control holding a workbook.</summary>
    public class SpreadsheetControl : System.Windows.Forms.Control
    {
        public DevExpress.Spreadsheet.IWorkbook Document { get; } = new DevExpress.Spreadsheet.Workbook();
    }
}

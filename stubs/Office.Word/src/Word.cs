// Stand-in for Microsoft Word automation (Word is not available here). It joins calnoVio.Report's Word
// interop interfaces (compiled into this project) with classes that open, edit and save .docx
// files through DocumentFormat.OpenXml: ranges over the text of the body, headers and footers,
// find and replace, tables. Saving as PDF is not possible without Word and throws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    [ComImport]
    [Guid("00020970-0000-0000-C000-000000000046")]
    [CoClass(typeof(ApplicationClass))]
    public interface Application : _Application
    {
        Application Application { get; }
        WdWindowState WindowState { get; set; }
        Document ActiveDocument { get; }
    }

    [ComImport]
    [Guid("0002096B-0000-0000-C000-000000000046")]
    public interface Document : _Document
    {
        void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks);
    }

    public enum WdWindowState { wdWindowStateNormal = 0, wdWindowStateMaximize = 1, wdWindowStateMinimize = 2 }

    public enum WdSaveOptions { wdDoNotSaveChanges = 0, wdSaveChanges = -1, wdPromptToSaveChanges = -2 }

    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatXMLDocument = 12, wdFormatDocumentDefault = 16, wdFormatPDF = 17 }

    public static class DocumentsExtensions
    {
        /// <summary>Closes every open document without saving.</summary>
        public static void Close(this Documents documents, ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            foreach (DocumentClass d in ((DocumentsClass)documents).Open.ToList())
                d.Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
        }
    }

    public class ApplicationClass : Application
    {
        readonly DocumentsClass documents = new DocumentsClass();
        /// <summary>
        /// Word reports "Microsoft Word" as its name; here the value is a fixed, different text.
        /// </summary>
        public string Name => "Word stand-in";
        public Documents Documents => documents;
        public bool Visible { get; set; }
        public WdAlertLevel DisplayAlerts { get; set; }
        public Application Application => this;
        public WdWindowState WindowState { get; set; }
        public Document ActiveDocument => documents.Open.LastOrDefault();

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            Documents.Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
        }
    }

    class DocumentsClass : Documents
    {
        internal readonly List<DocumentClass> Open = new List<DocumentClass>();

        Document Documents.Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            // Only FileName is read: ReadOnly, Format, passwords and the other options are
            // ignored, and the file is copied into memory instead of being held open as Word does.
            var doc = new DocumentClass((string)FileName, this);
            Open.Add(doc);
            return doc;
        }

        public IEnumerator GetEnumerator() => Open.GetEnumerator();
    }

    /// <summary>
    /// A .docx opened in memory. Its file on disk changes only through SaveAs2.
    /// </summary>
    class DocumentClass : Document
    {
        readonly DocumentsClass owner;
        readonly MemoryStream stream = new MemoryStream();
        readonly WordprocessingDocument package;
        readonly Story body;

        internal DocumentClass(string path, DocumentsClass owner)
        {
            this.owner = owner;
            byte[] bytes = File.ReadAllBytes(path);
            stream.Write(bytes, 0, bytes.Length);
            package = WordprocessingDocument.Open(stream, true);
            Name = System.IO.Path.GetFileName(path);
            body = new Story(package.MainDocumentPart.Document.Body);
        }

        public string Name { get; }

        public Tables Tables => new TablesList(package.MainDocumentPart.Document.Body.Elements<W.Table>().Select(t => new TableItem(t)).ToList());

        public Sections Sections => new SectionList(this);

        public Range Range(ref object Start, ref object End)
        {
            if (Start is int s && End is int e)
                return new TextRange(body, s, e, false);
            return new TextRange(body, 0, body.Text.Length, true);
        }

        /// <summary>
        /// SaveChanges is ignored and nothing is written, while Word first saves the document when
        /// SaveChanges is wdSaveChanges.
        /// </summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            package.Dispose();
            stream.Dispose();
            owner.Open.Remove(this);
        }

        public void SaveAs2(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks, ref object CompatibilityMode)
        {
            // Every format but PDF, wdFormatDocument included, is written as a .docx package. Name
            // keeps the opened file's name, whereas Word renames the document after a save-as.
            if (FileFormat is WdSaveFormat f && f == WdSaveFormat.wdFormatPDF)
                throw new NotSupportedException("The Word stand-in cannot save PDF.");
            package.Save();
            package.SaveAs((string)FileName).Dispose();
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            object missing = Missing.Value;
            SaveAs2(ref FileName, ref FileFormat, ref LockComments, ref Password, ref AddToRecentFiles, ref WritePassword, ref ReadOnlyRecommended, ref EmbedTrueTypeFonts, ref SaveNativePictureFormat, ref SaveFormsData, ref SaveAsAOCELetter, ref Encoding, ref InsertLineBreaks, ref AllowSubstitutions, ref LineEnding, ref AddBiDiMarks, ref missing);
        }

        /// <summary>The header or footer of the first section of the given kind, or null.</summary>
        internal Story HeaderFooter(bool header, WdHeaderFooterIndex index)
        {
            var main = package.MainDocumentPart;
            var sect = main.Document.Body.Descendants<W.SectionProperties>().FirstOrDefault();
            if (sect == null) return null;
            var type = index == WdHeaderFooterIndex.wdHeaderFooterFirstPage ? W.HeaderFooterValues.First
                : index == WdHeaderFooterIndex.wdHeaderFooterEvenPages ? W.HeaderFooterValues.Even : W.HeaderFooterValues.Default;
            string id = header
                ? sect.Elements<W.HeaderReference>().FirstOrDefault(r => r.Type == null && type == W.HeaderFooterValues.Default || r.Type?.Value == type)?.Id
                : sect.Elements<W.FooterReference>().FirstOrDefault(r => r.Type == null && type == W.HeaderFooterValues.Default || r.Type?.Value == type)?.Id;
            if (id == null) return null;
            var part = main.GetPartById(id);
            return new Story(header ? (OpenXmlElement)((HeaderPart)part).Header : ((FooterPart)part).Footer);
        }
    }

    /// <summary>
    /// The text of one story as Word counts it: each paragraph's text followed by "\r".
    /// </summary>
    class Story
    {
        readonly OpenXmlElement root;

        internal Story(OpenXmlElement root) { this.root = root; }

        List<(W.Paragraph p, List<(W.Text t, int pos)> texts, int end)> Map()
        {
            var list = new List<(W.Paragraph, List<(W.Text, int)>, int)>();
            int pos = 0;
            foreach (var p in root.Descendants<W.Paragraph>())
            {
                var texts = new List<(W.Text, int)>();
                foreach (var t in p.Descendants<W.Text>())
                {
                    texts.Add((t, pos));
                    pos += t.Text.Length;
                }
                list.Add((p, texts, pos));
                pos++;
            }
            return list;
        }

        /// <summary>
        /// Only text elements are counted, so tabs, breaks, fields and symbols add nothing. Word
        /// counts each of these as a character, so positions here can differ from Word's.
        /// </summary>
        internal string Text => string.Concat(root.Descendants<W.Paragraph>().Select(p => string.Concat(p.Descendants<W.Text>().Select(t => t.Text)) + "\r"));

        /// <summary>
        /// Replaces the characters from start to end with value; paragraph marks in between stay.
        /// </summary>
        internal void Replace(int start, int end, string value)
        {
            bool placed = false;
            foreach (var (p, texts, pEnd) in Map())
            {
                int pStart = texts.Count > 0 ? texts[0].pos : pEnd;
                if (pEnd < start || pStart > end) continue;
                foreach (var (t, pos) in texts)
                {
                    int len = t.Text.Length;
                    int a = Math.Max(start, pos), b = Math.Min(end, pos + len);
                    if (b < a || (b == a && (placed || a != start))) continue;
                    string s = t.Text;
                    t.Text = s.Substring(0, a - pos) + (placed ? "" : value) + s.Substring(b - pos);
                    t.Space = SpaceProcessingModeValues.Preserve;
                    placed = true;
                }
                if (!placed && start >= pStart && start <= pEnd)
                {
                    p.AppendChild(new W.Run(new W.Text(value) { Space = SpaceProcessingModeValues.Preserve }));
                    placed = true;
                }
            }
        }
    }

    class TextRange : Range, Find
    {
        readonly Story story;
        bool whole;
        int start, end;

        internal TextRange(Story story, int start, int end, bool whole)
        {
            this.story = story;
            this.whole = whole;
            this.start = start;
            this.end = end;
        }

        int StoryEnd => story == null ? 0 : story.Text.Length;

        public string Text
        {
            get
            {
                if (story == null) return "";
                string s = story.Text;
                int a = Math.Min(start, s.Length), b = Math.Min(whole ? s.Length : end, s.Length);
                return s.Substring(a, Math.Max(0, b - a));
            }
            set
            {
                if (story == null) return;
                story.Replace(start, whole ? StoryEnd : end, value ?? "");
                if (!whole) end = start + (value ?? "").Length;
            }
        }

        public int Start { get => start; set => start = value; }

        public int End { get => whole ? StoryEnd : end; set => end = value; }

        public Find Find => this;

        public int Delete(ref object Unit, ref object Count)
        {
            // Returns 1 whatever was removed, and a collapsed range deletes nothing here, whereas
            // Word deletes the next character.
            Text = "";
            return 1;
        }

        public void ClearFormatting() { }

        /// <summary>
        /// Without Replace, a match narrows this range to the found text; with
        /// wdReplaceAll every match in the range is replaced.
        /// </summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards, ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format, ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics, ref object MatchAlefHamza, ref object MatchControl)
        {
            // MatchCase, MatchWholeWord, MatchWildcards, Forward and Wrap are ignored, so the
            // search is always forward, case-sensitive and literal. Codes such as ^p are not
            // special here, and Word by default ignores case.
            string find = FindText as string;
            if (story == null || string.IsNullOrEmpty(find)) return false;
            bool replaceAll = Replace is WdReplace r && r == WdReplace.wdReplaceAll;
            bool replaceOne = Replace is WdReplace r1 && r1 == WdReplace.wdReplaceOne;
            string with = ReplaceWith as string ?? "";
            bool found = false;
            int from = start;
            while (true)
            {
                string s = story.Text;
                int limit = Math.Min(End, s.Length);
                int i = from <= limit ? s.IndexOf(find, from, StringComparison.Ordinal) : -1;
                if (i < 0 || i + find.Length > limit) return found;
                found = true;
                if (!replaceAll && !replaceOne)
                {
                    start = i;
                    end = i + find.Length;
                    whole = false;
                    return true;
                }
                story.Replace(i, i + find.Length, with);
                if (!whole) end += with.Length - find.Length;
                if (replaceOne) return true;
                from = i + with.Length;
            }
        }
    }

    class TablesList : Tables
    {
        readonly List<TableItem> tables;
        internal TablesList(List<TableItem> tables) { this.tables = tables; }
        public IEnumerator GetEnumerator() => tables.GetEnumerator();
    }

    class TableItem : Table, Rows
    {
        readonly W.Table table;
        internal TableItem(W.Table table) { this.table = table; }
        public Range Range => new TextRange(new Story(table), 0, int.MaxValue, true);
        public Rows Rows => this;
        public void Delete() => table.Remove();
        public int Count => table.Elements<W.TableRow>().Count();
        public Row this[int Index] => new RowItem(table.Elements<W.TableRow>().ElementAt(Index - 1));
        public IEnumerator GetEnumerator() => table.Elements<W.TableRow>().Select(r => new RowItem(r)).GetEnumerator();
    }

    class RowItem : Row, Cells
    {
        readonly W.TableRow row;
        internal RowItem(W.TableRow row) { this.row = row; }
        /// <summary>
        /// Word's row text holds end-of-cell and end-of-row marks; here it is only the row's
        /// paragraphs, each ended by "\r", and a table's range is built the same way.
        /// </summary>
        public Range Range => new TextRange(new Story(row), 0, int.MaxValue, true);
        public Cells Cells => this;
        public Cell this[int Index] => new CellItem(row.Elements<W.TableCell>().ElementAt(Index - 1));
        public IEnumerator GetEnumerator() => row.Elements<W.TableCell>().Select(c => new CellItem(c)).GetEnumerator();
    }

    /// <summary>A cell's text ends with "\r" and the end-of-cell mark, as in Word.</summary>
    class CellItem : Cell
    {
        readonly W.TableCell cell;
        internal CellItem(W.TableCell cell) { this.cell = cell; }
        public Range Range => new CellRange(new Story(cell));
    }

    class CellRange : TextRange, Range
    {
        internal CellRange(Story story) : base(story, 0, int.MaxValue, true) { }
        string Range.Text { get => base.Text + "\a"; set => base.Text = value; }
    }

    class SectionList : Sections, Section
    {
        readonly DocumentClass doc;
        internal SectionList(DocumentClass doc) { this.doc = doc; }
        /// <summary>
        /// The index is ignored: a document is always one section covering the whole body, even
        /// when it has section breaks, which Word counts as separate sections.
        /// </summary>
        public Section this[int Index] => this;
        public Range Range => doc.Range(ref missing, ref missing);
        public HeadersFooters Headers => new HeaderFooterList(doc, true);
        public HeadersFooters Footers => new HeaderFooterList(doc, false);
        public IEnumerator GetEnumerator() { yield return this; }
        static object missing = Missing.Value;
    }

    class HeaderFooterList : HeadersFooters
    {
        readonly DocumentClass doc;
        readonly bool header;
        internal HeaderFooterList(DocumentClass doc, bool header) { this.doc = doc; this.header = header; }
        /// <summary>
        /// Always read from the first section's properties. A header or footer that does not exist
        /// gives an empty range that drops any text written to it, while Word creates it when text
        /// is set.
        /// </summary>
        public HeaderFooter this[WdHeaderFooterIndex Index] => new HeaderFooterItem(doc.HeaderFooter(header, Index));
        /// <summary>
        /// Enumerates nothing, whereas Word's HeadersFooters collection holds three entries.
        /// </summary>
        public IEnumerator GetEnumerator() { yield break; }
    }

    class HeaderFooterItem : HeaderFooter
    {
        readonly Story story;
        internal HeaderFooterItem(Story story) { this.story = story; }
        public Range Range => new TextRange(story, 0, int.MaxValue, true);
    }
}

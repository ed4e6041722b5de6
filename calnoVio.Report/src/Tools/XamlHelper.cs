/*
 * Helpers for report templates built as WPF FlowDocuments. They load XAML templates embedded in
 * this assembly, find named blocks, tables, row groups and cells, remove named rows or row groups,
 * and color cell text. Name lookups either scan one level of a collection directly or hand the
 * search to a DocumentWalker. For a walker search, a tag object passed through the walker's Tag
 * property carries the wanted name (and type) to the visit handler, which stores a match in
 * ObjectFound for the caller to read after the walk. Every name comparison is exact,
 * case-sensitive string equality.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.IO;
using System.Windows.Media;
using System.Reflection;
using log4net;

namespace calnoVio.Report.Tools
{
    internal static class XamlHelper
    {
        /// <summary>
        /// Carries the wanted name into the walk and the match back out; ObjectFound stays null
        /// when no visited element matches.
        /// </summary>
        private class GetElementByNameTag
        {
            public string Name { get; set; }
            public object ObjectFound { get; set; }
        }
        /// <summary>
        /// Adds the exact runtime type an element must have to match, so a subclass of the wanted
        /// type is not found.
        /// </summary>
        private class GetElementByNameTypeTag : GetElementByNameTag
        {
            public Type Type { get; set; }
        }
        /// <summary>
        /// Styles only the first block of the cell at index col, and only when that block is a
        /// Paragraph; later blocks and a non-paragraph first block are left unchanged. col must be
        /// a valid index into the row's cells.
        /// </summary>
        public static void TurnRed(this TableRow row, int col)
        {
            Paragraph paragraph = row.Cells[col].Blocks.FirstBlock as Paragraph;
            if (paragraph == null) return;
            paragraph.Foreground = Brushes.Red;
            paragraph.FontWeight = FontWeights.Bold;
        }
        /// <summary>
        /// Same first-paragraph-only rule as the row overload, applied to a cell the caller already
        /// holds.
        /// </summary>
        public static void TurnRed(this TableCell cell)
        {
            Paragraph paragraph = cell.Blocks.FirstBlock as Paragraph;
            if (paragraph == null) return;
            paragraph.Foreground = Brushes.Red;
            paragraph.FontWeight = FontWeights.Bold;
        }
        public static void TurnRed(this Run run)
        {
            run.Foreground = Brushes.Red;
            run.FontWeight = FontWeights.Bold;
        }
        /// <summary>
        /// Uses an orange brush, with the same bold, first-paragraph-only rule as TurnRed.
        /// </summary>
        public static void TurnYellow(this TableRow row, int col)
        {
            Paragraph paragraph = row.Cells[col].Blocks.FirstBlock as Paragraph;
            if (paragraph == null) return;
            paragraph.Foreground = Brushes.Orange;
            paragraph.FontWeight = FontWeights.Bold;
        }
        /// <summary>
        /// Green variant of the same rule: only a Paragraph that is the cell's first block is
        /// recolored and made bold.
        /// </summary>
        public static void TurnGreen(this TableRow row, int col)
        {
            Paragraph paragraph = row.Cells[col].Blocks.FirstBlock as Paragraph;
            if (paragraph == null) return;
            paragraph.Foreground = Brushes.Green;
            paragraph.FontWeight = FontWeights.Bold;
        }
 

        /// <summary>
        /// Returns null rather than a document when the template's root element is not a
        /// FlowDocument, because of the as cast.
        /// </summary>
        [STAThread]
        public static FlowDocument Load(string templateName)
        {
            // Resource name is the assembly namespace plus the template name, e.g. "Summary" gives
            // "calnoVio.Report.Reports.Summary.xaml"; the case and the dots must match the
            // embedded resource exactly.
            string fileName = $"calnoVio.Report.Reports.{templateName}.xaml";
            using (var fs = Assembly.GetAssembly(typeof(XamlHelper)).GetManifestResourceStream(fileName))
            {
                return XamlReader.Load(fs) as FlowDocument;
            }
        }

        /// <summary>
        /// Uses the same resource name rule as Load; the parsed root object is cast to T, so T must
        /// match the template's root element type.
        /// </summary>
        [STAThread]
        public static T Load<T>(string templateName)
        {
            string fileName = $"calnoVio.Report.Reports.{templateName}.xaml";
            Assembly asm = Assembly.GetAssembly(typeof(XamlHelper));
            object retObj = null;
            try
            {
                using (var fs = asm.GetManifestResourceStream(fileName))
                {
                    // XamlReader.Load parses the stream and builds the full object tree before the
                    // cast is attempted.
                    retObj = XamlReader.Load(fs);
                    return (T)retObj;
                }
            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }
            return (T)retObj;
        }
 

        /// <summary>
        /// Returns the template's raw XAML text without parsing it, so the caller can edit the
        /// markup before loading it.
        /// </summary>
        public static string LoadString(string templateName)
        {
            string fileName = $"calnoVio.Report.Reports.{templateName}.xaml";
            using (var fs = Assembly.GetAssembly(typeof(XamlHelper)).GetManifestResourceStream(fileName))
            {
                using (var sr = new StreamReader(fs))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Checks only the document's top-level blocks, not blocks nested in sections, lists or
        /// tables. It returns the first one that is T (or derives from it) and has the given Name,
        /// otherwise null.
        /// </summary>
        public static T GetTopBlock<T>(FlowDocument flowDoc, string name)
            where T : Block
        {
            foreach (Block bl in flowDoc.Blocks)
            {
                if (bl is T && bl.Name == name)
                {
                    return bl as T;
                }
            }
            return default(T);
        }
        /// <summary>
        /// Looks only at tables that are direct children of the section. It returns the first row
        /// group with the name, searching the tables in document order.
        /// </summary>
        public static TableRowGroup GetTrg(Section sec, string trgName)
        {
            foreach (Block bl in sec.Blocks)
            {
                if (bl is Table)
                {
                    foreach (TableRowGroup trg in (bl as Table).RowGroups)
                    {
                        if (trg.Name == trgName)
                        {
                            return trg;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Finds only tables that are direct children of the section; a table nested deeper is not
        /// returned.
        /// </summary>
        public static Table GetTable(Section sec, string tableName)
        {
            foreach (Block bl in sec.Blocks)
            {
                if (bl is Table)
                {
                    Table tb = bl as Table;
                    if (tb.Name == tableName)
                    {
                        return tb;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Searches only the first row of the group, so the group must have at least one row. It
        /// returns null when no cell in that row has the name.
        /// </summary>
        public static TableCell GetTc(TableRowGroup trg, string tcName)
        {
            foreach (TableCell tc in trg.Rows[0].Cells)
            {
                if (tc.Name == tcName)
                {
                    return tc;
                }
            }
            return null;
        }
        /// <summary>
        /// Matches on name alone, whatever the element's type. The result is whatever the handler
        /// stored in the tag, or null when nothing matched.
        /// </summary>
        public static object GetElementByName(this FlowDocument flowDoc, string name)
        {
            DocumentWalker walker = new DocumentWalker();

            walker.Tag = new GetElementByNameTag { Name = name };
            // The handler reads the tag from the walker passed as sender, so Tag must be set
            // before Walk runs.
            walker.ElementVisited += new ElementVisitedEventHandler(walker_ElementVisitedByName);
            walker.Walk(flowDoc);
            var tag = walker.Tag as GetElementByNameTag;
            if (tag != null)
            {
                return tag.ObjectFound;
            }
            return null;
        }
        /// <summary>
        /// Unlike the untyped overload, an element must have exactly type T, not a subtype; the
        /// stored object is cast to T on return.
        /// </summary>
        public static T GetElementByName<T>(this FlowDocument flowDoc, string name)
            where T:class
        {
            DocumentWalker walker = new DocumentWalker();

            walker.Tag = new GetElementByNameTypeTag { Name = name, Type=typeof(T) };
            walker.ElementVisited += new ElementVisitedEventHandler(walker_ElementVisitedByNameType);
            walker.Walk(flowDoc);
            var tag = walker.Tag as GetElementByNameTypeTag;
            if (tag != null)
            {
                return (T)tag.ObjectFound;
            }
            return default(T);
        }
        /// <summary>
        /// Searches only the given block and its content via TraverseBlock, rather than a whole
        /// document.
        /// </summary>
        public static T GetElementByName<T>(this Block block, string name)
            where T: class
        {
            DocumentWalker walker = new DocumentWalker();

            walker.Tag = new GetElementByNameTypeTag { Name = name, Type = typeof(T)};
            walker.ElementVisited += new ElementVisitedEventHandler(walker_ElementVisitedByNameType);
            walker.TraverseBlock(block);
            var tag = walker.Tag as GetElementByNameTypeTag;
            if (tag != null)
            {
                return (T)tag.ObjectFound;
            }
            return default(T);
        }
        /// <summary>
        /// Searches only the given row group via TraverseTableRowGroup, using the same exact-type
        /// and name rule.
        /// </summary>
        public static T GetElementByName<T>(this TableRowGroup trg, string name)
            where T : class
        {
            DocumentWalker walker = new DocumentWalker();

            walker.Tag = new GetElementByNameTypeTag { Name = name, Type = typeof(T) };
            walker.ElementVisited += new ElementVisitedEventHandler(walker_ElementVisitedByNameType);
            walker.TraverseTableRowGroup(trg);
            var tag = walker.Tag as GetElementByNameTypeTag;
            if (tag != null)
            {
                return (T)tag.ObjectFound;
            }
            return default(T);
        }
        /// <summary>
        /// Finds the first cell holding a Paragraph with a Run whose text equals the tag exactly.
        /// Only inlines that are Run are compared; any other inline type is skipped.
        /// </summary>
        public static TableCell GetTableCellByTag(TableRow row, string tag)
        {
            // Cells are checked in order, and every paragraph in a cell is checked before the next
            // cell. So a matching run in a later block of the first cell wins over one in the
            // second cell.
            foreach (TableCell cell in row.Cells)
            {
                foreach (Block bl in cell.Blocks)
                {
                    if (bl is Paragraph)
                    {
                        Paragraph p = bl as Paragraph;
                        foreach (Run inl in p.Inlines.OfType<Run>())
                        {
                            if (inl.Text == tag)
                            {
                                return cell;
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Finds the index of the first row with the name and removes only that row, so a second
        /// row with the same name stays. Returns false and changes nothing when no row matches.
        /// </summary>
        public static bool RemoveRowByName(TableRowGroup trg, string name)
        {
            int i = 0;
            for (; i < trg.Rows.Count; i++)
            {
                if (trg.Rows[i].Name == name)
                {
                    break;
                }
            }
            // i equals Rows.Count here only when the loop ran to the end without a match.
            if (i < trg.Rows.Count)
            {
                trg.Rows.RemoveAt(i);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same first-match removal as RemoveRowByName, applied to the table's row groups; returns
        /// false when none has the name.
        /// </summary>
        public static bool RemoveTrgByName(this Table table, string name)
        {
            int i = 0;
            for(;i < table.RowGroups.Count; i++)
            {
                if(table.RowGroups[i].Name == name)
                {
                    break;
                }
            }
            if(i < table.RowGroups.Count)
            {
                table.RowGroups.RemoveAt(i);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Reads a Name property by reflection so that any visited object can be compared. Returns
        /// null when the type has no Name property or its value is not a string.
        /// </summary>
        private static string GetElementName(object obj)
        {
            var propInfo = obj.GetType().GetProperty("Name");
            if (propInfo != null)
            {
                return propInfo.GetValue(obj, null) as string;
            }
            return null;
        }

        /// <summary>
        /// Handler for the untyped search; returns true on a match and false otherwise. Because
        /// GetElementName gives null for objects without a string Name, a null wanted name matches
        /// such an object.
        /// </summary>
        private static bool walker_ElementVisitedByName(DocumentWalker sender, object visitedObject)
        {
            // The walker's Tag is shared state set by the caller; a tag of another type means this
            // handler was attached to the wrong kind of search.
            if (!(sender.Tag is GetElementByNameTag))
            {
                throw new ApplicationException("Document Walker's tag is not GetElementByNameObject!");
            }
            GetElementByNameTag tag = sender.Tag as GetElementByNameTag;
            if (GetElementName(visitedObject) == tag.Name)
            {
                tag.ObjectFound= visitedObject;
                return true;
            }
            return false;
        }
 
        /// <summary>
        /// Handler for the typed search: null objects and objects whose runtime type differs from
        /// tag.Type are rejected before the name is read.
        /// </summary>
        private static bool walker_ElementVisitedByNameType(DocumentWalker sender, object visitedObject)
        {
            if (!(sender.Tag is GetElementByNameTypeTag))
            {
                throw new ApplicationException("Document Walker's tag is not GetElementByNameTypeObject!");
            }
            GetElementByNameTypeTag tag = sender.Tag as GetElementByNameTypeTag;
            if (visitedObject == null)
            {
                return false;
            }
            // Exact type equality: with Type set to Block, a Paragraph carrying the wanted name is
            // rejected because its runtime type is Paragraph.
            if (visitedObject.GetType() != tag.Type)
            {
                return false;
            }
            if (GetElementName(visitedObject) == tag.Name)
            {
                tag.ObjectFound = visitedObject;
                return true;
            }
            return false;
        }
    }
}

/*
 * Walks a FlowDocument's element tree depth-first in document order, raising ElementVisited for
 * each element before its children. A handler that returns true stops the walk: the current
 * Traverse method returns true at once and each caller passes that value up, so no further element
 * is reported. Handlers receive the walker as sender and can keep their own state in Tag. An
 * unknown Block subclass or an unsupported start element throws ApplicationException, while
 * inlines outside the handled kinds are reported without descent.
 */
using System;
using System.Windows.Documents;

namespace calnoVio.Report.Tools
{
    public class DocumentWalker
    {

        /// <summary>
        /// Never read by the walker; it gives a handler a place to keep state across callbacks.
        /// </summary>
        public object Tag { get; set; }

        public event ElementVisitedEventHandler ElementVisited;

        public void Walk(FlowDocument fd)
        {
            // Only this entry point checks for a subscriber; the other public methods invoke the
            // event directly.
            if (ElementVisited == null) throw new ApplicationException("ElementVisited event is null!");
            this.TraverseBlockCollection(fd.Blocks);
        }

        /// <summary>
        /// Starts a walk below the document level. It accepts only Block, TableRowGroup and
        /// TableRow, so any other TextElement such as an Inline, ListItem or TableCell throws.
        /// Returns true when a handler stopped the walk.
        /// </summary>
        public bool Walk<T>(T textElm) where T : System.Windows.Documents.TextElement
        {
            if (textElm as System.Windows.Documents.Block != null)
            {
                return this.TraverseBlock(textElm as Block);
            }
            else if (textElm as System.Windows.Documents.TableRowGroup != null)
            {
                return this.TraverseTableRowGroup(textElm as TableRowGroup);
            }
            else if (textElm as System.Windows.Documents.TableRow != null)
            {
                return this.TraverseTableRow(textElm as TableRow);
            }
            else
            {
                throw new ApplicationException("Error from document walker: non-supported text element type " + textElm.GetType().Name + "!");
            }
        }

        public bool TraverseBlockCollection(BlockCollection blocks)
        {
            // Follows the NextBlock chain from FirstBlock, so blocks are visited in document order
            // and an empty collection returns false.
            for (System.Windows.Documents.Block b = blocks.FirstBlock; b != null; b = b.NextBlock)
            {
                if (this.TraverseBlock(b)) return true;
            }

            return false;
        }


        public bool TraverseBlock(System.Windows.Documents.Block b)
        {
            // The block itself is reported first, and a true result skips all of its children.
            if (this.ElementVisited(this, b)) return true;

            if (b as System.Windows.Documents.Paragraph != null)
            {
                System.Windows.Documents.Paragraph p = b as System.Windows.Documents.Paragraph;
                if (this.TraverseInlineCollection(p.Inlines)) return true;
            }
            else if (b as System.Windows.Documents.BlockUIContainer != null)
            {
                System.Windows.Documents.BlockUIContainer p = b as System.Windows.Documents.BlockUIContainer;
                // The hosted UI element is reported too, although it is not a TextElement, and
                // nothing inside it is walked.
                if (this.ElementVisited(this, p.Child)) return true;
            }
            else if (b as System.Windows.Documents.Section != null)
            {
                System.Windows.Documents.Section p = (b as System.Windows.Documents.Section);
                if (this.TraverseBlockCollection(p.Blocks)) return true;
            }
            else if (b as System.Windows.Documents.Table != null)
            {
                System.Windows.Documents.Table p = b as System.Windows.Documents.Table;
                for (int i = 0; i < p.RowGroups.Count; i++)
                {
                    System.Windows.Documents.TableRowGroup trg = p.RowGroups[i];
                    if (this.TraverseTableRowGroup(trg)) return true;
                }
            }
            else if (b as System.Windows.Documents.List != null)
            {
                System.Windows.Documents.List p = b as System.Windows.Documents.List;
                foreach (System.Windows.Documents.ListItem li in p.ListItems)
                {
                    // Each list item is reported before the blocks inside it.
                    if (this.ElementVisited(this, li)) return true;
                    if (this.TraverseBlockCollection(li.Blocks)) return true;
                }
            }
            else
            {
                // Any Block type outside these five cases stops the walk with an exception instead
                // of being skipped.
                throw new ApplicationException("Unknown block " + b.GetType().ToString());
            }
            return false;
        }


        public bool TraverseTableRowGroup(System.Windows.Documents.TableRowGroup trg)
        {
            if (this.ElementVisited(this, trg)) return true;

            foreach (System.Windows.Documents.TableRow row in trg.Rows)
            {
                if (this.TraverseTableRow(row)) return true;
            }
            return false;
        }

        public bool TraverseTableRow(System.Windows.Documents.TableRow row)
        {
            if (this.ElementVisited(this, row)) return true;

            foreach (System.Windows.Documents.TableCell tc in row.Cells)
            {
                // Each cell is reported before its blocks, as list items are above.
                if (this.ElementVisited(this, tc)) return true;
                if (this.TraverseBlockCollection(tc.Blocks)) return true;
            }
            return false;
        }


        public bool TraverseInlineCollection(System.Windows.Documents.InlineCollection inlines)
        {
            for (System.Windows.Documents.Inline il = inlines.FirstInline; il != null; il = il.NextInline)
            {
                if (this.TraverseInline(il)) return true;
            }
            return false;
        }

        public bool TraverseInline(System.Windows.Documents.Inline il)
        {
            // Inlines other than the three kinds handled below, such as Run, are reported
            // themselves only.
            if (this.ElementVisited(this, il)) return true;

            if (il as System.Windows.Documents.InlineUIContainer != null)
            {
                System.Windows.Documents.InlineUIContainer ilc = il as System.Windows.Documents.InlineUIContainer;
                if (this.ElementVisited(this, ilc.Child)) return true;
            }
            else if (il as System.Windows.Documents.Span != null)
            {
                // Span also matches its subclasses, so bold, italic and hyperlink content is
                // walked as well.
                System.Windows.Documents.Span s = il as System.Windows.Documents.Span;
                if (this.TraverseInlineCollection(s.Inlines)) return true;
            }
            else if (il as System.Windows.Documents.Figure != null)
            {
                System.Windows.Documents.Figure fig = il as System.Windows.Documents.Figure;
                // A Figure holds block content, so the walk re-enters TraverseBlockCollection from
                // inside a paragraph.
                if (this.TraverseBlockCollection(fig.Blocks)) return true;
            }
            return false;
        }
    }
}

/*
 * Shrinks or truncates the text of a table cell so it fits a given width. SuggestCell and
 * SuggestParagraph each subtract the horizontal padding, margin and border of their element from
 * the width, counting NaN sides as zero. They pass the rest down to the first paragraph and its
 * first run, and any other first block or inline type throws. SuggestRun measures the run's
 * characters with glyph advance widths at minFontSize, then either cuts the text with "..." or
 * lowers the font size to minFontSize.
 */
using log4net;
using System;
using System.CodeDom;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace calnoVio.Report.Tools
{
    public static class SuggestionHelper
    {
        public static void SuggestCell(TableCell cell, double totalWidth, double minFontSize)
        {
            // Only the first block is examined, and a cell with no blocks makes ElementAt throw.
            var block = cell.Blocks.ElementAt(0);
            if (!(block is Paragraph))
                throw new Exception("Unknown block: " + block.GetType());
            var para = block as Paragraph;
            totalWidth -= double.IsNaN(cell.Padding.Left) ? 0 : cell.Padding.Left;
            totalWidth -= double.IsNaN(cell.Padding.Right) ? 0 : cell.Padding.Right;
            totalWidth -= double.IsNaN(cell.BorderThickness.Left) ? 0 : cell.BorderThickness.Left;
            totalWidth -= double.IsNaN(cell.BorderThickness.Right) ? 0 : cell.BorderThickness.Right;
            SuggestParagraph(para, totalWidth, minFontSize);
        }

        public static void SuggestParagraph(Paragraph para, double totalWidth, double minFontSize)
        {
            var inline = para.Inlines.ElementAt(0);
            if (!(inline is Run))
                throw new Exception("Expect run, but has " + inline.GetType());
            var run = inline as Run;
            totalWidth -= double.IsNaN(para.Padding.Left) ? 0 : para.Padding.Left;
            totalWidth -= double.IsNaN(para.Padding.Right) ? 0 : para.Padding.Right;
            totalWidth -= double.IsNaN(para.Margin.Left) ? 0 : para.Margin.Left;
            totalWidth -= double.IsNaN(para.Margin.Right) ? 0 : para.Margin.Right;
            totalWidth -= double.IsNaN(para.BorderThickness.Left) ? 0 : para.BorderThickness.Left;
            totalWidth -= double.IsNaN(para.BorderThickness.Right) ? 0 : para.BorderThickness.Right;
            SuggestRun(run, totalWidth, minFontSize);
        }

        public static void SuggestRun(Run run, double totalWidth, double minFontSize)
        {
            var typeFace = new Typeface(run.FontFamily, run.FontStyle, run.FontWeight, run.FontStretch);
            GlyphTypeface glyph;
            if (!typeFace.TryGetGlyphTypeface(out glyph))
            {
                throw new InvalidOperationException("No glyphtypeface found");
            }

            var text = run.Text;
            // Widths are measured at minFontSize, not at the run's current size, and the font size
            // is set when text is cut or does not fit at the run's current size.
            var fontSize = minFontSize;

            //Preserve space for "..." at end
            var idx = glyph.CharacterToGlyphMap['.'];
            // Advance widths are fractions of an em, so multiplying by the font size gives layout
            // units. Three dots are reserved, e.g. a 0.25 em dot at size 8 reserves 6.
            var width = glyph.AdvanceWidths[idx] * fontSize * 3;
            totalWidth -= width;
            if (totalWidth <= 0)
            {
                run.Text = "...";
            }

            // The run keeps its full text if every character fits. Characters missing from the
            // font's glyph map are counted as zero width.
            var available = totalWidth;
            var sb = new StringBuilder(text.Length);
            for (var i = 0; i < text.Length; i++)
            {
                if (!glyph.CharacterToGlyphMap.TryGetValue(text[i], out idx))
                {
                    sb.Append(text[i]);
                    continue;
                }
                width = glyph.AdvanceWidths[idx] * fontSize;
                // Once the running width reaches zero or below, the kept prefix plus "..."
                // replaces the text and the size drops to minFontSize.
                totalWidth -= width;
                if (totalWidth <= 0)
                {
                    run.Text = sb.Append("...").ToString();
                    run.FontSize = minFontSize;
                    return;
                }
                sb.Append(text[i]);
            }
            // Rescales the measured width to the run's current size. For example, 80 units at size
            // 8 become 120 at size 12, which exceeds 100 available, so the size is lowered.
            if ((available - totalWidth) * run.FontSize / fontSize > available)
                run.FontSize = minFontSize;
        }
    }
}

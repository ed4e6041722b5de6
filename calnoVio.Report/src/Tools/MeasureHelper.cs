using System;
using System.Windows.Documents;


namespace calnoVio.Report.Tools
{
    /// <summary>
    /// Provides helper methods for measuring the size of a block, paragraph, inline, etc.
    /// </summary>
    public static partial class MeasureHelper
    {
        /// <summary>
        /// Attempts to measure the pixel width of the block passed in.
        /// </summary>
        /// <param name="blockCollection">Block to measure.</param>
        /// <returns>Pixel width of the block.</returns>
        private static double MeasureBlockCollection(BlockCollection blockCollection)
        {
            // Sums the widths of blocks as if they were laid side by side, so the result is an
            // upper estimate, not the widest block.
            double pixelWidth = 0;

            foreach (Block block in blockCollection)
            {
                pixelWidth += MeasureBlock(block);
            }

            return pixelWidth;
        }

        /// <summary>
        /// Attempts to measure the pixel width of the block passed in.
        /// </summary>
        /// <param name="b">Block to measure.</param>
        /// <returns>Pixel width of the block.</returns>
        public static double MeasureBlock(Block b)
        {
            double pixelWidth = 0;

            // Take block margin into account.
            pixelWidth += (double.IsNaN(b.Padding.Left) ? 0 : b.Padding.Left);
            pixelWidth += (double.IsNaN(b.Padding.Right) ? 0 : b.Padding.Right);
            pixelWidth += (double.IsNaN(b.Margin.Left) ? 0 : b.Margin.Left);
            pixelWidth += (double.IsNaN(b.Margin.Right) ? 0 : b.Margin.Right);

            // Take border into account
            pixelWidth += (double.IsNaN(b.BorderThickness.Left) ? 0 : b.BorderThickness.Left);
            pixelWidth += (double.IsNaN(b.BorderThickness.Right) ? 0 : b.BorderThickness.Right);




            // Only Paragraph, BlockUIContainer, Section and Table are handled; any other block
            // type throws.
            if (b is Paragraph)
            {
                // We have a paragraph block.
                Paragraph p = b as Paragraph;

                pixelWidth += MeasureInlines(p.Inlines);
            }

            else if (b is BlockUIContainer)
            {
                BlockUIContainer c = b as BlockUIContainer;

                pixelWidth += MeasureUIElement(c.Child);
            }

            else if (b is Section)
            {
                // We have a section block
                Section s = b as Section;

                pixelWidth += MeasureBlockCollection(s.Blocks);
            }

            else if (b is Table)
            {
                // we have a table block
                Table table = b as Table;

                // The cells of each row are added, and the widest row gives the table width.
                double tableWidth = 0;
                foreach (TableRowGroup tableRowGroup in table.RowGroups)
                {
                    foreach (TableRow tableRow in tableRowGroup.Rows)
                    {
                        double rowWidth = 0;
                        foreach (TableCell tableCell in tableRow.Cells)
                        {
                            rowWidth += MeasureCell(tableCell);
                        }
                        tableWidth = Math.Max(tableWidth, rowWidth);
                    }
                }
                pixelWidth += tableWidth;
            }
            else
            {
                throw new ApplicationException("Unknown block " + b.GetType().ToString());
            }


            return pixelWidth;
        }

        public static double MeasureCell(TableCell cell)
        {
            double pixelWidth = 0;

            // Take cell border into account
            pixelWidth += (double.IsNaN(cell.Padding.Left) ? 0 : cell.Padding.Left);
            pixelWidth += (double.IsNaN(cell.Padding.Right) ? 0 : cell.Padding.Right);
            pixelWidth += (double.IsNaN(cell.BorderThickness.Left) ? 0 : cell.BorderThickness.Left);
            pixelWidth += (double.IsNaN(cell.BorderThickness.Right) ? 0 : cell.BorderThickness.Right);

            // Cell blocks are summed like a block collection, giving a width estimate that grows
            // with each stacked block.
            foreach (Block b in cell.Blocks)
            {
                pixelWidth += MeasureBlock(b);
            }

            return pixelWidth;
        }

        /// <summary>
        /// Attempts to measure the pixel width of the paragraph passed in.
        /// </summary>
        /// <param name="para">Block to measure.</param>
        /// <returns>Pixel width of the paragraph.</returns>
        public static double MeasureParagraph(Paragraph para)
        {
            double pixelWidth = 0;

            foreach (Inline inline in para.Inlines)
            {
                pixelWidth += MeasureInline(inline);
            }

            // Take paragraph margin & padding into account.
            pixelWidth += (double.IsNaN(para.Padding.Left) ? 0 : para.Padding.Left);
            pixelWidth += (double.IsNaN(para.Padding.Right) ? 0 : para.Padding.Right);

            pixelWidth += (double.IsNaN(para.Margin.Left) ? 0 : para.Margin.Left);
            pixelWidth += (double.IsNaN(para.Margin.Right) ? 0 : para.Margin.Right);

            pixelWidth += (double.IsNaN(para.BorderThickness.Left) ? 0 : para.BorderThickness.Left);
            pixelWidth += (double.IsNaN(para.BorderThickness.Right) ? 0 : para.BorderThickness.Right);



            return pixelWidth;
        }

        /// <summary>
        /// Attempts to measure the pixel width of the inline elements inside a paragraph.
        /// </summary>
        /// <param name="inlines">Inline elements to measure.</param>
        /// <returns>Pixel width of the inline elements.</returns>
        public static double MeasureInlines(InlineCollection inlines)
        {
            double pixelWidth = 0;

            foreach (Inline inline in inlines)
            {
                pixelWidth += MeasureInline(inline);
            }

            return pixelWidth;
        }

        public static double MeasureInline(Inline inline)
        {
            if (inline is Span)
            {
                return MeasureSpan(inline as Span);
            }
            else if (inline is Run)
            {
                return MeasureRun(inline as Run);
            }
            else if (inline is InlineUIContainer)
            {
                return MeasureUIElement((inline as InlineUIContainer).Child);
            }

            else
            {
                // Only Span, Run and InlineUIContainer are measured; other inline types such as
                // LineBreak throw.
                throw new Exception("Unknown type of inline: " + inline.GetType().ToString());
            }

        }

        public static double MeasureSpan(Span span)
        {
            double pixelWidth = 0;

            foreach (Inline inline in span.Inlines)
            {
                pixelWidth += MeasureInline(inline);
            }

            return pixelWidth;
        }



        public static double MeasureRun(Run run)
        {
            double pixelWidth = 0;

            var fontFamily = run.FontFamily;
            System.Windows.Media.Typeface typeface = new System.Windows.Media.Typeface(
                run.FontFamily, run.FontStyle, run.FontWeight, run.FontStretch);

            System.Windows.Media.GlyphTypeface glyphTypeface;
            // Composite or missing fonts have no glyph typeface, so measuring throws rather than
            // guessing a width.
            if (!typeface.TryGetGlyphTypeface(out glyphTypeface))
            {
                throw new System.InvalidOperationException("No glyphtypeface found");
            }

            string message = run.Text;
            double emSize = run.FontSize;
            for (int i = 0; i < message.Length; i++)
            {
                // AdvanceWidths are in em units, so multiplying by FontSize gives
                // device-independent pixels. For example, 0.5 em at 12 gives 6. Characters absent
                // from the font throw from the map lookup, and kerning is ignored.
                ushort glyphIndex = glyphTypeface.CharacterToGlyphMap[message[i]];
                double width = glyphTypeface.AdvanceWidths[glyphIndex] * emSize;
                pixelWidth += width;
            }

            return pixelWidth;
        }

        /// <summary>
        /// The width the element asks for when given unlimited room.
        /// </summary>
        public static double MeasureUIElement(System.Windows.UIElement element)
        {
            element.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
            return element.DesiredSize.Width;
        }
    }
}

/*
 * Lays out one Block, given directly or as XAML text, in a throwaway single-column FlowDocument of
 * the given width and returns the visual of its first page. Content that spills past that page is
 * not in the result.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

namespace calnoVio.Report.Tools
{
    public static class VisualHelper
    {
        public static ContainerVisual GetPartVisual<T>(string template, double pageContentWidth) where T : Block
        {
            // If the parsed root is not a T, the cast yields null.
            return GetPartVisual<T>(XamlReader.Parse(template) as T, pageContentWidth);
        }

        //获取FlowDocument中的单个图元
        public static ContainerVisual GetPartVisual<T>(this T obj, double pageContentWidth) where T : Block
        {
            var flowDocument = new FlowDocument
            {
                ColumnWidth = Double.PositiveInfinity,
                PageWidth = pageContentWidth,
                PagePadding = new Thickness(0),
            };
            flowDocument.Blocks.Add(obj);
            IDocumentPaginatorSource document = flowDocument;
            return (ContainerVisual)document.DocumentPaginator.GetPage(0).Visual;
        }
    }
}

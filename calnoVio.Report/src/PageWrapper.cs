/*
 * Bundles a DocumentPaginator with a page size, margins, a title and section and system numbers,
 * and derives the printable area and the header and footer anchor points from them. The
 * constructors leave the paginator's PageSize untouched. SetPage copies the size onto the
 * paginator, so it must run before pagination if the paginator is to lay out at this size. GetPage
 * then wraps a rendered visual as a DocumentPage of that size.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace calnoVio.Report
{
    public class PageWrapper
    {
        /// <summary>
        /// Title stays null and both numbers stay 0 here and in the next constructor, while the
        /// four- and six-argument forms default SystemNumber to -1.
        /// </summary>
        public PageWrapper(DocumentPaginator paginator)
        {
            Paginator = paginator;
            this.Size = Common.Constants.A4_Size;
            this.Margin = Common.Constants.Margin_1;
        }

        /// <summary>
        /// Size and Margin are set to the A4 size and the standard margin.
        /// </summary>
        public PageWrapper(DocumentPaginator paginator, string title)
        {
            Paginator = paginator;
            Title = title;
            this.Size = Common.Constants.A4_Size;
            this.Margin = Common.Constants.Margin_1;
        }

        public PageWrapper(DocumentPaginator paginator, string title, int secNum, int sysNum = -1) :
            this(paginator, Common.Constants.A4_Size, Common.Constants.Margin_1, title, secNum, sysNum)
        {
        }

        public PageWrapper(DocumentPaginator paginator, Size size, Thickness margin, string title, int secNum,
            int sysNum = -1)
        {
            Paginator = paginator;
            Size = size;
            Margin = margin;
            Title = title;
            SectionNumber = secNum;
            SystemNumber = sysNum;
        }

        public string Title { get; set; }
        public int SectionNumber { get; private set; }
        public int SystemNumber { get; private set; }
        public Size Size { get; private set; }
        public Thickness Margin { get; private set; }
        public DocumentPaginator Paginator { get; private set; }

        /// <summary>
        /// The header anchor sits at the left margin, 40% of the top margin down, and the footer
        /// anchor sits 60% of the bottom margin above the page's bottom edge. With a page 1000 high
        /// and margins of 50, the header is at y 20 and the footer at y 970.
        /// </summary>
        public Vector HeaderOffsetVector => new Vector(this.Margin.Left, 0.4 * this.Margin.Top);
        public Vector FooterOffsetVector => new Vector(this.Margin.Left, this.Size.Height - 0.6 * this.Margin.Bottom);

        public double ContentWidth => this.Size.Width - this.Margin.Left - this.Margin.Right;
        public double ContentHeight => this.Size.Height - this.Margin.Top - this.Margin.Bottom;

        public void SetPage()
        {
            this.Paginator.PageSize = this.Size;
        }

        public DocumentPage GetPage(ContainerVisual visual)
        {
            var rectangle = new Rect(this.Margin.Left, this.Margin.Top, this.ContentWidth, this.ContentHeight);
            // The content rectangle is passed as both bleed box and content box, so nothing
            // outside the margins counts as bleed.
            return new DocumentPage(visual, this.Size, rectangle, rectangle);
        }
    }
}

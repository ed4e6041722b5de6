using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace calnoVio.ReportCommon
{
    /// <summary>
    /// One bookmark of a report: its title, its page count and the bookmarks under it. The report
    /// engine saves the outline beside the XPS file; the PDF step loads it for the bookmarks.
    /// </summary>
    public class OutlineNode
    {
        public string Title { get; set; } = "";
        public int PageCount { get; set; }
        public List<OutlineNode> Children { get; } = new List<OutlineNode>();

        /// <summary>
        /// Sets the page count to the sum of the children's counts.
        /// </summary>
        public void UpdatePageCount()
        {
            PageCount = Children.Sum(c => c.PageCount);
        }

        public void Save(string path)
        {
            ToXml().Save(path);
        }

        public static OutlineNode Load(string path)
        {
            return FromXml(XElement.Load(path));
        }

        private XElement ToXml()
        {
            return new XElement("node",
                new XAttribute("title", Title ?? ""),
                new XAttribute("pages", PageCount),
                Children.Select(c => c.ToXml()));
        }

        private static OutlineNode FromXml(XElement e)
        {
            var node = new OutlineNode
            {
                Title = (string)e.Attribute("title"),
                PageCount = (int)e.Attribute("pages")
            };
            node.Children.AddRange(e.Elements("node").Select(FromXml));
            return node;
        }
    }
}

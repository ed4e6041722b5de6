using System.Xml.Linq;

namespace calnoVio.ReportCommon
{
    /// <summary>
    /// A section that the report engine makes itself, such as the table of contents or the report
    /// body; the user only places it among the user sections.
    /// </summary>
    public class FixedSection : AbstractSection
    {
        public FixedSection(string title)
        {
            this.Title = title;
        }

        public override bool IsValid => true;

        public override XElement Save()
        {
            return new XElement("userSection",
                new XAttribute("type", "fixed"),
                new XElement("title", new XCData(this.Title)));
        }
    }
}

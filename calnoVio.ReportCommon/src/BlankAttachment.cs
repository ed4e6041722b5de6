/*
 * Describes a run of blank pages as a "userSection" XML element of type "blank" that carries the
 * title, page count, cover flag and an optional subtitle.
 */
using System.Xml.Linq;

namespace calnoVio.ReportCommon
{
    /// <summary>
    /// A user section of empty pages, with an optional cover page.
    /// </summary>
    public class BlankAttachment : AbstractAttachment
    {
        public override bool IsValid => this.Pages > 0;

        public override XElement Save()
        {
            XElement userSection = new XElement("userSection",
                new XAttribute("type", "blank"),
                new XAttribute("hasCover", this.HasCoverPage),
                new XElement("title", new XCData(this.Title ?? "")),
                new XElement("pages", this.Pages));
            // An empty or null subtitle is left out entirely rather than saved as an empty
            // element.
            if (!string.IsNullOrEmpty(this.Subtitle))
            {
                userSection.Add(new XElement("subtitle", new XCData(this.Subtitle)));
            }
            return userSection;
        }
    }
}

/*
 * Describes an attachment that points to an external file and saves it as a userSection XML
 * element of type link. The selection mode sets the page count: Range takes From through To, and
 * any other mode takes TotalPages. The cover page from the base class then adds one to FinalPages.
 * Save writes the title, path, guid, total pages and mode. It adds from/to and a subtitle only
 * when they apply.
 */
using System;
using System.Linq;
using System.Xml.Linq;


namespace calnoVio.ReportCommon
{
    public class EmbeddedFileAttachment : AbstractAttachment
    {
        public string FilePath { get; set; } = "";
        public string GUID { get; set; } = "";

        public PageSelectionMode SelectionMode;
        public int From, To;
        public int TotalPages;

        /// <summary>
        /// The pages that the report takes from the file: all of them, or From to To.
        /// </summary>
        public override int Pages => SelectionMode == PageSelectionMode.Range ? To - From + 1 : TotalPages;

        public override bool IsValid => true;

        public override XElement Save()
        {
            XElement userSection = new XElement("userSection",
                new XAttribute("type", "link"),
                new XAttribute("hasCover", this.HasCoverPage));

            var title = new XElement("title", new XCData(this.Title));
            var path = new XElement("path", new XCData(this.FilePath));
            var guid = new XElement("guid", new XCData(this.GUID ?? ""));
            // This stores the file's full page count, not Pages: with From=3 and To=7, pages holds
            // TotalPages while Pages is 5.
            var pages = new XElement("pages", TotalPages);
            var mode = new XElement("mode", SelectionMode);
            // From and To are written only for Range, so other modes carry no bounds.
            if (SelectionMode == PageSelectionMode.Range)
            {
                mode.Add(
                    new XAttribute("from", From),
                    new XAttribute("to", To));
            }
            userSection.Add(title, path, guid, pages, mode);
            if (!string.IsNullOrEmpty(this.Subtitle))
            {
                var subtitle = new XElement("subtitle", new XCData(Subtitle));
                userSection.Add(subtitle);
            };

            return userSection;

        }
    }
}

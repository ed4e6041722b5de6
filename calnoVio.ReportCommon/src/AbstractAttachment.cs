/*
 * Adds an optional cover page to a section, which counts as one extra page in FinalPages.
 */
namespace calnoVio.ReportCommon {
    public abstract class AbstractAttachment : AbstractSection {
        public bool HasCoverPage { get; set; }
        public string Subtitle { get; set; }

        public override int FinalPages {
            get {
                // The cover is added on top of the content pages, so 4 pages become 5.
                if (HasCoverPage)
                    return Pages + 1;
                return Pages;
            }
        }
    }
}

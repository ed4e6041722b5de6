/*
 * Plain settings holder for a report cover page's description and logo.
 */
namespace ioAuditorReportGenerator
{
    public class ioAuditorCoverPageOptions
    {
        public string Description { get; set; }
        public string CustomLogo { get; set; }
    }
}

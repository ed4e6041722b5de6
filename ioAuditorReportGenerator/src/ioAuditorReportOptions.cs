/*
 * Carries report-generation choices as settable properties: nodes and columns to print, which
 * sections to include, and cover-page and user-file data.
 */
using System.Data;
using System.Collections;
using System.Collections.Generic;
namespace ioAuditorReportGenerator
{
    public class ioAuditorReportOptions
    {
        public ArrayList NodesToPrint { get; set; }
        public ioAuditorReportColumns Columns { get; set; }
        public bool IsAuditTeamByProtocol { get; set; }
        public bool IsAuditTeamByMember { get; set; }
        public bool IncludeProjectDescriptionAndScope { get; set; }
        public bool IsSummaryReport { get; set; }
        public bool IsDetailedFindingsReport { get; set; }
        public bool IncludeCoverPage { get; set; }
        public ioAuditorCoverPageOptions CoverPage { get; set; }
        public bool IncludeUserDefinedFile { get; set; }
        public DataTable dtUserFiles { get; set; }
        public bool IncludeFindingsDetails { get; set; }
        /// <summary>
        /// A public field, not a property, initialized to an empty list so it starts non-null; the
        /// other reference members start null.
        /// </summary>
        public List<string> SelectedCategoryList = new List<string>();
    }
}

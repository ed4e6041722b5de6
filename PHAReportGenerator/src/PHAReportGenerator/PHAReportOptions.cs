/*
 * Plain data holders for a combined PDF report built with iTextSharp. One options object gathers
 * section on/off flags, per-section PDF strings, an order list, watermark settings and a table of
 * user files, and it points to smaller objects for the cover page, risk matrix and summary
 * columns. None of these types runs any logic. The page-event subclass overrides end-of-page with
 * an empty body.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using PdfReader = iTextSharp.text.pdf.PdfReader;

namespace PHAReportGenerator
{
    class _events : PdfPageEventHelper
    {
        #region Overriden Methods

        /// <summary>
        /// iTextSharp calls this after each page once an instance is set as a writer's page event;
        /// the empty body adds nothing to the page.
        /// </summary>
        public override void OnEndPage(PdfWriter writer, Document document)
        {
        }
        #endregion
    }

    /// <summary>
    /// helper class to track page numbers of each report after converting the pdf of the reports to image
    /// </summary>
    public class PageCorrespondance
    {
        /// <summary>
        /// Set by callers; nothing here checks it against the document's page count.
        /// </summary>
        public int StartPage { get; set; }
        /// <summary>
        /// report title which is stored in index data of pdf
        /// </summary>
        public string Title { get;  set; }
        /// <summary>
        /// tag stored in pdf file
        /// </summary>
        public string Tag { get;  set; }
        /// <summary>
        /// file, if any user defined file is attached
        /// </summary>
        public string  FileName { get;  set; }
    }

    public class PHAReportOptions
    {

        #region Cover Page

        /// <summary>
        /// Like every bool here, this defaults to false, so a new options object includes no
        /// optional section until flags are set.
        /// </summary>
        public bool IncludeCoverPage { get; set; }
        #endregion

        #region Report
        public bool A3Report { get; set; }
        public bool IncludeRecommendationSummary { get; set; }
        public bool IncludeProjectScope { get; set; }
        public bool IncludePastIncidentReview { get; set; }
        public bool IncludeMocReview { get; set; }
        public bool IncludeRiskMatrix { get; set; }
        public bool IncludeAttendance { get; set; }
        public bool IncludeTeamExperience { get; set; }
        public bool IncludeOverallAttendance { get; set; }
        public bool IncludeNodeSummary { get; set; }
        /// <summary>
        /// Untyped list: the element type is settled only by the code that fills and reads it, and
        /// a wrong cast fails only at run time.
        /// </summary>
        public ArrayList NodesToPrint { get; set; }
        public RiskSummaryReportOptions RiskSummaryColumns { get; set; }
       
        public RiskMatrixOptions RiskMatrix { get; set; }
        #endregion

        /// <summary>
        /// Starts null, so a new options object has no cover page settings until one is assigned.
        /// </summary>
        public CoverPageOptions CoverPage { get; set; }
        #region Report Order

        /// <summary>
        /// Also untyped; the order it holds is applied by whatever code reads it.
        /// </summary>
        public ArrayList ReportOrder { get; set; }
        /// <summary>
        /// No check for null, empty or missing files is made on these strings in this class.
        /// </summary>
        public string psiCheckListPdf { get; set; }
        public string phaQAQCPdf { get; set; }
        public string pastIncidentPdf { get; set; }
        public string mocReviewPdf { get; set; }
        public string attendanceExperiencePdf { get; set; }
        public string overallAttendancePdf { get; set; }
        public string nodeSummaryPdf { get; set; }
        public string recommendationSummaryPdf { get; set; }
        public string riskMatrixPdf { get; set; }
        public string dustCalculatorPdf { get; set; }
        public string projectScopePdf { get; set; }
        /// <summary>
        /// The flag and the text below are independent, so the flag may be true while WaterMark is
        /// still null.
        /// </summary>
        public bool IncludeWatermark { get; set; }
        public string WaterMark { get; set; }
        public bool IncludeUserDefinedFile { get; set; }
        /// <summary>
        /// The table's columns are not defined in this class.
        /// </summary>
        public DataTable dtUserFiles { get; set; }
        public ReportColumns Columns { get; set; }
        #endregion
    }
    /// <summary>The columns a report prints; nothing sets or reads any yet.</summary>
    public class ReportColumns
    {
    }
    public class RiskMatrixOptions
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }
    /// <summary>
    /// Every flag defaults to false, so a new instance shows none of these optional columns.
    /// </summary>
    public class RiskSummaryReportOptions
    {
        public bool ShowDescription { get; set; }
        public bool ShowDesign { get; set; }
        public bool ShowUnit { get; set; }
        public bool ShowEquipment { get; set; }
        public bool ShowTemplate { get; set; }
        public bool ShowDrawing { get; set; }
    }
    public class CoverPageOptions
    {
        public string Description { get; set; }

        public string CustomLogo { get; set; }
        public bool IncludeDisclaimer { get; set; }
        public string ClientName { get; set; }
        public string PreparedBy { get; set; }
    }


}

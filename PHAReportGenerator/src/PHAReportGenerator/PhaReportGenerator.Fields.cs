/*
 * Holds the shared state of this partial class as fields: iTextSharp font selectors, writer and
 * shading objects for PDF output, Excel interop worksheets and a workbook, ADO.NET tables and a
 * data set, a grid, and page counts and file paths. The class's methods read and set these fields
 * directly rather than passing the values as arguments.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Security.AccessControl;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using DevExpress.Spreadsheet;
using Ionic.Zip;
using Range = Microsoft.Office.Interop.Excel.Range;


namespace PHAReportGenerator
{
    public partial class PhaReportGenerator
    {
        private iTextSharp.text.pdf.FontSelector _titleSelectorBold;
        private iTextSharp.text.pdf.FontSelector _contentSelectorNormal;
        private iTextSharp.text.pdf.FontSelector _contentSelectorBold;
        /// <summary>
        /// An ArrayList is untyped, so each item read from it must be cast back to its real type.
        /// </summary>
        private ArrayList _nodesPager;
        private System.Data.DataTable _currentDt;
        private DataGridView grdReport;
        /// <summary>
        /// These counters are static, so one copy is shared by every instance of the class; each
        /// starts at zero and keeps its value until code reassigns it.
        /// </summary>
        public static int projectScopePages = 0;
        public static int psiCheckListPages = 0;
        public static int executiveSummaryPages = 0;
        public static int phaQAQCPages = 0;
        public static int pastIncidentPages = 0;
        public static int mocReviewPages = 0;
        public static int riskMatrixPages = 0;
        public static int dustCalculatorPages = 0;
        public static int attendanceExperiencePages = 0;
        public static int overallAttendancePages = 0;
        public static int nodeSummaryPages = 0;
        /// <summary>
        /// Static strings default to null until assigned.
        /// </summary>
        public static string tableOfContentsPdfTemp;
        public static string tableOfContentsPdf;
        public static string nodesPdf;
        public static int recommendationSummaryPages = 0;
        public static string userFilesPdf;
        public static int userFilesPages = 0;
        private frmControls _frmControls;
        private Microsoft.Office.Interop.Excel.Worksheet _teamExperience;
        private Microsoft.Office.Interop.Excel.Worksheet _attendees;
        private System.Data.DataSet _dsNodeReports;
        private iTextSharp.text.pdf.PdfWriter _writer;
        private iTextSharp.text.pdf.PdfShading _shading;
        private iTextSharp.text.pdf.PdfShadingPattern _pattern;
        private iTextSharp.text.pdf.ShadingColor _color;
        /// <summary>
        /// These two public instance fields can be read or replaced by code outside the class.
        /// </summary>
        public System.Data.DataTable dtNodeInfo;
        public Microsoft.Office.Interop.Excel.Worksheet NodeInfo;
        private Microsoft.Office.Interop.Excel.Worksheet _currentSheet;
        private Microsoft.Office.Interop.Excel.Worksheet _options;
        private Microsoft.Office.Interop.Excel.Workbook _PHAWorkBook;
        private PHAReportOptions _reportOptions;
        /// <summary>
        /// Unlike the static page counters above, this count belongs to each instance and starts at
        /// zero.
        /// </summary>
        private int _nodesPages;
        private ArrayList _userFilesPager;
        /// <summary>
        /// Public, so callers can set it; it defaults to false.
        /// </summary>
        public bool fitImageToPage = false;

    }
}

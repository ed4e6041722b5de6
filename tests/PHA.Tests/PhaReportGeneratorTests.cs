/*
 * Drives PhaReportGenerator on workbooks made by Samples.PhaGlobalStudy. It first checks the node
 * list that a study's flag sheet gives, then whole PDF reports with node tables, page footers, an
 * optional risk matrix and an overall attendance summary. Each generator call runs inside
 * Samples.RunSta with a BackgroundWorker from Worker, whose progress messages can be gathered into
 * a list. The finished PDF is read back with iTextSharp and Samples.PdfText and then deleted.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using ClosedXML.Excel;
using iTextSharp.text.pdf;
using PHAReportGenerator;
using Xunit;

namespace PHA.Tests
{
    /// <summary>The PHAGlobal tab's jobs: node list of a study workbook, then its PDF report.</summary>
    public class PhaReportGeneratorTests
    {
        /// <summary>
        /// Builds the worker that the generator reports through; each ProgressChanged adds its
        /// UserState to the list, as null when the state is not a string.
        /// </summary>
        private static BackgroundWorker Worker(List<string> progress)
        {
            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.ProgressChanged += (s, e) => progress.Add(e.UserState as string);
            return worker;
        }

        [Fact]
        public void NodeListHoldsTheSheetsFlaggedInAttNod()
        {
            string study = Samples.PhaGlobalStudy(Samples.NewFolder());
            ArrayList nodes = null;
            Samples.RunSta(() => nodes = new PhaReportGenerator().GetNodesList(study, Worker(new List<string>())));

            // Both flagged sheets are expected, Reactor first and Column second.
            Assert.Equal(new[] { "Reactor", "Column" }, nodes.ToArray());
        }

        [Fact]
        public void WorkbookWithoutNodeFlagSheetGivesNoNodeList()
        {
            string study = Samples.PhaGlobalStudy(Samples.NewFolder(), withNodeFlags: false);
            // The list starts non-null, so the null check below proves that GetNodesList returned
            // null and not that the assignment never ran.
            ArrayList nodes = new ArrayList { "unset" };
            Samples.RunSta(() => nodes = new PhaReportGenerator().GetNodesList(study, Worker(new List<string>())));

            Assert.Null(nodes);
        }

        [Fact]
        public void ReportOfTwoNodesHoldsTheirTablesWithFooters()
        {
            string study = Samples.PhaGlobalStudy(Samples.NewFolder());
            var options = new PHAReportOptions
            {
                NodesToPrint = new ArrayList { "Reactor", "Column" },
                CoverPage = new CoverPageOptions { CustomLogo = "" },
                ReportOrder = new ArrayList()
            };
            var progress = new List<string>();
            string report = null;
            Samples.RunSta(() => report = new PhaReportGenerator().GenerateReport(study, options, Worker(progress)));

            Assert.NotNull(report);
            // A progress message is expected for the Column node, the second entry of
            // NodesToPrint.
            Assert.Contains("Generating report for Column...", progress);
            var reader = new PdfReader(report);
            string text = Samples.PdfText(reader);
            Assert.Contains("NoFlowReactor", text);
            Assert.Contains("NoFlowColumn", text);
            // The verbatim string keeps its backslashes, so the extracted text is expected to hold
            // the parentheses escaped, as a PDF literal string writes them.
            Assert.Contains(@"Assessment Type: HAZOP \(Revision1\)", text);
            // The last page's footer reads N of N; with three pages, the text must hold '3 of 3'.
            Assert.Contains(reader.NumberOfPages + " of " + reader.NumberOfPages, text);
            Assert.True(reader.NumberOfPages >= 3);
            File.Delete(report);
        }

        [Fact]
        public void NodeSheetWithoutHeaderPictureStillGetsItsTable()
        {
            // reactorPicture: false makes the Reactor sheet without its header picture, yet its
            // table must still be printed.
            string study = Samples.PhaGlobalStudy(Samples.NewFolder(), reactorPicture: false);
            var options = new PHAReportOptions
            {
                NodesToPrint = new ArrayList { "Reactor", "Column" },
                CoverPage = new CoverPageOptions { CustomLogo = "" },
                ReportOrder = new ArrayList()
            };
            string report = null;
            Samples.RunSta(() => report = new PhaReportGenerator().GenerateReport(study, options, Worker(new List<string>())));

            Assert.NotNull(report);
            string text = Samples.PdfText(new PdfReader(report));
            Assert.Contains("NoFlowReactor", text);
            Assert.Contains("NoFlowColumn", text);
            File.Delete(report);
        }

        [Fact]
        public void RiskMatrixIsBuiltFromItsSheetOrLeavesNoPartialFile()
        {
            string dir = Samples.NewFolder();
            string study = Samples.PhaGlobalStudy(dir);
            var options = new PHAReportOptions
            {
                NodesToPrint = new ArrayList { "Reactor" },
                CoverPage = new CoverPageOptions { CustomLogo = "" },
                ReportOrder = new ArrayList(),
                IncludeRiskMatrix = true,
                RiskMatrix = new RiskMatrixOptions { Title = "Risk", Description = "" },
                riskMatrixPdf = Path.Combine(dir, "RiskMatrix.pdf")
            };
            string report = null;
            Samples.RunSta(() => report = new PhaReportGenerator().GenerateReport(study, options, Worker(new List<string>())));

            Assert.NotNull(report);
            // The first study has no risk ranking sheet, so the report is still written but no
            // matrix file may be left behind.
            Assert.False(File.Exists(options.riskMatrixPdf));
            File.Delete(report);

            // With its sheet the matrix is built, an empty consequence range cell and all
            // likelihood rows included.
            study = Samples.PhaGlobalStudy(Samples.NewFolder(), riskRanking: true);
            // The same options object is reused, so the matrix is written to RiskMatrix.pdf in the
            // first folder even though this study lies in a new one.
            Samples.RunSta(() => report = new PhaReportGenerator().GenerateReport(study, options, Worker(new List<string>())));
            string text = Samples.PdfText(new PdfReader(options.riskMatrixPdf));
            Assert.Contains("Fatality", text);
            Assert.Contains("Frequent", text);
            File.Delete(report);
        }

        [Fact]
        public void OverallAttendanceListsAttendeesEnteredWithoutSession()
        {
            string dir = Samples.NewFolder();
            string study = Samples.PhaGlobalStudy(dir);
            using (var book = new XLWorkbook(study))
            {
                // Rows 1 and 2 fill only columns 2, 5 and 9, with a name, 'Full' and the node
                // Reactor.
                var attendees = book.AddWorksheet("attendees");
                attendees.Cell(1, 2).Value = "Ann";
                attendees.Cell(2, 2).Value = "Bob";
                foreach (int row in new[] { 1, 2 })
                {
                    attendees.Cell(row, 5).Value = "Full";
                    attendees.Cell(row, 9).Value = "Reactor";
                }
                // Saving and disposing the workbook before generating lets the generator read the
                // added sheet from the file.
                book.Save();
            }
            string overall = Path.Combine(dir, "Overall.pdf");
            // ReportOrder lists the overall attendance file, and the checks read the main report,
            // so the summary has to be merged into it.
            var options = new PHAReportOptions
            {
                NodesToPrint = new ArrayList { "Reactor" },
                CoverPage = new CoverPageOptions { CustomLogo = "" },
                IncludeOverallAttendance = true,
                overallAttendancePdf = overall,
                ReportOrder = new ArrayList { new PageCorrespondance { Title = "Overall Attendance", Tag = "OverallAttendance", FileName = overall } }
            };
            string report = null;
            Samples.RunSta(() => report = new PhaReportGenerator().GenerateReport(study, options, Worker(new List<string>())));

            string text = Samples.PdfText(new PdfReader(report));
            Assert.Contains("Overall Attendance Sheet Summary", text);
            // Bob, on the second row, must be listed as well as the sheet's title.
            Assert.Contains("Bob", text);
            File.Delete(report);
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using iTextSharp.text.pdf;
using PHAReportGenerator;
using Xunit;

namespace PHA.Tests
{
    /// <summary>The PHAGlobal tab's jobs: node list of a study workbook, then its PDF report.</summary>
    public class PhaReportGeneratorTests
    {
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

            Assert.Equal(new[] { "Reactor", "Column" }, nodes.ToArray());
        }

        [Fact]
        public void WorkbookWithoutNodeFlagSheetGivesNoNodeList()
        {
            string study = Samples.PhaGlobalStudy(Samples.NewFolder(), withNodeFlags: false);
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
            Assert.Contains("Generating report for Column...", progress);
            var reader = new PdfReader(report);
            string text = Samples.PdfText(reader);
            Assert.Contains("NoFlowReactor", text);
            Assert.Contains("NoFlowColumn", text);
            Assert.Contains(@"Assessment Type: HAZOP \(Revision1\)", text);
            Assert.Contains(reader.NumberOfPages + " of " + reader.NumberOfPages, text);
            Assert.True(reader.NumberOfPages >= 3);
            File.Delete(report);
        }
    }
}

/*
 * Runs the static Reporter on .phag projects made by Samples.PsmProProject. GetNodesList loads the
 * project and sets Reporter.Team and Reporter.MOC. Reporter.options is then filled with sections,
 * CreateReportPDF writes the PDF, and EncryptPDF rewrites that file with ad pages added. Because
 * Reporter keeps its state in static members, each test loads its project again before doing
 * anything else.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using calnoVio.PHAGlobal;
using calnoVio.PHAGlobal.Abstraction;
using calnoVio.PHAGlobal.HelperClasses;
using iTextSharp.text.pdf;
using Xunit;

namespace PHA.Tests
{
    /// <summary>The PSMPro tab's jobs: load a .phag project, build its PDF, post-process it.</summary>
    public class ReporterTests
    {
        [Fact]
        public void ProjectLoadsAndItsReportIsBuiltAndEncrypted()
        {
            string dir = Samples.NewFolder();
            string project = Samples.PsmProProject(dir);
            string output = Path.Combine(dir, "Plant.pdf");
            int pages = 0;
            Samples.RunSta(() =>
            {
                // Loading the project gives its two nodes and reads the study's flags, with Team
                // set and MOC not set.
                Assert.Equal(new[] { "Reactor", "Column" }, Reporter.GetNodesList(project));
                Assert.True(Reporter.Team);
                Assert.False(Reporter.MOC);

                Reporter.options = new Reporter.ReportOptions
                {
                    outputFilename = output,
                    AllColumns = true,
                    Paperoptions = new Reporter.PaperOptions { PaperWidth = 1100, PaperHeight = 850, TOCFontSize = "10", CoverPageFontSize = "10" }
                };
                // Each node goes into options.nodes and also into Sections as a Node section.
                foreach (string node in new[] { "Reactor", "Column" })
                {
                    Reporter.options.nodes.Add(node);
                    Reporter.options.Sections.Add(new Reporter.ReportSection { Section = node, SectionType = Enumerations.ReportSectionType.Node });
                }
                var status = new TextBox();
                Reporter.CreateReportPDF(ref status);

                var reader = new PdfReader(output);
                pages = reader.NumberOfPages;
                string text = Samples.PdfText(reader);
                Assert.Contains("NoFlowReactor", text);
                Assert.Contains("NoFlowColumn", text);
                // The exported outline must hold a Column bookmark whose GoTo destination begins
                // with page 3.
                Assert.Contains("<Title Page=\"3 XYZ 0 10000 0\" Action=\"GoTo\" >Column</Title>", Bookmarks(reader));
                // The reader is closed before EncryptPDF writes the encrypted version to the same
                // path.
                reader.Close();

                // The ad list is XML naming one ad, whose file is a PDF made by Samples.AdPdf.
                Reporter.EncryptPDF(output, "<?xml version=\"1.0\"?><ads><list><ad><file>" + Samples.AdPdf(dir) + "</file></ad></list></ads>");
            });

            var encrypted = new PdfReader(output);
            Assert.True(encrypted.IsEncrypted());
            // One listed ad gives one page more than the report had before encryption.
            Assert.Equal(pages + 1, encrypted.NumberOfPages);
            string encryptedText = Samples.PdfText(encrypted);
            Assert.Contains("Generated with lanneTec", encryptedText);
            Assert.Contains("AdvertPage", encryptedText);
        }

        [Fact]
        public void OnePageReportGetsItsAdAndIsEncrypted()
        {
            string dir = Samples.NewFolder();
            string project = Samples.PsmProProject(dir);
            // A PDF made by Samples.AdPdf serves as the report here.
            string report = Samples.AdPdf(Samples.NewFolder());
            Samples.RunSta(() =>
            {
                // The returned node list is unused; the call is made to load the project into
                // Reporter.
                Reporter.GetNodesList(project);
                Reporter.EncryptPDF(report, "<?xml version=\"1.0\"?><ads><list><ad><file>" + Samples.AdPdf(dir) + "</file></ad></list></ads>");
            });

            var encrypted = new PdfReader(report);
            Assert.True(encrypted.IsEncrypted());
            // The one report page plus the single listed ad page gives 2 pages.
            Assert.Equal(2, encrypted.NumberOfPages);
        }

        private static string Bookmarks(PdfReader reader)
        {
            // SimpleBookmark exports the outline as UTF-8 XML that is not limited to ASCII, so the
            // test can match a bookmark as text.
            var xml = new StringWriter();
            SimpleBookmark.ExportToXml(SimpleBookmark.GetBookmark(reader), xml, "UTF-8", false);
            return xml.ToString();
        }

        [Fact]
        public void RiskMatrixWithARepeatedLikelihoodRangeIsPrinted()
        {
            string dir = Samples.NewFolder();
            string project = Samples.PsmProProject(dir, riskRanges: true);
            string output = Path.Combine(dir, "Plant.pdf");
            Samples.RunSta(() =>
            {
                Reporter.GetNodesList(project);
                Reporter.options = new Reporter.ReportOptions
                {
                    outputFilename = output,
                    RM = true,
                    RiskMatrixoptions = new Reporter.RiskMatrixOptions { Title = "PlantRisk", Description = "", Font = "Helvetica", FontSize = 10 },
                    Paperoptions = new Reporter.PaperOptions { PaperWidth = 1100, PaperHeight = 850, TOCFontSize = "10", CoverPageFontSize = "10" }
                };
                // The risk matrix section takes the translated frmR1Matrix string as its title and
                // is marked as RiskMatrix, alongside RM = true in the options.
                Reporter.options.Sections.Add(new Reporter.ReportSection { Section = calnoVio.PHAGlobal.Classes.Translation.GetString("frmR1Matrix"), SectionType = Enumerations.ReportSectionType.RiskMatrix });
                var status = new TextBox();
                Reporter.CreateReportPDF(ref status);

                string text = Samples.PdfText(new PdfReader(output));
                Assert.Contains("Occasional", text);
                Assert.Contains("Fatality", text);
            });
        }

        [Fact]
        public void RiskLevelIsTheMatrixLetterOfConsequenceAndLikelihood()
        {
            string project = Samples.PsmProProject(Samples.NewFolder());
            Samples.RunSta(() =>
            {
                Reporter.GetNodesList(project);
                // After UpdateRiskLevel(null), cell [0, 4] of the loaded study's Column sheet must
                // show the matrix letter C.
                RiskLevel.UpdateRiskLevel(null);
                Assert.Equal("C", GlobalClasses.CurrentStudy.book.Worksheets["Column"][0, 4].DisplayText);
            });
        }
    }
}

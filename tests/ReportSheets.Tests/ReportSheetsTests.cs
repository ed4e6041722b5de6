using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using calnoVio.DBObj;
using calnoVio.Report.Reports.Charts.ChartVM;
using calnoVio.ScObj;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using ScObj.Tests;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace ReportSheets.Tests
{
    /// <summary>
    /// What runs here of the report sheets: the Word report of the MainForm screen and the data
    /// series of a chart, from projects made through DBManager.
    /// </summary>
    public class ReportSheetsTests
    {
        /// <summary>
        /// Vessels V1 and V2; V1 is protected through piping PID1 by PRV1, and scenario SC1 is on
        /// V1 through PID1.
        /// </summary>
        private static string MakeProject()
        {
            DBManager db = DBManager.CreateNew(Installation.NewProjectPath());
            db.SetVarEntry("V1.V", 0, "V1");
            db.SetVarEntry("V2.V", 0, "V2");
            db.SetVarEntryDesc("V1.vessel.i.pidlink.0", "PID1");
            db.SetVarEntry("V1.vessel.i.Vol", 12.5, "Volume");
            db.SetVarEntryDesc("V1.vessel.i.Tag", "Feed drum");
            db.SetVarEntry("PID1.PID", 0, "PID1");
            db.SetVarEntry("PID1.pid.uop0", 0, "PRV1");
            db.SetVarEntry("PID1.pid.uop0.Type", 0, "PRV");
            db.SetVarEntry("PRV1.PRV", 0, "PRV1");
            db.SetVarEntry("PRV1.prv.i.Pset", 1e6, "Pset");
            db.SetVarEntry("SC1.SC", 0, "SC1");
            db.SetVarEntryDesc("SC1.scenario.i.Vessel", "V1");
            db.SetVarEntryDesc("SC1.scenario.i.Piping", "PID1");
            db.SaveFile();
            return db.FileName;
        }

        private static BackgroundWorker Background()
        {
            return new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        }

        /// <summary>
        /// The fatality contours of a gas flame jet: the count and the percentages come from the
        /// thermal scenario that the scenario names, the contours from the level's own entries.
        /// </summary>
        [Fact]
        public void FatalityChartSeriesComeFromTheLinkedThermalScenario()
        {
            DBManager db = DBManager.CreateNew(Installation.NewProjectPath());
            db.SetVarEntryDesc("SC1.scenario.i.Thm", "TH1");
            db.SetVarEntry("TH1.thermal.i.nfat", 2, "nfat");
            db.SetArray("TH1.thermal.i.fatality", new List<double> { 0.01, 0.5 }, "fatality");
            db.SetArray("SC1.scenario.gfjet.o.Y2.dw.0", new List<double> { 0, 10, 20 }, "dw");
            db.SetArray("SC1.scenario.gfjet.o.Y2.cw.0", new List<double> { 0, 4, 0 }, "cw");
            db.SetArray("SC1.scenario.gfjet.o.Y2.dw.1", new List<double> { 0, 5 }, "dw");
            db.SetArray("SC1.scenario.gfjet.o.Y2.cw.1", new List<double> { 0, 1 }, "cw");
            db.SaveFile();
            SuperHelper.SetDb(db.FileName);

            var chart = new FatalityChartVM(Fatality.Protected, "SC1", "gfjet");
            var contours = chart.GetFatalityPoints(Fatality.Protected);

            Assert.Equal(new[] { "1%", "50%" }, chart.GetFatalityValues());
            Assert.Equal(2, contours.Count);
            Assert.Equal(new[] { 0.0, 4, 0 }, contours[0].Select(p => p.Y));
            Assert.Equal(new[] { 0.0, 5 }, contours[1].Select(p => p.X));
        }

        /// <summary>
        /// The template has a tag in the body, the header and a fixed tag, and two device tables:
        /// the PSV table stays (PRV1 is on the scenario), the rupture disk table goes.
        /// </summary>
        [Fact]
        public void WordReportReplacesTheTagsAndDropsTheTablesOfAbsentDevices()
        {
            string template = Path.Combine(Installation.Root, "Template.docx");
            using (var doc = WordprocessingDocument.Create(template, WordprocessingDocumentType.Document))
            {
                var main = doc.AddMainDocumentPart();
                var header = main.AddNewPart<HeaderPart>();
                header.Header = new W.Header(Paragraph("Vessel <-Vessel_Name.V.Text/>"));
                main.Document = new W.Document(new W.Body(
                    Paragraph("Scenario [Scenario_Connectivity]: <-Vessel_Name.vessel.i.Tag.Text/>, volume <-Vessel_Name.vessel.i.Vol.Value/>"),
                    Paragraph("Set at <-PRV_Name.prv.i.Pset.Value/>"),
                    Table("PSV"),
                    Table("RUPTURE DISK"),
                    new W.Paragraph(),
                    new W.SectionProperties(new W.HeaderReference { Type = W.HeaderFooterValues.Default, Id = main.GetIdOfPart(header) })));
            }
            string outDir = Path.Combine(Installation.Root, "word");
            Directory.CreateDirectory(outDir);

            string result = new calnoVio.WordReportGenerator.WordReportGenerator().GenerateWordReport(new List<string> { MakeProject() }, outDir,
                new List<object> { "SC1" }, template, Background(), new DoWorkEventArgs(null));

            Assert.Equal("OK", result);
            using (var doc = WordprocessingDocument.Open(Path.Combine(outDir, "SC1.docx"), false))
            {
                var body = doc.MainDocumentPart.Document.Body;
                var paragraphs = body.Elements<W.Paragraph>().Select(p => p.InnerText).ToList();
                Assert.Equal("Scenario SC1: Feed drum, volume 12.5", paragraphs[0]);
                Assert.Equal("Set at 1000000.000", paragraphs[1]);
                Assert.Equal(new[] { "PSVN/A" }, body.Elements<W.Table>().Select(t => t.InnerText));
                Assert.Equal("Vessel V1", doc.MainDocumentPart.HeaderParts.Single().Header.InnerText);
            }
        }

        /// <summary>
        /// A template with no device tags leaves [Discharge_To] without a value, and a vessel note
        /// of 300 characters takes the long-value path for [Vessel_Notes], which the template lacks.
        /// </summary>
        [Fact]
        public void WordReportKeepsTheBodyWhenALongValueHasNoTag()
        {
            string project = MakeProject();
            var db = new DBManager(project);
            db.SetVarEntry("V1.vessel.i.MaxNotes", 1, "MaxNotes");
            db.SetVarEntryDesc("V1.vessel.i.note.0", new string('n', 300));
            db.SaveFile();
            string template = Path.Combine(Installation.Root, "Plain.docx");
            using (var doc = WordprocessingDocument.Create(template, WordprocessingDocumentType.Document))
            {
                doc.AddMainDocumentPart().Document = new W.Document(new W.Body(Paragraph("Scenario [Scenario_Connectivity]")));
            }
            string outDir = Path.Combine(Installation.Root, "plain");
            Directory.CreateDirectory(outDir);

            new calnoVio.WordReportGenerator.WordReportGenerator().GenerateWordReport(new List<string> { project }, outDir,
                new List<object> { "SC1" }, template, Background(), new DoWorkEventArgs(null));

            using (var doc = WordprocessingDocument.Open(Path.Combine(outDir, "SC1.docx"), false))
            {
                Assert.Equal("Scenario SC1", doc.MainDocumentPart.Document.Body.InnerText);
            }
        }

        private static W.Paragraph Paragraph(string text)
        {
            return new W.Paragraph(new W.Run(new W.Text(text) { Space = SpaceProcessingModeValues.Preserve }));
        }

        private static W.Table Table(string title)
        {
            return new W.Table(new W.TableRow(new W.TableCell(Paragraph(title))), new W.TableRow(new W.TableCell(Paragraph("N/A"))));
        }
    }
}

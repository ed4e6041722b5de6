/*
 * Drives the report viewer end to end. Start-up tests run the program's Main by reflection, either
 * directly for a mode that returns (XPS to PDF) or on a background STA thread until the main form
 * appears, and then check the static Global values the start-up left behind. Other tests build the
 * main form or a dialog directly, set its private controls and collections through Field and Call,
 * and press its buttons. Each test instance gets its own temp folder, into which MakeProject
 * writes a small project file. Global and the model table are static and persist between tests, so
 * each test resets what it asserts on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using calnoVio.DBObj;
using calnoVio.ReportCommon;
using WinFormReport;
using WinFormReport.Controls;
using WinFormReport.Forms;
using WinFormReport.lanneTec;
using Xunit;

namespace WinForm.Tests
{
    /// <summary>The viewer's start modes, settings, project dialogs and graph options, under Xvfb.</summary>
    public class ViewerTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance, so tests running one after another never share project or job
        /// files; Dispose removes it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "WinForm.Tests." + Guid.NewGuid().ToString("N"));

        public ViewerTests()
        {
            Directory.CreateDirectory(dir);
            // Global is static and outlives each test, so every test starts with a new layout
            // object in it before any viewer or dialog is made.
            WinFormReport.Helpers.Global.layout = new ioLayout.ClsUI();
        }

        public void Dispose()
        {
            // Deletion errors, such as a file the viewer still holds open, are swallowed so that
            // cleanup never fails a test.
            try { Directory.Delete(dir, true); } catch { }
        }

        /// <summary>
        /// Reads a private instance field by its exact name; with a wrong name GetField returns
        /// null and the test fails with a NullReferenceException.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        /// <summary>
        /// Picks the private overload whose parameter types equal the runtime types of args.
        /// Because of this, args may not hold null, passing new object() selects an overload taking
        /// object, and passing no args selects the parameterless one.
        /// </summary>
        private static object Call(object owner, string name, params object[] args) =>
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null,
                args.Select(a => a.GetType()).ToArray(), null).Invoke(owner, args);

        /// <summary>The viewer fills a static model table when it is made; one viewer is made per run, so each test starts it empty.</summary>
        private static void ForgetEarlierViewer() => lanneTecMainForm.modelNameSelection.Clear();

        /// <summary>
        /// Main is static and non-public on WinFormReport.Program; its int return value is the exit
        /// code, 0 for a successful XPS conversion.
        /// </summary>
        private static int RunMain(params string[] args) =>
            (int)typeof(lanneTecMainForm).Assembly.GetType("WinFormReport.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });

        /// <summary>
        /// Runs the program on its own thread until its viewer is up, then closes the viewer. Under
        /// Mono the start-up check of a listed project cannot run (no WPF), and a service run that
        /// ends itself then may leave the thread waiting; it is a background thread.
        /// </summary>
        private static void RunViewer(params string[] args)
        {
            ForgetEarlierViewer();
            // WinForms needs a single-threaded apartment, and a background thread cannot keep the
            // test process alive if Main never returns.
            var thread = new System.Threading.Thread(() => RunMain(args)) { IsBackground = true };
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            lanneTecMainForm viewer = null;
            // Polls every 100 ms for up to 600 rounds, about a minute; the loop also stops as soon
            // as the viewer is found or Join reports that the thread has ended.
            for (int i = 0; i < 600 && viewer == null && !thread.Join(100); i++)
                viewer = Application.OpenForms.OfType<lanneTecMainForm>().FirstOrDefault();
            Assert.NotNull(viewer);
            // The form belongs to the other thread, so Close is queued onto its message loop
            // instead of being called here; the final Join waits at most ten seconds for Main to
            // return.
            viewer.BeginInvoke(new Action(viewer.Close));
            thread.Join(10000);
        }

        /// <summary>A project with two scenarios on one vessel, the first with results of two models.</summary>
        private string MakeProject()
        {
            var path = Path.Combine(dir, "Plant.cor");
            var db = DBManager.CreateNew(path);
            // Both scenarios get their name entry and vessel V1; S2's vessel is then overwritten
            // with DEFAULT, so only V1 counts as a vessel.
            foreach (var sc in new[] { "S1", "S2" })
            {
                db.SetVarEntry(sc + ".SC", 0, sc);
                db.SetVarEntry(sc + ".scenario.i.Vessel", 0, "V1");
            }
            db.SetVarEntry("S2.scenario.i.Vessel", 0, "DEFAULT");
            // The TimeStamp outputs of iflow and lflow give S1 its two models; S2 has none, as the
            // model dialog test expects.
            db.SetVarEntry("S1.scenario.iflow.o.TimeStamp", 1, "t");
            db.SetVarEntry("S1.scenario.lflow.o.TimeStamp", 1, "t");
            db.SaveFile();
            return path;
        }

        [Fact]
        public void XpsModeConvertsEachFixedPageAndReturnsWithoutTheViewer()
        {
            // Builds a minimal XPS package by hand. The root relationship points to one fixed
            // document sequence, which holds one document of two pages: the first with one line of
            // text, the second landscape.
            var xps = Path.Combine(dir, "in.xps");
            using (var zip = ZipFile.Open(xps, ZipArchiveMode.Create))
            {
                void Add(string name, string text)
                {
                    using (var w = new StreamWriter(zip.CreateEntry(name).Open())) w.Write(text);
                }
                Add("_rels/.rels", "<Relationships xmlns='http://schemas.openxmlformats.org/package/2006/relationships'><Relationship Type='http://schemas.microsoft.com/xps/2005/06/fixedrepresentation' Target='/FixedDocSeq.fdseq' Id='R0'/></Relationships>");
                Add("FixedDocSeq.fdseq", "<FixedDocumentSequence xmlns='http://schemas.microsoft.com/xps/2005/06'><DocumentReference Source='Documents/1/FixedDoc.fdoc'/></FixedDocumentSequence>");
                Add("Documents/1/FixedDoc.fdoc", "<FixedDocument xmlns='http://schemas.microsoft.com/xps/2005/06'><PageContent Source='Pages/1.fpage'/><PageContent Source='Pages/2.fpage'/></FixedDocument>");
                Add("Documents/1/Pages/1.fpage", "<FixedPage xmlns='http://schemas.microsoft.com/xps/2005/06' Width='816' Height='1056'><Glyphs OriginX='96' OriginY='96' FontRenderingEmSize='16' UnicodeString='Report'/></FixedPage>");
                Add("Documents/1/Pages/2.fpage", "<FixedPage xmlns='http://schemas.microsoft.com/xps/2005/06' Width='1056' Height='816'/>");
            }
            var pdf = Path.Combine(dir, "out.pdf");

            // Main returns the exit code here, on the test thread, so the conversion is finished
            // before the PDF is read.
            Assert.Equal(0, RunMain("-XPS", xps, pdf, "0"));

            var reader = new iTextSharp.text.pdf.PdfReader(pdf);
            Assert.Equal(2, reader.NumberOfPages);
            // XPS sizes are in 1/96 inch and PDF sizes in points of 1/72 inch, so the landscape
            // page's width of 1056 becomes 1056 × 72 / 96 = 792.
            Assert.Equal(792f, reader.GetPageSize(2).Width, 1);
            reader.Close();
        }

        [Fact]
        public void JobFileLinesLandInTheGlobalsBeforeTheViewerStarts()
        {
            // Written beside Application.StartupPath, which here is the test host's folder.
            File.WriteAllText(Path.Combine(Application.StartupPath, "userinfo.txt"), "Tester");
            var project = MakeProject();
            var job = Path.Combine(dir, "run1.job");
            File.WriteAllLines(job, new[] { project, dir, "bank.ID", "bank.TPP", "Title", "Plant.pdf", "PS flow", "PS page", "PFD flow", "PFD page", "Fault", "3", "4", "5" });

            RunViewer(job);

            // A job run deletes its job file and marks the program as a service run.
            Assert.False(File.Exists(job));
            Assert.True(WinFormReport.Helpers.Global.isService);
            Assert.Equal(dir, WinFormReport.Helpers.Global.outputDir);
            Assert.Equal("bank.TPP", WinFormReport.Helpers.Global.tBankPath);
            Assert.Equal("Title", WinFormReport.Helpers.Global.title);
            // The graph config path is the job file's path with its extension changed to .config.
            Assert.Equal(Path.Combine(dir, "run1.config"), WinFormReport.Helpers.Global.graphconfigFile);
            Assert.Equal("PFD page", global::Helpers.Global.PFDDiagramNameOnly);
            // The fault diagram's page-only name is read from the same line as its name.
            Assert.Equal("Fault", global::Helpers.Global.FaultDiagramNameOnly);
            Assert.Equal("5", global::Helpers.Global.strSelNumCompoundsM2p);
        }

        [Fact]
        public void ShortJobFileIsLoggedAndTheViewerStillStarts()
        {
            File.WriteAllText(Path.Combine(Application.StartupPath, "userinfo.txt"), "Tester");
            WinFormReport.Helpers.Global.title = "";
            var job = Path.Combine(dir, "short.job");
            File.WriteAllLines(job, new[] { MakeProject(), dir, "bank.ID" });

            RunViewer(job);

            // The lines read before the missing fourth one are kept; the title line is never reached.
            Assert.False(File.Exists(job));
            Assert.Equal("bank.ID", WinFormReport.Helpers.Global.iBankPath);
            Assert.Equal("", WinFormReport.Helpers.Global.title);
        }

        [Fact]
        public void IoxJobCopiesBanksAndListsTheProjectsOfItsCorList()
        {
            var project = MakeProject();
            var second = Path.Combine(dir, "Second.cor");
            File.Copy(project, second);
            var bank = Path.Combine(dir, "bank.ID");
            File.WriteAllText(bank, "id");
            var job = Path.Combine(dir, "export.ioxpress");
            File.WriteAllLines(job, new[] { "export", "", "user", "password", "url", "false", bank, Path.Combine(dir, "missing.TPP") });
            // The project list sits beside the job, under the job's base name with .cors. Each
            // entry is path*name*id, and the blank line between them yields no project.
            File.WriteAllLines(Path.Combine(dir, "export.cors"), new[] { project + "*Plant*11", "", second + "*Second*12" });

            RunViewer("-iox", job);
            // arrProjectNames and arrProjectIds are non-generic collections, hence Cast<string>.
            var names = WinFormReport.Helpers.Global.arrProjectNames.Cast<string>().ToList();
            var ids = WinFormReport.Helpers.Global.arrProjectIds.Cast<string>().ToList();

            Assert.Equal(new[] { "Plant", "Second" }, names);
            Assert.Equal(new[] { "11", "12" }, ids);
            // The bank that exists is copied into the work folder under a new name; the missing one keeps its path.
            Assert.Equal(".ID", Path.GetExtension(WinFormReport.Helpers.Global.iBankPath));
            Assert.Equal("id", File.ReadAllText(WinFormReport.Helpers.Global.iBankPath));
            Assert.Equal(Path.Combine(dir, "missing.TPP"), WinFormReport.Helpers.Global.tBankPath);
        }

        [Fact]
        public void SettingsSavedByTheViewerAreLoadedBack()
        {
            var outDir = Path.Combine(dir, "out");
            Directory.CreateDirectory(outDir);
            var project = MakeProject();
            ForgetEarlierViewer();
            using (var viewer = new lanneTecMainForm())
            {
                // Every saved value is set away from the form's starting state, saved, then reset
                // before loading. This way each assertion shows a value that LoadState restored
                // rather than one left over.
                Field<SortedSet<string>>(viewer, "_inputFileSet").Add(project);
                Field<List<string>>(viewer, "_outputDirList").Add(outDir);
                Field<CheckBox>(viewer, "chkOverpressure").Checked = true;
                Field<CheckBox>(viewer, "chkFull").Checked = false;
                Call(viewer, "SaveState");

                Field<SortedSet<string>>(viewer, "_inputFileSet").Clear();
                Field<List<string>>(viewer, "_outputDirList").Clear();
                Field<CheckBox>(viewer, "chkOverpressure").Checked = false;
                Field<CheckBox>(viewer, "chkFull").Checked = true;
                // The bool argument makes Call pick the LoadState(bool) overload.
                Call(viewer, "LoadState", true);

                Assert.Equal(new[] { project }, Field<ListBox>(viewer, "listFiles").Items.Cast<string>());
                Assert.Equal(outDir, Field<ComboBox>(viewer, "cmbDir").Text);
                Assert.True(Field<CheckBox>(viewer, "chkOverpressure").Checked);
                Assert.False(Field<CheckBox>(viewer, "chkFull").Checked);
            }
        }

        [Fact]
        public void ObjectDialogsListScenariosOrTheirVesselsFromTheProject()
        {
            var project = MakeProject();
            // The same project yields scenario names in scenario mode and vessel names in
            // equipment mode.
            using (var scenarios = new ObjectFilterForm(project, ReportMethodEnum.ScenarioBased))
            using (var vessels = new ObjectFilterForm(project, ReportMethodEnum.EquipmentBased))
            {
                scenarios.Show();
                Assert.Equal(new[] { "S1", "S2" }, Field<CheckedListBox>(scenarios, "lstObjects").Items.Cast<string>());
                // DEFAULT means no vessel.
                Assert.Equal(new[] { "V1" }, Field<CheckedListBox>(vessels, "lstObjects").Items.Cast<string>());

                // Checking index 1 picks S2; OK fills SelectedList with the checked items only.
                Field<CheckedListBox>(scenarios, "lstObjects").SetItemChecked(1, true);
                Field<Button>(scenarios, "btnOK").PerformClick();
                Assert.Equal(new object[] { "S2" }, scenarios.SelectedList);
            }
        }

        [Fact]
        public void ModelDialogReturnsTheCheckedModelsOfEachScenario()
        {
            using (var dlg = new ModelFilterForm(MakeProject()))
            {
                dlg.Show();
                var tree = Field<TreeView>(dlg, "treeModels");
                // Model nodes are keyed by name under their scenario node and come from the
                // TimeStamp outputs set in MakeProject.
                Assert.Equal(new[] { "iflow", "lflow" }, tree.Nodes["S1"].Nodes.Cast<TreeNode>().Select(n => n.Name));
                Assert.Empty(tree.Nodes["S2"].Nodes);

                tree.Nodes["S1"].Nodes["lflow"].Checked = true;
                Field<Button>(dlg, "btnOK").PerformClick();

                // Only scenarios with a checked model appear, so S2 gives no entry and S1's pair
                // lists just lflow.
                var selected = Assert.IsType<Tuple<string, List<string>>>(Assert.Single(dlg.SelectedList));
                Assert.Equal("S1", selected.Item1);
                Assert.Equal(new[] { "lflow" }, selected.Item2);
            }
        }

        [Fact]
        public void ContentDialogKeepsTheNewOrderAndTheSelectionBitsOfTheListedSections()
        {
            // Sections 0 and 2 selected; bit 5 belongs to a section that is not listed.
            using (var dlg = new lanneTecContentFilterForm(new[] { 0, 1, 2 }, 0b100101, false, false, false, null))
            {
                dlg.Show();
                var list = Field<CheckedListBox>(dlg, "lstSections");
                list.SelectedIndex = 2;
                Field<Button>(dlg, "btnMoveUp").PerformClick();
                list.SetItemChecked(2, true);
                list.SetItemChecked(0, false);
                Field<Button>(dlg, "btnOK").PerformClick();

                // Moving index 2 up gives the order 0, 2, 1; then index 2 (section 1) is checked
                // and index 0 (section 0) unchecked. Listed sections 1 and 2 set bits 1 and 2, and
                // bit 5 of the unlisted section passes through unchanged, giving 0b100110.
                Assert.Equal(new[] { 0, 2, 1 }, dlg.SequenceArray);
                Assert.Equal(0b100110, dlg.NodesSelection);
            }
        }

        [Fact]
        public void IoAuditorReportIsGivenItsAdAndEncryptedBeforeAnyStudyIsOpened()
        {
            string audit = Path.Combine(dir, "Audit2.xlsx");
            using (var book = new ClosedXML.Excel.XLWorkbook())
            {
                // The attNod sheet's first cell names the Valves sheet, which holds a header row
                // and one Regulatory finding.
                book.AddWorksheet("attNod").Cell(1, 1).Value = "Valves";
                var sheet = book.AddWorksheet("Valves");
                sheet.Cell(1, 1).Value = "Finding";
                sheet.Cell(1, 2).Value = "Category";
                sheet.Cell(2, 1).Value = "ValveTestOverdue";
                sheet.Cell(2, 2).Value = "Regulatory";
                book.SaveAs(audit);
            }
            // The ads are looked up beside the program, here the test host.
            string images = Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Images")).FullName;
            // Overwrites any copy left by an earlier run.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images", "ad_blank.pdf"), Path.Combine(images, "ad_blank.pdf"), true);
            // The work folder is the one beside the program that asks for it.
            string pdf = Path.Combine(Path.GetDirectoryName(typeof(lanneTecMainForm).Assembly.Location), "Files", "Audit2.pdf");
            int pages;
            ForgetEarlierViewer();
            using (var viewer = new lanneTecMainForm())
            {
                Field<ListBox>(viewer, "lstioAuditor").Items.Add(audit);
                // Both work methods are called directly, so they run on the test thread and finish
                // before the next line. new object() is the argument that Call matches against an
                // object parameter.
                Call(viewer, "DoRealGetioAuditorNodesListWork", new object());
                Field<RadioButton>(viewer, "optioAuditorAllSheetsAtOnce").Checked = true;
                Field<CheckBox>(viewer, "chkioAuditorFindingsDetails").Checked = true;
                Field<CheckBox>(viewer, "chkioAuditorCategoryRegulatory").Checked = true;
                Call(viewer, "DoRealioAuditorWork", new workerParameters
                {
                    Sender = Field<System.ComponentModel.BackgroundWorker>(viewer, "bwioAuditorReport"),
                    Args = new System.ComponentModel.DoWorkEventArgs(null)
                });
                // The page count before encryption is the baseline. EncryptPDF, given the ad list
                // read from the report_ads.xml resource, encrypts the same file and adds one page.
                var report = new iTextSharp.text.pdf.PdfReader(pdf);
                pages = report.NumberOfPages;
                report.Close();
                calnoVio.PHAGlobal.Reporter.EncryptPDF(pdf, viewer.GetResourceTextFile("report_ads.xml"));
            }
            var reader = new iTextSharp.text.pdf.PdfReader(pdf);
            Assert.True(reader.IsEncrypted());
            Assert.Equal(pages + 1, reader.NumberOfPages);
            reader.Close();
        }

        [Fact]
        public void GraphSettingsShowOneBoxPerChartOfTheModelAndReturnTheCheckedOnes()
        {
            // Index of the chart model under test in GraphOptions and EnabledGraphOptions.
            const int liquidPool = 20;
            var options = new FixedReportOptions();
            // Bits 0 and 2 are stored as the checked charts.
            options.GraphOptions[liquidPool] = 0b101;
            using (var control = new GraphSettingControl1())
            {
                control.SetReportOptions(options);
                control.SetIndex(liquidPool);
                var boxes = Field<List<CheckBox>>(control, "checkboxList");

                ulong all = G.EnabledGraphOptions[liquidPool];
                // One check box per set bit of the enabled mask, counted over all 64 bits.
                Assert.Equal(Enumerable.Range(0, 64).Count(i => (all & (1UL << i)) != 0), boxes.Count);
                // Each box's Tag is its single-bit ulong mask, and its text is the chart name for
                // that bit.
                Assert.All(boxes, b => Assert.Equal(G.GetGraphName(liquidPool, (ulong)b.Tag), b.Text));
                // The stored mask comes back unchanged through the check boxes.
                Assert.Equal(0b101UL, control.GetGraphOptions());
            }
        }
    }
}

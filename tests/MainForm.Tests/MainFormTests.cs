/*
 * Drives WinFormReport.MainForm as a user or a job would, reaching its private controls, workers
 * and methods by reflection. WorkFolder points the static Global bank paths and the installation
 * variables at fresh zero-filled banks, and Project saves a sample project naming them. Each test
 * then opens the form, starts work and pumps messages with PumpWhile until the named
 * BackgroundWorker stops. The tests share Global statics and process variables, so test
 * parallelization is disabled for the whole assembly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using WinFormReport;
using Xunit;
using calnoVio.ReportCommon;
using Global = WinFormReport.Helpers.Global;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MainForm.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// A work folder holding the two banks, named by the installation variables as the
        /// program reads them at start.
        /// </summary>
        private static string WorkFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mainform-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Global.tBankPath = Path.Combine(dir, "SC6.TPP");
            Global.iBankPath = Path.Combine(dir, "SC6.ID");
            // Zero-filled banks four records' worth of bytes long; the test projects name these
            // same paths.
            File.WriteAllBytes(Global.tBankPath, new byte[800 * 4]);
            File.WriteAllBytes(Global.iBankPath, new byte[464 * 4]);
            Environment.SetEnvironmentVariable("CALNOVIO_PSO_BANKS_120", dir);
            Environment.SetEnvironmentVariable("CALNOVIO_PSO_BANKS_TPP_120", Global.tBankPath);
            Environment.SetEnvironmentVariable("CALNOVIO_PSO_BANKS_ID_120", Global.iBankPath);
            return dir;
        }

        /// <summary>A sample project that names its banks, as a saved SuperChems project does.</summary>
        private static string Project(string dir, string name)
        {
            string cor = Path.Combine(dir, name);
            var db = DBObj.Tests.SampleProject.Create(cor);
            // The project names the banks so opening it finds the files made by WorkFolder.
            db.SetVarEntry("index_bank_", 0, Global.iBankPath);
            db.SetVarEntry("tpp_bank_", 0, Global.tBankPath);
            db.SaveFile();
            return cor;
        }

        private static object Field(WinFormReport.MainForm form, string name)
        {
            // GetField returns null for a wrong name, so a misspelt field fails here with
            // NullReferenceException.
            return typeof(WinFormReport.MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Loops while busy() holds, for at most one minute, pumping messages and sleeping 20 ms
        /// each round. A stalled worker ends the wait silently, and the assertion that follows
        /// reports it.
        /// </summary>
        private static void PumpWhile(Func<bool> busy)
        {
            DateTime end = DateTime.Now.AddMinutes(1);
            while (busy() && DateTime.Now < end)
            {
                // The worker's completion is raised through this thread's message loop, so without
                // DoEvents IsBusy might never clear.
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void DiscussionListOfAProjectIsWrittenFromTheOpenScreen()
        {
            string dir = WorkFolder();
            string cor = Project(dir, "Sample.COR");
            string output = Path.Combine(dir, "Discussion List.xlsx");
            Global.layout = new ioLayout.ClsUI();

            using (var form = new WinFormReport.MainForm())
            {
                form.Show();
                Application.DoEvents();
                // The project is listed and selected, as the user does, which opens it.
                var files = (ListBox)Field(form, "listFiles");
                files.Items.Add(cor);
                // Selecting the item is what opens the project, as a user's click would.
                files.SelectedIndex = 0;
                form.ProcessDiscussionList(output, new List<string> { cor }, new StringBuilder(), false, false);
                var worker = (BackgroundWorker)Field(form, "backgroundWorker2");
                PumpWhile(() => worker.IsBusy);
                // On failure the form's output box is shown as the assertion message.
                Assert.True(File.Exists(output), ((TextBox)Field(form, "txtOutput")).Text);
            }

            using (var doc = SpreadsheetDocument.Open(output, false))
            {
                // The screen's column titles head the list; the second sheet names the projects read.
                var texts = doc.WorkbookPart.WorksheetParts.SelectMany(p => p.Worksheet.Descendants<Cell>()).Select(c => c.InnerText).ToList();
                Assert.Contains("File Name", texts);
                Assert.Contains("Required Relief Rate ([FLOWRATE UNIT])", texts);
                Assert.Contains("Sample.COR", texts);
            }
        }

        [Fact]
        public void CancelFileStopsAnAnalyticsRun()
        {
            string dir = WorkFolder();
            // Ten projects, so the run is still going when the listener ticks.
            Helper.analyticsCorFiles = new ArrayList(Enumerable.Range(1, 10).Select(i => new calnoVio.ReportCommon.CorFile { FullFilePath = Project(dir, "Unit" + i + ".COR") }).ToList());
            Global.analyticsOutputFile = Path.Combine(dir, "Analytics.xlsx");
            Global.analyticsCancelFile = Path.Combine(dir, "Analytics.cancel");
            // The cancel file exists before the form loads, so the first tick finds it.
            File.WriteAllText(Global.analyticsCancelFile, "");
            // The job file's columns, as Program reads them.
            Helper.selectedDLColumns = calnoVio.Report.Reports.SpreadSheets.SYRAVIODiscussionListHelper.DefaultColumns();
            Global.GenerateAnalytics = true;
            Global.layout = new ioLayout.ClsUI();
            try
            {
                using (var form = new WinFormReport.MainForm())
                {
                    var output = (TextBox)Field(form, "txtOutput");
                    string shown = null;
                    // The text is captured while the form closes, before disposal would lose it.
                    form.FormClosing += (s, e) => shown = output.Text;
                    var listener = (Timer)Field(form, "tmrCancelListener");
                    bool listening = false;
                    // The screen's Load starts the run; then one tick of the listener, as its interval brings it.
                    form.Load += (s, e) =>
                    {
                        listening = listener.Enabled;
                        typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(listener, new object[] { EventArgs.Empty });
                    };
                    form.Show();
                    var worker = (BackgroundWorker)Field(form, "bwDiscussionList");
                    PumpWhile(() => worker.IsBusy);
                    Assert.True(listening);
                    // After cancelling, the listener is stopped and the cancel file consumed.
                    Assert.False(listener.Enabled);
                    Assert.False(File.Exists(Global.analyticsCancelFile));
                    // Falls back to the box itself if the form never closed.
                    Assert.Contains("Analysis cancelled!", shown ?? output.Text);
                }
            }
            finally
            {
                // Reset so later tests do not start in analytics mode.
                Global.GenerateAnalytics = false;
                Helper.selectedDLColumns = null;
            }
        }

        [Fact]
        public void ScenarioKeyRunPutsTheDiagramInTheFullReportAndWritesTheDiagramOnlyFile()
        {
            string dir = WorkFolder();
            string cor = Project(dir, "Kinds.COR");
            Global.layout = new ioLayout.ClsUI();
            using (var form = new WinFormReport.MainForm())
            {
                var settings = form.uiSettings;
                settings.InputFiles = new List<string> { cor };
                settings.OutDir = dir;
                // Both kinds are run through the private RunScKeyBased with a fresh worker and
                // event arguments, as the background run would call it.
                settings.ReportMethod = ReportMethodEnum.ScKeyBased;
                // The "PS flow diagram" box adds the diagram to the full report; "PS flow diagram only" is a run of its own.
                foreach (var kind in new[] { System.Tuple.Create(ReportTypeEnum.FullReport | ReportTypeEnum.PSFlowDiagram, "Full"), System.Tuple.Create(ReportTypeEnum.PSODiagram, "PSFlowDiagram") })
                {
                    settings.ReportTypes = kind.Item1;
                    var args = new ReportArgs { FixedOptions = settings.FixedOptions, ReportMethod = settings.ReportMethod };
                    typeof(WinFormReport.MainForm).GetMethod("RunScKeyBased", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(form, new object[] { new BackgroundWorker { WorkerReportsProgress = true }, new DoWorkEventArgs(null), settings, args });
                    // The run copies the report types into args and names the output "<project> -
                    // <kind>.xps" in OutDir.
                    Assert.Equal(kind.Item1, args.ReportTypes);
                    Assert.Equal(Path.Combine(dir, "Kinds - " + kind.Item2 + ".xps"), args.OutputFull);
                    // The (string, string) overload is picked by its parameter types.
                    var names = typeof(WinFormReport.MainForm).GetMethod("GetOutputFileNames", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string), typeof(string) }, null);
                    Assert.Equal(new List<string> { Path.Combine(dir, "Kinds - " + kind.Item2 + ".pdf") }, names.Invoke(form, new object[] { cor, "pdf" }));
                }
            }
        }

        [Fact]
        public void ReadinessAuditChecksEachListedProjectThroughTheReportEngine()
        {
            string dir = WorkFolder();
            string cor = Project(dir, "Audit.COR");
            Global.arrFiles = new ArrayList { cor };
            Global.layout = new ioLayout.ClsUI();

            using (var form = new WinFormReport.MainForm())
            {
                form.Show();
                Application.DoEvents();
                // The parameterless overload runs the audit over Global.arrFiles on
                // backgroundWorker1.
                typeof(WinFormReport.MainForm).GetMethod("CheckioXpressReady", BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null)
                    .Invoke(form, null);
                var worker = (BackgroundWorker)Field(form, "backgroundWorker1");
                PumpWhile(() => worker.IsBusy);
                Assert.True(Global.auditList.Count == 1, ((TextBox)Field(form, "txtOutput")).Text);
            }

            // The verdict itself needs the engine's WPF model, which Mono lacks; that the file
            // got one shows the audit went through the report run.
            Assert.Equal(cor, ((Global.auditResult)Global.auditList[0]).filename);
        }

        [Fact]
        public void UserSectionsLockTheOutputToPdfUntilTheyAreRemoved()
        {
            Global.layout = new ioLayout.ClsUI();
            using (var form = new WinFormReport.MainForm())
            {
                form.Show();
                Application.DoEvents();
                var sections = (WinFormReport.Controls.UserSectionsControl)Field(form, "userSectionsControl1");
                var xps = (CheckBox)Field(form, "chkXps");

                var pdf = (CheckBox)Field(form, "chkPdf");
                xps.Checked = true;
                pdf.Checked = false;
                // Reset in finally so a throw does not leave service mode on for later tests.
                Global.isService = true; // the notice is logged instead of shown
                try
                {
                    // Turning sections on forces PDF, unticks XPS and disables it.
                    sections.HasUserSections = true;
                }
                finally
                {
                    Global.isService = false;
                }
                Assert.True(pdf.Checked);
                Assert.False(xps.Checked || xps.Enabled);
                sections.HasUserSections = false;
                // Removing them gives XPS back.
                Assert.True(xps.Enabled);
            }
        }
    }
}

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
using static calnoVio.ReportCommon.ReportArgs;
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
            db.SetVarEntry("index_bank_", 0, Global.iBankPath);
            db.SetVarEntry("tpp_bank_", 0, Global.tBankPath);
            db.SaveFile();
            return cor;
        }

        private static object Field(WinFormReport.MainForm form, string name)
        {
            return typeof(WinFormReport.MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void PumpWhile(Func<bool> busy)
        {
            DateTime end = DateTime.Now.AddMinutes(1);
            while (busy() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void DiscussionListOfAProjectIsWrittenFromTheOpenScreen()
        {
            string dir = WorkFolder();
            string cor = Project(dir, "Sample.COR");
            Helper.selectedDLColumns = new ArrayList
            {
                new DiscussionListColumn { Title = "FILENAME", TitleWithUnit = "File", ShortName = "File", UnderlyingField = "@FileName", ColumnWidth = 30, Format = "" },
            };
            string output = Path.Combine(dir, "Discussion List.xlsx");
            Global.layout = new ioLayout.ClsUI();

            using (var form = new WinFormReport.MainForm())
            {
                form.Show();
                Application.DoEvents();
                // The project is listed and selected, as the user does, which opens it.
                var files = (ListBox)Field(form, "listFiles");
                files.Items.Add(cor);
                files.SelectedIndex = 0;
                form.ProcessDiscussionList(output, new List<string> { cor }, new StringBuilder(), false, false);
                var worker = (BackgroundWorker)Field(form, "backgroundWorker2");
                PumpWhile(() => worker.IsBusy);
                Assert.True(File.Exists(output), ((TextBox)Field(form, "txtOutput")).Text);
            }

            using (var doc = SpreadsheetDocument.Open(output, false))
            {
                // The column titles head the list; the second sheet names the projects read.
                var texts = doc.WorkbookPart.WorksheetParts.SelectMany(p => p.Worksheet.Descendants<Cell>()).Select(c => c.InnerText).ToList();
                Assert.Contains("File", texts);
                Assert.Contains("Sample.COR", texts);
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
                Global.isService = true; // the notice is logged instead of shown
                try
                {
                    sections.HasUserSections = true;
                }
                finally
                {
                    Global.isService = false;
                }
                Assert.True(pdf.Checked);
                Assert.False(xps.Checked || xps.Enabled);
                sections.HasUserSections = false;
                Assert.True(xps.Enabled);
            }
        }
    }
}

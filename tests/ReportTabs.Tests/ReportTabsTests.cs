using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using calnoVio.DBObj;
using calnoVio.ReportCommon;
using ClosedXML.Excel;
using iTextSharp.text.pdf;
using WinFormReport;
using WinFormReport.lanneTec;
using Xunit;

namespace ReportTabs.Tests
{
    /// <summary>Each report tab's job through the viewer's worker method, on inputs made here, under Xvfb.</summary>
    public class ReportTabsTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ReportTabs.Tests." + Guid.NewGuid().ToString("N"));
        private static readonly string WorkFolder = calnoVio.Base.Path.GetFolder();
        private static readonly Type Global = typeof(lanneTecMainForm).Assembly.GetType("WinFormReport.Helpers.Global");

        public ReportTabsTests()
        {
            Directory.CreateDirectory(dir);
            Global.GetField("layout").SetValue(null, new ioLayout.ClsUI());
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch { }
        }

        private static T Field<T>(object owner, string name) =>
            (T)typeof(lanneTecMainForm).GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        private static void Call(object owner, string name, params object[] args) =>
            typeof(lanneTecMainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);

        /// <summary>Runs the viewer's work on an STA thread, as its workers do, and rethrows a failure.</summary>
        private static void WithViewer(Action<lanneTecMainForm> work)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    using (var form = new lanneTecMainForm())
                    {
                        Call(form, "SetPHAGlobalDefaults");
                        work(form);
                    }
                }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) throw new Exception("viewer work failed", failure);
        }

        private static DoWorkEventArgs Run(lanneTecMainForm form, string method, string worker)
        {
            var e = new DoWorkEventArgs(null);
            Call(form, method, new workerParameters { Sender = Field<BackgroundWorker>(form, worker), Args = e });
            return e;
        }

        private static string Text(PdfReader reader) =>
            string.Concat(Enumerable.Range(1, reader.NumberOfPages).Select(p => Encoding.GetEncoding(1252).GetString(reader.GetPageContent(p))));

        private static List<string> Bookmarks(PdfReader reader) =>
            (SimpleBookmark.GetBookmark(reader) ?? new List<System.util.INullValueDictionary<string, object>>()).Select(b => b["Title"].ToString()).ToList();

        private string Workbook(string name, Action<XLWorkbook> fill)
        {
            string file = Path.Combine(dir, name);
            using (var book = new XLWorkbook())
            {
                fill(book);
                book.SaveAs(file);
            }
            return file;
        }

        private static void Rows(IXLWorksheet sheet, params string[][] rows)
        {
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    sheet.Cell(r + 1, c + 1).Value = rows[r][c];
        }

        [Fact]
        public void PhaGlobalStudyNodesListedAndReported()
        {
            string study = Workbook("Study1.xlsx", book =>
            {
                Rows(book.AddWorksheet("attNod"), new[] { "Reactor" }, new[] { "Column" });
                foreach (string node in new[] { "Reactor", "Column" })
                    Rows(book.AddWorksheet(node), new[] { "#", "Deviation", "Causes" }, new[] { "1.1", "NoFlow" + node, "PumpTrip" });
                Rows(book.AddWorksheet("nodInfo"), new[] { "Id", "Unit", "Area", "Session", "Team", "Node", "StudyType", "Description" },
                    new[] { "", "", "", "", "", "Reactor", "HAZOP", "FeedSection" });
            });
            WithViewer(form =>
            {
                Field<ListBox>(form, "lstPHAGlobal").Items.Add(study);
                Call(form, "DoRealGetNodesListWork", new object[] { null });
                Assert.Equal(new[] { "Reactor", "Column" }, Field<TreeView>(form, "treNodes").Nodes.Cast<TreeNode>().Select(n => n.Text));

                Field<RadioButton>(form, "optAllSheetsAtOnce").Checked = true;
                Assert.Null(Run(form, "DoRealPHAWork", "bwPHAReport").Result);
            });
            var reader = new PdfReader(Path.Combine(WorkFolder, "Study1.pdf"));
            string text = Text(reader);
            Assert.Contains("NoFlowReactor", text);
            Assert.Contains("NoFlowColumn", text);
            reader.Close();
        }

        private string Audit() => Workbook("Audit1.xlsx", book =>
        {
            Rows(book.AddWorksheet("attNod"), new[] { "Valves" }, new[] { "Training" });
            Rows(book.AddWorksheet("Valves"), new[] { "Question", "Finding", "Category" },
                new[] { "Relief valves tested?", "ValveTestOverdue", "Regulatory" }, new[] { "Car seals?", "SealsMissing", "RAGAGEP" });
            Rows(book.AddWorksheet("Training"), new[] { "Question", "Finding", "Category" }, new[] { "Operators trained?", "RecordsMissing", "Regulatory" });
            Rows(book.AddWorksheet("Team"), new[] { "Member", "Protocol" }, new[] { "Ann", "Valves" }, new[] { "Bob", "Valves" }, new[] { "Ann", "Training" });
            Rows(book.AddWorksheet("ProjectDesc"), new[] { "Scope", "UnitScope" });
        });

        [Fact]
        public void IoAuditorStudyProtocolsListedAndReported()
        {
            string audit = Audit();
            WithViewer(form =>
            {
                Field<ListBox>(form, "lstioAuditor").Items.Add(audit);
                Call(form, "DoRealGetioAuditorNodesListWork", new object[] { null });
                Assert.Equal(new[] { "Valves", "Training" }, Field<TreeView>(form, "treioAuditornodes").Nodes.Cast<TreeNode>().Select(n => n.Text));

                Field<RadioButton>(form, "optioAuditorAllSheetsAtOnce").Checked = true;
                foreach (string option in new[] { "chkioAuditorAuditTeamByMember", "chkioAuditorFindingsSymmary", "chkioAuditorFindingsDetails", "chkioAuditorProcessDescription" })
                    Field<CheckBox>(form, option).Checked = true;
                Field<CheckBox>(form, "chkioAuditorCategoryRegulatory").Checked = true;
                Assert.Null(Run(form, "DoRealioAuditorWork", "bwioAuditorReport").Result);
            });
            var reader = new PdfReader(Path.Combine(WorkFolder, "Audit1.pdf"));
            Assert.Equal(new[] { "Process Description and Scope", "Audit Team by Member", "Findings Summary", "Findings: Regulatory", "Valves", "Training" }, Bookmarks(reader));
            string text = Text(reader);
            Assert.Contains("UnitScope", text);
            Assert.Contains("Valves, Training", text);
            Assert.Contains("RecordsMissing", text);
            reader.Close();
        }

        [Fact]
        public void IoAuditorFileThatIsNoStudyListsNoProtocolAndFails()
        {
            string notes = Path.Combine(dir, "Notes.xlsx");
            File.WriteAllText(notes, "not a workbook");
            WithViewer(form =>
            {
                Field<ListBox>(form, "lstioAuditor").Items.Add(notes);
                Call(form, "DoRealGetioAuditorNodesListWork", new object[] { null });
                Assert.Empty(Field<TreeView>(form, "treioAuditornodes").Nodes);

                Assert.Equal("error", Run(form, "DoRealioAuditorWork", "bwioAuditorReport").Result);
            });
        }

        private const string Rel = "http://schemas.microsoft.com/visio/2010/relationships/";
        private const string V = "http://schemas.microsoft.com/office/visio/2012/main";

        private static void AddPart(Package package, PackagePart from, string name, string type, string xml, string id = null)
        {
            var part = package.CreatePart(new Uri(name, UriKind.Relative), "application/xml");
            using (var writer = new StreamWriter(part.GetStream()))
                writer.Write(xml);
            if (from == null)
                package.CreateRelationship(part.Uri, TargetMode.Internal, Rel + type);
            else
                from.CreateRelationship(part.Uri, TargetMode.Internal, Rel + type, id);
        }

        [Fact]
        public void IoLogicDrawingPagesBecomeBookmarkedPdf()
        {
            string file = Path.Combine(dir, "Tree.ioLogic");
            using (var package = Package.Open(file, FileMode.Create))
            {
                AddPart(package, null, "/visio/document.xml", "document", $"<VisioDocument xmlns='{V}'/>");
                var document = package.GetPart(new Uri("/visio/document.xml", UriKind.Relative));
                string Sheet(string w, string h) => $"<PageSheet><Cell N='PageWidth' V='{w}'/><Cell N='PageHeight' V='{h}'/></PageSheet>";
                AddPart(package, document, "/visio/pages/pages.xml", "pages",
                    $"<Pages xmlns='{V}' xmlns:r='http://schemas.openxmlformats.org/officeDocument/2006/relationships'>" +
                    $"<Page ID='0'>{Sheet("8.5", "11")}<Rel r:id='p1'/></Page><Page ID='1'>{Sheet("11", "8.5")}<Rel r:id='p2'/></Page></Pages>");
                var pages = package.GetPart(new Uri("/visio/pages/pages.xml", UriKind.Relative));
                AddPart(package, pages, "/visio/pages/page1.xml", "page", $"<PageContents xmlns='{V}'/>", "p1");
                AddPart(package, pages, "/visio/pages/page2.xml", "page", $"<PageContents xmlns='{V}'/>", "p2");
            }
            WithViewer(form =>
            {
                Field<ListBox>(form, "lstioLogic").Items.Add(file);
                Assert.Null(Run(form, "DoRealioLogicWork", "bwioLogicReport").Result);
            });
            var reader = new PdfReader(Path.Combine(WorkFolder, "Tree.pdf"));
            Assert.Equal(3, reader.NumberOfPages);
            Assert.Equal(new[] { "Tree", "Page 1", "Page 2" }, Bookmarks(reader));
            reader.Close();
        }

        [Fact]
        public void ScKeyBasedAuditRecordsTheProjectsVerdict()
        {
            string project = Path.Combine(dir, "Plant.cor");
            var db = DBManager.CreateNew(project);
            db.SetVarEntry("S1.SC", 0, "S1");
            db.SetVarEntry("S1.scenario.i.Vessel", 0, "V1");
            db.SaveFile();
            WithViewer(form =>
            {
                var settings = Field<UISettings>(form, "_uiSettings");
                settings.InputFiles = new List<string> { project };
                settings.OutDir = dir;
                settings.ReportTypes = ReportTypeEnum.FullReport;
                settings.ReportMethod = ReportMethodEnum.AuditStreamsByVessel;
                Global.GetField("auditList").SetValue(null, new ArrayList());
                var args = new ReportArgs { FixedOptions = settings.FixedOptions, ReportMethod = settings.ReportMethod, isAudit = true, lanneTec = true };
                var e = new DoWorkEventArgs(null);
                Call(form, "RunScKeyBased", Field<BackgroundWorker>(form, "backgroundWorker1"), e, settings, args);

                object verdict = ((ArrayList)Global.GetField("auditList").GetValue(null)).Cast<object>().Single();
                Assert.Equal(project, verdict.GetType().GetProperty("filename").GetValue(verdict));
                Assert.Equal(true, verdict.GetType().GetProperty("isOK").GetValue(verdict));
                Assert.Null(e.Result);
            });
            Assert.Empty(Directory.GetFiles(dir, "*.pdf"));
        }
    }
}

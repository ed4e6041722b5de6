/*
 * Drives each report tab of the viewer form from start to finish. Tests build their inputs in a
 * per-test temporary folder: ClosedXML workbooks, DataSet XML packed into a project archive, a
 * drawing package and a database project. They call the form's private worker and click methods
 * through reflection on a dedicated STA thread, then open the resulting PDFs with iTextSharp to
 * check text, image sizes and bookmarks. Static state in the helper type Global is set and read
 * through reflection and is shared by every test, so some tests restore it afterwards. All use of
 * a form must go through WithViewer, which builds the form, runs its Load handler, then the work,
 * and rethrows any failure on the test thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using calnoVio.DBObj;
using calnoVio.PHAGlobal.HelperClasses;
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
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder, which
        /// Dispose removes.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ReportTabs.Tests." + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The PHAGlobal, ioAuditor and ioLogic tabs write their reports here under the input's
        /// base name. Because the folder is static and shared, several tests use the same name
        /// Study1.pdf and must delete it before a run.
        /// </summary>
        private static readonly string WorkFolder = calnoVio.Base.Path.GetFolder();
        /// <summary>
        /// The type is reached only by name and reflection; its static fields hold the viewer's
        /// global state, which persists from one test to the next.
        /// </summary>
        private static readonly Type Global = typeof(lanneTecMainForm).Assembly.GetType("WinFormReport.Helpers.Global");

        public ReportTabsTests()
        {
            Directory.CreateDirectory(dir);
            // Gives each test a new layout object before any form is built, so none starts with
            // one left by an earlier test.
            Global.GetField("layout").SetValue(null, new ioLayout.ClsUI());
        }

        public void Dispose()
        {
            // Deletion can fail while a file is still open, for example one that a held finalizer
            // kept from being closed; the error is ignored so cleanup never fails a test.
            try { Directory.Delete(dir, true); } catch { }
        }

        /// <summary>
        /// Finds an instance or static field of any visibility declared on lanneTecMainForm; pass
        /// null as owner for a static field. A misspelled name throws NullReferenceException here,
        /// and a wrong T throws InvalidCastException.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)typeof(lanneTecMainForm).GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>
        /// Only instance methods that are not public are found. An exception thrown by the target
        /// arrives wrapped in TargetInvocationException, which WithViewer then wraps again.
        /// </summary>
        private static void Call(object owner, string name, params object[] args) =>
            typeof(lanneTecMainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);

        /// <summary>
        /// Held by the viewer thread for the whole of WithViewer. A FinalizerHold finalizer blocks
        /// on it, so the finalizer thread stays parked until the work ends.
        /// </summary>
        private static readonly object FinalizerGate = new object();
        /// <summary>
        /// Set from the finalizer thread once it is inside ~FinalizerHold; HoldFinalizer waits on
        /// it to know that the thread is parked.
        /// </summary>
        private static readonly ManualResetEvent FinalizerHeld = new ManualResetEvent(false);

        /// <summary>Once collected, keeps the finalizer thread waiting until <see cref="FinalizerGate"/> is free.</summary>
        private class FinalizerHold
        {
            /// <summary>
            /// Runs on the finalizer thread after a collection finds the object unreachable.
            /// </summary>
            ~FinalizerHold()
            {
                // Signals before taking the lock. The lock then blocks, because the caller of
                // HoldFinalizer holds the gate. The lock body is empty, so finalization goes on as
                // soon as the gate is released.
                FinalizerHeld.Set();
                lock (FinalizerGate) { }
            }
        }

        /// <summary>
        /// NoInlining keeps the allocation in its own frame, so no local in HoldFinalizer can keep
        /// the object reachable and stop it from being finalized.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void DropFinalizerHold() => new FinalizerHold();

        /// <summary>Returns once the finalizer thread waits for <see cref="FinalizerGate"/>, which the caller holds.</summary>
        private static void HoldFinalizer()
        {
            // The event is reset first, so a signal left by an earlier hold is not taken for this
            // one.
            FinalizerHeld.Reset();
            // The object is unreachable as soon as this returns. The loop that follows forces
            // collections every 100 ms until the finalizer reports that it is waiting.
            DropFinalizerHold();
            while (!FinalizerHeld.WaitOne(100)) GC.Collect();
        }

        /// <summary>
        /// Runs the viewer's work on an STA thread, as its workers do, and rethrows a failure.
        /// With <paramref name="holdFinalizer"/> the finalizer thread waits meanwhile, as in a viewer
        /// that waits for its user: a file that the work leaves open is not closed by a collection.
        /// (Mono ends child processes on that thread, so work that waits for one can't hold it.)
        /// </summary>
        private static void WithViewer(Action<lanneTecMainForm> work, bool holdFinalizer = false)
        {
            // Written on the viewer thread and read after Join. Failed assertions inside work are
            // exceptions too, so they reach xUnit through this variable.
            Exception failure = null;
            // WinForms controls need an STA thread, so each call gets a new thread and its form is
            // created and disposed on it.
            var thread = new Thread(() =>
            {
                // The gate is taken even without holdFinalizer, which also means no two WithViewer
                // bodies ever run at the same time on different threads.
                lock (FinalizerGate)
                try
                {
                    // This must happen inside the lock. Otherwise the finalizer would pass its
                    // empty lock straight away and would not stay parked.
                    if (holdFinalizer) HoldFinalizer();
                    // The model radio buttons are kept in a static map that the form fills once.
                    lanneTecMainForm.modelNameSelection = new Dictionary<string, RadioButton>();
                    // The user details are asked for at start until this file is there.
                    File.WriteAllText(Path.Combine(Application.StartupPath, "userinfo.txt"), "tester");
                    // The form is disposed when work returns, still on the STA thread. PDFs are
                    // read only after that, by the callers.
                    using (var form = new lanneTecMainForm())
                    {
                        // The Load handler is invoked directly with the form as sender, because
                        // the form is not necessarily shown. Tests that need a visible form call
                        // Show inside work.
                        Call(form, "lanneTecMainForm_Load", form, EventArgs.Empty);
                        work(form);
                    }
                }
                catch (Exception e) { failure = e; }
            });
            // The apartment state can only be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // There is no timeout, so a form that waits for input blocks the test.
            thread.Join();
            // The original exception is kept as the InnerException.
            if (failure != null) throw new Exception("viewer work failed", failure);
        }

        /// <summary>
        /// Calls one of the form's DoReal…Work methods synchronously on the viewer thread. It
        /// passes the named BackgroundWorker field and fresh DoWorkEventArgs, then returns those
        /// args so the caller can read Result. The tests treat a null Result as success, and the
        /// string "error" as a failure they expect.
        /// </summary>
        private static DoWorkEventArgs Run(lanneTecMainForm form, string method, string worker)
        {
            var e = new DoWorkEventArgs(null);
            Call(form, method, new workerParameters { Sender = Field<BackgroundWorker>(form, worker), Args = e });
            return e;
        }

        /// <summary>The decoded content of every page and of the page forms it draws (imported pages).</summary>
        private static string Text(PdfReader reader)
        {
            // Combines raw content bytes, not extracted text, so a marker is found only where it
            // is written as a literal string in a content stream.
            var text = new StringBuilder();
            // iTextSharp numbers pages from 1.
            for (int p = 1; p <= reader.NumberOfPages; p++)
            {
                // The bytes are decoded as code page 1252, so the ASCII markers used by the tests
                // survive the decoding unchanged.
                text.Append(Encoding.GetEncoding(1252).GetString(reader.GetPageContent(p)));
                // A page may have no resources or no XObject dictionary; the null-conditional
                // access then gives null, and the loop runs over an empty list.
                var forms = reader.GetPageN(p).GetAsDict(PdfName.Resources)?.GetAsDict(PdfName.Xobject);
                // Only form XObjects that the page itself draws are read; forms nested inside
                // those forms are not, unlike in Images.
                foreach (PdfName name in forms?.Keys ?? new List<PdfName>())
                    if (PdfReader.GetPdfObject(forms.Get(name)) is PrStream form && PdfName.Form.Equals(form.Get(PdfName.Subtype)))
                        text.Append(Encoding.GetEncoding(1252).GetString(PdfReader.GetStreamBytes(form)));
            }
            return text.ToString();
        }

        /// <summary>The size of every image that the pages draw, also through the forms they draw.</summary>
        private static List<Size> Images(PdfReader reader)
        {
            var sizes = new List<Size>();
            // Walks the XObjects recursively: each image adds its size, and any other stream, such
            // as a form, is searched through its own resources.
            void Collect(PdfDictionary resources)
            {
                var objects = resources?.GetAsDict(PdfName.Xobject);
                foreach (PdfName name in objects?.Keys ?? new List<PdfName>())
                    if (PdfReader.GetPdfObject(objects.Get(name)) is PrStream stream)
                    {
                        // Width and Height are the image's pixel dimensions from its dictionary,
                        // not its size on the page, so they match the bitmaps the tests create,
                        // e.g. 300×120.
                        if (PdfName.Image.Equals(stream.Get(PdfName.Subtype)))
                            sizes.Add(new Size(stream.GetAsNumber(PdfName.Width).IntValue, stream.GetAsNumber(PdfName.Height).IntValue));
                        else
                            Collect(stream.GetAsDict(PdfName.Resources));
                    }
            }
            // An image drawn on several pages is counted once per page, which is why callers apply
            // Distinct.
            for (int p = 1; p <= reader.NumberOfPages; p++)
                Collect(reader.GetPageN(p).GetAsDict(PdfName.Resources));
            return sizes;
        }

        /// <summary>
        /// Returns only top-level outline titles, in order; child entries are ignored, and a PDF
        /// without an outline gives an empty list.
        /// </summary>
        private static List<string> Bookmarks(PdfReader reader) =>
            (SimpleBookmark.GetBookmark(reader) ?? new List<System.util.INullValueDictionary<string, object>>()).Select(b => b["Title"].ToString()).ToList();

        /// <summary>
        /// The name is relative to dir and may contain a subfolder, which must already exist;
        /// PsmProProject creates "parts" before calling this.
        /// </summary>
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

        /// <summary>
        /// Writes row r, column c of the arrays to sheet cell (r+1, c+1), because ClosedXML counts
        /// from 1, and stores every value as text. For example, Rows(sheet, {"a","b"}, {"c"}) fills
        /// A1=a, B1=b and A2=c.
        /// </summary>
        private static void Rows(IXLWorksheet sheet, params string[][] rows)
        {
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    sheet.Cell(r + 1, c + 1).Value = rows[r][c];
        }

        /// <summary>A PHAGlobal study of two nodes, with the sheets that <paramref name="more"/> adds, and no report of it yet.</summary>
        private string Study(Action<XLWorkbook> more = null)
        {
            // The report is copied to the work folder under the study's name only where no file has that name.
            File.Delete(Path.Combine(WorkFolder, "Study1.pdf"));
            // The workbook's base name, Study1, is also the name of the report in WorkFolder.
            return Workbook("Study1.xlsx", book =>
            {
                // attNod lists the node sheets one per row in column A; the node tree is expected
                // in this order, Reactor then Column.
                Rows(book.AddWorksheet("attNod"), new[] { "Reactor" }, new[] { "Column" });
                foreach (string node in new[] { "Reactor", "Column" })
                {
                    var sheet = book.AddWorksheet(node);
                    // A header row, then one entry whose deviation text NoFlowReactor or
                    // NoFlowColumn is unique to its node and serves as a marker in the report.
                    Rows(sheet, new[] { "#", "Deviation", "Causes" }, new[] { "1.1", "NoFlow" + node, "PumpTrip" });
                    using (var picture = new MemoryStream())
                    {
                        // Each node sheet also carries a blank 120×40 picture anchored at H1,
                        // outside the three data columns.
                        new Bitmap(120, 40).Save(picture, System.Drawing.Imaging.ImageFormat.Png);
                        sheet.AddPicture(picture, "info").MoveTo(sheet.Cell(1, 8));
                    }
                }
                // The Options sheet holds a revision text in cell F1.
                book.AddWorksheet("Options").Cell(1, 6).Value = "Revision1";
                // nodInfo has a header row and one row, describing Reactor only.
                Rows(book.AddWorksheet("nodInfo"), new[] { "Id", "Unit", "Area", "Session", "Team", "Node", "StudyType", "Description" },
                    new[] { "", "", "", "", "", "Reactor", "HAZOP", "FeedSection" });
                // Sheets added by the caller come after the default ones and before the workbook
                // is saved.
                more?.Invoke(book);
            });
        }

        [Fact]
        public void PhaGlobalStudyNodesListedAndReported()
        {
            string study = Study();
            WithViewer(form =>
            {
                // The path is added to the list box as the file picker would add it.
                Field<ListBox>(form, "lstPHAGlobal").Items.Add(study);
                // Fills treNodes from the attNod sheet of every listed study.
                Call(form, "DoRealGetNodesListWork", new object[] { null });
                Assert.Equal(new[] { "Reactor", "Column" }, Field<TreeView>(form, "treNodes").Nodes.Cast<TreeNode>().Select(n => n.Text));

                // Selects the mode that reports all sheets in one run.
                Field<RadioButton>(form, "optAllSheetsAtOnce").Checked = true;
                var done = Run(form, "DoRealPHAWork", "bwPHAReport");
                // On failure, the message shows the tab's output box, which holds the viewer's own
                // log.
                Assert.True(done.Result == null, Field<TextBox>(form, "txtPHAOutput").Text);
            });
            // The report is opened only after WithViewer has returned and the form has been
            // disposed.
            var reader = new PdfReader(Path.Combine(WorkFolder, "Study1.pdf"));
            string text = Text(reader);
            Assert.Contains("NoFlowReactor", text);
            Assert.Contains("NoFlowColumn", text);
            reader.Close();
        }

        [Fact]
        public void StudyNodeMovedUpInTheReportOrderMovesInBothTrees()
        {
            string study = Study();
            WithViewer(form =>
            {
                // The form is shown and the PHAGlobal page selected so the tree controls are
                // created before they are used.
                form.Show();
                Field<DevExpress.XtraTab.XtraTabControl>(form, "pglanneTec").SelectedTabPage = Field<DevExpress.XtraTab.XtraTabPage>(form, "pgphag");
                Field<ListBox>(form, "lstPHAGlobal").Items.Add(study);
                Call(form, "DoRealGetNodesListWork", new object[] { null });
                // Ticking Select All fills the report order tree under _rptNodeRoot, in node order
                // Reactor, Column.
                Field<CheckBox>(form, "chkSelectAll").Checked = true;
                var order = Field<TreeNode>(form, "_rptNodeRoot").Nodes;
                // order[1] is Column, the second node.
                Field<TreeView>(form, "treReportOrder").SelectedNode = order[1];
                // Moving Column up must reorder both the node list and the report order tree.
                Field<Button>(form, "btnMoveUp2").PerformClick();
                Assert.Equal(new[] { "Column", "Reactor" }, Field<TreeView>(form, "treNodes").Nodes.Cast<TreeNode>().Select(n => n.Text));
                // order is the live node collection, so it is read again after the click.
                Assert.Equal(new[] { "Column", "Reactor" }, order.Cast<TreeNode>().Select(n => n.Text));
            });
        }

        private static string Write(DataSet data, string dir, string name)
        {
            string file = Path.Combine(dir, name);
            // The schema is written with the data so the table and column names survive when the
            // file is read back.
            data.WriteXml(file, XmlWriteMode.WriteSchema);
            return file;
        }

        private static DataTable Add(DataSet data, string table, params string[] columns)
        {
            // Columns are added without a type, so they are string columns, and the numbers and
            // booleans given to Rows.Add are stored as text.
            var t = data.Tables.Add(table);
            foreach (string c in columns) t.Columns.Add(c);
            return t;
        }

        /// <summary>A PSMPro project of two HAZOP nodes: workbook, node columns, team, variables, risk matrix, lookups.</summary>
        private string PsmProProject()
        {
            // All parts of the project are written to this subfolder before being packed.
            string parts = Directory.CreateDirectory(Path.Combine(dir, "parts")).FullName;
            // One sheet per node, each with a single row whose six cells line up with the six
            // NodeColumn entries below: deviation, cause, C=3, L=2, an empty R and a
            // recommendation.
            var files = new List<string> { Workbook("parts/Plant.xlsx", book =>
            {
                foreach (string n in new[] { "Reactor", "Column" })
                    Rows(book.AddWorksheet(n), new[] { "NoFlow" + n, "PumpTrip", "3", "2", "", "AddAlarm" });
            }) };
            var nodes = new DataSet("Nodes");
            var node = Add(nodes, "Node", "Name", "TemplateType", "Description");
            // Describes the worksheet columns of each node; the ID and location values 1 to 6
            // follow the cell order of the sheet row.
            var columns = Add(nodes, "NodeColumn", "Node", "ID", "Name", "location", "Usage", "Type", "Numbering", "IsNumberingColumn", "ParentColumn", "Hidden", "Width");
            foreach (string n in new[] { "Reactor", "Column" })
            {
                node.Rows.Add(n, "HAZOP", n + "Section");
                columns.Rows.Add(n, 1, "Deviation", 1, 0, 1, false, false, 0, false, 4500);
                columns.Rows.Add(n, 2, "Causes", 2, 30, 1, false, false, 0, false, 4500);
                columns.Rows.Add(n, 3, "C", 3, 2, 1, false, false, 0, false, 1500);
                columns.Rows.Add(n, 4, "L", 4, 1, 1, false, false, 0, false, 1500);
                columns.Rows.Add(n, 5, "R", 5, 3, 1, false, false, 0, false, 1500);
                columns.Rows.Add(n, 6, "Recommendations", 6, 25, 1, false, false, 0, false, 4500);
            }
            files.Add(Write(nodes, parts, "Nodes.xml"));
            var team = new DataSet("Team");
            // One team member, one session, and attendance of that member at Reactor in that
            // session.
            Add(team, "TeamMember", "Name", "Role", "Company").Rows.Add("Ann", "Leader", "Acme");
            Add(team, "Session", "ID", "SessionDate", "SessionTime", "Duration").Rows.Add("1", "2024-03-01", "09:00:00", "4");
            Add(team, "Attendance", "Session", "Node", "Member", "Attendance").Rows.Add("1", "Reactor", "Ann", "Yes");
            files.Add(Write(team, parts, "Team.xml"));
            var variables = new DataSet("Variables");
            Add(variables, "PIReview", "Description");
            // PlantChange is the MOC marker; the report order test looks for it after PlantScope.
            Add(variables, "MOC", "MOC#", "Date", "Unit", "Description").Rows.Add("MOC-1", "2023-06-15", "UnitA", "PlantChange");
            // PlantScope is the project description marker.
            Add(variables, "ProjectDesc", "Scope", "Notes").Rows.Add("PlantScope", "PlantNotes");
            var vars = Add(variables, "Variables", "Key", "Value");
            // Key and value pairs, with the keys spelled exactly as the program looks them up.
            vars.Rows.Add("ConsequenceSort", "1"); vars.Rows.Add("LikelyhoodSort", "1"); vars.Rows.Add("IsTranspose", "0");
            files.Add(Write(variables, parts, "Variables.xml"));
            var risk = new DataSet("RiskMatrix");
            var matrix = Add(risk, "Matrix", "likelyhood", "1", "2", "3");
            // The first cell of each row is the likelyhood and the columns 1 to 3 hold letters.
            // For example, the row for likelyhood 2 has C under column 3.
            matrix.Rows.Add("1", "A", "A", "B"); matrix.Rows.Add("2", "A", "B", "C"); matrix.Rows.Add("3", "B", "C", "C");
            var levels = Add(risk, "MatrixRiskLevel", "Letter", "Color");
            foreach (var level in new[] { Tuple.Create("A", Color.Green), Tuple.Create("B", Color.Yellow), Tuple.Create("C", Color.Red) })
                levels.Rows.Add(level.Item1, level.Item2.ToArgb().ToString());
            files.Add(Write(risk, parts, "RiskMatrix.xml"));
            var lookups = new DataSet("Lookups");
            // The Category table is present but empty.
            Add(lookups, "Category", "Description");
            files.Add(Write(lookups, parts, "Lookups.xml"));
            string project = Path.Combine(dir, "Plant.phag");
            // The six files (workbook, nodes, team, variables, risk matrix, lookups) are packed
            // into one .phag archive.
            calnoVio.DorviVex.FileZip.ZipAll(files, "", project);
            return project;
        }

        /// <summary>The PSMPro tab's report of the sample project's nodes, with the options that choose sets, as its text.</summary>
        private string PsmProReport(Action<lanneTecMainForm> choose, bool holdFinalizer = false)
        {
            string project = PsmProProject();
            // Unlike the other tabs, this one writes to the file named in txtReportfilename,
            // inside the test folder.
            string report = Path.Combine(dir, "Plant.pdf");
            WithViewer(form =>
            {
                // The paper box lists the installed printers' sizes; this machine has none, so a printer offering Letter.
                var letter = new PrinterHelper.PHAGlobalPaperSize { PaperName = "Letter", Width = 850, Height = 1100 };
                // AvailablePaperSizes is static, so each call adds one more Letter entry that
                // stays for later tests.
                PrinterHelper.AvailablePaperSizes.Add(letter);
                Field<ComboBox>(form, "ddPapersize").DataSource = new List<PrinterHelper.PHAGlobalPaperSize> { letter };
                Field<ListBox>(form, "lstPSMPro").Items.Add(project);
                // The node tree is filled through the reporter's GetNodesList rather than through
                // the form, and every node is ticked.
                foreach (string node in calnoVio.PHAGlobal.Reporter.GetNodesList(project))
                    Field<TreeView>(form, "trePSMProNodes").Nodes.Add(node).Checked = true;
                Field<TextBox>(form, "txtReportfilename").Text = report;
                // The caller's choices are applied after these defaults and before the click.
                choose(form);
                // The click handler is invoked directly; the PDF is read only after WithViewer
                // returns.
                Call(form, "btnGeneratePSMProReport_Click", form, EventArgs.Empty);
            }, holdFinalizer);
            var reader = new PdfReader(report);
            string text = Text(reader);
            reader.Close();
            return text;
        }

        [Fact]
        public void PsmProProjectReported()
        {
            // No extra sections are chosen, so only the node worksheets are checked.
            string text = PsmProReport(form => { });
            Assert.Contains("NoFlowReactor", text);
            Assert.Contains("NoFlowColumn", text);
        }

        [Fact]
        public void PsmProCoverPageAndProjectDescriptionAreReported()
        {
            string text = PsmProReport(form =>
            {
                // The cover text is set before the boxes are ticked.
                Field<TextBox>(form, "txtPSMProCoverpage").Text = "PlantCover";
                Field<CheckBox>(form, "chkCoverpage").Checked = true;
                Field<CheckBox>(form, "chkProjectDescription").Checked = true;
            });
            Assert.Contains("PlantCover", text);
            Assert.Contains("PlantScope", text);
            Assert.Contains("NoFlowReactor", text);
        }

        [Fact]
        public void PsmProSectionsTickedInAnyOrderStandInReportOrder()
        {
            string text = PsmProReport(form =>
            {
                // The MOC box is ticked before the description box; the report must still place
                // the description first.
                Field<CheckBox>(form, "chkMOC").Checked = true;
                Field<CheckBox>(form, "chkProjectDescription").Checked = true;
            });
            Assert.True(text.IndexOf("PlantScope") < text.IndexOf("PlantChange"), "the description comes before the MOC review");
        }

        [Fact]
        public void SecondPsmProGenerateReportsTheCurrentCoverText()
        {
            string text = PsmProReport(form =>
            {
                Field<CheckBox>(form, "chkCoverpage").Checked = true;
                Field<CheckBox>(form, "chkProjectDescription").Checked = true;
                Field<TextBox>(form, "txtPSMProCoverpage").Text = "FirstCover";
                // The first report is made inside choose with FirstCover. The text then changes,
                // and PsmProReport's own click makes a second report to the same file.
                Call(form, "btnGeneratePSMProReport_Click", form, EventArgs.Empty);
                Field<TextBox>(form, "txtPSMProCoverpage").Text = "SecondCover";
            }, holdFinalizer: true);
            Assert.Contains("SecondCover", text);
            Assert.DoesNotContain("FirstCover", text);
        }

        [Fact]
        public void PhaGlobalTeamExperienceIsReported()
        {
            string study = Study(book =>
            {
                // One attendance row for Reactor in session 1.
                Rows(book.AddWorksheet("attendees"), new[] { "Session", "Name", "Role", "Company", "Attended", "Date", "Time", "Duration", "Node" },
                    new[] { "1", "Ann", "Leader", "Acme", "Full", "2024-03-01", "09:00", "240", "Reactor" });
                // The experience sheet has two Years headers; TwentyYearsOperations is the marker
                // the report must show.
                Rows(book.AddWorksheet("teamexperience"), new[] { "Name", "Overall", "Years", "Unit", "Years" },
                    new[] { "Ann", "TwentyYearsOperations", "20", "ReactorUnit", "8" });
            });
            WithViewer(form =>
            {
                Field<ListBox>(form, "lstPHAGlobal").Items.Add(study);
                Call(form, "DoRealGetNodesListWork", new object[] { null });
                Field<CheckBox>(form, "chkIncludeAttendance").Checked = true;
                Field<CheckBox>(form, "chkIncludeTeamExperience").Checked = true;
                // Both boxes are ticked, so the report must contain the team experience text.
                Assert.Null(Run(form, "DoRealPHAWork", "bwPHAReport").Result);
            });
            var reader = new PdfReader(Path.Combine(WorkFolder, "Study1.pdf"));
            Assert.Contains("TwentyYearsOperations", Text(reader));
            reader.Close();
        }

        [Fact]
        public void PhaGlobalUserImagesAreAllReportedOnEachGenerate()
        {
            string study = Study();
            // Both sizes differ from the 120×40 pictures on the node sheets, so those pictures can
            // be filtered out.
            var images = new[] { new Size(300, 120), new Size(240, 90) };
            WithViewer(form =>
            {
                Field<ListBox>(form, "lstPHAGlobal").Items.Add(study);
                Call(form, "DoRealGetNodesListWork", new object[] { null });
                var grid = UserFiles(form);
                foreach (var size in images)
                {
                    // Each image is named after its width, e.g. 300.png.
                    string image = Path.Combine(dir, size.Width + ".png");
                    new Bitmap(size.Width, size.Height).Save(image, System.Drawing.Imaging.ImageFormat.Png);
                    // Rows.Add returns the new row's index; only the UserFile cell is filled.
                    grid.Rows[grid.Rows.Add()].Cells["UserFile"].Value = image;
                }
                // The report is generated twice with the same form, and every user image must
                // appear in both.
                for (int run = 0; run < 2; run++)
                {
                    // The report is deleted before each run so the new one is written under the
                    // study's name.
                    File.Delete(Path.Combine(WorkFolder, "Study1.pdf"));
                    Assert.Null(Run(form, "DoRealPHAWork", "bwPHAReport").Result);
                    var reader = new PdfReader(Path.Combine(WorkFolder, "Study1.pdf"));
                    // Keeps only the expected sizes and removes repeats; they must appear in grid
                    // order, 300×120 then 240×90.
                    Assert.Equal(images, Images(reader).Where(images.Contains).Distinct());
                    reader.Close();
                }
            }, holdFinalizer: true);
        }

        /// <summary>Shows the viewer at PHAGlobal, Report Options, User-defined file, as a user opens them, with its box ticked.</summary>
        private static DataGridView UserFiles(lanneTecMainForm form)
        {
            // Showing the form and moving through the tab pages as a user would lets the page's
            // grid be created before it is returned.
            form.Show();
            Field<CheckBox>(form, "chkIncludeFile").Checked = true;
            Field<DevExpress.XtraTab.XtraTabControl>(form, "pglanneTec").SelectedTabPage = Field<DevExpress.XtraTab.XtraTabPage>(form, "pgphag");
            Field<DevExpress.XtraTab.XtraTabControl>(form, "pgPHAGlobal").SelectedTabPage = Field<DevExpress.XtraTab.XtraTabPage>(form, "xtraTabPage11");
            Field<DevExpress.XtraTab.XtraTabControl>(form, "pgPHAGlobalOptions").SelectedTabPage = Field<DevExpress.XtraTab.XtraTabPage>(form, "pgUserDefinedFile");
            // Lets queued window messages run so the tab changes take effect.
            Application.DoEvents();
            return Field<DataGridView>(form, "grdUserFiles");
        }

        [Fact]
        public void UserFilePathTypedIntoTheNewRowBecomesARowWithItsOrder()
        {
            WithViewer(form =>
            {
                var grid = UserFiles(form);
                // Editing starts in the grid's new-row placeholder, where a user types a new path.
                grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["UserFile"];
                // With true, the cell's text is selected, as when a user starts typing.
                grid.BeginEdit(true);
                grid.EditingControl.Text = "/tmp/appendix.pdf";
                // Committing the edit turns the placeholder into a real row.
                grid.EndEdit();
                // Lets handlers that the commit queued run before the grid is checked.
                Application.DoEvents();
                var row = grid.Rows.Cast<DataGridViewRow>().Single(r => !r.IsNewRow);
                Assert.Equal("/tmp/appendix.pdf", row.Cells["UserFile"].Value);
                // The new row gets a three-digit order, 001 for the first file.
                Assert.Equal("001", row.Cells["Order"].Value);
                // The viewer must still be shown after the edit.
                Assert.True(form.Visible);
            });
        }

        [Fact]
        public void PhaGlobalSectionsTickedInAnyOrderStandInReportOrder()
        {
            WithViewer(form =>
            {
                string[] boxes = { "chkNodeSummary", "chkIncludeCoverPage", "chkIncludeRiskMatrix", "chkMOCReview" };
                // Every box is cleared first, so the ticking order below is known.
                foreach (string box in boxes)
                    Field<CheckBox>(form, box).Checked = false;
                foreach (string box in boxes)
                    Field<CheckBox>(form, box).Checked = true;
                // Boxes ticked in the order node summary, cover, risk matrix, MOC still list in
                // the fixed order cover, MOC, risk matrix, node summary.
                Assert.Equal(new[] { "Cover Page", "MOC Review", "Risk Matrix", "Node Summary" },
                    Field<TreeNode>(form, "_rptProjectInfoRoot").Nodes.Cast<TreeNode>().Select(n => n.Text));
            });
        }

        private string Audit() => Workbook("Audit1.xlsx", book =>
        {
            // attNod lists the protocol sheets Valves and Training.
            Rows(book.AddWorksheet("attNod"), new[] { "Valves" }, new[] { "Training" });
            // Valves has two findings in different categories; only the Regulatory one is chosen
            // in the test.
            Rows(book.AddWorksheet("Valves"), new[] { "Question", "Finding", "Category" },
                new[] { "Relief valves tested?", "ValveTestOverdue", "Regulatory" }, new[] { "Car seals?", "SealsMissing", "RAGAGEP" });
            Rows(book.AddWorksheet("Training"), new[] { "Question", "Finding", "Category" }, new[] { "Operators trained?", "RecordsMissing", "Regulatory" });
            // One member is on both protocols and another on Valves only, so the by-member section
            // can list Valves, Training.
            Rows(book.AddWorksheet("Team"), new[] { "Member", "Protocol" }, new[] { "Ann", "Valves" }, new[] { "Bob", "Valves" }, new[] { "Ann", "Training" });
            // Scope and its text share one row.
            Rows(book.AddWorksheet("ProjectDesc"), new[] { "Scope", "UnitScope" });
        });

        [Fact]
        public void IoAuditorStudyProtocolsListedAndReported()
        {
            string audit = Audit();
            WithViewer(form =>
            {
                Field<ListBox>(form, "lstioAuditor").Items.Add(audit);
                // Fills the protocol tree from attNod, in sheet order.
                Call(form, "DoRealGetioAuditorNodesListWork", new object[] { null });
                Assert.Equal(new[] { "Valves", "Training" }, Field<TreeView>(form, "treioAuditornodes").Nodes.Cast<TreeNode>().Select(n => n.Text));

                Field<RadioButton>(form, "optioAuditorAllSheetsAtOnce").Checked = true;
                foreach (string option in new[] { "chkioAuditorAuditTeamByMember", "chkioAuditorFindingsSymmary", "chkioAuditorFindingsDetails", "chkioAuditorProcessDescription" })
                    Field<CheckBox>(form, option).Checked = true;
                // Only the Regulatory category is ticked, which gives the single Findings:
                // Regulatory bookmark.
                Field<CheckBox>(form, "chkioAuditorCategoryRegulatory").Checked = true;
                Assert.Null(Run(form, "DoRealioAuditorWork", "bwioAuditorReport").Result);
            });
            var reader = new PdfReader(Path.Combine(WorkFolder, "Audit1.pdf"));
            // The sections come first, in a fixed order, followed by one bookmark per protocol.
            Assert.Equal(new[] { "Process Description and Scope", "Audit Team by Member", "Findings Summary", "Findings: Regulatory", "Valves", "Training" }, Bookmarks(reader));
            string text = Text(reader);
            Assert.Contains("UnitScope", text);
            // The member on both protocols is shown with them joined by a comma.
            Assert.Contains("Valves, Training", text);
            // RecordsMissing is the Regulatory finding of the Training protocol.
            Assert.Contains("RecordsMissing", text);
            reader.Close();
        }

        [Fact]
        public void IoAuditorFileThatIsNoStudyListsNoProtocolAndFails()
        {
            string notes = Path.Combine(dir, "Notes.xlsx");
            // A file with the .xlsx extension but plain text content.
            File.WriteAllText(notes, "not a workbook");
            WithViewer(form =>
            {
                Field<ListBox>(form, "lstioAuditor").Items.Add(notes);
                Call(form, "DoRealGetioAuditorNodesListWork", new object[] { null });
                // The listing fails quietly, leaving the tree empty.
                Assert.Empty(Field<TreeView>(form, "treioAuditornodes").Nodes);

                // The report run then reports failure through its Result.
                Assert.Equal("error", Run(form, "DoRealioAuditorWork", "bwioAuditorReport").Result);
            });
        }

        /// <summary>
        /// Prefix of the relationship types in the drawing package; AddPart appends the type name.
        /// </summary>
        private const string Rel = "http://schemas.microsoft.com/visio/2010/relationships/";
        /// <summary>
        /// XML namespace of the drawing package's parts.
        /// </summary>
        private const string V = "http://schemas.microsoft.com/office/visio/2012/main";

        /// <summary>
        /// Creates a part holding xml and links it by relationship type: from the package when from
        /// is null, otherwise from the part from, with id as the relationship id that the pages XML
        /// refers to.
        /// </summary>
        private static void AddPart(Package package, PackagePart from, string name, string type, string xml, string id = null)
        {
            var part = package.CreatePart(new Uri(name, UriKind.Relative), "application/xml");
            // The writer is disposed, closing the part stream, before the relationship is added.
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
            // A drawing package saved with the .ioLogic extension; the report is named after its
            // base name, Tree.
            string file = Path.Combine(dir, "Tree.ioLogic");
            using (var package = Package.Open(file, FileMode.Create))
            {
                AddPart(package, null, "/visio/document.xml", "document", $"<VisioDocument xmlns='{V}'/>");
                var document = package.GetPart(new Uri("/visio/document.xml", UriKind.Relative));
                // Builds a page sheet that gives the page's width and height.
                string Sheet(string w, string h) => $"<PageSheet><Cell N='PageWidth' V='{w}'/><Cell N='PageHeight' V='{h}'/></PageSheet>";
                // Two pages, the first 8.5 wide by 11 high and the second 11 by 8.5, each linked
                // to its contents through r:id p1 or p2.
                AddPart(package, document, "/visio/pages/pages.xml", "pages",
                    $"<Pages xmlns='{V}' xmlns:r='http://schemas.openxmlformats.org/officeDocument/2006/relationships'>" +
                    $"<Page ID='0'>{Sheet("8.5", "11")}<Rel r:id='p1'/></Page><Page ID='1'>{Sheet("11", "8.5")}<Rel r:id='p2'/></Page></Pages>");
                var pages = package.GetPart(new Uri("/visio/pages/pages.xml", UriKind.Relative));
                // The ids p1 and p2 must match the Rel entries in pages.xml.
                AddPart(package, pages, "/visio/pages/page1.xml", "page", $"<PageContents xmlns='{V}'/>", "p1");
                AddPart(package, pages, "/visio/pages/page2.xml", "page", $"<PageContents xmlns='{V}'/>", "p2");
            }
            WithViewer(form =>
            {
                Field<ListBox>(form, "lstioLogic").Items.Add(file);
                Assert.Null(Run(form, "DoRealioLogicWork", "bwioLogicReport").Result);
            });
            var reader = new PdfReader(Path.Combine(WorkFolder, "Tree.pdf"));
            // Three pages and three top-level bookmarks: one named after the file, then one for
            // each drawing page.
            Assert.Equal(3, reader.NumberOfPages);
            Assert.Equal(new[] { "Tree", "Page 1", "Page 2" }, Bookmarks(reader));
            reader.Close();
        }

        [Fact]
        public void ScKeyBasedAuditRecordsTheProjectsVerdict()
        {
            string project = Path.Combine(dir, "Plant.cor");
            // A new project file that the engine opens as a database.
            var db = DBManager.CreateNew(project);
            db.SetVarEntry("S1.SC", 0, "S1");
            db.SetVarEntry("S1.scenario.i.Vessel", 0, "V1");
            // The entries are written to disk before the viewer reads the project.
            db.SaveFile();
            WithViewer(form =>
            {
                var settings = Field<UISettings>(form, "_uiSettings");
                settings.InputFiles = new List<string> { project };
                settings.OutDir = dir;
                // A full report by the vessel audit method, set on the settings that the form's
                // own runs use.
                settings.ReportTypes = ReportTypeEnum.FullReport;
                settings.ReportMethod = ReportMethodEnum.AuditStreamsByVessel;
                // Starts an empty audit list so the run's single entry can be found.
                Global.GetField("auditList").SetValue(null, new ArrayList());
                // isAudit makes the run record a verdict rather than write a report.
                var args = new ReportArgs { FixedOptions = settings.FixedOptions, ReportMethod = settings.ReportMethod, isAudit = true, lanneTec = true };
                var e = new DoWorkEventArgs(null);
                // The method is given the worker, the args, the settings and the report arguments
                // directly, and runs on the viewer thread.
                Call(form, "RunScKeyBased", Field<BackgroundWorker>(form, "backgroundWorker1"), e, settings, args);

                // The run adds exactly one entry; Single throws if there are none or several.
                object verdict = ((ArrayList)Global.GetField("auditList").GetValue(null)).Cast<object>().Single();
                Assert.Equal(project, verdict.GetType().GetProperty("filename").GetValue(verdict));
                // The engine's message, if any, is the verdict; a project that fails it is to be prepared.
                bool ok = string.IsNullOrEmpty((string)verdict.GetType().GetProperty("result").GetValue(verdict));
                Assert.Equal(ok, verdict.GetType().GetProperty("isOK").GetValue(verdict));
                // A passing project leaves Result null; a failing one sets prepare.
                Assert.Equal(ok ? null : "prepare", e.Result);
            });
            // An audit writes no PDF.
            Assert.Empty(Directory.GetFiles(dir, "*.pdf"));
        }

        [Fact]
        public void ScGenerateWorksOnTheListedProjectAndItsLog()
        {
            string earlier = Path.Combine(dir, "Earlier.cor"), listed = Path.Combine(dir, "Listed.cor");
            foreach (string file in new[] { earlier, listed })
            {
                // Each project and its log start out as empty files.
                File.WriteAllText(file, "");
                File.WriteAllText(Path.ChangeExtension(file, ".log"), "");
            }
            // This static flag is set before the form is built and is not restored afterwards.
            Global.GetField("lanneTec").SetValue(null, true);
            // Captured inside the viewer and checked after it has closed.
            object taken = null;
            try
            {
                WithViewer(form =>
                {
                    // As a service, dialogs are only logged; the missing output folder ends the click after the project is taken.
                    Global.GetField("isService").SetValue(null, true);
                    // The settings still name the earlier project, while the list box names
                    // another one; the click must use the list box.
                    Field<UISettings>(form, "_uiSettings").InputFiles = new List<string> { earlier };
                    Field<ListBox>(form, "listFiles").Items.Clear();
                    Field<ListBox>(form, "listFiles").Items.Add(listed);
                    Field<RadioButton>(form, "rbtnScBased").Checked = true;
                    // This output folder does not exist.
                    Field<ComboBox>(form, "cmbDir").Text = Path.Combine(dir, "missing");
                    Call(form, "btnGenerateSCReport_Click", form, EventArgs.Empty);
                    // The global input path records which project the click took.
                    taken = Global.GetField("inputFileFullPath").GetValue(null);
                });
            }
            finally
            {
                // Restored even when the viewer work fails, since later tests share these statics.
                Global.GetField("isService").SetValue(null, false);
                // A viewer that starts with a project set opens it.
                Global.GetField("inputFileFullPath").SetValue(null, "");
            }
            // The project taken is the one listed in the box.
            Assert.Equal(listed, taken);
            // The log of the earlier project, which was not listed, is left in place.
            Assert.True(File.Exists(Path.ChangeExtension(earlier, ".log")));
        }

        [Fact]
        public void FailedScReportEndsWithItsMessageAndIsNotTakenForACancel()
        {
            WithViewer(form =>
            {
                var settings = Field<UISettings>(form, "_uiSettings");
                // The project file does not exist, so the run fails.
                settings.InputFiles = new List<string> { Path.Combine(dir, "Missing.cor") };
                settings.OutDir = dir;
                settings.ReportMethod = ReportMethodEnum.ScenarioBased;
                // The engine's own error handling is reached from the second run of a process on.
                for (int run = 0; run < 2; run++)
                {
                    // New arguments are built for each run, so the second run does not reuse state
                    // from the first.
                    var args = new ReportArgs { FixedOptions = settings.FixedOptions, ReportMethod = settings.ReportMethod, lanneTec = true };
                    var e = new DoWorkEventArgs(null);
                    Call(form, "RunObjectBased", Field<BackgroundWorker>(form, "backgroundWorker1"), e, settings, args);
                    // A failure must not be reported as a cancel, and must give the error result
                    // on both runs.
                    Assert.False(e.Cancel);
                    Assert.Equal("error", e.Result);
                }
            });
        }
    }
}

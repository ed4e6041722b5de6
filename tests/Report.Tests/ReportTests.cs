/*
 * Tests of report code that run against a project file built with DBManager: reading objects into
 * Project and ObjectBasedProject, generating capacity streams through Worker and the
 * discussion-list helper, finding a stored drawing, the bank checks in Worker.DoWork, IOGP
 * datasheet values, inlet-loss rounding and the spec-sheet workbook. Most tests first point
 * SuperHelper at a fresh project from MakeProject and then set ProjectHelper.Project, which the
 * later calls read. Tests that generate streams also set the index and tpp banks first. These
 * helpers hold static state, so each test sets it again rather than relying on an earlier test.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using calnoVio.DBObj;
using calnoVio.ioUnit;
using calnoVio.Report;
using calnoVio.Report.Model;
using calnoVio.ReportCommon;
using calnoVio.ScObj;
using ScObj.Tests;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// What runs without WPF: the model read from a project made through DBManager, stream
    /// generation through the engine stand-in, the worker's checks and the spec-sheet workbook.
    /// Mono has no WPF, so the model is built as the discussion list builds it (no calculation
    /// objects, whose pages are WPF).
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// Vessel V1 protected through piping PID1 by PRV1 (set at 10 bar); scenario SC1 has the
        /// pipe results of one gas segment, as the stream builder reads them.
        /// </summary>
        private static string MakeProject()
        {
            DBManager db = DBManager.CreateNew(Installation.NewProjectPath());
            db.SetVarEntry("V1.V", 0, "V1");
            db.SetVarEntryDesc("V1.vessel.i.pidlink.0", "PID1");
            db.SetVarEntry("PID1.PID", 0, "PID1");
            // The piping's unit operations are numbered uop0 and uop1, a segment and then the PRV,
            // each with its own Type entry.
            db.SetVarEntry("PID1.pid.uop0", 0, "SEG1");
            db.SetVarEntry("PID1.pid.uop0.Type", 1, "Segment");
            db.SetVarEntry("PID1.pid.uop1", 0, "PRV1");
            db.SetVarEntry("PID1.pid.uop1.Type", 0, "PRV");
            db.SetVarEntry("PRV1.PRV", 0, "PRV1");
            // Pset is stored as 1e6; the first test expects this same number back as SiVal and
            // 145.04 in English units.
            db.SetVarEntry("PRV1.prv.i.Pset", 1e6, "Pset");
            db.SetVarEntry("MIX1.CHM", 0, "MIX1");
            db.SetArray("MIX1.chem.o.mw", new List<double> { 28, 32 }, "mw");
            db.SetVarEntryDesc("SC1.scenario.i.Mixture", "MIX1");
            db.SetVarEntryDesc("SC1.scenario.i.Vessel", "V1");
            db.SetVarEntryDesc("SC1.scenario.i.Piping", "PID1");
            db.SetVarEntryDesc("SC1.scenario.pipeg.i.Piping", "PID1");
            db.SetVarEntry("PID1.pid.i.Nseg", 1, "Nseg");
            db.SetPair("SC1.scenario.eos_ldm", new DBPair(1, "ldm"));
            db.SetPair("SC1.scenario.eos_ideal", new DBPair(0, "ideal"));
            db.SetPair("SC1.scenario.vle_search", new DBPair(0, "vle"));
            // The inlet record of segment 0 holds three entries: 400, 500000 and a two-element
            // array. The stream tests expect the 400 to become the temperature of SC1-G-IN.
            db.SetLongData("SC1.scenario.pipeg.o.in.0", new List<IEntryData>
            {
                new VarData { Val = 400 }, new VarData { Val = 500000 }, new ArrayData { Data = new double[] { 1, 3 } },
            });
            // The outlet record has a different layout from the inlet one: five entries, with the
            // array fourth.
            db.SetLongData("SC1.scenario.pipeg.o.out.0", new List<IEntryData>
            {
                new VarData { Val = 390 }, new VarData { Val = 200000 }, new VarData { Val = 40 },
                new ArrayData { Data = new double[] { 1, 3 } }, new VarData { Val = 0.01 },
            });
            db.SaveFile();
            // This path is what tests pass to SuperHelper.SetDb or to a new DBManager.
            return db.FileName;
        }

        private static ReportArgs Args(string project)
        {
            // Splits the project path into file name and folder for the report arguments and fixes
            // English units.
            return new ReportArgs
            {
                InputFull = project,
                FileName = Path.GetFileName(project),
                FileNameDir = Path.GetDirectoryName(project),
                FixedOptions = new FixedReportOptions { SelectedSystem = UnitSystem.English },
            };
        }

        private static BackgroundWorker Background()
        {
            // Both flags are set because a BackgroundWorker throws on ReportProgress when
            // WorkerReportsProgress is false; this lets the code under test report progress and
            // check for cancellation.
            return new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        }

        [Fact]
        public void ProjectReadsItsObjectsInTheChosenUnitSystem()
        {
            // The database and unit system are set before new Project(false) builds the object
            // lists that the asserts read.
            SuperHelper.SetDb(MakeProject());
            SuperHelper.SetUnitSystem(UnitSystem.English);
            ProjectHelper.Project = new Project(false);

            PRV prv = ProjectHelper.Project.PRVList.Single();
            Assert.Equal("PRV1", prv.Name);
            Assert.Equal(1e6, prv.SetPressure.SiVal);
            // 1e6 Pa is about 145.04 psi, so SetP shows the English value to two places while
            // SiVal keeps the stored number.
            Assert.Equal(145.04, prv.SetP.Val, 2);
            Vessel vessel = ProjectHelper.Project.VesselList.Single();
            // Assert.Same checks that the vessel's link and the PRV's protected list hold the same
            // objects, not equal copies.
            Assert.Same(prv, vessel.PidLinks.Single().PRV);
            Assert.Same(vessel, prv.ProtectedEquip.Single());
        }

        [Fact]
        public void ScenarioBasedProjectGathersTheEquipmentOfTheSelectedScenarios()
        {
            SuperHelper.SetDb(MakeProject());
            ProjectHelper.Project = new ObjectBasedProject(new List<object> { "SC1" }, ReportMethodEnum.ScenarioBased);

            IProject project = ProjectHelper.Project;
            Assert.Equal("SC1", project.ScenarioList.Single().Name);
            Assert.Equal("V1", project.VesselList.Single().Name);
            Assert.Equal("PRV1", project.PRVList.Single().Name);

            // ScKeyBased is not handled, and the exception comes from Init; the message is
            // compared whole.
            var error = Assert.Throws<System.ApplicationException>(() => new ObjectBasedProject(new List<object> { "SC1" }, ReportMethodEnum.ScKeyBased).Init());
            Assert.Equal("From ObjectBasedProject: Unknown report method!", error.Message);

            // Equipment based: a default scenario of the vessel is left out.
            SuperHelper.Db.SetVarEntry("SC1.SC", 0, "SC1");
            // SC1 gets its own object key here as well, so the two scenarios are registered alike
            // and both name V1; with V1 selected, only SC1 is expected.
            SuperHelper.Db.SetVarEntry("SC1Default.SC", 0, "SC1Default");
            SuperHelper.Db.SetVarEntryDesc("SC1Default.scenario.i.Vessel", "V1");
            ProjectHelper.Project = new ObjectBasedProject(new List<object> { "V1" }, ReportMethodEnum.EquipmentBased);
            Assert.Equal("SC1", ProjectHelper.Project.ScenarioList.Single().Name);
        }

        [Fact]
        public void StreamGenerationWritesTheCapacityStreamThroughTheEngine()
        {
            string project = MakeProject();
            SuperHelper.SetDb(project);
            SuperHelper.SetIBank(Installation.Id);
            SuperHelper.SetTBank(Installation.Tpp);
            ProjectHelper.Project = new Project(false);
            // The "pipeg" model matches the SC1.scenario.pipeg keys in MakeProject. The pair is
            // added only to the PRV held in memory before GenerateStreams runs.
            var capSc = new CapacityScenario("SC1", "pipeg", true);
            ProjectHelper.Project.PRVList.Single().ScenarioPairList.Add(new ScenarioPair(null, capSc));

            string result = new Worker(Args(project), Background(), new DoWorkEventArgs(null)).GenerateStreams(true);

            // An empty string means success; the stream is named SC1-G-IN, and its temperature is
            // the 400 stored as the first inlet entry.
            Assert.Equal("", result);
            Assert.Equal("SC1-G-IN", capSc.CapStream.Name);
            Assert.Equal(400, SuperHelper.Db.GetVal("SC1-G-IN.strm.i.temp"));
            Assert.Equal("MIX1", SuperHelper.Db.GetDesc("SC1-G-IN.strm.i.Chem"));

            // A scenario without its pipe results fails the generation.
            SuperHelper.Db.RemoveLongEntry("SC1.scenario.pipeg.o.in.0");
            // With the inlet record removed, the second run throws instead of returning a message,
            // and the message names the scenario.
            var error = Assert.Throws<System.ApplicationException>(() => new Worker(Args(project), Background(), new DoWorkEventArgs(null)).GenerateStreams(true));
            Assert.Contains("Scenario = SC1", error.Message);
        }

        // A user-specified flow has no inlet stream; the pipe case after it still gets one.
        private static string UserFlowThenPipe()
        {
            string project = MakeProject();
            SuperHelper.SetDb(project);
            SuperHelper.SetIBank(Installation.Id);
            SuperHelper.SetTBank(Installation.Tpp);
            ProjectHelper.Project = new Project(false);
            // The userflow pair comes first, so the pipeg stream gets written only if generation
            // carries on past a model with no stream.
            foreach (string model in new[] { "userflow", "pipeg" })
                ProjectHelper.Project.PRVList.Single().ScenarioPairList.Add(new ScenarioPair(null, new CapacityScenario("SC1", model, true)));
            return project;
        }

        [Fact]
        public void StreamGenerationGoesOnPastACapacityModelThatHasNoStream()
        {
            string project = UserFlowThenPipe();

            Assert.Equal("", new Worker(Args(project), Background(), new DoWorkEventArgs(null)).GenerateStreams(true));
            Assert.Equal(400, SuperHelper.Db.GetVal("SC1-G-IN.strm.i.temp"));
        }

        [Fact]
        public void DiscussionListStreamsGoOnPastACapacityModelThatHasNoStream()
        {
            UserFlowThenPipe();

            // The helper takes only the flag and uses the project and database that
            // UserFlowThenPipe set, so one setup checks both generation paths.
            Assert.Equal("", calnoVio.Report.Reports.SpreadSheets.SYRAVIODiscussionListHelper.GenerateStreams(true));
            Assert.Equal(400, SuperHelper.Db.GetVal("SC1-G-IN.strm.i.temp"));
        }

        [Fact]
        public void DrawingStoredInTheProjectIsFoundAfterTheProjectIsReadBack()
        {
            string project = MakeProject();
            string drawing = Path.Combine(Path.GetDirectoryName(project), "SC1.vsdx");
            // The drawing file holds only a few bytes; the test checks that the drawing is stored
            // and found again, not what it contains.
            File.WriteAllBytes(drawing, new byte[] { 80, 75, 3, 4 });
            // A fresh DBManager opens the saved project, stores the drawing under the scenario's
            // pfd key and saves. The helpers then reread the project from its path, and no fault
            // tree was stored, so that check is false.
            var db = new DBManager(project);
            Assert.True(db.SetVisio("SC1.pfd.visio", drawing));
            db.SaveFile();

            Assert.True(new calnoVio.Report.Reports.ReliefDevices.PFDFlowDiagramHelper().CheckPFDFlowDrawingExists(project));
            Assert.False(new calnoVio.Report.Reports.ReliefDevices.FaultTreeGraphHelper().CheckFaultTreeExists(project));
        }

        [Fact]
        public void ReportStopsWhenTheIndexBankIsMissing()
        {
            ReportArgs args = Args(MakeProject());
            args.isService = true;
            // Both bank paths in args name missing files. With isService set, the expected error
            // names SC6.ID beside the report assembly rather than the path given.
            args.IBankFullPath = Path.Combine(Installation.Root, "NONE.ID");
            args.TBankFullPath = Installation.Tpp;

            string result = new Worker().DoWork(args, Background(), new DoWorkEventArgs(null));

            string lastTried = Path.Combine(Path.GetDirectoryName(typeof(Worker).Assembly.Location), "SC6.ID");
            Assert.Equal($"Cannot find index bank <{lastTried}> for the file <{args.FileName}>!", result);
        }

        [Fact]
        public void ReportFindsTheIndexBankBesideTheProject()
        {
            ReportArgs args = Args(MakeProject());
            args.isService = true;
            args.IBankFullPath = Path.Combine(Installation.Root, "NONE.ID");
            args.TBankFullPath = Path.Combine(Installation.Root, "NONE.TPP");
            // A copy of the index bank beside the project, with the project's name and an .ID
            // extension, gets DoWork past the index-bank check, so the failure moves on to the tpp
            // bank.
            File.Copy(Installation.Id, Path.ChangeExtension(args.InputFull, ".ID"));

            string result = new Worker().DoWork(args, Background(), new DoWorkEventArgs(null));

            string lastTried = Path.Combine(Path.GetDirectoryName(typeof(Worker).Assembly.Location), "SC6.TPP");
            Assert.Equal($"Cannot find tpp bank <{lastTried}> for the file <{args.FileName}>!", result);
        }

        [Fact]
        public void IogpDatasheetReadsEachValueFromItsOwnKeyInTheCurrentUnit()
        {
            DBManager db = new DBManager(MakeProject());
            // Each datasheet value has its own key, and each is expected back unchanged.
            db.SetVarEntry("PRV1.prv.i.spec.iogp.liquid_MW", 18, "liquid MW");
            db.SetVarEntry("PRV1.prv.i.spec.iogp.liquid_relative_density", 0.8, "liquid relative density");
            db.SetVarEntry("PRV1.prv.i.spec.iogp.vapor_MW", 29, "vapor MW");
            db.SetVarEntry("PRV1.prv.i.spec.iogp.vapor_relative_density", 1.1, "vapor relative density");
            db.SetVarEntry("V1.vessel.i.DesignT", 300, "DesignT");
            db.SetVarEntry("V1.vessel.i.Jacket.MaxT", 400, "MaxT");
            db.SaveFile();
            SuperHelper.SetDb(db.FileName);
            SuperHelper.SetUnitSystem(UnitSystem.English);

            // DesignT 300 K and Jacket.MaxT 400 K become (300 − 273.15) × 1.8 + 32 = 80.33 °F and
            // (400 − 273.15) × 1.8 + 32 = 260.33 °F, so the minimum comes from DesignT and the
            // maximum from Jacket.MaxT.
            var prv = new IOGPPRV("PRV1", "V1");

            Assert.Equal(18, prv.Iogp_liquid_MW);
            Assert.Equal(0.8, prv.Iogp_liquid_relative_density);
            Assert.Equal(29, prv.Iogp_vapor_MW);
            Assert.Equal(1.1, prv.Iogp_vapor_relative_density);
            // Both design temperature limits in the current unit (°F).
            Assert.Equal(80.33, prv.Iogp_min_design_temperature, 2);
            Assert.Equal(260.33, prv.Iogp_max_design_temperature, 2);
        }

        /// <summary>
        /// The percent inlet loss is rounded down to a 0.2 step before it is shown and compared
        /// with the 3 % limit; a value on a step keeps its value.
        /// </summary>
        [Fact]
        public void InletLossOnAStepKeepsItsValue()
        {
            // 0.7 is rounded down to the 0.6 step, and 0.6 is already on a step.
            Assert.Equal(0.6, calnoVio.Report.Tools.NumberHelper.RoundInletP(0.6));
            Assert.Equal(0.6, calnoVio.Report.Tools.NumberHelper.RoundInletP(0.7));
        }

        [Fact]
        public void SpecSheetsSavedAsXamlBecomeOneWorksheetEach()
        {
            string xaml = Path.Combine(Installation.Root, "PRV1.xaml");
            // The XAML holds one table: a title cell spanning two columns, then a row with a label
            // and a Run whose text is in its Text attribute; the asserts expect a merged title
            // cell and "145" stored as a number.
            File.WriteAllText(xaml, "<Section xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"><Table><TableRowGroup>" +
                "<TableRow><TableCell ColumnSpan=\"2\"><Paragraph><Run>PRV DATA</Run></Paragraph></TableCell></TableRow>" +
                "<TableRow><TableCell><Paragraph><Run>Set pressure</Run></Paragraph></TableCell><TableCell><Paragraph><Run Text=\"145\" /></Paragraph></TableCell></TableRow>" +
                "</TableRowGroup></Table></Section>");
            string xlsx = Path.Combine(Installation.Root, "Sheets.xlsx");
            // The worksheet is expected under the XAML file's name without its extension, "PRV1".
            var generator = new SpecSheetExcelGenerator.SpecSheetGenerator();

            // A list holding only a path that does not exist returns the not-found message and no
            // workbook; the second call, with the real file, returns "done" and writes the
            // workbook.
            Assert.Equal("No spec sheet was found.", generator.GenerateSpecSheets(new ArrayList { xaml + ".missing" }, xlsx, Background()));
            Assert.Equal("done", generator.GenerateSpecSheets(new ArrayList { xaml }, xlsx, Background()));

            using (var book = new ClosedXML.Excel.XLWorkbook(xlsx))
            {
                var sheet = book.Worksheet("PRV1");
                Assert.Equal("PRV DATA", sheet.Cell(1, 1).GetString());
                Assert.True(sheet.Cell(1, 2).IsMerged());
                Assert.Equal("Set pressure", sheet.Cell(2, 1).GetString());
                Assert.Equal(145, sheet.Cell(2, 2).GetDouble());
            }
        }
    }
}

/*
 * Tests the stream builder end to end. Each worker reads scenario results,
 * DoStreamHelper.BatchGenerateStream runs the engine program from the temporary installation, and
 * the stream entries that come back are checked. Project() builds scenario SC1 with gas pipe
 * results for mixture MIX1, saves it, and registers the project and both banks with SuperHelper.
 * It returns the helper's own DBManager, so assertions read what the run writes.
 * BatchGenerateStream returns null on success and an error message otherwise. Its out parameter
 * names the engine instance that ran.
 */
using System.Collections.Generic;
using calnoVio.DBObj;
using calnoVio.ScObj;
using calnoVio.StreamBuilder;
using calnoVio.StreamBuilder.Models;
using Xunit;

namespace ScObj.Tests
{
    public class StreamBuilderTests
    {
        /// <summary>
        /// A project whose scenario SC1 has pipe results for one gas segment (two components)
        /// and whose mixture is MIX1; the banks are set as the viewer sets them.
        /// </summary>
        private static DBManager Project(bool withMixture = true, int segments = 1)
        {
            DBManager db = DBManager.CreateNew(Installation.NewProjectPath());
            if (withMixture)
            {
                db.SetVarEntry("MIX1.CHM", 0, "MIX1");
            }
            // Molecular weights 28 and 32 for the two components.
            db.SetArray("MIX1.chem.o.mw", new List<double> { 28, 32 }, "mw");
            db.SetVarEntryDesc("SC1.scenario.i.Mixture", "MIX1");
            db.SetVarEntryDesc("SC1.scenario.pipeg.i.Piping", "PID1");
            db.SetVarEntry("PID1.pid.i.Nseg", segments, "Nseg");
            db.SetVarEntry("PID1.pid.uop0.Type", 1, "Type");
            db.SetPair("SC1.scenario.eos_ldm", new DBPair(1, "ldm"));
            db.SetPair("SC1.scenario.eos_ideal", new DBPair(0, "ideal"));
            db.SetPair("SC1.scenario.vle_search", new DBPair(0, "vle"));
            // Inlet of segment 0. The tests expect the stream temperature to be the first value,
            // 400. They expect the mass rate to be 28·1 + 32·3 = 124 from the molar flows {1, 3}.
            db.SetLongData("SC1.scenario.pipeg.o.in.0", new List<IEntryData>
            {
                new VarData { Val = 400 }, new VarData { Val = 500000 }, new ArrayData { Data = new double[] { 1, 3 } },
            });
            db.SetLongData("SC1.scenario.pipeg.o.out.0", new List<IEntryData>
            {
                new VarData { Val = 390 }, new VarData { Val = 200000 }, new VarData { Val = 40 },
                new ArrayData { Data = new double[] { 1, 3 } }, new VarData { Val = 0.01 },
            });
            db.SaveFile();
            // The project is set by file name, and the banks are set after it, in the order the
            // viewer uses.
            SuperHelper.SetDb(db.FileName);
            SuperHelper.SetIBank(Installation.Id);
            SuperHelper.SetTBank(Installation.Tpp);
            return SuperHelper.Db;
        }

        [Fact]
        public void StreamBuilderWritesTheInputsRunsTheEngineAndReadsItsResult()
        {
            DBManager db = Project();
            // The lower-case stream name "s1" shows up in the entries as "S1".
            var workers = new List<BaseStreamWorker> { new PipegStreamWorker("SC1", "s1", true) };

            string instance;
            Assert.Null(DoStreamHelper.BatchGenerateStream(workers, true, out instance));

            Assert.Equal("DOSTREAM", instance);
            // The engine writes streambuilder.Error into the project, and 0 here marks a
            // successful run.
            Assert.Equal(0, SuperHelper.Db.GetVarEntry("streambuilder.Error").Val);
            Assert.True(db.HasVarEntry("S1.STR"));
            Assert.Equal(400, db.GetVal("S1.strm.i.temp"));
            Assert.Equal("MIX1", db.GetDesc("S1.strm.i.Chem"));
            Assert.Equal(28 + 96, db.GetVal("S1.strm.i.mdot"), 6);
            // The mass fractions are each component's share of 124: 28/124 and 96/124.
            Assert.Equal(new List<double> { 28 / 124.0, 96 / 124.0 }, db.GetList("S1.strm.o.mass"));

            // The stream now matches its inputs, so a second run has nothing to generate.
            Assert.Null(DoStreamHelper.BatchGenerateStream(workers, true, out instance));
            // When nothing is generated, no engine instance is reported.
            Assert.Null(instance);
        }

        [Fact]
        public void TwoPhasePipeStreamGetsTheVapourShareOfTheFlow()
        {
            DBManager db = Project();
            db.SetVarEntryDesc("SC1.scenario.pipe2p.i.Piping", "PID1");
            // The liquid moles {3, 0} and vapour moles {0, 1} give a vapour fraction of 1 / (3 +
            // 1) = 0.25.
            db.SetLongData("SC1.scenario.pipe2p.o.in.0", new List<IEntryData>
            {
                new VarData { Val = 400 }, new VarData { Val = 500000 }, new ArrayData { Data = new double[] { 3, 0 } }, new ArrayData { Data = new double[] { 0, 1 } },
            });
            db.SetLongData("SC1.scenario.pipe2p.o.out.0", new List<IEntryData>
            {
                new VarData { Val = 390 }, new VarData { Val = 200000 }, new ArrayData { Data = new double[] { 3, 0 } }, new ArrayData { Data = new double[] { 0, 1 } },
                new VarData { Val = 0.01 }, new VarData { Val = 40 },
            });
            string instance;
            Assert.Null(DoStreamHelper.BatchGenerateStream(new List<BaseStreamWorker> { new Pipe2pStreamWorker("SC1", "s2", true) }, true, out instance));
            Assert.Equal(0.25, db.GetVal("S2.strm.i.vof"), 6);
        }

        [Fact]
        public void IdealNozzleExitStreamKeepsItsVapourFraction()
        {
            DBManager db = Project();
            // One component with mass fraction 1 lets the ideal nozzle exit state be copied as is,
            // including vof 0.5.
            db.SetVarEntry("MIX1.chem.i.n", 1, "n");
            db.SetArray("MIX1.chem.i.cid", new List<double> { 1 }, "cid");
            db.SetArray("SC1.scenario.iflow.i.mfrac", new List<double> { 1 }, "mfrac");
            db.SetVarEntry("SC1.scenario.iflow.o.vof", 0.5, "vof");
            db.SetVarEntry("SC1.scenario.iflow.o.T", 390, "T");
            db.SetVarEntry("SC1.scenario.iflow.o.P", 200000, "P");
            string instance;
            Assert.Null(DoStreamHelper.BatchGenerateStream(new List<BaseStreamWorker> { new IFlowStreamWorker("SC1", "s3", false) }, true, out instance));
            Assert.Equal(0.5, db.GetVal("S3.strm.i.vof"), 6);
        }

        [Fact]
        public void EngineErrorIsReportedToTheCaller()
        {
            Project(withMixture: false);
            string instance;
            string result = DoStreamHelper.BatchGenerateStream(new List<BaseStreamWorker> { new PipegStreamWorker("SC1", "s1", true) }, true, out instance);
            // The engine's own message is returned after the fixed "Batch stream generation
            // failed" prefix.
            Assert.Equal("Batch stream generation failed. Error = The mixture MIX1 of stream S1 does not exist.", result);
        }

        [Fact]
        public void WorkerWithoutDataOrWithoutLeaveToRunIsRefused()
        {
            Project(segments: 0);
            string instance;
            string result = DoStreamHelper.BatchGenerateStream(new List<BaseStreamWorker> { new PipegStreamWorker("SC1", "s1", true) }, true, out instance);
            // With no segments, the worker has no data, and the error names the stream.
            Assert.StartsWith("Error with generating stream: S1.", result);

            Project();
            // A false second argument refuses the run before the engine starts, so
            // streambuilder.Error is never written.
            result = DoStreamHelper.BatchGenerateStream(new List<BaseStreamWorker> { new PipegStreamWorker("SC1", "s1", true) }, false, out instance);
            Assert.Equal("Please prepare the SuperChems™ file before generating report!", result);
            Assert.False(SuperHelper.Db.HasVarEntry("streambuilder.Error"));
        }

        [Fact]
        public void ErunStartsTheEngineOnTheOpenProject()
        {
            DBManager db = Project();
            // The script must exist in WSUPER before Erun can hand it to the engine.
            System.IO.File.WriteAllText(System.IO.Path.Combine(calnoVio.Base.Path.SuperChemsDirectory, "WSUPER", "SCUI_manageprojectfiles.EAL"), "");

            SuperHelper.Erun("SCUI_manageprojectfiles.EAL", false, false, true);
            // The engine writes to the project file, so the in-memory manager is reloaded before
            // the check.
            db.Reload();

            Assert.Equal(-1, db.GetVal("SCUI_manageprojectfiles.Error"));
        }
    }
}

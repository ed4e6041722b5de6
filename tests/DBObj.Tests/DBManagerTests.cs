/*
 * Exercises DBManager round trips on a project database made by SampleProject.Create. The tests
 * cover opening a saved file, renaming and removing entries, dumping and merging between files,
 * refusing non-project input and storing a drawing. xUnit builds a new instance for each test and
 * calls Dispose after it, so every test gets its own temp folder. The File helper names paths
 * inside that folder.
 */
using System;
using System.IO;
using System.Linq;
using calnoVio.DBObj;
using Xunit;

namespace DBObj.Tests
{
	public class DBManagerTests : IDisposable
	{
		private readonly string dir = Path.Combine(Path.GetTempPath(), "DBObjTests_" + Guid.NewGuid().ToString("N"));

		public DBManagerTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			// Deletes recursively, so files written by the test go with the folder.
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// This helper hides System.IO.File inside the class, which is why the tests write files
		/// through the full name.
		/// </summary>
		private string File(string name)
		{
			return Path.Combine(dir, name);
		}

		[Fact]
		public void SavedProjectOpensWithTheSameEntries()
		{
			SampleProject.Create(File("sample.cor"));

			var db = new DBManager(File("sample.cor"));

			Assert.Equal(0, db.ErrorCode);
			Assert.Equal(101325, db.GetVal("pv1.P"));
			Assert.Equal("Design pressure", db.GetDesc("pv1.P"));
			Assert.Equal(new[] { "pv1" }, db.GetObjList(".Name"));
			Assert.Equal(new double[] { 300, 310, 320 }, db.GetList("pv1.o.T"));
			Assert.Equal("Temperatures", db.ArrayDB["pv1.o.T"].Desc);
			Assert.Equal(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } }, db.GetArray2("pv1.o.grid"));
			var path = db.GetLongData("pv1.o.path");
			var start = (VarData)path[0];
			Assert.Equal(new object[] { 1, 2.5, "start" }, new object[] { start.DataType, start.Val, start.Desc });
			Assert.Equal(new double[] { 7, 8, 9 }, ((ArrayData)path[1]).Data);
			Assert.Equal(SampleProject.NotesFile, ((DosFileEntry)db.Get("notes.txt")).File);
			Assert.Equal("SI", db.GetXml("projectInfo").Element("unit").Value);
		}

		[Fact]
		public void RenamedAndRemovedEntriesStaySoAfterSaving()
		{
			var db = SampleProject.Create(File("sample.cor"));

			// The prefix swap touches five entries across all collections; a count different from
			// five fails here.
			Assert.Equal(5, db.RenameByMethod("pv1.", "pv2.", DBManager.Method_StartsWith, DBManager.Coll_All));
			Assert.Equal(1, db.RemoveByRegEx(@"\.grid$", DBManager.Coll_Array));
			Assert.True(db.Remove("notes.txt"));
			db.SaveFile();

			var reopened = new DBManager(File("sample.cor"));
			Assert.Equal("Design pressure", reopened.GetDesc("pv2.P"));
			Assert.Equal("pv2.o.path", reopened.Get("pv2.o.path").EntryName);
			Assert.Null(reopened.Get("pv1.P"));
			Assert.False(reopened.HasArray("pv2.o.grid"));
			Assert.False(reopened.HasDosFileEntry("notes.txt"));
		}

		[Fact]
		public void DumpedEntriesMergeIntoAnotherProject()
		{
			var db = SampleProject.Create(File("sample.cor"));
			db.SetVarEntry("scenario.i.Name", 1, "kept");
			// Only entries starting with "pv1.o." go into dump.cor; pv1.P is left out, as the last
			// assertion checks.
			db.DumpByMethod(File("dump.cor"), "pv1.o.", DBManager.Method_StartsWith, DBManager.Coll_All);

			var other = DBManager.CreateNew(File("other.cor"));
			other.SetVarEntry("scenario.i.Name", 2, "other");
			other.MergeAll(File("dump.cor"));
			// "scenario.i.Name" already exists in other and keeps "other", so a merge does not
			// overwrite existing entries; "project.Name" is absent there and is taken from
			// sample.cor.
			other.MergeByRegex(File("sample.cor"), "Name$", DBManager.Coll_Var);

			// Sorted ordinally because the assertion compares sequences in order.
			Assert.Equal(new[] { "pv1.o.T", "pv1.o.grid", "pv1.o.path" }, other.GetByMethod("pv1.o.", DBManager.Method_StartsWith, DBManager.Coll_All).OrderBy(n => n, StringComparer.Ordinal));
			Assert.Equal("other", other.GetDesc("scenario.i.Name"));
			Assert.Equal("Sample project", other.GetDesc("project.Name"));
			Assert.False(other.HasVarEntry("pv1.P"));
		}

		[Fact]
		public void AFileThatIsNoProjectIsRefused()
		{
			System.IO.File.WriteAllText(File("text.cor"), "This is not a project database.");

			// Plain text without a project header is refused with a message naming the header; a
			// missing file is refused the same way.
			var error = Assert.Throws<ApplicationException>(() => new DBManager(File("text.cor")));
			Assert.Contains("header", error.Message);
			Assert.Throws<ApplicationException>(() => new DBManager(File("missing.cor")));
		}

		[Fact]
		public void CompressedDrawingIsSavedAndComesBackWhole()
		{
			var db = SampleProject.Create(File("sample.cor"));
			// 5000 bytes of (i % 7 * i) cut to a byte, so the drawing is neither constant nor
			// random.
			var drawing = Enumerable.Range(0, 5000).Select(i => (byte)(i % 7 * i)).ToArray();
			System.IO.File.WriteAllBytes(File("drawing.vsd"), drawing);

			Assert.True(db.SetVisio("drawing", File("drawing.vsd")));
			db.SaveFile();
			// The drawing is read from a fresh DBManager on the saved file, so it must have come
			// through SaveFile.
			Assert.True(new DBManager(db.FileName).GetVisio("drawing", File("copy.vsd")));
			Assert.Equal(drawing, System.IO.File.ReadAllBytes(File("copy.vsd")));
		}
	}
}

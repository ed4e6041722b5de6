using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Linq;
using calnoVio.DBObj;

namespace DBObj.Tests
{
	/// <summary>
	/// Makes a small project database (.COR) through DBManager, as sample input for tests and
	/// tries. Other test projects may link this file.
	/// </summary>
	public static class SampleProject
	{
		public static readonly byte[] NotesFile = Encoding.ASCII.GetBytes("Sample notes\r\n");

		public static DBManager Create(string path)
		{
			DBManager db = DBManager.CreateNew(path);
			db.SetVarEntry("project.Name", 1, "Sample project");
			db.SetVarEntry("pv1.Name", 0, "pv1");
			db.SetVarEntry("pv1.P", 101325, "Design pressure");
			db.SetArray("pv1.o.T", new List<double> { 300, 310, 320 }, "Temperatures");
			var grid = new ArrayData { Data = new double[] { 1, 2, 3, 4, 5, 6 }, Sizes = new[] { 2, 3 } };
			db.SetArray("pv1.o.grid", grid, "Grid");
			db.SetLongData("pv1.o.path", new List<IEntryData>
			{
				new VarData { DataType = 1, Val = 2.5, Desc = "start" },
				new ArrayData { Data = new double[] { 7, 8, 9 } },
			});
			db.SetDosFileEntry("notes.txt", NotesFile);
			db.SetXml("projectInfo", new XElement("projectInfo", new XAttribute("name", "Sample"), new XElement("unit", "SI")));
			db.SaveFile();
			return db;
		}
	}
}

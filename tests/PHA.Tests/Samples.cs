/*
 * Builds throwaway input files for the tests: a fresh temp folder, a study workbook whose node
 * flags, picture and risk matrix can be switched on or off, a zipped project made of DataSet XML
 * parts plus a workbook, and a one-page PDF. Callers get a folder from NewFolder and pass it to
 * the builders, and each builder writes into that folder and returns the path of what it made.
 * PdfText and RunSta are separate helpers for reading PDF output and for running code on an STA
 * thread, and they share no state with the builders.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using ClosedXML.Excel;
using iTextSharp.text.pdf;

namespace PHA.Tests
{
    /// <summary>Small PHAGlobal study workbooks and PSMPro projects made for the tests.</summary>
    internal static class Samples
    {
        /// <summary>
        /// Returns a new, empty directory under the system temp path; the "N" format of a fresh
        /// Guid gives 32 hex digits with no dashes, so each call gets its own folder and tests
        /// never see each other's files.
        /// </summary>
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pha-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A PHAGlobal study: node flags in attNod, two node sheets with an "info" picture (Reactor's optional), nodInfo, Options, and optionally a Risk Ranking sheet.</summary>
        public static string PhaGlobalStudy(string dir, bool withNodeFlags = true, bool reactorPicture = true, bool riskRanking = false)
        {
            // The file name is fixed, so a second call with the same folder overwrites the earlier
            // study.
            string file = Path.Combine(dir, "Study1.xlsx");
            using (var book = new XLWorkbook())
            {
                // With withNodeFlags false the attNod sheet is not added at all, which lets a test
                // cover a study with no node flags.
                if (withNodeFlags)
                {
                    var flags = book.AddWorksheet("attNod");
                    flags.Cell(1, 1).Value = "Reactor";
                    flags.Cell(2, 1).Value = "Column";
                }
                // Each node sheet gets a green header row and two deviation rows, and only row 2
                // has a recommendation; row 2's deviation carries the node name, e.g.
                // "NoFlowReactor", so the two sheets can be told apart.
                foreach (string node in new[] { "Reactor", "Column" })
                {
                    var ws = book.AddWorksheet(node);
                    string[] headers = { "#", "Deviation", "Causes", "Recommendations" };
                    for (int c = 0; c < headers.Length; c++)
                    {
                        ws.Cell(1, c + 1).Value = headers[c];
                        ws.Cell(1, c + 1).Style.Fill.BackgroundColor = XLColor.LightGreen;
                    }
                    ws.Cell(2, 1).Value = "1.1";
                    ws.Cell(2, 2).Value = "NoFlow" + node;
                    ws.Cell(2, 3).Value = "PumpTrip";
                    ws.Cell(2, 4).Value = "AddAlarm";
                    ws.Cell(3, 1).Value = "1.2";
                    ws.Cell(3, 2).Value = "HighPressure";
                    ws.Cell(3, 3).Value = "ValveShut";
                    // The continue skips only the picture, after the cells are filled, so a
                    // Reactor sheet without a picture still has its rows; the Column sheet gets a
                    // picture in every case.
                    if (node == "Reactor" && !reactorPicture)
                        continue;
                    // The picture is named "info" and anchored at H1, clear of the four data
                    // columns; the using disposes the stream once AddPicture has read it.
                    using (var picture = PngStream(120, 40))
                        ws.AddPicture(picture, "info").MoveTo(ws.Cell(1, 8));
                }
                // nodInfo has eight headers but data only in columns 6 to 8 of row 2, so Id, Unit,
                // Area, Session and Team stay empty.
                var info = book.AddWorksheet("nodInfo");
                string[] infoHeaders = { "Id", "Unit", "Area", "Session", "Team", "Node", "StudyType", "Description" };
                for (int c = 0; c < infoHeaders.Length; c++) info.Cell(1, c + 1).Value = infoHeaders[c];
                info.Cell(2, 6).Value = "Reactor";
                info.Cell(2, 7).Value = "HAZOP";
                info.Cell(2, 8).Value = "FeedSection";
                book.AddWorksheet("Options").Cell(1, 6).Value = "Revision1";
                if (riskRanking)
                {
                    // Named ranges of the risk matrix; the second consequence row has an empty range cell.
                    var risk = book.AddWorksheet("Risk Ranking");
                    // Walks the range's cells row by row, giving each cell the next value and
                    // blanking the cells left once the values run out, then registers the whole
                    // range under the name; for "A5:H7" with two values, the other 22 cells become
                    // empty strings.
                    void Named(string name, string address, params string[] values)
                    {
                        var range = risk.Range(address);
                        int i = 0;
                        foreach (var cell in range.Cells()) cell.Value = i < values.Length ? values[i++] : "";
                        range.AddToNamed(name);
                    }
                    // A1:D3 is three rows of four cells, so the twelve values make a header row
                    // and two likelihood rows, each with an empty third column.
                    Named("Likely", "A1:D3", "Range", "Event", "", "Impact", "1", "Rare", "", "Small", "2", "Often", "", "Large");
                    Named("Consequence", "A5:H7", "Range", "People");
                    // These cells lie inside the Consequence range and are written after Named has
                    // blanked it; written before that call, they would be cleared again.
                    risk.Cell(6, 2).Value = "FirstAid"; risk.Cell(7, 1).Value = "2"; risk.Cell(7, 2).Value = "Fatality";
                    Named("ConsequenceList", "B10:C10", "Minor", "Major");
                    Named("LikelyList", "A11:A12", "Rare", "Frequent");
                    // Filled row by row: B11 "A", C11 "B", B12 "B", C12 "C".
                    Named("Matrix", "B11:C12", "A", "B", "B", "C");
                    Named("RiskLevel", "A14:E14", "A", "", "Tolerable", "", "Low");
                }
                // Saving inside the using writes the workbook before it is disposed.
                book.SaveAs(file);
            }
            return file;
        }

        /// <summary>
        /// Draws a solid bitmap of the given size, encodes it as PNG into a memory stream and
        /// rewinds it to position 0 so the reader starts at the first byte; the caller disposes the
        /// stream.
        /// </summary>
        private static Stream PngStream(int width, int height)
        {
            var stream = new MemoryStream();
            using (var bitmap = new Bitmap(width, height))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.SteelBlue);
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            }
            stream.Position = 0;
            return stream;
        }

        /// <summary>A .phag project with two HAZOP nodes, one team member and one session.</summary>
        public static string PsmProProject(string dir, bool riskRanges = false)
        {
            // The parts go into a "parts" subfolder, and each path added to files is zipped into
            // the project at the end: the workbook first, then the five XML DataSets.
            string work = Path.Combine(dir, "parts");
            Directory.CreateDirectory(work);
            var files = new List<string>();

            string xlsx = Path.Combine(work, "Plant.xlsx");
            using (var book = new XLWorkbook())
            {
                // Each sheet holds one row: deviation, cause, "3" and "2" in columns 3 and 4, and
                // the recommendation in column 6. This matches the NodeColumn locations below,
                // where C and L are filled and R (location 5) is left empty.
                foreach (string name in new[] { "Reactor", "Column" })
                {
                    var ws = book.AddWorksheet(name);
                    ws.Cell(1, 1).Value = "NoFlow" + name;
                    ws.Cell(1, 2).Value = "PumpTrip";
                    ws.Cell(1, 3).Value = "3";
                    ws.Cell(1, 4).Value = "2";
                    ws.Cell(1, 6).Value = "AddAlarm";
                }
                book.SaveAs(xlsx);
            }
            files.Add(xlsx);

            // Rows are added positionally in column order. Columns added by name only are string
            // columns, so the ints and bools below are stored as text. Each node gets six
            // NodeColumn rows with locations 1 to 6.
            var nodes = new DataSet("Nodes");
            var node = nodes.Tables.Add("Node");
            foreach (string c in new[] { "Name", "TemplateType", "Description" }) node.Columns.Add(c);
            var columns = nodes.Tables.Add("NodeColumn");
            foreach (string c in new[] { "Node", "ID", "Name", "location", "Usage", "Type", "Numbering", "IsNumberingColumn", "ParentColumn", "Hidden", "Width" }) columns.Columns.Add(c);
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
            files.Add(Write(nodes, work, "Nodes.xml"));

            // One session, one member and one attendance row that links them to the Reactor node
            // by their names.
            var team = new DataSet("Team");
            team.Tables.Add("TeamMember").Columns.AddRange(new[] { new DataColumn("Name"), new DataColumn("Role"), new DataColumn("Company") });
            team.Tables["TeamMember"].Rows.Add("Ann", "Leader", "Acme");
            team.Tables.Add("Session").Columns.AddRange(new[] { new DataColumn("ID"), new DataColumn("SessionDate"), new DataColumn("SessionTime"), new DataColumn("Duration") });
            team.Tables["Session"].Rows.Add("1", "2024-03-01", "09:00:00", "4");
            team.Tables.Add("Attendance").Columns.AddRange(new[] { new DataColumn("Session"), new DataColumn("Node"), new DataColumn("Member"), new DataColumn("Attendance") });
            team.Tables["Attendance"].Rows.Add("1", "Reactor", "Ann", "Yes");
            files.Add(Write(team, work, "Team.xml"));

            var variables = new DataSet("Variables");
            foreach (string t in new[] { "ProjectDesc", "MOC", "PIReview" }) variables.Tables.Add(t).Columns.Add("Description");
            var vars = variables.Tables.Add("Variables");
            vars.Columns.Add("Key"); vars.Columns.Add("Value");
            // Both sort keys get the same string: "ASC" when riskRanges is set, otherwise "1".
            string sort = riskRanges ? "ASC" : "1";
            vars.Rows.Add("ConsequenceSort", sort); vars.Rows.Add("LikelyhoodSort", sort); vars.Rows.Add("IsTranspose", "0");
            files.Add(Write(variables, work, "Variables.xml"));

            // The matrix is 3 by 3, with the row key in the likelyhood column and the columns "1"
            // to "3"; e.g. likelihood 2, column 3 gives "C". Each letter's colour is stored as the
            // decimal string of its ARGB integer.
            var risk = new DataSet("RiskMatrix");
            var matrix = risk.Tables.Add("Matrix");
            foreach (string c in new[] { "likelyhood", "1", "2", "3" }) matrix.Columns.Add(c);
            matrix.Rows.Add("1", "A", "A", "B"); matrix.Rows.Add("2", "A", "B", "C"); matrix.Rows.Add("3", "B", "C", "C");
            var levels = risk.Tables.Add("MatrixRiskLevel");
            levels.Columns.Add("Letter"); levels.Columns.Add("Color");
            levels.Rows.Add("A", Color.Green.ToArgb().ToString()); levels.Rows.Add("B", Color.Yellow.ToArgb().ToString()); levels.Rows.Add("C", Color.Red.ToArgb().ToString());
            if (riskRanges)
            {
                // Likelihood and consequence ranges; two likelihood rows share range 1.
                levels.Columns.Add("RiskMatrix");
                var likely = risk.Tables.Add("MatrixLikelyhood");
                foreach (string c in new[] { "ID", "RiskMatrix", "Range", "Event", "Impact" }) likely.Columns.Add(c);
                likely.Rows.Add("1", "1", "1", "Rare", "Small"); likely.Rows.Add("2", "1", "1", "Seldom", "Small");
                likely.Rows.Add("3", "1", "2", "Occasional", "Medium"); likely.Rows.Add("4", "1", "3", "Frequent", "Large");
                var consequences = risk.Tables.Add("MatrixConsequences");
                foreach (string c in new[] { "ID", "RiskMatrix", "Range", "People" }) consequences.Columns.Add(c);
                consequences.Rows.Add("1", "1", "1", "FirstAid"); consequences.Rows.Add("2", "1", "2", "Injury"); consequences.Rows.Add("3", "1", "3", "Fatality");
                risk.Tables.Add("SeverityCriteria").Columns.Add("Description");
                risk.Tables["SeverityCriteria"].Rows.Add("Worst credible case");
            }
            files.Add(Write(risk, work, "RiskMatrix.xml"));

            var lookups = new DataSet("Lookups");
            lookups.Tables.Add("Category").Columns.Add("Description");
            files.Add(Write(lookups, work, "Lookups.xml"));

            // The project file is written beside the parts folder, not inside it, from the
            // collected part paths.
            string project = Path.Combine(dir, "Plant.phag");
            calnoVio.DorviVex.FileZip.ZipAll(files, "", project);
            return project;
        }

        /// <summary>A one-page ad PDF.</summary>
        public static string AdPdf(string dir)
        {
            // FileMode.Create replaces any earlier ad.pdf. Close finishes the document while the
            // stream is still open, and the using disposes the stream afterwards.
            string file = Path.Combine(dir, "ad.pdf");
            using (var stream = new FileStream(file, FileMode.Create))
            {
                var document = new iTextSharp.text.Document();
                PdfWriter.GetInstance(document, stream);
                document.Open();
                document.Add(new iTextSharp.text.Paragraph("AdvertPage"));
                document.Close();
            }
            return file;
        }

        /// <summary>
        /// WriteSchema stores the table schema with the rows, so the columns can be rebuilt even
        /// for a table with no rows, such as Category.
        /// </summary>
        private static string Write(DataSet data, string dir, string name)
        {
            string file = Path.Combine(dir, name);
            data.WriteXml(file, XmlWriteMode.WriteSchema);
            return file;
        }

        /// <summary>The decoded content of every stream (pages and the page templates they draw), to find the text drawn.</summary>
        public static string PdfText(PdfReader reader)
        {
            // Starts at 1 because object 0 in a PDF cross-reference table is the head of the free
            // list. Only stream objects are decoded, as Windows-1252. The empty catch skips any
            // stream that cannot be read or decoded, so the result can lack some streams.
            var text = new StringBuilder();
            for (int i = 1; i < reader.XrefSize; i++)
            {
                if (reader.GetPdfObject(i) is PrStream stream)
                {
                    try { text.Append(Encoding.GetEncoding(1252).GetString(PdfReader.GetStreamBytes(stream))); }
                    catch (Exception) { }
                }
            }
            return text.ToString();
        }

        /// <summary>Runs the action on an STA thread, as the viewer does, and rethrows its failure.</summary>
        public static void RunSta(Action action)
        {
            // The action's exception is caught on the new thread and kept in this local; after
            // Join it is rethrown on the caller's thread with the original as InnerException.
            Exception failure = null;
            var thread = new Thread(() => { try { action(); } catch (Exception e) { failure = e; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) throw new Exception("STA action failed", failure);
        }
    }
}

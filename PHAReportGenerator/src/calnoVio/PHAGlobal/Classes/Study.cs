/*
 * Loads a project archive into memory. The constructor unzips it to a working folder, loads the
 * first workbook found there into the given book, and turns the XML data sets into nodes, columns,
 * team members and sessions. Nodes and team members must be built before sessions, because
 * attendance rows find their node and member by name. tempFolder stays set after loading so
 * ReadDataSet can find files, and CurrentNode links the workbook's selected sheet back to its
 * StudyNode by sheet name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DevExpress.Spreadsheet;

namespace calnoVio.PHAGlobal.Classes
{
    /// <summary>
    /// A PSMPro project (.phag, or .ioa for an audit): a zip holding the study workbook (.xlsx, one
    /// sheet per node, rows from the first row on, column n of a sheet is the node column at
    /// location n), Nodes.xml (tables Node and NodeColumn), Team.xml (TeamMember, Session,
    /// Attendance), Variables.xml, RiskMatrix.xml and Lookups.xml (DataSets written with their
    /// schema), and the optional reportOptions.xml, reportsections.xml and ioLogic/&lt;node&gt; entries.
    /// </summary>
    public class Study
    {
        /// <summary>
        /// Makes an empty study whose tempFolder is the folder given by
        /// calnoVio.Base.Path.GetFolder; Nodes and StudyTeam start empty and book stays unset.
        /// </summary>
        public Study()
        {
            tempFolder = calnoVio.Base.Path.GetFolder();
        }

        /// <summary>
        /// Reads every part of the archive at path in one pass, in a fixed order: workbook,
        /// variables, risk matrix and lookups, nodes, then team.
        /// </summary>
        public Study(string path, IWorkbook book, IWorkbook editorBook)
        {
            this.book = book;
            // tempFolder must be set before any ReadDataSet call, because each file is read from
            // that folder by name.
            tempFolder = DorviVex.FileZip.UnZip(path).FullName;
            StudyName = System.IO.Path.GetFileNameWithoutExtension(path);
            // First throws if the folder has no .xlsx file; if there are several, the first one
            // Directory.GetFiles returns is loaded.
            book.LoadDocument(Directory.GetFiles(tempFolder, "*.xlsx").First());
            VariablesData = ReadDataSet("Variables.xml");
            RiskMatrixData = ReadDataSet("RiskMatrix.xml");
            LookupData = ReadDataSet("Lookups.xml");
            // Company and Unit come from the first Variables row only. They stay null when the
            // table is missing or empty, and a missing column gives an empty string instead.
            DataTable variables = VariablesData.Tables["Variables"];
            if (variables != null && variables.Rows.Count > 0)
            {
                DataRow v = variables.Rows[0];
                Company = variables.Columns.Contains("Company") ? v["Company"].ToString() : "";
                Unit = variables.Columns.Contains("Unit") ? v["Unit"].ToString() : "";
            }

            DataSet nodes = ReadDataSet("Nodes.xml");
            // Each Node row becomes a StudyNode. TemplateType must hold a member name or number of
            // the enumeration, or Enum.Parse throws; the name match is case-sensitive.
            foreach (DataRow n in nodes.Tables["Node"].Rows)
            {
                var node = new StudyNode
                {
                    Name = n["Name"].ToString(),
                    TemplateType = (HelperClasses.Enumerations.TemplateType)Enum.Parse(typeof(HelperClasses.Enumerations.TemplateType), n["TemplateType"].ToString()),
                    Info = new NodeInfo
                    {
                        Description = Text(n, "Description"), Date = Text(n, "Date"), System = Text(n, "System"),
                        DrawingNumbers = Text(n, "DrawingNumbers"), Equipment = Text(n, "Equipment"), DesignIntent = Text(n, "DesignIntent")
                    }
                };
                // Selects this node's columns sorted by location. A single quote in the node name
                // is doubled, so a name such as Tank's Inlet still makes a valid filter
                // expression.
                foreach (DataRow c in nodes.Tables["NodeColumn"].Select("Node = '" + node.Name.Replace("'", "''") + "'", "location"))
                {
                    node.Columns.Add(new NodeColumn
                    {
                        Node = node,
                        ID = Convert.ToInt32(c["ID"]),
                        Name = c["Name"].ToString(),
                        location = Convert.ToInt32(c["location"]),
                        Usage = Convert.ToInt32(c["Usage"]),
                        Type = Convert.ToInt32(c["Type"]),
                        Numbering = Convert.ToBoolean(c["Numbering"]),
                        IsNumberingColumn = Convert.ToBoolean(c["IsNumberingColumn"]),
                        ParentColumn = Convert.ToInt32(c["ParentColumn"]),
                        Hidden = Convert.ToBoolean(c["Hidden"]),
                        Width = Convert.ToInt16(c["Width"])
                    });
                }
                // Runs only after all columns are added, because a parent may come later in
                // location order. ParentHidden is true only when a column whose ID equals
                // ParentColumn is itself Hidden, and only one level is checked, so a hidden
                // grandparent does not set it.
                foreach (NodeColumn column in node.Columns)
                    column.ParentHidden = node.Columns.Any(p => p.ID == column.ParentColumn && p.Hidden);
                Nodes.Add(node);
            }

            // Team members are read before sessions because each attendance row looks up its
            // member by name in StudyTeam.TeamMembers.
            DataSet team = ReadDataSet("Team.xml");
            foreach (DataRow m in team.Tables["TeamMember"].Rows)
                StudyTeam.TeamMembers.Add(new TeamMember { Name = m["Name"].ToString(), Role = Text(m, "Role"), Company = Text(m, "Company") });
            foreach (DataRow s in team.Tables["Session"].Rows)
            {
                // SessionDate is parsed with the invariant culture, so stored text reads the same
                // on any machine. SessionTime goes through TimeSpan.Parse, so "08:30" gives 8
                // hours 30 minutes.
                var session = new Session
                {
                    SessionDate = Convert.ToDateTime(s["SessionDate"], System.Globalization.CultureInfo.InvariantCulture),
                    SessionTime = TimeSpan.Parse(s["SessionTime"].ToString()),
                    Duration = Convert.ToInt32(s["Duration"])
                };
                // These are derived once from the parsed values. ToShortDateString follows the
                // current culture, so the same date can give different text on different machines.
                session.SessionTimeticks = session.SessionTime.Ticks;
                session.SessionDateString = session.SessionDate.ToShortDateString();
                // Attendance rows are joined to the session through its ID column. A node or
                // member name with no match leaves Node or Member null rather than failing.
                foreach (DataRow a in team.Tables["Attendance"].Select("Session = '" + s["ID"] + "'"))
                {
                    session.Attendees.Add(new SessionAttendance
                    {
                        Node = Nodes.FirstOrDefault(n => n.Name == a["Node"].ToString()),
                        Member = StudyTeam.TeamMembers.FirstOrDefault(tm => tm.Name == a["Member"].ToString()),
                        Attendance = a["Attendance"].ToString()
                    });
                }
                StudyTeam.Sessions.Add(session);
            }
        }

        /// <summary>
        /// Gives an empty string when the column is absent, so files without the optional columns
        /// still load; a DBNull value also gives an empty string.
        /// </summary>
        private static string Text(DataRow row, string column) => row.Table.Columns.Contains(column) ? row[column].ToString() : "";

        /// <summary>
        /// Reads one file from tempFolder together with its inline schema, so column types come
        /// from the file itself; a missing file throws.
        /// </summary>
        private DataSet ReadDataSet(string file)
        {
            var data = new DataSet();
            data.ReadXml(System.IO.Path.Combine(tempFolder, file), XmlReadMode.ReadSchema);
            return data;
        }

        public IWorkbook book { get; set; }
        public string tempFolder { get; set; }
        public string StudyName { get; set; }
        public string Company { get; set; }
        public string Unit { get; set; }
        public List<StudyNode> Nodes { get; } = new List<StudyNode>();
        public StudyTeam StudyTeam { get; } = new StudyTeam();
        public DataSet VariablesData { get; set; }
        public DataSet RiskMatrixData { get; set; }
        public DataSet LookupData { get; set; }
        /// <summary>
        /// Zero-based index into book.Worksheets, which CurrentNode reads.
        /// </summary>
        public int SelectedNodeIndex { get; set; }

        /// <summary>The node of the selected sheet.</summary>
        public StudyNode CurrentNode => Nodes.FirstOrDefault(n => n.Name == book.Worksheets[SelectedNodeIndex].Name);
    }

    /// <summary>
    /// One node of the study. Its Name matches a worksheet name, which is how CurrentNode finds it,
    /// and Columns keeps the location order in which they were read.
    /// </summary>
    public class StudyNode
    {
        public string Name { get; set; }
        public HelperClasses.Enumerations.TemplateType TemplateType { get; set; }
        public NodeInfo Info { get; set; } = new NodeInfo();
        public List<NodeColumn> Columns { get; } = new List<NodeColumn>();
        public override string ToString() => Name;
    }

    public class NodeInfo
    {
        public string Description { get; set; }
        public string Date { get; set; }
        public string System { get; set; }
        public string DrawingNumbers { get; set; }
        public string Equipment { get; set; }
        public string DesignIntent { get; set; }
    }

    /// <summary>A column of a node sheet; location is its one-based sheet column.</summary>
    public class NodeColumn
    {
        /// <summary>
        /// Shares its value with the Category member of the column usage enumeration, so a column's
        /// integer Usage can be compared with (int)BuiltInUsages.Category.
        /// </summary>
        public enum BuiltInUsages
        {
            Category = HelperClasses.Enumerations.ColumnUsage.Category
        }

        public StudyNode Node { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public int location { get; set; }
        public int Usage { get; set; }
        public int Type { get; set; }
        public bool Numbering { get; set; }
        public bool IsNumberingColumn { get; set; }
        public int ParentColumn { get; set; }
        public bool Hidden { get; set; }
        /// <summary>
        /// Set by the Study constructor only after every column of the node has been loaded.
        /// </summary>
        public bool ParentHidden { get; set; }
        public short Width { get; set; }
        public override string ToString() => Name;
    }

    /// <summary>
    /// Holds the study's members and sessions; the attendance entries inside each session point at
    /// objects in TeamMembers and in Study.Nodes.
    /// </summary>
    public class StudyTeam
    {
        public List<TeamMember> TeamMembers { get; } = new List<TeamMember>();
        public List<Session> Sessions { get; } = new List<Session>();
    }

    public class TeamMember
    {
        public string Name { get; set; }
        public string Role { get; set; }
        public string Company { get; set; }
    }
}

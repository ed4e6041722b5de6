/*
 * Reads the attendee rows for one node from the workbook's "attendees" sheet through Excel Interop
 * and returns them grouped by session. getAttendance caches that sheet in the shared _attendees
 * field on first use and scans its rows. It keeps the rows whose column 9 matches the node name
 * and whose name cell is filled. When _reportOptions.IncludeTeamExperience is set, each attendee
 * is looked up by name on the _teamExperience sheet to add experience figures. The flat rows are
 * then sorted by session and copied into one DataTable per run of equal session values.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data.SqlClient;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ExcelApp = Microsoft.Office.Interop.Excel.Application;
using DevExpress.Spreadsheet;
using Ionic.Zip;

namespace PHAReportGenerator
{
    public partial class PhaReportGenerator
    {
        /// <summary>
        /// Returns a DataSet with no tables when no row matches NodeName. Otherwise the tables are
        /// named "1", "2" and so on in sorted session order, not after the session values
        /// themselves.
        /// </summary>
        public System.Data.DataSet getAttendance(string NodeName)
        {

            System.Data.DataSet ds = new System.Data.DataSet();


            // Counter that names the per-session tables; it grows only when the session value
            // changes between consecutive sorted rows.
            int t;
            // Flat staging table for every matching attendee; each column defaults to the string
            // type, so values are held and sorted as text.
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("Session");
            dt.Columns.Add("Location");
            dt.Columns.Add("Description");
            dt.Columns.Add("UnitProcess");
            dt.Columns.Add("Name");
            dt.Columns.Add("Role");
            dt.Columns.Add("Company");
            dt.Columns.Add("attended");
            dt.Columns.Add("date");
            dt.Columns.Add("time");
            dt.Columns.Add("duration");
            dt.Columns.Add("Node");
            dt.Columns.Add("OverallExperience");
            dt.Columns.Add("OverallYears");
            dt.Columns.Add("UnitExperience");
            dt.Columns.Add("UnitExperienceYears");
            
            // The sheet is fetched once and kept in _attendees for later calls; a failed lookup is
            // swallowed and the field keeps its null value.
            if(_attendees == null)
            {
                try
                {
                    _attendees = _PHAWorkBook.Worksheets["attendees"];
                }
                catch(Exception)
                {

                }
            }

            // The used-range row count is the fallback if the Find below fails, for example when
            // no cell has content, so Find returns null and reading Row throws.
            int maxRow = _attendees.UsedRange.Rows.Count;
            try
            {
                // Searching "*" backwards by rows returns the last cell with any content, so
                // maxRow becomes that cell's sheet row number.
                maxRow = (int)_attendees.Cells.Find("*", Type.Missing,Type.Missing,Type.Missing,Microsoft.Office.Interop.Excel.XlSearchOrder.xlByRows, Microsoft.Office.Interop.Excel.XlSearchDirection.xlPrevious, false, Type.Missing,Type.Missing).Row;
            } catch { }
            // i is a 1-based position inside UsedRange, and UsedRange.Rows[i].Row turns it into
            // the sheet row used for every cell read below.
            for (int i = 1; i <= maxRow; i++ )
            {
                // Column 9 holds the node, and the match ignores case, so "Node 1" and "node 1"
                // both select the row.
                if(GetValueIfNull(_attendees.Cells[_attendees.UsedRange.Rows[i].Row, 9].Value2, "").ToString().ToLower() == NodeName.ToLower())
                {
                    // Rows with an empty name in column 2 are skipped even when the node matches.
                    if(GetValueIfNull(_attendees.Cells[_attendees.UsedRange.Rows[i].Row, 2].Value2, "").ToString() != "")
                    {
                        DataRow dr = dt.NewRow();
                        // DataRow column names are matched without regard to case, so "session"
                        // here fills the "Session" column. Columns 1 to 5 supply session, name,
                        // role, company and attended.
                        dr["session"] = _attendees.Cells[_attendees.UsedRange.Rows[i].Row, 1].Value2;
                        dr["Name"] = _attendees.Cells[_attendees.UsedRange.Rows[i].Row, 2].Value2;
                        dr["Role"] = _attendees.Cells[_attendees.UsedRange.Rows[i].Row, 3].Value2;
                        dr["Company"] = _attendees.Cells[_attendees.UsedRange.Rows[i].Row, 4].Value2;
                        dr["attended"] = _attendees.Cells[_attendees.UsedRange.Rows[i].Row, 5].Value2;
                        
                        // Text returns what Excel displays, and a column too narrow for a date
                        // shows "#" signs instead, so column 6 is widened before it is read. This
                        // also changes the column width in the workbook itself.
                        _attendees.Cells[_attendees.UsedRange.Rows[i].Row, 6].EntireColumn.AutoFit();

                        // Date and time are read as displayed text so they keep the sheet's
                        // formatting, while duration takes the raw Value2.
                        dr["date"] = _attendees.Cells[_attendees.UsedRange.Rows[i].Row, 6].Text;
                        dr["time"] = _attendees.Cells[_attendees.UsedRange.Rows[i].Row, 7].Text;
                        dr["duration"] = _attendees.Cells[_attendees.UsedRange.Rows[i].Row, 8].Value2;
                        dr["Node"] = NodeName;

                        // The experience columns stay empty when the option is off, when the name
                        // is not found, or when any Interop call throws, since the catch discards
                        // the error.
                        if (_reportOptions.IncludeTeamExperience)
                        {
                            try
                            {
                                Microsoft.Office.Interop.Excel.Range r = _teamExperience.UsedRange;
                                // Matches the whole cell content, ignoring case, and takes the
                                // first match Excel finds scanning row by row forward through the
                                // used range.
                                Microsoft.Office.Interop.Excel.Range found = r.Find(dr["Name"].ToString(), Type.Missing, Microsoft.Office.Interop.Excel.XlFindLookIn.xlValues, Microsoft.Office.Interop.Excel.XlLookAt.xlWhole, Microsoft.Office.Interop.Excel.XlSearchOrder.xlByRows, Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);
                                if (found != null)
                                {
                                    // found.Cells is relative to the matched cell, so Cells[1, 2]
                                    // to Cells[1, 5] are the four cells directly to its right on
                                    // the same row. A name in column A reads columns B to E.
                                    dr["OverallExperience"] = GetValueIfNull(found.Cells[1, 2].Value2, "").ToString();
                                    dr["OverallYears"] = GetValueIfNull(found.Cells[1, 3].Value2, "").ToString();
                                    dr["UnitExperience"] = GetValueIfNull(found.Cells[1, 4].Value2, "").ToString();
                                    dr["UnitExperienceYears"] = GetValueIfNull(found.Cells[1, 5].Value2, "").ToString();
                                }
                            }
                            catch { }
                        }

                        // Only rows that passed both the node and name checks reach the staging
                        // table, in sheet order.
                        dt.Rows.Add(dr);
                    }
                }
            }

            //Now convert the session table to a dataset with a table for each session

            string Session = "";
            // Sorting is by text, so sessions 1, 2 and 10 come out as "1", "10", "2" and become
            // tables "1", "2" and "3" in that order.
            dt.DefaultView.Sort = "session";
            System.Data.DataTable sorted = dt.DefaultView.ToTable();

            // A new table is created only when a row's session differs from the previous row's.
            // Equal sessions must therefore be adjacent, which the sort above ensures.
            t = 1;

            foreach (DataRow dr in sorted.Rows)
            {

                // An empty DataSet marks that no table exists yet. Rows with a blank session sort
                // first and are gathered into table "1" like any other session.
                if (ds.Tables.Count == 0)
                {
                    Session = dr["Session"].ToString();
                    ds.Tables.Add(t.ToString());
                    ds.Tables[t.ToString()].Columns.Add("Session");
                    ds.Tables[t.ToString()].Columns.Add("Name");
                    ds.Tables[t.ToString()].Columns.Add("Location");
                    ds.Tables[t.ToString()].Columns.Add("Description");
                    ds.Tables[t.ToString()].Columns.Add("UnitProcess");
                    ds.Tables[t.ToString()].Columns.Add("Role");
                    ds.Tables[t.ToString()].Columns.Add("Company");
                    ds.Tables[t.ToString()].Columns.Add("attended");
                    ds.Tables[t.ToString()].Columns.Add("date");
                    ds.Tables[t.ToString()].Columns.Add("time");
                    ds.Tables[t.ToString()].Columns.Add("duration");
                    ds.Tables[t.ToString()].Columns.Add("Node");
                    ds.Tables[t.ToString()].Columns.Add("OverallExperience");
                    ds.Tables[t.ToString()].Columns.Add("OverallYears");
                    ds.Tables[t.ToString()].Columns.Add("UnitExperience");
                    ds.Tables[t.ToString()].Columns.Add("UnitExperienceYears");
                    DataRow newrow = ds.Tables[t.ToString()].NewRow();
                    newrow["session"] = dr["Session"];
                    newrow["Name"] = dr["Name"];
                    newrow["OverallExperience"] = dr["OverallExperience"];
                    newrow["OverallYears"] = dr["OverallYears"];
                    newrow["UnitExperience"] = dr["UnitExperience"];
                    newrow["UnitExperienceYears"] = dr["UnitExperienceYears"];
                    newrow["Role"] = dr["Role"];
                    newrow["Company"] = dr["Company"];
                    newrow["attended"] = dr["attended"];
                    newrow["date"] = dr["date"];
                    newrow["time"] = dr["time"];
                    newrow["duration"] = dr["duration"];
                    newrow["Node"] = dr["Node"];
                    ds.Tables[t.ToString()].Rows.Add(newrow);
                }
                else if (dr["Session"].ToString() == Session )
                {
                    // Same session as the previous row, so the row is appended to the current
                    // table t.
                    DataRow newrow = ds.Tables[t.ToString()].NewRow();
                    newrow["session"] = dr["Session"];
                    newrow["Name"] = dr["Name"];
                    newrow["Role"] = dr["Role"];
                    newrow["Company"] = dr["Company"];
                    newrow["attended"] = dr["attended"];
                    newrow["date"] = dr["date"];
                    newrow["time"] = dr["time"];
                    newrow["duration"] = dr["duration"];
                    newrow["Node"] = dr["Node"];
                    newrow["OverallExperience"] = dr["OverallExperience"];
                    newrow["OverallYears"] = dr["OverallYears"];
                    newrow["UnitExperience"] = dr["UnitExperience"];
                    newrow["UnitExperienceYears"] = dr["UnitExperienceYears"];
                    ds.Tables[t.ToString()].Rows.Add(newrow);
                }
                else 
                {
                    // A new session value starts the next numbered table with the same sixteen
                    // columns. Session is updated so the following rows with that value join it.
                    t++;
                    Session = dr["Session"].ToString();
                    ds.Tables.Add(t.ToString());
                    ds.Tables[t.ToString()].Columns.Add("Session");
                    ds.Tables[t.ToString()].Columns.Add("Location");
                    ds.Tables[t.ToString()].Columns.Add("Description");
                    ds.Tables[t.ToString()].Columns.Add("UnitProcess");
                    ds.Tables[t.ToString()].Columns.Add("Name");
                    ds.Tables[t.ToString()].Columns.Add("Role");
                    ds.Tables[t.ToString()].Columns.Add("Company");
                    ds.Tables[t.ToString()].Columns.Add("attended");
                    ds.Tables[t.ToString()].Columns.Add("date");
                    ds.Tables[t.ToString()].Columns.Add("time");
                    ds.Tables[t.ToString()].Columns.Add("duration");
                    ds.Tables[t.ToString()].Columns.Add("Node");
                    ds.Tables[t.ToString()].Columns.Add("OverallExperience");
                    ds.Tables[t.ToString()].Columns.Add("OverallYears");
                    ds.Tables[t.ToString()].Columns.Add("UnitExperience");
                    ds.Tables[t.ToString()].Columns.Add("UnitExperienceYears");
                    DataRow newrow = ds.Tables[t.ToString()].NewRow();
                    newrow["session"] = dr["Session"];
                    newrow["Name"] = dr["Name"];
                    newrow["Role"] = dr["Role"];
                    newrow["Company"] = dr["Company"];
                    newrow["attended"] = dr["attended"];
                    newrow["date"] = dr["date"];
                    newrow["time"] = dr["time"];
                    newrow["duration"] = dr["duration"];
                    newrow["Node"] = dr["Node"];
                    newrow["OverallExperience"] = dr["OverallExperience"];
                    newrow["OverallYears"] = dr["OverallYears"];
                    newrow["UnitExperience"] = dr["UnitExperience"];
                    newrow["UnitExperienceYears"] = dr["UnitExperienceYears"];
                    ds.Tables[t.ToString()].Rows.Add(newrow);
                }
            }

            // The number of tables equals the number of distinct session values met in sorted
            // order, and each row carries the NodeName passed in.
            return ds;

        }
    }
}

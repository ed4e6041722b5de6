/*
 * Builds the overall attendance report data by merging the attendance that getAttendance returns
 * for each node into one Name/Node/attended table. It then pivots that table into one row per
 * distinct name, with one column per node holding a one-letter mark, and looks each name up in the
 * _teamExperience sheet for its experience figures. The pivot is split into tables of at most 20
 * node columns, each with Name first, named Table0, Table1 and so on. The TeamExperience table
 * follows them in the returned DataSet.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace PHAReportGenerator
{
    public partial class PhaReportGenerator
    {
        #region   SMALL METHODS USED BY LARGER METHODS

        private DataSet GenerateOverAllAttendanceDataSet(ArrayList nodes)
        {
            var repDataSet = new DataSet();
            var tblTeamAttendance = new DataTable();
            var tblTeamExperience = new DataTable();
            tblTeamExperience.TableName = "TeamExperience";
            tblTeamExperience.Columns.Add("Name");
            tblTeamExperience.Columns.Add("OverallExperience");
            tblTeamExperience.Columns.Add("OverallYears");
            tblTeamExperience.Columns.Add("UnitExperience");
            tblTeamExperience.Columns.Add("UnitExperienceYears");
            tblTeamAttendance.Columns.Add("Name");

            // Rounds the node count up to a multiple of 20; for example, 45 nodes gives 60, and
            // zero nodes gives 0, which yields no attendance tables.
            int total = (int)Math.Ceiling((double)(nodes.Count) / 20) * 20;

            // A repeated node name makes Columns.Add throw, because column names in a DataTable
            // must be unique.
            for (var i = 0; i < nodes.Count; i++)
                tblTeamAttendance.Columns.Add(nodes[i].ToString());

            DataSet attendanceDataSet = null;
            attendanceDataSet = new DataSet();
            attendanceDataSet.Tables.Add();
            attendanceDataSet.Tables[0].Columns.Add("Name");
            attendanceDataSet.Tables[0].Columns.Add("Node");
            attendanceDataSet.Tables[0].Columns.Add("attended");
            for (var i = 0; i < nodes.Count; i++)
            {
                var attndn = getAttendance(nodes[i].ToString());
                for (var j = 0; j < attndn.Tables.Count; j++)
                    attendanceDataSet.Tables[0].Merge(attndn.Tables[j]);
            }

            // ToTable with distinct set to true yields each name once, so a person recorded at
            // several nodes gets a single row.
            foreach (DataRow dr in attendanceDataSet.Tables[0].DefaultView.ToTable(true, "Name").Rows)
            {
                var drNew = tblTeamAttendance.NewRow();
                drNew["Name"] = dr["Name"];
                var sName = dr["Name"].ToString();
                //Team Experience
                try
                {
                    // Any exception in this Excel lookup is swallowed, which leaves that name
                    // without an experience row but still builds its attendance row.
                    var usedRange = _teamExperience.UsedRange;
                    Range foundRng = null;
                    // Matches the whole cell by value and ignores case; the four cells to the
                    // right of the match supply the experience columns.
                    foundRng = usedRange.Find(sName, Type.Missing, XlFindLookIn.xlValues,
                        XlLookAt.xlWhole, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);
                    if (foundRng != null)
                    {
                        var dr1 = tblTeamExperience.NewRow();
                        dr1["Name"] = sName;
                        dr1["OverallExperience"] = GetValueIfNull(foundRng.Cells[1, 2].Value2, "").ToString();
                        dr1["OverallYears"] = GetValueIfNull(foundRng.Cells[1, 3].Value2, "").ToString();
                        dr1["UnitExperience"] = GetValueIfNull(foundRng.Cells[1, 4].Value2, "").ToString();
                        dr1["UnitExperienceYears"] = GetValueIfNull(foundRng.Cells[1, 5].Value2, "").ToString();
                        tblTeamExperience.Rows.Add(dr1);
                    }
                }
                catch (Exception)
                {
                }

                for (var i = 0; i < nodes.Count; i++)
                {
                    // Single quotes are doubled so that names or nodes containing an apostrophe
                    // don't break the filter expression; only the first matching row is used.
                    var fr = attendanceDataSet.Tables[0].Select(
                        "Name='" + dr["Name"].ToString().Replace("'", "''") + "' AND Node='" + nodes[i].ToString().Replace("'", "''") + "'", "Name",
                        DataViewRowState.CurrentRows);
                    if (fr.Length != 0)
                    {
                        // Only full or partial, in any case, count, and the cell gets the first
                        // character of the stored value, so "Full" becomes "F"; anything else is
                        // left blank.
                        if (((DataRow)fr.GetValue(0))["attended"].ToString().ToLower() == "full" ||
                            ((DataRow)fr.GetValue(0))["attended"].ToString().ToLower() == "partial")
                            drNew[nodes[i].ToString()] =
                                ((DataRow)fr.GetValue(0))["attended"].ToString().Substring(0, 1);
                        else
                            drNew[nodes[i].ToString()] = "";
                    }
                    else
                    {
                        drNew[nodes[i].ToString()] = "";
                    }
                }

                tblTeamAttendance.Rows.Add(drNew);
            }

            var rem = 0;
            // Because total is a multiple of 20, rem is always 0 here and result is the chunk
            // count; for example, 60 gives 3.
            var result = Math.DivRem(total, 20, out rem);
            if (rem == 0)
                rem = result;
            else
                rem = result + 1;

            var copyDt = tblTeamAttendance.Copy();

            for (var i = 0; i < rem; i++)
            {
                var sel = new string[21];
                sel[0] = "Name";
                var s = 1;
                // Chunk i takes columns 20i+1 to 20i+20; with 45 nodes, the last chunk reaches
                // Columns.Count at 46, and its unused null slots are removed.
                for (var j = (20 * i) + 1; j <= ((i + 1) * 20); j++)
                {
                    if (j == copyDt.Columns.Count)
                    {
                        sel = sel.Where(x => !string.IsNullOrEmpty(x)).ToArray();
                        break;
                    }

                    sel[s] = copyDt.Columns[j].ColumnName;
                    s = s + 1;
                }

                // Distinct is true, so identical rows within a chunk collapse into one.
                repDataSet.Tables.Add(copyDt.DefaultView.ToTable("Table" + i, true, sel));
            }

            repDataSet.Tables.Add(tblTeamExperience);
            return repDataSet;
        }
        #endregion
    }
}

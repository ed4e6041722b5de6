/*
 * Builds the LOPA part of a risk report by reading rows from each selected LOPA node's worksheet
 * in the study workbook and sorting them into a DataSet. The DataSet holds one DataTable per
 * risk-matrix letter, plus an "unidentified" table for rows whose risk-level cell is blank.
 * AddLOPATemplates first gathers a de-duplicated, location-ordered list of report columns and
 * builds identically shaped tables from it. It then fills the tables and passes the set through
 * RemoveBlankRowsforRiskLevels, ComputeRowMergeCount and, when asked,
 * RemoveItemsWithNoRecommendations. ComputeRowMergeCount fills a companion "<name>Rows" column
 * with how many consecutive rows each cell spans, using GetParent to find the column whose spans
 * bound it. HandleNumberingAndSpecialColumns then copies consequence spans onto certain risk
 * columns, and progress is appended to a status TextBox while Application.DoEvents keeps the form
 * responsive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.Spreadsheet;

using iTextSharp.text;
using iTextSharp.text.pdf;

using calnoVio.PHAGlobal.Abstraction;
using calnoVio.PHAGlobal.HelperClasses;
using calnoVio.PHAGlobal.Classes;

namespace calnoVio.PHAGlobal
{
    public static partial class Reporter
    {
        #region PRIVATE METHODS

        /// <summary>
        /// Only nodes whose TemplateType is LOPA contribute; other nodes in nodesSelected are
        /// ignored. isRiskReport is passed on to ComputeRowMergeCount, which returns at once when
        /// it is false, so regular reports get no span counts. ItemsWithRecommendations only
        /// decides whether the final recommendation filter runs.
        /// </summary>
        private static DataSet AddLOPATemplates(List<StudyNode> nodesSelected,ref TextBox lblStatus, bool ItemsWithRecommendations = false, bool isRiskReport = false)
        {
            // Every table added below has the same columns, so later code can move rows between
            // tables and read any column by name without checking which table it is in.
            DataSet ds = new DataSet();

            try
            {
                // Union of report columns across all selected LOPA nodes. Each entry becomes a
                // data column plus a "<Name>Rows" span column in every output table.
                List<NodeColumn> filteredColumns = new List<NodeColumn>();

                // Extract the required columns for LOPA Type node
                foreach (StudyNode node in nodesSelected)
                {
                    if (node.TemplateType == Enumerations.TemplateType.LOPA)
                    {
                        foreach (NodeColumn nc in node.Columns)
                        {
                            // Column locations are one-based. Cell reads below use location - 1 as
                            // the zero-based sheet column and location - 2 for the numbering cell
                            // just left of it. Columns at location 1, numbered columns at location
                            // 2 and numbering columns themselves are never added to the shared
                            // list.
                            if (nc.location == 1) continue;
                            if (nc.location == 2 && nc.Numbering == true) continue;
                            if (nc.IsNumberingColumn) continue;
                            // With the CustomColumnsForSumRec option on, GetColumnPrintStatus(nc,
                            // true) decides column by column whether it is printed, and a column
                            // it rejects is left out of every table.
                            if (options.CustomColumnsForSumRec)
                            {
                                if (!GetColumnPrintStatus(nc, true)) continue;
                            }
                            // The risk-level column is de-duplicated by name only
                            // (case-insensitive). Any other column is kept only if neither its
                            // name nor its usage is already present. So if two nodes use different
                            // names for the same usage, only the first node's column appears in
                            // the tables.
                            if (nc.Usage == (long)Enumerations.ColumnUsage.LOPA_Risk_Level)
                            {
                                if (!filteredColumns.Where(c => c.Name.Equals(nc.Name, StringComparison.OrdinalIgnoreCase)).Any())
                                {
                                    // A numbered column gets a synthetic "<Name>Numbering" entry
                                    // one location to its left, so the ordering below puts it just
                                    // before its parent. For example, a numbered column at
                                    // location 5 gives a numbering entry at location 4. Only Name
                                    // and location are set on the synthetic entry.
                                    if (nc.Numbering == true)
                                    {
                                        NodeColumn numC = new NodeColumn();
                                        numC.location = nc.location - 1;
                                        numC.Name = nc.Name + "Numbering";
                                        filteredColumns.Add(numC);
                                    }
                                    filteredColumns.Add(nc);
                                }
                            }
                            else if (!filteredColumns.Where(c => c.Name.Equals(nc.Name, StringComparison.OrdinalIgnoreCase)).Any() &&
                                     !filteredColumns.Where(c => c.Usage.Equals(nc.Usage)).Any())
                            {
                                if (nc.Numbering == true)
                                {
                                    NodeColumn numC = new NodeColumn();
                                    numC.location = nc.location - 1;
                                    numC.Name = nc.Name + "Numbering";
                                    filteredColumns.Add(numC);
                                }
                                filteredColumns.Add(nc);
                            }
                        }
                    }
                }


                //!!!!!! ORDER COLUMNS
                Application.DoEvents();
                // The progress text is appended and the box scrolled to the end only when it sits
                // on a form, since a detached TextBox has nothing to scroll.
                lblStatus.Text += $" {Environment.NewLine}{Translation.GetString("txtConsolidatingColumns")}LOPA";
                if (lblStatus.Parent != null)
                {
                    lblStatus.SelectionStart = lblStatus.TextLength;
                    lblStatus.ScrollToCaret();
                }

                // OrderBy is a stable sort, so columns from different nodes that share a location
                // keep the order in which they were gathered.
                filteredColumns = filteredColumns.OrderBy(cc => cc.location).ToList();

                // i counts the LOPA nodes whose first non-numbering column (lowest ID) is
                // numbered. Any non-zero count adds the FirstColumnNumbering pair to every table,
                // not just to tables holding rows from those nodes.
                int i = 0;
                foreach (StudyNode nd in nodesSelected)
                {
                    if (nd.TemplateType == Enumerations.TemplateType.LOPA)
                    {
                        if (nd.Columns.OrderBy(c => c.ID).Where(c => !c.IsNumberingColumn).FirstOrDefault().Numbering)
                        {
                            i++;
                        }
                    }
                }

                //Building up a datatable for "unidentified" riskcode that also serves as the main skeleton of the risk risk table for each risktype
                DataTable dt = new DataTable();
                // This table's name is also the RiskLevel text written into its rows, and it is
                // always the first table in the set.
                dt.TableName = "unidentified";
                dt.Columns.Add("Node");
                dt.Columns.Add("NodeRows");

                // The later writes to FirstColumnNumbering happen only when colNum.Numbering is
                // true. That is exactly the test that made i non-zero, so the column always exists
                // when it is written.
                if (i != 0)
                {
                    dt.Columns.Add("FirstColumnNumbering");
                    dt.Columns.Add("FirstColumnNumberingRows");
                }

                dt.Columns.Add("FirstColumn");
                dt.Columns.Add("FirstColumnRows");
                dt.Columns.Add("RiskLevel");
                dt.Columns.Add("RiskColor");


                // Names in filteredColumns are already unique, so adding nc.Name cannot clash. The
                // Contains check only guards the derived "Rows" name.
                foreach (NodeColumn nc in filteredColumns)
                {
                    dt.Columns.Add(nc.Name);
                    if (!dt.Columns.Contains(nc.Name + "Rows"))
                        dt.Columns.Add(nc.Name + "Rows");
                }

                ds.Tables.Add(dt);
                //Looping through each of the matrix items and creating the dataset that will be used for inclusion in the columns.

                foreach (DataRow dr in GlobalClasses.CurrentStudy.RiskMatrixData.Tables["MatrixRiskLevel"].Rows)
                {
                    // One table per MatrixRiskLevel row, named by its Letter. The fill loop below
                    // finds the table for a row again through ds.Tables[letter].
                    dt = new DataTable();
                    dt.TableName = dr["Letter"].ToString();
                    dt.Columns.Add("Node");
                    dt.Columns.Add("NodeRows");
                    if (i != 0)
                    {
                        dt.Columns.Add("FirstColumnNumbering");
                        dt.Columns.Add("FirstColumnNumberingRows");
                    }
                    dt.Columns.Add("FirstColumn");
                    dt.Columns.Add("FirstColumnRows");
                    dt.Columns.Add("RiskLevel");
                    dt.Columns.Add("RiskColor");

                    foreach (NodeColumn nc in filteredColumns)
                    {
                        dt.Columns.Add(nc.Name);
                        if (!dt.Columns.Contains(nc.Name + "Rows"))
                            dt.Columns.Add(nc.Name + "Rows");
                    }
                    ds.Tables.Add(dt);
                }


                // First pass over the sheets: every row whose risk-level cell is empty goes to
                // "unidentified". Fully blank sheet rows land here too and are dropped later by
                // RemoveBlankRowsforRiskLevels.
                foreach (StudyNode nd in nodesSelected)
                {
                    if (nd.TemplateType == Enumerations.TemplateType.LOPA)
                    {
                        // colInt is the first column with LOPA_Risk_Level usage, and colNum, the
                        // lowest-ID non-numbering column, supplies FirstColumn. A node with no
                        // risk-level column, or one with a negative location, contributes no rows
                        // at all.
                        NodeColumn colInt = nd.Columns.Where(c => c.Usage == (long)Enumerations.ColumnUsage.LOPA_Risk_Level).FirstOrDefault();
                        NodeColumn colNum = nd.Columns.OrderBy(c => c.ID).Where(c => !c.IsNumberingColumn).FirstOrDefault();

                        if (colInt != null && colInt.location >= 0)
                        {
                            // The sheet is found by the node's name, and every row from 0 to the
                            // last used row is scanned.
                            int sheet = SheetManagement.GetSheetNumberFromName(GlobalClasses.CurrentStudy.book, nd.Name);
                            int lastRow = SheetManagement.GetLastUsedRowInSheet(GlobalClasses.CurrentStudy.book, sheet);

                            for (int row = 0; row <= lastRow; row++)
                            {
                                //Extrate the unidentified items
                                string tempColInt = SheetManagement.GetCellTextFromSheet(GlobalClasses.CurrentStudy.book, sheet, row, colInt.location - 1);

                                if (string.IsNullOrEmpty(tempColInt))
                                {
                                    DataTable tempdt = ds.Tables["unidentified"];
                                    DataRow tempdr = tempdt.NewRow();
                                    tempdr["Node"] = nd.Name;
                                    // The Node cell becomes "Name: Description" when a description
                                    // exists. GetParent matches this same form to find the node
                                    // again from a row.
                                    if (!string.IsNullOrEmpty(nd.Info.Description))
                                    {
                                        tempdr["Node"] = tempdr["Node"].ToString() + ": " + nd.Info.Description;
                                    }

                                    if (colNum.Numbering)
                                    {
                                        tempdr["FirstColumnNumbering"] = SheetManagement.GetCellTextFromSheet(GlobalClasses.CurrentStudy.book, sheet, row,
                                                                                                              colNum.location - 2);
                                    }
                                    tempdr["FirstColumn"] = SheetManagement.GetCellTextFromSheet(GlobalClasses.CurrentStudy.book, sheet, row,
                                                                                                 colNum.location - 1);
                                    string riskLetter = "unidentified";
                                    // The white OLE colour is stored as its integer text
                                    // (16777215), the same text form as the matrix rows' Color
                                    // values.
                                    string riskColor = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.White).ToString();
                                    tempdr["RiskLevel"] = riskLetter;
                                    tempdr["RiskColor"] = riskColor;

                                    // Only columns whose names exactly match an entry in
                                    // filteredColumns are copied, each read from this node's own
                                    // location. Table columns that this node lacks stay DBNull in
                                    // its rows.
                                    foreach (NodeColumn nc in nd.Columns)
                                    {
                                        if (filteredColumns.Where(cc => cc.Name == nc.Name).Any())
                                        {
                                            string value = SheetManagement.GetCellTextFromSheet(GlobalClasses.CurrentStudy.book, sheet, row,
                                                                                                nc.location - 1);
                                            tempdr[nc.Name] = value;
                                            if (nc.Numbering)
                                            {
                                                //Write out numbering if present
                                                value = SheetManagement.GetCellTextFromSheet(GlobalClasses.CurrentStudy.book, sheet, row,
                                                                                             nc.location - 2);
                                                // A "<Name>Numbering" table column exists only if
                                                // the first contributing node with that column name
                                                // had it numbered. Numbering from other nodes under
                                                // the same name is dropped otherwise.
                                                if (tempdt.Columns.Contains(nc.Name + "Numbering"))
                                                {
                                                    //Cost of haing a different name for numbering columns for different sheets. But needed for consolidation and datacapturenodelocator
                                                    tempdr[nc.Name + "Numbering"] = value;
                                                }
                                            }
                                        }
                                    }
                                    tempdt.Rows.Add(tempdr);
                                }
                            }
                        }
                    }
                }


                //Extracting values that are needed for the risk matrix
                foreach (DataRow dr in GlobalClasses.CurrentStudy.RiskMatrixData.Tables["MatrixRiskLevel"].Rows)
                {
                    // Second pass, once per matrix letter: rows whose risk-level cell matches the
                    // letter go to that letter's table.
                    Application.DoEvents();
                    lblStatus.Text += $" {Environment.NewLine}{Translation.GetString("readingreport")} {Translation.GetString("frmRiskLevelSelector")} : LOPA {dr["Letter"]} ";
                    if (lblStatus.Parent != null)
                    {
                        lblStatus.SelectionStart = lblStatus.TextLength;
                        lblStatus.ScrollToCaret();
                    }

                    //Looping through the nodes and locating the node 
                    foreach (StudyNode nd in nodesSelected)
                    {
                        if (nd.TemplateType == Enumerations.TemplateType.LOPA)
                        {
                            //Identifying the internal risk cell and the column numbering column
                            NodeColumn colInt = nd.Columns.Where(c => c.Usage == (long)Enumerations.ColumnUsage.LOPA_Risk_Level).FirstOrDefault();
                            NodeColumn colNum = nd.Columns.OrderBy(c => c.ID).Where(c => !c.IsNumberingColumn).FirstOrDefault();

                            if (colInt != null && colInt.location >= 0)
                            {
                                int sheet = SheetManagement.GetSheetNumberFromName(GlobalClasses.CurrentStudy.book, nd.Name);
                                int lastRow = SheetManagement.GetLastUsedRowInSheet(GlobalClasses.CurrentStudy.book, sheet);

                                for (int row = 0; row <= lastRow; row++)
                                {
                                    string tempColInt = SheetManagement.GetCellTextFromSheet(GlobalClasses.CurrentStudy.book,
                                                            sheet, row, colInt.location - 1);
                                    // The match ignores case, so a cell holding "h" lands in table
                                    // "H". A cell whose text matches no letter is put in no table.
                                    if (!string.IsNullOrEmpty(tempColInt) && tempColInt.Equals(dr["Letter"].ToString(), StringComparison.OrdinalIgnoreCase))
                                    {
                                        DataTable tempdt = ds.Tables[dr["Letter"].ToString()];
                                        DataRow tempdr = tempdt.NewRow();

                                        tempdr["Node"] = nd.Name;
                                        if (!string.IsNullOrEmpty(nd.Info.Description))
                                        {
                                            tempdr["Node"] = tempdr["Node"].ToString() + ": " + nd.Info.Description;
                                        }

                                        if (colNum.Numbering)
                                        {
                                            tempdr["FirstColumnNumbering"] = SheetManagement.GetCellTextFromSheet(GlobalClasses.CurrentStudy.book, sheet, row,
                                                                                                                  colNum.location - 2);
                                        }
                                        tempdr["FirstColumn"] = SheetManagement.GetCellTextFromSheet(GlobalClasses.CurrentStudy.book, sheet, row,
                                                                                                     colNum.location - 1);
                                        // RiskLevel and RiskColor come straight from the matrix
                                        // row, so every row in a letter's table carries the same
                                        // letter and colour.
                                        string riskLetter = dr["Letter"].ToString();
                                        string riskColor = dr["Color"].ToString();
                                        tempdr["RiskLevel"] = riskLetter;
                                        tempdr["RiskColor"] = riskColor;

                                        foreach (NodeColumn nc in nd.Columns)
                                        {
                                            if (filteredColumns.Where(cc => cc.Name == nc.Name).Any())
                                            {
                                                string value = SheetManagement.GetCellTextFromSheet(GlobalClasses.CurrentStudy.book, sheet, row,
                                                                                                    nc.location - 1);
                                                tempdr[nc.Name] = value;

                                                if (nc.Numbering)
                                                {
                                                    value = SheetManagement.GetCellTextFromSheet(GlobalClasses.CurrentStudy.book, sheet, row,
                                                                                                 nc.location - 2);
                                                    if (tempdt.Columns.Contains(nc.Name + "Numbering"))
                                                    {
                                                        tempdr[nc.Name + "Numbering"] = value;
                                                    }
                                                }

                                            }
                                        }
                                        tempdt.Rows.Add(tempdr);
                                    }
                                }
                            }
                        }
                    }
                    //Removing blank rows
                    ds = RemoveBlankRowsforRiskLevels(ds);

                    //Computing merged row counts
                    ComputeRowMergeCount(ds, nodesSelected, isRiskReport, ref lblStatus);


                    // The recommendation filter runs only when the caller asked for items with
                    // recommendations.
                    if (ItemsWithRecommendations)
                    {
                        ds = RemoveItemsWithNoRecommendations(ds);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return ds;
        }

        /// <summary>
        /// Deletes, in place, each row whose first-column text is empty, then returns a new DataSet
        /// holding a copy of every table in the original order. If anything throws, the input set
        /// is handed back instead.
        /// </summary>
        private static DataSet RemoveBlankRowsforRiskLevels(DataSet riskTables)
        {
            try
            {
                DataSet ds = new DataSet();
                //Each datatable for each risk type representing each cell in the
                //consolequence rows for deletion so there'll be an overall merge later
                List<int> TempRowsForDeletion = new List<int>();
                int rowIndex = 0;
                foreach (DataTable dt in riskTables.Tables)
                {
                    TempRowsForDeletion = new List<int>();
                    rowIndex = 0;
                    foreach (DataRow row in dt.Rows)
                    {
                        //for some reason the report window takes this as :null.ToString()
                        Boolean shouldSkip = false;

                        // When numbering exists, a row survives if either its numbering or its
                        // first column has text, so a row with numbering "1.2" and a blank
                        // FirstColumn stays. DBNull.ToString() gives an empty string, so unset
                        // cells count as blank.
                        if (dt.Columns.Contains("FirstColumnNumbering"))
                        {
                            if (string.IsNullOrEmpty(row["FirstColumnNumbering"].ToString()) &&
                                string.IsNullOrEmpty(row["FirstColumn"].ToString()))
                            {
                                shouldSkip = true;
                            }
                        }
                        else if (!dt.Columns.Contains("FirstColumnNumbering"))
                        {
                            // "firstcolumn" resolves to FirstColumn because DataRow's name lookup
                            // falls back to a case-insensitive match when there is no exact one.
                            if (string.IsNullOrEmpty(row["firstcolumn"].ToString()))
                            {
                                shouldSkip = true;
                            }
                        }
                        else
                        {
                            shouldSkip = false;
                        }

                        if (shouldSkip)
                        {
                            TempRowsForDeletion.Add(rowIndex);
                        }
                        rowIndex++;
                    }
                    // Indexes are removed from highest to lowest so each removal leaves the
                    // earlier ones valid. For example, indexes [1, 3] remove row 3 first and then
                    // row 1.
                    for (int i = TempRowsForDeletion.Count - 1; i >= 0; i--)
                    {
                        if (TempRowsForDeletion[i] < dt.Rows.Count)
                        {
                            dt.Rows.RemoveAt(TempRowsForDeletion[i]);
                        }
                    }
                    //Copies the structure and does away with highlight and other unwanted stuff
                    DataTable tempdt = dt.Copy();
                    ds.Tables.Add(tempdt);
                }
                return ds;
            }
            catch (Exception ex)
            {
                //pass along incase of error
                return riskTables;
            }
        }

        /// <summary>
        /// For each table and each eligible column, walks the rows top to bottom as run-length
        /// encoding. value is the current run's text, rowCounter is the row where the run starts,
        /// and count is its length. When a run ends, count is written into "&lt;column&gt;Rows" on
        /// the run's start row. When the Cancel flag is seen, the method returns at once, leaving
        /// any counts already written.
        /// </summary>
        private static void ComputeRowMergeCount(DataSet riskTables, List<StudyNode> nodesSelected, Boolean isRiskReport, ref TextBox lblStatus)
        {
            try
            {
                //For regular reports no merging is done but for risk reports
                if (!isRiskReport)
                {
                    return;
                }
                // originalMsg is re-read for each table, so the percentage line replaces the
                // previous one rather than piling up.
                string originalMsg = lblStatus.Text;
                foreach (DataTable dt in riskTables.Tables)
                {

                    Application.DoEvents();
                    originalMsg = lblStatus.Text;
                    int currentRow = 0;
                    int currentCol = 1;
                    // currentRow grows once per row for each processed column. With 10 columns and
                    // 20 rows the total is 200, and after three columns of 20 rows the display
                    // shows 30%. Skipped columns never advance it, so the closing message sets
                    // 100% explicitly.
                    int totalItemsCount = dt.Columns.Count * dt.Rows.Count;

                    if (lblStatus.Parent != null)
                    {
                        lblStatus.SelectionStart = lblStatus.TextLength;
                        lblStatus.ScrollToCaret();
                    }

                    // Columns are walked in table order, so Node, FirstColumnNumbering and
                    // FirstColumn get their spans before the value columns after them. A numbering
                    // column also precedes its parent column.
                    foreach (DataColumn dc in dt.Columns)
                    {
                        // Skipped: every name containing "Rows" (which covers the span counters
                        // themselves), plus "Cons Cat", RiskLevel, RiskColor, S, L and R. A data
                        // column whose own name contains "Rows" is skipped as well.
                        if (!dc.ColumnName.Contains("Rows") && !dc.ColumnName.Equals("Cons Cat") &&
                            !dc.ColumnName.Equals("RiskLevel") && !dc.ColumnName.Equals("RiskColor") &&
                            !dc.ColumnName.Equals("S") && !dc.ColumnName.Equals("L") && !dc.ColumnName.Equals("R"))
                        {

                            string parentColumn = "";
                            int count = 0;
                            int rowCounter = 0;
                            //Node is used to start the count
                            string value = "";
                            for (int row = 0; row < dt.Rows.Count; row++)
                            {
                                currentRow++;
                                if (Cancel)
                                {
                                    return;
                                }

                                Application.DoEvents();
                                lblStatus.Text = $"{originalMsg}{Environment.NewLine}{Translation.GetString("addingreport")} {Translation.GetString("frmRiskLevelSelector")} : {dt.TableName} ({(int)Math.Round(currentRow / (float)totalItemsCount * 100f, 0)} %) ";
                                if ((dc.ColumnName.Equals("Node")) || //Handling Node column
                                    (dc.ColumnName.Equals("FirstColumn")) || //handling first column
                                    (dc.ColumnName.Equals("FirstColumnNumbering"))) //handling first column numbering
                                {
                                    // Node runs depend only on equal text. For Node values A, A,
                                    // B: row 0 adopts A as the run value and counts 1, row 1
                                    // counts 2, and row 2 is last and differs, so row 0 gets
                                    // NodeRows 2 and row 2 gets 1. A single-row table gets
                                    // NodeRows 1 on row 0.
                                    if (dc.ColumnName.Equals("Node"))
                                    {
                                        string ColumnVal = GetStringValue(dt.Rows[row].Field<string>(dc));
                                        if (string.IsNullOrEmpty(value))
                                        {
                                            value = dt.Rows[row].Field<string>(dc);
                                        }

                                        //second node with the same value as the first
                                        if (ColumnVal.Equals(value))
                                        {
                                            //LAST ROW
                                            if (row == dt.Rows.Count - 1)
                                            {
                                                dt.Rows[rowCounter][dc.ColumnName + "Rows"] = ++count;
                                                continue;
                                            }
                                            else
                                            {
                                                count++;
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            //LAST ROW HANDLING A DIFFERENT VALUE
                                            if (row == dt.Rows.Count - 1)
                                            {
                                                dt.Rows[rowCounter][dc.ColumnName + "Rows"] = count;
                                                dt.Rows[row][dc.ColumnName + "Rows"] = 1;
                                                rowCounter = row;
                                            }
                                            else
                                            {
                                                //node and only node causing a break in the sequence with another row after it with a differrnt value
                                                value = GetStringValue(dt.Rows[row].Field<string>(dc));
                                                dt.Rows[rowCounter][dc.ColumnName + "Rows"] = count;
                                                rowCounter = row;
                                                count = 1;
                                            }
                                            continue;
                                        }
                                    }
                                    else //first col and first col numbering
                                    {
                                        // FirstColumn and FirstColumnNumbering are bounded by Node
                                        // spans, and the run logic below reads NodeRows to decide
                                        // where a run must break.
                                        parentColumn = "Node";
                                    }
                                }
                                else //everything else
                                {
                                    // Every other column asks GetParent, using this row's Node
                                    // text, which column bounds its spans.
                                    parentColumn = GetParent(dt, dt.Rows[row].Field<string>("Node").ToString(), dc.ColumnName);
                                }

                                // Field<string> returns null for a DBNull cell, and GetStringValue
                                // turns that into "", so blank and unset cells compare alike.
                                string ColumnValTest = GetStringValue(dt.Rows[row].Field<string>(dc));

                                //Handling first time round
                                if (!(row == 0 && string.IsNullOrEmpty(ColumnValTest)))
                                {
                                    // A blank last row closes the open run with its current count
                                    // and gets a span of 1 for itself.
                                    if ((row == dt.Rows.Count - 1) && string.IsNullOrEmpty(ColumnValTest))
                                    {
                                        dt.Rows[rowCounter][dc.ColumnName + "Rows"] = count;
                                        dt.Rows[row][dc.ColumnName + "Rows"] = 1;
                                        rowCounter = row;
                                    }
                                    else if (ColumnValTest.Equals(value)) //normal columns(non node) and column value equals next 
                                    {
                                        // When the value repeats, the parent's span cell on this
                                        // same row decides. If it is empty, the row is inside the
                                        // parent's span and the run continues. If it holds a
                                        // number, a new parent span starts here, so the run is cut
                                        // even though the text is unchanged. For example, "Fire"
                                        // on rows 3 and 4 splits into two spans if FirstColumnRows
                                        // is set on row 4. If the parent has no Rows column,
                                        // parentValue stays empty and equal values always extend
                                        // the run.
                                        if (!string.IsNullOrEmpty(parentColumn))
                                        {
                                            string parentValue = "";
                                            if (dt.Columns.Contains(parentColumn + "Rows"))
                                            {
                                                parentValue = GetStringValue(dt.Rows[row].Field<string>(parentColumn + "Rows"));
                                            }
                                            if (string.IsNullOrEmpty(parentValue)) //the previous cell's computation number is empty so nedds to be merged
                                            {
                                                if (!parentValue.Equals("1"))
                                                {
                                                    // A repeated value on the last row closes the run
                                                    // including this row.
                                                    if (row == dt.Rows.Count - 1)
                                                    {
                                                        dt.Rows[rowCounter][dc.ColumnName + "Rows"] = ++count;
                                                        rowCounter = row;
                                                    }
                                                    else
                                                        count++;
                                                }
                                            }
                                            else //a previous row has been computed already so needs to be countrolled
                                            {

                                                // The parent starts a new span on the last row, so
                                                // the open run closes without it and this row spans
                                                // 1.
                                                if (row == dt.Rows.Count - 1)
                                                {
                                                    dt.Rows[rowCounter][dc.ColumnName + "Rows"] = count;
                                                    dt.Rows[row][dc.ColumnName + "Rows"] = 1;
                                                    rowCounter = row;
                                                }
                                                else
                                                {
                                                    //node and only node causing a break in the sequence with another row after it with a differrnt value
                                                    value = GetStringValue(dt.Rows[row].Field<string>(dc));
                                                    dt.Rows[rowCounter][dc.ColumnName + "Rows"] = count;
                                                    rowCounter = row;
                                                    count = 1;
                                                }
                                            }
                                        }
                                    }
                                    else //column values differ
                                    {
                                        //last row
                                        if (row == dt.Rows.Count - 1)
                                        {
                                            // A different value on the last row closes the open
                                            // run and gives the last row a span of 1.
                                            dt.Rows[rowCounter][dc.ColumnName + "Rows"] = count;
                                            dt.Rows[row][dc.ColumnName + "Rows"] = 1;
                                            //This is the last row so no need to count further
                                            rowCounter = row;
                                        }
                                        else
                                        {
                                            //node and only node causing a break in the sequence with another row after it with a differrnt value
                                            value = GetStringValue(dt.Rows[row].Field<string>(dc));
                                            // A different value mid-table closes the previous run
                                            // on its start row and opens a new run of length 1 at
                                            // this row.
                                            dt.Rows[rowCounter][dc.ColumnName + "Rows"] = count;
                                            rowCounter = row;
                                            count = 1;
                                        }
                                    }
                                }
                            }
                        }
                        currentCol++;
                    }

                    lblStatus.Text = $"{originalMsg}{Environment.NewLine}{Translation.GetString("addingreport")} {Translation.GetString("frmRiskLevelSelector")} : {dt.TableName} (100%) ";
                    // Runs after all span counts for the table are in, because it copies the
                    // finished ConsequencesRows values.
                    HandleNumberingAndSpecialColumns(dt, nodesSelected);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Maps null to "", so callers can compare cells without null checks.
        /// </summary>
        private static string GetStringValue(string v)
        {
            if (v != null)
                return v.ToString();
            else return "";
        }

        private static void Countfinisher(DataTable dt, int count, int rowCounter, int row, string columnName)
        {
            dt.Rows[rowCounter][columnName + "Rows"] = ++count;
            rowCounter = row;

        }

        //In charge of the column numbering rows for merging where required
        private static void HandleNumberingAndSpecialColumns(DataTable dt, List<StudyNode> nodesSelected)
        {
            // Looks up each column's definition by exact name, first on the first HAZOP or
            // UnSpecified node in the whole study, then on the study's first LOPA node if any
            // selected node is LOPA. Columns with R, C, L or HistoricalLikelihood usage get their
            // Rows cells copied from ConsequencesRows, so those cells span exactly as the
            // Consequences cells do. Nothing changes when the table has no ConsequencesRows
            // column.
            try
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    // Node, NodeRows and FirstColumnNumberingRows are never given a definition
                    // lookup.
                    if (!(dc.ColumnName.Equals("Node") || dc.ColumnName.Equals("NodeRows") || dc.ColumnName.Equals("FirstColumnNumberingRows")))
                    {
                        //Should return at least 1, but LOPA not considerd
                        NodeColumn nc = GlobalClasses.CurrentStudy.Nodes.FirstOrDefault(nd => (nd.TemplateType == Enumerations.TemplateType.HAZOP || nd.TemplateType == Enumerations.TemplateType.UnSpecified)).Columns.FirstOrDefault(x => x.Name == dc.ColumnName);

                        //Handling LOPA templates
                        if (nc == null)
                        {
                            if (nodesSelected.Where(nd => nd.TemplateType == Enumerations.TemplateType.LOPA).Any())
                            {
                                nc = GlobalClasses.CurrentStudy.Nodes.FirstOrDefault(nd => nd.TemplateType == Enumerations.TemplateType.LOPA).Columns.FirstOrDefault(x => x.Name == dc.ColumnName);
                            }
                        }

                        if (nc != null)
                        {
                            int usage = nc.Usage;
                            if (usage == (int)Enumerations.ColumnUsage.R || usage == (int)Enumerations.ColumnUsage.C || usage == (int)Enumerations.ColumnUsage.L || usage == (int)Enumerations.ColumnUsage.HistoricalLikelihood)
                            {
                                if (dt.Columns.Contains("ConsequencesRows"))
                                {
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        // dc interpolates as its column name here because these
                                        // columns have no expression, so this writes "<name>Rows"
                                        // on row i.
                                        dt.Rows[i][$"{dc}Rows"] = dt.Rows[i]["ConsequencesRows"];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns the name of the column whose spans bound columnName on a row of node NodeName. A
        /// column with a "&lt;columnName&gt;Numbering" companion in the table is bounded by that
        /// companion. Otherwise a "Numbering" suffix is stripped and the node is found by name or
        /// "Name: Description". When a node matches, the result is FirstColumn, or
        /// FirstColumnNumbering when the input was a numbering column. For example,
        /// "ConsequencesNumbering" gives "FirstColumnNumbering". When no node matches, the result
        /// is an empty string.
        /// </summary>
        private static string GetParent(DataTable dt, string NodeName, string columnName)
        {
            string parentDC = "";
            try
            {
                // This check runs before any suffix stripping, so "Consequences" with
                // "ConsequencesNumbering" in the table returns "ConsequencesNumbering" straight
                // away.
                if (dt.Columns.Contains($"{columnName}Numbering"))
                {
                    parentDC = $"{columnName}Numbering";
                    return parentDC;
                }

                bool hasNumbering = false;
                if (columnName.Contains("Numbering"))
                {
                    columnName = columnName.Replace("Numbering", "");
                    hasNumbering = true;
                }

                // The node is matched against the Node cell text passed in, either by exact name
                // or by "Name: Description" as written when a description exists.
                StudyNode node = GlobalClasses.CurrentStudy.Nodes.Where(x => x.Name.Equals(NodeName) ||
                    (!string.IsNullOrEmpty(x.Info?.Description) && (x.Name + ": " + x.Info.Description).Equals(NodeName))).FirstOrDefault();
                if (node != null)
                {
                    NodeColumn nc = node.Columns.Where(x => x.Name.Equals(columnName)).FirstOrDefault();
                    if (nc != null && nc.ParentColumn == 0)
                    {
                        parentDC = "FirstColumn";
                    }
                    if (!dt.Columns.Contains(parentDC))
                    {
                        parentDC = "FirstColumn";
                    }
                }

                if (node.Columns[0].Name.Equals(parentDC) || node.Columns[1].Name.Equals(parentDC))
                {
                    parentDC = "FirstColumn";
                }
                if (hasNumbering)
                {
                    parentDC = parentDC + "Numbering";
                }
            }
            catch (Exception ex)
            {
            }

            return parentDC;
        }

        private static void InitializeFonts()
        {
            try
            {
                // Fills the shared selectors with the application font in black: 12-point bold for
                // titles, and 10-point bold and 10-point normal for content.
                _titleSelectorBold = CreateSelector(FontFactory.GetFont(ApplicationFont, 12, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black));
                _contentSelectorBold = CreateSelector(FontFactory.GetFont(ApplicationFont, 10, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black));
                _contentSelectorNormal = CreateSelector(FontFactory.GetFont(ApplicationFont, 10, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black));
            }
            catch (Exception ex)
            {

            }
        }

        private static int GetColNum(string sv)
        {
            int colNum = 0;
            return colNum;
        }

        #endregion
    }
}

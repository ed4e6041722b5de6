/*
 * Lets the user set the order of sheets and attached files for a report, then starts the report
 * workers and shows their progress. The sheet list treNodes and the report-order tree
 * treReportOrder are kept in step. Checking or moving a sheet rebuilds or moves its "Node"-tagged
 * copy under _rptNodeRoot, and entries are matched by case-insensitive text through
 * GetTreeNodeByText. The grdUserFiles grid holds attached files whose titles carry an "Appendix
 * <letter>: " prefix and whose zero-padded Order column drives sorting; edits, moves and deletions
 * re-letter titles by row position. Each Do*Work method checks that its BackgroundWorker is idle,
 * prepares the UI in a Before* step and then starts it, while progress text flows through
 * Add*Message methods that share the _prevMsg and _currMsg fields.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Helpers;
using calnoVio.Report;
using calnoVio.Report.Tools;
using iTextSharp.text.pdf;
using log4net;
using log4net.Appender;
using PHAReportGenerator;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;
using WinFormReport.Properties;

namespace WinFormReport.lanneTec
{
    public partial class lanneTecMainForm : XtraForm
    {
        #region PHA

        /// <summary>
        /// Moves the selected entry of the report-order tree one place up among its siblings.
        /// Entries whose Tag contains "FIXED" never move. Sheet entries tagged "Node" are moved by
        /// selecting the same sheet in treNodes and clicking simpleButton1, so the sheet list and
        /// the report order change together.
        /// </summary>
        private void btnMoveUp2_Click(object sender, EventArgs e)
        {
            TreeNode parNode;
            TreeNode crtNode = treReportOrder.SelectedNode;

            if (crtNode != null)
            {
                // Tag is read through ToString, so every entry in this tree must carry a non-null
                // Tag.
                if (crtNode.Tag.ToString().Contains("FIXED"))
                {
                    return;
                }

                if (crtNode.Tag.ToString() == "Node")
                {
                    // The matching sheet is looked up by text, ignoring case, across the whole
                    // sheet tree; if none is found, nothing moves.
                    crtNode = GetTreeNodeByText(treNodes, crtNode.Text);
                    if (crtNode != null)
                    {
                        treNodes.SelectedNode = crtNode;
                        simpleButton1.PerformClick();
                    }

                    return;
                }

                // Any other entry moves only within its own parent.
                parNode = crtNode.Parent;

                var CurrIndex = parNode.Nodes.IndexOf(crtNode);
                // The index must be above 1, so the first child always keeps its place. For
                // example, an entry at index 2 moves to index 1, while an entry at index 1 stays
                // where it is.
                if (CurrIndex > 1)
                {
                    parNode.Nodes.RemoveAt(CurrIndex);
                    parNode.Nodes.Insert(CurrIndex - 1, crtNode);
                    treReportOrder.SelectedNode = crtNode;
                }
            }
        }

        /// <summary>
        /// Yields the node, then each descendant depth first with parents before children, lazily
        /// as the caller enumerates.
        /// </summary>
        public static IEnumerable<TreeNode> GetNodeBranch(TreeNode node)
        {
            yield return node;
            foreach (TreeNode child in node.Nodes)
            foreach (var x in GetNodeBranch(child))
                yield return x;
        }

        /// <summary>
        /// Returns the first node, in depth-first order over every root of the tree, whose text
        /// equals txt ignoring case. Returns null when nothing matches or when the search throws; a
        /// throw is logged.
        /// </summary>
        public static TreeNode GetTreeNodeByText(TreeView tre, string txt)
        {
            try
            {
                foreach (TreeNode node in tre.Nodes
                    .Cast<TreeNode>()
                    .SelectMany(GetNodeBranch))
                    if (node.Text.ToLower() == txt.ToLower())
                        return node;
                return null;
            }
            catch (Exception ex)
            {
                Global.writeLog("Error in GetTreeNodeByText", true, ex);
                return null;
            }
        }

        /// <summary>
        /// Mirror of btnMoveUp2_Click: FIXED entries stay put, sheet entries are moved through
        /// simpleButton2 on the matching treNodes sheet, and other entries move one place down
        /// within their parent.
        /// </summary>
        private void btnMoveDown2_Click(object sender, EventArgs e)
        {
            TreeNode parNode;
            TreeNode crtNode = treReportOrder.SelectedNode;

            if (crtNode != null)
            {
                if (crtNode.Tag.ToString().Contains("FIXED"))
                {
                    return;
                }

                if (crtNode.Tag.ToString() == "Node")
                {
                    crtNode = GetTreeNodeByText(treNodes, crtNode.Text);
                    if (crtNode != null)
                    {
                        treNodes.SelectedNode = crtNode;
                        simpleButton2.PerformClick();
                    }

                    return;
                }

                parNode = crtNode.Parent;

                var CurrIndex = parNode.Nodes.IndexOf(crtNode);
                // Removing first shortens the sibling list by one, so inserting at CurrIndex + 1
                // places the entry after the sibling that followed it. For example, with siblings
                // A, B, C and A selected, removal leaves B, C and the insert at 1 gives B, A, C.
                if (CurrIndex < parNode.Nodes.Count)
                {
                    parNode.Nodes.RemoveAt(CurrIndex);
                    parNode.Nodes.Insert(CurrIndex + 1, crtNode);
                    treReportOrder.SelectedNode = crtNode;
                }
            }
        }


        /// <summary>
        /// Moves the selected top-level sheet one place up in treNodes, then moves that sheet's
        /// report-order entry one place up under _rptNodeRoot, so the report keeps the sheet list's
        /// order. In treNodes the first sheet stays where it is.
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            if (treNodes.SelectedNode == null) return;

            var crtNode = treNodes.SelectedNode;

            // Get the node's index.
            var nodeIndex = treNodes.Nodes.IndexOf(crtNode);

            // See if there is a previous node.
            if (nodeIndex > 0)
            {
                // Remove the node from the TreeView.
                treNodes.Nodes.RemoveAt(nodeIndex);

                // Insert the node before the previous node.
                treNodes.Nodes.Insert(nodeIndex - 1, crtNode);

                // Ensure the node is selected.
                treNodes.SelectedNode = crtNode;
            }

            // The report-order entry is found by text, not by reference, because treReportOrder
            // holds new nodes carrying only the sheet's text. It is moved by its own index under
            // _rptNodeRoot, so it must be a direct child of that root.
            crtNode = GetTreeNodeByText(treReportOrder, crtNode.Text);
            if (crtNode != null)
            {
                // Get the node's index.
                nodeIndex = crtNode.Index;

                // Remove the node from the TreeView.
                _rptNodeRoot.Nodes.RemoveAt(nodeIndex);

                // Insert the node before the previous node.
                _rptNodeRoot.Nodes.Insert(nodeIndex - 1, crtNode);

                // Ensure the node is selected.
                treReportOrder.SelectedNode = crtNode;
            }
        }

        /// <summary>
        /// Same as btnMoveUp_Click but one place down; in treNodes the last sheet stays where it
        /// is.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            if (treNodes.SelectedNode == null) return;

            var crtNode = treNodes.SelectedNode;

            // Get the node's index.
            var nodeIndex = treNodes.Nodes.IndexOf(crtNode);

            // See if there are any nodes after this one.
            if (nodeIndex < treNodes.Nodes.Count - 1)
            {
                // Remove the node from the TreeView.
                treNodes.Nodes.RemoveAt(nodeIndex);

                // Insert the node after the next node.
                treNodes.Nodes.Insert(nodeIndex + 1, crtNode);

                // Ensure the node is selected.
                treNodes.SelectedNode = crtNode;
            }

            // The report-order entry follows by the same one step under _rptNodeRoot.
            crtNode = GetTreeNodeByText(treReportOrder, crtNode.Text);
            if (crtNode != null)
            {
                // Get the node's index.
                nodeIndex = crtNode.Index;

                // Remove the node from the TreeView.
                _rptNodeRoot.Nodes.RemoveAt(nodeIndex);

                // Insert the node after the next node.
                _rptNodeRoot.Nodes.Insert(nodeIndex + 1, crtNode);

                // Ensure the node is selected.
                treReportOrder.SelectedNode = crtNode;
            }
        }

        /// <summary>
        /// Rebuilds the report order from scratch on each check change. Every child of _rptNodeRoot
        /// is removed, then one "Node"-tagged entry per sheet is added in treNodes order, so an
        /// order set only in treReportOrder is replaced.
        /// </summary>
        private void treNodes_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_rptNodeRoot != null)
                _rptNodeRoot.Nodes.Clear();

            // With checkboxes shown, only checked sheets are listed; with them hidden, as in the
            // all-sheets mode, every sheet is listed.
            foreach (TreeNode node in treNodes.Nodes)
                if (treNodes.CheckBoxes)
                {
                    if (node.Checked && _rptNodeRoot != null)
                        _rptNodeRoot.Nodes.Add(node.Text).Tag = "Node";
                }
                else
                {
                    if (_rptNodeRoot != null)
                        _rptNodeRoot.Nodes.Add(node.Text).Tag = "Node";
                }

            // Expands the tree so the new entries are visible, with layout suspended around the
            // expand.
            treReportOrder.SuspendLayout();
            treReportOrder.ExpandAll();
            treReportOrder.ResumeLayout();
        }

        /// <summary>
        /// Before the Title cell is edited, strips the "Appendix &lt;letter&gt;: " prefix so only
        /// the user's own title text is edited; grdUserFiles_CellEndEdit adds it back.
        /// _ignoreChange is set while the cell is rewritten so that grdUserFiles_CellValueChanged
        /// does not re-prefix the value.
        /// </summary>
        private void grdUserFiles_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (grdUserFiles.Columns[e.ColumnIndex].Name == "Title")
            {
                _ignoreChange = true;
                var val = GetValueIfNull(grdUserFiles.Rows[e.RowIndex].Cells[e.ColumnIndex].Value, "").ToString();
                if (val != "")
                {
                    string sAppendix = "Appendix";
                    if (val.ToLower().Contains(sAppendix.ToLower() + " "))
                    {
                        var idx = val.IndexOf(":");
                        if (idx > 0)
                        {
                            // Keeps the text after the colon and the space that follows it. For
                            // example, "Appendix B: Drawings" has its colon at index 10, so the
                            // substring starts at 12 and gives "Drawings"; Math.Min keeps the
                            // start inside the string when the colon comes last.
                            val = val.Substring(Math.Min(idx + 2, val.Length));
                            grdUserFiles.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = val;
                        }
                    }
                }

                _ignoreChange = false;
            }
        }

        /// <summary>
        /// After an edit, gives the title back a prefix lettered by row position. A title that
        /// already contains "appendix " and a colon is left as typed; any other non-empty title is
        /// prefixed. For example, "Drawings" in the row at index 1 becomes "Appendix B: Drawings".
        /// </summary>
        private void grdUserFiles_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (grdUserFiles.Columns[e.ColumnIndex].Name == "Title")
            {
                _ignoreChange = true;
                var val = GetValueIfNull(grdUserFiles.Rows[e.RowIndex].Cells["Title"].Value, "").ToString();
                var sAppendix = "Appendix";
                if (val != "")
                {
                    if (val.ToLower().Contains(sAppendix.ToLower() + " "))
                    {
                        if (val.IndexOf(":") < 0)
                        {
                            val = sAppendix + " " + Letter(e.RowIndex + 1) + ": " + val;
                            grdUserFiles.Rows[e.RowIndex].Cells["Title"].Value = val;
                        }
                    }
                    else
                    {
                        val = sAppendix + " " + Letter(e.RowIndex + 1) + ": " + val;
                        grdUserFiles.Rows[e.RowIndex].Cells["Title"].Value = val;
                    }
                }

                _ignoreChange = false;
            }
        }

        /// <summary>
        /// Handles clicks on the Browse column. The chosen path is stored in the row's UserFile
        /// cell, an empty Order is filled, and for a PDF the file's own Title metadata becomes the
        /// row's title.
        /// </summary>
        private void grdUserFiles_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks report -1 for the row or the column and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;

            if (grdUserFiles.Columns[e.ColumnIndex].Name.ToLower() == "browse")
            {
                var dlg = new OpenFileDialog
                {
                    Filter = "PDF Files | *.pdf; | Image Files | *.Jpg;*.png;*.bmp",
                    CheckPathExists = true,
                    CheckFileExists = true,
                    Multiselect = false
                };
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The grid's new row keeps no values until the grid commits it, so the file goes
                    // into a row added for it, given the new row's defaults.
                    if (grdUserFiles.Rows[e.RowIndex].IsNewRow)
                    {
                        // Rows.Add returns the new row's index, which replaces the event's row
                        // index for every step below. Defaults are applied by calling the
                        // DefaultValuesNeeded handler directly.
                        e = new DataGridViewCellEventArgs(e.ColumnIndex, grdUserFiles.Rows.Add());
                        grdUserFiles_DefaultValuesNeeded(grdUserFiles, new DataGridViewRowEventArgs(grdUserFiles.Rows[e.RowIndex]));
                    }
                    grdUserFiles.Rows[e.RowIndex].Cells["UserFile"].Value = dlg.FileName;
                    // An empty Order becomes the grid's row count padded to three digits, for
                    // example "004" when Rows.Count is 4.
                    if (GetValueIfNull(grdUserFiles.Rows[e.RowIndex].Cells["Order"].Value, "").ToString() == "")
                        grdUserFiles.Rows[e.RowIndex].Cells["Order"].Value = Fillz(grdUserFiles.Rows.Count.ToString(), 3);

                    // Only PDFs are read for a title; image files keep whatever title the row
                    // already has.
                    if (dlg.FileName != null && Path.GetExtension(dlg.FileName).ToLower() == ".pdf")
                        try
                        {
                            var sAppendix = "Appendix";
                            // The title becomes this row's letter prefix plus the PDF's Title
                            // entry. If reading the file throws, the exception is logged and the
                            // title keeps its previous value.
                            var reader = new PdfReader(dlg.FileName);
                            grdUserFiles.Rows[e.RowIndex].Cells["Title"].Value =
                                sAppendix + " " + Letter(e.RowIndex + 1) + ": " + reader.Info["Title"];
                        }
                        catch (Exception exError)
                        {
                            Global.writeLog("Error in grdUserFiles_CellClick", true, exError);
                        }
                }
            }
        }

        /// <summary>
        /// Keeps the Order and Title columns filled after a cell change, except for changes made
        /// while _ignoreChange is set.
        /// </summary>
        private void grdUserFiles_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_ignoreChange) return;
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            // A typed value can reach the grid's new row before the grid commits it (Mono), and that
            // row reads back empty: the row is handled once it is a real row.
            if (grdUserFiles.Rows[e.RowIndex].IsNewRow)
            {
                // Runs this handler again later through the message queue, but only if the row
                // still exists and has become a real row by then.
                BeginInvoke((Action)(() => { if (e.RowIndex < grdUserFiles.Rows.Count && !grdUserFiles.Rows[e.RowIndex].IsNewRow) grdUserFiles_CellValueChanged(sender, e); }));
                return;
            }

            // An empty Order gets the row's one-based position padded to three digits; for
            // example, index 3 gives "004".
            if (GetValueIfNull(grdUserFiles.Rows[e.RowIndex].Cells["Order"].Value, "").ToString() == "")
                grdUserFiles.Rows[e.RowIndex].Cells["Order"].Value = Fillz((e.RowIndex + 1).ToString(), 3);

            // Prefixing follows the same rule as grdUserFiles_CellEndEdit. Writing the Title cell
            // raises this event again, but the new value contains "appendix " and a colon, so the
            // second pass changes nothing and the recursion stops.
            var val = GetValueIfNull(grdUserFiles.Rows[e.RowIndex].Cells["Title"].Value, "").ToString();
            if (val != "")
            {
                var sAppendix = "Appendix";
                if (val.ToLower().Contains(sAppendix.ToLower() + " "))
                {
                    if (val.IndexOf(":") < 0)
                    {
                        val = sAppendix + " " + Letter(e.RowIndex + 1) + ": " + val;
                        grdUserFiles.Rows[e.RowIndex].Cells["Title"].Value = val;
                    }
                }
                else
                {
                    val = sAppendix + " " + Letter(e.RowIndex + 1) + ": " + val;
                    grdUserFiles.Rows[e.RowIndex].Cells["Title"].Value = val;
                }
            }
        }

        /// <summary>
        /// Fills a new row: the Browse cell shows "..." and an empty title gets the prefix alone,
        /// for example "Appendix C: " for the third row. grdUserFiles_CellClick also calls this
        /// handler directly.
        /// </summary>
        private void grdUserFiles_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            e.Row.Cells["Browse"].Value = "...";
            var val = GetValueIfNull(e.Row.Cells["Title"].Value, "").ToString();
            string sAppendix = "Appendix";
            if (val != "")
            {
                if (val.ToLower().Contains(sAppendix.ToLower() + " "))
                {
                    var idx = val.IndexOf(":");
                    if (idx > 0)
                    {
                        val = val.Substring(idx, val.Length - idx);
                    }
                }
            }
            else
            {
                e.Row.Cells["Title"].Value = sAppendix + " " + Letter(e.Row.Index + 1) + ": ";
            }
        }

        /// <summary>
        /// Deleting rows shifts the later rows up, so their titles are re-lettered.
        /// </summary>
        private void grdUserFiles_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            RefreshAppendix();
        }

        /// <summary>
        /// Re-letters each title that contains "appendix " and has a colon after index 0, matching
        /// the row's current position and keeping the text after ": ". For example, after the row
        /// at index 1 is removed, "Appendix C: Maps" now sits at index 1 and becomes "Appendix B:
        /// Maps". Titles without such a colon are left alone, and an exception is logged and ends
        /// the loop.
        /// </summary>
        private void RefreshAppendix()
        {
            try
            {
                var sAppendix = "Appendix";
                for (var i = 0; i < grdUserFiles.Rows.Count; i++)
                {
                    var oldVal = GetValueIfNull(grdUserFiles.Rows[i].Cells["Title"].Value, "").ToString();
                    if (oldVal != "" && oldVal.ToLower().Contains(sAppendix.ToLower() + " "))
                    {
                        var idx = oldVal.IndexOf(":");
                        if (idx > 0)
                        {
                            oldVal = oldVal.Substring(Math.Min(idx + 2, oldVal.Length));
                            oldVal = sAppendix + " " + Letter(i + 1) + ": " + oldVal;
                            grdUserFiles.Rows[i].Cells["Title"].Value = oldVal;
                        }
                    }
                }
            }
            catch (Exception er)
            {
                Global.writeLog("Error in RefreshAppendix", true, er);
            }
        }

        private void grdUserFiles_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Turns a one-based number into Excel-style column letters. The zero-based value is split
        /// into places of 676 and 26, and each place is offset from the character code for 'A'.
        /// Unused leading places become spaces, which Trim removes.
        /// </summary>
        public string Letter(int intCol)
        {
            // excel --> A=1, Z=26, AA=27

            intCol--; // make it zero-based
            // For example, 1 gives codes 64, 64, 65, so "A"; 27 gives intCol 26 and codes 64, 65,
            // 65, so "AA"; 28 gives codes 64, 65, 66, so "AB".
            var intFirstLetter = intCol / 676 + 64;
            var intSecondLetter = intCol % 676 / 26 + 64;
            var intThirdLetter = intCol % 26 + 65;

            var firstLetter = intFirstLetter > 64 ? (char)intFirstLetter : ' ';
            var secondLetter = intSecondLetter > 64 ? (char)intSecondLetter : ' ';
            var thirdLetter = (char)intThirdLetter;

            return string.Concat(firstLetter, secondLetter, thirdLetter).Trim();
        }

        /// <summary>
        /// Left-pads str with zeros to at least ln characters and returns it unchanged when it is
        /// already that long. For example, ("7", 3) gives "007" and ("1234", 3) gives "1234".
        /// Because Order values are written as padded strings, text order matches numeric order
        /// when the grid sorts.
        /// </summary>
        internal static object Fillz(string str, int ln)
        {
            while (str.Length < ln)
                str = "0" + str;
            return str;
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Moves the current file row up one place. The Order of the row above goes up by one and
        /// the current row's Order goes down by one, then the grid is sorted by Order and titles
        /// are re-lettered. For example, rows "002" and "003" become "003" and "002", and the sort
        /// swaps them.
        /// </summary>
        private void btnMoveUpUserFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (grdUserFiles.CurrentRow != null)
                {
                    if (grdUserFiles.CurrentRow.Index > 0)
                    {
                        grdUserFiles.Rows[grdUserFiles.CurrentRow.Index - 1].Cells["Order"].Value
                            = Fillz(
                                (Convert.ToInt32(
                                     grdUserFiles.Rows[grdUserFiles.CurrentRow.Index - 1].Cells["Order"].Value) + 1)
                                .ToString(), 3);
                        grdUserFiles.CurrentRow.Cells["Order"].Value
                            = Fillz((Convert.ToInt32(grdUserFiles.CurrentRow.Cells["Order"].Value) - 1).ToString(), 3);
                        // Values written here are three-digit strings, so the ascending text sort
                        // puts rows in numeric order up to 999.
                        grdUserFiles.Sort(grdUserFiles.Columns["Order"], ListSortDirection.Ascending);
                    }
                }
                else if (grdUserFiles.CurrentCell != null && grdUserFiles.CurrentCell.RowIndex > 0)
                {
                    // When there is no current row, the current cell's row is used in the same
                    // way.
                    grdUserFiles.Rows[grdUserFiles.CurrentCell.RowIndex - 1].Cells["Order"].Value
                        = Fillz(
                            (Convert.ToInt32(grdUserFiles.Rows[grdUserFiles.CurrentCell.RowIndex - 1].Cells["Order"]
                                 .Value) + 1).ToString(), 3);
                    grdUserFiles.Rows[grdUserFiles.CurrentCell.RowIndex].Cells["Order"].Value
                        = Fillz(
                            (Convert.ToInt32(grdUserFiles.Rows[grdUserFiles.CurrentCell.RowIndex].Cells["Order"].Value) -
                             1).ToString(), 3);
                    grdUserFiles.Sort(grdUserFiles.Columns["Order"], ListSortDirection.Ascending);
                }
            }
            catch (Exception er)
            {
                // An Order value that Convert.ToInt32 cannot read throws here and is logged;
                // RefreshAppendix runs either way.
                Global.writeLog("Error in btnMoveUpUserFile_Click", true, er);
            }

            RefreshAppendix();
        }

        /// <summary>
        /// Moves the current file row down one place, the reverse of btnMoveUpUserFile_Click. It
        /// acts only when the grid has more than two rows and the next row already has an Order
        /// value, then re-letters titles.
        /// </summary>
        private void btnMoveDownUserFile_Click(object sender, EventArgs e)
        {
            if (grdUserFiles.Rows.Count > 2)
            {
                if (grdUserFiles.CurrentRow != null)
                {
                    if (grdUserFiles.CurrentRow.Index < grdUserFiles.Rows.Count - 1)
                    {
                        if (GetValueIfNull(grdUserFiles.Rows[grdUserFiles.CurrentRow.Index + 1].Cells["Order"].Value, "")
                                .ToString() != "")
                        {
                            grdUserFiles.Rows[grdUserFiles.CurrentRow.Index + 1].Cells["Order"].Value
                                = Fillz((Convert.ToInt32(
                                             grdUserFiles.Rows[grdUserFiles.CurrentRow.Index + 1].Cells["Order"].Value) -
                                         1).ToString(), 3);
                            grdUserFiles.CurrentRow.Cells["Order"].Value
                                = Fillz(
                                    (Convert.ToInt32(grdUserFiles.CurrentRow.Cells["Order"].Value) + 1).ToString(), 3);
                            grdUserFiles.Sort(grdUserFiles.Columns["Order"], ListSortDirection.Ascending);
                        }
                    }
                }
                else if (grdUserFiles.CurrentCell != null && GetValueIfNull(
                             grdUserFiles.Rows[grdUserFiles.CurrentCell.RowIndex + 1].Cells["Order"].Value, "")
                         .ToString() != "")
                {
                    grdUserFiles.Rows[grdUserFiles.CurrentCell.RowIndex + 1].Cells["Order"].Value
                        = Fillz((Convert.ToInt32(grdUserFiles.Rows[grdUserFiles.CurrentCell.RowIndex + 1]
                                     .Cells["Order"].Value) - 1).ToString(), 3);
                    grdUserFiles.Rows[grdUserFiles.CurrentCell.RowIndex].Cells["Order"].Value
                        = Fillz((Convert.ToInt32(grdUserFiles.Rows[grdUserFiles.CurrentCell.RowIndex].Cells["Order"]
                                     .Value) + 1).ToString(), 3);
                    grdUserFiles.Sort(grdUserFiles.Columns["Order"], ListSortDirection.Ascending);
                }

                RefreshAppendix();
            }
        }

        /// <summary>
        /// Switches to including every sheet. Checkboxes are hidden, select-all is forced on and
        /// locked, and the report order is rebuilt with one "Node" entry per sheet in treNodes
        /// order.
        /// </summary>
        private void optAllSheetsAtOnce_CheckedChanged(object sender, EventArgs e)
        {
            treNodes.CheckBoxes = false;

            chkSelectAll.Checked = true;
            chkSelectAll.Enabled = false;

            if (_rptNodeRoot != null)
                _rptNodeRoot.Nodes.Clear();

            foreach (TreeNode node in treNodes.Nodes)
                if (_rptNodeRoot != null)
                    _rptNodeRoot.Nodes.Add(node.Text).Tag = "Node";
        }

        /// <summary>
        /// Switches to picking sheets. Checkboxes and select-all come back, and the report order is
        /// rebuilt from the checked sheets on the next treNodes_AfterCheck.
        /// </summary>
        private void optOnlySelectedSheets_CheckedChanged(object sender, EventArgs e)
        {
            treNodes.CheckBoxes = true;

            chkSelectAll.Checked = false;
            chkSelectAll.Enabled = true;
        }

        /// <summary>
        /// BackgroundWorker raises this through the synchronization context of the thread that
        /// started it, so the output box can be updated here; UserState must be non-null.
        /// </summary>
        private void bwPHAReport_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            AddPHAMessage(e.UserState.ToString(), e.ProgressPercentage);
        }

        /// <summary>
        /// Builds the PHA output from two parts: _prevMsg holds finished lines and _currMsg holds
        /// the line in progress. A current line ending in "..." is an open step. A message starting
        /// with "(" is appended to it, and any other message closes it with " Done!" and becomes
        /// the new current line. For example, "Loading..." followed by "Writing" leaves "Loading...
        /// Done!" in history and "Writing" as the current line.
        /// </summary>
        private void AddPHAMessage(string msg)
        {
            // Messages starting with "Total" get a trailing line break, which leaves a blank line
            // after them.
            if (msg.StartsWith("Total"))
                msg += Environment.NewLine;
            if (_currMsg.Length > 0)
            {
                if (_currMsg.EndsWith("..."))
                {
                    if (msg.StartsWith("("))
                        _currMsg += " " + msg;
                    else
                    {
                        _prevMsg += Environment.NewLine + _currMsg + " Done!";
                        _currMsg = msg;
                    }
                }
                else
                {
                    _prevMsg += Environment.NewLine + _currMsg;
                    _currMsg = msg;
                }
            }
            else
            {
                _currMsg = msg;
            }

            // The box shows the history and then the current line, or only the current line when
            // there is no history. The caret moves to the end so the box scrolls to the newest
            // text, and each message is also logged.
            var res = _prevMsg + Environment.NewLine + _currMsg;
            if (string.IsNullOrEmpty(_prevMsg))
                res = _currMsg;

            txtPHAOutput.Text = res;
            txtPHAOutput.SelectionStart = res.Length;
            txtPHAOutput.ScrollToCaret();
            Global.writeLog(msg, false);
        }

        /// <summary>
        /// Applies the same line-building rules as AddPHAMessage(string) to the ioLogic output box.
        /// It uses the same _prevMsg and _currMsg fields, which BeforeDoioLogicWork clears before a
        /// run.
        /// </summary>
        private void AddioLogicMessage(string msg)
        {
            if (msg.StartsWith("Total"))
                msg += Environment.NewLine;
            if (_currMsg.Length > 0)
            {
                if (_currMsg.EndsWith("..."))
                {
                    if (msg.StartsWith("("))
                        _currMsg += " " + msg;
                    else
                    {
                        _prevMsg += Environment.NewLine + _currMsg + " Done!";
                        _currMsg = msg;
                    }
                }
                else
                {
                    _prevMsg += Environment.NewLine + _currMsg;
                    _currMsg = msg;
                }
            }
            else
            {
                _currMsg = msg;
            }

            var res = _prevMsg + Environment.NewLine + _currMsg;
            if (string.IsNullOrEmpty(_prevMsg))
                res = _currMsg;

            txtioLogicOutput.Text = res;
            txtioLogicOutput.SelectionStart = res.Length;
            txtioLogicOutput.ScrollToCaret();
            Global.writeLog(msg, false);
        }

        /// <summary>
        /// Applies the same rules to the ioAuditor output box; BeforeDoioAuditorWork clears the
        /// shared fields.
        /// </summary>
        private void AddioAuditorMessage(string msg)
        {
            if (msg.StartsWith("Total"))
                msg += Environment.NewLine;
            if (_currMsg.Length > 0)
            {
                if (_currMsg.EndsWith("..."))
                {
                    if (msg.StartsWith("("))
                        _currMsg += " " + msg;
                    else
                    {
                        _prevMsg += Environment.NewLine + _currMsg + " Done!";
                        _currMsg = msg;
                    }
                }
                else
                {
                    _prevMsg += Environment.NewLine + _currMsg;
                    _currMsg = msg;
                }
            }
            else
            {
                _currMsg = msg;
            }

            var res = _prevMsg + Environment.NewLine + _currMsg;
            if (string.IsNullOrEmpty(_prevMsg))
                res = _currMsg;

            txtioAuditorOutput.Text = res;
            txtioAuditorOutput.SelectionStart = res.Length;
            txtioAuditorOutput.ScrollToCaret();
            Global.writeLog(msg, false);
        }

        /// <summary>
        /// Adds a sheet name to treNodes unless it contains "teamexperience" in any letter case, so
        /// such sheets never appear among the selectable sheets.
        /// </summary>
        private void AddNodeToList(string msg)
        {
            if (!msg.ToLower().Contains("teamexperience"))
            {
                treNodes.Nodes.Add(msg);
            }
        }

        /// <summary>
        /// Adds every name to trePSMProNodes without filtering.
        /// </summary>
        private void AddPSMProNodeToList(string msg)
        {
            trePSMProNodes.Nodes.Add(msg);
        }

        #region old functions

        /// <summary>
        /// Progress variant called by bwPHAReport_ProgressChanged. A nonzero percentage only
        /// redraws the box with the current line plus "...(n%)"; for example, "Exporting" at 40
        /// shows "Exporting...(40%)". This leaves _prevMsg and _currMsg unchanged and logs nothing.
        /// </summary>
        private void AddPHAMessage(string msg, int percentage)
        {
            if (msg.StartsWith("Total"))
                msg += Environment.NewLine;
            if (percentage != 0)
            {
                var tmpRes = _prevMsg + Environment.NewLine + _currMsg + "..." + "(" + percentage + "%)";
                txtPHAOutput.Text = tmpRes;
                txtPHAOutput.SelectionStart = tmpRes.Length;
                txtPHAOutput.ScrollToCaret();
                return;
            }
            else if (_currMsg.Length > 0)
            {
                // With percentage 0, an open step closes as in AddPHAMessage(string), but a
                // message starting with "(" is dropped from the display instead of appended; it is
                // still logged.
                if (_currMsg.EndsWith("..."))
                {
                    if (!msg.StartsWith("("))
                    {
                        _prevMsg += Environment.NewLine + _currMsg + " Done!";
                        _currMsg = msg;
                    }
                }
                else
                {
                    _prevMsg += Environment.NewLine + _currMsg;
                    _currMsg = msg;
                }
            }
            else
            {
                _currMsg = msg;
            }

            var res = _prevMsg + Environment.NewLine + _currMsg;
            if (string.IsNullOrEmpty(_prevMsg))
                res = _currMsg;

            txtPHAOutput.Text = res;
            txtPHAOutput.SelectionStart = res.Length;
            txtPHAOutput.ScrollToCaret();
            Global.writeLog(msg, false);
        }

        /// <summary>
        /// Applies the same progress handling as AddPHAMessage(string, int) to the ioAuditor box.
        /// </summary>
        private void AddioAuditorMessage(string msg, int percentage)
        {
            if (msg.StartsWith("Total"))
                msg += Environment.NewLine;
            if (percentage != 0)
            {
                var tmpRes = _prevMsg + Environment.NewLine + _currMsg + "..." + "(" + percentage + "%)";
                txtioAuditorOutput.Text = tmpRes;
                txtioAuditorOutput.SelectionStart = tmpRes.Length;
                txtioAuditorOutput.ScrollToCaret();
                return;
            }
            else if (_currMsg.Length > 0)
            {
                if (_currMsg.EndsWith("..."))
                {
                    if (!msg.StartsWith("("))
                    {
                        _prevMsg += Environment.NewLine + _currMsg + " Done!";
                        _currMsg = msg;
                    }
                }
                else
                {
                    _prevMsg += Environment.NewLine + _currMsg;
                    _currMsg = msg;
                }
            }
            else
            {
                _currMsg = msg;
            }

            var res = _prevMsg + Environment.NewLine + _currMsg;
            if (string.IsNullOrEmpty(_prevMsg))
                res = _currMsg;

            txtioAuditorOutput.Text = res;
            txtioAuditorOutput.SelectionStart = res.Length;
            txtioAuditorOutput.ScrollToCaret();
            Global.writeLog(msg, false);
        }

        #endregion

        /// <summary>
        /// Runs the report on a separate thread set to the single-threaded apartment, since
        /// BackgroundWorker runs DoWork on a thread-pool thread in the multithreaded apartment.
        /// Join keeps this handler waiting, so the worker stays busy and completes only after
        /// DoRealPHAWork returns. The worker and its event args are passed in a workerParameters
        /// object.
        /// </summary>
        private void bwPHAReport_DoWork(object sender, DoWorkEventArgs e)
        {
            var thread = new Thread(DoRealPHAWork);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(new workerParameters {Sender = sender, Args = e});

            thread.Join();
        }

        /// <summary>
        /// Starts fetching the ioAuditor node list unless the fetch worker is already running, in
        /// which case the user is told to wait.
        /// </summary>
        private void DoioAuditorGetNodesListWork()
        {
            if (bwioAuditorReportGetNodesList.IsBusy) //Check if its busy
            {
                Messenger.Show("Please wait for the previous work to be finished!");
                return;
            }

            BeforeDoioAuditorGetNodesListWork();
            bwioAuditorReportGetNodesList.RunWorkerAsync(); //Run the background worker.
        }

        /// <summary>
        /// Disables the ioAuditor controls and shows a small always-on-top "Please wait" window
        /// with no control box, so the user cannot close it. The window is shown modeless and kept
        /// in the wait field, so this method returns at once.
        /// </summary>
        private void BeforeDoioAuditorGetNodesListWork()
        {
            EnableDisableioAuditorIfExisting(false);

            wait = new Form {Width = 250, Height = 100, Icon = Resources.ioReport, FormBorderStyle = FormBorderStyle.FixedDialog};
            var lbl = new Label { Width = wait.Size.Width - 20, Text = "Please wait...", Top = 10, Left = 10 };
            wait.Controls.Add(lbl);
            wait.Text = "Please wait";
            wait.StartPosition = FormStartPosition.CenterScreen;
            wait.ControlBox = false;
            wait.TopMost = true;
            wait.Show();
        }

        /// <summary>
        /// Starts an ioAuditor report run after the same busy check.
        /// </summary>
        private void DoioAuditorWork()
        {
            if (bwioAuditorReport.IsBusy) //Check if its busy
            {
                Messenger.Show("Please wait for the previous work to be finished!");
                return;
            }

            BeforeDoioAuditorWork();
            bwioAuditorReport.RunWorkerAsync(); //Run the background worker.
        }

        /// <summary>
        /// Makes sure the output tab exists and is selected, clears the message fields used by
        /// AddioLogicMessage and shows the cancel button. Unlike the PHA and ioAuditor steps, it
        /// disables no input controls.
        /// </summary>
        private void BeforeDoioLogicWork()
        {
            if (!pgioLogicTabs.TabPages.Contains(pgioLogicOutput))
                pgioLogicTabs.TabPages.Add(pgioLogicOutput);

            pgioLogicTabs.SelectedTabPage = pgioLogicOutput;
            _prevMsg = "";
            _currMsg = "";
            btnCancelioLogicReport.Visible = true;
        }

        /// <summary>
        /// Starts the ioLogic report worker; the Before step runs only when the worker is idle.
        /// </summary>
        private void DoioLogicWOrk()
        {
            if (bwioLogicReport.IsBusy) //Check if its busy
            {
                Messenger.Show("Please wait for the previous work to be finished!");
                return;
            }

            BeforeDoioLogicWork();
            bwioLogicReport.RunWorkerAsync(); //Run the background worker.
        }

        /// <summary>
        /// Uses the same pattern for the PHA report worker.
        /// </summary>
        private void DoPHAWork()
        {
            if (bwPHAReport.IsBusy) //Check if its busy
            {
                Messenger.Show("Please wait for the previous work to be finished!");
                return;
            }

            BeforeDoPHAWork();
            bwPHAReport.RunWorkerAsync(); //Run the background worker.
        }

        /// <summary>
        /// Uses the same pattern for fetching the PHA node list.
        /// </summary>
        private void DoPHAGetNodesListWork()
        {
            if (bwPHAReportGetNodesList.IsBusy) //Check if its busy
            {
                Messenger.Show("Please wait for the previous work to be finished!");
                return;
            }

            BeforeDoPHAGetNodesListWork();
            bwPHAReportGetNodesList.RunWorkerAsync(); //Run the background worker.
        }

        /// <summary>
        /// Re-adds the output tab if it was removed, disables the PHA inputs, selects the output
        /// tab, clears the message fields and shows the cancel button.
        /// </summary>
        private void BeforeDoPHAWork()
        {
            if (!pgPHAGlobal.TabPages.Contains(pgPHAGlobalOutput))
                pgPHAGlobal.TabPages.Add(pgPHAGlobalOutput);
            EnableDisablePHAGlobalIfExisting(false);
            pgPHAGlobal.SelectedTabPage = pgPHAGlobalOutput;
            _prevMsg = "";
            _currMsg = "";
            btnCancelPHAReport.Visible = true;
        }

        /// <summary>
        /// Applies the same preparation to an ioAuditor report run.
        /// </summary>
        private void BeforeDoioAuditorWork()
        {
            if (!pgioAuditorTabs.TabPages.Contains(pgioAuditorOutput))
                pgioAuditorTabs.TabPages.Add(pgioAuditorOutput);

            EnableDisableioAuditorIfExisting(false);

            pgioAuditorTabs.SelectedTabPage = pgioAuditorOutput;
            _prevMsg = "";
            _currMsg = "";
            btnCancelioAuditorReport.Visible = true;
        }

        /// <summary>
        /// Before the PHA node list is fetched, the team-experience option is unchecked and
        /// disabled and _hasTeamExperience is reset, so an earlier setting does not carry over;
        /// then the wait window is shown.
        /// </summary>
        private void BeforeDoPHAGetNodesListWork()
        {
            EnableDisablePHAGlobalIfExisting(false);
            chkIncludeTeamExperience.Enabled = false;
            chkIncludeTeamExperience.Checked = false;
            _hasTeamExperience = false;

            wait = new Form {Width = 250, Height = 100, Icon = Resources.ioReport, FormBorderStyle = FormBorderStyle.FixedDialog};
            var lbl = new Label { Width = wait.Size.Width - 20, Text = "Please wait...", Top = 10, Left = 10 };
            wait.Controls.Add(lbl);
            wait.Text = "Please wait";
            wait.StartPosition = FormStartPosition.CenterScreen;
            wait.ControlBox = false;
            wait.TopMost = true;
            wait.Show();
        }

        /// <summary>
        /// Shows the same wait window as the other node-list fetches and makes no other UI changes.
        /// </summary>
        private void BeforeDoPSMProGetNodesListWork()
        {
            wait = new Form {Width = 250, Height = 100, Icon = Resources.ioReport, FormBorderStyle = FormBorderStyle.FixedDialog};
            var lbl = new Label { Width = wait.Size.Width - 20, Text = "Please wait...", Top = 10, Left = 10 };
            wait.Controls.Add(lbl);
            wait.Text = "Please wait";
            wait.StartPosition = FormStartPosition.CenterScreen;
            wait.ControlBox = false;
            wait.TopMost = true;
            wait.Show();
        }

        /// <summary>
        /// Reads the node list for the first item in lstPHAGlobal and passes
        /// bwPHAReportGetNodesList along with it; lstPHAGlobal must hold at least one item.
        /// </summary>
        private void DoRealGetNodesListWork(object data)
        {
            var rpt = new PhaReportGenerator();
            rpt.GetNodesList(lstPHAGlobal.Items[0].ToString(), bwPHAReportGetNodesList);
            // Queues an exit of the loop at idle priority and then runs the dispatcher. Any work queued on
            // this thread's dispatcher is pumped first, and then Run returns so the thread can
            // end.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action(Dispatcher.ExitAllFrames));
            Dispatcher.Run();
        }
        
        /// <summary>
        /// Does the same for the first item in lstioAuditor with the ioAuditor generator, ending
        /// this thread's dispatcher loop the same way.
        /// </summary>
        private void DoRealGetioAuditorNodesListWork(object data)
        {
            var rpt = new ioAuditorReportGenerator.ioAuditorReportGenerator();
            rpt.GetNodesList(lstioAuditor.Items[0].ToString(), bwioAuditorReportGetNodesList);
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action(Dispatcher.ExitAllFrames));
            Dispatcher.Run();
        }

        #endregion
    }
}

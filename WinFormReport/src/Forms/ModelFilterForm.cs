/*
 * Builds a two-level check tree from a project file, with scenarios over their calculated models,
 * and returns the checked models for each scenario. LoadModels decides which models are listed.
 * Each model node's Name holds its key while its text shows the catalogue name, so OK can read the
 * keys back from Name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using calnoVio.DBObj;
using calnoVio.Report.Common;
using WinFormReport.Helpers;

namespace WinFormReport.Forms
{
    /// <summary>
    /// Picks the calculated models of each scenario that a model-based report covers. OK leaves one
    /// (scenario name, model keys) pair per scenario with a checked model in SelectedList.
    /// </summary>
    public partial class ModelFilterForm : Form
    {
        private TreeView treeModels;
        private Button btnOK;
        private Button btnCancel;
        private ToolTip tip;

        public List<object> SelectedList { get; } = new List<object>();

        public ModelFilterForm(string corFile)
        {
            InitializeComponent();
            foreach (var scenario in LoadModels(corFile))
            {
                // The scenario name is both the node's key and its text; a scenario with no
                // calculated models still gets a node, just with no children.
                var scNode = treeModels.Nodes.Add(scenario.Key, scenario.Key);
                foreach (var key in scenario.Value)
                    scNode.Nodes.Add(key, Constants.Model_Name_Dict.TryGetValue(key, out var name) ? name : key);
            }
            treeModels.ExpandAll();
        }

        /// <summary>
        /// Each scenario of the project, sorted, with the keys of the models that have results
        /// (a time stamp) in it, in the catalogue's order.
        /// </summary>
        internal static SortedDictionary<string, List<string>> LoadModels(string corFile)
        {
            var db = new DBManager(corFile);
            // Names are sorted ignoring case. Two scenario names that differ only in case share
            // one entry, and the later one's model list replaces the earlier.
            var result = new SortedDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            // A model counts as calculated when the variable formed from the scenario name,
            // ".scenario.", the model key and ".o.TimeStamp" exists in the project.
            foreach (var sc in db.GetObjList(".SC"))
            {
                result[sc] = Constants.Model_Name_Dict.Keys
                    .Where(key => db.HasVarEntry(string.Format("{0}.scenario.{1}.o.TimeStamp", sc, key))).ToList();
            }
            return result;
        }

        private void InitializeComponent()
        {
            tip = new ToolTip();
            treeModels = new TreeView { Name = "treeModels", CheckBoxes = true, Location = new Point(12, 12), Size = new Size(420, 340) };
            btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(270, 362), Size = new Size(78, 30) };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(354, 362), Size = new Size(78, 30) };
            treeModels.AfterCheck += treeModels_AfterCheck;
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { treeModels, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(444, 404);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ModelFilterForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select models";
            Load += (s, e) => Global.layout?.SetLanguage(this, tip);
        }

        // Checking a scenario checks all its models.
        private void treeModels_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Skips changes not made by the user (Action Unknown), which includes the child
            // changes this handler makes itself. Also skips checks on model nodes, so checking a
            // model never checks its scenario.
            if (e.Action == TreeViewAction.Unknown || e.Node.Parent != null) return;
            foreach (TreeNode child in e.Node.Nodes)
                child.Checked = e.Node.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SelectedList.Clear();
            foreach (TreeNode scNode in treeModels.Nodes)
            {
                // Reads Name, which holds the model key, not the shown name.
                var keys = scNode.Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => n.Name).ToList();
                // A scenario with no checked model is left out, even if its own box is checked.
                if (keys.Count > 0)
                    SelectedList.Add(new Tuple<string, List<string>>(scNode.Name, keys));
            }
            // Setting DialogResult closes the modal form.
            DialogResult = DialogResult.OK;
        }
    }
}

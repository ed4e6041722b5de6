/*
 * A Windows Forms user control that loads a database file and shows its systems and scenarios as a
 * tree. LoadFile points SuperHelper at the file and checks that its index bank and tpp bank paths
 * resolve and exist. It then sets both banks and stores a new Project in the shared
 * ProjectHelper.Project, and FillTree builds the nodes from that shared project. Load problems
 * come back as a message string rather than an exception. Expanding a scenario group under
 * "Significant Scenarios" opens every node beneath it.
 */
namespace WinFormReport.Controls
{
    using calnoVio.Report.Model;
    using calnoVio.ScObj;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using WinFormReport.Helpers;
    using calnoVio.Report.Common;

    public class ScenarioInfoControl : UserControl
    {
        /// <summary>
        /// Container that owns toolTip1, so disposing it in Dispose releases the tooltip.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ToolTip toolTip1;

        public ScenarioInfoControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Removes only the nodes; the project stored in ProjectHelper.Project is left as it is.
        /// </summary>
        public void ClearTree()
        {
            this.treeView1.Nodes.Clear();
        }

        /// <summary>
        /// Load and parse files, fill tree
        /// </summary>
        public string LoadFile(string file)
        {
            // Clearing before the try means a failed bank check returns with an empty tree instead
            // of the previous file's nodes.
            this.treeView1.Nodes.Clear();
            
            try
            {
                // The steps run in a fixed sequence: select the database, look up both bank paths,
                // validate them, call InitUnit, set the index bank and then the tpp bank, and only
                // then build the Project.
                SuperHelper.SetDb(file);
                //check if IBank/TBank pair exists
                string ibank = SuperHelper.GetIBankPath();
                // A null path and a path whose file is absent produce different messages, so the
                // caller can tell a lookup failure from a missing file.
                if (ibank == null)
                {
                    return string.Format("Cannot find index bank for the file <{0}>!", file);
                }
                string tbank = SuperHelper.GetTBankPath();
                if (tbank == null)
                {
                    return string.Format("Cannot find tpp bank for the file <{0}>!", file);
                }

                if (!File.Exists(ibank))
                {
                    return string.Format("Cannot find index bank <{0}> for the file <{1}>!", ibank, file);
                }
                if (!File.Exists(tbank))
                {
                    return string.Format("Cannot find tpp bank <{0}> for the file <{1}>!", tbank, file);
                }

                //Init ibank/tbank
                SuperHelper.InitUnit();
                SuperHelper.SetIBank(ibank);
                SuperHelper.SetTBank(tbank);

                // Replaces the shared project; FillTree reads ProjectHelper.Project rather than a
                // local, so this assignment must come first.
                ProjectHelper.Project = new Project(true);

                FillTree();

                // Null means success; any non-null return is an error message for the caller to
                // show.
                return null;
            }
            catch (Exception ex)
            {
                // Any exception inside the try, including one from FillTree after some nodes were
                // added, is turned into its message instead of propagating.
                return ex.Message;
            }
        }

        private void treeView1_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            TreeNode node = e.Node;
            if (node == null)
            {
                return;
            }


            // Only nodes whose parent is titled "Significant Scenarios", that is the scenario
            // group nodes, cascade; expanding a system, scenario or model node opens just that
            // node.
            if (node.Parent != null && node.Parent.Text == "Significant Scenarios")
            {
                this.ExpandChildren(node);
            }
        }

        /// <summary>
        /// Recurses depth-first through every descendant, calling Expand on those still collapsed
        /// and still descending into nodes that are already open.
        /// </summary>
        private void ExpandChildren(TreeNode node)
        {
            foreach (TreeNode treeNode in node.Nodes)
            {
                if (!treeNode.IsExpanded)
                {
                    treeNode.Expand();
                }

                this.ExpandChildren(treeNode);
            }
        }

        #region Private Methods

        /// <summary>
        /// fill treeView1 based on project
        /// </summary>
        private void FillTree()
        {
            foreach (ScSystem system in ProjectHelper.Project.SystemList)
            {
                TreeNode systemNode = new TreeNode(system.Name);
                this.treeView1.Nodes.Add(systemNode);

                // All three category nodes are added for each system, even when a category ends up
                // with no children.
                TreeNode sigNode = new TreeNode("Significant Scenarios");
                TreeNode otherApplicableNode = new TreeNode("Other Applicable Scenarios");
                TreeNode otherNotApplicableNode = new TreeNode("Other NOT Applicable Scenarios");

                systemNode.Nodes.Add(sigNode);
                systemNode.Nodes.Add(otherApplicableNode);
                systemNode.Nodes.Add(otherNotApplicableNode);

                foreach (ScenarioGroup significantScenarioGroup in system.ScenarioGroupList)
                {
                    TreeNode significantScenarioGroupNode = new TreeNode(significantScenarioGroup.Key);
                    sigNode.Nodes.Add(significantScenarioGroupNode);

                    foreach (Scenario scenario in significantScenarioGroup.GetScenarios())
                    {
                        TreeNode scenarioNode = new TreeNode(scenario.Name);
                        significantScenarioGroupNode.Nodes.Add(scenarioNode);


                        foreach (ScModel model in scenario.ModelList)
                        {
                            TreeNode modelNode = new TreeNode(GetModelDesc(scenario.Name, model.ModelKey,model.ModelProperty));
                            scenarioNode.Nodes.Add(modelNode);

                            
                        }
                    }

                    // Capacity scenarios are merged by name: a linear search finds the first
                    // existing child with the same text. For example, if "A" already lists two
                    // models, a capacity scenario named "A" adds its pipe model as a third child;
                    // otherwise a new "A" node is created.
                    foreach (CapacityScenario scenario in significantScenarioGroup.GetCapScenarios())
                    {
                        TreeNode scenarioNode = null;
                        foreach (TreeNode treeNode in significantScenarioGroupNode.Nodes)
                        {
                            if (treeNode.Text == scenario.Name)
                            {
                                scenarioNode = treeNode;
                                break;
                            }
                        }

                        if (scenarioNode == null)
                        {
                            scenarioNode = new TreeNode(scenario.Name);
                            significantScenarioGroupNode.Nodes.Add(scenarioNode);
                        }

                        
                        TreeNode modelNode = new TreeNode(GetModelDesc(scenario.Name, scenario.PipeModel,scenario.ModelProperty));
                        scenarioNode.Nodes.Add(modelNode);
                       
                    }
                }

                // Simple scenarios become plain text leaves placed by their IsNotApp flag, under
                // no group and with no model children.
                foreach (ScenarioSimple simpleScenario in system.SimpleScenarioList)
                {
                    if (simpleScenario.IsNotApp)
                    {
                        otherNotApplicableNode.Nodes.Add(simpleScenario.Name);
                    }
                    else
                    {
                        otherApplicableNode.Nodes.Add(simpleScenario.Name);
                    }
                }
                
            }

            // The orphan branch appears only when at least one scenario name is listed.
            if (ProjectHelper.Project.OrphanScList.Count > 0)
            {
                TreeNode orphanNode = new TreeNode("Scenarios not belong to any system");
                this.treeView1.Nodes.Add(orphanNode);
                foreach (string scName in ProjectHelper.Project.OrphanScList)
                {
                    orphanNode.Nodes.Add(new TreeNode(scName));
                }
            }

            // Only top-level nodes are opened, so each system shows its three categories while
            // groups stay collapsed until the user expands them.
            foreach (TreeNode item in this.treeView1.Nodes)
            {
                item.Expand();
            }
            
        }

        /// <summary>
        /// Builds "name (flags)" with the flag words always in the order Required, Capacity,
        /// Consequence, Stability, Support. For example, Required plus Stability gives "name
        /// (Required, Stability)", and if none of the five is set the parentheses are empty.
        /// </summary>
        private string GetModelDesc(string scName,string modelKey,ModelPropertyEnum prop)
        {
            string name = Constants.GetMethodName(scName, modelKey);
            List<string> fKeyList = new List<string>();
            if (prop.HasFlag(ModelPropertyEnum.Required))
            {
                fKeyList.Add("Required");
            }
            if (prop.HasFlag(ModelPropertyEnum.Capacity))
            {
                fKeyList.Add("Capacity");
            }
            if (prop.HasFlag(ModelPropertyEnum.Consequence))
            {
                fKeyList.Add("Consequence");
            }
            if (prop.HasFlag(ModelPropertyEnum.Stability))
            {
                fKeyList.Add("Stability");
            }
            if (prop.HasFlag(ModelPropertyEnum.Support))
            {
                fKeyList.Add("Support");
            }

            return string.Format("{0} ({1})", name, string.Join(", ", fKeyList.ToArray()));
        }
        #endregion

        private void ScenarioInfoControl_Load(object sender, EventArgs e)
        {
            // The language settings for this control and its tooltip are applied only when
            // Global.layout has been set.
            if (Global.layout != null)
            {
                Global.layout.SetLanguage(this, this.toolTip1);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The child tree view is released by base.Dispose through the Controls collection;
            // components covers the tooltip.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Makes the tree fill the control and wires the BeforeExpand and Load handlers; the
        /// constructor calls this before any tree method can be used.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(359, 319);
            this.treeView1.TabIndex = 0;
            this.treeView1.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeExpand);
            // 
            // ScenarioInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeView1);
            this.Name = "ScenarioInfoControl";
            this.Size = new System.Drawing.Size(359, 319);
            this.Load += new System.EventHandler(this.ScenarioInfoControl_Load);
            this.ResumeLayout(false);
        }
    }
}

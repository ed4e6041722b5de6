/*
 * Lets the user add and remove report sections kept in the shared Helper.SectionList, and shows
 * them in a tree. Every change is made to the list first, then RefreshTree rebuilds all tree nodes
 * from it, so the tree is only a view of the list. HasUserSections records whether any attachment
 * section is left, and raises UserSectionsChanged only when that value flips.
 */
namespace WinFormReport.Controls
{
    using calnoVio.ReportCommon;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The user-defined sections of the report (Helper.SectionList): a tree of the sections in
    /// order, with buttons to add a linked file or blank pages and to remove one; a selected blank
    /// section is edited in a BlankPageControl.
    /// </summary>
    public class UserSectionsControl : UserControl
    {
        /// <summary>
        /// Backing field; assign through HasUserSections so that listeners are notified.
        /// </summary>
        private bool hasUserSections;
        /// <summary>
        /// HideSelection is false so the selected section stays highlighted while a button has
        /// focus.
        /// </summary>
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly BlankPageControl blankPageControl = new BlankPageControl { Dock = DockStyle.Bottom, Visible = false };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };

        /// <summary>Raised with the new value whenever HasUserSections changes.</summary>
        public event Action<bool> UserSectionsChanged;

        /// <summary>
        /// Docking works from the last control added, so the buttons take the top, the blank page
        /// editor the bottom, and the tree fills the rest.
        /// </summary>
        public UserSectionsControl()
        {
            AddButton("Add File...", (s, e) => AddFile());
            AddButton("Add Blank Pages", (s, e) => AddSection(new BlankAttachment { Title = "Blank", Pages = 1 }));
            AddButton("Remove", (s, e) => RemoveSelected());
            tree.AfterSelect += (s, e) => ShowSelected();
            Controls.Add(tree);
            Controls.Add(blankPageControl);
            Controls.Add(buttons);
        }

        public bool HasUserSections
        {
            get { return hasUserSections; }
            set
            {
                // Compared before assigning, so setting the same value twice raises no event.
                bool changed = hasUserSections != value;
                hasUserSections = value;
                if (changed) UserSectionsChanged?.Invoke(value);
            }
        }

        /// <summary>Lists Helper.SectionList again, in report order.</summary>
        public void RefreshTree()
        {
            // Each node's Tag holds its section object, which RemoveSelected and ShowSelected read
            // back.
            tree.Nodes.Clear();
            foreach (AbstractSection section in Helper.SectionList)
            {
                tree.Nodes.Add(new TreeNode(section.Title) { Tag = section });
            }
        }

        private void AddButton(string text, EventHandler click)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            buttons.Controls.Add(button);
        }

        private void AddFile()
        {
            using (var dialog = new OpenFileDialog { Filter = "Documents|*.pdf;*.docx;*.doc;*.rtf;*.txt;*.bmp;*.png;*.jpg;*.jpeg;*.gif;*.tif;*.tiff" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The full file path also serves as the section's title.
                    AddSection(new EmbeddedFileAttachment { Title = dialog.FileName, FilePath = dialog.FileName });
                }
            }
        }

        private void AddSection(AbstractSection section)
        {
            // New sections go at the end of the list, after every section already there.
            Helper.SectionList.Add(section);
            HasUserSections = true;
            RefreshTree();
        }

        /// <summary>The fixed opening sections (FixedSection) stay; others are removed.</summary>
        private void RemoveSelected()
        {
            // Only attachment sections can be removed. With nothing selected, or with another kind
            // of section selected, nothing happens.
            if (!(tree.SelectedNode?.Tag is AbstractAttachment section)) return;
            Helper.SectionList.Remove(section);
            // Recomputed from the whole list rather than set to false, because other attachments
            // may remain.
            HasUserSections = Helper.SectionList.Exists(s => s is AbstractAttachment);
            RefreshTree();
        }

        private void ShowSelected()
        {
            // Any selection other than a blank section hides the editor.
            var blank = tree.SelectedNode?.Tag as BlankAttachment;
            blankPageControl.Visible = blank != null;
            if (blank != null) blankPageControl.BlankAttachment = blank;
        }
    }
}

/*
 * Edits a BlankAttachment through a small form with a title, a page count, a cover-page checkbox
 * and an optional multiline subtitle. Assigning the BlankAttachment property copies its values
 * into the boxes while the change handlers are detached. After that, each edit to the title or
 * pages box validates the text at once, writes a good value into the attachment, and shows or
 * clears an error icon. ValidateAll is the final check: it reruns both validations and, only on
 * success, copies the cover flag and subtitle, which have no live handlers.
 */
namespace WinFormReport.Controls
{
    using calnoVio.ReportCommon;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using WinFormReport.Helpers;

    public class BlankPageControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Backing store for BlankAttachment; it stays null until the getter creates one or the
        /// setter assigns one.
        /// </summary>
        private BlankAttachment blankAttachment;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPages;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.CheckBox chkCover;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtSubtitle;
        private System.Windows.Forms.ToolTip toolTip1;

        public BlankPageControl()
        {
            // The designer code must run first, since AttachEvents subscribes to the text boxes it
            // creates.
            this.InitializeComponent();
            this.AttachEvents();
        }

        /// <summary>
        /// get the data attachment related to this control
        /// if BlankAttachment is empty it will created one
        /// </summary>
        public BlankAttachment BlankAttachment
        {
            // This never returns null: the first read creates an empty attachment.
            get
            {
                if (this.blankAttachment == null)
                {
                    this.blankAttachment = new BlankAttachment();
                }

                return this.blankAttachment;
            }

            set
            {
                this.blankAttachment = value;
                // Handlers are detached while the boxes are filled, so loading values does not run
                // validation or write back into the attachment. They are reattached at the end.
                this.DetachEvents();

                this.txtTitle.Text = this.blankAttachment.Title;
                this.txtPages.Text = this.blankAttachment.Pages.ToString();
                this.chkCover.Checked = this.blankAttachment.HasCoverPage;
                // A null or empty subtitle shows as an empty box, and ValidateAll turns an empty
                // box back into null, so both directions match.
                if(!string.IsNullOrEmpty(this.blankAttachment.Subtitle))
                {
                    this.txtSubtitle.Text = this.blankAttachment.Subtitle;
                }
                else
                {
                    this.txtSubtitle.Text = "";
                }
   
                this.AttachEvents();
            }
        }

        /// <summary>
        /// validate control and set the attachment object
        /// </summary>
        public bool ValidateAll()
        {
            // This short-circuits: when the title fails, the pages are not validated and their
            // error is not refreshed.
            if (!this.ValidateTitle() || !this.ValidatePages())
            {
                return false;
            }
            // Title and Pages were already written by the two validators above; only the cover
            // flag and subtitle are copied here.
            this.BlankAttachment.HasCoverPage = this.chkCover.Checked;
            if (!string.IsNullOrEmpty(this.txtSubtitle.Text))
            {
                this.BlankAttachment.Subtitle = this.txtSubtitle.Text;
            }
            else
            {
                this.BlankAttachment.Subtitle = null;
            }
            return true;
        }

        #region Events

        /// <summary>
        /// The constructor attaches once and the setter detaches before reattaching, so each
        /// handler stays subscribed exactly once. Removing with a new delegate works because
        /// delegates compare by target and method.
        /// </summary>
        private void AttachEvents()
        {
            this.txtTitle.TextChanged += new EventHandler(this.txtTitle_TextChanged);
                       
            this.txtPages.TextChanged += new EventHandler(this.txtPages_TextChanged);
            
        }

        private void DetachEvents()
        {
            // Removes the same two handlers AttachEvents adds; removing a handler that is not
            // subscribed does nothing.
            this.txtTitle.TextChanged -= new EventHandler(this.txtTitle_TextChanged);
            this.txtPages.TextChanged -= new EventHandler(this.txtPages_TextChanged);
        }

        /// <summary>
        /// Runs on every title edit while attached, so the attachment's Title follows the box
        /// without waiting for ValidateAll; clearing the box leaves the last non-empty title
        /// stored.
        /// </summary>
        private void txtTitle_TextChanged(object sender, EventArgs e)
        {
            this.ValidateTitle();
        }

        private bool ValidateTitle()
        {
            string title = this.txtTitle.Text.Trim();
            // Surrounding spaces are trimmed before the check and before storing, so "  A " is
            // saved as "A".
            if (title != string.Empty)
            {
                this.BlankAttachment.Title = title;
                // An empty message removes the error icon shown by an earlier failed check.
                this.errorProvider1.SetError(this.txtTitle, "");
                return true;
            }
            this.errorProvider1.SetError(this.txtTitle, "Please enter a title!");
            return false;
        }

        /// <summary>
        /// Each edit resets and re-parses the count, so while the box holds bad text the
        /// attachment's Pages reads -1.
        /// </summary>
        private void txtPages_TextChanged(object sender, EventArgs e)
        {
            this.ValidatePages();
        }
        private bool ValidatePages()
        {
           
            // Pages is reset before parsing, so every rejected input leaves -1 rather than the
            // last good value.
            this.BlankAttachment.Pages = -1;

            bool isValid = false;

            string pagesString = this.txtPages.Text.Trim();
            if (pagesString == "")
            {
                this.errorProvider1.SetError(this.txtPages, "Please enter number of pages!");
                return isValid;
            }

            int intValue;
            // Text beyond the int range also fails here and gets the "valid number" message.
            if (!int.TryParse(pagesString, out intValue))
            {
                this.errorProvider1.SetError(this.txtPages, "Please enter a valid number!");
                return isValid;
            }

            // Zero and negative counts are rejected. For example, " 12 " is stored as 12, and "0"
            // is refused.
            if (intValue <= 0)
            {
                this.errorProvider1.SetError(this.txtPages, "Please enter a positive number!");
                return isValid;
            }

            this.BlankAttachment.Pages = intValue;
            this.errorProvider1.SetError(this.txtPages, "");
            isValid = true;
            return isValid;
        }

        #endregion

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Applies the layout's language settings to this control and its tooltip; when
        /// Global.layout is null, the designer texts stay as they are.
        /// </summary>
        private void BlankPageControl_Load(object sender, EventArgs e)
        {
            if (Global.layout != null)
            {
                Global.layout.SetLanguage(this, this.toolTip1);
            }
        }

        /// <summary>
        /// Disposing the container also disposes the error provider and tooltip, both created with
        /// it in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the title and subtitle boxes are anchored left and right so they widen
        /// with the control, while the pages box keeps a fixed width. BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout batch the setup so no layout runs halfway through.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPages = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.chkCover = new System.Windows.Forms.CheckBox();
            this.txtSubtitle = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Title";
            // 
            // txtTitle
            // 
            this.txtTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtTitle.Location = new System.Drawing.Point(59, 8);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(278, 21);
            this.txtTitle.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "Pages";
            // 
            // txtPages
            // 
            this.txtPages.Location = new System.Drawing.Point(59, 49);
            this.txtPages.Name = "txtPages";
            this.txtPages.Size = new System.Drawing.Size(82, 21);
            this.txtPages.TabIndex = 3;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // chkCover
            // 
            this.chkCover.AutoSize = true;
            this.chkCover.Location = new System.Drawing.Point(59, 90);
            this.chkCover.Name = "chkCover";
            this.chkCover.Size = new System.Drawing.Size(122, 19);
            this.chkCover.TabIndex = 4;
            this.chkCover.Text = "Insert Cover Page";
            this.chkCover.UseVisualStyleBackColor = true;
            // 
            // txtSubtitle
            // 
            this.txtSubtitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtSubtitle.Location = new System.Drawing.Point(59, 147);
            this.txtSubtitle.Multiline = true;
            this.txtSubtitle.Name = "txtSubtitle";
            this.txtSubtitle.Size = new System.Drawing.Size(306, 155);
            this.txtSubtitle.TabIndex = 5;
            this.txtSubtitle.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 128);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(105, 15);
            this.label3.TabIndex = 6;
            this.label3.Text = "Subtitle (Optional)";
            // 
            // BlankPageControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtSubtitle);
            this.Controls.Add(this.chkCover);
            this.Controls.Add(this.txtPages);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BlankPageControl";
            this.Size = new System.Drawing.Size(368, 315);
            this.Load += new System.EventHandler(this.BlankPageControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

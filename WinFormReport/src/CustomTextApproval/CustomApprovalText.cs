/*
 * Dialog that edits the author, supervisor and client approval texts held on the main form. On
 * load, each box shows the main form's custom text when that text is non-empty, and otherwise its
 * default. OK writes all three boxes back as custom texts and closes with OK. Default refills the
 * boxes from the defaults without saving, and Cancel, which Esc also triggers, closes without
 * writing.
 */
using System;
using System.Windows.Forms;

using WinFormReport.Helpers;

namespace WinFormReport.CustomTextApproval
{
    public partial class CustomApprovalText : Form
    {
        /// <summary>
        /// Set only by the MainForm constructor; Load and the OK and Default buttons read it.
        /// </summary>
        private MainForm mForm;

        public CustomApprovalText()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the custom approval text form
        /// </summary>
        /// <param name="mFrm">Handle of the main form</param>
        public CustomApprovalText(MainForm mFrm)
        {
            InitializeComponent();
            mForm = mFrm;
            CenterToParent();
            // Set whether the maximize and minimize boxes are displayed in the caption bar.
            ControlBox = false;
            Text = "Custom Approval";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty box is stored as an empty custom text, so the next Load shows the default
            // again.
            mForm.CustomAuthorString = txtCustomAuthor.Text;
            mForm.CustomSupervisorString = txtCustomSupervisor.Text;
            mForm.CustomClientString = txtCustomClient.Text;
            // Setting DialogResult closes the modal dialog, and the caller sees OK after the three
            // strings are stored.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void CustomApprovalText_Load(object sender, EventArgs e)
        {
            Global.layout.SetLanguage(this, tip);

            if (!string.IsNullOrEmpty(mForm.CustomAuthorString))
            {
                txtCustomAuthor.Text = mForm.CustomAuthorString;
            }
            else
            {
                txtCustomAuthor.Text = mForm.DefaultAuthorString;
            }

            if (!string.IsNullOrEmpty(mForm.CustomSupervisorString))
            {
                txtCustomSupervisor.Text = mForm.CustomSupervisorString;
            }
            else
            {
                txtCustomSupervisor.Text = mForm.DefaultSupervisorString;
            }

            if (!string.IsNullOrEmpty(mForm.CustomClientString))
            {
                txtCustomClient.Text = mForm.CustomClientString;
            }
            else
            {
                txtCustomClient.Text = mForm.DefaultClientString;
            }
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            // Only the boxes change here; the defaults become custom texts only if OK is pressed
            // afterwards.
            txtCustomAuthor.Text = mForm.DefaultAuthorString;
            txtCustomSupervisor.Text = mForm.DefaultSupervisorString;
            txtCustomClient.Text = mForm.DefaultClientString;
        }
    }
}

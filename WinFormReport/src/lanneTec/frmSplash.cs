/*
 * Borderless start-up window that shows the product name. A three-second timer, started while the
 * controls are built, closes it, so the time counts from construction rather than from display.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WinFormReport.Helpers;

namespace WinFormReport.lanneTec
{
    /// <summary>
    /// Start-up splash: the product name while the viewer loads. It closes itself a few seconds
    /// after it is shown.
    /// </summary>
    public partial class frmSplash : Form
    {
        private Label lblProduct;
        private Label lblLoading;
        private Timer tmrClose;

        public frmSplash()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblProduct = new Label();
            lblLoading = new Label();
            tmrClose = new Timer();
            SuspendLayout();
            lblProduct.Location = new Point(0, 60);
            lblProduct.Size = new Size(480, 80);
            lblProduct.Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Bold);
            lblProduct.ForeColor = Color.White;
            lblProduct.Text = Global.ProductName;
            lblProduct.TextAlign = ContentAlignment.MiddleCenter;
            lblLoading.Dock = DockStyle.Bottom;
            lblLoading.ForeColor = Color.White;
            lblLoading.Height = 30;
            lblLoading.Text = "Loading...";
            lblLoading.TextAlign = ContentAlignment.MiddleCenter;
            tmrClose.Interval = 3000;
            tmrClose.Tick += tmrClose_Tick;
            BackColor = Color.FromArgb(0, 120, 215);
            ClientSize = new Size(480, 240);
            Controls.Add(lblProduct);
            Controls.Add(lblLoading);
            FormBorderStyle = FormBorderStyle.None;
            Name = "frmSplash";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            tmrClose.Start();
            ResumeLayout(false);
        }

        private void tmrClose_Tick(object sender, EventArgs e)
        {
            // Stopped first so that the tick acts only once.
            tmrClose.Stop();
            // A modal prompt shown meanwhile keeps the splash from closing: it is hidden first.
            Hide();
            Close();
        }
    }
}

namespace PHAReportGenerator
{
    partial class frmControls
    {
        private System.ComponentModel.IContainer components = null;

        public DevExpress.XtraSpreadsheet.SpreadsheetControl EditorBook;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.EditorBook = new DevExpress.XtraSpreadsheet.SpreadsheetControl();
            this.SuspendLayout();
            // 
            // EditorBook
            // 
            this.EditorBook.Location = new System.Drawing.Point(0, 0);
            this.EditorBook.Name = "EditorBook";
            this.EditorBook.Size = new System.Drawing.Size(400, 200);
            this.EditorBook.TabIndex = 0;
            this.EditorBook.Text = "spreadsheetControl1";
            // 
            // frmControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(264, 20);
            this.Controls.Add(this.EditorBook);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "frmControls";
            this.Text = "frmControls";
            this.Load += new System.EventHandler(this.frmControls_Load);
            this.ResumeLayout(false);
        }
    }
}

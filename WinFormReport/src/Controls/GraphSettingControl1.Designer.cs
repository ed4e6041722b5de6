namespace WinFormReport.Controls
{
    partial class GraphSettingControl1
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphSettingControl1));
            this.flowLayoutPanel11 = new System.Windows.Forms.FlowLayoutPanel();
            this.tip = new System.Windows.Forms.ToolTip(this.components);
            this.grpGraph = new DevExpress.XtraEditors.GroupControl();
            this.btnSelectAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnClearAll = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.grpGraph)).BeginInit();
            this.grpGraph.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel11
            // 
            this.flowLayoutPanel11.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel11.AutoScroll = true;
            this.flowLayoutPanel11.Location = new System.Drawing.Point(10, 97);
            this.flowLayoutPanel11.Name = "flowLayoutPanel11";
            this.flowLayoutPanel11.Size = new System.Drawing.Size(476, 213);
            this.flowLayoutPanel11.TabIndex = 2;
            // 
            // grpGraph
            // 
            this.grpGraph.Controls.Add(this.btnClearAll);
            this.grpGraph.Controls.Add(this.btnSelectAll);
            this.grpGraph.Controls.Add(this.flowLayoutPanel11);
            this.grpGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpGraph.Location = new System.Drawing.Point(0, 0);
            this.grpGraph.Name = "grpGraph";
            this.grpGraph.Size = new System.Drawing.Size(495, 315);
            this.grpGraph.TabIndex = 1;
            this.grpGraph.Text = "Graphs";
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSCSelectAllModels.ImageOptions.Image")));
            this.btnSelectAll.Location = new System.Drawing.Point(10, 45);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(219, 44);
            this.btnSelectAll.TabIndex = 15;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSCSelectAllModels_Click);
            // 
            // btnClearAll
            // 
            this.btnClearAll.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSCClearAllModels.ImageOptions.Image")));
            this.btnClearAll.Location = new System.Drawing.Point(237, 45);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(219, 44);
            this.btnClearAll.TabIndex = 16;
            this.btnClearAll.Text = "Clear All";
            this.btnClearAll.Click += new System.EventHandler(this.btnSCClearAllModels_Click);
            // 
            // GraphSettingControl1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpGraph);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "GraphSettingControl1";
            this.Size = new System.Drawing.Size(495, 315);
            this.Load += new System.EventHandler(this.GraphSettingControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grpGraph)).EndInit();
            this.grpGraph.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel11;
        private System.Windows.Forms.ToolTip tip;
        private DevExpress.XtraEditors.GroupControl grpGraph;
        private DevExpress.XtraEditors.SimpleButton btnSelectAll;
        private DevExpress.XtraEditors.SimpleButton btnClearAll;

        System.Collections.Generic.List<System.Windows.Forms.CheckBox> checkboxList = new System.Collections.Generic.List<System.Windows.Forms.CheckBox>();

    }
}

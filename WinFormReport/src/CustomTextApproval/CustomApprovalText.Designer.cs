namespace WinFormReport.CustomTextApproval
{
    partial class CustomApprovalText
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtCustomAuthor;
        private System.Windows.Forms.TextBox txtCustomSupervisor;
        private System.Windows.Forms.TextBox txtCustomClient;
        private System.Windows.Forms.Label lblAuthorText;
        private System.Windows.Forms.Label lblSupervisorText;
        private System.Windows.Forms.Label lblClientText;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDefault;
        private System.Windows.Forms.ToolTip tip;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtCustomAuthor = new System.Windows.Forms.TextBox();
            this.txtCustomSupervisor = new System.Windows.Forms.TextBox();
            this.txtCustomClient = new System.Windows.Forms.TextBox();
            this.lblAuthorText = new System.Windows.Forms.Label();
            this.lblSupervisorText = new System.Windows.Forms.Label();
            this.lblClientText = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDefault = new System.Windows.Forms.Button();
            this.tip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // txtCustomAuthor
            // 
            this.txtCustomAuthor.Location = new System.Drawing.Point(125, 13);
            this.txtCustomAuthor.Name = "txtCustomAuthor";
            this.txtCustomAuthor.Size = new System.Drawing.Size(237, 20);
            this.txtCustomAuthor.TabIndex = 0;
            // 
            // txtCustomSupervisor
            // 
            this.txtCustomSupervisor.Location = new System.Drawing.Point(125, 41);
            this.txtCustomSupervisor.Name = "txtCustomSupervisor";
            this.txtCustomSupervisor.Size = new System.Drawing.Size(237, 20);
            this.txtCustomSupervisor.TabIndex = 1;
            // 
            // txtCustomClient
            // 
            this.txtCustomClient.Location = new System.Drawing.Point(125, 69);
            this.txtCustomClient.Name = "txtCustomClient";
            this.txtCustomClient.Size = new System.Drawing.Size(237, 20);
            this.txtCustomClient.TabIndex = 2;
            // 
            // lblAuthorText
            // 
            this.lblAuthorText.AutoSize = true;
            this.lblAuthorText.Location = new System.Drawing.Point(12, 16);
            this.lblAuthorText.Name = "lblAuthorText";
            this.lblAuthorText.Size = new System.Drawing.Size(38, 13);
            this.lblAuthorText.TabIndex = 3;
            this.lblAuthorText.Text = "Author";
            // 
            // lblSupervisorText
            // 
            this.lblSupervisorText.AutoSize = true;
            this.lblSupervisorText.Location = new System.Drawing.Point(12, 44);
            this.lblSupervisorText.Name = "lblSupervisorText";
            this.lblSupervisorText.Size = new System.Drawing.Size(57, 13);
            this.lblSupervisorText.TabIndex = 4;
            this.lblSupervisorText.Text = "Supervisor";
            // 
            // lblClientText
            // 
            this.lblClientText.AutoSize = true;
            this.lblClientText.Location = new System.Drawing.Point(12, 72);
            this.lblClientText.Name = "lblClientText";
            this.lblClientText.Size = new System.Drawing.Size(33, 13);
            this.lblClientText.TabIndex = 5;
            this.lblClientText.Text = "Client";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(138, 122);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(125, 34);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(271, 122);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(125, 34);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(5, 122);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(125, 34);
            this.btnDefault.TabIndex = 8;
            this.btnDefault.Text = "Default";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // CustomApprovalText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 163);
            this.Controls.Add(this.btnDefault);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblClientText);
            this.Controls.Add(this.lblSupervisorText);
            this.Controls.Add(this.lblAuthorText);
            this.Controls.Add(this.txtCustomClient);
            this.Controls.Add(this.txtCustomSupervisor);
            this.Controls.Add(this.txtCustomAuthor);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomApprovalText";
            this.Text = "                ";
            this.Load += new System.EventHandler(this.CustomApprovalText_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using calnoVio.ioAdvertise;
using System.Security.Cryptography;
using PHAReportGenerator;
using DevExpress.XtraEditors;
using File = System.IO.File;

namespace WinFormReport.lanneTec
{
    #region Creation and initialisation
    public partial class lanneTecMainForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Initialise The Designer Components.
        /// </summary>
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(lanneTecMainForm));
            this.optAllSheetsAtOnce.TabStop = true;
            this.optAllSheetsAtOnce.Text = "All sheets at once";
            this.optAllSheetsAtOnce.UseVisualStyleBackColor = true;
            this.optAllSheetsAtOnce.CheckedChanged += new System.EventHandler(this.optAllSheetsAtOnce_CheckedChanged);
            // 
            // optOnlySelectedSheets
            // 
            this.optOnlySelectedSheets.AutoSize = true;
            this.optOnlySelectedSheets.Location = new System.Drawing.Point(10, 76);
            this.optOnlySelectedSheets.Margin = new System.Windows.Forms.Padding(4);
            this.optOnlySelectedSheets.Name = "optOnlySelectedSheets";
            this.optOnlySelectedSheets.Size = new System.Drawing.Size(177, 23);
            this.optOnlySelectedSheets.TabIndex = 1;
            this.optOnlySelectedSheets.TabStop = true;
            this.optOnlySelectedSheets.Text = "Only selected sheets";
            this.optOnlySelectedSheets.UseVisualStyleBackColor = true;
            this.optOnlySelectedSheets.CheckedChanged += new System.EventHandler(this.optOnlySelectedSheets_CheckedChanged);
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Location = new System.Drawing.Point(8, 402);
            this.chkSelectAll.Margin = new System.Windows.Forms.Padding(4);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new System.Drawing.Size(100, 23);
            this.chkSelectAll.TabIndex = 2;
            this.chkSelectAll.Text = "Select All";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAllNodes_CheckedChanged);
            // 
            // chkIncludeTeamExperience
            // 
            this.chkIncludeTeamExperience.AutoSize = true;
            this.chkIncludeTeamExperience.Enabled = false;
            this.chkIncludeTeamExperience.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkIncludeTeamExperience.Location = new System.Drawing.Point(39, 193);
            this.chkIncludeTeamExperience.Margin = new System.Windows.Forms.Padding(4);
            this.chkIncludeTeamExperience.Name = "chkIncludeTeamExperience";
            this.chkIncludeTeamExperience.Size = new System.Drawing.Size(156, 23);
            this.chkIncludeTeamExperience.TabIndex = 5;
            this.chkIncludeTeamExperience.Text = "Team Experience";
            this.chkIncludeTeamExperience.UseVisualStyleBackColor = true;
            this.chkIncludeTeamExperience.CheckedChanged += new System.EventHandler(this.CheckBoxCheckChanged);
            // 
            // lstColumns
            // 
            this.lstColumns.CheckBoxes = true;
            this.lstColumns.Location = new System.Drawing.Point(422, 300);
            this.lstColumns.Margin = new System.Windows.Forms.Padding(4);
            this.lstColumns.Name = "lstColumns";
            this.lstColumns.ShowPlusMinus = false;
            this.lstColumns.ShowRootLines = false;
            this.lstColumns.Size = new System.Drawing.Size(14, 150);
            this.lstColumns.TabIndex = 10;
            this.lstColumns.Visible = false;
            // 
            // btnSelectColumns
            // 
            this.btnSelectColumns.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnSelectColumns.Enabled = false;
            this.btnSelectColumns.Image = global::WinFormReport.Properties.Resources.ViewReportLogs_Icon;
            this.btnSelectColumns.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectColumns.Location = new System.Drawing.Point(190, 300);
            this.btnSelectColumns.Margin = new System.Windows.Forms.Padding(4);
            this.btnSelectColumns.Name = "btnSelectColumns";
            this.btnSelectColumns.Size = new System.Drawing.Size(219, 44);
            this.btnSelectColumns.TabIndex = 9;
            this.btnSelectColumns.Text = "Report columns";
            this.btnSelectColumns.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSelectColumns.UseVisualStyleBackColor = true;
            this.btnSelectColumns.CheckedChanged += new System.EventHandler(this.btnSelectColumns_CheckedChanged);
            // 
            // txtWatermark
            // 
            this.txtWatermark.Enabled = false;
            this.txtWatermark.Location = new System.Drawing.Point(519, 48);
            this.txtWatermark.Margin = new System.Windows.Forms.Padding(4);
            this.txtWatermark.MaxLength = 55;
            this.txtWatermark.Name = "txtWatermark";
            this.txtWatermark.Size = new System.Drawing.Size(314, 27);
            this.txtWatermark.TabIndex = Version;
            this.txtWatermark.Text = "Generated with lanneTec";
            // 
            // chkIncludeWatermark
            // 
            this.chkIncludeWatermark.AutoSize = true;
            this.chkIncludeWatermark.Checked = true;
            this.chkIncludeWatermark.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeWatermark.Enabled = false;
            this.chkIncludeWatermark.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkIncludeWatermark.Location = new System.Drawing.Point(489, 10);
            this.chkIncludeWatermark.Margin = new System.Windows.Forms.Padding(4);
            this.chkIncludeWatermark.Name = "chkIncludeWatermark";
            this.chkIncludeWatermark.Size = new System.Drawing.Size(169, 23);
            this.chkIncludeWatermark.TabIndex = 11;
            this.chkIncludeWatermark.Text = "Include Watermark";
            this.chkIncludeWatermark.UseVisualStyleBackColor = true;
            this.chkIncludeWatermark.CheckedChanged += new System.EventHandler(this.chkIncludeWatermark_CheckedChanged);
            // 
            // chkIncludeRiskMatrix
            // 
            this.chkIncludeRiskMatrix.AutoSize = true;
            this.chkIncludeRiskMatrix.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkIncludeRiskMatrix.Location = new System.Drawing.Point(10, 266);
            this.chkIncludeRiskMatrix.Margin = new System.Windows.Forms.Padding(4);
            this.chkIncludeRiskMatrix.Name = "chkIncludeRiskMatrix";
            this.chkIncludeRiskMatrix.Size = new System.Drawing.Size(112, 23);
            this.chkIncludeRiskMatrix.TabIndex = 7;
            this.chkIncludeRiskMatrix.Tag = "RiskMatrix";
            this.chkIncludeRiskMatrix.Text = "Risk Matrix";
            this.chkIncludeRiskMatrix.UseVisualStyleBackColor = true;
            this.chkIncludeRiskMatrix.CheckedChanged += new System.EventHandler(this.chkIncludeRiskMatrix_CheckedChanged);
            // 
            // chkNodeSummary
            // 
            this.chkNodeSummary.AutoSize = true;
            this.chkNodeSummary.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkNodeSummary.Location = new System.Drawing.Point(10, 303);
            this.chkNodeSummary.Margin = new System.Windows.Forms.Padding(4);
            this.chkNodeSummary.Name = "chkNodeSummary";
            this.chkNodeSummary.Size = new System.Drawing.Size(145, 23);
            this.chkNodeSummary.TabIndex = 8;
            this.chkNodeSummary.Tag = "NodeSummary";
            this.chkNodeSummary.Text = "Node Summary";
            this.chkNodeSummary.UseVisualStyleBackColor = true;
            this.chkNodeSummary.CheckedChanged += new System.EventHandler(this.chkNodeSummary_CheckedChanged);
            // 
            // chkOverAllAttendance
            // 
            this.chkOverAllAttendance.AutoSize = true;
            this.chkOverAllAttendance.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkOverAllAttendance.Location = new System.Drawing.Point(10, 229);
            this.chkOverAllAttendance.Margin = new System.Windows.Forms.Padding(4);
            this.chkOverAllAttendance.Name = "chkOverAllAttendance";
            this.chkOverAllAttendance.Size = new System.Drawing.Size(169, 23);
            this.chkOverAllAttendance.TabIndex = 6;
            this.chkOverAllAttendance.Tag = "overallAttendance";
            this.chkOverAllAttendance.Text = "Overall Attendance";
            this.chkOverAllAttendance.UseVisualStyleBackColor = true;
            this.chkOverAllAttendance.CheckedChanged += new System.EventHandler(this.chkOverAllAttendance_CheckedChanged);
            // 
            // chkMOCReview
            // 
            this.chkMOCReview.AutoSize = true;
            this.chkMOCReview.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkMOCReview.Location = new System.Drawing.Point(10, 82);
            this.chkMOCReview.Margin = new System.Windows.Forms.Padding(4);
            this.chkMOCReview.Name = "chkMOCReview";
            this.chkMOCReview.Size = new System.Drawing.Size(124, 23);
            this.chkMOCReview.TabIndex = 2;
            this.chkMOCReview.Tag = "ProjectInfo";
            this.chkMOCReview.Text = "MOC Review";
            this.chkMOCReview.UseVisualStyleBackColor = true;
            this.chkMOCReview.CheckedChanged += new System.EventHandler(this.chkMOCReview_CheckedChanged);
            // 
            // chkIncludeFile
            // 
            this.chkIncludeFile.AutoSize = true;
            this.chkIncludeFile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkIncludeFile.Location = new System.Drawing.Point(489, 89);
            this.chkIncludeFile.Margin = new System.Windows.Forms.Padding(4);
            this.chkIncludeFile.Name = "chkIncludeFile";
            this.chkIncludeFile.Size = new System.Drawing.Size(151, 23);
            this.chkIncludeFile.TabIndex = 13;
            this.chkIncludeFile.Text = "User-defined file";
            this.chkIncludeFile.UseVisualStyleBackColor = true;
            this.chkIncludeFile.CheckedChanged += new System.EventHandler(this.chkIncludeFile_CheckedChanged);
            // 
            // chkIncludeAttendance
            // 
            this.chkIncludeAttendance.AutoSize = true;
            this.chkIncludeAttendance.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkIncludeAttendance.Location = new System.Drawing.Point(10, 156);
            this.chkIncludeAttendance.Margin = new System.Windows.Forms.Padding(4);
            this.chkIncludeAttendance.Name = "chkIncludeAttendance";
            this.chkIncludeAttendance.Size = new System.Drawing.Size(168, 23);
            this.chkIncludeAttendance.TabIndex = 4;
            this.chkIncludeAttendance.Tag = "attendanceExperience";
            this.chkIncludeAttendance.Text = "Include attendance";
            this.chkIncludeAttendance.UseVisualStyleBackColor = true;
            this.chkIncludeAttendance.CheckedChanged += new System.EventHandler(this.chkIncludeAttendance_CheckedChanged);
            // 
            // chkIncludeCoverPage
            // 
            this.chkIncludeCoverPage.AutoSize = true;
            this.chkIncludeCoverPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkIncludeCoverPage.Location = new System.Drawing.Point(10, 10);
            this.chkIncludeCoverPage.Margin = new System.Windows.Forms.Padding(4);
            this.chkIncludeCoverPage.Name = "chkIncludeCoverPage";
            this.chkIncludeCoverPage.Size = new System.Drawing.Size(115, 23);
            this.chkIncludeCoverPage.TabIndex = 0;
            this.chkIncludeCoverPage.Text = "Cover Page";
            this.chkIncludeCoverPage.UseVisualStyleBackColor = true;
            this.chkIncludeCoverPage.CheckedChanged += new System.EventHandler(this.chkIncludeCoverPage_CheckedChanged);
            // 
            // chkProjectScope
            // 
            this.chkProjectScope.AutoSize = true;
            this.chkProjectScope.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkProjectScope.Location = new System.Drawing.Point(10, 120);
            this.chkProjectScope.Margin = new System.Windows.Forms.Padding(4);
            this.chkProjectScope.Name = "chkProjectScope";
            this.chkProjectScope.Size = new System.Drawing.Size(131, 23);
            this.chkProjectScope.TabIndex = 3;
            this.chkProjectScope.Tag = "ProjectInfo";
            this.chkProjectScope.Text = "Project Scope";
            this.chkProjectScope.UseVisualStyleBackColor = true;
            this.chkProjectScope.CheckedChanged += new System.EventHandler(this.chkProjectScope_CheckedChanged);
            // 
            // chkPastIncidentReview
            // 
            this.chkPastIncidentReview.AutoSize = true;
            this.chkPastIncidentReview.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkPastIncidentReview.Location = new System.Drawing.Point(10, 48);
            this.chkPastIncidentReview.Margin = new System.Windows.Forms.Padding(4);
            this.chkPastIncidentReview.Name = "chkPastIncidentReview";
            this.chkPastIncidentReview.Size = new System.Drawing.Size(181, 23);
            this.chkPastIncidentReview.TabIndex = 1;
            this.chkPastIncidentReview.Tag = "ProjectInfo";
            this.chkPastIncidentReview.Text = "Past Incident Review";
            this.chkPastIncidentReview.UseVisualStyleBackColor = true;
            this.chkPastIncidentReview.CheckedChanged += new System.EventHandler(this.chkPastIncidentReview_CheckedChanged);
            // 
            // txtCustomLogo
            // 
            this.txtCustomLogo.BrowserType = "file";
            this.txtCustomLogo.Filter = "Image Files | *.Jpg;*.png;*.bmp";
            this.txtCustomLogo.Location = new System.Drawing.Point(10, 265);
            this.txtCustomLogo.Margin = new System.Windows.Forms.Padding(6);
            this.txtCustomLogo.Name = "txtCustomLogo";
            this.txtCustomLogo.Size = new System.Drawing.Size(1191, 37);
            this.txtCustomLogo.TabIndex = 1;
            // 
            // chkIncludeDisclaimer
            // 
            this.chkIncludeDisclaimer.AutoSize = true;
            this.chkIncludeDisclaimer.Location = new System.Drawing.Point(10, 314);
            this.chkIncludeDisclaimer.Margin = new System.Windows.Forms.Padding(4);
            this.chkIncludeDisclaimer.Name = "chkIncludeDisclaimer";
            this.chkIncludeDisclaimer.Size = new System.Drawing.Size(108, 23);
            this.chkIncludeDisclaimer.TabIndex = 2;
            this.chkIncludeDisclaimer.Text = "Disclaimer";
            this.chkIncludeDisclaimer.UseVisualStyleBackColor = true;
            this.chkIncludeDisclaimer.CheckedChanged += new System.EventHandler(this.chkIncludeDisclaimer_CheckedChanged);
            // 
            // txtPreparedBy
            // 
            this.txtPreparedBy.Enabled = false;
            this.txtPreparedBy.Location = new System.Drawing.Point(10, 453);
            this.txtPreparedBy.Margin = new System.Windows.Forms.Padding(4);
            this.txtPreparedBy.Name = "txtPreparedBy";
            this.txtPreparedBy.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPreparedBy.Size = new System.Drawing.Size(1189, 27);
            this.txtPreparedBy.TabIndex = 4;
            // 
            // lblPreparedBy
            // 
            this.lblPreparedBy.AutoSize = true;
            this.lblPreparedBy.Location = new System.Drawing.Point(10, 422);
            this.lblPreparedBy.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPreparedBy.Name = "lblPreparedBy";
            this.lblPreparedBy.Size = new System.Drawing.Size(94, 19);
            this.lblPreparedBy.TabIndex = 63;
            this.lblPreparedBy.Text = "Prepared by";
            // 
            // txtClientName
            // 
            this.txtClientName.Enabled = false;
            this.txtClientName.Location = new System.Drawing.Point(10, 380);
            this.txtClientName.Margin = new System.Windows.Forms.Padding(4);
            this.txtClientName.Name = "txtClientName";
            this.txtClientName.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtClientName.Size = new System.Drawing.Size(1189, 27);
            this.txtClientName.TabIndex = 3;
            // 
            // lblClientName
            // 
            this.lblClientName.AutoSize = true;
            this.lblClientName.Location = new System.Drawing.Point(10, 348);
            this.lblClientName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblClientName.Name = "lblClientName";
            this.lblClientName.Size = new System.Drawing.Size(93, 19);
            this.lblClientName.TabIndex = 61;
            this.lblClientName.Text = "Client name";
            // 
            // lblCoverPageDescription
            // 
            this.lblCoverPageDescription.AutoSize = true;
            this.lblCoverPageDescription.Location = new System.Drawing.Point(10, 10);
            this.lblCoverPageDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCoverPageDescription.Name = "lblCoverPageDescription";
            this.lblCoverPageDescription.Size = new System.Drawing.Size(171, 19);
            this.lblCoverPageDescription.TabIndex = 43;
            this.lblCoverPageDescription.Text = "Cover page description";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(10, 41);
            this.txtDescription.Margin = new System.Windows.Forms.Padding(4);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(1189, 179);
            this.txtDescription.TabIndex = 0;
            // 
            // lblIncludeCustomLogo
            // 
            this.lblIncludeCustomLogo.AutoSize = true;
            this.lblIncludeCustomLogo.Location = new System.Drawing.Point(10, 234);
            this.lblIncludeCustomLogo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblIncludeCustomLogo.Name = "lblIncludeCustomLogo";
            this.lblIncludeCustomLogo.Size = new System.Drawing.Size(99, 19);
            this.lblIncludeCustomLogo.TabIndex = 44;
            this.lblIncludeCustomLogo.Text = "Custom logo";
            // 
            // grdUserFiles
            // 
            this.grdUserFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdUserFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.Order, this.UserFile, this.Title, this.SubTitle, this.FitImage });
            this.grdUserFiles.Location = new System.Drawing.Point(10, 10);
            this.grdUserFiles.Margin = new System.Windows.Forms.Padding(4);
            this.grdUserFiles.Name = "grdUserFiles";
            this.grdUserFiles.RowHeadersWidth = 62;
            this.grdUserFiles.Size = new System.Drawing.Size(1230, 481);
            this.grdUserFiles.TabIndex = 0;
            this.grdUserFiles.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.grdUserFiles_CellBeginEdit);
            this.grdUserFiles.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdUserFiles_CellClick);
            this.grdUserFiles.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdUserFiles_CellContentClick);
            this.grdUserFiles.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdUserFiles_CellEndEdit);
            this.grdUserFiles.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdUserFiles_CellValueChanged);
            this.grdUserFiles.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.grdUserFiles_DefaultValuesNeeded);
            this.grdUserFiles.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.grdUserFiles_RowsRemoved);
            // 
            // Order
            // 
            this.Order.HeaderText = "Order";
            this.Order.MinimumWidth = 8;
            this.Order.Name = "Order";
            this.Order.ReadOnly = true;
            this.Order.Visible = false;
            this.Order.Width = 150;
            // 
            // UserFile
            // 
            this.UserFile.DataPropertyName = "FileName";
            this.UserFile.HeaderText = "File";
            this.UserFile.MinimumWidth = 8;
            this.UserFile.Name = "UserFile";
            this.UserFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.UserFile.Width = 150;
            // 
            // Title
            // 
            this.Title.DataPropertyName = "Title";
            this.Title.HeaderText = "Title";
            this.Title.MinimumWidth = 8;
            this.Title.Name = "Title";
            this.Title.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Title.Width = 150;
            // 
            // SubTitle
            // 
            this.SubTitle.DataPropertyName = "Subtitle";
            this.SubTitle.HeaderText = "Sub-title";
            this.SubTitle.MinimumWidth = 8;
            this.SubTitle.Name = "SubTitle";
            this.SubTitle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.SubTitle.Width = 150;
            // 
            // FitImage
            // 
            this.FitImage.DataPropertyName = "FitImage";
            this.FitImage.HeaderText = "FitImage";
            this.FitImage.MinimumWidth = 8;
            this.FitImage.Name = "FitImage";
            this.FitImage.Width = 20;
            // 
            // grdCalculations
            // 
            this.grdCalculations.AllowUserToAddRows = false;
            this.grdCalculations.AllowUserToDeleteRows = false;
            this.grdCalculations.BackgroundColor = System.Drawing.Color.White;
            this.grdCalculations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdCalculations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.Parameter, this.Unit, this.Source });
            this.grdCalculations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCalculations.EnableHeadersVisualStyles = false;
            this.grdCalculations.Location = new System.Drawing.Point(0, 0);
            this.grdCalculations.Margin = new System.Windows.Forms.Padding(4);
            this.grdCalculations.Name = "grdCalculations";
            this.grdCalculations.ReadOnly = true;
            this.grdCalculations.RowHeadersWidth = 65;
            this.grdCalculations.ShowCellToolTips = false;
            this.grdCalculations.Size = new System.Drawing.Size(1188, 507);
            this.grdCalculations.TabIndex = 0;
            // 
            // Parameter
            // 
            this.Parameter.Frozen = true;
            this.Parameter.HeaderText = "Parameter";
            this.Parameter.MinimumWidth = 8;
            this.Parameter.Name = "Parameter";
            this.Parameter.ReadOnly = true;
            this.Parameter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Parameter.Width = 150;
            // 
            // Unit
            // 
            this.Unit.Frozen = true;
            this.Unit.HeaderText = "Unit";
            this.Unit.MinimumWidth = 8;
            this.Unit.Name = "Unit";
            this.Unit.ReadOnly = true;
            this.Unit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Unit.Width = 150;
            // 
            // Source
            // 
            this.Source.Frozen = true;
            this.Source.HeaderText = "Source";
            this.Source.MinimumWidth = 8;
            this.Source.Name = "Source";
            this.Source.ReadOnly = true;
            this.Source.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Source.Width = 150;
            // 
            // txtRiskMatrixTitle
            // 
            this.txtRiskMatrixTitle.Location = new System.Drawing.Point(10, 41);
            this.txtRiskMatrixTitle.Margin = new System.Windows.Forms.Padding(4);
            this.txtRiskMatrixTitle.Name = "txtRiskMatrixTitle";
            this.txtRiskMatrixTitle.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtRiskMatrixTitle.Size = new System.Drawing.Size(1189, 27);
            this.txtRiskMatrixTitle.TabIndex = 0;
            // 
            // lblRiskMatrixTitle
            // 
            this.lblRiskMatrixTitle.AutoSize = true;
            this.lblRiskMatrixTitle.Location = new System.Drawing.Point(10, 10);
            this.lblRiskMatrixTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblRiskMatrixTitle.Name = "lblRiskMatrixTitle";
            this.lblRiskMatrixTitle.Size = new System.Drawing.Size(117, 19);
            this.lblRiskMatrixTitle.TabIndex = 50;
            this.lblRiskMatrixTitle.Text = "Risk Matrix title";
            // 
            // lblRiskMatrixDescription
            // 
            this.lblRiskMatrixDescription.AutoSize = true;
            this.lblRiskMatrixDescription.Location = new System.Drawing.Point(10, 82);
            this.lblRiskMatrixDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblRiskMatrixDescription.Name = "lblRiskMatrixDescription";
            this.lblRiskMatrixDescription.Size = new System.Drawing.Size(88, 19);
            this.lblRiskMatrixDescription.TabIndex = 49;
            this.lblRiskMatrixDescription.Text = "Description";
            // 
            // txtRiskMatrixDescription
            // 
            this.txtRiskMatrixDescription.Location = new System.Drawing.Point(10, 114);
            this.txtRiskMatrixDescription.Margin = new System.Windows.Forms.Padding(4);
            this.txtRiskMatrixDescription.Multiline = true;
            this.txtRiskMatrixDescription.Name = "txtRiskMatrixDescription";
            this.txtRiskMatrixDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtRiskMatrixDescription.Size = new System.Drawing.Size(1189, 441);
            this.txtRiskMatrixDescription.TabIndex = 1;
            // 
            // adBottomPHAGlobal
            // 
            this.adBottomPHAGlobal.BordersColor = System.Drawing.Color.Empty;
            this.adBottomPHAGlobal.DetectSize = false;
            this.adBottomPHAGlobal.ImageDisplayMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.adBottomPHAGlobal.ImageHeight = 60;
            this.adBottomPHAGlobal.ImageMargin = 0;
            this.adBottomPHAGlobal.ImageWidth = 831;
            this.adBottomPHAGlobal.Location = new System.Drawing.Point(17, 877);
            this.adBottomPHAGlobal.Margin = new System.Windows.Forms.Padding(6);
            this.adBottomPHAGlobal.MoveBy = 41;
            this.adBottomPHAGlobal.Name = "adBottomPHAGlobal";
            this.adBottomPHAGlobal.ScrollDirection = calnoVio.ioAdvertise.Advertise.AdDirection.RightToLeft;
            this.adBottomPHAGlobal.Size = new System.Drawing.Size(1246, 89);
            this.adBottomPHAGlobal.TabIndex = Version;
            // 
            // bwPHAReport
            // 
            this.bwPHAReport.WorkerReportsProgress = true;
            this.bwPHAReport.WorkerSupportsCancellation = true;
            this.bwPHAReport.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwPHAReport_DoWork);
            this.bwPHAReport.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwPHAReport_ProgressChanged);
            this.bwPHAReport.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwPHAReport_RunWorkerCompleted);
            // 
            // bwPHAReportGetNodesList
            // 
            this.bwPHAReportGetNodesList.WorkerReportsProgress = true;
            this.bwPHAReportGetNodesList.WorkerSupportsCancellation = true;
            this.bwPHAReportGetNodesList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwPHAReportGetNodesList_DoWork);
            this.bwPHAReportGetNodesList.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwPHAReportGetNodesList_ProgressChanged);
            this.bwPHAReportGetNodesList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwPHAReportGetNodesList_RunWorkerCompleted);
            // 
            // bwioAuditorReport
            // 
            this.bwioAuditorReport.WorkerReportsProgress = true;
            this.bwioAuditorReport.WorkerSupportsCancellation = true;
            this.bwioAuditorReport.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwioAuditorReport_DoWork);
            this.bwioAuditorReport.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwioAuditorReport_ProgressChanged);
            this.bwioAuditorReport.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwioAuditorReport_RunWorkerCompleted);
            // 
            // bwioAuditorReportGetNodesList
            // 
            this.bwioAuditorReportGetNodesList.WorkerReportsProgress = true;
            this.bwioAuditorReportGetNodesList.WorkerSupportsCancellation = true;
            this.bwioAuditorReportGetNodesList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwioAuditorReportGetNodesList_DoWork);
            this.bwioAuditorReportGetNodesList.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwioAuditorReportGetNodesList_ProgressChanged);
            this.bwioAuditorReportGetNodesList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwioAuditorReportGetNodesList_RunWorkerCompleted);
            // 
            // bwioLogicReport
            // 
            this.bwioLogicReport.WorkerReportsProgress = true;
            this.bwioLogicReport.WorkerSupportsCancellation = true;
            this.bwioLogicReport.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwioLogicReport_DoWork);
            this.bwioLogicReport.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwioLogicReport_ProgressChanged);
            this.bwioLogicReport.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwioLogicReport_RunWorkerCompleted);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // pglanneTec
            // 
            this.pglanneTec.Location = new System.Drawing.Point(0, 0);
            this.pglanneTec.Name = "pglanneTec";
            this.pglanneTec.SelectedTabPage = this.pgSC;
            this.pglanneTec.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
            this.pglanneTec.Size = new System.Drawing.Size(1282, 1016);
            this.pglanneTec.TabIndex = 43;
            this.pglanneTec.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pgSC,
            this.pgPSMPro,
            this.pgphag,
            this.pgioAuditor,
            this.pgioLogic});
            // 
            // pgSC
            // 
            this.pgSC.Controls.Add(this.adBottom);
            this.pgSC.Controls.Add(this.pgSuperChemsReport);
            this.pgSC.ImageOptions.Image = global::WinFormReport.Properties.Resources._16x16;
            this.pgSC.Name = "pgSC";
            this.pgSC.Size = new System.Drawing.Size(1280, 985);
            this.pgSC.Text = "SuperChems™";
            // 
            // pgSuperChemsReport
            // 
            this.pgSuperChemsReport.Location = new System.Drawing.Point(10, 10);
            this.pgSuperChemsReport.Name = "pgSuperChemsReport";
            this.pgSuperChemsReport.SelectedTabPage = this.xtraTabPage7;
            this.pgSuperChemsReport.Size = new System.Drawing.Size(1276, 859);
            this.pgSuperChemsReport.TabIndex = 3;
            this.pgSuperChemsReport.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage7,
            this.pgSCGraphics,
            this.pgSCOutput});
            this.pgSuperChemsReport.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.pgSuperChemsReport_SelectedPageChanged);
            // 
            // xtraTabPage7
            // 
            this.xtraTabPage7.Controls.Add(this.btnRequestSoftwareQuote);
            this.xtraTabPage7.Controls.Add(this.btnHelp);
            this.xtraTabPage7.Controls.Add(this.btnBuy1MonthSuperChems);
            this.xtraTabPage7.Controls.Add(this.btnBuy1WeekSuperChems);
            this.xtraTabPage7.Controls.Add(this.grpReportType);
            this.xtraTabPage7.Controls.Add(this.adRight);
            this.xtraTabPage7.Controls.Add(this.grpSCReportMethod);
            this.xtraTabPage7.Controls.Add(this.chkIncludeDerateCapacity);
            this.xtraTabPage7.Controls.Add(this.grpSCOutput);
            this.xtraTabPage7.Controls.Add(this.groupControl1);
            this.xtraTabPage7.Name = "xtraTabPage7";
            this.xtraTabPage7.Size = new System.Drawing.Size(1274, 828);
            this.xtraTabPage7.Text = "Report Generation";
            // 
            // btnRequestSoftwareQuote
            // 
            this.btnRequestSoftwareQuote.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnRequestSoftwareQuote.ImageOptions.SvgImage")));
            this.btnRequestSoftwareQuote.Location = new System.Drawing.Point(622, 751);
            this.btnRequestSoftwareQuote.Name = "btnRequestSoftwareQuote";
            this.btnRequestSoftwareQuote.Size = new System.Drawing.Size(298, 56);
            this.btnRequestSoftwareQuote.TabIndex = 19;
            this.btnRequestSoftwareQuote.Text = "Request A Software Quote";
            this.btnRequestSoftwareQuote.Click += new System.EventHandler(this.btnRequestSoftwareQuote_Click);
            // 
            // btnBuy1MonthSuperChems
            // 
            this.btnBuy1MonthSuperChems.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnBuy1MonthSuperChems.ImageOptions.SvgImage")));
            this.btnBuy1MonthSuperChems.Location = new System.Drawing.Point(316, 751);
            this.btnBuy1MonthSuperChems.Name = "btnBuy1MonthSuperChems";
            this.btnBuy1MonthSuperChems.Size = new System.Drawing.Size(298, 56);
            this.btnBuy1MonthSuperChems.TabIndex = 18;
            this.btnBuy1MonthSuperChems.Text = "Buy 1 Month License";
            this.btnBuy1MonthSuperChems.Click += new System.EventHandler(this.btnBuy1MonthSC_Click);
            // 
            // btnBuy1WeekSuperChems
            // 
            this.btnBuy1WeekSuperChems.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("btnBuy1WeekSuperChems.ImageOptions.SvgImage")));
            this.btnBuy1WeekSuperChems.Location = new System.Drawing.Point(10, 751);
            this.btnBuy1WeekSuperChems.Name = "btnBuy1WeekSuperChems";
            this.btnBuy1WeekSuperChems.Size = new System.Drawing.Size(298, 56);
            this.btnBuy1WeekSuperChems.TabIndex = 18;
            this.btnBuy1WeekSuperChems.Text = "Buy 1 Week License";
            this.btnBuy1WeekSuperChems.Click += new System.EventHandler(this.btnBuy1WeekSC_Click);
            // 
            // grpReportType
            // 
            this.grpReportType.Controls.Add(this.chkSpecSheet);
            this.grpReportType.Controls.Add(this.chkFullwithSpecSheet);
            this.grpReportType.Controls.Add(this.chkVisioPageOnly);
            this.grpReportType.Controls.Add(this.chkFull);
            this.grpReportType.Controls.Add(this.chkPSFlowDiagPageOnly);
            this.grpReportType.Controls.Add(this.chkPID);
            this.grpReportType.Controls.Add(this.chkOverpressure);
            this.grpReportType.Controls.Add(this.chkPSFlowDiag);
            this.grpReportType.Location = new System.Drawing.Point(368, 267);
            this.grpReportType.Name = "grpReportType";
            this.grpReportType.Size = new System.Drawing.Size(360, 395);
            this.grpReportType.TabIndex = 10;
            this.grpReportType.Text = "Scenario Key Based Options";
            // 
            // grpSCReportMethod
            // 
            this.grpSCReportMethod.Controls.Add(this.rbtnModelBased);
            this.grpSCReportMethod.Controls.Add(this.rbtnScBased);
            this.grpSCReportMethod.Controls.Add(this.rbtnScKeyBased);
            this.grpSCReportMethod.Controls.Add(this.rbtnEquipBased);
            this.grpSCReportMethod.Location = new System.Drawing.Point(10, 267);
            this.grpSCReportMethod.Name = "grpSCReportMethod";
            this.grpSCReportMethod.Size = new System.Drawing.Size(333, 395);
            this.grpSCReportMethod.TabIndex = 3;
            this.grpSCReportMethod.Text = "Report Method";
            // 
            // grpSCOutput
            // 
            this.grpSCOutput.Controls.Add(this.btnSCBrowseOutput);
            this.grpSCOutput.Controls.Add(this.cmbDir);
            this.grpSCOutput.Location = new System.Drawing.Point(10, 168);
            this.grpSCOutput.Name = "grpSCOutput";
            this.grpSCOutput.Size = new System.Drawing.Size(1248, 99);
            this.grpSCOutput.TabIndex = 2;
            this.grpSCOutput.Text = "Output Directory";
            // 
            // btnSCBrowseOutput
            // 
            this.btnSCBrowseOutput.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSCBrowseOutput.ImageOptions.Image")));
            this.btnSCBrowseOutput.Location = new System.Drawing.Point(896, 39);
            this.btnSCBrowseOutput.Name = "btnSCBrowseOutput";
            this.btnSCBrowseOutput.Size = new System.Drawing.Size(121, 44);
            this.btnSCBrowseOutput.TabIndex = 18;
            this.btnSCBrowseOutput.Text = "Browse";
            this.btnSCBrowseOutput.Click += new System.EventHandler(this.btnSCBrowseOutput_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.btnGenerateSCReport);
            this.groupControl1.Controls.Add(this.btnSCReportOptions);
            this.groupControl1.Controls.Add(this.listFiles);
            this.groupControl1.Controls.Add(this.btnRemoveSCProject);
            this.groupControl1.Controls.Add(this.btnAddSCProject);
            this.groupControl1.Location = new System.Drawing.Point(10, 10);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(1248, 158);
            this.groupControl1.TabIndex = 1;
            this.groupControl1.Text = "Project File";
            // 
            // btnGenerateSCReport
            // 
            this.btnGenerateSCReport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnGenerateSCReport.ImageOptions.Image")));
            this.btnGenerateSCReport.Location = new System.Drawing.Point(547, 44);
            this.btnGenerateSCReport.Name = "btnGenerateSCReport";
            this.btnGenerateSCReport.Size = new System.Drawing.Size(171, 44);
            this.btnGenerateSCReport.TabIndex = 17;
            this.btnGenerateSCReport.Text = "Generate Report";
            this.btnGenerateSCReport.Click += new System.EventHandler(this.btnGenerateSCReport_Click);
            // 
            // btnSCReportOptions
            // 
            this.btnSCReportOptions.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSCReportOptions.ImageOptions.Image")));
            this.btnSCReportOptions.Location = new System.Drawing.Point(368, 44);
            this.btnSCReportOptions.Name = "btnSCReportOptions";
            this.btnSCReportOptions.Size = new System.Drawing.Size(171, 44);
            this.btnSCReportOptions.TabIndex = 16;
            this.btnSCReportOptions.Text = "Report Options";
            this.btnSCReportOptions.Click += new System.EventHandler(this.btnSCReportOptions_Click);
            // 
            // btnRemoveSCProject
            // 
            this.btnRemoveSCProject.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveSCProject.ImageOptions.Image")));
            this.btnRemoveSCProject.Location = new System.Drawing.Point(189, 44);
            this.btnRemoveSCProject.Name = "btnRemoveSCProject";
            this.btnRemoveSCProject.Size = new System.Drawing.Size(171, 44);
            this.btnRemoveSCProject.TabIndex = 15;
            this.btnRemoveSCProject.Text = "Remove";
            this.btnRemoveSCProject.Click += new System.EventHandler(this.btnRemoveSCProject_Click);
            // 
            // btnAddSCProject
            // 
            this.btnAddSCProject.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnAddSCProject.ImageOptions.Image")));
            this.btnAddSCProject.Location = new System.Drawing.Point(10, 44);
            this.btnAddSCProject.Name = "btnAddSCProject";
            this.btnAddSCProject.Size = new System.Drawing.Size(171, 44);
            this.btnAddSCProject.TabIndex = 14;
            this.btnAddSCProject.Text = "Add";
            this.btnAddSCProject.Click += new System.EventHandler(this.btnAddSCProject_Click);
            // 
            // pgSCGraphics
            // 
            this.pgSCGraphics.Controls.Add(this.graphSettingControl);
            this.pgSCGraphics.Controls.Add(this.pgModels);
            this.pgSCGraphics.Controls.Add(this.groupControl6);
            this.pgSCGraphics.Name = "pgSCGraphics";
            this.pgSCGraphics.Size = new System.Drawing.Size(1274, 828);
            this.pgSCGraphics.Text = "Graphic Settings";
            // 
            // graphSettingControl
            // 
            this.graphSettingControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.graphSettingControl.Location = new System.Drawing.Point(10, 522);
            this.graphSettingControl.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.graphSettingControl.MinimumSize = new System.Drawing.Size(300, 200);
            this.graphSettingControl.Name = "graphSettingControl";
            this.graphSettingControl.Size = new System.Drawing.Size(1246, 298);
            this.graphSettingControl.TabIndex = 15;
            // 
            // pgModels
            // 
            this.pgModels.Location = new System.Drawing.Point(10, 118);
            this.pgModels.Name = "pgModels";
            this.pgModels.SelectedTabPage = this.xtraTabPage4;
            this.pgModels.Size = new System.Drawing.Size(1248, 400);
            this.pgModels.TabIndex = 17;
            this.pgModels.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage4,
            this.xtraTabPage5,
            this.xtraTabPage6,
            this.xtraTabPage21,
            this.xtraTabPage22});
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Controls.Add(this.groupControl8);
            this.xtraTabPage4.Controls.Add(this.grpFlow);
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Size = new System.Drawing.Size(1246, 369);
            this.xtraTabPage4.Text = "Flow";
            // 
            // groupControl8
            // 
            this.groupControl8.Controls.Add(this.groupControl13);
            this.groupControl8.Controls.Add(this.grpHidden);
            this.groupControl8.Controls.Add(this.groupControl11);
            this.groupControl8.Controls.Add(this.groupControl9);
            this.groupControl8.Location = new System.Drawing.Point(386, 10);
            this.groupControl8.Name = "groupControl8";
            this.groupControl8.Size = new System.Drawing.Size(742, 348);
            this.groupControl8.TabIndex = 21;
            this.groupControl8.Text = "Vessel Flow";
            // 
            // groupControl13
            // 
            this.groupControl13.Controls.Add(this.rbtnlflow);
            this.groupControl13.Location = new System.Drawing.Point(4, 247);
            this.groupControl13.Name = "groupControl13";
            this.groupControl13.Size = new System.Drawing.Size(358, 89);
            this.groupControl13.TabIndex = 23;
            this.groupControl13.Text = "Vessel Containing Liquid: (Dynamic)";
            // 
            // groupControl11
            // 
            this.groupControl11.Controls.Add(this.groupControl12);
            this.groupControl11.Controls.Add(this.rbtnM2p);
            this.groupControl11.Controls.Add(this.rbtnM2p3);
            this.groupControl11.Controls.Add(this.rbtnM2p1);
            this.groupControl11.Controls.Add(this.rbtnM2p2);
            this.groupControl11.Location = new System.Drawing.Point(370, 39);
            this.groupControl11.Name = "groupControl11";
            this.groupControl11.Size = new System.Drawing.Size(358, 210);
            this.groupControl11.TabIndex = 22;
            this.groupControl11.Text = "Vessel Containing 2 Phase: (Dynamic)";
            // 
            // groupControl12
            // 
            this.groupControl12.Controls.Add(this.cmbCompoundCountM2p);
            this.groupControl12.Controls.Add(this.labelControl3);
            this.groupControl12.Location = new System.Drawing.Point(10, 113);
            this.groupControl12.Name = "groupControl12";
            this.groupControl12.Size = new System.Drawing.Size(334, 82);
            this.groupControl12.TabIndex = 21;
            this.groupControl12.Text = "Graphs with multiple components";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(10, 39);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(235, 19);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = " Display                  Components";
            // 
            // groupControl9
            // 
            this.groupControl9.Controls.Add(this.groupControl10);
            this.groupControl9.Controls.Add(this.rbtnMugf);
            this.groupControl9.Controls.Add(this.rbtnMugf1);
            this.groupControl9.Controls.Add(this.rbtnMugf2);
            this.groupControl9.Controls.Add(this.rbtnMugf3);
            this.groupControl9.Location = new System.Drawing.Point(4, 37);
            this.groupControl9.Name = "groupControl9";
            this.groupControl9.Size = new System.Drawing.Size(358, 210);
            this.groupControl9.TabIndex = 20;
            this.groupControl9.Text = "Vessel Containing Vapor: (Dynamic)";
            // 
            // groupControl10
            // 
            this.groupControl10.Controls.Add(this.cmbCompoundCountMugf);
            this.groupControl10.Controls.Add(this.labelControl2);
            this.groupControl10.Location = new System.Drawing.Point(10, 113);
            this.groupControl10.Name = "groupControl10";
            this.groupControl10.Size = new System.Drawing.Size(334, 82);
            this.groupControl10.TabIndex = 21;
            this.groupControl10.Text = "Graphs with multiple components";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(10, 39);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(235, 19);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = " Display                  Components";
            // 
            // grpFlow
            // 
            this.grpFlow.Controls.Add(this.groupControl7);
            this.grpFlow.Controls.Add(this.rbtnVaporExp);
            this.grpFlow.Controls.Add(this.rbtniFlow);
            this.grpFlow.Controls.Add(this.rbtnDropEvapTraj);
            this.grpFlow.Controls.Add(this.rbtnLpool);
            this.grpFlow.Location = new System.Drawing.Point(10, 10);
            this.grpFlow.Name = "grpFlow";
            this.grpFlow.Size = new System.Drawing.Size(358, 348);
            this.grpFlow.TabIndex = 17;
            this.grpFlow.Text = "Flow";
            // 
            // groupControl7
            // 
            this.groupControl7.Controls.Add(this.cmbCompoundCount);
            this.groupControl7.Controls.Add(this.labelControl1);
            this.groupControl7.Location = new System.Drawing.Point(10, 165);
            this.groupControl7.Name = "groupControl7";
            this.groupControl7.Size = new System.Drawing.Size(334, 82);
            this.groupControl7.TabIndex = 20;
            this.groupControl7.Text = "Graphs with multiple components";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(10, 39);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(235, 19);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = " Display                  Components";
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Controls.Add(this.groupControl15);
            this.xtraTabPage5.Controls.Add(this.groupControl14);
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Size = new System.Drawing.Size(1246, 369);
            this.xtraTabPage5.Text = "Netflow";
            // 
            // groupControl15
            // 
            this.groupControl15.Controls.Add(this.rbtnHeaderV);
            this.groupControl15.Controls.Add(this.rbtnHeaderL);
            this.groupControl15.Controls.Add(this.rbtnHeader2p);
            this.groupControl15.Location = new System.Drawing.Point(386, 10);
            this.groupControl15.Name = "groupControl15";
            this.groupControl15.Size = new System.Drawing.Size(358, 152);
            this.groupControl15.TabIndex = 19;
            this.groupControl15.Text = "Headers/Subheaders";
            // 
            // groupControl14
            // 
            this.groupControl14.Controls.Add(this.rbtnPipeV);
            this.groupControl14.Controls.Add(this.rbtnPipe2p);
            this.groupControl14.Controls.Add(this.rbtnPipel);
            this.groupControl14.Location = new System.Drawing.Point(10, 10);
            this.groupControl14.Name = "groupControl14";
            this.groupControl14.Size = new System.Drawing.Size(358, 152);
            this.groupControl14.TabIndex = 18;
            this.groupControl14.Text = "Pipe Flow";
            // 
            // xtraTabPage6
            // 
            this.xtraTabPage6.Controls.Add(this.groupControl21);
            this.xtraTabPage6.Controls.Add(this.groupControl20);
            this.xtraTabPage6.Controls.Add(this.groupControl19);
            this.xtraTabPage6.Controls.Add(this.groupControl18);
            this.xtraTabPage6.Controls.Add(this.groupControl17);
            this.xtraTabPage6.Controls.Add(this.groupControl16);
            this.xtraTabPage6.Name = "xtraTabPage6";
            this.xtraTabPage6.Size = new System.Drawing.Size(1246, 369);
            this.xtraTabPage6.Text = "Dispersion";
            // 
            // groupControl21
            // 
            this.groupControl21.Controls.Add(this.rbtnIndoor);
            this.groupControl21.Location = new System.Drawing.Point(760, 155);
            this.groupControl21.Name = "groupControl21";
            this.groupControl21.Size = new System.Drawing.Size(358, 137);
            this.groupControl21.TabIndex = 23;
            this.groupControl21.Text = "Indoor";
            // 
            // groupControl20
            // 
            this.groupControl20.Controls.Add(this.rbtnSLAB);
            this.groupControl20.Location = new System.Drawing.Point(760, 10);
            this.groupControl20.Name = "groupControl20";
            this.groupControl20.Size = new System.Drawing.Size(358, 137);
            this.groupControl20.TabIndex = 22;
            this.groupControl20.Text = "Public Domain Dispersion";
            // 
            // groupControl19
            // 
            this.groupControl19.Controls.Add(this.rbtnHeavyGasInt);
            this.groupControl19.Controls.Add(this.rbtnHeavyGasCont);
            this.groupControl19.Location = new System.Drawing.Point(386, 155);
            this.groupControl19.Name = "groupControl19";
            this.groupControl19.Size = new System.Drawing.Size(358, 137);
            this.groupControl19.TabIndex = 21;
            this.groupControl19.Text = "Heavy Gas";
            // 
            // groupControl18
            // 
            this.groupControl18.Controls.Add(this.rbtnIgpc);
            this.groupControl18.Controls.Add(this.rbtnFdur);
            this.groupControl18.Location = new System.Drawing.Point(386, 10);
            this.groupControl18.Name = "groupControl18";
            this.groupControl18.Size = new System.Drawing.Size(358, 137);
            this.groupControl18.TabIndex = 20;
            this.groupControl18.Text = "Gaussian";
            // 
            // groupControl17
            // 
            this.groupControl17.Controls.Add(this.rbtnWaterSp);
            this.groupControl17.Location = new System.Drawing.Point(10, 155);
            this.groupControl17.Name = "groupControl17";
            this.groupControl17.Size = new System.Drawing.Size(358, 137);
            this.groupControl17.TabIndex = 20;
            this.groupControl17.Text = "Water Sprays and Curtains";
            // 
            // groupControl16
            // 
            this.groupControl16.Controls.Add(this.rbtnJetd);
            this.groupControl16.Controls.Add(this.rbtnJet2p);
            this.groupControl16.Location = new System.Drawing.Point(10, 10);
            this.groupControl16.Name = "groupControl16";
            this.groupControl16.Size = new System.Drawing.Size(358, 137);
            this.groupControl16.TabIndex = 19;
            this.groupControl16.Text = "Jet";
            // 
            // xtraTabPage21
            // 
            this.xtraTabPage21.Controls.Add(this.groupControl22);
            this.xtraTabPage21.Controls.Add(this.groupControl23);
            this.xtraTabPage21.Controls.Add(this.groupControl24);
            this.xtraTabPage21.Controls.Add(this.groupControl25);
            this.xtraTabPage21.Name = "xtraTabPage21";
            this.xtraTabPage21.Size = new System.Drawing.Size(1246, 369);
            this.xtraTabPage21.Text = "Fire";
            // 
            // groupControl22
            // 
            this.groupControl22.Controls.Add(this.rbtnFireball);
            this.groupControl22.Location = new System.Drawing.Point(386, 155);
            this.groupControl22.Name = "groupControl22";
            this.groupControl22.Size = new System.Drawing.Size(358, 137);
            this.groupControl22.TabIndex = 25;
            this.groupControl22.Text = "Fireball";
            // 
            // groupControl23
            // 
            this.groupControl23.Controls.Add(this.rbtnGfjet);
            this.groupControl23.Controls.Add(this.rbtnFjet2p);
            this.groupControl23.Location = new System.Drawing.Point(386, 10);
            this.groupControl23.Name = "groupControl23";
            this.groupControl23.Size = new System.Drawing.Size(358, 137);
            this.groupControl23.TabIndex = 23;
            this.groupControl23.Text = "Jet";
            // 
            // groupControl24
            // 
            this.groupControl24.Controls.Add(this.rbtnVCFire);
            this.groupControl24.Location = new System.Drawing.Point(10, 155);
            this.groupControl24.Name = "groupControl24";
            this.groupControl24.Size = new System.Drawing.Size(358, 137);
            this.groupControl24.TabIndex = 24;
            this.groupControl24.Text = "Vapor Cloud Fire";
            // 
            // groupControl25
            // 
            this.groupControl25.Controls.Add(this.rbtnHcfp);
            this.groupControl25.Location = new System.Drawing.Point(10, 10);
            this.groupControl25.Name = "groupControl25";
            this.groupControl25.Size = new System.Drawing.Size(358, 137);
            this.groupControl25.TabIndex = 22;
            this.groupControl25.Text = "Pool Fires";
            // 
            // xtraTabPage22
            // 
            this.xtraTabPage22.Controls.Add(this.groupControl26);
            this.xtraTabPage22.Controls.Add(this.groupControl27);
            this.xtraTabPage22.Name = "xtraTabPage22";
            this.xtraTabPage22.Size = new System.Drawing.Size(1246, 369);
            this.xtraTabPage22.Text = "Explosions";
            // 
            // groupControl26
            // 
            this.groupControl26.Controls.Add(this.rbtnVaporDustDeflag);
            this.groupControl26.Controls.Add(this.rbtnVapor);
            this.groupControl26.Controls.Add(this.rbtnFragTraj);
            this.groupControl26.Controls.Add(this.rbtn2P);
            this.groupControl26.Location = new System.Drawing.Point(386, 10);
            this.groupControl26.Name = "groupControl26";
            this.groupControl26.Size = new System.Drawing.Size(646, 194);
            this.groupControl26.TabIndex = 21;
            this.groupControl26.Text = "Vessel Burst";
            // 
            // groupControl27
            // 
            this.groupControl27.Controls.Add(this.rbtnTNT);
            this.groupControl27.Controls.Add(this.rbtnTNOShock);
            this.groupControl27.Controls.Add(this.rbtnTNOMulti);
            this.groupControl27.Controls.Add(this.rbtnStrehlow);
            this.groupControl27.Location = new System.Drawing.Point(10, 10);
            this.groupControl27.Name = "groupControl27";
            this.groupControl27.Size = new System.Drawing.Size(358, 194);
            this.groupControl27.TabIndex = 20;
            this.groupControl27.Text = "Vapor Cloud Explosion";
            // 
            // groupControl6
            // 
            this.groupControl6.Controls.Add(this.btnSCClearAllModels);
            this.groupControl6.Controls.Add(this.btnSCSelectAllModels);
            this.groupControl6.Location = new System.Drawing.Point(10, 10);
            this.groupControl6.Name = "groupControl6";
            this.groupControl6.Size = new System.Drawing.Size(1248, 99);
            this.groupControl6.TabIndex = 16;
            this.groupControl6.Text = "Model options";
          }
    }
    #endregion
}

/*
 * Sets layout, text and click handlers for the form's study report tabs.
 */
namespace WinFormReport.lanneTec
{
    public partial class lanneTecMainForm
    {
        /// <summary>
        /// Button images are looked up by name in the form's resources.
        /// </summary>
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(lanneTecMainForm));
            this.chkUseNodeFont.Enabled = false;
            this.chkUseNodeFont.Location = new System.Drawing.Point(10, 215);
            this.chkUseNodeFont.Margin = new System.Windows.Forms.Padding(4);
            this.chkUseNodeFont.Name = "chkUseNodeFont";
            this.chkUseNodeFont.Size = new System.Drawing.Size(146, 23);
            this.chkUseNodeFont.TabIndex = 15;
            this.chkUseNodeFont.Text = "Use Node's font";
            this.chkUseNodeFont.UseVisualStyleBackColor = true;
            #region PSM Pro Risk Matrix

            // 
            // pgPSMProRM
            // 
            this.pgPSMProRM.Controls.Add(this.ddFontSize);
            this.pgPSMProRM.Controls.Add(this.txtRMDescription);
            this.pgPSMProRM.Controls.Add(this.lblSize);
            this.pgPSMProRM.Controls.Add(this.lblRMDescription);
            this.pgPSMProRM.Controls.Add(this.lblFont);
            this.pgPSMProRM.Controls.Add(this.lblRMTitle);
            this.pgPSMProRM.Controls.Add(this.ddFont);
            this.pgPSMProRM.Controls.Add(this.txtRMTitle);
            this.pgPSMProRM.Margin = new System.Windows.Forms.Padding(4);
            this.pgPSMProRM.Name = "pgPSMProRM";
            this.pgPSMProRM.Size = new System.Drawing.Size(1246, 587);
            this.pgPSMProRM.Text = "Risk Matrix";
            // 
            // ddFontSize
            // 
            this.ddFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddFontSize.FormattingEnabled = true;
            this.ddFontSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
            this.ddFontSize.Location = new System.Drawing.Point(542, 41);
            this.ddFontSize.Margin = new System.Windows.Forms.Padding(4);
            this.ddFontSize.Name = "ddFontSize";
            this.ddFontSize.Size = new System.Drawing.Size(86, 27);
            this.ddFontSize.TabIndex = 75;
            // 
            // txtRMDescription
            // 
            this.txtRMDescription.Location = new System.Drawing.Point(10, 187);
            this.txtRMDescription.Margin = new System.Windows.Forms.Padding(4);
            this.txtRMDescription.Multiline = true;
            this.txtRMDescription.Name = "txtRMDescription";
            this.txtRMDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtRMDescription.Size = new System.Drawing.Size(1214, 388);
            this.txtRMDescription.TabIndex = 1;
            // 
            // lblSize
            // 
            this.lblSize.AutoSize = true;
            this.lblSize.Location = new System.Drawing.Point(542, 10);
            this.lblSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(37, 19);
            this.lblSize.TabIndex = 74;
            this.lblSize.Text = "Size";
            // 
            // lblRMDescription
            // 
            this.lblRMDescription.AutoSize = true;
            this.lblRMDescription.Location = new System.Drawing.Point(10, 156);
            this.lblRMDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblRMDescription.Name = "lblRMDescription";
            this.lblRMDescription.Size = new System.Drawing.Size(88, 19);
            this.lblRMDescription.TabIndex = 70;
            this.lblRMDescription.Text = "Description";
            // 
            // lblFont
            // 
            this.lblFont.AutoSize = true;
            this.lblFont.Location = new System.Drawing.Point(10, 10);
            this.lblFont.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size(40, 19);
            this.lblFont.TabIndex = 72;
            this.lblFont.Text = "Font";
            // 
            // lblRMTitle
            // 
            this.lblRMTitle.AutoSize = true;
            this.lblRMTitle.Location = new System.Drawing.Point(10, 82);
            this.lblRMTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblRMTitle.Name = "lblRMTitle";
            this.lblRMTitle.Size = new System.Drawing.Size(40, 19);
            this.lblRMTitle.TabIndex = 71;
            this.lblRMTitle.Text = "Title";
            // 
            // ddFont
            // 
            this.ddFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddFont.FormattingEnabled = true;
            this.ddFont.Location = new System.Drawing.Point(10, 41);
            this.ddFont.Margin = new System.Windows.Forms.Padding(4);
            this.ddFont.Name = "ddFont";
            this.ddFont.Size = new System.Drawing.Size(505, 27);
            this.ddFont.TabIndex = 73;
            // 
            // txtRMTitle
            // 
            this.txtRMTitle.Location = new System.Drawing.Point(10, 114);
            this.txtRMTitle.Margin = new System.Windows.Forms.Padding(4);
            this.txtRMTitle.Name = "txtRMTitle";
            this.txtRMTitle.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtRMTitle.Size = new System.Drawing.Size(936, 27);
            this.txtRMTitle.TabIndex = 0;
            #endregion PSM Pro Risk Matrix

            #region PSM Pro Output

            // 
            // pgPSMProOutput
            // 
            this.pgPSMProOutput.Controls.Add(this.txtPSMProOutput);
            this.pgPSMProOutput.Controls.Add(this.groupControl45);
            this.pgPSMProOutput.Name = "pgPSMProOutput";
            this.pgPSMProOutput.Size = new System.Drawing.Size(1274, 828);
            this.pgPSMProOutput.Text = "Output";
            // 
            // txtPSMProOutput
            // 
            this.txtPSMProOutput.BackColor = System.Drawing.SystemColors.Window;
            this.txtPSMProOutput.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPSMProOutput.Location = new System.Drawing.Point(10, 120);
            this.txtPSMProOutput.Margin = new System.Windows.Forms.Padding(0);
            this.txtPSMProOutput.Multiline = true;
            this.txtPSMProOutput.Name = "txtPSMProOutput";
            this.txtPSMProOutput.ReadOnly = true;
            this.txtPSMProOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPSMProOutput.Size = new System.Drawing.Size(1248, 692);
            this.txtPSMProOutput.TabIndex = 19;
            // 
            // groupControl45
            // 
            this.groupControl45.Controls.Add(this.btnCancelPSMPro);
            this.groupControl45.Controls.Add(this.btnViewPSMProReport);
            this.groupControl45.Location = new System.Drawing.Point(10, 10);
            this.groupControl45.Name = "groupControl45";
            this.groupControl45.Size = new System.Drawing.Size(1248, 99);
            this.groupControl45.TabIndex = 20;
            this.groupControl45.Text = "Report";
            // 
            // btnCancelPSMPro
            // 
            this.btnCancelPSMPro.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnCancelPSMPro.ImageOptions.Image")));
            this.btnCancelPSMPro.Location = new System.Drawing.Point(1072, 44);
            this.btnCancelPSMPro.Name = "btnCancelPSMPro";
            this.btnCancelPSMPro.Size = new System.Drawing.Size(171, 44);
            this.btnCancelPSMPro.TabIndex = 17;
            this.btnCancelPSMPro.Text = "Cancel";
            this.btnCancelPSMPro.Click += new System.EventHandler(this.btnCancelPSMPro_Click);
            // 
            // btnViewPSMProReport
            // 
            this.btnViewPSMProReport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnViewPSMProReport.ImageOptions.Image")));
            this.btnViewPSMProReport.Location = new System.Drawing.Point(10, 44);
            this.btnViewPSMProReport.Name = "btnViewPSMProReport";
            this.btnViewPSMProReport.Size = new System.Drawing.Size(171, 44);
            this.btnViewPSMProReport.TabIndex = 15;
            this.btnViewPSMProReport.Text = "View Report";
            this.btnViewPSMProReport.Click += new System.EventHandler(this.btnViewPSMProReport_Click);
            #endregion PSM Pro Output

            #region PSM Pro Advertise
            // 
            // adbottomPSMPro
            // 
            this.adbottomPSMPro.BackColor = System.Drawing.Color.Transparent;
            this.adbottomPSMPro.BordersColor = System.Drawing.Color.Transparent;
            this.adbottomPSMPro.DetectSize = false;
            this.adbottomPSMPro.ImageDisplayMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.adbottomPSMPro.ImageHeight = 60;
            this.adbottomPSMPro.ImageMargin = 0;
            this.adbottomPSMPro.ImageWidth = 831;
            this.adbottomPSMPro.Location = new System.Drawing.Point(17, 877);
            this.adbottomPSMPro.Margin = new System.Windows.Forms.Padding(6);
            this.adbottomPSMPro.MoveBy = 41;
            this.adbottomPSMPro.Name = "adbottomPSMPro";
            this.adbottomPSMPro.ScrollDirection = calnoVio.ioAdvertise.Advertise.AdDirection.LeftToRight;
            this.adbottomPSMPro.Size = new System.Drawing.Size(1246, 89);
            this.adbottomPSMPro.TabIndex = 79;
            #endregion PSM Pro Advertise

            #region PHAGlobal
            // 
            // pgphag
            // 
            this.pgphag.Controls.Add(this.pgPHAGlobal);
            this.pgphag.Controls.Add(this.adBottomPHAGlobal);
            this.pgphag.ImageOptions.Image = global::WinFormReport.Properties.Resources.PHAGlobal_16x16;
            this.pgphag.Name = "pgphag";
            this.pgphag.Size = new System.Drawing.Size(1280, 985);
            this.pgphag.Text = "PHAGlobal®";
            // 
            // pgPHAGlobal
            // 
            this.pgPHAGlobal.Location = new System.Drawing.Point(10, 10);
            this.pgPHAGlobal.Name = "pgPHAGlobal";
            this.pgPHAGlobal.SelectedTabPage = this.xtraTabPage10;
            this.pgPHAGlobal.Size = new System.Drawing.Size(1276, 859);
            this.pgPHAGlobal.TabIndex = 4;
            this.pgPHAGlobal.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage10,
            this.xtraTabPage11,
            this.pgPHAGlobalOutput});
            // 
            // xtraTabPage10
            // 
            this.xtraTabPage10.Controls.Add(this.btnHelpPHAGlobal);
            this.xtraTabPage10.Controls.Add(this.groupControl32);
            this.xtraTabPage10.Controls.Add(this.groupControl31);
            this.xtraTabPage10.Controls.Add(this.groupControl30);
            this.xtraTabPage10.Controls.Add(this.grpNodes);
            this.xtraTabPage10.Controls.Add(this.groupControl2);
            this.xtraTabPage10.Name = "xtraTabPage10";
            this.xtraTabPage10.Size = new System.Drawing.Size(1274, 828);
            this.xtraTabPage10.Text = "Report Generation";
            // 
            // groupControl32
            // 
            this.groupControl32.Controls.Add(this.btnMoveDown2);
            this.groupControl32.Controls.Add(this.btnMoveUp2);
            this.groupControl32.Controls.Add(this.treReportOrder);
            this.groupControl32.Location = new System.Drawing.Point(794, 168);
            this.groupControl32.Margin = new System.Windows.Forms.Padding(4);
            this.groupControl32.Name = "groupControl32";
            this.groupControl32.Size = new System.Drawing.Size(394, 408);
            this.groupControl32.TabIndex = 6;
            this.groupControl32.Text = "Report Order";
            // 
            // btnMoveDown2
            // 
            this.btnMoveDown2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveDown2.ImageOptions.Image")));
            this.btnMoveDown2.Location = new System.Drawing.Point(202, 345);
            this.btnMoveDown2.Name = "btnMoveDown2";
            this.btnMoveDown2.Size = new System.Drawing.Size(111, 44);
            this.btnMoveDown2.TabIndex = 18;
            this.btnMoveDown2.Text = "Down";
            this.btnMoveDown2.Click += new System.EventHandler(this.btnMoveDown2_Click);
            // 
            // btnMoveUp2
            // 
            this.btnMoveUp2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveUp2.ImageOptions.Image")));
            this.btnMoveUp2.Location = new System.Drawing.Point(80, 345);
            this.btnMoveUp2.Name = "btnMoveUp2";
            this.btnMoveUp2.Size = new System.Drawing.Size(111, 44);
            this.btnMoveUp2.TabIndex = 17;
            this.btnMoveUp2.Text = "Up";
            this.btnMoveUp2.Click += new System.EventHandler(this.btnMoveUp2_Click);
            // 
            // groupControl31
            // 
            this.groupControl31.Controls.Add(this.optAllColumnsToEnd);
            this.groupControl31.Controls.Add(this.optCustomizeColumns);
            this.groupControl31.Controls.Add(this.optRecommendationOnly);
            this.groupControl31.Controls.Add(this.optAllColumns);
            this.groupControl31.Location = new System.Drawing.Point(375, 294);
            this.groupControl31.Margin = new System.Windows.Forms.Padding(4);
            this.groupControl31.Name = "groupControl31";
            this.groupControl31.Size = new System.Drawing.Size(394, 203);
            this.groupControl31.TabIndex = 5;
            this.groupControl31.Text = "Report Columns";
            // 
            // groupControl30
            // 
            this.groupControl30.Controls.Add(this.optAllSheetsAtOnce);
            this.groupControl30.Controls.Add(this.optOnlySelectedSheets);
            this.groupControl30.Location = new System.Drawing.Point(375, 168);
            this.groupControl30.Margin = new System.Windows.Forms.Padding(4);
            this.groupControl30.Name = "groupControl30";
            this.groupControl30.Size = new System.Drawing.Size(394, 127);
            this.groupControl30.TabIndex = 4;
            this.groupControl30.Text = "Node Selection";
            // 
            // grpNodes
            // 
            this.grpNodes.Controls.Add(this.simpleButton2);
            this.grpNodes.Controls.Add(this.simpleButton1);
            this.grpNodes.Controls.Add(this.treNodes);
            this.grpNodes.Controls.Add(this.chkSelectAll);
            this.grpNodes.Location = new System.Drawing.Point(10, 168);
            this.grpNodes.Margin = new System.Windows.Forms.Padding(4);
            this.grpNodes.Name = "grpNodes";
            this.grpNodes.Size = new System.Drawing.Size(340, 507);
            this.grpNodes.TabIndex = 3;
            this.grpNodes.Text = "Nodes";
            // 
            // simpleButton2
            // 
            this.simpleButton2.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton2.ImageOptions.Image")));
            this.simpleButton2.Location = new System.Drawing.Point(176, 450);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(111, 44);
            this.simpleButton2.TabIndex = 16;
            this.simpleButton2.Text = "Down";
            this.simpleButton2.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // simpleButton1
            // 
            this.simpleButton1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton1.ImageOptions.Image")));
            this.simpleButton1.Location = new System.Drawing.Point(52, 450);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(111, 44);
            this.simpleButton1.TabIndex = 15;
            this.simpleButton1.Text = "Up";
            this.simpleButton1.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.btnGeneratePHAGlobalReport);
            this.groupControl2.Controls.Add(this.lstPHAGlobal);
            this.groupControl2.Controls.Add(this.btnRemovePHAGlobalProject);
            this.groupControl2.Controls.Add(this.btnAddPHAGlobalProject);
            this.groupControl2.Location = new System.Drawing.Point(10, 10);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(1248, 158);
            this.groupControl2.TabIndex = 2;
            this.groupControl2.Text = "Project File";
            // 
            // btnGeneratePHAGlobalReport
            // 
            this.btnGeneratePHAGlobalReport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnGeneratePHAGlobalReport.ImageOptions.Image")));
            this.btnGeneratePHAGlobalReport.Location = new System.Drawing.Point(368, 44);
            this.btnGeneratePHAGlobalReport.Name = "btnGeneratePHAGlobalReport";
            this.btnGeneratePHAGlobalReport.Size = new System.Drawing.Size(171, 44);
            this.btnGeneratePHAGlobalReport.TabIndex = 17;
            this.btnGeneratePHAGlobalReport.Text = "Generate Report";
            this.btnGeneratePHAGlobalReport.Click += new System.EventHandler(this.btnGeneratePHAGlobalReport_Click);
            // 
            // btnRemovePHAGlobalProject
            // 
            this.btnRemovePHAGlobalProject.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRemovePHAGlobalProject.ImageOptions.Image")));
            this.btnRemovePHAGlobalProject.Location = new System.Drawing.Point(189, 44);
            this.btnRemovePHAGlobalProject.Name = "btnRemovePHAGlobalProject";
            this.btnRemovePHAGlobalProject.Size = new System.Drawing.Size(171, 44);
            this.btnRemovePHAGlobalProject.TabIndex = 15;
            this.btnRemovePHAGlobalProject.Text = "Remove";
            this.btnRemovePHAGlobalProject.Click += new System.EventHandler(this.btnRemovePHAGlobalStudy_Click);
            // 
            // btnAddPHAGlobalProject
            // 
            this.btnAddPHAGlobalProject.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnAddPHAGlobalProject.ImageOptions.Image")));
            this.btnAddPHAGlobalProject.Location = new System.Drawing.Point(10, 44);
            this.btnAddPHAGlobalProject.Name = "btnAddPHAGlobalProject";
            this.btnAddPHAGlobalProject.Size = new System.Drawing.Size(171, 44);
            this.btnAddPHAGlobalProject.TabIndex = 14;
            this.btnAddPHAGlobalProject.Text = "Add";
            this.btnAddPHAGlobalProject.Click += new System.EventHandler(this.btnSelectPHAGlobalStudy_Click);
            // 
            // xtraTabPage11
            // 
            this.xtraTabPage11.Controls.Add(this.pgPHAGlobalOptions);
            this.xtraTabPage11.Name = "xtraTabPage11";
            this.xtraTabPage11.Size = new System.Drawing.Size(1274, 828);
            this.xtraTabPage11.Text = "Report Options";
            // 
            // pgPHAGlobalOptions
            // 
            this.pgPHAGlobalOptions.Location = new System.Drawing.Point(3, 3);
            this.pgPHAGlobalOptions.Name = "pgPHAGlobalOptions";
            this.pgPHAGlobalOptions.SelectedTabPage = this.pgOptions;
            this.pgPHAGlobalOptions.Size = new System.Drawing.Size(1248, 618);
            this.pgPHAGlobalOptions.TabIndex = 18;
            this.pgPHAGlobalOptions.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pgOptions,
            this.pgCoverPage,
            this.pgUserDefinedFile,
            this.pgDustCalculator,
            this.pgRiskMatrix});
            // 
            // pgOptions
            // 
            this.pgOptions.Controls.Add(this.chkIncludeTeamExperience);
            this.pgOptions.Controls.Add(this.chkIncludeCoverPage);
            this.pgOptions.Controls.Add(this.lstColumns);
            this.pgOptions.Controls.Add(this.chkPastIncidentReview);
            this.pgOptions.Controls.Add(this.btnSelectColumns);
            this.pgOptions.Controls.Add(this.chkProjectScope);
            this.pgOptions.Controls.Add(this.txtWatermark);
            this.pgOptions.Controls.Add(this.chkIncludeAttendance);
            this.pgOptions.Controls.Add(this.chkIncludeWatermark);
            this.pgOptions.Controls.Add(this.chkIncludeFile);
            this.pgOptions.Controls.Add(this.chkIncludeRiskMatrix);
            this.pgOptions.Controls.Add(this.chkMOCReview);
            this.pgOptions.Controls.Add(this.chkNodeSummary);
            this.pgOptions.Controls.Add(this.chkOverAllAttendance);
            this.pgOptions.Name = "pgOptions";
            this.pgOptions.Size = new System.Drawing.Size(1246, 587);
            this.pgOptions.Text = "Include the following";
            // 
            // pgCoverPage
            // 
            this.pgCoverPage.Controls.Add(this.txtCustomLogo);
            this.pgCoverPage.Controls.Add(this.txtDescription);
            this.pgCoverPage.Controls.Add(this.chkIncludeDisclaimer);
            this.pgCoverPage.Controls.Add(this.lblIncludeCustomLogo);
            this.pgCoverPage.Controls.Add(this.txtPreparedBy);
            this.pgCoverPage.Controls.Add(this.lblCoverPageDescription);
            this.pgCoverPage.Controls.Add(this.lblPreparedBy);
            this.pgCoverPage.Controls.Add(this.lblClientName);
            this.pgCoverPage.Controls.Add(this.txtClientName);
            this.pgCoverPage.Margin = new System.Windows.Forms.Padding(4);
            this.pgCoverPage.Name = "pgCoverPage";
            this.pgCoverPage.Size = new System.Drawing.Size(1246, 587);
            this.pgCoverPage.Text = "Cover Page";
            // 
            // pgUserDefinedFile
            // 
            this.pgUserDefinedFile.Controls.Add(this.simpleButton13);
            this.pgUserDefinedFile.Controls.Add(this.simpleButton14);
            this.pgUserDefinedFile.Controls.Add(this.grdUserFiles);
            this.pgUserDefinedFile.Margin = new System.Windows.Forms.Padding(4);
            this.pgUserDefinedFile.Name = "pgUserDefinedFile";
            this.pgUserDefinedFile.Size = new System.Drawing.Size(1246, 587);
            this.pgUserDefinedFile.Text = "User defined file";
            // 
            // simpleButton13
            // 
            this.simpleButton13.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton13.ImageOptions.Image")));
            this.simpleButton13.Location = new System.Drawing.Point(628, 516);
            this.simpleButton13.Name = "simpleButton13";
            this.simpleButton13.Size = new System.Drawing.Size(111, 44);
            this.simpleButton13.TabIndex = 18;
            this.simpleButton13.Text = "Down";
            this.simpleButton13.Click += new System.EventHandler(this.btnMoveDownUserFile_Click);
            // 
            // simpleButton14
            // 
            this.simpleButton14.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton14.ImageOptions.Image")));
            this.simpleButton14.Location = new System.Drawing.Point(506, 516);
            this.simpleButton14.Name = "simpleButton14";
            this.simpleButton14.Size = new System.Drawing.Size(111, 44);
            this.simpleButton14.TabIndex = 17;
            this.simpleButton14.Text = "Up";
            this.simpleButton14.Click += new System.EventHandler(this.btnMoveUpUserFile_Click);
            // 
            // pgDustCalculator
            // 
            this.pgDustCalculator.Controls.Add(this.xtraTabControl6);
            this.pgDustCalculator.Margin = new System.Windows.Forms.Padding(4);
            this.pgDustCalculator.Name = "pgDustCalculator";
            this.pgDustCalculator.Size = new System.Drawing.Size(1246, 587);
            this.pgDustCalculator.Text = "Dust Calculator";
            // 
            // xtraTabControl6
            // 
            this.xtraTabControl6.Location = new System.Drawing.Point(8, 6);
            this.xtraTabControl6.Margin = new System.Windows.Forms.Padding(4);
            this.xtraTabControl6.Name = "xtraTabControl6";
            this.xtraTabControl6.SelectedTabPage = this.xtraTabPage8;
            this.xtraTabControl6.Size = new System.Drawing.Size(1190, 538);
            this.xtraTabControl6.TabIndex = 0;
            this.xtraTabControl6.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage8});
            // 
            // xtraTabPage8
            // 
            this.xtraTabPage8.Controls.Add(this.grdCalculations);
            this.xtraTabPage8.Margin = new System.Windows.Forms.Padding(4);
            this.xtraTabPage8.Name = "xtraTabPage8";
            this.xtraTabPage8.Size = new System.Drawing.Size(1188, 507);
            this.xtraTabPage8.Text = "Explosion Threshold";
            // 
            // pgRiskMatrix
            // 
            this.pgRiskMatrix.Controls.Add(this.txtRiskMatrixTitle);
            this.pgRiskMatrix.Controls.Add(this.lblRiskMatrixTitle);
            this.pgRiskMatrix.Controls.Add(this.txtRiskMatrixDescription);
            this.pgRiskMatrix.Controls.Add(this.lblRiskMatrixDescription);
            this.pgRiskMatrix.Margin = new System.Windows.Forms.Padding(4);
            this.pgRiskMatrix.Name = "pgRiskMatrix";
            this.pgRiskMatrix.Size = new System.Drawing.Size(1246, 587);
            this.pgRiskMatrix.Text = "Risk Matrix";
            // 
            // pgPHAGlobalOutput
            // 
            this.pgPHAGlobalOutput.Controls.Add(this.txtPHAOutput);
            this.pgPHAGlobalOutput.Controls.Add(this.groupControl33);
            this.pgPHAGlobalOutput.Name = "pgPHAGlobalOutput";
            this.pgPHAGlobalOutput.Size = new System.Drawing.Size(1274, 828);
            this.pgPHAGlobalOutput.Text = "Output";
            // 
            // groupControl33
            // 
            this.groupControl33.Controls.Add(this.btnCancelPHAReport);
            this.groupControl33.Controls.Add(this.btnViewPHAReport);
            this.groupControl33.Location = new System.Drawing.Point(10, 10);
            this.groupControl33.Name = "groupControl33";
            this.groupControl33.Size = new System.Drawing.Size(1248, 99);
            this.groupControl33.TabIndex = 18;
            this.groupControl33.Text = "Report";
            // 
            // btnCancelPHAReport
            // 
            this.btnCancelPHAReport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnCancelPHAReport.ImageOptions.Image")));
            this.btnCancelPHAReport.Location = new System.Drawing.Point(1072, 44);
            this.btnCancelPHAReport.Name = "btnCancelPHAReport";
            this.btnCancelPHAReport.Size = new System.Drawing.Size(171, 44);
            this.btnCancelPHAReport.TabIndex = 17;
            this.btnCancelPHAReport.Text = "Cancel";
            this.btnCancelPHAReport.Click += new System.EventHandler(this.btnCancelPHAReport_Click);
            // 
            // btnViewPHAReport
            // 
            this.btnViewPHAReport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnViewPHAReport.ImageOptions.Image")));
            this.btnViewPHAReport.Location = new System.Drawing.Point(10, 44);
            this.btnViewPHAReport.Name = "btnViewPHAReport";
            this.btnViewPHAReport.Size = new System.Drawing.Size(171, 44);
            this.btnViewPHAReport.TabIndex = 15;
            this.btnViewPHAReport.Text = "View Report";
            this.btnViewPHAReport.Click += new System.EventHandler(this.btnViewPHAReport_Click);
            #endregion PHAGlobal

            #region ioAuditor

            // 
            // pgioAuditor
            // 
            this.pgioAuditor.Controls.Add(this.adBottomioAuditor);
            this.pgioAuditor.Controls.Add(this.pgioAuditorTabs);
            this.pgioAuditor.ImageOptions.Image = global::WinFormReport.Properties.Resources.ioAuditor_16x16;
            this.pgioAuditor.Name = "pgioAuditor";
            this.pgioAuditor.Size = new System.Drawing.Size(1280, 985);
            this.pgioAuditor.Text = "ioAuditor™";
            // 
            // pgioAuditorTabs
            // 
            this.pgioAuditorTabs.Location = new System.Drawing.Point(10, 10);
            this.pgioAuditorTabs.Name = "pgioAuditorTabs";
            this.pgioAuditorTabs.SelectedTabPage = this.xtraTabPage13;
            this.pgioAuditorTabs.Size = new System.Drawing.Size(1276, 859);
            this.pgioAuditorTabs.TabIndex = 4;
            this.pgioAuditorTabs.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage13,
            this.pgioAuditorReportOptions,
            this.pgioAuditorOutput});
            // 
            // xtraTabPage13
            // 
            this.xtraTabPage13.Controls.Add(this.btnHelpioAuditor);
            this.xtraTabPage13.Controls.Add(this.groupControl36);
            this.xtraTabPage13.Controls.Add(this.groupControl29);
            this.xtraTabPage13.Controls.Add(this.groupControl34);
            this.xtraTabPage13.Controls.Add(this.groupControl35);
            this.xtraTabPage13.Controls.Add(this.groupControl3);
            this.xtraTabPage13.Name = "xtraTabPage13";
            this.xtraTabPage13.Size = new System.Drawing.Size(1274, 828);
            this.xtraTabPage13.Text = "Report Generation";
            // 
            // groupControl36
            // 
            this.groupControl36.Controls.Add(this.radioButton4);
            this.groupControl36.Controls.Add(this.radioButton5);
            this.groupControl36.Controls.Add(this.optioAuditorCustomizeColumns);
            this.groupControl36.Controls.Add(this.optioAuditorAllColumns);
            this.groupControl36.Location = new System.Drawing.Point(375, 294);
            this.groupControl36.Margin = new System.Windows.Forms.Padding(4);
            this.groupControl36.Name = "groupControl36";
            this.groupControl36.Size = new System.Drawing.Size(394, 203);
            this.groupControl36.TabIndex = 10;
            this.groupControl36.Text = "Report Columns";
            // 
            // groupControl29
            // 
            this.groupControl29.Controls.Add(this.treioAuditorReportOrder);
            this.groupControl29.Controls.Add(this.btnioAuditorMoveReportDown);
            this.groupControl29.Controls.Add(this.btnioAuditorMoveReportUp);
            this.groupControl29.Location = new System.Drawing.Point(794, 168);
            this.groupControl29.Margin = new System.Windows.Forms.Padding(4);
            this.groupControl29.Name = "groupControl29";
            this.groupControl29.Size = new System.Drawing.Size(394, 329);
            this.groupControl29.TabIndex = 9;
            this.groupControl29.Text = "Report Order";
            // 
            // btnioAuditorMoveReportDown
            // 
            this.btnioAuditorMoveReportDown.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnioAuditorMoveReportDown.ImageOptions.Image")));
            this.btnioAuditorMoveReportDown.Location = new System.Drawing.Point(202, 345);
            this.btnioAuditorMoveReportDown.Name = "btnioAuditorMoveReportDown";
            this.btnioAuditorMoveReportDown.Size = new System.Drawing.Size(111, 44);
            this.btnioAuditorMoveReportDown.TabIndex = 18;
            this.btnioAuditorMoveReportDown.Text = "Down";
            this.btnioAuditorMoveReportDown.Visible = false;
            // 
            // btnioAuditorMoveReportUp
            // 
            this.btnioAuditorMoveReportUp.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnioAuditorMoveReportUp.ImageOptions.Image")));
            this.btnioAuditorMoveReportUp.Location = new System.Drawing.Point(80, 345);
            this.btnioAuditorMoveReportUp.Name = "btnioAuditorMoveReportUp";
            this.btnioAuditorMoveReportUp.Size = new System.Drawing.Size(111, 44);
            this.btnioAuditorMoveReportUp.TabIndex = 17;
            this.btnioAuditorMoveReportUp.Text = "Up";
            this.btnioAuditorMoveReportUp.Visible = false;
            // 
            // groupControl34
            // 
            this.groupControl34.Controls.Add(this.optioAuditorAllSheetsAtOnce);
            this.groupControl34.Controls.Add(this.optioAuditorOnlySelectedSheets);
            this.groupControl34.Location = new System.Drawing.Point(375, 168);
            this.groupControl34.Margin = new System.Windows.Forms.Padding(4);
            this.groupControl34.Name = "groupControl34";
            this.groupControl34.Size = new System.Drawing.Size(394, 127);
            this.groupControl34.TabIndex = 8;
            this.groupControl34.Text = "Node Selection";
            // 
            // groupControl35
            // 
            this.groupControl35.Controls.Add(this.btnioAuditorMoveDown);
            this.groupControl35.Controls.Add(this.btnioAuditorMoveUp);
            this.groupControl35.Controls.Add(this.treioAuditornodes);
            this.groupControl35.Controls.Add(this.chkSelectAllNodesioAuditor);
            this.groupControl35.Location = new System.Drawing.Point(10, 168);
            this.groupControl35.Margin = new System.Windows.Forms.Padding(4);
            this.groupControl35.Name = "groupControl35";
            this.groupControl35.Size = new System.Drawing.Size(340, 443);
            this.groupControl35.TabIndex = 7;
            this.groupControl35.Text = "Nodes";
            // 
            // btnioAuditorMoveDown
            // 
            this.btnioAuditorMoveDown.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnioAuditorMoveDown.ImageOptions.Image")));
            this.btnioAuditorMoveDown.Location = new System.Drawing.Point(176, 450);
            this.btnioAuditorMoveDown.Name = "btnioAuditorMoveDown";
            this.btnioAuditorMoveDown.Size = new System.Drawing.Size(111, 44);
            this.btnioAuditorMoveDown.TabIndex = 16;
            this.btnioAuditorMoveDown.Text = "Down";
            this.btnioAuditorMoveDown.Visible = false;
            // 
            // btnioAuditorMoveUp
            // 
            this.btnioAuditorMoveUp.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnioAuditorMoveUp.ImageOptions.Image")));
            this.btnioAuditorMoveUp.Location = new System.Drawing.Point(52, 450);
            this.btnioAuditorMoveUp.Name = "btnioAuditorMoveUp";
            this.btnioAuditorMoveUp.Size = new System.Drawing.Size(111, 44);
            this.btnioAuditorMoveUp.TabIndex = 15;
            this.btnioAuditorMoveUp.Text = "Up";
            this.btnioAuditorMoveUp.Visible = false;
            // 
            // chkSelectAllNodesioAuditor
            // 
            this.chkSelectAllNodesioAuditor.AutoSize = true;
            this.chkSelectAllNodesioAuditor.Location = new System.Drawing.Point(8, 402);
            this.chkSelectAllNodesioAuditor.Margin = new System.Windows.Forms.Padding(4);
            this.chkSelectAllNodesioAuditor.Name = "chkSelectAllNodesioAuditor";
            this.chkSelectAllNodesioAuditor.Size = new System.Drawing.Size(100, 23);
            this.chkSelectAllNodesioAuditor.TabIndex = 2;
            this.chkSelectAllNodesioAuditor.Text = "Select All";
            this.chkSelectAllNodesioAuditor.UseVisualStyleBackColor = true;
            this.chkSelectAllNodesioAuditor.CheckedChanged += new System.EventHandler(this.chkSelectAllNodesioAuditor_CheckedChanged);
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.btnGenerateioAuditorReport);
            this.groupControl3.Controls.Add(this.lstioAuditor);
            this.groupControl3.Controls.Add(this.simpleButton7);
            this.groupControl3.Controls.Add(this.simpleButton8);
            this.groupControl3.Location = new System.Drawing.Point(10, 10);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(1248, 158);
            this.groupControl3.TabIndex = 3;
            this.groupControl3.Text = "Project File";
            // 
            // btnGenerateioAuditorReport
            // 
            this.btnGenerateioAuditorReport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnGenerateioAuditorReport.ImageOptions.Image")));
            this.btnGenerateioAuditorReport.Location = new System.Drawing.Point(368, 44);
            this.btnGenerateioAuditorReport.Name = "btnGenerateioAuditorReport";
            this.btnGenerateioAuditorReport.Size = new System.Drawing.Size(171, 44);
            this.btnGenerateioAuditorReport.TabIndex = 17;
            this.btnGenerateioAuditorReport.Text = "Generate Report";
            this.btnGenerateioAuditorReport.Click += new System.EventHandler(this.btnGenerateioAuditorReport_Click);
            // 
            // simpleButton7
            // 
            this.simpleButton7.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton7.ImageOptions.Image")));
            this.simpleButton7.Location = new System.Drawing.Point(189, 44);
            this.simpleButton7.Name = "simpleButton7";
            this.simpleButton7.Size = new System.Drawing.Size(171, 44);
            this.simpleButton7.TabIndex = 15;
            this.simpleButton7.Text = "Remove";
            this.simpleButton7.Click += new System.EventHandler(this.btnRemoveioAuditorStudy_Click);
            // 
            // simpleButton8
            // 
            this.simpleButton8.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton8.ImageOptions.Image")));
            this.simpleButton8.Location = new System.Drawing.Point(10, 44);
            this.simpleButton8.Name = "simpleButton8";
            this.simpleButton8.Size = new System.Drawing.Size(171, 44);
            this.simpleButton8.TabIndex = 14;
            this.simpleButton8.Text = "Add";
            this.simpleButton8.Click += new System.EventHandler(this.btnSelectioAuditorStudy_Click);
            // 
            // pgioAuditorReportOptions
            // 
            this.pgioAuditorReportOptions.Controls.Add(this.pgioAuditorReportOptionDetails);
            this.pgioAuditorReportOptions.Name = "pgioAuditorReportOptions";
            this.pgioAuditorReportOptions.Size = new System.Drawing.Size(1274, 828);
            this.pgioAuditorReportOptions.Text = "Report Options";
            // 
            // pgioAuditorReportOptionDetails
            // 
            this.pgioAuditorReportOptionDetails.Location = new System.Drawing.Point(3, 3);
            this.pgioAuditorReportOptionDetails.Name = "pgioAuditorReportOptionDetails";
            this.pgioAuditorReportOptionDetails.SelectedTabPage = this.xtraTabPage1;
            this.pgioAuditorReportOptionDetails.Size = new System.Drawing.Size(1248, 618);
            this.pgioAuditorReportOptionDetails.TabIndex = 19;
            this.pgioAuditorReportOptionDetails.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.pgioAuditorCoverPage,
            this.pgioAuditorUDF,
            this.pgioAuditorFindings});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.chkioAuditorFindingsSymmary);
            this.xtraTabPage1.Controls.Add(this.chkioAuditorProcessDescription);
            this.xtraTabPage1.Controls.Add(this.chkioAuditorFindingsDetails);
            this.xtraTabPage1.Controls.Add(this.chkioAuditorAuditTeamByProtocol);
            this.xtraTabPage1.Controls.Add(this.chkioAuditorAuditTeamByMember);
            this.xtraTabPage1.Controls.Add(this.chkioAuditorCoverPage);
            this.xtraTabPage1.Controls.Add(this.chkioAuditorUserFiles);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(1246, 587);
            this.xtraTabPage1.Text = "Include the following";
            // 
            // pgioAuditorCoverPage
            // 
            this.pgioAuditorCoverPage.Controls.Add(this.txtioAuditorCustomLogo);
            this.pgioAuditorCoverPage.Controls.Add(this.label23);
            this.pgioAuditorCoverPage.Controls.Add(this.label24);
            this.pgioAuditorCoverPage.Controls.Add(this.txtioAuditorCoverPageDescription);
            this.pgioAuditorCoverPage.Margin = new System.Windows.Forms.Padding(4);
            this.pgioAuditorCoverPage.Name = "pgioAuditorCoverPage";
            this.pgioAuditorCoverPage.Size = new System.Drawing.Size(1246, 587);
            this.pgioAuditorCoverPage.Text = "Cover Page";
            // 
            // pgioAuditorUDF
            // 
            this.pgioAuditorUDF.Controls.Add(this.grdioAuditorUserFiles);
            this.pgioAuditorUDF.Margin = new System.Windows.Forms.Padding(4);
            this.pgioAuditorUDF.Name = "pgioAuditorUDF";
            this.pgioAuditorUDF.Size = new System.Drawing.Size(1246, 587);
            this.pgioAuditorUDF.Text = "User defined file";
            // 
            // pgioAuditorFindings
            // 
            this.pgioAuditorFindings.Controls.Add(this.chkioAuditorCategoryComplaint);
            this.pgioAuditorFindings.Controls.Add(this.chkioAuditorCategoryRegulatory);
            this.pgioAuditorFindings.Controls.Add(this.chkioAuditorCategoryLocalAttention);
            this.pgioAuditorFindings.Controls.Add(this.chkioAuditorCategoryRAGAGEP);
            this.pgioAuditorFindings.Margin = new System.Windows.Forms.Padding(4);
            this.pgioAuditorFindings.Name = "pgioAuditorFindings";
            this.pgioAuditorFindings.Size = new System.Drawing.Size(1246, 587);
            this.pgioAuditorFindings.Text = "Findings Details";
            // 
            // pgioAuditorOutput
            // 
            this.pgioAuditorOutput.Controls.Add(this.txtioAuditorOutput);
            this.pgioAuditorOutput.Controls.Add(this.groupControl37);
            this.pgioAuditorOutput.Name = "pgioAuditorOutput";
            this.pgioAuditorOutput.Size = new System.Drawing.Size(1274, 828);
            this.pgioAuditorOutput.Text = "Output";
            // 
            // txtioAuditorOutput
            // 
            this.txtioAuditorOutput.BackColor = System.Drawing.SystemColors.Window;
            this.txtioAuditorOutput.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtioAuditorOutput.Location = new System.Drawing.Point(10, 120);
            this.txtioAuditorOutput.Margin = new System.Windows.Forms.Padding(0);
            this.txtioAuditorOutput.Multiline = true;
            this.txtioAuditorOutput.Name = "txtioAuditorOutput";
            this.txtioAuditorOutput.ReadOnly = true;
            this.txtioAuditorOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtioAuditorOutput.Size = new System.Drawing.Size(1248, 692);
            this.txtioAuditorOutput.TabIndex = 10;
            // 
            // groupControl37
            // 
            this.groupControl37.Controls.Add(this.btnCancelioAuditorReport);
            this.groupControl37.Controls.Add(this.btnViewioAuditorReport);
            this.groupControl37.Location = new System.Drawing.Point(10, 10);
            this.groupControl37.Name = "groupControl37";
            this.groupControl37.Size = new System.Drawing.Size(1248, 99);
            this.groupControl37.TabIndex = 19;
            this.groupControl37.Text = "Report";
            // 
            // btnCancelioAuditorReport
            // 
            this.btnCancelioAuditorReport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnCancelioAuditorReport.ImageOptions.Image")));
            this.btnCancelioAuditorReport.Location = new System.Drawing.Point(1072, 44);
            this.btnCancelioAuditorReport.Name = "btnCancelioAuditorReport";
            this.btnCancelioAuditorReport.Size = new System.Drawing.Size(171, 44);
            this.btnCancelioAuditorReport.TabIndex = 17;
            this.btnCancelioAuditorReport.Text = "Cancel";
            this.btnCancelioAuditorReport.Click += new System.EventHandler(this.btnCancelioAuditorReport_Click);
            // 
            // btnViewioAuditorReport
            // 
            this.btnViewioAuditorReport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnViewioAuditorReport.ImageOptions.Image")));
            this.btnViewioAuditorReport.Location = new System.Drawing.Point(10, 44);
            this.btnViewioAuditorReport.Name = "btnViewioAuditorReport";
            this.btnViewioAuditorReport.Size = new System.Drawing.Size(171, 44);
            this.btnViewioAuditorReport.TabIndex = 15;
            this.btnViewioAuditorReport.Text = "View Report";
            this.btnViewioAuditorReport.Click += new System.EventHandler(this.btnViewioAuditorReport_Click);
            #endregion ioAuditor

            #region ioLogic
            // 
            // pgioLogic
            // 
            this.pgioLogic.Controls.Add(this.pgioLogicTabs);
            this.pgioLogic.Controls.Add(this.adBottomioLogic);
            this.pgioLogic.ImageOptions.Image = global::WinFormReport.Properties.Resources.ioLogic_16x16;
            this.pgioLogic.Name = "pgioLogic";
            this.pgioLogic.Size = new System.Drawing.Size(1280, 985);
            this.pgioLogic.Text = "ioLogic™";
            // 
            // pgioLogicTabs
            // 
            this.pgioLogicTabs.Location = new System.Drawing.Point(10, 10);
            this.pgioLogicTabs.Name = "pgioLogicTabs";
            this.pgioLogicTabs.SelectedTabPage = this.xtraTabPage16;
            this.pgioLogicTabs.Size = new System.Drawing.Size(1276, 859);
            this.pgioLogicTabs.TabIndex = 5;
            this.pgioLogicTabs.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage16,
            this.pgioLogicOutput});
            // 
            // xtraTabPage16
            // 
            this.xtraTabPage16.Controls.Add(this.btnHelpioLogic);
            this.xtraTabPage16.Controls.Add(this.pictureBox4);
            this.xtraTabPage16.Controls.Add(this.groupControl4);
            this.xtraTabPage16.Name = "xtraTabPage16";
            this.xtraTabPage16.Size = new System.Drawing.Size(1274, 828);
            this.xtraTabPage16.Text = "Report Generation";
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = global::WinFormReport.Properties.Resources.ioReport_PSO;
            this.pictureBox4.Location = new System.Drawing.Point(28, 203);
            this.pictureBox4.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(1215, 471);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox4.TabIndex = 4;
            this.pictureBox4.TabStop = false;
            // 
            // groupControl4
            // 
            this.groupControl4.Controls.Add(this.lstioLogic);
            this.groupControl4.Controls.Add(this.btnGenerateioLogicReport);
            this.groupControl4.Controls.Add(this.btnRemoveioLogicProject);
            this.groupControl4.Controls.Add(this.btnAddioLogicProject);
            this.groupControl4.Location = new System.Drawing.Point(10, 10);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(1248, 158);
            this.groupControl4.TabIndex = 3;
            this.groupControl4.Text = "Project File";
            // 
            // lstioLogic
            // 
            this.lstioLogic.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(247)))), ((int)(((byte)(252)))));
            this.lstioLogic.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstioLogic.FormattingEnabled = true;
            this.lstioLogic.ItemHeight = 16;
            this.lstioLogic.Location = new System.Drawing.Point(10, 113);
            this.lstioLogic.Margin = new System.Windows.Forms.Padding(4);
            this.lstioLogic.Name = "lstioLogic";
            this.lstioLogic.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstioLogic.Size = new System.Drawing.Size(1212, 29);
            this.lstioLogic.TabIndex = 0;
            // 
            // btnGenerateioLogicReport
            // 
            this.btnGenerateioLogicReport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnGenerateioLogicReport.ImageOptions.Image")));
            this.btnGenerateioLogicReport.Location = new System.Drawing.Point(368, 44);
            this.btnGenerateioLogicReport.Name = "btnGenerateioLogicReport";
            this.btnGenerateioLogicReport.Size = new System.Drawing.Size(171, 44);
            this.btnGenerateioLogicReport.TabIndex = 17;
            this.btnGenerateioLogicReport.Text = "Generate Report";
            this.btnGenerateioLogicReport.Click += new System.EventHandler(this.btnGenerateioLogicReport_Click);
            // 
            // btnRemoveioLogicProject
            // 
            this.btnRemoveioLogicProject.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveioLogicProject.ImageOptions.Image")));
            this.btnRemoveioLogicProject.Location = new System.Drawing.Point(189, 44);
            this.btnRemoveioLogicProject.Name = "btnRemoveioLogicProject";
            this.btnRemoveioLogicProject.Size = new System.Drawing.Size(171, 44);
            this.btnRemoveioLogicProject.TabIndex = 15;
            this.btnRemoveioLogicProject.Text = "Remove";
            this.btnRemoveioLogicProject.Click += new System.EventHandler(this.btnRemoveioLogicProject_Click);
            // 
            // btnAddioLogicProject
            // 
            this.btnAddioLogicProject.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnAddioLogicProject.ImageOptions.Image")));
            this.btnAddioLogicProject.Location = new System.Drawing.Point(10, 44);
            this.btnAddioLogicProject.Name = "btnAddioLogicProject";
            this.btnAddioLogicProject.Size = new System.Drawing.Size(171, 44);
            this.btnAddioLogicProject.TabIndex = 14;
            this.btnAddioLogicProject.Text = "Add";
            this.btnAddioLogicProject.Click += new System.EventHandler(this.btnAddioLogicProject_Click);
            // 
            // pgioLogicOutput
            // 
            this.pgioLogicOutput.Controls.Add(this.txtioLogicOutput);
            this.pgioLogicOutput.Controls.Add(this.groupControl38);
            this.pgioLogicOutput.Name = "pgioLogicOutput";
            this.pgioLogicOutput.Size = new System.Drawing.Size(1274, 828);
            this.pgioLogicOutput.Text = "Output";
            // 
            // txtioLogicOutput
            // 
            this.txtioLogicOutput.BackColor = System.Drawing.SystemColors.Window;
            this.txtioLogicOutput.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtioLogicOutput.Location = new System.Drawing.Point(12, 120);
            this.txtioLogicOutput.Margin = new System.Windows.Forms.Padding(0);
            this.txtioLogicOutput.Multiline = true;
            this.txtioLogicOutput.Name = "txtioLogicOutput";
            this.txtioLogicOutput.ReadOnly = true;
            this.txtioLogicOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtioLogicOutput.Size = new System.Drawing.Size(1248, 692);
            this.txtioLogicOutput.TabIndex = 20;
            // 
            // groupControl38
            // 
            this.groupControl38.Controls.Add(this.btnCancelioLogicReport);
            this.groupControl38.Controls.Add(this.btnViewioLogicReport);
            this.groupControl38.Location = new System.Drawing.Point(10, 10);
            this.groupControl38.Name = "groupControl38";
            this.groupControl38.Size = new System.Drawing.Size(1248, 99);
            this.groupControl38.TabIndex = 21;
            this.groupControl38.Text = "Report";
            // 
            // btnCancelioLogicReport
            // 
            this.btnCancelioLogicReport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnCancelioLogicReport.ImageOptions.Image")));
            this.btnCancelioLogicReport.Location = new System.Drawing.Point(1072, 44);
            this.btnCancelioLogicReport.Name = "btnCancelioLogicReport";
            this.btnCancelioLogicReport.Size = new System.Drawing.Size(171, 44);
            this.btnCancelioLogicReport.TabIndex = 17;
            this.btnCancelioLogicReport.Text = "Cancel";
            this.btnCancelioLogicReport.Click += new System.EventHandler(this.btnCancelioLogicReport_Click);
            // 
            // btnViewioLogicReport
            // 
            this.btnViewioLogicReport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnViewioLogicReport.ImageOptions.Image")));
            #endregion ioLogic
        }

    }
}

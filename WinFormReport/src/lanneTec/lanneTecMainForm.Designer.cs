#nullable disable
namespace WinFormReport.lanneTec
{
    public partial class lanneTecMainForm : DevExpress.XtraEditors.XtraForm
    {
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(lanneTecMainForm));
            btnSCClearAllModels.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSCClearAllModels.ImageOptions.Image")));
            btnSCClearAllModels.Location = new System.Drawing.Point(237, 44);
            btnSCClearAllModels.Name = "btnSCClearAllModels";
            btnSCClearAllModels.Size = new System.Drawing.Size(219, 44);
            btnSCClearAllModels.TabIndex = 15;
            btnSCClearAllModels.Text = "Clear All Models";
            btnSCClearAllModels.Click += new System.EventHandler(btnClearAllModels_Click);
            // 
            // btnSCSelectAllModels
            // 
            btnSCSelectAllModels.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSCSelectAllModels.ImageOptions.Image")));
            btnSCSelectAllModels.Location = new System.Drawing.Point(10, 44);
            btnSCSelectAllModels.Name = "btnSCSelectAllModels";
            btnSCSelectAllModels.Size = new System.Drawing.Size(219, 44);
            btnSCSelectAllModels.TabIndex = 14;
            btnSCSelectAllModels.Text = "Select All Models";
            btnSCSelectAllModels.Click += new System.EventHandler(btnSelectAllModels_Click);
            // 
            // pgSCOutput
            // 
            pgSCOutput.Controls.Add(txtOutput);
            pgSCOutput.Controls.Add(groupControl28);
            pgSCOutput.Name = "pgSCOutput";
            pgSCOutput.Size = new System.Drawing.Size(1274, 828);
            pgSCOutput.Text = "Output";
            // 
            // groupControl28
            // 
            groupControl28.Controls.Add(btnCancel);
            groupControl28.Controls.Add(btnViewLog);
            groupControl28.Controls.Add(btnView);
            groupControl28.Controls.Add(btnSCOpenFolder);
            groupControl28.Location = new System.Drawing.Point(10, 10);
            groupControl28.Name = "groupControl28";
            groupControl28.Size = new System.Drawing.Size(1248, 99);
            groupControl28.TabIndex = 17;
            groupControl28.Text = "Report";
            // 
            // btnCancel
            // 
            btnCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.ImageOptions.Image")));
            btnCancel.Location = new System.Drawing.Point(1072, 44);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(171, 44);
            btnCancel.TabIndex = 17;
            btnCancel.Text = "Cancel";
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnViewLog
            // 
            btnViewLog.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnViewLog.ImageOptions.Image")));
            btnViewLog.Location = new System.Drawing.Point(368, 44);
            btnViewLog.Name = "btnViewLog";
            btnViewLog.Size = new System.Drawing.Size(171, 44);
            btnViewLog.TabIndex = 16;
            btnViewLog.Text = "View Log";
            // 
            // btnView
            // 
            btnView.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnView.ImageOptions.Image")));
            btnView.Location = new System.Drawing.Point(189, 44);
            btnView.Name = "btnView";
            btnView.Size = new System.Drawing.Size(171, 44);
            btnView.TabIndex = 15;
            btnView.Text = "View Files";
            btnView.Click += new System.EventHandler(btnView_Click);
            // 
            // btnSCOpenFolder
            // 
            btnSCOpenFolder.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSCOpenFolder.ImageOptions.Image")));
            btnSCOpenFolder.Location = new System.Drawing.Point(10, 44);
            btnSCOpenFolder.Name = "btnSCOpenFolder";
            btnSCOpenFolder.Size = new System.Drawing.Size(171, 44);
            btnSCOpenFolder.TabIndex = 14;
            btnSCOpenFolder.Text = "Open Directory";
            btnSCOpenFolder.Click += new System.EventHandler(btnOpenFolder_Click);
            // 
            // pgPSMPro
            // 
            pgPSMPro.Controls.Add(pgPSMProTabs);
            pgPSMPro.Controls.Add(adbottomPSMPro);
            pgPSMPro.ImageOptions.Image = Properties.Resources.PSMPro_16x16;
            pgPSMPro.Name = "pgPSMPro";
            pgPSMPro.Size = new System.Drawing.Size(1280, 985);
            pgPSMPro.Text = "PSMPro™";
            // 
            // pgPSMProTabs
            // 
            pgPSMProTabs.Location = new System.Drawing.Point(10, 10);
            pgPSMProTabs.Name = "pgPSMProTabs";
            pgPSMProTabs.SelectedTabPage = xtraTabPage17;
            pgPSMProTabs.Size = new System.Drawing.Size(1276, 859);
            pgPSMProTabs.TabIndex = 5;
            pgPSMProTabs.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabPage17, xtraTabPage19, pgPSMProOutput });
            // 
            // xtraTabPage17
            // 
            xtraTabPage17.Controls.Add(btnHelpPSMPro);
            xtraTabPage17.Controls.Add(simpleButton3);
            xtraTabPage17.Controls.Add(btnBuy1YearPSMPro);
            xtraTabPage17.Controls.Add(btnBuy1MonthPSMPro);
            xtraTabPage17.Controls.Add(btnBuy1WeekPSMPro);
            xtraTabPage17.Controls.Add(groupControl5);
            xtraTabPage17.Controls.Add(groupControl39);
            xtraTabPage17.Controls.Add(groupControl40);
            xtraTabPage17.Controls.Add(groupControl41);
            xtraTabPage17.Name = "xtraTabPage17";
            xtraTabPage17.Size = new System.Drawing.Size(1274, 828);
            xtraTabPage17.Text = "Report Generation";
            // 
            // simpleButton3
            // 
            simpleButton3.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)resources.GetObject("simpleButton3.ImageOptions.SvgImage"));
            simpleButton3.Location = new System.Drawing.Point(904, 751);
            simpleButton3.Name = "simpleButton3";
            simpleButton3.Size = new System.Drawing.Size(290, 56);
            simpleButton3.TabIndex = 22;
            simpleButton3.Text = "Request A Software Quote";
            simpleButton3.Click += new System.EventHandler(btnRequestSoftwareQuote_Click);
            // 
            // btnBuy1YearPSMPro
            // 
            btnBuy1YearPSMPro.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)resources.GetObject("btnBuy1YearPSMPro.ImageOptions.SvgImage"));
            btnBuy1YearPSMPro.Location = new System.Drawing.Point(606, 751);
            btnBuy1YearPSMPro.Name = "btnBuy1YearPSMPro";
            btnBuy1YearPSMPro.Size = new System.Drawing.Size(290, 56);
            btnBuy1YearPSMPro.TabIndex = 22;
            btnBuy1YearPSMPro.Text = "Buy 1 Year License";
            btnBuy1YearPSMPro.Click += new System.EventHandler(btnBuy1YearPSMPro_Click);
            // 
            // btnBuy1MonthPSMPro
            // 
            btnBuy1MonthPSMPro.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)resources.GetObject("btnBuy1MonthPSMPro.ImageOptions.SvgImage"));
            btnBuy1MonthPSMPro.Location = new System.Drawing.Point(308, 751);
            btnBuy1MonthPSMPro.Name = "btnBuy1MonthPSMPro";
            btnBuy1MonthPSMPro.Size = new System.Drawing.Size(290, 56);
            btnBuy1MonthPSMPro.TabIndex = 20;
            btnBuy1MonthPSMPro.Text = "Buy 1 Month License";
            btnBuy1MonthPSMPro.Click += new System.EventHandler(btnBuy1MonthPSMPro_Click);
            // 
            // btnBuy1WeekPSMPro
            // 
            btnBuy1WeekPSMPro.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)resources.GetObject("btnBuy1WeekPSMPro.ImageOptions.SvgImage"));
            btnBuy1WeekPSMPro.Location = new System.Drawing.Point(10, 751);
            btnBuy1WeekPSMPro.Name = "btnBuy1WeekPSMPro";
            btnBuy1WeekPSMPro.Size = new System.Drawing.Size(290, 56);
            btnBuy1WeekPSMPro.TabIndex = 21;
            btnBuy1WeekPSMPro.Text = "Buy 1 Week License";
            btnBuy1WeekPSMPro.Click += new System.EventHandler(btnBuy1WeekPSMPro_Click);
            // 
            // groupControl5
            // 
            groupControl5.Controls.Add(groupControl44);
            groupControl5.Controls.Add(groupControl43);
            groupControl5.Controls.Add(groupControl42);
            groupControl5.Location = new System.Drawing.Point(848, 168);
            groupControl5.Margin = new System.Windows.Forms.Padding(4);
            groupControl5.Name = "groupControl5";
            groupControl5.Size = new System.Drawing.Size(394, 526);
            groupControl5.TabIndex = 10;
            groupControl5.Text = "Layout";
            // 
            // groupControl44
            // 
            groupControl44.Controls.Add(btnSelectCustomColumns);
            groupControl44.Controls.Add(rdCustomColumns);
            groupControl44.Controls.Add(rdUptoRecommendations);
            groupControl44.Controls.Add(rdPrintAllColumns);
            groupControl44.Location = new System.Drawing.Point(4, 218);
            groupControl44.Margin = new System.Windows.Forms.Padding(4);
            groupControl44.Name = "groupControl44";
            groupControl44.Size = new System.Drawing.Size(380, 203);
            groupControl44.TabIndex = 13;
            groupControl44.Text = "Node Columns Selection";
            // 
            // btnSelectCustomColumns
            // 
            btnSelectCustomColumns.Enabled = false;
            btnSelectCustomColumns.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectCustomColumns.ImageOptions.Image")));
            btnSelectCustomColumns.Location = new System.Drawing.Point(39, 149);
            btnSelectCustomColumns.Name = "btnSelectCustomColumns";
            btnSelectCustomColumns.Size = new System.Drawing.Size(171, 44);
            btnSelectCustomColumns.TabIndex = 18;
            btnSelectCustomColumns.Text = "Select Columns";
            // 
            // rdCustomColumns
            // 
            rdCustomColumns.AutoSize = true;
            rdCustomColumns.Enabled = false;
            rdCustomColumns.Location = new System.Drawing.Point(10, 113);
            rdCustomColumns.Margin = new System.Windows.Forms.Padding(4);
            rdCustomColumns.Name = "rdCustomColumns";
            rdCustomColumns.Size = new System.Drawing.Size(193, 23);
            rdCustomColumns.TabIndex = 2;
            rdCustomColumns.Text = "Print Custom Columns";
            rdCustomColumns.UseVisualStyleBackColor = true;
            // 
            // rdUptoRecommendations
            // 
            rdUptoRecommendations.AutoSize = true;
            rdUptoRecommendations.Checked = true;
            rdUptoRecommendations.Enabled = false;
            rdUptoRecommendations.Location = new System.Drawing.Point(10, 39);
            rdUptoRecommendations.Margin = new System.Windows.Forms.Padding(4);
            rdUptoRecommendations.Name = "rdUptoRecommendations";
            rdUptoRecommendations.Size = new System.Drawing.Size(311, 23);
            rdUptoRecommendations.TabIndex = 0;
            rdUptoRecommendations.TabStop = true;
            rdUptoRecommendations.Text = "Print Columns up to Recommendations";
            rdUptoRecommendations.UseVisualStyleBackColor = true;
            // 
            // rdPrintAllColumns
            // 
            rdPrintAllColumns.AutoSize = true;
            rdPrintAllColumns.Enabled = false;
            rdPrintAllColumns.Location = new System.Drawing.Point(10, 76);
            rdPrintAllColumns.Margin = new System.Windows.Forms.Padding(4);
            rdPrintAllColumns.Name = "rdPrintAllColumns";
            rdPrintAllColumns.Size = new System.Drawing.Size(160, 23);
            rdPrintAllColumns.TabIndex = 1;
            rdPrintAllColumns.Text = "Print all Columns ";
            rdPrintAllColumns.UseVisualStyleBackColor = true;
            // 
            // groupControl43
            // 
            groupControl43.Controls.Add(optVerticalNumbering);
            groupControl43.Controls.Add(optHorizontalNumbering);
            groupControl43.Location = new System.Drawing.Point(4, 146);
            groupControl43.Margin = new System.Windows.Forms.Padding(4);
            groupControl43.Name = "groupControl43";
            groupControl43.Size = new System.Drawing.Size(380, 73);
            groupControl43.TabIndex = 12;
            groupControl43.Text = "Numbering columns";
            // 
            // optVerticalNumbering
            // 
            optVerticalNumbering.AutoSize = true;
            optVerticalNumbering.Checked = true;
            optVerticalNumbering.Location = new System.Drawing.Point(144, 39);
            optVerticalNumbering.Margin = new System.Windows.Forms.Padding(4);
            optVerticalNumbering.Name = "optVerticalNumbering";
            optVerticalNumbering.Size = new System.Drawing.Size(86, 23);
            optVerticalNumbering.TabIndex = 4;
            optVerticalNumbering.TabStop = true;
            optVerticalNumbering.Text = "Vertical";
            optVerticalNumbering.UseVisualStyleBackColor = true;
            // 
            // optHorizontalNumbering
            // 
            optHorizontalNumbering.AutoSize = true;
            optHorizontalNumbering.Location = new System.Drawing.Point(10, 39);
            optHorizontalNumbering.Margin = new System.Windows.Forms.Padding(4);
            optHorizontalNumbering.Name = "optHorizontalNumbering";
            optHorizontalNumbering.Size = new System.Drawing.Size(106, 23);
            optHorizontalNumbering.TabIndex = 3;
            optHorizontalNumbering.Text = "Horizontal";
            optHorizontalNumbering.UseVisualStyleBackColor = true;
            // 
            // groupControl42
            // 
            groupControl42.Controls.Add(optVerticalHeaders);
            groupControl42.Controls.Add(optHorizontalHeaders);
            groupControl42.Controls.Add(chkRepeatHeaders);
            groupControl42.Location = new System.Drawing.Point(4, 37);
            groupControl42.Margin = new System.Windows.Forms.Padding(4);
            groupControl42.Name = "groupControl42";
            groupControl42.Size = new System.Drawing.Size(380, 108);
            groupControl42.TabIndex = 11;
            groupControl42.Text = "Node Headers";
            // 
            // optVerticalHeaders
            // 
            optVerticalHeaders.AutoSize = true;
            optVerticalHeaders.Checked = true;
            optVerticalHeaders.Location = new System.Drawing.Point(144, 39);
            optVerticalHeaders.Margin = new System.Windows.Forms.Padding(4);
            optVerticalHeaders.Name = "optVerticalHeaders";
            optVerticalHeaders.Size = new System.Drawing.Size(86, 23);
            optVerticalHeaders.TabIndex = 1;
            optVerticalHeaders.TabStop = true;
            optVerticalHeaders.Text = "Vertical";
            optVerticalHeaders.UseVisualStyleBackColor = true;
            // 
            // optHorizontalHeaders
            // 
            optHorizontalHeaders.AutoSize = true;
            optHorizontalHeaders.Location = new System.Drawing.Point(10, 39);
            optHorizontalHeaders.Margin = new System.Windows.Forms.Padding(4);
            optHorizontalHeaders.Name = "optHorizontalHeaders";
            optHorizontalHeaders.Size = new System.Drawing.Size(106, 23);
            optHorizontalHeaders.TabIndex = 0;
            optHorizontalHeaders.Text = "Horizontal";
            optHorizontalHeaders.UseVisualStyleBackColor = true;
            // 
            // chkRepeatHeaders
            // 
            chkRepeatHeaders.AutoSize = true;
            chkRepeatHeaders.Checked = true;
            chkRepeatHeaders.CheckState = System.Windows.Forms.CheckState.Checked;
            chkRepeatHeaders.Location = new System.Drawing.Point(10, 76);
            chkRepeatHeaders.Margin = new System.Windows.Forms.Padding(4);
            chkRepeatHeaders.Name = "chkRepeatHeaders";
            chkRepeatHeaders.Size = new System.Drawing.Size(242, 23);
            chkRepeatHeaders.TabIndex = 2;
            chkRepeatHeaders.Text = "Repeat headers on each page";
            chkRepeatHeaders.UseVisualStyleBackColor = true;
            // 
            // groupControl39
            // 
            groupControl39.Controls.Add(treSections);
            groupControl39.Location = new System.Drawing.Point(429, 168);
            groupControl39.Margin = new System.Windows.Forms.Padding(4);
            groupControl39.Name = "groupControl39";
            groupControl39.Size = new System.Drawing.Size(394, 526);
            groupControl39.TabIndex = 9;
            groupControl39.Text = "Report sections";
            // 
            // treSections
            // 
            treSections.Location = new System.Drawing.Point(8, 44);
            treSections.Margin = new System.Windows.Forms.Padding(4);
            treSections.Name = "treSections";
            treSections.Size = new System.Drawing.Size(378, 460);
            treSections.TabIndex = 15;
            // 
            // groupControl40
            // 
            groupControl40.Controls.Add(trePSMProNodes);
            groupControl40.Controls.Add(chkSelectAllPSMProNodes);
            groupControl40.Location = new System.Drawing.Point(10, 168);
            groupControl40.Margin = new System.Windows.Forms.Padding(4);
            groupControl40.Name = "groupControl40";
            groupControl40.Size = new System.Drawing.Size(394, 526);
            groupControl40.TabIndex = 8;
            groupControl40.Text = "Nodes";
            groupControl40.Paint += new System.Windows.Forms.PaintEventHandler(groupControl40_Paint);
            // 
            // trePSMProNodes
            // 
            trePSMProNodes.CheckBoxes = true;
            trePSMProNodes.Location = new System.Drawing.Point(8, 44);
            trePSMProNodes.Margin = new System.Windows.Forms.Padding(4);
            trePSMProNodes.Name = "trePSMProNodes";
            trePSMProNodes.ShowPlusMinus = false;
            trePSMProNodes.ShowRootLines = false;
            trePSMProNodes.Size = new System.Drawing.Size(378, 419);
            trePSMProNodes.TabIndex = 5;
            trePSMProNodes.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(trePSMProNodes_AfterCheck);
            // 
            // chkSelectAllPSMProNodes
            // 
            chkSelectAllPSMProNodes.AutoSize = true;
            chkSelectAllPSMProNodes.Location = new System.Drawing.Point(8, 474);
            chkSelectAllPSMProNodes.Margin = new System.Windows.Forms.Padding(4);
            chkSelectAllPSMProNodes.Name = "chkSelectAllPSMProNodes";
            chkSelectAllPSMProNodes.Size = new System.Drawing.Size(100, 23);
            chkSelectAllPSMProNodes.TabIndex = 2;
            chkSelectAllPSMProNodes.Text = "Select All";
            chkSelectAllPSMProNodes.UseVisualStyleBackColor = true;
            chkSelectAllPSMProNodes.CheckedChanged += new System.EventHandler(chkSelectAllPSMProNodes_CheckedChanged);
            // 
            // groupControl41
            // 
            groupControl41.Controls.Add(lstPSMPro);
            groupControl41.Controls.Add(btnGeneratePSMProReport);
            groupControl41.Controls.Add(btnRemovePSMProStudy);
            groupControl41.Controls.Add(btnSelectPSMProStudy);
            groupControl41.Controls.Add(lblReportfilename);
            groupControl41.Controls.Add(txtReportfilename);
            groupControl41.Controls.Add(btnBrowse);
            groupControl41.Location = new System.Drawing.Point(10, 10);
            groupControl41.Name = "groupControl41";
            groupControl41.Size = new System.Drawing.Size(1248, 158);
            groupControl41.TabIndex = 7;
            groupControl41.Text = "Project File";
            // 
            // lstPSMPro
            // 
            lstPSMPro.BackColor = System.Drawing.Color.FromArgb(243, 247, 252);
            lstPSMPro.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lstPSMPro.FormattingEnabled = true;
            lstPSMPro.ItemHeight = 16;
            lstPSMPro.Location = new System.Drawing.Point(10, 113);
            lstPSMPro.Margin = new System.Windows.Forms.Padding(4);
            lstPSMPro.Name = "lstPSMPro";
            lstPSMPro.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            lstPSMPro.Size = new System.Drawing.Size(678, 29);
            lstPSMPro.TabIndex = 0;
            // 
            // btnGeneratePSMProReport
            // 
            btnGeneratePSMProReport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnGeneratePSMProReport.ImageOptions.Image")));
            btnGeneratePSMProReport.Location = new System.Drawing.Point(368, 44);
            btnGeneratePSMProReport.Name = "btnGeneratePSMProReport";
            btnGeneratePSMProReport.Size = new System.Drawing.Size(171, 44);
            btnGeneratePSMProReport.TabIndex = 17;
            btnGeneratePSMProReport.Text = "Generate Report";
            btnGeneratePSMProReport.Click += new System.EventHandler(btnGeneratePSMProReport_Click);
            // 
            // btnRemovePSMProStudy
            // 
            btnRemovePSMProStudy.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRemovePSMProStudy.ImageOptions.Image")));
            btnRemovePSMProStudy.Location = new System.Drawing.Point(189, 44);
            btnRemovePSMProStudy.Name = "btnRemovePSMProStudy";
            btnRemovePSMProStudy.Size = new System.Drawing.Size(171, 44);
            btnRemovePSMProStudy.TabIndex = 15;
            btnRemovePSMProStudy.Text = "Remove";
            btnRemovePSMProStudy.Click += new System.EventHandler(btnRemovePSMProStudy_Click);
            // 
            // btnSelectPSMProStudy
            // 
            btnSelectPSMProStudy.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectPSMProStudy.ImageOptions.Image")));
            btnSelectPSMProStudy.Location = new System.Drawing.Point(10, 44);
            btnSelectPSMProStudy.Name = "btnSelectPSMProStudy";
            btnSelectPSMProStudy.Size = new System.Drawing.Size(171, 44);
            btnSelectPSMProStudy.TabIndex = 14;
            btnSelectPSMProStudy.Text = "Add";
            btnSelectPSMProStudy.Click += new System.EventHandler(btnSelectPSMProStudy_Click);
            // 
            // lblReportfilename
            // 
            lblReportfilename.AutoSize = true;
            lblReportfilename.Location = new System.Drawing.Point(747, 82);
            lblReportfilename.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblReportfilename.Name = "lblReportfilename";
            lblReportfilename.Size = new System.Drawing.Size(121, 19);
            lblReportfilename.TabIndex = 75;
            lblReportfilename.Text = "Report filename";
            // 
            // txtReportfilename
            // 
            txtReportfilename.Location = new System.Drawing.Point(747, 113);
            txtReportfilename.Margin = new System.Windows.Forms.Padding(4);
            txtReportfilename.Name = "txtReportfilename";
            txtReportfilename.Size = new System.Drawing.Size(438, 27);
            txtReportfilename.TabIndex = 69;
            // 
            // btnBrowse
            // 
            btnBrowse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            btnBrowse.Image = (System.Drawing.Image)resources.GetObject("btnBrowse.Image");
            btnBrowse.Location = new System.Drawing.Point(1186, 111);
            btnBrowse.Margin = new System.Windows.Forms.Padding(0);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new System.Drawing.Size(45, 32);
            btnBrowse.TabIndex = 70;
            btnBrowse.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            btnBrowse.UseVisualStyleBackColor = true;
            btnBrowse.Click += new System.EventHandler(btnBrowse_Click);
            // 
            // xtraTabPage19
            // 
            xtraTabPage19.Controls.Add(pgPSMProReportOptions);
            xtraTabPage19.Name = "xtraTabPage19";
            xtraTabPage19.Size = new System.Drawing.Size(1274, 828);
            xtraTabPage19.Text = "Report Options";
            // 
            // pgPSMProReportOptions
            // 
            pgPSMProReportOptions.Location = new System.Drawing.Point(10, 10);
            pgPSMProReportOptions.Name = "pgPSMProReportOptions";
            pgPSMProReportOptions.SelectedTabPage = pgPSMProCoverpage;
            pgPSMProReportOptions.Size = new System.Drawing.Size(1248, 618);
            pgPSMProReportOptions.TabIndex = 19;
            pgPSMProReportOptions.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabPage9, pgPSMProOptions, pgPSMProCoverpage, pgPSMProRM });
            // 
            // pgPSMProCoverpage
            // 
            pgPSMProCoverpage.Controls.Add(ddlCoverPageFontSize);
            pgPSMProCoverpage.Controls.Add(label43);
            pgPSMProCoverpage.Controls.Add(lblCoverPageFontSize);
            pgPSMProCoverpage.Controls.Add(label44);
            pgPSMProCoverpage.Controls.Add(btnLogo);
            pgPSMProCoverpage.Controls.Add(label42);
            pgPSMProCoverpage.Controls.Add(label41);
            pgPSMProCoverpage.Controls.Add(txtPSMProCustomLogo);
            pgPSMProCoverpage.Controls.Add(chkPSMProIncludeDisclaimer);
            pgPSMProCoverpage.Controls.Add(txtPSMProPreparedBy);
            pgPSMProCoverpage.Controls.Add(txtPSMProCoverpage);
            pgPSMProCoverpage.Controls.Add(txtPSMProClientname);
            pgPSMProCoverpage.Margin = new System.Windows.Forms.Padding(4);
            pgPSMProCoverpage.Name = "pgPSMProCoverpage";
            pgPSMProCoverpage.Size = new System.Drawing.Size(1246, 587);
            pgPSMProCoverpage.Text = "Cover Page";
            // 
            // ddlCoverPageFontSize
            // 
            ddlCoverPageFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ddlCoverPageFontSize.FormattingEnabled = true;
            ddlCoverPageFontSize.Location = new System.Drawing.Point(964, 339);
            ddlCoverPageFontSize.Margin = new System.Windows.Forms.Padding(4);
            ddlCoverPageFontSize.Name = "ddlCoverPageFontSize";
            ddlCoverPageFontSize.Size = new System.Drawing.Size(260, 27);
            ddlCoverPageFontSize.TabIndex = 86;
            // 
            // label43
            // 
            label43.AutoSize = true;
            label43.Location = new System.Drawing.Point(10, 10);
            label43.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label43.Name = "label43";
            label43.Size = new System.Drawing.Size(171, 19);
            label43.TabIndex = 68;
            label43.Text = "Cover page description";
            // 
            // lblCoverPageFontSize
            // 
            lblCoverPageFontSize.AutoSize = true;
            lblCoverPageFontSize.Location = new System.Drawing.Point(960, 308);
            lblCoverPageFontSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblCoverPageFontSize.Name = "lblCoverPageFontSize";
            lblCoverPageFontSize.Size = new System.Drawing.Size(183, 19);
            lblCoverPageFontSize.TabIndex = 85;
            lblCoverPageFontSize.Text = "Font Size for Cover page";
            // 
            // label44
            // 
            label44.AutoSize = true;
            label44.Location = new System.Drawing.Point(10, 308);
            label44.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label44.Name = "label44";
            label44.Size = new System.Drawing.Size(99, 19);
            label44.TabIndex = 69;
            label44.Text = "Custom logo";
            // 
            // btnLogo
            // 
            btnLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            btnLogo.Enabled = false;
            btnLogo.Image = (System.Drawing.Image)resources.GetObject("btnLogo.Image");
            btnLogo.Location = new System.Drawing.Point(562, 339);
            btnLogo.Margin = new System.Windows.Forms.Padding(4);
            btnLogo.Name = "btnLogo";
            btnLogo.Size = new System.Drawing.Size(45, 32);
            btnLogo.TabIndex = 69;
            btnLogo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            btnLogo.UseVisualStyleBackColor = true;
            // 
            // label42
            // 
            label42.AutoSize = true;
            label42.Location = new System.Drawing.Point(10, 418);
            label42.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label42.Name = "label42";
            label42.Size = new System.Drawing.Size(93, 19);
            label42.TabIndex = 70;
            label42.Text = "Client name";
            // 
            // label41
            // 
            label41.AutoSize = true;
            label41.Location = new System.Drawing.Point(10, 491);
            label41.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label41.Name = "label41";
            label41.Size = new System.Drawing.Size(94, 19);
            label41.TabIndex = 71;
            label41.Text = "Prepared by";
            // 
            // txtPSMProCustomLogo
            // 
            txtPSMProCustomLogo.Enabled = false;
            txtPSMProCustomLogo.Location = new System.Drawing.Point(10, 339);
            txtPSMProCustomLogo.Margin = new System.Windows.Forms.Padding(4);
            txtPSMProCustomLogo.Name = "txtPSMProCustomLogo";
            txtPSMProCustomLogo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            txtPSMProCustomLogo.Size = new System.Drawing.Size(550, 27);
            txtPSMProCustomLogo.TabIndex = 1;
            // 
            // chkPSMProIncludeDisclaimer
            // 
            chkPSMProIncludeDisclaimer.AutoSize = true;
            chkPSMProIncludeDisclaimer.Enabled = false;
            chkPSMProIncludeDisclaimer.Location = new System.Drawing.Point(10, 381);
            chkPSMProIncludeDisclaimer.Margin = new System.Windows.Forms.Padding(4);
            chkPSMProIncludeDisclaimer.Name = "chkPSMProIncludeDisclaimer";
            chkPSMProIncludeDisclaimer.Size = new System.Drawing.Size(108, 23);
            chkPSMProIncludeDisclaimer.TabIndex = 72;
            chkPSMProIncludeDisclaimer.Text = "Disclaimer";
            chkPSMProIncludeDisclaimer.UseVisualStyleBackColor = true;
            // 
            // txtPSMProPreparedBy
            // 
            txtPSMProPreparedBy.Enabled = false;
            txtPSMProPreparedBy.Location = new System.Drawing.Point(10, 522);
            txtPSMProPreparedBy.Margin = new System.Windows.Forms.Padding(4);
            txtPSMProPreparedBy.Name = "txtPSMProPreparedBy";
            txtPSMProPreparedBy.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            txtPSMProPreparedBy.Size = new System.Drawing.Size(1214, 27);
            txtPSMProPreparedBy.TabIndex = 4;
            // 
            // txtPSMProCoverpage
            // 
            txtPSMProCoverpage.Location = new System.Drawing.Point(10, 41);
            txtPSMProCoverpage.Margin = new System.Windows.Forms.Padding(4);
            txtPSMProCoverpage.Multiline = true;
            txtPSMProCoverpage.Name = "txtPSMProCoverpage";
            txtPSMProCoverpage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            txtPSMProCoverpage.Size = new System.Drawing.Size(1214, 260);
            txtPSMProCoverpage.TabIndex = 0;
            // 
            // txtPSMProClientname
            // 
            txtPSMProClientname.Enabled = false;
            txtPSMProClientname.Location = new System.Drawing.Point(10, 450);
            txtPSMProClientname.Margin = new System.Windows.Forms.Padding(4);
            txtPSMProClientname.Name = "txtPSMProClientname";
            txtPSMProClientname.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            txtPSMProClientname.Size = new System.Drawing.Size(1214, 27);
            txtPSMProClientname.TabIndex = 3;
            // 
            // xtraTabPage9
            // 
            xtraTabPage9.Controls.Add(pnlioAuditor);
            xtraTabPage9.Controls.Add(chkCoverpage);
            xtraTabPage9.Controls.Add(pnlPHAGlobal);
            xtraTabPage9.Controls.Add(chkPageNumberEveryPage);
            xtraTabPage9.Controls.Add(chkProjectDescription);
            xtraTabPage9.Controls.Add(chkPageNumberTOC);
            xtraTabPage9.Controls.Add(chkExecutiveSummary);
            xtraTabPage9.Controls.Add(chkTeamAttendance);
            xtraTabPage9.Controls.Add(chkShowHiddenCols);
            xtraTabPage9.Controls.Add(chkAppendices);
            xtraTabPage9.Name = "xtraTabPage9";
            xtraTabPage9.Size = new System.Drawing.Size(1246, 587);
            xtraTabPage9.Text = "Include the following";
            // 
            // pnlioAuditor
            // 
            pnlioAuditor.Controls.Add(chkAuditTeamByMember);
            pnlioAuditor.Controls.Add(chkDetailedFinding);
            pnlioAuditor.Controls.Add(chkAuditTeamByProtocol);
            pnlioAuditor.Controls.Add(chkFindingSummary);
            pnlioAuditor.Location = new System.Drawing.Point(426, -10);
            pnlioAuditor.Margin = new System.Windows.Forms.Padding(4);
            pnlioAuditor.Name = "pnlioAuditor";
            pnlioAuditor.Size = new System.Drawing.Size(333, 232);
            pnlioAuditor.TabIndex = 20;
            pnlioAuditor.Visible = false;
            // 
            // chkAuditTeamByMember
            // 
            chkAuditTeamByMember.AutoSize = true;
            chkAuditTeamByMember.Location = new System.Drawing.Point(24, 19);
            chkAuditTeamByMember.Margin = new System.Windows.Forms.Padding(4);
            chkAuditTeamByMember.Name = "chkAuditTeamByMember";
            chkAuditTeamByMember.Size = new System.Drawing.Size(202, 23);
            chkAuditTeamByMember.TabIndex = 13;
            chkAuditTeamByMember.Text = "Audit Team by Member";
            chkAuditTeamByMember.UseVisualStyleBackColor = true;
            chkAuditTeamByMember.CheckedChanged += new System.EventHandler(chkAuditTeamByMember_CheckedChanged);
            // 
            // chkDetailedFinding
            // 
            chkDetailedFinding.AutoSize = true;
            chkDetailedFinding.Location = new System.Drawing.Point(24, 133);
            chkDetailedFinding.Margin = new System.Windows.Forms.Padding(4);
            chkDetailedFinding.Name = "chkDetailedFinding";
            chkDetailedFinding.Size = new System.Drawing.Size(156, 23);
            chkDetailedFinding.TabIndex = 16;
            chkDetailedFinding.Text = "Detailed Findings";
            chkDetailedFinding.UseVisualStyleBackColor = true;
            chkDetailedFinding.CheckedChanged += new System.EventHandler(chkDetailedFinding_CheckedChanged);
            // 
            // chkAuditTeamByProtocol
            // 
            chkAuditTeamByProtocol.AutoSize = true;
            chkAuditTeamByProtocol.Location = new System.Drawing.Point(24, 57);
            chkAuditTeamByProtocol.Margin = new System.Windows.Forms.Padding(4);
            chkAuditTeamByProtocol.Name = "chkAuditTeamByProtocol";
            chkAuditTeamByProtocol.Size = new System.Drawing.Size(203, 23);
            chkAuditTeamByProtocol.TabIndex = 14;
            chkAuditTeamByProtocol.Text = "Audit Team by Protocol";
            chkAuditTeamByProtocol.UseVisualStyleBackColor = true;
            chkAuditTeamByProtocol.CheckedChanged += new System.EventHandler(chkAuditTeamByProtocol_CheckedChanged);
            // 
            // chkFindingSummary
            // 
            chkFindingSummary.AutoSize = true;
            chkFindingSummary.Location = new System.Drawing.Point(24, 95);
            chkFindingSummary.Margin = new System.Windows.Forms.Padding(4);
            chkFindingSummary.Name = "chkFindingSummary";
            chkFindingSummary.Size = new System.Drawing.Size(160, 23);
            chkFindingSummary.TabIndex = 15;
            chkFindingSummary.Text = "Finding Summary";
            chkFindingSummary.UseVisualStyleBackColor = true;
            chkFindingSummary.CheckedChanged += new System.EventHandler(chkFindingSummary_CheckedChanged);
            // 
            // chkCoverpage
            // 
            chkCoverpage.AutoSize = true;
            chkCoverpage.Location = new System.Drawing.Point(10, 10);
            chkCoverpage.Margin = new System.Windows.Forms.Padding(4);
            chkCoverpage.Name = "chkCoverpage";
            chkCoverpage.Size = new System.Drawing.Size(115, 23);
            chkCoverpage.TabIndex = 0;
            chkCoverpage.Text = "Cover page";
            chkCoverpage.UseVisualStyleBackColor = true;
            chkCoverpage.CheckedChanged += new System.EventHandler(chkCoverpage_CheckedChanged);
            // 
            // pnlPHAGlobal
            // 
            pnlPHAGlobal.Controls.Add(btnColumnsforSummaryRec);
            pnlPHAGlobal.Controls.Add(chkColumnsforRecommendationSummary);
            pnlPHAGlobal.Controls.Add(chkPI);
            pnlPHAGlobal.Controls.Add(chkMOC);
            pnlPHAGlobal.Controls.Add(chkRM);
            pnlPHAGlobal.Controls.Add(chkItemswithRecommendations);
            pnlPHAGlobal.Controls.Add(chkPSMProNodeSummary);
            pnlPHAGlobal.Controls.Add(chkRecommendationsSummary);
            pnlPHAGlobal.Location = new System.Drawing.Point(426, 1);
            pnlPHAGlobal.Margin = new System.Windows.Forms.Padding(4);
            pnlPHAGlobal.Name = "pnlPHAGlobal";
            pnlPHAGlobal.Size = new System.Drawing.Size(548, 300);
            pnlPHAGlobal.TabIndex = 18;
            pnlPHAGlobal.Visible = false;
            // 
            // btnColumnsforSummaryRec
            // 
            btnColumnsforSummaryRec.Enabled = false;
            btnColumnsforSummaryRec.Location = new System.Drawing.Point(50, 251);
            btnColumnsforSummaryRec.Margin = new System.Windows.Forms.Padding(4);
            btnColumnsforSummaryRec.Name = "btnColumnsforSummaryRec";
            btnColumnsforSummaryRec.Size = new System.Drawing.Size(298, 42);
            btnColumnsforSummaryRec.TabIndex = 17;
            btnColumnsforSummaryRec.Text = "Select Columns";
            btnColumnsforSummaryRec.UseVisualStyleBackColor = true;
            // 
            // chkColumnsforRecommendationSummary
            // 
            chkColumnsforRecommendationSummary.AutoSize = true;
            chkColumnsforRecommendationSummary.Enabled = false;
            chkColumnsforRecommendationSummary.Location = new System.Drawing.Point(50, 222);
            chkColumnsforRecommendationSummary.Margin = new System.Windows.Forms.Padding(4);
            chkColumnsforRecommendationSummary.Name = "chkColumnsforRecommendationSummary";
            chkColumnsforRecommendationSummary.Size = new System.Drawing.Size(408, 23);
            chkColumnsforRecommendationSummary.TabIndex = 12;
            chkColumnsforRecommendationSummary.Text = "Custom Columns for Summary of Recommendations";
            chkColumnsforRecommendationSummary.UseVisualStyleBackColor = true;
            // 
            // chkPI
            // 
            chkPI.AutoSize = true;
            chkPI.Location = new System.Drawing.Point(24, 10);
            chkPI.Margin = new System.Windows.Forms.Padding(4);
            chkPI.Name = "chkPI";
            chkPI.Size = new System.Drawing.Size(177, 23);
            chkPI.TabIndex = 2;
            chkPI.Text = "Past Incident review";
            chkPI.UseVisualStyleBackColor = true;
            chkPI.CheckedChanged += new System.EventHandler(chkPI_CheckedChanged);
            // 
            // chkMOC
            // 
            chkMOC.AutoSize = true;
            chkMOC.Location = new System.Drawing.Point(24, 48);
            chkMOC.Margin = new System.Windows.Forms.Padding(4);
            chkMOC.Name = "chkMOC";
            chkMOC.Size = new System.Drawing.Size(120, 23);
            chkMOC.TabIndex = 3;
            chkMOC.Text = "MOC review";
            chkMOC.UseVisualStyleBackColor = true;
            chkMOC.CheckedChanged += new System.EventHandler(chkMOC_CheckedChanged);
            // 
            // chkRM
            // 
            chkRM.AutoSize = true;
            chkRM.Location = new System.Drawing.Point(24, 86);
            chkRM.Margin = new System.Windows.Forms.Padding(4);
            chkRM.Name = "chkRM";
            chkRM.Size = new System.Drawing.Size(112, 23);
            chkRM.TabIndex = 4;
            chkRM.Text = "Risk Matrix";
            chkRM.UseVisualStyleBackColor = true;
            chkRM.CheckedChanged += new System.EventHandler(chkRM_CheckedChanged);
            // 
            // chkItemswithRecommendations
            // 
            chkItemswithRecommendations.AutoSize = true;
            chkItemswithRecommendations.Enabled = false;
            chkItemswithRecommendations.Location = new System.Drawing.Point(50, 191);
            chkItemswithRecommendations.Margin = new System.Windows.Forms.Padding(4);
            chkItemswithRecommendations.Name = "chkItemswithRecommendations";
            chkItemswithRecommendations.Size = new System.Drawing.Size(245, 23);
            chkItemswithRecommendations.TabIndex = 11;
            chkItemswithRecommendations.Text = "Items with Recommendations";
            chkItemswithRecommendations.UseVisualStyleBackColor = true;
            // 
            // chkPSMProNodeSummary
            // 
            chkPSMProNodeSummary.AutoSize = true;
            chkPSMProNodeSummary.Location = new System.Drawing.Point(24, 124);
            chkPSMProNodeSummary.Margin = new System.Windows.Forms.Padding(4);
            chkPSMProNodeSummary.Name = "chkPSMProNodeSummary";
            chkPSMProNodeSummary.Size = new System.Drawing.Size(145, 23);
            chkPSMProNodeSummary.TabIndex = 9;
            chkPSMProNodeSummary.Text = "Node Summary";
            chkPSMProNodeSummary.UseVisualStyleBackColor = true;
            chkPSMProNodeSummary.CheckedChanged += new System.EventHandler(chkPSMProNodeSummary_CheckedChanged);
            // 
            // chkRecommendationsSummary
            // 
            chkRecommendationsSummary.AutoSize = true;
            chkRecommendationsSummary.Enabled = false;
            chkRecommendationsSummary.Location = new System.Drawing.Point(24, 162);
            chkRecommendationsSummary.Margin = new System.Windows.Forms.Padding(4);
            chkRecommendationsSummary.Name = "chkRecommendationsSummary";
            chkRecommendationsSummary.Size = new System.Drawing.Size(257, 23);
            chkRecommendationsSummary.TabIndex = 10;
            chkRecommendationsSummary.Text = "Summary of Recommendations";
            chkRecommendationsSummary.UseVisualStyleBackColor = true;
            // 
            // chkPageNumberEveryPage
            // 
            chkPageNumberEveryPage.AutoSize = true;
            chkPageNumberEveryPage.Checked = true;
            chkPageNumberEveryPage.CheckState = System.Windows.Forms.CheckState.Checked;
            chkPageNumberEveryPage.Location = new System.Drawing.Point(10, 266);
            chkPageNumberEveryPage.Margin = new System.Windows.Forms.Padding(4);
            chkPageNumberEveryPage.Name = "chkPageNumberEveryPage";
            chkPageNumberEveryPage.Size = new System.Drawing.Size(228, 23);
            chkPageNumberEveryPage.TabIndex = 19;
            chkPageNumberEveryPage.Text = "Page number on each page";
            chkPageNumberEveryPage.UseVisualStyleBackColor = true;
            // 
            // chkProjectDescription
            // 
            chkProjectDescription.AutoSize = true;
            chkProjectDescription.Location = new System.Drawing.Point(10, 48);
            chkProjectDescription.Margin = new System.Windows.Forms.Padding(4);
            chkProjectDescription.Name = "chkProjectDescription";
            chkProjectDescription.Size = new System.Drawing.Size(166, 23);
            chkProjectDescription.TabIndex = 1;
            chkProjectDescription.Text = "Project description";
            chkProjectDescription.UseVisualStyleBackColor = true;
            chkProjectDescription.CheckedChanged += new System.EventHandler(chkProjectDescription_CheckedChanged);
            // 
            // chkPageNumberTOC
            // 
            chkPageNumberTOC.AutoSize = true;
            chkPageNumberTOC.Checked = true;
            chkPageNumberTOC.CheckState = System.Windows.Forms.CheckState.Checked;
            chkPageNumberTOC.Location = new System.Drawing.Point(10, 229);
            chkPageNumberTOC.Margin = new System.Windows.Forms.Padding(4);
            chkPageNumberTOC.Name = "chkPageNumberTOC";
            chkPageNumberTOC.Size = new System.Drawing.Size(277, 23);
            chkPageNumberTOC.TabIndex = 12;
            chkPageNumberTOC.Text = "Page number in Table of Contents";
            chkPageNumberTOC.UseVisualStyleBackColor = true;
            // 
            // chkExecutiveSummary
            // 
            chkExecutiveSummary.AutoSize = true;
            chkExecutiveSummary.Enabled = false;
            chkExecutiveSummary.Location = new System.Drawing.Point(10, 82);
            chkExecutiveSummary.Margin = new System.Windows.Forms.Padding(4);
            chkExecutiveSummary.Name = "chkExecutiveSummary";
            chkExecutiveSummary.Size = new System.Drawing.Size(174, 23);
            chkExecutiveSummary.TabIndex = 5;
            chkExecutiveSummary.Text = "Executive Summary";
            chkExecutiveSummary.UseVisualStyleBackColor = true;
            // 
            // chkTeamAttendance
            // 
            chkTeamAttendance.AutoSize = true;
            chkTeamAttendance.Enabled = false;
            chkTeamAttendance.Location = new System.Drawing.Point(10, 156);
            chkTeamAttendance.Margin = new System.Windows.Forms.Padding(4);
            chkTeamAttendance.Name = "chkTeamAttendance";
            chkTeamAttendance.Size = new System.Drawing.Size(159, 23);
            chkTeamAttendance.TabIndex = 8;
            chkTeamAttendance.Text = "Team Attendance";
            chkTeamAttendance.UseVisualStyleBackColor = true;
            // 
            // chkShowHiddenCols
            // 
            chkShowHiddenCols.AutoSize = true;
            chkShowHiddenCols.Checked = true;
            chkShowHiddenCols.CheckState = System.Windows.Forms.CheckState.Checked;
            chkShowHiddenCols.Enabled = false;
            chkShowHiddenCols.Location = new System.Drawing.Point(10, 193);
            chkShowHiddenCols.Margin = new System.Windows.Forms.Padding(4);
            chkShowHiddenCols.Name = "chkShowHiddenCols";
            chkShowHiddenCols.Size = new System.Drawing.Size(196, 23);
            chkShowHiddenCols.TabIndex = 6;
            chkShowHiddenCols.Text = "Show Hidden Columns";
            chkShowHiddenCols.UseVisualStyleBackColor = true;
            // 
            // chkAppendices
            // 
            chkAppendices.AutoSize = true;
            chkAppendices.Enabled = false;
            chkAppendices.Location = new System.Drawing.Point(10, 120);
            chkAppendices.Margin = new System.Windows.Forms.Padding(4);
            chkAppendices.Name = "chkAppendices";
            chkAppendices.Size = new System.Drawing.Size(116, 23);
            chkAppendices.TabIndex = 7;
            chkAppendices.Text = "Appendices";
            chkAppendices.UseVisualStyleBackColor = true;
            // 
            // pgPSMProOptions
            // 
            pgPSMProOptions.Controls.Add(groupControl46);
            pgPSMProOptions.Margin = new System.Windows.Forms.Padding(4);
            pgPSMProOptions.Name = "pgPSMProOptions";
            pgPSMProOptions.Size = new System.Drawing.Size(1246, 587);
            pgPSMProOptions.Text = "Options";
            // 
            // groupControl46
            // 
            groupControl46.Controls.Add(ddlTOCFontSize);
            groupControl46.Controls.Add(ddPapersize);
            groupControl46.Controls.Add(lblTOCFontSize);
            groupControl46.Controls.Add(lblPapersize);
            groupControl46.Controls.Add(ddlCustomFontSize);
            groupControl46.Controls.Add(pnlLayout);
            groupControl46.Controls.Add(chkUseNodeFontSize);
            groupControl46.Controls.Add(pnlCustom);
            groupControl46.Controls.Add(lblFontSize);
            groupControl46.Controls.Add(lblFonts);
            groupControl46.Controls.Add(ddlCustomFont);
            groupControl46.Controls.Add(chkUseNodeFont);
            groupControl46.Location = new System.Drawing.Point(3, 3);
            groupControl46.Margin = new System.Windows.Forms.Padding(4);
            groupControl46.Name = "groupControl46";
            groupControl46.Size = new System.Drawing.Size(566, 494);
            groupControl46.TabIndex = 15;
            groupControl46.Text = "Paper options";
            // 
            // ddlTOCFontSize
            // 
            ddlTOCFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ddlTOCFontSize.Enabled = false;
            ddlTOCFontSize.FormattingEnabled = true;
            ddlTOCFontSize.Location = new System.Drawing.Point(10, 436);
            ddlTOCFontSize.Margin = new System.Windows.Forms.Padding(4);
            ddlTOCFontSize.Name = "ddlTOCFontSize";
            ddlTOCFontSize.Size = new System.Drawing.Size(364, 27);
            ddlTOCFontSize.TabIndex = 84;
            // 
            // ddPapersize
            // 
            ddPapersize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ddPapersize.FormattingEnabled = true;
            ddPapersize.Location = new System.Drawing.Point(10, 70);
            ddPapersize.Margin = new System.Windows.Forms.Padding(4);
            ddPapersize.Name = "ddPapersize";
            ddPapersize.Size = new System.Drawing.Size(366, 27);
            ddPapersize.TabIndex = 10;
            // 
            // lblTOCFontSize
            // 
            lblTOCFontSize.AutoSize = true;
            lblTOCFontSize.Enabled = false;
            lblTOCFontSize.Location = new System.Drawing.Point(10, 405);
            lblTOCFontSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblTOCFontSize.Name = "lblTOCFontSize";
            lblTOCFontSize.Size = new System.Drawing.Size(228, 19);
            lblTOCFontSize.TabIndex = 83;
            lblTOCFontSize.Text = "Font Size for Table of Contents";
            // 
            // lblPapersize
            // 
            lblPapersize.AutoSize = true;
            lblPapersize.Location = new System.Drawing.Point(10, 39);
            lblPapersize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblPapersize.Name = "lblPapersize";
            lblPapersize.Size = new System.Drawing.Size(80, 19);
            lblPapersize.TabIndex = 9;
            lblPapersize.Text = "Paper size";
            // 
            // ddlCustomFontSize
            // 
            ddlCustomFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ddlCustomFontSize.Enabled = false;
            ddlCustomFontSize.FormattingEnabled = true;
            ddlCustomFontSize.Location = new System.Drawing.Point(10, 362);
            ddlCustomFontSize.Margin = new System.Windows.Forms.Padding(4);
            ddlCustomFontSize.Name = "ddlCustomFontSize";
            ddlCustomFontSize.Size = new System.Drawing.Size(364, 27);
            ddlCustomFontSize.TabIndex = 18;
            // 
            // pnlLayout
            // 
            pnlLayout.Controls.Add(lblLayout);
            pnlLayout.Controls.Add(optPortrait);
            pnlLayout.Controls.Add(optLandscape);
            pnlLayout.Location = new System.Drawing.Point(10, 113);
            pnlLayout.Margin = new System.Windows.Forms.Padding(4);
            pnlLayout.Name = "pnlLayout";
            pnlLayout.Size = new System.Drawing.Size(381, 61);
            pnlLayout.TabIndex = 82;
            // 
            // lblLayout
            // 
            lblLayout.AutoSize = true;
            lblLayout.Location = new System.Drawing.Point(21, 10);
            lblLayout.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblLayout.Name = "lblLayout";
            lblLayout.Size = new System.Drawing.Size(56, 19);
            lblLayout.TabIndex = 73;
            lblLayout.Text = "Layout";
            // 
            // optPortrait
            // 
            optPortrait.AutoSize = true;
            optPortrait.Location = new System.Drawing.Point(237, 32);
            optPortrait.Margin = new System.Windows.Forms.Padding(4);
            optPortrait.Name = "optPortrait";
            optPortrait.Size = new System.Drawing.Size(86, 23);
            optPortrait.TabIndex = 14;
            optPortrait.Text = "Portrait";
            optPortrait.UseVisualStyleBackColor = true;
            // 
            // optLandscape
            // 
            optLandscape.AutoSize = true;
            optLandscape.Checked = true;
            optLandscape.Location = new System.Drawing.Point(21, 32);
            optLandscape.Margin = new System.Windows.Forms.Padding(4);
            optLandscape.Name = "optLandscape";
            optLandscape.Size = new System.Drawing.Size(107, 23);
            optLandscape.TabIndex = 13;
            optLandscape.TabStop = true;
            optLandscape.Text = "Landscape";
            optLandscape.UseVisualStyleBackColor = true;
            // 
            // chkUseNodeFontSize
            // 
            chkUseNodeFontSize.AutoSize = true;
            chkUseNodeFontSize.Checked = true;
            chkUseNodeFontSize.CheckState = System.Windows.Forms.CheckState.Checked;
            chkUseNodeFontSize.Enabled = false;
            chkUseNodeFontSize.Location = new System.Drawing.Point(10, 326);
            chkUseNodeFontSize.Margin = new System.Windows.Forms.Padding(4);
            chkUseNodeFontSize.Name = "chkUseNodeFontSize";
            chkUseNodeFontSize.Size = new System.Drawing.Size(177, 23);
            chkUseNodeFontSize.TabIndex = 17;
            chkUseNodeFontSize.Text = "Use Node's font size";
            chkUseNodeFontSize.UseVisualStyleBackColor = true;
            // 
            // pnlCustom
            // 
            pnlCustom.Controls.Add(nbrPaperHeight);
            pnlCustom.Controls.Add(lblPaperWidth);
            pnlCustom.Controls.Add(lblPaperHeight);
            pnlCustom.Controls.Add(nbrPaperWidth);
            pnlCustom.Location = new System.Drawing.Point(10, 113);
            pnlCustom.Margin = new System.Windows.Forms.Padding(4);
            pnlCustom.Name = "pnlCustom";
            pnlCustom.Size = new System.Drawing.Size(380, 80);
            pnlCustom.TabIndex = 81;
            pnlCustom.Visible = false;
            // 
            // nbrPaperHeight
            // 
            nbrPaperHeight.Location = new System.Drawing.Point(204, 32);
            nbrPaperHeight.Margin = new System.Windows.Forms.Padding(4);
            nbrPaperHeight.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            nbrPaperHeight.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            nbrPaperHeight.Name = "nbrPaperHeight";
            nbrPaperHeight.Size = new System.Drawing.Size(135, 27);
            nbrPaperHeight.TabIndex = 12;
            nbrPaperHeight.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // lblPaperWidth
            // 
            lblPaperWidth.AutoSize = true;
            lblPaperWidth.Location = new System.Drawing.Point(21, 10);
            lblPaperWidth.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblPaperWidth.Name = "lblPaperWidth";
            lblPaperWidth.Size = new System.Drawing.Size(50, 19);
            lblPaperWidth.TabIndex = 71;
            lblPaperWidth.Text = "Width";
            // 
            // lblPaperHeight
            // 
            lblPaperHeight.AutoSize = true;
            lblPaperHeight.Location = new System.Drawing.Point(200, 10);
            lblPaperHeight.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblPaperHeight.Name = "lblPaperHeight";
            lblPaperHeight.Size = new System.Drawing.Size(55, 19);
            lblPaperHeight.TabIndex = 72;
            lblPaperHeight.Text = "Height";
            // 
            // nbrPaperWidth
            // 
            nbrPaperWidth.Location = new System.Drawing.Point(22, 32);
            nbrPaperWidth.Margin = new System.Windows.Forms.Padding(4);
            nbrPaperWidth.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            nbrPaperWidth.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            nbrPaperWidth.Name = "nbrPaperWidth";
            nbrPaperWidth.Size = new System.Drawing.Size(135, 27);
            nbrPaperWidth.TabIndex = 11;
            nbrPaperWidth.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // lblFontSize
            // 
            lblFontSize.AutoSize = true;
            lblFontSize.Location = new System.Drawing.Point(10, 294);
            lblFontSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblFontSize.Name = "lblFontSize";
            lblFontSize.Size = new System.Drawing.Size(73, 19);
            lblFontSize.TabIndex = 80;
            lblFontSize.Text = "Font Size";
            // 
            // lblFonts
            // 
            lblFonts.AutoSize = true;
            lblFonts.Location = new System.Drawing.Point(10, 186);
            lblFonts.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblFonts.Name = "lblFonts";
            lblFonts.Size = new System.Drawing.Size(40, 19);
            lblFonts.TabIndex = 75;
            lblFonts.Text = "Font";
            // 
            // ddlCustomFont
            // 
            ddlCustomFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ddlCustomFont.Enabled = false;
            ddlCustomFont.FormattingEnabled = true;
            ddlCustomFont.Items.AddRange(new object[] { "Landscape", "Portrait" });
            ddlCustomFont.Location = new System.Drawing.Point(10, 253);
            ddlCustomFont.Margin = new System.Windows.Forms.Padding(4);
            ddlCustomFont.Name = "ddlCustomFont";
            ddlCustomFont.Size = new System.Drawing.Size(364, 27);
            ddlCustomFont.TabIndex = 16;
            // 
            // chkUseNodeFont
            // 
            chkUseNodeFont.AutoSize = true;
            chkUseNodeFont.Checked = true;
            chkUseNodeFont.CheckState = System.Windows.Forms.CheckState.Checked;
        }
    }
}

/*
 * Sets layout, default selections and event handlers for the report-option controls, advertisement
 * panels, dialogs, background workers and timer.
 */
using DevExpress.Utils;
using calnoVio.ioAdvertise;
using ioAuditorReportGenerator;
using zalneTec;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;


namespace WinFormReport.lanneTec
{
    public partial class lanneTecMainForm
    {
        /// <summary>
        /// Every control field must already be constructed before this runs, because it only
        /// assigns properties to them.
        /// </summary>
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(lanneTecMainForm));
            // 
            // rbtnScLogo
            // 
            this.rbtnScLogo.TabIndex = 0;
            this.rbtnScLogo.TabStop = true;
            this.rbtnScLogo.Text = "Logo in Selected File or Default";
            this.rbtnScLogo.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox3.Controls.Add(this.grpFormat);
            this.groupBox3.Controls.Add(this.chkTolerance);
            this.groupBox3.Location = new System.Drawing.Point(30, 396);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox3.Size = new System.Drawing.Size(345, 246);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Pressure Drop Report Accuracy";
            // 
            // grpFormat
            // 
            this.grpFormat.Controls.Add(this.rbtnFormat000);
            this.grpFormat.Controls.Add(this.rbtnFormat00);
            this.grpFormat.Controls.Add(this.rbtnFormat0);
            this.grpFormat.Enabled = false;
            this.grpFormat.Location = new System.Drawing.Point(22, 72);
            this.grpFormat.Margin = new System.Windows.Forms.Padding(4);
            this.grpFormat.Name = "grpFormat";
            this.grpFormat.Padding = new System.Windows.Forms.Padding(4);
            this.grpFormat.Size = new System.Drawing.Size(288, 148);
            this.grpFormat.TabIndex = 2;
            this.grpFormat.TabStop = false;
            this.grpFormat.Text = "Format";
            // 
            // rbtnFormat000
            // 
            this.rbtnFormat000.AutoSize = true;
            this.rbtnFormat000.Location = new System.Drawing.Point(24, 108);
            this.rbtnFormat000.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnFormat000.Name = "rbtnFormat000";
            this.rbtnFormat000.Size = new System.Drawing.Size(66, 23);
            this.rbtnFormat000.TabIndex = 2;
            this.rbtnFormat000.Text = "0.00";
            this.rbtnFormat000.UseVisualStyleBackColor = true;
            // 
            // rbtnFormat00
            // 
            this.rbtnFormat00.AutoSize = true;
            this.rbtnFormat00.Checked = true;
            this.rbtnFormat00.Location = new System.Drawing.Point(24, 70);
            this.rbtnFormat00.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnFormat00.Name = "rbtnFormat00";
            this.rbtnFormat00.Size = new System.Drawing.Size(57, 23);
            this.rbtnFormat00.TabIndex = 1;
            this.rbtnFormat00.TabStop = true;
            this.rbtnFormat00.Text = "0.0";
            this.rbtnFormat00.UseVisualStyleBackColor = true;
            // 
            // rbtnFormat0
            // 
            this.rbtnFormat0.AutoSize = true;
            this.rbtnFormat0.Location = new System.Drawing.Point(24, 34);
            this.rbtnFormat0.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnFormat0.Name = "rbtnFormat0";
            this.rbtnFormat0.Size = new System.Drawing.Size(48, 23);
            this.rbtnFormat0.TabIndex = 0;
            this.rbtnFormat0.Text = "0.";
            this.rbtnFormat0.UseVisualStyleBackColor = true;
            // 
            // chkTolerance
            // 
            this.chkTolerance.AutoSize = true;
            this.chkTolerance.Location = new System.Drawing.Point(21, 35);
            this.chkTolerance.Margin = new System.Windows.Forms.Padding(4);
            this.chkTolerance.Name = "chkTolerance";
            this.chkTolerance.Size = new System.Drawing.Size(251, 23);
            this.chkTolerance.TabIndex = 1;
            this.chkTolerance.Text = "Exclude inherent 5% tolerance";
            this.chkTolerance.UseVisualStyleBackColor = true;
            // 
            // grpCoverFont
            // 
            this.grpCoverFont.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpCoverFont.Controls.Add(this.label16);
            this.grpCoverFont.Controls.Add(this.radioButton1);
            this.grpCoverFont.Controls.Add(this.rbtnExtra);
            this.grpCoverFont.Controls.Add(this.rbtnMedium);
            this.grpCoverFont.Controls.Add(this.rbtnLarge);
            this.grpCoverFont.Controls.Add(this.rbtnSmall);
            this.grpCoverFont.Location = new System.Drawing.Point(422, 272);
            this.grpCoverFont.Margin = new System.Windows.Forms.Padding(4);
            this.grpCoverFont.Name = "grpCoverFont";
            this.grpCoverFont.Padding = new System.Windows.Forms.Padding(4);
            this.grpCoverFont.Size = new System.Drawing.Size(411, 115);
            this.grpCoverFont.TabIndex = 8;
            this.grpCoverFont.TabStop = false;
            this.grpCoverFont.Text = "Cover Font Size";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(58, 234);
            this.label16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(104, 19);
            this.label16.TabIndex = 5;
            this.label16.Text = "<NO NAME>";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(28, 196);
            this.radioButton1.Margin = new System.Windows.Forms.Padding(4);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(125, 23);
            this.radioButton1.TabIndex = 4;
            this.radioButton1.Text = "User Defined";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // rbtnExtra
            // 
            this.rbtnExtra.AutoSize = true;
            this.rbtnExtra.Location = new System.Drawing.Point(226, 63);
            this.rbtnExtra.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnExtra.Name = "rbtnExtra";
            this.rbtnExtra.Size = new System.Drawing.Size(114, 23);
            this.rbtnExtra.TabIndex = 3;
            this.rbtnExtra.Text = "Extra Large";
            this.rbtnExtra.UseVisualStyleBackColor = true;
            // 
            // rbtnMedium
            // 
            this.rbtnMedium.AutoSize = true;
            this.rbtnMedium.Checked = true;
            this.rbtnMedium.Location = new System.Drawing.Point(28, 70);
            this.rbtnMedium.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnMedium.Name = "rbtnMedium";
            this.rbtnMedium.Size = new System.Drawing.Size(90, 23);
            this.rbtnMedium.TabIndex = 2;
            this.rbtnMedium.TabStop = true;
            this.rbtnMedium.Text = "Medium";
            this.rbtnMedium.UseVisualStyleBackColor = true;
            // 
            // rbtnLarge
            // 
            this.rbtnLarge.AutoSize = true;
            this.rbtnLarge.Location = new System.Drawing.Point(226, 28);
            this.rbtnLarge.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnLarge.Name = "rbtnLarge";
            this.rbtnLarge.Size = new System.Drawing.Size(73, 23);
            this.rbtnLarge.TabIndex = 1;
            this.rbtnLarge.Text = "Large";
            this.rbtnLarge.UseVisualStyleBackColor = true;
            // 
            // rbtnSmall
            // 
            this.rbtnSmall.AutoSize = true;
            this.rbtnSmall.Location = new System.Drawing.Point(28, 35);
            this.rbtnSmall.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnSmall.Name = "rbtnSmall";
            this.rbtnSmall.Size = new System.Drawing.Size(73, 23);
            this.rbtnSmall.TabIndex = 0;
            this.rbtnSmall.Text = "Small";
            this.rbtnSmall.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox4.Controls.Add(this.chkPdf);
            this.groupBox4.Controls.Add(this.chkXps);
            this.groupBox4.Location = new System.Drawing.Point(422, 34);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox4.Size = new System.Drawing.Size(382, 231);
            this.groupBox4.TabIndex = 9;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Output Format";
            // 
            // chkPdf
            // 
            this.chkPdf.AutoSize = true;
            this.chkPdf.Checked = true;
            this.chkPdf.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPdf.Location = new System.Drawing.Point(200, 61);
            this.chkPdf.Margin = new System.Windows.Forms.Padding(4);
            this.chkPdf.Name = "chkPdf";
            this.chkPdf.Size = new System.Drawing.Size(63, 23);
            this.chkPdf.TabIndex = 1;
            this.chkPdf.Text = "PDF";
            this.chkPdf.UseVisualStyleBackColor = true;
            // 
            // chkXps
            // 
            this.chkXps.AutoSize = true;
            this.chkXps.Location = new System.Drawing.Point(28, 61);
            this.chkXps.Margin = new System.Windows.Forms.Padding(4);
            this.chkXps.Name = "chkXps";
            this.chkXps.Size = new System.Drawing.Size(62, 23);
            this.chkXps.TabIndex = 0;
            this.chkXps.Text = "XPS";
            this.chkXps.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox2.Controls.Add(this.lblUserUnits);
            this.groupBox2.Controls.Add(this.rbtnUserUnits);
            this.groupBox2.Controls.Add(this.rbtnMetricUnit);
            this.groupBox2.Controls.Add(this.rbtnEnglishUnit);
            this.groupBox2.Controls.Add(this.rbtnSiUnit);
            this.groupBox2.Controls.Add(this.rbtnScUnit);
            this.groupBox2.Controls.Add(this.linkViewChangeUnit);
            this.groupBox2.Location = new System.Drawing.Point(30, 28);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox2.Size = new System.Drawing.Size(382, 360);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Units Used by Report";
            // 
            // lblUserUnits
            // 
            this.lblUserUnits.AutoSize = true;
            this.lblUserUnits.Location = new System.Drawing.Point(58, 234);
            this.lblUserUnits.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUserUnits.Name = "lblUserUnits";
            this.lblUserUnits.Size = new System.Drawing.Size(104, 19);
            this.lblUserUnits.TabIndex = 5;
            this.lblUserUnits.Text = "<NO NAME>";
            // 
            // rbtnUserUnits
            // 
            this.rbtnUserUnits.AutoSize = true;
            this.rbtnUserUnits.Location = new System.Drawing.Point(28, 196);
            this.rbtnUserUnits.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnUserUnits.Name = "rbtnUserUnits";
            this.rbtnUserUnits.Size = new System.Drawing.Size(125, 23);
            this.rbtnUserUnits.TabIndex = 4;
            this.rbtnUserUnits.Text = "User Defined";
            this.rbtnUserUnits.UseVisualStyleBackColor = true;
            // 
            // rbtnMetricUnit
            // 
            this.rbtnMetricUnit.AutoSize = true;
            this.rbtnMetricUnit.Location = new System.Drawing.Point(28, 155);
            this.rbtnMetricUnit.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnMetricUnit.Name = "rbtnMetricUnit";
            this.rbtnMetricUnit.Size = new System.Drawing.Size(117, 23);
            this.rbtnMetricUnit.TabIndex = 3;
            this.rbtnMetricUnit.Text = "Metric Units";
            this.rbtnMetricUnit.UseVisualStyleBackColor = true;
            // 
            // rbtnEnglishUnit
            // 
            this.rbtnEnglishUnit.AutoSize = true;
            this.rbtnEnglishUnit.Location = new System.Drawing.Point(28, 114);
            this.rbtnEnglishUnit.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnEnglishUnit.Name = "rbtnEnglishUnit";
            this.rbtnEnglishUnit.Size = new System.Drawing.Size(126, 23);
            this.rbtnEnglishUnit.TabIndex = 2;
            this.rbtnEnglishUnit.Text = "English Units";
            this.rbtnEnglishUnit.UseVisualStyleBackColor = true;
            // 
            // rbtnSiUnit
            // 
            this.rbtnSiUnit.AutoSize = true;
            this.rbtnSiUnit.Location = new System.Drawing.Point(28, 73);
            this.rbtnSiUnit.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnSiUnit.Name = "rbtnSiUnit";
            this.rbtnSiUnit.Size = new System.Drawing.Size(90, 23);
            this.rbtnSiUnit.TabIndex = 1;
            this.rbtnSiUnit.Text = "SI Units";
            this.rbtnSiUnit.UseVisualStyleBackColor = true;
            // 
            // rbtnScUnit
            // 
            this.rbtnScUnit.AutoSize = true;
            this.rbtnScUnit.Checked = true;
            this.rbtnScUnit.Location = new System.Drawing.Point(28, 35);
            this.rbtnScUnit.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnScUnit.Name = "rbtnScUnit";
            this.rbtnScUnit.Size = new System.Drawing.Size(246, 23);
            this.rbtnScUnit.TabIndex = 0;
            this.rbtnScUnit.TabStop = true;
            this.rbtnScUnit.Text = "Units Defined in Selected Files";
            this.rbtnScUnit.UseVisualStyleBackColor = true;
            // 
            // linkViewChangeUnit
            // 
            this.linkViewChangeUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkViewChangeUnit.AutoSize = true;
            this.linkViewChangeUnit.Location = new System.Drawing.Point(22, 294);
            this.linkViewChangeUnit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkViewChangeUnit.Name = "linkViewChangeUnit";
            this.linkViewChangeUnit.Size = new System.Drawing.Size(198, 19);
            this.linkViewChangeUnit.TabIndex = 6;
            this.linkViewChangeUnit.TabStop = true;
            this.linkViewChangeUnit.Text = "View / Change Unit Details";
            // 
            // rbtnVaporExp
            // 
            this.rbtnVaporExp.AutoSize = true;
            this.rbtnVaporExp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnVaporExp.Location = new System.Drawing.Point(10, 133);
            this.rbtnVaporExp.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnVaporExp.Name = "rbtnVaporExp";
            this.rbtnVaporExp.Size = new System.Drawing.Size(153, 23);
            this.rbtnVaporExp.TabIndex = 19;
            this.rbtnVaporExp.Text = "Vapor Expansion";
            this.rbtnVaporExp.UseVisualStyleBackColor = true;
            this.rbtnVaporExp.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnDropEvapTraj
            // 
            this.rbtnDropEvapTraj.AutoSize = true;
            this.rbtnDropEvapTraj.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnDropEvapTraj.Location = new System.Drawing.Point(10, 101);
            this.rbtnDropEvapTraj.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnDropEvapTraj.Name = "rbtnDropEvapTraj";
            this.rbtnDropEvapTraj.Size = new System.Drawing.Size(233, 23);
            this.rbtnDropEvapTraj.TabIndex = 18;
            this.rbtnDropEvapTraj.Text = "Droplet Evap and Trajectory";
            this.rbtnDropEvapTraj.UseVisualStyleBackColor = true;
            this.rbtnDropEvapTraj.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // cmbCompoundCountM2p
            // 
            this.cmbCompoundCountM2p.FormattingEnabled = true;
            this.cmbCompoundCountM2p.Location = new System.Drawing.Point(72, 38);
            this.cmbCompoundCountM2p.Margin = new System.Windows.Forms.Padding(4);
            this.cmbCompoundCountM2p.Name = "cmbCompoundCountM2p";
            this.cmbCompoundCountM2p.Size = new System.Drawing.Size(67, 27);
            this.cmbCompoundCountM2p.TabIndex = 7;
            // 
            // cmbCompoundCountMugf
            // 
            this.cmbCompoundCountMugf.FormattingEnabled = true;
            this.cmbCompoundCountMugf.Location = new System.Drawing.Point(72, 38);
            this.cmbCompoundCountMugf.Margin = new System.Windows.Forms.Padding(4);
            this.cmbCompoundCountMugf.Name = "cmbCompoundCountMugf";
            this.cmbCompoundCountMugf.Size = new System.Drawing.Size(67, 27);
            this.cmbCompoundCountMugf.TabIndex = 7;
            // 
            // rbtnM2p3
            // 
            this.rbtnM2p3.AutoSize = true;
            this.rbtnM2p3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnM2p3.Location = new System.Drawing.Point(170, 72);
            this.rbtnM2p3.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnM2p3.Name = "rbtnM2p3";
            this.rbtnM2p3.Size = new System.Drawing.Size(114, 23);
            this.rbtnM2p3.TabIndex = 15;
            this.rbtnM2p3.TabStop = true;
            this.rbtnM2p3.Text = "Flow Comp";
            this.rbtnM2p3.UseVisualStyleBackColor = true;
            this.rbtnM2p3.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnM2p2
            // 
            this.rbtnM2p2.AutoSize = true;
            this.rbtnM2p2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnM2p2.Location = new System.Drawing.Point(10, 73);
            this.rbtnM2p2.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnM2p2.Name = "rbtnM2p2";
            this.rbtnM2p2.Size = new System.Drawing.Size(125, 23);
            this.rbtnM2p2.TabIndex = 14;
            this.rbtnM2p2.TabStop = true;
            this.rbtnM2p2.Text = "Vessel Comp";
            this.rbtnM2p2.UseVisualStyleBackColor = true;
            this.rbtnM2p2.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnMugf3
            // 
            this.rbtnMugf3.AutoSize = true;
            this.rbtnMugf3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnMugf3.Location = new System.Drawing.Point(170, 72);
            this.rbtnMugf3.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnMugf3.Name = "rbtnMugf3";
            this.rbtnMugf3.Size = new System.Drawing.Size(114, 23);
            this.rbtnMugf3.TabIndex = 13;
            this.rbtnMugf3.TabStop = true;
            this.rbtnMugf3.Text = "Flow Comp";
            this.rbtnMugf3.UseVisualStyleBackColor = true;
            this.rbtnMugf3.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnMugf2
            // 
            this.rbtnMugf2.AutoSize = true;
            this.rbtnMugf2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnMugf2.Location = new System.Drawing.Point(10, 72);
            this.rbtnMugf2.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnMugf2.Name = "rbtnMugf2";
            this.rbtnMugf2.Size = new System.Drawing.Size(125, 23);
            this.rbtnMugf2.TabIndex = 12;
            this.rbtnMugf2.TabStop = true;
            this.rbtnMugf2.Text = "Vessel Comp";
            this.rbtnMugf2.UseVisualStyleBackColor = true;
            this.rbtnMugf2.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // cmbCompoundCount
            // 
            this.cmbCompoundCount.FormattingEnabled = true;
            this.cmbCompoundCount.Location = new System.Drawing.Point(72, 38);
            this.cmbCompoundCount.Margin = new System.Windows.Forms.Padding(4);
            this.cmbCompoundCount.Name = "cmbCompoundCount";
            this.cmbCompoundCount.Size = new System.Drawing.Size(67, 27);
            this.cmbCompoundCount.TabIndex = 7;
            // 
            // rbtniFlow
            // 
            this.rbtniFlow.AutoSize = true;
            this.rbtniFlow.Checked = true;
            this.rbtniFlow.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtniFlow.Location = new System.Drawing.Point(10, 39);
            this.rbtniFlow.Margin = new System.Windows.Forms.Padding(4);
            this.rbtniFlow.Name = "rbtniFlow";
            this.rbtniFlow.Size = new System.Drawing.Size(120, 23);
            this.rbtniFlow.TabIndex = 10;
            this.rbtniFlow.TabStop = true;
            this.rbtniFlow.Text = "Ideal Nozzle";
            this.rbtniFlow.UseVisualStyleBackColor = true;
            this.rbtniFlow.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnMugf1
            // 
            this.rbtnMugf1.AutoSize = true;
            this.rbtnMugf1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnMugf1.Location = new System.Drawing.Point(170, 39);
            this.rbtnMugf1.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnMugf1.Name = "rbtnMugf1";
            this.rbtnMugf1.Size = new System.Drawing.Size(106, 23);
            this.rbtnMugf1.TabIndex = 9;
            this.rbtnMugf1.TabStop = true;
            this.rbtnMugf1.Text = "Mass Flow";
            this.rbtnMugf1.UseVisualStyleBackColor = true;
            this.rbtnMugf1.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnM2p1
            // 
            this.rbtnM2p1.AutoSize = true;
            this.rbtnM2p1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnM2p1.Location = new System.Drawing.Point(170, 39);
            this.rbtnM2p1.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnM2p1.Name = "rbtnM2p1";
            this.rbtnM2p1.Size = new System.Drawing.Size(106, 23);
            this.rbtnM2p1.TabIndex = 8;
            this.rbtnM2p1.TabStop = true;
            this.rbtnM2p1.Text = "Mass Flow";
            this.rbtnM2p1.UseVisualStyleBackColor = true;
            this.rbtnM2p1.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnMugf
            // 
            this.rbtnMugf.AutoSize = true;
            this.rbtnMugf.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnMugf.Location = new System.Drawing.Point(10, 39);
            this.rbtnMugf.Name = "rbtnMugf";
            this.rbtnMugf.Size = new System.Drawing.Size(84, 23);
            this.rbtnMugf.TabIndex = 5;
            this.rbtnMugf.Text = "Results";
            this.rbtnMugf.UseVisualStyleBackColor = true;
            this.rbtnMugf.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnM2p
            // 
            this.rbtnM2p.AutoSize = true;
            this.rbtnM2p.Font = new System.Drawing.Font("Arial", 9F);
            this.rbtnM2p.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnM2p.Location = new System.Drawing.Point(10, 39);
            this.rbtnM2p.Name = "rbtnM2p";
            this.rbtnM2p.Size = new System.Drawing.Size(95, 25);
            this.rbtnM2p.TabIndex = 1;
            this.rbtnM2p.Text = "Results";
            this.rbtnM2p.UseVisualStyleBackColor = true;
            this.rbtnM2p.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnLpool
            // 
            this.rbtnLpool.AutoSize = true;
            this.rbtnLpool.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnLpool.Location = new System.Drawing.Point(10, 72);
            this.rbtnLpool.Name = "rbtnLpool";
            this.rbtnLpool.Size = new System.Drawing.Size(120, 23);
            this.rbtnLpool.TabIndex = 0;
            this.rbtnLpool.Text = "Liquid Pools";
            this.rbtnLpool.UseVisualStyleBackColor = true;
            this.rbtnLpool.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // rbtnlflow
            // 
            this.rbtnlflow.AutoSize = true;
            this.rbtnlflow.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnlflow.Location = new System.Drawing.Point(10, 39);
            this.rbtnlflow.Name = "rbtnlflow";
            this.rbtnlflow.Size = new System.Drawing.Size(207, 23);
            this.rbtnlflow.TabIndex = 6;
            this.rbtnlflow.Text = "Vessel Containing Liquid";
            this.rbtnlflow.UseVisualStyleBackColor = true;
            this.rbtnlflow.CheckedChanged += new System.EventHandler(this.ModelRadioButton_CheckedChanged);
            // 
            // chkIncludeDerateCapacity
            // 
            this.chkIncludeDerateCapacity.AutoSize = true;
            this.chkIncludeDerateCapacity.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkIncludeDerateCapacity.Location = new System.Drawing.Point(10, 670);
            this.chkIncludeDerateCapacity.Margin = new System.Windows.Forms.Padding(4);
            this.chkIncludeDerateCapacity.Name = "chkIncludeDerateCapacity";
            this.chkIncludeDerateCapacity.Size = new System.Drawing.Size(339, 23);
            this.chkIncludeDerateCapacity.TabIndex = 14;
            this.chkIncludeDerateCapacity.Text = "Include 0.9 factor (RD && Open Vents Only)";
            this.chkIncludeDerateCapacity.UseVisualStyleBackColor = true;
            // 
            // chkFullwithSpecSheet
            // 
            this.chkFullwithSpecSheet.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkFullwithSpecSheet.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkFullwithSpecSheet.ImageKey = "(none)";
            this.chkFullwithSpecSheet.Location = new System.Drawing.Point(34, 129);
            this.chkFullwithSpecSheet.Margin = new System.Windows.Forms.Padding(4);
            this.chkFullwithSpecSheet.MinimumSize = new System.Drawing.Size(270, 0);
            this.chkFullwithSpecSheet.Name = "chkFullwithSpecSheet";
            this.chkFullwithSpecSheet.Size = new System.Drawing.Size(270, 37);
            this.chkFullwithSpecSheet.TabIndex = 2;
            this.chkFullwithSpecSheet.Text = "Add Spec Sheet";
            this.chkFullwithSpecSheet.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkFullwithSpecSheet.UseVisualStyleBackColor = true;
            // 
            // chkPID
            // 
            this.chkPID.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkPID.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkPID.ImageKey = "(none)";
            this.chkPID.Location = new System.Drawing.Point(34, 82);
            this.chkPID.Margin = new System.Windows.Forms.Padding(4);
            this.chkPID.MinimumSize = new System.Drawing.Size(270, 0);
            this.chkPID.Name = "chkPID";
            this.chkPID.Size = new System.Drawing.Size(270, 37);
            this.chkPID.TabIndex = 1;
            this.chkPID.Text = "Add Visio Piping Layout";
            this.chkPID.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkPID.UseVisualStyleBackColor = true;
            // 
            // chkSpecSheet
            // 
            this.chkSpecSheet.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkSpecSheet.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkSpecSheet.ImageKey = "(none)";
            this.chkSpecSheet.Location = new System.Drawing.Point(10, 260);
            this.chkSpecSheet.Margin = new System.Windows.Forms.Padding(4);
            this.chkSpecSheet.MinimumSize = new System.Drawing.Size(300, 0);
            this.chkSpecSheet.Name = "chkSpecSheet";
            this.chkSpecSheet.Size = new System.Drawing.Size(300, 37);
            this.chkSpecSheet.TabIndex = 4;
            this.chkSpecSheet.Text = "Relief Device Spec Sheet";
            this.chkSpecSheet.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkSpecSheet.UseVisualStyleBackColor = true;
            // 
            // chkVisioPageOnly
            // 
            this.chkVisioPageOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkVisioPageOnly.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkVisioPageOnly.ImageKey = "(none)";
            this.chkVisioPageOnly.Location = new System.Drawing.Point(10, 304);
            this.chkVisioPageOnly.Margin = new System.Windows.Forms.Padding(4);
            this.chkVisioPageOnly.MinimumSize = new System.Drawing.Size(300, 0);
            this.chkVisioPageOnly.Name = "chkVisioPageOnly";
            this.chkVisioPageOnly.Size = new System.Drawing.Size(300, 37);
            this.chkVisioPageOnly.TabIndex = 5;
            this.chkVisioPageOnly.Text = "Visio Piping Layout Only";
            this.chkVisioPageOnly.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkVisioPageOnly.UseVisualStyleBackColor = true;
            // 
            // chkPSFlowDiagPageOnly
            // 
            this.chkPSFlowDiagPageOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkPSFlowDiagPageOnly.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkPSFlowDiagPageOnly.ImageKey = "(none)";
            this.chkPSFlowDiagPageOnly.Location = new System.Drawing.Point(10, 348);
            this.chkPSFlowDiagPageOnly.Margin = new System.Windows.Forms.Padding(4);
            this.chkPSFlowDiagPageOnly.MinimumSize = new System.Drawing.Size(300, 0);
            this.chkPSFlowDiagPageOnly.Name = "chkPSFlowDiagPageOnly";
            this.chkPSFlowDiagPageOnly.Size = new System.Drawing.Size(300, 37);
            this.chkPSFlowDiagPageOnly.TabIndex = 6;
            this.chkPSFlowDiagPageOnly.Text = "PS Flow Diagram Only";
            this.chkPSFlowDiagPageOnly.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkPSFlowDiagPageOnly.UseVisualStyleBackColor = true;
            this.chkPSFlowDiagPageOnly.CheckedChanged += new System.EventHandler(this.chkPSFlowDiagPageOnly_CheckedChanged);
            // 
            // chkPSFlowDiag
            // 
            this.chkPSFlowDiag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkPSFlowDiag.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkPSFlowDiag.ImageKey = "(none)";
            this.chkPSFlowDiag.Location = new System.Drawing.Point(34, 172);
            this.chkPSFlowDiag.Margin = new System.Windows.Forms.Padding(4);
            this.chkPSFlowDiag.MinimumSize = new System.Drawing.Size(270, 0);
            this.chkPSFlowDiag.Name = "chkPSFlowDiag";
            this.chkPSFlowDiag.Size = new System.Drawing.Size(270, 37);
            this.chkPSFlowDiag.TabIndex = 5;
            this.chkPSFlowDiag.Text = "Add PS Flow Diagram";
            this.chkPSFlowDiag.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkPSFlowDiag.UseVisualStyleBackColor = true;
            this.chkPSFlowDiag.CheckedChanged += new System.EventHandler(this.chkPSFlowDiag_CheckedChanged);
            // 
            // chkFull
            // 
            this.chkFull.Checked = true;
            this.chkFull.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFull.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkFull.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkFull.ImageKey = "(none)";
            this.chkFull.Location = new System.Drawing.Point(10, 39);
            this.chkFull.Margin = new System.Windows.Forms.Padding(4);
            this.chkFull.MinimumSize = new System.Drawing.Size(300, 0);
            this.chkFull.Name = "chkFull";
            this.chkFull.Size = new System.Drawing.Size(300, 37);
            this.chkFull.TabIndex = 0;
            this.chkFull.Text = "Full Report";
            this.chkFull.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkFull.UseVisualStyleBackColor = true;
            this.chkFull.CheckedChanged += new System.EventHandler(this.chkFull_CheckedChanged);
            // 
            // chkOverpressure
            // 
            this.chkOverpressure.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkOverpressure.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkOverpressure.ImageKey = "(none)";
            this.chkOverpressure.Location = new System.Drawing.Point(10, 215);
            this.chkOverpressure.Margin = new System.Windows.Forms.Padding(4);
            this.chkOverpressure.MinimumSize = new System.Drawing.Size(300, 0);
            this.chkOverpressure.Name = "chkOverpressure";
            this.chkOverpressure.Size = new System.Drawing.Size(300, 37);
            this.chkOverpressure.TabIndex = 3;
            this.chkOverpressure.Text = "Overpressure Scenario Report";
            this.chkOverpressure.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.chkOverpressure.UseVisualStyleBackColor = true;
            // 
            // rbtnModelBased
            // 
            this.rbtnModelBased.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnModelBased.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rbtnModelBased.ImageKey = "(none)";
            this.rbtnModelBased.Location = new System.Drawing.Point(10, 129);
            this.rbtnModelBased.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnModelBased.MinimumSize = new System.Drawing.Size(300, 0);
            this.rbtnModelBased.Name = "rbtnModelBased";
            this.rbtnModelBased.Size = new System.Drawing.Size(300, 37);
            this.rbtnModelBased.TabIndex = 9;
            this.rbtnModelBased.Text = "Model Based";
            this.rbtnModelBased.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.rbtnModelBased.UseVisualStyleBackColor = true;
            this.rbtnModelBased.CheckedChanged += new System.EventHandler(this.rbtnReportMethod_CheckedChanged);
            this.rbtnModelBased.Click += new System.EventHandler(this.rbtnReportMethod_ShowSelection);
            // 
            // rbtnScKeyBased
            // 
            this.rbtnScKeyBased.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnScKeyBased.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rbtnScKeyBased.ImageKey = "(none)";
            this.rbtnScKeyBased.Location = new System.Drawing.Point(10, 172);
            this.rbtnScKeyBased.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnScKeyBased.MinimumSize = new System.Drawing.Size(300, 0);
            this.rbtnScKeyBased.Name = "rbtnScKeyBased";
            this.rbtnScKeyBased.Size = new System.Drawing.Size(300, 37);
            this.rbtnScKeyBased.TabIndex = 7;
            this.rbtnScKeyBased.Text = "Scenario Key Based";
            this.rbtnScKeyBased.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.rbtnScKeyBased.UseVisualStyleBackColor = true;
            this.rbtnScKeyBased.CheckedChanged += new System.EventHandler(this.rbtnReportMethod_CheckedChanged);
            // 
            // rbtnScBased
            // 
            this.rbtnScBased.Checked = true;
            this.rbtnScBased.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnScBased.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rbtnScBased.ImageKey = "(none)";
            this.rbtnScBased.Location = new System.Drawing.Point(10, 39);
            this.rbtnScBased.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnScBased.MinimumSize = new System.Drawing.Size(300, 0);
            this.rbtnScBased.Name = "rbtnScBased";
            this.rbtnScBased.Size = new System.Drawing.Size(300, 37);
            this.rbtnScBased.TabIndex = 6;
            this.rbtnScBased.TabStop = true;
            this.rbtnScBased.Text = "Scenario Based";
            this.rbtnScBased.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.rbtnScBased.UseVisualStyleBackColor = true;
            this.rbtnScBased.CheckedChanged += new System.EventHandler(this.rbtnReportMethod_CheckedChanged);
            this.rbtnScBased.Click += new System.EventHandler(this.rbtnReportMethod_ShowSelection);
            // 
            // rbtnEquipBased
            // 
            this.rbtnEquipBased.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbtnEquipBased.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rbtnEquipBased.ImageKey = "(none)";
            this.rbtnEquipBased.Location = new System.Drawing.Point(10, 82);
            this.rbtnEquipBased.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnEquipBased.MinimumSize = new System.Drawing.Size(300, 0);
            this.rbtnEquipBased.Name = "rbtnEquipBased";
            this.rbtnEquipBased.Size = new System.Drawing.Size(300, 37);
            this.rbtnEquipBased.TabIndex = 5;
            this.rbtnEquipBased.Text = "Equipment Based";
            this.rbtnEquipBased.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.rbtnEquipBased.UseVisualStyleBackColor = true;
            this.rbtnEquipBased.CheckedChanged += new System.EventHandler(this.rbtnReportMethod_CheckedChanged);
            this.rbtnEquipBased.Click += new System.EventHandler(this.rbtnReportMethod_ShowSelection);
            // 
            // adRight
            // 
            this.adRight.BordersColor = System.Drawing.Color.Transparent;
            this.adRight.DetectSize = false;
            this.adRight.ImageDisplayMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.adRight.ImageHeight = 277;
            this.adRight.ImageMargin = 5;
            this.adRight.ImageWidth = 340;
            this.adRight.Location = new System.Drawing.Point(750, 267);
            this.adRight.Margin = new System.Windows.Forms.Padding(6);
            this.adRight.MoveBy = 17;
            this.adRight.Name = "adRight";
            this.adRight.ScrollDirection = calnoVio.ioAdvertise.Advertise.AdDirection.Down;
            this.adRight.Size = new System.Drawing.Size(510, 418);
            this.adRight.TabIndex = 10;
            // 
            // cmbDir
            // 
            this.cmbDir.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbDir.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.cmbDir.BackColor = System.Drawing.Color.FromArgb(243, 247, 252);
            this.cmbDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbDir.FormattingEnabled = true;
            this.cmbDir.Location = new System.Drawing.Point(10, 44);
            this.cmbDir.Margin = new System.Windows.Forms.Padding(4);
            this.cmbDir.Name = "cmbDir";
            this.cmbDir.Size = new System.Drawing.Size(878, 33);
            this.cmbDir.TabIndex = 0;
            this.cmbDir.SelectedIndexChanged += new System.EventHandler(this.cmbDir_SelectedIndexChanged);
            // 
            // adBottom
            // 
            this.adBottom.BackColor = System.Drawing.Color.Transparent;
            this.adBottom.BordersColor = System.Drawing.Color.Transparent;
            this.adBottom.DetectSize = false;
            this.adBottom.ImageDisplayMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.adBottom.ImageHeight = 60;
            this.adBottom.ImageMargin = 0;
            this.adBottom.ImageWidth = 831;
            this.adBottom.Location = new System.Drawing.Point(18, 877);
            this.adBottom.Margin = new System.Windows.Forms.Padding(6);
            this.adBottom.MoveBy = 41;
            this.adBottom.Name = "adBottom";
            this.adBottom.ScrollDirection = calnoVio.ioAdvertise.Advertise.AdDirection.Down;
            this.adBottom.Size = new System.Drawing.Size(1245, 89);
            this.adBottom.TabIndex = 11;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "FullReport");
            this.imageList1.Images.SetKeyName(1, "FRAddVisio");
            this.imageList1.Images.SetKeyName(2, "FRAddSpec");
            this.imageList1.Images.SetKeyName(3, "FRAddPS");
            this.imageList1.Images.SetKeyName(4, "OverPressure");
            this.imageList1.Images.SetKeyName(5, "SpecSheet");
            this.imageList1.Images.SetKeyName(6, "VisioOnly");
            this.imageList1.Images.SetKeyName(7, "PSDiagram");
            this.imageList1.Images.SetKeyName(8, "ScKeyBased");
            this.imageList1.Images.SetKeyName(9, "ScenarioBased");
            this.imageList1.Images.SetKeyName(10, "EquipmentBased");
            this.imageList1.Images.SetKeyName(11, "ModelBased");
            this.imageList1.Images.SetKeyName(12, "ReportContent");
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.Description = "Please select a directory to store the generated reports";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "SuperChems™ File (*.cor)|*.cor";
            this.openFileDialog1.Title = "Add SuperChems™ File";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            // 
            // tmrAdvertisement
            // 
            this.tmrAdvertisement.Enabled = true;
            this.tmrAdvertisement.Interval = 5000;
            this.tmrAdvertisement.Tick += new System.EventHandler(this.tmrAdvertisement_Tick);
            // 
            // adBottomioAuditor
            // 
            this.adBottomioAuditor.BackColor = System.Drawing.Color.Transparent;
            this.adBottomioAuditor.BordersColor = System.Drawing.Color.Transparent;
            this.adBottomioAuditor.DetectSize = false;
            this.adBottomioAuditor.ImageDisplayMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.adBottomioAuditor.ImageHeight = 60;
            this.adBottomioAuditor.ImageMargin = 0;
            this.adBottomioAuditor.ImageWidth = 831;
            this.adBottomioAuditor.Location = new System.Drawing.Point(17, 877);
            this.adBottomioAuditor.Margin = new System.Windows.Forms.Padding(6);
            this.adBottomioAuditor.MoveBy = 41;
            this.adBottomioAuditor.Name = "adBottomioAuditor";
            this.adBottomioAuditor.ScrollDirection = calnoVio.ioAdvertise.Advertise.AdDirection.Down;
            this.adBottomioAuditor.Size = new System.Drawing.Size(1246, 89);
            this.adBottomioAuditor.TabIndex = 76;
            // 
            // chkioAuditorFindingsSymmary
            // 
            this.chkioAuditorFindingsSymmary.AutoSize = true;
            this.chkioAuditorFindingsSymmary.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkioAuditorFindingsSymmary.Location = new System.Drawing.Point(10, 120);
            this.chkioAuditorFindingsSymmary.Margin = new System.Windows.Forms.Padding(4);
            this.chkioAuditorFindingsSymmary.Name = "chkioAuditorFindingsSymmary";
            this.chkioAuditorFindingsSymmary.Size = new System.Drawing.Size(167, 23);
            this.chkioAuditorFindingsSymmary.TabIndex = 7;
            this.chkioAuditorFindingsSymmary.Tag = "";
            this.chkioAuditorFindingsSymmary.Text = "Findings Summary";
            this.chkioAuditorFindingsSymmary.UseVisualStyleBackColor = true;
            this.chkioAuditorFindingsSymmary.CheckedChanged += new System.EventHandler(this.chkioAuditorFindingsSymmary_CheckedChanged);
            // 
            // chkioAuditorFindingsDetails
            // 
            this.chkioAuditorFindingsDetails.AutoSize = true;
            this.chkioAuditorFindingsDetails.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkioAuditorFindingsDetails.Location = new System.Drawing.Point(10, 156);
            this.chkioAuditorFindingsDetails.Margin = new System.Windows.Forms.Padding(4);
            this.chkioAuditorFindingsDetails.Name = "chkioAuditorFindingsDetails";
            this.chkioAuditorFindingsDetails.Size = new System.Drawing.Size(146, 23);
            this.chkioAuditorFindingsDetails.TabIndex = 6;
            this.chkioAuditorFindingsDetails.Tag = "";
            this.chkioAuditorFindingsDetails.Text = "Findings Details";
            this.chkioAuditorFindingsDetails.UseVisualStyleBackColor = true;
            this.chkioAuditorFindingsDetails.CheckedChanged += new System.EventHandler(this.chkioAuditorFindingsDetails_CheckedChanged);
            // 
            // chkioAuditorAuditTeamByMember
            // 
            this.chkioAuditorAuditTeamByMember.AutoSize = true;
            this.chkioAuditorAuditTeamByMember.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkioAuditorAuditTeamByMember.Location = new System.Drawing.Point(10, 82);
            this.chkioAuditorAuditTeamByMember.Margin = new System.Windows.Forms.Padding(4);
            this.chkioAuditorAuditTeamByMember.Name = "chkioAuditorAuditTeamByMember";
            this.chkioAuditorAuditTeamByMember.Size = new System.Drawing.Size(202, 23);
            this.chkioAuditorAuditTeamByMember.TabIndex = 2;
            this.chkioAuditorAuditTeamByMember.Tag = "";
            this.chkioAuditorAuditTeamByMember.Text = "Audit Team by Member";
            this.chkioAuditorAuditTeamByMember.UseVisualStyleBackColor = true;
            this.chkioAuditorAuditTeamByMember.CheckedChanged += new System.EventHandler(this.chkioAuditorAuditTeamByMember_CheckedChanged);
            // 
            // chkioAuditorUserFiles
            // 
            this.chkioAuditorUserFiles.AutoSize = true;
            this.chkioAuditorUserFiles.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkioAuditorUserFiles.Location = new System.Drawing.Point(10, 229);
            this.chkioAuditorUserFiles.Margin = new System.Windows.Forms.Padding(4);
            this.chkioAuditorUserFiles.Name = "chkioAuditorUserFiles";
            this.chkioAuditorUserFiles.Size = new System.Drawing.Size(151, 23);
            this.chkioAuditorUserFiles.TabIndex = 13;
            this.chkioAuditorUserFiles.Text = "User-defined file";
            this.chkioAuditorUserFiles.UseVisualStyleBackColor = true;
            this.chkioAuditorUserFiles.CheckedChanged += new System.EventHandler(this.chkioAuditorUserFiles_CheckedChanged);
            // 
            // chkioAuditorCoverPage
            // 
            this.chkioAuditorCoverPage.AutoSize = true;
            this.chkioAuditorCoverPage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkioAuditorCoverPage.Location = new System.Drawing.Point(10, 193);
            this.chkioAuditorCoverPage.Margin = new System.Windows.Forms.Padding(4);
            this.chkioAuditorCoverPage.Name = "chkioAuditorCoverPage";
            this.chkioAuditorCoverPage.Size = new System.Drawing.Size(115, 23);
            this.chkioAuditorCoverPage.TabIndex = 0;
            this.chkioAuditorCoverPage.Text = "Cover Page";
            this.chkioAuditorCoverPage.UseVisualStyleBackColor = true;
            this.chkioAuditorCoverPage.CheckedChanged += new System.EventHandler(this.chkioAuditorCoverPage_CheckedChanged);
            // 
            // chkioAuditorProcessDescription
            // 
            this.chkioAuditorProcessDescription.AutoSize = true;
            this.chkioAuditorProcessDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkioAuditorProcessDescription.Location = new System.Drawing.Point(10, 10);
            this.chkioAuditorProcessDescription.Margin = new System.Windows.Forms.Padding(4);
            this.chkioAuditorProcessDescription.Name = "chkioAuditorProcessDescription";
            this.chkioAuditorProcessDescription.Size = new System.Drawing.Size(250, 23);
            this.chkioAuditorProcessDescription.TabIndex = 3;
            this.chkioAuditorProcessDescription.Tag = "";
            this.chkioAuditorProcessDescription.Text = "Process Description and Scope";
            this.chkioAuditorProcessDescription.UseVisualStyleBackColor = true;
            this.chkioAuditorProcessDescription.CheckedChanged += new System.EventHandler(this.chkioAuditorProcessDescription_CheckedChanged);
            // 
            // chkioAuditorAuditTeamByProtocol
            // 
            this.chkioAuditorAuditTeamByProtocol.AutoSize = true;
            this.chkioAuditorAuditTeamByProtocol.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkioAuditorAuditTeamByProtocol.Location = new System.Drawing.Point(10, 48);
            this.chkioAuditorAuditTeamByProtocol.Margin = new System.Windows.Forms.Padding(4);
            this.chkioAuditorAuditTeamByProtocol.Name = "chkioAuditorAuditTeamByProtocol";
            this.chkioAuditorAuditTeamByProtocol.Size = new System.Drawing.Size(203, 23);
            this.chkioAuditorAuditTeamByProtocol.TabIndex = 1;
            this.chkioAuditorAuditTeamByProtocol.Tag = "";
            this.chkioAuditorAuditTeamByProtocol.Text = "Audit Team by Protocol";
            this.chkioAuditorAuditTeamByProtocol.UseVisualStyleBackColor = true;
            this.chkioAuditorAuditTeamByProtocol.CheckedChanged += new System.EventHandler(this.chkioAuditorAuditTeamByProtocol_CheckedChanged);
            // 
            // txtioAuditorCustomLogo
            // 
            this.txtioAuditorCustomLogo.BrowserType = "file";
            this.txtioAuditorCustomLogo.Filter = "Image Files | *.Jpg;*.png;*.bmp";
            this.txtioAuditorCustomLogo.Location = new System.Drawing.Point(10, 265);
            this.txtioAuditorCustomLogo.Margin = new System.Windows.Forms.Padding(6);
            this.txtioAuditorCustomLogo.Name = "txtioAuditorCustomLogo";
            this.txtioAuditorCustomLogo.Size = new System.Drawing.Size(1191, 37);
            this.txtioAuditorCustomLogo.TabIndex = 1;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(10, 10);
            this.label23.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(171, 19);
            this.label23.TabIndex = 43;
            this.label23.Text = "Cover page description";
            // 
            // txtioAuditorCoverPageDescription
            // 
            this.txtioAuditorCoverPageDescription.Location = new System.Drawing.Point(10, 41);
            this.txtioAuditorCoverPageDescription.Margin = new System.Windows.Forms.Padding(4);
            this.txtioAuditorCoverPageDescription.Multiline = true;
            this.txtioAuditorCoverPageDescription.Name = "txtioAuditorCoverPageDescription";
            this.txtioAuditorCoverPageDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtioAuditorCoverPageDescription.Size = new System.Drawing.Size(1189, 179);
            this.txtioAuditorCoverPageDescription.TabIndex = 0;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(10, 234);
            this.label24.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(99, 19);
            this.label24.TabIndex = 44;
            this.label24.Text = "Custom logo";
            // 
            // grdioAuditorUserFiles
            // 
            this.grdioAuditorUserFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdioAuditorUserFiles.Columns.AddRange(new DataGridViewColumn[] { this.ioAuditorOrder, this.ioAuditorUserFile, this.ioAuditorTitle, this.ioAuditorSubTitle, this.ioAuditorFitImage });
            this.grdioAuditorUserFiles.Location = new System.Drawing.Point(10, 10);
            this.grdioAuditorUserFiles.Margin = new System.Windows.Forms.Padding(4);
            this.grdioAuditorUserFiles.Name = "grdioAuditorUserFiles";
            this.grdioAuditorUserFiles.RowHeadersWidth = 62;
            this.grdioAuditorUserFiles.Size = new System.Drawing.Size(1230, 567);
            this.grdioAuditorUserFiles.TabIndex = 0;
            this.grdioAuditorUserFiles.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.grdioAuditorUserFiles_CellBeginEdit);
            this.grdioAuditorUserFiles.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdioAuditorUserFiles_CellClick);
            this.grdioAuditorUserFiles.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdioAuditorUserFiles_CellEndEdit);
            // 
            // ioAuditorOrder
            // 
            this.ioAuditorOrder.HeaderText = "Order";
            this.ioAuditorOrder.MinimumWidth = 8;
            this.ioAuditorOrder.Name = "ioAuditorOrder";
            this.ioAuditorOrder.ReadOnly = true;
            this.ioAuditorOrder.Visible = false;
            this.ioAuditorOrder.Width = 150;
            // 
            // ioAuditorUserFile
            // 
            this.ioAuditorUserFile.DataPropertyName = "FileName";
            this.ioAuditorUserFile.HeaderText = "File";
            this.ioAuditorUserFile.MinimumWidth = 8;
            this.ioAuditorUserFile.Name = "ioAuditorUserFile";
            this.ioAuditorUserFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ioAuditorUserFile.Width = 150;
            // 
            // ioAuditorTitle
            // 
            this.ioAuditorTitle.DataPropertyName = "Title";
            this.ioAuditorTitle.HeaderText = "Title";
            this.ioAuditorTitle.MinimumWidth = 8;
            this.ioAuditorTitle.Name = "ioAuditorTitle";
            this.ioAuditorTitle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ioAuditorTitle.Width = 150;
            // 
            // ioAuditorSubTitle
            // 
            this.ioAuditorSubTitle.DataPropertyName = "Subtitle";
            this.ioAuditorSubTitle.HeaderText = "Sub-title";
            this.ioAuditorSubTitle.MinimumWidth = 8;
            this.ioAuditorSubTitle.Name = "ioAuditorSubTitle";
            this.ioAuditorSubTitle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ioAuditorSubTitle.Width = 150;
            // 
            // ioAuditorFitImage
            // 
            this.ioAuditorFitImage.DataPropertyName = "FitImage";
            this.ioAuditorFitImage.HeaderText = "FitImage";
            this.ioAuditorFitImage.MinimumWidth = 8;
            this.ioAuditorFitImage.Name = "ioAuditorFitImage";
            this.ioAuditorFitImage.Visible = false;
            this.ioAuditorFitImage.Width = 20;
            // 
            // chkioAuditorCategoryComplaint
            // 
            this.chkioAuditorCategoryComplaint.AutoSize = true;
            this.chkioAuditorCategoryComplaint.Location = new System.Drawing.Point(10, 120);
            this.chkioAuditorCategoryComplaint.Margin = new System.Windows.Forms.Padding(4);
            this.chkioAuditorCategoryComplaint.Name = "chkioAuditorCategoryComplaint";
            this.chkioAuditorCategoryComplaint.Size = new System.Drawing.Size(107, 23);
            this.chkioAuditorCategoryComplaint.TabIndex = 3;
            this.chkioAuditorCategoryComplaint.Text = "Complaint";
            this.chkioAuditorCategoryComplaint.UseVisualStyleBackColor = true;
            // 
            // chkioAuditorCategoryLocalAttention
            // 
            this.chkioAuditorCategoryLocalAttention.AutoSize = true;
            this.chkioAuditorCategoryLocalAttention.Location = new System.Drawing.Point(10, 82);
            this.chkioAuditorCategoryLocalAttention.Margin = new System.Windows.Forms.Padding(4);
            this.chkioAuditorCategoryLocalAttention.Name = "chkioAuditorCategoryLocalAttention";
            this.chkioAuditorCategoryLocalAttention.Size = new System.Drawing.Size(141, 23);
            this.chkioAuditorCategoryLocalAttention.TabIndex = 2;
            this.chkioAuditorCategoryLocalAttention.Text = "Local Attention";
            this.chkioAuditorCategoryLocalAttention.UseVisualStyleBackColor = true;
            // 
            // chkioAuditorCategoryRAGAGEP
            // 
            this.chkioAuditorCategoryRAGAGEP.AutoSize = true;
            this.chkioAuditorCategoryRAGAGEP.Location = new System.Drawing.Point(10, 48);
            this.chkioAuditorCategoryRAGAGEP.Margin = new System.Windows.Forms.Padding(4);
            this.chkioAuditorCategoryRAGAGEP.Name = "chkioAuditorCategoryRAGAGEP";
            this.chkioAuditorCategoryRAGAGEP.Size = new System.Drawing.Size(107, 23);
            this.chkioAuditorCategoryRAGAGEP.TabIndex = 1;
            this.chkioAuditorCategoryRAGAGEP.Text = "RAGAGEP";
            this.chkioAuditorCategoryRAGAGEP.UseVisualStyleBackColor = true;
            // 
            // chkioAuditorCategoryRegulatory
            // 
            this.chkioAuditorCategoryRegulatory.AutoSize = true;
            this.chkioAuditorCategoryRegulatory.Location = new System.Drawing.Point(10, 10);
            this.chkioAuditorCategoryRegulatory.Margin = new System.Windows.Forms.Padding(4);
            this.chkioAuditorCategoryRegulatory.Name = "chkioAuditorCategoryRegulatory";
            this.chkioAuditorCategoryRegulatory.Size = new System.Drawing.Size(111, 23);
            this.chkioAuditorCategoryRegulatory.TabIndex = 0;
            this.chkioAuditorCategoryRegulatory.Text = "Regulatory";
            this.chkioAuditorCategoryRegulatory.UseVisualStyleBackColor = true;
            // 
            // treioAuditorReportOrder
            // 
            this.treioAuditorReportOrder.Location = new System.Drawing.Point(8, 38);
            this.treioAuditorReportOrder.Margin = new System.Windows.Forms.Padding(4);
            this.treioAuditorReportOrder.Name = "treioAuditorReportOrder";
            this.treioAuditorReportOrder.Size = new System.Drawing.Size(378, 283);
            this.treioAuditorReportOrder.TabIndex = 0;
            // 
            // lstioAuditor
            // 
            this.lstioAuditor.BackColor = System.Drawing.Color.FromArgb(243, 247, 252);
            this.lstioAuditor.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstioAuditor.FormattingEnabled = true;
            this.lstioAuditor.ItemHeight = 16;
            this.lstioAuditor.Location = new System.Drawing.Point(10, 113);
            this.lstioAuditor.Margin = new System.Windows.Forms.Padding(4);
            this.lstioAuditor.Name = "lstioAuditor";
            this.lstioAuditor.SelectionMode = ((System.Windows.Forms.SelectionMode)((System.Windows.Forms.SelectionMode.One | System.Windows.Forms.SelectionMode.MultiExtended)));
            this.lstioAuditor.Size = new System.Drawing.Size(1212, 29);
            this.lstioAuditor.TabIndex = 0;
            // 
            // treioAuditornodes
            // 
            this.treioAuditornodes.Location = new System.Drawing.Point(8, 44);
            this.treioAuditornodes.Margin = new System.Windows.Forms.Padding(4);
            this.treioAuditornodes.Name = "treioAuditornodes";
            this.treioAuditornodes.ShowPlusMinus = false;
            this.treioAuditornodes.ShowRootLines = false;
            this.treioAuditornodes.Size = new System.Drawing.Size(319, 345);
            this.treioAuditornodes.TabIndex = 1;
            // 
            // optioAuditorAllColumns
            // 
            this.optioAuditorAllColumns.AutoSize = true;
            this.optioAuditorAllColumns.Checked = true;
            this.optioAuditorAllColumns.Location = new System.Drawing.Point(10, 39);
            this.optioAuditorAllColumns.Margin = new System.Windows.Forms.Padding(4);
            this.optioAuditorAllColumns.Name = "optioAuditorAllColumns";
            this.optioAuditorAllColumns.Size = new System.Drawing.Size(120, 23);
            this.optioAuditorAllColumns.TabIndex = 0;
            this.optioAuditorAllColumns.TabStop = true;
            this.optioAuditorAllColumns.Text = "All Columns";
            this.optioAuditorAllColumns.UseVisualStyleBackColor = true;
            // 
            // optioAuditorCustomizeColumns
            // 
            this.optioAuditorCustomizeColumns.AutoSize = true;
            this.optioAuditorCustomizeColumns.Enabled = false;
            this.optioAuditorCustomizeColumns.Location = new System.Drawing.Point(10, 76);
            this.optioAuditorCustomizeColumns.Margin = new System.Windows.Forms.Padding(4);
            this.optioAuditorCustomizeColumns.Name = "optioAuditorCustomizeColumns";
            this.optioAuditorCustomizeColumns.Size = new System.Drawing.Size(174, 23);
            this.optioAuditorCustomizeColumns.TabIndex = 3;
            this.optioAuditorCustomizeColumns.Text = "Customize Columns";
            this.optioAuditorCustomizeColumns.UseVisualStyleBackColor = true;
            this.optioAuditorCustomizeColumns.Visible = false;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(63, 134);
            this.radioButton4.Margin = new System.Windows.Forms.Padding(4);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(297, 23);
            this.radioButton4.TabIndex = 1;
            this.radioButton4.Text = "All Columns up to Recommendations";
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.Visible = false;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(63, 171);
            this.radioButton5.Margin = new System.Windows.Forms.Padding(4);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(259, 23);
            this.radioButton5.TabIndex = 2;
            this.radioButton5.Text = "Recommendations Column only";
            this.radioButton5.UseVisualStyleBackColor = true;
            this.radioButton5.Visible = false;
            // 
            // optioAuditorAllSheetsAtOnce
            // 
            this.optioAuditorAllSheetsAtOnce.AutoSize = true;
            this.optioAuditorAllSheetsAtOnce.Checked = true;
            this.optioAuditorAllSheetsAtOnce.Location = new System.Drawing.Point(10, 39);
            this.optioAuditorAllSheetsAtOnce.Margin = new System.Windows.Forms.Padding(4);
            this.optioAuditorAllSheetsAtOnce.Name = "optioAuditorAllSheetsAtOnce";
            this.optioAuditorAllSheetsAtOnce.Size = new System.Drawing.Size(158, 23);
            this.optioAuditorAllSheetsAtOnce.TabIndex = 0;
            this.optioAuditorAllSheetsAtOnce.TabStop = true;
            this.optioAuditorAllSheetsAtOnce.Text = "All sheets at once";
            this.optioAuditorAllSheetsAtOnce.UseVisualStyleBackColor = true;
            this.optioAuditorAllSheetsAtOnce.CheckedChanged += new System.EventHandler(this.optioAuditorAllSheetsAtOnce_CheckedChanged);
            // 
            // optioAuditorOnlySelectedSheets
            // 
            this.optioAuditorOnlySelectedSheets.AutoSize = true;
            this.optioAuditorOnlySelectedSheets.Location = new System.Drawing.Point(10, 76);
            this.optioAuditorOnlySelectedSheets.Margin = new System.Windows.Forms.Padding(4);
            this.optioAuditorOnlySelectedSheets.Name = "optioAuditorOnlySelectedSheets";
            this.optioAuditorOnlySelectedSheets.Size = new System.Drawing.Size(177, 23);
            this.optioAuditorOnlySelectedSheets.TabIndex = 1;
            this.optioAuditorOnlySelectedSheets.TabStop = true;
            this.optioAuditorOnlySelectedSheets.Text = "Only selected sheets";
            this.optioAuditorOnlySelectedSheets.UseVisualStyleBackColor = true;
            this.optioAuditorOnlySelectedSheets.CheckedChanged += new System.EventHandler(this.optioAuditorOnlySelectedSheets_CheckedChanged);
            // 
            // txtPHAOutput
            // 
            this.txtPHAOutput.BackColor = System.Drawing.SystemColors.Window;
            this.txtPHAOutput.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPHAOutput.Location = new System.Drawing.Point(10, 120);
            this.txtPHAOutput.Margin = new System.Windows.Forms.Padding(0);
            this.txtPHAOutput.Multiline = true;
            this.txtPHAOutput.Name = "txtPHAOutput";
            this.txtPHAOutput.ReadOnly = true;
            this.txtPHAOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPHAOutput.Size = new System.Drawing.Size(1248, 692);
            this.txtPHAOutput.TabIndex = 10;
            // 
            // treReportOrder
            // 
            this.treReportOrder.Location = new System.Drawing.Point(8, 38);
            this.treReportOrder.Margin = new System.Windows.Forms.Padding(4);
            this.treReportOrder.Name = "treReportOrder";
            this.treReportOrder.Size = new System.Drawing.Size(378, 283);
            this.treReportOrder.TabIndex = 0;
            // 
            // lstPHAGlobal
            // 
            this.lstPHAGlobal.BackColor = System.Drawing.Color.FromArgb(243, 247, 252);
            this.lstPHAGlobal.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstPHAGlobal.FormattingEnabled = true;
            this.lstPHAGlobal.ItemHeight = 16;
            this.lstPHAGlobal.Location = new System.Drawing.Point(10, 113);
            this.lstPHAGlobal.Margin = new System.Windows.Forms.Padding(4);
            this.lstPHAGlobal.Name = "lstPHAGlobal";
            this.lstPHAGlobal.SelectionMode = ((System.Windows.Forms.SelectionMode)((System.Windows.Forms.SelectionMode.One | System.Windows.Forms.SelectionMode.MultiExtended)));
            this.lstPHAGlobal.Size = new System.Drawing.Size(1212, 29);
            this.lstPHAGlobal.TabIndex = 0;
            // 
            // treNodes
            // 
            this.treNodes.Location = new System.Drawing.Point(8, 44);
            this.treNodes.Margin = new System.Windows.Forms.Padding(4);
            this.treNodes.Name = "treNodes";
            this.treNodes.ShowPlusMinus = false;
            this.treNodes.ShowRootLines = false;
            this.treNodes.Size = new System.Drawing.Size(319, 345);
            this.treNodes.TabIndex = 1;
            this.treNodes.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treNodes_AfterCheck);
            // 
            // optAllColumnsToEnd
            // 
            this.optAllColumnsToEnd.AutoSize = true;
            this.optAllColumnsToEnd.Location = new System.Drawing.Point(10, 39);
            this.optAllColumnsToEnd.Margin = new System.Windows.Forms.Padding(4);
            this.optAllColumnsToEnd.Name = "optAllColumnsToEnd";
            this.optAllColumnsToEnd.Size = new System.Drawing.Size(120, 23);
            this.optAllColumnsToEnd.TabIndex = 0;
            this.optAllColumnsToEnd.Text = "All Columns";
            this.optAllColumnsToEnd.UseVisualStyleBackColor = true;
            // 
            // optCustomizeColumns
            // 
            this.optCustomizeColumns.AutoSize = true;
            this.optCustomizeColumns.Enabled = false;
            this.optCustomizeColumns.Location = new System.Drawing.Point(10, 149);
            this.optCustomizeColumns.Margin = new System.Windows.Forms.Padding(4);
            this.optCustomizeColumns.Name = "optCustomizeColumns";
            this.optCustomizeColumns.Size = new System.Drawing.Size(174, 23);
            this.optCustomizeColumns.TabIndex = 3;
            this.optCustomizeColumns.Text = "Customize Columns";
            this.optCustomizeColumns.UseVisualStyleBackColor = true;
            this.optCustomizeColumns.Visible = false;
            // 
            // optAllColumns
            // 
            this.optAllColumns.AutoSize = true;
            this.optAllColumns.Checked = true;
            this.optAllColumns.Location = new System.Drawing.Point(10, 76);
            this.optAllColumns.Margin = new System.Windows.Forms.Padding(4);
            this.optAllColumns.Name = "optAllColumns";
            this.optAllColumns.Size = new System.Drawing.Size(297, 23);
            this.optAllColumns.TabIndex = 1;
            this.optAllColumns.TabStop = true;
            this.optAllColumns.Text = "All Columns up to Recommendations";
            this.optAllColumns.UseVisualStyleBackColor = true;
            // 
            // optRecommendationOnly
            // 
            this.optRecommendationOnly.AutoSize = true;
            this.optRecommendationOnly.Location = new System.Drawing.Point(10, 113);
            this.optRecommendationOnly.Margin = new System.Windows.Forms.Padding(4);
            this.optRecommendationOnly.Name = "optRecommendationOnly";
            this.optRecommendationOnly.Size = new System.Drawing.Size(259, 23);
            this.optRecommendationOnly.TabIndex = 2;
            this.optRecommendationOnly.Text = "Recommendations Column only";
            this.optRecommendationOnly.UseVisualStyleBackColor = true;
            // 
            // optAllSheetsAtOnce
            // 
            this.optAllSheetsAtOnce.AutoSize = true;
            this.optAllSheetsAtOnce.Checked = true;
            this.optAllSheetsAtOnce.Location = new System.Drawing.Point(10, 39);
            this.optAllSheetsAtOnce.Margin = new System.Windows.Forms.Padding(4);
            this.optAllSheetsAtOnce.Name = "optAllSheetsAtOnce";
            this.optAllSheetsAtOnce.Size = new System.Drawing.Size(158, 23);
            this.optAllSheetsAtOnce.TabIndex = 0;
        }
    }
}

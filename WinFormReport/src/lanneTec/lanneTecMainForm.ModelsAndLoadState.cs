/*
 * Keeps the main form's per-model graph options in step with its model radio buttons, builds
 * output file names, and restores saved settings from an XML file in a temp folder. Each model
 * radio button carries an integer tag that indexes _uiSettings.FixedOptions.GraphOptions. When the
 * user moves between buttons or tab pages, the graph-setting control's current options are written
 * to the outgoing button's slot before the control is pointed at the new one. LoadState first
 * resets the content-section defaults, then reads input files, output folders, report options,
 * section sequences and graph options from the config file, and ignores the file when its version
 * element does not match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using calnoVio.ReportCommon;
using log4net;
using WinFormReport.Helpers;
using WinFormReport.Controls;
using BlankAttachment = calnoVio.ReportCommon.BlankAttachment;

namespace WinFormReport.lanneTec
{
    public partial class lanneTecMainForm : XtraForm
    {
        /// <summary>
        /// Runs once before the type is first used: it zeroes the page counters, sets up the logger
        /// and makes sure TempDir exists, so ConfigFileFull always points into a folder that is
        /// there.
        /// </summary>
        static lanneTecMainForm()
        {
            Log = LogManager.GetLogger(typeof(MainForm));
            modelNameSelection = new Dictionary<string, RadioButton>();
            projectScopePages = 0;
            psiCheckListPages = 0;
            executiveSummaryPages = 0;
            phaQAQCPages = 0;
            pastIncidentPages = 0;
            mocReviewPages = 0;
            riskMatrixPages = 0;
            dustCalculatorPages = 0;
            attendanceExperiencePages = 0;
            overallAttendancePages = 0;
            nodeSummaryPages = 0;
            recommendationSummaryPages = 0;
            userFilesPages = 0;
            TempDir = calnoVio.Base.Path.GetFolder();
            _pdfPassword = "<PDF_PASSWORD>";
            if (!Directory.Exists(TempDir))
            {
                Directory.CreateDirectory(TempDir);
            }
            // LoadState reads settings from this path.
            ConfigFileFull = System.IO.Path.Combine(TempDir, "lanneTec.xml");
        }

        /// <summary>
        /// Gives each model radio button the index of its slot in GraphOptions. Every tag here is
        /// distinct, so no two buttons share a slot. The highest is 49, which the 50-slot loops in
        /// the select-all and clear-all handlers cover. Other methods cast Tag straight to int, so
        /// a model button left untagged here would throw there.
        /// </summary>
        private void SetRadioButtonTags()
        {
            //row 0
            rbtnPipe2p.Tag = 2;
            rbtnPipel.Tag = 1;
            rbtnPipeV.Tag = 0;
            //row 1
            rbtnHeader2p.Tag = 9;
            rbtnHeaderL.Tag = 7;
            rbtnHeaderV.Tag = 8;

            //Pool Fire
            //row 2
            rbtnM2p.Tag = 41;
            rbtnM2p1.Tag = 42;
            //row 3
            rbtnM2p2.Tag = 43;
            rbtnM2p3.Tag = 44;

            //Flash Fire
            rbtnMugf.Tag = 37;
            rbtnMugf1.Tag = 38;
            rbtnMugf2.Tag = 39;
            rbtnMugf3.Tag = 40;

            //Jet Fire
            //row 4
            rbtnJetd.Tag = 16;
            rbtnJet2p.Tag = 35;
            //row 5
            rbtnGfjet.Tag = 17;
            rbtnFjet2p.Tag = 31;

            //row 6
            rbtnIgpc.Tag = 18;
            rbtnFdur.Tag = 19;
            //row 7
            rbtnLpool.Tag = 20;
            rbtniFlow.Tag = 10;
            rbtnHcfp.Tag = 21;

            //Explosions
            //row 9
            rbtnVapor.Tag = 25;
            rbtn2P.Tag = 26;
            rbtnFragTraj.Tag = 27;
            rbtnTNT.Tag = 24;
            //row 10
            rbtnTNOShock.Tag = 28;
            rbtnTNOMulti.Tag = 29;
            rbtnStrehlow.Tag = 30;

            //Fireball & VCE
            //row 11
            rbtnVCFire.Tag = 32;
            rbtnFireball.Tag = 33;

            //Water Spray & Curtain
            //row 12
            rbtnWaterSp.Tag = 34;

            //Gas Dispersion
            //row 13
            rbtnHeavyGasInt.Tag = 22;
            rbtnHeavyGasCont.Tag = 23;

            //Spill
            //row 14
            rbtnSLAB.Tag = 36;

            //overpressure indoor
            rbtnIndoor.Tag = 45;

            //stationary fire
            rbtnlflow.Tag = 46;

            //New optional models
            rbtnVaporDustDeflag.Tag = 12;

            rbtnDropEvapTraj.Tag = 47;
            rbtnVaporExp.Tag = 49;
        }

        /// <summary>
        /// Walks the control tree depth-first and stores the graph-setting control's current
        /// options in the slot of each checked, int-tagged radio button it finds. A null control
        /// ends the walk at once.
        /// </summary>
        private void SaveGraphicOptionForTab(Control ctrl)
        {
            if (ctrl == null)
                return;
            if (ctrl is RadioButton radioButton)
            {
                // A checked button whose Tag is not an int is skipped rather than cast.
                if (radioButton.Checked && radioButton.Tag is int)
                {
                    var index = (int)radioButton.Tag;
                    //Set options for the tab
                    _uiSettings.FixedOptions.GraphOptions[index] =
                        graphSettingControl.GetGraphOptions();
                }

                // The walk stops at any radio button, checked or not, and does not look at its
                // children.
                return;
            }

            if (!ctrl.HasChildren)
                return;
            // Every checked, tagged button in the subtree gets the same options. A page holding
            // checked buttons in two separate groups therefore writes to both slots.
            foreach (Control child in ctrl.Controls)
            {
                SaveGraphicOptionForTab(child);
            }
        }

        /// <summary>
        /// Saving must happen before the switch. If _currentRadioButton were updated first, the
        /// outgoing model's options would land in the incoming model's slot. rbtn.Tag must hold an
        /// int, as SetRadioButtonTags sets, or the cast throws.
        /// </summary>
        private void ModelRadioButtonChanged(RadioButton rbtn)
        {
            // On the very first change there is no previous model, so nothing is saved.
            if (_currentRadioButton != null)
            {
                //Set-UI to current tab radio button
                _uiSettings.FixedOptions.GraphOptions[(int) _currentRadioButton.Tag] =
                    graphSettingControl.GetGraphOptions();
            }

            var currentRbTag = (int) rbtn.Tag;
            // Points the graph-setting control at the new model's slot so it shows that model's
            // options.
            graphSettingControl.SetIndex(currentRbTag);

            _currentRadioButton = rbtn;
        }

        private void btnSelectAllModels_Click(object sender, EventArgs e)
        {
            // Without a current model the handler does nothing. The clear-all handler below has no
            // such guard.
            if (_currentRadioButton == null)
                return;
            // Covers slots 0 to 49, the full range of tags in SetRadioButtonTags. Each slot is
            // copied from the matching entry of G.EnabledGraphOptions.
            for (int i = 0; i < 50; i++)
            {
                _uiSettings.FixedOptions.GraphOptions[i] = G.EnabledGraphOptions[i];
            }

            graphSettingControl.SelectAll();
        }

        private void btnClearAllModels_Click(object sender, EventArgs e)
        {
            // Zeroes all 50 slots, including those of models on other tabs, then clears the
            // visible control to match.
            for (int i = 0; i < 50; i++)
            {
                _uiSettings.FixedOptions.GraphOptions[i] = 0;
            }

            graphSettingControl.ClearAll();
        }

        /// <summary>
        /// find selected radio button in the given option group
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        private RadioButton FindSelectedRadioButon(Control ctrl)
        {
            // Returns the first checked radio button found depth-first in control order, or null
            // when there is none. A radio button is never searched for children.
            if (ctrl is RadioButton rb)
            {
                return rb.Checked ? rb : null;
            }

            if (!ctrl.HasChildren)
                return null;
            foreach (Control child in ctrl.Controls)
            {
                var trb = FindSelectedRadioButon(child);
                if (trb != null)
                    return trb;
            }

            return null;
        }

        /// <summary>
        /// This is for enabling a model if no one is still enabled
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="mustBeChecked"></param>
        /// <returns></returns>
        private RadioButton FindEnabledRadioButon(Control ctrl, bool mustBeChecked = false)
        {
            // The mustBeChecked flag only affects a radio button. A container always runs both
            // passes over its own children: first checked and enabled, then merely enabled. So the
            // preference for a checked button holds within one container level. An enabled but
            // unchecked button in an earlier group is returned before a checked one in a later
            // group.
            if (ctrl is RadioButton rb)
            {
                // With mustBeChecked false, any enabled button qualifies. With it true, the button
                // must also be checked. A disabled button never qualifies.
                return rb.Enabled && (rb.Checked || !mustBeChecked) ? rb : null;
            }

            if (!ctrl.HasChildren)
                return null;
            foreach (Control child in ctrl.Controls)
            {
                // First pass: prefer a child button that is already checked.
                var trb = FindEnabledRadioButon(child, true);
                if (trb != null)
                    return trb;
            }

            foreach (Control child in ctrl.Controls)
            {
                // Second pass: fall back to the first enabled child button.
                var trb = FindEnabledRadioButon(child, false);
                if (trb != null)
                    return trb;
            }

            return null;
        }

        private void tabModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen page is remembered in _selectedTabModelPage for later use.
            _selectedTabModelPage = pgModels.SelectedTabPage;
            var trb = FindSelectedRadioButon(_selectedTabModelPage);
            // A page with no checked button leaves the graph group box as it was and makes no
            // model change.
            if (trb == null)
                return;
            // Stores the previous model's options and shows this page's checked model.
            ModelRadioButtonChanged(trb);
            //check if the current tabPage has any enabled Radio button, if yes, check the first of it
            //if not - enable the first of its own
            //this solution is not generic
            var enabled = FindEnabledRadioButon(_selectedTabModelPage);
            // When the page has an enabled button, the group box is enabled and that button is
            // checked. Otherwise the graph options are locked for this page.
            if (enabled != null)
            {
                EnableGraphsGroupBox(true);
                enabled.Checked = true;
            }
            else
            {
                EnableGraphsGroupBox(false);
            }
        }

        /// <summary>
        /// create a set of file names based on the report options
        /// </summary>
        /// <param name="fileFull"></param>
        /// <returns></returns>
        private List<string> GetOutputFileNames(string fileFull)
        {
            // XPS names come before PDF names. With both formats set the list holds each name
            // twice, once per extension. With neither, it is empty.
            var fileNames = new List<string>();
            if (_uiSettings.FixedOptions.Has(OptionEnum.Xps))
            {
                fileNames.AddRange(GetOutputFileNames(fileFull, "xps"));
            }

            if (_uiSettings.FixedOptions.Has(OptionEnum.Pdf))
            {
                fileNames.AddRange(GetOutputFileNames(fileFull, "pdf"));
            }
            return fileNames;
        }

        /// <summary>
        /// create a set of output file name based on the report options
        /// </summary>
        /// <param name="fileFull">input File path</param>
        /// <param name="fileType">Extension of the output file</param>
        /// <returns></returns>
        private List<string> GetOutputFileNames(string fileFull, string fileType)
        {
            // Strips the folder and the last extension, so "C:\in\Plant.v2.xml" gives "Plant.v2".
            var fileName = System.IO.Path.GetFileNameWithoutExtension(System.IO.Path.GetFileName(fileFull));

            List<string> fileList = new List<string>();
            // Report methods are tested in a fixed order: key-based, scenario, equipment, model.
            // Only the first flag found adds names, and no flag at all gives an empty list.
            if (_uiSettings.ReportMethod.HasFlag(ReportMethodEnum.ScKeyBased))
            {
                // Key-based reports add one file per report-type flag in this order. For example,
                // "Plant.xml" with Full and Overpressure set for "pdf" gives "OutDir\Plant -
                // Full.pdf" and then "OutDir\Plant - Overpressure.pdf". With no type flags the
                // list stays empty.
                if (_uiSettings.ReportTypes.HasFlag(ReportTypeEnum.FullReport))
                {
                    fileList.Add(System.IO.Path.Combine(_uiSettings.OutDir, $"{fileName} - Full.{fileType}"));
                }

                if (_uiSettings.ReportTypes.HasFlag(ReportTypeEnum.OverpressureReport))
                {
                    fileList.Add(System.IO.Path.Combine(_uiSettings.OutDir,
                        $"{fileName} - Overpressure.{fileType}"));
                }

                if (_uiSettings.ReportTypes.HasFlag(ReportTypeEnum.SpecSheet))
                {
                    fileList.Add(System.IO.Path.Combine(_uiSettings.OutDir,
                        $"{fileName} - SpecSheet.{fileType}"));
                }

                if (_uiSettings.ReportTypes.HasFlag(ReportTypeEnum.VisioPIDReport))
                {
                    fileList.Add(System.IO.Path.Combine(_uiSettings.OutDir, $"{fileName} - VisioPID.{fileType}"));
                }
                if (_uiSettings.ReportTypes.HasFlag(ReportTypeEnum.PSODiagram))
                {
                    fileList.Add(System.IO.Path.Combine(_uiSettings.OutDir, $"{fileName} - PSODiagram.{fileType}"));
                }

            }
            else if (_uiSettings.ReportMethod.HasFlag(ReportMethodEnum.ScenarioBased))
            {
                    // The other methods each add exactly one name per extension, with the method
                    // as the suffix.
                    fileList.Add(System.IO.Path.Combine(_uiSettings.OutDir, $"{fileName} - ScenarioBased.{fileType}"));
            }
            else if (_uiSettings.ReportMethod.HasFlag(ReportMethodEnum.EquipmentBased))
            {
                fileList.Add(System.IO.Path.Combine(_uiSettings.OutDir, $"{fileName} - EquipmentBased.{fileType}"));
            }
            else if (_uiSettings.ReportMethod.HasFlag(ReportMethodEnum.ModelBased))
            {
                fileList.Add(System.IO.Path.Combine(_uiSettings.OutDir, $"{fileName} - ModelBased.{fileType}"));
            }

            return fileList;
        }

        private void ToggleScBased()
        {
            // The options button stays enabled for every method, while the report-type group is
            // only usable for key-based reports.
            btnSCReportOptions.Enabled = true;
            grpReportType.Enabled = rbtnScKeyBased.Checked;
        }

        #region | SaveState |

        /// <summary>
        /// Load State from Config Dir
        /// </summary>
        private void LoadState(bool loadFiles)
        {
            // These defaults are set before the file is read. A missing file, a version mismatch
            // or an exception therefore leaves the sequences and selections at these values.
            _uiSettings.FixedOptions.ContentSectionSequence = SectionNames.Default_Sequence;
            _uiSettings.FixedOptions.ContentSectionSelection = 8388607;
            _uiSettings.FixedOptions.ContentSectionSequenceSC = SectionNames.Default_SequenceSC;
            _uiSettings.FixedOptions.ContentSectionSelectionSC = 2097151;

            // Without a config file, only the defaults above apply and every control keeps its
            // current state.
            if (File.Exists(ConfigFileFull))
            {
                // Any exception, such as a missing attribute whose Value is read, ends loading
                // silently in the empty catch. Whatever was applied before that point stays.
                try
                {
                    XElement root = XElement.Load(ConfigFileFull);
                    XElement e = root.Element("version");
                    // A file with no version element, or one written for a different Version, is
                    // ignored entirely.
                    if (e == null || e.Value != Version.ToString())
                        return;

                    XElement files = root.Element("files");
                    // Files are only restored when the caller asks for them. Paths that no longer
                    // exist on disk are dropped.
                    if (loadFiles && files != null)
                    {
                        foreach (var fileE in files.Elements("file"))
                        {
                            if (File.Exists(fileE.Value))
                            {
                                _inputFileSet.Add(fileE.Value);
                            }
                        }

                        // Called once after all files are added, not per file.
                        RefreshUnitFiles(null);
                    }

                    XElement dirs = root.Element("dirs");
                    if (loadFiles && dirs != null)
                    {
                        var comparer = new IgnoreCaseComparer();
                        // The first stored folder becomes the combo box text, even if that folder
                        // was already in the list.
                        var first = true;
                        foreach (var dirE in dirs.Elements("dir"))
                        {
                            if (first)
                            {
                                first = false;
                                cmbDir.Text = dirE.Value;
                            }
                            // Folders already in _outputDirList, compared with IgnoreCaseComparer,
                            // are not added again.
                            if (_outputDirList.Contains(dirE.Value, comparer) == false)
                            {
                                _outputDirList.Add(dirE.Value);
                            }
                        }
                        // The combo box is rebuilt once the whole list is merged.
                        RefreshOutputDirComboBox();
                    }

                    XElement opt = root.Element("options");
                    if (opt != null)
                    {
                        // Each flag is applied only when its text parses as a bool. An unparsable
                        // value leaves that checkbox unchanged, but an absent attribute throws and
                        // ends the load.
                        if (bool.TryParse(opt.Attribute("full").Value, out var result))
                            chkFull.Checked = result;
                        if (bool.TryParse(opt.Attribute("visioPid").Value, out result))
                            chkPID.Checked = result;
                        if (bool.TryParse(opt.Attribute("specInFull").Value, out result))
                            chkFullwithSpecSheet.Checked = result;
                        if (bool.TryParse(opt.Attribute("overP").Value, out result))
                            chkOverpressure.Checked = result;
                        if (bool.TryParse(opt.Attribute("visioPagesOnly").Value, out result))
                            chkVisioPageOnly.Checked = result;
                        if (bool.TryParse(opt.Attribute("PSODiagramOnly").Value, out result))
                            chkPSFlowDiagPageOnly.Checked = result;
                        if (bool.TryParse(opt.Attribute("specSheet").Value, out result))
                            chkSpecSheet.Checked = result;
                        if (bool.TryParse(opt.Attribute("DeratedCapacity").Value, out result))
                            chkIncludeDerateCapacity.Checked = result;

                        // PDF output and font size type 1 are forced here whatever the file says.
                        chkPdf.Checked = true;
                        SetFontSizeType(1);

                        if (bool.TryParse(opt.Attribute("keyBased").Value, out result))
                            rbtnScKeyBased.Checked = result;
                        XElement secOpt = opt.Element("contentSeq");
                        if (secOpt != null)
                        {
                            // The sequence is stored as space-separated integers; for example, "3
                            // 1 2" gives [3, 1, 2]. Two spaces in a row produce an empty entry,
                            // which int.Parse rejects, so the load stops there.
                            var seq = secOpt.Value.Trim().Split(' ');
                            _uiSettings.FixedOptions.ContentSectionSequence = new int[seq.Length];
                            for (var i = 0; i < seq.Length; i++)
                                _uiSettings.FixedOptions.ContentSectionSequence[i] = int.Parse(seq[i]);
                        }
                        else
                        {
                            _uiSettings.FixedOptions.ContentSectionSequence = SectionNames.Default_Sequence;
                        }

                        secOpt = opt.Element("contentSelect");
                        if (secOpt != null)
                        {
                            // int.TryParse writes 0 on failure, so an unparsable selection becomes
                            // 0 rather than keeping the default.
                            int.TryParse(secOpt.Value, out _uiSettings.FixedOptions.ContentSectionSelection);
                        }
                        else
                        {
                            _uiSettings.FixedOptions.ContentSectionSelection = 8388607;
                        }
                    }

                    // The SC sequence and selection are read the same way as the sequence and
                    // selection above, with their own defaults.
                    XElement sceOpt = opt.Element("contentSeqSC");
                    if (sceOpt != null)
                    {
                        var seq = sceOpt.Value.Trim().Split(' ');
                        _uiSettings.FixedOptions.ContentSectionSequenceSC = new int[seq.Length];
                        for (var i = 0; i < seq.Length; i++)
                            _uiSettings.FixedOptions.ContentSectionSequenceSC[i] = int.Parse(seq[i]);
                    }
                    else
                    {
                        _uiSettings.FixedOptions.ContentSectionSequenceSC = SectionNames.Default_SequenceSC;
                    }

                    sceOpt = opt.Element("contentSelectSC");
                    if (sceOpt != null)
                    {
                        int.TryParse(sceOpt.Value, out _uiSettings.FixedOptions.ContentSectionSelectionSC);
                    }
                    else
                    {
                        _uiSettings.FixedOptions.ContentSectionSelectionSC = 2097151;
                    }

                    // Logo and unit choices are reset to these buttons on every successful load,
                    // regardless of the file.
                    rbtnScLogo.Checked = true;
                    rbtnScUnit.Checked = true;


                    XElement graphsOpt = root.Element("graphics");
                    if (graphsOpt != null)
                    {
                        var graphOptions = _uiSettings.FixedOptions;

                        // Each graph attribute must be present and parse as a ulong, or the load
                        // stops. Slots not named here, such as 27, 36, 38 to 40 and 42 to 49, keep
                        // whatever value they had before.
                        graphOptions.GraphOptions[0] = ulong.Parse(graphsOpt.Attribute("pipeg").Value);
                        graphOptions.GraphOptions[1] = ulong.Parse(graphsOpt.Attribute("pipel").Value);
                        graphOptions.GraphOptions[2] = ulong.Parse(graphsOpt.Attribute("pipe2p").Value);
                        graphOptions.GraphOptions[3] = ulong.Parse(graphsOpt.Attribute("qszfirev").Value);
                        graphOptions.GraphOptions[4] = ulong.Parse(graphsOpt.Attribute("qsz2pfl").Value);
                        graphOptions.GraphOptions[5] = ulong.Parse(graphsOpt.Attribute("vapthrel").Value);
                        graphOptions.GraphOptions[6] = ulong.Parse(graphsOpt.Attribute("liqthrel").Value);
                        graphOptions.GraphOptions[7] = ulong.Parse(graphsOpt.Attribute("headerl").Value);
                        graphOptions.GraphOptions[8] = ulong.Parse(graphsOpt.Attribute("headerg").Value);
                        graphOptions.GraphOptions[9] = ulong.Parse(graphsOpt.Attribute("header2p").Value);
                        graphOptions.GraphOptions[10] = ulong.Parse(graphsOpt.Attribute("iflow").Value);
                        graphOptions.GraphOptions[37] = ulong.Parse(graphsOpt.Attribute("mugf").Value);
                        graphOptions.GraphOptions[41] = ulong.Parse(graphsOpt.Attribute("m2p").Value);
                        graphOptions.GraphOptions[11] = ulong.Parse(graphsOpt.Attribute("ubhl").Value);
                        // The "confined" attribute is stored at index 12, the
                        // same value used as the tag of rbtnVaporDustDeflag, so the loaded setting
                        // and that radio button share one slot.
                        graphOptions.GraphOptions[12] = ulong.Parse(graphsOpt.Attribute("confined").Value);
                        graphOptions.GraphOptions[13] = ulong.Parse(graphsOpt.Attribute("apilrv").Value);
                        graphOptions.GraphOptions[14] = ulong.Parse(graphsOpt.Attribute("apisteam").Value);
                        graphOptions.GraphOptions[15] = ulong.Parse(graphsOpt.Attribute("fgas").Value);
                        graphOptions.GraphOptions[16] = ulong.Parse(graphsOpt.Attribute("jetd").Value);
                        graphOptions.GraphOptions[17] = ulong.Parse(graphsOpt.Attribute("gfjet").Value);
                        graphOptions.GraphOptions[18] = ulong.Parse(graphsOpt.Attribute("igpc").Value);
                        graphOptions.GraphOptions[19] = ulong.Parse(graphsOpt.Attribute("fdur").Value);
                        graphOptions.GraphOptions[20] = ulong.Parse(graphsOpt.Attribute("lpool").Value);
                        graphOptions.GraphOptions[21] = ulong.Parse(graphsOpt.Attribute("hcfp").Value);
                        graphOptions.GraphOptions[24] = ulong.Parse(graphsOpt.Attribute("uvce").Value);
                        graphOptions.GraphOptions[29] = ulong.Parse(graphsOpt.Attribute("multi").Value);
                        graphOptions.GraphOptions[28] = ulong.Parse(graphsOpt.Attribute("shock").Value);
                        graphOptions.GraphOptions[30] = ulong.Parse(graphsOpt.Attribute("strehlow").Value);
                        graphOptions.GraphOptions[25] = ulong.Parse(graphsOpt.Attribute("tkop").Value);
                        graphOptions.GraphOptions[26] = ulong.Parse(graphsOpt.Attribute("tkop2p").Value);
                        graphOptions.GraphOptions[32] = ulong.Parse(graphsOpt.Attribute("vcfire").Value);
                        graphOptions.GraphOptions[34] = ulong.Parse(graphsOpt.Attribute("wcurt").Value);
                        graphOptions.GraphOptions[22] = ulong.Parse(graphsOpt.Attribute("ihgas").Value);
                        graphOptions.GraphOptions[23] = ulong.Parse(graphsOpt.Attribute("chgas").Value);
                        graphOptions.GraphOptions[35] = ulong.Parse(graphsOpt.Attribute("jet2p").Value);
                        graphOptions.GraphOptions[31] = ulong.Parse(graphsOpt.Attribute("fjet2p").Value);
                        graphOptions.GraphOptions[33] = ulong.Parse(graphsOpt.Attribute("fball").Value);

                        // Everything from here to the end of the block sits inside the graphics
                        // check. The format, the tolerance, the custom author, client and
                        // supervisor strings, and UIState are restored only when a graphics
                        // element exists.
                        rbtnFormat00.Checked = true;
                        chkTolerance.Checked = true;

                        // Each custom string is only replaced when its element is present.
                        // Otherwise the current value stays.
                        XElement authorElem = root.Element("CustomAuthor");
                        if (authorElem != null)
                        {
                            customAuthorString = authorElem.Value;
                        }
                        XElement clientElem = root.Element("CustomClient");
                        if (clientElem != null)
                        {
                            customClientString = clientElem.Value;
                        }
                        XElement supervisorElem = root.Element("CustomSupervisor");
                        if (supervisorElem != null)
                        {
                            customSupervisorString = supervisorElem.Value;
                        }

                        // we are using global options
                        WinFormReport.Helpers.UIState.Load(root);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Rebuilds Helper.SectionList from the userSections element, in document order. This
        /// method has no try block, so a missing userSections element, attribute or required child
        /// throws to the caller.
        /// </summary>
        private void LoadUserSections(XElement root)
        {
            // Load user sections
            XElement userSectionXe = root.Element("userSections");
            // When hasData is true, user sections force PDF output and disable XPS. When it is
            // false, the existing section list is left untouched.
            if (bool.Parse(userSectionXe.Attribute("hasData").Value))
            {
                chkPdf.Checked = true;
                chkXps.Checked = false;
                chkXps.Enabled = false;
                // The list is cleared before parsing. An exception part way through therefore
                // leaves only the sections read so far.
                Helper.SectionList.Clear();
                foreach (XElement userSectionE in userSectionXe.Elements("userSection"))
                {
                    string secType = userSectionE.Attribute("type").Value;
                    // Types other than "blank", "fixed" and "pdf" are skipped without error.
                    if (secType == "blank")
                    {
                        // Title, pages and hasCover are required, while a missing subtitle element
                        // gives a null Subtitle.
                        var blank = new BlankAttachment
                        {
                            Title = userSectionE.Element("title").Value,
                            Pages = int.Parse(userSectionE.Element("pages").Value),
                            HasCoverPage = bool.Parse(userSectionE.Attribute("hasCover").Value),
                            Subtitle = userSectionE.Element("subtitle")?.Value
                        };
                        Helper.SectionList.Add(blank);
                    }

                    else if (secType == "fixed")
                    {
                        // A fixed section takes only its title.
                        var section = new FixedSection(userSectionE.Element("title").Value);
                        Helper.SectionList.Add(section);
                    }
                    else if (secType == "pdf")
                    {
                        var pdf = new EmbeddedFileAttachment()
                        {
                            Title = userSectionE.Element("title").Value,
                            FilePath = userSectionE.Element("path").Value,
                            TotalPages = int.Parse(userSectionE.Element("pages").Value),

                        };
                        var pdfMode = userSectionE.Element("mode");
                        if (pdfMode != null)
                        {
                            // The mode text must match a PageSelectionMode member name, or
                            // Enum.Parse throws. When the mode element is absent, SelectionMode
                            // keeps its initial value.
                            var mode = (PageSelectionMode)Enum.Parse(typeof(PageSelectionMode), pdfMode.Value);
                            pdf.SelectionMode = mode;
                            // Only Range mode reads the from and to bounds. For other modes From
                            // and To are left as constructed.
                            if (mode == PageSelectionMode.Range)
                            {
                                pdf.From = int.Parse(pdfMode.Attribute("from").Value);
                                pdf.To = int.Parse(pdfMode.Attribute("to").Value);
                            }
                        }
                        // hasCover is required for pdf sections too, while subtitle is optional,
                        // as for blank sections.
                        pdf.HasCoverPage = bool.Parse(userSectionE.Attribute("hasCover").Value);
                        pdf.Subtitle = userSectionE.Element("subtitle")?.Value;
                        Helper.SectionList.Add(pdf);
                    }
                }
            }
        }

        #endregion //end_SaveState
    }
}

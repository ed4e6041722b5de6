/*
 * Loads and saves the report tool's settings in an XML file in a per-user folder, and keeps the
 * model radio buttons, model tabs and graph-option slots in step. LoadSettings reads the file only
 * when its version element matches, then calls section loaders that differ for the two launch
 * modes, and finishes with UIState. SaveSettings writes the same sections plus the version in one
 * settings element. Each model radio button carries an integer Tag that indexes
 * uiSettings.FixedOptions.GraphOptions, and currentRadioButton records which slot the graph
 * control is editing. The prepare-report part runs the project files through a BackgroundWorker
 * and reports progress and failure back to the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Security.Policy;

using calnoVio.ReportCommon;
using calnoVio.ScObj;
using calnoVio.Report.Model;
using WinFormReport.Helpers;

namespace WinFormReport
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The static constructor runs once before any MainForm is used, so TempDir exists and
        /// configFileFull points into it before LoadSettings or SaveSettings touch the file.
        /// </summary>
        static MainForm()
        {
            TempDir = calnoVio.Base.Path.GetFolder();
            // Directory.CreateDirectory would also succeed on an existing folder; the check only
            // skips the call.
            if (!Directory.Exists(TempDir))
            {
                Directory.CreateDirectory(TempDir);
            }
            configFileFull = Path.Combine(TempDir, "WinFormReport.xml");
        }

        #region Load/Save Settings
        /// <summary>
        /// root lets a caller pass an XML tree it has already parsed; when it is null the config
        /// file is read here. loadFiles false restores only the window state and UIState, and
        /// bRefreshFiles is handed on to LoadInputFiles.
        /// </summary>
        private void LoadSettings(bool loadFiles, MainForm mFrm, XElement root = null, bool bRefreshFiles=true)
        {
            // With no saved file, or when running for the service app, the form keeps whatever
            // values it already has and UIState.Load is not reached.
            if (!File.Exists(configFileFull)) return;
            if (Global.isService) return; // Don't load setting if came from QRAService app.
            try
            {
                if (root == null)
                {
                    // XElement.Load throws on a malformed file; the catch below turns that into a
                    // warning instead of stopping the form.
                    root = XElement.Load(configFileFull);
                }

                XElement optionsElem;
                if (!isFromSuperChems)
                {
                    optionsElem = root.Element("options");
                }

                XElement versionElem = root.Element("version");
                // A file written by a different Version is ignored as a whole, so none of the
                // loaders see elements whose layout may differ. SaveSettings writes this element
                // first from the same Version value, so a file saved by this build always passes.
                if (versionElem == null || versionElem.Value != Version.ToString())
                {
                    return;
                }

                // Window placement is restored even when loadFiles is false.
                LoadWin(root);
                if (loadFiles)
                {
                    if (!isFromSuperChems)
                    {
                        LoadAccuracy(root);
                        LoadContentList(root);
                        LoadCoverFontSize(root);
                        LoadCustomCoverInfo(root);
                        LoadMethod(root);
                        LoadOutputDirList(root);
                        LoadOutputFormat(root);
                        LoadReportAdjustments(root);
                        LoadSKBasedOption(root);
                        LoadUserDefinedSections(root);
                        LoadUnit(root);
                        LoadPRVOpGraph(root);
                        LoadPRVBpGraph(root);
                        // The project-dependent parts (logo and per-model graph options) are only
                        // applied when a project item is selected.
                        if (!string.IsNullOrEmpty(strSelectedItem))
                        {
                            LoadLogo(root);
                            // If the saved file lists any model that the selected project does not
                            // contain, the stored graph options are not applied and the defaults
                            // handler is run instead, so options are not applied to models missing
                            // from the project.
                            bool bCompResult = CompProjFileXML(root, strSelectedItem);
                            if (!bCompResult)
                            {
                                DefaultSettings_Click(null, EventArgs.Empty);
                            }
                            else
                            {
                                LoadGraphicOptions(root);
                            }
                        }
                    }
                    else
                    {
                        // The second launch mode restores a larger set, including the input files
                        // and the content section order and selection for both report kinds.
                        LoadSelectionSequence();
                        LoadInputFiles(root, bRefreshFiles);
                        LoadOutputDirList(root);
                        LoadSKBasedOption(root);
                        LoadOutputFormat(root);
                        LoadReportAdjustments(root);
                        LoadCoverFontSize(root);
                        LoadMethod(root);
                        optionsElem = root.Element("options");
                        XElement element = optionsElem.Element("contentSeq");
                        if (optionsElem != null)
                        {
                            if (element != null)
                            {
                                // The sequence is stored as integers separated by single spaces;
                                // for example "3 1 2" gives ContentSectionSequence = [3, 1, 2].
                                // Two spaces in a row give an empty entry, and int.Parse then
                                // throws, which ends loading through the outer catch.
                                string value = element.Value.Trim();
                                string[] values = value.Split(' ');
                                uiSettings.FixedOptions.ContentSectionSequence = new int[values.Length];
                                for (int i = 0; i < values.Length; i++)
                                {
                                    uiSettings.FixedOptions.ContentSectionSequence[i] = int.Parse(values[i]);
                                }
                            }
                            else
                            {
                                // Without a stored sequence the shared default array from
                                // SectionNames is used.
                                uiSettings.FixedOptions.ContentSectionSequence = SectionNames.Default_Sequence;
                            }

                            element = optionsElem.Element("contentSelect");
                            if (element != null)
                            {
                                // TryParse writes straight into the field; on text that is not a
                                // number the field becomes 0 rather than keeping its previous
                                // value.
                                int.TryParse(element.Value, out uiSettings.FixedOptions.ContentSectionSelection);
                            }
                            else
                            {
                                // A fixed default selection value is used when the file has no
                                // contentSelect element.
                                uiSettings.FixedOptions.ContentSectionSelection = 8388607;
                            }
                        }

                        // The SC sequence and selection follow the same format and fallback rules
                        // as the two values above, with their own defaults.
                        element = optionsElem.Element("contentSeqSC");
                        if (element != null)
                        {
                            string value = element.Value.Trim();
                            string[] values = value.Split(' ');
                            uiSettings.FixedOptions.ContentSectionSequenceSC = new int[values.Length];
                            for (int i = 0; i < values.Length; i++)
                            {
                                uiSettings.FixedOptions.ContentSectionSequenceSC[i] = int.Parse(values[i]);
                            }
                        }
                        else
                        {
                            uiSettings.FixedOptions.ContentSectionSequenceSC = SectionNames.Default_SequenceSC;
                        }

                        element = optionsElem.Element("contentSelectSC");
                        if (element != null)
                        {
                            // As above, unparsable text leaves this field at 0.
                            int.TryParse(element.Value, out uiSettings.FixedOptions.ContentSectionSelectionSC);
                        }
                        else
                        {
                            uiSettings.FixedOptions.ContentSectionSelectionSC = 2097151;
                        }
                        LoadLogo(root);
                        LoadUnit(root);
                        LoadUserDefinedSections(root);
                        LoadGraphicOptions(root);
                        LoadAccuracy(root);
                    }
                }

                // UIState is restored last, after every section loader has run; an exception in
                // any earlier loader skips it and the remaining loaders.
                UIState.Load(root);
            }
            catch (Exception Ex)
            {
                // Every load failure, from file parsing to a bad number, ends here as one warning
                // message; values set before the failure stay applied.
                Messenger.Show(Ex.Message, "Warning", true, true);
            }
        }

        /// <summary>
        /// Returns true when every model name stored in the settings also appears in the selected
        /// project's model list. For example stored [A, B] against project [A, B, C] gives true,
        /// while stored [A, D] gives false at D. An empty stored list gives true. The comparison is
        /// by exact string equality through List.Contains.
        /// </summary>
        public bool CompProjFileXML(XElement root, string strSelectedItem)
        {
            bool bIncluded = true;
            List<string> projModels = LoadProjModelList(strSelectedItem);
            List<string> storedModels = LoadStoredModelList(root);
            foreach(string model in storedModels)
            {
                if (!projModels.Contains(model))
                {
                    bIncluded = false;
                    // One missing model is enough to decide the result, so the scan stops there.
                    break;
                }
            }

            return bIncluded;
        }

        /// <summary>
        /// Nothing is written when there is no project file name or when the user has turned saving
        /// off with chkSaveSettings.
        /// </summary>
        private void SaveSettings(MainForm mFrm, calnoVio.DBObj.DBManager db, string strProjFileName)
        {
            if (string.IsNullOrEmpty(strProjFileName)) return;
            if (chkSaveSettings.Checked)
            {
                try
                {
                    // The version element goes in first; LoadSettings compares it to Version and
                    // discards the whole file on any mismatch.
                    XElement settings = new XElement("settings", new XElement("version", Version));
                    // The section savers each add their own child elements to settings; the
                    // loaders look elements up by name, so the call order only decides the order
                    // in the file.
                    SaveProjectFileName(settings, strProjFileName);
                    SaveAccuracy(settings);
                    SaveContentList(settings);
                    SaveCoverFontSize(settings);
                    SaveCustomCoverInfo(settings);
                    SaveGraphicOptions(settings);
                    SaveLogo(settings);
                    SaveMethod(settings);
                    // The stored model list is what CompProjFileXML later checks against the
                    // selected project.
                    SaveModels(settings, strProjFileName);
                    SaveOutputDirList(settings);
                    SaveOutputFormat(settings);
                    SaveReportAdjustments(settings);
                    SaveSKBasedOption(settings);
                    SaveUserDefinedSection(settings);
                    SaveUnit(settings);
                    SaveWin(settings);
                    SavePRVOpGraph(settings);
                    SavePRVBpGraph(settings);
                    UIState.Save(settings);
                    // The config file is written before SaveXMLFileSettings runs, so a failure in
                    // that last step still leaves the file saved.
                    settings.Save(configFileFull);

                    SaveXMLFileSettings(settings, db);
                }
                catch (Exception Ex)
                {
                    // As in LoadSettings, any failure is only shown as a warning.
                    Messenger.Show(Ex.Message, "Warning", true, true);
                }
            }
        }


        #endregion Load/Save Settings

        /// <summary>
        /// Gives each model tab page an integer Tag used as a GraphOptions index. Several values
        /// match the Tag of the radio button for the same model set in SetRadioButtonTags; for
        /// example tabpipe2p and rbtnPipe2p both get 2. rbtnM2p1 to rbtnM2p3 and rbtnMugf1 to
        /// rbtnMugf3 are assigned here as well as in SetRadioButtonTags, with the same values.
        /// </summary>
        private void SetTabTags()
        {
            tablpool.Tag = 20;
            tabm2p.Tag = 41;
            rbtnM2p1.Tag = 42;
            rbtnM2p2.Tag = 43;
            rbtnM2p3.Tag = 44;
            tabmugf.Tag = 37;
            rbtnMugf1.Tag = 38;
            rbtnMugf2.Tag = 39;
            rbtnMugf3.Tag = 40;
            tablflow.Tag = 46;
            tabpipe2p.Tag = 2;
            tabpipel.Tag = 1;
            tabpipeg.Tag = 0;
            tabheader2p.Tag = 9;
            tabheaderl.Tag = 7;
            tabheaderg.Tag = 8;
            tabjetd.Tag = 16;
            tab2pjet.Tag = 35;
            tabfdur.Tag = 18;
            tabigp.Tag = 19;
            tabpb1.Tag = 36;
            tabwcurt.Tag = 34;
            tabihgas.Tag = 22;
            tabchgas.Tag = 23;
            tabindoor.Tag = 45;
            tabhcfp.Tag = 21;
            tabgfjet.Tag = 17;
            tab2pfjet.Tag = 31;
            tabvcfire.Tag = 32;
            tabfball.Tag = 33;
            tabuvce.Tag = 24;
            tabshock.Tag = 28;
            tabmulti.Tag = 29;
            tabstrehlow.Tag = 30;
            tabtkop.Tag = 25;
            tabtkop2p.Tag = 26;
            tabmissile.Tag = 27;
        }

        /// <summary>
        /// Gives each model radio button the integer Tag that ModelRadioButtonChanged casts to pick
        /// the graph-option slot and the graph control index. The highest value assigned is 49,
        /// which fits the 50 slots cleared and filled by the select-all and clear-all buttons.
        /// </summary>
        private void SetRadioButtonTags()
        {
            rbtnPipe2p.Tag = 2;
            rbtnPipel.Tag = 1;
            rbtnPipeV.Tag = 0;
            rbtnHeader2p.Tag = 9;
            rbtnHeaderL.Tag = 7;
            rbtnHeaderV.Tag = 8;
            rbtnM2p.Tag = 41;
            rbtnM2p1.Tag = 42;
            rbtnM2p2.Tag = 43;
            rbtnM2p3.Tag = 44;
            rbtnMugf.Tag = 37;
            rbtnMugf1.Tag = 38;
            rbtnMugf2.Tag = 39;
            rbtnMugf3.Tag = 40;
            rbtnJetd.Tag = 16;
            rbtnJet2p.Tag = 35;
            rbtnGfjet.Tag = 17;
            rbtnFjet2p.Tag = 31;
            rbtnIgpc.Tag = 18;
            rbtnFdur.Tag = 19;
            rbtnLpool.Tag = 20;
            rbtniFlow.Tag = 10;
            rbtnHcfp.Tag = 21;
            rbtnVapor.Tag = 25;
            rbtn2P.Tag = 26;
            rbtnFragTraj.Tag = 27;
            rbtnTNT.Tag = 24;
            rbtnTNOShock.Tag = 28;
            rbtnTNOMulti.Tag = 29;
            rbtnStrehlow.Tag = 30;
            rbtnVCFire.Tag = 32;
            rbtnFireball.Tag = 33;
            rbtnWaterSp.Tag = 34;
            rbtnHeavyGasInt.Tag = 22;
            rbtnHeavyGasCont.Tag = 23;
            rbtnSLAB.Tag = 36;
            rbtnIndoor.Tag = 45;
            rbtnlflow.Tag = 46;
            rbtnVaporDustDeflag.Tag = 12;
            rbtnDropEvapTraj.Tag = 47;
            rbtnVaporExp.Tag = 49;
        }

        /// <summary>
        /// Walks a control tree depth first and copies the graph control's current options into the
        /// slot of the checked radio button found. A radio button ends the walk on that branch; one
        /// whose Tag is not an int is passed over.
        /// </summary>
        private void SaveGraphicOptionForTab(Control ctrl)
        {
            if (ctrl == null) return;
            if (ctrl is RadioButton)
            {
                RadioButton rbtn = ctrl as RadioButton;
                if (rbtn.Checked && rbtn.Tag is int)
                {
                    // Checked buttons in different branches each receive the same value from
                    // GetGraphOptions.
                    uiSettings.FixedOptions.GraphOptions[(int)(rbtn.Tag)] = graphSettingControl.GetGraphOptions();
                }
                return;
            }
            if (ctrl.HasChildren)
            {
                foreach (Control ctrl1 in ctrl.Controls)
                {
                    SaveGraphicOptionForTab(ctrl1);
                }
            }
        }

        /// <summary>
        /// CheckedChanged fires both on the button being unchecked and on the one being checked;
        /// only the checked one continues, so the switch runs once per selection change.
        /// </summary>
        private void ModelRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rbtn = (sender as RadioButton);
            RadioButton pre = new RadioButton();
            if (!rbtn.Checked)
            {
                return;
            }
            ModelRadioButtonChanged(rbtn);
        }

        /// <summary>
        /// Before moving to the new model, the options shown in graphSettingControl are stored in
        /// the slot of the previous currentRadioButton, so edits made for one model are kept when
        /// another is selected.
        /// </summary>
        private void ModelRadioButtonChanged(RadioButton rbtn)
        {
            int iIndex = -1;
            if (currentRadioButton != null)
            {
                uiSettings.FixedOptions.GraphOptions[(int)(currentRadioButton.Tag)] = graphSettingControl.GetGraphOptions();
            }
            try
            {
                // A Tag that is not an int makes this cast throw; the catch then only keeps the
                // message, so currentRadioButton and the graph control index stay on the previous
                // model.
                iIndex = (int)(rbtn.Tag);
                graphSettingControl.SetIndex(iIndex);
                // currentRadioButton is set after SetIndex so that the next change stores the
                // options under this button's slot.
                currentRadioButton = rbtn;
                SelectProperTab(rbtn);
            }
            catch (Exception Ex)
            {
                string testException = Ex.Message;
            }
        }

        /// <summary>
        /// Static, so every MainForm instance shares these model-name maps.
        /// </summary>
        static Dictionary<string, RadioButton> Model_Name_Selection = new Dictionary<string, RadioButton>();

        static Dictionary<string, TabPage> Model_TabName_Selection = new Dictionary<string, TabPage>();

        private void SelectProperTab(RadioButton rbtn)
        {
        }

        /// <summary>
        /// Does nothing until a model has been selected. Otherwise every one of the 50 slots is set
        /// from G.EnabledGraphOptions at the same index, and the graph control is told to select
        /// all.
        /// </summary>
        private void btnSelectAllModels_Click(object sender, EventArgs e)
        {
            if (currentRadioButton == null)
            {
                return;
            }
            for (int i = 0; i < 50; i++)
            {
                uiSettings.FixedOptions.GraphOptions[i] = G.EnabledGraphOptions[i];
            }
            graphSettingControl.SelectAll();
        }

        /// <summary>
        /// Maps the combo box position to the report method radio buttons and then updates the
        /// controls that depend on the key-based method.
        /// </summary>
        private void repMethodChanged_Click(object sender, EventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            repMethodChanged(cmb.SelectedIndex);
            ToggleScBased();
        }
        private void repMethodChanged(int iSel)
        {
            // Index 0 is key-based, 1 scenario-based, 2 model-based and 3 equipment-based; any
            // other value, such as -1 when nothing is selected, falls back to key-based.
            switch (iSel)
            {
                case 0:
                    rbtnScKeyBased.Checked = true;
                    rbtnScBased.Checked = false;
                    rbtnEquipBased.Checked = false;
                    rbtnModelBased.Checked = false;
                    break;
                case 1:
                    rbtnScKeyBased.Checked = false;
                    rbtnScBased.Checked = true;
                    rbtnEquipBased.Checked = false;
                    rbtnModelBased.Checked = false;
                    break;
                case 2:
                    rbtnScKeyBased.Checked = false;
                    rbtnScBased.Checked = false;
                    rbtnModelBased.Checked = true;
                    rbtnEquipBased.Checked = false;
                    break;
                case 3:
                    rbtnScKeyBased.Checked = false;
                    rbtnScBased.Checked = false;
                    rbtnModelBased.Checked = false;
                    rbtnEquipBased.Checked = true;
                    break;
                default:
                    rbtnScKeyBased.Checked = true;
                    rbtnScBased.Checked = false;
                    rbtnEquipBased.Checked = false;
                    rbtnModelBased.Checked = false;
                    break;
            }
        }

        /// <summary>
        /// Forwards the combo box position to the cover font radio buttons.
        /// </summary>
        private void coverFontChanged_Click(object sender, EventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            coverFontChanged(cmb.SelectedIndex);
        }
        private void coverFontChanged(int iSel)
        {
            // Positions 0 to 4 select small, medium, large, extra and user-defined in that order;
            // any other value falls back to medium.
            switch (iSel)
            {
                case 0:
                    rbtnSmall.Checked = true;
                    rbtnMedium.Checked = false;
                    rbtnLarge.Checked = false;
                    rbtnExtra.Checked = false;
                    btnUserDefined.Checked = false;
                    break;
                case 1:
                    rbtnSmall.Checked = false;
                    rbtnMedium.Checked = true;
                    rbtnLarge.Checked = false;
                    rbtnExtra.Checked = false;
                    btnUserDefined.Checked = false;
                    break;
                case 2:
                    rbtnSmall.Checked = false;
                    rbtnMedium.Checked = false;
                    rbtnLarge.Checked = true;
                    rbtnExtra.Checked = false;
                    btnUserDefined.Checked = false;
                    break;
                case 3:
                    rbtnSmall.Checked = false;
                    rbtnMedium.Checked = false;
                    rbtnLarge.Checked = false;
                    rbtnExtra.Checked = true;
                    btnUserDefined.Checked = false;
                    break;
                case 4:
                    rbtnSmall.Checked = false;
                    rbtnMedium.Checked = false;
                    rbtnLarge.Checked = false;
                    rbtnExtra.Checked = false;
                    btnUserDefined.Checked = true;
                    break;
                default:
                    rbtnSmall.Checked = false;
                    rbtnMedium.Checked = true;
                    rbtnLarge.Checked = false;
                    rbtnExtra.Checked = false;
                    btnUserDefined.Checked = false;
                    break;
            }
        }

        /// <summary>
        /// Sets the unit radio buttons from the combo box, then enables the base unit editor for
        /// every position except 0.
        /// </summary>
        private void unitsChanged_Click(object sender, EventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            unitsChanged(cmb.SelectedIndex);
            // Toggle the Edit Base Units according to customize selection!
            if (cmb.SelectedIndex == 0)
            {
                btnViewChangeUnit.Enabled = false;
            }
            else
            {
                btnViewChangeUnit.Enabled = true;
            }
            // The button background follows its enabled state, using the layout colour when
            // enabled and a fixed light grey otherwise.
            btnViewChangeUnit.BackColor = btnViewChangeUnit.Enabled ?
                Global.layout.buttonBGColor : Color.FromArgb(240, 240, 240);
        }

        private void unitsChanged(int iSel)
        {
            // Positions 1 to 4 select SI, English, metric and user units; 0, 5 and any other value
            // all select the rbtnScUnit button.
            switch (iSel)
            {
                case 0:
                    rbtnScUnit.Checked = true;
                    rbtnSiUnit.Checked = false;
                    rbtnEnglishUnit.Checked = false;
                    rbtnMetricUnit.Checked = false;
                    rbtnUserUnits.Checked = false;
                    break;
                case 1:
                    rbtnScUnit.Checked = false;
                    rbtnSiUnit.Checked = true;
                    rbtnEnglishUnit.Checked = false;
                    rbtnMetricUnit.Checked = false;
                    rbtnUserUnits.Checked = false;
                    break;
                case 2:
                    rbtnScUnit.Checked = false;
                    rbtnSiUnit.Checked = false;
                    rbtnEnglishUnit.Checked = true;
                    rbtnMetricUnit.Checked = false;
                    rbtnUserUnits.Checked = false;
                    break;
                case 3:
                    rbtnScUnit.Checked = false;
                    rbtnSiUnit.Checked = false;
                    rbtnEnglishUnit.Checked = false;
                    rbtnMetricUnit.Checked = true;
                    rbtnUserUnits.Checked = false;
                    break;
                case 4:
                    rbtnScUnit.Checked = false;
                    rbtnSiUnit.Checked = false;
                    rbtnEnglishUnit.Checked = false;
                    rbtnMetricUnit.Checked = false;
                    rbtnUserUnits.Checked = true;
                    break;
                case 5:
                    rbtnScUnit.Checked = true;
                    rbtnSiUnit.Checked = false;
                    rbtnEnglishUnit.Checked = false;
                    rbtnMetricUnit.Checked = false;
                    rbtnUserUnits.Checked = false;
                    break;
                default:
                    rbtnScUnit.Checked = true;
                    rbtnSiUnit.Checked = false;
                    rbtnEnglishUnit.Checked = false;
                    rbtnMetricUnit.Checked = false;
                    rbtnUserUnits.Checked = false;
                    break;
            }
        }

        /// <summary>
        /// Unlike select-all, this runs without a current model and zeroes all 50 slots before
        /// clearing the graph control.
        /// </summary>
        private void btnClearAllModels_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < 50; i++)
            {
                uiSettings.FixedOptions.GraphOptions[i] = 0UL;
            }
            graphSettingControl.ClearAll();
        }

        /// <summary>
        /// Depth-first search in Controls order; returns the first checked radio button found, or
        /// null when none under ctrl is checked.
        /// </summary>
        private RadioButton FindSelectedRadioButon(Control ctrl)
        {

            if (ctrl is RadioButton)
            {
                RadioButton rbtn = ctrl as RadioButton;
                if (rbtn.Checked)
                {
                    return rbtn;
                }
                // A radio button has no children to search, so an unchecked one ends this branch.
                return null;
            }
            if (ctrl.HasChildren)
                foreach (Control subCtrl in ctrl.Controls)
                {
                    RadioButton result = FindSelectedRadioButon(subCtrl);
                    if (result != null)
                    {
                        return result;
                    }
                }
            return null;
        }

        /// <summary>
        /// Returns an enabled radio button under ctrl, preferring one that is checked. For each
        /// container the children are first searched for an enabled and checked button, and only if
        /// none exists are they searched again for any enabled button. For example a panel holding
        /// A (enabled, unchecked) and B (enabled, checked) returns B, while the same panel with B
        /// unchecked returns A.
        /// </summary>
        private RadioButton FindEnabledRadioButon(Control ctrl, bool mustBeChecked = false)
        {
            if (ctrl is RadioButton)
            {
                RadioButton rbtn = ctrl as RadioButton;
                if (rbtn.Enabled)
                {
                    // With mustBeChecked false any enabled button qualifies; with true it must
                    // also be checked.
                    if (rbtn.Checked || !mustBeChecked)
                    {
                        return rbtn;
                    }
                }
                return null;
            }
            if (ctrl.HasChildren)
            {
                foreach (Control subCtrl in ctrl.Controls)
                {
                    // Passing true here makes the first pass find only checked buttons, however
                    // deep they sit.
                    RadioButton result = FindEnabledRadioButon(subCtrl, true);
                    if (result != null)
                    {
                        return result;
                    }
                }
                foreach (Control subCtrl in ctrl.Controls)
                {
                    RadioButton result = FindEnabledRadioButon(subCtrl);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Disables every radio button under ctrl. The leaf case always returns null, so the result
        /// is always null and the loop goes on through every child.
        /// </summary>
        private RadioButton GrayUnusedodelRadioButton(Control ctrl)
        {
            if (ctrl is RadioButton)
            {
                (ctrl as RadioButton).Enabled = false;
                return null;
            }
            if (ctrl.HasChildren)
            {
                foreach (Control subCtrl in ctrl.Controls)
                {
                    RadioButton result = GrayUnusedodelRadioButton(subCtrl);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Remembers the newly shown model tab and switches the graph control to the model checked
        /// on it; a tab with no checked radio button leaves the current model unchanged.
        /// </summary>
        private void tabModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedTabModelPage = tabModels.SelectedTab;
            RadioButton rbtn = FindSelectedRadioButon(selectedTabModelPage);
            if (rbtn == null)
            {
                return;
            }
            ModelRadioButtonChanged(rbtn);
        }

        /// <summary>
        /// Collects the expected output paths for every selected format, in the order xps, pdf,
        /// docx, each using the name rules of the overload below.
        /// </summary>
        private List<string> GetOutputFileNames(string fileFull)
        {
            List<string> pdfFullNames = new List<string>();
            if (uiSettings.FixedOptions.Has(OptionEnum.Xps))
            {
                pdfFullNames.AddRange(GetOutputFileNames(fileFull, "xps"));
            }
            if (uiSettings.FixedOptions.Has(OptionEnum.Pdf))
            {
                pdfFullNames.AddRange(GetOutputFileNames(fileFull, "pdf"));
            }
            if (uiSettings.FixedOptions.Has(OptionEnum.Docx))
            {
                pdfFullNames.AddRange(GetOutputFileNames(fileFull, "docx"));
            }
            return pdfFullNames;
        }

        /// <summary>
        /// Builds output paths in uiSettings.OutDir from the input file name without its extension.
        /// For example input Plant.abc with pdf and the key-based full report gives OutDir\Plant -
        /// Full.pdf.
        /// </summary>
        private List<string> GetOutputFileNames(string fileFull, string fileType)
        {
            string fileName = Path.GetFileNameWithoutExtension(Path.GetFileName(fileFull));
            List<string> names = new List<string>();
            // The report methods are tested in this order and only the first one whose flag is set
            // is used; only the key-based method can add more than one name, one per selected
            // report type.
            if (uiSettings.ReportMethod.HasFlag(ReportMethodEnum.ScKeyBased))
            {
                if (uiSettings.ReportTypes.HasFlag(ReportTypeEnum.FullReport))
                {
                    names.Add(Path.Combine(uiSettings.OutDir, string.Format("{0} - Full.{1}", fileName, fileType)));
                }
                if (uiSettings.ReportTypes.HasFlag(ReportTypeEnum.OverpressureReport))
                {
                    names.Add(Path
                    .Combine(uiSettings.OutDir, string.Format("{0} - Overpressure.{1}", fileName, fileType)));
                }
                if (uiSettings.ReportTypes.HasFlag(ReportTypeEnum.SpecSheet))
                {
                    names.Add(Path.Combine(uiSettings.OutDir, string.Format("{0} - SpecSheet.{1}", fileName, fileType)));
                }
                if (uiSettings.ReportTypes.HasFlag(ReportTypeEnum.VisioPIDReport))
                {
                    names.Add(Path.Combine(uiSettings.OutDir, string.Format("{0} - VisioPID.{1}", fileName, fileType)));
                }
                if (uiSettings.ReportTypes.HasFlag(ReportTypeEnum.PSODiagram))
                {
                    names.Add(Path.Combine(uiSettings.OutDir, string.Format("{0} - PSFlowDiagram.{1}", fileName, fileType)));
                }
                if (uiSettings.ReportTypes.HasFlag(ReportTypeEnum.PFDDiagramReport))
                {
                    names.Add(Path.Combine(uiSettings.OutDir, string.Format("{0} - PFDFlowDiagram.{1}", fileName, fileType)));
                }
                // This name always ends in .xlsx whatever fileType is, so each selected format
                // adds the same path once to the combined list.
                if (uiSettings.ReportTypes.HasFlag(ReportTypeEnum.FileIO_ExcelSpecSheet))
                {
                    names.Add(Path.Combine(uiSettings.OutDir, string.Format("{0} - SpecSheets.xlsx", fileName)));
                }
            }
            else if (uiSettings.ReportMethod.HasFlag(ReportMethodEnum.ScenarioBased))
            {
                names.Add(Path.Combine(uiSettings.OutDir, string.Format("{0} - ScenarioBased.{1}", fileName, fileType)));
            }
            else if (uiSettings.ReportMethod.HasFlag(ReportMethodEnum.EquipmentBased))
            {
                names.Add(Path.Combine(uiSettings.OutDir, string.Format("{0} - EquipmentBased.{1}", fileName, fileType)));
            }
            else if (uiSettings.ReportMethod.HasFlag(ReportMethodEnum.ModelBased))
            {
                names.Add(Path.Combine(uiSettings.OutDir, string.Format("{0} - ModelBased.{1}", fileName, fileType)));
            }
            else if (uiSettings.ReportMethod.HasFlag(ReportMethodEnum.SDOF_PROJ))
            {
                names.Add(Path.Combine(uiSettings.OutDir, string.Format("SDOF.{1}", fileName, fileType)));
            }
            return names;
        }

        /// <summary>
        /// The report type group and the file info button are only usable with the key-based
        /// method, while the content options button is enabled for every method.
        /// </summary>
        private void ToggleScBased()
        {
            btnContentOps.Enabled = true;
            grpReportType.Enabled = rbtnScKeyBased.Checked;
            btnViewFileInfo.Enabled = rbtnScKeyBased.Checked;
        }

        #region Prepare Report
        /// <summary>
        /// CheckGetFiles fills the list of input files and returns false to stop here. The list is
        /// passed to the worker as its argument, and BeforeDoWork runs on the UI thread before the
        /// background work starts.
        /// </summary>
        private void btnPrepare_Click(object sender, EventArgs e)
        {
            List<string> files = new List<string>();
            if (!CheckGetFiles(files))
            {
                return;
            }
            BackgroundWorker prepareWorker = new BackgroundWorker();
            prepareWorker.WorkerReportsProgress = true;
            prepareWorker.ProgressChanged += prepareWorker_ProgressChanged;
            prepareWorker.DoWork += prepareWorker_DoWork;
            prepareWorker.RunWorkerCompleted += prepareWorker_RunWorkerCompleted;
            BeforeDoWork();
            prepareWorker.RunWorkerAsync(files);
        }

        /// <summary>
        /// Runs on the UI thread, so each progress state sent from the worker can be added to the
        /// message area.
        /// </summary>
        private void prepareWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            AddMessage(e.UserState.ToString());
        }

        /// <summary>
        /// Restores the run buttons and hides Cancel whatever the outcome, then reports the first
        /// outcome that applies.
        /// </summary>
        private void prepareWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ToggleRunButtons(true);
            btnCancel.Visible = false;
            // The checks go cancelled, then error, then result, because reading e.Result after a
            // cancellation or an uncaught exception throws.
            if (e.Cancelled)
            {
                AddMessage("Cancelled by user!");
                return;
            }
            if (e.Error != null)
            {
                Messenger.Show("Error: " + e.Error.Message, false, false);
                return;
            }
            // DoWork sets Result to "error" when it catches a failure itself, so a caught failure
            // arrives here rather than through e.Error.
            if (e.Result != null && e.Result.ToString() == "error")
            {
                AddMessage("Failed to prepare report!");
                return;
            }
            AddMessage("Report was prepared successfully!" + Environment.NewLine);
            btnView.Visible = false;
        }

        /// <summary>
        /// Prepares each input file in turn on the background thread. For each one it points
        /// SuperHelper at the file's database, locates and checks both bank files, sets units and
        /// banks, then runs the report worker. The first failure stops the loop, so later files are
        /// not prepared.
        /// </summary>
        private void prepareWorker_DoWork(object sender, DoWorkEventArgs e)
        {

            List<string> inputFulls = e.Argument as List<string>;
            try
            {
                foreach (string inputFull in inputFulls)
                {
                    // SetDb comes first because both bank paths below are read from the database
                    // selected here.
                    calnoVio.ScObj.SuperHelper.SetDb(inputFull);
                    string ibankFilePath = calnoVio.ScObj.SuperHelper.GetIBankPath();
                    // A null path means the bank could not be located at all; the File.Exists
                    // checks below cover a path that was found but has no file behind it.
                    if (ibankFilePath == null)
                    {
                        throw new ApplicationException(string.Format("Cannot find index bank for the file <{0}>!", inputFull));
                    }
                    string tppbankFilePath = calnoVio.ScObj.SuperHelper.GetTBankPath();
                    if (tppbankFilePath == null)
                    {
                        throw new ApplicationException(string.Format("Cannot find tpp bank for the file <{0}>!", inputFull));
                    }
                    if (!File.Exists(ibankFilePath))
                    {
                        throw new ApplicationException(string.Format("Cannot find index bank <{0}> for the file <{1}>!", ibankFilePath, inputFull));
                    }
                    if (!File.Exists(tppbankFilePath))
                    {
                        throw new ApplicationException(string.Format("Cannot find tpp bank <{0}> for the file <{1}>!", tppbankFilePath, inputFull));
                    }
                    // Units and both banks are set before a Project is created, since the worker
                    // below runs against this state.
                    calnoVio.ScObj.SuperHelper.InitUnit();
                    calnoVio.ScObj.SuperHelper.SetIBank(ibankFilePath);
                    calnoVio.ScObj.SuperHelper.SetTBank(tppbankFilePath);

                    // A new Project replaces the shared ProjectHelper.Project for every file, so
                    // nothing from the previous file carries over.
                    calnoVio.Report.Model.ProjectHelper.Project = new calnoVio.Report.Model.Project(true);
                    string result = new calnoVio.Report.Worker(new ReportArgs { InputFull = inputFull, FileName = Path.GetFileName(inputFull) },
                        (sender as BackgroundWorker), e).GenerateStreams(Global.continueforUnPrepared);
                    // GenerateStreams reports failure by returning a non-empty message, which is
                    // turned into an exception so it ends the loop through the same catch as the
                    // bank checks.
                    if (!string.IsNullOrEmpty(result))
                    {
                        throw new ApplicationException(result);
                    }
                }
            }
            catch (Exception Ex)
            {
                ShowMessage(Ex.Message, "Error", MessageBoxIcon.Error);
                // Setting Result here, instead of letting the exception escape, makes the
                // completed handler report a failed preparation rather than an error.
                e.Result = "error";
            }
        }
        #endregion Prepare Report
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using global::Helpers;
using System.Linq;
using DevExpress.LookAndFeel;
using System.IO;
using System.Xml.Linq;
using WinFormReport.Helpers;
using calnoVio.ioUnit;
using Microsoft.Win32;
using calnoVio.ScObj;
using System.Text;
using System.Security.Cryptography;

using calnoVio.ReportCommon;

using calnoVio.Report.Model;
using calnoVio.Report.Model.Projects;

namespace WinFormReport
{
    public partial class MainForm : Form
    {
        #region MyRegion
        /// <summary>
        /// Builds the whole settings tree in a fixed order and writes it to configFileFull in a
        /// single save at the end. The file is written only if every step before it succeeds. Any
        /// exception along the way is shown to the user as a warning, and nothing is written. The
        /// mFrm argument is not read; every value comes from this form's own members.
        /// </summary>
        private void SaveSettings(MainForm mFrm)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                XElement root = new XElement("settings",
                new XElement("version", Version)
                );


                // SaveWin adds its own elements to root before the file and directory lists.
                SaveWin(root);

                XElement elem = new XElement("files");

                // count goes up only for paths that still exist, so missing files are skipped
                // without using a slot. For example, if 12 files are remembered and 2 are gone,
                // the first 10 that exist are written.
                int count = 0;
                foreach (string f in inputFileSet)
                {
                    if (File.Exists(f))
                    {
                        elem.Add(new XElement("file", f));
                        count++;
                    }
                    // The check runs after each item, so the loop stops as soon as the tenth
                    // existing path has been added.
                    if (count >= 10)
                    {
                        break;
                    }
                }
                root.Add(elem);

                // Uses the same cap of 10 existing entries as the file list, with the counter
                // reset to 0.
                XElement dirs = new XElement("dirs");
                count = 0;
                foreach (string dir in outputDirList)
                {
                    if (Directory.Exists(dir))
                    {
                        dirs.Add(new XElement("dir", dir));
                        count++;
                    }
                    if (count >= 10)
                    {
                        break;
                    }
                }
                root.Add(dirs);


                // This element holds more attributes than SaveSKBasedOption writes, and it omits
                // some tags that LoadSKBasedOption reads. For those tags, GetElement logs the
                // problem and leaves the matching check box as it is.
                XElement options = new XElement("options",
                    new XAttribute("full", chkFull.Checked),
                    new XAttribute("overP", chkOverpressure.Checked),
                    new XAttribute("specSheet", chkSpecSheet.Checked),
                    new XAttribute("specSheetExcel", chkSpecSheetExcel.Checked),
                    new XAttribute("visioPid", chkPID.Checked),
                    new XAttribute("specInFull", chkFullwithSpecSheet.Checked),
                    new XAttribute("visioPagesOnly", chkVisioPageOnly.Checked),
                    new XAttribute("PSODiagramOnly", chkPSFlowDiagPageOnly.Checked),
                    new XAttribute("xps", chkXps.Checked),
                    new XAttribute("pdf", chkPdf.Checked),
                    new XAttribute("DeratedCapacity", chkIncludeDerateCapacity.Checked),
                    new XAttribute("keyBased", rbtnScKeyBased.Checked),
                    new XAttribute("scBased", rbtnScBased.Checked),
                    new XAttribute("equipBased", rbtnEquipBased.Checked),
                    new XAttribute("modelBased", rbtnModelBased.Checked)
                    );

                // The font size is stored as the int that GetFontSizeType returns, not as a point
                // size.
                int iFontSize = GetFontSizeType();
                options.Add(new XAttribute("fontSize", iFontSize));

                root.Add(options);

                XElement content = new XElement("content");
                // The sequence is joined with single spaces, so {3, 1, 2} becomes "3 1 2".
                if (uiSettings.FixedOptions.ContentSectionSequence != null)
                {
                    int[] contentSeq = uiSettings.FixedOptions.ContentSectionSequence;
                    sb = new StringBuilder();
                    for (int i = 0; i < contentSeq.Length; i++)
                    {
                        if (i != 0)
                        {
                            sb.Append(" ");
                        }
                        sb.Append(contentSeq[i].ToString());
                    }
                }
                else
                {
                    // sb is still the empty builder from the top of the method, so this save
                    // writes contentSeq with no numbers. The default sequence is assigned here and
                    // is joined on a later save.
                    uiSettings.FixedOptions.ContentSectionSequence = SectionNames.Default_Sequence;

                }

                content.Add(new XAttribute("contentSeq", sb.ToString()));
                content.Add(new XAttribute("contentSelect", uiSettings.FixedOptions.ContentSectionSelection));



                // The SC sequence is joined the same way. When the sequence is null, the
                // contentSeqSC attribute is left out entirely, and only the SC selection value is
                // replaced.
                if (uiSettings.FixedOptions.ContentSectionSequenceSC != null)
                {
                    int[] contentSeqSC = uiSettings.FixedOptions.ContentSectionSequenceSC;
                    sb = new StringBuilder();
                    for (int i = 0; i < contentSeqSC.Length; i++)
                    {
                        if (i != 0)
                        {
                            sb.Append(" ");
                        }
                        sb.Append(contentSeqSC[i].ToString());
                    }
                    content.Add(new XAttribute("contentSeqSC", sb.ToString()));
                }
                else
                {
                    uiSettings.FixedOptions.ContentSectionSelectionSC = 2097151;

                }

                // contentSelectSC is written in both branches, so it holds 2097151 whenever the SC
                // sequence was null.
                content.Add(new XAttribute("contentSelectSC", uiSettings.FixedOptions.ContentSectionSelectionSC));

                root.Add(content);

                XElement logo = new XElement("logo", new XAttribute("userLogo", rbtnUserLogo.Checked));

                // The logo path is stored only when a user logo is chosen. On its own, the
                // userLogo attribute records the choice.
                if (rbtnUserLogo.Checked)
                {
                    logo.Add(new XElement("path", currentLogoPath));
                }
                root.Add(logo);

                XElement unitSystemElement = new XElement("unitSystem");
                string units = "";
                // The radio buttons are tested in a fixed order, and the first checked one sets
                // the code. If none is checked, "sys" is written empty.
                if (rbtnSiUnit.Checked)
                {
                    units = "si";
                }
                else if (rbtnEnglishUnit.Checked)
                {
                    units = "eng";
                }
                else if (rbtnMetricUnit.Checked)
                {
                    units = "metric";
                }
                else if (rbtnScUnit.Checked)
                {
                    units = "sc";
                }
                else if (rbtnUserUnits.Checked)
                {
                    units = "user";
                }
                unitSystemElement.Add(new XAttribute("sys", units));
                // Each user unit is stored as a pair of type index and unit index, which LoadUnit
                // turns back into Unit objects through UnitManager.
                if (rbtnUserUnits.Checked && userDefinedUnits != null)
                {
                    foreach (Unit u in userDefinedUnits)
                    {
                        unitSystemElement.Add(new XElement("unit",
                            new XAttribute("type", u.UnitType.TypeIndex),
                            new XAttribute("u", u.UnitIndex)));
                    }
                }

                root.Add(unitSystemElement);


                XElement userSection = new XElement("userSections",
                                                    new XAttribute("hasData", userSectionsControl1.HasUserSections));
                // Each section writes its own element through Save, in the order of
                // Helper.SectionList.
                if (userSectionsControl1.HasUserSections)
                {
                    foreach (AbstractSection section in Helper.SectionList)
                    {
                        userSection.Add(section.Save());
                    }
                }
                root.Add(userSection);

                // Save Graphic options

                FixedReportOptions fro = uiSettings.FixedOptions;

                // Attribute names map to GraphOptions indices out of order, and some indices
                // between 0 and 46 are never written (for example 27, 36 and 38 to 45).
                // GraphOptions needs at least 47 entries, or index 46 throws and the file is not
                // saved.
                XElement graphics = new XElement("graphics",
                new XAttribute("pipeg", fro.GraphOptions[0]),
                new XAttribute("pipel", fro.GraphOptions[1]),
                new XAttribute("pipe2p", fro.GraphOptions[2]),
                new XAttribute("qszfirev", fro.GraphOptions[3]),
                new XAttribute("qsz2pfl", fro.GraphOptions[4]),
                new XAttribute("vapthrel", fro.GraphOptions[5]),
                new XAttribute("liqthrel", fro.GraphOptions[6]),
                new XAttribute("headerl", fro.GraphOptions[7]),
                new XAttribute("headerg", fro.GraphOptions[8]),
                new XAttribute("header2p", fro.GraphOptions[9]),
                new XAttribute("iflow", fro.GraphOptions[10]),
                new XAttribute("mugf", fro.GraphOptions[37]),
                new XAttribute("m2p", fro.GraphOptions[41]),
                new XAttribute("ubhl", fro.GraphOptions[11]),
                new XAttribute("confined", fro.GraphOptions[12]),
                new XAttribute("apilrv", fro.GraphOptions[13]),
                new XAttribute("apisteam", fro.GraphOptions[14]),
                new XAttribute("fgas", fro.GraphOptions[15]),
                new XAttribute("jetd", fro.GraphOptions[16]),
                new XAttribute("gfjet", fro.GraphOptions[17]),
                new XAttribute("igpc", fro.GraphOptions[18]),
                new XAttribute("fdur", fro.GraphOptions[19]),
                new XAttribute("lpool", fro.GraphOptions[20]),
                new XAttribute("hcfp", fro.GraphOptions[21]),
                new XAttribute("uvce", fro.GraphOptions[24]),
                new XAttribute("multi", fro.GraphOptions[29]),
                new XAttribute("shock", fro.GraphOptions[28]),
                new XAttribute("strehlow", fro.GraphOptions[30]),
                new XAttribute("tkop", fro.GraphOptions[25]),
                new XAttribute("tkop2p", fro.GraphOptions[26]),
                new XAttribute("fjet2p", fro.GraphOptions[31]),
                new XAttribute("vcfire", fro.GraphOptions[32]),
                new XAttribute("wcurt", fro.GraphOptions[34]),
                new XAttribute("ihgas", fro.GraphOptions[22]),
                new XAttribute("chgas", fro.GraphOptions[23]),
                new XAttribute("jet2p", fro.GraphOptions[35]),
                new XAttribute("fball", fro.GraphOptions[33]),
                new XAttribute("lflow", fro.GraphOptions[46]));

                root.Add(graphics);

                XElement accuracy = new XElement("accuracy");
                // "n" means tolerance is off. Otherwise the text is the zero pattern of the
                // checked format button. If tolerance is on but no format button is checked, the
                // element is left empty.
                if (!chkTolerance.Checked)
                {
                    accuracy.Value = "n";
                }
                else if (rbtnFormat0.Checked)
                {
                    accuracy.Value = "0";
                }
                else if (rbtnFormat00.Checked)
                {
                    accuracy.Value = "00";
                }
                else if (rbtnFormat000.Checked)
                {
                    accuracy.Value = "000";
                }
                root.Add(accuracy);

                XElement CustomAuthor = new XElement("CustomAuthor");
                // A null string leaves an empty element, so the element is always present.
                if (CustomAuthorString != null) { CustomAuthor.Value = CustomAuthorString; }
                root.Add(CustomAuthor);

                XElement CustomClient = new XElement("CustomClient");
                if (CustomClientString != null) { CustomClient.Value = CustomClientString; }
                root.Add(CustomClient);

                XElement CustomSupervisor = new XElement("CustomSupervisor");
                if (CustomSupervisorString != null) { CustomSupervisor.Value = CustomSupervisorString; }
                root.Add(CustomSupervisor);

                // UIState adds its own data last, just before the single write to configFileFull.
                UIState.Save(root);

                root.Save(configFileFull);
            }
            catch (Exception e)
            {
                Messenger.Show(e.Message, "Warning", true, true);
            }
        }

        /// <summary>
        /// Returns the text of the "filename" child, or string.Empty if there is no such child. It
        /// reads the element that SaveProjectFileName adds.
        /// </summary>
        public string LoadProjectFileName( XElement root)
        {
            string projFilenName = string.Empty;
            XElement fileName = root.Element("filename");
            if (fileName != null)
            { projFilenName = fileName.Value; }
            return projFilenName;
        }
        /// <summary>
        /// Appends a new "filename" element each time it is called. Calling it twice adds two
        /// elements, and LoadProjectFileName reads only the first.
        /// </summary>
        public void SaveProjectFileName(XElement root,  string strProjFilename)
        {
            XElement fileName = new XElement("filename");
            fileName.Value = strProjFilename;
            root.Add(fileName);
        }
        
        #endregion


        /// <summary>
        /// Opens an ObjectManager on the given project through the current global database. It
        /// collects the models of every entry in ScList, keeping the first occurrence of each name
        /// in order. For example, [m1, m2] and then [m2, m3] gives [m1, m2, m3].
        /// </summary>
        public List<string> LoadProjModelList(string strSelectedItem)
        {
            List<string> lstModels = new List<string>();
            // SuperHelper.Db is shared global state. SaveXMLFileSettings switches it to another
            // file and back, so this method reads whichever database is current at the time.
            calnoVio.DBObj.DBManager db = calnoVio.ScObj.SuperHelper.Db;
            ObjectManager mgr = new ObjectManager( strSelectedItem, db);
            if ( mgr != null)
            {
                foreach ( string se in mgr.ScList)
                {
                    List<string> lstStr = mgr.GetModels(se, false);
                    foreach( string strModel in lstStr)
                    {
                        // List.Contains compares names exactly and case-sensitively, and it scans
                        // the whole list, so each check costs time proportional to the list
                        // length.
                        if ( !lstModels.Contains( strModel))
                        {
                            lstModels.Add( strModel);
                        }
                    }
                }
            }
            return lstModels;
        }

        /// <summary>
        /// Reads the layout that SaveModels writes: a "count" child plus children named model0 up
        /// to model(count-1). Missing numbered children are skipped. If "count" is absent or not an
        /// integer, the method throws, because int.Parse gets no valid input.
        /// </summary>
        public List<string> LoadStoredModelList (XElement root)
        {
            List<string> lst = new List<string>();
            XElement model = root.Element("model");

            if (model != null)
            {
                int iModelCount = int.Parse(model.Element("count").Value);
                for (int i = 0; i < iModelCount; i++)
                {
                    string se = "model" + i.ToString();
                    XElement elModel = model.Element(se);
                    if (elModel != null)
                    {
                        string mdname = elModel.Value;
                        lst.Add(mdname);
                    }

                }
            }
            return lst;
        }

        /// <summary>
        /// Writes the deduplicated model list of the project file as model0, model1 and so on,
        /// followed by "count". For example, two models give model0, model1 and a count of "2".
        /// LoadStoredModelList depends on this layout.
        /// </summary>
        public void SaveModels(XElement root, string strProjFileName)
        {
            List<string> lstModels = LoadProjModelList(strProjFileName);


            XElement model = new XElement("model");
            int iCount = 0;
            string strIdentifier = string.Empty;

            foreach (string md in lstModels)
            {
                strIdentifier = "model" + iCount.ToString();
                model.Add(new XElement(strIdentifier, md));
                iCount++;
            }
            model.Add(new XElement("count", iCount.ToString()));

            root.Add(model);
        }

        /// <summary>
        /// Stores the whole root as text under two database entries: ContentSectionSequence in the
        /// given db, and PROJ_FILE_SETTINGS in either that db or a second database. Any exception
        /// is caught, its message is kept only in a local variable, and the caller gets no signal.
        /// </summary>
        public void SaveXMLFileSettings(XElement root, calnoVio.DBObj.DBManager db)
        {
            string strRoot = root.ToString();

            try
            {



                // Each SetVarEntryDesc is followed by SaveFile, so each entry is persisted before
                // the next step runs.
                db.SetVarEntryDesc("ContentSectionSequence", strRoot, 0);
                db.SaveFile();

                // When the file name contains "ONETOUCH", PROJ_FILE_SETTINGS goes to the database
                // named by the "EAILC__" description rather than to db.
                if (db.FileName.Contains("ONETOUCH"))
                {
                    // The name is captured before SetDb replaces SuperHelper.Db, because it is
                    // needed afterwards to switch back. If an exception occurs between the two
                    // SetDb calls, the switch back does not run.
                    string fileName = db.FileName;

                    SuperHelper.SetDb(SuperHelper.Db.GetDesc("EAILC__", ""), true);
                    calnoVio.DBObj.DBManager lastDb = SuperHelper.Db;

                    lastDb.SetVarEntryDesc("PROJ_FILE_SETTINGS", strRoot, 0);
                    lastDb.SaveFile();

                    //After Done with setting lastDb.db Make sure you switch back to original database
                    SuperHelper.SetDb(fileName, true);
                }
                else
                {
                    db.SetVarEntryDesc("PROJ_FILE_SETTINGS", strRoot, 0);
                    db.SaveFile();
                }




            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }


        }

        /// <summary>
        /// Resets both content sequences and both selection values to fixed defaults in uiSettings,
        /// and touches nothing in the XML.
        /// </summary>
        private void LoadSelectionSequence()
        {
            uiSettings.FixedOptions.ContentSectionSequence = calnoVio.ReportCommon.SectionNames.Default_Sequence;
            uiSettings.FixedOptions.ContentSectionSelection = 8388607;
            uiSettings.FixedOptions.ContentSectionSequenceSC = calnoVio.ReportCommon.SectionNames.Default_SequenceSC;
            uiSettings.FixedOptions.ContentSectionSelectionSC = 2097151;
        }

        /// <summary>
        /// Adds only files that still exist on disk, to whatever inputFileSet already holds.
        /// RefreshUnitFiles runs only when a "files" element is present and the caller asks for a
        /// refresh.
        /// </summary>
        private void LoadInputFiles(XElement root, bool bRefreshFiles)
        {
            XElement files = root.Element("files");
            if (files != null)
            {
                foreach (XElement file in files.Elements("file"))
                {
                    if (File.Exists(file.Value))
                    {
                        inputFileSet.Add(file.Value);
                    }
                }
                if (bRefreshFiles)
                {
                    RefreshUnitFiles(null);
                }
            }
        }

        private void LoadOutputDirList(XElement root)
        {
            XElement dirs = root.Element("dirs");
            if (dirs != null)
            {
                // Duplicates are found with the IgnoreCaseComparer instance, so a path that
                // differs from a stored one only by casing, as that comparer defines it, is not
                // added again.
                IgnoreCaseComparer c = new IgnoreCaseComparer();
                bool firstDir = true;
                foreach (XElement dir in dirs.Elements("dir"))
                {
                    // The first stored directory becomes the combo text even if it is already in
                    // outputDirList.
                    if (firstDir)
                    {
                        firstDir = false;
                        cmbDir.Text = dir.Value;
                    }

                    if (!outputDirList.Contains(dir.Value, c))
                    {
                        outputDirList.Add(dir.Value);
                    }
                }
                // The combo box is rebuilt once, after all directories have been merged.
                RefreshOutputDirComboBox();
            }
        }

        /// <summary>
        /// Keeps the same rule as SaveSettings: at most 10 directories, counting only ones that
        /// exist.
        /// </summary>
        public void SaveOutputDirList(XElement root)
        {
            XElement dirs = new XElement("dirs");

            int count = 0;
            foreach (string dir in outputDirList)
            {
                if (Directory.Exists(dir))
                {
                    dirs.Add(new XElement("dir", dir));
                    count++;
                }
                if (count >= 10)
                {
                    break;
                }
            }
            root.Add(dirs);
        }

        public void SyncRepMethodRBCmb()
        {
        }

        /// <summary>
        /// Reads the "Method" element written by SaveMethod. All four attributes must be present,
        /// because .Value on a missing attribute throws.
        /// </summary>
        public void LoadMethod(XElement root)
        {

            bool bIniStat;
            XElement method = root.Element("Method");
            if (method != null)
            {
                // Each true flag checks its radio button and selects the combo item whose text
                // matches exactly. Flags are processed in order, so if several are true, the last
                // one (Model) decides the combo selection. If the text is not found,
                // FindStringExact returns -1, which clears the selection.
                if (bool.TryParse(method.Attribute("keyBased").Value, out bIniStat))
                {
                    rbtnScKeyBased.Checked = bIniStat;
                    if (bIniStat)
                    {
                        int iIndex = cmbReportMethod.FindStringExact("Scenario Key");
                        cmbReportMethod.SelectedIndex = iIndex;
                    }
                }
                if (bool.TryParse(method.Attribute("scBased").Value, out bIniStat))
                {
                    rbtnScBased.Checked = bIniStat;
                    if (bIniStat)
                    {
                        int iIndex = cmbReportMethod.FindStringExact("Scenario");
                        cmbReportMethod.SelectedIndex = iIndex;
                    }
                }
                if (bool.TryParse(method.Attribute("equipBased").Value, out bIniStat))
                {
                    rbtnEquipBased.Checked = bIniStat;
                    if (bIniStat)
                    {
                        int iIndex = cmbReportMethod.FindStringExact("Equipment");
                        cmbReportMethod.SelectedIndex = iIndex;
                    }
                }
                if (bool.TryParse(method.Attribute("modelBased").Value, out bIniStat))
                {
                    rbtnModelBased.Checked = bIniStat;
                    if (bIniStat)
                    {
                        int iIndex = cmbReportMethod.FindStringExact("Model");
                        cmbReportMethod.SelectedIndex = iIndex;
                    }
                }
            }
        }

        public void SaveMethod(XElement root)
        {
            XElement method = new XElement("Method",
              new XAttribute("keyBased", rbtnScKeyBased.Checked),
              new XAttribute("scBased", rbtnScBased.Checked),
              new XAttribute("equipBased", rbtnEquipBased.Checked),
              new XAttribute("modelBased", rbtnModelBased.Checked));

            root.Add(method);
        }

        /// <summary>
        /// Maps the stored code to a radio button and a combo index: sc=0, si=1, eng=2, metric=3,
        /// user=4. An unknown code changes neither.
        /// </summary>
        public void LoadUnit(XElement root)
        {
            XElement unitSystemElements = root.Element("unitSystem");
            if (unitSystemElements != null)
            {
                bool userUnits = false;
                if (unitSystemElements.Attribute("sys") != null)
                {
                    string unitSystem = unitSystemElements.Attribute("sys").Value.Trim();
                    if (unitSystem == "si")
                    {
                        rbtnSiUnit.Checked = true;
                        cmbUnits.SelectedIndex = 1;
                    }
                    else if (unitSystem == "eng")
                    {
                        rbtnEnglishUnit.Checked = true;
                        cmbUnits.SelectedIndex = 2;
                    }
                    else if (unitSystem == "metric")
                    {
                        rbtnMetricUnit.Checked = true;
                        cmbUnits.SelectedIndex = 3;
                    }
                    else if (unitSystem == "sc")
                    {
                        rbtnScUnit.Checked = true;
                        cmbUnits.SelectedIndex = 0;
                    }
                    else if (unitSystem == "user")
                    {
                        rbtnUserUnits.Checked = true;
                        cmbUnits.SelectedIndex = 4;
                        userUnits = true;
                    }

                    // For "user", userDefinedUnits is replaced with a new list built from the
                    // stored type and unit index pairs. int.Parse throws if either attribute is
                    // missing or not a number.
                    if (userUnits)
                    {
                        UnitManager um = UnitManager.Instance;
                        userDefinedUnits = new List<Unit>();
                        foreach (XElement unit in unitSystemElements.Elements("unit"))
                        {
                            int iIndex = int.Parse(unit.Attribute("u").Value);
                            int typeIndex = int.Parse(unit.Attribute("type").Value);
                            UnitType ut = um.GetUnitType(typeIndex);
                            userDefinedUnits.Add(ut.GetUnit(iIndex));
                        }
                    }
                    // The label is set for every stored system, using whatever userDefinedUnits
                    // holds at that point. For non-user systems, that is the list left from
                    // before.
                    lblUserUnits.Text = UnitDepot.GetUnitsName(userDefinedUnits);
                }
            }

        }

        /// <summary>
        /// Writes the same unitSystem layout as SaveSettings, so LoadUnit can read the element from
        /// either source.
        /// </summary>
        public void SaveUnit(XElement root)
        {
            XElement unitSystemElements = new XElement("unitSystem");
            string units = string.Empty;
            if (rbtnSiUnit.Checked)
            {
                units = "si";
            }
            else if (rbtnEnglishUnit.Checked)
            {
                units = "eng";
            }
            else if (rbtnMetricUnit.Checked)
            {
                units = "metric";
            }
            else if (rbtnScUnit.Checked)
            {
                units = "sc";
            }
            else if (rbtnUserUnits.Checked)
            {
                units = "user";
            }
            unitSystemElements.Add(new XAttribute("sys", units));
            if (rbtnUserUnits.Checked && userDefinedUnits != null)
            {
                foreach (Unit u in userDefinedUnits)
                {
                    unitSystemElements.Add(new XElement("unit",
                        new XAttribute("type", u.UnitType.TypeIndex),
                        new XAttribute("u", u.UnitIndex)));
                }
            }

            root.Add(unitSystemElements);

        }

        /// <summary>
        /// Returns 32 * 256 * 256 - 1, that is 2097152 - 1 = 2097151. This is the same number
        /// SaveSettings and LoadSelectionSequence use for the SC selection.
        /// </summary>
        public int GetReportOptionIndex()
        {
            int report_Option_full = 32 * 256 * 256 - 1;
            return report_Option_full;
        }

        public void LoadContentList(XElement root)
        {
        }

        public void SaveContentList(XElement root)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sb1 = new StringBuilder();

            XElement content = new XElement("Content",
              new XElement("contentSeq", sb.ToString()),
              new XElement("contentSelect", sb.ToString()),
              new XElement("contentSeqSC", sb1.ToString()),
              new XElement("contentSelectSC", sb1.ToString()));

            root.Add(content);
        }

        /// <summary>
        /// Sets each option box from its attribute through GetElement, which never throws, so a bad
        /// or missing tag skips only that box. bShowPSOCustomInfoDlg is false while the boxes
        /// change and is set to true afterwards, whatever it was before.
        /// </summary>
        public void LoadSKBasedOption(XElement root)
        {
            XElement options = root.Element("options");
            if (options != null)
            {
                GetElement("full", options, chkFull);
                GetElement("visioPid", options, chkPID);
                GetElement("specInFull", options, chkFullwithSpecSheet);
                bShowPSOCustomInfoDlg = false;
                GetElement("chkPSFlowDiag", options, chkPSFlowDiag);
                GetElement("chkPFDFlowDiag", options, chkPFDFlowDiag);
                GetElement("FaultTree", options, chkIncludeFaultTree);
                GetElement("overP", options, chkOverpressure);
                GetElement("specSheet", options, chkSpecSheet);
                GetElement("specSheetExcel", options, chkSpecSheetExcel);
                GetElement("visioPagesOnly", options, chkVisioPageOnly);
                GetElement("PSODiagramOnly", options, chkPSFlowDiagPageOnly);
                GetElement("chkPFDFlowDiagPageOnly", options, chkPFDFlowDiagPageOnly);
                bShowPSOCustomInfoDlg = true;
            }
        }

        /// <summary>
        /// Returns true only when the attribute exists and parses as a bool. A value that does not
        /// parse is logged as "Error in Tag". A missing attribute makes .Value throw, and that is
        /// caught and logged with the exception as "Error with Tag". In both failure cases the box
        /// keeps its current state.
        /// </summary>
        public bool GetElement(string tag, XElement options, CheckBox ckBox)
        {
            bool val = false, res = true;

            try
            {
                // The assignment inside the condition stores the result of TryParse in res, which
                // the check below and the return value rely on.
                if (res = bool.TryParse(options.Attribute(tag).Value, out val))
                {
                    ckBox.Checked = val;
                }
                if (!res)
                {
                    global::Helpers.Global.writeLog(string.Format("Error in Tag {0}", tag), true, null);
                }
            }
            catch (Exception ex)
            {
                global::Helpers.Global.writeLog(string.Format("Error with Tag {0}", tag), true, ex);
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Writes every tag that LoadSKBasedOption reads, under the same names, so this pair
        /// round-trips.
        /// </summary>
        public void SaveSKBasedOption(XElement root)
        {
            XElement options = new XElement("options",
                new XAttribute("full", chkFull.Checked),
                new XAttribute("visioPid", chkPID.Checked),
                new XAttribute("specInFull", chkFullwithSpecSheet.Checked),
                new XAttribute("chkPSFlowDiag", chkPSFlowDiag.Checked),
                new XAttribute("chkPFDFlowDiag", chkPFDFlowDiag.Checked),
                new XAttribute("FaultTree", chkIncludeFaultTree.Checked),
                new XAttribute("overP", chkOverpressure.Checked),
                new XAttribute("specSheet", chkSpecSheet.Checked),
                new XAttribute("specSheetExcel", chkSpecSheetExcel.Checked),
                new XAttribute("visioPagesOnly", chkVisioPageOnly.Checked),
                new XAttribute("PSODiagramOnly", chkPSFlowDiagPageOnly.Checked),
                new XAttribute("chkPFDFlowDiagPageOnly", chkPFDFlowDiagPageOnly.Checked));

            root.Add(options);
        }


        /// <summary>
        /// Reads the element written by SaveOutputFormat. Both attributes must be present. A value
        /// that does not parse leaves that box unchanged.
        /// </summary>
        public void LoadOutputFormat(XElement root)
        {
            bool bval;

            XElement outputFormat = root.Element("OutputFormat");

            if (outputFormat != null)
            {

                if (bool.TryParse(outputFormat.Attribute("xps").Value, out bval))
                {
                    chkXps.Checked = bval;
                }
                if (bool.TryParse(outputFormat.Attribute("pdf").Value, out bval))
                {
                    chkPdf.Checked = bval;
                }
            }

        }

        public void SaveOutputFormat(XElement root)
        {

            XElement outputFormat = new XElement("OutputFormat",
                new XAttribute("xps", chkXps.Checked),
                new XAttribute("pdf", chkPdf.Checked));

            root.Add(outputFormat);

        }


        /// <summary>
        /// Reads four flags from "reportAdj". Each attribute must be present or .Value throws. A
        /// value that does not parse leaves its box unchanged.
        /// </summary>
        private void LoadReportAdjustments(XElement root)
        {
            bool bval;

            XElement reportAdj = root.Element("reportAdj");
            if (reportAdj != null)
            {

                if (bool.TryParse(reportAdj.Attribute("DeratedCapacity").Value, out bval))
                {
                    chkIncludeDerateCapacity.Checked = bval;
                }
                if (bool.TryParse(reportAdj.Attribute("noShowSysAdeq").Value, out bval))
                {
                    chkNoSysAdeq.Checked = bval;
                }
                if (bool.TryParse(reportAdj.Attribute("noShowRelief").Value, out bval))
                {
                    chkNoShowRelief.Checked = bval;
                }
                if (bool.TryParse(reportAdj.Attribute("chkTolerance").Value, out bval))
                {
                    chkTolerance.Checked = bval;
                }
            }

        }


    }
}

/*
 * Saves the report form's settings to an XML tree, loads them back, and runs report and
 * discussion-list generation on background workers. Each Save method adds one element under the
 * given root, and the matching Load method finds that element by name and restores checkboxes,
 * radio buttons, combo selections, stored strings and the shared Helper.SectionList of user
 * sections. Report generation starts in DoWork, which prepares the output tab and starts
 * backgroundWorker1. That worker's handler runs the work on a separate STA thread, and the
 * progress and completion handlers write the results into the output text. Discussion lists run
 * through ProcessDiscussionList on backgroundWorker2, with one output file for each option chosen
 * in the dialog.
 */
using log4net;
using log4net.Config;
using DevExpress.XtraEditors;
using calnoVio.DBObj;
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using Helpers;
using calnoVio.ReportCommon;
using calnoVio.ScObj;
using WinFormReport.Controls;
using WinFormReport.Forms;
using WinFormReport.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Global = WinFormReport.Helpers.Global;

namespace WinFormReport
{
    public partial class MainForm : Form
    {
        public void SaveReportAdjustments(XElement root)
        {
            // Stores the four report checkboxes as boolean attributes on a single reportAdj
            // element, so they serialize as "True" or "False".
            XElement elem = new XElement("reportAdj",
                new XAttribute("DeratedCapacity", chkIncludeDerateCapacity.Checked),
                new XAttribute("noShowSysAdeq", chkNoSysAdeq.Checked),
                new XAttribute("noShowRelief", chkNoShowRelief.Checked),
                new XAttribute("chkTolerance", chkTolerance.Checked));
            root.Add(elem);
        }

        private void LoadLogo(XElement root)
        {
            bool b;

            // A root with no logo element leaves both logo radio buttons and the current image as
            // they were.
            XElement elem = root.Element("logo");
            if (elem != null)
            {
                if (bool.TryParse(elem.Attribute("userLogo").Value, out b))
                {
                    if (b)
                    {
                        // The user-logo radio button is checked even when the saved path is
                        // missing or the file no longer exists; in those cases the picture box and
                        // currentLogoPath are not changed.
                        rbtnUserLogo.Checked = true;

                        XElement elem2 = elem.Element("path");
                        if (elem2 != null)
                        {
                            if (File.Exists(elem2.Value))
                            {
                                try
                                {
                                    // Building the Bitmap is where an unreadable file fails, so
                                    // the picture box and currentLogoPath are only updated after
                                    // it succeeds.
                                    logoBmp = new Bitmap(elem2.Value);//when image is not valid, an exception will be thrown
                                    pictureBox1.Image = logoBmp;
                                    currentLogoPath = elem2.Value;
                                }
                                catch
                                {
                                    // A file that exists but can't be loaded clears the stored
                                    // path, so a later SaveLogo writes an empty path element.
                                    currentLogoPath = string.Empty;
                                }
                            }
                        }
                    }
                }
                // The rbtnScLogo attribute is applied after the user-logo branch, so its saved
                // state is the last one set.
                if (bool.TryParse(elem.Attribute("rbtnScLogo").Value, out b))
                {
                    rbtnScLogo.Checked = b;
                }
            }
        }

        public void SaveLogo(XElement root)
        {
            XElement elem = new XElement("logo",
                new XAttribute("rbtnScLogo", rbtnScLogo.Checked),
                new XAttribute("userLogo", rbtnUserLogo.Checked)
            );
            
            // The path is written whatever logo option is selected, so a previously chosen user
            // logo is kept in the file even while the other option is active.
            elem.Add(new XElement("path", currentLogoPath));

            root.Add(elem);
        }

        private void LoadGraphicOptions(XElement root)
        {
            int idx;

            XElement elem = root.Element("graphics");
            if (elem != null)
            {
                // Changes go straight into uiSettings.FixedOptions, the same object
                // SaveGraphicOptions reads, so loading and then saving gives back the same
                // per-model values.
                var opt = uiSettings.FixedOptions;

                // Only models in strListCurModels are restored. A saved attribute for a model that
                // isn't current is ignored, and a model name missing from
                // Constants.Model_Name_String_Dict is skipped.
                foreach (string model in strListCurModels)
                {
                    //Idx of models shown in tabPageModelGraphics is model specific
                    if (Constants.Model_Name_String_Dict.TryGetValue(model, out idx) && elem.Attribute(model) != null)
                    {
                        // A current model with no saved attribute keeps its options, for
                        // example when options saved with fewer models are loaded.
                        opt.GraphOptions[idx] =
                            ulong.Parse(elem.Attribute(model).Value);
                    }
                }

                // The three numberCompounds attributes are each optional and read separately. When
                // present, they overwrite the matching string in Helpers.Global, which is shared
                // state outside this form.
                if (elem.Attribute("numberCompounds") != null)
                {
                    global::Helpers.Global.strSelNumCompounds = elem.Attribute("numberCompounds").Value;
                }

                if (elem.Attribute("numberCompoundsMugf") != null)
                {
                    global::Helpers.Global.strSelNumCompoundsMugf = elem.Attribute("numberCompoundsMugf").Value;
                }

                if (elem.Attribute("numberCompoundsM2p") != null)
                {
                    global::Helpers.Global.strSelNumCompoundsM2p = elem.Attribute("numberCompoundsM2p").Value;
                }
            }
        }

        private void SaveGraphicOptions(XElement root)
        {
            int idx;

            var opt = uiSettings.FixedOptions;

            XElement elem = new XElement("graphics");
            // Writes one attribute per current model, named after the model and holding the ulong
            // in GraphOptions at that model's dictionary index, which is the format
            // LoadGraphicOptions parses back.
            foreach (string model in strListCurModels)
            {
                //Idx of models shown in tabPageModelGraphics is model specific
                if (Constants.Model_Name_String_Dict.TryGetValue(model, out idx))
                {
                    XAttribute attri = new XAttribute(model, opt.GraphOptions[idx]);
                    elem.Add(attri);
                }
            }

            root.Add(elem);
        }

        private void LoadCustomCoverInfo(XElement root)
        {
            // Each cover field is loaded only if its element exists, so an older file without
            // these elements keeps the strings already in memory.
            XElement tempElement = root.Element("CustomAuthor");
            if (tempElement != null)
            {
                CustomAuthorString = tempElement.Value;
            }
            tempElement = root.Element("CustomClient");
            if (tempElement != null)
            {
                CustomClientString = tempElement.Value;
            }
            tempElement = root.Element("CustomSupervisor");
            if (tempElement != null)
            {
                CustomSupervisorString = tempElement.Value;
            }
        }

        private void SaveCustomCoverInfo(XElement root)
        {
            // All three elements are always written, left empty when the string is null. Loading
            // then sets the string to an empty value, so a null field comes back as "" after one
            // round trip.
            XElement tempElement = new XElement("CustomAuthor");
            if (CustomAuthorString != null)
            {
                tempElement.Value = CustomAuthorString;
            }
            root.Add(tempElement);

            tempElement = new XElement("CustomClient");
            if (CustomClientString != null)
            {
                tempElement.Value = CustomClientString;
            }
            root.Add(tempElement);

            tempElement = new XElement("CustomSupervisor");
            if (CustomSupervisorString != null)
            {
                tempElement.Value = CustomSupervisorString;
            }
            root.Add(tempElement);
        }

        private void LoadUserDefinedSections(XElement root)
        {
            XElement temp = root.Element("userSections");
            // The userSections element and its hasData attribute are read without a null check, so
            // every saved file this method loads must contain them; SaveUserDefinedSection always
            // writes both.
            bool b = bool.Parse(temp.Attribute("hasData").Value);
            userSectionsControl1.HasUserSections = b;
            if (b)
            {
                //Auto set to pdf as when there are user sections to export, only pdf file allowed.
                chkPdf.Checked = true;
                chkXps.Checked = false;
                // Disabling the XPS checkbox stops the user from choosing XPS again while user
                // sections are present.
                chkXps.Enabled = false;

                // Clearing first makes the loaded sections replace, not add to, whatever list came
                // from a previous file or scenario.
                Helper.SectionList.Clear();
                foreach (XElement elem in temp.Elements("userSection"))
                {
                    // The type attribute picks the section class: "blank" becomes a
                    // BlankAttachment, "fixed" a FixedSection built from its title, and both "pdf"
                    // and "link" become an EmbeddedFileAttachment. An unknown type is skipped
                    // without error.
                    string subValue = elem.Attribute("type").Value;
                    if (subValue == "blank")
                    {
                        BlankAttachment tempSec = new BlankAttachment();
                        tempSec.Title = elem.Element("title").Value;
                        // Pages must be a valid integer and hasCover a valid boolean; int.Parse
                        // and bool.Parse throw on anything else, which stops the rest of the load.
                        tempSec.Pages = int.Parse(elem.Element("pages").Value);
                        tempSec.HasCoverPage = bool.Parse(elem.Attribute("hasCover").Value);

                        XElement tempElement = elem.Element("subtitle");
                        if (tempElement != null)
                        {
                            tempSec.Subtitle = tempElement.Value;
                        }

                        Helper.SectionList.Add(tempSec);
                    }
                    else if (subValue == "fixed")
                    {
                        FixedSection tempSec = new FixedSection(elem.Element("title").Value);
                        Helper.SectionList.Add(tempSec);
                    }
                    else if (subValue == "pdf")
                    {
                        EmbeddedFileAttachment tempSec = new EmbeddedFileAttachment();
                        tempSec.Title = elem.Element("title").Value;
                        tempSec.FilePath = elem.Element("path").Value;
                        tempSec.TotalPages = int.Parse(elem.Element("pages").Value);
                        XElement tempElement = elem.Element("mode");
                        // The mode element's text must match a PageSelectionMode member name
                        // exactly, or Enum.Parse throws.
                        PageSelectionMode mode = (PageSelectionMode)Enum.Parse(
                            typeof(PageSelectionMode), tempElement.Value);
                        tempSec.SelectionMode = mode;
                        // The from and to attributes are read only in Range mode. Other modes
                        // leave From and To at whatever the new attachment starts with.
                        if (mode == PageSelectionMode.Range)
                        {
                            tempSec.From = int.Parse(tempElement.Attribute("from").Value);
                            tempSec.To = int.Parse(tempElement.Attribute("to").Value);
                        }
                        tempSec.HasCoverPage = bool.Parse(elem.Attribute("hasCover").Value);
                        tempElement = elem.Element("subtitle");
                        if (tempElement != null)
                        {
                            tempSec.Subtitle = tempElement.Value;
                        }
                        Helper.SectionList.Add(tempSec);
                    }
                    else if (subValue == "link")
                    {
                        EmbeddedFileAttachment tempSec = new EmbeddedFileAttachment();
                        tempSec.Title = elem.Element("title").Value;
                        tempSec.FilePath = elem.Element("path").Value;
                        // Link sections may lack a guid element. It is then set to an empty string
                        // rather than null, because other code compares GUID against "".
                        if (elem.Element("guid") != null)
                        {
                            tempSec.GUID = elem.Element("guid").Value;
                        }
                        else
                        {
                            tempSec.GUID = "";
                        }
                        tempSec.TotalPages = int.Parse(elem.Element("pages").Value);
                        XElement tempElement = elem.Element("mode");
                        PageSelectionMode mode = (PageSelectionMode)Enum.Parse(
                            typeof(PageSelectionMode), tempElement.Value);
                        tempSec.SelectionMode = mode;
                        if (mode == PageSelectionMode.Range)
                        {
                            tempSec.From = int.Parse(tempElement.Attribute("from").Value);
                            tempSec.To = int.Parse(tempElement.Attribute("to").Value);
                        }
                        tempSec.HasCoverPage = bool.Parse(elem.Attribute("hasCover").Value);
                        tempElement = elem.Element("subtitle");
                        if (tempElement != null)
                        {
                            tempSec.Subtitle = tempElement.Value;
                        }
                        Helper.SectionList.Add(tempSec);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces every embedded-file section in Helper.SectionList with freshly checked linked
        /// documents, keeping blank and fixed sections. It then appends any links flagged in the
        /// database, and finally redraws the section tree.
        /// </summary>
        private void RefreshUserDefinedSections(XElement root)
        {
            //Clear FileLink Part of Help.SectionList from Previous Scenario
            int i = 0;
            // The index only moves forward when nothing is removed, because RemoveAt shifts the
            // next item into slot i. For example, with [Fixed, Embedded, Embedded, Blank], i stays
            // 1 through two removals, leaving [Fixed, Blank].
            while (i < Helper.SectionList.Count)
            {
                if (Helper.SectionList[i] is EmbeddedFileAttachment)
                {
                    Helper.SectionList.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            List<string> lstPreFilePath = new List<string>();
            List<string> lstPreGUID = new List<string>();

            // A null root skips the saved links entirely, so only the database-flagged documents
            // from AddLinkedDocumentToUserDefinedSections are added.
            if (root != null)
            {
                foreach (XElement elem in root.Element("userSections").Elements("userSection"))
                {
                    if (elem.Attribute("type").Value == "link")
                    {
                        //Refresh Help.SectionList
                        string strHLGUID = "";
                        string strHLFilePath = "";

                        if (elem.Element("guid") != null)
                        {
                            strHLGUID = elem.Element("guid").Value;
                        }

                        //check HLGUID if it exists.               
                        if (strHLGUID != "" && SuperHelper.Db.Get(strHLGUID, true) == null)
                        {
                            strHLGUID = "";
                        }

                        if (elem.Element("path") != null)
                        {
                            strHLFilePath = elem.Element("path").Value;
                        }

                        //check if the strHLFilePath exists
                        if (!File.Exists(strHLFilePath))
                        {
                            strHLFilePath = "";
                        }

                        //create a Section
                        if (strHLGUID != "" || strHLFilePath != "")
                        {
                            EmbeddedFileAttachment tempSec = new EmbeddedFileAttachment();
                            tempSec.Title = elem.Element("title").Value;

                            // When a GUID is valid, it is stored as both FilePath and GUID, so the
                            // file-path list built below gets the GUID string rather than the
                            // original path.
                            if (strHLGUID != "")
                            {
                                tempSec.FilePath = strHLGUID;
                                tempSec.GUID = strHLGUID;
                            }
                            else
                            {
                                tempSec.FilePath = strHLFilePath;
                            }
                            tempSec.TotalPages = int.Parse(elem.Element("pages").Value);
                            XElement tempElement = elem.Element("mode");
                            PageSelectionMode mode = (PageSelectionMode)Enum.Parse(
                                typeof(PageSelectionMode), tempElement.Value);
                            tempSec.SelectionMode = mode;
                            if (mode == PageSelectionMode.Range)
                            {
                                tempSec.From = int.Parse(tempElement.Attribute("from").Value);
                                tempSec.To = int.Parse(tempElement.Attribute("to").Value);
                            }
                            tempSec.HasCoverPage = bool.Parse(elem.Attribute("hasCover").Value);
                            tempElement = elem.Element("subtitle");
                            if (tempElement != null)
                            {
                                tempSec.Subtitle = tempElement.Value;
                            }

                            Helper.SectionList.Add(tempSec);

                            // These two lists record what was just restored, so the database scan
                            // that follows does not add the same document a second time.
                            if (tempSec.GUID != "")
                            {
                                lstPreGUID.Add(tempSec.GUID);
                            }

                            if (tempSec.FilePath != "")
                            {
                                lstPreFilePath.Add(tempSec.FilePath);
                            }
                        }
                    }
                }
            }

            // The database scan always runs, even when root is null or held no link sections.
            AddLinkedDocumentToUserDefinedSections(lstPreFilePath, lstPreGUID);

            userSectionsControl1.RefreshTree();
        }

        private void AddLinkedDocumentToUserDefinedSections(List<string> lstFilePath, List<string> lstGUID)
        {
            // Only documents whose extension, lower-cased, is in this list are added from the
            // database; any other extension is silently skipped.
            string[] allowedExt = { ".bmp", ".png", ".jpg", ".jpeg", ".gif", ".tif", ".tiff", ".pdf", ".docx", ".doc", ".rtf", ".txt", ".odt", ".eai" };
            int nPnote = SuperHelper.Db.GetInt("pnotes.i.MaxDwg", 55);
       
            // Each note slot gets a key prefix of "PNOTE." plus its number, padded with a space
            // below 10. For example, i = 3 gives "PNOTE. 3.filelink" and i = 12 gives
            // "PNOTE.12.filelink". The upper bound is read from the pnotes.i.MaxDwg entry.
            for (int i = 1; i <= nPnote; i++)
            {
                string head = "PNOTE.";
                if (i < 10)
                {
                    head += " ";
                }
                string tsFilePath = SuperHelper.Db.GetDesc(head + i.ToString() + ".filelink", "");
                // A file link is added only when its description is not empty, its boolean flag is
                // set, it isn't already among the restored paths, and its extension is allowed.
                // The condition is evaluated left to right and stops at the first false test.
                if (
                    tsFilePath != "" && 
                    SuperHelper.Db.GetBool(head + i.ToString() + ".filelink", false) && 
                    lstFilePath.IndexOf(tsFilePath) < 0 && 
                    Array.IndexOf(allowedExt, Path.GetExtension(tsFilePath).ToLower()) >= 0
                    )
                {
                    //user indicate embedd this file.
                    //check if the file format is allowed

                    EmbeddedFileAttachment tempSec = new EmbeddedFileAttachment();
                    // The path is used as both the title and the file path, since a database link
                    // carries no separate title.
                    tempSec.Title = tsFilePath;
                    tempSec.FilePath = tsFilePath;

                    Helper.SectionList.Add(tempSec);

                    //set user define sectionsflag to true
                    userSectionsControl1.HasUserSections = true;
                }

                string tsGUID = SuperHelper.Db.GetDesc(head + i.ToString() + ".guidlink", "");
                // GUID links pass through the same four checks, with the extension taken from the
                // GUID string itself. The section they create sets GUID and Title but not
                // FilePath.
                if (
                    tsGUID != "" && 
                    SuperHelper.Db.GetBool(head + i.ToString() + ".guidlink", false) && 
                    lstGUID.IndexOf(tsGUID) < 0 && 
                    Array.IndexOf(allowedExt, Path.GetExtension(tsGUID).ToLower()) >= 0
                    )
                {
                    EmbeddedFileAttachment tempSec = new EmbeddedFileAttachment();
                    tempSec.Title = tsGUID;
                    tempSec.GUID = tsGUID;

                    Helper.SectionList.Add(tempSec);

                    //set user define sections flag to true
                    userSectionsControl1.HasUserSections = true;
                }         
            }          
        }

        public void SaveUserDefinedSection(XElement root)
        {
            XElement elem = new XElement("userSections",
                new XAttribute("hasData", userSectionsControl1.HasUserSections));
            // When HasUserSections is false, only the hasData="False" element is written.
            // LoadUserDefinedSections then skips reading any section children.
            if (userSectionsControl1.HasUserSections)
            {
                foreach (AbstractSection section in Helper.SectionList)
                {
                    // Each section writes its own XML through Save, in list order. The type
                    // attribute and child elements it produces must match the names
                    // LoadUserDefinedSections looks for.
                    elem.Add(section.Save());
                }
            }
            root.Add(elem);
        }

        public void LoadCoverFontSize(XElement root)
        {
            bool b;

            XElement elem = root.Element("CoverFontSize");
            if (elem != null)
            {
                // The four flags are applied in order from Small to Extra. If more than one is
                // true, the combo box keeps the index of the last one, so Medium and Large both
                // true leaves index 2.
                if (bool.TryParse(elem.Attribute("rbtnSmall").Value, out b))
                {
                    rbtnSmall.Checked = b;
                    if (b)
                        cmbCoverFontSize.SelectedIndex = 0;
                }
                if (bool.TryParse(elem.Attribute("rbtnMedium").Value, out b))
                {
                    rbtnMedium.Checked = b;
                    if (b)
                        cmbCoverFontSize.SelectedIndex = 1;
                }
                if (bool.TryParse(elem.Attribute("rbtnLarge").Value, out b))
                {
                    rbtnLarge.Checked = b;
                    if (b)
                        cmbCoverFontSize.SelectedIndex = 2;
                }
                if (bool.TryParse(elem.Attribute("rbtnExtra").Value, out b))
                {
                    rbtnExtra.Checked = b;
                    if (b)
                        cmbCoverFontSize.SelectedIndex = 3;
                }
            }
        }

        public void SaveCoverFontSize(XElement root)
        {
            XElement elem = new XElement("CoverFontSize",
                new XAttribute("rbtnSmall", rbtnSmall.Checked),
                new XAttribute("rbtnMedium", rbtnMedium.Checked),
                new XAttribute("rbtnLarge", rbtnLarge.Checked),
                new XAttribute("rbtnExtra", rbtnExtra.Checked)
            );

            root.Add(elem);
        }

        public void LoadAccuracy(XElement root)
        {
            XElement value = root.Element("accuracy");
            if (value != null)
            {
                // Maps the stored pattern to a radio button and a combo item: "0" becomes "0",
                // "00" becomes "0.0" and "000" becomes "0.00". Any other value, including an empty
                // one, leaves both controls unchanged.
                if (value.Value == "0")
                {
                    rbtnFormat0.Checked = true;
                    cmbSigDigits.SelectedItem = "0";
                }
                else if (value.Value == "00")
                {
                    rbtnFormat00.Checked = true;
                    cmbSigDigits.SelectedItem = "0.0";
                }
                else if (value.Value == "000")
                {
                    rbtnFormat000.Checked = true;
                    cmbSigDigits.SelectedItem = "0.00";
                }
            }
        }

        public void SaveAccuracy(XElement root)
        {
            XElement value = new XElement("accuracy");
            // With none of the three format buttons checked, the accuracy element is written
            // empty, and LoadAccuracy then matches no case.
            if (rbtnFormat0.Checked)
            {
                value.Value = "0";
            }
            else if (rbtnFormat00.Checked)
            {
                value.Value = "00";
            }
            else if (rbtnFormat000.Checked)
            {
                value.Value = "000";
            }
            root.Add(value);
        }

        public void LoadPRVOpGraph(XElement root)
        {
            XElement val = root.Element("prvOpgraph");
            if (val != null)
            {
                // Any stored value other than "1", including an empty one, clears the checkbox.
                if (val.Value == "1")
                    chkLiftVsOverp.Checked = true;
                else
                    chkLiftVsOverp.Checked = false;
            }
        }

        public void SavePRVOpGraph(XElement root)
        {
            // Writes "1" or "0", the two values LoadPRVOpGraph tells apart.
            XElement val = new XElement("prvOpgraph");
            if (chkLiftVsOverp.Checked)
            {
                val.Value = "1";
            }
            else
            {
                val.Value = "0";
            }
            root.Add(val);
        }


        public void LoadPRVBpGraph(XElement root)
        {
            XElement val = root.Element("prvBpgraph");
            if (val != null)
            {
                // Same convention as the over-pressure graph: only "1" checks the box.
                if (val.Value == "1")
                    chkLiftVsBackp.Checked = true;
                else
                    chkLiftVsBackp.Checked = false;
            }
        }

        public void SavePRVBpGraph(XElement root)
        {
            XElement val = new XElement("prvBpgraph");
            if (chkLiftVsBackp.Checked)
            {
                val.Value = "1";
            }
            else
            {
                val.Value = "0";
            }
            root.Add(val);
        }

        private void LoadWin(XElement root)
        {
        }

        private void SaveWin(XElement root)
        {
            // The state is always written. Size and position are added only when the window isn't
            // minimized, so a minimized window does not record its minimized bounds.
            XElement win = new XElement("win",
               new XAttribute("state", WindowState));
            if (WindowState != FormWindowState.Minimized)
            {
                win.Add(new XAttribute("w", Width));
                win.Add(new XAttribute("h", Height));
                win.Add(new XAttribute("x", Location.X));
                win.Add(new XAttribute("y", Location.Y));
            }
            root.Add(win);
        }
        private void BeforeDoWork()
        {
            // The output tab is added back if it was removed, since progress messages are written
            // to its text box.
            if (!tabAll.TabPages.Contains(tabOutput))
            {
                tabAll.TabPages.Add(tabOutput);
            }
            // In audit mode, earlier output and message state are kept, so consecutive runs add to
            // the same log; otherwise both are reset before the run.
            if (!Global.isAudit)
                txtOutput.Text = "";

            tabAll.SelectedTab = tabOutput;

            if (!Global.isAudit)
            {
                prevMsg = "";
                currMsg = "";
            }
            // Run buttons stay disabled and Cancel stays visible until
            // backgroundWorker1_RunWorkerCompleted reverses both.
            ToggleRunButtons(false);
            btnCancel.Visible = true;
        }
        private void DoWork()
        {
            // RunWorkerAsync throws InvalidOperationException if the worker is already running, so
            // a second request is turned away with a warning instead.
            if (backgroundWorker1.IsBusy)
            {
                Messenger.Warning("Please wait for the previous work to be finished!");
                return;
            }
            BeforeDoWork();

            // discussionListFile is only set by ProcessDiscussionList, so it is cleared here
            // before a normal report run starts.
            discussionListFile = null;
            backgroundWorker1.RunWorkerAsync();
        }
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The report work runs on a new thread set to STA, which a BackgroundWorker's own
            // thread-pool thread is not. The parameters carry the sender, the DoWorkEventArgs and
            // the UI settings so that thread can use them.
            Thread thread = new Thread(DoRealWork);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(new workerParameters { Sender = sender, Args = e, UISettings = uiSettings });
            try
            {
                // Blocking on Join keeps the BackgroundWorker busy until DoRealWork returns.
                // RunWorkerCompleted therefore fires only after the STA thread ends and sees
                // whatever it set on the shared event args.
                thread.Join();
            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }
        }
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (Global.isAudit)
            {

                // In audit mode, messages containing "begin creating streams" or "total stream"
                // (matched case-insensitively) are dropped, unless Global.continueforUnPrepared is
                // set. All other messages are always shown. UserState must be non-null, because
                // ToString is called on it.
                if (Global.continueforUnPrepared || (!e.UserState.ToString().ToLower().Contains("begin creating streams") && !e.UserState.ToString().ToLower().Contains("total stream")))
                {
                    AddMessage(e.UserState.ToString());
                }
            }
            else
                AddMessage(e.UserState.ToString());
        }
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // These controls are reset first so every outcome, including cancellation and errors,
            // returns the form to a runnable state.
            ToggleRunButtons(true);
            btnCancel.Visible = false;

            if (e.Cancelled)
            {
                AddMessage("Report generation cancelled!");
                if (Global.isService)
                {
                    Application.Exit();
                }
            }
            else
            {
                // An exception thrown during the work is reported in a dialog. The string results
                // "prepare" and "error" are outcomes set by the work itself and are only written
                // to the output text.
                if (e.Error != null)
                {
                    Messenger.Error("Error: " + e.Error.Message);
                    Global.ApplicationDone();
                }
                else if (e.Result != null && e.Result.ToString() == "prepare")
                {
                    AddMessage("Please prepare the SuperChems™ file before generating report!");
                    btnViewLog.Visible = false;

                    Global.ApplicationDone();
                    btnView.Visible = false;
                    if (Global.isService)
                    {
                        Application.Exit();
                    }
                }
                else if (e.Result != null && e.Result.ToString() == "error")
                {
                    AddMessage($"Failed to create report!");
                    Global.ApplicationDone();
                    btnView.Visible = false;
                    btnViewLog.Visible = true;
                    if (Global.isService)
                    {
                        Application.Exit();
                    }
                }
                else
                {
                    // In audit mode no summary line is written. Otherwise,
                    // Helpers.Global.bWarningEncountered decides between the success message and
                    // the with-warnings message.
                    if (!Global.isAudit)
                    {
                        string txt = "Report created ";

                        //new update to validate if there is any warning
                        if (!global::Helpers.Global.bWarningEncountered)
                        {
                            txt += "successfully!";
                        }
                        else
                        {
                            txt = txt + "with Warnings !"+ Environment.NewLine + "Please review warnings in log file";
                        }          

                        AddMessage(txt + Environment.NewLine);
                    }
                    Global.ApplicationDone();
                    btnViewLog.Visible = true;
                    // After a successful run, audit mode shows the audit export button and normal
                    // mode shows the view button; the log button appears in both.
                    if (Global.isAudit)
                        btnExportAudit.Visible = true;
                    else
                        btnView.Visible = true;

                    if (Global.isService)
                    {
                        Application.Exit();
                    }
                }
            }
        }
        private void btnDiscussionList_Click(object sender, EventArgs e)
        {
            string file;
            List<string> list = new List<string>();
            // CheckGetFiles fills the list of input files; if it returns false, the click ends
            // before the options dialog is shown.
            if (!CheckGetFiles(list))
            {
                return;
            }

            RelSysCalcForm ds = new RelSysCalcForm();
            if (ds.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }

            string output = cmbDir.Text;
            if (!Directory.Exists(output))
            {
                Messenger.Warning(this, "Please select a valid output directory!");
                return;
            }

            // One timestamp is shared by every file made in this click, so the list and its
            // supplements carry the same suffix.
            string fileDateTime = DateTime.Now.ToString("yyyy-MM-dd_HHmmss");

            // The dialog's choices form a bit mask: 1 is the discussion list, 2 the supplement,
            // and 4 the supplement with all flow data. For example, a value of 5 produces the list
            // and the all-flow supplement but not the plain supplement.
            int choice = ds.GetDiscussionChoices();
            StringBuilder sb = new StringBuilder();
            if ((choice & 1) != 0)
            {
                file = Path.Combine(output,
                    string.Format("Discussion List - {0}.xlsx",
                        fileDateTime));
                ProcessDiscussionList(file, list, sb, false, false);
            }

            // ProcessDiscussionList refuses to start while backgroundWorker2 is busy. This loop
            // keeps the message queue running, so progress and completion events are still
            // handled, until both workers are idle before the next file starts.
            while (backgroundWorker1.IsBusy || backgroundWorker2.IsBusy)
            {
                Application.DoEvents();
            }

            if ((choice & 2) != 0)
            {
                file = Path.Combine(
                    output,
                    string.Format("Discussion List Supplement - {0}.xlsx",
                        fileDateTime));
                ProcessDiscussionList(file, list, sb, true, false);
                txtOutput.Text += Environment.NewLine + "Discussion List Supplement created successfully!" + Environment.NewLine +
                    "Output file: " + discussionListFile +
                    Environment.NewLine + Environment.NewLine;
            }

            while (backgroundWorker1.IsBusy || backgroundWorker2.IsBusy)
            {
                Application.DoEvents();
            }

            if ((choice & 4) != 0)
            {
                file = Path.Combine(
                    output,
                    string.Format("Discussion List Supplement (all flow data) - {0}.xlsx",
                        fileDateTime));
                // The form's bReliefSystemChoice field is set only for the all-flow option; the
                // parameter passed on the next line is separate from it.
                bReliefSystemChoice = true;
                ProcessDiscussionList(file, list, sb, true, true);
                txtOutput.Text += Environment.NewLine + "Discussion List Supplement (all flow data) created successfully!" + Environment.NewLine +
                    "Output file: " + discussionListFile +
                    Environment.NewLine + Environment.NewLine;
            }
        }
        public void ProcessDiscussionList(string outputFull, List<string> list, StringBuilder sb, bool bReliefSystemChoice, bool bDisplayAllFlow)
        {
            // An existing output file is renamed to a .bak copy, replacing any earlier .bak. If
            // the delete or rename fails, for example because the file is open elsewhere, an error
            // is shown and nothing is started.
            if (File.Exists(outputFull))
            {
                try
                {
                    string bakFilename = outputFull + ".bak";
                    if (File.Exists(bakFilename))
                    {
                        File.Delete(bakFilename);
                    }
                    File.Move(outputFull, bakFilename);
                }
                catch
                {
                    Messenger.Error(this,
                        string.Format(
                        "Please make sure the file {0} does not already exist, or is not used by other application!", outputFull));
                    return;
                }
            }

            if (backgroundWorker2.IsBusy)
            {
                Messenger.Warning("Please wait for the previous work to be finished!");
                return;
            }
            BeforeDoWork();

            // The builder is passed in by the caller and only ever appended to, then written to
            // the output in full on each call, so text from earlier calls in the same click
            // appears again.
            sb.AppendLine("Begin creating discussion list for the following files:");
            foreach (string file in list)
            {
                sb.AppendLine(" * " + file);
            }
            txtOutput.Text += sb.ToString();
            
            // Stored so the caller can name the output file in its message after this method
            // returns.
            discussionListFile = outputFull;

            UnitSystem unitSystem = GetCurrentSelectedUnits();
            // The tuple holds, in order, the input files, the output path, the selected unit
            // system, the relief-system flag and the all-flow flag; backgroundWorker2's handler
            // receives it as its argument.
            backgroundWorker2.RunWorkerAsync(new Tuple<string[], string, UnitSystem, bool, bool>(
                list.ToArray(), outputFull, unitSystem, bReliefSystemChoice, bDisplayAllFlow));
        }
    }
}

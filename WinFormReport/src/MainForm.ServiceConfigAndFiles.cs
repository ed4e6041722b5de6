/*
 * Fills the report main form from three sources: the command line, an XML service config, and user
 * clicks on the file, folder and unit controls. CheckArgs reads flag/value pairs and, for a
 * service run, passes the config path to LoadServiceConfig. LoadServiceConfig copies each XML
 * section into check boxes, radio buttons, uiSettings.FixedOptions and the shared Global fields.
 * Input files are held in inputFileSet, and RefreshUnitFiles rebuilds the list box from it, so
 * each add or remove here edits the set first and then refreshes. Output folders are kept in
 * outputDirList and mirrored into the cmbDir combo box.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using calnoVio.ReportCommon;
using calnoVio.ioUnit;
using WinFormReport.Forms;

using System.Xml.Linq;
using System.Drawing.Drawing2D;
using Global = WinFormReport.Helpers.Global;

namespace WinFormReport
{
	public partial class MainForm : Form
	{
		#region service config method
		/// <summary>
		/// Reads the service config section by section, in a fixed order, into form controls,
		/// uiSettings.FixedOptions and Global fields. A missing file returns silently. Sections are
		/// optional elements, but inside a present section many attributes are read with .Value or
		/// Parse and no null check, so they must exist and parse. Otherwise the exception reaches
		/// the final catch, which skips every later section but keeps what was already applied.
		/// </summary>
		private void LoadServiceConfig(string configFile)
		{
			if (!File.Exists(configFile))
				return;

            try
            {
				XElement serviceXml = XElement.Load(configFile);

				#region mandatory options
				// Section sequences and selections get their defaults before anything else, so
				// they hold values even when the options node is absent or the load stops early.
				uiSettings.FixedOptions.ContentSectionSequence = SectionNames.Default_Sequence;
				uiSettings.FixedOptions.ContentSectionSelection = 0x007FFFFF;
				uiSettings.FixedOptions.ContentSectionSequenceSC = SectionNames.Default_SequenceSC;
				uiSettings.FixedOptions.ContentSectionSelectionSC = 0x1FFFFF;
				#endregion

                //data bank paths must be set first!!!
                XElement config6 = serviceXml.Element("databank");
                if (config6 != null)
                {
                    XElement item6_1 = config6.Element("ibank");
                    if (item6_1 != null)
                    {
                        Global.iBankPath = item6_1.Value;
                    }

                    XElement item6_2 = config6.Element("tbank");
                    if (item6_2 != null)
                    {
                        Global.tBankPath = item6_2.Value;
                    }
                }

				#region target files
				XElement node = serviceXml.Element("files");

				if (node != null)
				{
					// Each listed file that exists on disk is added to inputFileSet, and missing
					// paths are skipped without a message. The Global input path fields and
					// PDFFile are overwritten per file, so they end up naming the last existing
					// one. For example, files a.cor then b.cor leave PDFFile as "b".
					foreach (XElement item in node.Elements("file"))
					{
						if (System.IO.File.Exists(item.Value))
						{
							inputFileSet.Add(item.Value);
                            WinFormReport.Helpers.Global.inputFileFullPath = item.Value;
                            WinFormReport.Helpers.Global.inputFile = item.Value;
                            global::Helpers.Global.inputFileFullPath = item.Value;
							WinFormReport.Helpers.Global.PDFFile = System.IO.Path.GetFileNameWithoutExtension(item.Value);
						}
					}

					// Rebuilds the list box from inputFileSet with nothing selected; it runs
					// whenever a files node is present, even if no listed file existed.
					RefreshUnitFiles(null);
				}
				#endregion

				#region Output directories
				XElement dirs = serviceXml.Element("dirs");
								
				if (dirs != null)
				{
					IgnoreCaseComparer dirComparer = new IgnoreCaseComparer();
                    bool firstOne = true;

					foreach (XElement item in dirs.Elements("dir"))
					{
                        // The first dir element becomes the output directory and combo text, even
                        // when it duplicates an entry already in the list.
                        if (firstOne)
                        {
                            firstOne = false;
                            Global.outputDir = item.Value;
                            cmbDir.Text = item.Value;
                        }

						// New folders are appended to the end of outputDirList, with
						// IgnoreCaseComparer deciding duplicates; the combo box items are not
						// rebuilt here.
						if (!outputDirList.Contains(item.Value, dirComparer))
						{
							outputDirList.Add(item.Value);
						}
					}
				}
				#endregion

				#region options node
				XElement config = serviceXml.Element("options");

				if (config != null)
				{
					// option is reused for every attribute, and a control only changes when
					// TryParse accepts the text as a boolean, such as "true" or "False". full,
					// visioPid, specInFull, overP, Derated, noShowSysAdeq, specSheet, xps, pdf,
					// fontSize and the four report-method attributes are read without a null
					// check, so they must be present.
					bool option;

					/// important config options
					if (bool.TryParse(config.Attribute("full").Value, out option))
						chkFull.Checked = option;

					if (bool.TryParse(config.Attribute("visioPid").Value, out option))
						chkPID.Checked = option;

					if (bool.TryParse(config.Attribute("specInFull").Value, out option))
						chkFullwithSpecSheet.Checked = option;

					if (bool.TryParse(config.Attribute("overP").Value, out option))
						chkOverpressure.Checked = option;
					
					if (bool.TryParse(config.Attribute("Derated").Value, out option))
						chkIncludeDerateCapacity.Checked = option;
                    
                    if (bool.TryParse(config.Attribute("noShowSysAdeq").Value, out option))
                        chkNoSysAdeq.Checked = option;
                    
                    // From here on, most attributes are optional and are checked for null before
                    // parsing.
                    if (config.Attribute("visioPagesOnly") != null && bool.TryParse(config.Attribute("visioPagesOnly").Value, out option))
                        chkVisioPageOnly.Checked = option;

                    if (config.Attribute("PSODiagram") != null && bool.TryParse(config.Attribute("PSODiagram").Value, out option))
                    {
                        chkPSFlowDiag.CheckedChanged -= this.chkPSFlowDiag_CheckedChanged; //disable the event handler to avoid sending an event
                        chkPSFlowDiag.Checked = option;
                    }

                    if (config.Attribute("PSODiagramOnly") != null && bool.TryParse(config.Attribute("PSODiagramOnly").Value, out option))
                    {
                        chkPSFlowDiagPageOnly.CheckedChanged -= this.chkPSFlowDiagPageOnly_CheckedChanged; //disable the event handler to avoid sending an event
                        chkPSFlowDiagPageOnly.Checked = option;
                    }

                    if (config.Attribute("PFDDiagram") != null && bool.TryParse(config.Attribute("PFDDiagram").Value, out option))
                    {
                        chkPFDFlowDiag.CheckedChanged -= this.chkPFDFlowDiag_CheckedChanged; //disable the event handler to avoid sending an event
                        chkPFDFlowDiag.Checked = option;
                    }

                    if (config.Attribute("PFDDiagramOnly") != null && bool.TryParse(config.Attribute("PFDDiagramOnly").Value, out option))
                    {
                        chkPFDFlowDiagPageOnly.CheckedChanged -= this.chkPFDFlowDiagPageOnly_CheckedChanged; //disable the event handler to avoid sending an event
                        chkPFDFlowDiagPageOnly.Checked = option;
                    }

                    if (config.Attribute("DiagramIsPortrait") != null && bool.TryParse(config.Attribute("DiagramIsPortrait").Value, out option))
                        this.uiSettings.FixedOptions.PFDDiagIsLandscape = option;

                    if (bool.TryParse(config.Attribute("specSheet").Value, out option))
                    {
                        chkSpecSheet.Checked = option;

                        // specSheetExcel is only read when specSheet parses, so an Excel setting
                        // without a valid specSheet value is ignored.
                        if (config.Attribute("specSheetExcel") != null && bool.TryParse(config.Attribute("specSheetExcel").Value, out option))
                            chkSpecSheetExcel.Checked = option;
                    }
                    
                    if (bool.TryParse(config.Attribute("xps").Value, out option))
						chkXps.Checked = option;

					if (bool.TryParse(config.Attribute("pdf").Value, out option))
						chkPdf.Checked = option;

					int fontSize;

					// An integer fontSize is handed to SetFontSizeType; non-numeric text leaves
					// the font setting as it was.
					if (int.TryParse(config.Attribute("fontSize").Value, out fontSize))
					{
						SetFontSizeType(fontSize);
					}

					/// extra options
					if (bool.TryParse(config.Attribute("keyBased").Value, out option))
                    {
                        // The report-method flags map onto cmbReportMethod indexes: keyBased 0,
                        // scBased 1, modelBased 2, equipBased 3. They are applied in the order
                        // key, sc, equip, model, so when several are true the last one sets the
                        // combo. For example, scBased and modelBased both true end at index 2.
                        rbtnScKeyBased.Checked = option;
                        if (option)
                            cmbReportMethod.SelectedIndex = 0;
                    }
					if (bool.TryParse(config.Attribute("scBased").Value, out option))
                    {
                        rbtnScBased.Checked = option;
                        if (option)
                            cmbReportMethod.SelectedIndex = 1;
                    }

					if (bool.TryParse(config.Attribute("equipBased").Value, out option))
                    {
                        rbtnEquipBased.Checked = option;
                        if (option)
                            cmbReportMethod.SelectedIndex = 3;
                    }

					if (bool.TryParse(config.Attribute("modelBased").Value, out option))
                    {
                        rbtnModelBased.Checked = option;
                        if (option)
                            cmbReportMethod.SelectedIndex = 2;
                    }

                    // selected objects from SuperChems
                    XElement node2 = serviceXml.Element("selectedobjects");
                    // selectedobjects is a top-level element, but it is only read when the options
                    // node exists. Its shape depends on the radio button set just above. A new
                    // list replaces any earlier SelectedObjects.
                    if (node2 != null)
                    {
                        uiSettings.FixedOptions.SelectedObjects = new List<object>();

                        // model based
                        if (rbtnModelBased.Checked)
                        {
                            // In model mode each object needs scName and models child elements and
                            // becomes a Tuple of the name and its model names. For example, scName
                            // S1 with models M1 and M2 gives (S1, [M1, M2]).
                            foreach (XElement sc in node2.Elements("object"))
                            {
                                string scName = sc.Element("scName").Value;
                                List<string> models = new List<string>();
                                
                                foreach (XElement modelNode in sc.Element("models").Elements("model"))
                                {
                                    models.Add(modelNode.Value);
                                }
                                var objPair = new Tuple<string, List<string>>(scName, models);
                                uiSettings.FixedOptions.SelectedObjects.Add(objPair);
                            }
                        }
                        else // sc based
                        {
                            // Otherwise each object adds its text as a plain string, so the list
                            // holds strings here and tuples in model mode.
                            foreach (XElement item in node2.Elements("object"))
                            {
                                uiSettings.FixedOptions.SelectedObjects.Add(item.Value);
                            }
                        }
                    }

                    
                    XElement seqNode = config.Element("contentSeq");
					if (seqNode != null)
					{
						// The sequence is integers separated by single spaces, e.g. "3 1 2" yields
						// {3, 1, 2}. Two spaces in a row make an empty token, int.Parse throws,
						// and the rest of the load is skipped.
						string[] sequences = seqNode.Value.Trim().Split(' ');
						uiSettings.FixedOptions.ContentSectionSequence = new int[sequences.Length];

						for (int i = 0 ; i < sequences.Length ; ++i)
						{
							uiSettings.FixedOptions.ContentSectionSequence[i] = int.Parse(sequences[i]);
						}
					}
					else
					{
						//set to defaults
						uiSettings.FixedOptions.ContentSectionSequence = SectionNames.Default_Sequence;
					}

					seqNode = config.Element("contentSelect");
					if (seqNode != null)
					{
						// The value is parsed straight into the field. Text that is not an integer
						// sets the selection to 0 rather than keeping the default, since TryParse
						// zeroes its out argument on failure.
						int.TryParse(seqNode.Value, out uiSettings.FixedOptions.ContentSectionSelection);
					}
					else
					{
						//set to defaults
						uiSettings.FixedOptions.ContentSectionSelection = 0x007FFFFF;
					}

                    //scenario based
                    seqNode = config.Element("contentSeqSC");
                    if (seqNode != null)
                    {
                        // Same format and parsing rules as contentSeq, applied to the
                        // scenario-based sequence.
                        string[] sequences = seqNode.Value.Trim().Split(' ');
                        uiSettings.FixedOptions.ContentSectionSequenceSC = new int[sequences.Length];

                        for (int i = 0; i < sequences.Length; ++i)
                        {
                            uiSettings.FixedOptions.ContentSectionSequenceSC[i] = int.Parse(sequences[i]);
                        }
                    }
                    else
                    {
                        //set to defaults
                        uiSettings.FixedOptions.ContentSectionSequenceSC = SectionNames.Default_SequenceSC;
                    }

                    seqNode = config.Element("contentSelectSC");
                    if (seqNode != null)
                    {
                        // As with contentSelect, non-numeric text leaves the field at 0.
                        int.TryParse(seqNode.Value, out uiSettings.FixedOptions.ContentSectionSelectionSC);
                    }
                    else
                    {
                        //set to defaults
                        uiSettings.FixedOptions.ContentSectionSelectionSC = 0x1FFFFF;
                    }
                }
				#endregion

				#region logo
				// projectLogo is set true on every load, whether or not a logo node is present.
				Global.projectLogo = true;
				XElement node3 = serviceXml.Element("logo");

				if (node3 != null)
				{
					bool isUserLogo;
					// userLogo must exist when the logo node does. A false value changes nothing,
					// and a value that is not boolean shows a warning and skips the logo.
					if (bool.TryParse(node3.Attribute("userLogo").Value, out isUserLogo))
					{
						if (isUserLogo)
						{
							rbtnUserLogo.Checked = true;
							XElement node3_1 = node3.Element("path");
							if (node3_1 != null && System.IO.File.Exists(node3_1.Value))
							{
								// If the image cannot be loaded as a Bitmap, currentLogoPath is
								// cleared and the picture box keeps its previous image.
								try
								{
									logoBmp = new System.Drawing.Bitmap(node3_1.Value);
									pictureBox1.Image = logoBmp;
                                    this.currentLogoPath = node3_1.Value;
								}
								catch
								{
                                    this.currentLogoPath = string.Empty;
								}
							}
						}
					}
					else
						WinFormReport.Helpers.Messenger.Show("The userLogo value in the service config is not a boolean; logo settings were skipped.", "Warning", false, true);
				}
				#endregion

				#region unit node
				XElement node4 = serviceXml.Element("unitSystem");

				if (node4 != null)
				{
					bool flag = false;
					// sys is required; unrecognised text leaves every unit radio button as it was.
					string unitAttr = node4.Attribute("sys").Value.Trim();

					if (unitAttr == "si")
						rbtnSiUnit.Checked = true;
					else if (unitAttr == "eng")
						rbtnEnglishUnit.Checked = true;
					else if (unitAttr == "metric")
						rbtnMetricUnit.Checked = true;
					else if (unitAttr == "sc")
						rbtnScUnit.Checked = true;
					else if (unitAttr == "user")
					{
						rbtnUserUnits.Checked = true;
						flag = true;
					}
					
					// fixed units based on input
					if (flag == true)
					{
						// Only the user system reads unit children. Each needs integer type and u
						// attributes, which select a unit type from UnitManager and the unit at
						// index u within it. The list is replaced, not appended to.
						UnitManager manager = UnitManager.Instance;
						this.userDefinedUnits = new List<Unit>();

						foreach (var item in node4.Elements("unit"))
						{
							int unitIndex = int.Parse(item.Attribute("u").Value);
							int unitType = int.Parse(item.Attribute("type").Value);
							this.userDefinedUnits.Add(manager.GetUnitType(unitType).GetUnit(unitIndex));
						}
					}

					// The label is refreshed for every system, so with a non-user system it shows
					// whatever userDefinedUnits already held.
					lblUserUnits.Text = UnitDepot.GetUnitsName(userDefinedUnits);
				}
				#endregion

				#region user defined sections
				// default content
				LoadUserDefinedSections(serviceXml);
				#endregion

				#region graphic options there
				XElement node5 = serviceXml.Element("graphics");

				if (node5 != null)
				{
                    FixedReportOptions fixedOptions = this.uiSettings.FixedOptions;
                    // Attributes go into fixed GraphOptions slots by index, not in document order.
                    // Unguarded attributes are required. The guarded ones (mugf1-3, m2p1-3, tdrop,
                    // gexp, lflow) keep their previous slot value when absent, as do slots 27, 36,
                    // 45 and 48, which nothing here sets. A parse failure part-way leaves the
                    // earlier slots already updated.
                    fixedOptions.GraphOptions[0] = ulong.Parse(node5.Attribute("pipeg").Value);
                    fixedOptions.GraphOptions[1] = ulong.Parse(node5.Attribute("pipel").Value);
                    fixedOptions.GraphOptions[2] = ulong.Parse(node5.Attribute("pipe2p").Value);
                    fixedOptions.GraphOptions[3] = ulong.Parse(node5.Attribute("qszfirev").Value);
                    fixedOptions.GraphOptions[4] = ulong.Parse(node5.Attribute("qsz2pfl").Value);
                    fixedOptions.GraphOptions[5] = ulong.Parse(node5.Attribute("vapthrel").Value);
                    fixedOptions.GraphOptions[6] = ulong.Parse(node5.Attribute("liqthrel").Value);
                    fixedOptions.GraphOptions[7] = ulong.Parse(node5.Attribute("headerl").Value);
                    fixedOptions.GraphOptions[8] = ulong.Parse(node5.Attribute("headerg").Value);
                    fixedOptions.GraphOptions[9] = ulong.Parse(node5.Attribute("header2p").Value);
                    fixedOptions.GraphOptions[10] = ulong.Parse(node5.Attribute("iflow").Value);

                    fixedOptions.GraphOptions[37] = ulong.Parse(node5.Attribute("mugf").Value);
                    if (node5.Attribute("mugf1") != null) fixedOptions.GraphOptions[38] = ulong.Parse(node5.Attribute("mugf1").Value);
                    if (node5.Attribute("mugf2") != null) fixedOptions.GraphOptions[39] = ulong.Parse(node5.Attribute("mugf2").Value);
                    if (node5.Attribute("mugf3") != null) fixedOptions.GraphOptions[40] = ulong.Parse(node5.Attribute("mugf3").Value);

                    fixedOptions.GraphOptions[41] = ulong.Parse(node5.Attribute("m2p").Value);
                    if (node5.Attribute("m2p1") != null) fixedOptions.GraphOptions[42] = ulong.Parse(node5.Attribute("m2p1").Value);
                    if (node5.Attribute("m2p2") != null) fixedOptions.GraphOptions[43] = ulong.Parse(node5.Attribute("m2p2").Value);
                    if (node5.Attribute("m2p3") != null) fixedOptions.GraphOptions[44] = ulong.Parse(node5.Attribute("m2p3").Value);

                    fixedOptions.GraphOptions[11] = ulong.Parse(node5.Attribute("ubhl").Value);
                    fixedOptions.GraphOptions[12] = ulong.Parse(node5.Attribute("confined").Value);
                    fixedOptions.GraphOptions[13] = ulong.Parse(node5.Attribute("apilrv").Value);
                    fixedOptions.GraphOptions[14] = ulong.Parse(node5.Attribute("apisteam").Value);
                    fixedOptions.GraphOptions[15] = ulong.Parse(node5.Attribute("fgas").Value);
                    fixedOptions.GraphOptions[16] = ulong.Parse(node5.Attribute("jetd").Value);
                    fixedOptions.GraphOptions[17] = ulong.Parse(node5.Attribute("gfjet").Value);
                    fixedOptions.GraphOptions[18] = ulong.Parse(node5.Attribute("igpc").Value);
                    fixedOptions.GraphOptions[19] = ulong.Parse(node5.Attribute("fdur").Value);
                    fixedOptions.GraphOptions[20] = ulong.Parse(node5.Attribute("lpool").Value);
                    fixedOptions.GraphOptions[21] = ulong.Parse(node5.Attribute("hcfp").Value);
                    fixedOptions.GraphOptions[24] = ulong.Parse(node5.Attribute("uvce").Value);
                    fixedOptions.GraphOptions[29] = ulong.Parse(node5.Attribute("multi").Value);
                    fixedOptions.GraphOptions[28] = ulong.Parse(node5.Attribute("shock").Value);
                    fixedOptions.GraphOptions[30] = ulong.Parse(node5.Attribute("strehlow").Value);
                    fixedOptions.GraphOptions[25] = ulong.Parse(node5.Attribute("tkop").Value);
                    fixedOptions.GraphOptions[26] = ulong.Parse(node5.Attribute("tkop2p").Value);
                    fixedOptions.GraphOptions[32] = ulong.Parse(node5.Attribute("vcfire").Value);
                    fixedOptions.GraphOptions[34] = ulong.Parse(node5.Attribute("wcurt").Value);
                    fixedOptions.GraphOptions[22] = ulong.Parse(node5.Attribute("ihgas").Value);
                    fixedOptions.GraphOptions[23] = ulong.Parse(node5.Attribute("chgas").Value);
                    fixedOptions.GraphOptions[35] = ulong.Parse(node5.Attribute("jet2p").Value);
                    fixedOptions.GraphOptions[31] = ulong.Parse(node5.Attribute("fjet2p").Value);
                    fixedOptions.GraphOptions[33] = ulong.Parse(node5.Attribute("fball").Value);

                    if (node5.Attribute("tdrop") != null) fixedOptions.GraphOptions[47] = ulong.Parse(node5.Attribute("tdrop").Value);
                    if (node5.Attribute("gexp") != null) fixedOptions.GraphOptions[49] = ulong.Parse(node5.Attribute("gexp").Value);
                    if (node5.Attribute("lflow") != null) fixedOptions.GraphOptions[46] = ulong.Parse(node5.Attribute("lflow").Value);

                    //number of combinations for SC v6.0 outflow
                    if (node5.Attribute("numberCompounds") != null) global::Helpers.Global.strSelNumCompounds = node5.Attribute("numberCompounds").Value;
                    // The compound counts are stored as raw strings, without parsing.
                    if (node5.Attribute("numberCompoundsMugf") != null) global::Helpers.Global.strSelNumCompoundsMugf = node5.Attribute("numberCompoundsMugf").Value;
                    if (node5.Attribute("numberCompoundsM2p") != null) global::Helpers.Global.strSelNumCompoundsM2p = node5.Attribute("numberCompoundsM2p").Value;
				}
                #endregion

                #region decimal format
				XElement node1 = serviceXml.Element("accuracy");

				// A missing node or the value "n" leaves the tolerance box untouched. Any other
				// value checks it, but only "0", "00" or "000" choose a format button and clear
				// the other two. For example, "0000" checks tolerance but changes no format.
				if (node1 != null && node1.Value != "n")
				{
					chkTolerance.Checked = true;

					if (node1.Value == "0")
					{
						rbtnFormat00.Checked = false;
						rbtnFormat000.Checked = false;
						rbtnFormat0.Checked = true;
					}
					else if (node1.Value == "00")
					{
						rbtnFormat0.Checked = false;
						rbtnFormat000.Checked = false;
						rbtnFormat00.Checked = true;
					}
					else if (node1.Value == "000")
					{
						rbtnFormat00.Checked = false;
						rbtnFormat0.Checked = false;
						rbtnFormat000.Checked = true;
					}
				}
				#endregion

				#region custom info - ENH001
				// Custom author, client and supervisor texts are copied as-is when their nodes
				// exist.
				XElement authorNode = serviceXml.Element("CustomAuthor");
				if (authorNode != null)
				{
					this.CustomAuthorString = authorNode.Value;
				}

				XElement clientNode = serviceXml.Element("CustomClient");
				if (clientNode != null)
				{
					this.CustomClientString = clientNode.Value;
				}

				XElement supervisorNode = serviceXml.Element("CustomSupervisor");
				if (supervisorNode != null)
				{
					this.CustomSupervisorString = supervisorNode.Value;
				}
				#endregion
            }
            catch (Exception ex)
            {
                // Any failure above ends the load here with its message shown; settings applied
                // before the failure remain.
                WinFormReport.Helpers.Messenger.Show(ex.Message, "Warning", false, true);
            }
        }
		#endregion

		#region override methods
		/// <summary>
		/// Reads the command line as flag/value pairs starting after the program path in args[0],
		/// comparing flags without regard to case. At least three entries are needed, so a lone
		/// flag is ignored. -S loads that service config and returns true at once; otherwise true
		/// means a -C file was given. For example, app -c a.cor -o out sets corFile and outDir,
		/// refreshes the list and returns true.
		/// </summary>
		private bool CheckArgs()
		{
			string[] args = Environment.GetCommandLineArgs();

			if (args.Length >= 3)
			{
				int i = 1;
				do
				{
					// i advances by two each pass, so a flag is expected at each odd index with
					// its value right after it.
					if (args[i].ToUpper() == "-C")
					{
						corFile = args[i + 1];
						inputFileSet.Add(corFile);
					}
					else if (args[i].ToUpper() == "-O")
					{
						outDir = args[i + 1];
						// The -O folder only becomes the combo text when the combo is empty, but
						// whichever folder the combo then shows is created if missing.
						if (string.IsNullOrEmpty(cmbDir.Text))
						{
							cmbDir.Text = outDir;
						}
                        if (!Directory.Exists(cmbDir.Text))
                        {
                            Directory.CreateDirectory(cmbDir.Text);
                        }
					}

					if (args[i].ToUpper() == "-S")
					{
                        // -S returns immediately, so later pairs are not read and the -C/-O
                        // handling below is skipped; corFile and outDir from earlier pairs stay
                        // set.
                        Global.isService = true;
                        Global.continueforUnPrepared = true;//normally, when in service mode, need to be continued to allow error message output
						// process xml file
						LoadServiceConfig(args[i + 1]);
						serviceConfig = true;
						return true;
					}

					i += 2;
				} while (i < args.Length);

				// target files input and output directory
				if (corFile != null)
				{
					// Without -O, the output folder becomes the directory holding the -C file,
					// created if needed; e.g. C:\data\a.cor gives C:\data.
					if (outDir == null)
					{
						outDir = System.IO.Path.GetDirectoryName(corFile);
						cmbDir.Text = outDir;
                        if (!Directory.Exists(cmbDir.Text))
                        {
                            Directory.CreateDirectory(cmbDir.Text);
                        }
					}

					RefreshUnitFiles(null);
					return true;
				}
			}
			return false;
		}
		#endregion

		#region button click event, Browse button
		private void btnAdd_Click(Object sender, EventArgs e)
		{
			// hasFileInList is taken before any file is added, so the output folder is only
			// changed when the list started empty.
			bool hasFileInList = (listFiles.Items.Count > 0);

			if (listFiles.SelectedItems.Count > 0)
			{
				// Opens the dialog in the folder of the first selected entry; a path
				// GetDirectoryName rejects is ignored and the dialog keeps its previous folder.
				string file = listFiles.SelectedItems[0].ToString();
				try
				{
					string directory = Path.GetDirectoryName(file);
					openFileDialog1.InitialDirectory = directory;
				}
				catch
				{
				}
			}

            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
				string[] fileFullNames = openFileDialog1.FileNames;

				// add to input file temporary storage
				foreach (string file in openFileDialog1.FileNames)
				{
					inputFileSet.Add(file);
				}
					
				// The newly picked files become the selected entries in the rebuilt list.
				RefreshUnitFiles(fileFullNames);

				// For example, picking C:\in\x.cor into an empty list sets the output folder to
				// C:\in.
				if (fileFullNames.Length >= 1 && !hasFileInList)
				{
					string firstFile = fileFullNames[0];
					cmbDir.Text = Path.GetDirectoryName(firstFile);
				}
            }
        }

        /// <summary>
        /// Removes the selected entries from inputFileSet, then selects a neighbour so a selection
        /// remains. With A B C D E and D, E selected, the lowest index is 3, and after removal
        /// ElementAt(2) selects C, the entry just above the removed block. A lowest index of 0 or 1
        /// selects the first remaining entry, and an empty set selects nothing.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
			if (listFiles.SelectedItems.Count == 0)
			{
				WinFormReport.Helpers.Messenger.Show(this, "Please select a file to remove!", "Select a File", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false, false);
				return;
			}

			int firstItemInSelection = int.MaxValue;

			foreach (int selectedIndex in listFiles.SelectedIndices)
			{
				if (selectedIndex < firstItemInSelection)
				{
					firstItemInSelection = selectedIndex;
				}
			}

			// remove from temporary storage
			foreach (string file in listFiles.SelectedItems)
			{
				inputFileSet.Remove(file);
			}

			// ElementAt picks the neighbour by position in inputFileSet, which relies on
			// RefreshUnitFiles having filled the list from inputFileSet in the same order.
			if (firstItemInSelection == int.MaxValue || inputFileSet.Count == 0)
			{
				RefreshUnitFiles(null);
			}
			else if (inputFileSet.Count == 1 || firstItemInSelection <= 1)
			{
				RefreshUnitFiles(new[] { inputFileSet.First() });
			}
			else
			{
				RefreshUnitFiles(new[] { inputFileSet.ElementAt(firstItemInSelection - 1) });
			}
        }

		private void btnRemoveAll_Click(object sender, EventArgs e)
		{
			// Empties the stored set and then rebuilds the list box, leaving it empty.
			inputFileSet.Clear();
			RefreshUnitFiles(null);
		}

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Selects each entry in the list box.
            for (int i = 0; i < listFiles.Items.Count; i++)
            {
                listFiles.SetSelected(i, true);
            }
        }

		/// <summary>
		/// Clears the list box and refills it from inputFileSet, then selects entries that match
		/// files; null leaves nothing selected. BeginUpdate and EndUpdate keep the box from
		/// redrawing for each change.
		/// </summary>
		private void RefreshUnitFiles(IEnumerable<string> files)
		{
			// first refresh the list view
			listFiles.BeginUpdate();
			listFiles.Items.Clear();
			
			listFiles.Items.AddRange(inputFileSet.ToArray());			
			
			if (files != null)
			{
				for (int i = 0; i < listFiles.Items.Count; ++i)
				{
					string file = listFiles.Items[i].ToString();

					// When isFromSuperChems is set, only the first path in files counts, and any
					// entry containing it as a substring is selected, so files must then hold at
					// least one path. Otherwise an entry is selected only on an exact string
					// match.
					if (isFromSuperChems)
					{
						string firstFile = files.ElementAt(0);
						bool sameFileDiffModel = file.Contains(firstFile);
						listFiles.SetSelected(i, sameFileDiffModel);
					}
					else
					{
						listFiles.SetSelected(i, files.Contains(file));
					}
				}
			}

			listFiles.EndUpdate();
		}

        private void btnDir_Click(object sender, EventArgs e)
        {
            // The folder dialog starts at the typed folder only if it exists. On OK the choice
            // becomes the current text and the most recent entry in the combo list.
            string current = cmbDir.Text.Trim();
            if (Directory.Exists(current))
            {
                folderBrowserDialog1.SelectedPath = Path.GetFullPath(current);
            }

            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
            {
                string selectedDir = folderBrowserDialog1.SelectedPath;
                cmbDir.Text = selectedDir;

				InsertToDirList(selectedDir);
				RefreshOutputDirComboBox();
            }
        }

		/// <summary>
		/// Keeps outputDirList ordered most recent first, with no duplicates when compared
		/// case-insensitively. For example, [B, A] plus "a" finds index 1, removes A and inserts at
		/// the front, giving [a, B] with the new spelling. A match at index 0 returns without
		/// change and keeps the old spelling.
		/// </summary>
		private void InsertToDirList(string dir)
		{
			// just add it to empty list
			if (outputDirList.Count == 0)
			{
				outputDirList.Add(dir);
				return;
			}

			int foundIndex = outputDirList.FindIndex(d => d.ToLower() == dir.ToLower());

			// the first dir in the list is actually the one the same as selected one
			if (foundIndex == 0)
			{
				return;
			}
			
			// remove the old one
			if (foundIndex > 0)
			{
				outputDirList.RemoveAt(foundIndex);
			}

			// insert the selected one to the first palce
			outputDirList.Insert(0, dir);
		}

		/// <summary>
		/// Replaces the combo items with outputDirList in its current order, so callers update the
		/// list before calling this.
		/// </summary>
		public void RefreshOutputDirComboBox()
		{
			cmbDir.BeginUpdate();
			cmbDir.Items.Clear();
			cmbDir.Items.AddRange(outputDirList.ToArray());
			cmbDir.EndUpdate();
		}

        /// <summary>
        /// Saves the current tab's graphic options first, then the settings, but only when
        /// isFromSuperChems is set. Units are written to disk only if UnitDepot reports a change.
        /// The logo bitmap is disposed, and the license key is unlocked last.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			SaveGraphicOptionForTab(selectedTabModelPage);

			if (isFromSuperChems)
			{
				SaveSettings(this);
			}

			if (UnitDepot.UnitChanged)
			{
				UnitDepot.SaveToDisk();
			}

			if (logoBmp != null)
			{
				logoBmp.Dispose();
			}

            // release the hold
			WinFormReport.Helpers.License.callioLicense(Helpers.License.ioLicenseMethod.UnlockKey);
		}
		#endregion

		private void linkUnit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// SI, English and Metric open a read-only view of that fixed system, while the
			// user-defined button opens the selection editor. The SC unit button sets no target,
			// so the link then does nothing. On OK the chosen units replace userDefinedUnits and
			// the label is refreshed; Cancel keeps the old list.
			UnitSystem target = UnitSystem.UserDefined;

			if (rbtnSiUnit.Checked)
			{
				target = UnitSystem.Si;
			}
			else if (rbtnEnglishUnit.Checked)
			{
				target = UnitSystem.English;
			}
			else if (rbtnMetricUnit.Checked)
			{
				target = UnitSystem.Metric;
			}

			if (target != UnitSystem.UserDefined)
			{
				ViewUnitForm form = new ViewUnitForm(target) { Owner = this };
				form.ShowDialog();
			}
			
			if (rbtnUserUnits.Checked)
			{
				UnitSelectionForm unitSelectionForm = new UnitSelectionForm(this.userDefinedUnits);
				unitSelectionForm.Owner = this;
				if (unitSelectionForm.ShowDialog() == DialogResult.OK)
				{
					userDefinedUnits = unitSelectionForm.MyUnits;
					lblUserUnits.Text = UnitDepot.GetUnitsName(userDefinedUnits);
				}
			}
		}
	}
}

/*
 * Builds an object-based report from a project database and writes it as one XPS file, plus an XML
 * outline when the paginator produces one. DoObjectBasedWork is the entry point. It stores the
 * arguments and background-worker handles in fields, opens the database, finds the index and TPP
 * banks, sets units and builds ProjectHelper.Project, then calls CreateObjectBasedReports. That
 * method walks the selected sections in the configured order and appends PageWrapper pages to
 * pageWrapperList, calling GenerateVisioPidPages and CreateObjectBasedCalcPages for some sections.
 * Success returns null; failure, cancellation or an empty result returns a message string.
 */
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Reports;
using calnoVio.Report.Reports.Charts;
using calnoVio.Report.Reports.CoverSheets;
using calnoVio.Report.Reports.Equipments;
using calnoVio.Report.Reports.Others;
using calnoVio.Report.Reports.ReliefDevices;
using calnoVio.Report.Tools;
using calnoVio.ReportCommon;
using calnoVio.ScObj;
using calnoVio.StreamBuilder.Models;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Documents;

namespace calnoVio.Report
{
    public partial class Worker
    {
        private const string modelUnitSystem = "flow";

        /// <summary>
        /// arguments for report generation
        /// </summary>
        private ReportArgs args;

        /// <summary>
        /// list of Page wrappers
        /// </summary>
        private List<PageWrapper> pageWrapperList;

        private List<BaseStreamWorker> streamList;

        private StringBuilder sb;

        /// <summary>
        /// bk worker
        /// </summary>
        private BackgroundWorker bkWorker;

        /// <summary>
        /// Holds the DoWorkEventArgs of the current run so that an exception or a cancellation can
        /// set Cancel, and Result for exceptions, on it.
        /// </summary>
        private DoWorkEventArgs bkEventArgs;

        /// <summary>
        /// Turns each paginator returned by PidGraphHelper for one piping into a page headed by
        /// that piping's device and name; only called for section 8 pages when section 9 is also
        /// selected.
        /// </summary>
        private List<PageWrapper> GenerateVisioPidPages(Piping piping)
        {
            List<PageWrapper> lst = new List<PageWrapper>();
            PidGraphHelper pidGraph = new PidGraphHelper(piping);
            var tupPage_W_H_List = pidGraph.GenerateReports();
            int counter = 1;
            // A page number is appended only when the helper returns more than one page, so a
            // single isometric keeps a plain header.
            bool numberAdded = tupPage_W_H_List.Count > 1;
            foreach(var tupPage_W_H in tupPage_W_H_List)
            {
                DocumentPaginator dp = tupPage_W_H.Item1;
                // Item2 and Item3 are scaled by INCH_TO_96_DPI, so the helper's width and height
                // are treated as inches and turned into device units for the page size.
                double dW = tupPage_W_H.Item2 * Constants.INCH_TO_96_DPI, dH = tupPage_W_H.Item3 * Constants.INCH_TO_96_DPI;
                string strHeader;
                // A control-valve line name takes precedence over a relief device name; open pipes
                // use only the piping name.
                if (piping.CVL != null)
                {
                    if (piping.IsOpenPipe)
                    {
                        strHeader = string.Format("{0} - Open Vent Piping Isometric", piping.Name);
                    }
                    else
                    {
                        strHeader = string.Format("{0} - Piping Isometric ({1})", piping.CVL.Name, piping.Name);
                    }
                }
                else if (piping.IsOpenPipe)
                {
                    strHeader = string.Format("{0} - Open Vent Piping Isometric", piping.Name);
                }
                else
                {
                    // Callers reach this branch only for pipings with a ReliefDevice, because the
                    // no-CVL call comes from the hasRD path in section 8.
                    strHeader = string.Format("{0} - Piping Isometric ({1})", piping.ReliefDevice.Name, piping.Name);
                }
                if (numberAdded)
                {
                    // Post-increment numbers the pages from 1, e.g. two pages for piping P1 on
                    // device RV-1 give "RV-1 - Piping Isometric (P1) - 1" and "... - 2".
                    strHeader += " - " + counter++;
                }

                lst.Add(new PageWrapper(dp, new Size(dW, dH), Constants.Margin_Half, strHeader, TableOfContentsHelper.Relief_Device_Summary));
            }
            return lst;
        }

        [STAThread] //for PDF printing
        public string DoObjectBasedWork(ReportArgs args, BackgroundWorker bkWorker, DoWorkEventArgs eventArgs)
        {
            // Stored before anything that can throw, because CreateObjectBasedReports and its
            // helpers read this field.
            this.args = args;
            try
            {
                // Path.Combine throws on invalid path characters; the empty catch leaves the
                // previous global value in that case.
                Helpers.Global.inputFileFullPath = Path.Combine(args.FileNameDir, args.FileName);
            }
            catch { }
            //Get ScHelper Ready
            this.bkWorker = bkWorker;
            this.bkEventArgs = eventArgs;

            //constant settings
            NumberHelper.Accuracy = args.FixedOptions.Accuracy;
            // These number-format settings are static, so they apply to all formatting done during
            // this run.
            NumberHelper.ExcludeTolerance = args.FixedOptions.ExcludeTolerance;
            try
            {
                // The database must be opened first, since the GetDesc call below reads
                // SuperHelper.Db.
                ScObj.SuperHelper.SetDb(args.InputFull, true);
                if (args.IsFromSuperChems)
                {
                    // A non-empty description stored under this key replaces args.FileName with
                    // its file-name part, which later headers, messages and the second
                    // inputFileFullPath assignment use.
                    string projInfoName = ScObj.SuperHelper.Db.GetDesc("EAILC__", "");
                    if (!string.IsNullOrEmpty(projInfoName))
                    {
                        args.FileName = Path.GetFileName(projInfoName);
                    }
                }
                string fileTPP = "";
                string fileID = "";
                if (!args.lanneTec)
                {
                    // When lanneTec is set, bank lookup and SetIBank/SetTBank are skipped entirely
                    // and both paths stay empty.
                    fileID = ScObj.SuperHelper.GetIBankPath();
                    fileTPP = ScObj.SuperHelper.GetTBankPath();
                    //look under the SC6.ID folder if can't find it
                    if (!File.Exists(fileID))
                    {
                        if (!args.lanneTec)
                        {
                            // Fallback order for the index bank: the path reported by SuperHelper,
                            // then a .ID file named after the input file in its folder, then
                            // SC6.ID beside the executing assembly.
                            fileID = Path.Combine(Path.GetDirectoryName(args.InputFull), Path.GetFileNameWithoutExtension(args.InputFull) + ".ID");
                            if (!File.Exists(fileID))
                            {
                                fileID = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SC6.ID");
                            }
                        }
                    }
                    if (!File.Exists(fileID))
                    {
                        // A missing bank ends the run with a message and no report, before any
                        // unit or project setup.
                        return string.Format("Cannot find index bank <{0}> for the file <{1}>!", fileID, args.FileName);
                    }
                    if (!File.Exists(fileTPP))
                    {
                        if (!args.lanneTec)
                        {
                            // Same fallback chain as the index bank, using the .TPP extension and
                            // SC6.TPP.
                            fileTPP = Path.Combine(Path.GetDirectoryName(args.InputFull), Path.GetFileNameWithoutExtension(args.InputFull) + ".TPP");
                            if (!File.Exists(fileTPP))
                            {
                                fileTPP = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SC6.TPP");
                            }
                        }
                    }
                    if (!File.Exists(fileTPP))
                    {
                        return string.Format("Cannot find tpp bank <{0}> for the file <{1}>!", fileTPP, args.FileName);
                    }
                }

                // The logo flag comes from the UseCompanyLogo option bit; the user logo path is
                // passed either way.
                ImageHelper.SetMainLogo((args.FixedOptions.Options.HasFlag(OptionEnum.UseCompanyLogo)), args.FixedOptions.UserLogoPath);

                //units setting
                if (args.FixedOptions.SelectedSystem != UnitSystem.UserDefined)
                {
                    // A predefined system is set by enum; UserDefined instead applies the explicit
                    // unit list from the options.
                    ScObj.SuperHelper.SetUnitSystem(args.FixedOptions.SelectedSystem);
                }
                else
                {
                    ScObj.SuperHelper.SetUserDefinedUnits(args.FixedOptions.UnitList);
                }

                if (!args.lanneTec)
                {
                    ScObj.SuperHelper.SetIBank(fileID);
                    ScObj.SuperHelper.SetTBank(fileTPP);
                }

                // Every section below reads its objects from this project, so it must be built
                // before CreateObjectBasedReports runs.
                ProjectHelper.Project = new ObjectBasedProject(args.FixedOptions.SelectedObjects, args.ReportMethod);
                try
                {
                    // Repeated here so the global path reflects any FileName replaced from the
                    // database above.
                    Helpers.Global.inputFileFullPath = Path.Combine(args.FileNameDir, args.FileName);
                }
                catch { }
                // The result is null on success or a message; DoObjectBasedWork passes it through
                // unchanged.
                return CreateObjectBasedReports();
            }
            catch (Exception e)
            {
                StringBuilder sb = new StringBuilder(e.Message);
                // Joins the exception message with each inner exception message on new lines, e.g.
                // outer "A" with inner "B" gives "A" then "B".
                for (Exception inner = e.InnerException; inner != null; inner = inner.InnerException)
                {
                    sb.AppendLine();
                    sb.Append(inner.Message);
                }
                // Setting Cancel and Result lets the BackgroundWorker's completion handler see the
                // failure text as well as the return value.
                this.bkEventArgs.Cancel = true;
                this.bkEventArgs.Result = sb.ToString();
                return sb.ToString();
            }
        }

        [STAThread]
        private string CreateObjectBasedReports()
        {
            int[] sequence;
            bool pidFound = false;
            List<Block> blks = new List<Block>();
            FlowDocument document = null;
            bool isExist = false;
            Reports.Others.MixtureCompoundHelper MCH = null;
            //context security
            if (args.FixedOptions.ContentSectionSequence == null ||
                args.FixedOptions.ContentSectionSequence.Count() == 0)
            {
                // An empty or null sequence resets both the sequence and the selection, and the SC
                // variants, to the defaults, so a user selection without a sequence is discarded.
                args.FixedOptions.ContentSectionSequence = SectionNames.Default_Sequence;
                args.FixedOptions.ContentSectionSelection = 0x7fffff;
				args.FixedOptions.ContentSectionSequenceSC = SectionNames.Default_SequenceSC;
				args.FixedOptions.ContentSectionSelectionSC = 0x1fffff;
            }
            sequence = args.FixedOptions.ContentSectionSequence;
            List<int> selectedIndicies = new List<int>();
            if (args.FixedOptions.ContentSectionSelection == -1)
            {
                // The -1 value is replaced by the same selection value used for the defaults
                // before it is turned into indices.
                args.FixedOptions.ContentSectionSelection = 0x7fffff; //in order to be compatible with abVera, when setting -1 out of SC, user doesn't want to do contextual selection
            }
            // SectionNames.IntToList converts the selection value into the list of section indices
            // tested below.
            selectedIndicies = SectionNames.IntToList(args.FixedOptions.ContentSectionSelection);

            if (args.ReportMethod == ReportMethodEnum.EquipmentBased)
            {
                // Equipment-based reports always include section 10, which the switch turns into
                // one equipment summary per vessel.
                if (selectedIndicies.Contains(10) == false)
                {
                    selectedIndicies.Add(10);
                }
            }
            else if (args.ReportMethod == ReportMethodEnum.ModelBased)
            {
                // Model-based reports always include section 22, which the switch routes to
                // CreateObjectBasedCalcPages.
                if (selectedIndicies.Contains(22) == false)
                {
                    selectedIndicies.Add(22);
                }
            }
            //composite list according to user selection
            List<int> sequenceSelection = new List<int>();
            // Order comes from the sequence and membership from the selection, e.g. sequence [7,
            // 5, 8] with selection {5, 7, 22} gives [7, 5]; selected indices absent from the
            // sequence, including a forced 10 or 22, are dropped.
            foreach (int curIndex in sequence)
            {
				if (selectedIndicies.Contains(curIndex))
                {
                    sequenceSelection.Add(curIndex);
                }
            }

            pageWrapperList = new List<PageWrapper>();
            // Start time for the total-duration message reported after the output is written.
            DateTime start = DateTime.Now;

            bkWorker.ReportProgress(0, string.Format("Begin creating report for file {0}", args.FileName));

            foreach (int sectionIndex in sequenceSelection)
            {
                // Cancellation is checked only between sections, so a running section finishes
                // before the run stops with "cancelled".
                if (bkWorker.CancellationPending)
                {
                    bkEventArgs.Cancel = true;
                    return "cancelled";
                }
                // Indices with no case in the switch below only produce this progress message and
                // add no pages.
                string sectionName = SectionNames.All_Sections[sectionIndex];
                bkWorker.ReportProgress(0, string.Format("Begin creating {0}", sectionName));
                DocumentPaginator tempDp;
                switch (sectionIndex)
                {
					case 7:
						ScBasedCoverSheetHelperII CH = new ScBasedCoverSheetHelperII();
						// The cover-sheet helper receives the pages built so far, so its content
						// depends on which sections precede section 7 in the sequence.
						tempDp = CH.CreateReport(pageWrapperList);
						this.pageWrapperList.Add(new PageWrapper(tempDp, "Study Summary", 5));
						break;
                    case 10://Individual Equipment Summary

                        //Equipments
                        foreach (Vessel vessel in ProjectHelper.Project.VesselList)
                        {
                            // One summary page per vessel in the project, headed by the vessel
                            // name.
                            EquipSummaryHelper equipHelper = new EquipSummaryHelper(vessel.Name);
                            tempDp = equipHelper.GenerateReport(pageWrapperList, vessel, vessel.Name, 1);
                            this.pageWrapperList.Add(new PageWrapper(tempDp, vessel.Name, TableOfContentsHelper.Equipment_Summary));
                        }
                        break;
                    case 5:
                        { // Process Flow Diagram
							FlowDiagramHelper pfdHelper = new FlowDiagramHelper();
							string ModifiedFileName = args.FileName;
							if (args.IsFromSuperChems)
							{
								// Input that comes from SuperChems has its flow drawing checked
								// under this fixed file name in the input folder instead of the
								// input file name.
								ModifiedFileName = "ONETOUCHREPORT.COR";
							}
							if (pfdHelper.CheckPSFlowDrawingExists(args.FileNameDir + "\\" + ModifiedFileName))
							{
								// Only the first paginator returned is used; without a flow
								// drawing the section adds no page.
								var tupPage_W_H_List = pfdHelper.GenerateReports(args, 0, pageWrapperList);
								string strHeader = "Process Flow Diagram";
								DocumentPaginator dp = tupPage_W_H_List[0].Item1;

								this.pageWrapperList.Add(new PageWrapper(dp, strHeader, TableOfContentsHelper.PFD_Diagram));
							}
						}
                        break;
                    case 8:
                        // Index 9 has no case of its own in this switch; its selection only
                        // enables the isometric pages added in this section.
                        bool hasMass = sequenceSelection.Contains(9);

                        foreach (Piping piping in ProjectHelper.Project.PipingList)
                        {
                            // hasPRV is true for a PRV or an inlet relief device, and it decides
                            // the mechanical data, PRV graph and layout table pages below.
                            bool hasPRV = piping.PRV != null || piping.InletRD != null;
                            bool hasCV = piping.CVL != null;
                            bool hasRD = piping.ReliefDevice != null;
                            // Pipings with neither a control-valve line nor a relief device add no
                            // pages.
                            if (hasCV || hasRD)
                            {
                                string deviceStr = string.Empty;
                                if (piping.IsSpare)
                                {
                                    deviceStr = string.Format("[SPARE]");
                                }
                                try
                                {
                                    // A null ReliefDevice throws here and the catch falls back to
                                    // the CVL name, e.g. relief device "RV-1" on a spare piping
                                    // gives "RV-1[SPARE]".
                                    deviceStr = string.Format("{0}{1}", piping.ReliefDevice.Name, deviceStr);
                                }
                                catch (Exception ex)
                                {
                                    try
                                    {
                                        deviceStr = string.Format("{0}{1}", piping.CVL.Name, deviceStr);
                                        string oldMsg = ex.Message;
                                    }
                                    catch (Exception ex2)
                                    {
                                        string oldMsg = ex2.Message;
                                    }
                                }

                                //Device Template
                                if (hasRD)
                                {
                                    DeviceSummaryHelper ISS;
                                    if (hasPRV)
                                    {
                                        ISS = new DeviceSummaryHelper("", piping);
                                        tempDp = ISS.GenerateReport(false);
                                        string strHeader = deviceStr + " - Mechanical Data";
                                        this.pageWrapperList.Add(new PageWrapper(tempDp, strHeader, TableOfContentsHelper.Relief_Device_Summary));

                                        //prv chart
                                        PRVChartHelper pcHelper = new PRVChartHelper();
                                        // A fresh block list per piping keeps charts from one
                                        // device out of the next device's graph page.
                                        blks = new List<Block>();
                                        // Each chart is added only when its global switch is on
                                        // and a PRV object exists; an inlet relief device alone
                                        // yields no graph.
                                        if (Helpers.Global.bLiftvsOp && piping.PRV != null)
                                        {
                                            blks.Add(pcHelper.LiftvsOverpressure(piping.PRV));
                                        }
                                        if (Helpers.Global.bLiftvsBackp && piping.PRV != null)
                                        {
                                            blks.Add(pcHelper.LiftvsBackpressure(piping.PRV));
                                        }
                                        // The graph page is created only when at least one chart
                                        // block was built.
                                        if (blks.Count > 0)
                                        {
                                            document = SectionHelpers.GetA4Doc();
                                            foreach (Block b in blks)
                                            {
                                                document.Blocks.Add(b);
                                            }
                                            strHeader = deviceStr + " - PRV Graph";
                                            this.pageWrapperList.Add(new PageWrapper(((IDocumentPaginatorSource)document).DocumentPaginator, strHeader, TableOfContentsHelper.Relief_Device_Summary));
                                        }
                                    }

                                    // The layout table is made for relief devices with a PRV, and
                                    // for open pipes or headers even without one, on a horizontal
                                    // A4 page.
                                    if (hasPRV || piping.IsOpenPipe || piping.IsHeader)
                                    {
                                        DeviceSummaryHelperII layoutHelper = new DeviceSummaryHelperII("", piping); //Piping Section Table
                                        tempDp = layoutHelper.GenerateReport();
                                        string strHeader = string.Format("{0} - Piping Layout Table ({1})", deviceStr, piping.Name);
                                        this.pageWrapperList.Add(new PageWrapper(tempDp, Constants.A4_Horz_Size, Constants.Margin_1, strHeader, TableOfContentsHelper.Relief_Device_Summary));
                                    }

                                    if (hasMass)
                                    {
                                        foreach (PageWrapper pageWrapper in GenerateVisioPidPages(piping))
                                        {
                                            this.pageWrapperList.Add(pageWrapper);
                                        }
                                    }
                                }
                                //CVL Template
                                if (hasCV)
                                {
                                    CVLHelper CVLH = new CVLHelper("", piping);
                                    tempDp = CVLH.GenerateReport();
                                    string strHeader = deviceStr + " - Mechanical Data";
                                    this.pageWrapperList.Add(new PageWrapper(tempDp, strHeader, TableOfContentsHelper.Relief_Device_Summary));
                                    // When both a relief device and a CVL exist, the isometric
                                    // pages were already added in the relief-device branch, so
                                    // this branch skips them.
                                    if (hasMass && !hasRD)
                                    {
                                        foreach (PageWrapper pageWrapper in GenerateVisioPidPages(piping))
                                        {
                                            this.pageWrapperList.Add(pageWrapper);
                                        }
                                    }
                                }
                            }
                        }
                        break;
					case 6:
                        {
							// The PFD template name and orientation are copied from the global
							// settings into args once, before the per-scenario loop.
							args.PFDDiagName = Helpers.Global.PFDDiagramName;
							args.PFDIsLandscape = Helpers.Global.PFDIsLandscape;
							foreach (Scenario sce in ProjectHelper.Project.ScenarioList)
                            {
                                var pfdHelper = new PFDFlowDiagramHelper(sce);
                                //PFDDiagramName attribute for accessing name of stream/pfd template user selects from dialog settings to controll display it on the PFD page
                                var tupPage_W_H_List = pfdHelper.GenerateReports(args.PFDDiagName,args.PFDIsLandscape);
                                // Each scenario contributes at most its first flow-diagram page; a
                                // scenario with no pages is skipped.
                                if (tupPage_W_H_List.Count > 0)
                                {
                                    tempDp = tupPage_W_H_List[0].Item1;
                                    this.pageWrapperList.Add(new PageWrapper(tempDp, "Flow Diagram", 0));
                                }
                            }
							break;
                        }
					case 21:
						OverpressureScenarioScBasedHelper OSBH = new OverpressureScenarioScBasedHelper();
						// The page list is passed by ref, so the helper can change or replace it
						// before this section's own page is appended after the helper returns.
						tempDp = OSBH.GenerateReport("Scenario Rationale Report", 6, ref this.pageWrapperList);
						this.pageWrapperList.Add(new PageWrapper(tempDp, "Scenario Rationale Report", TableOfContentsHelper.Scenario_Rationale));
						break;
                    case 22:
                        CreateObjectBasedCalcPages(this.pageWrapperList);
                        break;
                    case 20:
                        {
                            List<string> lstStreamStr = new List<string>();
                            foreach (Scenario sc in ProjectHelper.Project.ScenarioList)
                            {
                                string strtempStreamStr = sc.ObjectBasedPart.UserStreamName;
                                // Collects each distinct non-null stream name once, then sorts
                                // them, e.g. scenario names S2, S1, S2 and null give pages for S1
                                // then S2.
                                if (strtempStreamStr != null && !lstStreamStr.Contains(strtempStreamStr))
                                {
                                    lstStreamStr.Add(strtempStreamStr);
                                }
                            }
                            lstStreamStr.Sort();
                            foreach (string streamStr in lstStreamStr)
                            {
                                StreamReportHelper helper = new StreamReportHelper(streamStr);
                                PageWrapper strpage = helper.CreateReport();
                                this.pageWrapperList.Add(strpage);
                            }
                        }
                        break;
                    case 19:
                        foreach (SpillSurface spillSurface in ProjectHelper.SpillSurfaceList)
                        {
                            PageWrapper strpage = new SpillSurfaceHelper(spillSurface).CreateReport();
                            this.pageWrapperList.Add(strpage);
                        }
                        break;
                    case 18:
                        //Get Available Sites where Site file has been added
                        foreach (Site site in ProjectHelper.Project.SiteList)
                        {
                            // The site object is formatted into the database key; a non-empty list
                            // under that key marks the site as having a drawing for SiteHelper.
                            string strSiteKey = string.Format("{0}.site.i.fx", site);
                            pidFound = false;
                            if (ScObj.SuperHelper.Db.GetList(strSiteKey).Count > 0)
                            {
                                pidFound = true;
                            }
                            PageWrapper strpage = new SiteHelper(site, pidFound, false).CreateReport();
                            this.pageWrapperList.Add(strpage);
                        }
                        break;
                    case 11:
                        try
                        {
                            MCH = new Reports.Others.MixtureCompoundHelper();
                            isExist = false;
							//added Mixture section into a4 document
							blks = new List<Block>();
                            // Scenarios with the same mixture name are merged into one entry
                            // holding every scenario name, e.g. A and B both using M1 give one M1
                            // entry listing A and B.
                            foreach (Scenario sc in ProjectHelper.Project.ScenarioList)
                            {
                                miOut = MCH.MakeReport(sc.Name, "");
                                foreach (Reports.Others.MixtureInfo mii in lstMiOut)
                                {
                                    if (string.Compare(mii.strMixtureName, miOut.strMixtureName) == 0)
                                    {
                                        isExist = true;
                                        // Only the first scenario name from the new result is
                                        // copied into the existing entry; isExist is reset on the
                                        // next line so each scenario is tested afresh.
                                        mii.strlstScenario.Add(miOut.strlstScenario[0]);
                                        break;
                                    }
                                }
                                if (isExist == false)
                                {
                                    lstMiOut.Add(miOut);
                                }
                                else isExist = false;
                            }
							// The page is one header block followed, for each merged mixture, by a
							// name block and a section built by a fresh helper.
							blks.Add(MCH.FillHeader());
							foreach (Reports.Others.MixtureInfo mix in lstMiOut)
							{
								MCH = new Reports.Others.MixtureCompoundHelper();
								blks.Add(MCH.FillNames(mix));
								Section sec = MCH.GenerateReport(mix);
								blks.Add(sec);
							}
							document = SectionHelpers.GetA4Doc();
							foreach (Block b in blks)
							{
								document.Blocks.Add(b);
							}
							this.pageWrapperList.Add(new PageWrapper(((IDocumentPaginatorSource)document).DocumentPaginator, "Mixture", TableOfContentsHelper.Mixture));
						}
                        catch (Exception exMCH)
                        {
                            // Any error is logged and the whole mixture page is skipped, because
                            // the page is only appended after all blocks are built.
                            Helpers.Global.writeLog("Mixture Error", false, exMCH);
                        }
                        break;

                    case 12:
						MCH = new Reports.Others.MixtureCompoundHelper();
						try
						{
							// The mixture page is rebuilt here only when section 11 is not
							// selected, so the two sections don't both emit it.
							if (!sequenceSelection.Contains(11))
							{
								isExist = false;
								blks = new List<Block>();
								foreach (Scenario sc in ProjectHelper.Project.ScenarioList)
								{
									// Each scenario's user reaction text is read from the database
									// and passed to MakeReport.
									string user_chem_rxn = ScObj.SuperHelper.Db.GetDesc(string.Format("{0}.scenario.i.React", sc.Name), "");
									miOut = MCH.MakeReport(sc.Name, user_chem_rxn);
									// Scenarios whose reaction result is "NO REACTION" or
									// "DEFAULT" are left out of this mixture page.
									if (string.Compare("NO REACTION", miOut.strChemRXN) == 0 || string.Compare("DEFAULT", miOut.strChemRXN) == 0)
									{
										continue;
									}
									foreach (Reports.Others.MixtureInfo mii in lstMiOut)
									{
										// Unlike section 11, entries merge only when both the
										// mixture name and the reaction match.
										if (string.Compare(mii.strMixtureName, miOut.strMixtureName) == 0 &&
											string.Compare(mii.strChemRXN, miOut.strChemRXN) == 0)
										{
											isExist = true;
											mii.strlstScenario.Add(miOut.strlstScenario[0]);
											break;
										}
									}
									if (isExist == false)
									{
										lstMiOut.Add(miOut);
									}
									else isExist = false;
								}
								//Chemical Rxn
								blks.Add(MCH.FillHeader());
								foreach (Reports.Others.MixtureInfo mix in lstMiOut)
								{
									MCH = new Reports.Others.MixtureCompoundHelper();
									blks.Add(MCH.FillNames(mix));
									Section sec = MCH.GenerateReport(mix);
									blks.Add(sec);
								}
								document = SectionHelpers.GetA4Doc();
								foreach (Block b in blks)
								{
									document.Blocks.Add(b);
								}
								this.pageWrapperList.Add(new PageWrapper(((IDocumentPaginatorSource)document).DocumentPaginator, "Mixture", TableOfContentsHelper.Mixture));
							}
							// Reaction pages are added whether or not section 11 was selected.
							foreach (Reaction reaction in ProjectHelper.ReactionList)
							{
								PageWrapper strpage = new Reports.Others.ReactionHelper(reaction).CreateReport();
								this.pageWrapperList.Add(strpage);
							}
						}
						catch (Exception exCP)
						{
							// The exception is discarded; pages appended before it stay and the
							// rest of this section is skipped.
							string oldMsg = exCP.Message;
						}
						break;
                    case 14:
                        // Sections 14 to 17 each add one page per criteria object of their kind,
                        // in list order.
                        foreach (ToxicCriteria toxicCriteria in ProjectHelper.ToxicCriteriaList)
                        {
                            PageWrapper strpage = new Reports.Others.ToxicCriteriaHelper(toxicCriteria).CreateReport();
                            this.pageWrapperList.Add(strpage);
                        }
                        break;
                    case 15:
                        foreach (ThermalCriteria thermalCriteria in ProjectHelper.ThermalCriteriaList)
                        {
                            PageWrapper strpage = new ThermalCriteriaHelper(thermalCriteria).CreateReport();
                            this.pageWrapperList.Add(strpage);
                        }
                        break;
                    case 16:
                        foreach (OverpressureCriteria critOMP in ProjectHelper.OverpressureCriteriaList)
                        {
                            OverpressureCriteriaHelper ocHelper = new OverpressureCriteriaHelper("");
                            PageWrapper strpage = ocHelper.CreateReport(critOMP);
                            this.pageWrapperList.Add(strpage);
                        }
                        break;
                    case 17:
                        foreach (NoiseCriteria critNoise in ProjectHelper.NoiseCriteriaList)
                        {
                            PageWrapper strpage = new NoiseCriteriaHelper(critNoise).CreateReport();
                            this.pageWrapperList.Add(strpage);
                        }
                        break;
                }
            }

            if (pageWrapperList.Count > 0)
            {
                // The paginator combines all page wrappers with the arguments and is written to
                // the XPS file at OutputFull.
                AllPaginatorScBased pag = new AllPaginatorScBased(this.pageWrapperList, this.args);
                XpsHelper.FlowDocumentToXPS(pag, this.args.OutputFull);
                if (pag.Outline != null)
                {
                    // The outline is saved under a new root node next to the output, e.g. out.xps
                    // gives out.xps.xml, replacing any existing file.
                    OutlineNode node = new OutlineNode();
                    node.Children.Add(pag.Outline);
                    string outlineFile = this.args.OutputFull + ".xml";
                    if (File.Exists(outlineFile))
                    {
                        File.Delete(outlineFile);
                    }
                    node.Save(outlineFile);
                }
            }
            else
            {
                // With no pages, nothing is written and this message is returned in place of null.
                return "Project file has no content to generate report!";
            }

            //delete temp directories
            foreach (string strDir in Helper.PidDirectories)
            {
                // Each temporary directory is deleted recursively; a failure is logged and the
                // loop continues with the next one.
                try
                {
                    Directory.Delete(strDir, true);
                }
                catch (Exception ex)
                {
                    log.InfoFormat(ex.Message);
                }
            }
            // Clearing the list afterwards means later runs don't try the same directories again.
            Helper.PidDirectories.Clear();

            DateTime end = DateTime.Now;
            this.bkWorker.ReportProgress(0, string.Format("Total Report Creation Time: {0}\n", TimeSpanToStr(end - start)));                                 

            // Null signals success to DoObjectBasedWork's caller; every other exit returns a
            // message.
            return null;
        }

        /// <summary>
        /// Adds the calculation pages in an order chosen by the report method; scenarios whose
        /// names start with "_" are skipped in every mode.
        /// </summary>
        private void CreateObjectBasedCalcPages(List<PageWrapper> list)
        {
            if (args.ReportMethod == ReportMethodEnum.ScenarioBased)
            {
                foreach (Scenario sc in ProjectHelper.Project.ScenarioList)
                {
                    if (sc.Name.StartsWith("_")) continue;
                    // Scenario-based reports get one CreateOne call per scenario, titled by its
                    // name.
                    CreateOne(list, sc, sc.Name);
                }
            }
            else if (args.ReportMethod == ReportMethodEnum.EquipmentBased)
            {
                foreach (Vessel vessel in ProjectHelper.Project.VesselList)
                {
                    // The first matching scenario for each vessel gets the title "vessel|scenario"
                    // and later ones just the scenario name, e.g. V1 with S1 and S2 gives "V1|S1"
                    // then "S2".
                    bool first = true;
                    foreach (Scenario sc in ProjectHelper.Project.ScenarioList)
                    {
                        if (sc.Name.StartsWith("_")) continue;
                        // Matching is by vessel name, so a scenario is grouped under every vessel
                        // whose name equals its own vessel's name.
                        if (sc.Vessel.Name == vessel.Name)
                        {
                            if (first)
                            {
                                string section = string.Format("{0}|{1}", vessel.Name, sc.Name);
                                CreateOne(list, sc, section);
                                first = false;
                            }
                            else
                            {
                                CreateOne(list, sc, sc.Name);
                            }
                        }
                    }
                }
            }
            else
            {
                //multi models can be handled
                try
                {
                    if (args.ReportMethod == ReportMethodEnum.ModelBased)
                    {
                        //make scs as holders
                        MakeScenarioModelList();

                        //re-list the calc page sorted by model name
                        List<KeyValuePair<string, string>> sortedKeys = Constants.Model_Name_Dict.ToList();
                        // Model keys are visited in order of their display names, so the page
                        // groups follow that alphabetical order.
                        sortedKeys.Sort((p1, p2) => p1.Value.CompareTo(p2.Value));

                        foreach (KeyValuePair<string, string> pair in sortedKeys)
                        {
                            bool first = true;
                            foreach (Scenario sc in ProjectHelper.Project.ScenarioList)
                            {
                                // found counts matching models within one scenario, so two models
                                // with the same key give CreateOne indices 0 and 1.
                                int found = -1;
                                if (sc.Name.StartsWith("_")) continue;
                                foreach (ScModel model in sc.ObjectBasedPart.ModelList)
                                {
                                    if (model.ModelKey == pair.Key)
                                    {
                                        found = found + 1; // needed to pick up non-zero index for MGP report
                                        if (first)
                                        {
                                            string section = string.Format("{0}|{1}", pair.Value, sc.Name);
                                            CreateOne(list, sc, section, found);
                                            first = false;
                                        }
                                        else
                                        {
                                            CreateOne(list, sc, sc.Name, found);
                                        }
                                    }
                                }
                                foreach (CapacityScenario csc in sc.ObjectBasedPart.CapModelList)
                                {
                                    // A capacity model matches when its key without "scenario."
                                    // equals the model key; break limits this to one page per
                                    // scenario.
                                    if (csc.Key.Replace("scenario.", "") == pair.Key)
                                    {
                                        // first is shared with the model loop above, so only the
                                        // first page of this model key across both loops carries
                                        // the "model|scenario" title.
                                        if (first)
                                        {
                                            string section = string.Format("{0}|{1}", pair.Value, sc.Name);
                                            CreateOne(list, sc, section);
                                            first = false;
                                            break;
                                        }
                                        else
                                        {
                                            CreateOne(list, sc, sc.Name);
                                            break;
                                        }

                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        //re-list the calc page sorted by model name
                        List<KeyValuePair<string, string>> sortedKeys = Constants.Model_Name_Dict.ToList();
                        sortedKeys.Sort((p1, p2) => p1.Value.CompareTo(p2.Value));

                        foreach (KeyValuePair<string, string> pair in sortedKeys)
                        {
                            bool first = true;
                            foreach (Scenario sc in ProjectHelper.Project.ScenarioList)
                            {
                                if (sc.Name.StartsWith("_")) continue;
                                foreach (CapacityScenario csc in sc.ObjectBasedPart.CapModelList)
                                {
                                    // Other report methods match capacity models on PipeModel
                                    // instead, again with at most one page per scenario.
                                    if (csc.PipeModel == pair.Key)
                                    {
                                        if (first)
                                        {
                                            string section = string.Format("{0}|{1}", pair.Value, sc.Name);
                                            CreateOne(list, sc, section);
                                            first = false;
                                            break;
                                        }
                                        else
                                        {
                                            CreateOne(list, sc, sc.Name);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception is logged and the remaining calculation pages are skipped;
                    // pages already added stay in the list.
                    Helpers.Global.writeLog("Error in Object Based Calculated Pages", false, e);
                }
            }
        }

        /// <summary>
        /// Appends one entry per scenario and model pair to lstSc and lstModel, so both lists share
        /// the same index for a pair; nothing is cleared first, and scenarios starting with "_" are
        /// included.
        /// </summary>
        public void MakeScenarioModelList()
        {
            foreach (Scenario sc in ProjectHelper.Project.ScenarioList)
            {
                foreach (ScModel model in sc.ObjectBasedPart.ModelList)
                {
                    lstSc.Add(sc);
                    lstModel.Add(model);
                }
            }
        }
    }
}

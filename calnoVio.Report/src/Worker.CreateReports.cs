/*
 * Builds the report file for the worker. CreateReports first sets the model's unit system and
 * chooses a report name for progress messages. For each system in the project it then appends
 * paginated pieces to the shared pageWrapperList field: cover sheets, flow diagrams, summaries,
 * spec sheets, selected object-based sections, overpressure pages and calculation pages. Because
 * every helper appends to that one list, the order of calls sets the order of pages in the output.
 * The background worker's cancellation flag is checked between stages. At the end the wrappers are
 * merged into one AllPaginator, written as XPS with an XML outline beside it, and the temporary
 * directories in Tools.Helper.PidDirectories are deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Documents;

using calnoVio.ioUnit;
using calnoVio.Report.Common;
#region using Replace

using calnoVio.Report.Model;
using calnoVio.Report.Reports;
using calnoVio.Report.Reports.Charts.ChartVM;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.Report.Reports.CoverSheets;
using calnoVio.Report.Reports.Equipments;
using calnoVio.Report.Reports.Others;
using calnoVio.Report.Reports.ReliefDevices;
using calnoVio.Report.Tools;
using calnoVio.ReportCommon;
using calnoVio.ScObj;

#endregion using Replace

using log4net;

namespace calnoVio.Report
{
    public partial class Worker
    {
        #region Private helpers

        /// <summary>
        /// Adds the chart's section to blockList only when args reports a graph for this model ID
        /// and option and ChartConstants.bUserContinue is true. A null section from BuildChart adds
        /// nothing, so blockList only ever gains real sections here.
        /// </summary>
        void Build(List<Block> blockList, int modelID, ulong graphOption, ChartVM chart)
        {
            if (args.HasGraph(modelID, graphOption) && ChartConstants.bUserContinue)
            {
                Section sec = chart.BuildChart();
                if (sec != null)
                {
                    blockList.Add(sec);
                }
            }
        }
        #endregion Private helpers
        /// <summary>
        /// Gives callers the unit system name stored in modelUnitSystem, the same value
        /// CreateReports and ObjectBasedForSKReports apply before they build pages.
        /// </summary>
        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        #region New CreateReports
        /// <summary>
        /// Returns null on success. It returns "cancelled" as soon as a cancellation request is
        /// seen inside the per-system loop, a short message when no pages were produced, and
        /// "Canceled by User" when bkEventArgs.Cancel is already set after the loop.
        /// </summary>
        string CreateReports()
        {
            // Both unit settings are assigned before any page helper runs, so every page built in
            // this call uses the model's unit system.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            string ret = string.Empty;

            // The start time is kept only for the elapsed-time message sent after a successful
            // run.
            DateTime tStart = DateTime.Now;

            bkWorker.ReportProgress(0, string.Format("Begin creating report for file {0}", args.FileName));




            // The name appears only in progress messages. EquipmentBased wins over ScenarioBased,
            // and inside it the first matching type flag decides, in the order Full, Overpressure,
            // PSO, PFD, Visio, then Spec Sheets. For example, types Full|SpecSheet give "Full
            // Report".
            string strReportName;
            if (args.ReportMethod.HasFlag(ReportMethodEnum.EquipmentBased))
            {
                if (args.ReportTypes.HasFlag(ReportTypeEnum.FullReport))
                {
                    strReportName = "Full Report";
                }
                else if (args.ReportTypes.HasFlag(ReportTypeEnum.OverpressureReport))
                {
                    strReportName = "Overpressure Scenario Report";
                }
                else if (args.ReportTypes.HasFlag(ReportTypeEnum.PSODiagram))
                {
                    strReportName = "Process Safety Office Diagram";
                }
                else if (args.ReportTypes.HasFlag(ReportTypeEnum.PFDDiagramReport))
                {
                    strReportName = "Process Flow Diagram";
                }
                else if (args.ReportTypes.HasFlag(ReportTypeEnum.VisioPIDReport))
                {
                    strReportName = "Visio Pages";
                }
                else
                {
                    strReportName = "Spec Sheets";
                }
            }
            else if (args.ReportMethod.HasFlag(ReportMethodEnum.ScenarioBased))
            {
                strReportName = "Scenario-based Report";
            }
            else
            {
                strReportName = "Equipment-based Report";
            }
            // A new list on each call. Every stage below appends to it, and several helpers also
            // receive it, so what they see depends on which stages already ran.
            pageWrapperList = new List<PageWrapper>();

            DocumentPaginator docPaginator;
            // ns counts systems from 1. With three systems, the second one reports "system 2 of
            // 3". A single system omits the count.
            int ns = 0;
            int systemCount = ProjectHelper.Project.SystemList.Count;
            foreach (ScSystem system in ProjectHelper.Project.SystemList)
            {
                ns++;
                if (systemCount == 1)
                {
                    bkWorker.ReportProgress(0, string.Format("Begin creating {0}", strReportName));
                }
                else
                {
                    bkWorker.ReportProgress(0, string.Format("Begin creating {0} for system {1} of {2}", strReportName, ns, systemCount));
                }

                // This only decides whether the progress message is shown. The cover sheets
                // themselves depend on the FullReport flag below.
                if (args.ShowReportCover && system.ScenarioGroupList.Count > 0)
                {
                    bkWorker.ReportProgress(0, "Creating Cover Sheets ...");
                }
                if (args.ReportTypes.HasFlag(ReportTypeEnum.FullReport))
                {
                    // The PART 1 cover gets the wrappers built so far plus the system index and
                    // count. Its wrapper is tagged with ns so the pages stay tied to this system.
                    docPaginator = new CoverSheetHelperI().GenerateReport(system, ns, systemCount, "PART 1", 0, pageWrapperList, args.noShowSysAdeq);
                    pageWrapperList.Add(new PageWrapper(docPaginator, "PART 1", 0, ns));

                    // Each cancellation check sets Cancel on the event args and returns at once.
                    // Nothing built so far is written to disk.
                    if (bkWorker.CancellationPending)
                    {
                        bkEventArgs.Cancel = true;
                        return "cancelled";
                    }

                    // The global diagram name and orientation are copied into args before args is
                    // passed to the PS flow diagram helper.
                    args.PSFlowDiagName = Helpers.Global.PSDiagramName;
                    args.PSFlowIsLandscape = Helpers.Global.PSIsLandscape;
                    FlowDiagramHelper fdh1 = new FlowDiagramHelper();
                    //create PSFlowDiagram
                    if (fdh1.CheckPSFlowDrawingExists(args.InputFull) && args.ReportTypes.HasFlag(ReportTypeEnum.PSFlowDiagram) == true)
                    {
                        #region  PS Flow Diagram report
                        bkWorker.ReportProgress(0, "Creating PS Flow Diagram ...");
                        // Only the first paginator in the returned list becomes a page wrapper.
                        // Any other entries are not used.
                        List<Tuple<DocumentPaginator, double, double>> lstPSFlowPages = fdh1.GenerateReports(args, 0, pageWrapperList);
                        if (lstPSFlowPages.Count > 0)
                        {
                            docPaginator = lstPSFlowPages[0].Item1;
                            pageWrapperList.Add(new PageWrapper(docPaginator, "Process Safety Flow Diagram", TableOfContentsHelper.PSOD_Diagram, -1));
                        }
                        #endregion
                    }

                    args.PFDDiagName = Helpers.Global.PFDDiagramName;
                    args.PFDIsLandscape = Helpers.Global.PFDIsLandscape;
                    PFDFlowDiagramHelper pfdHelper = new PFDFlowDiagramHelper();
                    // The PFD section needs both the type flag and a drawing in this system's
                    // scenario groups. Each group that yields at least one page then adds one
                    // wrapper built from its first paginator.
                    if (args.ReportTypes.HasFlag(ReportTypeEnum.PFDFlowDiagram) && pfdHelper.CheckPFDFlowDrawingExists(system.ScenarioGroupList))
                    {
                        #region  PFD Flow Diagram report
                        bkWorker.ReportProgress(0, "Creating PFD Flow Diagram ...");
                        foreach (ScenarioGroup sg in system.ScenarioGroupList)
                        {

                            PFDFlowDiagramHelper fdh2 = new PFDFlowDiagramHelper(sg);
                            List<Tuple<DocumentPaginator, double, double>> lstFlowPages = fdh2.GenerateReports(args.PFDDiagName, args.PFDIsLandscape);

                            if (lstFlowPages.Count > 0)
                            {
                                docPaginator = lstFlowPages[0].Item1;
                                pageWrapperList.Add(new PageWrapper(docPaginator, "PFD Flow Diagram", 0, -1));
                            }
                        }
                        #endregion

                    }
                    // isAnyRD starts as includeDerated. When that is false, no scan happens. When
                    // it is true, the flag is cleared and becomes true again only if some capacity
                    // scenario's relief device is an RD, a Piping, or a PRV marked
                    // IsLowPressureVent. The inner break and the outer break end the scan at the
                    // first match.
                    bool isAnyRD = args.includeDerated;
                    if (isAnyRD)
                    {
                        isAnyRD = false;
                        foreach (ScenarioGroup sg in system.ScenarioGroupList)
                        {
                            foreach (CapacityScenario capSce in sg.CapList)
                            {
                                IReliefDevice toCheckDevice = capSce.ReliefDevice;

                                if (toCheckDevice is RD)
                                {
                                    isAnyRD = true;
                                    break;
                                }
                                else
                                {
                                    PRV prv = toCheckDevice as PRV;
                                    if ((toCheckDevice is Piping) || (prv != null && prv.IsLowPressureVent))
                                    {
                                        isAnyRD = true;
                                        break;
                                    }
                                }

                            }
                            if (isAnyRD)
                            {
                                break;
                            }
                        }
                    }

                    // The PART 2 cover receives the list by ref, so the helper can replace it
                    // before this line appends the PART 2 wrapper.
                    docPaginator = new CoverSheetHelperII().GenerateReport(system, ns, systemCount, "PART 2", 0, ref pageWrapperList, isAnyRD, args.FixedOptions.ExcludeTolerance);
                    pageWrapperList.Add(new PageWrapper(docPaginator, "PART 2", 0, ns));
                    if (bkWorker.CancellationPending)
                    {
                        bkEventArgs.Cancel = true;
                        return "cancelled";
                    }
                    // With SpecInFull set, spec sheets are placed inside the full report right
                    // after PART 2, and CreateSpecSheetReport gives them table-of-contents
                    // entries. The global xamlFiles list is created first if it is missing.
                    if (args.SpecInFull)
                    {
                        bkWorker.ReportProgress(0, "Creating spec sheet ...");
                        if (Helpers.Global.xamlFiles == null)
                        {
                            Helpers.Global.xamlFiles = new System.Collections.ArrayList();
                        }

                        CreateSpecSheetReport();
                    }
                }
                // Equipment summaries come before relief device summaries, and cancellation is
                // checked after each one.
                if (args.ReportTypes.HasFlag(ReportTypeEnum.FullReport))
                {
                    CreateEquipmentSummaryReport(system);
                    if (bkWorker.CancellationPending)
                    {
                        bkEventArgs.Cancel = true;
                        return "cancelled";
                    }
                    CreateReliefDeviceSummaryReport(system);
                    if (bkWorker.CancellationPending)
                    {
                        bkEventArgs.Cancel = true;
                        return "cancelled";
                    }
                }
                if (args.ReportTypes.HasFlag(ReportTypeEnum.VisioPIDReport))
                {
                    CreateVisioPIDReport(system);
                }
                if (bkWorker.CancellationPending)
                {
                    bkEventArgs.Cancel = true;
                    return "cancelled";
                }
                // These values are copied from the globals whether or not the PSO diagram is
                // requested, so args always holds the current setting.
                args.PSFlowDiagOnlyName = Helpers.Global.PSDiagramNameOnly;
                args.PSFlowOnlyIsLandscape = Helpers.Global.PSOnlyIsLandscape;
                if (args.ReportTypes.HasFlag(ReportTypeEnum.PSODiagram))
                {
                    CreatePSODiagramReport(system);
                }
                if (bkWorker.CancellationPending)
                {
                    bkEventArgs.Cancel = true;
                    return "cancelled";
                }

                //PFD Diagram Only
                if (args.ReportTypes.HasFlag(ReportTypeEnum.PFDDiagramReport))
                {
                    // The PFD-only report is built per scenario group, and only for groups whose
                    // drawing exists.
                    args.PFDDiagNameOnly = Helpers.Global.PFDDiagramNameOnly;
                    args.PFDIsLandscapeOnly = Helpers.Global.PFDOnlyIsLandscape;
                    foreach (ScenarioGroup sg in system.ScenarioGroupList)
                    {
                        PFDFlowDiagramHelper fdh3 = new PFDFlowDiagramHelper(sg);
                        if (fdh3.CheckPFDFlowDrawingExists(sg))
                        {
                            List<Tuple<DocumentPaginator, double, double>> lstPageMargins = fdh3.GenerateReports(args.PFDDiagNameOnly, args.PFDIsLandscapeOnly);
                            if (lstPageMargins.Count > 0)
                            {
                                // Picks one paginator from the list. Portrait with two or more
                                // entries takes the first; landscape with two or more takes the
                                // second; a single entry is used as is. For example, landscape
                                // with two entries uses index 1.
                                if (!args.PFDIsLandscapeOnly && lstPageMargins.Count > 1)
                                {
                                    docPaginator = lstPageMargins[0].Item1;
                                }
                                else if (lstPageMargins.Count > 1)
                                {
                                    docPaginator = lstPageMargins[1].Item1;
                                }
                                else
                                {
                                    docPaginator = lstPageMargins[0].Item1;
                                }
                                pageWrapperList.Add(new PageWrapper(docPaginator, "Flow Diagram", 0, -1));

                            }
                        }
                    }
                }

                if (bkWorker.CancellationPending)
                {
                    bkEventArgs.Cancel = true;
                    return "cancelled";
                }

                // Tests bit value 1 of ReportTypes. finalList keeps the order of
                // ContentSectionSequenceSC but drops sections not in the selection. For example,
                // sequence [7, 10, 8] with 7 and 8 selected gives [7, 8]. A value repeated in the
                // sequence is added again.
                if (!bkEventArgs.Cancel && ((long)args.ReportTypes & 1) != 0)
                {
                    int[] sqc = args.FixedOptions.ContentSectionSequenceSC;
                    List<int> lst = SectionNames.IntToList(args.FixedOptions.ContentSectionSelectionSC);
                    List<int> finalList = new List<int>();
                    for (int i = 0; i < sqc.Length; i++)
                    {
                        int secIndex = sqc[i];
                        if (lst.Contains(secIndex))
                        {
                            finalList.Add(secIndex);
                        }
                    }
                    // The returned list replaces the field, because the study summary and scenario
                    // rationale helpers take the list by ref and may hand back a different
                    // instance.
                    pageWrapperList = ObjectBasedForSKReports(pageWrapperList, finalList);

                }
                if (bkWorker.CancellationPending)
                {
                    bkEventArgs.Cancel = true;
                    return "cancelled";
                }

                // The overpressure report is built for either the full report or the
                // overpressure-only report.
                if (((long)args.ReportTypes & (long)(ReportTypeEnum.FullReport | ReportTypeEnum.OverpressureReport)) != 0)
                {
                    CreateOverpressureReport(system);
                }

                if (bkWorker.CancellationPending)
                {
                    bkEventArgs.Cancel = true;
                    return "cancelled";
                }
                // Scenario and calculation pages are the last pages added for each system.
                if (args.ReportTypes.HasFlag(ReportTypeEnum.FullReport))
                {
                    bkWorker.ReportProgress(0, "Creating Scenario and Calculations Report ...");
                    GenerateCalcPages(pageWrapperList, system);
                    if (bkWorker.CancellationPending)
                    {
                        bkEventArgs.Cancel = true;
                        return "cancelled";
                    }
                }
            }

            // Reached after all systems, or with Cancel already set from elsewhere.
            if (!bkEventArgs.Cancel)
            {
                if (Helpers.Global.xamlFiles == null)
                {
                    Helpers.Global.xamlFiles = new System.Collections.ArrayList();
                }

                // The SpecSheet type adds spec sheets once, after all systems. The cancellation
                // check in the else branch runs only when that type is not set.
                if (args.ReportTypes.HasFlag(ReportTypeEnum.SpecSheet))
                {
                    CreateSpecSheetReport();
                }
                else if (bkWorker.CancellationPending)
                {
                    bkEventArgs.Cancel = true;
                    return "cancelled";
                }

                // An empty list produces no file. The message is chosen in the order Visio, then
                // PFD, then the scenario-key message.
                if (pageWrapperList.Count > 0)
                {
                    if (args.ReportTypes.HasFlag(ReportTypeEnum.FullReport))
                    {
                        bkWorker.ReportProgress(0, "Creating Table of Contents and Finalizing Reports ...");
                    }
                    else
                    {
                        bkWorker.ReportProgress(0, "Finalizing Reports ...");
                    }

                    // All wrappers are merged with the system count and args, then written as XPS
                    // to args.OutputFull.
                    AllPaginator paginator = new AllPaginator(pageWrapperList, systemCount, args);
                    XpsHelper.FlowDocumentToXPS(paginator, args.OutputFull);

                    //Save the outline
                    if (paginator.Outline != null)
                    {
                        // The paginator's outline is placed under a new root node and saved as
                        // OutputFull plus ".xml". Any existing file of that name is deleted first.
                        OutlineNode all = new OutlineNode();
                        all.Children.Add(paginator.Outline);
                        string outFile = args.OutputFull + ".xml";
                        if (File.Exists(outFile))
                        {
                            File.Delete(outFile);
                        }
                        all.Save(outFile);
                    }
                }
                else
                {
                    if (args.ReportTypes.HasFlag(ReportTypeEnum.VisioPIDReport))
                    {
                        return "No Visio-enabled piping layout exists!";
                    }
                    else if (args.ReportTypes.HasFlag(ReportTypeEnum.PFDDiagramReport))
                    {
                        return "No PFD Diagram exists!"; 
                    }
                    else
                    {
                        return "Project file not in Scenario Key Form!";
                    }
                }

                // Each listed directory is deleted recursively. A failure is logged at info level
                // and the loop goes on. The list is then cleared, so a later run starts with no
                // entries. This is reached only when pages were written.
                foreach (string pidDir in Tools.Helper.PidDirectories)
                {
                    try
                    {
                        Directory.Delete(pidDir, true);
                    }
                    catch (Exception ex)
                    {
                        log.InfoFormat(ex.Message);
                    }
                }
                Tools.Helper.PidDirectories.Clear();

                // Null tells the caller the report was created.
                ret = null;

                DateTime tEnd = DateTime.Now;
                // Reports the wall-clock time elapsed since tStart.
                bkWorker.ReportProgress(0, string.Format("Total Report Creation Time: {0}\n", TimeSpanToStr(tEnd - tStart)));
            }
            else
            {
                ret = "Canceled by User";
            }

            return ret;

        }
        #endregion New CreateReports

        #region New ObjectBasedForSKReports
        /// <summary>
        /// Walks finalList in order. Each index gives a section name for progress and picks a
        /// branch that appends pages to pageWrapperList. Most branches read project-wide lists from
        /// ProjectHelper rather than a single system's data. Indexes with no case, and 5 and 6, add
        /// nothing here.
        /// </summary>
        List<PageWrapper> ObjectBasedForSKReports(List<PageWrapper> pageWrapperList, List<int> finalList)
        {
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            // bShowSite and lstBlocks live across the whole loop. lstBlocks is shared by the
            // mixture and reaction branches.
            bool bShowSite = false;
            List<Block> lstBlocks = new List<Block>();
            FlowDocument fullMixtureDoc = null;
            foreach (int pTemp in finalList)
            {
                string strPTempName = SectionNames.All_Sections[pTemp];

                bkWorker.ReportProgress(0, string.Format("Creating {0} ...", strPTempName));

                DocumentPaginator docPaginator;
                switch (pTemp)
                {
                    // The study summary receives all wrappers built before it and is listed under
                    // contents level 5.
                    case 7: // study summary
                        docPaginator = new ScBasedCoverSheetHelperII().CreateReport(pageWrapperList);
                        pageWrapperList.Add(new PageWrapper(docPaginator, "Study Summary", 5, -1));
                        break;
                    case 10: // equipment summary
                        // One equipment summary per vessel in the project, each listed under its
                        // vessel name.
                        foreach (Vessel v in ProjectHelper.Project.VesselList)
                        {
                            docPaginator = new EquipSummaryHelper(v.Name).GenerateReport(pageWrapperList, v, v.Name, 1);
                            pageWrapperList.Add(new PageWrapper(docPaginator, v.Name, TableOfContentsHelper.Equipment_Summary, -1));
                        }
                        break;
                    case 8: // relief device summary
                        // Index 9 has no case of its own. Its presence in the selection only adds
                        // Visio piping pages after each device's summaries.
                        bool bShowPSO = finalList.Contains(9);
                        foreach (Piping pi in ProjectHelper.Project.PipingList)
                        {
                            // Mechanical data is shown when the piping has a PRV or an inlet RD.
                            // Piping without a relief device adds no pages.
                            bool showPRV = (pi.PRV != null || pi.InletRD != null);
                            if (pi.ReliefDevice != null)
                            {
                                string title;
                                // Spare devices get a "[SPARE]" suffix. A spare device named X
                                // gives the title "X[SPARE] - Mechanical Data".
                                if (pi.IsSpare)
                                {
                                    title = string.Format("{0}[SPARE]", pi.ReliefDevice.Name);
                                }
                                else
                                {
                                    title = pi.ReliefDevice.Name;
                                }
                                if (showPRV)
                                {
                                    string titleKey = title + " - Mechanical Data";
                                    docPaginator = new DeviceSummaryHelper(titleKey, pi).GenerateReport(false);
                                    pageWrapperList.Add(new PageWrapper(docPaginator, titleKey, TableOfContentsHelper.Relief_Device_Summary, -1));
                                }
                                // The piping layout table is added for devices with mechanical
                                // data and also for open pipes. It uses a horizontal A4 page with
                                // Margin_1 and is titled with both the device and the piping name.
                                if (showPRV || pi.IsOpenPipe)
                                {
                                    string titleKey = string.Format("{0} - Piping Layout Table ({1})", title, pi.Name);
                                    docPaginator = new DeviceSummaryHelperII(titleKey, pi).GenerateReport();
                                    pageWrapperList.Add(new PageWrapper(docPaginator, Constants.A4_Horz_Size, Constants.Margin_1, titleKey, TableOfContentsHelper.Piping_Layout, -1));
                                }

                                if (bShowPSO)
                                {
                                    foreach (PageWrapper pw in GenerateVisioPidPages(pi))
                                    {
                                        pageWrapperList.Add(pw);
                                    }
                                }
                            }
                        }
                        break;
                    case 21: // scenario rationale
                        // Passed by ref, so the list may be replaced before the rationale wrapper
                        // is appended.
                        docPaginator = new OverpressureScenarioScBasedHelper().GenerateReport("Scenario Rationale Report", 6, ref pageWrapperList);
                        pageWrapperList.Add(new PageWrapper(docPaginator, "Scenario Rationale Report", TableOfContentsHelper.Scenario_Rationale, -1));
                        break;
                    case 22: // calculations
                        CreateObjectBasedCalcPages(pageWrapperList);
                        break;
                    case 20: // streams
                        // Collects distinct, non-null user stream names, sorts them and builds one
                        // page per name. For example, scenario streams "B", "A", "B", null give
                        // pages for A then B.
                        List<string> processedStreamNames = new List<string>();
                        foreach (Scenario s in ProjectHelper.Project.ScenarioList)
                        {
                            string streamName = s.ObjectBasedPart.UserStreamName;
                            if (streamName != null && !processedStreamNames.Contains(streamName))
                            {
                                processedStreamNames.Add(streamName);
                            }
                        }
                        processedStreamNames.Sort();
                        foreach (string streamName in processedStreamNames)
                        {

                            PageWrapper pw = new StreamReportHelper(streamName).CreateReport();
                            pageWrapperList.Add(pw);
                        }
                        break;
                    case 19: // spill surfaces
                        // One page per spill surface in ProjectHelper.SpillSurfaceList.
                        foreach (SpillSurface s in ProjectHelper.SpillSurfaceList)
                        {
                            PageWrapper pw = new SpillSurfaceHelper(s).CreateReport();
                            pageWrapperList.Add(pw);
                        }
                        break;
                    case 18: // sites
                        foreach (Site s in ProjectHelper.Project.SiteList)
                        {
                            // bShowSite is set for each site from that site's own data.
                            string siteProperty = string.Format("{0}.site.i.fx", s);
                            // The flag is true only when the database returns entries for the
                            // property built from the site's string form.
                            bShowSite = false;
                            if (SuperHelper.Db.GetList(siteProperty).Count > 0)
                            {
                                bShowSite = true;
                            }
                            PageWrapper pw = new SiteHelper(s, bShowSite, false).CreateReport();
                            pageWrapperList.Add(pw);
                        }
                        break;
                    case 11: // mixtures
                        MixtureCompoundHelper mixHelper = new MixtureCompoundHelper();

                        // Merges scenarios that share a mixture name into one entry by adding the
                        // scenario's first listed name to that entry. bMixed is reset after each
                        // merge so the next scenario is checked fresh.
                        bool bMixed = false;

                        foreach (Scenario s in ProjectHelper.Project.ScenarioList)
                        {
                            // miOut and lstMiOut are not locals of this method, so entries already
                            // held in lstMiOut are matched and extended as well.
                            miOut = mixHelper.MakeReport(s.Name, "");
                            foreach (MixtureInfo mi in lstMiOut)
                            {
                                // string.Compare is case-sensitive and culture-aware, so names
                                // that differ only in case stay separate entries.
                                if (string.Compare(mi.strMixtureName, miOut.strMixtureName) == 0)
                                {
                                    bMixed = true;
                                    mi.strlstScenario.Add(miOut.strlstScenario[0]);
                                    break;
                                }
                            }
                            if (!bMixed)
                            {
                                lstMiOut.Add(miOut);
                            }
                            else
                            {
                                bMixed = false;
                            }
                        }

                        //Add first row anyway...
                        lstBlocks.Add(mixHelper.FillHeader());

                        foreach (MixtureInfo mi in lstMiOut)
                        {
                            // A fresh helper is used for each mixture, and its name block and
                            // compound section are added to the shared block list in pairs.
                            mixHelper = new MixtureCompoundHelper();
                            lstBlocks.Add(mixHelper.FillNames(mi));
                            Section mixCompSec = mixHelper.GenerateReport(mi);
                            lstBlocks.Add(mixCompSec);
                        }

                        // All blocks go into one A4 flow document, which becomes a single
                        // "Mixture" wrapper through its DocumentPaginator.
                        fullMixtureDoc = SectionHelpers.GetA4Doc();
                        foreach (Block b in lstBlocks)
                            fullMixtureDoc.Blocks.Add(b);

                        pageWrapperList.Add(new PageWrapper(((IDocumentPaginatorSource)fullMixtureDoc).DocumentPaginator, "Mixture", TableOfContentsHelper.Mixture, -1));

                        break;
                    case 12: // reactions
                        mixHelper = new MixtureCompoundHelper();

                        try
                        {
                            // The mixture table is rebuilt here only when section 11 was not
                            // selected, so it is not added twice. The reaction text comes from the
                            // database key "<scenario>.scenario.i.React". Scenarios whose reaction
                            // is "NO REACTION" or "DEFAULT" are left out, and entries merge only
                            // when both the mixture name and the reaction match.
                            if (!finalList.Contains(11))
                            {
                                bMixed = false;
                                foreach (Scenario s in ProjectHelper.Project.ScenarioList)
                                {
                                    string strChemRXN = SuperHelper.Db.GetDesc(s.Name + ".scenario.i.React", "");

                                    miOut = mixHelper.MakeReport(s.Name, strChemRXN);

                                    if (string.Compare("NO REACTION", miOut.strChemRXN) != 0 && string.Compare("DEFAULT", miOut.strChemRXN) != 0)
                                    {
                                        foreach (MixtureInfo mi in lstMiOut)
                                        {
                                            if (string.Compare(mi.strMixtureName, miOut.strMixtureName) == 0 && string.Compare(mi.strChemRXN, miOut.strChemRXN) == 0)
                                            {
                                                bMixed = true;
                                                mi.strlstScenario.Add(miOut.strlstScenario[0]);
                                                break;
                                            }
                                        }
                                        if (!bMixed)
                                        {
                                            lstMiOut.Add(miOut);
                                        }
                                        else
                                        {
                                            bMixed = false;
                                        }
                                    }

                                }
                                //Add first row anyway...
                                lstBlocks.Add(mixHelper.FillHeader());

                                foreach (MixtureInfo mi in lstMiOut)
                                {
                                    mixHelper = new MixtureCompoundHelper();
                                    lstBlocks.Add(mixHelper.FillNames(mi));
                                    Section mixCompSec = mixHelper.GenerateReport(mi);
                                    lstBlocks.Add(mixCompSec);
                                }

                                fullMixtureDoc = SectionHelpers.GetA4Doc();
                                foreach (Block b in lstBlocks)
                                    fullMixtureDoc.Blocks.Add(b);

                                pageWrapperList.Add(new PageWrapper(((IDocumentPaginatorSource)fullMixtureDoc).DocumentPaginator, "Mixture", TableOfContentsHelper.Mixture, -1));
                            }

                            // One page per reaction in ProjectHelper.ReactionList, whether or not
                            // the mixture table was built above.
                            foreach (Reaction c in ProjectHelper.ReactionList)
                            {
                                PageWrapper pw = new ReactionHelper(c).CreateReport();
                                pageWrapperList.Add(pw);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception ends this section early. Pages added before it stay in
                            // the list and the loop moves on to the next section.
                            string strLog = ex.Message;
                        }
                        break;
                    case 14: // toxic criteria

                        // One page per toxic criterion.
                        foreach (ToxicCriteria c in ProjectHelper.ToxicCriteriaList)
                        {
                            PageWrapper pw = new ToxicCriteriaHelper(c).CreateReport();
                            pageWrapperList.Add(pw);
                        }
                        break;
                    case 15: // thermal criteria
                        // One page per thermal criterion.
                        foreach (ThermalCriteria c in ProjectHelper.ThermalCriteriaList)
                        {
                            PageWrapper pw = new ThermalCriteriaHelper(c).CreateReport();
                            pageWrapperList.Add(pw);
                        }
                        break;
                    case 16: // overpressure criteria

                        foreach (OverpressureCriteria c in ProjectHelper.OverpressureCriteriaList)
                        {
                            // A new helper, built with an empty string, is used for each
                            // overpressure criterion, and the criterion is passed to CreateReport.
                            OverpressureCriteriaHelper ocHelper = new OverpressureCriteriaHelper("");
                            PageWrapper pw = ocHelper.CreateReport(c);
                            pageWrapperList.Add(pw);
                        }
                        break;
                    case 17: // noise criteria
                        // One page per noise criterion.
                        foreach (NoiseCriteria c in ProjectHelper.NoiseCriteriaList)
                        {
                            PageWrapper pw = new NoiseCriteriaHelper(c).CreateReport();
                            pageWrapperList.Add(pw);
                        }
                        break;
                    // Diagram indexes add no pages in this method.
                    case 5: // PSO_DIAGRAM
                        break;
                    case 6: // PFD_DIAGRAM
                        break;

                }
            }
            return pageWrapperList;
        }
        #endregion New ObjectBasedForSKReports

        #region Overpressure and Equipment report
        /// <summary>
        /// Sorts the project's PRV list in place, then builds a spec sheet for each PRV and RD
        /// linked to a vessel. The IOGPPRV lookup decides per PRV between the IOGP datasheet and
        /// the standard one, and a null PRV paginator is skipped. With SpecInFull, each sheet gets
        /// a titled table-of-contents entry; otherwise it is a plain wrapper with no title.
        /// </summary>
        void CreateSpecSheetReport()
        {
            ProjectHelper.Project.PRVList.Sort();

            DocumentPaginator docPaginator;
            foreach (PRV prv in ProjectHelper.Project.PRVList)
            {
                if (prv.LinkedToVessel)
                {
                    IOGPPRV iOGPPRV = new IOGPPRV(prv.Name, string.Empty);
                    if (!iOGPPRV.UseIOGPDatasheet)
                    {
                        docPaginator = new SpecSheetHelper(prv).GenerateReport();
                    }
                    else
                    {
                        docPaginator = new IOGPSpecSheetHelper(prv).GenerateReport();
                    }

                    if (docPaginator != null)
                    {
                        if (args.SpecInFull)
                        {
                            pageWrapperList.Add(new PageWrapper(docPaginator, prv.Name, TableOfContentsHelper.Spec_Sheet, -1));
                        }
                        else
                        {
                            pageWrapperList.Add(new PageWrapper(docPaginator));
                        }
                    }
                }
            }
            // Rupture disks follow all PRVs, and each vessel-linked disk uses the rupture disk
            // spec sheet.
            foreach (RD rd in ProjectHelper.Project.RDList)
            {
                if (rd.LinkedToVessel)
                {
                    docPaginator = new RuptureDiskSpecSheetHelper(rd).GenerateReport();
                    if (args.SpecInFull)
                    {
                        pageWrapperList.Add(new PageWrapper(docPaginator, rd.Name, TableOfContentsHelper.Spec_Sheet, -1));
                    }
                    else
                    {
                        pageWrapperList.Add(new PageWrapper(docPaginator));
                    }
                }
            }
        }
        /// <summary>
        /// Adds one summary per vessel of this system only, at contents level 1 under the vessel
        /// name. Each helper call receives the list as it stands, including summaries already added
        /// in this loop.
        /// </summary>
        void CreateEquipmentSummaryReport(ScSystem system)
        {
            bkWorker.ReportProgress(0, "Creating Equipment Summary ...");
            DocumentPaginator docPaginator;
            foreach (Vessel v in system.VesselList)
            {
                docPaginator = new EquipSummaryHelper(v.Name).GenerateReport(pageWrapperList, v, v.Name, 1);
                pageWrapperList.Add(new PageWrapper(docPaginator, v.Name, TableOfContentsHelper.Equipment_Summary, -1));
            }
        }

        /// <summary>
        /// Builds a title that joins this system's primary device names with ", " and adds
        /// "[SPARE]" to spares. For example, A and spare B give "A, B[SPARE]". With no devices the
        /// title is "[NO RELIEF DEVICE]". The builder is passed to the helper, and the title string
        /// is read after that call.
        /// </summary>
        void CreateOverpressureReport(ScSystem system)
        {
            bkWorker.ReportProgress(0, "Creating Overpressure Scenario Report ...");
            StringBuilder sb = new StringBuilder();
            foreach (IReliefDevice rd in system.PrimaryDeviceList)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }
                string titleKey;
                if (rd.IsSpare)
                {
                    titleKey = string.Format("{0}[SPARE]", rd.Name);
                }
                else
                {
                    titleKey = rd.Name;
                }
                sb.Append(titleKey);
            }
            if (sb.Length == 0)
            {
                sb.Append("[NO RELIEF DEVICE]");
            }
            DocumentPaginator docPaginator = new OverpressureScenarioHelper(system).GenerateReport(sb, 2, ref pageWrapperList);
            pageWrapperList.Add(new PageWrapper(docPaginator, sb.ToString(), TableOfContentsHelper.Overpressure_Scenario_Report, -1));
        }

        #endregion Overpressure and Equipment report
    }
}

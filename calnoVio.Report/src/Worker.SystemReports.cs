/*
 * Builds the report pages for one system and hands them to the shared pageWrapperList: relief
 * device summary pages, Visio piping isometric pages, the process safety diagram, and calculation
 * pages for each scenario group. The relief device and Visio reports collect pages in a local
 * PageManager, keyed by device name, and copy them to pageWrapperList at the end. The calculation
 * path fills one list of WPF blocks per scenario group: header, notes, model sections, charts and
 * stream tables. CheckPageWrap then splits that list into A4 pages. Progress is reported through
 * bkWorker. A model step can set bkEventArgs.Cancel when ChartConstants.bUserContinue is false,
 * and GenerateCalcPages checks this after each group's required models.
 */
using calnoVio.DBObj;
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Reports;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.Report.Reports.ReliefDevices;
using calnoVio.Report.Reports.Others;
using calnoVio.Report.Reports.Charts;
using calnoVio.ReportCommon;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Diagnostics;
using SpecSheetExcelGenerator;
using System.Windows.Ink;

namespace calnoVio.Report
{
    public partial class Worker
    {
        /// <summary>
        /// For each piping with a relief device, adds a mechanical data page, optional PRV chart
        /// page, a piping layout table page, optional isometric pages and a relief flow summary.
        /// All of these are filed in a PageManager under the device name. If none of the PRV/RD/CVL
        /// branches below runs, docPaginator still points at the empty FlowDocument created here.
        /// That empty document then becomes the mechanical data page.
        /// </summary>
        private void CreateReliefDeviceSummaryReport(ScSystem system)
        {
            FlowDocument docOutput = new FlowDocument();
            DocumentPaginator docPaginator = ((IDocumentPaginatorSource)docOutput).DocumentPaginator;

            // Devices already seen; a device shared by several pipings gets its mechanical data,
            // charts and flow summary only once. Its layout table and isometric pages are still
            // added for every piping.
            List<IReliefDevice> checkResults = new List<IReliefDevice>();

            bkWorker.ReportProgress(0, "Creating Relief Device Summary ...");

            PageManager pm = new PageManager();
            foreach (Piping piping in system.PipingList)
            {
                // The device is appended to checkResults even when it is already there, so the
                // second and later pipings that share a device all get isDup = true.
                bool isDup = false;
                var mainDevice = piping.ReliefDevice;
                if (mainDevice != null)
                {
                    if (checkResults.Contains(mainDevice))
                    {
                        isDup = true;
                    }

                    checkResults.Add(mainDevice);

                    string deviceName = GetDeviceName(piping);
                    // Open pipes and headers get only the layout table (and isometrics), never the
                    // mechanical data or PRV chart pages.
                    if (!isDup && !piping.IsOpenPipe && !piping.IsHeader)
                    {
                        if (piping.PRV != null)
                        {
                            var helper1 = new DeviceSummaryHelper("", piping);
                            // Each matching branch reassigns docPaginator, so the page added below
                            // carries the paginator from the last branch that ran (CVL over RD
                            // over PRV).
                            docPaginator = helper1.GenerateReport(args.ReportMethod == ReportMethodEnum.ReliefDevice);
                        }

                        if ((piping.InletRD != null) || (piping.OutletRD != null))
                        {
                            var helper2 = new DeviceSummaryHelper("", piping);
                            docPaginator = helper2.GenerateReport(args.ReportMethod == ReportMethodEnum.ReliefDevice);
                        }

                        if (piping.CVL != null)
                        {
                            var helper2 = new DeviceSummaryHelper("", piping);
                            docPaginator = helper2.GenerateReport(args.ReportMethod == ReportMethodEnum.ReliefDevice);
                        }

                        string pgDescr2 = $"{deviceName} - Mechanical Data";
                        pm.AddPageByType(deviceName, PageWrapperType.ReliefDevice, new PageWrapper(docPaginator, pgDescr2, PageWrapperType.ReliefDevice));

                        PRVChartHelper chartHelper = new PRVChartHelper();
                        var blockList = new List<Block>();

                        // The lift charts depend on both the global switches and the piping having
                        // a PRV; with neither switch set, blockList stays empty and no graph page
                        // is added.
                        if (Global.bLiftvsOp && (piping.PRV != null))
                        {
                            blockList.Add(chartHelper.LiftvsOverpressure(piping.PRV));
                        }

                        if (Global.bLiftvsBackp && (piping.PRV != null))
                        {
                            blockList.Add(chartHelper.LiftvsBackpressure(piping.PRV));
                        }

                        if (blockList.Count > 0)
                        {
                            // A fresh A4 document replaces docOutput, so the chart page does not
                            // reuse the document behind the mechanical data paginator.
                            docOutput = SectionHelpers.GetA4Doc();
                            foreach (var block in blockList)
                            {
                                docOutput.Blocks.Add(block);
                            }

                            string pgDescrG = $"{deviceName} - PRV Graph";
                            pm.AddPageByType(deviceName, PageWrapperType.ReliefDevice, new PageWrapper(((IDocumentPaginatorSource)docOutput).DocumentPaginator, pgDescrG, PageWrapperType.ReliefDevice));
                        }
                    }

                    // Runs for every piping with a device, duplicates, open pipes and headers
                    // included. It uses the A4 landscape size with Margin_1, unlike the other
                    // pages here.
                    var helper3 = new DeviceSummaryHelperII("", piping);
                    docPaginator = helper3.GenerateReport();
                    string pgDescr1;
                    // Open pipes are labelled by piping name; other pipings by device name with
                    // the piping name in brackets, e.g. "PSV-1 - Piping Layout Table (P-10)".
                    if (piping.IsOpenPipe) pgDescr1 = $"{piping.Name} - Open Vent Piping Layout Table";
                    else pgDescr1 = $"{deviceName} - Piping Layout Table ({piping.Name})";

                    pm.AddPageByType(deviceName, PageWrapperType.ReliefDevice, new PageWrapper(docPaginator, Constants.A4_Horz_Size, Constants.Margin_1, pgDescr1, PageWrapperType.ReliefDevice));

                    // Isometric pages are added only when the VisioPid report type flag is set in
                    // args.ReportTypes.
                    if (args.ReportTypes.HasFlag(ReportTypeEnum.VisioPid))
                    {
                        ProcessVisioPID(mainDevice, piping, deviceName, isDup, pm, docPaginator);
                    }

                    // A flow summary needs a non-spare, first-seen device with at least one
                    // scenario pair. The helper also receives pm, so it can work with the pages
                    // already filed.
                    if ((!piping.IsSpare) && (!isDup) && (mainDevice.ScenarioPairList.Count > 0))
                    {
                        var helper4 = new DeviceSummaryHelperIII(piping);

                        string description = $"{deviceName} - Relief Flow Summary";
                        var docPaginator2 = helper4.GenerateReport(pm, mainDevice, description);

                        // This page is keyed by the device name, while the other pages use deviceName,
                        // which can carry the "[SPARE]" suffix.
                        pm.AddPageByType(mainDevice.Name, PageWrapperType.ReliefDevice, new PageWrapper(docPaginator2, description, PageWrapperType.ReliefDevice));
                    }
                }
            }

            // Pages are copied out in the order pm.GetPages returns them, after all pipings are
            // processed.
            foreach (var item in pm.GetPages())
            {
                pageWrapperList.Add(item);
            }
        }

        /// <summary>
        /// Builds the label used to key and describe a piping's pages: the relief device name, else
        /// the CVL name, followed by "[SPARE]" for spare pipings. Example: spare piping with device
        /// "PSV-1" gives "PSV-1[SPARE]".
        /// </summary>
        private string GetDeviceName(Piping piping)
        {
            string deviceName = string.Empty;
            // The suffix is set first and the name is prefixed onto it below, so the suffix
            // survives even when both names fail.
            if (piping.IsSpare) deviceName = string.Format("[SPARE]");
            try
            {
                // A null ReliefDevice throws here and control moves to the CVL fallback. If CVL is
                // also null, the result is just "[SPARE]" or an empty string.
                deviceName = $"{piping.ReliefDevice.Name}{deviceName}";
            }
            catch (Exception e1)
            {
                try
                {
                    deviceName = $"{piping.CVL.Name}{deviceName}";
                }
                catch (Exception e2)
                {
                    string msg2 = e2.Message;
                }

                string msg1 = e1.Message;
            }

            return deviceName;

        }

        /// <summary>
        /// Adds one isometric page per diagram from PidGraphHelper, each with its own page size in
        /// inches and Margin_Half, filed under the device name.
        /// </summary>
        private void ProcessVisioPID(IReliefDevice mainDevice, Piping piping, string deviceName, bool isDup, PageManager pm, DocumentPaginator docPaginator)
        {
            // The passed-in deviceName is ignored and rebuilt with the same rules as GetDeviceName.
            deviceName = string.Empty;
            if (piping.IsSpare)
            {
                deviceName = string.Format("[SPARE]");
            }
            try
            {
                deviceName = $"{piping.ReliefDevice.Name}{deviceName}";
            }
            catch (Exception e1)
            {
                try
                {
                    deviceName = $"{piping.CVL.Name}{deviceName}";
                }
                catch (Exception e2)
                {
                    string msg2 = e2.Message;
                }

                string msg1 = e1.Message;
            }

            // Item1 is the paginator and Item2/Item3 the page width and height in inches, as used
            // below.
            var helper = new PidGraphHelper(piping);
            var dList = helper.GenerateReports();
            int count = 1;
            // Numbering is applied only when there is more than one diagram: three diagrams give
            // suffixes " - 1", " - 2", " - 3"; a single diagram gets none.
            bool bFirstTime = dList.Count > 1;

            foreach (var item in dList)
            {
                DocumentPaginator paginator = item.Item1;
                // Inch sizes are scaled by Constants.INCH_TO_96_DPI to the units WPF's Size
                // expects.
                double pageWidth = item.Item2 * Constants.INCH_TO_96_DPI;
                double pageHeight = item.Item3 * Constants.INCH_TO_96_DPI;

                string pgDescr8;
                if (piping.IsOpenPipe) pgDescr8 = $"{piping.Name} - Open Vent Piping Isometric";
                else pgDescr8 = $"{deviceName} - Piping Isometric ({piping.Name})";

                if (bFirstTime)
                {
                    pgDescr8 += $" - {count++}";
                }

                pm.AddPageByType(deviceName, PageWrapperType.ReliefDevice, new PageWrapper(paginator, new Size(pageWidth, pageHeight), Constants.Margin_Half, pgDescr8, PageWrapperType.ReliefDevice));

            }
        }

        /// <summary>
        /// Stand-alone isometric report: for every piping with a relief device, adds its
        /// PidGraphHelper diagrams as pages, with the same naming and numbering as ProcessVisioPID.
        /// Duplicates are not filtered.
        /// </summary>
        private void CreateVisioPIDReport(ScSystem system)
        {

            var checkResults = new List<IReliefDevice>();


            bkWorker.ReportProgress(0, "Creating VisioPID summary ...");

            var pm = new PageManager();
            foreach (Piping piping in system.PipingList)
            {
                var mainDevice = piping.ReliefDevice;

                if (mainDevice != null)
                {
                    checkResults.Add(mainDevice);

                    // mainDevice is non-null here, so the name comes straight from the relief
                    // device with no CVL fallback; e.g. spare "PSV-1" becomes "PSV-1[SPARE]".
                    string deviceName;
                    if (piping.IsSpare)
                    {
                        deviceName = $"{piping.ReliefDevice.Name}[SPARE]";
                    }
                    else
                    {
                        deviceName = piping.ReliefDevice.Name;
                    }

                    PidGraphHelper helper = new PidGraphHelper(piping);
                    var dList = helper.GenerateReports();
                    int count = 1;
                    bool bFirstTime = dList.Count > 1;


                    foreach (var item in dList)
                    {
                        DocumentPaginator paginator = item.Item1;
                        double pageWidth = item.Item2 * Constants.INCH_TO_96_DPI;
                        double pageHeight = item.Item3 * Constants.INCH_TO_96_DPI;

                        string pgDescr8;
                        if (piping.IsOpenPipe) pgDescr8 = $"{piping.Name} - Open Vent Piping Isometric";
                        else pgDescr8 = $"{deviceName} - Piping Isometric ({piping.Name})";

                        if (bFirstTime)
                        {
                            pgDescr8 += $" - {count++}";
                        }

                        // Pages are filed with AddPage under the VisionPID key type, while each
                        // wrapper itself is typed ReliefDevice.
                        pm.AddPage(deviceName, PageWrapperType.VisionPID, new PageWrapper(paginator, new Size(pageWidth, pageHeight), Constants.Margin_Half, pgDescr8, PageWrapperType.ReliefDevice));
                    }
                }
            }

            foreach (var item in pm.GetPages())
            {
                pageWrapperList.Add(item);
            }
        }

        /// <summary>
        /// Adds the system-level process safety flow diagram page, but only when the flow drawing
        /// exists for args.InputFull.
        /// </summary>
        private void CreatePSODiagramReport(ScSystem system)
        {
            bkWorker.ReportProgress(0, "Creating Process Safety Diagram report ...");

            DocumentPaginator docPaginator;
            var helper1 = new FlowDiagramHelper();

            if (helper1.CheckPSFlowDrawingExists(args.InputFull))
            {
                //System level diagram goes to front
                var docPaginatorList = helper1.GenerateReports(args, PageWrapperType.ProcDiagramSys, pageWrapperList);
                if (docPaginatorList.Count > 0)
                {
                    // Only the first generated paginator is added, described by args.FileNameDir;
                    // any further entries in the returned list are not added here.
                    docPaginator = docPaginatorList[0].Item1;
                    pageWrapperList.Add(new PageWrapper(docPaginator, args.FileNameDir, PageWrapperType.ProcDiagramSys));
                }
            }
        }

        /// <summary>
        /// Formats a duration in the largest unit that is at least 1, with up to two decimals: 90 s
        /// gives "1.5 minutes", 2.25 s gives "2.25 seconds", 0.5 s gives "500 milliseconds".
        /// </summary>
        private static string TimeSpanToStr(TimeSpan span)
        {
            string durationStr;
            if (span.TotalMinutes >= 1) durationStr = span.TotalMinutes.ToString("0.## minutes");
            else if (span.TotalSeconds >= 1) durationStr = span.TotalSeconds.ToString("0.## seconds");
            else durationStr = span.TotalMilliseconds.ToString("0.## milliseconds");

            return durationStr;
        }

        /// <summary>
        /// gets all Scenarios and Models
        /// processes Scenario calc section data and appends to document
        /// </summary>
        /// <param name="list"></param>
        /// <param name="system"></param>
        private void GenerateCalcPages(List<PageWrapper> list, ScSystem system)
        {
            // For each applicable scenario group, gathers all calc blocks in a fixed order and
            // then pages them with CheckPageWrap into list. The order is header table,
            // applicability notes, required models, capacity sections, stability charts, header
            // models, other models, then the capacity stream table. An exception that reaches the
            // outer catch is logged and ends the loop, so later groups are not processed. An
            // ApplicationException from a pipe model with no piping layout is one such case.
            DBManager db = SuperHelper.Db;
            // Set true once any applicable group reaches the mixture step and never reset, so
            // every such group is then passed to CheckPageWrap.
            bool hasScenarios = false;
            try
            {
                if (system.ScenarioGroupList.Count > 0)
                {
                    //Iterate pages on Scenario Groups
                    foreach (var group in system.ScenarioGroupList)
                    {
                        // Groups flagged IsNotApp produce no calc pages at all.
                        if (!group.IsNotApp)
                        {
                            //holds list of all blocks in group
                            var blockList = new List<Block>();
                            var section = SectionHelpers.GetCalcHeaderTable(group, system);
                            blockList.Add(section);

                            if (group.MainSc != null)
                            {
                                //applicability notes
                                var section2 = SectionHelpers.GetNoteListSection("SCENARIO APPLICABILITY", group.MainSc.NoteList, group.MainSc);
                                blockList.Add(section2);
                            }

                            //Get models in scenario group
                            GetRequiredModels(db, group, blockList);

                            // GetRequiredModels sets Cancel when the user chose not to continue;
                            // the loop then stops before this group is paged.
                            if (bkEventArgs.Cancel)
                            {
                                break;
                            }

                            //capacity scenario sections
                            var list3 = SectionHelpers.GetCapacityScenarioSections(group, args.FixedOptions);
                            blockList.AddRange(list3);

                            // Stability capacities get charts keyed by their pipe model in
                            // addition to the capacity sections above.
                            foreach (var capacity in group.StabilityList)
                            {
                                AddCharts(blockList, capacity, capacity.PipeModel);
                            }

                            //GET HEADER CALCULATION
                            GetHeaderModels(db, group, blockList, args);

                            //Get Models in group, not in sequence
                            GetOtherModels(db, group, blockList);

                            //Mixtures for capacities
                            //so we dont get double stream tables 
                            var capSc = group.CapScToGenerateStream;
                            hasScenarios = true;
                            // HasMixture is false only for header pipe models, so header
                            // capacities get no stream table. A null capSc counts as having a
                            // mixture and takes the else branch below.
                            if (HasMixture(capSc))
                            {
                                if (capSc != null)
                                {
                                    var mixtureName = db.GetDesc($"{capSc.Name}.scenario.i.Mixture", "");
                                    var mixture = ObjectCache.Get<Mixture>(mixtureName);
                                    try
                                    {
                                        // The stream table is added only when the mixture's
                                        // component count matches the capacity's mole fractions;
                                        // on a mismatch it is logged and skipped.
                                        if (mixture.MwList.Count != capSc.MoleFractions.Count)
                                        {

                                            Global.writeLog($"For capacity {capSc.Name}, the mixture {mixtureName}"
                                                  + $" has {mixture.MwList.Count} components, but capacity mole fraction only has"
                                                  + $" {capSc.MoleFractions.Count} components! - Scenario bypassed", true);
                                        }
                                        else
                                        {
                                            if (capSc != null)
                                            {
                                                blockList.Add(SectionHelpers.GetStreamSection(mixture, capSc.MoleFractions, "", "", ""));
                                                hasScenarios = true;
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Global.writeLog("Error - MWList count not equal to Molefraction count", true, e); 
                                    }
                                }
                                else
                                {
                                    // No capacity scenario is chosen for the stream: the main
                                    // scenario's calc object is checked instead. This branch adds
                                    // no stream block but turns off bShowReliefStreamData for the
                                    // group.
                                    try
                                    {
                                        var calcObj = group.MainSc.CalcObj;
                                        if (calcObj != null)
                                        {
                                            var mixtureName = db.GetDesc($"{calcObj.Name}.scenario.i.Mixture", "");
                                            var mixture = ObjectCache.Get<Mixture>(mixtureName);

                                            // Strips the "scenario." prefix from the calc object
                                            // key, e.g. "scenario.pipeg" becomes "pipeg", giving
                                            // the mole fraction key
                                            // "{Name}.scenario.pipeg.i.mfrac".
                                            string cKey = calcObj.Key.Substring("scenario.".Length);
                                            List<double> mFractList = null;
                                            // Steam is a single pure component, so its mole
                                            // fraction list is fixed to one entry of 1.
                                            if (cKey == "apisteam")
                                            {
                                                mFractList = new List<double>() { 1 };
                                            }
                                            else
                                            {
                                                var listKey = $"{calcObj.Name}.scenario.{cKey}.i.mfrac";
                                                if (db.HasArray(listKey))
                                                {
                                                    mFractList = db.GetList(listKey);
                                                }
                                            }
                                            // The count check is only made when a mole fraction
                                            // list was found; a missing array skips it.
                                            if ((mFractList != null) && (mixture.MwList.Count != mFractList.Count))
                                            {
                                                Global.writeLog($"For capacity {calcObj.Name}, the mixture {mixtureName}"
                                                      + $" has {mixture.MwList.Count} components, but capacity mole fraction only has"
                                                      + $" {mFractList.Count} components! - Scenario bypassed", true);
                                            }
                                            group.bShowReliefStreamData = false;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Global.writeLog($"Error in Worker.cs / GenerateCalcPages() Level 1", true, e);
                                        // An error here skips paging for this group only, unlike
                                        // errors reaching the outer catch.
                                        continue;
                                    }
                                }
                            }

                            if (hasScenarios)
                            {
                                CheckPageWrap(blockList, group, list);
                            }
                        }
                    }
                }
                else
                {
                    Global.writeLog("\n\n**NOTE ** Scenario Group List is empty\n\n", false, null);
                }
            }
            catch (Exception e)
            {
                // The outer catch logs the failure and ends processing for all remaining groups.
                string msg = $"Error in Worker.cs / GenerateCalcPages() Level 2" +
                    $"\nMessage = {e.Message}";
                Global.writeLog(msg, true, e);
            }
        }

        /// <summary>
        /// Returns false only for the header pipe models header2p, headerl and headerg; any other
        /// model, or a null capacity, returns true.
        /// </summary>
        public bool HasMixture(CapacityScenario capacity)
        {
            bool ret = true;
            if (capacity != null)
            {
                if ((capacity.PipeModel == "header2p") ||
                    (capacity.PipeModel == "headerl") ||
                    (capacity.PipeModel == "headerg"))
                {
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Packs blocks into single A4 pages: each block is added to the current document and the
        /// document is re-paginated. When it spills past one page, the block is taken back, the
        /// current document is emitted as a Calc page and a new document is started with that
        /// block. A block that by itself exceeds a page stays in one document that paginates to
        /// several pages. After the calc pages, fault tree diagrams are added when that report type
        /// is selected.
        /// </summary>
        public void CheckPageWrap(List<Block> blockList, ScenarioGroup group, List<PageWrapper> list)
        {
            int num = 0;
            FlowDocument flowDoc = SectionHelpers.GetA4Doc();
            foreach (var block in blockList)
            {
                try
                {
                    // An exception from Add is swallowed; the page count below is still checked.
                    flowDoc.Blocks.Add(block);
                }             
                catch (Exception)
                {
                    
                }

                if (GetPageCount(flowDoc, group) > 1)
                {
                    flowDoc.Blocks.Remove(block);
                    list.Add(new PageWrapper(((IDocumentPaginatorSource)flowDoc).DocumentPaginator, group.ScName, PageWrapperType.Calc));
                    flowDoc = SectionHelpers.GetA4Doc();
                    flowDoc.Blocks.Add(block);
                }
                num++;
            }
            // The last, partly filled document is always emitted, so a group yields at least one
            // page, even with an empty block list.
            list.Add(new PageWrapper(((IDocumentPaginatorSource)flowDoc).DocumentPaginator, group.ScName, PageWrapperType.Calc));

            // Fault tree pages go to the shared pageWrapperList, not to the list parameter that
            // receives the calc pages.
            if (args.ReportTypes.HasFlag(ReportTypeEnum.FaultTree))
            {
                FaultTreeGraphHelper helper = new FaultTreeGraphHelper(group);
                var dList = helper.GenerateReports();
                int count = 1;
                // As with isometrics, the " - n" numbering is applied only when there is more than
                // one diagram; a single diagram gets an empty description.
                bool bHasSeq = dList.Count > 1;

                PageManager pm = new PageManager();
                foreach (var item in dList)
                {
                    DocumentPaginator paginator = item.Item1;
                    double pageWidth = item.Item2 * Constants.INCH_TO_96_DPI;
                    double pageHeight = item.Item3 * Constants.INCH_TO_96_DPI;

                    string pgDescr;
                    pgDescr = $"";
                    if (bHasSeq)
                    {
                        pgDescr += $" - {count++}";
                    }

                    // Each page is filed under its own description, so with several diagrams every
                    // page has a distinct key.
                    pm.AddPage(pgDescr, PageWrapperType.VisionPID, new PageWrapper(paginator, new Size(pageWidth, pageHeight), Constants.Margin_Half, pgDescr, PageWrapperType.Calc));
                }

                foreach (var item in pm.GetPages())
                {
                    pageWrapperList.Add(item);
                }

            }

        }

        /// <summary>
        /// gets number of pages in a datasheet
        /// </summary>
        /// <param name="flowDoc"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public int GetPageCount(FlowDocument flowDoc, ScenarioGroup group)
        {
            // The count comes from the wrapper's paginator after SetPage, so it matches the layout
            // the calc pages are emitted with.
            PageWrapper wrap = new PageWrapper(((IDocumentPaginatorSource)flowDoc).DocumentPaginator, group.ScName, PageWrapperType.Calc);
            wrap.SetPage();
            wrap.Paginator.ComputePageCount();
            return wrap.Paginator.PageCount;
        }

        /// <summary>
        /// gets model in required scenariogroup
        /// </summary>
        /// <param name="group"></param>
        /// <param name="modelKeyList"></param>
        /// <param name="scNameList"></param>
        public void GetModelsInGroup(ScenarioGroup group, List<string> modelKeyList, List<string> scNameList)
        {
            // Fills two parallel lists: modelKeyList[i] is a unique model key and scNameList[i]
            // the name of the first scenario or capacity that used it. Keys already in
            // modelKeyList from the caller are not added again.
            foreach (var sc in group.GetRequiredScenarios())
            {
                foreach (var model in sc.ModelList)
                {
                    if (!modelKeyList.Contains(model.ModelKey))
                    {
                        modelKeyList.Add(model.ModelKey);
                        scNameList.Add(sc.Name);
                    }
                }
            }

            // Capacity, spare capacity and stability entries contribute their pipe model key after
            // the required scenarios' models, and other scenarios' models come last.
            foreach (var cap in group.CapList)
            {
                if (!modelKeyList.Contains(cap.PipeModel))
                {
                    modelKeyList.Add(cap.PipeModel);
                    scNameList.Add(cap.Name);
                }
            }

            foreach (var cap in group.SpareCapList)
            {
                if (!modelKeyList.Contains(cap.PipeModel))
                {
                    modelKeyList.Add(cap.PipeModel);
                    scNameList.Add(cap.Name);
                }
            }

            foreach (var cap in group.StabilityList)
            {
                if (!modelKeyList.Contains(cap.PipeModel))
                {
                    modelKeyList.Add(cap.PipeModel);
                    scNameList.Add(cap.Name);
                }
            }

            foreach (var sc in group.GetOtherScenarios())
            {
                foreach (var model in sc.ModelList)
                {
                    if (!modelKeyList.Contains(model.ModelKey))
                    {
                        modelKeyList.Add(model.ModelKey);
                        scNameList.Add(sc.Name);
                    }
                }
            }

            // Joins the method names with "; " between them, e.g. three keys give "A; B; C".
            var sb = new StringBuilder();
            for (int i = 0; i < modelKeyList.Count; i++)
            {
                string key = modelKeyList[i];
                string name = Constants.GetMethodName(scNameList[i], key);
                if (sb.Length != 0)
                {
                    sb.Append("; ");
                }

                sb.Append($"{name}");
            }
        }

        /// <summary>
        /// gets models in required scenariogroup
        /// </summary>
        /// <param name="db"></param>
        /// <param name="group"></param>
        /// <param name="blockList"></param>
        private void GetRequiredModels(DBManager db, ScenarioGroup group, List<Block> blockList)
        {
            // Adds the blocks for each required scenario/model pair: notes, the model's XAML calc
            // section, a noise summary, charts and, if the user continues, mixture, piping layout
            // and stream data sections. There is no catch here, so an ApplicationException for a
            // missing piping layout propagates to GenerateCalcPages.
            foreach (var item in group.GetRequiredScenarioAndModels())
            {
                Scenario sc = item.Item1;
                ScModel model = item.Item2;

                bool isSupport = model.IsSupport;
                string modelName = Constants.GetMethodName(sc.Name, model.ModelKey);

                // FGasObj models get no model notes section.
                if (model.CalcObj is FGasObj == false)
                {
                    blockList.Add(SectionHelpers.GetCalcModelNotesSection(sc, model));
                }

                // The calc object names its XAML document, which is loaded as the embedded
                // resource "Calculations.{name}" and then bound to the calc object's values by
                // WireSection.
                string xamlFile = model.CalcObj.GetDocName();
                var section = XamlHelper.Load<Section>($@"Calculations.{xamlFile}");
                if (isSupport)
                {
                    SectionHelpers.SetSectionTitle(section, $"{modelName} (SUPPORT) INFORMATION");
                }
                // Support models have their section title replaced first, e.g. "{modelName}
                // (SUPPORT) INFORMATION".
                model.CalcObj.WireSection(section);

                var dictKeyValue = new Dictionary<string, string> { };
                model.CalcObj.GetPageValues(dictKeyValue);

                blockList.Add(section);

                // The noise summary is keyed by "{scenario}.scenario.{modelKey}"; it is added only
                // when the helper returns a section.
                var section2 = new NoiseSummarySection($"{sc.Name}.scenario.{model.ModelKey}", null);
                if (section2 != null)
                {
                    var helper = new NoiseSummarySectionHelper(section2);
                    var section3 = helper.CreateReport(sc, model);
                    if (section3 != null)
                    {
                        blockList.Add(section3);
                    }
                }

                AddCharts(blockList, sc, model);

                // AddCharts runs first; when bUserContinue is false afterwards, the mixture and
                // layout sections are skipped and Cancel is set to stop the group loop.
                if (calnoVio.Report.Reports.Charts.Common.ChartConstants.bUserContinue)
                {
                    if (model.ModelKey == "qszfirev")
                    {
                        string desc = "Initial Vessel Liquid Inventory Data";
                        AddMixtureSection(db, blockList, sc, model, desc, null);
                    }

                    if ((model.ModelKey == "api2000") && !isSupport) //Not for API-Steam
                    {
                        string desc = "Vessel Contents Composition";
                        AddMixtureSection(db, blockList, sc, model, desc, null);
                    }

                    // Pipe models must have a piping layout stored under
                    // "{scenario}.scenario.{modelKey}.i.Piping"; without one an
                    // ApplicationException is thrown.
                    if ((model.ModelKey == "pipe2p") || (model.ModelKey == "pipel") || (model.ModelKey == "pipeg"))
                    {
                        string piName = $"{sc.Name}.scenario.{model.ModelKey}.i.Piping";
                        Piping piping = db.GetDesc(piName, "").Get<Piping>();

                        if (piping == null)
                        {
                            throw new ApplicationException($"The scenario {sc.Name}, model {model.ModelKey}, has no piping layout!");
                        }
                        string desc;
                        if (!isSupport)
                        {
                            desc = $"{modelName} PIPING LAYOUT ({piping.Name})";
                        }
                        else
                        {
                            desc = $"{modelName} (SUPPORT) PIPING LAYOUT ({piping.Name})";
                        }

                        Section section4 = CalcPidSectionHelper.GetSection(desc, piping);
                        blockList.Add(section4);


                    }

                    // Every required model except apisteam gets a stream data table.
                    if (model.ModelKey != "apisteam")
                    {
                        string desc3 = $"{modelName} STREAM DATA";
                        string listKey = null;

                        // For qszfirev the mole fractions come from the nested apigrv key; other
                        // models pass null.
                        if (model.ModelKey == "qszfirev")
                        {
                            listKey = $"{sc.Name}.scenario.qszfirev.apigrv.i.mfrac";
                        }

                        AddMixtureSection(db, blockList, sc, model, desc3, listKey);
                    }
                }
                else
                {
                    bkEventArgs.Cancel = true;
                }
            }
        }

        /// <summary>    
        /// get models NOT in required scenariogroup
        /// </summary>
        /// <param name="db"></param>
        /// <param name="group"></param>
        /// <param name="blockList"></param>
        private void GetOtherModels(DBManager db, ScenarioGroup group, List<Block> blockList)
        {
            // Other models go through AddModel, which catches and logs its own exceptions, so one
            // failing model here is skipped without stopping the group.
            foreach (var item in group.GetOtherScenarioAndModels())
            {
                Scenario sc = item.Item1;
                ScModel model = item.Item2;

                bool isSupport = model.IsSupport;
                string modelName = Constants.GetMethodName(sc.Name, model.ModelKey);

                AddModel(db, sc, model, modelName, blockList, isSupport);
            }
        }

        /// <summary>
        /// Appends one model's blocks like GetRequiredModels but without the noise summary. A
        /// stream table is added only for support models other than apisteam. Exceptions, including
        /// a missing piping layout, are logged here and the model's remaining blocks are skipped;
        /// blocks already added stay in blockList.
        /// </summary>
        public void AddModel(DBManager db, Scenario sc, ScModel scModel, string modelName, List<Block> blockList, bool isSupport)
        {
            string info = string.Empty;
            try
            {
                if (scModel.CalcObj is FGasObj == false)
                {
                    blockList.Add(SectionHelpers.GetCalcModelNotesSection(sc, scModel));
                }

                string xamlFile = scModel.CalcObj.GetDocName();

                var section = XamlHelper.Load<Section>($@"Calculations.{xamlFile}");
                if (isSupport)
                {
                    SectionHelpers.SetSectionTitle(section, $"{modelName} (SUPPORT) INFORMATION");
                }

                scModel.CalcObj.WireSection(section);
  
                blockList.Add(section);
                AddCharts(blockList, sc, scModel);

                if (calnoVio.Report.Reports.Charts.Common.ChartConstants.bUserContinue)
                {
                    if (scModel.ModelKey == "qszfirev")
                    {
                        string desc = "Initial Vessel Liquid Inventory Data";
                        AddMixtureSection(db, blockList, sc, scModel, desc, null);
                    }

                    if ((scModel.ModelKey == "api2000") && !isSupport) //Not for API-Steam
                    {
                        string desc = "Vessel Contents Composition";
                        AddMixtureSection(db, blockList, sc, scModel, desc, null);
                    }

                    if ((scModel.ModelKey == "pipe2p") || (scModel.ModelKey == "pipel") || (scModel.ModelKey == "pipeg"))
                    {
                        string piName = $"{sc.Name}.scenario.{scModel.ModelKey}.i.Piping";
                        Piping piping = db.GetDesc(piName, "").Get<Piping>();

                        if (piping == null)
                        {
                            throw new ApplicationException($"The scenario {sc.Name}, model {scModel.ModelKey}, has no piping layout!");
                        }
                        string desc;
                        if (!isSupport)
                        {
                            desc = $"{modelName} PIPING LAYOUT ({piping.Name})";
                        }
                        else
                        {
                            desc = $"{modelName} (SUPPORT) PIPING LAYOUT ({piping.Name})";
                        }

                        Section section4 = CalcPidSectionHelper.GetSection(desc, piping);
                        blockList.Add(section4);
                    }

                    if (isSupport && scModel.ModelKey != "apisteam")
                    {
                        string desc = $"{modelName} (SUPPORT) STREAM DATA";
                        string listKey = null;

                        if (scModel.ModelKey == "qszfirev")
                        {
                            listKey = $"{sc.Name}.scenario.qszfirev.apigrv.i.mfrac";
                        }
                        // The stream table is titled with modelName.
                        AddMixtureSection(db, blockList, sc, scModel, modelName, listKey);
                    }
                }
                else
                {
                    bkEventArgs.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // The log text carries extra detail only when CalcObj is null; otherwise an empty
                // message is logged with the exception.
                if (scModel.CalcObj == null)
                {
                    info = $"CalcObj is null in model {scModel.Name}\nMsg = {ex.Message}";

                }
                Global.writeLog(info, false, ex);
            }
        }
    }
}

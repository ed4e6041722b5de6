/*
 * Builds the second cover sheet of a relief-system report as a WPF FlowDocument loaded from a XAML
 * template, and can also return the same per-device figures as a DataTable. GenerateReport and
 * GetCapacity each load the template, save four template rows as XAML strings, clear them, and
 * call FillDataTable, which sends each scenario group to FillGroup, FillDynamicGroup or
 * FillRequiredOnlyRow. Rows are parsed from those strings, filled through @-placeholders, coloured
 * red where required values exceed capacity or area, and appended through AddText. Templates,
 * target row group, derated suffix and dtData are instance fields, so an entry method must run
 * first.
 */
using calnoVio.ioUnit;
using calnoVio.Report.Model;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Reports;
using calnoVio.Report.Reports.Others;
using calnoVio.Report.Tools;
using log4net;
using calnoVio.ReportCommon;
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Documents;
using System.Windows.Markup;

using calnoVio.Report.Common;

namespace calnoVio.Report.Reports.CoverSheets
{
    public class CoverSheetHelperII
    {
        #region Fields
        /// <summary>
        /// Unit system name pushed into both UnitManager.Instance and UnitTool at every entry point
        /// and again in FillDataTable and FillGroup, so all conversions in this class use the same
        /// system whatever a caller set before.
        /// </summary>
        public const string modelUnitSystem = "flow";

        /// <summary>
        /// Document built by the last call to GenerateReport or GetCapacity; every Fill and Remove
        /// method reads and edits this instance, so none of them can be used before one of those
        /// two calls.
        /// </summary>
        private FlowDocument flowDoc;
        private ScSystem system;
        /// <summary>
        /// Row group that receives the data rows; it starts empty once the templates have been
        /// saved from it and cleared.
        /// </summary>
        private TableRowGroup trgData;
        /// <summary>
        /// Named total row looked up in the template before the rows are cleared; FillGroup removes
        /// this object from trgData before writing each spare row.
        /// </summary>
        private TableRow trgTotal;
        /// <summary>
        /// XAML text of the template rows: the plain data row, the highlighted governing-scenario
        /// row, their versions without the leading name cell, and the total row. Each data row is a
        /// fresh XamlReader.Parse of one of these strings.
        /// </summary>
        private string rowTemp, rowTempNoName, governingTemp, governingTempNoName, rowTotalTemp;

        /// <summary>
        /// Fourth template row kept as the object itself and added as it is when no data row gets
        /// written.
        /// </summary>
        private TableRow noneRowData;

        private bool _includeDerated;
        /// <summary>
        /// Suffix appended to element names: "_derated" when derated data is requested, otherwise
        /// empty. GetCapacity does not set it, so it keeps the value from an earlier GenerateReport
        /// on the same instance.
        /// </summary>
        string derated = "";

        /// <summary>
        /// Title and section number handed to the page-break check after each added row.
        /// </summary>
        private string strTitle;
        private int iSecNum;
        private int systemNum;

        private List<PageWrapper> pageWrapperList;

        /// <summary>
        /// Table selectors passed to AddText: COMMENTS for the comment rows, CALCULATIONS for data,
        /// total and stability rows.
        /// </summary>
        private const int COMMENTS = 0;
        private const int CALCULATIONS = 1;
        private CheckPageBreak chkPageBrk = new CheckPageBreak();
        /// <summary>
        /// Stays null on the report path unless GetCapacity has run on this instance; while it is
        /// non-null every Fill method also writes a DataRow, always into the last row of this
        /// table.
        /// </summary>
        DataTable dtData;

        #endregion


        /// <summary>
        /// Returns the fixed unit-system name used by this class.
        /// </summary>
        public string theUnitSystem() { return modelUnitSystem; }

        /// <summary>
        /// Generates the cover sheet II report
        /// </summary>
        /// <param name="system">The system</param>
        /// <param name="systemNum">The system number</param>
        /// <param name="systemCount">The total system count</param>
        /// <param name="strTitle">title for page break</param>
        /// <param name="iSecNum">page break integer</param>
        /// <param name="includeDerated">Flag for if derated data should be included</param>
        public DocumentPaginator GenerateReport(
        ScSystem system, int systemNum, int systemCount, string strTitle, int iSecNum, ref List<PageWrapper> pageWrapperList, bool includeDerated, 
            bool excludeTolerance)
        {
            // The unit system is set before the try block so it stays in effect even if building
            // the document fails part way.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            // Any exception inside this block is caught below and dropped, so the caller still
            // gets a paginator for the document as built up to the failure.
            try
            {
                _includeDerated = includeDerated;
                derated = includeDerated ? "_derated" : "";

                this.strTitle = strTitle;
                this.iSecNum = iSecNum;
                this.systemNum = systemNum;
                this.pageWrapperList = pageWrapperList;

                // Each call loads a fresh copy of the template, replacing any document left from a
                // previous call on this instance.
                flowDoc = XamlHelper.Load("CoverSheets.CoverSheetII");
                this.system = system;
                TableRow tmp;
                Table tbl = flowDoc.Blocks.FirstBlock as Table;

                // Placeholders in the header table: for system 2 of 5, @N1 becomes "2" and @N2
                // becomes "5".
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("@N1", systemNum.ToString());
                dict.Add("@N2", systemCount.ToString());
                ObjectHelper.WireDict(tbl, dict);

                ImageHelper.AddMainLogoToCell(XamlHelper.GetElementByName<TableCell>(tbl, "logoCell"));

                //fill in system name
                FillCommentsTable();

                // Excluding tolerance drops the message section from the document entirely rather
                // than clearing its rows.
                if (excludeTolerance)
                {
                    Section accur_sec = flowDoc.FindName("sec_msg") as Section;
                    flowDoc.Blocks.Remove(accur_sec);
                }

                // The template holds both a plain and a derated data section and only one
                // survives: with includeDerated true the plain "sec_data" is removed and
                // "sec_data_derated" is kept, and with false the reverse.
                Section sec = flowDoc.FindName(includeDerated ? "sec_data" : "sec_data_derated") as Section;
                flowDoc.Blocks.Remove(sec);

                // The same suffix now resolves the kept section, its header row group (filled with
                // unit labels by WireUnit), its data row group and its total row.
                sec = XamlHelper.GetTopBlock<Section>(flowDoc, "sec_data" + derated);
                ObjectHelper.WireUnit(XamlHelper.GetTrg(sec, "trg_data_header" + derated));

                trgData = XamlHelper.GetTrg(sec, "trg_data" + derated);
                trgTotal = XamlHelper.GetElementByName<TableRow>(trgData, "trg_total" + derated);

                // Templates must be saved before the rows are cleared. The row is saved once
                // whole, then again after its first cell is removed, giving the no-name version
                // used for the second and later rows of a group whose name cell spans downward.
                tmp = trgData.Rows[0];
                rowTemp = XamlWriter.Save(tmp);

                tmp.Cells.RemoveAt(0);  //remove scenario name cell
                rowTempNoName = XamlWriter.Save(tmp);

                TableRow row2 = trgData.Rows[1];
                governingTemp = XamlWriter.Save(row2);

                row2.Cells.RemoveAt(0);  //remove scenario name cell
                governingTempNoName = XamlWriter.Save(row2);

                TableRow row3 = trgData.Rows[2];
                rowTotalTemp = XamlWriter.Save(row3);

                // Indexes 0 to 3 fix the template layout this code expects: data row, governing
                // row, total row, and the "none" row.
                noneRowData = trgData.Rows[3];

                // The group is emptied so FillDataTable appends only generated rows; FillDataTable
                // needs the templates saved above.
                trgData.Rows.Clear();
                FillDataTable();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }

            return ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;

        }

        /// <summary>
        /// Builds the same rows as GenerateReport but returns them as a DataTable with one row per
        /// written device line, keeping SI values where the report shows converted strings; the
        /// first column names the scenario and the "Red" columns hold the flags used for colouring.
        /// </summary>
        internal DataTable GetCapacity(ScSystem system, int systemNum, int systemCount, string v1, int relief_System_Summary, ref List<PageWrapper> pageWrapperList, bool v2)
        {

            flowDoc = XamlHelper.Load("CoverSheets.CoverSheetII");
            // Creating dtData here is what switches the Fill methods to also record DataRows; the
            // field keeps this table afterwards, so later calls on the same instance keep writing
            // into it.
            dtData = new DataTable();
            dtData.Columns.Add("Scenario");
            dtData.Columns.Add("Highlighted", typeof(bool));
            dtData.Columns.Add("PRDName");
            dtData.Columns.Add("VaporQuality");
            dtData.Columns.Add("Rate");
            dtData.Columns.Add("RateRed");
            dtData.Columns.Add("Capacity");
            dtData.Columns.Add("RequiredArea");
            dtData.Columns.Add("RequiredAreaRed");
            dtData.Columns.Add("ActualArea");
            dtData.Columns.Add("InletPLoss");
            dtData.Columns.Add("InletPLossRed");
            dtData.Columns.Add("Backpressure");
            dtData.Columns.Add("BackpressureRed");

            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            // Rounding to 0.5 steps is forced for this path. GenerateReport leaves the current
            // accuracy setting unchanged.
            NumberHelper.Accuracy = AccuracyEnum.Pt5Inc;

            try
            {
                // Unlike GenerateReport, this path sets no derated suffix, removes no sections,
                // fills no comments and sets the title to empty before rows are added.
                this.system = system;
                strTitle = "";
                iSecNum = iSecNum;
                this.systemNum = systemNum;
                this.pageWrapperList = pageWrapperList;

                // From here on the template handling matches GenerateReport: find the data section
                // by the current suffix, save the four template rows, clear the group and fill it.
                Section sec = XamlHelper.GetTopBlock<Section>(flowDoc, "sec_data" + derated);
                ObjectHelper.WireUnit(XamlHelper.GetTrg(sec, "trg_data_header" + derated));

                trgData = XamlHelper.GetTrg(sec, "trg_data" + derated);
                trgTotal = XamlHelper.GetElementByName<TableRow>(trgData, "trg_total" + derated);

                TableRow tmp = trgData.Rows[0];
                rowTemp = XamlWriter.Save(tmp);

                tmp.Cells.RemoveAt(0);  //remove scenario name cell
                rowTempNoName = XamlWriter.Save(tmp);

                TableRow row2 = trgData.Rows[1];
                governingTemp = XamlWriter.Save(row2);

                row2.Cells.RemoveAt(0);  //remove scenario name cell
                governingTempNoName = XamlWriter.Save(row2);

                TableRow row3 = trgData.Rows[2];
                rowTotalTemp = XamlWriter.Save(row3);

                noneRowData = trgData.Rows[3];

                trgData.Rows.Clear();
                FillDataTable();
            }
            catch (Exception ex)
            {
                // Exceptions are dropped here too, so a partly filled table is returned when a
                // step fails.
                string msg = ex.Message;
            }

            return dtData;

        }

        /// <summary>
        /// Writes the system name into the title row and one numbered row per system comment, each
        /// parsed from the saved first row of the comments group; three comments give rows numbered
        /// 1, 2 and 3.
        /// </summary>
        private void FillCommentsTable()
        {
            Section sec = XamlHelper.GetTopBlock<Section>(flowDoc, "sec_comments");
             
            TableRowGroup trg1 = XamlHelper.GetTrg(sec, "trg_sysTitle");
            TableRow newRow = trg1.Rows[0];

            TableCell cell = newRow.Cells[0];
            Paragraph para = cell.Blocks.FirstBlock as Paragraph;
            Run run = para.Inlines.FirstInline as Run;
            run.Text = system.Name;
   
            TableRowGroup trg2 = XamlHelper.GetTrg(sec, "trg_comments");
            // The first comment row is kept only as XAML text and the group is cleared, so with no
            // comments the group is left with no rows.
            string strTemplate = XamlWriter.Save(trg2.Rows[0]);
            trg2.Rows.Clear();

            List<string> lstComment = system.GetCommentForAll();
            int iRev = 1;
            foreach (String s in lstComment)
            {
                TableRow rowTemplate = XamlReader.Parse(strTemplate) as TableRow;

                cell = rowTemplate.Cells[0];
                para = cell.Blocks.FirstBlock as Paragraph;
                run = para.Inlines.FirstInline as Run;
                run.Text = (iRev++).ToString() + "";

                cell = rowTemplate.Cells[1];
                para = cell.Blocks.FirstBlock as Paragraph;
                run = para.Inlines.FirstInline as Run;
                run.Text = s;

                // When AddText reports true, the section, title row and comment template are
                // looked up again in the current document, the title is rewritten, and the row
                // just built becomes the only row of the emptied comment group.
                if (AddText(ref trg2, ref rowTemplate, COMMENTS))
                {
                    sec = XamlHelper.GetTopBlock<Section>(flowDoc, "sec_comments");

                    trg1 = XamlHelper.GetTrg(sec, "trg_sysTitle");
                    newRow = trg1.Rows[0];

                    cell = newRow.Cells[0];
                    para = cell.Blocks.FirstBlock as Paragraph;
                    run = para.Inlines.FirstInline as Run;
                    run.Text = system.Name;

                    trg2 = XamlHelper.GetTrg(sec, "trg_comments");
                    strTemplate = XamlWriter.Save(trg2.Rows[0]);
                    trg2.Rows.Clear();
                    trg2.Rows.Add(rowTemplate);
                }

            }

        }

        /// <summary>
        /// Fills the data rows for all scenario groups and then the unsolved-piping warning table.
        /// The warning list starts empty, gets its heading line when the first reported group is
        /// reached, and then one tab-indented name per unsolved layout.
        /// </summary>
        private void FillDataTable()
        {
            List<string> lstWarnPipe = new List<string>();

            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            // A system with no scenario groups gets only the "none" row and an empty warning
            // table.
            if (system.ScenarioGroupList.Count == 0)
            {
                AddText(ref trgData, ref noneRowData, CALCULATIONS);
                FillWarnPipeScenarioTable(lstWarnPipe);
                return;
            }

            //fill data grid
            foreach (ScenarioGroup group in system.ScenarioGroupList)
            {
                //Don't report deflag scenarios
                if (Constants.IsDeflagrationScenario(group.ScName)) continue;

                // A failure while filling a group removes the comments, both data sections and the
                // message section from the document and logs the group name; rows already added
                // stay in the document, and the loop continues with the next group.
                try
                {
                    if (group.MainSc != null && group.MainSc.CalcObj != null)
                    {
                        string docName = group.MainSc.CalcObj.GetDocName();
                    }
                    FillGroup(group);
                }
                catch (Exception ex)
                {
                    //report an unsolved system scenario by removing comments, data sections of coversheet
                    Section sec = XamlHelper.GetElementByName<Section>(flowDoc, "sec_comments");
                    if (sec != null)
                        flowDoc.Blocks.Remove(sec);
                    sec = XamlHelper.GetElementByName<Section>(flowDoc, "sec_data");
                    if (sec != null)
                        flowDoc.Blocks.Remove(sec);
                    sec = XamlHelper.GetElementByName<Section>(flowDoc, "sec_data_derated");
                    if (sec != null)
                        flowDoc.Blocks.Remove(sec);
                    sec = XamlHelper.GetElementByName<Section>(flowDoc, "sec_msg");
                    if (sec != null)
                        flowDoc.Blocks.Remove(sec);

                    Helpers.Global.writeLog(string.Format("Main Scenario in group {0} is null - Scenario may not have a Required model.", group.ScName), true, null);
                    String msg = ex.Message;
                }

                // The heading is added only once, so a list of count 1 means no unsolved layouts
                // were found; FillWarnPipeScenarioTable relies on that.
                if (lstWarnPipe.Count == 0)
                {
                    lstWarnPipe.Add("**Warning ** The Following Piping Layout(s) in the following Scenarios are NOT Solved");
                }

                // All four capacity and stability lists of the group are checked for unsolved
                // layouts, so one scenario listed in several lists appears once per list.
                foreach (CapacityScenario capSc in group.CapList)
                {
                    string strWarnPipe = GetIsPipeSolved(capSc);
                    if (!string.IsNullOrWhiteSpace(strWarnPipe))
                    {
                        lstWarnPipe.Add(strWarnPipe);
                    }
                }

                foreach (CapacityScenario capSc in group.CapSupportList)
                {
                    string strWarnPipe = GetIsPipeSolved(capSc);
                    if (!string.IsNullOrWhiteSpace(strWarnPipe))
                    {
                        lstWarnPipe.Add(strWarnPipe);
                    }
                }

                foreach (CapacityScenario capSc in group.StabilityList)
                {
                    string strWarnPipe = GetIsPipeSolved(capSc);
                    if (!string.IsNullOrWhiteSpace(strWarnPipe))
                    {
                        lstWarnPipe.Add(strWarnPipe);
                    }
                }

                foreach (CapacityScenario capSc in group.StabilitySupportList)
                {
                    string strWarnPipe = GetIsPipeSolved(capSc);
                    if (!string.IsNullOrWhiteSpace(strWarnPipe))
                    {
                        lstWarnPipe.Add(strWarnPipe);
                    }
                }
            }

            // Groups can all be skipped or produce nothing, so the "none" row is added whenever no
            // data row was written.
            if (trgData.Rows.Count == 0)
                AddText(ref trgData, ref noneRowData, CALCULATIONS);

            FillWarnPipeScenarioTable(lstWarnPipe);
        }

        /// <summary>
        /// Returns the scenario name prefixed by a tab when its layout is not solved, otherwise an
        /// empty string; an exception while reading the flag is treated as solved.
        /// </summary>
        private string GetIsPipeSolved(CapacityScenario capSc)
        {
            string strWarnPipe = string.Empty;

            try
            {
                if( !capSc.LayoutSolved )
                {
                    strWarnPipe = string.Format("\t{0}", capSc.Name);
                }
            }
            catch (Exception)
            {
            }

            return strWarnPipe;
        }

        /// <summary>
        /// Writes the rows for one scenario group. Dynamic objects with more than one piping go to
        /// FillDynamicGroup; groups with no capacity or spare scenarios get a single required-only
        /// row; otherwise one row per applicable capacity scenario is written, then a total row
        /// when more than one was written, then one row per spare scenario. Red colouring of spare
        /// rows is applied at the end of the method.
        /// </summary>
        private void FillGroup(ScenarioGroup group3)
        {
            int counter = 0;

            // Running sums in display units (after UnitTool conversion), used only for the total
            // row; the spare loop adds its capacities and areas too, but after the total row has
            // been written.
            double reqRateSum = 0.0;
            double capacityRateSum = 0.0;
            double deratedRateSum = 0.0;
            double reqAreaSum = 0.0;
            double actualAreaSum = 0.0;
            double rate = 0.0;

            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            // Only applicable capacity scenarios produce rows, so appCapCount and not capCount
            // decides whether the name cell spans and a total row follows.
            int capCount = group3.CapList.Count;
            int appCapCount = 0;
            foreach (CapacityScenario c in group3.CapList)
                if (!c.IsNotApp) appCapCount++;
            int spareCapCount = group3.SpareCapList.Count;

            List<TurnRedData> redList = new List<TurnRedData>();

            if (group3.MainSc != null && group3.MainSc.CalcObj != null
                && group3.MainSc.CalcObj is DynamicBaseObj
                && (group3.MainSc.CalcObj as DynamicBaseObj).PipingCount > 1)
            {
                DynamicBaseObj mainObj = group3.MainSc.CalcObj as DynamicBaseObj;
                FillDynamicGroup(group3, mainObj);

            }
            else
            {
                if (capCount == 0 && spareCapCount == 0)
                {
                    FillRequiredOnlyRow(group3);
                }
                else
                {
                    // The governing scenario of the system is drawn with the highlighted template
                    // pair; every other group uses the plain pair.
                    bool highlightText = group3.MainSc != null && group3.MainSc == system.GoverningScenario;

                    string strTemplate = highlightText ? governingTemp : rowTemp;
                    string strTemplateNoName = highlightText ? governingTempNoName : rowTempNoName;


                    int rowCount = 0;


                    foreach (CapacityScenario capSc in group3.CapList)
                    {
                        // Placeholder values for this row, and per-placeholder red flags applied
                        // to the cells tagged with the same key after parsing.
                        Dictionary<string, string> dict = new Dictionary<string, string>();
                        Dictionary<string, bool> redDict = new Dictionary<string, bool>();


                        // #1897 Skip row if scenario is not applicable.
                        if (capSc.IsNotApp)
                        {
                            continue;
                        }

                        // The DataRow is added before FillVaporQuality and the other writes,
                        // because they all fill the last row of dtData.
                        if (dtData != null)
                        {
                            DataRow dr = dtData.NewRow();
                            dr["Scenario"] = group3.ScName;
                            dr["Highlighted"] = highlightText;
                            dtData.Rows.Add(dr);
                        }

                        FillVaporQuality(dict, capSc);

                        IReliefDevice prd = capSc.ReliefDevice;

                        dict.Add("@ScName", group3.ScName);

                        DivQuantity reqRate = null;
                        DivQuantity capRate = null;
                        Quantity reqArea = null;
                        Quantity actArea = null;

                        if (prd != null)
                        {
                            PRV prv = prd as PRV;
                            // Piping and low-pressure vents are grouped with rupture disks below:
                            // they show "NA" for inlet loss and backpressure and get the 0.90
                            // factor in the derated total.
                            bool isPipeOrLPV = prd is Piping || (prv != null && prv.IsLowPressureVent);
                            bool rdCheck = prd is RD;

                            if (dtData != null)
                                dtData.Rows[dtData.Rows.Count - 1]["PrdName"] = prd.Name;

                            dict.Add("@PrdName", prd.Name);

                            actArea = capSc.ActualArea;
                            // Area is shown and summed in display units, while dtData keeps the SI
                            // value.
                            double tmp = UnitTool.ToArea(actArea.SiVal);
                            dict.Add("@ActualArea", StringHelper.ToAreaString(tmp));

                            if (dtData != null)
                                dtData.Rows[dtData.Rows.Count - 1]["ActualArea"] = actArea.SiVal;

                            actualAreaSum += tmp;

                            double ratio = 1.0;

                            try
                            {
                                // A missing main scenario or required flow rate shows "N/A" for
                                // the rate and leaves ratio at 1.0.
                                if (group3.MainSc == null || group3.MainSc.RequiredFlowRate == null)
                                {
                                    dict.Add("@Rate", "N/A");

                                    if (dtData != null)
                                        dtData.Rows[dtData.Rows.Count - 1]["Rate"] = "N/A";
                                }
                                else
                                {
                                    // The group's required flow is split by area share: with
                                    // device areas 2 and 3 and a group total of 5, a required flow
                                    // of 1000 gives rates 400 and 600. The same ratio later scales
                                    // the required area.
                                    ratio = actArea.SiVal / group3.TotalAreaSi;
                                    reqRate = group3.MainSc.RequiredFlowRate * ratio;
                                    double tmp2 = UnitTool.ToMassPerTime(reqRate.SiVal);
                                    dict.Add("@Rate", StringHelper.ToRateString(tmp2));

                                    if (dtData != null)
                                        dtData.Rows[dtData.Rows.Count - 1]["Rate"] = reqRate.SiVal;

                                    reqRateSum += tmp2;
                                }
                            }
                            catch (Exception ex)
                            {
                                string msg = ex.Message;
                                dict.Add("@Rate", "N/A");

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["Rate"] = "N/A";
                            }

                            // rate is reset so a device without a valid capacity adds 0 to both
                            // capacity sums.
                            rate = 0.0;
                            capRate = capSc.CapObj.DeviceCapacity;

                            // A null or invalid device capacity shows an empty cell rather than a
                            // number.
                            if (capRate == null || capRate.NotValid)
                            {
                                dict.Add("@Capacity", "");

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["Capacity"] = "";
                            }
                            else
                            {
                                DivQuantity  capRate2 = capRate;
                                rate = UnitTool.ToMassPerTime(capRate2.SiVal);

                                dict.Add("@Capacity", StringHelper.ToRateString(rate));

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["Capacity"] = capRate2.SiVal;

                            }

                            capacityRateSum += rate;

                            // Rupture disks, piping and low-pressure vents count at 90% in the
                            // derated total: a capacity of 100 adds 100 to capacityRateSum and 90
                            // to deratedRateSum.
                            if (rdCheck || isPipeOrLPV) { deratedRateSum += rate * 0.90; }
                            else { deratedRateSum += rate; }

                            if (isPipeOrLPV || rdCheck)
                            {
                                dict.Add("@InletPLoss", "NA");
                                dict.Add("@Backpressure", "NA");
                                dict.Add("@DeratedCapacity", StringHelper.ToDeRatedString(rate));

                                if (dtData != null)
                                {
                                    DataRow dr = dtData.Rows[dtData.Rows.Count - 1];
                                    dr["InletPLoss"] = "NA";
                                    dr["Backpressure"] = "NA";
                                }
                            }
                            else
                            {
                                try
                                {
                                    // Inlet loss and backpressure are read from the linked
                                    // stability scenario when there is one, otherwise from this
                                    // capacity scenario.
                                    CapacityScenario stabilityScenario = (capSc.StabilityScenario == null) ?
                                        capSc : capSc.StabilityScenario;

                                    bool IsRed = false;
                                    double pLoss = 0;

                                    // Each call returns the display string and sets IsRed, which
                                    // is stored per key and in dtData before the next call reuses
                                    // the variable.
                                    string strCell = NumberHelper.GetInletPStr(stabilityScenario, prd, out IsRed, out pLoss);
                                    dict.Add("@InletPLoss", strCell);

                                    if (dtData != null)
                                    {
                                        DataRow dr = dtData.Rows[dtData.Rows.Count - 1];
                                        dr["InletPLoss"] = strCell;
                                        dr["InletPLossRed"] = IsRed;
                                    }

                                    redDict["@InletPLoss"] = IsRed;

                                    strCell = NumberHelper.GetBackPStr(stabilityScenario, prd, out IsRed, out pLoss, false);
                                    dict.Add("@Backpressure", strCell);
                                    redDict["@Backpressure"] = IsRed;

                                    dict.Add("@DeratedCapacity", StringHelper.ToRateString(rate));


                                    if (dtData != null)
                                    {
                                        DataRow dr = dtData.Rows[dtData.Rows.Count - 1];
                                        dr["Backpressure"] = strCell;
                                        dr["BackpressureRed"] = IsRed;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure here is dropped, which can leave the inlet-loss,
                                    // backpressure and derated-capacity placeholders without
                                    // values for this row.
                                    String msg = ex.Message;
                                }
                            }

                            if (group3.MainSc != null)
                            {
                                // Formatting the required area first lets an empty result stand
                                // for a value that cannot be shown; that case and a null area give
                                // an empty cell.
                                string requiredAreaVal = StringHelper.ToAreaString(group3.MainSc.RequiredArea, -1);

                                if (group3.MainSc == null
                                   || group3.MainSc.RequiredArea == null
                                   || requiredAreaVal == "")
                                {
                                    if (dtData != null)
                                        dtData.Rows[dtData.Rows.Count - 1]["RequiredArea"] = "";

                                    dict.Add("@RequiredArea", "");
                                }
                                else
                                {
                                    // Required area is scaled by the same area ratio as the rate,
                                    // so areas 2 and 3 out of 5 take 40% and 60% of it.
                                    reqArea = group3.MainSc.RequiredArea * ratio;
                                    double tmp3 = UnitTool.ToArea(reqArea.SiVal);

                                    dict.Add("@RequiredArea", StringHelper.ToAreaString(tmp3));

                                    if (dtData != null)
                                        dtData.Rows[dtData.Rows.Count - 1]["RequiredArea"] = reqArea.SiVal;

                                    reqAreaSum += tmp3;
                                }
                            }
                            else
                            {
                                dict.Add("@RequiredArea", "N/A");

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["RequiredArea"] = "";

                            }

                        }
                        else
                        {
                            // Without a relief device, the row uses the piping's minimum area and
                            // the group's full required rate and area, unscaled, and no sums are
                            // updated.
                            dict.Add("@PrdName", "");

                            if (dtData != null)
                                dtData.Rows[dtData.Rows.Count - 1]["PRDName"] = "";

                            actArea = capSc.Piping.MinArea;
                            string actAreaStr = StringHelper.ToAreaString(UnitTool.ToArea(actArea.SiVal));
                            dict.Add("@ActualArea", actAreaStr);

                            if (dtData != null)
                                dtData.Rows[dtData.Rows.Count - 1]["ActualArea"] = actArea.SiVal;

                            if (group3.MainSc == null)
                            {
                                dict.Add("@Rate", "");

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["Rate"] = "";
                            }
                            else
                            {
                                reqRate = group3.MainSc.RequiredFlowRate;
                                double tmp = UnitTool.ToMassPerTime(reqRate.SiVal);
                                dict.Add("@Rate", StringHelper.ToRateString(tmp));

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["Rate"] = reqRate.SiVal;
                            }

                            capRate = capSc.CapObj.DeviceCapacity;

                            if (capRate == null || capRate.NotValid)
                            {
                                dict.Add("@Capacity", "");

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["Capacity"] = "";
                            }
                            else
                            {
                                double tmp = UnitTool.ToMassPerTime(capRate.SiVal);
                                dict.Add("@Capacity", StringHelper.ToRateString(tmp));

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["Capacity"] = capRate.SiVal;
                            }

                            dict.Add("@InletPLoss", "NA");
                            dict.Add("@Backpressure", "NA");

                            if (dtData != null)
                            {
                                DataRow dr = dtData.Rows[dtData.Rows.Count - 1];
                                dr["InletPLoss"] = "NA";
                                dr["Backpressure"] = "NA";
                            }

                            if (group3.MainSc == null)
                            {
                                dict.Add("@RequiredArea", "");

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["RequiredArea"] = "NA";
                            }
                            else
                            {
                                reqArea = group3.MainSc.RequiredArea;
                                double tmp = UnitTool.ToArea(reqArea.SiVal);

                                dict.Add("@RequiredArea", StringHelper.ToAreaString(tmp));

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["RequiredArea"] = reqArea.SiVal;
                            }
                        }


                        // Rate turns red when required exceeds capacity by more than a relative
                        // 1e-5: required 100 against capacity 99.99 differs by 0.01, above the
                        // 0.001 threshold, so it is red; against 99.9995 it is not.
                        if (reqRate != null && capRate != null && reqRate.SiVal >= 0 && capRate.SiVal >= 0 && reqRate.SiVal > capRate.SiVal && reqRate.SiVal - capRate.SiVal > 1e-5 * reqRate.SiVal)
                        {
                            redDict["@Rate"] = true;

                            if (dtData != null)
                                dtData.Rows[dtData.Rows.Count - 1]["RateRed"] = true;
                        }

                        // Required area turns red by the same 1e-5 rule, but only when capacity is
                        // missing or does not exceed the required rate; enough capacity keeps the
                        // area cell plain.
                        if (actArea != null && reqArea != null && reqArea.SiVal > actArea.SiVal && reqArea.SiVal - actArea.SiVal > 1e-5 * reqArea.SiVal)
                        {
                            if (capRate == null || capRate.SiVal <= reqRate.SiVal)
                            {
                                redDict["@RequiredArea"] = true;

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["RequiredAreaRed"] = true;
                            }
                        }

                        // counter counts rows written for the group; only the first row gets the
                        // name cell, and later rows use the template without it.
                        if (counter++ == 0)
                        {
                            TableRow row = XamlReader.Parse(strTemplate) as TableRow;

                            // Red flags are applied by cell tag here, so they reach the right cell
                            // whether or not the row has a name cell.
                            foreach (String key in redDict.Keys)
                            {
                                if (redDict[key])
                                {
                                    TableCell cell = XamlHelper.GetTableCellByTag(row, key);

                                    if (cell != null)
                                        XamlHelper.TurnRed(cell);
                                }
                            }

                            ObjectHelper.WireDict(row, dict);

                            if (appCapCount > 1)
                            {
                                // The span is appCapCount + 1 so the name cell also covers the total
                                // row, which is appended only when more than one row is written.
                                row.Cells[0].RowSpan = appCapCount + 1;
                                row.Cells[0].Background = row.Background;
                            }

                            AddText(ref trgData, ref row, CALCULATIONS);
                        }
                        else
                        {
                            TableRow row = XamlReader.Parse(strTemplateNoName) as TableRow;

                            foreach (String key in redDict.Keys)
                            {
                                if (redDict[key])
                                {
                                    TableCell cell = XamlHelper.GetTableCellByTag(row, key);

                                    if (cell != null)
                                        XamlHelper.TurnRed(cell);
                                }
                            }

                            ObjectHelper.WireDict(row, dict);

                            AddText(ref trgData, ref row, CALCULATIONS);
                        }

                        rowCount++;
                    }

                    // The total row appears only when at least two applicable rows were written;
                    // it is parsed from the total template and uses the sums gathered above.
                    if (rowCount > 1)
                    {
                        Dictionary<string, string> dict = new Dictionary<string, string>();
                        dict.Add("@TotalRate", StringHelper.ToRateString(reqRateSum));

                        // A zero sum shows as an empty cell, for capacity, actual area and derated
                        // capacity alike; the required rate and area totals are always formatted.
                        if (capacityRateSum == 0)
                            dict.Add("@TotalCapacity", "");
                        else
                            dict.Add("@TotalCapacity", StringHelper.ToRateString(capacityRateSum));

                        dict.Add("@TotalReqArea", StringHelper.ToAreaString(reqAreaSum));

                        if (actualAreaSum == 0)
                            dict.Add("@TotalActArea", "");
                        else
                            dict.Add("@TotalActArea", StringHelper.ToAreaString(actualAreaSum));


                        if (deratedRateSum == 0)
                            dict.Add("@TotalDeratedCapacity", "");
                        else
                            dict.Add("@TotalDeratedCapacity", StringHelper.ToRateString(deratedRateSum));

                        // Total-row flags: index 0 marks the rate cell when total capacity does
                        // not exceed total required rate, index 1 the area cell when neither
                        // actual area nor capacity exceeds its requirement.
                        bool[] red = new bool[4];


                        TableRow row = XamlReader.Parse(rowTotalTemp) as TableRow;

                        ObjectHelper.WireDict(row, dict);
                        AddText(ref trgData, ref row, CALCULATIONS);

                        if (capacityRateSum > reqRateSum)
                        {
                            foreach (TurnRedData t in redList)
                                t.RedList[0] = false;
                        }
                        else
                        {
                            red[0] = true;
                        }


                        if (actualAreaSum > reqAreaSum || capacityRateSum > reqRateSum)
                        {
                            foreach (TurnRedData t in redList)
                                t.RedList[1] = false;
                        }
                        else
                        {
                            red[1] = true;
                        }

                        // The total row is coloured with an offset of one because its template has
                        // one fewer leading cell than the first data row.
                        TurnColorForRow(row, red, true);
                    }
                    foreach (CapacityScenario capSc in group3.SpareCapList)
                    {
                        trgData.Rows.Remove(trgTotal);

                        Dictionary<string, string> dict;
                        // Five flags per spare row; 0 to 2 stay false, and 3 and 4 carry the
                        // inlet-loss and backpressure results for devices that are not piping,
                        // vents or disks.
                        bool[] red = new bool[5];
                        IReliefDevice prd = capSc.ReliefDevice;
                        DivQuantity cap = null;
                        Quantity actArea = null;

                        if (dtData != null)
                        {
                            DataRow dr = dtData.NewRow();
                            dr["Scenario"] = group3.ScName;
                            dtData.Rows.Add(dr);
                        }

                        if (prd != null)
                        {
                            PRV prv = prd as PRV;
                            bool isPipeOrLPV = prd is Piping || (prv != null && prv.IsLowPressureVent);
                            bool rdCheck = prd is RD;

                            dict = new Dictionary<string, string>();


                            FillVaporQuality(dict, capSc);


                            dict.Add("@ScName", group3.ScName);

                            string deviceName;
                            // A device flagged as spare is named with "[SPARE]" appended.
                            if (prd.IsSpare)
                            {
                                deviceName = prd.Name + "[SPARE]";
                            }
                            else
                            {
                                deviceName = prd.Name;
                            }

                            dict.Add("@PrdName", deviceName);

                            actArea = capSc.ActualArea;
                            // Spare rows show the area's Val and the rate as "NA"; no required
                            // rate or area is split onto them.
                            dict.Add("@ActualArea", StringHelper.ToAreaString(actArea.Val));
                            actualAreaSum += actArea.Val;

                            dict.Add("@Rate", "NA");

                            if (dtData != null)
                            {
                                DataRow dr = dtData.Rows[dtData.Rows.Count - 1];

                                dr["PRDName"] = deviceName;
                                dr["ActualArea"] = actArea.SiVal;
                                dr["Rate"] = "NA";
                            }

                            cap = capSc.CapObj.DeviceCapacity;

                            if (cap == null || cap.NotValid)
                            {
                                dict.Add("@Capacity", "");

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["Capacity"] = "";
                            }
                            else
                            {
                                rate = UnitTool.ToMassPerTime(cap.SiVal);
                                dict.Add("@Capacity", StringHelper.ToRateString(rate));

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["Capacity"] = cap.SiVal;

                                if (cap != null && cap.IsValid)
                                {
                                    capacityRateSum += rate;
                                }
                            }

                            if (isPipeOrLPV || rdCheck)
                            {
                                dict.Add("@InletPLoss", "NA");
                                dict.Add("@Backpressure", "NA");

                                if (dtData != null)
                                {
                                    DataRow dr = dtData.Rows[dtData.Rows.Count - 1];

                                    dr["InletPLoss"] = "NA";
                                    dr["Backpressure"] = "NA";
                                }

                            }
                            else
                            {
                                CapacityScenario stabilityScenario = (capSc.StabilityScenario == null) ?
                                    capSc : capSc.StabilityScenario;

                                bool IsRed = false;
                                double pLoss = 0;

                                string strCell = NumberHelper.GetInletPStr(stabilityScenario, prd, out IsRed, out pLoss);
                                dict.Add("@InletPLoss", strCell);

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["InletPLoss"] = strCell;

                                red[3] = IsRed;

                                strCell = NumberHelper.GetBackPStr(stabilityScenario, prd, out IsRed, out pLoss, false);
                                dict.Add("@Backpressure", strCell);

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["Backpressure"] = strCell;

                                red[4] = IsRed;
                            }

                            dict.Add("@RequiredArea", "NA");

                            if (dtData != null)
                                dtData.Rows[dtData.Rows.Count - 1]["RequiredArea"] = "NA";
                        }
                        else         //pipe 2p is spare
                        {

                            dict = new Dictionary<string, string>();

                            dict.Add("@PrdName", "");

                            actArea = capSc.Piping.MinArea;
                            dict.Add("@ActualArea", StringHelper.ToAreaString(actArea.Val));
                            dict.Add("@Rate", "NA");

                            if (dtData != null)
                            {
                                DataRow dr = dtData.Rows[dtData.Rows.Count - 1];

                                dr["PRDName"] = "";
                                dr["ActualArea"] = actArea.SiVal;
                                dr["Rate"] = "NA";
                            }

                            cap = capSc.CapObj.DeviceCapacity;

                            if (cap == null || cap.NotValid)
                            {
                                dict.Add("@Capacity", "");

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["Capacity"] = "";
                            }
                            else
                            {
                                rate = UnitTool.ToMassPerTime(cap.SiVal);
                                dict.Add("@Capacity", StringHelper.ToRateString(rate));

                                if (dtData != null)
                                    dtData.Rows[dtData.Rows.Count - 1]["Capacity"] = cap.SiVal;
                            }

                            dict.Add("@DeratedCapacity", cap == null || cap.NotValid ? "" :
                                StringHelper.ToDeRatedString(cap.Val));

                            dict.Add("@InletPLoss", "NA");
                            dict.Add("@Backpressure", "NA");
                            dict.Add("@RequiredArea", "NA");

                            if (dtData != null)
                            {
                                DataRow dr = dtData.Rows[dtData.Rows.Count - 1];

                                dr["InletPLoss"] = "NA";
                                dr["Backpressure"] = "NA";
                                dr["RequiredArea"] = "NA";
                            }

                        }
                        red[0] = false;
                        red[1] = false;
                        red[2] = false;

                        // Spare rows are coloured after all rows exist, in the loop at the end of
                        // the method. Every spare row carries the name cell, so no offset applies.
                        if (counter++ == 0)
                        {
                            TableRow row = XamlReader.Parse(strTemplate) as TableRow;
                            ObjectHelper.WireDict(row, dict);
                            TurnRedData data = new TurnRedData
                            {
                                Row = row,
                                RedList = red,
                                ShouldMinorsOne = false
                            };
                            redList.Add(data);
                            AddText(ref trgData, ref row, CALCULATIONS);
                        }
                        else
                        {
                            TableRow row = XamlReader.Parse(strTemplate) as TableRow;
                            ObjectHelper.WireDict(row, dict);
                            TurnRedData data = new TurnRedData
                            {
                                Row = row,
                                RedList = red,
                                ShouldMinorsOne = false
                            };
                            redList.Add(data);
                            AddText(ref trgData, ref row, CALCULATIONS);
                        }

                        rowCount++;

                    }

                }
            }

            // Spare rows are coloured only now, by cell position through TurnColorForRow, after
            // all rows of the group exist.
            foreach (TurnRedData t in redList)
            {
                TurnColorForRow(t.Row, t.RedList, t.ShouldMinorsOne);
            }

        }

        /// <summary>
        /// Writes one row per warning line into the piping warning table, each parsed from the
        /// table's saved first row.
        /// </summary>
        private void FillWarnPipeScenarioTable(List<string> lstWarnPipe)
        {
            // A list holding only the heading, or nothing, means no unsolved layouts; it is
            // replaced by a single space so the table keeps one blank row instead of the heading.
            if (lstWarnPipe.Count <= 1)
            {
                lstWarnPipe.Clear();
                lstWarnPipe.Add(" ");
            }

            //fill Pipe Warning
            Section sec = XamlHelper.GetTopBlock<Section>(flowDoc, "sec_warning_piping_scenario");

            TableRowGroup trg1 = XamlHelper.GetTrg(sec, "trg_warnPipingScenario");
            string strTemplate = XamlWriter.Save(trg1.Rows[0]);
            trg1.Rows.Clear();

            foreach (String s in lstWarnPipe)
            {
                TableRow rowTemplate = XamlReader.Parse(strTemplate) as TableRow;

                TableCell cell = rowTemplate.Cells[0];
                Paragraph para = cell.Blocks.FirstBlock as Paragraph;
                Run run = para.Inlines.FirstInline as Run;

                run.Text = s;

                trg1.Rows.Add(rowTemplate);
            }
        }

        private void FillVaporQuality(Dictionary<string, string> dict, CapacityScenario capSc)
        {

            try
            {
                if (capSc != null && (capSc.CapStream != null) && !Double.IsNaN(capSc.CapStream.MassPercentVap))//#1906 
                {
                    dict.Add("@VaporQuality", (capSc.CapStream.MassPercentVap / 100.0).ToString("#,0.00"));

                    // For two-phase piping, the database lists are read by names built from the
                    // scenario name; the first segment location whose type description under the
                    // piping name is "PRV" supplies the value at the same index in the second
                    // list, which replaces the displayed quality. dtData still gets the stream
                    // fraction.
                    if (capSc.PipeModel == "pipe2p")
                    {
                        try
                        {
                            var db = SuperHelper.Db;
                            var valves = db.GetList(capSc.Name + ".scenario.pipe2p.o.SegLoc");
                            var flows = db.GetList(capSc.Name + ".scenario.pipe2p.o.q");
                            for (int i = 0; i < valves.Count; i++)
                            {
                                var itemType = db.GetDesc($"{capSc.Piping.Name}" + ".pid.uop" + $"{valves[i]}" + ".Type", "");
                                if (itemType == "PRV")
                                {
                                    dict["@VaporQuality"] = flows[i].ToString("#,0.00");
                                    break;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }

                    if (dtData != null)
                        dtData.Rows[dtData.Rows.Count - 1]["VaporQuality"] = capSc.CapStream.MassPercentVap / 100.0;
                }
                else
                {
                    dict.Add("@VaporQuality", "");

                    if (dtData != null)
                        dtData.Rows[dtData.Rows.Count - 1]["VaporQuality"] = "";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the required rate for one device: the group's required flow scaled by the
        /// device's share of the total area when both areas and the rate are valid, otherwise the
        /// full required flow, otherwise NaN with an empty placeholder.
        /// </summary>
        private double FillRequiredRate(Dictionary<string, string> dict, CapacityScenario capSc, ScenarioGroup group)
        {
            double value = Double.NaN;

            DivQuantity q = null;
            
            if (group.MainSc != null && group.MainSc.RequiredArea.IsValid 
                && group.MainSc.RequiredFlowRate.IsValid && capSc != null && capSc.ActualArea.IsValid)
            {
                double ratio = capSc.ActualArea.SiVal / group.TotalAreaSi;
                q = group.MainSc.RequiredFlowRate * ratio;
                q.Val = UnitTool.ToMassPerTime(q.Val);
            }
            
            if (q == null && group.MainSc != null && group.MainSc.RequiredFlowRate.IsValid)
            {
                q = group.MainSc.RequiredFlowRate;
            }
            
            if (q != null)
            {
                double a = UnitTool.ToMassPerTime(q.SiVal);
                
                dict.Add("@Rate", StringHelper.ToRateString(a));
                
                value = q.Val;
            }
            else
            {
                dict.Add("@Rate", "");
            }
            
            return value;
        }

        /// <summary>
        /// Writes the device capacity in display units and returns it, or writes an empty
        /// placeholder and returns NaN when the capacity object or its value is missing or invalid.
        /// </summary>
        private double FillDeviceCapacity(Dictionary<string, string> dict, CapacityScenario capSc)
        {
            double value = Double.NaN;
            bool set = false;
            
            if (capSc != null && capSc.CapObj != null)
            {
                DivQuantity q = capSc.CapObj.DeviceCapacity;

                if (q != null && q.IsValid)
                {
                    double a = UnitTool.ToMassPerTime(q.SiVal);
                    
                    dict.Add("@Capacity", StringHelper.ToRateString(a));
                    
                    value = a;
                    set = true;
                }
            }

            if (!set)
            {
                dict.Add("@Capacity", "");
            }

            return value;
        }

        /// <summary>
        /// Scales the group's required area by the device's area share, writes and returns it in
        /// display units; NaN and an empty placeholder otherwise.
        /// </summary>
        private double FillRequiredArea(Dictionary<string, string> dict, CapacityScenario capSc, ScenarioGroup group)
        {
            double value = Double.NaN;
            bool set = false;

            if ( group.MainSc != null && group.MainSc.RequiredArea.IsValid && capSc != null && capSc.ActualArea.IsValid)
            {
                double ratio = capSc.ActualArea.SiVal / group.TotalAreaSi;
                double a = UnitTool.ToArea((group.MainSc.RequiredArea * ratio).SiVal);

                dict.Add("@RequiredArea", StringHelper.ToAreaString(a));
                
                value = a;
                set = true;
            }

            if (!set)
            {
                dict.Add("@RequiredArea", "");
            }

            return value;
        }

        /// <summary>
        /// Writes and returns the device's actual area as its Val without unit conversion, or NaN
        /// and an empty placeholder when it is not valid.
        /// </summary>
        private double FillActualArea(Dictionary<string, string> dict, CapacityScenario capSc)
        {
            double value = Double.NaN;
            bool set = false;
            
            if (capSc != null)
            {
                Quantity q = capSc.ActualArea;
                
                if (q.IsValid)
                {
                    dict.Add("@ActualArea", StringHelper.ToAreaString(q.Val));
                
                    value = q.Val;
                    set = true;
                }
            }

            if (!set)
            {
                dict.Add("@ActualArea", "");
            }

            return value;
        }

        /// <summary>
        /// Fills the device name, inlet loss and backpressure placeholders and returns their red
        /// flags in that order, { inlet, back }; both stay false for piping, vents, disks and
        /// scenarios without a device.
        /// </summary>
        private bool[] Fill_DeviceName_PLoss_BackP(Dictionary<string, string> dict, CapacityScenario capSc)
        {
            bool inletPRed = false;
            bool backPRed = false;

            if (capSc != null && capSc.ReliefDevice != null)
            {
                IReliefDevice prd = capSc.ReliefDevice;
                dict.Add("@PrdName", prd.Name);

                PRV prv = prd as PRV;
                bool isPipeOrLPV = prd is Piping || (prv != null && prv.IsLowPressureVent);
                bool rdCheck = prd is RD;

                if (isPipeOrLPV || rdCheck)
                {
                    dict.Add("@InletPLoss", "NA");
                    dict.Add("@Backpressure", "NA");
                }
                else
                {
                    //get inlet loss
                    string dataStr;
                    double pLoss;
                    dataStr = NumberHelper.GetInletPStr(capSc, prd, out inletPRed, out pLoss);
                    dict.Add("@InletPLoss", dataStr);

                    //get backpressure
                    dataStr = NumberHelper.GetBackPStr(capSc, prd, out backPRed, out pLoss, false);
                    dict.Add("@Backpressure", dataStr);
                }
            }
            else
            {
                dict.Add("@PrdName", "");
                dict.Add("@InletPLoss", "NA");
                dict.Add("@Backpressure", "NA");
            }

            return new bool[] { inletPRed, backPRed };
        }

        /// <summary>
        /// Builds the placeholder values for one piping index of a dynamic calculation and returns
        /// its numbers and red flags. Required-side values come from dObj and capacity-side values
        /// from dCapObj, both at MaxFlowIndex2; with no capacity object only the required side is
        /// filled and the capacity columns are blank or "NA".
        /// </summary>
        private RowResult FillDynamicRow(DynamicBaseObj dObj, DynamicBaseObj dCapObj, int pipe, Dictionary<string, string> dict)
        {
            RowResult result = new RowResult();
            string reqString = null;
            Piping capacityPipeObj = null;

            if (dCapObj == null)
            {
                double vq = dObj.GetVaporQuality(pipe, dObj.MaxFlowIndex2);

                if (vq < 0)
                    dict.Add("@VaporQuality", vq.ToString("0.00"));
                else
                    dict.Add("@VaporQuality", vq.ToString("0.00"));

                dict.Add("@Capacity", "");
                dict.Add("@ActualArea", "");
                dict.Add("@InletPLoss", "NA");
                dict.Add("@Backpressure", "NA");
            }
            else
            {
                var vq = dCapObj.GetVaporQuality(pipe, dCapObj.MaxFlowIndex2);
                dict.Add("@VaporQuality", (vq).ToString("0.00"));

                // The capacity is the capacity object's flow at this pipe in display units; if
                // that pipe slot has no piping, the capacity text is cleared but the number stays
                // in result.
                result.DeviceCapacity = UnitTool.ToMassPerTime(dCapObj.GetFlow(pipe, dCapObj.MaxFlowIndex2));
                dict.Add("@Capacity", StringHelper.ToRateString(result.DeviceCapacity));

                capacityPipeObj = dCapObj.PipingArray[pipe];
                if (capacityPipeObj == null)
                {
                    dict["@Capacity"] = "";
                }
                else
                {
                    result.ActualArea = 0.0;

                    try
                    {
                        // Actual area is the PRV's design area when the piping uses the derated
                        // area, otherwise the device's flow area; a failure reading either gives
                        // 0, which later keeps the area flag off.
                        if (capacityPipeObj.UseDeratedArea && capacityPipeObj.ReliefDevice is PRV)
                        {
                            result.ActualArea = (capacityPipeObj.ReliefDevice as PRV).DesignArea.Val;
                        }
                        else
                        {
                            result.ActualArea = capacityPipeObj.ReliefDevice.FlowArea.Val;
                        }
                    }
                    catch(Exception ex)
                    {
                       result.ActualArea = 0.0;
                       string msg = ex.Message;
                    }
                }

                dict.Add("@ActualArea", StringHelper.ToAreaString(result.ActualArea));


                double pLoss = dCapObj.GetInletPLoss(pipe, dCapObj.MaxFlowIndex2);
                bool isRed;
                dict.Add("@InletPLoss", NumberHelper.GetInletPStr(pLoss, dCapObj, capacityPipeObj?.ReliefDevice , out isRed));
                result.IsRedArray[3] = isRed;

                double bP = dCapObj.GetBackP(pipe, dCapObj.MaxFlowIndex2);
                // Backpressure is formatted with the "m2p" kind for two-phase dynamic objects and
                // "mugf" for any other.
                dict.Add("@Backpressure", NumberHelper.GetBackPStr(bP, (dCapObj is Dynamic2pObj) ? "m2p" : "mugf", capacityPipeObj?.ReliefDevice, out isRed));
                result.IsRedArray[4] = isRed;
            }

            result.RequiredRate = UnitTool.ToMassPerTime(dObj.GetFlow(pipe, dObj.MaxFlowIndex2));
            dict.Add("@Rate", StringHelper.ToRateString(result.RequiredRate));

            Piping pipingObj = dObj.PipingArray[pipe];


            // The area shown in the required column is read from the required-side piping's relief
            // device, with the same derated-area choice as above; without a device the cell reads
            // "No Relief Device" and the number stays 0.
            if (pipingObj.ReliefDevice != null)
            {
                if (pipingObj.UseDeratedArea && pipingObj.ReliefDevice is PRV)
                {
                    result.RequiredArea = (pipingObj.ReliefDevice as PRV).DesignArea.Val;
                }
                else
                {
                    result.RequiredArea = pipingObj.ReliefDevice.FlowArea.Val;
                }

                reqString = StringHelper.ToAreaString(result.RequiredArea);
            }
            else
            {
                reqString = "No Relief Device";

            }


            dict.Add("@RequiredArea", reqString);
            result.CalcRedArray();


            // The device name comes from the capacity-side piping when it exists, otherwise from
            // the required-side piping.
            Piping p;

            if (capacityPipeObj != null)
            {
                p = capacityPipeObj;
            }
            else
            {
                p = pipingObj;
            }

            if (p.ReliefDevice != null)
            {
                dict["@PrdName"] = p.ReliefDevice.Name;
            }
            else
            {
                dict["@PrdName"] = "";
            }

            return result;
        }

        /// <summary>
        /// Writes one row per occupied piping slot (indexes 0 to 3) of a dynamic object and, when
        /// more than one row was written, a total row below them. Only the first row carries the
        /// scenario name and is coloured without offset; later rows use the no-name template and an
        /// offset of one.
        /// </summary>
        private void FillDynamicGroup(ScenarioGroup group3, DynamicBaseObj dObj)
        {
            bool highlightText = group3.MainSc != null && group3.MainSc == system.GoverningScenario;
            string strTemplate = highlightText ? governingTemp : rowTemp;
            string strTemplateNoName = highlightText ? governingTempNoName : rowTempNoName;

            TotalRowData totalData = new TotalRowData(this);
            int pipeCount = 0;

            TableRow firstRow = null;

            DynamicBaseObj dCapObj = group3.DynamicCapacityObject;
            for (int pipe = 0; pipe < 4; ++pipe)
            {
                if (dObj.PipingArray[pipe] != null)
                {
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    RowResult result = FillDynamicRow(dObj, dCapObj, pipe, dict);

                    totalData.AddRowResult(result);



                    TableRow row;
                    if (pipeCount == 0)
                    {
                        dict.Add("@ScName", group3.ScName);
                        row = XamlReader.Parse(strTemplate) as TableRow;
                    }
                    else
                    {
                        row = XamlReader.Parse(strTemplateNoName) as TableRow;
                    }

                    ObjectHelper.WireDict(row, dict);

                    if (pipeCount == 0)
                    {
                        firstRow = row;
                    }


                    result.CalcRedArray();

                    if (pipeCount == 0)
                    {
                        TurnColorForRow(row, result.IsRedArray, false);
                    }
                    else
                    {
                        TurnColorForRow(row, result.IsRedArray, true);
                    }



                    AddText(ref trgData, ref row, CALCULATIONS);
                    ++pipeCount;

                }

            }

            // With pipings in slots 0 and 2, pipeCount is 2, so a total row is added and the name
            // cell spans 3 rows to cover both pipe rows and the total.
            if (pipeCount > 1)
            {
                totalData.AddTotalRow();
                firstRow.Cells[0].RowSpan = pipeCount + 1;
            }
        }

        /// <summary>
        /// Writes a single row for a group that has a required scenario but no capacity or spare
        /// scenarios; device columns are blank, and nothing is written when the required scenario
        /// is null.
        /// </summary>
        private void FillRequiredOnlyRow(ScenarioGroup group3)
        {
            bool highlightText = group3.MainSc != null && group3.MainSc == system.GoverningScenario;
            string strTemplate = highlightText ? governingTemp : rowTemp;

            Dictionary<string, string> dict = new Dictionary<string, string>();

            Scenario s = group3.RequiredSc;
            if (s == null) return;

            dict.Add("@ScName", s.Name);

            dict.Add("@PrdName", "");
            dict.Add("@VaporQuality", "");
            dict.Add("@Capacity", "");
            dict.Add("@DeratedCapacity", "");
            dict.Add("@ActualArea", "");
            dict.Add("@InletPLoss", "");
            dict.Add("@Backpressure", "");

            if (dtData != null)
            {
                DataRow dr = dtData.NewRow();

                dr["Scenario"] = s.Name;
                dr["Highlighted"] = highlightText;
                dr["PRDName"] = "";
                dr["VaporQuality"] = "";
                dr["Capacity"] = "";
                dr["ActualArea"] = "";
                dr["InletPLoss"] = "";
                dr["Backpressure"] = "";

                dtData.Rows.Add(dr);
            }

            // Reading the rate's Val is used as a validity test: any exception, such as from a
            // missing quantity, leaves rate and required area blank.
            bool reqRateValid = true;

            try
            {
                double f = s.RequiredFlowRate.Val;
            }
            catch
            {
                reqRateValid = false;
            }

            if (reqRateValid)
            {
                double rate = UnitTool.ToMassPerTime(s.RequiredFlowRate.SiVal);
                dict.Add("@Rate", StringHelper.ToRateString(rate));
                string requiredArea = StringHelper.ToAreaString(UnitTool.ToArea(s.RequiredArea.SiVal));
                dict.Add("@RequiredArea", requiredArea);

                if (dtData != null)
                {
                    DataRow dr = dtData.Rows[dtData.Rows.Count - 1];

                    dr["Rate"] = s.RequiredFlowRate.SiVal;
                    dr["RequiredArea"] = s.RequiredArea.SiVal;
                }
            }
            else
            {
                dict.Add("@Rate", "");
                dict.Add("@RequiredArea", "");

                if (dtData != null)
                {
                    DataRow dr = dtData.Rows[dtData.Rows.Count - 1];

                    dr["Rate"] = "";
                    dr["RequiredArea"] = "";
                }
            }

            TableRow row = XamlReader.Parse(strTemplate) as TableRow;
            ObjectHelper.WireDict(row, dict);

            AddText(ref trgData, ref row, CALCULATIONS);
        }

        /// <summary>
        /// Lists the stability scenarios of all groups, sorted with CapacityScenario's own
        /// ordering, in the stability section; when there are none the section is removed from the
        /// document.
        /// </summary>
        private void FillStabilityTable()
        {


            List<CapacityScenario> capScList = new List<CapacityScenario>();

            foreach (var group in system.ScenarioGroupList)
            {
                foreach (CapacityScenario capSc in group.StabilityList)
                {
                    capScList.Add(capSc);
                }
            }

            Section sec = XamlHelper.GetTopBlock<Section>(flowDoc, "sec_stab");
            if (capScList.Count == 0)
            {
                flowDoc.Blocks.Remove(sec);
                return;
            }

            TableRowGroup trg = XamlHelper.GetTrg(sec, "trg_stab");
            string strTemplate = XamlWriter.Save(trg.Rows[0]);
            trg.Rows.Clear();

            capScList.Sort();

            foreach (CapacityScenario capSc in capScList)
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("@ScName", capSc.Name);

                IReliefDevice prd = capSc.ReliefDevice;
                if (prd != null)
                {
                    dict.Add("@PrdName", prd.Name);

                    PRV prv = prd as PRV;
                    bool isPipeOrLPV = prd is Piping || (prv != null && prv.IsLowPressureVent);
                    bool rdCheck = prd is RD;

                    if (isPipeOrLPV || rdCheck)
                    {
                        dict.Add("@InletPLoss", "NA");
                        dict.Add("@Backpressure", "NA");
                    }
                    else
                    {
                        //get inlet loss
                        string dataStr;
                        bool isRed;
                        double pLoss;
                        dataStr = NumberHelper.GetInletPStr(capSc, prd, out isRed, out pLoss);
                        dict.Add("@InletPLoss", dataStr);

                        //get backpressure
                        dataStr = NumberHelper.GetBackPStr(capSc, prd, out isRed, out pLoss, false);
                        dict.Add("@Backpressure", dataStr);
                    }
                }
                else
                {
                    dict.Add("@PrdName", "");
                    dict.Add("@InletPLoss", "NA");
                    dict.Add("@Backpressure", "NA");
                }

                TableRow row = XamlReader.Parse(strTemplate) as TableRow;
                ObjectHelper.WireDict(row, dict);
                AddText(ref trg, ref row, CALCULATIONS);
            }
        }

        /// <summary>
        /// Colours cells by position: flags 0 to 4 map to cells 3, 5, 7, 8 and 9. Rows without the
        /// leading name cell pass true to shift every index down by one, so flag 1 on such a row
        /// colours cell 4. Flag 4 is read only when the array has at least five entries, so
        /// four-flag total arrays are accepted.
        /// </summary>
        private void TurnColorForRow(TableRow row, bool[] redList, bool shouldMinorsOne)
        {
            int offset = shouldMinorsOne ? 1 : 0;

            if (redList[0])
            {
                XamlHelper.TurnRed(row.Cells[3 - offset]);
            }
            if (redList[1])
            {
                XamlHelper.TurnRed(row.Cells[5 - offset]);
            }
            if (redList[2])
            {
                XamlHelper.TurnRed(row.Cells[7 - offset]);
            }
            if (redList[3])
            {
                XamlHelper.TurnRed(row.Cells[8 - offset]);
            }
            if (redList.Length > 4 && redList[4])
            {
                XamlHelper.TurnRed(row.Cells[9 - offset]);
            }
        }

        /// <summary>
        /// Clears the rows of the relief system summary header group, keeping the group itself.
        /// </summary>
        public void RemoveHeader()
        {
            TableRowGroup trg = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_rel_sys_sum_header");
            trg.Rows.Clear();
        }

        /// <summary>
        /// Clears selected comment parts: the header together with the system title row, the
        /// comment rows, and the separator line, each by its own flag.
        /// </summary>
        public void RemoveReliefSysCommentTable( bool bHead, bool bText, bool bLine)
        {
            if (bHead)
            {
                TableRowGroup trgRelComm = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_relief_comment_header");
                trgRelComm.Rows.Clear();

                TableRowGroup trgSysTitle = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_sysTitle");
                trgSysTitle.Rows.Clear();
            }
            if (bText)
                XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_comments").Rows.Clear();
            if (bLine)
                XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_comment_line").Rows.Clear();
        }

        /// <summary>
        /// Appends the row and then runs the page-break check over the whole document with the
        /// stored title and section number; the return value tells FillCommentsTable whether to
        /// restart its section.
        /// </summary>
        public bool AddText(ref TableRowGroup trg, ref TableRow row, int iTable)
        {      
            trg.Rows.Add(row);
            chkPageBrk.PgBrkCheck(flowDoc, strTitle, iSecNum, -1);
            return false;
        }

        /// <summary>
        /// Clears parts of the kept data section chosen by the current derated suffix; the line
        /// option also removes the message section and the other data section from the document.
        /// </summary>
        public void RemoveCalcSummary(bool bHead, bool bBody, bool bline)
        {
            Section sec = XamlHelper.GetElementByName<Section>(flowDoc, "sec_data" + derated);
            if (bHead)
            {
                TableRowGroup trgRelCalc = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_relief_calc_header" + derated);
                trgRelCalc.Rows.Clear();

                TableRowGroup trgDataHeader = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_data_header" + derated);
                trgDataHeader.Rows.Clear();
            }
            if (bBody)
            {
                XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_data" + derated);
                trgData.Rows.Clear();
            }
            if (bline)
            {
                XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_line" + derated).Rows.Clear();
                Section accur_sec = flowDoc.FindName("sec_msg") as Section;
                flowDoc.Blocks.Remove(accur_sec);
                Section sec_other = flowDoc.FindName(_includeDerated ? "sec_data" : "sec_data_derated") as Section;
                flowDoc.Blocks.Remove(sec_other);
            }

        }

        /// <summary>
        /// Same as RemoveReliefSysCommentTable but looks the row groups up inside the comments
        /// section only.
        /// </summary>
        public void RemoveComments(bool bHead, bool bBody, bool bline)
        {
            Section sec = XamlHelper.GetElementByName<Section>(flowDoc, "sec_comments");
            if (bHead)
            {
                TableRowGroup trgRelCom = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_relief_comment_header");
                trgRelCom.Rows.Clear();

                TableRowGroup trgSysTitle = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_sysTitle");
                trgSysTitle.Rows.Clear();
            }
            if (bBody)
                XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_comments").Rows.Clear();
            if (bline)
                XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_comment_line").Rows.Clear();
        }

        /// <summary>
        /// Clears the calculation header, data rows or line of the kept data section, found by name
        /// across the whole document with the current suffix.
        /// </summary>
        public void RemoveReliefSysCalcTable(bool bHead, bool bText, bool bLine)
        {
            if (bHead)
            {
                TableRowGroup trgRelCal = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_relief_calc_header" + derated);
                trgRelCal.Rows.Clear();

                TableRowGroup trgData = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_data_header" + derated);
                trgData.Rows.Clear();
            }
            if (bText)
                XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_data" + derated).Rows.Clear();
            if (bLine)
                XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_line" + derated).Rows.Clear();
        }

        /// <summary>
        /// Numeric results of one dynamic row in display units, plus five red flags in the same
        /// positions TurnColorForRow uses; TotalRowData adds these numbers into the group totals.
        /// </summary>
        private class RowResult
        {
            private double requiredRate;
            private double deviceCapacity;
            private double requiredArea;
            private double actualArea;

            public double RequiredRate
            {
                get { return requiredRate; }
                set { requiredRate = value; }
            }

            public double DeviceCapacity
            {
                get { return deviceCapacity; }
                set { deviceCapacity = value; }
            }
            public double RequiredArea
            {
                get { return requiredArea; }
                set { requiredArea = value; }
            }
            public double ActualArea
            {
                get { return actualArea; }
                set { actualArea = value; }
            }

            public bool[] IsRedArray
            { get; private set; }

            public RowResult()
            {
                // Flags 3 and 4 (inlet loss, backpressure) colour the same cells as on the
                // other rows.
                this.IsRedArray = new bool[5];
            }

            /// <summary>
            /// Rate and area flags follow the same 1e-5 relative rule as FillGroup, but a NaN or
            /// zero on either side keeps the flag off; rows without a capacity object keep capacity
            /// and actual area at 0, so both flags stay false.
            /// </summary>
            public void CalcRedArray()
            {
                IsRedArray[0] = (!double.IsNaN(RequiredRate)) && (!double.IsNaN(DeviceCapacity)) &&
                    RequiredRate != 0 && DeviceCapacity != 0 && RequiredRate > DeviceCapacity && (RequiredRate - DeviceCapacity) > 1e-5 * RequiredRate;
                IsRedArray[1] = (!double.IsNaN(RequiredArea)) && (!double.IsNaN(ActualArea)) &&
                                RequiredArea != 0 && ActualArea != 0 && RequiredArea > ActualArea && (RequiredArea - ActualArea) > 1e-5 * RequiredArea;
            }
        }

        /// <summary>
        /// A spare row waiting to be coloured, with its flags and whether its cell indexes need the
        /// one-cell offset.
        /// </summary>
        private class TurnRedData
        {
            public TableRow Row { get; set; }
            public bool[] RedList { get; set; }
            public bool ShouldMinorsOne { get; set; }
        }

        /// <summary>
        /// Adds up the results of all pipe rows of a dynamic group and writes the group's total row
        /// through the parent's template, colouring and AddText.
        /// </summary>
        private class TotalRowData
        {
            private CoverSheetHelperII parent;

            public TotalRowData(CoverSheetHelperII parent)
            {
                this.parent = parent;
            }

            public double TotalRequiredRate
            { get; set; }

            public double TotalCapacity
            { get; set; }

            public double TotalReqArea
            { get; set; }

            public double TotalActArea
            { get; set; }

            public void AddRowResult(RowResult result)
            {
                this.TotalRequiredRate += result.RequiredRate;
                this.TotalCapacity += result.DeviceCapacity;
                this.TotalReqArea += result.RequiredArea;
                this.TotalActArea += result.ActualArea;
            }

            public void AddTotalRow()
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                // NaN totals show as empty cells; zero capacity and zero actual area also show as
                // empty.
                dict.Add("@TotalRate", double.IsNaN(TotalRequiredRate) ? "" : StringHelper.ToRateString(TotalRequiredRate));
                dict.Add("@TotalCapacity", double.IsNaN(TotalCapacity) || TotalCapacity == 0 ?
                    "" : StringHelper.ToRateString(TotalCapacity));
                dict.Add("@TotalReqArea", double.IsNaN(TotalReqArea) ? "" : StringHelper.ToAreaString(TotalReqArea));
                dict.Add("@TotalActArea", double.IsNaN(TotalActArea) || TotalActArea == 0 ?
                    "" : StringHelper.ToAreaString(TotalActArea));

                bool[] redArray = new bool[4];

                // Unlike the data rows, the totals use a plain comparison with no tolerance:
                // capacity 999.99 against a required 1000 already turns the rate cell red.
                if (TotalCapacity < TotalRequiredRate)
                {
                    redArray[0] = true;
                }

                if (TotalActArea < TotalReqArea)
                {
                    redArray[1] = true;
                }

                TableRow row = XamlReader.Parse(parent.rowTotalTemp) as TableRow;

                ObjectHelper.WireDict(row, dict);
                // The total template has one fewer leading cell, so the offset is applied here as
                // for the total row in FillGroup.
                parent.TurnColorForRow(row, redArray, true);

                parent.AddText(ref parent.trgData, ref row, CALCULATIONS);

            }
        }
    }
}

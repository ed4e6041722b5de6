/*
 * Builds a paged relief-system summary from a XAML flow-document template. GenerateReport loads
 * the template and saves the first three data rows as XAML strings, each with and without its
 * first cell. It keeps the fourth row as the "none" row, empties the table and fills it one
 * scenario group at a time. Each row gets its "@" placeholders from a string dictionary and has
 * cells turned red where a required value exceeds what is available. AddText appends a row and
 * runs the page-break check; on a break it stores the current document as a PageWrapper, loads a
 * fresh template and re-points flowDoc and trgData, so callers must re-read anything they looked
 * up earlier. The Remove* methods clear header, body or line row groups so each page keeps only
 * its own parts.
 */
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Tools;
using calnoVio.ReportCommon;
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Markup;

namespace calnoVio.Report.Reports.Others {
    /// <summary>
    /// Builds the relief-system summary pages as FlowDocuments from the
    /// "Others.JallevexReliefSystem" XAML template. Rows are cloned from serialized template rows
    /// and their placeholders are filled by key.
    /// </summary>
    public class JallevexReliefSystemHelper {
        /// <summary>
        /// The document being filled now. AddText replaces it on every page break, so elements
        /// found in it before a break belong to the closed page.
        /// </summary>
        FlowDocument flowDoc;
        ScSystem system;
        /// <summary>
        /// Data row group of the current document. Callers pass it by ref to AddText, so the
        /// reassignment after a page break also updates the caller's variable.
        /// </summary>
        TableRowGroup trgData;
        /// <summary>
        /// Row named "trg_total", looked up inside the data group. It is taken out of the data
        /// group before each spare row is added.
        /// </summary>
        TableRow trgTotal;

        /// <summary>
        /// Templates are kept as XAML strings, so each XamlReader.Parse yields a new row that has
        /// no parent and can be added to any document.
        /// </summary>
        private string rowTemp;
        /// <summary>
        /// The same template without its first cell. It is used for the second and later rows of a
        /// group, where the first row's name cell spans down over them.
        /// </summary>
        private string rowTempNoName;
        private string governingTemp;
        private string governingTempNoName;
        private string rowTotalTemp;
        /// <summary>
        /// Kept as the live row object rather than a string. It is added back unchanged when a
        /// table would otherwise have no data row.
        /// </summary>
        private TableRow noneRowData;

        /// <summary>
        /// The steps must run in this order: each template row is serialized before its first cell
        /// is removed, and all are captured before the row group is cleared. The template must hold
        /// at least four data rows: ordinary, governing, total and "none". The returned paginator
        /// belongs to whatever document flowDoc holds after filling, which is a later document than
        /// the one loaded here if AddText broke pages.
        /// </summary>
        public DocumentPaginator GenerateReport(ScSystem system) {
            this.flowDoc = XamlHelper.Load("Others.JallevexReliefSystem");
            this.system = system;

            // The first block of the template is taken to be a Table that contains a cell named
            // "logoCell".
            ImageHelper.AddMainLogoToCell(XamlHelper.GetElementByName<TableCell>(flowDoc.Blocks.FirstBlock as Table, "logoCell"));

            // The message section stays only at three-digit accuracy. AddText applies the same
            // rule to every new page.
            if (NumberHelper.Accuracy != AccuracyEnum.Digit3) {
                Section secMsg = flowDoc.FindName("sec_msg") as Section;
                flowDoc.Blocks.Remove(secMsg);
            }

            Section secData = XamlHelper.GetTopBlock<Section>(this.flowDoc, "sec_data");

            // WireUnit is called on the column header group here and again in AddText for each new
            // document.
            ObjectHelper.WireUnit(XamlHelper.GetTrg(secData, "trg_data_header"));
            trgData = XamlHelper.GetTrg(secData, "trg_data");
            trgTotal = XamlHelper.GetElementByName<TableRow>(trgData, "trg_total");

            // Row order in the template: 0 is an ordinary scenario row, 1 is the
            // governing-scenario row, 2 is the total row and 3 is the "none" row.
            var oriRow1 = trgData.Rows[0];
            this.rowTemp = XamlWriter.Save(oriRow1);
            // The first cell is removed only after the full row is saved, so the two strings
            // differ by exactly that leading name cell.
            oriRow1.Cells.RemoveAt(0);
            this.rowTempNoName = XamlWriter.Save(oriRow1);

            var oriRow2 = trgData.Rows[1];
            this.governingTemp = XamlWriter.Save(oriRow2);
            oriRow2.Cells.RemoveAt(0);
            this.governingTempNoName = XamlWriter.Save(oriRow2);

            var oriRow3 = trgData.Rows[2];
            this.rowTotalTemp = XamlWriter.Save(oriRow3);

            // This row is still a child of trgData here. The Clear below detaches it, so
            // FillDataTable can add it again later.
            this.noneRowData = trgData.Rows[3];

            trgData.Rows.Clear();
            FillDataTable();

            return ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
        }
        /// <summary>
        /// One checker instance serves every AddText call of this helper.
        /// </summary>
        CheckPageBreak chkPageBrk = new CheckPageBreak();
        /// <summary>
        /// Together with iSecNum and systemNum, passed unchanged to PgBrkCheck and to each
        /// PageWrapper created on a page break.
        /// </summary>
        string strTitle;
        int iSecNum;
        int systemNum;
        List<PageWrapper> pageWrapperList;

        /// <summary>
        /// Table selectors for AddText. They decide which parts are trimmed from the closed page
        /// and from the new one.
        /// </summary>
        const int COMMENTS = 0;
        const int CALCULATIONS = 1;

        /// <summary>
        /// Only the rows are cleared. The group itself stays, so later lookups by this name still
        /// find it.
        /// </summary>
        public void RemoveHeader() {
            TableRowGroup trgRelSysSumHeader = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_rel_sys_sum_header");
            trgRelSysSumHeader.Rows.Clear();
        }

        /// <summary>
        /// Each flag clears one part; the header part also clears the system-title group. Lookups
        /// search the whole document, not only the comments section.
        /// </summary>
        public void RemoveReliefSysCommentTable(bool bHead, bool bText, bool bLine) {
            if (bHead) {
                TableRowGroup trgRelSysCommentHeader = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_relief_comment_header");
                trgRelSysCommentHeader.Rows.Clear();
                TableRowGroup trgSysTitle = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_sysTitle");
                trgSysTitle.Rows.Clear();
            }
            if (bText) {
                TableRowGroup trgCommenteReliefSys = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_comments");
                trgCommenteReliefSys.Rows.Clear();
            }
            if (bLine) {
                TableRowGroup trgCommentLine = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_comment_line");
                trgCommentLine.Rows.Clear();
            }
        }
        /// <summary>
        /// Adds the row and asks the page-break checker about it. On false the row stays and
        /// nothing else changes. On true the row is moved to a fresh copy of the template: the
        /// closed page is trimmed, wrapped and stored, the new page is trimmed and its groups are
        /// re-acquired, and trg is updated through ref. The return value tells callers a break
        /// happened, so they can re-fetch anything they held from the old document.
        /// </summary>
        public bool AddText(ref TableRowGroup trg, ref TableRow row, int iTable) {
            trg.Rows.Add(row);
            bool bRet = chkPageBrk.PgBrkCheck(flowDoc, strTitle, iSecNum, -1);

            if (bRet) {
                // A TableRow can have only one parent group, so it must leave the closed page
                // before it can join the new one.
                trg.Rows.Remove(row);
                // For comments, the closed page loses all calculation-section rows and the comment
                // line. For calculations, it loses only the calculation line. Both paths go
                // through RemoveCalcSummary with its line flag set, which also drops the message
                // section from the closed page.
                if (iTable == COMMENTS) {
                    RemoveCalcSummary(true, true, true);
                    RemoveComments(false, false, true);
                }
                else {
                    RemoveCalcSummary(false, false, true);
                }
                // The paginator of the closed document is stored with the same title, section and
                // system numbers that were used for the page-break check.
                DocumentPaginator docPaginator = ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
                pageWrapperList.Add(new PageWrapper(docPaginator, strTitle, iSecNum, systemNum));

                // Clearing the first table's row groups removes the logo and title table from
                // continuation pages.
                flowDoc = XamlHelper.Load("Others.JallevexReliefSystem");
                (flowDoc.Blocks.FirstBlock as Table).RowGroups.Clear();

                // A continued calculation page drops every comment part and the two calculation
                // headers, so its rows follow on without repeated column headings. A continued
                // comment page drops only the comment header and system title.
                if (iTable == CALCULATIONS) {
                    RemoveComments(true, true, true);
                    RemoveCalcSummary(true, false, false);
                }
                else {
                    RemoveComments(true, false, false);
                }

                if (NumberHelper.Accuracy != AccuracyEnum.Digit3) {
                    Section secMsg = flowDoc.FindName("sec_msg") as Section;
                    flowDoc.Blocks.Remove(secMsg);
                }

                Section secData = XamlHelper.GetTopBlock<Section>(this.flowDoc, "sec_data");

                ObjectHelper.WireUnit(XamlHelper.GetTrg(secData, "trg_data_header"));
                trgData = XamlHelper.GetTrg(secData, "trg_data");
                trgTotal = XamlHelper.GetElementByName<TableRow>(trgData, "trg_total");

                // Removes the sample rows that came with the newly loaded template.
                trgData.Rows.Clear();
                // A caller's own row group (comments, stabilization rows) belongs to the closed
                // page, so the row goes to the group of that name in the new document. A
                // calculations group drops its template row first; the comments caller takes
                // the template from the new group and then removes it.
                if (trg != trgData) {
                    trg = XamlHelper.GetElementByName<TableRowGroup>(this.flowDoc, trg.Name);
                    if (iTable == CALCULATIONS)
                        trg.Rows.Clear();
                }
                // Callers that pass ref this.trgData see trg change with the trgData assignment
                // above, so the comparison finds them equal and the row goes straight into the new
                // data group.
                trg.Rows.Add(row);
            }

            return bRet;
        }
        /// <summary>
        /// Works inside sec_data. The body flag clears the trgData field, which at each call from
        /// AddText is the data group of the current flowDoc.
        /// </summary>
        public void RemoveCalcSummary(bool bHead, bool bBody, bool bline) {
            Section secData = XamlHelper.GetElementByName<Section>(flowDoc, "sec_data");
            if (bHead) {
                TableRowGroup trgRelSysCalcHeader = XamlHelper.GetElementByName<TableRowGroup>(secData, "trg_relief_calc_header");
                trgRelSysCalcHeader.Rows.Clear();
                TableRowGroup trgRelSysDataHeader = XamlHelper.GetElementByName<TableRowGroup>(secData, "trg_data_header");
                trgRelSysDataHeader.Rows.Clear();
            }
            if (bBody) {
                TableRowGroup trgRelSysCalc = XamlHelper.GetElementByName<TableRowGroup>(secData, "trg_data");
                trgData.Rows.Clear();
            }
            if (bline) {
                TableRowGroup trgRelSysCalcLine = XamlHelper.GetElementByName<TableRowGroup>(secData, "trg_line");
                trgRelSysCalcLine.Rows.Clear();
                // Every page that AddText closes comes through here with the line flag set, so the
                // message section survives only in the document still open at the end.
                Section SecMsg = flowDoc.FindName("sec_msg") as Section;
                flowDoc.Blocks.Remove(SecMsg);
            }
        }
        /// <summary>
        /// Same pattern as RemoveReliefSysCommentTable, but the lookups are limited to the
        /// sec_comments section.
        /// </summary>
        public void RemoveComments(bool bHead, bool bBody, bool bline) {
            Section secComment = XamlHelper.GetElementByName<Section>(flowDoc, "sec_comments");
            if (bHead) {
                TableRowGroup trgComenteReliefSys = XamlHelper.GetElementByName<TableRowGroup>(secComment, "trg_relief_comment_header");
                trgComenteReliefSys.Rows.Clear();
                TableRowGroup trgSysTitle = XamlHelper.GetElementByName<TableRowGroup>(secComment, "trg_sysTitle");
                trgSysTitle.Rows.Clear();
            }
            if (bBody) {
                TableRowGroup trgCommentRelief = XamlHelper.GetElementByName<TableRowGroup>(secComment, "trg_comments");
                trgCommentRelief.Rows.Clear();
            }
            if (bline) {
                TableRowGroup trgCommentLine = XamlHelper.GetElementByName<TableRowGroup>(secComment, "trg_comment_line");
                trgCommentLine.Rows.Clear();
            }
        }
        /// <summary>
        /// Document-wide counterpart of RemoveCalcSummary. Unlike it, this clears the data group
        /// found by name and never touches the message section.
        /// </summary>
        public void RemoveReliefSysCalcTable(bool bHead, bool bText, bool bLine) {
            if (bHead) {
                TableRowGroup trgRelSysCalcHeader = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_relief_calc_header");
                trgRelSysCalcHeader.Rows.Clear();
                TableRowGroup trgRelSysDataHeader = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_data_header");
                trgRelSysDataHeader.Rows.Clear();
            }
            if (bText) {
                TableRowGroup trgRelSysCalc = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_data");
                trgRelSysCalc.Rows.Clear();
            }
            if (bLine) {
                TableRowGroup trgRelSysCalcLine = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_line");
                trgRelSysCalcLine.Rows.Clear();
            }
        }

        /// <summary>
        /// Writes the system name into the first run of the title row, then adds one numbered row
        /// per comment through AddText. The numbering counter is never reset, so numbers carry on
        /// across page breaks: a comment that lands first on a new page still gets its running
        /// number, such as 7.
        /// </summary>
        private void FillCommentsTable() {
            Section secComment = XamlHelper.GetTopBlock<Section>(this.flowDoc, "sec_comments");

            // system name
            var trgSysTitle = XamlHelper.GetTrg(secComment, "trg_sysTitle");
            ((trgSysTitle.Rows[0].Cells[0].Blocks.FirstBlock as Paragraph).Inlines.FirstInline as Run).Text = this.system.Name;

            //comment table
            TableRowGroup trgCommenteReliefSys = XamlHelper.GetTrg(secComment, "trg_comments");
            // The first row of the group serves as the template and is cleared before filling. An
            // empty comment list leaves the group with no rows.
            string rowTemp = XamlWriter.Save(trgCommenteReliefSys.Rows[0]);
            trgCommenteReliefSys.Rows.Clear();

            List<string> commentList = this.system.GetCommentForAll();
            int i = 1;
            foreach (string comment in commentList) {
                // Parsing the string gives each comment its own row, not shared with the template.
                TableRow row = XamlReader.Parse(rowTemp) as TableRow;
                (((row.Cells[0].Blocks.FirstBlock as Paragraph).Inlines.FirstInline) as Run).Text = (i++).ToString() ?? "";
                ((row.Cells[1].Blocks.FirstBlock as Paragraph).Inlines.FirstInline as Run).Text = comment;
                // After a page break trg_comments belongs to the new document, so the group and
                // its template are looked up again and its sample row, ahead of the row just
                // carried over, is removed.
                if (AddText(ref trgCommenteReliefSys, ref row, COMMENTS)) {
                    trgCommenteReliefSys = XamlHelper.GetTrg(XamlHelper.GetTopBlock<Section>(this.flowDoc, "sec_comments"), "trg_comments");
                    rowTemp = XamlWriter.Save(trgCommenteReliefSys.Rows[0]);
                    trgCommenteReliefSys.Rows.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Groups are filled in list order. Deflagration groups are skipped entirely, and the
        /// "none" row is added either when the system has no groups or when no group produced a
        /// row.
        /// </summary>
        private void FillDataTable() {
            // 如果沒有安全對策，填 None 的那一行
            if (this.system.ScenarioGroupList.Count == 0) {
                this.AddText(ref this.trgData, ref this.noneRowData, CALCULATIONS);
                return;
            }

            foreach (var group in system.ScenarioGroupList) {
                // 忽略 Deflagration 的安全對策
                if (Constants.IsDeflagrationScenario(group.ScName)) {
                    continue;
                }

                this.FillGroup(group);
            }

            // 如果一行都沒有填到，填 None 的那一行
            if (this.trgData.Rows.Count == 0) {
                this.AddText(ref this.trgData, ref this.noneRowData, CALCULATIONS);
            }
        }


        /// <summary>
        /// 从 ScenarioGroup 里搜索特定的 CapacityScenario
        /// </summary>
        /// <param name="group"></param>
        /// <param name="pidName"></param>
        /// <returns></returns>
        private CapacityScenario FindCapSc(ScenarioGroup group, string pidName) {
            // 先从正常的找
            foreach (CapacityScenario capSc in group.CapList) {
                if (!ReferenceEquals(capSc.Piping, null) && capSc.Piping.Name == pidName) {
                    return capSc;
                }
            }
            // 再从备用的找
            foreach (CapacityScenario capSc in group.SpareCapList) {
                if (!ReferenceEquals(capSc.Piping, null) && capSc.Piping.Name == pidName) {
                    return capSc;
                }
            }
            // 再从support的找
            foreach (CapacityScenario capSc in group.CapSupportList) {
                if (!ReferenceEquals(capSc.Piping, null) && capSc.Piping.Name == pidName) {
                    return capSc;
                }
            }
            return null;
        }
        /// <summary>
        /// 填一个 Scenario 组
        /// </summary>
        /// <param name="group3"></param>
        private void FillGroup(ScenarioGroup group3) {
            // Starts by counting capacity rows. The spare loop keeps incrementing it to decide
            // which spare row, if any, is the group's first.
            int createdRowCount = 0;    //count rows of one scenario
            // Running totals use the displayed unit values (Val), not SI values, and feed only the
            // total row.
            double totalRateReal = 0;
            double totalNeededCapacity = 0;
            double totalReqArea = 0;
            double totalActArea = 0;

            int nCapacityCount = group3.CapList.Count;
            int nSpareCount = group3.SpareCapList.Count;

            List<TurnRedData> turnRedDataList = new List<TurnRedData>();

            #region 動態的情況
            if (!ReferenceEquals(group3.MainSc, null) && !ReferenceEquals(group3.MainSc.CalcObj, null) && group3.MainSc.CalcObj is DynamicBaseObj && (group3.MainSc.CalcObj as DynamicBaseObj).PipingCount > 1) {
                #region 動態的情況，打印單獨的動態結果
                DynamicBaseObj dObj = group3.MainSc.CalcObj as DynamicBaseObj;
                this.FillDynamicGroup(group3, dObj);
                return;
                #endregion
            }
            #endregion

            #region 沒有 Capacity，也沒有 Spare，只有 Required 的情況
            if (nCapacityCount == 0 && nSpareCount == 0) {
                this.FillRequiredOnlyRow(group3);
                return;
            }
            #endregion

            // A group counts as governing only if its main scenario is the very object the system
            // holds as its governing scenario.
            bool governing = (!ReferenceEquals(group3.MainSc, null)) && ReferenceEquals(group3.MainSc, this.system.GoverningScenario);
            string strTempRow = governing ? this.governingTemp : this.rowTemp;
            string strTempRowNoName = governing ? this.governingTempNoName : this.rowTempNoName;

            int groupRowIndex = 0;

            for (int capIdx = 0; capIdx < nCapacityCount; capIdx++) {
                CapacityScenario capSc = group3.CapList[capIdx];
                Dictionary<string, string> dict = new Dictionary<string, string>();

                // Flag slots: 0 means required rate above capacity, 1 means required area above
                // actual area, 2 is inlet pressure loss and 3 is backpressure. TurnColorForRow
                // maps them to cells 3, 5, 7 and 8.
                bool[] bRed = new bool[4];

                this.FillVaporQuality(dict, capSc);

                IReliefDevice device = capSc.ReliefDevice;

                dict.Add("@ScName", group3.ScName);

                DivQuantity requiredRateAnu = null;
                DivQuantity capacityAnu = null;
                Quantity requiredAreaAnu = null;
                Quantity actualAreaAnu = null;
                // With a relief device, rate and required area are shared out by area and added to
                // the totals.
                if (device != null) {
                    PRV prv = device as PRV;

                    // 如果是管道出口的情况
                    bool isPipeOrLPV = device is Piping || (prv != null && prv.IsLowPressureVent);

                    // 如果是 Rupture Disk 的话
                    bool isRD = device is RD;

                    dict.Add("@PrdName", device.Name);

                    /* requiredRate, capacity, requiredArea and actualArea */
                    // actual area
                    actualAreaAnu = capSc.ActualArea;
                    // Actual area is always shown and totalled, even when the main scenario has no
                    // required rate.
                    dict.Add("@ActualArea", StringHelper.ToAreaString(actualAreaAnu.Val));

                    totalActArea += actualAreaAnu.Val;

                    //col6 requierd rate need to be changed proportionally
                    double requiredRateProportion = 1.0;
                    if (ReferenceEquals(group3.MainSc, null) || ReferenceEquals(group3.MainSc.RequiredFlowRate, null)) {
                        dict.Add("@Rate", "");
                    }
                    else {
                        // This device's share of the required rate is its SI actual area over the
                        // group's total SI area. For example, with areas 3 and 1 out of a total of
                        // 4 and a required rate of 100, the two rows show 75 and 25.
                        requiredRateProportion = actualAreaAnu.SiVal / group3.TotalAreaSi;

                        // requierd rate
                        requiredRateAnu = group3.MainSc.RequiredFlowRate * requiredRateProportion;
                        dict.Add("@Rate", StringHelper.ToRateString(requiredRateAnu.Val));
                        totalRateReal += requiredRateAnu.Val;
                    }

                    // capacity
                    capacityAnu = capSc.CapObj.DeviceCapacity;
                    // The capacity is left blank when it is missing or not valid, and only valid
                    // capacities are added to the total.
                    dict.Add("@Capacity", capacityAnu == null || capacityAnu.NotValid ? "" : StringHelper.ToRateString(capacityAnu.Val));
                    if (capacityAnu != null && capacityAnu.IsValid) {
                        totalNeededCapacity += capacityAnu.Val;
                    }

                    //col10 & 11 PLoss and cBackPressure
                    if (isPipeOrLPV || isRD) {
                        // Pipe outlets, low-pressure vents and rupture disks get "NA" for both
                        // pressure columns.
                        dict.Add("@InletPLoss", "NA");
                        dict.Add("@Backpressure", "NA");
                    }
                    else {
                        // 从 Stability 那里取得一些数据
                        CapacityScenario sta;
                        // Values come from the linked stability scenario when there is one,
                        // otherwise from this scenario. If either lookup throws, the exception is
                        // dropped, and any pressure entry not yet added stays out of the
                        // dictionary.
                        try {
                            if (ReferenceEquals(capSc.StabilityScenario, null)) {
                                sta = capSc;
                            }
                            else {
                                sta = capSc.StabilityScenario;
                            }

                            bool isRed = false;
                            double actualLoss = 0;
                            // The isRed output sets flag 2 for inlet loss; the second call sets
                            // flag 3 for backpressure.
                            string str = NumberHelper.GetInletPStr(sta, device, out isRed, out actualLoss);
                            dict.Add("@InletPLoss", str);
                            bRed[2] = isRed;

                            str = NumberHelper.GetBackPStr(sta, device, out isRed, out actualLoss, false);
                            dict.Add("@Backpressure", str);
                            bRed[3] = isRed;
                        }
                        catch (Exception) {
                            sta = null;
                        }
                    }

                    // Required Area
                    string fs = StringHelper.ToAreaString(group3.MainSc.RequiredArea, -1);
                    // An area that formats to an empty string with the -1 argument is handled the
                    // same as a missing one.
                    if (ReferenceEquals(group3.MainSc, null) || group3.MainSc.RequiredArea == null || fs == "") {
                        dict.Add("@RequiredArea", "");
                    }
                    else {
                        // The required area is scaled by the same area share as the rate before it
                        // is shown and summed.
                        requiredAreaAnu = group3.MainSc.RequiredArea * requiredRateProportion;
                        dict.Add("@RequiredArea", StringHelper.ToAreaString(requiredAreaAnu.Val));
                        totalReqArea += requiredAreaAnu.Val;
                    }
                }
                else {
                    /* device == null */

                    dict.Add("@PrdName", "");

                    // actual area
                    actualAreaAnu = capSc.Piping.MinArea;
                    // Without a device the piping's minimum area is shown, along with the full,
                    // unshared required rate and area. Nothing from this branch is added to the
                    // group totals.
                    dict.Add("@ActualArea", StringHelper.ToAreaString(actualAreaAnu.Val));

                    // requierd rate
                    if (ReferenceEquals(group3.MainSc, null)) {
                        dict.Add("@Rate", "");
                    }
                    else {
                        requiredRateAnu = group3.MainSc.RequiredFlowRate;
                        dict.Add("@Rate", StringHelper.ToRateString(requiredRateAnu.Val));
                    }

                    // capacity
                    capacityAnu = capSc.CapObj.DeviceCapacity;
                    dict.Add("@Capacity", capacityAnu == null || capacityAnu.NotValid ? "" : StringHelper.ToRateString(capacityAnu.Val));

                    dict.Add("@InletPLoss", "NA");
                    dict.Add("@Backpressure", "NA");

                    if (ReferenceEquals(group3.MainSc, null)) {
                        dict.Add("@RequiredArea", "");
                    }
                    else {
                        requiredAreaAnu = group3.MainSc.RequiredArea;
                        dict.Add("@RequiredArea", StringHelper.ToAreaString(requiredAreaAnu.Val));
                    }
                }

                // 判断是否需要标红
                if (!ReferenceEquals(requiredRateAnu, null) && !ReferenceEquals(capacityAnu, null) && requiredRateAnu.SiVal >= 0 && capacityAnu.SiVal >= 0 && requiredRateAnu.SiVal > capacityAnu.SiVal && requiredRateAnu.SiVal - capacityAnu.SiVal > 0.00001 * requiredRateAnu.SiVal) {
                    // Red only when required exceeds capacity by more than 0.001 percent of the
                    // required value. For example, required 100 against capacity 99.9995 differs
                    // by 0.0005, below 0.001, so the cell stays plain; capacity 99.99 differs by
                    // 0.01 and turns red. Negative values never trigger it.
                    bRed[0] = true;
                }
                if (!ReferenceEquals(requiredAreaAnu, null) && requiredAreaAnu.SiVal > actualAreaAnu.SiVal && requiredAreaAnu.SiVal - actualAreaAnu.SiVal > 0.00001 * requiredAreaAnu.SiVal) {
                    // Same relative tolerance for area. Here there is no sign check, and actual
                    // area is always set by this point.
                    bRed[1] = true;
                }

                // The post-increment makes only the group's first capacity row use the full
                // template, with the scenario-name cell.
                if (groupRowIndex++ == 0) {
                    TableRow row = XamlReader.Parse(strTempRow) as TableRow;
                    ObjectHelper.WireDict(row, dict);
                    TurnRedData info = new TurnRedData() {
                        Row = row,
                        RedList = bRed,
                        ShouldMinorsOne = false,
                    };
                    turnRedDataList.Add(info);
                    if (nCapacityCount > 1) {
                        // The name cell spans every capacity row plus the total row: three
                        // capacities give a span of four. Its background is copied from the row,
                        // so the spanned area matches.
                        row.Cells[0].RowSpan = nCapacityCount + 1;
                        row.Cells[0].Background = row.Background;
                    }

                    // Capacity rows are added to trgData directly, without going through AddText,
                    // so no page-break check runs for them.
                    trgData.Rows.Add(row);
                }
                else { //多餘的第一行是沒有 system 欄的 
                    // ShouldMinorsOne marks that this row lacks the first cell, so its red-cell
                    // indexes shift down by one.
                    TableRow row = XamlReader.Parse(strTempRowNoName) as TableRow;
                    ObjectHelper.WireDict(row, dict);

                    TurnRedData info = new TurnRedData() {
                        Row = row,
                        RedList = bRed,
                        ShouldMinorsOne = true,
                    };
                    turnRedDataList.Add(info);

                    trgData.Rows.Add(row);
                }

                createdRowCount++;
            }

            // A total row is written only when two or more capacity rows were written.
            if (createdRowCount > 1) {
                Dictionary<string, string> rowDict = new Dictionary<string, string>();
                rowDict.Add("@TotalRate", StringHelper.ToRateString(totalRateReal));
                // A zero capacity total or zero actual-area total shows blank. A zero rate or
                // required-area total still prints as a number.
                if (totalNeededCapacity == 0) {
                    rowDict.Add("@TotalCapacity", "");
                }
                else {
                    rowDict.Add("@TotalCapacity", StringHelper.ToRateString(totalNeededCapacity));
                }
                rowDict.Add("@TotalReqArea", StringHelper.ToAreaString(totalReqArea));
                if (totalActArea == 0) {
                    rowDict.Add("@TotalActArea", "");
                }
                else {
                    rowDict.Add("@TotalActArea", StringHelper.ToAreaString(totalActArea));
                }

                bool[] bTotalRed = new bool[4];

                // The total row is added directly after the last capacity row, which the name
                // cell's span already allows for.
                TableRow row = XamlReader.Parse(this.rowTotalTemp) as TableRow;
                ObjectHelper.WireDict(row, rowDict);

                trgData.Rows.Add(row);

                // Group totals override individual flags. For example, capacities 60 and 50
                // against shared rates 70 and 30 mark the first row red, but 110 exceeds 100, so
                // that flag is cleared and the total stays plain. Equal totals fail the strict
                // test, so the total cell turns red and the row flags are kept.
                if (totalNeededCapacity > totalRateReal) {
                    foreach (var v in turnRedDataList) {
                        v.RedList[0] = false;
                    }
                }
                else {
                    bTotalRed[0] = true;
                }
                // Same rule for area: the individual area flags are cleared only when total actual
                // area is strictly greater than total required area.
                if (totalActArea > totalReqArea) {
                    foreach (var v in turnRedDataList) {
                        v.RedList[1] = false;
                    }
                }
                else {
                    bTotalRed[1] = true;
                }

                // The total row is coloured at once with the one-cell shift. Capacity rows are
                // coloured only after the spare loop.
                this.TurnColorForRow(row, bTotalRed, true);
            }

            // spare
            for (int spareIdx = 0; spareIdx < nSpareCount; spareIdx++) {
                // Spare rows come after the total row and are not covered by the name cell's span.
                CapacityScenario capSc = group3.SpareCapList[spareIdx];
                // The row named trg_total is taken out of the current data group before each spare
                // row is added.
                this.trgData.Rows.Remove(trgTotal);
                Dictionary<string, string> dict;
                // Entries 0 to 2 are cleared further down, whatever this branch sets.
                bool[] bRed = new bool[5];

                IReliefDevice device = capSc.ReliefDevice;

                DivQuantity capacityAnu = null;
                Quantity actualAreaAnu = null;
                if (device != null) {
                    PRV prv = device as PRV;

                    // 如果是管道出口的情况
                    bool isPipeOrLPV = device is Piping || (prv != null && prv.IsLowPressureVent);

                    // 如果是 Rupture Disk 的话
                    bool isRD = device is RD;

                    dict = new Dictionary<string, string>();

                    this.FillVaporQuality(dict, capSc);

                    dict.Add("@ScName", group3.ScName);

                    string name;
                    // For example, a device named "A" is shown as "A[SPARE]".
                    if (device.IsSpare) {
                        name = $"{device.Name}[SPARE]";
                    }
                    else {
                        name = device.Name;
                    }
                    dict.Add("@PrdName", name);  // Spare device不需要標紅

                    /* actualArea, rate, capacity, inletLoss and backPressure */
                    // actual area
                    actualAreaAnu = capSc.ActualArea;
                    dict.Add("@ActualArea", StringHelper.ToAreaString(actualAreaAnu.Val));
                    // These additions to the totals come after the total row has already been
                    // built, so they change nothing that is shown.
                    totalActArea += actualAreaAnu.Val;

                    // A spare carries no share of the required rate, so rate and required area
                    // show "NA".
                    dict.Add("@Rate", "NA");

                    // capacity
                    capacityAnu = capSc.CapObj.DeviceCapacity;
                    dict.Add("@Capacity", capacityAnu == null || capacityAnu.NotValid ? "" : StringHelper.ToRateString(capacityAnu.Val));
                    if (capacityAnu != null && capacityAnu.IsValid) {
                        totalNeededCapacity += capacityAnu.Val;
                    }

                    // p-loss and backpressure
                    if (isPipeOrLPV || isRD) {
                        dict.Add("@InletPLoss", "NA");
                        dict.Add("@Backpressure", "NA");
                    }
                    else {
                        // 从 Stability 那里取得一些数据
                        CapacityScenario sta;
                        // Same source choice as for capacity rows, except that no exception
                        // handler surrounds these lookups.
                        if (ReferenceEquals(capSc.StabilityScenario, null)) {
                            sta = capSc;
                        }
                        else {
                            sta = capSc.StabilityScenario;
                        }

                        bool isRed;
                        double actualLoss;
                        string str;
                        str = NumberHelper.GetInletPStr(sta, device, out isRed, out actualLoss);
                        dict.Add("@InletPLoss", str);
                        bRed[3] = isRed;

                        str = NumberHelper.GetBackPStr(sta, device, out isRed, out actualLoss, false);
                        dict.Add("@Backpressure", str);
                        bRed[4] = isRed;
                    }

                    dict.Add("@RequiredArea", "NA");
                }
                else {
                    // This branch adds no @ScName or @VaporQuality entry to the dictionary.
                    dict = new Dictionary<string, string>();
                    dict.Add("@PrdName", "");
                    actualAreaAnu = capSc.Piping.MinArea;
                    dict.Add("@ActualArea", StringHelper.ToAreaString(actualAreaAnu.Val));

                    dict.Add("@Rate", "NA");

                    capacityAnu = capSc.CapObj.DeviceCapacity;
                    dict.Add("@Capacity", capacityAnu == null || capacityAnu.NotValid ? "" : StringHelper.ToRateString(capacityAnu.Val));

                    dict.Add("@InletPLoss", "NA");
                    dict.Add("@Backpressure", "NA");

                    dict.Add("@RequiredArea", "NA");
                }

                bRed[0] = false;
                bRed[1] = false;
                bRed[2] = false;

                // This is true only when the group had no capacity rows, making the first spare
                // the group's first row. Both branches parse the full template and differ only in
                // the flag that shifts red-cell indexes.
                if (createdRowCount++ == 0) {
                    TableRow row = XamlReader.Parse(strTempRow) as TableRow;

                    ObjectHelper.WireDict(row, dict);

                    TurnRedData info = new TurnRedData() {
                        Row = row,
                        RedList = bRed,
                        ShouldMinorsOne = false,
                    };
                    turnRedDataList.Add(info);

                    trgData.Rows.Add(row);
                }
                else {
                    TableRow row = XamlReader.Parse(strTempRow) as TableRow;

                    ObjectHelper.WireDict(row, dict);
                    TurnRedData info = new TurnRedData() {
                        Row = row,
                        RedList = bRed,
                        ShouldMinorsOne = true,
                    };
                    turnRedDataList.Add(info);

                    trgData.Rows.Add(row);
                }
            }

            // 讓數據標紅
            foreach (var v in turnRedDataList) {
                // Colouring waits until now so that the total-row comparisons above can clear
                // flags before any cell is turned red.
                this.TurnColorForRow(v.Row, v.RedList, v.ShouldMinorsOne);
            }
        }

        /// <summary>
        /// 填单个Scenario的Vapor Quality
        /// </summary>
        /// <param name="dict"></param>
        /// <param name="capSc"></param>
        private void FillVaporQuality(Dictionary<string, string> dict, CapacityScenario capSc) {
            // The mass percent is turned into a fraction with two decimals: 85 becomes "0.85". A
            // missing stream or a NaN percent gives a blank entry.
            if (!ReferenceEquals(capSc, null) && !ReferenceEquals(capSc.CapStream, null) && !double.IsNaN(capSc.CapStream.MassPercentVap)) {
                dict.Add("@VaporQuality", (capSc.CapStream.MassPercentVap / 100).ToString("#,0.00"));
            }
            else {
                dict.Add("@VaporQuality", "");
            }
        }

        private double FillRequiredRate(Dictionary<string, string> dict, CapacityScenario capSc, ScenarioGroup group) {
            double requiredRate = double.NaN;

            DivQuantity requiredRateAnu = null;
            if (!ReferenceEquals(group.MainSc, null) && group.MainSc.RequiredArea.IsValid && group.MainSc.RequiredFlowRate.IsValid && !ReferenceEquals(capSc, null) && capSc.ActualArea.IsValid) {
                double proportion = capSc.ActualArea.SiVal / group.TotalAreaSi;
                requiredRateAnu = group.MainSc.RequiredFlowRate * proportion;
            }
            if (ReferenceEquals(requiredRateAnu, null) && !ReferenceEquals(group.MainSc, null) && group.MainSc.RequiredFlowRate.IsValid) {
                requiredRateAnu = group.MainSc.RequiredFlowRate;
            }

            if (!ReferenceEquals(requiredRateAnu, null)) {
                dict.Add("@Rate", StringHelper.ToRateString(requiredRateAnu.Val));
                requiredRate = requiredRateAnu.Val;
            }
            else {
                dict.Add("@Rate", "");
            }

            return requiredRate;
        }

        private double FillDeviceCapacity(Dictionary<string, string> dict, CapacityScenario capSc) {
            double capacity = double.NaN;
            bool hasValue = false;

            if (!ReferenceEquals(capSc, null) && !ReferenceEquals(capSc.CapObj, null)) {
                DivQuantity capacityAnu = capSc.CapObj.DeviceCapacity;
                if (!ReferenceEquals(capacityAnu, null) && capacityAnu.IsValid) {
                    dict.Add("@Capacity", StringHelper.ToRateString(capacityAnu.Val));
                    capacity = capacityAnu.Val;
                    hasValue = true;
                }
            }

            if (!hasValue) {
                dict.Add("@Capacity", "");
            }

            return capacity;
        }

        /// <summary>
        /// Unlike FillRequiredRate there is no unshared fallback: without valid areas the entry is
        /// blank and the result is NaN. With an actual area of 2 out of a group total of 8 and a
        /// required area of 40, it shows 10.
        /// </summary>
        private double FillRequiredArea(Dictionary<string, string> dict, CapacityScenario capSc, ScenarioGroup group) {
            double requiredArea = double.NaN;
            bool hasValue = false;

            if (!ReferenceEquals(group.MainSc, null) && group.MainSc.RequiredArea.IsValid && !ReferenceEquals(capSc, null) && capSc.ActualArea.IsValid) {
                double proportion = capSc.ActualArea.SiVal / group.TotalAreaSi;

                Quantity requiredAreaAnu = group.MainSc.RequiredArea * proportion;
                dict.Add("@RequiredArea", StringHelper.ToAreaString(requiredAreaAnu.Val));
                requiredArea = requiredAreaAnu.Val;
                hasValue = true;
            }

            if (!hasValue) {
                dict.Add("@RequiredArea", "");
            }

            return requiredArea;
        }

        /// <summary>
        /// Shows the scenario's own actual area only when it is valid. Otherwise the entry is blank
        /// and the result is NaN.
        /// </summary>
        private double FillActualArea(Dictionary<string, string> dict, CapacityScenario capSc) {
            double actualArea = double.NaN;
            bool hasValue = false;

            if (!ReferenceEquals(capSc, null)) {
                Quantity actualAreaAnu = capSc.ActualArea;
                if (actualAreaAnu.IsValid) {
                    dict.Add("@ActualArea", StringHelper.ToAreaString(actualAreaAnu.Val));
                    actualArea = actualAreaAnu.Val;
                    hasValue = true;
                }
            }

            if (!hasValue) {
                dict.Add("@ActualArea", "");
            }

            return actualArea;
        }

        /// <summary>
        /// Returns two flags, inlet loss first and backpressure second. Both stay false for "NA"
        /// cases and when there is no device. The pressure values are read from capSc itself, not
        /// from a stability scenario.
        /// </summary>
        private bool[] Fill_DeviceName_PLoss_BackP(Dictionary<string, string> dict, CapacityScenario capSc) {
            bool isExcessIlp = false;
            bool isExcessBp = false;

            if (!ReferenceEquals(capSc, null) && !ReferenceEquals(capSc.ReliefDevice, null)) {
                IReliefDevice device = capSc.ReliefDevice;

                dict.Add("@PrdName", device.Name);

                PRV prv = device as PRV;

                // 如果是管道出口的情况
                bool isPipeOrLPV = device is Piping || (prv != null && prv.IsLowPressureVent);

                // 如果是 Rupture Disk 的话
                bool isRD = device is RD;

                if (isPipeOrLPV || isRD) {
                    dict.Add("@InletPLoss", "NA");
                    dict.Add("@Backpressure", "NA");
                }
                else {
                    string str;
                    double actualLoss;
                    str = NumberHelper.GetInletPStr(capSc, device, out isExcessIlp, out actualLoss);
                    dict.Add("@InletPLoss", str);

                    str = NumberHelper.GetBackPStr(capSc, device, out isExcessBp, out actualLoss, false);
                    dict.Add("@Backpressure", str);
                }
            }
            else {
                dict.Add("@PrdName", "");
                dict.Add("@InletPLoss", "NA");
                dict.Add("@Backpressure", "NA");
            }

            return new bool[] { isExcessIlp, isExcessBp };
        }

        /// <summary>
        /// 动态模型的 Capacity Scenario 的一些结果
        /// </summary>
        private class RowResult {
            public double RequiredRate {
                get;
                set;
            }

            public double DeviceCapacity {
                get;
                set;
            }

            public double RequiredArea {
                get;
                set;
            }

            public double ActualArea {
                get;
                set;
            }

            public bool[] IsRedArray {
                get;
                private set;
            }

            public RowResult() {
                this.IsRedArray = new bool[4];
            }

            public void CalcRedArray() {
                // Both values must be present and non-zero, and the excess must pass the same
                // 0.001 percent relative tolerance as in FillGroup. For example, a required rate
                // of 50 against a capacity of 49 turns red, while 0 against anything never does.
                this.IsRedArray[0] = !double.IsNaN(this.RequiredRate) && !double.IsNaN(this.DeviceCapacity)
                    && this.RequiredRate != 0 && this.DeviceCapacity != 0 && this.RequiredRate > this.DeviceCapacity && this.RequiredRate - this.DeviceCapacity > 0.00001 * this.RequiredRate;

                this.IsRedArray[1] = !double.IsNaN(this.RequiredArea) && !double.IsNaN(this.ActualArea)
                    && this.RequiredArea != 0 && this.ActualArea != 0 && this.RequiredArea > this.ActualArea && this.RequiredArea - this.ActualArea > 0.00001 * this.RequiredArea;
            }
        }

        /// <summary>
        /// Accumulates the dynamic rows of one group and writes their total row. It keeps the
        /// helper that created it so it can reach the total template, trgData and AddText.
        /// </summary>
        private class TotalRowData {
            private JallevexReliefSystemHelper parent;

            public TotalRowData(JallevexReliefSystemHelper parent) {
                this.parent = parent;
            }

            public double TotalRequiredRate {
                get;
                set;
            }

            public double TotalCapacity {
                get;
                set;
            }

            public double TotalReqArea {
                get;
                set;
            }

            public double TotalActArea {
                get;
                set;
            }

            /// <summary>
            /// A NaN in any row result carries into the matching total, which AddTotalRow then
            /// shows blank.
            /// </summary>
            public void AddRowResult(RowResult result) {
                this.TotalRequiredRate += result.RequiredRate;
                this.TotalCapacity += result.DeviceCapacity;
                this.TotalReqArea += result.RequiredArea;
                this.TotalActArea += result.ActualArea;
            }

            public void AddTotalRow() {
                Dictionary<string, string> rowDict = new Dictionary<string, string>();
                rowDict.Add("@TotalRate", double.IsNaN(this.TotalRequiredRate) ? "" : StringHelper.ToRateString(this.TotalRequiredRate));
                rowDict.Add("@TotalCapacity", double.IsNaN(this.TotalCapacity) || this.TotalCapacity == 0 ? "" : StringHelper.ToRateString(this.TotalCapacity));
                rowDict.Add("@TotalReqArea", double.IsNaN(this.TotalReqArea) ? "" : StringHelper.ToAreaString(this.TotalReqArea));
                rowDict.Add("@TotalActArea", double.IsNaN(this.TotalActArea) || this.TotalActArea == 0 ? "" : StringHelper.ToAreaString(this.TotalActArea));

                // Here the total turns red only when capacity or actual area is strictly less, so
                // equal totals stay plain, unlike the total-row rule in FillGroup.
                bool[] totalIsRed = new bool[4];
                if (this.TotalCapacity < this.TotalRequiredRate) {
                    totalIsRed[0] = true;
                }
                if (this.TotalActArea < this.TotalReqArea) {
                    totalIsRed[1] = true;
                }

                TableRow totalRow = XamlReader.Parse(this.parent.rowTotalTemp) as TableRow;
                ObjectHelper.WireDict(totalRow, rowDict);
                this.parent.TurnColorForRow(totalRow, totalIsRed, true);

                // Passing the helper's own field by ref means a page break here leaves the helper
                // pointing at the new data group.
                this.parent.AddText(ref this.parent.trgData, ref totalRow, CALCULATIONS);
            }
        }

        /// <summary>
        /// 填动态结果中的一行
        /// </summary>
        /// <param name="dObj"></param>
        /// <param name="dCapObj"></param>
        /// <param name="pipe"></param>
        /// <param name="dict"></param>
        /// <returns></returns>
        private RowResult FillDynamicRow(DynamicBaseObj dObj, DynamicBaseObj dCapObj, int pipe, Dictionary<string, string> dict) {
            RowResult result = new RowResult();

            /* device capacity */
            Piping capPipe = null;
            if (ReferenceEquals(dCapObj, null)) {
                double qual = dObj.GetVaporQuality(pipe, dObj.MaxFlowIndex2);
                dict.Add("@VaporQuality", qual.ToString("0.00"));

                dict.Add("@Capacity", "");
                dict.Add("@ActualArea", "");
                dict.Add("@InletPLoss", "NA");
                dict.Add("@Backpressure", "NA");
            }
            else {
                double qual = dCapObj.GetVaporQuality(pipe, dCapObj.MaxFlowIndex2);
                dict.Add("@VaporQuality", qual.ToString("0.00"));

                result.DeviceCapacity = UnitTool.ToMassPerTime(dCapObj.GetFlow(pipe, dCapObj.MaxFlowIndex2));
                dict.Add("@Capacity", StringHelper.ToRateString(result.DeviceCapacity));

                capPipe = dCapObj.PipingArray[pipe];

                if (ReferenceEquals(capPipe, null)) {
                    // The capacity text is blanked when the capacity object has no piping in this
                    // slot. The value already stored in DeviceCapacity is kept and still counts
                    // toward the totals.
                    dict["@Capacity"] = "";
                    dict.Add("@ActualArea", "");
                    dict.Add("@InletPLoss", "NA");
                    dict.Add("@Backpressure", "NA");
                }
                else {
                    if (capPipe.UseDeratedArea && capPipe.ReliefDevice is PRV) {
                        result.ActualArea = (capPipe.ReliefDevice as PRV).DesignArea.Val;
                    }
                    else {
                        result.ActualArea = capPipe.ReliefDevice.FlowArea.Val;
                    }
                    dict.Add("@ActualArea", StringHelper.ToAreaString(result.ActualArea));

                    double loss = dCapObj.GetInletPLoss(pipe, dCapObj.MaxFlowIndex2);
                    bool isRed;
                    dict.Add("@InletPLoss", NumberHelper.GetInletPStr(loss, dCapObj, capPipe.ReliefDevice, out isRed));
                    result.IsRedArray[2] = isRed;

                    double backP = dCapObj.GetBackP(pipe, dCapObj.MaxFlowIndex2);
                    // The string key passed to GetBackPStr depends only on whether the capacity
                    // object is a Dynamic2pObj.
                    dict.Add("@Backpressure", NumberHelper.GetBackPStr(backP, dCapObj is Dynamic2pObj ? "m2p" : "mugf", capPipe.ReliefDevice, out isRed));
                    result.IsRedArray[3] = isRed;
                }
            }

            /* required rate */
            result.RequiredRate = UnitTool.ToMassPerTime(dObj.GetFlow(pipe, dObj.MaxFlowIndex2));
            dict.Add("@Rate", StringHelper.ToRateString(result.RequiredRate));

            // This slot is known to hold piping, because FillDynamicGroup only calls in for
            // non-null slots.
            Piping reqPipe = dObj.PipingArray[pipe];
            if (reqPipe.UseDeratedArea && reqPipe.ReliefDevice is PRV) {
                result.RequiredArea = (reqPipe.ReliefDevice as PRV).DesignArea.Val;
            }
            else {
                result.RequiredArea = reqPipe.ReliefDevice.FlowArea.Val;
            }
            dict.Add("@RequiredArea", StringHelper.ToAreaString(result.RequiredArea));

            // red or not
            result.CalcRedArray();

            // The device name comes from the capacity piping when it exists, otherwise from the
            // required piping.
            IReliefDevice device;
            if (!ReferenceEquals(capPipe, null)) {
                device = capPipe.ReliefDevice;
            }
            else {
                device = reqPipe.ReliefDevice;
            }
            if (!ReferenceEquals(device, null)) {
                // The indexer sets the name whether or not the key is already present.
                dict["@PrdName"] = device.Name;
            }
            else {
                dict["@PrdName"] = "";
            }

            return result;
        }

        /// <summary>
        /// 填一组动态的场景
        /// </summary>
        /// <param name="group3"></param>
        /// <param name="dObj"></param>
        private void FillDynamicGroup(ScenarioGroup group3, DynamicBaseObj dObj) {
            bool governing = !ReferenceEquals(group3.MainSc, null) && ReferenceEquals(group3.MainSc, this.system.GoverningScenario);
            string strTempRow = governing ? this.governingTemp : this.rowTemp;
            string strTempRowNoName = governing ? this.governingTempNoName : this.rowTempNoName;

            TotalRowData totalData = new TotalRowData(this);

            int groupRowIndex = 0;
            TableRow firstRow = null;
            // May be null. FillDynamicRow then leaves the capacity-side columns blank.
            DynamicBaseObj dCapObj = group3.DynamicCapacityObject;

            for (int i = 0; i < 4; i++) {
                // 有管道的情况
                if (dObj.PipingArray[i] != null) {
                    Dictionary<string, string> dict = new Dictionary<string, string>();

                    RowResult rowResult = this.FillDynamicRow(dObj, dCapObj, i, dict);
                    totalData.AddRowResult(rowResult);

                    TableRow row;

                    // 第一行
                    if (groupRowIndex == 0) {
                        dict.Add("@ScName", group3.ScName);

                        row = XamlReader.Parse(strTempRow) as TableRow;
                    }
                    else {
                        row = XamlReader.Parse(strTempRowNoName) as TableRow;
                    }

                    ObjectHelper.WireDict(row, dict);

                    if (groupRowIndex == 0) {
                        firstRow = row;
                    }

                    rowResult.CalcRedArray();

                    if (groupRowIndex == 0) {
                        this.TurnColorForRow(row, rowResult.IsRedArray, false);
                    }
                    else {
                        this.TurnColorForRow(row, rowResult.IsRedArray, true);
                    }

                    this.AddText(ref trgData, ref row, CALCULATIONS);

                    groupRowIndex++;
                }
            }

            // The span is set only after the total row exists. If a page break fell between them,
            // the first row sits in an earlier document than the rows it spans.
            if ((groupRowIndex > 1)) {
                totalData.AddTotalRow();

                firstRow.Cells[0].RowSpan = groupRowIndex + 1;
            }
        }

        /// <summary>
        /// Writes one row with only the required rate and area, taking the name from the required
        /// scenario rather than the group. A group whose RequiredSc is null produces no row at all.
        /// </summary>
        private void FillRequiredOnlyRow(ScenarioGroup group3) {
            bool governing = !ReferenceEquals(group3.MainSc, null) && ReferenceEquals(group3.MainSc, this.system.GoverningScenario);
            string strTempRow = governing ? this.governingTemp : this.rowTemp;
            Dictionary<string, string> dict = new Dictionary<string, string>();

            Scenario reqSc = group3.RequiredSc;
            if (reqSc == null) {
                return;
            }
            dict.Add("@ScName", reqSc.Name);
            dict.Add("@PrdName", "");
            dict.Add("@VaporQuality", "");
            dict.Add("@Capacity", "");
            dict.Add("@ActualArea", "");
            dict.Add("@InletPLoss", "");
            dict.Add("@Backpressure", "");

            bool hasRequired = true;
            // Reading Val serves as the availability test: any exception leaves both rate and
            // required area blank.
            try {
                double temp = reqSc.RequiredFlowRate.Val;
            }
            catch {
                hasRequired = false;
            }
            if (hasRequired) {
                dict.Add("@Rate", StringHelper.ToRateString(reqSc.RequiredFlowRate.Val));
                // Read without its own guard, once the rate has been read successfully.
                string s = StringHelper.ToAreaString(reqSc.RequiredArea.Val);
                dict.Add("@RequiredArea", s);
            }
            else {
                dict.Add("@Rate", "");
                dict.Add("@RequiredArea", "");
            }

            var row = XamlReader.Parse(strTempRow) as TableRow;
            ObjectHelper.WireDict(row, dict);

            // This row goes through AddText, so it can start a new page.
            this.AddText(ref this.trgData, ref row, CALCULATIONS);
        }

        /// <summary>
        /// Collects the stability entries of every group into one list so they are sorted together,
        /// not group by group. Sorting uses CapacityScenario's own default ordering. With no
        /// entries the whole section is removed. The red flags from the pressure checks are read
        /// but not applied to these rows.
        /// </summary>
        private void FillStabilityTable() {
            List<CapacityScenario> stabiliseList = new List<CapacityScenario>();

            // 先把所有的 Stabilization 情况放到一块，以便排序
            foreach (ScenarioGroup group in system.ScenarioGroupList) {
                foreach (CapacityScenario stableSc in group.StabilityList) {
                    stabiliseList.Add(stableSc);
                }
            }

            Section secStab = XamlHelper.GetTopBlock<Section>(flowDoc, "sec_stab");
            if (stabiliseList.Count == 0) {
                // 如果没有 Stabilization 情况，去掉 "Stablization" 的小节
                flowDoc.Blocks.Remove(secStab);

                return;
            }

            // 数据
            TableRowGroup trgStab = XamlHelper.GetTrg(secStab, "trg_stab");
            // The first row of the group serves as the template and is cleared before filling.
            string oriRow = XamlWriter.Save(trgStab.Rows[0]);
            trgStab.Rows.Clear();

            stabiliseList.Sort();
            foreach (CapacityScenario capSc in stabiliseList) {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("@ScName", capSc.Name);

                if (capSc.ReliefDevice != null) {
                    IReliefDevice device = capSc.ReliefDevice;

                    dict.Add("@PrdName", device.Name);

                    PRV prv = device as PRV;

                    // 如果是管道出口的情况
                    bool isPipeOrLPV = device is Piping || (prv != null && prv.IsLowPressureVent);

                    // 如果是 Rupture Disk 的话
                    bool isRD = device is RD;

                    if (isPipeOrLPV || isRD) {
                        dict.Add("@InletPLoss", "NA");
                        dict.Add("@Backpressure", "NA");
                    }
                    else {
                        string str;
                        bool isRed;
                        double actualLoss;
                        str = NumberHelper.GetInletPStr(capSc, device, out isRed, out actualLoss);
                        dict.Add("@InletPLoss", str);

                        str = NumberHelper.GetBackPStr(capSc, device, out isRed, out actualLoss, false);
                        dict.Add("@Backpressure", str);
                    }
                }
                else {
                    dict.Add("@PrdName", "");
                    dict.Add("@InletPLoss", "NA");
                    dict.Add("@Backpressure", "NA");
                }

                TableRow row = XamlReader.Parse(oriRow) as TableRow;
                ObjectHelper.WireDict(row, dict);

                // On a page break AddText looks up trg_stab by name in the new document and clears
                // its template rows before adding this row, so trgStab follows through ref.
                this.AddText(ref trgStab, ref row, CALCULATIONS);
            }
        }

        /// <summary>
        /// 让一行的特定单元格标红
        /// </summary>
        /// <param name="row"></param>
        /// <param name="redList"></param>
        /// <param name="shouldMinorsOne"></param>
        private void TurnColorForRow(TableRow row, bool[] redList, bool shouldMinorsOne) {
            int minusOne = shouldMinorsOne ? 1 : 0;
            if (redList[0]) {
                XamlHelper.TurnRed(row.Cells[3 - minusOne]);
            }
            if (redList[1]) {
                XamlHelper.TurnRed(row.Cells[5 - minusOne]);
            }
            if (redList[2]) {
                XamlHelper.TurnRed(row.Cells[7 - minusOne]);
            }
            if (redList[3]) {
                XamlHelper.TurnRed(row.Cells[8 - minusOne]);
            }
        }

        /// <summary>
        /// Holds a row together with its flags until the end of FillGroup, so that the total
        /// comparison can clear flags before any cell is coloured.
        /// </summary>
        private class TurnRedData {
            public TableRow Row {
                get;
                set;
            }

            public bool[] RedList {
                get;
                set;
            }

            public bool ShouldMinorsOne {
                get;
                set;
            }
        }
    }
}

/*
 * Builds a paginated cover sheet for one relief system by loading a flow-document template and
 * filling its equipment, message, device and summary sections in that order. GenerateReport stores
 * its inputs in fields, then each Fill method turns template rows into data rows one at a time.
 * After each row it checks for a page break, and on overflow it moves the row to a freshly loaded
 * template. The finished page goes into the shared page list as a PageWrapper, and the sections
 * that do not belong on it are cleared. Because flowDoc is replaced on every overflow, later Fill
 * methods work on whichever page is current, and GenerateReport returns the paginator of that last
 * page without adding it to the list.
 */
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Reports.Others;
using calnoVio.Report.Tools;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using System.Windows.Markup;

namespace calnoVio.Report.Reports.CoverSheets
{
    public class CoverSheetHelperI
    {
        /// <summary>
        /// Asked after every added row whether the current page has overflowed.
        /// </summary>
        private CheckPageBreak chkPageBrk = new CheckPageBreak();

        /// <summary>
        /// Current page; reassigned to a new template each time a row overflows.
        /// </summary>
        FlowDocument flowDoc;
        ScSystem system;
        String strTitle;
        int iSecNum;
        int systemNum;
        /// <summary>
        /// Owned by the caller; only completed pages are appended here.
        /// </summary>
        List<PageWrapper> pageWrapperList;
        /// <summary>
        /// The fill order below matches the template's top-to-bottom layout, so a page break in an
        /// earlier section carries the later sections onto the continuation page.
        /// </summary>
        public DocumentPaginator GenerateReport(ScSystem system,
            int systemNum, int systemCount, String strTitle, int iSecNum, List<PageWrapper> pageWrapperList,bool bHideAdeqMsg)
        {
            this.flowDoc = XamlHelper.Load("CoverSheets.CoverSheetI");
            this.system = system;
            this.pageWrapperList = pageWrapperList;

            this.systemNum = systemNum;
            this.strTitle = strTitle;
            this.iSecNum = iSecNum;

            // Expects the template's first block to be the header table holding the @N1 and @N2
            // placeholders, which are mapped to the system number and the system count.
            Table t = flowDoc.Blocks.FirstBlock as Table;
            Dictionary<String, String> dictStr = new Dictionary<string, string>();
            dictStr.Add("@N1", systemNum.ToString());
            dictStr.Add("@N2", systemCount.ToString());

            ObjectHelper.WireDict(t, dictStr);


            ImageHelper.AddMainLogoToCell(XamlHelper.GetElementByName<TableCell>(t, "logoCell"));

            // FillMsg runs before the device and summary tables so the verdict text is set on
            // whichever page is current when the equipment rows end.
            this.FillEquipTable();
            this.FillMsg(bHideAdeqMsg);

            this.FillDeviceTable();

            this.FillSummaryTable();

            // This is the last page; it is not in pageWrapperList, so the caller has to append it.
            return ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;

        }

        /// <summary>
        /// Writes one row per relief device, alternating between two template rows, and moves to a
        /// new page whenever a row overflows.
        /// </summary>
        void FillDeviceTable()
        {

            TableRowGroup trg = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_device");

            // With no devices, the two template rows are removed so no placeholder text is
            // printed.
            if (this.system.AllDeviceList.Count == 0)
            {
                trg.Rows.RemoveRange(0, 2);
                return;
            }



            TableRow tr0 = trg.Rows[0];
            TableRow tr1 = trg.Rows[1];
            // The template rows are serialised once and parsed again for each device, which gives
            // every device its own independent TableRow built from the same markup.
            String strTR0 = XamlWriter.Save(tr0);
            String strTR1 = XamlWriter.Save(tr1);

            // Cleared after saving so that only generated rows stay in the group.
            trg.Rows.Clear();

            bool bEven = false;

            foreach (IReliefDevice reliefDevice in this.system.AllDeviceList)
            {
                String strTable;

                // Odd positions use the first template and even positions the second. For example,
                // three devices use tr0, tr1, tr0.
                if (!bEven)
                {
                    strTable = StringHelper.WireData(reliefDevice, reliefDevice.GetType(), strTR0).ToString();
                }
                else
                {
                    Dictionary<String, String> dic = new Dictionary<string, string>();
                    String name;
                    // A spare device in an even slot gets only name, location and P&ID number,
                    // with "[SPARE]" appended to the name; a spare in an odd slot goes through
                    // WireData like any other device.
                    if (reliefDevice.IsSpare)
                    {
                        name = String.Format("{0}[SPARE]", reliefDevice.Name);
                        dic.Add("@Name", name);
                        dic.Add("@Location", reliefDevice.Location);
                        dic.Add("@PidNo", reliefDevice.PidNo);
                        strTable = StringHelper.WireDict(strTR1, dic, true);
                    }
                    else
                    {
                        name = reliefDevice.Name;
                        strTable = StringHelper.WireData(reliefDevice, reliefDevice.GetType(), strTR1).ToString();

                    }
                }
                // The toggle also flips across page breaks, so the alternation continues on the
                // next page.
                bEven = !bEven;


                TableRow tableRow = XamlReader.Parse(strTable) as TableRow;


                trg.Rows.Add(tableRow);

                // The new row is added before the check, so an overflow always refers to that row.
                if (this.chkPageBrk.PgBrkCheck(this.flowDoc, this.strTitle, this.iSecNum, -1))
                {
                    DocumentPaginator paginator = ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
                    // The row has to leave this group before it is added to the new page, because
                    // a WPF element can have only one parent.
                    trg.Rows.Remove(tableRow);
                    // The finished page keeps its equipment and device rows: summary and
                    // verdict are cleared here because they are printed again on the last page.
                    RemoveSumTable(true, true, true);
                    RemoveMsg();

                    pageWrapperList.Add(new PageWrapper(paginator, this.strTitle, this.iSecNum, systemNum));
                    // From here on every method, including the later Fill methods, works on the
                    // new page.
                    this.flowDoc = XamlHelper.Load("CoverSheets.CoverSheetI");

                    trg = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_device");
                    // Removes the template rows of the fresh page's device group before the moved
                    // row is added.
                    trg.Rows.RemoveRange(0, 3);
                    // Continuation pages drop the page header, the equipment section and the
                    // device head, keeping the device rows and their line.
                    RemoveHeader();
                    this.RemoveEquipTable(true, true, true);
                    this.RemoveDeviceTable(true, false, true);
                    trg.Rows.Add(tableRow);


                }


            }


        }

        /// <summary>
        /// Each flag clears one row group (head, data rows, separating line) of the device section;
        /// a group missing from the current document is skipped.
        /// </summary>
        public void RemoveDeviceTable(bool bHead, bool bText, bool bLine)
        {
            if (bHead)
            {
                TableRowGroup trgh = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_device_head");
                if (trgh != null)
                {
                    trgh.Rows.Clear();
                }
            }
            if (bText)
            {
                TableRowGroup trg = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_device");
                if (trg != null)
                {
                    trg.Rows.Clear();
                }
            }
            if (bLine)
            {
                TableRowGroup trgl = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_device_line");
                if (trgl != null)
                {
                    trgl.Rows.Clear();
                }
            }
        }
        /// <summary>
        /// Clears the page header rows; continuation pages call this so that only the first page
        /// shows the header.
        /// </summary>
        public void RemoveHeader()
        {


            TableRowGroup trgh = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_header");
            if (trgh != null)
            {
                trgh.Rows.Clear();
            }
        }
        /// <summary>
        /// Equipment counterpart of RemoveDeviceTable, with the same flags and the same
        /// skip-if-missing behaviour.
        /// </summary>
        public void RemoveEquipTable(bool bHead, bool bText, bool bLine)
        {
            if (bHead)
            {
                TableRowGroup trgh = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_equip_head");
                if (trgh != null)
                {
                    trgh.Rows.Clear();
                }
            }
            if (bText)
            {
                TableRowGroup trg = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_equip");
                if (trg != null)
                {
                    trg.Rows.Clear();
                }
            }
            if (bLine)
            {
                TableRowGroup trgl = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_equip_line");
                if (trgl != null)
                {
                    trgl.Rows.Clear();
                }
            }
        }
        /// <summary>
        /// Writes one row per vessel using the same alternating-template and page-break scheme as
        /// FillDeviceTable.
        /// </summary>
        void FillEquipTable()
        {


            TableRowGroup trg = XamlHelper.GetElementByName<TableRowGroup>(this.flowDoc, "trg_equip");

            // With no vessels, the two template rows are removed and nothing is added.
            if (this.system.VesselList.Count == 0)
            {
                trg.Rows.RemoveRange(0, 2);
                return;
            }
            TableRow tr0 = trg.Rows[0];
            TableRow tr1 = trg.Rows[1];
            String strTR0 = XamlWriter.Save(tr0);
            String strTR1 = XamlWriter.Save(tr1);

            trg.Rows.Clear();

            bool bEven = false;

            foreach (Vessel vessel in system.VesselList)
            {
                String strTable;
                // Unlike devices, vessels have no spare case, so both templates are filled through
                // WireData.
                if (!bEven)
                {
                    strTable = StringHelper.WireData(vessel, vessel.GetType(), strTR0).ToString();
                }
                else
                {
                    strTable = StringHelper.WireData(vessel, vessel.GetType(), strTR1).ToString();

                }
                bEven = !bEven;

                TableRow tableRow = XamlReader.Parse(strTable) as TableRow;


                trg.Rows.Add(tableRow);



                // On overflow, the current page is closed with only its equipment rows, header and
                // head.
                if (this.chkPageBrk.PgBrkCheck(this.flowDoc, this.strTitle, this.iSecNum, -1))
                {
                    DocumentPaginator paginator = ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
                    // The equipment row that overflowed moves to a new page; devices, summary and
                    // verdict are cleared from the finished page because they come later in the flow.
                    trg.Rows.Remove(tableRow);
                    this.RemoveSumTable(true, true, true);
                    this.RemoveDeviceTable(true, true, true);
                    RemoveMsg();

                    pageWrapperList.Add(new PageWrapper(paginator, this.strTitle, this.iSecNum, systemNum));
                    this.flowDoc = XamlHelper.Load("CoverSheets.CoverSheetI");

                    trg = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_equip");

                    trg.Rows.RemoveRange(0, 3);
                    RemoveHeader();
                    // On the continuation page, the device section stays because it is filled
                    // after the equipment table.
                    this.RemoveEquipTable(true, false, true);
                    // The moved vessel becomes the first equipment row of the new page, which
                    // still has its device, message and summary sections for the later Fill calls.
                    trg.Rows.Add(tableRow);


                }
            }
        }

        /// <summary>
        /// Summary counterpart of RemoveDeviceTable, with the same flags and the same
        /// skip-if-missing behaviour.
        /// </summary>
        public void RemoveSumTable(bool bHead, bool bText, bool bLine)
        {
            if (bHead)
            {
                TableRowGroup trgh = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_sum_head");
                if (trgh != null)
                {
                    trgh.Rows.Clear();
                }
            }
            if (bText)
            {
                TableRowGroup trg = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_sum");
                if (trg != null)
                {
                    trg.Rows.Clear();
                }
            }
            if (bLine)
            {
                TableRowGroup trgl = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_sum_line");
                if (trgl != null)
                {
                    trgl.Rows.Clear();
                }
            }
        }


        /// <summary>
        /// Blanks the verdict text instead of removing the section, which keeps the layout of the
        /// page.
        /// </summary>
        public void RemoveMsg()
        {
            Section sec = XamlHelper.GetElementByName<Section>(flowDoc, "sec_msg");
            if (sec == null)
            {
                return;
            }
            // Assumes the section starts with a paragraph whose first inline is a Run, as in the
            // template.
            Run run = (sec.Blocks.FirstBlock as Paragraph).Inlines.FirstInline as Run;
            run.Text = "";
        }
        /// <summary>
        /// Sets the verdict sentence from the adequacy value of the system's vessel with the most
        /// comments, or takes the section out of the document.
        /// </summary>
        private void FillMsg(bool bHideAdeqMsg)
        {
            // Read before the hide check, so VesselWithMaxComments must be available even when the
            // message is hidden.
            int adeqSeverity = system.VesselWithMaxComments.IsAdequate;

            Section sec = XamlHelper.GetElementByName<Section>(flowDoc, "sec_msg");

            if (bHideAdeqMsg)
            {
                // When the message is hidden, the whole section is taken out, and RemoveMsg
                // later leaves the document as it is.
                this.flowDoc.Blocks.Remove(sec);
            }
            else
            {
                Run r = (sec.Blocks.FirstBlock as Paragraph).Inlines.FirstInline as Run;
                // Values 1 and 2 select the adequate texts. 0 and any other value, for example 3
                // or -1, give the "not expected to be adequate" sentence.
                switch (adeqSeverity)
                {
                    case 0:
                        r.Text = "The relief system was evaluated and is not expected to be adequate";
                        break;
                    case 1:
                        r.Text = "The relief system was evaluated to be adequate";
                        break;
                    case 2:
                        r.Text = "The relief system was evaluated to be adequate with exceptions";
                        break;
                    default:
                        r.Text = "The relief system was evaluated and is not expected to be adequate";
                        break;
                }
                String adeqStr = system.VesselWithMaxComments.IsAdequateStr.Trim();

            }

        }

        /// <summary>
        /// Writes one row per scenario group with Yes/No/NA marks and highlights the group of the
        /// governing scenario with its own template row.
        /// </summary>
        private void FillSummaryTable()
        {
            String scenarioName = string.Empty;

            TableRowGroup trg = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_sum");


            TableRow tr0 = trg.Rows[0];
            TableRow tr1 = trg.Rows[1];
            // The third template row is the style used only for the governing group.
            TableRow trG = trg.Rows[2];
            String strTR0 = XamlWriter.Save(tr0);
            String strTR1 = XamlWriter.Save(tr1);
            String strTRG = XamlWriter.Save(trG);

            trg.Rows.Clear();

            bool bEven = false;

            GroupType scenarioGroup = null;
            // The governing group is the first group in Constants.GroupType_List whose regex
            // matches the governing scenario's name. With no governing scenario it stays null, so
            // no row is highlighted.
            Scenario gScenario = this.system.GoverningScenario;
            string gScenarioName = null;
            if (gScenario != null)
            {
                gScenarioName = gScenario.Name;
                foreach (GroupType groupType in Constants.GroupType_List)
                {
                    String p = groupType.Pattern;
                    if (Regex.IsMatch(gScenarioName, p))
                    {
                        scenarioGroup = groupType;
                        break;
                    }
                }
            }


            // Each group gets exactly one row, in list order, whether or not any scenario matches
            // it.
            foreach (GroupType groupType in Constants.GroupType_List)
            {
                String p = groupType.Pattern;
                Dictionary<String, String> dic = new Dictionary<string, string>();

                dic.Add("@Num", groupType.Key);
                dic.Add("@Name", groupType.FullName);
                bool bFound = false;
                bool bNotApp = false;
                // The scan stops at the first matching scenario whose IsNotApp is false; a match
                // with IsNotApp true only sets bFound and the scan goes on.
                foreach (ScenarioSimple scenario in this.system.AllSimpleScenarioList)
                {
                    if (Regex.IsMatch(scenario.Name, p))
                    {
                        bFound = true;
                        if (!scenario.IsNotApp)
                        {
                            bNotApp = true;
                            break;
                        }
                    }
                }

                dic.Add("@Yes", "");
                dic.Add("@No", "");

                dic.Add("@NA", "");


                // No matching scenario marks NA. Matches that all have IsNotApp set mark No. At
                // least one match with IsNotApp false marks Yes.
                if (bFound)
                {
                    if (bNotApp)
                    {
                        dic["@Yes"] = "X";
                    }
                    else
                    {
                        dic["@No"] = "X";
                    }
                }
                else
                {
                    dic["@NA"] = "X";
                }
                String strTable;
                // The highlighted row does not flip bEven. For example, groups A, B (governing), C
                // use tr0, trG, tr1.
                if (scenarioGroup == groupType)
                {
                    strTable = StringHelper.WireDict(strTRG, dic, true);
                }
                else
                {
                    if (!bEven)
                    {
                        strTable = StringHelper.WireDict(strTR0, dic, true);
                    }
                    else
                    {
                        strTable = StringHelper.WireDict(strTR1, dic, true);

                    }
                    bEven = !bEven;
                }



                TableRow tableRow = XamlReader.Parse(strTable) as TableRow;


                trg.Rows.Add(tableRow);

                // Unlike the earlier tables, nothing is cleared from the finished page here, since
                // the summary is the last section filled.
                if (this.chkPageBrk.PgBrkCheck(this.flowDoc, this.strTitle, this.iSecNum, -1))
                {
                    DocumentPaginator paginator = ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
                    trg.Rows.Remove(tableRow);

                    pageWrapperList.Add(new PageWrapper(paginator, this.strTitle, this.iSecNum, systemNum));
                    this.flowDoc = XamlHelper.Load("CoverSheets.CoverSheetI");

                    trg = XamlHelper.GetElementByName<TableRowGroup>(flowDoc, "trg_sum");

                    // The continuation page keeps only the summary rows and the message; the
                    // header, device and equipment sections and the summary head and line are
                    // removed.
                    trg.Rows.RemoveRange(0, 3);

                    RemoveHeader();
                    RemoveDeviceTable(true, true, true);

                    this.RemoveEquipTable(true, true, true);
                    this.RemoveSumTable(true, false, true);
                    RemoveMsg();
                    // The message is blanked on the continuation page and not filled again, so the
                    // verdict stays only on the pages that were filled before the break.
                    trg.Rows.Add(tableRow);


                }



            }


        }
    }
}

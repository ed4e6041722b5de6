/*
 * Fills one vessel's equipment summary into a XAML flow document that the constructor loads by
 * name through XamlHelper, and returns that document's paginator. GenerateReport sets the unit
 * system to "flow" and stores its arguments in fields. It then runs the fill steps in a fixed
 * order: section layout, header, mechanical table, fire, notes, relief devices. Each step finds
 * blocks and row groups by name, removes the rows that do not apply and wires the vessel's values
 * into the rest. When the notes overflow one page, Fill_Notes hands the full document to the page
 * list and swaps in a fresh copy, so the later steps and the returned paginator act on that last
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Tools;
using calnoVio.ScObj;

namespace calnoVio.Report.Reports.Equipments
{
    class EquipSummaryHelper : CalcObject
    {
        /// <summary>
        /// GenerateReport and FillTable_Mech push this unit system name into UnitManager and
        /// UnitTool before any wiring, and theUnitSystem returns it.
        /// </summary>
        const string modelUnitSystem = "flow";

        /// <summary>
        /// The working document. Fill_Notes replaces it with a fresh load at each page break, so
        /// any reference to an older block belongs to a document already added to pageWrapperList.
        /// </summary>
        FlowDocument flowDoc;
        Vessel vessel;
        List<PageWrapper> pageWrapperList;


        int sect;
        DocumentPaginator docPaginator;
        string strVesselName;

        /// <summary>
        /// Scratch references to the row groups the Remove helpers cleared last.
        /// RemoveEquipmentNotes clears whatever trgTemp points to at its end, so the value an
        /// earlier helper left here matters.
        /// </summary>
        TableRowGroup trgTemp;
        TableRowGroup trgTempTubeHeader;
        TableRowGroup trgTempLine;
        TableRowGroup trgTempHead2;
        TableRowGroup trgTempName2;
        #region CalcObject Implementation
        public override string theUnitSystem() { return modelUnitSystem; }
        public override double Coeff
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }
        public override string Key
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public override Quantity RequiredArea
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }
        public override DivQuantity ReliefRate
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }
        #endregion
        /// <summary>
        /// Loads the summary layout once per instance; GenerateReport edits this document in place
        /// rather than a copy.
        /// </summary>
        public EquipSummaryHelper(string name) : base(name, false)
        {
            flowDoc = XamlHelper.Load("Equipments.EquipSummary");
        }

        public DocumentPaginator GenerateReport(List<PageWrapper> pageWrapperList, Vessel vessel, string strVesselName, int sect)
        {
            // Both unit holders are set before any WireObject call so that wired quantities are
            // formatted in the "flow" system.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            // The fill steps read vessel from the field, while Fill_Notes also receives the page
            // list, name and section number as arguments.
            this.pageWrapperList = pageWrapperList;
            this.strVesselName = strVesselName;
            this.sect = sect;
            this.vessel = vessel;

            // Order matters: the jacket layout is set before the sections are filled, and
            // Fill_Notes must run before Fill_Prd because a page break replaces flowDoc, so the
            // relief-device rows land only in the last document.
            AddVesselJacketForm();
            FillHeader();
            FillTable_Mech();
            Fill_Fire();
            Fill_Notes(pageWrapperList, strVesselName, sect);
            Fill_Prd();

            // Only the last document is returned here; any earlier pages split off by Fill_Notes
            // are already in pageWrapperList.
            return ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
        }

        public void AddVesselJacketForm()
        {
            Section sec_Jacket = null;
            // Fire, notes and relief-device sections are taken out and appended again after the
            // optional jacket section, so the blocks end in the order: earlier blocks, jacket if
            // any, fire, notes, relief devices.
            Section SecFire = XamlHelper.GetElementByName<Section>(flowDoc, "sec_fire");
            flowDoc.Blocks.Remove(SecFire);
            Section SecNotes = XamlHelper.GetElementByName<Section>(flowDoc, "sec_notes");
            flowDoc.Blocks.Remove(SecNotes);
            Section SecPrd = XamlHelper.GetElementByName<Section>(flowDoc, "sec_prd");
            flowDoc.Blocks.Remove(SecPrd);

            CalcVesselJacketObj calcVesselJacketObj = new CalcVesselJacketObj(vessel.Name);
            // A vessel without a jacket gets no jacket section, but the three sections are still
            // appended in the order fire, notes, relief devices.
            if (calcVesselJacketObj.IsVesselJacketed())
            {
                sec_Jacket = calcVesselJacketObj.GenerateReport();
                flowDoc.Blocks.Add(sec_Jacket);
            }
            flowDoc.Blocks.Add(SecFire);
            flowDoc.Blocks.Add(SecNotes);
            flowDoc.Blocks.Add(SecPrd);
        }
        public void FillVesselJacket()
        {
            Section sec_jacket = new CalcVesselJacketObj(vessel.Name).GenerateReport();
            flowDoc.Blocks.Add(sec_jacket);
        }
        void FillHeader()
        {
            // The header must be the first block and a Table; WireObject fills it from the vessel,
            // then the logo goes into the cell named logoCell.
            Table table = flowDoc.Blocks.FirstBlock as Table;
            ObjectHelper.WireObject<Table, Vessel>(table, vessel);
            ImageHelper.AddMainLogoToCell(XamlHelper.GetElementByName<TableCell>(table, "logoCell"));
        }

        void FillTable_Mech()
        {
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            Section secMech = XamlHelper.GetElementByName<Section>(flowDoc, "sec_mech");
            TableRowGroup trg_mech = XamlHelper.GetElementByName<TableRowGroup>(secMech, "trg_mech");

            // Rows are trimmed from the end before wiring so removed rows are never filled. With
            // 10 rows, a Vessel loses rows 7 to 9, a VesselV keeps all 10, and any other type
            // loses row 9 only.
            if (vessel.VType == Constants.CompType.Vessel)
            {
                int iCount = trg_mech.Rows.Count;
                trg_mech.Rows.RemoveRange(iCount - 3, 3);   // Volume, Full Weight, Empty Weight
            }
            else if (vessel.VType != Constants.CompType.VesselV)
            {
                int iCount = trg_mech.Rows.Count;
                trg_mech.Rows.RemoveRange(iCount - 1, 1);   // Volume
            }
            ObjectHelper.WireObject<TableRowGroup, Vessel>(trg_mech, vessel);

            TableRowGroup trg_tube_header = XamlHelper.GetElementByName<TableRowGroup>(secMech, "trg_tube_header");
            TableRowGroup trg_tube_data = XamlHelper.GetElementByName<TableRowGroup>(secMech, "trg_tube_data");
            // With tube-side data, its rows are wired from TubeSideData. Without it, both tube row
            // groups are removed from the section's first table.
            if (vessel.HasTubeSideData)
            {
                ObjectHelper.WireObject<TableRowGroup, VesselTube>(trg_tube_data, vessel.TubeSideData);
            }
            else
            {
                Table theTable = secMech.Blocks.FirstBlock as Table;
                theTable.RowGroups.Remove(trg_tube_header);
                theTable.RowGroups.Remove(trg_tube_data);
            }
        }
        void Fill_Fire()
        {
            Section secFire = XamlHelper.GetElementByName<Section>(flowDoc, "sec_fire");
            // A vessel not under fire loses the whole fire section; otherwise the rows for options
            // not in use are removed before the remaining rows are wired from FireData.
            if (vessel.IsUnderFire)
            {
                TableRowGroup trg_fire = XamlHelper.GetElementByName<TableRowGroup>(secFire, "trg_fire");
                VesselFire fireData = vessel.FireData;
                // Without API 520, its row, the normal fill row and row_blankno are removed; with
                // API 520 but no wetted-area adjustment, only row_norm_fill is removed. The API
                // 2000, NFPA 30 and removal checks below run either way.
                if (!fireData.UseAPI520)
                {
                    var row = XamlHelper.GetElementByName<TableRow>(trg_fire, "row_api520");
                    trg_fire.Rows.Remove(row);
                    row = XamlHelper.GetElementByName<TableRow>(trg_fire, "row_norm_fill");
                    trg_fire.Rows.Remove(row);
                    row = XamlHelper.GetElementByName<TableRow>(trg_fire, "row_blankno");
                    trg_fire.Rows.Remove(row);
                }
                else if (!fireData.AdjustWettedArea)
                {
                    var row = XamlHelper.GetElementByName<TableRow>(trg_fire, "row_norm_fill");
                    trg_fire.Rows.Remove(row);
                }
                if (!fireData.UseAPI2000)
                {
                    var row = XamlHelper.GetElementByName<TableRow>(trg_fire, "row_api2000");
                    trg_fire.Rows.Remove(row);
                }
                if (!fireData.UseNFPA30)
                {
                    var row = XamlHelper.GetElementByName<TableRow>(trg_fire, "row_nfpa30");
                    trg_fire.Rows.Remove(row);
                }
                // Only an empty removal message removes its row.
                if (fireData.RemovalMsg == "")
                {
                    var row = XamlHelper.GetElementByName<TableRow>(trg_fire, "row_removal");
                    trg_fire.Rows.Remove(row);
                }
                ObjectHelper.WireObject<TableRowGroup, VesselFire>(trg_fire, fireData);
            }
            else
            {
                flowDoc.Blocks.Remove(secFire);
            }
        }
        void Fill_Notes(List<PageWrapper> pageWrapperList, string strVesselName, int sect)
        {
            
            Section secNotes = XamlHelper.GetElementByName<Section>(flowDoc, "sec_notes");
            TableRowGroup trg_notes = XamlHelper.GetElementByName<TableRowGroup>(secNotes, "trg_notes");

            // The first notes row serves as a template: it is saved to XAML text, the group is
            // emptied, and each note gets its own row parsed from that text with @Note replaced by
            // the note.
            string sRow = System.Windows.Markup.XamlWriter.Save(trg_notes.Rows[0]);
            trg_notes.Rows.Clear();

            // Pagination is recomputed after every added note. Once the document spans more than
            // one page, the note just added is moved onto a new document.
            foreach (var v in vessel.Notes)
            {
                TableRow trNote = System.Windows.Markup.XamlReader.Parse(StringHelper.WireOneString(sRow, "@Note", v)) as TableRow;
                trg_notes.Rows.Add(trNote);

                if (CheckPageBreak(strVesselName, sect))
                {
                    // The overflowing note is taken out of the finished document, that document's
                    // relief-device rows and notes line are cleared, and it is added to
                    // pageWrapperList with -1 as its last argument.
                    trg_notes.Rows.Remove(trNote);
                    RemoveProtectiveReliefDevices();
                    RemoveEquipmentNotes(false, true, false);
                    docPaginator = ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
                    pageWrapperList.Add(new PageWrapper(docPaginator, strVesselName, sect, -1));
                    // we need to create a new flowdoc, because we might have
                    // mixed padaes, e.g horizontal and vertical pages but we want to allow user to select
                    // verticle oor horizontal individualy and not force a mix
                    flowDoc = XamlHelper.Load("Equipments.EquipSummary"); // new flowdoc

                    // The fresh copy is stripped of header, mechanical and fire rows and of the
                    // notes heading, so its page only continues the note list.
                    RemoveHeader();
                    RemoveMechanicalData(true, true, true);
                    RemoveVesselExposedToFire();
                    RemoveEquipmentNotes(true, false, false);

                    // The lookups are repeated because the old references point into the document
                    // just handed off. The template is saved again from the fresh copy before
                    // clearing, and the moved note becomes its first row.
                    secNotes = XamlHelper.GetElementByName<Section>(flowDoc, "sec_notes");
                    trg_notes = XamlHelper.GetElementByName<TableRowGroup>(secNotes, "trg_notes");

                    sRow = System.Windows.Markup.XamlWriter.Save(trg_notes.Rows[0]);

                    trg_notes.Rows.Clear();
                    trg_notes.Rows.Add(trNote);
                }
            }
        }
        /// <summary>
        /// Clears every row group of the first table. Any exception, such as the first block not
        /// being a Table, is swallowed and reported as false.
        /// </summary>
        bool RemoveHeader()
        {
            bool result = true;
            try
            {
                Table table = flowDoc.Blocks.FirstBlock as Table;
                table.RowGroups.Clear();
                result = true;
            }
            catch //fails so ignore an empty collection
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Each flag clears rows in sec_mech: bHead the mechanical and tube headers, bText the
        /// mechanical and tube data, bLine the trg_line_res group. The row groups stay in place,
        /// empty; an exception stops the remaining clears and returns false.
        /// </summary>
        bool RemoveMechanicalData(bool bHead, bool bText, bool bLine)
        {
            bool result = true;
            try
            {
                Section secMech = XamlHelper.GetElementByName<Section>(flowDoc, "sec_mech");
                if (bHead)
                {
                    trgTemp = XamlHelper.GetElementByName<TableRowGroup>(secMech, "trg_mech_header");
                    trgTemp.Rows.Clear();

                    trgTempTubeHeader = XamlHelper.GetElementByName<TableRowGroup>(secMech, "trg_tube_header");
                    trgTempTubeHeader.Rows.Clear();
                }
                if (bText)
                {
                    trgTemp = XamlHelper.GetElementByName<TableRowGroup>(secMech, "trg_mech");
                    trgTemp.Rows.Clear();

                    trgTemp = XamlHelper.GetElementByName<TableRowGroup>(secMech, "trg_tube_data");
                    trgTemp.Rows.Clear();
                }
                if (bLine)
                {
                    trgTemp = XamlHelper.GetElementByName<TableRowGroup>(secMech, "trg_line_res");
                    trgTemp.Rows.Clear();
                }
                result = true;
            }
            catch //fails so ignore an empty collection
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Empties the fire section's data, line and heading row groups while leaving the section
        /// itself in the document; an exception stops at that point and returns false.
        /// </summary>
        bool RemoveVesselExposedToFire()
        {
            bool result = true;
            try
            {
                Section secFire = XamlHelper.GetElementByName<Section>(flowDoc, "sec_fire");
                trgTemp = XamlHelper.GetElementByName<TableRowGroup>(secFire, "trg_fire");
                trgTemp.Rows.Clear();

                trgTemp = XamlHelper.GetElementByName<TableRowGroup>(secFire, "trg_fire_line");
                trgTemp.Rows.Clear();

                trgTemp = XamlHelper.GetElementByName<TableRowGroup>(secFire, "trg_fire_head");
                trgTemp.Rows.Clear();
                result = true;
            }
            catch //fails so ignore an empty collection
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// The flags pick which notes row groups are emptied: the heading, the line, or the notes
        /// themselves. Lookups and clears under the flags are not inside the try.
        /// </summary>
        bool RemoveEquipmentNotes(bool bRemoveHead, bool bRemoveLine, bool bRemoveNotes)
        {
            bool result = true;
            Section secNotes = XamlHelper.GetElementByName<Section>(flowDoc, "sec_notes");
            if (bRemoveHead)
            {
                trgTemp = XamlHelper.GetElementByName<TableRowGroup>(secNotes, "trg_notes_head");
                trgTemp.Rows.Clear();
            }
            if (bRemoveLine)
            {
                trgTemp = XamlHelper.GetElementByName<TableRowGroup>(secNotes, "trg_notes_line");
                trgTemp.Rows.Clear();
            }
            if (bRemoveNotes)
            {
                trgTemp = XamlHelper.GetElementByName<TableRowGroup>(secNotes, "trg_notes");
                trgTemp.Rows.Clear();
            }
            try
            {
                // Only this last Clear is guarded. It runs on whatever trgTemp last pointed to,
                // which is the group most recently cleared above, or a group left by an earlier
                // helper when no flag is set; the result reflects this step alone.
                trgTemp.Rows.Clear();
                result = true;
            }
            catch //fails so ignore an empty collection
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Empties the heading, device and line rows of the relief-device section and keeps those
        /// groups in trgTempHead2, trgTempName2 and trgTempLine.
        /// </summary>
        bool RemoveProtectiveReliefDevices()
        {
            bool result = true;
            try
            {
                Section secPrd = XamlHelper.GetElementByName<Section>(flowDoc, "sec_prd");
                
                trgTempHead2 = XamlHelper.GetElementByName<TableRowGroup>(secPrd, "trg_prd_head");
                trgTempHead2.Rows.Clear();

                trgTempName2 = XamlHelper.GetElementByName<TableRowGroup>(secPrd, "trg_prd");
                trgTempName2.Rows.Clear();

                trgTempLine = XamlHelper.GetElementByName<TableRowGroup>(secPrd, "trg_prd_line");
                trgTempLine.Rows.Clear();

                result = true;
            }
            catch //fails so ignore an empty collection
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Wraps the current document in a PageWrapper, calls SetPage, forces a full page count,
        /// and returns true when more than one page results. sb only names the wrapper.
        /// </summary>
        bool CheckPageBreak(string sb, int secNum)
        {
            var pw = new PageWrapper(((IDocumentPaginatorSource)flowDoc).DocumentPaginator, sb.ToString(), secNum);
            pw.SetPage();
            pw.Paginator.ComputePageCount();
            int intpagecount = pw.Paginator.PageCount;
            bool bLandscape = false;
            if (intpagecount > 1)
            {
                bLandscape = true;
            }
            return bLandscape;
        }
        void Fill_Prd()
        {
            Section secPrd = XamlHelper.GetElementByName<Section>(flowDoc, "sec_prd");
            TableRowGroup trgName = XamlHelper.GetElementByName<TableRowGroup>(secPrd, "trg_prd");

            // With no primary devices and no open lines, only the template row is removed, and the
            // section's other rows stay.
            if (vessel.PrimaryDeviceList.Count + vessel.OpenLines.Count == 0)
            {
                trgName.Rows.RemoveAt(0);
                return;
            }
            // Otherwise the template row is saved and parsed once per entry, with primary devices
            // first and then open lines; each entry fills @Name, @Location and @PidNo.
            string sRow = System.Windows.Markup.XamlWriter.Save(trgName.Rows[0]);
            trgName.Rows.Clear();

            foreach (var d in vessel.PrimaryDeviceList)
            {
                Dictionary<string, string> d1 = new Dictionary<string, string>();
                string sDeviceName;
                if (d.IsSpare)
                {
                    // A spare device named D1 is listed as "D1[SPARE]".
                    sDeviceName = string.Format("{0}[SPARE]", d.Name);
                } else
                {
                    sDeviceName = d.Name;
                }
                d1.Add("@Name", sDeviceName);
                d1.Add("@Location", d.Location);
                d1.Add("@PidNo", d.PidNo);
                TableRow trPrd = System.Windows.Markup.XamlReader.Parse(StringHelper.WireDict(sRow, d1, true)) as TableRow;
                trgName.Rows.Add(trPrd);
            }
            foreach (var l in vessel.OpenLines)
            {
                Dictionary<string, string> d1 = new Dictionary<string, string>();
                d1.Add("@Name", l.Name);
                // Open lines have no location, so that cell gets an empty string.
                d1.Add("@Location", "");
                d1.Add("@PidNo", l.PidNo);
                TableRow trPrd = System.Windows.Markup.XamlReader.Parse(StringHelper.WireDict(sRow, d1, true)) as TableRow;
                trgName.Rows.Add(trPrd);
            }
        }

        public override string GetDocName()
        {
            throw new NotImplementedException();
        }

        public override void GetPageValues(Dictionary<string, string> dict)
        {
            
        }
    }
}

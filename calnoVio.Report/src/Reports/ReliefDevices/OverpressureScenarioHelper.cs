/*
 * Builds the overpressure scenario report for one ScSystem from the ReliefDevices
 * OverpressureScenario template, splitting it across several FlowDocuments when content overflows
 * a page. GenerateReport fills the header, saves the template's row groups and rows as XAML
 * strings and removes them from the table. For each simple scenario it then parses fresh copies,
 * fills them and appends them. After each scenario, CheckPageBreak paginates the current document;
 * on overflow, BreakPage moves that scenario into a newly loaded template and adds the finished
 * document to the caller's list. The paginator returned belongs to whichever document is current
 * at the end.
 */
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Tools;
using System.Collections.Generic;
using System.Text;
using System.Windows.Documents;
using System.Windows.Markup;

namespace calnoVio.Report.Reports.ReliefDevices
{
   class OverpressureScenarioHelper
   {
      FlowDocument flowDoc;
      ScSystem system;
      DocumentPaginator docPaginator;
      List<PageWrapper> pwl;
      int iCurPage;
      int iWrapperListCount;
      Section sec;
      Table table;
      TableRowGroup trgHeader, trgComment, trgLine, trgGovernSc, trgGovernCom;
      TableRow rowComment, rowLastComment, rowGoverningComment, rowGoverningLastComment;
      string tempRowComment, tempRowLastComment, tempHeader, tempComm, govComment1, govComment2, govScName, govComm;
      Scenario governingScenario;
      /// <summary>
      /// Keeps the first scenario from ever triggering a page break, even if it alone overflows a
      /// page; it is cleared after the first loop pass and never set back to true.
      /// </summary>
      private bool bFirstPass = true;
      
      public OverpressureScenarioHelper(ScSystem system) {
         flowDoc = XamlHelper.Load("ReliefDevices." + "OverpressureScenario");
         this.system = system;
      }

      /// <summary>
      /// sb and sect are only passed to PageWrapper when paginating. pageWrapperList receives one
      /// wrapper for each document closed off by a page break, while the last document's paginator
      /// is returned instead.
      /// </summary>
      public DocumentPaginator GenerateReport(StringBuilder sb, int sect, ref List<PageWrapper> pageWrapperList) {
         bool bIsRateDependant = false;
         pwl = new List<PageWrapper>();
         docPaginator = ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;

         FillHeader();

         Scenario governingScenario = system.GoverningScenario;

         string govScName = null;

         if (governingScenario != null) {
            govScName = governingScenario.Name;
            foreach (GroupType gt in Constants.GroupType_List) {
               string pat = gt.Pattern;
               if (System.Text.RegularExpressions.Regex.IsMatch(govScName, pat)) {
                  break;
               }
            }
         }

         //load all the rows
         var table = ((flowDoc.Blocks.FirstBlock.NextBlock as Section).Blocks.FirstBlock as Table);

         if (system.AllSimpleScenarioList.Count == 0) {
            table.RowGroups.RemoveRange(1, 2);
            table.RowGroups.RemoveRange(2, 3);
         }
         else {
            // After this removal the code treats groups 1 and 2 as the regular scenario title and
            // note rows, 3 and 4 as the governing scenario's highlighted title and note rows, and
            // 5 as a closing group that is re-added after all scenarios.
            table.RowGroups.RemoveAt(3);

            TableRowGroup trg = table.RowGroups[1];
            TableRowGroup trg1 = table.RowGroups[2];
            TableRow trgReason = trg1.Rows[0];
            TableRow trgSourceSink = trg1.Rows[1];

            TableRowGroup trg2 = table.RowGroups[5];
            TableRowGroup trg3 = table.RowGroups[3];
            TableRowGroup trgScenario = table.RowGroups[4];
            TableRow r1 = trgScenario.Rows[0];
            TableRow r2 = trgScenario.Rows[1];

            // Each note row template is saved before its group's rows are cleared, so the saved
            // groups are empty shells that receive one parsed row per note.
            string xamlReason = XamlWriter.Save(trgReason);
            string xamlSourceSink = XamlWriter.Save(trgSourceSink);
            trg1.Rows.Clear();
            string xamlTrg = XamlWriter.Save(trg);
            string xamlTrg1 = XamlWriter.Save(trg1);

            table.RowGroups.Remove(trg);
            table.RowGroups.Remove(trg1);
            table.RowGroups.Remove(trg2);

            string xamlr1 = XamlWriter.Save(r1);
            string xamlr2 = XamlWriter.Save(r2);
            trgScenario.Rows.Clear();
            string trgXaml = XamlWriter.Save(trg3);
            string tgrXaml1 = XamlWriter.Save(trgScenario);

            table.RowGroups.Remove(trg3);
            table.RowGroups.Remove(trgScenario);
            table.RowGroups.Remove(trg2);

            Dictionary<string, string> masterDict;
            foreach (ScenarioSimple simpleScenario in system.AllSimpleScenarioList) {

               masterDict = new Dictionary<string, string>();

               masterDict.Add("@ScName", simpleScenario.Name);
               masterDict.Add("@Applicability", simpleScenario.IsNotApp ? @"Not Applicable" : @"Applicable");

               TableRowGroup trgFirst, trgLast;
               string xamlRow, xamlLastRow;
               // The governing scenario is matched by name and gets the highlighted templates;
               // every other scenario uses the regular ones.
               if (governingScenario != null && governingScenario.Name == simpleScenario.Name) {   //highlighted sc
                  // The @ScName and @Applicability values are wired into the serialized title
                  // group before it is parsed, so each scenario gets its own object tree.
                  trgFirst = XamlReader.Parse(StringHelper.WireDict(trgXaml, masterDict, true)) as TableRowGroup;
                  trgLast = XamlReader.Parse(tgrXaml1) as TableRowGroup;
                  xamlRow = xamlr1;
                  xamlLastRow = xamlr2;
               }
               else {                                       //regular sc
                  trgFirst = XamlReader.Parse(StringHelper.WireDict(xamlTrg, masterDict, true)) as TableRowGroup;
                  trgLast = XamlReader.Parse(xamlTrg1) as TableRowGroup;
                  xamlRow = xamlReason;
                  xamlLastRow = xamlSourceSink;
               }

               if (simpleScenario.IsNotApp == false) {

                  //if it is a mass flow rate-dependent source, add rate info and modify NoteList to include it
                  bIsRateDependant = SectionHelpers.CheckIsRateDependant(simpleScenario.ToString());
                  // For an applicable, rate-dependent scenario, the rate and back-pressure from
                  // GetMassFlowAndPressure are put first in NoteList for now, so they print as the
                  // first two notes.
                  if (bIsRateDependant) {

                     //get all the info
                     List<string> rateList = SectionHelpers.GetMassFlowAndPressure(simpleScenario.ToString());

                     //first is rate
                     simpleScenario.NoteList.Insert(0, rateList[0]);

                     //then back-pressure
                     simpleScenario.NoteList.Insert(1, rateList[1]);
                  }
               }

               // Every note except the last uses the regular row template, and the last uses the
               // closing row template; the note text goes into the first Run of the first cell's
               // paragraph. An empty NoteList adds no rows, and a single note gets only the
               // last-row template.
               for (int k = 0; k < simpleScenario.NoteList.Count; k++) {
                  TableRow noteRow;
                  if (k != simpleScenario.NoteList.Count - 1)
                     noteRow = XamlReader.Parse(xamlRow) as TableRow;
                  else
                     noteRow = XamlReader.Parse(xamlLastRow) as TableRow;
                  ((noteRow.Cells[0].Blocks.FirstBlock as Paragraph).Inlines.FirstInline as Run).Text = simpleScenario.NoteList[k];
                  trgLast.Rows.Add(noteRow);
               }

               table.RowGroups.Add(trgFirst);
               table.RowGroups.Add(trgLast);

               //restore the original NoteList
               if (simpleScenario.IsNotApp == false) {
                  // Removing index 1 before index 0 takes out exactly the two inserted entries and
                  // restores NoteList; bIsRateDependant still holds this scenario's value because
                  // this block, like the insertion, needs IsNotApp to be false.
                  if (bIsRateDependant) {
                     simpleScenario.NoteList.RemoveAt(1);
                     simpleScenario.NoteList.RemoveAt(0);
                  }
               }

               // Pagination is checked after the scenario is appended. If the document now spans
               // more than one page, BreakPage moves this scenario to a new document, and later
               // scenarios are added to the table it returns.
               if (CheckPageBreak(sb, sect) == true && bFirstPass == false) {
                  table = BreakPage(table, trgFirst, trgLast, trg, pageWrapperList, sb, sect);
               }
               bFirstPass = false;
            }

            // The closing group goes only into the table that is current after the loop, that is,
            // the last document.
            table.RowGroups.Add(trg2);
         }

         return ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
      }

      /// <summary>
      /// Moves one scenario's two just-added groups out of the full document, records that document
      /// as a finished PageWrapper, and loads a fresh template whose header table has all row
      /// groups cleared. The new data table is trimmed of its template groups and row contents and
      /// then receives the moved groups, so callers must use the returned table from then on.
      /// </summary>
      public Table BreakPage(Table table, TableRowGroup trg3, TableRowGroup trg4, TableRowGroup trgHeader, List<PageWrapper> pageWrapperList, StringBuilder sb, int sect) {
         table.RowGroups.Remove(trg3);
         table.RowGroups.Remove(trg4);

         // The paginator is taken after the removal, so the recorded document holds only the
         // scenarios that fit.
         docPaginator = ((IDocumentPaginatorSource)this.flowDoc).DocumentPaginator;
         pageWrapperList.Add(new PageWrapper(docPaginator, sb.ToString(), sect, -1));
         this.flowDoc = XamlHelper.Load("ReliefDevices.OverpressureScenario");
         (this.flowDoc.Blocks.FirstBlock as Table).RowGroups.Clear();
         sec = flowDoc.Blocks.FirstBlock.NextBlock as Section;
         table = sec.Blocks.FirstBlock as Table;

         table.RowGroups.RemoveRange(1, 2);
         table.RowGroups.RemoveRange(2, 3);
         table.RowGroups[0].Rows.Clear();
         trgHeader.Rows.Clear();
         table.RowGroups[1].Rows.Clear();
         table.RowGroups.Add(trg3);
         table.RowGroups.Add(trg4);

         return table;
      }

      /// <summary>
      /// Wraps the current document in a throwaway PageWrapper and counts its pages; any count
      /// above one means the newest content overflowed the first page.
      /// </summary>
      private bool CheckPageBreak(StringBuilder sb, int secNum) {
         bool bPageBreak = false;
         PageWrapper pw = new PageWrapper(((IDocumentPaginatorSource)flowDoc).DocumentPaginator, sb.ToString(), secNum, -1);
         pw.SetPage();
         pw.Paginator.ComputePageCount();
         if (pw.Paginator.PageCount > 1) {
            bPageBreak = true;
         }
         return bPageBreak;
      }

      private int GetCurrentPage(List<PageWrapper> pageWrapperList) {
         foreach (var page in pageWrapperList) {
            page.SetPage();
            page.Paginator.ComputePageCount();
            iCurPage = page.Paginator.PageCount;
         }
         return iCurPage;
      }

      private void InitializeNewPage(bool bHeader) {
         pwl = new List<PageWrapper>();
         docPaginator = ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
         governingScenario = system.GoverningScenario;
         string govScName = null;

         if (governingScenario != null) {
            govScName = governingScenario.Name;
            foreach (GroupType gt in Constants.GroupType_List) {
               string pat = gt.Pattern;
               if (System.Text.RegularExpressions.Regex.IsMatch(govScName, pat)) {
                  break;
               }
            }
         }
         sec = flowDoc.Blocks.FirstBlock.NextBlock as Section;
         table = sec.Blocks.FirstBlock as Table;
         table.RowGroups.RemoveAt(3);
         trgHeader = table.RowGroups[1];
         trgComment = table.RowGroups[2];
         rowComment = trgComment.Rows[0];
         rowLastComment = trgComment.Rows[1];
         trgLine = table.RowGroups[5];
         trgGovernSc = table.RowGroups[3];
         trgGovernCom = table.RowGroups[4];
         rowGoverningComment = trgGovernCom.Rows[0];
         rowGoverningLastComment = trgGovernCom.Rows[1];
         tempRowComment = XamlWriter.Save(rowComment);
         tempRowLastComment = XamlWriter.Save(rowLastComment);
         trgComment.Rows.Clear();
         tempHeader = XamlWriter.Save(trgHeader);
         tempComm = XamlWriter.Save(trgComment);

         table.RowGroups.Remove(trgHeader);
         table.RowGroups.Remove(trgComment);
         table.RowGroups.Remove(trgLine);

         govComment1 = XamlWriter.Save(rowGoverningComment);
         govComment2 = XamlWriter.Save(rowGoverningLastComment);
         trgGovernCom.Rows.Clear();
         this.govScName = XamlWriter.Save(trgGovernSc);
         govComm = XamlWriter.Save(trgGovernCom);
         table.RowGroups.Remove(trgGovernSc);
         table.RowGroups.Remove(trgGovernCom);
         table.RowGroups.Remove(trgLine);

         iWrapperListCount = system.AllSimpleScenarioList.Count;
      }

      private void FillHeader() {
         var table = flowDoc.Blocks.FirstBlock as Table;

         var sb = new StringBuilder();

         foreach (IReliefDevice d in system.PrimaryDeviceList) {
            if (sb.Length != 0) sb.Append(", ");
            string name = d.IsSpare ? string.Format("{0}[SPARE]", d.Name) : d.Name;
            sb.Append(name);
         }

         if (sb.Length == 0) {
            // no relief device
            sb.Append("[NO RELIEF DEVICE]");
         }

         var dict = new Dictionary<string, string> {
            { "@Name", sb.ToString() }
         };
         ObjectHelper.WireDict(table, dict);
         ImageHelper.AddMainLogoToCell(XamlHelper.GetElementByName<TableCell>(table, "logoCell"));
      }

   }
}

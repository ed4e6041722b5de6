/*
 * Fills a FlowDocument loaded from the ReliefDevices DeviceSummaryII template with data from one
 * Piping object and returns that document's paginator. The constructor loads the template and
 * keeps the Piping. GenerateReport runs FillHeader and then FillData, both writing into that same
 * document, and returns its DocumentPaginator.
 */
using calnoVio.Report.Model;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using System.Collections.Generic;
using System.Windows.Documents;

namespace calnoVio.Report.Reports.ReliefDevices
{
   class DeviceSummaryHelperII : ReadonlyObject
   {
      public const string modelUnitSystem = "flow";
      FlowDocument flowDoc;
      Piping pid;
      public string theUnitSystem() => modelUnitSystem;

      #region ICacheable メンバー

      /// <summary>
      /// Always returns the empty string, so every instance has the same key.
      /// </summary>
      public override string Key {
         get {
            return "";
         }
      }

      #endregion
      public DeviceSummaryHelperII(string name, Piping pid): base(name, false) {
         flowDoc = XamlHelper.Load("ReliefDevices." + "DeviceSummaryII");
         this.pid = pid;
      }

      public DocumentPaginator GenerateReport() {
         FillHeader();
         FillData();
         return ((IDocumentPaginatorSource)flowDoc).DocumentPaginator;
      }

      private void FillData() {
         Table table = XamlHelper.GetElementByName<Section>(flowDoc, "sec_data").Blocks.FirstBlock as Table;
         // The header group is filled first because the row count it returns is passed on to the
         // data fill for the second row group.
         int nRow = CalcPidSectionHelper.FillHeader(table.RowGroups[0], pid);
         CalcPidSectionHelper.FillData(table.RowGroups[1], pid, nRow, true);
      }
      private void FillHeader() {
         var table = flowDoc.Blocks.FirstBlock as Table;
         IReliefDevice rd = pid.ReliefDevice;
         Dictionary<string, string> dict = new Dictionary<string, string>() {
            { "@Location", rd.Location },
            { "@PidNo", rd.PidNo },
            { "@NumberOfSeg", pid.NumberOfSeg.ToString() },
            { "@NumberOfRd", pid.NumberOfRd.ToString() },
            { "@NumberOfPrv", pid.NumberOfPrv.ToString() },
            { "@NumberOfCV", pid.NumberOfCV.ToString() },
            { "@NumberOfComp", pid.NumberOfComp.ToString() },
            { "@NumberOfPump", pid.NumberOfPump.ToString() },
         };

         // A relief device that is itself a Piping is shown as an open vent, so a device named X
         // reads "Open Vent: X"; a spare then gets "[SPARE]" appended, giving "Open Vent:
         // X[SPARE]".
         string name = rd is Piping ? string.Format("Open Vent: {0}", rd.Name) : rd.Name;
         if (rd.IsSpare) name = string.Format("{0}[SPARE]", name);
         string SecTitle = pid.IsSpare ? string.Format("{0}[SPARE]", pid.Name) : pid.Name;
         dict.Add("@Name", name);
         dict.Add("@PidTitle", SecTitle); 
         ObjectHelper.WireDict(table, dict);

         //add main logo 
         ImageHelper.AddMainLogoToCell(XamlHelper.GetElementByName<TableCell>(table, "logoCell"));
      }
   }
}

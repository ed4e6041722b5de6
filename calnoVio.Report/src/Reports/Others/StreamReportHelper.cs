/*
 * Builds a single-stream report page from the "Others.Stream" template. The constructor loads the
 * template, the named Stream and its Mixture. CreateReport switches the shared unit system to
 * "flow", wires the stream header, writes one row per mixture component from a cloned template
 * row, sorted by normal boiling point, molecular weight and critical temperature, then wires the
 * stream's report data into the third table. The page is returned in a PageWrapper named after the
 * stream.
 */
using System;
using System.Collections.Generic;
using calnoVio.Report.Model;
using calnoVio.Report.Tools;
using calnoVio.Report.Reports.CoverSheets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using calnoVio.ScObj;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Others
{
    public class StreamReportHelper : ReadonlyObject
    {
        private const string modelUnitSystem = "flow";
        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        private FlowDocument flowDoc;
        private Stream stream;
        private Mixture mix = null;

        /// <summary>
        /// Returns an empty key for every instance.
        /// </summary>
        public override string Key
        {
            get { return ""; }
        }

        public StreamReportHelper(string streamName)
            : base(streamName, false)
        {
            flowDoc = XamlHelper.Load("Others.Stream");
            stream = new Stream(streamName);
            mix = stream.Mixture;
        }

        public PageWrapper CreateReport()
        {
            // Both unit holders are global and stay set to "flow" after this method returns, which
            // affects any later formatting.
            UnitManager.Instance.UnitSystem = StreamReportHelper.modelUnitSystem;
            UnitTool.UnitSystem = StreamReportHelper.modelUnitSystem;
            Table table = flowDoc.Blocks.FirstBlock as Table;
            Dictionary<string, string> keyWords = new Dictionary<string, string>();
            keyWords.Add("@MixtureDesc", mix.Desc);
            ObjectHelper.WireDictObject(table, keyWords, stream);
            ImageHelper.AddMainLogoToCell(table.FindName("logoCell") as TableCell);
            Table table2 = table.NextBlock as Table;
            TableRowGroup trg_mixtureComp = table2.FindName("trg_mixtureComp") as TableRowGroup;
            TableRow templateRow = trg_mixtureComp.Rows[0];
            // The first row is kept as serialized XAML and parsed again for each component, since
            // one TableRow instance cannot be added more than once.
            string templateRowString = XamlWriter.Save(templateRow);
            trg_mixtureComp.Rows.Clear();

            ObjectHelper.WireUnit(table2);
            List<MixtureRowData> dataList = new List<MixtureRowData>();
            MixtureRowData data = null;
            try
            {
                // Index i pairs each component id with the same position in Nv and Nl. With Mw 18
                // and Nv[i] 2, the vapor rate is 36 before ToMassPerTime converts it.
                for (int i = 0; i < mix.CidList.Count; i++)
                {
                    data = new MixtureRowData((int)mix.CidList[i]);
                    data.VaporRate = UnitTool.ToMassPerTime(data.Mw * stream.Nv[i]);
                    data.LiquidRate = UnitTool.ToMassPerTime(data.Mw * stream.Nl[i]);
                    dataList.Add(data);
                }

                if (dataList != null && dataList.Count > 0)
                {
                    // The rates are stored on each row object before sorting, so they stay with
                    // their component after reordering.
                    dataList.Sort();
                }

                for (int i = 0; i < mix.CidList.Count; i++)
                {
                    keyWords = new Dictionary<string, string>();
                    data = dataList[i];
                    keyWords.Add("@CompName", data.CompName);
                    keyWords.Add("@VaporRate", data.VaporRate.ToString("0.0000"));
                    keyWords.Add("@LiquidRate", data.LiquidRate.ToString("0.0000"));
                    // The relief rate is vapor plus liquid with default formatting, not "0.0000":
                    // 1.5 and 0.25 give "1.75".
                    string reliefRate = (Convert.ToDouble(data.VaporRate) + Convert.ToDouble(data.LiquidRate)).ToString();
                    keyWords.Add("@ReliefRate", reliefRate);
                    keyWords.Add("@Mw", data.Mw.ToString("0.0000"));
                    keyWords.Add("@Nbp", data.Nbp.ToString("0.0000"));
                    keyWords.Add("@Tc", data.Tc.ToString("0.0000"));
                    templateRow = XamlReader.Parse(templateRowString) as TableRow;
                    ObjectHelper.WireDict(templateRow, keyWords);
                    trg_mixtureComp.Rows.Add(templateRow);
                }
                ObjectHelper.WireObject(table2.NextBlock as Table, stream.ReportData);

                keyWords.Add("@MassVaporRate", UnitTool.ToMassPerTime(stream.ReportData.MassVaporRate.SiVal).ToString("#,0.0000"));
                keyWords.Add("@MassLiqRate", UnitTool.ToMassPerTime(stream.ReportData.MassLiqRate.SiVal).ToString("#,0.0000"));
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
            return new PageWrapper(((IDocumentPaginatorSource)flowDoc).DocumentPaginator, stream.Name, TableOfContentsHelper.Stream, -1);
        }

        /// <summary>
        /// Holds one mixture component's display values; its ordering decides the row order in the
        /// report.
        /// </summary>
        private class MixtureRowData : IComparable<MixtureRowData>
        {
            public MixtureRowData(int cid)
            {
                Cid = cid;
                // The display name is "name / formula" from the index bank. Mw, Nbp and Tc are
                // read from the compound's Pcp entries, and Nbp and Tc are converted to the
                // current temperature unit.
                Databanks.DatabankIndex dbIdx = SuperHelper.IBank.IndexAt(cid);
                Databanks.Compound comp = SuperHelper.TBank.CompoundAt(cid);
                CompName = string.Format("{0} / {1}", dbIdx.Name, dbIdx.Formula);
                Mw = comp.Pcp[0].Val;
                Nbp = UnitTool.ToTemp(comp.Pcp[8].Val);
                Tc = UnitTool.ToTemp(comp.Pcp[1].Val);
            }

            public int Cid { get; private set; }
            public string CompName { get; private set; }
            public double VaporRate { get; set; }
            public double LiquidRate { get; set; }

            public double Mw { get; private set; }
            public double Nbp { get; private set; }
            public double Tc { get; private set; }

            /// <summary>
            /// Equal ids compare equal. Otherwise rows sort ascending by Nbp, then Mw, then Tc,
            /// with the id difference as the last tie-break. Nbp 300 against 350 returns -1.
            /// </summary>
            public int CompareTo(MixtureRowData other)
            {
                if (Cid == other.Cid) return 0;

                double dv = Nbp - other.Nbp;
                if (dv != 0) return dv > 0 ? 1 : -1;
                dv = Mw - other.Mw;
                if (dv != 0) return dv > 0 ? 1 : -1;
                dv = Tc - other.Tc;
                if (dv != 0) return dv > 0 ? 1 : -1;
                return Cid - other.Cid;
            }
        }
    }
}

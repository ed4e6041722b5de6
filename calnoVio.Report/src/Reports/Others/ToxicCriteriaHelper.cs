/*
 * Builds the toxic criteria report page under the "hazards" unit system. After the header and a
 * block holding averaging time and target height, it fills a concentration, dosage and fatality
 * table padded to the longest list. It then fills a probit table with up to ten chemicals whose
 * names come from SuperHelper.Db. Rows in both tables are cloned from each group's first template
 * row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Markup;
using calnoVio.Report.Tools;
using calnoVio.Report.Reports.CoverSheets;
using calnoVio.ScObj;
using ModelToxicCriteria=calnoVio.Report.Model.ToxicCriteria;

using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Others
{
    public class ToxicCriteriaHelper 
    {
        private const string modelUnitSystem = "hazards";

        private FlowDocument flowDoc;
        private calnoVio.Report.Model.ToxicCriteria data;
        public ToxicCriteriaHelper(ModelToxicCriteria toxicCriteria)
        {
            this.flowDoc = XamlHelper.Load("Others.ToxicCriteria");
            data = toxicCriteria;
  
        }

        public PageWrapper CreateReport()
        {
            // These settings are process-wide and stay at "hazards" after return. They are set
            // before the conversions below.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            Block block = flowDoc.Blocks.FirstBlock;

            ObjectHelper.WireObject(block, data);
            ImageHelper.AddMainLogoToCell(block.FindName("logoCell") as TableCell);
            block = block.NextBlock;

            Dictionary<string, string> dict = new Dictionary<string, string>();

            // AvgTime and TargetZ are converted from their SI values into the current display
            // units before formatting.
            double time = UnitTool.ToTime(data.AvgTime.SiVal);
            dict.Add("@AvgTime", StringHelper.ToRateString(time));

            double dLen = UnitTool.ToLen(data.TargetZ.SiVal);
            dict.Add("@TargetZ", StringHelper.ToRateString(dLen));

            // Wires the dictionary and the model's properties together into the second block.
            ObjectHelper.WireDictObject(block, dict, data);
            block = block.NextBlock;
            TableRowGroup tgrAll = block.FindName("trg_data") as TableRowGroup;
            
            int cnt = data.Concentration.Count;
            int dcnt = data.Dosage.Count;
            int fcnt = data.Fatality.Count;
            // Rows are padded to the longest list, and missing cells get empty strings. For
            // example, with 4 concentrations, 4 dosages and 1 fatality value, 0-based rows 1 to 3
            // have a blank fatality cell.
            int maxcnt = Math.Max(Math.Max(cnt, dcnt), fcnt);

            TableRow trTemplate = tgrAll.Rows[0];
            String trXaml = XamlWriter.Save(trTemplate);
            tgrAll.Rows.Clear();
            
            for (int i = 0; i < maxcnt; i++)
            {
                Dictionary<string, string> dictDetail = new Dictionary<string, string>();

                if (data.Concentration.Count > i)
                {
                    dictDetail.Add("@Concentration", data.Concentration[i].ToString("#,0.##"));
                }
                else
                {
                    dictDetail.Add("@Concentration", "");
                }

                if (data.Dosage.Count > i)
                {
                    dictDetail.Add("@Dosage", data.Dosage[i].ToString("#,0.##"));
                }
                else
                {
                    dictDetail.Add("@Dosage", "");
                }

                if (data.Fatality.Count > i)
                {
                    // Fatality uses "0.##" without thousands grouping, unlike the other two
                    // columns.
                    dictDetail.Add("@Fatality", data.Fatality[i].ToString("0.##"));
                }
                else
                {
                    dictDetail.Add("@Fatality", "");
                }

                trTemplate = XamlReader.Parse(trXaml) as TableRow;
                ObjectHelper.WireDict(trTemplate, dictDetail);

                tgrAll.Rows.Add(trTemplate);
            }



            // The probit table is looked up in the block after the data table.
            tgrAll = block.NextBlock.FindName("trg_probit") as TableRowGroup;

            trTemplate = tgrAll.Rows[0];
            trXaml = XamlWriter.Save(trTemplate);
            tgrAll.Rows.Clear();
            // At most ten chemicals are listed. The loop ends at the first index whose description
            // is null or blank, so later slots are never read.
            for (int i = 0; i < 10; i++)
            {
                Dictionary<string, string> dictDetail = new Dictionary<string, string>();
                // The key joins the model name, key and index; for example, name "T1", key "tox"
                // and index 0 give "T1.tox.i.chem.0".
                string key = string.Format("{0}.{1}.i.chem.{2}", data.Name, data.Key, i);
                
                string chemName = SuperHelper.Db.GetDesc(key, "");
                if (chemName == null) break;
                chemName = chemName.Trim();
                if (chemName == "") break;
                dictDetail.Add("@ChemName", chemName);

                // ProbitA, ProbitB, ProbitN and ProbitUnit are indexed for each listed chemical,
                // so each one needs an entry for every index that has a chemical name.
                dictDetail.Add("@ProbitA", data.ProbitA[i].ToString("0.##"));
                dictDetail.Add("@ProbitB", data.ProbitB[i].ToString("0.##"));
                dictDetail.Add("@ProbitN", data.ProbitN[i].ToString("0.##"));

                // A unit code of exactly 0.0 shows "PPM"; any other value shows "mg/m3".
                if (data.ProbitUnit[i] == 0.0)
                {
                    dictDetail.Add("@Unit", "PPM");
                }
                else
                {
                    dictDetail.Add("@Unit", "mg/m3");
                }

                trTemplate = XamlReader.Parse(trXaml) as TableRow;
                ObjectHelper.WireDict(trTemplate, dictDetail);

                tgrAll.Rows.Add(trTemplate);
            }

            return new PageWrapper(((IDocumentPaginatorSource)flowDoc).DocumentPaginator, data.Name, TableOfContentsHelper.Damage_Criteria);
        }
    }
}

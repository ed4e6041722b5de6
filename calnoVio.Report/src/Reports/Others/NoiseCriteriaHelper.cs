/*
 * Builds one report page for a noise criteria model by filling a XAML FlowDocument template. The
 * first block receives the model's properties and the logo. The second block holds a table with
 * one row per dB value, plus settings whose integer codes are turned into labels by GetFreqWeight
 * and GetAcousticEfficiency. The filled document is returned with the model name under the damage
 * criteria contents entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Markup;
using calnoVio.Report.Model;
using calnoVio.Report.Tools;
using calnoVio.Report.Reports.CoverSheets;
using calnoVio.ScObj;

namespace calnoVio.Report.Reports.Others
{
    public class NoiseCriteriaHelper
    {
        private FlowDocument flowDoc;
        private NoiseCriteria noiseCriteria;
        public NoiseCriteriaHelper(NoiseCriteria noiseCriteria)
        {
            // The template is loaded once here, and CreateReport fills this same document in
            // place.
            this.flowDoc = XamlHelper.Load("Others.NoiseCriteria");
            this.noiseCriteria = noiseCriteria;
        }

        public PageWrapper CreateReport()
        {
            Block block = flowDoc.Blocks.FirstBlock;

            ObjectHelper.WireObject(block, noiseCriteria);
            ImageHelper.AddMainLogoToCell(block.FindName("logoCell") as TableCell);
            block = block.NextBlock;


            TableRowGroup trg = block.FindName("trg_data") as TableRowGroup;
            // With no values, the template row is kept and its @Data placeholder reads "[No
            // Data]", so the table still shows one row.
            if (noiseCriteria.dBCount == 0)
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("@Data", "[No Data]");

                ObjectHelper.WireDict(block, dict);
            }
            else
            {
                // The first row acts as a template. It is serialized before the rows are cleared,
                // and each value gets a fresh copy parsed from that XAML, because one row object
                // can be added to the group only once.
                TableRow trTemplate = trg.Rows[0];
                String trXaml = XamlWriter.Save(trTemplate);
                trg.Rows.Clear();

                // dBCount drives the loop, so dBList must hold at least dBCount entries.
                for (int i = 0; i < noiseCriteria.dBCount; i++)
                {
                    trTemplate = XamlReader.Parse(trXaml) as TableRow;

                    Dictionary<string, string> dictDetail = new Dictionary<string, string>();

                    // Format "#,0.##" groups thousands and keeps up to two decimals; for example,
                    // 1234.567 becomes "1,234.57" and 80 stays "80".
                    dictDetail.Add("@Data", noiseCriteria.dBList[i].ToString("#,0.##"));

                    ObjectHelper.WireDict(trTemplate, dictDetail);

                    trg.Rows.Add(trTemplate);
                }
            }

            string freqW = GetFreqWeight(noiseCriteria.FreqW);
            string acouEfficiency = GetAcousticEfficiency(noiseCriteria.Eta);
            trg = block.FindName("trg_noisedata") as TableRowGroup;
            Dictionary<string, string> dictnoise = new Dictionary<string, string>();

            dictnoise.Add("@BackdB", noiseCriteria.BackdB.ToString());
            dictnoise.Add("@FreqW", freqW);
            dictnoise.Add("@Eta", acouEfficiency);

            ObjectHelper.WireDict(block, dictnoise);

            return new PageWrapper(((IDocumentPaginatorSource)flowDoc).DocumentPaginator, noiseCriteria.Name, TableOfContentsHelper.Damage_Criteria);
        }

        /// <summary>
        /// Maps codes 0 to 4 to "None", "A", "B", "C" and "D"; any other value, including a
        /// negative one, yields "No Selection".
        /// </summary>
        public string GetFreqWeight(int FreqW)
        {
            string theVal;
            switch(FreqW)
            {
                case 0:
                    theVal = "None";
                    break;
                case 1:
                    theVal = "A";
                    break;
                case 2:
                    theVal = "B";
                    break;
                case 3:
                    theVal = "C";
                    break;
                case 4:
                    theVal = "D";
                    break;
                default:
                    theVal = "No Selection";
                    break;
            }
            return theVal;
        }

        /// <summary>
        /// Maps codes 0 to 3 to "User", "API", "IEC" and "ASME"; any other value yields "No
        /// Selection".
        /// </summary>
        public string GetAcousticEfficiency(int Eta)
        {
            string theVal;
            switch (Eta)
            {
                case 0:
                    theVal = "User";
                    break;
                case 1:
                    theVal = "API";
                    break;
                case 2:
                    theVal = "IEC";
                    break;
                case 3:
                    theVal = "ASME";
                    break;
                default:
                    theVal = "No Selection";
                    break;
            }
            return theVal;
        }
    }
}

/*
 * Builds the thermal criteria report page from a model under the "hazards" unit system. The
 * document's blocks are walked in order: a header with the model properties and logo, a block of
 * converted scalar settings, then a data table and options list. A final user-defined block is
 * either filled or removed. Data rows are cloned from the template's first row, one per index up
 * to the longest of three model lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Markup;
using calnoVio.Report.Tools;
using calnoVio.Report.Reports.CoverSheets;
using calnoVio.ScObj;
using ModelThermalCriteria=calnoVio.Report.Model.ThermalCriteria;

namespace calnoVio.Report.Reports.Others
{
    public class ThermalCriteriaHelper
    {
        private const string modelUnitSystem = "hazards";
        public string theUnitSystem() { return modelUnitSystem; }

        private FlowDocument flowDoc;
        private calnoVio.Report.Model.ThermalCriteria data;
        public ThermalCriteriaHelper(ModelThermalCriteria thermalCriteria)
        {
            this.flowDoc = XamlHelper.Load("Others.ThermalCriteria");
            data = thermalCriteria;

        }

        public PageWrapper CreateReport()
        {
            // These settings are process-wide and stay at "hazards" after return. They are set
            // before the conversions below.
            calnoVio.ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
            calnoVio.ScObj.UnitTool.UnitSystem = modelUnitSystem;

            Block block = flowDoc.Blocks.FirstBlock;

            ObjectHelper.WireObject(block, data);
            ImageHelper.AddMainLogoToCell(block.FindName("logoCell") as TableCell);
            block = block.NextBlock;

            Dictionary<string, string> dict = new Dictionary<string, string>();

			// TargetZ and SolarFlux are converted directly from the model values. "0.####" keeps
			// up to four decimals, so 12.345678 prints as "12.3457".
			double dLen = UnitTool.ToLen(data.TargetZ);
            dict.Add("@TargetZ", dLen.ToString("0.####"));

			double flux = UnitTool.ToPowerPerArea(data.SolarFlux);
            dict.Add("@SolarFlux", flux.ToString("0.####"));

            // With format "0.####" a probit limit of 0 prints as "0", and fractions are kept
            // to four decimal places.
            dict.Add("@ProbitLimit", data.ProbitLimit.ToString("0.####"));

            ObjectHelper.WireDict(block, dict);
            // The template must hold the header, settings and table blocks in this order, because
            // each step moves on with NextBlock.
            block = block.NextBlock;

            TableRowGroup tgrAll;

            tgrAll = block.FindName("trg_data_header") as TableRowGroup;
            ObjectHelper.WireUnit(tgrAll);

            tgrAll = block.FindName("trg_data") as TableRowGroup;

            int fluxCount = data.Flux.Count;
            int tiCount = data.TiFlux.Count;
            int fatCount = data.Fatality.Count;
            // Rows are padded to the longest list. For example, with 3 Flux, 5 TiFlux and 2
            // Fatality values there are 5 rows; 0-based rows 3 and 4 get blank Flux cells, and
            // rows 2 to 4 get blank Fatality cells.
            int maxcnt = Math.Max(Math.Max(fluxCount, tiCount), fatCount);

            // The template row is saved as XAML before the group is cleared. Each row is then a
            // fresh parse, so every added row is its own object.
            TableRow trTemplate = tgrAll.Rows[0];
            String trXaml = XamlWriter.Save(trTemplate);
            tgrAll.Rows.Clear();
            
            for (int i = 0; i < maxcnt; i++)
            {
                Dictionary<string, string> dictDetail = new Dictionary<string, string>();

                if (data.Flux.Count > i)
                {
					// Each flux value is multiplied by 1000 before conversion, so an entry of 1.5
					// enters ToPowerPerArea as 1500. "#,0.0000" always prints four decimals, while
					// TiFlux below uses "#,0.##".
					double flux01 = UnitTool.ToPowerPerArea(data.Flux[i] * 1000.0);
                    dictDetail.Add("@Flux", flux01.ToString("#,0.0000"));
                }
                else
                {
                    dictDetail.Add("@Flux", "");
                }

                if (data.TiFlux.Count > i)
                {
					double flux02 = UnitTool.ToPowerPerArea(data.TiFlux[i] * 1000.0);
                    dictDetail.Add("@TiFlux", flux02.ToString("#,0.##"));
                }
                else
                {
                    dictDetail.Add("@TiFlux", "");
                }

                if (data.Fatality.Count > i)
                {
                    dictDetail.Add("@Fatality", data.Fatality[i].ToString("#,0.##"));
                }
                else
                {
                    dictDetail.Add("@Fatality", "");
                }

                trTemplate = XamlReader.Parse(trXaml) as TableRow;
                ObjectHelper.WireDict(trTemplate, dictDetail);

                tgrAll.Rows.Add(trTemplate);
            }

            // _block is the block after the table block. The options group is still found through
            // block, and _block is used only to reach the user-defined block after it.
            Block _block = block.NextBlock;

            tgrAll = block.FindName("trg_options") as TableRowGroup;

            Dictionary<string, List<string>> dictList = new Dictionary<string, List<string>>();
            List<string> lstOptions = new List<string>();
            // count always equals lstOptions.Count, growing by one per true flag.
            int count = 0;

            if (data.UseFatalityProtected)
            {
                lstOptions.Add("Fatality - Protected");
                count++;
            }

            if (data.UseFatalityUnprotected)
            {
                lstOptions.Add("Fatality - Unprotected");
                count++;
            }

            if (data.UseFirstdegreeBurn)
            {
                lstOptions.Add("First degree burn");
                count++;
            }
            if (data.UseSeconddegreeBurn)
            {
                lstOptions.Add("Second degree burn");
                count++;
            }

            dictList.Add("@Option", lstOptions);
            ObjectHelper.WireList(tgrAll, dictList, count);
            
            Block _blockUser = _block.NextBlock;
            // Without user-defined data, that block is removed from the document entirely;
            // otherwise it is filled with the model's properties.
            if (!data.HasUserDefined)
            {
                flowDoc.Blocks.Remove(_blockUser);
            }
            else
            {

                ObjectHelper.WireObject(_blockUser, data);

            }

            return new PageWrapper(((IDocumentPaginatorSource)flowDoc).DocumentPaginator, data.Name, TableOfContentsHelper.Damage_Criteria);
        }
    }
}

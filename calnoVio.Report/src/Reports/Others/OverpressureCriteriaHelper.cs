/*
 * Fills the overpressure criteria XAML template from the model passed to CreateReport and returns
 * it as a damage criteria page. It first switches the shared unit settings to "hazards". It then
 * wires the model's properties and the logo into the header block, unit labels into the table
 * header, and the model's list into the data table. Last, it builds a list of the injury options
 * whose flags are set.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.Report.Tools;
using calnoVio.Report.Reports.CoverSheets;
using calnoVio.ScObj;
using ModelOverpressure = calnoVio.Report.Model.OverpressureCriteria;

namespace calnoVio.Report.Reports.Others
{
    public class OverpressureCriteriaHelper : ReadonlyObject
    {
        /// <summary>
        /// The same value is assigned to both unit settings in CreateReport, and theUnitSystem
        /// returns it.
        /// </summary>
        public const string modelUnitSystem = "hazards";
        public string theUnitSystem() { return modelUnitSystem; }

        private FlowDocument flowDoc;
        public override string Key { get { return ""; } }

        private ModelOverpressure overpressureCriteria;

        public OverpressureCriteriaHelper(string name) : base(name, false)
        {
            flowDoc = XamlHelper.Load("Others.OverpressureCriteria");
        }
        public PageWrapper CreateReport(ModelOverpressure overpressureCriteria)
        {
            // Both settings are process-wide and are not restored, so they stay "hazards" for code
            // that runs afterwards. They are set before any wiring call below.
            calnoVio.ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
            calnoVio.ScObj.UnitTool.UnitSystem = modelUnitSystem;

            this.overpressureCriteria = overpressureCriteria;

            Block block = flowDoc.Blocks.FirstBlock;



            // Every entry with UnitIndex 13 is changed to 12 on the caller's own model, so the
            // change remains after the report is built.
            for (int i = 0; i < overpressureCriteria.OverpressureList.Count; i++)
            {
                if (overpressureCriteria.OverpressureList[i].UnitIndex == 13)
                {
                    overpressureCriteria.OverpressureList[i].UnitIndex = 12;
                }

            }
            
			ObjectHelper.WireObject(block, overpressureCriteria);
            ImageHelper.AddMainLogoToCell(block.FindName("logoCell") as TableCell);
            block = block.NextBlock;


            ObjectHelper.WireUnit(block.FindName("trg_data_header") as TableRowGroup);

            // MaxCount is the row count passed to WireList, along with three number format strings
            // for the row values.
            ObjectHelper.WireList(block.FindName("trg_data") as TableRowGroup, overpressureCriteria, overpressureCriteria.MaxCount, new List<string> { "#,0.##", "0.##", "0.##" });


            {
                TableRowGroup trg = block.FindName("trg_options") as TableRowGroup;

                Dictionary<string, List<string>> dictList = new Dictionary<string, List<string>>();
                List<string> lstOptions = new List<string>();
                // count always equals lstOptions.Count, growing by one per true flag, so with no
                // flags set the list is empty and count is 0.
                int count = 0;

                if (overpressureCriteria.HasBodyImpact)
                {
                    lstOptions.Add("Death from body impact");
                    count++;
                }

                if (overpressureCriteria.HasHeadImpact)
                {
                    lstOptions.Add("Death from head impact");
                    count++;
                }

                if (overpressureCriteria.HasLungImpact)
                {
                    lstOptions.Add("Death from lung hemorrhage");
                    count++;
                }
                if (overpressureCriteria.HasEarImpact)
                {
                    lstOptions.Add("Ear Drum Rupture");
                    count++;
                }

                dictList.Add("@Option", lstOptions);
                ObjectHelper.WireList(trg, dictList, count);
                
            }

            return new PageWrapper(((IDocumentPaginatorSource)flowDoc).DocumentPaginator, overpressureCriteria.Name, TableOfContentsHelper.Damage_Criteria);
        }
    }
}

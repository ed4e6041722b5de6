using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Markup;
using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// Vapor cloud fire (model "vcfire"): the objects of the scenario and the source strength, the
    /// release rate over time that the source-strength chart draws, in the "hazards" unit system.
    /// </summary>
    public class CalcVaporCloudFireObj : SimpleCalcObject
    {
        const string modelUnitSystem = "hazards";

        public CalcVaporCloudFireObj(string name) : base(name) { }

        public override string theUnitSystem() { return modelUnitSystem; }

        public override string Key { get { return "scenario.vcfire"; } }

        public override string GetDocName() { return "CalcVaporCloudFireSection"; }

        /// <summary>
        /// Times of the source strength, SI.
        /// </summary>
        [ScAttribute("Time", false, true)]
        public List<double> Time { get; set; }

        /// <summary>
        /// Release rate at each time, SI.
        /// </summary>
        [ScAttribute("rate", false, true)]
        public List<double> Rate { get; set; }

        /// <summary>
        /// Fills "@Objects", one row of "trg_source" per time, then the attributed properties.
        /// </summary>
        public override void WireSection(Section sec)
        {
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            TableRowGroup trgObjects = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_Objects");
            if (trgObjects != null)
                WireObjects(trgObjects, true, true, true, false, false);
            TableRowGroup trg = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_source");
            if (trg != null && trg.Rows.Count > 0)
                WireRows(trg);
            base.WireSection(sec);
        }

        void WireRows(TableRowGroup trg)
        {
            string rowTemplate = XamlWriter.Save(trg.Rows[0]);
            trg.Rows.Clear();
            int count = Time == null || Rate == null ? 0 : System.Math.Min(Time.Count, Rate.Count);
            for (int i = 0; i < count; i++)
            {
                TableRow row = XamlReader.Parse(rowTemplate) as TableRow;
                row.WireDict(new Dictionary<string, string>
                {
                    { "@Time", UnitTool.ToTime(Time[i]).ToString("#,0.00") },
                    { "@Rate", UnitTool.ToMassPerTime(Rate[i]).ToString("#,0.000") }
                });
                trg.Rows.Add(row);
            }
        }

        public override void GetPageValues(Dictionary<string, string> dict) { }
    }
}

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
    /// The explosion models (TNT equivalence, TNO shock and multi-energy, Strehlow): the objects
    /// of the scenario and the distances at which each requested overpressure is reached, shown in
    /// the "hazards" unit system. The overpressure charts read the same results.
    /// </summary>
    public abstract class OverpressureCalcObject : SimpleCalcObject
    {
        const string modelUnitSystem = "hazards";

        protected OverpressureCalcObject(string name) : base(name) { }

        public override string theUnitSystem() { return modelUnitSystem; }

        /// <summary>
        /// Requested overpressures, SI.
        /// </summary>
        [ScAttribute("Op", true, true)]
        public List<double> Op { get; set; }

        /// <summary>
        /// Distance at which each overpressure is reached, SI.
        /// </summary>
        [ScAttribute("Xd", true, true)]
        public List<double> Xd { get; set; }

        /// <summary>
        /// Fills "@Objects", one row of "trg_overpressure" per requested overpressure, then the
        /// attributed properties, last as in the sibling models.
        /// </summary>
        public override void WireSection(Section sec)
        {
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            TableRowGroup trgObjects = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_Objects");
            if (trgObjects != null)
                WireObjects(trgObjects, true, false, false, false, true);
            TableRowGroup trg = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_overpressure");
            if (trg != null && trg.Rows.Count > 0)
                WireRows(trg);
            base.WireSection(sec);
        }

        void WireRows(TableRowGroup trg)
        {
            string rowTemplate = XamlWriter.Save(trg.Rows[0]);
            trg.Rows.Clear();
            int count = Op == null || Xd == null ? 0 : System.Math.Min(Op.Count, Xd.Count);
            for (int i = 0; i < count; i++)
            {
                TableRow row = XamlReader.Parse(rowTemplate) as TableRow;
                row.WireDict(new Dictionary<string, string>
                {
                    { "@Op", UnitTool.ToAbsoluteP(Op[i]).ToString("#,0.000") },
                    { "@Xd", UnitTool.ToLen(Xd[i]).ToString("#,0.00") }
                });
                trg.Rows.Add(row);
            }
        }

        public override void GetPageValues(Dictionary<string, string> dict) { }
    }

    /// <summary>TNT equivalence (model "uvce").</summary>
    public class CalcTNTObj : OverpressureCalcObject
    {
        public CalcTNTObj(string name) : base(name) { }
        public override string Key { get { return "scenario.uvce"; } }
        public override string GetDocName() { return "CalcTNTSection"; }
    }

    /// <summary>TNO shock (model "shock").</summary>
    public class CalcTNOShockObj : OverpressureCalcObject
    {
        public CalcTNOShockObj(string name) : base(name) { }
        public override string Key { get { return "scenario.shock"; } }
        public override string GetDocName() { return "CalcTNOShockSection"; }
    }

    /// <summary>TNO multi-energy (model "multi").</summary>
    public class CalcTNOMultiObj : OverpressureCalcObject
    {
        public CalcTNOMultiObj(string name) : base(name) { }
        public override string Key { get { return "scenario.multi"; } }
        public override string GetDocName() { return "CalcTNOMultiSection"; }
    }

    /// <summary>Strehlow (model "strehlow").</summary>
    public class CalcStrehlowObj : OverpressureCalcObject
    {
        public CalcStrehlowObj(string name) : base(name) { }
        public override string Key { get { return "scenario.strehlow"; } }
        public override string GetDocName() { return "CalcStrehlowSection"; }
    }
}

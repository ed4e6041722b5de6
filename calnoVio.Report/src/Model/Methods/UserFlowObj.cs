using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.Report.Common;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.ioUnit;
using System.Windows.Markup;

namespace calnoVio.Report.Model.Methods
{
    // maps to CalcUserFlowSection.xaml
    public class UserFlowObj : SimpleCalcObject
    {
        private const string modelUnitSystem = "flow";

        public UserFlowObj(string name)
            : base(name)
        {

        }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        /// <summary>
        /// db key
        /// </summary>
        public override string Key
        {
            get { return "scenario.userflow"; }
        }

        /// <summary>
        /// Name of the XAML file.
        /// </summary>
        /// <returns>like "CalcUserFlowSection"</returns>
        public override string GetDocName()
        {
            return "CalcUserFlowSection";
        }


        /// <summary>
        /// Flow Area provided by user
        /// </summary>
        [ScQuantity("Ah", false, UnitType = UnitConverter.AREA, Format = "#,0.000", HasFormat2 = true, Threshold = 0.01, Format2 = "0.000E+0")]
        public Quantity FlowArea { get; set; }
        /// <summary>
        /// Fluid phase: liquid, vapor or com[pressed gas
        /// </summary>
        [ScAttribute("Phase", false, true)]
        public string FlowPhase { get; set; }

        /// <summary>
        /// Max number of points
        /// </summary>
        [ScAttribute("Npoints", false, true)]
        public int MaxPoints { get; set; }

        /// <summary>
        /// Source Temperature from Hybrid
        /// </summary>
        [ScAttribute("f(Pa).Ti", true, true)]
        public List<double> SourceT { get; set; }

        /// <summary> Source Pressure from Hybrid
        /// </summary>
        [ScAttribute("f(Pa).Pi", true, true)]
        public List<double> SourceP { get; set; }

        /// <summary>
        /// Flow Temperature from Hybrid
        /// </summary>
        [ScAttribute("f(Pa).To", true, true)]
        public List<double> FlowT { get; set; }

        /// <summary>
        /// Flow Pressure from Hybrid
        /// </summary>
        [ScAttribute("f(Pa).Po", true, true)]
        public List<double> FlowP { get; set; }

        /// <summary>
        /// Backpressure
        /// </summary>
        [ScAttribute("f(Pa).Pa", true, true)]
        public List<double> BackP { get; set; }

        /// <summary>
        /// Mass flow rate from Hybrid
        /// </summary>
        [ScAttribute("f(Pa).Mo", true, true)]
        public List<double> FlowRate { get; set; }


        public override void WireSection(Section section)
        {
            // The "flow" unit system is set on both the manager and UnitTool before any
            // formatting, so the rows use flow units and not the system from an earlier section.
            calnoVio.ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            //input
            Tools.ObjectHelper.WireObject(section.FindName("trg_inputs") as TableRowGroup, this);
            Tools.ObjectHelper.WireUnit(section.FindName("trg_unit") as TableRowGroup);

            //Flow rate section
            TableRowGroup rate = section.FindName("trg_rate") as TableRowGroup;
            // The first row of the rate group is the template. With a single point it is filled in
            // place and kept. With several points it is copied once per point.
            TableRow rowTemp = rate.Rows[0];
            // When there is exactly one point, the row is wired directly and no serialise or parse
            // round trip is needed.
            if (MaxPoints == 1) //only one set of flow parameter
            {
                WireRow(0, rowTemp);
            }
            else
            {
                // The row is serialised before Rows.Clear so that the template survives the clear.
                // When MaxPoints is 0 or less, the table ends up with no rate rows.
                string strText = XamlWriter.Save(rowTemp);
                rate.Rows.Clear();

                // Each index from 0 to MaxPoints - 1 is read from all six Hybrid lists, so each
                // list must hold at least MaxPoints entries.
                for (int i = 0; i < MaxPoints; i++)
                {
                    TableRow row = XamlReader.Parse(strText) as TableRow;
                    WireRow(i, row);
                    rate.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Wire one row(flowT, sourceP, mass flow rate) of flow line table
        /// </summary>
        /// <param name="i">record position</param>
        /// <param name="row">the template row</param>
        private void WireRow(int i, TableRow row)
        {
            // The displayed row number is 1-based, so index 0 shows as "1".
            int num = i + 1;
            // The raw list values are wrapped as Quantity objects with the given unit so that
            // SiVal can feed the UnitTool conversions below.
            Quantity sourceT = new Quantity(UnitConverter.TEMP, SourceT[i]);
            Quantity sourceP = new Quantity(UnitConverter.PRES, SourceP[i]);
            Quantity flowT = new Quantity(UnitConverter.TEMP, FlowT[i]);
            Quantity flowP = new Quantity(UnitConverter.PRES, FlowP[i]);
            Quantity backP = new Quantity(UnitConverter.PRES, BackP[i]);
            DivQuantity flowrate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, FlowRate[i]);

            Dictionary<string, string> kvDict = new Dictionary<string, string>
            {
                {"@Num", num.ToString() },
                {"@SourceT", UnitTool.ToTemp(sourceT.SiVal).ToString("0.000")},
                {"@SourceP", UnitTool.ToP(sourceP.SiVal).ToString("#,0.000")},
                {"@FlowT", UnitTool.ToTemp(flowT.SiVal).ToString("0.000")},
                {"@FlowP", UnitTool.ToP(flowP.SiVal).ToString("#,0.000")},
                {"@BackP", UnitTool.ToP(backP.SiVal).ToString("#,0.000")},
                {"@MassFlowRate", UnitTool.ToMassPerTime(flowrate.SiVal).ToString("#,0.000")}
            };

            Tools.ObjectHelper.WireDict(row, kvDict);

        }


        public override void GetPageValues(Dictionary<string, string> dict)
        {

        }
    }
}

/*
 * Holds the inputs and results of a plume-rise calculation and writes them into a report section.
 * Each property carries an attribute with a string key. WireSection first switches the shared unit
 * settings to "hazards", then formats the inputs and outputs as text and substitutes them for "@"
 * placeholders in two named table row groups.
 */
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.ioUnit;

namespace calnoVio.Report.Model.Methods
{
    public class Plumer : SimpleCalcObject
    {
        /// <summary>
        /// Unit system name. theUnitSystem returns it, and WireSection pushes it into both unit
        /// settings.
        /// </summary>
        private const string modelUnitSystem = "hazards";

        public Plumer(string name) : base(name)
        {

        }
        
        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key
        {
            get { return "scenario.plumer"; }
        }

        public override string GetDocName()
        {
            return "CalcPlumeRiseSection";
        }
        
        #region Input

        [ScAttribute("mfrac")]
        public List<double> mfrac { get; set; }

        [ScQuantityAttribute("scenario.plumer.i.T", UnitType = UnitConverter.TEMP, IsFull = true)]
        public ioUnit.Quantity To { get;  set; }

        [ScDivQuantity("scenario.plumer.i.U", UnitType1 = UnitConverter.LENGTH, UnitType2 = UnitConverter.TIME, IsFull = true)]
        public ioUnit.DivQuantity U { get;  set; }

        [ScQuantityAttribute("scenario.plumer.i.D", UnitType = UnitConverter.LENGTH, IsFull = true)]
        public ioUnit.Quantity D { get;  set; }
        
        #endregion
        #region Output

        [ScQuantityAttribute("scenario.plumer.o.dx", UnitType = UnitConverter.LENGTH, IsFull = true, IsOutput = true)]
        public ioUnit.Quantity dx { get;  set; }
        
        [ScQuantityAttribute("scenario.plumer.o.dz", UnitType = UnitConverter.LENGTH, IsFull = true, IsOutput = true)]
        public ioUnit.Quantity dz { get;  set; }

        [ScAttribute("scenario.plumer.o.Mw", IsFull = true, IsOutput = true)]
        public double Mw { get;  set; }

        [ScDivQuantity("scenario.plumer.o.Cp", UnitType1 = UnitConverter.ENERGY, UnitType2 = UnitConverter.MASS, IsFull = true, IsOutput = true)]
        public ioUnit.DivQuantity Cp { get;  set; }

        [ScVal("scenario.plumer.o.Fm", IsFull = true, IsOutput = true)]
        public double Fm { get;  set; }

        [ScVal("scenario.plumer.o.Fb", IsFull = true, IsOutput = true)]
        public double Fb { get;  set; }
       
        #endregion
        #region Function

        public override void WireSection(Section section)
        {
            // These are shared settings, not per-object ones, so the "hazards" system stays in
            // effect after this method returns. It holds until another section sets a different
            // system.
            ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
            ScObj.UnitTool.UnitSystem = modelUnitSystem;

            var pw = section.FindName("trg_inputs") as TableRowGroup;

            var db = SuperHelper.Db;

            // FindName combined with "as" gives null when the name is missing from the section or
            // the element is not a TableRowGroup.
            TableRowGroup trgi = section.FindName("trg_input_plume") as TableRowGroup;
            Dictionary<string, string> paramsI = new Dictionary<string, string>();
            paramsI.Add("@To", To.ToString("#,0.00"));
            paramsI.Add("@U", U.ToString("#,0.00"));
            paramsI.Add("@D", D.ToString("0.0##e+00"));
            trgi.WireDict(paramsI);

            TableRowGroup trgo = section.FindName("trg_output_plume") as TableRowGroup;
            // The dictionary is reused for the output group. Clearing it keeps the input
            // placeholders from being passed to the output row group as well.
            paramsI.Clear();
            paramsI.Add("@dx", dx.ToString("#,0.00"));
            paramsI.Add("@dz", dz.ToString("#,0.00"));
            string unit = " kg/kmol";

            // Mw is a plain double with no unit attached, so the unit text is appended by hand.
            // For example, 28.964 becomes "28.96 kg/kmol" and 1234.5 becomes "1,234.50 kg/kmol".
            paramsI.Add("@Mw", Mw.ToString("#,0.00") + unit);
            paramsI.Add("@Cp",  Cp.ToString("#,0.00"));
            paramsI.Add("@Fm", Fm.ToString("#,0.00"));
            paramsI.Add("@Fb", Fb.ToString("#,0.00"));
            trgo.WireDict(paramsI);
        }

        /// <summary>
        /// Left empty, so this calculation adds nothing to the page values dictionary.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
        #endregion
    }
}

/*
 * Reports a vapor thermal relief scenario whose heat input comes from one of three modes: fire
 * exposure, the API method or a user-given heating load. AfterRead switches to the flow unit
 * system and reads only the active mode's inputs from the data store into display strings and a
 * method label. WireSection then strips the input-table rows that belong to the inactive modes
 * before the inherited wiring fills the section.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.ioUnit;
using calnoVio.Report.Reports;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
    public class CalcIIObj : CalcObject
    {
        private const string modelUnitSystem = "flow";

        // Convenience
        public CalcIIObj(string name)
            : base(name, true)
        { }
        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }
        public override string Key { get { return "scenario.vapthrel"; } }
        public override string GetDocName()
        {
            return "CalcIISection";
        }

        // CalcObject

        /// <param name="section"></param>
        public override void WireSection(Section section)
        {

            // The input rows for the three modes sit in a block that starts at the row named
            // tr_api, and the code needs that row to be followed by at least four more.
            TableRowGroup trg_inputs = section.GetElementByName<TableRowGroup>("trg_inputs");

            int indexAPI = -1;
            for (int i = 0; i < trg_inputs.Rows.Count; i++)
            {
                if (trg_inputs.Rows[i].Name == "tr_api")
                {
                    indexAPI = i;
                    break;
                }
            }

            // With tr_api at index k, the block is rows k to k+4. API keeps only k. User removes
            // k+2 to k+4 first and then k, keeping k+1. Fire removes k and k+1, keeping k+2 to
            // k+4. For user the range goes first because removing k earlier would shift the later
            // rows down by one. With no mode flag set, every row stays.
            if (IsApi)
                trg_inputs.Rows.RemoveRange(indexAPI + 1, 4);
            else if (IsUser)
            {
                trg_inputs.Rows.RemoveRange(indexAPI + 2, 3);
                trg_inputs.Rows.RemoveAt(indexAPI);
            }
            else if (IsFire)
            {
                trg_inputs.Rows.RemoveRange(indexAPI, 2);
            }

            // Switched before handing off so the inherited wiring runs under the flow unit system.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            base.WireSection(section);
        }

        public override void AfterRead()
        {
            // Set first because the UnitTool conversions below depend on it.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            if (IsFire)
            {

                CalcMethod = "Fire Exposure Heating";
                // Keys take the form name.scenario-key.i.input, for example
                // V1.scenario.vapthrel.i.FireFlux for a scenario named V1. A missing entry leaves
                // the display string empty rather than showing NaN.
                string fireFluxKey = string.Format("{0}.{1}.i.FireFlux", Name, Key);
                double val;
                if (db.TryGetVarEntryVal(fireFluxKey, out val))
                    FireFlux = UnitTool.ToPowerPerArea(val).ToString("#,0.00");
                else
                    FireFlux = "";

                string areaKey = string.Format("{0}.{1}.i.At", Name, Key);
                if (db.TryGetVarEntryVal(areaKey, out val))
                    TotalArea = UnitTool.ToArea(val).ToString("#,0.00");
                else
                    TotalArea = "";

                string vFracKey = string.Format("{0}.{1}.i.VFrac", Name, Key);
                // The VFrac value is formatted as stored, with no unit conversion, and shown as
                // the exposed area.
                if (db.TryGetVarEntryVal(vFracKey, out val))
                    ExposedArea = val.ToString("#,0.00");
                else
                    ExposedArea = "";

            }
            else if (IsApi)
            {
                CalcMethod = "API Method";
                string aeKey = string.Format("{0}.{1}.i.Ae", Name, Key);
                double val;
                if (db.TryGetVarEntryVal(aeKey, out val))
                {
                    SurfaceArea = UnitTool.ToArea(val).ToString("#,0.00");
                }
                else
                    SurfaceArea = "";

            }
            else if (IsUser)
            {
                CalcMethod = "User Defined Heating";
                string HeatLoadKey = string.Format("{0}.{1}.i.Qdot", Name, Key);
                double val;
                if (db.TryGetVarEntryVal(HeatLoadKey, out val))
                    HeatingLoad = UnitTool.ToPower(val).ToString("#,0.00");
                else
                    HeatingLoad = "";

            }

        }

        [ScUnitAttribute("scenario.vapthrel.o.Vvol", IsFull = true, Unit = UnitName.Vol)]
        public double VesselVolume { get; set; }

        [ScQuantity("Pset", UnitType = UnitConverter.PRES)]
        public Quantity PSet { get; set; }

        [ScValAttribute("op")]
        public double PercentOverP { get; set; }

        [ScQuantity("Pa", UnitType = UnitConverter.PRES)]
        public Quantity BackP { get; set; }

        [ScValAttribute("Cd", Format = "0.000")]
        public override double Coeff { get; set; }

        [ScAttribute("isFire")]
        public bool IsFire { get; set; }

        [ScAttribute("isAPI")]
        public bool IsApi { get; set; }

        [ScAttribute("isUser")]
        public bool IsUser { get; set; }        public string CalcMethod { get; set; }
        /// <summary>
        /// CalcMethod and these display strings are assigned only in AfterRead and only for the
        /// active mode; the others keep their default null.
        /// </summary>
        public string SurfaceArea { get; set; }
        public string HeatingLoad { get; set; }
        public string FireFlux { get; set; }
        public string TotalArea { get; set; }
        public string ExposedArea { get; set; }

        [ScQuantityAttribute("Tr", true, UnitType = UnitConverter.TEMP)]
        public Quantity ReliefT { get; set; }

        /// <summary>
        /// Unlike PSet, this relief pressure is bound to the Pr key and is read alongside the
        /// relief temperature and the compressibility factor.
        /// </summary>
        [ScQuantityAttribute("Pr", true, UnitType = UnitConverter.PRES)]
        public Quantity ReliefP { get; set; }

        [ScValAttribute("Zo", true)]
        public double CompressFactor { get; set; }

        [ScQuantityAttribute("rhov", true, UnitType = UnitConverter.DENMASS)]
        public Quantity Density { get; set; }

        [ScValAttribute("scfh", true)]
        public double VolFlowRate { get; set; }

        [ScDivQuantityAttribute("Mdot", true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public override DivQuantity ReliefRate { get; set; }

        [ScQuantityAttribute("Ah", true, Format = "#,0.000", UnitType = UnitConverter.AREA, HasFormat2 = true, Threshold = 0.01, Format2 = "0.000E+0")]
        public override Quantity RequiredArea { get; set; }

        // IDynamicPageObject

        public override void GetPageValues(Dictionary<string, string> dict)
        {

        }
    }
}

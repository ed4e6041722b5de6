/*
 * Holds a vessel's jacket data, read into attribute-bound properties, and renders part of it into
 * a report section. GenerateReport loads the section template and hands it to WireSection.
 * WireSection converts selected pressures, temperatures, lengths and the total volume through
 * UnitTool and puts them in place of the template's placeholders. The constructor name is kept as
 * the stream name. It fills the @StreamName placeholder and prefixes the database key that
 * IsVesselJacketed reads directly, apart from the bound properties.
 */
using System;
using System.Collections.Generic;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using calnoVio.Report.Reports;
using calnoVio.Report.Tools;
using calnoVio.ioUnit;

namespace calnoVio.Report.Model.Methods
{
    public class CalcVesselJacketObj : SimpleCalcObject
    {
        /// <summary>
        /// Returned by theUnitSystem, but WireSection here does not assign it to UnitTool, so its
        /// conversions use whatever unit system is current when it runs.
        /// </summary>
        private const string modelUnitSystem = "flow";
        string strStreamName = String.Empty;

        public CalcVesselJacketObj(string name)
            : base(name)
        {
            // The stream name is the same string passed to the base, so database keys built from
            // it line up with this object's name.
            strStreamName = name;
        }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key
        {
            get { return "vessel"; }
        }

        public override string GetDocName()
        {
            return "CalcVesselJacketSection";
        }

        /// <summary>
        /// No derived values are built after reading, so the bound properties are reported exactly
        /// as read.
        /// </summary>
        public override void AfterRead()
        {
        }

        [ScAttribute("JacketType")]
        public string JacketType { get; set; }

        [ScAttribute("JacketMcon")]
        public string DatabankMaterialOfConstruction { get; set; }

        [ScVal("JacketCode")]
        public double JacketBuiltPer { get; set; }

        [ScVal("JacketrCode")]
        public double ApplicableReliefCode { get; set; }

        [ScVal("JacketVF")]
        public double JacketVolumeAdjustmentFactor { get; set; }

        [ScVal("JacketDP")]
        public double JacketDesignPressure { get; set; }

        [ScVal("JacketVP")]
        public double JacketVacuumPressureRating { get; set; }

        [ScVal("Pchar")]
        public double PressureCharacteristicsFluctuations { get; set; }

        [ScVal("NormalP")]
        public double JacketNormalOperatingPressure { get; set; }

        [ScVal("Jacket.MaxP")]
        public double JacketMaximumOperatingPressure { get; set; }

        [ScVal("JacketDT")]
        public double JacketDesignTemperature { get; set; }

        [ScVal("JacketMDMT")]
        public double MinimumJacketDesignTemperatureLimit { get; set; }

        [ScVal("NormalT")]
        public double JacketNormalOperatingTemperature { get; set; }

        [ScVal("MaxT")]
        public double JacketMaximumOperatingTemperature { get; set; }

        [ScVal("JacketTL")]
        public double JacketLength { get; set; }

        [ScVal("JacketOD")]
        public double JacketOutsideDiameter { get; set; }

        [ScVal("JacketDel")]
        public double JacketThickness { get; set; }

        [ScVal("JacketMM")]
        public double TotalJacketMetalWeight { get; set; }

        [ScVal("JacketVt")]
        public double TotalJacketVolume { get; set; }

        [ScVal("JacketAt")]
        public double TotalJacketSurfaceArea { get; set; }

        [ScVal("JacketPipeID")]
        public double JacketPipeCoilInsideDiameter { get; set; }

        [ScVal("JacketPipeTK")]
        public double JacketPipeCoilWallThickness { get; set; }

        [ScVal("JacketPipeNT")]
        public double NumberOfTurns { get; set; }

        [ScVal("JacketPipeWT")]
        public double JacketPipeCoilWeight { get; set; }

        [ScVal("JacketPipeVT")]
        public double JacketPipeCoilVolume { get; set; }

        [ScVal("JacketPipeAT")]
        public double JacketPipeCoilSurfaceArea { get; set; }

        [ScBool("JacketHasBH")]
        public bool JacketHasBH { get; set; }

        [ScVal("JacketBH")]
        public double JacketBottomHeadType { get; set; }

        [ScBool("JacketHasTH")]
        public bool JacketHasTH { get; set; }

        [ScVal("JacketTH", true, Format = "#,0.00")]
        public double JacketTopHeadType { get; set; }

        [ScBool("JacketHasFP")]
        public bool JacketHasFP { get; set; }

        [ScVal("JacketFPT", true, Format = "#,0.00")]
        public double FusiblePlugMeltingTemperature { get; set; }

        [ScVal("JacketFPP", true, Format = "#,0.00")]
        public double FusiblePlugMAWP { get; set; }

        [ScVal("JacketFPtime", true, Format = "#,0.00")]
        public double UserDefinedActivationTime { get; set; }

        [ScVal("JacketFPN", true, Format = "#,0.00")]
        public double NumberOfFusiblePlugs { get; set; }

        [ScVal("JacketFPCd", true, Format = "#,0.00")]
        public double FusiblePlugDischargeCoefficient { get; set; }

        [ScVal("JacketFPA", true, Format = "#,0.00")]
        public double FusiblePlugFlowArea { get; set; }

        /// <summary>
        /// The key is built from the stream name, so a name of V-101 reads V-101.vessel.i.IsJacket,
        /// and the bound properties play no part.
        /// </summary>
        public bool IsVesselJacketed()
        {
            //Return the Database Value of the [Vessel].i.IsJacket (boolean)
            string keyVesselJacketed = String.Format("{0}.vessel.i.IsJacket", strStreamName);
            // A missing key returns 0, and Convert.ToBoolean treats any non-zero double, NaN
            // included, as true. So a vessel with no stored IsJacket value reads as not jacketed.
            return Convert.ToBoolean(db.GetVal(keyVesselJacketed, 0.0));
        }

        /// <summary>
        /// The template must exist under this resource name; the loaded section is filled in place
        /// by WireSection before it is returned.
        /// </summary>
        public Section GenerateReport()
        {
            var section = XamlHelper.Load<Section>("Calculations.CalcVesselJacketSection");

            WireSection(section);

            return section;
        }

        public override void WireSection(Section sec)
        {
            // Each key is a placeholder in the section template; WireDict swaps it for the paired
            // value.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("@StreamName", strStreamName);
            // JacketType must be non-null here, or ToString throws before any placeholder is
            // wired.
            dict.Add("@JacketType", JacketType.ToString());
            // The 0.0### format keeps at least one and at most four decimals, so 12.5 prints as
            // 12.5, 7 as 7.0 and 3.14159 as 3.1416.
            dict.Add("@JacketDesignPressure", UnitTool.ToP(JacketDesignPressure).ToString("0.0###"));
            dict.Add("@JacketVacuumPressureRating", UnitTool.ToP(JacketVacuumPressureRating).ToString("0.0###"));
            dict.Add("@JacketMaximumOperatingPressure", UnitTool.ToP(JacketMaximumOperatingPressure).ToString("0.0###"));
            dict.Add("@JacketDesignTemperature", UnitTool.ToTemp(JacketDesignTemperature).ToString("0.0###"));
            dict.Add("@MinimumJacketDesignTemperatureLimit", UnitTool.ToTemp(MinimumJacketDesignTemperatureLimit).ToString("0.0###"));
            dict.Add("@JacketMaximumOperatingTemperature", UnitTool.ToTemp(JacketMaximumOperatingTemperature).ToString("0.0###"));
            // Only these eleven values reach the section; the coil, head and fusible plug
            // properties are read but not wired here.
            dict.Add("@JacketLength", UnitTool.ToLen(JacketLength).ToString("0.0###"));
            dict.Add("@JacketOutsideDiameter", UnitTool.ToLen(JacketOutsideDiameter).ToString("0.0###"));
            dict.Add("@JacketThickness", UnitTool.ToLen(JacketThickness).ToString("0.0###"));
            dict.Add("@TotalJacketVolume", UnitTool.ToVol(TotalJacketVolume).ToString("0.0###"));

            // Nothing is added to the section when a placeholder is absent from the template,
            // since only keys found in it can be replaced.
            ObjectHelper.WireDict(sec, dict);
        }

        /// <summary>
        /// Adds no page values, so callers get back the dictionary unchanged.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
    }
}

#region Header
using System.Collections.Generic;
using System.Xml.Serialization;

using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

using calnoVio.ioUnit;
using calnoVio.Report;

#endregion
namespace calnoVio.Report.Model {
  /// <summary>
  /// A stream represents a physical flow of material moving from one location
  /// to another. Physical properties of the material are represented by its
  /// mixture.
  /// </summary>
  public class Stream : ReadonlyObject {
    /// <summary>
    /// theUnitSystem returns this constant unchanged for every stream, so changing it changes the
    /// unit system that all streams report.
    /// </summary>
    public const string modelUnitSystem = "flow";

    /// <summary>
    /// Result cache.
    /// </summary>
    Mixture mixture;
    /// <summary>
    /// Built on the first read of ReportData and kept for the object's lifetime. It captures Name
    /// as it was at that moment.
    /// </summary>
    StreamReportData reportData;

    public string theUnitSystem() {
      return modelUnitSystem;
    }

    /// <summary>
    /// Initializer.
    /// </summary>
    public Stream(string name) : base(name, true) {

    }


    /// <summary> accessor to the class key </summary>
    public override string Key {
      get { return "strm"; }
    }

    /// <summary> description</summary>
    [ScAttribute] public string Desc { get; set; }

    /// <summary> liquid density method index </summary>
    [ScAttribute("eos_ldm", true, true)]
    public string LiqDensityMethod { get; set; }

    /// <summary> thermo package index </summary>
    [ScAttribute("eos_ideal", true, true)]
    public string ThermoPackage { get; set; }


    /// <summary> name of mixture</summary>
    [ScAttribute("Chem", false, true)]
    public string MixtureName { get; set; }

    /// <summary> chemistry of stream</summary>
    public Mixture Mixture {
      // Looked up once by MixtureName and then cached, so changing MixtureName later does not
      // reload it. A null lookup result is not cached, so the lookup repeats on each read until it
      // returns an object.
      get {
        if (mixture == null)
          mixture = ObjectCache.Get<Mixture>(this.MixtureName);
        return mixture;
      }
    }

    /// <summary> Provide a report data accessor </summary>
    public StreamReportData ReportData {
      get {
        if (reportData == null)
          reportData = new StreamReportData(Name, this);
        return reportData;
      }
    }

    /// <summary> flow pressure </summary>
    [ScQuantityAttribute("pres", false, UnitType = UnitConverter.PRES)]
    public Quantity Pressure { get; set; }

    /// <summary> stream temp </summary>
    [ScQuantityAttribute("temp", false, UnitType = UnitConverter.TEMP)]
    public Quantity Temp { get; set; }

    /// <summary>flow mol fraction of each componnet in vapor phase derived from thermal condition analyzer</summary>
    [ScAttribute("Nv", true, true)]
    public List<double> Nv { get; set; }

    /// <summary> flow mol fraction of each componnet in liquid phase derived from thermal condition analyzer</summary>
    [ScAttribute("Nl", true, true)]
    public List<double> Nl { get; set; }

    /// <summary> scaled total molar flow </summary>
    [ScAttribute("MT", true, true)]
    public double MT { get; set; }

    /// <summary> mass flow rate - writeProtected value updated from analyzer calculation</summary>
    [ScAttribute("mT", true, true)]
    public double mT { get; set; }

    /// <summary> vapor ideal enthalpy - writeProtected value updated from analyzer calculation</summary>
    [ScUnitAttribute("Hdot0", true, Unit = ScObj.Attributes.UnitName.Power, Format = "#,0.00")]
    public double VapEnthalpy0 { get; set; }

    /// <summary> liquid ideal enthalpy - writeProtected value updated from analyzer calculation</summary>
    [ScUnitAttribute("hdot0", true, Unit = ScObj.Attributes.UnitName.Power, Format = "#,0.00")]
    public double LiqEnthalpy0 { get; set; }

    /// <summary>
    /// Recomputed on every read from the two ideal enthalpies. For example, 1,200.50 + 300.25 gives
    /// 1,500.75.
    /// </summary>
    [ScFormatAttribute("#,0.00")]
    public double Enthalpy0 { get { return VapEnthalpy0 + LiqEnthalpy0; } }

    /// <summary> vapor enthalpy - writeProtected value updated from analyzer calculation</summary>
    [ScUnitAttribute("Hdot", true, Unit = ScObj.Attributes.UnitName.Power, Format = "#,0.00")]
    public double VapEnthalpy { get; set; }

    /// <summary> liquid enthalpy - writeProtected value updated from analyzer calculation</summary>
    [ScUnitAttribute("hdot", true, Unit = ScObj.Attributes.UnitName.Power, Format = "#,0.00")]
    public double LiqEnthalpy { get; set; }

    /// <summary> total enthalpy (vapor + liquid) </summary>
    [ScFormatAttribute("#,0.00")]
    public double Enthalpy { get { return VapEnthalpy + LiqEnthalpy; } }

    /// <summary>
    /// Read-only. MT and mT are added first, and UnitTool.ToMassPerTime converts the total on each
    /// read, so changing either one changes the result.
    /// </summary>
    [ScFormatAttribute("#,0.00")]
    public double MassFlowRate {
      get {
        return UnitTool.ToMassPerTime(MT + mT);
      }
    }

    /// <summary>  derived from thermal condition analyzer</summary>
    [ScValAttribute("rhol", true)]
    public double LiquidDensity { get; set; }

    /// <summary>
    /// Recomputed from LiquidDensity on every read. For example, 850 gives 0.85 and 0 gives 0.
    /// </summary>
    [ScFormatAttribute]
    public double SpecificGravity {
      get {
        return LiquidDensity / 1000;
      }
    }

  }
}

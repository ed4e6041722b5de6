/*
 * Reads one relief-flow scenario from the store (db) under the "scenario.iflow" key and lays its
 * values into a report Section. After the read, AfterRead loads ReliefRate, and EstimateArea
 * decides both which key it reads and which section template GetDocName names. WireSection first
 * drops table rows that do not fit the scenario's phases. It then fills a placeholder dictionary
 * with unit-converted values and binds it with the object. The capacity-report methods build
 * section titles from a CapacityScenario's flags and piping before calling WireSection.
 */
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.Report.Reports;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace calnoVio.Report.Model.Methods
{
    public class IFlowObj : CalcObject, ICapacityObj
    {
        /// <summary>
        /// Returned by theUnitSystem.
        /// </summary>
        const string modelUnitSystem = "flow";
        /// <summary>
        /// Backing field for the ReliefRate override; it is null until AfterRead or the setter
        /// assigns it.
        /// </summary>
        DivQuantity reliefRate;
        public IFlowObj(string name) : base(name)
        {
        }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key
        {
            get
            {
                return "scenario.iflow";
            }
        }

        /// <summary>
        /// Both branches build the same kind of DivQuantity and differ only in the key segment, "o"
        /// or "i". For example, Name "S1" with EstimateArea false reads "S1.scenario.iflow.o.Mdot".
        /// A missing value becomes NaN.
        /// </summary>
        public override void AfterRead()
        {
            string key;
            if (!this.EstimateArea)
            {
                key = String.Format("{0}.{1}.o.Mdot", this.Name, this.Key);
                ReliefRate = new DivQuantity(6, 10, db.GetVal(key, double.NaN));
            }
            else
            {
                key = String.Format("{0}.{1}.i.Mdot", this.Name, this.Key);
                ReliefRate = new DivQuantity(6, 10, db.GetVal(key, double.NaN));
            }

        }

        public override string GetDocName()
        {
            if(EstimateArea)
            {
                return "IFlowAreaSection";
            }
            return "IFlowRateSection";
        }

        public override void WireSection(Section section)
        {
            // Assumes the section's first block is a Table; with the `as` cast, any other block
            // gives null here.
            Table t = section.Blocks.FirstBlock as Table;
            // The "tr_vf_ratio" row in the outlet group is kept only when the outlet is two-phase.
            if(!oIsTwophase)
            {
                XamlHelper.RemoveRowByName(XamlHelper.GetElementByName<TableRowGroup>(t,"trg_iflow_out"), "tr_vf_ratio");
            }
            // The inlet "tr_vap_quality" row stays only when InitialPhase is "TWO PHASE" and the
            // mixture's "chem.i.n" value is exactly 1. For a mixture named M the code reads
            // "M.chem.i.n", and a missing value counts as 0, so the row is removed.
            var hide = true;            
            if (InitialPhase == "TWO PHASE")
            {                
                var mix = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                if (db.GetInt(string.Format("{0}.chem.i.n", mix), 0) == 1)
                {
                    hide = false;
                }
            }
            if (hide)
            {
                XamlHelper.RemoveRowByName(XamlHelper.GetElementByName<TableRowGroup>(t, "trg_iflow_in"), "tr_vap_quality");
            }
            // Each placeholder holds an SI value converted by UnitTool. The format "#,0.####"
            // gives thousands separators and up to four decimals, so 1234.5 becomes "1,234.5".
            var dict = new Dictionary<string, string>();
            dict.Add("@Temp", String.Format("{0:#,0.####}", UnitTool.ToTemp(Temp.SiVal)));
            dict.Add("@Pressure", String.Format("{0:#,0.####}", UnitTool.ToP(Pressure.SiVal)));
            dict.Add("@BackP", String.Format("{0:#,0.####}", UnitTool.ToPressure(BackP.SiVal)));
            var a = UnitTool.ToArea(RequiredArea.SiVal);
            dict.Add("@RequiredArea", StringHelper.ToAreaString(a));
            // ReliefRate must already be set by AfterRead. The format "#,0.000" always shows three
            // decimals, so 1234.5 becomes "1,234.500".
            dict.Add("@ReliefRate", UnitTool.ToMassPerTime(ReliefRate.SiVal).ToString("#,0.000"));
            ObjectHelper.WireDictObject<Section, IFlowObj>(section, dict, this);
        }

        /// <summary>
        /// Selects the inlet key in AfterRead and the area template in GetDocName.
        /// </summary>
        [ScAttribute("iopt", false, true)]
        public bool EstimateArea { get; set; }        
        [ScAttribute]
        public bool IsLiquid { get; set; }
        [ScAttribute]
        public bool IsSubcooled { get; set; }
        [ScAttribute]
        public bool IsVapor { get; set; }
        [ScAttribute]
        public bool IsTwophase { get; set; }
        [ScAttribute]
        public bool IsFlash { get; set; }
        /// <summary>
        /// The i- and o-prefixed flags give explicit key names and pass true for both attribute
        /// flags. The o-prefixed ones reuse the unprefixed key names, while the unprefixed flags
        /// keep the attribute's defaults.
        /// </summary>
        [ScAttribute("iIsLiquid", true, true)]
        public bool iIsLiquid { get; set; }
        [ScAttribute("iIsSubcooled", true, true)]
        public bool iIsSubcooled { get; set; }
        [ScAttribute("iIsVapor", true, true)]
        public bool iIsVapor { get; set; }
        [ScAttribute("iIsTwophase", true, true)]
        public bool iIsTwophase { get; set; }
        [ScAttribute("IsLiquid", true, true)]
        public bool oIsLiquid { get; set; }
        [ScAttribute("IsSubcooled", true, true)]
        public bool oIsSubcooled { get; set; }
        [ScAttribute("IsVapor", true, true)]
        public bool oIsVapor { get; set; }
        [ScAttribute("IsTwophase", true, true)]
        public bool oIsTwophase { get; set; }
        [ScAttribute("IsFlash", true, true)]
        public bool oIsFlash { get; set; }
        /// <summary>
        /// The first true flag wins, in the order vapor, liquid, two-phase, subcooled, so IsVapor
        /// and IsLiquid both true yields "VAPOR". The inlet i-flags are checked only when IsFlash
        /// is set, and in a different order that starts with liquid. The result is empty when
        /// nothing matches.
        /// </summary>
        public string InitialPhase
        {
            get
            {
                if (IsVapor)
                {
                    return "VAPOR";
                }
                if (IsLiquid)
                {
                    return "LIQUID";
                }
                if (IsTwophase)
                {
                    return "TWO PHASE";
                }
                if (IsSubcooled)
                {
                    return "SUBCOOLED LIQUID";
                }
                if (IsFlash)
                {
                    if(iIsLiquid)
                    {
                        return "LIQUID";
                    }
                    if(iIsVapor)
                    {
                        return "VAPOR";
                    }
                    if(iIsTwophase)
                    {
                        return "TWO PHASE";
                    }
                    if(iIsSubcooled)
                    {
                        return "SUBCOOLED LIQUID";
                    }
                }
                return "";
            }
        }
        /// <summary>
        /// Uses only the outlet o-flags, with no flash fallback, and returns empty when none is
        /// set.
        /// </summary>
        public string FinalPhase
        {
            get
            {
                if (oIsVapor)
                {
                    return "VAPOR";
                }
                if (oIsLiquid)
                {
                    return "LIQUID";
                }
                if (oIsTwophase)
                {
                    return "TWO PHASE";
                }
                if (oIsSubcooled)
                {
                    return "SUBCOOLED LIQUID";
                }                
                return "";
            }
        }
        [ScValAttribute("Xo", false, Format = "0.0000")]
        public double VaporQuality { get; set; }
        [ScQuantityAttribute("T", false, UnitType = 9)]
        public Quantity Temp { get; set; }
        [ScQuantityAttribute("P", false, UnitType = 8)]
        public Quantity Pressure { get; set; }

        [ScQuantityAttribute("Pa", false, UnitType = 8)]
        public Quantity BackP { get; set; }
        [ScValAttribute("Cd", false, Format = "0.000")]
        public double Kd { get; set; }
        /// <summary>
        /// Reading Coeff returns Kd. Setting it through the base class throws
        /// NotSupportedException.
        /// </summary>
        public override double Coeff
        {
            get { return this.Kd; }
            set
            {
                throw new NotSupportedException();
            }
        }

        [ScValAttribute("vof", true)]
        public double VFRatio { get; set; }
        [ScFormat("#,0.00", NanMethod.Negative)]
        public override DivQuantity ReliefRate
        {
            get
            {
                return reliefRate;
            }

            set
            {
                reliefRate = value;
            }
        }

        [ScQuantityAttribute("Area", false, UnitType = 0, Format = "#,0.000", HasFormat2 = true, Threshold = 1e-02, Format2 = "0.000E+0")]
        public override Quantity RequiredArea { get; set; }


        /// <summary>
        /// The same object as ReliefRate, exposed for ICapacityObj.
        /// </summary>
        public DivQuantity DeviceCapacity
        {
            get
            {
                return ReliefRate;
            }
        }        
        /// <summary>
        /// Always NaN, so the value shown comes from the NaN handling in ScFormat.
        /// </summary>
        [ScFormat(NanMethod.PrintText)]
        public double PercentPDrop { get
            {
                return double.NaN;
            } }
        [ScFormat(NanMethod.PrintText)]
        public double PercentBackP
        {
            get
            {
                return double.NaN;
            }
        }


        /// <summary>
        /// ReliefT and ReliefP return Temp and Pressure themselves.
        /// </summary>
        public Quantity ReliefT
        {
            get
            {
                return this.Temp;
            }
        }

        public Quantity ReliefP
        {
            get
            {
                return this.Pressure;
            }
        }        
        [ScUnitAttribute("T",true,Unit=UnitName.Temp)]
        public double OutletTVal { get; set; }
        /// <summary>
        /// NaN gives an empty string; otherwise two decimals with separators, so 1234.5 becomes
        /// "1,234.50".
        /// </summary>
        public string OutletT
        {
            get
            {
                if(double.IsNaN(OutletTVal))
                {
                    return "";
                }
                return OutletTVal.ToString("#,0.00");
            }
        }
        [ScUnitAttribute("T", true, Unit = UnitName.Temp)]
        public double ExitTVal { get; set; }
        /// <summary>
        /// Formatted the same way as OutletT, and bound to the same "T" key and temperature unit.
        /// </summary>
        public string ExitTemperature
        {
            get
            {
                if(double.IsNaN(ExitTVal))
                {
                    return "";
                }
                return ExitTVal.ToString("#,0.00");
            }
        }
        /// <summary>
        /// The Support flag overrides everything else. Spare piping adds "[SPARE]" after the name,
        /// and the Stability flag picks "STABILITY" over "CAPACITY". For example, spare piping P1
        /// gives "RELIEF CAPACITY COMMENTS - P1[SPARE]".
        /// </summary>
        public string GetCommentsSectionTitle(CapacityScenario capSc)
        {
            if(capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
            {
                return "IDEAL NOZZLE COMMENTS";
            }
            
            if (capSc.Piping.IsSpare)
            {
                var mode = capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability) ? "STABILITY" : "CAPACITY";
                return String.Format("RELIEF {0} COMMENTS - {1}[SPARE]", mode, capSc.Piping.Name);
            }

            var m = capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability) ? "STABILITY" : "CAPACITY";
            return String.Format("RELIEF {0} COMMENTS - {1}", m, capSc.Piping.Name);
        }

        /// <summary>
        /// Has no spare variant, so stability for P1 gives "P1 RELIEF STABILITY INFORMATION".
        /// </summary>
        public string GetDataSectionTitle(CapacityScenario capSc)
        {
            if(capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
            {
                return "IDEAL NOZZLE INFORMATION";
            }

            var mode = capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability) ? "STABILITY" : "CAPACITY";

            return String.Format("{0} RELIEF {1} INFORMATION", capSc.Piping.Name, mode);
        }

        /// <summary>
        /// The title is set before WireSection binds the section's table values.
        /// </summary>
        public void WireCapacitySection(Section sec, CapacityScenario capSc)
        {
            var title = GetDataSectionTitle(capSc);
            SectionHelpers.SetSectionTitle(sec, title);
            WireSection(sec);
        }

        /// <summary>
        /// Support scenarios get no stream section.
        /// </summary>
        public bool ShouldGetStreamSection(ModelPropertyEnum prop)
        {
            return !prop.HasFlag(ModelPropertyEnum.Support);
        }

        /// <summary>
        /// Both liquid and vapor are always reported as present.
        /// </summary>
        public bool HasLiq { get { return true; } }

        public bool HasVap { get { return true; } }

        /// <summary>
        /// Adds nothing; the dictionary is left unchanged.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
    }
}

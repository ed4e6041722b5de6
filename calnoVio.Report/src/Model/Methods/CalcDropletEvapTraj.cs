/*
 * Fills a report section with the inputs and results of a scenario whose values are bound by
 * attribute keys under "scenario.drops" and "scenario.tdrop". WireSection first switches
 * UnitManager and UnitTool to the "flow" unit system. It then converts each bound value through
 * UnitTool and formats it, and reads the site's ambient and wind values from SuperHelper.Db.
 * Everything goes into one placeholder dictionary that is handed to the section. GetPageValues
 * adds nothing, so only WireSection produces output.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// Key gives the attribute key prefix, GetDocName gives the section template name, and
    /// theUnitSystem gives the unit system that WireSection switches to before formatting.
    /// </summary>
    public class CalcDropletEvapTraj: SimpleCalcObject
    {
        /// <summary>
        /// theUnitSystem and WireSection share this constant, so the system reported for the model
        /// and the one used for conversion stay the same.
        /// </summary>
        const string modelUnitSystem = "flow";

        string strName = string.Empty;
        public CalcDropletEvapTraj(string name) : base(name)
        {
            strName = name;
        }
        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }
        public override string Key { get => "scenario.drops"; }
        public override string GetDocName()
        {
            return "CalcDropletEvapTrajSection";
        }

        [ScAttribute("mfrac", false, true)]
        public List<double> mfrac { get; set; }

        [ScValAttribute("scenario.drops.i.T", false, IsFull = true)]
        public double T { get; set; }


        [ScValAttribute("scenario.drops.i.D", false, IsFull = true)]
        public double D { get; set; }


        [ScValAttribute("scenario.tdrop.i.Md", false, IsFull = true)]
        public double Md { get; set; }


        [ScValAttribute("scenario.drops.i.U", false, IsFull = true)]
        public double U { get; set; }


        [ScValAttribute("scenario.tdrop.i.Ux", false, IsFull = true)]
        public double Ux { get; set; }


        [ScValAttribute("scenario.tdrop.i.Uy", false, IsFull = true)]
        public double Uy { get; set; }


        [ScValAttribute("scenario.drops.i.X", false, IsFull = true)]
        public double X { get; set; }


        [ScValAttribute("scenario.drops.i.Y", false, IsFull = true)]
        public double Y { get; set; }


        [ScValAttribute("scenario.drops.i.A", false, IsFull = true)]
        public double A { get; set; }


        /// <summary>
        /// Site identifier used as the prefix of the wind keys, for example "{sc_site}.site.i.Uw".
        /// </summary>
        [ScAttribute("scenario.i.Site", false, true, IsFull = true)]
        public string sc_site { get; set; }

        [ScValAttribute("scenario.tdrop.o.X", false, IsFull = true)]
        public double FcX { get; set; }

        [ScValAttribute("scenario.tdrop.o.Y", false, IsFull = true)]
        public double FcY { get; set; }

        [ScValAttribute("scenario.tdrop.o.T", false, IsFull = true)]
        public double FcT { get; set; }

        [ScValAttribute("scenario.tdrop.o.t", false, IsFull = true)]
        public double Fct { get; set; }

        [ScValAttribute("scenario.drops.o.dd", false, IsFull = true)]
        public double dd { get; set; }

        [ScValAttribute("scenario.drops.o.Fc", false, IsFull = true)]
        public double Fc { get; set; }
        #region implementation

        /// <summary>
        /// Both the getter and the setter throw, so nothing may read or assign Coeff for this
        /// model.
        /// </summary>
        public override double Coeff { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        #endregion

        public override void WireSection(Section section)
        {
            // Both unit holders are set before any UnitTool.To* call below, because each
            // conversion depends on the active system. Without this, values would be converted in
            // whatever system an earlier section left active.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            var db = SuperHelper.Db;

            Dictionary<string, string> dict = new Dictionary<string, string>();
            // "#,0.00" gives group separators and two decimals, so 1234.5 becomes "1,234.50" under
            // an invariant-like culture. D and A are written as stored, with no unit conversion.
            dict.Add("@T", UnitTool.ToTemp(T).ToString("#,0.00"));
            dict.Add("@D", D.ToString("#,0.00"));
            // Md is rendered with ToAreaString rather than the fixed "#,0.00" pattern used by most
            // other values.
            dict.Add("@Md", UnitTool.ToMass(Md).ToAreaString());
            // U, Ux and Uy go through ToVelocity.
            dict.Add("@U", UnitTool.ToVelocity(U).ToString("#,0.00"));
            dict.Add("@Ux", UnitTool.ToVelocity(Ux).ToString("#,0.00"));
            dict.Add("@Uy", UnitTool.ToVelocity(Uy).ToString("#,0.00"));
            dict.Add("@X", UnitTool.ToLen(X).ToString("#,0.00"));
            dict.Add("@Y", UnitTool.ToLen(Y).ToString("#,0.00"));
            dict.Add("@A", A.ToString("#,0.00"));
            // @WMF is always the literal "1.00" and does not depend on any bound value.
            dict.Add("@WMF", "1.00");
            //db values
            double AcT = GetAcT();
            dict.Add("@AcT", UnitTool.ToTemp(AcT).ToString("#,0.00"));
            double AcP = GetAcP();
            dict.Add("@AcP", UnitTool.ToPressure(AcP).ToString("#,0.00"));
            // The three wind helpers return strings that are already converted and formatted, so
            // they are added unchanged.
            string Uw = GetReferenceWindSpeed(sc_site);
            dict.Add("@Uw", Uw);
            string Uz = GetReferenceWindSpeedElevation(sc_site);
            dict.Add("@Uz", Uz);
            string Ua = GetWindPowerLaw(sc_site);
            dict.Add("@Ua", Ua);
            //results values
            dict.Add("@FcX", UnitTool.ToLen(FcX).ToString("#,0.00"));
            dict.Add("@FcY", UnitTool.ToLen(FcY).ToString("#,0.00"));
            dict.Add("@FcT",  UnitTool.ToTemp(FcT).ToString("#,0.00"));
            dict.Add("@Fct", UnitTool.ToTime(Fct).ToAreaString());
            dict.Add("@dd", dd.ToString("#,0.00"));
            dict.Add("@Fc", UnitTool.ToMass(Fc).ToString("#,0.00"));
     
            // The completed placeholder map is passed to the section in a single call, after every
            // key has been added.
            section.WireDict(dict);
        }

        /// <summary>
        /// Two-step lookup. The scenario Name gives the key "{Name}.scenario.i.Site", whose
        /// description is the site name, and that name gives "{site}.site.i.Ta". For example, Name
        /// "S1" with site description "P1" reads "P1.site.i.Ta". The raw value is returned, and
        /// WireSection converts it with ToTemp.
        /// </summary>
        private double GetAcT()
        {
            string scenario_site = string.Format("{0}.scenario.i.Site", Name);
            string site = db.GetDesc(scenario_site);
            string site_Ta = string.Format("{0}.site.i.Ta", site);
            var AcT = SuperHelper.Db.GetVal(site_Ta);
            return AcT;
        }
        /// <summary>
        /// Same two-step lookup as GetAcT, but it ends at "{site}.site.i.Pa". WireSection converts
        /// the result with ToPressure.
        /// </summary>
        private  double GetAcP()
        {
            string scenario_site = string.Format("{0}.scenario.i.Site", Name);
            string site = db.GetDesc(scenario_site);
            string site_Pa = string.Format("{0}.site.i.Pa", site);
            var AcP = SuperHelper.Db.GetVal(site_Pa);
            return AcP;
        }
        /// <summary>
        /// Reads "{sc_site}.site.i.Uw", converts it with ToVelocity, and returns it formatted with
        /// two decimals.
        /// </summary>
        private string GetReferenceWindSpeed(string sc_site)
        {
            string ref_wind_speed = string.Format("{0}.site.i.Uw", sc_site);
            double Uw1 = SuperHelper.Db.GetVal(ref_wind_speed);
            Uw1=UnitTool.ToVelocity(Uw1);
            return Uw1.ToString("#,0.00");

        }
        /// <summary>
        /// Reads "{sc_site}.site.i.Uz", converts it as a length, and returns it formatted with two
        /// decimals.
        /// </summary>
        private string GetReferenceWindSpeedElevation(string sc_site)
        {
            string Elevation_of_ref_wind_speed = string.Format("{0}.site.i.Uz", sc_site);
            double Uz1 = SuperHelper.Db.GetVal(Elevation_of_ref_wind_speed);
            Uz1 = UnitTool.ToLen(Uz1);
            return Uz1.ToString("#,0.00");

        }
        /// <summary>
        /// Unlike the other two wind helpers, this value is formatted without any unit conversion.
        /// </summary>
        private string GetWindPowerLaw(string sc_site)
        {
            string Wind_power_law_constant = string.Format("{0}.site.i.Ua", sc_site);
            return SuperHelper.Db.GetVal(Wind_power_law_constant).ToString("#,0.00");

        }

        /// <summary>
        /// Adds no entries, so the caller's dictionary is returned unchanged.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
            return;
        }
    }
}

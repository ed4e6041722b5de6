/*
 * Holds the inputs and hazard-zone result lists of a pb1 scenario and writes them into a report
 * section under the "flow" unit system. WireSection sets the shared unit system and binds this
 * object's properties into the trg_inputs row group. It then reads toxic and site settings from
 * SuperHelper.Db and writes them as @-placeholder strings into trg_inputs_site. The toxic and site
 * descriptions looked up first become the prefixes of the later keys, so those two lookups have to
 * come before the others.
 */
using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Documents;

namespace calnoVio.Report.Model.Methods
{
    public class Pb1Obj : SimpleCalcObject
    {
        /// <summary>
        /// Unit system name that WireSection writes into UnitManager and UnitTool, and that
        /// theUnitSystem returns.
        /// </summary>
        const string modelUnitSystem = "flow";
        public Pb1Obj(string name) : base(name) { }

        public override string theUnitSystem() { return modelUnitSystem; }
        public override string Key => "scenario.pb1";

        public override string GetDocName() { return null; }

        [ScAttribute("mfrac")]
        public List<double> mfrac { get; set; }
        [ScDivQuantityAttribute("cps", UnitType1 = 7, UnitType2 = 6)]
        public DivQuantity cps { get; set; }
        [ScDivQuantityAttribute("cpsl", UnitType1 = 7, UnitType2 = 6)]
        public DivQuantity cpsl { get; set; }
        [ScDivQuantityAttribute("dhv", UnitType1 = 7, UnitType2 = 6)]
        public DivQuantity dhv { get; set; }
        [ScAttribute("hjet")]
        public bool hjet { get; set; }
        [ScQuantityAttribute("hs", UnitType = 5)]
        public Quantity hs { get; set; }
        [ScQuantityAttribute("Z", UnitType = 5)]
        public Quantity Z { get; set; }
        [ScAttribute("inst")]
        public bool inst { get; set; }
        [ScVal("mwavg")]
        public double mwavg { get; set; }
        [ScQuantityAttribute("nbp", UnitType = 9)]
        public Quantity nbp { get; set; }
        [ScVal("numstep")]
        public double numstep { get; set; }
        [ScAttribute("pool")]
        public bool pool { get; set; }
        [ScDivQuantityAttribute("qs", UnitType1 = 6, UnitType2 = 10)]
        public DivQuantity qs { get; set; }
        [ScVal("qtis")]
        public double qtis { get; set; }
        [ScQuantityAttribute("rhosl", UnitType = 1)]
        public Quantity rhosl { get; set; }
        [ScVal("spb")]
        public double spb { get; set; }
        [ScVal("spc")]
        public double spc { get; set; }
        [ScQuantityAttribute("ts", UnitType = 9)]
        public Quantity ts { get; set; }
        [ScQuantityAttribute("tsd", UnitType = 10)]
        public Quantity tsd { get; set; }
        [ScAttribute("vjet")]
        public bool vjet { get; set; }
        [ScQuantityAttribute("xfm", UnitType = 5)]
        public Quantity xfm { get; set; }
        [ScAttribute("xo")]
        public double xo { get; set; }

        //meteorological data
        [ScQuantityAttribute("Ta", UnitType = 5)]
        public Quantity Ta { get; set; }
        [ScQuantityAttribute("Rh", UnitType = 5)]
        public Quantity Rh { get; set; }
        [ScQuantityAttribute("Zo", UnitType = 5)]
        public Quantity Zo { get; set; }
        [ScQuantityAttribute("Uz", UnitType = 5)]
        public Quantity Uz { get; set; }
        [ScQuantityAttribute("at", UnitType = 5)]
        public Quantity at { get; set; }

        //Hazard Zone
        [ScQuantityList("cld.h", true, UnitType = 5)]
        public List<Quantity> CloudHeight { get; set; }
        [ScQuantityList("cld.x", true, UnitType = 5)]
        public List<Quantity> DwDist0 { get; set; }
        [ScQuantityList("cw0.x", true, UnitType = 5)]
        public List<Quantity> DwDist1 { get; set; }
        [ScQuantityList("cw0.y1", true, UnitType = 5)]
        public List<Quantity> HalfCWD { get; set; }
        [ScQuantityList("cw1.x", true, UnitType = 5)]
        public List<Quantity> DwDist2 { get; set; }
        [ScQuantityList("cw1.y1", true, UnitType = 5)]
        public List<Quantity> HalfCwd0 { get; set; }
        [ScQuantityList("max.c", true, UnitType = 5)]
        public List<Quantity> MaxCloudCentConc { get; set; }
        [ScQuantityList("max.t", true, UnitType = 5)]
        public List<Quantity> TimeMaxConc { get; set; }
        [ScQuantityList("max.tc", true, UnitType = 5)]
        public List<Quantity> CloudDur { get; set; }
        [ScQuantityList("max.x", true, UnitType = 5)]
        public List<Quantity> MaxXDwDist { get; set; }
        [ScQuantityList("max.z", true, UnitType = 5)]
        public List<Quantity> HeightAtMaxConc { get; set; }
        [ScQuantityList("zp.Ac", true, UnitType = 5)]
        public List<Quantity> FootLimitConc { get; set; }
        [ScQuantityList("zp.b", true, UnitType = 5)]
        public List<Quantity> CloudHalfWidth { get; set; }
        [ScQuantityList("zp.c", true, UnitType = 5)]
        public List<Quantity> CenterlineConc { get; set; }
        [ScQuantityList("zp.c1", true, UnitType = 5)]
        public List<Quantity> ConcAt05b { get; set; }
        [ScQuantityList("zp.c2", true, UnitType = 5)]
        public List<Quantity> ConcAt10b { get; set; }
        [ScQuantityList("zp.c3", true, UnitType = 5)]
        public List<Quantity> ConcAt15b { get; set; }
        [ScQuantityList("zp.c4", true, UnitType = 5)]
        public List<Quantity> ConcAt20b { get; set; }
        [ScQuantityList("zp.c5", true, UnitType = 5)]
        public List<Quantity> ConcAt25b { get; set; }
        [ScQuantityList("zp.Cc", true, UnitType = 5)]
        public List<Quantity> CalcLimitConc { get; set; }
        [ScQuantityList("zp.PPM", true, UnitType = 5)]
        public List<Quantity> UserSpecLimitConc { get; set; }
        [ScQuantityList("zp.X1", true, UnitType = 5)]
        public List<Quantity> UpDistToLimit { get; set; }
        [ScQuantityList("zp.XN", true, UnitType = 5)]
        public List<Quantity> DwDistToLimitConc { get; set; }
        [ScQuantityList("zp.x", true, UnitType = 5)]
        public List<Quantity> DwDist { get; set; }
        [ScQuantityList("zp.Yc", true, UnitType = 5)]
        public List<Quantity> MaxHalfCWD { get; set; }

        public override double Coeff { get; set; }

        public override void WireSection(Section section)
        {
            // The unit system is set before wiring, so the values bound below are shown in flow
            // units.
            ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            TableRowGroup tb;
            tb = section.FindName("trg_inputs") as TableRowGroup;
            // The inputs group is filled from this object's properties. The site group below is
            // filled from database values instead of the Ta, Rh, Zo and Uz properties.
            ObjectHelper.WireObject<TableRowGroup, Pb1Obj>(tb, this);

            TableRowGroup tbSite;
            tbSite = section.FindName("trg_inputs_site") as TableRowGroup;

            var db = SuperHelper.Db;
            Dictionary<string, string> rsDictionary = new Dictionary<string, string>();

            // The toxic description found under the scenario key becomes the prefix for the
            // elevation and averaging-time keys further down.
            var tox = $"{Name}.scenario.i.Toxic";
            var toxname = db.GetDesc(tox, "");
            var siteKey = $"{Name}.scenario.i.Site";
            var sitename = db.GetDesc(siteKey, "");
            // The site name is upper-cased before it is used as a key prefix, e.g. "plant a" gives
            // "PLANT A.site.i.Ta".
            sitename= sitename.ToUpper();

            var asKey = $"{Name}.scenario.pb1.i.as";
            // A missing value falls back to NaN and is printed as "NaN". The G format prints the
            // shortest form, e.g. 12.5 gives "12.5".
            var as0 = db.GetVal(asKey, double.NaN);
            rsDictionary.Add("@SourceArea", $"{as0:G}");

            var elvKey = $"{toxname}.toxic.i.Z";
            var elv = db.GetVal(elvKey, double.NaN);
            // The "#,0.00" format adds thousands separators and two decimals, e.g. 1234.5 becomes
            // "1,234.50".
            rsDictionary.Add("@recepElev", $"{elv.ToString("#,0.00")}");

            var avgKey = $"{toxname}.toxic.i.at";
            var avg = db.GetVal(avgKey, double.NaN);
            rsDictionary.Add("@AvgTime", $"{avg.ToString("#,0.00")}");

            var TaKey = $"{sitename}.site.i.Ta";
            var Ta0 = db.GetVal(TaKey, double.NaN);
            rsDictionary.Add("@AmbTemp", $"{Ta0.ToString("#,0.00")}");

            var RhKey = $"{sitename}.site.i.Rh";
            var Rh0 = db.GetVal(RhKey, double.NaN);
            rsDictionary.Add("@RelHumid", $"{Rh0.ToString("#,0.00")}");

            var ZoKey = $"{sitename}.site.i.Zo";
            var Zo0 = db.GetVal(ZoKey, double.NaN);
            rsDictionary.Add("@SurfRoughLength", $"{Zo0:G}");

            // @RefWindSpeed is read from the Uw key, while @WindSpeedRef below is read from Uz.
            var refUzKey = $"{sitename}.site.i.Uw";
            var refUz = db.GetVal(refUzKey, double.NaN);
            rsDictionary.Add("@RefWindSpeed", $"{refUz.ToString("#,0.00")}");

            var uzKey = $"{sitename}.site.i.Uz";
            var uz = db.GetVal(uzKey, double.NaN);
            rsDictionary.Add("@WindSpeedRef", $"{uz.ToString("#,0.00")}");

            var lamdaKey = $"{sitename}.site.i.lamda";
            var lamda = db.GetVal(lamdaKey, double.NaN);
            // The stored value is inverted before it is shown, e.g. 0.02 becomes 50. A stored 0
            // gives infinity, and a missing value stays NaN.
            lamda = 1 / lamda;
            rsDictionary.Add("@Monin", $"{lamda:G}");

            // The whole dictionary is written only into the site group, not the inputs group.
            ObjectHelper.WireDict(tbSite, rsDictionary);

        }
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
    }
}

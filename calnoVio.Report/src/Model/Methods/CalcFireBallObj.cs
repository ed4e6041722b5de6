/*
 * Fills a fireball report section of a flow document with this object's values: a header of
 * scenario names and headline results, then three row tables built from parallel lists.
 * WireSection first sets the shared unit system, so every UnitTool conversion below uses it. It
 * writes placeholder text such as @Objects and @M_fireball through ObjectHelper.WireDict. For each
 * table it then copies a template row, clears the group and adds one filled copy per list entry.
 * The probit group is dropped from the second table when its lists are empty or start with zeros.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Linq;

using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.ioUnit;


using System.Windows;

namespace calnoVio.Report.Model.Methods
{
    public class CalcFireBallObj : SimpleCalcObject
    {
        /// <summary>
        /// Unit system name that WireSection writes into both UnitManager and UnitTool, and that
        /// theUnitSystem returns.
        /// </summary>
        const string modelUnitSystem = "hazards";

        public CalcFireBallObj(string name) : base(name) { }

        public override string theUnitSystem() { return modelUnitSystem; }
        [ScQuantity("Mc", UnitType = 6)]
        public Quantity M_fireball { get; set; }
        [ScQuantity("T", UnitType = 9)]
        public Quantity T_release { get; set; }
        [ScQuantity("Ho", UnitType = 5)]
        public Quantity H_observer { get; set; }
        [ScVal("Mw")]
        public double Mwa { get; set; }
        [ScVal("Hc")]
        public double Hcomb { get; set; }
        [ScVal("fr", true)]
        public double fr { get; set; }
        [ScQuantity("D",true, UnitType = 5)]
        public Quantity Dmax { get; set; }
        [ScQuantity("Z", true, UnitType = 5)]
        public Quantity Zmax { get; set; }
        [ScQuantity("T", true, UnitType = 10)]
        public Quantity Tmax { get; set; }

        /// <summary>
        /// Xc, Ac, Ths and TAUs are read together by index up to Xc.Count, so each must hold at
        /// least as many items as Xc.
        /// </summary>
        [ScQuantityList("X", true, UnitType = 5)]
        public List<Quantity> Xc { get; set; }
        [ScQuantityList("A", true, UnitType = 0)]
        public List<Quantity> Ac { get; set; }
        [ScAttribute("Ts", true, true)]
        public List<double> TAUs { get; set; }
        [ScDivQuantityList("U", true, UnitType1 = 3, UnitType2 = 0)]
        public List<DivQuantity> Ths { get; set; }

        /// <summary>
        /// Xs, Ys, Zs, THc and TAUc are read together by index up to Xs.Count, so each must hold at
        /// least as many items as Xs.
        /// </summary>
        [ScQuantityList("Xs", true, UnitType = 5)]
        public List<Quantity> Xs { get; set; }
        [ScQuantityList("Ys", true, UnitType = 5)]
        public List<Quantity> Ys { get; set; }
        [ScQuantityList("Zs", true, UnitType = 5)]
        public List<Quantity> Zs { get; set; }
        [ScAttribute("Tc", true, true)]
        public List<double> TAUc { get; set; }
        [ScDivQuantityList("F", true, UnitType1 = 3, UnitType2 = 0, Unit1 = 11, Unit2 = 15, DataSourceIsSI = false)]
        public List<DivQuantity> THc { get; set; }
        /// <summary>
        /// Fatality and yFlux are read together by index up to Fatality.Count.
        /// </summary>
        [ScAttribute("Fat", true, true)]
        public List<double> Fatality { get; set; }
        [ScDivQuantityList("Ty", true, UnitType1 = 3, UnitType2 = 0, Unit1 = 11, Unit2 = 15, DataSourceIsSI = false)]
        public List<DivQuantity> yFlux { get; set; }
        public override void WireSection(Section sec)
        {
            // This try block only fills the header. Any exception in it is caught and ignored, so
            // the row tables below are still built.
            try {
                // Both unit settings are set before any conversion, because the To* calls below
                // format values in the current system, and the setting stays in place after this
                // method returns.
                ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
                UnitTool.UnitSystem = modelUnitSystem;
                // The header group is looked up by name inside the first block, which is cast to
                // Table; when the name is not found, the whole header is skipped.
                TableRowGroup tb = (sec.Blocks.FirstBlock as Table).FindName("trg_Objects") as TableRowGroup;
                if (tb!=null) {
                    Dictionary<string, string> rsDictionary = new Dictionary<string, string>();
                    StringBuilder FinalStr = new StringBuilder();
                    // Keys join the object's Name with a fixed suffix, e.g. Name "F1" gives
                    // "F1.scenario.i.Site"; an empty description adds no line.
                    var siteKey = $"{Name}.scenario.i.Site";
                    var sitename = db.GetDesc(siteKey, "");
                    if (!string.IsNullOrEmpty(sitename))
                    {
                        FinalStr.Append($"Site: {sitename}{Environment.NewLine}");
                    }
                    
                    var shieldKey = $"{Name}.scenario.i.Thm";
                    var shieldname = db.GetDesc(shieldKey, "");
                    if (!string.IsNullOrEmpty(shieldname))
                    {
                        FinalStr.Append($"Thermal: {shieldname}{Environment.NewLine}");
                    }

                    var noiseKey = $"{Name}.scenario.i.Snd";
                    var noisename = db.GetDesc(noiseKey, "");
                    // A noise description of exactly "DEFAULT" is left out, just like an empty
                    // one.
                    if (!string.IsNullOrEmpty(noisename)&& noisename!="DEFAULT")
                    {
                        FinalStr.Append($"Noise: {noisename}{Environment.NewLine}");
                    }

                    // Every line that was added ends up in one @Objects value, each followed by
                    // Environment.NewLine.
                    rsDictionary.Add("@Objects", FinalStr.ToString());
                    ObjectHelper.WireDict(tb, rsDictionary);
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    // Values are converted from SI into the current unit system and shown with
                    // thousands separators and three decimals, e.g. 12345.6789 becomes
                    // "12,345.679".
                    dict.Add("@M_fireball", UnitTool.ToMass(M_fireball.SiVal).ToString("#,0.000"));
                    dict.Add("@T_release", UnitTool.ToTemp(T_release.SiVal).ToString("#,0.000"));
                    dict.Add("@H_observer", UnitTool.ToLen(H_observer.SiVal).ToString("#,0.000"));
                    dict.Add("@Dmax", UnitTool.ToLen(Dmax.SiVal).ToString("#,0.000"));
                    dict.Add("@Zmax", UnitTool.ToLen(Zmax.SiVal).ToString("#,0.000"));
                    dict.Add("@Tmax", UnitTool.ToTime(Tmax.SiVal).ToString("#,0.000"));

                    // The headline values are wired into the whole section rather than only the
                    // header group.
                    ObjectHelper.WireDict(sec, dict);
                }
            }
            catch {
            }
            // The second block is taken as the content table; the probit row groups are removed
            // from it further down.
            Table tableContent = (sec.Blocks.FirstBlock.NextBlock) as Table;

            TableRowGroup calInteHeat = XamlHelper.GetElementByName<TableRowGroup>(sec, "CalInteHeat");

            TableRowGroup trg_inteHeat = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_inteHeat");
            // The first row is saved as XAML text to serve as a template. Because a WPF element
            // can only have one parent, each entry below parses the text again to get a fresh row.
            var rowinteHeat = XamlWriter.Save(trg_inteHeat.Rows[0]);
            // Clearing removes the template itself, so only generated rows remain; with an empty
            // Xc the group ends up with no rows.
            trg_inteHeat.Rows.Clear();
            for (int i = 0; i < Xc.Count; i++)
            {
                TableRow row = XamlReader.Parse(rowinteHeat) as TableRow;
                Dictionary<string, string> rsDictionary = new Dictionary<string, string>();
                rsDictionary.Add("@Xc", UnitTool.ToLen(Xc[i].SiVal).ToString("#,0.00"));
                rsDictionary.Add("@Ac", UnitTool.ToArea(Ac[i].SiVal).ToString("#,0.00"));
                // The raw Val ratio is scaled by 1000 without a unit conversion, e.g. Q1.Val 2.5
                // over Q2.Val 1 gives "2,500.00".
                double val = (Ths[i].Q1.Val / Ths[i].Q2.Val) * 1000;
                rsDictionary.Add("@Ths", val.ToString("#,0.00"));
                rsDictionary.Add("@TAUs", TAUs[i].ToString("#,0.00"));
                ObjectHelper.WireDict(row, rsDictionary);
                trg_inteHeat.Rows.Add(row);
            }

            TableRowGroup calCoordinates = XamlHelper.GetElementByName<TableRowGroup>(sec, "CalCoordinates");
            TableRowGroup trg_coodinates = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_coodinates");
            var rowcoordinates = XamlWriter.Save(trg_coodinates.Rows[0]);
            trg_coodinates.Rows.Clear();
            for (int i = 0; i < Xs.Count; i++)
            {
                TableRow row = XamlReader.Parse(rowcoordinates) as TableRow;
                Dictionary<string, string> rsDictionary = new Dictionary<string, string>();
                rsDictionary.Add("@Xs", UnitTool.ToLen(Xs[i].SiVal).ToString("#,0.00"));
                rsDictionary.Add("@Ys", UnitTool.ToLen(Ys[i].SiVal).ToString("#,0.00"));
                rsDictionary.Add("@Zs", UnitTool.ToLen(Zs[i].SiVal).ToString("#,0.00"));
                // Unlike Ths above, this ratio is shown unscaled, e.g. 3 over 2 gives "1.50".
                double val2 = THc[i].Q1.Val / THc[i].Q2.Val;
                rsDictionary.Add("@THc", val2.ToString("#,0.00"));
                rsDictionary.Add("@TAUc", TAUc[i].ToString("#,0.00"));

                ObjectHelper.WireDict(row, rsDictionary);
                trg_coodinates.Rows.Add(row);
            }

            TableRowGroup CalProbit = XamlHelper.GetElementByName<TableRowGroup>(sec, "CalProbit");
            TableRowGroup trg_probit = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_probit");
            var rowprobit = XamlWriter.Save(trg_probit.Rows[0]);
            trg_probit.Rows.Clear();
            // Since && binds tighter than ||, the probit header and rows are removed when both
            // lists are empty, or when the first fatality and the first flux SiVal are both 0.
            if (Fatality.Count == 0 && yFlux.Count == 0 || (Fatality[0] == 0 && yFlux[0].SiVal == 0)) { tableContent.RowGroups.Remove(CalProbit); tableContent.RowGroups.Remove(trg_probit); }
            else
            {
                for (int i = 0; i < Fatality.Count; i++)
                {
                    TableRow row = XamlReader.Parse(rowprobit) as TableRow;
                    Dictionary<string, string> rsDictionary = new Dictionary<string, string>();
                    rsDictionary.Add("@Fatality", Fatality[i].ToString("#,0.000"));
                    // The flux SiVal is multiplied by 1000 before it is converted to energy per
                    // area.
                    rsDictionary.Add("@yFlux", UnitTool.ToEnergyPerArea(yFlux[i].SiVal * 1000).ToString("#,0.00"));

                    ObjectHelper.WireDict(row, rsDictionary);
                    trg_probit.Rows.Add(row);
                }
            }
            // This runs after all three row groups are rebuilt, so it works on the final content
            // of the section.
            ObjectHelper.WireObject<Section, CalcFireBallObj>(sec, this);
        }
        public override Quantity RequiredArea { get; set; }
        public override DivQuantity ReliefRate { get; set; }
        public override double Coeff { get; set; }
        public override void GetPageValues(Dictionary<string, string> dict)
        {
            ;
        }
        /// <summary>
        /// Key and document name that tie this object to its scenario entry and its section
        /// template.
        /// </summary>
        public override string Key { get { return "scenario.fball"; } }
        public override string GetDocName() { return "CalcFireBallSection"; }
    }
}

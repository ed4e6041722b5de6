/*
 * Fills the gas jet report section from values stored under the "scenario.jetd" key, using the
 * shared "hazards" unit system. WireSection first wires the object table, then reads the
 * scenario's mixture from the db and builds one mixture row per chemical from a template row. It
 * then replaces the placeholders with unit-converted and formatted jet and concentration results.
 * It throws if the mole fraction list is missing or shorter than the chemical count. GetPageValues
 * adds nothing to the dictionary it is given.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.Report.Common;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.ioUnit;
using System;
using System.Windows.Markup;

namespace calnoVio.Report.Model.Methods
{
    // maps to CalcGasJetVapSection.xaml
    public class GasJetObj : SimpleCalcObject
    {
        /// <summary>
        /// Returned by theUnitSystem, so every instance reports the same "hazards" system.
        /// </summary>
        private const string modelUnitSystem = "hazards";
        public GasJetObj(string name)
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
            // Prefix for this model's db entries; the error message below names the same "jetd"
            // part when mfrac is missing.
            get { return "scenario.jetd"; }
        }

        /// <summary>
        /// Name of the XAML file.
        /// </summary>
        /// <returns>like "CalcGasJetVapSection"</returns>
        public override string GetDocName()
        {
            return "CalcGasJetVapSection";
        }

        /// <summary>
        /// One mole fraction per mixture chemical, matched by index to the chemical names read in
        /// WireSection.
        /// </summary>
        [ScAttribute("mfrac", false, true)]
        public List<double> molefrac { get; set; }
        /// <summary>
        /// orifice diameter
        /// </summary>
        [ScQuantityAttribute("D", false, UnitType = UnitConverter.LENGTH)]
        public Quantity D { get; set; }
        /// <summary>
        /// Downward distance where state to evaluated
        /// (only required if >0)
        /// </summary>
        [ScQuantityAttribute("y0", false, UnitType = UnitConverter.LENGTH)]
        public Quantity y0 { get; set; }
        /// <summary>
        /// Orifice area
        /// </summary>
        [ScVal("A", false)]
        public double A { get; set; }
        /// <summary>
        /// Upstream temperature
        /// </summary>
        [ScQuantityAttribute("T", false, UnitType = UnitConverter.TEMP)]
        public Quantity T { get; set; }
        /// <summary>
        /// Upstream pressure
        /// </summary>
        [ScQuantityAttribute("P", false, UnitType = UnitConverter.PRES)]
        public Quantity P { get; set; }
        /// <summary>
        /// Mass release rate
        /// </summary>
        [ScDivQuantity("M", false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity M { get; set; }
        /// <summary>
        /// Mass fraction gas release rate FRACTION (not percent, so 30% = 0.30, not 30.0)
        /// </summary>
        [calnoVio.ScObj.Attributes.ScValAttribute("fr", false, Format = "#,0.0000")]
        public double fraction { get; set; }
        /// <summary>
        /// Downwind distance to LOWER concentration limit in air
        /// </summary>
        [ScVal("Cl", false)]
        public double lowppm { get; set; }
        /// <summary>
        /// Downwind distance to UPPER concentration limit in air
        /// </summary>
        [ScVal("Cu", false)]
        public double highppm { get; set; }
        /// <summary>
        /// Concentration near ground point directly downwind of source (if applicable)
        /// </summary>
        [ScQuantityAttribute("ctr.Xw", true, UnitType = UnitConverter.LENGTH)]
        public Quantity Xcdw { get; set; }

        /// <summary>
        /// This Y-named property is bound to the Zw key and the W-named one below to Yw; the report
        /// shows whatever each key holds.
        /// </summary>
        [ScQuantityAttribute("ctr.Zw", true, UnitType = UnitConverter.LENGTH)]
        public Quantity Ycdw { get; set; }

        [ScQuantityAttribute("ctr.Yw", true, UnitType = UnitConverter.LENGTH)]
        public Quantity Wcdw { get; set; }

        [ScQuantityAttribute("ctr.Aw", true, UnitType = UnitConverter.AREA)]
        public Quantity Acdw { get; set; }

        /// <summary>
        /// Plain number with no unit conversion, so it is not in the placeholder map built later.
        /// </summary>
        [ScVal("ctr.ppm", true)]
        public double Ccdw { get; set; }
        /// <summary>
        /// Concentration along near ground centerline (if applicable)
        /// </summary>
        [ScQuantityAttribute("edg.Xw", true, UnitType = UnitConverter.LENGTH)]
        public Quantity Xldw { get; set; }

        [ScQuantityAttribute("edg.Zw", true, UnitType = UnitConverter.LENGTH)]
        public Quantity Yldw { get; set; }

        [ScQuantityAttribute("edg.Yw", true, UnitType = UnitConverter.LENGTH)]
        public Quantity Wldw { get; set; }
        /// <summary>
        /// Edge counterpart of the centerline group above, with the same key pattern under the
        /// "edg" prefix.
        /// </summary>
        [ScVal("edg.ppm", true)]
        public double Cldw { get; set; }
        /// <summary>
        /// Total release mass
        /// </summary>
        [ScQuantityAttribute("Mt", true, UnitType = UnitConverter.MASS)]
        public Quantity Maxp { get; set; }
        /// <summary>
        /// Total within concentration mass
        /// </summary>
        [ScQuantityAttribute("Mc", true, UnitType = UnitConverter.MASS)]
        public Quantity Mwithin { get; set; }
        /// <summary>
        /// Total above concentration mass
        /// </summary>
        [ScQuantityAttribute("Ma", true, UnitType = UnitConverter.MASS)]
        public Quantity Mabove { get; set; }
        /// <summary>
        /// Time limit(if applicable)
        /// </summary>
        [ScQuantityAttribute("tclim", true, UnitType = UnitConverter.TIME)]
        public Quantity tt { get; set; }

        public override void WireSection(Section section)
        {
            //Object section
            try
            {
                // Any exception here is swallowed, for example a first block that is not a Table.
                // The object table then stays unwired, but the rest of the section is still
                // filled.
                TableRowGroup trg_Objects = (section.Blocks.FirstBlock as Table).FindName("trg_Objects") as TableRowGroup;
                if (trg_Objects != null)
                {
                    // The five flags are passed as they stand; their meaning lies in WireObjects.
                    WireObjects(trg_Objects, true, true,false,false,false);
                }
            }
            catch { }
            // The mixture name is a db value and forms the prefix of the next keys. For example,
            // mixture "MixA" gives a count key "MixA.chem.i.n" and names "MixA.chem.o.name.0",
            // "MixA.chem.o.name.1", and so on. A missing count gives 0 and no rows.
            string mixString = db.GetDesc(Name + ".scenario.i.Mixture", "");
            int chemCount = db.GetInt(mixString + ".chem.i.n", 0);

            var mixtureComp = Tools.XamlHelper.GetElementByName<TableRowGroup>(section, "mixtureComp");
            var trg_mixtureComp = Tools.XamlHelper.GetElementByName<TableRowGroup>(section, "trg_mixtureComp");
            // The first row is the template and must exist, or indexing Rows[0] throws. Its XAML
            // text is kept so that each chemical gets a fresh parsed copy once the group is
            // cleared.
            string strMix = XamlWriter.Save(trg_mixtureComp.Rows[0]);
            trg_mixtureComp.Rows.Clear();
            // These checks run after the group is cleared, so a throw leaves the mixture table
            // with no rows.
            if (this.molefrac == null)
            {
                throw new ApplicationException(string.Format("Error from WireSection scenario.i.Mixture : Cannot find entry {0}.scenario.jetd.i.mfrac", Name));
            }

            // More fractions than chemicals is allowed, and the extras are ignored. Fewer would
            // make the loop index past the end, so it fails early with a message instead.
            if (this.molefrac.Count < chemCount)
            {
                throw new ApplicationException(string.Format("Invalid mole fraction data for model '{0}' of scenario '{1}'.", Constants.GetMethodName(Name, "jetd"), Name));
            }

            for (int i = 0; i < chemCount; ++i)
            {
                string streamName = db.GetDesc(mixString + ".chem.o.name." + i, "");
                TableRow row = XamlReader.Parse(strMix) as TableRow;
                // "#0.0000" always shows a leading digit and four decimals, so 0.25 becomes
                // "0.2500".
                Dictionary<string, string> kvDict = new Dictionary<string, string>
                {
                    {"@streamName", streamName},
                    {"@molefrac", this.molefrac[i].ToString("#0.0000")}
                };

                Tools.ObjectHelper.WireDict(row, kvDict);
                trg_mixtureComp.Rows.Add(row);
            }


            // keyvalue dict
            Dictionary<string, string> kvDict2 = new Dictionary<string, string>
            {
                {"@D", UnitTool.ToLen(D.SiVal).ToString("#,#.00#")},
                {"@y0", UnitTool.ToLen(y0.SiVal).ToString("#,#.00#")},
                {"@T", UnitTool.ToTemp(T.SiVal).ToString("#,#.0##")},
                {"@P", UnitTool.ToP(P.SiVal).ToString("#,#.0##")},
                {"@M", UnitTool.ToMassPerTime(M.SiVal).ToString("#,#.0##")},
                {"@Xcdw", UnitTool.ToLen(Xcdw.SiVal).ToString("#,#.0##")},
                {"@Ycdw", UnitTool.ToLen(Ycdw.SiVal).ToString("#,#.0##")},
                {"@Wcdw", UnitTool.ToLen(Wcdw.SiVal).ToString("#,#.0##")},
                {"@Acdw", UnitTool.ToArea(Acdw.SiVal).ToString("#,#.0##")},
                {"@Xldw", UnitTool.ToLen(Xldw.SiVal).ToString("#,#.0##")},
                {"@Yldw", UnitTool.ToLen(Yldw.SiVal).ToString("#,#.0##")},
                {"@Wldw", UnitTool.ToLen(Wldw.SiVal).ToString("#,#.0##")},
                {"@Maxp", UnitTool.ToMass(Maxp.SiVal).ToString("#,#.0##")},
                {"@Mwithin", UnitTool.ToMass(Mwithin.SiVal).ToString("#,#.0##")},
                {"@Mabove", UnitTool.ToMass(Mabove.SiVal).ToString("#,#.0##")},
                {"@tt", UnitTool.ToTime(tt.SiVal).ToString("#,#.0##")}
            };

            // Receives both the placeholder map and this object, so @-placeholders and
            // property-bound elements are filled in one pass.
            Tools.ObjectHelper.WireDictObject(section, kvDict2, this);
        }

        /// <summary>
        /// Left empty, so callers get no extra page values from this model.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {

        }
    }
}

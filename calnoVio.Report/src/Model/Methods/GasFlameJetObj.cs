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
    // maps to CalcFlameJetVapSection.xaml
    public class GasFlameJetObj : SimpleCalcObject
    {
        private const string modelUnitSystem = "hazards";
        public GasFlameJetObj(string name)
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
            get { return "scenario.gfjet"; }
        }

        /// <summary>
        /// Name of the XAML file.
        /// </summary>
        /// <returns>like "CalcFlameJetVapSection"</returns>
        public override string GetDocName()
        {
            return "CalcFlameJetVapSection";
        }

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
        /// Flame length
        /// </summary>
        [ScQuantityAttribute("flame.flen", true, UnitType = UnitConverter.LENGTH)]
        public Quantity flen { get; set; }
        /// <summary>
        /// Gas jet tip velocity
        /// </summary>
        [ScQuantityAttribute("flame.utip", true, UnitType = UnitConverter.VELOCITY)]
        public Quantity utip { get; set; }
        /// <summary>
        /// Gas jet arcline velocity at flame tip
        /// </summary>
        [ScQuantityAttribute("flame.co", true, UnitType = UnitConverter.VELOCITY)]
        public Quantity co { get; set; }
        /// <summary>
        /// Jet velocity Mach number at nozzle
        /// </summary>
        [ScVal("flame.Mach", true)]
        public double Mach { get; set; }
        /// <summary>
        /// Fraction release from flame
        /// </summary>
        [ScVal("flame.frad", true)]
        public double frad { get; set; }
        /// <summary>
        /// Heat release rate
        /// </summary>
        [ScQuantityAttribute("flame.Eb", true, UnitType = UnitConverter.POWER, DataSourceIsSI = false, Unit = UnitConverter.BTUPSEC)]
        public Quantity Eb { get; set; }

        //Downwind Radiation Profile Section
        //inputs
        public override void WireSection(Section sec)
        {
            // Both the unit manager and UnitTool are set before any value is converted, so every
            // UnitTool call below formats in the "hazards" system and not in whichever system the
            // previous section left behind.
            calnoVio.ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            //Object section
            try
            {
                // The object table is looked up by name inside the first block of the section. Any
                // failure in this lookup, or in the conversions that follow, is caught below, so
                // the rest of the section is still built.
                TableRowGroup trg_Objects = (sec.Blocks.FirstBlock as Table).FindName("trg_Objects") as TableRowGroup;
                if (trg_Objects != null)
                {
                    // The boolean flags pass straight through to the base WireObjects. This method
                    // itself never reads them.
                    WireObjects(trg_Objects, true, false, true, true, false);

                    // Each "@" key is a placeholder in the template. The value is converted from
                    // SI to the active unit system and shown with two decimals and a thousands
                    // separator, so 1234.5 prints as "1,234.50".
                    Dictionary<string, string> kvDict = new Dictionary<string, string>
                    {
                        { "@D", UnitTool.ToLen(D.SiVal).ToString("#,0.00") },
                        { "@y0", UnitTool.ToLen(y0.SiVal).ToString("#,0.00") },
                        { "@T", UnitTool.ToTemp(T.SiVal).ToString("#,0.00") },
                        { "@P", UnitTool.ToP(P.SiVal).ToString("#,0.00") },
                        { "@M", UnitTool.ToMassPerTime(M.SiVal).ToString("#,0.00") },
                        { "@flen", UnitTool.ToLen(flen.SiVal).ToString("#,0.00") },
                        { "@utip", UnitTool.ToVelocity(utip.SiVal).ToString("#,0.00") },
                        { "@co", UnitTool.ToVelocity(co.SiVal).ToString("#,0.00") },
                        { "@Eb", UnitTool.ToPower(Eb.SiVal).ToString("#,0.00") }
                    };

                    Tools.ObjectHelper.WireDict(sec, kvDict);
                }
            }
            catch { }

            // The second block of the section is taken as the table that owns the optional row
            // groups. Those groups are removed from this table further down when they have no
            // data.
            Table t = (sec.Blocks.FirstBlock.NextBlock as Table);

            var userSpecFlux = Tools.XamlHelper.GetElementByName<TableRowGroup>(sec, "UserSpecFlux");
            var trg_UserFlux = Tools.XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_UserFlux");
            // The first template row is serialised to a XAML string before the rows are cleared.
            // Parsing that string once per entry gives an independent copy of the row for each
            // record.
            string strFlux = System.Windows.Markup.XamlWriter.Save(trg_UserFlux.Rows[0]);
            trg_UserFlux.Rows.Clear();
            // One flux row is added per entry of MaxDw, and MaxCw and FLUX are read at the same
            // index. An empty MaxDw leaves the group with no rows.
            for (int i = 0; i < MaxDw.Count; i++)
            {
                TableRow row = System.Windows.Markup.XamlReader.Parse(strFlux) as TableRow;
                Dictionary<string, string> kvDict = new Dictionary<string, string>
                {
                    { "@MaxDw", UnitTool.ToLen(MaxDw[i].SiVal).ToString("#,0.00") },
                    { "@MaxCw", UnitTool.ToLen(MaxCw[i].SiVal).ToString("#,0.00") },
                    { "@FLUX", UnitTool.ToPowerPerArea(FLUX[i].SiVal).ToString("#,0.00") }
                };

                Tools.ObjectHelper.WireDict(row, kvDict);
                trg_UserFlux.Rows.Add(row);
            }


            //Probable Balls of Fire Downwind of Release Point
            var ProBalDownwindDistance = Tools.XamlHelper.GetElementByName<TableRowGroup>(sec, "ProBalDownwindDistance");
            var trg_ProBal = Tools.XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_ProBal");
            string strProBal = System.Windows.Markup.XamlWriter.Save(trg_ProBal.Rows[0]);
            trg_ProBal.Rows.Clear();
            // The fireball heading and its rows are removed when the list is null, empty or its first
            // value is zero. The first value alone decides this, whatever the later entries hold.
            if (FatList == null || FatList.Count == 0 || FatList[0] == 0)
            {
                t.RowGroups.Remove(ProBalDownwindDistance);
                t.RowGroups.Remove(trg_ProBal);
            }
            else
            {
                // FatList values are plain numbers, so they are formatted with two decimals and no
                // unit conversion.
                for (int i = 0; i < FatList.Count; i++)
                {
                 
                    TableRow row = System.Windows.Markup.XamlReader.Parse(strProBal) as TableRow;
                    Dictionary<string, string> kvDict = new Dictionary<string, string>
                    {
                        { "@FatList", this.FatList[i].ToString("#,0.00") },
                    };

                    Tools.ObjectHelper.WireDict(row, kvDict);
                    trg_ProBal.Rows.Add(row);
                }
            }

            //User Specified Coordinates
            var UserSpecCoor = Tools.XamlHelper.GetElementByName<TableRowGroup>(sec, "UserSpecCoor");
            var trg_UserCoor = Tools.XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_UserCoor");
            string strUserCoor = System.Windows.Markup.XamlWriter.Save(trg_UserCoor.Rows[0]);
         
            trg_UserCoor.Rows.Clear();
            // The coordinate block is removed in two cases: when all four lists are empty, or when
            // there is a single point whose X, Y, Z and flux are all zero. && binds tighter than
            // ||, so the two cases are tested as whole groups.
            if (Xf.Count == 0 && Yf.Count == 0 && Zf.Count == 0 && Ff.Count == 0 || Xf.Count == 1 && Xf[0].SiVal == 0 && Yf[0].SiVal == 0 && Zf[0].SiVal == 0 && Ff[0].SiVal == 0)
            {
                t.RowGroups.Remove(UserSpecCoor);
                t.RowGroups.Remove(trg_UserCoor);
               
            }
            else
            {
                // Xf sets the row count, and Yf, Zf and Ff are indexed by the same position.
                for (int i = 0; i < Xf.Count; i++)
                {
                    TableRow row = System.Windows.Markup.XamlReader.Parse(strUserCoor) as TableRow;
                    Dictionary<string, string> kvDict = new Dictionary<string, string>
                    {
                        { "@Xf", UnitTool.ToLen(Xf[i].SiVal).ToString("#,0.00")},
                        { "@Yf",UnitTool.ToLen(Yf[i].SiVal).ToString("#,0.00") },
                        { "@Zf", UnitTool.ToLen(Zf[i].SiVal).ToString("#,0.00") },
                        { "@Ff", UnitTool.ToPowerPerArea(Ff[i].SiVal).ToString("#,0.00")}
                    };

                    Tools.ObjectHelper.WireDict(row, kvDict);
                    trg_UserCoor.Rows.Add(row);
                }
            }

            // The mixture name is read from the scenario and then used as the prefix for the
            // chemical count and the chemical names. With no mixture entry, the count lookup falls
            // back to 0 and no composition rows are written.
            string mixString = db.GetDesc(Name + ".scenario.i.Mixture", "");
            int chemCount = db.GetInt(mixString + ".chem.i.n", 0);

            var mixtureComp = Tools.XamlHelper.GetElementByName<TableRowGroup>(sec, "mixtureComp");
            var trg_mixtureComp = Tools.XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_mixtureComp");
            string strMix = XamlWriter.Save(trg_mixtureComp.Rows[0]);
            trg_mixtureComp.Rows.Clear();
            for (int i = 0; i < chemCount; ++i)
            {
                string streamName = db.GetDesc(mixString + ".chem.o.name." + i, "");
                TableRow row = XamlReader.Parse(strMix) as TableRow;
                Dictionary<string, string> kvDict = new Dictionary<string, string>
                {
                    {"@streamName", streamName},
                    {"@molefrac", i < molefrac.Count ? molefrac[i].ToString("#0.0000") : "Invalid" }
                };

                Tools.ObjectHelper.WireDict(row, kvDict);
                trg_mixtureComp.Rows.Add(row);
            }

            // Now wire objects
            Tools.ObjectHelper.WireObject(sec, this);
        }

        [ScQuantityAttribute("tz", true, UnitType = UnitConverter.LENGTH)]
        public Quantity tz { get; set; }


        //Radiation Profile Downwind Model inputs whichever applicable
        [ScQuantityList("rad.dw", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> MaxDw { get; set; }

        /// <summary>
        /// Maximum observable downwind horizontal crosswind distance(if applicable)
        /// </summary>
        [ScQuantityList("rad.cw", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> MaxCw { get; set; }


        /// <summary>
        /// The attribute marks the flux source data as not SI, stored in the Btu and ft2 units
        /// named on it, and the conversion for display starts from SiVal.
        /// </summary>
        [ScDivQuantityList("flux", true, UnitType1 = UnitConverter.POWER, UnitType2 = UnitConverter.AREA, DataSourceIsSI = false, Unit1 = UnitConverter.BTUPSEC,  Unit2 = UnitConverter.FEET)]
        public List<DivQuantity> FLUX { get; set; }

        /// <summary>
        /// Probable Balls of Downwind Distance Downwind of Release Point
        /// </summary>
        [ScAttribute("Fat", true, true)]
        public List<double> FatList { get; set; }

        //User Specified downwind distance to heat flux limits

        /// <summary>
        /// Downwind distance to thermal flux level
        /// </summary>
        [ScQuantityList("fence.X", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Xf { get; set; }

        /// <summary>
        /// Downwind distance to thermal flux level
        /// </summary>
        [ScQuantityList("fence.Y", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Yf { get; set; }

        /// <summary>
        /// Downwind distance to thermal flux level
        /// </summary>
        [ScQuantityList("fence.Z", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Zf { get; set; }
        /// <summary>
        /// Requested radiation intensity levels
        /// </summary>
        [ScDivQuantityList("fence.Flux", true, UnitType1 = UnitConverter.POWER, UnitType2 = UnitConverter.AREA, DataSourceIsSI = false, Unit1 = UnitConverter.BTUPSEC, Unit2 = UnitConverter.FEET)]
        public List<DivQuantity> Ff { get; set; }

        /// <summary>
        /// Nothing is added to the page values for this section.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {

        }
    }
}

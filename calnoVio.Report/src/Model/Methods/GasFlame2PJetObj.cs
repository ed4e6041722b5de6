/*
 * Builds the report section for a two-phase jet flame scenario. Each property's attribute gives
 * the result key it is bound to and its unit type, AfterRead rescales two loaded values, and
 * WireSection fills the section's flow document. WireSection first sets the unit system, then
 * replaces placeholder tokens with converted values. For each repeated table it saves the first
 * row as a XAML template, clears the group and adds one parsed copy per data item. The rainout,
 * probit and fence-point tables are dropped when their data is absent, and three overridden
 * properties throw NotSupportedException on get and set.
 */
using System;
using System.Collections.Generic;
using calnoVio.ioUnit;
using System.Windows.Documents;
using calnoVio.Report.Tools;
using System.Windows.Markup;
using calnoVio.ScObj.Attributes;
using calnoVio.ScObj;

namespace calnoVio.Report.Model.Methods
{
    public class GasFlame2PJetObj : SimpleCalcObject
    {
        /// <summary>
        /// Unit system name returned by theUnitSystem and also set on UnitManager and UnitTool at
        /// the start of WireSection, before any value is converted for display.
        /// </summary>
        private const string modelUnitSystem = "hazards";

        public GasFlame2PJetObj(String name) : base(name) { }

        public override string theUnitSystem() {
            return modelUnitSystem;
        }

        /// <summary>
        /// The same "scenario.2pfjet" segment appears in the key WireSection reads to decide
        /// whether rainout rows are shown.
        /// </summary>
        public override string Key
        {
            get { return "scenario.2pfjet"; }
        }

        public override string GetDocName()
        {
            return "CalcFlame2PJetVapSection";
        }

        /// <summary>
        /// One value per mixture component, read by index in the mole-fraction table; it must hold
        /// at least as many entries as the mixture's component count, or the list indexer throws
        /// outside the try block.
        /// </summary>
        [ScAttribute("mfrac", false, true)]
        public List<double> molefrac { set; get; }
        [ScQuantity("Do", false, UnitType = UnitConverter.LENGTH)]
        public Quantity Do { set; get; }
        [ScQuantity("yo", false, UnitType = UnitConverter.LENGTH)]
        public Quantity yo { set; get; }
        [ScQuantity("tz", true, UnitType = UnitConverter.LENGTH)]
        public Quantity Zobs { set; get; }
        [ScValAttribute("Ao", false)]
        public double theta { set; get; }
        [ScQuantity("To", false, UnitType = UnitConverter.TEMP)]
        public Quantity To { set; get; }
        [ScQuantity("Po", false, UnitType = UnitConverter.PRES)]
        public Quantity Po { set; get; }
        [ScQuantity("Pa", false, UnitType = UnitConverter.PRES)]
        public Quantity Pa { set; get; }
        [ScValAttribute("Cl", false)]
        public double clim { set; get; }
        [ScValAttribute("dd", false)]
        public double jetDDs { set; get; }
        /// <summary>
        /// Mass-per-time quantities; WireSection shows them through UnitTool.ToMassPerTime with
        /// three decimals.
        /// </summary>
        [ScDivQuantity("Mc0", false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity jetMo { set; get; }
        [ScDivQuantity("Nc0", false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity jetNo { set; get; }
        [ScValAttribute("vofc", false)]
        public double jetXo { set; get; }
        [ScQuantity("td", false, UnitType = UnitConverter.TIME)]
        public Quantity jettdis { set; get; }
        [ScQuantity("flame.flen", true, UnitType = UnitConverter.LENGTH)]
        public Quantity flen { set; get; }
        [ScValAttribute("flame.frad", true)]
        public double frad { set; get; }
        [ScQuantity("flame.Eb", true, UnitType = UnitConverter.POWER)]
        public Quantity Eb { set; get; }
        /// <summary>
        /// MaxDw, MaxCw and FLUX are read as parallel lists: the flux table has one row per MaxDw
        /// entry, so the other two must be at least as long.
        /// </summary>
        [ScQuantityList("rad.dw", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> MaxDw { set; get; }
        [ScQuantityList("rad.cw", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> MaxCw { set; get; }
        [ScDivQuantityList("flux", true, UnitType1 = UnitConverter.POWER, UnitType2 = UnitConverter.AREA, DataSourceIsSI = false, Unit1 = UnitConverter.POWER, Unit2 = UnitConverter.AREA)]
        public List<DivQuantity> FLUX { set; get; }
        /// <summary>
        /// Fractions, shown as percentages in the probit table; an empty list or a first entry of
        /// zero removes that table.
        /// </summary>
        [ScAttribute("Fat", true, true)]
        public List<double> Fatality { set; get; }
        //fence
        [ScQuantityList("fence.X", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Xfence { set; get; }
        /// <summary>
        /// Yfence, Zfence and Ffence are indexed in step with Xfence, whose count sets the number
        /// of coordinate rows.
        /// </summary>
        [ScQuantityList("fence.Y", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Yfence { set; get; }
        [ScQuantityList("fence.Z", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Zfence { set; get; }
        [ScDivQuantityList("fence.Flux", true, UnitType1 = UnitConverter.POWER, UnitType2 = UnitConverter.AREA, DataSourceIsSI = false, Unit1 = UnitConverter.POWER, Unit2 = UnitConverter.AREA)]
        public List<DivQuantity> Ffence { set; get; }
        #region Rainout

        /// <summary>
        /// Multiplied by 1e6 in AfterRead, so the value held after loading differs from the value
        /// read.
        /// </summary>
        [ScVal("c1", true)]
        public double jetc1 { set; get; }
        [ScQuantity("ldw", true, UnitType = UnitConverter.LENGTH)]
        public Quantity lim_dw { set; get; }
        [ScQuantity("lcw", true, UnitType = UnitConverter.LENGTH)]
        public Quantity lim_cw { set; get; }
        [ScQuantity("lt", true, UnitType = UnitConverter.TIME)]
        public Quantity lim_time { set; get; }
        [ScQuantity("Tm", true, UnitType = UnitConverter.TEMP)]
        public Quantity Tmin { set; get; }
        [ScVal("Fr", true)]
        public double fr { set; get; }
        [ScVal("Fc", true)]
        public double fc { set; get; }
        [ScVal("drop.fground", true)]
        public double dropFground { set; get; }
        [ScQuantity("drop.tground", true, UnitType = UnitConverter.TIME)]
        public Quantity dropTground { set; get; }
        [ScQuantity("drop.T", true, UnitType = UnitConverter.TEMP)]
        public Quantity dropT { set; get; }
        [ScQuantity("drop.x", true, UnitType = UnitConverter.LENGTH)]
        public Quantity dropX { set; get; }
        [ScQuantity("drop.y", true, UnitType = UnitConverter.LENGTH)]
        public Quantity dropY { set; get; }
        /// <summary>
        /// Per-component rainout lists, indexed in the rainout loop; fri_ may hold one extra entry,
        /// which switches on an extra row labelled WATER.
        /// </summary>
        [ScDivQuantityList("Fri_", true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public List<DivQuantity> fri_ { set; get; }
        [ScDivQuantityList("Fci_", true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public List<DivQuantity> fci_ { set; get; }
        [ScAttribute("FciX", true, true)]
        public List<double> fciX { set; get; }
        [ScAttribute("Fri", true, true)]
        public List<double> fri { set; get; }
        [ScAttribute("Fci", true, true)]
        public List<double> fci { set; get; }

        #endregion


        /// <summary>
        /// Runs after the values are read and scales them in place: a jetc1 of 0.003 becomes 3000
        /// and an Eb of 2.5 becomes 2500. Calling it twice would scale them again.
        /// </summary>
        public override void AfterRead()
        {
            jetc1 *= 1e6;
            Eb *= 1000;
        }

        public override void WireSection(Section sec)
        {
            // Both settings must be made before the UnitTool conversions below, since every
            // displayed number passes through them.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            // Looks up the scenario's mixture name and then its component count; if either is
            // missing the count defaults to 0, so no component rows are added to the rainout or
            // mole-fraction tables.
            String strMixtureName = db.GetDesc(String.Format("{0}.scenario.i.Mixture", Name), "");
            int noOfComp = db.GetInt(String.Format("{0}.chem.i.n", strMixtureName), 0);

            // Any exception thrown in this block is caught and discarded, so the tables after it
            // are still filled even if placeholder or rainout wiring stops partway.
            try
            {
                // idx's for param tables
                Table sec0 = sec.Blocks.FirstBlock as Table;

                // The object list is wired only when the first table contains a group named
                // trg_Objects.
                TableRowGroup vwParamList = sec0.FindName("trg_Objects") as TableRowGroup;
                if (vwParamList != null)
                {
                    WireObjects(vwParamList, true, false, true, true, false);
                }

                #region Fill in data into the document
                // Token-to-text map applied to the whole section further down; each value is
                // converted from SI and formatted with grouping and three decimals, e.g. 1234.5
                // becomes "1,234.500".
                Dictionary<String, String> keyValList = new Dictionary<string, string>();
                keyValList.Add("@Do", UnitTool.ToLen(Do.SiVal).ToString("#,0.000"));
                keyValList.Add("@yo", UnitTool.ToLen(yo.SiVal).ToString("#,0.000"));
                keyValList.Add("@Zobs", UnitTool.ToLen(Zobs.SiVal).ToString("#,0.000"));
                keyValList.Add("@To", UnitTool.ToTemp(To.SiVal).ToString("#,0.000"));
                keyValList.Add("@Po", UnitTool.ToP(Po.SiVal).ToString("#,0.000"));
                keyValList.Add("@Pa", UnitTool.ToP(Pa.SiVal).ToString("#,0.000"));
                keyValList.Add("@jetMo", UnitTool.ToMassPerTime(jetMo.SiVal).ToString("#,0.000"));
                keyValList.Add("@jetNo", UnitTool.ToMassPerTime(jetNo.SiVal).ToString("#,0.000"));
                keyValList.Add("@jettdis", UnitTool.ToTime(jettdis.SiVal).ToString("#,0.000"));
                keyValList.Add("@flen", UnitTool.ToLen(flen.SiVal).ToString("#,0.000"));
                keyValList.Add("@Eb", UnitTool.ToPower(Eb.SiVal).ToString("#,0.000"));
                keyValList.Add("@lim_dw", UnitTool.ToLen(lim_dw.SiVal).ToString("#,0.000"));
                keyValList.Add("@lim_cw", UnitTool.ToLen(lim_cw.SiVal).ToString("#,0.000"));
                keyValList.Add("@lim_time", UnitTool.ToTime(lim_time.SiVal).ToString("#,0.000"));
                keyValList.Add("@Tmin", UnitTool.ToTemp(Tmin.SiVal).ToString("#,0.000"));
                keyValList.Add("@dropTground", UnitTool.ToTime(dropTground.SiVal).ToString("#,0.000"));
                keyValList.Add("@dropT", UnitTool.ToTemp(dropT.SiVal).ToString("#,0.000"));
                keyValList.Add("@dropX", UnitTool.ToLen(dropX.SiVal).ToString("#,0.000"));
                keyValList.Add("@dropY", UnitTool.ToLen(dropY.SiVal).ToString("#,0.000"));

                // The default is NaN, and NaN > 0 is false, so a missing Fc result falls to the
                // branch that strips the rainout rows, as does zero or a negative value.
                if (db.GetVal(String.Format("{0}.scenario.2pfjet.o.Fc", Name), double.NaN) > 0)
                {
                    var vwRain = XamlHelper.GetElementByName<TableRowGroup>(sec, "TPJRainout");

                    var rainOut = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_TPJRainout");

                    // The first row is serialized to a XAML string before the group is cleared;
                    // each XamlReader.Parse of that string yields a fresh, independent row to fill
                    // and append.
                    string TPJRainout_Rows = XamlWriter.Save(rainOut.Rows[0]);
                    rainOut.Rows.Clear();
                    string strExportRow = string.Empty;
                    // Runs one step past the last component to allow for the WATER row. Example:
                    // with 3 components and fri_.Count of 4, rows 0–2 carry component names and
                    // row 3 is WATER; with fri_.Count of 3 the loop breaks after row 2.
                    for (int i = 0; i <= noOfComp; i++)
                    {
                        // getting component name
                        if (i < noOfComp)
                        {
                            strExportRow = db.GetDesc(String.Format("{0}.chem.o.name.{1}", strMixtureName, i), "");
                        }
                        else
                        {
                            if ((fri_.Count - 1) != noOfComp)
                            {
                                break;
                            }
                            strExportRow = "WATER";
                        }

                        var rowCompInfo = XamlReader.Parse(TPJRainout_Rows) as TableRow;
                        Dictionary<String, String> rainOut1 = new Dictionary<string, string>();
                        rainOut1.Add("@indexNum", i.ToString());
                        rainOut1.Add("@CompName", strExportRow);
                        // Rainout values use "#0.0000", four decimals without group separators,
                        // unlike the header values above.
                        string strMass = UnitTool.ToMassPerTime(fri_[i].SiVal).ToString("#0.0000");
                        rainOut1.Add("@Fri_", strMass);
                        strMass = UnitTool.ToMassPerTime(fci_[i].SiVal).ToString("#0.0000");
                        rainOut1.Add("@Fci_", strMass);
                        rainOut1.Add("@FciX", fciX[i].ToString("#0.0000"));
                        rainOut1.Add("@Fri", fri[i].ToString("#0.0000"));
                        rainOut1.Add("@Fci", fci[i].ToString("#0.0000"));
                        // Replaces the tokens in this row only, before it is added to the table.
                        ObjectHelper.WireDict(rowCompInfo, rainOut1);
                        rainOut.Rows.Add(rowCompInfo);
                    }
                }
                else
                {
                    // Removes a fixed number of leading rows from each rainout-related group: 1,
                    // 7, 1, 3 and 1 in order. Each group must hold at least that many rows, or
                    // RemoveRange throws and the catch below swallows it.
                    var rainHead = XamlHelper.GetElementByName<TableRowGroup>(sec, "trgRainHead");
                    rainHead.Rows.RemoveRange(0, 1);

                    var rainItems = XamlHelper.GetElementByName<TableRowGroup>(sec, "trgRainItems");
                    rainItems.Rows.RemoveRange(0, 7);

                    var rainoutDisp = XamlHelper.GetElementByName<TableRowGroup>(sec, "TPJRainout");
                    rainoutDisp.Rows.RemoveRange(0, 1);

                    var rainRows = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_TPJRainout");
                    rainRows.Rows.RemoveRange(0, 3);

                    var rainoutLine = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_RainoutLine");
                    rainoutLine.Rows.RemoveRange(0, 1);
                }
                // Runs after the rainout rows are built, so their own tokens are already replaced;
                // the remaining @ tokens anywhere in the section take the values from keyValList.
                ObjectHelper.WireDict<Section>(sec, keyValList);


                #endregion
            }
            catch
            {
            }

            #region WireTable
            // getting tables on the model
            Table sec1 = sec.Blocks.FirstBlock.NextBlock as Table;
            #region MaxDw MaxCw  W/m2

            // From here on, rows are removed from sec1, the block after the first table; the named
            // row groups must belong to it for Remove to take effect. This part is outside the
            // try, so a missing group throws to the caller.
            var vwFlux = XamlHelper.GetElementByName<TableRowGroup>(sec, "UserSpecFlux");

            var specFluxTable = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_UserFlux");

            string userFlux_Rows = XamlWriter.Save(specFluxTable.Rows[0]);
            specFluxTable.Rows.Clear();

            // The row count follows MaxDw; each row converts the distances to length units and the
            // flux to power per area, with two decimals.
            for (int i = 0; i < MaxDw.Count; i++)
            {
                var rowMaxInfo = XamlReader.Parse(userFlux_Rows) as TableRow;
                Dictionary<String, String> MaxDefinition = new Dictionary<string, string>();
                MaxDefinition.Add("@MaxDw", UnitTool.ToLen(MaxDw[i].SiVal).ToString("#,0.00"));
                MaxDefinition.Add("@MaxCw", UnitTool.ToLen(MaxCw[i].SiVal).ToString("#,0.00"));
                MaxDefinition.Add("@FLUX", UnitTool.ToPowerPerArea(FLUX[i].SiVal).ToString("#,0.00"));
                ObjectHelper.WireDict(rowMaxInfo, MaxDefinition);
                specFluxTable.Rows.Add(rowMaxInfo);
            }
            #endregion


            //remove table if inputs are empty
            #region Downwind distance for probit

            var vwprobitTable = XamlHelper.GetElementByName<TableRowGroup>(sec, "ProBalDownwindDistance");

            var probTable = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_ProBal");

            string probrec_Rows = XamlWriter.Save(probTable.Rows[0]);
            probTable.Rows.Clear();

            // The probit table's header and row groups are both removed when there are no fatality
            // levels or the first one is zero; otherwise each fraction gets its own row.
            if (Fatality == null || Fatality.Count == 0 || (Fatality[0] == 0))
            {
                sec1.RowGroups.Remove(vwprobitTable);
                sec1.RowGroups.Remove(probTable);
            }
            else
            {
                for (int i = 0; i < Fatality.Count; i++)
                {
                    var rowProbitInfo = XamlReader.Parse(probrec_Rows) as TableRow;
                    Dictionary<String, String> probitValue = new Dictionary<string, string>();
                    // Fraction to percent, e.g. 0.015 becomes "1.50".
                    probitValue.Add("@Fatality", (Fatality[i] * 100).ToString("#,0.00"));
                    ObjectHelper.WireDict(rowProbitInfo, probitValue);
                    probTable.Rows.Add(rowProbitInfo);
                }
            }
            #endregion

            #region Coordinates for ground level concentrations W/m2

            var vwPoints = XamlHelper.GetElementByName<TableRowGroup>(sec, "UserSpecCoor");

            var coordTable = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_UserCoor");

            string coord_Rows = XamlWriter.Save(coordTable.Rows[0]);
            coordTable.Rows.Clear();



            // The coordinate table is removed when all four lists are empty, or when there is
            // exactly one X entry whose Y, Z and flux are all zero, whatever its X value.
            if ((Xfence.Count == 0 && Yfence.Count == 0 && Zfence.Count == 0 && Ffence.Count == 0) ||
                (Xfence.Count == 1 && Yfence[0].SiVal == 0 && Zfence[0].SiVal == 0 && Ffence[0].SiVal == 0))
            {
                sec1.RowGroups.Remove(vwPoints);
                sec1.RowGroups.Remove(coordTable);
            }
            else
            {
                for (int i = 0; i < Xfence.Count; i++)
                {
                    var rowCoordInfo = XamlReader.Parse(coord_Rows) as TableRow;
                    Dictionary<String, String> specCoord = new Dictionary<string, string>();

                    specCoord.Add("@Xfence", UnitTool.ToLen(Xfence[i].SiVal).ToString("#,0.00"));
                    specCoord.Add("@Yfence", UnitTool.ToLen(Yfence[i].SiVal).ToString("#,0.00"));
                    specCoord.Add("@Zfence", UnitTool.ToLen(Zfence[i].SiVal).ToString("#,0.00"));
                    specCoord.Add("@Ffence", UnitTool.ToPowerPerArea(Ffence[i].SiVal).ToString("#,0.00"));
                    ObjectHelper.WireDict(rowCoordInfo, specCoord);
                    coordTable.Rows.Add(rowCoordInfo);
                }
            }
            #endregion

            #region  molefraction
            var vwMol = XamlHelper.GetElementByName<TableRowGroup>(sec, "mixtureComp");

            var MolTable = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_mixtureComp");

            string MolData_Rows = XamlWriter.Save(MolTable.Rows[0]);
            MolTable.Rows.Clear();



            // One row per component: the name comes from the mixture's chem output and the mole
            // fraction from the same index, with four decimals.
            for (int i = 0; i < noOfComp; i++)
            {
                String streamName = db.GetDesc(String.Format("{0}.chem.o.name.{1}", strMixtureName, i), "");

                var rowMolInfo = XamlReader.Parse(MolData_Rows) as TableRow;

                Dictionary<String, String> molFractionTable = new Dictionary<string, string>();
                molFractionTable.Add("@streamName", streamName);
                molFractionTable.Add("@molefrac", molefrac[i].ToString("#0.0000"));
                ObjectHelper.WireDict(rowMolInfo, molFractionTable);
                MolTable.Rows.Add(rowMolInfo);

            }
            #endregion
            #endregion
            // Final pass that binds this object's own properties into the whole section, after all
            // the template rows above are in place.
            ObjectHelper.WireObject<Section, GasFlame2PJetObj>(sec, this);
        }

        /// <summary>
        /// Returns the text before the first space, e.g. "12.5 m" gives "12.5"; a string without
        /// spaces is returned whole, and an empty string gives an empty string.
        /// </summary>
        public string RemoveUnitLabel(string strItem)
        {
            char[] userInput = new char[] { ' ' };
            return strItem.Split(userInput)[0];
        }

        /// <summary>
        /// RequiredArea, ReliefRate and Coeff throw on both get and set for this scenario, so any
        /// caller reading them through the base type gets a NotSupportedException.
        /// </summary>
        public override Quantity RequiredArea
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override DivQuantity ReliefRate
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override double Coeff
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Adds nothing to the dictionary; the page values of this scenario are written only
        /// through WireSection.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict){ }
    }
}

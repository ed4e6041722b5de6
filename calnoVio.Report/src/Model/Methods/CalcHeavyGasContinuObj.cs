/*
 * Fills a report section for a scenario, using values that the Sc attributes map onto its
 * properties. WireSection first sets the shared UnitManager and UnitTool unit systems to
 * "hazards". It then fills the summary row group with converted inputs and results, writes the V/F
 * paragraph, and builds one mixture row per component from a template row. Next it wires the
 * remaining placeholders across the whole section. Last, it either removes the user-defined group
 * or fills it with one row per entry of the parallel Xd/Yd/Ad/Cd lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;
using System.Windows;

using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.ioUnit;
using calnoVio.Report.Tools;

namespace calnoVio.Report.Model.Methods
{
    public class CalcHeavyGasContinuObj : SimpleCalcObject
    {
        /// <summary>
        /// Unit system name returned by theUnitSystem; WireSection also installs it in both
        /// converters before any value is formatted.
        /// </summary>
        private const string modelUnitSystem = "hazards";

        public CalcHeavyGasContinuObj(string name)
            : base(name)
        {
        }
        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }
        public override string Key { get { return "scenario.chgas"; } }
        public override string GetDocName()
        {
            return "CalcHeavyGasContinuSection";
        }

        #region ScAttributes
        [ScQuantity("T", false, UnitType = UnitConverter.TEMP)]
        public Quantity To { get; set; }
        [ScQuantity("Pa", false, UnitType = UnitConverter.PRES)]
        public Quantity Pa { get; set; }
        /// <summary>
        /// Read-in V/F text; WireSection replaces it with a fixed note only when the mixture has
        /// more than one component.
        /// </summary>
        [ScQuantity("vfc",false)]
        private string vfText { get; set; }
        public string cText { get; private set; }
        [ScDivQuantity("Mc0", false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity Mo { get; set; }
        [ScQuantity("td", false, UnitType = UnitConverter.TIME)]
        public Quantity duration { get; set; }
        [ScVal("Cl", false)]
        public double clim_ppm { get; set; }
        [ScVal("htr", false)]
        public double h_to_r_ratio { get; set; }
        [ScQuantity("r", false, UnitType = UnitConverter.LENGTH)]
        public Quantity radius { get; set; }
        [ScQuantity("h", false, UnitType = UnitConverter.LENGTH)]
        public Quantity height { get; set; }
        [ScQuantity("Na0", false, UnitType = UnitConverter.MASS)]
        public Quantity N_air0 { get; set; }
        [ScQuantity("Nw0", false, UnitType = UnitConverter.MASS)]
        public Quantity N_water0 { get; set; }
        [ScVal("vfw", false)]
        public double Xw { get; set; }
        /// <summary>
        /// Indexed in step with the mixture components: WireSection reads entry i for component i,
        /// so it needs at least as many entries as the component count.
        /// </summary>
        [ScAttribute("mfrac", false, true)]
        public List<double> ihgas_molefrac { get; set; }

        [ScAttribute("type", true, true)]
        public string type { get; set; }
        [ScQuantity("ltime", true, UnitType = UnitConverter.TIME)]
        public Quantity lim_time { get; set; }
        [ScQuantity("Mc", true, UnitType = UnitConverter.MASS)]
        public Quantity mass_in_cloud { get; set; }
        [ScQuantity("ldw", true, UnitType = UnitConverter.LENGTH)]
        public Quantity lim_downwind { get; set; }
        [ScQuantity("lcw", true, UnitType = UnitConverter.LENGTH)]
        public Quantity lim_radius { get; set; }
        [ScQuantity("lmcw", true, UnitType = UnitConverter.LENGTH)]
        public Quantity maxcw { get; set; }
        [ScQuantity("lmarea", true, UnitType = UnitConverter.AREA)]
        public Quantity area { get; set; }
        /// <summary>
        /// The Xd, Yd, Ad and Cd lists are parallel: row i of the user-defined table takes entry i
        /// of each, and chgas_Xd_tox sets the row count.
        /// </summary>
        [ScQuantityList("Xd(x)", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> chgas_Xd_tox { get; set; }
        [ScQuantityList("Yd(x)", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> chgas_Yd_tox { get; set; }
        [ScQuantityList("Ad(x)", true, UnitType = UnitConverter.AREA)]
        public List<Quantity> chgas_Ad_tox { get; set; }
        [ScAttribute("Cd(x)", true, true)]
        public List<double> chgas_Cd_tox { get; set; }


        #endregion

        public override void WireSection(Section section)
        {
            // Both unit holders are set before the UnitTool conversions below, so those
            // conversions run with the "hazards" system active.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            try //"Remove the paragraph for PHA Summary": this will throw exceptions
            {
                // The first block must be a Table holding trg_Objects; any exception in this
                // block, such as a missing table or a null quantity, is swallowed and wiring goes
                // on with the mixture part.
                TableRowGroup trgSummary = (section.Blocks.FirstBlock as Table).FindName("trg_Objects") as TableRowGroup;
                if (trgSummary != null)
                {
                    WireObjects(trgSummary, true, true, false, false, false);

                    var rowContents = new Dictionary<string, string>();

                    // Each value is converted, then formatted with "0,0.000": group separators, at
                    // least two integer digits and three decimals, so 5.2 gives "05.200" and
                    // 1234.5 gives "1,234.500".
                    rowContents.Add("@To", (UnitTool.ToTemp(To.Val)).ToString("0,0.000"));
                    rowContents.Add("@Pa", (UnitTool.ToP(Pa.Val)).ToString("0,0.000"));
                    rowContents.Add("@Mo", (UnitTool.ToMassPerTime(Mo.Val)).ToString("0,0.000"));
                    rowContents.Add("@duration", (UnitTool.ToTime(duration.Val)).ToString("0,0.000"));
                    rowContents.Add("@radius", (UnitTool.ToLen(radius.Val)).ToString("0,0.000"));
                    rowContents.Add("@height", (UnitTool.ToLen(height.Val)).ToString("0,0.000"));
                    rowContents.Add("@N_air0", (UnitTool.ToMass(N_air0.Val)).ToString("0,0.000"));
                    rowContents.Add("@N_water0", (UnitTool.ToMass(N_water0.Val)).ToString("0,0.000"));

                    rowContents.Add("@lim_time", (UnitTool.ToTime(lim_time.Val)).ToString("0,0.000"));
                    rowContents.Add("@mass_in_cloud", (UnitTool.ToMass(mass_in_cloud.Val)).ToString("0,0.000"));
                    rowContents.Add("@lim_downwind", (UnitTool.ToLen(lim_downwind.Val)).ToString("0,0.000"));
                    rowContents.Add("@lim_radius", (UnitTool.ToLen(lim_radius.Val)).ToString("0,0.000"));
                    rowContents.Add("@maxcw", (UnitTool.ToLen(maxcw.Val)).ToString("0,0.000"));
                    rowContents.Add("@area", (UnitTool.ToArea(area.Val)).ToString("0,0.000"));

                    // Hands the @-keyed strings, together with this object, to the helper that
                    // fills the summary row group.
                    ObjectHelper.WireDictObject<TableRowGroup, CalcHeavyGasContinuObj>(trgSummary, rowContents, this);

                }
            }
            catch
            { }


            // The mixture name comes from the scenario's Mixture entry, and the component count
            // from that mixture's chem.i.n entry. A missing count reads as 0, which leaves the
            // mixture table empty and keeps the read V/F text.
            string sdbName = db.GetDesc(Name + ".scenario.i.Mixture", "");
            int num = db.GetInt(sdbName + ".chem.i.n", 0);


            // VFText must name a Paragraph whose first inline is a Run; that Run's text is
            // overwritten with vfText.
            Paragraph VFP = section.FindName("VFText") as Paragraph;
            if (num > 1)
            {
                vfText = "V/F will be computed by isothermal flash";
            }
            (VFP.Inlines.FirstInline as Run).Text = vfText;

            //deal with mixture composition
            XamlHelper.GetElementByName<TableRowGroup>(section, "mixtureComp");
            TableRowGroup trg = XamlHelper.GetElementByName<TableRowGroup>(section, "trg_mixtureComp");
            // The first row is saved as XAML and the rows are cleared, so each component gets a
            // fresh TableRow parsed from the template. A WPF element can have only one parent, so
            // the row is parsed again rather than reused.
            string rowXaml = XamlWriter.Save(trg.Rows[0]);
            trg.Rows.Clear();
            for (int i = 0; i < num; i++)
            {
                // Component i's name is read from the key "<mixture>.chem.o.name.<i>", with an
                // empty string when it is absent.
                string streamName = db.GetDesc(String.Format("{0}.chem.o.name.{1}", sdbName, i), "");
                TableRow aRow = XamlReader.Parse(rowXaml) as TableRow;
                var rowContents = new Dictionary<string, string>();
                rowContents.Add("@streamName", streamName);
               // "#0.0000" prints four decimals, so 0.25 gives "0.2500".
               rowContents.Add("@ihgas_molefrac", ihgas_molefrac[i].ToString("#0.0000"));
                ObjectHelper.WireDict<TableRow>(aRow, rowContents);
                trg.Rows.Add(aRow);
            }


            // type ends up as a single blank whichever value was read, so the section wiring below
            // shows no type text.
            if (type == "0.00")
            {
                type = " ";
            }
            else
            {
                type = " ";
            }

            // tab2 is the section's second block; the CalUserDefined group removed below must be
            // one of its row groups.
            Table tab2 = section.Blocks.FirstBlock.NextBlock as Table;
            TableRowGroup trg2 = XamlHelper.GetElementByName<TableRowGroup>(section, "CalUserDefined");
            TableRowGroup trg3 = XamlHelper.GetElementByName<TableRowGroup>(section, "trg_userDefined");
            // The template row is captured and the rows cleared before the section-wide wiring, so
            // the rows added afterwards get their values only from rowContents.
            string rowXaml1 = XamlWriter.Save(trg3.Rows[0]);
            trg3.Rows.Clear();

            ObjectHelper.WireObject<Section, CalcHeavyGasContinuObj>(section, this);



            // The group is dropped only when all four lists are null or empty. Otherwise
            // chgas_Xd_tox must be non-null, and the other three must be at least as long, since
            // they are read at its positions.
            if ((chgas_Xd_tox == null || chgas_Xd_tox.Count == 0) && (chgas_Yd_tox == null || chgas_Yd_tox.Count == 0) && (chgas_Ad_tox == null || chgas_Ad_tox.Count == 0) && (chgas_Cd_tox == null || chgas_Cd_tox.Count == 0))
            {
                tab2.RowGroups.Remove(trg2); //Remove Userdefined Toxic Effects section
            }
            else
            {
                for (int i = 0; i < chgas_Xd_tox.Count; i++)
                {

                    TableRow aRow1 = XamlReader.Parse(rowXaml1) as TableRow;
                    var rowContents = new Dictionary<string, string>();
                    // "#,0.00" gives two decimals with grouping, so 1234.5 becomes "1,234.50".
                    // chgas_Cd_tox holds plain doubles and is formatted without unit conversion.
                    rowContents.Add("@chgas_Xd_tox", (UnitTool.ToLen(chgas_Xd_tox[i].Val)).ToString("#,0.00"));
                    rowContents.Add("@chgas_Yd_tox", (UnitTool.ToLen(chgas_Yd_tox[i].Val)).ToString("#,0.00"));
                    rowContents.Add("@chgas_Ad_tox", (UnitTool.ToArea(chgas_Ad_tox[i].Val)).ToString("#,0.00"));
                    rowContents.Add("@chgas_Cd_tox", (chgas_Cd_tox[i]).ToString("#,0.00"));

                    ObjectHelper.WireDict<TableRow>(aRow1, rowContents);
                    trg3.Rows.Add(aRow1);

                }
            }
        }






        #region Pressure Calcs
        public override Quantity RequiredArea
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override DivQuantity ReliefRate
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override double Coeff
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        public override void GetPageValues(Dictionary<string, string> dict)
        {


        }

    }
}

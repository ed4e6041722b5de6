/*
 * Reports a two-phase jet calculation as a document section, binding inputs and results to named
 * values through the Sc attributes. AfterRead scales jetc1 once values are loaded. WireSection
 * switches the shared unit system to "hazards" and wires the object rows. It then reads the
 * mixture from db and fills one component row per mixture component with its mole fraction. When
 * the Fc value read from db is positive, it fills the rainout table with one row per component
 * plus an optional water row; otherwise it strips the rainout rows from the template. It finishes
 * by converting and formatting the single input and result values into a placeholder dictionary.
 */
using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Markup;

namespace calnoVio.Report.Model.Methods
{
    public class Vapor2PJetObj : SimpleCalcObject
    {
        /// <summary>
        /// Set globally at the start of WireSection, so every UnitTool conversion here runs in this
        /// system.
        /// </summary>
        private const string modelUnitSystem = "hazards";

        public Vapor2PJetObj(string name)
            : base(name)
        {
        }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key
        {
            get { return "scenario.2pjet"; }
        }

        public override string GetDocName()
        {
            return "CalcVap2PJetSection";
        }

        #region attributes
        /// <summary>
        /// WireSection indexes this list by component, so it needs at least as many entries as the
        /// mixture's component count n.
        /// </summary>
        [ScAttribute("mfrac", false)]
        public List<double> molefrac { get; set; }

        [ScQuantity("Do", isOut: false, UnitType = UnitConverter.LENGTH)]
        public Quantity Do { get; set; }

        [ScQuantity("yo", isOut: false, UnitType = UnitConverter.LENGTH)]
        public Quantity yo { get; set; }

        [ScVal("Ao", isOut: false)]
        public double theta { get; set; }

        [ScQuantity("To", isOut: false, UnitType = UnitConverter.TEMP)]
        public Quantity To { get; set; }

        [ScQuantity("Po", isOut: false, UnitType = UnitConverter.PRES)]
        public Quantity Po { get; set; }

        [ScQuantity("Pa", isOut: false, UnitType = UnitConverter.PRES)]
        public Quantity Pa { get; set; }

        [ScDivQuantity("Mc0", isOut: false, UnitType1 = UnitConverter.MASS, UnitType2 = 10)]
        public DivQuantity Mo { get; set; }

        [ScDivQuantity("Nc0", isOut: false, UnitType1 = UnitConverter.MASS, UnitType2 = 10)]
        public DivQuantity No { get; set; }

        [ScVal("vofc", isOut: false)]
        public double Xo { get; set; }

        [ScQuantity("td", isOut: false, UnitType = 10)]
        public Quantity tdis { get; set; }

        [ScVal("Cl", isOut: false)]
        public double clim { get; set; }

        [ScVal("dd", isOut: false)]
        public double DDs { get; set; }

        /// <summary>
        /// AfterRead multiplies this value by one million after it is read.
        /// </summary>
        [ScVal("c1", isOut: true)]
        public double jetc1 { get; set; }

        [ScQuantity("ldw", isOut: true, UnitType = UnitConverter.LENGTH)]
        public Quantity lim_dw { get; set; }

        [ScQuantity("lcw", isOut: true, UnitType = UnitConverter.LENGTH)]
        public Quantity lim_cw { get; set; }

        [ScQuantity("lzw", isOut: true, UnitType = UnitConverter.LENGTH)]
        public Quantity lim_zw { get; set; }

        [ScQuantity("lt", isOut: true, UnitType = 10)]
        public Quantity lim_time { get; set; }

        [ScQuantity("Tm", isOut: true, UnitType = UnitConverter.TEMP)]
        public Quantity Tmin { get; set; }

        [ScVal("Fr", isOut: true)]
        public double fr { get; set; }

        [ScVal("Fc", isOut: true)]
        public double fc { get; set; }

        [ScVal("drop.fground", isOut: true)]
        public double dropFground { get; set; }

        [ScQuantity("drop.tground", isOut: true, UnitType = 10)]
        public Quantity dropTground { get; set; }

        [ScQuantity("drop.T", isOut: true, UnitType = UnitConverter.TEMP)]
        public Quantity dropT { get; set; }

        [ScQuantity("drop.x", isOut: true, UnitType = UnitConverter.LENGTH)]
        public Quantity dropX { get; set; }

        [ScQuantity("drop.y", isOut: true, UnitType = UnitConverter.LENGTH)]
        public Quantity dropY { get; set; }

        /// <summary>
        /// The rainout loop reads fri_, fci_, fciX, fri and fci at the same index, including index
        /// n when the water row is written.
        /// </summary>
        [ScDivQuantityList("Fri_", isOut: true, UnitType1 = UnitConverter.MASS, UnitType2 = 10)]
        public List<DivQuantity> fri_ { get; set; }

        [ScDivQuantityList("Fci_", isOut: true, UnitType1 = UnitConverter.MASS, UnitType2 = 10)]
        public List<DivQuantity> fci_ { get; set; }



        [ScAttribute("FciX", isOut: true)]
        public List<double> fciX { get; set; }

        [ScAttribute("Fri", isOut: true)]
        public List<double> fri { get; set; }

        [ScAttribute("Fci", isOut: true)]
        public List<double> fci { get; set; }

        #endregion attributes

        /// <summary>
        /// Each call multiplies again: 2.5 becomes 2,500,000 after one call and 2.5e12 after a
        /// second, so this must run only once per read.
        /// </summary>
        public override void AfterRead()
        {
            jetc1 *= 1e6;
        }

        public override void WireSection(Section section)
        {
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            try
            {
                // Only the first block of the section is searched for the trg_Objects row group,
                // and WireObjects is skipped if that group is not found.
                var table = section.Blocks.FirstBlock as Table;

                var trg_Objects = table.FindName("trg_Objects") as TableRowGroup;

                if (trg_Objects != null)
                {
                    WireObjects(trg_Objects, true, true, false, false, false);
                }
            }
            catch
            {
            }

            // The mixture name comes from "{Name}.scenario.i.Mixture" and its component count from
            // "{mixture}.chem.i.n"; component names are read from "{mixture}.chem.o.name.{i}".
            var mixName = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name));
            var n = db.GetInt(string.Format("{0}.chem.i.n", mixName));
            var mixtureCompTableTemplate = section.GetElementByName<TableRowGroup>("mixtureComp");
            var mixtureCompTRGtmpl = section.GetElementByName<TableRowGroup>("trg_mixtureComp");
            // The first template row is serialized before the rows are cleared, and each loop pass
            // parses it again to get an independent new row; clearing first would lose the
            // template.
            var mixtureCompRowItemTemplate = XamlWriter.Save(mixtureCompTRGtmpl.Rows[0]);

            mixtureCompTRGtmpl.Rows.Clear();

            // With n = 0 the component group is left with no rows.
            for (var i = 0; i < n; i++)
            {
                var compName = db.GetDesc(string.Format("{0}.chem.o.name.{1}", mixName, i));

                var loop = XamlReader.Parse(mixtureCompRowItemTemplate) as TableRow;


                var dict = new Dictionary<string, string>();
                dict.Add("@streamName", compName);
                // Mole fractions print with four decimals, so 0.25 shows as "0.2500".
                dict.Add("@molefrac", molefrac[i].ToString("#0.0000"));

                loop.WireDict(dict);

                mixtureCompTRGtmpl.Rows.Add(loop);
            }

            // This local fc hides the property of the same name. It is read from db with NaN as
            // the default, and because NaN > 0 is false, a missing value takes the branch that
            // removes the rainout rows.
            var fc = db.GetVal(string.Format("{0}.scenario.2pjet.o.Fc", Name), double.NaN);

            if (fc > 0.0)
            {
                var trgRainHead = section.GetElementByName<TableRowGroup>("TPJRainout");
                var trg_TPJRainout = section.GetElementByName<TableRowGroup>("trg_TPJRainout");
                // Uses the same save-then-clear pattern as the mixture table: the first row is
                // kept as XAML and parsed again for each output row.
                var rainItemTemplate = XamlWriter.Save(trg_TPJRainout.Rows[0]);
                trg_TPJRainout.Rows.Clear();

                var CompName = string.Empty;

                // Runs n + 1 times: indices 0 to n - 1 are mixture components, and index n is a
                // water row.
                for (var i = 0; i <= n; i++)
                {
                    // Vapor section
                    if (i < n)
                    {
                        CompName = db.GetDesc(string.Format("{0}.chem.o.name.{1}", mixName, i));
                    }
                    // Liquid section
                    else
                    {
                        // The water row is written only when fri_ holds exactly n + 1 entries.
                        // With n = 3 it needs four; otherwise the loop stops after the three
                        // component rows.
                        if (fri_.Count - 1 != n) break;
                        CompName = "WATER";
                    }

                    var loop = XamlReader.Parse(rainItemTemplate) as TableRow;
                    var dict = new Dictionary<string, string>();

                    dict.Add("@indexNum", i.ToString());
                    dict.Add("@CompName", CompName);
                    // The converted rate is formatted with four decimals, then RemoveUnitLabel
                    // keeps only the text before the first space.
                    var item = RemoveUnitLabel(UnitTool.ToMassPerTime(fri_[i].SiVal).ToString("#0.0000"));
                    dict.Add("@Fri_", item); //lb/sec 값을 지우기 위함

                    item = RemoveUnitLabel(UnitTool.ToMassPerTime(fci_[i].SiVal).ToString("#0.0000"));
                    dict.Add("@Fci_", item); //lb/sec 값을 지우기 위함
                    dict.Add("@FciX", fciX[i].ToString("#0.0000"));
                    dict.Add("@Fri", fri[i].ToString("#0.0000"));
                    dict.Add("@Fci", fci[i].ToString("#0.0000"));

                    loop.WireDict(dict);

                    trg_TPJRainout.Rows.Add(loop);
                }
            }
            else
            {
                // Title
                section.GetElementByName<TableRowGroup>("trgRainHead").Rows.RemoveRange(0, 1);

                // The removed row counts are fixed and must match the template: one head row,
                // seven item rows, one TPJ head row, three TPJ rows and one line row. WPF's
                // RemoveRange throws if a group holds fewer rows.
                section.GetElementByName<TableRowGroup>("trgRainItems").Rows.RemoveRange(0, 7);

                // TPJ Table
                section.GetElementByName<TableRowGroup>("TPJRainout").Rows.RemoveRange(0, 1);
                section.GetElementByName<TableRowGroup>("trg_TPJRainout").Rows.RemoveRange(0, 3);
                section.GetElementByName<TableRowGroup>("trg_RainoutLine").Rows.RemoveRange(0, 1);
            }

            // SINGLE
            var sDict = new Dictionary<string, string>();

            // The two lengths use #,#.00# and the rest use #,#.0##. Because of the # before the
            // point, a value of 0.5 shows as ".50" or ".5" with no leading zero.
            sDict.Add("@Do", UnitTool.ToLen(Do.SiVal).ToString("#,#.00#"));
            sDict.Add("@yo", UnitTool.ToLen(yo.SiVal).ToString("#,#.00#"));
            sDict.Add("@To", UnitTool.ToTemp(To.SiVal).ToString("#,#.0##"));
            sDict.Add("@Po", UnitTool.ToP(Po.SiVal).ToString("#,#.0##"));
            sDict.Add("@Pa", UnitTool.ToP(Pa.SiVal).ToString("#,#.0##"));


            sDict.Add("@Mo", UnitTool.ToMassPerTime(Mo.SiVal).ToString("#,#.0##"));
            sDict.Add("@No", UnitTool.ToMassPerTime(No.SiVal).ToString("#,#.0##"));
            sDict.Add("@tdis", UnitTool.ToTime(tdis.SiVal).ToString("#,#.0##"));

            sDict.Add("@lim_dw", UnitTool.ToLen(lim_dw.SiVal).ToString("#,#.0##"));
            sDict.Add("@lim_cw", UnitTool.ToLen(lim_cw.SiVal).ToString("#,#.0##"));
            sDict.Add("@lim_zw", UnitTool.ToLen(lim_zw.SiVal).ToString("#,#.0##"));
            sDict.Add("@lim_time", UnitTool.ToTime(lim_time.SiVal).ToString("#,#.0##"));

            sDict.Add("@Tmin", UnitTool.ToTemp(Tmin.SiVal).ToString("#,#.0##"));
            sDict.Add("@dropTground", UnitTool.ToTime(dropTground.SiVal).ToString("#,#.0##"));
            sDict.Add("@dropT", UnitTool.ToTemp(dropT.SiVal).ToString("#,#.0##"));

            sDict.Add("@dropX", UnitTool.ToLen(dropX.SiVal).ToString("#,#.0##"));
            sDict.Add("@dropY", UnitTool.ToLen(dropY.SiVal).ToString("#,#.0##"));


            // Hands the single-value dictionary and this object to the section for substitution.
            section.WireDictObject(sDict, this);
        }

        /// <summary>
        /// LEL이상 우선 input값 숫자뒤 단위 알파벳을 지우기 위함.
        /// </summary>
        public string RemoveUnitLabel(string strItem)
        {
            // Splits on spaces only: "12.3400 lb/s" gives "12.3400", a string with no space comes
            // back whole, and an empty string stays empty.
            char[] spearator = { ' ' };
            string[] itemStr = strItem.Split(spearator);
            return itemStr[0];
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

        public override void GetPageValues(Dictionary<string, string> dict) { }
    }
}

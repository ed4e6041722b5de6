/*
 * Fills a report section for a scenario, using values that the Sc attributes map onto its
 * properties. AfterRead halves ihgas_maxcw once after reading, so the section shows half the read
 * value. WireSection wires the summary row group and writes the V/F paragraph. It then builds one
 * mixture row per component from a template row and blanks ihgas_type. Finally it runs the base
 * section wiring before wiring this object's own placeholders.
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
    public class CalcHeavyGasInstantObj : SimpleCalcObject
    {
        /// <summary>
        /// Unit system name reported by theUnitSystem. WireSection here does not install it, so the
        /// conversions rely on the system already active.
        /// </summary>
        private const string modelUnitSystem = "hazards";

        public CalcHeavyGasInstantObj(string name)
            : base(name)
        {
        }
        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }
        public override string Key { get { return "scenario.ihgas"; } }
        public override string GetDocName()
        {
            return "CalcHeavyGasInstantSection";
        }
        public override void AfterRead()
        {
            // Runs after the values are read and before WireSection, so ihgas_maxcw holds half the
            // read value; a second call would halve it again.
            ihgas_maxcw = ihgas_maxcw / 2;
        }

        #region ScAttributes
        [ScQuantity("T", false, UnitType = UnitConverter.TEMP)]
        public Quantity temp { get; set; }
        [ScQuantity("Pa", false, UnitType = UnitConverter.PRES)]
        public Quantity pa { get; set; }
        /// <summary>
        /// Read-in V/F text; it is replaced with a fixed note only when the mixture has more than
        /// one component.
        /// </summary>
        [ScQuantity("vfc", false)]
        private string vfText { get; set; }
        [ScQuantity("Mc0", false, UnitType = UnitConverter.MASS)]
        public Quantity Mo { get; set; }
        [ScVal("Cl", false)]
        public double clim_ppm { get; set; }
        [ScVal("Cu", false)]
        public double upper_ppm { get; set; }
        /// <summary>
        /// Read at index i for component i, so it needs at least as many entries as the mixture's
        /// component count.
        /// </summary>
        [ScAttribute("mfrac", false, true)]
        public List<double> molefrac { get; set; }

        [ScAttribute("type", true, true)]
        public string ihgas_type { get; set; }
        [ScQuantity("ltime", true, UnitType = UnitConverter.TIME)]
        public Quantity ihgas_lim_time { get; set; }
        [ScQuantity("Mc", true, UnitType = UnitConverter.MASS)]
        public Quantity ihgas_Mcloud { get; set; }
        [ScQuantity("ldw", true, UnitType = UnitConverter.LENGTH)]
        public Quantity ihgas_lim_downwind { get; set; }
        [ScQuantity("lcw", true, UnitType = UnitConverter.LENGTH)]
        public Quantity ihgas_lim_radius { get; set; }
        [ScQuantity("lmcw", true, UnitType = UnitConverter.LENGTH)]
        public Quantity ihgas_maxcw { get; set; }
        [ScQuantity("lmarea", true, UnitType = UnitConverter.AREA)]
        public Quantity ihgas_area { get; set; }

        #endregion

        public override void WireSection(Section section)
        {
            try //"Remove the paragraph for PHA Summary": this will throw exceptions
            {
                // Only the generic object rows are wired here; exceptions, such as a first block
                // that is not a Table, are swallowed.
                TableRowGroup trgSummary = (section.Blocks.FirstBlock as Table).FindName("trg_Objects") as TableRowGroup;
                if (trgSummary != null)
                {
                    WireObjects(trgSummary, true, true, false, false, false);
                }
            }
            catch
            { }


            // A missing component count reads as 0, leaving the mixture table empty and the read
            // V/F text in place.
            string sdbName = db.GetDesc(Name + ".scenario.i.Mixture", "");
            int num = db.GetInt(sdbName + ".chem.i.n", 0);


            Paragraph VFP = section.FindName("VFText") as Paragraph;
            if (num > 1)
            {
                vfText = "V/F will be computed by isothermal flash";
            }
            (VFP.Inlines.FirstInline as Run).Text = vfText;

            //deal with mixture composition
            XamlHelper.GetElementByName<TableRowGroup>(section, "mixtureComp");
            TableRowGroup trg = XamlHelper.GetElementByName<TableRowGroup>(section, "trg_mixtureComp");
            // The first row is saved as a XAML template and the rows are cleared; each component
            // gets a freshly parsed copy, because a WPF row can belong to only one parent.
            string rowXaml = XamlWriter.Save(trg.Rows[0]);
            trg.Rows.Clear();
            for (int i = 0; i < num; i++)
            {
                string streamName = db.GetDesc(String.Format("{0}.chem.o.name.{1}", sdbName, i), "");
                TableRow aRow = XamlReader.Parse(rowXaml) as TableRow;
                var rowContents = new Dictionary<string, string>();
                rowContents.Add("@streamName", streamName);
                // "#0.0000" gives four decimals, so 0.25 prints as "0.2500".
                rowContents.Add("@molefrac", molefrac[i].ToString("#0.0000"));
                ObjectHelper.WireDict<TableRow>(aRow, rowContents);
                trg.Rows.Add(aRow);
            }

            // ihgas_type becomes a single blank whichever value was read, so no type text reaches
            // the section.
            if (ihgas_type == "0.00")
            {
                ihgas_type = " ";
            }
            else
            {
                ihgas_type = " ";
            }

            // Base wiring runs first; this object's wiring then fills its own placeholders,
            // including the halved ihgas_maxcw and the blank ihgas_type.
            base.WireSection(section);
            ObjectHelper.WireObject<Section, CalcHeavyGasInstantObj>(section, this);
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

/*
 * Holds the inputs and results of a two-phase expansion scenario and renders them into a
 * flow-document section. Each property carries an attribute with a string key. AfterRead rescales
 * four fraction fields to ppm, so it has to run before WireSection for those values to appear
 * scaled. WireSection switches the shared unit settings to "flow" and wires an optional object
 * table. It then reads the mixture definition from db and normalizes the four phase-composition
 * lists in place. Next it clones a template row for each component to show how the mass flow
 * splits between liquid and vapor before and after flashing. Last, it fills the scalar
 * placeholders across the whole section.
 */
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using log4net.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Markup;
using calnoVio.ioUnit;

namespace calnoVio.Report.Model.Methods
{
    public class TwoPhaseExpansion : SimpleCalcObject
    {
        
        /// <summary>
        /// Unit system name. theUnitSystem returns it, and WireSection applies it to both unit
        /// settings.
        /// </summary>
        private const string modelUnitSystem = "flow";

        public TwoPhaseExpansion(string name) : base(name)
        {
        }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key
        {
            get { return "scenario.2pexp"; }
        }

        public override string GetDocName()
        {
            return "CalcTwoPhaseExpansionSection";
        }
        #region Input

        [ScAttribute("mole")]
        public List<double> mole { get; set; }

        [ScAttribute("xfrac")]
        public List<double> Frac { get; set; }

        [ScAttribute("Lo", IsOutput = true)]
        public List<double> InitialLiquid { get; set; }

        [ScAttribute("Lo", IsOutput = true)]
        public List<double> Flow { get; set; }

        [ScAttribute("Lf", IsOutput = true)]
        public List<double> FinalLiquid { get; set; }

        [ScAttribute("Vo", IsOutput = true)]
        public List<double> InitialVapor { get; set; }

        [ScAttribute("Vf", IsOutput = true)]
        public List<double> FinalVapor { get; set; }

        [ScQuantityAttribute("Do",  UnitType = UnitConverter.LENGTH)]
        public ioUnit.Quantity Do { get; set; }

        [ScQuantityAttribute("Df", IsOutput = true, UnitType = UnitConverter.LENGTH)]
        public ioUnit.Quantity Df { get; set; }

        [ScQuantityAttribute("uo", IsOutput = true, UnitType = UnitConverter.VELOCITY)]
        public ioUnit.Quantity Uo { get; set; }

        [ScQuantityAttribute("yo", UnitType = UnitConverter.LENGTH)]
        public ioUnit.Quantity yo { get; set; }

        [ScVal("Ao")]
        public double theta { get; set; }

        [ScQuantityAttribute("To", UnitType = UnitConverter.TEMP)]
        public ioUnit.Quantity To { get; set; }

        [ScQuantityAttribute("Po", UnitType = UnitConverter.PRES)]
        public ioUnit.Quantity Po { get; set; }

        [ScQuantityAttribute("Pa", UnitType = UnitConverter.PRES)]
        public ioUnit.Quantity Pa { get; set; }

        [ScDivQuantity("Mo", UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public ioUnit.DivQuantity Mo { get; set; }

        [ScDivQuantity("Nc0", UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public ioUnit.DivQuantity No { get; set; }

        [ScVal("Xfs", true)]
        public double Xf { get; set; }

        [ScVal("Xo")]
        public double Xo { get; set; }

        [ScQuantityAttribute("td", UnitType = UnitConverter.TIME)]
        public ioUnit.Quantity tdis { get; set; }

        [ScVal("Cl")]
        public double clim { get; set; }

        [ScVal("dd", IsOutput = true)]
        public double DDs { get; set; }

        [ScVal("Ddt", IsOutput = true)]
        public double DDt { get; set; }

        [ScVal("Ddm", IsOutput = true)]
        public double DDm { get; set; }

        [ScVal("c1", true)]
        public double jetc1 { get; set; }

        [ScQuantityAttribute("ldw",  true, UnitType = UnitConverter.LENGTH)]
        public ioUnit.Quantity lim_dw { get; set; }

        [ScQuantityAttribute("lcw",  true, UnitType = UnitConverter.LENGTH)]
        public ioUnit.Quantity lim_cw { get; set; }

        [ScQuantityAttribute("lzw", true, UnitType = UnitConverter.LENGTH)]
        public ioUnit.Quantity lim_zw { get; set; }

        [ScQuantityAttribute("lt",  true, UnitType = UnitConverter.TIME)]
        public ioUnit.Quantity lim_time { get; set; }

        [ScQuantityAttribute("Tm", true, UnitType = UnitConverter.TEMP)]
        public ioUnit.Quantity Tmin { get; set; }

        [ScQuantityAttribute("uf",true, UnitType = UnitConverter.VELOCITY)]
        public ioUnit.Quantity Uf { get; set; }

        [ScQuantityAttribute("rhogf", true, UnitType = UnitConverter.DENMASS)]
        public ioUnit.Quantity rhogf { get; set; }

        [ScQuantityAttribute("rholf", true, UnitType = UnitConverter.DENMASS)]
        public ioUnit.Quantity rholf { get; set; }
        
        [ScQuantityAttribute("rhomf", true, UnitType = UnitConverter.DENMASS)]
        public ioUnit.Quantity rhomf { get; set; }

        [ScQuantityAttribute("Tf", UnitType = UnitConverter.TEMP)]
        public ioUnit.Quantity Tf { get; set; }

        [ScQuantityAttribute("ae", IsOutput = true, UnitType = UnitConverter.ENERGY)]
        public ioUnit.Quantity ae { get; set; }

        [ScVal("Wea", true)]
        public double Wea { get; set; }

        [ScVal("Wej", true)]
        public double Wej { get; set; }

        [ScVal("Nvi", true)]
        public double Nvi { get; set; }

        /// <summary>
        /// This property shares the "dd" key with DDs above. It is typed as a length and AfterRead
        /// does not rescale it; the same holds for Ddt and Ddm below.
        /// </summary>
        [ScQuantityAttribute("dd", true, UnitType = UnitConverter.LENGTH)]
        public ioUnit.Quantity Dd { get; set; }

        [ScQuantityAttribute("Ddt", true, UnitType = UnitConverter.LENGTH)]
        public ioUnit.Quantity Ddt { get; set; }

        [ScQuantityAttribute("Ddm", true, UnitType = UnitConverter.LENGTH)]
        public ioUnit.Quantity Ddm { get; set; }
        
        [ScVal("nd", true, Format = "0.###E+0")]
        public double nd { get; set; }

        [ScQuantityAttribute("md", true, UnitType = UnitConverter.MASS, Format = "0.###E+0")]
        public ioUnit.Quantity md { get; set; }

        [ScVal("Fr", true)]
        public double fr { get; set; }

        [ScVal("Fc", true)]
        public double fc { get; set; }

        [ScVal("drop.fground", true)]
        public double dropFground { get; set; }

        [ScQuantityAttribute("drop.tground", true, UnitType = UnitConverter.TIME)]
        public ioUnit.Quantity dropTground { get; set; }

        [ScQuantityAttribute("drop.T", true, UnitType = UnitConverter.TEMP)]
        public ioUnit.Quantity dropT { get; set; }

        [ScQuantityAttribute("drop.x", true, UnitType = UnitConverter.LENGTH)]
        public ioUnit.Quantity dropX { get; set; }

        [ScQuantityAttribute("drop.y", true, UnitType = UnitConverter.LENGTH)]
        public ioUnit.Quantity dropY { get; set; }

        [ScDivQuantityList("Fri_", true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public List<ioUnit.DivQuantity> fri_ { get; set; }

        [ScDivQuantityList("Fci_", true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public List<ioUnit.DivQuantity> fci_ { get; set; }

        [ScAttribute( "FciX", true,true)]
        public List<double> fciX { get; set; }

        [ScAttribute("Fri", true, true)]
        public List<double> fri { get; set; }

        [ScAttribute("Fci", true, true)]
        public List<double> fci { get; set; }

        #endregion

        #region Function
        /// <summary>
        /// Each call multiplies again, so running this twice on the same values would scale them by
        /// 1e12. For example, a read value of 0.00025 becomes 250.
        /// </summary>
        public override void AfterRead()
        {
            jetc1 *= 1e6; //convert to ppm
            DDs *= 1e6; //convert to ppm
            DDt *= 1e6; //convert to ppm
            DDm *= 1e6; //convert to ppm
        }

        public override void WireSection(Section section)
        {
            ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
            ScObj.UnitTool.UnitSystem = modelUnitSystem;

            // If the first block is not a Table, b is null and FindName throws. The catch then
            // lets sections without an object table render the rest normally.
            try
            {
                var b = section.Blocks.FirstBlock as Table;

                var firstBlock = b.FindName("trg_Objects") as TableRowGroup;

                if (firstBlock != null)
                {
                    WireObjects(firstBlock, true, false, false, false, false);
                }
            }
            catch
            {
                //do nothing, for backward compatibility.
            }
           

            // Missing keys fall back to defaults. An empty mixture key leads to a component count
            // of 0, so the totals loop and the row loop both do nothing.
            string mixtureKey = db.GetDesc($"{Name}.scenario.i.Mixture", "");
            int comp_n = db.GetInt($"{mixtureKey}.chem.i.n", 0);
            List<double> molecularWeight = db.GetList($"{mixtureKey}.chem.o.mw");

            
            var tRGMixure = section.GetElementByName<TableRowGroup>("mixtureComp");

            var tRGMix = section.GetElementByName<TableRowGroup>("trg_mixtureComp");
            // The first row is serialized to XAML before the rows are cleared. It acts as a
            // template: each component parses its own fresh copy, because a WPF element can belong
            // to only one parent. An empty row group would make Rows[0] throw here.
            string strInitialRow = System.Windows.Markup.XamlWriter.Save(tRGMix.Rows[0]);
            tRGMix.Rows.Clear();

            //total moles before flashing
            double totalmoles = 0.0;
            // Despite its name, totalmoles is a mass-weighted sum, mole times molecular weight.
            // For example, moles 0.6 and 0.4 with weights 16 and 44 give 9.6 + 17.6 = 27.2. mole
            // and molecularWeight must each have at least comp_n entries.
            for (int i = 0; i < comp_n; i++)
            {
                totalmoles = totalmoles + mole[i] * molecularWeight[i];
            }

            //normalize the initial liquid phase and initial vapor phase, ensure that the sum is 1.0
            double total = InitialLiquid.Sum();
            // This rescales the list so its entries sum to about 1; for example, [2, 6] becomes
            // [0.25, 0.75]. A list whose sum is zero or negative is left as it is. The added 1e-14
            // makes the result sum to slightly under 1.
            if (total > 0.0)
            {
                for (int i = 0; i < InitialLiquid.Count; i++)
                {
                    InitialLiquid[i] = InitialLiquid[i] / (total + 1e-14);
                }
            }

            total = InitialVapor.Sum();
            if (total > 0.0)
            {
                for (int i = 0; i < InitialVapor.Count; i++)
                {
                    InitialVapor[i] = InitialVapor[i] / (total + 1e-14);
                }
            }
            
            // The final-phase lists are divided by their exact total, with no small offset added.
            total = FinalLiquid.Sum();
            if (total > 0.0)
            {
                for (int i = 0; i < FinalLiquid.Count; i++)
                {
                    FinalLiquid[i] = FinalLiquid[i] / total;
                }
            }

            total = FinalVapor.Sum();
            if (total > 0.0)
            {
                for (int i = 0; i <FinalVapor.Count; i++)
                {
                    FinalVapor[i] = FinalVapor[i] / total ;
                }
            }
            
            //the amount of mixture in each composition.

            for (int i = 0; i < comp_n; i++)
            {
                // A component with no stored name gets an empty string in the name cell.
                string strName = db.GetDesc($"{mixtureKey}.chem.o.name.{i}", "");
                TableRow newRow = System.Windows.Markup.XamlReader.Parse(strInitialRow) as TableRow;

                Dictionary<string, string> paramsI = new Dictionary<string, string>();
                paramsI.Add("@streamName", strName);
                // The component's mass share of the stream times Mo. With the numbers above, the
                // first component's share is 9.6 / 27.2.
                paramsI.Add("@TotalFlow", (mole[i] * molecularWeight[i] / totalmoles * Mo).ToString("#0.0000"));
                // Xo splits Mo into liquid (1 - Xo) and vapor (Xo), and Xf does the same for the
                // final state. For example, InitialLiquid 0.25, Xo 0.2, Mo.Val 10, totalmoles 27.2
                // and weight 16 give 0.25 × 0.8 × 10 / 27.2 × 16 ≈ 1.1765, shown as "1.1765".
                paramsI.Add("@InitialLiquid", (InitialLiquid[i] * (1- Xo) * Mo.Val / totalmoles * molecularWeight[i]).ToString("#0.0000"));
                paramsI.Add("@FinalLiquid", (FinalLiquid[i] *(1- Xf)* Mo.Val / totalmoles * molecularWeight[i]).ToString("#0.0000"));
                paramsI.Add("@InitialVapor", (InitialVapor[i] * Xo * Mo.Val / totalmoles * molecularWeight[i]).ToString("#0.0000"));
                paramsI.Add("@FinalVapor", (FinalVapor[i] * Xf * Mo.Val / totalmoles * molecularWeight[i]).ToString("#0.0000"));
                newRow.WireDict(paramsI);
                // Rows are appended in component index order, which matches the order of the name
                // lookups.
                tRGMix.Rows.Add(newRow);

            }

            //end of the mixture components.

            Dictionary<string, string> paramsDict = new Dictionary<string, string>();

            // Each SI value is passed through UnitTool before formatting, which is why the unit
            // system has to be set at the top of the method. The "#,0.000" format turns 1234.5
            // into "1,234.500".
            paramsDict.Add("@To", UnitTool.ToTemp(To.SiVal).ToString("#,0.000"));
            paramsDict.Add("@Po", UnitTool.ToP(Po.SiVal).ToString("#,0.000"));
            paramsDict.Add("@Do", UnitTool.ToLen(Do.SiVal).ToString("#,0.000"));
            paramsDict.Add("@Uo", UnitTool.ToVelocity(Uo.SiVal).ToString("#,0.000"));
            // "@MoIn" and "@Mo" are filled from the same converted Mo value.
            paramsDict.Add("@MoIn", UnitTool.ToMassPerTime(Mo.SiVal).ToString("#,0.000"));

            paramsDict.Add("@Df", UnitTool.ToLen(Df.SiVal).ToString("#,0.000"));
            paramsDict.Add("@Uf", UnitTool.ToVelocity(Uf.SiVal).ToString("#,0.000"));
            paramsDict.Add("@rhogf", UnitTool.ToDensityMass(rhogf.SiVal).ToString("#,0.000"));
            paramsDict.Add("@rholf", UnitTool.ToDensityMass(rholf.SiVal).ToString("#,0.000"));
            paramsDict.Add("@rhomf", UnitTool.ToDensityMass(rhomf.SiVal).ToString("#,0.000"));
            paramsDict.Add("@Tf", UnitTool.ToTemp(Tf.SiVal).ToString("#,0.000"));
            paramsDict.Add("@Pa", UnitTool.ToP(Pa.SiVal).ToString("#,0.000"));
            paramsDict.Add("@Xo", (Xo).ToString("#,0.000"));
            paramsDict.Add("@Mo", UnitTool.ToMassPerTime(Mo.SiVal).ToString("#,0.000"));
            paramsDict.Add("@ae", UnitTool.ToEnergyPerMass(ae.SiVal).ToString("#,0.000"));
            paramsDict.Add("@Wea", Wea.ToString("#,0.000"));
            paramsDict.Add("@Wej", (Wej).ToString("#,0.000"));
            paramsDict.Add("@Nvi",(Nvi).ToString("#,0.000"));
            // These values are already in ppm if AfterRead has run.
            paramsDict.Add("@DDs", DDs.ToString("#,0.000"));
            paramsDict.Add("@DDt", DDt.ToString("#,0.000"));
            paramsDict.Add("@DDm", DDm.ToString("#,0.000"));
            paramsDict.Add("@nd", nd.ToString("#,0.000"));
            paramsDict.Add("@md", UnitTool.ToMass(md.SiVal).ToRateString());
            
            // These placeholders are applied to the whole section rather than to a single row
            // group.
            section.WireDict(paramsDict);
        }

       
        /// <summary>
        /// Returns the text before the first space; for example, "12.5 kg/s" gives "12.5". A string
        /// with no space comes back whole, and a leading space gives an empty string. A null
        /// argument throws.
        /// </summary>
        public string RemoveUnitLabel(string strItem)
        {
            char[] spearator = { ' '};

            string[] strlist = strItem.Split(spearator);

            return strlist[0];

        }

        #endregion

        #region NotImplement

        /// <summary>
        /// Left empty, so this scenario adds nothing to the page values dictionary.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
        #endregion
    }
}

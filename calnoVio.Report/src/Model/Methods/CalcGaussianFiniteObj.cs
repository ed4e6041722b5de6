/*
 * Fills a document section for a finite-duration release calculation from this object's tagged
 * properties. WireSection first switches UnitManager and UnitTool to the "hazards" unit system and
 * wires the shared objects table. It then builds one row per user-defined result point, or drops
 * that row group when there are no real points, and builds one row per mixture component. Last, it
 * hands the whole section and this object to ObjectHelper.WireObject. Each repeating table saves
 * its first row as XAML, clears its rows and parses the saved row again for every entry.
 */
using log4net;
using calnoVio.Report.Reports;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Collections.Generic;
using calnoVio.ScObj.Attributes;
using System.Collections.Generic;
using calnoVio.ioUnit;
using calnoVio.ScObj;
using calnoVio.Report.Model;
using calnoVio.Report.Reports;
using calnoVio.Report.Tools;
using calnoVio.ScObj.Attributes;
using calnoVio.ScObj;
using calnoVio.Report.Model;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Reports;
using calnoVio.Report.Tools;

namespace calnoVio.Report.Model.Methods
{
    public class CalcGaussianFiniteObj : SimpleCalcObject
    {
        private bool hasFlow;
        /// <summary>
        /// Single source for the unit-system name, so theUnitSystem and the global settings made in
        /// WireSection name the same system.
        /// </summary>
        private const string modelUnitSystem = "hazards";

        public CalcGaussianFiniteObj(string name) : base(name)
        {
        }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key
        {
            get
            {
                return "scenario.fdur";
            }
        }
        public override string GetDocName()
        {
            return "CalcGaussianFiniteSection";
        }
        [ScAttribute("mfrac", false, true)]
        public List<double> molefrac { get; set; }
        [ScValAttribute("mw", false)]
        public double mwavg { get; set; }
        [ScDivQuantityAttribute("Qdot", false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity qdot { get; set; }
        [ScQuantityAttribute("scenario.i.Dur", false, IsFull = true, UnitType = UnitConverter.TIME)]
        public Quantity tdur { get; set; }
        [ScQuantityAttribute("Sz", false, UnitType = UnitConverter.LENGTH)]
        public Quantity h { get; set; }
        [ScQuantityAttribute("w", false, UnitType = UnitConverter.LENGTH)]
        public Quantity line { get; set; }
        [ScQuantityAttribute("Tz", false, UnitType = UnitConverter.LENGTH)]
        public Quantity z { get; set; }
        [ScValAttribute("Cdil", false)]
        public double cdilution { get; set; }
        [ScValAttribute("Clim", false)]
        public double cppm { get; set; }
        [ScQuantityAttribute("Mc", true, UnitType = UnitConverter.MASS)]
        public Quantity Mcloud { get; set; }
        [ScQuantityAttribute("Xd", true, UnitType = UnitConverter.LENGTH)]
        public Quantity Xd { get; set; }
        [ScQuantityAttribute("Yd", true, UnitType = UnitConverter.LENGTH)]
        public Quantity Yd { get; set; }
        [ScQuantityAttribute("Ad", true, UnitType = UnitConverter.AREA)]
        public Quantity Ad { get; set; }
        [ScQuantityListAttribute("Xs", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Xs { get; set; }
        [ScQuantityListAttribute("Ys", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Ys { get; set; }
        [ScQuantityListAttribute("Zs", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Zs { get; set; }
        [ScAttribute("PPM", true, true)]
        public List<double> PPM { get; set; }

        public override void WireSection(Section sec)
        {
            // Both global unit settings are changed here and are not restored before WireSection
            // returns, so later code keeps running in this unit system until something else sets
            // it.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            // Wire calc objects - different names to objects table
            try
            {
                // Any exception while finding or wiring the objects table is swallowed, for
                // example when the first block is not a Table. The rest of the section is still
                // wired.
                var trg_calcObj
                    = ((sec.Blocks.FirstBlock as Table).FindName("trg_Objects") as TableRowGroup);
                if (trg_calcObj != null)
                {
                    WireObjects(trg_calcObj, true, true, false, false, false);
                }
            }
            catch
            {

            }
            // Unique wiring
            Section mySection = sec;
            Table mainTab = (sec.Blocks.FirstBlock.NextBlock as Table);


            #region "Calc object"
            // "Used defined result"
            TableRowGroup calUserDefined
                = XamlHelper.GetElementByName<TableRowGroup>(mySection, "CalUserDefined");
            TableRowGroup trg_userDefined
                = XamlHelper.GetElementByName<TableRowGroup>(mySection, "trg_userDefined");
            // The template row must be saved before the rows are cleared, since Rows[0] is gone
            // afterwards. Each later XamlReader.Parse of this string yields a new row, so one
            // template can be added many times.
            var rowUserDefinedResult
                = XamlWriter.Save(trg_userDefined.Rows[0]);
            trg_userDefined.Rows.Clear();
            var flagUD = true;
            // flagUD stays true, and the table is dropped, when any of the four lists is null or
            // all of them are empty. It also stays true for exactly one point whose X, Y, Z and
            // PPM are all zero, such as a single (0, 0, 0, 0) entry.
            if (Xs != null && Ys != null && Zs != null && PPM != null)
            {
                flagUD = (Xs.Count == 0 && Ys.Count == 0 && Zs.Count == 0 && PPM.Count == 0) ||
                (Xs.Count == 1 && Xs[0].SiVal == 0 && Ys[0].SiVal == 0 && Zs[0].SiVal == 0 && PPM[0] == 0);
            }
            if (flagUD)
            {
                // The row group is removed from mainTab, the section's second block, so
                // CalUserDefined must sit directly in that table.
                mainTab.RowGroups.Remove(calUserDefined);
            }
            else
            {
                // Ys, Zs and PPM are read at Xs's positions, so each needs at least Xs.Count
                // entries. Values come from Val as stored, with no UnitTool conversion, and
                // "#,0.00" turns 1234.5 into "1,234.50" under a comma-grouping culture.
                for (int i = 0; i < Xs.Count; i++)
                {
                    var row = (TableRow)XamlReader.Parse(rowUserDefinedResult);
                    var dictValues = new Dictionary<string, string>();
                    dictValues.Add("@Xs", Xs[i].Val.ToString("#,0.00"));
                    dictValues.Add("@Ys", Ys[i].Val.ToString("#,0.00"));
                    dictValues.Add("@Zs", Zs[i].Val.ToString("#,0.00"));
                    dictValues.Add("@PPM", PPM[i].ToString("#,0.00"));
                    ObjectHelper.WireDict(row, dictValues);
                    trg_userDefined.Rows.Add(row);
                }
            }


            #endregion
            #region "Mixture"
            // The mixture key is looked up under this object's name, and the component count under
            // that key. Component i then supplies a stream name and molefrac[i], so molefrac needs
            // at least numComp entries.
            var mixKey = db.GetDesc(this.Name + ".scenario.i.Mixture", "");
            var numComp = db.GetInt(mixKey + ".chem.i.n", 0);
            var ele = XamlHelper.GetElementByName<TableRowGroup>(mySection, "mixtureComp");
            var trg_mixtureComp
                = XamlHelper.GetElementByName<TableRowGroup>(mySection, "trg_mixtureComp");
            // Get the row save it..
            var rowSaveMixtureCompRow = XamlWriter.Save(trg_mixtureComp.Rows[0]);
            trg_mixtureComp.Rows.Clear();
            for (int i = 0; i < numComp; i++)
            {
                // A new record
                // streamName
                var streamName = db.GetDesc(mixKey + ".chem.o.name." + i, "");
                var mixCompRow = (TableRow)XamlReader.Parse(rowSaveMixtureCompRow);
                // fill it with the infomation
                var dict = new Dictionary<string, string>();
                dict.Add("@streamName", streamName);
                // Four fixed decimals with no grouping: 0.25 becomes "0.2500".
                dict.Add("@molefrac", molefrac[i].ToString("#0.0000"));
                ObjectHelper.WireDict(mixCompRow, dict);
                trg_mixtureComp.Rows.Add(mixCompRow);
            }


            #endregion
            // Runs after all generated rows are in place, so the object-level wiring sees the
            // finished section.
            ObjectHelper.WireObject(sec, this);
        }
        public override Quantity RequiredArea { get; set; }

        public override DivQuantity ReliefRate { get; set; }

        public override double Coeff { get; set; }

        /// <summary>
        /// Adds nothing to the dictionary for this calculation.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
    }
}

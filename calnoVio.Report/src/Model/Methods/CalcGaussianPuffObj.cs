/*
 * Fills a document section for a Gaussian puff calculation. WireSection sets the "hazards" unit
 * system on UnitManager and UnitTool and wires the shared objects table. It then builds a
 * release-profile table and up to four result tables (concentration, dosage, probit impacts,
 * optimal) from the list properties, cloning each table's rows from a saved template row. A result
 * table is removed from the section unless its Do flag is set and its lists hold real data. The
 * mixture table and the scalar release inputs are wired last, ending with
 * ObjectHelper.WireDictObject over the whole section.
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
    public class CalcGaussianPuffObj : SimpleCalcObject
    {
        /// <summary>
        /// Single source for the unit-system name, so theUnitSystem and the global settings made in
        /// WireSection name the same system.
        /// </summary>
        private const string modelUnitSystem = "hazards";
        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public CalcGaussianPuffObj(string name) : base(name)
        {
        }


        public override string Key
        {
            get
            {
                // Base key of this calculation. The result lists below use the full keys
                // scenario.igpc, igpd, igpp and igpop, and each prefix feeds one result table in
                // WireSection.
                return "scenario.igp";
            }
        }
        public override string GetDocName()
        {
            return "CalcGaussianPuffSection";
        }
        [ScValAttribute("Mw", false)]
        public double Mw { get; set; }
        [ScAttribute("Fraction", false, true)]
        public List<double> molefrac { get; set; }
        [ScQuantityAttribute("Ho", false, UnitType = UnitConverter.LENGTH)]
        public Quantity Ho { get; set; }
        [ScQuantityAttribute("SrcH", false, UnitType = UnitConverter.LENGTH)]
        public Quantity SrcH { get; set; }
        [ScQuantityAttribute("ti", false, UnitType = UnitConverter.TIME)]
        public Quantity ti { get; set; }
        [ScQuantityAttribute("tf", false, UnitType = UnitConverter.TIME)]
        public Quantity tf { get; set; }
        [ScQuantityAttribute("ts", false, UnitType = UnitConverter.TIME)]
        public Quantity ts { get; set; }
        [ScValAttribute("Co", false)]
        public double Co { get; set; }
        [ScValAttribute("scenario.igpc.o.ppm2mg", false, IsFull = true, Format = "#,0.00")]
        public double from_ppm_to_mgm3 { get; set; }
        
        /// <summary>
        /// The scenario.igpc lists feed the concentration table. Xd, Yd, Ad and CdP are read at the
        /// same index, so Yd, Ad and CdP need at least Xd.Count entries.
        /// </summary>
        [ScQuantityListAttribute("scenario.igpc.o.Xd", false, IsFull = true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Xd { get; set; }
        [ScQuantityListAttribute("scenario.igpc.o.Yd", false, IsFull = true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Yd { get; set; }
        [ScQuantityListAttribute("scenario.igpc.o.Ad", false, IsFull = true, UnitType = UnitConverter.AREA)]
        public List<Quantity> Ad { get; set; }
        [ScAttribute("scenario.igpc.o.Cd", false, true, IsFull = true)]
        public List<double> CdP { get; set; }
        
        [ScQuantityListAttribute("scenario.igpc.o.cw0.y1", false, IsFull = true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> dCwd { get; set; }
        /// <summary>
        /// The scenario.igpd lists feed the dosage table, indexed by Xdd's positions.
        /// </summary>
        [ScQuantityListAttribute("scenario.igpd.o.Xd", false, IsFull = true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Xdd { get; set; }
        [ScQuantityListAttribute("scenario.igpd.o.Yd", false, IsFull = true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Ydd { get; set; }
        [ScQuantityListAttribute("scenario.igpd.o.Ad", false, IsFull = true, UnitType = UnitConverter.AREA)]
        public List<Quantity> Add { get; set; }
        [ScAttribute("scenario.igpd.o.Dsg", false, true, IsFull = true)]
        public List<double> Dsg { get; set; }
        /// <summary>
        /// The scenario.igpp lists feed the probit table. Fatp holds fractions that WireSection
        /// shows as percentages.
        /// </summary>
        [ScQuantityListAttribute("scenario.igpp.o.Xd", false, IsFull = true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Xdp { get; set; }
        [ScQuantityListAttribute("scenario.igpp.o.Yd", false, IsFull = true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Ydp { get; set; }
        [ScQuantityListAttribute("scenario.igpp.o.Ad", false, IsFull = true, UnitType = UnitConverter.AREA)]
        public List<Quantity> Adp { get; set; }
        [ScAttribute("scenario.igpp.o.Fat", false, true, IsFull = true)]
        public List<double> Fatp { get; set; }
        [ScAttribute("scenario.igpp.o.Dsg", false, true, IsFull = true)]
        public List<double> DsgPro { get; set; }

        
        /// <summary>
        /// The scenario.igpop lists feed the optimal table, indexed by Xc's positions. FatXc is
        /// shown as a percentage like Fatp.
        /// </summary>
        [ScQuantityListAttribute("scenario.igpop.o.Xc", false, IsFull = true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Xc { get; set; }
        [ScQuantityListAttribute("scenario.igpop.o.Yd", false, IsFull = true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Yc { get; set; }
        [ScQuantityListAttribute("scenario.igpop.o.Ad", false, IsFull = true, UnitType = UnitConverter.AREA)]
        public List<Quantity> Adc { get; set; }
        [ScAttribute("scenario.igpop.o.DsgXc", false, true, IsFull = true)]
        public List<double> DsgXc { get; set; }
        [ScAttribute("scenario.igpop.o.FatXc", false, true, IsFull = true)]
        public List<double> FatXc { get; set; }
        /// <summary>
        /// Each Do flag gates one result table. When a flag is false, its table is removed even if
        /// its lists contain data.
        /// </summary>
        [ScBoolAttribute("DoConc", false)]
        public bool IsDoConc { get; set; }
        [ScBoolAttribute("DoDosage", false)]
        public bool IsDoDosage { get; set; }
        [ScBoolAttribute("DoProbit", false)]
        public bool IsDoProbit { get; set; }
        [ScBoolAttribute("DoOptimal", false)]
        public bool IsDoOptimal { get; set; }
        /// <summary>
        /// gaus_time sets the profile row count and is read without a null check. gaus_diameter and
        /// gaus_rate need at least as many entries.
        /// </summary>
        [ScQuantityListAttribute("scenario.igp.i.Time", false, IsFull = true, UnitType = UnitConverter.TIME)]
        public List<Quantity> gaus_time { get; set; }
        [ScQuantityListAttribute("scenario.igp.i.diameter", false, IsFull = true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> gaus_diameter { get; set; }
        [ScDivQuantityListAttribute("scenario.igp.i.rate", false, IsFull = true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public List<DivQuantity> gaus_rate { get; set; }


        private Quantity ho;
        public override void WireSection(Section sec)
        {
            // The unit system is set before any UnitTool conversion below, so profile and result
            // values are shown in hazards units. It is not restored before WireSection returns.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
            // Wire calc objects - different names to objects table
            try
            {
                // Any exception while finding or wiring the objects table is swallowed, so the
                // result tables are still built.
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
            

            #region "profile"
            var trg_gaus_profile
                = XamlHelper.GetElementByName<TableRowGroup>(mySection, "trg_gaus_profile");
            // The template row must be saved before the rows are cleared, since Rows[0] is gone
            // afterwards. The profile row group must therefore hold at least one row.
            var rowgaus_profile
                = XamlWriter.Save(trg_gaus_profile.Rows[0]);
            trg_gaus_profile.Rows.Clear();
            // SI values are converted to the current unit system before formatting. Diameter keeps
            // four decimals, while time and rate keep two.
            for (int i=0; i < gaus_time.Count;i++)
            {
                var row = (TableRow)XamlReader.Parse(rowgaus_profile);
                var dictValues = new Dictionary<string, string>();
                dictValues.Add("@GausTime", UnitTool.ToTime(gaus_time[i].SiVal).ToString("#,0.00"));
                dictValues.Add("@GausDia", UnitTool.ToLen(gaus_diameter[i].SiVal).ToString("#,0.0000"));
                dictValues.Add("@GausRate", UnitTool.ToMassPerTime(gaus_rate[i].SiVal).ToString("#,0.00"));
                ObjectHelper.WireDict(row, dictValues);
                trg_gaus_profile.Rows.Add(row);
            }
            #endregion

            #region "concentration"
            ////
            /// If all values are zero as below, we don't need "concentration table".
            /// It is efficient to remove it.
            ///
            ///   Xd	0	
	        ///   Yd	0	
	        ///   Ad	0.00E+00	
	        ///   Cd0.5	0.00E+00	
            ///
            var flagConZero = true;
            // flagConZero stays true, and the table is removed, if any list is null or IsDoConc is
            // false. It also stays true when all lists are empty or there is exactly one point
            // with zero Xd, Yd, Ad and CdP.
            if (Xd != null && Yd != null && Ad != null && CdP != null)
            {
                if (IsDoConc)
                {
                    flagConZero = (Xd.Count == 0 && Yd.Count == 0 && Ad.Count == 0 && CdP.Count == 0) ||
                        ((Xd.Count == 1 && Xd[0].SiVal == 0) && (Yd[0].SiVal == 0) && (Ad[0].SiVal == 0) && (CdP[0] == 0));
                }
            }
            if (flagConZero)
            {
                // The whole block named table_conc is taken out of the section's top-level blocks,
                // not just its rows.
                mySection.Blocks.Remove(mySection.FindName("table_conc") as Block);
            }
            else
            {
                TableRowGroup trg_concent
                   = XamlHelper.GetElementByName<TableRowGroup>(mySection, "trg_concent");
                var rowSaveConcent = XamlWriter.Save(trg_concent.Rows[0]);
                trg_concent.Rows.Clear();
                for (int i = 0; i < Xd.Count; i++)
                {
                    var rowConc = (TableRow)XamlReader.Parse(rowSaveConcent);
                    var dictValues = new Dictionary<string, string>();
                    // When Yd's SI value is below 0.5, the position and area cells show "-" while
                    // the concentration is still printed. For example, Yd 0.3 gives "-" for Xd, Yd
                    // and Ad.
                    if (Yd[i].SiVal < 0.5)
                    {
                        dictValues.Add("@Xd", "-");
                        dictValues.Add("@Yd", "-");
                        dictValues.Add("@Ad", "-");
                    }
                    else
                    {
                        dictValues.Add("@Xd", UnitTool.ToLen(Xd[i].SiVal).ToString("#,0.00"));
                        dictValues.Add("@Yd", UnitTool.ToLen(Yd[i].SiVal).ToString("#,0.00"));
                        dictValues.Add("@Ad", UnitTool.ToArea(Ad[i].SiVal).ToString("#,0.00"));
                    }
                    dictValues.Add("@CdP", CdP[i].ToString("#,0.00"));
                    // With CdP 20 and a factor of 1.5, @CdM becomes "30.00". A factor of 0 leaves
                    // an empty cell instead of "0.00".
                    if (from_ppm_to_mgm3 > 0)
                    {                    
                        dictValues.Add("@CdM", (CdP[i] * from_ppm_to_mgm3).ToString("#,0.00"));
                    }
                    else
                    {
                        dictValues.Add("@CdM", "");                   
                    }
                    
                    ObjectHelper.WireDict(rowConc, dictValues);
                    trg_concent.Rows.Add(rowConc);
                }

            }
            #endregion
            #region "dosage"
            var flagDoseZero = true;
            var flagData = IsDoDosage;
            // Same rule as concentration: the dosage table is kept only when IsDoDosage is set,
            // all four lists are non-null, and they are neither all empty nor a single all-zero
            // point.
            if (Xdd != null && Ydd != null && Add != null && Dsg != null)
            {
                if (IsDoDosage)
                {
                    flagDoseZero = (Xdd.Count == 0 && Ydd.Count == 0 && Add.Count == 0 && ((Dsg != null) && (Dsg.Count == 0))) ||
                    (Xdd.Count == 1 && Xdd[0].SiVal == 0 && Ydd[0].SiVal == 0 && Add[0].SiVal == 0 && Dsg[0] == 0);
                }
            }
            if (flagDoseZero)
            {
                mySection.Blocks.Remove(mySection.FindName("table_dosage") as Block);
            }
            else
            {
                var ele = XamlHelper.GetElementByName<TableRowGroup>(mySection, "CalDosage");
                TableRowGroup trg_dosage
                    = XamlHelper.GetElementByName<TableRowGroup>(mySection, "trg_dosage");
                var rowSaveDosage = XamlWriter.Save(trg_dosage.Rows[0]);
                trg_dosage.Rows.Clear();
                // Ydd, Add and Dsg are read at Xdd's positions, with lengths and areas converted
                // from SI by UnitTool.
                for (int i = 0; i < Xdd.Count; i++)
                {
                    var rowDose = (TableRow)XamlReader.Parse(rowSaveDosage);
                    var dictValues = new Dictionary<string, string>();
                    dictValues.Add("@Xdd", UnitTool.ToLen(Xdd[i].SiVal).ToString("#,0.00"));
                    dictValues.Add("@Ydd", UnitTool.ToLen(Ydd[i].SiVal).ToString("#,0.00"));
                    dictValues.Add("@Add", UnitTool.ToArea(Add[i].SiVal).ToString("#,0.00"));
                    dictValues.Add("@Dsg", Dsg[i].ToString("#,0.00"));
                    ObjectHelper.WireDict(rowDose, dictValues);
                    trg_dosage.Rows.Add(rowDose);
                }
            }

            #endregion
            #region "impacts"
            var flagProZ = true;
            // The probit table is kept only when IsDoProbit is set, all five lists are non-null,
            // and they are neither all empty nor a single point that is zero in every list.
            if (IsDoProbit && Xdp != null && Ydp != null && Adp != null && Fatp != null && DsgPro != null)
            {
                if (IsDoProbit)
                {
                    flagProZ = (Xdp.Count == 0 && Ydp.Count == 0 && Adp.Count == 0 && Fatp.Count == 0 && DsgPro.Count == 0) ||
                    (Xdp.Count == 1 && Xdp[0].SiVal == 0 && Ydp[0].SiVal == 0 && Adp[0].SiVal == 0 && Fatp[0] == 0 && DsgPro[0] == 0);
                }
            }
            if (flagProZ)
            {
                mySection.Blocks.Remove(mySection.FindName("table_probit") as Block);
            }
            else
            {
                var ele = XamlHelper.GetElementByName<TableRowGroup>(mySection, "CalSpecFatality");
                TableRowGroup trg_specFatality
                    = XamlHelper.GetElementByName<TableRowGroup>(mySection, "trg_specFatality");
                var rowSaveSpecFatality = XamlWriter.Save(trg_specFatality.Rows[0]);
                trg_specFatality.Rows.Clear();
                for (int i = 0; i < Xdp.Count; i++)
                {
                    var rowSpecFat = (TableRow)XamlReader.Parse(rowSaveSpecFatality);
                    var dictValues = new Dictionary<string, string>();
                    dictValues.Add("@Xdp", UnitTool.ToLen(Xdp[i].SiVal).ToString("#,0.00"));
                    dictValues.Add("@Ydp", UnitTool.ToLen(Ydp[i].SiVal).ToString("#,0.00"));
                    dictValues.Add("@Adp", UnitTool.ToArea(Adp[i].SiVal).ToString("#,0.00"));
                    // The fraction is scaled to a percentage without grouping: 0.125 becomes
                    // "12.50".
                    dictValues.Add("@Fatp", (Fatp[i] * 100).ToString("0.00"));
                    dictValues.Add("@DsgPro", DsgPro[i].ToString("#,0.00"));
                    ObjectHelper.WireDict(rowSpecFat, dictValues);
                    trg_specFatality.Rows.Add(rowSpecFat);
                }
            }
            #endregion
            #region "Optimal"
            var flagOptZ = true;
            // The optimal table follows the same keep-or-remove rule, gated by IsDoOptimal over
            // the five igpop lists.
            if (Xc != null && Yc != null && Adc != null && FatXc != null && DsgXc != null)
            {
                if (IsDoOptimal)
                {
                    flagOptZ = (Xc.Count == 0 && Yc.Count == 0 && Adc.Count == 0 && ((FatXc != null) && (FatXc.Count == 0)) && ((DsgXc != null) && (DsgXc.Count == 0))) ||
                        (Xc.Count == 1 && Xc[0].SiVal == 0 && Yc[0].SiVal == 0 && Adc[0].SiVal == 0 && FatXc[0] == 0 && DsgXc[0] == 0);
                }
            }
            if (flagOptZ)
            {
                mySection.Blocks.Remove(mySection.FindName("table_optimal") as Block);
            }
            else
            {
                var ele = XamlHelper.GetElementByName<TableRowGroup>(mySection, "CalOptFatality");
                TableRowGroup trg_optFatality
                    = XamlHelper.GetElementByName<TableRowGroup>(mySection, "trg_optFatality");
                var rowSaveOptFatality = XamlWriter.Save(trg_optFatality.Rows[0]);
                trg_optFatality.Rows.Clear();
                for (int i = 0; i < Xc.Count; i++)
                {
                    var rowOpt = (TableRow)XamlReader.Parse(rowSaveOptFatality);
                    var dictValues = new Dictionary<string, string>();
                    dictValues.Add("@Xc", UnitTool.ToLen(Xc[i].SiVal).ToString("#,0.00"));
                    dictValues.Add("@Yc", UnitTool.ToLen(Yc[i].SiVal).ToString("#,0.00"));
                    dictValues.Add("@Adc", UnitTool.ToArea(Adc[i].SiVal).ToString("#,0.00"));
                    // Same percentage scaling as the probit table: a FatXc of 0.5 prints as
                    // "50.00".
                    dictValues.Add("@FatXc", (FatXc[i]*100).ToString("0.00"));
                    dictValues.Add("@DsgXc", DsgXc[i].ToString("#,0.00"));
                    ObjectHelper.WireDict(rowOpt, dictValues);
                    trg_optFatality.Rows.Add(rowOpt);
                }
            }
            #endregion


            // Wire mixture material to table - replace names.
            var section = sec;
            // The mixture rows are filled through SectionHelpers with this object's name, the
            // "igp" tag and molefrac.
            SectionHelpers.WireMixture(section, this.Name, "igp", this.molefrac);
            #region "Escaping"
            // Ho, SrcH, ti, tf and ts must all be non-null here. Each SI value is converted to the
            // current unit system by ToLen or ToTime, then formatted by ToRateString.
            var dictCalc = new Dictionary<string, string>();
            dictCalc.Add("@Ho", Ho.SiVal.ToLen().ToRateString());
            dictCalc.Add("@SrcH", SrcH.SiVal.ToLen().ToRateString());
            dictCalc.Add("@ti", ti.SiVal.ToTime().ToRateString());
            dictCalc.Add("@tf", tf.SiVal.ToTime().ToRateString());
            dictCalc.Add("@ts", ts.SiVal.ToTime().ToRateString());
            // Runs last, after all tables are built or removed, so the remaining placeholders in
            // the finished section are filled from this dictionary and this object.
            ObjectHelper.WireDictObject(section, dictCalc, this);
            #endregion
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

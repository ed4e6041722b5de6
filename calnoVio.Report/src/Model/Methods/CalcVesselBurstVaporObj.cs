/*
 * Fills a report section from calculation values held on this object: scalar inputs and outputs
 * become text placeholders, and list results become repeated table rows. WireSection does all the
 * work in one pass. It switches unit handling to the "hazards" system, converts each SI value with
 * UnitTool, formats it, and replaces @-named placeholders through ObjectHelper.WireDict. For each
 * named table, it saves the first row of a template row group as XAML and clears the group. It
 * then either removes the enclosing group, when a list is null or the lists hold only a zero row,
 * or clones the template once per list index. The lists within one table are parallel, and
 * composition rows come from db keys built from this object's Name.
 */
using calnoVio.ioUnit;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.Report.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;

namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// Each tagged property is paired with a key through its Sc, ScVal, ScQuantity, ScQuantityList
    /// or ScDivQuantity attribute. Keys set with IsFull = true are scenario.catfv paths; the others
    /// are shorter names such as g0, Xs or infra.pr. Scalar quantities that WireSection reads must
    /// be non-null before it runs, because their SiVal is read without a check. List properties are
    /// checked for null there instead.
    /// </summary>
    public class CalcVesselBurstVaporObj : SimpleCalcObject
    {
        /// <summary>
        /// This one value is returned by theUnitSystem and assigned to both UnitManager and
        /// UnitTool in WireSection. Changing it changes both the reported system and the one used
        /// to convert every displayed number.
        /// </summary>
        private const string modelUnitSystem = "hazards";

        /// <summary>
        /// The name is passed to the base. WireSection later reads it back as Name to build db keys
        /// such as {Name}.scenario.catfv.o.cid.
        /// </summary>
        public CalcVesselBurstVaporObj(string name)
            : base(name)
        {

        }

        /// <summary>
        /// Returns the fixed key "scenario.tkop" for this type; it does not depend on the instance
        /// name.
        /// </summary>
        public override string Key
        {
            get { return "scenario.tkop"; }
        }


        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        /// <summary>
        /// The section passed to WireSection must define every row group it looks up by name
        /// (CalDistance, trg_distance, mixtureComp and the rest). Each template group needs at
        /// least one row, because Rows[0] is read without a check.
        /// </summary>
        public override string GetDocName()
        {
            return "CalcVesselBurstVaporSection";
        }

        public List<double> mfrac { get; set; }

        /// <summary>
        /// Per-component values for the composition table. Row i multiplies Val (the value as
        /// stored, not SiVal) by catfv_Mw[i].SiVal. WireSection reads Count on this list and the
        /// four vap/liq lists without a null check, so they must exist whenever db returns a
        /// composition list.
        /// </summary>
        [ScQuantityList("scenario.catfv.i.mole", IsFull = true, UnitType = UnitConverter.MASS)]
        public List<Quantity> catfv_moles { get; set; }

        /// <summary>
        /// Vapor and liquid lists for the o.1 and o.2 outputs, used the same way as catfv_moles. A
        /// list shorter than the composition shows "0.00" for the rows it lacks.
        /// </summary>
        [ScQuantityList("scenario.catfv.o.1.Vap", IsFull = true, UnitType = UnitConverter.MASS)]
        public List<Quantity> catfv_vap1 { get; set; }
        [ScQuantityList("scenario.catfv.o.1.Liq", IsFull = true, UnitType = UnitConverter.MASS)]
        public List<Quantity> catfv_liq1 { get; set; }
        [ScQuantityList("scenario.catfv.o.2.Vap", IsFull = true, UnitType = UnitConverter.MASS)]
        public List<Quantity> catfv_vap2 { get; set; }
        [ScQuantityList("scenario.catfv.o.2.Liq", IsFull = true, UnitType = UnitConverter.MASS)]
        public List<Quantity> catfv_liq2 { get; set; }

        /// <summary>
        /// Indexed at position i whenever any of the five amount lists has an entry at i, with no
        /// length check of its own. It must therefore be at least as long as the longest of those
        /// lists, up to the composition count.
        /// </summary>
        [ScQuantityList("scenario.catfv.o.mw", IsFull = true, UnitType = UnitConverter.MASS)]
        public List<Quantity> catfv_Mw { get; set; }

        [ScQuantity("scenario.catfv.i.To", IsFull = true, UnitType = UnitConverter.TEMP)]
        public Quantity catfv_To { get; set; }


        /// <summary>
        /// Flagged IsAbsolutePressure in its attribute; WireSection passes its SiVal straight to
        /// UnitTool.ToP.
        /// </summary>
        [ScQuantity("scenario.catfv.i.Po", IsFull = true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public Quantity catfv_Po { get; set; }


        [ScQuantity("scenario.catfv.i.Mo", IsFull = true, UnitType = UnitConverter.MASS)]
        public Quantity catfv_Mo { get; set; }



        [ScQuantity("scenario.catfv.i.No", IsFull = true, UnitType = UnitConverter.MASS)]
        public Quantity catfv_No { get; set; }

        [ScQuantity("scenario.catfv.i.Vvol", IsFull = true, UnitType = UnitConverter.MASS)]
        public Quantity catfv_Vo { get; set; }
        /// <summary>
        /// Short-keyed scalars bound through ScVal with a "#,0.00" format. WireSection does not add
        /// them to its placeholder dictionary.
        /// </summary>
        [ScVal("g0", true, Format = "#,0.00")]
        public double gam0 { get; set; }

        [ScVal("g1", true, Format = "#,0.00")]
        public double gam1 { get; set; }
        [ScVal("Ta", false, Format = "#,0.00")]
        public double T_ambient { get; set; }
        [ScVal("Pa", false, Format = "#,0.00")]
        public double P_ambient { get; set; }

        [ScVal("T", false, Format = "#,0.00")]
        public double temp { get; set; }
        [ScVal("P", false, Format = "#,0.00")]
        public double pres { get; set; }

        [ScVal("tr", true, Format = "#,0.00")]
        public double tr { get; set; }

        [ScQuantity("pr", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true, Format = "#,0.00")]
        public Quantity pr { get; set; }
        [ScQuantity("a0", true, Format = "#,0.00", UnitType = UnitConverter.VELOCITY)]
        public Quantity a0 { get; set; }
       
        [ScVal("pso", true, Format = "#,0.00")]
        public double pso { get; set; }

        /// <summary>
        /// Parallel lists for the fence-overpressure table. Xs sets the row count, and Ys, Rs, Opc,
        /// ips, tds and the six damage lists are read at the same index, so each needs at least
        /// Xs.Count entries.
        /// </summary>
        [ScQuantityList("Xs", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Xs { get; set; }
        [ScQuantityList("Ys", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Ys { get; set; }
        [ScQuantityList("Rs", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Rs { get; set; }
        [ScQuantityList("Is", true, IsAbsolutePressure = true, UnitType = UnitConverter.PRES)]
        public List<Quantity> ips { get; set; }
        [ScQuantityList("Opc", true, IsAbsolutePressure = true, UnitType = UnitConverter.PRES)]
        public List<Quantity> Opc { get; set; }
        /// <summary>
        /// Values are multiplied by 1000 when shown: a stored 0.0125 is printed as 12.500.
        /// </summary>
        [Sc("ts", true, true)]
        public List<double> tds { get; set; }

        [Sc("Glasss", true, true)]
        public List<double> Glasss { get; set; }

        [Sc("Structs", true, true)]
        public List<double> Structs { get; set; }

        [Sc("Ears", true, true)]
        public List<double> Ears { get; set; }

        [Sc("Lungs", true, true)]
        public List<double> Lungs { get; set; }

        [Sc("Impacts", true, true)]
        public List<double> Impacts { get; set; }

        [Sc("Bodys", true, true)]
        public List<double> Bodys { get; set; }

        /// <summary>
        /// Parallel lists for the distance table. Xc sets the row count, and Ac, Ops, ipc, tdc and
        /// the six damage lists are read at every index below it.
        /// </summary>
        [ScQuantityList("Xc", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Xc { get; set; }
        [ScQuantityList("Ac", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Ac { get; set; }
        /// <summary>
        /// Besides filling a column, the first entry decides whether the distance table appears at
        /// all. A non-positive Ops[0].SiVal removes the table even when other rows carry data.
        /// </summary>
        [ScQuantityList("Ops", true, IsAbsolutePressure = true, UnitType = UnitConverter.PRES)]
        public List<Quantity> Ops { get; set; }
        [ScQuantityList("Ic", true, IsAbsolutePressure = true, UnitType = UnitConverter.PRES)]
        public List<Quantity> ipc { get; set; }
        [Sc("tc", true, true)]
        public List<double> tdc { get; set; }

        [Sc("Glassd", true, true)]
        public List<double> Glassd { get; set; }

        [Sc("Structd", true, true)]
        public List<double> Structd { get; set; }

        [Sc("Eard", true, true)]
        public List<double> Eard { get; set; }

        [Sc("Lungd", true, true)]
        public List<double> Lungd { get; set; }

        [Sc("Impactd", true, true)]
        public List<double> Impactd { get; set; }

        [Sc("Bodyd", true, true)]
        public List<double> Bodyd { get; set; }

        /// <summary>
        /// Row count for the user-defined structure table; GlassX to BodyX are read at each of its
        /// indices. PRs values are printed as plain numbers, without unit conversion.
        /// </summary>
        [Sc("PRs", true, true)]
        public List<double> PRs { get; set; }

        [ScQuantityList("GlassX", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> GlassX { get; set; }

        [ScQuantityList("StructX", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> StructX { get; set; }

        [ScQuantityList("EarX", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> EarX { get; set; }

        [ScQuantityList("LungX", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> LungX { get; set; }

        [ScQuantityList("ImpactX", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> ImpactX { get; set; }

        [ScQuantityList("BodyX", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> BodyX { get; set; }

        /// <summary>
        /// Row count for both structure tables, radial distance and overpressure, each filled in a
        /// detonation part and a deflagration part. Every CCPS, tnoa and CIA list is read at each
        /// index below this count.
        /// </summary>
        [Sc("infra.pr", true, true)]
        public List<double> structural_damage_PR { get; set; }

        /// <summary>
        /// Distances for the detonation rows, which fill trg_radialDistanceStru1, one list per
        /// column.
        /// </summary>
        [ScQuantityList("infra.ccpsa.xc", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> structural_damage_CCPSA_Xc { get; set; }

        [ScQuantityList("infra.ccpsb.xc", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> structural_damage_CCPSB_Xc { get; set; }

        [ScQuantityList("infra.ccpsc.xc", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> structural_damage_CCPSC_Xc { get; set; }

        [ScQuantityList("infra.ccpsd.xc", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> structural_damage_CCPSD_Xc { get; set; }

        [ScQuantityList("infra.ccpse.xc", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> structural_damage_CCPSE_Xc { get; set; }

        [ScQuantityList("infra.ccpsf.xc", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> structural_damage_CCPSF_Xc { get; set; }

        [ScQuantityList("infra.tnoa.xc", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> structural_damage_tnoa_X { get; set; }

        /// <summary>
        /// Distances for the deflagration rows, which fill trg_radialDistanceStru2.
        /// </summary>
        [ScQuantityList("infra.cia1.xc", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> structural_damage_CIA1_Xc { get; set; }

        [ScQuantityList("infra.cia2.xc", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> structural_damage_CIA2_Xc { get; set; }

        [ScQuantityList("infra.cia3.xc", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> structural_damage_CIA3_Xc { get; set; }

        [ScQuantityList("infra.cia4.xc", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> structural_damage_CIA4_Xc { get; set; }

        /// <summary>
        /// Overpressures for the detonation rows of the overpressure structure table. Each CCPSA to
        /// CCPSF entry gets the UnitIndex 13 handling on its own.
        /// </summary>
        [ScQuantityList("infra.ccpsa.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_CCPSA_Opc { get; set; }

        [ScQuantityList("infra.ccpsb.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_CCPSB_Opc { get; set; }

        [ScQuantityList("infra.ccpsc.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_CCPSC_Opc { get; set; }

        [ScQuantityList("infra.ccpsd.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_CCPSD_Opc { get; set; }

        [ScQuantityList("infra.ccpse.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_CCPSE_Opc { get; set; }

        [ScQuantityList("infra.ccpsf.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_CCPSF_Opc { get; set; }

        /// <summary>
        /// Unlike the CCPS lists, the tnoa and CIA overpressures are always converted from SiVal,
        /// whatever their UnitIndex.
        /// </summary>
        [ScQuantityList("infra.tnoa.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_tnoa_Opc { get; set; }

        [ScQuantityList("infra.cia1.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_CIA1_Opc { get; set; }

        [ScQuantityList("infra.cia2.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_CIA2_Opc { get; set; }

        [ScQuantityList("infra.cia3.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_CIA3_Opc { get; set; }

        [ScQuantityList("infra.cia4.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_CIA4_Opc { get; set; }

        /// <summary>
        /// Scalar outputs, each converted and written to the @ placeholder of the same name in
        /// WireSection; none may be null there.
        /// </summary>
        [ScQuantity("scenario.catfv.o.Ts", IsFull = true, UnitType = UnitConverter.TEMP)]
        public Quantity catfv_Ts { get; set; }

        [ScQuantity("scenario.catfv.o.Tdew", IsFull = true, UnitType = UnitConverter.TEMP)]
        public Quantity catfv_Tdew { get; set; }

        [ScQuantity("scenario.catfv.o.TdewH2o", IsFull = true, UnitType = UnitConverter.TEMP)]
        public Quantity catfv_Tdew_h2o { get; set; }

        /// <summary>
        /// DivQuantity values; WireSection takes their SiVal and converts it with ToEnergyPerMass.
        /// </summary>
        [ScDivQuantity("scenario.catfv.o.Wk", IsFull = true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.MASS)]
        public DivQuantity catfv_Work { get; set; }

        [ScDivQuantity("scenario.catfv.o.Ae", IsFull = true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.MASS)]
        public DivQuantity catfv_AE { get; set; }

        [ScQuantity("scenario.catfv.o.uo", IsFull = true, UnitType = UnitConverter.VELOCITY)]
        public Quantity catfv_uo { get; set; }

        [ScQuantity("scenario.catfv.o.Tf", IsFull = true, UnitType = UnitConverter.TEMP)]
        public Quantity catfv_Tf { get; set; }

        [ScQuantity("scenario.catfv.o.Na", IsFull = true, UnitType = UnitConverter.MASS)]
        public Quantity catfv_Na { get; set; }

        [ScQuantity("scenario.catfv.o.Nh2o", IsFull = true, UnitType = UnitConverter.MASS)]
        public Quantity catfv_N_h2o { get; set; }

        /// <summary>
        /// Plain double bound by ScVal; it is not placed in the placeholder dictionary.
        /// </summary>
        [ScVal("scenario.catfv.i.Co", IsFull = true)]
        public double catfv_Co { get; set; }

        [ScQuantity("scenario.catfv.o.TimeUFL", IsFull = true, UnitType = UnitConverter.TIME)]
        public Quantity catfv_TimeUFL { get; set; }

        [ScQuantity("scenario.catfv.o.TimeLFL", IsFull = true, UnitType = UnitConverter.TIME)]
        public Quantity catfv_TimeLFL { get; set; }

        [ScQuantity("scenario.catfv.o.MaxTime", IsFull = true, UnitType = UnitConverter.TIME)]
        public Quantity catfv_MaxTime { get; set; }

        [ScQuantity("scenario.catfv.o.MaxMexp", IsFull = true, UnitType = UnitConverter.MASS)]
        public Quantity catfv_MaxMexp { get; set; }


        /// <summary>
        /// Fills the section in a fixed order: scalar placeholders, then the distance, fence,
        /// user-defined and two structure tables, then composition rows, then WireObject. Each
        /// table block saves its template row before clearing the group. Removals go through
        /// thetable.RowGroups, so the Cal* groups must be row groups of that table. The unit system
        /// is switched on the shared UnitManager instance before any conversion and is not restored
        /// afterwards, so it stays in force for whatever runs next.
        /// </summary>
        public override void WireSection(Section sec)
        {
            //戦略的に単位を変える必要がある
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            // UnitTool has its own UnitSystem setting, assigned here alongside UnitManager's, and
            // every conversion below is a UnitTool call.
            UnitTool.UnitSystem = modelUnitSystem;



            // Keys are @-prefixed placeholder names handed to ObjectHelper.WireDict. Each value is
            // the SI number converted to the active system and formatted with "#,0.000"; for
            // example, 1234.5 becomes "1,234.500" under a culture that groups with commas.
            // Dictionary.Add throws on a duplicate key, so each placeholder may be added only
            // once.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("@catfv_To", UnitTool.ToTemp(catfv_To.SiVal).ToString("#,0.000"));
            dict.Add("@catfv_Po", UnitTool.ToP(catfv_Po.SiVal).ToString("#,0.000"));

            dict.Add("@catfv_Mo", UnitTool.ToMass(catfv_Mo.SiVal).ToString("#,0.000"));
            dict.Add("@catfv_No", UnitTool.ToMass(catfv_No.SiVal).ToString("#,0.000"));

            dict.Add("@catfv_Vo", UnitTool.ToVol(catfv_Vo.SiVal).ToString("#,0.000"));
            dict.Add("@a0", UnitTool.ToVelocity(a0.SiVal).ToString("#,0.000"));

            dict.Add("@catfv_Ts", UnitTool.ToTemp(catfv_Ts.SiVal).ToString("#,0.000"));
            dict.Add("@catfv_Tdew", UnitTool.ToTemp(catfv_Tdew.SiVal).ToString("#,0.000"));
            dict.Add("@catfv_Tdew_h2o", UnitTool.ToTemp(catfv_Tdew_h2o.SiVal).ToString("#,0.000"));

            dict.Add("@catfv_Work", UnitTool.ToEnergyPerMass(catfv_Work.SiVal).ToString("#,0.000"));
            dict.Add("@catfv_AE", UnitTool.ToEnergyPerMass(catfv_AE.SiVal).ToString("#,0.000"));
            dict.Add("@catfv_uo", UnitTool.ToVelocity(catfv_uo.SiVal).ToString("#,0.000"));

            dict.Add("@catfv_Tf", UnitTool.ToTemp(catfv_Tf.SiVal).ToString("#,0.000"));
            dict.Add("@catfv_Na", UnitTool.ToMass(catfv_Na.SiVal).ToString("#,0.000"));
            dict.Add("@catfv_N_h2o", UnitTool.ToMass(catfv_N_h2o.SiVal).ToString("#,0.000"));

            dict.Add("@catfv_TimeUFL", UnitTool.ToTime(catfv_TimeUFL.SiVal).ToString("#,0.000"));
            dict.Add("@catfv_TimeLFL", UnitTool.ToTime(catfv_TimeLFL.SiVal).ToString("#,0.000"));
            dict.Add("@catfv_MaxTime", UnitTool.ToTime(catfv_MaxTime.SiVal).ToString("#,0.000"));
            dict.Add("@catfv_MaxMexp", UnitTool.ToMass(catfv_MaxMexp.SiVal).ToString("#,0.000"));
            //overpressure table
            ObjectHelper.WireDict(sec, dict);

            // The table holding every removable row group is taken to be the block right after the
            // section's first block. If that block is not a Table, thetable is null and the first
            // Remove call below throws NullReferenceException.
            Table thetable = sec.Blocks.FirstBlock.NextBlock as Table;

            // trgdis is the enclosing group removed when there is no distance data; trg_distance
            // holds the template row that gets cloned.
            TableRowGroup trgdis = XamlHelper.GetElementByName<TableRowGroup>(sec, "CalDistance")
                ;
            TableRowGroup row_distance = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_distance");
            // The first row is serialized before Rows.Clear so it can be rebuilt once per data
            // row. A WPF element can have only one parent, so each added row must be its own
            // parsed copy rather than the same instance added repeatedly.
            string xaml011 = XamlWriter.Save(row_distance.Rows[0]);
            row_distance.Rows.Clear();
            // Starts as true, so that a null list in the check below leaves the table marked empty
            // and it is removed.
            bool empty = true;
            if (Xc != null && Ac!=null && Ops!=null && ipc!=null && tdc!=null && Glassd !=null && Structd !=null && Eard !=null&& Lungd!=null && Impactd != null && Bodyd !=null)
            {
                // Because && binds tighter than ||, this is true in two cases. The first is when
                // every list is empty. The second is when Xc has exactly one entry and the first
                // entries of Ac, Ops, ipc, tdc and the damage lists are all zero; Xc[0] itself is
                // not compared. For example, Xc.Count 1 with all those entries at 0 gives true,
                // while Xc.Count 2 gives false whatever the values.
                empty = (Xc.Count == 0) && (Ac.Count == 0) && (Ops.Count == 0) && (ipc.Count == 0) &&(tdc.Count == 0)
                    &&(Glassd.Count == 0)&& (Structd.Count == 0)&& (Eard.Count == 0)&& (Lungd.Count == 0)&&(Impactd.Count == 0)&&(Bodyd.Count == 0)
                    ||(Xc.Count == 1) && (Ac[0].SiVal == 0) && (Ops[0].SiVal == 0) && (ipc[0].SiVal == 0)&&(tdc[0] == 0)
                    &&(Glassd[0] == 0) && (Structd[0] == 0) && (Eard[0] == 0) && (Lungd[0] == 0) && (Impactd[0] == 0)&&(Bodyd[0] == 0);
            }
            // The short-circuit order matters: Ops[0] is read only when the lists are not empty. A
            // first overpressure at or below zero hides the whole distance table, even if later
            // rows carry values.
            if (empty || Ops[0].SiVal<=0)
            {
                thetable.RowGroups.Remove(trgdis);

            }
            else
            {
                // Xc.Count decides how many rows are produced; each i also indexes Ac, Ops, ipc,
                // tdc and the six damage lists.
                for (int i = 0; i < Xc.Count; i++)
                {
                    // Each pass parses a fresh copy of the saved template.
                    TableRow newTr = XamlReader.Parse(xaml011) as TableRow;
                    Dictionary<string, string> dict1 = new Dictionary<string, string>();
                    dict1.Add("@Xc", UnitTool.ToLen(Xc[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@Ac", UnitTool.ToArea(Ac[i].SiVal).ToString("#,0.000"));
                    // When the stored unit index is 13, the displayed pressure is built from the
                    // raw Val passed through PsigToPsia and then ToP. Any other index uses SiVal
                    // directly. The test is made per entry, so rows of one list may take different
                    // paths.
                    if (Ops[i].UnitIndex == 13 )
                    {
                        double polPsig = UnitTool.PsigToPsia(Ops[i].Val);
                        dict1.Add("@Ops", UnitTool.ToP(polPsig).ToString("#,0.000"));
                    }
                    else
                    {
                        dict1.Add("@Ops", UnitTool.ToP(Ops[i].SiVal).ToString("#,0.000"));
                    }
                    if (ipc[i].UnitIndex == 13)
                    {
                        double polPsig1 = UnitTool.PsigToPsia(ipc[i].Val);
                        dict1.Add("@ipc", UnitTool.ToP(polPsig1).ToString("#,0.000"));
                    }
                    else
                    {
                        dict1.Add("@ipc", UnitTool.ToP(ipc[i].SiVal).ToString("#,0.000"));
                    }
                    // Multiplied by 1000 before formatting: a stored 0.025 is shown as 25.000.
                    dict1.Add("@tdc", (tdc[i] * 1000).ToString("#,0.000"));
                    // Damage values are printed as stored, without unit conversion.
                    dict1.Add("@Glassd", (Glassd[i]).ToString("#,0.000"));
                    dict1.Add("@Structd", (Structd[i]).ToString("#,0.000"));
                    dict1.Add("@Eard", (Eard[i]).ToString("#,0.000"));
                    dict1.Add("@Lungd", (Lungd[i]).ToString("#,0.000"));
                    dict1.Add("@Impactd", (Impactd[i]).ToString("#,0.000"));
                    dict1.Add("@Bodyd", (Bodyd[i]).ToString("#,0.000"));
                    
                    // Placeholders are filled on the detached row before it is appended, so rows
                    // appear in list order.
                    ObjectHelper.WireDict(newTr, dict1);
                    row_distance.Rows.Add(newTr);
                }
            }

            TableRowGroup trgFenceOverpres = XamlHelper.GetElementByName<TableRowGroup>(sec, "CalFenceOverpres")
                ;
            //overpressure from the vessel 
            TableRowGroup row_fenceOverpres = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_fenceOverpres");
            string xaml01 = XamlWriter.Save(row_fenceOverpres.Rows[0]);
            row_fenceOverpres.Rows.Clear();
            bool empty1 = true;
            // Uses the same null-then-empty pattern as the distance table, over the twelve fence
            // lists.
            if (Xs != null && Ys != null&& Rs!=null && Opc!=null && ips!=null && tds!=null && Glasss !=null && Structs !=null && Ears !=null&& Lungs!=null && Impacts!=null && Bodys !=null )
            {
                // Unlike the distance check, the single-row case here also requires Xs[0] to be
                // zero. There is no extra test on the first overpressure, so rows are written
                // whenever this is false.
                empty1 = (Xs.Count == 0) && (Ys.Count == 0)&& (Rs.Count == 0)&& (Opc.Count == 0) && (ips.Count == 0) && (tds.Count == 0)
                    && (Glasss.Count == 0) && (Structs.Count == 0) && (Ears.Count == 0) && (Lungs.Count == 0) && (Impacts.Count == 0) && (Bodys.Count == 0)
                    || (Xs.Count == 1)&&(Xs[0].SiVal == 0) && (Ys[0].SiVal == 0)&&(Rs[0].SiVal == 0)&& (Opc[0].SiVal == 0) && (ips[0].SiVal == 0) && (tds[0] == 0)
                    && (Glasss[0] == 0) && (Structs[0] == 0) && (Ears[0] == 0) && (Lungs[0] == 0) && (Impacts[0] == 0) && (Bodys[0] == 0);
            }
            if (empty1)
            {
                thetable.RowGroups.Remove(trgFenceOverpres);

            }
            else
            {
                // Xs.Count sets the row count; Ys, Rs, Opc, ips, tds and the damage lists must
                // have at least that many entries.
                for (int i = 0; i < Xs.Count; i++)
                {
                    TableRow newTr = XamlReader.Parse(xaml01) as TableRow;
                    Dictionary<string, string> dict1 = new Dictionary<string, string>();
                    dict1.Add("@Xs", UnitTool.ToLen(Xs[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@Ys", UnitTool.ToLen(Ys[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@Rs", UnitTool.ToLen(Rs[i].SiVal).ToString("#,0.000"));
                    // Applies the same per-entry UnitIndex 13 rule as the distance table, first to
                    // Opc and then to ips.
                    if (Opc[i].UnitIndex==13)
                    {
                        double opcPsig = UnitTool.PsigToPsia(Opc[i].Val);
                        dict1.Add("@Opc", UnitTool.ToP(opcPsig).ToString("#,0.000"));
                    }
                    else
                    {
                        dict1.Add("@Opc", UnitTool.ToP(Opc[i].SiVal).ToString("#,0.000"));
                    }
                    if (ips[i].UnitIndex == 13)
                    {
                        double ipsPsig = UnitTool.PsigToPsia(ips[i].Val);
                        dict1.Add("@ips", UnitTool.ToP(ipsPsig).ToString("#,0.000"));
                    }
                    else
                    {
                        dict1.Add("@ips", UnitTool.ToP(ips[i].SiVal).ToString("#,0.000"));
                    }
                    // Scaled by 1000, as with tdc.
                    dict1.Add("@tds", (tds[i]*1000).ToString("#,0.000"));
                    dict1.Add("@Glasss", (Glasss[i]).ToString("#,0.000"));
                    dict1.Add("@Structs", (Structs[i]).ToString("#,0.000"));
                    dict1.Add("@Ears", (Ears[i]).ToString("#,0.000"));
                    dict1.Add("@Lungs", (Lungs[i]).ToString("#,0.000"));
                    dict1.Add("@Impacts", (Impacts[i]).ToString("#,0.000"));
                    dict1.Add("@Bodys", (Bodys[i]).ToString("#,0.000"));

                    ObjectHelper.WireDict(newTr, dict1);
                    row_fenceOverpres.Rows.Add(newTr);
                }
            }
            TableRowGroup trgRadialDistanceUser = XamlHelper.GetElementByName<TableRowGroup>(sec, "CalRadialDistanceUser")
                ;
            //user-defined structures 
            TableRowGroup row_radialDistanceUser = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_radialDistanceUser");
            string xaml02= XamlWriter.Save(row_radialDistanceUser.Rows[0]);
            row_radialDistanceUser.Rows.Clear();
            bool empty2 = true;
            // The user-defined table uses PRs for its row count and checks six distance lists.
            if (PRs!=null && GlassX != null && StructX != null && EarX !=null&& LungX!=null && ImpactX!=null && BodyX!=null )
            {
                // The single-row case tests PRs.Count but not PRs[0]; only the six distance values
                // must be zero for the table to be dropped.
                empty2 = (PRs.Count == 0) && (GlassX.Count == 0) && (StructX.Count == 0) && (EarX.Count == 0) && (LungX.Count == 0) && (ImpactX.Count == 0) && (BodyX.Count == 0)
                    || (PRs.Count == 1) &&(GlassX[0].SiVal == 0) && (StructX[0].SiVal == 0) && (EarX[0].SiVal == 0) && (LungX[0].SiVal == 0) && (ImpactX[0].SiVal == 0) && (BodyX[0].SiVal == 0); 
            }
            if (empty2)
            {
                thetable.RowGroups.Remove(trgRadialDistanceUser);

            }
            else
            {
                for (int i = 0; i < PRs.Count; i++)
                {
                    TableRow newTr = XamlReader.Parse(xaml02) as TableRow;
                    Dictionary<string, string> dict1 = new Dictionary<string, string>();
                    // PRs is printed directly, while the distance columns go through ToLen.
                    dict1.Add("@PRs", PRs[i].ToString("#,0.000"));
                    dict1.Add("@GlassX", UnitTool.ToLen(GlassX[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@StructX", UnitTool.ToLen(StructX[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@EarX", UnitTool.ToLen(EarX[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@LungX", UnitTool.ToLen(LungX[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@ImpactX", UnitTool.ToLen(ImpactX[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@BodyX", UnitTool.ToLen(BodyX[i].SiVal).ToString("#,0.000"));
                    ObjectHelper.WireDict(newTr, dict1);
                    row_radialDistanceUser.Rows.Add(newTr);
                }
            }
            // One enclosing group holds two row groups: stru1 for detonation and stru2 for
            // deflagration. Each part is checked separately, but either check finding no data
            // removes this shared group.
            TableRowGroup trgRadialDistanceStru = XamlHelper.GetElementByName<TableRowGroup>(sec, "CalRadialDistanceStru");
            //industrial structure estimates 
            //detonation
            TableRowGroup row_radialDistanceStru1 = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_radialDistanceStru1");
            TableRowGroup row_radialDistanceStru2 = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_radialDistanceStru2");
            // Both templates are saved before either group is cleared.
            string xaml03 = XamlWriter.Save(row_radialDistanceStru1.Rows[0]);
            string xaml04 = XamlWriter.Save(row_radialDistanceStru2.Rows[0]);
            row_radialDistanceStru1.Rows.Clear();
            row_radialDistanceStru2.Rows.Clear();
            bool empty3 = true;
            // The detonation check covers structural_damage_PR with the six CCPS lists and tnoa.
            // The same PR list also drives the deflagration rows below.
            if (structural_damage_PR != null && structural_damage_CCPSA_Xc != null && structural_damage_CCPSB_Xc!=null && structural_damage_CCPSC_Xc != null && structural_damage_CCPSD_Xc != null && structural_damage_CCPSE_Xc != null && structural_damage_CCPSF_Xc != null && structural_damage_tnoa_X !=null)
            {
                empty3 = (structural_damage_PR.Count == 0) && (structural_damage_CCPSA_Xc.Count == 0) && (structural_damage_CCPSB_Xc.Count == 0) && (structural_damage_CCPSC_Xc.Count == 0) && (structural_damage_CCPSD_Xc.Count == 0) && (structural_damage_CCPSE_Xc.Count == 0) && (structural_damage_CCPSF_Xc.Count == 0) && (structural_damage_tnoa_X.Count==0)
                    || (structural_damage_PR.Count == 1)&&(structural_damage_CCPSA_Xc[0].SiVal==0)&& (structural_damage_CCPSB_Xc[0].SiVal == 0) && (structural_damage_CCPSC_Xc[0].SiVal == 0) && (structural_damage_CCPSD_Xc[0].SiVal == 0) && (structural_damage_CCPSE_Xc[0].SiVal == 0) && (structural_damage_CCPSF_Xc[0].SiVal == 0)&&(structural_damage_tnoa_X[0].SiVal==0);
            }
            if (empty3)
            {
                thetable.RowGroups.Remove(trgRadialDistanceStru);

            }
            else
            {
                // Rows go to stru1 only. The loop runs over structural_damage_PR.Count and reads
                // every CCPS and tnoa list at each index.
                for (int i = 0; i < structural_damage_PR.Count;i++)
                {
                    TableRow newTr = XamlReader.Parse(xaml03) as TableRow;
                    Dictionary<string, string> dict1 = new Dictionary<string, string>();
                    dict1.Add("@structural_damage_PR", structural_damage_PR[i].ToString("#,0.000"));
                    dict1.Add("@structural_damage_CCPSA_Xc", UnitTool.ToLen(structural_damage_CCPSA_Xc[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@structural_damage_CCPSB_Xc", UnitTool.ToLen(structural_damage_CCPSB_Xc[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@structural_damage_CCPSC_Xc", UnitTool.ToLen(structural_damage_CCPSC_Xc[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@structural_damage_CCPSD_Xc", UnitTool.ToLen(structural_damage_CCPSD_Xc[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@structural_damage_CCPSE_Xc", UnitTool.ToLen(structural_damage_CCPSE_Xc[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@structural_damage_CCPSF_Xc", UnitTool.ToLen(structural_damage_CCPSF_Xc[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@structural_damage_tnoa_X", UnitTool.ToLen(structural_damage_tnoa_X[i].SiVal).ToString("#,0.000"));
                    
                    ObjectHelper.WireDict(newTr, dict1);
                    row_radialDistanceStru1.Rows.Add(newTr);
                }
            }
            //deflagration
            bool empty4 = true;
            // The deflagration check does not depend on the detonation one, so stru1 may already
            // be filled when this check decides to remove the shared group.
            if (structural_damage_PR != null&&structural_damage_CIA1_Xc !=null && structural_damage_CIA2_Xc!=null && structural_damage_CIA3_Xc != null && structural_damage_CIA4_Xc != null)
            {
                empty4 = (structural_damage_PR.Count == 0) && (structural_damage_CIA1_Xc.Count == 0) && (structural_damage_CIA2_Xc.Count == 0) && (structural_damage_CIA3_Xc.Count == 0) && (structural_damage_CIA4_Xc.Count == 0)
                    || (structural_damage_PR.Count == 1) && (structural_damage_CIA1_Xc[0].SiVal==0)&& (structural_damage_CIA2_Xc[0].SiVal == 0) && (structural_damage_CIA3_Xc[0].SiVal == 0) && (structural_damage_CIA4_Xc[0].SiVal == 0);
            }
            if (empty4)
            {
                // Removes the same group as the detonation branch, taking any detonation rows with
                // it.
                thetable.RowGroups.Remove(trgRadialDistanceStru);

            }
            else
            {
                for (int i = 0; i < structural_damage_PR.Count; i++)
                {
                    TableRow newTr = XamlReader.Parse(xaml04) as TableRow;
                    Dictionary<string, string> dict1 = new Dictionary<string, string>();
                    dict1.Add("@structural_damage_PR", structural_damage_PR[i].ToString("#,0.000"));
                    dict1.Add("@structural_damage_CIA1_Xc", UnitTool.ToLen(structural_damage_CIA1_Xc[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@structural_damage_CIA2_Xc", UnitTool.ToLen(structural_damage_CIA2_Xc[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@structural_damage_CIA3_Xc", UnitTool.ToLen(structural_damage_CIA3_Xc[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@structural_damage_CIA4_Xc", UnitTool.ToLen(structural_damage_CIA4_Xc[i].SiVal).ToString("#,0.000"));
                    ObjectHelper.WireDict(newTr, dict1);
                    row_radialDistanceStru2.Rows.Add(newTr);
                }
            }
            // Mirrors the radial-distance structure table, using overpressure lists: stru1 for
            // detonation, stru2 for deflagration, and a shared enclosing group removed when either
            // part has no data.
            TableRowGroup trgOverpresStru= XamlHelper.GetElementByName<TableRowGroup>(sec, "CalOverpresStru");
            //industrial structure estimates 
            //detonation
            TableRowGroup row_overpresStru1 = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_overpresStru1");
            TableRowGroup row_overpresStru2 = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_overpresStru2");
            string xaml05 = XamlWriter.Save(row_overpresStru1.Rows[0]);
            string xaml06 = XamlWriter.Save(row_overpresStru2.Rows[0]);
            row_overpresStru1.Rows.Clear();
            row_overpresStru2.Rows.Clear();
            bool empty5 = true;
            if (structural_damage_PR != null && structural_damage_CCPSA_Opc !=null && structural_damage_CCPSB_Opc!=null && structural_damage_CCPSC_Opc!=null && structural_damage_CCPSD_Opc != null && structural_damage_CCPSE_Opc != null && structural_damage_CCPSF_Opc!=null && structural_damage_tnoa_Opc!=null)
            {
                empty5 = (structural_damage_PR.Count == 0) && (structural_damage_CCPSA_Opc.Count == 0) && (structural_damage_CCPSB_Opc.Count == 0) && (structural_damage_CCPSC_Opc.Count == 0) && (structural_damage_CCPSD_Opc.Count == 0) && (structural_damage_CCPSE_Opc.Count == 0) && (structural_damage_CCPSF_Opc.Count == 0) && (structural_damage_tnoa_Opc.Count == 0)
                    || (structural_damage_PR.Count == 1) && (structural_damage_CCPSA_Opc[0].SiVal == 0) && (structural_damage_CCPSB_Opc[0].SiVal == 0) && (structural_damage_CCPSC_Opc[0].SiVal == 0)&& (structural_damage_CCPSD_Opc[0].SiVal == 0) && (structural_damage_CCPSE_Opc[0].SiVal == 0) && (structural_damage_CCPSF_Opc[0].SiVal == 0) && (structural_damage_tnoa_Opc[0].SiVal == 0);
            }
            if (empty5)
            {
                thetable.RowGroups.Remove(trgOverpresStru);

            }
            else
            {
                for (int i = 0; i < structural_damage_PR.Count; i++)
                {
                    TableRow newTr = XamlReader.Parse(xaml05) as TableRow;
                    Dictionary<string, string> dict1 = new Dictionary<string, string>();
                    dict1.Add("@structural_damage_PR", structural_damage_PR[i].ToString("#,0.000"));
                    // Each CCPS column applies the UnitIndex 13 rule to its own entry, so one row
                    // can mix the Val and SiVal paths across columns.
                    if (structural_damage_CCPSA_Opc[i].UnitIndex == 13)
                    {
                        double opcPsig = UnitTool.PsigToPsia(structural_damage_CCPSA_Opc[i].Val);
                        dict1.Add("@structural_damage_CCPSA_Opc", UnitTool.ToP(opcPsig).ToString("#,0.000"));
                    }
                    else
                    {
                        dict1.Add("@structural_damage_CCPSA_Opc", UnitTool.ToP(structural_damage_CCPSA_Opc[i].SiVal).ToString("#,0.000"));
                    }
                    if (structural_damage_CCPSB_Opc[i].UnitIndex == 13)
                    {
                        double opcPsig = UnitTool.PsigToPsia(structural_damage_CCPSB_Opc[i].Val);
                        dict1.Add("@structural_damage_CCPSB_Opc", UnitTool.ToP(opcPsig).ToString("#,0.000"));
                    }
                    else
                    {
                        dict1.Add("@structural_damage_CCPSB_Opc", UnitTool.ToP(structural_damage_CCPSB_Opc[i].SiVal).ToString("#,0.000"));
                    }
                    if (structural_damage_CCPSC_Opc[i].UnitIndex == 13)
                    {
                        double opcPsig = UnitTool.PsigToPsia(structural_damage_CCPSC_Opc[i].Val);
                        dict1.Add("@structural_damage_CCPSC_Opc", UnitTool.ToP(opcPsig).ToString("#,0.000"));
                    }
                    else
                    {
                        dict1.Add("@structural_damage_CCPSC_Opc", UnitTool.ToP(structural_damage_CCPSC_Opc[i].SiVal).ToString("#,0.000"));
                    }
                    if (structural_damage_CCPSD_Opc[i].UnitIndex == 13)
                    {
                        double opcPsig = UnitTool.PsigToPsia(structural_damage_CCPSD_Opc[i].Val);
                        dict1.Add("@structural_damage_CCPSD_Opc", UnitTool.ToP(opcPsig).ToString("#,0.000"));
                    }
                    else
                    {
                        dict1.Add("@structural_damage_CCPSD_Opc", UnitTool.ToP(structural_damage_CCPSD_Opc[i].SiVal).ToString("#,0.000"));
                    }
                    if (structural_damage_CCPSE_Opc[i].UnitIndex == 13)
                    {
                        double opcPsig = UnitTool.PsigToPsia(structural_damage_CCPSE_Opc[i].Val);
                        dict1.Add("@structural_damage_CCPSE_Opc", UnitTool.ToP(opcPsig).ToString("#,0.000"));
                    }
                    else
                    {
                        dict1.Add("@structural_damage_CCPSE_Opc", UnitTool.ToP(structural_damage_CCPSE_Opc[i].SiVal).ToString("#,0.000"));
                    }
                    if (structural_damage_CCPSF_Opc[i].UnitIndex == 13)
                    {
                        double opcPsig = UnitTool.PsigToPsia(structural_damage_CCPSF_Opc[i].Val);
                        dict1.Add("@structural_damage_CCPSF_Opc", UnitTool.ToP(opcPsig).ToString("#,0.000"));
                    }
                    else
                    {
                        dict1.Add("@structural_damage_CCPSF_Opc", UnitTool.ToP(structural_damage_CCPSF_Opc[i].SiVal).ToString("#,0.000"));
                    }
                    // tnoa uses SiVal with no unit-index test.
                    dict1.Add("@structural_damage_tnoa_Opc", UnitTool.ToP(structural_damage_tnoa_Opc[i].SiVal).ToString("#,0.000"));
                    ObjectHelper.WireDict(newTr, dict1);
                    row_overpresStru1.Rows.Add(newTr);
                }
            }
            //deflagration
            bool empty6 = true;
            // Removal here again targets the shared CalOverpresStru group.
            if (structural_damage_PR != null&& structural_damage_CIA1_Opc!=null && structural_damage_CIA2_Opc!=null && structural_damage_CIA3_Opc != null && structural_damage_CIA4_Opc != null)
            {
                empty6 = (structural_damage_PR.Count == 0) && (structural_damage_CIA1_Opc.Count == 0) && (structural_damage_CIA2_Opc.Count == 0) && (structural_damage_CIA3_Opc.Count == 0) && (structural_damage_CIA4_Opc.Count == 0)
                    || (structural_damage_PR.Count == 1) && (structural_damage_CIA1_Opc[0].SiVal == 0) && (structural_damage_CIA2_Opc[0].SiVal == 0) && (structural_damage_CIA3_Opc[0].SiVal == 0) && (structural_damage_CIA4_Opc[0].SiVal == 0);
            }
            if (empty6)
            {
                thetable.RowGroups.Remove(trgOverpresStru);

            }
            else
            {
                for (int i = 0; i < structural_damage_PR.Count; i++)
                {
                    TableRow newTr = XamlReader.Parse(xaml06) as TableRow;
                    Dictionary<string, string> dict1 = new Dictionary<string, string>();
                    dict1.Add("@structural_damage_PR", structural_damage_PR[i].ToString("#,0.000"));
                    // CIA overpressures are converted from SiVal only.
                    dict1.Add("@structural_damage_CIA1_Opc", UnitTool.ToP(structural_damage_CIA1_Opc[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@structural_damage_CIA2_Opc", UnitTool.ToP(structural_damage_CIA2_Opc[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@structural_damage_CIA3_Opc", UnitTool.ToP(structural_damage_CIA3_Opc[i].SiVal).ToString("#,0.000"));
                    dict1.Add("@structural_damage_CIA4_Opc", UnitTool.ToP(structural_damage_CIA4_Opc[i].SiVal).ToString("#,0.000"));
                    ObjectHelper.WireDict(newTr, dict1);
                    row_overpresStru2.Rows.Add(newTr);
                }
            }
            // The composition list comes from db under a key built from this object's Name. Only
            // its count is used, to set the number of rows; its elements are not read.
            var composition = db.GetList(string.Format("{0}.scenario.catfv.o.cid", Name));

            TableRowGroup mixtureComposition = XamlHelper.GetElementByName<TableRowGroup>(sec, "mixtureComp")
                ;
            TableRowGroup row_cat = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_mixtureComp");
            // The template is saved before the clear, as in the other tables.
            string xaml07 = XamlWriter.Save(row_cat.Rows[0]);

            row_cat.Rows.Clear();
            // A null composition leaves trg_mixtureComp with no rows, and nothing is removed from
            // the table in that case.
            if (composition!=null)
            {
                // Count() is the LINQ extension and sits in the loop condition, so it runs on
                // every pass.
                for (int i = 0; i < composition.Count(); i++)
                {
                    // Each row's label is read from db at {Name}.scenario.catfv.o.name.{i}, with
                    // an empty string passed to GetDesc as the fallback.
                    string desc = db.GetDesc(string.Format("{0}.scenario.catfv.o.name.{1}", Name, i), "");
                    TableRow newTr = XamlReader.Parse(xaml07) as TableRow;
                    //mole
                    Dictionary<string, string> dict1 = new Dictionary<string, string>();

                    dict1.Add("@streamName", desc);

                    // Each amount list is guarded by its own length. An index past the end writes
                    // "0.00" instead of throwing, so these lists may be shorter than the
                    // composition.
                    if (catfv_moles.Count > i)
                    {
                        // The shown value is Val times catfv_Mw[i].SiVal, converted with ToMass
                        // and formatted with "#0.00" (no grouping). For example, Val 2 and SiVal
                        // 0.044 give 0.088 before conversion.
                        dict1.Add("@catfv_moles", UnitTool.ToMass(catfv_moles[i].Val * (catfv_Mw[i].SiVal)).ToString("#0.00"));
                    }
                    else
                    {
                        // The fallback text is fixed and does not follow the unit system.
                        dict1.Add("@catfv_moles", "0.00");
                    }
                    
                    if(catfv_vap1.Count > i)
                    {
                        dict1.Add("@catfv_vap1", UnitTool.ToMass(catfv_vap1[i].Val * (catfv_Mw[i].SiVal)).ToString("#0.00"));
                    }
                    else
                    {
                        dict1.Add("@catfv_vap1", "0.00");
                    }
                    if(catfv_liq1.Count > i)
                    {
                        dict1.Add("@catfv_liq1", UnitTool.ToMass(catfv_liq1[i].Val * (catfv_Mw[i].SiVal)).ToString("#0.00"));
                    }
                    else
                    {
                        dict1.Add("@catfv_liq1", "0.00");
                    }
                    if(catfv_vap2.Count > i)
                    {
                        dict1.Add("@catfv_vap2", UnitTool.ToMass(catfv_vap2[i].Val * (catfv_Mw[i].SiVal)).ToString("#0.00"));
                    }
                    else
                    {
                        dict1.Add("@catfv_vap2", "0.00");
                    }
                    if(catfv_liq2.Count > i)
                    {
                        dict1.Add("@catfv_liq2", UnitTool.ToMass(catfv_liq2[i].Val * (catfv_Mw[i].SiVal)).ToString("#0.00"));
                    }
                    else
                    {
                        dict1.Add("@catfv_liq2", "0.00");
                    }

                    ObjectHelper.WireDict(newTr, dict1);
                    row_cat.Rows.Add(newTr);
                }
            }

            // Runs after every table row is in place, so the section it receives already holds the
            // final cloned rows.
            ObjectHelper.WireObject(sec, this);
        }

        /// <summary>
        /// Adds nothing to dict, so this object contributes no page values.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
    }
}

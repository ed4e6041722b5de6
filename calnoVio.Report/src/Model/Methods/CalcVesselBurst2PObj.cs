/*
 * Builds one WPF flow-document report section for a vessel scenario with liquid and vapor phases.
 * Properties tagged with Sc* attributes carry the scenario's inputs and results, and AfterRead
 * combines the liquid and vapor totals into display strings. WireSection first fixes the "hazards"
 * unit system and hands scalar values as "@"-prefixed tokens to WireDict. It then rewrites four
 * option paragraphs whose flags are false. For each results table it either removes the row group
 * from the conclusion table or clones a template row once per list entry, and it fills a component
 * mixture table inside a try block before calling WireObject last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.ScObj.Attributes;
using calnoVio.Report.Tools;
using calnoVio.Report.Model.Methods;
using calnoVio.ScObj;
using calnoVio.ioUnit;
using System.Windows.Documents;
using System.Windows.Markup;


namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// Report object whose Sc-tagged properties are expected to be populated before AfterRead and
    /// WireSection run. It derives from SimpleCalcObject and overrides the key, the template name
    /// and the unit system, and adds the rendering logic for its section.
    /// </summary>
    public class CalcVesselBurst2PObj : SimpleCalcObject
    {
        /// <summary>
        /// Unit system name returned by theUnitSystem and written into both UnitManager.Instance
        /// and UnitTool at the start of WireSection, so the declared system and the one used for
        /// every conversion in the section are the same constant.
        /// </summary>
        const string modelUnitSystem = "hazards";
        public CalcVesselBurst2PObj(string name)
            : base(name)
        {

        }
        /// <summary>
        /// Returns the same constant that WireSection installs, so a caller that reads it gets the
        /// system the section is rendered in.
        /// </summary>
        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        /// <summary>
        /// Constant identifier for this calculation type; it does not depend on the instance name
        /// passed to the constructor.
        /// </summary>
        public override string Key
        {
            get { return "scenario.tkop2p"; }
        }

        /// <summary>
        /// Name of the section template. WireSection looks up elements such as "TextGround",
        /// "CalDistance" and "trg_distance" by name inside it, so the template has to contain each
        /// of those named elements.
        /// </summary>
        public override string GetDocName()
        {
            return "CalcVesselBurst2PSection";
        }

        public List<double> mfrac { get; set; }

        /// <summary>
        /// Builds the three combined strings by adding the liquid and vapor SI values before
        /// converting once. For example, MoL 120.5 and MoV 4.5 give 125 in SI, which ToMass
        /// converts and "#,0.00" formats with two decimals and group separators. The conversion
        /// uses whatever unit system UnitTool holds when this runs, because "hazards" is only set
        /// inside WireSection. All six source quantities are dereferenced, so none may be null.
        /// </summary>
        public override void AfterRead()
        {
            catfv_Mo = UnitTool.ToMass(catfv_MoL.SiVal + catfv_MoV.SiVal).ToString("#,0.00");
            // Moles go through ToMass because NoL and NoV are declared with the MASS unit type.
            catfv_No = UnitTool.ToMass(catfv_NoL.SiVal + catfv_NoV.SiVal).ToString("#,0.00");
            // Volumes are summed the same way and converted with ToVol.
            catfv_Vo = UnitTool.ToVol(catfv_VoL.SiVal + catfv_VoV.SiVal).ToString("#,0.00");
        }

        /// <summary>
        /// Per-component amounts, index-aligned with the component names and catfv_Mw in the
        /// mixture table. WireSection overwrites each entry it visits with the liquid-plus-vapor
        /// sum.
        /// </summary>
        [ScQuantityList("scenario.catf2p.i.N", false, IsFull = true, UnitType = UnitConverter.MASS)]
        public List<Quantity> catfv_moles { get; set; }

        /// <summary>
        /// Liquid counterpart added into catfv_moles entry by entry and indexed without a length
        /// check, so it must be at least as long as the part of catfv_moles that is visited.
        /// </summary>
        [ScQuantityList("scenario.catf2p.i.n", false, IsFull = true, UnitType = UnitConverter.MASS)]
        public List<Quantity> catfv_moles_liquid { get; set; }

        /// <summary>
        /// First-stage vapor amounts per component. Each is printed as its Val times the SiVal of
        /// catfv_Mw at the same index, and indexes past the end of the list print "0.00".
        /// </summary>
        [ScQuantityList("scenario.catf2p.o.1.N", false, IsFull = true, UnitType = UnitConverter.MASS)]
        public List<Quantity> catfv_vap1 { get; set; }

        /// <summary>
        /// First-stage liquid amounts, shown the same way as catfv_vap1.
        /// </summary>
        [ScQuantityList("scenario.catf2p.o.1.n", false, IsFull = true, UnitType = UnitConverter.MASS)]
        public List<Quantity> catfv_liq1 { get; set; }

        /// <summary>
        /// Second-stage vapor amounts, shown the same way as catfv_vap1.
        /// </summary>
        [ScQuantityList("scenario.catf2p.o.N", false, IsFull = true, UnitType = UnitConverter.MASS)]
        public List<Quantity> catfv_vap2 { get; set; }

        /// <summary>
        /// Second-stage liquid amounts, shown the same way as catfv_vap1.
        /// </summary>
        [ScQuantityList("scenario.catf2p.o.n", false, IsFull = true, UnitType = UnitConverter.MASS)]
        public List<Quantity> catfv_liq2 { get; set; }

        /// <summary>
        /// Per-component factor multiplied into every mixture column. It is indexed without a
        /// length check, so it needs an entry for each component row that has amounts. Its key uses
        /// the catfv prefix, as the component ids read in WireSection do.
        /// </summary>
        [ScQuantityList("scenario.catfv.o.mw", false, IsFull = true, UnitType = UnitConverter.MASS)]
        public List<Quantity> catfv_Mw { get; set; }


        [ScQuantity("scenario.catf2p.i.T", false, IsFull = true, UnitType = UnitConverter.TEMP)]
        public Quantity catfv_To { get; set; }

        // Inital Pressure
        [ScQuantity("scenario.catf2p.i.P", false, IsFull = true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public Quantity catfv_Po { get; set; }

        // Inital Volume of vapor phase
        [ScQuantity("scenario.catf2p.o.VoV", false, IsFull = true, UnitType = UnitConverter.VOLUME)]
        public Quantity VoV { get; set; }

        // Inital Volume of liquid phase
        [ScQuantity("scenario.catf2p.o.VoL", false, IsFull = true, UnitType = UnitConverter.VOLUME)]
        public Quantity VoL { get; set; }

        // Initial mass of vapor and liquid phase
        public string catfv_Mo { get; set; }
        /// <summary>
        /// Liquid part of the total that AfterRead writes to catfv_Mo. The attribute Format has one
        /// decimal, while the combined string uses two.
        /// </summary>
        [ScQuantity("scenario.catf2p.o.MoL", false, Format = "#,0.0", IsFull = true, UnitType = UnitConverter.MASS)]
        public Quantity catfv_MoL { get; set; }
        // Mass of initial vapor
        [ScQuantity("scenario.catf2p.o.MoV", false, Format = "#,0.0", IsFull = true, UnitType = UnitConverter.MASS)]
        public Quantity catfv_MoV { get; set; }

        // Inital moles of vapor and liquide phase
        public string catfv_No { get; set; }
        /// <summary>
        /// Liquid moles, summed with catfv_NoV by AfterRead into catfv_No.
        /// </summary>
        [ScQuantity("scenario.catf2p.o.NoL", false, Format = "#,0.0", IsFull = true, UnitType = UnitConverter.MASS)]
        public Quantity catfv_NoL { get; set; }
        /// <summary>
        /// Vapor part of catfv_No.
        /// </summary>
        [ScQuantity("scenario.catf2p.o.NoV", false, Format = "#,0.0", IsFull = true, UnitType = UnitConverter.MASS)]
        public Quantity catfv_NoV { get; set; }

        // Inital volume of vapor and liquid phase
        public string catfv_Vo { get; set; }
        [ScQuantity("scenario.catf2p.o.VoL", false, Format = "#,0.0", IsFull = true, UnitType = UnitConverter.VOLUME)]
        public Quantity catfv_VoL { get; set; }
        /// <summary>
        /// Uses the same key as VoV and supplies the vapor half of catfv_Vo.
        /// </summary>
        [ScQuantity("scenario.catf2p.o.VoV", false, Format = "#,0.0", IsFull = true, UnitType = UnitConverter.VOLUME)]
        public Quantity catfv_VoV { get; set; }

        [ScVal("g0", true, Format = "#,0.00")]
        public double gam0 { get; set; }
        [ScVal("g1", true, Format = "#,0.00")]
        public double gam1 { get; set; }
        [ScVal("tr", true, Format = "#,0.00")]
        public double tr { get; set; }
        [ScVal("pr", true, Format = "#,0.00")]
        public double pr { get; set; }
        [ScQuantity("a0", true, Format = "#,0.00", UnitType = UnitConverter.VELOCITY)]
        public Quantity a0 { get; set; }
        [ScVal("pso", true, Format = "#,0.00")]
        public double pso { get; set; }

        /// <summary>
        /// When false, WireSection replaces the text of the first run in paragraph "TextGround".
        /// When true, that paragraph keeps its template wording.
        /// </summary>
        [ScAttribute("Gr", false, true)]
        public bool is_on_ground { get; set; }

        /// <summary>
        /// When false, the first run of "TextSpherical" gets the not-spherical sentence. When true,
        /// the template text stays.
        /// </summary>
        [ScAttribute("Spherical", true, true)]
        public bool is_spherical { get; set; }

        /// <summary>
        /// When false, the first run of "TextMaxtPoint" is rewritten. When true, the template text
        /// stays.
        /// </summary>
        [ScAttribute("UseT", false, true)]
        public bool use_maxt_point { get; set; }

        /// <summary>
        /// When false, the first run of "TextIrain" gets the no-rainout sentence.
        /// </summary>
        [ScAttribute("Rain", false, true)]
        public bool iRain { get; set; }



        #region CalcCircularOverpressure data (General Calculation data)
        /// <summary>
        /// Column of the fence table. Xs.Count sets the number of rows, so Ys, Rs, Opc, ips, tds
        /// and the six damage lists need at least that many entries.
        /// </summary>
        [ScQuantityList("Xs", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Xs { get; set; }

        /// <summary>
        /// Converted with ToLen, as Xs is.
        /// </summary>
        [ScQuantityList("Ys", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Ys { get; set; }

        /// <summary>
        /// Converted with ToLen, as Xs is.
        /// </summary>
        [ScQuantityList("Rs", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Rs { get; set; }

        /// <summary>
        /// The property ips reads the key "Is". Each value goes through the same unit-index-13
        /// branch as Opc before ToP.
        /// </summary>
        [ScQuantityList("Is", true, IsAbsolutePressure = true, UnitType = UnitConverter.PRES)]
        public List<Quantity> ips { get; set; }

        /// <summary>
        /// Fence overpressures. In the single-entry empty check, the first value must be zero along
        /// with every other list in the group.
        /// </summary>
        [ScQuantityList("Opc", true, IsAbsolutePressure = true, UnitType = UnitConverter.PRES)]
        public List<Quantity> Opc { get; set; }

        /// <summary>
        /// time (s)
        /// </summary>
        [ScAttribute("ts", true, true)]
        public List<double> tds { get; set; }

        /// <summary>
        /// Glass
        /// </summary>
        [ScAttribute("Glasss", true, true)]
        public List<double> Glasss { get; set; }

        /// <summary>
        /// Structures
        /// </summary>
        [ScAttribute("Structs", true, true)]
        public List<double> Structs { get; set; }

        /// <summary>
        /// ear
        /// </summary>
        [ScAttribute("Ears", true, true)]
        public List<double> Ears { get; set; }

        /// <summary>
        /// Lung
        /// </summary>
        [ScAttribute("Lungs", true, true)]
        public List<double> Lungs { get; set; }

        /// <summary>
        /// Impact
        /// </summary>
        [ScAttribute("Impacts", true, true)]
        public List<double> Impacts { get; set; }

        /// <summary>
        /// Body
        /// </summary>
        [ScAttribute("Bodys", true, true)]
        public List<double> Bodys { get; set; }

        /// <summary>
        /// Xc.Count sets the number of rows in the distance table, and the other ten lists of this
        /// group are read with the same index i.
        /// </summary>
        [ScQuantityList("Xc", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Xc { get; set; }

        [ScQuantityList("Ac", true, UnitType = UnitConverter.AREA)]
        public List<Quantity> Ac { get; set; }

        /// <summary>
        /// Besides the per-row values, the first entry decides whether the table is shown at all: a
        /// first value at or below zero removes the whole group.
        /// </summary>
        [ScQuantityList("Ops", true, IsAbsolutePressure = true, UnitType = UnitConverter.PRES)]
        public List<Quantity> Ops { get; set; }

        /// <summary>
        /// The property ipc reads the key "Ic" and uses the same unit-index-13 branch as Ops.
        /// </summary>
        [ScQuantityList("Ic", true, IsAbsolutePressure = true, UnitType = UnitConverter.PRES)]
        public List<Quantity> ipc { get; set; }

        /// <summary>
        /// Multiplied by 1000 before printing, so 0.025 becomes "25.000".
        /// </summary>
        [ScAttribute("tc", true, true)]
        public List<double> tdc { get; set; }

        /// <summary>
        /// This damage list and the five after it are plain doubles, printed with three decimals
        /// and no unit conversion.
        /// </summary>
        [ScAttribute("Glassd", true, true)]
        public List<double> Glassd { get; set; }

        [ScAttribute("Structd", true, true)]
        public List<double> Structd { get; set; }

        [ScAttribute("Eard", true, true)]
        public List<double> Eard { get; set; }

        [ScAttribute("Lungd", true, true)]
        public List<double> Lungd { get; set; }

        [ScAttribute("Impactd", true, true)]
        public List<double> Impactd { get; set; }

        [ScAttribute("Bodyd", true, true)]
        public List<double> Bodyd { get; set; }

        /// <summary>
        /// Sets the row count of the user radial-distance table, and the six *X lists are read at
        /// the same indexes.
        /// </summary>
        [ScAttribute("PRs", true, true)]
        public List<double> PRs { get; set; }

        /// <summary>
        /// Each *X list is converted with ToLen in the user radial-distance table.
        /// </summary>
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

        // damage_PR
        [ScAttribute("infra.pr", true, true)]
        public List<double> structural_damage_PR { get; set; }

        /// <summary>
        /// First of six CCPS distance lists shown next to structural_damage_PR in the first half of
        /// the radial-distance structure table.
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

        /// <summary>
        /// The tnoa distances belong to the same first half and take part in its empty check.
        /// </summary>
        [ScQuantityList("infra.tnoa.xc", true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> structural_damage_tnoa_X { get; set; }

        /// <summary>
        /// The four CIA distance lists fill the second half, which is judged empty separately from
        /// the first.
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
        /// CCPS overpressures. Each entry goes through the unit-index-13 branch before ToP.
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
        /// The tnoa overpressures skip the unit-index-13 branch and always convert from SiVal.
        /// </summary>
        [ScQuantityList("infra.tnoa.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_tnoa_Opc { get; set; }

        /// <summary>
        /// The four CIA overpressure lists also convert directly from SiVal.
        /// </summary>
        [ScQuantityList("infra.cia1.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_CIA1_Opc { get; set; }

        [ScQuantityList("infra.cia2.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_CIA2_Opc { get; set; }

        [ScQuantityList("infra.cia3.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_CIA3_Opc { get; set; }

        [ScQuantityList("infra.cia4.opc", true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> structural_damage_CIA4_Opc { get; set; }
        #endregion

        #region CalcMixtureVapor data

        /// <summary>
        /// Scalar results printed in the output block of WireSection, each through the converter
        /// that matches its unit type.
        /// </summary>
        [ScQuantity("scenario.catf2p.o.Ts", false, IsFull = true, UnitType = UnitConverter.TEMP)]
        public Quantity catfv_Ts { get; set; }

        [ScQuantity("scenario.catf2p.o.TdewH2o", false, IsFull = true, UnitType = UnitConverter.TEMP)]
        public Quantity catfv_Tdew_h2o { get; set; }

        /// <summary>
        /// Energy-per-mass ratio; WireSection passes its SiVal to ToEnergyPerMass.
        /// </summary>
        [ScDivQuantity("scenario.catf2p.o.dU", false, IsFull = true, UnitType1 = UnitConverter.ENERGY, UnitType2 = UnitConverter.MASS)]
        public DivQuantity catfv_dU { get; set; }

        [ScDivQuantity("scenario.catf2p.o.Wk", false, IsFull = true, UnitType1 = UnitConverter.ENERGY, UnitType2 = UnitConverter.MASS)]
        public DivQuantity catfv_Work { get; set; }

        [ScDivQuantity("scenario.catf2p.o.Ae", false, IsFull = true, UnitType1 = UnitConverter.ENERGY, UnitType2 = UnitConverter.MASS)]
        public DivQuantity catfv_AE { get; set; }

        [ScQuantity("scenario.catf2p.o.uo", false, IsFull = true, UnitType = UnitConverter.VELOCITY)]
        public Quantity catfv_uo { get; set; }

        [ScQuantity("scenario.catf2p.o.Tf", false, IsFull = true, UnitType = UnitConverter.TEMP)]
        public Quantity catfv_Tf { get; set; }

        [ScQuantity("scenario.catf2p.o.Na", false, IsFull = true, UnitType = UnitConverter.MASS)]
        public Quantity catfv_Na { get; set; }

        [ScQuantity("scenario.catf2p.o.Nh2o", false, IsFull = true, UnitType = UnitConverter.MASS)]
        public Quantity catfv_N_h2o { get; set; }

        [ScVal("scenario.catf2p.o.Co", false, IsFull = true)]
        public double catfv_Co { get; set; }

        /// <summary>
        /// Time results are converted with ToTime and printed with three decimals.
        /// </summary>
        [ScQuantity("scenario.catf2p.o.TimeUFL", false, IsFull = true, UnitType = UnitConverter.TIME)]
        public Quantity catfv_TimeUFL { get; set; }

        [ScQuantity("scenario.catf2p.o.TimeLFL", false, IsFull = true, UnitType = UnitConverter.TIME)]
        public Quantity catfv_TimeLFL { get; set; }

        [ScQuantity("scenario.catf2p.o.MaxTime", false, IsFull = true, UnitType = UnitConverter.TIME)]
        public Quantity catfv_MaxTime { get; set; }

        [ScQuantity("scenario.catf2p.o.MaxMexp", false, IsFull = true, UnitType = UnitConverter.MASS)]
        public Quantity catfv_MaxMexp { get; set; }

        #endregion

        /// <summary>
        /// Fills the section in a fixed order: unit system, scalar tokens, option paragraphs, five
        /// list-driven tables, the mixture table, then WireObject. Every scalar Quantity used in
        /// the token block must be non-null, and each named element must exist in the template. The
        /// list tables share one pattern: save the first data row as XAML and clear the group. Then
        /// either remove the parent group from the conclusion table or add one parsed copy of the
        /// saved row per index.
        /// </summary>
        public override void WireSection(Section sec)
        {

            // Set before any UnitTool conversion below, so every ToTemp, ToP and ToLen call
            // renders in this system. UnitManager and UnitTool both receive the same constant.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            // Scalar tokens, keyed by "@" plus the property name, all handed to WireDict in one
            // call. A duplicate key would make Add throw.
            Dictionary<string, string> dict = new Dictionary<string, string>();

            #region Input Data

            // Three decimals with group separators, so 1234.5678 becomes "1,234.568" under a
            // culture that groups with commas.
            dict.Add("@catfv_To", UnitTool.ToTemp(catfv_To.SiVal).ToString("#,0.000"));

            dict.Add("@catfv_Po", UnitTool.ToP(catfv_Po.SiVal).ToString("#,0.000"));

            dict.Add("@VoV", UnitTool.ToVol(VoV.SiVal).ToString("#,0.000"));

            dict.Add("@VoL", UnitTool.ToVol(VoL.SiVal).ToString("#,0.000"));

            // Already a formatted string from AfterRead, so it goes in unchanged, with two
            // decimals instead of three. If AfterRead has not run, the value is the property's
            // default null.
            dict.Add("@catfv_Mo", catfv_Mo);

            dict.Add("@catfv_No", catfv_No);

            dict.Add("@catfv_Vo", catfv_Vo);

            // A plain double, formatted without any unit conversion.
            dict.Add("@tr", tr.ToString("#,0.000"));

            dict.Add("@pr", pr.ToString("#,0.000"));

            dict.Add("@a0", UnitTool.ToVelocity(a0.SiVal).ToString("#,0.000"));

            #endregion

            #region Output Data

            // Output block: each result's SI value goes through the converter for its unit type
            // before formatting.
            dict.Add("@catfv_Ts", UnitTool.ToTemp(catfv_Ts.SiVal).ToString("#,0.000"));

            dict.Add("@catfv_Tdew_h2o", UnitTool.ToTemp(catfv_Tdew_h2o.SiVal).ToString("#,0.000"));

            // DivQuantity values pass their single combined SiVal to ToEnergyPerMass.
            dict.Add("@catfv_dU", UnitTool.ToEnergyPerMass(catfv_dU.SiVal).ToString("#,0.000"));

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

            #endregion

            // Called once with every scalar token, before any paragraph or table below is changed.
            sec.WireDict(dict);

            // The conclusion table is taken as the block right after the section's first block.
            // Every row-group removal below acts on this table, so the template must keep a Table
            // in that position and the named parent groups inside it.
            Table TabConclusion = sec.Blocks.FirstBlock.NextBlock as Table;

            // Each false flag replaces the text of the paragraph's first inline, which must be a
            // Run. A true flag leaves the template text in place.
            if (is_on_ground == false)
            {
                Paragraph TextGround = XamlHelper.GetElementByName<Paragraph>(sec, "TextGround");

                Run aRunOnGround = TextGround.Inlines.FirstInline as Run;

                aRunOnGround.Text = "Vessel is not near ground or a reflecting surface";
            }

            if (is_spherical == false)
            {
                Paragraph TextSpherical = XamlHelper.GetElementByName<Paragraph>(sec, "TextSpherical");

                Run aRunIsSpherical = TextSpherical.Inlines.FirstInline as Run;

                aRunIsSpherical.Text = "Vessel is not spherical";
            }

            if (use_maxt_point == false)
            {
                Paragraph TextMaxtPoint = XamlHelper.GetElementByName<Paragraph>(sec, "TextMaxtPoint");

                Run aRunIsMaxtPoint = TextMaxtPoint.Inlines.FirstInline as Run;

                aRunIsMaxtPoint.Text = "Vessel failed at maximum pressure";
            }

            if (iRain == false)
            {
                Paragraph TextIrain = XamlHelper.GetElementByName<Paragraph>(sec, "TextIrain");

                Run aRunIsIrain = TextIrain.Inlines.FirstInline as Run;

                aRunIsIrain.Text = "Do not compute liquid droplets rainout and dynamics";
            }

            #region CalcCircularOverpressure
            // Table For Calc Circular Overpressure

            TableRowGroup trgparent = XamlHelper.GetElementByName<TableRowGroup>(sec, "CalDistance");

            // Data group that holds the template row. The parent group, found by "CalDistance", is
            // the one removed when there is nothing to show.
            TableRowGroup trgdata = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_distance");

            // The first row serves as the template, so this group must have at least one row in
            // the template.
            TableRow row_template = trgdata.Rows[0];

            // Serialized to XAML so a fresh copy can be parsed for each data row. A WPF element
            // can have only one parent, so one TableRow object cannot be added repeatedly.
            string xamltemplate = XamlWriter.Save(row_template);

            // Removes the template row itself, so only generated rows remain in the group.
            trgdata.Rows.Clear();

            // Stays true when any list in the null check is null, so a missing list removes the
            // whole table without indexing anything.
            bool Allzero = true;

            if (Xc != null && Ac != null && Ops != null && ipc != null && tdc != null && Glassd != null && Structd != null && Eard != null && Lungd != null && Impactd != null && Bodyd != null)
            {
                // Counts as empty when every list is empty, or when Xc has exactly one entry and
                // the first value of each of the other ten lists is zero. Xc's own value is not
                // compared. For example, one row with Ac 0, Ops 0, ipc 0 and all damage values 0
                // is treated as empty even if Xc[0] is 50.
                Allzero = (Xc.Count == 0 && Ac.Count == 0 && Ops.Count == 0 && ipc.Count == 0 && tdc.Count == 0 && Glassd.Count == 0 && Structd.Count == 0 && Eard.Count == 0 && Lungd.Count == 0 && Impactd.Count == 0 && Bodyd.Count == 0)
                    || (Xc.Count == 1 && Ac[0].SiVal == 0 && Ops[0].SiVal == 0 && ipc[0].SiVal == 0 && tdc[0] == 0 && Glassd[0] == 0 && Structd[0] == 0 && Eard[0] == 0 && Lungd[0] == 0 && Impactd[0] == 0 && Bodyd[0] == 0);
            }

            // The short-circuit keeps Ops from being read when Allzero is true. Otherwise, a first
            // overpressure at or below zero also removes the group, whatever the later rows hold.
            if (Allzero || Ops[0].SiVal <= 0) // Remove
                TabConclusion.RowGroups.Remove(trgparent);
            else // Add
            {
                // One row per Xc entry, in list order. Every other list in the group must be at
                // least Xc.Count long.
                for (int i = 0; i < Xc.Count; i++)
                {
                    // Parse returns a new TableRow on each call, built from the saved template.
                    TableRow newtabrow = XamlReader.Parse(xamltemplate) as TableRow;

                    Dictionary<string, string> ddict = new Dictionary<string, string>();

                    ddict.Add("@Xc", UnitTool.ToLen(Xc[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@Ac", UnitTool.ToArea(Ac[i].SiVal).ToString("#,0.000"));

                    // For unit index 13, the value in its entered unit (Val) goes through
                    // PsigToPsia and then ToP. Any other index passes SiVal straight to ToP.
                    if (Ops[i].UnitIndex == 13)
                    {
                        double dp = calnoVio.ScObj.UnitTool.PsigToPsia(Ops[i].Val);
                        ddict.Add("@Ops", UnitTool.ToP(dp).ToString("#,0.000"));
                    }
                    else
                    {
                        ddict.Add("@Ops", UnitTool.ToP(Ops[i].SiVal).ToString("#,0.000"));
                    }

                    // Same unit-index-13 branch as for Ops, applied to the ipc entry.
                    if (ipc[i].UnitIndex == 13)
                    {
                        double dp = calnoVio.ScObj.UnitTool.PsigToPsia(ipc[i].Val);

                        ddict.Add("@ipc", UnitTool.ToP(dp).ToString("#,0.000"));
                    }
                    else
                    {
                        ddict.Add("@ipc", UnitTool.ToP(ipc[i].SiVal).ToString("#,0.000"));
                    }

                    // Scaled by 1000 before formatting, so 0.0125 prints as "12.500".
                    ddict.Add("@tdc", (tdc[i] * 1000).ToString("#,0.000"));

                    // Damage values are plain doubles, printed with three decimals and no unit
                    // conversion.
                    ddict.Add("@Glassd", Glassd[i].ToString("#,0.000"));

                    ddict.Add("@Structd", Structd[i].ToString("#,0.000"));

                    ddict.Add("@Eard", Eard[i].ToString("#,0.000"));

                    ddict.Add("@Lungd", Lungd[i].ToString("#,0.000"));

                    ddict.Add("@Impactd", Impactd[i].ToString("#,0.000"));

                    ddict.Add("@Bodyd", Bodyd[i].ToString("#,0.000"));

                    // Each row gets its own dictionary, so the same token names repeat safely
                    // across rows.
                    newtabrow.WireDict(ddict);

                    trgdata.Rows.Add(newtabrow);
                }
            }
            #endregion


            #region CalcFenceOverpres

            // The fence table uses the same save, clear and rebuild steps, with Xs driving the row
            // count.
            TableRowGroup trgparentFen = XamlHelper.GetElementByName<TableRowGroup>(sec, "CalFenceOverpres");

            TableRowGroup trgdataFen = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_fenceOverpres");

            TableRow row_templateFen = trgdataFen.Rows[0];

            string xamltemplateFen = XamlWriter.Save(row_templateFen);

            trgdataFen.Rows.Clear();

            bool AllzeroFen = true;

            if (Xs != null && Ys != null && Rs != null && Opc != null && ips != null && tds != null && Glasss != null && Structs != null && Ears != null && Lungs != null && Impacts != null && Bodys != null)
            {
                // Unlike the distance table, the single-entry case also requires Xs[0] to be zero,
                // and no separate check on the first overpressure follows.
                AllzeroFen = (Xs.Count == 0 && Ys.Count == 0 && Rs.Count == 0 && Opc.Count == 0 && ips.Count == 0 && tds.Count == 0 && Glasss.Count == 0 && Structs.Count == 0 && Ears.Count == 0 && Lungs.Count == 0 && Impacts.Count == 0 && Bodys.Count == 0)
                    || (Xs.Count == 1 && Xs[0].SiVal == 0 && Ys[0].SiVal == 0 && Rs[0].SiVal == 0 && Opc[0].SiVal == 0 && ips[0].SiVal == 0 && tds[0] == 0 && Glasss[0] == 0 && Structs[0] == 0 && Ears[0] == 0 && Lungs[0] == 0 && Impacts[0] == 0 && Bodys[0] == 0);
            }

            if (AllzeroFen) // Remove
                TabConclusion.RowGroups.Remove(trgparentFen);
            else // Add
            {
                for (int i = 0; i < Xs.Count; i++)
                {
                    TableRow newtabrow = XamlReader.Parse(xamltemplateFen) as TableRow;

                    Dictionary<string, string> ddict = new Dictionary<string, string>();

                    ddict.Add("@Xs", UnitTool.ToLen(Xs[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@Ys", UnitTool.ToLen(Ys[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@Rs", UnitTool.ToLen(Rs[i].SiVal).ToString("#,0.000"));

                    // Same unit-index-13 branch as in the distance table, here for Opc.
                    if (Opc[i].UnitIndex == 13)
                    {
                        double dp = calnoVio.ScObj.UnitTool.PsigToPsia(Opc[i].Val);
                        ddict.Add("@Opc", UnitTool.ToP(dp).ToString("#,0.000"));
                    }
                    else
                    {
                        ddict.Add("@Opc", UnitTool.ToP(Opc[i].SiVal).ToString("#,0.000"));
                    }

                    // Same branch for the ips entry.
                    if (ips[i].UnitIndex == 13)
                    {
                        double dp = calnoVio.ScObj.UnitTool.PsigToPsia(ips[i].Val);
                        ddict.Add("@ips", UnitTool.ToP(dp).ToString("#,0.000"));
                    }
                    else
                    {
                        ddict.Add("@ips", UnitTool.ToP(ips[i].SiVal).ToString("#,0.000"));
                    }

                    // tds is documented in seconds; multiplying by 1000 prints 0.0125 s as
                    // "12.500".
                    ddict.Add("@tds", (tds[i] * 1000).ToString("#,0.000"));

                    ddict.Add("@Glasss", Glasss[i].ToString("#,0.000"));

                    ddict.Add("@Structs", Structs[i].ToString("#,0.000"));

                    ddict.Add("@Ears", Ears[i].ToString("#,0.000"));

                    ddict.Add("@Lungs", Lungs[i].ToString("#,0.000"));

                    ddict.Add("@Impacts", Impacts[i].ToString("#,0.000"));

                    ddict.Add("@Bodys", Bodys[i].ToString("#,0.000"));

                    newtabrow.WireDict(ddict);

                    trgdataFen.Rows.Add(newtabrow);
                }
            }
            #endregion


            #region CalcRadialDistanceUser

            // User radial-distance table: PRs sets the row count, and each *X list gives one
            // distance per PR value.
            TableRowGroup trgparentDisUserPR = XamlHelper.GetElementByName<TableRowGroup>(sec, "CalRadialDistanceUser");

            TableRowGroup trgdataDisUserPR = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_radialDistanceUser");

            TableRow row_templateDisUserPR = trgdataDisUserPR.Rows[0];

            string xamltemplateDisUserPR = XamlWriter.Save(row_templateDisUserPR);

            trgdataDisUserPR.Rows.Clear();

            bool AllzeroDisUserPR = true;

            if (PRs != null && GlassX != null && StructX != null && EarX != null && LungX != null && ImpactX != null && BodyX != null)
            {
                // In the single-entry case PRs[0] itself is not compared; only the six distances
                // must be zero.
                AllzeroDisUserPR = (PRs.Count == 0 && GlassX.Count == 0 && StructX.Count == 0 && EarX.Count == 0 && LungX.Count == 0 && ImpactX.Count == 0 && BodyX.Count == 0)
                    || (PRs.Count == 1 && GlassX[0].SiVal == 0 && StructX[0].SiVal == 0 && EarX[0].SiVal == 0 && LungX[0].SiVal == 0 && ImpactX[0].SiVal == 0 && BodyX[0].SiVal == 0);
            }
            if (AllzeroDisUserPR) // Remove
                TabConclusion.RowGroups.Remove(trgparentDisUserPR);
            else // Add
            {
                for (int i = 0; i < PRs.Count; i++)
                {
                    TableRow newtabrow = XamlReader.Parse(xamltemplateDisUserPR) as TableRow;

                    Dictionary<string, string> ddict = new Dictionary<string, string>();

                    // PR values print as plain numbers with three decimals.
                    ddict.Add("@PRs", PRs[i].ToString("#,0.000"));

                    ddict.Add("@GlassX", UnitTool.ToLen(GlassX[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@StructX", UnitTool.ToLen(StructX[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@EarX", UnitTool.ToLen(EarX[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@LungX", UnitTool.ToLen(LungX[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@ImpactX", UnitTool.ToLen(ImpactX[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@BodyX", UnitTool.ToLen(BodyX[i].SiVal).ToString("#,0.000"));

                    newtabrow.WireDict(ddict);

                    trgdataDisUserPR.Rows.Add(newtabrow);
                }
            }
            #endregion

            #region CalcRadialDistanceStructure

            // Structure distances are split over two data groups under one parent, each with its
            // own template row.
            TableRowGroup trgparentDisStru = XamlHelper.GetElementByName<TableRowGroup>(sec, "CalRadialDistanceStru");

            TableRowGroup trgdataDisStru1 = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_radialDistanceStru1");

            TableRowGroup trgdataDisStru2 = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_radialDistanceStru2");

            TableRow row_templateDisStru1 = trgdataDisStru1.Rows[0];

            TableRow row_templateDisStru2 = trgdataDisStru2.Rows[0];

            string xamltemplateDisStru1 = XamlWriter.Save(row_templateDisStru1);

            string xamltemplateDisStru2 = XamlWriter.Save(row_templateDisStru2);

            // Both templates are cleared before either half is judged, so an empty half shows no
            // rows even when the parent group stays.
            trgdataDisStru1.Rows.Clear();

            trgdataDisStru2.Rows.Clear();

            bool AllzeroDisStru = true;

            // The first half needs structural_damage_PR and the seven CCPS and tnoa distance
            // lists. A null in any of them makes the half count as empty.
            if (structural_damage_PR != null && structural_damage_CCPSA_Xc != null && structural_damage_CCPSB_Xc != null && structural_damage_CCPSC_Xc != null && structural_damage_CCPSD_Xc != null && structural_damage_CCPSE_Xc != null && structural_damage_CCPSF_Xc != null && structural_damage_tnoa_X != null)
            {
                AllzeroDisStru = (structural_damage_PR.Count == 0 && structural_damage_CCPSA_Xc.Count == 0 && structural_damage_CCPSB_Xc.Count == 0 && structural_damage_CCPSC_Xc.Count == 0 && structural_damage_CCPSD_Xc.Count == 0 && structural_damage_CCPSE_Xc.Count == 0 && structural_damage_CCPSF_Xc.Count == 0 && structural_damage_tnoa_X.Count == 0)
                    || (structural_damage_PR.Count == 1 && structural_damage_CCPSA_Xc[0].SiVal == 0 && structural_damage_CCPSB_Xc[0].SiVal == 0 && structural_damage_CCPSC_Xc[0].SiVal == 0 && structural_damage_CCPSD_Xc[0].SiVal == 0 && structural_damage_CCPSE_Xc[0].SiVal == 0 && structural_damage_CCPSF_Xc[0].SiVal == 0 && structural_damage_tnoa_X[0].SiVal == 0);
            }
            if (!AllzeroDisStru) // Add; the parent is removed below when both halves are empty
            {
                // Both halves take their row count from structural_damage_PR, so every distance
                // list of a shown half needs at least that many entries.
                for (int i = 0; i < structural_damage_PR.Count; i++)
                {
                    TableRow newtabrow = XamlReader.Parse(xamltemplateDisStru1) as TableRow;

                    Dictionary<string, string> ddict = new Dictionary<string, string>();

                    ddict.Add("@structural_damage_PR", structural_damage_PR[i].ToString("#,0.000"));

                    ddict.Add("@structural_damage_CCPSA_Xc", UnitTool.ToLen(structural_damage_CCPSA_Xc[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@structural_damage_CCPSB_Xc", UnitTool.ToLen(structural_damage_CCPSB_Xc[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@structural_damage_CCPSC_Xc", UnitTool.ToLen(structural_damage_CCPSC_Xc[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@structural_damage_CCPSD_Xc", UnitTool.ToLen(structural_damage_CCPSD_Xc[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@structural_damage_CCPSE_Xc", UnitTool.ToLen(structural_damage_CCPSE_Xc[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@structural_damage_CCPSF_Xc", UnitTool.ToLen(structural_damage_CCPSF_Xc[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@structural_damage_tnoa_X", UnitTool.ToLen(structural_damage_tnoa_X[i].SiVal).ToString("#,0.000"));


                    newtabrow.WireDict(ddict);

                    trgdataDisStru1.Rows.Add(newtabrow);
                }
            }

            // The second half is judged on its own lists. It shares the same parent group, so
            // that parent is removed here only when the first half is empty as well.
            bool AllzeroDisStru2 = true;

            // The second half needs structural_damage_PR and the four CIA distance lists to be
            // non-null.
            if (structural_damage_PR != null && structural_damage_CIA1_Xc != null && structural_damage_CIA2_Xc != null && structural_damage_CIA3_Xc != null && structural_damage_CIA4_Xc != null)
            {
                AllzeroDisStru2 = (structural_damage_PR.Count == 0 && structural_damage_CIA1_Xc.Count == 0 && structural_damage_CIA2_Xc.Count == 0 && structural_damage_CIA3_Xc.Count == 0 && structural_damage_CIA4_Xc.Count == 0)
                    || (structural_damage_PR.Count == 1 && structural_damage_CIA1_Xc[0].SiVal == 0 && structural_damage_CIA2_Xc[0].SiVal == 0 && structural_damage_CIA3_Xc[0].SiVal == 0 && structural_damage_CIA4_Xc[0].SiVal == 0);
            }

            if (AllzeroDisStru2) // Remove
            {
                // The parent group is removed only when the first half was also empty. If only
                // this half is empty, its cleared data group stays with no rows.
                if (AllzeroDisStru)
                    TabConclusion.RowGroups.Remove(trgparentDisStru);
            }
            else // Add
            {
                // Same row count as the first half, one row per PR value.
                for (int i = 0; i < structural_damage_PR.Count; i++)
                {
                    TableRow newtabrow = XamlReader.Parse(xamltemplateDisStru2) as TableRow;

                    Dictionary<string, string> ddict = new Dictionary<string, string>();

                    ddict.Add("@structural_damage_PR", structural_damage_PR[i].ToString("#,0.000"));

                    ddict.Add("@structural_damage_CIA1_Xc", UnitTool.ToLen(structural_damage_CIA1_Xc[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@structural_damage_CIA2_Xc", UnitTool.ToLen(structural_damage_CIA2_Xc[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@structural_damage_CIA3_Xc", UnitTool.ToLen(structural_damage_CIA3_Xc[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@structural_damage_CIA4_Xc", UnitTool.ToLen(structural_damage_CIA4_Xc[i].SiVal).ToString("#,0.000"));

                    newtabrow.WireDict(ddict);

                    trgdataDisStru2.Rows.Add(newtabrow);
                }
            }
            #endregion

            #region CalcOverpresStru

            // The overpressure-by-structure table follows the same two-half pattern as the
            // structure distance table.
            TableRowGroup trgparentoverpreStru = XamlHelper.GetElementByName<TableRowGroup>(sec, "CalOverpresStru");

            TableRowGroup trgdataoverpreStru1 = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_overpresStru1");

            TableRowGroup trgdataoverpreStru2 = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_overpresStru2");

            TableRow row_templateoverpreStru1 = trgdataoverpreStru1.Rows[0];

            TableRow row_templateoverpreStru2 = trgdataoverpreStru2.Rows[0];

            string xamltemplateoverpreStru1 = XamlWriter.Save(row_templateoverpreStru1);

            string xamltemplateoverpreStru2 = XamlWriter.Save(row_templateoverpreStru2);

            trgdataoverpreStru1.Rows.Clear();

            trgdataoverpreStru2.Rows.Clear();

            bool AllzeroOverStru = true;

            // The first half is judged from structural_damage_PR plus the six CCPS and the tnoa
            // overpressure lists.
            if (structural_damage_PR != null && structural_damage_CCPSA_Opc != null && structural_damage_CCPSB_Opc != null && structural_damage_CCPSC_Opc != null && structural_damage_CCPSD_Opc != null && structural_damage_CCPSE_Opc != null && structural_damage_CCPSF_Opc != null && structural_damage_tnoa_Opc != null)
            {
                AllzeroOverStru = (structural_damage_PR.Count == 0 && structural_damage_CCPSA_Opc.Count == 0 && structural_damage_CCPSB_Opc.Count == 0 && structural_damage_CCPSC_Opc.Count == 0 && structural_damage_CCPSD_Opc.Count == 0 && structural_damage_CCPSE_Opc.Count == 0 && structural_damage_CCPSF_Opc.Count == 0 && structural_damage_tnoa_Opc.Count == 0)
                    || (structural_damage_PR.Count == 1 && structural_damage_CCPSA_Opc[0].SiVal == 0 && structural_damage_CCPSB_Opc[0].SiVal == 0 && structural_damage_CCPSC_Opc[0].SiVal == 0 && structural_damage_CCPSD_Opc[0].SiVal == 0 && structural_damage_CCPSE_Opc[0].SiVal == 0 && structural_damage_CCPSF_Opc[0].SiVal == 0 && structural_damage_tnoa_Opc[0].SiVal == 0);
            }
            if (!AllzeroOverStru) // Add; the parent is removed below when both halves are empty
            {
                for (int i = 0; i < structural_damage_PR.Count; i++)
                {
                    TableRow newtabrow = XamlReader.Parse(xamltemplateoverpreStru1) as TableRow;

                    Dictionary<string, string> ddict = new Dictionary<string, string>();

                    ddict.Add("@structural_damage_PR", structural_damage_PR[i].ToString("#,0.000"));

                    // Each CCPS column takes the unit-index-13 branch independently, so columns in
                    // one row can take different paths.
                    if (structural_damage_CCPSA_Opc[i].UnitIndex == 13)
                    {
                        double dp = calnoVio.ScObj.UnitTool.PsigToPsia(structural_damage_CCPSA_Opc[i].Val);
                        ddict.Add("@structural_damage_CCPSA_Opc", UnitTool.ToP(dp).ToString("#,0.000"));
                    }
                    else
                    {
                        ddict.Add("@structural_damage_CCPSA_Opc", UnitTool.ToP(structural_damage_CCPSA_Opc[i].SiVal).ToString("#,0.000"));
                    }

                    if (structural_damage_CCPSB_Opc[i].UnitIndex == 13)
                    {
                        double dp = calnoVio.ScObj.UnitTool.PsigToPsia(structural_damage_CCPSB_Opc[i].Val);
                        ddict.Add("@structural_damage_CCPSB_Opc", UnitTool.ToP(dp).ToString("#,0.000"));
                    }
                    else
                    {
                        ddict.Add("@structural_damage_CCPSB_Opc", UnitTool.ToP(structural_damage_CCPSB_Opc[i].SiVal).ToString("#,0.000"));
                    }

                    if (structural_damage_CCPSC_Opc[i].UnitIndex == 13)
                    {
                        double dp = calnoVio.ScObj.UnitTool.PsigToPsia(structural_damage_CCPSC_Opc[i].Val);
                        ddict.Add("@structural_damage_CCPSC_Opc", UnitTool.ToP(dp).ToString("#,0.000"));
                    }
                    else
                    {
                        ddict.Add("@structural_damage_CCPSC_Opc", UnitTool.ToP(structural_damage_CCPSC_Opc[i].SiVal).ToString("#,0.000"));
                    }

                    if (structural_damage_CCPSD_Opc[i].UnitIndex == 13)
                    {
                        double dp = calnoVio.ScObj.UnitTool.PsigToPsia(structural_damage_CCPSD_Opc[i].Val);
                        ddict.Add("@structural_damage_CCPSD_Opc", UnitTool.ToP(dp).ToString("#,0.000"));
                    }
                    else
                    {
                        ddict.Add("@structural_damage_CCPSD_Opc", UnitTool.ToP(structural_damage_CCPSD_Opc[i].SiVal).ToString("#,0.000"));
                    }

                    if (structural_damage_CCPSE_Opc[i].UnitIndex == 13)
                    {
                        double dp = calnoVio.ScObj.UnitTool.PsigToPsia(structural_damage_CCPSE_Opc[i].Val);
                        ddict.Add("@structural_damage_CCPSE_Opc", UnitTool.ToP(dp).ToString("#,0.000"));
                    }
                    else
                    {
                        ddict.Add("@structural_damage_CCPSE_Opc", UnitTool.ToP(structural_damage_CCPSE_Opc[i].SiVal).ToString("#,0.000"));
                    }

                    if (structural_damage_CCPSF_Opc[i].UnitIndex == 13)
                    {
                        double dp = calnoVio.ScObj.UnitTool.PsigToPsia(structural_damage_CCPSF_Opc[i].Val);
                        ddict.Add("@structural_damage_CCPSF_Opc", UnitTool.ToP(dp).ToString("#,0.000"));
                    }
                    else
                    {
                        ddict.Add("@structural_damage_CCPSF_Opc", UnitTool.ToP(structural_damage_CCPSF_Opc[i].SiVal).ToString("#,0.000"));
                    }
                    // structural_damage_tnoa_Opc

                    ddict.Add("@structural_damage_tnoa_Opc", UnitTool.ToP(structural_damage_tnoa_Opc[i].SiVal).ToString("#,0.000"));

                    newtabrow.WireDict(ddict);

                    trgdataoverpreStru1.Rows.Add(newtabrow);
                }
            }

            // The second half is judged from the CIA overpressure lists alone.
            bool AllzeroOverStru2 = true;

            if (structural_damage_PR != null && structural_damage_CIA1_Opc != null && structural_damage_CIA2_Opc != null && structural_damage_CIA3_Opc != null && structural_damage_CIA4_Opc != null)
            {
                AllzeroOverStru2 = (structural_damage_PR.Count == 0 && structural_damage_CIA1_Opc.Count == 0 && structural_damage_CIA2_Opc.Count == 0 && structural_damage_CIA3_Opc.Count == 0 && structural_damage_CIA4_Opc.Count == 0)
                    || (structural_damage_PR.Count == 1 && structural_damage_CIA1_Opc[0].SiVal == 0 && structural_damage_CIA2_Opc[0].SiVal == 0 && structural_damage_CIA3_Opc[0].SiVal == 0 && structural_damage_CIA4_Opc[0].SiVal == 0);
            }

            if (AllzeroOverStru2) // Remove
            {
                // The parent is removed only when both halves are empty, as in the distance table.
                if (AllzeroOverStru)
                    TabConclusion.RowGroups.Remove(trgparentoverpreStru);
            }
            else // Add
            {
                for (int i = 0; i < structural_damage_PR.Count; i++)
                {
                    TableRow newtabrow = XamlReader.Parse(xamltemplateoverpreStru2) as TableRow;

                    Dictionary<string, string> ddict = new Dictionary<string, string>();

                    ddict.Add("@structural_damage_PR", structural_damage_PR[i].ToString("#,0.000"));

                    // CIA overpressures convert directly from SiVal with ToP.
                    ddict.Add("@structural_damage_CIA1_Opc", UnitTool.ToP(structural_damage_CIA1_Opc[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@structural_damage_CIA2_Opc", UnitTool.ToP(structural_damage_CIA2_Opc[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@structural_damage_CIA3_Opc", UnitTool.ToP(structural_damage_CIA3_Opc[i].SiVal).ToString("#,0.000"));

                    ddict.Add("@structural_damage_CIA4_Opc", UnitTool.ToP(structural_damage_CIA4_Opc[i].SiVal).ToString("#,0.000"));

                    newtabrow.WireDict(ddict);

                    trgdataoverpreStru2.Rows.Add(newtabrow);
                }
            }
            #endregion


            #region MixturesforVapor

            // calc_MixtureVapor result
            try
            {
                // The row count is the number of items GetList returns for a key built from Name;
                // Name "S1" gives "S1.scenario.catfv.o.cid".
                int ncomp = db.GetList(string.Format("{0}.scenario.catfv.o.cid", Name)).Count();

                TableRowGroup originalTrg = XamlHelper.GetElementByName<TableRowGroup>(sec, "mixtureComp");

                // The rows go into this data group, using the same save, clear and parse steps as
                // the other tables.
                TableRowGroup trgdatamixtureVapor = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_mixtureComp");

                TableRow row_templatemixtureVapor = trgdatamixtureVapor.Rows[0];

                string xamltemplatemixtureVapor = XamlWriter.Save(row_templatemixtureVapor);

                trgdatamixtureVapor.Rows.Clear();

                // One row per component index. Lengths are checked against i for catfv_moles and
                // the four stage lists, but not for catfv_Mw or catfv_moles_liquid.
                for (int i = 0; i < ncomp; i++)
                {
                    // The name key uses the same Name prefix plus the index, for example
                    // "S1.scenario.catfv.o.name.0".
                    string txt = db.GetDesc(String.Format("{0}.scenario.catfv.o.name.{1}", Name, i), "");

                    TableRow newtabrow = XamlReader.Parse(xamltemplatemixtureVapor) as TableRow;

                    Dictionary<string, string> ddict = new Dictionary<string, string>();

                    ddict.Add("@streamName", txt);

                    // Indexes past the end of catfv_moles print "0.00" instead of throwing.
                    if (catfv_moles.Count > i)
                    {
                        // Stores liquid plus vapor back into catfv_moles, so after this step the
                        // list holds the combined amount and WireObject below sees the updated
                        // entries.
                        catfv_moles[i] = catfv_moles_liquid[i] + catfv_moles[i];

                        // The sum times catfv_Mw[i].SiVal is converted by ToMass and formatted
                        // "#0.00", which gives two decimals without group separators, so 1234.5
                        // prints as "1234.50".
                        ddict.Add("@catfv_moles", UnitTool.ToMass((catfv_moles[i] * catfv_Mw[i].SiVal).SiVal).ToString("#0.00"));
                    }
                    else
                        ddict.Add("@catfv_moles", "0.00");

                    // Stage columns use Val, the number in its entered unit, times the catfv_Mw SI
                    // value, then ToMass.
                    if (catfv_vap1.Count > i)
                        ddict.Add("@catfv_vap1", UnitTool.ToMass(catfv_vap1[i].Val * catfv_Mw[i].SiVal).ToString("#0.00"));
                    else
                        ddict.Add("@catfv_vap1", "0.00");

                    if (catfv_liq1.Count > i)
                        ddict.Add("@catfv_liq1", UnitTool.ToMass(catfv_liq1[i].Val * catfv_Mw[i].SiVal).ToString("#0.00"));
                    else
                        ddict.Add("@catfv_liq1", "0.00");

                    if (catfv_vap2.Count > i)
                        ddict.Add("@catfv_vap2", UnitTool.ToMass(catfv_vap2[i].Val * catfv_Mw[i].SiVal).ToString("#0.00"));
                    else
                        ddict.Add("@catfv_vap2", "0.00");

                    if (catfv_liq2.Count > i)
                        ddict.Add("@catfv_liq2", UnitTool.ToMass(catfv_liq2[i].Val * catfv_Mw[i].SiVal).ToString("#0.00"));
                    else
                        ddict.Add("@catfv_liq2", "0.00");

                    // Tokens of this component row are handed to WireDict before the row is
                    // attached.
                    newtabrow.WireDict(ddict);

                    trgdatamixtureVapor.Rows.Add(newtabrow);
                }
            }
            catch (Exception e)
            {
                // Any exception in the mixture block ends it here. Rows added so far stay, later
                // components get no row, and the method goes on to WireObject.
                string a = e.StackTrace;
            }
            #endregion


            // Runs last, after every token, paragraph and table change above and after the
            // catfv_moles update.
            sec.WireObject(this);

        }

        public override calnoVio.ioUnit.Quantity RequiredArea { get; set; }

        public override calnoVio.ioUnit.DivQuantity ReliefRate { get; set; }

        public override double Coeff { get; set; }

        public override void GetPageValues(Dictionary<string, string> dict)
        {

        }
    }
}

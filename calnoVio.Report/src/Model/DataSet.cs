/*
 * Builds report-ready stream data for relief scenarios. StreamReportData reads a stream record
 * through its ReadonlyObject base, then AfterRead derives phase rates, fractions, average weights
 * and unit-rescaled properties from the attached Stream. AbstractReliefDevice chooses the scenario
 * needing the largest valid area and resolves its design basis once. CapacityStream maps a short
 * state code to phase flags, then fetches stream values lazily from the shared database under keys
 * of the form "{Name}.strm.o.{field}", caching each result in a field.
 */
using calnoVio.DBObj;
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;

namespace calnoVio.Report.Model {
    /// <summary>
    /// Holds one stream's report values; most are filled from attribute-keyed inputs and the rest
    /// are derived in AfterRead.
    /// </summary>
    public class StreamReportData : ReadonlyObject {

        /// <summary>
        /// The stream field is assigned before base.Read() because AfterRead dereferences it, and
        /// it must be set if Read leads there.
        /// </summary>
        public StreamReportData(string name, Stream stream) : base(name, false) {
            this.stream = stream;
            base.Read();
        }

        /// <summary>
        /// Returns the fixed unit-system name held in modelUnitSystem, regardless of the instance's
        /// data.
        /// </summary>
        public string theUnitSystem() {
            return modelUnitSystem;
        }

        /// <summary>
        /// "strm" is also the segment that CapacityStream builds into its database keys, such as
        /// "{Name}.strm.o.mT".
        /// </summary>
        public override string Key {
            get {
                return "strm";
            }
        }

        /// <summary>
        /// Order matters here: the phase molar sums are used as molar rates for Vof and the average
        /// weights, and are only converted to mass-per-time afterwards.
        /// </summary>
        public override void AfterRead() {
            MolarVaporRate = stream.Nv.Sum();
            MolarLiqRate = stream.Nl.Sum();
            // Vof is recomputed from molar rates only when IsVofMass is set; otherwise the read
            // value is kept. Example: Nv summing to 3 and Nl to 1 give Vof = 3 / 4 = 0.75 and
            // VofLiq = 0.25.
            if (IsVofMass) {
                Vof = MolarVaporRate / (MolarVaporRate + MolarLiqRate);
            }
            VofLiq = 1 - Vof;
            // If both mass rates are zero this is 0/0, so VofMass and VofMassLiq become NaN, which
            // the CatchExcep format handling then deals with.
            VofMass = MassVaporRate.SiVal / (MassVaporRate.SiVal + MassLiqRate.SiVal);
            VofMassLiq = 1 - VofMass;
            LiqVolFrac = 1 - VapVolFrac;

            AvgLiquidMw = 0;
            AvgVaporMw = 0;
            // Nv[i] and Nl[i] are indexed in step with CidList[i]; each component's first Pcp
            // value is weighted by its mole fraction in that phase. Example: Nv = [2, 2] with
            // values 16 and 44 give 2*16/4 + 2*44/4 = 30.
            for (int i = 0; i < stream.Mixture.CidList.Count; ++i) {
                int cid = (int)stream.Mixture.CidList[i];
                double cmw = SuperHelper.TBank.CompoundAt(cid).Pcp[0].Val;
                // The zero-rate guards leave an absent phase's average at 0 instead of dividing by
                // zero.
                if (MolarVaporRate > 0) {
                    AvgVaporMw += stream.Nv[i] * cmw / MolarVaporRate;
                }
                if (MolarLiqRate > 0) {
                    AvgLiquidMw += stream.Nl[i] * cmw / MolarLiqRate;
                }
            }
            MolarVaporRate = UnitTool.ToMassPerTime(MolarVaporRate);
            MolarLiqRate = UnitTool.ToMassPerTime(MolarLiqRate);

            #region FlowBegin
            // Example: a FlowBegin of 3.456 gives "Flow Begins at t=3.46"; zero or negative values
            // give the fixed t=0 text.
            if (FlowBegin.Val > 0) {
                FlowBeginTime = string.Format("Flow Begins at t={0:0.##}", FlowBegin.Val);
            } else {
                FlowBeginTime = "Flow Begins at t=0";
            }
            #endregion

            #region Special handling
            // Converting 1 yields the factor for one unit, so dividing rescales values that are
            // per pressure, here VapIso and LiqIso.
            double absP = UnitTool.ToAbsoluteP(1);
            VapIso /= absP;
            LiqIso /= absP;

            // A delta-temperature factor is used for per-degree values because only differences
            // are involved, not absolute temperatures.
            double dT = UnitTool.ToDeltaT(1);
            VapVolExp /= dT;
            LiqVolExp /= dT;

            // Volumetric flow stays 0 for a phase with no positive SI mass rate. Example: a mass
            // rate of 10 over a density of 2 gives 5, both taken in display units via Val.
            VapVolFlow = 0;
            LiqVolFlow = 0;
            if (MassVaporRate.SiVal > 0) VapVolFlow = MassVaporRate.Val / VapDen.Val;
            if (MassLiqRate.SiVal > 0) LiqVolFlow = MassLiqRate.Val / LiqDen.Val;
            // Entropy rates are rescaled as energy per time per temperature difference.
            VapEntropy = UnitTool.ToEnergyPerTime(VapEntropy) / dT;
            LiqEntropy = UnitTool.ToEnergyPerTime(LiqEntropy) / dT;

            // Conductivities are rescaled as energy per time per temperature difference per
            // length, so the length factor is divided out as well.
            double l = UnitTool.ToLen(1);
            VapCond = UnitTool.ToEnergyPerTime(VapCond) / dT / l;
            LiqCond = UnitTool.ToEnergyPerTime(LiqCond) / dT / l;
            #endregion
        }

        #region Material
        /// <summary>
        /// The key "MT" here and "mT" below match the mass-rate fields that
        /// CapacityStream.MassPercentVap reads from the database.
        /// </summary>
        [ScDivQuantity("MT", true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME, Format = "#,0.0000")]
        public DivQuantity MassVaporRate { get; set; }

        [ScDivQuantity("mT", true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME, Format = "#,0.0000")]
        public DivQuantity MassLiqRate { get; set; }

        /// <summary>
        /// Computed on every read from the two phase mass rates with the DivQuantity + operator; it
        /// is never stored.
        /// </summary>
        [ScFormat("#,0.0000", NanMethod.CatchExcep)]
        public DivQuantity MassFlowRate {
            get {
                return MassLiqRate + MassVaporRate;
            }
        }

        /// <summary>
        /// Decides whether AfterRead overwrites the Vof read from input with the molar vapor
        /// fraction.
        /// </summary>
        [ScAttribute("VFM", false, true)]
        public bool IsVofMass { get; set; }

        /// <summary>
        /// Holds the Nv sum during AfterRead and afterwards the value passed through ToMassPerTime.
        /// </summary>
        [ScFormat("#,0.0000", NanMethod.CatchExcep)]
        public double MolarVaporRate { get; private set; }

        [ScFormat("#,0.0000", NanMethod.CatchExcep)]
        public double MolarLiqRate { get; private set; }

        [ScFormat("#,0.0000", NanMethod.CatchExcep)]
        public double AvgVaporMw { get; private set; }

        [ScFormat("#,0.0000", NanMethod.CatchExcep)]
        public double AvgLiquidMw { get; private set; }

        [ScQuantity("temp", false, UnitType = UnitConverter.TEMP, Format = "#,0.000")]
        public Quantity Temp { get; set; }

        [ScQuantity("pres", false, UnitType = UnitConverter.PRES, Format = "#,0.000")]
        public Quantity Pres { get; set; }

        [ScVal("Vof", false, Format = "#,0.000")]
        public double Vof { get; set; }

        [ScFormat("#,0.000", NanMethod.CatchExcep)]
        public double VofLiq { get; private set; }

        [ScFormat("#,0.000", NanMethod.CatchExcep)]
        public double VofMass { get; private set; }

        [ScFormat("#,0.000", NanMethod.CatchExcep)]
        public double VofMassLiq { get; private set; }

        /// <summary>
        /// LiqVolFrac is derived from this value as 1 - VapVolFrac in AfterRead.
        /// </summary>
        [ScVal("alpha", true, Format = "#,0.000")]
        public double VapVolFrac { get; set; }

        [ScFormat("#,0.000", NanMethod.CatchExcep)]
        public double LiqVolFrac { get; private set; }

        [ScVal("zeta", false, Format = "#,0.000")]
        public double Zeta { get; set; }

        [ScVal("eta", false, Format = "#,0.000")]
        public double Eta { get; set; }

        [ScQuantity("area", false, UnitType = UnitConverter.AREA, Format = "#,0.000")]
        public Quantity FlowArea { get; set; }

        #endregion

        #region Flow
        [ScQuantity("dt", false, UnitType = UnitConverter.TIME, Format = "#,0.000")]
        public Quantity FlowDura { get; set; }

        [ScQuantity("t", false, UnitType = UnitConverter.TIME, Format = "#,0.000")]
        public Quantity FlowBegin { get; set; }

        [ScFormat(NanMethod.CatchExcep)]
        public string FlowBeginTime { get; private set; }

        [ScVal("angle", false, Format = "#,0.000")]
        public double Angle { get; set; }

        [ScQuantity("elevation", false, UnitType = UnitConverter.LENGTH, Format = "#,0.000")]
        public Quantity Elevation { get; set; }

        #endregion

        #region Details
        [ScQuantity("rhov", true, UnitType = UnitConverter.DENMASS, Format = "#,0.000")]
        public Quantity VapDen { get; set; }

        [ScQuantity("rhol", true, UnitType = UnitConverter.DENMASS, Format = "#,0.000")]
        public Quantity LiqDen { get; set; }

        [ScVal("Zv", true, Format = "#,0.000")]
        public double VapComp { get; set; }

        [ScVal("Zl", true, Format = "E4")]
        public double LiqComp { get; set; }

        /// <summary>
        /// Read raw and later divided by the absolute-pressure factor in AfterRead, so the reported
        /// value differs from the stored one; the same holds for LiqIso.
        /// </summary>
        [ScVal("kappav", true, Format = "E4")]
        public double VapIso { get; set; }

        [ScVal("kappal", true, Format = "E4")]
        public double LiqIso { get; set; }

        /// <summary>
        /// Divided by the delta-temperature factor in AfterRead, as is LiqVolExp.
        /// </summary>
        [ScVal("betav", true, Format = "E4")]
        public double VapVolExp { get; set; }

        [ScVal("betal", true, Format = "E4")]
        public double LiqVolExp { get; set; }

        [ScFormat("E4", NanMethod.CatchExcep)]
        public double VapVolFlow { get; private set; }

        [ScFormat("E4", NanMethod.CatchExcep)]
        public double LiqVolFlow { get; private set; }

        [ScVal("scfh", true)]
        public double SCFH { get; set; }

        [ScVal("gpm", true)]
        public double GPM { get; set; }

        [ScDivQuantity("Hdot", true, UnitType1 = UnitConverter.ENERGY, UnitType2 = UnitConverter.TIME, Format = "E4")]
        public DivQuantity VapEnth { get; set; }

        [ScDivQuantity("hdot", true, UnitType1 = UnitConverter.ENERGY, UnitType2 = UnitConverter.TIME, Format = "E4")]
        public DivQuantity LiqEnth { get; set; }

        [ScDivQuantity("Udot", true, UnitType1 = UnitConverter.ENERGY, UnitType2 = UnitConverter.TIME, Format = "E4")]
        public DivQuantity VapEnergy { get; set; }

        [ScDivQuantity("udot", true, UnitType1 = UnitConverter.ENERGY, UnitType2 = UnitConverter.TIME, Format = "E4")]
        public DivQuantity LiqEnergy { get; set; }

        /// <summary>
        /// Rescaled in AfterRead to energy per time per temperature difference, as is LiqEntropy.
        /// </summary>
        [ScVal("Sdot", true, Format = "E4")]
        public double VapEntropy { get; set; }

        [ScVal("sdot", true, Format = "E4")]
        public double LiqEntropy { get; set; }

        [ScDivQuantity("Edot", true, UnitType1 = UnitConverter.ENERGY, UnitType2 = UnitConverter.TIME, Format = "E4")]
        public DivQuantity VapKinetic { get; set; }

        [ScDivQuantity("edot", true, UnitType1 = UnitConverter.ENERGY, UnitType2 = UnitConverter.TIME, Format = "E4")]
        public DivQuantity LiqKinetic { get; set; }

        [ScQuantity("uv", true, UnitType = UnitConverter.VELOCITY)]
        public Quantity VapFlowVelosity { get; set; }

        [ScQuantity("ul", true, UnitType = UnitConverter.VELOCITY)]
        public Quantity LiqFlowVelosity { get; set; }

        [ScQuantity("Cov", true, UnitType = UnitConverter.VELOCITY)]
        public Quantity VapSpeed { get; set; }

        [ScQuantity("Col", true, UnitType = UnitConverter.VELOCITY)]
        public Quantity LiqSpeed { get; set; }

        [ScVal("gamai", true, Format = "E5")]
        public double VapIdealCoef { get; set; }

        [ScVal("kv", true, Format = "E5")]
        public double VapRealCoef { get; set; }

        [ScQuantity("muv", true, UnitType = UnitConverter.VISCOSITY, Format = "E4")]
        public Quantity VapVisco { get; set; }

        [ScQuantity("mul", true, UnitType = UnitConverter.VISCOSITY, Format = "E4")]
        public Quantity LiqVisco { get; set; }

        /// <summary>
        /// Rescaled in AfterRead to energy per time per temperature difference per length, as is
        /// LiqCond.
        /// </summary>
        [ScVal("tconv", true, Format = "E4")]
        public double VapCond { get; set; }

        [ScVal("tconl", true, Format = "E4")]
        public double LiqCond { get; set; }

        [ScDivQuantity("sten", true, UnitType1 = UnitConverter.FORCE, UnitType2 = UnitConverter.LENGTH, Format = "E4")]
        public DivQuantity LiqTension { get; set; }

        #endregion

        /// <summary>
        /// Set only by the constructor; AfterRead reads the component flows and the mixture's
        /// CidList from it.
        /// </summary>
        private Stream stream;
        private const string modelUnitSystem = "flow";
    }

    /// <summary>
    /// Base for a relief device that collects scenario pairs and picks the one controlling the
    /// design.
    /// </summary>
    public abstract class AbstractReliefDevice : ReadonlyObject {

        private ScenarioPair controllingPair;
        private string designBasis;

        public AbstractReliefDevice(string name, bool shouldLoad) : base(name, shouldLoad) {
            ScenarioPairList = new List<ScenarioPair>();
        }

        /// <summary>
        /// ControllingPair caches its first non-null result, so pairs added to this list after that
        /// read are not considered.
        /// </summary>
        public List<ScenarioPair> ScenarioPairList { get; private set; }

        /// <summary>
        /// Takes the pair whose scenario has the largest valid RequiredArea, skipping null and
        /// not-applicable scenarios. The strict &gt; keeps the first of equal areas, and the -1
        /// start lets an area of 0 qualify. Example: areas 2, 5, 5 select the second pair. If
        /// nothing qualifies the result stays null and the list is rescanned on the next read.
        /// </summary>
        public ScenarioPair ControllingPair {
            get {
                if (controllingPair == null) {
                    double maxArea = -1;
                    foreach (ScenarioPair scPair in ScenarioPairList) {
                        Scenario inst = scPair.Sc;
                        if (inst != null && !inst.IsNotApp && inst.RequiredArea.IsValid &&
                            inst.RequiredArea.SiVal > maxArea) {
                            maxArea = inst.RequiredArea.SiVal;
                            controllingPair = scPair;
                        }
                    }
                }
                return controllingPair;
            }
        }

        /// <summary>
        /// Returns "" when there is no controlling pair; otherwise looks up the group type by the
        /// controlling scenario's name and caches its design basis. A null basis throws
        /// ApplicationException on each read, since nothing is cached in that case.
        /// </summary>
        public string DesignBasis {
            get {
                if (ControllingPair == null) {
                    return "";
                }
                if (designBasis == null) {
                    GroupType gt = Constants.GetGroupType(ControllingPair.Sc.Name);
                    designBasis = gt.DesignBasis;
                }
                if (designBasis == null) {
                    throw new ApplicationException("Cannot find the design basis for the scenarios!");
                }
                return designBasis;
            }
        }

    }

    /// <summary>
    /// Formats one stream's properties for capacity tables, reading lazily from the database.
    /// Cached values use -1 or null as "not yet loaded"; a NaN result also stays cached because NaN
    /// never equals -1 and is never below 0.
    /// </summary>
    public class CapacityStream {

        /// <summary>
        /// The match is exact and case-sensitive: "liq", "vap" and "2p" each set exactly one phase
        /// flag, and any other code, "LIQ" included, throws. So each property below falls into
        /// exactly one branch.
        /// </summary>
        public CapacityStream(string name, string state) {
            Name = name;
            if (state == "liq") {
                State = "LIQUID";
                Phase = "SINGLE";
                IsLiq = true;
            } else if (state == "vap") {
                State = "VAPOR";
                Phase = "SINGLE";
                IsVap = true;
            } else if (state == "2p") {
                State = "MULTIPHASE";
                Phase = "MULTIPLE";
                Is2P = true;
            } else {
                throw new ApplicationException(string.Format("Unknown state {0} for the stream {1}!", state, name));
            }
        }

        public string Name { get; private set; }

        public bool IsLiq { get; private set; }

        public bool IsVap { get; private set; }

        public bool Is2P { get; private set; }

        public string State { get; private set; }

        public string Phase { get; private set; }

        /// <summary>
        /// Pure phases give 100 or 0 without a database read. For multiphase, the vapor mass share
        /// is taken from the mT and MT fields. Example: liquid 3 and vapor 1 give 1*100/4 = 25. A
        /// missing field yields NaN through the default.
        /// </summary>
        public double MassPercentVap {
            get {
                if (massPercentVap == -1) {
                    if (IsVap) {
                        massPercentVap = 100;
                    } else if (IsLiq) {
                        massPercentVap = 0;
                    } else if (Is2P) {
                        string massName = string.Format("{0}.strm.o.mT", Name);
                        double liqMass = db.GetVal(massName, double.NaN);
                        massName = string.Format("{0}.strm.o.MT", Name);
                        double vapMass = db.GetVal(massName, double.NaN);
                        massPercentVap = vapMass * 100.0 / (vapMass + liqMass);
                    }
                }
                return massPercentVap;
            }
        }

        /// <summary>
        /// Finds the stream's mixture name, then that mixture's component weights, and averages
        /// them by vapor mole fraction. A missing Nv list or one shorter than the weight list gives
        /// NaN, and the shorter case is also logged. Example: Nv = [1, 3] with weights 10 and 20
        /// give 10/4 + 60/4 = 17.5.
        /// </summary>
        public double MwVal {
            get {
                if (mwVal < 0) {
                    mwVal = 0;
                    string mixName = db.GetDesc(string.Format("{0}.strm.i.Chem", Name), "");
                    List<double> cmw = db.GetList(string.Format("{0}.chem.o.mw", mixName));
                    List<double> vapoMolar;
                    if (!db.TryGetList(string.Format("{0}.strm.o.Nv", Name), out vapoMolar)) {
                        mwVal = double.NaN;
                        return mwVal;
                    }
                    if (vapoMolar.Count < cmw.Count) {
                        mwVal = double.NaN;
                        Helpers.Global.writeLog(string.Format("For stream {0}, the mixture {1} has {2} components, but the vapor molar flow rate only has {3} components!",
                            Name, mixName, cmw.Count, vapoMolar.Count), true, null);
                        return mwVal;
                    }
                    // With an all-zero Nv list the total is 0, so each term is 0/0 and the result
                    // is NaN.
                    double total = vapoMolar.Sum();
                    for (int i = 0; i < cmw.Count; ++i) {
                        mwVal += vapoMolar[i] * cmw[i] / total;
                    }
                }
                return mwVal;
            }
        }

        /// <summary>
        /// The stored liquid density is divided by 1000 to give the value shown as S.G. Example:
        /// 850 gives 0.850. A missing entry gives NaN.
        /// </summary>
        public double GravityVal {
            get {
                if (gravityVal < 0) {
                    if (db.TryGetVarEntryVal(string.Format("{0}.strm.o.rhol", Name), out gravityVal)) {
                        gravityVal /= 1000;
                    } else {
                        gravityVal = double.NaN;
                    }
                }
                return gravityVal;
            }
        }

        /// <summary>
        /// Empty for liquid streams or when the weight is NaN; otherwise formatted with thousands
        /// separators and three decimals.
        /// </summary>
        public string MwStr {
            get {
                if (IsLiq || double.IsNaN(MwVal)) return "";
                return MwVal.ToString("#,0.000");
            }
        }

        public string GravityStr {
            get {
                // The mirror of MwStr: empty for vapor streams or an unavailable gravity.
                if (IsVap || double.IsNaN(GravityVal)) return "";
                return GravityVal.ToString("#,0.000");
            }
        }

        /// <summary>
        /// Builds a labeled string for the table: vapor streams show the weight, liquid streams the
        /// gravity, with "NA" for NaN. Multiphase streams append whichever of the two is available.
        /// </summary>
        public string MwOrGravity {
            get {
                if (mwOrGravity == null) {
                    if (IsVap) {
                        if (double.IsNaN(MwVal)) {
                            mwOrGravity = "NA";
                        } else {
                            mwOrGravity = string.Format("Mw, v = {0:0.000}", MwVal);
                        }
                    } else if (IsLiq) {
                        if (double.IsNaN(GravityVal)) {
                            mwOrGravity = "NA";
                        } else {
                            mwOrGravity = string.Format("S.G., l = {0:0.000}", GravityVal);
                        }
                    } else if (Is2P) {
                        if (!double.IsNaN(MwVal)) {
                            mwOrGravity = string.Format("Mw = {0:0.000}", MwVal);
                        }
                        if (!double.IsNaN(GravityVal)) {
                            mwOrGravity += string.Format("S.G. = {0:0.000}", GravityVal);
                        }
                    }
                }
                return mwOrGravity;
            }
        }

        /// <summary>
        /// Values are converted with UnitTool.ToViscosity. The vapor values pass through an "E3"
        /// string and back, which rounds them to four significant figures before the 0.000
        /// formatting. The liquid-only branch skips that rounding.
        /// </summary>
        public string Viscosity {
            get {
                if (viscosity == null) {
                    if (IsVap) {
                        #region Vapor
                        double vis = db.GetVal(string.Format("{0}.strm.o.muv", Name), double.NaN);
                        vis = Convert.ToDouble(UnitTool.ToViscosity(vis).ToString("E3"));
                        viscosity = string.Format("Vap = {0:0.000}", vis);
                        #endregion
                    } else if (IsLiq) {
                        #region Liquid
                        double vis = db.GetVal(string.Format("{0}.strm.o.mul", Name), double.NaN);
                        vis = UnitTool.ToViscosity(vis);
                        viscosity = string.Format("Liq = {0:0.000}", vis);
                        #endregion
                    } else if (Is2P) {
                        #region 2P
                        double vis1 = db.GetVal(string.Format("{0}.strm.o.muv", Name), double.NaN);
                        vis1 = Convert.ToDouble(UnitTool.ToViscosity(vis1).ToString("E3"));
                        double vis2 = db.GetVal(string.Format("{0}.strm.o.mul", Name), double.NaN);
                        vis2 = Convert.ToDouble(UnitTool.ToViscosity(vis2).ToString("E3"));
                        viscosity = string.Format("Vap = {0:0.000}, Liq = {1:0.000}", vis1, vis2);
                        #endregion
                    }
                }
                return viscosity;
            }
        }

        /// <summary>
        /// Same layout as Viscosity, but the values are converted with UnitTool.TocP and are not
        /// rounded first.
        /// </summary>
        public string ViscosityCp {
            get {
                if (viscos == null) {
                    if (IsVap) {
                        #region Vapor
                        double vis = db.GetVal(string.Format("{0}.strm.o.muv", Name), double.NaN);
                        vis = UnitTool.TocP(vis);
                        viscos = string.Format("Vap = {0:0.000}", vis);
                        #endregion
                    } else if (IsLiq) {
                        #region Liquid
                        double vis = db.GetVal(string.Format("{0}.strm.o.mul", Name), double.NaN);
                        vis = UnitTool.TocP(vis);
                        viscos = string.Format("Liq = {0:0.000}", vis);
                        #endregion
                    } else if (Is2P) {
                        #region 2P
                        double vis1 = db.GetVal(string.Format("{0}.strm.o.muv", Name), double.NaN);
                        vis1 = UnitTool.TocP(vis1);
                        double vis2 = db.GetVal(string.Format("{0}.strm.o.mul", Name), double.NaN);
                        vis2 = UnitTool.TocP(vis2);
                        viscos = string.Format("Vap = {0:0.000}, Liq = {1:0.000}", vis1, vis2);
                        #endregion
                    }
                }
                return viscos;
            }
        }

        /// <summary>
        /// Given only for liquid and multiphase streams; vapor streams get "", which is cached like
        /// any other result.
        /// </summary>
        public string LiqViscosity {
            get {
                if (liqViscosity == null) {
                    if (IsLiq || Is2P) {
                        double vis = db.GetVal(string.Format("{0}.strm.o.mul", Name), double.NaN);
                        vis = UnitTool.ToViscosity(vis);
                        liqViscosity = string.Format("{0:0.000}", vis);
                    } else {
                        liqViscosity = "";
                    }
                }
                return liqViscosity;
            }
        }

        #region Used for table 3.3 page 1
        /// <summary>
        /// Reads Zv for vapor and multiphase streams and gives NaN for liquid streams without
        /// reading the database.
        /// </summary>
        [ScFormat("Z,v = {0:0.000}", NanMethod.Empty)]
        public double CompressFactor {
            get {
                if (compressFactor == -1) {
                    if (IsVap || Is2P) {
                        compressFactor = db.GetVal(string.Format("{0}.strm.o.Zv", Name), double.NaN);
                    } else {
                        compressFactor = double.NaN;
                    }
                }
                return compressFactor;
            }
        }

        /// <summary>
        /// Reads the kv field; a missing entry formats as NaN in the label.
        /// </summary>
        public string ExpansionCoeff {
            get {
                if (expansionCoeff == null) {
                    double value = db.GetVal(string.Format("{0}.strm.o.kv", Name), double.NaN);
                    expansionCoeff = string.Format("K,v = {0:0.000}", value);
                }
                return expansionCoeff;
            }
        }

        /// <summary>
        /// HeatRatio and HeatRatioVal read the same gamai key but cache separately, so each
        /// performs its own lookup once.
        /// </summary>
        public string HeatRatio {
            get {
                if (heatRatio == null) {
                    double value = db.GetVal(string.Format("{0}.strm.o.gamai", Name), double.NaN);
                    heatRatio = string.Format("Cp/Cv = {0:0.000}", value);
                }
                return heatRatio;
            }
        }

        public double HeatRatioVal {
            get {
                if (heatRatioVal == -1) {
                    heatRatioVal = db.GetVal(string.Format("{0}.strm.o.gamai", Name), double.NaN);
                }
                return heatRatioVal;
            }
        }
        #endregion

        #region privates
        private string mwOrGravity;
        private string viscosity;
        private string viscos;
        private string liqViscosity;
        private string expansionCoeff;
        private string heatRatio;
        /// <summary>
        /// The database reference is captured once, when the object is created.
        /// </summary>
        private DBManager db = SuperHelper.Db;
        /// <summary>
        /// -1 marks "not yet computed" for these numeric caches; MwVal and GravityVal test for any
        /// negative value instead.
        /// </summary>
        private double massPercentVap = -1;
        private double mwVal = -1;
        private double gravityVal = -1;
        private double compressFactor = -1;
        private double heatRatioVal = -1;
        #endregion
    }
}

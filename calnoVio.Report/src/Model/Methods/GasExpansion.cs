/*
 * Turns stored calculation results into filled report sections for two scenario types.
 * GasExpansion reads its relief rate from the results store once values are loaded, derives inlet
 * and outlet phase text and section titles, and fills a section by cloning a template table row
 * once per profile point and replacing @-placeholders with unit-converted numbers. Indoor switches
 * the shared unit system to "flow", then fills its section's row groups from time, temperature and
 * pressure series and from per-component lists read from the store. It removes the row groups it
 * has no data for. Both WireSection methods index into list properties, so those lists must be set
 * and non-empty first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Controls;

using calnoVio.ScObj.Attributes;
using calnoVio.ScObj;
using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using calnoVio.Report.Reports;
using calnoVio.DBObj;
using System.Windows.Markup;


namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// Scenario object for gas expansion. Its capacity members mostly forward to header values, and
    /// its two WireSection paths share one placeholder dictionary approach.
    /// </summary>
    public class GasExpansion : CalcObject, ICapacityObj
    {
        /// <summary>
        /// Backing field for ReliefRate, filled by AfterRead from either the outlet or the inlet
        /// Mdot entry in the store.
        /// </summary>
        private DivQuantity reliefRate;
        private string strName = null;
        private const string modelUnitSystem = "flow";
        /// <summary>
        /// Only read through InAxPos. No code here assigns it, so the report shows its default 0
        /// formatted as "0.000".
        /// </summary>
        private double inAxPos;

        /// <summary>
        /// The name is kept both in the base object and in strName; AfterRead builds store keys
        /// from this.Name.
        /// </summary>
        public GasExpansion(string name)
            : base(name, true)
        {
            strName = name;
        }

        public override string Key
        {
            get
            {
                return "scenario.gexp";
            }
        }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string GetDocName()
        {
            return "CalcGaseousExpansionSection";
        }

        public double InAxPos
        {
            get
            {
                return inAxPos;
            }
        }

        [ScVal("D", false, Format = "#.###")]
        public double D { get; set; }
        [ScVal("ui", false, IsOutput = true, Format = "#.###")]
        public double ui { get; set; }
        [ScVal("rhoi", false, IsOutput = true, Format = "#.###")]
        public double rhoi { get; set; }
        [ScVal("T", false, Format = "#.###")]
        public double T { get; set; }
        [ScVal("P", false, Format = "#.###")]
        public double P { get; set; }
        [ScVal("M", false, Format = "#.###")]
        public double M { get; set; }
        [ScVal("Co1", false, IsOutput = true, Format = "#.###")]
        public double Co1 { get; set; }

        [ScVal("z", false, IsOutput = true, Format = "#.###")]
        public double z { get; set; }

        [ScVal("De", false, IsOutput = true, Format = "#.###")]
        public double De { get; set; }
        [ScVal("ue", false, IsOutput = true, Format = "#.###")]
        public double ue { get; set; }
        [ScVal("rhoe", false, IsOutput = true, Format = "#.###")]
        public double rhoe { get; set; }
        [ScVal("Te", false, IsOutput = true, Format = "#.###")]
        public double Te { get; set; }
        [ScVal("Pe", false, Format = "#.###", IsOutput = true)]
        public double Pe { get; set; }
        [ScVal("Co2", false, IsOutput = true, Format = "#.###")]
        public double Co2 { get; set; }

        /// <summary>
        /// Zj and Rj are read in parallel by index in WireSection, so Rj needs at least as many
        /// entries as Zj.
        /// </summary>
        [ScQuantityList("Zj", false, IsOutput = true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Zj { get; set; }
        [ScQuantityList("Rj", false, IsOutput = true, UnitType = UnitConverter.LENGTH)]
        public List<Quantity> Rj { get; set; }

        /// <summary>
        /// Picks the outlet rate when EstimateArea is false and the inlet rate when it is true. For
        /// Name "A1" the keys are "A1.scenario.gexp.o.Mdot" or "A1.scenario.gexp.i.Mdot". A missing
        /// entry yields NaN, which ReliefRate's format attribute renders as empty.
        /// </summary>
        public override void AfterRead()
        {
            string key;
            if (this.EstimateArea == false)
            {
                key = string.Format("{0}.{1}.o.Mdot", this.Name, this.Key);
                this.ReliefRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, db.GetVal(key, double.NaN));
            }
            else
            {
                key = string.Format("{0}.{1}.i.Mdot", this.Name, this.Key);
                this.ReliefRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, db.GetVal(key, double.NaN));
            }
        }

        /// <summary>
        /// Fills the profile table first and then the scalar placeholders, using "#,0.000" so that
        /// 1234.5 prints as "1,234.500".
        /// </summary>
        public override void WireSection(Section section)
        {
            // The first row of this group is the template. It is serialized to XAML text before
            // the rows are cleared, so each profile point can get a fresh copy by parsing that
            // text again.
            TableRowGroup trg = XamlHelper.GetElementByName<TableRowGroup>(section, "trg_CalExpRadProfVars");
            string rowText = XamlWriter.Save(trg.Rows[0]);
            trg.Rows.Clear();

            // Zero Zj entries leave the group with no rows at all, because the template row was
            // already cleared.
            for (int i = 0; i < Zj.Count; i++)
            {
                TableRow row = XamlReader.Parse(rowText) as TableRow;
                Dictionary<string, string> dict = new Dictionary<string, string>();
                // Zj and Rj values are written with Val as stored, without the UnitTool conversion
                // applied to the scalar fields below.
                dict.Add("@Zj", Zj[i].Val.ToString("#,0.000"));
                dict.Add("@Rj", Rj[i].Val.ToString("#,0.000"));
                ObjectHelper.WireDict<TableRow>(row, dict);
                trg.Rows.Add(row);
            }

            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            // Each scalar passes through the UnitTool converter for its kind (length, velocity,
            // density, temperature, pressure, mass per time) before formatting. InAxPos is
            // formatted unconverted.
            dictionary.Add("@InAxPos", this.InAxPos.ToString("#,0.000"));
            dictionary.Add("@D", UnitTool.ToLen(this.D).ToString("#,0.000"));
            dictionary.Add("@ui", UnitTool.ToVelocity(this.ui).ToString("#,0.000"));
            dictionary.Add("@Co1", (UnitTool.ToVelocity(this.Co1)).ToString("#,0.000"));
            dictionary.Add("@rhoi", UnitTool.ToDensityMass(this.rhoi).ToString("#,0.000"));
            dictionary.Add("@T", UnitTool.ToTemp(this.T).ToString("#,0.000"));
            dictionary.Add("@P", UnitTool.ToP(this.P).ToString("#,0.000"));
            dictionary.Add("@z", UnitTool.ToLen(this.z).ToString("#,0.000"));
            dictionary.Add("@De", UnitTool.ToLen(this.De).ToString("#,0.000"));
            dictionary.Add("@ue", UnitTool.ToVelocity(this.ue).ToString("#,0.000"));
            dictionary.Add("@Co2", UnitTool.ToVelocity(this.Co2).ToString("#,0.000"));
            dictionary.Add("@rhoe", UnitTool.ToDensityMass(this.rhoe).ToString("#,0.000"));
            dictionary.Add("@Te", UnitTool.ToTemp(this.Te).ToString("#,0.000"));
            dictionary.Add("@Pe", UnitTool.ToP(this.Pe).ToString("#,0.000"));
            dictionary.Add("@M", UnitTool.ToMassPerTime(this.M).ToString("#,0.000"));
            // All @ keys are replaced across the whole section in one pass, after the profile rows
            // have been added.
            ObjectHelper.WireDict<Section>(section, dictionary);
        }

        #region Gas Expansion Header

        /// <summary>
        /// Selects which Mdot store entry AfterRead uses for ReliefRate.
        /// </summary>
        [ScAttribute("iopt", false, true)]
        public bool EstimateArea { get; set; }
        [ScQuantity("T", false, UnitType = UnitConverter.TEMP)]
        public Quantity Temp { get; set; }
        [ScQuantity("P", false, UnitType = UnitConverter.PRES)]
        public Quantity Pressure { get; set; }
        [ScQuantity("Pa", false, UnitType = UnitConverter.PRES)]
        public Quantity BackP { get; set; }
        [ScVal("Cd", false, Format = "0.000")]
        public double Kd { get; set; }

        /// <summary>
        /// Read-only view of the Cd value. Assigning Coeff throws NotSupportedException, so callers
        /// must set Kd instead.
        /// </summary>
        public override double Coeff
        {
            get { return this.Kd; }
            set { throw new NotSupportedException(); }
        }
        #endregion

        #region ICapacityObj Members

        /// <summary>
        /// NaN rates, such as a missing store entry, are shown as an empty cell under this format
        /// attribute.
        /// </summary>
        [ScFormat("#,0.00", NanMethod.Empty)]
        public override DivQuantity ReliefRate
        {
            get
            {
                return this.reliefRate;
            }
            set
            {
                this.reliefRate = value;
            }
        }

        public override Quantity RequiredArea
        {
            get;
            set;
        }

        /// <summary>
        /// Capacity is the same object as ReliefRate, so it reflects whichever Mdot key AfterRead
        /// chose.
        /// </summary>
        public DivQuantity DeviceCapacity
        {
            get
            {
                return this.ReliefRate;
            }
        }

        /// <summary>
        /// Always NaN, so with NanMethod.Empty this column is always blank for this scenario type.
        /// </summary>
        [ScFormat(NanMethod.Empty)]
        public double PercentPDrop
        {
            get
            {
                return double.NaN;
            }
        }

        [ScFormat(NanMethod.Empty)]
        public double PercentBackP
        {
            get
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// ReliefT and ReliefP pass through the header Temp and Pressure quantities unchanged.
        /// </summary>
        public Quantity ReliefT
        {
            get
            {
                return this.Temp;
            }
        }

        public Quantity ReliefP
        {
            get
            {
                return this.Pressure;
            }
        }

        [ScUnit("T", true, Unit = UnitName.Temp)]
        public double OutletTVal { get; set; }

        /// <summary>
        /// A NaN outlet temperature shows as an empty string; any other value uses two decimals
        /// with grouping, for example 1523.456 gives "1,523.46".
        /// </summary>
        public string OutletT 
        { 
            get 
            {
                if (double.IsNaN(OutletTVal))
                {
                    return "";
                }
                else
                {
                    return OutletTVal.ToString("#,0.00");
                }
            } 
        }

        [ScUnit("T", true, Unit = UnitName.Temp)]
        public double ExitTVal { get; set; }

        /// <summary>
        /// Same NaN-to-empty rule as OutletT, applied to ExitTVal.
        /// </summary>
        public string ExitTemperature
        {
            get
            {
                if (double.IsNaN(ExitTVal))
                {
                    return "";
                }
                else
                {
                    return ExitTVal.ToString("#,0.00");
                }
            }
        }

        #endregion

        /// <summary>
        /// The Support flag takes precedence over everything else. Otherwise the Stability flag
        /// picks "STABILITY" over "CAPACITY", and spare piping gets a suffix with no space. For
        /// piping "P1", stability and spare, the result is "RELIEF STABILITY COMMENTS - P1[SPARE]".
        /// </summary>
        public string GetCommentsSectionTitle(CapacityScenario capSc)
        {
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
            {
                return "TWO PHASE EXPANSION COMMENTS";
            }
            string eType = capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability) ? "STABILITY" : "CAPACITY";
            if (capSc.Piping.IsSpare)
            {
                return string.Format("RELIEF {0} COMMENTS - {1}[SPARE]", eType, capSc.Piping.Name);
            }
            else
            {
                return string.Format("RELIEF {0} COMMENTS - {1}", eType, capSc.Piping.Name);
            }
        }

        /// <summary>
        /// Same Support and Stability precedence as the comments title, but the piping name comes
        /// first and spare status is not shown, for example "P1 RELIEF CAPACITY INFORMATION".
        /// </summary>
        public string GetDataSectionTitle(CapacityScenario capSc)
        {
            if (capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
            {
                return "TWO PHASE GAS EXPANSION INFORMATION";
            }

            //Piping name - relief [capacity / stability] cal summary

            string eType = capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability) ? "STABILITY" : "CAPACITY";

            return string.Format("{0} RELIEF {1} INFORMATION", capSc.Piping.Name, eType);
        }

        /// <summary>
        /// The title is set before WireSection runs, so title text is never scanned for this
        /// object's @ placeholders.
        /// </summary>
        public void WireCapacitySection(Section sec, CapacityScenario capSc)
        {
            string title = GetDataSectionTitle(capSc);
            SectionHelpers.SetSectionTitle(sec, title);
            this.WireSection(sec);
        }

        /// <summary>
        /// HasFlag is true when every bit of Support is set in prop. Any value carrying Support
        /// therefore suppresses the stream section, even if other flags are also set.
        /// </summary>
        public bool ShouldGetStreamSection(ModelPropertyEnum prop)
        {
            return
                 prop.HasFlag(ModelPropertyEnum.Support) == false;
        }

        #region Inlet Phase
        [ScAttribute]
        public bool IsLiquid { get; set; }
        [ScAttribute]
        public bool IsSubcooled { get; set; }
        [ScAttribute]
        public bool IsVapor { get; set; }
        [ScAttribute]
        public bool IsTwophase { get; set; }
        [ScAttribute]
        public bool IsFlash { get; set; }

        #endregion

        #region Internal Phase
        [ScAttribute("iIsLiquid", true, true)]
        public bool iIsLiquid { get; set; }
        [ScAttribute("iIsSubcooled", true, true)]
        public bool iIsSubcooled { get; set; }
        [ScAttribute("iIsVapor", true, true)]
        public bool iIsVapor { get; set; }
        [ScAttribute("iIsTwophase", true, true)]
        public bool iIsTwophase { get; set; }

        #endregion

        #region Outlet Phase
        /// <summary>
        /// These outlet flags are read from the attributes named "IsLiquid" and so on, while the
        /// inlet flags above carry no explicit name. Together they form two separate sets of phase
        /// values.
        /// </summary>
        [ScAttribute("IsLiquid", true, true)]
        public bool oIsLiquid { get; set; }
        [ScAttribute("IsSubcooled", true, true)]
        public bool oIsSubcooled { get; set; }
        [ScAttribute("IsVapor", true, true)]
        public bool oIsVapor { get; set; }
        [ScAttribute("IsTwophase", true, true)]
        public bool oIsTwophase { get; set; }
        [ScAttribute("IsFlash", true, true)]
        public bool oIsFlash { get; set; }

        #endregion

        /// <summary>
        /// The first true flag wins in the order vapor, liquid, two phase, subcooled. Flash is only
        /// consulted when none of those is set.
        /// </summary>
        public string InitialPhase
        {
            get
            {
                if (this.IsVapor)
                {
                    return "VAPOR";
                }
                else if (this.IsLiquid)
                {
                    return "LIQUID";
                }
                else if (this.IsTwophase)
                {
                    return "TWO PHASE";
                }
                else if (this.IsSubcooled)
                {
                    return "SUBCOOLED LIQUID";
                }
                else if(this.IsFlash)
                {
                    // For a flash inlet, the internal phase flags decide, checked in a different
                    // order: liquid before vapor. If both iIsLiquid and iIsVapor are true, the
                    // result is "LIQUID". If no internal flag is set, the result falls through to
                    // "".
                    if(this.iIsLiquid)
                    {
                        return "LIQUID";
                    }
                    else if (this.iIsVapor)
                    {
                        return "VAPOR";
                    }
                    else if (this.iIsTwophase)
                    {
                        return "TWO PHASE";
                    }
                    else if (this.iIsSubcooled)
                    {
                        return "SUBCOOLED LIQUID";
                    }

                }
                return "";
            }
        }

        /// <summary>
        /// Outlet phase text uses the same order as the inlet check, vapor first. It has no flash
        /// fallback, so oIsFlash has no effect on this text.
        /// </summary>
        public string FinalPhase
        {
            get
            {
                if (this.oIsVapor)
                {
                    return "VAPOR";
                }
                else if (this.oIsLiquid)
                {
                    return "LIQUID";
                }
                else if (this.oIsTwophase)
                {
                    return "TWO PHASE";
                }
                else if (this.oIsSubcooled)
                {
                    return "SUBCOOLED LIQUID";
                }
                return "";
            }
        }

        #region ICapacityObj Members


        /// <summary>
        /// HasLiq and HasVap are both constant true for this scenario type.
        /// </summary>
        public bool HasLiq
        {
            get { return true; }
        }

        public bool HasVap
        {
            get { return true; }
        }

        /// <summary>
        /// Adds nothing to the dictionary; page values come only through WireSection.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }


        #endregion
    }

    /// <summary>
    /// Indoor scenario report: time, temperature and pressure series plus per-component mass and
    /// rate data read from the store by component index.
    /// </summary>
    public class Indoor : SimpleCalcObject
    {

        #region Member Variables

        string name;

        Quantity po;
        Quantity aing;
        /// <summary>
        /// Backing list for PressList, whose elements are rescaled when the list is assigned.
        /// </summary>
        List<Quantity> pressList;

        private const string modelUnitSystem = "flow";

        #endregion

        #region Object Methods

        public Indoor(string name)
            : base(name)
        {
            this.name = name;
        }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key
        {
            get
            {
                return "scenario.indoor";
            }
        }

        public override string GetDocName()
        {
            return "CalcIndoorSection";
        }

        /// <summary>
        /// The mixture named by mixName is fetched from ObjectCache in WireSection. Its component
        /// count and order drive the store keys read by both fill methods.
        /// </summary>
        [ScAttribute("scenario.i.Piping", false, true, IsFull = true)]
        public string strPiping { get; set; }

        [ScAttribute("mfrac", false, true)]
        public List<double> mfrac { get; set; }

        [ScQuantity("To", false, IsOutput = false, UnitType = UnitConverter.TEMP)]
        public Quantity To { get; set; }

        [ScQuantity("Po", false, IsOutput = false, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public Quantity Po
        {
            get
            {
                return po;
            }
            set
            {
                po = value;
            }
        }

        [ScAttribute("MinM", false, true, IsOutput = false)]
        public double MinLiquid { get; set; }

        [ScAttribute("Ingest", false, true, IsOutput = false)]
        public bool Ingest { get; set; }

        [ScQuantity("Aing", false, IsOutput = false, UnitType = UnitConverter.AREA)]
        public Quantity Aing
        {
            get
            {
                return aing;
            }
            set
            {
                aing = value;
            }
        }


        [ScAttribute("CPH", false, true, IsOutput = false)]
        public double CPH { get; set; }

        [ScAttribute("mK", false, true, IsOutput = false)]
        public double mK { get; set; }

        [ScQuantity("Pa", false, IsOutput = false, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public Quantity Pa { get; set; }

        [ScAttribute("Nd", false, true, IsOutput = false)]
        public int Nd { get; set; }

        [ScQuantity("delP", false, IsOutput = false, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public Quantity delP { get; set; }

        [ScQuantity("delT", false, IsOutput = false, UnitType = UnitConverter.TEMP)]
        public Quantity delT { get; set; }

        [ScDivQuantity("dTad", false, IsOutput = false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity dTad { get; set; }

        [ScAttribute("scenario.i.Mixture", false, true, IsFull = true)]
        public string mixName { get; set; }

        [ScQuantityList("Time", false, IsOutput =true, UnitType = UnitConverter.TIME)]
        public List<Quantity> lstTime { get; set; }

        [ScQuantityList("Temp", false, IsOutput = true, UnitType = UnitConverter.TEMP)]
        public List<Quantity> lstTemp { get; set; }

        /// <summary>
        /// Assigning the list multiplies every element's SiVal by 1,000,000 in place. The scaled
        /// values are the ones later passed to UnitTool.ToP.
        /// </summary>
        [ScQuantityList("Pres", false, IsOutput = true, UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> PressList 
        {
            get
            {
                return pressList;
            }
            set
            {
                pressList = value;
                // A list of 0.1 and 0.25 becomes 100000 and 250000. The Quantity objects in the
                // assigned list are themselves modified.
                for (int i = 0; i < pressList.Count; i++)
                {
                    pressList[i].SiVal = pressList[i].SiVal * 1000000;
                }
            }
        }

        #endregion

        /// <summary>
        /// Indoor supports no coefficient; both reading and writing Coeff throw
        /// NotSupportedException.
        /// </summary>
        public override double Coeff
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Fills four row groups in order: summary deltas, the mixture table, user flow data, and
        /// the first-flow and mass-rate tables. lstTime, lstTemp and PressList must each hold at
        /// least one value, and their index 1 is used when lstTime has two or more.
        /// </summary>
        public override void WireSection(Section section)
        {
            double totalFinalMassSpeed = 0;
             // Both the shared UnitManager and UnitTool are switched to "flow" before any
             // conversion, and they are not switched back afterwards. Every UnitTool call below,
             // and any later caller, sees this system.
             UnitManager.Instance.UnitSystem = modelUnitSystem;
             UnitTool.UnitSystem             = modelUnitSystem;
            try
            {
                // mix must be non-null for the mixture steps; a failure there is absorbed by the
                // catch below.
                Mixture mix = ObjectCache.Get<Mixture>(this.mixName);

                TableRowGroup trgIndoorDispersion = section.FindName("trg_indoor_dispersion") as TableRowGroup;
                TableRowGroup trgUserSpecifiedFlowData = section.FindName("trg_user_specified_flow_data") as TableRowGroup;
                TableRowGroup trgFirstFlowData = section.FindName("trg_first_flow_data") as TableRowGroup;

                TableRowGroup trgMixtureMassTime = section.FindName("trg_mixture_mass_time") as TableRowGroup;
                Dictionary<string, string> dict = new Dictionary<string, string>();
                Dictionary<string, string> dictMassTime = new Dictionary<string, string>();
                dict.Add("@TimeInitial", UnitTool.ToTime(this.lstTime[0].SiVal).ToString("#,0.000"));
                dict.Add("@TimeFinal", UnitTool.ToTime(this.lstTime[this.lstTime.Count() - 1].SiVal).ToString("#,0.000"));
                double timeInitial = UnitTool.ToTime(this.lstTime[0].SiVal);
                double timeFinal = UnitTool.ToTime(this.lstTime[this.lstTime.Count() - 1].SiVal);
                // The difference is taken after conversion to display units. With times 0 and 120,
                // @diffTime is "120.000"; temperature and pressure deltas follow the same pattern.
                double diffTime = timeFinal - timeInitial;
                dict.Add("@diffTime", diffTime.ToString("#,0.000"));

                dict.Add("@TempInitial", UnitTool.ToTemp(this.lstTemp[0].SiVal).ToString("#,0.000"));
                dict.Add("@TempFinal", UnitTool.ToTemp(this.lstTemp[this.lstTemp.Count() - 1].SiVal).ToString("#,0.000"));
                double tempInit = UnitTool.ToTemp(this.lstTemp[0].SiVal);
                double tempFinal = UnitTool.ToTemp(this.lstTemp[this.lstTemp.Count() - 1].SiVal);
                double diffTemp = tempFinal - tempInit;
                dict.Add("@diffTemp", diffTemp.ToString("#,0.000"));

                double presInitial = UnitTool.ToP(this.PressList[0].SiVal);
                double presFinal = UnitTool.ToP(this.PressList[this.PressList.Count() - 1].SiVal);
                dict.Add("@PresInitial", presInitial.ToString("#,0.000"));
                dict.Add("@PresFinal", presFinal.ToString("#,0.000"));

                double diffPres = presFinal - presInitial;
                dict.Add("@diffPres", diffPres.ToString("#,0.000"));
                ObjectHelper.WireDict<TableRowGroup>(trgIndoorDispersion, dict);
                // The same dictionary is reused for each row group, so it is cleared after every
                // WireDict call to keep keys from colliding on the next Add.
                dict.Clear();

                // Builds the per-component initial and final mass rows before the flow sections
                // are filled.
                this.FillInitialFinalTable(mix, section);

                dict.Add("@Ingest", this.Ingest.ToString());
                dict.Add("@Aing", UnitTool.ToArea(this.Aing.SiVal).ToString("#,0.000"));
                dict.Add("@CPH", this.CPH.ToString("#,0.000"));
                dict.Add("@mK", this.mK.ToString("#,0.000"));
                dict.Add("@Pa", UnitTool.ToP(this.Pa.SiVal).ToString("#,0.000"));

                ObjectHelper.WireDict<TableRowGroup>(trgUserSpecifiedFlowData, dict);
                dict.Clear();

                // True only when lstTime has at least two samples. The values at index 1 then feed
                // the first-flow row, and PressList and lstTemp must also have an index 1.
                if (this.lstTime.Count() - 1 > 0)
                {
                    dict.Add("@DevOpeningTime", UnitTool.ToTime(this.lstTime[1].SiVal).ToString("#,0.000"));
                    dict.Add("@OutPres", UnitTool.ToP(this.PressList[1].SiVal).ToString("#,0.000"));
                    dict.Add("@OutTemp", UnitTool.ToTemp(this.lstTemp[1].SiVal).ToString("#,0.000"));

                    dict.Add("@ExitOutPres", UnitTool.ToP(this.PressList[1].SiVal).ToString("#,0.000"));
                    dict.Add("@ExitOutTemp", UnitTool.ToTemp(this.lstTemp[1].SiVal).ToString("#,0.000"));

                    // The first-flow impulse is always written as the fixed text "0.00".
                    dict.Add("@FirstFlowImpulse", "0.00");

                    ObjectHelper.WireDict<TableRowGroup>(trgFirstFlowData, dict);
                    dict.Clear();
                }
                else
                {
                    // With a single time sample, the first-flow header and data groups are removed
                    // from the third block of the section. This relies on that block being the
                    // Table that holds them.
                    Table vF = section.Blocks.FirstBlock.NextBlock.NextBlock as Table;
                    TableRowGroup UnusedGroup = XamlHelper.GetElementByName<TableRowGroup>(section, "trg_first_flow_data_header");
                    vF.RowGroups.Remove(UnusedGroup);

                    TableRowGroup UnusedGroup2 = XamlHelper.GetElementByName<TableRowGroup>(section, "trg_first_flow_data");
                    vF.RowGroups.Remove(UnusedGroup2);
                }

                // Mass-rate rows are only built when the mixture has component names. Otherwise
                // the header group is removed from the fourth block, assumed to be its Table.
                if (mix.Names.Count() > 0)
                {
                    // Same template pattern as the mixture table: the first row is saved as XAML
                    // text, the group is cleared, and one parsed copy is added per component.
                    string rowText = XamlWriter.Save(trgMixtureMassTime.Rows[0]);
                    trgMixtureMassTime.Rows.Clear();

                    // Rates come back in store units and in mixture index order, so
                    // lstMassSpeed[i] lines up with mix.Names[i]. The sum is converted only once,
                    // at the end.
                    List<double> lstMassSpeed =  this.FillMassSpeedTable(mix, section);
                    for (int i = 0; i < mix.Names.Count(); i++)
                    {
                        dictMassTime.Clear();
                        dictMassTime.Add("@Name", mix.Names[i]);
                        dictMassTime.Add("@CurMassUnit", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS));
                        dictMassTime.Add("@CurTime", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                        dictMassTime.Add("@MassTime", UnitTool.ToMassPerTime(lstMassSpeed[i]).ToString("#,0.000"));
                        dictMassTime.Add("@Mw", mix.MwList[i].ToString("#,0.000"));
                        // The running total is kept in store units. Components with rates 2 and 3
                        // give 5 before ToMassPerTime converts it for @VaporFlowRate.
                        totalFinalMassSpeed += lstMassSpeed[i];
                        string wiredString = StringHelper.WireDict(rowText, dictMassTime, true);
                        trgMixtureMassTime.Rows.Add(XamlReader.Parse(wiredString) as TableRow);
                    }
                    string totalFinalWeightRate = UnitTool.ToMassPerTime(totalFinalMassSpeed).ToString("#,0.000");
                    // The total is added to dictMassTime after the last component's keys, and the
                    // whole dictionary is wired into the first-flow group. That group receives
                    // @VaporFlowRate along with the last component's values.
                    dictMassTime.Add("@VaporFlowRate", totalFinalWeightRate);
                    ObjectHelper.WireDict<TableRowGroup>(trgFirstFlowData, dictMassTime);

                    dictMassTime.Clear();
                }
                else
                {
                    Table vF = section.Blocks.FirstBlock.NextBlock.NextBlock.NextBlock as Table;
                    TableRowGroup UnusedGroup = XamlHelper.GetElementByName<TableRowGroup>(section, "trg_mixture_mass_time_header");
                    vF.RowGroups.Remove(UnusedGroup);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the wiring where it happened; the section keeps whatever was
                // filled before the failure, and the message is only held in a local.
                string msg = ex.Message;
            }
        }

        /// <summary>
        /// For each component i, reads store list "&lt;name&gt;.scenario.indoor.o.MC.&lt;i&gt;" and
        /// takes its first and last entries as initial and final mass. It then adds one row per
        /// component and a totals row.
        /// </summary>
        public void FillInitialFinalTable(Mixture mix, Section sec)
        {
            double initialSum = 0;
            double inVal = 0;
            double finalSum = 0;
            double finalVal = 0;
            double changePerMixture = 0;
            double totalChangePerMixture = 0;
            string curMassUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS);
            TableRowGroup trgMixture = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_mixture");
            // The first row of trg_mixture is the template, saved as text before the group is
            // cleared.
            string rowText = XamlWriter.Save(trgMixture.Rows[0]);
            trgMixture.Rows.Clear();

            for (int i = 0; i < mix.Count; i++)
            {
                string key = string.Format("{0}.scenario.indoor.o.MC.{1}", this.name, i);
                List<double> lstMass = this.db.GetList(key);
                // Values are converted to the current mass unit before summing, so the totals are
                // in display units. Store values 10 and 4 give a change of -6 for that component.
                inVal = UnitTool.ToMass(lstMass[0]);
                initialSum += inVal;
                finalVal = UnitTool.ToMass(lstMass[lstMass.Count() - 1]);
                finalSum += finalVal;
                changePerMixture = finalVal - inVal;
                // Summing the per-component changes gives the same value as finalSum minus
                // initialSum.
                totalChangePerMixture +=changePerMixture;

                Dictionary<string, string> dictMixture = new Dictionary<string, string>()
                {    
                    {"@Name", mix.Names[i]},   
                    {"@CurMassUnit" ,curMassUnit},
                    {"@Initial", inVal.ToString("#,0.000")},
                    {"@Final",  finalVal.ToString("#,0.000")},
                    {"@Change", changePerMixture.ToString("#,0.000")},
                    {"@Mw",mix.MwList[i].ToString("#,0.000")}
                };

                string wiredString = StringHelper.WireDict(rowText, dictMixture, true);
                trgMixture.Rows.Add(XamlReader.Parse(wiredString) as TableRow);
            }

            // The totals template is taken from trg_mixture_total, which is then cleared. The
            // filled totals row is appended to trg_mixture, after the component rows.
            TableRowGroup trgMixtureTotal = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_mixture_total");
            rowText = XamlWriter.Save(trgMixtureTotal.Rows[0]);
            trgMixtureTotal.Rows.Clear();

            Dictionary<string, string> dictTotal = new Dictionary<string, string>()
                {    
                    {"@Initial_Total", initialSum.ToString("#,0.00")},   
                    {"@Final_Total" , finalSum.ToString("#,0.00")},
                    {"@Change_Total",  totalChangePerMixture.ToString("#,0.00")}                    
                };

            string wiredTotalString = StringHelper.WireDict(rowText, dictTotal, true);
            trgMixture.Rows.Add(XamlReader.Parse(wiredTotalString) as TableRow);


        }

        /// <summary>
        /// Returns one rate per component, in store units and mixture index order. Each rate is
        /// read from store list "&lt;name&gt;.scenario.indoor.o.Ndot.&lt;i&gt;".
        /// </summary>
        public List<double> FillMassSpeedTable(Mixture mix, Section sec)
        {
            List<double> lstMassSpeed = new List<double>();
            

            for (int i = 0; i < mix.Count; i++)
            {
                string key = string.Format("{0}.scenario.indoor.o.Ndot.{1}", this.name, i);
                List<double> lstNDot = this.db.GetList(key);

                // Only the second stored value is used, multiplied by that component's MwList
                // entry; 0.5 with Mw 44 gives 22. Each list needs at least two entries.
                double massRate = lstNDot[1] * mix.MwList[i];

                lstMassSpeed.Add(massRate);
                // Clears the list object returned by the store once its value has been taken.
                lstNDot.Clear();

            }

            return lstMassSpeed;
        }


        /// <summary>
        /// Adds nothing; all Indoor page values are written by WireSection.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
            
        }
    }
  
}

/*
 * Turns the stored results of one mugf scenario into chart sections for a report. AfterRead
 * converts the ScAttribute-bound time, temperature, pressure and heat lists in place and derives
 * heat-flux lists from a vessel area, so it has to run before the charts that read those lists.
 * DrawCharts hands each chart method to PrintGraph, which runs it only when its page and bit are
 * selected and appends any non-null Section to the block list. The per-compound charts instead
 * fetch their series from the database by key, and GetNumMixtures sets how many compounds they
 * plot. Assigning Compounds or changing the mass or mole basis renormalizes the compound
 * fractions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.DBObj;
using calnoVio.ioUnit;
using calnoVio.Databanks;
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System.Linq;
using Helpers;
using calnoVio.ReportCommon;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Builds the chart sections for one mugf scenario. Series come either from the
    /// ScAttribute-bound list properties or straight from the database by key, and each chart is
    /// returned as a Section, or as null when there is nothing to plot or it fails.
    /// </summary>
    public class MugfChartHelper : ReadonlyObject
    {
        //compound bank manager to handle compound properties (Properties such as molecular weight - MW etc in Lpool)
        private CompoundBankManager compoundBankManager = new CompoundBankManager();
        /// <summary>
        /// Both theUnitSystem and the GetAbsolutePUnit call that fills absPressUnitString use this
        /// one value, so changing it changes both together.
        /// </summary>
        private const string modelUnitSystem = "";
        /// <summary>
        /// AfterRead passes this unit code to P_Type.ToCurrent for every PressList point. Changing
        /// it changes how each stored top pressure is read before the pressure charts plot
        /// PressList without converting it again.
        /// </summary>
        private const int Press_const = 9;

        #region base units
        /// <summary>
        /// These display strings are field initializers, so they are read once when the helper is
        /// constructed. A unit change made after construction does not reach the axis and legend
        /// titles that use them, while the BaseLineChart charts call GetCurrentUnitDisplay each
        /// time they run.
        /// </summary>
        string areaUnitString = UnitTool.Area_Type.CurrentUnit.UnitDisplay;
        string energyUnitString = UnitTool.Energy_Type.CurrentUnit.UnitDisplay;
        string forceUnitString = UnitTool.Force_Type.CurrentUnit.UnitDisplay;
        string lengthUnitString = UnitTool.Len_Type.CurrentUnit.UnitDisplay;
        string massUnitString = UnitTool.Mass_Type.CurrentUnit.UnitDisplay;
        string powerUnitString = UnitTool.Power_Type.CurrentUnit.UnitDisplay;
        string pressureUnitString = UnitTool.P_Type.CurrentUnit.UnitDisplay;
        string tempUnitString = UnitTool.Temp_Type.CurrentUnit.UnitDisplay;
        string timeUnitString = UnitTool.Time_Type.CurrentUnit.UnitDisplay;
        string velosityUnitString = UnitTool.Vol_Type.CurrentUnit.UnitDisplay;
        string viscosityUnitString = UnitTool.Viscosity_Type.CurrentUnit.UnitDisplay;
        string volumeUnitString = UnitTool.Vol_Type.CurrentUnit.UnitDisplay;
        string absPressUnitString = UnitTool.GetAbsolutePUnit(modelUnitSystem);
        #endregion

        /// <summary>
        /// modelDesc is looked up once at construction and passed as the second argument to every
        /// BaseChart and BaseLineChart built in this class, so every chart produced here carries
        /// the same model description.
        /// </summary>
        string modelDesc = Constants.Model_Name_Dict["mugf"];
        /// <summary>
        /// This is the size of one kelvin step in the current temperature unit, so it suits
        /// differences and rates rather than absolute temperatures. For example, it is 1 for
        /// Celsius and 1.8 for Fahrenheit.
        /// </summary>
        double dTu = calnoVio.ScObj.UnitTool.Temp_Type.SiToCurrent(274.15) - calnoVio.ScObj.UnitTool.Temp_Type.SiToCurrent(273.15);
        /// <summary>
        /// DrawCharts passes strName to the phase-envelope helper twice: once as its constructor
        /// argument and once as the scenario name for each envelope chart method.
        /// </summary>
        string strName;

        /// <summary>
        /// The name goes to the ReadonlyObject base together with true, and a copy is kept in
        /// strName so that DrawCharts can hand it to the phase-envelope helper.
        /// </summary>
        public MugfChartHelper(string name)
            : base(name, true)
        {
            strName = name;
        }

        /// <summary>
        /// Returns the fixed modelUnitSystem constant. Nothing in this class assigns it, so every
        /// call returns the same value.
        /// </summary>
        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public List<double> Cid { get; set; }

        /// <summary>
        /// NormalizeCompoundFractions writes into this list and MoleFractionCOR by index. Both
        /// lists therefore have to be created and sized before Compounds is first assigned or the
        /// basis is changed while Compounds is set, because either step runs that normalization.
        /// </summary>
        public List<double> MassFractionCOR { get; set; }

        public List<double> MoleFractionCOR { get; set; }

        /// <summary>
        /// Key forms the middle part of every entry that GetFullEntry builds, so changing it moves
        /// the entries that SetInt writes, including the stored basis flag.
        /// </summary>
        public override string Key
        {
            get { return "scenario.mugf"; }
        }

        public string strMixture;
        /// <summary>
        /// Inside the chart methods a local iNumCompounds, set from GetNumMixtures, hides this
        /// field, so those methods never read or change it.
        /// </summary>
        public int iNumCompounds;

        /// <summary>
        /// This is the backing field for Compounds. Assigning the field directly skips the
        /// normalization that the property setter runs.
        /// </summary>
        List<MixtureCompound> compounds;
        public List<MixtureCompound> Compounds
        {
            get { return compounds; }
            set
            {
                // A null list is stored first and then passed on to NormalizeCompoundFractions,
                // where the PrepareFractions loop throws. The field has already been replaced by
                // then, so after the exception it holds the null.
                compounds = value;
                // Assigning the list normalizes on the basis that UseMassBasis selects.
                NormalizeCompoundFractions(useMassBasis);
            }
        }

        /// <summary>
        /// Treats each compound's UserData as a mass when p_useMass is true and as moles otherwise,
        /// then derives the other quantity through MW. For example, masses 2 and 6 give mass
        /// fractions 0.25 and 0.75. When a total is zero, every fraction of that kind is set to 0
        /// instead of dividing. A zero MW makes the moles infinite.
        /// </summary>
        public void NormalizeCompoundFractions(bool p_useMass)
        {
            // NaN fractions are reset to 0 first, so a NaN left over from an earlier calculation
            // does not carry into the totals.
            PrepareFractions();

            // Both totals are accumulated in the same pass, whichever basis is chosen, so every
            // compound adds to both the mass total and the mole total.
            double totalMoles = 0;
            double totalMass = 0;

            // Worked example on the mass basis: masses 2 and 6 with MW 2 and 3 give moles 1 and 2,
            // a mole total of 3, and mole fractions of 1/3 and 2/3, next to mass fractions of 0.25
            // and 0.75.
            if (p_useMass)
            {
                foreach (MixtureCompound c in Compounds)
                {
                    // UserData overwrites Mass on every call, so a Mass set elsewhere does not
                    // survive a renormalization on the mass basis.
                    c.Mass = c.UserData;
                    // With a zero MW, a positive mass gives infinite moles, and zero mass gives
                    // 0/0 = NaN. A NaN then makes totalMoles NaN, which fails the > 0 test below,
                    // so every mole fraction becomes 0.
                    c.Mole = c.Mass / c.MW;
                    totalMass += c.Mass;
                    totalMoles += c.Mole;
                }
            }
            else
            {
                foreach (MixtureCompound c in Compounds)
                {
                    // On the mole basis UserData is taken as moles. For example, UserData 1 and 2
                    // with MW 2 and 3 give masses 2 and 6, the mirror of the mass-basis example
                    // above.
                    c.Mole = c.UserData;
                    c.Mass = c.Mole * c.MW;
                    totalMass += c.Mass;
                    totalMoles += c.Mole;
                }
            }
            // The fraction loop runs only after both totals are complete. Dividing inside the
            // accumulation loop would use partial sums and give wrong fractions for every compound
            // but the last.
            for (int i = 0; i < Compounds.Count; i++)
            {
                // The test is greater than zero, not non-zero, so a negative total also sets every
                // fraction to 0. A NaN total does the same, because NaN > 0 is false.
                if (totalMass > 0)
                {
                    Compounds[i].MassFraction = Compounds[i].Mass / totalMass;
                }
                else
                {
                    Compounds[i].MassFraction = 0;
                }

                // An infinite mole total passes this test. A compound with finite moles then gets
                // 0 and the compound with infinite moles gets NaN, because infinity divided by
                // infinity is NaN.
                if (totalMoles > 0)
                {
                    Compounds[i].MoleFraction = Compounds[i].Mole / totalMoles;
                }
                else
                {
                    Compounds[i].MoleFraction = 0;
                }
            }
            // This assigns by index rather than adding, so MassFractionCOR and MoleFractionCOR
            // must already hold at least Compounds.Count entries, or the indexer throws.
            for (int i = 0; i < Compounds.Count; i++)
            {
                MassFractionCOR[i] = Compounds[i].MassFraction;
                MoleFractionCOR[i] = Compounds[i].MoleFraction;
            }
        }

        /// <summary>
        /// Checking if it is correct
        /// </summary>
        public void PrepareFractions()
        {
            // Each compound is checked on its own, so a NaN value resets only that compound's
            // fraction. A null Compounds list throws here, before NormalizeCompoundFractions
            // reaches its totals.
            foreach (MixtureCompound mfm in Compounds)
            {
                if (double.IsNaN(mfm.MassFraction))
                {
                    mfm.MassFraction = 0;
                }
                if (double.IsNaN(mfm.MoleFraction))
                {
                    mfm.MoleFraction = 0;
                }
                // A NaN Mass or Mole clears the matching fraction, not the Mass or Mole value
                // itself.
                if (double.IsNaN(mfm.Mass))
                {
                    mfm.MassFraction = 0;
                }
                // This test comes after the fraction tests, so a NaN Mole zeroes MoleFraction even
                // when the fraction itself held a valid number.
                if (double.IsNaN(mfm.Mole))
                {
                    mfm.MoleFraction = 0;
                }
            }
        }

        /// <summary>
        /// The field defaults to false. A new helper therefore starts on the mole basis, and the
        /// first Compounds assignment reads UserData as moles unless UseMassBasis is set before it.
        /// </summary>
        private bool useMassBasis;
        public bool UseMassBasis
        {
            get { return useMassBasis; }
            set
            {
                // Returning early on an unchanged value avoids a database write and a
                // renormalization.
                if (value == useMassBasis) return;
                useMassBasis = value;

                // The stored "opt" value is 0 for the mass basis and 1 for the mole basis.
                int massBasis = useMassBasis ? 0 : 1;
                // The entry is written before the static flag and before renormalization. If
                // SetInt throws, the field has already changed, but MixtureCompound.UseMassBasis
                // and the compound fractions keep their earlier state.
                SetInt(massBasis, "opt");

                /*The static value here should in theory be set to the object's MixtureCompound.UseMassBasis,
                 * but since that would use the MixtureCompound class in three models and would possibly break 
                 * Lpool and Lnfpa reports, I am hoping it can stay static. We can probably test it at some
                 * time.*/
                MixtureCompound.UseMassBasis = value;

                // Compounds can still be null when the basis is set first. The basis is then only
                // recorded, and the Compounds setter normalizes later on whichever basis is
                // current.
                if (Compounds != null)
                {
                    NormalizeCompoundFractions(useMassBasis);
                }
            }
        }

        /// <summary>
        /// Writes an integer under the key that GetFullEntry builds. isOutput selects the "o"
        /// segment instead of "i", and the default writes an input entry.
        /// </summary>
        protected void SetInt(int val, string entry, bool isOutput = false)
        {
            db.SetVarEntryVal(GetFullEntry(entry, isOutput), val);
        }

        /// <summary>
        /// Name and Key scope the entry to this scenario, following the same
        /// "{Name}.scenario.mugf.i.…" pattern that AfterRead uses when it reads the usejacket flag
        /// directly.
        /// </summary>
        protected string GetFullEntry(string entry, bool isOutput = false)
        {
            // For example, name "V1", entry "opt" and input produce "V1.scenario.mugf.i.opt".
            return string.Format("{0}.{1}.{2}.{3}", Name, Key, isOutput ? "o" : "i", entry);
        }

        /// <summary>
        /// This is the inverse of UseMassBasis. Setting it goes through that setter, so the same
        /// persistence and normalization apply.
        /// </summary>
        public bool UseMoleBasis
        {
            get { return !useMassBasis; }
            set
            {
                UseMassBasis = !value;
            }
        }

        /// <summary>
        /// AfterRead sets this, and GetAvgHeatFluxChart reads it for its axis title. If that chart
        /// runs before AfterRead, vArea is null, building the title throws, and the catch drops the
        /// chart.
        /// </summary>
        private Quantity vArea;
        /// <summary>
        /// This has to run after the bound lists are filled, because it converts them. The charts
        /// that plot TimeList, Temp_list and PressList as they are rely on these values already
        /// being in current units.
        /// </summary>
        public override void AfterRead()
        {
            // The vessel name is read from the scenario and used to build the vessel area keys.
            string strVesselName = db.GetDesc(string.Format("{0}.scenario.i.Vessel", Name), "");

            double dArea;
            // The jacket flag picks which vessel area divides the heat flows: the jacket area when
            // set, otherwise the total area.
            bool bIsENWRACalc = db.GetBool(string.Format("{0}.scenario.mugf.i.usejacket", Name), false);

            if (bIsENWRACalc == false)
            {
                dArea = db.GetVal(string.Format("{0}.vessel.i.At", strVesselName), double.NaN);
            }
            else
            {
                dArea = db.GetVal(string.Format("{0}.vessel.i.JacketAt", strVesselName), double.NaN);
            }
            // Only vArea.Val is read in the loop below, so the flux is the power divided by the
            // area value as it was read.
            vArea = new Quantity(UnitConverter.AREA, dArea);

            // This converts the bound lists in place, so AfterRead must run only once per load or
            // the values get converted twice. Every list indexed here must be at least as long as
            // TimeList.
            for (int i = 0; i < TimeList.Count; i++)
            {
                TimeList[i] = UnitTool.Time_Type.SiToCurrent(TimeList[i]);
                // Temp_list converted here becomes the x axis of the rate-vs-temperature and
                // pressure-vs-temperature charts, which plot it without converting it again.
                Temp_list[i] = UnitTool.Temp_Type.SiToCurrent(Temp_list[i]);
                // Press_const tells ToCurrent which unit the stored pressure is in. It is not SI,
                // unlike the other conversions here.
                PressList[i] = UnitTool.P_Type.ToCurrent(Press_const, PressList[i]);
                // QFireList is converted before its flux is derived, so the flux comes out as the
                // current power unit per stored area. For example, a power that converts to 120
                // over an area of 4 gives 30.
                QFireList[i] = UnitTool.Power_Type.SiToCurrent(QFireList[i]);
                // Flux is power divided by area. For example, 50 kW over 10 m² gives 5 kW/m². An
                // area of zero gives infinite values, and a missing area (read as NaN) gives NaN
                // for every point.
                QFireFluxList[i] = QFireList[i] / vArea.Val;
                // The fluid and insulation lists may be null. When one is present, its flux list
                // must also exist with at least TimeList's length, because the flux is assigned by
                // index and not added.
                if (QFluidList != null)
                {
                    QFluidList[i] = UnitTool.Power_Type.SiToCurrent(QFluidList[i]);
                    QFluidFluxList[i] = QFluidList[i] / vArea.Val;
                }
                if( QinsList != null)
                {
                    QinsList[i] = UnitTool.Power_Type.SiToCurrent(QinsList[i]);
                    QinsFluxList[i] = QinsList[i] / vArea.Val;
                }
            }
            // Records whether an "rdat.Time" entry exists for this scenario.
            hasRdat = db.HasVarEntry(string.Format("{0}.scenario.mugf.i.rdat.Time", Name));
            string mixKey = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
            Mixture mix = new Mixture(mixKey);
            int count = db.GetInt(string.Format("{0}.scenario.i.n", Name), 0);
        }

        bool hasRdat;

        /// <summary>
        /// Returns true as soon as any value is non-zero. An empty list returns false. NaN counts
        /// as data because NaN != 0 is true.
        /// </summary>
        public bool HasData(List<double> list)
        {
            // A null list throws at this foreach. Every caller in this class tests for null first
            // in the same && condition, and short-circuiting keeps HasData from seeing the null.
            foreach (double value in list)
            {
                if (value != 0) return true;
            }
            return false;
        }
        #region properties
        /// <summary>
        /// PdotList is converted point by point with ToPsiaPerTime inside the two pressure-rate
        /// charts, into new lists. AfterRead does not touch it, so the bound values stay as stored.
        /// </summary>
        [ScAttribute("Pdot", true, true)]
        public List<double> PdotList { get; set; }

        /// <summary>
        /// AfterRead converts PressList in place with Press_const. The pressure history and
        /// pressure-vs-temperature charts then copy it without converting it again.
        /// </summary>
        [ScAttribute("Pres", true, true)]
        public List<double> PressList { get; set; }

        [ScAttribute("Qfire", true, true)]
        public List<double> QFireList { get; set; }

        /// <summary>
        /// Several ScAttribute names repeat. Qfire, Qfluid and Qins each tag a power list and its
        /// flux list, and Flow and bot.Pres each tag two lists. AfterRead overwrites all three flux
        /// lists from their power lists, so whatever values the flux lists held first are replaced.
        /// </summary>
        [ScAttribute("Qfire", true, true)]
        public List<double> QFireFluxList { get; set; }

        [ScAttribute("Qfluid", true, true)]
        public List<double> QFluidList { get; set; }

        [ScAttribute("Qfluid", true, true)]
        public List<double> QFluidFluxList { get; set; }

        [ScAttribute("Qins", true, true)]
        public List<double> QinsList { get; set; }

        [ScAttribute("Qins", true, true)]
        public List<double> QinsFluxList { get; set; }

        /// <summary>
        /// This is the backing field for TdotList. The charts that read it convert each point with
        /// ToTempPerTime into new lists, so the stored values are not changed.
        /// </summary>
        List<double> tdotList;
        [ScAttribute("Tdot", true, true)]
        public List<double> TdotList
        {
            get { return tdotList; }
            set
            {
                tdotList = value;
            }
        }

        /// <summary>
        /// TimeList is the shared x axis for every bound-list chart. Each series plotted against it
        /// is expected to carry one value per time point, and AfterRead converts it to the current
        /// time unit in place.
        /// </summary>
        [ScAttribute("Time" , true , true)]
        public List<double> TimeList { get; set; }

        [ScAttribute("Temp", true, true)]
        public List<double> Temp_list { get; set; }

        /// <summary>
        /// The thermal inertia chart copies these values without a unit conversion, and its axis
        /// title is a fixed label rather than a unit.
        /// </summary>
        [ScAttribute("phi", true, true)]
        public List<double> phi_list { get; set; }
      
        // RELIEF SYSTEM VENTING RATES AND OTHER PARAMETERS
        [ScAttribute("Flow", true, true)]
        public List<double> Flow_list1 { get; set; }

        /// <summary>
        /// GetVentingHistory converts copies of this list and the tertiary and bottom lists, while
        /// GetOverall_Flow_History converts them in place. DrawCharts runs the venting chart first,
        /// so it sees the stored values. Reversing that order would make it convert values that had
        /// already been converted.
        /// </summary>
        [ScAttribute("2.Flow", true, true)]
        public List<double> Flow_list_sec { get; set; }

        [ScAttribute("3.Flow", true, true)]
        public List<double> Flow_list_tier { get; set; }

        [ScAttribute("bot.Flow", true, true)]
        public List<double> Flow_list_bot { get; set; }

        [ScAttribute("Fred", true, true)]
        public List<double> Fred_list { get; set; }

        [ScAttribute("2.Fred", true, true)]
        public List<double> Fred_list_sec { get; set; }

        [ScAttribute("3.Fred", true, true)]
        public List<double> Fred_list_tert { get; set; }


        [ScAttribute("bot.Fred", true, true)]
        public List<double> botFred_list { get; set; }


        /// <summary>
        /// The contents-mass chart converts this bound list with ToMass. The component flow charts
        /// fetch an "o.Mvap" list by key instead of reading this property.
        /// </summary>
        [ScAttribute("Mvap", true, true)]
        public List<double> Mvap_list { get; set; }

        /// <summary>
        /// The STP volume chart converts this list point by point with ToVolPerTime into a new
        /// list, leaving the bound values as stored.
        /// </summary>
        [ScAttribute("energy.dV(STP)", true, true)]
        public List<double> energy_dv_list { get; set; }

        /// <summary>
        /// The critical pressure ratio chart plots the Pcrit and Pcnoz lists for all four pipes
        /// without any unit conversion, one line for each list that holds data.
        /// </summary>
        [ScAttribute("Pcrit", true, true)]
        public List<double> Pcrit_list { get; set; }

        [ScAttribute("2.Pcrit", true, true)]
        public List<double> Pcrit_list_sec { get; set; }

        [ScAttribute("3.Pcrit", true, true)]
        public List<double> Pcrit_list_tier { get; set; }

        [ScAttribute("bot.Pcrit", true, true)]
        public List<double> Pcrit_list_bot { get; set; }

        /// <summary>
        /// The critical temperature ratio chart plots the Tcrit and Tcnoz lists for all four pipes
        /// as stored, in the same inlet-then-exit order that the pressure ratio chart uses.
        /// </summary>
        [ScAttribute("Tcrit", true, true)]
        public List<double> Tcrit_list { get; set; }

        [ScAttribute("2.Tcrit", true, true)]
        public List<double> Tcrit_list_sec { get; set; }


        [ScAttribute("3.Tcrit", true, true)]
        public List<double> Tcrit_list_tier { get; set; }

        [ScAttribute("bot.Tcrit", true, true)]
        public List<double> Tcrit_list_bot { get; set; }


        /// <summary>
        /// The flow impulse chart converts each of the i1 and i2 lists for the four pipes with
        /// ToForce into its own new list.
        /// </summary>
        [ScAttribute("i1", true, true)]
        public List<double> i1_list_in_pri { get; set; }

        [ScAttribute("i2", true, true)]
        public List<double> i2_list_ex_pri { get; set; }

        [ScAttribute("2.i1", true, true)]
        public List<double> i1_list_in_sec { get; set; }

        [ScAttribute("2.i2", true, true)]
        public List<double> i2_list_ex_sec { get; set; }

        [ScAttribute("3.i1", true, true)]
        public List<double> i1_list_in_tier { get; set; }

        [ScAttribute("3.i2", true, true)]
        public List<double> i2_list_ex_tier { get; set; }

        [ScAttribute("bot.i1", true, true)]
        public List<double> i1_list_in_bot { get; set; }

        [ScAttribute("bot.i2", true, true)]
        public List<double> i2_list_ex_bot { get; set; }

        /// <summary>
        /// The percent inlet pressure drop chart copies this list without conversion, since its
        /// axis is a percentage relative to the set point.
        /// </summary>
        [ScAttribute("dp1rd", true, true)]
        public List<double> dp1rd_list { get; set; }

        [ScAttribute("dp1rd_ir", true, true)]
        public List<double> dp1rd_ir_list { get; set; }

        /// <summary>
        /// The discharge velocity chart converts the uexit lists for all four pipes with ToVelocity
        /// into new lists.
        /// </summary>
        [ScAttribute("uexit", true, true)]
        public List<double> uexit_list { get; set; }

        [ScAttribute("2.uexit", true, true)]
        public List<double> uexit_list_sec { get; set; }

        [ScAttribute("3.uexit", true, true)]
        public List<double> uexit_list_tier { get; set; }

        [ScAttribute("bot.uexit", true, true)]
        public List<double> uexit_list_bot { get; set; }

        /// <summary>
        /// Wherever the p1rd and p2rd lists are charted, each value is multiplied by 10^6 and then
        /// passed to ToPsia, into a new list, so the bound lists keep their stored values.
        /// </summary>
        [ScAttribute("p1rd", true, true)]
        public List<double> p1rd_list { get; set; }

        [ScAttribute("2.p1rd", true, true)]
        public List<double> p1rd_list_sec { get; set; }

        [ScAttribute("3.p1rd", true, true)]
        public List<double> p1rd_list_tier { get; set; }

        [ScAttribute("bot.p1rd", true, true)]
        public List<double> p1rd_list_bot { get; set; }

        [ScAttribute("p2rd", true, true)]
        public List<double> p2rd_list { get; set; }

        [ScAttribute("2.p2rd", true, true)]
        public List<double> p2rd_list_sec { get; set; }

        [ScAttribute("3.p2rd", true, true)]
        public List<double> p2rd_list_tier { get; set; }

        [ScAttribute("bot.p2rd", true, true)]
        public List<double> p2rd_list_bot { get; set; }

        /// <summary>
        /// The backpressure percentage chart copies the bp1rd and bp2rd lists for all four pipes
        /// without a unit conversion.
        /// </summary>
        [ScAttribute("bp1rd", true, true)]
        public List<double> bp1rd_list { get; set; }

        [ScAttribute("2.bp1rd", true, true)]
        public List<double> bp1rd_list_sec { get; set; }

        [ScAttribute("3.bp1rd", true, true)]
        public List<double> bp1rd_list_tier { get; set; }

        [ScAttribute("bot.bp1rd", true, true)]
        public List<double> bp1rd_list_bot { get; set; }

        [ScAttribute("bp2rd", true, true)]
        public List<double> bp2rd_list { get; set; }

        [ScAttribute("2.bp2rd", true, true)]
        public List<double> bp2rd_list_sec { get; set; }

        [ScAttribute("3.bp2rd", true, true)]
        public List<double> bp2rd_list_tier { get; set; }

        [ScAttribute("bot.bp2rd", true, true)]
        public List<double> bp2rd_list_bot { get; set; }

        [ScAttribute("bot.Pres", true, true)]
        public List<double> bot_Pres_list { get; set; }

        [ScAttribute("FPFlowT", true, true)]
        public List<double> FPFlowT_list { get; set; }

        /// <summary>
        /// The fusible-plug venting chart converts this list with ToMassPerTime into a new list,
        /// drawn as the single total plug flow line.
        /// </summary>
        [ScAttribute("FPFlow", true, true)]
        public List<double> FPFlow_list { get; set; }


        /// <summary>
        /// GetPipingExitTemperatureHistory passes this list straight to the chart as its only
        /// series, with no copy and no conversion.
        /// </summary>
        [ScAttribute("Texit", true, true)]
        public List<double> Texit_list { get; set; }

        [ScAttribute("bot.Temp", true, true)]
        public List<double> botTemp_list { get; set; }

        /// <summary>
        /// The backpressure chart converts the BackP lists for all four pipes from UnitConverter.PA
        /// to the current pressure unit, each into its own new list.
        /// </summary>
        [ScAttribute("BackP", true, true)]
        public List<double> BackP_list { get; set; }

        [ScAttribute("bot.BackP", true, true)]
        public List<double> bot_BackP_list { get; set; }

        [ScAttribute("2.BackP", true, true)]
        public List<double> BackP_list2 { get; set; }

        [ScAttribute("3.BackP", true, true)]
        public List<double> BackP_list3 { get; set; }

        /// <summary>
        /// The component charts fetch the MC and NC series by key for any index below
        /// GetNumMixtures' result, rather than from these seven properties, so the properties do
        /// not limit how many compounds are plotted.
        /// </summary>
        [ScAttribute("MC.0", true, true)]
        public List<double> MC0_list { get; set; }

        [ScAttribute("MC.1", true, true)]
        public List<double> MC1_list { get; set; }

        [ScAttribute("MC.2", true, true)]
        public List<double> MC2_list { get; set; }

        [ScAttribute("MC.3", true, true)]
        public List<double> MC3_list { get; set; }

        [ScAttribute("MC.4", true, true)]
        public List<double> MC4_list { get; set; }

        [ScAttribute("MC.5", true, true)]
        public List<double> MC5_list { get; set; }

        [ScAttribute("MC.6", true, true)]
        public List<double> MC6_list { get; set; }

        [ScAttribute("NC.0", true, true)]
        public List<double> NC0_list { get; set; }

        [ScAttribute("NC.1", true, true)]
        public List<double> NC1_list { get; set; }

        [ScAttribute("NC.2", true, true)]
        public List<double> NC2_list { get; set; }

        [ScAttribute("NC.3", true, true)]
        public List<double> NC3_list { get; set; }

        [ScAttribute("NC.4", true, true)]
        public List<double> NC4_list { get; set; }

        [ScAttribute("NC.5", true, true)]
        public List<double> NC5_list { get; set; }

        [ScAttribute("NC.6", true, true)]
        public List<double> NC6_list { get; set; }

        [ScAttribute("Nvap", true, true)]
        public List<double> Nvap_list { get; set; } 

        [ScAttribute("FPFlowP", true, true)]
        public List<double> FPFlowP_list { get; set; }

        [ScAttribute("noz.Pexit", true, true)]
        public List<double> nozPexit_list { get; set; }


        [ScAttribute("Pexit", true, true)]
        public List<double> Pexit_list { get; set; }

        [ScAttribute("noz.Texit", true, true)]
        public List<double> nozTexit_list { get; set; }

        /// <summary>
        /// This list goes through a different conversion in each chart: multiplied by 10^6 and then
        /// ToP in the pressure history, multiplied by 10^6 and then ToPsia against temperature, and
        /// ToAbsoluteP without scaling in the backpressure chart.
        /// </summary>
        [ScAttribute("bot.Pres", true, true)]
        public List<double> botPres_list { get; set; }

        /// <summary>
        /// This property shares the "Flow" name with Flow_list1. GetVentingHistory reads this one
        /// and takes the length of its total loop from it, while GetOverall_Flow_History converts
        /// Flow_list1 in place.
        /// </summary>
        [ScAttribute("Flow", true, true)]
        public List<double> Flow_list { get; set; }

        [ScAttribute("Pcnoz", true, true)]
        public List<double> Pcnoz_list { get; set; }

        [ScAttribute("2.Pcnoz", true, true)]
        public List<double> Pcnoz_list_sec { get; set; }

        [ScAttribute("3.Pcnoz", true, true)]
        public List<double> Pcnoz_list_tier { get; set; }

        [ScAttribute("bot.Pcnoz", true, true)]
        public List<double> Pcnoz_list_bot { get; set; }

        [ScAttribute("Tcnoz", true, true)]
        public List<double> Tcnoz_list { get; set; }

        [ScAttribute("2.Tcnoz", true, true)]
        public List<double> Tcnoz_list_sec { get; set; }

        [ScAttribute("3.Tcnoz", true, true)]
        public List<double> Tcnoz_list_tier { get; set; }

        [ScAttribute("bot.Tcnoz", true, true)]
        public List<double> Tcnoz_list_bot { get; set; }

        #endregion
        #region CompoundVenting
        /// <summary>
        /// xfrac and mfrac carry false as the second ScAttribute argument, unlike the lists above.
        /// The mass-fraction charts read Frac, and the mole-fraction charts read mfrac.
        /// </summary>
        [ScAttribute("xfrac", false, true)]
        public List<double> Frac { get; set; }

        [ScAttribute("mfrac", false, true)]
        public List<double> mfrac { get; set; }
        #endregion
        #region DrawCharts
        /// <summary>
        /// Each chart is gated by a page number (37 to 40) and a bit flag within that page. The
        /// call order here is the order the charts appear in the report.
        /// </summary>
        public void DrawCharts(List<Block> blockList, ReportArgs args)
        {
             
            // Page 37 holds the contents pressure and temperature charts. The bits are powers of
            // two, so each chart on a page is selected independently of the others.
            PrintGraph(blockList, args, 37, 1, GetPressureHistoryChart);
            PrintGraph(blockList, args, 37, 2, GetTemperatureHistoryChart);
            PrintGraph(blockList, args, 37, 4, GetThermalInertiaHistoryChart);
            PrintGraph(blockList, args, 37, 8, GetPressureRiseRateHistoryChart);
            PrintGraph(blockList, args, 37, 16, GetPresRiseRateVsTempChart);

            // Page 38 holds the venting and relief charts. GetVentingHistory runs here, before
            // GetOverall_Flow_History on page 40, and that order matters because the later chart
            // converts the shared flow lists in place.
            PrintGraph(blockList, args, 38, 1, GetVentingHistory);
            PrintGraph(blockList, args, 38, 2, GetVentingHistoryFusablePlugs);
            PrintGraph(blockList, args, 38, 4, GetFlowReductionFactor);
            PrintGraph(blockList, args, 38, 8, GetVesselContentsMassHistory);
            PrintGraph(blockList, args, 38, 16, GetVesselContentsVolumeChangeAtStp);
            PrintGraph(blockList, args, 38, 32, GetCriticalPressureRatioHistory);
            PrintGraph(blockList, args, 38, 64, GetCriticalTemperatureRatioHistory);
            PrintGraph(blockList, args, 38, 128, GetFlowImpulseHistory);
            PrintGraph(blockList, args, 38, 256, GetDischargeVelocityHistory);
            PrintGraph(blockList, args, 38, 512, GetPressureHistoryAtInletOf1stAnd2ndReliefDevices);
            PrintGraph(blockList, args, 38, 1024, GetPercentInletPressureDropToFirstAndSecondReliefDevices);

            // Page 39 holds the per-compound charts. Each one calls GetNumMixtures again and
            // fetches its series by key, so none of them depends on AfterRead having converted a
            // bound list.
            PrintGraph(blockList, args, 39, 1, GetMassFractionHistory);
            PrintGraph(blockList, args, 39, 2, GetMoleFractionHistory);
            PrintGraph(blockList, args, 39, 4, GetComponent_Mass_History);
            PrintGraph(blockList, args, 39, 8, GetComponent_Moles_History);
            PrintGraph(blockList, args, 39, 16, GetMass_Fraction_vs_Temperature);
            PrintGraph(blockList, args, 39, 32, GetMole_Fraction_vs_Temperature);
            PrintGraph(blockList, args, 39, 64, GetComponent_Mass_vs_Temperature);
            PrintGraph(blockList, args, 39, 128, GetComponent_Moles_vs_Temperature);

            // Page 40 starts with seven flow charts. Bits 128, 256 and 512 below select the
            // phase-envelope charts, which are handled inline instead of through PrintGraph.
            PrintGraph(blockList, args, 40, 1, GetOverall_Flow_History);
            PrintGraph(blockList, args, 40, 2, GetOverall_Component_Flow_History);
            PrintGraph(blockList, args, 40, 4, GetComponent_Flow_History_Primary);
            PrintGraph(blockList, args, 40, 8, GetComponent_Flow_History_Secondary);
            PrintGraph(blockList, args, 40, 16, GetComponent_Flow_History_Tertiary);
            PrintGraph(blockList, args, 40, 32, GetComponent_Flow_History_Bottom);
            PrintGraph(blockList, args, 40, 64, GetComponent_Flow_History_Fusible);


            // The phase-envelope charts come from a separate helper built with the scenario name,
            // and are added only when it returns a section.
            if (args.HasGraph(40, 128))
            {
                // A new helper is built for each selected envelope chart. The three blocks differ
                // only in the bit tested and the method called, and each adds its section only
                // when one is returned.
                OverlayPTPhaseEnvelopeChartHelper overlayPTPhaseEnvelopeChartHelper = new OverlayPTPhaseEnvelopeChartHelper(strName);
                // The model string "mugf" passed here is the same one this class passes to
                // GetNumMixtures and Global.LogError.
                Section s =overlayPTPhaseEnvelopeChartHelper.GetPvsTInitialPhaseChart(strName, "mugf");
                if (s != null)
                {
                    blockList.Add(s);
                }
            }

            if (args.HasGraph(40, 256))
            {
                OverlayPTPhaseEnvelopeChartHelper overlayPTPhaseEnvelopeChartHelper = new OverlayPTPhaseEnvelopeChartHelper(strName);
                Section s = overlayPTPhaseEnvelopeChartHelper.GetPvsTFinalPhaseChart(strName, "mugf");
                if (s != null)
                {
                    blockList.Add(s);
                }
            }

            if (args.HasGraph(40, 512))
            {
                OverlayPTPhaseEnvelopeChartHelper overlayPTPhaseEnvelopeChartHelper = new OverlayPTPhaseEnvelopeChartHelper(strName);
                Section s = overlayPTPhaseEnvelopeChartHelper.GetPvsTInitialFinalPhaseChart(strName, "mugf");
                if (s != null)
                {
                    blockList.Add(s);
                }
            }
            
        }
        #region misc
        #region num mixtures
        /// <summary>
        /// Decides how many compounds the component charts plot. "All" means every compound in the
        /// mixture. Otherwise the selection is parsed as a number, and a failed parse leaves 0,
        /// which callers treat as nothing to plot.
        /// </summary>
        public int GetNumMixtures(string strModel)
        {
            int iNumMixtures = 0;

            string strSelNumComp = string.Empty;

            // The mixture key is read the same way as in the chart methods, so the compound count
            // comes from the scenario's current mixture.
            string key = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
            // The mixture must already be in ObjectCache. A null here throws, and the calling
            // chart catches the exception and logs it.
            Mixture mixture = ObjectCache.Get<Mixture>(key);
            int iNumComp = mixture.Count;

            // The selection string comes from a Global field chosen by model. A model that matches
            // no branch leaves strSelNumComp as it was initialized, which does not parse as a
            // number, so 0 is returned.
            if (strModel == "lpool")
            {
                strSelNumComp = Global.strSelNumCompounds;
            }
            else if (strModel == "mugf")
            {
                strSelNumComp = Global.strSelNumCompoundsMugf;
            }
            else if (strModel == "lpool")
            {
                strSelNumComp = Global.strSelNumCompoundsM2p;
            }

            // For a mixture of 5 compounds: "All" gives 5, "8" is capped to 5, "3" gives 3 and
            // "abc" gives 0. A negative selection such as "-2" is returned as it is, because
            // callers test only for 0.
            if (strSelNumComp == "All")
            {
                iNumMixtures = iNumComp;
            }
            else if (int.TryParse(strSelNumComp, out iNumMixtures) && iNumComp < iNumMixtures)
            {
                iNumMixtures = iNumComp;
            }
            else
            {
                int.TryParse(strSelNumComp, out iNumMixtures);
            }

            return iNumMixtures;
        }
        #endregion

        /// <summary>
        /// Plots each compound's total vented mass flow across all outlets: the four pipes plus its
        /// share of the fusible-plug flow.
        /// </summary>
        public Section GetOverall_Component_Flow_History()
        {
            Section section = default(Section);
            string strChartName = "Overall Component Flow History";
            try
            {
                // This local db comes from SuperHelper.Db and hides the db member used elsewhere
                // in the class, so every read in this method goes through SuperHelper's manager.
                DBManager db = SuperHelper.Db;

                int i, j;

                // A count of zero returns null before the mixture is read. A negative count passes
                // this test, the loops below never run, and the chart gets no series.
                int iNumCompounds = GetNumMixtures("mugf");
                if (iNumCompounds == 0)
                {
                    return null;
                }
                string key = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                // ObjectCache must hold the mixture under this key. mixture.Names is indexed up to
                // the compound count, which GetNumMixtures has already capped at mixture.Count for
                // "All" and for numeric selections.
                Mixture mixture = ObjectCache.Get<Mixture>(key);
                // mw is read under the mixture key, not the scenario key. It is indexed by
                // compound position, so its order must match mixture.Names.
                List<Double> mw = db.GetList(key + ".chem.o.mw");

                string strKey = String.Format("{0}.scenario.mugf.", Name);         


                // Mvap and FPFlow are read once and shared by every compound, since each
                // compound's plug share divides by the same Mvap series and multiplies by the same
                // FPFlow series.
                List<Double> Mvap = db.GetList(strKey + "o.Mvap");
                List<Double> FPFlow = db.GetList(strKey + "o.FPFlow");

                List<string> gCompNames = new List<string>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    gCompNames.Add(string.Format("{0}", mixture.Names[i]));
                }

                // Time is fetched here by key and converted with ToTime, separately from the bound
                // TimeList that AfterRead converts. The per-compound charts therefore do not
                // depend on AfterRead.
                List<Double> xAxisData = db.GetList(string.Format("{0}.scenario.mugf.o.Time", Name));
                for (i = 0; i < xAxisData.Count; i++)
                {
                    xAxisData[i] = UnitTool.ToTime(xAxisData[i]);
                }
                List<List<double>> gSeries = new List<List<double>>();
                // Series are built in compound order, so each entry in gSeries lines up with the
                // matching name in gCompNames.
                for (int index = 0; index < iNumCompounds; index++)
                {
                    string KeyExtFlow = strKey + string.Format("o.MC.{0}", index);
                    List<double> MC = db.GetList(KeyExtFlow);
                    for (i = 0; i < MC.Count; i++)
                    {
                        // Each component series is multiplied by that compound's molecular weight
                        // before conversion, turning a molar quantity into mass. mw must have an
                        // entry for every plotted compound index.
                        MC[i] = MC[i] * mw[index];
                        MC[i] = UnitTool.ToMassPerTime(MC[i]);
                    }

                    // Each outlet list follows the key pattern "o.[prefix.]Ndot.{index}", with no
                    // prefix for the primary pipe and "2.", "3." or "bot." for the others. Every
                    // outlet list is scaled by mw and then converted with ToMassPerTime.
                    KeyExtFlow = strKey + string.Format("o.Ndot.{0}", index);
                    List<double> Ndot = db.GetList(KeyExtFlow);
                    for (i = 0; i < Ndot.Count; i++)
                    {
                        Ndot[i] = Ndot[i] * mw[index];
                        Ndot[i] = UnitTool.ToMassPerTime(Ndot[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.2.Ndot.{0}", index);
                    List<double> NdotSec = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotSec.Count; i++)
                    {
                        NdotSec[i] = NdotSec[i] * mw[index];
                        NdotSec[i] = UnitTool.ToMassPerTime(NdotSec[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.3.Ndot.{0}", index);
                    List<double> NdotTier = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotTier.Count; i++)
                    {
                        NdotTier[i] = NdotTier[i] * mw[index];
                        NdotTier[i] = UnitTool.ToMassPerTime(NdotTier[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.bot.Ndot.{0}", index);
                    List<double> NdotBot = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotBot.Count; i++)
                    {
                        NdotBot[i] = NdotBot[i] * mw[index];
                        NdotBot[i] = UnitTool.ToMassPerTime(NdotBot[i]);
                    }

                    List<double> NdotFp = new List<double>();
                    for (i = 0; i < MC.Count; i++)
                    {
                        // The compound's plug flow is its share of the vapor mass times the total
                        // plug flow. For example, MC 2 and Mvap 8 with FPFlow 4 give 1. When Mvap
                        // is zero, this yields NaN or an infinite value.
                        NdotFp.Add((MC[i] / Mvap[i]) * FPFlow[i]);

                    }

                    List<double> Ndot_total = new List<double>();
                    for (i = 0; i < Ndot.Count; i++)
                    {
                        // NdotSec, NdotTier, NdotBot and NdotFp must each be at least as long as
                        // Ndot.
                        Ndot_total.Add(Ndot[i] + NdotSec[i] + NdotTier[i] + NdotBot[i] + NdotFp[i]);
                    }

                    // Only the summed series is plotted. For example, pipe flows of 1, 0.5, 0 and
                    // 0 plus a plug share of 1 give 2.5 at that point.
                    gSeries.Add(Ndot_total);

                }

                // These axis titles use UnitTool's display units at the moment the chart runs,
                // unlike the bound-list charts, which use the strings captured at construction.
                string xAxisTitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string yAxisTitle = string.Format("{0}/{1}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS), UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                // The title given to BaseLineChart differs from strChartName, which appears only
                // in the error log.
                BaseLineChart baselineChart = new BaseLineChart("Component Flow History - All Piping", modelDesc, xAxisTitle, yAxisTitle, gCompNames,
                   xAxisData, gSeries);
                section = baselineChart.GetChart();
            }
            catch (Exception e)
            {
                // Any exception is logged with the scenario name and this chart's name, and the
                // chart is left out. That includes an index error from a short list, a short mw,
                // or a mixture that is not in ObjectCache.
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Like the overall chart, but plots each compound's primary-pipe flow.
        /// </summary>
        public Section GetComponent_Flow_History_Primary()
        {
            Section section = default(Section);
            string strChartName = "Component Flow History - Primary Piping";
            try
            {
                DBManager db = SuperHelper.Db;

                int i, j;

                int iNumCompounds = GetNumMixtures("mugf");
                if (iNumCompounds == 0)
                {
                    return null;
                }
                string key = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                Mixture mixture = ObjectCache.Get<Mixture>(key);
                List<Double> mw = db.GetList(key + ".chem.o.mw");

                string strKey = String.Format("{0}.scenario.mugf.", Name);


                // A short Mvap or FPFlow list still throws in the plug-share loop below and drops
                // this chart, just as it does in the overall chart.
                List<Double> Mvap = db.GetList(strKey + "o.Mvap");
                List<Double> FPFlow = db.GetList(strKey + "o.FPFlow");


                List<string> gCompNames = new List<string>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    gCompNames.Add(string.Format("{0}", mixture.Names[i]));
                }

                // The converted time list is the x axis, and each compound's primary-pipe series
                // is paired with it.
                List<Double> xAxisData = db.GetList(string.Format("{0}.scenario.mugf.o.Time", Name));
                for (i = 0; i < xAxisData.Count; i++)
                {
                    xAxisData[i] = UnitTool.ToTime(xAxisData[i]);
                }
                List<List<double>> gSeries = new List<List<double>>();
                for (int index = 0; index < iNumCompounds; index++)
                {
                    string KeyExtFlow = strKey + string.Format("o.MC.{0}", index);
                    List<double> MC = db.GetList(KeyExtFlow);
                    for (i = 0; i < MC.Count; i++)
                    {
                        MC[i] = MC[i] * mw[index];
                        MC[i] = UnitTool.ToMassPerTime(MC[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.Ndot.{0}", index);
                    List<double> Ndot = db.GetList(KeyExtFlow);
                    for (i = 0; i < Ndot.Count; i++)
                    {
                        Ndot[i] = Ndot[i] * mw[index];
                        Ndot[i] = UnitTool.ToMassPerTime(Ndot[i]);
                    }
                    // The series is added before the remaining lists are read, and only the
                    // primary-pipe flow is plotted for each compound.
                    gSeries.Add(Ndot);

                    // The remaining outlet lists are still read and converted. An exception from
                    // any of these reads, or from a short list, fails the whole chart.
                    KeyExtFlow = strKey + string.Format("o.2.Ndot.{0}", index);
                    List<double> NdotSec = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotSec.Count; i++)
                    {
                        NdotSec[i] = NdotSec[i] * mw[index];
                        NdotSec[i] = UnitTool.ToMassPerTime(NdotSec[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.3.Ndot.{0}", index);
                    List<double> NdotTier = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotTier.Count; i++)
                    {
                        NdotTier[i] = NdotTier[i] * mw[index];
                        NdotTier[i] = UnitTool.ToMassPerTime(NdotTier[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.bot.Ndot.{0}", index);
                    List<double> NdotBot = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotBot.Count; i++)
                    {
                        NdotBot[i] = NdotBot[i] * mw[index];
                        NdotBot[i] = UnitTool.ToMassPerTime(NdotBot[i]);
                    }

                    List<double> NdotFp = new List<double>();
                    for (i = 0; i < MC.Count; i++)
                    {
                        NdotFp.Add((MC[i] / Mvap[i]) * FPFlow[i]);

                    }

                    List<double> Ndot_total = new List<double>();
                    for (i = 0; i < Ndot.Count; i++)
                    {
                        Ndot_total.Add(Ndot[i] + NdotSec[i] + NdotTier[i] + NdotBot[i] + NdotFp[i]);
                    }                 
                }

                string xAxisTitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string yAxisTitle = string.Format("{0}/{1}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS), UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                // gCompNames holds one entry per compound and no Total, so the legend matches the
                // single series added for each compound.
                BaseLineChart baselineChart = new BaseLineChart("Component Flow History - Primary Piping", modelDesc, xAxisTitle, yAxisTitle, gCompNames,
                   xAxisData, gSeries);
                section = baselineChart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Uses the same pipeline as the primary chart, but keeps each compound's converted
        /// "o.2.Ndot.{index}" series as the plotted line.
        /// </summary>
        public Section GetComponent_Flow_History_Secondary()
        {
            Section section = default(Section);
            // This name is used only in the error log and differs from the title given to
            // BaseLineChart.
            string strChartName = "Component_Flow_History_Secondary";
            try
            {
                DBManager db = SuperHelper.Db;

                int i, j;

                int iNumCompounds = GetNumMixtures("mugf");
                if (iNumCompounds == 0)
                {
                    return null;
                }
                string key = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                Mixture mixture = ObjectCache.Get<Mixture>(key);
                List<Double> mw = db.GetList(key + ".chem.o.mw");



                string strKey = String.Format("{0}.scenario.mugf.", Name);


                List<Double> Mvap = db.GetList(strKey + "o.Mvap");
                List<Double> FPFlow = db.GetList(strKey + "o.FPFlow");



                List<string> gCompNames = new List<string>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    gCompNames.Add(string.Format("{0}", mixture.Names[i]));
                }

                List<Double> xAxisData = db.GetList(string.Format("{0}.scenario.mugf.o.Time", Name));
                for (i = 0; i < xAxisData.Count; i++)
                {
                    xAxisData[i] = UnitTool.ToTime(xAxisData[i]);
                }
                List<List<double>> gSeries = new List<List<double>>();
                for (int index = 0; index < iNumCompounds; index++)
                {
                    string KeyExtFlow = strKey + string.Format("o.MC.{0}", index);
                    List<double> MC = db.GetList(KeyExtFlow);
                    for (i = 0; i < MC.Count; i++)
                    {
                        MC[i] = MC[i] * mw[index];
                        MC[i] = UnitTool.ToMassPerTime(MC[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.Ndot.{0}", index);
                    List<double> Ndot = db.GetList(KeyExtFlow);
                    for (i = 0; i < Ndot.Count; i++)
                    {
                        Ndot[i] = Ndot[i] * mw[index];
                        Ndot[i] = UnitTool.ToMassPerTime(Ndot[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.2.Ndot.{0}", index);
                    List<double> NdotSec = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotSec.Count; i++)
                    {
                        NdotSec[i] = NdotSec[i] * mw[index];
                        NdotSec[i] = UnitTool.ToMassPerTime(NdotSec[i]);
                    }
                    // Only the secondary-pipe flow is plotted for each compound.
                    gSeries.Add(NdotSec);

                    KeyExtFlow = strKey + string.Format("o.3.Ndot.{0}", index);
                    List<double> NdotTier = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotTier.Count; i++)
                    {
                        NdotTier[i] = NdotTier[i] * mw[index];
                        NdotTier[i] = UnitTool.ToMassPerTime(NdotTier[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.bot.Ndot.{0}", index);
                    List<double> NdotBot = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotBot.Count; i++)
                    {
                        NdotBot[i] = NdotBot[i] * mw[index];
                        NdotBot[i] = UnitTool.ToMassPerTime(NdotBot[i]);
                    }

                    List<double> NdotFp = new List<double>();
                    for (i = 0; i < MC.Count; i++)
                    {
                        NdotFp.Add((MC[i] / Mvap[i]) * FPFlow[i]);

                    }

                    List<double> Ndot_total = new List<double>();
                    for (i = 0; i < Ndot.Count; i++)
                    {
                        Ndot_total.Add(Ndot[i] + NdotSec[i] + NdotTier[i] + NdotBot[i] + NdotFp[i]);
                    }

                }

                string xAxisTitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string yAxisTitle = string.Format("{0}/{1}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS), UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                BaseLineChart baselineChart = new BaseLineChart("Component Flow History - Secondary Piping", modelDesc, xAxisTitle, yAxisTitle, gCompNames,
                   xAxisData, gSeries);
                section = baselineChart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Uses the same pipeline as the primary chart, but keeps each compound's converted
        /// "o.3.Ndot.{index}" series as the plotted line.
        /// </summary>
        public Section GetComponent_Flow_History_Tertiary()
        {
            Section section = default(Section);
            string strChartName = "Component_Flow_History_Tertiary";
            try
            {
                DBManager db = SuperHelper.Db;

                int i, j;

                int iNumCompounds = GetNumMixtures("mugf");
                if (iNumCompounds == 0)
                {
                    return null;
                }
                string key = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                Mixture mixture = ObjectCache.Get<Mixture>(key);
                List<Double> mw = db.GetList(key + ".chem.o.mw");



                string strKey = String.Format("{0}.scenario.mugf.", Name);


                List<Double> Mvap = db.GetList(strKey + "o.Mvap");
                List<Double> FPFlow = db.GetList(strKey + "o.FPFlow");



                List<string> gCompNames = new List<string>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    gCompNames.Add(string.Format("{0}", mixture.Names[i]));
                }

                List<Double> xAxisData = db.GetList(string.Format("{0}.scenario.mugf.o.Time", Name));
                for (i = 0; i < xAxisData.Count; i++)
                {
                    xAxisData[i] = UnitTool.ToTime(xAxisData[i]);
                }
                List<List<double>> gSeries = new List<List<double>>();
                for (int index = 0; index < iNumCompounds; index++)
                {
                    string KeyExtFlow = strKey + string.Format("o.MC.{0}", index);
                    List<double> MC = db.GetList(KeyExtFlow);
                    for (i = 0; i < MC.Count; i++)
                    {
                        MC[i] = MC[i] * mw[index];
                        MC[i] = UnitTool.ToMassPerTime(MC[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.Ndot.{0}", index);
                    List<double> Ndot = db.GetList(KeyExtFlow);
                    for (i = 0; i < Ndot.Count; i++)
                    {
                        Ndot[i] = Ndot[i] * mw[index];
                        Ndot[i] = UnitTool.ToMassPerTime(Ndot[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.2.Ndot.{0}", index);
                    List<double> NdotSec = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotSec.Count; i++)
                    {
                        NdotSec[i] = NdotSec[i] * mw[index];
                        NdotSec[i] = UnitTool.ToMassPerTime(NdotSec[i]);
                    }
                    

                    KeyExtFlow = strKey + string.Format("o.3.Ndot.{0}", index);
                    List<double> NdotTier = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotTier.Count; i++)
                    {
                        NdotTier[i] = NdotTier[i] * mw[index];
                        NdotTier[i] = UnitTool.ToMassPerTime(NdotTier[i]);
                    }
                    // Only the tertiary-pipe flow is plotted for each compound.
                    gSeries.Add(NdotTier);

                    KeyExtFlow = strKey + string.Format("o.bot.Ndot.{0}", index);
                    List<double> NdotBot = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotBot.Count; i++)
                    {
                        NdotBot[i] = NdotBot[i] * mw[index];
                        NdotBot[i] = UnitTool.ToMassPerTime(NdotBot[i]);
                    }

                    List<double> NdotFp = new List<double>();
                    for (i = 0; i < MC.Count; i++)
                    {
                        NdotFp.Add((MC[i] / Mvap[i]) * FPFlow[i]);

                    }

                    List<double> Ndot_total = new List<double>();
                    for (i = 0; i < Ndot.Count; i++)
                    {
                        Ndot_total.Add(Ndot[i] + NdotSec[i] + NdotTier[i] + NdotBot[i] + NdotFp[i]);
                    }
                }

                string xAxisTitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string yAxisTitle = string.Format("{0}/{1}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS), UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                BaseLineChart baselineChart = new BaseLineChart("Component Flow History - Tertiary Piping", modelDesc, xAxisTitle, yAxisTitle, gCompNames,
                   xAxisData, gSeries);
                section = baselineChart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Uses the same pipeline as the primary chart, but keeps each compound's converted
        /// "o.bot.Ndot.{index}" series as the plotted line.
        /// </summary>
        public Section GetComponent_Flow_History_Bottom()
        {
            Section section = default(Section);
            string strChartName = "Component Flow History Bottom";
            try
            {
                DBManager db = SuperHelper.Db;

                int i, j;

                int iNumCompounds = GetNumMixtures("mugf");
                if (iNumCompounds == 0)
                {
                    return null;
                }
                string key = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                Mixture mixture = ObjectCache.Get<Mixture>(key);
                List<Double> mw = db.GetList(key + ".chem.o.mw");



                string strKey = String.Format("{0}.scenario.mugf.", Name);


                List<Double> Mvap = db.GetList(strKey + "o.Mvap");
                List<Double> FPFlow = db.GetList(strKey + "o.FPFlow");



                List<string> gCompNames = new List<string>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    gCompNames.Add(string.Format("{0}", mixture.Names[i]));
                }

                List<Double> xAxisData = db.GetList(string.Format("{0}.scenario.mugf.o.Time", Name));
                for (i = 0; i < xAxisData.Count; i++)
                {
                    xAxisData[i] = UnitTool.ToTime(xAxisData[i]);
                }
                List<List<double>> gSeries = new List<List<double>>();
                for (int index = 0; index < iNumCompounds; index++)
                {
                    string KeyExtFlow = strKey + string.Format("o.MC.{0}", index);
                    List<double> MC = db.GetList(KeyExtFlow);
                    for (i = 0; i < MC.Count; i++)
                    {
                        MC[i] = MC[i] * mw[index];
                        MC[i] = UnitTool.ToMassPerTime(MC[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.Ndot.{0}", index);
                    List<double> Ndot = db.GetList(KeyExtFlow);
                    for (i = 0; i < Ndot.Count; i++)
                    {
                        Ndot[i] = Ndot[i] * mw[index];
                        Ndot[i] = UnitTool.ToMassPerTime(Ndot[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.2.Ndot.{0}", index);
                    List<double> NdotSec = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotSec.Count; i++)
                    {
                        NdotSec[i] = NdotSec[i] * mw[index];
                        NdotSec[i] = UnitTool.ToMassPerTime(NdotSec[i]);
                    }


                    KeyExtFlow = strKey + string.Format("o.3.Ndot.{0}", index);
                    List<double> NdotTier = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotTier.Count; i++)
                    {
                        NdotTier[i] = NdotTier[i] * mw[index];
                        NdotTier[i] = UnitTool.ToMassPerTime(NdotTier[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.bot.Ndot.{0}", index);
                    List<double> NdotBot = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotBot.Count; i++)
                    {
                        NdotBot[i] = NdotBot[i] * mw[index];
                        NdotBot[i] = UnitTool.ToMassPerTime(NdotBot[i]);
                    }
                    // Only the bottom-pipe flow is plotted for each compound.
                    gSeries.Add(NdotBot);

                    List<double> NdotFp = new List<double>();
                    for (i = 0; i < MC.Count; i++)
                    {
                        NdotFp.Add((MC[i] / Mvap[i]) * FPFlow[i]);

                    }

                    List<double> Ndot_total = new List<double>();
                    for (i = 0; i < Ndot.Count; i++)
                    {
                        Ndot_total.Add(Ndot[i] + NdotSec[i] + NdotTier[i] + NdotBot[i] + NdotFp[i]);
                    }
                }

                string xAxisTitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string yAxisTitle = string.Format("{0}/{1}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS), UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                BaseLineChart baselineChart = new BaseLineChart("Component Flow History - Bottom Piping", modelDesc, xAxisTitle, yAxisTitle, gCompNames,
                   xAxisData, gSeries);
                section = baselineChart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Uses the same pipeline, but plots each compound's plug share. A zero Mvap at any point
        /// puts NaN or an infinite value into that compound's line at that time.
        /// </summary>
        public Section GetComponent_Flow_History_Fusible()
        {
            Section section = default(Section);
            string strChartName = "Component Flow History Fusible";
            try
            {
                DBManager db = SuperHelper.Db;

                int i, j;

                int iNumCompounds = GetNumMixtures("mugf");
                if (iNumCompounds == 0)
                {
                    return null;
                }
                string key = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                Mixture mixture = ObjectCache.Get<Mixture>(key);
                List<Double> mw = db.GetList(key + ".chem.o.mw");

                string strKey = String.Format("{0}.scenario.mugf.", Name);


                List<Double> Mvap = db.GetList(strKey + "o.Mvap");
                List<Double> FPFlow = db.GetList(strKey + "o.FPFlow");
                
                List<string> gCompNames = new List<string>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    gCompNames.Add(string.Format("{0}", mixture.Names[i]));
                }

                List<Double> xAxisData = db.GetList(string.Format("{0}.scenario.mugf.o.Time", Name));
                for (i = 0; i < xAxisData.Count; i++)
                {
                    xAxisData[i] = UnitTool.ToTime(xAxisData[i]);
                }
                List<List<double>> gSeries = new List<List<double>>();
                for (int index = 0; index < iNumCompounds; index++)
                {
                    string KeyExtFlow = strKey + string.Format("o.MC.{0}", index);
                    List<double> MC = db.GetList(KeyExtFlow);
                    for (i = 0; i < MC.Count; i++)
                    {
                        MC[i] = MC[i] * mw[index];
                        MC[i] = UnitTool.ToMassPerTime(MC[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.Ndot.{0}", index);
                    List<double> Ndot = db.GetList(KeyExtFlow);
                    for (i = 0; i < Ndot.Count; i++)
                    {
                        Ndot[i] = Ndot[i] * mw[index];
                        Ndot[i] = UnitTool.ToMassPerTime(Ndot[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.2.Ndot.{0}", index);
                    List<double> NdotSec = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotSec.Count; i++)
                    {
                        NdotSec[i] = NdotSec[i] * mw[index];
                        NdotSec[i] = UnitTool.ToMassPerTime(NdotSec[i]);
                    }


                    KeyExtFlow = strKey + string.Format("o.3.Ndot.{0}", index);
                    List<double> NdotTier = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotTier.Count; i++)
                    {
                        NdotTier[i] = NdotTier[i] * mw[index];
                        NdotTier[i] = UnitTool.ToMassPerTime(NdotTier[i]);
                    }

                    KeyExtFlow = strKey + string.Format("o.bot.Ndot.{0}", index);
                    List<double> NdotBot = db.GetList(KeyExtFlow);
                    for (i = 0; i < NdotBot.Count; i++)
                    {
                        NdotBot[i] = NdotBot[i] * mw[index];
                        NdotBot[i] = UnitTool.ToMassPerTime(NdotBot[i]);
                    }

                    List<double> NdotFp = new List<double>();
                    for (i = 0; i < MC.Count; i++)
                    {
                        // For example, a converted MC of 3 over an Mvap of 6 with an FPFlow of 10
                        // gives 5. MC is used after the mw and ToMassPerTime steps, while Mvap and
                        // FPFlow are used as they were read.
                        NdotFp.Add((MC[i] / Mvap[i]) * FPFlow[i]); 

                    }
                    // Only the fusible-plug share is plotted for each compound.
                    gSeries.Add(NdotFp);

                    List<double> Ndot_total = new List<double>();
                    for (i = 0; i < Ndot.Count; i++)
                    {
                        Ndot_total.Add(Ndot[i] + NdotSec[i] + NdotTier[i] + NdotBot[i] + NdotFp[i]);
                    }
                }

                string xAxisTitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string yAxisTitle = string.Format("{0}/{1}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS), UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                BaseLineChart baselineChart = new BaseLineChart("Component Flow History - Fusible Plugs", modelDesc, xAxisTitle, yAxisTitle, gCompNames,
                   xAxisData, gSeries);
                section = baselineChart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Plots the four pipe flow rates from the bound lists, plus a summed series.
        /// </summary>
        public Section GetOverall_Flow_History()
        {
            Section section = default(Section);
            string strChartName = "Overall Flow History";
            try
            {
                // These are legend names by pipe position. Only the names of pipes with a positive
                // peak are copied into strListFlow, in the same order as their series.
                List<string> list1 = new List<string>() { "Primary Piping", "Secondary Piping", "Tiertiary Piping", "Bottom Piping" };
                
                
                DBManager db = SuperHelper.Db;

                int i;

                int iNumCompounds = GetNumMixtures("mugf");
                string mixKey = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                Mixture mixture = ObjectCache.Get<Mixture>(mixKey);
                // A mixture with no compounds produces no chart, before any list is touched.
                if (mixture.Count == 0)
                {
                    return null;
                }

                List<Double> xAxisData = db.GetList(string.Format("{0}.scenario.mugf.o.Time", Name));
                for (i = 0; i < xAxisData.Count; i++)
                {
                    xAxisData[i] = UnitTool.ToTime(xAxisData[i]);
                }

                List<List<double>> gSeries = new List<List<double>>();
                i = 0;
                // These are references to the bound lists, not copies, so the conversion below
                // changes Flow_list1 and the secondary, tertiary and bottom properties themselves.
                List<double> lsFlow_list = Flow_list1;
                List<double> lsFlow_list_sec = Flow_list_sec;
                List<double> lsFlow_list_tier = Flow_list_tier;
                List<double> lsFlow_list_bot = Flow_list_bot;

               
                // This converts the bound flow lists in place, so calling the method twice
                // converts them twice. The loop runs over the primary list's length, so the other
                // three lists must be at least that long.
                for (i = 0; i < lsFlow_list.Count; i++)
                {
                    lsFlow_list[i] = UnitTool.ToMassPerTime(lsFlow_list[i]);
                    lsFlow_list_sec[i] = UnitTool.ToMassPerTime(lsFlow_list_sec[i]);
                    lsFlow_list_tier[i] = UnitTool.ToMassPerTime(lsFlow_list_tier[i]);
                    lsFlow_list_bot[i] = UnitTool.ToMassPerTime(lsFlow_list_bot[i]);
                }

                List<string> strListFlow = new List<string>();
                // A pipe's series and legend entry are added only when its peak flow is positive,
                // and "Total" is the last legend entry, matching the summed series added last.
                // Max throws on an empty list, and the catch turns that into a logged error.
                if (lsFlow_list.Max() > 0)
                {
                    gSeries.Add(lsFlow_list);
                    strListFlow.Add(string.Format("{0}", list1[0]));
                }
                if (lsFlow_list_sec.Max() > 0)
                {
                    gSeries.Add(lsFlow_list_sec);
                    strListFlow.Add(string.Format("{0}", list1[1]));
                }
                if (lsFlow_list_tier.Max() > 0)
                {
                    gSeries.Add(lsFlow_list_tier);
                    strListFlow.Add(string.Format("{0}", list1[2]));
                }
                if (lsFlow_list_bot.Max() > 0)
                {
                    gSeries.Add(lsFlow_list_bot);
                    strListFlow.Add(string.Format("{0}", list1[3]));
                }



                List<double> totalValue = new List<double>();
                double tmpValue = 0;
                // Sums the four pipe flows at each point. The length comes from the primary
                // list.
                for (int iIndex = 0; iIndex < lsFlow_list.Count; iIndex++)
                {
                    // For example, converted flows of 4, 2, 0 and 1 give a total of 7. A pipe left
                    // out of the legend is still summed, but its values are at most 0.
                    tmpValue = lsFlow_list[iIndex] + lsFlow_list_sec[iIndex] + lsFlow_list_tier[iIndex] + lsFlow_list_bot[iIndex];
                    totalValue.Add(tmpValue);
                    tmpValue = 0;
                }

                gSeries.Add(totalValue);
                strListFlow.Add("Total");
                string xAxisTitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));

                string yAxisTitle = string.Format("{0}/{1}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS), UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                // The legend and series counts match: one entry for each plotted pipe, plus the
                // final Total.
                BaseLineChart baselineChart = new BaseLineChart("Overall Flow History", modelDesc, xAxisTitle, yAxisTitle, strListFlow,
                    xAxisData, gSeries);
                section = baselineChart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Each compound's fraction is a single value repeated at every time point, so every line
        /// is flat. Frac needs an entry for every plotted compound.
        /// </summary>
        public Section GetMassFractionHistory()
        {

            Section section = default(Section);
            string strChartName = "Mass Fraction History";
            try
            {
                DBManager db = SuperHelper.Db;

                int i, j;

                // A count of zero returns null. This chart has no separate mixture.Count check,
                // unlike the mole fraction chart.
                int iNumCompounds = GetNumMixtures("mugf");
                if (iNumCompounds == 0)
                {
                    return null;
                }
                string key = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                Mixture mixture = ObjectCache.Get<Mixture>(key);
                List<string> gCompNames = new List<string>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    gCompNames.Add(string.Format("{0}", mixture.Names[i]));
                }
                // The time list sets only the x positions and how many times each fraction
                // repeats. An empty time list gives empty series.
                List<Double> xAxisData = db.GetList(string.Format("{0}.scenario.mugf.o.Time", Name));
                for (i = 0; i < xAxisData.Count; i++)
                {
                    xAxisData[i] = UnitTool.ToTime(xAxisData[i]);
                }
                List<List<double>> gSeries = new List<List<double>>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    List<Double> fracVector = new List<double>();
                    for (j = 0; j < xAxisData.Count; j++)
                    {
                        // Frac[i] is read once per time point. For example, with 3 time points and
                        // Frac[0] of 0.4, the first series is 0.4, 0.4, 0.4.
                        fracVector.Add(Frac[i]);
                    }
                    gSeries.Add(fracVector);
                }

                string xAxisTitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string yAxisTitle = string.Format("Mass Fraction");
                BaseLineChart baselineChart = new BaseLineChart("Mass Fraction History", modelDesc, xAxisTitle, yAxisTitle, gCompNames,
                    xAxisData, gSeries);
                section = baselineChart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }



        /// <summary>
        /// Same as the mass fraction history, but uses mfrac for the values.
        /// </summary>
        public Section GetMoleFractionHistory()
        {

            Section section = default(Section);
            string strChartName = "Mole Fraction History";
            try
            {
                DBManager db = SuperHelper.Db;

                int i, j;

                int iNumCompounds = GetNumMixtures("mugf");
                if (iNumCompounds == 0)
                {
                    return null;
                }
                string key = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                Mixture mixture = ObjectCache.Get<Mixture>(key);
                if (mixture.Count == 0)
                {
                    return null;
                }
                List<string> gCompNames = new List<string>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    gCompNames.Add(string.Format("{0}", mixture.Names[i]));
                }

                List<Double> xAxisData = db.GetList(string.Format("{0}.scenario.mugf.o.Time", Name));
                for (i = 0; i < xAxisData.Count; i++)
                {
                    xAxisData[i] = UnitTool.ToTime(xAxisData[i]);
                }

                List<List<double>> gSeries = new List<List<double>>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    List<Double> fracVector = new List<double>();
                    for (j = 0; j < xAxisData.Count; j++)
                    {
                        // This chart reads mfrac, not Frac. An mfrac with fewer entries than the
                        // compound count throws here, and the catch drops the chart.
                        fracVector.Add(mfrac[i]);
                    }
                    gSeries.Add(fracVector);
                }


                string xAxisTitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                string yAxisTitle = string.Format("Mole Fraction");
                BaseLineChart baselineChart = new BaseLineChart("Mole Fraction History", modelDesc, xAxisTitle, yAxisTitle, gCompNames,
                    xAxisData, gSeries);
                section = baselineChart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Plots each compound's "o.MC.{i}" series, converted with ToMass, and then their pointwise
        /// sum as a Total line.
        /// </summary>
        public Section GetComponent_Mass_History()
        {
            Section section = default(Section);
            string strChartName = "Component Mass History";
            try
            {
                DBManager db = SuperHelper.Db;

                int i, j;

                int iNumCompounds = GetNumMixtures("mugf");
                if (iNumCompounds == 0)
                {
                    return null;
                }
                string key = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                Mixture mixture = ObjectCache.Get<Mixture>(key);
                if (mixture.Count == 0)
                {
                    return null;
                }
                List<string> gCompNames = new List<string>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    gCompNames.Add(string.Format("{0}", mixture.Names[i]));
                }
                // "Total" is the last legend entry, matching the summed series appended after the
                // compound series.
                gCompNames.Add("Total");

                List<Double> xAxisData = db.GetList(string.Format("{0}.scenario.mugf.o.Time", Name));
                for (i = 0; i < xAxisData.Count; i++)
                {
                    xAxisData[i] = UnitTool.ToTime(xAxisData[i]);
                }                           
                

                List<List<double>> gSeries = new List<List<double>>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    // The key is built with the loop index, so legend entry i matches the series
                    // read from "o.MC.{i}".
                    List<double> MC = db.GetList(string.Format("{0}.scenario.mugf.o.MC.{1}", Name, i));
                    for (j = 0; j < MC.Count; j++)
                    {
                        MC[j] = UnitTool.ToMass(MC[j]);
                    }
                    gSeries.Add(MC);
                }

                List<double> Ndot_total = new List<double>();
                double value = 0;
                // The total takes its length from the first compound's series, so every series
                // must be at least as long.
                for (i = 0; i < gSeries[0].Count; i++)
                {
                    for (j = 0; j < iNumCompounds; j++)
                    {
                        // For example, converted masses of 3 and 5 at one time point give a Total
                        // of 8 at that point.
                        value += gSeries[j][i];
                    }

                    Ndot_total.Add(value);
                    // value is reset after each point, so a total does not carry from one time
                    // step into the next.
                    value = 0;
                }

                gSeries.Add(Ndot_total);
                string xAxisTitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));

                string yAxisTitle = string.Format("Mass {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS));
                BaseLineChart baselineChart = new BaseLineChart("Component Mass History", modelDesc, xAxisTitle, yAxisTitle, gCompNames,
                      xAxisData, gSeries);
                section = baselineChart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Same structure as the mass history, but it reads "o.NC.{i}" for each compound and
        /// appends a Total built the same way.
        /// </summary>
        public Section GetComponent_Moles_History()
        {
            Section section = default(Section);
            string strChartName = "Component Mole History";
            try
            {
                DBManager db = SuperHelper.Db;

                int i, j;

                int iNumCompounds = GetNumMixtures("mugf");
                if (iNumCompounds == 0)
                {
                    return null;
                }

                string key = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                Mixture mixture = ObjectCache.Get<Mixture>(key);
                if (mixture.Count == 0)
                {
                    return null;
                }

                List<string> gCompNames = new List<string>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    gCompNames.Add(string.Format("{0}", mixture.Names[i]));
                }
                
                gCompNames.Add("Total");

                List<Double> xAxisData = db.GetList(string.Format("{0}.scenario.mugf.o.Time", Name));
                for (i = 0; i < xAxisData.Count; i++)
                {
                    xAxisData[i] = UnitTool.ToTime(xAxisData[i]);
                }  

                List<List<double>> gSeries = new List<List<double>>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    // Mole histories go through the mass conversion, and the axis title combines
                    // the mass unit with "mol".
                    List<double> value = db.GetList(string.Format("{0}.scenario.mugf.o.NC.{1}", Name, i));
                    for (j = 0; j < value.Count; j++)
                    {
                        value[j] = UnitTool.ToMass(value[j]);
                    }
                    gSeries.Add(value);
                }

                List<double> Ndot_total = new List<double>();
                double value2 = 0;
                // gSeries[0] throws when no compound series was added, for example when
                // GetNumMixtures returns a negative number. The catch then drops the chart.
                for (i = 0; i < gSeries[0].Count; i++)
                {
                    for (j = 0; j < iNumCompounds; j++)
                    {
                        value2 += gSeries[j][i];
                    }

                    Ndot_total.Add(value2);
                    value2 = 0;
                }
                gSeries.Add(Ndot_total);
                string xAxisTitle = string.Format("Time, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));

                string yAxisTitle = string.Format("Number Of Moles {0}mol", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS));
                BaseLineChart baselineChart = new BaseLineChart("Component Mole History", modelDesc, xAxisTitle, yAxisTitle, gCompNames,
                      xAxisData, gSeries);
                section = baselineChart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Draws the same flat Frac lines as the mass fraction history, spread over the nozzle exit
        /// temperature points instead of time.
        /// </summary>
        public Section GetMass_Fraction_vs_Temperature()
        {

            Section section = default(Section);
            string strChartName = "Mass Fraction vs Temperature";
            try
            {
                DBManager db = SuperHelper.Db;

                int i, j;

                int iNumCompounds = GetNumMixtures("mugf");
                if (iNumCompounds == 0)
                {
                    return null;
                }
                string key = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                Mixture mixture = ObjectCache.Get<Mixture>(key);
                if (mixture.Count == 0)
                {
                    return null;
                }
                List<string> gCompNames = new List<string>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    gCompNames.Add(string.Format("{0}", mixture.Names[i]));
                }

                // The temperature charts use the nozzle exit temperature as the x axis, not the
                // contents temperature. Any series plotted against it must have one value per
                // temperature point.
                List<Double> xAxisData = db.GetList(string.Format("{0}.scenario.mugf.o.noz.Texit", Name));
                for (i = 0; i < xAxisData.Count; i++)
                {
                    // Each stored point is converted here with ToTemp. This chart does not use the
                    // bound Temp_list that AfterRead converts.
                    xAxisData[i] = UnitTool.ToTemp(xAxisData[i]);
                }
                List<List<double>> gSeries = new List<List<double>>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    List<Double> fracVector = new List<double>();
                    for (j = 0; j < xAxisData.Count; j++)
                    {
                        fracVector.Add(Frac[i]);
                    }
                    gSeries.Add(fracVector);
                }

                string xAxisTitle = string.Format("Temperature, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                string yAxisTitle = string.Format("Mass Fraction");
                BaseLineChart baselineChart = new BaseLineChart("Mass Fraction vs Temperature", modelDesc, xAxisTitle, yAxisTitle, gCompNames,
                    xAxisData, gSeries);
                section = baselineChart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Draws flat mfrac lines over the nozzle exit temperature. Both the chart and the section
        /// start as null, so an early return or a caught exception gives null.
        /// </summary>
        public Section GetMole_Fraction_vs_Temperature()
        {
            string chartName = "Mole Fraction vs Temperature";
            BaseLineChart baselineChart = null;
            Section section = null;
            try
            {
                DBManager db = SuperHelper.Db;

                int i, j;

                int iNumCompounds = GetNumMixtures("mugf");
                if (iNumCompounds == 0)
                {
                    return null;
                }

                string key = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                Mixture mixture = ObjectCache.Get<Mixture>(key);
                if (mixture.Count == 0)
                {
                    return null;
                }

                List<string> gCompNames = new List<string>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    gCompNames.Add(string.Format("{0}", mixture.Names[i]));
                }
                List<Double> xAxisData = db.GetList(string.Format("{0}.scenario.mugf.o.noz.Texit", Name));
                for (i = 0; i < xAxisData.Count; i++)
                {
                    xAxisData[i] = UnitTool.ToTemp(xAxisData[i]);
                }
                List<List<double>> gSeries = new List<List<double>>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    List<Double> fracVector = new List<double>();
                    for (j = 0; j < xAxisData.Count; j++)
                    {
                        fracVector.Add(mfrac[i]);
                    }
                    gSeries.Add(fracVector);
                }


                {
                    // The inner braces only scope these titles and do not change control flow.
                    string xAxisTitle = string.Format("Temp, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                    string yAxisTitle = string.Format("Mole Fraction");
                    
                    
                    baselineChart = new BaseLineChart("Mole Fraction vs Temperature", modelDesc, xAxisTitle, yAxisTitle, gCompNames, xAxisData, gSeries);
                    section = baselineChart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Uses the same series and Total as the component mass history, but with the converted
        /// nozzle exit temperature as the x axis.
        /// </summary>
        public Section GetComponent_Mass_vs_Temperature()
        {

            string strChartName = "Component Mass vs Temperature";
            Section section = null;
            try
            {
                DBManager db = SuperHelper.Db;

                int i, j;

                int iNumCompounds = GetNumMixtures("mugf");
                if (iNumCompounds == 0)
                {
                    return null;
                }
                string key = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                Mixture mixture = ObjectCache.Get<Mixture>(key);
                if (mixture.Count == 0)
                {
                    return null;
                }
                List<string> gCompNames = new List<string>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    gCompNames.Add(string.Format("{0}", mixture.Names[i]));
                }
                gCompNames.Add("Total");

                List<Double> xAxisData = db.GetList(string.Format("{0}.scenario.mugf.o.noz.Texit", Name));
                for (i = 0; i < xAxisData.Count; i++)
                {
                    xAxisData[i] = UnitTool.ToTemp(xAxisData[i]);
                }

                List<List<double>> gSeries = new List<List<double>>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    List<double> value = db.GetList(string.Format("{0}.scenario.mugf.o.MC.{1}", Name, i));
                    for (j = 0; j < value.Count; j++)
                    {
                        value[j] = UnitTool.ToMass(value[j]);
                    }
                    gSeries.Add(value);
                }

                List<double> Ndot_total = new List<double>();
                double value2 = 0;
                // For a two-compound mixture with series (1, 2) and (3, 4), the Total series is
                // (4, 6). Its length comes from the first compound's series.
                for (i = 0; i < gSeries[0].Count; i++)
                {
                    for (j = 0; j < iNumCompounds; j++)
                    {
                        value2 += gSeries[j][i];
                    }

                    Ndot_total.Add(value2);
                    value2 = 0;
                }

                gSeries.Add(Ndot_total);

                string xAxisTitle = string.Format("Temperature, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                string yAxisTitle = string.Format("Mass {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS));
                BaseLineChart baselineChart = new BaseLineChart("Component Mass vs Temperature", modelDesc, xAxisTitle, yAxisTitle, gCompNames,
                    xAxisData, gSeries);
                section = baselineChart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Same as the mass-versus-temperature chart, but it reads "o.NC.{i}" for each compound.
        /// The values go through ToMass, as in the mole history.
        /// </summary>
        public Section GetComponent_Moles_vs_Temperature()
        {
            Section section = default(Section);
            string strChartName = "Component Moles vs Temperature";
            try
            {
                DBManager db = SuperHelper.Db;

                int i, j;

                int iNumCompounds = GetNumMixtures("mugf");
                if (iNumCompounds == 0)
                {
                    return null;
                }
                string key = db.GetDesc(string.Format("{0}.scenario.i.Mixture", Name), "");
                Mixture mixture = ObjectCache.Get<Mixture>(key);
                if (mixture.Count == 0)
                {
                    return null;
                }
                List<string> gCompNames = new List<string>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    gCompNames.Add(string.Format("{0}", mixture.Names[i]));
                }
                gCompNames.Add("Total");

                List<Double> xAxisData = db.GetList(string.Format("{0}.scenario.mugf.o.noz.Texit", Name));
                for (i = 0; i < xAxisData.Count; i++)
                {
                    xAxisData[i] = UnitTool.ToTemp(xAxisData[i]);
                }

                List<List<double>> gSeries = new List<List<double>>();
                for (i = 0; i < iNumCompounds; i++)
                {
                    List<double> value = db.GetList(string.Format("{0}.scenario.mugf.o.NC.{1}", Name, i));
                    for (j = 0; j < value.Count; j++)
                    {
                        value[j] = UnitTool.ToMass(value[j]);
                    }
                    gSeries.Add(value);
                }

                List<double> Ndot_total = new List<double>();
                double value2 = 0;
                for (i = 0; i < gSeries[0].Count; i++)
                {
                    for (j = 0; j < iNumCompounds; j++)
                    {
                        value2 += gSeries[j][i];
                    }

                    Ndot_total.Add(value2);
                    value2 = 0;
                }

                gSeries.Add(Ndot_total);

                string xAxisTitle = string.Format("Temperature, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                string yAxisTitle = string.Format("Number of Moles {0}mole", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS));
                BaseLineChart baselineChart = new BaseLineChart("Component Moles vs Temperature", modelDesc, xAxisTitle, yAxisTitle, gCompNames,
                    xAxisData, gSeries);
                section = baselineChart.GetChart();
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }
        #endregion
        #region tempHeader_MUGF
        /// <summary>
        /// Runs the chart method only when its page and bit are selected, and adds the result only
        /// when it is not null.
        /// </summary>
        private void PrintGraph(List<Block> blockList, ReportArgs args, int model, ulong uGraph,
            Func<Section> methodCall)
        {
            // HasGraph is tested before the method runs, so a chart that is not selected does no
            // database reads and no conversions.
            if (args.HasGraph(model, uGraph))
            {
                Section section = methodCall.Invoke();
                if (section != null)
                {
                    blockList.Add(section);
                }
            }
        }

        /// <summary>
        /// Pressure at Vessel Top History
        /// </summary>
        /// <returns></returns>
        public Section GetPressureHistoryChart()
        {
            Section section = null;
            string strChartName = "Pressure History Chart";
            try
            {
                // The axis titles use the unit strings captured when the helper was constructed.
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Pressure. {0}", pressureUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("Pressure History", modelDesc, strXAxisTitle, strYAxisTitle, legendList);

                List<double> tempChartList = new List<double>();
                // Only lists that exist and hold a non-zero value get a legend entry and a line.
                // Legend order follows the order the lines are added.
                if (PressList != null && HasData(PressList))
                {
                    legendList.Add(new LegendData() { Title = "Pressure at Vessel Top " + pressureUnitString });
                    foreach (var value in PressList)
                    {
                        // AfterRead has already converted PressList to the current unit.
                        double d = value;
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                tempChartList.Clear();
                if (botPres_list != null && HasData(botPres_list))
                {
                    legendList.Add(new LegendData() { Title = "Pressure at Vessel Bottom " + pressureUnitString });
                    foreach (var value in botPres_list)
                    {
                        // Bottom pressure is multiplied by 10^6 and then converted with ToP,
                        // unlike the top pressure, which AfterRead has already converted. For
                        // example, a stored 0.2 becomes 200000 before ToP.
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToP(d);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                // A section is produced only when at least one series was added, so a chart with
                // no data is left out of the report.
                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Contents Temperature History
        /// </summary>
        /// <returns></returns>
        public Section GetTemperatureHistoryChart()
        {
            Section section = null;
            string strChartName = "Temperature History Chart";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Temperature. {0}", tempUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("Temperature History", modelDesc, strXAxisTitle, strYAxisTitle,
                    legendList);



                // Temp_list is copied point by point without conversion, because AfterRead has
                // already converted it to the current temperature unit.
                if (Temp_list != null && HasData(Temp_list))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "Vessel Contents Temperature. " + tempUnitString
                    });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in Temp_list)
                    {
                        double d = value;
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }



        /// <summary>
        /// Wall Stress vs Time
        /// </summary>
        /// <returns></returns>
        public Section GetWallStressVsTime()
        {
            Section section = null;
            string strChartName = "Wall Street vs Time";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Stress. {0}", pressureUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("Wall Stress vs. Time", modelDesc, strXAxisTitle, strYAxisTitle
                    , legendList);

                if (Temp_list != null && HasData(Temp_list))
                {
                    legendList.Add(new LegendData() { Title = "Stress" + pressureUnitString });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in Temp_list)
                    {
                        double d = UnitTool.ToTemp(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Pressure vs Temperature
        /// </summary>
        /// <returns></returns>
        public Section GetPressureVsTemperatureChart()
        {
            Section section = null;
            string strChartName = "Pressure vs Temperature Chart";
            try
            {
                string strXAxisTitle = string.Format("Temperature. {0}", tempUnitString);
                string strYAxisTitle = string.Format("Pressure. {0}", pressureUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("Pressure vs. Temperature", modelDesc, strXAxisTitle,
                    strYAxisTitle, legendList);

                List<double> tempChartList = new List<double>();
                List<double> tempChartList2 = new List<double>();
                List<double> desPress = new List<double>();
                List<double> desPres_sf1d0 = new List<double>();

                if (PressList != null && HasData(PressList))
                {
                    legendList.Add(new LegendData() { Title = "Pressure at Vessel Top " + pressureUnitString });
                    foreach (var value in PressList)
                    {
                        // AfterRead has already converted PressList to the current unit.
                        double d = value;
                        tempChartList.Add(d);
                    }
                    // This plots against Temp_list, which AfterRead has already converted, so each
                    // pressure list must match it point for point.
                    chart.AddLineData(Temp_list, tempChartList);
                }

                if (botPres_list != null && HasData(botPres_list))
                {
                    legendList.Add(new LegendData() { Title = "Pressure at Vessel Bottom " + pressureUnitString });
                    foreach (var value in botPres_list)
                    {
                        // Here bottom pressure goes through ToPsia after the 10^6 scaling, while
                        // the pressure history chart uses ToP for the same list.
                        double d = (value * Math.Pow(10, 6));
                        d = UnitTool.ToPsia(d);
                        tempChartList2.Add(d);
                    }
                    chart.AddLineData(Temp_list, tempChartList2);
                }

                // The design keys are built from the vessel name read from the scenario, the same
                // way AfterRead builds its area keys.
                string vesselName = db.GetDesc(string.Format("{0}.scenario.i.Vessel", Name), "");
                string desTempkey = string.Format("{0}.vessel.i.metal.sh.DesignT", vesselName);
                string desPresKey = string.Format("{0}.vessel.i.metal.sh.DesignPmin", vesselName);
                string desPresKey_sf1d1 = string.Format("{0}.vessel.i.metal.sh.DesignPmin10", vesselName);
                string desPresKey21 = string.Format("{0}.vessel.i.metal.sh.DesignPmin21", vesselName);

                // These lists are read through SuperHelper.Db, not the db member used a few lines
                // above.
                List<double> desTemp = SuperHelper.Db.GetList(desTempkey);
                List<double> desPres = SuperHelper.Db.GetList(desPresKey);
                List<double> desPres_sf1d1 = SuperHelper.Db.GetList(desPresKey_sf1d1);
                List<double> desPres21 = SuperHelper.Db.GetList(desPresKey21);

                // Design pressure lines are drawn only when a design temperature list holds data.
                if (desTemp != null && HasData(desTemp))
                {
                    if (desPres != null && HasData(desPres))
                    {
                        legendList.Add(new LegendData() { Title = "Design Pressure " + pressureUnitString });
                        foreach (var value in desPres)
                        {
                            // Design pressures go through ToPsia without the 10^6 scaling applied
                            // to the bottom pressure, and each is plotted against Temp_list.
                            double d = UnitTool.ToPsia(value);
                            desPress.Add(d);
                        }
                        chart.AddLineData(Temp_list, desPress);
                    }

                    if (desPres_sf1d1 != null && HasData(desPres_sf1d1))
                    {
                        legendList.Add(new LegendData() { Title = "1.1 X Design Pressure  " + pressureUnitString });
                        foreach (var value in desPres_sf1d1)
                        {
                            double d = UnitTool.ToPsia(value);
                            desPres_sf1d0.Add(d);
                        }
                        chart.AddLineData(Temp_list, desPres_sf1d0);
                    }
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Thermal Inertia History
        /// </summary>
        /// <returns></returns>
        public Section GetThermalInertiaHistoryChart()
        {
            string strChartName = "Thermal Inertia History Chart";
            Section section = null;
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("1+MV*CVM*C");
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("Thermal Inertia History", modelDesc, strXAxisTitle,
                    strYAxisTitle, legendList);

                // phi values are copied without conversion. The y-axis title is a fixed label and
                // not a unit string.
                if (phi_list != null && HasData(phi_list))
                {
                    legendList.Add(new LegendData() { Title = "Thermal Inertia Phi Factor" });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in phi_list)
                    {
                        tempChartList.Add(value);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Temperature Rise Rate History
        /// </summary>
        /// <returns></returns>

        public Section GetTemperatureRiseRateHistoryChart()
        {
            Section section = null;
            string strChartName = "Temperature Rise Rate History Chart";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Temperature Rate. {0}/{1}", tempUnitString, timeUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("Temperature Rate History", modelDesc, strXAxisTitle, strYAxisTitle,
                    legendList);

                // Each TdotList value is converted with ToTempPerTime into a new list, so the
                // bound list keeps its stored values.
                if (TdotList != null && HasData(TdotList))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "Temperature Rate " + tempUnitString + "/" + timeUnitString
                    });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in TdotList)
                    {
                        double d = UnitTool.ToTempPerTime(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Pressure Rise Rate History
        /// </summary>
        /// <returns></returns>

        public Section GetPressureRiseRateHistoryChart()
        {
            Section section = null;
            string strChartName = "Pressure Rise Rate History Chart";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Pressure Rate. {0}/{1}", pressureUnitString, timeUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("Pressure Rate History", modelDesc, strXAxisTitle, strYAxisTitle,
                    legendList);

                // PdotList values are converted with ToPsiaPerTime into a new list, so the bound
                // list keeps its stored values and both pressure-rate charts can convert it
                // independently.
                if (PdotList != null && HasData(PdotList))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "Pressure Rate " + pressureUnitString + "/" + timeUnitString
                    });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in PdotList)
                    {
                        double d = UnitTool.ToPsiaPerTime(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Temperature Rise Rate vs Temperature
        /// </summary>
        /// <returns></returns>

        public Section GetTempRiseRateVsTempChart()
        {
            Section section = null;
            string strChartName = "Temperature Rise Rate vs Temp History Chart";
            try
            {
                string strXAxisTitle = string.Format("Vessel Contents Temperature. {0}", tempUnitString);
                string strYAxisTitle = string.Format("Temperature Rate. {0}/{1}", tempUnitString, timeUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("Temperature Rate vs. Temperature", modelDesc, strXAxisTitle,
                    strYAxisTitle, legendList);


                if (TdotList != null && HasData(TdotList))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "Temperature Rate " + tempUnitString + "/" + timeUnitString
                    });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in TdotList)
                    {
                        double d = UnitTool.ToTempPerTime(value);
                        tempChartList.Add(d);
                    }
                    // The converted rates are paired with Temp_list, which AfterRead has already
                    // converted, so the x axis needs no further conversion here.
                    chart.AddLineData(Temp_list, tempChartList);
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Pressure Rise Rate vs Temperature History
        /// </summary>
        /// <returns></returns>

        public Section GetPresRiseRateVsTempChart()
        {
            Section section = null;
            string strChartName = "Pressure Rise Rate vs Temperature Chart";
            try
            {
                string strXAxisTitle = string.Format("Vessel Contents Temperature. {0}", tempUnitString);
                string strYAxisTitle = string.Format("Pressure Rate. {0}/{1}", pressureUnitString, timeUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("Pressure Rate vs. Temperature", modelDesc, strXAxisTitle,
                    strYAxisTitle, legendList);

                if (PdotList != null && HasData(PdotList))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "Pressure Rate " + pressureUnitString + "/" + timeUnitString
                    });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in PdotList)
                    {
                        double d = UnitTool.ToPsiaPerTime(value);
                        tempChartList.Add(d);
                    }
                    // The ToPsiaPerTime rates are paired point by point with the converted
                    // Temp_list, so PdotList needs one value for each temperature point.
                    chart.AddLineData(Temp_list, tempChartList);
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Heat Input History
        /// </summary>
        /// <returns></returns>
        public Section GetHeatInputChart()
        {
            Section section = null;
            string strChartName = "Heat Input Chart";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Heating Rate. {0}", powerUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("Heat Input into Vessel Wall and Contents", modelDesc, strXAxisTitle,
                    strYAxisTitle, legendList);

                // Each of the three heat lists gets its own line and legend entry only when it
                // holds data. The three blocks are independent, so any subset of the lines can
                // appear.
                if (QFireList != null && HasData(QFireList))
                {
                    legendList.Add(new LegendData() { Title = "FIRE ---> WALL OR INSULATION. " + powerUnitString });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in QFireList)
                    {
                        double d = UnitTool.ToEnergyPerTime(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                // QFluidList and QinsList may be null, which matches the null checks AfterRead
                // makes before converting them.
                if (QFluidList != null && HasData(QFluidList))
                {
                    legendList.Add(new LegendData() { Title = "WALL <--> CONTENTS. " + powerUnitString });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in QFluidList)
                    {
                        double d = UnitTool.ToEnergyPerTime(value);
                        tempChartList.Add(d);
                    }

                    chart.AddLineData(TimeList, tempChartList);
                }

                if (QinsList != null && HasData(QinsList))
                {
                    legendList.Add(new LegendData() { Title = "INSULATION <---> WALL. " + powerUnitString });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in QinsList)
                    {
                        double d = UnitTool.ToEnergyPerTime(value);
                        tempChartList.Add(d);
                    }

                    chart.AddLineData(TimeList, tempChartList);
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Average Heat Flux into Vessel Wall and Contents
        /// </summary>
        /// <returns></returns>
        public Section GetAvgHeatFluxChart()
        {
            Section section = null;
            string strChartName = "Temperature History Chart";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                // The title shows the area used for every flux, with two decimals.
                string strYAxisTitle = string.Format("Heat Flux. {0}/{1}.[Total Area = {2}]", powerUnitString,
                    areaUnitString, vArea.Val.ToString("0.00"));
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("Average Heat Flux into Vessel Wall and Contents", modelDesc, strXAxisTitle,
                    strYAxisTitle, legendList);

                // The flux lists were computed by AfterRead as power over vArea.Val, and they are
                // plotted directly without further conversion.
                if (QFireFluxList != null && HasData(QFireFluxList))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "FIRE ---> WALL OR INSULATION. " + powerUnitString + "/" + areaUnitString
                    });
                    chart.AddLineData(TimeList, QFireFluxList);
                }

                // The fluid and insulation blocks test the power lists but plot the flux lists. A
                // flux list must therefore exist whenever its power list holds data, which
                // AfterRead provides by filling both together.
                if (QFluidList != null && HasData(QFluidList))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "WALL <--> CONTENTS. " + powerUnitString + "/" + areaUnitString
                    });
                    chart.AddLineData(TimeList, QFluidFluxList);
                }

                if (QinsList != null && HasData(QinsList))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "INSULATION <---> WALL. " + powerUnitString + "/" + areaUnitString
                    });
                    chart.AddLineData(TimeList, QinsFluxList);
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Venting History
        /// </summary>
        /// <returns></returns>

        public Section GetVentingHistory()
        {
            Section section = null;
            string strChartName = "Venting History Chart";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Mass Flow Rate. {0}/{1}", massUnitString, timeUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("VENTING HISTORY (PIPING)", modelDesc, strXAxisTitle, strYAxisTitle,
                    legendList);

                // Converted copies go into these lists, which leaves the bound flow lists
                // unchanged for GetOverall_Flow_History, which later converts them in place.
                List<double> pipingFlowRate1 = new List<double>();
                List<double> pipingFlowRate2 = new List<double>();
                List<double> pipingFlowRate3 = new List<double>();
                List<double> pipingFlowRate4 = new List<double>();

                // This reads Flow_list, not Flow_list1. A null Flow_list skips the primary line,
                // but the total loop below still reads Flow_list.Count, so the chart is then
                // dropped by the catch.
                if (Flow_list != null && HasData(Flow_list))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "Primary Pipe Mass Flow Rate " + massUnitString + "/" + timeUnitString
                    });
                    foreach(var value in Flow_list)
                    {
                        double d = UnitTool.ToMassPerTime(value);
                        pipingFlowRate1.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingFlowRate1);
                }

                if (Flow_list_sec != null && HasData(Flow_list_sec))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "Secondary Pipe Mass Flow Rate " + massUnitString + "/" + timeUnitString
                    });
                    foreach
                        (var value in Flow_list_sec)
                    {
                        double d = UnitTool.ToMassPerTime(value);
                        pipingFlowRate2.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingFlowRate2);
                }

                if (Flow_list_tier != null && HasData(Flow_list_tier))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "Tertiary Pipe Mass Flow Rate " + massUnitString + "/" + timeUnitString
                    });
                    foreach
                        (var value in Flow_list_tier)
                    {
                        double d = UnitTool.ToMassPerTime(value);
                        pipingFlowRate3.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingFlowRate3);
                }

                if (Flow_list_bot != null && HasData(Flow_list_bot))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "Bottom Pipe Mass Flow Rate " + massUnitString + "/" + timeUnitString
                    });
                    foreach
                        (var value in Flow_list_bot)
                    {
                        double d = UnitTool.ToMassPerTime(value);
                        pipingFlowRate4.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingFlowRate4);
                }

                double total = 0.00;
                List<double> totalPipeFlowRate = new List<double>();
                // The loop runs over the primary flow list's length, so every non-empty rate list
                // must be at least that long. A rate list with no data adds nothing to the total.
                for (int i = 0; i < Flow_list.Count(); i++)
                {
                    // A rate list that was never filled stays empty, so HasData returns false and
                    // that pipe adds nothing to the total.
                    if (pipingFlowRate1 != null && HasData(pipingFlowRate1))
                    {
                        // For example, rates of 3 and 1 on two pipes, with the other two lists
                        // empty, give a total of 4 at that point.
                        total += pipingFlowRate1[i];
                    }

                    if (pipingFlowRate2 != null && HasData(pipingFlowRate2))
                    {
                        total += pipingFlowRate2[i];
                    }

                    if (pipingFlowRate3 != null && HasData(pipingFlowRate3))
                    {
                        total += pipingFlowRate3[i];
                    }

                    if (pipingFlowRate4 != null && HasData(pipingFlowRate4))
                    {
                        total += pipingFlowRate4[i];
                    }

                    totalPipeFlowRate.Add(total);
                    total = 0;
                }

                // The total line is always added, even when every pipe is zero.
                legendList.Add(new LegendData()
                {
                    Title = "Total Mass Flow Rate " + massUnitString + "/" + timeUnitString
                });

                chart.AddLineData(TimeList, totalPipeFlowRate);

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", strChartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Venting History Fusable Plugs
        /// </summary>
        /// <returns></returns>
        public Section GetVentingHistoryFusablePlugs()
        {
            Section section = null;
            string chartName = "Venting History Fusable Plugs Chart";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Mass Flow Rate. {0}/{1}", massUnitString, timeUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("VENTING HISTORY (FUSIBLE PLUGS)", modelDesc, strXAxisTitle, strYAxisTitle,
                    legendList);

                // FPFlow_list is converted with ToMassPerTime into a new list and drawn as one
                // total plug flow line.
                if (FPFlow_list != null && HasData(FPFlow_list))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "Total Fusable Plugs Mass Flow Rate " + massUnitString + "/" + timeUnitString
                    });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in FPFlow_list)
                    {
                        double d = UnitTool.ToMassPerTime(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Flow Reduction Factor
        /// </summary>
        /// <returns></returns>
        public Section GetFlowReductionFactor()
        {
            Section section = null;
            string chartName = "Flow Reduction Factor Chart";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("G/Gmax");
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("FLOW REDUCTION FACTOR HISTORY (PIPING)", modelDesc, strXAxisTitle, strYAxisTitle,
                    legendList);

                // The factors have no unit and go to the chart as the bound lists themselves. Each
                // pipe is plotted only when its list holds a non-zero value.
                if (Fred_list != null && HasData(Fred_list))
                {
                    legendList.Add(new LegendData() { Title = "Flow Reduction Factor - Primary" });
                    chart.AddLineData(TimeList, Fred_list);
                }

                if (Fred_list_sec != null && HasData(Fred_list_sec))
                {
                    legendList.Add(new LegendData() { Title = "Flow Reduction Factor - Secondary" });
                    chart.AddLineData(TimeList, Fred_list_sec);
                }

                if (Fred_list_tert != null && HasData(Fred_list_tert))
                {
                    legendList.Add(new LegendData() { Title = "Flow Reduction Factor - Tertiary" });
                    chart.AddLineData(TimeList, Fred_list_tert);
                }

                if (botFred_list != null && HasData(botFred_list))
                {
                    legendList.Add(new LegendData() { Title = "Flow Reduction Factor - Bottom" });
                    chart.AddLineData(TimeList, botFred_list);
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Vessel Contents Mass History
        /// </summary>
        /// <returns></returns>
        public Section GetVesselContentsMassHistory()
        {
            Section section = null;
            string chartName = "Vessel Contents Mass History Chart";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Vessel Containing Mass. {0}", massUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("VESSEL CONTENTS MASS HISTORY", modelDesc, strXAxisTitle, strYAxisTitle,
                    legendList);

                // Mvap_list is converted with ToMass into a new list, which is drawn as the single
                // total contents mass line.
                if (Mvap_list != null && HasData(Mvap_list))
                {
                    legendList.Add(new LegendData() { Title = "Vessel Contents Total Mass " + massUnitString });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in Mvap_list)
                    {
                        double d = UnitTool.ToMass(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Vessel Content Volume change @STP
        /// </summary>
        /// <returns></returns>

        public Section GetVesselContentsVolumeChangeAtStp()
        {
            Section section = null;
            string chartName = "Vessel Contents Volume Change at STP Chart";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Change In Volume At STP Conditions. {0}/{1}", volumeUnitString,
                    timeUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("VESSEL CONTENTS VOLUME CHANGE AT STP", modelDesc, strXAxisTitle,
                    strYAxisTitle, legendList);

                // energy_dv_list is converted with ToVolPerTime, and the legend shows the same
                // volume-per-time unit as the axis.
                if (energy_dv_list !=null && HasData(energy_dv_list))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "Change in Volume at STP Conditions " + volumeUnitString + "/" + timeUnitString
                    });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in energy_dv_list)
                    {
                        double d = UnitTool.ToVolPerTime(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Critical Pressure Ratio History
        /// </summary>
        /// <returns></returns>

        public Section GetCriticalPressureRatioHistory()
        {
            Section section = null;
            string chartName = "Critical Pressure Ratio History Chart";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("P/Po");
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("CRITICAL PRESSURE RATIO HISTORY", modelDesc, strXAxisTitle, strYAxisTitle,
                    legendList);

                // The ratios are plotted as stored, with no unit conversion, since they are
                // dimensionless.
                if (Pcnoz_list != null && HasData(Pcnoz_list))
                {
                    // Each block adds its line before its legend entry. The order still matches
                    // because every block adds exactly one of each.
                    chart.AddLineData(TimeList, Pcnoz_list);
                    legendList.Add(new LegendData() { Title = "Pipe Inlet - Primary" });
                }

                if (Pcrit_list != null && HasData(Pcrit_list))
                {
                    chart.AddLineData(TimeList, Pcrit_list);
                    legendList.Add(new LegendData() { Title = "Pipe Exit - Primary" });
                }

                if (Pcnoz_list_sec != null && HasData(Pcnoz_list_sec))
                {
                    chart.AddLineData(TimeList, Pcnoz_list_sec);
                    legendList.Add(new LegendData() { Title = "Pipe Inlet - Secondary" });
                }

                if (Pcrit_list_sec != null && HasData(Pcrit_list_sec))
                {
                    chart.AddLineData(TimeList, Pcrit_list_sec);
                    legendList.Add(new LegendData() { Title = "Pipe Exit - Secondary" });
                }

                if (Pcnoz_list_tier != null && HasData(Pcnoz_list_tier))
                {
                    chart.AddLineData(TimeList, Pcnoz_list_tier);
                    legendList.Add(new LegendData() { Title = "Pipe Inlet - Tertiary" });
                }

                if (Pcrit_list_tier != null && HasData(Pcrit_list_tier))
                {
                    chart.AddLineData(TimeList, Pcrit_list_tier);
                    legendList.Add(new LegendData() { Title = "Pipe Exit - Tertiary" });
                }

                if (Pcnoz_list_bot != null && HasData(Pcnoz_list_bot))
                {
                    chart.AddLineData(TimeList, Pcnoz_list_bot);
                    legendList.Add(new LegendData() { Title = "Pipe Inlet - Bottom" });
                }

                if (Pcrit_list_bot != null && HasData(Pcrit_list_bot))
                {
                    chart.AddLineData(TimeList, Pcrit_list_bot);
                    legendList.Add(new LegendData() { Title = "Pipe Exit - Bottom" });
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Critical Temperature Ratio History
        /// </summary>
        /// <returns></returns>
        public Section GetCriticalTemperatureRatioHistory()
        {
            string chartName = "Critical Temperature Ratio History Chart";
            Section section = null;
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("T/To");
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("CRITICAL TEMPERATURE RATIO HISTORY", modelDesc, strXAxisTitle, strYAxisTitle,
                    legendList);

                // Inlet and exit ratios alternate per pipe in the same order as the pressure ratio
                // chart, and they are also plotted without conversion.
                if (Tcnoz_list != null && HasData(Tcnoz_list))
                {
                    chart.AddLineData(TimeList, Tcnoz_list);
                    legendList.Add(new LegendData() { Title = "Pipe Inlet - Primary" });
                }

                if (Tcrit_list != null && HasData(Tcrit_list))
                {
                    chart.AddLineData(TimeList, Tcrit_list);
                    legendList.Add(new LegendData() { Title = "Pipe Exit - Primary" });
                }

                if (Tcnoz_list_sec != null && HasData(Tcnoz_list_sec))
                {
                    chart.AddLineData(TimeList, Tcnoz_list_sec);
                    legendList.Add(new LegendData() { Title = "Pipe Inlet - Secondary" });
                }

                if (Tcrit_list_sec != null && HasData(Tcrit_list_sec))
                {
                    chart.AddLineData(TimeList, Tcrit_list_sec);
                    legendList.Add(new LegendData() { Title = "Pipe Exit - Secondary" });
                }

                if (Tcnoz_list_tier != null && HasData(Tcnoz_list_tier))
                {
                    chart.AddLineData(TimeList, Tcnoz_list_tier);
                    legendList.Add(new LegendData() { Title = "Pipe Inlet - Tertiary" });
                }

                if (Tcrit_list_tier != null && HasData(Tcrit_list_tier))
                {
                    chart.AddLineData(TimeList, Tcrit_list_tier);
                    legendList.Add(new LegendData() { Title = "Pipe Exit - Tertiary" });
                }

                if (Tcnoz_list_bot != null && HasData(Tcnoz_list_bot))
                {
                    chart.AddLineData(TimeList, Tcnoz_list_bot);
                    legendList.Add(new LegendData() { Title = "Pipe Inlet - Bottom" });
                }

                if (Tcrit_list_bot != null && HasData(Tcrit_list_bot))
                {
                    chart.AddLineData(TimeList, Tcrit_list_bot);
                    legendList.Add(new LegendData() { Title = "Pipe Exit - Bottom" });
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Flow Impulse History
        /// </summary>
        /// <returns></returns>
        public Section GetFlowImpulseHistory()
        {
            Section section = null;
            string chartName = "Flow Impulse History Chart";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Flow Impulse. {0}", forceUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("FLOW IMPULSE HISTORY", modelDesc, strXAxisTitle, strYAxisTitle,
                    legendList);

                // Each of the eight impulse lists is converted with ToForce into its own new list,
                // so the bound lists stay unchanged.
                if (i1_list_in_pri != null && HasData(i1_list_in_pri))
                {
                    // Here legend entries are added before their data, the opposite order from the
                    // critical ratio charts, but each block still adds one of each.
                    legendList.Add(new LegendData() { Title = "Pipe Inlet - Primary" });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in i1_list_in_pri)
                    {
                        double d = UnitTool.ToForce(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (i2_list_ex_pri != null && HasData(i2_list_ex_pri))
                {
                    legendList.Add(new LegendData() { Title = "Pipe Exit - Primary" });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in i2_list_ex_pri)
                    {
                        double d = UnitTool.ToForce(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (i1_list_in_sec != null && HasData(i1_list_in_sec))
                {
                    legendList.Add(new LegendData() { Title = "Pipe Inlet - Secondary" });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in i1_list_in_sec)
                    {
                        double d = UnitTool.ToForce(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (i2_list_ex_sec != null && HasData(i2_list_ex_sec))
                {
                    legendList.Add(new LegendData() { Title = "Pipe Exit - Secondary" });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in i2_list_ex_sec)
                    {
                        double d = UnitTool.ToForce(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (i1_list_in_tier != null && HasData(i1_list_in_tier))
                {
                    legendList.Add(new LegendData() { Title = "Pipe Inlet - Tertiary" });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in i1_list_in_tier)
                    {
                        double d = UnitTool.ToForce(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (i2_list_ex_tier != null && HasData(i2_list_ex_tier))
                {
                    legendList.Add(new LegendData() { Title = "Pipe Exit - Tertiary" });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in i2_list_ex_tier)
                    {
                        double d = UnitTool.ToForce(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (i1_list_in_bot != null && HasData(i1_list_in_bot))
                {
                    legendList.Add(new LegendData() { Title = "Pipe Inlet - Bottom" });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in i1_list_in_bot)
                    {
                        double d = UnitTool.ToForce(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (i2_list_ex_bot != null && HasData(i2_list_ex_bot))
                {
                    legendList.Add(new LegendData() { Title = "Pipe Exit - Bottom" });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in i2_list_ex_bot)
                    {
                        double d = UnitTool.ToForce(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Discharge Velocity History Chart
        /// </summary>
        /// <returns></returns>
        public Section GetDischargeVelocityHistory()
        {

            Section section = null;
            string chartName = "Discharge Velocity History Chart";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Discharge Velocity. {0}/{1}", lengthUnitString, timeUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("DISCHARGE VELOCITY HISTORY", modelDesc, strXAxisTitle, strYAxisTitle,
                    legendList);

                // uexit values go through ToVelocity, and the legend text carries length over time
                // to match the axis title.
                if (uexit_list != null && HasData(uexit_list))
                {
                    List<double> tempChartList = new List<double>();
                    foreach (var value in uexit_list)
                    {
                        double d = UnitTool.ToVelocity(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                    legendList.Add(new LegendData() { Title = "Vapor / Gas Velocity at Pipe Exit - Primary " + lengthUnitString + "/" + timeUnitString });
                }

                if (uexit_list_sec != null && HasData(uexit_list_sec))
                {
                    List<double> tempChartList = new List<double>();
                    foreach (var value in uexit_list_sec)
                    {
                        double d = UnitTool.ToVelocity(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                    legendList.Add(new LegendData() { Title = "Vapor / Gas Velocity at Pipe Exit - Secondary " + lengthUnitString + "/" + timeUnitString });
                }

                if (uexit_list_tier != null && HasData(uexit_list_tier))
                {
                    List<double> tempChartList = new List<double>();
                    foreach (var value in uexit_list_tier)
                    {
                        double d = UnitTool.ToVelocity(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                    legendList.Add(new LegendData() { Title = "Vapor / Gas Velocity at Pipe Exit - Tiertiary " + lengthUnitString + "/" + timeUnitString });
                }

                if (uexit_list_bot != null && HasData(uexit_list_bot))
                {
                    List<double> tempChartList = new List<double>();
                    foreach (var value in uexit_list_bot)
                    {
                        double d = UnitTool.ToVelocity(value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                    legendList.Add(new LegendData() { Title = "Vapor / Gas Velocity at Pipe Exit - Bottom " + lengthUnitString + "/" + timeUnitString });
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Pressure History at Inlet of First and Second Relief Device Chart
        /// </summary>
        /// <returns></returns>
        public Section GetPressureHistoryAtInletOf1stAnd2ndReliefDevices()
        {
            Section section = null;
            string chartName = "Pressure History At Inlet of First and Second Relief Device Chart";
            try
            {
                // Each pipe and device gets its own buffer, so no two series share a list.
                List<double> pipingInletPressure1 = new List<double>();
                List<double> pipingInletPressure2 = new List<double>();
                List<double> pipingInletPressure3 = new List<double>();
                List<double> pipingInletPressure4 = new List<double>();
                List<double> pipingInletPressure5 = new List<double>();
                List<double> pipingInletPressure6 = new List<double>();
                List<double> pipingInletPressure7 = new List<double>();
                List<double> pipingInletPressure8 = new List<double>();
                List<double> tempChartList = new List<double>();
                List<double> tempChartList2 = new List<double>();
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Pressure. {0} ", pressureUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("PRESSURE HISTORY AT INLET OF 1ST AND 2ND RELIEF DEVICES", modelDesc,
                    strXAxisTitle, strYAxisTitle, legendList);

                if (p1rd_list != null && HasData(p1rd_list))
                {
                    foreach (var value in p1rd_list)
                    {
                        // Stored values are multiplied by 10^6 before ToPsia. For example, 0.5
                        // becomes 500000 before the conversion.
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToPsia(d);
                        pipingInletPressure1.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingInletPressure1);
                    legendList.Add(new LegendData() { Title = "1st Device – Primary " + pressureUnitString });
                }

                if (p1rd_list_sec != null && HasData(p1rd_list_sec))
                {
                    foreach (var value in p1rd_list_sec)
                    {
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToPsia(d);
                        pipingInletPressure2.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingInletPressure2);
                    legendList.Add(new LegendData() { Title = "1st Device - Secondary " + pressureUnitString });
                }

                if (p1rd_list_tier != null && HasData(p1rd_list_tier))
                {
                    foreach (var value in p1rd_list_tier)
                    {
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToPsia(d);
                        pipingInletPressure3.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingInletPressure3);
                    legendList.Add(new LegendData() { Title = "1st Device - Tertiary " + pressureUnitString });
                }

                if (p1rd_list_bot != null && HasData(p1rd_list_bot))
                {
                    foreach (var value in p1rd_list_bot)
                    {
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToPsia(d);
                        pipingInletPressure4.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingInletPressure4);
                    legendList.Add(new LegendData() { Title = "1st Device - Bottom " + pressureUnitString });
                }

                // The second-device blocks follow the first-device ones, so the legend lists every
                // first-device pipe before any second-device pipe.
                if (p2rd_list != null && HasData(p2rd_list))
                {
                    foreach (var value in p2rd_list)
                    {
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToPsia(d);
                        pipingInletPressure5.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingInletPressure5);
                    legendList.Add(new LegendData() { Title = "2nd Device – Primary " + pressureUnitString });
                }

                if (p2rd_list_sec != null && HasData(p2rd_list_sec))
                {
                    foreach (var value in p2rd_list_sec)
                    {
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToPsia(d);
                        pipingInletPressure6.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingInletPressure6);
                    legendList.Add(new LegendData() { Title = "2nd Device - Secondary " + pressureUnitString });
                }

                if (p2rd_list_tier != null && HasData(p2rd_list_tier))
                {
                    foreach (var value in p2rd_list_tier)
                    {
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToPsia(d);
                        pipingInletPressure7.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingInletPressure7);
                    legendList.Add(new LegendData() { Title = "2nd Device - Tertiary " + pressureUnitString });
                }

                if (p2rd_list_bot != null && HasData(p2rd_list_bot))
                {
                    foreach (var value in p2rd_list_bot)
                    {
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToPsia(d);
                        pipingInletPressure8.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingInletPressure8);
                    legendList.Add(new LegendData() { Title = "2nd Device - Bottom " + pressureUnitString });
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Percent Inlet Pressure Drop To First And Second Relief Devices
        /// </summary>
        /// <returns></returns>

        public Section GetPercentInletPressureDropToFirstAndSecondReliefDevices()
        {
            string chartName = "Percent Inlet Pressure Drop To First And Second Relief Devices Chart";
            Section section = null;
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Inlet Pressure Drop (%) Relative To Set Point");
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("Percent Inlet Pressure Drop To 1st And 2nd Relief Devices",
                    modelDesc, strXAxisTitle, strYAxisTitle, legendList);

                // This legend entry is added whether or not dp1rd_list holds data.
                legendList.Add(
                    new LegendData()
                    {
                        Title =
                            "Primary Pipe (%) inlet pressure drop (gauge) relative to 1st relief device set point" +
                            pressureUnitString
                    });

                // Only the primary list is plotted. Its values are percentages and are copied
                // without conversion.
                if (dp1rd_list != null && HasData(dp1rd_list))
                {
                    List<double> tempChartList = new List<double>();
                    foreach (var value in dp1rd_list)
                    {
                        double d = value;
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                // The legend was filled before the data check, so a chart with no data still has
                // one legend entry, but chartDataList stays empty and no section is made.
                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Percent Irreversable Inlet Pressure Drop To First And Second Relief Devices
        /// </summary>
        /// <returns></returns>

        public Section GetPercentIrreversableInletPressureDropToFirstAndSecondReliefDevices()
        {
            string chartName = "Percent Irreversable Inlet Pressure Drop To First And Second Relief Devices";
            Section section = null;
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Inlet Pressure Drop (%) Relative To Set Point");
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("Percent Irreversable Inlet Pressure Drop To 1st And 2nd Relief Devices",
                    modelDesc, strXAxisTitle, strYAxisTitle, legendList);

                // Percentages are plotted unchanged.
                if (dp1rd_ir_list != null && HasData(dp1rd_ir_list))
                {
                    List<double> tempChartList = new List<double>();
                    foreach (var value in dp1rd_ir_list)
                    {
                        double d = value;
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                    // Here the legend entry is added only together with its data.
                    legendList.Add(
                        new LegendData()
                        {
                            Title =
                                "Primary Pipe (%) irreversable inlet pressure drop (gauge) relative to 1st relief device set point" +
                                pressureUnitString
                        });
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Percent Backpressure on First And Second Relief 
        /// </summary>
        /// <returns></returns>

        public Section GetPercentBackpressureOn1stAnd2ndReliefDevices()
        {
            string chartName = "Percent Backpressure on First And Second Relief Devices";
            Section section = null;
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Backpressure (%) Relative To Set Point");
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("PERCENT BACKPRESSURE ON 1ST AND 2ND RELIEF DEVICES (Backpressure (Gauge)",
                    modelDesc, strXAxisTitle, strYAxisTitle, legendList);

                // The percentages are copied without conversion. The first block adds its legend
                // entry after its data and the others add theirs before, but each adds one entry
                // per line.
                if (bp1rd_list != null && HasData(bp1rd_list))
                {
                    List<double> tempChartList = new List<double>();
                    foreach (var value in bp1rd_list)
                    {
                        double d = value;
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                    legendList.Add(new LegendData() { Title = "1st Relief Device - Primary " + pressureUnitString });
                }

                if (bp1rd_list_sec != null && HasData(bp1rd_list_sec))
                {
                    legendList.Add(new LegendData() { Title = "1st Relief Device - Secondary " + pressureUnitString });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in bp1rd_list_sec)
                    {
                        double d = value;
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (bp1rd_list_tier != null && HasData(bp1rd_list_tier))
                {
                    legendList.Add(new LegendData() { Title = "1st Relief Device - Tiertiary " + pressureUnitString });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in bp1rd_list_tier)
                    {
                        double d = value;
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (bp1rd_list_bot != null && HasData(bp1rd_list_bot))
                {
                    legendList.Add(new LegendData() { Title = "1st Relief Device - Bottom " + pressureUnitString });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in bp1rd_list_bot)
                    {
                        double d = value;
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (bp2rd_list != null && HasData(bp2rd_list))
                {
                    legendList.Add(new LegendData() { Title = "2nd Relief Device - Primary " + pressureUnitString });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in bp2rd_list)
                    {
                        double d = value;
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (bp2rd_list_sec != null && HasData(bp2rd_list_sec))
                {
                    legendList.Add(new LegendData() { Title = "2nd Relief Device - Secondary " + pressureUnitString });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in bp2rd_list_sec)
                    {
                        double d = value;
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (bp2rd_list_tier != null && HasData(bp2rd_list_tier))
                {
                    legendList.Add(new LegendData() { Title = "2nd Relief Device - Tiertiary " + pressureUnitString });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in bp2rd_list_tier)
                    {
                        double d = value;
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (bp2rd_list_bot != null && HasData(bp2rd_list_bot))
                {
                    legendList.Add(new LegendData() { Title = "2nd Relief Device - Bottom " + pressureUnitString });
                    List<double> tempChartList = new List<double>();
                    foreach (var value in bp2rd_list_bot)
                    {
                        double d = value;
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }


        /// <summary>
        /// Pressure History at Piping Inlet Chart
        /// </summary>
        /// <returns></returns>

        public Section GetPipingInletPressureHistory()
        {
            // The buffers and the chart are built before the try, so an exception from the
            // BaseChart constructor or the title formatting escapes this method instead of being
            // logged.
            string chartName = "Piping Inlet Pressure History";
            Section section = null;

            List<double> pipingInletPressure1 = new List<double>();
            List<double> pipingInletPressure2 = new List<double>();
            List<double> pipingInletPressure3 = new List<double>();
            List<double> pipingInletPressure4 = new List<double>();
            List<double> pipingExitPressure = new List<double>();
            List<double> tempChartList = new List<double>();
            List<double> tempChartList1 = new List<double>();
            List<double> tempChartList2 = new List<double>();
            string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
            string strYAxisTitle = string.Format("Pressure {0}", pressureUnitString);
            List<LegendData> legendList = new List<LegendData>();
            BaseChart chart = new BaseChart("PIPING INLET PRESSURE HISTORY", modelDesc, strXAxisTitle,
                strYAxisTitle, legendList);

            try
            {
                if (p1rd_list != null && HasData(p1rd_list))
                {
                    foreach (var value in p1rd_list)
                    {
                        // This uses the same 10^6 scaling before ToPsia as the relief device
                        // pressure chart.
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToPsia(d);
                        pipingInletPressure1.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingInletPressure1);
                    legendList.Add(new LegendData() { Title = "Inlet Pressure - Primary " + pressureUnitString });
                }

                // The primary exit pressure is drawn right after the primary inlet, so the legend
                // order is primary inlet, primary exit, then the other pipes' inlets.
                if (Pexit_list != null && HasData(Pexit_list))
                {
                    foreach (var value in Pexit_list)
                    {
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToPsia(d);
                        pipingExitPressure.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingExitPressure);
                    legendList.Add(new LegendData() { Title = "Exit Pressure - Primary " + pressureUnitString });
                }

                if (p1rd_list_sec != null && HasData(p1rd_list_sec))
                {
                    foreach (var value in p1rd_list_sec)
                    {
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToPsia(d);
                        pipingInletPressure2.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingInletPressure2);
                    legendList.Add(new LegendData() { Title = "Inlet Pressure - Secondary " + pressureUnitString });
                }

                if (p1rd_list_tier != null && HasData(p1rd_list_tier))
                {
                    foreach (var value in p1rd_list_tier)
                    {
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToPsia(d);
                        pipingInletPressure3.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingInletPressure3);
                    legendList.Add(new LegendData() { Title = "Inlet Pressure - Tertiary " + pressureUnitString });
                }

                if (p1rd_list_bot != null && HasData(p1rd_list_bot))
                {
                    foreach (var value in p1rd_list_bot)
                    {
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToPsia(d);
                        pipingInletPressure4.Add(d);
                    }
                    chart.AddLineData(TimeList, pipingInletPressure4);
                    legendList.Add(new LegendData() { Title = "Inlet Pressure - Bottom " + pressureUnitString });
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Piping Inlet Temperature History
        /// </summary>
        /// <returns></returns>
        public Section GetPipingInletTemperatureHistory()
        {
            Section section = null;
            string chartName = "Piping Inlet Temperature History";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Temperature. {0}", tempUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("PIPING INLET TEMPERATURE HISTORY", modelDesc, strXAxisTitle,
                    strYAxisTitle, legendList);

                List<double> tempChartList = new List<double>();
                List<double> tempChartList1 = new List<double>();
                List<double> tempChartList2 = new List<double>();
                List<double> tempChartList3 = new List<double>();
                List<double> tempChartList4 = new List<double>();
                // The condition tests nozTexit_list, but the values come from Temp_list.
                if (nozTexit_list != null && HasData(nozTexit_list))
                {
                    foreach (var value in Temp_list)
                    {
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToTemp(d);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                    legendList.Add(new LegendData() { Title = "Inlet temp - Primary " + tempUnitString });
                }

                if (Texit_list != null && HasData(Texit_list))
                {
                    foreach (var value in Texit_list)
                    {
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToTemp(d);
                        tempChartList1.Add(d);
                    }

                    chart.AddLineData(TimeList, tempChartList1);
                    legendList.Add(new LegendData() { Title = "Exit tempsure - Primary " + tempUnitString });
                }

                tempChartList1.Clear();
                if (Temp_list != null && HasData(Temp_list))
                {
                    foreach (var value in Temp_list)
                    {
                        double d = value * Math.Pow(10, 6);
                        d = UnitTool.ToTemp(d);
                        tempChartList2.Add(d);
                    }

                    chart.AddLineData(TimeList, tempChartList2);
                    legendList.Add(new LegendData() { Title = "Inlet tempsure - Secondary " + tempUnitString });
                }

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Piping Exit - Pressure History Chart
        /// </summary>
        /// <returns></returns>
        public Section GetPipingExitPressureHistory()
        {
            Section section = null;
            string chartName = "Piping Exit Pressure History";
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Pressure {0}", pressureUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("PIPING EXIT PRESSURE HISTORY", modelDesc, strXAxisTitle, strYAxisTitle,
                    legendList);

                List<double> tempChartList = new List<double>();
                List<double> tempChartList1 = new List<double>();
                // nozPexit_list is labelled primary and Pexit_list secondary in the legend. Each
                // is added only when it holds data.
                if (nozPexit_list != null && HasData(nozPexit_list))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "Piping Exit Pressure - Primary" + pressureUnitString
                    });
                    foreach (var value in nozPexit_list)
                    {
                        tempChartList.Add((value * Math.Pow(10, 6)));
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (Pexit_list != null && HasData(Pexit_list))
                {
                    legendList.Add(new LegendData()
                    {
                        Title = "Piping Exit Pressure - Secondary" + pressureUnitString
                    });
                    foreach (var value in Pexit_list)
                    {
                        tempChartList1.Add((value * Math.Pow(10, 6)));
                    }
                    chart.AddLineData(TimeList, tempChartList1);
                }


                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Piping Exit - Temperature History
        /// </summary>
        /// <returns></returns>

        public Section GetPipingExitTemperatureHistory()
        {
            string chartName = "Piping Exit Temperature History";
            Section section = null;
            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Temperature. {0}", tempUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("PIPING EXIT TEMPERATURE HISTORY", modelDesc, strXAxisTitle, strYAxisTitle,
                    legendList);

                legendList.Add(new LegendData() { Title = "Piping Exit Temp. - Primary " + tempUnitString });
                legendList.Add(new LegendData() { Title = "Piping Exit Temp. - Secondary " + tempUnitString });
                legendList.Add(new LegendData() { Title = "Piping Exit Temp. - Tertiary " + tempUnitString });
                legendList.Add(new LegendData() { Title = "Piping Exit Temp. - Bottom " + tempUnitString });

                // The exit temperature is plotted as stored, with four legend entries for one
                // series.
                chart.AddLineData(TimeList, Texit_list);

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// User Specified And/Or Connected Vessel Piping Backpressure History
        /// </summary>
        /// <returns></returns>
        public Section GetUserSpecifiedAndOrConnectedVesselsPipingBackpressure()
        {
            string chartName = "User Specified And/Or Connected Vessels Piping Backpressure";
            Section section = null;

            try
            {
                string strXAxisTitle = string.Format("Time. {0}", timeUnitString);
                string strYAxisTitle = string.Format("Backpressure. {0}", pressureUnitString);
                List<LegendData> legendList = new List<LegendData>();
                BaseChart chart = new BaseChart("USER SPECIFIED AND/OR CONNECTED VESSEL PIPING BACKPRESSURE", modelDesc,
                    strXAxisTitle, strYAxisTitle, legendList);

                List<double> tempChartList = new List<double>();
                // Backpressures are converted from UnitConverter.PA to the current pressure unit,
                // each pipe into its own new list.
                if (BackP_list != null && HasData(BackP_list))
                {
                    legendList.Add(new LegendData() { Title = "Primary Piping Backpressure " + pressureUnitString });
                    foreach (var value in BackP_list)
                    {
                        double d = UnitTool.P_Type.ToCurrent(UnitConverter.PA, value);
                        tempChartList.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList);
                }

                if (BackP_list2 != null && HasData(BackP_list2))
                {
                    legendList.Add(new LegendData() { Title = "Secondary Piping Backpressure " + pressureUnitString });

                    List<double> tempChartList1 = new List<double>();
                    foreach (var value in BackP_list2)
                    {
                        double d = UnitTool.P_Type.ToCurrent(UnitConverter.PA, value);
                        tempChartList1.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList1);
                }

                if (BackP_list3 != null && HasData(BackP_list3))
                {
                    legendList.Add(new LegendData() { Title = "Tertiary Piping Backpressure " + pressureUnitString });
                    List<double> tempChartList2 = new List<double>();
                    foreach (var value in BackP_list3)
                    {
                        double d = UnitTool.P_Type.ToCurrent(UnitConverter.PA, value);
                        tempChartList2.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList2);
                }

                if (bot_BackP_list != null && HasData(bot_BackP_list))
                {
                    legendList.Add(new LegendData() { Title = "Bottom Piping Backpressure " + pressureUnitString });
                    List<double> tempChartList3 = new List<double>();
                    foreach (var value in bot_BackP_list)
                    {
                        double d = UnitTool.P_Type.ToCurrent(UnitConverter.PA, value);
                        tempChartList3.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList3);
                }

                if (PressList != null && HasData(PressList))
                {
                    legendList.Add(new LegendData() { Title = "Pressure at Vessel Top " + pressureUnitString });
                    List<double> tempChartList4 = new List<double>();
                    foreach (var value in PressList)
                    {
                        // Vessel pressures here go through ToAbsoluteP without the 10^6 scaling
                        // used in the pressure history chart.
                        double d = UnitTool.ToAbsoluteP(value);
                        tempChartList4.Add(d);
                    }

                    chart.AddLineData(TimeList, tempChartList4);
                }

                // Vessel bottom pressure is added last, after the top pressure, and goes through
                // ToAbsoluteP without scaling.
                if (botPres_list != null && HasData(botPres_list))
                {
                    legendList.Add(
                        new LegendData() { Title = "Pressure at Vessel Bottom " + pressureUnitString });
                    List<double> tempChartList5 = new List<double>();
                    foreach (var value in botPres_list)
                    {
                        double d = UnitTool.ToAbsoluteP(value);
                        tempChartList5.Add(d);
                    }
                    chart.AddLineData(TimeList, tempChartList5);
                }


                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }

        /// <summary>
        /// Builds a one-series line chart with one legend entry. Returns null when nothing was
        /// added or on failure.
        /// </summary>
        private Section GetGraphContents(string xAxisTitle, string yAxisTitle, string legendTitle,
            string graphTitle,
            List<double> xList, List<double> yList)
        {
            string chartName = "Graph Contents";
            Section section = null;

            try
            {
                List<LegendData> legendList = new List<LegendData>();
                // The single legend entry is added before the data, so the legend and the series
                // form one pair.
                legendList.Add(new LegendData() { Title = legendTitle });
                BaseChart chart = new BaseChart(graphTitle, modelDesc, xAxisTitle, yAxisTitle, legendList);
                // xList and yList are handed to the chart as given, with no unit conversion in
                // this method.
                chart.AddLineData(xList, yList);

                if (chart.chartDataList.Count() > 0)
                {
                    section = chart.GetChart();
                }
            }
            catch (Exception e)
            {
                Global.LogError(Name, "mugf", chartName, e);
                section = null;
            }
            return section;
        }
        #endregion
        #endregion
    }
}

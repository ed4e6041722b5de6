/*
 * Holds the shared inputs for the API relief report objects: set pressure, overpressure percent
 * and discharge coefficient. It also derives the relieving pressure from them on first use.
 * WireCapacitySection asks the subclass for the data section title, stamps it onto the section,
 * then hands the section to WireSection to fill in the values.
 */
using System.Windows.Documents;
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.Report.Reports;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// The API Relief liquid, vapor, and steam
    /// </summary>
    public abstract class ApiReliefBaseObj : CalcObject
    {
        /// <summary>
        /// Cache for ReliefP; stays null until the getter first runs.
        /// </summary>
        Quantity reliefP;

        // UI
        public abstract bool EstimateRate { get; set; }

        public abstract string GetDataSectionTitle(CapacityScenario capSc);

        // Convenience
        public ApiReliefBaseObj(string name, bool shouldLoad = true)
            : base(name, shouldLoad)
        { }

        /// <summary>
        /// The set pressure of the protective system
        /// </summary>
        [ScQuantityAttribute("Pset", UnitType = UnitConverter.PRES)]
        public Quantity SetP { get; set; }

        /// <summary>
        /// The overpressure for the relief scenario
        /// </summary>
        [ScValAttribute("op")]
        public double OverP { get; set; }

        [ScValAttribute("Cd", Format = "0.000")]
        public override double Coeff { get; set; }

        /// <summary>
        /// Both percent values are always NaN, paired with the Empty NaN format attribute.
        /// </summary>
        [ScFormatAttribute(NanMethod.Empty)]
        public double PercentPDrop { get { return double.NaN; } }
        [ScFormatAttribute(NanMethod.Empty)]
        public double PercentBackP { get { return double.NaN; } }

        public Quantity ReliefP
        {
            get
            {
                if (reliefP == null)
                {
                    // Overpressure applies to gauge pressure: subtract one atmosphere (101325 Pa),
                    // scale by 1 + OverP/100, then add the atmosphere back. SetP 1,000,000 Pa with
                    // OverP 10 gives 898,675 × 1.1 + 101,325 = 1,089,867.5 Pa. The result is kept,
                    // so SetP and OverP must be set before the first read.
                    double p = (1 + OverP / 100) * (SetP.SiVal - 101325d) + 101325d;
                    reliefP = new Quantity(UnitConverter.PRES, p);
                }

                return reliefP;
            }
        }

        public void WireCapacitySection(Section sec, CapacityScenario capSc)
        {
            string title = GetDataSectionTitle(capSc);
            SectionHelpers.SetSectionTitle(sec, title);

            WireSection(sec);
        }

        public bool ShouldGetStreamSection(ModelPropertyEnum prop)
        {
            // False whenever the scenario carries the Support flag, whatever other flags are set.
            return !prop.HasFlag(ModelPropertyEnum.Support);
        }

    }
}

/*
 * Holds one compound's identity, molecular weight, amounts and fractions for a mixture listing,
 * with a Title that combines name, formula and ID. Amounts and fractions are plain stored values,
 * and nothing here derives one from another.
 */
namespace calnoVio.Report.Model
{
    public class MixtureCompound
    {
        #region Construction
        /// <summary>
        /// The constructor also writes the static UseMassBasis flag, so the most recently
        /// constructed instance sets the basis seen by every instance.
        /// </summary>
        public MixtureCompound(int id, bool useMassBasis)
        {
            ID = id;
            UseMassBasis = useMassBasis;
        }
        #endregion Construction

        #region Public Properties
        public int ID { get; set; }
        public string Compound { get; set; }
        public string Formula { get; set; }

        public double MW { get; set; }
        public double UserData { get; set; }
        double mass;
        public double Mass
        {
            get => mass;
            set
            {
                if (value == mass)
                    return;
                mass = value;
            }
        }

        double mole;
        public double Mole
        {
            get => mole;
            set
            {
                if (value == mole)
                    return;
                mole = value;
            }
        }

        /// <summary>
        /// E.g. Compound "Water", Formula "H2O" and ID 3 give "Water H2O (3)"; a null Compound or
        /// Formula becomes empty text.
        /// </summary>
        public string Title
        {
            get => $"{Compound} {Formula} ({ID})";
        }

        double massFraction;
        public double MassFraction
        {
            get => massFraction;
            set
            {
                if (value == massFraction)
                    return;
                massFraction = value;
            }
        }

        double moleFraction;
        public double MoleFraction
        {
            get => moleFraction;
            set
            {
                if (value == moleFraction)
                    return;
                moleFraction = value;
            }
        }

        /// <summary>
        /// Static: one value is shared by all instances rather than stored per compound.
        /// </summary>
        static bool useMassBasis;
        public static bool UseMassBasis
        {
            get => useMassBasis;
            set
            {
                if (value == useMassBasis)
                    return;
                useMassBasis = value;
            }
        }
        #endregion Public Properties
    }
}

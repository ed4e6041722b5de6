/*
 * Keeps one static list of element records and finds a record by its symbol. Each
 * PeriodicTableItem bundles a symbol, name, number and weight, which are fixed once constructed.
 * Find scans Table in list order and returns the first record whose Symbol matches exactly, or
 * null. Table is a public mutable field, so entries added, removed or replaced by other code
 * change what Find returns from then on.
 */
using System.Collections.Generic;

namespace calnoVio.Databanks
{
    public static class PeriodicTable
    {
        /// <summary>
        /// Entries follow no sorted order by symbol or number, which is why Find scans linearly.
        /// Besides the chemical elements, the list holds special entries numbered 201 to 205 ("D",
        /// "-", "+", "e-", "e+"). The "+" and "-" entries carry a weight of 0, and "e-" and "e+"
        /// share the same small weight.
        /// </summary>
        public static List<PeriodicTableItem> Table = new List<PeriodicTableItem>(){
        new PeriodicTableItem("C","Carbon",6,12.011),
        new PeriodicTableItem("Ce","Cerium",58,140.12),
        new PeriodicTableItem("e+","Positive Ion",205,0.00054876),
        new PeriodicTableItem("+","Anion",203,0),
        new PeriodicTableItem("Cl","Chlorine",17,35.453),
        new PeriodicTableItem("Ne","Neon",10,20.179),
        new PeriodicTableItem("Nb","Niobium",41,92.9064),
        new PeriodicTableItem("N","Nitrogen",7,14.0067),
        new PeriodicTableItem("Xe","Xenon",54,131.3),
        new PeriodicTableItem("Yb","Ytterbium",70,173.04),
        new PeriodicTableItem("Al","Aluminum",13,26.98154),
        new PeriodicTableItem("He","Helium",2,4.0026),
        new PeriodicTableItem("Y","Yttrium",39,88.9059),
        new PeriodicTableItem("Ca","Calcium",20,40.08),
        new PeriodicTableItem("Ac","Actinium",89,227.0278),
        new PeriodicTableItem("Na","Sodium",11,22.98977),
        new PeriodicTableItem("H","Hydrogen",1,1.0079),
        new PeriodicTableItem("Pb","Lead",82,207.2),
        new PeriodicTableItem("Cd","Cadmium",48,112.4),
        new PeriodicTableItem("Ha","Hahnium",105,262),
        new PeriodicTableItem("Cs","Cesium",55,132.9054),
        new PeriodicTableItem("Nd","Neodymium",60,144.24),
        new PeriodicTableItem("Se","Selenium",34,78.96),
        new PeriodicTableItem("Sn","Tin",50,118.69),
        new PeriodicTableItem("Sb","Antimony",51,121.75),
        new PeriodicTableItem("Cu","Copper",29,63.546),
        new PeriodicTableItem("As","Arsenic",33,74.9216),
        new PeriodicTableItem("K","Potassium",19,39.098),
        new PeriodicTableItem("Pa","Protactinium",91,231.0359),
        new PeriodicTableItem("Sc","Scandium",21,44.9559),
        new PeriodicTableItem("Au","Gold",79,196.9665),
        new PeriodicTableItem("Mn","Manganese",25,54.938),
        new PeriodicTableItem("P","Phosphorus",15,30.97376),
        new PeriodicTableItem("Np","Neptunium",93,237.0482),
        new PeriodicTableItem("Cf","Californium",98,251),
        new PeriodicTableItem("Pd","Palladium",46,106.4),
        new PeriodicTableItem("At","Astatine",85,210),
        new PeriodicTableItem("V","Vanadium",23,50.9414),
        new PeriodicTableItem("Zn","Zinc",30,65.38),
        new PeriodicTableItem("Pu","Plutonium",94,244),
        new PeriodicTableItem("In","Indium",49,114.82),
        new PeriodicTableItem("Hf","Hafnium",72,178.49),
        new PeriodicTableItem("S","Sulfur",16,32.06),
        new PeriodicTableItem("Te","Tellurium",52,127.6),
        new PeriodicTableItem("Tb","Terbium",65,158.9254),
        new PeriodicTableItem("Be","Beryllium",4,9.01218),
        new PeriodicTableItem("Tl","Thallium",81,204.37),
        new PeriodicTableItem("Pt","Platinum",78,195.09),
        new PeriodicTableItem("Md","Mendelevium",101,258),
        new PeriodicTableItem("Bk","Berkelium",97,247),
        new PeriodicTableItem("Tc","Technetium",43,97),
        new PeriodicTableItem("e-","Negative Ion",204,0.00054876),
        new PeriodicTableItem("Os","Osmium",76,190.2),
        new PeriodicTableItem("Ag","Silver",47,107.868),
        new PeriodicTableItem("Fe","Iron",26,55.847),
        new PeriodicTableItem("Ta","Tantalum",73,180.9479),
        new PeriodicTableItem("Hg","Mercury",80,200.59),
        new PeriodicTableItem("Ba","Barium",56,137.34),
        new PeriodicTableItem("Ge","Germanium",32,72.59),
        new PeriodicTableItem("W","Wolfram",74,183.85),
        new PeriodicTableItem("Re","Rhenium",75,186.2),
        new PeriodicTableItem("Rn","Radon",86,222),
        new PeriodicTableItem("Rb","Rubidium",37,85.4678),
        new PeriodicTableItem("Ni","Nickel",28,58.7),
        new PeriodicTableItem("O","Oxygen",8,15.9994),
        new PeriodicTableItem("Cr","Chromium",24,51.996),
        new PeriodicTableItem("Lw","Lawrencium",103,257),
        new PeriodicTableItem("Co","Cobolt",27,58.9332),
        new PeriodicTableItem("Cm","Curium",96,247),
        new PeriodicTableItem("Ga","Gallium",31,69.72),
        new PeriodicTableItem("No","Nobelium",102,255),
        new PeriodicTableItem("Ar","Argon",18,39.948),
        new PeriodicTableItem("Ra","Radium",88,226.0254),
        new PeriodicTableItem("Es","Einsteinium",99,254),
        new PeriodicTableItem("Am","Americium",95,243),
        new PeriodicTableItem("La","Lanthanum",57,138.9055),
        new PeriodicTableItem("Ho","Holmium",67,164.9304),
        new PeriodicTableItem("Dy","Dysprosium",66,162.5),
        new PeriodicTableItem("Gd","Gadolinium",64,157.25),
        new PeriodicTableItem("Eu","Europium",63,151.96),
        new PeriodicTableItem("Mg","Magnesium",12,24.305),
        new PeriodicTableItem("Kr","Krypton",36,83.8),
        new PeriodicTableItem("Th","Thorium",90,232.0381),
        new PeriodicTableItem("I","Iodine",53,126.9045),
        new PeriodicTableItem("Pr","Praseodymium",59,140.9077),
        new PeriodicTableItem("Si","Silicon",14,28.086),
        new PeriodicTableItem("Po","Polonium",84,209),
        new PeriodicTableItem("Pm","Promethium",61,145),
        new PeriodicTableItem("Ru","Ruthenium",44,101.07),
        new PeriodicTableItem("U","Uranium",92,238.029),
        new PeriodicTableItem("Sr","Strontium",38,87.62),
        new PeriodicTableItem("Lu","Lutetium",71,174.97),
        new PeriodicTableItem("Sm","Samarium",62,150.4),
        new PeriodicTableItem("B","Boron",5,10.81),
        new PeriodicTableItem("Rf","Rutherfordium",104,261),
        new PeriodicTableItem("Rh","Rhodium",45,102.9055),
        new PeriodicTableItem("Mo","Molybdenum",42,95.94),
        new PeriodicTableItem("-","Cataion",202,0),
        new PeriodicTableItem("Zr","Zirconium",40,91.22),
        new PeriodicTableItem("Ti","Titanium",22,47.9),
        new PeriodicTableItem("Ir","Iridium",77,192.22),
        new PeriodicTableItem("Bi","Bismuth",83,208.9804),
        new PeriodicTableItem("F","Fluorine",9,18.9984),
        new PeriodicTableItem("Br","Bromine",35,79.904),
        new PeriodicTableItem("Tm","Thulium",69,168.934),
        new PeriodicTableItem("Er","Erbium",68,167.26),
        new PeriodicTableItem("D","Deuterium",201,2.0158),
        new PeriodicTableItem("Fr","Francium",87,223),
        new PeriodicTableItem("Fm","Fermium",100,257),
        new PeriodicTableItem("Li","Lithium",3,6.941)
        };

        /// <summary>
        /// Uses the string == operator, which compares ordinally and is case-sensitive. Find("Cl")
        /// returns the entry numbered 17 with weight 35.453, while Find("cl") or Find("CL") returns
        /// null. If two entries shared a symbol, the one earlier in Table would win. Callers must
        /// handle a null result.
        /// </summary>
        public static PeriodicTableItem Find(string symbol)
        {
            foreach (PeriodicTableItem item in Table)
            {
                if (symbol == item.Symbol)
                {
                    return item;
                }
            }
            // Reached for any symbol not in the list, including an empty string and null, because
            // no entry has a null Symbol.
            return null;
        }
    }

    /// <summary>
    /// Record for one list entry; its properties can be set only through the constructor.
    /// </summary>
    public class PeriodicTableItem
    {
        /// <summary>
        /// Stores the four arguments as given, with no checks on range, null or duplicates. For
        /// example, ("C","Carbon",6,12.011) gives Symbol "C", Number 6 and Weight 12.011.
        /// </summary>
        public PeriodicTableItem(string symbol, string name, int number, double wt)
        {
            Symbol = symbol;
            Name = name;
            Number = number;
            Weight = wt;
        }

        /// <summary>
        /// Find matches against this value exactly, case included.
        /// </summary>
        public string Symbol { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// Holds the atomic number for chemical elements and a value from 201 to 205 for the
        /// special entries.
        /// </summary>
        public int Number { get; private set; }
        public double Weight { get; private set; }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace calnoVio.ReportCommon
{
    /// <summary>
    /// The content sections of a report, by index. A selection is a bit mask over these indices:
    /// object-based reports use all 23 sections, scenario-key reports the first 21.
    /// </summary>
    public static class SectionNames
    {
        public static readonly string[] All_Sections =
        {
            "Cover Page",
            "Table of Contents",
            "Author and Project Information",
            "Approval Block",
            "Custom Approval Block",
            "Process Flow Diagram",
            "PFD Diagram",
            "Study Summary",
            "Relief Device Summary",
            "Visio P&ID",
            "Equipment Summary",
            "Mixtures",
            "Reactions",
            "Compounds",
            "Toxic Criteria",
            "Thermal Criteria",
            "Overpressure Criteria",
            "Noise Criteria",
            "Sites",
            "Spill Surfaces",
            "Streams",
            "Scenario Rationale",
            "Calculations"
        };

        public static int[] Default_Sequence => Enumerable.Range(0, 23).ToArray();

        public static int[] Default_SequenceSC => Enumerable.Range(0, 21).ToArray();

        /// <summary>
        /// The indices of the bits set in a selection mask, lowest first: 0b1011 gives 0, 1, 3.
        /// </summary>
        public static List<int> IntToList(int selection)
        {
            var list = new List<int>();
            for (int i = 0; i < 32; i++)
            {
                if ((selection & (1 << i)) != 0)
                {
                    list.Add(i);
                }
            }
            return list;
        }
    }

    /// <summary>
    /// Sections that decide what goes on the cover of a scenario-based report.
    /// </summary>
    public static class ReportOptions
    {
        public const int ATTACHMENT = 2;
        public const int RPTCO2 = 3;
        public const int RPTSM = 4;
    }
}

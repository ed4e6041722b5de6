using System.Collections.Generic;
using calnoVio.ioUnit;

namespace calnoVio.ReportCommon
{
    /// <summary>
    /// The report settings chosen on the screen: charts per model, content sections and their
    /// order, number format, units, logo, output formats and the user sections.
    /// </summary>
    public class FixedReportOptions
    {
        /// <summary>
        /// One mask of chart bits per model slot.
        /// </summary>
        public ulong[] GraphOptions = new ulong[50];

        /// <summary>
        /// Section order and selection (a bit mask over SectionNames) of object-based reports; a
        /// null order means the default one.
        /// </summary>
        public int[] ContentSectionSequence;
        public int ContentSectionSelection = 0x7FFFFF;

        /// <summary>
        /// Section order and selection of scenario-key reports.
        /// </summary>
        public int[] ContentSectionSequenceSC;
        public int ContentSectionSelectionSC = 0x1FFFFF;

        public AccuracyEnum Accuracy;
        public bool ExcludeTolerance;
        public UnitSystem SelectedSystem;
        public List<Unit> UnitList;
        public string UserLogoPath;
        public OptionEnum Options;
        public List<object> SelectedObjects;
        public List<AbstractSection> SectionList;
        public int CoverFontSize;

        public string PSDiagName;
        public bool PSDiagIsLandscape;
        public bool PFDDiagIsLandscape;

        public void AddOption(OptionEnum option)
        {
            this.Options |= option;
        }

        public bool Has(OptionEnum option)
        {
            return (this.Options & option) == option;
        }

        /// <summary>
        /// Whether the chart with this bit is chosen for the model slot.
        /// </summary>
        public bool HasGraph(int model, ulong graph)
        {
            return (this.GraphOptions[model] & graph) != 0;
        }
    }
}

using System.IO;

namespace calnoVio.ReportCommon
{
    /// <summary>
    /// What one report run needs: the input and output files, the method and report types, the
    /// settings from the screen, the run mode, the cover texts, the diagrams and the banks.
    /// </summary>
    public class ReportArgs
    {
        public string FileName { get; set; }
        public string FileNameDir { get; set; }
        public string InputFull { get; set; }
        public string OutputFull { get; set; }
        public string NameWithoutExt => Path.GetFileNameWithoutExtension(FileName);

        public ReportMethodEnum ReportMethod { get; set; }
        public ReportTypeEnum ReportTypes { get; set; }
        public FixedReportOptions FixedOptions { get; set; } = new FixedReportOptions();

        public bool IsFromSuperChems { get; set; }
        public bool isAudit { get; set; }
        public bool isService { get; set; }
        public bool lanneTec { get; set; }
        public bool projectLogo { get; set; }
        public bool includeDerated { get; set; }
        public bool noShowSysAdeq { get; set; }
        public bool noShowRelief { get; set; }
        public bool continueForUnprepared { get; set; }
        public bool NeedCreateStreams { get; set; }
        public bool ShowReportCover { get; set; }
        public bool SpecInFull { get; set; }

        public string ProjAuthor { get; set; }
        public string ProjClient { get; set; }
        public string ProjSupervisor { get; set; }
        public string DefaultProjAuthor { get; set; }
        public string DefaultProjClient { get; set; }
        public string DefaultProjSuper { get; set; }

        public string PSFlowDiagName { get; set; }
        public bool PSFlowIsLandscape { get; set; }
        public string PSFlowDiagOnlyName { get; set; }
        public bool PSFlowOnlyIsLandscape { get; set; }
        public string PFDDiagName { get; set; }
        public bool PFDIsLandscape { get; set; }
        public string PFDDiagNameOnly { get; set; }
        public bool PFDIsLandscapeOnly { get; set; }

        public string IBankFullPath { get; set; }
        public string TBankFullPath { get; set; }

        public bool HasGraph(int model, ulong graph)
        {
            return FixedOptions.HasGraph(model, graph);
        }

        /// <summary>
        /// Whether a content section is selected, in the scenario-key selection when keyBased is
        /// set, otherwise in the object-based one.
        /// </summary>
        public bool HasSection(int section, bool keyBased = false)
        {
            int selection = keyBased ? FixedOptions.ContentSectionSelectionSC : FixedOptions.ContentSectionSelection;
            return (selection & (1 << section)) != 0;
        }

        /// <summary>
        /// One column of the discussion-list spreadsheet, with its optional filter.
        /// </summary>
        public class DiscussionListColumn
        {
            public string Title { get; set; }
            public string Format { get; set; }
            public int StyleIndex { get; set; }
            public int ColumnWidth { get; set; }
            public string UnderlyingField { get; set; }
            public string ShortName { get; set; }
            public string TitleWithUnit { get; set; }
            public bool isFiltered { get; set; }
            public DLFilterType FilterType { get; set; }
            public string FilterValue { get; set; }
            public int Sort { get; set; }
        }
    }
}

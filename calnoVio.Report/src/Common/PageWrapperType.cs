using calnoVio.Report.Reports.CoverSheets;

namespace calnoVio.Report.Common
{
    /// <summary>
    /// Page kinds as PageWrapper section numbers, which index the contents headings of
    /// TableOfContentsHelper; PageManager also sorts a device's pages by them.
    /// </summary>
    public static class PageWrapperType
    {
        public const int Calc = TableOfContentsHelper.Scenario_Calculations;
        public const int ReliefDevice = TableOfContentsHelper.Relief_Device_Summary;
        public const int VisionPID = TableOfContentsHelper.Piping_Layout;
        public const int ProcDiagramSys = TableOfContentsHelper.PSOD_Diagram;
    }

    /// <summary>
    /// Section number of the calculation pages of a scenario.
    /// </summary>
    public enum ReportPageTypeEnum
    {
        Relief = TableOfContentsHelper.Scenario_Calculations
    }
}

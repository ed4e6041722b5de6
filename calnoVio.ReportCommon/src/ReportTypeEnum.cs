using System;

namespace calnoVio.ReportCommon
{
    /// <summary>
    /// The parts a report is made of. The flags follow the order of the report-type check boxes;
    /// the "page only" diagram types are reports of their own, the others go into the full report.
    /// </summary>
    [Flags]
    public enum ReportTypeEnum
    {
        None = 0,
        FullReport = 1,
        OverpressureReport = 2,
        SpecSheet = 4,
        VisioPid = 8,
        FullWithSpecSheets = 16,
        VisioPIDReport = 32,
        PSFlowDiagram = 64,
        PSODiagram = 128,
        PFDFlowDiagram = 256,
        PFDDiagramReport = 512,
        FaultTree = 1024,
        FileIO_ExcelSpecSheet = 2048,
        Cover = 4096,
        CoverTOC = 8192,
        Standard = 16384,
        Redesign = 32768,
        Compatibility = 65536
    }
}

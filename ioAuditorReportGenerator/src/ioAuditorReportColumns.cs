namespace ioAuditorReportGenerator
{
    /// <summary>
    /// The report's column choice (ioAuditorReportOptions.Columns); no caller reads a member of it.
    /// </summary>
    public class ioAuditorReportColumns
    {
    }
}

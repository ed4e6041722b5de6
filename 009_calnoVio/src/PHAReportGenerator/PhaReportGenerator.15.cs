namespace PHAReportGenerator;

public partial class PhaReportGenerator
{
}

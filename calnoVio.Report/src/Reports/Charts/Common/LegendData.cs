using System.Windows.Media;

namespace calnoVio.Report.Reports.Charts.Common
{
    /// <summary>
    /// One legend row of a chart: its text and the brush of the series it names.
    /// </summary>
    public class LegendData
    {
        public string Title { get; set; }
        public Brush Brush { get; set; }
    }
}

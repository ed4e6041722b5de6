/*
 * Read-only holder for one chart series: its brush, X and Y data, line type and legend text, all
 * fixed at construction.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace calnoVio.Report.Reports.Charts
{
    public class ChartInfo
    {
        public ChartInfo(SolidColorBrush color, List<double> xData, List<double> yData, ChartLineType lineType, string legendString)
        {
            // The size check runs only when both lists are given; if either is null, construction
            // succeeds without comparing counts.
            if (xData != null && yData != null && xData.Count != yData.Count)
            {
                throw new System.ApplicationException("Invalid data. x and y list are not the same size.");
            }
            Color = color;
            XData = xData;
            YData = yData;
            ChartLineType = lineType;
            Legend = legendString;
        }

        public SolidColorBrush Color { get; private set; }
        public List<double> XData { get; private set; }
        public List<double> YData { get; private set; }
        public ChartLineType ChartLineType { get; private set; }
        public string Legend { get; private set; }
    }
}

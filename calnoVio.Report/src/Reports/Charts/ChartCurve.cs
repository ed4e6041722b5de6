/*
 * Holds what is needed to plot one series: its brush, point array, line type, legend text and
 * stroke thickness, all exposed as freely settable properties.
 */
using System.Windows;
using System.Windows.Media;

namespace calnoVio.Report.Reports.Charts
{
    public class ChartCurve
    {
        /// <summary>
        /// Chains to the five-argument constructor with a line thickness of 1.
        /// </summary>
        public ChartCurve(SolidColorBrush color, Point[] points, ChartLineType lineType, string legendString)
            :this(color, points, lineType, legendString, 1)
        { }
        /// <summary>
        /// This initializer is always overwritten, since both constructors end up in the
        /// five-argument one that assigns the thickness.
        /// </summary>
        int lineThickness = 1;
        public ChartCurve(SolidColorBrush color, Point[] points, ChartLineType lineType, string legendString, int lineThickness)
        {
            this.color = color;
            // The array is stored by reference, so later changes the caller makes to its elements
            // show up in this curve.
            this.points = points;
            this.lineType = lineType;
            this.legend = legendString;
            this.lineThickness = lineThickness;
        }

        public SolidColorBrush Color
        {
            get { return color; }
            set { color = value; }
        }

        public Point[] Points
        {
            get { return points; }
            set { points = value; }
        }

        public ChartLineType ChartLineType
        {
            get { return lineType; }
            set { lineType = value; }
        }

        public int LineThickness
        {
            get { return lineThickness; }
            set { lineThickness = value; }
        }

        public string Legend
        {
            get { return legend; }
            set { legend = value; }
        }

        SolidColorBrush color;
        Point[] points;
        ChartLineType lineType;
        string legend;
    }
}

using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace calnoVio.Report.Reports.Charts.Common
{
    /// <summary>
    /// One series of a chart: it reports its data ranges, maps its data to canvas pixels once the
    /// axes are built, and draws itself on the canvas.
    /// </summary>
    public abstract class AbstractChartData
    {
        protected AbstractChartData(Canvas canvas, Brush brush, bool userYRange)
        {
            Canvas = canvas;
            Brush = brush;
            UserYRange = userYRange;
            ShowData = true;
        }

        public Canvas Canvas { get; private set; }
        public Brush Brush { get; set; }
        /// <summary>
        /// When false the series widens only the x range.
        /// </summary>
        public bool UserYRange { get; set; }
        /// <summary>
        /// When false the series counts toward the ranges but is not drawn.
        /// </summary>
        public bool ShowData { get; set; }

        public abstract void ConvertToGraphData(Range xRange, Range yRange);
        public abstract void Draw();
        public abstract Range GetXRange();
        public abstract Range GetYRange();
        public abstract bool ListHasPoints();

        /// <summary>
        /// Canvas pixels of the finite pairs; canvas Y grows downward, so values are flipped.
        /// </summary>
        protected PointCollection ToCanvasPoints(List<double> xList, List<double> yList, Range xRange, Range yRange)
        {
            var points = new PointCollection();
            if (xList == null || yList == null)
                return points;
            for (int i = 0; i < xList.Count && i < yList.Count; i++)
            {
                if (IsValid(xList[i]) && IsValid(yList[i]))
                    points.Add(ToCanvas(xList[i], yList[i], xRange, yRange));
            }
            return points;
        }

        protected Point ToCanvas(double x, double y, Range xRange, Range yRange)
        {
            return new Point((x - xRange.Min) * Canvas.ActualWidth / xRange.Span,
                Canvas.ActualHeight - (y - yRange.Min) * Canvas.ActualHeight / yRange.Span);
        }

        protected static bool HasValidPoint(List<double> xList, List<double> yList)
        {
            if (xList == null || yList == null)
                return false;
            for (int i = 0; i < xList.Count && i < yList.Count; i++)
            {
                if (IsValid(xList[i]) && IsValid(yList[i]))
                    return true;
            }
            return false;
        }

        protected static bool IsValid(double d) => !double.IsNaN(d) && !double.IsInfinity(d);
    }
}

/*
 * Draws one data series as a WPF Polyline. Draw uses the points stored by the last
 * ConvertToGraphData call, so that call has to come first, with the axis ranges the chart settled
 * on.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace calnoVio.Report.Reports.Charts.Common
{
    /// <summary>
    /// A polyline through the (x, y) pairs; pairs with a NaN or infinite value are skipped.
    /// </summary>
    public class LineChartData : AbstractChartData
    {
        private readonly List<double> xList;
        private readonly List<double> yList;
        private PointCollection points;

        public LineChartData(Canvas canvas, Brush brush, List<double> xList, List<double> yList) : base(canvas, brush, true)
        {
            this.xList = xList;
            this.yList = yList;
        }

        public override void ConvertToGraphData(Range xRange, Range yRange)
        {
            // The two lists are read as pairs by index, and the axis ranges decide where each pair
            // lands on the canvas.
            points = ToCanvasPoints(xList, yList, xRange, yRange);
        }

        public override void Draw()
        {
            Canvas.Children.Add(new Polyline { Points = points, Stroke = Brush, StrokeThickness = 1.5 });
        }

        public override Range GetXRange() => new Range().Merge(xList);

        public override Range GetYRange() => new Range().Merge(yList);

        public override bool ListHasPoints() => HasValidPoint(xList, yList);
    }
}

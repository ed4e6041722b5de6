/*
 * Draws scatter markers, one filled circle of radius R pixels centred on each converted (x, y)
 * pair. As with the other chart data types, ConvertToGraphData fills points from the axis ranges
 * and Draw must follow it. While points is still null, the foreach in Draw throws.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace calnoVio.Report.Reports.Charts.Common
{
    /// <summary>
    /// Filled round markers, one per (x, y) pair; R is the marker radius in pixels.
    /// </summary>
    public class PointChartData : AbstractChartData
    {
        private readonly List<double> xList;
        private readonly List<double> yList;
        private PointCollection points;

        public double R { get; private set; }

        public PointChartData(Canvas canvas, Brush brush, double r, double x, double y)
            : this(canvas, brush, new List<double> { x }, new List<double> { y })
        {
            // The chained list constructor runs first and sets R to 2.5. This body then replaces
            // that value, so a single point gets the radius passed in.
            R = r;
        }

        public PointChartData(Canvas canvas, Brush brush, List<double> xList, List<double> yList) : base(canvas, brush, true)
        {
            this.xList = xList;
            this.yList = yList;
            R = 2.5;
        }

        public override void ConvertToGraphData(Range xRange, Range yRange)
        {
            points = ToCanvasPoints(xList, yList, xRange, yRange);
        }

        public override void Draw()
        {
            foreach (var p in points)
            {
                var dot = new Ellipse { Fill = Brush, Stroke = Brush, Width = 2 * R, Height = 2 * R };
                // Offsetting by R centres the dot. With R 2.5 and a point at (100, 40), the
                // 5-pixel ellipse spans 97.5 to 102.5 across and 37.5 to 42.5 down.
                Canvas.SetLeft(dot, p.X - R);
                Canvas.SetTop(dot, p.Y - R);
                Canvas.Children.Add(dot);
            }
        }

        public override Range GetXRange() => new Range().Merge(xList);

        public override Range GetYRange() => new Range().Merge(yList);

        public override bool ListHasPoints() => HasValidPoint(xList, yList);
    }
}

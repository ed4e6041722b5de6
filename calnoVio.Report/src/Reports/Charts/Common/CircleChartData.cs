/*
 * Draws a ring of radius R centred on the chart origin as a WPF Ellipse. ConvertToGraphData must
 * run before Draw, because Draw only places an ellipse in the canvas box that the conversion
 * stored in the four fields.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace calnoVio.Report.Reports.Charts.Common
{
    /// <summary>
    /// A circle of radius R (chart units) centred on the origin, e.g. a hazard distance ring.
    /// </summary>
    public class CircleChartData : AbstractChartData
    {
        public double R { get; private set; }
        private double left, top, width, height;

        public CircleChartData(Canvas canvas, Brush brush, double r) : base(canvas, brush, true)
        {
            R = r;
        }

        public override void ConvertToGraphData(Range xRange, Range yRange)
        {
            // The corner (-R, R) is the upper left in chart terms, and the box size is the canvas
            // distance from it to (R, -R). Unequal x and y scales therefore draw the ring as an
            // oval.
            var topLeft = ToCanvas(-R, R, xRange, yRange);
            var bottomRight = ToCanvas(R, -R, xRange, yRange);
            left = topLeft.X;
            top = topLeft.Y;
            width = bottomRight.X - topLeft.X;
            height = bottomRight.Y - topLeft.Y;
        }

        public override void Draw()
        {
            var ellipse = new Ellipse { Stroke = Brush, StrokeThickness = 1.5, Width = width, Height = height };
            Canvas.SetLeft(ellipse, left);
            Canvas.SetTop(ellipse, top);
            Canvas.Children.Add(ellipse);
        }

        public override Range GetXRange() => new Range(-R, R);

        public override Range GetYRange() => new Range(-R, R);

        /// <summary>
        /// A zero or negative radius reports no points.
        /// </summary>
        public override bool ListHasPoints() => IsValid(R) && R > 0;
    }
}

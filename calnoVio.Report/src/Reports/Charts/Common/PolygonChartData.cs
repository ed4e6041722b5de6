/*
 * Draws one outline through the converted pairs. When ClosePath is true it is a WPF Polygon, which
 * joins the last point back to the first; otherwise it is an open Polyline. Fill, Thickness and
 * ClosePath are read only in Draw, so changes made after construction still take effect, provided
 * ConvertToGraphData has filled points first.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace calnoVio.Report.Reports.Charts.Common
{
    /// <summary>
    /// An outline through the (x, y) pairs, e.g. a footprint contour: closed and optionally
    /// filled, or left open when ClosePath is false.
    /// </summary>
    public class PolygonChartData : AbstractChartData
    {
        private readonly List<double> xList;
        private readonly List<double> yList;
        private PointCollection points;

        /// <summary>Null leaves the inside empty.</summary>
        public Brush Fill { get; set; }
        public double Thickness { get; set; }
        public bool ClosePath { get; set; }

        /// <summary>
        /// The short form has no fill and a 1.5-pixel stroke, the same width the line and circle
        /// series use.
        /// </summary>
        public PolygonChartData(Canvas canvas, Brush brush, List<double> xList, List<double> yList)
            : this(canvas, null, brush, 1.5, xList, yList)
        {
        }

        public PolygonChartData(Canvas canvas, Brush fill, Brush stroke, double thickness, List<double> xList, List<double> yList) : base(canvas, stroke, true)
        {
            Fill = fill;
            Thickness = thickness;
            ClosePath = true;
            this.xList = xList;
            this.yList = yList;
        }

        public override void ConvertToGraphData(Range xRange, Range yRange)
        {
            points = ToCanvasPoints(xList, yList, xRange, yRange);
        }

        public override void Draw()
        {
            // An open outline never gets the Fill brush, because only the Polygon branch sets it.
            Shape shape = ClosePath ? new Polygon { Points = points, Fill = Fill } : new Polyline { Points = points };
            shape.Stroke = Brush;
            shape.StrokeThickness = Thickness;
            Canvas.Children.Add(shape);
        }

        public override Range GetXRange() => new Range().Merge(xList);

        public override Range GetYRange() => new Range().Merge(yList);

        public override bool ListHasPoints() => HasValidPoint(xList, yList);
    }
}

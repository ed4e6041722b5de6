/*
 * Plots static pressure against fluid temperature as a single line on a WPF canvas. A caller fills
 * FluidTempList and StaticPresList with paired values. On the first LayoutUpdated, once the canvas
 * has its real size, WireData calls DrawChart a single time. DrawChart measures both lists as
 * Ranges and lets AxisHelper.BuildAxis draw the tick panes and return the axis bounds;
 * ConvertToGraphData then maps every finite pair to canvas pixels sorted by X. The resulting
 * ChartCurve is drawn as a polyline or Bezier path, with optional square markers, and invalid
 * ranges or lists of different length raise ApplicationException.
 */
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Linq;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Interaction logic for ImpulseProfileChart.xaml
    /// </summary>
    public partial class ImpulseProfileChart : Grid
    {
        /// <summary>
        /// Curves in canvas pixel coordinates, rebuilt from scratch by each ConvertToGraphData call
        /// and then read by DrawChart.
        /// </summary>
        private List<ChartCurve> graphDataList;
        /// <summary>
        /// X values; they must be set, with the same count as SteStaImpulList, before the first
        /// layout pass draws the chart.
        /// </summary>
        public List<double> AxialDistanceList { get; set; }
        public List<double> SteStaImpulList { get; set; }
        public string Msg { get; set; }

        /// <summary>
        /// Bounds used for scaling points; DrawChart replaces them with the result of
        /// AxisHelper.BuildAxis, so the points use the same bounds as the drawn tick panes.
        /// </summary>
        private Range xRange;
        private Range yRange;

        public ImpulseProfileChart()
        {
            // Must run first, because it creates the named elements (txtXAxis, txtYAxis, impulse,
            // canvasChart) that the next lines and all drawing code use.
            InitializeComponent();
            // Each axis title ends with the display string for the currently selected length or
            // force unit.
            txtXAxis.Text = string.Format("Axis Distance. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
            txtYAxis.Text = string.Format("Steady State Impulse. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.FORCE));
            impulse.Text = string.Format("Steady State Impulse. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.FORCE));

        }

        /// <summary>
        /// Set before drawing so the chart is drawn once, even though adding shapes causes further
        /// layout passes; if drawing throws, the flag stays set and drawing is not retried.
        /// </summary>
        private bool hasDataWired;
        /// <summary>
        /// Maps each pair to a pixel point, with X growing rightward from xRange.Min and Y flipped
        /// because canvas Y grows downward. Example: width 400, xRange Min 0 and Span 20, x 5 gives
        /// X 100; height 300, yRange Min 0 and Span 100, y 25 gives Y 300 - 75 = 225.
        /// </summary>
        private void ConvertToGraphData()
        {
            graphDataList = new List<ChartCurve>();
            int size = AxialDistanceList.Count;
            if (SteStaImpulList.Count != size)
                throw new ApplicationException("Invalid Impulse chart input data. Lists are not the same size!");
            LinkedList<Point> pointsImpulse = new LinkedList<Point>();

            // Pixels per data unit; ActualWidth and ActualHeight are zero until layout has run,
            // which is why drawing waits for LayoutUpdated.
            double xratio = canvasChart.ActualWidth / xRange.Span;
            double yratio = canvasChart.ActualHeight / yRange.Span;


            for (int i = 0; i < size; i++)
            {
                double x = AxialDistanceList[i];
                // A NaN or infinite value drops the whole pair, so x and y stay matched by index.
                if (DataNotValid(x))
                    continue;
                Point p = new Point
                {
                    X = xratio * (x - xRange.Min)
                };

                // The value is wrapped from a non-nullable double, so GetValueOrDefault returns it
                // unchanged.
                double? y = SteStaImpulList[i];

                if (DataNotValid(y.GetValueOrDefault()))
                    continue;

                p.Y = canvasChart.ActualHeight - (yratio * (y.GetValueOrDefault() - yRange.Min));
                // Keeps the points sorted by X so the line runs left to right even when the input
                // is unordered.
                InsertPoint(pointsImpulse, p); //make sure it's a valid graph based on if it looks like a line graph

            }


            // Copies the sorted nodes into an array in order; if every pair was invalid, the array
            // is empty.
            Point[] finalPointsImpulse = new Point[pointsImpulse.Count()];
            int counter = 0;
            foreach (var point in pointsImpulse)
                finalPointsImpulse[counter++] = point;
            graphDataList.Add(new ChartCurve(Brushes.Blue, finalPointsImpulse, ChartLineType.PolylineType, "Max SPL, dB"));

        }

        /// <summary>
        /// Insert a point into a linked list of Points that is in assending X order.
        /// </summary>
        /// <param name="link"></param>
        /// <param name="p"></param>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            // Linear scan from the head that inserts before the first node with a strictly larger
            // X, so points with equal X keep their input order; each insert costs O(n), which
            // makes a whole series O(n²).
            LinkedListNode<Point> current = link.First;
            while (true)
            {
                // Reached on an empty list or when no node has a larger X, so the point goes at
                // the tail.
                if (current == null)
                {
                    link.AddLast(p);
                    return;
                }

                if (current.Value.X > p.X)
                {
                    link.AddBefore(current, p);
                    return;
                }
                else
                {
                    current = current.Next;
                }
            }
        }

        /// <summary>
        /// Draw a Polyline curve for the specified points.
        /// </summary>
        /// <param name="points"></param>
        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            // Uses the Polyline default stroke thickness, unlike the 2.0 used for the Bezier path.
            Polyline lines = new Polyline();
            for (int i = 0; i < points.Length; i++)
                lines.Points.Add(points[i]);
            lines.Stroke = color;
            canvasChart.Children.Add(lines);
        }

        /// <summary>
        /// Builds one cubic segment per gap between neighbouring points, so n points need n-1
        /// entries in each control array; points[0] starts the open figure, so an empty array
        /// throws.
        /// </summary>
        private void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection pscollection = new PathSegmentCollection();
            for (int i = 0; i < points.Length - 1; i++)
                pscollection.Add(new BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true));

            PathFigure pf = new PathFigure(points[0], pscollection, false);
            PathGeometry pfc = new PathGeometry(new PathFigure[] { pf });
            Path path = new Path()
            {
                Stroke = color,
                Data = pfc,
                StrokeThickness = 2.0
            };
            canvasChart.Children.Add(path);
        }


        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        private void WireData()
        {
            if (!hasDataWired)
            {
                hasDataWired = true;
                DrawChart();
            }
        }

        private void DrawChart()
        {

            xRange = new Range(this.AxialDistanceList);
            yRange = new Range(this.SteStaImpulList);

            // Either Range reporting NotValid aborts drawing, and the exception leaves the
            // LayoutUpdated handler.
            if (xRange.NotValid || yRange.NotValid)
                throw new ApplicationException("Invalid sound power level chart input data. Someone probably updated the piping layout, but didn’t run the model.");


            // The returned ranges replace the data ranges, so ConvertToGraphData scales points
            // with the same bounds the tick panes show; the X and Y axes use different
            // TickInterval settings and flags.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36.0, 72.0);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10.0, 1, 10.0), false, false, "0.#####", 36.0, 72.0);
            ConvertToGraphData();

            if (graphDataList == null)
                return;
            foreach (ChartCurve curve in graphDataList)
            {
                // Drawing works on a copy, so the curve's own Points array is never passed to
                // BezierSpline or the drawing methods.
                Point[] array = new Point[curve.Points.Length];
                curve.Points.CopyTo(array, 0);
                // Bezier types draw a smooth path using control points from BezierSpline; any
                // other type draws straight segments.
                if (curve.ChartLineType == ChartLineType.BezierType || curve.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] firstControlPoints;
                    Point[] secondControlPoints;

                    BezierSpline.GetCurveControlPoints(array, out firstControlPoints, out secondControlPoints);

                    DrawBezierChartData(curve.Color, array, firstControlPoints, secondControlPoints);

                    if (curve.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        for (int i = 0; i < array.Length; i++)
                        {
                            Rectangle rect = new Rectangle()
                            {
                                Stroke = curve.Color,
                                Fill = curve.Color,
                                Height = 5.0,
                                Width = 5.0
                            };
                            // Offsets by half the 5.0 size so each marker square is centred on its
                            // data point.
                            Canvas.SetLeft(rect, array[i].X - 2.5);
                            Canvas.SetTop(rect, array[i].Y - 2.5);
                            canvasChart.Children.Add(rect);
                        }
                    }
                }
                else
                {
                    DrawPolylineChartData(curve.Color, array);
                    // Only the knots variant adds markers; PolylineType draws the line alone.
                    if (curve.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        for (int i = 0; i < array.Length; i++)
                        {
                            Rectangle rect = new Rectangle()
                            {
                                Stroke = curve.Color,
                                Fill = curve.Color,
                                Height = 5.0,
                                Width = 5.0
                            };
                            Canvas.SetLeft(rect, array[i].X - 2.5);
                            Canvas.SetTop(rect, array[i].Y - 2.5);
                            canvasChart.Children.Add(rect);
                        }
                    }
                }

            }
        }



        /// <summary>
        /// Check if a passed in double is valid.
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        private static bool DataNotValid(double d)
        {
            // NaN and both infinities count as invalid; every finite value, including zero and
            // negatives, passes.
            if (double.IsNaN(d))
                return true;
            if (double.IsInfinity(d))
                return true;
            return false;
        }
        /// <summary>
        /// Copies only the pairs where both values are finite into new lists, keeping their order;
        /// throws if the input counts differ.
        /// </summary>
        private static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList, out List<double> newYList)
        {
            // Capacity equals the input count, the most pairs that can survive.
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());

            int count = xList.Count();
            if (yList.Count() != xList.Count)
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            for (int i = 0; i < count; i++)
            {
                if (DataNotValid(xList[i]) || DataNotValid(yList[i]))
                    continue;
                else
                {
                    newXList.Add(xList[i]);
                    newYList.Add(yList[i]);
                }
            }
        }

    }

}

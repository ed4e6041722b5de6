/*
 * Plots static pressure against fluid temperature as one line on a WPF canvas. A caller fills
 * FluidTempList and StaticPresList with paired values before the control is laid out. On the first
 * LayoutUpdated, WireData runs DrawChart once: it builds Ranges from both lists, lets
 * AxisHelper.BuildAxis draw the tick panes and return axis bounds, and calls ConvertToGraphData to
 * turn finite pairs into X-sorted pixel points. The single ChartCurve is then drawn as a polyline
 * or Bezier path according to its line type, and mismatched lists or invalid ranges throw
 * ApplicationException.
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
    /// Interaction logic for PressureProfileVsTChart.xaml
    /// </summary>
    public partial class PressureProfileVsTChart : Grid
    {
        /// <summary>
        /// Pixel-space curves produced by ConvertToGraphData and consumed by DrawChart; a new list
        /// is made on each conversion.
        /// </summary>
        private List<ChartCurve> graphDataList;
        /// <summary>
        /// Temperatures for the X axis; they must match StaticPresList in count and be set before
        /// the first layout pass.
        /// </summary>
        public List<double> FluidTempList { get; set; }
        public List<double> StaticPresList { get; set; }
        public string Msg { get; set; }

        /// <summary>
        /// Scaling bounds that DrawChart overwrites with the AxisHelper.BuildAxis results, so data
        /// points and tick labels share one scale.
        /// </summary>
        private Range xRange;
        private Range yRange;

        public PressureProfileVsTChart()
        {
            // Creates the XAML-named elements (txtXAxis, txtYAxis, stacPres, canvasChart), so it
            // must come before any line that touches them.
            InitializeComponent();
            // Each label carries the display string of the currently selected temperature or
            // pressure unit.
            txtXAxis.Text = string.Format("Fluid Temperature. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
            txtYAxis.Text = string.Format("Pressure. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
            stacPres.Text = string.Format("Static Pressure. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));

        }

        /// <summary>
        /// Raised before DrawChart runs, so later layout passes caused by the added shapes do not
        /// draw again; a failed draw is not retried either.
        /// </summary>
        private bool hasDataWired;
        /// <summary>
        /// Converts each pair to canvas pixels, inverting Y so larger pressures sit higher.
        /// Example: width 500, xRange Min 20 and Span 100, temperature 70 gives X 5 × 50 = 250;
        /// height 200, yRange Min 0 and Span 50, pressure 10 gives Y 200 - 40 = 160.
        /// </summary>
        private void ConvertToGraphData()
        {
            graphDataList = new List<ChartCurve>();
            int size = FluidTempList.Count;
            if (StaticPresList.Count != size)
                throw new ApplicationException("Invalid Pressure chart input data. Lists are not the same size!");
            LinkedList<Point> pointsPressure = new LinkedList<Point>();

            // Pixels per data unit, taken from the canvas size that is only known after layout.
            double xratio = canvasChart.ActualWidth / xRange.Span;
            double yratio = canvasChart.ActualHeight / yRange.Span;


            for (int i = 0; i < size; i++)
            {
                double x = FluidTempList[i];
                // An invalid temperature or pressure skips both values, keeping the lists paired
                // by index.
                if (DataNotValid(x))
                    continue;
                Point p = new Point
                {
                    X = xratio * (x - xRange.Min)
                };

                // Wrapping a plain double means GetValueOrDefault simply returns the value.
                double? y = StaticPresList[i];

                if (DataNotValid(y.GetValueOrDefault()))
                    continue;

                p.Y = canvasChart.ActualHeight - (yratio * (y.GetValueOrDefault() - yRange.Min));
                // Sorted insertion keeps the polyline moving left to right whatever the input
                // order.
                InsertPoint(pointsPressure, p); //make sure it's a valid graph based on if it looks like a line graph

            }


            // Turns the ordered nodes into an array; it is empty when no pair was finite.
            Point[] finalPointsPressure = new Point[pointsPressure.Count()];
            int counter = 0;
            foreach (var point in pointsPressure)
                finalPointsPressure[counter++] = point;
            graphDataList.Add(new ChartCurve(Brushes.Blue, finalPointsPressure, ChartLineType.PolylineType, "Static Pressure, dB"));

        }

        /// <summary>
        /// Insert a point into a linked list of Points that is in assending X order.
        /// </summary>
        /// <param name="link"></param>
        /// <param name="p"></param>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            // Walks from the head and inserts before the first node with a strictly greater X;
            // ties go after existing equal X values, so their input order is kept, at O(n) per
            // insert.
            LinkedListNode<Point> current = link.First;
            while (true)
            {
                // An empty list, or one whose X values are all less than or equal to p.X, gets the
                // point appended at the end.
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
            // The Polyline keeps its default stroke thickness; only the Bezier path sets 2.0.
            Polyline lines = new Polyline();
            for (int i = 0; i < points.Length; i++)
                lines.Points.Add(points[i]);
            lines.Stroke = color;
            canvasChart.Children.Add(lines);
        }

        /// <summary>
        /// Produces points.Length - 1 cubic segments from the paired control arrays, starting an
        /// open figure at points[0], so at least one point is required.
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

            xRange = new Range(this.FluidTempList);
            yRange = new Range(this.StaticPresList);

            // Either invalid Range stops drawing with an exception thrown from inside the layout
            // event.
            if (xRange.NotValid || yRange.NotValid)
                throw new ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");

            // Both axes are rebuilt by AxisHelper, and the returned bounds drive the pixel scaling
            // in ConvertToGraphData; X and Y take different TickInterval values and flags.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36.0, 72.0);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10.0, 1, 10.0), false, false, "0.#####", 36.0, 72.0);
            ConvertToGraphData();

            if (graphDataList == null)
                return;
            foreach (ChartCurve curve in graphDataList)
            {
                // A copy is drawn, so BezierSpline and the drawing calls never receive the curve's
                // own Points array.
                Point[] array = new Point[curve.Points.Length];
                curve.Points.CopyTo(array, 0);
                // Both Bezier types get a smoothed path from BezierSpline control points; all
                // other types fall through to straight segments.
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
                            // Subtracting 2.5, half the 5.0 size, centres each marker on its
                            // point.
                            Canvas.SetLeft(rect, array[i].X - 2.5);
                            Canvas.SetTop(rect, array[i].Y - 2.5);
                            canvasChart.Children.Add(rect);
                        }
                    }
                }
                else
                {
                    DrawPolylineChartData(curve.Color, array);
                    // Markers are added only for PolylineKnotsType.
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
            // Rejects NaN, positive infinity and negative infinity; any finite number is accepted.
            if (double.IsNaN(d))
                return true;
            if (double.IsInfinity(d))
                return true;
            return false;
        }
        /// <summary>
        /// Builds filtered copies that keep a pair only when both values are finite, in original
        /// order; differing counts throw.
        /// </summary>
        private static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList, out List<double> newYList)
        {
            // Sized to the input count, the upper bound on surviving pairs.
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

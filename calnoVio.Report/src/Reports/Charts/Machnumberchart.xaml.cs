/*
 * Draws one Mach-number-versus-axial-distance curve on a WPF canvas from two parallel lists that
 * callers set through the public properties. Nothing is drawn until the first LayoutUpdated event,
 * when the canvas has a measured size, and WireData then runs DrawChart at most once. DrawChart
 * builds the data ranges and passes them to AxisHelper to lay out the tick panes. It stores the
 * returned ranges in xRange and yRange, which ConvertToGraphData uses to scale each finite data
 * pair into canvas pixels. The points are kept sorted by X and drawn as a polyline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Interaction logic for Machnumberchart.xaml
    /// </summary>
    public partial class MachNumberProfileChart : Grid
    {
        #region Class Member Declarations
        /// <summary>
        /// Axial positions, matched by index with MachList; both lists must be set before the first
        /// layout pass, because DrawChart reads them then.
        /// </summary>
        public List<double> AxialDistanceList { get; set; }
        public List<double> MachList { get; set; }
        public string Msg { get; set; }

        List<ChartCurve> graphDataList;

        /// <summary>
        /// DrawChart assigns these before it calls ConvertToGraphData, which scales every point
        /// with them, so that order must be kept.
        /// </summary>
        Range xRange, yRange;
        /// <summary>
        /// LayoutUpdated is raised after every layout pass, not just the first, so this flag keeps
        /// the canvas from being drawn again.
        /// </summary>
        private bool hasDataWired = false;
        #endregion

        #region Constructors
        public MachNumberProfileChart()
        {
            this.InitializeComponent();
            // The unit label is read once here, so a later unit change does not relabel the axis.
            this.txtXAxis.Text = string.Format("Axis Distance. {0}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
        }
        #endregion

        #region Chart Graph Operations
        /// <summary>
        /// Maps each index pair to a canvas point, skipping any pair where either value is NaN or
        /// infinite, and collects the points in X order as one blue polyline curve; throws when the
        /// two lists differ in length.
        /// </summary>
        private void ConvertToGraphData()
        {
            this.graphDataList = new List<ChartCurve>();
            int count = this.AxialDistanceList.Count;
            if (this.MachList.Count != count)
            {
                throw new ApplicationException("Invalid Mach Number chart input data. Lists are not the same size!");
            }

            LinkedList<Point> pointList = new LinkedList<Point>();

            // Pixels per data unit. Example: a 400 px wide canvas over a 0..20 axis gives 20, so a
            // distance of 5 maps to X = 100.
            double xFactor = (canvasChart.ActualWidth / xRange.Span);
            double yFactor = (canvasChart.ActualHeight / yRange.Span);

            for (int i = 0; i < count; i++)
            {

                var axialDistance = AxialDistanceList[i];

                if (DataNotValid(axialDistance))
                {
                    continue;
                }

                Point p = new Point();
                p.X = xFactor * (axialDistance - xRange.Min);

                // X is already computed, but a non-finite Mach number still drops the whole pair,
                // so every kept point takes both coordinates from the same index.
                var machNumber = MachList[i];
                if (DataNotValid(machNumber))
                {
                    continue;
                }

                // Canvas Y grows downward, so the value is flipped against the height. Example: a
                // height of 200 over 0..2 gives yFactor 100, and Mach 0.5 lands at 200 - 50 = 150.
                p.Y = canvasChart.ActualHeight - (yFactor * (machNumber - yRange.Min));
                // Sorted insertion makes the polyline run left to right even if distances arrive
                // out of order.
                InsertPoint(pointList, p);
            }


            Point[] points = new Point[pointList.Count()];

            int j = 0;
            foreach (Point p in pointList)
            {
                points[j++] = p;
            }

            this.graphDataList.Add(new ChartCurve(Brushes.Blue, points, ChartLineType.PolylineType, @"Max SPL, dB"));
        }

        /// <summary>
        /// Walks from the head and places p before the first node with a strictly larger X, or at
        /// the tail when there is none, keeping the list in ascending X. An equal X goes after the
        /// existing one, so ties keep their arrival order. Example: with X values 1 and 3,
        /// inserting 2 gives 1, 2, 3, and inserting another 3 places it after the first 3.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            LinkedListNode<Point> currentNode = link.First;

            while (true)
            {
                if (currentNode == null)
                {
                    link.AddLast(p);
                    break;
                }

                if (currentNode.Value.X > p.X)
                {
                    link.AddBefore(currentNode, p);
                    break;
                }

                currentNode = currentNode.Next;
            }
        }

        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            Polyline polyline = new Polyline();
            for (int i = 0; i < points.Length; i++)
            {
                polyline.Points.Add(points[i]);
            }
            polyline.Stroke = color;
            canvasChart.Children.Add(polyline);
        }

        /// <summary>
        /// Builds one open path with a cubic Bezier segment between each pair of neighbouring
        /// points, using the i-th control points for the segment that ends at point i+1; points[0]
        /// must exist and each control array needs Length - 1 entries.
        /// </summary>
        private void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection psc = new PathSegmentCollection();
            for (int i = 0; i < points.Length - 1; i++)
            {
                psc.Add(new BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true));
            }

            PathFigure pf = new PathFigure(points[0], psc, false);

            PathGeometry pg = new PathGeometry(new PathFigure[] { pf });

            Path path = new Path()
            {
                Stroke = color,
                Data = pg,
                StrokeThickness = 2
            };

            this.canvasChart.Children.Add(path);
        }

        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        /// <summary>
        /// The flag is set before drawing, so a DrawChart that throws is not retried on later
        /// layout passes.
        /// </summary>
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
            // Range throws when a list is null or empty, or holds no finite value.
            xRange = new Range(AxialDistanceList);
            yRange = new Range(MachList);

            if (xRange.NotValid || yRange.NotValid)
            {
                throw new ApplicationException("Invalid sound power level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            // The raw data extents are replaced by the ranges AxisHelper returns, so the plot is
            // scaled to the axis shown in the tick panes, not just to the data.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, @"0.#####", 36, 72);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10)
                , false, false, @"0.#####", 36, 72);

            ConvertToGraphData();
            if (this.graphDataList == null)
            {
                return;
            }

            // ConvertToGraphData builds only a plain polyline here, so for this chart only the
            // final else branch runs.
            foreach (ChartCurve curve in this.graphDataList)
            {
                // The points are copied, so the control-point calculation works on its own array
                // rather than on the curve's.
                Point[] points = new Point[curve.Points.Length];
                curve.Points.CopyTo(points, 0);

                if (curve.ChartLineType == ChartLineType.BezierType ||
                    curve.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] firstControlPoints, secondControlPoints;
                    BezierSpline.GetCurveControlPoints(points, out firstControlPoints, out secondControlPoints);
                    DrawBezierChartData(curve.Color, points, firstControlPoints, secondControlPoints);

                    if (curve.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            Rectangle knot = new Rectangle()
                            {
                                Stroke = curve.Color,
                                Fill = curve.Color,
                                Height = 5,
                                Width = 5
                            };

                            // Subtracting half of the 5 px size centres each knot square on its
                            // data point.
                            Canvas.SetLeft(knot, points[i].X - 2.5);
                            Canvas.SetTop(knot, points[i].Y - 2.5);
                            this.canvasChart.Children.Add(knot);
                        }
                    }
                }
                else
                {
                    DrawPolylineChartData(curve.Color, points);

                    if (curve.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            Rectangle knot = new Rectangle()
                            {
                                Stroke = curve.Color,
                                Fill = curve.Color,
                                Height = 5,
                                Width = 5
                            };

                            Canvas.SetLeft(knot, points[i].X - 2.5);
                            Canvas.SetTop(knot, points[i].Y - 2.5);
                            this.canvasChart.Children.Add(knot);
                        }
                    }
                }
            }
        }


        private static bool DataNotValid(double d)
        {
            if (double.IsNaN(d))
            {
                return true;
            }

            if (double.IsInfinity(d))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reduces two parallel lists to the index pairs where both values are finite, so the
        /// outputs stay aligned by index; throws if the input lengths differ.
        /// </summary>
        private static void RemoveInvalidData(List<double> xList, List<double> yList
            , out List<double> newXList, out List<double> newYList)
        {
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());

            int size = xList.Count();
            if (yList.Count() != xList.Count)
            {
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            }

            for (int i = 0; i < size; i++)
            {
                if (DataNotValid(xList[i]) || DataNotValid(yList[i]))
                {
                    continue;
                }

                newXList.Add(xList[i]);
                newYList.Add(yList[i]);
            }
        }
        #endregion
    }
}

/*
 * Plots static and stagnation pressure against axial distance as two curves on one canvas that
 * share an X scale and a single Y scale. Callers set the distance list and either or both pressure
 * lists, and a null or empty pressure list contributes no points. Drawing waits for the first
 * LayoutUpdated event so the canvas has a measured size, then runs at most once. DrawChart sizes
 * both axes through AxisHelper and stores the returned ranges, and ConvertToGraphData maps each
 * finite value into pixels, keeping each series sorted by X. The stagnation legend entry is made
 * visible only when that series has data.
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
    /// Interaction logic for PressureProfileChart.xaml
    /// </summary>
    public partial class PressureProfileChart : Grid
    {
        #region Class Member Declarations
        public List<double> AxialDistanceList { get; set; }
        /// <summary>
        /// Matched by index with AxialDistanceList, as is StagPresList; a null or empty list here
        /// means the chart has no static series.
        /// </summary>
        public List<double> StaticPresList { get; set; }
        public List<double> StagPresList { get; set; }
        public string Msg { get; set; }

        /// <summary>
        /// Rebuilt on every ConvertToGraphData call; it always ends up holding two curves, static
        /// first and then stagnation.
        /// </summary>
        List<ChartCurve> graphDataList;

        /// <summary>
        /// DrawChart assigns these before it calls ConvertToGraphData; yRange covers both pressure
        /// series when both have data.
        /// </summary>
        Range xRange, yRange;
        /// <summary>
        /// LayoutUpdated fires after every layout pass, so this flag limits drawing to the first
        /// one.
        /// </summary>
        private bool hasDataWired = false;
        #endregion

        #region Constructors
        public PressureProfileChart()
        {
            this.InitializeComponent();
            // The legend and axis text keep
            // the units that were current at construction.
            this.txtXAxis.Text = string.Format("Axis Distance. {0}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
            this.txtYAxis.Text = string.Format("Pressure. {0}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
            this.stacPres.Text = string.Format("Static Pressure. {0}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
            this.stagPres.Text = string.Format("Stagnation Pressure. {0}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));

        }
        #endregion

        #region Chart Graph Operations
        /// <summary>
        /// Checks list lengths, then scales each series into its own sorted point list and wraps
        /// both as polyline curves, blue for static and red for stagnation. Only one pressure list
        /// is compared with the distance list: the static one when it has data, otherwise the
        /// stagnation one.
        /// </summary>
        private void ConvertToGraphData()
        {
            this.graphDataList = new List<ChartCurve>();
            int count = this.AxialDistanceList.Count;
            if ( (this.StaticPresList!=null)&&(this.StaticPresList.Count>0) )
            {
                if (this.StaticPresList.Count != count)
                {
                    throw new ApplicationException("Invalid pressure chart input data. Lists are not the same size!");
                }
            } else
            {
                if((this.StagPresList!=null)&&(this.StagPresList.Count>0))
                {
                    if (this.StagPresList.Count != count)
                    {
                        throw new ApplicationException("Invalid pressure chart input data. Lists are not the same size!");
                    }
                }
            }
            // Separate lists mean a non-finite value in one series drops only that series' point
            // at that index, not the other's.
            LinkedList<Point> pointList = new LinkedList<Point>();
            LinkedList<Point> pointList2 = new LinkedList<Point>();

            // Both curves share one Y scale, which is taken from the merged range in DrawChart.
            double xFactor = (canvasChart.ActualWidth / xRange.Span);
            double yFactor = (canvasChart.ActualHeight / yRange.Span);

            // An invalid distance skips the index for both series, because neither point would
            // have an X.
            for (int i = 0; i < count; i++)
            {

                var axialDistance = AxialDistanceList[i];

                if (DataNotValid(axialDistance))
                {
                    continue;
                }

                Point p = new Point();
                Point p2 = new Point();

                // Both points share this X, so the two curves line up at each distance.
                p.X = p2.X = xFactor * (axialDistance - xRange.Min);

                if ((this.StaticPresList != null) && (this.StaticPresList.Count > 0))
                {
                    var staticPredData = StaticPresList[i];
                    if (!DataNotValid(staticPredData))
                    {
                        // Canvas Y grows downward, so the value is flipped. Example: a height of
                        // 300 over a merged 100..250 range gives yFactor 2, so a pressure of 175
                        // lands at 300 - 150 = 150.
                        p.Y = canvasChart.ActualHeight - ((yFactor * (staticPredData - yRange.Min)));
                        InsertPoint(pointList, p);
                    }
                }
                if((this.StagPresList!=null)&&(this.StagPresList.Count>0))
                {
                    var stagPreData = StagPresList[i];
                    if(!DataNotValid(stagPreData))
                    {
                        p2.Y = canvasChart.ActualHeight - ((yFactor * (stagPreData - yRange.Min)));
                        InsertPoint(pointList2, p2);
                    }
                    // Nothing in this class hides the stagnation legend line and text again, so
                    // once shown they stay visible.
                    stagPresLine.Visibility = Visibility.Visible;
                    stagPres.Visibility = Visibility.Visible;
                }
            }


            // The arrays are sized from the kept points, so they can be shorter than the input
            // lists when values were skipped.
            Point[] points = new Point[pointList.Count()];
            Point[] points2 = new Point[pointList2.Count()];

            int j = 0;
            foreach (Point p in pointList)
            {
                points[j++] = p;
            }
            j = 0;
            foreach(Point p in pointList2)
            {
                points2[j++] = p;
            }

            // Both curves are added even when a series is empty; an empty point array gives a
            // polyline with no segments.
            this.graphDataList.Add(new ChartCurve(Brushes.Blue, points, ChartLineType.PolylineType, @"Static Pressure, dB"));
            this.graphDataList.Add(new ChartCurve(Brushes.Red, points2, ChartLineType.PolylineType, @"Stagnation Pressure, dB"));
        }

        /// <summary>
        /// Walks from the head and inserts p before the first node with a strictly larger X, or
        /// appends it at the tail, so the list stays in ascending X. An equal X goes after the
        /// existing one. Example: with X values 10 and 30, inserting 20 gives 10, 20, 30.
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

        /// <summary>
        /// Adds one unfilled polyline that joins the points in array order.
        /// </summary>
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
        /// Builds one open path of cubic Bezier segments, one between each pair of neighbouring
        /// points; points[0] must exist and each control array needs Length - 1 entries.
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

        private void WireData()
        {
            if (!hasDataWired)
            {
                // The flag is set before drawing, so a DrawChart that throws is not retried on
                // later layout passes.
                hasDataWired = true;

                DrawChart();
            }
        }

        private void DrawChart()
        {
            xRange = new Range(AxialDistanceList);
            // The Y axis spans both pressure series so that both curves fit on one scale.
            // The list the range starts from must still hold at least one finite value, or the
            // Range constructor throws.
            if((this.StagPresList != null) && (this.StagPresList.Count > 0))
            {
                if ((this.StaticPresList != null) && (this.StaticPresList.Count > 0))
                {
                    // Merge skips non-finite stagnation values while it widens the range. Example:
                    // static values over 100..150 and stagnation values over 120..180 give
                    // 100..180.
                    yRange = new Range(StaticPresList).Merge(StagPresList);
                }
                else
                {
                    yRange = new Range(StagPresList);
                }
            }else
            {
                // With no stagnation data, the static list alone sets the Y scale.
                yRange = new Range(StaticPresList);
            }

            if (xRange.NotValid || yRange.NotValid)
            {
                throw new ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            // The plot is scaled to the ranges AxisHelper returns, which replace the raw data
            // extents, so the curves match the tick panes.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, @"0.#####", 36, 72);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10)
                , false, false, @"0.#####", 36, 72);

            ConvertToGraphData();
            if (this.graphDataList == null)
            {
                return;
            }

            // Both curves are polylines, so each one goes through the final else branch.
            foreach (ChartCurve curve in this.graphDataList)
            {
                // The copy gives the control-point calculation its own array instead of the
                // curve's.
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
                            // point.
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


        /// <summary>
        /// True for NaN and for positive or negative infinity, the values that cannot be mapped to
        /// a canvas position.
        /// </summary>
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
        /// Keeps only the index pairs where both values are finite, so the two outputs stay aligned
        /// by index; throws if the input lengths differ.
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

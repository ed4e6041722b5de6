/*
 * A WPF grid that plots two sound power level curves, the maximum and the limit, against axial
 * distance on its canvas. Drawing is deferred to the first layout pass: LayoutUpdated calls
 * WireData, which runs DrawChart once. DrawChart builds the data ranges, lets AxisHelper lay out
 * the tick panes and return the axis ranges, then ConvertToGraphData maps the lists to canvas
 * pixels sorted by X. The three input lists and Msg must be set before that first pass, and the
 * three lists must have equal lengths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using calnoVio.ScObj;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Interaction logic for SoundPowerLevelChart.xaml
    /// </summary>
    public partial class SoundPowerLevelChart : Grid
    {
        /// <summary>
        /// Written by DrawChart and ConvertToGraphData. The ranges are the axis ranges returned by
        /// AxisHelper, and the pixel mapping reads them, so the axes must be built before the
        /// conversion runs.
        /// </summary>
        private List<ChartCurve> graphDataList;
        private Range xRange, yRange;
        private bool hasDataWired;

        /// <summary>
        /// Parallel input lists indexed together: entry i of each list belongs to the same axial
        /// position.
        /// </summary>
        public List<double> AxialDistanceList { get; set; }
        public List<double> MaxList { get; set; }
        public List<double> LimitList { get; set; }
        public string Msg { get; set; }

        #region Constructor
        public SoundPowerLevelChart()
        {
            InitializeComponent();
            // The axis label shows the currently selected length unit.
            txtXAxis.Text = string.Format("Axis Distance. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
        }
        #endregion

        #region Process Methods to convert simulation results to graph plotting array
        //Convert to Sound Power Chart-drawing friendly data
        private void ConvertToGraphData()
        {
            graphDataList = new List<ChartCurve>();
            int num = AxialDistanceList.Count;
            // The loop reads all three lists at the same index, so a length mismatch is rejected
            // before any indexing happens.
            if (MaxList.Count != num || LimitList.Count != num)
                throw new ApplicationException("Invalid Sound Power level chart input data. Lists are not the same size!");

            LinkedList<Point> maxPoints = new LinkedList<Point>();
            LinkedList<Point> limitPoints = new LinkedList<Point>();

            // Pixels per data unit. For example, a 500 px wide canvas with an X span of 10 gives
            // 50 px per unit.
            double hFactor = canvasChart.ActualWidth / xRange.Span;
            double vFactor = canvasChart.ActualHeight / yRange.Span;

            for (int i = 0; i < num; i++)
            {
                double v = AxialDistanceList[i];
                // A non-finite distance drops the point from both curves.
                if (DataNotValid(v) == true)
                    continue;

                //IMPORTANT: The canvas ActualHeight has opposite direction compared with our habits:
                //canvasChart.ActualHeight denotes the very bottom grid
                
                Point max = new Point(), limit = new Point();
                // Both curves share the X pixel. Continuing the example with xRange.Min 0, v = 4
                // gives 50 * 4 = 200 px.
                max.X = limit.X = hFactor * (v - xRange.Min);

                double valueMax = MaxList[i];
                // A non-finite value drops only this curve's point, so the two curves can end up
                // with different point counts.
                if (DataNotValid(valueMax) == false)
                {
                    // Canvas Y grows downward, so the offset is subtracted from the height. With a
                    // height of 300, yRange.Min 40, a span of 60 (vFactor 5) and a value of 70, Y
                    // = 300 - 150 = 150.
                    max.Y = canvasChart.ActualHeight - (vFactor * (valueMax - yRange.Min));
                    InsertPoint(maxPoints, max);
                }

                double valueLimit = LimitList[i];
                if (DataNotValid(valueLimit) == false)
                {
                    limit.Y = canvasChart.ActualHeight - (vFactor * (valueLimit - yRange.Min));
                    InsertPoint(limitPoints, limit);
                }
            }

            // The sorted linked lists are flattened into the arrays that ChartCurve takes.
            Point[] pointsMax = new Point[maxPoints.Count()];
            Point[] pointsLimit = new Point[limitPoints.Count()];
            int index = 0;
            foreach (var p in maxPoints)
            {
                pointsMax[index++] = p;
            }

            index = 0;
            foreach (var p in limitPoints)
            {
                pointsLimit[index++] = p;
            }

            //SPL model data
            graphDataList.Add(new ChartCurve(Brushes.Blue, pointsMax, ChartLineType.PolylineType, "Max SPL, dB"));
            graphDataList.Add(new ChartCurve(Brushes.Red, pointsLimit, ChartLineType.PolylineType, "SPL Limit, dB"));
        }

        /// <summary>
        /// Keeps the list in ascending X order by inserting before the first node with a strictly
        /// greater X. Points with equal X stay in arrival order. Each insert walks the list from
        /// its head.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            LinkedListNode<Point> node = link.First;
            while (true)
            {
                if (node == null)
                {
                    link.AddLast(p);
                    return;
                }
                else if (node.Value.X > p.X)
                {
                    link.AddBefore(node, p);
                    return;
                }

                node = node.Next;
            }
        }

        #endregion

        #region Draw chart bodies
        //Draw polyline
        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            // Straight segments join the points in array order, which is ascending X for the
            // curves built here.
            Polyline polyline = new Polyline();
            for (int i = 0; i < points.Length; ++i)
            {
                polyline.Points.Add(points[i]);
            }

            polyline.Stroke = color;
            canvasChart.Children.Add(polyline);
        }

        //Draw Bezier
        private void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection pathSegmentCollection = new PathSegmentCollection();
            // n points give n - 1 cubic segments. Segment i runs from points[i] to points[i + 1]
            // using control points i, so both control arrays need at least n - 1 entries.
            for (int i = 0; i < points.Length - 1; ++i)
            {
                pathSegmentCollection.Add(new BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true));
            }

            // The figure starts at points[0], so an empty array cannot be drawn here. The final
            // false leaves the figure open.
            PathFigure pathFigure = new PathFigure(points[0], pathSegmentCollection, false);
            PathGeometry pathGeometry = new PathGeometry(new PathFigure[] { pathFigure });
            Path p = new Path() { Stroke = color, Data = pathGeometry, StrokeThickness = 2 };

            canvasChart.Children.Add(p);
        }
        #endregion

        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        /// <summary>
        /// Called from every LayoutUpdated event.
        /// </summary>
        private void WireData()
        {
            // LayoutUpdated fires on every layout pass and DrawChart adds children, which triggers
            // further passes; the flag makes the chart draw once, and is set before drawing so a
            // throw is not retried on every pass.
            if (hasDataWired == false)
            {
                hasDataWired = true;
                DrawChart();
            }
        }

        private void DrawChart()
        {
            // The label is written before validation, so it appears even when the data is
            // rejected.
            txtMsg.Text = string.Format("{0} acoustic efficiency used", Msg);
            xRange = new Range(AxialDistanceList);
            yRange = new Range(MaxList).Merge(LimitList);

            // Ranges are checked before any axis is built. Because the flag is already set, a
            // throw here ends drawing for this chart.
            if (xRange.NotValid || yRange.NotValid)
                throw new ApplicationException("Invalid sound power level chart input data. Someone probably updated the piping layout, but didn’t run the model.");

            // The returned ranges replace the raw data ranges, so points are scaled to the axis
            // extent that AxisHelper chose rather than to the data extremes.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36, 72);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);

            ConvertToGraphData();
            if (graphDataList != null)
            {
                foreach (ChartCurve curve in graphDataList)
                {
                    // Drawing works on a copy of the curve's point array.
                    Point[] points = new Point[curve.Points.Length];
                    curve.Points.CopyTo(points, 0);
                    if (curve.ChartLineType == ChartLineType.BezierType || curve.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        Point[] firstControlPoints = null;
                        Point[] secondControlPoints = null;
                        BezierSpline.GetCurveControlPoints(points, out firstControlPoints, out secondControlPoints);
                        DrawBezierChartData(curve.Color, points, firstControlPoints, secondControlPoints);
                        if (curve.ChartLineType == ChartLineType.BezierKnotsType)
                        {
                            for (int i = 0; i < points.Length; i++)
                            {
                                // A 5 by 5 marker offset by half its size, 2.5, so that it is
                                // centered on the point.
                                Rectangle rectangle = new Rectangle() { Stroke = curve.Color, Fill = curve.Color, Height = 5, Width = 5 };
                                Canvas.SetLeft(rectangle, points[i].X - 2.5);
                                Canvas.SetTop(rectangle, points[i].Y - 2.5);
                                canvasChart.Children.Add(rectangle);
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
                                Rectangle rectangle = new Rectangle() { Stroke = curve.Color, Fill = curve.Color, Height = 5, Width = 5 };
                                Canvas.SetLeft(rectangle, points[i].X - 2.5);
                                Canvas.SetTop(rectangle, points[i].Y - 2.5);
                                canvasChart.Children.Add(rectangle);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Treats NaN and both infinities as invalid. Every finite value, zero included, is valid.
        /// </summary>
        private static bool DataNotValid(double d)
        {
            if (Double.IsNaN(d) == true)
                return true;
            if (Double.IsInfinity(d) == true)
                return true;

            return false;
        }

        /// <summary>
        /// Keeps a pair only when both its x and its y are finite, so the two output lists stay
        /// index-aligned and equal in length.
        /// </summary>
        private static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList, out List<double> newYList)
        {
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());
            int num = xList.Count();
            if( yList.Count() != xList.Count() ) throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");

            for (int i = 0; i < num; i++)
            {
                if (!DataNotValid(xList[i]) && !DataNotValid(yList[i]))
                {
                    newXList.Add(xList[i]);
                    newYList.Add(yList[i]);
                }
            }
        }

    }

}

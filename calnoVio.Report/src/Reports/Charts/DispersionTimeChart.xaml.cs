/*
 * Draws a chart of arrival time against axial distance on a canvas, once, when the control is
 * first laid out. The caller sets AxialDistanceList and arrivalList as index-paired lists, and the
 * constructor only fills in the axis titles. On the first LayoutUpdated event, WireData sets a
 * flag and calls DrawChart. DrawChart measures both lists and lets AxisHelper build the tick panes
 * and return the axis ranges. ConvertToGraphData then turns the pairs into canvas pixels sorted by
 * distance. Each curve is drawn as a polyline, or as a Bezier path when its line type asks for it,
 * with optional square markers at the points.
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
    /// DispersionTimeChart.xaml 的交互逻辑
    /// </summary>
    public partial class DispersionTimeChart : Grid
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DispersionTimeChart" /> class.
        /// </summary>
        public DispersionTimeChart(string model)
        {
            this.ModelKey = model;
            InitializeComponent();
            // The unit suffixes are read once, here, so the titles show the length and time units
            // in effect when the chart is constructed.
            txtXAxis.Text = "Axis Distance. " + UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
            txtYAxis.Text = "Arrival Time. " + UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);
            arrival.Text = "Arrival Time. " + UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);
        }
        /// <summary>
        /// Must be set before the first layout pass. Element i pairs with arrivalList[i], and the
        /// two lists must have the same count or ConvertToGraphData throws.
        /// </summary>
        public List<double> AxialDistanceList
        {
            get;
            set;
        }
        /// <summary>
        /// Y values, index-paired with AxialDistanceList.
        /// </summary>
        public List<double> arrivalList
        {
            get;
            set;
        }
        /// <summary>
        /// Recreated from scratch on each ConvertToGraphData call. In this chart it holds exactly
        /// one curve.
        /// </summary>
        private List<ChartCurve> graphDataList;
        /// <summary>
        /// First holds the extent of the raw data, then is replaced by the range that BuildAxis
        /// returns. ConvertToGraphData scales pixels with its Min and Span.
        /// </summary>
        private Range xRange;
        private Range yRange;
        /// <summary>
        /// Guards WireData so that the chart is drawn at most once for the life of the control.
        /// </summary>
        private bool hasDataWired = false;
        public string Msg { get; set; }
        public string ModelKey { get; set; }

        /// <summary>
        /// Builds the graph data from the input lists.
        /// </summary>
        private void ConvertToGraphData()
        {
            this.graphDataList = new List<ChartCurve>();
            int N = this.AxialDistanceList.Count;
            // The pairing check runs before any point is built, so a mismatch draws nothing.
            if (this.arrivalList.Count != N)
            {
                throw new ApplicationException("Invalid Dispersion Time chart input data. Lists are not the same size!");
            }

            // Points are kept ordered by X as they arrive, so the polyline runs left to right even
            // if the input distances are unsorted.
            LinkedList<Point> linkArrival = new LinkedList<Point>();

            // Pixels per data unit. For example, with a 400-pixel-wide canvas, xRange.Min = 0 and
            // Span = 10, scaleX is 40, and a distance of 2.5 lands at X = 100.
            double scaleX = canvasChart.ActualWidth / this.xRange.Span;
            double scaleY = canvasChart.ActualHeight / this.yRange.Span;

            for (int i = 0; i < N; ++i)
            {
                double x = AxialDistanceList[i];
                // An invalid distance or an invalid time drops the whole pair, so no half-filled
                // point reaches the list.
                if (DataNotValid(x)) continue;

                Point arrivalPoint = new Point();
                arrivalPoint.X = scaleX * (x - this.xRange.Min);

                double arrivalTime = this.arrivalList[i];
                if (DataNotValid(arrivalTime)) continue;

                // Canvas Y grows downward, so the value is flipped. For example, with height 300,
                // yRange.Min = 0 and Span = 50, a time of 10 gives 300 − 6·10 = 240.
                arrivalPoint.Y = canvasChart.ActualHeight - scaleY * (arrivalTime - this.yRange.Min);
                InsertPoint(linkArrival, arrivalPoint);
            }
            // Copies the sorted linked list into the array form that ChartCurve takes.
            Point[] arrivalPoints = new Point[linkArrival.Count()];
            int idx = 0;
            

            foreach (Point p in linkArrival)
            {
                arrivalPoints[idx++] = p;
            }
            // A single blue polyline with no point markers.
            this.graphDataList.Add(new ChartCurve(System.Windows.Media.Brushes.Blue, arrivalPoints, ChartLineType.PolylineType, "Arrival Time"));
        }

        /// <summary>
        /// Inserts p before the first node with a strictly larger X, which keeps the list sorted.
        /// Equal X values keep their arrival order. For example, inserting X = 20 into [10, 30]
        /// gives [10, 20, 30], and a second 30 goes after the existing 30. Each insert walks the
        /// list, so n points cost on the order of n² steps.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            LinkedListNode<Point> node = link.First;
            while (node != null)
            {
                if (node.Value.X > p.X)
                {
                    link.AddBefore(node, p);
                    return;
                }
                node = node.Next;
            }
            // Reached when the list is empty or p's X is not smaller than any X in the list.
            link.AddLast(p);
        }

        /// <summary>
        /// Draws the polyline chart data.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <param name="points">The points.</param>
        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            // Only the stroke brush is set, so the line keeps the default thickness, unlike the
            // Bezier path.
            Polyline polyline = new Polyline();

            for (int i = 0; i < points.Length; ++i)
            {
                polyline.Points.Add(points[i]);
            }
            polyline.Stroke = color;

            canvasChart.Children.Add(polyline);
        }

        /// <summary>
        /// Draws the bezier chart data.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <param name="points">The points.</param>
        /// <param name="firstControlPoints">The first control points.</param>
        /// <param name="secondControlPoints">The second control points.</param>
        private void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection pc = new PathSegmentCollection();

            // n points give n − 1 segments, each ending on the next point. Both control-point
            // arrays need at least n − 1 entries.
            for (int i = 0; i < points.Length - 1; ++i)
            {
                pc.Add(new BezierSegment(
                    firstControlPoints[i],
                    secondControlPoints[i],
                    points[i + 1],
                    true));
            }

            // Requires at least one point, because points[0] is the start. The figure is left
            // open.
            PathFigure pf = new PathFigure(points[0], pc, false);

            PathGeometry pg = new PathGeometry(new PathFigure[] { pf });

            Path path = new Path { Stroke = color, Data = pg, StrokeThickness = 2 };

            canvasChart.Children.Add(path);
        }

        /// <summary>
        /// Handles the LayoutUpdated event of the Grid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            // LayoutUpdated fires on many layout passes. WireData turns all but the first into
            // no-ops.
            WireData();
        }

        /// <summary>
        /// Wires the data into the chart the first time it is laid out.
        /// </summary>
        private void WireData()
        {
            if (!this.hasDataWired)
            {
                // The flag is set before drawing. Adding children to the canvas triggers more
                // layout passes, and those passes must not draw again. If DrawChart throws, no
                // retry happens.
                this.hasDataWired = true; ;
                DrawChart();
            }

        }

        private void DrawChart()
        {
            this.xRange = new Range(this.AxialDistanceList);
            this.yRange = new Range(this.arrivalList);
            // Validity is judged on the raw lists before any axis is built.
            if (this.xRange.NotValid || this.yRange.NotValid)
            {
                throw new ApplicationException("Invalid Mixture overall concentration chart input data. Someone " +
                    "probably updated the piping layout, but didn’t run the model.");
            }
            // The returned ranges replace the data ranges, so pixel scaling uses the ranges from
            // BuildAxis rather than the raw data extremes.
            this.xRange = AxisHelper.BuildAxis(this.paneXTicks, this.xRange, new TickInterval(2.0, 2, 1.0), true, false, "0.#####", 36, 72);
            this.yRange = AxisHelper.BuildAxis(this.paneYTicks, this.yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);
            ConvertToGraphData();
            if (this.graphDataList == null)
                return;

            foreach (ChartCurve chartData in this.graphDataList)
            {
                // The drawing works on a copy, which leaves chartData.Points untouched by the
                // control-point and drawing code below.
                Point[] points = new Point[chartData.Points.Length];
                chartData.Points.CopyTo(points, 0);
                // Bezier types get control points computed from all the points, so the curve
                // passes through every point.
                if (chartData.ChartLineType == ChartLineType.BezierType || chartData.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] firstControlPoints;
                    Point[] secondControlPoints;

                    BezierSpline.GetCurveControlPoints(points, out firstControlPoints, out secondControlPoints);
                    DrawBezierChartData(chartData.Color, points, firstControlPoints, secondControlPoints);
                    if (chartData.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        for (int i = 0; i < points.Length; ++i)
                        {
                            // The 5×5 marker is offset by half its size, so that it is centred on
                            // the point.
                            Rectangle node = new Rectangle { Stroke = chartData.Color, Fill = chartData.Color, Height = 5.0, Width = 5.0 };
                            Canvas.SetLeft(node, points[i].X - 2.5);
                            Canvas.SetTop(node, points[i].Y - 2.5);
                            canvasChart.Children.Add(node);
                        }
                    }
                }
                else
                {
                    // This chart's curve is PolylineType, so it takes this branch and gets no
                    // markers.
                    DrawPolylineChartData(chartData.Color, points);
                    if (chartData.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        for (int i = 0; i < points.Length; ++i)
                        {
                            Rectangle node = new Rectangle { Stroke = chartData.Color, Fill = chartData.Color, Height = 5.0, Width = 5.0 };
                            Canvas.SetLeft(node, points[i].X - 2.5);
                            Canvas.SetTop(node, points[i].Y - 2.5);
                            canvasChart.Children.Add(node);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only for NaN or ±Infinity. Zero and negative finite values count as valid.
        /// </summary>
        private static bool DataNotValid(double d)
        {
            if (Double.IsNaN(d)) return true;
            if (Double.IsInfinity(d)) return true;
            return false;
        }

        private static void RemoveInvalidData(
            List<double> xList,
            List<double> yList,
            out List<double> newXList,
            out List<double> newYList)
        {
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());

            int N = xList.Count();
            if (yList.Count() != xList.Count)
            {
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            }
            for (int i = 0; i < N; ++i)
            {
                if (!DataNotValid(xList[i]) && !DataNotValid(yList[i]))
                {
                    newXList.Add(xList[i]);
                    newYList.Add(yList[i]);
                }
            }
        }
    } // class
} // namespace calnoVio.Report.Reports.Charts

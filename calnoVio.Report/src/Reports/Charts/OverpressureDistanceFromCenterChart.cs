/*
 * Draws one blue polyline of overpressure against distance from the cloud center on a WPF canvas,
 * with tick panes for both axes. Callers fill AxialDistanceList and dpList as lists paired by
 * index. Nothing is drawn until the first LayoutUpdated event, when WireData runs DrawChart once.
 * DrawChart derives ranges from the lists and lets AxisHelper turn them into axis ranges;
 * ConvertToGraphData then scales each finite pair into canvas pixels, kept sorted by X, and the
 * resulting curve is rendered. The stored ranges and the canvas size are shared by these steps, so
 * the axes must be built before any point is converted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using calnoVio.ScObj;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Interaction logic for OverpressureDistanceFromCenterChart.xaml
    /// </summary>
    public partial class OverpressureDistanceFromCenterChart : Grid
    {
        /// <summary>
        /// Curves to render, rebuilt from scratch by each ConvertToGraphData call and then read by
        /// DrawChart.
        /// </summary>
        private List<ChartCurve> graphDataList;
        /// <summary>
        /// Holds the data range at first and is then replaced by the range that
        /// AxisHelper.BuildAxis returns; ConvertToGraphData scales against whichever value is
        /// stored at that moment.
        /// </summary>
        private Range xRange;
        private Range yRange;
        /// <summary>
        /// Set once the chart has been drawn, so later layout passes do not draw it again.
        /// </summary>
        private bool hasDataWired;


        /// <summary>
        /// X values, paired by index with dpList.
        /// </summary>
        public List<double> AxialDistanceList
        {
            get;
            set;
        }

        public List<double> dpList
        {
            get;
            set;
        }

        public string Msg
        {
            get;
            set;
        }

        public OverpressureDistanceFromCenterChart()
        {
            InitializeComponent();

            // The axis labels and the dp text block show the unit that UnitTool reports as current
            // when the control is constructed.
            this.txtXAxis.Text = string.Format("Distance from center of cloud. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
            this.txtYAxis.Text = string.Format("Overpress. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
            this.dp.Text = string.Format("Overpress. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
        }

        /// <summary>
        /// Maps each (distance, overpressure) pair to canvas pixels. With a canvas 400 wide and an
        /// x range of Min 0 and Span 100, dx is 4, so d = 25 lands at X = 100. Y is flipped because
        /// canvas Y grows downward: a height of 200 with y Min 0 and Span 50 gives dy 4, so 10 maps
        /// to 200 - 40 = 160.
        /// </summary>
        private void ConvertToGraphData()
        {
            this.graphDataList = new List<ChartCurve>();

            // A null or empty dpList skips this size check; otherwise the two lists must have the
            // same count.
            if (this.dpList != null && this.dpList.Count > 0 && this.dpList.Count != this.AxialDistanceList.Count)
            {
                throw new ApplicationException("Invalid Overpressure Distance From Center chart input data. Lists are not the same size!");
            }

            LinkedList<Point> tsPoints = new LinkedList<Point>();

            #region Take care of overpressure

            double dx = this.canvasChart.ActualWidth / this.xRange.Span;
            double dy = this.canvasChart.ActualHeight / this.yRange.Span;

            for (int loop = 0; loop < this.AxialDistanceList.Count; loop++)
            {
                double d = this.AxialDistanceList[loop];

                // A pair is dropped when either value is NaN or infinite, so the curve can have
                // fewer points than the input.
                if (OverpressureDistanceFromCenterChart.DataNotValid(d))
                {
                    continue;
                }

                Point p = new Point();

                p.X = dx * (d - this.xRange.Min);

                double ts = this.dpList[loop];

                if (OverpressureDistanceFromCenterChart.DataNotValid(ts))
                {
                    continue;
                }

                p.Y = this.canvasChart.ActualHeight - dy * (ts - this.yRange.Min);

                // Keeps the points ordered by X, so the polyline runs left to right even when the
                // distances arrive unsorted.
                InsertPoint(tsPoints, p);
            }

            // Copies the sorted nodes, in order, into the Point array that ChartCurve takes.
            Point[] arr = new Point[tsPoints.Count()];
            int i = 0;

            foreach (Point p in tsPoints)
            {
                arr[i++] = p; 
            }

            // Polyline type without knots, so DrawChart draws straight segments and no markers.
            graphDataList.Add(new ChartCurve(Brushes.Blue, arr, ChartLineType.PolylineType, "Overpressure, psia"));


            #endregion
        }


        /// <summary>
        /// Walks from the head to the first node whose X is strictly greater and inserts before it,
        /// or appends at the end. Ties go after existing points with the same X, which keeps input
        /// order; for example, inserting 20 into 10, 30 gives 10, 20, 30. Each insert is a linear
        /// walk.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            LinkedListNode<Point> thisNode = link.First;

            while (true)
            {
                if (thisNode == null)
                {
                    link.AddLast(p);

                    return;
                }
                else if (thisNode.Value.X > p.X)
                {
                    link.AddBefore(thisNode, p);

                    return;
                }
                else
                {
                    thisNode = thisNode.Next;
                }
            }
        }

        /// <summary>
        /// Adds one Polyline through all points in their given order; no stroke thickness is set
        /// here.
        /// </summary>
        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            PointCollection pc = new PointCollection();

            for (int i = 0; i < points.Length; i++)
            {
                pc.Add(points[i]);
            }

            Polyline p = new Polyline();
            p.Points = pc;
            p.Stroke = color;

            this.canvasChart.Children.Add(p);
        }


        /// <summary>
        /// Builds one open path of cubic Bezier segments: n points give n - 1 segments, and segment
        /// i runs from points[i] to points[i+1] using the i-th pair of control points. points needs
        /// at least one element because points[0] starts the figure.
        /// </summary>
        private void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection pathSegmentCollection = new PathSegmentCollection();

            for (int i = 0; i < points.Length - 1; i++)
            {
                pathSegmentCollection.Add
                (
                    new BezierSegment(
                        firstControlPoints[i],
                        secondControlPoints[i],
                        points[i + 1],
                        true)
                );
            }

            PathFigure pf = new PathFigure(points[0], pathSegmentCollection, false);

            PathGeometry pg = new PathGeometry(new PathFigure[] { pf });

            Path p = new Path()
            {
                Stroke = color,
                Data = pg,
                StrokeThickness = 2.0
            };

            this.canvasChart.Children.Add(p);
        }

        /// <summary>
        /// LayoutUpdated fires on every layout pass; drawing waits for it so that the ActualWidth
        /// and ActualHeight of the canvas, used for scaling, have been set.
        /// </summary>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            this.WireData();
        }

        private void WireData()
        {

            // This guard matters because each DrawChart call adds new shapes to the canvas without
            // removing the old ones.
            if (!hasDataWired)
            {
                hasDataWired = true;
                DrawChart();
            }
        }

        /// <summary>
        /// The order is fixed: ranges come from the raw lists, BuildAxis draws the ticks and
        /// returns the ranges the axes span, and only then are the points scaled against those
        /// returned ranges.
        /// </summary>
        private void DrawChart()
        {
            this.xRange = new Range(this.AxialDistanceList);
            this.yRange = new Range(this.dpList);

            // Range decides NotValid from the list contents; either axis being not valid stops the
            // whole chart.
            if (this.xRange.NotValid || this.yRange.NotValid)
            {
                throw new ApplicationException("Invalid sound power level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            xRange = AxisHelper.BuildAxis(this.paneXTicks, this.xRange, new TickInterval(2.0, 2, 1.0), isX: true, isLog: false, format: "0.#####", minTickLength: 36, maxTickLength: 72);
            yRange = AxisHelper.BuildAxis(this.paneYTicks, this.yRange, new TickInterval(10, 1, 10.0), isX: false, isLog: false, format: "0.#####", minTickLength: 36, maxTickLength: 72);

            this.ConvertToGraphData();

            if (this.graphDataList == null)
            {
                return;
            }

            foreach (ChartCurve c in this.graphDataList)
            {
                // The curve's points are copied into a separate array, and both the control-point
                // computation and the drawing work on that copy.
                Point[] points = new Point[c.Points.Length];

                c.Points.CopyTo(points, 0);

                bool drawKnots;

                // Both Bezier types get a smoothed curve with control points from BezierSpline;
                // every other type takes the polyline branch.
                if (c.ChartLineType == ChartLineType.BezierType || c.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] firstControls;
                    Point[] secondControls;

                    BezierSpline.GetCurveControlPoints(points, out firstControls, out secondControls);
                    DrawBezierChartData(c.Color, points, firstControls, secondControls);

                    drawKnots = c.ChartLineType == ChartLineType.BezierKnotsType;
                }
                else
                {
                    DrawPolylineChartData(c.Color, points);

                    drawKnots = c.ChartLineType == ChartLineType.PolylineKnotsType;
                }

                // Each marker is a 5 by 5 square, and offsetting Left and Top by half its size
                // (2.5) centers it on its data point.
                if (drawKnots)
                {
                    foreach (Point knot in points)
                    {
                        Rectangle marker = new Rectangle()
                        {
                            Stroke = c.Color,
                            Fill = c.Color,
                            Height = 5.0,
                            Width = 5.0
                        };

                        Canvas.SetLeft(marker, knot.X - 2.5);
                        Canvas.SetTop(marker, knot.Y - 2.5);

                        this.canvasChart.Children.Add(marker);
                    }
                }
            }
        }

        /// <summary>
        /// True for NaN and for positive or negative infinity; every finite value, including zero
        /// and negative values, counts as valid.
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
        /// Returns new parallel lists holding only the index pairs where both values are finite,
        /// and builds no output from mismatched inputs: 5 x values with 4 y values throw. For x 1,
        /// NaN, 3 and y 4, 5, infinity, only the pair (1, 4) survives.
        /// </summary>
        private static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList, out List<double> newYList)
        {
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());

            int count = xList.Count();

            if (yList.Count() != xList.Count)
            {
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            }

            for (int loop = 0; loop < count; loop++)
            {
                if (DataNotValid(xList[loop]) || DataNotValid(yList[loop]))
                {
                    continue;
                }

                newXList.Add(xList[loop]);
                newYList.Add(yList[loop]);
            }
        }
    }
}

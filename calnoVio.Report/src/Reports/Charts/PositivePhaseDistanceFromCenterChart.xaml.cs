/*
 * Plots positive phase duration in milliseconds against distance from the cloud center as one blue
 * polyline on a WPF canvas. AxialDistanceList and tsList are read as parallel lists, and drawing
 * happens once, on the first LayoutUpdated event after layout has sized the canvas. DrawChart
 * builds both axes through AxisHelper, keeps the ranges they return, and then has
 * ConvertToGraphData turn each finite pair into a pixel point, keeping the points sorted by X. The
 * stored ranges and canvas dimensions link these steps, so the scaling is only correct when it
 * runs after the axes are built.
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
    /// Interaction logic for PositivePhaseDistanceFromCenterChart.xaml
    /// </summary>
    public partial class PositivePhaseDistanceFromCenterChart : Grid
    {
        /// <summary>
        /// Rebuilt on every ConvertToGraphData call, then iterated by DrawChart to draw each curve.
        /// </summary>
        private List<ChartCurve> graphDataList;
        /// <summary>
        /// First the raw data range, then overwritten with the axis range from BuildAxis; the pixel
        /// scaling in ConvertToGraphData uses whichever value is stored.
        /// </summary>
        private Range xRange;
        private Range yRange;
        /// <summary>
        /// Marks that drawing has already happened, so later layout passes skip it.
        /// </summary>
        private bool hasDataWired;


        public List<double> AxialDistanceList
        {
            get;
            set;
        }

        /// <summary>
        /// Durations for the Y axis, paired by index with AxialDistanceList.
        /// </summary>
        public List<double> tsList
        {
            get;
            set;
        }

        public string Msg
        {
            get;
            set;
        }

        public PositivePhaseDistanceFromCenterChart()
        {
            InitializeComponent();

            this.txtXAxis.Text = string.Format("Distance from center of cloud. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
            // Unlike the X label, the duration labels carry a fixed ms unit rather than one taken
            // from UnitTool.
            this.txtYAxis.Text = string.Format("Positive phase duration. ms");
            this.ts.Text = string.Format("Positive phase duration. ms");
        }

        /// <summary>
        /// Scales each (distance, duration) pair to pixels. For a canvas 300 wide and an x range
        /// with Min 10 and Span 50, dx is 6, so d = 20 maps to X = 60. For a height of 100 and a y
        /// range with Min 0 and Span 20, dy is 5, so a duration of 8 maps to Y = 100 - 40 = 60,
        /// because canvas Y points down.
        /// </summary>
        private void ConvertToGraphData()
        {
            this.graphDataList = new List<ChartCurve>();

            // The size check only applies when tsList holds at least one value; then its count
            // must equal the distance count.
            if (this.tsList != null && this.tsList.Count > 0 && this.tsList.Count != this.AxialDistanceList.Count)
            {
                throw new ApplicationException("Invalid PositivePhaseDistanceFromCenterChart input data. Lists are not the same size!");
            }

            LinkedList<Point> tsPoints = new LinkedList<Point>();

            #region Take care of positive phase duration

            double dx = this.canvasChart.ActualWidth / this.xRange.Span;
            double dy = this.canvasChart.ActualHeight / this.yRange.Span;

            for (int loop = 0; loop < this.AxialDistanceList.Count; loop++)
            {
                double d = this.AxialDistanceList[loop];

                // If either the distance or the duration is NaN or infinite, the whole pair is
                // skipped.
                if (PositivePhaseDistanceFromCenterChart.DataNotValid(d))
                {
                    continue;
                }

                Point p = new Point();

                p.X = dx * (d - this.xRange.Min);

                double ts = this.tsList[loop];

                if (PositivePhaseDistanceFromCenterChart.DataNotValid(ts))
                {
                    continue;
                }

                p.Y = this.canvasChart.ActualHeight - dy * (ts - this.yRange.Min);

                // Sorted insertion by X lets the line run left to right even for unordered input.
                InsertPoint(tsPoints, p);
            }

            // Copies the nodes, in list order, into the array that ChartCurve stores.
            Point[] arr = new Point[tsPoints.Count()];
            int i = 0;

            foreach (Point p in tsPoints)
            {
                arr[i++] = p; 
            }

            // A plain polyline curve, so DrawChart takes the polyline branch and draws no knot
            // markers.
            graphDataList.Add(new ChartCurve(Brushes.Blue, arr, ChartLineType.PolylineType, "Positive phase duration. ms"));


            #endregion
        }


        /// <summary>
        /// Moves along the list until it reaches a node with a strictly larger X and inserts there,
        /// or appends if none exists. Equal X values stay in arrival order, because a new point
        /// goes after them; for example, adding X 5 to 5, 9 yields 5, 5 (new), 9.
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
        /// One Polyline through the points in array order; its thickness is left at the Polyline
        /// default.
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
        /// Joins the points with cubic Bezier segments in one open figure; with 4 points there are
        /// 3 segments, each ending at the next point and shaped by the control points at the same
        /// index. An empty points array cannot be drawn because points[0] starts the figure.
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
        /// Runs on each layout pass, and drawing deferred to this point sees the canvas at its
        /// laid-out size.
        /// </summary>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            this.WireData();
        }

        private void WireData()
        {

            if (!hasDataWired)
            {
                hasDataWired = true;
                // The flag is set before drawing, so a throw from DrawChart is not retried on
                // later layout passes.
                DrawChart();
            }
        }

        /// <summary>
        /// Ranges are taken from the raw lists first, then replaced by what BuildAxis returns after
        /// drawing the ticks; only then are points converted, so they line up with the ticks.
        /// </summary>
        private void DrawChart()
        {
            this.xRange = new Range(this.AxialDistanceList);
            this.yRange = new Range(this.tsList);

            // Range computes NotValid from the data it was given; if either axis is not valid,
            // nothing is drawn.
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
                // Drawing and the control-point computation work on a separate array filled from
                // the curve's points.
                Point[] points = new Point[c.Points.Length];

                c.Points.CopyTo(points, 0);

                bool drawKnots;

                // The two Bezier types are smoothed through control points from BezierSpline; all
                // other types are drawn as straight polylines.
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

                // Each knot is a filled 5 by 5 square, shifted left and up by 2.5 so that its
                // center sits on the point.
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
        /// Rejects NaN and both infinities; zero, negative and other finite values pass.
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
        /// Produces filtered copies of both lists, keeping an index only when both of its values
        /// are finite; unequal counts throw. For x 2, 4, infinity and y NaN, 7, 1, only (4, 7) is
        /// kept.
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

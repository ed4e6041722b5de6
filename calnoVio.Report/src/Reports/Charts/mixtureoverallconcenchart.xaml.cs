/*
 * Draws one blue polyline of overall concentration against axial distance on a WPF canvas inside a
 * Grid. The first LayoutUpdated event runs DrawChart once. DrawChart builds x and y ranges from
 * the two public lists; for the "2pfjet" model it rebuilds them as a log x-axis and a linear
 * y-axis with ticks. ConvertToGraphData then maps each valid pair to canvas pixels and keeps the
 * points sorted by X. The caller must fill AxialDistanceList and overallList with lists of equal
 * length before layout, because both are read only at draw time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.IO;
using System.Windows.Markup;

using calnoVio.ScObj;
using log4net;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Mixture overall concentration Chart.
    /// </summary>
    public partial class MixtureOverallConcenChart : Grid
    {
        #region Members

        /// <summary>
        /// Curves built by ConvertToGraphData and drawn once by DrawChart; only one blue curve is
        /// ever added.
        /// </summary>
        private List<ChartCurve> graphDataList;
        /// <summary>
        /// Maps data to pixels along x, where ConvertToGraphData scales by its Min and Span; for
        /// "2pfjet" it is replaced by the range returned from AxisHelper.BuildLogAxis.
        /// </summary>
        private Range xRange;
        private Range yRange;
        /// <summary>
        /// Set on the first LayoutUpdated before drawing, so later layout passes, including those
        /// caused by adding shapes to the canvas, do not draw again; it stays set even if DrawChart
        /// throws.
        /// </summary>
        private bool hasDataWired;

        #endregion Members

        #region Properties

        /// <summary>
        /// The data points collection for x-axis.
        /// </summary>
        public List<double> AxialDistanceList { get; set; }
        /// <summary>
        /// Y values paired by index with AxialDistanceList; a different count makes
        /// ConvertToGraphData throw.
        /// </summary>
        public List<double> overallList { get; set; }
        public string Msg { get; set; }
        /// <summary>
        /// Compared with "2pfjet" to choose a log10 x-axis with tick panes; any other value plots
        /// raw distances against ranges built straight from the lists.
        /// </summary>
        public string ModelKey { get; set; }

        #endregion Properties

        #region Ctor.
        /// <summary>
        /// Line Chart.
        /// </summary>
        public MixtureOverallConcenChart( string model)
        {
            // Stored before InitializeComponent and read later in DrawChart; the x-axis label
            // takes the current length unit from UnitTool.
            ModelKey = model;
            InitializeComponent();
            txtXAxis.Text = String.Format("Axis Distance. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
        }
        #endregion Ctor.

        #region Methods.

        /// <summary>
        /// Convert to Graph Data.
        /// </summary>
        private void ConvertToGraphData()
        {
            this.graphDataList = new List<ChartCurve>();

            // First convert data (x,y) coordinates to (value(x), value(y))
            // The Index will be start from 0 to data size
            int dataSize = this.AxialDistanceList.Count;

            // A count mismatch throws before any point is built, so nothing is drawn.
            if (this.overallList.Count != dataSize)
            {
                throw new ApplicationException("Invalid Mixture Overall Concentration chart input data. Lists are not the same size!");
            }

            LinkedList<Point> allVoidFractionPointList = new LinkedList<Point>();

            int index = 0;
            // First calc the ScaleX factor and ScaleY factor.
            double xPixelFactor = this.canvasChart.ActualWidth / this.xRange.Span;  // (Canvas Width / Grid Span x)
            double yPixelFactor = this.canvasChart.ActualHeight / this.yRange.Span;  // (Canvas Height / Grid Span y)

            for (int i = 0; i < dataSize; ++i)
            {
                // For "2pfjet" the distance is plotted as its base-10 log to match the log axis; a
                // zero distance gives negative infinity and a negative one gives NaN, and the
                // check below drops both.
                double axialDistance = ModelKey == "2pfjet" ? Math.Log10(this.AxialDistanceList[i]) : this.AxialDistanceList[i];
                if (DataNotValid(axialDistance))
                    continue;

                Point cp = new Point();
                // Example: a canvas 400 wide with xRange Min -2 and Span 4 gives a factor of 100,
                // so a distance of 1 (log10 = 0) maps to X = 100 × (0 − (−2)) = 200.
                cp.X = xPixelFactor * (axialDistance - this.xRange.Min);

                double overallConcen = this.overallList[i];

                // A pair is dropped if either value is NaN or infinite, so the curve can have
                // fewer points than the lists.
                if (DataNotValid(overallConcen))
                    continue;

                // Canvas Y grows downward, so the value is measured up from the bottom: with
                // height 300, Min 0 and Span 10 the factor is 30, and a value of 2.5 lands at Y =
                // 300 − 75 = 225.
                cp.Y = this.canvasChart.ActualHeight - yPixelFactor * (overallConcen - this.yRange.Min);

                // Points are kept in ascending X order, so the polyline never doubles back
                // whatever order the lists are in.
                InsertPoint(allVoidFractionPointList, cp);
            }

            Point[] voidFrationPoints = new Point[allVoidFractionPointList.Count()];
            index = 0;
            foreach (Point p in allVoidFractionPointList)
            {
                voidFrationPoints[index++] = p;
            }

            this.graphDataList.Add(new ChartCurve(
                Brushes.Blue,               
                voidFrationPoints,
                ChartLineType.PolylineType,
                "Overall concentraion. PPM"));
        }

        /// <summary>
        /// Insert a point.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            // Scans for the first node with a strictly larger X and inserts before it. A point
            // with an equal X goes after the existing ones, so ties keep input order: inserting X
            // = 5 into 2, 5, 7 gives 2, 5, new 5, 7. Each insert is a linear scan, so building n
            // points costs O(n²).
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
            link.AddLast(p);
        }

        /// <summary>
        /// Draw Line Chart Data.
        /// </summary>
        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            // Joins the points in array order with straight segments; an empty array adds a
            // Polyline with no points.
            Polyline polyLine = new Polyline();
            for (int i = 0; i < points.Length; ++i)
            {
                polyLine.Points.Add(points[i]);
            }
            polyLine.Stroke = color;
            this.canvasChart.Children.Add(polyLine);

        }

        /// <summary>
        /// Draw the Bezier Chart Data.
        /// </summary>
        private void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection pathsegments = new PathSegmentCollection();

            // n points give n − 1 cubic segments, each ending at the next point and shaped by the
            // i-th pair of control points, so both control arrays need at least n − 1 entries, and
            // points[0] below needs at least one point.
            for (int i = 0; i < points.Length - 1; i++)
            {
                pathsegments.Add(new BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true));
            }

            PathFigure figure = new PathFigure(points[0], pathsegments, false);

            PathGeometry geometry = new PathGeometry(new PathFigure[] { figure });

            System.Windows.Shapes.Path path = new System.Windows.Shapes.Path
            {
                Stroke = color,
                Data = geometry,
                StrokeThickness = 2
            };

            this.canvasChart.Children.Add(path);
        }

        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            // Drawing waits for layout because the pixel scaling reads the canvas ActualWidth and
            // ActualHeight, which are zero before the first layout pass.
            WireData();
        }

        private void WireData()
        {
            if (!this.hasDataWired)
            {
                this.hasDataWired = true;
                DrawChart();
            }
        }

        private void DrawChart()
        {
            //Axial distance.
            this.xRange = new Range(this.AxialDistanceList);
            this.yRange = new Range(this.overallList);

            // Checked before any drawing, so a bad range throws out of the layout handler with an
            // empty canvas.
            if (this.xRange.NotValid || this.yRange.NotValid)
            {
                throw new ApplicationException("Invalid Mixture overall concentration chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            if (ModelKey == "2pfjet")
            {
                // For "2pfjet" the tick panes are passed to AxisHelper, and the ranges it returns
                // replace the ones just built from the raw data for scaling.
                this.xRange = AxisHelper.BuildLogAxis(this.paneXTicks, this.xRange, true, true, -2, 2);
                this.yRange = AxisHelper.BuildAxis(this.paneYTicks, this.yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);
            }
            
            ConvertToGraphData();

            // Void Fraction Curve.
            if (this.graphDataList == null)
                return;

            // ConvertToGraphData adds only a PolylineType curve, so with this class's data only
            // the polyline branch below runs.
            foreach (ChartCurve chartCurve in this.graphDataList)
            {
                Point[] points = new Point[chartCurve.Points.Length];
                // Drawing uses a copy of the curve's points; Point is a struct, so the copied
                // array shares no elements with the curve.
                chartCurve.Points.CopyTo(points, 0);

                if (chartCurve.ChartLineType == ChartLineType.BezierType || chartCurve.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] firstControlPoints;
                    Point[] secondControlPoints;
                    BezierSpline.GetCurveControlPoints(points, out firstControlPoints, out secondControlPoints);

                    DrawBezierChartData(chartCurve.Color, points, firstControlPoints, secondControlPoints);

                    if (chartCurve.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        for (int i = 0; i < points.Length; ++i)
                        {
                            Rectangle rect = new Rectangle
                            {
                                Stroke = chartCurve.Color,
                                Fill = chartCurve.Color,
                                Height = 5,
                                Width = 5
                            };
                            // Each knot is a 5×5 square shifted up and left by half its size, so
                            // it is centred on the data point.
                            Canvas.SetLeft(rect, points[i].X - 2.5);
                            Canvas.SetTop(rect, points[i].Y - 2.5);
                            this.canvasChart.Children.Add(rect);
                        }
                    }
                }
                else
                {
                    DrawPolylineChartData(chartCurve.Color, points);
                    if (chartCurve.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        for (int i = 0; i < points.Length; ++i)
                        {
                            Rectangle rect = new Rectangle
                            {
                                Stroke = chartCurve.Color,
                                Fill = chartCurve.Color,
                                Height = 5,
                                Width = 5
                            };
                            Canvas.SetLeft(rect, points[i].X - 2.5);
                            Canvas.SetTop(rect, points[i].Y - 2.5);
                            this.canvasChart.Children.Add(rect);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Whether the data is valid in terms of double.IsInfinity().
        /// </summary>
        private static bool DataNotValid(double d)
        {
            // NaN and both infinities count as invalid; every finite value, zero included, is
            // valid.
            if (double.IsNaN(d))
                return true;

            if (double.IsInfinity(d))
                return true;

            return false;
        }

        /// <summary>
        /// Remove all the pairs of data in the two lists, where, at least, one of members is NaN or infinity.
        /// </summary>
        private static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList, out List<double> newYList)
        {
            // New Chart Data List.
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());

            int size = xList.Count();
            if (yList.Count() != xList.Count)
            {
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            }

            // Keeps a pair only when both values are finite, so the outputs stay equal in length
            // and aligned by index: x [1, NaN, 3] with y [4, 5, ∞] gives [1] and [4].
            for (int i = 0; i < size; ++i)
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

        #endregion Methods.

    }
}

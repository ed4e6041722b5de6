/*
 * Draws one curve on a canvas from two parallel value lists, XList and YList, which must be set
 * before the first layout pass. A layout update calls WireData, which runs DrawChart only once.
 * DrawChart builds ranges from the lists, passes them through AxisHelper.BuildAxis for the tick
 * panes, and then has ConvertToGraphData map each finite pair into canvas pixels, sorted by X, as
 * a ChartCurve. Each curve is drawn as a polyline or a Bezier path, with optional square knots on
 * its points. Axis labels are set, and a curve is produced, only when ModelKey is "iflow".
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
    /// Interaction logic for FlashFractionVsPipePOChart.xaml
    /// </summary>
    public partial class FlashFractionVsPipePOChart : System.Windows.Controls.Grid
    {
        #region private data
        /// <summary>
        /// Curves built by ConvertToGraphData, already mapped into canvas pixel coordinates; null
        /// until the first DrawChart run.
        /// </summary>
        private List<ChartCurve> graphDataList;
        /// <summary>
        /// Built from XList, then replaced by the range AxisHelper.BuildAxis returns;
        /// ConvertToGraphData reads its Min and Span for the pixel mapping.
        /// </summary>
        Range xRange;
        /// <summary>
        /// Assigned from YList only when ModelKey is "iflow".
        /// </summary>
        Range yRange;
        /// <summary>
        /// Set on the first WireData call so that later layout passes do not draw again.
        /// </summary>
        private bool hasDataWired;

        #endregion

        #region public data

        /// <summary>
        /// Model selector: only "iflow" sets the axis labels and produces a curve.
        /// </summary>
        public string ModelKey { get; set; }

        /// <summary>
        /// XList[i] and YList[i] form one point, so both lists must have the same count.
        /// </summary>
        public List<double> XList { get; set; }
        public List<double> YList { get; set; }

        public string Msg { get; set; }

        #region constructor

        /// <summary>
        /// Stores the model key and, for "iflow", writes the axis labels; the X label appends the
        /// current pressure unit display from UnitTool.
        /// </summary>
        public FlashFractionVsPipePOChart(string model)
        {
            InitializeComponent();

            ModelKey = model;

            if (ModelKey == "iflow")
            {
                txtXAxis.Text = string.Format("Nozzle Backpressure. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                txtYAxis.Text = string.Format("Mole Fraction Vapor.");
            }
        }

        #endregion

        #region private helper methods

        /// <summary>
        /// Pixel X = (x - xRange.Min) * ActualWidth / xRange.Span, and pixel Y is flipped because
        /// canvas Y grows downward. Example: width 400, Min 0, Span 10 and x = 2.5 give 100; height
        /// 300, Min 0, Span 1 and y = 0.25 give 300 - 75 = 225.
        /// </summary>
        private void ConvertToGraphData()
        {
            graphDataList = new List<ChartCurve>();

            // The pair count is taken from YList, and the check below requires XList to match it.
            int i = YList.Count;

            LinkedList<System.Windows.Point> list = new LinkedList<System.Windows.Point>();

            double canvasWidthRatio = CanvasChart.ActualWidth / xRange.Span;
            double canvasHeightRatio = CanvasChart.ActualHeight / yRange.Span;
            if (ModelKey == "iflow")
            {
                if (XList.Count != i)
                {
                    throw new ApplicationException("Invalid input data. Lists are not the same size!");
                }

                for (int a = 0; a < i; a++)
                {
                    double ix = XList[a];
                    // A pair is dropped when either value is NaN or infinite, and the polyline
                    // then joins its neighbours directly.
                    if (!DataNotValid(ix))
                    {
                        Point p = new Point();
                        p.X = canvasWidthRatio * (ix - xRange.Min);
                        double jx = YList[a];
                        if (!DataNotValid(jx))
                        {
                            p.Y = CanvasChart.ActualHeight - (canvasHeightRatio * (jx - yRange.Min));
                            // Sorted insertion keeps the points ordered by pixel X, so the line
                            // runs left to right even when the input is unordered.
                            InsertPoint(list, p);
                        }
                    }
                }
                // Copies the sorted linked list into the array that ChartCurve takes.
                Point[] points = new Point[list.Count()];
                int pos = 0;
                foreach (Point p in list)
                {
                    points[pos++] = p;
                }
                // The result is a single blue polyline curve without knots.
                graphDataList.Add(new ChartCurve(System.Windows.Media.Brushes.Blue, points, ChartLineType.PolylineType, "VDP_XFlash."));
            }

        }

        /// <summary>
        /// Inserts p before the first node whose X is strictly greater, so points with equal X keep
        /// their input order: with X values 10, 20, 30, a new 20 goes after the existing 20. On an
        /// empty list First is null, so p is appended. Each insert walks from the head, which makes
        /// n points cost up to about n²/2 comparisons.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            LinkedListNode<Point> a = link.First;
            while (true)
            {
                if (a == null)
                {
                    link.AddLast(p);
                    break;
                }
                if (a.Value.X > p.X)
                {
                    link.AddBefore(a, p);
                    break;
                }
                a = a.Next;
            }
        }

        /// <summary>
        /// Joins the points with straight segments in one Polyline on CanvasChart; no stroke
        /// thickness is set.
        /// </summary>
        private void DrawPolylineChartData(System.Windows.Media.SolidColorBrush color, Point[] points)
        {
            Polyline polyline = new Polyline();
            for (int i = 0; i < points.Length; i++)
            {
                polyline.Points.Add(points[i]);
            }
            polyline.Stroke = color;
            CanvasChart.Children.Add(polyline);
        }

        /// <summary>
        /// Segment i runs from points[i] to points[i+1] through firstControlPoints[i] and
        /// secondControlPoints[i], so both control arrays need at least points.Length - 1 entries.
        /// points[0] is read as the start, so the array must not be empty.
        /// </summary>
        private void DrawBezierChartData(System.Windows.Media.SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection psc = new PathSegmentCollection();
            for (int i = 0; i < points.Length - 1; i++)
            {
                psc.Add(new System.Windows.Media.BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true));
            }

            // Store the starting point 
            PathFigure stackedPath = new PathFigure(points[0], psc, false);

            // Create a geometry from the polygon named "stackedPath" 
            PathGeometry stackedPathGeometry =
                new PathGeometry(new PathFigure[] { stackedPath });

            // Create a path and bind it to the "stackedPathGeometry" 
            // geometry created above.
            System.Windows.Shapes.Path stackedPathD = new System.Windows.Shapes.Path
            {
                Stroke = color,
                Data = stackedPathGeometry,
                StrokeThickness = 2.0
            };
            CanvasChart.Children.Add(stackedPathD);
        }

        #endregion

        #region private event methods

        /// <summary>
        /// Drawing waits for layout because ConvertToGraphData scales by the canvas ActualWidth and
        /// ActualHeight, which WPF sets only once layout has run.
        /// </summary>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        private void WireData()
        {
            if (!hasDataWired)
            {
                // Set before drawing, so a throw inside DrawChart is not retried on later layout
                // passes.
                hasDataWired = true;
                DrawChart();
            }
        }

        /// <summary>
        /// The order is: build and check the ranges, pass them through BuildAxis, map the points
        /// with the returned ranges, then add shapes to CanvasChart. It throws ApplicationException
        /// when either range reports NotValid.
        /// </summary>
        private void DrawChart()
        {           
            xRange = new Range(XList);
            if (ModelKey == "iflow")
            {
                yRange = new Range(YList);
            }

            if (xRange.NotValid || yRange.NotValid)
            {
                throw new ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            // The ranges returned here, not the raw data ranges, drive the pixel mapping in
            // ConvertToGraphData.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36, 72);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);

            ConvertToGraphData();

            if (graphDataList == null)
            {
                return;
            }

            // Plot all of the graphs
            foreach (ChartCurve graphData in graphDataList)
            {
                // Works on a copy, so control-point calculation and drawing get an array separate
                // from graphData.Points.
                Point[] points = new Point[graphData.Points.Length];
                graphData.Points.CopyTo(points, 0);
                // Both Bezier types get control points from BezierSpline; every other line type is
                // drawn as a polyline.
                if (graphData.ChartLineType == ChartLineType.BezierType || graphData.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] firstControlPoints;
                    Point[] secondControlPoints;
                    BezierSpline.GetCurveControlPoints(points, out firstControlPoints, out secondControlPoints);
                    DrawBezierChartData(graphData.Color, points, firstControlPoints, secondControlPoints);
                    if (graphData.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            Rectangle knot = new Rectangle();
                            knot.Stroke = graphData.Color;
                            knot.Fill = graphData.Color;
                            knot.Height = 5;
                            knot.Width = 5;
                            // Shifting by half the 5-pixel size centres the square knot on its
                            // point.
                            Canvas.SetLeft(knot, points[i].X - 2.5);
                            Canvas.SetTop(knot, points[i].Y - 2.5);
                            CanvasChart.Children.Add(knot);
                        }
                    }
                }
                else
                {
                    DrawPolylineChartData(graphData.Color, points);
                    if (graphData.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            Rectangle knot = new Rectangle();
                            knot.Stroke = graphData.Color;
                            knot.Fill = graphData.Color;
                            knot.Height = 5;
                            knot.Width = 5;
                            Canvas.SetLeft(knot, points[i].X - 2.5);
                            Canvas.SetTop(knot, points[i].Y - 2.5);
                            CanvasChart.Children.Add(knot);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Is the data invalid because of NaN or Infinity
        /// </summary>
        /// <param name="d">data to check</param>
        /// <returns>TRUE - invalid, false - valid</returns>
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
        /// Keeps index pairs where both values are finite, in their input order, and throws
        /// ApplicationException when the counts differ. Example: x {1, NaN, 3} and y {4, 5, ∞} give
        /// {1} and {4}.
        /// </summary>
        private static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList, out List<double> newYList)
        {
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());
            int iMax = xList.Count();
            if (yList.Count() != xList.Count)
            {
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            }
            for (int i = 0; i < iMax; i++)
            {
                if (!DataNotValid(xList[i]) && !DataNotValid(yList[i]))
                {
                    newXList.Add(xList[i]);
                    newYList.Add(yList[i]);
                }
            }
        }

        #endregion
        #endregion
    }
}

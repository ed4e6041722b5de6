/*
 * Draws up to three flammability curves (mixture LFL, mixture UFL and the pool-surface equilibrium
 * fraction) against AxialDistanceList under a time caption, on canvasChart with linear axes.
 * Curves are made only when ModelKey is "lpool"; for any other key, ConvertToGraphData leaves
 * graphDataList empty. The caller sets the lists before layout, and the first LayoutUpdated runs
 * DrawChart once through WireData. DrawChart builds both axes first. ConvertToGraphData then
 * scales each valid value to pixels against the returned ranges, sorts each curve by X with
 * InsertPoint and shows the matching legend entries, and finally the curves are drawn.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using calnoVio.ScObj;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Interaction logic for PMLLFLChart.xaml
    /// </summary>
    public partial class PMLLFLChart : Grid
    {
        /// <summary>
        /// Selects the data set; "lpool" is the only key that DrawChart and ConvertToGraphData act
        /// on.
        /// </summary>
        public string ModelKey { get; set; }
        /// <summary>
        /// X values shared by all three curves; lflList, uflList and csurfList are read at the same
        /// indexes.
        /// </summary>
        public List<double> AxialDistanceList { get; set; }
        public List<double> lflList { get; set; }
        public List<double> uflList { get; set; }
        public List<double> csurfList { get; set; }

        public string Msg { get; set; }

        public PMLLFLChart()
        {
            InitializeComponent();
            txtXAxis.Text = string.Format("Time. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
            // These format strings have no placeholders and no arguments, so each call returns its
            // text unchanged.
            txtYAxis.Text = string.Format("Flammability Limit(Vol Percent)", Array.Empty<object>());
            lfl.Text = string.Format("Mixture LFL(vol percent)", Array.Empty<object>());
            ufl.Text = string.Format("Mixture UFL(vol percent)", Array.Empty<object>());
            csurf.Text = string.Format("Equilibrium Volume Fraction at Pool Surface(vol percent)", Array.Empty<object>());
        }

        /// <summary>
        /// Set by ConvertToGraphData. In the lpool case it holds the LFL, UFL and surface curves in
        /// that order, coloured blue, red and green.
        /// </summary>
        private List<ChartCurve> graphDataList;

        private void ConvertToGraphData()
        {
            graphDataList = new List<ChartCurve>();
            // The loop visits every x index, so uflList and csurfList need at least this many
            // entries; only lflList has its size checked.
            var xListCount = AxialDistanceList.Count();

            var lflPoints = new LinkedList<Point>();
            var uflPoints = new LinkedList<Point>();
            var csurfPoints = new LinkedList<Point>();

            // The scaling here is linear: X = xFactor * (x - xRange.Min). Example: width 400 with
            // Min 0 and Span 20 gives 20 pixels per unit, so x = 5 lands at X = 100.
            var xFactor = canvasChart.ActualWidth / xRange.Span;
            var yFactor = canvasChart.ActualHeight / yRange.Span;

            if (ModelKey == "lpool")
            {
                if (lflList.Count() != xListCount)
                    throw new ApplicationException("Invalid Pool Mass Lost LFL and UFL Limits as "
                        + "a Function of Time chart input data. Lists are not the same size!");
                for (int i = 0; i < xListCount; i++)
                {
                    var x = AxialDistanceList[i];
                    // An invalid x skips the whole index, including the legend updates below.
                    if (DataNotValid(x))
                        continue;

                    var xValue = new Point();
                    var uflxValue = new Point();
                    var csurfxValue = new Point();
                    // All three points share this index's X and each gets its own Y, so the curves
                    // stay aligned on the same time positions.
                    uflxValue.X = csurfxValue.X = xValue.X = xFactor * (x - xRange.Min);
                    var lfls = lflList[i];
                    if (!DataNotValid(lfls))
                    {
                        // Measured up from the bottom because canvas Y grows downward. Example:
                        // height 300, Min 0 and Span 15 give 20 pixels per unit, so an LFL of 5
                        // lands at Y = 200.
                        xValue.Y = canvasChart.ActualHeight - yFactor * (lfls - yRange.Min);
                        InsertPoint(lflPoints, xValue);
                    }
                    // The legend line and label become visible once any index has a valid x, even
                    // if this LFL value was invalid and no point was added.
                    lflLine.Visibility = Visibility.Visible;
                    lfl.Visibility = Visibility.Visible;
                    var uflvalue = uflList[i];
                    if (!DataNotValid(uflvalue))
                    {
                        uflxValue.Y = canvasChart.ActualHeight - yFactor * (uflvalue - yRange.Min);
                        InsertPoint(uflPoints, uflxValue);
                    }
                    uflLine.Visibility = Visibility.Visible;
                    ufl.Visibility = Visibility.Visible;
                    var csurfint = csurfList[i];
                    if (!DataNotValid(csurfint))
                    {
                        csurfxValue.Y = canvasChart.ActualHeight - yFactor * (csurfint - yRange.Min);
                        InsertPoint(csurfPoints, csurfxValue);
                    }
                    csurfLine.Visibility = Visibility.Visible;
                    csurf.Visibility = Visibility.Visible;
                }
                // The arrays keep the X order in which the linked lists were built.
                var lflPointArr = new Point[lflPoints.Count()];
                var uflPointArr = new Point[uflPoints.Count()];
                var csurPointArr = new Point[csurfPoints.Count()];
                var j = 0;
                foreach (var p in lflPoints)
                    lflPointArr[j++] = p;
                j = 0;
                foreach (var p in uflPoints)
                    uflPointArr[j++] = p;
                j = 0;
                foreach (var p in csurfPoints)
                    csurPointArr[j++] = p;
                // Add the lower flammability limtit curve.
                graphDataList.Add(new ChartCurve(Brushes.Blue,
                    lflPointArr,
                    ChartLineType.PolylineType,
                    "Mixture LFL(vol percent)"
                ));
                // Add the upper flammability limit curve.
                graphDataList.Add(new ChartCurve(Brushes.Red,
                    uflPointArr,
                    ChartLineType.PolylineType,
                    "Mixture UFL(vol percent)"
                ));

                // Add the pool surface volume fraction curve.
                graphDataList.Add(new ChartCurve(Brushes.Green,
                    csurPointArr,
                    ChartLineType.PolylineType,
                "Equilibrium Volume Fraction at Pool Surface(vol percent)"
                ));

            }
        }

        /// <summary>
        /// Inserts a point into the linked list of points sorted from 
        /// lowest to highest X value.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            // Stops at the first node with a strictly greater X and inserts before it, or appends
            // when there is none. Equal X values keep their arrival order, and each insert walks
            // the list.
            var current = link.First;
            while (true)
            {
                if (current == null)
                {
                    link.AddLast(p);
                    break;
                }

                if (current.Value.X > p.X)
                {
                    link.AddBefore(current, p);
                    break;
                }
                current = current.Next;
            }
        }

        /// <summary>
        /// Connects the points in array order, which is why they are sorted by X first. No stroke
        /// thickness is set here, unlike the Bezier path.
        /// </summary>
        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            var polyline = new Polyline();
            for (int i = 0; i < points.Length; i++)
                polyline.Points.Add(points[i]);

            polyline.Stroke = color;

            canvasChart.Children.Add(polyline);
        }

        /// <summary>
        /// Each segment i runs to points[i + 1] using control pair i. It needs at least one point,
        /// and each control array needs at least one entry fewer than points.
        /// </summary>
        private void DrawBezierChartData(SolidColorBrush color,
            Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection pathSegmentCollection = new PathSegmentCollection();
            for (int i = 0; i < points.Length - 1; i++)
            {
                pathSegmentCollection.Add(new BezierSegment(
                    firstControlPoints[i], secondControlPoints[i], points[i + 1], true /* IsStroked */));
            }

            PathFigure pathFigure = new PathFigure(points[0],
                pathSegmentCollection, false /* Filled */);

            PathGeometry pathGeometry =
                new PathGeometry(new PathFigure[] { pathFigure });

            Path path = new Path()
            {
                Stroke = color,
                Data = pathGeometry,
                StrokeThickness = 2
            };

            canvasChart.Children.Add(path);
        }

        /// <summary>
        /// Runs on every layout pass. Canvas sizes are only known after layout, so drawing starts
        /// here and not in the constructor.
        /// </summary>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        private bool hasDataWired = false;
        private void WireData()
        {
            if (!hasDataWired)
            {
                // Set before DrawChart. The shapes it adds cause further layout passes, and those
                // calls must return without drawing again.
                hasDataWired = true;
                DrawChart();
            }
        }

        Range xRange;
        Range yRange;
        void DrawChart()
        {
            // The x range comes from AxialDistanceList alone, while the y range merges all three
            // lists, so every curve shares one vertical scale.
            xRange = new Range(AxialDistanceList);
            if (ModelKey == "lpool")
                yRange = new Range(lflList).Merge(uflList).Merge(csurfList);

            if (xRange.NotValid || yRange.NotValid)
                throw new ApplicationException(
                    "Invalid level chart input data. " +
                    "Someone probably updated the piping layout, " +
                    "but didn’t run the model.");

            // xRange is replaced by the axis AxisHelper builds, and ConvertToGraphData scales
            // against that result, so both axes must be built before the conversion.
            xRange = AxisHelper.BuildAxis(paneXTicks,
                xRange,
                new TickInterval(2, 2, 1),
                true, /*forceabsolute*/
                false, /*forcezeroinclusion*/
                "0.#####", /*format*/
                36.0, /*lowerBoundEnd*/
                72.0 /*upperBoundStart*/
                );

            yRange = AxisHelper.BuildAxis(paneYTicks,
                yRange,
                new TickInterval(10, 1, 10),
                false, /*forceabsolute*/
                false, /*forcezeroinclusion*/
                "0.#####", /*format*/
                36.0, /*lowerBoundEnd*/
                72.0 /*upperBoundStart*/
                );
            
            ConvertToGraphData();

            if (graphDataList == null)
                return;
            foreach (var curve in graphDataList)
            {
                // Make a copy of the points since we want to dispose
                // the points when the chart is serialized and possibly
                // redrawn later. Basically we don't want to rely on the
                // sample implementation to have kept the Points setting.
                var points = new Point[curve.Points.Length];
                curve.Points.CopyTo(points, 0);
                // Bezier types are smoothed through control points from BezierSpline. The
                // PolylineType curves made in ConvertToGraphData take the polyline branch.
                if (curve.ChartLineType == ChartLineType.BezierType ||
                    curve.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] firstControlPoints, secondControlPoints;
                    BezierSpline.GetCurveControlPoints(points, out firstControlPoints, out secondControlPoints);

                    DrawBezierChartData(
                        curve.Color, points, firstControlPoints, secondControlPoints);

                    if (curve.ChartLineType == ChartLineType.BezierKnotsType)
                        for (int i = 0; i < points.Length; i++)
                        {
                            Rectangle rect = new Rectangle()
                            {
                                Stroke = curve.Color,
                                Fill = curve.Color,
                                Height = 5,
                                Width = 5,
                            };
                            // Offsetting by half of the 5-pixel size centres each knot square on
                            // its point.
                            Canvas.SetLeft(rect, points[i].X - 2.5);
                            Canvas.SetTop(rect, points[i].Y - 2.5);
                            canvasChart.Children.Add(rect);
                        }

                }
                else
                {
                    DrawPolylineChartData(curve.Color, points);

                    if (curve.ChartLineType == ChartLineType.PolylineKnotsType)
                        for (int i = 0; i < points.Length; i++)
                        {
                            Rectangle rect = new Rectangle()
                            {
                                Stroke = curve.Color,
                                Fill = curve.Color,
                                Height = 5,
                                Width = 5,
                            };
                            Canvas.SetLeft(rect, points[i].X - 2.5);
                            Canvas.SetTop(rect, points[i].Y - 2.5);
                            canvasChart.Children.Add(rect);
                        }
                }
            }
        }

        /// <summary>
        /// True for NaN and for either infinity; every finite value passes.
        /// </summary>
        private static bool DataNotValid(double d)
        {
            if (Double.IsNaN(d))
                return true;

            if (Double.IsInfinity(d))
                return true;

            return false;
        }

        /// <summary>
        /// Filters paired lists, keeping an index only when both of its values are finite, and
        /// throws when the lengths differ. Example: x {0, 2} with y {Infinity, 7} yields {2} and
        /// {7}.
        /// </summary>
        private static void RemoveInvalidData(List<double> xList,
            List<double> yList,
            out List<double> newXList,
            out List<double> newYList
        )
        {
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());

            var count = xList.Count();

            // Not sure if we should continue to check for this error during
            // production.
            if (yList.Count() != xList.Count())
                throw new ApplicationException(
                    "For SPL chart, the data for x and y axis have different number of data!");

            for (int i = 0; i < count; i++)
            {
                if (DataNotValid(xList[i]) || DataNotValid(yList[i]))
                    continue;
                newXList.Add(xList[i]);
                newYList.Add(yList[i]);
            }
        }


    }
}

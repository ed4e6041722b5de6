/*
 * Draws an overpressure-versus-distance chart on canvasChart, with a logarithmic distance axis and
 * a linear pressure axis. The caller fills AxialDistanceList with oppList, and optionally
 * xDistanceList with opcList, before layout; on the first LayoutUpdated, WireData runs DrawChart
 * once. DrawChart sizes both ranges from the raw data and builds the tick panes through
 * AxisHelper. Only then does it call ConvertToGraphData, which maps each valid value to canvas
 * pixels against those final ranges and keeps each curve sorted by X with InsertPoint. The
 * resulting curves in graphDataList are then drawn as polylines or Bezier paths.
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
    /// Interaction logic for OverpressureDistanceChart.xaml
    /// </summary>
    public partial class OverpressureDistanceChart : Grid
    {
        /// <summary>
        /// Distances that pair index for index with oppList; together with xDistanceList they also
        /// set the x range.
        /// </summary>
        public List<double> AxialDistanceList { get; set; }
        /// <summary>
        /// Distances for opcList, matched by index; when null, the x range comes from
        /// AxialDistanceList alone.
        /// </summary>
        public List<double> xDistanceList { get; set; }
        public List<double> oppList { get; set; }
        /// <summary>
        /// Values drawn as the green curve at the xDistanceList distances; when null, no green
        /// points are made and the y range uses oppList alone.
        /// </summary>
        public List<double> opcList { get; set; }

        public string Msg { get; set; }

        public OverpressureDistanceChart(string model)
        {
            // The axis captions take their unit text from UnitTool's current length and pressure
            // units, so they reflect the unit setting active when the chart is constructed.
            InitializeComponent();
            txtXAxis.Text = string.Format("Distance. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
            txtYAxis.Text = string.Format("Overpressure, {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
        }

        /// <summary>
        /// Filled by ConvertToGraphData and drawn by DrawChart; it holds the overpressure curve
        /// first and the opc curve second, each already in canvas pixels.
        /// </summary>
        private List<ChartCurve> graphDataList;

        private void ConvertToGraphData()
        {
            graphDataList = new List<ChartCurve>();

            // The size check only runs when oppList has data. With a null or empty oppList the
            // loop below adds no overpressure points.
            if (oppList != null && oppList.Count > 0
                && oppList.Count != AxialDistanceList.Count)
                throw new ApplicationException("Invalid Overpressure Distance chart input data. Lists are not the same size!");

            // Linked lists let InsertPoint place each point in X order as it arrives; they are
            // copied to arrays afterwards.
            var oppPoints = new LinkedList<Point>();
            var opcPoints = new LinkedList<Point>();

            // Pixels per axis unit, taken from the ranges AxisHelper returned in DrawChart, so
            // points line up with the ticks. Example: a 300-pixel-wide canvas with an x span of 3
            // decades gives 100 pixels per decade.
            var xFactor = canvasChart.ActualWidth / xRange.Span;
            var yFactor = canvasChart.ActualHeight / yRange.Span;
            for (int i = 0; oppList != null && i < oppList.Count && i < AxialDistanceList.Count; i++)
            {
                var x = AxialDistanceList[i];
                // A zero distance is skipped, here and in the opc loop. The x axis is
                // logarithmic (its range is in powers of ten), so zero has no position on it.
                if (x == 0 || DataNotValid(x))
                    continue;

                var xValue = new Point();
                // Example: with xRange.Min 0 and 100 pixels per decade, a distance of 100 gives
                // log10 100 = 2 and X = 200.
                xValue.X = xFactor * (Math.Log10(x) - xRange.Min);

                var opp = oppList[i];
                if (!DataNotValid(opp))
                {
                    // Canvas Y grows downward, so the value is measured up from the bottom edge.
                    // Example: height 200, yRange Min 0 and Span 10 give 20 pixels per unit, and a
                    // value of 5 lands at Y = 200 - 100 = 100.
                    xValue.Y = canvasChart.ActualHeight - yFactor * (opp - yRange.Min);
                    InsertPoint(oppPoints, xValue);
                }
            }

            // The opc points are placed at their own distances, xDistanceList, index for index.
            if (opcList != null)
                for (int i = 0; i < opcList.Count; i++)
                {
                    // Log10 turns a zero distance into negative infinity and a negative one into
                    // NaN, so DataNotValid drops both. xDistanceList must hold at least as many
                    // entries as opcList.
                    var x = Math.Log10(xDistanceList[i]);
                    if (DataNotValid(x))
                        continue;

                    var xValue = new Point();
                    xValue.X = xFactor * (x - xRange.Min);

                    var sp = opcList[i];
                    if (!DataNotValid(sp))
                    {
                        xValue.Y = canvasChart.ActualHeight - yFactor * (sp - yRange.Min);
                        InsertPoint(opcPoints, xValue);
                    }
                }

            // ChartCurve takes Point arrays, so each sorted list is copied in order into an array
            // of the same length.
            var oppPointArr = new Point[oppPoints.Count()];
            var opcPointArr = new Point[opcPoints.Count()];
            var j = 0;
            foreach (var p in oppPoints)
                oppPointArr[j++] = p;
            j = 0;
            foreach (var p in opcPoints)
                opcPointArr[j++] = p;
            // Add the overpressure curve.
            graphDataList.Add(new ChartCurve(Brushes.Blue,
                oppPointArr,
                ChartLineType.PolylineType,
                "Overpressure, psia"
            ));
            // Add the opc spot pressure data.
            graphDataList.Add(new ChartCurve(Brushes.Green,
                opcPointArr,
                ChartLineType.PolylineType,
                "Overpressure, psia"
            ));
        }

        /// <summary>
        /// Inserts a point into the linked list of points sorted from 
        /// lowest to highest X value.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            // Walks from the front to the first point with a strictly larger X and inserts before
            // it, or appends when there is none. Equal X values therefore keep their arrival
            // order, and each insert costs a walk of the list.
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
        /// Joins the points in array order with straight segments, which is why callers sort them
        /// by X first. An empty array adds a polyline that shows nothing.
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
        /// Builds one path of cubic Bezier segments starting at points[0], using control pair i for
        /// segment i. It needs at least one point, and each control array needs at least one entry
        /// fewer than points.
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
        /// Fires on every layout pass. canvasChart's ActualWidth and ActualHeight are only known
        /// after layout, which is why drawing starts here and not in the constructor.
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
                // Set before drawing, so an exception in DrawChart is not retried on later layout
                // passes, and the chart keeps whatever was added before the failure.
                hasDataWired = true;
                DrawChart();
            }
        }

        Range xRange;
        Range yRange;
        void DrawChart()
        {
            if (xDistanceList != null)
            {
                // The range covers xDistanceList too, so the axis spans the opc points as well.
                xRange = new Range(AxialDistanceList).Merge(xDistanceList);
            }
            else
            {
                xRange = new Range(AxialDistanceList);
            }
            // Without opcList, the y range comes from the overpressure values alone.
            if (opcList == null)
            {
                yRange = new Range(oppList);
            }
            else
            {
                yRange = new Range(oppList).Merge(opcList);
            }

            // An invalid range stops drawing before any axis or curve is made.
            if (xRange.NotValid || yRange.NotValid)
                throw new ApplicationException(
                    "Invalid Overpressure distance chart input data. " +
                    "Someone probably updated the piping layout, " +
                    "but didn’t run the model.");

            // The returned log axis replaces xRange, and ConvertToGraphData scales against it.
            // maxSpan uses the merged raw range, because the argument is read before the
            // assignment; for example, a raw Max of 250.7 gives 251.
            xRange = AxisHelper.BuildLogAxis(paneXTicks,
                xRange,
                true, /*forceabsolute*/
                true, /*forcezeroinclusion*/
                0,/*minSpan*/
                (int)(xRange.Max + 1) /*maxSpan*/);
            
            // The y range is also replaced by the one AxisHelper returns, so ConvertToGraphData
            // has to run after both axes are built.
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
                // Bezier types get smooth curves through control points from BezierSpline. Every
                // other type, including the PolylineType curves built here, takes the polyline
                // branch.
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
                            // Shifting by half of the 5-pixel size centres each knot square on its
                            // point.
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
        /// True for NaN and for positive or negative infinity; every finite value, zero included,
        /// passes.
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
        /// Keeps only the index pairs where both values are finite, in their original order, and
        /// throws if the lengths differ. Example: x {1, NaN, 3} with y {4, 5, 6} yields {1, 3} and
        /// {4, 6}.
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

/*
 * Plots liquid vapor pressure at the pool surface against time on a WPF canvas, drawing once when
 * the control is first laid out. The first LayoutUpdated event reaches DrawChart through the
 * WireData guard. DrawChart derives data ranges, has AxisHelper draw the tick panes and return the
 * final axis ranges, and then calls ConvertToGraphData to turn the valid value pairs into one
 * pixel-space curve sorted by x. The range fields and graphDataList pass results from step to
 * step, so the conversion depends on the axes being built first. The finished curves go onto the
 * canvas as polylines or Bezier paths, optionally with knot squares.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    public partial class PSVPChart : Grid
    {
        #region Member Variables

        #endregion

        /// <summary>
        /// Model identifier that decides which series is plotted. Only "lpool" produces a curve
        /// here; any other key leaves yRange unset, so DrawChart fails at its validity check.
        /// </summary>
        public string ModelKey { get; set; }
        /// <summary>
        /// X values, plotted on the time axis. The list must be set before the first layout pass,
        /// because DrawChart reads it then.
        /// </summary>
        public System.Collections.Generic.List<double> AxialDistanceList { get; set; }
        /// <summary>
        /// Pressure values matched by index to AxialDistanceList; unequal counts make
        /// ConvertToGraphData throw ApplicationException.
        /// </summary>
        public System.Collections.Generic.List<double> psurfList { get; set; }

        public string Msg { get; set; }

        public PSVPChart()
        {
            // Creates the named text blocks, panes and canvas, so it has to come before the label
            // assignments.
            InitializeComponent();

            txtXAxis.Text = String.Format("Time. {0}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
            // The pressure unit label is fixed once, from the unit settings current at
            // construction.
            txtYAxis.Text = String.Format("Liquid Vapor Pressure at Pool Surface. {0}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
        }

        /// <summary>
        /// Replaced with a new list on each ConvertToGraphData call; DrawChart then walks it to
        /// draw.
        /// </summary>
        private System.Collections.Generic.List<ChartCurve> graphDataList;
        /// <summary>
        /// DrawChart sets these, and ConvertToGraphData reads them after AxisHelper has replaced
        /// the raw data ranges.
        /// </summary>
        private Range xRange, yRange;

        private void ConvertToGraphData()
        {
            graphDataList = new System.Collections.Generic.List<ChartCurve>();

            int maxCount = AxialDistanceList.Count;

            System.Collections.Generic.LinkedList<System.Windows.Point> pointList = new System.Collections.Generic.LinkedList<System.Windows.Point>();

            // Canvas pixels per data unit on each axis. Example: height 400 over a y span of 8
            // gives 50 pixels per pressure unit.
            double xScaleFactor = canvasChart.ActualWidth / xRange.Span;
            double yScaleFactor = canvasChart.ActualHeight / yRange.Span;

            if (ModelKey == "lpool")
            {
                // The ranges have already been built from both lists before this size comparison.
                if (psurfList.Count != maxCount)
                {
                    throw new System.ApplicationException("Invalid PSVP chart input data. Lists are not the same size!");
                }

                for (int i = 0; i < maxCount; i++)
                {
                    double x1 = AxialDistanceList[i];
                    // A NaN or infinite x drops the whole pair; a finite x still drops out if its
                    // y is not finite.
                    if (!DataNotValid(x1))
                    {
                        System.Windows.Point p = new System.Windows.Point();
                        p.X = xScaleFactor * (x1 - xRange.Min);
                        double y1 = psurfList[i];
                        if (!DataNotValid(y1))
                        {
                            // Flipped because canvas y points down. Example: height 400,
                            // yRange.Min 2, factor 50, y = 6 gives 400 - 200 = 200.
                            p.Y = canvasChart.ActualHeight - yScaleFactor * (y1 - yRange.Min);
                            InsertPoint(pointList, p);
                        }

                        // Shown once any finite x appears, whether or not its pressure value was
                        // kept.
                        psvpLine.Visibility = System.Windows.Visibility.Visible;
                        psvp.Visibility = System.Windows.Visibility.Visible;

                    }
                }

                // Turns the ordered linked list into the array ChartCurve needs; with no valid
                // pairs the array is empty.
                System.Windows.Point[] pointArray = new System.Windows.Point[pointList.Count()];
                int count = 0;
                foreach (var point in pointList)
                {
                    pointArray[count++] = point;
                }

                // The single curve is PolylineType, so DrawChart draws it as straight segments
                // with no knot squares.
                graphDataList.Add(new ChartCurve(System.Windows.Media.Brushes.Blue, pointArray, ChartLineType.PolylineType, "Liquid Vapor Pressure at Pool Surface."));

            }

        }

        #region Graph Processing

        /// <summary>
        /// Inserts p before the first node whose X is strictly greater, or at the tail if none is,
        /// which keeps the list sorted by X. Ties stay in arrival order because an equal X does not
        /// stop the walk. Example: with X 5 and 9 present, p.X 7 lands between them and p.X 5 lands
        /// after the existing 5. Every insert scans from the head.
        /// </summary>
        private void InsertPoint(System.Collections.Generic.LinkedList<System.Windows.Point> link, System.Windows.Point p)
        {

            System.Collections.Generic.LinkedListNode<System.Windows.Point> node = link.First;
            while (true)
            {
                if (node == null)
                {
                    link.AddLast(p);
                    return;
                }

                if (node.Value.X > p.X)
                {
                    link.AddBefore(node, p);
                    return;
                }

                node = node.Next;
            }
        }

        /// <summary>
        /// Draws the points as given, in order, with the default Polyline thickness; they are
        /// expected in canvas pixel coordinates.
        /// </summary>
        private void DrawPolylineChartData(System.Windows.Media.SolidColorBrush color, System.Windows.Point[] points)
        {
            System.Windows.Shapes.Polyline polyline = new System.Windows.Shapes.Polyline();
            for (int i = 0; i < points.Length; i++)
            {
                polyline.Points.Add(points[i]);
            }
            polyline.Stroke = color;
            canvasChart.Children.Add(polyline);
        }

        /// <summary>
        /// For n points, builds n-1 Bezier segments, each ending at the next point and using the
        /// control points at the same index. The first point opens an unclosed figure, so points
        /// must hold at least one entry. The path is stroked 2 pixels wide.
        /// </summary>
        private void DrawBezierChartData(System.Windows.Media.SolidColorBrush color, System.Windows.Point[] points, System.Windows.Point[] firstControlPoints, System.Windows.Point[] secondControlPoints)
        {
            System.Windows.Media.PathSegmentCollection pathCollection = new System.Windows.Media.PathSegmentCollection();
            for (int i = 0; i < points.Length - 1; i++)
            {
                pathCollection.Add(new System.Windows.Media.BezierSegment(firstControlPoints[i], secondControlPoints[i],
                    points[i + 1], true));
            }

            System.Windows.Media.PathFigure pathFigure = new System.Windows.Media.PathFigure(points[0], pathCollection, false);

            System.Windows.Media.PathGeometry pathGeometry = new System.Windows.Media.PathGeometry(new System.Windows.Media.PathFigure[] { pathFigure });

            System.Windows.Shapes.Path path = new System.Windows.Shapes.Path();
            path.Stroke = color;
            path.Data = pathGeometry;
            path.StrokeThickness = 2;
            canvasChart.Children.Add(path);
        }

        #endregion

        #region events

        /// <summary>
        /// Raised after each layout pass, when canvasChart has real ActualWidth and ActualHeight;
        /// WireData restricts the drawing to the first of these.
        /// </summary>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        /// <summary>
        /// False until the first WireData call.
        /// </summary>
        bool hasDataWired = false;

        /// <summary>
        /// The flag is set before drawing. If DrawChart throws, it is not retried on later layout
        /// passes.
        /// </summary>
        private void WireData()
        {
            if (!hasDataWired)
            {
                // Because the flag is already true, layout passes caused by the shapes DrawChart
                // adds do not draw again.
                hasDataWired = true;

                DrawChart();
            }
        }

        private void DrawChart()
        {
            // Range over the raw x data; only the "lpool" branch below gives yRange a value.
            xRange = new Range(AxialDistanceList);

            if (ModelKey == "lpool")
            {
                yRange = new Range(psurfList);
            }

            // Rejects the data before any axis work, so a failure leaves the tick panes untouched.
            if (xRange.NotValid || yRange.NotValid)
            {
                throw new System.ApplicationException(
                    "Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            // Each call draws ticks into its pane and returns the range that axis actually shows,
            // which replaces the data range. The two axes differ in TickInterval and in the first
            // boolean argument.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####", minTickLength: 36, maxTickLength: 72);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10), false, false, "0.#####", minTickLength: 36, maxTickLength: 72);


            // Runs after both axes exist, because its scale factors come from the returned ranges.
            ConvertToGraphData();


            if (graphDataList != null)
            {
                foreach (var ccurve in graphDataList)
                {
                    // A copy is drawn, so control-point generation cannot change the curve's
                    // stored points.
                    System.Windows.Point[] points = new System.Windows.Point[ccurve.Points.Length];
                    ccurve.Points.CopyTo(points, 0);

                    // Bezier and Bezier-with-knots curves are smoothed through BezierSpline
                    // control points; all other types draw straight segments.
                    if (ccurve.ChartLineType == ChartLineType.BezierType || ccurve.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        System.Windows.Point[] firstControlPoints;
                        System.Windows.Point[] secondControlPoints;
                        BezierSpline.GetCurveControlPoints(points, out firstControlPoints, out secondControlPoints);
                        DrawBezierChartData(ccurve.Color, points, firstControlPoints, secondControlPoints);


                        if (ccurve.ChartLineType == ChartLineType.BezierKnotsType)
                        {
                            for (int j = 0; j < points.Length; j++)
                            {
                                System.Windows.Shapes.Rectangle rect = new System.Windows.Shapes.Rectangle();
                                rect.Stroke = ccurve.Color;
                                rect.Fill = ccurve.Color;
                                rect.Height = 5;
                                rect.Width = 5;
                                // Shifting by 2.5 centres the 5-by-5 square on the point.
                                System.Windows.Controls.Canvas.SetLeft(rect, points[j].X - 2.5);
                                System.Windows.Controls.Canvas.SetTop(rect, points[j].Y - 2.5);
                                canvasChart.Children.Add(rect);
                            }
                        }
                    }
                    else
                    {
                        DrawPolylineChartData(ccurve.Color, points);
                        // Knot squares are drawn only for PolylineKnotsType.
                        if (ccurve.ChartLineType == ChartLineType.PolylineKnotsType)
                        {
                            for (int j = 0; j < points.Length; j++)
                            {
                                System.Windows.Shapes.Rectangle rect = new System.Windows.Shapes.Rectangle();
                                rect.Stroke = ccurve.Color;
                                rect.Fill = ccurve.Color;
                                rect.Height = 5;
                                rect.Width = 5;
                                System.Windows.Controls.Canvas.SetLeft(rect, points[j].X - 2.5);
                                System.Windows.Controls.Canvas.SetTop(rect, points[j].Y - 2.5);
                                canvasChart.Children.Add(rect);
                            }
                        }
                    }

                }
            }

        }

        #endregion

        #region utilities

        /// <summary>
        /// Returns true only for NaN and for infinities of either sign.
        /// </summary>
        private static bool DataNotValid(double d)
        {
            if (Double.IsNaN(d)) return true;
            if (Double.IsInfinity(d)) return true;
            return false;
        }

        /// <summary>
        /// Filters two equal-length lists in parallel, keeping index i only when both values are
        /// finite and keeping the order. Unequal counts throw after the output lists are allocated.
        /// Example: x 0, 2, infinity with y NaN, 7, 1 gives x 2 and y 7.
        /// </summary>
        private static void RemoveInvalidData(System.Collections.Generic.List<double> xList, System.Collections.Generic.List<double> yList, out System.Collections.Generic.List<double> newXList, out System.Collections.Generic.List<double> newYList)
        {
            newXList = new System.Collections.Generic.List<double>(xList.Count());
            newYList = new System.Collections.Generic.List<double>(yList.Count());

            int count = xList.Count();

            if (yList.Count() != xList.Count())
            {
                throw new System.ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            }

            for (int i = 0; i < count; i++)
            {
                if (!DataNotValid(xList[i]) && !DataNotValid(yList[i]))
                {
                    newXList.Add(xList[i]);
                    newYList.Add(yList[i]);
                }
            }
        }

        #endregion
    }
}

/*
 * Draws one line chart of overall mass flux against time on a WPF canvas, once, on the first
 * layout pass. Grid_LayoutUpdated calls WireData, which calls DrawChart only the first time.
 * DrawChart builds x and y ranges from the two input lists, lets AxisHelper turn them into tick
 * panes and final axis ranges, and then has ConvertToGraphData map the data into canvas pixels as
 * one sorted curve. The xRange, yRange and graphDataList fields carry state between these steps,
 * so the pixel mapping has to run after the axes are built. Each curve is then drawn as a polyline
 * or a Bezier path, with optional square knot markers.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    public partial class MassLossChart : Grid
    {
        #region Member Variables

        #endregion

        /// <summary>
        /// Model identifier. "lpool" and "hcfp" both plot the mass flux series; any other key
        /// leaves yRange unset, so DrawChart fails.
        /// </summary>
        public string ModelKey { get; set; }
        /// <summary>
        /// X values, paired by index with mfluxPlotList and placed on the time axis; they are read
        /// when the chart first draws, so they must be set before layout.
        /// </summary>
        public System.Collections.Generic.List<double> AxialDistanceList { get; set; }
        /// <summary>
        /// Y values, paired by index with AxialDistanceList; the two lists must have equal counts
        /// or ConvertToGraphData throws.
        /// </summary>
        public System.Collections.Generic.List<double> mfluxPlotList { get; set; }

        public string Msg { get; set; }

        public MassLossChart()
        {
            // InitializeComponent must run first, because it creates the text blocks, panes and
            // canvas used below.
            InitializeComponent();

            // Unit labels are read from the current unit settings once, at construction; a later
            // unit change does not rewrite them here.
            txtXAxis.Text = String.Format("Time. {0}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
            txtYAxis.Text = String.Format("Overall Mass Flux Leaving Pool Surface. {0}/{1}/{2}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS),
                calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH), calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
        }

        /// <summary>
        /// Rebuilt from scratch by ConvertToGraphData and read by DrawChart right after.
        /// </summary>
        private System.Collections.Generic.List<ChartCurve> graphDataList;
        /// <summary>
        /// Set in DrawChart, first from the raw data and then replaced by the ranges AxisHelper
        /// returns; the pixel mapping uses the replaced values.
        /// </summary>
        private Range xRange, yRange;

        private void ConvertToGraphData()
        {
            graphDataList = new System.Collections.Generic.List<ChartCurve>();

            int maxCount = AxialDistanceList.Count;

            System.Collections.Generic.LinkedList<System.Windows.Point> pointList = new System.Collections.Generic.LinkedList<System.Windows.Point>();

            // Pixels per data unit. Example: a canvas 500 wide and an x span of 100 give 5, so x =
            // 20 with xRange.Min 0 lands at p.X = 100.
            double xScaleFactor = canvasChart.ActualWidth / xRange.Span;
            double yScaleFactor = canvasChart.ActualHeight / yRange.Span;

            if (ModelKey == "lpool" || ModelKey == "hcfp")
            {
                // The counts are compared only here, after DrawChart has already built both ranges
                // from these lists.
                if (mfluxPlotList.Count != maxCount)
                {
                    throw new System.ApplicationException("Invalid Mass Loss Flux chart input data. Lists are not the same size!");
                }

                for (int i = 0; i < maxCount; i++)
                {
                    double x1 = AxialDistanceList[i];
                    // A pair with a NaN or infinite x is skipped entirely; a valid x with an
                    // invalid y is also left out of the curve.
                    if (!DataNotValid(x1))
                    {
                        System.Windows.Point p = new System.Windows.Point();
                        p.X = xScaleFactor * (x1 - xRange.Min);
                        double y1 = mfluxPlotList[i];
                        if (!DataNotValid(y1))
                        {
                            // WPF y grows downward, so the value is flipped: height 300,
                            // yRange.Min 0 and span 10 give a factor of 30, and y = 4 maps to 300
                            // - 120 = 180.
                            p.Y = canvasChart.ActualHeight - yScaleFactor * (y1 - yRange.Min);
                            InsertPoint(pointList, p);
                        }

                        // These elements become visible as soon as one valid x is seen, even when
                        // its y is rejected.
                        massLossLine.Visibility = System.Windows.Visibility.Visible;
                        massLoss.Visibility = System.Windows.Visibility.Visible;

                    }
                }

                // Copies the sorted linked list into the array ChartCurve takes; all-invalid input
                // gives an empty array.
                System.Windows.Point[] pointArray = new System.Windows.Point[pointList.Count()];
                int count = 0;
                foreach (var point in pointList)
                {
                    pointArray[count++] = point;
                }

                // Only PolylineType curves are produced here, so DrawChart takes its plain
                // polyline branch without knot markers for this chart.
                graphDataList.Add(new ChartCurve(System.Windows.Media.Brushes.Blue, pointArray, ChartLineType.PolylineType, "Overall Mass Flux Leaving Pool Surface."));

            }

        }

        #region Graph Processing

        /// <summary>
        /// Keeps the list in ascending X by walking from the head to the first node with a larger X
        /// and inserting there. Equal X values go after the existing ones, so input order holds
        /// among ties. Example: with X 10 and 20 in the list, p.X 15 goes between them and p.X 20
        /// goes after the existing 20. Each insert walks the list, so n points can cost on the
        /// order of n squared steps.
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
        /// Adds every point in the given order to one Polyline with the shape's default stroke
        /// thickness; the points must already be in canvas pixels.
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
        /// Joins n points with n-1 cubic Bezier segments, segment i running from points[i] to
        /// points[i+1] with control points at index i. Each control array therefore needs at least
        /// n-1 entries, and points must not be empty because points[0] starts the figure. The
        /// figure is left open and stroked 2 pixels wide.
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
        /// LayoutUpdated fires on every layout pass; WireData lets the draw happen once, after
        /// layout has given canvasChart its ActualWidth and ActualHeight.
        /// </summary>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        /// <summary>
        /// Guard for WireData; once it is true, later layout passes do nothing.
        /// </summary>
        bool hasDataWired = false;

        private void WireData()
        {
            if (!hasDataWired)
            {
                // Set before drawing, so the layout passes caused by adding shapes to the canvas
                // do not start a second draw.
                hasDataWired = true;

                DrawChart();
            }
        }

        private void DrawChart()
        {
            xRange = new Range(AxialDistanceList);

            if (ModelKey == "lpool" || ModelKey == "hcfp")
            {
                yRange = new Range(mfluxPlotList);
            }

            // Checked before the axes are built, so bad data stops the draw before any tick is
            // added.
            if (xRange.NotValid || yRange.NotValid)
            {
                throw new System.ApplicationException(
                    "Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            // BuildAxis fills the tick pane and returns the range that axis shows, and the
            // returned ranges replace the data ranges so the points line up with the ticks. The x
            // and y calls differ in their TickInterval and their first boolean argument.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####", minTickLength: 36, maxTickLength: 72);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10), false, false, "0.#####", minTickLength: 36, maxTickLength: 72);


            // Must follow BuildAxis, because the pixel scaling reads the final xRange and yRange.
            ConvertToGraphData();


            if (graphDataList != null)
            {
                foreach (var ccurve in graphDataList)
                {
                    // Works on a copy, so the control-point step and drawing leave the curve's own
                    // array untouched.
                    System.Windows.Point[] points = new System.Windows.Point[ccurve.Points.Length];
                    ccurve.Points.CopyTo(points, 0);

                    // Bezier types get smoothing control points from BezierSpline before drawing;
                    // every other type is drawn with straight segments.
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
                                // Offset by half of the 5-pixel size, so each square is centred on
                                // its data point.
                                System.Windows.Controls.Canvas.SetLeft(rect, points[j].X - 2.5);
                                System.Windows.Controls.Canvas.SetTop(rect, points[j].Y - 2.5);
                                canvasChart.Children.Add(rect);
                            }
                        }
                    }
                    else
                    {
                        DrawPolylineChartData(ccurve.Color, points);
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
        /// True for NaN and for positive or negative infinity; any finite value, zero included,
        /// counts as valid.
        /// </summary>
        private static bool DataNotValid(double d)
        {
            if (Double.IsNaN(d)) return true;
            if (Double.IsInfinity(d)) return true;
            return false;
        }

        /// <summary>
        /// Keeps the index pairs where both values are finite, in their original order. The output
        /// lists are created before the count check, which throws ApplicationException on unequal
        /// sizes. Example: x 1, NaN, 3 with y 4, 5, infinity gives x 1 and y 4.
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

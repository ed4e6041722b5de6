/*
 * Draws one rate curve against axial distance on a canvas inside a WPF Grid, with axis labels in
 * the current display units. On the first layout pass, DrawChart builds ranges from
 * AxialDistanceList and rateList, has AxisHelper lay out the tick panes and return the adjusted
 * ranges, and then calls ConvertToGraphData. ConvertToGraphData scales each finite pair into
 * canvas pixels, kept sorted by X, to make one blue polyline ChartCurve. DrawChart then renders
 * each curve in graphDataList as a polyline or a Bezier path, with square knots for the knot
 * types. Both lists must be set, and be the same length, before that first pass, because the
 * canvas's actual size at that moment fixes the scale.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    public partial class SourceStrengthChart : Grid
    {
        private System.Collections.Generic.List<ChartCurve> graphDataList;
        private Range xRange;
        private Range yRange;
        /// <summary>
        /// Set by WireData so that drawing happens only once, however many layout passes follow.
        /// </summary>
        private bool hasDataWired;

        public string ModelKey { get; set; }
        public System.Collections.Generic.List<double> AxialDistanceList { get; set; }
        public System.Collections.Generic.List<double> rateList { get; set; }

        public string Msg { get; set; }

        public SourceStrengthChart()
        {
            this.InitializeComponent();
            this.txtXAxis.Text = string.Format("Time. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
            // The rate unit is built as the current velocity unit over the current time unit, and
            // the same text goes on the axis label and on the rate label.
            this.txtYAxis.Text = string.Format("Rate. {0}/{1}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.VELOCITY), ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
            this.rate.Text = string.Format("Rate. {0}/{1}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.VELOCITY), ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
        }

        private void ConvertToGraphData()
        {
            this.graphDataList = new System.Collections.Generic.List<ChartCurve>();

            var numDatapoints = AxialDistanceList.Count;

            var psPointColl = new System.Collections.Generic.LinkedList<System.Windows.Point>();

            // Pixels per data unit. For example, a 400-pixel-wide canvas with an X span of 10
            // gives 40, so an axial distance of 2.5 with Min 0 lands at X = 100.
            var horizRatio = this.canvasChart.ActualWidth / this.xRange.Span;
            var vertRatio = this.canvasChart.ActualHeight / this.yRange.Span;

            // This check runs after the ratios are computed but before any point is made, so
            // mismatched lists throw without adding anything to the canvas.
            if (rateList.Count != numDatapoints)
            {
                throw new System.ApplicationException("Invalid Source Strength chart input data. Lists are not the same size!");
            }

            // Convert to data points (instead of axial distance and rateList),
            // sorted by axial distance.
            for (int index = 0; index < numDatapoints; ++index)
            {
                var axialDist = AxialDistanceList[index];
                if (!DataNotValid(axialDist))
                {
                    var point = new System.Windows.Point();
                    point.X = horizRatio * (axialDist - this.xRange.Min);

                    var rateValue = this.rateList[index];
                    // A pair with a valid distance but a NaN or infinite rate is skipped, yet the
                    // rate line and label below are still made visible.
                    if (!DataNotValid(rateValue))
                    {
                        // Canvas Y grows downward, so the value is flipped. For example, with
                        // height 200, Min 0 and span 50 the ratio is 4, and a rate of 10 gives Y =
                        // 200 - 40 = 160.
                        point.Y = this.canvasChart.ActualHeight - vertRatio * (rateValue - this.yRange.Min);
                        this.InsertPoint(psPointColl, point);
                    }

                    this.rateLine.Visibility = System.Windows.Visibility.Visible;
                    this.rate.Visibility = System.Windows.Visibility.Visible;
                }
            }

            // The sorted linked list is copied into an array because ChartCurve takes a Point
            // array. The curve is tagged PolylineType, so DrawChart draws it as a plain polyline
            // without knots.
            var numElements = psPointColl.Count();
            var tempPointArray = new System.Windows.Point[numElements];
            int jj = 0;
            foreach (var point in psPointColl)
            {
                tempPointArray[jj++] = point;
            }
            graphDataList.Add(new ChartCurve(System.Windows.Media.Brushes.Blue, tempPointArray, ChartLineType.PolylineType, "Rate"));
        }

        /// <summary>
        /// Walks from the head and inserts before the first node whose X is greater, or appends if
        /// none is. Points with equal X therefore keep their input order. For example, inserting X
        /// = 3 into 1, 3, 5 places it between the existing 3 and the 5.
        /// </summary>
        private void InsertPoint(System.Collections.Generic.LinkedList<System.Windows.Point> link, System.Windows.Point p)
        {
            System.Collections.Generic.LinkedListNode<System.Windows.Point> returnedNode;
            for (var node = link.First; ; )
            {
                returnedNode = node;
                if (returnedNode == null)
                {
                    link.AddLast(p);
                    return;
                }
                else if (returnedNode.Value.X > p.X)
                {
                    link.AddBefore(returnedNode, p);
                    return;
                }
                else
                {
                    node = returnedNode.Next;
                }
            }
        }

        private void DrawPolylineChartData(System.Windows.Media.SolidColorBrush color, System.Windows.Point[] points)
        {
            var polyline = new System.Windows.Shapes.Polyline();
            for (int ii = 0; ii < points.Length; ii++)
            {
                polyline.Points.Add(points[ii]);
            }
            polyline.Stroke = color;
            this.canvasChart.Children.Add(polyline);
        }

        private void DrawBezierChartData(System.Windows.Media.SolidColorBrush color, System.Windows.Point[] points, System.Windows.Point[] firstControlPoints, System.Windows.Point[] secondControlPoints)
        {
            var bezierSegments = new System.Windows.Media.PathSegmentCollection();
            // N points give N - 1 segments, and each segment uses the control points at its own
            // index to end at the next point. An empty points array makes points[0] below throw.
            for (int ii = 0; ii < points.Length - 1; ii++)
            {
                bezierSegments.Add(new System.Windows.Media.BezierSegment(firstControlPoints[ii], secondControlPoints[ii], points[ii + 1], true));
            }

            var pathFigure = new System.Windows.Media.PathFigure(points[0], bezierSegments, false);
            var pathGeometry = new System.Windows.Media.PathGeometry(new System.Windows.Media.PathFigure[] { pathFigure });
            var path = new System.Windows.Shapes.Path() { Stroke = color, Data = pathGeometry, StrokeThickness = 2 };
            this.canvasChart.Children.Add(path);
        }

        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            this.WireData();
        }

        private void WireData()
        {
            // LayoutUpdated fires on every layout pass, so this flag limits drawing to the first
            // pass. It is set before DrawChart runs, so an exception thrown there is not retried
            // on later passes.
            if (!this.hasDataWired)
            {
                this.hasDataWired = true;
                this.DrawChart();
            }
        }

        private void DrawChart()
        {
            // Setup range.
            this.xRange = new Range(this.AxialDistanceList);
            this.yRange = new Range(this.rateList);

            // If either Range reports NotValid, the method throws before any tick or curve is
            // drawn. Because WireData has already set its flag, no later layout pass retries.
            if (this.xRange.NotValid || this.yRange.NotValid)
            {
                throw new System.ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            // The ranges returned here replace the raw data ranges, and they are the ones
            // ConvertToGraphData scales against, so the ticks and the points share one scale.
            this.xRange = AxisHelper.BuildAxis(this.paneXTicks, this.xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36, 72);
            this.yRange = AxisHelper.BuildAxis(this.paneYTicks, this.yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);

            // Convert raw data to graph data.
            this.ConvertToGraphData();

            if (this.graphDataList == null)
            {
                return;
            }

            // Render graph data.
            foreach (var chartCurve in this.graphDataList)
            {
                // The curve's points are copied, and the copy is what goes to control-point
                // calculation and drawing.
                var points = new System.Windows.Point[chartCurve.Points.Length];
                chartCurve.Points.CopyTo(points, 0);
                if (chartCurve.ChartLineType == ChartLineType.BezierType || chartCurve.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    System.Windows.Point[] firstControlPoints;
                    System.Windows.Point[] secondControlPoints;

                    BezierSpline.GetCurveControlPoints(points, out firstControlPoints, out secondControlPoints);
                    this.DrawBezierChartData(chartCurve.Color, points, firstControlPoints, secondControlPoints);

                    if (chartCurve.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        for (int ii = 0; ii < points.Length; ii++)
                        {
                            var knot = new System.Windows.Shapes.Rectangle() { Stroke = chartCurve.Color, Fill = chartCurve.Color, Height = 5, Width = 5 };
                            // Shifting by half of the 5-pixel size centres each square knot on its
                            // data point.
                            System.Windows.Controls.Canvas.SetLeft(knot, points[ii].X - 2.5);
                            System.Windows.Controls.Canvas.SetTop(knot, points[ii].Y - 2.5);
                            this.canvasChart.Children.Add(knot);
                        }
                    }
                }
                else
                {
                    this.DrawPolylineChartData(chartCurve.Color, points);

                    if (chartCurve.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        for (int ii = 0; ii < points.Length; ii++)
                        {
                            var knot = new System.Windows.Shapes.Rectangle() { Stroke = chartCurve.Color, Fill = chartCurve.Color, Height = 5, Width = 5 };
                            System.Windows.Controls.Canvas.SetLeft(knot, points[ii].X - 2.5);
                            System.Windows.Controls.Canvas.SetTop(knot, points[ii].Y - 2.5);
                            this.canvasChart.Children.Add(knot);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for NaN and for positive or negative infinity, so only finite values get
        /// plotted.
        /// </summary>
        private static bool DataNotValid(double d)
        {
            if (System.Double.IsNaN(d))
            {
                return true;
            }

            if (System.Double.IsInfinity(d))
            {
                return true;
            }

            return false;
        }

        private static void RemoveInvalidData(System.Collections.Generic.List<double> xList, System.Collections.Generic.List<double> yList, out System.Collections.Generic.List<double> newXList, out System.Collections.Generic.List<double> newYList)
        {
            // Capacity is reserved before the length check, so mismatched input still allocates
            // both lists before it throws.
            newXList = new System.Collections.Generic.List<double>(xList.Count());
            newYList = new System.Collections.Generic.List<double>(yList.Count());

            var num = xList.Count();
            if (yList.Count() != xList.Count)
            {
                throw new System.ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            }

            for (int index = 0; index < num; ++index)
            {
                // A pair is kept only when both of its values are finite, and kept pairs stay in
                // their original order. For example, x = [1, NaN, 3] with y = [4, 5, 6] gives [1,
                // 3] and [4, 6].
                if (!DataNotValid(xList[index]) && !DataNotValid(yList[index]))
                {
                    newXList.Add(xList[index]);
                    newYList.Add(yList[index]);
                }
            }
        }
    }
}

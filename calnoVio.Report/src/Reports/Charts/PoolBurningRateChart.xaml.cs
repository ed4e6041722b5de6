/*
 * Draws a single-curve WPF line chart of mdotList against AxialDistanceList, whose values sit on a
 * time axis. The first LayoutUpdated event triggers DrawChart once. DrawChart builds the axis
 * ranges and tick panes, calls ConvertToGraphData to map each valid pair to canvas pixels in
 * X-sorted order, and adds the resulting Polyline to canvasChart. Only the "hcfp" key sets the y
 * caption and produces a curve, and both lists must be set before the first layout pass.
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
    /// Interaction logic for PoolBurningRateChart.xaml
    /// </summary>
    public partial class PoolBurningRateChart : Grid
    {
        #region private fields

        /// <summary>
        /// Holds the curve that ConvertToGraphData builds in canvas pixels, for the draw loop in
        /// DrawChart.
        /// </summary>
        private List<ChartCurve> graphDataList;

        /// <summary>
        /// Replaced in DrawChart by the Range that AxisHelper.BuildAxis returns, so the pixel
        /// mapping follows the axis built on the tick pane.
        /// </summary>
        private Range xRange;
        private Range yRange;

        #endregion private fields

        #region properties

        public string ModelKey { get; set; }

        /// <summary>
        /// Read as the time values for the x axis. mdotList must match its count and line up with
        /// it index for index.
        /// </summary>
        public List<Double> AxialDistanceList { get; set; }

        public List<Double> mdotList { get; set; }

        public string Msg { get; set; }

        /// <summary>
        /// Set before DrawChart runs and never cleared in this class, so a draw that throws is not
        /// retried.
        /// </summary>
        private bool hasDataWired;
        #endregion properties

        #region constructors
        public PoolBurningRateChart(string model)
        {
            InitializeComponent();

            this.ModelKey = model;

            // The x caption is set for every key; the y caption and the text of the mdot element
            // are set only for "hcfp".
            this.txtXAxis.Text = $"Time. {UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME)}";
            //Load units from UnitSetup
            if (this.ModelKey == "hcfp")
            {
                //Y axis label change:                
                this.txtYAxis.Text = $"Overall Pool Mass Loss Rate. {UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS)}/{UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME)}";
                this.mdot.Text = $"Overall Pool Mass Loss Rate. {UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS)}/{UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME)}";
            }
        }
        #endregion constructors

        #region private methods
        
        /// <summary>
        /// Maps each (time, rate) pair to pixels. X = xSlope × (time − xRange.Min) and Y = height −
        /// ySlope × (rate − yRange.Min), with Y flipped because canvas Y grows downward. Example: a
        /// width of 300 over a span of 60 gives xSlope 5, so time 30 with Min 0 lands at X = 150.
        /// </summary>
        private void ConvertToGraphData()
        {
            this.graphDataList = new List<ChartCurve>();

            int timeSize = AxialDistanceList.Count;
            var mdotlink = new LinkedList<Point>();

            // Pixels per data unit, read from the canvas size at the moment DrawChart runs.
            double xSlope = canvasChart.ActualWidth / xRange.Span;
            double ySlope = canvasChart.ActualHeight / yRange.Span;

            // For any key other than "hcfp", yRange is never assigned in DrawChart, and no curve
            // is produced.
            if (ModelKey == "hcfp")
            {
                // Checked up front, so a count mismatch throws before any point is built.
                if (mdotList.Count != timeSize)
                    throw new ApplicationException("Invalid Pool Burning Rate level chart input data. Lists are not the same size!");
                for (int k = 0; k < timeSize; k++)
                {
                    var time = AxialDistanceList[k];
                    // An invalid time skips the whole index. An invalid rate at a valid time drops
                    // only that point, so the line joins its neighbours across the gap.
                    if (!DataNotValid(time))
                    {
                        var point = new Point();                        
                        point.X = xSlope * (time - xRange.Min);

                        var mdotRate = mdotList[k];
                        if (!DataNotValid(mdotRate))
                        {
                            point.Y = canvasChart.ActualHeight - ySlope * (mdotRate - yRange.Min);
                            InsertPoint(mdotlink, point);
                        }
                        // Shown whenever any index has a valid time, even if every rate is
                        // invalid.
                        this.mdotLine.Visibility = Visibility.Visible;
                        this.mdot.Visibility = Visibility.Visible;
                    }
                }

                // The linked list is already sorted by X, so the array holds the points in
                // left-to-right order.
                var mdotPoints = new Point[mdotlink.Count()];
                int j = 0;
                foreach (var point in mdotlink)
                {
                    mdotPoints[j++] = point;
                }

                graphDataList.Add(new ChartCurve(Brushes.Blue, mdotPoints, ChartLineType.PolylineType, "Overall Pool Mass Loss Rate."));
            }
        }

        /// <summary>
        /// Inserts before the first node with a strictly greater X, which keeps the list sorted by
        /// X while equal X values keep their arrival order. Example: with X values 1 and 3,
        /// inserting 2 gives 1, 2, 3, and inserting another 3 places it after the existing 3. Each
        /// insert walks the list, so n points cost O(n²) comparisons.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            var node = link.First;
            while(true)
            {
                // The walk reached the end without finding a greater X, or the list was empty, so
                // the point goes last.
                if (node == null)
                {
                    link.AddLast(p);
                    break;
                }
                else if (node.Value.X > p.X)
                {
                    link.AddBefore(node, p);
                    break;
                }
                node = node.Next;
            }
        }

        /// <summary>
        /// Adds one default-thickness Polyline with the given stroke to canvasChart.
        /// </summary>
        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            Polyline chartData = new Polyline();
            for (int i = 0; i < points.Length; i++)
            {
                chartData.Points.Add(points[i]);
            }

            chartData.Stroke = color;

            canvasChart.Children.Add(chartData);
        }

        /// <summary>
        /// n points give n − 1 cubic segments, and segment i ends at points[i + 1] using the i-th
        /// control points. Both control arrays therefore need at least n − 1 entries, and an empty
        /// points array throws at points[0].
        /// </summary>
        private void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            var pathSegmentCollection = new PathSegmentCollection();
            for (int i = 0; i < points.Length - 1; i++)
            {
                pathSegmentCollection.Add(new BezierSegment
                    (
                    firstControlPoints[i], secondControlPoints[i], points[i + 1], true /* IsStroked */
                    ));
            }
            PathFigure pathFigure = new PathFigure(points[0], pathSegmentCollection, false /* IsClosed */);
            PathGeometry pathGeometry = new PathGeometry();
            pathGeometry.Figures.Add(pathFigure);
            Path chartData = new Path { Stroke = color, Data = pathGeometry, StrokeThickness = 2 };

            this.canvasChart.Children.Add(chartData);
        }
        #endregion private methods

        #region private event handlers

        /// <summary>
        /// Runs after every layout pass; WireData limits drawing to the first one.
        /// </summary>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        private void WireData()
        {
            if (hasDataWired == false)
            {
                hasDataWired = true;
                DrawChart();
            }
        }

        /// <summary>
        /// Ranges must exist before BuildAxis runs. ConvertToGraphData needs the ranges that
        /// BuildAxis returns, and it also needs the canvas size.
        /// </summary>
        private void DrawChart()
        {
            #region ranges and range labels
            this.xRange = new Range(this.AxialDistanceList);
            if (ModelKey == "hcfp")
            {
                this.yRange = new Range(this.mdotList);
            }

            if (this.xRange.NotValid || this.yRange.NotValid)
                throw new ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
                      
            xRange = AxisHelper.BuildAxis(this.paneXTicks, this.xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36, 72);
            yRange = AxisHelper.BuildAxis(this.paneYTicks, this.yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);

            #endregion ranges and range labels

            this.ConvertToGraphData();

            #region draw curves

            if (this.graphDataList == null) return;

            foreach (var chartData in this.graphDataList)
            {
                // Copies the points so the spline and drawing code work on their own array.
                var x = new Point[chartData.Points.Length];
                chartData.Points.CopyTo(x, 0);

                if (chartData.ChartLineType == ChartLineType.BezierType || chartData.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] firstControlPoints;
                    Point[] secondControlPoints;

                    // Bezier types get smoothing control points from BezierSpline.
                    // ConvertToGraphData here builds only PolylineType curves, so those take the
                    // else branch.
                    BezierSpline.GetCurveControlPoints(x, out firstControlPoints, out secondControlPoints);

                    DrawBezierChartData(chartData.Color, x, firstControlPoints, secondControlPoints);

                    if (chartData.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        //draw knots data
                        for (int i = 0; i < x.Length; i++)
                        {
                            // Each knot is a 5×5 square shifted by half its size (2.5) so it is
                            // centered on the point. A point at (150, 80) covers (147.5, 77.5) to
                            // (152.5, 82.5).
                            Rectangle rect = new Rectangle { Stroke = chartData.Color, Fill = chartData.Color, Height = 5, Width = 5 };
                            Canvas.SetLeft(rect, x[i].X - 2.5);
                            Canvas.SetTop(rect, x[i].Y - 2.5);
                            this.canvasChart.Children.Add(rect);
                        }
                    }
                }
                else
                {
                    DrawPolylineChartData(chartData.Color, x);

                    if (chartData.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        //draw knots data
                        for (int i = 0; i < x.Length; i++)
                        {
                            // The same centered markers, added after the polyline so they draw
                            // over it.
                            Rectangle rect = new Rectangle { Stroke = chartData.Color, Fill = chartData.Color, Height = 5, Width = 5 };
                            Canvas.SetLeft(rect, x[i].X - 2.5);
                            Canvas.SetTop(rect, x[i].Y - 2.5);
                            this.canvasChart.Children.Add(rect);
                        }
                    }
                }
            }

            #endregion draw curves
        }
        #endregion private event handlers

        #region private methods

        /// <summary>
        /// Treats NaN and both infinities as invalid; every finite value, including zero and
        /// negatives, is valid.
        /// </summary>
        private static Boolean DataNotValid(Double d)
        {
            if (Double.IsNaN(d)) return true;
            if (Double.IsInfinity(d)) return true;

            return false;
        }

        /// <summary>
        /// Removes invalid data if there's any. 
        /// Invalid data are Inifinity and NaN.
        /// </summary>
        /// <param name="xList">X Axis data values</param>
        /// <param name="yList">Y Axis data values</param>
        /// <param name="newXList">Cleaned data that have same number of items as parameter xList</param>
        /// <param name="newYList">Cleaned data that have same number of items as parameter ylList</param>
        private static void RemoveInvalidData(List<Double> xList, List<Double> yList,
            out List<Double> newXList, out List<Double> newYList)
        {
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());

            int xSize = xList.Count();
            int ySize = yList.Count();

            // Compared before the loop, which indexes yList using xList's bounds.
            if (ySize != xList.Count()) throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");

            for (int i = 0; i < xSize; i++)
            {
                // A pair is kept only if both values are finite, which keeps the outputs aligned.
                // Example: x = [0, 5, ∞] and y = [NaN, 2, 1] keep just (5, 2).
                if (!DataNotValid((Double)xList[i]) && !DataNotValid((Double)yList[i]))
                {
                    newXList.Add(xList[i]);
                    newYList.Add(yList[i]);
                }
            }
        }

        #endregion private methods
    }
}

/*
 * Draws a WPF line chart of two curves, APDList and SPDList, against a shared x axis taken from
 * AxialDistanceList. Nothing is drawn until a LayoutUpdated event arrives while canvasChart has a
 * positive size. DrawChart then runs once: it builds the axis ranges and tick panes, calls
 * ConvertToGraphData to map data values to canvas pixels, and adds one Polyline per curve to
 * canvasChart. The lists and ModelKey must be set before that first sized layout pass, because
 * hasDataWired stops any later redraw.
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
    /// Interaction logic for DPRChart.xaml
    /// </summary>
    public partial class DPRChart : Grid
    {
        #region private fields

        /// <summary>
        /// Curves built by ConvertToGraphData in canvas pixel coordinates. DrawChart reads them
        /// right after they are built, and each curve's ChartLineType decides how it is drawn.
        /// </summary>
        private List<ChartCurve> graphDataList;

        /// <summary>
        /// Set from AxialDistanceList in DrawChart and then replaced by the Range that
        /// AxisHelper.BuildAxis returns. The pixel mapping in ConvertToGraphData therefore uses the
        /// built axis range, not the raw data extent.
        /// </summary>
        private Range xRange;
        /// <summary>
        /// Built from APDList with SPDList merged in, so both curves are scaled against this one
        /// range.
        /// </summary>
        private Range yRange;

        #endregion private fields

        #region properties

        /// <summary>
        /// Compared as an exact, case-sensitive string in three places. Changing it after
        /// construction changes which curves are built, but not the axis captions the constructor
        /// already set.
        /// </summary>
        public string ModelKey { get; set; }

        /// <summary>
        /// X values shared by both curves. APDList and SPDList must have the same count and line up
        /// with it index for index, or ConvertToGraphData throws.
        /// </summary>
        public List<Double> AxialDistanceList { get; set; }

        public List<Double> APDList { get; set; }

        public List<Double> SPDList { get; set; }

        public string Msg { get; set; }

        /// <summary>
        /// Set when the first draw starts and never cleared in this class, so the chart is drawn at
        /// most once per instance.
        /// </summary>
        private bool hasDataWired;
        #endregion properties

        #region constructors
        /// <summary>
        /// The model key picks the axis captions here and decides later which curves are built. A
        /// key other than "lpool" or "hcfp" leaves the captions empty, and DrawChart then reads a
        /// yRange that was never assigned.
        /// </summary>
        public DPRChart(string model)
        {
            InitializeComponent();

            this.ModelKey = model;

            //Load units from UnitSetup
            if (this.ModelKey == "lpool")
            {
                //Y axis label change:                
                this.txtXAxis.Text = $"Radius. {UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";
                this.txtYAxis.Text = $"Average Pool Depth. {UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";

            }
            else if(this.ModelKey == "hcfp")
            {
                //Y axis label change:
                this.txtXAxis.Text = $"Pool Diameter. {UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";                
                this.txtYAxis.Text = $"Average Pool Depth. {UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";                
            }
        }
        #endregion constructors

        #region private methods
        
        /// <summary>
        /// Maps each data pair to canvas pixels. X grows left to right from xRange.Min, and Y is
        /// flipped because canvas Y grows downward. Example with a 400×200 canvas, xRange Min 0
        /// Span 10 and yRange Min 0 Span 5: distance 2.5 and depth 1 give X = 40 × 2.5 = 100 and Y
        /// = 200 − 40 × 1 = 160. It must run after DrawChart has set both ranges.
        /// </summary>
        private void ConvertToGraphData()
        {
            this.graphDataList = new List<ChartCurve>();

            int timeSize = AxialDistanceList.Count;
            var APDlink = new LinkedList<Point>();
            var SPDlink = new LinkedList<Point>();            

            // Pixels per data unit. The canvas sizes are positive here because WireData returns
            // early otherwise.
            double xSlope = canvasChart.ActualWidth / xRange.Span;
            double ySlope = canvasChart.ActualHeight / yRange.Span;

            if (ModelKey == "lpool" || ModelKey == "hcfp")
            {
                // Checked before the loop, so a count mismatch throws before any point is built.
                if (APDList.Count != timeSize || SPDList.Count != timeSize)                
                    throw new ApplicationException("Invalid Depth vs Pool Radius chart input data. Lists are not the same size!");
                for (int k = 0; k < timeSize; k++)
                {
                    var dist = AxialDistanceList[k];
                    // A NaN or infinite distance skips this index for both curves, and the
                    // visibility of the line elements is not touched for it.
                    if (!DataNotValid(dist))
                    {
                        var apdPt = new Point();
                        var spdPt = new Point();
                        // Both curves share this index's X. Point is a struct, so each linked list
                        // receives its own copy.
                        apdPt.X = spdPt.X = xSlope * (dist - xRange.Min);

                        var APDlevel = APDList[k];
                        // An invalid depth drops only this curve's point, so its polyline joins
                        // the neighbouring points directly across the gap.
                        if (!DataNotValid(APDlevel))
                        {
                            apdPt.Y = canvasChart.ActualHeight - ySlope * (APDlevel - yRange.Min);
                            InsertPoint(APDlink, apdPt);
                        }
                        // Made visible for every index with a valid distance, even when the depth
                        // there is invalid. The elements therefore appear as soon as one distance
                        // is valid.
                        this.APDLine.Visibility = Visibility.Visible;
                        this.APD.Visibility = Visibility.Visible;                        

                        var SPDlevel = SPDList[k];
                        if (!DataNotValid(SPDlevel))
                        {
                            spdPt.Y = canvasChart.ActualHeight - ySlope * (SPDlevel - yRange.Min);
                            InsertPoint(SPDlink, spdPt);
                        }
                        this.SPDLine.Visibility = Visibility.Visible;
                        this.SPD.Visibility = Visibility.Visible;                        
                    }
                }

                // Copies the linked points into arrays in list order. That is index order, because
                // InsertPoint in this class always appends.
                var APDPoints = new Point[APDlink.Count()];
                var SPDPoints = new Point[SPDlink.Count()];
                int j = 0;
                foreach (var point in APDlink)
                {
                    APDPoints[j++] = point;
                }

                int p = 0;
                foreach (var point in SPDlink)
                {
                    SPDPoints[p++] = point;
                }
                // Both curves use PolylineType, so DrawChart draws them as plain polylines without
                // knot markers.
                graphDataList.Add(new ChartCurve(Brushes.Blue, APDPoints, ChartLineType.PolylineType, "Average Pool Depth."));

                graphDataList.Add(new ChartCurve(Brushes.Green, SPDPoints, ChartLineType.PolylineType, "Soil Percolation Depth."));
            }
        }

        /// <summary>
        /// Appends without sorting, so each polyline follows the order of AxialDistanceList rather
        /// than increasing X.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            link.AddLast(p);
        }

        /// <summary>
        /// Adds one Polyline with the given stroke and the default thickness. An empty array gives
        /// a Polyline with no points.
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
        /// Builds one open path of n − 1 cubic segments for n points. Segment i runs from points[i]
        /// to points[i + 1] using the i-th entry of each control array, so each array needs at
        /// least n − 1 entries. An empty points array throws at points[0].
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
        /// LayoutUpdated fires after every layout pass, so this runs often; WireData turns those
        /// calls into a single draw.
        /// </summary>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        private void WireData()
        {
            // Skips passes before the canvas has a real size, since ConvertToGraphData divides the
            // canvas size by the axis span to get its slopes. A later layout pass then tries
            // again.
            if (canvasChart.ActualWidth <= 0 || canvasChart.ActualHeight <= 0) return;
            if (hasDataWired == false)
            {
                // The flag is set before drawing, so an exception thrown inside DrawChart does not
                // cause a retry on the next layout pass.
                hasDataWired = true;
                DrawChart();
            }
        }

        /// <summary>
        /// The order of steps matters. Ranges come first, then the tick panes via BuildAxis. The
        /// pixel conversion follows, because it depends on both the returned ranges and the canvas
        /// size. Drawing comes last.
        /// </summary>
        private void DrawChart()
        {
            #region ranges and range labels
            this.xRange = new Range(this.AxialDistanceList);
            if (ModelKey == "lpool" || ModelKey == "hcfp")
            {
                this.yRange = new Range(this.APDList).Merge(this.SPDList);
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
                // Works on a copy of the curve's points, so the spline and drawing code cannot
                // change the array stored in the ChartCurve.
                var x = new Point[chartData.Points.Length];
                chartData.Points.CopyTo(x, 0);

                if (chartData.ChartLineType == ChartLineType.BezierType || chartData.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] firstControlPoints;
                    Point[] secondControlPoints;

                    // Bezier types are smoothed through the points, using control points from
                    // BezierSpline that are fed to DrawBezierChartData.
                    BezierSpline.GetCurveControlPoints(x, out firstControlPoints, out secondControlPoints);

                    DrawBezierChartData(chartData.Color, x, firstControlPoints, secondControlPoints);

                    if (chartData.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        //draw knots data
                        for (int i = 0; i < x.Length; i++)
                        {
                            // Each knot marker is a 5×5 square. Offsetting Left and Top by half
                            // its size (2.5) centers it on the data point, so a point at (100,
                            // 160) gets a square from (97.5, 157.5) to (102.5, 162.5).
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
                            // The same centered 5×5 markers, added after the polyline so they draw
                            // on top of it.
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
        /// True for NaN and for positive or negative infinity. Zero, negatives and every other
        /// finite value count as valid.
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

            // Checked before the loop, which indexes yList using xList's bounds.
            if (ySize != xList.Count()) throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");

            for (int i = 0; i < xSize; i++)
            {
                // A pair is kept only when both values are finite, so the outputs stay aligned
                // index for index. Example: x = [1, NaN, 3] and y = [2, 4, ∞] give [1] and [2].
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

/*
 * Draws a bubble point temperature curve against axial distance on canvasChart, and only for the
 * "hcfp" model key. AxialDistanceList and bubList must be set before the first LayoutUpdated,
 * which is when drawing happens, once the canvas has its real size. DrawChart builds both axes
 * from the data ranges, and ConvertToGraphData maps each valid pair to canvas pixels kept in
 * ascending X order. Each resulting curve is then drawn as a polyline or Bezier path, with
 * optional knot squares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using calnoVio.ScObj;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Interaction logic for BubPointTempChart.xaml
    /// </summary>
    public partial class BubPointTempChart : Grid
    {
        /// <summary>
        /// Screen-space curves built by ConvertToGraphData; null until DrawChart runs.
        /// </summary>
        private List<ChartCurve> graphDataList;
        /// <summary>
        /// Axis ranges as returned by AxisHelper.BuildAxis; ConvertToGraphData scales points
        /// against these rather than the raw data ranges.
        /// </summary>
        private Range xRange;
        private Range yRange;
        /// <summary>
        /// Only the value "hcfp" sets the axis captions and produces a curve.
        /// </summary>
        public string ModelKey { get; set; }
        public List<double> AxialDistanceList { get; set; }
        /// <summary>
        /// Bubble point temperatures, matched by index to AxialDistanceList.
        /// </summary>
        public List<double> bubList { get; set; }
        public string Msg { get; set; }
        /// <summary>
        /// Set on the first layout pass so the chart is drawn at most once.
        /// </summary>
        private bool hasDataWired;

        public BubPointTempChart(string model)
        {
            InitializeComponent();
            ModelKey = model;
            if (ModelKey == "hcfp")
            {
                txtYAxis.Text = $"Temperature. {UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP)}";
                txtXAxis.Text = $"MASS LOST TO AIR. {UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS)}";

                bub.Text = "Bubble Point";
            }
        }

        private void ConvertToGraphData()
        {
            graphDataList = new List<ChartCurve>();

            int dataPointCount = AxialDistanceList.Count;

            var sortedPoints = new System.Collections.Generic.LinkedList<System.Windows.Point>();
            // The scales map data units to pixels. With ActualWidth 400 and an x range of 0 to
            // 200, xScale is 2, so an axial distance of 50 lands at X = 2 × (50 − 0) = 100.
            double xScale = canvasChart.ActualWidth / xRange.Span;
            double yScale = canvasChart.ActualHeight / yRange.Span;

            //Bub Point 
            if (ModelKey == "hcfp")
            {
                // Pairs are matched by index, so both lists must have the same length.
                if (bubList.Count != dataPointCount)
                    throw new ApplicationException("Invalid Bubble Point Temperature level chart input data. Lists are not the same size!");

                for (int i = 0; i < dataPointCount; i++)
                {
                    double axialDist = AxialDistanceList[i];

                    // A NaN or infinite distance drops the whole pair.
                    if (DataNotValid(axialDist)) continue;

                    var point = new System.Windows.Point();

                    //X
                    point.X = xScale * (axialDist - xRange.Min);

                    double bubTemp = bubList[i];
                    // Y is flipped because canvas Y grows downward. With ActualHeight 300 and a y
                    // range of 100 to 250, yScale is 2, and a temperature of 175 gives Y = 300 − 2
                    // × 75 = 150. An invalid temperature skips only this point.
                    if (!DataNotValid(bubTemp))
                    {
                        //Y
                        point.Y = canvasChart.ActualHeight - yScale * (bubTemp - yRange.Min);
                        this.InsertPoint(sortedPoints, point);
                    }
                    // The legend line and caption become visible once any distance is valid, even
                    // if its temperature is not.
                    this.bubLine.Visibility = Visibility.Visible;
                    this.bub.Visibility = Visibility.Visible;
                }

                // The sorted list is copied into an array for ChartCurve; PolylineType draws it as
                // a plain line without knot squares.
                var points3 = new Point[sortedPoints.Count()];
                int ptIdx = 0;
                foreach (var p in sortedPoints)
                    points3[ptIdx++] = p;
                graphDataList.Add(new ChartCurve(Brushes.Blue, points3, ChartLineType.PolylineType, "Temperature."));
            }

        }

        /// <summary>
        /// Walks to the first node with a larger X and inserts before it, or appends at the end.
        /// Inserting X = 3 into 1, 5 gives 1, 3, 5. An X already present goes after the existing
        /// ones, so points with equal X keep their input order. Each insert walks the list, so n
        /// points cost up to about n²/2 steps.
        /// </summary>
        private void InsertPoint(System.Collections.Generic.LinkedList<Point> link, Point p)
        {
            var node = link.First;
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

        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            Polyline polyline = new Polyline();
            for (int pointIndex = 0; pointIndex < points.Length; pointIndex++)
            {
                polyline.Points.Add(points[pointIndex]);
            }

            polyline.Stroke = color;
            canvasChart.Children.Add(polyline);

        }

        /// <summary>
        /// Each of the n − 1 segments runs from points[i] to points[i + 1] using the control points
        /// at index i, so points must not be empty. The figure is left open.
        /// </summary>
        private void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection pathSegmentCollection = new PathSegmentCollection();

            for (int i = 0; i < points.Length - 1; i++)
            {
                pathSegmentCollection.Add(new BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true));

            }

            PathFigure figure = new PathFigure(points[0], pathSegmentCollection, false);

            var geo = new PathGeometry(new[] { figure });
            Path myBezierPath = new Path() { Stroke = color, Data = geo, StrokeThickness = 2 };

            canvasChart.Children.Add(myBezierPath);
        }

        /// <summary>
        /// LayoutUpdated fires on every layout pass, including passes caused by adding shapes to
        /// the canvas; WireData turns that into a single draw.
        /// </summary>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            this.WireData();
        }

        private void WireData()
        {
            if (!this.hasDataWired)
            {
                // Setting the flag before drawing keeps passes triggered during DrawChart from
                // re-entering; a DrawChart that throws is not retried.
                this.hasDataWired = true;
                this.DrawChart();
            }
        }

        private void DrawChart()
        {
            xRange = new Range(AxialDistanceList);

            //Bub Point Temperature
            if (ModelKey == "hcfp")
            {
                yRange = new Range(bubList);
            }
            if (yRange == null) return;

            // Empty or all-invalid data makes a range unusable and stops the build; for a key
            // other than "hcfp" yRange is never assigned and nothing is drawn.
            if (xRange.NotValid || yRange.NotValid)
                throw new ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");

            // Each axis uses its own tick settings, and the adjusted ranges returned here replace
            // the data ranges used by ConvertToGraphData.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36, 72);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);

            ConvertToGraphData();

            if (graphDataList == null) return;
            foreach (ChartCurve chart in graphDataList)
            {
                // Drawing works on a copy so chart.Points stays as built.
                var chartPointsCopy = new Point[chart.Points.Length];
                chart.Points.CopyTo(chartPointsCopy, 0);
                // Bezier types get their control points from BezierSpline. Both knot types add a 5
                // by 5 square centred on each point, shifted by half its size, 2.5.
                if (chart.ChartLineType == ChartLineType.BezierType || chart.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] firstControlPoints, secondControlPoints;
                    BezierSpline.GetCurveControlPoints(chartPointsCopy, out firstControlPoints, out secondControlPoints);
                    DrawBezierChartData(chart.Color, chartPointsCopy, firstControlPoints, secondControlPoints);
                    if (chart.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        for (int i = 0; i < chartPointsCopy.Length; i++)
                        {
                            Rectangle rect = new Rectangle { Stroke = chart.Color, Fill = chart.Color, Height = 5, Width = 5 };
                            Canvas.SetLeft(rect, chartPointsCopy[i].X - 2.5);
                            Canvas.SetTop(rect, chartPointsCopy[i].Y - 2.5);
                            canvasChart.Children.Add(rect);
                        }
                    }
                }
                else
                {
                    DrawPolylineChartData(chart.Color, chartPointsCopy);
                    if (chart.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        for (int i = 0; i < chartPointsCopy.Length; i++)
                        {
                            Rectangle rect = new Rectangle { Stroke = chart.Color, Fill = chart.Color, Height = 5, Width = 5 };
                            Canvas.SetLeft(rect, chartPointsCopy[i].X - 2.5);
                            Canvas.SetTop(rect, chartPointsCopy[i].Y - 2.5);
                            canvasChart.Children.Add(rect);
                        }
                    }
                }


            }
        }

        private static bool DataNotValid(double d)
        {
            // NaN and positive or negative infinity count as invalid; every finite value is valid.
            if (System.Double.IsNaN(d))
                return true;

            if (System.Double.IsInfinity(d))
                return true;

            return false;
        }
        /// <summary>
        /// Keeps only pairs in which both values are valid: x 1, NaN, 3 with y 4, 5, ∞ gives x 1
        /// and y 4. Lists of unequal length throw before any filtering.
        /// </summary>
        private static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList, out List<double> newYList)
        {
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());

            var xCount = xList.Count();
            if (yList.Count() != xList.Count)
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            for (int i = 0; i < xCount; i++)
            {
                if (!DataNotValid(xList[i]) && !DataNotValid(yList[i]))
                {
                    newXList.Add(xList[i]);
                    newYList.Add(yList[i]);
                }
            }

        }
    }
}

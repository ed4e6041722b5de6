using calnoVio.Databanks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Interaction logic for ExitPressureVsBackpressureChart.xaml
    /// </summary>
    public partial class ExitPressureVsBackpressureChart : Grid
    {
        /// <summary>
        /// Only "iflow" gets axis labels and data conversion. Any other key leaves yRange unset, so
        /// DrawChart fails with a null reference when it checks yRange.
        /// </summary>
        public string ModelKey { get; set; }
        public List<double> XList { get; set; }
        public List<double> YList { get; set; }
        public string Msg { get; set; }

        private List<ChartCurve> graphDataList;
        private Range xRange;
        private Range yRange;
        /// <summary>
        /// Guards against rebuilding the chart on every layout pass. LayoutUpdated fires
        /// repeatedly, but drawing must happen only once.
        /// </summary>
        private bool hasDataWired = false;

        /// <summary>
        /// Axis labels are set only for the "iflow" model. XList and YList must be assigned before
        /// the first layout pass, because DrawChart reads them then.
        /// </summary>
        public ExitPressureVsBackpressureChart(string model)
        {
            InitializeComponent();
            ModelKey = model;

            if (ModelKey == "iflow")
            {
                txtXAxis.Text = string.Format("Backpressure. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
                txtYAxis.Text = string.Format("Exit Temperature. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
            }
        }

        /// <summary>
        /// Maps data values to canvas pixels. x grows left to right from xRange.Min. y is flipped
        /// because canvas y grows downward. For example, with a height of 200 and a span of 10, a
        /// value of Min+2.5 sits at y=150.
        /// </summary>
        private void ConvertToGraphData()
        {
            graphDataList = new List<ChartCurve>();

            int count = XList.Count;

            LinkedList<Point> pointsList = new LinkedList<Point>();
            // Uses the canvas size at the moment of drawing. The drawing is never redone if the
            // canvas is later resized, because of the hasDataWired flag.
            double actualXPosPerTime = CanvasChart.ActualWidth / xRange.Span;
            double actualYPosPerValue = CanvasChart.ActualHeight / yRange.Span;
            if (ModelKey == "iflow")
            {

                if (YList.Count != count)
                {
                    throw new ApplicationException("Invalid input data. Lists are not the same size!");
                }

                for (int i = 0; i < count; i++)
                {
                    double value = XList[i];

                    // A point is skipped if either coordinate is NaN or infinite, so the drawn
                    // curve simply joins across the gap.
                    if (!DataNotValid(value))
                    {
                        Point chartPoint = new Point();

                        double val = XList[i];

                        // Set the x position
                        chartPoint.X = actualXPosPerTime * (val - xRange.Min);


                        val = YList[i];

                        if (!DataNotValid(val))
                        {
                            // Interesting. The value for the y position is a negative value.
                            // So in order to display the chart correctly, need to add each y position
                            // with the actual height
                            chartPoint.Y = CanvasChart.ActualHeight - actualYPosPerValue * (val - yRange.Min);

                            InsertPoint(pointsList, chartPoint);
                        }
                    }
                }

                // transfer the linear list to array of points
                Point[] points = new Point[pointsList.Count()];
                int index = 0;
                foreach (Point p in pointsList)
                {
                    points[index++] = p;
                }

                graphDataList.Add(new ChartCurve(Brushes.Blue, points, ChartLineType.PolylineType, "Exit Temperature."));
            }
           
        }


        /// <summary>
        /// Keeps the list sorted by X so the polyline runs left to right. A point with an X equal
        /// to an existing one goes after it, which keeps input order among ties. Each insert is
        /// linear, so building the whole list is quadratic.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            LinkedListNode<Point> node = link.First;
            while (true)
            {
                if (node == null)
                {
                    // Nothing in the list
                    link.AddLast(p);
                    break;
                }

                if (node.Value.X > p.X)
                {
                    // insert item in front
                    link.AddBefore(node, p);
                    break;
                }

                node = node.Next;
            }
        }

        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            Polyline polyline = new Polyline();

            // Add the points to the polyline
            for (int i = 0; i < points.Length; i++)
            {
                polyline.Points.Add(points[i]);
            }

            polyline.Stroke = color;
            CanvasChart.Children.Add(polyline);
        }

        private void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection pathSegmentCollection = new PathSegmentCollection();

            // n points give n-1 segments. Each control-point array must hold at least
            // points.Length-1 entries, and points must not be empty, because of points[0].
            for (int i = 0; i < points.Length - 1; i++)
            {
                pathSegmentCollection.Add(new BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true));
            }

            PathFigure pathFigure = new PathFigure(points[0], pathSegmentCollection, false);

            PathGeometry pathGeometry = new PathGeometry(new PathFigure[] { pathFigure });

            Path path = new Path()
            {
                Stroke = color,
                Data = pathGeometry,
                StrokeThickness = 2
            };

            CanvasChart.Children.Add(path);
        }

        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        private void WireData()
        {
            if (!hasDataWired)
            {
                // The flag is set before drawing, so a failure in DrawChart is not retried on the
                // next layout pass.
                hasDataWired = true;
                DrawChart();
            }
        }

        private void DrawChart()
        {

            // Generates a range object based on values in a list
            // List must be double
            xRange = new Range(XList);
            if (ModelKey == "iflow")
            {
                yRange = new Range(YList);
            }

            // Throws when either list gives an invalid range. This exception propagates out of the
            // LayoutUpdated handler uncaught.
            if (xRange.NotValid || yRange.NotValid)
            {
                throw new ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            // BuildAxis returns a possibly widened range aligned to ticks. ConvertToGraphData must
            // use these returned ranges so the points line up with the tick marks.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36, 72);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);

            // Converts the x, y lists to the graphical data to be drawn
            ConvertToGraphData();
            if (graphDataList == null)
            {
                return;
            }

            foreach (ChartCurve item in graphDataList)
            {
                // Bezier segments fail if the points are the same as the line segments
                // will incur drawing error. Therefore needed to make a copy

                // Make a local copy to avoid being modified by the drawing
                Point[] points = new Point[item.Points.Length];
                item.Points.CopyTo(points, 0);




                // The calculation of the control points will make a copy, so no need to do it here
                if (item.ChartLineType == ChartLineType.BezierType || item.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] firstControlPoints;
                    Point[] secondControlPoints;

                    BezierSpline.GetCurveControlPoints(points, out firstControlPoints, out secondControlPoints);

                    DrawBezierChartData(item.Color, points, firstControlPoints, secondControlPoints);

                    if (item.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        // Add squares at each line segment point
                        for (int i = 0; i < points.Length; i++)
                        {
                            Rectangle rect = new Rectangle()
                            {
                                Stroke = item.Color,
                                Fill = item.Color,
                                Height = 5,
                                Width = 5
                            };

                            Canvas.SetLeft(rect, points[i].X - rect.Width / 2);
                            Canvas.SetTop(rect, points[i].Y - rect.Height / 2);

                            CanvasChart.Children.Add(rect);
                        }
                    }
                    continue;
                }



                DrawPolylineChartData(item.Color, points);

                if (item.ChartLineType == ChartLineType.PolylineKnotsType)
                {
                    // Add squares at each line segment point
                    for (int i = 0; i < points.Length; i++)
                    {
                        Rectangle rect = new Rectangle()
                        {
                            Stroke = item.Color,
                            Fill = item.Color,
                            Height = 5,
                            Width = 5
                        };

                        Canvas.SetLeft(rect, points[i].X - rect.Width / 2);
                        Canvas.SetTop(rect, points[i].Y - rect.Height / 2);

                        CanvasChart.Children.Add(rect);
                    }
                }
            }
        }

        private static bool DataNotValid(double d)
        {
            if (double.IsNaN(d))
                return true;
            if (double.IsInfinity(d))
                return true;
            return false;
        }

        /// <summary>
        /// Filters x and y in pairs, so a bad value in either list drops both entries at that
        /// index. The lists must have equal length or it throws.
        /// </summary>
        private static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList, out List<double> newYList)
        {
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());

            int size = xList.Count();

            if (yList.Count() != xList.Count)
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");

            for (int i = 0; i < size; i++)
            {
                if (DataNotValid(xList[i]) || DataNotValid(yList[i]))
                {
                    continue;
                }

                newXList.Add(xList[i]);
                newYList.Add(yList[i]);
            }
        }
    }
}

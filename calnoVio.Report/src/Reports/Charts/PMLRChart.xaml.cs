/*
 * Plots the overall pool mass rate against time as one blue polyline on a WPF canvas, with axis
 * captions built from the current time and mass units. Drawing happens once, on the first layout
 * update. DrawChart builds both axis ranges and tick panes. ConvertToGraphData then turns the
 * paired lists into canvas points sorted by X, and each resulting curve is drawn as a polyline or
 * Bezier path, with optional square markers. ModelKey, AxialDistanceList and PMLRList must be set
 * before that first layout pass, and a ModelKey other than "lpool" leaves the canvas empty.
 */
namespace calnoVio.Report.Reports.Charts
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Effects;
    using System.Windows.Shapes;
    using calnoVio.ioUnit;

    public partial class PMLRChart : Grid
    {
        public String ModelKey { get; set; }
        /// <summary>
        /// Supplies the X values and the X range. It must have the same length as PMLRList, or
        /// ConvertToGraphData throws.
        /// </summary>
        public List<double> AxialDistanceList { get; set; }
        /// <summary>
        /// Y values, paired by index with AxialDistanceList. A pair with a NaN or infinite entry is
        /// left out of the curve.
        /// </summary>
        public List<double> PMLRList { get; set; }
        public string Msg { get; set; }

        /// <summary>
        /// Curves in canvas pixel coordinates, built by ConvertToGraphData and read by DrawChart.
        /// Only one curve is ever added here.
        /// </summary>
        private List<ChartCurve> graphDataList;

        public PMLRChart()
        {
            InitializeComponent();
            // The captions are formatted with the units in effect when the chart is constructed.
            this.txtXAxis.Text = string.Format("Time. {0}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
            this.txtYAxis.Text = string.Format("Overall Pool Mass Rate. {0}/{1}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS), calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
        }

        private void ConvertToGraphData()
        {
            graphDataList = new List<ChartCurve>();

            LinkedList<Point> pmlrpoints;
    

            Int32 count = AxialDistanceList.Count;

            pmlrpoints = new LinkedList<Point>();
       

            // Pixels per data unit, using the ranges DrawChart got back from BuildAxis. Example: a
            // 400-pixel-wide canvas with xRange.Min 0 and Span 20 gives xRatio 20, so x = 5 maps
            // to p.X = 100.
            Double xRatio = canvasChart.ActualWidth / xRange.Span;
            Double yRatio = canvasChart.ActualHeight / yRange.Span;

            if (ModelKey == "lpool")
            {
               
                if (PMLRList.Count != count)
                {
                    throw new ApplicationException("Invalid PMLR chart input data. Lists are not the same size!");
                }
                for (Int32 i = 0; i < count; ++i)
                {
                    Double x = AxialDistanceList[i];
                    // A pair with a non-finite X is dropped entirely. A pair with a non-finite Y
                    // is also left out below, but the legend line and label are still made
                    // visible.
                    if (DataNotValid(x)) continue;
                    Point p = new Point();
                    p.X = xRatio * (x - xRange.Min);

                    Double y = PMLRList[i];
                    if (!DataNotValid(y))
                    {
                        // Canvas Y grows downward, so the value is flipped. With height 300,
                        // yRange.Min 0 and Span 10, yRatio is 30 and y = 4 lands at 300 - 120 =
                        // 180.
                        p.Y = canvasChart.ActualHeight - (yRatio * (y - yRange.Min));

                        // Keeps the points in ascending X order, so the polyline advances left to
                        // right even if the input lists are unsorted.
                        InsertPoint(pmlrpoints, p);
                    }
                    PMLRLine.Visibility = Visibility.Visible;
                    PMLR.Visibility = Visibility.Visible;
                    

                }

                // Copies the sorted linked list into an array in order, the form ChartCurve takes.
                Point[] points = new Point[pmlrpoints.Count()]; // Get overall pool mass rate points
                int index = 0;
                foreach (Point p in pmlrpoints)
                {
                    points[index++] = p;
                }


                graphDataList.Add(new ChartCurve(Brushes.Blue, points, ChartLineType.PolylineType,"Overall Pool Mass Rate."));



            }// if lpool
        }

        /// <summary>
        /// One insertion-sort step. It walks from the head and inserts before the first node with a
        /// strictly greater X, or appends if there is none. Equal X values stay in arrival order:
        /// inserting X 3 into [1, 3, 5] gives [1, 3, new 3, 5]. Each call may scan the whole list.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            LinkedListNode<Point> node = link.First;
            while (node != null)
            {
                if (node.Value.X > p.X)
                {
                    link.AddBefore(node, p);
                    return;
                }
                node = node.Next;
            }
            link.AddLast(p);
        }

        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            Polyline p = new Polyline();

            for (Int32 index = 0; index < points.Length; ++index)
            {
                p.Points.Add(points[index]);
            }

            p.Stroke = color;

            this.canvasChart.Children.Add(p);
        }

        /// <summary>
        /// Draws an open, 2-pixel path of cubic Bezier segments from points[0] through each
        /// following point. Segment i uses control points i, so both control arrays need at least
        /// points.Length - 1 entries, and points must not be empty.
        /// </summary>
        private void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection b = new PathSegmentCollection();
            for (int index = 0; index < points.Length - 1; ++index)
            {
                b.Add(new BezierSegment(firstControlPoints[index], secondControlPoints[index], points[index + 1], true));
            }

            PathFigure pathFigureOutputs = new PathFigure(points[0], b, false);
            PathGeometry geo = new PathGeometry(new[] { pathFigureOutputs });

            System.Windows.Shapes.Path pathOutputs = new System.Windows.Shapes.Path() { Stroke = color, Data = geo, StrokeThickness = 2.0 };
            this.canvasChart.Children.Add(pathOutputs);
        }

        /// <summary>
        /// Layout updates can fire many times, and WireData lets only the first one draw. Drawing
        /// waits for layout because the scaling uses the canvas ActualWidth and ActualHeight, which
        /// are zero before layout.
        /// </summary>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            this.WireData();
        }

        private Range xRange, yRange;

        private bool hasDataWired = false;
        private void WireData()
        {
            if (!hasDataWired)
            {
                // The flag is set before drawing, so if DrawChart throws, later layout updates do
                // not try again.
                hasDataWired = true;
                this.DrawChart();
            }
        }

        private void DrawChart()
        {
            this.xRange = new Range(this.AxialDistanceList);
            if (ModelKey == "lpool")
            {
                // For other model keys there is no series to plot, so the chart is left empty.
                this.yRange = new Range(this.PMLRList);
            }
            else
            {
                return;
            }
            
            // Checked before any tick pane is built, so invalid input throws before the axes are
            // drawn.
            if (this.xRange.NotValid || this.yRange.NotValid)
                throw new ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");

            // BuildAxis fills the tick pane. The range it returns replaces the data range and is
            // what ConvertToGraphData scales against.
            this.xRange = AxisHelper.BuildAxis(this.paneXTicks, this.xRange, new TickInterval(2.0, 2, 1), true, false, "0.#####", 36.0, 72.0);
            this.yRange = AxisHelper.BuildAxis(this.paneYTicks, this.yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36.0, 72.0);

            this.ConvertToGraphData();

            if (this.graphDataList == null)
                return;
            foreach (ChartCurve graphData in this.graphDataList)
            {
                // Works on a copy, so computing control points and drawing leave the curve's
                // stored array untouched.
                Point[] points = new Point[graphData.Points.Length];
                graphData.Points.CopyTo(points, 0);
                // Bezier types are drawn as smoothed curves through the points, and any other type
                // as a straight-segment polyline. The Knots variants also mark each point with a
                // 5x5 square, centred by the 2.5 offset.
                if (graphData.ChartLineType == ChartLineType.BezierType ||
                    graphData.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] firstControlPoints;
                    Point[] secondControlPoints;
                    BezierSpline.GetCurveControlPoints(points, out firstControlPoints, out secondControlPoints);
                    this.DrawBezierChartData(graphData.Color, points, firstControlPoints, secondControlPoints);
                    if (graphData.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        for (int index = 0; index < points.Length; ++index)
                        {
                            Rectangle rect = new Rectangle()
                            {
                                Stroke = graphData.Color,
                                Fill = graphData.Color,
                                Height = 5.0,
                                Width = 5.0
                            };
                            Canvas.SetLeft(rect, points[index].X - 2.5);
                            Canvas.SetTop(rect, points[index].Y - 2.5);
                            this.canvasChart.Children.Add(rect);
                        }
                    }
                }
                else
                {
                    this.DrawPolylineChartData(graphData.Color, points);
                    if (graphData.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        for (int index = 0; index < points.Length; ++index)
                        {
                            Rectangle rect = new Rectangle()
                            {
                                Stroke = graphData.Color,
                                Fill = graphData.Color,
                                Height = 5.0,
                                Width = 5.0
                            };
                            Canvas.SetLeft(rect, points[index].X - 2.5);
                            Canvas.SetTop(rect, points[index].Y - 2.5);
                            this.canvasChart.Children.Add(rect);
                        }
                    }
                }

            }
        }



        /// <summary>
        /// True for NaN and for positive or negative infinity.
        /// </summary>
        private static Boolean DataNotValid(Double d)
        {
            if (Double.IsNaN(d))
                return true;
            if (Double.IsInfinity(d))
                return true;
            return false;
        }

        /// <summary>
        /// Filters two parallel lists, dropping any index where either value is non-finite, so the
        /// pairs stay aligned. It throws when the lengths differ. Example: x [1, NaN, 3] and y [4,
        /// 5, 6] give [1, 3] and [4, 6].
        /// </summary>
        private static void RemoveInvalidData(List<Double> xList, List<Double> yList, out List<Double> newXList, out List<Double> newYList)
        {
            newXList = new List<Double>(xList.Count());
            newYList = new List<Double>(yList.Count());
            Int32 count = xList.Count();
            if (yList.Count() != xList.Count)
            {
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            }
            for (Int32 i = 0; i < count; ++i)
            {
                Double x = xList[i];
                Double y = yList[i];
                if (DataNotValid(x)) continue;
                if (DataNotValid(y)) continue;
                newXList.Add(x);
                newYList.Add(y);
            }
        }
    }
}

/*
 * Draws a line chart of pool mass and two mass-loss series onto canvasChart, with a tick pane for
 * each axis. The caller sets ModelKey and the lists before layout. The first LayoutUpdated event
 * runs DrawChart once. DrawChart computes the data ranges, lets AxisHelper lay out the ticks and
 * return the axis ranges, then calls ConvertToGraphData, which maps each valid sample to canvas
 * pixels and stores the results in ChartCurve objects that the drawing methods turn into Polyline
 * or Path shapes. Curves are only built when ModelKey is "lpool" or "hcfp", and the fields xRange,
 * yRange and graphDataList carry results between these steps, so their order matters.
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
    public partial class OverallPoolChart : Grid
    {
        /// <summary>
        /// Filled by ConvertToGraphData with one ChartCurve per series in pixel coordinates, then
        /// read by DrawChart.
        /// </summary>
        private List<ChartCurve> graphDataList;

        /// <summary>
        /// Only "lpool" and "hcfp" lead to ranges and curves being built.
        /// </summary>
        public string ModelKey { get; set; }
        /// <summary>
        /// Supplies the x value of each sample; every other list is read at the same index.
        /// </summary>
        public List<double> AxialDistanceList { get; set; }
        public List<double> massInPoolList { get; set; }
        /// <summary>
        /// Both loss lists are optional: when one is null it is left out of the y range and its
        /// curve is added with no points.
        /// </summary>
        public List<double> massLostToAirList { get; set; }
        public List<double> massLostToSpillList { get; set; }
        public string Msg { get; set; }


        /// <summary>
        /// Set by DrawChart to the axis range returned by AxisHelper.BuildAxis; ConvertToGraphData
        /// maps data to pixels with its Min and Span.
        /// </summary>
        private Range xRange;
        private Range yRange;

        public OverallPoolChart()
        {
            InitializeComponent();

            // The unit text is read once here, so the titles show the units in effect when the
            // chart was created.
            txtXAxis.Text = string.Format("Time. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
            txtYAxis.Text = string.Format("Total Mass Lost From Liquid Pool. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS));
        }

        /// <summary>
        /// Builds graphDataList from the lists, and must run after DrawChart has set xRange and
        /// yRange and after layout has given canvasChart a size.
        /// </summary>
        private void ConvertToGraphData()
        {
            graphDataList = new List<ChartCurve>();

            //convert to graph data
            int list_count = AxialDistanceList.Count;
            LinkedList<Point> massInPoolPoints = new LinkedList<Point>();
            LinkedList<Point> massLostToAirPoints = new LinkedList<Point>();
            LinkedList<Point> massLostToSpillPoints = new LinkedList<Point>();

            // Pixels per data unit: a 400 px wide canvas and an x span of 10 give 40, so x = 2.5
            // with Min 0 lands at X = 100.
            double width = canvasChart.ActualWidth / xRange.Span;
            double height = canvasChart.ActualHeight / yRange.Span;

            if (ModelKey == "lpool" || ModelKey == "hcfp")
            {
                // Only the pool list is checked against the x list; the loss lists are indexed by
                // the same i.
                if (massInPoolList.Count != list_count)
                    throw new ApplicationException("Invalid Overall Pool chart input data. Lists are not the same size!");
                for (int i = 0; i < list_count; i++)
                {
                    double x = AxialDistanceList[i];
                    // A NaN or infinite x drops this sample from all three series.
                    if (DataNotValid(x) == false)
                    {
                        Point p_massInPool = new Point();
                        Point p_massLostToAir = new Point();
                        Point p_massLostToSpill = new Point();
                        // All three series share this sample's x pixel position; each keeps its
                        // own Y.
                        p_massLostToAir.X = p_massInPool.X = width * (x - xRange.Min);
                        p_massLostToSpill.X = p_massInPool.X;

                        double y = massInPoolList[i];
                        // A NaN or infinite y leaves only this series without a point for the
                        // sample; the other series still get theirs.
                        if (DataNotValid(y) == false)
                        {
                            // Canvas Y grows downward, so the value is flipped: with a 300 px
                            // canvas, Min 0 and a y span of 50 (6 px per unit), y = 20 gives Y =
                            // 300 - 120 = 180.
                            p_massInPool.Y = this.canvasChart.ActualHeight - (height * (y - yRange.Min));

                            this.InsertPoint(massInPoolPoints, p_massInPool); // For points that have the same x value and different y value, make sure that the points are connected.
                        }

                        // These elements are shown as soon as any sample has a valid x, even if
                        // none of its y values is valid.
                        massInPoolLine.Visibility = Visibility.Visible;
                        massInPool.Visibility = Visibility.Visible;

                        if (massLostToAirList != null)
                        {
                            double y1 = massLostToAirList[i];
                            if (DataNotValid(y1) == false)
                            {
                                p_massLostToAir.Y = this.canvasChart.ActualHeight - (height * (y1 - yRange.Min));
                                this.InsertPoint(massLostToAirPoints, p_massLostToAir); // For points that have the same x value and different y value, make sure that the points are connected.
                            }

                            massLostToAirLine.Visibility = Visibility.Visible;
                            massLostToAir.Visibility = Visibility.Visible;
                        }

                        if (massLostToSpillList != null)
                        {
                            double y2 = massLostToSpillList[i];
                            if (DataNotValid(y2) == false)
                            {
                                p_massLostToSpill.Y = this.canvasChart.ActualHeight - (height * (y2 - yRange.Min));
                                this.InsertPoint(massLostToSpillPoints, p_massLostToSpill); // For points that have the same x value and different y value, make sure that the points are connected.
                            }

                            massLostToSpillLine.Visibility = Visibility.Visible;
                            massLostToSpill.Visibility = Visibility.Visible;
                        }
                    }
                }
                // Each linked list is copied into an array in list order, which is ascending X.
                Point[] points_massInPool = new Point[massInPoolPoints.Count()];
                Point[] points_massLostToAir = new Point[massLostToAirPoints.Count()];
                Point[] points_massLostToSpill = new Point[massLostToSpillPoints.Count()];

                int index = 0;
                foreach (Point p in massInPoolPoints)
                {
                    points_massInPool[index++] = p;
                }
                index = 0;
                foreach (Point p in massLostToAirPoints)
                {
                    points_massLostToAir[index++] = p;
                }
                index = 0;
                foreach (Point p in massLostToSpillPoints)
                {
                    points_massLostToSpill[index++] = p;
                }

                 // All three curves are added even when a loss list is null; such a curve has an
                 // empty point array, so its polyline has no points.
                 graphDataList.Add(new ChartCurve(Brushes.Blue, points_massInPool, ChartLineType.PolylineType, "Mass in pool"));
                graphDataList.Add(new ChartCurve(Brushes.Green, points_massLostToAir, ChartLineType.PolylineType, "Mass Lost To Air"));
                graphDataList.Add(new ChartCurve(Brushes.Red, points_massLostToSpill, ChartLineType.PolylineType, "Mass Lost To Spill Surface"));
            }
        }

        /// <summary>
        /// Keeps link sorted by ascending X by inserting p before the first node whose X is
        /// strictly greater, or at the end, so equal X values stay in arrival order. With X values
        /// 1, 3, 5, a new point at 3 goes between the existing 3 and 5. Each insertion walks the
        /// list, so n samples cost up to n squared steps.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            LinkedListNode<Point> link_node = link.First;
            while (link_node != null)
            {
                if (link_node.Value.X > p.X)
                {
                    link.AddBefore(link_node, p);
                    return;
                }
                link_node = link_node.Next;
            }
            link.AddLast(p);
            return;
        }

        /// <summary>
        /// Adds one Polyline through the points in array order, leaving the stroke thickness at the
        /// Polyline default.
        /// </summary>
        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            Polyline line = new Polyline();

            for (int j = 0; j < points.Length; j++)
            {
                line.Points.Add(points[j]);
            }

            line.Stroke = color;
            this.canvasChart.Children.Add(line);
        }

        /// <summary>
        /// Draws a cubic Bezier segment from each point to the next, using control pair i for
        /// segment i. Both control arrays therefore need at least points.Length - 1 entries, and
        /// points must not be empty because points[0] starts the figure, which is left open so the
        /// last point is not joined to the first.
        /// </summary>
        private void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            // Create a PathFigure.
            PathSegmentCollection collection = new PathSegmentCollection();

            for (int i = 0; i < points.Length - 1; i++)
            {
                collection.Add(new BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true));
            }

            PathFigure figure = new PathFigure(points[0], collection, false);
            PathGeometry geometry = new PathGeometry(new PathFigure[] { figure });

            // Create a Path, add the geometry to it.
            Path path = new Path()
            {
                Stroke = color,
                Data = geometry,
                StrokeThickness = 2
            };

            // Add the Path.
            canvasChart.Children.Add(path);
        }

        /// <summary>
        /// ActualWidth and ActualHeight are zero until layout has run, so drawing waits for this
        /// event instead of running in the constructor.
        /// </summary>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        private bool hasDataWired = false;
        private void WireData()
        {
            // The flag is set before drawing, so if DrawChart throws it is never retried. Later
            // size changes do not redraw, which leaves pixel positions fixed at the first layout.
            if (!hasDataWired)
            {
                hasDataWired = true;
                this.DrawChart();
            }
        }
        private void DrawChart()
        {
            if (ModelKey == "lpool" || ModelKey == "hcfp")
            {
                xRange = new Range(AxialDistanceList);
                // The y range takes the pool mass plus every loss series that is set.
                if (massLostToAirList != null)
                {
                    yRange = new Range(massInPoolList).Merge(massLostToAirList);
                    if (massLostToSpillList != null)
                        yRange = yRange.Merge(massLostToSpillList);
                }
                else if (massLostToSpillList != null)
                    yRange = new Range(massInPoolList).Merge(massLostToSpillList);
                else
                    yRange = new Range(massInPoolList);
            }
            if (xRange.NotValid || yRange.NotValid)
            {
                throw new ApplicationException("Invalid level chart input data. Someone probably updated the liquid pool, but didn’t run the model.");
            }
            
            // BuildAxis fills the tick panes and returns the range used for the axis; storing it
            // back keeps the pixel mapping in ConvertToGraphData in step with the drawn ticks.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####");
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10.0, 1, 10), false, false, "0.#####");

            ConvertToGraphData();

            if (graphDataList is null)
                return;

            foreach (ChartCurve graphData in graphDataList)
            {
                // The drawing steps below work on their own copy of the points rather than on the
                // ChartCurve's array.
                Point[] points = new Point[graphData.Points.Length];
                graphData.Points.CopyTo(points, 0);
                // The curves built in ConvertToGraphData are all PolylineType, so they take the
                // polyline branch without knot markers.
                if (graphData.ChartLineType == ChartLineType.BezierType || graphData.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] controlPoints1;
                    Point[] controlPoints2;

                    BezierSpline.GetCurveControlPoints(points, out controlPoints1, out controlPoints2);

                    DrawBezierChartData(graphData.Color, points, controlPoints1, controlPoints2);
                    if (graphData.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            Rectangle r = new Rectangle()
                            {
                                Stroke = graphData.Color,
                                Fill = graphData.Color,
                                Height = 5,
                                Width = 5,
                            };

                            // Offsetting by half of the 5 px size centres each knot square on its
                            // data point.
                            Canvas.SetLeft(r, points[i].X - 2.5);
                            Canvas.SetTop(r, points[i].Y - 2.5);

                            canvasChart.Children.Add(r);
                        }
                    }
                }
                else
                {
                    DrawPolylineChartData(graphData.Color, points);
                    if (graphData.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            Rectangle r = new Rectangle()
                            {
                                Stroke = graphData.Color,
                                Fill = graphData.Color,
                                Height = 5,
                                Width = 5,
                            };

                            Canvas.SetLeft(r, points[i].X - 2.5);
                            Canvas.SetTop(r, points[i].Y - 2.5);

                            canvasChart.Children.Add(r);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True for NaN and for positive or negative infinity; samples with such values are skipped
        /// wherever they are read.
        /// </summary>
        private static bool DataNotValid(double d)
        {
            if (double.IsNaN(d))
            {
                return true;
            }
            else if (double.IsInfinity(d))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns new lists that keep only the index pairs where neither value is NaN or infinite,
        /// and throws when the lists differ in length. For example, x = [1, NaN, 3] and y = [2, 5,
        /// Infinity] give [1] and [2].
        /// </summary>
        private static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList, out List<double> newYList)
        {
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());
            int list_count = xList.Count();

            if (yList.Count() != xList.Count)
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");

            for (int i = 0; i < list_count; i++)
            {
                if (!(DataNotValid(xList[i]) || DataNotValid(yList[i])))
                {
                    newXList.Add(xList[i]);
                    newYList.Add(yList[i]);
                }
            }
        }
    }
}

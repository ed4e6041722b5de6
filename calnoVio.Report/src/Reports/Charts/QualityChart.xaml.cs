/*
 * Plots vapor quality against axial distance as a single blue polyline on canvasChart. The caller
 * sets AxialDistanceList and QualityList before layout. The first LayoutUpdated event runs
 * DrawChart once. DrawChart derives the data ranges, lets AxisHelper draw the ticks and return the
 * axis ranges, then calls ConvertToGraphData, which turns each valid sample into a canvas point
 * sorted by x and wraps the points in a ChartCurve for DrawChart to render. The fields xRange,
 * yRange and graphDataList carry results between these steps.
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
    public partial class QualityChart : Grid
    {
        /// <summary>
        /// Holds the single quality curve in pixel coordinates once ConvertToGraphData has run.
        /// </summary>
        private List<ChartCurve> graphDataList;

        /// <summary>
        /// Gives the x value of each sample; QualityList must have the same count and is matched by
        /// index.
        /// </summary>
        public List<double> AxialDistanceList { get; set; }
        public List<double> QualityList { get; set; }
        public string Msg { get; set; }


        /// <summary>
        /// Set from AxisHelper.BuildAxis in DrawChart; its Min and Span drive the pixel mapping.
        /// </summary>
        private Range xRange;
        private Range yRange;

        public QualityChart()
        {
            InitializeComponent();

            // Axial distance is shown in the current length unit. Quality has no unit.
            txtXAxis.Text = string.Format("Axial Distance. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
            txtYAxis.Text = string.Format("Vapor Quality");
            quality.Text = string.Format("Vapor Quality");
        }

        /// <summary>
        /// Must run after DrawChart has set the ranges and after layout has sized canvasChart,
        /// since both feed the pixel scale.
        /// </summary>
        private void ConvertToGraphData()
        {
            graphDataList = new List<ChartCurve>();

            //convert to graph data
            int list_count = AxialDistanceList.Count;
            
            // Lists of different lengths abort before any point is mapped.
            if (QualityList.Count != list_count)
                throw new ApplicationException("Invalid Quality chart input data. Lists are not the same size!");
            LinkedList<Point> qualityPoints = new LinkedList<Point>();

            // Pixels per data unit: a 500 px wide canvas over an x span of 20 gives 25, so x = 8
            // with Min 0 maps to X = 200.
            double width = canvasChart.ActualWidth / xRange.Span;
            double height = canvasChart.ActualHeight / yRange.Span;

            for (int i = 0; i < list_count; i++)
            {
                double x = AxialDistanceList[i];
                // A NaN or infinite x or quality skips the sample, so the line joins its
                // neighbours across the gap.
                if (DataNotValid(x) == false)
                {
                    Point p_quality = new Point();
                    p_quality.X = width * (x - xRange.Min);

                    double y = QualityList[i];
                    if (DataNotValid(y) == false)
                    {
                        // Y is flipped because canvas Y grows downward: with a 200 px height, Min
                        // 0 and a span of 1 (200 px per unit), a quality of 0.25 gives Y = 200 -
                        // 50 = 150.
                        p_quality.Y = this.canvasChart.ActualHeight - (height * (y - yRange.Min));

                        this.InsertPoint(qualityPoints, p_quality); // For points that have the same x value and different y value, make sure that the points are connected.
                    }
                }
            }
            // Array order follows the linked list, which is ascending X.
            Point[] points_quality = new Point[qualityPoints.Count()];
            int index = 0;
            foreach (Point p in qualityPoints)
            {
                points_quality[index++] = p;
            }

            graphDataList.Add(new ChartCurve(Brushes.Blue, points_quality, ChartLineType.PolylineType, "Vapor Quality"));
        }

        /// <summary>
        /// Inserts p before the first node with a strictly larger X, or appends it, so the list
        /// stays sorted by X and points with equal X keep their arrival order. With X values 2, 4,
        /// 4, a new point at 4 lands after both existing 4s.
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
        /// Adds one Polyline through the points in array order.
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
        /// Needs a non-empty points array and one control pair per segment; each segment ends at
        /// the next point, and the figure stays open.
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
        /// event.
        /// </summary>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        private bool hasDataWired = false;
        private void WireData()
        {
            // The flag is set before drawing, so an exception from DrawChart is not retried and
            // later resizes do not redraw.
            if (!hasDataWired)
            {
                hasDataWired = true;
                this.DrawChart();
            }
        }
        private void DrawChart()
        {
            xRange = new Range(AxialDistanceList);
            yRange = new Range(QualityList);
            
            // An invalid range stops drawing with an exception before any tick or curve is added.
            if (xRange.NotValid || yRange.NotValid)
            {
                throw new ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }
            
            // Storing the range that BuildAxis returns keeps the pixel mapping in step with the
            // drawn tick labels.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####");
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10.0, 1, 10), false, false, "0.#####");

            ConvertToGraphData();

            if (graphDataList is null)
                return;

            foreach (ChartCurve graphData in graphDataList)
            {
                Point[] points = new Point[graphData.Points.Length];
                graphData.Points.CopyTo(points, 0);
                // The quality curve is PolylineType, so it takes the polyline branch with no knot
                // markers.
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

                            // Offsetting by half of the 5 px size centres each marker on its
                            // point.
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
        /// True only for NaN and for positive or negative infinity.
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
        /// Keeps the index pairs where both values are finite, and throws when the lists differ in
        /// length. With x = [0, 1, 2] and y = [NaN, 0.5, 0.7], the result is [1, 2] and [0.5, 0.7].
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

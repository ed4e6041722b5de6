/*
 * Draws mixture vapor fraction against axial distance on a canvas, once, on the first layout pass
 * in which the canvas has a non-zero size. The caller fills AxialDistanceList and waterList as
 * index-paired lists. When ModelKey is "2pfjet", the distance axis is logarithmic: AxisHelper
 * builds a log X axis and a linear Y axis, and ConvertToGraphData takes log10 of each distance
 * before scaling. For other keys, the ranges stay as measured from the data. The data is then
 * mapped to canvas pixels sorted by X and drawn as a single blue polyline.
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
    /// MixtureVaporFractionChart.xaml 的交互逻辑
    /// </summary>
    public partial class MixtureVaporFractionChart : Grid
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MixtureVaporFractionChart" /> class.
        /// </summary>
        public MixtureVaporFractionChart(string model)
        {
            // ModelKey has to be set before layout starts, because DrawChart reads it on the first
            // pass.
            this.ModelKey = model;
            // ModelKey does not affect the titles: the X title always gets the current length
            // unit, and the Y title has no unit.
            InitializeComponent();
            txtXAxis.Text = "Axis Distance. " + UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
            txtYAxis.Text = "Mixture Vapor Fraction";
        }
        /// <summary>
        /// Must be set before the first sized layout pass. Element i pairs with waterList[i].
        /// </summary>
        public List<double> AxialDistanceList
        {
            get;
            set;
        }
        /// <summary>
        /// Vapor fraction values for the Y axis, with the same count as AxialDistanceList.
        /// </summary>
        public List<double> waterList
        {
            get;
            set;
        }
        /// <summary>
        /// Rebuilt on every ConvertToGraphData call, and holds one curve.
        /// </summary>
        private List<ChartCurve> graphDataList;
        /// <summary>
        /// Starts as the data extent. For "2pfjet" it is replaced by the ranges from the AxisHelper
        /// calls before ConvertToGraphData reads Min and Span.
        /// </summary>
        private Range xRange;
        private Range yRange;
        /// <summary>
        /// Set once a draw has begun, which blocks every later LayoutUpdated draw.
        /// </summary>
        private bool hasDataWired = false;
        public string Msg { get; set; }
        public string ModelKey { get; set; }

        /// <summary>
        /// Builds the graph data from the input lists.
        /// </summary>
        private void ConvertToGraphData()
        {
            this.graphDataList = new List<ChartCurve>();
            int N = this.AxialDistanceList.Count;
            // Counts are compared before scaling, so unequal lists throw and draw nothing.
            if (this.waterList.Count != N)
            {
                throw new ApplicationException("Invalid Mixture Vapor Fraction chart input data. Lists are not the same size!");
            }

            LinkedList<Point> linkVapor = new LinkedList<Point>();

            // Pixels per data unit. With width 400, Min = 0 and Span = 10, a value of 2.5 sits at
            // X = 100.
            double scaleX = canvasChart.ActualWidth / this.xRange.Span;
            double scaleY = canvasChart.ActualHeight / this.yRange.Span;

            for (int i = 0; i < N; ++i)
            {
                // For "2pfjet", a distance of 100 becomes 2. A distance of 0 gives −Infinity and a
                // negative one gives NaN, so both are dropped by the check that follows.
                double x = ModelKey == "2pfjet" ? Math.Log10(AxialDistanceList[i]) : AxialDistanceList[i];
                if (DataNotValid(x)) continue;

                Point vaporPoint = new Point();
                vaporPoint.X = scaleX * (x - this.xRange.Min);

                double waterVaporFraction = this.waterList[i];
                // Either value being NaN or infinite drops the pair.
                if (DataNotValid(waterVaporFraction)) continue;

                // Flips Y for the canvas. With height 300, Min = 0 and Span = 1, a fraction of
                // 0.25 gives 300 − 300·0.25 = 225.
                vaporPoint.Y = canvasChart.ActualHeight - scaleY * (waterVaporFraction - this.yRange.Min);
                InsertPoint(linkVapor, vaporPoint);
            }
            // Moves the X-sorted linked list into an array for ChartCurve.
            Point[] vaporPoints = new Point[linkVapor.Count()];
            int idx = 0;
            

            foreach (Point p in linkVapor)
            {
                vaporPoints[idx++] = p;
            }
            this.graphDataList.Add(new ChartCurve(System.Windows.Media.Brushes.Blue, vaporPoints, ChartLineType.PolylineType, "Water Vapor Fracton"));
        }

        /// <summary>
        /// Walks from the head and inserts before the first node whose X is strictly larger, so the
        /// list stays sorted and ties keep input order. For example, inserting 5 into [1, 5, 9]
        /// places it between the existing 5 and 9. Each insert is linear in the list length.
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
            // Reached when the list is empty or p has the largest X so far.
            link.AddLast(p);
        }

        /// <summary>
        /// Draws the polyline chart data.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <param name="points">The points.</param>
        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            // Drawn with default stroke thickness, while Bezier paths use 2.
            Polyline polyline = new Polyline();

            for (int i = 0; i < points.Length; ++i)
            {
                polyline.Points.Add(points[i]);
            }
            polyline.Stroke = color;

            canvasChart.Children.Add(polyline);
        }

        /// <summary>
        /// Draws the bezier chart data.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <param name="points">The points.</param>
        /// <param name="firstControlPoints">The first control points.</param>
        /// <param name="secondControlPoints">The second control points.</param>
        private void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection pc = new PathSegmentCollection();

            // n points give n − 1 segments, so each control-point array needs at least n − 1
            // entries.
            for (int i = 0; i < points.Length - 1; ++i)
            {
                pc.Add(new BezierSegment(
                    firstControlPoints[i],
                    secondControlPoints[i],
                    points[i + 1],
                    true));
            }

            // An empty points array fails here, on points[0]. The figure stays open.
            PathFigure pf = new PathFigure(points[0], pc, false);

            PathGeometry pg = new PathGeometry(new PathFigure[] { pf });

            Path path = new Path { Stroke = color, Data = pg, StrokeThickness = 2 };

            canvasChart.Children.Add(path);
        }

        /// <summary>
        /// Handles the LayoutUpdated event of the Grid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            // Called on every layout pass. The guard in WireData decides whether anything is
            // drawn.
            WireData();
        }

        /// <summary>
        /// Wires the data into the chart the first time it is laid out.
        /// </summary>
        private void WireData()
        {
            // Zero-sized passes are skipped without setting the flag. The canvas size feeds scaleX
            // and scaleY, which would be 0 on such a pass and pile every point onto one edge.
            if (!this.hasDataWired && canvasChart.ActualWidth > 0 && canvasChart.ActualHeight > 0)
            {
                this.hasDataWired = true; ;
                DrawChart();
            }

        }

        private void DrawChart()
        {
            this.xRange = new Range(this.AxialDistanceList);
            this.yRange = new Range(this.waterList);
            // The check looks at the raw distances, before any log is taken.
            if (this.xRange.NotValid || this.yRange.NotValid)
            {
                throw new ApplicationException("Invalid Mixture overall concentration chart input data. Someone " +
                    "probably updated the piping layout, but didn’t run the model.");
            }

            if (ModelKey == "2pfjet")
            {
                // Only the "2pfjet" key builds tick panes. The log value from ConvertToGraphData
                // is measured against the xRange returned here.
                this.xRange = AxisHelper.BuildLogAxis(this.paneXTicks, this.xRange, true, true,-2,2);
                this.yRange = AxisHelper.BuildAxis(this.paneYTicks, this.yRange, new TickInterval(10.0, 1, 10.0), false, false, "0.#####", 36, 72);
            }
            ConvertToGraphData();
            if (this.graphDataList == null)
                return;

            foreach (ChartCurve chartData in this.graphDataList)
            {
                // Works on a copy, so chartData.Points is left as built.
                Point[] points = new Point[chartData.Points.Length];
                chartData.Points.CopyTo(points, 0);
                // Bezier line types route through control-point computation. This chart's single
                // PolylineType curve never takes this branch.
                if (chartData.ChartLineType == ChartLineType.BezierType || chartData.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] firstControlPoints;
                    Point[] secondControlPoints;

                    BezierSpline.GetCurveControlPoints(points, out firstControlPoints, out secondControlPoints);
                    DrawBezierChartData(chartData.Color, points, firstControlPoints, secondControlPoints);
                    if (chartData.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        for (int i = 0; i < points.Length; ++i)
                        {
                            // A 5×5 square shifted by 2.5 pixels, so it centres on the point.
                            Rectangle node = new Rectangle { Stroke = chartData.Color, Fill = chartData.Color, Height = 5.0, Width = 5.0 };
                            Canvas.SetLeft(node, points[i].X - 2.5);
                            Canvas.SetTop(node, points[i].Y - 2.5);
                            canvasChart.Children.Add(node);
                        }
                    }
                }
                else
                {
                    // The polyline branch, with knots only for PolylineKnotsType.
                    DrawPolylineChartData(chartData.Color, points);
                    if (chartData.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        for (int i = 0; i < points.Length; ++i)
                        {
                            Rectangle node = new Rectangle { Stroke = chartData.Color, Fill = chartData.Color, Height = 5.0, Width = 5.0 };
                            Canvas.SetLeft(node, points[i].X - 2.5);
                            Canvas.SetTop(node, points[i].Y - 2.5);
                            canvasChart.Children.Add(node);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flags only NaN and ±Infinity. Finite values, including zero and negatives, pass.
        /// </summary>
        private static bool DataNotValid(double d)
        {
            if (Double.IsNaN(d)) return true;
            if (Double.IsInfinity(d)) return true;
            return false;
        }

        private static void RemoveInvalidData(
            List<double> xList,
            List<double> yList,
            out List<double> newXList,
            out List<double> newYList)
        {
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());

            int N = xList.Count();
            if (yList.Count() != xList.Count)
            {
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            }
            for (int i = 0; i < N; ++i)
            {
                if (!DataNotValid(xList[i]) && !DataNotValid(yList[i]))
                {
                    newXList.Add(xList[i]);
                    newYList.Add(yList[i]);
                }
            }
        }
    } // class
} // namespace calnoVio.Report.Reports.Charts

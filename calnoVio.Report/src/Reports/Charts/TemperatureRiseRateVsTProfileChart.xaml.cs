/*
 * Plots fluid temperature from TempList against the values in AxialDistanceList on a WPF canvas,
 * drawing a single curve once the first LayoutUpdated event arrives. DrawChart builds data ranges
 * for both lists and lets AxisHelper lay out the tick panes and return the axis ranges.
 * ConvertToGraphData then scales each finite pair into canvas pixels and keeps them ordered by x.
 * The resulting curve is rendered as a polyline or a Bezier path, with square knots for the knot
 * line types.
 */
using calnoVio.ScObj;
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
    /// Interaction logic for TemperatureRiseRateVsTProfileChart.xaml
    /// </summary>
    public partial class TemperatureRiseRateVsTProfileChart
    {
        #region data

        /// <summary>
        /// Holds the single pixel-space curve built by ConvertToGraphData.
        /// </summary>
        List<ChartCurve> graphDataList;
        /// <summary>
        /// These hold the axis ranges once DrawChart has run and are used for pixel scaling.
        /// </summary>
        Range xRange, yRange;
        /// <summary>
        /// Guards against drawing more than once.
        /// </summary>
        bool hasDataWired;

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the axial distance list. Unit: meter
        /// </summary>
        /// <value>
        /// The axial distance list.
        /// </value>
        public List<double> AxialDistanceList { get; set; }

        /// <summary>
        /// Gets or sets the temp list. Unit: C
        /// </summary>
        /// <value>
        /// The temp list.
        /// </value>
        public List<double> TempList { get; set; }


        public string Msg { get; set; }

        #endregion

        #region initialization

        /// <summary>
        /// Axis titles and the legend label append the display name of the currently selected
        /// length and temperature units.
        /// </summary>
        public TemperatureRiseRateVsTProfileChart()
        {
            InitializeComponent();

            // Set titles
            txtXAxis.Text = $"dT/dZ. {UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";
            txtYAxis.Text = $"Fluid Temperature. {UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP)}";
            temp.Text = $"Fluid Temperature. {UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP)}";
        }

        /// <summary>
        /// Needs xRange and yRange from DrawChart; if the two lists differ in length, it throws
        /// before any point is made.
        /// </summary>
        void ConvertToGraphData()
        {
            graphDataList = new List<ChartCurve>();

            int numPts = AxialDistanceList.Count;

            if (TempList.Count != numPts)
                throw new ApplicationException("Invalid Temperature Rise Rate vs T chart input data. Lists are not the same size!");
            LinkedList<Point> tempDiffRate = new LinkedList<Point>();

            // These are pixels per data unit: a canvas width of 300 over an x span of 60 gives 5
            // px per unit.
            double xPixConversion = canvasChart.ActualWidth / xRange.Span;
            double yPixConversion = canvasChart.ActualHeight / yRange.Span;

            //1. Create fluid data
            for (int i = 0; i < numPts; i++)
            {
                double x = AxialDistanceList[i];

                // A non-finite x skips the sample outright.
                if (DataNotValid(x)) continue;

                Point p = new Point();
                p.X = xPixConversion * (x - xRange.Min);

                double y = TempList[i];

                // Only samples with both values finite reach the curve. The rest are dropped
                // without leaving a gap, so the polyline joins their neighbours.
                if (!DataNotValid(y))
                {
                    // Subtracting from ActualHeight flips the axis so that higher temperatures sit
                    // higher: with height 100, Min 20 and Span 80, a value of 60 lands at 100 −
                    // 1.25·40 = 50.
                    p.Y = canvasChart.ActualHeight - yPixConversion * (y - yRange.Min);
                    InsertPoint(tempDiffRate, p);
                }
            }

            // Flattens the ordered list into the array that ChartCurve takes.
            Point[] pp = new Point[tempDiffRate.Count()];

            int j = 0;
            foreach (Point p in tempDiffRate)
            {
                pp[j++] = p;
            }

            graphDataList.Add(new ChartCurve(Brushes.Blue, pp, ChartLineType.PolylineType, "Fluid Temperature. F"));

        }

        /// <summary>
        /// Inserts the point. Always insert the point such that the list is sorted from the smallest x-value, to the greatest x-value
        /// </summary>
        /// <param name="link">The link.</param>
        /// <param name="p">The p.</param>
        void InsertPoint(LinkedList<Point> link, Point p)
        {
            // Walks the list until it finds a node with a larger X and inserts before it,
            // otherwise appends; points with equal X stay in the order they were added.
            var currentLinkedListNode = link.First;
            while (true)
            {
                if (currentLinkedListNode == null)
                {
                    link.AddLast(p);
                    break;
                }
                if (currentLinkedListNode.Value.X > p.X)
                {
                    link.AddBefore(currentLinkedListNode, p);
                    break;
                }
                currentLinkedListNode = currentLinkedListNode.Next;
            }
        }

        /// <summary>
        /// Joins the points in array order, so the ordering from InsertPoint decides how the line
        /// runs.
        /// </summary>
        void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            Polyline line = new Polyline();

            for (int j = 0; j < points.Length; j++)
            {
                line.Points.Add(points[j]);
            }
            line.Stroke = color;

            canvasChart.Children.Add(line);
        }

        /// <summary>
        /// Each BezierSegment ends at the next point and uses the control pair with the same index;
        /// points[0] only starts the figure, so an empty array cannot be drawn.
        /// </summary>
        void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection pathSegmentCollection = new PathSegmentCollection();

            for (int i = 0; i < points.Length - 1; ++i)
            {
                pathSegmentCollection.Add(new BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true));
            }

            PathFigure myPathFigure = new PathFigure(points[0], pathSegmentCollection, false);
            PathGeometry myPathGeometry = new PathGeometry(new PathFigure[] { myPathFigure });

            Path myPath = new Path
            {
                Stroke = color,
                Data = myPathGeometry,
                StrokeThickness = 2
            };

            canvasChart.Children.Add(myPath);
        }

        #endregion

        #region layout

        /// <summary>
        /// Raised after each layout pass, when the canvas size used for scaling is available.
        /// </summary>
        void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        void WireData()
        {
            if (!hasDataWired)
            {
                // Set before DrawChart, so a failed draw is never retried.
                hasDataWired = true;
                DrawChart();
            }
        }

        void DrawChart()
        {
            // Both lists must be set before the first layout pass.
            xRange = new Range(AxialDistanceList);


            yRange = new Range(TempList);

            // If either range is invalid, the draw stops with an exception.
            if (xRange.NotValid || yRange.NotValid)
                throw new ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");

            // The returned axis ranges replace the data ranges, so scaling follows the drawn axes.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36, 72);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);


            ConvertToGraphData();

            if (graphDataList == null) return;

            foreach (ChartCurve curve in graphDataList)
            {
                Point[] convertedPoints = new Point[curve.Points.Length];
                // The copy leaves the curve's own array unchanged.
                curve.Points.CopyTo(convertedPoints, 0);

                if (curve.ChartLineType == ChartLineType.BezierType || curve.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    // Control points for the smooth curve come from BezierSpline.
                    BezierSpline.GetCurveControlPoints(convertedPoints, out Point[] firstControlPoints, out Point[] secondControlPoints);
                    DrawBezierChartData(curve.Color, convertedPoints, firstControlPoints, secondControlPoints);

                    if (curve.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        for (int j = 0; j < convertedPoints.Length; j++)
                        {
                            Rectangle knot = new Rectangle
                            {
                                Stroke = curve.Color,
                                Fill = curve.Color,
                                Height = 5,
                                Width = 5
                            };
                            // Offsets by 2.5, half the 5-pixel size, to centre each knot on its
                            // point.
                            Canvas.SetLeft(knot, convertedPoints[j].X - 2.5);
                            Canvas.SetTop(knot, convertedPoints[j].Y - 2.5);
                            canvasChart.Children.Add(knot);
                        }
                    }
                }
                else
                {
                    // Non-Bezier types are drawn as a polyline; only PolylineKnotsType adds knots.
                    DrawPolylineChartData(curve.Color, convertedPoints);

                    if (curve.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        for (int j = 0; j < convertedPoints.Length; j++)
                        {
                            Rectangle knot = new Rectangle
                            {
                                Stroke = curve.Color,
                                Fill = curve.Color,
                                Height = 5,
                                Width = 5
                            };
                            Canvas.SetLeft(knot, convertedPoints[j].X - 2.5);
                            Canvas.SetTop(knot, convertedPoints[j].Y - 2.5);
                            canvasChart.Children.Add(knot);
                        }
                    }
                }

            }
        }
        #endregion

        #region common private functions

        /// <summary>
        /// Finite values pass; NaN and both infinities fail.
        /// </summary>
        static bool DataNotValid(double d)
        {
            if (double.IsNaN(d)) return true;
            if (double.IsInfinity(d)) return true;
            else return false;
        }

        /// <summary>
        /// Filters the paired lists down to indexes where both values are finite, keeping their
        /// order; lists of unequal length throw.
        /// </summary>
        static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList
            , out List<double> newYList)
        {
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());

            int cnt = xList.Count();

            if (yList.Count() != xList.Count)
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");

            for (int i = 0; i < cnt; i++)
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

/*
 * Draws a fluid density profile against axial distance on a WPF canvas, using ModelKey to choose a
 * list: two-phase keys ("pipe2p", "header2p") plot Den2PList, and liquid or gas keys ("pipel",
 * "pipeg", "headerl", "headerg") plot DenLiqList. Nothing is drawn until the first LayoutUpdated
 * event, which calls DrawChart once, when canvasChart already has its measured size. DrawChart
 * builds data ranges and lets AxisHelper fill the tick panes and return the axis ranges.
 * ConvertToGraphData then scales each valid sample into canvas pixels, kept in x order. Each curve
 * is rendered as a polyline or a Bezier path, with square knots for the knot line types.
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
    public partial class DensityChart
    {
        #region data

        /// <summary>
        /// Curves already converted to canvas pixels; ConvertToGraphData fills this list and
        /// DrawChart renders it.
        /// </summary>
        List<ChartCurve> graphDataList;
        /// <summary>
        /// These start as data ranges and are then replaced by the axis ranges AxisHelper returns;
        /// ConvertToGraphData scales points against the replaced values.
        /// </summary>
        Range xRange, yRange;
        /// <summary>
        /// Set on the first layout pass so the chart is drawn only once.
        /// </summary>
        bool hasDataWired;

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the model key.
        ///  <para> "pipel", "pipe2p", "pipeg", "headerl", "header2p" or "headerg" </para>
        /// </summary>
        /// <value>
        /// The model key.
        /// </value>
        public string ModelKey { get; set; }

        /// <summary>
        /// Gets or sets the axial distance list. Unit: meter
        /// </summary>
        /// <value>
        /// The axial distance list.
        /// </value>
        public List<double> AxialDistanceList { get; set; }

        /// <summary>
        /// Gets or sets the den2 p list. Unit: kg/m^3
        /// </summary>
        /// <value>
        /// The den2 p list.
        /// </value>
        public List<double> Den2PList { get; set; }

        /// <summary>
        /// Gets or sets the den liq list. Unit: kg/m^3
        /// </summary>
        /// <value>
        /// The den liq list.
        /// </value>
        public List<double> DenLiqList { get; set; }

        public string Msg { get; set; }
        #endregion

        #region initialization

        /// <summary>
        /// model should be one of the keys listed on ModelKey; DrawChart and ConvertToGraphData use
        /// it to pick the density list and the legend entry.
        /// </summary>
        public DensityChart(string model)
        {
            ModelKey = model;
            InitializeComponent();

            // Set titles
            txtXAxis.Text = $"Axis Distance. {UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";
            // Axis titles and both legend labels append the display name of the currently selected
            // length or density unit.
            txtYAxis.Text = $"Fluid Density. {UnitTool.GetCurrentUnitDisplay(UnitConverter.DENMASS)}";
            density.Text = $"Density. {UnitTool.GetCurrentUnitDisplay(UnitConverter.DENMASS)}";
            densityLiq.Text = $"Density. {UnitTool.GetCurrentUnitDisplay(UnitConverter.DENMASS)}";
        }

        /// <summary>
        /// Maps each sample pair into canvas pixels and stores one curve for the list chosen by
        /// ModelKey; any other key leaves graphDataList empty. This needs DrawChart to have set
        /// xRange and yRange to the axis ranges first.
        /// </summary>
        void ConvertToGraphData()
        {
            graphDataList = new List<ChartCurve>();

            // AxialDistanceList drives the loop, so the chosen density list has to match its
            // length.
            int numPts = AxialDistanceList.Count;

            LinkedList<Point> pipeDenList = new LinkedList<Point>();
            LinkedList<Point> liqDenList = new LinkedList<Point>();

            // A zero Span makes these factors infinite; DrawChart rejects ranges reported as
            // NotValid before this is reached.
            double xPixConversion = canvasChart.ActualWidth / xRange.Span;
            double yPixConversion = canvasChart.ActualHeight / yRange.Span;

            // Two-phase keys plot Den2PList; DenLiqList is neither checked nor read on this
            // branch.
            if (ModelKey == "pipe2p" || ModelKey == "header2p")
            {
                if (Den2PList.Count != numPts)
                    throw new ApplicationException("Invalid Density level chart input data. Lists are not the same size!");

                //1. Create pipe data
                for (int i = 0; i < numPts; i++)
                {
                    double x = AxialDistanceList[i];

                    // A NaN or infinite distance drops the whole sample, so the curve can have
                    // fewer points than the lists.
                    if (DataNotValid(x)) continue;

                    Point p = new Point();
                    // The offset from the axis minimum is multiplied by pixels per unit: with
                    // width 400, xRange.Min 0 and Span 50, x = 10 lands at 80 px.
                    p.X = xPixConversion * (x - xRange.Min);

                    double y = Den2PList[i];

                    // A valid x paired with an invalid density is also dropped, because the point
                    // is only inserted here.
                    if (!DataNotValid(y))
                    {
                        // Canvas Y grows downward, so the value is flipped: with height 200,
                        // yRange.Min 0 and Span 1000, y = 250 maps to 200 − 0.2·250 = 150.
                        p.Y = canvasChart.ActualHeight - yPixConversion * (y - yRange.Min);
                        InsertPoint(pipeDenList, p);
                    }

                    // The legend line and label are shown as soon as any sample has a valid
                    // distance, even if that sample's density was dropped.
                    densityLine.Visibility = Visibility.Visible;
                    density.Visibility = Visibility.Visible;
                }

                // Copies the x-sorted linked list into the array that ChartCurve takes.
                Point[] pp = new Point[pipeDenList.Count()];

                int j = 0;
                foreach (Point p in pipeDenList)
                {
                    pp[j++] = p;
                }

                graphDataList.Add(new ChartCurve(Brushes.Blue, pp, ChartLineType.PolylineType, "Density in two phase"));

            }
            else if (ModelKey == "pipel" || ModelKey == "pipeg" || ModelKey == "headerl" || ModelKey == "headerg")
            {
                // Liquid and gas keys share DenLiqList and the liquid legend entry.
                if (DenLiqList.Count != numPts)
                    throw new ApplicationException("Invalid Density level chart input data. Lists are not the same size!");

                //1. Create pipe data
                for (int i = 0; i < numPts; i++)
                {
                    double x = AxialDistanceList[i];
                    if (DataNotValid(x)) continue;

                    Point p = new Point();
                    p.X = xPixConversion * (x - xRange.Min);

                    double y = DenLiqList[i];

                    if (!DataNotValid(y))
                    {
                        p.Y = canvasChart.ActualHeight - yPixConversion * (y - yRange.Min);
                        InsertPoint(liqDenList, p);
                    }

                    densityLiqLine.Visibility = Visibility.Visible;
                    densityLiq.Visibility = Visibility.Visible;
                }

                Point[] pp = new Point[liqDenList.Count()];

                int j = 0;
                foreach (Point p in liqDenList)
                {
                    pp[j++] = p;
                }

                graphDataList.Add(new ChartCurve(Brushes.Blue, pp, ChartLineType.PolylineType, "Density in liquid"));

            }

        }

        /// <summary>
        /// Inserts the point. Always insert the point such that the list is sorted from the smallest x-value, to the greatest x-value
        /// </summary>
        /// <param name="link">The link.</param>
        /// <param name="p">The p.</param>
        void InsertPoint(LinkedList<Point> link, Point p)
        {
            // Scans linearly for the first node with a strictly greater X and inserts the point
            // before it, or at the end if no such node exists. Equal X values therefore keep their
            // arrival order: inserting X 20 into 10, 20, 30 places it after the existing 20. Each
            // insert costs O(n), so building a full curve costs O(n²).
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
        /// Joins the points in array order, which is why they have to arrive sorted by x; the
        /// stroke keeps the default thickness.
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
        /// Builds one open path of cubic Bezier segments, with segment i running from points[i] to
        /// points[i + 1] through control pair i. points needs at least one element, and each
        /// control array needs at least points.Length − 1.
        /// </summary>
        void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection pathSegmentCollection = new PathSegmentCollection();

            for (int i = 0; i < points.Length - 1; ++i)
            {
                pathSegmentCollection.Add(new BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true));
            }

            // false leaves the figure open, so the last point is not joined back to the first.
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
        /// LayoutUpdated fires on every layout pass; drawing from here means
        /// canvasChart.ActualWidth and ActualHeight are already known.
        /// </summary>
        void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        void WireData()
        {
            if (!hasDataWired)
            {
                // The flag is raised before drawing, so later layout passes, including those
                // caused by the children DrawChart adds, never redraw.
                hasDataWired = true;
                DrawChart();
            }
        }

        void DrawChart()
        {
            // AxialDistanceList and the density list for ModelKey must be set before the first
            // layout pass.
            xRange = new Range(AxialDistanceList);

            if (ModelKey == "pipe2p" || ModelKey == "header2p")
            {
                yRange = new Range(Den2PList);
            }
            else if (ModelKey == "pipel" || ModelKey == "pipeg" || ModelKey == "headerl" || ModelKey == "headerg")
            {
                yRange = new Range(DenLiqList);
            }

            // An invalid range stops the draw with an exception before anything is added to the
            // canvas.
            if (xRange.NotValid || yRange.NotValid)
                throw new ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");

            // BuildAxis fills the tick pane and returns the range the axis spans; that range, not
            // the raw data range, drives pixel scaling, so points are placed against the drawn
            // axis.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36, 72);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);

            ConvertToGraphData();

            if (graphDataList == null) return;

            foreach (ChartCurve curve in graphDataList)
            {
                // Drawing works on a copy, so the ChartCurve array itself is not changed.
                Point[] convertedPoints = new Point[curve.Points.Length];
                curve.Points.CopyTo(convertedPoints, 0);

                // Bezier types get smoothing control points from BezierSpline; every other type is
                // drawn as a straight polyline.
                if (curve.ChartLineType == ChartLineType.BezierType || curve.ChartLineType == ChartLineType.BezierKnotsType)
                {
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
                            // Shifts the 5×5 knot by half its size so it is centred on the point:
                            // a point at (80, 150) gives a square starting at (77.5, 147.5).
                            Canvas.SetLeft(knot, convertedPoints[j].X - 2.5);
                            Canvas.SetTop(knot, convertedPoints[j].Y - 2.5);
                            canvasChart.Children.Add(knot);
                        }
                    }
                }
                else
                {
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
        /// True for NaN and for positive or negative infinity; every finite value, zero included,
        /// is valid.
        /// </summary>
        static bool DataNotValid(double d)
        {
            if (double.IsNaN(d)) return true;
            if (double.IsInfinity(d)) return true;
            else return false;
        }

        /// <summary>
        /// Keeps only the index pairs where both values are finite, preserving their order, and
        /// throws when the two lists differ in length.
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

/*
 * A WPF Grid that plots velocity-type series against axial distance on the named canvas
 * `canvasChart`. The caller passes the model key to the constructor and fills the public lists
 * before the first layout pass. On the first LayoutUpdated, DrawChart chooses which lists set the
 * y range from ModelKey, builds both tick axes and calls ConvertToGraphData. That method turns the
 * data into canvas pixels, sorted by x, and fills graphDataList, which DrawChart then draws as
 * polylines or Bezier paths. xRange, yRange and graphDataList are shared by these steps and are
 * only valid in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;

using calnoVio.ScObj;
using calnoVio.ioUnit;


namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Interaction logic for VelocityChart.xaml
    /// </summary>
    public partial class VelocityChart : Grid
    {
        /// <summary>
        /// This is the keyword for current nodelink. 
        /// </summary>
        public string ModelKey { get; set; }

        /// <summary>
        /// Gets or sets the axial distance list.
        /// </summary>
        /// <value>The axial distance list.</value>
        public List<double> AxialDistanceList { get; set; }

        /// <summary>
        /// Gets or sets the Vel list.
        /// </summary>
        /// <value>The velocity list.</value>
        public List<double> VelList { get; set; }

        /// <summary>
        /// Gets or sets the SpeSound list.
        /// </summary>
        public List<double> SpeSoundList { get; set; }

        /// <summary>
        /// Two-phase series, used only when ModelKey is "pipe2p" or "header2p". Its length is
        /// checked against AxialDistanceList before plotting.
        /// </summary>
        public List<double> Vel2pList { get; set; }

        /// <summary>
        /// Optional two-phase series. When non-null it must hold at least as many items as
        /// AxialDistanceList, or indexing it throws.
        /// </summary>
        public List<double> Liq2pList { get; set; }

        /// <summary>
        /// Plotted only when Liq2pList is also non-null.
        /// </summary>
        public List<double> VapSonic2pList { get; set; }

        /// <summary>
        /// Plotted only when both Liq2pList and VapSonic2pList are non-null.
        /// </summary>
        public List<double> LiqSonic2pList { get; set; }

        /// <summary>
        /// a list of graph data points to draw 
        /// </summary>
        List<ChartCurve> graphDataList = null;

        /// <summary>
        /// Set in DrawChart to the axis range returned by AxisHelper.BuildAxis. ConvertToGraphData
        /// reads its Min and Span to place x pixels.
        /// </summary>
        Range xRange;

        /// <summary>
        /// Set in DrawChart from the lists chosen by ModelKey and then replaced by the built axis
        /// range. All y pixel positions are measured from its Min.
        /// </summary>
        Range yRange;

        /// <summary>
        /// Guard read and set only by WireData.
        /// </summary>
        bool hasDataWired = false;

        public string Msg { get; set; }

        /// <summary>
        /// Shows the velocity and speed-of-sound legend entries. The Show methods only set
        /// Visibility to Visible and never hide anything.
        /// </summary>
        public void ShowG()
        {
            velocityLine.Visibility = Visibility.Visible;
            velocity.Visibility = Visibility.Visible;
            spedOfSoundLine.Visibility = Visibility.Visible;
            spedOfSound.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows only the velocity legend entry.
        /// </summary>
        public void ShowL()
        {
            velocityLine.Visibility = Visibility.Visible;
            velocity.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows all four two-phase legend entries: velocity, liquid, vapor sonic and liquid sonic.
        /// </summary>
        public void ShowP2P()
        {
            velocity2pLine.Visibility = Visibility.Visible;
            velocity2p.Visibility = Visibility.Visible;
            Liq2pLine.Visibility = Visibility.Visible;
            Liq2p.Visibility = Visibility.Visible;
            VapSonic2pLine.Visibility = Visibility.Visible;
            VapSonic2p.Visibility = Visibility.Visible;
            LiqSonic2pLine.Visibility = Visibility.Visible;
            LiqSonic2p.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows only the two-phase velocity and liquid legend entries.
        /// </summary>
        public void ShowH2P()
        {
            velocity2pLine.Visibility = Visibility.Visible;
            velocity2p.Visibility = Visibility.Visible;
            Liq2pLine.Visibility = Visibility.Visible;
            Liq2p.Visibility = Visibility.Visible;
        }

        public VelocityChart(string model)
        {
            // Must run first, because the named text elements set below exist only after the XAML
            // is loaded.
            this.InitializeComponent();

            this.ModelKey = model;

            // Axis and legend labels are built once, here, from whatever unit UnitTool reports as
            // current for length and velocity.
            this.txtXAxis.Text = string.Format("Axis Distance. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
            this.txtYAxis.Text = string.Format("Velocity. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.VELOCITY));

            this.velocity.Text = string.Format("Velocity. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.VELOCITY));
            this.spedOfSound.Text = string.Format("Speed Of Sound. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.VELOCITY));

            this.velocity2p.Text = string.Format("Velocity. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.VELOCITY));
            this.Liq2p.Text = string.Format("Liquid. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.VELOCITY));
            this.VapSonic2p.Text = string.Format("Vapor Sonic. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.VELOCITY));
            this.LiqSonic2p.Text = string.Format("Liquid Sonic. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.VELOCITY));
        }

        /// <summary>
        /// Converts to graph data.
        /// </summary>
        private void ConvertToGraphData()
        {
            // A new list is created on each call, so curves from an earlier call are not carried
            // over.
            graphDataList = new List<ChartCurve>();
            int count = AxialDistanceList.Count;

            LinkedList<Point> velLink = new LinkedList<Point>();
            LinkedList<Point> SpeSoundLink = new LinkedList<Point>();

            LinkedList<Point> Vel2pLink = new LinkedList<Point>();
            LinkedList<Point> Liq2pLink = new LinkedList<Point>();
            LinkedList<Point> VapSonic2pLink = new LinkedList<Point>();
            LinkedList<Point> LiqSonic2pLink = new LinkedList<Point>();

            // Pixels per data unit. For example, with a canvas width of 400 and an x span of 20,
            // xSpacing is 20, so x = 7 with Min = 2 maps to 20 × 5 = 100 px. This relies on xRange
            // and yRange having been set by DrawChart.
            double xSpacing = canvasChart.ActualWidth / xRange.Span;
            double ySpacing = canvasChart.ActualHeight / yRange.Span;

            // Any ModelKey not listed here adds no curves, so DrawChart draws nothing.
            if (ModelKey == "pipel" || ModelKey == "pipeg" || ModelKey == "headerl" || ModelKey == "headerg")
            {
                VaporAndLiquidGenerate(count,
                                	   velLink,
                                	   SpeSoundLink,
                                	   xSpacing,
                                	   ySpacing);
            }
            else if (ModelKey == "pipe2p" || ModelKey == "header2p")
            {
                TwoPhaseGenerate(count,
                                 Vel2pLink,
                                 Liq2pLink,
                                 VapSonic2pLink,
                                 LiqSonic2pLink,
                                 xSpacing,
                                 ySpacing);
            }
            else if (ModelKey == "2pfjet")
            {
                NormalGenerate(count,
                               velLink,
                               xSpacing,
                               ySpacing);
            }
        }

        /// <summary>
        /// Generates the velocity curve.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <param name="velLink">The velocity link.</param>
        /// <param name="xSpacing">The x spacing.</param>
        /// <param name="ySpacing">The y spacing.</param>
        private void NormalGenerate(int count,
                                    LinkedList<Point> velLink,
                                    double xSpacing,
                                    double ySpacing)
        {
            // Only VelList is checked against the axial count. Every other list is indexed on the
            // assumption that it is long enough.
            if (VelList.Count != count)
            {
                throw new ApplicationException("Invalid Velocity level chart input data. Lists are not the same size!");
            }
            for (int i = 0; i < count; i++)
            {
                double x = AxialDistanceList[i];

                // A non-finite x drops the whole sample, because no curve can place it.
                if (DataNotValid(x))
                    continue;

                Point p = new Point();
                p.X = xSpacing * (x - xRange.Min);

                double yHeader = VelList[i];
                if (DataNotValid(yHeader) == false)
                {
                    // Canvas Y grows downward, so the value is flipped. For example, with height
                    // 300, ySpacing 10 and Min 0, a value of 5 gives 300 − 50 = 250.
                    p.Y = this.canvasChart.ActualHeight - (ySpacing * (yHeader - yRange.Min));

                    // Inserts the point in ascending x order, so the polyline never doubles back
                    // even if distances arrive unsorted.
                    InsertPoint(velLink, p);
                }
            }

            // Copies the sorted linked list into the array that ChartCurve holds.
            Point[] velPoints = new Point[velLink.Count()];

            int j = 0;
            foreach (Point p in velLink)
            {
                velPoints[j++] = p;
            }
            this.graphDataList.Add(new ChartCurve(Brushes.Blue, velPoints, ChartLineType.PolylineType, "Velocity, dB"));

            // Shows the velocity legend here, whether or not ShowL was called.
            this.velocityLine.Visibility = Visibility.Visible;
            this.velocity.Visibility = Visibility.Visible;
        }

        private void TwoPhaseGenerate(int count,
                                      LinkedList<Point> Vel2pLink,
                                      LinkedList<Point> Liq2pLink,
                                      LinkedList<Point> VapSonic2pLink,
                                      LinkedList<Point> LiqSonic2pLink,
                                      double xSpacing,
                                      double ySpacing)
        {
            // Only Vel2pList is length-checked. The other three lists are optional but must be at
            // least as long when present.
            if (Vel2pList.Count != count)
            {
                throw new ApplicationException("Invalid Velocity level chart input data. Lists are not the same size!");
            }

            for (int i = 0; i < count; i++)
            {
                double x = AxialDistanceList[i];

                if (DataNotValid(x))
                    continue;

                // A fresh set of Point values is made per sample. Point is a struct, so
                // InsertPoint stores a copy of each.
                Point velP = new Point(), liq2pP = new Point(), velSonic2pP = new Point(), liqSonic2pP = new Point();

                // All four series share the same pixel x for a given sample.
                liqSonic2pP.X = velSonic2pP.X = liq2pP.X = velP.X = xSpacing * (x - xRange.Min);

                double yHeader = Vel2pList[i];
                if (DataNotValid(yHeader) == false)
                {
                    velP.Y = this.canvasChart.ActualHeight - (ySpacing * (yHeader - yRange.Min));

                    InsertPoint(Vel2pLink, velP);
                }

                // The optional lists are nested. If Liq2pList is null, the vapor-sonic and
                // liquid-sonic curves stay empty even when their lists are set.
                if (Liq2pList != null)
                {
                    yHeader = Liq2pList[i];
                    if (DataNotValid(yHeader) == false)
                    {
                        liq2pP.Y = this.canvasChart.ActualHeight - (ySpacing * (yHeader - yRange.Min));

                        InsertPoint(Liq2pLink, liq2pP);
                    }

                    if (VapSonic2pList != null)
                    {
                        yHeader = VapSonic2pList[i];
                        if (DataNotValid(yHeader) == false)
                        {
                            velSonic2pP.Y = this.canvasChart.ActualHeight - (ySpacing * (yHeader - yRange.Min));

                            InsertPoint(VapSonic2pLink, velSonic2pP);
                        }

                        if (LiqSonic2pList != null)
                        {
                            yHeader = LiqSonic2pList[i];
                            if (DataNotValid(yHeader) == false)
                            {
                                liqSonic2pP.Y = this.canvasChart.ActualHeight - (ySpacing * (yHeader - yRange.Min));

                                InsertPoint(LiqSonic2pLink, liqSonic2pP);
                            }
                        }
                    }
                }
            }

            // Each series can have a different length, because invalid y values are skipped per
            // series.
            Point[] liq2pPoints = new Point[Liq2pLink.Count()];
            Point[] velSonic2pPoints = new Point[VapSonic2pLink.Count()];
            Point[] liqSonic2pPoints = new Point[LiqSonic2pLink.Count()];
            Point[] velPoints = new Point[Vel2pLink.Count()];

            int j = 0;
            foreach (Point p in Liq2pLink)
            {
                liq2pPoints[j++] = p;
            }

            j = 0;
            foreach (Point p in VapSonic2pLink)
            {
                velSonic2pPoints[j++] = p;
            }

            j = 0;
            foreach (Point p in LiqSonic2pLink)
            {
                liqSonic2pPoints[j++] = p;
            }

            j = 0;
            foreach (Point p in Vel2pLink)
            {
                velPoints[j++] = p;
            }

            // Curves are drawn in list order and later canvas children render on top, so velocity
            // (blue) is drawn over the other three.
            this.graphDataList.Add(new ChartCurve(Brushes.Red, liq2pPoints, ChartLineType.PolylineType, "Liquid, dB"));
            this.graphDataList.Add(new ChartCurve(Brushes.Green, velSonic2pPoints, ChartLineType.PolylineType, "Vapor Sonic, dB"));
            this.graphDataList.Add(new ChartCurve(Brushes.Orange, liqSonic2pPoints, ChartLineType.PolylineType, "Liquid Sonic, dB"));
            this.graphDataList.Add(new ChartCurve(Brushes.Blue, velPoints, ChartLineType.PolylineType, "Velocity, dB"));
        }

        /// <summary>
        /// Generates the velocity and speed of sound curves.
        /// </summary>
        /// <param name="count">The count.</param>
        private void VaporAndLiquidGenerate(int count,
                                            LinkedList<Point> velLink,
                                            LinkedList<Point> SpeSoundLink,
                                            double xSpacing,
                                            double ySpacing)
        {
            // Used for the single-phase keys. For "pipel" and "headerl", DrawChart builds the y
            // range from VelList alone.
            if (VelList.Count != count)
            {
                throw new ApplicationException("Invalid Velocity level chart input data. Lists are not the same size!");
            }

            for (int i = 0; i < count; i++)
            {
                double x = AxialDistanceList[i];

                if (DataNotValid(x))
                    continue;

                Point velP = new Point(), speSoundP = new Point();

                speSoundP.X = velP.X = xSpacing * (x - xRange.Min);

                double yHeader = VelList[i];
                if (DataNotValid(yHeader) == false)
                {
                    velP.Y = this.canvasChart.ActualHeight - (ySpacing * (yHeader - yRange.Min));

                    InsertPoint(velLink, velP);
                }

                // SpeSoundList is optional. When present, it must be at least as long as
                // AxialDistanceList.
                if (SpeSoundList != null)
                {
                    yHeader = SpeSoundList[i];
                    if (DataNotValid(yHeader) == false)
                    {
                        speSoundP.Y = this.canvasChart.ActualHeight - (ySpacing * (yHeader - yRange.Min));

                        InsertPoint(SpeSoundLink, speSoundP);
                    }
                }
            }

            Point[] velPoints = new Point[velLink.Count()];
            Point[] SpeSoundPoints = new Point[SpeSoundLink.Count()];

            int j = 0;
            foreach (Point p in velLink)
            {
                velPoints[j++] = p;
            }

            j = 0;
            foreach (Point p in SpeSoundLink)
            {
                SpeSoundPoints[j++] = p;
            }

            // Speed of sound is added first, so the velocity line is drawn over it.
            this.graphDataList.Add(new ChartCurve(Brushes.Red, SpeSoundPoints, ChartLineType.PolylineType, "Speed of sound, dB"));
            this.graphDataList.Add(new ChartCurve(Brushes.Blue, velPoints, ChartLineType.PolylineType, "Velocity, dB"));
        }

        /// <summary>
        /// Inserts the point.
        /// </summary>
        /// <param name="link">The link.</param>
        /// <param name="p">The p.</param>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            // Does an insertion sort on x by walking from the head. A point goes before the first
            // node with a strictly larger x, so equal x values keep arrival order. For example,
            // inserting x 20 into (10, 30) places it before 30, and inserting 30 appends it after
            // the existing 30. Already-sorted input walks the whole list on each insert, giving
            // quadratic total cost.
            LinkedListNode<Point> node = link.First;
            while (true)
            {
                if (node == null)
                {
                    link.AddLast(p);
                    break;
                }
                if (node.Value.X > p.X)
                {
                    link.AddBefore(node, p);
                    break;
                }
                node = node.Next;
            }
        }

        /// <summary>
        /// Draws the polyline chart data.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <param name="points">The points.</param>
        private void DrawPolylineChartData(SolidColorBrush color,
                                           Point[] points)
        {
            // The polyline is left at the default stroke thickness of 1, unlike the Bezier path,
            // which uses 2.
            Polyline curvePoints = new Polyline();
            for (int i = 0; i < points.Length; i++)
                curvePoints.Points.Add(points[i]);
            curvePoints.Stroke = color;
            canvasChart.Children.Add(curvePoints);
        }

        /// <summary>
        /// Draws the bezier chart data.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <param name="points">The points.</param>
        /// <param name="firstControlPoints">The first control points.</param>
        /// <param name="secondControlPoints">The second control points.</param>
        private void DrawBezierChartData(SolidColorBrush color,
                                         Point[] points,
                                         Point[] firstControlPoints,
                                         Point[] secondControlPoints)
        {
            PathSegmentCollection ps = new PathSegmentCollection();
            // Builds one cubic segment per consecutive pair of points. Both control arrays
            // therefore need at least points.Length − 1 entries.
            for (int i = 0; i < points.Length - 1; i++)
            {
                ps.Add(new BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true));
            }

            // The figure starts at points[0], so an empty array throws here. The false argument
            // leaves the figure open.
            PathFigure pf = new PathFigure(points[0], ps, false);
            PathGeometry pg = new PathGeometry(new[] { pf });

            Path p = new Path()
            {
                Stroke = color,
                Data = pg,
                StrokeThickness = 2
            };
            this.canvasChart.Children.Add(p);
        }

        /// <summary>
        /// Handles the LayoutUpdated event of the Grid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            // LayoutUpdated fires after every layout pass. WireData makes sure only the first one
            // draws.
            WireData();
        }

        private void WireData()
        {
            if (hasDataWired == false)
            {
                // The flag is set before DrawChart runs, so the LayoutUpdated events that drawing
                // itself triggers (adding ticks and shapes) do not re-enter. It also stays set if
                // DrawChart throws, so the chart is built at most once, using the canvas size from
                // the first layout pass.
                hasDataWired = true;
                DrawChart();
            }
        }

        private void DrawChart()
        {
            // The x range always comes from AxialDistanceList, whatever the model.
            xRange = new Range(AxialDistanceList);

            if (ModelKey == "pipe2p" || ModelKey == "header2p")
            {
                // For two-phase models, the y range is widened to cover all four two-phase series.
                yRange = new Range(Vel2pList).Merge(Liq2pList).Merge(LiqSonic2pList).Merge(VapSonic2pList);
            }
            else if (ModelKey == "pipel" || ModelKey == "headerl")
            {
                yRange = new Range(VelList);
            }
            else if (ModelKey == "pipeg" || ModelKey == "headerg")
            {
                yRange = new Range(VelList).Merge(SpeSoundList);
            }
            else if (ModelKey == "2pfjet")
            {
                yRange = new Range(VelList);
            }

            // Stops before any drawing if either range is not valid, for example when no usable
            // data was supplied.
            if (xRange.NotValid || yRange.NotValid)
            {
                throw new ApplicationException
                ("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            // BuildAxis fills the tick panes and returns the range that is then used for pixel
            // mapping. The x and y axes use different tick intervals and a different final flag.
            xRange = AxisHelper.BuildAxis(this.paneXTicks, xRange, new TickInterval(2, 2, 1), true);
            yRange = AxisHelper.BuildAxis(this.paneYTicks, yRange, new TickInterval(10, 1, 10), false);
            // Must follow the axis build, because the pixel conversion reads the axis ranges and
            // the canvas's actual size.
            ConvertToGraphData();

            if (graphDataList == null) return;

            foreach (ChartCurve data in graphDataList)
            {
                // The drawing below works on a copy of each curve's points rather than on the
                // ChartCurve's own array.
                Point[] points = new Point[data.Points.Length];
                data.Points.CopyTo(points, 0);
                if (data.ChartLineType == ChartLineType.BezierType ||
                    data.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] controlPoints1;
                    Point[] controlPoints2;
                    // Computes the two control points for each segment so the Bezier curve passes
                    // through every data point.
                    BezierSpline.GetCurveControlPoints(points, out controlPoints1, out controlPoints2);
                    DrawBezierChartData(data.Color, points, controlPoints1, controlPoints2);
                    // The knot variant also marks each data point with a square.
                    if (data.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            Rectangle r = new Rectangle()
                            {
                                Stroke = data.Color,
                                Fill = data.Color,
                                Height = 5,
                                Width = 5
                            };
                            // Offsets by half of the 5-pixel square so that the square is centered
                            // on the data point.
                            Canvas.SetLeft(r, points[i].X - 2.5);
                            Canvas.SetTop(r, points[i].Y - 2.5);
                            this.canvasChart.Children.Add(r);
                        }
                    }
                }
                else
                {
                    DrawPolylineChartData(data.Color, points);
                    // The curves built in this class are all PolylineType, so they draw as lines
                    // without knot squares.
                    if (data.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            Rectangle r = new Rectangle()
                            {
                                Stroke = data.Color,
                                Fill = data.Color,
                                Height = 5,
                                Width = 5
                            };
                            Canvas.SetLeft(r, points[i].X - 2.5);
                            Canvas.SetTop(r, points[i].Y - 2.5);
                            this.canvasChart.Children.Add(r);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Treats NaN, positive infinity and negative infinity as unusable. Every other double,
        /// including zero and negative values, is accepted.
        /// </summary>
        private static bool DataNotValid(double d)
        {
            if (double.IsNaN(d))
                return true;
            if (double.IsInfinity(d))
                return true;

            return false;
        }

        /// <summary>
        /// Keeps only the index pairs where both x and y are finite, so the two output lists stay
        /// aligned and equal in length. For example, x (1, NaN, 3) with y (4, 5, ∞) keeps only (1,
        /// 4). Lists of different lengths throw after the output lists have been allocated.
        /// </summary>
        private static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList, out List<double> newYList)
        {
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());

            int count = xList.Count();
            if (yList.Count() != xList.Count)
            {
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            }
            for (int i = 0; i < count; i++)
            {
                if (DataNotValid(xList[i]) == false &&
                    DataNotValid(yList[i]) == false)
                {
                    newXList.Add(xList[i]);
                    newYList.Add(yList[i]);
                }
            }
        }
    }

    public class XYData
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}

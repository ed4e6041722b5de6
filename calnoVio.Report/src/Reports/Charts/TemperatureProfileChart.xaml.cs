/*
 * Draws a WPF temperature chart, against axial distance or time, for several model kinds chosen by
 * a string key. The constructor sets the axis and legend labels for the key, and the caller then
 * fills the public data lists. The first LayoutUpdated event calls DrawChart once. DrawChart
 * measures the data ranges, builds tick axes through AxisHelper, turns each valid data pair into
 * canvas pixels kept in X order in a linked list, and adds one polyline per curve to canvasChart.
 * The lists must therefore be set before the first layout pass. TickInterval produces 1–9 steps
 * per decade for axis ticks, and TwoLineData pairs two Y series with one shared X list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Shapes;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    public partial class TemperatureProfileChart : Grid 
    {
        /// <summary>
        /// Curves in canvas pixel coordinates, rebuilt by ConvertToGraphData and then drawn by
        /// DrawChart in the order they were added.
        /// </summary>
        private List<ChartCurve> graphDataList;
        /// <summary>
        /// xRange and yRange first hold the data extent and are then replaced by the ranges
        /// AxisHelper returns. Every pixel mapping uses the replaced ranges, so points line up with
        /// the drawn ticks.
        /// </summary>
        private Range xRange;
        private Range yRange;
        /// <summary>
        /// Guards against drawing more than once, since LayoutUpdated fires on every layout pass,
        /// including the passes caused by adding shapes to the canvas.
        /// </summary>
        private bool hasDataWired = false;
        
        /// <summary>
        /// Chooses the labels in the constructor, the ranges in DrawChart and the set of curves in
        /// ConvertToGraphData. A key matched by none of these keeps the XAML defaults and gets no
        /// curves.
        /// </summary>
        public string ModelKey { get; set; }


        /// <summary>
        /// X values shared by TempList, StagList and InnWallList, matched by index. In the pool
        /// models BubPointList is also indexed against this list.
        /// </summary>
        public List<double> AxialDistanceList { get; set; }
        /// <summary>
        /// X values for DewPointList only, matched by index. Both lists must have the same length
        /// when this one is non-null.
        /// </summary>
        public List<double> DewAxialDistanceList { get; set; }
        /// <summary>
        /// X values for BubPointList in the "pipel" model. The two lists must have the same length
        /// when this one is non-null.
        /// </summary>
        public List<double> BubAxialList { get; set; }
        public List<double> TempList { get; set; }
        public List<double> StagList { get; set; }
        public List<double> InnWallList { get; set; }
        public List<double> DewPointList { get; set; }
        public List<double> BubPointList { get; set; }
        public string Msg { get; set; }

        /// <summary>
        /// Changes only the visibility of these two named elements. Whether a dew curve is drawn
        /// depends on DewAxialDistanceList, not on this call; the other Show methods follow the
        /// same pattern.
        /// </summary>
        public void ShowDew()
        {
            dewLine.Visibility = Visibility.Visible;
            dewPoint.Visibility = Visibility.Visible;
        }

        public void ShowStag()
        {
            stagLine.Visibility = Visibility.Visible;
            stag.Visibility = Visibility.Visible;
        }

        public void ShowInnwall()
        {
            innLine.Visibility = Visibility.Visible;
            innWall.Visibility = Visibility.Visible;
        }

        public void showBub()
        {
            bubLine.Visibility = Visibility.Visible;
            bubPoint.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Sets the axis titles and legend text from the key and the current display units. Keys
        /// outside these branches, such as "2pfjet", keep the label text from the XAML.
        /// </summary>
        public TemperatureProfileChart(string model)
        {
            ModelKey = model;

            // Must run before the lines below, because it creates the named elements they write
            // to.
            InitializeComponent();
            // Pipe and header models plot temperature along the axial distance, in the current
            // length unit.
            if (ModelKey == "pipeg" || ModelKey == "pipel" || ModelKey == "pipe2p" || ModelKey == "header2p" || ModelKey == "headerl"
                || ModelKey == "headerg")
            {
                txtXAxis.Text = string.Format("Axis Distance. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                txtYAxis.Text = string.Format("Temperature. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));

                temp.Text = string.Format("Fluid Temperature. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                stag.Text = string.Format("Stag. Temp. Temp. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                innWall.Text = string.Format("Inn Wall Adiabic. Temp. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                dewPoint.Text = string.Format("Dew Point. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                bubPoint.Text = string.Format("Bub Point. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
            }
            else if(ModelKey == "m2p" || ModelKey == "mugf")
            {
                // Vessel models plot one contents temperature over time and retitle the chart.
                lblTitle.Content = "Temperature History";
                txtXAxis.Text =  string.Format("Time. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                txtYAxis.Text = string.Format("Vessel Contents Temperature. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));

                temp.Text = string.Format("Vessel contents Temperature. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));

            }
            else if(ModelKey == "lpool" || ModelKey == "hcfp")
            {
                // Pool models reuse the stag and innWall legend entries for the spill surface and
                // bulk liquid temperatures.
                txtXAxis.Text = string.Format("Time. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
                txtYAxis.Text = string.Format("Temperature. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));

                temp.Text = string.Format("Liquid Surface. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                stag.Text = string.Format("Spill Surface. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                innWall.Text = string.Format("Liquid Bulk. Temp. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                bubPoint.Text = string.Format("Bub Point. {0}", ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
            }
        }

        /// <summary>
        /// Needs xRange and yRange already set by DrawChart and the canvas already measured,
        /// because the pixel scale comes from ActualWidth and ActualHeight.
        /// </summary>
        private void ConvertToGraphData()
        {
            // Link chart x/y axis with real temperature.
            graphDataList = new List<ChartCurve>();

            int count = AxialDistanceList.Count;

            var tempLink = new LinkedList<Point>();
            var stagLink = new LinkedList<Point>();
            var innWallLink = new LinkedList<Point>();
            var bubPointLink = new LinkedList<Point>();
            // Pixels per data unit. For example, a 400-pixel-wide canvas with an x span of 50
            // gives 8 pixels per unit, so x = 10 over a minimum of 0 lands at pixel 80.
            double xSpacing = canvasChart.ActualWidth / xRange.Span;
            double ySpacing = canvasChart.ActualHeight / yRange.Span;

            // Each branch adds its own curves to graphDataList. The key sets here differ slightly
            // from those in DrawChart, so a new model key has to be added in both places.
            if (ModelKey == "pipeg" || ModelKey == "headerg" || ModelKey == "mugf")
            {
                VaporWithDew(count, tempLink, stagLink, innWallLink, xSpacing, ySpacing);
            }
            else if(ModelKey == "pipel")
            {
                LiquidWithBubble(count, tempLink, bubPointLink, xSpacing, ySpacing);
            }
            else if(ModelKey == "pipe2p" || ModelKey == "header2p" || ModelKey == "headerl" || ModelKey == "m2p" 
                || ModelKey == "2pfjet")
            {
                TwoPhase(count, tempLink, xSpacing, ySpacing);
            }
            else if(ModelKey == "lpool" || ModelKey == "hcfp")
            {
                LiquidPools(count, tempLink, stagLink, innWallLink, bubPointLink, xSpacing, ySpacing);
            }
        }

        /// <summary>
        /// Builds a single temperature curve. It throws if TempList and AxialDistanceList differ in
        /// length.
        /// </summary>
        private void TwoPhase(int count,LinkedList<Point> tempLink, double xSpacing,  double ySpacing)
        {
            if (TempList.Count != count)
            {
                throw new ApplicationException("Invalid Temperature chart input data. Lists are not the same size!");
            }

            for (int i = 0; i < count; i++)
            {
                // For "2pfjet" the x value is turned into its base-10 exponent (100 becomes 2)
                // before mapping, to match the log axis DrawChart builds for that key.
                double x = ModelKey == "2pfjet" ? Math.Log10(AxialDistanceList[i]) : AxialDistanceList[i];
                // A NaN or infinite x drops the whole index. A bad y drops only that point, so the
                // curve joins its neighbours across the gap.
                if (!DataNotValid(x))
                {
                    var p11 = new Point();
                    p11.X = xSpacing * (x - xRange.Min);
                    double y = TempList[i];
                    if (!DataNotValid(y))
                    {
                        // Canvas Y grows downward, so the value is flipped. With a height of 300,
                        // a y minimum of 20 and 5 pixels per unit, y = 50 maps to 300 − 150 = 150.
                        p11.Y = canvasChart.ActualHeight - ySpacing * (y - yRange.Min);
                        InsertPoint(tempLink, p11);
                    }
                }
            }

            // Copies the X-sorted linked list into the array that ChartCurve stores.
            Point[] tempArray = new Point[tempLink.Count()];

            int counter = 0;
            foreach (var p11 in tempLink)
            {
                tempArray[counter++] = p11;
            }

            graphDataList.Add(new ChartCurve(Brushes.Blue, tempArray, ChartLineType.PolylineType, "Temperature"));
        }

        /// <summary>
        /// Builds the temperature curve from AxialDistanceList and TempList, then adds an optional
        /// bubble point curve that has its own X list.
        /// </summary>
        private void LiquidWithBubble(int count, LinkedList<Point> tempLink,LinkedList<Point> bubPointLink, double xSpacing, double ySpacing)
        {
            if (TempList.Count != count)
            {
                throw new ApplicationException("Invalid Temperature chart input data. Lists are not the same size!");
            }

            for (int i = 0; i < count; i++)
            {
                double x = AxialDistanceList[i];
                if (!DataNotValid(x))
                {
                    var p11 = new Point();
                    p11.X = xSpacing * (x - xRange.Min);
                    double y = TempList[i];
                    if (!DataNotValid(y))
                    {
                        p11.Y = canvasChart.ActualHeight - ySpacing * (y - yRange.Min);
                        InsertPoint(tempLink, p11);
                    }
                }
            }

            Point[] tempArray = new Point[tempLink.Count()];

            int counter = 0;
            foreach (var p11 in tempLink)
            {
                tempArray[counter++] = p11;
            }

            graphDataList.Add(new ChartCurve(Brushes.Blue, tempArray, ChartLineType.PolylineType, "Temperature"));

            bubPointLink = new LinkedList<Point>();
            // The bubble curve is added only when BubAxialList is non-null, and then BubPointList
            // must exist with the same length or an exception is thrown.
            if (BubAxialList != null)
            {
                int setCount = BubAxialList.Count;
                if (BubPointList.Count != setCount)
                {
                    throw new ApplicationException("Invalid Temperature Dew chart input data. Lists are not the same size!");
                }

                for (int i = 0; i < setCount; i++)
                {
                    // Obtain axis distance.
                    double x = BubAxialList[i];
                    if (!DataNotValid(x))
                    {
                        Point pointP = new Point();
                        pointP.X = xSpacing * (x - xRange.Min);
                        double y = BubPointList[i];
                        if (!DataNotValid(y))
                        {
                            pointP.Y = canvasChart.ActualHeight - ySpacing * (y - yRange.Min);
                            InsertPoint(bubPointLink, pointP);
                        }
                    }
                }

                Point[] bubPointArray = new Point[bubPointLink.Count()];

                int c = 0;
                foreach (var p11 in bubPointLink)
                {
                    bubPointArray[c++] = p11;
                }

                graphDataList.Add(new ChartCurve(Brushes.Red, bubPointArray, ChartLineType.PolylineType, "Bubble Point Temperature"));
            }
        }


        /// <summary>
        /// Builds four curves (liquid surface, spill surface, bulk liquid and bubble point), all
        /// indexed against AxialDistanceList. The optional lists must each be at least as long as
        /// it.
        /// </summary>
        private void LiquidPools(int count, LinkedList<Point> tempLink,  LinkedList<Point> stagLink, LinkedList<Point> innWallLink, LinkedList<Point> bubPointLink, double xSpacing, double ySpacing)
        {
            for (int i = 0; i < count; i++)
            {
                // Obtain axis distance.
                double x = AxialDistanceList[i];
                if (!DataNotValid(x))
                {
                    Point pointTemp = new Point();
                    pointTemp.X = xSpacing * (x - xRange.Min);
                    double y = TempList[i];
                    if (!DataNotValid(y))
                    {
                        pointTemp.Y = canvasChart.ActualHeight - ySpacing * (y - yRange.Min);
                        InsertPoint(tempLink, pointTemp);
                    }

                    var pointStag = new Point();
                    var pointInnWall = new Point();
                    var pointBubPoint = new Point();
                    // All series at one index share the same pixel X. Each series gets its own Y
                    // only when its value is valid.
                    pointStag.X = pointInnWall.X = pointBubPoint.X = xSpacing * (x - xRange.Min);

                    // A null list yields NaN here, which DataNotValid rejects, so a missing series
                    // contributes no points rather than throwing.
                    if (StagList != null || InnWallList != null || BubPointList != null)
                    {

                        double stag = StagList != null ? StagList[i] : double.NaN;
                        if (!DataNotValid(stag))
                        {
                            pointStag.Y = canvasChart.ActualHeight - ySpacing * (stag - yRange.Min);
                            InsertPoint(stagLink, pointStag);
                        }

                        double innWall = InnWallList != null ? InnWallList[i] : double.NaN;
                        if (!DataNotValid(innWall))
                        {
                            pointInnWall.Y = canvasChart.ActualHeight - ySpacing * (innWall - yRange.Min);
                            InsertPoint(innWallLink, pointInnWall);
                        }

                        // Bubble point values are paired with AxialDistanceList by index here,
                        // unlike "pipel", which uses BubAxialList.
                        double bubPoint = BubPointList != null ? BubPointList[i] : double.NaN;
                        if (!DataNotValid(bubPoint))
                        {
                            pointBubPoint.Y = canvasChart.ActualHeight - ySpacing * (bubPoint - yRange.Min);
                            InsertPoint(bubPointLink, pointBubPoint);
                        }
                    }
                }

            }

            Point[] tempArray = new Point[tempLink.Count()];
            Point[] stagArray = new Point[stagLink.Count()];
            Point[] innWallArray = new Point[innWallLink.Count()];
            Point[] bubPointArray = new Point[bubPointLink.Count()];
            int counter = 0;
            foreach (var p11 in tempLink)
            {
                tempArray[counter++] = p11;
            }

            counter = 0;
            foreach (var p22 in stagLink)
            {
                stagArray[counter++] = p22;
            }

            counter = 0;
            foreach (var p11 in innWallLink)
            {
                innWallArray[counter++] = p11;
            }

            counter = 0;
            foreach (var p33 in bubPointLink)
            {
                bubPointArray[counter++] = p33;
            }

            // All four curves are added even when a series has no points. An empty polyline draws
            // nothing, and the list order sets the drawing order.
            graphDataList.Add(new ChartCurve(Brushes.Blue, tempArray, ChartLineType.PolylineType, "Temperature"));
            graphDataList.Add(new ChartCurve(Brushes.Orange, stagArray, ChartLineType.PolylineType, "Spill surface"));
            graphDataList.Add(new ChartCurve(Brushes.Green, innWallArray, ChartLineType.PolylineType, "Liquid Bulk"));
            graphDataList.Add(new ChartCurve(Brushes.Plum, bubPointArray, ChartLineType.PolylineType, "Bubble Point Temperature"));
        }

        /// <summary>
        /// Builds the temperature, stagnation and inner wall curves on the shared axial X values,
        /// then an optional dew curve on its own X list. It throws if TempList and
        /// AxialDistanceList differ in length.
        /// </summary>
        private void VaporWithDew(int count,LinkedList<Point> tempLink, LinkedList<Point> stagLink, LinkedList<Point> innWallLink, double xSpacing, double ySpacing)
        {
            if(TempList.Count != count)
            {
                throw new ApplicationException("Invalid Temperature chart input data. Lists are not the same size!");
            }

            for (int i = 0; i < count; i++)
            {
                // Obtain axis distance.
                double x = AxialDistanceList[i];
                if (!DataNotValid(x))
                {
                    Point pointTemp = new Point();
                    Point pointStag= new Point();
                    Point pointInnWall = new Point();
                    pointTemp.X = pointStag.X = pointInnWall.X = xSpacing * (x - xRange.Min);
                    double y = TempList[i];
                    if (!DataNotValid(y))
                    {
                        pointTemp.Y = canvasChart.ActualHeight - ySpacing * (y - yRange.Min);
                        InsertPoint(tempLink, pointTemp);
                    }

                    // StagList and InnWallList are read only when at least one exists. A missing
                    // one becomes NaN and is skipped for every index.
                    if (StagList != null || InnWallList != null)
                    {

                        double stag = StagList != null ? StagList[i] : double.NaN;
                        if (!DataNotValid(stag))
                        {
                            pointStag.Y = canvasChart.ActualHeight - ySpacing * (stag - yRange.Min);
                            InsertPoint(stagLink, pointStag);
                        }

                        double innWall = InnWallList != null ? InnWallList[i] : double.NaN;
                        if (!DataNotValid(innWall))
                        {
                            pointInnWall.Y = canvasChart.ActualHeight - ySpacing * (innWall - yRange.Min);
                            InsertPoint(innWallLink, pointInnWall);
                        }
                    }
                }
     
            }

            Point[] tempArray = new Point[tempLink.Count()];
            Point[] stagArray = new Point[stagLink.Count()];
            Point[] innWallArray = new Point[innWallLink.Count()];

            int counter = 0;
            foreach (var p11 in tempLink)
            {
                tempArray[counter++] = p11;
            }

            counter = 0;
            foreach (var p22 in stagLink)
            {
                stagArray[counter++] = p22;
            }

            counter  = 0;
            foreach (var p11 in innWallLink)
            {
                innWallArray[counter++] = p11;
            }

            // These three curves are always added, in this order, even if some are empty.
            graphDataList.Add(new ChartCurve(Brushes.Blue, tempArray, ChartLineType.PolylineType, "Temperature"));
            graphDataList.Add(new ChartCurve(Brushes.Orange, stagArray, ChartLineType.PolylineType, "Stagnation Temperature"));
            graphDataList.Add(new ChartCurve(Brushes.Green, innWallArray, ChartLineType.PolylineType, "Inner Wall Adiabtic Temperature With Recovery"));

            var dewLink = new LinkedList<Point>();
            // The dew curve is added only when DewAxialDistanceList is non-null. DewPointList must
            // then have the same length or an exception is thrown.
            if (DewAxialDistanceList != null)
            {
                int setCount = DewAxialDistanceList.Count;
                if(DewPointList.Count != setCount)
                {
                    throw new ApplicationException("Invalid Temperature Dew chart input data. Lists are not the same size!");
                }

                for (int i = 0; i < setCount; i++)
                {
                    // Obtain axis distance.
                    double x = DewAxialDistanceList[i];
                    if (!DataNotValid(x))
                    {
                        Point pointP = new Point();
                        pointP.X = xSpacing * (x - xRange.Min);
                        double y = DewPointList[i];
                        if (!DataNotValid(y))
                        {
                            pointP.Y = canvasChart.ActualHeight - ySpacing * (y - yRange.Min);
                            InsertPoint(dewLink, pointP);
                        }
                    }
                }

                Point[] dewArray = new Point[dewLink.Count()];

                int c = 0;
                foreach (var p11 in dewLink)
                {
                    dewArray[c++] = p11;
                }

                graphDataList.Add(new ChartCurve(Brushes.Red, dewArray, ChartLineType.PolylineType, "Fluid Temperature"));
            }
        }

        /// <summary>
        /// Insertion sort step that keeps the list ordered by X, so data given out of order still
        /// draws as a left-to-right line. For example, adding X = 3 to 1, 3, 5 places it after the
        /// existing 3, because only a strictly larger X stops the scan; equal X values keep their
        /// arrival order.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            var current = link.First;
            while (true)
            {
                if (current is null)
                {
                    link.AddLast(p);
                    break;
                }
                else if (current.Value.X > p.X)
                {
                    // This is the first node with a larger X, so placing the point before it keeps
                    // the order.
                    link.AddBefore(current, p);
                    break;
                }
                else
                {
                    current = current.Next;
                }
            }
        }

        /// <summary>
        /// Joins the points in array order, which is already sorted by X, and leaves the line at
        /// the default stroke thickness.
        /// </summary>
        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            Polyline polyline = new Polyline();
            for (int i = 0; i < points.Length; i++)
            {
                polyline.Points.Add(points[i]);
            }
            polyline.Stroke = color;
            canvasChart.Children.Add(polyline);
        }

        /// <summary>
        /// Draws one cubic Bézier segment between each pair of neighbouring points. It needs at
        /// least one point, because the figure starts at points[0], and control arrays with at
        /// least points.Length − 1 entries.
        /// </summary>
        private void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection pathSegmentCollection = new PathSegmentCollection();

            // Segment i runs from points[i] to points[i + 1], using the i-th entries of both
            // control arrays.
            for (int i = 0; i < points.Length - 1; i++)
            {
                pathSegmentCollection.Add(
                    new BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true));
            }
            PathFigure pathFigure = new PathFigure(points[0], pathSegmentCollection, false);

            PathGeometry pathGeometry = new PathGeometry(new PathFigure[] { pathFigure });

            Path path = new Path()
            {
                Stroke = color,
                Data = pathGeometry,
                StrokeThickness = 2
            };
            canvasChart.Children.Add(path);
        }

        /// <summary>
        /// Drawing waits for layout so that canvasChart has its real ActualWidth and ActualHeight,
        /// which the pixel scale divides by.
        /// </summary>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }
        private void WireData()
        {
            if (!hasDataWired)
            {
                // The flag is set before drawing, so the layout passes triggered by the new canvas
                // children, or a throw inside DrawChart, never start a second draw.
                hasDataWired = true;
                DrawChart();
            }
        }
        /// <summary>
        /// Computes the data ranges for the model key, replaces them with tick-aligned axis ranges,
        /// converts the data to pixel curves, and adds the shapes to canvasChart.
        /// </summary>
        private void DrawChart()
        {
            // Calculates x and y ranges.
            if (ModelKey == "pipeg" || ModelKey == "headerg")
            {
                xRange = new Range(AxialDistanceList).Merge(DewAxialDistanceList);
                yRange = new Range(TempList).Merge(StagList).Merge(InnWallList).Merge(DewPointList);
            }
            else if(ModelKey == "pipel")
            {
                xRange = new Range(AxialDistanceList).Merge(BubAxialList);
                yRange = new Range(TempList).Merge(BubPointList);
            }
            else if (ModelKey == "pipe2p" || ModelKey == "header2p" || ModelKey == "headerl")
            {
                xRange = new Range(AxialDistanceList);
                yRange = new Range(TempList);
            }
            else if(ModelKey == "m2p" || ModelKey == "mugf" || ModelKey == "2pfjet")
            {
                xRange = new Range(AxialDistanceList);
                yRange = new Range(TempList);
            }
            else if(ModelKey == "lpool" || ModelKey == "hcfp")
            {
                xRange = new Range(AxialDistanceList);
                yRange = new Range(TempList).Merge(StagList).Merge(InnWallList).Merge(BubPointList);
            }
            // An invalid range means there is no usable data, so the chart stops here with an
            // exception instead of scaling by a bad span.
            if (xRange.NotValid || yRange.NotValid)
            {
                throw new ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            // Build axes;
            if (ModelKey == "2pfjet")
            {
                // The x axis is logarithmic for "2pfjet", matching the Log10 mapping in TwoPhase.
                // The y axis is built the same way as for the other models.
                xRange = AxisHelper.BuildLogAxis(paneXTicks, xRange, true, true, -2, 2);
                yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10d), false, false, "0.#####", 36.0d, 72.0d);
            }
            else
            {
                // Linear x ticks start from a TickInterval of 2 stepping by 1, and y ticks start
                // from 10 stepping by 10. TickInterval grows each step by a factor of ten per
                // decade.
                xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1d), true, false, "0.#####", 36.0d, 72.0d);
                yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10d), false, false, "0.#####", 36.0d, 72.0d);
            }

            // Links axis with real data.
            ConvertToGraphData();
            // Stops when no curves were built, leaving only the axes.
            if (graphDataList == null) return;

            foreach (ChartCurve curve in graphDataList)
            {
                var points = new Point[curve.Points.Length];
                // Drawing works on a copy, so computing control points never alters the array
                // stored in the curve.
                curve.Points.CopyTo(points, 0);
                if (curve.ChartLineType == ChartLineType.BezierType || curve.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] firstControlPoints;
                    Point[] secondControlPoints;
                    // The control points are derived from the whole point sequence, so the Bézier
                    // segments pass through every data point.
                    BezierSpline.GetCurveControlPoints(points, out firstControlPoints, out secondControlPoints);

                    DrawBezierChartData(curve.Color, points, firstControlPoints, secondControlPoints);

                    if (curve.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            Rectangle rect = new Rectangle()
                            {
                                Stroke = curve.Color,
                                Fill = curve.Color,
                                Height = 5,
                                Width = 5
                            };

                            // Offsets by half the 5-pixel size so each knot square is centred on
                            // its data point.
                            Canvas.SetLeft(rect, points[i].X - 2.5);
                            Canvas.SetTop(rect, points[i].Y - 2.5);

                            canvasChart.Children.Add(rect);

                        }
                    }
                }
                else
                {
                    DrawPolylineChartData(curve.Color, points);
                    if (curve.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        for (int i = 0; i < points.Length; i++)
                        {
                            Rectangle rect = new Rectangle()
                            {
                                Stroke = curve.Color,
                                Fill = curve.Color,
                                Height = 5,
                                Width = 5
                            };

                            Canvas.SetLeft(rect, points[i].X - 2.5);
                            Canvas.SetTop(rect, points[i].Y - 2.5);

                            canvasChart.Children.Add(rect);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for NaN and for either infinity. Finite values, including zero and
        /// negatives, count as valid.
        /// </summary>
        private static bool DataNotValid(double d)
        {
            if (double.IsNaN(d)) return true;
            if (double.IsInfinity(d)) return true;
            return false;
        }

        /// <summary>
        /// Keeps only the index pairs where both x and y are finite, so the two output lists stay
        /// matched by index.
        /// </summary>
        private static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList, out List<double> newYList)
        {
            //Removes points where x or y is NaN or infinity.
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());
            int count = xList.Count();
            // The length check runs after the output lists are created. When the lengths differ,
            // nothing is filtered and an exception is thrown.
            if (yList.Count() != xList.Count)
            {
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            }
            for (int i = 0; i < count; i++)
            {
                if (!DataNotValid(xList[i]) && !DataNotValid(yList[i]))
                {
                    newXList.Add(xList[i]);
                    newYList.Add(yList[i]);
                }
            }
        }
    }


    /// <summary>
    /// Tick step generator that walks 1 to 9 times a power of ten: State is the current multiplier
    /// and BaseSetp is the amount added per step.
    /// </summary>
    public class TickInterval
    {
        public TickInterval(double val, int state, double baseStep)
        {
            Val = val;
            State = state;
            BaseSetp = baseStep;
        }
        public int State { get; private set; }
        public double Val { get; private set; }
        public double BaseSetp { get; private set; }
        /// <summary>
        /// Starting from (10, 1, 10), it gives 20, 30 and so on up to 90 with State 9. The next
        /// call gives 100, resets State to 1 and raises the step to 100, so the call after that
        /// gives 200.
        /// </summary>
        public void Increase()
        {
            Val += BaseSetp;
            if (State == 9)
            {
                State = 1;
                BaseSetp *= 10.0;
            }
            else
            {
                State++;
            }
        }

        /// <summary>
        /// Undoes Increase by adjusting the step before subtracting. From 100 with State 1 and step
        /// 100, the step drops to 10 and Val returns to 90 with State 9.
        /// </summary>
        public void Decrease()
        {
            if (State == 1)
            {
                State = 9;
                BaseSetp = BaseSetp / 10;
            }
            else
            {
                State--;
            }
            Val -= BaseSetp;
        }

    }

    /// <summary>
    /// Pairs two Y series with one shared X list into two XYData lists of equal length. It throws
    /// unless all three input lists have the same count.
    /// </summary>
    public class TwoLineData
    {
        public TwoLineData(List<double> yList1, List<double> yList2, List<double> xList)
        {
            int count = yList1.Count;
            if(yList2.Count != count || xList.Count != count)
            {
                throw new ApplicationException("Array is not the same size for the constructor of TwoLineData!");
            }

            Line1 = new List<XYData>();
            Line2 = new List<XYData>();
            for (int i = 0; i < count; i++)
            {
                var line1 = new XYData
                {
                    X = xList[i],
                    Y = yList1[i],
                };

                var line2 = new XYData
                {
                    X = xList[i],
                    Y = yList2[i],
                };

                Line1.Add(line1);
                Line2.Add(line2);
            }
        }

        public List<XYData> Line1 { get; private set; }
        public List<XYData> Line2 { get; private set; }
    }
}

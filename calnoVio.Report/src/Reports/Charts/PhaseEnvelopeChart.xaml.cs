/*
 * Draws a phase-envelope chart for the "iflow" model. Four temperature/pressure series become
 * blue, green, orange and purple polylines on CanvasChart, and AxisHelper fills the tick panes.
 * The list properties must be set before the first layout pass, because Grid_LayoutUpdated calls
 * WireData, and WireData runs DrawChart once per instance. DrawChart takes the axis ranges from
 * the unsuffixed series alone and lets BuildAxis snap them to ticks. ConvertToGraphData then
 * scales every series into pixels against those ranges and sorts each one by X before drawing.
 * Scaling reads CanvasChart.ActualWidth and ActualHeight, so it only gives usable positions after
 * layout.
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
    public partial class PhaseEnvelopeChart : Grid
    {
        #region Constructor and Data members

        /// <summary>
        /// Curves built by ConvertToGraphData; null until the first layout pass reaches DrawChart,
        /// which returns early while it stays null.
        /// </summary>
        private List<ChartCurve> graphDataList;
        /// <summary>
        /// Compared against "iflow" in the constructor, in DrawChart and in ConvertToGraphData; any
        /// other key leaves the axis labels empty and builds no points.
        /// </summary>
        public string ModelKey { get; set; }
        /// <summary>
        /// Each Temperature list pairs by index with the Pressure list of the same suffix. The
        /// unsuffixed pair is the Bubble Point series, and it is the only data DrawChart uses to
        /// set the axis ranges.
        /// </summary>
        public List<double> TemperatureListX { get; set; }
        /// <summary>
        /// Suffixes 0, 1 and 2 feed the Dew Point Pressure, Isentropic Flow Path and Initial /
        /// Final Condition curves. Their values are scaled against the range of the unsuffixed
        /// pair, so values outside that range map to pixel coordinates outside the canvas size.
        /// </summary>
        public List<double> TemperatureListX0 { get; set; }
        public List<double> TemperatureListX1 { get; set; }
        public List<double> TemperatureListX2 { get; set; }
        public List<double> PressureListY { get; set; }
        public List<double> PressureListY0 { get; set; }
        public List<double> PressureListY1 { get; set; }
        public List<double> PressureListY2 { get; set; }

        public string Msg { get; set; }
        /// <summary>
        /// Replaced in DrawChart by the range BuildAxis returns, so points are scaled against the
        /// tick-aligned axis rather than the raw data extent.
        /// </summary>
        public Range xRange = new Range();
        /// <summary>
        /// DrawChart recomputes this only when ModelKey is "iflow". For any other key the default
        /// Range set here is what the NotValid check and BuildAxis receive.
        /// </summary>
        public Range yRange = new Range();


        public PhaseEnvelopeChart(string model)
        {
            InitializeComponent();
            this.ModelKey = model;

            // The temperature and pressure units are looked up in UnitTool at construction time, so the labels
            // show the units current when the chart was created.
            if (this.ModelKey == "iflow")
            {
                this.txtXAxis.Text = string.Format("Temperature. {0}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
                this.txtYAxis.Text = string.Format("Pressure. {0}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
            }
        }

        #endregion

        #region Parsing and Displaying the Data

        /// <summary>
        /// Maps each of the four temperature/pressure sets into canvas pixels, sorted by X. Needs
        /// the canvas measured and both ranges set, so it is only called from DrawChart after
        /// layout.
        /// </summary>
        private void ConvertToGraphData()
        {
            this.graphDataList = new List<ChartCurve>();
            // All four pressure counts are read before the model key is checked. So every pressure
            // list must be non-null even when no curve is built, since Enumerable.Count throws on
            // a null source.
            int Temperature_count = PressureListY.Count();
            int Temperature_count0 = PressureListY0.Count();
            int Temperature_count1 = PressureListY1.Count();
            int Temperature_count2 = PressureListY2.Count();

            // This is pixels per data unit. With ActualWidth 400 and a tick-aligned x span of 50,
            // scaleX is 8, so a temperature of 30 with xRange.Min 10 lands at X = 8 * 20 = 160.
            var scaleX = CanvasChart.ActualWidth / xRange.Span;
            var scaleY = CanvasChart.ActualHeight / yRange.Span;

            if (ModelKey == "iflow")
            {
                // The count compared here comes from the pressure list, so a temperature list of
                // any other length throws before any point of this curve is built.
                if (TemperatureListX.Count != Temperature_count)
                {
                    throw new ApplicationException("Invalid input data. Lists are not the same size!");
                }
                LinkedList<Point> points = new LinkedList<Point>();
                for (int i = 0; i < Temperature_count; i++)
                {
                    var t = TemperatureListX[i];
                    // A pair is dropped when either value is NaN or infinite. The remaining points
                    // are still joined, so the line bridges the gap.
                    if (DataNotValid(t)) { continue; }
                    Point p = new Point();
                    p.X = scaleX * (t - xRange.Min);
                    var val = PressureListY[i];
                    if (DataNotValid(val)) { continue; }
                    // With ActualHeight 300, a y span of 100 and yRange.Min 0, a pressure of 25
                    // gives Y = 300 - 3 * 25 = 225, a quarter of the way up from the bottom edge.
                    p.Y = CanvasChart.ActualHeight - scaleY * (val - yRange.Min);  // to place the 0 on bottom we need to evaluate the value in the canvas' point of view
                    // Insertion keeps the list ascending in X, so the polyline is drawn left to
                    // right whatever order the input arrives in.
                    InsertPoint(points, p);
                }

                Point[] pointArr = new Point[points.Count()];
                int k = 0;
                foreach (Point p in points)
                {
                    pointArr[k++] = p;
                }
                // The three blocks below repeat the same length check, scaling, filtering and
                // sorting for each suffixed pair, each with its own colour and label.
                graphDataList.Add(new ChartCurve(Brushes.Blue, pointArr, ChartLineType.PolylineType, "Bubble Point"));

                // If this or a later check fails, earlier curves are already in graphDataList. The
                // exception propagates out of DrawChart before anything is drawn.
                if (TemperatureListX0.Count != Temperature_count0)
                {
                    throw new ApplicationException("Invalid input data. Lists are not the same size!");
                }
                LinkedList<Point> points0 = new LinkedList<Point>();
                for (int i = 0; i < Temperature_count0; i++)
                {
                    var t0 = TemperatureListX0[i];
                    if (DataNotValid(t0)) { continue; }
                    Point p0 = new Point();
                    p0.X = scaleX * (t0 - xRange.Min);
                    var val0 = PressureListY0[i];
                    if (DataNotValid(val0)) { continue; }
                    p0.Y = CanvasChart.ActualHeight - scaleY * (val0 - yRange.Min);  // to place the 0 on bottom we need to evaluate the value in the canvas' point of view
                    InsertPoint(points0, p0);
                }

                Point[] pointArr0 = new Point[points0.Count()];
                int k0 = 0;
                foreach (Point p in points0)
                {
                    pointArr0[k0++] = p;
                }
                graphDataList.Add(new ChartCurve(Brushes.Green, pointArr0, ChartLineType.PolylineType, "Dew Point Pressure"));

                if (TemperatureListX1.Count != Temperature_count1)
                {
                    throw new ApplicationException("Invalid input data. Lists are not the same size!");
                }
                LinkedList<Point> points1 = new LinkedList<Point>();
                for (int i = 0; i < Temperature_count1; i++)
                {
                    var t1 = TemperatureListX1[i];
                    if (DataNotValid(t1)) { continue; }
                    Point p1 = new Point();
                    p1.X = scaleX * (t1 - xRange.Min);
                    var val1 = PressureListY1[i];
                    if (DataNotValid(val1)) { continue; }
                    p1.Y = CanvasChart.ActualHeight - scaleY * (val1 - yRange.Min);  // to place the 0 on bottom we need to evaluate the value in the canvas' point of view
                    InsertPoint(points1, p1);
                }

                Point[] pointArr1 = new Point[points1.Count()];
                int k1 = 0;
                foreach (Point p in points1)
                {
                    pointArr1[k1++] = p;
                }
                graphDataList.Add(new ChartCurve(Brushes.Orange, pointArr1, ChartLineType.PolylineType, "Isentropic Flow Path"));

                if (TemperatureListX2.Count != Temperature_count2)
                {
                    throw new ApplicationException("Invalid input data. Lists are not the same size!");
                }
                LinkedList<Point> points2 = new LinkedList<Point>();
                for (int i = 0; i < Temperature_count2; i++)
                {
                    var t2 = TemperatureListX2[i];
                    if (DataNotValid(t2)) { continue; }
                    Point p2 = new Point();
                    p2.X = scaleX * (t2 - xRange.Min);
                    var val2 = PressureListY2[i];
                    if (DataNotValid(val2)) { continue; }
                    p2.Y = CanvasChart.ActualHeight - scaleY * (val2 - yRange.Min);  // to place the 0 on bottom we need to evaluate the value in the canvas' point of view
                    InsertPoint(points2, p2);
                }

                Point[] pointArr2 = new Point[points2.Count()];
                int k2 = 0;
                foreach (Point p in points2)
                {
                    pointArr2[k2++] = p;
                }
                // Purple is added last, so it becomes the last child of CanvasChart and paints
                // over the other three curves where they overlap.
                graphDataList.Add(new ChartCurve(Brushes.Purple, pointArr2, ChartLineType.PolylineType, "Initial / Final Condition"));
            }

        }

        /// <summary>
        /// This is a linear insertion sort on X. The new point goes before the first node with a
        /// strictly greater X, so equal X values keep their arrival order. Inserting X=3 into 1, 3,
        /// 5 gives 1, 3, 3(new), 5.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            var first = link.First;
            while (first != null)
            {
                if (first.Value.X > p.X)
                {
                    link.AddBefore(first, p);
                    return;
                }
                first = first.Next;
            }
            link.AddLast(p);
        }


        /// <summary>
        /// Joins the points in array order with straight segments. Only Stroke is set, so thickness
        /// stays at the Polyline default.
        /// </summary>
        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            Polyline polyLine = new Polyline();
            for (int i = 0; i < points.Length; i++)
            {
                polyLine.Points.Add(points[i]);
            }
            polyLine.Stroke = color;
            CanvasChart.Children.Add(polyLine);
        }

        /// <summary>
        /// n points give n-1 cubic segments, and the control-point arrays are indexed from 0 to
        /// n-2. The figure starts at points[0] and stays open, so an empty points array throws
        /// there.
        /// </summary>
        private void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
        {
            PathSegmentCollection pathSegmentCollection = new PathSegmentCollection();
            for (int i = 0; i < points.Length - 1; i++)
            {
                pathSegmentCollection.Add(new BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true));
            }

            PathFigure pathFigure = new PathFigure(points[0], pathSegmentCollection, false);

            PathGeometry pathGeometry = new PathGeometry(new PathFigure[] { pathFigure });

            System.Windows.Shapes.Path path = new System.Windows.Shapes.Path()
            {
                Stroke = color,
                Data = pathGeometry,
                StrokeThickness = 2
            };
            CanvasChart.Children.Add(path);
        }
        #endregion

        bool hasDataWired = false;
        /// <summary>
        /// LayoutUpdated can fire many times, including after DrawChart adds children to the
        /// canvas. WireData's flag keeps those later passes from redrawing.
        /// </summary>
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        private void WireData()
        {
            if (!hasDataWired)
            {
                // The flag is set before drawing. An exception from DrawChart therefore is not
                // retried on the next layout pass.
                this.hasDataWired = true;
                DrawChart();
            }
        }
        private void DrawChart()
        {
            // Only the Bubble Point temperatures define the x extent. The three suffixed series
            // are plotted against it unchanged.
            xRange = new Range(this.TemperatureListX);

            if (ModelKey == "iflow")
            {
                yRange = new Range(this.PressureListY);
           }

            if (xRange.NotValid || yRange.NotValid)
            {
                throw new ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            // BuildAxis fills the tick pane and returns a tick-aligned range, which replaces the
            // data range used for scaling. "0.#####" is the .NET custom format for labels with up
            // to five decimal places.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####",36,72);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10), false, false,"0.#####",36,72);

            this.ConvertToGraphData();
            if (this.graphDataList == null)
            {
                return;
            }
            foreach (ChartCurve curve in this.graphDataList)
            {
                Point[] pointArray;

                // Drawing works on its own copy of the curve's points.
                pointArray = new Point[curve.Points.Length];
                curve.Points.CopyTo(pointArray, 0);

                // Every curve ConvertToGraphData builds is PolylineType. They all take the else
                // branch and get no square markers.
                if ((curve.ChartLineType == ChartLineType.BezierType) || (curve.ChartLineType == ChartLineType.BezierKnotsType))
                {
                    Point[] firstControlPoints;
                    Point[] secondControlPoints;
                    BezierSpline.GetCurveControlPoints(pointArray, out firstControlPoints, out secondControlPoints);
                    DrawBezierChartData(curve.Color, pointArray, firstControlPoints, secondControlPoints);
                    if (curve.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        for (int i = 0; i < pointArray.Length; i++)
                        {
                            Rectangle rectangle = new Rectangle()
                            {
                                Stroke = curve.Color,
                                Fill = curve.Color,
                                Height = 5,
                                Width = 5
                            };

                            // The offset of 2.5 is half the 5-pixel square, which centres each
                            // marker on its point.
                            Canvas.SetLeft(rectangle, pointArray[i].X - 2.5);
                            Canvas.SetTop(rectangle, pointArray[i].Y - 2.5);
                            CanvasChart.Children.Add(rectangle);
                        }
                    }
                }
                else
                {
                    DrawPolylineChartData(curve.Color, pointArray);
                    if (curve.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        for (int i = 0; i < pointArray.Length; i++)
                        {
                            Rectangle rectangle = new Rectangle()
                            {
                                Stroke = curve.Color,
                                Fill = curve.Color,
                                Height = 5,
                                Width = 5
                            };

                            Canvas.SetLeft(rectangle, pointArray[i].X - 2.5);
                            Canvas.SetTop(rectangle, pointArray[i].Y - 2.5);
                            CanvasChart.Children.Add(rectangle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flags NaN and positive or negative infinity. Any finite value, including zero and
        /// negatives, passes.
        /// </summary>
        private static bool DataNotValid(double d)
        {
            if (double.IsNaN(d)) return true;
            if (double.IsInfinity(d)) return true;
            return false;
        }

        /// <summary>
        /// Builds parallel lists that keep an index only when both values are finite. For x [1,
        /// NaN, 3] and y [4, 5, Inf], the result is x [1] and y [4]. Lists of different lengths
        /// throw before filtering.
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
                if (DataNotValid(xList[i])) continue;
                if (DataNotValid(yList[i])) continue;
                newXList.Add(xList[i]);
                newYList.Add(yList[i]);
            }
        }
    }
}

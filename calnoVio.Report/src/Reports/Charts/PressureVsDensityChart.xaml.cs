/*
 * Draws one curve of nozzle backpressure against density for the "iflow" model on CanvasChart,
 * with tick panes filled by AxisHelper. XList and YList pair by index and must be set before the
 * first layout pass. Grid_LayoutUpdated triggers WireData, which calls DrawChart once per
 * instance. DrawChart builds both axis ranges from the two lists and snaps them to ticks with
 * BuildAxis. ConvertToGraphData then maps each finite pair to canvas pixels, keeping the points
 * sorted by density.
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
    public partial class PressureVsDensityChart : Grid
    {
        #region Constructor and Data members

        private List<ChartCurve> graphDataList;
        public string ModelKey { get; set; }
        /// <summary>
        /// XList is plotted on the density axis and YList on the backpressure axis. Both lists also
        /// set the axis ranges in DrawChart.
        /// </summary>
        public List<double> XList { get; set; }
        public List<double> YList { get; set; }

        public string Msg { get; set; }
        /// <summary>
        /// There is no initializer, and DrawChart assigns it on every call.
        /// </summary>
        private Range xRange;
        /// <summary>
        /// Both ranges are assigned in DrawChart and are replaced by the tick-aligned ranges that
        /// BuildAxis returns.
        /// </summary>
        private Range yRange;

        public PressureVsDensityChart(string model)
        {
            InitializeComponent();
            this.ModelKey = model;

            if (this.ModelKey == "iflow")
            {
                // The density label is built from two units as a ratio: the mass unit
                // over the volume unit.
                this.txtXAxis.Text = string.Format("Density. {0}/{1}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS), calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.VOLUME));
                // Units are read only here, so the axis labels keep the units that were current
                // when the chart was built.
                this.txtYAxis.Text = string.Format("Nozzle Backpressure. {0}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
            }
        }


        #endregion

        #region Parsing and Displaying the Data

        private void ConvertToGraphData()
        {
            this.graphDataList = new List<ChartCurve>();
            ChartCurve curve;
            // XList is counted before the model key is checked, so it must be non-null for every
            // key. YList is only read inside the "iflow" branch.
            int count = XList.Count();

            LinkedList<Point> points = new LinkedList<Point>();
            // With ActualWidth 500 and an x span of 25, scaleX is 20. A density of 12.5 with
            // xRange.Min 10 lands at X = 20 * 2.5 = 50.
            var scaleX = CanvasChart.ActualWidth / xRange.Span;
            var scaleY = CanvasChart.ActualHeight / yRange.Span;

            if (ModelKey == "iflow")
            {
                // A length mismatch throws before any point is built, leaving graphDataList empty.
                if (this.YList.Count != count)
                {
                    throw new ApplicationException("Invalid input data. Lists are not the same size!");
                }

                for (int i = 0; i < count; i++)
                {
                    var t = this.XList[i];
                    // A pair is skipped when either value is NaN or infinite, and its neighbours
                    // are joined directly.
                    if (DataNotValid(t)) { continue; }
                    Point p = new Point();
                    p.X = scaleX * (t - xRange.Min);
                    var val = this.YList[i];
                    if (DataNotValid(val)) { continue; }
                    // With ActualHeight 200, a y span of 40 and yRange.Min 0, a backpressure of 10
                    // gives Y = 200 - 5 * 10 = 150.
                    p.Y = CanvasChart.ActualHeight - scaleY * (val - yRange.Min);  // to place the 0 on bottom we need to evaluate the value in the canvas' point of view
                    // Sorting by density means the polyline runs left to right even when the
                    // pressures were supplied in another order.
                    InsertPoint(points, p);
                }
                Point[] pointArr = new Point[points.Count()];
                int k = 0;
                foreach (Point p in points)
                {
                    pointArr[k++] = p;
                }

                // This is the only curve. For any key other than "iflow", graphDataList stays
                // empty and DrawChart draws nothing.
                curve = new ChartCurve(Brushes.Blue, pointArr, ChartLineType.PolylineType, "Temperature.");
                graphDataList.Add(curve);
            }

        }
        /// <summary>
        /// Inserts before the first node with a strictly greater X, so points with equal density
        /// keep their input order.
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
        /// The points are joined in array order, and only the stroke colour is set.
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
        /// Each of the n-1 segments takes its two control points at the index of its start point.
        /// An empty points array throws at points[0].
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
        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        /// <summary>
        /// The flag makes the first layout pass the only one that draws. Adding shapes to the
        /// canvas triggers further layout passes, and those do nothing.
        /// </summary>
        private void WireData()
        {
            if (!hasDataWired)
            {
                this.hasDataWired = true;
                DrawChart();
            }
        }
        private void DrawChart()
        {
            xRange = new Range(this.XList);
            if (ModelKey == "iflow")
            {
                yRange = new Range(this.YList);
            }
            // yRange is assigned only for "iflow", so other keys reach this check with whatever
            // the field already holds.
            if (xRange.NotValid || yRange.NotValid)
            {
                throw new ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            // BuildAxis fills the tick panes and returns ranges aligned to the ticks. Pixel
            // scaling uses those returned ranges, not the raw data extent.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36, 72);
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);

            this.ConvertToGraphData();
            if (this.graphDataList == null)
            {
                return;
            }
            foreach (ChartCurve curve in this.graphDataList)
            {
                Point[] pointArray;

                pointArray = new Point[curve.Points.Length];
                curve.Points.CopyTo(pointArray, 0);

                // The single curve built here is PolylineType, so it is drawn as a plain polyline
                // without markers.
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

                            // The offset of 2.5 is half of the 5-pixel square, which centres the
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
        /// Returns true for NaN and either infinity, and false for every finite value.
        /// </summary>
        private static bool DataNotValid(double d)
        {
            if (double.IsNaN(d)) return true;
            if (double.IsInfinity(d)) return true;
            return false;
        }

        /// <summary>
        /// Keeps only the indices where both values are finite. x [2, Inf] with y [7, 8] yields x
        /// [2] and y [7]. Unequal lengths throw.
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

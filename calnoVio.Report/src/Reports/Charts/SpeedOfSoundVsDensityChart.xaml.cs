/*
 * A WPF grid chart that plots speed of sound against density as one blue polyline on CanvasChart,
 * and only for the "iflow" model key. The caller passes the key to the constructor and assigns
 * XList and YList. The layout-updated handler then calls WireData, which runs DrawChart only once.
 * DrawChart builds the data ranges and lets AxisHelper turn them into axis ranges.
 * ConvertToGraphData scales the valid points to canvas pixels, sorts them by X and wraps them in a
 * ChartCurve, which DrawChart renders as a polyline or Bezier path with optional knots.
 */
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Linq;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Interaction logic for SpeedOfSoundVsDensityChart.xaml
    /// </summary>
    public partial class SpeedOfSoundVsDensityChart : Grid
    {
        /// <summary>
        /// The model key is stored before the labels are chosen, and only "iflow" gets unit-based
        /// axis titles built from the current unit display; other keys keep whatever the XAML sets.
        /// </summary>
        public SpeedOfSoundVsDensityChart(string model)
        {
            InitializeComponent();
            
            ModelKey = model;
            if (ModelKey == "iflow")
            {
                txtXAxis.Text = String.Format("Density. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.DENMASS));

                txtYAxis.Text = String.Format("Speed Of Sound. {0}/{1}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH), UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME));
            }

        }

        #region Convert graph data

        /// <summary>
        /// Maps each (x, y) pair to canvas pixels using the axis ranges returned by BuildAxis, so
        /// points and tick marks share one scale. For example, a width of 400 and an x range with
        /// Min 0 and Span 10 give ratioX 40, so x = 2.5 lands at pixel 100.
        /// </summary>
        private void ConvertToGraphData()
        {
            graphDataList = new List<ChartCurve>();

            int count = XList.Count;

            LinkedList<Point> iFlowlink = new LinkedList<Point>();

            double ratioX = CanvasChart.ActualWidth / xRange.Span;
            double ratioY = CanvasChart.ActualHeight / yRange.Span;
            
            if (ModelKey == "iflow")
            {
                // Lists of different lengths throw before any point is built, because both lists
                // are indexed with the same i.
                if (YList.Count != count)
                {
                    throw new ApplicationException("Invalid input data. Lists are not the same size!");
                }
                for (int i = 0; i < count; ++i)
                {
                    double x = XList[i];
                    if(DataNotValid(x))
                    {
                        // A pair is dropped when either value is NaN or infinite, so the curve may
                        // hold fewer points than the lists.
                        continue;
                    }
                    Point p = new Point();
                    p.X = ratioX * (x - xRange.Min);
                    double y = YList[i];
                    if(DataNotValid(y))
                    {
                        continue;
                    }
                    // Canvas Y grows downward, so the value is flipped against the height. With
                    // height 300, Min 1000 and Span 500, ratioY is 0.6, and y = 1250 maps to 300 -
                    // 150 = 150.
                    p.Y = CanvasChart.ActualHeight - ratioY * (y - yRange.Min);
                    // Sorted insertion keeps the polyline running left to right even when the
                    // input is unordered.
                    InsertPoint(iFlowlink, p);
                }

                Point[] xyPoints = new Point[iFlowlink.Count()];
                int j = 0;
                foreach (Point pItem in iFlowlink)
                {
                    xyPoints[j++] = pItem;
                }
                // The curve uses the plain polyline type, so DrawChart adds no knot markers for
                // it.
                graphDataList.Add(new ChartCurve(Brushes.Blue, xyPoints, ChartLineType.PolylineType, "Temperature."));
            }
        }

        /// <summary>
        /// Walks from the head to the first node whose X is strictly greater and inserts before it,
        /// or appends when none is found. A point with an X equal to an existing one goes after it,
        /// so ties keep their input order. Inserting 20 into 10, 30 gives 10, 20, 30.
        /// </summary>
        private void InsertPoint(LinkedList<Point> link, Point p)
        {
            LinkedListNode<Point> node = link.First;
            while(true)
            {
                if(node == null)
                {
                    link.AddLast(p);
                    return;
                }
                if(node.Value.X > p.X)
                {
                    link.AddBefore(node, p);
                    return;
                }
                node = node.Next;
            }
        }

        /// <summary>
        /// Draws a straight-segment line through the points in order and leaves StrokeThickness at
        /// the WPF default of 1.
        /// </summary>
        private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
        {
            Polyline pLine = new Polyline();
            for (int i = 0; i < points.Length; ++i)
            {
                pLine.Points.Add(points[i]);
            }
            pLine.Stroke = color;
            CanvasChart.Children.Add(pLine);
        }

        /// <summary>
        /// Builds one cubic segment for each pair of neighbouring points, so each control array
        /// needs at least points.Length - 1 entries. points[0] is read unconditionally, so an empty
        /// array throws here. The figure is left open, not closed back to the start.
        /// </summary>
        private void DrawBezierChartData(SolidColorBrush color, Point[] points,
            Point[] firstControlPoints, Point[] secondControlPoints)
        {
            //Draw spline part
            PathSegmentCollection bezierSegments = new PathSegmentCollection();
            for (int i = 0; i < points.Length - 1; i++)
            {
                bezierSegments.Add(new BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true /* IsStroked */ ));
            }

            //Initial Data
            PathFigure pFigure = new PathFigure(points[0], bezierSegments, false);
            PathGeometry pGeometry = new PathGeometry(new PathFigure[] { pFigure });
            Path path = new Path
            {
                Stroke = color,
                Data = pGeometry,
                StrokeThickness = 2
            };
            CanvasChart.Children.Add(path);
        }

        #endregion

        #region Wire up Chart Layout

        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            WireData();
        }

        private void WireData()
        {
            // LayoutUpdated fires on every layout pass, and this guard keeps the chart from being
            // drawn again. The flag is set before drawing, so a draw that throws is never retried.
            if (hasDataWired)
            {
                return;
            }
            hasDataWired = true;

            DrawChart();
        }

        private void DrawChart()
        {
            // yRange is only assigned for "iflow"; other keys return here and leave the canvas
            // empty.
            xRange = new Range(XList);
            // XList and YList are read only here, on the first layout update, so they must be
            // assigned before the chart is laid out.
            if (ModelKey == "iflow")
            {
                yRange = new Range(YList);
            }
            else
            {
                return;
            }

            //If any of the range have NaN or infinity, refuse to draw the figure
            if (xRange.NotValid || yRange.NotValid)
            {
                throw new ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
            }

            // BuildAxis returns a range that replaces the raw data range. ConvertToGraphData
            // scales with these returned ranges, not with the data extremes.
            xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2.0, 2, 1), true, false, "0.#####", 36, 72);

            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10.0, 1, 10), false, false, "0.#####", 36, 72);

            ConvertToGraphData();

            if (graphDataList == null)
            {
                return;
            }
            foreach (ChartCurve gNItem in graphDataList)
            {
                // Drawing works on a copy, leaving the array stored in the ChartCurve as it was.
                Point[] points = new Point[gNItem.Points.Length];
                gNItem.Points.CopyTo(points, 0);
                if (gNItem.ChartLineType == ChartLineType.BezierType || gNItem.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    Point[] firstControlPoints;
                    Point[] secondControlPoints;
                    BezierSpline.GetCurveControlPoints(points, out firstControlPoints, out secondControlPoints);

                    DrawBezierChartData(gNItem.Color, points, firstControlPoints, secondControlPoints);

                    if (gNItem.ChartLineType == ChartLineType.BezierKnotsType)
                    {
                        //Draw knots
                        for (int i = 0; i < points.Length; ++i)
                        {

                            Rectangle rect = new Rectangle
                            {
                                Stroke = gNItem.Color,
                                Fill = gNItem.Color,
                                Height = 5,
                                Width = 5
                            };
                            // Each knot is a 5 by 5 square shifted by half its size, so it is
                            // centred on the data point.
                            Canvas.SetLeft(rect, points[i].X - 2.5);
                            Canvas.SetTop(rect, points[i].Y - 2.5);
                            CanvasChart.Children.Add(rect);
                        }
                    }
                }
                else
                {
                    DrawPolylineChartData(gNItem.Color, points);

                    if (gNItem.ChartLineType == ChartLineType.PolylineKnotsType)
                    {
                        //Draw knots
                        for (int i = 0; i < points.Length; ++i)
                        {
                            Rectangle rect = new Rectangle();
                            rect.Stroke = gNItem.Color;
                            rect.Fill = gNItem.Color;
                            rect.Height = 5;
                            rect.Width = 5;
                            Canvas.SetLeft(rect, points[i].X - 2.5);
                            Canvas.SetTop(rect, points[i].Y - 2.5);
                            CanvasChart.Children.Add(rect);
                        }
                    }
                }
            }
        }
        #endregion

       

        #region Data

        /// <summary>
        /// Rebuilt on each call to ConvertToGraphData, and read only by DrawChart.
        /// </summary>
        private List<ChartCurve> graphDataList;

        /// <summary>
        /// These hold the axis ranges after BuildAxis; ConvertToGraphData needs them for its pixel
        /// ratios.
        /// </summary>
        private Range xRange;
        private Range yRange;

        private bool hasDataWired = false;
        #endregion

        #region Data Validation

        /// <summary>
        /// True for NaN and for either infinity; every finite value, including zero and negatives,
        /// passes.
        /// </summary>
        private static bool DataNotValid(double d)
        {
            if (double.IsNaN(d)) return true;
            if (double.IsInfinity(d)) return true;
            return false;
        }

        /// <summary>
        /// Keeps only the pairs whose x and y are both finite, so the two output lists stay aligned
        /// index by index. Inputs of different lengths throw after the output lists are allocated.
        /// </summary>
        private static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList, out List<double> newYList)
        {
            newXList = new List<double>(xList.Count());
            newYList = new List<double>(yList.Count());

            int count = xList.Count();
            if(yList.Count() != xList.Count)
            {
                throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            }

            for(int i = 0; i < count; ++i)
            {
                if (DataNotValid(xList[i]) || DataNotValid(yList[i]))
                {
                    continue;
                }
                newXList.Add(xList[i]);
                newYList.Add(yList[i]);
            }
        }

        #endregion

        #region IChart

        public string ModelKey { get; set; }

        /// <summary>
        /// The X values, in density units, parallel to YList.
        /// </summary>
        public List<double> XList { get; set; }
        public List<double> YList { get; set; }

        public string Msg
        {
            get;
            set;
        }
        #endregion
    }
}

/*
 * Plots the temperature rise rate along axial distance as one blue polyline. The axis and legend
 * text use the current temperature and length units. Drawing waits for the first layout-updated
 * event, because pixel scaling needs the canvas's actual size. WireData then calls DrawChart once.
 * DrawChart derives the axis ranges through AxisHelper, converts each finite pair of
 * AxialDistanceList and TempList into sorted canvas points, and renders them as polyline or Bezier
 * paths with optional knot squares. Both lists must be set, and the same length, before that first
 * layout.
 */
namespace calnoVio.Report.Reports.Charts;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using calnoVio.ScObj;
using calnoVio.ioUnit;

public partial class TemperatureRiseRateProfileChart
{
    /// <summary>
    /// Curves to render, rebuilt by every ConvertToGraphData call.
    /// </summary>
    private List<ChartCurve> graphDataList;
    /// <summary>
    /// The data range at first, then overwritten with the tick-aligned range from
    /// AxisHelper.BuildAxis.
    /// </summary>
    private Range xRange;
    private Range yRange;
    /// <summary>
    /// Flipped to true before DrawChart runs, so shapes added to the canvas cannot retrigger
    /// drawing through the next layout pass.
    /// </summary>
    private bool hasDataWired = false;

    /// <summary>
    /// Initializes a new instance of the <see cref="TemperatureRiseRateProfileChart"/> class.
    /// </summary>
    public TemperatureRiseRateProfileChart()
    {
        this.InitializeComponent();
        this.txtXAxis.Text = $"Axial Distance. {UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";
        // The rate is labeled as temperature unit per length unit, both taken from the current
        // unit settings at construction.
        this.txtYAxis.Text = $"dT/dt. {UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP)}/{UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";
        this.temp.Text = $"dT/dt. {UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP)}/{UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH)}";
    }

    /// <summary>
    /// Axial positions, matched by index with TempList.
    /// </summary>
    public List<double> AxialDistanceList { get; set; }

    /// <summary>
    /// Rate values, one per entry of AxialDistanceList.
    /// </summary>
    public List<double> TempList { get; set; }

    public string Msg { get; set; }

    private void ConvertToGraphData()
    {
        this.graphDataList = new List<ChartCurve>();

        // data list
        int numData = this.AxialDistanceList.Count;

        // Index pairing needs equal counts, so a mismatch throws before any point is built.
        if (this.TempList.Count != numData)
        {
            throw new System.ApplicationException("Invalid Temperature Rise Rate chart input data. Lists are not the same size!");
        }

        LinkedList<Point> pointList = new LinkedList<Point>();
        // Pixels per data unit on each axis. For example, a 500-wide canvas over a span of 25
        // gives 20 px per unit.
        double scaleX = this.canvasChart.ActualWidth / this.xRange.Span;
        double scaleY = this.canvasChart.ActualHeight / this.yRange.Span;

        for (int i = 0; i < numData; i++)
        {
            double axialDistance = this.AxialDistanceList[i];

            // A pair is dropped when either value is NaN or infinite, leaving a gap in the data
            // rather than a bad coordinate.
            if (DataNotValid(axialDistance))
            {
                continue;
            }

            Point point = new Point();
            // With Min 5 and scale 20, a distance of 12 maps to 20 * 7 = 140 px.
            point.X = scaleX * (axialDistance - this.xRange.Min);

            double temp = this.TempList[i];

            if (DataNotValid(temp))
            {
                continue;
            }

            // The Y value is inverted because canvas Y increases downward. With height 200, Min -2
            // and Span 4 (scale 50), a rate of 1 gives 200 - 150 = 50.
            point.Y = this.canvasChart.ActualHeight - (scaleY * (temp - this.yRange.Min));
            // Keeps pointList ordered by X as each point arrives.
            InsertPoint(pointList, point);
        }

        Point[] plotPoints = new Point[pointList.Count()];
        int j = 0;
        foreach (Point point in pointList)
        {
            plotPoints[j++] = point;
        }

        this.graphDataList.Add(new ChartCurve(Brushes.Blue, plotPoints, ChartLineType.PolylineType, "dT/dZ"));
    }

    /// <summary>
    /// Scans from the head and inserts before the first node whose X is strictly greater, otherwise
    /// appends. Ties therefore stay in input order. An empty list simply receives the point at its
    /// end.
    /// </summary>
    private void InsertPoint(LinkedList<Point> link, Point p)
    {
        var current = link.First;
        while (current != null)
        {
            if (current.Value.X > p.X)
            {
                link.AddBefore(current, p);
                return;
            }
            current = current.Next;
        }

        link.AddLast(p);
    }

    private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
    {
        // The polyline follows array order, which is ascending X after ConvertToGraphData.
        Polyline chartCurve = new Polyline();

        for (int j = 0; j < points.Length; j++)
        {
            chartCurve.Points.Add(points[j]);
        }

        chartCurve.Stroke = color;
        this.canvasChart.Children.Add(chartCurve);
    }

    private void DrawBezierChartData(SolidColorBrush color,
                                     Point[] points,
                                     Point[] firstControlPoints,
                                     Point[] secondControlPoints)
    {
        PathSegmentCollection pathSegmentCollection = new PathSegmentCollection();

        // One cubic segment per neighbouring pair of points, reading control points at the segment
        // index.
        for (int i = 0; i < points.Length - 1; i++)
        {
            pathSegmentCollection.Add(new BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true));
        }

        // Starts at points[0], so at least one point is needed. The figure is not closed.
        PathFigure pathFigure = new PathFigure(points[0], pathSegmentCollection, false);
        PathGeometry pathGeometry = new PathGeometry(new PathFigure[] { pathFigure });

        // Bezier curves get stroke thickness 2, set here.
        Path beziarPath = new Path()
        {
            Stroke = color,
            Data = pathGeometry,
            StrokeThickness = 2
        };

        this.canvasChart.Children.Add(beziarPath);
    }

    /// <summary>
    /// Runs on every layout pass, but WireData returns early after the first.
    /// </summary>
    private void Grid_LayoutUpdated(object sender, EventArgs e)
    {
        this.WireData();
    }

    private void WireData()
    {
        if (this.hasDataWired)
        {
            return;
        }
        
        // If DrawChart throws, the flag stays set and no later layout pass retries.
        this.hasDataWired = true;
        this.DrawChart();
    }

    private void DrawChart()
    {
        // Ranges are built from every value in the lists; NaN and infinity are not filtered out
        // first.
        this.xRange = new Range(this.AxialDistanceList);
        this.yRange = new Range(this.TempList);
        
        // validation
        if (this.xRange.NotValid || this.yRange.NotValid)
        {
            throw new System.ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
        }

        // Building both axes first fixes the Min and Span that ConvertToGraphData scales by, so
        // the points line up with the tick panes.
        this.xRange = AxisHelper.BuildAxis(this.paneXTicks, this.xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36, 72);

        this.yRange = AxisHelper.BuildAxis(this.paneYTicks, this.yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);

        this.ConvertToGraphData();

        if (this.graphDataList == null)
        {
            return;
        }

        foreach (ChartCurve chartCurveData in this.graphDataList)
        {
            Point[] pointsToPlot = new Point[chartCurveData.Points.Length];
            // Draws from a copy of the curve's points.
            chartCurveData.Points.CopyTo(pointsToPlot, 0);

            // Bezier lines
            if (chartCurveData.ChartLineType == ChartLineType.BezierType ||
                chartCurveData.ChartLineType == ChartLineType.BezierKnotsType)
            {
                Point[] firstControlPoints;
                Point[] secondControlPoints;
                // Control points are computed from the same pixel points the path passes through.
                BezierSpline.GetCurveControlPoints(pointsToPlot, out firstControlPoints, out secondControlPoints);
                this.DrawBezierChartData(chartCurveData.Color, pointsToPlot, firstControlPoints, secondControlPoints);

                // plot the bezier line knots
                if (chartCurveData.ChartLineType == ChartLineType.BezierKnotsType)
                {
                    for (int i = 0; i < pointsToPlot.Length; i++)
                    {
                        Rectangle rectangle = new Rectangle()
                        {
                            Stroke = chartCurveData.Color,
                            Fill = chartCurveData.Color,
                            Height = 5,
                            Width = 5,
                        };
                        // Shifting by half of the 5-unit size centers each knot square on its
                        // point.
                        Canvas.SetLeft(rectangle, pointsToPlot[i].X - 2.5);
                        Canvas.SetTop(rectangle, pointsToPlot[i].Y - 2.5);
                        this.canvasChart.Children.Add(rectangle);
                    }
                }
            }
            else
            {
                // PolylineType and PolylineKnotsType both come here. Knot squares are added for
                // the latter only.
                this.DrawPolylineChartData(chartCurveData.Color, pointsToPlot);

                // plot the polylines knots
                if (chartCurveData.ChartLineType == ChartLineType.PolylineKnotsType)
                {
                    for (int i = 0; i < pointsToPlot.Length; i++)
                    {
                        Rectangle rectangle = new Rectangle()
                        {
                            Stroke = chartCurveData.Color,
                            Fill = chartCurveData.Color,
                            Height = 5,
                            Width = 5,
                        };
                        Canvas.SetLeft(rectangle, pointsToPlot[i].X - 2.5);
                        Canvas.SetTop(rectangle, pointsToPlot[i].Y - 2.5);
                        this.canvasChart.Children.Add(rectangle);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true for NaN and both infinities. Every finite double passes.
    /// </summary>
    private static bool DataNotValid(double d)
    {
        if (double.IsNaN(d))
        {
            return true;
        }

        if (double.IsInfinity(d))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Filters two index-aligned lists together, keeping a pair only when both values are finite.
    /// Order is preserved and lengths must match, otherwise it throws.
    /// </summary>
    private static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList, out List<double> newYList)
    {
        newXList = new List<double>(xList.Count());
        newYList = new List<double>(yList.Count());
        int count = xList.Count();

        if (yList.Count() != xList.Count)
        {
            throw new System.ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
        }

        for (int i = 0; i < count; i++)
        {
            if (DataNotValid(xList[i]) || DataNotValid(yList[i]))
            {
                continue;
            }

            newXList.Add(xList[i]);
            newYList.Add(yList[i]);
        }
    }
}

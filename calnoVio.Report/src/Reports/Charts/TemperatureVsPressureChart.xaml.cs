/*
 * Draws one temperature-versus-pressure curve onto CanvasChart inside a WPF Grid. On the first
 * layout pass, DrawChart builds the value ranges from XList and YList and lays out the tick panes
 * through AxisHelper. It then maps each valid data pair to canvas pixels, keeps the points sorted
 * by X, and draws each curve as a polyline or Bezier path with optional square markers. Only the
 * "iflow" model key sets axis titles and a Y range; for any other key nothing is drawn. XList and
 * YList must be set before the first layout pass, because drawing happens once.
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
	public partial class TemperatureVsPressureChart : Grid
	{
		/// <summary>
		/// Filled by ConvertToGraphData and then read by DrawChart to draw each curve.
		/// </summary>
		private List<ChartCurve> graphDataList;
		private Range xRange;
		private Range yRange;
		/// <summary>
		/// LayoutUpdated fires repeatedly, and each draw adds children to the canvas; this flag
		/// limits drawing to a single pass.
		/// </summary>
		private bool hasDataWired;

		public string ModelKey
		{
			get;
			set;
		}

		public List<double> XList
		{
			get;
			set;
		}

		public List<double> YList
		{
			get;
			set;
		}

		public string Msg
		{
			get;
			set;
		}

		public TemperatureVsPressureChart(string model)
		{
			InitializeComponent();
			this.ModelKey = model;

			if (this.ModelKey == "iflow")
			{
				txtXAxis.Text = string.Format("Nozzle Backpressure. {0}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
				txtYAxis.Text = string.Format("Temperature. {0}", calnoVio.ScObj.UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP));
			}
		}

		private void ConvertToGraphData()
		{
			graphDataList = new List<ChartCurve>();
			int xCnt = this.XList.Count;
			LinkedList<Point> link = new LinkedList<Point>();
			// Canvas size divided by the axis span gives pixels per data unit. For example, a
			// width of 400 and a span of 20 give 20.
			double xPerPixel = (CanvasChart.ActualWidth / xRange.Span);
			double yPerPixel = (CanvasChart.ActualHeight / yRange.Span);

			if (this.ModelKey == "iflow")
			{
				// Mismatched lengths throw an ApplicationException rather than pairing values by
				// index.
				if (YList.Count != xCnt)
				{
					throw new ApplicationException("Invalid input data. Lists are not the same size!");
				}

				for (int i = 0; i < xCnt; i++)
				{
					double x = XList[i];
					// A NaN or infinite X or Y skips that whole pair.
					if (DataNotValid(x))
					{
						continue;
					}

					Point p = new Point();
					// With xRange.Min 0, x 5 and 20 pixels per unit, the point sits at X = 100.
					p.X = xPerPixel * (x - xRange.Min);
					double y = YList[i];
					if (DataNotValid(y))
					{
						continue;
					}

					// Canvas Y grows downward, so the value is flipped. With height 300, 10 pixels
					// per unit and y 10 above yRange.Min, Y = 300 - 100 = 200.
					p.Y = CanvasChart.ActualHeight - (yPerPixel * (y - yRange.Min));
					this.InsertPoint(link, p);
				}

				Point[] points = new Point[link.Count()];
				int index = 0;

				foreach (Point p in link)
				{
					points[index++] = p;
				}

				graphDataList.Add(new ChartCurve(Brushes.Blue, points, ChartLineType.PolylineType, "Temperature."));
			}
		}

		/// <summary>
		/// Walks from the head and inserts p before the first node with a larger X. Equal X values
		/// therefore go after the existing ones, and the list stays in ascending X order.
		/// </summary>
		private void InsertPoint(LinkedList<Point> link, Point p)
		{
			var node = link.First;

			while (node != null)
			{
				if (node.Value.X > p.X)
				{
					link.AddBefore(node, p);
					return;
				}

				node = node.Next;
			}

			link.AddLast(p);
		}

		private void DrawPolylineChartData(SolidColorBrush color, Point[] points)
		{
			Polyline polyline = new Polyline();

			for (int i = 0; i < points.Length; i++)
			{
				polyline.Points.Add(points[i]);
			}

			polyline.Stroke = color;
			CanvasChart.Children.Add(polyline);
		}

		/// <summary>
		/// Needs at least one point for points[0]. It also needs at least points.Length - 1 entries
		/// in each control-point array, since segment i joins point i to point i + 1.
		/// </summary>
		private void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
		{
			PathSegmentCollection segments = new PathSegmentCollection();

			for (int i = 0; i < points.Length - 1; i++)
			{
				segments.Add(new BezierSegment(firstControlPoints[i], secondControlPoints[i], points[i + 1], true));
			}

			PathFigure figure = new PathFigure(points[0], segments, false);
			PathGeometry pathGeometry = new PathGeometry(new PathFigure[] { figure });
			Path path = new Path() { Stroke = color, Data = pathGeometry, StrokeThickness = 2 };
			CanvasChart.Children.Add(path);
		}

		private void Grid_LayoutUpdated(object sender, EventArgs e)
		{
			// Runs on every layout pass; WireData makes only the first one draw.
			this.WireData();
		}

		private void WireData()
		{
			if (!hasDataWired)
			{
				hasDataWired = true;
				this.DrawChart();
			}
		}

		private void DrawChart()
		{
			// x range
			xRange = new Range(XList);

			if (this.ModelKey == "iflow")
			{
				// yRange is assigned only for "iflow", so for other keys it stays null and the
				// check below returns early.
				yRange = new Range(YList);
			}

			// Only the "iflow" key has Y data; other keys have nothing to draw.
			if (yRange == null)
			{
				return;
			}

			// Either range reporting NotValid stops the draw with an exception.
			if (xRange.NotValid || yRange.NotValid)
			{
				throw new ApplicationException("Invalid level chart input data. Someone probably updated the piping layout, but didn’t run the model.");
			}

			// The ranges returned by BuildAxis replace the data ranges, so ConvertToGraphData maps
			// points against the axis extents used for the ticks.
			xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36, 72);
			yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);
			this.ConvertToGraphData();

			if (graphDataList == null)
			{
				return;
			}

			foreach (ChartCurve chartCurve in graphDataList)
			{
				Point[] points = new Point[chartCurve.Points.Length];
				// The points are copied so the control-point calculation and drawing work on a
				// separate array from the stored curve.
				chartCurve.Points.CopyTo(points, 0);

				if (chartCurve.ChartLineType == ChartLineType.BezierType ||
					chartCurve.ChartLineType == ChartLineType.BezierKnotsType)
				{
					Point[] firstControlPoints;
					Point[] secondControlPoints;

					BezierSpline.GetCurveControlPoints(points, out firstControlPoints, out secondControlPoints);
					this.DrawBezierChartData(chartCurve.Color, points, firstControlPoints, secondControlPoints);

					if (chartCurve.ChartLineType == ChartLineType.BezierKnotsType)
					{
						for (int i = 0; i < points.Length; i++)
						{
							Rectangle rectangle = new Rectangle()
							{
								Stroke = chartCurve.Color,
								Fill = chartCurve.Color,
								Height = 5,
								Width = 5
							};

							// The 5x5 marker is offset by half its size so that it is centred on
							// the data point.
							Canvas.SetLeft(rectangle, points[i].X - 2.5);
							Canvas.SetTop(rectangle, points[i].Y - 2.5);
							CanvasChart.Children.Add(rectangle);
						}
					}
				}
				else
				{
					this.DrawPolylineChartData(chartCurve.Color, points);

					if (chartCurve.ChartLineType == ChartLineType.PolylineKnotsType)
					{
						for (int i = 0; i < points.Length; i++)
						{
							Rectangle rectangle = new Rectangle()
							{
								Stroke = chartCurve.Color,
								Fill = chartCurve.Color,
								Height = 5,
								Width = 5
							};

							Canvas.SetLeft(rectangle, points[i].X - 2.5);
							Canvas.SetTop(rectangle, points[i].Y - 2.5);
							CanvasChart.Children.Add(rectangle);
						}
					}
				}
			}
		}

		/// <summary>
		/// Both NaN and either infinity count as invalid; any finite value, including zero, is
		/// valid.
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
		/// Keeps only pairs where both values are finite, so the outputs have equal length. Inputs
		/// of different lengths throw after the output lists are allocated.
		/// </summary>
		private static void RemoveInvalidData(List<double> xList, List<double> yList, out List<double> newXList, out List<double> newYList)
		{
			newXList = new List<double>(xList.Count());
			newYList = new List<double>(yList.Count());

			int numData = xList.Count();
            if (yList.Count() != xList.Count)
            {
	            throw new ApplicationException("For SPL chart, the data for x and y axis have different number of data!");
            }

            for (int i = 0; i < numData; i++)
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
}

/*
 * Plots impulse against distance as one blue polyline on a canvas, with axis captions built from
 * the current length and pressure units. Drawing waits for the grid's first layout pass, when the
 * canvas has a real size. DrawChart then computes the value ranges, has AxisHelper lay out a log
 * tick scale for distance and a linear one for impulse, and calls ConvertToGraphData. That step
 * scales each valid pair into pixels, keeps the points in X order through InsertPoint, and wraps
 * them in a ChartCurve for DrawChart to render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Win32;
using calnoVio.ScObj;
using calnoVio.ioUnit;

namespace calnoVio.Report.Reports.Charts
{
	/// <summary>
	/// Interaction logic for ImpulseDistanceChart.xaml
	/// </summary>
	public partial class ImpulseDistanceChart : Grid
	{
		/// <summary>
		/// Filled by ConvertToGraphData and read by DrawChart; each curve becomes one shape on
		/// canvasChart.
		/// </summary>
		List<ChartCurve> graphDataList;
		/// <summary>
		/// Holds the axis range returned by AxisHelper, not the raw data extent; ConvertToGraphData
		/// divides by its Span, so DrawChart must assign it first.
		/// </summary>
		Range xRange;
		Range yRange;
		/// <summary>
		/// Adding shapes to the canvas brings on further layout passes, so this flag keeps the
		/// chart from being drawn again.
		/// </summary>
		bool hasDataWired = false;

		/// <summary>
		/// Use AxialDistanceList & IMPList
		/// </summary>
		public List<double> AxialDistanceList { get; set; }
		/// <summary>
		/// Impulse values paired by index with AxialDistanceList, and read at the same indexes.
		/// </summary>
		public List<double> IMPList { get; set; }
		public string Msg { get; set; }

		public ImpulseDistanceChart()
		{
			InitializeComponent();

			this.txtXAxis.Text = String.Format("Distance. {0}", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
			this.txtYAxis.Text = String.Format("Impulse {0}.s", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
			this.imp.Text = String.Format("Impulse {0}.s", UnitTool.GetCurrentUnitDisplay(UnitConverter.PRES));
		}

        private void ConvertToGraphData()
        {
			graphDataList = new List<ChartCurve>();
			int count = AxialDistanceList.Count;

			// The size check applies only when the impulse list is non-null and non-empty.
			if((IMPList !=null) && (IMPList.Count>0) && (IMPList.Count != count))
			{
				throw new System.ApplicationException("Invalid Impulse Distance chart input data. Lists are not the same size!");
			}

			LinkedList<Point> points = new LinkedList<Point>();

			// Pixels per data unit: a 400-pixel-wide canvas over a span of 100 gives 4, so x = 25
			// with Min 0 lands at X = 100.
			double unitToCanvasX = canvasChart.ActualWidth / xRange.Span;
			double unitToCanvasY = canvasChart.ActualHeight / yRange.Span;

			for(int iIndex = 0; iIndex<count; iIndex++)
			{
				double x = AxialDistanceList[iIndex];
                // Zero, NaN and infinite distances are dropped, and the impulse at that index is
                // then never read.
                bool bXValid = x != 0.0 && ! DataNotValid(x);
				if(bXValid)
				{
					Point p = new Point();
					p.X = unitToCanvasX * (x - xRange.Min );

					double y = IMPList[iIndex];
                    bool bYValid = ! DataNotValid(y);
					if(bYValid)
					{
						// Canvas Y grows downward, so the value is flipped: height 300, Min 0 and
						// span 10 put y = 4 at 300 - 30 * 4 = 180.
						p.Y = canvasChart.ActualHeight - unitToCanvasY *  (y -  yRange.Min);
						// Each point is placed in X order as it arrives, so the line runs left to
						// right whatever the input order.
						InsertPoint(points, p);
					}
				}
			}


			Point[] poly = new Point[points.Count()];

			int polyIndex = 0;
			foreach(Point p in points)
			{
				poly[polyIndex++]=p;
			}

			graphDataList.Add(
				new ChartCurve(Brushes.Blue,poly,ChartLineType.PolylineType,"Impulse, psia")
				);
        }

		/// <summary>
		/// One insertion-sort step: walks from the head to the first node with a strictly larger X
		/// and inserts before it, else appends. With 10 and 30 present, 20 lands between them; an
		/// equal X goes after the existing one, so ties keep arrival order.
		/// </summary>
		private void InsertPoint(LinkedList<Point> link, Point p)
		{
			LinkedListNode<Point> node = link.First;

			while(node != null)
			{
				if(node.Value.X > p.X)
				{
					link.AddBefore(node,p);
					return;
				}
				node = node.Next;
			}
			link.AddLast(p);
		}


		/// <summary>
		/// Draws straight segments through the points in the given order, with the given stroke and
		/// default thickness.
		/// </summary>
		void DrawPolylineChartData(SolidColorBrush color, Point[] points)
		{
			Polyline myPolyline = new Polyline();

			for(int i=0; i<points.Length;i++)
			{
				myPolyline.Points.Add(points[i]);
			}

			myPolyline.Stroke=color;

			canvasChart.Children.Add(myPolyline);
		}

		/// <summary>
		/// Joins n points with n - 1 cubic segments, segment i using the control points at index i
		/// and ending at point i + 1; the open figure starts at points[0].
		/// </summary>
		void DrawBezierChartData(SolidColorBrush color, Point[] points, Point[] firstControlPoints, Point[] secondControlPoints)
		{
			PathSegmentCollection PSC = new PathSegmentCollection();

			for(var i =0; i < points.Length-1; i++)
			{
				PSC.Add(new BezierSegment(firstControlPoints[i],secondControlPoints[i],points[i+1],true));
			}

			var PF = new PathFigure(points[0],PSC,false);

			var path = new Path(){
				 Stroke = color,
				 Data = new PathGeometry(new PathFigure[]{PF}),
				 StrokeThickness = 2
			};

			canvasChart.Children.Add(path);
		}

		/// <summary>
		/// Drawing is driven from layout because the canvas's ActualWidth and ActualHeight are zero
		/// until layout has run.
		/// </summary>
		private void Grid_LayoutUpdated(object sender, EventArgs e)
		{
			WireData();
		}

		void WireData()
		{
			// Any exception from DrawChart is raised on the first layout pass only, because the
			// flag is already set when it is thrown.
			if(!hasDataWired)
			{
				hasDataWired = true;
				DrawChart();
			}
		}

		void DrawChart()
		{
            xRange = new Range(AxialDistanceList);
            yRange = new Range(IMPList);

            // Either range reporting NotValid abandons the chart with an exception.
            if (xRange.NotValid || yRange.NotValid)
            {
                throw new System.ApplicationException(
                    "Invalid sound power level chart input data. Someone probably updated the piping layout, but didn’t run the model."
                    );
            }

            // The distance axis upper bound is rounded up by whole units: a maximum of 57.3 gives
            // (int)58.3 = 58. Both axis results replace the data ranges, so pixel scaling follows
            // the tick scale.
            xRange = AxisHelper.BuildLogAxis(paneXTicks, xRange, true, true, 0, (int)(xRange.Max + 1.0));
            yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);
			
			ConvertToGraphData();	//make graphData object

			if (graphDataList == null)
				return;

			foreach(ChartCurve data in graphDataList)
			{
				// The copy gives the spline and drawing code their own array, apart from the
				// curve's.
				Point[] points = new Point[data.Points.Length];
				data.Points.CopyTo(points,0);
				if(data.ChartLineType == ChartLineType.BezierType || data.ChartLineType == ChartLineType.BezierKnotsType)
				{
					Point[] firstControlPoints;
					Point[] secondControlPoints;

					BezierSpline.GetCurveControlPoints(points,out firstControlPoints,out secondControlPoints);
					DrawBezierChartData( data.Color, points, firstControlPoints, secondControlPoints);

					if(data.ChartLineType==ChartLineType.BezierKnotsType)
					{
						for(int i=0; i<points.Length;i++)
						{
							Rectangle r = new Rectangle(){
								 Stroke = data.Color,
								 Fill = data.Color,
								 Height = 5,
								 Width = 5
							};

							// Markers are 5-pixel squares shifted by half their size so each is
							// centred on its point.
							Canvas.SetLeft(r,points[i].X-2.5);
							Canvas.SetTop(r,points[i].Y-2.5);
							canvasChart.Children.Add(r);
						}
					}
				}
				else
				{
					DrawPolylineChartData(data.Color,points);
					if(data.ChartLineType == ChartLineType.PolylineKnotsType)
					{
						for(int i=0; i<points.Length;i++)
						{
							Rectangle r = new Rectangle(){
								 Stroke = data.Color,
								 Fill = data.Color,
								 Height = 5,
								 Width = 5
							};

							Canvas.SetLeft(r,points[i].X-2.5);
							Canvas.SetTop(r,points[i].Y-2.5);
							canvasChart.Children.Add(r);
						}
					}
				}
			}
		}
        /// <summary>
        /// True for NaN and either infinity; finite values, zero included, pass.
        /// </summary>
        private static bool DataNotValid(double d)
        {
            if (double.IsNaN(d)) return true;
            if (double.IsInfinity(d)) return true;
            return false;
        }

        /// <summary>
        /// Builds new lists of only the index pairs where both values are finite, in original
        /// order; throws before filtering if the lengths differ.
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

            for (int iIndex = 0; iIndex < count; iIndex++)
            {
                if (DataNotValid(xList[iIndex]) == false && DataNotValid(yList[iIndex]) == false)
                {
                    newXList.Add(xList[iIndex]);
                    newYList.Add(yList[iIndex]);
                }
            }
        }
    }
}

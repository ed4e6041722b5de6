/*
 * Builds a report chart block for a flow document. The constructors set the title and axis
 * captions, and the Add methods queue series objects that all draw onto the shared canvasChart.
 * GetChart does the rest in one pass: it rebuilds the legend from legendList, lays the grid out at
 * a fixed size, and merges the queued series' ranges. It then builds linear or logarithmic axes
 * from those ranges and maps and draws every shown series.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using calnoVio.Report.Reports.Charts.Common;
using Brushes = System.Windows.Media.Brushes;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Interaction logic for BaseChartLongLegend.xaml
    /// </summary>
    public partial class BaseChartLongLegend : Grid
    {
        /// <summary>
        /// Legend entries in display order, each drawn by GetChart as a copied line followed by a
        /// copied caption. Only SetLegends and the constructors taking legends assign it, so
        /// GetChart needs one of them to have run.
        /// </summary>
        public List<LegendData> legendList;
        /// <summary>
        /// Series queued by the Add methods; GetChart merges their ranges and draws them in this
        /// order.
        /// </summary>
        public List<AbstractChartData> chartDataList;
        /// <summary>
        /// Next palette slot for the Add overloads that take no brush; each such call uses it and
        /// then advances it, so the order of calls decides each series' colour.
        /// </summary>
        public int colorIndex;

        public bool IsRect { get; set; }
        public double RectW { get; set; }
        public double RectL { get; set; }
        public double Radius { get; set; }

        /// <summary>
        /// These flags pick a logarithmic axis in GetChart. MinXLog through MaxYLog are passed
        /// unchanged to AxisHelper.BuildLogAxis only when the matching flag is set.
        /// </summary>
        public bool IsXLog { get; set; }
        public bool IsYLog { get; set; }

		public BaseChartLongLegend(string chartTitle, string modelTitle, string xAxisName, string yAxisName, List<string> legendNames)
			: this(chartTitle, modelTitle, xAxisName, yAxisName)
        {
            legendList = new List<LegendData>();
            for (int i = 0; i < legendNames.Count; i++)
            {
                // The modulo wraps the palette: with n colours, name n gets colour 0 again.
                Brush seriesColor = ChartConstants.Series_Colors[i % ChartConstants.Series_Colors.Length];
                legendList.Add(new LegendData { Title = legendNames[i], Brush = seriesColor });
            }
        }

        public BaseChartLongLegend(string chartTitle, string modelTitle, string xAxisName, string yAxisName, List<LegendData> legends) : this(chartTitle, modelTitle, xAxisName, yAxisName)
        {
            // The list is kept by reference, so GetChart may write a colour into any of its
            // entries that has no Brush.
            legendList = legends;
        }
        public int MinXLog = int.MinValue;
        public int MaxXLog = int.MinValue;
        public int MinYLog = int.MinValue;
        public int MaxYLog = int.MinValue;
		public BaseChartLongLegend(string chartTitle, string modelTitle, string xAxisName, string yAxisName)
		{
			InitializeComponent();

            txtTitle.Text = chartTitle;
            txtModelTitle.Text = modelTitle;
            txtXAxis.Text = xAxisName;
            txtYAxis.Text = yAxisName;

            chartDataList = new List<AbstractChartData>();
		}

        public void SetLegends(List<LegendData> legends)
        {
            legendList = legends;
        }

        public void AddData(AbstractChartData data)
        {
            chartDataList.Add(data);
        }
        


        public void AddLineData(List<double> xList, List<double> yList)
        {
            chartDataList.Add(new LineChartData(canvasChart, ChartConstants.Series_Colors[colorIndex++], xList, yList));
        }

        


        public void AddLineData(List<double> xList, List<double> yList, Brush brush )
        {
            chartDataList.Add(new LineChartData(canvasChart, brush, xList, yList));
        }

        public void AddCircleData(double r)
        {
            chartDataList.Add(new CircleChartData(canvasChart, ChartConstants.Series_Colors[colorIndex++], r));
        }
        public void AddCircleData(double r,Brush brush)
        {
            chartDataList.Add(new CircleChartData(canvasChart, brush, r));
        }

        public void AddPointData(double r, double x = 0, double y = 0)
        {
            chartDataList.Add(new PointChartData(canvasChart, ChartConstants.Series_Colors[colorIndex++], r, x, y));
        }

        public void AddPointData(double r,Brush brush, double x = 0, double y = 0)
        {
            chartDataList.Add(new PointChartData(canvasChart, brush, r, x, y));
        }
        public void AddPointData(List<double> xList, List<double> yList)
        {
            chartDataList.Add(new PointChartData(canvasChart, ChartConstants.Series_Colors[colorIndex++], xList, yList));
        }
        public void AddPointData(Brush brush, List<double> xList, List<double> yList)
        {
            chartDataList.Add(new PointChartData(canvasChart, brush, xList, yList));
        }
        /// <summary>
        /// fillPolygon fills the inside with fillColor (the series colour when null); closePath
        /// false leaves the outline open; lineBorder false draws no outline.
        /// </summary>
        public void AddPolygonData(List<double> xList, List<double> yList, bool showData = true,bool UserYRange = true,
            bool fillPolygon = false, bool closePath = true, Brush fillColor = null, bool lineBorder = true)
        {
            // Takes the next palette colour as the outline brush and forwards every option to the
            // overload below.
            AddPolygonData(xList, yList, ChartConstants.Series_Colors[colorIndex++], showData, UserYRange, fillPolygon, closePath, fillColor, lineBorder);
        }

        public void AddPolygonData(List<double> xList, List<double> yList, Brush brush, bool showData = true, bool UserYRange = true,
            bool fillPolygon = false, bool closePath = true, Brush fillColor = null, bool lineBorder = true)
        {
            var PolygonData = new PolygonChartData(canvasChart, brush, xList, yList);
            PolygonData.ShowData = showData;
            PolygonData.UserYRange = UserYRange;
            PolygonData.ClosePath = closePath;
            // fillColor only matters when fillPolygon is true; otherwise the polygon stays
            // unfilled.
            if (fillPolygon)
                PolygonData.Fill = fillColor ?? brush;
            // A zero thickness hides the outline while any fill still draws.
            if (!lineBorder)
                PolygonData.Thickness = 0;
            chartDataList.Add(PolygonData);
        }

        public void AddHashFilledPolygonData(List<double> xList, List<double> yList, bool showData = true, bool UserYRange = true)
        {
            // The hatch brush is loaded from the library's Brushes.xaml dictionary on each call;
            // the as-cast yields null if the hatchBrush entry is not a Brush.
            var rdFactorFFShadePattern = new ResourceDictionary
            { Source = new System.Uri("/ioReportLib;component/Reports/Charts/Common/Brushes.xaml", System.UriKind.RelativeOrAbsolute) };

            Brush brushWithBackground = rdFactorFFShadePattern["hatchBrush"] as Brush;

            // Unlike AddPolygonData, this takes no palette colour and leaves colorIndex unchanged.
            var polygonData2 = new PolygonChartData(canvasChart, brushWithBackground, Brushes.DarkRed, 1, xList, yList);
            
            polygonData2.ShowData = showData;
            polygonData2.UserYRange = UserYRange;
            chartDataList.Add(polygonData2);
        }



        public Section GetChart() 
        {
            Size size = new Size(604.8, 288);
            System.Windows.Rect rect = new System.Windows.Rect(size);

            int i;

            // The template line and caption are serialised once and then parsed once per legend
            // entry, giving fresh elements. The Name attribute is stripped so that no copy becomes
            // another element called lineLegend or txtLegend.
            string strLine = XamlWriter.Save(lineLegend);
            strLine = strLine.Replace("Name=\"lineLegend\" ", "");

            string strText = XamlWriter.Save(txtLegend);
            strText = strText.Replace("Name=\"txtLegend\" ", "");

            // Clearing first keeps a second GetChart call from adding the legend entries twice.
            this.paneLegendOutter.Children.Clear();
            for (i = 0; i < legendList.Count; i++)
            {
                var legend = legendList[i];

                var strLineCopy = XamlReader.Parse(strLine) as Line;
                // An entry without a brush takes palette colour i and keeps the template's own
                // stroke on its line; its caption then uses that palette colour.
                if (legend.Brush == null)
                {
                    legend.Brush = ChartConstants.Series_Colors[i];
                }
                else strLineCopy.Stroke = legend.Brush;

                var strTextCopy = XamlReader.Parse(strText) as TextBlock;
                strTextCopy.Text = legend.Title;
                strTextCopy.Foreground = legend.Brush;

                paneLegendOutter.Children.Add(strLineCopy);
                paneLegendOutter.Children.Add(strTextCopy);
            }

            // Laying out at 604.8 by 288 gives the panes and canvas actual sizes while the control
            // is off screen, before the axes and series are built.
            Measure(size);
            Arrange(rect);

            var xRange = new Range();
            var yRange = new Range();
            // Every series widens the x range, but only series with UserYRange widen the y range.
            // For example, a line spanning y 0 to 5 plus a polygon with UserYRange false spanning
            // 0 to 100 gives a y range of 0 to 5. Series with ShowData false still count here.
            foreach (AbstractChartData chartData in chartDataList)
            {
                xRange.Merge(chartData.GetXRange());
                if(chartData.UserYRange)

                yRange.Merge(chartData.GetYRange());
            }

            // Each builder returns the range its axis was drawn for, and that returned range, not
            // the merged one, is what the series are mapped against below.
            if (IsXLog)
                xRange = AxisHelper.BuildLogAxis(paneXTicks, xRange, isX: true, drawTickLine: true, MinXLog, MaxXLog);
            else
                xRange = AxisHelper.BuildAxis(paneXTicks, xRange, new TickInterval(2, 2, 1), true, false, "0.#####", 36, 72);
            if (IsYLog)
                yRange = AxisHelper.BuildLogAxis(paneYTicks, yRange, isX: false, drawTickLine: true, MinYLog, MaxYLog);
            else
                yRange = AxisHelper.BuildAxis(paneYTicks, yRange, new TickInterval(10, 1, 10), false, false, "0.#####", 36, 72);

            foreach (AbstractChartData chartData in chartDataList)
            {
                // Hidden series were already counted in the ranges but are neither converted nor
                // drawn.
                if (!chartData.ShowData) continue;

                chartData.ConvertToGraphData(xRange, yRange);
                chartData.Draw();
            }
            // The grid itself becomes the block's child, so the section holds this live control
            // with its drawn canvas.
            var grid = new BlockUIContainer();
            grid.Child = this;
            Section section = new Section()
            {
                BorderBrush = System.Windows.Media.Brushes.Black,
                BorderThickness = new Thickness(1),
                Margin = new Thickness(0, 10, 0, 0),
                Blocks = { grid }
            };
            return section;

        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using calnoVio.DBObj;
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.ScObj;

namespace calnoVio.Report.Reports.Charts.ChartVM
{
    /// <summary>
    /// A C# class representing a chart view model.
    /// </summary>
    public abstract class ChartVM
    {
        protected DBManager db = SuperHelper.Db;

        /// <summary>
        /// One entry per axis holding the label with its unit text, the scale, and an optional
        /// transform into display units.
        /// </summary>
        private readonly Dictionary<Axis, Tuple<string, Scale, Func<double, double>>> axes =
            new Dictionary<Axis, Tuple<string, Scale, Func<double, double>>>();

        /// <summary>
        /// Series are keyed by legend label, so two series with the same label cannot both be
        /// added.
        /// </summary>
        private readonly Dictionary<string, List<Point>> series = new Dictionary<string, List<Point>>();

        private Action refreshChart;

        /// <summary>
        /// Initializes a new instance of the ChartVM class.
        /// </summary>
        /// <param name="scenarioName">Name of the scenario.</param>
        /// <param name="modelKey">The model key.</param>
        public ChartVM(string scenarioName, string modelKey)
        {
            ScenarioName = scenarioName;
            ModelKey = modelKey;
        }

        /// <summary>
        /// The action runs on every BuildChart call, and it is where subclasses set axes, series
        /// and chart type.
        /// </summary>
        protected void SetDefinition(Action refreshChart)
        {
            this.refreshChart = refreshChart;
        }

        /// <summary>
        /// Gets the name of the scenario.
        /// </summary>
        public string ScenarioName { get; }
            
        /// <summary>
        /// Gets the model key.
        /// </summary>
        public string ModelKey { get; }
        
        /// <summary>
        /// Gets the chart title.
        /// </summary>
        public string ChartTitle { get; set; }

        /// <summary>
        /// Gets the graph label.
        /// </summary>
        public string GraphLabel { get; set;}
        
        /// <summary>
        /// Gets the type of the chart of type GraphType.
        /// </summary>
        public GraphType ChartType { get; set; }

        /// <summary>
        /// Gets the entry base.
        /// </summary>
        protected string EntryBase => $"{ScenarioName}.scenario.{ModelKey}.";

        /// <summary>
        /// Gets the points from database by x entry and y entry.
        /// </summary>
        /// <param name="xEntry">The x entry.</param>
        /// <param name="yEntry">The y entry.</param>
        /// <returns>List of point of type Point.</returns>
        protected List<Point> GetPoints(string xEntry, string yEntry)
        {
            List<double> xValues = db.GetList(xEntry);
            List<double> yValues = db.GetList(yEntry);
            if (xValues == null) {
                throw new NullReferenceException($"{xEntry} data not set");
            }

            if (yValues == null) {
                throw new NullReferenceException($"{yEntry} data not set");
            }

            if (xValues.Count != yValues.Count) {
                throw new IndexOutOfRangeException($"{xEntry} and {yEntry} are not equal length");
            }

            var points = new List<Point>();
            for (var i = 0; i < xValues.Count; i++)
            {
                points.Add(new Point(xValues[i], yValues[i]));
            }

            return points;
        }

        /// <summary>
        /// Sets a linear axis.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <param name="label">The label.</param>
        /// <param name="unitIndex">The unit text appended to the label.</param>
        /// <param name="toUnit">To unit function.</param>
        protected void SetAxis(Axis axis, string label, string unitIndex = null, Func<double, double> toUnit = null)
        {
            SetAxis(axis, Scale.Linear, label, unitIndex, toUnit);
        }

        /// <summary>
        /// Sets the axis of type Tuple.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <param name="scale">The scale.</param>
        /// <param name="label">The label.</param>
        /// <param name="lengthUnit">The unit text appended to the label.</param>
        /// <param name="toUnit">To unit function.</param>
        protected void SetAxis(Axis axis, Scale scale, string label, string lengthUnit = null, Func<double, double> toUnit = null)
        {
            label        = (lengthUnit == null) ? label : $"{label} {lengthUnit}";
            this.axes.Add(axis, new Tuple<string, Scale, Func<double, double>>(label, scale, toUnit));
        }
        
        /// <summary>
        /// Adds the series.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <param name="label">The label.</param>
        protected void AddSeries(List<Point> points, string label = null)
        {
            // An unlabelled series takes the Y axis label, so the Y axis must be set first or the
            // key stays null and Add throws. A second unlabelled series would duplicate that key.
            if (label == null && this.axes.Any(l => l.Key == Axis.Y)) {
                label = this.axes.FirstOrDefault(l => l.Key == Axis.Y).Value.Item1;
            }

            this.series.Add(label, points);
        }
        
        /// <summary>
        /// Adds the series.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="labels">The labels.</param>
        protected void AddSeries(List<List<Point>> data, List<string> labels = null)
        {
            for (var i = 0; i < data.Count; i++)
            {
                // Missing labels, or a labels list shorter than the data, give null, which then
                // falls back to the Y axis label.
                AddSeries(data[i], labels?.ElementAtOrDefault(i));
            }
        }
        
        /// <summary>
        /// Gets the double from database entry.
        /// </summary>
        protected double GetDouble(string entry, Func<double, double> transform = null)
        {
            return transform == null ? 
                this.db.GetVal(entry, Double.NaN) : 
                transform(this.db.GetVal(entry, Double.NaN));
        }

        /// <summary>
        /// Builds the chart and returns section object.
        /// </summary>
        /// <returns> The chart of type Section.</returns>
        public Section BuildChart()
        {
            try
            {
                // The definition adds axes and series to fields that are never cleared, so calling
                // BuildChart a second time makes SetAxis throw on a duplicate key. That exception
                // is caught and null is returned.
                this.refreshChart?.Invoke();

                string xAxisLabel = this.axes[Axis.X].Item1;
                string yAxisLabel = this.axes[Axis.Y].Item1;
                string title = ChartTitle;               
                // The model key must exist in Model_Name_Dict, otherwise the chart is null.
                string subTitle = Constants.Model_Name_Dict[ModelKey];              
                List<LegendData> legendDatas = new List<LegendData>();
                foreach (var serie in this.series)
                {
                    legendDatas.Add(new LegendData { Title = serie.Key });
                }

                BaseChart chart = new BaseChart(title, subTitle, xAxisLabel, yAxisLabel ,legendDatas);

                // Stored values are converted to display units here, at build time, through each
                // axis's transform. A chart type other than line or polygon draws no series.
                if (this.ChartType == GraphType.LineChart)
                {
                    foreach (var serie in this.series) {
                        var xTransform = this.axes[Axis.X].Item3;
                        var yTransform = this.axes[Axis.Y].Item3;
                        chart.AddLineData(serie.Value.Select(l => xTransform == null ? l.X : xTransform(l.X)).ToList(),
                            serie.Value.Select(l => yTransform == null ? l.Y : yTransform(l.Y)).ToList());
                    }
                } else if (this.ChartType == GraphType.Polygon)
                {
                    foreach (var serie in this.series)
                    {
                        var xTransform = this.axes[Axis.X].Item3;
                        var yTransform = this.axes[Axis.Y].Item3;
                        chart.AddPolygonData(serie.Value.Select(l => xTransform == null ? l.X : xTransform(l.X)).ToList(),
                            serie.Value.Select(l => yTransform == null ? l.Y : yTransform(l.Y)).ToList());
                       
                    }
                }

                chart.IsXLog = this.axes[Axis.X].Item2 == Scale.Logarithmic;
                chart.IsYLog = this.axes[Axis.Y].Item2 == Scale.Logarithmic;

                return chart.GetChart();
            }
            catch(Exception) {
                Helpers.Global.writeLog($"Error in Graphplot Scenario = {ScenarioName}", true, null);
                return null;
            }
        }
    }
}

/*
 * A filled rectangle centred on the origin, held first in data units. ConvertToGraphData
 * overwrites those values with canvas pixels, so it must run once, before Draw places the shape.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace calnoVio.Report.Reports.Charts.Common
{
    public class RectChartData : AbstractChartData
    {
        public RectChartData(Canvas canvas, Brush brush, double width, double height) : base(canvas, brush, true)
        {
            this.Left = -width / 2;
            this.Top = -height / 2;
            this.Width = width;
            this.Height = height;
        }

        public double Left { get; private set; }
        public double Top { get; private set; }
        public double Width { get; private set; }
        public double Height { get; private set; }

        /// <summary>
        /// With a 200 px canvas and an x range of -10..10, the factor is 10, so Left -2 becomes 80
        /// px and Width 4 becomes 40 px.
        /// </summary>
        public override void ConvertToGraphData(Range xRange, Range yRange) {
            double temp_x_factor = this.Canvas.ActualWidth / xRange.Span;
            double temp_y_factor = this.Canvas.ActualHeight / yRange.Span;

            this.Left = ((Left - xRange.Min) * temp_x_factor);
            this.Top = ((Top - yRange.Min) * temp_y_factor);
            Width = Width * temp_x_factor;
            Height = Height * temp_y_factor;
        }

        public override void Draw() {
            var rect = new System.Windows.Shapes.Rectangle {
                Stroke = this.Brush,
                Fill = this.Brush,
                Width = Width,
                Height = Height
            };

            Canvas.SetLeft(rect, Left);
            Canvas.SetTop(rect, Top);
            this.Canvas.Children.Add(rect);
        }
        
        /// <summary>
        /// Uses the current Width, so it gives data units only before conversion.
        /// </summary>
        public override Range GetXRange() => new Range(Width * -0.5, Width * 0.5);

        public override Range GetYRange() => new Range(Height * -0.5, Height * 0.5);

        public override bool ListHasPoints() => true;
    }
}

/*
 * Draws chart axes onto a WPF Canvas: an axis line, tick marks and text labels, laid out along the
 * canvas's actual width for an X axis or its actual height for a Y axis. BuildAxis handles linear
 * scales. It re-runs itself with a widened or narrowed TickInterval until the pixel spacing
 * between ticks fits between minTickLength and maxTickLength, then draws the ticks. BuildLogAxis
 * spreads whole powers of ten over fixed slices, adds minor ticks between them, and labels them
 * through ToPower10String. A range holding a single value is sent to BuildAxisForSingleData
 * instead. Every call only adds children to the canvas, and the returned Range gives the value
 * span that the drawn axis covers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace calnoVio.Report.Reports.Charts
{
    /// <summary>
    /// Axis Helper
    /// </summary>
    public static class AxisHelper
    {
        #region Size
        private const int Min_Log_Slice = 3;
        /// <summary>
        /// Max slice of log axis
        /// </summary>
        private const int Max_Log_Slice = 8;
        /// <summary>
        /// Log axis desired slice numner
        /// </summary>
        private const int Desired_Log_Slice = 6;
        /// <summary>
        /// Passed to TextBlock.Measure so each label reports its natural, unconstrained size.
        /// DesiredSize is read right after to center the label on its tick.
        /// </summary>
        private static readonly Size Infinity_Size = new Size(Double.PositiveInfinity, Double.PositiveInfinity);
        #endregion

        #region Build Axis
        /// <summary>
        /// Build Axis
        /// </summary>
        public static Range BuildAxis(Canvas canvas, Range range, TickInterval tickInterval, bool isX, bool isLog = false, string format = "0.#####", double minTickLength = 36, double maxTickLength = 72)
        {
            // For a single value, the input range is returned as it is, with no snapping to tick
            // multiples.
            if (range.IsSingleData) //处理single data的情况
            {
                BuildAxisForSingleData(canvas, range.Min, isX, format);
                return range;
            }
            else
            {
                // Layout uses ActualWidth/ActualHeight, so the canvas must already have been
                // measured and arranged; a zero size yields zero tick spacing, and the interval is
                // widened only until the fewest ticks are left.
                double totalLength = isX ? canvas.ActualWidth : canvas.ActualHeight;

                double tickValue = tickInterval.Val;
                //从Axis的实际起始值向前推、找到下一个A*InterV（A为整数，InterV为TickInterval），以其为起点。
                double firstTickValue = Math.Floor(range.Min / tickValue) * tickValue;
                //从Axis的实际终止值向后推导、找到下一个B*InterV（B为整数，InterV为TickInterval），以其为终点。
                double lastTickValue = Math.Ceiling(range.Max / tickValue) * tickValue;

                // The first and last tick values are multiples of the interval, so the count is a
                // whole number up to rounding. For example, Min 0.3, Max 9.7 and interval 2 give
                // first 0, last 10 and 5 ticks; on a 300 px canvas that is 60 px per tick, inside
                // the default 36..72 band, so the axis is drawn.
                double tickCount = (lastTickValue - firstTickValue) / tickValue;
                double everyTickLength = totalLength / tickCount;

                // Ticks too dense: widen the interval and retry, while a wider interval can still
                // cut the tick count (one slice, or two when the range spans zero). The tick
                // interval object is mutated, so the caller's instance ends up holding the chosen
                // interval.
                if (everyTickLength < minTickLength && tickCount > (range.Min < 0 && range.Max > 0 ? 2 : 1))
                {
                    tickInterval.Increase();
                    double newTickValue = tickInterval.Val;

                    double newFirstTickValue = Math.Floor(range.Min / newTickValue) * newTickValue;
                    double newLastTickValue = Math.Ceiling(range.Max / newTickValue) * newTickValue;
                    double newTickCount = (newLastTickValue - newFirstTickValue) / newTickValue;

                    double newEveryTickLength = totalLength / newTickCount;
                    // The spacing after widening is checked against the upper bound before
                    // recursing. If it would exceed maxTickLength, the bound is raised so the next
                    // pass accepts that spacing instead of narrowing straight back. For example, a
                    // new spacing of 74.2 px against a max of 72 raises the max to 75.
                    if (newEveryTickLength > maxTickLength)
                    {
                        maxTickLength = Math.Ceiling(newEveryTickLength);
                    }

                    // The whole layout is recomputed from the mutated interval, with the possibly
                    // raised maximum passed on to the next pass.
                    return BuildAxis(canvas, range, tickInterval, isX, isLog, format, minTickLength, maxTickLength);
                }
                else if (everyTickLength > maxTickLength)
                {
                    // This branch is reached when the ticks are too sparse, or when they are too
                    // dense but already at the fewest allowed ticks. Here the interval is narrowed
                    // and the layout redone with the same bounds.
                    tickInterval.Decrease();

                    return BuildAxis(canvas, range, tickInterval, isX, isLog, format, minTickLength, maxTickLength);
                }
                else
                {
                    #region Draw Axis
                    //draw axis line
                    Line axisLine = new Line();
                    axisLine.X1 = 0;
                    axisLine.Y1 = 0;
                    if (isX)
                    {
                        axisLine.X2 = totalLength;
                        axisLine.Y2 = 0;
                    }
                    else
                    {
                        axisLine.Y2 = totalLength;
                        axisLine.X2 = 0;
                        // Pins the vertical axis line to the canvas's right edge, shifted outward
                        // by half of its 1 px stroke.
                        Canvas.SetRight(axisLine, -0.5);
                    }
                    // Half-transparent black (alpha 128). The same brush instance is shared by the
                    // axis line and every tick line in this call.
                    Brush lineBrush = new SolidColorBrush(Color.FromArgb(128, 0, 0, 0));
                    axisLine.StrokeThickness = 1;
                    axisLine.Stroke = lineBrush;
                    canvas.Children.Add(axisLine);

                    //draw tick / label
                    for (double tickCounter = 0; tickCounter <= tickCount + 0.000001; tickCounter += 1)
                    {
                        // The loop bound adds 0.000001 so the last tick is still drawn when
                        // floating-point division leaves tickCount a hair below its whole value.
                        // The position is a plain proportion of the axis length.
                        double tickX = totalLength * tickCounter / tickCount;

                        //draw tick line
                        Line tickLine = new Line();
                        if (isX)
                        {
                            tickLine.Y1 = 0;
                            tickLine.Y2 = 4;
                            tickLine.X1 = tickLine.X2 = tickX;
                        }
                        else
                        {
                            tickLine.X1 = 0;
                            tickLine.X2 = 4;
                            // WPF y grows downward, so the position is flipped to put the lowest
                            // value at the bottom of a Y axis.
                            tickLine.Y1 = tickLine.Y2 = totalLength - tickX;
                            Canvas.SetRight(tickLine, 0);
                        }
                        tickLine.StrokeThickness = 1;
                        tickLine.Stroke = lineBrush;

                        //draw tick string
                        double tickStringValue = firstTickValue + (lastTickValue - firstTickValue) * tickCounter / tickCount;
                        // The label value is interpolated between the first and last tick values.
                        // With isLog those values are exponents, so a tick value of 2 is shown as
                        // 100.
                        if (isLog)
                        {
                            tickStringValue = Math.Pow(10, tickStringValue);
                        }

                        TextBlock tickLabel = new TextBlock();
                        // The default format "0.#####" shows up to five decimals and drops
                        // trailing zeros.
                        tickLabel.Text = tickStringValue.ToString(format);
                        tickLabel.FontSize = 10;
                        // Measure must run before DesiredSize is read, or the size stays zero and
                        // the label is not centered.
                        tickLabel.Measure(Infinity_Size);

                        if (isX)
                        {
                            // This holds the full label width, which is halved at use so the
                            // label's center sits on the tick.
                            double centerX = tickLabel.DesiredSize.Width;

                            Canvas.SetLeft(tickLabel, tickX - centerX / 2.0);
                            Canvas.SetTop(tickLabel, 8);
                        }
                        else
                        {
                            double centerX = tickLabel.DesiredSize.Width;
                            double centerY = tickLabel.DesiredSize.Height;

                            // Y labels are placed with SetBottom, which counts from the bottom
                            // edge, so the unflipped position is used here. Half the label height
                            // is subtracted to center it vertically, and the right offset of 8
                            // keeps the text clear of the 4 px tick.
                            Canvas.SetBottom(tickLabel, tickX - centerY / 2.0);
                            Canvas.SetRight(tickLabel, 8);
                        }

                        canvas.Children.Add(tickLine);
                        canvas.Children.Add(tickLabel);
                    }
                    #endregion

                    // The returned range is snapped outward to multiples of the chosen interval,
                    // for example 0..10 for input 0.3..9.7. Callers mapping data to pixels should
                    // use this range rather than their input range.
                    return new Range(firstTickValue, lastTickValue);
                }
            }
        }
        #endregion

        #region BuildLogAxis
        /// <summary>
        /// BuildLogAxis
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="range"></param>
        /// <param name="isX"></param>
        /// <param name="drawTickLine"></param>
        /// <param name="minLog"></param>
        /// <param name="maxLog"></param>
        /// <returns></returns>
        public static Range BuildLogAxis(Canvas canvas, Range range, bool isX, bool drawTickLine, int minLog = int.MinValue, int maxLog = int.MinValue)
        {
            // A range holding a single value cannot be laid out on this log axis, so the call
            // throws instead of drawing.
            if (range.IsSingleData)
            {
                throw new NotImplementedException("BuildLogAxis for sigle data is not implemented yet!");
            }

            //step1: 获取chart size
            double totalLength = isX ? canvas.ActualWidth : canvas.ActualHeight;

            //step2：确定minLog和maxLog
            int minV, maxV;
            int maxLogDelta;
            int stepLog;
            // Both bounds are given only when neither equals the int.MinValue sentinel. Each slice
            // is then one decade, and the slice count is maxLog − minLog.
            if (minLog != int.MinValue && maxLog != int.MinValue)
            {
                minV = minLog;
                maxV = maxLog;
                maxLogDelta = maxV - minV;
                stepLog = 1;
            }
            else
            {
                // Range.Min and Range.Max are read as exponents here, and the drawn span is
                // widened outward to whole exponents.
                minV = (int)Math.Floor(range.Min);
                maxV = (int)Math.Ceiling(range.Max);
                maxLogDelta = maxV - minV;
                // stepLog is the number of decades per slice needed to cover the span in six
                // slices. Any shortfall is padded evenly, with the odd extra decade going to the
                // top. For example, 0.3..7.2 gives minV 0 and maxV 8 with a span of 8. stepLog
                // becomes 2, the padding is 4, and the axis runs −2..10 with labels 0.01, 1, 100,
                // 10000, 1E6, 1E8, 1E10.
                stepLog = maxLogDelta / Desired_Log_Slice;
                var delta = maxLogDelta % Desired_Log_Slice;
                if (delta > 0)
                {
                    stepLog++;
                    delta = stepLog * Desired_Log_Slice - maxLogDelta;
                    var exceeding = delta / 2;
                    minV -= exceeding;
                    maxV += delta - exceeding;
                    maxLogDelta = maxV - minV;
                }
                // Log轴的slice数量是确定的
                maxLogDelta = Desired_Log_Slice;
            }

            //Draw Axis
            #region Draw Axis
            //draw axis line
            Line axisLine = new Line();
            axisLine.X1 = 0;
            axisLine.Y1 = 0;
            if (isX)
            {
                axisLine.X2 = totalLength;
                axisLine.Y2 = 0;
            }
            else
            {
                axisLine.Y2 = totalLength;
                axisLine.X2 = 0;
                Canvas.SetRight(axisLine, -0.5);
            }
            Brush lineBrush = new SolidColorBrush(Color.FromArgb(128, 0, 0, 0));
            axisLine.StrokeThickness = 1;
            axisLine.Stroke = lineBrush;
            canvas.Children.Add(axisLine);

            //draw tick / label
            for (var i = 0; i <= maxLogDelta; i++)
            {
                // The loop runs maxLogDelta + 1 times, so both ends of the axis get a major tick
                // and label.
                double tickPosition = totalLength * i / maxLogDelta;

                //draw tick line
                Line tickLine = new Line();
                if (isX)
                {
                    tickLine.Y1 = 0;
                    tickLine.Y2 = 4;
                    tickLine.X1 = tickLine.X2 = tickPosition;
                    tickLine.StrokeThickness = 1;
                    tickLine.Stroke = lineBrush;

                    //draw tick string
                    int tickStringLogValue = minV + i * stepLog;
                    TextBlock tickLabel = new TextBlock();
                    tickLabel.Text = ToPower10String(tickStringLogValue);
                    tickLabel.FontSize = 10;
                    tickLabel.Measure(Infinity_Size);
                    double centerX = tickLabel.DesiredSize.Width;
                    Canvas.SetLeft(tickLabel, tickPosition - centerX / 2.0);
                    Canvas.SetTop(tickLabel, 8);

                    canvas.Children.Add(tickLine);
                    canvas.Children.Add(tickLabel);

                    // Minor ticks are drawn only inside a slice that has a following major tick.
                    // They sit at log10(j) of the slice width: for j = 2, about 0.301 of the way
                    // along. That is where 2..9 times the slice's start value falls when a slice
                    // spans one decade.
                    if (i < maxLogDelta)
                    {
                        for (int j = 2; j <= 9; j++)
                        {
                            var smallTickPosition = tickPosition + Math.Log10(j) * totalLength / maxLogDelta;
                            var smallTickLine = new Line();
                            smallTickLine.Y1 = 0;
                            // Minor ticks are 2 px long, half the length of the 4 px major ticks.
                            smallTickLine.Y2 = 2;
                            smallTickLine.X1 = smallTickLine.X2 = smallTickPosition;
                            smallTickLine.StrokeThickness = 1;
                            smallTickLine.Stroke = lineBrush;
                            canvas.Children.Add(smallTickLine);
                        }
                    }
                }
                else
                {
                    tickLine.X1 = 0;
                    tickLine.X2 = 4;
                    tickLine.Y1 = tickLine.Y2 = totalLength - tickPosition;
                    tickLine.StrokeThickness = 1;
                    tickLine.Stroke = lineBrush;
                    Canvas.SetRight(tickLine, 0);

                    //draw tick string
                    int tickStringLogValue = minV + i * stepLog;
                    TextBlock tickLabel = new TextBlock();
                    tickLabel.Text = ToPower10String(tickStringLogValue);
                    tickLabel.FontSize = 10;
                    tickLabel.Measure(Infinity_Size);
                    double centerX = tickLabel.DesiredSize.Width;
                    double centerY = tickLabel.DesiredSize.Height;
                    // As on the linear axis, labels are positioned from the bottom edge and
                    // centered vertically on the tick.
                    Canvas.SetBottom(tickLabel, tickPosition - centerY / 2.0);
                    Canvas.SetRight(tickLabel, 8);

                    canvas.Children.Add(tickLine);
                    canvas.Children.Add(tickLabel);

                    if (i < maxLogDelta)
                    {
                        for (int j = 2; j <= 9; j++)
                        {
                            var smallTickPosition = tickPosition + Math.Log10(j) * totalLength / maxLogDelta;
                            var smallTickLine = new Line();
                            smallTickLine.X1 = 0;
                            smallTickLine.X2 = 2;
                            // Minor tick positions are flipped the same way as major ticks, so
                            // their offsets grow upward from the bottom.
                            smallTickLine.Y1 = smallTickLine.Y2 = totalLength - smallTickPosition;
                            smallTickLine.StrokeThickness = 1;
                            smallTickLine.Stroke = lineBrush;
                            Canvas.SetRight(smallTickLine, 0);
                            canvas.Children.Add(smallTickLine);
                        }
                    }
                }
            }
            #endregion

            // The result is in exponent units, for example −2..10 in the trace above, not in data
            // values.
            return new Range(minV, maxV);
        }
        #endregion

        #region ToPower10String
        /// <summary>
        /// Exponents from −4 to 4 are spelled out as plain decimals. Any other exponent is shown in
        /// E notation, so 5 becomes "1E5" and −5 becomes "1E-5".
        /// </summary>
        private static string ToPower10String(int n)
        {
            if (n == 0)
                return "1";
            if (n == -1)
                return "0.1";
            if (n == -2)
                return "0.01";
            if (n == -3)
                return "0.001";
            if (n == -4)
                return "0.0001";

            if (n == 1)
                return "10";
            if (n == 2)
                return "100";
            if (n == 3)
                return "1000";
            if (n == 4)
                return "10000";

            return $"1E{n}";
        }
        #endregion

        #region BuildAxisForSingleData
        /// <summary>
        /// Draws one tick labeled with the value at the middle of the axis, plus unlabeled ticks at
        /// both ends. It returns nothing, because BuildAxis hands back the caller's range
        /// unchanged.
        /// </summary>
        private static void BuildAxisForSingleData(Canvas canvas, double data, bool isX, string format = "0.#####")
        {
            double totalLength = isX ? canvas.ActualWidth : canvas.ActualHeight;

            #region draw axis line
            //draw axis line
            Line axisLine = new Line();
            axisLine.X1 = 0;
            axisLine.Y1 = 0;
            if (isX)
            {
                axisLine.X2 = totalLength;
                axisLine.Y2 = 0;
            }
            else
            {
                axisLine.Y2 = totalLength;
                axisLine.X2 = 0;
                Canvas.SetRight(axisLine, -0.5);
            }
            Brush lineBrush = new SolidColorBrush(Color.FromArgb(128, 0, 0, 0));
            axisLine.StrokeThickness = 1;
            axisLine.Stroke = lineBrush;
            canvas.Children.Add(axisLine);
            #endregion

            #region tick / label
            // 显示中间tick
            double tickPos = totalLength / 2.0;

            //draw tick line
            Line tickLine = new Line();
            if (isX)
            {
                tickLine.Y1 = 0;
                tickLine.Y2 = 4;
                tickLine.X1 = tickLine.X2 = tickPos;
            }
            else
            {
                tickLine.X1 = 0;
                tickLine.X2 = 4;
                // The middle position is the same whether flipped or not, so the Y tick lands at
                // the center too.
                tickLine.Y1 = tickLine.Y2 = totalLength - tickPos;
                Canvas.SetRight(tickLine, 0);
            }
            tickLine.StrokeThickness = 1;
            tickLine.Stroke = lineBrush;

            //draw tick string
            string tickString = data.ToString(format);

            TextBlock tickLabel = new TextBlock();
            tickLabel.Text = tickString;
            tickLabel.FontSize = 10;
            tickLabel.Measure(Infinity_Size);

            if (isX)
            {
                double centerX = tickLabel.DesiredSize.Width;

                Canvas.SetLeft(tickLabel, tickPos - centerX / 2.0);
                Canvas.SetTop(tickLabel, 8);
            }
            else
            {
                double centerX = tickLabel.DesiredSize.Width;
                double centerY = tickLabel.DesiredSize.Height;

                Canvas.SetBottom(tickLabel, tickPos - centerY / 2.0);
                Canvas.SetRight(tickLabel, 8);
            }

            canvas.Children.Add(tickLine);
            canvas.Children.Add(tickLabel);
            #endregion

            #region 左右两端ticks
            // 增加左右两端tick显示
            tickPos = 0;
            // The end ticks carry no labels. They only mark the extent of the axis on either side
            // of the single value.
            tickLine = new Line();
            if (isX)
            {
                tickLine.Y1 = 0;
                tickLine.Y2 = 4;
                tickLine.X1 = tickLine.X2 = tickPos;
            }
            else
            {
                tickLine.X1 = 0;
                tickLine.X2 = 4;
                // On a Y axis, position 0 flips to y = totalLength, which is the bottom edge.
                tickLine.Y1 = tickLine.Y2 = totalLength - tickPos;
                Canvas.SetRight(tickLine, 0);
            }
            tickLine.StrokeThickness = 1;
            tickLine.Stroke = lineBrush;
            canvas.Children.Add(tickLine);

            tickPos = totalLength;
            tickLine = new Line();
            if (isX)
            {
                tickLine.Y1 = 0;
                tickLine.Y2 = 4;
                tickLine.X1 = tickLine.X2 = tickPos;
            }
            else
            {
                tickLine.X1 = 0;
                tickLine.X2 = 4;
                // Position totalLength flips to y = 0, the top edge of a Y axis.
                tickLine.Y1 = tickLine.Y2 = totalLength - tickPos;
                Canvas.SetRight(tickLine, 0);
            }
            tickLine.StrokeThickness = 1;
            tickLine.Stroke = lineBrush;
            canvas.Children.Add(tickLine);
            #endregion
        }
        #endregion
    }
}

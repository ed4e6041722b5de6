using System.Windows.Media;

namespace calnoVio.Report.Reports.Charts.Common
{
    /// <summary>
    /// Chart colours, and the flags that let the user stop chart building for a scenario
    /// (Worker resets both before each scenario's charts).
    /// </summary>
    public static class ChartConstants
    {
        public static bool bUserContinue = true;
        public static bool bUserNotified = false;

        public static readonly Brush[] Series_Colors =
        {
            Brushes.Blue, Brushes.Red, Brushes.Green, Brushes.DarkOrange, Brushes.Purple, Brushes.Brown,
            Brushes.DarkCyan, Brushes.Magenta, Brushes.Olive, Brushes.Navy, Brushes.DarkRed, Brushes.Teal,
            Brushes.Gray, Brushes.DarkGreen, Brushes.Black, Brushes.SteelBlue
        };

        /// <summary>
        /// n shades from dark red (first) to light red (last); n below 1 gives none.
        /// </summary>
        public static Brush[] GetRedGradientColors(int n)
        {
            var brushes = new Brush[n < 1 ? 0 : n];
            for (int i = 0; i < brushes.Length; i++)
            {
                double t = brushes.Length == 1 ? 0 : (double)i / (brushes.Length - 1);
                var brush = new SolidColorBrush(Color.FromRgb((byte)(139 + 116 * t), (byte)(170 * t), (byte)(170 * t)));
                brush.Freeze();
                brushes[i] = brush;
            }
            return brushes;
        }
    }
}

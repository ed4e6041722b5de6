namespace calnoVio.Report.Reports.Charts.ChartVM
{
    /// <summary>
    /// Target to represent the different types of charts that can be created.
    /// </summary>
    public enum GraphType
    {
        /// <summary>
        /// Polygon draws a closed shape; LineChart draws an open series.
        /// </summary>
        LineChart,
        Polygon
    }
}

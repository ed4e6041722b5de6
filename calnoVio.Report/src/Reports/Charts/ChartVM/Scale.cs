namespace calnoVio.Report.Reports.Charts.ChartVM
{
    /// <summary>
    /// Scale type used for the given axis.
    /// </summary>
    public enum Scale
    {
        /// <summary>
        /// A logarithmic axis can only show values greater than zero.
        /// </summary>
        Linear,
        Logarithmic
    }
}

namespace calnoVio.Report.Reports.Charts.ChartVM
{
    /// <summary>
    /// Used for controlling Minimum and Maximum on respective axis.
    /// </summary>
    public enum Axis
    {
        X = 0,
        Y = 1
    }
}

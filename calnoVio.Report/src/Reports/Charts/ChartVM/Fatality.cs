namespace calnoVio.Report.Reports.Charts.ChartVM
{
    /// <summary>
    /// Numbering starts at one, so zero matches no named member.
    /// </summary>
    public enum Fatality
    {
        Unprotected = 1,
        Protected = 2,
        First_degree_burn = 3,
        Second_degree_burn = 4
    }
}

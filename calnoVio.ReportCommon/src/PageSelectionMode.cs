namespace calnoVio.ReportCommon
{
    /// <summary>
    /// The pages of an attached file that go into the report: all of them, or From to To
    /// (1-based, inclusive). Saved and loaded by name.
    /// </summary>
    public enum PageSelectionMode
    {
        All,
        Range
    }
}

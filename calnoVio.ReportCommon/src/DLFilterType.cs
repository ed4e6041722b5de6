namespace calnoVio.ReportCommon
{
    /// <summary>
    /// The filter of one discussion-list column. Other is a filter text that no type matches.
    /// </summary>
    public enum DLFilterType
    {
        None,
        Equals,
        NotEqualsTo,
        LessThan,
        LessThanEqualsTo,
        GreaterThan,
        GreaterThanEqualsTo,
        Between,
        Contains,
        DoesNotContain,
        Other
    }

    /// <summary>
    /// How the column filters of a row are joined. The default value (0) keeps a row only when
    /// every filtered column passes; OR keeps it when one passes; NOT inverts the default.
    /// </summary>
    public enum DLColumnOpertator
    {
        OR = 1,
        NOT = 2
    }
}

namespace calnoVio.ReportCommon
{
    /// <summary>
    /// How pressure-drop percentages are shown: unrounded, rounded to 0.5 steps, or with a fixed
    /// format of "0.", "0.0" or "0.00".
    /// </summary>
    public enum AccuracyEnum
    {
        NoRoundingAtAll,
        Pt5Inc,
        One,
        Tenths,
        Digit3
    }
}

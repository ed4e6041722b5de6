namespace calnoVio.ReportCommon
{
    /// <summary>
    /// A project file copied in for an analytics run.
    /// </summary>
    public class CorFile
    {
        public string FullFilePath { get; set; }
        public string Description { get; set; }
        public bool Encrypted { get; set; }
    }
}

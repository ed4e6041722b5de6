namespace WinFormReport.lanneTec
{
    /// <summary>Names of the viewer's work folder under the temporary folder and of its settings file.</summary>
    internal static class Constants
    {
        public const string AUDIT_DATA_FOLDER = "lanneTec";
        public const string CONFIG_FILE_NAME = "lanneTec.xml";
    }
}

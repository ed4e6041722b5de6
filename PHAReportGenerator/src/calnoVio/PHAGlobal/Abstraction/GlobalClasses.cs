using calnoVio.PHAGlobal.Classes;

namespace calnoVio.PHAGlobal.Abstraction
{
    /// <summary>
    /// The study that the report steps read; until one is opened, an empty study whose temporary
    /// folder is the work folder, so that post-processing other reports (EncryptPDF) runs.
    /// </summary>
    public static class GlobalClasses
    {
        public static Study CurrentStudy { get; set; } = new Study();
    }
}

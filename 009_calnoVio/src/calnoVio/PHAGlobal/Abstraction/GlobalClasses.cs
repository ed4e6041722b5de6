using calnoVio.PHAGlobal.Classes;

namespace calnoVio.PHAGlobal.Abstraction
{
    /// <summary>The study that the report steps read.</summary>
    public static class GlobalClasses
    {
        public static Study CurrentStudy { get; set; }
    }
}

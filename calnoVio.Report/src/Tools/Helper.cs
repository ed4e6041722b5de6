/*
 * Holds three process-wide string lists behind read-only properties that return the same list
 * instance on every access, so callers fill and read them in place.
 */
using System.Collections.Generic;

namespace calnoVio.Report.Tools
{
    internal static class Helper
    {
        private static List<string> pidDirectories = new List<string>();
        private static List<string> pfdDirectories = new List<string>();
        private static List<string> faultTreeDirectories = new List<string>();

        internal static List<string> PidDirectories => pidDirectories;
        internal static List<string> PFDDirectories => pfdDirectories;
        internal static List<string> FaultTreeDirectories => faultTreeDirectories;
    }
}

using System;
using System.Collections.Generic;

namespace calnoVio.ReportCommon
{
    /// <summary>
    /// Compares strings such as folder paths without regard to case.
    /// </summary>
    public class IgnoreCaseComparer : IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            return string.Equals(x, y, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(string obj)
        {
            return obj == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(obj);
        }
    }
}

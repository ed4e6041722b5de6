/*
 * Report option bit flags; each is a distinct power of two.
 */
using System;

namespace calnoVio.ReportCommon
{
    [Flags]
    public enum OptionEnum
    {
        None = 0,
        UseCompanyLogo = 1,
        Xps = 2,
        Pdf = 4,
        Docx = 8
    }
}

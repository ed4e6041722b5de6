/*
 * Declares a tri-state enum tied to its COM type by GUID and name for type equivalence; msoTrue is
 * -1 rather than 1, msoCTrue holds 1, and toggle and mixed are negative codes.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ComTypes = System.Runtime.InteropServices.ComTypes;
using VarEnum = System.Runtime.InteropServices.VarEnum;

#pragma warning disable

namespace Microsoft.Office.Core
{
    [TypeIdentifierAttribute("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoTriState")]
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1,
        msoTriStateToggle = -3,
        msoTriStateMixed = -2,
    }
}

#pragma warning restore

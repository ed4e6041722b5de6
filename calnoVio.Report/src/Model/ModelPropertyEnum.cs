/*
 * Bit flags for model properties, so values combine: Required | Capacity equals 3.
 */
using System;

namespace calnoVio.Report.Model
{
    [Flags]
    public enum ModelPropertyEnum
    {
        None = 0,
        Required = 0x1,
        Capacity = 0x2,
        Support = 0x4,
        Consequence = 0x8,
        Stability = 0x10,
    }
}

/*
 * Overlays each numeric type with its separate bytes through explicit field offsets, so writing
 * myData and then reading byte1 onward (or the reverse) reinterprets the raw memory without
 * arithmetic. Byte order follows the host's memory layout, because byte1 is always the lowest
 * address. For example, with Int16Union.myData set to 0x0102 on a little-endian machine, byte1
 * reads 0x02 and byte2 reads 0x01.
 */
using System.Runtime.InteropServices;

namespace calnoVio.Databanks
{
    //used for converting between types
    [StructLayout(LayoutKind.Explicit)]
    internal class Int16Union
    {
        [FieldOffset(0)]
        internal short myData;
        [FieldOffset(0)]
        internal byte byte1;
        [FieldOffset(1)]
        internal byte byte2;
    }
    [StructLayout(LayoutKind.Explicit)]
    internal class Int32Union
    {
        [FieldOffset(0)]
        internal int myData;
        [FieldOffset(0)]
        internal byte byte1;
        [FieldOffset(1)]
        internal byte byte2;
        [FieldOffset(2)]
        internal byte byte3;
        [FieldOffset(3)]
        internal byte byte4;
    }
    [StructLayout(LayoutKind.Explicit)]
    internal class FloatUnion
    {
        [FieldOffset(0)]
        internal float myData;
        [FieldOffset(0)]
        internal byte byte1;
        [FieldOffset(1)]
        internal byte byte2;
        [FieldOffset(2)]
        internal byte byte3;
        [FieldOffset(3)]
        internal byte byte4;
    }
    [StructLayout(LayoutKind.Explicit)]
    internal class DoubleUnion
    {
        /// <summary>
        /// The eight single-byte fields together cover the whole double.
        /// </summary>
        [FieldOffset(0)]
        internal double myData;
        [FieldOffset(0)]
        internal byte byte1;
        [FieldOffset(1)]
        internal byte byte2;
        [FieldOffset(2)]
        internal byte byte3;
        [FieldOffset(3)]
        internal byte byte4;
        [FieldOffset(4)]
        internal byte byte5;
        [FieldOffset(5)]
        internal byte byte6;
        [FieldOffset(6)]
        internal byte byte7;
        [FieldOffset(7)]
        internal byte byte8;
    }
}

/*
 * Bit stream state: a pending byte with its bit count, two delegates that take this state, and
 * optional input and output streams.
 */
using System.IO;
using System;

namespace calnoVio.DBObj.Zips
{
  public class bit_file_t
  {
    public byte bitBuffer;
    public byte bitCount;

    public Func<bit_file_t, byte[], int, int, int> PutBitsNumFunc;
    public Func<bit_file_t, byte[], int, int, int> GetBitsNumFunc;
    public Stream reader = null;
    public Stream writer = null;
  } //bit_file_t

} // calnoVio.DBObj.Zips

/*
 * Groups a range table with its cumulative total, lower and upper bounds, a code value and an
 * underflow bit count.
 */
namespace calnoVio.DBObj.Zips
{
  public class stats_t
  {
    public const short UCHAR_MAX = 255;
    public const short EOF_CHAR = 256;
    public ushort cumulativeProb;
    /// <summary>
    /// The length of 258 is EOF_CHAR plus two.
    /// </summary>
    public ushort[] ranges = new ushort[258];
    public ushort lower;
    public ushort upper;
    public ushort code;
    public byte underflowBits;
  }
} // calnoVio.DBObj.Zips

using System;
using System.IO;

namespace calnoVio.DBObj.Zips
{
	/// <summary>
	/// Unpacks packed (.PKF) files: adaptive arithmetic coding with 16-bit registers. Every symbol
	/// (the 256 byte values and EOF_CHAR, which ends the data) starts with a count of 1 and gains 1
	/// each time it is coded; the counts are halved when their sum reaches MAX_PROBABILITY.
	/// </summary>
	public static class Fpack
	{
		public enum FpackOpt
		{
			FPACK_NORM
		}

		private const int MAX_PROBABILITY = 1 << 14;

		/// <summary>
		/// Returns 0 once the end of the data is decoded, 1 when the input ends before it.
		/// </summary>
		public static int Decompress(string inFile, string outFile, FpackOpt opt)
		{
			using (var input = new FileStream(inFile, FileMode.Open, FileAccess.Read))
			using (var output = new FileStream(outFile, FileMode.Create, FileAccess.Write))
			{
				bit_file_t bf = BitFile.Open(input, null);
				// Past its last byte the input reads as zero bits; a sound input never needs more
				// than 16 of them.
				int missing = 0;
				Func<int> nextBit = () =>
				{
					int bit = BitFile.GetBit(bf);
					if (bit >= 0)
						return bit;
					missing++;
					return 0;
				};

				stats_t stats = NewStats();
				stats.lower = 0;
				stats.upper = 0xFFFF;
				stats.code = 0;
				for (int i = 0; i < 16; i++)
					stats.code = (ushort)((stats.code << 1) | nextBit());

				while (missing <= 16)
				{
					int symbol = DecodeSymbol(stats);
					if (symbol == stats_t.EOF_CHAR)
						return 0;
					output.WriteByte((byte)symbol);
					Update(stats, symbol);
					for (;;)
					{
						if ((stats.upper & 0x8000) == (stats.lower & 0x8000))
						{
						}
						else if ((stats.lower & 0x4000) != 0 && (stats.upper & 0x4000) == 0)
						{
							stats.lower &= 0x3FFF;
							stats.upper |= 0x4000;
							stats.code ^= 0x4000;
						}
						else
							break;
						stats.lower = (ushort)(stats.lower << 1);
						stats.upper = (ushort)((stats.upper << 1) | 1);
						stats.code = (ushort)((stats.code << 1) | nextBit());
					}
				}
				return 1;
			}
		}

		private static stats_t NewStats()
		{
			var stats = new stats_t();
			for (int i = 0; i < stats.ranges.Length; i++)
				stats.ranges[i] = (ushort)i;
			stats.cumulativeProb = (ushort)(stats.ranges.Length - 1);
			return stats;
		}

		/// <summary>
		/// Finds the symbol whose range holds the code and narrows lower and upper to that range.
		/// </summary>
		private static int DecodeSymbol(stats_t stats)
		{
			uint range = (uint)(stats.upper - stats.lower) + 1;
			uint unscaled = ((uint)(stats.code - stats.lower + 1) * stats.cumulativeProb - 1) / range;
			int symbol = 0;
			while (stats.ranges[symbol + 1] <= unscaled)
				symbol++;
			stats.upper = (ushort)(stats.lower + range * stats.ranges[symbol + 1] / stats.cumulativeProb - 1);
			stats.lower = (ushort)(stats.lower + range * stats.ranges[symbol] / stats.cumulativeProb);
			return symbol;
		}

		private static void Update(stats_t stats, int symbol)
		{
			for (int i = symbol + 1; i < stats.ranges.Length; i++)
				stats.ranges[i]++;
			stats.cumulativeProb++;
			if (stats.cumulativeProb < MAX_PROBABILITY)
				return;

			// Halve every count, keeping each at 1 or more, and rebuild the cumulative ranges.
			ushort lower = 0;
			for (int i = 1; i < stats.ranges.Length; i++)
			{
				int count = (stats.ranges[i] - stats.ranges[i - 1] + 1) / 2;
				stats.ranges[i - 1] = lower;
				lower += (ushort)count;
			}
			stats.ranges[stats.ranges.Length - 1] = lower;
			stats.cumulativeProb = lower;
		}
	}
}

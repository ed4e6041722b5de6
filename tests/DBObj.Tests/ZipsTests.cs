/*
 * Checks the two decompressors in calnoVio.DBObj.Zips. Lzw is tested by compressing and expanding
 * in memory. Fpack reads files, so Pack builds its input with an adaptive arithmetic coder. Both
 * return 0 on success and 1 for input cut in half.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using calnoVio.DBObj.Zips;
using Xunit;

namespace DBObj.Tests
{
	public class ZipsTests
	{
		// Runs of repeats and scattered bytes, long enough to fill the LZW code table.
		private static readonly byte[] Sample = Enumerable.Range(0, 400000)
			.Select(i => (byte)(i % 1000 < 200 ? i % 13 : ((long)i * i * 7919 + i * 31) >> 5)).ToArray();

		[Fact]
		public void LzwGivesBackWhatItCompressed()
		{
			var packed = new MemoryStream();
			// Compress returns 0 on success and must actually shrink the sample.
			Assert.Equal(0, Lzw.Compress(new MemoryStream(Sample), packed));
			Assert.True(packed.Length < Sample.Length);

			var unpacked = new MemoryStream();
			Assert.Equal(0, Lzw.Decompress(new MemoryStream(packed.ToArray()), unpacked, 1));
			Assert.Equal(Sample, unpacked.ToArray());

			var cut = packed.ToArray().Take((int)packed.Length / 2).ToArray();
			// Half the packed stream must make Decompress return 1.
			Assert.Equal(1, Lzw.Decompress(new MemoryStream(cut), new MemoryStream(), 1));
		}

		[Fact]
		public void FpackUnpacksAPackedFile()
		{
			string dir = Path.Combine(Path.GetTempPath(), "FpackTests_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				byte[] packed = Pack(Sample);
				File.WriteAllBytes(Path.Combine(dir, "in.PKF"), packed);
				Assert.Equal(0, Fpack.Decompress(Path.Combine(dir, "in.PKF"), Path.Combine(dir, "out"), Fpack.FpackOpt.FPACK_NORM));
				Assert.Equal(Sample, File.ReadAllBytes(Path.Combine(dir, "out")));

				File.WriteAllBytes(Path.Combine(dir, "cut.PKF"), packed.Take(packed.Length / 2).ToArray());
				Assert.Equal(1, Fpack.Decompress(Path.Combine(dir, "cut.PKF"), Path.Combine(dir, "cut"), Fpack.FpackOpt.FPACK_NORM));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		/// <summary>
		/// Adaptive arithmetic coding as Fpack reads it, to make packed input.
		/// </summary>
		private static byte[] Pack(byte[] data)
		{
			// Cumulative counts for 257 symbols: ranges[s] to ranges[s + 1] is symbol s's share,
			// and ranges[257] is the total. Bytes are 0–255 and 256 ends the stream; all shares
			// start at 1.
			var ranges = Enumerable.Range(0, 258).ToArray();
			int lower = 0, upper = 0xFFFF, underflow = 0;
			var bits = new List<int>();
			// The end symbol 256 follows the data, so the decoder knows where to stop.
			foreach (int symbol in data.Select(b => (int)b).Concat(new[] { 256 }))
			{
				int range = upper - lower + 1, total = ranges[257];
				// Narrows the 16-bit interval to the symbol's share. For the first byte 0: range
				// 65536, total 257, so upper = 65536 * 1 / 257 - 1 = 254 and lower = 0.
				upper = lower + range * ranges[symbol + 1] / total - 1;
				lower = lower + range * ranges[symbol] / total;
				for (;;)
				{
					// When the top bits agree, that bit is settled. It is emitted, followed by any
					// pending underflow bits as its opposite.
					if ((upper & 0x8000) == (lower & 0x8000))
					{
						bits.Add(upper >> 15);
						for (; underflow > 0; underflow--)
							bits.Add(1 - (upper >> 15));
					}
					else if ((lower & 0x4000) != 0 && (upper & 0x4000) == 0)
					{
						// Lower starts 01 and upper 10, so the interval straddles the middle. One
						// more bit is deferred, and bit 14 is cleared from lower and set in upper
						// before the shift.
						underflow++;
						lower &= 0x3FFF;
						upper |= 0x4000;
					}
					else
						break;
					// Shifts in a 0 at the bottom of lower and a 1 at the bottom of upper, keeping
					// both within 16 bits.
					lower = (lower << 1) & 0xFFFF;
					upper = ((upper << 1) | 1) & 0xFFFF;
				}
				// Raises the cumulative counts above the symbol, giving it one more unit of share.
				for (int i = symbol + 1; i < 258; i++)
					ranges[i]++;
				// Once the total reaches 2^14, every count is halved, rounding up so none falls to
				// zero. This keeps range times a cumulative count within 2^16 * 2^14, well inside
				// an int.
				if (ranges[257] >= 1 << 14)
				{
					var counts = Enumerable.Range(0, 257).Select(i => (ranges[i + 1] - ranges[i] + 1) / 2).ToArray();
					for (int i = 0; i < 257; i++)
						ranges[i + 1] = ranges[i] + counts[i];
				}
			}
			// The flush writes bit 14 of lower and then underflow + 1 opposite bits, enough to fix
			// a value inside the final interval.
			int last = (lower >> 14) & 1;
			bits.Add(last);
			for (int i = 0; i <= underflow; i++)
				bits.Add(1 - last);
			while (bits.Count % 8 != 0)
				bits.Add(0);
			// Pads with zeros to whole bytes, then packs each eight bits with the first bit as the
			// most significant.
			return Enumerable.Range(0, bits.Count / 8).Select(i => (byte)Enumerable.Range(0, 8).Sum(j => bits[i * 8 + j] << (7 - j))).ToArray();
		}
	}
}

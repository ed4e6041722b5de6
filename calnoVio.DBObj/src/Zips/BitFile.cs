using System;
using System.IO;

namespace calnoVio.DBObj.Zips
{
	/// <summary>
	/// Reads and writes single bits and numbers of bits on a bit_file_t, most significant bit first.
	/// </summary>
	internal static class BitFile
	{
		internal static bit_file_t Open(Stream reader, Stream writer)
		{
			var bf = new bit_file_t();
			bf.reader = reader;
			bf.writer = writer;
			bf.PutBitsNumFunc = PutBitsNum;
			bf.GetBitsNumFunc = GetBitsNum;
			return bf;
		}

		/// <summary>
		/// Writes the low count bits of the little-endian number held in the size bytes of bits.
		/// </summary>
		private static int PutBitsNum(bit_file_t bf, byte[] bits, int count, int size)
		{
			for (int i = count - 1; i >= 0; i--)
				PutBit(bf, (bits[i / 8] >> (i % 8)) & 1);
			return count;
		}

		/// <summary>
		/// Reads count bits into the little-endian number held in the size bytes of bits; returns
		/// the number of bits read, fewer at the end of the stream.
		/// </summary>
		private static int GetBitsNum(bit_file_t bf, byte[] bits, int count, int size)
		{
			Array.Clear(bits, 0, size);
			for (int i = count - 1; i >= 0; i--)
			{
				int bit = GetBit(bf);
				if (bit < 0)
					return count - 1 - i;
				bits[i / 8] |= (byte)(bit << (i % 8));
			}
			return count;
		}

		internal static void PutBit(bit_file_t bf, int bit)
		{
			bf.bitBuffer = (byte)((bf.bitBuffer << 1) | bit);
			if (++bf.bitCount == 8)
			{
				bf.writer.WriteByte(bf.bitBuffer);
				bf.bitBuffer = 0;
				bf.bitCount = 0;
			}
		}

		/// <summary>
		/// The next bit, or -1 at the end of the stream.
		/// </summary>
		internal static int GetBit(bit_file_t bf)
		{
			if (bf.bitCount == 0)
			{
				int next = bf.reader.ReadByte();
				if (next < 0)
					return -1;
				bf.bitBuffer = (byte)next;
				bf.bitCount = 8;
			}
			bf.bitCount--;
			return (bf.bitBuffer >> bf.bitCount) & 1;
		}

		/// <summary>
		/// Fills the last byte with zero bits and writes it.
		/// </summary>
		internal static void Flush(bit_file_t bf)
		{
			while (bf.bitCount != 0)
				PutBit(bf, 0);
		}
	}
}

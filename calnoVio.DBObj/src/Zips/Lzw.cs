using System;
using System.Collections.Generic;
using System.IO;

namespace calnoVio.DBObj.Zips
{
	/// <summary>
	/// LZW coding of the compressed entries: codes 0 to 255 are bytes, 256 ends the data, and
	/// each code written after the first defines the next free code (up to 65535). The n-th code
	/// is written with just enough bits, at least 9, for every code defined by then.
	/// </summary>
	public static class Lzw
	{
		private const int EOF_CODE = 256;
		private const int FIRST_CODE = 257;
		private const int MAX_CODES = 1 << 16;

		/// <summary>
		/// Returns 0.
		/// </summary>
		public static int Compress(Stream input, Stream output)
		{
			bit_file_t bf = BitFile.Open(null, output);
			var dictionary = new Dictionary<int, int>();
			int n = 0;
			int prefix = input.ReadByte();
			if (prefix >= 0)
			{
				int c;
				while ((c = input.ReadByte()) >= 0)
				{
					int key = (prefix << 8) | c;
					int code;
					if (dictionary.TryGetValue(key, out code))
					{
						prefix = code;
						continue;
					}
					PutCode(bf, prefix, n++);
					if (FIRST_CODE + dictionary.Count < MAX_CODES)
						dictionary.Add(key, FIRST_CODE + dictionary.Count);
					prefix = c;
				}
				PutCode(bf, prefix, n++);
			}
			PutCode(bf, EOF_CODE, n);
			BitFile.Flush(bf);
			return 0;
		}

		/// <summary>
		/// Returns 0 on success, 1 when the data ends early or holds a code not yet defined. The
		/// callers pass mode 1; Compress writes the one layout read here.
		/// </summary>
		public static int Decompress(Stream input, Stream output, int mode)
		{
			bit_file_t bf = BitFile.Open(input, null);
			var dictionary = new List<byte[]>();
			byte[] previous = null;
			for (int n = 0; ; n++)
			{
				int code = GetCode(bf, n);
				if (code < 0)
					return 1;
				if (code == EOF_CODE)
					return 0;

				byte[] entry;
				if (code < EOF_CODE)
					entry = new byte[] { (byte)code };
				else if (code - FIRST_CODE < dictionary.Count)
					entry = dictionary[code - FIRST_CODE];
				else if (previous != null && code - FIRST_CODE == dictionary.Count)
					entry = Append(previous, previous[0]);
				else
					return 1;

				output.Write(entry, 0, entry.Length);
				if (previous != null && FIRST_CODE + dictionary.Count < MAX_CODES)
					dictionary.Add(Append(previous, entry[0]));
				previous = entry;
			}
		}

		private static int CodeWidth(int n)
		{
			int next = Math.Min(FIRST_CODE + n, MAX_CODES);
			int width = 9;
			while ((1 << width) < next)
				width++;
			return width;
		}

		private static void PutCode(bit_file_t bf, int code, int n)
		{
			bf.PutBitsNumFunc(bf, BitConverter.GetBytes(code), CodeWidth(n), sizeof(int));
		}

		/// <summary>
		/// The n-th code, or -1 at the end of the stream.
		/// </summary>
		private static int GetCode(bit_file_t bf, int n)
		{
			var bits = new byte[sizeof(int)];
			int width = CodeWidth(n);
			if (bf.GetBitsNumFunc(bf, bits, width, sizeof(int)) < width)
				return -1;
			return BitConverter.ToInt32(bits, 0);
		}

		private static byte[] Append(byte[] bytes, byte last)
		{
			var result = new byte[bytes.Length + 1];
			bytes.CopyTo(result, 0);
			result[bytes.Length] = last;
			return result;
		}
	}
}

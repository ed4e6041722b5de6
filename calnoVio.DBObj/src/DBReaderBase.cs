/*
 * Reads a binary file whose numbers are stored as 16-bit units with their two bytes swapped
 * relative to a little-endian host, and whose strings are zero-terminated code page 1252 text.
 * DBConstants holds the header signature values and type codes. DBCoder converts between values
 * and byte arrays by laying bytes over a value through the explicit-layout union classes.
 * DBReaderBase wraps a BinaryReader, pulls fixed byte counts from it and hands them to DBCoder. A
 * caller checks the header with ReadFileHeader first, which leaves the stream just past it, then
 * reads fields in the order the file stores them.
 */
using System;
using System.IO;
using System.Data;

namespace calnoVio.DBObj
{
	#region constants

	/// <summary>
	/// Codes shared by the reader. The first three Data_ID entries form the file signature that
	/// ReadFileHeader compares against, and Data_ID[4] is the type code both header readers
	/// require.
	/// </summary>
	internal static class DBConstants
	{
		//Entry types
		public const int EntryType_DosFile = 0;
		public const int EntryType_ByteImage = 1;
		public const int EntryType_BinaryData = 2;
		public const int EntryType_CoreImage = 3;
		public const int EntryType_Compressed = 4;

		/// <summary>
		/// Display names indexed by entry type value. It has eight entries, so indexes past the
		/// five EntryType constants still find a name.
		/// </summary>
		public static readonly string[] EntryType_Names =
			new string[] {"DOS File", "Byte Image", "Binary Data", "ClipBoard", "Compressed", "Help/File", "Help/Text", "Unknown"};
		
		internal const short BYTEIMAGE_4 = 0x280;
		internal const short BYTEIMAGE_2 = 0x28B;

		internal const short EAILCOREDUMP_2 = 0x0A;
		internal const short EAILCOREDUMP_4 = 0x42;

		internal const short EAILBINARYD_2 = 0x14;
		internal const short EAILBINARYD_4 = 0x58;

		internal const short EAILCOMPIMAGE = 0x1E;
		internal const short EAILPIC = 0x28;
		
		internal const int Signature_Size = 8;

		/// <summary>
		/// Read by index: [0], [1] and [2] are checked in order as the first three Int16 values of
		/// a file, and [4] as the fourth.
		/// </summary>
		internal static readonly Int16[] Data_ID = new Int16[]
		{
			12, 11, 7, BYTEIMAGE_4,
			EAILCOREDUMP_4, EAILBINARYD_4, EAILCOMPIMAGE, EAILPIC
		};

		public const int DataType_Var = 2;
		public const int DataType_Array = 4;
		public const int DataType_Contiguous = 1;
	}
	 
	#endregion

	#region InternalTypes

	/// <summary>
	/// Every encoder writes the host bytes of each 16-bit unit in swapped order and every decoder
	/// reverses that, so Decode(Encode(x)) returns x on any host. The byte order on disk matches
	/// the file only on a little-endian host.
	/// </summary>
	internal static class DBCoder
	{
		/// <summary>
		/// Created on first use and then reused. Code page 1252 writes one byte per character,
		/// which EncodeString relies on to size its buffer.
		/// </summary>
		internal static System.Text.Encoding TheEncoding
		{
			get
			{
				if (theEncoding == null)
				{
					theEncoding = System.Text.Encoding.GetEncoding(1252);
				}
				return theEncoding;
			}
		}
		private static System.Text.Encoding theEncoding;
		#region UIntX
		/// <summary>
		/// On a little-endian host byte1 is the low byte, so 0x1234 gives {0x12, 0x34}, high byte
		/// first.
		/// </summary>
		internal static byte[] EncodeUInt16(ushort val)
		{
			UInt16Union x = new UInt16Union();
			x.myData = val;
			return new Byte[] {x.byte2, x.byte1};
		}
		/// <summary>
		/// Needs at least two bytes; a shorter array throws IndexOutOfRangeException.
		/// </summary>
		internal static ushort DecodeUInt16(byte[] data)
		{
			UInt16Union x = new UInt16Union();
			x.byte2 = data[0];
			x.byte1 = data[1];
			return x.myData;
		}
		internal static ushort DecodeUInt16(byte[] data, int startIndex)
		{
			UInt16Union x = new UInt16Union();
			x.byte2 = data[startIndex];
			x.byte1 = data[startIndex + 1];
			return x.myData;
		}
		#endregion

		#region Int16
		internal static byte[] EncodeInt16(Int16 val)
		{
			Int16Union x = new Int16Union();
			x.myData = val;
			return new Byte[] {x.byte2, x.byte1};
		}
		internal static Int16 DecodeInt16(byte[] data)
		{
			Int16Union x = new Int16Union();
			x.byte2 = data[0];
			x.byte1 = data[1];
			return x.myData;
		}
		internal static Int16 DecodeInt16(byte[] data, int startIndex)
		{
			Int16Union x = new Int16Union();
			x.byte2 = data[startIndex];
			x.byte1 = data[startIndex+1];
			return x.myData;
		}
		#endregion

		#region Int32
		/// <summary>
		/// Swaps the bytes inside each 16-bit half but keeps the low half first. On a little-endian
		/// host 0x11223344 gives {0x33, 0x44, 0x11, 0x22}.
		/// </summary>
		internal static byte[] EncodeInt32(Int32 val)
		{
			Int32Union x=new Int32Union();
			x.myData=val;
			return new Byte[] {x.byte2,x.byte1,x.byte4,x.byte3};
			
		}
		internal static Int32 DecodeInt32(byte[] data)
		{
			Int32Union x=new Int32Union();
			x.byte2=data[0];
			x.byte1=data[1];
			x.byte4=data[2];
			x.byte3=data[3];
			return x.myData;
		}
		internal static Int32 DecodeInt32(byte[] data, int startIndex)
		{
			Int32Union x = new Int32Union();
			x.byte2 = data[startIndex];
			x.byte1 = data[startIndex + 1];
			x.byte4 = data[startIndex + 2];
			x.byte3 = data[startIndex + 3];
			return x.myData;
		}
		#endregion

		#region Float
		/// <summary>
		/// Uses the same pair-swapped order as EncodeInt32, applied to the bits of the IEEE single.
		/// </summary>
		internal static byte[] EncodeFloat(float val)
		{
			FloatUnion x=new FloatUnion();
			x.myData=val;
			return new Byte[] {x.byte2,x.byte1,x.byte4,x.byte3};
		}
		internal static float DecodeFloat(byte[] data)
		{
			FloatUnion x=new FloatUnion();
			x.byte2=data[0];
			x.byte1=data[1];
			x.byte4=data[2];
			x.byte3=data[3];
			return x.myData;
		}
		internal static float DecodeFloat(byte[] data, int startIndex)
		{
			FloatUnion x = new FloatUnion();
			x.byte2 = data[startIndex];
			x.byte1 = data[startIndex + 1];
			x.byte4 = data[startIndex + 2];
			x.byte3 = data[startIndex + 3];
			return x.myData;
		}
		#endregion

		#region Double
		/// <summary>
		/// Writes four 16-bit units, each with its two bytes swapped, with the units kept in host
		/// order.
		/// </summary>
		internal static byte[] EncodeDouble(double val)
		{
			DoubleUnion x=new DoubleUnion();
			x.myData=val;
			return new Byte[] {x.byte2,x.byte1,x.byte4,x.byte3,
														x.byte6,x.byte5,x.byte8,x.byte7};
		}
		/// <summary>
		/// Needs eight bytes; ReadDouble pads short reads so this holds.
		/// </summary>
		internal static double DecodeDouble(byte[] data)
		{
			DoubleUnion x=new DoubleUnion();
			x.byte2=data[0];
			x.byte1=data[1];
			x.byte4=data[2];
			x.byte3=data[3];
			x.byte6=data[4];
			x.byte5=data[5];
			x.byte8=data[6];
			x.byte7=data[7];
			return x.myData;
		}
		internal static double DecodeDouble(byte[] data, int startIndex)
		{
			DoubleUnion x = new DoubleUnion();
			x.byte2 = data[startIndex];
			x.byte1 = data[startIndex + 1];
			x.byte4 = data[startIndex + 2];
			x.byte3 = data[startIndex + 3];
			x.byte6 = data[startIndex + 4];
			x.byte5 = data[startIndex + 5];
			x.byte8 = data[startIndex + 6];
			x.byte7 = data[startIndex + 7];
			return x.myData;
		}
		#endregion

		#region string
		/// <summary>
		/// Output is str.Length + 1 bytes, ending in a zero terminator. That size holds because
		/// code page 1252 writes exactly one byte per character.
		/// </summary>
		internal static byte[] EncodeString(string str)
		{
			byte[] buf = new Byte[str.Length+1];
			TheEncoding.GetBytes(str,0,str.Length,buf,0);
			buf[str.Length] = 0;
			return buf;
		}
		/// <summary>
		/// do not include the trailing null.
		/// </summary>
		internal static string DecodeString(byte[] data)
		{
			// Scans for the first zero byte and ignores anything after it, so {0x41, 0, 0x42}
			// decodes to "A".
			int Index=0;
			while(Index < data.Length)
			{
				if(data[Index] == 0) break;
				Index++;
			}
			//---
			if(Index == data.Length)
			{
				// Reached by any array with no zero byte, including an empty one.
				throw new ApplicationException("Error from DBCoder.DecodeString. The string does not contain trailing zero!");
			}
			else
			{
				return TheEncoding.GetString(data,0,Index);
			}
		}

		#endregion
	}
	#region union

	[System.Runtime.InteropServices.StructLayout(
		 System.Runtime.InteropServices.LayoutKind.Explicit)]
	class UInt16Union
	{
		[System.Runtime.InteropServices.FieldOffset(0)]
			internal	byte byte1;
		[System.Runtime.InteropServices.FieldOffset(1)]
			internal	byte byte2;
		[System.Runtime.InteropServices.FieldOffset(0)]
			internal	UInt16 myData;
	}
	[System.Runtime.InteropServices.StructLayout(
		 System.Runtime.InteropServices.LayoutKind.Explicit)]
	class Int16Union
	{
		[System.Runtime.InteropServices.FieldOffset(0)]
			public	byte byte1;
		[System.Runtime.InteropServices.FieldOffset(1)]
			public	byte byte2;
		[System.Runtime.InteropServices.FieldOffset(0)]
			public	Int16 myData;
	}

	[System.Runtime.InteropServices.StructLayout(
		System.Runtime.InteropServices.LayoutKind.Explicit)]
	class Int32Union
	{
		[System.Runtime.InteropServices.FieldOffset(0)]
			public	byte byte1;
		[System.Runtime.InteropServices.FieldOffset(1)]
			public	byte byte2;
		[System.Runtime.InteropServices.FieldOffset(2)]
			public	byte byte3;
		[System.Runtime.InteropServices.FieldOffset(3)]
			public	byte byte4;
		[System.Runtime.InteropServices.FieldOffset(0)]
			public	Int32 myData;
	}
	[System.Runtime.InteropServices.StructLayout(
		 System.Runtime.InteropServices.LayoutKind.Explicit)]
	class FloatUnion
	{
		[System.Runtime.InteropServices.FieldOffset(0)]
			public	byte byte1;
		[System.Runtime.InteropServices.FieldOffset(1)]
			public	byte byte2;
		[System.Runtime.InteropServices.FieldOffset(2)]
			public	byte byte3;
		[System.Runtime.InteropServices.FieldOffset(3)]
			public	byte byte4;
		[System.Runtime.InteropServices.FieldOffset(0)]
			public	Single myData;
	}

	[System.Runtime.InteropServices.StructLayout(
		 System.Runtime.InteropServices.LayoutKind.Explicit)]
	class DoubleUnion
	{
		[System.Runtime.InteropServices.FieldOffset(0)]
			public	byte byte1;
		[System.Runtime.InteropServices.FieldOffset(1)]
			public	byte byte2;
		[System.Runtime.InteropServices.FieldOffset(2)]
			public	byte byte3;
		[System.Runtime.InteropServices.FieldOffset(3)]
			public	byte byte4;
		[System.Runtime.InteropServices.FieldOffset(4)]
			public	byte byte5;
		[System.Runtime.InteropServices.FieldOffset(5)]
			public	byte byte6;
		[System.Runtime.InteropServices.FieldOffset(6)]
			public	byte byte7;
		[System.Runtime.InteropServices.FieldOffset(7)]
			public	byte byte8;
		[System.Runtime.InteropServices.FieldOffset(0)]
			public	Double myData;
	}
	#endregion

	#endregion

	#region DBReaderBase

	/// <summary>
	/// Holds the BinaryReader passed in and moves it forward with each read. Nothing here closes
	/// the reader, so the caller keeps ownership of it.
	/// </summary>
	public class DBReaderBase
	{
		// methods

		public DBReaderBase(BinaryReader reader)
		{
			this.reader = reader;
		}
		/// <summary>
		/// Set to 1 when ReadDouble gets fewer than eight bytes. Nothing in this class sets it back
		/// to 0, so once set it stays set for the life of this object.
		/// </summary>
		public int	ErrorCode { get; private set;}

		#region Read
		/// <summary>
		/// Moves i bytes from the current position, so i may be negative. The underlying stream
		/// must support seeking.
		/// </summary>
		public void Advance(int i)
		{
			this.reader.BaseStream.Seek(i,System.IO.SeekOrigin.Current); 
		}
		public Int16 ReadInt16()
		{
			// At end of stream ReadBytes returns fewer bytes, and the decoder then indexes past
			// the array and throws.
			return DBCoder.DecodeInt16(reader.ReadBytes(2));
		}
		public Int32 ReadInt32()
		{
			return DBCoder.DecodeInt32(reader.ReadBytes(4));
		}

		/// <summary>
		/// len is the full field width. The text ends at the first zero inside it and the remaining
		/// bytes are consumed but dropped. A field with no zero throws from DecodeString.
		/// </summary>
		public string ReadString(int len)
		{
			if(len==0)
			{
				return "";
			}
			return DBCoder.DecodeString(reader.ReadBytes(len));
		}

		public double ReadDouble()
		{
			byte[] data=reader.ReadBytes(8);
			// At end of stream the missing bytes are filled with zeros instead of throwing. For
			// example, 3 bytes read become those 3 plus 5 zero bytes, and ErrorCode records the
			// short read.
			if(data.Length<8)
			{
				this.ErrorCode=1;
				byte[] padded =new byte[8];
				data.CopyTo(padded,0);
				return DBCoder.DecodeDouble(padded);
			}
			else
			{
				return DBCoder.DecodeDouble(data);
			}
		}

		#endregion
		#region others
		/// <summary>
		/// Returns 0 on success with the 26-character text in dateStr, -1 when the three signature
		/// values differ, and -2 when the type code differs. dateStr stays empty on either failure.
		/// </summary>
		public Int32 ReadFileHeader(out string dateStr)
		{
			dateStr="";
			// The || stops at the first mismatch, so on -1 the stream has moved 2, 4 or 6 bytes.
			if(ReadInt16() != DBConstants.Data_ID[0] ||
			ReadInt16() != DBConstants.Data_ID[1] ||
			ReadInt16() != DBConstants.Data_ID[2]) 
				return(-1); // this is not a database file!

			Int16 iType=ReadInt16();
			if(iType!= DBConstants.Data_ID[4])
			{
				return(-2);
			}
			// ReadChars decodes with the reader's own encoding, not TheEncoding. It moves exactly
			// 26 bytes only when that encoding uses one byte per character.
			char[] chars=reader.ReadChars(26);
			dateStr=new string(chars);
			
			return(0);

		}
		/// <summary>
		/// Makes the same checks as the other overload but only reports pass or fail. It skips the
		/// 26 trailing header bytes by seeking instead of decoding them.
		/// </summary>
		public bool ReadFileHeader()
		{
			if(ReadInt16() != DBConstants.Data_ID[0] ||
				ReadInt16() != DBConstants.Data_ID[1] ||
				ReadInt16() != DBConstants.Data_ID[2]) 
				return(false); // this is not a database file!

			Int16 iType=ReadInt16();
			if(iType!= DBConstants.Data_ID[4])
			{
				return(false);
			}
			// Leaves the stream just past the 34-byte header (four Int16 values plus 26 bytes),
			// ready for the next read.
			Advance(26);
			return(true);
		}
		#endregion
 
		// data members
		protected System.IO.BinaryReader reader;

	}

	#endregion
}

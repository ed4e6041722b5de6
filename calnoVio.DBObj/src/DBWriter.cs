using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace calnoVio.DBObj
{
	/// <summary>
	/// Writes the project database (.COR) that DBReader reads back.
	/// File header: Int16 12, 11, 7, the type word EAILCOREDUMP_4, then 26 date characters.
	/// Each record: Int32 name length, size, entry type, linkup type (the Tag) and data length;
	/// the NUL-ended name; "size" bytes of NUL-ended text (the Desc of a value or an array, the
	/// type name of a file or another record); then "data length" bytes:
	///   value: Int32 DataType_Var, Double;
	///   array: Int32 DataType_Array, Int32 dimensions, Int32 per size, Int32 count, Double per value;
	///   long:  Int32 DataType_Contiguous, Int32 item count, then per item an array, or Int32
	///          DataType_Var, Int32 VarData.DataType, Double, Int32 text length and the NUL-ended text;
	///   file and other records: their bytes as they are.
	/// Numbers are stored as byte-swapped 16-bit words (DBCoder), text in code page 1252.
	/// </summary>
	public class DBWriter
	{
		private BinaryWriter writer;

		public DBWriter(BinaryWriter writer)
		{
			this.writer = writer;
		}

		public void WriteFileHeader()
		{
			for (int i = 0; i < 3; i++)
				writer.Write(DBCoder.EncodeInt16(DBConstants.Data_ID[i]));
			writer.Write(DBCoder.EncodeInt16(DBConstants.Data_ID[4]));
			// 24 characters such as "Mon Dec 14 20:46:43 2026", then a new line and a NUL: 26 bytes.
			string date = DateTime.Now.ToString("ddd MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture) + "\n\0";
			writer.Write(Encoding.ASCII.GetBytes(date));
		}

		internal void WriteVarEntry(VarEntry entry)
		{
			var data = new MemoryStream();
			Put(data, DBCoder.EncodeInt32(DBConstants.DataType_Var));
			Put(data, DBCoder.EncodeDouble(entry.Val));
			WriteRecord(entry, entry.Desc, data.ToArray());
		}

		internal void WriteArrayEntry(ArrayEntry entry)
		{
			var data = new MemoryStream();
			PutArray(data, entry.Data);
			WriteRecord(entry, entry.Desc, data.ToArray());
		}

		internal void WriteLongEntry(LongEntry entry)
		{
			var data = new MemoryStream();
			Put(data, DBCoder.EncodeInt32(DBConstants.DataType_Contiguous));
			Put(data, DBCoder.EncodeInt32(entry.DataList.Count));
			foreach (var item in entry.DataList)
			{
				var varData = item as VarData;
				if (varData == null)
				{
					PutArray(data, (ArrayData)item);
					continue;
				}
				Put(data, DBCoder.EncodeInt32(DBConstants.DataType_Var));
				Put(data, DBCoder.EncodeInt32(varData.DataType));
				Put(data, DBCoder.EncodeDouble(varData.Val));
				byte[] text = DBCoder.EncodeString(varData.Desc);
				Put(data, DBCoder.EncodeInt32(text.Length));
				Put(data, text);
			}
			WriteRecord(entry, "", data.ToArray());
		}

		/// <summary>
		/// A file or another record; bytes not yet set are written as none.
		/// </summary>
		internal void WriteBytesEntry(BaseEntry entry, byte[] data)
		{
			WriteRecord(entry, entry.EntryTypeName, data ?? new byte[0]);
		}

		private void WriteRecord(BaseEntry entry, string text, byte[] data)
		{
			byte[] name = DBCoder.EncodeString(entry.EntryName);
			byte[] textBytes = DBCoder.EncodeString(text);
			writer.Write(DBCoder.EncodeInt32(name.Length));
			writer.Write(DBCoder.EncodeInt32(textBytes.Length));
			writer.Write(DBCoder.EncodeInt32(entry.EntryType));
			writer.Write(DBCoder.EncodeInt32(entry.Tag));
			writer.Write(DBCoder.EncodeInt32(data.Length));
			writer.Write(name);
			writer.Write(textBytes);
			writer.Write(data);
		}

		private static void PutArray(MemoryStream data, ArrayData array)
		{
			Put(data, DBCoder.EncodeInt32(DBConstants.DataType_Array));
			int[] sizes = array.Sizes;
			Put(data, DBCoder.EncodeInt32(sizes.Length));
			foreach (int size in sizes)
				Put(data, DBCoder.EncodeInt32(size));
			Put(data, DBCoder.EncodeInt32(array.DataList.Count));
			foreach (double val in array.DataList)
				Put(data, DBCoder.EncodeDouble(val));
		}

		private static void Put(MemoryStream data, byte[] bytes)
		{
			data.Write(bytes, 0, bytes.Length);
		}
	}
}

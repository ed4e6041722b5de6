/*
 * Decodes records from a BinaryReader into a DBManager, one record per ReadEntry call. Each record
 * starts with five Int32 header fields and two strings, and the entry type then picks the path.
 * Binary data is parsed by ReadBinaryData, which passes arrays to ReadArray. File, image and
 * unrecognised records keep dataLen raw bytes. The DosFile, image and unknown collections are
 * written through their indexers, so a later record with the same name replaces an earlier one.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace calnoVio.DBObj
{
	/// <summary>
	/// Reads the records that DBWriter writes (the layout is described there) into a DBManager.
	/// </summary>
	public class DBReader : DBReaderBase
	{
		public DBReader(BinaryReader reader) : base(reader)
		{
		}

		/// <summary>
		/// Reads one record into its collection of db and returns the number of bytes it took.
		/// </summary>
		public int ReadEntry(DBManager db)
		{
			int nameLen = ReadInt32();
			int size = ReadInt32();
			int entryType = ReadInt32();
			int tag = ReadInt32();
			int dataLen = ReadInt32();
			string name = ReadString(nameLen);
			string text = ReadString(size);

			if (entryType == DBConstants.EntryType_BinaryData)
			{
				BaseEntry entry = ReadBinaryData(name, text);
				entry.Tag = tag;
				db.Set(name, entry);
			}
			else if (entryType == DBConstants.EntryType_DosFile)
			{
				var entry = new DosFileEntry(name, entryType, text, tag);
				entry.File = reader.ReadBytes(dataLen);
				db.DosFileDB[name] = entry;
			}
			else
			{
				var entry = new UnknownEntry(name, entryType, text, tag);
				entry.DataBuffer = reader.ReadBytes(dataLen);
				if (entryType == DBConstants.EntryType_ByteImage)
					db.ByteImageDB[name] = entry;
				else if (entryType == DBConstants.EntryType_CoreImage)
					db.CoreImageDB[name] = entry;
				else
					db.UnknownDB[name] = entry;
			}
			// Counts the 20 header bytes plus the three lengths. For example, nameLen 6, size 12
			// and dataLen 40 give 78. On the binary-data path this adds dataLen rather than the
			// bytes ReadBinaryData actually read.
			return 5 * 4 + nameLen + size + dataLen;
		}

		private BaseEntry ReadBinaryData(string name, string text)
		{
			int dataType = ReadInt32();
			if (dataType == DBConstants.DataType_Var)
				return new VarEntry(name, ReadDouble(), text);
			if (dataType == DBConstants.DataType_Array)
			{
				var arrayEntry = new ArrayEntry(name);
				arrayEntry.Data = ReadArray();
				arrayEntry.Desc = text;
				return arrayEntry;
			}

			int count = ReadInt32();
			var list = new List<IEntryData>(count);
			for (int i = 0; i < count; i++)
			{
				// Each list element carries its own type Int32. A non-array element is followed by
				// a second Int32, which is kept as DataType, then the value and a description
				// prefixed with its length.
				if (ReadInt32() == DBConstants.DataType_Array)
				{
					list.Add(ReadArray());
					continue;
				}
				var varData = new VarData();
				varData.DataType = ReadInt32();
				varData.Val = ReadDouble();
				varData.Desc = ReadString(ReadInt32());
				list.Add(varData);
			}
			return new LongEntry(new EntryHead(name, DBConstants.EntryType_BinaryData), list);
		}

		private ArrayData ReadArray()
		{
			var sizes = new int[ReadInt32()];
			for (int i = 0; i < sizes.Length; i++)
				sizes[i] = ReadInt32();
			int count = ReadInt32();
			var array = new ArrayData();
			for (int i = 0; i < count; i++)
				array.DataList.Add(ReadDouble());
			// A list keeps the one size that follows its count.
			if (sizes.Length != 1)
				array.Sizes = sizes;
			return array;
		}
	}
}

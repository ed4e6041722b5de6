using System;
using System.Collections.Generic;

namespace calnoVio.DBObj
{
	/// <summary>
	/// One record of the project database. EntryType is one of the DBConstants.EntryType_*
	/// codes; Tag is the record's linkup type; EntryTypeName is kept for file and other records.
	/// </summary>
	[Serializable]
	public abstract class BaseEntry
	{
		protected BaseEntry(string entryName, int entryType)
		{
			EntryName = entryName;
			EntryType = entryType;
		}

		public string EntryName { get; protected set; }
		public int EntryType { get; protected set; }
		public string EntryTypeName { get; protected set; }
		public int Tag { get; set; }

		public abstract void WriteEntry(DBWriter writer);

		public void RenameInline(string oldName, string newName)
		{
			EntryName = newName;
		}
	}

	/// <summary>
	/// A single value with its description (Binary Data, data type Var).
	/// </summary>
	[Serializable]
	public class VarEntry : BaseEntry
	{
		public VarEntry(string entryName, double val, string desc)
			: base(entryName, DBConstants.EntryType_BinaryData)
		{
			Val = val;
			Desc = desc;
		}

		public double Val { get; set; }
		public string Desc { get; set; }

		public override void WriteEntry(DBWriter writer)
		{
			writer.WriteVarEntry(this);
		}
	}

	/// <summary>
	/// A list or an n-dimensional array of values (Binary Data, data type Array).
	/// </summary>
	[Serializable]
	public class ArrayEntry : BaseEntry
	{
		public ArrayEntry(string entryName)
			: base(entryName, DBConstants.EntryType_BinaryData)
		{
			Data = new ArrayData();
			Desc = "";
		}

		public ArrayData Data { get; set; }
		public string Desc { get; set; }

		public List<double> ValList
		{
			get { return Data.DataList; }
			set { Data = new ArrayData { DataList = value }; }
		}

		public override void WriteEntry(DBWriter writer)
		{
			writer.WriteArrayEntry(this);
		}
	}

	[Serializable]
	public class EntryHead
	{
		public EntryHead(string entryName, int entryType)
		{
			EntryName = entryName;
			EntryType = entryType;
		}

		public string EntryName { get; private set; }
		public int EntryType { get; private set; }
	}

	/// <summary>
	/// A record of several values and arrays stored one after the other (data type Contiguous).
	/// </summary>
	[Serializable]
	public class LongEntry : BaseEntry
	{
		public LongEntry(EntryHead head, List<IEntryData> dataList)
			: base(head.EntryName, head.EntryType)
		{
			DataList = dataList;
		}

		public List<IEntryData> DataList { get; set; }

		public override void WriteEntry(DBWriter writer)
		{
			writer.WriteLongEntry(this);
		}
	}

	/// <summary>
	/// A file stored whole in the database.
	/// </summary>
	[Serializable]
	public class DosFileEntry : BaseEntry
	{
		public DosFileEntry(string entryName)
			: base(entryName, DBConstants.EntryType_DosFile)
		{
			EntryTypeName = DBConstants.EntryType_Names[DBConstants.EntryType_DosFile];
		}

		public DosFileEntry(string entryName, int entryType, string entryTypeName, int tag)
			: base(entryName, entryType)
		{
			EntryTypeName = entryTypeName;
			Tag = tag;
		}

		public byte[] File { get; set; }

		public override void WriteEntry(DBWriter writer)
		{
			writer.WriteBytesEntry(this, File);
		}
	}

	/// <summary>
	/// Any other record (byte and core images, compressed data, help): its bytes are kept as they are.
	/// </summary>
	[Serializable]
	public class UnknownEntry : BaseEntry
	{
		public UnknownEntry(string entryName, int entryType, string entryTypeName, int tag)
			: base(entryName, entryType)
		{
			EntryTypeName = entryTypeName;
			Tag = tag;
		}

		public byte[] DataBuffer { get; set; }

		public override void WriteEntry(DBWriter writer)
		{
			writer.WriteBytesEntry(this, DataBuffer);
		}
	}
}

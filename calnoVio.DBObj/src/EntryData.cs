using System;
using System.Collections.Generic;

namespace calnoVio.DBObj
{
	/// <summary>
	/// One item of a long entry: a VarData or an ArrayData.
	/// </summary>
	public interface IEntryData
	{
	}

	[Serializable]
	public class VarData : IEntryData
	{
		public int DataType { get; set; }
		public double Val { get; set; }
		public string Desc { get; set; } = "";
	}

	/// <summary>
	/// Values of a list or an array; a list has the one size DataList.Count. Multi-dimensional
	/// values are stored row by row.
	/// </summary>
	[Serializable]
	public class ArrayData : IEntryData
	{
		private int[] sizes;

		public List<double> DataList { get; set; } = new List<double>();

		public double[] Data
		{
			get { return DataList.ToArray(); }
			set { DataList = new List<double>(value); }
		}

		public int[] Sizes
		{
			get { return sizes ?? new int[] { DataList.Count }; }
			set { sizes = value; }
		}

		public double[,] ToArray2()
		{
			int[] s = Sizes;
			int columns = s.Length > 1 ? s[1] : 1;
			var array = new double[s[0], columns];
			for (int i = 0; i < s[0]; i++)
				for (int j = 0; j < columns; j++)
					array[i, j] = DataList[i * columns + j];
			return array;
		}
	}

	[Serializable]
	public class DBPair
	{
		public DBPair(double val, string desc)
		{
			Val = val;
			Desc = desc;
		}

		public double Val { get; set; }
		public string Desc { get; set; }
	}
}

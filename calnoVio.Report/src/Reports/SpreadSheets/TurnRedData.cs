/*
 * Holds spreadsheet row data and red flags; RowResult compares a row's required rate and area with
 * capacity and actual area to set two of its four flags.
 */
using calnoVio.Report.Model;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using log4net;
using calnoVio.ReportCommon;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Documents;

namespace calnoVio.Report.Reports.SpreadSheets
{
	internal class TurnRedData 
	{
		
		public TableRow Row { get; set; }
		public bool[] RedList { get; set; }
		public bool ShouldMinorsOne { get; set; }
	}

	internal class TurnRedDataNoRow
	{

		public TableRow Row { get; set; }
		public bool[] RedList { get; set; }
		public bool ShouldMinorsOne { get; set; }
	}

	internal class RowResult
	{
		public double RequiredRate { get; set; }

		public double DeviceCapacity { get; set; }

		public double RequiredArea { get; set; }

		public double ActualArea { get; set; }

		public bool[] IsRedArray { get; private set; } = new bool[4];

		/// <summary>
		/// A flag is set only when both values are non-NaN and non-zero and the required value
		/// exceeds the other by over 1e-5 of itself; for required 100 the margin is 0.001, so
		/// 99.9995 is not flagged but 99.99 is.
		/// </summary>
		public void CalcRedArray()
		{
			IsRedArray[0] = 
				(!double.IsNaN(RequiredRate) && !double.IsNaN(DeviceCapacity) && RequiredRate != 0 && DeviceCapacity != 0) && (RequiredRate > DeviceCapacity && (RequiredRate - DeviceCapacity) > 1e-5 * RequiredRate);
			IsRedArray[1] = (!double.IsNaN(RequiredArea) && !double.IsNaN(ActualArea) && RequiredArea != 0 && ActualArea != 0) && (RequiredArea > ActualArea && (RequiredArea - ActualArea) > 1e-5 * RequiredArea);
			
		}
	}
}

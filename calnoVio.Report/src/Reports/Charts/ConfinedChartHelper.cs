/*
 * Turns the time-series outputs of a confined-section calculation into report chart sections. The
 * attributed list properties (time, pressure, dP, Kg, Eg, flame speed and three temperatures) hold
 * the results. Each Get* method reads one or more of these lists, converts values to the current
 * display units, builds titles and a legend, and hands the data to a PrintGraph overload.
 * PrintGraph returns a Section, or null when there is nothing to draw. GetPressureHistory switches
 * the shared unit system to this model's system. The other Get* methods convert with whatever
 * system is current when they run.
 */
using calnoVio.ioUnit;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Reports.Charts.Common;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows.Documents;

namespace calnoVio.Report.Reports.Charts
{
	class ConfinedChartHelper : SimpleCalcObject
	{
		/// <summary>
		/// Returned by theUnitSystem and also written into the shared unit settings by
		/// GetPressureHistory.
		/// </summary>
		const string modelUnitSystem = "hazards";
		List<Quantity> timeList { get; set; }
		List<Quantity> tempList { get; set; }

		public override string theUnitSystem()
		{
			return modelUnitSystem;
		}

		public override string GetDocName()
		{
			return "CalcConfinedSection";
		}

		/// <summary>
		/// These labels are read once, when the object is constructed, so a later change of display
		/// units does not update them.
		/// </summary>
		private string timeUnitString = UnitHelper.GetCurrentUnitDisplay("Time");
		private string pressureUnitString = UnitHelper.GetCurrentUnitDisplay("P");
		private string temperatureUnitString = UnitHelper.GetCurrentUnitDisplay("T");
		private string strLenUnitString = UnitHelper.GetCurrentUnitDisplay("Len");

		/// <summary>
		/// Kept as a field: each GetTempHistory call appends its three curves here, and they stay
		/// in the list for later calls on the same object.
		/// </summary>
		List<ChartXY> lstChartXY = new List<ChartXY>();

		public ConfinedChartHelper(string name) : base(name)
		{
		}

		public override string Key
		{
			get { return "scenario.confined"; }
		}

		[ScQuantityListAttribute("t", false, IsOutput = true, UnitType = UnitConverter.TIME)]
		public List<Quantity> TimeList
		{
			get
			{
				return timeList;
			}
			set
			{
				timeList = value;
			}
		}

		/// <summary>
		/// Reads and writes the tempList field; GetPressureHistory reads the pressures through this
		/// property.
		/// </summary>
		[ScQuantityListAttribute("Pr", false, IsOutput = true, UnitType = UnitConverter.PRES)]
		public List<Quantity> PressList
		{
			get
			{
				return tempList;
			}
			set
			{
				tempList = value;
			}
		}

		/// <summary>
		/// dP, Kg and Eg are plain doubles and are charted as they are, with no unit conversion.
		/// </summary>
		[ScAttribute("dP", false, true, IsOutput = true)]
		public List<double> dP { get; set; }

		[ScAttribute("Kg", false, true, IsOutput = true)]
		public List<double> Kg { get; set; }

		[ScAttribute("Eg", false, true, IsOutput = true)]
		public List<double> Eg { get; set; }

		[ScDivQuantityListAttribute("Sf", false, IsOutput = true, UnitType1 = UnitConverter.LENGTH, UnitType2 = UnitConverter.TIME)]
		public List<DivQuantity> FlameSpeed { get; set; }

		[ScQuantityListAttribute("Tb", false, IsOutput = true, UnitType = UnitConverter.TEMP)]
		public List<Quantity> Tb { get; set; }

		[ScQuantityListAttribute("Tu", false, IsOutput = true, UnitType = UnitConverter.TEMP)]
		public List<Quantity> Tu { get; set; }

		[ScQuantityListAttribute("Tf", false, IsOutput = true, UnitType = UnitConverter.TEMP)]
		public List<Quantity> Tf { get; set; }

		public override void AfterRead()
		{
		}

		/// <summary>
		/// Returns true at the first non-zero value, so an empty list gives false. A NaN also
		/// counts as data, because NaN != 0 is true.
		/// </summary>
		public bool HasData(List<double> list)
		{
			foreach (var item in list)
			{
				if (item != 0)
				{
					return true;
				}
			}

			return false;
		}

		public Section GetPressureHistory(string name, string model)
		{
			// Both shared static settings are changed before the ToP calls below so the conversion
			// uses this model's unit system. They stay changed after the method returns.
			UnitManager.Instance.UnitSystem = modelUnitSystem;
			UnitTool.UnitSystem = modelUnitSystem;

			var timeList = GetValsFromQuantity(this.TimeList);
			var pressList = GetValsFromQuantity(this.PressList);
			var pressList1 = new List<double>();

			foreach (var item in pressList)
			{
				// Each raw value is scaled before conversion; for example, 2.5 becomes 250000 and
				// is then passed to ToP.
				var item2 = item * 100000;
				pressList1.Add(UnitTool.ToP(item2));
			}

			pressList = pressList1;

			var strTitle = "Pressure History";
			var xAxisTitle = string.Format("Time. ms");
			var yAxisTitle = string.Format("Pressure. {0}", this.pressureUnitString);
			var legendList = new List<LegendData>();

			legendList.Add(new LegendData() { Title = "Pressure. " + this.pressureUnitString });

			ChartXY chartXY = new ChartXY();
			chartXY.XList = timeList;
			chartXY.YList = pressList;

			// Returns null if PressList gave no values; see PrintGraph.
			return PrintGraph(timeList, pressList, strTitle, string.Empty, xAxisTitle, yAxisTitle, legendList);
		}

		public Section GetDpDt(string name, string model)
		{
			// TimeList must have been set: a null list makes GetValsFromQuantity throw.
			var timeList = GetValsFromQuantity(this.TimeList);
			var dpList = this.dP;

			var strTitle = "dP/dt";
			var xAxisTitle = string.Format("Time. ms");
			var yAxisTitle = string.Format("dP/dt bar/s");

			var legendList = new List<LegendData>();
			legendList.Add(new LegendData() { Title = "dP/dt bar/s" + this.temperatureUnitString });

			return PrintGraph(timeList, dpList, strTitle, string.Empty, xAxisTitle, yAxisTitle, legendList);
		}

		public Section GetKgKst(string name, string model)
		{
			var timeList = GetValsFromQuantity(this.TimeList);
			var KgList = this.Kg;

			var strTitle = "Kg or Kst";
			var xAxisTitle = string.Format("Time. ms");
			var yAxisTitle = string.Format("Kg or Kst bar m/s");

			var legendList = new List<LegendData>();
			legendList.Add(new LegendData() { Title = "Kg or Kst bar m/s " + this.pressureUnitString });

			return PrintGraph(timeList, KgList, strTitle, string.Empty, xAxisTitle, yAxisTitle, legendList);
		}

		public Section GetCommProdEmiss(string name, string model)
		{
			var timeList = GetValsFromQuantity(this.TimeList);
			var EgList = this.Eg;

			var strTitle = "Combustion products emissivity";
			var xAxisTitle = string.Format("Time. ms");
			var yAxisTitle = string.Format("Combustion products emissivity");

			var legendList = new List<LegendData>();
			legendList.Add(new LegendData() { Title = "Combustion products emissivity" });

			return PrintGraph(timeList, EgList, strTitle, string.Empty, xAxisTitle, yAxisTitle, legendList);
		}

		public Section GetFlameSpeed(string name, string model)
		{
			var xList = GetValsFromQuantity(TimeList);
			var flameSpeedList = GetValsFromQuantity(FlameSpeed);
			var flameSpeedList1 = new List<double>();

			// Converts each speed to the current length-per-time unit, then copies the results
			// back into flameSpeedList, so flameSpeedList1 can be reused below.
			foreach (var item in flameSpeedList)
			{
				var item2 = UnitTool.ToLenPerTime(item);
				flameSpeedList1.Add(item2);
			}

			flameSpeedList.Clear();

			foreach (var item in flameSpeedList1)
			{
				flameSpeedList.Add(item);
			}

			// Only an exact, case-sensitive match on "h" takes this branch. For example, 7200
			// becomes 2.
			if (string.Compare(this.timeUnitString, "h") == 0)
			{
				flameSpeedList1.Clear();

				foreach (var item in flameSpeedList)
				{
					var item2 = item / 3600;  // convert to s from hour
					flameSpeedList1.Add(item2);
				}

				flameSpeedList = flameSpeedList1;
			}

			// The chart labels the unit per second; the field keeps the captured unit for later calls.
			var displayTimeUnit = "s";

			var strTitle = "Flame Speed";
			var xAxisTitle = string.Format("Time. ms");

			var xyUnitString = this.strLenUnitString + "/" + displayTimeUnit;
			var yAxisTitle = string.Format("Flame Speed {0}", xyUnitString);

			var legendList = new List<LegendData>();
			legendList.Add(new LegendData() { Title = $"Flow Reduction Factor ({xyUnitString}) " });

			return PrintGraph(xList, flameSpeedList, strTitle, string.Empty, xAxisTitle, yAxisTitle, legendList);
		}

		public Section GetTempHistory(string name, string model)
		{
			var timeList = GetValsFromQuantity(this.TimeList);
			var TbList = GetValsFromQuantity(this.Tb);
			var TuList = GetValsFromQuantity(this.Tu);
			var TfList = GetValsFromQuantity(this.Tf);
			var TbList1 = new List<double>();
			var TuList1 = new List<double>();
			var TfList1 = new List<double>();

			// Each of the three temperature lists is converted on its own, so they may differ in
			// length from timeList and from each other.
			foreach (var item in TbList)
			{
				TbList1.Add(UnitTool.ToTemp(item));
			}

			foreach (var item in TuList)
			{
				TuList1.Add(UnitTool.ToTemp(item));
			}

			foreach (var item in TfList)
			{
				TfList1.Add(UnitTool.ToTemp(item));
			}

			var strTitle = "Temperature History";
			var xAxisTitle = string.Format("Time. ms");
			var yAxisTitle = string.Format("Temperature {0}", this.temperatureUnitString);

			var legendList = new List<LegendData>();
			legendList.Add(new LegendData() { Title = $"Combustion products temperature" });
			legendList.Add(new LegendData() { Title = $"Reactants temperature" });
			legendList.Add(new LegendData() { Title = $"Theoretical flame temperature" });

			// All three curves share the same X values; the legend entries above follow the same
			// order of Tb, Tu, Tf.
			var chartXY = new ChartXY();
			chartXY.XList = timeList;
			chartXY.YList = TbList1;
			lstChartXY.Add(chartXY);

			chartXY = new ChartXY();
			chartXY.XList = timeList;
			chartXY.YList = TuList1;
			lstChartXY.Add(chartXY);

			chartXY = new ChartXY();
			chartXY.XList = timeList;
			chartXY.YList = TfList1;
			lstChartXY.Add(chartXY);

			return PrintGraph(lstChartXY, strTitle, string.Empty, xAxisTitle, yAxisTitle, legendList);
		}

		/// <summary>
		/// Returns a new list and leaves the input unchanged. Each value is converted through the
		/// ref parameter and then appended.
		/// </summary>
		public List<double> ConvertMpaToPa(List<double> dblValsList)
		{
			var resultList = new List<double>();

			foreach (var dblValue in dblValsList)
			{
				var convertedValue = (double)dblValue; ;
				calnoVio.ioUnit.UnitConverter.Convert(UnitConverter.PRES, 9, 11, ref convertedValue);
				resultList.Add(convertedValue);
			}

			return resultList;
		}

		/// <summary>
		/// Keeps only Val and drops each item's unit; qList must not be null.
		/// </summary>
		public List<double> GetValsFromQuantity(List<Quantity> qList)
		{
			var dataList = new List<double>();

			foreach (var item in qList)
			{
				dataList.Add(item.Val);
			}

			return dataList;
		}

		/// <summary>
		/// Takes the unit of the first element only, so the list needs at least one item or the
		/// indexer throws.
		/// </summary>
		public string GetUnitsFromQuantity(List<Quantity> qList)
		{
			return qList[0].UnitDisplay;
		}

		public List<double> GetValsFromQuantity(List<DivQuantity> qList)
		{
			var dataList = new List<double>();

			foreach (var item in qList)
			{
				dataList.Add(item.Val);
			}

			return dataList;
		}

		public string GetUnitsFromQuantity(List<DivQuantity> qList)
		{
			return qList[0].UnitDisplay;
		}

		/// <summary>
		/// Null or empty Y values give null without building a chart; X values are not checked. A
		/// chart that ends with no line data also gives null.
		/// </summary>
		public Section PrintGraph(List<double> lstdblXVals, List<double> lstdblYVals, string strTitle, string modelDesc, string xAxisTitle, string yAxisTitle, List<LegendData> legends)
		{
			Section result = null;

			if (lstdblYVals != null && lstdblYVals.Count() > 0)
			{
				var chart = new BaseChart(strTitle, modelDesc, xAxisTitle, yAxisTitle, legends);
				chart.AddLineData(lstdblXVals, lstdblYVals);

				if (chart.chartDataList.Count() > 0)
				{
					result = chart.GetChart();
				}
			}

			return result;
		}

		/// <summary>
		/// lstChartVals must not be null. Every entry becomes one line, and null comes back when
		/// the list is empty or no line data was kept.
		/// </summary>
		public Section PrintGraph(List<ChartXY> lstChartVals, string strTitle, string modelDesc, string xAxisTitle, string yAxisTitle, List<LegendData> legends)
		{
			Section result = null;

			if (lstChartVals.Count() > 0)
			{
				var chart = new BaseChart(strTitle, modelDesc, xAxisTitle, yAxisTitle, legends);

				foreach (var item in lstChartVals)
				{
					chart.AddLineData(item.XList, item.YList);
				}

				if (chart.chartDataList.Count() > 0)
				{
					result = chart.GetChart();
				}
			}

			return result;
		}

        /// <summary>
        /// This object has no coefficient, so any read or write throws NotSupportedException.
        /// </summary>
        public override double Coeff
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
	}

	/// <summary>
	/// One curve's X and Y values, passed together to BaseChart.AddLineData; nothing here makes the
	/// two lists the same length.
	/// </summary>
	public class ChartXY
	{
		public List<double> XList;
		public List<double> YList;
	}
}

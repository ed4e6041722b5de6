/*
 * Turns stored model output for one scenario into System.Windows.Documents.Section charts for a
 * report. Each chart method builds database keys from the scenario name, reads double lists from
 * the shared SuperHelper.Db, converts them to the current display units through UnitTool, hands
 * them to BaseChart or BaseChartLongLegend and returns GetChart(). Any exception goes to
 * Global.LogError and becomes a null result. The centerline methods share one log-scaled pattern.
 * The jet path and footprint methods build closed polygons by walking one edge forward and the
 * other back. The class is static and has no fields, so calls share nothing but the database.
 */
namespace calnoVio.Report.Reports.Charts
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using calnoVio.Report.Reports;
	using calnoVio.Report.Tools;
	using calnoVio.Report.Common;
	using calnoVio.Report.Reports.Charts;
	using calnoVio.Report.Reports.Charts.Common;
	using calnoVio.DBObj;
	using calnoVio.ScObj;
	using Databanks;
	using Helpers;
	using System.Windows.Documents;
	using System.Windows.Media;
	using calnoVio.ioUnit;

	public static class VaporJetChartHelper
	{
		/// <summary>
		/// Draws three polygons on one elevation chart for the jetd model. The first is an outline
		/// from the lower and upper path lists. The second is an outline from the I. lists, sampled
		/// at evenly spaced X positions. The third is a band built from the Jr1 list mirrored about
		/// zero.
		/// </summary>
		public static Section GetJetPathChart(string scName)
		{
			Section aRet = null;
			string strTitle = "Jet Path";
			DBManager db	= SuperHelper.Db;
			try
			{
				string strOutput = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
				string xTitle = string.Format("Downwind Distance. {0}", strOutput); ;
				string yTitle = string.Format("Elevation. {0}", strOutput); ;

				string modelName = calnoVio.Report.Common.Constants.Model_Name_Dict["jetd"];

				BaseChartLongLegend chart = new BaseChartLongLegend(strTitle, modelName, xTitle, yTitle);
				List<LegendData> lstLegends = new List<LegendData>();

				string strToxic = db.GetDesc(scName + ".scenario.i.Toxic", "");
				int iNC = db.GetInt(strToxic + ".toxic.i.nc", 0);
				List<double> dblListX = db.GetList(scName + ".scenario.jetd.o.plt.X");
				string strPath = scName + ".scenario.jetd.o.plt.path";
				List<double> dblListLeAngle = db.GetList(strPath + ".LE");//lower
				List<double> dblListLeRadial = db.GetList(strPath + ".XL");
				List<double> dblListUeAngle = db.GetList(strPath + ".UE");//upper
				List<double> dblListUeRadial = db.GetList(strPath + ".XU");


				List<double> dblListIntLeAngle = db.GetList(strPath + ".I.LE");//lower
				List<double> dblListIntLeRadial = db.GetList(strPath + ".I.XL");
				List<double> dblListIntUeAngle = db.GetList(strPath + ".I.UE");//upper
				List<double> dblListIntUeRadial = db.GetList(strPath + ".I.XU");

				// RemoveBelowZero returns new lists of the same length with negative and NaN
				// entries set to 0, so index pairs across the lists still line up afterwards.
				dblListLeAngle = RemoveBelowZero(dblListLeAngle);
				dblListLeRadial = RemoveBelowZero(dblListLeRadial);
				dblListUeAngle = RemoveBelowZero(dblListUeAngle);
				dblListUeRadial = RemoveBelowZero(dblListUeRadial);

				dblListIntLeAngle = RemoveBelowZero(dblListIntLeAngle);
				dblListIntLeRadial = RemoveBelowZero(dblListIntLeRadial);
				dblListIntUeAngle = RemoveBelowZero(dblListIntUeAngle);
				dblListIntUeRadial = RemoveBelowZero(dblListIntUeRadial);
				// iCount starts as the I.LE length. When X is shorter, all eight path lists are
				// cut to X's length; RemoveRange throws if any of them is shorter than that, which
				// ends in the catch and a null result. When X is longer, only X is cut. Example: X
				// has 40 points and I.LE has 50, so iCount becomes 40 and every path list is
				// trimmed to 40.
				int iCount = dblListIntLeAngle.Count;
				if (dblListX.Count != dblListIntLeAngle.Count)
				{
					if (dblListX.Count < dblListIntLeAngle.Count)
					{
						iCount = dblListX.Count;
						dblListLeAngle.RemoveRange(iCount, dblListLeAngle.Count - iCount);
						dblListLeRadial.RemoveRange(iCount, dblListLeRadial.Count - iCount);
						dblListUeAngle.RemoveRange(iCount, dblListUeAngle.Count - iCount);
						dblListUeRadial.RemoveRange(iCount, dblListUeRadial.Count - iCount);
						dblListIntLeAngle.RemoveRange(iCount, dblListIntLeAngle.Count - iCount);
						dblListIntLeRadial.RemoveRange(iCount, dblListIntLeRadial.Count - iCount);
						dblListIntUeAngle.RemoveRange(iCount, dblListIntUeAngle.Count - iCount);
						dblListIntUeRadial.RemoveRange(iCount, dblListIntUeRadial.Count - iCount);
					}
					else if (dblListX.Count > iCount)
					{
						dblListX.RemoveRange(iCount, dblListX.Count - iCount);
					}
				}

				// Each array holds 2*iCount points: the first half walks one edge forward and the
				// second half walks the other edge back, which closes the outline.
				double[] arrX = new double[iCount * 2];
				double[] arrY = new double[iCount * 2];
				double[] arrTop = new double[iCount * 2];
				double[] arrBottom = new double[iCount * 2];

				double[] arrX1 = new double[iCount * 2];
				double[] arrY1 = new double[iCount * 2];

				List<double> dblCrossList = new List<double>();

				#region Red jet path
				// LE values go to arrTop and XL values to arrBottom. Because AddPolygonData later
				// takes bottomList as x and topList as y, XL is the horizontal coordinate and LE
				// the elevation, with elevations kept at zero or above.
				for (int i = 0; i < iCount; i++)
				{
					if (dblListLeAngle[i] < 0)
						arrTop[i] = 0;
					else
						arrTop[i] = dblListLeAngle[i];
					arrBottom[i] = dblListLeRadial[i];
				}
				// dbl steps evenly from the first to the last X value; e.g. X[0]=0,
				// X[iCount-1]=100, iCount=5 gives 0, 25, 50, 75, 100. The lower I. pair fills
				// index i and the upper pair fills the mirrored index 2*iCount-1-i, so the upper
				// edge lands in the second half in reverse order and the outline closes without a
				// separate reverse pass.
				for (int i = 0; i < iCount; i++)
				{
					double dbl = dblListX[0] + (dblListX[iCount - 1] - dblListX[0]) * i / (iCount - 1);
					arrX1[i] = MathHelper.linint(dblListX, dblListIntLeRadial, dbl);
					// Elevations from linint on I.LE and I.UE are floored at 0; the horizontal
					// values from I.XL and I.XU are used as returned.
					if (MathHelper.linint(dblListX, dblListIntLeAngle, dbl) < 0)
						arrY1[i] = 0;
					else
						arrY1[i] = MathHelper.linint(dblListX, dblListIntLeAngle, dbl);
					arrX1[2 * iCount - 1 - i] = MathHelper.linint(dblListX, dblListIntUeRadial, dbl);
					if (MathHelper.linint(dblListX, dblListIntUeAngle, dbl) < 0)
						arrY1[2 * iCount - 1 - i] = 0;
					else
						arrY1[2 * iCount - 1 - i] = MathHelper.linint(dblListX, dblListIntUeAngle, dbl);
				}
				// The second half reads UE and XU from the last index back to the first, so point
				// iCount+i pairs with source index iCount-1-i. Example with iCount=3: arrTop[3],
				// arrTop[4], arrTop[5] take UE[2], UE[1], UE[0].
				for (int i = 0; i < iCount; i++)
				{
					if (dblListUeAngle[iCount - i - 1] < 0)
						arrTop[iCount + i] = 0;
					else
						arrTop[iCount + i] = dblListUeAngle[iCount - i - 1];
					arrBottom[iCount + i] = dblListUeRadial[iCount - i - 1];
				}
				// Jr1 supplies the values that are mirrored about zero in the third polygon.
				dblCrossList = db.GetList(scName + ".scenario.jetd.o.plt.Jr1");
				strPath = scName + ".scenario.jetd.o.plt.path";
				// iCount is recounted here from the Jr1 list. It is capped by the lower radial
				// count so both lists can be indexed together. It is also capped so it never grows
				// past the array size set above.
				iCount = dblCrossList.Count;
				if (dblListLeRadial.Count != dblCrossList.Count && dblListLeRadial.Count < iCount)
					iCount = dblListLeRadial.Count;
				if (iCount > arrX.Length / 2)
					iCount = arrX.Length / 2;
				// The first half pairs Jr1[i] with XL[i]. The second half repeats the same XL
				// values in reverse with Jr1 negated, so the band is symmetric about zero.
				// Example: Jr1 = [1, 3] and XL = [0, 10] give (arrX, arrY) points (1,0), (3,10),
				// (-3,10), (-1,0).
				for (int i = 0; i < iCount; i++)
				{
					arrX[i] = dblCrossList[i];
					arrY[i] = dblListLeRadial[i];
				}
				for (int i = 0; i < iCount; i++)
				{
					arrX[iCount + i] = -dblCrossList[iCount - 1 - i];
					arrY[iCount + i] = arrY[iCount - 1 - i];
				}
				#endregion

				// Two legend titles: a fixed boundary title and the Cl input value followed by
				// PPM. The double is written with default formatting for the current culture.
				lstLegends.Add(new LegendData() { Title = "JET BOUNDARY" });
				double ppm = db.GetVal(scName + ".scenario.jetd.i.Cl", double.NaN);
				string strppm = ppm + " PPM";

				lstLegends.Add(new LegendData() { Title = strppm });

				List<double> newXList = new List<double>();
				List<double> newY1List = new List<double>();
				List<double> topList = new List<double>();
				List<double> bottomList = new List<double>();
				List<double> arrX1List = new List<double>();
				List<double> arrY1List = new List<double>();
				// Conversion to display length happens only here, after all geometry has been
				// built in stored units. Each array is passed element by element through
				// UnitTool.ToLen.
				foreach (double d in arrX)
				{
					newXList.Add(UnitTool.ToLen(d));
				}
				foreach (double d in arrTop)
				{
					topList.Add(UnitTool.ToLen(d));
				}
				foreach (double d in arrX1)
				{
					arrX1List.Add(UnitTool.ToLen(d));
				}
				foreach (double d in arrBottom)
				{
					bottomList.Add(UnitTool.ToLen(d));
				}
				foreach (double d in arrY1)
				{
					arrY1List.Add(UnitTool.ToLen(d));
				}
				foreach (double d in arrY)
				{
					newY1List.Add(UnitTool.ToLen(d));
				}
				// The first two calls pass XL/XU-based values as x and LE/UE-based values as y.
				// The third call passes arrY (XL values) first and arrX (±Jr1) second, with false
				// for both flags.
				chart.AddPolygonData(bottomList, topList, true, true);
				chart.AddPolygonData(arrX1List, arrY1List, true, true);
				chart.AddPolygonData(newY1List, newXList, false, false);
				chart.SetLegends(lstLegends);
				aRet = chart.GetChart();
			}
			catch (Exception exc)
			{
				// Any failure, including an index or RemoveRange range error from mismatched list
				// lengths, is logged against the scenario and the jetd model, and the caller gets
				// null instead of a section.
				Global.LogError(scName, "jetd", strTitle, exc);
				aRet = null;
			}
			return aRet;
		}
		/// <summary>
		/// Draws the projected footprint as one closed polygon: X runs downwind, and Jr1 runs
		/// crosswind on the positive side going out and negated coming back. The polygon's area
		/// appears in the title. Returns null when the footprint is too narrow or when reading or
		/// building fails.
		/// </summary>
		public static Section GetProjectedFootprintChart(string scName)
		{
			Section aRet = null;
			DBManager db = SuperHelper.Db;

			string strTitle = string.Format("Projected Footprint", new object[0]);
			try
			{
				#region Red jet path

				List<double> dblCrossList = new List<double>();
				dblCrossList = db.GetList(scName + ".scenario.jetd.o.plt.Jr1");
				List<double> dblListX = db.GetList(scName + ".scenario.jetd.o.plt.X");
				// iCount is the Jr1 length, lowered to the X length only when X is shorter, so
				// both lists can be indexed up to iCount.
				int iCount = dblCrossList.Count;
				if (dblListX.Count != dblCrossList.Count && dblListX.Count < iCount)
					iCount = dblListX.Count;

				double[] arrX = new double[iCount * 2];
				double[] arrY = new double[iCount * 2];

				// Example: X = [0, 10, 20] and Jr1 = [0, 2, 1] give (0,0), (10,2), (20,1),
				// (20,-1), (10,-2), (0,0). The second loop retraces X backwards with Jr1 negated,
				// so the last point meets the first.
				for (int i = 0; i < iCount; i++)
				{
					arrY[i] = dblCrossList[i];
					arrX[i] = dblListX[i];
				}
				for (int i = 0; i < iCount; i++)
				{
					arrY[i + iCount] = -dblCrossList[iCount - 1 - i];
					arrX[i + iCount] = arrX[iCount - 1 - i];
				}
				#endregion

				string strOutput = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
				List<double> arrXList = new List<double>();
				List<double> arrYList = new List<double>();
				foreach (double d in arrX)
				{
					arrXList.Add(UnitTool.ToLen(d));
				}
				foreach (double d in arrY)
				{
					arrYList.Add(UnitTool.ToLen(d));
				}

				// The area shown in the title is computed by MathHelper.PolygonArea from the
				// converted lists, so it is expressed in terms of the display length unit, which
				// the title labels with ².
				double area = MathHelper.PolygonArea(arrXList, arrYList);

				double upperDist = db.GetVal(scName + ".scenario.jetd.i.y1", double.NaN);
				upperDist = UnitTool.ToLen(upperDist);

				// Example: area 1234.5, unit m and upperDist 1.5 give "Projected Footprint;
				// 1.23450E+003 m² at 1.5 m". {0:E5} keeps five digits after the point, and
				// {2:0.##} drops trailing zeros.
				string chartTitle = string.Format("Projected Footprint; {0:E5} {1}² at {2:0.##} {1}", area, strOutput, upperDist);

				string xTitle = string.Format("Downwind Distance. {0}", strOutput); ;
				string yTitle = string.Format("Crosswind Distance. {0}", strOutput); ;
				string modelName = calnoVio.Report.Common.Constants.Model_Name_Dict["jetd"];
				BaseChartLongLegend chart = new BaseChartLongLegend(chartTitle, modelName, xTitle, yTitle);
				List<LegendData> lstLegends = new List<LegendData>();
				double ppm = db.GetVal(scName + ".scenario.jetd.i.Cl", double.NaN);
				string strppm = ppm + " PPM";

				lstLegends.Add(new LegendData() { Title = strppm });
				chart.SetLegends(lstLegends);
				// arrY still holds the stored values, not the converted ones, and is compared with
				// UnitTool.ToLen(0.5). When the widest crosswind value is below that, null is
				// returned and no section is made. An empty arrY makes Max throw, which also ends
				// in null through the catch.
				if (arrY.Max(x => Math.Abs(x)) < UnitTool.ToLen(1.0 / 2))
				{
					return null;
				}
				chart.AddPolygonData(arrXList, arrYList, true, true);
				aRet = chart.GetChart();
			}
			catch (Exception exc)
			{
				Global.LogError(scName, "jetd", strTitle, exc);
				aRet = null;
			}
			return aRet;
		}

		/// <summary>
		/// Plots two concentration lines, C and Cr1, against downwind distance on a log axis for
		/// the given model. Points whose converted distance is below 0.01 are dropped from all
		/// series together, because the axis starts at 10^-2 and Log10 of zero or a negative
		/// distance is not finite.
		/// </summary>
		public static Section GetCenterlineConcenChart(string scName, string model)
		{
			Section aRet = null;
			DBManager db = SuperHelper.Db;
			string title = string.Format("Centerline Concentration", new object[0]);
			try
			{
				// Every key for this chart starts with "{scName}.scenario.{model}.", so the same
				// method serves any model that stores its lists under these suffixes.
				string strPre = scName + ".scenario." + model + ".";
				int IVPlane = db.GetInt(strPre + "o.iVPlane", 0);
				string strOutput = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
				string xTitle = string.Format("Downwind Distance. {0}", strOutput);
				string yTitle = string.Format("Concentration.PPM");

				string modelName = calnoVio.Report.Common.Constants.Model_Name_Dict[model];

				List<LegendData> lstLegends = new List<LegendData>();


				List<double> dblListCl = db.GetList(strPre + "o.plt.C");
				List<double> dblListCls = db.GetList(strPre + "o.plt.Cr1");
				List<double> dblListRange = db.GetList(strPre + "o.plt.X");

				double maxX = 0.0;
				List<double> newClList = new List<double>();
				List<double> newClsList = new List<double>();
				List<double> newRangeLogList = new List<double>();
				List<double> newRangeList = new List<double>();
				// Distances are converted first, so the 0.01 cut and the axis limits are both in
				// the display unit.
				for (int j = 0; j < dblListRange.Count; j++)
				{
					newRangeList.Add(UnitTool.ToLen(dblListRange[j]));
				}
				for (int j = 0; j < newRangeList.Count; j++)
				{
					// dblListCl and dblListCls are indexed by the same j, so both must be at least
					// as long as X. A shorter list throws, and the chart is logged and dropped.
					if (newRangeList[j] >= 0.01)
					{
						newRangeLogList.Add(Math.Log10(newRangeList[j]));
						newClList.Add(dblListCl[j]);
						newClsList.Add(dblListCls[j]);
						if (maxX < newRangeList[j])
						{
							maxX = newRangeList[j];
						}
					}
				}


				BaseChart chart = new BaseChart(title, modelName, xTitle, yTitle, lstLegends);
				chart.MinXLog = -2;
				// MaxXLog rounds the decade of the largest kept distance up. Example: maxX = 350
				// gives Log10 = 2.544, plus 1 is 3.544, truncated to 3, so the axis ends at 10^3 =
				// 1000. maxX = 1000 gives 4.
				chart.MaxXLog = (int)(Math.Log10(maxX) + 1);
				chart.IsXLog = true;
				// The two titles follow the order of the two AddLineData calls below: release
				// centerline for C, receptor centerline for Cr1.
				lstLegends.Add(new LegendData() { Title = "Concentration at Release Centerline Elevation (ppm)" });
				lstLegends.Add(new LegendData() { Title = "Concentration at Receptor Centerline Elevation (ppm)" });
				chart.AddLineData(newRangeLogList, newClList);
				chart.AddLineData(newRangeLogList, newClsList);
				aRet = chart.GetChart();
			}
			catch (Exception exc)
			{
				// Failures are logged under the model passed in, not a fixed model code, and the
				// method returns null.
				Global.LogError(scName, model, title, exc);
				aRet = null;
			}
			return aRet;
		}
		/// <summary>
		/// Uses the same log-distance layout as the concentration chart, with the U and Uair lists
		/// converted through UnitTool.ToVelocity and both labelled in the current velocity unit.
		/// </summary>
		public static Section GetCenterlineVelocityChart(string scName, string model)
		{
			Section aRet = null;
			DBManager db = SuperHelper.Db;
			string title = string.Format("Centerline Velocity", new object[0]);
			try
			{
				string strPre = scName + ".scenario." + model + ".";
				string velocityunits = UnitTool.GetCurrentUnitDisplay(UnitConverter.VELOCITY);
				string lenUnits = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
				string xTitle = string.Format("Downwind Distance {0}", lenUnits);
				string yTitle = string.Format("Velocity. {0}", velocityunits);

				string modelName = calnoVio.Report.Common.Constants.Model_Name_Dict[model];
				double maxX = 0.0;

				List<double> dblListVel = db.GetList(strPre + "o.plt.U");
				List<double> dblListAirVel = db.GetList(strPre + "o.plt.Uair");
				List<double> listRange = db.GetList(strPre + "o.plt.X");
				List<double> newLogRngList = new List<double>();
				List<double> newVelList = new List<double>();
				List<double> newAirVelList = new List<double>();
				List<double> newRangeList = new List<double>();
				for (int j = 0; j < listRange.Count; j++)
				{
					newRangeList.Add(UnitTool.ToLen(listRange[j]));
				}
				// Velocities are converted only for kept points, so the three new lists stay the
				// same length and line up point for point.
				for (int j = 0; j < newRangeList.Count; j++)
				{
					if (newRangeList[j] >= 0.01)
					{
						newVelList.Add(UnitTool.ToVelocity(dblListVel[j]));
						newAirVelList.Add(UnitTool.ToVelocity(dblListAirVel[j]));
						newLogRngList.Add(Math.Log10(newRangeList[j]));
						if (maxX < newRangeList[j])
						{
							maxX = newRangeList[j];
						}
					}
				}
				List<LegendData> lstLegends = new List<LegendData>();
				lstLegends.Add(new LegendData() { Title = string.Format("Centerline Velocity. {0}", velocityunits) });
				lstLegends.Add(new LegendData() { Title = string.Format("Centerline Air Velocity. {0}", velocityunits) });

				BaseChart chart = new BaseChart(title, modelName, xTitle, yTitle, lstLegends);
				chart.AddLineData(newLogRngList, newVelList);
				chart.AddLineData(newLogRngList, newAirVelList);
				// MinXLog of -2 matches the 0.01 cutoff: Log10(0.01) = -2, so no kept point falls
				// left of the axis start.
				chart.MinXLog = -2;
				chart.MaxXLog = (int)(Math.Log10(maxX) + 1);
				chart.IsXLog = true;
				aRet = chart.GetChart();
			}
			catch (Exception exc)
			{
				Global.LogError(scName, model, title, exc);
				aRet = null;
			}
			return aRet;
		}
		/// <summary>
		/// A single-line version of the centerline pattern for the R list, with values converted by
		/// UnitTool.ToDensityMass; the legend is filled before the chart is built.
		/// </summary>
		public static Section GetCenterlineDensityChart(string scName, string model)
		{
			Section aRet = null;
			DBManager db = SuperHelper.Db;
			double maxX = 0;
			string strTitle = string.Format("Centerline Density", new object[0]);
			try
			{
				List<LegendData> lstLengends = new List<LegendData>();
				string strPre = scName + ".scenario." + model + ".";
				string densityUnits = UnitTool.GetCurrentUnitDisplay(UnitConverter.DENMASS);
				string lenUnits = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
				string xTitle = string.Format("Downwind Distance {0}", lenUnits);
				string yTitle = string.Format("Centerline Density {0}", densityUnits);

				string modelName = calnoVio.Report.Common.Constants.Model_Name_Dict[model];
				lstLengends.Add(new LegendData() { Title = string.Format("Centerline Density. {0}", densityUnits) });
				BaseChart chart = new BaseChart(strTitle, modelName, xTitle, yTitle, lstLengends);

				List<double> dblListDensity = db.GetList(strPre + "o.plt.R");
				List<double> dblListRange = db.GetList(strPre + "o.plt.X");
				List<double> newYData = new List<double>();
				List<double> newXDataLog = new List<double>();
				List<double> newRangeList = new List<double>();
				for (int j = 0; j < dblListRange.Count; j++)
				{
					newRangeList.Add(UnitTool.ToLen(dblListRange[j]));
				}
				for (int j = 0; j < newRangeList.Count; j++)
				{
					if (newRangeList[j] >= 0.01)
					{
						newXDataLog.Add(Math.Log10(newRangeList[j]));
						// Density is indexed by the same j as the range, so the R list must be at
						// least as long as X.
						newYData.Add(UnitTool.ToDensityMass(dblListDensity[j]));
						if (maxX < newRangeList[j])
						{
							maxX = newRangeList[j];
						}
					}
				}

				chart.MinXLog = -2;
				chart.MaxXLog = (int)(Math.Log10(maxX) + 1);
				chart.IsXLog = true;
				chart.AddLineData(newXDataLog, newYData);
				aRet = chart.GetChart();
			}
			catch (Exception exc)
			{
				Global.LogError(scName, model, strTitle, exc);
				aRet = null;
			}
			return aRet;
		}
		/// <summary>
		/// Same as the density chart, but plots the T list through UnitTool.ToTemp. The variable
		/// densityUnits here holds the temperature unit label.
		/// </summary>
		public static Section GetCenterlineTempChart(string scName, string model)
		{
			Section aRet = null;
			DBManager db = SuperHelper.Db;
			double maxX = 0;
			string strTitle = string.Format("Centerline Temperature", new object[0]);
			try
			{
				string strPre = scName + ".scenario." + model + ".";
				string densityUnits = UnitTool.GetCurrentUnitDisplay(UnitConverter.TEMP);
				string lenUnits = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
				string xTitle = string.Format("Downwind Distance {0}", lenUnits);
				string yTitle = string.Format("Centerline Temperature. {0}", densityUnits);

				string modelName = calnoVio.Report.Common.Constants.Model_Name_Dict[model];
				List<LegendData> lstLengends = new List<LegendData>();
				lstLengends.Add(new LegendData() { Title = string.Format("Centerline Temperature.{0}", densityUnits) });
				BaseChart chart = new BaseChart(strTitle, modelName, xTitle, yTitle, lstLengends);

				List<double> dblListTemp = db.GetList(strPre + "o.plt.T");
				List<double> dblListRange = db.GetList(strPre + "o.plt.X");
				List<double> newYData = new List<double>();
				List<double> newXDataLog = new List<double>();
				List<double> newRangeList = new List<double>();
				for (int j = 0; j < dblListRange.Count; j++)
				{
					newRangeList.Add(UnitTool.ToLen(dblListRange[j]));
				}
				for (int j = 0; j < newRangeList.Count; j++)
				{
					if (newRangeList[j] >= 0.01)
					{
						newXDataLog.Add(Math.Log10(newRangeList[j]));
						newYData.Add(UnitTool.ToTemp(dblListTemp[j]));
						if (maxX < newRangeList[j])
						{
							maxX = newRangeList[j];
						}
					}
				}

				chart.MinXLog = -2;
				chart.MaxXLog = (int)(Math.Log10(maxX) + 1);
				chart.IsXLog = true;
				chart.AddLineData(newXDataLog, newYData);
				aRet = chart.GetChart();
			}
			catch (Exception exc)
			{
				Global.LogError(scName, model, strTitle, exc);
				aRet = null;
			}
			return aRet;
		}
		// theta
		public static Section GetGraphCenterlineAngleChartJetd(string scName, string model)
		{
			Section aRet = null;
			DBManager db = SuperHelper.Db;
			double maxX = 0;
			string strOutput = string.Empty;
			string strTitle = string.Format("Centerline Angle", new object[0]);
			try
			{
				string strPre = scName + ".scenario." + model + ".";
				int IVPlane = db.GetInt(strPre + "o.iVPlane", 0);
				strOutput = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
				string xTitle = string.Format("Downwind Distance. {0}", strOutput);
				string yTitle = string.Format("Centerline Angle (degrees)", strOutput);


				string modelName = calnoVio.Report.Common.Constants.Model_Name_Dict[model];
				List<LegendData> lstLengends = new List<LegendData>();
				BaseChart chart = new BaseChart(strTitle, modelName, xTitle, yTitle, lstLengends);

				List<double> dblListCent = db.GetList(strPre + "o.plt.theta");
				List<double> dblListRange = db.GetList(strPre + "o.plt.X");
				List<double> newYData = new List<double>();
				List<double> newXDataLog = new List<double>();
				List<double> newRangeList = new List<double>();
				for (int j = 0; j < dblListRange.Count; j++)
				{
					newRangeList.Add(UnitTool.ToLen(dblListRange[j]));
				}
				for (int j = 0; j < newRangeList.Count; j++)
				{
					if (newRangeList[j] >= 0.01)
					{
						newXDataLog.Add(Math.Log10(newRangeList[j]));
						// Angles are not passed through UnitTool; the conversion to degrees is
						// fixed here whatever the current unit settings.
						newYData.Add(dblListCent[j] * (180 / Math.PI));
						if (maxX < newRangeList[j])
						{
							maxX = newRangeList[j];
						}
					}
				}

				chart.MinXLog = -2;
				chart.MaxXLog = (int)(Math.Log10(maxX) + 1);
				chart.IsXLog = true;
				lstLengends.Add(new LegendData() { Title = string.Format("Centerline Elevation {0}", strOutput) });
				chart.AddLineData(newXDataLog, newYData);
				aRet = chart.GetChart();
			}
			catch (Exception exc)
			{
				Global.LogError(scName, model, strTitle, exc);
				aRet = null;
			}
			return aRet;
		}
		/// <summary>
		/// Plots the Y list against log downwind distance. Y values go through UnitTool.ToLen, so
		/// both axes use the display length unit.
		/// </summary>
		public static Section GetGraphVerticalCenterlineChart(string scName, string model)
		{
			Section aRet = null;
			DBManager db = SuperHelper.Db;
			double maxX = 0;
			string strTitle = string.Format("Vertical Centerline Profile", new object[0]);
			string strOutput = string.Empty;
			try
			{
				string strPre = scName + ".scenario." + model + ".";
				int IVPlane = db.GetInt(strPre + "o.iVPlane", 0);
				strOutput = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
				string xTitle = string.Format("Downwind Distance. {0}", strOutput);
				string yTitle = string.Format("Centerline Elevation {0}", strOutput);

				string modelName = calnoVio.Report.Common.Constants.Model_Name_Dict[model];
				List<LegendData> lstLengends = new List<LegendData>();
				BaseChart chart = new BaseChart(strTitle, modelName, xTitle, yTitle, lstLengends);

				List<double> dblListDensity = db.GetList(strPre + "o.plt.Y");
				List<double> dblListRange = db.GetList(strPre + "o.plt.X");
				List<double> newYData = new List<double>();
				List<double> newXDataLog = new List<double>();
				List<double> newRangeList = new List<double>();
				for (int j = 0; j < dblListRange.Count; j++)
				{
					newRangeList.Add(UnitTool.ToLen(dblListRange[j]));
				}
				for (int j = 0; j < newRangeList.Count; j++)
				{
					if (newRangeList[j] >= 0.01)
					{
						newXDataLog.Add(Math.Log10(newRangeList[j]));
						newYData.Add(UnitTool.ToLen(dblListDensity[j]));
						if (maxX < newRangeList[j])
						{
							maxX = newRangeList[j];
						}
					}
				}

				chart.MinXLog = -2;
				chart.MaxXLog = (int)(Math.Log10(maxX) + 1);
				chart.IsXLog = true;
				lstLengends.Add(new LegendData() { Title = string.Format("Centerline Elevation {0}", strOutput) });
				chart.AddLineData(newXDataLog, newYData);
				aRet = chart.GetChart();
			}
			catch (Exception exc)
			{
				Global.LogError(scName, model, strTitle, exc);
				aRet = null;
			}
			return aRet;
		}
		/// <summary>
		/// Plots the t list, converted through UnitTool.ToTime, against log downwind distance.
		/// </summary>
		public static Section GetGraphArrivalTimeChart(string scName, string model)
		{
			Section aRet = null;
			DBManager db = SuperHelper.Db;
			double maxX = 0;
			string strTitle = string.Format("Arrival Time Profile", new object[0]);
			string strOutput = string.Empty;
			try
			{
				string strPre = scName + ".scenario." + model + ".";
				int IVPlane = db.GetInt(strPre + "o.iVPlane", 0);
				strOutput = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
				string xTitle = string.Format("Downwind Distance. {0}", strOutput);
				// strOutput is reused: it first holds the length unit for xTitle, then is
				// overwritten with the time unit for yTitle, so xTitle must be built before this
				// reassignment.
				strOutput = UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);

				string yTitle = string.Format("Time   {0}", strOutput);

				string modelName = calnoVio.Report.Common.Constants.Model_Name_Dict[model];
				List<LegendData> lstLengends = new List<LegendData>();
				BaseChart chart = new BaseChart(strTitle, modelName, xTitle, yTitle, lstLengends);

				List<double> dblListTime = db.GetList(strPre + "o.plt.t");
				List<double> dblListRange = db.GetList(strPre + "o.plt.X");
				List<double> newYData = new List<double>();
				List<double> newXDataLog = new List<double>();
				List<double> newRangeList = new List<double>();
				for (int j = 0; j < dblListRange.Count; j++)
				{
					newRangeList.Add(UnitTool.ToLen(dblListRange[j]));
				}
				for (int j = 0; j < newRangeList.Count; j++)
				{
					if (newRangeList[j] >= 0.01)
					{
						newXDataLog.Add(Math.Log10(newRangeList[j]));
						newYData.Add(UnitTool.ToTime(dblListTime[j]));
						if (maxX < newRangeList[j])
						{
							maxX = newRangeList[j];
						}
					}
				}

				chart.MinXLog = -2;
				chart.MaxXLog = (int)(Math.Log10(maxX) + 1);
				chart.IsXLog = true;
				lstLengends.Add(new LegendData() { Title = string.Format("Time", strOutput) });
				chart.AddLineData(newXDataLog, newYData);
				aRet = chart.GetChart();
			}
			catch (Exception exc)
			{
				Global.LogError(scName, model, strTitle, exc);
				aRet = null;
			}
			return aRet;
		}
		/// <summary>
		/// Reads the space-separated legend string for one data set and returns its sixth token as
		/// a double. Returns -1 when the string is blank or when parsing fails, and logs the
		/// failure.
		/// </summary>
		public static double GetPPMAndFootprint(string scName, int iDataSet)
		{
			DBManager db = SuperHelper.Db;
			double lastPpm = -1;
			try
			{
				string strPPFP = string.Format("{0}.scenario.jetd.o.ppm.legend.{1}", scName, iDataSet);
				string strPPFPResult = db.GetDesc(strPPFP, "");
				if (!string.IsNullOrWhiteSpace(strPPFPResult))
				{
					string strOutput = UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA);
					char[] delimiter = new char[] { ' ' };
					string[] strList = strPPFPResult.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);// result to string[]
					double ppm = Convert.ToDouble(strList[0]);
					string str = string.Format("{0:0} {1} {2} {3} {4} {5} {6}", ppm, strList[1], strList[2], strList[3], strList[4], strList[5], strList[6]);
					lastPpm = Convert.ToDouble(strList[5]); // footprint
				}
			}
			catch (Exception exc)
			{
				Global.LogError(scName, string.Empty, "Get PPM And Footprint", exc);
			}
			return lastPpm;
		}
		/// <summary>
		/// Returns a new list of the same length with every value that is not &gt;= 0 replaced by
		/// 0. This includes NaN, since NaN &gt;= 0 is false. The input list is left unchanged, and
		/// a null input throws at the foreach.
		/// </summary>
		public static List<double> RemoveBelowZero(List<double> dblList)
		{
			List<double> newList = new List<double>();
			foreach (var n in dblList)
			{
				if (n >= 0)
				{
					newList.Add(n);
				}
				else
				{
					newList.Add(0);
				}
			}
			return newList;
		}
		/// <summary>
		/// Draws one filled polygon per PPM contour from the vert X/Y lists, each with its own
		/// brush from a red gradient. Each contour gets a legend line with its PPM value and, when
		/// the Aw(x) list exists, its projected footprint area.
		/// </summary>
		public static Section GetJetdDefinedConcentrationsJetPathVertChart(string scName, string model)
		{
			Section aRet = null;
			DBManager db = SuperHelper.Db;
			List<double> dblListArea;
			List<double> dblListPPM = new List<double>();
			string contentspre = string.Empty;
			string strwidth = string.Empty;
			List<double> footprintlist = new List<double>();
			double maxwidth = 0;
			string strOutput;
			string strTitle = "Jet Path";

			try
			{
				string strPre = scName + ".scenario.jetd.";
				List<LegendData> lstLegends = new List<LegendData>();

				strOutput = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
				string xTitle = string.Format("Downwind Distance. {0}", strOutput);
				string yTitle = string.Format("Elevation. {0}", strOutput);

				string modelName = calnoVio.Report.Common.Constants.Model_Name_Dict["jetd"];

				BaseChartLongLegend chart = new BaseChartLongLegend(strTitle, modelName, xTitle, yTitle, lstLegends);


				maxwidth = 500;
				// When the scenario-qualified key gives null, the same key without ".scenario" is
				// tried. The same fallback is used for each contour's X and Y lists; if the PPM
				// list is still null, Count throws and null is returned.
				dblListPPM = db.GetList(scName + ".scenario.jetd.o.pfl.PPM");
				if (dblListPPM == null)
				{
					dblListPPM = db.GetList(scName + ".jetd.o.pfl.PPM");
				}
				dblListArea = db.GetList(scName + ".scenario.jetd.o.ctr.Aw(x)");
				int num = dblListPPM.Count;
				// One brush per contour. Since i stays below num, i % num is just i.
				System.Windows.Media.Brush[] brushList = ChartConstants.GetRedGradientColors(num);
				for (int j = 0; j < num; j++)
				{
					int i = j;
					List<double> xVertList = db.GetList(scName + ".scenario.jetd.o.pfl.vert.X." + i);
					if (xVertList == null)
					{
						xVertList = db.GetList(scName + ".jetd.o.pfl.vert.X." + i);
					}
					List<double> yVertList = db.GetList(scName + ".scenario.jetd.o.pfl.vert.Y." + i);
					if (yVertList == null)
					{
						yVertList = db.GetList(scName + ".jetd.o.pfl.vert.Y." + i);
					}
					// Each point is converted to display length and clamped at 0 if the converted
					// value is negative. This is done in place in the lists read from the
					// database. yVertList must be at least as long as xVertList.
					int k;
					{
						k = xVertList.Count;
						k = 0; ;
						for (; k < xVertList.Count; k++)
						{
							if (UnitTool.ToLen(xVertList[k]) >= 0)
							{
								xVertList[k] = UnitTool.ToLen(xVertList[k]);
							}
							else
								xVertList[k] = 0;

							if (UnitTool.ToLen(yVertList[k]) >= 0)
							{
								yVertList[k] = UnitTool.ToLen(yVertList[k]);
							}
							else
								yVertList[k] = 0;
						}
					}
					System.Windows.Media.Brush brush = brushList[i % num];
					// Aw(x) is indexed by the contour index, so it needs an entry for each PPM
					// value. {1:0.0000000000} prints the converted area with ten decimals after
					// the point.
					if (dblListArea != null)
						strwidth = string.Format("{0:0.00} PPM; Proj Footprint = {1:0.0000000000} {2}", dblListPPM[i], UnitTool.ToArea(dblListArea[i]), UnitTool.Area_Type.CurrentUnit.UnitDisplay);
					else
						strwidth = string.Format("{0:0.00} PPM; ", dblListPPM[i]);
					lstLegends.Add(new LegendData() { Title = strwidth, Brush = brush });
					chart.AddPolygonData(xVertList, yVertList, brush, true, true);
				}

				aRet = chart.GetChart();
			}
			catch (Exception exc)
			{
				Global.LogError(scName, model, strTitle, exc);
				aRet = null;
			}
			return aRet;
		}
		/// <summary>
		/// Draws the projected footprint contours, one polygon per PPM value from the proj X/Y
		/// lists, titled with the y1 input distance. Returns a section only when at least one
		/// contour was drawn and the widest one reaches 0.5 in stored units; otherwise returns
		/// null.
		/// </summary>
		public static Section GetJetdDefinedConcentrationsProjectedFootprintChart(string scName, string model)
		{
			Section aRet = null;
			DBManager db = SuperHelper.Db;
			string strOutput;
			List<double> dblListArea;
			string contentspre = string.Empty;

			List<double> footprintlist = new List<double>();
			string strTitle = "Defined Concentrations Projected Footprint Chart";

			try
			{
				string strPre = scName + ".scenario.jetd.";
				bool IsHaveData = false;
				bool IsMaxWidthZero = false;
				double maxwidth = 0;
				List<LegendData> lstLegends = new List<LegendData>();
				strOutput = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
				string xTitle = string.Format("Downwind Distance. {0}", strOutput);
				string yTitle = string.Format("Crosswind Distance. {0}", strOutput);
				double upperDist = db.GetVal(scName + ".scenario.jetd.i.y1", double.NaN);
				upperDist = UnitTool.ToLen(upperDist);
				UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA);
				// When the legend.0 string is present, its second-to-last token is multiplied by
				// 0.09290304 and passed through UnitTool.ToArea; otherwise the first mArea(x)
				// value is converted. Example: tokens ending "... 100 x" give ToArea(9.290304).
				string contours = db.GetDesc(scName + ".scenario.jetd.o.ppm.legend.0", "");
				double area = 0;

				if (!string.IsNullOrEmpty(contours))
				{
					char[] delimiter = new char[] { ' ' };
					string[] strList = contours.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);// output to string[]
					double ppm = Convert.ToDouble(strList[strList.Count() - 2]); // footprint
					area = UnitTool.ToArea(Convert.ToDouble(strList[strList.Count() - 2]) * 0.09290304);
				}
				else
				{
					dblListArea = db.GetList(string.Format("{0}.scenario.jetd.o.ctr.mArea(x)", scName));
					area = UnitTool.ToArea(dblListArea[0]);
				}
				string strTitle2 = string.Format("Footprint at {0:0.00} {1} ", upperDist, strOutput);
				string modelName = calnoVio.Report.Common.Constants.Model_Name_Dict["jetd"];
				BaseChartLongLegend chart = new BaseChartLongLegend(strTitle2, modelName, xTitle, yTitle, lstLegends);


				// The PPM list has no fallback key here. If it is null, the Count below throws and
				// null is returned.
				List<double> dblListPPM = db.GetList(scName + ".scenario.jetd.o.pfl.PPM");
				dblListArea = db.GetList(scName + ".scenario.jetd.o.ctr.Aw(x)");
				if (dblListArea != null)
				{
					for (int j = 0; j > dblListArea.Count; j++)
					{
						dblListArea[j] = UnitTool.ToArea(dblListArea[j]);
					}
				}
				int num = dblListPPM.Count;
				System.Windows.Media.Brush[] brushList = ChartConstants.GetRedGradientColors(num);

				for (int j = 0; j < num; j++)
				{
					int i = j;
					List<double> xPolygonList = db.GetList(scName + ".scenario.jetd.o.pfl.proj.X." + i);
					if (xPolygonList == null)
					{
						xPolygonList = db.GetList(scName + ".jetd.o.pfl.proj.X." + i);
					}
					List<double> yPolygonList = db.GetList(scName + ".scenario.jetd.o.pfl.proj.Y." + i);
					if (yPolygonList == null)
					{
						yPolygonList = db.GetList(scName + ".jetd.o.pfl.proj.Y." + i);
					}
					// A contour whose X or Y list is missing under both keys is skipped entirely.
					// It gets no polygon and no legend line, and it does not count toward
					// IsHaveData.
					if (xPolygonList != null && yPolygonList != null)
					{
						// maxwidth is taken from the Y values before conversion, so the 0.5 gate
						// below is in stored units. Example: contours whose widest |Y| is 0.2 and
						// 0.7 give maxwidth 0.7, and the chart is kept.
						if (yPolygonList.Max(x => Math.Abs(x)) > maxwidth)
						{
							maxwidth = yPolygonList.Max(x => Math.Abs(x));
						}
						IsHaveData = true;
						int k;
						{
							k = xPolygonList.Count;
							k = 0; ;
							for (; k < xPolygonList.Count; k++)
							{
								xPolygonList[k] = UnitTool.ToLen(xPolygonList[k]);
								yPolygonList[k] = UnitTool.ToLen(yPolygonList[k]);
							}
						}
						System.Windows.Media.Brush brush = brushList[i % num];
						// Legend lines are added only for drawn contours, so legend order matches
						// polygon order even when some indices are skipped.
						if (dblListArea != null)
							contentspre = string.Format("{0:0.00} PPM; Proj Footprint = {1:0.0000000000} {2} ", dblListPPM[i], UnitTool.ToArea(dblListArea[i]), UnitTool.Area_Type.CurrentUnit.UnitDisplay);
						else
							contentspre = string.Format("{0:0.00} PPM", dblListPPM[i]);
						lstLegends.Add(new LegendData() { Title = contentspre, Brush = brush });
						chart.AddPolygonData(xPolygonList, yPolygonList, brush, true, true);
					}
				}

				// Both gates must pass for a section to be returned. A run with only narrow
				// contours, such as a widest |Y| of 0.3, returns null without logging anything.
				if (IsHaveData)
				{
					if (!IsMaxWidthZero && maxwidth >= 0.5)
					{
						aRet = chart.GetChart();
					}
				}
			}
			catch (Exception exc)
			{
				Global.LogError(scName, model, strTitle, exc);
				aRet = null;
			}
			return aRet;
		}
		/// <summary>
		/// Returns null without reading the database, so this view never produces a section.
		/// </summary>
		public static Section GetJetdFlammableContoursJetPathVertChart(string scName, string model)
		{
			Section aRet = null;
			return aRet;
		}
		/// <summary>
		/// Draws footprints the same way as the defined-concentration chart, but reads the
		/// lfl-specific keys and labels the first four contours with fixed flammability prefixes.
		/// </summary>
		public static Section GetJetdFlammableContoursProjectedFootprintChart(string scName, string model)
		{
			Section aRet = null;
			DBManager db = SuperHelper.Db;
			List<double> footprintlist = new List<double>();
			string contentspre = string.Empty;
			string contents;
			string strTitle = "Flammable Contours Projected Footprint Chart";

			try
			{
				bool IsHaveData = false;
				bool IsMaxWidthZero = false;
				double maxwidth = 0;
				List<LegendData> lstLegends = new List<LegendData>();
				string strOutput = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
				string xTitle = string.Format("Downwind Distance. {0}", strOutput);
				string yTitle = string.Format("Crosswind Distance. {0}", strOutput);
				string strTitle2 = string.Empty;
				double upperDist = db.GetVal(scName + ".scenario.jetd.i.y1", double.NaN);
				upperDist = UnitTool.ToLen(upperDist);
				strTitle2 = string.Format("Footprint at {0:0.##} {1} ", upperDist, strOutput);
				string modelName = calnoVio.Report.Common.Constants.Model_Name_Dict["jetd"];
				BaseChartLongLegend chart = new BaseChartLongLegend(strTitle2, modelName, xTitle, yTitle, lstLegends);


				// The lfl-specific PPM list is tried first, and the plain pfl.PPM list is the
				// fallback.
				List<double> dblListPPM = db.GetList(scName + ".scenario.jetd.o.pfl(lfl).PPM");
				if (dblListPPM == null)
				{
					dblListPPM = db.GetList(scName + ".scenario.jetd.o.pfl.PPM");
				}
				// Without the lfl Aw(x) list, each footprint comes from GetPPMAndFootprint for its
				// PPM index. That puts -1 wherever a legend string is missing or unreadable, and
				// the -1 is then passed through UnitTool.ToArea for the legend.
				footprintlist = db.GetList(scName + ".scenario.jetd.o.ctr.lfl.Aw(x)");
				if (footprintlist == null)
				{
					footprintlist = new List<double>();
					for (int i = 0; i < dblListPPM.Count; i++)
					{
						footprintlist.Add(GetPPMAndFootprint(scName, i));
					}
				}
				int num = dblListPPM.Count;
				System.Windows.Media.Brush[] brushList = ChartConstants.GetRedGradientColors(num);

				for (int j = 0; j < num; j++)
				{
					int i = j;
					// The fallback key for the polygon lists drops both ".scenario" and "(lfl)".
					List<double> xPolygonList = db.GetList(scName + ".scenario.jetd.o.pfl(lfl).proj.X." + i);
					if (xPolygonList == null)
					{
						xPolygonList = db.GetList(scName + ".jetd.o.pfl.proj.X." + i);
					}
					List<double> yPolygonList = db.GetList(scName + ".scenario.jetd.o.pfl(lfl).proj.Y." + i);
					if (yPolygonList == null)
					{
						yPolygonList = db.GetList(scName + ".jetd.o.pfl.proj.Y." + i);
					}
					if (xPolygonList != null && yPolygonList != null)
					{
						if (yPolygonList.Max(x => Math.Abs(x)) > maxwidth)
						{
							maxwidth = yPolygonList.Max(x => Math.Abs(x));
						}
						IsHaveData = true;
						int k;
						{
							k = xPolygonList.Count;
							k = 0; ;
							for (; k < xPolygonList.Count; k++)
							{
								xPolygonList[k] = UnitTool.ToLen(xPolygonList[k]);
								yPolygonList[k] = UnitTool.ToLen(yPolygonList[k]);
							}
						}
						System.Windows.Media.Brush brush = brushList[i % num];
						// Indices 0 to 3 get the fixed prefixes 1/4 LFL, 1/2LFL, LFL and UFL in
						// that order, and any later contour gets no prefix. The label a contour
						// receives therefore depends only on its position in the PPM list.
						switch (i)
						{
							case 0:
								contentspre = "1/4 LFL = ";
								break;
							case 1:
								contentspre = "1/2LFL = ";
								break;
							case 2:
								contentspre = "LFL = ";
								break;
							case 3:
								contentspre = "UFL = ";
								break;
							default:
								contentspre = string.Empty;
								break;
						}
						// footprintlist[i] is converted with UnitTool.ToArea and printed with ten
						// decimals, so footprintlist needs an entry for each PPM index.
						if (footprintlist != null)
							contents = string.Format("{0} {1:0.00} PPM; Footprint = {2:0.0000000000} {3}", contentspre, dblListPPM[i], UnitTool.ToArea(footprintlist[i]), UnitTool.Area_Type.CurrentUnit.UnitDisplay);
						else
							contents = string.Format("{0:0.00} PPM", dblListPPM[i]);
						lstLegends.Add(new LegendData() { Title = contents, Brush = brush });
						chart.AddPolygonData(xPolygonList, yPolygonList, brush, true, true);
					}
				}

				// Same gates as the defined-concentration footprint: at least one contour drawn,
				// and the widest stored |Y| at least 0.5.
				if (IsHaveData)
				{
					if (!IsMaxWidthZero && maxwidth >= 0.5)
					{
						aRet = chart.GetChart();
					}
				}
			}
			catch (Exception exc)
			{
				// Any exception, such as a null PPM list or a too-short footprint list, is logged
				// under the given model and the method returns null.
				Global.LogError(scName, model, strTitle, exc);
				aRet = null;
			}
			return aRet;
		}
	}

}

/*
 * Builds the report section for a two-phase dynamic vessel scenario. It picks a document template
 * by whether any relief flow occurred and how many pipings there are, then fills the template's
 * tables and "@" placeholders. CheckForFlow must run before WireSection, because it sets
 * maxPIndex, firstIndex, firstFlowListArrayIndex, hasFlow, maxIndex and showMax. WireSection,
 * GetPageValues, AddFlowRateToDict and the flow-rate properties all read those fields. Values are
 * converted by UnitTool in the "flow" unit system and formatted into string dictionaries that
 * ObjectHelper binds into the section. Per-pipe liquid and vapor lists are indexed 0–2 for the top
 * branches and 3 for the bottom branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.ScObj;
using calnoVio.ioUnit;
using calnoVio.ScObj.Attributes;
using calnoVio.Report.Tools;
using System.Windows.Documents;
using Helpers;
using calnoVio.Report.Reports;
using System.Windows.Markup;
using calnoVio.Report.Model;
using calnoVio.Report.Model.Methods;

namespace calnoVio.Report.Model.Methods
{
	/// <summary>
	/// Report model for scenario key "scenario.m2p"; its per-pipe flow lists and scalar values are
	/// bound through ScAttribute keys such as "FlowL" and "bot.FlowG".
	/// </summary>
	class Dynamic2pObj : DynamicBaseObj
	{
		/// <summary>
		/// Assigned to both UnitManager and UnitTool before any formatting, so every converted
		/// value on the page uses the same unit system.
		/// </summary>
		const string modelUnitSystem = "flow";
		string scName = String.Empty;
		double temp;
		List<double> tempList;
		/// <summary>
		/// Overwritten by the TimeOut, TOut, POut, TotalMassOut and VolFullOfLiqOut getters on each
		/// call; those getters always recompute instead of reading these.
		/// </summary>
		double timeOut;
		double tOut;
		double pOut;
		double vaporMassOut;
		double liqMassOut;
		double liqVolOut;
		double vapVolOut;
		double totalMassOut;
		double volFullOfLiqOut;
		/// <summary>
		/// Built lazily on first access and then kept, so the array holds the list references
		/// present at that moment; assigning a new list to LiqFlowList and the like afterwards is
		/// not seen through the array.
		/// </summary>
		List<double>[] liqFlowListArray = null;
		List<double>[] vapFlowListArray = null;
		double to;
		double po;
		/// <summary>
		/// Cached by the ReliefRate getter on first read; the setter is empty, so once computed the
		/// value stays for the object's lifetime.
		/// </summary>
		DivQuantity reliefRate = null;

		/// <summary>
		/// Keeps the name in scName for the GetFlow error log; the single-argument constructor
		/// leaves scName empty.
		/// </summary>
		public Dynamic2pObj(string name, Piping piping)
			: base(name, piping)
		{
			scName = name;
		}

		public Dynamic2pObj(string name)
			: base(name)
		{
		}

		#region Properties
		/// <summary>
		/// Returns an empty string; WireSection and GetPageValues set the "flow" unit system
		/// directly instead.
		/// </summary>
		public override string theUnitSystem()
		{
			return "";
		}
		public override string Key
		{
			get { return "scenario.m2p"; }
		}
		/// <summary>
		/// Calls CheckForFlow first so hasFlow reflects the current data. Example: flow found,
		/// PipingCount 2 and no CapasityObject gives "CalcDynamic2pMultiFlowNoCapSection"; flow
		/// with one piping gives "CalcDynamic2pSection".
		/// </summary>
		public override string GetDocName()
		{
			CheckForFlow();
			if (hasFlow)
			{
				if (PipingCount > 1)
				{
					if (CapasityObject != null)
						return "CalcDynamic2pMultiFlowSection";
					else
						return "CalcDynamic2pMultiFlowNoCapSection";
				}
				else
					return "CalcDynamic2pSection";
			}
			else
				return "CalcDynamic2pNoFlowSection";
		}
		/// <summary>
		/// Has three paths. A single piping with flow adjusts the max-flow table. Several pipings
		/// clone one row-group template for each pipe that has flow. No flow binds only the page
		/// values. The flow paths read hasFlow, showMax and maxIndex, so CheckForFlow, directly or
		/// through GetDocName, must have run first.
		/// </summary>
		public override void WireSection(Section section)
		{
			UnitManager.Instance.UnitSystem = modelUnitSystem;
			UnitTool.UnitSystem = modelUnitSystem;

			if (hasFlow)
			{
				// Both lookups rely on these names existing in the section template; they are only
				// done in the flow case.
				TableRowGroup Group_Max = (TableRowGroup)section.FindName("trg_max_flow");
				TableRow Row_FirstHeader = (TableRow)((TableRowGroup)section.FindName("trg_first_flow")).FindName("trg_first_flow_name");

				if (PipingCount <= 1)
				{
					// showMax is false when the maximum coincides with the first flow or carries
					// no positive flow, so the separate max row group is dropped.
					if (!showMax)
					{
						//Remove max flow table
						(section.Blocks.FirstBlock as Table).RowGroups.Remove(Group_Max);
					}
					else
					{
						Paragraph para = Group_Max.Rows[0].Cells[0].Blocks.FirstBlock as Paragraph;
						Paragraph firstRowHeaderPara = Row_FirstHeader.Cells[0].Blocks.FirstBlock as Paragraph;
						Run runMax = para.Inlines.FirstInline as Run;
						Run firstRowHeaderRun = firstRowHeaderPara.Inlines.FirstInline as Run;
						// maxIndex differs from maxPIndex only when CheckForFlow clamped it to the
						// last pressure entry. Pipes are visited in order, and each match
						// overwrites the label. The highest pipe with flow therefore sets the
						// final text, and only pipe 3 also relabels the first-flow header.
						if (maxIndex == maxPIndex)
						{
							for (int pipe = 0; pipe < 4; pipe++)
							{
								if ((PipingArray[pipe] != null) && (FirstFlowIndices[pipe] != -1))
								{
									if (pipe == 3) //怀疑是bot
									{
										runMax.Text = "Bottom: Flow at Maximum Pressure Data";
										firstRowHeaderRun.Text = "Bottom: First Flow";
									}
									else
									{
										runMax.Text = "Flow at Maximum Pressure Data";
									}
								}
							}
						}
						else
						{
							// When the index was clamped, a fixed top label is used regardless of
							// which pipe flowed.
							runMax.Text = "Top: Maximum Pressure Flow Data";
						}
					}
					// Only the single-piping path delegates remaining binding to the base class;
					// the multi-piping path binds the first table itself with WireObject.
					base.WireSection(section);
				}
				else
				{
					//For multiple pipes - Add information from the pipings having flow only 
					//First Flow before Maximum Pressure Flow
					Table firstTable = section.Blocks.FirstBlock as Table;
					ObjectHelper.WireObject(firstTable, this);

					//Clone the max table
					Table maxTable = firstTable.NextBlock as Table;
					// The first row group of the second table acts as a template. It is serialized
					// to XAML text and then removed, so each pipe with flow gets an independent
					// parsed copy, because one WPF element cannot belong to two tables.
					TableRowGroup maxRowGroup = maxTable.RowGroups[0];
					string firstFlowRowGroupXaml = XamlWriter.Save(maxRowGroup);
					maxTable.RowGroups.Remove(maxRowGroup);

					for (int pipe = 0; pipe < 4; pipe++)
					{
						if (PipingArray[pipe] != null)
						{
							int firstFlowIndex = FirstFlowIndices[pipe];
							// An index of -1 marks a pipe with no flow; such pipes get no row
							// group.
							if (firstFlowIndex != -1)
							{
								//Clone the max table rowgroup from xaml text and the group 
								TableRowGroup firstFlowRowGroup = XamlReader.Parse(firstFlowRowGroupXaml) as TableRowGroup;

								// Units are wired on the fresh clone before its values are filled.
								ObjectHelper.WireUnit(firstFlowRowGroup);

								Dictionary<string, string> dict = new Dictionary<string, string>();

								//First Flow Data
								try { dict.Add("@FirstTime", UnitTool.ToTime(TimeList[firstFlowIndex]).ToString("0.###")); }
								catch (Exception e) { string message = e.Message; }
								try { dict.Add("@FirstOutT", UnitTool.ToTemp(TempList[firstFlowIndex]).ToString("#,0.00")); }
								catch (Exception e) { string message = e.Message; }
								try
								{
									// PressList entries are scaled by 1e6 before ToP, the same
									// factor POut and @OutP use; for example 0.5 becomes 500000
									// before conversion.
									double p = PressList[firstFlowIndex] * 1e6;
									p = UnitTool.ToP(p);
									dict.Add("@FirstOutP", p.ToString("#,0.00"));
								}
								catch (Exception e) { string message = e.Message; }
								// Time, temperature and pressure for the capacity case use this
								// object's first-flow index. The pressure drop and back pressure
								// use the capacity object's own first-flow index for the pipe.
								if (CapasityObject != null)
								{

									try { dict.Add("@FirstTimeCap", UnitTool.ToTime(CapasityObject.TimeList[firstFlowIndex]).ToString("0.###")); }
									catch (Exception e) { string message = e.Message; }
									try { dict.Add("@FirstOutTCap", UnitTool.ToTemp(CapasityObject.TempList[firstFlowIndex]).ToString("#,0.00")); }
									catch (Exception e) { string message = e.Message; }
									try { dict.Add("@FirstOutPCap", UnitTool.ToPressureFromMPA(CapasityObject.PressList[firstFlowIndex]).ToString("#,0.00")); }
									catch (Exception e) { string message = e.Message; }
									// Unlike the lines above, these calls are not wrapped in try,
									// so an exception from GetInletPLoss or GetBackP leaves
									// WireSection.
									int firstIndexCap = CapasityObject.FirstFlowIndices[pipe];
									double pLoss = CapasityObject.GetInletPLoss(pipe, firstIndexCap);
									double backP = CapasityObject.GetBackP(pipe, firstIndexCap);
									dict.Add("@PDrop", pLoss.ToString("0.000"));
									dict.Add("@BackP", backP.ToString("0.000"));
								}
								else
								{
									// Empty strings keep the capacity placeholders present but
									// blank when there is no capacity object.
									dict.Add("@FirstTimeCap", "");
									dict.Add("@FirstOutTCap", "");
									dict.Add("@FirstOutPCap", "");
									dict.Add("@PDrop", "");
									dict.Add("@BackP", "");
								}

								// Adds the flow-rate keys. None may repeat a key already added,
								// because Dictionary.Add throws on a duplicate.
								AddFlowRateToDict(pipe, dict);

								ObjectHelper.WireDict(firstFlowRowGroup, dict);

								// Pipe 3 is labelled Bottom, pipes 0–2 Top; a piping without a
								// relief device gets a fixed notice instead.
								if (PipingArray[pipe].ReliefDevice != null)
								{
									if (pipe == 3)
										SectionHelpers.SetRowGroupText(firstFlowRowGroup, String.Format("Bottom: First Flow Data From {0}",
											PipingArray[pipe].ReliefDevice.Name));
									else
										SectionHelpers.SetRowGroupText(firstFlowRowGroup, String.Format("Top: First Flow Data From {0}",
											PipingArray[pipe].ReliefDevice.Name));
								}
								else
								{
									SectionHelpers.SetRowGroupText(firstFlowRowGroup, String.Format("Relief Device does not exist"));
								}

								// Attach the rowgroup to table rowgroup
								maxTable.RowGroups.Insert(maxTable.RowGroups.Count - 1, firstFlowRowGroup);
							}
						}
					}
				}

				// In both flow paths, page-level values are bound to the whole section after the
				// tables are built.
				Dictionary<string, string> dictSection = new Dictionary<string, string>();
				GetPageValues(dictSection);

				ObjectHelper.WireDictObject<Section, Dynamic2pObj>(section, dictSection, this);
			}
			else
			{
				// With no flow, only page-level values are bound.
				Dictionary<string, string> dict = new Dictionary<string, string>();

				GetPageValues(dict);

				ObjectHelper.WireDictObject<Section, Dynamic2pObj>(section, dict, this);
			}
		}
		/// <summary>
		/// Get mass flow for a pipe at specified index
		/// </summary>
		/// <param name="pipe"></param>
		/// <param name="i"></param>
		/// <returns></returns>
		public override double GetFlow(int pipe, int i)
		{
			// Stays -1 when the lists are null, i is out of range or pipe is outside 0–3. Example:
			// pipe 1, i 4, with ten-entry lists returns LiqFlow2List[4] + VapFlow2List[4].
			double flow = -1;
			try
			{
				// Only the pipe-0 lists are null-checked here. For pipes 1–3, a null list throws
				// on Count, the catch logs it, and -1 is returned.
				if (LiqFlowList != null && VapFlowList != null)
				{
					if (pipe == 0 && i < LiqFlowList.Count && i < VapFlowList.Count)
						flow = LiqFlowList[i] + VapFlowList[i];
					else if (pipe == 1 && i < LiqFlow2List.Count && i < VapFlow2List.Count)
						flow = LiqFlow2List[i] + VapFlow2List[i];
					else if (pipe == 2 && i < LiqFlow3List.Count && i < VapFlow3List.Count)
						flow = LiqFlow3List[i] + VapFlow3List[i];
					else if (pipe == 3 && i < LiqFlowBotList.Count && i < VapFlowBotList.Count)
						flow = LiqFlowBotList[i] + VapFlowBotList[i];
					else if (i < LiqFlowList.Count && i < VapFlowList.Count && i < LiqFlow2List.Count && i < VapFlow2List.Count && 
								i < LiqFlow3List.Count && i < VapFlow3List.Count && i < LiqFlowBotList.Count && i < VapFlowBotList.Count)
					{
						// Reached when pipe is outside 0–3 but i is within every list; the result
						// stays -1.
						Global.writeLog(string.Format("Error From Dynamic2pObj.GetFlow({0}, {1}) for <{2}>", pipe, i, Name), true, null);
					}
				}
			}
			catch (Exception ex)
			{
				Global.writeLog(string.Format("Error in  GetFlow() \n Scenario = {0}", scName), true, ex);
			}

			
			return flow;
		}
		/// <summary>
		/// Get Temperature and Pressure at specified indexe
		/// </summary>
		/// <param name="dict2"></param>
		public override void GetPageValues(Dictionary<string, string> dict2)
		{
			// Fills dict2 with page-level "@" keys. Each conversion has its own try, so a failure
			// omits just that key.
			UnitManager.Instance.UnitSystem = modelUnitSystem;
			UnitTool.UnitSystem = modelUnitSystem;

			// Start at zero so @FirstReliefRate sums whatever succeeded. Example: liquid 2.00,
			// vapor failing and bottom 0.50 give 2.50.
			double firstLiqFlowRate = 0.0;
			double firstVapFlowRate = 0.0;
			double firstBotFlowRate = 0.0;

			// Not wrapped in try, so a failure here ends the method before any later key is added.
			string initialMass = StringHelper.ToRateString(UnitTool.ToMass(InitialMass));
			dict2.Add("@InitialMass", initialMass);

			string tempResult;
			// Reused for temperature and several pressures; each try assigns it before use.
			double temp;
			try
			{
				temp = UnitTool.ToTemp(To);
				tempResult = temp.ToString("#,0.00");// to CU, DEFAULT: "#,0.00";
				dict2.Add("@Temp", tempResult);
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				temp = UnitTool.ToP(Po);
				string pressureResult = temp.ToString("#,0.00");// to CU, DEFAULT: "#,0.00";
				dict2.Add("@Pressure", pressureResult);
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			//Top Pipe Backpressure 
			try
			{
				temp = UnitTool.ToP(TopFlowBackP.SiVal);
				string canvas_BackPressure = temp.ToString("#,0.00");// to CU, DEFAULT: "#,0.00";
				dict2.Add("@TopFlowBackP", canvas_BackPressure);
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			//Bottom Backpressure
			try
			{
				temp = UnitTool.ToP(BottomFlowBackP.SiVal);
				string canvas_BottomBackPressure = temp.ToString("#,0.00");// to CU, DEFAULT: "#,0.00";
				dict2.Add("@BottomFlowBackP", canvas_BottomBackPressure);
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			//Set Pressure
			try
			{
				double setP = UnitTool.ToP(SetP.SiVal);
				dict2.Add("@SetP", StringHelper.ToRateString(setP));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				double time = UnitTool.ToTime(TimeOut);
				// TimeOut returns -1 for an empty time list. The conversion still runs, but
				// @TimeOut is added only for a real value.
				if (TimeOut != -1)
				{
					dict2.Add("@TimeOut", time.ToString("#,0.00"));
				}
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				double tout = UnitTool.ToTemp(TOut);
				dict2.Add("@TOut", tout.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				double pout = UnitTool.ToP(POut);
				dict2.Add("@POut", pout.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				double totalmassout = UnitTool.ToMass(TotalMassOut);
				dict2.Add("@TotalMassOut", totalmassout.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				double time = UnitTool.ToTime(FirstTime);
				dict2.Add("@FirstTime", time.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				double firstOutTemp = UnitTool.ToTemp(FirstOutT);
				dict2.Add("@FirstOutT", firstOutTemp.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				// Scaled by 1e6 before ToP, matching the PressList convention used elsewhere.
				double outpp = FirstOutP * 1000000;
				outpp = UnitTool.ToP(outpp);
				dict2.Add("@FirstOutP", outpp.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				firstLiqFlowRate = UnitTool.ToMassPerTime(FirstLiqFlowRate.SiVal);
				dict2.Add("@FirstLiqFlowRate", firstLiqFlowRate.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				firstVapFlowRate = UnitTool.ToMassPerTime(FirstVapFlowRate.SiVal);
				dict2.Add("@FirstVapFlowRate", firstVapFlowRate.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				// Bottom liquid flow comes from the list at firstFlowBotListArrayIndex, at the
				// shared firstIndex.
				firstBotFlowRate = UnitTool.ToMassPerTime(FirstLiqBotFlowRate.SiVal);
				dict2.Add("@FirstBotFlowRate", firstBotFlowRate.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}

			try
			{
				// Sums the already converted display values, so the total is in the same
				// mass-per-time unit as its parts.
				double firstReliefRate = firstLiqFlowRate + firstVapFlowRate + firstBotFlowRate;
				dict2.Add("@FirstReliefRate", firstReliefRate.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				double time = UnitTool.ToTime(Time);
				dict2.Add("@Time", time.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				double outT = UnitTool.ToTemp(OutT);
				dict2.Add("@OutT", outT.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				// Reads the pressure at maxIndex, not OutP. If maxIndex is -1 this throws and
				// @OutP is omitted.
				double outP = PressList[maxIndex] * 1000000;
				outP = UnitTool.ToP(outP);
				dict2.Add("@OutP", outP.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				double dictKey = UnitTool.ToMassPerTime(MaxLiqFlowRate.SiVal);
				dict2.Add("@MaxLiqFlowRate", dictKey.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				double dictKey = UnitTool.ToMassPerTime(MaxLiqBotFlowRate.SiVal);
				dict2.Add("@MaxBotFlowRate", dictKey.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				double dictKey = UnitTool.ToMassPerTime(MaxVapFlowRate.SiVal);
				dict2.Add("@MaxVapFlowRate", dictKey.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				double dictKey = UnitTool.ToMassPerTime(MaxReliefRate.SiVal);
				dict2.Add("@MaxReliefRate", dictKey.ToString("#,0.00"));
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				// MaxP is converted with ToPressureFromMPA rather than scaled by 1e6 and passed to
				// ToP as @OutP is.
				temp = UnitTool.ToPressureFromMPA(MaxP);
				string maxP = StringHelper.ToRateString(temp);
				dict2.Add("@MaxP", maxP);
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
			try
			{
				temp = UnitTool.ToTemp(MaxT);
				string vesselMaxTemperature = StringHelper.ToRateString(temp);
				dict2.Add("@MaxT", vesselMaxTemperature);
			}
			catch (Exception e)
			{
				string message = e.Message;
			}
		}

		/// <summary>
		/// Vapor mass fraction at sample i, vap / (liq + vap); for example liquid 3 and vapor 1
		/// give 0.25. A pipe outside 0–3 throws.
		/// </summary>
		public override double GetVaporQuality(int pipe, int i)
		{
			if (pipe == 0)
				return (VapFlowList[i]) / (LiqFlowList[i] + VapFlowList[i]);
			else if (pipe == 1)
				return (VapFlow2List[i]) / (LiqFlow2List[i] + VapFlow2List[i]);
			else if (pipe == 2)
				return (VapFlow3List[i]) / (LiqFlow3List[i] + VapFlow3List[i]);
			else if (pipe == 3)
				return (VapFlowBotList[i]) / (LiqFlowBotList[i] + VapFlowBotList[i]);
			else
				throw new ApplicationException(string.Format("Error From Dynamic2pObj.GetVaporQuality({0}, {1}) for <{2}>", pipe, i, this.Name));
		}
		/// <summary>
		/// Uses LiqFlowList's count as the reference. VapFlowList must match it; the other six
		/// lists are checked only when non-null. Any mismatch throws.
		/// </summary>
		protected override int GetFlowCount()
		{
			int count = LiqFlowList.Count;
			if (VapFlowList.Count != count ||
				((LiqFlow2List != null) && (LiqFlow2List.Count != count)) ||
				((VapFlow2List != null) && (VapFlow2List.Count != count)) ||
				((LiqFlow3List != null) && (LiqFlow3List.Count != count)) ||
				((VapFlow3List != null) && (VapFlow3List.Count != count)) ||
				((LiqFlowBotList != null) && (LiqFlowBotList.Count != count)) ||
				((VapFlowBotList != null) && (VapFlowBotList.Count != count)))
				throw new ApplicationException(
					string.Format("Flow data of model 'Vessels containing two-phases (dynamic)' of scenario {0} has inconsistent data!", Name));
			else
				return count;
		}

		public double InitialMass
		{
			get
			{
				// The key is this object's ToString plus a fixed suffix, and the default is NaN.
				// Formatting with "0.##" and parsing back rounds to two decimals, so 12.3456
				// becomes 12.35.
				string key1 = this.ToString() + ".scenario.m2p.i.Mass";
				return Convert.ToDouble(string.Format("{0:0.##}", db.GetVal(key1, double.NaN)));
			}
		}
		[ScFormat(NanMethod.ReturnZero)]
		public double TimeOut
		{
			get
			{
				// Returns the last TimeList entry. A null or empty list throws inside the try and
				// yields -1, which GetPageValues uses to skip @TimeOut.
				try
				{
					int count = TimeList.Count();
					timeOut = TimeList[count - 1];
					return timeOut;
				}
				catch
				{
					return -1;
				}
			}
		}
		[ScFormat(NanMethod.ReturnZero)]
		public double TOut
		{
			get
			{
				// No try here, so an empty TempList throws from this getter; the setter ignores
				// its value.
				int count = TempList.Count();
				tOut = TempList[count - 1];
				return tOut;
			}
			set { }
		}
		[ScFormat(NanMethod.ReturnZero)]
		public double POut
		{
			get
			{
				// Last pressure entry, scaled by 1e6 like the other PressList readings.
				int count = PressList.Count();
				pOut = PressList[count - 1];
				pOut = pOut * 1e6;
				return pOut;
			}
			set { }
		}
		public double VaporMassOut
		{
			get
			{
				// Read from db on every get, defaulting to NaN; the same holds for the three
				// getters below with their own key suffixes.
				string key1 = this.ToString() + ".scenario.catf2p.i.MT";
				return db.GetVal(key1, double.NaN);
			}
			set
			{
				vaporMassOut = value;
			}
		}
		public double LiqMassOut
		{
			get
			{
				string key1 = this.ToString() + ".scenario.catf2p.i.mT";
				return db.GetVal(key1, double.NaN);
			}
			set
			{
				liqMassOut = value;
			}
		}
		public double LiqVolOut
		{
			get
			{
				string key1 = this.ToString() + ".scenario.catf2p.i.Vl";
				return db.GetVal(key1, double.NaN);
			}
			set
			{
				liqVolOut = value;
			}
		}
		public double VapVolOut
		{
			get
			{
				string key1 = this.ToString() + ".scenario.catf2p.i.Vv";
				return db.GetVal(key1, double.NaN);
			}
			set
			{
				vapVolOut = value;
			}
		}
		/// <summary>
		/// List of the field mixture mass values.
		/// </summary>
		[ScAttribute("Mtot", true, true)]
		public List<double> MtotList { get; set; }

		public double TotalMassOut
		{
			get
			{
				// Last entry of the bound Mtot list; an empty list throws.
				int count = MtotList.Count();
				totalMassOut = MtotList[count - 1];
				return totalMassOut;
			}
			set { }
		}
		public double VolFullOfLiqOut
		{
			get
			{
				// Liquid share of total volume in percent, rounded to two decimals. Example: Vl 2
				// and Vv 6 give 2 * 100 / 8 = 25.
				volFullOfLiqOut = LiqVolOut * 100 / (LiqVolOut + VapVolOut);
				volFullOfLiqOut = Convert.ToDouble(string.Format("{0:0.##}", volFullOfLiqOut));
				return volFullOfLiqOut;
			}
			set
			{
				volFullOfLiqOut = value;
			}
		}

		[ScAttribute("s.Vl", true, true)]
		public double VolLiq { get; set; }

		[ScAttribute("s.Vv", true, true)]
		public double VolVap { get; set; }

		[ScFormat(NanMethod.ReturnZero)]
		public double VolumePercent
		{
			get
			{
				// Same percentage from the bound VolLiq and VolVap; when both are zero the
				// division gives NaN.
				return VolLiq * 100 / (VolLiq + VolVap);
			}
		}

		[ScAttribute("Dt", false, true)]
		public string TopFlowType { get; set; }

		[ScAttribute("Bt", false, true)]
		public string BottomFlowType { get; set; }

		[ScFormat("0.000", NanMethod.ReturnZero)]
		public override double Coeff
		{
			get
			{
				// Priority order: first a piping coefficient below 1 matching the top flow type.
				// Next, a PRV discharge coefficient chosen by flow type. Otherwise piping.Coeff.
				// Example: "vapor" with piping.Coeff 0.9 returns 0.9; with 1.0 and a PRV present
				// it returns KdGas.
				if (piping == null)
					return double.NaN;
				// Trimmed and lower-cased so values like " Vapor " still match the literals below.
				string tft = TopFlowType.Trim().ToLower();
				string bft = BottomFlowType.Trim().ToLower();
				if (tft == "vapor" && piping.Coeff < 1)
					return piping.Coeff;
				else if (tft == "two-phase" && piping.Coeff2p < 1)
					return piping.Coeff2p;
				else if (tft == "subcooled" || tft.Contains("sparged") || bft == "subcooled" || bft == "liquid")
				{
					if (piping.CoeffL < 1)
						return piping.CoeffL;
				}
				if (piping.PRV != null)
				{
					if (tft == "vapor")
						return piping.PRV.KdGas;
					else if (tft == "two-phase")
						return piping.PRV.Kd2p;
					else if (tft == "subcooled" || tft.Contains("sparged") || bft == "subcooled" || bft == "liquid")
						return piping.PRV.KdLiq;
					else if (tft == "bubbly" || tft == "churn turbulent")
					{
						// For bubbly or churn turbulent flow, the phases present at firstIndex in
						// the pipe-0 lists choose between Kd2p and KdGas; no phase falls through.
						if (firstIndex >= 0)
						{
							bool vap = VapFlowList[firstIndex] > 0;
							bool liq = LiqFlowList[firstIndex] > 0;
							if (vap && liq)
								return piping.PRV.Kd2p;
							else if (vap)
								return piping.PRV.KdGas;
							else if (liq)
								return piping.PRV.Kd2p;
						}
					}
				}
				// Reached when no rule returned, including any type without a PRV entry or
				// coefficient below 1.
				return piping.Coeff;
			}
			set { }
		}
		/// <summary>
		/// Array of the field liquid flow-rate lists for four pipes.
		/// </summary>
		List<double>[] LiqFlowListArray
		{
			get
			{
				// Position in the array equals the pipe number, with index 3 the bottom branch,
				// matching GetFlow and CheckForFlow.
				if (liqFlowListArray == null)
					liqFlowListArray = new List<double>[] { LiqFlowList, LiqFlow2List, LiqFlow3List, LiqFlowBotList };
				return liqFlowListArray;
			}
		}
		/// <summary>
		/// Array of the field vapor flow-rate lists for four pipes.
		/// </summary>
		List<double>[] VapFlowListArray
		{
			get
			{
				if (vapFlowListArray == null)
					vapFlowListArray = new List<double>[] { VapFlowList, VapFlow2List, VapFlow3List, VapFlowBotList };
				return vapFlowListArray;
			}
		}

		#endregion

		#region Flow rate data lists
		/// <summary>
		/// List of the field forward flow liquid values.
		/// </summary>
		[ScAttribute("FlowL", true, true)]
		public List<double> LiqFlowList { get; set; }

		/// <summary>
		/// List of the field forward flow vapor values.
		/// </summary>
		[ScAttribute("FlowG", true, true)]
		public List<double> VapFlowList { get; set; }

		/// <summary>
		/// List of the field forward flow vapor values for relief branch 2.
		/// </summary>
		[ScAttribute("2.FlowL", true, true)]
		public List<double> LiqFlow2List { get; set; }

		/// <summary>
		/// List of the field forward flow vapor values for relief branch 2.
		/// </summary>
		[ScAttribute("2.FlowG", true, true)]
		public List<double> VapFlow2List { get; set; }

		/// <summary>
		/// List of the field forward flow vapor values for relief branch 3.
		/// </summary>
		[ScAttribute("3.FlowL", true, true)]
		public List<double> LiqFlow3List { get; set; }

		/// <summary>
		/// List of the field forward flow vapor values for relief branch 3.
		/// </summary>
		[ScAttribute("3.FlowG", true, true)]
		public List<double> VapFlow3List { get; set; }

		/// <summary>
		/// List of the field forward flow vapor values for relief branch bot.
		/// </summary>
		[ScAttribute("bot.FlowL", true, true)]
		public List<double> LiqFlowBotList { get; set; }

		/// <summary>
		/// List of the field forward flow vapor values for relief branch bot.
		/// </summary>
		[ScAttribute("bot.FlowG", true, true)]
		public List<double> VapFlowBotList { get; set; }

		/// <summary>
		/// List of the field mass flows.
		/// </summary>
		[ScAttribute("FlowT", true, true)]
		public List<double> TotalFlowList { get; set; }

		#endregion

		[ScAttribute("To", false, true, IsOutput = true)]
		public double To
		{
			get { return to; }
			set { to = value; }
		}

		[ScAttribute("Po", false, true)]
		public double Po
		{
			get { return po; }
			set { po = value; }
		}

		[ScFormat(NanMethod.ReturnZero)]
		public override DivQuantity ReliefRate
		{
			get
			{
				if (reliefRate == null)
				{
					// Uses total flow at the maximum-pressure sample when positive, otherwise the
					// first-flow sample; a firstIndex of -1 is replaced by 0.
					if (TotalFlowList[maxPIndex] > 0)
						reliefRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, TotalFlowList[maxPIndex]);
					else
					{
						if (firstIndex == -1)
							firstIndex = 0;
						reliefRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, TotalFlowList[firstIndex]);
					}
				}
				return reliefRate;
			}
			set
			{
			}
		}
		[ScFormat(NanMethod.ReturnZero)]
		public DivQuantity FirstLiqFlowRate
		{
			get
			{
				// Needs CheckForFlow to have set firstFlowListArrayIndex and firstIndex; with
				// firstIndex -1 the indexer throws, which GetPageValues catches.
				double val = LiqFlowListArray[firstFlowListArrayIndex][firstIndex];
				return new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, val);
			}
		}
		/// <summary>
		/// 增加了bot情况下去要FirstLiqFlowRateBot
		/// </summary>
		[ScFormat(NanMethod.ReturnZero)]
		public DivQuantity FirstLiqBotFlowRate
		{
			get
			{
				// Uses firstFlowBotListArrayIndex rather than the first flowing pipe, so it can
				// read a different list than FirstLiqFlowRate.
				double val = LiqFlowListArray[firstFlowBotListArrayIndex][firstIndex];
				return new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, val);
				
			}
		}
		[ScFormat(NanMethod.ReturnZero)]
		public DivQuantity FirstVapFlowRate
		{
			get
			{
				double val = VapFlowListArray[firstFlowListArrayIndex][firstIndex];

				return new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, val);
			}
		}
		[ScFormat(NanMethod.ReturnZero)]
		public DivQuantity FirstReliefRate
		{
			get
			{
				double val = TotalFlowList[firstIndex];

				return new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, val);
			}
		}
		[ScFormat(NanMethod.ReturnZero)]
		public DivQuantity MaxLiqFlowRate
		{
			get
			{
				// The maximum values read the first flowing pipe's lists at maxIndex, as set by
				// CheckForFlow.
				double val = LiqFlowListArray[firstFlowListArrayIndex][maxIndex];
				return new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, val);
			}
		}

		[ScFormat(NanMethod.ReturnZero)]
		public DivQuantity MaxLiqBotFlowRate
		{
			get
			{
				double val = LiqFlowListArray[firstFlowBotListArrayIndex][maxIndex];
				return new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, val);
			}
		}

		[ScFormat(NanMethod.ReturnZero)]
		public DivQuantity MaxVapFlowRate
		{
			get
			{
				double val = VapFlowListArray[firstFlowListArrayIndex][maxIndex];
				return new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, val);
			}
		}
		[ScFormat(NanMethod.ReturnZero)]
		public DivQuantity MaxReliefRate
		{
			get
			{
				double val = TotalFlowList[maxIndex];
				return new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, val);
			}
		}

		public bool CheckForFlow()
		{
			// maxPIndex is the first position holding the highest pressure; for example [0.2, 0.5,
			// 0.5] gives 1. It is -1 when there is no data.
			if (PressList == null || PressList.Count == 0)
				maxPIndex = -1;
			else
			{
				maxPIndex = 0;
				if (PressList != null)
				{
					double maxp = PressList.Max();
					maxPIndex = PressList.IndexOf(maxp);
				}
			}
			// Stops at the first pipe with flow. If none has flow, firstIndex keeps pipe 3's value
			// and firstFlowListArrayIndex is left unchanged.
			for (int pipe = 0; pipe < 4; pipe++)
			{
				firstIndex = FirstFlowIndices[pipe];
				if (firstIndex >= 0)
				{
					firstFlowListArrayIndex = pipe;
					break;
				}
			}
			hasFlow = firstIndex >= 0;
			SetMaxFlowIndex();
			// maxIndex is then overwritten with maxPIndex and clamped to the last pressure entry.
			maxIndex = maxPIndex;
			if (PressList != null && maxIndex > PressList.Count - 1)
				maxIndex = PressList.Count - 1;
			// If flow at maxIndex is exactly zero, the next sample is tried; GetFlow returns -1
			// when that is out of range.
			double total = GetFlow(firstFlowListArrayIndex, maxIndex);
			if (total == 0)
				total = GetFlow(firstFlowListArrayIndex, maxIndex + 1);

			// Example: firstIndex 3, maxIndex 7 and total 12.5 give true; maxIndex equal to 3
			// gives false.
			showMax = maxIndex >= 0 && maxIndex != firstIndex && total > 0;

			return showMax;
		}
		public override void AddFlowRateToDict(int pipe, Dictionary<string, string> dict)
		{
			// This local shadows the field, so each pipe uses its own first-flow index; any pipe
			// other than 0–2 uses the bottom lists.
			int firstIndex = FirstFlowIndices[pipe];
			List<double> liqFlowRate;
			List<double> vapFlowRate;
			if (pipe == 0)
			{
				liqFlowRate = LiqFlowList;
				vapFlowRate = VapFlowList;
			}
			else if (pipe == 1)
			{
				liqFlowRate = LiqFlow2List;
				vapFlowRate = VapFlow2List;
			}
			else if (pipe == 2)
			{
				liqFlowRate = LiqFlow3List;
				vapFlowRate = VapFlow3List;
			}
			else
			{
				liqFlowRate = LiqFlowBotList;
				vapFlowRate = VapFlowBotList;
			}
			double firstLiqFlowRate = 0.0;
			// A failed read, such as index -1 or a null list, yields 0.00 instead of leaving the
			// key out as GetPageValues does.
			try
			{
				firstLiqFlowRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, liqFlowRate[firstIndex]).SiVal;
			}
			catch
			{
				firstLiqFlowRate = 0.0;
			}
			firstLiqFlowRate = UnitTool.ToMassPerTime(firstLiqFlowRate);
			dict.Add("@FirstLiqFlowRate", firstLiqFlowRate.ToString("#,0.00"));

			double firstVapFlowRate = 0.0;
			try
			{
				firstVapFlowRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, vapFlowRate[firstIndex]).SiVal;
			}
			catch
			{
				firstVapFlowRate = 0.0;
			}
			firstVapFlowRate = UnitTool.ToMassPerTime(firstVapFlowRate);
			dict.Add("@FirstVapFlowRate", firstVapFlowRate.ToString("#,0.00"));

			// added for bottom flow
			double firstBotFlowRate = 0.0;
			try
			{
				// Read at this pipe's first index. For pipe 3 it is the same value as the liquid
				// rate, so the relief sum below leaves it out to avoid counting it twice. Example:
				// pipe 3 with liquid 4 and vapor 1 gives 5.00, not 9.00.
				firstBotFlowRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, LiqFlowBotList[firstIndex]).SiVal;
			}
			catch
			{
				firstBotFlowRate = 0.0;
			}
			firstBotFlowRate = UnitTool.ToMassPerTime(firstBotFlowRate);
			dict.Add("@FirstBotFlowRate", firstBotFlowRate.ToString("#,0.00"));

			dict.Add("@FirstReliefRate", (firstLiqFlowRate + firstVapFlowRate + (pipe == 3 ? 0.0 : firstBotFlowRate)).ToString("#,0.00"));

			// The maximum rates use the shared maxIndex and first flowing pipe, not the pipe
			// argument, so every pipe's row shows the same maximum values.
			DivQuantity maxLiqFlowRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, LiqFlowListArray[firstFlowListArrayIndex][maxIndex]);
			double val = UnitTool.ToMassPerTime(maxLiqFlowRate.SiVal);
			dict.Add("@MaxLiqFlowRate", val.ToString("#,0.00"));

			DivQuantity maxVapFlowRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, VapFlowListArray[firstFlowListArrayIndex][maxIndex]);
			val = UnitTool.ToMassPerTime(maxVapFlowRate.SiVal);
			dict.Add("@MaxVapFlowRate", val.ToString("#,0.00"));

			DivQuantity maxReliefRate = new DivQuantity(UnitConverter.MASS, UnitConverter.TIME, TotalFlowList[maxIndex]);
			val = UnitTool.ToMassPerTime(maxReliefRate.SiVal);
			dict.Add("@MaxReliefRate", val.ToString("#,0.00"));
			// The capacity object fills a separate dictionary. Three of its keys are copied under
			// "Cap" names, and a missing key throws KeyNotFoundException.
			if (CapasityObject != null)
			{
				Dictionary<string, string> dictCap = new Dictionary<string, string>();
				CapasityObject.AddFlowRateToDict(pipe, dictCap);

				dict.Add("@FirstLiqFlowRateCap", dictCap["@FirstLiqFlowRate"]);
				dict.Add("@FirstVapFlowRateCap", dictCap["@FirstVapFlowRate"]);
				dict.Add("@FirstReliefRateCap", dictCap["@FirstReliefRate"]);
			}
		}
	}
}

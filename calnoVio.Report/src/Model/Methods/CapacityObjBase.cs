/*
 * Reads one relief-capacity model's stored results from the database and turns them into values
 * and document sections for the report. The constructor records the piping, the scenario and two
 * device flags, then calls Read; AfterRead pulls the lift factors, percent drops and plot series,
 * and derives inlet pressure, exit back pressure and minimum temperature. Subclasses call
 * WireCapacitySectionCommon to trim the capacity table template and get its title and area
 * placeholders. WireStabilitySection separately builds a colour-coded stability table from the
 * open and close dynamic result lists. Values read in AfterRead feed the later wiring calls, so
 * reading must come first.
 */
#region

using System;
using System.Collections.Generic;

using calnoVio.DBObj;
using calnoVio.Report.Common;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using Constants = calnoVio.Report.Common.Constants;
using Global = Helpers.Global;
using StringHelper = calnoVio.Report.Tools.StringHelper;
using System.Linq;
using System.Windows;
using System.Windows.Documents;

using calnoVio.ioUnit;

#endregion

namespace calnoVio.Report.Model.Methods
{
	/// <summary>
	/// Abstract base for capacity report objects; subclasses supply the document name, liquid and
	/// vapour flags and the section wiring.
	/// </summary>
	public abstract class CapacityObjBase : ReadonlyObject, ICapacityObj
	{
		protected Piping piping;
		protected CapacityScenario capSc;
		/// <summary>
		/// True when the piping has an inlet rupture device but no PRV; it decides the result
		/// index, which rows are dropped and whether inlet drops are summed.
		/// </summary>
		private bool isStandaloneRD;
		/// <summary>
		/// True only when the scenario's relief device is a PRV flagged as a low-pressure vent.
		/// </summary>
		private bool isLowPressureVent;

		public bool HasStabilitySection { get; private set; }

		public CapacityObjBase(string name, Piping piping, CapacityScenario capSc)
			: base(name, false)
		{
			this.piping = piping;
			this.capSc = capSc;
			// Both flags are computed before Read so that the piping state they depend on is
			// already captured.
			isStandaloneRD = piping.InletRD != null && piping.PRV == null;
			PRV prv = capSc.ReliefDevice as PRV;
			isLowPressureVent = prv != null && prv.IsLowPressureVent;
			// Called last, after all fields are assigned, so anything run during the read can use
			// piping, capSc and both flags.
			this.Read();
		}

      public override void AfterRead()
        {
            // The stability flag defaults to false when the key is absent.
            HasStabilitySection = db.GetBool(
                $"{Name}.{Key}.i.iStab", false);

            // Results are read only for piping with a relief device that is not an open pipe;
            // otherwise the else branch blanks the outputs.
            if (piping.ReliefDevice != null 
                && piping.IsOpenPipe == false)
            {
                string key = $"{Name}.{Key}.o.{piping.ReliefDevice.Name}.prv.LiftKb";
                // NaN is the default for a missing key, so NaN here means no stored lift factor
                // and the text becomes "N/A".
                double kbVal = db.GetVal(key, double.NaN);
                if (double.IsNaN(kbVal))
                {
                    Kb = "N/A";
                }
                else
                {
                    Kb = kbVal.ToString("0.00");
                }
                key = $"{Name}.{Key}.o.{piping.ReliefDevice.Name}.prv.Lift";
                double kpVal = db.GetVal(key, double.NaN);
                if (double.IsNaN(kpVal))
                {
                    Kp = "N/A";
                }
                else
                {
                    Kp = kpVal.ToString("0.00");
                }
                // Selects which device's result key to read: 1 for a standalone rupture device or
                // when there is no inlet rupture device, 2 when an inlet rupture device sits ahead
                // of a PRV.
                var rdIdx = isStandaloneRD ? 1 : piping.InletRD == null ? 1 : 2;
                key = $"{Name}.{Key}.o.p.dp{rdIdx}rd_ir";
                PercentPDrop = db.GetVal(key, double.NaN);
                key = $"{Name}.{Key}.o.p.bp{rdIdx}rd";
                PercentBackP = db.GetVal(key, double.NaN);

                // Inlet drops are summed only for a PRV path that is neither a low-pressure vent
                // nor an open pipe.
                if (!isStandaloneRD && !isLowPressureVent && !capSc.Piping.IsOpenPipe)
                    CalcSumOfInletPDrop();

                if (isStandaloneRD)
                {
                    key = $"{Name}.{Key}.o.p.dp{rdIdx}rd"; // force actual dP
                    if (db.HasLongEntry(key))
                    {
                        // The long entry holds several values; element 1 is used here as the
                        // pressure drop.
                        double dpV = ((VarData)db.GetLongData(key)[1]).Val;
                        PAtDeviceInlet = UnitTool.ToP(dpV);
                    }
                }

                SetPlotData();
            }
            else
            {
                // With no device or an open pipe, the text fields are blank rather than "N/A", and
                // the numeric results become NaN.
                Kb = "";
                Kp = "";
                PercentBackP = double.NaN;
                SumOfInletPDrop = double.NaN;
                MinT = double.NaN;
            }
            
        }

        /// <summary>
        /// Sums the irreversible drops of every segment before the primary device. For example,
        /// PrimaryDeviceIndex 2 with drops [1.5, 0.5, 3] gives 2.0 from the first two entries,
        /// which is then converted to an absolute pressure.
        /// </summary>
        private void CalcSumOfInletPDrop()
        {
            double sum = 0;
			// The index must not exceed the list length or the loop would read past the end; when
			// the data is missing, the error is only logged and SumOfInletPDrop keeps its previous
			// value.
			if (IrreversibledP != null && piping.PrimaryDeviceIndex <= IrreversibledP.Count)
			{
				for (int i = 0; i < piping.PrimaryDeviceIndex; i++)
				{
					sum += IrreversibledP[i];
				}
				SumOfInletPDrop = UnitTool.ToAbsoluteP(sum);
			}
			else
				Global.writeLog($"Error in Irreversible total pressure drop. ");
		}

		/// <summary>
		/// Walks the pressure and temperature plot points from the primary device onward. The first
		/// point in the device segment gives the inlet pressure, the first point past it gives the
		/// exit back pressure, and the lowest temperature among these points gives MinT.
		/// </summary>
		private void SetPlotData()
		{
            // Without an outlet there are no downstream points, so MinT is set to NaN.
            if (!piping.HasOutLet)
            {
                MinT = double.NaN;
                return;
            }

            if (PsegPlot == null || PPlot == null)
                return;

			// The three series are read point by point with one index, so they must be the same
			// length.
			if(PsegPlot.Count!=TPlot.Count || PsegPlot.Count!=PPlot.Count)
			{
				throw new ApplicationException($"Invalid PLOT data for {Name}!");
			}
			double minT = double.MaxValue;
			bool inDevice = false;
			bool initExitBackP = false;
			for (int i = 0; i < PsegPlot.Count; i++)
			{
				int seg = PsegPlot[i];
				// Points before the primary device are skipped. For example, with index 1,
				// segments [0,1,1,2] and temperatures [300,290,285,280], the inlet pressure comes
				// from point 1, the exit pressure from point 3, and MinT is 280.
				if (seg >= piping.PrimaryDeviceIndex)
				{
					if (seg == piping.PrimaryDeviceIndex && !inDevice)
					{
						// at the inlet of device
						PAtDeviceInlet = UnitTool.ToP(PPlot[i]);
						inDevice = true;
					}
					if (seg > piping.PrimaryDeviceIndex && !initExitBackP)
					{
						// at the outlet of device
						ExitBackP = UnitTool.ToP(PPlot[i]);
						initExitBackP = true;
					}
					var t = TPlot[i];
					if (t < minT)
					{
						minT = t;
					}
				}
			}
			// When no point lies past the device, the stored back pressure is used instead.
			if (!initExitBackP)
				ExitBackP = BackP.Val;
			// No point reached the device, so MinT is left empty.
			if (minT == double.MaxValue)
			{
                MinT = double.NaN;
                return;
			}
            if (!double.IsNaN(minT))
            {
                MinT = UnitTool.ToTemp(minT);
            }
		}

		#region ths database columns

		/// <summary>
		/// Columns below are bound by attribute; the UnitType numbers match the ones used with
		/// UnitTool elsewhere in this class.
		/// </summary>
		[ScQuantity("T", false, UnitType = 9)]
		public Quantity ReliefT { get; set; }

		[ScQuantity("P", false, UnitType = 8)]
		public Quantity ReliefP { get; set; }

		[ScQuantity("Pa", false, UnitType = 8)]
		public Quantity BackP { get; set; }

		/// <summary>
		/// Formatted lift factor text: a two-decimal number, "N/A" or blank, set only in AfterRead.
		/// </summary>
		public string Kb { get; set; }

		public string Kp { get; set; }

		[ScBool("iSet", false)]
		public bool UseActualSetPoint { get; set; }

		/// <summary>
		/// Wording for the report that depends on whether the actual or effective set point was
		/// used.
		/// </summary>
		[ScFormat(NanMethod.Empty)]
		public string ActualMsg
		{
			get
			{
				if (UseActualSetPoint)
					return "actual";
				return "effective";
			}
		}

		[ScFormat(NanMethod.ReturnZero)]
		public double PercentPDrop { get; private set; }

		[ScFormat(NanMethod.ReturnZero)]
		public double PercentBackP { get; private set; }

		[ScQuantity("p.T", true, UnitType = 9, Format = "#,0.00")]
		public Quantity ExitT { get; set; }

		[ScQuantity("p.P", true, UnitType = 8, Format = "#,0.00")]
		public Quantity ExitP
		{
			get { return exitP; }
			set { exitP = value; }
		}

		[ScDivQuantity("p.M", true, UnitType1 = 6, UnitType2 = 10, Format = "#,0.00")]
		public DivQuantity ReliefRate { get; set; }

		[ScDivQuantity("p.M", true, UnitType1 = 6, UnitType2 = 10)]
		public DivQuantity DeviceCapacity { get; set; }

		/// <summary>
		/// Segment number of each plot point; it must line up index for index with TPlot and PPlot.
		/// </summary>
		[Sc("SegLoc", true, true)]
		public List<int> PsegPlot { get; set; }

		[Sc("T", true, true)]
		public List<double> TPlot { get; set; }

		[Sc("P", true, true)]
		public List<double> PPlot { get; set; }

		/// <summary>
		/// Irreversible pressure drop per segment, summed up to the primary device by
		/// CalcSumOfInletPDrop.
		/// </summary>
		[Sc("IrrevdP", true, true)]
		public List<double> IrreversibledP { get; set; }

		[ScFormat("#,0.00", NanMethod.Empty)]
		public double ExitBackP { get; private set; }

		[ScFormat("0.00", NanMethod.Empty)]
		public double MinT { get; private set; }

		[ScFormat("#,0.00", NanMethod.Empty)]
		public double PAtDeviceInlet { get; private set; }

		[ScFormat("#,0.00", NanMethod.Empty)]
		public double SumOfInletPDrop { get; private set; }

		#endregion


		#region private variables

		private Quantity exitP;

		private const string modelUnitSystem = "flow";
		/// <summary>
		/// Always returns the constant unit-system name.
		/// </summary>
		public string theUnitSystem()
		{
			return modelUnitSystem;
		}

		/// <summary>
		/// Cache for OutletT; null means not yet computed, while an empty string is a computed "no
		/// value".
		/// </summary>
		private string outletT;

		public abstract string GetDocName();

		public abstract bool HasLiq { get; }

		public abstract bool HasVap { get; }

		/// <summary>
		/// Computed once on first access and cached for later calls.
		/// </summary>
		public string OutletT
		{
			get
			{
				if (outletT == null)
				{
					int primIdx = piping.PrimaryDeviceIndex;
					// An index of -1 means there is no primary device, so the outlet temperature
					// is empty.
					if (primIdx == -1)
						outletT = "";
					else
					{
						if (piping.HasOutLet)
						{
							// shift one
							string key = $"{Name}.{Key}.o.in.{primIdx + 1}";
							// The first value of the segment after the primary device is taken as
							// the outlet temperature.
							double val = ((VarData) db.GetLongData(key)[0]).Val;
							outletT = UnitTool.ToTemp(val).ToString("#,0.00");
						}
						else
						{
							// subcooled, choked, at inlet
							string key = $"{Name}.{Key}.o.T";
							var data = db.GetList(key);
							if (data == null || data.Count == 0)
								outletT = "";
							else
							{
								// The last entry of the temperature list is used.
								outletT = UnitTool.ToTemp(data.Last()).ToString("#,0.00");
							}
						}
					}
				}
				return outletT;
			}
		}

		private string exitTemperature;

		/// <summary>
		/// Prefers the bound ExitT quantity and, without it, reads the last temperature of the
		/// final piping element; only the fallback result is cached.
		/// </summary>
		public string ExitTemperature
		{
			get
			{
				if (exitTemperature == null)
				{
					if (ExitT != null)
						return ExitT.Val.ToString("#,0.00");
					else
					{
						int lastIdx = piping.PipingElmList.Count - 1;
						// An empty element list gives an empty string.
						if (lastIdx == -1)
							exitTemperature = "";
						else
						{
							if (piping.HasOutLet)
							{
								string key = $"{Name}.{Key}.o.{lastIdx}.T";
								if (db.TryGetArray(key, out ArrayData data))
								{
									// The last value of the array is the temperature at the end of
									// the last element.
									double val = data.DataList[data.DataList.Count - 1];
									exitTemperature = UnitTool.ToTemp(val).ToString("#,0.00");
								}
								else
									exitTemperature = "";
							}
							else
							{
								// subcooled, choked, at inlet
								string key = $"{Name}.{Key}.o.T";
								var data = db.GetList(key);
								if (data == null || data.Count == 0)
									exitTemperature = "";
								else
								{
									exitTemperature = UnitTool.ToTemp(data.Last())
												  .ToString("#,0.00");
								}
							}
						}
					}
				}

				return exitTemperature;
			}
		}

		#endregion


		public abstract void WireCapacitySection(Section sec, CapacityScenario capSc);


		/// <summary>
		/// Hands this object to the section for binding.
		/// </summary>
		public void WireSection(Section section)
		{
			section.WireObject(this);
		}

		/// <summary>
		/// The stability flag is checked first, so stability titles never carry the spare suffix.
		/// </summary>
		public string GetCommentsSectionTitle(CapacityScenario capSc)
		{
			if(capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability))
				return $"RELIEF STABILITY COMMENTS - {capSc.Piping.Name}";
			if (capSc.Piping.IsSpare)
			{
				return $"RELIEF CAPACITY COMMENTS - {capSc.Piping.Name}[SPARE]";
			}
			return $"RELIEF CAPACITY COMMENTS - {capSc.Piping.Name}";
		}

		/// <summary>
		/// Picks STABILITY or CAPACITY, then adds "(SUPPORT)" when the Support flag is set; the
		/// spare suffix is added only within the Support branch.
		/// </summary>
		public string GetDataSectionTitle(CapacityScenario capSc)
		{
			var op = capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability) ? "STABILITY" : "CAPACITY";
			string title;
			if (!capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
			{
				title = $"RELIEF {op} - {capSc.Piping.Name}";
			}
			else
			{
				if (capSc.Piping.IsSpare)
				{
					return $"RELIEF {op} (SUPPORT) - {capSc.Piping.Name}[SPARE]";
				}
				title = $"RELIEF {op} (SUPPORT) - {capSc.Piping.Name}";
			}
			return title;
		}

		/// <summary>
		/// Trims the first table of the capacity section for the piping type, colours the
		/// pressure-drop and back-pressure runs, and returns the title and area placeholder values.
		/// The branches are tested in order, so an open pipe takes precedence over the other two
		/// cases.
		/// </summary>
		protected Dictionary<string,string> WireCapacitySectionCommon(Section sec, CapacityScenario capSc)
		{
			// The first block of the section must be a Table; the template is expected to provide
			// one.
			Table sampleTbl = sec.Blocks.FirstBlock as Table;
			bool needProcessCommonSection = true;
			if (capSc.Piping.IsOpenPipe)
			{
				sampleTbl.RemoveTrgByName("trg_flexible");
				sampleTbl.RemoveTrgByName("trg_flexible2");
				// Open pipes, standalone rupture devices and low-pressure vents all skip the pdrop
				// and backp run handling below.
				needProcessCommonSection = false;
			}
			else if (isStandaloneRD)
			{
				sampleTbl.RemoveTrgByName("trg_flexible2");
				needProcessCommonSection = false;
				var tg = sampleTbl.FindName("trg_flexible") as TableRowGroup;
				tg.Rows.RemoveAt(4);
				tg.Rows.RemoveAt(3);
				tg.Rows.RemoveAt(1);
				tg.Rows.RemoveAt(0);
			}
			else if (isLowPressureVent)
			{
				sampleTbl.RemoveTrgByName("trg_flexible2");
				needProcessCommonSection = false;
				var tg = sampleTbl.FindName("trg_flexible") as TableRowGroup;
				tg.Rows.RemoveAt(3);
				tg.Rows.RemoveAt(1);
				tg.Rows.RemoveAt(0);
			}

			var op = capSc.ModelProperty.HasFlag(ModelPropertyEnum.Stability) ? "STABILITY" : "CAPACITY";
			Dictionary<string, string> dict;
			// Without a relief device, only an open pipe has an area to show, given to three
			// decimals; otherwise the area is blank.
			if (capSc.ReliefDevice == null)
			{
				string area = capSc.Piping.IsOpenPipe ? capSc.Piping.MinArea.ToString("#,0.000") : "";
				dict = new Dictionary<string, string>
				{
					{ "@Title", $"RELIEF {op} - {capSc.Piping.Name}" },
					{ "@DeviceArea", area }
				};
			}
			else
			{
				string title;
				if (!capSc.ModelProperty.HasFlag(ModelPropertyEnum.Support))
				{ 
					if (capSc.Piping.IsSpare)
					{
						string name = $"{capSc.Piping.Name}[SPARE]";
						title = $"RELIEF {op} - {name}";
					}
					else
					{
						title = $"RELIEF {op} - {capSc.Piping.Name}";
					}
				}
				else
				{
					if (capSc.Piping.IsSpare)
					{
						string name = $"{capSc.Piping.Name}[SPARE]";
						title = $"RELIEF {op} (SUPPORT)- {name}";
					}
					else
					{
						title = $"RELIEF {op} (SUPPORT) - {capSc.Piping.Name}";
					}
				}
				string area;
				// A PRV on piping set to use a derated area shows its design area; every other
				// device shows its flow area.
				if (capSc.Piping != null && capSc.Piping.UseDeratedArea && capSc.ReliefDevice is PRV)
				{
					area = (((PRV)capSc.ReliefDevice).DesignArea.SiVal).ToArea().ToAreaString();
				}
				else
				{
					area = ((capSc.ReliefDevice.FlowArea.SiVal)).ToArea().ToAreaString();
				}

				dict = new Dictionary<string, string>
				{
					{ "@Title", title },
					{ "@DeviceArea", area}
				};
			}

            if (needProcessCommonSection)
            {
                var tr_pdrop = sec.FindName("run_pdrop") as Run;
                // The template must contain run_pdrop when the common section is processed;
                // otherwise an exception is thrown.
                if (tr_pdrop == null) throw new ApplicationException("Cannot find run_pdrop in document!");

                // A NaN percentage leaves the template's run text unchanged.
                if (!double.IsNaN(PercentPDrop))
                {
                    // Values above the scenario's limit are marked red, along with the optional
                    // second run if the template has one.
                    if (PercentPDrop > capSc.IPLLimit)
                    {
                        tr_pdrop.TurnRed();
                        var tr2_pdrop = sec.FindName("run_pdrop_2") as Run;
                        if (tr2_pdrop != null) tr2_pdrop.TurnRed();
                    }
                    tr_pdrop.Text = NumberHelper.GetInletPStr(PercentPDrop);
                }

                var tr_backp = sec.FindName("run_backp") as Run;
                if (tr_backp == null) throw new ApplicationException("Cannot find run_backp in document!");

                if (!double.IsNaN(PercentBackP))
                {
                    if (PercentBackP > capSc.BackPLimit)
                    {
                        tr_backp.TurnRed();
                        var tr2_backp = sec.FindName("run_backp_2") as Run;
                        if (tr2_backp != null) tr2_backp.TurnRed();
                    }
                    tr_backp.Text = NumberHelper.GetBackPStr(PercentBackP);
                }
            }

			return dict;
		}

		/// <summary>
		/// Always returns true, whatever the model property.
		/// </summary>
		public bool ShouldGetStreamSection(ModelPropertyEnum prop)
		{
			return true;
		}

		/// <summary>
		/// Builds the stability table from the stored open and close result lists, or returns null
		/// if either is missing or too short. Values are converted to display units in place,
		/// formatted into placeholders and compared against the T1 and pressure thresholds to
		/// colour rows.
		/// </summary>
		public Section WireStabilitySection()
		{
			Section sec = null;
			var allResults = db.GetList($"{Name}.{Key}.o.dyn.open");
			var allResults2 = db.GetList($"{Name}.{Key}.o.dyn.close");
			if (allResults != null && allResults2 != null)
			{
				// Lists with fewer than 18 entries are treated as old data; the message is logged
				// and null is returned.
				if (allResults.Count < 18)
				{
					Global.writeLog($"The {Constants.GetMethodName(Name, Key.Substring(Key.IndexOf('.') + 1))}" +
									$" model of {Name} has old stability analysis data, please use version 7.25 or later to run it again");
				}
				else
				{
					// Each value is converted in place before formatting, so the threshold tests
					// below compare converted values.
					allResults[(int)StabilityDataIdx.P0] = UnitTool.ToP(allResults[(int)StabilityDataIdx.P0]);
					allResults[(int)StabilityDataIdx.Pressure] =
						UnitTool.ToAbsoluteP(allResults[(int)StabilityDataIdx.Pressure]);
					allResults[(int)StabilityDataIdx.Pmax] =
						UnitTool.ToAbsoluteP(allResults[(int)StabilityDataIdx.Pmax]);
					allResults[(int)StabilityDataIdx.PressureUpstream] =
						UnitTool.ToAbsoluteP(allResults[(int)StabilityDataIdx.PressureUpstream]);
					allResults[(int)StabilityDataIdx.PressureDownstream] =
						UnitTool.ToAbsoluteP(allResults[(int)StabilityDataIdx.PressureDownstream]);
					allResults[(int)StabilityDataIdx.BackPressure] =
						UnitTool.ToAbsoluteP(allResults[(int)StabilityDataIdx.BackPressure]);
					allResults[(int)StabilityDataIdx.SetPoint] = UnitTool.ToP(allResults[(int)StabilityDataIdx.SetPoint]);
					allResults[(int)StabilityDataIdx.T1] = UnitTool.ToLen(allResults[(int)StabilityDataIdx.T1]);
					allResults[(int)StabilityDataIdx.AvgWavLength] = UnitTool.ToLen(allResults[(int)StabilityDataIdx.AvgWavLength]);
					allResults[(int)StabilityDataIdx.AcousticVel] =
						UnitTool.ToVelocity(allResults[(int)StabilityDataIdx.AcousticVel]);
					allResults[(int)StabilityDataIdx.Density] =
						UnitTool.ToDensityMass(allResults[(int)StabilityDataIdx.Density]);
					allResults[(int)StabilityDataIdx.deltaP] =
						UnitTool.ToAbsoluteP(allResults[(int)StabilityDataIdx.deltaP]);

					allResults2[(int)StabilityDataIdx.P0] = UnitTool.ToP(allResults2[(int)StabilityDataIdx.P0]);
					allResults2[(int)StabilityDataIdx.Pressure] =
						UnitTool.ToAbsoluteP(allResults2[(int)StabilityDataIdx.Pressure]);
					allResults2[(int)StabilityDataIdx.Pmax] =
						UnitTool.ToAbsoluteP(allResults2[(int)StabilityDataIdx.Pmax]);
					allResults2[(int)StabilityDataIdx.PressureUpstream] =
						UnitTool.ToAbsoluteP(allResults2[(int)StabilityDataIdx.PressureUpstream]);
					allResults2[(int)StabilityDataIdx.PressureDownstream] =
						UnitTool.ToAbsoluteP(allResults2[(int)StabilityDataIdx.PressureDownstream]);
					allResults2[(int)StabilityDataIdx.BackPressure] =
						UnitTool.ToAbsoluteP(allResults2[(int)StabilityDataIdx.BackPressure]);
					allResults2[(int)StabilityDataIdx.SetPoint] = UnitTool.ToP(allResults2[(int)StabilityDataIdx.SetPoint]);
					allResults2[(int)StabilityDataIdx.T1] = UnitTool.ToLen(allResults2[(int)StabilityDataIdx.T1]);
					allResults2[(int)StabilityDataIdx.AvgWavLength] = UnitTool.ToLen(allResults2[(int)StabilityDataIdx.AvgWavLength]);
					allResults2[(int)StabilityDataIdx.AcousticVel] =
						UnitTool.ToVelocity(allResults2[(int)StabilityDataIdx.AcousticVel]);
					allResults2[(int)StabilityDataIdx.Density] =
						UnitTool.ToDensityMass(allResults2[(int)StabilityDataIdx.Density]);
					allResults2[(int)StabilityDataIdx.deltaP] =
						UnitTool.ToAbsoluteP(allResults2[(int)StabilityDataIdx.deltaP]);

					Dictionary<string, string> dt = new Dictionary<string, string>();
					// Adds one open and one close placeholder for each index from P0 through
					// deltaP, each with three decimals.
					for (int i = (int)StabilityDataIdx.P0; i <= (int)StabilityDataIdx.deltaP; i++)
					{
						dt.Add("@Open" + i, allResults[i].ToString("#,0.000"));
						dt.Add("@Close" + i, allResults2[i].ToString("#,0.000"));
					}

					string AvgWavLengthOpen = allResults[(int)StabilityDataIdx.PipeWaveLength].ToString("#,0.000");
					string AvgWavLengthClose = allResults2[(int)StabilityDataIdx.PipeWaveLength].ToString("#,0.000");


					// Trig marks rows to colour red, Warrning marks yellow, and Proper marks
					// green; even indexes refer to open and odd to close, for the flag pairs that
					// are set.
					bool[] Trig = new bool[8];
					bool[] Warrning = new bool[4];
					bool[] Proper = new bool[4];

					// A wave length above 1.2 and up to 5 times T1 is a warning. For example, with
					// T1 2 and a wave length of 3, 3 lies in (2.4, 10], so the cell turns yellow.
					if ((allResults[(int)StabilityDataIdx.AvgWavLength] > 1.2 * allResults[(int)StabilityDataIdx.T1]) &&
						(allResults[(int)StabilityDataIdx.AvgWavLength] <= 5 * allResults[(int)StabilityDataIdx.T1]))
					{
						// Dictionary.Add throws on an existing key, so the loop's entry is removed
						// first before the pipe wave length replaces it.
						dt.Remove("@Open14");
						dt.Add("@Open14", AvgWavLengthOpen);
						Warrning[0] = true;
					}

					// A wave length from 0.8 to 1.2 times T1, with deltaP at most 2% of
					// |Pressure|, is the red trigger case.
					if ((allResults[(int)StabilityDataIdx.AvgWavLength] >= 0.8 * allResults[(int)StabilityDataIdx.T1]) &&
						(allResults[(int)StabilityDataIdx.AvgWavLength] <= 1.2 * allResults[(int)StabilityDataIdx.T1]) &&
						allResults[(int)StabilityDataIdx.deltaP] <= 0.02 * Math.Abs(allResults[(int)StabilityDataIdx.Pressure]))
					{
						dt.Remove("@Open14");
						dt.Add("@Open14", AvgWavLengthOpen);
						Trig[0] = true;
					}


					if ((allResults2[(int)StabilityDataIdx.AvgWavLength] >
						 1.2 * allResults2[(int)StabilityDataIdx.T1]) &&
						(allResults2[(int)StabilityDataIdx.AvgWavLength] <= 5 * allResults2[(int)StabilityDataIdx.T1]))
					{
						dt.Remove("@Close14");
						dt.Add("@Close14", AvgWavLengthClose);
						Warrning[1] = true;
					}

					if ((allResults2[(int)StabilityDataIdx.AvgWavLength] >=
						 0.8 * allResults2[(int)StabilityDataIdx.T1]) &&
						(allResults2[(int)StabilityDataIdx.AvgWavLength] <=
						 1.2 * allResults2[(int)StabilityDataIdx.T1]) &&
						allResults2[(int)StabilityDataIdx.deltaP] <= 0.02 * Math.Abs(allResults2[(int)StabilityDataIdx.Pressure]))
					{
						dt.Remove("@Close14");
						dt.Add("@Close14", AvgWavLengthClose);
						Trig[1] = true;
					}

					if ((allResults[(int)StabilityDataIdx.AvgWavLength] >= 0.8 * allResults[(int)StabilityDataIdx.T1]) &&
						(allResults[(int)StabilityDataIdx.AvgWavLength] <= 1.2 * allResults[(int)StabilityDataIdx.T1]) &&
						allResults[(int)StabilityDataIdx.deltaP] <= 0.02 * Math.Abs(allResults[(int)StabilityDataIdx.Pressure]))
					{
						// Uses the same chatter condition as the red trigger above to label the
						// row.
						dt.Add("@O18", "Likely");
						Trig[2] = true;
					}
					else
					{
						dt.Add("@O18", "Not Likely");
					}

					if ((allResults2[(int)StabilityDataIdx.AvgWavLength] >=
						 0.8 * allResults2[(int)StabilityDataIdx.T1]) &&
						(allResults2[(int)StabilityDataIdx.AvgWavLength] <=
						 1.2 * allResults2[(int)StabilityDataIdx.T1]) &&
						allResults2[(int)StabilityDataIdx.deltaP] <= 0.02 * Math.Abs(allResults2[(int)StabilityDataIdx.Pressure]))
					{
						dt.Add("@C18", "Likely");
						Trig[3] = true;
					}
					else
					{
						dt.Add("@C18", "Not Likely");
					}


					// Checks run in sequence and each later match overwrites the message. For
					// example, a wave length of 12 with T1 2 first matches "High Frequency Cycle
					// Likely" and then "Cycle Likely", which is the one kept.
					string o_msg = "Not Likely";
					if (allResults[(int)StabilityDataIdx.AvgWavLength] < 0.8 * allResults[(int)StabilityDataIdx.T1]
						&& allResults[(int)StabilityDataIdx.deltaP] <= 0.02 * Math.Abs(allResults[(int)StabilityDataIdx.Pressure]))

					{
						o_msg = "Flutter Likely";
						Trig[4] = true;
					}

					// This branch requires the wave length to lie between 0.8 and 1.2 times T1,
					// matching the chatter row above.
					if (allResults[(int)StabilityDataIdx.AvgWavLength] >= 0.8 * allResults[(int)StabilityDataIdx.T1]
						&& allResults[(int)StabilityDataIdx.deltaP] <= 0.02 * Math.Abs(allResults[(int)StabilityDataIdx.Pressure])
						&& allResults[(int)StabilityDataIdx.AvgWavLength] <= 1.2 * allResults[(int)StabilityDataIdx.T1])
					{
						o_msg = "Chatter Likely";
						Trig[4] = true;
					}

					if (allResults[(int)StabilityDataIdx.AvgWavLength] > 1.2 * allResults[(int)StabilityDataIdx.T1]
						&& allResults[(int)StabilityDataIdx.deltaP] <= 0.02 * Math.Abs(allResults[(int)StabilityDataIdx.Pressure]))
					{
						o_msg = "High Frequency Cycle Likely";
						Trig[4] = true;
					}

					if (allResults[(int)StabilityDataIdx.AvgWavLength] >= 5 * allResults[(int)StabilityDataIdx.T1] &&
						allResults[(int)StabilityDataIdx.deltaP] <= 0.02 * Math.Abs(allResults[(int)StabilityDataIdx.Pressure]))
					{
						o_msg = "Cycle Likely";
						Trig[4] = true;
					}

					dt.Add("@O19", o_msg);

					// Repeats the open-side classification for the close results, again with the
					// last matching check winning.
					string c_msg = "Not Likely";
					if (allResults2[(int)StabilityDataIdx.AvgWavLength] <
						0.8 * allResults2[(int)StabilityDataIdx.T1]
						&& allResults2[(int)StabilityDataIdx.deltaP] <=
						0.02 * Math.Abs(allResults2[(int)StabilityDataIdx.Pressure]))

					{
						c_msg = "Flutter Likely";
						Trig[5] = true;
					}

					if (allResults2[(int)StabilityDataIdx.AvgWavLength] >=
						0.8 * allResults2[(int)StabilityDataIdx.T1]
						&& allResults2[(int)StabilityDataIdx.deltaP] <=
						0.02 * Math.Abs(allResults2[(int)StabilityDataIdx.Pressure])
						&& allResults2[(int)StabilityDataIdx.AvgWavLength] <= 1.2 * allResults2[(int)StabilityDataIdx.T1])
					{
						c_msg = "Chatter Likely";
						Trig[5] = true;
					}

					if (allResults2[(int)StabilityDataIdx.AvgWavLength] >= 1.2 * allResults2[(int)StabilityDataIdx.T1] &&
						allResults2[(int)StabilityDataIdx.deltaP] <= 0.02 * Math.Abs(allResults2[(int)StabilityDataIdx.Pressure]))
					{
						c_msg = "High Frequency Cycle Likely";
						Trig[5] = true;
					}

					if (allResults2[(int)StabilityDataIdx.AvgWavLength] >= 5 * allResults2[(int)StabilityDataIdx.T1] &&
						allResults2[(int)StabilityDataIdx.deltaP] <= 0.02 * Math.Abs(allResults2[(int)StabilityDataIdx.Pressure]))
					{
						c_msg = "Cycle Likely";
						Trig[5] = true;
					}

					dt.Add("@C19", c_msg);

					// deltaP at or below 2% of |Pressure| marks this cell red; a larger deltaP
					// marks it green. The value is written the same way in both cases.
					if (allResults[(int)StabilityDataIdx.deltaP] <= 0.02 * Math.Abs(allResults[(int)StabilityDataIdx.Pressure]))
					{
						dt.Remove("@Open17");
						dt.Add("@Open17", allResults[(int)StabilityDataIdx.deltaP].ToString("#0.000"));
						Trig[6] = true;
					}
					else
					{
						dt.Remove("@Open17");
						dt.Add("@Open17", allResults[(int)StabilityDataIdx.deltaP].ToString("#0.000"));
						Proper[2] = true;
					}

					if (allResults2[(int)StabilityDataIdx.deltaP] <= 0.02 * Math.Abs(allResults2[(int)StabilityDataIdx.Pressure]))
					{
						dt.Remove("@close17");
						dt.Add("@close17", allResults2[(int)StabilityDataIdx.deltaP].ToString("#0.000"));
						Trig[7] = true;
					}
					else
					{
						dt.Remove("@close17");
						dt.Add("@close17", allResults2[(int)StabilityDataIdx.deltaP].ToString("#0.000"));
						Proper[3] = true;
					}


					// The template is loaded only after every flag is known; column 1 holds open
					// results and column 3 close results.
					sec = XamlHelper.Load<Section>("Sections.StabilityAnalysisSection");
					var tg = sec.FindName("row12") as TableRow;
					if (Trig[2])
					{
						tg.TurnRed(1);
					}

					if (Trig[3])
					{
						tg.TurnRed(3);
					}

					tg = sec.FindName("row13") as TableRow;
					if (Trig[4])
					{
						tg.TurnRed(1);
					}

					if (Trig[5])
					{
						tg.TurnRed(3);
					}

					tg = sec.FindName("row14") as TableRow;
					if (Trig[0])
					{
						tg.TurnRed(1);
					}

					if (Trig[1])
					{
						tg.TurnRed(3);
					}

					// Row 14 gets yellow for warnings after its red flags; the two are never both
					// set for the same column because their wave length ranges do not overlap.
					tg = sec.FindName("row14") as TableRow;
					if (Warrning[0])
					{
						tg.TurnYellow(1);
					}

					if (Warrning[1])
					{
						tg.TurnYellow(3);
					}

					tg = sec.FindName("row11") as TableRow;
					if (Trig[6])
					{
						tg.TurnRed(1);
					}

					if (Trig[7])
					{
						tg.TurnRed(3);
					}

					tg = sec.FindName("row11") as TableRow;
					if (Proper[2])
					{
						tg.TurnGreen(1);
					}

					if (Proper[3])
					{
						tg.TurnGreen(3);
					}


					// Unit labels for pressure, absolute pressure, length, density and velocity
					// are added as placeholders before the dictionary is wired into the section.
					dt.Add("@P", UnitTool.GetCurrentUnitDisplay(8));
					dt.Add("@NP", UnitTool.GetAbsolutePUnit(""));
					dt.Add("@L", UnitTool.GetCurrentUnitDisplay(5));
					dt.Add("@D", UnitTool.GetCurrentUnitDisplay(1));
					dt.Add("@V", UnitTool.GetCurrentUnitDisplay(11));
					sec.WireDict(dt);
				}
			}

			return sec;
		}

	}
}

/*
 * Holds the report values for a liquid capacity scenario. AfterRead runs the base read, then takes
 * ExitMach, ExitSS and MaxSS from a long database entry keyed by the object's Name.
 * WireCapacitySection builds on the base class's placeholder dictionary by adding relief, back and
 * exit values formatted to two decimals. It also turns the Mach run red when ExitMach is above the
 * scenario limit. AfterRead must run before wiring, because the Mach check reads the value that
 * AfterRead stored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.DBObj;
using calnoVio.Report.Model;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
	public class CapacityLiqObj : CapacityObjBase
	{
		#region Constructor

		public CapacityLiqObj(string name, Piping piping, CapacityScenario capSc) : base(name, piping, capSc)
		{
		}
		private const string modelUnitSystem = "flow";

		public string theUnitSystem()
		{
			return (modelUnitSystem);
		}

		public override string Key
		{
			get
			{
				return "scenario.pipel";
			}
		}

		public override void AfterRead()
		{
			base.AfterRead();

			// The key is built from the object's name, so a name of "S1" gives
			// "S1.scenario.pipel.o.vrisk".
			var strevrisk = string.Format("{0}.scenario.pipel.o.vrisk", this.Name);

			// ExitMach is reset to NaN so that a missing or short entry leaves it NaN. ExitSS and
			// MaxSS are not reset here.
			ExitMach = double.NaN;

			List<calnoVio.DBObj.IEntryData> lst1;
			// Index 2 needs at least 3 entries, and indexes 4 and 5 need at least 6. Any entry
			// that is not a VarData leaves that property unchanged.
			if (this.db.TryGetLongData(strevrisk, out lst1) && lst1.Count >= 3)
			{
				var v2 = lst1[2] as calnoVio.DBObj.VarData;
				if (v2 != null)
					ExitMach = v2.Val;
				if (lst1.Count >= 6)
				{
					v2 = lst1[4] as calnoVio.DBObj.VarData;
					if (v2 != null)
						ExitSS = UnitTool.ToForce(v2.Val);
					v2 = lst1[5] as calnoVio.DBObj.VarData;
					if (v2 != null)
						MaxSS = UnitTool.ToForce(v2.Val);
				}
			}
		}

		#endregion

		#region Properties

		[ScVal("p.GPM", true, Format = "#,0.00")]
		public double VolFlowRate { get; set; }

		[ScFormat("0.00", NanMethod.NA)]
		public double ExitMach { get; set; }

		[ScFormat("#,0.00", NanMethod.NA)]
		public double ExitSS { get; private set; }

		[ScFormat("#,0.00", NanMethod.NA)]
		public double MaxSS { get; private set; }


		#endregion


		#region Public Method

		public override string GetDocName()
		{
			return "CalcCapacityLiqSection";

		}

		public override void WireCapacitySection(Section sec, CapacityScenario capSc)
		{
			var dict = base.WireCapacitySectionCommon(sec, capSc);
			var r1 = sec.FindName("run_mach") as Run;
			// A NaN ExitMach compares false against the limit, so a Mach value that was never read
			// never turns the run red.
			if (r1 != null)
				if (this.ExitMach > capSc.MachHighLimit)
					r1.TurnRed();
			// Each value is converted from SI through UnitTool and given two decimals, so 1234.5
			// becomes "1,234.50".
			dict.Add("@ReliefT", String.Format("{0:#,0.00}",UnitTool.ToTemp(ReliefT.SiVal)));
			dict.Add("@ReliefP", string.Format("{0:#,0.00}",UnitTool.ToP(ReliefP.SiVal)));
			dict.Add("@BackP", string.Format("{0:#,0.00}",UnitTool.ToP(BackP.SiVal)));
			dict.Add("@ExitT", string.Format("{0:#,0.00}",UnitTool.ToTemp(ExitT.SiVal)));
			dict.Add("@ExitP", string.Format("{0:#,0.00}",UnitTool.ToP(ExitP.SiVal)));
			dict.Add("@ReliefRate", string.Format("{0:#,0.00}",UnitTool.ToMassPerTime(ReliefRate.SiVal)));
			sec.WireDictObject(dict, this);
		}

		public override bool HasLiq
		{
			get
			{
				return (true);
			}
		}

		public override bool HasVap
		{
			get
			{
				return (false);
			}
		}

		#endregion

		#region Hidden Members

		#endregion
	}
}

/*
 * Holds the report values for a vapor capacity scenario, in parallel with the liquid version but
 * reading its long entry under "pipeg". AfterRead runs the base read first and then overwrites
 * ExitMach, so any value the base read bound to it is replaced. The overwrite uses either NaN or
 * the database entry. WireCapacitySection takes the base dictionary and adds or replaces
 * placeholders with values of up to four decimals. It then marks the Mach run red when ExitMach is
 * above the scenario limit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.ioUnit;
using calnoVio.Report.Model;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
	public class CapacityVapObj : CapacityObjBase
	{
		#region Constructor

		public CapacityVapObj(string name, Piping piping, CapacityScenario capSc) : base(name, piping, capSc)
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
				return "scenario.pipeg";
			}
		}

		#endregion

		#region Properties

		[ScVal("p.Mach", true, Format = "0.00")]
		public double ExitMach { get; set; }

		[ScFormat("#,0.00", NanMethod.NA)]
		public double ExitSS { get; private set; }

		[ScFormat("#,0.00", NanMethod.NA)]
		public double MaxSS { get; private set; }

		[ScVal("p.SCFH", true, Format = "#,0.00")]
		public double VolFlowRate { get; set; }
		#endregion

		#region Public Method

		public override string GetDocName()
		{
			return "CalcCapacityVapSection";
		}

		public override void WireCapacitySection(Section sec, CapacityScenario capSc)
		{
			var dict = base.WireCapacitySectionCommon(sec, capSc);
			// A NaN ExitMach compares false against MachHighLimit, so no red marking happens when
			// the Mach value is missing.
			var r1 = sec.FindName("run_mach") as Run;
			if (r1 != null)
				if (this.ExitMach > capSc.MachHighLimit)
					r1.TurnRed();
			// "#,0.####" shows at most four decimals and drops trailing zeros, so 1234.5 becomes
			// "1,234.5" and 0.12345 becomes "0.1235".
			dict.Add("@ReliefT", String.Format("{0:#,0.####}", UnitTool.ToTemp(ReliefT.SiVal)));
			dict.Add("@ReliefP", string.Format("{0:#,0.####}", UnitTool.ToP(ReliefP.SiVal)));
			dict.Add("@BackP", string.Format("{0:#,0.####}", UnitTool.ToP(BackP.SiVal)));
			dict.Add("@ExitT", string.Format("{0:#,0.####}", UnitTool.ToTemp(ExitT.SiVal)));
			dict.Add("@ExitP", string.Format("{0:#,0.####}", UnitTool.ToP(ExitP.SiVal)));
			// Dictionary.Add throws when the key already exists. Removing the key first lets this
			// line replace any @ReliefRate the base dictionary may hold.
			dict.Remove("@ReliefRate");
			dict.Add("@ReliefRate", string.Format("{0:#,0.####}", UnitTool.ToMassPerTime(ReliefRate.SiVal)));
			sec.WireDictObject(dict, this);
		}

		public override void AfterRead()
		{
			base.AfterRead();

			// With the name "S1", the key is "S1.scenario.pipeg.o.vrisk".
			var strevrisk = string.Format("{0}.scenario.pipeg.o.vrisk", this.Name);

			ExitMach = double.NaN;

			List<calnoVio.DBObj.IEntryData> lst1;
			// At least 3 entries are needed to read index 2, and at least 6 to read indexes 4 and
			// 5. ExitSS and MaxSS keep their earlier values when the list is shorter.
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

		public override bool HasLiq
		{
			get
			{
				return (false);
			}
		}

		public override bool HasVap
		{
			get
			{
				return (true);
			}
		}

		#endregion

		#region Hidden Members

		#endregion
	}
}

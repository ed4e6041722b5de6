/*
 * Reports an fgas scenario whose properties are bound through attributes. The IsHighPressure flag
 * chooses between the high and low section templates, and wiring is left entirely to the base
 * class. It uses the "hazards" unit system and adds no page values.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using calnoVio.ioUnit;
using calnoVio.Report.Model;
using calnoVio.Report.Reports.Others;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
	public class FGasObj : SimpleCalcObject
	{
		#region Constructor

		public FGasObj(string name) : base(name)
		{
		}
		private const string modelUnitSystem = "hazards";

		public override string theUnitSystem()
		{
			return (modelUnitSystem);
		}

		public override string Key
		{
			get
			{
				return "scenario.fgas";
			}
		}

		/// <summary>
		/// The choice of template depends on IsHighPressure. Reading a true "sopt" selects the
		/// high-pressure section, and any other value selects the low-pressure one.
		/// </summary>
		public override string GetDocName()
		{
			if (this.IsHighPressure)
			{
				return "CalcFGasHighSection";
			}
			else
			{
				return "CalcFGasLowSection";
			}
		}
		public override void WireSection(Section section)
		{
			base.WireSection(section);
		}

		#endregion

		#region Properties

		[ScAttribute("sopt", false, true)]
		public bool IsHighPressure { get; set; }

		[ScVal("Cvent", false)]
		public double VentConstant { get; set; }

		[ScUnit("As", false, Format = "#,0.00", Unit = UnitName.Area)]
		public double TotalArea { get; set; }

		[ScQuantity("Pred", false, UnitType = 8)]
		public Quantity MaxP { get; set; }

		/// <summary>
		/// RequiredArea1 has a second number format, "0.000E+0", together with a threshold of 0.01.
		/// </summary>
		[ScUnit("A", true, Format = "#,0.000", Unit = UnitName.Area, HasFormat2 = true, Threshold = 0.01, Format2 = "0.000E+0")]
		public double RequiredArea1 { get; set; }

		[ScVal("Kg", false)]
		public double GasIndex { get; set; }

		[ScUnit("Pstat", false, Unit = UnitName.Psig)]
		public double PSet { get; set; }

		[ScUnit("Vol", false, Unit = UnitName.Vol, Format = "#,0.00###")]
		public double Vol { get; set; }


		#endregion
		public override void GetPageValues(Dictionary<string, string> dict)
		{
		}
		#region Hidden Members

		#endregion
	}
}

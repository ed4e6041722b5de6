/*
 * Describes a piping element whose inlet and outlet carry separate size data. Each property has an
 * attribute naming the key it is bound to, and length and area values are tagged with a unit. The
 * reported unit system is always the fixed flow system. MinFlowArea is not bound to a key; it is
 * computed from the two bound flow areas.
 */
using calnoVio.ioUnit;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Collections.Generic;

namespace calnoVio.Report.Model.PidElements
{
	public abstract class InOutPipingElement : ReadonlyObject
	{
		private const string modelUnitSystem = "flow";

		public InOutPipingElement(string name) : base(name, true)
		{
		}

		public string theUnitSystem()
		{
			return modelUnitSystem;
		}

		[ScAttribute()]
		public int Edit { get; set; }

		[ScVal("flowi")]
		public double FlowAreaIn { get; set; }

		[ScVal("flowo")]
		public double FlowAreaOut { get; set; }

		public double MinFlowArea
		{
			get
			{
				// Takes the smaller of the two sides, so inlet 0.05 and outlet 0.03 give 0.03. A
				// zero on either side gives zero.
				return Math.Min(FlowAreaIn, FlowAreaOut);
			}
		}

		[ScAttribute("Npsi", false, true)]
		public string Npsi { get; set; }

		[ScAttribute("Schdi", false, true)]
		public string Schdi { get; set; }

		[ScUnitAttribute("Id", Unit = UnitName.Len)]
		public double IDi { get; set; }

		[ScUnitAttribute("odi", Unit = UnitName.Len)]
		public double ODi { get; set; }

		[ScUnitAttribute("flowai", Unit = UnitName.Area)]
		public double Areai { get; set; }

		[ScUnitAttribute("deltai", Unit = UnitName.Len)]
		public double WallThicknessi { get; set; }

		[ScAttribute("Npso", false, true)]
		public string Npso { get; set; }

		[ScAttribute("Schdo", false, true)]
		public string Schdo { get; set; }

		[ScUnitAttribute("Od", Unit = UnitName.Len)]
		public double IDo { get; set; }

		[ScUnitAttribute("odo", Unit = UnitName.Len)]
		public double ODo { get; set; }

		[ScUnitAttribute("flowao", Unit = UnitName.Area)]
		public double Areao { get; set; }

		[ScUnitAttribute("deltao", Unit = UnitName.Len)]
		public double WallThicknesso { get; set; }

		/// <summary>
		/// The 0.## format shows at most two decimals and drops trailing zeros, so 12.5 shows as
		/// 12.5 and 12.0 shows as 12.
		/// </summary>
		[ScQuantity(UnitType = UnitConverter.LENGTH, Format = "0.##")]
		public Quantity Length { get; set; }

		public List<double> NumberOfFittings
		{
			get
			{
				// This type offers no fitting list, and the getter always returns null.
				return null;
			}
		}
	}
}

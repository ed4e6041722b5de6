/*
 * Holds the properties of a spill surface, read into a ReadonlyObject under the key "ssurface":
 * thermal diffusivity and conductivity, soil permeability, porosity, dike geometry and a ground
 * flag. Attributes on each property give the tag, unit type and format. Conduct is the one
 * property whose getter changes the value: it divides the stored number by a factor built from the
 * current unit display. The value read back therefore depends on the unit settings at the moment
 * of the call. ToAreaPerTime is a standalone static helper for area-per-time values.
 */
using System;
using System.Reflection.Emit;
using System.Resources;

using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.ioUnit;

namespace calnoVio.Report.Model
{
	public class SpillSurface : ReadonlyObject
	{
		/// <summary>
		/// Backing fields; conduct holds the value exactly as set, with no conversion.
		/// </summary>
		private Quantity permeab;
		private double conduct;
		private DivQuantity diffus;

		public override string Key { get { return "ssurface"; } }

		public const string modelUnitSystem = "props";
		public string theUnitSystem() { return modelUnitSystem; }
		public SpillSurface (string name) : base(name, true)
		{
		}

		/// <summary>
		/// Does nothing; unlike Site, no value is derived or clamped here.
		/// </summary>
		public override void AfterRead ()
		{
		}

		[ScAttribute("Desc", false, true)]
		public string Desc { get; set; }
		[ScDivQuantity("ThermalA", false, UnitType1 = UnitConverter.AREA, UnitType2 = UnitConverter.TIME, Format = "E2")]
		public DivQuantity Diffus { get { return diffus; } set { diffus = value; } }
		[ScVal("ThermalK", false, Format = "0.00#####")]
		public double Conduct
		{
			// Returns conduct times the energy factor, divided by the length and temperature
			// factors. Example: eFactor 2, lenFactor 1 and tempFactor 0.5 give a factor of 0.25,
			// so a stored 3 reads back as 12.
			get
			{
				// conversion from stored engineering value to SI value
				double eFactor = 0.0;
				double engineeringToSiFactor = 0.0;
				// The energy factor comes from ToEnergy when the displayed energy unit contains
				// "cal" and from ToEnergyPerTime otherwise. Switching display units therefore
				// changes the result for the same stored value.
				if (UnitTool.GetCurrentUnitDisplay(UnitConverter.ENERGY).Contains("cal"))  // engineeringUnit system uses calcuation so we need to check this
				{					
					eFactor = UnitTool.ToEnergy(1.0);
				}
				else
				{
					eFactor = UnitTool.ToEnergyPerTime(1.0);
				}

				double lenFactor = UnitTool.ToLen(1.0);
				double tempFactor = UnitTool.ToDeltaT(1.0);

				// A zero lenFactor or tempFactor makes this factor zero, so the division below
				// gives infinity or NaN.
				engineeringToSiFactor = lenFactor * tempFactor / eFactor;

				double siConduct = conduct / engineeringToSiFactor;

				return siConduct;
			}
			// Stores the value as given, so reading it back returns the same number only when the
			// factor is 1.
			set { conduct = value; }
		}
		[ScQuantity("SoilP", false, UnitType = UnitConverter.AREA, Format = "G3")]
		public Quantity Permeab
		{
			get { return permeab; }
			set { permeab = value; }
		}
		[ScDivQuantity("Porosity", false, UnitType1 = UnitConverter.VOLUME, UnitType2 = UnitConverter.VOLUME, Format = "0.##")]
		public DivQuantity Poro { get; set; }

		[ScDivQuantity("Theta", false, UnitType1 = UnitConverter.VOLUME, UnitType2 = UnitConverter.VOLUME, Format = "0.##")]
		public DivQuantity Capac { get; set; }

		[ScAttribute("Efficiency", false, true)]
		public double Factor { get; set; }

		[ScQuantity("DikeZ", false, UnitType = UnitConverter.LENGTH)]
		public Quantity GroundLevel { get; set; }
		[ScQuantity("DikeH", false, UnitType = UnitConverter.LENGTH)]
		public Quantity Height { get; set; }
		/// <summary>
		/// DikeCirc and DikeRect are separate flags that this class does not keep exclusive; each
		/// shape has its own size properties.
		/// </summary>
		[ScAttribute("DikeCirc", false, true)]
		public bool DikeCirc { get; set; }
		[ScQuantity("DikeCircD", false, UnitType = UnitConverter.LENGTH)]
		public Quantity DikeDiameter { get; set; }
		[ScAttribute("DikeRect", false, true)]
		public bool DikeRect { get; set; }
		[ScQuantity("DikeRectW", false, UnitType = UnitConverter.LENGTH, Format = "G6")]
		public Quantity DikeWidth { get; set; }
		[ScQuantity("DikeRectL", false, UnitType = UnitConverter.LENGTH, Format = "G6")]
		public Quantity DikeLength { get; set; }
		[ScQuantity("DikeA", false, UnitType = UnitConverter.AREA, Format = "G6")]
		public Quantity DikeA { get; set; }
		[ScQuantity("DikeV", false, UnitType = UnitConverter.VOLUME, Format = "G6")]
		public Quantity DikeVolume { get; set; }
		[ScAttribute("DikeAR", false, true)]
		public double DikeAspect { get; set; }

		[ScAttribute("Gr", false, true)]
		public bool iglevel { get; set; }

		/// <summary>
		/// Converts val as an area and divides it by one unit of time converted the same way. If
		/// ToArea(5) is 5 and ToTime(1.0) is 60, the result is about 0.0833.
		/// </summary>
		public static double ToAreaPerTime(double val)
		{
			double area = UnitTool.ToArea(val);
			double time = UnitTool.ToTime(1.0);
			return area/time;
		}

	}
}

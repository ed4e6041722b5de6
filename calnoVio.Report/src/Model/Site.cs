/*
 * Holds the site conditions read into a ReadonlyObject under the key "site": weather, stability
 * class, roughness, wind, water, location, and three lists of length quantities. The attribute on
 * each property gives its tag, unit type and display format. AfterRead then derives the stability
 * letter from the class number. It also keeps the wind speed from being below 0.01 in SI units.
 */
using System;
using System.Reflection.Emit;
using System.Resources;
using System.Collections.Generic;

using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.ioUnit;

namespace calnoVio.Report.Model
{
	public class Site : ReadonlyObject
	{
		/// <summary>
		/// Backing field for Roughness; the property passes values through with no conversion.
		/// </summary>
		private Quantity roughness;

		public override string Key { get { return "site"; } }

		/// <summary>
		/// Unit system name for this model, returned unchanged by theUnitSystem.
		/// </summary>
		public const string modelUnitSystem = "hazards";
		public string theUnitSystem() { return modelUnitSystem; }
		/// <summary>
		/// Passes the name and true straight to the ReadonlyObject constructor; no property is set
		/// here.
		/// </summary>
		public Site (string name) : base(name, true)
		{
		}

		/// <summary>
		/// Uses StabilityClassNumber and WindSpeed, so it must run only after both hold their read
		/// values.
		/// </summary>
		public override void AfterRead ()
		{
			// Offsets the letter A by the class number: 0 gives "A" and 3 gives "D".
			// StabilityLetter has a private setter, so this is the only place it is assigned.
			StabilityLetter = ((char)('A' + StabilityClassNumber)).ToString();
			// Raises any SI wind speed under 0.01, including zero or negative values, to exactly
			// 0.01; 0.005 becomes 0.01, while 0.02 is left as is.
			if (WindSpeed.SiVal < 0.01)
			{
				WindSpeed.SiVal = 0.01;
			}
		}

		[ScAttribute("desc", false, true)]
		public string Desc { get; set; }
		[ScAttribute("loc", false, true)]
		public string Location { get; set; }
		[ScQuantity("Ta", false, UnitType = UnitConverter.TEMP, Format = "#,0.000")]
		public Quantity AmbientTemp { get; set; }
		[ScQuantity("Pa", false, UnitType = UnitConverter.PRES, Format = "#,0.000")]
		public Quantity AmbientPres { get; set; }
		[ScQuantity("Tg", false, UnitType = UnitConverter.TEMP, Format = "#,0.000")]
		public Quantity GroundTemp { get; set; }
		[ScVal("Rh", false, Format = "#,0.000")]
		public double RelativeHumidity { get; set; }
		[ScQuantity("Vr", false, UnitType = UnitConverter.LENGTH, Format = "#,0.000")]
		public Quantity VisualRange { get; set; }
		[ScVal("Cc", false, Format = "#,0.000")]
		public double CloudCover { get; set; }
		[ScAttribute("St", false, true)]
		public int StabilityClassNumber { get; set; }
		/// <summary>
		/// Carries no input tag and is filled only by AfterRead.
		/// </summary>
		[ScFormat(NanMethod.Empty)]
		public string StabilityLetter { get; private set; }
		[ScVal("StProb", false, Format = "#,0.000")]
		public double StabilityProb { get; set; }
		[ScQuantity("Zo", false, UnitType = UnitConverter.LENGTH, Format = "E3")]
		public Quantity Roughness { get { return roughness; } set { roughness = value; } }
		[ScQuantity("Uw", false, UnitType = UnitConverter.VELOCITY, Format = "#,0.000")]
		public Quantity WindSpeed { get; set; }
		[ScQuantity("Uz", false, UnitType = UnitConverter.VELOCITY, Format = "#,0.000")]
		public Quantity WindHeight { get; set; }
		[ScQuantity("Tw", false, UnitType = UnitConverter.TEMP, Format = "#,0.000")]
		public Quantity WaterTemp { get; set; }
		[ScQuantity("wU", false, UnitType = UnitConverter.VELOCITY, Format = "#,0.000")]
		public Quantity WaterVelocity { get; set; }
		[ScQuantity("wD", false, UnitType = UnitConverter.LENGTH, Format = "#,0.000")]
		public Quantity WaterDepth { get; set; }
		[ScVal("Lg", false, Format = "#,0.000")]
		public double Longitude { get; set; }
		[ScVal("La", false, Format = "#,0.0")]
		public double Latitude { get; set; }
		[ScVal("Tz", false, Format = "#,0.0")]
		public double TimeZone { get; set; }
		[ScQuantity("aL", false, UnitType = UnitConverter.LENGTH, Format = "#,0.0")]
		public Quantity Elevation { get; set; }
		/// <summary>
		/// fx, fy and fz each hold a list of length quantities under the tags of the same names.
		/// </summary>
		[ScQuantityList("fx", false, UnitType = UnitConverter.LENGTH)]
		public List<Quantity> fx { get; set; }
		[ScQuantityList("fy", false, UnitType = UnitConverter.LENGTH)]
		public List<Quantity> fy { get; set; }
		[ScQuantityList("fz", false, UnitType = UnitConverter.LENGTH)]
		public List<Quantity> fz { get; set; }
	}
}

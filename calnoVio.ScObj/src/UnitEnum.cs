/*
 * Names kinds of quantity with explicit integers from 0 to 28 with no gaps; None is 0, so an unset
 * field or default(UnitEnum) reads as None.
 */
namespace calnoVio.ScObj
{
	public enum UnitEnum
	{
		None = 0,
		Pressure = 1,
		MassFlowRate = 2,
		Temperature = 3,
		TemperatureRate = 4,
		Power = 5,
		Velocity = 6,
		Energy = 7,
		EnergyPerMass = 8,
		Density = 9,
		Length = 10,
		Time = 11,
		AbsolutePressure = 12,
		AbsolutePressureRate = 13,
		Volume = 14,
		Area = 15,
		Mass = 16,
		VolumeFlow = 17,
		Force = 18,
		HeatTransferCoefficient = 19,
		MassFlux = 20,
		EntropyChange = 21,
		EnthalpyChange = 22,
		Viscosity = 23,
		SpecificVolume = 24,
		EnergyPerArea = 25,
		HeatTransferRate = 26,
		Entropy = 27,
		Enthalpy = 28
	}
}

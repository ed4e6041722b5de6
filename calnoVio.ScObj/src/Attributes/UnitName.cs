/*
 * Names units with hand-set hexadecimal values from 0x0 to 0x15 with no gaps, so reordering
 * members keeps each number, and a new member should take the next free value, 0x16.
 */
namespace calnoVio.ScObj.Attributes
{
    public enum UnitName
    {
        Time = 0x0,
        Len = 0x1,
        Inch = 0x2,
        P = 0x3,
        PressureFromBarg = 0x4,
        Area = 0x5,
        MassPerArea = 0x6,
        Mass = 0x7,
        Temp = 0x8,
        DeltaT = 0x9,
        TempMinorsOne = 0xA,
        Viscosity = 0xB,
        Vol = 0xC,
        VolPerTime = 0xD,
        Force = 0xE,
        ForceDotTime = 0xF,
        Power = 0x10,
        PowerPerArea = 0x11,
        EnergyPerMass = 0x12,
        EnergyPerMassPerTemp = 0x13,
        Velocity = 0x14,
        /// <summary>
        /// Gauge pressure in psig.
        /// </summary>
        Psig = 0x15
    }
}

/*
 * Read-only view of a quantity's value, its SI value, validity and unit label.
 */
namespace calnoVio.ioUnit
{
    public interface IQuantity
    {
        bool IsValid { get; }
        bool NotValid { get; }
        double SiVal { get; }
        double Val { get; }
        string UnitDisplay { get; }
    }
}

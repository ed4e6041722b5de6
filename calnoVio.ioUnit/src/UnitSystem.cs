/*
 * Lists the unit systems a set of units can belong to; UnitUtility.GetSystem reports Si, English,
 * Metric or Other.
 */
namespace calnoVio.ioUnit {
    public enum UnitSystem {
        Si = 0,
        English = 1,
        Metric = 2,
        SuperChems = 3,
        UserDefined = 4,
        Other = 5
    }
}

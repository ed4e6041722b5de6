/*
 * Abstract relief model that adds set temperature and back pressure to its base, tags each
 * quantity with a key and unit type through attributes, and exposes two read-only aliases.
 */
using calnoVio.ioUnit;
namespace calnoVio.Report.Model.Methods
{
    public abstract class ApiReliefBase2Obj : ApiReliefBaseObj
    {
        /// <summary>
        /// Passes name and load flag unchanged to the base; loading defaults to on.
        /// </summary>
        public ApiReliefBase2Obj(string name, bool shouldLoad = true) : base(name, shouldLoad) { }

        #region properties
        [calnoVio.ScObj.Attributes.ScQuantityAttribute("Tset", false, UnitType = UnitConverter.TEMP)]
        public Quantity TAtMaxP { get; set; }

        [calnoVio.ScObj.Attributes.ScQuantityAttribute("Pb", false, UnitType = UnitConverter.PRES)]
        public Quantity BackP { get; set; }

        [calnoVio.ScObj.Attributes.ScQuantityAttribute("A", false, UnitType = UnitConverter.AREA)]
        public override Quantity RequiredArea { get; set; }

        [calnoVio.ScObj.Attributes.ScDivQuantityAttribute("Mdot", false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public override DivQuantity ReliefRate { get; set; }
        /// <summary>
        /// Has no storage of its own and reads TAtMaxP on each access.
        /// </summary>
        public Quantity ReliefT { get { return TAtMaxP; } }

        /// <summary>
        /// Returns ReliefRate, so any change to ReliefRate shows here.
        /// </summary>
        public DivQuantity DeviceCapacity { get { return ReliefRate; } }
        #endregion
    }
}

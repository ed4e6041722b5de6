/*
 * Checks the unit catalogue in calnoVio.ioUnit: Quantity conversions, the unit types held by the
 * shared UnitManager.Instance, and the Version count that moves when a type's current unit is
 * assigned.
 */
using System.Linq;
using calnoVio.ioUnit;
using Xunit;

namespace Base.Tests
{
    public class UnitCatalogueTests
    {
        [Fact]
        public void QuantityConvertsBetweenUnitsOfTheCatalogue()
        {
            var p = new Quantity(UnitConverter.PRES, UnitConverter.PSIG, 0.0);
            // 0 psig is one standard atmosphere, 1.01325 bar, which matches 1.0132 to the three
            // decimals compared.
            Assert.Equal(1.0132, p.To(UnitConverter.BAR), 3);
            Assert.Equal("Pa", p.UnitType.SiUnit.UnitDisplay);

            var t = new Quantity(UnitConverter.TEMP, UnitConverter.DEGF, 212.0);
            // 212 F gives (212 - 32) × 5 / 9 = 100 C.
            Assert.Equal(100.0, t.To(UnitConverter.DEGC), 6);
        }

        [Fact]
        public void CatalogueListsEveryCategoryWithItsSystemDefaults()
        {
            var types = UnitManager.Instance.GetUnitTypes().ToList();
            // One type more than the VOLUME index is expected, and each type must list at least
            // one unit.
            Assert.Equal(UnitConverter.VOLUME + 1, types.Count);
            foreach (var type in types)
            {
                Assert.NotEmpty(type.GetUnitList());
            }
            var pressure = UnitManager.Instance.GetUnitType(UnitConverter.PRES);
            Assert.DoesNotContain(pressure.GetUnitList(true), u => u.UnitIndex == UnitConverter.PSIG);
            Assert.Equal("F", UnitManager.Instance.GetUnitType(UnitConverter.DELTA_T).GetUnit(UnitConverter.DEGF).UnitDisplay);
        }

        [Fact]
        public void AssigningAnotherCurrentUnitMarksTheUnitTypeChanged()
        {
            var length = UnitManager.Instance.GetUnitType(UnitConverter.LENGTH);
            var current = length.CurrentUnit;
            int version = length.Version;

            length.CurrentUnit = length.GetUnitList().First(u => u.UnitIndex != current.UnitIndex);
            // Two assignments add two to Version even though the second one restores the first
            // unit, and that restore also leaves the shared length type as it was.
            length.CurrentUnit = current;

            Assert.Equal(version + 2, length.Version);
        }

        [Fact]
        public void UnknownTypeIsRefused()
        {
            Assert.Throws<System.ApplicationException>(() => UnitManager.Instance.GetUnitType(14));
        }
    }
}

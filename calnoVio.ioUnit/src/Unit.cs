/*
 * Describes one unit within a UnitType by its index, a description and a display label. Only this
 * assembly can create one, and its properties are set only by the constructor.
 */
using System;

namespace calnoVio.ioUnit
{
    [Serializable]
    public class Unit
    {
        internal Unit(UnitType unitType, int index, string desc, string display)
        {
            UnitType = unitType;
            UnitIndex = index;
            UnitDesc = desc;
            UnitDisplay = display;
        }

        public UnitType UnitType { get; private set; }

        public int UnitIndex { get; private set; }

        public string UnitDesc { get; private set; }

        public string UnitDisplay { get; private set; }

        public override string ToString()
        {
            return string.Format("{0}:{1}:{2}", UnitIndex, UnitDesc, UnitDisplay);
        }
    }
}

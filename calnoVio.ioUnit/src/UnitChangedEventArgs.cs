/*
 * Carries the unit index a Quantity has just switched to, for UnitChanged handlers.
 */
using System;

namespace calnoVio.ioUnit
{
    public class UnitChangedEventArgs : EventArgs
    {
        public int NewUnitIndex { get; private set; }

        public UnitChangedEventArgs(int unitIndex)
        {
            NewUnitIndex = unitIndex;
        }
    }
}

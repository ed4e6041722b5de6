/*
 * Serializable pairing of a numeric value with an integer property code.
 */
using System;

namespace calnoVio.Databanks
{
    [Serializable]
    public class PProperty
    {
        public double Val { get; set; }
        public int PropertyCode { get; set; }
    }
}

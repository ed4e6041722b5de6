/*
 * Serializable record for a temperature-dependent property: an equation number, five constants, a
 * status code, an accuracy and a temperature range.
 */
using System;

namespace calnoVio.Databanks
{
    [Serializable]
    public class TempProperty
    {
        public int Equation { get; set; }
        private double[] constants = new double[5];
        public int StatusCode { get; set; }
        public double Accuracy { get; set; }
        public double MinTempLimit { get; set; }
        public double MaxTempLimit { get; set; }

        /// <summary>
        /// Returns the five-element array itself, so callers fill the constants in place.
        /// </summary>
        public double[] Constants
        {
            get { return constants; }
        }
    }
}

/*
 * A reducer piping element under key "crd" whose Angle and Roughness are bound by attributes, with
 * Type fixed when it is constructed.
 */
using System;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.PidElements
{
    public class Reducer : InOutPipingElement,IPipingElement
    {
        /// <summary>
        /// theUnitSystem returns this empty string. It is a plain method here, not an override.
        /// </summary>
        const string modelUnitSystem = "";
        
        
        public Reducer(string name,string type):base(name)
        {
            Type = type;

        }
        public string theUnitSystem()
        {
            return modelUnitSystem;
        }
        public override string Key { get => "crd"; }

        [ScVal(Format = "0.##")]
        public double Angle { get; set; }

        [ScQuantity("eps", false, UnitType = 5, Format = "0.#########")]
        public ioUnit.Quantity Roughness { get; set; }

        /// <summary>
        /// Only the constructor assigns Type.
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// The explicit interface member returns the inherited Name.
        /// </summary>
        string IPipingElement.Name => Name;
    }
}

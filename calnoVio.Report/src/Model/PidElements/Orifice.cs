/*
 * Describes an orifice as a read-only report object that can also be used as a piping element. Its
 * length, angle and flow area can be set and carry unit or format attributes, while its type name,
 * key and edit state are fixed values. Through IPipingElement only the name and the minimum flow
 * area return data, and each pipe-size member throws NotSupportedException.
 */
using System;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.ioUnit;

namespace calnoVio.Report.Model.PidElements
{
    public class Orifice : ReadonlyObject, IPipingElement
    {
        public Orifice(string name)
            : base(name, true)
        {
        }

        #region public properties
        public string Type
        {
            get { return "Orifice"; }
        }
        /// <summary>
        /// Overrides the base key with the fixed value "orf", so every orifice has the same key.
        /// </summary>
        public override string Key
        {
            get { return "orf"; }
        }

        /// <summary>
        /// Converted as a length and shown with at most two decimals, so 3.456 displays as 3.46.
        /// </summary>
        [ScQuantity(UnitType = UnitConverter.LENGTH, Format = "0.##")]
        public Quantity Length { get; set; }

        /// <summary>
        /// A plain double with no unit conversion, shown in the same two-decimal format as Length.
        /// </summary>
        [ScVal(Format = "0.##")]
        public Double Angle { get; set; }
       
        /// <summary>
        /// The flow area size.
        /// </summary>
        [ScQuantity("flowa", false, UnitType = UnitConverter.AREA)]
        public Quantity FlowArea { get; set; }
       
        /// <summary>
        /// Edit state
        /// </summary>
        public int Edit
        {
            // Always 0, whatever the object's state.
            get { return 0; }
        }

        #endregion

        #region IPipingElement implementation

        /// <summary>
        /// Gets the flow area.
        /// </summary>
        /// <value>
        /// The flow area.
        /// </value>
        public double MinFlowArea
        {
            // No minimum is worked out here: the result is simply the SI value of FlowArea.
            get { return FlowArea.SiVal; }
        }

        /// <summary>
        /// Explicit implementation that passes the base Name through to the interface.
        /// </summary>
        string IPipingElement.Name
        {
            get { return this.Name; }
        }
        /// <summary>
        /// Pipe sizes, roughness and fittings do not apply to an orifice, as in SimpleElement.
        /// </summary>
        public string Npsi => throw new NotSupportedException();
        /// <summary>
        /// Reading this or any of the following members throws, so generic code over IPipingElement
        /// must not read them for an Orifice.
        /// </summary>
        public string Schdi => throw new NotSupportedException();
        public double IDi => throw new NotSupportedException();
        public double ODi => throw new NotSupportedException();
        public double Areai => throw new NotSupportedException();
        public double WallThicknessi => throw new NotSupportedException();
        public string Npso => throw new NotSupportedException();
        public string Schdo => throw new NotSupportedException();
        public double IDo => throw new NotSupportedException();
        public double ODo => throw new NotSupportedException();
        public double Areao => throw new NotSupportedException();
        public double WallThicknesso => throw new NotSupportedException();
        public Quantity Roughness => throw new NotSupportedException();
        public System.Collections.Generic.List<double> NumberOfFittings => throw new NotSupportedException();
        #endregion
    }
}

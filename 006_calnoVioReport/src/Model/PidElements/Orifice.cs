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
        public override string Key
        {
            get { return "orf"; }
        }

        [ScQuantity(UnitType = UnitConverter.LENGTH, Format = "0.##")]
        public Quantity Length { get; set; }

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
            // Always 0 for this read-only element.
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
            // An orifice has a single flow area, so it is also the minimum, returned as the SI
            // value. FlowArea must be assigned before this is read, or it throws.
            get { return FlowArea.SiVal; }
        }

        /// <summary>
        /// Explicit implementation that forwards to the inherited Name.
        /// </summary>
        string IPipingElement.Name
        {
            get { return this.Name; }
        }
        #endregion
    }
}

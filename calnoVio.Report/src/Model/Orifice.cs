/*
 * Models an orifice relief and piping element as a flat set of properties. Most properties carry
 * Sc attributes that pair them with a string entry key, and quantities also get a unit type and a
 * display format. The object's name and the constant "true" go to the BaseReliefDevice
 * constructor. IsSpare is the one property shown here that reads the db field directly, building
 * its own key from the name and "orf". Location and SupervisorString are plain code members with
 * no entry key.
 */
using System;
using System.Collections.Generic;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.ioUnit;
using calnoVio.Report.Model.PidElements;

namespace calnoVio.Report.Model
{
    #region Orifice

    public class Orifice : BaseReliefDevice, IReliefDevice, IPipingElement
    {
        /// <summary>
        /// The second base argument is always true here, whereas PilotPrvAccessory lets its caller
        /// choose the value of that parameter.
        /// </summary>
        public Orifice(string name) : base(name, true) { }

        public string Type { get { return "Orifice"; } }
        /// <summary>
        /// theUnitSystem returns this constant. Because it is public const, other assemblies copy
        /// "flow" in at compile time, so they must be rebuilt if the value changes.
        /// </summary>
        public const string modelUnitSystem = "flow";
        /// <summary>
        /// The same "orf" text is written out again inside IsSpare's key rather than read from this
        /// property, so changing one does not change the other.
        /// </summary>
        public override string Key { get { return "orf"; } }

        /// <summary>
        /// SupervisorString only reads and writes the private reviewerString field. It has no Sc
        /// attribute, so no entry key is declared for it.
        /// </summary>
        public string SupervisorString
        {
            get
            {
                return this.reviewerString;
            }
            set
            {
                this.reviewerString = value;
            }
        }

        private string reviewerString;

        public string theUnitSystem() { return Orifice.modelUnitSystem; }

        #region Simple properties
        // simple properties
        [ScVal("Angle", Format = "0.##")]
        public double Angle { set; get; }
        /// <summary>
        /// These three discharge coefficient flags, along with cd.user, delta, H and the tapping
        /// flags, carry IsOutput = false, unlike most other attributed properties here.
        /// </summary>
        [ScBool("cd.asmeptc", IsOutput = false)]
        public bool ASMEDischargeCoefficient { set; get; }
        [ScBool("cd.iso5167", IsOutput = false)]
        public bool ISODischargeCoefficient { set; get; }
        [ScBool("cd.isuser", IsOutput = false)]
        public bool FixedDischargeCoefficient { set; get; }
        [ScVal("cd.user", Format = "0.000", IsOutput = false)]
        public double FixedDischargeCoefficientVal { set; get; }
        [ScVal("delta", Format = "0.000", IsOutput = false)]
        public double delta { set; get; }
        [ScAttribute("Desc")]
        public string Description { set; get; }
        [ScQuantity("flowa", UnitType = UnitConverter.AREA, Format = "#,0.000")]
        public Quantity FlowArea { set; get; }
        /// <summary>
        /// Builds the key from the current Name and the literal "orf", then passes false as
        /// GetBool's second argument. For an orifice named "FO-1" the key is "FO-1.orf.i.isspare".
        /// </summary>
        public override bool IsSpare { get { return db.GetBool(String.Format("{0}.{1}.i.isspare", this.Name, "orf"), false); } }
        [ScVal("H", Format = "0.000", IsOutput = false)]
        public double OverallHeatTransferCoeff { set; get; }
        [ScAttribute("Kl")]
        public double Kl { set; get; }
        [ScAttribute("Kid")]
        public double Kid { set; get; }
        [ScAttribute("Kinf")]
        public double Kinf { set; get; }
        [ScQuantity("Length", UnitType = UnitConverter.LENGTH)]
        public Quantity LengthOrThickness { set; get; }
        /// <summary>
        /// The getter always returns an empty string, and the setter discards any value assigned to
        /// it.
        /// </summary>
        public override string Location { get { return string.Empty; } set { } }
        [ScAttribute("Material")]
        public string Material { set; get; }      
        [ScAttribute("Mnf")]
        public string Manufacturer { set; get; }
        /// <summary>
        /// LinkedToVessel has no Sc attribute, unlike its neighbours, so no entry key is declared
        /// for it.
        /// </summary>
        public bool LinkedToVessel { set; get; }
        [ScAttribute("Model")]
        public string Model { set; get; }
        [ScAttribute("Name")]
        public string Name { set; get; }
        [ScAttribute("Nps")]
        public string Nps { set; get; }
        [ScQuantity("Od", UnitType = UnitConverter.LENGTH, Format = "#,0.000")]
        public Quantity FlowDiameter { set; get; }
        [ScQuantity("Preset", UnitType = UnitConverter.PRES, Format = "#,0.000")]
        public Quantity Preset { set; get; }
        [ScQuantity("Pset", UnitType = UnitConverter.PRES, Format = "#,0.000")]
        public Quantity Pset { set; get; }
        [ScAttribute("Schd")]
        public string Schd { set; get; }
        [ScVal("Solver")]
        public double PipingFlowSolver { get; set; }
        [ScBool("tapping.corner", IsOutput = false)]
        public bool CornerTappings { set; get; }
        [ScBool("tapping.d1d2", IsOutput = false)]
        public bool DAndD2Tappings { set; get; }
        [ScBool("tapping.flange", IsOutput = false)]
        public bool FlangeTappings { set; get; }
        [ScAttribute("Edit")]
        public int Edit { set; get; }
        [ScAttribute("Npsi")]
        public string Npsi { set; get; }
        [ScAttribute("Schdi")]
        public string Schdi { set; get; }
        [ScAttribute("Id")]
        public double IDi { set; get; }
        [ScAttribute("Od")]
        public double ODi { set; get; }
        [ScAttribute("Areai")]
        public double Areai { set; get; }
        [ScAttribute("WallThicknessi")]
        public double WallThicknessi { set; get; }
        [ScAttribute("Npso")]
        public string Npso { set; get; }
        [ScAttribute("Schdo")]
        public string Schdo { set; get; }
        [ScAttribute("IDo")]
        public double IDo { set; get; }
        [ScAttribute("ODo")]
        public double ODo { set; get; }
        [ScAttribute("Areao")]
        public double Areao { set; get; }
        [ScAttribute("WallThicknesso")]
        public double WallThicknesso { set; get; }

        #endregion

        #region Collection properties
        // collection properties
        public List<double> NumberOfFittings { get; } = new List<double>();
        #endregion

        #region Complex properties
        // complex properties
        [ScAttribute("MinFlowArea")]
        public double MinFlowArea { get; set; }
        /// <summary>
        /// Length declares the same "Length" key and LENGTH unit type as LengthOrThickness.
        /// </summary>
        [ScQuantity("Length", UnitType = UnitConverter.LENGTH)]
        public Quantity Length { set; get; }
        /// <summary>
        /// The format keeps up to nine decimals and forces none, so 0.000045 displays as 0.000045
        /// instead of rounding to 0.000 the way the "#,0.000" formats would.
        /// </summary>
        [ScQuantity("eps", UnitType = UnitConverter.LENGTH, Format = "0.#########")]
        public Quantity Roughness { set; get; }
            #endregion
    }

    #endregion
}

/*
 * Pump is the report model for a pump with key "pump", and it follows the same pattern as
 * Compressor. It derives from BaseReliefDevice, implements IReliefDevice and IPipingElement, and
 * exposes its settings as properties tagged with key strings. Unlike in Compressor, Angle,
 * Roughness and Type here are settable stored values, and Angle carries a display format. Schdi
 * and Schdo carry no attribute here. IsSpare alone reads db on access.
 */
using System;
using System.Collections.Generic;
using calnoVio.ioUnit;
using calnoVio.ScObj.Attributes;
using calnoVio.Report.Model.PidElements;

namespace calnoVio.Report.Model
{
	public class Pump : BaseReliefDevice, IReliefDevice, IPipingElement
	{
        /// <summary>
        /// Same "flow" string that Compressor returns from theUnitSystem.
        /// </summary>
        private const string modelUnitSystem = "flow";
        public Pump(string name) : base(name, true)
        {
        }

        public string theUnitSystem() { return modelUnitSystem; }

        public override string Key
		{
            get { return "pump"; }
        }

        /// <summary>
        /// "0.##" is a .NET custom numeric pattern keeping at most two decimals, so 3.14159 would
        /// read 3.14 and 2.0 would read 2.
        /// </summary>
        [ScValAttribute("Angle", false, Format = "0.##")] public double Angle { get; set; }
        [ScAttribute("Calc", false, true)] public double Calc { get; set; }
        [ScAttribute("deltai", false, true)] public double InletWallThickness { get; set; }
        [ScAttribute("deltao", false, true)] public double OutletWallThickness { get; set; }
        [ScAttribute("Desc", false, true)] public string Description { get; set; }
        [ScAttribute("Edit", false, true)] public int Edit { get; set; }
        [ScAttribute("flowai", false, true)] public double InletFlowArea { get; set; }
        [ScAttribute("flowao", false, true)] public double OutletFlowArea { get; set; }
        [ScAttribute("Id", false, true)] public double InletInsideDiameter { get; set; }
        [ScAttribute("Length", false, true)] public double PumpLength { get; set; }
        /// <summary>
        /// Typed double here, whereas Compressor binds the same "Manuf" key to a string.
        /// </summary>
        [ScAttribute("Manuf", false, true)] public double Manuf { get; set; }
        /// <summary>
        /// Here "meff" maps to mechanical efficiency, while Compressor maps "meff" to
        /// ThermodynamicEfficiency and "meff.mech" to MechanicalEfficiency.
        /// </summary>
        [ScAttribute("meff", false, true)] public double MechanicalEfficiency { get; set; }
        [ScAttribute("Name", false, true)] public string PumpName { get; set; }
        /// <summary>
        /// InletNominalPipeSize and Npsi share the "Npsi" key, and the next pair shares "Npso".
        /// </summary>
        [ScAttribute("Npsi", false, true)] public string InletNominalPipeSize { get; set; }
        [ScAttribute("Npsi", false, true)] public string Npsi { get; set; }
        [ScAttribute("Npso", false, true)] public string OutletNominalPipeSize { get; set; }
        [ScAttribute("Npso", false, true)] public string Npso { get; set; }
        [ScAttribute("Od", false, true)] public double OutletInsideDiameter { get; set; }
        [ScAttribute("odi", false, true)] public double InletOutsideDiameter { get; set; }
        [ScAttribute("odo", false, true)] public double OutletOutsideDiameter { get; set; }
        [ScAttribute("peff", false, true)] public double ActualPumpEfficiency { get; set; }
        [ScAttribute("peffopt", false, true)] public bool EstimateActualPumpEfficiency { get; set; }
        [ScAttribute("php", false, true)] public double PumpElectricHorsepower { get; set; }
        [ScAttribute("pout", false, true)] public double PumpOutputPressure { get; set; }
        [ScAttribute("Schdi", false, true)] public string InletPipingSchedule { get; set; }
        [ScAttribute("Schdo", false, true)] public string OutletPipingSchedule { get; set; }
        [ScAttribute("Slist", false, true)] public double Slist { get; set; }
        [ScAttribute("Type", false, true)] public string Type { get; set; }

        /// <summary>
        /// Backing field with no extra logic in either accessor. Its "equip" key differs only by
        /// case from the "Equip" key on Location.
        /// </summary>
        private string associatedEquipment;
        [ScAttribute("equip", false, true)]
        public string AssociatedEquipment
        {
            set
            {
                associatedEquipment = value;
            }

            get
            {
                return associatedEquipment;
            }
        }

        /// <summary>
        /// No attribute, so it stays null until a caller assigns it.
        /// </summary>
        public Quantity Roughness { get; set; }
        /// <summary>
        /// Built from the same "pump" segment as Key. For a pump named P1 it reads
        /// "P1.pump.i.isspare", with false supplied as the default, on every access.
        /// </summary>
        public override bool IsSpare { get { return db.GetBool($"{Name}.pump.i.isspare", false); } }

        [ScAttribute("Equip", false, true)]
        public override string Location { get; set; }

        /// <summary>
        /// Inner and outer dimension keys for inlet and outlet, separate from the "Id", "odi",
        /// "flowai" and "deltai" keys above.
        /// </summary>
        [ScAttribute("IDi", false, true)]
        public double IDi { get; set; }
        [ScAttribute("ODi", false, true)]
        public double ODi { get; set; }
        [ScAttribute("Areai", false, true)]
        public double Areai { get; set; }
        [ScAttribute("WallThicknessi", false, true)]
        public double WallThicknessi { get; set; }
        [ScAttribute("IDo", false, true)]
        public double IDo { get; set; }
        [ScAttribute("ODo", false, true)]
        public double ODo { get; set; }
        [ScAttribute("Areao", false, true)]
        public double Areao { get; set; }
        [ScAttribute("WallThicknesso", false, true)]
        public double WallThicknesso { get; set; }
        /// <summary>
        /// Has no attribute and nothing here fills it, so it reads empty.
        /// </summary>
        public List<double> NumberOfFittings { get; } = new List<double>();
        [ScAttribute("MinFlowArea", false, true)]
        public double MinFlowArea { get; set; }

        /// <summary>
        /// Shares the "Length" key with the double PumpLength, but as a Quantity with UnitType
        /// LENGTH.
        /// </summary>
        [ScQuantity("Length", false, UnitType = UnitConverter.LENGTH)]
        public Quantity Length { get; set; }


        /// <summary>
        /// LinkedToVessel, Schdi and Schdo carry no attribute, so no key is attached to them.
        /// </summary>
        public bool LinkedToVessel { get; set; }
        public string Schdi { get; set; }
        public string Schdo { get; set; }

        /// <summary>
        /// Explicit implementations, so both interfaces return the base class's name.
        /// </summary>
        string IReliefDevice.Name => base.Name;
        string IPipingElement.Name => base.Name;
    }
}

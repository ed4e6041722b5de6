/*
 * Compressor is the report model for a compressor or turbine entry with key "comp". It exposes its
 * settings as properties, each tagged with a key string through ScAttribute. It derives from
 * BaseReliefDevice and implements both IReliefDevice and IPipingElement, so one object can serve
 * as a relief device and as a piping element. The piping members Angle, Roughness and Type return
 * fixed values rather than stored ones. IsSpare is the only member that queries db on access; the
 * rest are plain auto-properties.
 */
using System;
using System.Collections.Generic;
using calnoVio.ioUnit;
using calnoVio.ScObj.Attributes;
using calnoVio.Report.Model.PidElements;

namespace calnoVio.Report.Model
{
    public class Compressor : BaseReliefDevice, IReliefDevice, IPipingElement
    {
        /// <summary>
        /// Constant handed back by theUnitSystem; Pump returns the same "flow" string.
        /// </summary>
        private const string modelUnitSystem = "flow";
        public Compressor(string name) : base(name, true)
        {
        }

        public string theUnitSystem() { return modelUnitSystem; }

        /// <summary>
        /// IsSpare below does not build its lookup key from this value; it reads under the "cvl"
        /// segment instead.
        /// </summary>
        public override string Key
        {
            get { return "comp"; }
        }

        /// <summary>
        /// Every ScAttribute in this class passes the same false, true pair after its key, so only
        /// the key string tells the entries apart.
        /// </summary>
        [ScAttribute("Name", false, true)]
        public string CompressorName { get; set; }
        [ScAttribute("Manuf", false, true)]
        public string Manufacturer { get; set; }
        [ScAttribute("Desc", false, true)]
        public string Description { get; set; }

        [ScAttribute("Npsi", false, true)]
        public string InletNominalPipeSize { get; set; }

        [ScAttribute("Npso", false, true)]
        public string OutletNominalPipeSize { get; set; }

        [ScAttribute("Schdi", false, true)]
        public string InletPipingSchedule { get; set; }
        [ScAttribute("Schdo", false, true)]
        public string OutletPipingSchedule { get; set; }

        [ScAttribute("meff", false, true)]
        public double ThermodynamicEfficiency { get; set; }
        [ScAttribute("meff.mech", false, true)]
        public double MechanicalEfficiency { get; set; }
        [ScAttribute("DesignP", false, true)]
        public double CompressorDesignPressure { get; set; }
        [ScAttribute("Length", false, true)]
        public double CompressorLength { get; set; }
        [ScAttribute("pout", false, true)]
        public double CompressorOutputPressure { get; set; }

        /// <summary>
        /// Tagged "php", the key that Pump binds to PumpElectricHorsepower.
        /// </summary>
        [ScAttribute("php", false, true)]
        public double LastSolution { get; set; }
        [ScAttribute("meff.isPoly", false, true)]
        public bool Polytropic { get; set; }
        [ScAttribute("isKinetic", false, true)]
        public bool ConsiderFlowKineticEnergy { get; set; }
        /// <summary>
        /// The "after." keys form three flag/value pairs: after.isT with after.T, after.isq with
        /// after.qdot, and after.isQ with after.Qdot. The specific-duty and duty pairs differ only
        /// by letter case.
        /// </summary>
        [ScAttribute("after.isT", false, true)]
        public bool SetAfterCoolerHeaterTemperature { get; set; }
        [ScAttribute("after.T", false, true)]
        public double Temperature { get; set; }
        [ScAttribute("after.isq", false, true)]
        public bool SetAfterCoolerHeaterSpecificDuty { get; set; }
        [ScAttribute("after.qdot", false, true)]
        public double SpecificDuty { get; set; }
        [ScAttribute("after.isQ", false, true)]
        public bool SetAfterCoolerHeaterDuty { get; set; }
        [ScAttribute("after.Qdot", false, true)]
        public double Duty { get; set; }

        [ScAttribute("odi", false, true)] public double InletOutsideDiameter { get; set; }
        [ScAttribute("odo", false, true)] public double OutletOutsideDiameter { get; set; }
        [ScAttribute("Id", false, true)] public double InletInsideDiameter { get; set; }
        [ScAttribute("Od", false, true)] public double OutletInsideDiameter { get; set; }
        [ScAttribute("deltai", false, true)] public double InletWallThickness { get; set; }
        [ScAttribute("deltao", false, true)] public double OutletWallThickness { get; set; }
        [ScAttribute("flowai", false, true)] public double InletFlowArea { get; set; }
        [ScAttribute("flowao", false, true)] public double OutletFlowArea { get; set; }

        /// <summary>
        /// No attribute, so it is tied to no key and stays false unless a caller sets it.
        /// </summary>
        public bool LinkedToVessel { get; set; }


        /// <summary>
        /// Queries db on every read rather than caching, using "&lt;Name&gt;.cvl.i.isspare" with
        /// false supplied as the default. For a compressor named C1 the key is "C1.cvl.i.isspare".
        /// </summary>
        public override bool IsSpare
        {
            get { return db.GetBool($"{Name}.cvl.i.isspare", false); }
        }

        /// <summary>
        /// Overrides the base Location and binds it to the capitalised "Equip" key.
        /// </summary>
        [ScAttribute("Equip", false, true)]
        public override string Location { get; set; }

        [ScAttribute("Edit", false, true)]
        public int Edit { get; set; }

        /// <summary>
        /// Npsi and Schdi repeat the keys already on InletNominalPipeSize and InletPipingSchedule,
        /// so two properties carry each key. The same holds for Npso and Schdo below.
        /// </summary>
        [ScAttribute("Npsi", false, true)]
        public string Npsi { get; set; }
        [ScAttribute("Schdi", false, true)]
        public string Schdi { get; set; }
        /// <summary>
        /// IDi, ODi, Areai and WallThicknessi have keys of their own, distinct from the "Id",
        /// "odi", "flowai" and "deltai" keys used above.
        /// </summary>
        [ScAttribute("IDi", false, true)]
        public double IDi { get; set; }
        [ScAttribute("ODi", false, true)]
        public double ODi { get; set; }
        [ScAttribute("Areai", false, true)]
        public double Areai { get; set; }
        [ScAttribute("WallThicknessi", false, true)]
        public double WallThicknessi { get; set; }

        [ScAttribute("Npso", false, true)]
        public string Npso { get; set; }
        [ScAttribute("Schdo", false, true)]
        public string Schdo { get; set; }
        [ScAttribute("IDo", false, true)]
        public double IDo { get; set; }
        [ScAttribute("ODo", false, true)]
        public double ODo { get; set; }
        [ScAttribute("Areao", false, true)]
        public double Areao { get; set; }
        [ScAttribute("WallThicknesso", false, true)]
        public double WallThicknesso { get; set; }
        public List<double> NumberOfFittings { get; }
        [ScAttribute("MinFlowArea", false, true)]
        public double MinFlowArea { get; set; }


        /// <summary>
        /// Second member tagged "Length", this one a Quantity with UnitType LENGTH, beside the
        /// double CompressorLength.
        /// </summary>
        [ScQuantity("Length", false, UnitType = UnitConverter.LENGTH)]
        public Quantity Length { get; set; }

        /// <summary>
        /// Fixed at NaN, so a caller reading Angle through IPipingElement must handle a non-number.
        /// </summary>
        public double Angle => double.NaN;

        /// <summary>
        /// Always null for a compressor; consumers of IPipingElement need a null check before using
        /// it.
        /// </summary>
        public Quantity Roughness => null;

        public string Type => "Compressor/Turbine";

        /// <summary>
        /// Explicit implementations, so both interfaces report the name held by the base class.
        /// </summary>
        string IReliefDevice.Name => base.Name;
        string IPipingElement.Name => base.Name;
    }
}

/*
 * Holds the data of one control valve for reporting: identity, construction details, sizing
 * coefficients, travel limits and inlet and outlet pipe connection geometry. Most members are
 * properties tagged with Sc attributes that pair each property with a short key. Quantity values
 * also carry a unit type number and sometimes a display format, for code that reads these
 * attributes to use. The class builds on BaseReliefDevice and reports its kind through Key as
 * "cvl". IsSpare is not stored; each read queries the inherited db. Several public properties wrap
 * fields that are themselves public, so the field and the property always show the same value.
 */
using System;
using System.Collections.Generic;



using calnoVio.ioUnit;
using calnoVio.Report.Model.PidElements;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;



namespace calnoVio.Report.Model
{
    public class CVL : BaseReliefDevice, IReliefDevice, IPipingElement
    {
        /// <summary>
        /// Shared by every instance, so all CVL objects report "flow" as their unit system.
        /// </summary>
        public const string modelUnitSystem = "flow";
        /// <summary>
        /// Backing store for Name, left public, so writing either the field or the property changes
        /// the same value.
        /// </summary>
        public string name;
        private string associatedEquipment;
        public string generalDescription;
        public bool valveMechanicalStop;
        private double cVInitialPosition;

        /// <summary>
        /// Instance method returning the static constant, giving callers that hold an object the
        /// same answer as reading CVL.modelUnitSystem.
        /// </summary>
        public string theUnitSystem()
        {
            return CVL.modelUnitSystem;
        }

        /// <summary>
        /// Passes the name and true to the base constructor first, then copies the name into the
        /// local field, so Name returns the constructor argument until it is set again.
        /// </summary>
        public CVL(string name)
          : base(name, true)
        {
            this.name = name;
        }

        public string Type { get; private set; }
        public bool LinkedToVessel { get; set; }

        /// <summary>
        /// Constant for every instance regardless of Name; the same text appears as a literal
        /// inside the key that IsSpare looks up.
        /// </summary>
        public override string Key
        {
            get
            {
                return "cvl";
            }
        }

        [ScAttribute("Name", false, true)]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Keyed "LastCVL" and stored apart from Name, so setting one does not change the other.
        /// </summary>
        [ScAttribute("LastCVL", false, true)]
        public string CVName { get; set; }

        [ScAttribute("equip", false, true)]
        public string AssociatedEquipment
        {
            get
            {
                return this.associatedEquipment;
            }
            set
            {
                this.associatedEquipment = value;
            }
        }

        [ScAttribute("Desc", false, true)]
        public string GeneralDescription
        {
            get
            {
                return this.generalDescription;
            }
            set
            {
                this.generalDescription = value;
            }
        }

        [ScAttribute("Class", false, true)]
        public string ControlValveNumericID { get; set; }

        [ScAttribute("Mnf", false, true)]
        public string Manufacturer { get; set; }

        [ScAttribute("Model", false, true)]
        public string ModelNumber { get; set; }

        [ScAttribute("Serial", false, true)]
        public string SerialNumber { get; set; }

        [ScAttribute("Material", false, true)]
        public string MaterialOfConstruction { get; set; }

        [ScAttribute("Service", false, true)]
        public string FlowService { get; set; }

        [ScAttribute("FlowDir", false, true)]
        public string FlowDirection { get; set; }

        [ScAttribute("FailPosition", false, true)]
        public string FailPosition { get; set; }

        [ScAttribute("ActuatorType", false, true)]
        public string ActuatorType { get; set; }

        [ScAttribute("BodyType", false, true)]
        public string BodyType { get; set; }

        [ScAttribute("Bonnet", false, true)]
        public string BonnetType { get; set; }

        [ScAttribute("PackingType", false, true)]
        public string PackingType { get; set; }

        [ScAttribute("PackingMaterial", false, true)]
        public string PackingMaterial { get; set; }

        [ScAttribute("TrimType", false, true)]
        public string TrimType { get; set; }

        [ScAttribute("TrimFlow", false, true)]
        public string TrimCharactaristic { get; set; }

        /// <summary>
        /// Wraps the public valveMechanicalStop field, so the property and the field read and write
        /// the same value.
        /// </summary>
        [ScAttribute("mstop", false, true)]
        public bool ValveMechanicalStop
        {
            get
            {
                return this.valveMechanicalStop;
            }
            set
            {
                this.valveMechanicalStop = value;
            }
        }

        /// <summary>
        /// Backed by a private auto-property rather than a field, so each read and write passes
        /// through a second accessor pair that holds the same value.
        /// </summary>
        [ScAttribute("isrotary", false, true)]
        public bool ValveRotaryDevice
        {
            get
            {
                return this.valveRotaryDevice;
            }
            set
            {
                this.valveRotaryDevice = value;
            }
        }

        private bool valveRotaryDevice { get; set; }

        [ScAttribute("trimbal", false, true)]
        public bool TrimBalanced
        {
            get
            {
                return this.trimBalanced;
            }
            set
            {
                this.trimBalanced = value;
            }
        }

        /// <summary>
        /// Public auto-property that stores TrimBalanced, so both names always read the same value.
        /// </summary>
        public bool trimBalanced { get; set; }

        /// <summary>
        /// Travel limits are whole-number percentages; nothing here keeps MinPercentTravel below
        /// MaxPercentTravel or within 0 to 100.
        /// </summary>
        [ScAttribute("lmin", false, true)]
        public int MinPercentTravel { get; set; }

        [ScAttribute("lmax", false, true)]
        public int MaxPercentTravel { get; set; }

        /// <summary>
        /// Like every Quantity property here, this starts as null until assigned. Both flange
        /// pressures carry UnitType 8, area values use 0, and length-like values (Length,
        /// Roughness, diameters, wall thicknesses) use 5.
        /// </summary>
        [ScQuantityAttribute("inr", false, UnitType = 8)]
        public Quantity InletFlangePressure { get; set; }

        [ScQuantityAttribute("outr", false, UnitType = 8)]
        public Quantity OutletFlangePressure { get; set; }

        [ScQuantityAttribute("Ap", false, UnitType = 0)]
        public Quantity FlowAreaInitialPosition { get; set; }

        /// <summary>
        /// Wraps the private cVInitialPosition field under the attribute key "Cd100".
        /// </summary>
        [ScAttribute("Cd100", false, true)]
        public double CVInitialPosition
        {
            get
            {
                return this.cVInitialPosition;
            }
            set
            {
                this.cVInitialPosition = value;
            }
        }

        [ScAttribute("Cg100", false, true)]
        public double CGFullyOpen { get; set; }

        [ScQuantityAttribute("flowa", false, UnitType = 0)]
        public Quantity PortFlowArea { get; set; }

        [ScAttribute("XT", false, true)]
        public double XT { get; set; }

        [ScAttribute("FL", false, true)]
        public double FL { get; set; }

        [ScAttribute("FD", false, true)]
        public double FD { get; set; }

        [ScAttribute("position", false, true)]
        public double ValveInitialPosition { get; set; }

        [ScQuantityAttribute("Cfl", false, UnitType = 0)]
        public Quantity CoefficientLiquidFlow { get; set; }

        [ScQuantityAttribute("Cfv", false, UnitType = 0)]
        public Quantity CoefficientVaporTwoPhaseFlow { get; set; }

        /// <summary>
        /// Uses ScValAttribute instead of the plain or quantity form. In .NET custom format syntax,
        /// "0.##" keeps at most two decimals, so 12.3456 would render as "12.35" and 30.0 as "30".
        /// </summary>
        [ScValAttribute("Angle", false, Format = "0.##")]
        public double Angle { get; set; }

        [ScQuantityAttribute("Length", false, UnitType = 5)]
        public Quantity Length { get; set; }

        [ScAttribute("zeta", false, true)]
        public double TwoPhaseMultiplier { get; set; }

        [ScAttribute("eta", false, true)]
        public double TwoPhaseExponent { get; set; }

        [ScAttribute("PipeSolver", false, true)]
        public bool KBasedPipeSolver { get; set; }

        [ScAttribute("Kinf", false, true)]
        public double AdditionalCalVelocity { get; set; }

        /// <summary>
        /// Nine optional decimals keep very small roughness values visible. For example, 0.0000457
        /// formats as "0.0000457", where "0.######" would give "0.000046".
        /// </summary>
        [ScQuantityAttribute("eps", false, UnitType = 5, Format = "0.#########")]
        public Quantity Roughness { get; set; }

        [ScAttribute("Ap", false, true)]
        public double Ap { get; set; }

        [ScAttribute("Cv100", false, true)]
        public double Cv100 { get; set; }

        /// <summary>
        /// Inlet Pipe Connection
        /// </summary>
        [ScQuantityAttribute("odi", false, UnitType = 5, Format = "0.######")]
        public Quantity InPipeConnectionsOD { get; set; }

        /// <summary>
        /// The four inlet connection quantities share six-decimal formatting. ID, OD, wall
        /// thickness and flow area are each stored on their own; nothing in this class derives one
        /// from another.
        /// </summary>
        [ScQuantityAttribute("Id", false, UnitType = 5, Format = "0.######")]
        public Quantity InPipeConnectionsID { get; set; }

        [ScQuantityAttribute("deltai", false, UnitType = 5, Format = "0.######")]
        public Quantity InPipeConnectionsWallThickness { get; set; }

        [ScQuantityAttribute("flowai", false, UnitType = 0, Format = "0.######")]
        public Quantity InPipeConnectionsFlowArea { get; set; }

        /// <summary>
        /// Outlet Pipe Connection
        /// </summary>
        [ScQuantityAttribute("odo", false, UnitType = 5, Format = "0.######")]
        public Quantity OutPipeConnectionsOD { get; set; }

        /// <summary>
        /// Outlet counterpart of the inlet group; its inside diameter is keyed "Od", while the
        /// outside diameter uses "odo".
        /// </summary>
        [ScQuantityAttribute("Od", false, UnitType = 5, Format = "0.######")]
        public Quantity OutPipeConnectionsID { get; set; }

        [ScQuantityAttribute("deltao", false, UnitType = 5, Format = "0.######")]
        public Quantity OutPipeConnectionsWallThickness { get; set; }

        [ScQuantityAttribute("flowao", false, UnitType = 0, Format = "0.######")]
        public Quantity OutPipeConnectionsFlowArea { get; set; }

        [ScAttribute("UserCvRatio", false, true)]
        public double UserCvRatio { get; set; }

        [ScAttribute("UserTravel", false, true)]
        public double UserTravel { get; set; }

        /// <summary>
        /// Not cached: each read builds a key from Name and asks the inherited db for a bool,
        /// passing false as the default. For example, a valve named V1 queries "V1.cvl.i.isspare".
        /// </summary>
        public override bool IsSpare
        {
            get
            {
                return this.db.GetBool(string.Format("{0}.cvl.i.isspare", new object[1]
                {
          this.Name
                }), false);
            }
        }

        /// <summary>
        /// Overrides the base Location and binds it to the key "Equip". AssociatedEquipment is a
        /// separate property with its own storage, so setting one leaves the other unchanged.
        /// </summary>
        [ScAttribute("Equip", false, true)]
        public override string Location { get; set; }

        [ScAttribute("Edit", false, true)]
        public int Edit { get; set; }

        [ScAttribute("Npsi", false, true)]
        public string Npsi { get; set; }

        [ScAttribute("Schdi", false, true)]
        public string Schdi { get; set; }

        /// <summary>
        /// These plain double pipe values with i and o suffixes sit beside the Quantity-based
        /// connection properties above; neither set is computed from the other here.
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

        /// <summary>
        /// Get-only and created empty with each instance, so it is never null; callers add entries
        /// to this list rather than replacing it.
        /// </summary>
        public List<double> NumberOfFittings { get; } = new List<double>();

        /// <summary>
        /// Plain double rather than a Quantity, so no unit type or format is attached to it.
        /// </summary>
        [ScAttribute("MinFlowArea", false, true)]
        public double MinFlowArea { get; set; }
    }
}

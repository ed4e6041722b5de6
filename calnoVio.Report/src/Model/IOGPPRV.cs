/*
 * Holds one relief device's specification values for reporting and exposes them as properties.
 * Nearly every property is a stored value with a guarded setter and an attribute that carries a
 * key string and, for measured values, a unit type or a mass over time pair; vapor, liquid and
 * two-phase values sit in parallel sets. A few read-only properties instead build a key from the
 * vessel name given to the constructor, then fetch and convert a vessel value on every read.
 * GetAssociatedRD and GetOtherDevices reach outside the object, through the controlling pair's
 * piping and through the project's systems, and GetPropValue reads any public property by name.
 */
#region Using Directives

using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion Using Directives

namespace calnoVio.Report.Model
{
    /// <summary>
    /// Inherits ControllingPair and the db member from BaseReliefDevice, since both are used here
    /// unqualified without being declared, and overrides Key, IsSpare, Location and AfterRead from
    /// its base chain. IReliefDevice's Name is implemented explicitly further down.
    /// </summary>
    public class IOGPPRV : BaseReliefDevice, IReliefDevice
    {
        /// <summary>
        /// Passes the name and true to the base constructor and keeps the vessel name for the
        /// vessel-derived properties. Nothing checks the vessel name here; a null or unknown name
        /// only shows up later, when those properties build keys that the database lacks and fall
        /// back to NaN.
        /// </summary>
        public IOGPPRV(string name, string strInVesselName)
            : base(name, true)
        {
            strVesselName = strInVesselName;
        }
        /// <summary>
        /// Returns the same constant for every instance; no field or database value changes it.
        /// </summary>
        public string theUnitSystem()
        { return modelUnitSystem; }
        /// <summary>
        /// Assigned only in the constructor; it forms the first part of every vessel key, so a
        /// vessel named V1 gives keys such as V1.vessel.i.DesignP.
        /// </summary>
        private string strVesselName;
        private const string modelUnitSystem = "flow";

        /// <summary>
        /// Backs UseIOGPDatasheet, whose setter, unlike all the others in the region below, assigns
        /// without first comparing to the current value; for a bool the outcome is the same.
        /// </summary>
        private bool useIOGPDatasheet;
        /// <summary>
        /// These fields are written only through their property setters, so each holds its type's
        /// default (null for strings, 0 for doubles) until a setter stores a different value.
        /// </summary>
        private string iogp_conformity;
        private string iogp_project;
        private string iogp_plant;
        private string iogp_location;
        private string iogp_pid_reference;
        private string iogp_service_line;
        private string iogp_service;
        private string iogp_pilot_model;
        private string iogp_pilot_sense;
        private Quantity iogp_pilot_size;
        private string iogp_pilot_vent;
        private string iogp_valve_model;
        private string iogp_valve_nozzle;
        private string iogp_valve_bonnet;
        private string iogp_valve_seat;
        private Quantity iogp_valve_inlet_flange_size;
        private string iogp_valve_inlet_flange_rating;
        private string iogp_valve_inlet_flange_facing;
        private Quantity iogp_valve_outlet_flange_size;
        private string iogp_valve_outlet_flange_rating;
        private string iogp_valve_outlet_flange_facing;
        private Quantity iogp_valve_restricted_lift;
        private string iogp_cap_type;
        private string iogp_lifting_lever;
        private string iogp_test_connector;
        private string iogp_test_gag;
        private string iogp_test_indicator;
        private string iogp_backF_preventer;
        private string iogp_pilot_filter;
        private string iogp_sizing_case;
        private string iogp_prv_manufacturer;
        private string iogp_tag_number;
        private string iogp_design_type;
        private string iogp_environmental_corrosivity;
        private string iogp_corrosive_compounds;
        private string iogp_coating_system;
        private string iogp_rd_inlet;
        private Quantity iogp_set_pressure;
        private Quantity iogp_cold_pressure;
        private Quantity iogp_operating_temperature;
        private string iogp_uv_stamp;
        private string iogp_regulations;
        private string iogp_nace_compliance;
        private string iogp_body_material;
        private string iogp_spring_material;
        private string iogp_explosive_grade;
        private string iogp_tubing;
        private Quantity iogp_effective_orifice_area;
        private string iogp_orifice_designation;
        private Quantity iogp_restricted_lift;
        private string iogp_fittings;
        /// <summary>
        /// Plain double with no unit object, unlike the Quantity fields around it.
        /// </summary>
        private double iogp_max_sound_pressure;
        private string iogp_vapor_fluid;
        /// <summary>
        /// DivQuantity fields back the capacity and mass flux properties, whose attributes pair a
        /// mass unit with a time unit.
        /// </summary>
        private DivQuantity iogp_vapor_required_capacity;
        private DivQuantity iogp_vapor_max_rated_capacity;
        private double iogp_vapor_Cd;
        private double iogp_vapor_MW;
        private double iogp_liquid_MW;
        private Quantity iogp_vapor_builtup_pressure;
        private Quantity iogp_vapor_super_backpressure;
        private Quantity iogp_vapor_super_backpressure_variable;
        private Quantity iogp_vapor_total_backpressure;
        private double iogp_vapor_blowdown_percent;
        private Quantity iogp_vapor_relieving_temperature;
        private double iogp_vapor_Z;
        private Quantity iogp_vapor_allowable_pressure;
        private double iogp_vapor_specific_heat;
        private Quantity iogp_vapor_effective_area;
        private string iogp_vapor_blowdown;
        private string iogp_liquid_fluid;
        private DivQuantity iogp_liquid_required_capacity;
        private Quantity iogp_liquid_viscosity;
        private DivQuantity iogp_liquid_max_rated_capacity;
        private double iogp_liquid_Cd;
        private double iogp_liquid_relative_density;
        private double iogp_vapor_relative_density;
        private double iogp_2p_relative_density;
        private Quantity iogp_liquid_builtup_pressure;
        private Quantity iogp_liquid_super_backpressure;
        private Quantity iogp_liquid_super_backpressure_variable;
        private Quantity iogp_liquid_total_backpressure;
        private double iogp_liquid_blowdown_percent;
        private Quantity iogp_liquid_relieving_temperature;
        private Quantity iogp_liquid_allowable_pressure;
        private Quantity iogp_liquid_effective_area;
        private string iogp_liquid_blowdown;
        private string iogp_2p_fluid;
        private string iogp_2p_fluid_state;
        private string iogp_vapor_fluid_state;
        private string iogp_liquid_fluid_state;
        private DivQuantity iogp_2p_required_capacity;
        private DivQuantity iogp_2p_max_rated_capacity;
        private double iogp_2p_Cd;
        private Quantity iogp_2p_builtup_pressure;
        private Quantity iogp_2p_super_backpressure;
        private Quantity iogp_2p_super_backpressure_variable;
        private Quantity iogp_2p_total_backpressure;
        private double iogp_2p_blowdown_percent;
        private DivQuantity iogp_2p_massflux;
        private Quantity iogp_2p_viscosity;
        private Quantity iogp_vapor_viscosity;
        private Quantity iogp_2p_relieving_temperature;
        private Quantity iogp_2p_allowable_pressure;
        private Quantity iogp_2p_effective_area;
        private string iogp_2p_blowdown;
        /// <summary>
        /// These two lack the iogp prefix and are bound to their own keys, separate from the
        /// per-phase built-up pressure and fluid state fields above.
        /// </summary>
        private Quantity builtup_pressure;
        private string fluid_state;

        /// <summary>
        /// Auto-property with no logic; nothing in this class reads or writes it.
        /// </summary>
        public bool LinkedToVessel { get; set; }
        /// <summary>
        /// Fixed for every instance of this class, whatever the device's name or data.
        /// </summary>
        public override string Key => "prv";

        /// <summary>
        /// Queried on each access, not cached, under a key that starts with the device Name; false
        /// is passed as the fallback, so a device with no such entry counts as not spare. Example:
        /// a device named PSV-1 reads PSV-1.iogp.i.isspare. It uses the inherited db, while the
        /// vessel properties below go through SuperHelper.Db.
        /// </summary>
        public override bool IsSpare => db.GetBool($"{Name}.iogp.i.isspare", false);

        /// <summary>
        /// Plain auto-property override with no logic in this class.
        /// </summary>
        public override string Location { get; set; }

        /// <summary>
        /// base.Name is a non-virtual call, so code holding this object as IReliefDevice gets the
        /// base class Name even if a derived class overrides or hides Name.
        /// </summary>
        string IReliefDevice.Name => base.Name;

        /// <summary>
        /// GetType() gives the runtime type, so public properties added by derived classes are
        /// found too. GetProperty(string) matches the exact, case-sensitive name among public
        /// instance and static properties; if none matches it returns null and the GetValue call
        /// throws NullReferenceException, and a name matching more than one property throws
        /// AmbiguousMatchException. Value types come back boxed. Example: "Iogp_vapor_Cd" returns a
        /// boxed double, while "iogp_vapor_Cd" fails because that is a private field.
        /// </summary>
        public object GetPropValue(string propName)
        {
            // Passing null as the index list works only for non-indexed properties; for an indexer
            // GetValue throws TargetParameterCountException.
            return GetType().GetProperty(propName).GetValue(this, null);
        }

        public override void AfterRead()
        {
        }

        /// <summary>
        /// Associated RD with controlling PSV
        /// </summary>
        /// <returns>RD</returns>
        public RD GetAssociatedRD()
        {
            // Read once into a local, so the getter runs a single time for all the checks below.
            var cp = ControllingPair;

            // The null-conditional makes a null pair and a null CapSc take the same path: both
            // skip to the final return null.
            if (cp?.CapSc != null)
            {
                // A null piping also ends in null; the disk is looked for nowhere else.
                Piping p = cp.CapSc.Piping;
                if (p != null)
                {
                    // The inlet disk wins when both are set. Example: piping with both an inlet
                    // and an outlet RD returns the inlet one, and the outlet one only comes back
                    // when the inlet is null.
                    if (p.InletRD != null)
                        return p.InletRD;

                    if (p.OutletRD != null)
                        return p.OutletRD;
                }

            }

            // Reached when the pair, its CapSc, its piping or both disks are missing, so callers
            // must handle a null result.
            return null;
        }

        /// <summary>
        /// Other devices on the same system
        /// </summary>
        /// <returns>list of devices</returns>
        public List<IReliefDevice> GetOtherDevices()
        {
            // Stays null unless a matching sector with more than one device is found, so a lone
            // device and a device in no sector both return null, not an empty list.
            List<IReliefDevice> iogps = null;

            // Sectors are checked in list order and the loop stops at the first one that contains
            // this device, so a device listed in several sectors only sees the peers of the first.
            foreach (var sector in ProjectHelper.Project.SystemList)
            {
                // Contains uses the default equality of the element type, so any Equals override
                // on the devices decides the match.
                if (sector.PrimaryDeviceList.Contains(this))
                {
                    // Zero cannot happen here because the list holds this device; a count of 1
                    // means it is alone, and breaking leaves the result null.
                    if (sector.PrimaryDeviceList.Count <= 1)
                        break;

                    // The copy keeps the sector's own list intact when this device is removed; the
                    // devices themselves are shared, not cloned. Example: [A, this, B] gives [A,
                    // B].
                    iogps = new List<IReliefDevice>(sector.PrimaryDeviceList);
                    // Remove drops only the first equal entry, so a device listed twice would
                    // still appear once in the result.
                    iogps.Remove(this);
                    break;
                }

            }
            return iogps;
        }

        #region IOGP UI Gets
        /// <summary>
        /// Use IOGP Datasheet?
        /// </summary>
        [ScBool("spec.iogp.use_datasheet", false)]
        public bool UseIOGPDatasheet { get => useIOGPDatasheet; set => useIOGPDatasheet = value; }

        /// <summary>
        /// General Information
        /// </summary>
        [ScAttribute("spec.iogp.conformity", isOut: true)]
        public string Iogp_conformity { get => iogp_conformity; set 
            { if (value == iogp_conformity) return;
                // String == compares contents, so an equal string, or null over null, returns
                // before the write; every string setter below follows this same guard.
                iogp_conformity = value;
            }
        }
        /// <summary>
        /// General Information
        /// </summary>
        [ScAttribute("spec.iogp.project", isOut: true)]
        public string Iogp_project { get => iogp_project; set
            {
                if (value == iogp_project) return;
                iogp_project = value;
            }
        }
        /// <summary>
        /// General Information
        /// </summary>
        [ScAttribute("spec.iogp.plant", isOut: true)]
        public string Iogp_plant { get => iogp_plant; set
            {
                if (value == iogp_plant) return;
                iogp_plant = value;
            }
        }
        /// <summary>
        /// General Information
        /// </summary>
        [ScAttribute("spec.vloc", isOut: true)]
        public string Iogp_location { get => iogp_location; set
            {
                // Tagged spec.vloc and kept in its own field, separate from the Location override
                // above; setting one does not change the other.
                if (value == iogp_location) return;
                iogp_location = value;
            }
        }
        /// <summary>
        /// General Information
        /// </summary>
        [ScAttribute("spec.pid", isOut: true)]
        public string Iogp_pid_reference { get => iogp_pid_reference; set
            {
                if (value == iogp_pid_reference) return;
                iogp_pid_reference = value;
            }
        }
        /// <summary>
        /// General Information
        /// </summary>
        [ScAttribute("spec.iogp.service_line", isOut: true)]
        public string Iogp_service_line { get => iogp_service_line; set
            {
                if (value == iogp_service_line) return;
                iogp_service_line = value;
            }
        }
        /// <summary>
        /// General Information
        /// </summary>
        [ScAttribute("Service", isOut: true)]
        public string Iogp_service { get => iogp_service; set
            {
                if (value == iogp_service) return;
                iogp_service = value;
            }
        }
        /// <summary>
        /// Pilot
        /// </summary>
        [ScAttribute("Model", isOut: true)]
        public string Iogp_pilot_model { get => iogp_pilot_model; set
            {
                // Carries the same "Model" key as Iogp_valve_model, yet each property writes its
                // own field, so setting one leaves the other unchanged.
                if (value == iogp_pilot_model) return;
                iogp_pilot_model = value;
            }
        }
        /// <summary>
        /// Pilot
        /// </summary>
        [ScAttribute("spec.iogp.pilot_sense", isOut: true)]
        public string Iogp_pilot_sense { get => iogp_pilot_sense; set
            {
                if (value == iogp_pilot_sense) return;
                iogp_pilot_sense = value;
            }
        }
        /// <summary>
        /// Pilot
        /// </summary>
        [ScQuantity("spec.iogp.pilot_size", UnitType = UnitConverter.LENGTH)]
        public Quantity Iogp_pilot_size { get => iogp_pilot_size; set 
            {
                // For Quantity the guard uses whatever == that type defines, which is reference
                // identity if it overloads none, so a separate Quantity with equal contents may
                // still be stored.
                if (value == iogp_pilot_size) return;
                iogp_pilot_size = value;
            }
        }
        /// <summary>
        /// Pilot
        /// </summary>
        [ScAttribute("spec.iogp.pilot_vent", isOut: true)]
        public string Iogp_pilot_vent { get => iogp_pilot_vent; set
            {
                if (value == iogp_pilot_vent) return;
                iogp_pilot_vent = value;
            }
        }
        /// <summary>
        /// Main Valve
        /// </summary>
        [ScAttribute("Model", isOut: true)]
        public string Iogp_valve_model { get => iogp_valve_model; set
            {
                // Same "Model" key as Iogp_pilot_model; each keeps its own field.
                if (value == iogp_valve_model) return;
                iogp_valve_model = value;
            }
        }
        /// <summary>
        /// Main Valve
        /// </summary>
        [ScAttribute("spec.iogp.valve_nozzle", isOut: true)]
        public string Iogp_valve_nozzle { get => iogp_valve_nozzle; set
            {
                if (value == iogp_valve_nozzle) return;
                iogp_valve_nozzle = value;
            }
        }
        /// <summary>
        /// Main Valve
        /// </summary>
        [ScAttribute("spec.iogp.valve.bonnet", isOut: true)]
        public string Iogp_valve_bonnet { get => iogp_valve_bonnet; set
            {
                if (value == iogp_valve_bonnet) return;
                iogp_valve_bonnet = value;
            }
        }
        /// <summary>
        /// Main Valve
        /// </summary>
        [ScAttribute("spec.iogp.valve_seat", isOut: true)]
        public string Iogp_valve_seat { get => iogp_valve_seat; set
            {
                if (value == iogp_valve_seat) return;
                iogp_valve_seat = value;
            }
        }
        /// <summary>
        /// Main Valve
        /// </summary>
        [ScQuantity("spec.iogp.valve_inlet_flange_size", UnitType = UnitConverter.LENGTH)]
        public Quantity Iogp_valve_inlet_flange_size { get => iogp_valve_inlet_flange_size; set 
            {
                // Flange sizes, like the pilot size, are Quantity values tagged with a length
                // unit; inlet and outlet are stored independently.
                if (value == iogp_valve_inlet_flange_size) return;
                iogp_valve_inlet_flange_size = value;
            }
        }
        /// <summary>
        /// Main Valve
        /// </summary>
        [ScAttribute("spec.iogp.valve_inlet_flange_rating", isOut: true)]
        public string Iogp_valve_inlet_flange_rating { get => iogp_valve_inlet_flange_rating; set
            {
                if (value == iogp_valve_inlet_flange_rating) return;
                iogp_valve_inlet_flange_rating = value;
            }
        }
        /// <summary>
        /// Main Valve
        /// </summary>
        [ScAttribute("spec.iogp.valve_inlet_flange_facing", isOut: true)]
        public string Iogp_valve_inlet_flange_facing { get => iogp_valve_inlet_flange_facing; set
            {
                if (value == iogp_valve_inlet_flange_facing) return;
                iogp_valve_inlet_flange_facing = value;
            }
        }
        /// <summary>
        /// Main Valve
        /// </summary>
        [ScQuantity("spec.iogp.valve_outlet_flange_size", UnitType = UnitConverter.LENGTH)]
        public Quantity Iogp_valve_outlet_flange_size { get => iogp_valve_outlet_flange_size; set 
            {
                if (value == iogp_valve_outlet_flange_size) return;
                iogp_valve_outlet_flange_size = value;
            }
        }
        /// <summary>
        /// Main Valve
        /// </summary>
        [ScAttribute("spec.iogp.valve_outlet_flange_rating", isOut: true)]
        public string Iogp_valve_outlet_flange_rating { get => iogp_valve_outlet_flange_rating; set
            {
                if (value == iogp_valve_outlet_flange_rating) return;
                iogp_valve_outlet_flange_rating = value;
            }
        }
        /// <summary>
        /// Main Valve
        /// </summary>
        [ScAttribute("spec.iogp.valve_outlet_flange_facing", isOut: true)]
        public string Iogp_valve_outlet_flange_facing { get => iogp_valve_outlet_flange_facing; set
            {
                if (value == iogp_valve_outlet_flange_facing) return;
                iogp_valve_outlet_flange_facing = value;
            }
        }
        /// <summary>
        /// Main Valve
        /// </summary>
        [ScQuantity("lrest", UnitType = UnitConverter.LENGTH)]
        public Quantity Iogp_valve_restricted_lift { get => iogp_valve_restricted_lift; set 
            {
                // Shares the "lrest" key with Iogp_restricted_lift, while each keeps its own
                // field, and setting one does not update the other.
                if (value == iogp_valve_restricted_lift) return;
                iogp_valve_restricted_lift = value;
            }
        }
        /// <summary>
        /// The cap, lever, test and filter options below carry no summary but use the same
        /// key-tagged, guarded pattern as the properties above.
        /// </summary>
        [ScAttribute("spec.iogp.cap_type", isOut: true)]
        public string Iogp_cap_type { get => iogp_cap_type; set
            {
                if (value == iogp_cap_type) return;
                iogp_cap_type = value;
            }
        }
        [ScAttribute("spec.iogp.lifting_lever", isOut: true)]
        public string Iogp_lifting_lever { get => iogp_lifting_lever; set
            {
                if (value == iogp_lifting_lever) return;
                iogp_lifting_lever = value;
            }
        }
        [ScAttribute("spec.iogp.test_gag", isOut: true)]
        public string Iogp_test_gag { get => iogp_test_gag; set
            {
                if (value == iogp_test_gag) return;
                iogp_test_gag = value;
            }
        }
        [ScAttribute("spec.iogp.test_connector", isOut: true)]
        public string Iogp_test_connector { get => iogp_test_connector; set
            {
                if (value == iogp_test_connector) return;
                iogp_test_connector = value;
            }
        }
        [ScAttribute("spec.iogp.test_indicator", isOut: true)]
        public string Iogp_test_indicator { get => iogp_test_indicator; set
            {
                if (value == iogp_test_indicator) return;
                iogp_test_indicator = value;
            }
        }
        [ScAttribute("spec.iogp.backF_preventer", isOut: true)]
        public string Iogp_backF_preventer { get => iogp_backF_preventer; set
            {
                if (value == iogp_backF_preventer) return;
                iogp_backF_preventer = value;
            }
        }
        [ScAttribute("spec.iogp.pilot_filter", isOut: true)]
        public string Iogp_pilot_filter { get => iogp_pilot_filter; set
            {
                if (value == iogp_pilot_filter) return;
                iogp_pilot_filter = value;
            }
        }
        /// <summary>
        /// Shows the controlling pair scenario for this Valve
        /// </summary>
        [ScAttribute("spec.iogp.sizing_case", IsOutput = false)]
        public string Iogp_sizing_case { get => iogp_sizing_case; set
            {
                // Unlike the other string properties here, its attribute sets IsOutput = false by
                // name instead of passing isOut: true.
                if (value == iogp_sizing_case) return;
                iogp_sizing_case = value;
            }
        }
        /// <summary>
        /// PRV Manufacturer
        /// </summary>
        [ScAttribute("Mnf", isOut: true)]
        public string Iogp_prv_manufacturer { get => iogp_prv_manufacturer; set
            {
                if (value == iogp_prv_manufacturer) return;
                iogp_prv_manufacturer = value;
            }
        }
        /// <summary>
        /// Tagged with the "Name" key but stored in its own field; it is not tied to the base Name
        /// that IsSpare and IReliefDevice.Name use.
        /// </summary>
        [ScAttribute("Name", isOut: true)]
        public string Iogp_tag_number { get => iogp_tag_number; set
            {
                if (value == iogp_tag_number) return;
                iogp_tag_number = value;
            }
        }
        /// <summary>
        /// PRV type
        /// </summary>
        [ScAttribute("Type", isOut: true)]
        public string Iogp_design_type { get => iogp_design_type; set
            {
                if (value == iogp_design_type) return;
                iogp_design_type = value;
            }
        

        }
        /// <summary>
        /// The corrosion and coating entries are free strings; nothing in this class checks them
        /// against a set of allowed values.
        /// </summary>
        [ScAttribute("spec.iogp.environmental_corrosivity", isOut: true)]
        public string Iogp_environmental_corrosivity { get => iogp_environmental_corrosivity; set 
            {
                if (value == iogp_environmental_corrosivity) return;
                iogp_environmental_corrosivity = value;
            }
        }
        [ScAttribute("spec.iogp.corrosive_compounds", isOut: true)]
        public string Iogp_corrosive_compounds { get => iogp_corrosive_compounds; set 
            {
                if (value == iogp_corrosive_compounds) return;
                iogp_corrosive_compounds = value;
            }
        }

        [ScAttribute("spec.iogp.coating_system", isOut: true)]
        public string Iogp_coating_system { get => iogp_coating_system; set 
            {
                if (value == iogp_coating_system) return;
                iogp_coating_system = value;
            }
        }

        /// <summary>
        /// Determine whether a valve is a RuptureDisk
        /// </summary>
        [ScAttribute("spec.rd", isOut: true)]
        public string Iogp_rd_inlet { get => iogp_rd_inlet; set
            {
                // A stored string only; it is not filled from GetAssociatedRD, which finds a disk
                // through the controlling pair's piping instead.
                if (value == iogp_rd_inlet) return;
                iogp_rd_inlet = value;
            }
        }

        /// <summary>
        /// Has no field or Sc attribute: each read builds the key from strVesselName, fetches the
        /// value from SuperHelper.Db with NaN as the fallback and converts it with UnitTool.ToTemp.
        /// A null vessel name interpolates as empty, giving the key .vessel.i.DesignT.
        /// </summary>
        public double Iogp_min_design_temperature => UnitTool.ToTemp(SuperHelper.Db.GetVal($"{strVesselName}.vessel.i.DesignT", double.NaN));
        /// <summary>
        /// Read from the jacket maximum temperature key of the vessel and converted on each
        /// access, like the minimum. A missing key gives NaN before conversion.
        /// </summary>
        public double Iogp_max_design_temperature => UnitTool.ToTemp(SuperHelper.Db.GetVal($"{strVesselName}.vessel.i.Jacket.MaxT", double.NaN));
        /// <summary>
        /// Same read-and-convert pattern as the temperatures, converted with UnitTool.ToP instead
        /// of ToTemp.
        /// </summary>
        public double Iogp_design_pressure => UnitTool.ToP(SuperHelper.Db.GetVal($"{strVesselName}.vessel.i.DesignP", double.NaN));

        /// <summary>
        /// Minimum and maximum come from the separate NormalP and MaxP keys; nothing here checks
        /// that the first does not exceed the second.
        /// </summary>
        public double Iogp_min_operating_pressure => UnitTool.ToP(SuperHelper.Db.GetVal($"{strVesselName}.vessel.i.NormalP", double.NaN));
        public double Iogp_max_operating_pressure => UnitTool.ToP(SuperHelper.Db.GetVal($"{strVesselName}.vessel.i.MaxP", double.NaN));
        /// <summary>
        /// Its attribute passes a positional false after the key, unlike the other ScQuantity tags;
        /// the setter keeps the usual guard.
        /// </summary>
        [ScQuantity("Pset", false, UnitType = UnitConverter.PRES)]
        public Quantity Iogp_set_pressure { get => iogp_set_pressure; set 
            {
                if (value == iogp_set_pressure) return;
                iogp_set_pressure = value;
            }
        }

        [ScQuantity("spec.iogp.cold_pressure", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_cold_pressure { get => iogp_cold_pressure; set 
            {
                if (value == iogp_cold_pressure) return;
                iogp_cold_pressure = value;
            }
        }

        /// <summary>
        /// A stored value under spec.tempm with a temperature unit; it is not read from the vessel
        /// like the design temperatures above.
        /// </summary>
        [ScQuantity("spec.tempm", UnitType = UnitConverter.TEMP)]
        public Quantity Iogp_operating_temperature { get => iogp_operating_temperature; set 
            {
                if (value == iogp_operating_temperature) return;
                iogp_operating_temperature = value;
            }
        }
        [ScAttribute("spec.iogp.uv_stamp", isOut: true)]
        public string Iogp_uv_stamp { get => iogp_uv_stamp; set
            {
                if (value == iogp_uv_stamp) return;
                iogp_uv_stamp = value;
            }
        }
        [ScAttribute("spec.iogp.regulations", isOut: true)]
        public string Iogp_regulations { get => iogp_regulations; set
            {
                if (value == iogp_regulations) return;
                iogp_regulations = value;
            }
        }
        /// <summary>
        /// Compliance, material, grade and tubing entries are likewise plain strings with no
        /// validation in this class.
        /// </summary>
        [ScAttribute("spec.iogp.nace_compliance", isOut: true)]
        public string Iogp_nace_compliance { get => iogp_nace_compliance; set
            {
                if (value == iogp_nace_compliance) return;
                iogp_nace_compliance = value;
            }
        }
        [ScAttribute("Material", isOut: true)]
        public string Iogp_body_material { get => iogp_body_material; set
            {
                if (value == iogp_body_material) return;
                iogp_body_material = value;
            }
        }
        [ScAttribute("spec.iogp.spring_material", isOut: true)]
        public string Iogp_spring_material { get => iogp_spring_material; set
            {
                if (value == iogp_spring_material) return;
                iogp_spring_material = value;
            }
        }
        [ScAttribute("spec.iogp.explosive_grade", isOut: true)]
        public string Iogp_explosive_grade { get => iogp_explosive_grade; set
            {
                if (value == iogp_explosive_grade) return;
                iogp_explosive_grade = value;
            }
        }
        [ScAttribute("spec.iogp.tubing", isOut: true)]
        public string Iogp_tubing { get => iogp_tubing; set
            {
                if (value == iogp_tubing) return;
                iogp_tubing = value;
            }
        }
        /// <summary>
        /// Stored as given and not derived from the vapor, liquid or two-phase effective areas
        /// below, which have their own fields.
        /// </summary>
        [ScQuantity("flowa", UnitType = UnitConverter.AREA)]
        public Quantity Iogp_effective_orifice_area { get => iogp_effective_orifice_area; set 
            {
                if (value == iogp_effective_orifice_area) return;
                iogp_effective_orifice_area = value;
            }
        }
        [ScAttribute("letter", isOut: true)]
        public string Iogp_orifice_designation { get => iogp_orifice_designation; set
            {
                if (value == iogp_orifice_designation) return;
                iogp_orifice_designation = value;
            }
        }
        [ScQuantity("lrest", UnitType = UnitConverter.LENGTH)]
        public Quantity Iogp_restricted_lift { get => iogp_restricted_lift; set 
            {
                if (value == iogp_restricted_lift) return;
                iogp_restricted_lift = value;
            }
        }
        [ScAttribute("spec.iogp.fittings", isOut: true)]
        public string Iogp_fittings { get => iogp_fittings; set
            {
                if (value == iogp_fittings) return;
                iogp_fittings = value;
            }
        }
        /// <summary>
        /// A double tagged with ScAttribute and isOut like the strings, where the other doubles use
        /// ScVal.
        /// </summary>
        [ScAttribute("spec.iogp.max_sound_pressure", isOut: true)]
        public double Iogp_max_sound_pressure { get => iogp_max_sound_pressure; set
            {
                if (value == iogp_max_sound_pressure) return;
                iogp_max_sound_pressure = value;
            }
        }
        /// <summary>
        /// Vapor, liquid and two-phase rated capacities each keep their own field, typed as mass
        /// over time by the attribute; none is derived from the required capacities.
        /// </summary>
        [ScDivQuantity("spec.iogp.vapor_max_rated_capacity", UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity Iogp_vapor_max_rated_capacity { get => iogp_vapor_max_rated_capacity; set 
            {
                if (value == iogp_vapor_max_rated_capacity) return;
                iogp_vapor_max_rated_capacity = value;
            }
        }
        [ScDivQuantity("spec.iogp.liquid_max_rated_capacity", UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity Iogp_liquid_max_rated_capacity { get => iogp_liquid_max_rated_capacity; set 
            {
                if (value == iogp_liquid_max_rated_capacity) return;
                iogp_liquid_max_rated_capacity = value;
            }
        }

        [ScDivQuantity("spec.iogp.2p_max_rated_capacity", UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity Iogp_2p_max_rated_capacity { get => iogp_2p_max_rated_capacity; set 
            {
                if (value == iogp_2p_max_rated_capacity) return;
                iogp_2p_max_rated_capacity = value;
            }
        }
        /// <summary>
        /// Tagged with ScVal and no unit type, as are the other per-phase coefficients and
        /// molecular weights that follow.
        /// </summary>
        [ScVal("spec.iogp.vapor_Cd")]
        public double Iogp_vapor_Cd { get => iogp_vapor_Cd; set
            {
                // For doubles, == treats 0.0 and -0.0 as equal, so switching between them is
                // dropped, while NaN never equals itself, so assigning NaN always passes the guard
                // and writes.
                if (value == iogp_vapor_Cd) return;
                iogp_vapor_Cd = value;
            }
        }
        [ScVal("spec.iogp.liquid_Cd")]
        public double Iogp_liquid_Cd { get => iogp_liquid_Cd; set
            {
                if (value == iogp_liquid_Cd) return;
                iogp_liquid_Cd = value;
            }
        }
        [ScVal("spec.iogp.2p_Cd")]
        public double Iogp_2p_Cd { get => iogp_2p_Cd; set
            {
                if (value == iogp_2p_Cd) return;
                iogp_2p_Cd = value;
            }
        }
        [ScVal("spec.iogp.vapor_MW")]
        public double Iogp_vapor_MW { get => iogp_vapor_MW; set
            {
                if (value == iogp_vapor_MW) return;
                iogp_vapor_MW = value;
            }
        }
        [ScVal("spec.iogp.liquid_MW")]
        public double Iogp_liquid_MW { get => iogp_liquid_MW; set
            {
                if (value == iogp_liquid_MW) return;
                iogp_liquid_MW = value;
            }
        }
        /// <summary>
        /// Bound to spec.bubpl and kept apart from the vapor, liquid and two-phase built-up
        /// pressures that follow; none of them feeds the others.
        /// </summary>
        [ScQuantity("spec.bubpl", UnitType = UnitConverter.PRES)]
        public Quantity Builtup_pressure { get => builtup_pressure; set 
            {
                if (value == builtup_pressure) return;
                builtup_pressure = value;
            }
        }

        [ScQuantity("spec.iogp.liquid_builtup_pressure", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_liquid_builtup_pressure { get => iogp_liquid_builtup_pressure; set 
            {
                if (value == iogp_liquid_builtup_pressure) return;
                iogp_liquid_builtup_pressure = value;
            }
        }
        [ScQuantity("spec.iogp.2p_builtup_pressure", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_2p_builtup_pressure { get => iogp_2p_builtup_pressure; set 
            {
                if (value == iogp_2p_builtup_pressure) return;
                iogp_2p_builtup_pressure = value;
            }
        }
        [ScQuantity("spec.iogp.vapor_builtup_pressure", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_vapor_builtup_pressure { get => iogp_vapor_builtup_pressure; set 
            {
                if (value == iogp_vapor_builtup_pressure) return;
                iogp_vapor_builtup_pressure = value;
            }
        }
        /// <summary>
        /// Superimposed, variable and total backpressure each have a property per phase; this class
        /// stores them side by side and computes none from the others.
        /// </summary>
        [ScQuantity("spec.iogp.vapor_super_backpressure", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_vapor_super_backpressure { get => iogp_vapor_super_backpressure; set 
            {
                if (value == iogp_vapor_super_backpressure) return;
                iogp_vapor_super_backpressure = value;
            }
        }
        [ScQuantity("spec.iogp.liquid_super_backpressure", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_liquid_super_backpressure { get => iogp_liquid_super_backpressure; set 
            {
                if (value == iogp_liquid_super_backpressure) return;
                iogp_liquid_super_backpressure = value;
            }
        }
        [ScQuantity("spec.iogp.2p_super_backpressure", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_2p_super_backpressure { get => iogp_2p_super_backpressure; set 
            {
                if (value == iogp_2p_super_backpressure) return;
                iogp_2p_super_backpressure = value;
            }
        }
        [ScQuantity("spec.iogp.vapor_super_backpressure_variable", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_vapor_super_backpressure_variable { get => iogp_vapor_super_backpressure_variable; set 
            {
                if (value == iogp_vapor_super_backpressure_variable) return;
                iogp_vapor_super_backpressure_variable = value;
            }
        }
        [ScQuantity("spec.iogp.liquid_super_backpressure_variable", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_liquid_super_backpressure_variable { get => iogp_liquid_super_backpressure_variable; set 
            {
                if (value == iogp_liquid_super_backpressure_variable) return;
                iogp_liquid_super_backpressure_variable = value;
            }
        }
        [ScQuantity("spec.iogp.2p_super_backpressure_variable", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_2p_super_backpressure_variable { get => iogp_2p_super_backpressure_variable; set 
            {
                if (value == iogp_2p_super_backpressure_variable) return;
                iogp_2p_super_backpressure_variable = value;
            }
        }
        [ScQuantity("spec.iogp.vapor_total_backpressure", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_vapor_total_backpressure { get => iogp_vapor_total_backpressure; set 
            {
                if (value == iogp_vapor_total_backpressure) return;
                iogp_vapor_total_backpressure = value;
            }
        }
        [ScQuantity("spec.iogp.liquid_total_backpressure", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_liquid_total_backpressure { get => iogp_liquid_total_backpressure; set 
            {
                if (value == iogp_liquid_total_backpressure) return;
                iogp_liquid_total_backpressure = value;
            }
        }
        [ScQuantity("spec.iogp.2p_total_backpressure", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_2p_total_backpressure { get => iogp_2p_total_backpressure; set 
            {
                if (value == iogp_2p_total_backpressure) return;
                iogp_2p_total_backpressure = value;
            }
        }
        /// <summary>
        /// Blowdown is kept twice per phase: this double percentage and a string further down, and
        /// neither setter updates the other.
        /// </summary>
        [ScVal("spec.iogp.vapor_blowdown_percent")]
        public double Iogp_vapor_blowdown_percent { get => iogp_vapor_blowdown_percent; set
            {
                if (value == iogp_vapor_blowdown_percent) return;
                iogp_vapor_blowdown_percent = value;
            }
        }
        [ScVal("spec.iogp.2p_blowdown_percent")]
        public double Iogp_2p_blowdown_percent { get => iogp_2p_blowdown_percent; set
            {
                if (value == iogp_2p_blowdown_percent) return;
                iogp_2p_blowdown_percent = value;
            }
        }
        [ScVal("spec.iogp.liquid_blowdown_percent")]
        public double Iogp_liquid_blowdown_percent { get => iogp_liquid_blowdown_percent; set
            {
                if (value == iogp_liquid_blowdown_percent) return;
                iogp_liquid_blowdown_percent = value;
            }
        }
        /// <summary>
        /// Relieving temperatures are stored per phase with a temperature unit; they are unrelated
        /// to the vessel design temperatures read above.
        /// </summary>
        [ScQuantity("spec.iogp.vapor_relieving_temperature", UnitType = UnitConverter.TEMP)]
        public Quantity Iogp_vapor_relieving_temperature { get => iogp_vapor_relieving_temperature; set 
            {
                if (value == iogp_vapor_relieving_temperature) return;
                iogp_vapor_relieving_temperature = value;
            }
        }
        [ScQuantity("spec.iogp.liquid_relieving_temperature", UnitType = UnitConverter.TEMP)]
        public Quantity Iogp_liquid_relieving_temperature { get => iogp_liquid_relieving_temperature; set 
            {
                if (value == iogp_liquid_relieving_temperature) return;
                iogp_liquid_relieving_temperature = value;
            }
        }
        [ScQuantity("spec.iogp.2p_relieving_temperature", UnitType = UnitConverter.TEMP)]
        public Quantity Iogp_2p_relieving_temperature { get => iogp_2p_relieving_temperature; set 
            {
                if (value == iogp_2p_relieving_temperature) return;
                iogp_2p_relieving_temperature = value;
            }
        }

        /// <summary>
        /// Allowable pressures are stored per phase and are separate from the vessel's DesignP that
        /// Iogp_design_pressure reads.
        /// </summary>
        [ScQuantity("spec.iogp.vapor_allowable_pressure", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_vapor_allowable_pressure { get => iogp_vapor_allowable_pressure; set 
            {
                if (value == iogp_vapor_allowable_pressure) return;
                iogp_vapor_allowable_pressure = value;
            }
        }
        [ScQuantity("spec.iogp.2p_allowable_pressure", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_2p_allowable_pressure { get => iogp_2p_allowable_pressure; set 
            {
                if (value == iogp_2p_allowable_pressure) return;
                iogp_2p_allowable_pressure = value;
            }
        }
        [ScQuantity("spec.iogp.liquid_allowable_pressure", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_liquid_allowable_pressure { get => iogp_liquid_allowable_pressure; set 
            {
                if (value == iogp_liquid_allowable_pressure) return;
                iogp_liquid_allowable_pressure = value;
            }
        }
        /// <summary>
        /// Iogp_vapor_Z and the specific heat below are plain doubles set only through their
        /// setters, with no unit type in their tags.
        /// </summary>
        [ScVal("spec.iogp.vapor_Z")]
        public double Iogp_vapor_Z { get => iogp_vapor_Z; set
            {
                if (value == iogp_vapor_Z) return;
                iogp_vapor_Z = value;
            }
        }
        [ScVal("spec.iogp.vapor_specific_heat")]
        public double Iogp_vapor_specific_heat { get => iogp_vapor_specific_heat; set
            {
                if (value == iogp_vapor_specific_heat) return;
                iogp_vapor_specific_heat = value;
            }
        }

        /// <summary>
        /// String counterpart of Iogp_vapor_blowdown_percent; the two are stored separately.
        /// </summary>
        [ScAttribute("spec.iogp.vapor_blowdown", isOut: true)]
        public string Iogp_vapor_blowdown { get => iogp_vapor_blowdown; set
            {
                if (value == iogp_vapor_blowdown) return;
                iogp_vapor_blowdown = value;
            }
        }
        [ScAttribute("spec.iogp.liquid_blowdown", isOut: true)]
        public string Iogp_liquid_blowdown { get => iogp_liquid_blowdown; set
            {
                if (value == iogp_liquid_blowdown) return;
                iogp_liquid_blowdown = value;
            }
        }
        [ScAttribute("spec.iogp.2p_blowdown", isOut: true)]
        public string Iogp_2p_blowdown { get => iogp_2p_blowdown; set
            {
                if (value == iogp_2p_blowdown) return;
                iogp_2p_blowdown = value;
            }
        }
        [ScAttribute("spec.iogp.liquid_fluid", isOut: true)]
        public string Iogp_liquid_fluid { get => iogp_liquid_fluid; set
            {
                if (value == iogp_liquid_fluid) return;
                iogp_liquid_fluid = value;
            }
        }
        [ScAttribute("spec.iogp.2p_fluid", isOut: true)]
        public string Iogp_2p_fluid { get => iogp_2p_fluid; set
            {
                if (value == iogp_2p_fluid) return;
                iogp_2p_fluid = value;
            }
        }
        [ScAttribute("spec.iogp.vapor_fluid", isOut: true)]
        public string Iogp_vapor_fluid { get => iogp_vapor_fluid; set
            {
                if (value == iogp_vapor_fluid) return;
                iogp_vapor_fluid = value;
            }
        }
        /// <summary>
        /// Required capacities are stored separately from the maximum rated ones; this class never
        /// compares them.
        /// </summary>
        [ScDivQuantity("spec.iogp.liquid_required_capacity", UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity Iogp_liquid_required_capacity { get => iogp_liquid_required_capacity; set 
            {
                if (value == iogp_liquid_required_capacity) return;
                iogp_liquid_required_capacity = value;
            }
        }
        [ScDivQuantity("spec.iogp.vapor_required_capacity", UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity Iogp_vapor_required_capacity { get => iogp_vapor_required_capacity; set 
            {
                if (value == iogp_vapor_required_capacity) return;
                iogp_vapor_required_capacity = value;
            }
        }
        [ScDivQuantity("spec.iogp.2p_required_capacity", UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity Iogp_2p_required_capacity { get => iogp_2p_required_capacity; set 
            {
                if (value == iogp_2p_required_capacity) return;
                iogp_2p_required_capacity = value;
            }
        }
        /// <summary>
        /// Viscosities are Quantity values tagged with a viscosity unit, one field per phase.
        /// </summary>
        [ScQuantity("spec.iogp.liquid_viscosity", UnitType = UnitConverter.VISCOSITY)]
        public Quantity Iogp_liquid_viscosity { get => iogp_liquid_viscosity; set 
            {
                if (value == iogp_liquid_viscosity) return;
                iogp_liquid_viscosity = value;
            }
        }
        [ScQuantity("spec.iogp.2p_viscosity", UnitType = UnitConverter.VISCOSITY)]
        public Quantity Iogp_2p_viscosity { get => iogp_2p_viscosity; set 
            {
                if (value == iogp_2p_viscosity) return;
                iogp_2p_viscosity = value;
            }
        }
        [ScQuantity("spec.iogp.vapor_viscosity", UnitType = UnitConverter.VISCOSITY)]
        public Quantity Iogp_vapor_viscosity { get => iogp_vapor_viscosity; set 
            {
                if (value == iogp_vapor_viscosity) return;
                iogp_vapor_viscosity = value;
            }
        }
        /// <summary>
        /// Relative densities are doubles under ScVal with no unit type, one field per phase.
        /// </summary>
        [ScVal("spec.iogp.liquid_relative_density")]
        public double Iogp_liquid_relative_density { get => iogp_liquid_relative_density; set
            {
                if (value == iogp_liquid_relative_density) return;
                iogp_liquid_relative_density = value;
            }
        }
        [ScVal("spec.iogp.vapor_relative_density")]
        public double Iogp_vapor_relative_density { get => iogp_vapor_relative_density; set
            {
                if (value == iogp_vapor_relative_density) return;
                iogp_vapor_relative_density = value;
            }
        }
        [ScVal("spec.iogp.2p_MW")]
        public double Iogp_2p_relative_density { get => iogp_2p_relative_density; set
            {
                if (value == iogp_2p_relative_density) return;
                iogp_2p_relative_density = value;
            }
        }
        [ScQuantity("spec.iogp.liquid_effective_area", UnitType = UnitConverter.PRES)]
        public Quantity Iogp_liquid_effective_area { get => iogp_liquid_effective_area; set 
            {
                if (value == iogp_liquid_effective_area) return;
                iogp_liquid_effective_area = value;
            }
        }
        /// <summary>
        /// Bound to spec.fluidst and independent of the three per-phase fluid state properties that
        /// follow.
        /// </summary>
        [ScAttribute("spec.fluidst", isOut: true)]
        public string Fluid_state { get => fluid_state; set
            {
                if (value == fluid_state) return;
                fluid_state = value;
            }
        }
        [ScAttribute("spec.iogp.2p_fluid_state", isOut: true)]
        public string Iogp_2p_fluid_state { get => iogp_2p_fluid_state; set
            {
                if (value == iogp_2p_fluid_state) return;
                iogp_2p_fluid_state = value;
            }
        }
        [ScAttribute("spec.iogp.vapor_fluid_state", isOut: true)]
        public string Iogp_vapor_fluid_state { get => iogp_vapor_fluid_state; set
            {
                if (value == iogp_vapor_fluid_state) return;
                iogp_vapor_fluid_state = value;
            }
        }
        [ScAttribute("spec.iogp.liquid_fluid_state", isOut: true)]
        public string Iogp_liquid_fluid_state { get => iogp_liquid_fluid_state; set
            {
                if (value == iogp_liquid_fluid_state) return;
                iogp_liquid_fluid_state = value;
            }
        }
        /// <summary>
        /// Its attribute types it as mass over time, the same pair as the capacities.
        /// </summary>
        [ScDivQuantity("spec.iogp.2p_massflux", UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity Iogp_2p_massflux { get => iogp_2p_massflux; set 
            {
                if (value == iogp_2p_massflux) return;
                iogp_2p_massflux = value;
            }
        }
        /// <summary>
        /// Two-phase and vapor effective areas are Quantity values with an area unit, stored
        /// independently of Iogp_effective_orifice_area.
        /// </summary>
        [ScQuantity("spec.iogp.2p_effective_area", UnitType = UnitConverter.AREA)]
        public Quantity Iogp_2p_effective_area { get => iogp_2p_effective_area; set 
            {
                if (value == iogp_2p_effective_area) return;
                iogp_2p_effective_area = value;
            }
        }

        [ScQuantity("spec.iogp.vapor_effective_area", UnitType = UnitConverter.AREA)]
        public Quantity Iogp_vapor_effective_area { get => iogp_vapor_effective_area; set 
            {
                if (value == iogp_vapor_effective_area) return;
                iogp_vapor_effective_area = value;
            }
        }

        #endregion
    }

   
}

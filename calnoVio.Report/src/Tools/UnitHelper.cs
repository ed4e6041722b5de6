/*
 * Turns the unit type names used in report templates into unit label strings, using the
 * UnitManager singleton and its active unit system. The string overload handles a few special
 * names first: Massmol, Density, NP and AP come from the manager or UnitTool, and LiqR and VapR
 * return fixed labels. Any other name goes through the name-to-index map, and the system name then
 * picks the flow, hazards, props or default current unit. The integer overloads skip the map and
 * take the system name, which defaults to the manager's current one. The composite and triple
 * displays call the string overload for each part and back the @:d and @:t placeholders in
 * ObjectHelper.MatchUnit.
 */
using System;
using System.Collections.Generic;
using calnoVio.ioUnit;
using System.Windows;
using System.Windows.Markup;
using calnoVio.ScObj;

namespace calnoVio.Report.Tools
{
    public static class UnitHelper
    {
        public const string UnitSystem_Default = "";
        /// <summary>
        /// These names are compared by exact string equality with UnitManager.UnitSystem. A system
        /// matching none of them takes the CurrentUnit branch.
        /// </summary>
        public const string UnitSystem_Flow = "flow";
        public const string UnitSystem_Hazards = "hazards";
        public const string UnitSystem_Properties = "props";

        /// <summary>
        /// Maps the short names used in report templates to UnitManager type indices.
        /// </summary>
        private static readonly Dictionary<string, int> unitType_Dict = new Dictionary<string, int>()
        {
            {"Area", 0},
            {"MassD", 1},
            {"MoleD", 2},
            {"Energy", 3},
            {"Force", 4},
            {"Len", 5},
            {"Mass", 6},
            {"Power", 7},
            {"P", 8},
            {"T", 9},
            {"Time", 10},
            {"Velocity", 11},
            {"Viscosity", 12},
            {"Vol", 13}
        };

        /// <summary>
        /// Type names are case-sensitive, so "mass" is not found and throws ApplicationException.
        /// MatchUnit does not catch it, so one bad placeholder stops wiring the whole element.
        /// </summary>
        public static string GetCurrentUnitDisplay(string unitTypeString)
        {

            UnitManager manager = UnitManager.Instance;
            // "Massmol" is the current mass unit label with "mol" appended, chosen the same way as
            // the general case below.
            if (unitTypeString == "Massmol") 
            {
                int index;
                string result = string.Empty;
                manager.GetUnitType(6);
                if (!unitType_Dict.TryGetValue("Mass", out index))
                {
                    throw new ApplicationException(string.Format("Cannot find unit type string {0}!", unitTypeString));
                }
                switch (manager.UnitSystem)
                {
                    case UnitSystem_Flow:
                        result = manager.GetUnitType(index).flow_CurrentUnit.UnitDisplay;
                        break;

                    case UnitSystem_Hazards:
                        result = manager.GetUnitType(index).hazards_CurrentUnit.UnitDisplay;
                        break;

                    case "properties":
                    case UnitSystem_Properties:
                        result = manager.GetUnitType(index).props_CurrentUnit.UnitDisplay;
                        break;

                    default:
                        result = manager.GetUnitType(index).CurrentUnit.UnitDisplay;
                        break;

                }
                // The suffix is appended to whatever the chosen mass label is, so a mass label
                // "kg" gives "kgmol".
                result += "mol";
                return result;
            }
            else if (unitTypeString == "Density")
                return manager.GetUnitType(1).CurrentUnit.UnitDisplay;
            else if (unitTypeString == "NP")
                return calnoVio.ScObj.UnitTool.GetNeutralPUnit(manager.UnitSystem);
            else if (unitTypeString == "AP")
                return calnoVio.ScObj.UnitTool.GetAbsolutePUnit(manager.UnitSystem);
            else if (unitTypeString == "LiqR")
                return "gpm";
            else if (unitTypeString == "VapR")
                return "SCFH";
            int ponderedUnit;
            // Worked case: "Len" maps to 5, so with UnitSystem "flow" the result is
            // GetUnitType(5).flow_CurrentUnit.UnitDisplay, and with any unlisted system it is
            // GetUnitType(5).CurrentUnit.UnitDisplay.
            if (!unitType_Dict.TryGetValue(unitTypeString, out ponderedUnit))
            {
                throw new ApplicationException(string.Format("Cannot find unit type string {0}!", unitTypeString));
            }

            switch (manager.UnitSystem)
            {
                case UnitSystem_Flow:
                    return manager.GetUnitType(ponderedUnit).flow_CurrentUnit.UnitDisplay;
                case UnitSystem_Hazards:
                    return manager.GetUnitType(ponderedUnit).hazards_CurrentUnit.UnitDisplay;
                // Both "properties" and "props" select the props units. Any other system,
                // including the default, uses CurrentUnit.
                case "properties":
                case UnitSystem_Properties:
                    return manager.GetUnitType(ponderedUnit).props_CurrentUnit.UnitDisplay;
                default:
                    return manager.GetUnitType(ponderedUnit).CurrentUnit.UnitDisplay;
            }

        }

        public static string GetCurrentUnitDisplay(int unitTypeIndex)
        {
            // The manager's system is read at call time, so the label follows any later change to
            // UnitManager.UnitSystem.
            return GetCurrentUnitDisplay(unitTypeIndex, UnitManager.Instance.UnitSystem);
        }

        /// <summary>
        /// Unlike the string overload, only "props" selects props units here, and "properties"
        /// falls back to CurrentUnit.
        /// </summary>
        public static string GetCurrentUnitDisplay(int unitTypeIndex, string unitSystem)
        {
            // The index is passed to GetUnitType unchecked, so it must be a type index the manager
            // knows. Any unitSystem other than flow, hazards or props, null included, takes the
            // CurrentUnit branch.
            if (unitSystem == UnitSystem_Flow)
            {
                return UnitManager.Instance.GetUnitType(unitTypeIndex).flow_CurrentUnit.UnitDisplay;
            }
            else if (unitSystem == UnitSystem_Hazards)
            {
                return UnitManager.Instance.GetUnitType(unitTypeIndex).hazards_CurrentUnit.UnitDisplay;
            }
            else if (unitSystem == UnitSystem_Properties)
            {
                return UnitManager.Instance.GetUnitType(unitTypeIndex).props_CurrentUnit.UnitDisplay;
            }
            else
            {
                return UnitManager.Instance.GetUnitType(unitTypeIndex).CurrentUnit.UnitDisplay;
            }
        }

        /// <summary>
        /// The labels are joined with "/", for example "ft/s". An unknown type name throws from
        /// GetCurrentUnitDisplay.
        /// </summary>
        public static string GetCompositeUnitDisplay(string unitTypeString1, string unitTypeString2)
        {
            string display1 = GetCurrentUnitDisplay(unitTypeString1);
            string display2 = GetCurrentUnitDisplay(unitTypeString2);
            // Labels are joined in argument order with no simplification, so the pair ("Len",
            // "Len") gives a label such as "ft/ft".
            return string.Format("{0}/{1}", display1, display2);
        }

        /// <summary>
        /// Each part goes through the string overload, so special names such as "NP" or "LiqR" work
        /// in any of the three slots. An unknown name in any slot throws before anything is joined.
        /// </summary>
        public static string GetTripleUnitDisplay(string unitTypeString1, string unitTypeString2, string unitTypeString3)
        {
            string display1 = GetCurrentUnitDisplay(unitTypeString1);
            string display2 = GetCurrentUnitDisplay(unitTypeString2);
            string display3 = GetCurrentUnitDisplay(unitTypeString3);
            return string.Format("{0}/{1}/{2}", display1, display2, display3);
        }
    }
}

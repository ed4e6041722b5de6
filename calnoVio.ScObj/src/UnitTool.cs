/*
 * Converts physical quantities between SI and the units chosen for display or input, both for
 * single dimensions and for compound quantities built from them. The unit-type descriptors for
 * each dimension are fetched from UnitManager.Instance when the class is first touched, and the
 * static constructor derives a few fixed SI-to-current factors from them. The settable UnitSystem
 * string decides which current units the conversions target: "flow", "hazards" and "props" each
 * select their own per-system index, and any other value selects the general CurrentUnitIndex.
 * Compound conversions divide or multiply the single-dimension results for one SI unit. A lazily
 * built dictionary maps UnitEnum values to a label, a display-string thunk and one of these
 * converters, so callers can convert and label a value by enum alone.
 */
namespace calnoVio.ScObj
{
    #region Using Directives

    using calnoVio.DBObj;
    using calnoVio.ioUnit;
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    #endregion Using Directives

    /// <summary>
    /// Common unit conversions
    /// </summary>		
    public static class UnitTool
    {
        #region Private Fields

        /// <summary>
        /// During static field initialization the current method is the type initializer, so
        /// DeclaringType yields UnitTool and the logger is named after this class without spelling
        /// the type out.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Private Fields

        #region Public Fields

        /// <summary>
        /// These descriptors are looked up once, in textual order, when the type is initialized. C#
        /// runs every static field initializer before the static constructor body, which reads
        /// them. If a lookup throws, type initialization fails and every later access to UnitTool
        /// raises TypeInitializationException. Each descriptor carries the SI index, the general
        /// current index and the flow, hazards and props indices that the methods below choose
        /// among.
        /// </summary>
        public static UnitType Time_Type = UnitManager.Instance.GetUnitType(UnitConverter.TIME);

        public static UnitType Len_Type = UnitManager.Instance.GetUnitType(UnitConverter.LENGTH);

        /// <summary>
        /// Pressure indices may name gauge or absolute units. GetPressureAbsoluteIndex maps the
        /// gauge ones to their absolute partners for the absolute-pressure methods.
        /// </summary>
        public static UnitType P_Type = UnitManager.Instance.GetUnitType(UnitConverter.PRES);

        public static UnitType Mass_Type = UnitManager.Instance.GetUnitType(UnitConverter.MASS);

        public static UnitType Density_Mass_Type = UnitManager.Instance.GetUnitType(UnitConverter.DENMASS);

        public static UnitType Density_Mol_Type = UnitManager.Instance.GetUnitType(UnitConverter.DENMOL);

        public static UnitType Area_Type = UnitManager.Instance.GetUnitType(UnitConverter.AREA);

        /// <summary>
        /// Serves two roles. Its own Convert handles absolute temperatures. In the DELTA_T calls
        /// further down it only supplies SI and current indices, and there it produces offset-free
        /// temperature differences.
        /// </summary>
        public static UnitType Temp_Type = UnitManager.Instance.GetUnitType(UnitConverter.TEMP);

        public static UnitType Viscosity_Type = UnitManager.Instance.GetUnitType(UnitConverter.VISCOSITY);

        public static UnitType Vol_Type = UnitManager.Instance.GetUnitType(UnitConverter.VOLUME);

        public static UnitType Force_Type = UnitManager.Instance.GetUnitType(UnitConverter.FORCE);

        public static UnitType Power_Type = UnitManager.Instance.GetUnitType(UnitConverter.POWER);

        public static UnitType Energy_Type = UnitManager.Instance.GetUnitType(UnitConverter.ENERGY);

        public static UnitType Velocity_Type = UnitManager.Instance.GetUnitType(UnitConverter.VELOCITY);

        public static UnitType DeltaT_Type = UnitManager.Instance.GetUnitType(UnitConverter.DELTA_T);

        #endregion Public Fields

        #region Private Fields

        /// <summary>
        /// NaN marks the value as not yet computed. CubicFeetToCubicMeterRatio fills it on the
        /// first read and returns the stored value afterwards.
        /// </summary>
        private static double cfeet_cm_Ratio = double.NaN;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Runs once, after the field initializers above have fetched the unit types. Each ratio is
        /// the result of converting one SI unit to the general current unit through
        /// CurrentUnitIndex, never through the flow, hazards or props indices. The ratios therefore
        /// reflect the current units at initialization and do not follow later changes to
        /// UnitSystem.
        /// </summary>
        static UnitTool()
        {
            // Time_Ratio is the number of current time units in one SI time unit. For example, a
            // current unit of minutes would give 1/60 here.
            Time_Ratio = Time_Type.SiToCurrent(1);

            Area_Ratio = Area_Type.SiToCurrent(1);

            Len_Ratio = Len_Type.SiToCurrent(1);

            Mass_Ratio = Mass_Type.SiToCurrent(1);

            // divisor starts at one SI degree and is rewritten in place as a temperature
            // difference (DELTA_T) rather than as an absolute temperature, so no zero-point offset
            // enters. On a scale with 1.8 degrees per SI degree it ends as 1.8.
            double divisor = 1;

            UnitConverter.Convert(UnitConverter.DELTA_T, Temp_Type.SiIndex, Temp_Type.CurrentUnitIndex, ref divisor);
            Temp_Ratio = divisor;
        }

        #endregion Public Constructors

        #region Public Fields

        /// <summary>
        /// These are assigned only in the static constructor. Being readonly, they stay fixed for
        /// the life of the process.
        /// </summary>
        public static readonly double Time_Ratio;

        public static readonly double Area_Ratio;

        public static readonly double Len_Ratio;

        public static readonly double Mass_Ratio;

        public static readonly double Temp_Ratio;

        #endregion Public Fields

        #region Extension Methods

        /// <summary>
        /// Read a stored value as a quantity in SI unit
        /// </summary>
        public static Quantity GetSiQuantity(this DBManager db, string entry, int unitType)
        {
            // NaN is the fallback handed to GetVal, so an entry that yields no value produces a
            // Quantity holding NaN rather than zero. The stored number is wrapped without
            // conversion under the given unit type index.
            double val = db.GetVal(entry, double.NaN);
            return new Quantity(unitType, val);
        }

        /// <summary>
        /// Read a stored value as a quantity in the current unit
        /// </summary>
        public static Quantity GetQuantity(this DBManager db, string entry, int unitType)
        {
            double val = db.GetVal(entry, double.NaN);
            Quantity quantity = new Quantity(unitType, val);
            // The new Quantity is switched to the current unit before it is returned.
            // GetSiQuantity skips this step and hands back the raw SI form.
            quantity.ToCurrentUnit();
            return quantity;
        }

        #endregion Extension Methods

        #region Public Properties

        /// <summary>
        /// Defaults to the empty string, which fails every "flow", "hazards" and "props" test and
        /// so selects the general CurrentUnitIndex. The tests use string ==, which is ordinal and
        /// case-sensitive, so "Flow" or null also pick the general units.
        /// </summary>
        private static string _unitSystem = "";
        /// <summary>
        /// No check is made on set. Each method that branches on the unit system reads _unitSystem
        /// on every call, so a new value takes effect on the next conversion.
        /// </summary>
        public static string UnitSystem
        {
            get { return _unitSystem; }
            set { _unitSystem = value; }
        }

        public static double ToEnergyPerArea(double val)
        {
            // ToArea(1) is the number of current area units in one SI area unit, so dividing by it
            // turns "per SI area" into "per current area". For example, if ToEnergy(val) is 5 and
            // ToArea(1) is 10.76, the result is about 0.465.
            return ToEnergy(val) / ToArea(1);
        }

        public static double ToEnergyPerAreaFromKj(double val)
        {
            // Same division as ToEnergyPerArea, but the numerator starts from UnitConverter.KJ
            // instead of from the SI energy unit.
            return ToEnergyFromKj(val) / ToArea(1);
        }

        public static double ToPowerPerAreaFromKw(double val)
        {
            // Power per area from a value in KWATT. ToPowerFromKw supplies the numerator and
            // ToArea(1) supplies the SI-to-current area factor.
            return ToPowerFromKw(val) / ToArea(1);
        }

        /// <summary>
        /// Ratio to convert cubic meter to cubic feet unit
        /// </summary>
        public static double CubicFeetToCubicMeterRatio
        {
            // Converts 1 from CFEET to CMETERS under the VOLUME type, so the cached figure is the
            // CMETERS value of one CFEET unit. It is computed on the first read and reused
            // afterwards.
            get
            {
                if (double.IsNaN(cfeet_cm_Ratio))
                {
                    double ratio = 1;
                    UnitConverter.Convert(UnitConverter.VOLUME, UnitConverter.CFEET, UnitConverter.CMETERS, ref ratio);
                    cfeet_cm_Ratio = ratio;
                }
                return cfeet_cm_Ratio;
            }
        }

        /// <summary>
        /// Uses the same NaN-as-unset pattern as cfeet_cm_Ratio.
        /// </summary>
        private static double gallon_cubicMeter_Ratio = double.NaN;

        /// <summary>
        /// Ratio to convert cubic meter to gallon unit
        /// </summary>
        public static double GallonToCubicMeterRatio
        {
            get
            {
                // Holds the CMETERS value of one GALUSL volume unit, computed on the first read.
                if (double.IsNaN(gallon_cubicMeter_Ratio))
                {
                    double ratio = 1;
                    UnitConverter.Convert(UnitConverter.VOLUME, UnitConverter.GALUSL, UnitConverter.CMETERS, ref ratio);
                    gallon_cubicMeter_Ratio = ratio;
                }
                return gallon_cubicMeter_Ratio;
            }
        }


        /// <summary>
        /// NaN until GPMToCubicMeterPerHrRatio is first read.
        /// </summary>
        private static double gpm_cubicMeterPerHr_Ratio = double.NaN;

        /// <summary>
        /// Ratio to convert cubic meter per hour to gpm unit
        /// </summary>
        public static double GPMToCubicMeterPerHrRatio
        {
            get
            {
                if (double.IsNaN(gpm_cubicMeterPerHr_Ratio))
                {
                    // Built from GallonToCubicMeterRatio, whose read triggers its own lazy
                    // computation if needed. One gallon per minute is 60 gallons per hour, so
                    // multiplying the per-gallon figure r by 60 gives the per-hour figure. With r
                    // = 0.004 the result is 0.24.
                    gpm_cubicMeterPerHr_Ratio = UnitTool.GallonToCubicMeterRatio * 60;
                }
                return gpm_cubicMeterPerHr_Ratio;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Convert time quantity from input data unit to SI unit
        /// </summary>
        public static double ToTime(this double val)
        {
            // This four-way choice recurs in nearly every method below. "flow", "hazards" and
            // "props" each pick their own current-unit index on the unit type, and any other value
            // falls through to CurrentUnitIndex. Here SiIndex is the source and the chosen index
            // the target, so the conversion runs from SI to the selected unit. The this modifier
            // lets callers write x.ToTime().
            if (_unitSystem == "flow")
                return Time_Type.Convert(Time_Type.SiIndex, Time_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Time_Type.Convert(Time_Type.SiIndex, Time_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Time_Type.Convert(Time_Type.SiIndex, Time_Type.props_CurrentUnitIndex, val);

            return Time_Type.Convert(Time_Type.SiIndex, Time_Type.CurrentUnitIndex, val);
        }

        /// <summary>
        /// Convert time quantity from SI unit to input data unit
        /// </summary>
        public static double TimeToSi(double val)
        {
            // Source and target are reversed relative to ToTime: the selected current index is the
            // source and SiIndex the target.
            if (_unitSystem == "flow")
                return Time_Type.Convert(Time_Type.flow_CurrentUnitIndex, Time_Type.SiIndex, val);

            if (_unitSystem == "hazards")
                return Time_Type.Convert(Time_Type.hazards_CurrentUnitIndex, Time_Type.SiIndex, val);

            if (_unitSystem == "props")
                return Time_Type.Convert(Time_Type.props_CurrentUnitIndex, Time_Type.SiIndex, val);

            return Time_Type.Convert(Time_Type.CurrentUnitIndex, Time_Type.SiIndex, val);
        }

        /// <summary>
        /// Convert length quantity from SI unit to input data unit
        /// </summary>
        public static double ToLen(this double val)
        {
            // Extension on double. Converts from SiIndex to the length index chosen by UnitSystem.
            if (_unitSystem == "flow")
                return Len_Type.Convert(Len_Type.SiIndex, Len_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Len_Type.Convert(Len_Type.SiIndex, Len_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Len_Type.Convert(Len_Type.SiIndex, Len_Type.props_CurrentUnitIndex, val);

            return Len_Type.Convert(Len_Type.SiIndex, Len_Type.CurrentUnitIndex, val);
        }

        public static double ToLenFromInch(double val)
        {
            // The source is the fixed INCHES index instead of SiIndex, so the input is read in
            // that unit whatever UnitSystem is. Only the target follows the selected system.
            if (_unitSystem == "flow")
                return Len_Type.Convert(UnitConverter.INCHES, Len_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Len_Type.Convert(UnitConverter.INCHES, Len_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Len_Type.Convert(UnitConverter.INCHES, Len_Type.props_CurrentUnitIndex, val);

            return Len_Type.Convert(UnitConverter.INCHES, Len_Type.CurrentUnitIndex, val);
        }

        /// <summary>
        /// Convert length quantity from input unit to SI unit
        /// </summary>
        public static double LenToSi(double val)
        {
            // Reverse of ToLen: the selected current index is the source and SI the target.
            if (_unitSystem == "flow")
                return Len_Type.Convert(Len_Type.flow_CurrentUnitIndex, Len_Type.SiIndex, val);

            if (_unitSystem == "hazards")
                return Len_Type.Convert(Len_Type.hazards_CurrentUnitIndex, Len_Type.SiIndex, val);

            if (_unitSystem == "props")
                return Len_Type.Convert(Len_Type.props_CurrentUnitIndex, Len_Type.SiIndex, val);

            return Len_Type.Convert(Len_Type.CurrentUnitIndex, Len_Type.SiIndex, val);
        }

        /// <summary>
        /// Convert length per time quantity from SI unit to input data unit
        /// </summary>
        public static double ToLenPerTime(double val)
        {
            // ToTime(1) is the number of current time units in one SI time unit, so dividing by it
            // converts "per SI time" to "per current time". For example, with ToLen(1) = 3.28 and
            // ToTime(1) = 1/3600, a value of 2 becomes 2 × 3.28 × 3600 = 23616.
            return ToLen(val) / ToTime(1);
        }

        public static double ToDTempPerLength(double val)
        {
            // ToTemp(274.15) - ToTemp(273.15) converts two absolute temperatures one SI degree
            // apart, so the zero-point offset cancels and only the scale factor remains. For
            // example, if those points give 32 and 33.8, the factor is 1.8. A val of 2 with
            // ToLen(1) = 3.28 then becomes 2 × 1.8 / 3.28 ≈ 1.098.
            return (ToTemp(274.15) - ToTemp(273.15)) * val / ToLen(1);
        }

        public static double ToDTempPerTime(double val)
        {
            // Uses the same offset-cancelling temperature factor as ToDTempPerLength, divided by
            // the time factor instead of the length factor. SetupDictionary uses this method for
            // TemperatureRate.
            return (ToTemp(274.15) - ToTemp(273.15)) * val / ToTime(1);
        }

        /// <summary>
        /// Convert pressure per length quantity from SI unit to input data unit
        /// </summary>
        public static double ToPressPerLength(double val)
        {
            // Goes through ToPressure, which uses the selected pressure unit exactly as chosen,
            // gauge or absolute. ToAPressPerLength and ToAPressPerTime pass through ToAbsoluteP
            // instead, which first swaps a gauge index for its absolute partner.
            return ToPressure(val) / ToLen(1);
        }

        public static double ToAPressPerLength(double val)
        {
            // The numerator is in the absolute partner of the selected pressure unit. The divisor
            // is the SI-to-current length factor.
            return ToAbsoluteP(val) / ToLen(1);
        }

        public static double ToAPressPerTime(double val)
        {
            // SetupDictionary pairs this method with the AbsolutePressureRate entry, whose label
            // uses GetAbsolutePUnit.
            return ToAbsoluteP(val) / ToTime(1);
        }

        /// <summary>
        /// Convert pressure quantity from SI unit to input data unit
        /// </summary>
        public static double ToP(this double val)
        {
            // Performs the same conversion as ToPressure below, but is declared as an extension on
            // double.
            if (_unitSystem == "flow")
                return P_Type.Convert(P_Type.SiIndex, P_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return P_Type.Convert(P_Type.SiIndex, P_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return P_Type.Convert(P_Type.SiIndex, P_Type.props_CurrentUnitIndex, val);

            return P_Type.Convert(P_Type.SiIndex, P_Type.CurrentUnitIndex, val);
        }

        public static double ToPressureFromBarg(double val)
        {
            // The source is fixed to BARG and the target is always the general CurrentUnitIndex.
            // UnitSystem is not consulted here or in ToPressureFromMPA.
            return P_Type.Convert(UnitConverter.BARG, P_Type.CurrentUnitIndex, val);
        }

        public static double ToPressureFromMPA(double val)
        {
            return P_Type.Convert(UnitConverter.MPA, P_Type.CurrentUnitIndex, val);
        }

        public static double ToSiFromMPA(double val)
        {
            // This method and the next two take a fixed source index and always target SiIndex, so
            // UnitSystem plays no part in them.
            return P_Type.Convert(UnitConverter.MPA, P_Type.SiIndex, val);
        }

        public static double ToSiFromBAR(double val)
        {
            return P_Type.Convert(UnitConverter.BAR, P_Type.SiIndex, val);
        }

        public static double ToSiFromPsig(double val)
        {
            return P_Type.Convert(UnitConverter.PSIG, P_Type.SiIndex, val);
        }

        public static double ToSiFromKJ(double val)
        {
            // Converts from the fixed KJ index to the SI energy unit, independent of UnitSystem.
            return Energy_Type.Convert(UnitConverter.KJ, Energy_Type.SiIndex, val);
        }

        /// <summary>
        /// Convert SI pressure to psig
        /// </summary>
        public static double ToPsig(Quantity q)
        {
            // Reads SiVal, so whatever unit the Quantity currently shows does not matter. The SI
            // value is converted to PSIG.
            return P_Type.Convert(P_Type.SiIndex, UnitConverter.PSIG, q.SiVal);
        }

        public static double ToPsia(Quantity q)
        {
            // Same as ToPsig(Quantity), but the target is PSIA.
            return P_Type.Convert(P_Type.SiIndex, UnitConverter.PSIA, q.SiVal);
        }

        /// <summary>
        /// Convert volume quantity from SI unit to Input data unit
        /// </summary>
        public static double ToVol(double val)
        {
            // Converts SI volume to the volume unit selected by UnitSystem.
            if (_unitSystem == "flow")
                return Vol_Type.Convert(Vol_Type.SiIndex, Vol_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Vol_Type.Convert(Vol_Type.SiIndex, Vol_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Vol_Type.Convert(Vol_Type.SiIndex, Vol_Type.props_CurrentUnitIndex, val);

            return Vol_Type.Convert(Vol_Type.SiIndex, Vol_Type.CurrentUnitIndex, val);
        }

        /// <summary>
        /// Convert volumetric rate quantity from SI unit to Input data unit
        /// </summary>
        public static double ToVolPerTime(double val)
        {
            // For example, with ToVol(1) = 35.3 and ToTime(1) = 1/60, a value of 1 becomes 35.3 ×
            // 60 = 2118 per current time unit.
            return ToVol(val) / ToTime(1);
        }

        /// <summary>
        /// Convert mass per Area quantity from SI unit to Input data unit
        /// </summary>
        public static double ToMassPerArea(double val)
        {
            // Mass factor divided by the SI-to-current area factor.
            return ToMass(val) / ToArea(1);
        }

        /// <summary>
        /// Convert mass per time quantity from SI unit to Input data unit
        /// </summary>
        public static double ToMassPerTime(this double val)
        {
            // Extension on double. SetupDictionary uses it for MassFlowRate.
            return ToMass(val) / ToTime(1);
        }

        /// <summary>
        /// Convert mass per time per area quantity from SI unit to Input data unit
        /// </summary>
        public static double ToMassPerTimePerArea(double val)
        {
            // Builds on ToMassPerTime, then divides by the area factor. Since division order does
            // not matter, this equals ToMassPerAreaPerTime for the same input, up to
            // floating-point rounding.
            return ToMassPerTime(val) / ToArea(1);
        }

        /// <summary>
        /// Convert mass per area per time quantity from SI unit to Input data unit
        /// </summary>
        public static double ToMassPerAreaPerTime(double val)
        {
            // SetupDictionary uses this method for MassFlux, whose label lists mass, area and time
            // in the same order.
            return ToMassPerArea(val) / ToTime(1);
        }

        /// <summary>
        /// Convert mass quantity from SI unit to Input data unit
        /// </summary>
        public static double ToMass(double val)
        {
            // Converts SI mass to the mass unit selected by UnitSystem.
            if (_unitSystem == "flow")
                return Mass_Type.Convert(Mass_Type.SiIndex, Mass_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Mass_Type.Convert(Mass_Type.SiIndex, Mass_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Mass_Type.Convert(Mass_Type.SiIndex, Mass_Type.props_CurrentUnitIndex, val);

            return Mass_Type.Convert(Mass_Type.SiIndex, Mass_Type.CurrentUnitIndex, val);
        }

        /// <summary>
        /// Convert mass quantity from Input data unit to SI unit
        /// </summary>
        public static double MassToSi(double val)
        {
            // Inverse direction of ToMass: the selected current index is the source and SiIndex
            // the target.
            if (_unitSystem == "flow")
                return Mass_Type.Convert(Mass_Type.flow_CurrentUnitIndex, Mass_Type.SiIndex, val);

            if (_unitSystem == "hazards")
                return Mass_Type.Convert(Mass_Type.hazards_CurrentUnitIndex, Mass_Type.SiIndex, val);

            if (_unitSystem == "props")
                return Mass_Type.Convert(Mass_Type.props_CurrentUnitIndex, Mass_Type.SiIndex, val);

            return Mass_Type.Convert(Mass_Type.CurrentUnitIndex, Mass_Type.SiIndex, val);
        }

        /// <summary>
        /// Convert force quantity from Force data unit to SI unit
        /// </summary>
        public static double ForceToSi(double val)
        {
            // The selected current force index is the source and SI the target. ToSiForcePerLen
            // uses this for its numerator.
            if (_unitSystem == "flow")
                return Force_Type.Convert(Force_Type.flow_CurrentUnitIndex, Force_Type.SiIndex, val);

            if (_unitSystem == "hazards")
                return Force_Type.Convert(Force_Type.hazards_CurrentUnitIndex, Force_Type.SiIndex, val);

            if (_unitSystem == "props")
                return Force_Type.Convert(Force_Type.props_CurrentUnitIndex, Force_Type.SiIndex, val);


            return Force_Type.Convert(Force_Type.CurrentUnitIndex, Force_Type.SiIndex, val);
        }

        /// <summary>
        /// Convert density quantity from SI unit to Input data unit
        /// </summary>
        public static double ToDensityMass(double val)
        {
            // Converts SI mass density to the density unit selected by UnitSystem.
            if (_unitSystem == "flow")
                return Density_Mass_Type.Convert(Density_Mass_Type.SiIndex, Density_Mass_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Density_Mass_Type.Convert(Density_Mass_Type.SiIndex, Density_Mass_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Density_Mass_Type.Convert(Density_Mass_Type.SiIndex, Density_Mass_Type.props_CurrentUnitIndex, val);

            return Density_Mass_Type.Convert(Density_Mass_Type.SiIndex, Density_Mass_Type.CurrentUnitIndex, val);
        }

        public static double ToSpecificVolume(double val)
        {
            // Specific volume is the reciprocal of density, so its factor is the reciprocal of the
            // density factor. For example, if ToDensityMass(1) is 0.0624, an SI value of 1 becomes
            // 1 / 0.0624 ≈ 16.03.
            return val / ToDensityMass(1);
        }

        /// <summary>
        /// Convert Area quantity from SI unit to Input data unit
        /// </summary>
        public static double ToArea(this double val)
        {
            // Extension on double. ToArea(1) serves throughout the class as the divisor that turns
            // "per SI area" into "per current area".
            if (_unitSystem == "flow")
                return Area_Type.Convert(Area_Type.SiIndex, Area_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Area_Type.Convert(Area_Type.SiIndex, Area_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Area_Type.Convert(Area_Type.SiIndex, Area_Type.props_CurrentUnitIndex, val);


            return Area_Type.Convert(Area_Type.SiIndex, Area_Type.CurrentUnitIndex, val);
        }

        public static double ToAreaFromCurrentToSi(double val)
        {
            // Reverse direction: the selected current index is the source and SiIndex the target.
            // ToPowerPerAreaFromCurrentToSi divides by this method's result for 1.
            if (_unitSystem == "flow")
                return Area_Type.Convert(Area_Type.flow_CurrentUnitIndex, Area_Type.SiIndex, val);

            if (_unitSystem == "hazards")
                return Area_Type.Convert(Area_Type.hazards_CurrentUnitIndex, Area_Type.SiIndex, val);

            if (_unitSystem == "props")
                return Area_Type.Convert(Area_Type.props_CurrentUnitIndex, Area_Type.SiIndex, val);


            return Area_Type.Convert(Area_Type.CurrentUnitIndex, Area_Type.SiIndex, val);
        }

        /// <summary>
        /// Convert Area quantity from square inch to Input data unit
        /// </summary>
        public static double ToAreaFromInchSquare(double val)
        {
            // The source is the fixed UnitConverter.INCHES index. Only the target follows
            // UnitSystem.
            if (_unitSystem == "flow")
                return Area_Type.Convert(UnitConverter.INCHES, Area_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Area_Type.Convert(UnitConverter.INCHES, Area_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Area_Type.Convert(UnitConverter.INCHES, Area_Type.props_CurrentUnitIndex, val);


            return Area_Type.Convert(UnitConverter.INCHES, Area_Type.CurrentUnitIndex, val);
        }

        public static double ToSiAreaFromInchSquare(this double val)
        {
            // Extension on double. The source is the fixed INCHES index and the target is always
            // SI, so UnitSystem is ignored.
            return Area_Type.Convert(UnitConverter.INCHES, Area_Type.SiIndex, val);
        }

        /// <summary>
        /// Convert pressure quantity from Input data unit unit to SI unit
        /// </summary>
        public static double ToSiPressure(double val)
        {
            // Inverse of ToPressure: the selected current index, which may be a gauge unit, is the
            // source. ToSiPressureFromAbsoluteP first swaps gauge indices for absolute ones.
            if (_unitSystem == "flow")
                return P_Type.Convert(P_Type.flow_CurrentUnitIndex, P_Type.SiIndex, val);

            if (_unitSystem == "hazards")
                return P_Type.Convert(P_Type.hazards_CurrentUnitIndex, P_Type.SiIndex, val);

            if (_unitSystem == "props")
                return P_Type.Convert(P_Type.props_CurrentUnitIndex, P_Type.SiIndex, val);


            return P_Type.Convert(P_Type.CurrentUnitIndex, P_Type.SiIndex, val);
        }

        /// <summary>
        /// Convert mass rate quantity from Input data unit to SI unit
        /// </summary>
        public static double ToSiMassPerTime(double val)
        {
            // TimeToSi(1) is the number of SI time units in one current time unit, so dividing by
            // it turns "per current time" into "per SI time". For example, if the current units
            // were pounds and hours, 3600 gives MassToSi(3600) ≈ 1633 and TimeToSi(1) = 3600, so
            // about 0.4536.
            return MassToSi(val) / TimeToSi(1);
        }

        /// <summary>
        /// Convert temperature quantity from SI to Input data unit
        /// </summary>
        public static double ToTemp(this double val)
        {
            // An absolute temperature conversion, so the zero-point offset is included.
            // Differences go through ToDeltaT, and per-degree quantities use the two-point
            // difference seen in ToDTempPerLength.
            if (_unitSystem == "flow")
                return Temp_Type.Convert(Temp_Type.SiIndex, Temp_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Temp_Type.Convert(Temp_Type.SiIndex, Temp_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Temp_Type.Convert(Temp_Type.SiIndex, Temp_Type.props_CurrentUnitIndex, val);


            return Temp_Type.Convert(Temp_Type.SiIndex, Temp_Type.CurrentUnitIndex, val);
        }

        /// <summary>
        /// The numerator goes through ToDeltaT and so carries no zero-point offset of the scale.
        /// The divisor is the time factor.
        /// </summary>
        public static double ToTempPerTime(double val)
        {
            return ToDeltaT(val) / ToTime(1);
        }

        public static double ToEnergyPerTemp(double val)
        {
            // ToDeltaT(1) is the number of current degrees in one SI degree, free of offset.
            // Dividing by it turns "per SI degree" into "per current degree".
            return ToEnergy(val) / ToDeltaT(1);
        }

        public static double ToHeatTransferCoefficent(double val)
        {
            // Power divided by the offset-free temperature factor, taken from two absolute points
            // one SI degree apart, and by the area factor. For example, with ToPower(val) = 100, a
            // temperature factor of 1.8 and ToArea(1) = 10.76, the result is 100 / 1.8 / 10.76 ≈
            // 5.16.
            return ToPower(val) / (ToTemp(274.15) - ToTemp(273.15)) / ToArea(1);
        }

        public static double ToTempMinorsOne(double val)
        {
            // divisor starts at one SI degree and Convert rewrites it in place as a DELTA_T value
            // for the selected system. val is then divided by it, as a quantity per degree needs.
            // For example, a factor of 1.8 turns 9 into 5.
            double divisor = 1;

            if (_unitSystem == "flow")
            {
                UnitConverter.Convert(UnitConverter.DELTA_T, Temp_Type.SiIndex, Temp_Type.flow_CurrentUnitIndex, ref divisor);
            }
            else if (_unitSystem == "hazards")
            {
                UnitConverter.Convert(UnitConverter.DELTA_T, Temp_Type.SiIndex, Temp_Type.hazards_CurrentUnitIndex, ref divisor);
            }
            else if (_unitSystem == "props")
            {
                UnitConverter.Convert(UnitConverter.DELTA_T, Temp_Type.SiIndex, Temp_Type.props_CurrentUnitIndex, ref divisor);
            }
            else
            {
                UnitConverter.Convert(UnitConverter.DELTA_T, Temp_Type.SiIndex, Temp_Type.CurrentUnitIndex, ref divisor);
            }

            return val / divisor;
        }

        public static double ToDeltaT(double val)
        {
            // Converts val in place through the ref parameter, using the DELTA_T type with
            // Temp_Type's indices, so a temperature difference is scaled with no zero-point
            // offset. A difference of 10 SI degrees becomes 18 on a scale with 1.8 degrees per SI
            // degree, whereas ToTemp would also add the offset.
            if (_unitSystem == "flow")
            {
                UnitConverter.Convert(UnitConverter.DELTA_T, Temp_Type.SiIndex, Temp_Type.flow_CurrentUnitIndex, ref val);
            }
            else if (_unitSystem == "hazards")
            {
                UnitConverter.Convert(UnitConverter.DELTA_T, Temp_Type.SiIndex, Temp_Type.hazards_CurrentUnitIndex, ref val);
            }
            else if (_unitSystem == "props")
            {
                UnitConverter.Convert(UnitConverter.DELTA_T, Temp_Type.SiIndex, Temp_Type.props_CurrentUnitIndex, ref val);
            }
            else
            {
                UnitConverter.Convert(UnitConverter.DELTA_T, Temp_Type.SiIndex, Temp_Type.CurrentUnitIndex, ref val);
            }

            return val;
        }

        public static double ToViscosity(double val)
        {
            // Converts SI viscosity to the viscosity unit selected by UnitSystem.
            if (_unitSystem == "flow")
                return Viscosity_Type.Convert(Viscosity_Type.SiIndex, Viscosity_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Viscosity_Type.Convert(Viscosity_Type.SiIndex, Viscosity_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Viscosity_Type.Convert(Viscosity_Type.SiIndex, Viscosity_Type.props_CurrentUnitIndex, val);

            return Viscosity_Type.Convert(Viscosity_Type.SiIndex, Viscosity_Type.CurrentUnitIndex, val);
        }

        public static double ViscosityToSi(double val)
        {
            // Inverse of ToViscosity: the selected current index is the source and SiIndex the
            // target.
            if (_unitSystem == "flow")
                return Viscosity_Type.Convert(Viscosity_Type.flow_CurrentUnitIndex, Viscosity_Type.SiIndex, val);

            if (_unitSystem == "hazards")
                return Viscosity_Type.Convert(Viscosity_Type.hazards_CurrentUnitIndex, Viscosity_Type.SiIndex, val);

            if (_unitSystem == "props")
                return Viscosity_Type.Convert(Viscosity_Type.props_CurrentUnitIndex, Viscosity_Type.SiIndex, val);

            return Viscosity_Type.Convert(Viscosity_Type.CurrentUnitIndex, Viscosity_Type.SiIndex, val);
        }

        /// <summary>
        /// Convert force quantity from SI to Input data unit
        /// </summary>
        public static double ToForce(double val)
        {
            // Converts SI force to the force unit selected by UnitSystem. ToForceDotTime builds on
            // it.
            if (_unitSystem == "flow")
                return Force_Type.Convert(Force_Type.SiIndex, Force_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Force_Type.Convert(Force_Type.SiIndex, Force_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Force_Type.Convert(Force_Type.SiIndex, Force_Type.props_CurrentUnitIndex, val);

            return Force_Type.Convert(Force_Type.SiIndex, Force_Type.CurrentUnitIndex, val);
        }

        public static double ToForceDotTime(double val)
        {
            // Force times time, so the time factor multiplies rather than divides. A product
            // measured in SI time spans ToTime(1) times as many current time units.
            return ToForce(val) * ToTime(1);
        }

        /// <summary>
        /// Convert power quantity from SI unit to Input data unit
        /// </summary>
        public static double ToPower(double val)
        {
            // Converts SI power to the power unit selected by UnitSystem. It feeds the per-area,
            // per-length and heat-transfer conversions.
            if (_unitSystem == "flow")
                return Power_Type.Convert(Power_Type.SiIndex, Power_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Power_Type.Convert(Power_Type.SiIndex, Power_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Power_Type.Convert(Power_Type.SiIndex, Power_Type.props_CurrentUnitIndex, val);

            return Power_Type.Convert(Power_Type.SiIndex, Power_Type.CurrentUnitIndex, val);
        }

        public static double ToPressure(double val)
        {
            // Converts into the selected current pressure unit exactly as chosen, gauge or
            // absolute. ToAbsoluteP(double) is the variant that forces the absolute partner.
            // SetupDictionary uses this method for Pressure.
            if (_unitSystem == "flow")
                return P_Type.Convert(P_Type.SiIndex, P_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return P_Type.Convert(P_Type.SiIndex, P_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return P_Type.Convert(P_Type.SiIndex, P_Type.props_CurrentUnitIndex, val);

            return P_Type.Convert(P_Type.SiIndex, P_Type.CurrentUnitIndex, val);
        }

        public static double ToPowerFromCurrentToSi(double val)
        {
            // Reverse of ToPower: the selected current power index is the source and SI the
            // target.
            if (_unitSystem == "flow")
                return Power_Type.Convert(Power_Type.flow_CurrentUnitIndex, Power_Type.SiIndex, val);

            if (_unitSystem == "hazards")
                return Power_Type.Convert(Power_Type.hazards_CurrentUnitIndex, Power_Type.SiIndex, val);

            if (_unitSystem == "props")
                return Power_Type.Convert(Power_Type.props_CurrentUnitIndex, Power_Type.SiIndex, val);

            return Power_Type.Convert(Power_Type.CurrentUnitIndex, Power_Type.SiIndex, val);
        }

        /// <summary>
        /// Convert energy quantity from SI unit to Input data unit
        /// </summary>
        public static double ToEnergy(double val)
        {
            // Converts SI energy to the energy unit selected by UnitSystem. It is the numerator of
            // every energy-based compound conversion in this class.
            if (_unitSystem == "flow")
                return Energy_Type.Convert(Energy_Type.SiIndex, Energy_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Energy_Type.Convert(Energy_Type.SiIndex, Energy_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Energy_Type.Convert(Energy_Type.SiIndex, Energy_Type.props_CurrentUnitIndex, val);

            return Energy_Type.Convert(Energy_Type.SiIndex, Energy_Type.CurrentUnitIndex, val);
        }

        public static double ToPowerFromKw(double val)
        {
            // The source is fixed to KWATT and the target follows UnitSystem. Feeds
            // ToPowerPerAreaFromKw.
            if (_unitSystem == "flow")
                return Power_Type.Convert(UnitConverter.KWATT, Power_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Power_Type.Convert(UnitConverter.KWATT, Power_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Power_Type.Convert(UnitConverter.KWATT, Power_Type.props_CurrentUnitIndex, val);

            return Power_Type.Convert(UnitConverter.KWATT, Power_Type.CurrentUnitIndex, val);
        }

        public static double ToEnergyFromKj(double val)
        {
            // The source is fixed to KJ and the target follows UnitSystem. Feeds
            // ToEnergyPerAreaFromKj.
            if (_unitSystem == "flow")
                return Energy_Type.Convert(UnitConverter.KJ, Energy_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Energy_Type.Convert(UnitConverter.KJ, Energy_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Energy_Type.Convert(UnitConverter.KJ, Energy_Type.props_CurrentUnitIndex, val);

            return Energy_Type.Convert(UnitConverter.KJ, Energy_Type.CurrentUnitIndex, val);
        }

        public static double ToPowerPerArea(double val)
        {
            return ToPower(val) / ToArea(1);
        }

        public static double ToPowerPerLength(double val)
        {
            // SetupDictionary uses this method for HeatTransferRate, labelled power over length.
            return ToPower(val) / ToLen(1);
        }

        public static double ToPowerPerAreaFromCurrentToSi(double val)
        {
            // Reverse of ToPowerPerArea. Both parts run from current to SI, and the area part is
            // the number of SI area units in one current area unit.
            return ToPowerFromCurrentToSi(val) / ToAreaFromCurrentToSi(1);
        }

        public static double ToEnergyPerMass(double val)
        {
            // Used by both the EnergyPerMass and the Enthalpy dictionary entries.
            return ToEnergy(val) / ToMass(1);
        }

        public static double ToEnergyPerTime(double val)
        {
            return ToEnergy(val) / ToTime(1);
        }

        public static double ToEntropyChange(double val)
        {
            // Energy divided in turn by the time factor, the offset-free temperature factor and
            // the mass factor. This matches the energy/time/temperature/mass label that
            // SetupDictionary pairs with it.
            return ToEnergy(val) / ToTime(1) / (ToTemp(274.15) - ToTemp(273.15)) / ToMass(1);
        }

        public static double ToEnthalpyChange(double val)
        {
            // Same as ToEntropyChange without the temperature division.
            return ToEnergy(val) / ToTime(1) / ToMass(1);
        }

        public static double ToEnergyPerMassPerTemp(double val)
        {
            // ToDeltaT(1) plays the same role here as the ToTemp difference in ToEntropyChange:
            // both yield the offset-free degree factor.
            return ToEnergyPerMass(val) / ToDeltaT(1);
        }

        /// <summary>
        /// Convert velocity quantity from SI to Input data unit
        /// </summary>
        public static double ToVelocity(double val)
        {
            // Converts SI velocity to the velocity unit selected by UnitSystem.
            if (_unitSystem == "flow")
                return Velocity_Type.Convert(Velocity_Type.SiIndex, Velocity_Type.flow_CurrentUnitIndex, val);

            if (_unitSystem == "hazards")
                return Velocity_Type.Convert(Velocity_Type.SiIndex, Velocity_Type.hazards_CurrentUnitIndex, val);

            if (_unitSystem == "props")
                return Velocity_Type.Convert(Velocity_Type.SiIndex, Velocity_Type.props_CurrentUnitIndex, val);

            return Velocity_Type.Convert(Velocity_Type.SiIndex, Velocity_Type.CurrentUnitIndex, val);
        }

        public static double VelocityToSi(double val)
        {
            // Inverse of ToVelocity: the selected current index is the source and SiIndex the
            // target.
            if (_unitSystem == "flow")
                return Velocity_Type.Convert(Velocity_Type.flow_CurrentUnitIndex, Velocity_Type.SiIndex, val);

            if (_unitSystem == "hazards")
                return Velocity_Type.Convert(Velocity_Type.hazards_CurrentUnitIndex, Velocity_Type.SiIndex, val);

            if (_unitSystem == "props")
                return Velocity_Type.Convert(Velocity_Type.props_CurrentUnitIndex, Velocity_Type.SiIndex, val);

            return Velocity_Type.Convert(Velocity_Type.CurrentUnitIndex, Velocity_Type.SiIndex, val);
        }

        public static double ToPsia(double val)
        {
            // Both ends are fixed: val is treated as PA and returned in PSIA, ignoring UnitSystem
            // and the current pressure unit. The static UnitConverter.Convert rewrites the ref
            // argument in place, which is why val is returned after the call.
            UnitConverter.Convert(UnitConverter.PRES, UnitConverter.PA, UnitConverter.PSIA, ref val);
            return val;
        }

        public static double PsigToPsia(double val)
        {
            // Both units are on the psi scale, so only the gauge-to-absolute relation between PSIG
            // and PSIA separates input and output.
            UnitConverter.Convert(UnitConverter.PRES, UnitConverter.PSIG, UnitConverter.PSIA, ref val);
            return val;
        }

        public static double ToPsiaPerTime(double val)
        {
            UnitConverter.Convert(UnitConverter.PRES, UnitConverter.PA, UnitConverter.PSIA, ref val);
            // The pressure part is fixed PA to PSIA. The time factor comes from CurrentUnitIndex
            // directly rather than through ToTime, so this method does not follow UnitSystem.
            double factor = Time_Type.Convert(Time_Type.SiIndex, Time_Type.CurrentUnitIndex, 1);
            return val / factor;
        }

        public static double ToSiForcePerLen(double val)
        {
            // Converts current force per current length into SI. ForceToSi(val) handles the
            // numerator, and LenToSi(1) gives the number of SI length units in one current length
            // unit.
            return ForceToSi(val) / LenToSi(1);
        }

        public static double ToPsig(double val)
        {
            // The source is the general CurrentUnitIndex regardless of UnitSystem. The overload
            // taking a unitSystem argument chooses per system instead.
            UnitConverter.Convert(UnitConverter.PRES, P_Type.CurrentUnitIndex, UnitConverter.PSIG, ref val);
            return val;
        }

        public static double ToPsig(double val, string unitSystem)
        {
            // Branches on the unitSystem argument, not on _unitSystem. It reads the per-system
            // index through the UnitIndex of the flow_CurrentUnit, hazards_CurrentUnit or
            // props_CurrentUnit object rather than through the *_CurrentUnitIndex properties used
            // elsewhere.
            if (unitSystem == "flow")
            {
                UnitConverter.Convert(UnitConverter.PRES, P_Type.flow_CurrentUnit.UnitIndex, UnitConverter.PSIG, ref val);
            }
            else if (unitSystem == "hazards")
            {
                UnitConverter.Convert(UnitConverter.PRES, P_Type.hazards_CurrentUnit.UnitIndex, UnitConverter.PSIG, ref val);
            }
            else if (unitSystem == "props")
            {
                UnitConverter.Convert(UnitConverter.PRES, P_Type.props_CurrentUnit.UnitIndex, UnitConverter.PSIG, ref val);
            }
            else
            {
                UnitConverter.Convert(UnitConverter.PRES, P_Type.CurrentUnitIndex, UnitConverter.PSIG, ref val);
            }
            return val;
        }

        public static double ToBAR(double val, string unitSystem)
        {
            // Same branching as ToPsig(double, string), with BAR as the fixed target.
            if (unitSystem == "flow")
            {
                UnitConverter.Convert(UnitConverter.PRES, P_Type.flow_CurrentUnit.UnitIndex, UnitConverter.BAR, ref val);
            }
            else if (unitSystem == "hazards")
            {
                UnitConverter.Convert(UnitConverter.PRES, P_Type.hazards_CurrentUnit.UnitIndex, UnitConverter.BAR, ref val);
            }
            else if (unitSystem == "props")
            {
                UnitConverter.Convert(UnitConverter.PRES, P_Type.props_CurrentUnit.UnitIndex, UnitConverter.BAR, ref val);
            }
            else
            {
                UnitConverter.Convert(UnitConverter.PRES, P_Type.CurrentUnitIndex, UnitConverter.BAR, ref val);
            }
            return val;
        }

        public static double ToFahrenheit(double val, string unitSystem)
        {
            // An absolute temperature conversion under the TEMP type, so the zero-point offset
            // between the selected unit and DEGF is applied.
            if (unitSystem == "flow")
            {
                UnitConverter.Convert(UnitConverter.TEMP, UnitTool.Temp_Type.flow_CurrentUnit.UnitIndex, UnitConverter.DEGF, ref val);
            }
            else if (unitSystem == "hazards")
            {
                UnitConverter.Convert(UnitConverter.TEMP, UnitTool.Temp_Type.hazards_CurrentUnit.UnitIndex, UnitConverter.DEGF, ref val);
            }
            else if (unitSystem == "props")
            {
                UnitConverter.Convert(UnitConverter.TEMP, UnitTool.Temp_Type.props_CurrentUnit.UnitIndex, UnitConverter.DEGF, ref val);
            }
            else
            {
                UnitConverter.Convert(UnitConverter.TEMP, UnitTool.Temp_Type.CurrentUnitIndex, UnitConverter.DEGF, ref val);
            }
            return val;
        }

        public static double FromPsig(double val)
        {
            // Inverse direction of ToPsig(double): PSIG is the source and the general current
            // pressure unit the target, whatever UnitSystem is.
            UnitConverter.Convert(UnitConverter.PRES, UnitConverter.PSIG, P_Type.CurrentUnitIndex, ref val);
            return val;
        }

        /// <summary>
        /// convert the unit of force from pounds-force to the current force unit
        /// </summary>
        public static double ToSIForceFromPoundsF(double val)
        {
            // The target is the general CurrentUnitIndex, so UnitSystem does not affect the
            // result.
            UnitConverter.Convert(UnitConverter.FORCE, UnitConverter.POUNDSF, Force_Type.CurrentUnitIndex, ref val);
            return val;
        }

        /// <summary>
        /// convert the unit of force from Currrent Unit to SI in 'Document Options' -> 'Input/Output Units' is in 'FPSH'
        /// </summary>
        public static double ToSIForce(double val)
        {
            // Runs from the general CurrentUnitIndex to SI and ignores UnitSystem. ForceToSi is
            // the variant that follows it.
            UnitConverter.Convert(UnitConverter.FORCE, Force_Type.CurrentUnitIndex, Force_Type.SiIndex, ref val);
            return val;
        }

        public static double ToInch(double val)
        {
            // Fixed METERS to INCHES under the LENGTH type, independent of UnitSystem.
            UnitConverter.Convert(UnitConverter.LENGTH, UnitConverter.METERS, UnitConverter.INCHES, ref val);
            return val;
        }

        /// <summary>
        /// Setup dictionary pressure unit variable
        /// </summary>
        public static void SetupDictionary()
        {
            // The null check means the table is built only on the first call, and later calls
            // return at once. Every entry holds a label, a thunk that produces the display string
            // when invoked, and a converter from SI. Because the thunks and converters read
            // _unitSystem when called, changing UnitSystem later changes their output without a
            // rebuild. Dictionary.Add throws on a repeated key, so each UnitEnum value may appear
            // only once.
            if (unitDictionary == null)
            {
                unitDictionary = new Dictionary<UnitEnum, Tuple<string, Func<string>, Func<double, double>>>();
                // None maps to an empty display and an identity converter, so To(UnitEnum.None, x)
                // returns x unchanged.
                unitDictionary.Add(UnitEnum.None, Tuple.Create<string, Func<string>, Func<double, double>>("None", new Func<string>(() => { return string.Empty; }),
                    new Func<double, double>((value) =>
                    {
                        return value;
                    })));
                // Pressure keeps the selected unit as chosen, gauge or absolute. The two absolute
                // entries that follow label through GetAbsolutePUnit and convert through
                // ToAbsoluteP, so label and value agree.
                unitDictionary.Add(UnitEnum.Pressure, Tuple.Create<string, Func<string>, Func<double, double>>("Pressure", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.PRES); }), new Func<double, double>(ToPressure)));
                unitDictionary.Add(UnitEnum.AbsolutePressure, Tuple.Create<string, Func<string>, Func<double, double>>("Absolute Pressure", new Func<string>(() => { return GetAbsolutePUnit(_unitSystem); }), new Func<double, double>(ToAbsoluteP)));
                unitDictionary.Add(UnitEnum.AbsolutePressureRate, Tuple.Create<string, Func<string>, Func<double, double>>("Pressure Rate", new Func<string>(() => { return GetAbsolutePUnit(_unitSystem) + "/" + GetCurrentUnitDisplay(UnitConverter.TIME); }), new Func<double, double>(ToAPressPerTime)));
                unitDictionary.Add(UnitEnum.MassFlowRate, Tuple.Create<string, Func<string>, Func<double, double>>("Mass Flow Rate", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.MASS) + "/" + GetCurrentUnitDisplay(UnitConverter.TIME); }), new Func<double, double>(ToMassPerTime)));
                unitDictionary.Add(UnitEnum.Temperature, Tuple.Create<string, Func<string>, Func<double, double>>("Temperature", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.TEMP); }), new Func<double, double>(ToTemp)));
                // The label uses the absolute temperature unit's display, but the converter is
                // ToDTempPerTime, which removes the zero-point offset.
                unitDictionary.Add(UnitEnum.TemperatureRate, Tuple.Create<string, Func<string>, Func<double, double>>("Temperature Rate", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.TEMP) + "/" + GetCurrentUnitDisplay(UnitConverter.TIME); }), new Func<double, double>(ToDTempPerTime)));
                unitDictionary.Add(UnitEnum.Power, Tuple.Create<string, Func<string>, Func<double, double>>("Power", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.POWER); }), new Func<double, double>(ToPower)));
                unitDictionary.Add(UnitEnum.Velocity, Tuple.Create<string, Func<string>, Func<double, double>>("Velocity", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.VELOCITY); }), new Func<double, double>(ToVelocity)));
                unitDictionary.Add(UnitEnum.Energy, Tuple.Create<string, Func<string>, Func<double, double>>("Energy", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.ENERGY); }), new Func<double, double>(ToEnergy)));
                unitDictionary.Add(UnitEnum.EnergyPerMass, Tuple.Create<string, Func<string>, Func<double, double>>("Energy Per Mass", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.ENERGY) + "/" + GetCurrentUnitDisplay(UnitConverter.MASS); }), new Func<double, double>(ToEnergyPerMass)));
                unitDictionary.Add(UnitEnum.Density, Tuple.Create<string, Func<string>, Func<double, double>>("Density", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.DENMASS); }), new Func<double, double>(ToDensityMass)));
                unitDictionary.Add(UnitEnum.Length, Tuple.Create<string, Func<string>, Func<double, double>>("Length", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.LENGTH); }), new Func<double, double>(ToLen)));
                unitDictionary.Add(UnitEnum.Time, Tuple.Create<string, Func<string>, Func<double, double>>("Time", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.TIME); }), new Func<double, double>(ToTime)));
                unitDictionary.Add(UnitEnum.Volume, Tuple.Create<string, Func<string>, Func<double, double>>("Volume", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.VOLUME); }), new Func<double, double>(ToVol)));
                unitDictionary.Add(UnitEnum.Area, Tuple.Create<string, Func<string>, Func<double, double>>("Area", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.AREA); }), new Func<double, double>(ToArea)));
                unitDictionary.Add(UnitEnum.Mass, Tuple.Create<string, Func<string>, Func<double, double>>("Mass", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.MASS); }), new Func<double, double>(ToMass)));
                unitDictionary.Add(UnitEnum.VolumeFlow, Tuple.Create<string, Func<string>, Func<double, double>>("Volume Flow", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.VOLUME) + "/" + GetCurrentUnitDisplay(UnitConverter.TIME); }), new Func<double, double>(ToVolPerTime)));
                unitDictionary.Add(UnitEnum.Force, Tuple.Create<string, Func<string>, Func<double, double>>("Force", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.FORCE); }), new Func<double, double>(ToForce)));
                // The label order power/area/temperature mirrors the divisions inside
                // ToHeatTransferCoefficent.
                unitDictionary.Add(UnitEnum.HeatTransferCoefficient, Tuple.Create<string, Func<string>, Func<double, double>>("Heat Transfer Coefficient", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.POWER) + "/" + GetCurrentUnitDisplay(UnitConverter.AREA) + "/" + GetCurrentUnitDisplay(UnitConverter.TEMP); }), new Func<double, double>(ToHeatTransferCoefficent)));
                unitDictionary.Add(UnitEnum.MassFlux, Tuple.Create<string, Func<string>, Func<double, double>>("Mass Flux", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.MASS) + "/" + GetCurrentUnitDisplay(UnitConverter.AREA) + "/" + GetCurrentUnitDisplay(UnitConverter.TIME); }), new Func<double, double>(ToMassPerAreaPerTime)));
                unitDictionary.Add(UnitEnum.EntropyChange, Tuple.Create<string, Func<string>, Func<double, double>>("Entropy Change", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.ENERGY) + "/" + GetCurrentUnitDisplay(UnitConverter.TIME) + "/" + GetCurrentUnitDisplay(UnitConverter.TEMP) + "/" + GetCurrentUnitDisplay(UnitConverter.MASS); }), new Func<double, double>(ToEntropyChange)));
                unitDictionary.Add(UnitEnum.EnthalpyChange, Tuple.Create<string, Func<string>, Func<double, double>>("Enthalpy Change", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.ENERGY) + "/" + GetCurrentUnitDisplay(UnitConverter.TIME) + "/" + GetCurrentUnitDisplay(UnitConverter.MASS); }), new Func<double, double>(ToEnthalpyChange)));
                unitDictionary.Add(UnitEnum.Viscosity, Tuple.Create<string, Func<string>, Func<double, double>>("Viscosity", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.VISCOSITY); }), new Func<double, double>(ToViscosity)));
                // The label is the reciprocal of the density display, matching ToSpecificVolume's
                // division by the density factor.
                unitDictionary.Add(UnitEnum.SpecificVolume, Tuple.Create<string, Func<string>, Func<double, double>>("Specific Volume", new Func<string>(() => { return "1/(" + GetCurrentUnitDisplay(UnitConverter.DENMASS) + ")"; }), new Func<double, double>(ToSpecificVolume)));
                // Stored under EnergyPerArea with the label "Time Integrated Flux". The converter
                // is ToEnergyPerArea.
                unitDictionary.Add(UnitEnum.EnergyPerArea, Tuple.Create<string, Func<string>, Func<double, double>>("Time Integrated Flux", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.ENERGY) + "/" + GetCurrentUnitDisplay(UnitConverter.AREA); }), new Func<double, double>(ToEnergyPerArea)));
                unitDictionary.Add(UnitEnum.HeatTransferRate, Tuple.Create<string, Func<string>, Func<double, double>>("Heat Transfer Rate", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.POWER) + "/" + GetCurrentUnitDisplay(UnitConverter.LENGTH); }), new Func<double, double>(ToPowerPerLength)));
                unitDictionary.Add(UnitEnum.Entropy, Tuple.Create<string, Func<string>, Func<double, double>>("Entropy", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.ENERGY) + "/" + GetCurrentUnitDisplay(UnitConverter.MASS) + "/" + GetCurrentUnitDisplay(UnitConverter.TEMP); }), new Func<double, double>(ToEnergyPerMassPerTemp)));
                // Enthalpy shares ToEnergyPerMass with EnergyPerMass; only the label differs.
                unitDictionary.Add(UnitEnum.Enthalpy, Tuple.Create<string, Func<string>, Func<double, double>>("Enthalpy", new Func<string>(() => { return GetCurrentUnitDisplay(UnitConverter.ENERGY) + "/" + GetCurrentUnitDisplay(UnitConverter.MASS); }), new Func<double, double>(ToEnergyPerMass)));
            }
        }

        /// <summary>
        /// Get function to convert from SI to requested unit type
        /// </summary>
        public static Func<double, double> GetFunctionTo(UnitEnum unitType)
        {
            // Returns a closure over unitType, and nothing is looked up yet. Each call goes
            // through To, which builds the table if needed and reads UnitSystem at that moment.
            // One returned function can therefore give different results after UnitSystem changes.
            return new Func<double, double>((val) => { return UnitTool.To(unitType, val); });
        }

        /// <summary>
        /// Convert SI value to user interface unit of certain type
        /// </summary>
        /// <returns>value in UI unit</returns>
        public static double To(UnitEnum unitType, double value)
        {
            // SetupDictionary first ensures the table exists. The indexer throws
            // KeyNotFoundException for any UnitEnum value without an entry.
            SetupDictionary();
            return unitDictionary[unitType].Item3(value);
        }

        /// <summary>
        /// Get the pressure type Unit display, e.g. psi
        /// </summary>
        public static string GetCurrentUnitDisplay(UnitEnum unitType)
        {
            SetupDictionary();
            // Invokes the stored thunk, so the display reflects UnitSystem at the time of this
            // call.
            return unitDictionary[unitType].Item2();
        }

        /// <summary>
        /// Get the pressure type Unit name, e.g. Pressure (psi)
        /// </summary>
        public static string GetCurrentUnitName(UnitEnum unitType)
        {
            SetupDictionary();
            // Item1 is used as the composite format string, with the display from Item2 passed as
            // argument {0}.
            return string.Format(unitDictionary[unitType].Item1, unitDictionary[unitType].Item2());
        }

        /// <summary>
        /// Get the spacific type Unit display, e.g. psi
        /// </summary>
        public static string GetCurrentUnitDisplay(int unitTypeIndex)
        {
            // Forwards the current _unitSystem, so the result follows UnitSystem at call time.
            return UnitTool.GetCurrentUnitDisplay(unitTypeIndex, _unitSystem);
        }

        public static string GetCurrentUnitDisplay(int unitTypeIndex, string unitSystem)
        {
            // Looks up the unit type by index on every call and returns the display of the
            // per-system current unit. Any other system string falls back to CurrentUnit.
            if (unitSystem == "flow")
                return UnitManager.Instance.GetUnitType(unitTypeIndex).flow_CurrentUnit.UnitDisplay;
            else if (unitSystem == "hazards")
                return UnitManager.Instance.GetUnitType(unitTypeIndex).hazards_CurrentUnit.UnitDisplay;
            else if (unitSystem == "props")
                return UnitManager.Instance.GetUnitType(unitTypeIndex).props_CurrentUnit.UnitDisplay;

            return UnitManager.Instance.GetUnitType(unitTypeIndex).CurrentUnit.UnitDisplay;
        }

        public static string GetSiUnitDisplay(int unitTypeIndex)
        {
            // Independent of UnitSystem: the display of the unit type's SI unit.
            return UnitManager.Instance.GetUnitType(unitTypeIndex).SiUnit.UnitDisplay;
        }

        public static string GetNeutralPUnit(string unitSystem = "")
        {
            // The default empty argument lands on the general CurrentUnitIndex. The chosen index
            // is passed to the int overload.
            if (unitSystem == "flow")
                return GetNeutralPUnit(P_Type.flow_CurrentUnitIndex);
            else if (unitSystem == "hazards")
                return GetNeutralPUnit(P_Type.hazards_CurrentUnitIndex);
            else if (unitSystem == "props")
                return GetNeutralPUnit(P_Type.props_CurrentUnitIndex);

            return GetNeutralPUnit(P_Type.CurrentUnitIndex);
        }

        public static string GetAbsolutePUnit(string unitSystem = "")
        {
            // Same selection as GetNeutralPUnit(string). The chosen index goes to the int overload
            // of GetAbsolutePUnit.
            if (unitSystem == "flow")
                return GetAbsolutePUnit(P_Type.flow_CurrentUnitIndex);
            else if (unitSystem == "hazards")
                return GetAbsolutePUnit(P_Type.hazards_CurrentUnitIndex);
            else if (unitSystem == "props")
                return GetAbsolutePUnit(P_Type.props_CurrentUnitIndex);

            return GetAbsolutePUnit(P_Type.CurrentUnitIndex);
        }

        public static string GetNeutralPUnit(int unitIndex)
        {
            // Gives the gauge and absolute variants of a scale one shared label, so PSIG and PSIA
            // both yield "psi". KPAG and MPAG get fixed labels here. KPA, MPA and any index not
            // listed fall through to the unit's own display from P_Type.GetUnit.
            if (unitIndex == UnitConverter.PSIG || unitIndex == UnitConverter.PSIA)
                return "psi";
            else if (unitIndex == UnitConverter.BARG || unitIndex == UnitConverter.BAR)
                return "bar";
            else if (unitIndex == UnitConverter.MBARG || unitIndex == UnitConverter.MBARA)
                return "mbar";
            else if (unitIndex == UnitConverter.KPAG)
                return "kPa";
            else if (unitIndex == UnitConverter.MPAG)
                return "MPa";
            else if (unitIndex == UnitConverter.KGPCM2G || unitIndex == UnitConverter.KGPCM2)
                return "kg/cm²";
            else if (unitIndex == UnitConverter.OZIN2G || unitIndex == UnitConverter.OZIN2A)
                return "oz/in²";

            return P_Type.GetUnit(unitIndex).UnitDisplay;
        }

        public static string GetAbsolutePUnit(int unitIndex)
        {
            // First swaps three gauge indices for their absolute partners so that the final lookup
            // returns the absolute unit's own display. For example, BARG becomes BAR and the
            // result is P_Type.GetUnit(BAR).UnitDisplay. The other gauge indices listed below get
            // fixed labels instead.
            if (unitIndex == UnitConverter.PSIG) unitIndex = UnitConverter.PSIA;
            else if (unitIndex == UnitConverter.BARG) unitIndex = UnitConverter.BAR;
            else if (unitIndex == UnitConverter.MBARG) unitIndex = UnitConverter.MBARA;

            if (unitIndex == UnitConverter.KPAG)
                return "kPa";
            else if (unitIndex == UnitConverter.MPAG)
                return "MPa";
            else if (unitIndex == UnitConverter.KGPCM2G)
                return "kg/cm²";
            else if (unitIndex == UnitConverter.OZIN2G)
                return "oz/in²";

            return P_Type.GetUnit(unitIndex).UnitDisplay;
        }

        public static void ToAbsoluteP(Quantity q)
        {
            // Rejects non-pressure quantities with ApplicationException before touching the index.
            // Only UnitIndex is reassigned. An index that is already absolute, or has no gauge
            // partner, maps to itself.
            if (q.UnitType.TypeIndex != UnitConverter.PRES)
                throw new ApplicationException("ToAbsoluteP method can only be used for pressure data!");

            q.UnitIndex = GetPressureAbsoluteIndex(q.UnitIndex);
        }

        public static int GetPressureAbsoluteIndex(int pressureIndex)
        {
            // Seven gauge indices map to absolute partners, and the default returns the input
            // unchanged. Absolute or unknown indices therefore pass through, and applying the
            // method twice gives the same result as applying it once.
            switch (pressureIndex)
            {
                case UnitConverter.PSIG:
                    return UnitConverter.PSIA;

                case UnitConverter.BARG:
                    return UnitConverter.BAR;

                case UnitConverter.MBARG:
                    return UnitConverter.MBARA;

                case UnitConverter.KPAG:
                    return UnitConverter.KPA;

                case UnitConverter.MPAG:
                    return UnitConverter.MPA;

                case UnitConverter.KGPCM2G:
                    return UnitConverter.KGPCM2;

                case UnitConverter.OZIN2G:
                    return UnitConverter.OZIN2A;

                default:
                    return pressureIndex;
            }
        }

        public static double ToAbsoluteP(double siVal)
        {
            // Unlike ToPressure, the selected current index is first replaced by its absolute
            // partner, so a selection of PSIG yields values in PSIA. The unlabelled block after
            // the if/else chain is reached only when no named system matched, since each branch
            // returns.
            if (_unitSystem == "flow")
            {
                int absoluteIndex = GetPressureAbsoluteIndex(P_Type.flow_CurrentUnitIndex);
                return P_Type.Convert(P_Type.SiIndex, absoluteIndex, siVal);
            }
            else if (_unitSystem == "hazards")
            {
                int absoluteIndex = GetPressureAbsoluteIndex(P_Type.hazards_CurrentUnitIndex);
                return P_Type.Convert(P_Type.SiIndex, absoluteIndex, siVal);
            }
            else if (_unitSystem == "props")
            {
                int absoluteIndex = GetPressureAbsoluteIndex(P_Type.props_CurrentUnitIndex);
                return P_Type.Convert(P_Type.SiIndex, absoluteIndex, siVal);
            }

            {
                int absoluteIndex = GetPressureAbsoluteIndex(P_Type.CurrentUnitIndex);
                return P_Type.Convert(P_Type.SiIndex, absoluteIndex, siVal);
            }
        }

        public static double ToSiPressureFromAbsoluteP(double val)
        {
            // Inverse of ToAbsoluteP(double): the absolute partner of the selected unit is the
            // source and SI the target. The trailing block again serves as the default branch.
            if (_unitSystem == "flow")
            {
                int absoluteIndex = GetPressureAbsoluteIndex(P_Type.flow_CurrentUnitIndex);
                return P_Type.Convert(absoluteIndex, P_Type.SiIndex, val);
            }
            else if (_unitSystem == "hazards")
            {
                int absoluteIndex = GetPressureAbsoluteIndex(P_Type.hazards_CurrentUnitIndex);
                return P_Type.Convert(absoluteIndex, P_Type.SiIndex, val);
            }
            else if (_unitSystem == "props")
            {
                int absoluteIndex = GetPressureAbsoluteIndex(P_Type.props_CurrentUnitIndex);
                return P_Type.Convert(absoluteIndex, P_Type.SiIndex, val);
            }

            {
                int absoluteIndex = GetPressureAbsoluteIndex(P_Type.CurrentUnitIndex);
                return P_Type.Convert(absoluteIndex, P_Type.SiIndex, val);
            }
        }

        public static double TocP(double val)
        {
            // Fixed conversion from SI viscosity to CENTIPOISE. UnitSystem does not apply.
            UnitConverter.Convert(UnitConverter.VISCOSITY, Viscosity_Type.SiIndex, UnitConverter.CENTIPOISE, ref val);
            return val;
        }

        #endregion Public Methods

        #region Private Properties

        #region Private Fields

        /// <summary>
        /// Null until SetupDictionary first runs, and never cleared afterwards. Item1 is the label,
        /// Item2 the display thunk and Item3 the SI-to-current converter.
        /// </summary>
        private static Dictionary<UnitEnum, Tuple<string, Func<string>, Func<double, double>>> unitDictionary;

        #endregion Private Fields

        #endregion Private Properties
    }
}

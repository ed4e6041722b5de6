/*
 * Holds only compile-time ulong masks, each a single bit written as 1UL << n and grouped under a
 * model-number comment. Every group starts again at bit 0, so equal values recur across models:
 * LQ_POOL_POOL_DIAMETER, DROPLET_TRAJ_DROPLET_TRAJECTORY and HC_POOL_POOL_DIAMETER are all 1. A
 * mask therefore selects a chart only when tested against the option word of its own model. There
 * is no state and no method. Because the values are const, referencing code has them compiled in
 * and must be rebuilt when a bit changes.
 */
namespace calnoVio.Report
{
    /// <summary>
    /// Chart flags for ReportArgs.HasGraph(model, flag): one bit of a model's graph option word per
    /// chart, numbered per model in the order BuildChart (Worker.Charts.cs) draws them. A name shared by
    /// several models has the same bit in each of them.
    /// </summary>
    public static class GraphType
    {
        // model 20
        public const ulong LQ_POOL_POOL_DIAMETER = 1UL << 0;
        /// <summary>
        /// Model 20 fills bits 0 to 14 without a gap, so its highest mask is 1UL &lt;&lt; 14 =
        /// 16384. Renumbering one of these changes which chart an option word that already holds
        /// that bit selects.
        /// </summary>
        public const ulong LQ_POOL_OVERALL_POOL_DEPTH = 1UL << 1;
        public const ulong LQ_POOL_DEPTH_PROFILE = 1UL << 2;
        public const ulong LQ_POOL_MASS_FLUX_PROFILE = 1UL << 3;
        public const ulong LQ_POOL_COMPONENT_HEIGHT_VS_TIME = 1UL << 4;
        public const ulong LQ_POOL_MASS_LOSS_VS_TIME = 1UL << 5;
        public const ulong LQ_POOL_COMPONENT_REGRESSION_RATE = 1UL << 6;
        public const ulong LQ_POOL_MASS_FLUX_VS_TIME = 1UL << 7;
        public const ulong LQ_POOL_PARTIAL_VAPOR_PRESSURE = 1UL << 8;
        public const ulong LQ_POOL_POOL_DENSITY = 1UL << 9;
        public const ulong LQ_POOL_SURROUNDING_TEMPERATURE = 1UL << 10;
        public const ulong LQ_POOL_TEMPERATURE_VS_TIME = 1UL << 11;
        public const ulong LQ_POOL_EMISSION_RATE = 1UL << 12;
        public const ulong LQ_POOL_POOL_COMPOSITION_VS_TIME = 1UL << 13;
        public const ulong LQ_POOL_MASS_LOSS_RATE_TO_SPILL = 1UL << 14;

        // model 47
        public const ulong DROPLET_TRAJ_DROPLET_TRAJECTORY = 1UL << 0;
        /// <summary>
        /// Bits 1 to 5 are plotted against time, and bits 6 to 10 repeat the same quantities
        /// against downwind distance five places higher. DIAMETER_VS_TIME is 1UL &lt;&lt; 2 = 4 and
        /// DIAMETER_VS_DOWNWIND_DIST is 1UL &lt;&lt; 7 = 128.
        /// </summary>
        public const ulong DROPLET_TRAJ_DROPLET_VELOCITY_COMPONENTS_VS_TIME = 1UL << 1;
        public const ulong DROPLET_TRAJ_DROPLET_DIAMETER_VS_TIME = 1UL << 2;
        public const ulong DROPLET_TRAJ_DROPLET_MASS_VS_TIME = 1UL << 3;
        public const ulong DROPLET_TRAJ_DROPLET_TEMPERATURE_VS_TIME = 1UL << 4;
        public const ulong DROPLET_TRAJ_DROPLET_FRACTIONS_VS_TIME = 1UL << 5;
        public const ulong DROPLET_TRAJ_DROPLET_VELOCITY_COMPONENTS_VS_DOWNWIND_DIST = 1UL << 6;
        public const ulong DROPLET_TRAJ_DROPLET_DIAMETER_VS_DOWNWIND_DIST = 1UL << 7;
        public const ulong DROPLET_TRAJ_DROPLET_MASS_VS_DOWNWIND_DIST = 1UL << 8;
        public const ulong DROPLET_TRAJ_DROPLET_TEMPERATURE_VS_DOWNWIND_DIST = 1UL << 9;
        public const ulong DROPLET_TRAJ_DROPLET_FRACTIONS_VS_DOWNWIND_DIST = 1UL << 10;

        // model 21
        public const ulong HC_POOL_POOL_DIAMETER = 1UL << 0;
        /// <summary>
        /// Several model 21 names echo model 20 but sit on other bits. HC_POOL_POOL_DENSITY is 1UL
        /// &lt;&lt; 5 = 32, while LQ_POOL_POOL_DENSITY is 1UL &lt;&lt; 9 = 512, so the prefix must
        /// match the model being tested.
        /// </summary>
        public const ulong HC_POOL_POOL_DEPTH = 1UL << 1;
        public const ulong HC_POOL_COMPONENT_HEIGHT_VS_TIME = 1UL << 2;
        public const ulong HC_POOL_COMPONENT_REGRESSION_RATE = 1UL << 3;
        public const ulong HC_POOL_MASS_LOSS_VS_TIME = 1UL << 4;
        public const ulong HC_POOL_POOL_DENSITY = 1UL << 5;
        public const ulong HC_POOL_OVERALL_POOL_BURNING_RATE = 1UL << 6;
        public const ulong HC_POOL_POOL_BURNING_RATE = 1UL << 7;
        public const ulong HC_POOL_BUBBLE_POINT_TEMP_VS_TIME = 1UL << 8;
        public const ulong HC_POOL_SURROUNDING_TEMPERATURE = 1UL << 9;
        public const ulong HC_POOL_FOOTPRINT_FLUX_FLAME_LENGTH_PROFILE = 1UL << 10;
        public const ulong HC_POOL_DELAYED_FOOTPRINT_FLUX_FLAME_LENGTH_PROFILE = 1UL << 11;
        public const ulong HC_POOL_FATALITY_FLUX_FLAME_LENGTH_PROFILE = 1UL << 12;
        public const ulong HC_POOL_POOL_COMPOSITION_VS_TIME = 1UL << 13;
        public const ulong HC_POOL_MASS_LOSS_RATE_TO_SPILL = 1UL << 14;
        public const ulong HC_POOL_TRANSIENT_POOL_BURNING_RATE = 1UL << 15;

        // model 46
        public const ulong LUBLIN_SZABLEWSKI_GRAPH_TIME = 1UL << 0;
        /// <summary>
        /// Model 46 uses only bits 0 to 4, so its masks run 1, 2, 4, 8 and 16.
        /// </summary>
        public const ulong LUBLIN_SZABLEWSKI_LIQUID_VOLUME_VS_TIME = 1UL << 1;
        public const ulong LUBLIN_SZABLEWSKI_LIQUID_MASS_VS_TIME = 1UL << 2;
        public const ulong LUBLIN_SZABLEWSKI_MASS_FLOW_RATE = 1UL << 3;
        public const ulong LUBLIN_SZABLEWSKI_MASS_FLUX = 1UL << 4;

        // model 16
        public const ulong JETD_JET_PATH = 1UL << 0;
        /// <summary>
        /// Model 16 runs to bit 18, and its highest mask, JETD_OSHA_EXPOSURE_TIME_LIMITS_VS_DIST,
        /// is 262144. The noise charts occupy bits 13 to 18.
        /// </summary>
        public const ulong JETD_PROJECTED_FOOTPRINT = 1UL << 1;
        public const ulong JETD_JET_CENTERLINE_CONCENTRATION = 1UL << 2;
        public const ulong JETD_JET_CENTERLINE_VELOCITY = 1UL << 3;
        public const ulong JETD_JET_CENTERLINE_VAPOR_DENSITY = 1UL << 4;
        public const ulong JETD_JET_CENTERLINE_VAPOR_TEMPERATURE = 1UL << 5;
        public const ulong JETD_JET_CENTERLINE_ANGLE = 1UL << 6;
        public const ulong JETD_VERTICAL_JET_CENTERLINE_VAPOR_ENTRAINMENT = 1UL << 7;
        public const ulong JETD_JET_CENTERLINE_ARRIVAL_TIME = 1UL << 8;
        public const ulong JETD_USER_DEF_CONCENTRATIONS_JET_PATH_VERT = 1UL << 9;
        public const ulong JETD_USER_DEF_CONCENTRATIONS_PROJECTED_FP = 1UL << 10;
        public const ulong JETD_FLAMMABLE_CONTOURS_JET_PATH_VERT = 1UL << 11;
        public const ulong JETD_FLAMMBALE_CONTOURS_PROJECTED_FP = 1UL << 12;
        public const ulong JETD_DIST_USER_DEFINED_NOISE_LIMITS = 1UL << 13;
        public const ulong JETD_SOUND_PRES_LVL_AT_UD_LIMITS = 1UL << 14;
        public const ulong JETD_VERT_SOUND_PRES_LVL_UD_LIMITS = 1UL << 15;
        public const ulong JETD_SOUND_PRES_LVL_AT_ATMOSPHERIC_ATTEN = 1UL << 16;
        public const ulong JETD_FREQ_PROFILES = 1UL << 17;
        public const ulong JETD_OSHA_EXPOSURE_TIME_LIMITS_VS_DIST = 1UL << 18;

        // model 17
        public const ulong GFJET_FLUX_CONTOURS = 1UL << 0;
        /// <summary>
        /// Model 17 keeps its own copy of the noise charts at bits 10 to 15 rather than at model
        /// 16's bits 13 to 18. GFJET_JETD_FREQ_PROFILES is 1UL &lt;&lt; 14, while
        /// JETD_FREQ_PROFILES is 1UL &lt;&lt; 17.
        /// </summary>
        public const ulong GFJET_VERTICAL_PROFILES = 1UL << 1;
        public const ulong GFJET_NOISE_CONTOURS = 1UL << 2;
        public const ulong GFJET_VERTICAL_NOISE_CONTOURS = 1UL << 3;
        public const ulong GFJET_JET_PATH = 1UL << 4;
        public const ulong GFJET_RADIAL_PROFILE = 1UL << 5;
        public const ulong GFJET_CENTERLIE_FLAME_VELOCITY = 1UL << 6;
        public const ulong GFJET_CENTERLIE_FLAME_TEMP = 1UL << 7;
        public const ulong GFJET_CENTERLIE_FLAME_DENSITY = 1UL << 8;
        public const ulong GFJET_JETD_JET_CENTERLINE = 1UL << 9;
        public const ulong GFJET_JETD_DIST_USER_DEFINED_NOISE_LIMITS = 1UL << 10;
        public const ulong GFJET_JETD_SOUND_PRES_LVL_AT_UD_LIMITS = 1UL << 11;
        public const ulong GFJET_JETD_VERT_SOUND_PRES_LVL_UD_LIMITS = 1UL << 12;
        public const ulong GFJET_JETD_SOUND_PRES_LVL_AT_ATMOSPHERIC_ATTEN = 1UL << 13;
        public const ulong GFJET_JETD_FREQ_PROFILES = 1UL << 14;
        public const ulong GFJET_JETD_GRAPH_OSHA_EXP_TIME_LIMITS = 1UL << 15;
        public const ulong GFJET_RADIAL_PROP = 1UL << 16;
        /// <summary>
        /// Bits 17 to 22 are shared with model 31, whose own group stops at bit 15. No constant in
        /// this class names bit 16 for model 31, because GFJET_RADIAL_PROP belongs to model 17
        /// alone. 1UL &lt;&lt; 22 = 4194304 is the highest mask in the class.
        /// </summary>
        public const ulong GFJET_CENTERLINE_FLAME_PROFILE = 1UL << 17; // also model 31
        public const ulong GFJET_THERMAL_FLUX_ON_CENTERLINE = 1UL << 18; // also model 31
        public const ulong GFJET_UNPROTECTED_CENTERLINE_THERMAL_FATALITY = 1UL << 19; // also model 31
        public const ulong GFJET_PROTECTED_CENTERLINE_THERMAL_FATALITY = 1UL << 20; // also model 31
        public const ulong GFJET_FIRST_DEGREE_BURN_CENTERLINE = 1UL << 21; // also model 31
        public const ulong GFJET_SECOND_DEGREE_BURN_CENTERLINE = 1UL << 22; // also model 31

        // model 24
        public const ulong OPPEAKDIST = 1UL << 0; // also model 29, 30, 25, 26
        /// <summary>
        /// Models 29 and 30 share this group, but IMPULSEDIST is shared with model 30 only, so no
        /// constant here names bit 1 (value 2) for model 29. Models 25 and 26 share only OPPEAKDIST
        /// at bit 0.
        /// </summary>
        public const ulong IMPULSEDIST = 1UL << 1; // also model 30
        public const ulong DURATIONDIST = 1UL << 2; // also model 29, 30
        public const ulong AREADIST = 1UL << 3; // also model 29, 30
        public const ulong FROSIDEREARPROF = 1UL << 4; // also model 29, 30
        public const ulong BUILDINGFRAMEPRESPROFILE = 1UL << 5; // also model 29, 30
        public const ulong FRONTPRESPROFILE = 1UL << 6; // also model 29, 30
        public const ulong SIDEPRESPROFILE = 1UL << 7; // also model 29, 30
        public const ulong REARPRESPROFILE = 1UL << 8; // also model 29, 30

        // model 28
        public const ulong OPPEAKCENT = 1UL << 0;
        /// <summary>
        /// Model 28's three masks equal OPPEAKDIST, IMPULSEDIST and DURATIONDIST in value (1, 2 and
        /// 4). They still select different charts, because they are read against model 28's word.
        /// </summary>
        public const ulong OVERPRESCENT = 1UL << 1;
        public const ulong POSPHASEDURCENT = 1UL << 2;

        // model 31
        public const ulong GFJET_2P_RADIAL_VELOCITY_PROFILE = 1UL << 0; // also model 35
        /// <summary>
        /// Most model 31 names are reused by model 35 at the same bits. The two without that note,
        /// bits 5 and 8, carry different names in model 35's group below.
        /// </summary>
        public const ulong GFJET_2P_RADIAL_TEMPERATURE_PROFILE = 1UL << 1; // also model 35
        public const ulong GFJET_2P_RADIAL_DENSITY_PROFILE = 1UL << 2; // also model 35
        public const ulong GFJET_2P_MIXTURE_OVERALL_FUEL_CONCEN = 1UL << 3; // also model 35
        public const ulong GFJET_2P_MIXTURE_WATER_VAPOR_FRACTION = 1UL << 4; // also model 35
        /// <summary>
        /// GFJET_2P_FLAME_PROFILES and GFJET_2P_IGNITION are both 1UL &lt;&lt; 5 = 32. Which chart
        /// this bit means depends on whether model 31's or model 35's word is tested.
        /// </summary>
        public const ulong GFJET_2P_FLAME_PROFILES = 1UL << 5;
        public const ulong GFJET_2P_MIXTURE_VAPOR_FRACTION = 1UL << 6; // also model 35
        public const ulong GFJET_2P_DISPEERSION_TIME = 1UL << 7; // also model 35
        public const ulong GFJET_2P_CENTER_FLAME_HORIZONTAL_THERMAL_PROFILES = 1UL << 8;
        public const ulong GFJET_2P_JET_PATH = 1UL << 9; // also model 35
        /// <summary>
        /// Model 31 keeps its noise charts at bits 10 to 15. Model 35 puts concentration and
        /// flammable charts at 10 to 12 and its noise charts at 13 to 18, so
        /// GFJET_2P_FLAME_JETD_FREQ_PROFILES is 1UL &lt;&lt; 14 but GFJET_2P_JETD_FREQ_PROFILES is
        /// 1UL &lt;&lt; 17.
        /// </summary>
        public const ulong GFJET_2P_FLAME_JETD_DIST_USER_DEFINED_NOISE_LIMITS = 1UL << 10;
        public const ulong GFJET_2P_FLAME_JETD_SOUND_PRES_LVL_AT_UD_LIMITS = 1UL << 11;
        public const ulong GFJET_2P_FLAME_JETD_VERT_SOUND_PRES_LVL_UD_LIMITS = 1UL << 12;
        public const ulong GFJET_2P_FLAME_JETD_SOUND_PRES_LVL_AT_ATMOSPHERIC_ATTEN = 1UL << 13;
        public const ulong GFJET_2P_FLAME_JETD_FREQ_PROFILES = 1UL << 14;
        public const ulong GFJET_2P_FLAME_JETD_GRAPH_OSHA_EXP_TIME_LIMITS = 1UL << 15;

        // model 35
        public const ulong GFJET_2P_IGNITION = 1UL << 5;
        /// <summary>
        /// The model 31 names marked for model 35 supply bits 0 to 4, 6, 7 and 9. This group
        /// supplies bits 5, 8 and 10 to 18, so model 35 covers bits 0 to 18 without a gap.
        /// </summary>
        public const ulong GFJET_2P_USER_DEF_CONCENTRATIONS_JET_PATH_VERT = 1UL << 8;
        public const ulong GFJET_2P_USER_DEF_CONCENTRATIONS_PROJECTED_FP = 1UL << 10;
        public const ulong GFJET_2P_FLAMMABLE_CONTOURS_JET_PATH_VERT = 1UL << 11;
        public const ulong GFJET_2P_FLAMMABLE_CONTOURS_PROJECTED_FP = 1UL << 12;
        public const ulong GFJET_2P_JETD_DIST_USER_DEFINED_NOISE_LIMITS = 1UL << 13;
        public const ulong GFJET_2P_JETD_SOUND_PRES_LVL_AT_UD_LIMITS = 1UL << 14;
        public const ulong GFJET_2P_JETD_VERT_SOUND_PRES_LVL_UD_LIMITS = 1UL << 15;
        public const ulong GFJET_2P_JETD_SOUND_PRES_LVL_AT_ATMOSPHERIC_ATTEN = 1UL << 16;
        public const ulong GFJET_2P_JETD_FREQ_PROFILES = 1UL << 17;
        public const ulong GFJET_2P_JETD_GRAPH_OSHA_EXP_TIME_LIMITS = 1UL << 18;

        // model 32
        public const ulong VCFIRE_SOURCE = 1UL << 0;
        /// <summary>
        /// Models 32 and 33 each use a short run from bit 0: three masks (1, 2 and 4) for model 32
        /// and four (1 to 8) for model 33.
        /// </summary>
        public const ulong VCFIRE_FOOTPRINT_IRRADIANCE_FLAME_PROFILE = 1UL << 1;
        public const ulong VCFIRE_FOOTPRINT_FLAMMABLE_FLAME_PROFILE = 1UL << 2;

        // model 33
        public const ulong FIREBALL_TO_CALC_DISTANCE = 1UL << 0;
        public const ulong FIREBALL_CALC_RADIANT_HEAT = 1UL << 1;
        public const ulong FIREBALL_THERMAL_RADIATION = 1UL << 2;
        public const ulong FIREBALL_THERMAL_FATALITY = 1UL << 3;

        // model 34
        public const ulong WATER_SPRAY_FOOTPRINT_WATER_ONTO_CHEMICAL_FLAME_LENGTH = 1UL << 0;
        /// <summary>
        /// Bits 3 to 6 and bits 7 to 10 name the same four charts, the second set with a _VERT
        /// suffix four bits higher. WATER_SPRAY_NOZZLE_FLOW_RATE_VS_PRESSURE_RATIO is 8 and its
        /// _VERT form is 128.
        /// </summary>
        public const ulong WATER_SPRAY_WATER_CURTAIN_CONCENTRATION = 1UL << 1;
        public const ulong WATER_SPRAY_WATER_CURTAIN_FOOTPRINT_IRRADIANCE_FLAME_PROFILE = 1UL << 2;
        public const ulong WATER_SPRAY_NOZZLE_FLOW_RATE_VS_PRESSURE_RATIO = 1UL << 3;
        public const ulong WATER_SPRAY_AIR_ENTRAINMENT_VS_PRESSURE_RATIO = 1UL << 4;
        public const ulong WATER_SPRAY_DROPLET_RESIDENCE_TIME_VS_DIAM = 1UL << 5;
        public const ulong WATER_SPRAY_DROPLET_AND_AIR_VELOCITY_VS_DIST = 1UL << 6;
        public const ulong WATER_SPRAY_NOZZLE_FLOW_RATE_VS_PRESSURE_RATIO_VERT = 1UL << 7;
        public const ulong WATER_SPRAY_AIR_ENTRAINMENT_VS_PRESSURE_RATIO_VERT = 1UL << 8;
        public const ulong WATER_SPRAY_DROPLET_RESIDENCE_TIME_VS_DIAM_VERT = 1UL << 9;
        public const ulong WATER_SPRAY_DROPLET_AND_AIR_VELOCITY_VS_DIST_VERT = 1UL << 10;

        // model 19
        public const ulong GAUSSIAN_FINITE_DISTANCE_FLAMMABLE_LENGTH = 1UL << 0;
        /// <summary>
        /// The flammable-contour pair at bits 6 and 7 lists the plain form first and the _VERT form
        /// second. The user-defined pair at bits 4 and 5 puts the _VERT form first.
        /// </summary>
        public const ulong GAUSSIAN_FINITE_DISTANCE_VERTICAL_PROFILE = 1UL << 1;
        public const ulong GAUSSIAN_FINITE_DISTANCE_CENTER_LINE_CONCENTRATION_PROFILES = 1UL << 2;
        public const ulong GAUSSIAN_FINITE_DISTANCE_ISOPLETH_AREA = 1UL << 3;
        public const ulong GAUSSIAN_FINITE_DISTANCE_MULTIPLE_USER_DEFINED_FLAMMABLE_VERT = 1UL << 4;
        public const ulong GAUSSIAN_FINITE_DISTANCE_MULTIPLE_USER_DEFINED_FLAMMABLE = 1UL << 5;
        public const ulong GAUSSIAN_FINITE_DISTANCE_FLAMMABLE_CONTOURS = 1UL << 6;
        public const ulong GAUSSIAN_FINITE_DISTANCE_FLAMMABLE_CONTOURS_VERT = 1UL << 7;

        // model 18
        public const ulong GAUSSIAN_PUFF_SOURCE_STRENGTH = 1UL << 0;
        /// <summary>
        /// From bit 7 on, model 18 lists each footprint chart and then its _VERT form on the next
        /// bit. The plain forms therefore take the odd bits 7 to 13 and the _VERT forms the even
        /// bits 8 to 14.
        /// </summary>
        public const ulong GAUSSIAN_PUFF_SOURCE_DIM_PUFF_RADIUS = 1UL << 1;
        public const ulong GAUSSIAN_PUFF_PUFFPUFF_CENTERLINE_CONC_PPM = 1UL << 2;
        public const ulong GAUSSIAN_PUFF_PUFFPUFF_CENTERLINE_CONC_USER = 1UL << 3;
        public const ulong GAUSSIAN_PUFF_TOTAL_DOSAGE_ST_AT_USER = 1UL << 4;
        public const ulong GAUSSIAN_PUFF_PROBABILITY_OF_FATALITY = 1UL << 5;
        public const ulong GAUSSIAN_PUFF_OPT_PROBABILITY_OF_FATALITY = 1UL << 6;
        public const ulong GAUSSIAN_PUFF_FOOTPRINT_TO_USER_SPECIFIED = 1UL << 7;
        public const ulong GAUSSIAN_PUFF_FOOTPRINT_TO_USER_SPECIFIED_VERT = 1UL << 8;
        public const ulong GAUSSIAN_PUFF_FOOTPRINT_TO_USER_OVERALL_DOSAGE = 1UL << 9;
        public const ulong GAUSSIAN_PUFF_FOOTPRINT_TO_USER_OVERALL_DOSAGE_VERT = 1UL << 10;
        public const ulong GAUSSIAN_PUFF_FOOTPRINT_FOOTPRINT_TO_PROB_OF_FAT = 1UL << 11;
        public const ulong GAUSSIAN_PUFF_FOOTPRINT_FOOTPRINT_TO_PROB_OF_FAT_VERT = 1UL << 12;
        public const ulong GAUSSIAN_PUFF_FOOTPRINT_FOOTPRINT_TO_PROB_OF_OPT_FAT = 1UL << 13;
        public const ulong GAUSSIAN_PUFF_FOOTPRINT_FOOTPRINT_TO_PROB_OF_OPT_FAT_VERT = 1UL << 14;

        // model 22
        public const ulong HEAVY_INSTANTANEOUS_CENTERLINE_CONCEN = 1UL << 0;
        public const ulong HEAVY_INSTANTANEOUS_VAPOR_CENTERLINE_TEMP = 1UL << 1;
        public const ulong HEAVY_INSTANTANEOUS_VAPOR_DENSITY = 1UL << 2;
        public const ulong HEAVY_INSTANTANEOUS_VAPOR_MOLE_FRACT = 1UL << 3;
        public const ulong HEAVY_INSTANTANEOUS_FACTOR_BY_VAPOR = 1UL << 4;
        public const ulong HEAVY_INSTANTANEOUS_FOOTPRINT_TO_SPECIFIED = 1UL << 5;
        public const ulong HEAVY_INSTANTANEOUS_FLAMMABLE_CONTOURS_VERT = 1UL << 6;

        // model 23
        public const ulong HEAVY_CONTINUOUS_VAPOR_CENTERLINE_CONC = 1UL << 0;
        /// <summary>
        /// Models 22 and 23 list the same seven kinds of chart in the same order at bits 0 to 6.
        /// Each HEAVY_CONTINUOUS mask therefore equals its HEAVY_INSTANTANEOUS counterpart in
        /// value.
        /// </summary>
        public const ulong HEAVY_CONTINUOUS_VAPOR_CENTERLINE_TEMPERATURE = 1UL << 1;
        public const ulong HEAVY_CONTINUOUS_VAPOR_DENSITY = 1UL << 2;
        public const ulong HEAVY_CONTINUOUS_VAPPOR_MOLE_FRACT = 1UL << 3;
        public const ulong HEAVY_CONTINUOUS_FACTOR_BY_VAPOR = 1UL << 4;
        public const ulong HEAVY_CONTINUOUS_FOOTPRINT_TO_SPECIFIED = 1UL << 5;
        public const ulong HEAVY_CONTINUOUS_FLAMMABLE_CONTOURS_VERT = 1UL << 6;

        // model 36
        public const ulong Gaussian_Slab_Cont_Custom_Max_Cloud_Conc = 1UL << 0;
        public const ulong Gaussian_Slab_Cont_Custom_Max_Cloud_Concen_Cloudward_Dist = 1UL << 1;
        public const ulong Gaussian_Slab_Cont_Custom_Cloud_Height = 1UL << 2;
        public const ulong Gaussian_Slab_Cont_Custom_Cloud_Duration = 1UL << 3;
        public const ulong Gaussian_Slab_Cont_Custom_Footprint = 1UL << 4;

        // model 27
        public const ulong MISSILE_TRAJECTORY_PROFILE = 1UL << 0;
        /// <summary>
        /// Model 27 uses bits 0 to 6. The velocity and mass-acceleration charts come in pairs, with
        /// the distance form first and the time form on the next bit.
        /// </summary>
        public const ulong MISSILE_EVAL_VS_TIME = 1UL << 1;
        public const ulong MISSILE_HORIZO_DIS_VS_DOWNW_TIME = 1UL << 2;
        public const ulong MISSILE_VELOCI_VS_DOWNW_DIST = 1UL << 3;
        public const ulong MISSILE_VELOCI_VS_DOWNW_TIME = 1UL << 4;
        public const ulong MISSILE_MASS_ACCELE_VS_DOWNW_DIST = 1UL << 5;
        public const ulong MISSILE_MASS_ACCELE_VS_DOWNW_TIME = 1UL << 6;

        // model 45
        public const ulong INDOOR_PRESSURE_HISTORY = 1UL << 0;
        /// <summary>
        /// Model 45 fills bits 0 to 13, so its highest mask is 8192.
        /// </summary>
        public const ulong INDOOR_TEMPERATURE_HISTORY = 1UL << 1;
        public const ulong INDOOR_PRESSURE_VS_TEMPERATURE = 1UL << 2;
        public const ulong INDOOR_VENTING_HISTORY = 1UL << 3;
        public const ulong INDOOR_FLOW_REDUCTION_FACTOR = 1UL << 4;
        public const ulong INDOOR_THERMAL_INTERTIA_HISTORY = 1UL << 5;
        public const ulong INDOOR_TEMP_RATE_RISE_HISTORY = 1UL << 6;
        public const ulong INDOOR_PRESSURE_RATE_RISE_HISTORY = 1UL << 7;
        public const ulong INDOOR_CONTENTS_MASS_HISTORY = 1UL << 8;
        public const ulong INDOOR_CRITICAL_PRESS_RATIO_HISTORY = 1UL << 9;
        public const ulong INDOOR_CRITICAL_TEMP_RATIO_HISTORY = 1UL << 10;
        public const ulong INDOOR_TEMP_VS_RATE_RISE = 1UL << 11;
        public const ulong INDOOR_PRESS_VS_RATE_RISE = 1UL << 12;
        public const ulong INDOOR_PRESS_IN_CONT_BEFORE_RELIEF_DEVICE = 1UL << 13;

        // model 2
        public const ulong PRESPROF = 1UL << 0; // also model 0, 1
        /// <summary>
        /// Models 0 and 1 reuse parts of this group. Bits 0 to 2 and 10 to 12 belong to all three
        /// models, and bits 3, 4, 5, 8 and 9 also belong to model 0. FRACT and QUALITY at bits 6
        /// and 7 belong to model 2 alone.
        /// </summary>
        public const ulong TEMPPROF = 1UL << 1; // also model 0, 1
        public const ulong VELOPROF = 1UL << 2; // also model 0, 1
        public const ulong SOUND = 1UL << 3; // also model 0
        public const ulong TEMPRATE = 1UL << 4; // also model 0
        public const ulong DENPROF = 1UL << 5; // also model 0
        public const ulong FRACT = 1UL << 6;
        public const ulong QUALITY = 1UL << 7;
        public const ulong IMPULSE = 1UL << 8; // also model 0
        public const ulong MACHPROF = 1UL << 9; // also model 0
        public const ulong PVSTI = 1UL << 10; // also model 0, 1
        public const ulong PVSTF = 1UL << 11; // also model 0, 1
        public const ulong PVST = 1UL << 12; // also model 0, 1

        // model 1
        public const ulong PIPEL_IMPULSE = 1UL << 3;
        /// <summary>
        /// Model 1 names bits 3 to 6 itself, in an order unlike model 2's. PIPEL_SOUND is 1UL
        /// &lt;&lt; 4 = 16, the value of TEMPRATE, while SOUND is 8, the value of PIPEL_IMPULSE.
        /// </summary>
        public const ulong PIPEL_SOUND = 1UL << 4;
        public const ulong PIPEL_DENPROF = 1UL << 5;
        public const ulong PIPEL_TEMPRATE = 1UL << 6;

        // model 10
        public const ulong NPC_AREA = 1UL << 0;
        /// <summary>
        /// Model 10 uses bits 0 to 6, masks 1 to 64.
        /// </summary>
        public const ulong NPC_MASS = 1UL << 1;
        public const ulong NPC_FLASH = 1UL << 2;
        public const ulong NPC_PRESSURE = 1UL << 3;
        public const ulong NPC_TEMPERATURE = 1UL << 4;
        public const ulong NPC_SOS_PIPE = 1UL << 5;
        public const ulong NPC_SOS_SS = 1UL << 6;

        // model 12
        public const ulong CONFINED_PRESSURE_HISTORY = 1UL << 0;
        /// <summary>
        /// Model 12 uses bits 0 to 5. The model 49 group after it defines only bit 0,
        /// GEXP_JET_RADIUS.
        /// </summary>
        public const ulong CONFINED_DP_DT = 1UL << 1;
        public const ulong CONFINED_KG_KST = 1UL << 2;
        public const ulong CONFINED_COMBUST = 1UL << 3;
        public const ulong CONFINED_FLAME_SPEED = 1UL << 4;
        public const ulong CONFINED_TEMPERATURE = 1UL << 5;

        // model 49
        public const ulong GEXP_JET_RADIUS = 1UL << 0;
    }
}

/*
 * Classifies scenarios by matching their names against an ordered list of regular-expression
 * patterns, one per scenario code, and derives from the first match a key, a key tag, a short name
 * or the whole GroupType. The same list backs the fire and deflagration checks, while a separate
 * pair of patterns tells inbreathing from outbreathing. Further dictionaries turn model keys into
 * method titles and model indexes into keys and back. Page sizes, margins and offsets for portrait
 * and landscape reports sit alongside a -9999 sentinel for missing numbers. Two property
 * attributes render rate and area values, printing NaN as "NA" or blank and passing other values
 * to StringHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using calnoVio.ScObj;
using Helpers;
using calnoVio.ScObj.Attributes;
using calnoVio.Report.Tools;
using System.Windows;

namespace calnoVio.Report.Common
{
    /// <summary>
    /// Shared report constants and helpers that classify scenarios by the code in their names.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Matches a parameter token: "@" followed by one or more word characters. It does not
        /// match at the "@" of a unit token such as "@:uX", because ":" is not a word character.
        /// </summary>
        public const string Param_Pattern = @"@\w+";
        /// <summary>
        /// Matches unit tokens, which carry ":u" between the "@" and the word characters, e.g.
        /// "@:uPressure".
        /// </summary>
        public const string Param_Unit_Pattern = @"@:u\w+";
        /// <summary>
        /// Three distinct integer codes, 0 to 2; they must stay distinct so a comparison or switch
        /// over them can tell the cases apart.
        /// </summary>
        public const int Edit_Nps = 0;
        public const int Edit_Area = 1;
        public const int Edit_Diameter = 2;
        /// <summary>
        /// Custom .NET scientific format with three decimals and a signed exponent, e.g. 0.00123
        /// gives "1.230E-3".
        /// </summary>
        public const string Area_Format2 = "0.000E+0";
        /// <summary>
        /// Same scientific layout as the area format.
        /// </summary>
        public const string Rate_Format2 = "0.000E+0";

        /// <summary>
        /// Page geometry in WPF units of 96 per inch, so A4_Size is 8.5 x 11 inch (816 x 1056) and
        /// one inch of margin is 96.
        /// </summary>
        /// <summary>
        /// Vessel shape codes (Vessel.VType) the equipment summary tells apart: the rectangular
        /// vessel, and the vertical cylinder whose heads are top and bottom (Vessel.AfterRead).
        /// </summary>
        public static class CompType
        {
            public const int Vessel = 0;
            public const int VesselV = 1;
        }
        /// <summary>
        /// Multiplier from inches to the 96-per-inch units used by every size and offset below,
        /// e.g. half an inch is 48.
        /// </summary>
        public const double INCH_TO_96_DPI = 96;
        public static readonly System.Windows.Size A4_Size = new System.Windows.Size(816.0, 1056.0);
        /// <summary>
        /// Landscape swaps the width and height of the portrait page.
        /// </summary>
        public static readonly System.Windows.Size A4_Horz_Size = new System.Windows.Size(1056, 816);
        /// <summary>
        /// Built anew on each read because it is an expression-bodied property; 96 is one inch on
        /// all four sides, matching the content rectangles.
        /// </summary>
        public static System.Windows.Thickness Margin_1 => new System.Windows.Thickness(96);
        /// <summary>
        /// Half-inch margin on all sides: 96 / 2 = 48.
        /// </summary>
        public static System.Windows.Thickness Margin_Half => new System.Windows.Thickness(48);
        /// <summary>
        /// Content area is the page minus a one-inch margin on every side: 816 - 2*96 = 624 wide
        /// and 1056 - 2*96 = 864 high.
        /// </summary>
        public static readonly System.Windows.Rect A4_Content_Rect = new System.Windows.Rect(96, 96, 624, 864);
        /// <summary>
        /// Landscape content area with the same one-inch margin: 1056 - 192 = 864 wide and 816 -
        /// 192 = 624 high.
        /// </summary>
        public static readonly System.Windows.Rect A4_Horz_Content_Rect = new System.Windows.Rect(96,96,864, 624);
        /// <summary>
        /// Same value as the top-left corner of both content rectangles, so adding it moves a point
        /// from content coordinates to page coordinates.
        /// </summary>
        public static readonly System.Windows.Vector One_Inch_Offset = new System.Windows.Vector(96, 96);
        /// <summary>
        /// Footer starts one inch above the bottom edge: 1056 - 48 = 1008. In landscape it is 816 -
        /// 48 = 768.
        /// </summary>
        public static readonly System.Windows.Vector Footer_Offset = new System.Windows.Vector(96, 1008);
        public static readonly System.Windows.Vector Footer_Offset_Horz = new System.Windows.Vector(96, 768);
        /// <summary>
        /// Header sits 0.4 inch from the top: 96 * 0.4 = 38.4.
        /// </summary>
        public static readonly System.Windows.Vector Header_Offset = new System.Windows.Vector(96, 96 * 0.4);

        /// <summary>
        /// Order matters. IsFire relies on index 0 being 01A, and IsDeflagrationScenario relies on
        /// the second-to-last entry being 22A. Group 1 captures the full key, e.g. "PSV-101-02A.1 -
        /// Blocked" gives "PSV-101-02A.1", and group 2 captures the optional ".n" suffix. Codes 01A
        /// to 09A accept an optional leading zero.
        /// </summary>
        public static readonly List<GroupType> GroupType_List = new List<GroupType>
            {
                new GroupType(@"(^.*-0?1A(\.\d+)?) - ","01A","EXTERNAL FIRE EXPOSURE", "Fire", "EXTERNAL FIRE EXPOSURE"),
                new GroupType(@"(^.*-0?2A(\.\d+)?) - ","02A","INCORRECT VALVE POSITION OR CLOSED OUTLETS", "Blocked Outlet", "INCORRECT VALVE POSITION OR CLOSED OUTLETS"),
                new GroupType(@"(^.*-0?3A(\.\d+)?) - ","03A","OVERFILLING", "Overfilling", "OVERFILLING"),
                new GroupType(@"(^.*-0?3B(\.\d+)?) - ","03B","OUTBREATHING", "Outbreathing", "OUTBREATHING"),
                new GroupType(@"(^.*-0?4B(\.\d+)?) - ","04B","INBREATHING", "Inbreathing", "INBREATHING"),
                new GroupType(@"(^.*-0?5A(\.\d+)?) - ","05A", "THERMAL EXPANSION, INCLUDING SOLAR HEATING", "Thermal Expansion", "THERMAL EXPANSION, INCLUDING SOLAR HEATING"),
                new GroupType(@"(^.*-0?6A(\.\d+)?) - ","06A", "LOSS OF COOLING", "Loss of Cooling", "LOSS OF COOLING"),
                new GroupType(@"(^.*-0?7A(\.\d+)?) - ","07A", "LOSS OF HEATING", "Loss of Heating", "LOSS OF HEATING"),
                new GroupType(@"(^.*-0?8A(\.\d+)?) - ","08A", "POWER FAILURE", "Power Failure", "POWER FAILURE"),
                new GroupType(@"(^.*-0?9A(\.\d+)?) - ","09A", "INSTRUMENT FAILURE OR FAILURE OF AUTOMATIC CONTROLS", "Control Valve Failure", "INSTRUMENT FAILURE OR FAILURE OF AUTOMATIC CONTROLS"),
                new GroupType(@"(^.*-10A(\.\d+)?) - ","10A","UTILITY FAILURE", "Utility Failure", "UTILITY FAILURE"),
                new GroupType(@"(^.*-11A(\.\d+)?) - ","11A","ABNORMAL HEAT INPUT", "Abnormal Heat Input", "ABNORMAL HEAT INPUT"),
                new GroupType(@"(^.*-12A(\.\d+)?) - ","12A","ABNORMAL FLOW INPUT", "Abnormal Flow Input", "ABNORMAL FLOW INPUT"),
                new GroupType(@"(^.*-13A(\.\d+)?) - ","13A","EXCHANGER TUBE FAILURE", "Exchanger Tube Failure", "EXCHANGER TUBE FAILURE"),
                new GroupType(@"(^.*-14A(\.\d+)?) - ","14A","PROCESS INDUCED RUNAWAY REACTION", "Runaway Reaction", "PROCESS INDUCED RUNAWAY REACTION"),
                new GroupType(@"(^.*-15A(\.\d+)?) - ", "15A", "ACCUMULATION OF NON-CONDENSABLES", "Non-Condensable Accum", "ACCUMULATION OF NON-CONDENSABLES"),
                new GroupType(@"(^.*-15B(\.\d+)?) - ", "15B", "LOSS OF REFLUX - TOWER TOP", "Loss of Reflux", "LOSS OF REFLUX - TOWER TOP"),
                new GroupType(@"(^.*-15C(\.\d+)?) - ", "15C", "LOSS OF REFLUX - SIDE STREAM", "Loss of Reflux", "LOSS OF REFLUX - SIDE STREAM"),
                new GroupType(@"(^.*-18A(\.\d+)?) - ","18A","MIXING OF HOT, REACTIVE, AND HIGHLY VOLATILE MATERIALS", "Mixing of Materials", "MIXING OF HOT, REACTIVE, AND HIGHLY VOLATILE MATERIALS"),
                new GroupType(@"(^.*-20A(\.\d+)?) - ","20A","ABSORBENT FLOW FAILURE", "Absorbent Failure", "ABSORBENT FLOW FAILURE"),
                new GroupType(@"(^.*-22A(\.\d+)?) - ","22A","INTERNAL EXPLOSION OR DEFLAGRATION", "Internal Explosion", "INTERNAL EXPLOSION OR DEFLAGRATION"),
                new GroupType(@"(^.*-99A(\.\d+)?) - ","99A","OTHER", "Other", "OTHER")
            };

        /// <summary>
        /// Letter designations mapped to areas, ascending from D (0.11) to T (26); the letters I, O
        /// and S are absent, and lookup is case-sensitive, so "d" is not found.
        /// </summary>
        public static readonly Dictionary<string, double> Letter_Area_Dict = new Dictionary<string, double>
            {
                { "D", 0.11 },
                { "E", 0.196 },
                { "F", 0.307 },
                { "G", 0.503 },
                { "H", 0.785 },
                { "J", 1.287 },
                { "K", 1.838 },
                { "L", 2.853 },
                { "M", 3.6 },
                { "N", 4.34 },
                { "P", 6.38 },
                { "Q", 11.05 },
                { "R", 16 },
                { "T", 26 }
            };

        /// <summary>
        /// Model keys mapped to the method titles printed in reports, read by GetMethodName. Keys
        /// match case-sensitively, and some keys here differ from the index tables, e.g. "igp" here
        /// versus "igpc" there, and "2pjet" versus "jet2p".
        /// </summary>
        public static readonly Dictionary<string, string> Model_Name_Dict = new Dictionary<string, string>
            {
                { "userflow", "USER DEFINED FLOW" },
                { "iflow", "IDEAL NOZZLE" },
                { "lflow", "VESSELS CONTAINING LIQUID (DYNAMIC)" },
                { "liqthrel", "THERMAL RELIEF FOR LIQUIDS" },
                { "apilrv", "LIQUID RELIEF USING API 520" },
                { "ni1", "INBREATHING AND OUTBREATHING FOR VESSELS CONTAINING LIQUID" },
                { "lpool", "LIQUID POOLS (DYNAMIC)" },
                { "m2p", "VESSELS CONTAINING TWO PHASES (DYNAMIC)" },
                { "2pexp", "TWO-PHASE EXPANSION" },
                { "tdrop", "DROPLET EVAPORATION AND TRAJECTORY (DYNAMIC)" },
                { "qsz2pfl", "TWO PHASE RELIEF UNDER FIRE OR USER HEATING USING DIERS" },
                { "ni3", "VAPOR OR TEMPERED REACTIONS RELIEF DESIGN" },
                { "ni4", "GASSY REACTIONS RELIEF DESIGN USING DIRECT SCALEUP" },
                { "mugf", "VESSELS CONTAINING VAPOR (DYNAMIC)" },
                { "gexp", "VAPOR EXPANSION" },
                { "ubhl", "VAPOR RELIEF USING UNBALANCED HEAT LOAD" },
                { "apigrv", "VAPOR RELIEF USING API 520" },
                { "qszfirev", "VAPOR RELIEF UNDER FIRE/USER HEATING USING CCPS/API 520" },
                { "apisteam", "STEAM RELIEF USING API 520" },
                { "vapthrel", "THERMAL RELIEF FOR GASES AND VAPORS" },
                { "pipel", "PIPES CONTAINING LIQUID" },
                { "pipe2p", "PIPES CONTAINING TWO PHASES" },
                { "pipeg", "PIPES CONTAINING VAPOR" },
                { "headerl", "HEADERS CONTAINING LIQUID" },
                { "header2p", "HEADERS CONTAINING TWO PHASES" },
                { "headerg", "HEADERS CONTAINING VAPOR" },
                { "ni5", "FLOW NETWORK LIQUID" },
                { "ni6", "FLOW NETWORK VAPOR" },
                { "ni7", "CYCLONE SEPERATOR " },
                { "ni8", "VERTICAL GRAVITY SEPERATOR" },
                { "ni9", "HORIZONTAL GRAVITY SEPERATOR" },
                { "indoor", "INDOOR" },
                { "ihgas", "HEAVY GAS INSTANTANEOUS" },
                { "chgas", "HEAVY GAS CONTINOUS" },
                { "jetd", "VAPOR JET" },
                { "2pjet", "TWO-PHASE JET" },
                { "plumer", "PLUME RISE" },
                { "igp", "GAUSSIAN PUFF(DYNAMIC)" },
                { "fdur", "GAUSSIAN (FINITE DURATION)" },
                { "wcurt", "WATER SPRAYS AND CURTAINS" },
                { "pb1", "PUBLIC DOMAIN DISPERSION MODELS:SLAB" },
                { "fball", "FIREBALL" },
                { "hcfp", "POOL FIRE" },
                { "gfjet", "GAS FLAME JETS AND FLARES" },
                { "2pfjet", "TWO-PHASE FLAME JETS" },
                { "vcfire", "VAPOR CLOUD FIRES" },
                { "uvce", "VAPOR CLOUD EXPLOSION: TNT EQUIVALENCE" },
                { "shock", "VAPOR CLOUD EXPLOSION: TNO SHOCKWAVE" },
                { "multi", "VAPOR CLOUD EXPLOSION: TNO MULITYENERGY" },
                { "strehlow", "VAPOR CLOUD EXPLOSION: BAKER-STREHLOW" },
                { "tkop", "VAPOR BURST: VAPOR" },
                { "tkop2p", "VAPOR BURST: VAPOR TWO PHASE" },
                { "missile", "VAPOR BURST: FRAGMENT TRAJECTORY" },
                { "confined", "VAPOR AND DUST DEFLAGRATION IN VESSELS (DYNAMIC)" },
                { "ni10", "HUGONIOT" },
                { "ni11", "1D GAS DYNAMICS" },
                { "dust", "NFPA 68: VENTING DEFLAGRATIONS OF DUSTS AND HYBRID MIXTURES" },
                { "fgas", "NFPA 68: VENTING DEFLAGRATIONS OF GAS MIXTURES AND MISTS" },
                { "ni12", "High Pressure Relief Design for Vapor - BM" },
                { "ni13", "High Pressure Relief Design for Vapor - Reduced Set Point" }
            };

        /// <summary>
        /// Must stay the exact inverse of Model_Name_String_Dict; change both maps together.
        /// </summary>
        public static readonly Dictionary<int, string> Model_Name_Index_Dict = new Dictionary<int, string>
            {
                { 0, "pipeg" },
                { 1, "pipel" },
                { 2, "pipe2p" },
                { 3, "qszfirev" },
                { 4, "qsz2pfl" },
                { 5, "vapthrel" },
                { 6, "liqthrel" },
                { 7, "headerl" },
                { 8, "headerg" },
                { 9, "header2p" },
                { 10, "iflow" },
                { 11, "ubhl" },
                { 12, "confined" },
                { 13, "apilrv" },
                { 14, "apisteam" },
                { 15, "fgas" },
                { 16, "jetd" },
                { 17, "gfjet" },
                { 18, "igpc" },
                { 19, "fdur" },
                { 20, "lpool" },
                { 21, "hcfp" },
                { 22, "ihgas" },
                { 23, "chgas" },
                { 24, "uvce" },
                { 25, "tkop" },
                { 26, "tkop2p" },
                { 27, "missile" },
                { 28, "shock" },
                { 29, "multi" },
                { 30, "strehlow" },
                { 31, "fjet2p" },
                { 32, "vcfire" },
                { 33, "fball" },
                { 34, "wcurt" },
                { 35, "jet2p" },
                { 36, "pb1" },
                { 37, "mugf" },
                { 38, "mugf1" },
                { 39, "mugf2" },
                { 40, "mugf3" },
                { 41, "m2p" },
                { 42, "m2p1" },
                { 43, "m2p2" },
                { 44, "m2p3" },
                { 45, "indoor" },
                { 46, "lflow" }
            };

        /// <summary>
        /// Model key to index; each of its 47 entries pairs with the same index in
        /// Model_Name_Index_Dict. Keys such as "mugf1" or "igpc" appear only in the index tables,
        /// so GetMethodName gives them an empty title.
        /// </summary>
        public static readonly Dictionary<string, int> Model_Name_String_Dict = new Dictionary<string, int>
            {
                { "pipeg", 0 },
                { "pipel", 1 },
                { "pipe2p", 2 },
                { "qszfirev", 3 },
                { "qsz2pfl", 4 },
                { "vapthrel", 5 },
                { "liqthrel", 6 },
                { "headerl", 7 },
                { "headerg", 8 },
                { "header2p", 9 },
                { "iflow", 10 },
                { "ubhl", 11 },
                { "confined", 12 },
                { "apilrv", 13 },
                { "apisteam", 14 },
                { "fgas", 15 },
                { "jetd", 16 },
                { "gfjet", 17 },
                { "igpc", 18 },
                { "fdur", 19 },
                { "lpool", 20 },
                { "hcfp", 21 },
                { "ihgas", 22 },
                { "chgas", 23 },
                { "uvce", 24 },
                { "tkop", 25 },
                { "tkop2p", 26 },
                { "missile", 27 },
                { "shock", 28 },
                { "multi", 29 },
                { "strehlow", 30 },
                { "fjet2p", 31 },
                { "vcfire", 32 },
                { "fball", 33 },
                { "wcurt", 34 },
                { "jet2p", 35 },
                { "pb1", 36 },
                { "mugf", 37 },
                { "mugf1", 38 },
                { "mugf2", 39 },
                { "mugf3", 40 },
                { "m2p", 41 },
                { "m2p1", 42 },
                { "m2p2", 43 },
                { "m2p3", 44 },
                { "indoor", 45 },
                { "lflow", 46 }
            };

        /// <summary>
        /// A value counts as missing when it lies within 0.0001 of the sentinel -9999.
        /// </summary>
        public static bool IsNullValue(double val)
        {
            // Comparing within a tolerance rather than with == also catches values that drifted
            // slightly, e.g. -9999.00005 differs by 0.00005 and counts as missing, while NaN fails
            // the < test and does not.
            return Math.Abs(val - Null_Double) < Null_Precision;
        }
        /// <summary>
        /// Returns the first matching group's captured key. Throws when no group matches.
        /// </summary>
        public static string GetScenarioKey(string scName)
        {
            // Patterns are tried in list order and the first success wins, so for a name carrying
            // two codes, such as "A-02A - B-01A - C", the 01A pattern is tried first and matches
            // through the greedy ".*", giving "A-02A - B-01A".
            foreach (var gt in GroupType_List)
            {
                Match m = Regex.Match(scName, gt.Pattern);
                if (m.Success)
                {
                    // Group 1 spans from the start of the name to the end of the code and its
                    // suffix, leaving out the " - " separator.
                    return m.Groups[1].Value;
                }
            }
            // An unmatched name is treated as a data error, so callers get an exception rather
            // than a null key.
            throw new ApplicationException($"The scenario <{scName}> does not have a valid Scenario Key based format!");
        }
        /// <summary>
        /// Uses the same list and first-match order as GetScenarioKey, so both agree on the group
        /// for any given name.
        /// </summary>
        public static GroupType GetGroupType(string scName)
        {
            foreach (var gt in GroupType_List)
            {
                if (Regex.IsMatch(scName, gt.Pattern))
                {
                    return gt;
                }
            }
            throw new ApplicationException($"The scenario <{scName}> does not have a valid Scenario Key based format!");
        }
        /// <summary>
        /// Builds the group key plus the suffix, e.g. "X-2A.3 - Y" gives "02A.3". Unlike the other
        /// lookups it logs and returns "NA" instead of throwing.
        /// </summary>
        public static string GetScKeyTag(string scName)
        {
            foreach (var gt in GroupType_List)
            {
                var m = Regex.Match(scName, gt.Pattern);
                if (m.Success)
                {
                    // Group 2 is empty when the name has no suffix, so "X-2A - Y" gives just
                    // "02A"; the code comes from the GroupType's key, which is why a name without
                    // the leading zero still yields the padded code.
                    return $"{gt.Key}{m.Groups[2].Value}";
                }
            }
            Global.writeLog($"The scenario <{scName}> does not have a valid Scenario Key based format!", true);
            // The "NA" placeholder lets report generation carry on where the other key lookups
            // would throw.
            return "NA";
        }
        public static bool IsFire(string scName)
        {
            // Matches names whose code is 01A or 1A, with or without a ".n" suffix.
            return Regex.IsMatch(scName, GroupType_List[0].Pattern);
        }
        public static bool IsDeflagrationScenario(string scName)
        {
            // Count - 2 is index 20 of the current 22 entries; appending a group after 99A would
            // move this index off 22A.
            return Regex.IsMatch(scName, GroupType_List[GroupType_List.Count - 2].Pattern);
        }
        public static string GetShortName(string scName)
        {
            // Same first-match order as GetGroupType, but with its own error message.
            foreach (var gt in GroupType_List)
            {
                if (Regex.IsMatch(scName, gt.Pattern))
                {
                    return gt.ShortName;
                }
            }
            throw new ApplicationException($"Error from GetShortName, the scenario name <{scName}> is not valid");
        }
        /// <summary>
        /// Every key that does not start with "pipe" counts as non-sizing, including keys that are
        /// not in the model tables.
        /// </summary>
        public static bool IsNonSizingModel(string modelKey)
        {
            // A null key throws NullReferenceException here. StartsWith(string) uses the current
            // culture, and among the tables above only "pipeg", "pipel" and "pipe2p" return false.
            return !modelKey.StartsWith("pipe");
        }
        /// <summary>
        /// Comparisons are ordinal and case-sensitive.
        /// </summary>
        public static bool IsDynamicModel(string modelKey)
        {
            bool ret = false;
            // Only these six exact keys count as dynamic; numbered variants such as "mugf1" or
            // "m2p2" return false, and a null key also returns false because Compare orders null
            // before any string.
            if (string.Compare(modelKey, "m2p") == 0
                || string.Compare(modelKey, "lflow") == 0
                || string.Compare(modelKey, "mugf") == 0
                || string.Compare(modelKey, "lpool") == 0
                || string.Compare(modelKey, "igp") == 0
                || string.Compare(modelKey, "igpc") == 0
                )
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Checks 04B before 03B. Any name that matches neither is treated as invalid and throws.
        /// </summary>
        public static bool IsInbreathing(string scName)
        {
            // Unlike the GroupType patterns, "*" allows several suffixes, so "T-04B.1.2 - X"
            // returns true here although no GroupType pattern matches it.
            if(Regex.IsMatch(scName, "04B(\\.\\d+)* - "))
            {
                return true;
            }
            // Reached only when no 04B code is present.
            if(Regex.IsMatch(scName, "03B(\\.\\d+)* - "))
            {
                return false;
            }
            throw new ApplicationException($"The scenario <{scName}> does not have a valid api2000 name");
        }
        /// <summary>
        /// api2000 has no entry in the model table and is resolved from the scenario name instead.
        /// Other keys that are not in the table are logged and produce an empty string.
        /// </summary>
        public static string GetMethodName(string scName, string modelKey)
        {
            // Checked before the dictionary lookup; a scenario that names neither 03B nor 04B
            // makes IsInbreathing throw, so api2000 never falls through to the empty-string path.
            if(modelKey == "api2000")
            {
                if(!IsInbreathing(scName))
                {
                    return "OUTBREATHING OF VESSELS";
                }
                else
                {
                    return "INBREATHING OF VESSELS";
                }
            }
            string ret;
            // TryGetValue avoids the KeyNotFoundException the indexer would raise for an unknown
            // key; a null modelKey still throws ArgumentNullException here.
            if(Model_Name_Dict.TryGetValue(modelKey, out ret))
            {
                return ret;
            }
            else
            {
                log.WarnFormat("The scenario <{0}> and model key <{1}> is not supported.", scName, modelKey);
                return "";
            }
        }
        /// <summary>
        /// Custom pattern: "MMM" is the abbreviated month name of the current culture, and "/" is
        /// replaced by the culture's date separator.
        /// </summary>
        internal const string Date_Format = "dd/MMM/yyyy";
        /// <summary>
        /// Sentinel that IsNullValue treats as missing; it is private, so callers test through
        /// IsNullValue rather than comparing against it directly.
        /// </summary>
        private const double Null_Double = -9999.0;
        private const double Null_Precision = 0.0001;
        /// <summary>
        /// Logger for this class, used by GetMethodName to warn about unknown model keys.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Constants));
    }

    /// <summary>
    /// Rate format: NaN becomes "NA" under the Normal NaN method and an empty string otherwise.
    /// Other values go through StringHelper.ToRateString, not Format.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ScRateFormatAttribute : ScFormatAttribute
    {
        /// <summary>
        /// NaN is shown as "NA" by default; setting NanMethod to any other value after construction
        /// makes DoubleToStr print an empty string instead.
        /// </summary>
        public ScRateFormatAttribute()
            : base(NanMethod.NA)
        {
            base.Format = "#,0.00";
            base.NanMethod = NanMethod.NA;
        }
        /// <summary>
        /// Replaces the base conversion; the NaN test runs first, so NaN never reaches
        /// StringHelper.
        /// </summary>
        protected override string DoubleToStr(double val)
        {
            if (double.IsNaN(val))
            {
                if (base.NanMethod == NanMethod.NA) return "NA";
                else return "";
            }
            return StringHelper.ToRateString(val);

        }
    }
    /// <summary>
    /// Area format, with the same NaN rule as the rate format; other values go through
    /// StringHelper.ToAreaString.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ScAreaFormatAttribute : ScFormatAttribute
    {
        /// <summary>
        /// Mirrors the rate attribute, differing only in its three-decimal Format and the
        /// StringHelper method it calls.
        /// </summary>
        public ScAreaFormatAttribute()
            : base(NanMethod.NA)
        {
            base.Format = "#,0.000";
            base.NanMethod = NanMethod.NA;
        }
        /// <summary>
        /// NaN is handled before the call to StringHelper.ToAreaString, with the text chosen by
        /// NanMethod exactly as in the rate attribute.
        /// </summary>
        protected override string DoubleToStr(double val)
        {
            if (double.IsNaN(val))
            {
                if (base.NanMethod == NanMethod.NA) return "NA";
                else return "";
            }
            return StringHelper.ToAreaString(val);

        }
    }
}

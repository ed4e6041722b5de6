/*
 * Turns capacity scenario results, the percent inlet pressure loss and the percent back pressure,
 * into report strings and flags values that exceed a limit. Formatting depends on the static
 * Accuracy and ExcludeTolerance fields, which are shared process-wide and read at each call, so
 * they must be set before formatting; two overloads take Accuracy as a parameter instead. Limits
 * are looked up only for PRV devices: a model key maps to a phase key, the PRV Type maps to a
 * valve key, and together they name a variable read from SuperHelper.Db.
 */
using calnoVio.ReportCommon;
using calnoVio.Report.Model;
using calnoVio.Report.Model.Methods;
using calnoVio.ScObj;
using System;

namespace calnoVio.Report.Tools
{
    public static class NumberHelper
    {
        /// <summary>
        /// Left unset, this holds the enum's default value. Each method compares it against Pt5Inc,
        /// One and Tenths and prints anything else with two decimals.
        /// </summary>
        public static AccuracyEnum Accuracy;
        /// <summary>
        /// While false, inlet values are rounded down to 0.2 steps before display and before the
        /// limit check. While true, they are shown unrounded at the Accuracy precision.
        /// </summary>
        public static bool ExcludeTolerance = false;

        public static  double RoundInletP(double val)
        {
            if (val < 0)
                throw new ApplicationException("The percent inlet pressure loss cannot be less than 0!");
            double retVal = 0;
            // Truncates toward zero to a multiple of 0.2. The decimal division keeps exact
            // multiples such as 0.6 from dropping to 0.4, as a double division giving
            // 2.9999999999999996 would. Example: 1.75 gives 8.75 steps, truncated to 8, so 1.6.
            if (val % 0.2 == 0)
                retVal = val;
            else
                retVal = (double)((int)((decimal)val / 0.2m) * 0.2m);

            return retVal;
        }
        public static double RoundBackP(double val)
        {
            if (val < 0)
                throw new ApplicationException("The percent back pressure cannot be less than 0!");
            double retVal = 0;
            // Truncates to a multiple of 0.5 in double arithmetic, which is exact because dividing
            // by 0.5 only doubles the value. Example: 7.3 becomes 14.6 halves, truncated to 14, so
            // 7.0.
            if (val % 0.5 == 0)
                retVal = val;
            else
                retVal = (int)(val / 0.5) * 0.5;

            return retVal;
        }

        public static string GetBackPStr(double percentBackP)
        {
            //--just for string representation of the result
            if (Accuracy == AccuracyEnum.Pt5Inc)
            {
                // The default ToString prints a rounded 7 as "7" and 7.5 as "7.5". The One case
                // appends a trailing period after rounding, so 7.4 prints as "7.".
                return RoundBackP(percentBackP).ToString();
            }
            else if (Accuracy == AccuracyEnum.One)
            {
                return percentBackP.ToString("0") + ".";
            }
            else if (Accuracy == AccuracyEnum.Tenths)
            {
                return percentBackP.ToString("0.0");
            }
            else
                return percentBackP.ToString("0.00");
        }

        public static string GetBackPStr(CapacityScenario capSc, bool showValue = false)
        {
            string retStr;
            double percentBackP = capSc.CapObj.PercentBackP;
            if (double.IsNaN(percentBackP))
            {
                if (capSc.PipeModel == "apigrv" || capSc.PipeModel == "apilrv" || capSc.PipeModel == "apisteam" || capSc.PipeModel == "iflow")
                    retStr = "NA";
                else
                    retStr = "";
            }
            else if (capSc.ReliefDevice as PRV != null & showValue)
            {
                // The percent becomes a pressure, SetP.Val times percent over 100, shown with
                // thousands separators. A set pressure of 150 at 10% prints "15.00".
                retStr = (((PRV)capSc.ReliefDevice).SetP.Val * percentBackP / 100).ToString("#,0.00");
            }
            else
            {
                // Without showValue, or for any non-PRV device, the percent is formatted by
                // Accuracy and suffixed with the set-pressure wording.
                retStr = GetBackPStr(percentBackP);
                retStr += "% of set pressure";
            }

            return retStr;
        }

        /// <summary>
        /// Like the previous overload, but it adds no suffix, formats pressures through
        /// StringHelper.ToRateString and converts rupture disks through BurstP. When no pressure is
        /// shown, an exact zero percent is reported as "N/A", distinct from the "NA" used for NaN.
        /// </summary>
        public static string GetBackP(CapacityScenario capSc, bool showValue = false)
        {
            string retStr;
            double percentBackP = capSc.CapObj.PercentBackP;
            if (double.IsNaN(percentBackP))
            {
                if (capSc.PipeModel == "apigrv" || capSc.PipeModel == "apilrv" || capSc.PipeModel == "apisteam" || capSc.PipeModel == "iflow")
                    retStr = "NA";
                else
                    retStr = "";
            }
            else if (capSc.ReliefDevice as PRV != null & showValue)
            {
                retStr = StringHelper.ToRateString(((PRV)capSc.ReliefDevice).SetP.Val * percentBackP / 100);
            }
            else if (capSc.ReliefDevice as RD != null & showValue)
            {
                retStr = StringHelper.ToRateString(((RD)capSc.ReliefDevice).BurstP.Val * percentBackP / 100);
            }
            else if (percentBackP == 0.0)
            {
                retStr = "N/A";
            }
            else
            {
                retStr = GetBackPStr(percentBackP);
            }

            return retStr;
        }

        /// <summary>
        /// Only One differs from two decimals here: Pt5Inc and Tenths both print "0.00", and no 0.2
        /// rounding is applied.
        /// </summary>
        public static string GetInletPStr(double percentPDrop)
        {
            if (Accuracy == AccuracyEnum.Pt5Inc)
            {
                return percentPDrop.ToString("0.00");
            }
            else if (Accuracy == AccuracyEnum.One)
            {
                return percentPDrop.ToString("0") + ".";
            }
            else if (Accuracy == AccuracyEnum.Tenths)
            {
                return percentPDrop.ToString("0.00");
            }
            else
                return percentPDrop.ToString("0.00");
        }
        /// <summary>
        /// Formats an inlet loss given as a raw percent and checks it against the limit for the
        /// device. The phase comes from the dynamic object, not from a pipe model: a Dynamic2pObj
        /// selects the two-phase limit and anything else the gas limit.
        /// </summary>
        public static string GetInletPStr(double percentPDrop, DynamicBaseObj dObj, IReliefDevice reliefDevice, out bool isRed)
        {
            isRed = false;
            string retStr;
            double val = percentPDrop;
            if (!ExcludeTolerance)
            {
                // Rounding happens before the comparison, so 3.15 becomes 3.0 and is not flagged
                // against a limit of 3.00, while with ExcludeTolerance set the same 3.15 is
                // flagged. A negative input throws from RoundInletP and is not caught in this
                // overload.
                val = NumberHelper.RoundInletP(val);
                retStr = val.ToString("0.0");
            }
            else
            {
                if (Accuracy == AccuracyEnum.One)
                {
                    retStr = val.ToString("0") + ".";
                }
                else if (Accuracy == AccuracyEnum.Tenths)
                {
                    retStr = val.ToString("0.0");
                }
                else
                {
                    retStr = val.ToString("0.00");
                }
            }

            //-- check limit
            double limit = 3.00;
            // Devices that are not a PRV keep the fixed 3.00 limit.
            if (reliefDevice as PRV != null)
            {
                PRV prv = reliefDevice as PRV;
                string modelKey;
                if (dObj as Dynamic2pObj != null)
                    modelKey = "m2p";
                else
                    modelKey = "mugf";    //assumes gas/vapor
                if (!NumberHelper.TryGetGlobalIplLimit(modelKey, prv, out limit))
                {
                    // A failed lookup leaves the limit as NaN, and val > NaN is always false, so
                    // resetting it to 3.00 keeps the check active.
                    limit = 3.00;
                }
            }

            isRed = (val > limit);

            return retStr;
        }

        /// <summary>
        /// Returns the percent with the set-pressure suffix. It formats through
        /// GetInletPStr(double), so it applies no 0.2 rounding and no limit check.
        /// </summary>
        public static string GetInletPStr(CapacityScenario capSc)
        {
            string retStr;
            double percentPDrop = capSc.CapObj.PercentPDrop;
            if (double.IsNaN(percentPDrop))
            {
                if (capSc.PipeModel == "apigrv" || capSc.PipeModel == "apilrv" || capSc.PipeModel == "apisteam" || capSc.PipeModel == "iflow")
                    retStr = "NA";
                else
                    retStr = "";
            }
            else
            {
                retStr = GetInletPStr(percentPDrop);
                retStr += "% of set pressure";
            }

            return retStr;
        }

        /// <summary>
        /// val returns the raw percent, or the 0.2-rounded one when ExcludeTolerance is false. It
        /// stays NaN when there is no result, and isRed then stays false.
        /// </summary>
        public static string GetInletPStr(CapacityScenario capSc, IReliefDevice reliefDevice, out bool isRed, out double val)
        {
            isRed = false;
            string retStr;
            try
            {
                val = capSc.CapObj.PercentPDrop;
                if (double.IsNaN(val))
                {
                    if (capSc.PipeModel == "apigrv" || capSc.PipeModel == "apilrv" || capSc.PipeModel == "apisteam" || capSc.PipeModel == "iflow")
                        retStr = "NA";
                    else
                        retStr = "";
                }
                else
                {
                    if (!ExcludeTolerance)
                    {
                        val = RoundInletP(val);
                        retStr = val.ToString("0.0");
                    }
                    else
                    {
                        if (Accuracy == AccuracyEnum.One)
                        {
                            retStr = val.ToString("0") + ".";
                        }
                        else if (Accuracy == AccuracyEnum.Tenths)
                        {
                            retStr = val.ToString("0.0");
                        }
                        else
                        {
                            retStr = val.ToString("0.00");
                        }
                    }
                    //-- check limit
                    double limit = 3.00;
                    // The pipe model itself is the key here, so only pipeg, pipel and pipe2p find
                    // a phase, and other models fall back to 3.00.
                    string modelKey = capSc.PipeModel;
                    if (reliefDevice as PRV != null)
                    {
                        PRV prv = reliefDevice as PRV;
                        if (!NumberHelper.TryGetGlobalIplLimit(modelKey, prv, out limit))
                        {
                            limit = 3.00;
                        }
                    }
                    isRed = (val > limit);
                }
            }
            catch (Exception)
            {
                // Any exception inside the block, such as a null CapObj or a negative percent
                // rejected by RoundInletP, yields this marker and the sentinel value, with isRed
                // left false.
                retStr = "** Error **";
                val = -9999.99;
            }

            return retStr;
        }
        /// <summary>
        /// The Accuracy parameter hides the static field for this call only. Otherwise it matches
        /// the previous overload, except that errors yield "Error" and a value of 0.
        /// </summary>
        public static string GetInletPStr(CapacityScenario capSc, IReliefDevice reliefDevice,
            AccuracyEnum Accuracy, out bool isRed, out double val)
        {
            isRed = false;
            string retStr;
            try
            {
                val = capSc.CapObj.PercentPDrop;
                if (double.IsNaN(val))
                {
                    if (capSc.PipeModel == "apigrv" || capSc.PipeModel == "apilrv" || capSc.PipeModel == "apisteam" || capSc.PipeModel == "iflow")
                        retStr = "NA";
                    else
                        retStr = "";
                }
                else
                {
                    if (!ExcludeTolerance)
                    {
                        val = NumberHelper.RoundInletP(val);
                        retStr = val.ToString("0.0");
                    }
                    else
                    {
                        if (Accuracy == AccuracyEnum.One)
                        {
                            retStr = val.ToString("0") + ".";
                        }
                        else if (Accuracy == AccuracyEnum.Tenths)
                        {
                            retStr = val.ToString("0.0");
                        }
                        else
                        {
                            retStr = val.ToString("0.00");
                        }
                    }
                    //-- check limit
                    double limit = 3.00;
                    string modelKey = capSc.PipeModel;
                    if (reliefDevice as PRV != null)
                    {
                        PRV prv = reliefDevice as PRV;
                        if (!NumberHelper.TryGetGlobalIplLimit(modelKey, prv, out limit))
                        {
                            limit = 3.00;
                        }
                    }
                    isRed = (val > limit);
                }
            }
            catch (Exception)
            {
                val = 0;
                retStr = "Error";
            }

            return retStr;
        }

        /// <summary>
        /// Under showValue the percent is turned into a pressure before the NaN check. Rounding
        /// then applies to that pressure, while the limit check uses the percent.
        /// </summary>
        public static string GetBackPStr(CapacityScenario capSc, IReliefDevice reliefDevice,
            out bool isRed, out double val, bool showValue = false)
        {
            isRed = false;
            string retStr;
            try
            {
                val = capSc.CapObj.PercentBackP;
                // val goes back to the caller, so under showValue the caller receives a pressure,
                // not a percent.
                if (reliefDevice as PRV != null & showValue)
                {
                    val = ((PRV)reliefDevice).SetP.Val * val / 100;
                }
                if (double.IsNaN(val))
                {
                    if (capSc.PipeModel == "apigrv" || capSc.PipeModel == "apilrv" || capSc.PipeModel == "apisteam" || capSc.PipeModel == "iflow")
                        retStr = "NA";
                    else
                        retStr = "";
                }
                else
                {
                    // Pt5Inc rounds down to 0.5 steps and prints one decimal, unlike
                    // GetBackPStr(double), which prints the default form.
                    if (Accuracy == AccuracyEnum.Pt5Inc)
                    {
                        val = RoundBackP(val);
                        retStr = val.ToString("0.0");
                    }
                    else if (Accuracy == AccuracyEnum.One)
                    {
                        retStr = val.ToString("0") + ".";
                    }
                    else if (Accuracy == AccuracyEnum.Tenths)
                    {
                        retStr = val.ToString("0.0");
                    }
                    else
                    {
                        retStr = val.ToString("0.00");
                    }

                    //-- check limit
                    if (reliefDevice as PRV != null)
                    {
                        // Other device types leave isRed false. The value checked is a percent:
                        // the rounded val, unless showValue has turned val into a pressure, in
                        // which case the raw percent is used.
                        PRV prv = reliefDevice as PRV;
                        isRed = CheckPSVBackP(capSc.PipeModel, prv, showValue ? capSc.CapObj.PercentBackP : val);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception inside the block, such as a null CapObj or a negative value
                // rejected by RoundBackP, yields the marker and the sentinel, with isRed left
                // false.
                retStr = "** Error **";
                val = -9999.99;
            }

            return retStr;
        }
        /// <summary>
        /// Same as the previous overload without showValue, using the Accuracy parameter instead of
        /// the static field. Errors yield "Error" and 0.
        /// </summary>
        public static string GetBackPStr(CapacityScenario capSc, IReliefDevice reliefDevice,
            AccuracyEnum Accuracy, out bool isRed, out double val)
        {
            isRed = false;
            string retStr;
            try
            {
                val = capSc.CapObj.PercentBackP;
                if (double.IsNaN(val))
                {
                    if (capSc.PipeModel == "apigrv" || capSc.PipeModel == "apilrv" || capSc.PipeModel == "apisteam" || capSc.PipeModel == "iflow")
                        retStr = "NA";
                    else
                        retStr = "";
                }
                else
                {
                    if (Accuracy == AccuracyEnum.Pt5Inc)
                    {
                        val = RoundBackP(val);
                        retStr = val.ToString("0.0");
                    }
                    else if (Accuracy == AccuracyEnum.One)
                    {
                        retStr = val.ToString("0") + ".";
                    }
                    else if (Accuracy == AccuracyEnum.Tenths)
                    {
                        retStr = val.ToString("0.0");
                    }
                    else
                    {
                        retStr = val.ToString("0.00");
                    }

                    //-- check limit
                    if (reliefDevice as PRV != null)
                    {
                        PRV prv = reliefDevice as PRV;
                        isRed = CheckPSVBackP(capSc.PipeModel, prv, val);
                    }

                }
            }
            catch (Exception)
            {
                val = 0;
                retStr = "Error";
            }

            return retStr;
        }

        //--for flow thru valves
        public static string GetBackPStr(double backP, string modelKey, IReliefDevice reliefDevice, out bool isRed)
        {
            // backP is a percent passed in directly rather than read from a scenario, and modelKey
            // picks the phase for the limit lookup. NaN is not special-cased here.
            isRed = false;
            string retStr;
            double val = backP;
            if (Accuracy == AccuracyEnum.Pt5Inc)
            {
                val = RoundBackP(val);
                retStr = val.ToString("0.0");
            }
            else if (Accuracy == AccuracyEnum.One)
            {
                retStr = val.ToString("0") + ".";
            }
            else if (Accuracy == AccuracyEnum.Tenths)
            {
                retStr = val.ToString("0.0");
            }
            else
            {
                retStr = val.ToString("0.00");
            }

            //-- check limit
            if (reliefDevice as PRV != null)
            {
                PRV prv = reliefDevice as PRV;
                isRed = CheckPSVBackP(modelKey, prv, val);
            }

            return retStr;
        }

        /// <summary>
        /// Flags only when a limit is found, the PRV DesignType is Conventional, Bellows or Pilot,
        /// and val exceeds the limit. The limit key comes from Type while this gate reads
        /// DesignType, so both must hold one of those names for a flag.
        /// </summary>
        private static bool CheckPSVBackP(string modelKey, PRV prv4, double val)
        {
            double maxVal;
            bool flag = false;
            if (TryGetGlobalBpLimit(modelKey, prv4, out maxVal))
            {
                if ((prv4.DesignType == "Conventional") || (prv4.DesignType == "Bellows") || (prv4.DesignType == "Pilot"))
                {
                    if (val > maxVal)
                    {
                        flag = true;
                    }
                }
            }
            return flag;
        }
        //--Gets the global bp limit for a given model type (e.g. "pipeg")
        // and type of valve.
        // returns bool - true if found, false otherwise.
        private static bool TryGetGlobalBpLimit(string modelKey, PRV prv4, out double bpLimit)
        {
            // bpLimit stays NaN when the model or valve type has no key, and the caller then gets
            // false.
            bpLimit = double.NaN;
            string phaseKey = string.Empty;
            string valveKey = string.Empty;
            bool flag = false;
            string varname = string.Empty;
            phaseKey = GetGlobalPhaseKey(modelKey);
            valveKey = GetGlobalPrvTypeKey(prv4);
            if ((phaseKey != null) && (valveKey != null))
            {
                // Example: pipeg with a Bellows valve reads Main.i.Limits.Gas.bpbels, and the
                // method returns whatever the database lookup reports.
                varname = string.Format("Main.i.Limits.{0}.bp{1}", phaseKey, valveKey);
                flag = SuperHelper.Db.TryGetVarEntryVal(varname, out bpLimit);
            }
            return flag;
        }
        //--Gets the global ipl limit for a given model type (e.g. "pipeg")
        // and type of valve.
        // returns bool - true if found, false otherwise.
        private static bool TryGetGlobalIplLimit(string modelKey, PRV prv4, out double iplLimit)
        {
            iplLimit = double.NaN;

            string phaseKey = GetGlobalPhaseKey(modelKey);
            string valveKey = GetGlobalPrvTypeKey(prv4);

            if ((phaseKey == null) || (valveKey == null))
            {
                //not supported model/valve type
                return false;
            }
            else
            {
                // Example: m2p with a Conventional valve reads Main.i.Limits.2Phase.iplconv.
                string varname = string.Format("Main.i.Limits.{0}.ipl{1}", phaseKey, valveKey);
                return SuperHelper.Db.TryGetVarEntryVal(varname, out iplLimit);
            }
        }

        /// <summary>
        /// Pipe model keys and the keys chosen from the dynamic object map to the same phase names.
        /// Any other key, including apigrv, apilrv, apisteam and iflow, yields null and so no
        /// limit.
        /// </summary>
        private static string GetGlobalPhaseKey(string modelKey)
        {
            if (modelKey == "pipeg" || modelKey == "mugf")
                return "Gas";
            else if (modelKey == "pipel")
                return "Liq";
            else if (modelKey == "pipe2p" || modelKey == "m2p")
                return "2Phase";
            else
                return null;
        }

        /// <summary>
        /// Compares Type against exact, case-sensitive strings, and any other value yields null.
        /// </summary>
        private static string GetGlobalPrvTypeKey(PRV prv4)
        {
            if (prv4.Type == "Conventional")
                return "conv";
            else if (prv4.Type == "Bellows")
                return "bels";
            else if (prv4.Type == "Pilot")
                return "pilt";
            else
                return null;
        }
    }
}

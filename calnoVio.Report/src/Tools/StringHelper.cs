/*
 * Fills text templates for XAML report content and formats numbers and quantities for display.
 * WireData and WireDict scan "@name" tokens left to right, copy the literal text between tokens
 * unchanged, and append each token's value after passing it through HtmlEncode, so the result
 * stays parseable as XAML inline markup. The remaining extension methods turn doubles, quantities
 * and dates into display strings. Most return an empty string for invalid input and choose grouped
 * fixed-point or scientific notation by magnitude.
 */
using calnoVio.ioUnit;
using calnoVio.Report.Common;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace calnoVio.Report.Tools
{
    public static class StringHelper
    {
        /// <summary>
        /// Written to only by WireDict, when a token has no entry and mustFindAll is false.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(StringHelper));
        public static readonly UTF8Encoding utf8 = new UTF8Encoding();

        public static StringBuilder WireData(object data, Type dataType, string template)
        {
            var propDict = ScBaseObject.GetPropDict(dataType);

            // A token is '@' plus the longest run of letters, digits or underscores, so in
            // "@Pin;psia" the token is "@Pin".
            var mat = Regex.Match(template, @"@\w+");
            var sb = new StringBuilder(template.Length);
            int start = 0;

            for (; mat.Success; mat = mat.NextMatch())
            {
                // Copies the literal text between the end of the previous token and this one. For
                // "P: @Pin psia" that is "P: ", and the tail " psia" is copied after the loop.
                if (start != mat.Index)
                {
                    sb.Append(template.Substring(start, mat.Index - start));
                }
                start = mat.Index + mat.Value.Length;

                // The property is looked up by the name without '@', so every token in the
                // template must name a property in the dictionary built for dataType.
                PropertyInfo propiedad = propDict[mat.Value.TrimStart('@')];

                object valor = propiedad.GetValue(data,null);

                // Formatting precedence is the property's ScAttribute, then its ScFormatAttribute,
                // then plain ToString, and every result is escaped by HtmlEncode.
                ScAttribute atributoPrincipal = ScObj.ScBaseObject.GetAttrib(propiedad);
                if ( atributoPrincipal== null)
                {
                    ScFormatAttribute format = AttributeHelper.GetOnlyAttribute<ScFormatAttribute>(propiedad);
                    if (format != null)
                        sb.Append(StringHelper.HtmlEncode(format.ToStr(valor)));
                    else
                        sb.Append(StringHelper.HtmlEncode(valor.ToString()));
                }
                else
                    sb.Append(StringHelper.HtmlEncode(atributoPrincipal.ToStr(valor)));
            }

            if (start != template.Length)
            {
                sb.Append(template.Substring(start, template.Length - start));
            }

            return sb;
        }

        public static string WireDict(string template, Dictionary<string, string> dict,bool mustFindAll = true)
        {
            var mat = Regex.Match(template, @"@\w+");
            var sb = new StringBuilder(template.Length);
            int start = 0;

            for (; mat.Success; mat = mat.NextMatch())
            {
                if (start != mat.Index)
                {
                    sb.Append(template.Substring(start, mat.Index - start));
                }
                start = mat.Index + mat.Value.Length;

                string value;
                // Keys are looked up with the leading '@', so the dictionary must hold
                // "@PW_Inlet", not "PW_Inlet".
                if (dict.TryGetValue(mat.Value, out value))
                {
                    //Encode strings for xml Run block
                    value = HtmlEncode(value);
                    sb.Append(value);
                }
                else
                {
                    // With mustFindAll, the first unknown token aborts the whole fill. Otherwise
                    // it is logged and copied back verbatim, so the output still shows "@name".
                    if(mustFindAll)
                        throw new ApplicationException(string.Format("Cannot find the parameter [{0}], while walking the document tree.", mat.Value));
                    else
                    {
                        log.InfoFormat("Cannot find the parameter [{0}], while walking the document tree.", mat.Value);
                        sb.Append(mat.Value);
                    }
                }
            }
            if (start != template.Length)
            {
                sb.Append(template.Substring(start, template.Length - start));
            }

            return sb.ToString();
        }

        //We need this function to deal with XML string, convert <,>,&,',newline into escape character
        public static string HtmlEncode(string str)
        {
            var sb = new StringBuilder(str.Length);
            //Normalize "\r\n"
            str = str.Replace("\r\n", "\n");

            // Folding "\r\n" into "\n" beforehand makes a Windows line ending yield one LineBreak
            // with no stray '\r'. A lone '\r' is copied unchanged.
            foreach (var ch in str)
            {
                if (ch == '<')
                {
                    sb.Append("&lt;");
                }
                else if (ch == '>')
                {
                    sb.Append("&gt;");
                }
                else if (ch == '&')
                {
                    sb.Append("&amp;");
                }
                else if (ch == '\n')
                {
                    // Newlines become a LineBreak element rather than an escape, which fits only
                    // when the result is inserted as XAML inline content, e.g. "a<b\nc" becomes
                    // "a&lt;b<LineBreak/>c".
                    sb.Append("<LineBreak/>");
                }
                else if (ch == '\'')
                {
                    sb.Append("&apos;");
                }
                else
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// string.Format with this string as the format.
        /// </summary>
        public static string F(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        public static string WireOneString(string template,string pattern, string str)
        {
            return template.Replace(pattern, HtmlEncode(str));
        }

        public static string NormalizeYesNo(string input)
        {
            // Null or empty input is returned as is. Other text that is not yes, y, no or n in any
            // case is also returned untrimmed, e.g. " Y " gives "Yes" but " maybe " stays " maybe
            // ".
            if (string.IsNullOrEmpty(input))
            { return input; }
            string s = input.Trim().ToLower();
            if (s == "yes" || s == "y")
            { return "Yes"; }
            else if (s == "no" || s == "n")
            { return "No"; }
            return input;
        }

        public static string ToStr(this double val, string format)
        {
            if (Double.IsNaN(val))
                return "";
            // Values flagged by Constants.IsNullValue print as empty, like NaN.
            if (Constants.IsNullValue(val))
                return "";
            // A format containing "{0" is used as a composite format, e.g. "{0:F1} ft" with 3.14
            // gives "3.1 ft". Otherwise it is a numeric format string such as "F1".
            if(format.Contains("{0"))
                return string.Format(format, val);
            return val.ToString(format);
        }

        public static string ToStrWithUnit(this IQuantity q, string format)
        {
            if (q == null || q.NotValid)
                return "";

            // If q.ToString() contains "-9999", that text is returned with "-9999" replaced by
            // "NA", instead of the value formatted with format.
            string retVal = q.Val.ToString(format) + " " + q.UnitDisplay;
            string temp = q.ToString();
            if(temp.Contains("-9999"))
            {
                retVal = temp.Replace("-9999","NA");
            }
            return retVal;
        }

        public static string ToStrWithUnitWithoutG(this IQuantity q, string format)
        {
            if (q == null || q.NotValid)
                return "";

            // TrimEnd removes every trailing 'g' from the unit text, e.g. "psig" becomes "psi".
            string s = q.UnitDisplay.TrimEnd('g');
            return q.Val.ToString(format) + " " + s;
        }

        public static string ToShortDateStr(this DateTime dt)
        {
            // DateTime.MinValue, the default of a DateTime, prints as empty.
            if (dt == DateTime.MinValue)
                return "";
            return dt.ToShortDateString();
        }

        //Used to convert ["A", "B", "C"] to "A, B, and C"
        public static string GetListDesc(List<string> list)
        {
            int count = list.Count;
            if (count == 0)
            {
                return "";
            }
            else if (count == 1)
            {
                return list[0];
            }
            else if(count == 2)
            {
                return string.Format("{0} and {1}", list[0], list[1]);
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                // Every item but the last gets ", ", so ["A","B","C"] gives "A, B, and C". Two
                // items take the branch above, without a comma.
                for (int i = 0; i < list.Count - 1; i++)
                {
                    sb.Append(list[i] + ", ");
                }
                sb.Append("and " + list[list.Count - 1]);
                return sb.ToString();
            }
        }

        public static string ToThresholdString(this double val,double threshold,string format ,string format2)
        {
            // Values below threshold use format2, and all others, including threshold itself, use
            // format.
            if (val < threshold)
            {
                return val.ToString(format2);
            }
            else
            {
                return val.ToString(format);
            }
        }

        public static string ToThresholdString(this double val, double largeThreshold, double smallThreshold, string format, string format2)
        {
            // Both bounds are exclusive, so a value equal to either threshold or outside them uses
            // format2.
            if (val < largeThreshold && val > smallThreshold)
            {
                return val.ToString(format);
            }
            else
            {
                return val.ToString(format2);
            }
        }

        public static string ToAreaString(this double val)
        {
            // Only values strictly between 0.01 and 1e6 get grouped fixed-point, e.g. 1234.5 gives
            // "1,234.5000" in an English culture. Zero, negatives and 0.005 go scientific, with
            // 0.005 giving "5.000E-3".
            if(val < 1e6 && val > 0.01)
            {
                return val.ToString("#,0.0000");
            }
            else
            {
                return val.ToString("0.000E+0");
            }
        }

        public static string ToAreaString(this Quantity q, int unitIndex = -1)
        {
            if (q == null || q.NotValid)
                return "";

            double val;
            // unitIndex -1 keeps the stored Val, and any other index takes the number from
            // q.To(unitIndex).
            if (unitIndex == -1)
            {
                val = q.Val;
            }
            else
            {
                val = q.To(unitIndex);
            }
            
            if (val < 1e6 && val > 0.01)
            {
                return val.ToString("#,0.0000");
            }
            else
            {
                return val.ToString("0.000E+0");
            }
        }

        public static string ToAreaWithUnit(this IQuantity q)
        {
            if (q == null || q.NotValid)
                return "";

            var val = q.Val;

            if (val < 1e6 && val > 0.01)
            {
                return val.ToString("#,0.0000")+" "+q.UnitDisplay;
            }
            else
            {
                return val.ToString("0.000E+0")+" "+q.UnitDisplay;
            }
        }

        public static string ToRateString(this double val)
        {
            // Zero is handled first because the range test below would otherwise print it as
            // "0.000E+0".
            if (val == 0.0)
            {
                return "0.00";
            }
            if (val < 1e6 && val > 0.01)
            {
                return val.ToString("#,0.00");
            }
            else
            {
                return val.ToString("0.000E+0");
            }
        }

        public static string ToDeRatedString(this double val)
        {
            // The value is scaled by 0.9 before formatting, e.g. 100 becomes 90 and prints
            // "90.00".
            val *= 0.9;
            if (val == 0.0)
            {
                return "0.00";
            }
            if (val < 1e6 && val > 0.01)
            {
                return val.ToString("#,0.00");
            }
            else
            {
                return val.ToString("0.000E+0");
            }
        }

        public static string ToPressureString(this Quantity q, int unitIndex = -1)
        {
            if (q == null || q.NotValid)
                return "";

            double val;
            if (unitIndex == -1)
            {
                val = q.Val;
            }
            else
            {
                val = q.To(unitIndex);
            }

            // The range test uses the magnitude, so negative pressures stay fixed-point, e.g.
            // -12.5 gives "-12.50". Zero prints "0.000E+0".
            var aval = Math.Abs(val);
            if (aval < 1e6 && aval > 0.1)
            {
                return val.ToString("#,0.00");
            }
            else
            {
                return val.ToString("0.000E+0");
            }
        }

        public static string ToPressureString(this double val)
        {
            var aval = Math.Abs(val);
            if (aval < 1e6 && aval > 0.1)
            {
                return val.ToString("#,0.00");
            }
            else
            {
                return val.ToString("0.000E+0");
            }
        }
    }
}

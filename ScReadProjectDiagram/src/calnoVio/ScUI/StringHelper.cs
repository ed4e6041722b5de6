/*
 * String extension methods for formatting and for swapping a known prefix, suffix or first
 * occurrence.
 */
using System;

namespace calnoVio.ScUI
{
    public static class StringHelper
    {
        public static string format(this string fmt, params object[] args)
        {
            return string.Format(fmt, args);
        }
        /// <summary>
        /// Only the pattern's length is used: "plant.cor".ReplaceEnd(".cor", ".png") gives
        /// "plant.png", and the end is cut even when it differs from the pattern.
        /// </summary>
        public static string ReplaceEnd(this string str, string pattern, string newPattern)
        {
            return str.Substring(0, (str.Length - pattern.Length)) + newPattern;
        }
        public static string ReplaceBegin(this string str, string pattern, string newPattern)
        {
            return newPattern + str.Substring(pattern.Length);
        }
        public static string ReplaceFirst(this string str, string pattern, string newPattern)
        {
            int pos = str.IndexOf(pattern);
            if (pos < 0)
                return str;
            return str.Substring(0, pos) + newPattern + str.Substring(pos + pattern.Length);
        }
    }
}

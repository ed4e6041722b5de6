namespace calnoVio.ScObj.Attributes
{
    /// <summary>
    /// 欠損値扱いの方法。
    /// </summary>
    public enum NanMethod
    {
        /// <summary>
        /// Empty is zero, so the default writes missing values as blank.
        /// </summary>
        Empty = 0,  //空文字で置換する。
        NA = 1,     //NAで置換する。
        ReturnZero = 2,     //"0"で置換する。
        Dash = 3,           //"-"で置換する。
        PrintText = 4,      //値の文字列 "NaN" をそのまま出す。
        ShowFalseVal = 5,   //NaN も無限大も値の文字列で出す。
        Negative = 6,       //負の値も欠損値として "NA" にする。
        CatchExcep = 7,     //書式の例外を捕まえて空文字にする。
    }

    public static class NanMethodText
    {
        /// <summary>
        /// The text that stands for a missing value under the given method.
        /// </summary>
        public static string MissingText(this NanMethod method, double val)
        {
            switch (method)
            {
                case NanMethod.NA:
                case NanMethod.Negative:
                    return "NA";
                case NanMethod.ReturnZero:
                    return "0";
                case NanMethod.Dash:
                    return "-";
                case NanMethod.PrintText:
                case NanMethod.ShowFalseVal:
                    return val.ToString();
                default:
                    return "";
            }
        }

        /// <summary>
        /// Whether a value is shown as missing: NaN always, and a negative value under Negative.
        /// </summary>
        public static bool IsMissing(this NanMethod method, double val)
        {
            return double.IsNaN(val) || (method == NanMethod.Negative && val < 0);
        }
    }
}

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
    }
}

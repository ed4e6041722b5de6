/*
 * Lists ways to read a note value; only the first is numbered, so the rest are 1 to 3 and
 * inserting a member renumbers those after it.
 */
namespace calnoVio.ScObj.Attributes
{
    /// <summary>
    /// Note値を読み込む方法を定義。
    /// </summary>
    public enum NoteEnum
    {
        IntLoader0 = 0,    //[empty]の場合は[0]と解釈する事に注意。
        IntLoader0KeepEmpty,
        IntLoader1,        //[empty]の場合は[1]と解釈する事に注意。
        IntLoader1KeepEmpty,
    }
}

/*
 * Three fill kinds, solid, hollow and hatched, with fixed values 0 to 2.
 */
namespace FormatChecker
{
    /// <summary>
    /// FILLTYPE
    /// </summary>
    public enum FILLTYPE
    {
        塗りつぶし  = 0,
        中空        = 1,
        ハッチング  = 2,
    }
}

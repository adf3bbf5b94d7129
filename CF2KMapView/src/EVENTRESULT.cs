/*
 * Three integer result codes: CANCEL is -1, ACCEPT 0, RUBBERCOMPLATE 1.
 */
namespace FormatChecker
{
    /// <summary>
    /// EVENTRESULT
    /// </summary>
    public enum EVENTRESULT
    {
        CANCEL          = -1,
        ACCEPT          = 0,
        RUBBERCOMPLATE  = 1,
    }
}

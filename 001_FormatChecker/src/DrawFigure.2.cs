namespace FormatChecker
{
    /// <summary>
    /// EVENTRESULT
    /// </summary>
    public enum EVENTRESULT
    {
        /// <summary>
        /// CANCEL is negative, so code that tests for "result &lt; 0" depends on this numbering.
        /// </summary>
        CANCEL          = -1,
        ACCEPT          = 0,
        RUBBERCOMPLATE  = 1,
    }

    /// <summary>
    /// FILLTYPE
    /// </summary>
    public enum FILLTYPE
    {
        /// <summary>
        /// Stored values depend on these numbers, so the existing codes must stay unchanged.
        /// </summary>
        塗りつぶし  = 0,
        中空        = 1,
        ハッチング  = 2,
    }
}

/*
 * Lists the processing states that SystemSettings saves to and restores from the ini file by name.
 */
namespace FormatChecker
{
    /// <summary>
    /// 処理状態のコード表
    /// </summary>
    enum CheckStatus
    {
        Initial,
        Loaded,
        ErrorOccurred,
        Checked,
        Shown
    }
}

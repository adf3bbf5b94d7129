/*
 * Kinds of survey data file, with 不明 last; SystemSettings.FormatType saves the choice by name.
 */
namespace FormatChecker
{
    /// <summary>
    /// ファイル種類のコード表
    /// </summary>
     enum ファイル種類
    {
           一般地籍調査データ,
           街区境界調査データ,
           不明,
    }
}

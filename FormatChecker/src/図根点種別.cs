/*
 * Control point type codes 0 to 21. Each member carries its display text in OfficialName because
 * the identifiers replace punctuation and parentheses with underscores.
 */
namespace FormatChecker
{
    /// <summary>
    /// 図根点種別のコード表
    /// </summary>
    enum 図根点種別
    {
        [OfficialName("不明")]
        _不明=0,
        [OfficialName("基本三角点")]
        _基本三角点=1,
        /// <summary>
        /// From here, each member is the previous value plus one, so inserting or reordering a
        /// member renumbers every code after it.
        /// </summary>
        [OfficialName("基準点")]
        _基準点,
        [OfficialName("標定点")]
        _標定点,
        [OfficialName("地籍図根三角点")]
        _地籍図根三角点,
        [OfficialName("地籍図根多角点")]
        _地籍図根多角点,
        [OfficialName("細部図根点")]
        _細部図根点,
        [OfficialName("細部放射点")]
        _細部放射点,
        [OfficialName("航測図根点")]
        _航測図根点,
        [OfficialName("図解図根点")]
        _図解図根点,
        /// <summary>
        /// The leading underscore lets the name start with the digits 19, which a C# identifier
        /// alone cannot do.
        /// </summary>
        [OfficialName("19条2・5項の認証・指定点")]
        _19条2_5項の認証_指定点,
        [OfficialName("電子基準点")]
        _電子基準点,
        [OfficialName("街区三角点")]
        _街区三角点,
        [OfficialName("街区多角点")]
        _街区多角点,
        [OfficialName("補助基準点(SB2)")]
        _補助基準点_SB2,
        [OfficialName("補助基準点(SB3)")]
        _補助基準点_SB3,
        [OfficialName("都市部官民境界基本三角点")]
        _都市部官民境界基本三角点,
        [OfficialName("都市部官民境界基本多角点")]
        _都市部官民境界基本多角点,
        [OfficialName("都市部官民境界基本細部点")]
        _都市部官民境界基本細部点,
        [OfficialName("山村境界基本三角点")]
        _山村境界基本三角点,
        [OfficialName("山村境界基本多角点")]
        _山村境界基本多角点,
        [OfficialName("山村境界基本細部点")]
        _山村境界基本細部点,
    }
}

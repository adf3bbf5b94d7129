/*
 * Control point grade or order codes 0 to 4; OfficialName holds the display text because the
 * identifiers replace its commas with underscores.
 */
namespace FormatChecker
{
    /// <summary>
    /// 図根点の等級又は次数のコード表
    /// </summary>
    enum 図根点の等級又は次数
    {
        [OfficialName("不明")]
        _不明=0,
        [OfficialName("１級、１等、１次")]
        _１級_１等_１次 =1,
        [OfficialName("２級、２等、２次")]
        _２級_２等_２次,
        [OfficialName("３級、３等、３次")]
        _３級_３等_３次,
        [OfficialName("４級、４等")]
        _４級_４等,
    }
}

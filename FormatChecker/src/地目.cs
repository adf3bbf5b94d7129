/*
 * Land category codes in two ranges: 1 to 24 for a single parcel and 81 to 92 for long narrow
 * features such as roads and rivers, with 0 for unknown.
 */
namespace FormatChecker
{
    /// <summary>
    /// 地目のコード表
    /// </summary>
    enum 地目
    {
        不明等 = 0,
        田 = 1,
        畑 = 2,
        宅地 = 3,
        塩田 = 4,
        鉱泉地 = 5,
        池沼 = 6,
        山林 = 7,
        牧場 = 8,
        原野 = 9,
        墓地 = 10,
        境内地 = 11,
        運河用地 = 12,
        水道用地 = 13,
        /// <summary>
        /// 用悪水路 and その他 occur in both ranges, so the identifiers carry range prefixes while
        /// OfficialName keeps the plain shared text.
        /// </summary>
        [OfficialName("用悪水路")]
        一筆地地目_用悪水路 = 14,
        ため池 = 15,
        堤 = 16,
        井溝 = 17,
        保安林 = 18,
        公衆用道路 = 19,
        公園 = 20,
        鉄道用地 = 21,
        学校用地 = 22,
        雑種地 = 23,
        [OfficialName("その他")]
        一筆地地目_その他 = 24,
        道路 = 81,
        運河 = 82,
        [OfficialName("用悪水路")]
        長狭物種類_用悪水路 = 83,
        堤防 = 84,
        みぞ = 85,
        導水管 = 86,
        送水管 = 87,
        排水管 = 88,
        鉄道線路 = 89,
        軌道 = 90,
        河川 = 91,
        [OfficialName("その他")]
        長狭物種類_その他 = 92
    }
    }

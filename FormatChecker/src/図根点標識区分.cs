/*
 * Control point marker kind codes 0 to 4, with 0 meaning unknown.
 */
namespace FormatChecker
{
    /// <summary>
    /// 図根点標識区分のコード表
    /// </summary>
    enum 図根点標識区分
    {
        不明等 = 0,
        非埋標 = 1,
        本点 = 2,
        永久標識 = 3,
        その他 = 4
    }
}

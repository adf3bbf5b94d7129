/*
 * Rubber band whose Box type makes DrawRubber draw a rectangle.
 */
namespace FormatChecker
{
    /// <summary>
    /// ボックスラバーバンドを扱うクラス
    /// </summary>
    public class BoxRubber : RubberBase
    {
        public BoxRubber() : base(RUBBERTYPE.Box)
        {
        }
    }
}

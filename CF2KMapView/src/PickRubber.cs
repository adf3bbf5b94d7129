namespace FormatChecker
{
    /// <summary>
    /// ピックラバーバンドを扱うクラス
    /// </summary>
    public class PickRubber : RubberBase
    {
        /// <summary>
        /// RUBBERTYPE.Pick makes DrawRubberAllInternal draw one line from the last input point to
        /// the mouse.
        /// </summary>
        public PickRubber() : base(RUBBERTYPE.Pick)
        {
        }
    }
}

/*
 * Event data for a change of the visible map area, carrying the new scale denominator and display
 * range; both are set once in the constructor and are read-only afterwards.
 */
using System;

namespace FormatChecker
{
    /// <summary>
    /// 表示範囲変更イベントのデータ
    /// </summary>
    public class ChangeAreaEventArgs : EventArgs
    {
        /// <summary>
        /// 新しい表示縮尺（分母）
        /// </summary>
        public double ViewScale { get; private set; }

        /// <summary>
        /// 新しい表示範囲
        /// </summary>
        public Rect2D Scope { get; private set; }

        public ChangeAreaEventArgs(double viewScale, Rect2D scope)
        {
            this.ViewScale = viewScale;
            this.Scope = scope;
        }
    }
}

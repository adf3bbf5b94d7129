/*
 * Computes where to place a form relative to its Owner, which must be set: either aligned to the
 * owner's right edge or centred on it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace FormatChecker
{
    /// <summary>
    /// フォームの拡張メソッドを表すクラス
    /// </summary>
    internal static class FormExtensions
    {
        /// <summary>
        /// フォームの初期位置を計算する
        /// </summary>
        /// <param name="form">フォーム</param>
        /// <returns>親フォームの右端、上下中央の位置</returns>
        public static Point CalcDefaultLocation(this Form form)
        {
            // Example: an owner at (100,50) sized 800x600 and a form sized 200x300 give X 700 and
            // Y 200. Integer division truncates odd differences.
            return new Point
                (
                    form.Owner.Location.X + form.Owner.Size.Width - form.Width,
                    form.Owner.Location.Y + (form.Owner.Size.Height - form.Height) / 2
                );
        }


        /// <summary>
        /// 親フォームの中心にフォームを配置する位置を計算する
        /// </summary>
        /// <param name="form">フォーム</param>
        /// <returns>親フォームの中心の位置</returns>
        public static Point CalcCenterParent(this Form form)
        {
            // The same owner and form give (400,200).
            return new Point
                (
                    form.Owner.Location.X + (form.Owner.Width - form.Width) / 2,
                    form.Owner.Location.Y + (form.Owner.Height - form.Height) / 2
                );
        }
    }
}

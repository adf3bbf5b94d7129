using System.Windows.Forms;

namespace FormatChecker
{
	/// <summary>
	/// MouseEventArgsを拡張して、ViewCursorXYの値が最新に保持する
	/// </summary>
	/// <remarks>
	/// ビューコントロールでWndProcを使用しマウスイベントをWindowsメッセージから取得する必要があり、
	/// MouseEventArgsをそのまま渡すと用意した情報しか渡せない。
	/// このため、座標を保持するMouseEventArgsを作成する。
	/// </remarks>
	public class ViewMouseEventArgs : MouseEventArgs
	{
		/// <summary>
		/// X
		/// </summary>
		public double WorldX;
		/// <summary>
		/// Y
		/// </summary>
		public double WorldY;

		/// <summary>
		/// mouseEventArgsをコピーしたViewMouseEventArgsを作成するコンストラクタ
		/// </summary>
		public ViewMouseEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
		{
		}
	}
}

namespace FormatChecker
{
	/// <summary>
	/// Base for rubber-band kinds. The kind is fixed by the subclass through the constructor and
	/// stays read-only to outside code.
	/// </summary>
	public class RubberBase
	{
		/// <summary>
		/// Only subclasses can construct this, so every instance carries the kind its subclass
		/// passes in.
		/// </summary>
		protected RubberBase(RUBBERTYPE type)
		{
			this.RubberType = type;
		}

		/// <summary>
		/// ラバーバンド種別。
		/// </summary>
		public RUBBERTYPE RubberType { get; protected set; }

		/// <summary>
		/// 入力点の集合。
		/// </summary>
		public CF2KPoints InputPoints { get; set; } = new CF2KPoints();

		#region クロスカーソルのサイズ
		/// <summary>
		/// OPファイル拡張モジュール用追加プロパティ。
		/// +ならワールド座標系で任意サイズが指定できる。
		/// -ならデバイスピクセル数として利用される。
		/// </summary>
		internal double BoxCursorSize { get; set; } = -12;

		/// <summary>
		/// OPファイル拡張モジュール用追加プロパティ。
		/// +ならワールド座標系で任意サイズが指定できる。
		/// -ならデバイスピクセル数として利用される。
		/// </summary>
		internal double CrossCursorSize { get; set; } = -40;
		#endregion
	}
}

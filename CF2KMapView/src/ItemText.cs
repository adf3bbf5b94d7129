using System;
using System.Collections.Generic;
using System.Drawing;

namespace FormatChecker
{
	/// <summary>
	/// 文字のデータアイテム
	/// </summary>
	public class ItemText : CF2KItem
	{
		/// <summary>
		/// Parameterless form used by Clone; the item starts with no vertex, so Point reads as NaN
		/// until CopyTo fills it.
		/// </summary>
		public ItemText () : base(ITEMTYPE.GM_Text){}
		/// <summary>
		/// 文字データアイテム・コンストラクタ
		/// </summary>
		/// <param name="itemID">アイテムＩＤ</param>
		/// <param name="featureName">地物名</param>
		/// <param name="penName">ペン名</param>
		/// <param name="angle">角度</param>
		/// <param name="fontName">フォント名</param>
		/// <param name="textSize">文字サイズ</param>
		/// <param name="textBase">文字モード</param>
		/// <param name="offsetX">X移動量</param>
		/// <param name="offsetY">Y移動量</param>
		/// <param name="text">文字列</param>
		/// <param name="point">座標</param>
		public ItemText (
			int itemID,
			string featureName,
			string penName,
			double? angle,
			string fontName,
			double? textSize,
			TEXTBASE? textBase,
			double? offsetX,
			double? offsetY,
			string text,
			XY point) : base(ITEMTYPE.GM_Text)
		{
			this.ItemID = itemID;
			this.Feature = featureName;
			this.Pen = penName;
			this.Angle = angle;
			this.Font = fontName;
			this.TextSize = textSize;
			this.TextBase = textBase;
			this.OffsetX = offsetX;
			this.OffsetY = offsetY;
			this.Text = text;
			this.Point = point;

			// A text item is a single point, so its bounding box collapses to that point (Width
			// and Height zero).
			this.MinX = point.X;
			this.MinY = point.Y;
			this.MaxX = point.X;
			this.MaxY = point.Y;
		}

		/// <summary>
		/// 文字データアイテム・コンストラクタ
		/// </summary>
		/// <param name="itemID">アイテムＩＤ</param>
		/// <param name="featureName">地物名</param>
		/// <param name="penName">ペン名</param>
		/// <param name="angle">角度</param>
		/// <param name="fontName">フォント名</param>
		/// <param name="textSize">文字サイズ</param>
		/// <param name="textBase">文字モード</param>
		/// <param name="offsetX">X移動量</param>
		/// <param name="offsetY">Y移動量</param>
		/// <param name="text">文字列</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		public ItemText (
			int itemID,
			string featureName,
			string penName,
			double? angle,
			string fontName,
			double? textSize,
			TEXTBASE textBase,
			double? offsetX,
			double? offsetY,
			string text,
			double x,
			double y) : this(
                itemID,
                featureName,
                penName, 
                angle, 
                fontName, 
                textSize, 
                textBase, 
                offsetX, 
                offsetY, 
                text, 
                new XY(x, y))
		{
        }

		/// <summary>
		/// オブジェクトコピー
		/// </summary>
		public override CF2KItem Clone ()
		{
			// CopyTo copies the base state into the empty item, so Clone needs no per-field
			// copying here.
			ItemText item = new ItemText();
			this.CopyTo (item);
			return item;
		}

		// GET/SET

		/// <summary>
		/// 角度
		/// </summary>
		public double? Angle
		{
			get { return base.Angle; }
			set { base.Angle = value; }
		}

		/// <summary>
		/// フォント名
		/// </summary>
		public string Font
		{
			get { return base.Font; }
			set { base.Font = value; }
		}

		/// <summary>
		/// 文字高さ
		/// </summary>
		public double? TextSize
		{
			get { return base.TextSize; }
			set { base.TextSize = value; }
		}

		/// <summary>
		/// 文字モード
		/// </summary>
		public TEXTBASE? TextBase
		{
			get { return base.TextBase; }
			set { base.TextBase = value; }
		}

		/// <summary>
		/// X移動量
		/// </summary>
		public double? OffsetX
		{
			get { return base.OffsetX; }
			set { base.OffsetX = value; }
		}

		/// <summary>
		/// Y移動量
		/// </summary>
		public double? OffsetY
		{
			get { return base.OffsetY; }
			set { base.OffsetY = value; }
		}

		/// <summary>
		/// 文字列
		/// </summary>
		public string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		/// <summary>
		/// 座標
		/// </summary>
		public XY Point
		{
			get
			{
				// With no vertex yet, a NaN point is returned instead of throwing, so callers must
				// check for NaN before drawing or measuring.
				if (this.VertexPoints.Count == 0)
				{
					return new XY (double.NaN, double.NaN);
				}
				return this.VertexPoints[0];
			}
			set
			{
				// 座標が設定されていない場合は、設定する。
				if (this.VertexPoints.Count == 0)
				{
					this.VertexPoints.Add (new XY (double.NaN, double.NaN));
				}
				this.VertexPoints[0] = value;
			}
		}
    }
}

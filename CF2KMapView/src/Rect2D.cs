/*
 * Axis-aligned rectangle in map units, stored as four public min/max coordinates with value
 * equality, union, containment, intersection, expansion and offset helpers. Nothing keeps Min at
 * or below Max: the constructor stores its arguments as given, so Width and Height come out
 * negative when they are swapped. Equality is exact apart from the Equals overload that takes a
 * tolerance.
 */
using System;

namespace FormatChecker
{
	/// <summary>
	/// 矩形の構造体
	/// </summary>
	public struct Rect2D : IEquatable<Rect2D>
	{
		/// <summary>
		/// The four coordinates can be written directly, so any ordering between the Min and Max
		/// values rests with the caller.
		/// </summary>
		public double MinX; 

		public double MinY; 

		public double MaxX; 

		public double MaxY; 

		/// <summary>
		/// 矩形の構造体
		/// </summary>
		public Rect2D (
			double minx,
			double miny,
			double maxx,
			double maxy)
		{
			this.MinX = minx;
			this.MinY = miny;
			this.MaxX = maxx;
			this.MaxY = maxy;
		}

		/// <summary>
		/// 矩形の構造体（複写コンストラクタ）
		/// </summary>
		public Rect2D (Rect2D other) : this(other.MinX, other.MinY, other.MaxX, other.MaxY)
		{
		}

		/// <summary>
		/// 空
		/// </summary>
		public static Rect2D Empty
		{
			get
			{
				return new Rect2D(0, 0, 0, 0);
			}
		}

		/// <summary>
		/// 空の判定
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				// Only an exactly zero width or height counts as empty: (0,0,5,0) is empty, but an
				// inverted (5,0,0,3) with negative width is not.
				if ((this.MaxX == this.MinX) || (this.MaxY == this.MinY))
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// 中心座標
		/// </summary>
		public XY CenterXY
		{
			get
			{
				return new XY((this.MinX + this.MaxX) * 0.5, (this.MinY + this.MaxY) * 0.5);
			}
		}

		/// <summary>
		/// 矩形の幅
		/// </summary>
		public double Width
		{
			get
			{
				return this.MaxX - this.MinX;
			}
		}

		/// <summary>
		/// 矩形の高さ
		/// </summary>
		public double Height
		{
			get
			{
				return this.MaxY - this.MinY;
			}
		}

		/// <summary>
		/// 文字列化
		/// </summary>
		public override string ToString()
		{
			return string.Format("({0},{1},{2},{3})", this.MinX, this.MinY, this.MaxX, this.MaxY);
		}

		/// <summary>
		/// Rect2D同士の足し算（両方を含む矩形）
		/// </summary>
		public static Rect2D operator +(Rect2D a, Rect2D b)
		{
			// The result takes the smaller minimums and larger maximums, e.g. (0,0,2,2)+(1,-1,3,1)
			// gives (0,-1,3,2). Adding Rect2D.Empty is not neutral, because its corner (0,0) is
			// included: (5,5,6,6)+Empty gives (0,0,6,6).
			return new Rect2D(
				(a.MinX<b.MinX) ? a.MinX : b.MinX,
				(a.MinY<b.MinY) ? a.MinY : b.MinY,
				(a.MaxX>b.MaxX) ? a.MaxX : b.MaxX,
				(a.MaxY>b.MaxY) ? a.MaxY : b.MaxY);
		}

		/// <summary>
		/// Rect2D同士の=
		/// </summary>
		public static bool operator ==(Rect2D a, Rect2D b)
		{
			if (a.MinX == b.MinX && a.MinY == b.MinY && a.MaxX == b.MaxX && a.MaxY == b.MaxY)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Rect2D同士の≠
		/// </summary>
		public static bool operator !=(Rect2D a, Rect2D b)
		{
			if (a.MinX != b.MinX || a.MinY != b.MinY || a.MaxX != b.MaxX || a.MaxY != b.MaxY)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 等値判定
		/// </summary>
		public bool Equals(Rect2D other)
		{
			if (this.MinX == other.MinX && this.MinY == other.MinY && this.MaxX == other.MaxX && this.MaxY == other.MaxY)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 許容誤差付きの等値判定
		/// </summary>
		public bool Equals(Rect2D other, double eps)
		{
			// eps must be greater than zero; since the test below is strict, a difference equal to
			// eps counts as not equal.
			if (eps <= 0)
			{
				throw new System.ArgumentOutOfRangeException ("eps の値は 0 より大きい値出なければいけません。");
			}

			if (
				(Math.Abs(this.MinX - other.MinX) < eps)
				&& (Math.Abs(this.MinY - other.MinY) < eps)
				&& (Math.Abs(this.MaxX - other.MaxX) < eps)
				&& (Math.Abs(this.MaxY - other.MaxY) < eps)
				)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 等値判定
		/// </summary>
		public override bool Equals(object other)
		{
			if (other == null) 
			{
				return false;
			}

			if (other is Rect2D)
			{
				Rect2D rect = (Rect2D)other;
				return this.MinX == rect.MinX && this.MinY == rect.MinY && this.MaxX == rect.MaxX && this.MaxY == rect.MaxY;
			}
			return false;
		}

        /// <summary>
        /// 指定した座標が矩形内にあるかどうか調査。
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <returns>含まれる場合はtrue,それ以外はfalse</returns>
        public bool Contains(double x, double y)
        {
            // Edges are inclusive, so a point exactly on a border is contained.
            if ((this.MinX <= x) && (x <= this.MaxX) && (this.MinY <= y) && (y <= this.MaxY))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        ///矩形と指定した座標が含まれるかどうか調査。
        /// </summary>
        /// <param name="xy">XY座標</param>
        /// <returns>含まれる場合はtrue,それ以外はfalse</returns>
        public bool Contains(XY xy)
        {
            return Contains(xy.X, xy.Y);
        }

		/// <summary>
		/// 矩形同士が交差するかどうか
		/// </summary>
		public bool IsIntersect(Rect2D other)
		{
            // Rectangles that only touch count as intersecting: (0,0,1,1) and (1,0,2,1) share x=1
            // and give true.
            if ((other.MaxX < this.MinX) || (other.MinX > this.MaxX) || (other.MaxY < this.MinY) || (other.MinY > this.MaxY))
            {
				return false;
			}
            return true;
		}

		/// <summary>
		/// XY[]に変換
		/// </summary>
		public XY[] ToXY()
		{
			// Corners go from (MinX,MinY) up the min-X side, across the top to (MaxX,MaxY) and
			// down to (MaxX,MinY).
			return new XY[] { 
				new XY(MinX, MinY),
				new XY(MinX, MaxY), 
				new XY(MaxX, MaxY),
				new XY(MaxX, MinY)};
		}

        /// <summary>
        /// 四角領域を指定した値で拡張して、新しい四角領域を作る。
        /// 値をマイナスにすると、縮小する。
        /// </summary>
        /// <param name="length">拡張する長さ[m] 値をマイナスにすると、縮小する。</param>
        /// <returns>拡張した四角領域</returns>
        public Rect2D Expand(double length)
        {
            // length is applied to all four sides, so the width changes by twice its value:
            // (0,0,4,2).Expand(1) gives (-1,-1,5,3). A negative length throws when Width or Height
            // is less than its magnitude.
            if (length < 0)
            {
                if (this.Width < -length)
                {
                    throw new ArgumentOutOfRangeException("幅が短すぎます。");
                }
                if (this.Height < -length)
                {
                    throw new ArgumentOutOfRangeException("高さが短すぎます。");
                }
           }
            return new Rect2D(MinX - length, MinY - length, MaxX + length, MaxY + length);
        }

		/// <summary>
		/// X，Y量オフセットしたRect2Dを返す
		/// </summary>
		public Rect2D Offset(double x, double y)
		{
			return new Rect2D(this.MinX + x, this.MinY + y, this.MaxX + x, this.MaxY + y);
		}

		/// <summary>
		/// ハッシュ値
		/// </summary>
		public override int GetHashCode()
		{
			// XOR of the same four fields that Equals compares, so rectangles that are equal by
			// value share a hash.
			return this.MinX.GetHashCode() ^ this.MinY.GetHashCode() ^ this.MaxX.GetHashCode() ^ this.MaxY.GetHashCode();
		}
	}
}

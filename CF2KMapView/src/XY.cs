using System;

namespace FormatChecker
{
	/// <summary>
	/// XY座標の構造体
	/// </summary>
	public struct XY : IEquatable<XY>
	{
		public double X;

		public double Y;

		public XY (double x, double y)
		{
			this.X = x;
			this.Y = y;
		}

		public XY (XY other)
		{
			this.X = other.X;
			this.Y = other.Y;
		}

		/// <summary>
		/// XY is a struct, so other is passed by reference for the assignments to reach the
		/// caller's value.
		/// </summary>
		public void CopyTo (ref XY other)
		{
			other.X = X;
			other.Y = Y;
		}

		/// <summary>
		/// XY同士の=
		/// </summary>
		public static bool operator ==(XY a, XY b)
		{
			if (a.X == b.X && a.Y == b.Y) 
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// XY同士の!=
		/// </summary>
		public static bool operator !=(XY a, XY b)
		{
			if (a.X != b.X || a.Y != b.Y) 
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 等値判定
		/// </summary>
		public bool Equals(XY other)
		{
			return (this.X == other.X && this.Y == other.Y);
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

			if (other is XY){
				XY xy = (XY)other;
				return this.X == xy.X && this.Y == xy.Y;
			}
			return false;
		}

		/// <summary>
		/// ハッシュ値
		/// </summary>
		public override int GetHashCode()
		{
			// XOR makes (a,b) and (b,a) hash the same, and any (a,a) hashes to zero.
			return this.X.GetHashCode() ^ this.Y.GetHashCode();
		}

		/// <summary>
		/// 文字列化
		/// </summary>
		public override string ToString()
		{
			return string.Format("X,Y={0},{1}", this.X, this.Y);
		}


		private static bool OnSegment(XY p, XY q, XY r)
		{
			// Bounding-box test only; it assumes r is already known to lie on the line through p
			// and q.
			return  (
				Math.Min(p.X, q.X) <= r.X && r.X <= Math.Max(p.X, q.X) && 
				Math.Min(p.Y, q.Y) <= r.Y && r.Y <= Math.Max(p.Y, q.Y));
		}

		/// <summary>
		/// 線分の交差判定
		/// </summary>
		/// <param name="p1">始点１</param>
		/// <param name="p2">終点１</param>
		/// <param name="p3">始点２</param>
		/// <param name="p4">終点２</param>
		/// <returns>交差ならTRUE</returns>
		public static bool IsIntersectLine(XY p1, XY p2, XY p3, XY p4)
		{
			// 外積(Cross product)を求める関数
			double CrossProduct (XY e, XY g, XY n)
			{
				// Sign tells which side of line e-g point n lies on; zero means collinear.
				return (g.X - e.X) * (n.Y - e.Y) - (g.Y - e.Y) * (n.X - e.X);
			}

			double a = CrossProduct(p1, p2, p3);
			double b = CrossProduct(p1, p2, p4);
			double c = CrossProduct(p3, p4, p1);
			double d = CrossProduct(p3, p4, p2);

			// 外積の符号が互いに異なる→交差している
			if (a * b < 0 && c * d < 0)
			{
				return true;
			}

			// The collinear cases catch touching endpoints and overlapping segments that the
			// strict test misses.
			if (a == 0 && OnSegment(p1, p2, p3))
			{
				return true;
			}
			if (b == 0 && OnSegment(p1, p2, p4))
			{
				return true;
			}
			if (c == 0 && OnSegment(p3, p4, p1))
			{
				return true;
			}
			if (d == 0 && OnSegment(p3, p4, p2))
			{
				return true;
			}
			return false;
		}
	}
}

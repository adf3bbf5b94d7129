/*
 * A sequential-layout POINT struct with value equality, passed to GDI calls as pixel coordinates;
 * the file also defines the eight pan directions.
 */
using System.Runtime.InteropServices;

namespace FormatChecker
{
    /// <summary>
    /// Win32 の POINT 構造体（デバイス座標の点）
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct POINT
    {
        public int X;
        public int Y;

        public POINT(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }

        public static bool operator ==(POINT a, POINT b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(POINT a, POINT b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is POINT && this == (POINT)obj;
        }

        public override int GetHashCode()
        {
            // X is multiplied by 397 before the XOR, so swapped coordinates such as (1,2) and
            // (2,1) hash differently (795 versus 399), while equal points always hash alike.
            return (X * 397) ^ Y;
        }
    }

    /// <summary>
    /// パン（表示範囲の移動）の方向
    /// </summary>
    public enum PANMODE
    {
        Left,
        Right,
        Up,
        Down,
        UpLeft,
        UpRight,
        DownLeft,
        DownRight,
    }
}

/*
 * Holds one polygon vertex as strings: point name, X, Y, elevation, line type and point state.
 * Equality and hashing use the first five, so two vertices that differ only in 筆界点の状態 count as
 * equal.
 */
using System;

namespace FormatChecker
{
    class CF2KPolygonPoint : IEquatable<CF2KPolygonPoint>
    {
        public string 筆界点名称 { get; protected set; }
        public string X座標 { get; protected set; }
        public string Y座標 { get; protected set; }
        public string 標高 { get; protected set; }
        public string 線分種別 { get; protected set; }
        public string 筆界点の状態 { get; protected set; }

        public CF2KPolygonPoint(string 筆界点名称, string X座標, string Y座標, string 標高, string 線分種別, string 筆界点の状態)
        {
            this.筆界点名称 = 筆界点名称;
            this.X座標 = X座標;
            this.Y座標 = Y座標;
            this.標高 = 標高;
            this.線分種別 = 線分種別;
            this.筆界点の状態 = 筆界点の状態;
        }

        public override string ToString()
        {
            // Shows only the name and coordinates; elevation, line type and state are left out.
            return "筆界点名称=" + 筆界点名称 + ", X,Y=" + X座標 + "," + Y座標;
        }

        public bool Equals(CF2KPolygonPoint other)
        {
            // Coordinates are compared as text, so "1.0" and "1.00" do not match.
            return other != null && this.筆界点名称 == other.筆界点名称 && this.X座標 == other.X座標 && this.Y座標 == other.Y座標 && this.標高 == other.標高 && this.線分種別 == other.線分種別;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is CF2KPolygonPoint)
            {
                return Equals((CF2KPolygonPoint)obj);
            }
            return false;
        }

        public override int GetHashCode()
        {
            int hashCode = 0;
            // 筆界点名称
            hashCode = 筆界点名称 == null ? 0 : 筆界点名称.GetHashCode();
            // Each step multiplies the running value by 33, written as (h << 5) + h, and XORs in
            // the next field. It covers the same five fields as Equals, so equal points hash
            // alike; for example, 2 becomes 66 before the XOR.
            hashCode = ((hashCode << 5) + hashCode) ^ (X座標.GetHashCode());
            hashCode = ((hashCode << 5) + hashCode) ^ (Y座標.GetHashCode());
            hashCode = ((hashCode << 5) + hashCode) ^ (標高.GetHashCode());
            hashCode = ((hashCode << 5) + hashCode) ^ (this.線分種別.GetHashCode());
            return hashCode;
        }

        public static bool operator ==(CF2KPolygonPoint value1, CF2KPolygonPoint value2)
        {
            return System.Collections.Generic.EqualityComparer<CF2KPolygonPoint>.Default.Equals(value1, value2);
        }

        public static bool operator !=(CF2KPolygonPoint value1, CF2KPolygonPoint value2)
        {
            return !(value1 == value2);
        }
    }
}

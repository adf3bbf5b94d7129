/*
 * Represents a segment between two polygon points and treats it as undirected: two lines match
 * when their end-point names match in either order. The class also serves as its own
 * IEqualityComparer, so an instance can be passed to hashing collections or Distinct.
 */
using System;
using System.Collections.Generic;

namespace FormatChecker
{
    class CF2KPolygonLine : IEquatable<CF2KPolygonLine>, IEqualityComparer<CF2KPolygonLine>
    {
        public CF2KPolygonPoint 始点 { get; protected set; }
        public CF2KPolygonPoint 終点 { get; protected set; }
        public string 線分種別 { get; protected set; }

        public CF2KPolygonLine(CF2KPolygonPoint 始点, CF2KPolygonPoint 終点, string 線分種別)
        {
            this.始点 = 始点;
            this.終点 = 終点;
            this.線分種別 = 線分種別;
        }

        public bool Equals(CF2KPolygonLine other)
        {
            // Coordinates and 線分種別 are ignored, so A→B equals B→A.
            return other != null && ((this.始点.筆界点名称 == other.始点.筆界点名称 && this.終点.筆界点名称 == other.終点.筆界点名称) || (this.始点.筆界点名称 == other.終点.筆界点名称 && this.終点.筆界点名称 == other.始点.筆界点名称));
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is CF2KPolygonLine)
            {
                return Equals((CF2KPolygonLine)obj);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Addition does not depend on order, so A→B and B→A get the same hash, as Equals
            // requires.
            return 始点.筆界点名称.GetHashCode() + 終点.筆界点名称.GetHashCode();
        }

        public bool Equals(CF2KPolygonLine x, CF2KPolygonLine y)
        {
            // Delegates to x's own Equals, so x must not be null.
            return x.Equals(y);
        }

        public int GetHashCode(CF2KPolygonLine obj)
        {
            return obj.GetHashCode();
        }

        public static bool operator ==(CF2KPolygonLine value1, CF2KPolygonLine value2)
        {
            return System.Collections.Generic.EqualityComparer<CF2KPolygonLine>.Default.Equals(value1, value2);
        }

        public static bool operator !=(CF2KPolygonLine value1, CF2KPolygonLine value2)
        {
            return !(value1 == value2);
        }
    }
}

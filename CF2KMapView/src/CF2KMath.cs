/*
 * Plane geometry helpers for CF2KPoints shapes: distance, point-in-polygon, polygon overlap and
 * the foot of a perpendicular. Polygons are read part by part through GetPartsXYs, and each part
 * is treated as a closed ring whose last vertex links back to the first.
 * IsIntersectPolygonByPolygon tests every edge pair with XY.IsIntersectLine first. It then falls
 * back to IsXYInPolygon on one vertex of each shape to catch full containment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FormatChecker
{
    /// <summary>
    /// 図形の幾何計算（距離、内外判定、交差判定、垂線）
    /// </summary>
    internal static class CF2KMath
    {
        /// <summary>
        /// 2点間の距離
        /// </summary>
        public static double CalcDistance(double x1, double y1, double x2, double y2)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// 点が多角形の内側にあるか。各パートを閉じた輪とみなし、奇数個の輪に含まれれば内側
        /// （穴のパートは外側になる）。輪の辺上の点は内側とする。
        /// </summary>
        public static bool IsXYInPolygon(XY point, CF2KPoints polygon)
        {
            bool inside = false;
            foreach (var ring in polygon.GetPartsXYs())
            {
                int count = ring.Count;
                // j trails i by one and starts at the last index, so the first edge checked is the
                // closing edge from the last vertex back to the first; an empty ring yields no
                // edges.
                for (int i = 0, j = count - 1; i < count; j = i++)
                {
                    XY a = ring[j];
                    XY b = ring[i];
                    // A boundary point returns true at once, before later rings can toggle the
                    // parity, so a point on a hole's edge counts as inside.
                    if (IsOnSegment(a, b, point))
                    {
                        return true;
                    }
                    // 点から右へ伸ばした半直線と辺の交差を数える
                    if ((a.Y > point.Y) != (b.Y > point.Y) &&
                        point.X < (b.X - a.X) * (point.Y - a.Y) / (b.Y - a.Y) + a.X)
                    {
                        // The Y test skips horizontal edges, so the division never sees b.Y ==
                        // a.Y; each crossing flips parity, e.g. two crossings leave the point
                        // outside.
                        inside = !inside;
                    }
                }
            }
            return inside;
        }

        /// <summary>
        /// 2つの多角形の輪郭が接するか重なるか（辺が交差する、または一方が他方を含む）
        /// </summary>
        public static bool IsIntersectPolygonByPolygon(CF2KPoints polygon1, CF2KPoints polygon2)
        {
            // Both edge lists are materialised once, because edges2 is scanned again for every
            // edge of polygon1.
            var edges1 = Edges(polygon1).ToArray();
            var edges2 = Edges(polygon2).ToArray();
            foreach (var e1 in edges1)
            {
                foreach (var e2 in edges2)
                {
                    if (XY.IsIntersectLine(e1.Item1, e1.Item2, e2.Item1, e2.Item2))
                    {
                        return true;
                    }
                }
            }
            // 辺が交わらなければ、一方が他方の内側にあるときだけ重なる
            return (polygon1.Count > 0 && IsXYInPolygon(polygon1[0], polygon2)) ||
                   (polygon2.Count > 0 && IsXYInPolygon(polygon2[0], polygon1));
        }

        /// <summary>
        /// 点 (px, py) から線分 (x1, y1)-(x2, y2) を含む直線へ下ろした垂線の足と長さを求める。
        /// </summary>
        /// <param name="dX">垂線の足X</param>
        /// <param name="dY">垂線の足Y</param>
        /// <param name="dDist">点から垂線の足までの距離</param>
        /// <returns>垂線の足が線分上にあれば 1、線分の外なら 0</returns>
        public static int CalcPerpendicularXY(double x1, double y1, double x2, double y2, double px, double py,
            out double dX, out double dY, out double dDist)
        {
            double vx = x2 - x1;
            double vy = y2 - y1;
            double len2 = vx * vx + vy * vy;
            // 長さ0の線分は始点を足とする
            double t = len2 == 0 ? 0 : ((px - x1) * vx + (py - y1) * vy) / len2;
            // t is the projection parameter along the segment: e.g. segment (0,0)-(2,0) with point
            // (1,1) gives t = 0.5, foot (1,0), distance 1, return 1; point (3,1) gives t = 1.5,
            // foot (3,0), return 0.
            dX = x1 + t * vx;
            dY = y1 + t * vy;
            dDist = CalcDistance(px, py, dX, dY);
            return (0 <= t && t <= 1) ? 1 : 0;
        }

        private static bool IsOnSegment(XY a, XY b, XY p)
        {
            double cross = (b.X - a.X) * (p.Y - a.Y) - (b.Y - a.Y) * (p.X - a.X);
            // An exact zero cross product means the point is collinear, and the bounding-box test
            // then limits it to between the endpoints; there is no tolerance, so floating-point
            // error can miss points lying on an edge.
            return cross == 0 &&
                Math.Min(a.X, b.X) <= p.X && p.X <= Math.Max(a.X, b.X) &&
                Math.Min(a.Y, b.Y) <= p.Y && p.Y <= Math.Max(a.Y, b.Y);
        }

        /// <summary>
        /// 各パートを閉じた輪とした辺の列
        /// </summary>
        private static IEnumerable<Tuple<XY, XY>> Edges(CF2KPoints polygon)
        {
            foreach (var ring in polygon.GetPartsXYs())
            {
                for (int i = 0; i < ring.Count; i++)
                {
                    // The modulo wraps the last vertex to index 0 to close each ring; a one-vertex
                    // ring yields a single edge from the point to itself.
                    yield return Tuple.Create(ring[i], ring[(i + 1) % ring.Count]);
                }
            }
        }
    }
}

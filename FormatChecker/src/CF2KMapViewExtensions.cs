/*
 * Reads geometry and values out of the map view: it flattens the view's overlays into datasets,
 * turns the visible area or a set of items' bounds into a Rect2D, lists an item property's values
 * as strings, and finds the point halfway along a polyline. The methods share no state and can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FormatChecker
{
    /// <summary>
    /// CF2KMapViewの拡張メソッドを表すクラス
    /// </summary>
    internal static class CF2KMapViewExtensions
    {
        /// <summary>
        /// すべてのDatasetを返します。
        /// </summary>
        /// <param name="mapView">地図ビュー</param>
        /// <returns>すべてのDataset</returns>
        public static IEnumerable<CF2KDataset> GetDatasetAll(this CF2KMapView mapView)
        {
            // Both Cast calls are deferred, so an InvalidCastException for a document that is not
            // an Overlay, or an element that is not a CF2KDataset, only appears when the result is
            // enumerated.
            return mapView.Documents.Cast<Overlay>().SelectMany(overlay => overlay.MapDocument.Cast<CF2KDataset>());
        }


        /// <summary>
        /// 表示領域の範囲を取得する
        /// </summary>
        /// <param name="mapView">地図ビュー</param>
        /// <returns>表示領域の範囲</returns>
        public static Rect2D GetScope(this CF2KMapView mapView)
        {
            double left, top, width, height;
            mapView.GetScope(out left, out top, out width, out height);
            return new Rect2D(left, top, width, height);
        }


        /// <summary>
        /// アイテムの集合の範囲を取得する
        /// </summary>
        /// <param name="items">アイテムの集合</param>
        /// <returns>アイテムの集合の範囲</returns>
        public static Rect2D GetExtent(this IEnumerable<CF2KItem> items)
        {
            // The bounds start inverted so the first item replaces every side. With no items the
            // result keeps MaxValue for left and top and MinValue for right and bottom. The last
            // two Rect2D arguments here are the maximum X and Y, not a width and height.
            double left = double.MaxValue, top = double.MaxValue, right = double.MinValue, bottom = double.MinValue;
            foreach (var item in items)
            {
                left = left > item.MinX ? item.MinX : left;
                top = top > item.MinY ? item.MinY : top;
                right = right < item.MaxX ? item.MaxX : right;
                bottom = bottom < item.MaxY ? item.MaxY : bottom;
            }

            return new Rect2D(left, top, right, bottom);
        }


        /// <summary>
        /// アイテムプロパティの値を取得する
        /// </summary>
        /// <param name="itemProperty">アイテムプロパティ</param>
        /// <returns>アイテムプロパティの値</returns>
        public static IEnumerable<string> GetValues(this ItemProperty itemProperty)
        {

            // Lazily yields one string per property name, in the order GetPropertyNames returns
            // them; a null value becomes an empty string so every name still gets an entry.
            foreach (var name in itemProperty.GetPropertyNames())
            {
                var value = itemProperty[name];
                yield return value == null ? "" : value.ToString();
            }
        }


        /// <summary>
        /// 合計折線長の半分の位置にある座標をアイテムの中心座標として取得する
        /// </summary>
        /// <param name="points">構成点</param>
        /// <returns>中心座標</returns>
        public static XY GetCenter(this CF2KPoints points)
        {
            double x = 0, y = 0;             //図形の中心座標格納変数
            double sum_line = 0;            //合計折線長 

            //合計折線長の算出 
            for (int i = 0; i < points.Count - 1; i++)
            {
                //ポリゴンを構成する点座標を繰り返すFor文 
                double dx = points[i + 1].X - points[i].X;       //ポリゴンを構成する2点のＸ距離 
                double dy = points[i + 1].Y - points[i].Y;       //ポリゴンを構成する2点のＹ距離 
                sum_line = sum_line + Math.Sqrt(dx * dx + dy * dy);      //三平方の定理に依る距離算出 
            }


            // Example: points (0,0),(4,0),(4,3) give a total of 7 and a half of 3.5. The first
            // segment reaches 4, which passes 3.5, so the result is (3.5,0). With fewer than two
            // points neither loop runs and (0,0) is returned.
            double hanbun_line = sum_line / 2;

            //合計折線長の半分を越えた所にある座標を算出 
            sum_line = 0;
            for (int i = 0; i < points.Count - 1; i++)
            {
                double dx = points[i + 1].X - points[i].X;
                double dy = points[i + 1].Y - points[i].Y;
                double h = Math.Sqrt(dx * dx + dy * dy);
                sum_line = sum_line + h;
                // Once the running length passes the half by more than 1e-6, the leftover distance
                // is stepped along this segment's unit direction. When it lands within 1e-6 of the
                // half, the segment's end point is used as it stands.
                if (sum_line - hanbun_line > 0.000001)
                {
                    //初めて超えた所が解った場合の処理
                    double cos = dx / h; //余弦 
                    double sin = dy / h; //正弦 
                    x = (cos * (hanbun_line - (sum_line - h))) + points[i].X; //余弦×距離＋ｘ座標 
                    y = (sin * (hanbun_line - (sum_line - h))) + points[i].Y; //正弦×距離＋ｙ座標 
                    break;
                }
                else if (Math.Abs(sum_line - hanbun_line) <= 0.000001)
                {
                    x = points[i + 1].X;
                    y = points[i + 1].Y;
                    break;
                }

            }


            return new XY(x, y);
        }

    }
}

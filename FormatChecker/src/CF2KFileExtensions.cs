using System;
using System.Collections.Generic;
using System.Linq;

namespace FormatChecker
{
    /// <summary>
    /// CF2Kファイルの要素に対する拡張メソッドを表すクラス
    /// </summary>
    static class CF2KFileExtensions
    {
        /// <summary>
        /// CF2KLvilリストに要素が含まれているかを判定
        /// </summary>
        /// <param name="lvils">CF2KLvilリスト</param>
        /// <param name="大字コード">地番区域コード</param>
        /// <returns>含まれている場合は<c>true</c></returns>
        public static bool Contains(this IEnumerable<CF2KLvil> lvils, string 大字コード)
        {
            // District codes match case-insensitively, so "a01" and "A01" count as the same
            // district. A null code on any element throws.
            return lvils.Any(lvil => lvil.大字コード.Equals(大字コード, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// CF2KLvilリストから大字コードが一致する要素を抽出
        /// </summary>
        /// <param name="lvils">CF2KLvilリスト</param>
        /// <param name="大字コード">地番区域コード</param>
        /// <returns>一致する要素</returns>
        public static IEnumerable<CF2KLvil> Where(this IEnumerable<CF2KLvil> lvils, string 大字コード)
        {
            // This overload is picked over LINQ Where only when a string is passed. The result is
            // lazy and re-runs the filter on each enumeration.
            return lvils.Where
            (
                lvil => lvil.大字コード.Equals(大字コード, StringComparison.OrdinalIgnoreCase)
            );
        }


        /// <summary>
        /// CF2KSvilリストに要素が含まれているかを判定
        /// </summary>
        /// <param name="svils">CF2KSvilリスト</param>
        /// <param name="大字コード">地番区域コード</param>
        /// <param name="小字コード">小地番区域コード</param>
        /// <returns>含まれている場合は<c>true</c></returns>
        public static bool Contains(this IEnumerable<CF2KSvil> svils, string 大字コード, string 小字コード)
        {
            // Both codes must match; a sub-district code is only unique within its district.
            return svils.Any
            (
                svil =>
                    svil.大字コード.Equals(大字コード, StringComparison.OrdinalIgnoreCase) &&
                    svil.小字コード.Equals(小字コード, StringComparison.OrdinalIgnoreCase)
            );
        }

        /// <summary>
        /// CF2KSvilリストから大字コードと小字コードが一致する要素を抽出
        /// </summary>
        /// <param name="svils">CF2KSvilリスト</param>
        /// <param name="大字コード">地番区域コード</param>
        /// <param name="小字コード">小地番区域コード</param>
        /// <returns>一致する要素</returns>
        public static IEnumerable<CF2KSvil> Where(this IEnumerable<CF2KSvil> svils, string 大字コード, string 小字コード)
        {
            return svils.Where
            (
                svil =>
                    svil.大字コード.Equals(大字コード, StringComparison.OrdinalIgnoreCase) &&
                    svil.小字コード.Equals(小字コード, StringComparison.OrdinalIgnoreCase)
            );
        }

        /// <summary>
        /// XXX.XXXXXの座標文字をXXX,XXX.XXXXXの形式に変換する。
        /// </summary>
        /// <param name="coordinate">座標文字</param>
        /// <returns>XXX,XXX.XXXXX</returns>
        public static string ToDisplayString(this string coordinate)
        {
            // Only a value with exactly one dot is reformatted; "123" or "1.2.3" come back
            // unchanged, as does an integer part outside Int32 range.
            string[] coordinates = coordinate.Split('.');
            if (coordinates.Length != 2)
                return coordinate;
            int i;
            if (!Int32.TryParse(coordinates[0], out i))
                return coordinate;
            // N0 uses the current culture's group separator, so "123456.78901" becomes
            // "123,456.78901". The fraction keeps its digits as written, and "-0.5" keeps its sign
            // although -0 parses to 0.
            return (i == 0 && coordinates[0].StartsWith("-") ? "-" : "") + i.ToString("N0") + "." + coordinates[1];

        }
    }
}

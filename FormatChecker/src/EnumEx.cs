/*
 * Maps enum constants to display text and codes through reflection. TryParse accepts only declared
 * constants, and the string-based ToJSON and ToDisplayString parse first so that GetOfficialName
 * only sees valid values. They then fall back to the constant's own name when no
 * OfficialNameAttribute is set, and widen the text to full-width characters. GetEpsgCode reads the
 * EpsgCodeAttribute on a constant the same way. Both attributes sit on enum fields, at most one of
 * each per field.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using Microsoft.VisualBasic;

namespace FormatChecker
{
    /// <summary>
    /// 列挙型の拡張メソッドを表すクラス
    /// </summary>
    static class EnumEx
    {
        /// <summary>
        /// 列挙型定数から文字列に対する条件付き変換
        /// </summary>
        /// <typeparam name="TEnum">列挙型であること。</typeparam>
        /// <param name="value">列挙型の値。</param>
        /// <param name="result">変換結果を受ける参照。</param>
        /// <returns><c>true</c>は変換されたとき。そうでない場合は<c>false</c> 。</returns>
        public static bool TryParse<TEnum>(string value, out TEnum result) where TEnum : struct
        {
            // Enum.TryParse also accepts numeric strings, so "99" parses even when no constant has
            // that value, and IsDefined then rejects it. Name matching here is case-sensitive.
            return Enum.TryParse(value, out result) && (Enum.IsDefined(typeof(TEnum), result));
        }

        /// <summary>
        /// 正式名称を返します。設定が無い場合は空文字を返します。
        /// </summary>
        /// <typeparam name="TEnum">列挙型</typeparam>
        /// <param name="value">列挙型の指定された値</param>
        /// <returns>列挙型の正式名称</returns>
        public static string GetOfficialName<TEnum>(TEnum value) where TEnum : struct
        {
            var type = typeof(TEnum);
            string name = Enum.GetName(type, value);
            // The value must be a declared constant, since its name is looked up as a field.
            // AllowMultiple = false allows at most one attribute, so index 0 is the only one.
            var attributes = (OfficialNameAttribute[])type.GetField(name).GetCustomAttributes(typeof(OfficialNameAttribute), false);
            return attributes.Any() ? attributes[0].OfficialName : String.Empty;
        }
        /// <summary>
        /// 正式名称または定数の名前を返します。
        /// 定数に対してnullを与えられた場合は空の文字列"\"\""を、
        /// 変換できない場合は"null"を返します。
        /// </summary>
        /// <typeparam name="TEnum">列挙型</typeparam>
        /// <param name="value">列挙型の指定された値</param>
        /// <returns>列挙型のJSON文字列</returns>
        public static string ToJSON<TEnum>(string value) where TEnum : struct
        {
            // Empty input gives a quoted empty string and unparseable input the bare literal null,
            // so both serve as a JSON value. Example: a constant named ABC without an official
            // name gives "ＡＢＣ".
            if (string.IsNullOrEmpty(value)) { return "\"\""; }
            TEnum enumValue;
            if (!TryParse(value, out enumValue)) { return "null"; }
            string name = enumValue.ToString();
            string officialName = GetOfficialName(enumValue);
            return "\"" + Strings.StrConv(string.IsNullOrEmpty(officialName) ? name : officialName, VbStrConv.Wide, 0) + "\"";
        }

        /// <summary>
        /// 正式名称または定数の名前を返します。
        /// 定数に対してnullを与えられた場合はString.Emptyを、
        /// 変換できない場合はString.Emptyを返します。
        /// </summary>
        /// <typeparam name="TEnum">列挙型</typeparam>
        /// <param name="value">列挙型の指定された値</param>
        /// <returns>列挙型の日本語文字列</returns>
        public static string ToDisplayString<TEnum>(string value) where TEnum : struct
        {
            // Unlike ToJSON, empty and unparseable input both give an empty string, and the text
            // is not quoted.
            if (string.IsNullOrEmpty(value)) { return string.Empty; }
            TEnum enumValue;
            if (!TryParse(value, out enumValue)) { return string.Empty; }
            string name = enumValue.ToString();
            string officialName = GetOfficialName(enumValue);
            return Strings.StrConv(string.IsNullOrEmpty(officialName) ? name : officialName, VbStrConv.Wide, 0) ?? "";
        }

        /// <summary>
        /// EPSGコードを取得します。設定がない場合は0を返します。
        /// </summary>
        /// <typeparam name="TEnum">列挙型</typeparam>
        /// <param name="value">列挙型の指定された値</param>
        /// <returns>EPSGコード</returns>
        public static int GetEpsgCode<TEnum>(TEnum value) where TEnum : struct
        {
            Type type = typeof(TEnum);
            var name = Enum.GetName(type, value);
            var attributes = (EpsgCodeAttribute[])type.GetField(name).GetCustomAttributes(typeof(EpsgCodeAttribute), false);
            // The code is stored as a string, so it must be numeric for Convert.ToInt32; a
            // constant without the attribute gives 0.
            return attributes.Any() ? Convert.ToInt32(attributes[0].EpsgCode) : 0;
        }


    }
    /// <summary>
    /// EPSGコードを格納する属性クラスを表します。
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    sealed class EpsgCodeAttribute : Attribute
    {
        /// <summary>
        /// EPSGコードを取得します。
        /// </summary>
        public string EpsgCode { get; private set; }

        /// <summary>
        /// EPSGコードを格納する属性を初期化します。
        /// </summary>
        /// <param name="epsgCode">EPSGコード</param>
        public EpsgCodeAttribute(string epsgCode)
        {
            this.EpsgCode = epsgCode;
        }
    }
    /// <summary>
    /// 正式名称を格納する属性クラスを表します。
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    sealed class OfficialNameAttribute : Attribute
    {
        /// <summary>
        /// 正式名称を取得します。
        /// </summary>
        public string OfficialName { get; private set; }

        /// <summary>
        /// 正式名称を格納する属性を初期化します。
        /// </summary>
        /// <param name="officialName">正式名称</param>
        public OfficialNameAttribute(string officialName)
        {
            this.OfficialName = officialName;
        }
    }
}

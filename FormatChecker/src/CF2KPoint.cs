/*
 * Wraps one row of boundary-point fields as a string array and exposes each column by fixed
 * position: 0 for the point name through 10, plus 11 for 街区境界調査データ files. A point's identity is
 * its name alone.
 */
using System;
using System.Linq;

namespace FormatChecker
{
    class CF2KPoint : IEquatable<CF2KPoint>
    {
        /// <summary>
        /// This is the length of the array that Empty builds. Each read of Empty creates a new
        /// instance whose fields are all empty strings.
        /// </summary>
        public static int FieldCount { get; set; } = 11;

        protected string[] _Values;

        public static CF2KPoint Empty => new CF2KPoint(Enumerable.Repeat(String.Empty, FieldCount).ToArray());

        public string 筆界点名称 => _Values[0];

        public string X座標 => _Values[1];

        public string Y座標 => _Values[2];

        public string 標高 => _Values[3];

        public string 筆界点の区分 => _Values[4];

        public string 標識区分 => _Values[5];

        public string 材質区分 => _Values[6];

        public string 測量年月 => _Values[7];

        public string 測定方式 => _Values[8];

        public string 数値取得方法 => _Values[9];

        public string 図根点等の兼用 => _Values[10];

        public string 筆界点の状態
        {
            get
            {
                // The twelfth column is read only for 街区境界調査データ files. For other file types this
                // returns "" without touching the array, so their rows may hold eleven fields.
                if (CF2KFile.FormatType != ファイル種類.街区境界調査データ)
                {
                    return string.Empty;
                }

                return _Values[11];
            }
        }

        public CF2KPoint(string[] values)
        {
            // The array is kept by reference, so later changes to it show through the properties.
            _Values = values;
        }

        public override string ToString()
        {
            return "筆界点名称=" + 筆界点名称 + ", X,Y=" + X座標 + "," + Y座標;
        }

        public bool Equals(CF2KPoint other)
        {
            // Points with the same name are equal even if their coordinates differ. GetHashCode
            // also uses the name alone so that the two stay consistent.
            return other != null && this.筆界点名称 == other.筆界点名称;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is CF2KPoint)
            {
                return Equals((CF2KPoint)obj);
            }
            return false;
        }

        public override int GetHashCode()
        {
            if (this.筆界点名称 != null)
            {
                return 筆界点名称.GetHashCode();
            }
            else
            {
                return 0;
            }
        }

        public static bool operator ==(CF2KPoint value1, CF2KPoint value2)
        {
            return System.Collections.Generic.EqualityComparer<CF2KPoint>.Default.Equals(value1, value2);
        }

        public static bool operator !=(CF2KPoint value1, CF2KPoint value2)
        {
            return !(value1 == value2);
        }
    }
}

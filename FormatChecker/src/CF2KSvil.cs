/*
 * Pairs a 小字 code and name with the 大字 code it belongs under. The triple gets value equality and
 * hashing, and the 小字 code and name are formatted for display.
 */
using System;

namespace FormatChecker
{
    class CF2KSvil : IEquatable<CF2KSvil>
    {
        public string 大字コード { get; private set; }
        public string 小字コード { get; private set; }
        public string 小字名 { get; private set; }

        public string DisplayValue
        {
            get
            {
                // Only 小字コード is shown here. An empty or null code gives the bare name; otherwise
                // "3" with name N yields "[    3] N", right-aligned in five characters.
                if (String.IsNullOrEmpty(小字コード))
                {
                    return 小字名;
                }
                else
                {
                    return String.Format("[{0,5}]", 小字コード) + " " + 小字名;
                }
            }
        }

        public CF2KSvil(string 大字コード, string 小字コード, string 小字名称)
        {
            this.大字コード = 大字コード;
            this.小字コード = 小字コード;
            this.小字名 = 小字名称;
        }

        public bool Equals(CF2KSvil other)
        {
            // 大字コード takes part, so the same 小字 code and name under two different 大字 are distinct
            // entries.
            return other != null &&
                this.大字コード == other.大字コード &&
                this.小字コード == other.小字コード &&
                this.小字名 == other.小字名;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is CF2KSvil)
            {
                return Equals((CF2KSvil)obj);
            }
            return false;
        }

        public override int GetHashCode()
        {
            int hashCode = 0;
            // 大字コード
            hashCode = 大字コード == null ? 0 : 大字コード.GetHashCode();
            // Combines the three fields with h*33 XOR next, nulls counting as 0, in the same order
            // as Equals.
            hashCode = ((hashCode << 5) + hashCode) ^ (小字コード == null ? 0 : 小字コード.GetHashCode());
            hashCode = ((hashCode << 5) + hashCode) ^ (小字名 == null ? 0 : 小字名.GetHashCode());
            return hashCode;
        }

        public static bool operator ==(CF2KSvil value1, CF2KSvil value2)
        {
            return System.Collections.Generic.EqualityComparer<CF2KSvil>.Default.Equals(value1, value2);
        }

        public static bool operator !=(CF2KSvil value1, CF2KSvil value2)
        {
            return !(value1 == value2);
        }
    }
}

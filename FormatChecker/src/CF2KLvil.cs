/*
 * Pairs a 大字 code with its name, compares both for equality and hashing, and formats them for
 * display with the code as a bracketed prefix.
 */
using System;

namespace FormatChecker
{
    class CF2KLvil : IEquatable<CF2KLvil>
    {
        public string 大字コード { get; private set; }
        public string 大字名 { get; private set; }

        public string DisplayCode
        {
            get { return 大字コード; }
        }

        public string DisplayValue
        {
            get
            {
                // With no code, only the name is shown. Otherwise the code is right-aligned in
                // five characters: "12" with name N gives "[   12] N", and longer codes are not
                // cut.
                if (String.IsNullOrEmpty(大字コード))
                {
                    return 大字名;
                }
                else
                {
                    return String.Format("[{0,5}]", 大字コード) + " " + 大字名;
                }
            }
        }

        public CF2KLvil(string 大字コード, string 大字名称)
        {
            this.大字コード = 大字コード;
            this.大字名 = 大字名称;
        }

        public bool Equals(CF2KLvil other)
        {
            // Both code and name must match, so the same code with a differently spelled name is a
            // different entry.
            return other != null && this.大字コード == other.大字コード && this.大字名 == other.大字名;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is CF2KLvil)
            {
                return Equals((CF2KLvil)obj);
            }
            return false;
        }

        public override int GetHashCode()
        {
            int hashCode = 0;
            // 大字コード
            hashCode = 大字コード == null ? 0 : 大字コード.GetHashCode();
            // Uses the same h*33 XOR combine as the other key classes, with null fields hashing as
            // 0.
            hashCode = ((hashCode << 5) + hashCode) ^ (大字名 == null ? 0 : 大字名.GetHashCode());
            return hashCode;
        }

        public static bool operator ==(CF2KLvil value1, CF2KLvil value2)
        {
            return System.Collections.Generic.EqualityComparer<CF2KLvil>.Default.Equals(value1, value2);
        }

        public static bool operator !=(CF2KLvil value1, CF2KLvil value2)
        {
            return !(value1 == value2);
        }
    }
}

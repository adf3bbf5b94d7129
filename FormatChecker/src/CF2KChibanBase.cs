/*
 * Holds a parcel key of three strings (大字コード, 小字コード, 地番) and gives it value semantics. Equality
 * and hashing use all three fields, and the ordering compares them in that same order with
 * LogicalStringComparer. Derived classes fill the fields through the protected constructor or
 * setters. Since Equals(object) accepts any CF2KChibanBase, keys from different derived types are
 * equal when their three codes match.
 */
using System;

namespace FormatChecker
{
    abstract class CF2KChibanBase : IEquatable<CF2KChibanBase>, IComparable<CF2KChibanBase>
    {
        public string 大字コード { get; protected set; }
        public string 小字コード { get; protected set; }
        public string 地番 { get; protected set; }

        protected CF2KChibanBase(string 大字コード, string 小字コード, string 地番)
        {
            this.大字コード = 大字コード;
            this.小字コード = 小字コード;
            this.地番 = 地番;
        }

        public bool Equals(CF2KChibanBase other)
        {
            return other != null &&
                this.大字コード == other.大字コード &&
                this.小字コード == other.小字コード &&
                this.地番 == other.地番;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is CF2KChibanBase)
            {
                return Equals((CF2KChibanBase)obj);
            }
            return false;
        }

        public override int GetHashCode()
        {
            int hashCode = 0;
            // 地番空間コード
            hashCode = 大字コード == null ? 0 : 大字コード.GetHashCode();
            // Each step multiplies the running value by 33, written as (h << 5) + h, then XORs in
            // the next field's hash, with null counting as 0. For example, 1 becomes 33 before the
            // XOR, and swapped codes usually hash differently.
            hashCode = ((hashCode << 5) + hashCode) ^ (小字コード == null ? 0 : 小字コード.GetHashCode());
            hashCode = ((hashCode << 5) + hashCode) ^ (地番 == null ? 0 : 地番.GetHashCode());
            return hashCode;
        }

        public int CompareTo(CF2KChibanBase other)
        {
            var comparer = new LogicalStringComparer();

            // 地番空間コード
            var ret = 0;
            // The fields are compared in priority order and the first nonzero result is returned
            // at once. The result is 0 only when all three fields tie.
            ret = comparer.Compare(this.大字コード, other.大字コード);
            if (ret != 0)
            {
                return ret;
            }
            ret = comparer.Compare(this.小字コード, other.小字コード);
            if (ret != 0)
            {
                return ret;
            }
            ret = comparer.Compare(this.地番, other.地番);
            if (ret != 0)
            {
                return ret;
            }

            return 0;
        }

        public static bool operator ==(CF2KChibanBase value1, CF2KChibanBase value2)
        {
            // EqualityComparer<T>.Default checks null on both sides before it calls Equals. So two
            // nulls are equal, and the other != null test inside Equals does not loop back here.
            return System.Collections.Generic.EqualityComparer<CF2KChibanBase>.Default.Equals(value1, value2);
        }

        public static bool operator !=(CF2KChibanBase value1, CF2KChibanBase value2)
        {
            return !(value1 == value2);
        }
    }
}

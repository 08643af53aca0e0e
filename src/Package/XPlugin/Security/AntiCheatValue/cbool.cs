/*
 * Holds a bool as its value XORed with a fresh random key, plus a checksum of that pair. Every
 * write, including the implicit conversion from bool, builds a new instance with a new key; every
 * read recomputes the checksum first. Comparisons, equality and hashing all go through the decoded
 * Value, so they trigger the same check.
 */
using System;

namespace XPlugin.Security.AntiCheatValue
{
    // 加密保存的 bool：内存中只有与随机密钥异或后的值和校验码，读出时校验
    public struct cbool : IComparable<cbool>, IEquatable<cbool>
    {
        private int key;
        private int enc;
        private int check;

        public cbool(bool value)
        {
            key = AntiCheat.NewKey();
            enc = (value ? 1 : 0) ^ key;
            check = AntiCheat.Check(enc, key);
        }

        public bool Value
        {
            get
            {
                // On a mismatch the cheat is reported and the struct is reset to false, so this
                // read returns false.
                if (AntiCheat.Check(enc, key) != check)
                {
                    AntiCheat.ReportCheat();
                    this = new cbool(default(bool));
                }
                int bits = enc ^ key;
                // Any non-zero decoded bits count as true.
                return bits != 0;
            }
            set
            {
                this = new cbool(value);
            }
        }

        public static cbool Encode(bool value)
        {
            return new cbool(value);
        }

        public static implicit operator cbool(bool value)
        {
            return new cbool(value);
        }

        public static implicit operator bool(cbool value)
        {
            return value.Value;
        }

        public int CompareTo(cbool other)
        {
            return Value.CompareTo(other.Value);
        }

        public bool Equals(cbool other)
        {
            return Value.Equals(other.Value);
        }

        public override bool Equals(object obj)
        {
            if (obj is cbool)
                return Equals((cbool)obj);
            return obj is bool && Value.Equals((bool)obj);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}

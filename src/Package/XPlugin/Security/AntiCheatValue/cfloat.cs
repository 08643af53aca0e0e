/*
 * Stores a float as its raw 32-bit pattern XORed with a fresh random key, plus a checksum of the
 * encoded bits and key. Writes re-encode with a new key, and reads verify the checksum before
 * decoding, so the plain float is not held in the fields. Comparison, equality, hashing and
 * formatting all read Value and so repeat that check.
 */
using System;

namespace XPlugin.Security.AntiCheatValue
{
    // 加密保存的 float：内存中只有与随机密钥异或后的值和校验码，读出时校验
    public struct cfloat : IComparable<cfloat>, IEquatable<cfloat>
    {
        private int key;
        private int enc;
        private int check;

        public cfloat(float value)
        {
            key = AntiCheat.NewKey();
            // The raw bits, not a rounded number, are encoded, so NaN and -0 come back unchanged.
            enc = BitConverter.SingleToInt32Bits(value) ^ key;
            check = AntiCheat.Check(enc, key);
        }

        public float Value
        {
            get
            {
                if (AntiCheat.Check(enc, key) != check)
                {
                    AntiCheat.ReportCheat();
                    // After reporting, the struct is reset to 0, which this read then returns.
                    this = new cfloat(default(float));
                }
                int bits = enc ^ key;
                return BitConverter.Int32BitsToSingle(bits);
            }
            set
            {
                this = new cfloat(value);
            }
        }

        public float ToFloat()
        {
            return Value;
        }

        public static cfloat Encode(float value)
        {
            return new cfloat(value);
        }

        public static implicit operator cfloat(float value)
        {
            return new cfloat(value);
        }

        public static implicit operator float(cfloat value)
        {
            return value.Value;
        }

        public int CompareTo(cfloat other)
        {
            return Value.CompareTo(other.Value);
        }

        public bool Equals(cfloat other)
        {
            // float.Equals treats two NaN values as equal, unlike ==.
            return Value.Equals(other.Value);
        }

        public override bool Equals(object obj)
        {
            if (obj is cfloat)
                return Equals((cfloat)obj);
            return obj is float && Value.Equals((float)obj);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public string ToString(string format)
        {
            return Value.ToString(format);
        }
    }
}

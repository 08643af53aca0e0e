using System;

namespace XPlugin.Security.AntiCheatValue
{
    // 加密保存的 long：内存中只有与随机密钥异或后的值和校验码，读出时校验
    public struct clong : IComparable<clong>, IEquatable<clong>
    {
        private long key;
        private long enc;
        private long check;

        public clong(long value)
        {
            key = AntiCheat.NewLongKey();
            enc = value ^ key;
            check = AntiCheat.Check(enc, key);
        }

        public long Value
        {
            get
            {
                // Assigning this resets only the variable the getter ran on. Copies passed by
                // value keep their old fields.
                if (AntiCheat.Check(enc, key) != check)
                {
                    AntiCheat.ReportCheat();
                    // After a mismatch the value reads as 0 from here on.
                    this = new clong(default(long));
                }
                return enc ^ key;
            }
            set
            {
                // Every set draws a fresh key, so the stored bits change even when the same value
                // is written again.
                this = new clong(value);
            }
        }

        public static clong Encode(long value)
        {
            return new clong(value);
        }

        public static implicit operator clong(long value)
        {
            return new clong(value);
        }

        public static implicit operator long(clong value)
        {
            return value.Value;
        }

        public int CompareTo(clong other)
        {
            return Value.CompareTo(other.Value);
        }

        /// <summary>
        /// Decoded values are compared because each instance has its own random key, so equal
        /// values have different fields.
        /// </summary>
        public bool Equals(clong other)
        {
            return Value.Equals(other.Value);
        }

        public override bool Equals(object obj)
        {
            if (obj is clong)
                return Equals((clong)obj);
            return obj is long && Value.Equals((long)obj);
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

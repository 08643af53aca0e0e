using System;

namespace XPlugin.Security.AntiCheatValue
{
    // 加密保存的 int：内存中只有与随机密钥异或后的值和校验码，读出时校验
    public struct cint : IComparable<cint>, IEquatable<cint>
    {
        private int key;
        private int enc;
        private int check;

        public cint(int value)
        {
            key = AntiCheat.NewKey();
            enc = value ^ key;
            check = AntiCheat.Check(enc, key);
        }

        public int Value
        {
            get
            {
                // Assigning this resets only the variable the getter ran on. Copies passed by
                // value keep their old fields.
                if (AntiCheat.Check(enc, key) != check)
                {
                    AntiCheat.ReportCheat();
                    // After a mismatch the value reads as 0 from here on.
                    this = new cint(default(int));
                }
                return enc ^ key;
            }
            set
            {
                // Every set draws a fresh key, so the stored bits change even when the same value
                // is written again.
                this = new cint(value);
            }
        }

        public static cint Encode(int value)
        {
            return new cint(value);
        }

        public static implicit operator cint(int value)
        {
            return new cint(value);
        }

        public static implicit operator int(cint value)
        {
            return value.Value;
        }

        public int CompareTo(cint other)
        {
            return Value.CompareTo(other.Value);
        }

        /// <summary>
        /// Decoded values are compared because each instance has its own random key, so equal
        /// values have different fields.
        /// </summary>
        public bool Equals(cint other)
        {
            return Value.Equals(other.Value);
        }

        public override bool Equals(object obj)
        {
            if (obj is cint)
                return Equals((cint)obj);
            return obj is int && Value.Equals((int)obj);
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

/*
 * Holds one JSON scalar as a type tag plus a boxed value. Numbers are normalized at construction
 * to long or double, so the As methods handle only those two. Each As method converts between
 * number, bool and string forms and returns 0, false or null when no conversion applies. Numbers
 * compare by value across long and double; other values need the same tag and an equal boxed
 * value.
 */
using System;
using System.Globalization;

namespace XPlugin.Data.Json
{
    // JSON 值：数字、字符串、布尔、null；无参构造为 None（不存在的值）
    public class JValue : JToken
    {
        private readonly JType type;
        private readonly object value;

        public JValue()
        {
            type = JType.None;
        }

        public JValue(object value)
        {
            if (value == null)
            {
                type = JType.Null;
            }
            else if (value is string || value is char)
            {
                type = JType.String;
                // A char is stored as a one-character string.
                this.value = value.ToString();
            }
            else if (value is bool)
            {
                type = JType.Bool;
                this.value = value;
            }
            else if (value is float || value is double || value is decimal)
            {
                type = JType.Number;
                // Floating types become double, so 1.5f is stored as the double 1.5.
                this.value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            else if (value is Enum)
            {
                type = JType.Number;
                // Enums are stored as their underlying number, not their name.
                this.value = Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
            else if (value is IConvertible)
            {
                type = JType.Number;
                // Remaining convertible types such as int or byte become long; a ulong above
                // long.MaxValue makes Convert.ToInt64 throw OverflowException.
                this.value = Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
            else
            {
                // Any other object is stored as its ToString text.
                type = JType.String;
                this.value = value.ToString();
            }
        }

        public override JType Type
        {
            get { return type; }
        }

        public override object GetValue()
        {
            return value;
        }

        public override long AsLong()
        {
            switch (type)
            {
                case JType.Number:
                    if (value is long)
                        return (long)value;
                    // Doubles truncate toward zero: 2.9 gives 2 and -2.9 gives -2.
                    return (long)(double)value;
                case JType.Bool:
                    return (bool)value ? 1 : 0;
                case JType.String:
                    long l;
                    // Tries an integer parse first, then a float parse: "12" gives 12, "3.7" gives
                    // 3 and "abc" gives 0.
                    if (long.TryParse((string)value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
                        return l;
                    double d;
                    if (double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                        return (long)d;
                    return 0;
                default:
                    return 0;
            }
        }

        public override double AsDouble()
        {
            switch (type)
            {
                case JType.Number:
                    if (value is long)
                        return (long)value;
                    return (double)value;
                case JType.Bool:
                    return (bool)value ? 1 : 0;
                case JType.String:
                    double d;
                    if (double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                        return d;
                    return 0;
                default:
                    return 0;
            }
        }

        public override bool AsBool()
        {
            switch (type)
            {
                case JType.Bool:
                    return (bool)value;
                case JType.Number:
                    // Any non-zero number is true, including 0.5.
                    return AsDouble() != 0;
                case JType.String:
                    bool b;
                    // Only text that bool.TryParse reads as true, such as "true" or "True", gives
                    // true; "1" gives false.
                    return bool.TryParse((string)value, out b) && b;
                default:
                    return false;
            }
        }

        public override string AsString()
        {
            switch (type)
            {
                case JType.String:
                    return (string)value;
                case JType.Number:
                    if (value is long)
                        return ((long)value).ToString(CultureInfo.InvariantCulture);
                    // The "R" format keeps enough digits to read the same double back.
                    return ((double)value).ToString("R", CultureInfo.InvariantCulture);
                case JType.Bool:
                    return (bool)value ? "true" : "false";
                default:
                    // None and Null both give null.
                    return null;
            }
        }

        protected override bool IsNumberText()
        {
            double d;
            // True only for string values that parse as a number, such as "1e3"; actual numbers
            // give false.
            return type == JType.String
                && double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }

        public override bool Equals(object obj)
        {
            JValue other = obj as JValue;
            if (other == null)
                return false;
            if (type == JType.Number && other.type == JType.Number)
                return AsDouble() == other.AsDouble();
            return type == other.type && Equals(value, other.value);
        }

        public override int GetHashCode()
        {
            return value == null ? (int)type : value.GetHashCode();
        }
    }
}

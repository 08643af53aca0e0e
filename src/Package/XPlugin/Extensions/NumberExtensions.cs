/*
 * ToInt casts long to int; in an unchecked context the high bits are dropped, so 4294967297
 * becomes 1.
 */
namespace XPlugin.Extensions
{
    public static class NumberExtensions
    {
        public static int ToInt(this long value)
        {
            return (int)value;
        }
    }
}

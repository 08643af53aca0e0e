/*
 * Reads SqliteDataReader columns by name and converts them. GetValue turns DBNull into null and
 * the typed getters pass that through ConvertTo. OptValue finds the column itself, so a missing
 * column yields the default instead of a failed lookup. ConvertTo is the single conversion path,
 * so every getter shares its rules for enums, bools and numbers.
 */
using System;
using Mono.Data.Sqlite;

namespace XPlugin.Data.SQLite
{
    // 按列名读取 SqliteDataReader 的扩展
    public static class SqlReaderExt
    {
        // 列值按声明类型装箱（INT→int, REAL→float, TEXT→string, BOOL→bool, BIGINT→long），NULL 得 null
        public static object GetValue(this SqliteDataReader reader, string name)
        {
            object v = reader.GetValue(reader.GetOrdinal(name));
            return v is DBNull ? null : v;
        }

        public static T GetValue<T>(this SqliteDataReader reader, string name)
        {
            // A NULL column gives default(T), for example 0 for int.
            return ConvertTo<T>(reader.GetValue(name));
        }

        public static T? GetNullable<T>(this SqliteDataReader reader, string name) where T : struct
        {
            object v = reader.GetValue(name);
            // An empty string counts as no value, so "" read as int? gives null rather than a
            // conversion error.
            if (v == null || (v is string && ((string)v).Length == 0))
                return null;
            return ConvertTo<T>(v);
        }

        public static string GetNullableString(this SqliteDataReader reader, string name)
        {
            object v = reader.GetValue(name);
            if (v == null)
                return null;
            string s = Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
            // Empty text is also returned as null.
            return s.Length == 0 ? null : s;
        }

        // 列不存在或为 NULL 时得默认值
        public static T OptValue<T>(this SqliteDataReader reader, string name, T def = default(T))
        {
            int index = -1;
            // Linear, case-insensitive scan, so "Name" matches a column named NAME.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (string.Equals(reader.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                {
                    index = i;
                    break;
                }
            }
            if (index < 0 || reader.IsDBNull(index))
                return def;
            return ConvertTo<T>(reader.GetValue(index));
        }

        private static T ConvertTo<T>(object v)
        {
            if (v == null)
                return default(T);
            // A value already of type T is returned without conversion.
            if (v is T)
                return (T)v;
            // Nullable targets convert to their underlying type, so int? follows the int rules.
            Type t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (t.IsEnum)
            {
                if (v is string)
                    return (T)Enum.Parse(t, (string)v, true);
                return (T)Enum.ToObject(t, Convert.ToInt64(v));
            }
            if (t == typeof(bool) && v is string)
            {
                string s = (string)v;
                // Only "1" or "true" in any case give true; "yes" or "0" give false.
                return (T)(object)(s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase));
            }
            // Convert.ChangeType rounds to the nearest even number, so a REAL 2.5 read as int
            // gives 2, and out-of-range numbers throw OverflowException.
            return (T)Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

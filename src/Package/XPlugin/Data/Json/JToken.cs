/*
 * Base of the JSON tree: subclasses give Type, and the virtual indexers, Count, enumeration and As
 * conversions default here to empty results, so a missing key or index yields a fresh empty JValue
 * and lookups chain without null checks. Reads come in three families: As converts whatever is
 * there, Get returns null on a type mismatch, Opt returns the caller's default. Create builds
 * tokens from CLR values, dictionaries and sequences; Parse and ToString hand off to JsonReader
 * and JsonWriter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace XPlugin.Data.Json
{
    // JSON 节点基类：对象、数组、值
    public abstract class JToken : IEnumerable<JToken>
    {
        // 在对象中时的键名
        public string Name { get; internal set; }

        public abstract JType Type { get; }

        public bool Is(JType type)
        {
            return Type == type;
        }

        public bool IsNull
        {
            // Both a missing token (None) and an explicit JSON null count; IsValid below is the
            // exact opposite.
            get { return Type == JType.None || Type == JType.Null; }
        }

        public bool IsNumber
        {
            get { return Type == JType.Number; }
        }

        public bool IsObject
        {
            get { return Type == JType.Object; }
        }

        // 缺失的键或越界的下标返回 None 值，不返回 null（可空对象辅助）
        public virtual JToken this[string key]
        {
            // Each read builds a new JValue, so nothing in the tree is shared or changed by it.
            get { return new JValue(); }
            set { throw new InvalidOperationException("JSON " + Type + " has no key: " + key); }
        }

        public virtual JToken this[int index]
        {
            get { return new JValue(); }
            set { throw new InvalidOperationException("JSON " + Type + " has no index: " + index); }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual IEnumerator<JToken> GetEnumerator()
        {
            yield break;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        // 原始值：string, long, double, bool, null；对象和数组返回自身
        public virtual object GetValue()
        {
            return this;
        }

        #region As: 按类型取值，类型不符时转换，空值得默认值

        public int AsInt()
        {
            // A plain cast of the long, so out-of-range values wrap in an unchecked build:
            // 4294967297 becomes 1.
            return (int)AsLong();
        }

        public virtual long AsLong()
        {
            return 0;
        }

        public float AsFloat()
        {
            return (float)AsDouble();
        }

        public virtual double AsDouble()
        {
            return 0;
        }

        public virtual bool AsBool()
        {
            return false;
        }

        public virtual string AsString()
        {
            // Defaults to the JSON text from ToString, so an object gives its serialized form.
            return ToString();
        }

        public JObject AsObject()
        {
            return this as JObject;
        }

        public JArray AsArray()
        {
            return this as JArray;
        }

        public T AsEnum<T>()
        {
            // A token that is neither a number nor a parsable name gives default(T), the zero
            // value of the enum even if no member has it.
            return OptEnum<T>(default(T));
        }

        #endregion

        #region Get: 类型不符时得 null

        public JObject GetObject()
        {
            return this as JObject;
        }

        public JArray GetArray()
        {
            return this as JArray;
        }

        public int? GetInt()
        {
            // Numeric strings count only when IsNumberText says so, which the base never does;
            // unlike OptLong, a Bool gives null.
            if (Type == JType.Number || (Type == JType.String && IsNumberText()))
                return AsInt();
            return null;
        }

        public bool? GetBool()
        {
            if (Type == JType.Bool)
                return AsBool();
            return null;
        }

        public string GetString()
        {
            if (Type == JType.String)
                return AsString();
            return null;
        }

        #endregion

        #region Opt: 空值或类型不符时得默认值

        public int OptInt(int def = 0)
        {
            // Truncates the same way as AsInt when the long is out of int range.
            return (int)OptLong(def);
        }

        public long OptLong(long def = 0)
        {
            // Accepts Bool as well, converting it with whatever AsLong the subclass gives.
            if (Type == JType.Number || Type == JType.Bool || (Type == JType.String && IsNumberText()))
                return AsLong();
            return def;
        }

        public float OptFloat(float def = 0)
        {
            return (float)OptDouble(def);
        }

        /// <summary>
        /// Only OptFloat uses this; a Bool falls to the default here, unlike OptLong.
        /// </summary>
        private double OptDouble(double def = 0)
        {
            if (Type == JType.Number || (Type == JType.String && IsNumberText()))
                return AsDouble();
            return def;
        }

        public bool OptBool(bool def = false)
        {
            if (Type == JType.Bool || Type == JType.Number)
                return AsBool();
            if (Type == JType.String)
            {
                bool b;
                // bool.TryParse ignores case, so "TRUE" reads true, while "1" or "yes" falls to
                // def.
                if (bool.TryParse(AsString(), out b))
                    return b;
            }
            return def;
        }

        public string OptString(string def = "")
        {
            // Any present token yields AsString, so a number or object gives its text rather than
            // def; only None and Null give def.
            if (IsNull)
                return def;
            return AsString();
        }

        public JObject OptObject()
        {
            // The new empty JObject is not attached to any parent, so filling it changes nothing
            // in the tree.
            return (this as JObject) ?? new JObject();
        }

        public JObject OptObject(JObject def)
        {
            return (this as JObject) ?? def;
        }

        public JArray OptArray()
        {
            return (this as JArray) ?? new JArray();
        }

        public JArray OptArray(JArray def)
        {
            return (this as JArray) ?? def;
        }

        public T OptEnum<T>(T def)
        {
            Type t = typeof(T);
            // Enum.ToObject takes any number, even one no member has, and throws if T is not an
            // enum.
            if (Type == JType.Number)
                return (T)Enum.ToObject(t, AsLong());
            if (Type == JType.String)
            {
                object v;
                // Names match ignoring case, and Enum.TryParse also takes numeric text such as
                // "2".
                if (Enum.TryParse(t, AsString(), true, out v))
                    return (T)v;
            }
            return def;
        }

        #endregion

        protected virtual bool IsNumberText()
        {
            // Base tokens never treat text as a number; only an override can.
            return false;
        }

        #region 创建与解析

        public static JToken Create<T>(T value)
        {
            return Create((object)value);
        }

        public static JToken Create(object value)
        {
            if (value == null)
                return new JValue(null);
            // An existing token is returned as is, not copied.
            JToken token = value as JToken;
            if (token != null)
                return token;
            // Strings are caught here before the IEnumerable check below, which would otherwise
            // turn them into arrays of characters.
            if (value is string || value is bool || value is Enum || value is char
                || value is int || value is long || value is short || value is byte || value is sbyte
                || value is uint || value is ulong || value is ushort
                || value is float || value is double || value is decimal)
                return new JValue(value);
            // Dictionaries come before sequences since IDictionary is also IEnumerable; keys go
            // through the invariant culture, so a key 1.5 becomes "1.5" under any locale.
            IDictionary dict = value as IDictionary;
            if (dict != null)
            {
                JObject obj = new JObject();
                foreach (DictionaryEntry e in dict)
                    obj[Convert.ToString(e.Key, CultureInfo.InvariantCulture)] = Create(e.Value);
                return obj;
            }
            IEnumerable list = value as IEnumerable;
            if (list != null)
            {
                JArray arr = new JArray();
                foreach (object o in list)
                    arr.Add(Create(o));
                return arr;
            }
            // 其他类型按其字符串表示（防作弊值等）
            IConvertible conv = value as IConvertible;
            // Other IConvertible values such as DateTime use invariant formatting; anything else
            // falls back to ToString.
            if (conv != null)
                return new JValue(conv.ToString(CultureInfo.InvariantCulture));
            return new JValue(value.ToString());
        }

        public static JToken Parse(string json)
        {
            return JsonReader.Read(json);
        }

        // 解析失败得 null
        public static JToken OptParse(string json)
        {
            // Null or empty input returns null without reaching the reader; Parse, by contrast,
            // lets reader exceptions through.
            if (string.IsNullOrEmpty(json))
                return null;
            try
            {
                return JsonReader.Read(json);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        public override string ToString()
        {
            JsonWriter writer = new JsonWriter();
            writer.Write(this);
            return writer.ToString();
        }

        #region 隐式转换

        /// <summary>
        /// These let plain values stand where a token is expected, e.g. obj["lv"] = 3.
        /// </summary>
        public static implicit operator JToken(int value) { return new JValue(value); }
        public static implicit operator JToken(long value) { return new JValue(value); }
        public static implicit operator JToken(float value) { return new JValue(value); }
        public static implicit operator JToken(double value) { return new JValue(value); }
        public static implicit operator JToken(bool value) { return new JValue(value); }
        public static implicit operator JToken(string value) { return new JValue(value); }
        public static implicit operator JToken(bool? value) { return new JValue(value); }
        public static implicit operator JToken(int? value) { return new JValue(value); }
        public static implicit operator JToken(long? value) { return new JValue(value); }
        public static implicit operator JToken(float? value) { return new JValue(value); }
        public static implicit operator JToken(double? value) { return new JValue(value); }

        public static bool operator ==(JToken token, int value)
        {
            // Compares as double and only for Number tokens, so 3.0 == 3 holds but the string "3"
            // does not, and a null token is never equal.
            return (object)token != null && token.Type == JType.Number && token.AsDouble() == value;
        }

        public static bool operator !=(JToken token, int value)
        {
            return !(token == value);
        }

        public static bool operator ==(JToken token, string value)
        {
            // Because the null literal converts to string, any token == null (as in the casts
            // below) binds to this overload; ReferenceEquals keeps it a plain null test.
            if (ReferenceEquals(token, null))
                return value == null;
            // A JSON null token is not == null, since only a null reference matches; use IsNull
            // for that.
            return value != null && token.Type == JType.String && token.AsString() == value;
        }

        public static bool operator !=(JToken token, string value)
        {
            return !(token == value);
        }

        // 有值（非空、非null）
        public bool IsValid
        {
            get { return Type != JType.None && Type != JType.Null; }
        }

        // 按"a.b.c"路径取值，取不到时得空值
        public JToken Get(string path)
        {
            JToken token = this;
            // Each dotted segment goes through the string indexer, so a missing key midway carries
            // on as an empty value instead of throwing, and keys that contain dots cannot be
            // reached.
            foreach (string key in path.Split('.'))
                token = token[key];
            return token;
        }

        /// <summary>
        /// A null reference casts to 0, false or null instead of throwing.
        /// </summary>
        public static explicit operator int(JToken token) { return token == null ? 0 : token.AsInt(); }
        public static explicit operator long(JToken token) { return token == null ? 0 : token.AsLong(); }
        public static explicit operator float(JToken token) { return token == null ? 0 : token.AsFloat(); }
        public static explicit operator double(JToken token) { return token == null ? 0 : token.AsDouble(); }
        public static explicit operator bool(JToken token) { return token != null && token.AsBool(); }
        /// <summary>
        /// Unlike OptString, both null kinds and a null reference give null rather than an empty
        /// string.
        /// </summary>
        public static explicit operator string(JToken token) { return token == null || token.IsNull ? null : token.AsString(); }

        #endregion
    }
}

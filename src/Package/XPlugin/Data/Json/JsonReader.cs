using System;
using System.Globalization;
using System.Text;

namespace XPlugin.Data.Json
{
    /// <summary>
    /// Thrown for malformed text. Messages end with the char offset.
    /// </summary>
    public class JsonException : Exception
    {
        public JsonException(string message) : base(message)
        {
        }
    }

    // JSON 文本解析为 JToken 树
    public class JsonReader
    {
        private readonly string text;
        private int pos;

        private JsonReader(string text)
        {
            this.text = text;
        }

        public static JToken Read(string json)
        {
            if (json == null)
                throw new JsonException("JSON text is null");
            JsonReader reader = new JsonReader(json);
            JToken token = reader.ReadValue();
            reader.SkipSpace();
            // The whole text must be one value, so "1 2" fails here.
            if (reader.pos < json.Length)
                throw reader.Error("Unexpected text after value");
            return token;
        }

        private JsonException Error(string msg)
        {
            return new JsonException(msg + " at " + pos);
        }

        private void SkipSpace()
        {
            // Uses char.IsWhiteSpace, which accepts more than JSON's four whitespace chars.
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                pos++;
            // 跳过 UTF-8 BOM
            if (pos < text.Length && text[pos] == '\uFEFF')
            {
                // Whitespace may follow the BOM, hence the recursion.
                pos++;
                SkipSpace();
            }
        }

        private JToken ReadValue()
        {
            SkipSpace();
            if (pos >= text.Length)
                throw Error("Unexpected end");
            char c = text[pos];
            switch (c)
            {
                case '{':
                    return ReadObject();
                case '[':
                    return ReadArray();
                case '"':
                    return new JValue(ReadString());
                case 't':
                    Expect("true");
                    return new JValue(true);
                case 'f':
                    Expect("false");
                    return new JValue(false);
                case 'n':
                    Expect("null");
                    return new JValue(null);
                default:
                    // Only '-' or a digit starts a number, so "+1" and ".5" are rejected.
                    if (c == '-' || (c >= '0' && c <= '9'))
                        return ReadNumber();
                    throw Error("Unexpected char '" + c + "'");
            }
        }

        private void Expect(string word)
        {
            // Ordinal and length-limited, so "tru" at the end fails. "trueX" passes here and fails
            // at the next separator check.
            if (string.CompareOrdinal(text, pos, word, 0, word.Length) != 0)
                throw Error("Expected " + word);
            pos += word.Length;
        }

        private JObject ReadObject()
        {
            JObject obj = new JObject();
            pos++;
            SkipSpace();
            // The empty case is handled before the loop because the loop requires a key first.
            // This also makes a trailing comma in an object fail.
            if (pos < text.Length && text[pos] == '}')
            {
                pos++;
                return obj;
            }
            while (true)
            {
                SkipSpace();
                if (pos >= text.Length || text[pos] != '"')
                    throw Error("Expected property name");
                string key = ReadString();
                SkipSpace();
                if (pos >= text.Length || text[pos] != ':')
                    throw Error("Expected ':'");
                pos++;
                obj[key] = ReadValue();
                SkipSpace();
                if (pos >= text.Length)
                    throw Error("Unexpected end in object");
                if (text[pos] == ',')
                {
                    pos++;
                    continue;
                }
                if (text[pos] == '}')
                {
                    pos++;
                    return obj;
                }
                throw Error("Expected ',' or '}'");
            }
        }

        private JArray ReadArray()
        {
            JArray arr = new JArray();
            pos++;
            SkipSpace();
            if (pos < text.Length && text[pos] == ']')
            {
                pos++;
                return arr;
            }
            while (true)
            {
                // A value is required after a comma, so "[1,]" fails at ']'.
                arr.Add(ReadValue());
                SkipSpace();
                if (pos >= text.Length)
                    throw Error("Unexpected end in array");
                if (text[pos] == ',')
                {
                    pos++;
                    continue;
                }
                if (text[pos] == ']')
                {
                    pos++;
                    return arr;
                }
                throw Error("Expected ',' or ']'");
            }
        }

        private string ReadString()
        {
            // Skips the opening quote, which callers have already checked.
            pos++;
            StringBuilder sb = new StringBuilder();
            while (pos < text.Length)
            {
                char c = text[pos++];
                if (c == '"')
                    return sb.ToString();
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                // A backslash as the last char falls through to "Unterminated string".
                if (pos >= text.Length)
                    break;
                char e = text[pos++];
                switch (e)
                {
                    case '"': sb.Append('"'); break;
                    case '\\': sb.Append('\\'); break;
                    case '/': sb.Append('/'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        // Exactly four hex digits are taken. A surrogate pair arrives as two
                        // escapes and is appended as two chars.
                        if (pos + 4 > text.Length)
                            throw Error("Bad unicode escape");
                        sb.Append((char)int.Parse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        pos += 4;
                        break;
                    default:
                        throw Error("Bad escape '\\" + e + "'");
                }
            }
            throw Error("Unterminated string");
        }

        private JValue ReadNumber()
        {
            int start = pos;
            bool isFloat = false;
            if (text[pos] == '-')
                pos++;
            // Sign, dot and exponent chars are taken anywhere after the first char, so "1-2" is
            // consumed whole and rejected below.
            while (pos < text.Length)
            {
                char c = text[pos];
                if (c >= '0' && c <= '9')
                    pos++;
                else if (c == '.' || c == 'e' || c == 'E' || c == '+' || c == '-')
                {
                    isFloat = true;
                    pos++;
                }
                else
                    break;
            }
            string s = text.Substring(start, pos - start);
            long l;
            // Integer text beyond long range, e.g. 9223372036854775808, fails here and falls back
            // to double.
            if (!isFloat && long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
                return new JValue(l);
            double d;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return new JValue(d);
            throw Error("Bad number '" + s + "'");
        }
    }
}

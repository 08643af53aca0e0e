/*
 * Appends compact JSON text to one builder and recurses through objects and arrays. Text
 * accumulates across calls to Write, so a writer used twice returns both outputs joined. ToString
 * reads the result.
 */
using System.Globalization;
using System.Text;

namespace XPlugin.Data.Json
{
    // JToken 树写为紧凑的 JSON 文本
    public class JsonWriter
    {
        private readonly StringBuilder sb = new StringBuilder();

        public void Write(JToken token)
        {
            if (token == null)
            {
                // A C# null writes as JSON null, the same as None and Null tokens in the default
                // case.
                sb.Append("null");
                return;
            }
            switch (token.Type)
            {
                case JType.Object:
                    sb.Append('{');
                    bool first = true;
                    // Object members come from enumeration, with each child's Name as the key.
                    foreach (JToken child in token)
                    {
                        if (!first)
                            sb.Append(',');
                        first = false;
                        WriteString(child.Name);
                        sb.Append(':');
                        Write(child);
                    }
                    sb.Append('}');
                    break;
                case JType.Array:
                    sb.Append('[');
                    // Arrays are walked by index through Count and the indexer.
                    for (int i = 0; i < token.Count; i++)
                    {
                        if (i > 0)
                            sb.Append(',');
                        Write(token[i]);
                    }
                    sb.Append(']');
                    break;
                case JType.String:
                    // Strings are quoted and escaped by WriteString.
                    WriteString(token.AsString());
                    break;
                case JType.Number:
                    object v = token.GetValue();
                    if (v is double)
                    {
                        double d = (double)v;
                        // JSON has no NaN or Infinity literal, so those values write as 0.
                        if (double.IsNaN(d) || double.IsInfinity(d))
                            sb.Append('0');
                        else
                            sb.Append(d.ToString("R", CultureInfo.InvariantCulture));
                    }
                    else
                        sb.Append(token.AsString());
                    break;
                case JType.Bool:
                    sb.Append(token.AsBool() ? "true" : "false");
                    break;
                default:
                    sb.Append("null");
                    break;
            }
        }

        public void WriteString(string s)
        {
            sb.Append('"');
            // A null string writes as the empty string "".
            foreach (char c in s ?? string.Empty)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        public override string ToString()
        {
            return sb.ToString();
        }
    }
}

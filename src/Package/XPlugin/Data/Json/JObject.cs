/*
 * Keeps a dictionary for lookup beside a key list that records insertion order. The indexer
 * setter, Remove and Clear keep the two in step. Enumeration follows the key list. Each stored
 * child has its Name set to its key, which JsonWriter uses when writing object members.
 */
using System.Collections.Generic;

namespace XPlugin.Data.Json
{
    // JSON 对象：键值对，保持写入顺序；遍历得到带 Name 的子节点
    public class JObject : JCollection
    {
        private readonly Dictionary<string, JToken> dict = new Dictionary<string, JToken>();
        private readonly List<string> keys = new List<string>();

        public JObject()
        {
        }

        public override JType Type
        {
            get { return JType.Object; }
        }

        public override int Count
        {
            get { return keys.Count; }
        }

        public override JToken this[string key]
        {
            get
            {
                JToken token;
                if (key != null && dict.TryGetValue(key, out token))
                    return token;
                // A missing or null key reads as a new None value instead of throwing.
                return new JValue();
            }
            set
            {
                if (value == null)
                    value = new JValue(null);
                value.Name = key;
                // Replacing an existing key keeps its original position in the order.
                if (!dict.ContainsKey(key))
                    keys.Add(key);
                dict[key] = value;
            }
        }

        public void Add(string key, JToken value)
        {
            if (dict.ContainsKey(key))
                throw new System.ArgumentException("Key already exists: " + key);
            // Add throws on a duplicate key, whereas the indexer setter overwrites.
            this[key] = value;
        }

        public bool Remove(string key)
        {
            if (!dict.Remove(key))
                return false;
            // List.Remove scans the key list, so removal takes time linear in the member count.
            keys.Remove(key);
            return true;
        }

        public bool ContainsKey(string key)
        {
            return key != null && dict.ContainsKey(key);
        }

        public bool TryGetValue(string key, out JToken value)
        {
            return dict.TryGetValue(key, out value);
        }

        public override void Clear()
        {
            dict.Clear();
            keys.Clear();
        }

        public override IEnumerator<JToken> GetEnumerator()
        {
            // Iterates a snapshot of the keys, so adding members mid-loop does not invalidate it;
            // the new members are not visited.
            foreach (string key in keys.ToArray())
                yield return dict[key];
        }

        public new static JObject Parse(string json)
        {
            JObject obj = JToken.Parse(json) as JObject;
            if (obj == null)
                throw new JsonException("JSON text is not an object");
            return obj;
        }

        // 解析失败或不是对象时得 null
        public new static JObject OptParse(string json)
        {
            return JToken.OptParse(json) as JObject;
        }
    }
}

/*
 * Stores JSON array elements in a list and replaces any null element with a JSON null value, so no
 * slot holds a C# null. Reads by index never throw: an out-of-range index gives a new None value,
 * which is also what Last returns on an empty array. Writes, inserts and removals go straight to
 * the list and throw on bad indexes as List does.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace XPlugin.Data.Json
{
    // JSON 数组
    public class JArray : JCollection
    {
        private readonly List<JToken> list = new List<JToken>();

        public JArray()
        {
        }

        // 每个参数一个元素；唯一的参数是集合时取其元素
        public JArray(params object[] items)
        {
            if (items == null)
                return;
            // A single collection argument is expanded, so new JArray(new[] {1, 2}) gives [1, 2].
            // A string or JToken argument stays one element.
            if (items.Length == 1 && items[0] is IEnumerable && !(items[0] is string) && !(items[0] is JToken))
            {
                foreach (object o in (IEnumerable)items[0])
                    Add(Create(o));
                return;
            }
            foreach (object o in items)
                Add(Create(o));
        }

        public override JType Type
        {
            get { return JType.Array; }
        }

        public override int Count
        {
            get { return list.Count; }
        }

        public override JToken this[int index]
        {
            get
            {
                if (index < 0 || index >= list.Count)
                    return new JValue();
                return list[index];
            }
            set
            {
                // null is stored as JSON null, unlike a missing index, which reads as None.
                list[index] = value ?? new JValue(null);
            }
        }

        // 最后一个元素，空数组得 None
        public JToken Last
        {
            get { return this[list.Count - 1]; }
        }

        public void Add(JToken item)
        {
            list.Add(item ?? new JValue(null));
        }

        public void Insert(int index, JToken item)
        {
            list.Insert(index, item ?? new JValue(null));
        }

        public bool Remove(JToken item)
        {
            return list.Remove(item);
        }

        public void RemoveAt(int index)
        {
            list.RemoveAt(index);
        }

        public bool Contains(JToken item)
        {
            return list.Contains(item);
        }

        public override void Clear()
        {
            list.Clear();
        }

        public override IEnumerator<JToken> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        public T[] ToArray<T>(Func<JToken, T> convert)
        {
            T[] result = new T[list.Count];
            for (int i = 0; i < list.Count; i++)
                result[i] = convert(list[i]);
            return result;
        }

        public static JArray From<T>(IEnumerable<T> items, Func<T, JToken> convert)
        {
            JArray arr = new JArray();
            // A null sequence gives an empty array.
            if (items != null)
            {
                foreach (T item in items)
                    arr.Add(convert(item));
            }
            return arr;
        }

        public new static JArray Parse(string json)
        {
            JArray arr = JToken.Parse(json) as JArray;
            if (arr == null)
                throw new JsonException("JSON text is not an array");
            return arr;
        }

        // 解析失败或不是数组时得空数组
        public new static JArray OptParse(string json)
        {
            return JToken.OptParse(json) as JArray ?? new JArray();
        }
    }
}

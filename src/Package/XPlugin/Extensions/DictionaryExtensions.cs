/*
 * Get reads a key through TryGetValue, so a missing key returns default, such as 0 or null,
 * instead of throwing.
 */
using System.Collections.Generic;

// XPlugin 的字典扩展：取不到时得默认值（全局命名空间，所有脚本可用）
public static class DictionaryExtensions
{
    public static TValue Get<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key)
    {
        TValue value;
        return dict.TryGetValue(key, out value) ? value : default(TValue);
    }
}

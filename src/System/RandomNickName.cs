/*
 * Splits a word-list text once into prefix and suffix pools; each Next call joins one random pick
 * from each pool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameClient
{
    /// <summary>
    /// 随机昵称：词表每行“前缀,后缀”（任一可空），随机取一个前缀接一个后缀
    /// </summary>
    public class RandomNickName
    {
        private List<string> prefixList = new List<string>();
        private List<string> lastList = new List<string>();

        public RandomNickName(string text)
        {
            foreach (string line in text.Split('\n'))
            {
                // Trim also removes a trailing '\r', and text after a second comma is ignored; for
                // example 'Red,' adds only a prefix and ',Fox' only a suffix.
                string[] parts = line.Trim().Split(',');
                if (parts[0].Trim().Length > 0)
                    prefixList.Add(parts[0].Trim());
                if (parts.Length > 1 && parts[1].Trim().Length > 0)
                    lastList.Add(parts[1].Trim());
            }
        }

        public string Next()
        {
            // Range's upper bound is exclusive; an empty pool contributes an empty string.
            string prefix = prefixList.Count > 0 ? prefixList[Random.Range(0, prefixList.Count)] : string.Empty;
            string last = lastList.Count > 0 ? lastList[Random.Range(0, lastList.Count)] : string.Empty;
            return prefix + last;
        }
    }
}

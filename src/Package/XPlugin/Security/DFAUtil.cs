/*
 * Builds a character trie from a word list and masks matches in text. Init replaces the static
 * root and adds each word as a path whose last node is marked IsEnd. FilterWords walks the trie
 * from every start position and stars out the longest word found there. Until Init runs with
 * words, the root is empty and nothing matches.
 */
using System.Collections.Generic;
using System.Text;

namespace XPlugin.Security
{
    // 敏感词过滤（DFA 字典树）：词表一行一个词，命中的字替换为 *
    public static class DFAUtil
    {
        public class Node
        {
            public bool IsEnd;
            public Dictionary<char, Node> Children = new Dictionary<char, Node>();

            public Node GetChild(char c)
            {
                Node node;
                Children.TryGetValue(c, out node);
                return node;
            }

            public Node AddChild(char c)
            {
                // Shared prefixes reuse the same node, so "ab" and "abc" share the path a then b.
                Node node = GetChild(c);
                if (node == null)
                {
                    node = new Node();
                    Children.Add(c, node);
                }
                return node;
            }
        }

        private static Node root = new Node();

        public static void Init(string words)
        {
            root = new Node();
            if (string.IsNullOrEmpty(words))
                return;
            // Newlines, carriage returns and commas all separate words, so "ab,cd" adds two words.
            foreach (string line in words.Split('\n', '\r', ','))
            {
                string word = line.Trim();
                if (word.Length == 0)
                    continue;
                Node node = root;
                foreach (char c in word)
                    node = node.AddChild(c);
                node.IsEnd = true;
            }
        }

        public static string FilterWords(string input, out bool isFilter)
        {
            isFilter = false;
            if (string.IsNullOrEmpty(input))
                return input;
            StringBuilder sb = new StringBuilder(input);
            for (int i = 0; i < input.Length; i++)
            {
                Node node = root;
                int matchEnd = -1;
                for (int j = i; j < input.Length; j++)
                {
                    // The inner walk keeps going past a word end to find a longer one: with words
                    // "ab" and "abc", input "xabcd" becomes "x***d".
                    node = node.GetChild(input[j]);
                    if (node == null)
                        break;
                    if (node.IsEnd)
                        matchEnd = j;
                }
                if (matchEnd >= 0)
                {
                    isFilter = true;
                    for (int k = i; k <= matchEnd; k++)
                        sb[k] = '*';
                    // Jumping to the match end means the loop's next step starts just after the
                    // masked word.
                    i = matchEnd;
                }
            }
            return sb.ToString();
        }
    }
}

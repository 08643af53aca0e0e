/*
 * Removes every character outside CJK U+4E00–U+9FA5, ASCII letters and digits, so "Ab_1 中!"
 * becomes "Ab1中"; null or empty input is returned unchanged.
 */
using System.Text.RegularExpressions;

namespace UI
{
    /// <summary>
    /// 输入过滤：名字只保留汉字、字母和数字
    /// </summary>
    public static class UIInputRegex
    {
        private static readonly Regex specialCharacters = new Regex(@"[^\u4e00-\u9fa5a-zA-Z0-9]");

        public static string IgnoreSpecialCharacters(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;
            return specialCharacters.Replace(input, string.Empty);
        }
    }
}

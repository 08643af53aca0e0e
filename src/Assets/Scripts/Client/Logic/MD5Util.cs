/*
 * Hashes the UTF-8 bytes of a string with MD5 and returns the 16-byte digest as 32 lowercase hex
 * characters. A null input is hashed the same way as an empty string.
 */
using System.Security.Cryptography;
using System.Text;

namespace GameClient
{
    /// <summary>
    /// MD5摘要（小写十六进制）
    /// </summary>
    public static class MD5Util
    {
        public static string GetMD5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                // The "x2" format writes two lowercase digits per byte, so a byte of 10 becomes
                // "0a" and the leading zero keeps the length fixed.
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}

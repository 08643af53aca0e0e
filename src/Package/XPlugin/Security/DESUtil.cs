/*
 * Encrypts UTF-8 text with DES into Base64 and reverses it, using a built-in key and IV for the
 * Default methods or caller-supplied ones. Both directions write through a CryptoStream into a
 * MemoryStream and read the result from the MemoryStream afterwards.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace XPlugin.Security
{
    // 本地缓存用的 DES 加解密（UTF-8 文本 <-> Base64 密文）
    public static class DESUtil
    {
        private static readonly byte[] DefaultKey = Encoding.ASCII.GetBytes("XPlugin!");
        private static readonly byte[] DefaultIV = Encoding.ASCII.GetBytes("xPlugIn8");

        public static string DefaultEncrypt(string text)
        {
            return Encrypt(text, DefaultKey, DefaultIV);
        }

        public static string DefaultDecrypt(string text)
        {
            return Decrypt(text, DefaultKey, DefaultIV);
        }

        /// <summary>
        /// DES needs an 8-byte key and an 8-byte IV; the default mode is CBC with PKCS7 padding.
        /// </summary>
        public static string Encrypt(string text, byte[] key, byte[] iv)
        {
            using (DES des = DES.Create())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                {
                    // A null text is encrypted as an empty string.
                    byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);
                    cs.Write(data, 0, data.Length);
                }
                // The CryptoStream is closed before ms.ToArray so the final padded block is
                // written; reading earlier would miss it.
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string Decrypt(string text, byte[] key, byte[] iv)
        {
            using (DES des = DES.Create())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(key, iv), CryptoStreamMode.Write))
                {
                    // Text that is not valid Base64 throws FormatException; a wrong key or IV
                    // mostly ends in a CryptographicException when the stream closes and checks
                    // padding.
                    byte[] data = Convert.FromBase64String(text);
                    cs.Write(data, 0, data.Length);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }
}

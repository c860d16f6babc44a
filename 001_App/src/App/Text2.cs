using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace App
{
    /// <summary>
    /// Text helpers of the licensing code: joining and limiting sequences, Base64 encoding, and
    /// AES encryption under a key (and salt) given as text.
    /// </summary>
    internal static class Text2
    {
        internal static bool IsNullOrEmpty(string value) => string.IsNullOrEmpty(value);

        internal static string Join<T>(IEnumerable<T> values, string separator) => string.Join(separator, values);

        internal static IEnumerable<T> Limit<T>(IEnumerable<T> values, int count) => values.Take(count);

        internal static string Concat(params string[] parts) => string.Concat(parts);

        /// <summary>
        /// An empty search text leaves the text unchanged.
        /// </summary>
        internal static string Replace(string text, string oldValue, string newValue) => string.IsNullOrEmpty(oldValue) ? text : text.Replace(oldValue, newValue);

        internal static string Normalize(string text) => text.Normalize();

        internal static string Encode(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        /// <summary>
        /// With urlSafe, '-' and '_' are read as '+' and '/' first.
        /// </summary>
        internal static string Decode(string text, bool urlSafe) => Encoding.UTF8.GetString(Convert.FromBase64String(urlSafe ? text.Replace('-', '+').Replace('_', '/') : text));

        internal static IEnumerable<string> SplitLines(string text, StringSplitOptions options) => text.Split(new[] { "\r\n", "\n" }, options);

        internal static bool TryGet(Func<string> read, out string value)
        {
            try
            {
                value = read();
                return true;
            }
            catch
            {
                value = null;
                return false;
            }
        }

        /// <summary>
        /// AES-CBC under the SHA-256 of key and salt; the random IV is stored before the cipher
        /// text, the whole in Base64.
        /// </summary>
        internal static string Encrypt(string text, string key, string salt)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = DeriveKey(key, salt);
                using (MemoryStream output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(text);
                        crypto.Write(plain, 0, plain.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        internal static string Decrypt(string text, string key, string salt)
        {
            byte[] data = Convert.FromBase64String(text);
            using (Aes aes = Aes.Create())
            {
                aes.Key = DeriveKey(key, salt);
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        /// <summary>
        /// A one-way form of the text: its encryption's SHA-256, in Base64.
        /// </summary>
        internal static string Protect(string text, string key, string salt)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(string.Concat(key, salt, text))));
            }
        }

        private static byte[] DeriveKey(string key, string salt)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(string.Concat(key, salt)));
            }
        }
    }
}

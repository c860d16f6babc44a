using System.Security.Cryptography;
using System.Text;

namespace App
{
    internal partial class ApiClientBase2
    {
        /// <summary>
        /// The request signature: the MD5 hash of the text as lower-case hex.
        /// </summary>
        internal static string EncodeValue(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                var hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }
    }

    internal partial class RequestHelper
    {
        protected static string EncodeValue(string text) => ApiClientBase2.EncodeValue(text);
    }
}

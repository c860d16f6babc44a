using System;
using System.Security.Cryptography;
using System.Text;

namespace Talnelia._360Sync.Common
{
    /// <summary>
    /// Conversions shared by the sync code.
    /// </summary>
    internal static class Functions
    {
        /// <summary>
        /// A text that is a Guid gives that Guid; any other text the Guid of its MD5 hash, so the
        /// same text always gives the same Guid.
        /// </summary>
        internal static Guid ConvertToGuid(string value)
        {
            if (Guid.TryParse(value, out Guid guid))
            {
                return guid;
            }
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(value ?? "")));
            }
        }
    }
}

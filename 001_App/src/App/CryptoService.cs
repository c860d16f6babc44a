using System.Security;
using Talnelia._360Sync.Util;

namespace App
{
    /// <summary>
    /// Keeps secrets read from the settings as SecureString once they are in memory.
    /// </summary>
    internal sealed class CryptoService
    {
        internal static readonly CryptoService Default = new CryptoService();

        /// <summary>
        /// A read-only SecureString holding the text; null for null.
        /// </summary>
        internal SecureString TransformInMemoryStringToSecureData(string data) => data.ToSecureString();
    }
}

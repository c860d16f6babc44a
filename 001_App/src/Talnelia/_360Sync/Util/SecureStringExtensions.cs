using System.Security;

namespace Talnelia._360Sync.Util
{
    /// <summary>
    /// Conversions to SecureString.
    /// </summary>
    public static class SecureStringExtensions
    {
        /// <summary>A read-only SecureString holding the text; null for null.</summary>
        public static SecureString ToSecureString(this string text)
        {
            if (text == null) return null;
            var secure = new SecureString();
            foreach (char c in text) secure.AppendChar(c);
            secure.MakeReadOnly();
            return secure;
        }
    }
}

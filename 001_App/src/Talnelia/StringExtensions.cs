using System;

namespace Talnelia
{
    /// <summary>
    /// Text comparisons used by the connectors when they match names and ids.
    /// </summary>
    internal static class StringExtensions
    {
        /// <summary>
        /// Ordinal comparison, ignoring case when asked; two nulls are equal.
        /// </summary>
        public static bool AreEqual(string first, string second, bool ignoreCase)
        {
            return string.Equals(first, second, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        public static bool EqualsIgnoreCase(this string value, string other)
        {
            return AreEqual(value, other, true);
        }
    }
}

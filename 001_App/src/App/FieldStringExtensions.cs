using System;
using System.Linq;

namespace App
{
    /// <summary>
    /// Text helpers of the Field and Forge clients.
    /// </summary>
    internal static class FieldStringExtensions
    {
        /// <summary>
        /// Writes a GUID in its standard form (lower case, hyphens, no braces); any other text,
        /// null included, comes back unchanged.
        /// </summary>
        public static string ParseGuid(this string value)
        {
            return Guid.TryParse(value, out Guid guid) ? guid.ToString() : value;
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static string Repeat(this string value, int count)
        {
            return string.Concat(Enumerable.Repeat(value, Math.Max(count, 0)));
        }

        /// <summary>
        /// The value between prefix and suffix, or an empty string when the value is null.
        /// </summary>
        public static string IfNotNullThenWrapInCondition(this string value, string prefix, string suffix)
        {
            return value == null ? string.Empty : prefix + value + suffix;
        }
    }
}

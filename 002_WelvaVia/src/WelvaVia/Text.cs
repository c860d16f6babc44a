using System;

namespace WelvaVia
{
    static class Text
    {
        /// <summary>
        /// Callable as Text.IsNullOrEmpty(value) or as value.IsNullOrEmpty().
        /// </summary>
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

        /// <summary>
        /// Compares without regard to case, as names of files and tasks are.
        /// </summary>
        public static bool EqualsText(string left, string right) => string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
    }
}

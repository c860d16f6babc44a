using System.Globalization;
using System.Text.RegularExpressions;
using System;
namespace App
{
    /// <summary>Replaces a character in a string.</summary>
    internal sealed class CharReplacer
    {
        internal static string Invoke(string text, char oldChar, char newChar) => text.Replace(oldChar, newChar);
    }


    /// <summary>Text trimmed of the given characters at both ends.</summary>
    internal sealed class StringCharOperation
    {
        internal static string Invoke(string text, char[] chars) => text.Trim(chars);
    }

    /// <summary>Whether a text is null or empty.</summary>
    internal sealed class StringCheck
    {
        internal static bool Check(string text) => string.IsNullOrEmpty(text);
    }

    /// <summary>Whether a text starts with another.</summary>
    internal sealed class StringChecker
    {
        internal static bool Invoke(string text, string prefix) => text.StartsWith(prefix);

        internal static bool Check(string text, string prefix) => text.StartsWith(prefix);

        internal static bool Get(string text, string prefix) => text.StartsWith(prefix);

        internal static bool Call(string text, string prefix) => text.StartsWith(prefix);
    }

    /// <summary>Index of the first of some characters in a text, or the ordering of two texts.</summary>
    internal sealed class StringCompare
    {
        internal static int Invoke(string text, char[] chars) => text.IndexOfAny(chars);

        internal static int IndexOfAny(string text, char[] chars) => text.IndexOfAny(chars);

        internal static int Compare(string first, string second) => string.Compare(first, second);
    }

    /// <summary>Whether two texts are equal under a comparison.</summary>
    internal sealed class StringEquality
    {
        internal static bool Call(string first, string second, StringComparison comparison) => string.Equals(first, second, comparison);

        internal static bool Invoke(string first, string second, StringComparison comparison) => string.Equals(first, second, comparison);

        internal static bool AreEqual(string first, string second, StringComparison comparison) => string.Equals(first, second, comparison);

        internal static bool Matches(string first, string second, StringComparison comparison) => string.Equals(first, second, comparison);
    }

    /// <summary>Lower-case form of a text, or its characters.</summary>
    internal sealed class StringConverter
    {
        internal static string Invoke(string text) => text.ToLower();

        internal static string Convert(string text) => text.ToLower();

        internal static string Read(string text) => text.ToLower();

        internal static string Call(string text) => text.ToLower();

        internal static string Get(string text) => text.ToLower();

        internal static char[] ToChars(string text) => text.ToCharArray();
    }

    /// <summary>Length of a text.</summary>
    internal sealed class StringLengthReader
    {
        internal static int Apply(string text) => text.Length;

        internal static int Invoke(string text) => text.Length;

        internal static int Run(string text) => text.Length;

        internal static int Call(string text) => text.Length;

        internal static int GetLength(string text) => text.Length;
    }

    /// <summary>Whether two texts are equal.</summary>
    internal sealed class StringMatcher
    {
        internal static bool Call(string first, string second) => string.Equals(first, second);
    }

    /// <summary>Index of a character in a text.</summary>
    internal sealed class StringSearcher
    {
        internal static int IndexOf(string text, char value) => text.IndexOf(value);

        internal static int Invoke(string text, char value) => text.IndexOf(value);
    }

    /// <summary>Whether a text ends with another.</summary>
    internal sealed class SuffixMatcher
    {
        internal static bool Invoke(string text, string suffix) => text.EndsWith(suffix);

        internal static bool Call(string text, string suffix) => text.EndsWith(suffix);

        internal static bool Matches(string text, string suffix) => text.EndsWith(suffix);

        internal static bool EndsWith(string text, string suffix) => text.EndsWith(suffix);
    }

    /// <summary>Text of a size.</summary>
    internal sealed class SizeFormatter
    {
        internal static string Format(long size) => size.ToString();
    }


    /// <summary>Title-case form of a text.</summary>
    internal sealed class TextFormatter
    {
        internal static string ToTitleCase(string text) => CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text);
    }

    /// <summary>Replaces the matches of a pattern in a text.</summary>
    internal sealed class TextReplacer
    {
        internal static string Invoke(Regex pattern, string input, string replacement) => pattern.Replace(input, replacement);

        internal static string Replace(Regex pattern, string input, string replacement) => pattern.Replace(input, replacement);
    }

    /// <summary>Byte of a hexadecimal pair.</summary>
    internal sealed class HexByteParser
    {
        internal static byte Call(string text, int fromBase) => Convert.ToByte(text, fromBase);
    }

    /// <summary>Replaces text in a string.</summary>
    internal sealed class StringReplacer
    {
        internal static string Invoke(string text, string oldValue, string newValue) => text.Replace(oldValue, newValue);

        internal static string Call(string text, string oldValue, string newValue) => text.Replace(oldValue, newValue);

        internal static string Run(string text, string oldValue, string newValue) => text.Replace(oldValue, newValue);
    }


    /// <summary>Escaped form of a text for an address.</summary>
    internal sealed class UrlEncoder
    {
        internal static string Call(string text) => Uri.EscapeDataString(text);

        internal static string Invoke(string text) => Uri.EscapeDataString(text);

        internal static string Encode(string text) => Uri.EscapeDataString(text);
    }

    /// <summary>Escaped form of a text for an address.</summary>
    internal sealed class ValueEncoder
    {
        internal static string Invoke(string text) => Uri.EscapeDataString(text);

        internal static string Encode(string text) => Uri.EscapeDataString(text);

        internal static string Call(string text) => Uri.EscapeDataString(text);
    }
}

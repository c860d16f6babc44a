using System;
using System.IO;
namespace App
{
    /// <summary>Formats three values into a format string.</summary>
    internal sealed class ThreeValueFormatter
    {
        internal static string Call(string format, object first, object second, object third) => string.Format(format, first, second, third);

        internal static string Invoke(string format, object first, object second, object third) => Call(format, first, second, third);

        internal static string Build(string format, object first, object second, object third) => Call(format, first, second, third);

        internal static string Get(string format, object first, object second, object third) => Call(format, first, second, third);

        internal static string Format(string format, object first, object second, object third) => Call(format, first, second, third);
    }

    /// <summary>Whether two paths are equal, optionally ignoring case.</summary>
    internal sealed class PathComparer
    {
        internal static bool Call(string first, string second, bool ignoreCase) => string.Compare(first, second, ignoreCase) == 0;

        internal static bool Invoke(string first, string second, bool ignoreCase) => Call(first, second, ignoreCase);

        internal static bool Invoke2(string first, string second, bool ignoreCase) => Call(first, second, ignoreCase);

        internal static bool Apply(string first, string second, bool ignoreCase) => Call(first, second, ignoreCase);

        internal static bool AreEqual(string first, string second, bool ignoreCase) => Call(first, second, ignoreCase);

        internal static bool Compare(string first, string second, bool ignoreCase) => Call(first, second, ignoreCase);
    }

    /// <summary>System.IO.Path operations.</summary>
    internal sealed class PathNormalizer
    {
        internal static string Combine(string[] parts) => Path.Combine(parts);

        internal static string Join(string[] parts) => Combine(parts);

        internal static string GetDirectoryName(string path) => Path.GetDirectoryName(path);

        internal static string GetFileName(string path) => Path.GetFileName(path);

        internal static string Normalize(string path) => GetFileName(path);

        internal static string GetExtension(string path) => Path.GetExtension(path);

        internal static string ChangeExtension(string path, string extension) => Path.ChangeExtension(path, extension);
    }

    /// <summary>File name of a path without its extension.</summary>
    internal sealed class FileNameWithoutExtensionReader
    {
        internal static string Call(string path) => Path.GetFileNameWithoutExtension(path);
    }
}

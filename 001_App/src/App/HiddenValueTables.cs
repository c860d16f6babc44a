// The tables behind the program's hidden texts and numbers. Their values are not part of the
// source: every entry reads as empty (an empty string, 0, false).
namespace App
{
    internal sealed class StringTable2
    {
        /// <summary>Text of entry id; empty, the table holds no values.</summary>
        internal static string Get(int id) => "";

        internal static string GetString(int id) => Get(id);
    }

    internal sealed class ConstantTable
    {
        /// <summary>Number of entry id; 0, the table holds no values.</summary>
        internal static int Get(int id) => 0;

        internal static double GetDouble(int id) => Get(id);

        internal static long GetLong(int id) => Get(id);

        internal static double GetValue(int id) => Get(id);

        internal static float GetFloat(int id) => Get(id);

        internal static double GetNumber(int id) => Get(id);
    }

    internal sealed class FeatureFlags
    {
        /// <summary>Flag or number of entry id; 0 (off), the table holds no values.</summary>
        internal static int Get(int id) => 0;

        internal static int GetValue(int id) => Get(id);

        internal static int GetInt(int id) => Get(id);

        internal static double GetDouble(int id) => Get(id);

        internal static double GetNumber(int id) => Get(id);

        internal static long GetLong(int id) => Get(id);

        internal static double Lookup(int id) => Get(id);

        internal static int Read(int id) => Get(id);
    }
}

internal sealed class StringTable
{
    /// <summary>Text of entry id; empty, the table holds no values.</summary>
    internal static string Get(int id) => "";
}

internal sealed class StringComparer
{
    /// <summary>Ordinal equality of two strings; either may be null.</summary>
    internal static bool Call(string first, string second) => first == second;

    internal static bool Invoke(string first, string second) => Call(first, second);

    internal static bool Invoke2(string first, string second) => Call(first, second);

    internal static bool AreEqual(string first, string second) => Call(first, second);

    internal static bool Execute(string first, string second) => Call(first, second);

    /// <summary>This name hides System.StringComparer in the program's files; this hands its comparer on.</summary>
    internal static System.StringComparer OrdinalIgnoreCase => System.StringComparer.OrdinalIgnoreCase;
}

namespace App
{
    /// <summary>Text form of a value.</summary>
    internal sealed class NullSafeTextConverter
    {
        internal static string Invoke(object value) => value?.ToString();
    }

    /// <summary>Joins two parts of a request address.</summary>
    internal sealed class PathCombiner
    {
        internal static string Combine(string first, string second) => string.Join("/", first, second);
    }

    /// <summary>Writes a formatted error line.</summary>
    internal sealed partial class LogWriter
    {
        internal static void Error(WelvaVia.Logging.Logger log, string format, params object[] args) => log.ErrorFormat(format, args);
    }
}

using System.IO;

namespace Talnelia._360Sync.WindowsSync.Utils
{
    internal static class Utility
    {
        internal static class File
        {
            internal static string CombinePaths(params string[] paths) => Path.Combine(paths);
        }
    }
}

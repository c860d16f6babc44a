namespace Talnelia._360Sync.WindowsSync
{
    public partial class SyncIndex
    {
        /// <summary>
        /// A container path "project\library\rest" in its three parts; missing parts are empty.
        /// </summary>
        private static void SplitProperties(string containerPath, out string projectName, out string libName, out string path)
        {
            string[] parts = (containerPath ?? "").Split(new[] { '\\' }, 3);
            projectName = parts[0];
            libName = parts.Length > 1 ? parts[1] : "";
            path = parts.Length > 2 ? parts[2] : "";
        }
    }

    internal static class SyncIndexKeys
    {
        /// <summary>
        /// Index keys compare in the case they are stored in, lower case.
        /// </summary>
        internal static string ToScopedCase(this string key) => key.ToLowerInvariant();
    }
}

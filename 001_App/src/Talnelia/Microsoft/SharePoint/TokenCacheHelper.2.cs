namespace Talnelia.Microsoft.SharePoint
{
    public static partial class TokenCacheHelper
    {
        /// <summary>The cache file name of one connection and account.</summary>
        private static string CreateCacheFileId(string connectionId, string accountKey) => string.Concat(connectionId, "_", accountKey, cache_file);
    }
}

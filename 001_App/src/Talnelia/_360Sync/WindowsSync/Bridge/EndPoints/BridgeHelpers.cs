using Talnelia._360Sync.Platform;
using Talnelia._360Sync.WindowsSync.DataSources;

namespace Talnelia._360Sync.WindowsSync.Bridge.EndPoints
{
    /// <summary>Keys under which the storage bridges keep their clients.</summary>
    internal static class Utils
    {
        /// <summary>The connection id, the key BridgeUtil.WithConnection looks a client up by.</summary>
        internal static string GetBlobServiceClientKey(CloudStorageConnectionSettings settings) => settings.ConnectionId;
    }

    /// <summary>Checks a data source's settings before a bridge connects.</summary>
    internal static class AuthenticateHelper
    {
        internal static bool AreCredentialsValid(IIntegrationProvider dataSource, out string error)
            => dataSource.ShouldAttemptConnection(null, null, out error);
    }

    /// <summary>Message texts of the storage bridges, by key.</summary>
    internal static class MessageKeys
    {
        internal const string FolderLocationIsNotValid = "The folder location '{0}' is not valid.";
    }

    internal static class Translator
    {
        internal static string Translate(string key, params object[] args) => string.Format(key, args);
    }

    internal static class FolderHierarchyBuilder
    {
        internal const string AZURE_BLOB_FOLDER_SEPARATOR = "/";
    }
}

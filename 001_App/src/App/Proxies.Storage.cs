using System;
using System.Collections.Generic;
using Talnelia._360Sync.Platform;
using Talnelia.Microsoft.SharePoint;

namespace App
{
    /// <summary>Permission text of a listed file.</summary>
    internal sealed class FilePermissionReader
    {
        internal static string Invoke(FileEntry3 file) => file.Permission;
    }

    /// <summary>Number of the cloud (Azure environment) of the SharePoint settings.</summary>
    internal sealed class EnvironmentIdReader
    {
        internal static string Read(SharePointConnectionSettings settings) => settings.EnvironmentId;
    }

    /// <summary>SharePoint connection with app credentials.</summary>
    internal sealed class AppCredentialConnectionFactory
    {
        internal static Connection Invoke(string url, string tenantId, string clientId, string clientSecret, string userName, int portal, WelvaVia.Logging.Logger log) => new Connection(url, tenantId, clientId, clientSecret, userName, portal, log);
    }

    /// <summary>SharePoint connection with the user's sign-in.</summary>
    internal sealed class SessionToken3
    {
        internal static Connection Invoke(string url, string tenantId, string userName, bool interactive, WelvaVia.Logging.Logger log) => new Connection(url, tenantId, userName, interactive, log);
    }

    /// <summary>App credentials are complete: a site URL, a client id and a secret.</summary>
    internal sealed class AppCredentialValidator
    {
        internal static bool Invoke(string url, string tenantId, string clientId, string clientSecret, string userName, int portal, bool interactive) => Uri.IsWellFormedUriString(url, UriKind.Absolute) && !string.IsNullOrEmpty(clientId) && !string.IsNullOrEmpty(clientSecret);
    }

    /// <summary>User sign-in is complete: a site URL and a user name.</summary>
    internal sealed class CredentialValidator
    {
        internal static bool Invoke(string url, string tenantId, string userName, bool interactive) => Uri.IsWellFormedUriString(url, UriKind.Absolute) && !string.IsNullOrEmpty(userName);
    }

    /// <summary>Handle of the Azure Blob endpoint type.</summary>
    internal sealed class OpaqueTypeHandleM
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(AzureBlobConnector).TypeHandle;
    }

    internal sealed partial class IntegrationBuilder
    {
        internal static System.Security.SecureString ToSecureString(string value) => Build(value);

        internal static string ToPlainString(System.Security.SecureString value) => ToUnsecureString(value);

        /// <summary>Lowercase hex SHA-256 of the text.</summary>
        internal static string Hash(string text) => BitConverter.ToString(System.Security.Cryptography.SHA256.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLowerInvariant();

        /// <summary>Replaces oldValue by newValue; an empty oldValue leaves the text as it is.</summary>
        internal static string Transform(string text, string oldValue, string newValue) => string.IsNullOrEmpty(oldValue) ? text : text.Replace(oldValue, newValue);

        internal static string Transcode(string text, string key, bool encode, bool decode) => TransformUrl(text, key, encode, decode);

        internal static string Wrap(string text, string prefix, string suffix) => prefix + text + suffix;

        internal static string Unwrap(string text, string prefix, string suffix) => text.StartsWith(prefix) && text.EndsWith(suffix) && text.Length >= prefix.Length + suffix.Length ? text.Substring(prefix.Length, text.Length - prefix.Length - suffix.Length) : text;
    }

    /// <summary>Id of a Bluebeam file.</summary>
    internal sealed class EntryIdReader
    {
        internal static long Invoke(FolderEntry entry) => entry.id;
    }

    /// <summary>Name of a Bluebeam file.</summary>
    internal sealed class FolderEntryNameReader
    {
        internal static string Invoke(FolderEntry entry) => entry.name;
    }

    /// <summary>Metadata of a Bluebeam file.</summary>
    internal sealed class EntryMetadataReader
    {
        internal static object Invoke(FolderEntry entry) => entry.metadata;
    }

    /// <summary>Whether a Bluebeam file is checked out.</summary>
    internal sealed class EntryStateReader
    {
        internal static bool Invoke(FolderEntry entry) => entry.checkedOut;
    }

    /// <summary>Whether a Bluebeam file is locked.</summary>
    internal sealed class FolderEntryLockedReader
    {
        internal static bool Invoke(FolderEntry entry) => entry.locked;
    }

    /// <summary>Path of a Bluebeam folder.</summary>
    internal sealed class BluebeamFolderPathReader
    {
        internal static string Invoke(BluebeamFolder folder) => folder.path;
    }

    /// <summary>Sets the local file to remove after the sync.</summary>
    internal sealed class CleanupFileSetter
    {
        internal static void Call(CloudFileIntegration integration, string path) => integration.DownloadFile_ToCleanup = path;
    }

    /// <summary>Logger of a file-sharing manager.</summary>
    internal sealed class CachedConnectionBaseManagerLoggerReader
    {
        internal static WelvaVia.Logging.Logger Invoke(CachedConnectionBase manager) => manager.ManagerLogger;
    }

    /// <summary>Sets the logger of a file-sharing manager.</summary>
    internal sealed class CachedConnectionBaseManagerLoggerSetter
    {
        internal static void Invoke(CachedConnectionBase manager, WelvaVia.Logging.Logger logger) => manager.ManagerLogger = logger;
    }

    /// <summary>Sets the connection data of a file-sharing manager.</summary>
    internal sealed class ConnectionDataSetter
    {
        internal static void Call(CachedConnectionBase manager, ClientConfig config) => manager.ConnectionData = config;
    }

    internal sealed partial class LogWriter
    {
        /// <summary>Writes a formatted debug line.</summary>
        internal static void Invoke(WelvaVia.Logging.Logger logger, string format, object[] args) => logger.DebugFormat(format, args);
        internal static void Call(WelvaVia.Logging.Logger logger, string format, object arg0, object arg1) => logger.DebugFormat(format, arg0, arg1);
    }

    /// <summary>Token of the file-sharing connection data.</summary>
    internal sealed class CacheValueGetter
    {
        internal static AccessToken Invoke(ClientConfig config) => config.Token;
    }

    /// <summary>Sets the token of the file-sharing connection data.</summary>
    internal sealed class ClientConfigTokenSetter
    {
        internal static void Invoke(ClientConfig config, AccessToken token) => config.Token = token;
    }

    /// <summary>Callback URL of the file-sharing connection data (null when the sync service supplies the sign-in).</summary>
    internal sealed class ClientConfigCallBackUrlReader
    {
        internal static string Invoke(ClientConfig config) => config.CallBackUrl;
    }

    /// <summary>Account (subdomain) of the file-sharing connection data.</summary>
    internal sealed class ClientConfigSubDomainReader
    {
        internal static string Invoke(ClientConfig config) => config.SubDomain;
    }

    /// <summary>Refresh token of a file-sharing token.</summary>
    internal sealed class AccessTokenRefreshTokenReader
    {
        internal static string Invoke(AccessToken token) => token.RefreshToken;
    }

    /// <summary>Kind of a file-sharing entry.</summary>
    internal sealed class EntryKindReader
    {
        internal static ItemType Invoke(FileEntry entry) => entry.GetItemType();
    }

    /// <summary>Marks a file-sharing entry as to be deleted.</summary>
    internal sealed class EntryDeleter
    {
        internal static void Invoke(FileEntry entry) => entry.HasPendingDeletion = true;
    }

    /// <summary>Id of a file-sharing item.</summary>
    internal sealed class FileItemIdReader
    {
        internal static string Invoke(FileItem item) => item.Id;
    }

    /// <summary>Folder a file-sharing item is in.</summary>
    internal sealed class FolderIdConverter
    {
        internal static FileItem.FolderReference Invoke(FileItem item) => item.Parent;
    }

    /// <summary>Items of a file-sharing search.</summary>
    internal sealed class FolderSearchResultValueReader
    {
        internal static IEnumerable<FileItem> Invoke(FolderSearchResult result) => result.value;
    }

    /// <summary>Status of a file-sharing reply.</summary>
    internal sealed class StatusCodeReader
    {
        internal static int Invoke(RootFolder folder) => folder.StatusCode;
    }

    /// <summary>What the user may do in a file-sharing folder.</summary>
    internal sealed class RootFolderInfoReader
    {
        internal static FolderAccessInfo Invoke(RootFolder folder) => folder.Info;
    }

    /// <summary>The folder access is known.</summary>
    internal sealed class ValueChecker
    {
        internal static bool Invoke(FolderAccessInfo info) => info != null;
    }

    /// <summary>Folders may be added to the folder.</summary>
    internal sealed class FolderAccessInfoCanAddFolderReader
    {
        internal static bool Invoke(FolderAccessInfo info) => info.CanAddFolder;
    }

    /// <summary>Account (subdomain) of the file-sharing settings.</summary>
    internal sealed class ShareFileSubdomainReader
    {
        internal static string Invoke(CitrixSharefileConnectionSettings settings) => settings.Subdomain;
    }
}

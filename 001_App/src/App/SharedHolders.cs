using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using WelvaVia.Logging;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.WindowsSync;
using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
namespace App
{
    /// <summary>Sets whether a Procore project is active.</summary>
    internal sealed class Project2ActiveSetter
    {
        internal static void Invoke(Project2 project, bool value) => project.active = value;
    }

    /// <summary>Base64 text of bytes.</summary>
    internal sealed class Base64Encoder
    {
        internal static string Call(byte[] bytes) => Convert.ToBase64String(bytes);
        internal static string Invoke(byte[] bytes) => Convert.ToBase64String(bytes);
    }

    /// <summary>Appends text to a string builder.</summary>
    internal sealed class StringBuilderAppender
    {
        internal static StringBuilder Invoke(StringBuilder builder, string text) => builder.Append(text);
        internal static StringBuilder Call(StringBuilder builder, string text) => builder.Append(text);
        internal static StringBuilder Get(StringBuilder builder, string text) => builder.Append(text);
        internal static StringBuilder Append(StringBuilder builder, string text) => builder.Append(text);
        internal static StringBuilder Begin(StringBuilder builder, string text) => builder.Append(text);
    }

    /// <summary>Sets the version identifier of a file entry.</summary>
    internal sealed class FileEntry4VersionIdentifierSetter
    {
        internal static void Invoke(FileEntry4 entry, string version) => entry.VersionIdentifier = version;
        internal static void SetHash(FileEntry4 entry, string version) => entry.VersionIdentifier = version;
        internal static void SetPath(FileEntry4 entry, string version) => entry.VersionIdentifier = version;
    }

    /// <summary>New empty string map.</summary>
    internal sealed class StringMapFactory
    {
        internal static Dictionary<string, string> Invoke() => new Dictionary<string, string>();
        internal static Dictionary<string, string> Call() => new Dictionary<string, string>();
        internal static Dictionary<string, string> Create() => new Dictionary<string, string>();
        internal static Dictionary<string, string> CreateDictionary() => new Dictionary<string, string>();
        internal static Dictionary<string, string> Get() => new Dictionary<string, string>();
        internal static Dictionary<string, string> NewDictionary() => new Dictionary<string, string>();
    }

    /// <summary>Display name of a submittal item.</summary>
    internal sealed class SubmittalItemDisplayNameReader
    {
        internal static string Invoke(SubmittalItem item) => item.DisplayName;
    }

    /// <summary>Current revision of a drawing.</summary>
    internal sealed class Drawing2CurrentRevisionReader
    {
        internal static DrawingRevision Invoke(Drawing2 drawing) => drawing.current_revision;
    }

    /// <summary>The assembly at a path, loaded.</summary>
    internal sealed class AssemblyLoader
    {
        internal static System.Reflection.Assembly Invoke(string path) => System.Reflection.Assembly.LoadFrom(path);
    }

    /// <summary>Sets the end time of a folder log.</summary>
    internal sealed class FileSyncFolderLogEndTimeSetter
    {
        internal static void Invoke(FileSyncFolderLog log, DateTime? value) => log.EndTime = value;
    }

    /// <summary>User name of Azure Blob settings.</summary>
    internal sealed class AzureBlobConnectionSettingsUsernameReader
    {
        internal static string Invoke(AzureBlobConnectionSettings settings) => settings.Username;
    }

    /// <summary>Logger of a cloud file integration.</summary>
    internal sealed class CloudFileIntegrationLogReader
    {
        internal static Logger Call(CloudFileIntegration integration) => integration.Log;
    }

    /// <summary>Sets the source file id of a file entry.</summary>
    internal sealed class FileEntry4SourceFileIdSetter
    {
        internal static void Invoke(FileEntry4 entry, string fileId) => entry.SourceFileId = fileId;
    }

    /// <summary>Sets the subdomain of a client configuration.</summary>
    internal sealed class ClientConfigSubDomainSetter
    {
        internal static void Invoke(ClientConfig config, string subDomain) => config.SubDomain = subDomain;
    }

    /// <summary>Downloaded file to clean up of a file sync integration.</summary>
    internal sealed class FileSyncIntegrationDownloadFileToCleanupReader
    {
        internal static string Call(FileSyncIntegration integration) => integration.DownloadFile_ToCleanup;
    }

    /// <summary>Looks up the values of an HTTP header.</summary>
    internal sealed class HeaderValuesLookup
    {
        internal static bool Call(HttpHeaders headers, string name, ref IEnumerable<string> values) => headers.TryGetValues(name, out values);
    }

    /// <summary>Urls of a photo; Invoke reads its title.</summary>
    internal sealed class SharedHolder091
    {
        internal static FileUrlSet Execute(FileMetadata4 photo) => photo.Urls;
        internal static string Invoke(FileMetadata4 photo) => photo.Title;
    }

    /// <summary>Results of a field query.</summary>
    internal sealed class FieldQueryResultResultsReader
    {
        internal static List<FieldDefinition2> Invoke(FieldQueryResult result) => result.Results;
    }

    /// <summary>Reference of an RFI.</summary>
    internal sealed class Issue5ReferenceReader
    {
        internal static string Invoke(Issue5 issue) => issue.Reference;
        internal static string Get(Issue5 issue) => issue.Reference;
    }

    /// <summary>New empty cached item list.</summary>
    internal sealed class CachedItemListFactory
    {
        internal static List<CachedItem> Call() => new List<CachedItem>();
        internal static List<CachedItem> Get() => new List<CachedItem>();
    }

    /// <summary>Runs a dynamic call site target.</summary>
    internal sealed class CallSiteTargetInvoker
    {
        internal static object Invoke(Func<CallSite, object, object> target, CallSite site, object value) => target(site, value);
    }

    /// <summary>Value of a nullable number, or a default.</summary>
    internal sealed class LongOrDefaultReader
    {
        internal static long Get(ref long? value, int defaultValue) => value.GetValueOrDefault(defaultValue);
        internal static long Call(ref long? value, int defaultValue) => value.GetValueOrDefault(defaultValue);
    }

    /// <summary>Writes a warning message with two arguments.</summary>
    internal sealed class TwoValueWarningLogger
    {
        internal static void Invoke(Logger logger, string format, object arg0, object arg1) => logger.WarnFormat(format, arg0, arg1);
    }

    /// <summary>Formats text with a format provider.</summary>
    internal sealed class ProviderTextFormatter
    {
        internal static string Format(IFormatProvider provider, string format, params object[] args) => string.Format(provider, format, args);
    }

    /// <summary>Logger of a client configuration.</summary>
    internal sealed class ClientConfigLoggerReader
    {
        internal static Logger Invoke(ClientConfig config) => config.Logger;
    }

    /// <summary>Value of a nullable date, or the default date.</summary>
    internal sealed class DateOrDefaultReader
    {
        internal static DateTime Invoke(ref DateTime? value) => value.GetValueOrDefault();
        internal static DateTime Call(ref DateTime? value) => value.GetValueOrDefault();
    }

    /// <summary>File name separator of a Procore configuration.</summary>
    internal sealed class ProcoreConfigFileNameSeparatorReader
    {
        internal static string Invoke(ProcoreConfig config) => config.FileNameSeparator;
    }

    /// <summary>Attach time of a Procore attachment.</summary>
    internal sealed class Attachment2AttachedAtReader
    {
        internal static DateTime Invoke(Attachment2 attachment) => attachment.attached_at;
    }

    /// <summary>Joins strings end to end.</summary>
    internal sealed class StringConcatenator
    {
        internal static string Call(string[] parts) => string.Concat(parts);
        internal static string Concat(string[] parts) => string.Concat(parts);
        internal static string Invoke(string[] parts) => string.Concat(parts);
        internal static string Join(string[] parts) => string.Concat(parts);
    }

    /// <summary>Enumerator of a sequence.</summary>
    internal sealed class SequenceEnumeratorSource
    {
        internal static IEnumerator<T> Call<T>(IEnumerable<T> items) => items.GetEnumerator();
    }

    /// <summary>Sets the review status of a storage item.</summary>
    internal sealed class StorageItemReviewStatusSetter
    {
        internal static void Set(StorageItem item, string status) => item.ReviewStatus = status;
    }

    /// <summary>Sets the display name of a cached item.</summary>
    internal sealed class CachedItemDisplayNameSetter
    {
        internal static void Invoke(CachedItem item, string name) => item.DisplayName = name;
    }

    /// <summary>Name of a Forge project.</summary>
    internal sealed class ForgeProjectNameReader
    {
        internal static string Invoke(ForgeProject project) => project.Name;
        internal static string Call(ForgeProject project) => project.Name;
    }

    /// <summary>Writes a warning message.</summary>
    internal sealed class ObjectWarningLogger
    {
        internal static void Invoke(Logger logger, object message) => logger.Warn(message);
        internal static void Call(Logger logger, object message) => logger.Warn(message);
        internal static void Log(Logger logger, object message) => logger.Warn(message);
        internal static void Warn(Logger logger, object message) => logger.Warn(message);
    }

    /// <summary>Sets the token type of a token response.</summary>
    internal sealed class TokenResponse2TokenTypeSetter
    {
        internal static void Invoke(TokenResponse2 token, string tokenType) => token.TokenType = tokenType;
    }

    /// <summary>Title of an issue type.</summary>
    internal sealed class IssueType2TitleReader
    {
        internal static string Call(IssueType2 type) => type.Title;
        internal static string Invoke(IssueType2 type) => type.Title;
    }

    /// <summary>Row index of an issue.</summary>
    internal sealed class Issue2TempRowIndesReader
    {
        internal static int Run(Issue2 issue) => issue.TempRowIndes;
        internal static int Invoke(Issue2 issue) => issue.TempRowIndes;
    }

    /// <summary>Seconds since the Unix epoch.</summary>
    internal sealed class UnixSecondsReader
    {
        internal static long Invoke(ref DateTimeOffset time) => time.ToUnixTimeSeconds();
        internal static long Call(ref DateTimeOffset time) => time.ToUnixTimeSeconds();
    }

    /// <summary>Sets the largest message size of a binding.</summary>
    internal sealed class BasicHttpBindingMaxReceivedMessageSizeSetter
    {
        internal static void Apply(System.ServiceModel.BasicHttpBinding binding, long size) => binding.MaxReceivedMessageSize = size;
    }

    /// <summary>Vendor of a contract.</summary>
    internal sealed class ContractVendorReader
    {
        internal static VendorRef Invoke(Contract contract) => contract.Vendor;
    }

    /// <summary>Token refresh callback of a Forge session.</summary>
    internal sealed class ForgeSessionRefreshAuthenticationTokenReader
    {
        internal static Func<bool> Invoke(ForgeSession session) => session.RefreshAuthenticationToken;
    }
}

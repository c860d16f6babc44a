using System.Collections.Generic;
using System.Drawing;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
namespace App
{
    /// <summary>Stores the access token of a token response.</summary>
    internal sealed class AccessTokenWriter
    {
        internal static void Invoke(TokenResponse2 token, SecureString value) => token.AccessToken = value;
    }

    /// <summary>Sets the type of an attachment.</summary>
    internal sealed class AttachmentTypeSetter
    {
        internal static void Invoke(Attachment2 attachment, ProcoreEnums.ProcoreAttachmentType type) => attachment.type = type;
        internal static void Invoke(CachedItem item, AttachmentType type) => item.Type = type;
        internal static void Access(SubmittalItem item, AttachmentType type) => item.Type = type;
    }

    /// <summary>Sets the API key of a request.</summary>
    internal sealed class AuthApiKeyBinder
    {
        internal static void Invoke(AuthenticationRequest request, string apiKey) => request.ApiKey = apiKey;
    }

    /// <summary>Sets the authorization token of a transfer request.</summary>
    internal sealed class AuthorizationTokenBinder
    {
        internal static void Invoke(FileTransferRequest request, string token) => request.AuthorizationToken = token;
    }

    /// <summary>Sets the region of S3 settings.</summary>
    internal sealed class AwsRegionSetter
    {
        internal static void Invoke(Talnelia._360Sync.Platform.AWSS3ConnectionSettings settings, string value) => settings.Region = value;
    }

    /// <summary>Sets the display name of S3 settings.</summary>
    internal sealed class AwsDisplayNameSetter
    {
        internal static void Invoke(Talnelia._360Sync.Platform.AWSS3ConnectionSettings settings, string value) => settings.DisplayName = value;
    }

    /// <summary>Sets the access key of S3 settings.</summary>
    internal sealed class AwsAccessKeySetter
    {
        internal static void Invoke(Talnelia._360Sync.Platform.AWSS3ConnectionSettings settings, string value) => settings.AccessKey = value;
    }

    /// <summary>Sets the background image layout of a control.</summary>
    internal sealed class BackgroundImageLayoutAccessor
    {
        internal static void Invoke(Control control, ImageLayout layout) => control.BackgroundImageLayout = layout;
    }

    /// <summary>Sets the id of a folder.</summary>
    internal sealed class ProjectFolderIdSetter
    {
        internal static void Invoke(ProjectFolder folder, string id) => folder.Id = id;
    }

    /// <summary>Sets the buffer size limit of a binding.</summary>
    internal sealed class BindingLimitSetter
    {
        internal static void Apply(System.ServiceModel.BasicHttpBinding binding, int value) => binding.MaxBufferSize = value;
    }

    /// <summary>Sets the text encoding of a binding.</summary>
    internal sealed class BindingOptionSetter
    {
        internal static void Apply(System.ServiceModel.BasicHttpBinding binding, System.Text.Encoding encoding) => binding.TextEncoding = encoding;
    }

    /// <summary>Sets the local path of a folder record.</summary>
    internal sealed class FolderPathSetter
    {
        internal static void Set(FolderInfo folder, string path) => folder.path = path;
    }

    /// <summary>Sets the display name of Azure Blob settings.</summary>
    internal sealed class AzureDisplayNameSetter
    {
        internal static void Invoke(Talnelia._360Sync.Platform.AzureBlobConnectionSettings settings, string value) => settings.DisplayName = value;
    }

    /// <summary>Sets the base address of an HTTP client.</summary>
    internal sealed class BaseAddressSetter
    {
        internal static void Call(System.Net.Http.HttpClient client, System.Uri address) => client.BaseAddress = address;
    }

    /// <summary>Sets the type of a command component.</summary>
    internal sealed class ComponentTypeSetter
    {
        internal static void Invoke(ComponentInfo component, string type) => component.type = type;
    }

    /// <summary>Sets the responses-only option of an RFI filter.</summary>
    internal sealed class BoolOptionSetter
    {
        internal static void Invoke(RfiFilter filter, bool value) => filter.ResponsesOnly = value;
    }

    /// <summary>Writes a byte into native memory.</summary>
    internal sealed class ByteAtWriter
    {
        internal static void Invoke(System.IntPtr pointer, int offset, byte value) => Marshal.WriteByte(pointer, offset, value);
    }

    /// <summary>Adds a checksum to a list.</summary>
    internal sealed class ChecksumListAdder
    {
        internal static void Invoke(List<UploadManifest.FileChecksum> list, UploadManifest.FileChecksum checksum) => list.Add(checksum);
        internal static void Add(List<UploadManifest.FileChecksum> list, UploadManifest.FileChecksum checksum) => list.Add(checksum);
    }

    /// <summary>Sets the MD5 of a checksum.</summary>
    internal sealed class ChecksumMd5Setter
    {
        internal static void Invoke(UploadManifest.FileChecksum checksum, string value) => checksum.md5 = value;
    }

    /// <summary>Sets the SHA-256 of a checksum.</summary>
    internal sealed class ChecksumSha256Setter
    {
        internal static void Invoke(UploadManifest.FileChecksum checksum, string value) => checksum.sha256 = value;
    }

    /// <summary>Sets the sub-folders of a folder item.</summary>
    internal sealed class ChildrenSetter
    {
        internal static void Invoke(FolderItem folder, FolderItem[] children) => folder.folders = children;
    }

    /// <summary>Sets the client id of the connection data.</summary>
    internal sealed class ClientIdSetter
    {
        internal static void Invoke(ClientConfig config, string clientId) => config.ClientId = clientId;
    }

    /// <summary>Appends items to a list.</summary>
    internal sealed class CollectionAppender
    {
        internal static void Invoke(List<object> list, IEnumerable<object> items) => list.AddRange(items);
    }

    /// <summary>Sets the code of a cost item.</summary>
    internal sealed class CodeWriter
    {
        internal static void Invoke(CostItem item, string code) => item.Code = code;
    }

    /// <summary>Sets whether a column has drop-down validation.</summary>
    internal sealed class DropDownValidationWriter
    {
        internal static void Invoke(FormColumn column, bool value) => column.IsDropDownValidation = value;
    }

    /// <summary>Sets the company id of a transfer request.</summary>
    internal sealed class CompanyIdBinder
    {
        internal static void Invoke(FileTransferRequest request, string companyId) => request.CompanyId = companyId;
    }

    /// <summary>Writes a 16-bit value into native memory.</summary>
    internal sealed class CompressionLevel
    {
        internal static void Invoke(System.IntPtr pointer, int value) => Marshal.WriteInt16(pointer, (short)value);
    }

    /// <summary>Removes the entry under a key.</summary>
    internal sealed class ConnectionRemover
    {
        internal static bool Invoke<TKey, TValue>(Dictionary<TKey, TValue> connections, TKey key) => connections.Remove(key);
    }

    /// <summary>Sets the content of a request.</summary>
    internal sealed class ContentSetter
    {
        internal static void SetContent(HttpRequestMessage message, HttpContent content) => message.Content = content;
    }

    /// <summary>Sets the logger of the connection data.</summary>
    internal sealed class ConfigLoggerSetter
    {
        internal static void Invoke(ClientConfig config, WelvaVia.Logging.Logger logger) => config.Logger = logger;
    }

    /// <summary>Sets a value under a key.</summary>
    internal sealed class DictionaryWriter2
    {
        internal static void Call<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue value) => dictionary[key] = value;
        internal static void Apply<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue value) => dictionary[key] = value;
        internal static void Add<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue value) => dictionary[key] = value;
        internal static void Set<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue value) => dictionary[key] = value;
        internal static void Invoke<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue value) => dictionary[key] = value;
        internal static void Run<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue value) => dictionary[key] = value;
        internal static void Get<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue value) => dictionary[key] = value;
    }

    /// <summary>Sets the required-on-site date of a submittal log.</summary>
    internal sealed class RequiredOnSiteDateSetter
    {
        internal static void Invoke(SubmittalLog log, System.DateTime date) => log.RequiredOnSiteDate = date;
    }

    /// <summary>Sets the current project of a Procore client.</summary>
    internal sealed class CurrentProjectSetter
    {
        internal static void Invoke(ApiClient2 client, Project2 project) => client.CurrentProject = project;
    }

    /// <summary>Stores a value in an application domain.</summary>
    internal sealed class DataSetter
    {
        internal static void SetData(System.AppDomain domain, string name, object value) => domain.SetData(name, value);
    }

    /// <summary>Sets the date format of serializer settings.</summary>
    internal sealed class DateFormatSetter
    {
        internal static void Call(Newtonsoft.Json.JsonSerializerSettings settings, string format) => settings.DateFormatString = format;
    }

    /// <summary>Sets the due date of a submittal log.</summary>
    internal sealed class DateParameterBinderC
    {
        internal static void Invoke(SubmittalLog log, System.DateTime date) => log.DueDate = date;
    }

    /// <summary>Sets the last modified time of a cached item.</summary>
    internal sealed class DateSetter
    {
        internal static void Invoke(CachedItem item, System.DateTime? date) => item.LastModifiedTime = date;
    }

    /// <summary>Resets a date to its default.</summary>
    internal sealed class DateTimeResetter
    {
        internal static void ResetValue(ref System.DateTime value) => value = default;
    }

    /// <summary>Sets the time zone handling of serializer settings.</summary>
    internal sealed class DateTimeZoneSetter
    {
        internal static void Call(Newtonsoft.Json.JsonSerializerSettings settings, Newtonsoft.Json.DateTimeZoneHandling handling) => settings.DateTimeZoneHandling = handling;
    }

    /// <summary>Sets the submittal manager of a submittal log.</summary>
    internal sealed class SubmittalManagerIdSetter
    {
        internal static void Invoke(SubmittalLog log, long id) => log.SubmittalManagerId = id;
    }

    /// <summary>Sets the Procore client of a Procore endpoint.</summary>
    internal sealed class ProcoreConnectionSetter
    {
        internal static void Call(ProcoreSyncConnection connection, ApiClient2 client) => connection.Connection = client;
    }

    /// <summary>Sets the description of a line item.</summary>
    internal sealed class DescriptionWriter
    {
        internal static void Invoke(LineItem item, string description) => item.Description = description;
    }

    /// <summary>Sets the products of a user.</summary>
    internal sealed class DetailFieldsSetter
    {
        internal static void Set(UserProducts user, List<ProductAccess> products) => user.Products = products;
    }

    /// <summary>Sets the user id of a user.</summary>
    internal sealed class DetailIdSetter
    {
        internal static void Set(UserProducts user, string userId) => user.UserId = userId;
    }

    /// <summary>Adds a value under a key.</summary>
    internal sealed class DictionaryAdder
    {
        internal static void Invoke<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, TValue value) => dictionary.Add(key, value);
    }

    /// <summary>Sets a value under a key.</summary>
    internal sealed class DictionaryWriter
    {
        internal static void Set(Dictionary<string, object> dictionary, string key, object value) => dictionary[key] = value;
        internal static void Invoke(Dictionary<string, object> dictionary, string key, object value) => dictionary[key] = value;
        internal static void Add(Dictionary<string, object> dictionary, string key, object value) => dictionary[key] = value;
    }

    /// <summary>Sets the dock style of a control.</summary>
    internal sealed class DockAccessor
    {
        internal static void Invoke(Control control, DockStyle dock) => control.Dock = dock;
    }

    /// <summary>Sets whether a folder item is deleted.</summary>
    internal sealed class DeletedFlagSetter
    {
        internal static void Invoke(FolderItem item, bool value) => item.is_deleted = value;
    }

    /// <summary>Writes a 64-bit value into native memory.</summary>
    internal sealed class LongAtWriter
    {
        internal static void Invoke(System.IntPtr pointer, int offset, long value) => Marshal.WriteInt64(pointer, offset, value);
    }

    /// <summary>Sets the cleanup path of a Procore endpoint.</summary>
    internal sealed class DownloadPathSetter
    {
        internal static void Call(ProcoreSyncConnection connection, string path) => connection.DownloadFile_ToCleanup = path;
    }

    /// <summary>Sets whether a drawing is obsolete.</summary>
    internal sealed class DrawingFlagSetter
    {
        internal static void Invoke(Drawing2 drawing, bool value) => drawing.obsolete = value;
    }

    /// <summary>Sets the connection string of Azure Blob settings.</summary>
    internal sealed class AzureConnectionStringSetter
    {
        internal static void Invoke(Talnelia._360Sync.Platform.AzureBlobConnectionSettings settings, string value) => settings.ConnectionString = value;
    }

    /// <summary>Sets whether a column's drop-down is record specific.</summary>
    internal sealed class RecordSpecificDropdownWriter
    {
        internal static void Invoke(FormColumn column, bool value) => column.IsDropdownRecordSpecific = value;
    }

    /// <summary>Sets the name of file metadata.</summary>
    internal sealed class MetadataNameSetter
    {
        internal static void Set(FileMetadata2 metadata, string name) => metadata.Name = name;
    }

    /// <summary>Sets the revision of a storage item.</summary>
    internal sealed class ItemRevisionSetter
    {
        internal static void Set(StorageItem item, string revision) => item.Revision = revision;
    }

    /// <summary>Sets the formatted issues of import data.</summary>
    internal sealed class EntryWriter
    {
        internal static void Call(ForgeImportData data, List<Issue2> issues) => data.FormattedForgeIssues = issues;
    }

    /// <summary>Sets the detail of an error reply.</summary>
    internal sealed class ErrorMessageWriter
    {
        internal static void Set(ErrorResponse error, string detail) => error.Detail = detail;
    }

    /// <summary>Sets the version number of file metadata.</summary>
    internal sealed class ErrorReporter2
    {
        internal static void Access(FileMetadata2 metadata, int version) => metadata.VersionNumber = version;
    }

    /// <summary>Sets the expiry time of a token response.</summary>
    internal sealed class ExpiryWriter
    {
        internal static void Invoke(TokenResponse2 token, System.DateTime expiresAt) => token.ExpiresAt = expiresAt;
    }

    /// <summary>Sets the properties of a stats track message.</summary>
    internal sealed class ExportFormat
    {
        internal static void SetProperties(alleBex.Licensing.StatsRequestMessages.Track track, alleBex.Licensing.StatsRequestMessages.Properties properties) => track.properties = properties;
    }

    /// <summary>Sets the extension of a command payload.</summary>
    internal sealed class ExtensionSetter
    {
        internal static void Invoke(ExtensionHolder holder, ComponentInfo component) => holder.extension = component;
    }

    /// <summary>Adds a header to a request.</summary>
    internal sealed class RequestHeaderAdder
    {
        internal static void AddHeader(System.Net.Http.Headers.HttpRequestHeaders headers, string name, string value) => headers.Add(name, value);
    }

    /// <summary>Sets the unit of a cost item.</summary>
    internal sealed class FieldWriter01
    {
        internal static void Invoke(CostItem item, string unit) => item.Unit = unit;
    }

    /// <summary>Sets the last sync time of a cost item.</summary>
    internal sealed class FieldWriter02
    {
        internal static void Invoke(CostItem item, string time) => item.LastSyncTime = time;
    }

    /// <summary>Sets the lead time of a submittal log.</summary>
    internal sealed class LeadTimeSetter
    {
        internal static void Invoke(SubmittalLog log, long leadTime) => log.LeadTime = leadTime;
    }

    /// <summary>Sets the integration state of a cost item.</summary>
    internal sealed class IntegrationStateSetter
    {
        internal static void Invoke(CostItem item, string state) => item.IntegrationState = state;
    }

    /// <summary>Sets whether a form column is editable.</summary>
    internal sealed class FlagWriter
    {
        internal static void Invoke(FormColumn column, bool value) => column.IsEditable = value;
    }

    /// <summary>Clears a map.</summary>
    internal sealed class FlagMapCleaner
    {
        internal static void Call<TKey, TValue>(Dictionary<TKey, TValue> map) => map.Clear();
    }

    /// <summary>Sets the display name of a submittal item.</summary>
    internal sealed class SubmittalItemDisplayNameSetter
    {
        internal static void Access(SubmittalItem item, string name) => item.DisplayName = name;
    }

    /// <summary>Sets whether a folder item is private.</summary>
    internal sealed class FolderFlagSetter
    {
        internal static void Invoke(FolderItem item, bool value) => item.@private = value;
    }

    /// <summary>Sets the id of a folder item or RFI folder.</summary>
    internal sealed class FolderIdSetter
    {
        internal static void Invoke(FolderItem item, long id) => item.id = id;
        internal static void Invoke(ConflictPolicy folder, string id) => folder.Id = id;
    }

    /// <summary>Adds a folder to a list.</summary>
    internal sealed class FolderListAdder
    {
        internal static void Invoke(List<ProjectFolder> folders, ProjectFolder folder) => folders.Add(folder);
    }

    /// <summary>Sets the cleanup path of a ShareFile endpoint.</summary>
    internal sealed class CleanupPathWriter
    {
        internal static void Call(FileSyncIntegration integration, string path) => integration.DownloadFile_ToCleanup = path;
    }

    /// <summary>Adds a click handler to a control.</summary>
    internal sealed class ClickHandlerBinder
    {
        internal static void Invoke(Control control, System.EventHandler handler) => control.Click += handler;
    }

}

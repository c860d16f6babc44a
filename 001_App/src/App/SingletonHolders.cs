using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace App
{
    /// <summary>Opens the file at the path with the given mode and access.</summary>
    internal sealed class FileStreamOpener
    {
        internal static FileStream Invoke(string path, FileMode mode, FileAccess access) => File.Open(path, mode, access);
    }

    /// <summary>Copies a managed structure into unmanaged memory.</summary>
    internal sealed class StructureToPointerCopier
    {
        internal static void Invoke(object structure, IntPtr pointer, bool deleteOld) => System.Runtime.InteropServices.Marshal.StructureToPtr(structure, pointer, deleteOld);
    }

    /// <summary>New empty folder list.</summary>
    internal sealed class FolderItemListFactory
    {
        internal static List<FolderItem> Call() => new List<FolderItem>();
    }

    /// <summary>Stores the version array of a project file.</summary>
    internal sealed class ProjectFileFileVersionsSetter
    {
        internal static void Invoke(ProjectFile file, FileVersion2[] versions) => file.file_versions = versions;
    }

    /// <summary>New format cache.</summary>
    internal sealed class FormatCacheFactory
    {
        internal static ApiResponseHandler.FormatCache Invoke() => new ApiResponseHandler.FormatCache();
    }

    /// <summary>Path of an Egnyte folder.</summary>
    internal sealed class Folder2PathReader
    {
        internal static string Invoke(Folder2 folder) => folder.Path;
    }

    /// <summary>Sets the url of an attachment.</summary>
    internal sealed class Attachment2UrlSetter
    {
        internal static void Invoke(Attachment2 attachment, string url) => attachment.url = url;
    }

    /// <summary>Location of the entry assembly.</summary>
    internal sealed class EntryAssemblyLocationReader
    {
        internal static string Invoke() => System.Reflection.Assembly.GetEntryAssembly()?.Location;
    }

    /// <summary>Sets the address line of a project migration record.</summary>
    internal sealed class ProjectMigrationDataAddressLine1Setter
    {
        internal static void Invoke(Talnelia._360Sync.Platform.ProcoreBridge.ProjectMigrationData data, string value) => data.AddressLine1 = value;
    }

    /// <summary>Group at the index of a group collection.</summary>
    internal sealed class GroupCollectionItemReader
    {
        internal static System.Text.RegularExpressions.Group Invoke(System.Text.RegularExpressions.GroupCollection groups, int index) => groups[index];
    }

    /// <summary>Sets the tracked flag of a folder item.</summary>
    internal sealed class FolderItemIsTrackedSetter
    {
        internal static void Invoke(FolderItem item, bool value) => item.is_tracked = value;
    }

    /// <summary>Stored source name of a folder mapping.</summary>
    internal sealed class SyncIndexFolderMappingOriginalSourceNameReader
    {
        internal static string Invoke(Talnelia._360Sync.WindowsSync.SyncIndexFolderMapping mapping) => mapping.OriginalSourceName;
    }

    /// <summary>Runtime type of an object.</summary>
    internal sealed class ObjectTypeReader
    {
        internal static Type Invoke(object value) => value.GetType();
        internal static Type Call(object value) => Invoke(value);
        internal static Type Run(object value) => Invoke(value);
    }

    /// <summary>Value of a JSON property pair.</summary>
    internal sealed class JsonPropertyValueReader
    {
        internal static Newtonsoft.Json.Linq.JToken Call(ref KeyValuePair<string, Newtonsoft.Json.Linq.JToken> entry) => entry.Value;
    }

    /// <summary>Project id of an item-name request.</summary>
    internal sealed class GetItemNameInputProjectIdReader
    {
        internal static string Invoke(Talnelia._360Sync.Platform.ForgeBridge.GetItemNameInput input) => input.ProjectId;
    }

    /// <summary>New empty company list.</summary>
    internal sealed class CompanyInfoListFactory
    {
        internal static List<CompanyInfo> Create() => new List<CompanyInfo>();
    }

    /// <summary>Value of a metadata entry.</summary>
    internal sealed class MetadataEntryValueReader
    {
        internal static string Invoke(MetadataEntry entry) => entry.Value;
    }

    /// <summary>Folder fetched by id through the given fetcher.</summary>
    internal sealed class FolderFetchInvoker
    {
        internal static FolderItem Invoke(Func<long, FolderItem> fetch, long id) => fetch(id);
    }

    /// <summary>Size of a file in bytes.</summary>
    internal sealed class FileInfoLengthReader
    {
        internal static long Call(Alphaleonis.Win32.Filesystem.FileInfo info) => info.Length;
        internal static long Length(Alphaleonis.Win32.Filesystem.FileInfo info) => info.Length;
    }

    /// <summary>Reads the rest of a stream reader.</summary>
    internal sealed class StreamReaderRemainderReader
    {
        internal static string Invoke(StreamReader reader) => reader.ReadToEnd();
    }

    /// <summary>Source hash (version) of an index file.</summary>
    internal sealed class SyncIndexFileSourceVersionReader
    {
        internal static string ReadSourceHash(Talnelia._360Sync.WindowsSync.SyncIndexFile file) => file.SourceVersion;
        internal static string GetSourceHash(Talnelia._360Sync.WindowsSync.SyncIndexFile file) => ReadSourceHash(file);
    }

    /// <summary>Last modified time of a storage item.</summary>
    internal sealed class StorageItemLastModifiedTimeReader
    {
        internal static DateTime Invoke(StorageItem item) => item.LastModifiedTime;
    }

    /// <summary>Current item of a list enumerator.</summary>
    internal sealed class ListEnumeratorCurrentReader
    {
        internal static T Invoke<T>(ref List<T>.Enumerator enumerator) => enumerator.Current;
    }

    /// <summary>Secret key of the S3 settings.</summary>
    internal sealed class AWSS3ConnectionSettingsSecretKeyReader
    {
        internal static string Invoke(Talnelia._360Sync.Platform.AWSS3ConnectionSettings settings) => settings.SecretKey;
    }

    /// <summary>Total seconds of a time span.</summary>
    internal sealed class TimeSpanTotalSecondsReader
    {
        internal static double Invoke(ref TimeSpan value) => value.TotalSeconds;
    }

    /// <summary>File name of a transfer request.</summary>
    internal sealed class FileTransferRequestFileNameReader
    {
        internal static string Invoke(FileTransferRequest request) => request.FileName;
    }

    /// <summary>Joins three strings.</summary>
    internal sealed class ThreeStringConcatenator
    {
        internal static string Call(string first, string second, string third) => string.Concat(first, second, third);
        internal static string Invoke(string first, string second, string third) => Call(first, second, third);
        internal static string Concat(string first, string second, string third) => Call(first, second, third);
        internal static string Run(string first, string second, string third) => Call(first, second, third);
        internal static string Execute(string first, string second, string third) => Call(first, second, third);
        internal static string Combine(string first, string second, string third) => Call(first, second, third);
        internal static string Invoke2(string first, string second, string third) => Call(first, second, third);
    }

    /// <summary>Sets the child items of an RFI folder.</summary>
    internal sealed class ConflictPolicyChildItemsSetter
    {
        internal static void Invoke(ConflictPolicy folder, List<object> items) => folder.ChildItems = items;
        internal static void Access(ConflictPolicy folder, List<object> items) => Invoke(folder, items);
    }

    /// <summary>Sets the id of a custom attribute.</summary>
    internal sealed class CustomAttribute2IdSetter
    {
        internal static void Apply(CustomAttribute2 attribute, string value) => attribute.Id = value;
    }

    /// <summary>Root cause of an issue.</summary>
    internal sealed class Issue2RootCauseIdReader
    {
        internal static string Invoke(Issue2 issue) => issue.RootCauseId;
    }

    /// <summary>Sets the title of a form column.</summary>
    internal sealed class FormColumnTitleSetter
    {
        internal static void Invoke(FormColumn column, string value) => column.Title = value;
    }

    /// <summary>Construction manager of an RFI; Invoke reads its location.</summary>
    internal sealed class SingletonHolder0297
    {
        internal static string Get(Issue5 issue) => issue.ConstructionManagerId;
        internal static Summary Invoke(Issue5 issue) => issue.Location;
    }

    /// <summary>Issue types of a response page.</summary>
    internal sealed class IssueTypeResponseIssueTypesReader
    {
        internal static List<IssueType2> Invoke(IssueTypeResponse page) => page.IssueTypes;
    }

    /// <summary>Size of a file version.</summary>
    internal sealed class FileMetadata2FileSizeReader
    {
        internal static long Invoke(FileMetadata2 metadata) => metadata.FileSize;
    }

    /// <summary>Size of a file in bytes.</summary>
    internal sealed class FileLengthReader
    {
        internal static long Invoke(FileInfo info) => info.Length;
    }

    /// <summary>Id of a folder.</summary>
    internal sealed class FolderItem5IdReader
    {
        internal static string GetId(FolderItem5 folder) => folder.Id;
    }

    /// <summary>Copies bytes from an array into unmanaged memory.</summary>
    internal sealed class BytesToPointerCopier
    {
        internal static void Invoke(byte[] source, int startIndex, IntPtr destination, int length) => System.Runtime.InteropServices.Marshal.Copy(source, startIndex, destination, length);
    }

    /// <summary>Login authorization components of an integration.</summary>
    internal sealed class LoginAuthorizationComponentsReader
    {
        internal static object[] Invoke(Talnelia._360Sync.Platform.Extension.IIntegration integration, Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements connectionType, bool useProcoreSandbox) => integration.GetLoginAuthorizationComponents(connectionType, useProcoreSandbox);
        internal static object[] Read(Talnelia._360Sync.Platform.Extension.IIntegration integration, Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements connectionType, bool useProcoreSandbox) => Invoke(integration, connectionType, useProcoreSandbox);
    }

    /// <summary>Sets the dropdown list of a field option.</summary>
    internal sealed class FieldOption2DropdownListSetter
    {
        internal static void Invoke(FieldOption2 option, Dictionary<string, string> values) => option.DropdownList = values;
    }

    /// <summary>New empty version list.</summary>
    internal sealed class FileMetadata2ListFactory
    {
        internal static List<FileMetadata2> Create() => new List<FileMetadata2>();
    }

    /// <summary>Sets the tab index of a picture box.</summary>
    internal sealed class PictureBoxTabIndexSetter
    {
        internal static void Invoke(System.Windows.Forms.PictureBox box, int value) => box.TabIndex = value;
    }

    /// <summary>Sets the ball-in-court ids of an RFI filter.</summary>
    internal sealed class RfiFilterBallInCourtIdsSetter
    {
        internal static void Invoke(RfiFilter filter, List<string> values) => filter.BallInCourtIds = values;
    }

    /// <summary>Sets the amount of a line item.</summary>
    internal sealed class LineItemAmountSetter
    {
        internal static void Invoke(LineItem item, string value) => item.Amount = value;
    }

    /// <summary>Whether two methods differ.</summary>
    internal sealed class MethodInfoInequality
    {
        internal static bool Invoke(System.Reflection.MethodInfo first, System.Reflection.MethodInfo second) => first != second;
    }

    /// <summary>Id of a cached item.</summary>
    internal sealed class CachedItemIdentifierReader
    {
        internal static string GetId(CachedItem item) => item.Id;
    }

    /// <summary>Sets the issue container id of a location link.</summary>
    internal sealed class IssueLocationLinkIssueContainerIdSetter
    {
        internal static void Invoke(IssueLocationLink link, string value) => link.IssueContainerId = value;
    }

    /// <summary>Upload status of a document upload response.</summary>
    internal sealed class DocumentUploadResponseUploadStatusReader
    {
        internal static string GetStatus(Talnelia.Seldedex.Dto.Document.DocumentUploadResponse response) => response.upload_status;
    }

    /// <summary>New empty version set list.</summary>
    internal sealed class IssuedBadgeListFactory
    {
        internal static List<IssuedBadge> Call() => new List<IssuedBadge>();
    }

    /// <summary>Reads a structure of the given type from unmanaged memory.</summary>
    internal sealed class PointerToStructureReader
    {
        internal static object Invoke(IntPtr pointer, Type type) => System.Runtime.InteropServices.Marshal.PtrToStructure(pointer, type);
    }

    /// <summary>Sets the read-only flag of a folder item.</summary>
    internal sealed class FolderItemReadOnlySetter
    {
        internal static void Invoke(FolderItem item, bool value) => item.read_only = value;
    }

    /// <summary>Value stored under a key.</summary>
    internal sealed class DictionaryItemReader
    {
        internal static TValue Call<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) => dictionary[key];
        internal static TValue Get<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) => Call(dictionary, key);
    }

    /// <summary>Method of the caller.</summary>
    internal sealed class CallerMethodReader
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Reflection.MethodBase Call() => new System.Diagnostics.StackFrame(1).GetMethod();
    }

    /// <summary>Root causes of a response.</summary>
    internal sealed class RootCauseResponseRootCausesReader
    {
        internal static List<RootCause> Invoke(RootCauseResponse response) => response.RootCauses;
    }

    /// <summary>Id of a process.</summary>
    internal sealed class ProcessIdReader
    {
        internal static int Invoke(System.Diagnostics.Process process) => process.Id;
    }

    /// <summary>Id of an issue.</summary>
    internal sealed class Issue2IdReader
    {
        internal static string Invoke(Issue2 issue) => issue.Id;
        internal static string Run(Issue2 issue) => Invoke(issue);
    }

    /// <summary>Resource manager for a type.</summary>
    internal sealed class ComponentResourceManagerFactory
    {
        internal static System.ComponentModel.ComponentResourceManager Call(Type type) => new System.ComponentModel.ComponentResourceManager(type);
    }

    /// <summary>Sets the API secret of an authentication request.</summary>
    internal sealed class AuthenticationRequestApiSecretSetter
    {
        internal static void Invoke(AuthenticationRequest request, string value) => request.ApiSecret = value;
    }

    /// <summary>Server url of the SharePoint settings.</summary>
    internal sealed class SharePointConnectionSettingsServerUrlReader
    {
        internal static string Read(Talnelia._360Sync.Platform.SharePointConnectionSettings settings) => settings.ServerUrl;
    }

    /// <summary>Custom attributes of a tagged record.</summary>
    internal sealed class TaggedRecordCustomAttributesReader
    {
        internal static TCustomAttributes Invoke<TVersion, TSourceFileName, TDescription, TRevision, TCustomAttributes>(TaggedRecord<TVersion, TSourceFileName, TDescription, TRevision, TCustomAttributes> record) => record.customAttributes;
    }

    /// <summary>Splits a string at the separators.</summary>
    internal sealed class StringSplitter
    {
        internal static string[] Invoke(string value, char[] separators) => value.Split(separators);
        internal static string[] Call(string value, char[] separators) => Invoke(value, separators);
        internal static string[] Split(string value, char[] separators) => Invoke(value, separators);
    }

    /// <summary>New empty field definition list.</summary>
    internal sealed class FieldDefinitionListFactory
    {
        internal static List<FieldDefinition> Invoke() => new List<FieldDefinition>();
    }

    /// <summary>Sets the characters an endpoint replaces in names.</summary>
    internal sealed class PathNormalizerBaseCharsToReplaceSetter
    {
        internal static void Invoke(PathNormalizerBase normalizer, char[] characters) => normalizer.CharsToReplace = characters;
    }

    /// <summary>Sets the versions of a storage item.</summary>
    internal sealed class StorageItemVersionsSetter
    {
        internal static void Set(StorageItem item, List<FileMetadata2> versions) => item.Versions = versions;
        internal static void Invoke(StorageItem item, List<FileMetadata2> versions) => Set(item, versions);
    }

    /// <summary>Value of a nullable flag, false when unset.</summary>
    internal sealed class NullableBoolValueReader
    {
        internal static bool Call(ref bool? value) => value.GetValueOrDefault();
        internal static bool Run(ref bool? value) => Call(ref value);
        internal static bool Invoke(ref bool? value) => Call(ref value);
    }

    /// <summary>Permission of a folder listing.</summary>
    internal sealed class FolderListingPermissionReader
    {
        internal static string Invoke(FolderListing listing) => listing.Permission;
    }

    /// <summary>Id of an issue.</summary>
    internal sealed class Issue4IdReader
    {
        internal static int Invoke(Issue4 issue) => issue.Id;
    }

    /// <summary>Sets the container link of the import data.</summary>
    internal sealed class ForgeImportDataContainerIdSetter
    {
        internal static void Call(ForgeImportData data, IssueLocationLink link) => data.ContainerId = link;
    }

    /// <summary>Sets the RFI subject of a project file.</summary>
    internal sealed class ProjectFileRfiSubjectSetter
    {
        internal static void Invoke(ProjectFile file, string value) => file.rfi_subject = value;
    }

    /// <summary>Writes a line to the console.</summary>
    internal sealed class ConsoleLineWriter
    {
        internal static void Invoke(string message) => Console.WriteLine(message);
    }

    /// <summary>User the session acts as.</summary>
    internal sealed class ForgeSessionExecuteAsUserIdReader
    {
        internal static string Invoke(ForgeSession session) => session.ExecuteAsUserId;
    }

    /// <summary>New web client.</summary>
    internal sealed class WebClientFactory
    {
        internal static System.Net.WebClient Invoke() => new System.Net.WebClient();
        internal static System.Net.WebClient Call() => Invoke();
    }

    /// <summary>Description of a contract.</summary>
    internal sealed class ContractDescriptionReader
    {
        internal static string Invoke(Contract contract) => contract.Description;
    }

    /// <summary>Index of the first list item matching the predicate.</summary>
    internal sealed class PredicateIndexFinder
    {
        internal static int Call<T>(List<T> list, Predicate<T> match) => list.FindIndex(match);
        internal static int Invoke<T>(List<T> list, Predicate<T> match) => Call(list, match);
    }

    /// <summary>Value converted to the given type.</summary>
    internal sealed class ValueTypeChanger
    {
        internal static object Invoke(object value, Type type) => System.Convert.ChangeType(value, type);
        internal static object Call(object value, Type type) => Invoke(value, type);
    }

    /// <summary>Copies characters from an array into unmanaged memory.</summary>
    internal sealed class CharsToPointerCopier
    {
        internal static void Invoke(char[] source, int startIndex, IntPtr destination, int length) => System.Runtime.InteropServices.Marshal.Copy(source, startIndex, destination, length);
    }

    /// <summary>Sets the permitted statuses of an issue.</summary>
    internal sealed class Issue2PermittedStatusesSetter
    {
        internal static void Apply(Issue2 issue, System.Collections.ArrayList statuses) => issue.PermittedStatuses = statuses;
    }

    /// <summary>Sets the tracked flag of a project file.</summary>
    internal sealed class ProjectFileIsTrackedSetter
    {
        internal static void Invoke(ProjectFile file, bool value) => file.is_tracked = value;
    }

    /// <summary>Sets the connection of a file sync endpoint.</summary>
    internal sealed class FileSyncIntegrationConnectionSetter
    {
        internal static void Call(FileSyncIntegration integration, ServiceClient2 connection) => integration.Connection = connection;
    }

    /// <summary>Sets the company id of an authentication request.</summary>
    internal sealed class AuthenticationRequestCompanyIdSetter
    {
        internal static void Invoke(AuthenticationRequest request, string value) => request.CompanyId = value;
    }

    /// <summary>Headers of an HTTP response.</summary>
    internal sealed class HttpResponseMessageHeadersReader
    {
        internal static System.Net.Http.Headers.HttpResponseHeaders Invoke(System.Net.Http.HttpResponseMessage response) => response.Headers;
        internal static System.Net.Http.Headers.HttpResponseHeaders Call(System.Net.Http.HttpResponseMessage response) => Invoke(response);
    }

    /// <summary>Sets the custom attributes of a project file.</summary>
    internal sealed class ProjectFileItemCustomAttributesSetter
    {
        internal static void Invoke(ProjectFile file, Dictionary<TypedName, string> values) => file.ItemCustomAttributes = values;
    }

    /// <summary>Runs an action.</summary>
    internal sealed class ActionRunner
    {
        internal static void Invoke(Action action) => action();
        internal static void Run(Action action) => Invoke(action);
    }

    /// <summary>Current item of an enumerator.</summary>
    internal sealed class IEnumeratorCurrentReader
    {
        internal static object Invoke(System.Collections.IEnumerator enumerator) => enumerator.Current;
    }

    /// <summary>Sets the target folder of a Glue upload.</summary>
    internal sealed class GlueUploadBuilderGlueTargetFolderGuidSetter
    {
        internal static void Apply(GlueUploadBuilder builder, string folderGuid) => builder.GlueTargetFolderGuid = folderGuid;
    }

    /// <summary>New not-implemented exception.</summary>
    internal sealed class NotImplementedExceptionFactory
    {
        internal static NotImplementedException Invoke() => new NotImplementedException();
        internal static NotImplementedException Call() => Invoke();
    }

    /// <summary>Name of a vault folder.</summary>
    internal sealed class VaultFolderDtoNameReader
    {
        internal static string Invoke(Autodesk.Vault.Abstractions.VaultFolderDto folder) => folder.Name;
    }

    /// <summary>New empty field option map.</summary>
    internal sealed class FieldOption2MapFactory
    {
        internal static Dictionary<string, FieldOption2> Call() => new Dictionary<string, FieldOption2>();
    }

    /// <summary>Id of a contract.</summary>
    internal sealed class ContractIdReader
    {
        internal static long Invoke(Contract contract) => contract.Id;
    }

    /// <summary>Lead time of a submittal.</summary>
    internal sealed class SubmittalLeadTimeReader
    {
        internal static long? Invoke(Submittal submittal) => submittal.LeadTime;
    }

    /// <summary>Sets the responses-only flag of an item filter.</summary>
    internal sealed class ItemFilterResponsesOnlySetter
    {
        internal static void Access(ItemFilter filter, bool value) => filter.ResponsesOnly = value;
    }

    /// <summary>Sets the local file path of a Glue upload.</summary>
    internal sealed class GlueUploadBuilderFileFullPathSetter
    {
        internal static void Apply(GlueUploadBuilder builder, string fileFullPath) => builder.FileFullPath = fileFullPath;
    }

    /// <summary>Version information of this program's assembly.</summary>
    internal sealed class SingletonHolder0716
    {
        internal static System.Diagnostics.FileVersionInfo Invoke() => System.Diagnostics.FileVersionInfo.GetVersionInfo(typeof(SingletonHolder0716).Assembly.Location);
    }

    /// <summary>Lifetime in seconds of a token record.</summary>
    internal sealed class TokenRecordExpiresInReader
    {
        internal static int Read(TokenRecord record) => record.ExpiresIn;
    }

    /// <summary>Hash of the data.</summary>
    internal sealed class HashComputer
    {
        internal static byte[] Invoke(System.Security.Cryptography.HashAlgorithm algorithm, byte[] data) => algorithm.ComputeHash(data);
        internal static byte[] ComputeHash(System.Security.Cryptography.HashAlgorithm algorithm, byte[] data) => Invoke(algorithm, data);
    }

    /// <summary>Sets the id of a submittal item.</summary>
    internal sealed class SubmittalItemIdSetter
    {
        internal static void Access(SubmittalItem item, string value) => item.Id = value;
    }

    /// <summary>Sets the authorization token of a Glue connection.</summary>
    internal sealed class GlueConnectionBuilderAuthorizationTokenSetter
    {
        internal static void Apply(GlueConnectionBuilder builder, string authorizationToken) => builder.AuthorizationToken = authorizationToken;
    }

    /// <summary>Name of a stored file.</summary>
    internal sealed class StoredFileNameReader
    {
        internal static string Invoke(StoredFile file) => file.name;
    }

    /// <summary>Type of a resource link.</summary>
    internal sealed class ResourceLinkTypeReader
    {
        internal static string Get(ResourceLink link) => link.Type;
        internal static string Invoke(ResourceLink link) => Get(link);
    }

    /// <summary>Sets the update date of a file version.</summary>
    internal sealed class FileVersion2UpdatedAtSetter
    {
        internal static void Invoke(FileVersion2 version, DateTime? value) => version.updated_at = value;
    }

    /// <summary>Header value of a web response.</summary>
    internal sealed class WebResponseHeaderReader
    {
        internal static string Invoke(System.Net.WebResponse response, string name) => response.Headers[name];
    }

    /// <summary>New HTTP client.</summary>
    internal sealed class HttpClientCreator
    {
        internal static System.Net.Http.HttpClient Get() => new System.Net.Http.HttpClient();
        internal static System.Net.Http.HttpClient Invoke() => Get();
        internal static System.Net.Http.HttpClient Create() => Get();
    }

    /// <summary>Title of an issue.</summary>
    internal sealed class Issue2TitleReader
    {
        internal static string Invoke(Issue2 issue) => issue.Title;
    }

    /// <summary>Bytes of a text in the given encoding.</summary>
    internal sealed class TextBytesEncoder
    {
        internal static byte[] Apply(System.Text.Encoding encoding, string text) => encoding.GetBytes(text);
    }

    /// <summary>Creation date of a submittal.</summary>
    internal sealed class Submittal2CreatedAtReader
    {
        internal static DateTime Read(Submittal2 submittal) => submittal.CreatedAt;
        internal static DateTime Invoke(Submittal2 submittal) => Read(submittal);
    }

    /// <summary>Files of a folder.</summary>
    internal sealed class DocumentFolderFilesReader
    {
        internal static IEnumerable<DocumentFile> GetFiles(DocumentFolder folder) => folder.Files;
    }

    /// <summary>Lifetime in seconds of a token response.</summary>
    internal sealed class TokenResponse3ExpiresInReader
    {
        internal static int Resolve(TokenResponse3 response) => response.ExpiresIn;
    }

    /// <summary>Joins two strings.</summary>
    internal sealed class SingletonHolder0849
    {
        internal static string Call(string first, string second) => string.Concat(first, second);
        internal static string Invoke(string first, string second) => Call(first, second);
        internal static string Invoke2(string first, string second) => Call(first, second);
        internal static string Create(string first, string second) => Call(first, second);
        internal static string Combine(string first, string second) => Call(first, second);
        internal static string Format(string first, string second) => Call(first, second);
        internal static string Run(string first, string second) => Call(first, second);
        internal static string Concat(string first, string second) => Call(first, second);
        internal static string Resolve(string first, string second) => Call(first, second);
        internal static string Get(string first, string second) => Call(first, second);
    }

    /// <summary>Address parsed from a text.</summary>
    internal sealed class TextToUriConverter
    {
        internal static Uri Call(string address) => new Uri(address);
    }
}

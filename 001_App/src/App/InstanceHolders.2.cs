using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.DataSources;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
using WelvaVia.Logging;

namespace App
{
    internal sealed class CollaboratorInfoLoginReader
    {
        /// <summary>Login of the collaborator.</summary>
        internal static string Invoke(CollaboratorInfo collaborator) => collaborator.Login;
    }

    internal sealed class ApiClient2AuthServiceReader
    {
        /// <summary>Authentication service of the client.</summary>
        internal static OAuthClient Invoke(ApiClient2 client) => client.AuthService;
        internal static OAuthClient Call(ApiClient2 client) => client.AuthService;
        internal static OAuthClient Get(ApiClient2 client) => client.AuthService;
        internal static OAuthClient GetSettings(ApiClient2 client) => client.AuthService;
    }

    internal sealed class CustomAttribute2ValueReader
    {
        /// <summary>Value of the attribute.</summary>
        internal static string Call(CustomAttribute2 attribute) => attribute.Value;
        internal static string Invoke(CustomAttribute2 attribute) => attribute.Value;
    }

    internal sealed class SubmittalItemCategoryIdReader
    {
        /// <summary>The category the record belongs to.</summary>
        internal static string Call(SubmittalItem record) => record.CategoryId;
    }

    internal sealed class FileEntryMapEnumeratorSource
    {
        /// <summary>Enumerator over the dictionary.</summary>
        internal static Dictionary<string, FileEntry4>.Enumerator Invoke(Dictionary<string, FileEntry4> entries) => entries.GetEnumerator();
    }

    internal sealed class FieldDefinition2IdReader
    {
        /// <summary>Id of the field definition.</summary>
        internal static string Invoke(FieldDefinition2 field) => field.Id;
    }

    internal sealed class GlueUploadBuilderApiKeySetter
    {
        /// <summary>Sets the builder's API key.</summary>
        internal static void Apply(GlueUploadBuilder builder, string value) => builder.ApiKey = value;
    }

    internal sealed class SubmittalLogTypeSetter
    {
        /// <summary>Sets the log's type.</summary>
        internal static void Invoke(SubmittalLog log, string value) => log.Type = value;
    }

    internal sealed class Issue2LbsLocationSetter
    {
        /// <summary>Sets the issue's location.</summary>
        internal static void Apply(Issue2 issue, string value) => issue.LbsLocation = value;
    }

    internal sealed class MultipartContentAdder
    {
        /// <summary>Adds the content to the form.</summary>
        internal static void Invoke(MultipartFormDataContent form, HttpContent content) => form.Add(content);
    }

    internal sealed class SyncStatisticsExecutionFinishReader
    {
        /// <summary>Finish time of the statistics.</summary>
        internal static DateTime Invoke(FileSync.SyncStatistics statistics) => statistics.ExecutionFinish;
    }

    internal sealed class CostCodeDetailCodeReader
    {
        /// <summary>Code of the cost code detail.</summary>
        internal static string Call(CostCodeDetail detail) => detail.Code;
    }

    internal sealed class IssueCustomFieldIdReader
    {
        /// <summary>Id of the field.</summary>
        internal static long Invoke(IssueCustomField field) => field.Id;
    }

    internal sealed class InstanceHolder10011
    {
        /// <summary>Sends the request.</summary>
        internal static Task<HttpResponseMessage> Send(HttpClient client, HttpRequestMessage request) => client.SendAsync(request);
        internal static Task<HttpResponseMessage> Call(HttpClient client, HttpRequestMessage request) => client.SendAsync(request);
    }

    internal sealed class WindowsIconReader
    {
        /// <summary>Default brand icon.</summary>
        internal static Icon Call() => ImageResources._360Sync_Windows_Icon;
    }

    internal sealed class HttpResponseMessageContentReader
    {
        /// <summary>Content of the response.</summary>
        internal static HttpContent Invoke(HttpResponseMessage response) => response.Content;
        internal static HttpContent Call(HttpResponseMessage response) => response.Content;
    }

    internal sealed class ApiClient2CurrentCompanyReader
    {
        /// <summary>Current company of the client.</summary>
        internal static AppGroup Invoke(ApiClient2 client) => client.CurrentCompany;
        internal static AppGroup Get(ApiClient2 client) => client.CurrentCompany;
        internal static AppGroup GetCompany(ApiClient2 client) => client.CurrentCompany;
        internal static AppGroup Resolve(ApiClient2 client) => client.CurrentCompany;
    }

    internal sealed class WebExceptionResponseReader
    {
        /// <summary>Response of the web exception.</summary>
        internal static WebResponse Invoke(WebException exception) => exception.Response;
    }

    internal sealed class TypedNameNameSetter
    {
        /// <summary>Sets the key's name.</summary>
        internal static void Invoke(TypedName key, string value) => key.Name = value;
    }

    internal sealed class LoginCredentialIdReader
    {
        /// <summary>Id of the login.</summary>
        internal static long Call(LoginCredential login) => login.Id;
    }

    internal sealed class TypeMemberInvoker
    {
        /// <summary>Invokes the member on the type.</summary>
        internal static object Call(Type type, string name, BindingFlags flags, System.Reflection.Binder binder, object target, object[] args, CultureInfo culture) => type.InvokeMember(name, flags, binder, target, args, culture);
    }

    internal sealed class JavaScriptSerializerFactory
    {
        /// <summary>New JavaScript serializer.</summary>
        internal static JavaScriptSerializer Invoke() => new JavaScriptSerializer();
        internal static JavaScriptSerializer Call() => new JavaScriptSerializer();
        internal static JavaScriptSerializer Create() => new JavaScriptSerializer();
    }

    internal sealed class DrawingUploadPairValueReader
    {
        /// <summary>Value of the pair.</summary>
        internal static List<DrawingUpload> Call(ref KeyValuePair<(long, long), List<DrawingUpload>> pair) => pair.Value;
    }

    internal sealed class DecimalToTextConverter
    {
        /// <summary>The number as text.</summary>
        internal static string Call(ref decimal value) => value.ToString();
    }

    internal sealed class Project2ActiveReader
    {
        /// <summary>Whether the project is active.</summary>
        internal static bool Invoke(Project2 project) => project.active;
    }

    internal sealed class InstanceHolder1053
    {
        /// <summary>New unique id.</summary>
        internal static Guid Invoke() => Guid.NewGuid();
        internal static Guid NewId() => Guid.NewGuid();
    }

    internal sealed class ProjectFileCreatedAtSetter
    {
        /// <summary>Sets the file's creation time.</summary>
        internal static void Invoke(ProjectFile file, DateTime? value) => file.created_at = value;
    }

    internal sealed class InstanceHolder10610
    {
        /// <summary>The text without surrounding white space.</summary>
        internal static string Invoke(string text) => text.Trim();
        internal static string Apply(string text) => text.Trim();
        internal static string Call(string text) => text.Trim();
        internal static string Get(string text) => text.Trim();
        internal static string Normalize(string text) => text.Trim();
        internal static string Sanitize(string text) => text.Trim();
    }

    internal sealed class VersionDetailsItemDefaultAttributesSetter
    {
        /// <summary>Sets the version's default attributes.</summary>
        internal static void Invoke(VersionDetails details, Dictionary<AttributeDefinition, string> value) => details.ItemDefaultAttributes = value;
    }

    internal sealed class DrawingUploadMapAdder
    {
        /// <summary>Adds the uploads under the key.</summary>
        internal static void Invoke(Dictionary<(long, long), List<DrawingUpload>> map, (long, long) key, List<DrawingUpload> uploads) => map.Add(key, uploads);
    }

    internal sealed class PointerAtStartWriter
    {
        /// <summary>Writes a pointer at the pointer.</summary>
        internal static void Invoke(IntPtr handle, IntPtr value) => Marshal.WriteIntPtr(handle, value);
    }

    internal sealed class FileVersion2CreatedAtReader
    {
        /// <summary>Creation time of the version.</summary>
        internal static DateTime? Invoke(FileVersion2 version) => version.created_at;
    }

    internal sealed class MediaTypeHeaderFactory
    {
        /// <summary>New media type header value.</summary>
        internal static MediaTypeHeaderValue Call(string mediaType) => new MediaTypeHeaderValue(mediaType);
    }

    internal sealed class Submittal2DueDateReader
    {
        /// <summary>Due date of the submittal.</summary>
        internal static DateTime? Invoke(Submittal2 submittal) => submittal.DueDate;
    }

    internal sealed class ForgeImportDataForgeCustomAttributeMappingsSetter
    {
        /// <summary>Sets the custom attribute mappings of the import data.</summary>
        internal static void Call(ForgeImportData data, List<CustomAttributeMapping> value) => data.ForgeCustomAttributeMappings = value;
    }

    internal sealed class FieldOption2ValueSetter
    {
        /// <summary>Sets the option's value.</summary>
        internal static void Invoke(FieldOption2 option, string value) => option.Value = value;
    }

    internal sealed class SubcontractEstimatedCompletionDateSetter
    {
        /// <summary>Sets the commitment's estimated completion date.</summary>
        internal static void Invoke(Subcontract subcontract, string value) => subcontract.EstimatedCompletionDate = value;
    }

    internal sealed class ProcoreIntegration2CallbackUrlSetter
    {
        /// <summary>Sets the data source's callback url.</summary>
        internal static void Invoke(ProcoreIntegration2 source, string value) => source.CallbackUrl = value;
    }

    internal sealed class VaultConnectionUpserter
    {
        /// <summary>Adds or replaces the bridge's connection for the settings.</summary>
        internal static UpsertConnectionResult Create(VaultBridge bridge, VaultConnectionSettings settings) => bridge.UpsertConnection(settings);
    }

    internal sealed class FolderItemArrayConverter
    {
        /// <summary>The folders as an array.</summary>
        internal static FolderItem[] Invoke(List<FolderItem> items) => items.ToArray();
    }

    internal sealed class FileEntryPairValueReader
    {
        /// <summary>Value of the pair.</summary>
        internal static FileEntry4 Call(ref KeyValuePair<string, FileEntry4> pair) => pair.Value;
    }

    internal sealed class IssueSubtypeIdReader
    {
        /// <summary>Id of the subtype.</summary>
        internal static string Call(IssueSubtype subtype) => subtype.Id;
        internal static string Invoke(IssueSubtype subtype) => subtype.Id;
    }

    internal sealed class FolderLogTerminalStatusMarker
    {
        /// <summary>Marks the folder log's terminal status.</summary>
        internal static void Invoke(FileSyncFolderLogWriter writer, FileSyncFolderTerminalStatus status) => writer.MarkTerminalStatus(status);
    }

    internal sealed class ProjectInfo2PortfolioIDReader
    {
        /// <summary>Portfolio id of the project.</summary>
        internal static string Invoke(ProjectInfo2 project) => project.PortfolioID;
        internal static string GetId(ProjectInfo2 project) => project.PortfolioID;
        internal static string GetName(ProjectInfo2 project) => project.PortfolioID;
    }

    internal sealed class UpsertConnectionInputSettingsReader
    {
        /// <summary>Connection settings of the input.</summary>
        internal static Bim360ConnectionSettings Invoke(ForgeBridge.UpsertConnectionInput input) => input.Settings;
    }

    internal sealed class CloudStorageConnectionSettingsDisplayNameReader
    {
        /// <summary>Display name of the settings.</summary>
        internal static string Invoke(CloudStorageConnectionSettings settings) => settings.DisplayName;
    }

    internal sealed class CostItemExternalMessageSetter
    {
        /// <summary>Sets the cost item's external message.</summary>
        internal static void Invoke(CostItem item, string value) => item.ExternalMessage = value;
    }

    internal sealed class SubmittalTripleSubmittalsReader
    {
        /// <summary>Submittals of the group.</summary>
        internal static List<Submittal> Invoke(SubmittalTriple<long, List<Submittal>, SpecificationSection> group) => group.Submittals;
    }

    internal sealed class StateTransition2StateToReader
    {
        /// <summary>Target state of the transition.</summary>
        internal static WorkflowState Invoke(StateTransition2 transition) => transition.StateTo;
        internal static WorkflowState Call(StateTransition2 transition) => transition.StateTo;
    }

    internal sealed class FileSyncFolderLogDataSyncedSetter
    {
        /// <summary>Sets the folder log's synced byte count.</summary>
        internal static void Invoke(FileSyncFolderLog log, long value) => log.DataSynced = value;
    }

    internal sealed class RequiredAttributeValuesReader
    {
        /// <summary>Values of the attribute.</summary>
        internal static List<AttributeValue> Invoke(RequiredAttribute attribute) => attribute.Values;
    }

    internal sealed class FolderRequestIsTrackedReader
    {
        /// <summary>Whether the folder is tracked.</summary>
        internal static bool Get(FolderRequest request) => request.is_tracked;
    }

    internal sealed class DrawingDelegateCacheFactory
    {
        /// <summary>New delegate cache.</summary>
        internal static DrawingSyncService.DelegateCache Call() => new DrawingSyncService.DelegateCache();
    }

    internal sealed class AttachmentListFactory
    {
        /// <summary>New empty attachment list.</summary>
        internal static List<Attachment2> Call() => new List<Attachment2>();
        internal static List<Attachment2> Invoke() => new List<Attachment2>();
    }

    internal sealed class Submittal2TypeReader
    {
        /// <summary>Type of the submittal.</summary>
        internal static string Get(Submittal2 submittal) => submittal.Type;
        internal static string Invoke(Submittal2 submittal) => submittal.Type;
    }

    internal sealed class Submittal2RevisionReader
    {
        /// <summary>Revision of the submittal.</summary>
        internal static long? Invoke(Submittal2 submittal) => submittal.Revision;
        internal static long? Read(Submittal2 submittal) => submittal.Revision;
    }

    internal sealed class FolderInfoDescriptionSetter
    {
        /// <summary>Sets the folder's description.</summary>
        internal static void Set(FolderInfo folder, string value) => folder.description = value;
    }

    internal sealed class RegexFactory
    {
        /// <summary>New regular expression for the pattern.</summary>
        internal static Regex Call(string pattern) => new Regex(pattern);
        internal static Regex Invoke(string pattern) => new Regex(pattern);
    }

    internal sealed class ProjectFileSourceDataReader
    {
        /// <summary>Source data of the file.</summary>
        internal static object Invoke(ProjectFile file) => file.source_data;
        internal static object GetParent(ProjectFile file) => file.source_data;
    }

    internal sealed class ForgeFolder2NameReader
    {
        /// <summary>Name of the folder.</summary>
        internal static string Invoke(ForgeFolder2 folder) => folder.Name;
        internal static string Access(ForgeFolder2 folder) => folder.Name;
        internal static string Get(ForgeFolder2 folder) => folder.Name;
    }

    internal sealed class StringSetEnumeratorCurrentReader
    {
        /// <summary>Current name of the enumerator.</summary>
        internal static string Call(ref HashSet<string>.Enumerator enumerator) => enumerator.Current;
    }

    internal sealed class SubmittalResponseConsideredReader
    {
        /// <summary>Considered text of the response.</summary>
        internal static string Invoke(SubmittalResponse response) => response.Considered;
    }

    internal sealed class BudgetItem2DescriptionReader
    {
        /// <summary>Description of the budget item.</summary>
        internal static string Invoke(BudgetItem2 item) => item.Description;
    }

    internal sealed class ProjectFileDescriptionSetter
    {
        /// <summary>Sets the file's description.</summary>
        internal static void Invoke(ProjectFile file, string value) => file.description = value;
    }

    internal sealed class Folder2NameReader
    {
        /// <summary>Name of the folder.</summary>
        internal static string Invoke(Folder2 folder) => folder.Name;
    }

    internal sealed class OneValueFormatter
    {
        /// <summary>Formats the text with one argument.</summary>
        internal static string Format(string format, object arg) => string.Format(format, arg);
        internal static string Call(string format, object arg) => string.Format(format, arg);
        internal static string Concat(string format, object arg) => string.Format(format, arg);
        internal static string Create(string format, object arg) => string.Format(format, arg);
        internal static string Execute(string format, object arg) => string.Format(format, arg);
        internal static string Get(string format, object arg) => string.Format(format, arg);
        internal static string Invoke(string format, object arg) => string.Format(format, arg);
        internal static string Wrap(string format, object arg) => string.Format(format, arg);
    }

    internal sealed class PictureBoxFactory
    {
        /// <summary>New picture box.</summary>
        internal static PictureBox Call() => new PictureBox();
    }

    internal sealed class CSharpArgumentInfoFactory
    {
        /// <summary>New dynamic argument info.</summary>
        internal static CSharpArgumentInfo Call(CSharpArgumentInfoFlags flags, string name) => CSharpArgumentInfo.Create(flags, name);
        internal static CSharpArgumentInfo Invoke(CSharpArgumentInfoFlags flags, string name) => CSharpArgumentInfo.Create(flags, name);
    }

    internal sealed class LoginInfoUserNameSetter
    {
        /// <summary>Sets the login's user name.</summary>
        internal static void Invoke(SeldedexConnection.LoginInfo info, string value) => info.UserName = value;
    }

    internal sealed class SyncReportContractDateSetter
    {
        /// <summary>Sets the report's contract date.</summary>
        internal static void Invoke(SyncReport report, string value) => report.ContractDate = value;
    }

    internal sealed class ConnectionSummaryRootFolderIdReader
    {
        /// <summary>Root folder id of the connection.</summary>
        internal static string GetLocation(ConnectionSummary summary) => summary.RootFolderId;
    }

    internal sealed class ZipArchiveOpener
    {
        /// <summary>Opens the zip file for reading.</summary>
        internal static ZipArchive Invoke(string path) => ZipFile.OpenRead(path);
    }

    internal sealed class SpecificationSectionNumberReader
    {
        /// <summary>Number of the section.</summary>
        internal static string Call(SpecificationSection section) => section.Number;
        internal static string Invoke(SpecificationSection section) => section.Number;
    }

    internal sealed class HttpWebRequestTimeoutSetter
    {
        /// <summary>Sets the request's timeout.</summary>
        internal static void SetTimeout(HttpWebRequest request, int value) => request.Timeout = value;
        internal static void Invoke(HttpWebRequest request, int value) => request.Timeout = value;
    }

    internal sealed class FileVersionIdReader
    {
        /// <summary>Id of the version.</summary>
        internal static string GetPath(FileVersion version) => version.Id;
    }

    internal sealed class Md5HasherFactory
    {
        /// <summary>New MD5 hasher.</summary>
        internal static MD5 Call() => MD5.Create();
        internal static MD5 Create() => MD5.Create();
    }

    internal sealed class ProjectFolderChildItemsSetter
    {
        /// <summary>Sets the folder's child items.</summary>
        internal static void Invoke(ProjectFolder folder, List<object> items) => folder.ChildItems = items;
    }

    internal sealed class TypeEnumeratorCurrentReader
    {
        /// <summary>Current type of the enumerator.</summary>
        internal static Type Invoke(IEnumerator<Type> enumerator) => enumerator.Current;
    }

    internal sealed class PointerToBytesCopier
    {
        /// <summary>Copies bytes from the pointer into the buffer.</summary>
        internal static void Invoke(IntPtr source, byte[] buffer, int startIndex, int length) => Marshal.Copy(source, buffer, startIndex, length);
    }

    internal sealed class ForgeImportDataProjectPlatformSetter
    {
        /// <summary>Sets the platform of the import data.</summary>
        internal static void Call(ForgeImportData data, Talnelia.Bim360.Forge.ProjectPlatform platform) => data.ProjectPlatform = platform;
    }

    internal sealed class RfiDueDateReader
    {
        /// <summary>Due date text of the RFI.</summary>
        internal static string Invoke(Rfi rfi) => rfi.DueDate;
    }

    internal sealed class FileTransferRequestApiKeySetter
    {
        /// <summary>Sets the request's API key.</summary>
        internal static void Invoke(FileTransferRequest request, string value) => request.ApiKey = value;
    }

    internal sealed class GetForgeFolderAttributesInputProjectIdReader
    {
        /// <summary>Project id of the input.</summary>
        internal static string Invoke(ForgeBridge.GetForgeFolderAttributesInput input) => input.ProjectId;
    }

    internal sealed class VaultAdditionalDataSelectedLifecycleStatesReader
    {
        /// <summary>Selected lifecycle states of the data.</summary>
        internal static string[] Invoke(Talnelia._360Sync.WindowsSync.EndPoints.VaultAdditionalData data) => data.SelectedLifecycleStates;
    }

    internal sealed class InfoFormatLogger
    {
        /// <summary>Logs a formatted information message.</summary>
        internal static void Invoke(Logger log, string format, params object[] args) => log.InfoFormat(format, args);
        internal static void Call(Logger log, string format, params object[] args) => log.InfoFormat(format, args);
    }

    internal sealed class ThreadSleeper
    {
        /// <summary>Waits the given milliseconds.</summary>
        internal static void Invoke(int milliseconds) => Thread.Sleep(milliseconds);
    }

    internal sealed class HttpResponseMessageIsSuccessStatusCodeReader
    {
        /// <summary>Whether the response has a success status.</summary>
        internal static bool Call(HttpResponseMessage response) => response.IsSuccessStatusCode;
        internal static bool Invoke(HttpResponseMessage response) => response.IsSuccessStatusCode;
        internal static bool IsSuccess(HttpResponseMessage response) => response.IsSuccessStatusCode;
    }

    internal sealed class Issue2DisplayIdSetter
    {
        /// <summary>Sets the issue's display id.</summary>
        internal static void Apply(Issue2 issue, string value) => issue.DisplayId = value;
    }

    internal sealed class HttpWebRequestHeadersReader
    {
        /// <summary>Headers of the request.</summary>
        internal static WebHeaderCollection Invoke(HttpWebRequest request) => request.Headers;
        internal static WebHeaderCollection Call(HttpWebRequest request) => request.Headers;
        internal static WebHeaderCollection Get(HttpWebRequest request) => request.Headers;
    }

    internal sealed class ListCountReader
    {
        /// <summary>Number of items in the list.</summary>
        internal static int Invoke<T>(List<T> list) => list.Count;
        internal static int Call<T>(List<T> list) => list.Count;
        internal static int Count<T>(List<T> list) => list.Count;
        internal static int Run<T>(List<T> list) => list.Count;
    }

    internal sealed class StorageItemDisplayNameReader
    {
        /// <summary>Display name of the item.</summary>
        internal static string GetValue(StorageItem item) => item.DisplayName;
        internal static string Invoke(StorageItem item) => item.DisplayName;
    }

    internal sealed class FileMetadata2CreateTimeSetter
    {
        /// <summary>Sets the metadata's creation time.</summary>
        internal static void Apply(FileMetadata2 metadata, DateTime value) => metadata.CreateTime = value;
        internal static void Access(FileMetadata2 metadata, DateTime value) => metadata.CreateTime = value;
        internal static void Set(FileMetadata2 metadata, DateTime value) => metadata.CreateTime = value;
    }

    internal sealed class AlbumInfoIdReader
    {
        /// <summary>Id of the album.</summary>
        internal static long Invoke(AlbumInfo album) => album.Id;
    }

    internal sealed class TypedNameTypeSetter
    {
        /// <summary>Sets the key's type.</summary>
        internal static void Invoke(TypedName key, string value) => key.Type = value;
    }

    internal sealed class AttributeValueMapWriter
    {
        /// <summary>Stores the value under the definition.</summary>
        internal static void Call(Dictionary<AttributeDefinition, string> values, AttributeDefinition definition, string value) => values[definition] = value;
    }

    internal sealed class FolderInfoIsTrackedReader
    {
        /// <summary>Whether the folder is tracked.</summary>
        internal static bool Get(FolderInfo folder) => folder.is_tracked;
    }

    internal sealed class InstanceHolder1332
    {
        /// <summary>Formats the text with two arguments.</summary>
        internal static string Format(string format, object arg0, object arg1) => string.Format(format, arg0, arg1);
    }

    internal sealed class GetVersionSetsInputProjectIdReader
    {
        /// <summary>Project id of the input.</summary>
        internal static string Invoke(ForgeBridge.GetVersionSetsInput input) => input.ProjectId;
    }

    internal sealed class CharAtStartWriter
    {
        /// <summary>Writes a character at the pointer.</summary>
        internal static void Invoke(IntPtr handle, char value) => Marshal.WriteInt16(handle, value);
    }

    internal sealed class InstanceHolder1355
    {
        /// <summary>New request with the method and url.</summary>
        internal static HttpRequestMessage CreateRequest(HttpMethod method, string url) => new HttpRequestMessage(method, url);
    }

    internal sealed class Attachment2NameSetter
    {
        /// <summary>Sets the attachment's name.</summary>
        internal static void Invoke(Attachment2 attachment, string value) => attachment.name = value;
    }

    internal sealed class AttributeOptionUpdatedAtReader
    {
        /// <summary>Update time of the option.</summary>
        internal static DateTime? Invoke(AttributeOption option) => option.UpdatedAt;
    }

    internal sealed class SubmittalNumberReader
    {
        /// <summary>Number of the submittal.</summary>
        internal static string Invoke(Submittal submittal) => submittal.Number;
        internal static string Get(Submittal submittal) => submittal.Number;
    }

    internal sealed class Issue5IdReader
    {
        /// <summary>Id of the issue.</summary>
        internal static string Invoke(Issue5 issue) => issue.Id;
        internal static string Access(Issue5 issue) => issue.Id;
        internal static string Call(Issue5 issue) => issue.Id;
        internal static string Get(Issue5 issue) => issue.Id;
        internal static string GetETag(Issue5 issue) => issue.Id;
    }

    internal sealed class SecondsToTimeSpanConverter
    {
        /// <summary>Time span of the given seconds.</summary>
        internal static TimeSpan Invoke(double seconds) => TimeSpan.FromSeconds(seconds);
        internal static TimeSpan Call(double seconds) => TimeSpan.FromSeconds(seconds);
        internal static TimeSpan Get(double seconds) => TimeSpan.FromSeconds(seconds);
        internal static TimeSpan ToTimeSpan(double seconds) => TimeSpan.FromSeconds(seconds);
    }

    internal sealed class ContactListFactory
    {
        /// <summary>New empty contact list.</summary>
        internal static List<Contact> Create() => new List<Contact>();
    }

    internal sealed class SubtypeRangeMapFactory
    {
        /// <summary>New empty subtype range map.</summary>
        internal static Dictionary<string, int[]> Invoke() => new Dictionary<string, int[]>();
    }

    internal sealed class GlueConnectionBuilderApiKeySetter
    {
        /// <summary>Sets the builder's API key.</summary>
        internal static void Apply(GlueConnectionBuilder builder, string value) => builder.ApiKey = value;
    }

    internal sealed class Attachment2UrlReader
    {
        /// <summary>Url of the attachment.</summary>
        internal static string Invoke(Attachment2 attachment) => attachment.url;
        internal static string GetUrl(Attachment2 attachment) => attachment.url;
    }

    internal sealed class AssemblyInequalityChecker
    {
        /// <summary>Whether the two assemblies differ.</summary>
        internal static bool Invoke(Assembly left, Assembly right) => left != right;
    }

    internal sealed class UserControlAutoSizeModeSetter
    {
        /// <summary>Sets the control's auto-size mode.</summary>
        internal static void Call(UserControl control, AutoSizeMode mode) => control.AutoSizeMode = mode;
    }

    internal sealed class TokenResponse4ExpiresInReader
    {
        /// <summary>Expiry seconds of the token.</summary>
        internal static int Apply(TokenResponse4 token) => token.ExpiresIn;
    }

    internal sealed class InstanceHolder182
    {
        /// <summary>Stores the value in the target.</summary>
        internal static void Assign(ref bool? target, bool? value) => target = value;
    }

    internal sealed class CustomFieldListFactory
    {
        /// <summary>New empty custom field list.</summary>
        internal static List<CustomField> Call() => new List<CustomField>();
    }

    internal sealed class AWSS3bCredentialsDtoIsWasabiReader
    {
        /// <summary>Whether the credentials are for Wasabi.</summary>
        internal static bool Invoke(AWSS3bCredentialsDto credentials) => credentials.IsWasabi;
    }

    internal sealed class InvokeMemberBinderFactory
    {
        /// <summary>New binder for a dynamic member call.</summary>
        internal static CallSiteBinder Call(CSharpBinderFlags flags, string name, IEnumerable<Type> typeArguments, Type context, IEnumerable<CSharpArgumentInfo> argumentInfo) => Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(flags, name, typeArguments, context, argumentInfo);
    }

    internal sealed class Attachment3IsFileUploadedReader
    {
        /// <summary>Whether the attachment's file is uploaded.</summary>
        internal static bool Invoke(Attachment3 attachment) => attachment.isFileUploaded;
    }

    internal sealed class MultipartFormFactory
    {
        /// <summary>New multipart form.</summary>
        internal static MultipartFormDataContent Call() => new MultipartFormDataContent();
        internal static MultipartFormDataContent Create() => new MultipartFormDataContent();
    }

    internal sealed class ProcoreConfigConnectionTypeReader
    {
        /// <summary>Connection type of the configuration.</summary>
        internal static FolderBrowserForm.ConnectionType Invoke(ProcoreConfig config) => config.ConnectionType;
    }

    internal sealed class Issue2OwnerSetter
    {
        /// <summary>Sets the issue's owner.</summary>
        internal static void Apply(Issue2 issue, string value) => issue.Owner = value;
    }

    internal sealed class PaymentApplicationStatusReader
    {
        /// <summary>Status of the payment application.</summary>
        internal static string Invoke(PaymentApplication payment) => payment.Status;
    }

    internal sealed class CustomAttributeMappingMappedItemIdReader
    {
        /// <summary>Mapped item id of the mapping.</summary>
        internal static string Get(CustomAttributeMapping mapping) => mapping.MappedItemId;
    }

    internal sealed class ProcoreConfigExportAsJsonReader
    {
        /// <summary>Whether the configuration exports records as JSON files too.</summary>
        internal static bool Invoke(ProcoreConfig config) => config.ExportAsJson;
    }

    internal sealed class StringOrderComparer
    {
        /// <summary>Compares the two texts.</summary>
        internal static int Invoke(string left, string right) => string.Compare(left, right);
    }

    internal sealed class ShortAtStartReader
    {
        /// <summary>Reads a short at the pointer.</summary>
        internal static short Invoke(IntPtr handle) => Marshal.ReadInt16(handle);
    }

    internal sealed class CachedItemTypeReader
    {
        /// <summary>Type of the item.</summary>
        internal static AttachmentType Invoke(CachedItem item) => item.Type;
    }

    internal sealed class SubmittalLogNumberSetter
    {
        /// <summary>Sets the log's number.</summary>
        internal static void Invoke(SubmittalLog log, string value) => log.Number = value;
    }

    internal sealed class JTokenIntConverter
    {
        /// <summary>The token as an int.</summary>
        internal static int Invoke(JToken token) => (int)token;
    }

    internal sealed class ControlCollectionAdder
    {
        /// <summary>Adds the control to the collection.</summary>
        internal static void Invoke(Control.ControlCollection controls, Control control) => controls.Add(control);
    }

    internal sealed class FileInfoFactory
    {
        /// <summary>New file info for the path.</summary>
        internal static FileInfo Call(string path) => new FileInfo(path);
        internal static FileInfo Invoke(string path) => new FileInfo(path);
    }

    internal sealed class ConflictPolicyNameSetter
    {
        /// <summary>Sets the folder's name.</summary>
        internal static void Invoke(ConflictPolicy folder, string value) => folder.Name = value;
        internal static void Access(ConflictPolicy folder, string value) => folder.Name = value;
        internal static void Call(ConflictPolicy folder, string value) => folder.Name = value;
    }

    internal sealed class ForgeCredentials2TokenReader
    {
        /// <summary>Token of the credentials.</summary>
        internal static TokenResponse2 Invoke(ForgeCredentials2 credentials) => credentials.Token;
        internal static TokenResponse2 Get(ForgeCredentials2 credentials) => credentials.Token;
    }

    internal sealed class IntegerFormatter
    {
        /// <summary>The number formatted with the format.</summary>
        internal static string Call(ref int value, string format) => value.ToString(format);
        internal static string Invoke(ref int value, string format) => value.ToString(format);
    }

    internal sealed class WarningLogger
    {
        /// <summary>Logs a warning.</summary>
        internal static void Invoke(Logger log, string message) => log.Warn(message);
        internal static void Access(Logger log, string message) => log.Warn(message);
        internal static void Call(Logger log, string message) => log.Warn(message);
        internal static void Log(Logger log, string message) => log.Warn(message);
        internal static void Warn(Logger log, string message) => log.Warn(message);
        internal static void Write(Logger log, string message) => log.Warn(message);
    }

    internal sealed class ForgeImportDataSubTypeRangeMappingReader
    {
        /// <summary>Subtype range map of the import data.</summary>
        internal static Dictionary<string, int[]> Call(ForgeImportData data) => data.IssueTypeToSubTypeRangeMapping;
        internal static Dictionary<string, int[]> Invoke(ForgeImportData data) => data.IssueTypeToSubTypeRangeMapping;
    }

    internal sealed class SubmittalStatusReader
    {
        /// <summary>Status of the submittal.</summary>
        internal static SubmittalStatus Invoke(Submittal submittal) => submittal.Status;
        internal static SubmittalStatus GetStatus(Submittal submittal) => submittal.Status;
    }

    internal sealed class ProcoreConnectionSettingsCallbackUrlReader
    {
        /// <summary>Callback url of the settings.</summary>
        internal static string Read(ProcoreConnectionSettings settings) => settings.CallbackUrl;
    }

    internal sealed class LongAtReader
    {
        /// <summary>Reads a long at the offset from the pointer.</summary>
        internal static long Invoke(IntPtr handle, int offset) => Marshal.ReadInt64(handle, offset);
    }

    internal sealed class FolderEntrySizeReader
    {
        /// <summary>Size of the entry.</summary>
        internal static long Invoke(FolderEntry entry) => entry.size;
    }

    internal sealed class Sha256HasherFactory
    {
        /// <summary>New SHA-256 hasher.</summary>
        internal static SHA256 Call() => SHA256.Create();
        internal static SHA256 Create() => SHA256.Create();
    }

    internal sealed class BindingCloseTimeoutSetter
    {
        /// <summary>Sets the binding's close timeout.</summary>
        internal static void Apply(System.ServiceModel.Channels.Binding binding, TimeSpan timeout) => binding.CloseTimeout = timeout;
    }

    internal sealed class UniversalTimeConverter
    {
        /// <summary>The time in UTC.</summary>
        internal static DateTime Invoke(ref DateTime value) => value.ToUniversalTime();
    }

    internal sealed class BindingReceiveTimeoutSetter
    {
        /// <summary>Sets the binding's receive timeout.</summary>
        internal static void Apply(System.ServiceModel.Channels.Binding binding, TimeSpan timeout) => binding.ReceiveTimeout = timeout;
    }

    internal sealed class ApiClient2CurrentCompanySetter
    {
        /// <summary>Sets the client's current company.</summary>
        internal static void Invoke(ApiClient2 client, AppGroup company) => client.CurrentCompany = company;
        internal static void Set(ApiClient2 client, AppGroup company) => client.CurrentCompany = company;
    }

    internal sealed class ContainerControlAutoScaleModeSetter
    {
        /// <summary>Sets the control's auto-scale mode.</summary>
        internal static void Call(ContainerControl control, AutoScaleMode mode) => control.AutoScaleMode = mode;
    }

    internal sealed class ConflictPolicyListFactory
    {
        /// <summary>New empty folder list.</summary>
        internal static List<ConflictPolicy> Run() => new List<ConflictPolicy>();
    }

    internal sealed class CachedItemRfiIdSetter
    {
        /// <summary>Sets the item's RFI id.</summary>
        internal static void Invoke(CachedItem item, string value) => item.RfiId = value;
    }

    internal sealed class JavaScriptObjectSerializer
    {
        /// <summary>Serializes the value.</summary>
        internal static string Call(JavaScriptSerializer serializer, object value) => serializer.Serialize(value);
        internal static string Serialize(JavaScriptSerializer serializer, object value) => serializer.Serialize(value);
    }

    internal sealed class ForgeImportDataLocationsReader
    {
        /// <summary>Locations of the import data.</summary>
        internal static Dictionary<string, string> Invoke(ForgeImportData data) => data.Locations;
    }

    internal sealed class SubmittalIdAccessor
    {
        /// <summary>Id of the submittal.</summary>
        internal static long Invoke(Submittal submittal) => submittal.Id;
        internal static long Format(Submittal submittal) => submittal.Id;
        internal static long Get(Submittal submittal) => submittal.Id;
        internal static long GetId(Submittal submittal) => submittal.Id;
    }

    internal sealed class RelationshipPageRelationshipsReader
    {
        /// <summary>Results of the page.</summary>
        internal static List<Relationship> GetResults(RelationshipPage page) => page.Relationships;
        internal static List<Relationship> ReadResults(RelationshipPage page) => page.Relationships;
    }

    internal sealed class SubmittalSettingsTaskResultReader
    {
        /// <summary>Result of the task.</summary>
        internal static SubmittalSettings Invoke(Task<SubmittalSettings> task) => task.Result;
    }

    internal sealed class SubmittalItemCreateTimeSetter
    {
        /// <summary>Sets the item's creation time.</summary>
        internal static void Access(SubmittalItem item, DateTime value) => item.CreateTime = value;
    }

    internal sealed class RfiCreatedAtReader
    {
        /// <summary>Creation time of the RFI.</summary>
        internal static DateTime? Invoke(Rfi rfi) => rfi.CreatedAt;
    }

    internal sealed class ConnectorFileExtensionsConnectorReader
    {
        /// <summary>Connector of the request.</summary>
        internal static string Invoke(Talnelia._360Sync.WindowsSync.Extension.ConnectorFileExtensions request) => request.Connector;
    }

    internal sealed class RfiAnswerAttachmentsReader
    {
        /// <summary>Attachments of the answer.</summary>
        internal static List<Attachment2> Invoke(RfiAnswer answer) => answer.Attachments;
    }

    internal sealed class PropertyInequalityChecker
    {
        /// <summary>Whether the two properties differ.</summary>
        internal static bool Call(PropertyInfo left, PropertyInfo right) => left != right;
        internal static bool Invoke(PropertyInfo left, PropertyInfo right) => left != right;
    }

    internal sealed class Attachment4UrnReader
    {
        /// <summary>Urn of the attachment.</summary>
        internal static string Invoke(Attachment4 attachment) => attachment.Urn;
    }

    internal sealed class LongAtStartWriter
    {
        /// <summary>Writes a long at the pointer.</summary>
        internal static void Invoke(IntPtr handle, long value) => Marshal.WriteInt64(handle, value);
    }

    internal sealed class IdSetAdder
    {
        /// <summary>Adds the id to the set.</summary>
        internal static void Invoke(HashSet<long> ids, long id) => ids.Add(id);
    }

    internal sealed class Issue5StatusReader
    {
        /// <summary>Status of the issue.</summary>
        internal static string Invoke(Issue5 issue) => issue.Status;
        internal static string Get(Issue5 issue) => issue.Status;
    }

    internal sealed class StateTransition2StateFromReader
    {
        /// <summary>Source state of the transition.</summary>
        internal static WorkflowState Invoke(StateTransition2 transition) => transition.StateFrom;
        internal static WorkflowState Call(StateTransition2 transition) => transition.StateFrom;
    }

    internal sealed class AzureBlobConnectionSettingsConnectionStringReader
    {
        /// <summary>Connection string of the settings.</summary>
        internal static string Invoke(AzureBlobConnectionSettings settings) => settings.ConnectionString;
    }

    internal sealed class Attachment2NameReader
    {
        /// <summary>Name of the attachment.</summary>
        internal static string Invoke(Attachment2 attachment) => attachment.name;
        internal static string Call(Attachment2 attachment) => attachment.name;
        internal static string GetName(Attachment2 attachment) => attachment.name;
    }

    internal abstract partial class AttachmentHandlerBase
    {
        internal sealed class PendingChangesReader
        {
            /// <summary>The handler's pending changes.</summary>
            internal static List<Issue5> Invoke(AttachmentHandlerBase handler) => handler.pendingChanges;
            internal static List<Issue5> Get(AttachmentHandlerBase handler) => Invoke(handler);
        }

        internal sealed class VersionSetsReader
        {
            /// <summary>The handler's model items.</summary>
            internal static List<IssuedBadge> Invoke(AttachmentHandlerBase handler) => handler.versionSets;
        }

        internal sealed class SubmittalFilterUpdatedAfterReader
        {
            /// <summary>The handler's last change time.</summary>
            internal static DateTime? Invoke(AttachmentHandlerBase handler) => handler.submittalFilterUpdatedAfter;
        }

        internal sealed class PendingChangesSetter
        {
            /// <summary>Sets the handler's pending changes.</summary>
            internal static void Invoke(AttachmentHandlerBase handler, List<Issue5> value) => handler.pendingChanges = value;
        }

        internal sealed class DeviceFilesReader
        {
            /// <summary>The handler's device files.</summary>
            internal static List<Submittal2> Invoke(AttachmentHandlerBase handler) => handler.deviceFiles;
            internal static List<Submittal2> Call(AttachmentHandlerBase handler) => handler.deviceFiles;
        }
    }
}

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync
    {
        private sealed class ContractSyncEntryForgeContractReader
        {
            /// <summary>Payment application of the entry.</summary>
            internal static App.PaymentApplication Invoke(ContractSyncEntry entry) => entry.ForgeContract;
        }

        private sealed class ContractSyncEntryNameReader
        {
            /// <summary>Name of the entry.</summary>
            internal static string Invoke(ContractSyncEntry entry) => entry.Name;
        }
    }
}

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
using Talnelia.Bim360.Forge.HelperClasses;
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
    internal sealed class Issue5TitleSetter
    {
        /// <summary>Sets the issue's title.</summary>
        internal static void Invoke(Issue5 issue, string value) => issue.Title = value;
    }

    internal sealed class Issue2StatusSetter
    {
        /// <summary>Sets the issue's status.</summary>
        internal static void Apply(Issue2 issue, string value) => issue.Status = value;
        internal static void Invoke(Issue2 issue, string value) => Apply(issue, value);
    }

    internal sealed class IssueLocationLinkIssueContainerIdReader
    {
        /// <summary>Issue container id of the link.</summary>
        internal static string Call(IssueLocationLink link) => link.IssueContainerId;
        internal static string Get(IssueLocationLink link) => Call(link);
        internal static string Invoke(IssueLocationLink link) => Call(link);
    }

    internal sealed class ForgeSessionThrowExceptionsReader
    {
        /// <summary>Whether the session rethrows exceptions.</summary>
        internal static bool Invoke(ForgeSession session) => session.ThrowExceptions;
    }

    internal sealed class HubUserInfoListFactory
    {
        /// <summary>New empty user list.</summary>
        internal static List<HubUserInfo> Create() => new List<HubUserInfo>();
    }

    internal sealed class SubcontractAccountingMethodSetter
    {
        /// <summary>Sets the commitment's accounting method.</summary>
        internal static void Invoke(Subcontract subcontract, string value) => subcontract.AccountingMethod = value;
    }

    internal sealed class DateTimeStyleParser
    {
        /// <summary>Parses a date with the given provider and styles.</summary>
        internal static DateTime Call(string text, IFormatProvider provider, DateTimeStyles styles) => DateTime.Parse(text, provider, styles);
    }

    internal sealed class UploadResult2UrlReader
    {
        /// <summary>Url of the upload result.</summary>
        internal static string Invoke(UploadResult2 result) => result.Url;
    }

    internal sealed class ApproverIdReader
    {
        /// <summary>Id of the approver.</summary>
        internal static long Call(Approver approver) => approver.Id;
    }

    internal sealed class CustomAttribute2TitleSetter
    {
        /// <summary>Sets the attribute's title.</summary>
        internal static void Apply(CustomAttribute2 attribute, string value) => attribute.Title = value;
    }

    internal sealed class Issue2ListFactory
    {
        /// <summary>New empty issue list.</summary>
        internal static List<Issue2> Invoke() => new List<Issue2>();
        internal static List<Issue2> Call() => Invoke();
    }

    internal sealed class DocumentRecord2ItemUrnReader
    {
        /// <summary>Item urn of the record.</summary>
        internal static string GetId(DocumentRecord2 record) => record.ItemUrn;
    }

    internal sealed class UInt64ToDoubleConverter
    {
        /// <summary>Converts the count to a double.</summary>
        internal static double Call(ulong value) => Convert.ToDouble(value);
    }

    internal sealed class ProjectDataDelegateCacheFactory
    {
        /// <summary>New delegate cache.</summary>
        internal static ProjectDataClient.DelegateCache Create() => new ProjectDataClient.DelegateCache();
    }

    internal sealed class ServiceContextAccessTokenReader
    {
        /// <summary>Access token of the context.</summary>
        internal static string Call(ServiceContext context) => context.AccessToken;
    }

    internal sealed class DoubleBufferedSetter
    {
        /// <summary>Sets the control's protected DoubleBuffered property.</summary>
        internal static void Call(Control control, bool value) => typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, value);
    }

    internal sealed class ConflictPolicyNameReader
    {
        /// <summary>Name of the folder.</summary>
        internal static string Call(ConflictPolicy folder) => folder.Name;
        internal static string Invoke(ConflictPolicy folder) => Call(folder);
        internal static string Access(ConflictPolicy folder) => Call(folder);
    }

    internal sealed class SpecificationSectionIdReader
    {
        /// <summary>Id of the section.</summary>
        internal static long Invoke(SpecificationSection section) => section.Id;
        internal static long Call(SpecificationSection section) => Invoke(section);
    }

    internal sealed class Issue2DescriptionSetter
    {
        /// <summary>Sets the issue's description.</summary>
        internal static void Apply(Issue2 issue, string value) => issue.Description = value;
    }

    internal sealed class ProjectFolderFolderTypeSetter
    {
        /// <summary>Sets the folder's type.</summary>
        internal static void Invoke(ProjectFolder folder, SubmittalFolderType type) => folder.FolderType = type;
    }

    internal sealed class UploadTargetUrlReader
    {
        /// <summary>Url of the upload target.</summary>
        internal static string Invoke(UploadTarget target) => target.Url;
    }

    internal sealed class RemoteClientUseDrawingNumberAsFileNameSetter
    {
        /// <summary>Sets whether drawing numbers are used as file names.</summary>
        internal static void Invoke(RemoteClient client, bool value) => client.UseDrawingNumberAsFileName = value;
    }

    internal sealed class Document2IdReader
    {
        /// <summary>Id of the document.</summary>
        internal static string Invoke(Document2 document) => document.Id;
    }

    internal sealed class Issue5StatusSetter
    {
        /// <summary>Sets the change's status.</summary>
        internal static void Invoke(Issue5 change, string status) => change.Status = status;
    }

    internal sealed class Project2CountryCodeReader
    {
        /// <summary>Country code of the project.</summary>
        internal static string Invoke(Project2 project) => project.country_code;
    }

    internal sealed class IssueSubtypeTitleReader
    {
        /// <summary>Title of the subtype.</summary>
        internal static string Call(IssueSubtype subtype) => subtype.Title;
        internal static string Invoke(IssueSubtype subtype) => Call(subtype);
    }

    internal sealed class FeatureLockRegistryLockedRequirementsReader
    {
        /// <summary>Locked requirements of the registry.</summary>
        internal static HashSet<Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements> Invoke(FeatureLockRegistry registry) => registry.LockedRequirements;
    }

    internal sealed class ConnectionWebLookupQuerySetter
    {
        /// <summary>Sets the connection's web lookup query.</summary>
        internal static void Read(Talnelia.Microsoft.SharePoint.Connection connection, string value) => connection.WebLookupQuery = value;
    }

    internal sealed class ResourceItemListFactory
    {
        /// <summary>New empty resource list.</summary>
        internal static List<ResourceItem> Create() => new List<ResourceItem>();
    }

    internal sealed class DocumentFileNameReader
    {
        /// <summary>Name of the file.</summary>
        internal static string Invoke(DocumentFile file) => file.Name;
        internal static string GetName(DocumentFile file) => Invoke(file);
    }

    internal sealed class IntAtStartReader
    {
        /// <summary>Reads an int at the pointer.</summary>
        internal static int Invoke(IntPtr handle) => Marshal.ReadInt32(handle);
    }

    internal sealed class AttributeGroupEnumeratorCurrentReader
    {
        /// <summary>Current group of the enumerator.</summary>
        internal static IGrouping<string, ItemAttribute> Invoke(ref List<IGrouping<string, ItemAttribute>>.Enumerator enumerator) => enumerator.Current;
    }

    internal sealed class GetSubItemsInputProjectIdReader
    {
        /// <summary>Project id of the input.</summary>
        internal static string Get(ForgeBridge.GetSubItemsInput input) => input.ProjectId;
        internal static string Invoke(ForgeBridge.GetSubItemsInput input) => Get(input);
    }

    internal sealed class ProcoreInputBaseSettingsReader
    {
        /// <summary>Connection settings of the input.</summary>
        internal static ProcoreConnectionSettings Create(ProcoreBridge.InputBase input) => input.Settings;
        internal static ProcoreConnectionSettings Invoke(ProcoreBridge.InputBase input) => Create(input);
    }

    internal sealed class InstanceHolder0162
    {
        /// <summary>New string content with encoding and media type.</summary>
        internal static StringContent Call(string content, Encoding encoding, string mediaType) => new StringContent(content, encoding, mediaType);
        internal static StringContent Invoke(string content, Encoding encoding, string mediaType) => Call(content, encoding, mediaType);
        internal static StringContent Get(string content, Encoding encoding, string mediaType) => Call(content, encoding, mediaType);
        internal static StringContent Create(string content, Encoding encoding, string mediaType) => Call(content, encoding, mediaType);
        internal static StringContent CreateContent(string content, Encoding encoding, string mediaType) => Call(content, encoding, mediaType);
    }

    internal sealed class FileSyncFolderLogStartTimeSetter
    {
        /// <summary>Sets the folder log's start time.</summary>
        internal static void Invoke(FileSyncFolderLog log, DateTime? value) => log.StartTime = value;
    }

    internal sealed class ProcoreConnectionSettingsClientIdReader
    {
        /// <summary>Client id of the settings.</summary>
        internal static string Read(ProcoreConnectionSettings settings) => settings.ClientId;
    }

    internal sealed class CitrixSharefileDataSourceUserNameReader
    {
        /// <summary>User name of the data source.</summary>
        internal static string Call(CitrixSharefileDataSource source) => source.UserName;
    }

    internal sealed class HttpRequestMessageMethodReader
    {
        /// <summary>Method of the request.</summary>
        internal static HttpMethod GetMethod(HttpRequestMessage request) => request.Method;
    }

    internal sealed class ForgeImportDataIssueSubTypesSetter
    {
        /// <summary>Sets the issue subtype labels of the import data.</summary>
        internal static void Call(ForgeImportData data, Dictionary<string, string> value) => data.IssueSubTypes = value;
    }

    internal sealed class StreamToFileCopier
    {
        /// <summary>Copies the stream into the file stream.</summary>
        internal static void Invoke(Stream source, FileStream target) => source.CopyTo(target);
    }

    internal sealed class OneValueErrorLogger
    {
        /// <summary>Logs a formatted error with one argument.</summary>
        internal static void Invoke(Logger log, string format, object arg) => log.ErrorFormat(format, arg);
        internal static void Call(Logger log, string format, object arg) => Invoke(log, format, arg);
        internal static void Error(Logger log, string format, object arg) => Invoke(log, format, arg);
    }

    internal sealed class StorageItemVersionsReader
    {
        /// <summary>Versions of the item.</summary>
        internal static List<FileMetadata2> Invoke(StorageItem item) => item.Versions;
        internal static List<FileMetadata2> Get(StorageItem item) => Invoke(item);
    }

    internal sealed class PunchItemNameReader
    {
        /// <summary>Name of the punch item.</summary>
        internal static string Invoke(PunchItem item) => item.Name;
    }

    internal sealed class GetProjectsByIdInputHubIdReader
    {
        /// <summary>Hub id of the input.</summary>
        internal static string Invoke(ForgeBridge.GetProjectsByIdInput input) => input.HubId;
    }

    internal sealed class ClientConfigClientIdReader
    {
        /// <summary>Client id of the configuration.</summary>
        internal static string Invoke(ClientConfig config) => config.ClientId;
    }

    internal sealed class DocumentClient3AuthTypeReader
    {
        /// <summary>Authentication type of the client.</summary>
        internal static Talnelia.Bim360.Forge.Dto.Credentials.AuthenticationType GetStatus(DocumentClient3 client) => client.AuthType;
    }

    internal sealed class NullableLongValueReader
    {
        /// <summary>Value of the nullable.</summary>
        internal static long Call(ref long? value) => value.Value;
        internal static long GetValue(ref long? value) => Call(ref value);
    }

    internal sealed class AWSS3ConnectionSettingsAccessKeyReader
    {
        /// <summary>Access key of the settings.</summary>
        internal static string Invoke(AWSS3ConnectionSettings settings) => settings.AccessKey;
    }

    internal sealed class DrawingSetIdReader
    {
        /// <summary>Id of the drawing set.</summary>
        internal static long Invoke(DrawingSet set) => set.id;
    }

    internal sealed class ArrayListContainsChecker
    {
        /// <summary>Whether the list holds the value.</summary>
        internal static bool Invoke(ArrayList list, string value) => list.Contains(value);
    }

    internal sealed class FolderItemCacheRemover
    {
        /// <summary>Removes the key from the cache.</summary>
        internal static void Invoke(Dictionary<long, FolderItem> cache, long key) => cache.Remove(key);
    }

    internal sealed class ListItemCountReader
    {
        /// <summary>Number of items in the list.</summary>
        internal static int Invoke<T>(List<T> list) => list.Count;
        internal static int Access<T>(List<T> list) => list.Count;
    }

    internal sealed class HttpContentHeadersReader
    {
        /// <summary>Headers of the content.</summary>
        internal static HttpContentHeaders Invoke(HttpContent content) => content.Headers;
    }

    internal sealed class PaymentApplicationPlannedCompletionDateReader
    {
        /// <summary>Planned completion date of the payment application.</summary>
        internal static string Invoke(PaymentApplication payment) => payment.PlannedCompletionDate;
    }

    internal sealed class SharePointIntegrationUserNameReader
    {
        /// <summary>User name of the integration.</summary>
        internal static string Invoke(SharePointIntegration integration) => integration.UserName;
    }

    internal sealed class LineItemQuantitySetter
    {
        /// <summary>Sets the line item's quantity.</summary>
        internal static void Invoke(LineItem item, string value) => item.Quantity = value;
    }

    internal sealed class PaymentApplicationDescriptionReader
    {
        /// <summary>Description of the payment application.</summary>
        internal static string Invoke(PaymentApplication payment) => payment.Description;
    }

    internal sealed class ForgeProjectSyncDelegateCacheFactory
    {
        /// <summary>New delegate cache.</summary>
        internal static ForgeProjectSync.DelegateCache Call() => new ForgeProjectSync.DelegateCache();
    }

    internal sealed class Submittal2SubmittalFolderPathReader
    {
        /// <summary>Folder path of the submittal.</summary>
        internal static string Get(Submittal2 submittal) => submittal.SubmittalFolderPath;
    }

    internal sealed class ProcoreConfigSkipPdfGenerationReader
    {
        /// <summary>Whether PDF generation is skipped.</summary>
        internal static bool Invoke(ProcoreConfig config) => config.SkipPdfGeneration;
    }

    internal sealed class RfiQuestionBodyReader
    {
        /// <summary>Body of the question.</summary>
        internal static string Invoke(RfiQuestion question) => question.Body;
        internal static string Call(RfiQuestion question) => question.Body;
    }

    internal sealed class SubmittalItemSubmittalIdReader
    {
        /// <summary>Submittal id of the item.</summary>
        internal static string Invoke(SubmittalItem item) => item.SubmittalId;
    }

    internal sealed class JObjectTextParser
    {
        /// <summary>Parses the text as a JSON object.</summary>
        internal static JObject Parse(string text) => JObject.Parse(text);
    }

    internal sealed class FolderRequestNameReader
    {
        /// <summary>Name of the folder request.</summary>
        internal static string GetName(FolderRequest request) => request.name;
    }

    internal sealed class ContactCityReader
    {
        /// <summary>City of the contact.</summary>
        internal static string Get(Contact contact) => contact.City;
    }

    internal sealed class ByteAtStartWriter
    {
        /// <summary>Writes a byte at the pointer.</summary>
        internal static void Invoke(IntPtr handle, byte value) => Marshal.WriteByte(handle, value);
    }

    internal sealed class ApiCredentialsAccessTokenSetter
    {
        /// <summary>Sets the credentials' access token.</summary>
        internal static void Call(ApiCredentials credentials, string value) => credentials.AccessToken = value;
    }

    internal sealed class ClientConfigGetCurrentTokenSetter
    {
        /// <summary>Sets the configuration's current-token callback.</summary>
        internal static void Invoke(ClientConfig config, Func<string> value) => config.GetCurrentToken = value;
    }

    internal sealed class ExceptionErrorLogger
    {
        /// <summary>Logs an error with its exception.</summary>
        internal static void Execute(Logger log, string message, Exception exception) => log.Error(message, exception);
    }

    internal sealed class FileEntry3EntryIdReader
    {
        /// <summary>Entry id of the file.</summary>
        internal static string Invoke(FileEntry3 file) => file.EntryId;
    }

    internal sealed class PointerAtStartReader
    {
        /// <summary>Reads a pointer at the pointer.</summary>
        internal static IntPtr Invoke(IntPtr handle) => Marshal.ReadIntPtr(handle);
    }

    internal sealed class AlbumInfoNameReader
    {
        /// <summary>Name of the album.</summary>
        internal static string Invoke(AlbumInfo album) => album.Name;
    }

    internal sealed class BluebeamFolderIdReader
    {
        /// <summary>Id of the folder.</summary>
        internal static long Invoke(BluebeamFolder folder) => folder.id;
    }

    internal sealed class FolderInfoDescriptionReader
    {
        /// <summary>Description of the folder.</summary>
        internal static string Get(FolderInfo folder) => folder.description;
    }

    internal sealed class Issue2RawJsonResponseSetter
    {
        /// <summary>Sets the issue's raw JSON.</summary>
        internal static void Apply(Issue2 issue, string value) => issue.RawJsonResponse = value;
    }

    internal sealed class VendorProfileCityReader
    {
        /// <summary>City of the vendor profile.</summary>
        internal static string Get(VendorProfile profile) => profile.City;
    }

    internal sealed class User2ListFactory
    {
        /// <summary>New empty user list.</summary>
        internal static List<User2> Invoke() => new List<User2>();
    }

    internal sealed class StringCallbackInvoker
    {
        /// <summary>Invokes the callback with the text.</summary>
        internal static void Invoke(Action<string> action, string value) => action(value);
        internal static void Call(Action<string> action, string value) => action(value);
        internal static void Report(Action<string> action, string value) => action(value);
    }

    internal sealed class InstanceHolder0376
    {
        /// <summary>New stats track message.</summary>
        internal static alleBex.Licensing.StatsRequestMessages.Track CreateTrack() => new alleBex.Licensing.StatsRequestMessages.Track();
    }

    internal sealed class SubmittalBallInCourtReader
    {
        /// <summary>Ball-in-court assignees of the submittal.</summary>
        internal static List<Assignee2> Call(Submittal submittal) => submittal.BallInCourt;
    }

    internal sealed class StreamContentFactory
    {
        /// <summary>New stream content over the stream.</summary>
        internal static StreamContent Call(Stream stream) => new StreamContent(stream);
    }

    internal sealed class LineItemUnitPriceSetter
    {
        /// <summary>Sets the line item's unit price.</summary>
        internal static void Invoke(LineItem item, string value) => item.UnitPrice = value;
    }

    internal sealed class ContractNumberReader
    {
        /// <summary>Number of the contract.</summary>
        internal static string Invoke(Contract contract) => contract.Number;
    }

    internal sealed class FileTransferRequestProjectIdSetter
    {
        /// <summary>Sets the request's project id.</summary>
        internal static void Invoke(FileTransferRequest request, string value) => request.ProjectId = value;
    }

    internal sealed class ProjectMigrationDataJobNumberSetter
    {
        /// <summary>Sets the migration record's job number.</summary>
        internal static void Invoke(ProcoreBridge.ProjectMigrationData data, string value) => data.JobNumber = value;
    }

    internal sealed class InstanceHolder04311
    {
        /// <summary>UTF-8 encoding.</summary>
        internal static Encoding Invoke() => Encoding.UTF8;
        internal static Encoding Call() => Encoding.UTF8;
        internal static Encoding GetInstance() => Encoding.UTF8;
        internal static Encoding Get() => Encoding.UTF8;
        internal static Encoding GetEncoding() => Encoding.UTF8;
    }

    internal sealed class ForgeClientBaseForgeConnectionDataReader
    {
        /// <summary>Session of the client.</summary>
        internal static ForgeSession Wrap(ForgeClientBase client) => client.ForgeConnectionData;
    }

    internal sealed class IdPathListRemover
    {
        /// <summary>Removes the id from the map.</summary>
        internal static void Invoke(Dictionary<long, List<string>> entries, long id) => entries.Remove(id);
    }

    internal sealed class ControlPaddingSetter
    {
        /// <summary>Sets the control's padding.</summary>
        internal static void Invoke(Control control, Padding value) => control.Padding = value;
    }

    internal sealed class ForgeImportDataProjectUsersSetter
    {
        /// <summary>Sets the project users of the import data.</summary>
        internal static void Call(ForgeImportData data, Dictionary<string, string> value) => data.ProjectUsers = value;
    }

    internal sealed class ConfigFileSyncMappingEndPointConnectionIdReader
    {
        /// <summary>Connection id of the mapping endpoint.</summary>
        internal static string Invoke(ConfigFileSyncMappingEndPoint endPoint) => endPoint.ConnectionId;
    }

    internal sealed class VaultDomainRunnerActionInvoker
    {
        /// <summary>Runs the action with the runner and handle.</summary>
        internal static object Invoke(Func<VaultDomainRunner, object, object> action, VaultDomainRunner runner, object handle) => action(runner, handle);
    }

    internal sealed class JsonSettingsSerializer
    {
        /// <summary>Serializes the value with the settings.</summary>
        internal static string Call(object value, JsonSerializerSettings settings) => JsonConvert.SerializeObject(value, settings);
        internal static string Invoke(object value, JsonSerializerSettings settings) => Call(value, settings);
        internal static string Serialize(object value, JsonSerializerSettings settings) => Call(value, settings);
    }

    internal sealed class HttpClientGetSender
    {
        /// <summary>Sends a GET request to the url.</summary>
        internal static Task<HttpResponseMessage> Call(HttpClient client, string url) => client.GetAsync(url);
    }

    internal sealed class Folder2PermissionReader
    {
        /// <summary>Permission of the folder.</summary>
        internal static string Invoke(Folder2 folder) => folder.Permission;
    }

    internal sealed class DatePartReader
    {
        /// <summary>Date part of the time.</summary>
        internal static DateTime Invoke(ref DateTime value) => value.Date;
        internal static DateTime Call(ref DateTime value) => value.Date;
    }

    internal sealed class StringNullOrEmptyChecker
    {
        /// <summary>Whether the text is null or empty.</summary>
        internal static bool Call(string text) => string.IsNullOrEmpty(text);
        internal static bool Check(string text) => Call(text);
        internal static bool Execute(string text) => Call(text);
        internal static bool Get(string text) => Call(text);
        internal static bool Invoke(string text) => Call(text);
        internal static bool Invoke2(string text) => Call(text);
        internal static bool IsEmpty(string text) => Call(text);
        internal static bool IsNullOrEmpty(string text) => Call(text);
        internal static bool Resolve(string text) => Call(text);
        internal static bool Run(string text) => Call(text);
    }

    internal sealed class Approver2ResponseReader
    {
        /// <summary>Response of the approver.</summary>
        internal static SubmittalResponse Invoke(Approver2 approver) => approver.Response;
        internal static SubmittalResponse Call(Approver2 approver) => approver.Response;
    }

    internal sealed class Attachment3IdReader
    {
        /// <summary>Id of the attachment.</summary>
        internal static string Access(Attachment3 attachment) => attachment.Id;
    }

    internal sealed class Issue5QuestionSetter
    {
        /// <summary>Sets the change's question.</summary>
        internal static void Invoke(Issue5 change, string value) => change.Question = value;
    }

    internal sealed class BudgetItem2LastSyncTimeReader
    {
        /// <summary>Last sync time of the budget item.</summary>
        internal static string Invoke(BudgetItem2 item) => item.LastSyncTime;
    }

    internal sealed class ForgeProjectResultProjectsReader
    {
        /// <summary>Projects of the result.</summary>
        internal static List<ForgeProject> GetAll(ForgeProjectResult result) => result.Projects;
    }

    internal sealed class CitrixSharefileDataSourceDataSourceReader
    {
        /// <summary>Data source kind of the data source.</summary>
        internal static Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements Call(CitrixSharefileDataSource source) => source.DataSource;
    }

    internal sealed class ContractorRefIdReader
    {
        /// <summary>Id of the contractor.</summary>
        internal static long? Call(ContractorRef contractor) => contractor.Id;
    }

    internal sealed class BasicHttpBindingMaxBufferPoolSizeSetter
    {
        /// <summary>Sets the binding's buffer pool size.</summary>
        internal static void Apply(BasicHttpBinding binding, long value) => binding.MaxBufferPoolSize = value;
    }

    internal sealed class BadgeCollectionIdReader
    {
        /// <summary>Id of the badge collection.</summary>
        internal static Guid Invoke(BadgeCollection collection) => collection.Id;
        internal static Guid Get(BadgeCollection collection) => collection.Id;
    }

    internal sealed class FieldOptionRowListFactory
    {
        /// <summary>New empty list of field rows.</summary>
        internal static List<Dictionary<string, FieldOption2>> Call() => new List<Dictionary<string, FieldOption2>>();
    }

    internal sealed class PointerToInt64Converter
    {
        /// <summary>The pointer as a number.</summary>
        internal static long Invoke(ref IntPtr handle) => handle.ToInt64();
    }

    internal sealed class VaultConnectionAttemptChecker
    {
        /// <summary>Whether the data source should attempt a connection.</summary>
        internal static bool Invoke(VaultDataSource source, IIntegration integration, IEnumerable<IIntegrationConnection> connections, out string reason) => source.ShouldAttemptConnection(integration, connections, out reason);
    }

    internal sealed class ProjectFileItemDefaultAttributesSetter
    {
        /// <summary>Sets the file's default attributes.</summary>
        internal static void Invoke(ProjectFile file, Dictionary<TypedName, string> value) => file.ItemDefaultAttributes = value;
    }

    internal sealed class HttpClientBaseAddressReader
    {
        /// <summary>Base address of the client.</summary>
        internal static Uri Call(HttpClient client) => client.BaseAddress;
    }

    internal sealed class TrackTimestampSetter
    {
        /// <summary>Sets the track's timestamp.</summary>
        internal static void SetTimestamp(alleBex.Licensing.StatsRequestMessages.Track track, long value) => track.timestamp = value;
    }

    internal sealed class DocumentFolderFoldersReader
    {
        /// <summary>Subfolders of the folder.</summary>
        internal static IEnumerable<DocumentFolder> GetSubfolders(DocumentFolder folder) => folder.Folders;
    }

    internal sealed class StreamReaderFactory
    {
        /// <summary>New reader over the stream.</summary>
        internal static StreamReader Call(Stream stream) => new StreamReader(stream);
    }

    internal sealed class SpecificationSectionDescriptionReader
    {
        /// <summary>Description of the section.</summary>
        internal static string Call(SpecificationSection section) => section.Description;
        internal static string Invoke(SpecificationSection section) => section.Description;
    }

    internal sealed class EnumFlagChecker
    {
        /// <summary>Whether the value has the flag.</summary>
        internal static bool Invoke(Enum value, Enum flag) => value.HasFlag(flag);
    }

    internal sealed class DictionaryListFactory
    {
        /// <summary>New empty list of dictionaries.</summary>
        internal static List<Dictionary<string, object>> Create() => new List<Dictionary<string, object>>();
        internal static List<Dictionary<string, object>> CreateEmpty() => Create();
    }

    internal sealed class ForgeFolder2ProjectIdReader
    {
        /// <summary>Project id of the folder.</summary>
        internal static string GetProjectId(ForgeFolder2 folder) => folder.ProjectId;
        internal static string Get(ForgeFolder2 folder) => folder.ProjectId;
        internal static string Invoke(ForgeFolder2 folder) => folder.ProjectId;
    }

    internal sealed class StringNullOrWhiteSpaceChecker
    {
        /// <summary>Whether the text is null, empty or white space.</summary>
        internal static bool Call(string text) => string.IsNullOrWhiteSpace(text);
        internal static bool Check(string text) => Call(text);
        internal static bool Invoke(string text) => Call(text);
        internal static bool IsEmpty(string text) => Call(text);
        internal static bool Run(string text) => Call(text);
    }

    internal sealed class CloudStorageConnectionSettingsConnectionIdReader
    {
        /// <summary>Connection id of the settings.</summary>
        internal static string Invoke(CloudStorageConnectionSettings settings) => settings.ConnectionId;
    }

    internal sealed class QueryStringParser
    {
        /// <summary>Parses the query string.</summary>
        internal static NameValueCollection Create(string query) => HttpUtility.ParseQueryString(query);
        internal static NameValueCollection Invoke(string query) => Create(query);
        internal static NameValueCollection Call(string query) => Create(query);
    }

    internal sealed class ProjectFileNameWithPathReader
    {
        /// <summary>Name with path of the file.</summary>
        internal static string Invoke(ProjectFile file) => file.name_with_path;
    }

    internal sealed class Attachment2FilenameSetter
    {
        /// <summary>Sets the attachment's file name.</summary>
        internal static void Invoke(Attachment2 attachment, string value) => attachment.filename = value;
    }

    internal sealed class DrawingUploadRevisionSetter
    {
        /// <summary>Sets the upload's revision.</summary>
        internal static void Invoke(DrawingUpload upload, string value) => upload.Revision = value;
    }

    internal sealed class ProcoreIntegration2CallbackUrlReader
    {
        /// <summary>Callback url of the data source.</summary>
        internal static string Invoke(ProcoreIntegration2 source) => source.CallbackUrl;
    }

    internal sealed class Issue2CustomAttributesSetter
    {
        /// <summary>Sets the issue's custom attributes.</summary>
        internal static void Apply(Issue2 issue, List<CustomAttribute2> value) => issue.CustomAttributes = value;
    }

    internal sealed class AzureBlobConnectionSettingsCloudStorageProviderTypeSetter
    {
        /// <summary>Sets the settings' storage provider type.</summary>
        internal static void Invoke(AzureBlobConnectionSettings settings, string value) => settings.CloudStorageProviderType = value;
    }

    internal sealed class SyncReportDescriptionSetter
    {
        /// <summary>Sets the report's description.</summary>
        internal static void Invoke(SyncReport report, string value) => report.Description = value;
    }

    internal sealed class EntityRefIdReader
    {
        /// <summary>Id of the entity.</summary>
        internal static string Invoke(EntityRef node) => node.Id;
    }

    internal sealed class DocumentQueryResultResultsReader
    {
        /// <summary>Records of the query result.</summary>
        internal static List<DocumentRecord2> GetRecords(DocumentQueryResult result) => result.Results;
    }

    internal sealed class FolderLogOpener
    {
        /// <summary>Opens a folder log with the name.</summary>
        internal static FileSyncFolderLogWriter Invoke(FileSyncMappingLogWriter writer, string name) => writer.LogFolder(name);
    }

    internal sealed class InstanceHolder0688
    {
        /// <summary>Part of the text from start with the given length.</summary>
        internal static string Invoke(string text, int start, int length) => text.Substring(start, length);
        internal static string Apply(string text, int start, int length) => Invoke(text, start, length);
        internal static string Call(string text, int start, int length) => Invoke(text, start, length);
        internal static string Get(string text, int start, int length) => Invoke(text, start, length);
        internal static string Slice(string text, int start, int length) => Invoke(text, start, length);
        internal static string Substring(string text, int start, int length) => Invoke(text, start, length);
    }

    internal sealed class CharToStringConverter
    {
        /// <summary>The character as a string.</summary>
        internal static string Convert(ref char value) => value.ToString();
    }

    internal sealed class DrawingSyncServiceDrawingSetsReader
    {
        /// <summary>Drawing sets of the service (read from its private DrawingSets).</summary>
        internal static List<DrawingSet> Call(DrawingSyncService service) => service.DrawingSets;
    }

    internal sealed class Submittal2UpdatedAtReader
    {
        /// <summary>Last update time of the submittal.</summary>
        internal static DateTime? Invoke(Submittal2 submittal) => submittal.UpdatedAt;
        internal static DateTime? Read(Submittal2 submittal) => submittal.UpdatedAt;
    }

    internal sealed class ByteAtStartReader
    {
        /// <summary>Reads a byte at the pointer.</summary>
        internal static byte Invoke(IntPtr handle) => Marshal.ReadByte(handle);
    }

    internal sealed class ApiClient2UseSandboxReader
    {
        /// <summary>Whether the client uses the sandbox.</summary>
        internal static bool Invoke(ApiClient2 client) => client.UseSandbox;
        internal static bool Call(ApiClient2 client) => client.UseSandbox;
        internal static bool Get(ApiClient2 client) => client.UseSandbox;
        internal static bool GetFlag(ApiClient2 client) => client.UseSandbox;
    }

    internal sealed class UploadFormFieldsContentTypeReader
    {
        /// <summary>Content type of the upload fields.</summary>
        internal static string Invoke(UploadFormFields fields) => fields.Content_Type;
    }

    internal sealed class Issue2LbsLocationReader
    {
        /// <summary>Location of the issue.</summary>
        internal static string Invoke(Issue2 issue) => issue.LbsLocation;
    }

    internal sealed class ForgeCredentials2AuthTypeReader
    {
        /// <summary>Authentication type of the credentials.</summary>
        internal static Talnelia.Bim360.Forge.Dto.Credentials.AuthenticationType Invoke(ForgeCredentials2 credentials) => credentials.AuthType;
    }

    internal sealed class Attachment4TypeReader
    {
        /// <summary>Type of the attachment.</summary>
        internal static AttachmentType Invoke(Attachment4 attachment) => attachment.Type;
    }

    internal sealed class ResourceLinkIdReader
    {
        /// <summary>Id of the link.</summary>
        internal static string Call(ResourceLink link) => link.Id;
        internal static string Access(ResourceLink link) => link.Id;
        internal static string Get(ResourceLink link) => link.Id;
        internal static string GetId(ResourceLink link) => link.Id;
        internal static string Invoke(ResourceLink link) => link.Id;
    }

    internal sealed class FileChecksumSizeSetter
    {
        /// <summary>Sets the checksum's size.</summary>
        internal static void Invoke(UploadManifest.FileChecksum checksum, int value) => checksum.size = value;
        internal static void Set(UploadManifest.FileChecksum checksum, int value) => checksum.size = value;
    }

    internal sealed class UpsertConnectionResultSuccessSetter
    {
        /// <summary>Sets whether the upsert succeeded.</summary>
        internal static void Invoke(UpsertConnectionResult result, bool value) => result.Success = value;
    }

    internal sealed class GetSubFoldersInputParentFolderIdReader
    {
        /// <summary>Parent folder id of the input.</summary>
        internal static string Invoke(VaultBridge.GetSubFoldersInput input) => input.ParentFolderId;
    }

    internal sealed class ThreeValueErrorLogger
    {
        /// <summary>Logs a formatted error with three arguments.</summary>
        internal static void Invoke(Logger log, string format, object arg0, object arg1, object arg2) => log.ErrorFormat(format, arg0, arg1, arg2);
        internal static void Call(Logger log, string format, object arg0, object arg1, object arg2) => log.ErrorFormat(format, arg0, arg1, arg2);
    }

    internal sealed class IIntegrationSourceRequirementsReader
    {
        /// <summary>Requirements of the source.</summary>
        internal static Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements Invoke(IIntegrationSource source) => source.Requirements;
    }

    internal sealed class FileItemNameReader
    {
        /// <summary>Name of the item.</summary>
        internal static string Invoke(FileItem item) => item.Name;
    }

    internal sealed class FileRecordIdReader
    {
        /// <summary>Id of the record.</summary>
        internal static string Invoke(AttachmentHandlerBase.FileRecord record) => record.Id;
        internal static string Apply(AttachmentHandlerBase.FileRecord record) => record.Id;
        internal static string Resolve(AttachmentHandlerBase.FileRecord record) => record.Id;
    }

    internal sealed class ForgeProjectContainerIdSetter
    {
        /// <summary>Sets the project's container id.</summary>
        internal static void Invoke(ForgeProject project, string value) => project.ContainerId = value;
    }

    internal sealed class User2StatusReader
    {
        /// <summary>Status of the user.</summary>
        internal static string Invoke(User2 user) => user.status;
    }

    internal sealed class ListIndexItemReplacer
    {
        /// <summary>Replaces the item at the index.</summary>
        internal static void Call<T>(List<T> list, int index, T item) => list[index] = item;
        internal static void Invoke<T>(List<T> list, int index, T item) => list[index] = item;
    }

    internal sealed class FilePathCombiner
    {
        /// <summary>Combines the two path parts.</summary>
        internal static string Call(string path1, string path2) => Path.Combine(path1, path2);
        internal static string Combine(string path1, string path2) => Path.Combine(path1, path2);
    }

    internal sealed class StoredFile2DomainEntityIdSetter
    {
        /// <summary>Sets the file's domain entity id.</summary>
        internal static void Call(StoredFile2 file, string value) => file.DomainEntityId = value;
    }

    internal sealed class Issue2RootCauseIdSetter
    {
        /// <summary>Sets the issue's root cause id.</summary>
        internal static void Apply(Issue2 issue, string value) => issue.RootCauseId = value;
    }

    internal sealed class Document2TitleReader
    {
        /// <summary>Title of the document.</summary>
        internal static string Invoke(Document2 document) => document.Title;
    }

    internal sealed class TwoValueErrorLogger
    {
        /// <summary>Logs a formatted error with two arguments.</summary>
        internal static void Invoke(Logger log, string format, object arg0, object arg1) => log.ErrorFormat(format, arg0, arg1);
        internal static void Call(Logger log, string format, object arg0, object arg1) => log.ErrorFormat(format, arg0, arg1);
    }

    internal sealed class Submittal2SpecTitleSetter
    {
        /// <summary>Sets the submittal's spec title.</summary>
        internal static void Invoke(Submittal2 submittal, string value) => submittal.SpecTitle = value;
    }

    internal sealed class AWSS3ConnectionSettingsConnectionIdSetter
    {
        /// <summary>Sets the settings' connection id.</summary>
        internal static void Invoke(AWSS3ConnectionSettings settings, string value) => settings.ConnectionId = value;
    }

    internal sealed class ProjectFileNameReader
    {
        /// <summary>Name of the file.</summary>
        internal static string Apply(ProjectFile file) => file.name;
    }

    internal sealed class ProjectFilePrivateSetter
    {
        /// <summary>Sets whether the file is private.</summary>
        internal static void Invoke(ProjectFile file, bool value) => file.@private = value;
    }

    internal sealed class ProcoreConnectionSettingsEnvironmentReader
    {
        /// <summary>Environment of the settings.</summary>
        internal static ProcoreConnectionSettings.ProcoreEnvironment Read(ProcoreConnectionSettings settings) => settings.Environment;
    }

    internal sealed class LineItemNameSetter
    {
        /// <summary>Sets the line item's name.</summary>
        internal static void Invoke(LineItem item, string value) => item.Name = value;
    }

    internal sealed class Submittal2SpecIdentifierSetter
    {
        /// <summary>Sets the submittal's spec identifier.</summary>
        internal static void Invoke(Submittal2 submittal, string value) => submittal.SpecIdentifier = value;
    }

    internal sealed class Issue2AssignedToSetter
    {
        /// <summary>Sets the issue's assignee.</summary>
        internal static void Apply(Issue2 issue, string value) => issue.AssignedTo = value;
    }

    internal sealed class DirectoryExistenceChecker
    {
        /// <summary>Whether the directory exists.</summary>
        internal static bool Invoke(string path) => Directory.Exists(path);
        internal static bool Exists(string path) => Directory.Exists(path);
    }

    internal sealed class ItemFilterAssigneesReader
    {
        /// <summary>Assignees of the filter.</summary>
        internal static List<string> Call(ItemFilter filter) => filter.Assignees;
        internal static List<string> Invoke(ItemFilter filter) => filter.Assignees;
    }

    internal sealed class FolderInfoExplicitPermissionsSetter
    {
        /// <summary>Sets whether the folder has explicit permissions.</summary>
        internal static void Set(FolderInfo folder, bool value) => folder.explicit_permissions = value;
    }

    internal sealed class WarningFormatLogger
    {
        /// <summary>Logs a formatted warning.</summary>
        internal static void Invoke(Logger log, string format, params object[] args) => log.WarnFormat(format, args);
    }

    internal sealed class ErrorDetailDetailReader
    {
        /// <summary>Detail lines of the error.</summary>
        internal static List<string> Invoke(ErrorDetail detail) => detail.Detail;
    }

    internal sealed class UriEscaper
    {
        /// <summary>Escapes the url.</summary>
        internal static string Invoke(string url) => Uri.EscapeUriString(url);
    }

    internal sealed class ContractStatusReader
    {
        /// <summary>Status of the contract.</summary>
        internal static string Invoke(Contract contract) => contract.Status;
    }

    internal sealed class PropertyValueGetter
    {
        /// <summary>Value of the property on the object.</summary>
        internal static object Invoke(PropertyInfo property, object target) => property.GetValue(target);
        internal static object Call(PropertyInfo property, object target) => property.GetValue(target);
    }

    internal sealed class DictionaryListEnumeratorCurrentReader
    {
        /// <summary>Current entry of the enumerator.</summary>
        internal static Dictionary<string, object> Invoke(ref List<Dictionary<string, object>>.Enumerator enumerator) => enumerator.Current;
    }

    internal sealed class VaultConnectionInitializer
    {
        /// <summary>Opens the data source's connection.</summary>
        internal static IIntegrationConnection Invoke(VaultDataSource source, bool skipBrowserLogin) => source.InitializeIntegrationConnection(skipBrowserLogin);
    }

    internal sealed class ProcoreRfiStatusReader
    {
        /// <summary>Status of the RFI.</summary>
        internal static string Invoke(Rfi rfi) => rfi.Status;
    }

    internal sealed class CostItemDescriptionSetter
    {
        /// <summary>Sets the cost item's description.</summary>
        internal static void Invoke(CostItem item, string value) => item.Description = value;
    }

    internal sealed class FolderItemFilesSetter
    {
        /// <summary>Sets the folder's files.</summary>
        internal static void Invoke(FolderItem folder, ProjectFile[] files) => folder.files = files;
    }

    internal sealed class ItemFilterStatusesReader
    {
        /// <summary>Statuses of the filter.</summary>
        internal static List<string> Call(ItemFilter filter) => filter.Statuses;
        internal static List<string> Invoke(ItemFilter filter) => filter.Statuses;
    }

    internal sealed class SubmittalLogTitleSetter
    {
        /// <summary>Sets the log's title.</summary>
        internal static void Invoke(SubmittalLog log, string value) => log.Title = value;
    }

    internal sealed class ProjectFileIsDeletedSetter
    {
        /// <summary>Sets whether the file is deleted.</summary>
        internal static void Invoke(ProjectFile file, bool value) => file.is_deleted = value;
    }

    internal sealed class RfiAnswerListFactory
    {
        /// <summary>New empty answer list.</summary>
        internal static List<RfiAnswer> Call() => new List<RfiAnswer>();
    }

}

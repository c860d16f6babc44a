using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace App
{
    /// <summary>Absolute form of an address.</summary>
    internal sealed class UriAbsoluteUriReader
    {
        internal static string Call(Uri address) => address.AbsoluteUri;
    }

    /// <summary>Display name of an issue configuration.</summary>
    internal sealed class ConfigIssueManagementDisplayNameReader
    {
        internal static string Invoke(Talnelia._360Sync.WindowsSync.ConfigIssueManagement config) => config.DisplayName;
    }

    /// <summary>Date converted to local time.</summary>
    internal sealed class LocalTimeConverter
    {
        internal static DateTime Convert(DateTime date) => date.ToLocalTime();
    }

    /// <summary>Id of a project.</summary>
    internal sealed class Project2IdReader
    {
        internal static long Invoke(Project2 project) => project.id;
        internal static long Call(Project2 project) => Invoke(project);
    }

    /// <summary>Display name of a file sync configuration.</summary>
    internal sealed class ConfigFileSyncDisplayNameReader
    {
        internal static string Invoke(Talnelia._360Sync.WindowsSync.ConfigFileSync config) => config.DisplayName;
    }

    /// <summary>Display name of the Azure Blob settings.</summary>
    internal sealed class AzureBlobConnectionSettingsDisplayNameReader
    {
        internal static string Invoke(Talnelia._360Sync.Platform.AzureBlobConnectionSettings settings) => settings.DisplayName;
    }

    /// <summary>Sets the title of an issue.</summary>
    internal sealed class Issue2TitleSetter
    {
        internal static void Apply(Issue2 issue, string value) => issue.Title = value;
    }

    /// <summary>Password (app secret) of the SharePoint settings.</summary>
    internal sealed class SharePointConnectionSettingsPasswordReader
    {
        internal static string Read(Talnelia._360Sync.Platform.SharePointConnectionSettings settings) => settings.Password;
    }

    /// <summary>Sets the number of a file version.</summary>
    internal sealed class FileVersion2NumberSetter
    {
        internal static void Invoke(FileVersion2 version, int value) => version.number = value;
    }

    /// <summary>Download address of a download.</summary>
    internal sealed class DownloadInfoDownloadUrlReader
    {
        internal static string Invoke(DownloadInfo info) => info.DownloadUrl;
    }

    /// <summary>Whether the S3 settings point at Wasabi.</summary>
    internal sealed class AWSS3ConnectionSettingsIsWasabiReader
    {
        internal static bool Invoke(Talnelia._360Sync.Platform.AWSS3ConnectionSettings settings) => settings.IsWasabi;
    }

    /// <summary>Project id of an issues request.</summary>
    internal sealed class GetIssuesConfigProjectIdReader
    {
        internal static string Invoke(Talnelia._360Sync.Platform.ForgeBridge.GetIssuesConfig config) => config.ProjectId;
    }

    /// <summary>Service type of a Trimble configuration.</summary>
    internal sealed class TrimbleConfigServiceTypeReader
    {
        internal static ServiceTypes.ServiceType GetServiceType(Talnelia._360Sync.WindowsSync.EndPoints.TrimbleIntegration.Config.TrimbleConfig config) => config.ServiceType;
    }

    /// <summary>Sets the assignees of the import data.</summary>
    internal sealed class ForgeImportDataAssigneesSetter
    {
        internal static void Call(ForgeImportData data, Dictionary<string, string> values) => data.Assignees = values;
    }

    /// <summary>Difference of two dates.</summary>
    internal sealed class DateDifference
    {
        internal static TimeSpan Call(DateTime first, DateTime second) => first - second;
        internal static TimeSpan Invoke(DateTime first, DateTime second) => Call(first, second);
    }

    /// <summary>Expiry of a session.</summary>
    internal sealed class AuthSessionExpiresAtReader
    {
        internal static DateTime Invoke(AuthSession session) => session.ExpiresAt;
    }

    /// <summary>Sets the quantity of a cost item.</summary>
    internal sealed class CostItemQuantitySetter
    {
        internal static void Invoke(CostItem item, string value) => item.Quantity = value;
    }

    /// <summary>Whether the first date is on or after the second.</summary>
    internal sealed class DateOnOrAfterCheck
    {
        internal static bool Invoke(DateTime first, DateTime second) => first >= second;
        internal static bool Call(DateTime first, DateTime second) => Invoke(first, second);
    }

    /// <summary>Sets the settings of a connection upsert request.</summary>
    internal sealed class UpsertConnectionInputSettingsSetter
    {
        internal static void Invoke(Talnelia._360Sync.Platform.ForgeBridge.UpsertConnectionInput input, Talnelia._360Sync.Platform.Bim360ConnectionSettings settings) => input.Settings = settings;
    }

    /// <summary>Owner of an issue.</summary>
    internal sealed class Issue2OwnerReader
    {
        internal static string Invoke(Issue2 issue) => issue.Owner;
    }

    /// <summary>Id of a project file.</summary>
    internal sealed class ProcoreFileIdReader
    {
        internal static long Invoke(ProjectFile file) => file.id;
        internal static long GetId(ProjectFile file) => Invoke(file);
    }

    /// <summary>Value of a nullable number, 0 when unset.</summary>
    internal sealed class NullableIntValueReader
    {
        internal static int Invoke(ref int? value) => value.GetValueOrDefault();
    }

    /// <summary>Joins four strings.</summary>
    internal sealed class FourStringConcatenator
    {
        internal static string Call(string first, string second, string third, string fourth) => string.Concat(first, second, third, fourth);
        internal static string Invoke(string first, string second, string third, string fourth) => Call(first, second, third, fourth);
        internal static string Run(string first, string second, string third, string fourth) => Call(first, second, third, fourth);
        internal static string Combine(string first, string second, string third, string fourth) => Call(first, second, third, fourth);
        internal static string Create(string first, string second, string third, string fourth) => Call(first, second, third, fourth);
        internal static string Concat(string first, string second, string third, string fourth) => Call(first, second, third, fourth);
    }

    /// <summary>Permitted workflow actions of a submittal.</summary>
    internal sealed class Submittal2PermittedActionsReader
    {
        internal static List<WorkflowAction> Call(Submittal2 submittal) => submittal.PermittedActions;
    }

    /// <summary>Appends a text to a string builder.</summary>
    internal sealed class StringBuilderTextAppender
    {
        internal static System.Text.StringBuilder Get(System.Text.StringBuilder builder, string text) => builder.Append(text);
    }

    /// <summary>Update date of a submittal.</summary>
    internal sealed class SubmittalUpdatedAtReader
    {
        internal static DateTime Invoke(Submittal submittal) => submittal.UpdatedAt;
    }

    /// <summary>Status code of an HTTP response.</summary>
    internal sealed class HttpResponseStatusCodeReader
    {
        internal static System.Net.HttpStatusCode Invoke(System.Net.Http.HttpResponseMessage response) => response.StatusCode;
        internal static System.Net.HttpStatusCode Call(System.Net.Http.HttpResponseMessage response) => Invoke(response);
        internal static System.Net.HttpStatusCode GetStatusCode(System.Net.Http.HttpResponseMessage response) => Invoke(response);
        internal static System.Net.HttpStatusCode GetStatus(System.Net.Http.HttpResponseMessage response) => Invoke(response);
    }

    /// <summary>Sets the title of an error response.</summary>
    internal sealed class ErrorResponseTitleSetter
    {
        internal static void Set(ErrorResponse response, string value) => response.Title = value;
    }

    /// <summary>Quantity of a budget item.</summary>
    internal sealed class BudgetItem2QuantityReader
    {
        internal static decimal? Invoke(BudgetItem2 item) => item.Quantity;
    }

    /// <summary>Sets the budget id of a cost item.</summary>
    internal sealed class CostItemBudgetIdSetter
    {
        internal static void Invoke(CostItem item, string value) => item.BudgetId = value;
    }

    /// <summary>Awaiter of a task.</summary>
    internal sealed class TaskAwaiterReader
    {
        internal static System.Runtime.CompilerServices.TaskAwaiter<T> Invoke<T>(System.Threading.Tasks.Task<T> task) => task.GetAwaiter();
        internal static System.Runtime.CompilerServices.TaskAwaiter<T> Call<T>(System.Threading.Tasks.Task<T> task) => Invoke(task);
    }

    /// <summary>Dictionary lookup.</summary>
    internal sealed class SessionCacheReader
    {
        internal static bool Invoke<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, out TValue value) => dictionary.TryGetValue(key, out value);
    }

    /// <summary>New empty stored file list.</summary>
    internal sealed class StoredFile2ListFactory
    {
        internal static List<StoredFile2> Invoke() => new List<StoredFile2>();
    }

    /// <summary>Project id of an RFI request.</summary>
    internal sealed class GetRFIsInputProjectIdReader
    {
        internal static string Invoke(Talnelia._360Sync.Platform.ForgeBridge.GetRFIsInput input) => input.ProjectId;
    }

    /// <summary>Characters not allowed in file names.</summary>
    internal sealed class InvalidFileNameCharsReader
    {
        internal static char[] Get() => Path.GetInvalidFileNameChars();
        internal static char[] Call() => Get();
        internal static char[] Execute() => Get();
    }

    /// <summary>Position of a punch item.</summary>
    internal sealed class PunchItemPositionReader
    {
        internal static int Invoke(PunchItem item) => item.Position;
    }

    /// <summary>Waits for a thread to end.</summary>
    internal sealed class ThreadJoiner
    {
        internal static void Call(System.Threading.Thread thread) => thread.Join();
        internal static void Invoke(System.Threading.Thread thread) => Call(thread);
    }

    /// <summary>Logs a formatted warning with two values.</summary>
    internal sealed class TwoArgumentWarningLogger
    {
        internal static void Invoke(WelvaVia.Logging.Logger logger, string format, object first, object second) => logger.WarnFormat(format, first, second);
        internal static void Call(WelvaVia.Logging.Logger logger, string format, object first, object second) => Invoke(logger, format, first, second);
    }

    /// <summary>Sets the items of a resource collection.</summary>
    internal sealed class ResourceCollectionDataSetter
    {
        internal static void Invoke(ResourceCollection collection, List<ResourceItem> items) => collection.data = items;
    }

    /// <summary>Approval status of a document record.</summary>
    internal sealed class DocumentRecord2ApprovalStatusReader
    {
        internal static StatusOption GetStatus(DocumentRecord2 record) => record.ApprovalStatus;
    }

    /// <summary>Empties a dictionary.</summary>
    internal sealed class FileNameMapCleaner
    {
        internal static void Call<TKey, TValue>(Dictionary<TKey, TValue> dictionary) => dictionary.Clear();
    }

    /// <summary>Provider type of the cloud storage settings.</summary>
    internal sealed class CloudStorageConnectionSettingsCloudStorageProviderTypeReader
    {
        internal static string Invoke(Talnelia._360Sync.Platform.CloudStorageConnectionSettings settings) => settings.CloudStorageProviderType;
    }

    /// <summary>HTTP POST method.</summary>
    internal sealed class SingletonHolder11411
    {
        internal static System.Net.Http.HttpMethod GetMethod() => System.Net.Http.HttpMethod.Post;
        internal static System.Net.Http.HttpMethod Invoke() => GetMethod();
    }

    /// <summary>Deletes a directory.</summary>
    internal sealed class DirectoryDeleter
    {
        internal static void Invoke(string path) => Directory.Delete(path);
    }

    /// <summary>Sets the path of a project file.</summary>
    internal sealed class ProjectFileNameWithPathSetter
    {
        internal static void Invoke(ProjectFile file, string value) => file.name_with_path = value;
    }

    /// <summary>Continuation token of a cursor.</summary>
    internal sealed class SyncCursorContinuationTokenReader
    {
        internal static string GetNext(SyncCursor cursor) => cursor.ContinuationToken;
        internal static string GetOffset(SyncCursor cursor) => GetNext(cursor);
    }

    /// <summary>Runs an action on every list item.</summary>
    internal sealed class ListForEachRunner
    {
        internal static void Invoke<T>(List<T> list, Action<T> action) => list.ForEach(action);
    }

    /// <summary>Sets the selected revision address of a project file.</summary>
    internal sealed class ProjectFileSelectedRevisionUrlSetter
    {
        internal static void Invoke(ProjectFile file, string value) => file.selected_revision_url = value;
    }

    /// <summary>Sets the source submittal id of a submittal log.</summary>
    internal sealed class SubmittalLogSourceSubmittalLogIdSetter
    {
        internal static void Invoke(SubmittalLog log, long value) => log.SourceSubmittalLogId = value;
        internal static void Invoke(SubmittalLog log, string value) => log.SourceSubmittalLogId = long.Parse(value);
    }

    /// <summary>Whether a file exists.</summary>
    internal sealed class FileInfoExistsReader
    {
        internal static bool Exists(Alphaleonis.Win32.Filesystem.FileInfo info) => info.Exists;
    }

    /// <summary>Whether a list holds the item.</summary>
    internal sealed class SingletonHolder119
    {
        internal static bool Invoke<T>(IList<T> list, T item) => list.Contains(item);
    }

    /// <summary>Status of a submittal.</summary>
    internal sealed class Submittal2StatusReader
    {
        internal static string Read(Submittal2 submittal) => submittal.Status;
        internal static string Access(Submittal2 submittal) => Read(submittal);
        internal static string Get(Submittal2 submittal) => Read(submittal);
        internal static string Invoke(Submittal2 submittal) => Read(submittal);
        internal static string Call(Submittal2 submittal) => Read(submittal);
    }

    /// <summary>Sets the issue types of the import data.</summary>
    internal sealed class ForgeImportDataIssueTypesSetter
    {
        internal static void Call(ForgeImportData data, List<IssueType2> types) => data.IssueTypes = types;
    }

    /// <summary>Name of a file.</summary>
    internal sealed class FileInfoNameReader
    {
        internal static string Invoke(FileInfo info) => info.Name;
    }

    /// <summary>Connection settings of a submittal status request.</summary>
    internal sealed class GetSubmittalStatusesInputSettingsReader
    {
        internal static Talnelia._360Sync.Platform.ProcoreConnectionSettings Invoke(Talnelia._360Sync.Platform.ProcoreBridge.GetSubmittalStatusesInput input) => input.Settings;
    }

    /// <summary>Address of a project.</summary>
    internal sealed class Project2AddressReader
    {
        internal static string Invoke(Project2 project) => project.address;
    }

    /// <summary>Sets the unit price of a cost item.</summary>
    internal sealed class CostItemUnitPriceSetter
    {
        internal static void Invoke(CostItem item, string value) => item.UnitPrice = value;
    }

    /// <summary>Issue types of the import data.</summary>
    internal sealed class ForgeImportDataIssueTypesReader
    {
        internal static List<IssueType2> Call(ForgeImportData data) => data.IssueTypes;
    }

    /// <summary>Property of a JSON object.</summary>
    internal sealed class JObjectPropertyReader
    {
        internal static Newtonsoft.Json.Linq.JToken Invoke(Newtonsoft.Json.Linq.JObject json, string name) => json[name];
        internal static Newtonsoft.Json.Linq.JToken Call(Newtonsoft.Json.Linq.JObject json, string name) => Invoke(json, name);
        internal static Newtonsoft.Json.Linq.JToken GetValue(Newtonsoft.Json.Linq.JObject json, string name) => Invoke(json, name);
        internal static Newtonsoft.Json.Linq.JToken GetToken(Newtonsoft.Json.Linq.JObject json, string name) => Invoke(json, name);
    }

    /// <summary>State code of a project.</summary>
    internal sealed class Project2StateCodeReader
    {
        internal static string Invoke(Project2 project) => project.state_code;
    }

    /// <summary>Refresh token of a stored token.</summary>
    internal sealed class OAuthToken3RefreshTokenReader
    {
        internal static string Invoke(OAuthToken3 token) => token.RefreshToken;
    }

    /// <summary>Sets the assignees of an item filter.</summary>
    internal sealed class ItemFilterAssigneesSetter
    {
        internal static void Access(ItemFilter filter, List<string> values) => filter.Assignees = values;
    }

    /// <summary>Sets the answer of an issue.</summary>
    internal sealed class Issue2AnswerSetter
    {
        internal static void Apply(Issue2 issue, string value) => issue.Answer = value;
    }

    /// <summary>Description of an issue.</summary>
    internal sealed class Issue2DescriptionReader
    {
        internal static string Invoke(Issue2 issue) => issue.Description;
    }

    /// <summary>Sets the file name of a file entry.</summary>
    internal sealed class FileEntry4FileNameSetter
    {
        internal static void Invoke(FileEntry4 entry, string value) => entry.FileName = value;
        internal static void SetPath(FileEntry4 entry, string value) => Invoke(entry, value);
        internal static void SetFileName(FileEntry4 entry, string value) => Invoke(entry, value);
    }

    /// <summary>Sets the API secret of a transfer request.</summary>
    internal sealed class FileTransferRequestApiSecretSetter
    {
        internal static void Invoke(FileTransferRequest request, string value) => request.ApiSecret = value;
    }

    /// <summary>Deletes a file.</summary>
    internal sealed class FileDeleter
    {
        internal static void Invoke(string path) => File.Delete(path);
        internal static void Call(string path) => Invoke(path);
    }

    /// <summary>Logs a formatted warning with one value.</summary>
    internal sealed class OneArgumentWarningLogger
    {
        internal static void Invoke(WelvaVia.Logging.Logger logger, string format, object value) => logger.WarnFormat(format, value);
        internal static void Warn(WelvaVia.Logging.Logger logger, string format, object value) => Invoke(logger, format, value);
        internal static void Call(WelvaVia.Logging.Logger logger, string format, object value) => Invoke(logger, format, value);
    }

    /// <summary>Sets the source object of a file entry.</summary>
    internal sealed class FileEntry4SourceSetter
    {
        internal static void Invoke(FileEntry4 entry, object source) => entry.Source = source;
        internal static void SetItem(FileEntry4 entry, object source) => Invoke(entry, source);
        internal static void SetSource(FileEntry4 entry, object source) => Invoke(entry, source);
    }

    /// <summary>Enumerator over a sequence.</summary>
    internal sealed class EnumerableEnumeratorSource
    {
        internal static System.Collections.IEnumerator Invoke(System.Collections.IEnumerable items) => items.GetEnumerator();
    }

    /// <summary>Pauses the current thread.</summary>
    internal sealed class IntervalSleeper
    {
        internal static void Invoke(TimeSpan interval) => System.Threading.Thread.Sleep(interval);
    }

    /// <summary>Sets the statuses of an RFI filter.</summary>
    internal sealed class RfiFilterStatusesSetter
    {
        internal static void Invoke(RfiFilter filter, List<string> values) => filter.Statuses = values;
    }

    /// <summary>Name of a user.</summary>
    internal sealed class User2NameReader
    {
        internal static string Invoke(User2 user) => user.name;
        internal static string Get(User2 user) => Invoke(user);
    }

    /// <summary>New snake case naming strategy.</summary>
    internal sealed class SnakeCaseNamingStrategyFactory
    {
        internal static Newtonsoft.Json.Serialization.NamingStrategy Invoke() => new Newtonsoft.Json.Serialization.SnakeCaseNamingStrategy();
    }

    /// <summary>Unit price of a budget item.</summary>
    internal sealed class BudgetItem2UnitPriceReader
    {
        internal static string Invoke(BudgetItem2 item) => item.UnitPrice;
    }

    /// <summary>Sets the property mappings of the import data.</summary>
    internal sealed class ForgeImportDataPropertyMappingsSetter
    {
        internal static void Call(ForgeImportData data, Dictionary<string, FormColumn> mappings) => data.PropertyMappings = mappings;
    }

    /// <summary>Sets the id of a child item.</summary>
    internal sealed class ChildItemIdSetter
    {
        internal static void Invoke(ChildItem item, string value) => item.Id = value;
        internal static void SetName(ChildItem item, string value) => Invoke(item, value);
    }

    /// <summary>Attachments of an RFI.</summary>
    internal sealed class Issue5AttachmentsReader
    {
        internal static List<CachedItem> Invoke(Issue5 issue) => issue.Attachments;
        internal static List<CachedItem> Access(Issue5 issue) => Invoke(issue);
    }

    /// <summary>Sets the lifetime of a token.</summary>
    internal sealed class OAuthToken3ExpiresInSetter
    {
        internal static void Invoke(OAuthToken3 token, int value) => token.ExpiresIn = value;
    }

    /// <summary>Path with its extension changed.</summary>
    internal sealed class ExtensionChanger
    {
        internal static string Invoke(string path, string extension) => Path.ChangeExtension(path, extension);
        internal static string Call(string path, string extension) => Invoke(path, extension);
    }

    /// <summary>Full name of a zip entry.</summary>
    internal sealed class ZipArchiveEntryFullNameReader
    {
        internal static string Execute(System.IO.Compression.ZipArchiveEntry entry) => entry.FullName;
    }

    /// <summary>Text of a regular expression capture.</summary>
    internal sealed class CaptureValueReader
    {
        internal static string Invoke(System.Text.RegularExpressions.Capture capture) => capture.Value;
    }

    /// <summary>Sets the id of a file version.</summary>
    internal sealed class FileVersion2IdSetter
    {
        internal static void Invoke(FileVersion2 version, long value) => version.id = value;
    }

    /// <summary>Hash code of a text.</summary>
    internal sealed class StringHashCodeReader
    {
        internal static int Invoke(string text) => text.GetHashCode();
    }

    /// <summary>Access token of a token response.</summary>
    internal sealed class TokenResponse3AccessTokenReader
    {
        internal static string Invoke(TokenResponse3 response) => response.AccessToken;
        internal static string Resolve(TokenResponse3 response) => Invoke(response);
    }

    /// <summary>Client area of a panel.</summary>
    internal sealed class GradientPanelClientRectangleReader
    {
        internal static System.Drawing.Rectangle Call(GradientPanel panel) => panel.ClientRectangle;
    }

    /// <summary>Adds a content header.</summary>
    internal sealed class ContentHeaderAdder
    {
        internal static void Invoke(System.Net.Http.Headers.HttpContentHeaders headers, string name, string value) => headers.Add(name, value);
    }

    /// <summary>Name of a user summary.</summary>
    internal sealed class UserSummaryNameReader
    {
        internal static string Call(UserSummary user) => user.Name;
        internal static string Invoke(UserSummary user) => Call(user);
    }

    /// <summary>Version of a tagged record.</summary>
    internal sealed class TaggedRecordVersionReader
    {
        internal static TVersion Invoke<TVersion, TSourceFileName, TDescription, TRevision, TCustomAttributes>(TaggedRecord<TVersion, TSourceFileName, TDescription, TRevision, TCustomAttributes> record) => record.version;
    }

    /// <summary>Path of a document file.</summary>
    internal sealed class DocumentFilePathReader
    {
        internal static string GetPath(DocumentFile file) => file.Path;
    }

    /// <summary>Secret key of the S3 credentials.</summary>
    internal sealed class AWSS3bCredentialsDtoSecretKeyReader
    {
        internal static string Invoke(Talnelia._360Sync.Platform.AWSS3bCredentialsDto credentials) => credentials.SecretKey;
    }

    /// <summary>Sets the refresh token of a token.</summary>
    internal sealed class OAuthToken3RefreshTokenSetter
    {
        internal static void Invoke(OAuthToken3 token, string value) => token.RefreshToken = value;
    }

    /// <summary>Connection type of a Procore endpoint.</summary>
    internal sealed class ProcoreSyncConnectionConnectionTypeReader
    {
        internal static FolderBrowserForm.ConnectionType Invoke(ProcoreSyncConnection connection) => connection.ConnectionType;
        internal static FolderBrowserForm.ConnectionType Call(ProcoreSyncConnection connection) => Invoke(connection);
    }

    /// <summary>Permitted statuses of an issue.</summary>
    internal sealed class Issue2PermittedStatusesReader
    {
        internal static System.Collections.ArrayList Invoke(Issue2 issue) => issue.PermittedStatuses;
    }

    /// <summary>Size of an Egnyte file.</summary>
    internal sealed class FileEntry3SizeReader
    {
        internal static long Invoke(FileEntry3 file) => file.Size;
    }

    /// <summary>Id of a custom attribute.</summary>
    internal sealed class CustomAttribute2IdReader
    {
        internal static string Invoke(CustomAttribute2 attribute) => attribute.Id;
        internal static string Get(CustomAttribute2 attribute) => Invoke(attribute);
    }

    /// <summary>Project id of a transfer request.</summary>
    internal sealed class FileTransferRequestProjectIdReader
    {
        internal static string Invoke(FileTransferRequest request) => request.ProjectId;
    }

    /// <summary>Value produced by a factory.</summary>
    internal sealed class SingletonHolder862
    {
        internal static T BuildProperties<T>(Func<T> factory) => factory();
    }

    /// <summary>Full path of a vault folder.</summary>
    internal sealed class VaultFolderDtoFullPathReader
    {
        internal static string Invoke(Autodesk.Vault.Abstractions.VaultFolderDto folder) => folder.FullPath;
    }

    /// <summary>Specification section of a submittal.</summary>
    internal sealed class SubmittalSpecificationSectionReader
    {
        internal static SpecificationSection Get(Submittal submittal) => submittal.SpecificationSection;
        internal static SpecificationSection Call(Submittal submittal) => Get(submittal);
        internal static SpecificationSection Invoke(Submittal submittal) => Get(submittal);
    }

    /// <summary>File name of a file entry.</summary>
    internal sealed class FileEntry4FileNameReader
    {
        internal static string Invoke(FileEntry4 entry) => entry.FileName;
        internal static string GetKey(FileEntry4 entry) => Invoke(entry);
        internal static string Apply(FileEntry4 entry) => Invoke(entry);
        internal static string Access(FileEntry4 entry) => Invoke(entry);
        internal static string GetFileName(FileEntry4 entry) => Invoke(entry);
    }

    /// <summary>Value of an attribute value.</summary>
    internal sealed class AttributeValueValueReader
    {
        internal static string Invoke(AttributeValue value) => value.Value;
    }

    /// <summary>Parses a date.</summary>
    internal sealed class DateTextParser
    {
        internal static bool Call(string text, ref DateTime value) => DateTime.TryParse(text, out value);
        internal static bool Invoke(string text, ref DateTime value) => Call(text, ref value);
    }

    /// <summary>Posts content to an address.</summary>
    internal sealed class HttpContentPoster
    {
        internal static System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> Invoke(System.Net.Http.HttpClient client, string requestUri, System.Net.Http.HttpContent content) => client.PostAsync(requestUri, content);
        internal static System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> Call(System.Net.Http.HttpClient client, string requestUri, System.Net.Http.HttpContent content) => Invoke(client, requestUri, content);
    }
}

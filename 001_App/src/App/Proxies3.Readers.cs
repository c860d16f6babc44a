using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO.Compression;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System;
using Autodesk.Vault.Abstractions;
using Newtonsoft.Json.Linq;
using Talnelia._360Sync.Platform.DataSources;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.WindowsSync;
namespace App
{
    /// <summary>Id of a conflict policy.</summary>
    internal sealed class PolicyValueHolder
    {
        internal static string Access(ConflictPolicy policy) => policy.Id;

        internal static string Invoke(ConflictPolicy policy) => Access(policy);
    }

    /// <summary>Product name of a version record.</summary>
    internal sealed class ProductNameProvider
    {
        internal static string Get(FileVersionInfo info) => info.ProductName;
    }

    /// <summary>Product version of a version record.</summary>
    internal sealed class ProductVersionProvider
    {
        internal static string Get(FileVersionInfo info) => info.ProductVersion;
    }

    /// <summary>Current project of a project client.</summary>
    internal sealed class ProjectAccessor
    {
        internal static ConnectionSummary GetCurrentProject(ProjectSightClient client) => client.CurrentProject;
    }

    /// <summary>Login of the connected user.</summary>
    internal sealed class UserLoginReader
    {
        internal static string Read(User3 user) => user.login;
    }

    /// <summary>Id of the connected user.</summary>
    internal sealed class ProjectCompanyIdGetter
    {
        internal static long Read(User3 user) => user.id;
    }

    /// <summary>Private flag of a project file.</summary>
    internal sealed class ProjectFileFlagReader
    {
        internal static bool Invoke(ProjectFile file) => file.@private;
    }

    /// <summary>Selected revision url of a project file.</summary>
    internal sealed class ProjectFileUrl
    {
        internal static string Invoke(ProjectFile file) => file.selected_revision_url;
    }

    /// <summary>Id of a project, or client id of a file share source.</summary>
    internal sealed class ProjectIdAccessor
    {
        internal static string Invoke(ForgeProject project) => project.Id;

        internal static string Call(CitrixSharefileDataSource source) => source.ClientId;
    }

    /// <summary>Id of a user or of a project.</summary>
    internal sealed class ProjectIdReader
    {
        internal static long Invoke(User3 user) => user.id;

        internal static string Get(ForgeProject project) => project.Id;
    }

    /// <summary>Location container id of an issue/location link.</summary>
    internal sealed class ProjectKeyGetter
    {
        internal static string Call(IssueLocationLink link) => link.LocationContainerId;
    }

    /// <summary>Id of a project.</summary>
    internal sealed class ProjectKeyReader
    {
        internal static string GetKey(ForgeProject project) => project.Id;

        internal static string Invoke(ForgeProject project) => GetKey(project);
    }

    /// <summary>Name of a project record or of a project to create.</summary>
    internal sealed class ProjectNameReader
    {
        internal static string Invoke(ProjectRecord record) => record.Name;

        internal static string Invoke(ForgeBridge.CreateProjectInput input) => input.DestinationProjectName;
    }

    /// <summary>Root folder id of a project.</summary>
    internal sealed class ProjectRootReader
    {
        internal static string Get(ForgeProject project) => project.RootFolderId;
    }

    /// <summary>Domain of a relationship entity.</summary>
    internal sealed class EntityDomainReader
    {
        internal static string Invoke(EntityRef node) => node.Domain;
    }


    /// <summary>Type of a project record.</summary>
    internal sealed class ProjectTypeReader
    {
        internal static string Invoke(ProjectRecord record) => record.Type;
    }

    /// <summary>Text of a project type.</summary>
    internal sealed class ProjectTypeValueReader
    {
        internal static string Invoke(Talnelia.Bim360.Forge.ProjectType type) => type.ToString();
    }

    /// <summary>Custom stats properties source of the stats reporter.</summary>
    internal sealed class PropertiesSource
    {
        internal static Func<alleBex.Licensing.StatsRequestMessages.Properties> Get() => StatsReporter.GetCustomStatsProperties;
    }

    /// <summary>Location description of an issue (the key the issue reply carries it under).</summary>
    internal sealed class LocationDescriptionReader
    {
        internal static string Invoke(Issue2 issue) => issue.LocationDescription;
    }

    /// <summary>Type of a property.</summary>
    internal sealed class PropertyTypeReader
    {
        internal static Type Invoke(PropertyInfo property) => property.PropertyType;

        internal static Type Call(PropertyInfo property) => property.PropertyType;
    }

    /// <summary>Refresh token of a service reply.</summary>
    internal sealed class ServiceRefreshTokenReader
    {
        internal static string Call(ServiceContext context) => context.RefreshToken;
    }

    /// <summary>Logger of a session.</summary>
    internal sealed class QueryBuilder2
    {
        internal static WelvaVia.Logging.Logger Invoke(ForgeSession session) => session.Logger;

        internal static WelvaVia.Logging.Logger Call(ForgeSession session) => session.Logger;

        internal static WelvaVia.Logging.Logger Run(ForgeSession session) => session.Logger;

        internal static WelvaVia.Logging.Logger Execute(ForgeSession session) => session.Logger;
    }

    /// <summary>Value of a query-string key.</summary>
    internal sealed class QueryValueReader
    {
        internal static string Invoke(NameValueCollection query, string key) => query[key];
    }

    /// <summary>Answers of an RFI question.</summary>
    internal sealed class QuestionAnswers
    {
        internal static List<RfiAnswer> Call(RfiQuestion question) => question.Answers;

        internal static List<RfiAnswer> Invoke(RfiQuestion question) => question.Answers;
    }

    /// <summary>Plain body of an RFI question.</summary>
    internal sealed class QuestionBody
    {
        internal static string Invoke(RfiQuestion question) => question.PlainBody;
    }

    /// <summary>Title of an RFI question.</summary>
    internal sealed class QuestionTitle
    {
        internal static string Invoke(RfiQuestion question) => question.Title;
    }

    /// <summary>Current portfolio of a project client.</summary>
    internal sealed class CurrentPortfolioReader
    {
        internal static ProjectInfo2 Invoke(ProjectSightClient client) => client.CurrentPortfolio;

        internal static ProjectInfo2 GetCurrentPortfolio(ProjectSightClient client) => client.CurrentPortfolio;
    }

    /// <summary>Whether a drawing revision is the current one.</summary>
    internal sealed class RecordActiveReader
    {
        internal static bool Invoke(DrawingRevision revision) => revision.current;
    }

    /// <summary>Custom attributes of a document record.</summary>
    internal sealed class RecordAttributes
    {
        internal static List<CustomAttribute3> Get(DocumentRecord2 record) => record.CustomAttributes;
    }


    /// <summary>File name of a submittal.</summary>
    internal sealed class RecordFileNameAccessor
    {
        internal static string Invoke(Submittal record) => record.SubmittalFileName;
    }

    /// <summary>Id of a drawing revision.</summary>
    internal sealed class RecordIdReader
    {
        internal static long Invoke(DrawingRevision revision) => revision.id;

        internal static long Call(DrawingRevision revision) => revision.id;
    }

    /// <summary>Name of an issue.</summary>
    internal sealed class RecordNameReader
    {
        internal static string Invoke(Issue4 issue) => issue.Name;
    }

    /// <summary>Token type of a token record.</summary>
    internal sealed class RecordReader1
    {
        internal static string Read(TokenRecord record) => record.TokenType;
    }

    /// <summary>Phone of a vendor profile.</summary>
    internal sealed class VendorPhoneReader
    {
        internal static string Get(VendorProfile profile) => profile.Phone;
    }

    /// <summary>Height of a rectangle.</summary>
    internal sealed class RectangleHeightReader
    {
        internal static int Call(ref Rectangle rectangle) => rectangle.Height;
    }

    /// <summary>Width of a rectangle.</summary>
    internal sealed class RectangleWidthReader
    {
        internal static int Call(ref Rectangle rectangle) => rectangle.Width;
    }

    /// <summary>Graphics of a paint event.</summary>
    internal sealed class PaintGraphicsReader
    {
        internal static Graphics Invoke(PaintEventArgs e) => e.Graphics;
    }

    /// <summary>Text of a flag.</summary>
    internal sealed class ReferenceBoolReader
    {
        internal static string Convert(ref bool value) => value.ToString();
    }

    /// <summary>Name of a folder log.</summary>
    internal sealed class FolderLogNameReader
    {
        internal static string Invoke(FileSyncFolderLog log) => log.Name;
    }

    /// <summary>Opens the connection of a file share source.</summary>
    internal sealed class RequestFlagReader
    {
        internal static IIntegrationConnection Invoke(CitrixSharefileDataSource source, bool skipBrowserLogin) => source.InitializeIntegrationConnection(skipBrowserLogin);
    }

    /// <summary>Address of a request.</summary>
    internal sealed class RequestUriReader
    {
        internal static Uri GetRequestUri(HttpRequestMessage request) => request.RequestUri;
    }

    /// <summary>Name of a requirement.</summary>
    internal sealed class RequirementConverter
    {
        internal static string Call(IntegrationExtensions.Requirements requirement) => requirement.ToString();

        internal static string GetDescription(IntegrationExtensions.Requirements requirement) => requirement.ToString();

        internal static string Describe(IntegrationExtensions.Requirements requirement) => requirement.ToString();

        internal static string Convert(IntegrationExtensions.Requirements requirement) => requirement.ToString();

        internal static string Run(IntegrationExtensions.Requirements requirement) => requirement.ToString();
    }

    /// <summary>Name of a requirement.</summary>
    internal sealed class RequirementFormatter
    {
        internal static string Call(IntegrationExtensions.Requirements requirement) => requirement.ToString();

        internal static string Format(IntegrationExtensions.Requirements requirement) => requirement.ToString();
    }

    /// <summary>Object of a resource set.</summary>
    internal sealed class ResourceAccessor
    {
        internal static object GetObject(ResourceManager manager, string name, CultureInfo culture) => manager.GetObject(name, culture);
    }

    /// <summary>Object of a component resource set.</summary>
    internal sealed class ResourceObjectReader
    {
        internal static object Invoke(ComponentResourceManager manager, string name) => manager.GetObject(name);
    }

    /// <summary>Attachment links of an approver, or the address of a link.</summary>
    internal sealed class ResourceLinkReader
    {
        internal static List<ResourceLink2> Get(Approver2 approver) => approver.Attachments;

        internal static string Invoke(ResourceLink2 link) => link.Url;
    }

    /// <summary>Result of a finished task.</summary>
    internal sealed class ResponseAccessor
    {
        internal static T Get<T>(ref TaskAwaiter<T> awaiter) => awaiter.GetResult();

        internal static T Invoke<T>(ref TaskAwaiter<T> awaiter) => awaiter.GetResult();

        internal static T Call<T>(ref TaskAwaiter<T> awaiter) => awaiter.GetResult();
    }

    /// <summary>Reads the body of a response as text.</summary>
    internal sealed class ResponseBodyReader
    {
        internal static System.Threading.Tasks.Task<string> Invoke(HttpContent content) => content.ReadAsStringAsync();
    }

    /// <summary>Refresh token of a token response.</summary>
    internal sealed class ResponseFieldAccessor
    {
        internal static System.Security.SecureString Invoke(TokenResponse2 response) => response.RefreshToken;
    }

    /// <summary>Id of a storage item or of an uploaded document.</summary>
    internal sealed class ResponseIdReader
    {
        internal static string GetId(StorageItem item) => item.Id;

        internal static string Invoke(StorageItem item) => item.Id;

        internal static string Get(StorageItem item) => item.Id;

        internal static string GetId(Talnelia.Seldedex.Dto.Document.DocumentUploadResponse response) => response.DocumentId;
    }


    /// <summary>Name of a file entry.</summary>
    internal sealed class ResponseItemReader
    {
        internal static string Invoke(FileMetadata2 item) => item.Name;

        internal static System.Collections.Generic.List<ItemAttribute> Invoke(ResponseItem page) => page.Items;

        internal static string Access(FileMetadata2 item) => item.Name;
    }

    /// <summary>Token type of a token reply.</summary>
    internal sealed class TokenResponse5TokenTypeReader
    {
        internal static string Read(TokenResponse5 response) => response.TokenType;
    }

    /// <summary>Access token of a token reply.</summary>
    internal sealed class TokenResponse5AccessTokenReader
    {
        internal static string Read(TokenResponse5 response) => response.AccessToken;
    }

    /// <summary>Lifetime in seconds of a token reply.</summary>
    internal sealed class TokenResponse5ExpiresInReader
    {
        internal static int Read(TokenResponse5 response) => response.ExpiresIn;
    }

    /// <summary>Refresh token of a token reply.</summary>
    internal sealed class TokenResponse5RefreshTokenReader
    {
        internal static string Read(TokenResponse5 response) => response.RefreshToken;
    }

    /// <summary>Text of a value.</summary>
    internal sealed class ResponseTextHolder
    {
        internal static string Invoke(object value) => value.ToString();
    }

    /// <summary>Id of a created folder link.</summary>
    internal sealed class FolderLinkIdReader
    {
        internal static string Invoke(FolderRef link) => link.FolderId;
    }

    /// <summary>Path of an uploaded file.</summary>
    internal sealed class FileRefPathReader
    {
        internal static string Invoke(FileRef file) => file.Path;
    }

    /// <summary>Revision of a submittal.</summary>
    internal sealed class RevisionReader
    {
        internal static string Invoke(Submittal record) => record.Revision;
    }

    /// <summary>Id of an RFI.</summary>
    internal sealed class RfiId
    {
        internal static long Invoke(Rfi rfi) => rfi.Id;
    }

    /// <summary>Hub id of an RFI request.</summary>
    internal sealed class RfiInputAccessor
    {
        internal static string Invoke(ForgeBridge.GetRFIsInput input) => input.HubId;
    }

    /// <summary>Title of an RFI.</summary>
    internal sealed class RfiTitle
    {
        internal static string Invoke(Rfi rfi) => rfi.Title;
    }

    /// <summary>Root causes of a root cause page.</summary>
    internal sealed class RootCauseListAccessor
    {
        internal static List<RootCause> Invoke(RootCauseListResponse response) => response.RootCauses;
    }

    /// <summary>Refresh-token callback of a client configuration.</summary>
    internal sealed class SaveCallbackReader
    {
        internal static Action<string> Invoke(ClientConfig config) => config.RefreshTokenCallback;
    }

    /// <summary>Name of a submittal response.</summary>
    internal sealed class SubmittalResponseNameReader
    {
        internal static string Invoke(SubmittalResponse response) => response.Name;
    }

    /// <summary>Version number of a file entry.</summary>
    internal sealed class VersionNumberReader
    {
        internal static int Calculate(FileMetadata2 item) => item.VersionNumber;

        internal static int Access(FileMetadata2 item) => item.VersionNumber;

        internal static int Invoke(FileMetadata2 item) => item.VersionNumber;

        internal static int Apply(FileMetadata2 item) => item.VersionNumber;
    }

    /// <summary>User of an approver.</summary>
    internal sealed class ApproverUserReader
    {
        internal static UserSummary Invoke(Approver2 approver) => approver.User;
    }

    /// <summary>Versions of a submittal attachment.</summary>
    internal sealed class ItemVersionsReader
    {
        internal static List<FileMetadata2> GetFiles(SubmittalItem item) => item.Versions;

        internal static List<FileMetadata2> Invoke(SubmittalItem item) => item.Versions;
    }

    /// <summary>Creator name of a file entry.</summary>
    internal sealed class SecondaryValueReader
    {
        internal static string Access(FileMetadata2 item) => item.CreateUserName;
    }

    /// <summary>Delete-unconditionally flag of vault settings.</summary>
    internal sealed class DeleteUnconditionallyReader
    {
        internal static bool Invoke(Talnelia._360Sync.WindowsSync.EndPoints.VaultAdditionalData data) => data.DeleteUnconditionally;
    }

    /// <summary>User name of the document service settings.</summary>
    internal sealed class SeldedexUserNameAccessor
    {
        internal static string Invoke(SeldedexConnectionSettings settings) => settings.UserName;
    }

    /// <summary>Locked data source types of a registry.</summary>
    internal sealed class LockedDataSourcesReader
    {
        internal static HashSet<Type> Invoke(FeatureLockRegistry registry) => registry.LockedDataSources;
    }


    /// <summary>Location container id of an issue/location link.</summary>
    internal sealed class SessionIdReader
    {
        internal static string Get(IssueLocationLink link) => link.LocationContainerId;
    }

    /// <summary>Approvers of a submittal.</summary>
    internal sealed class ApproversReader
    {
        internal static List<Approver2> Invoke(Submittal submittal) => submittal.Approvers;

        internal static List<Approver2> GetApprovers(Submittal submittal) => submittal.Approvers;

        internal static List<Approver2> Call(Submittal submittal) => submittal.Approvers;
    }

    /// <summary>Name of a drawing set.</summary>
    internal sealed class SetNameReader
    {
        internal static string Invoke(DrawingSet set) => set.name;
    }

    /// <summary>Connection id of document service settings.</summary>
    internal sealed class SettingsAccessor
    {
        internal static string Invoke(SeldedexConnectionSettings settings) => settings.GetConnectionId();
    }

    /// <summary>Connection id of file share settings.</summary>
    internal sealed class SettingsKeyBuilder
    {
        internal static string Invoke(CitrixSharefileConnectionSettings settings) => settings.GetConnectionId();
    }

    /// <summary>Runner key of vault settings.</summary>
    internal sealed class SettingsKeyReader
    {
        internal static string Invoke(VaultConnectionSettings settings) => settings.DomainRunnerKey;
    }

    /// <summary>User name of file share settings.</summary>
    internal sealed class SharefileUserNameAccessor
    {
        internal static string Invoke(CitrixSharefileConnectionSettings settings) => settings.UserName;
    }

    /// <summary>Hub id of a sheet collections request.</summary>
    internal sealed class SheetAccountIdReader
    {
        internal static string Invoke(ForgeBridge.GetSheetCollectionsInput input) => input.HubId;
    }

    /// <summary>Project id of a sheet collections request.</summary>
    internal sealed class SheetRegionReader
    {
        internal static string Invoke(ForgeBridge.GetSheetCollectionsInput input) => input.ProjectId;
    }

    /// <summary>Size of a file entry or project file.</summary>
    internal sealed class SizeReader
    {
        internal static long? GetFileSize(FileEntry4 entry) => entry.FileSize;

        internal static long Invoke(FileEntry entry) => entry.FileSizeBytes;

        internal static long Get(ProjectFile file) => file.size;

        internal static long? GetSize(FileEntry4 entry) => entry.FileSize;
    }

    /// <summary>Client id of session credentials.</summary>
    internal sealed class ClientIdReader
    {
        internal static string Invoke(ForgeCredentials2 credentials) => credentials.ClientId;
    }

    /// <summary>Settings file path of a sync configuration.</summary>
    internal sealed class SourcePathReader
    {
        internal static string Invoke(ConfigFileSync config) => config.FilePath;

        internal static string Invoke(ConfigIssueManagement config) => config.FilePath;
    }

    /// <summary>Creation time of a file entry.</summary>
    internal sealed class SourceValueReader
    {
        internal static DateTime Access(FileMetadata2 item) => item.CreateTime;
    }

    /// <summary>Base directory of an application domain.</summary>
    internal sealed class BaseDirectoryReader
    {
        internal static string Invoke(AppDomain domain) => domain.BaseDirectory;
    }

    /// <summary>Key of a custom field.</summary>
    internal sealed class CustomFieldKeyReader
    {
        internal static long Invoke(CustomField2 field) => field.Key;
    }

    /// <summary>Start time of sync statistics.</summary>
    internal sealed class StartTimeReader
    {
        internal static DateTime Invoke(FileSync.SyncStatistics statistics) => statistics.ExecutionStart;
    }


    /// <summary>Reads a text of a given length from a native block.</summary>
    internal sealed class StringRangeReader
    {
        internal static string Invoke(IntPtr pointer, int length) => System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pointer, length);
    }

    /// <summary>Text from a text source (null when there is no source).</summary>
    internal sealed class StringSourceReader
    {
        internal static string Invoke(Func<string> source) => source?.Invoke();
    }

    /// <summary>Sub folders of a vault folder through a domain runner.</summary>
    internal sealed class SubFolderReader
    {
        internal static List<VaultFolderDto> Invoke(VaultDomainRunner runner, string connectionId, string parentFolderId) => runner.GetSubFolders(connectionId, parentFolderId);
    }

    /// <summary>Creator of a submittal.</summary>
    internal sealed class SubmittalCreatorReader
    {
        internal static string Get(Submittal2 submittal) => submittal.CreatedBy;
    }

    /// <summary>Id of a submittal.</summary>
    internal sealed class SubmittalIdReader
    {
        internal static long Invoke(Submittal submittal) => submittal.Id;
    }

    /// <summary>Hub id of a submittal responses request.</summary>
    internal sealed class SubmittalInputReader
    {
        internal static string Invoke(ForgeBridge.GetSubmittalResponsesInput input) => input.HubId;
    }

    /// <summary>Attachments of a submittal.</summary>
    internal sealed class SubmittalItemsAccessor
    {
        internal static List<SubmittalItem> Invoke(Submittal2 submittal) => submittal.Attachments;
    }

    /// <summary>Display label of a submittal.</summary>
    internal sealed class SubmittalLabelReader
    {
        internal static string Get(Submittal submittal) => submittal.DisplayLabel;
    }

    /// <summary>Type of a submittal.</summary>
    internal sealed class SubmittalTypeReader
    {
        internal static SubmittalType2 Get(Submittal submittal) => submittal.Type;

        internal static SubmittalType2 Invoke(Submittal submittal) => submittal.Type;
    }

    /// <summary>Message of a support request.</summary>
    internal sealed class SupportMessageReader
    {
        internal static string Invoke(Talnelia._360Sync.WindowsSync.Extension.SupportTeam request) => request.Message;
    }

    /// <summary>Name of a vendor profile.</summary>
    internal sealed class VendorNameReader
    {
        internal static string Get(VendorProfile profile) => profile.Name;
    }

    /// <summary>File path of a sync index.</summary>
    internal sealed class SyncIndexReader
    {
        internal static string Invoke(SyncIndex index) => index.FilePath;
    }


    /// <summary>Description of a tagged version record.</summary>
    internal sealed class TaggedDescriptionReader
    {
        internal static string Invoke(TaggedRecord<FileMetadata2, string, string, string, List<CustomAttribute3>> record) => record.description;
    }

    /// <summary>Revision of a tagged version record.</summary>
    internal sealed class TaggedRevisionReader
    {
        internal static string Invoke(TaggedRecord<FileMetadata2, string, string, string, List<CustomAttribute3>> record) => record.revision;
    }

    /// <summary>Custom attributes of a storage item.</summary>
    internal sealed class TagListReader
    {
        internal static List<CustomAttribute3> Invoke(StorageItem item) => item.CustomAttributes;
    }

    /// <summary>Company id of a folder request.</summary>
    internal sealed class TargetIdProvider
    {
        internal static string Invoke(ProcoreBridge.GetSubFoldersInput input) => input.CompanyId;
    }

    /// <summary>File to clean up after a download.</summary>
    internal sealed class CleanupFileReader
    {
        internal static string Call(CloudFileIntegration integration) => integration.DownloadFile_ToCleanup;
    }

    /// <summary>Attachments of a submittal.</summary>
    internal sealed class SubmittalAttachmentsReader
    {
        internal static List<Attachment2> Invoke(Submittal submittal) => submittal.Attachments;
    }

    /// <summary>Token of a query list adapter (its property is private), or the expiry stamp of a token.</summary>
    internal sealed class TokenAccessor
    {
        internal static string Invoke(QueryListAdapter adapter) => adapter.Token;

        internal static long Invoke(OAuthToken3 token) => token.ExpiresIn;
    }

    /// <summary>Value of a key of a JSON token.</summary>
    internal sealed class TokenIndexer
    {
        internal static JToken Invoke(JToken token, string key) => token[key];

        internal static JToken Call(JToken token, string key) => token[key];
    }


    /// <summary>Transitions of a workflow action.</summary>
    internal sealed class TransitionReader
    {
        internal static List<StateTransition2> Invoke(WorkflowAction action) => action.Transitions;
    }

    /// <summary>Items of a folder listing.</summary>
    internal sealed class UmberHolder2
    {
        internal static List<StorageItem> GetItems(FolderListing2 listing) => listing.Items;

        internal static List<StorageItem> Invoke(FolderListing2 listing) => listing.Items;
    }

    /// <summary>Unix time in milliseconds.</summary>
    internal sealed class UnixTimeConverter
    {
        internal static long ToUnixMilliseconds(ref DateTimeOffset time) => time.ToUnixTimeMilliseconds();
    }

    /// <summary>Private flag of upload properties.</summary>
    internal sealed class UploadFlagReader
    {
        internal static bool Read(Talnelia.Seldedex.Dto.Document.DocumentUploadPropertiesDto properties) => properties.IsPrivate;
    }

    /// <summary>Document reference of upload properties.</summary>
    internal sealed class UploadDocumentReferenceReader
    {
        internal static string Format(Talnelia.Seldedex.Dto.Document.DocumentUploadPropertiesDto properties) => properties.DocumentReference;
    }

    /// <summary>Title of upload properties.</summary>
    internal sealed class UploadDocTitleReader
    {
        internal static string Format(Talnelia.Seldedex.Dto.Document.DocumentUploadPropertiesDto properties) => properties.DocTitle;
    }

    /// <summary>Error message of an upload reply.</summary>
    internal sealed class UploadErrorMessageReader
    {
        internal static string GetStatus(Talnelia.Seldedex.Dto.Document.DocUploadResponseWithCustomAttributes response) => response.ErrorMessage;
    }

    /// <summary>Id of a workflow action.</summary>
    internal sealed class WorkflowActionIdReader
    {
        internal static string Invoke(WorkflowAction action) => action.Id;
    }

    /// <summary>Id of a multipart upload.</summary>
    internal sealed class UploadIdReader
    {
        internal static string Get(UploadManifest.MultipartUpload upload) => upload.uuid;
    }

    /// <summary>Id of an upload target.</summary>
    internal sealed class UploadKeyReader
    {
        internal static string Call(UploadTarget target) => target.Uuid;
    }

    /// <summary>Manual review flag of a Procore configuration.</summary>
    internal sealed class UploadOptionSetting
    {
        internal static bool Invoke(Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config.ProcoreConfig config) => config.ManualReviewEnabled;
    }

    /// <summary>Drawing set settings of a Procore configuration.</summary>
    internal sealed class DrawingSetConfigReader
    {
        internal static DocumentRecord Invoke(Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config.ProcoreConfig config) => config.DrawingSetConfig;
    }

    /// <summary>Folder id of a folder name request.</summary>
    internal sealed class FolderNameInputFolderIdReader
    {
        internal static string Invoke(ProcoreBridge.GetFolderNameInput input) => input.FolderId;
    }

    /// <summary>Pending drawing uploads of a drawing sync.</summary>
    internal sealed class UploadsAccessor
    {
        internal static Dictionary<(long, long), List<DrawingUpload>> Call(DrawingSyncService service) => service.DrawingUploads;
    }

    /// <summary>Whether a connection result succeeded.</summary>
    internal sealed class UpsertResultChecker
    {
        internal static bool Invoke(Talnelia._360Sync.Platform.UpsertConnectionResult result) => result.Success;
    }


    /// <summary>Query part of an address.</summary>
    internal sealed class UriQueryAccessor
    {
        internal static string Invoke(Uri uri) => uri.Query;
    }

    /// <summary>Total hours of a time span.</summary>
    internal sealed class Urn
    {
        internal static double Call(ref TimeSpan span) => span.TotalHours;

        internal static double Invoke(ref TimeSpan span) => span.TotalHours;
    }

    /// <summary>Number of users in a list.</summary>
    internal sealed class UserCounter
    {
        internal static int Invoke(List<User2> users) => users.Count;
    }

    /// <summary>Id of a user identity.</summary>
    internal sealed class UserIdentityReader
    {
        internal static string Invoke(UserIdentity user) => user.Id;
    }

    /// <summary>Type of an attachment.</summary>
    internal sealed class ValueTypeKindReader
    {
        internal static AttachmentType Invoke(Attachment3 attachment) => attachment.Type;
    }

    /// <summary>Version of vault settings.</summary>
    internal sealed class VaultVersionReader
    {
        internal static VaultConnectionSettings.VaultVersion Invoke(VaultConnectionSettings settings) => settings.Version;
    }

    /// <summary>Value of a field option.</summary>
    internal sealed class FieldOptionValueReader
    {
        internal static string Get(FieldOption option) => option.Value;

        internal static string Call(FieldOption option) => option.Value;

        internal static string Invoke(FieldOption option) => option.Value;
    }

    /// <summary>Id of a vendor reference.</summary>
    internal sealed class VendorIdProxy
    {
        internal static long? Call(VendorRef vendor) => vendor.Id;
    }

    /// <summary>Version number of a file version.</summary>
    internal sealed class VersionAccessor
    {
        internal static object InvokeStubVirtual(FileVersion2 version) => version.number;
    }

    /// <summary>Version number of a file version.</summary>
    internal sealed class VersionSortKey
    {
        internal static object InvokeStubVirtual(FileVersion2 version) => version.number;
    }

    /// <summary>Version number of a file version.</summary>
    internal sealed class VersionKeyStub
    {
        internal static object InvokeStubVirtual(FileVersion2 version) => version.number;
    }

    /// <summary>Stored file of a file version.</summary>
    internal sealed class VersionFileReader
    {
        internal static StoredFile Invoke(FileVersion2 version) => version.prostore_file;
    }

    /// <summary>Update time of a file version.</summary>
    internal sealed class VersionUpdatedAt
    {
        internal static DateTime? Invoke(FileVersion2 version) => version.updated_at;
    }

    /// <summary>Name of a file version.</summary>
    internal sealed class VersionNameReader
    {
        internal static string GetName(FileVersion version) => version.Name;
    }

    /// <summary>Size of a file version.</summary>
    internal sealed class VersionSizeReader
    {
        internal static long GetSize(FileVersion version) => version.Size;
    }

    /// <summary>Version set of an attachment handler.</summary>
    internal sealed class VersionSetConfigAccessor
    {
        internal static AttachmentHandlerBase.FileRecord Resolve(AttachmentHandlerBase handler) => handler.VersionSetConfig;
    }

    /// <summary>Project id of a version set request.</summary>
    internal sealed class VersionSetInputReader
    {
        internal static string Invoke(ForgeBridge.CreateVersionSetInput input) => input.ProjectId;
    }

    /// <summary>Collection id of a version set request.</summary>
    internal sealed class VersionSetKindReader
    {
        internal static string Invoke(ForgeBridge.CreateVersionSetInput input) => input.CollectionId;
    }

    /// <summary>Type of an approver.</summary>
    internal sealed class ApproverTypeReader
    {
        internal static string Invoke(Approver2 approver) => approver.ApproverType;
    }

    /// <summary>Id of a cached item.</summary>
    internal sealed class CachedItemIdReader
    {
        internal static string Invoke(CachedItem item) => item.Id;

        internal static string GetHash(CachedItem item) => item.Id;
    }

    /// <summary>Id of a vault folder.</summary>
    internal sealed class VaultFolderIdReader
    {
        internal static long Invoke(VaultFolderDto folder) => folder.Id;
    }

    /// <summary>Subtype-to-type map of import data.</summary>
    internal sealed class SubtypeParentMap
    {
        internal static Dictionary<string, string> Call(ForgeImportData data) => data.IssueSubTypeToTypeMapping;
    }

    /// <summary>Entries of a zip archive.</summary>
    internal sealed class ZipEntriesAccessor
    {
        internal static System.Collections.ObjectModel.ReadOnlyCollection<ZipArchiveEntry> Execute(ZipArchive archive) => archive.Entries;
    }


    /// <summary>Access token of a token reply.</summary>
    internal sealed class TokenReplyAccessTokenReader
    {
        internal static string Apply(TokenResponse4 response) => response.AccessToken;
    }

    /// <summary>Update time of a submittal, or creation time of a form submittal.</summary>
    internal sealed class SubmittalDateReader
    {
        internal static DateTime Invoke(Submittal submittal) => submittal.UpdatedAt;

        internal static DateTime Get(Submittal2 submittal) => submittal.CreatedAt;
    }
}

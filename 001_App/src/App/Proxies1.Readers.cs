using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security;
namespace App
{
    /// <summary>Access token of a token response.</summary>
    internal sealed class AccessTokenReader
    {
        internal static SecureString Invoke(TokenResponse2 token) => token.AccessToken;
    }

    /// <summary>Current position of a stream.</summary>
    internal sealed class StreamPositionReader
    {
        internal static long Invoke(Stream stream) => stream.Position;
        internal static long GetPosition(Stream stream) => stream.Position;
    }

    /// <summary>Algorithm field of an upload form.</summary>
    internal sealed class AmzAlgorithmReader
    {
        internal static string Invoke(UploadFormFields fields) => fields.x_amz_algorithm;
    }

    /// <summary>Autodesk id of a user, the second lookup key.</summary>
    internal sealed class AlternateKeyReader
    {
        internal static string Invoke(User2 user) => user.autodeskId;
    }

    /// <summary>Access value of a product access pair.</summary>
    internal sealed class ProductAccessValueReader
    {
        internal static string Get(ProductAccess product) => product.Access;
    }

    /// <summary>Amount text of a budget item.</summary>
    internal sealed class AmountReader
    {
        internal static string Invoke(BudgetItem2 item) => item.Amount;
    }

    /// <summary>API key of a transfer request.</summary>
    internal sealed class ApiKeyGetter
    {
        internal static string Invoke(FileTransferRequest request) => request.ApiKey;
    }

    /// <summary>App (client) id of SharePoint settings.</summary>
    internal sealed class AppIdReader
    {
        internal static string Read(Talnelia._360Sync.Platform.SharePointConnectionSettings settings) => settings.ClientId;
    }

    /// <summary>Approvers of an approval request.</summary>
    internal sealed class ArchiveIndex
    {
        internal static List<Approver> Call(ApprovalRequest request) => request.Approvers;
        internal static List<Approver> Invoke(ApprovalRequest request) => request.Approvers;
    }

    /// <summary>Id of a drawing area.</summary>
    internal sealed class AreaIdReader
    {
        internal static long Call(DrawingArea area) => area.id;
    }

    /// <summary>Assembly that defines a type.</summary>
    internal sealed class AssemblyResolver
    {
        internal static Assembly GetAssembly(System.Type type) => type.Assembly;
    }

    /// <summary>Assignee type of an RFI.</summary>
    internal sealed class AssignedToTypeReader
    {
        internal static string Get(Issue5 issue) => issue.AssignedToType;
    }

    /// <summary>Creation or last update time of an attachment.</summary>
    internal sealed class AttachmentDateReader
    {
        internal static System.DateTime Access(Attachment3 attachment) => attachment.CreatedAt;
        internal static System.DateTime? Call(Attachment3 attachment) => attachment.UpdatedAt;
    }

    /// <summary>Attachment id of an attachment.</summary>
    internal sealed class AttachmentId
    {
        internal static long Invoke(Attachment2 attachment) => attachment.attachment_id;
    }

    /// <summary>Attachment id of an attachment.</summary>
    internal sealed class AttachmentIdReader
    {
        internal static long Invoke(Attachment2 attachment) => attachment.attachment_id;
    }

    /// <summary>Attachments of a submittal.</summary>
    internal sealed class AttachmentListReader
    {
        internal static List<Attachment2> Get(Submittal submittal) => submittal.Attachments;
        internal static List<SubmittalItem> Access(Submittal2 submittal) => submittal.Attachments;
    }

    /// <summary>Last update time of an attachment.</summary>
    internal sealed class AttachmentModified
    {
        internal static System.DateTime Invoke(Attachment2 attachment) => attachment.updated_at;
    }

    /// <summary>Value of a property of an object.</summary>
    internal sealed class AttributeReader
    {
        internal static object Invoke(PropertyInfo property, object target, object[] index) => property.GetValue(target, index);
    }

    /// <summary>Role (job title) of a contact.</summary>
    internal sealed class ContactJobTitleReader
    {
        internal static string Get(Contact contact) => contact.JobTitle;
    }

    /// <summary>Authority (tenant) of SharePoint settings.</summary>
    internal sealed class AuthorityReader
    {
        internal static string Read(Talnelia._360Sync.Platform.SharePointConnectionSettings settings) => settings.TenantId;
    }

    /// <summary>Item id of an item-name request.</summary>
    internal sealed class ItemNameInputItemIdReader
    {
        internal static string Invoke(Talnelia._360Sync.Platform.ForgeBridge.GetItemNameInput input) => input.ItemId;
    }

    /// <summary>Id of a user.</summary>
    internal sealed class User2IdReader
    {
        internal static string Call(User2 user) => user.id;
        internal static string Invoke(User2 user) => user.id;
    }

    /// <summary>Name of a version set.</summary>
    internal sealed class BadgeNameReader
    {
        internal static string Call(IssuedBadge badge) => badge.Name;
        internal static string Invoke(IssuedBadge badge) => badge.Name;
        internal static string Get(IssuedBadge badge) => badge.Name;
    }

    /// <summary>Id of a version set, where its files go.</summary>
    internal sealed class BadgePathReader
    {
        internal static string Apply(IssuedBadge badge) => badge.Id;
    }

    /// <summary>Client secret of Procore settings.</summary>
    internal sealed class ClientSecretReader
    {
        internal static string Read(Talnelia._360Sync.Platform.ProcoreConnectionSettings settings) => settings.ClientSecret;
    }

    /// <summary>Buffer size limit of a binding.</summary>
    internal sealed class BindingLimitGetter
    {
        internal static int Apply(System.ServiceModel.BasicHttpBinding binding) => binding.MaxBufferSize;
    }

    /// <summary>Token type of a token response.</summary>
    internal sealed class TokenResponseTypeReader
    {
        internal static string Resolve(TokenResponse3 response) => response.TokenType;
    }

    /// <summary>Connection data of a cached connection.</summary>
    internal sealed class CacheOwnerAccessor
    {
        internal static ClientConfig Call(CachedConnectionBase connection) => connection.ConnectionData;
    }


    /// <summary>Display name of a cached item.</summary>
    internal sealed class CachedItemPathReader
    {
        internal static string GetPath(CachedItem item) => item.DisplayName;
    }

    /// <summary>Creator of a submittal.</summary>
    internal sealed class SubmittalCreatedByReader
    {
        internal static UserSummary Invoke(Submittal submittal) => submittal.CreatedBy;
    }

    /// <summary>Label of a custom field.</summary>
    internal sealed class CustomFieldLabelReader
    {
        internal static string Call(CustomField field) => field.Label;
    }

    /// <summary>Children of a root folder.</summary>
    internal sealed class ChildEntriesReader
    {
        internal static IEnumerable<FileEntry> Invoke(RootFolder folder) => folder.Children;
    }

    /// <summary>Sub-folders of a folder listing.</summary>
    internal sealed class ChildListAccessor
    {
        internal static List<Folder2> Invoke(FolderListing listing) => listing.Folders;
        internal static List<Folder2> Call(FolderListing listing) => listing.Folders;
    }

    /// <summary>Display name of a cached item.</summary>
    internal sealed class ChildResolver
    {
        internal static string Invoke(CachedItem item) => item.DisplayName;
    }

    /// <summary>Sub-folders of a folder item.</summary>
    internal sealed class ChildrenSelector
    {
        internal static FolderItem[] Call(FolderItem folder) => folder.folders;
        internal static FolderItem[] Invoke(FolderItem folder) => folder.folders;
        internal static FolderItem[] GetChildren(FolderItem folder) => folder.folders;
    }

    /// <summary>Forge session of a document client.</summary>
    internal sealed class ClientAccessor
    {
        internal static ForgeSession Call(DocumentClient3 client) => client.ForgeConnectionData;
        internal static ForgeSession Get(DocumentClient3 client) => client.ForgeConnectionData;
        internal static ForgeSession GetClient(DocumentClient3 client) => client.ForgeConnectionData;
        internal static ForgeSession Invoke(DocumentClient3 client) => client.ForgeConnectionData;
    }

    /// <summary>Whether drawing numbers are used as file names.</summary>
    internal sealed class ClientSetting
    {
        internal static bool Invoke(Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config.ProcoreConfig config) => config.UseDrawingNumberAsFileName;
    }

    /// <summary>Id of a collaborator.</summary>
    internal sealed class CollaboratorId
    {
        internal static long Invoke(CollaboratorInfo collaborator) => collaborator.Id;
    }

    /// <summary>Company id of a folder-name request.</summary>
    internal sealed class CompanyIdProvider
    {
        internal static string Invoke(Talnelia._360Sync.Platform.ProcoreBridge.GetFolderNameInput input) => input.CompanyId;
    }

    /// <summary>Client secret of Forge credentials; hub id of an issues request.</summary>
    internal sealed class ConfigAccessor
    {
        internal static SecureString Invoke(ForgeCredentials2 credentials) => credentials.ClientSecret;
        internal static string Invoke(Talnelia._360Sync.Platform.ForgeBridge.GetIssuesConfig config) => config.HubId;
    }

    /// <summary>Updated-after date of the submittal filter.</summary>
    internal sealed class ConfigDateReader
    {
        internal static System.DateTime? Invoke(Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config.ProcoreConfig config) => config.SubmittalFilterUpdatedAfter;
    }

    /// <summary>Estimated completion date of a contract.</summary>
    internal sealed class ContractEstimatedCompletionDateReader
    {
        internal static System.DateTime? Invoke(Contract contract) => contract.ContractEstimatedCompletionDate;
    }

    /// <summary>Actual completion date of a contract.</summary>
    internal sealed class ContractActualCompletionDateReader
    {
        internal static System.DateTime? Invoke(Contract contract) => contract.ActualCompletionDate;
    }

    /// <summary>Child controls of a control.</summary>
    internal sealed class ControlCollectionAccessor
    {
        internal static System.Windows.Forms.Control.ControlCollection Invoke(System.Windows.Forms.Control control) => control.Controls;
        internal static System.Windows.Forms.Control.ControlCollection Call(System.Windows.Forms.Control control) => control.Controls;
    }

    /// <summary>Revision number of a drawing revision.</summary>
    internal sealed class RevisionNumberReader
    {
        internal static string Invoke(DrawingRevision revision) => revision.revision_number;
    }

    /// <summary>Number of items in a list.</summary>
    internal sealed class CountReader
    {
        internal static int Invoke<T>(ICollection<T> items) => items.Count;
    }

    /// <summary>Sent date of a submittal approver.</summary>
    internal sealed class ApproverSentDateReader
    {
        internal static System.DateTime Invoke(Approver2 approver) => approver.SentDate;
        internal static System.DateTime Invoke2(Approver2 approver) => approver.SentDate;
    }

    /// <summary>Creation time of file metadata, of a change or of a version.</summary>
    internal sealed class CreatedDateReader
    {
        internal static System.DateTime Invoke(FileMetadata2 metadata) => metadata.CreateTime;
        internal static System.DateTime Call(Issue5 change) => change.CreatedAt;
        internal static System.DateTime? Apply(VersionRecord version) => version?.CreatedAt;
    }

    /// <summary>Value of a nullable date.</summary>
    internal sealed class DateValue
    {
        internal static System.DateTime Call(ref System.DateTime? value) => value.Value;
        internal static System.DateTime GetValue(ref System.DateTime? value) => value.Value;
        internal static System.DateTime Invoke(ref System.DateTime? value) => value.Value;
    }

    /// <summary>Region of S3 credentials.</summary>
    internal sealed class CredentialsFieldReader
    {
        internal static string Invoke(Talnelia._360Sync.Platform.AWSS3bCredentialsDto credentials) => credentials.Region;
    }

    /// <summary>Credentials JSON of cloud storage settings.</summary>
    internal sealed class CredentialsJsonAccessor
    {
        internal static string Invoke(Talnelia._360Sync.Platform.CloudStorageConnectionSettings settings) => settings.Credentials;
    }

    /// <summary>Connection string of Azure Blob credentials.</summary>
    internal sealed class CredentialsValueAccessor
    {
        internal static string Invoke(Talnelia._360Sync.Platform.AzureBlobCredentialsDto credentials) => credentials.ConnectionString;
    }

    /// <summary>Drawing area of a drawing revision.</summary>
    internal sealed class DrawingAreaReader
    {
        internal static DrawingArea Call(DrawingRevision revision) => revision.drawing_area;
    }

    /// <summary>Creation time of a token response; ToUnixTime gives ticks between two times.</summary>
    internal sealed class DateConverter
    {
        internal static int? Apply(TokenResponse4 response) => response.CreatedAt;
        internal static long ToUnixTime(System.DateTime? time, System.DateTime? since) => TimestampConverter.Invoke(time, since);
    }

    /// <summary>Id of a ShareFile entry.</summary>
    internal sealed class ShareFileEntryIdReader
    {
        internal static string Invoke(FileEntry entry) => entry.Id;
    }

    /// <summary>Whether a key is present.</summary>
    internal sealed class DictionaryLookup
    {
        internal static bool Resolve<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) => dictionary.ContainsKey(key);
    }

    /// <summary>Folder of a path or file.</summary>
    internal sealed class DirectoryNameReader
    {
        internal static string Call(string path) => Path.GetDirectoryName(path);
        internal static string Invoke(FileInfo file) => file.DirectoryName;
    }

    /// <summary>Documents of a Seldedex document list.</summary>
    internal sealed class DocumentListExtractor
    {
        internal static List<Talnelia.Seldedex.Dto.Document.SeldedexDocument> Extract(Talnelia.Seldedex.Dto.Document.DocumentListsResponse response) => response.documentVO;
    }

    /// <summary>Source file name of a sync record.</summary>
    internal sealed class SourceFileNameReader
    {
        internal static string Invoke(ref Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo info) => info.SourceFileName;
    }

    /// <summary>Cleanup path of a Procore endpoint.</summary>
    internal sealed class DownloadPathGetter
    {
        internal static string Call(ProcoreSyncConnection connection) => connection.DownloadFile_ToCleanup;
    }

    /// <summary>Download url of a file version.</summary>
    internal sealed class DownloadUrlReader
    {
        internal static string Get(FileVersion2 version) => version.url;
    }

    /// <summary>Folder (drawing area) id of a Procore configuration.</summary>
    internal sealed class DrawingAreaSetting
    {
        internal static string Invoke(Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config.ProcoreConfig config) => config.FolderId;
    }

    /// <summary>Drawing date of a drawing set configuration.</summary>
    internal sealed class DrawingDateSetting
    {
        internal static System.DateTime? Invoke(DocumentRecord record) => record.DrawingDate;
    }

    /// <summary>Due date of a submittal.</summary>
    internal sealed class SubmittalDueDateReader
    {
        internal static System.DateTime? Read(Submittal2 submittal) => submittal.DueDate;
        internal static System.DateTime? Invoke(Submittal2 submittal) => submittal.DueDate;
    }

    /// <summary>Key of a configuration option.</summary>
    internal sealed class ConfigOptionKeyReader
    {
        internal static string Invoke(ConfigOption option) => option.Key;
    }

    /// <summary>Saved token getter of the connection data.</summary>
    internal sealed class TokenGetterReader
    {
        internal static System.Func<string> Invoke(ClientConfig config) => config.GetCurrentToken;
    }

    /// <summary>Project id of a folder-name request.</summary>
    internal sealed class FolderNameInputProjectIdReader
    {
        internal static string Invoke(Talnelia._360Sync.Platform.ProcoreBridge.GetFolderNameInput input) => input.ProjectId;
    }

    /// <summary>Last name of a contact.</summary>
    internal sealed class ContactLastNameReader
    {
        internal static string Get(Contact contact) => contact.LastName;
    }

    /// <summary>Country of a contact.</summary>
    internal sealed class ContactCountryReader
    {
        internal static string Get(Contact contact) => contact.Country;
    }

    /// <summary>E-mail of a contact.</summary>
    internal sealed class ContactEmailReader
    {
        internal static string Get(Contact contact) => contact.Email;
    }


    /// <summary>Children of a root folder.</summary>
    internal sealed class EntryListReader
    {
        internal static IEnumerable<FileEntry> Invoke(RootFolder folder) => folder.Children;
    }

    /// <summary>Name of a zip entry; value of a metadata entry.</summary>
    internal sealed class EntryNameReader
    {
        internal static string Invoke(ZipArchiveEntry entry) => entry.Name;
        internal static string Invoke(MetadataEntry entry) => entry.Value;
        internal static string Invoke(Talnelia._360Sync.WindowsSync.FileSync.BudgetSyncEntry entry) => entry.Name;
    }

    /// <summary>Connection type of a Procore configuration.</summary>
    internal sealed class ConnectionTypeReader
    {
        internal static FolderBrowserForm.ConnectionType Call(Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config.ProcoreConfig config) => config.ConnectionType;
    }

    /// <summary>Field of an error detail.</summary>
    internal sealed class ErrorFieldReader
    {
        internal static string Invoke(ErrorDetail detail) => detail.Field;
    }

    /// <summary>Details of an error reply.</summary>
    internal sealed class ErrorDetailsAccessor
    {
        internal static List<ErrorDetail> GetDetails(ErrorResponse error) => error.Errors;
        internal static List<ErrorDetail> ReadDetails(ErrorResponse error) => error.Errors;
    }

    /// <summary>Name of a drawing area.</summary>
    internal sealed class DrawingAreaNameReader
    {
        internal static string Invoke(DrawingArea area) => area.name;
    }

    /// <summary>Required attributes of a status rule.</summary>
    internal sealed class EstuaryHolder
    {
        internal static List<RequiredAttribute> Invoke(StatusRule rule) => rule.RequiredAttributes;
    }

    /// <summary>Products of a contact.</summary>
    internal sealed class ProductListReader
    {
        internal static List<ProductAccess> Get(Contact contact) => contact.Products;
    }

    /// <summary>Name of a custom field option; name of a field definition.</summary>
    internal sealed class FieldNameAccessor
    {
        internal static string Invoke(CustomField2 field) => field.Value;
        internal static string Invoke(FieldDefinition2 field) => field.Name;
    }

    /// <summary>Custom attribute definitions of a field loader.</summary>
    internal sealed class FieldReader
    {
        internal static List<FieldDefinition> Invoke(FieldLoader loader) => loader.CustomAttributeDefinitions;
    }

    /// <summary>Whether a folder request has explicit permissions.</summary>
    internal sealed class ExplicitPermissionsReader
    {
        internal static bool Get(FolderRequest request) => request.explicit_permissions;
    }

    /// <summary>Last modified text of an Egnyte file.</summary>
    internal sealed class FileEntryAccessor
    {
        internal static string Invoke(FileEntry3 file) => file.LastModified;
    }

    /// <summary>Current item of a dictionary enumerator.</summary>
    internal sealed class FileEntryReader
    {
        internal static KeyValuePair<TKey, TValue> Invoke<TKey, TValue>(ref Dictionary<TKey, TValue>.Enumerator enumerator) => enumerator.Current;
    }

    /// <summary>Path of an Egnyte file.</summary>
    internal sealed class EgnyteFilePathReader
    {
        internal static string Invoke(FileEntry3 file) => file.Path;
    }

    /// <summary>Source object of a sync file entry.</summary>
    internal sealed class FileIdReader
    {
        internal static object Invoke(FileEntry4 entry) => entry.Source;
        internal static object Read(FileEntry4 entry) => entry.Source;
        internal static object Get(FileEntry4 entry) => entry.Source;
        internal static object Access(FileEntry4 entry) => entry.Source;
        internal static object GetData(FileEntry4 entry) => entry.Source;
        internal static object Apply(FileEntry4 entry) => entry.Source;
        internal static object GetSource(FileEntry4 entry) => entry.Source;
    }

    /// <summary>Files of a folder item.</summary>
    internal sealed class FileListReader
    {
        internal static ProjectFile[] Read(FolderItem folder) => folder.files;
        internal static ProjectFile[] Get(FolderItem folder) => folder.files;
    }

    /// <summary>Last modified time of a Trimble document file.</summary>
    internal sealed class FileTimestampReader
    {
        internal static System.DateTime GetLastWriteTimeUtc(DocumentFile file) => file.ModifiedOn;
    }

    /// <summary>Index file name of a sync record.</summary>
    internal sealed class FileSyncInfoNameReader
    {
        internal static string Invoke(ref Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo info) => info.IndexFileName;
    }

    /// <summary>Whether an RFI filter keeps only answered RFIs.</summary>
    internal sealed class FilterFlag
    {
        internal static bool Call(RfiFilter filter) => filter.ResponsesOnly;
    }

    /// <summary>Whether Vault data syncs released files only.</summary>
    internal sealed class ReleasedOnlyReader
    {
        internal static bool Invoke(Talnelia._360Sync.WindowsSync.EndPoints.VaultAdditionalData data) => data.ReleasedOnly;
    }

    /// <summary>Item at a position of a sequence.</summary>
    internal sealed class ElementAtReader
    {
        internal static T Invoke<T>(IEnumerable<T> items, int index) => items.ElementAt(index);
    }

    /// <summary>Hub (account) id of a folder-attributes request.</summary>
    internal sealed class FolderAccountIdReader
    {
        internal static string Invoke(Talnelia._360Sync.Platform.ForgeBridge.GetForgeFolderAttributesInput input) => input.HubId;
    }

    /// <summary>Id of a Trimble folder or of a project folder.</summary>
    internal sealed class FolderIdAccessor
    {
        internal static string GetId(DocumentFolder folder) => folder.Id;
        internal static string Call(ProjectFolder folder) => folder.Id;
    }

    /// <summary>Refresh token of a token response.</summary>
    internal sealed class ClaimExtractor
    {
        internal static string Apply(TokenResponse4 response) => response.RefreshToken;
    }

    /// <summary>Data source kind of the Procore data source.</summary>
    internal sealed class EndPointGetter
    {
        internal static Talnelia._360Sync.Platform.Extension.IntegrationExtensions.Requirements Invoke(ProcoreIntegration2 source) => source.DataSource;
    }

    /// <summary>Finish time of sync statistics.</summary>
    internal sealed class EndTimeReader
    {
        internal static System.DateTime Invoke(Talnelia._360Sync.WindowsSync.FileSync.SyncStatistics statistics) => statistics.ExecutionFinish;
    }

    /// <summary>Message of a web exception.</summary>
    internal sealed class ExceptionMessageReader
    {
        internal static string Invoke(System.Net.WebException exception) => exception.Message;
    }

    /// <summary>Name of an Egnyte file; name of a Procore file.</summary>
    internal sealed class FileNameReader
    {
        internal static string Invoke(FileEntry3 file) => file.Name;
        internal static string Get(ProjectFile file) => file.name;
    }
}

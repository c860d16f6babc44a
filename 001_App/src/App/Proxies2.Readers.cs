using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.Vault.Abstractions;
using Newtonsoft.Json.Linq;
using Talnelia._360Sync.Platform;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;
using WelvaVia.Logging;
namespace App
{
    /// <summary>Source folder of a folder mapping.</summary>
    internal sealed class FolderMappingSourceFolderIdReader
    {
        internal static string Invoke(SyncIndexFolderMapping mapping) => mapping.SourceFolderId;

        internal static string Call(SyncIndexFolderMapping mapping) => Invoke(mapping);
    }

    /// <summary>Destination folder of a folder mapping.</summary>
    internal sealed class FolderMappingDestinationFolderIdReader
    {
        internal static string Invoke(SyncIndexFolderMapping mapping) => mapping.DestinationFolderId;

        internal static string Call(SyncIndexFolderMapping mapping) => Invoke(mapping);
    }

    /// <summary>Parent destination folder of a folder mapping.</summary>
    internal sealed class FolderMappingParentDestinationFolderIdReader
    {
        internal static string Invoke(SyncIndexFolderMapping mapping) => mapping.ParentDestinationFolderId;
    }

    /// <summary>Selected folder id of a subfolder request.</summary>
    internal sealed class FolderNameProvider
    {
        internal static string Invoke(ProcoreBridge.GetSubFoldersInput input) => input.SelectedFolderId;
    }

    /// <summary>Name of a drawing (its number) or of a folder to create.</summary>
    internal sealed class FolderNameReader
    {
        internal static string Invoke(Drawing2 drawing) => drawing.number;

        internal static string Invoke(ForgeBridge.CreateFolderInput input) => input.Name;

        internal static string Invoke(BluebeamFolder folder) => folder.name;

        internal static string Invoke(FileItem.FolderReference folder) => folder.Id;
    }

    /// <summary>Name of a shared file entry.</summary>
    internal sealed class FileEntryNameReader
    {
        internal static string Invoke(FileEntry entry) => entry.Name;
    }

    /// <summary>Path of a folder.</summary>
    internal sealed class FolderPathResolver
    {
        internal static string Process(FolderInfo folder) => folder.path;
    }

    /// <summary>API client of a Procore connection.</summary>
    internal sealed class ProcoreApiClientReader
    {
        internal static ApiClient2 Call(ProcoreSyncConnection connection) => connection.Connection;

        internal static ApiClient2 Invoke(ProcoreSyncConnection connection) => Call(connection);
    }

    /// <summary>Project id of a project lookup request.</summary>
    internal sealed class ProjectsByIdInputReader
    {
        internal static string Invoke(ForgeBridge.GetProjectsByIdInput input) => input.ProjectId;
    }

    /// <summary>Name of a required attribute.</summary>
    internal sealed class FormValidator2
    {
        internal static string Invoke(RequiredAttribute attribute) => attribute.Name;
    }

    /// <summary>Folder path of an RFI.</summary>
    internal sealed class FullPathReader
    {
        internal static string Get(Issue5 issue) => issue.RFIFolderPath;
    }

    /// <summary>Received date of a submittal.</summary>
    internal sealed class SubmittalReceivedDateReader
    {
        internal static DateTime? Invoke(Submittal submittal) => submittal.ReceivedDate;
    }

    /// <summary>Title of a submittal.</summary>
    internal sealed class ProcoreSubmittalTitleReader
    {
        internal static string Invoke(Submittal submittal) => submittal.Title;
    }

    /// <summary>Project id of a submittal responses request.</summary>
    internal sealed class GreenRelay
    {
        internal static string Invoke(ForgeBridge.GetSubmittalResponsesInput input) => input.ProjectId;
    }

    /// <summary>Status of an issue (sent under the status key, compared by status suffix).</summary>
    internal sealed class IssueStatusReader
    {
        internal static string Invoke(Issue2 issue) => issue.Status;

        internal static string Call(Issue2 issue) => Invoke(issue);
    }

    /// <summary>Id of an access profile.</summary>
    internal sealed class AccessProfileIdReader
    {
        internal static string Invoke(AccessProfile profile) => profile.Id;
    }

    /// <summary>Whether a native handle is invalid.</summary>
    internal sealed class InvalidHandleCheck
    {
        internal static bool IsInvalid(NativeHandle handle) => handle.IsInvalid;
    }

    /// <summary>Root causes of issue import data.</summary>
    internal sealed class RootCauseMapReader
    {
        internal static Dictionary<string, string> Invoke(ForgeImportData data) => data.RootCauses;
    }

    /// <summary>Headers of an HTTP request.</summary>
    internal sealed class HeadersReader
    {
        internal static HttpRequestHeaders GetHeaders(HttpRequestMessage request) => request.Headers;
    }

    /// <summary>Key of a JSON property entry.</summary>
    internal sealed class JsonPropertyKeyReader
    {
        internal static string Call(ref KeyValuePair<string, JToken> entry) => entry.Key;
    }

    /// <summary>Data type of a custom field definition.</summary>
    internal sealed class FieldDataTypeReader
    {
        internal static string Invoke(FieldDefinition field) => field.DataType;
    }

    /// <summary>Id of a submittal response.</summary>
    internal sealed class IconSet2
    {
        internal static long Invoke(SubmittalResponse response) => response.Id;
    }

    /// <summary>Revision number of a submittal record.</summary>
    internal sealed class SubmittalRevisionReader
    {
        internal static long Invoke(Submittal2 submittal) => submittal.Revision;
    }

    /// <summary>Project id of a subfolder request.</summary>
    internal sealed class IdValueProvider
    {
        internal static string Invoke(ProcoreBridge.GetSubFoldersInput input) => input.ProjectId;
    }

    /// <summary>User type of a user identity.</summary>
    internal sealed class UserTypeReader
    {
        internal static string Call(UserIdentity identity) => identity.UserType;
    }

    /// <summary>Submittals role of a user identity.</summary>
    internal sealed class SubmittalsRoleReader
    {
        internal static string Read(UserIdentity identity) => identity.SubmittalsRole;
    }

    /// <summary>Formatted issues of issue import data.</summary>
    internal sealed class ImportItemsAccessor
    {
        internal static List<Issue2> Run(ForgeImportData data) => data.FormattedForgeIssues;
    }

    /// <summary>Formatted issues of issue import data.</summary>
    internal sealed class ImportItemsProxy
    {
        internal static List<Issue2> Invoke(ForgeImportData data) => ImportItemsAccessor.Run(data);
    }

    /// <summary>Statuses an RFI filter includes.</summary>
    internal sealed class IncludeFilter
    {
        internal static List<string> Call(RfiFilter filter) => filter.Statuses;

        internal static List<string> Invoke(RfiFilter filter) => Call(filter);
    }

    /// <summary>Value of an index lookup entry.</summary>
    internal sealed class IndexLookupReader
    {
        internal static T Call<T>(IndexLookup<T> lookup) where T : new() => lookup.Value;
    }

    /// <summary>Hub id of a sub-items request.</summary>
    internal sealed class InputKeyReader
    {
        internal static string Invoke(ForgeBridge.GetSubItemsInput input) => input.HubId;
    }

    /// <summary>Hub id of a projects request.</summary>
    internal sealed class InputMapper3
    {
        internal static string Invoke(ForgeBridge.GetProjectsInput input) => input.HubId;
    }

    /// <summary>Required-on-site date of a submittal.</summary>
    internal sealed class InputMapper4
    {
        internal static DateTime? Invoke(Submittal submittal) => submittal.RequiredOnSiteDate;
    }

    /// <summary>Whether a hubs request is for a team.</summary>
    internal sealed class InputPredicate
    {
        internal static bool Invoke(ForgeBridge.GetHubsInput input) => input.IsTeam;
    }

    /// <summary>Project id of a submittal statuses request.</summary>
    internal sealed class InputProjectReader
    {
        internal static long Invoke(ProcoreBridge.GetSubmittalStatusesInput input) => input.ProjectId;
    }

    /// <summary>Name of an integration requirement.</summary>
    internal sealed class Integration
    {
        internal static string GetId(IntegrationExtensions.Requirements requirement) => requirement.ToString();
    }

    /// <summary>Created date of an RFI.</summary>
    internal sealed class IssueCreatedReader
    {
        internal static DateTime GetCreated(Issue5 issue) => issue.CreatedAt;
    }

    /// <summary>Last update date of an RFI.</summary>
    internal sealed class IssueDateReader
    {
        internal static DateTime? Get(Issue5 issue) => issue.UpdatedAt;
    }

    /// <summary>Type id of an issue.</summary>
    internal sealed class IssueReader
    {
        internal static string Get(Issue2 issue) => issue.IssueTypeId;
    }

    /// <summary>Whether an issue type is active.</summary>
    internal sealed class IssueTypeActiveCheck
    {
        internal static bool Call(IssueType2 type) => type.IsActive;
    }

    /// <summary>Id of an issue type.</summary>
    internal sealed class IssueTypeKey
    {
        internal static string Call(IssueType2 type) => type.Id;
    }

    /// <summary>Subtype id of an issue.</summary>
    internal sealed class IssueValueReader
    {
        internal static string Get(Issue2 issue) => issue.IssueSubtypeId;
    }

    /// <summary>E-mail of a user.</summary>
    internal sealed class UserEmailReader
    {
        internal static string Invoke(User2 user) => user.email;
    }

    /// <summary>Custom attribute definitions of issue import data.</summary>
    internal sealed class ItemAccessor
    {
        internal static List<FieldDefinition> Invoke(ForgeImportData data) => data.ForgeCustomAttributeDefinitions;
    }

    /// <summary>Hub id of an item name request.</summary>
    internal sealed class ItemAccountReader
    {
        internal static string Invoke(ForgeBridge.GetItemNameInput input) => input.HubId;
    }

    /// <summary>Id of a budget item.</summary>
    internal sealed class ItemIdReader
    {
        internal static string Invoke(BudgetItem2 item) => item.Id;
    }

    /// <summary>Files of an Egnyte folder listing.</summary>
    internal sealed class ItemListConverter
    {
        internal static List<FileEntry3> Invoke(FolderListing listing) => listing.Files;
    }

    /// <summary>Attachments of a submittal, or custom attributes of an issue.</summary>
    internal sealed class ItemsAccessor
    {
        internal static List<SubmittalItem> Invoke(Submittal2 submittal) => submittal.Attachments;

        internal static List<CustomAttribute2> Invoke(Issue2 issue) => issue.CustomAttributes;
    }

    /// <summary>Credentials of a Forge session.</summary>
    internal sealed class SessionCredentialsReader
    {
        internal static ForgeCredentials2 Invoke(ForgeSession session) => session.Credentials;

        internal static ForgeCredentials2 Get(ForgeSession session) => Invoke(session);
    }

    /// <summary>Procore folder type of a Procore configuration.</summary>
    internal sealed class ProcoreFolderTypeReader
    {
        internal static FolderBrowserForm.ProcoreFolderType Invoke(Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config.ProcoreConfig config) => config.ProcoreFolderType;
    }

    /// <summary>OAuth token client of a ProjectSight client.</summary>
    internal sealed class AuthServiceReader
    {
        internal static OAuthTokenClient Call(ProjectSightClient client) => client.AuthService;
    }

    /// <summary>Drawing set of a Procore project file.</summary>
    internal sealed class DrawingSetReader
    {
        internal static DrawingSet Invoke(ProjectFile file) => file.drawing_Set;

        internal static DrawingSet Apply(ProjectFile file) => Invoke(file);
    }

    /// <summary>Key of a grouping.</summary>
    internal sealed class GroupKeyReader
    {
        internal static TKey Invoke<TKey, TElement>(IGrouping<TKey, TElement> group) => group.Key;

        internal static TKey Get<TKey, TElement>(IGrouping<TKey, TElement> group) => Invoke(group);
    }

    /// <summary>Returned date of a submittal approver.</summary>
    internal sealed class ApproverReturnedDateReader
    {
        internal static DateTime Invoke(Approver2 approver) => approver.ReturnedDate;
    }

    /// <summary>Version identifier (hash) of a file entry.</summary>
    internal sealed class VersionIdentifierReader
    {
        internal static string GetHash(FileEntry4 entry) => entry.VersionIdentifier;
    }

    /// <summary>Content length of content headers.</summary>
    internal sealed class LengthConverter
    {
        internal static long? Invoke(HttpContentHeaders headers) => headers.ContentLength;
    }

    /// <summary>Name of a vault lifecycle state.</summary>
    internal sealed class LifecycleNameReader
    {
        internal static string Invoke(VaultLifecycleState state) => state.LifecycleStateName;
    }

    /// <summary>Source file name of a sync info entry.</summary>
    internal sealed class LocalPathReader
    {
        internal static string Invoke(ref FileSync.FileSyncInfo info) => info.SourceFileName;

        internal static string Get(FolderInfo folder) => folder.path;
    }

    /// <summary>Locked endpoint types of a feature lock registry.</summary>
    internal sealed class LockedEndPointsGetter
    {
        internal static HashSet<Type> Invoke(FeatureLockRegistry registry) => registry.LockedEndPoints;
    }

    /// <summary>Logger of an endpoint connection.</summary>
    internal sealed class LoggerAccessor
    {
        internal static Logger Call(ProcoreSyncConnection connection) => connection.Log;

        internal static Logger Call(FileSyncIntegration integration) => integration.Log;
    }

    /// <summary>Project id of a mapping endpoint.</summary>
    internal sealed class IdentifierConverter
    {
        internal static string Invoke(ConfigFileSyncMappingEndPoint endPoint) => endPoint.ProjectId;
    }

    /// <summary>Project users of issue import data.</summary>
    internal sealed class ProjectUsersReader
    {
        internal static Dictionary<string, string> Invoke(ForgeImportData data) => data.ProjectUsers;
    }

    /// <summary>Attribute definition id of a custom attribute mapping.</summary>
    internal sealed class MappingFieldReader
    {
        internal static string Get(CustomAttributeMapping mapping) => mapping.AttributeDefinitionId;
    }

    /// <summary>Mapped item type of a custom attribute mapping.</summary>
    internal sealed class MappingKindReader
    {
        internal static string Get(CustomAttributeMapping mapping) => mapping.MappedItemType;
    }

    /// <summary>Source endpoint of a sync mapping.</summary>
    internal sealed class MappingPathResolver
    {
        internal static ConfigFileSyncMappingEndPoint Invoke(ConfigFileSyncMapping mapping) => mapping.Source;
    }

    /// <summary>Destination endpoint of a sync mapping.</summary>
    internal sealed class MappingProvider
    {
        internal static ConfigFileSyncMappingEndPoint Invoke(ConfigFileSyncMapping mapping) => mapping.Destination;
    }

    /// <summary>Custom attribute mappings of a mapping response.</summary>
    internal sealed class MappingReader
    {
        internal static List<CustomAttributeMapping> Invoke(AttributeMappingResponse response) => response.CustomAttributemappings;
    }

    /// <summary>Groups of a regex match.</summary>
    internal sealed class MatchGroupsHolder
    {
        internal static GroupCollection Invoke(Match match) => match.Groups;
    }

    /// <summary>Title of a submittal.</summary>
    internal sealed class SubmittalTitleAccessor
    {
        internal static string Invoke(Submittal2 submittal) => submittal.Title;

        internal static string Read(Submittal2 submittal) => Invoke(submittal);
    }

    /// <summary>Model id of a file transfer request.</summary>
    internal sealed class ModelIdGetter
    {
        internal static string Invoke(FileTransferRequest request) => request.ModelId;
    }

    /// <summary>Last modified time of file metadata or of a submittal.</summary>
    internal sealed class ModifiedDateReader
    {
        internal static DateTime Invoke(FileMetadata2 metadata) => metadata.LastModifiedTime;

        internal static DateTime Access(FileMetadata2 metadata) => Invoke(metadata);
        internal static DateTime? Call(Submittal2 submittal) => submittal.UpdatedAt;
    }

    /// <summary>Status of a status rule.</summary>
    internal sealed class NameAccessor
    {
        internal static string Invoke(StatusRule rule) => rule.Status;

        internal static void Invoke(Control control, string name) => control.Name = name;

        internal static void Call(Control control, string name) => Invoke(control, name);
    }

    /// <summary>Ball-in-court ids an RFI filter includes.</summary>
    internal sealed class NameFilter
    {
        internal static List<string> Call(RfiFilter filter) => filter.BallInCourtIds;

        internal static List<string> Invoke(RfiFilter filter) => Call(filter);
    }

    /// <summary>Connection type id of a folder name request.</summary>
    internal sealed class NameProvider
    {
        internal static string Invoke(ProcoreBridge.GetFolderNameInput input) => input.ConnectionTypeId;
    }

    /// <summary>Name of a folder to create.</summary>
    internal sealed class NewFolderNameProvider
    {
        internal static string Invoke(ProcoreBridge.CreateFolderInput input) => input.Name;
    }

    /// <summary>Metadata of a custom field definition.</summary>
    internal sealed class CustomFieldMetadataReader
    {
        internal static FieldMetadata Invoke(FieldDefinition field) => field.Metadata;
    }

    /// <summary>Item link of file metadata.</summary>
    internal sealed class MetadataItemLinkReader
    {
        internal static ResourceLink Invoke(FileMetadata2 metadata) => metadata.Item;

        internal static ResourceLink Access(FileMetadata2 metadata) => Invoke(metadata);

        internal static ResourceLink GetTarget(FileMetadata2 metadata) => Invoke(metadata);
    }

    /// <summary>Id of an attachment.</summary>
    internal sealed class ProcoreAttachmentIdReader
    {
        internal static long Invoke(Attachment2 attachment) => attachment.id;
    }

    /// <summary>Whether a logo control opens the website on click.</summary>
    internal sealed class OpenWebsiteFlagReader
    {
        internal static bool Call(LogoControl control) => control.OpenWebsiteOnClick;
    }

    /// <summary>Whether an attribute option is an approval.</summary>
    internal sealed class OptionFlagReader
    {
        internal static bool Get(AttributeOption option) => option.IsApproval;
    }

    /// <summary>Subtype id of an issue.</summary>
    internal sealed class OptionReader
    {
        internal static string Invoke(Issue2 issue) => issue.IssueSubtypeId;
    }

    /// <summary>Key of a product access entry.</summary>
    internal sealed class PairKeyAccessor
    {
        internal static string Get(ProductAccess access) => access.Key;
    }

    /// <summary>Key of a key/value pair.</summary>
    internal sealed class PairKeyReader
    {
        internal static TKey Invoke<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) => pair.Key;

        internal static TKey Call<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) => Invoke(ref pair);

        internal static TKey GetKey<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) => Invoke(ref pair);

        internal static TKey Read<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) => Invoke(ref pair);
    }

    /// <summary>Parent id of a folder request.</summary>
    internal sealed class ParentIdReader
    {
        internal static long Get(FolderRequest request) => request.parent_id;
    }

    /// <summary>Upload form fields of an upload target.</summary>
    internal sealed class UploadFormFieldsReader
    {
        internal static UploadFormFields Invoke(UploadTarget target) => target.fields;
    }

    /// <summary>Issue subtypes of issue import data.</summary>
    internal sealed class IssueSubTypesReader
    {
        internal static Dictionary<string, string> Invoke(ForgeImportData data) => data.IssueSubTypes;

        internal static Dictionary<string, string> Call(ForgeImportData data) => Invoke(data);
    }

    /// <summary>Path of an Egnyte folder listing.</summary>
    internal sealed class PathProvider
    {
        internal static string Invoke(FolderListing listing) => listing.Path;
    }

    /// <summary>Destination version (hash) of a sync index file.</summary>
    internal sealed class PathProvider2
    {
        internal static string Invoke(SyncIndexFile file) => file.DestinationVersion;

        internal static string GetTargetHash(SyncIndexFile file) => Invoke(file);

        internal static string ReadTargetHash(SyncIndexFile file) => Invoke(file);
    }

    /// <summary>Name of a payment application.</summary>
    internal sealed class PaymentNameReader
    {
        internal static string Invoke(PaymentApplication payment) => payment.Name;
    }

    /// <summary>Code of a payment application.</summary>
    internal sealed class PaymentNumberProxy
    {
        internal static string Invoke(PaymentApplication payment) => payment.Code;
    }

    /// <summary>File sync configuration of a sync context.</summary>
    internal sealed class SyncConfigurationReader
    {
        internal static ConfigFileSync Invoke(SyncContext context) => context.Configuration;

        internal static ConfigFileSync Resolve(SyncContext context) => Invoke(context);

        internal static ConfigFileSync GetMode(SyncContext context) => Invoke(context);
    }

    /// <summary>Project id of a user permission check.</summary>
    internal sealed class PermissionInputReader
    {
        internal static string Invoke(ForgeBridge.UserPermissionCheck input) => input.ProjectId;
    }

    /// <summary>Hub id of a user permission check.</summary>
    internal sealed class PermissionScopeReader
    {
        internal static string Invoke(ForgeBridge.UserPermissionCheck input) => input.HubId;
    }

    /// <summary>Name of a document folder.</summary>
    internal sealed class DocumentFolderNameReader
    {
        internal static string GetName(DocumentFolder folder) => folder.Name;
    }

    /// <summary>File name of a Seldedex document.</summary>
    internal sealed class SeldedexFileNameReader
    {
        internal static string GetFileName(Talnelia.Seldedex.Dto.Document.SeldedexDocument document) => document.FileName;
    }
}

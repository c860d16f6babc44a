using System;
using System.Net;
using Talnelia.Bim360.Glue.Dto.Response.V1;
using Talnelia.Bim360.Glue.Enumerations;

namespace App
{
    /// <summary>Status code of a Glue reply.</summary>
    internal sealed class ApiResponse2StatusCodeReader
    {
        internal static HttpStatusCode Call(ApiResponse2 response) => response.StatusCode;
    }

    /// <summary>Body text of a Glue reply.</summary>
    internal sealed class ResponseContentReader
    {
        internal static string Call(ApiResponse2 response) => response.Content;
    }

    /// <summary>Login reply held after a logout (none).</summary>
    internal sealed class LoginResponseHolder
    {
        internal static LoginResponseDto_V1 Value => null;
    }

    /// <summary>Sets the message of a Glue reply.</summary>
    internal sealed class ApiResponse2MessageSetter
    {
        internal static void Call(ApiResponse2 response, string message) => response.Message = message;
    }

    /// <summary>Sets the server location of a login request.</summary>
    internal sealed class AuthServerLocationBinder
    {
        internal static void Invoke(AuthenticationRequest request, ApiServerLocation location) => request.ServerLocation = location;
    }

    /// <summary>Writes an error line to the console.</summary>
    internal sealed class ErrorLog
    {
        internal static void Invoke(string message) => Console.WriteLine(message);
    }
}

namespace App
{
    internal sealed partial class IntegrationBuilder
    {
        /// <summary>Plain text of a protected token.</summary>
        internal static string GetTicket(System.Security.SecureString value) => ToUnsecureString(value);

        /// <summary>Plain text of a protected token.</summary>
        internal static string Build(System.Security.SecureString value) => ToUnsecureString(value);

        /// <summary>Whether the text is null or empty.</summary>
        internal static bool IsEmpty(string value) => string.IsNullOrEmpty(value);

        /// <summary>A random number below the bound, used as a request id.</summary>
        internal static int Create(int bound) => new System.Random().Next(bound);
    }
}

namespace App
{
    /// <summary>Versions read from an item reply.</summary>
    internal sealed class ResponseItems
    {
        internal static System.Collections.Generic.List<FileMetadata2> Get(LinkHeaderParser parser) => parser.Items;
        internal static System.Collections.Generic.List<FileMetadata2> Invoke(LinkHeaderParser parser) => parser.Items;
        internal static System.Collections.Generic.List<FileMetadata2> Read(LinkHeaderParser parser) => parser.Items;
    }

    /// <summary>Folders read from a folder reply.</summary>
    internal sealed class DocumentItems
    {
        internal static System.Collections.Generic.List<ForgeFolder2> Get(JsonDocument document) => document.Items;
    }

    /// <summary>Replaces the folders of a folder reply.</summary>
    internal sealed class JsonDocumentItemsSetter
    {
        internal static void Set(JsonDocument document, System.Collections.Generic.List<ForgeFolder2> folders) => document.Items = folders;
    }

    /// <summary>Id of a folder.</summary>
    internal sealed class ForgeFolderIdReader
    {
        internal static string Get(ForgeFolder2 folder) => folder.Id;
        internal static string Invoke(ForgeFolder2 folder) => folder.Id;
        internal static string Call(ForgeFolder2 folder) => folder.Id;
        internal static string Access(ForgeFolder2 folder) => folder.Id;
        internal static string GetFolderId(ForgeFolder2 folder) => folder.Id;
    }

    /// <summary>Items listed in a folder.</summary>
    internal sealed class FolderItemList
    {
        internal static System.Collections.Generic.List<StorageItem> Get(ForgeFolder2 folder) => folder.Items;
    }

    /// <summary>Replaces the items of a folder.</summary>
    internal sealed class ForgeFolder2ItemsSetter
    {
        internal static void Set(ForgeFolder2 folder, System.Collections.Generic.List<StorageItem> items) => folder.Items = items;
    }

    /// <summary>Replaces the subfolders of a folder.</summary>
    internal sealed class ForgeFolder2ProjectHierarchySetter
    {
        internal static void Set(ForgeFolder2 folder, System.Collections.Generic.List<ForgeFolder2> folders) => folder.ProjectHierarchy = folders;
    }

    /// <summary>A new, empty folder list.</summary>
    internal sealed class ForgeFolder2ListFactory
    {
        internal static System.Collections.Generic.List<ForgeFolder2> Create() => new System.Collections.Generic.List<ForgeFolder2>();
    }

    /// <summary>Subfolders of a folder.</summary>
    internal sealed class ForgeFolder2ProjectHierarchyReader
    {
        internal static System.Collections.Generic.List<ForgeFolder2> Get(ForgeFolder2 folder) => folder.ProjectHierarchy;
        internal static System.Collections.Generic.List<ForgeFolder2> Invoke(ForgeFolder2 folder) => folder.ProjectHierarchy;
        internal static System.Collections.Generic.List<ForgeFolder2> Call(ForgeFolder2 folder) => folder.ProjectHierarchy;
        internal static System.Collections.Generic.List<ForgeFolder2> Access(ForgeFolder2 folder) => folder.ProjectHierarchy;
    }

    /// <summary>Id of a created folder.</summary>
    internal sealed class FolderIdReader
    {
        internal static string Get(ForgeFolder folder) => folder.Id;
    }

    /// <summary>The paging links of a page.</summary>
    internal sealed class MeadowCanyon
    {
        internal static Pagination Invoke(Pagination2 pagination) => pagination;
    }

    /// <summary>Links of a page's paging part.</summary>
    internal sealed class LinkExtractor
    {
        internal static CursorInfo Wrap(Pagination pagination) => pagination.Links;
    }

    /// <summary>Cursor of the following page.</summary>
    internal sealed class CursorInfoNextReader
    {
        internal static string Wrap(CursorInfo links) => links.Next;
    }
}

namespace App
{
    /// <summary>Type id of a submittal item.</summary>
    internal sealed partial class Submittal2TypeIdReader
    {
        internal static string Read(Submittal2 submittal) => submittal.TypeId;
        internal static string Invoke(Submittal2 submittal) => submittal.TypeId;
        internal static string Resolve(Submittal2 submittal) => submittal.TypeId;
        internal static string Access(Submittal2 submittal) => submittal.TypeId;
        internal static string Call(Submittal2 submittal) => submittal.TypeId;
    }

    /// <summary>Subsection of a submittal item.</summary>
    internal sealed partial class Submittal2SubsectionAccessor
    {
        internal static string Read(Submittal2 submittal) => submittal.Subsection;
        internal static string Invoke(Submittal2 submittal) => submittal.Subsection;
    }

    /// <summary>Description of a submittal item.</summary>
    internal sealed partial class Submittal2DescriptionAccessor
    {
        internal static string Read(Submittal2 submittal) => submittal.Description;
        internal static string Invoke(Submittal2 submittal) => submittal.Description;
    }

    /// <summary>Priority of a submittal item.</summary>
    internal sealed class SubmittalPriorityReader
    {
        internal static string Read(Submittal2 submittal) => submittal.Priority;
    }

    /// <summary>Manager of a submittal item.</summary>
    internal sealed class SubmittalManagerReader
    {
        internal static string Read(Submittal2 submittal) => submittal.Manager;
    }

    /// <summary>Spec id of a submittal.</summary>
    internal sealed class Submittal2SpecIdReader
    {
        internal static string Read(Submittal2 submittal) => submittal.SpecId;
        internal static string Invoke(Submittal2 submittal) => submittal.SpecId;
    }

    /// <summary>Package id of a submittal item; Call reads its type id.</summary>
    internal sealed class SingletonHolder1337
    {
        internal static string Read(Submittal2 submittal) => submittal.PackageId;
        internal static string Invoke(Submittal2 submittal) => submittal.PackageId;
        internal static string Call(Submittal2 submittal) => submittal.TypeId;
    }
}

namespace App
{
    internal sealed partial class IntegrationBuilder
    {
        /// <summary>Plain text of a protected token.</summary>
        internal static string Invoke(System.Security.SecureString value) => ToUnsecureString(value);
    }

    /// <summary>Users of a user search.</summary>
    internal sealed class ItemSource
    {
        internal static System.Collections.Generic.List<HubUserInfo> Get(Collector collector) => collector.Items;
    }

    /// <summary>Cursor of a relationship page.</summary>
    internal sealed class CursorAccessor
    {
        internal static SyncCursor Get(RelationshipPage page) => page.Page;
    }

    /// <summary>Manager of an RFI.</summary>
    internal sealed class Issue5ManagerIdReader
    {
        internal static string Get(Issue5 issue) => issue.ManagerId;
        internal static string Invoke(Issue5 issue) => issue.ManagerId;
    }

    /// <summary>Due date of an RFI.</summary>
    internal sealed class ReviewDateReader
    {
        internal static System.DateTime? Get(Issue5 issue) => issue.DueDate;
    }

    /// <summary>A new relationship list.</summary>
    internal sealed class RelationshipListBuilder
    {
        internal static System.Collections.Generic.List<Relationship> Create() => new System.Collections.Generic.List<Relationship>();
    }

    /// <summary>A new array of resource batches.</summary>
    internal sealed class NestedTupleArrayFactory
    {
        internal static EntityHolder<ResourceKey<string, string, string>[]>[] CreateArray(int length) => new EntityHolder<ResourceKey<string, string, string>[]>[length];
    }

    /// <summary>Contacts of a contact page.</summary>
    internal sealed class ContactPageResultsReader
    {
        internal static System.Collections.Generic.List<Contact> Get(PagedResult<Contact> page) => page.Results;
    }

    /// <summary>Permissions of Field credentials.</summary>
    internal sealed class ForgePermissionsReader
    {
        internal static Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope Invoke(ForgeCredentials credentials) => credentials.Permissions;
    }
}

namespace App
{
    /// <summary>Phone of a contact.</summary>
    internal sealed class ContactPhoneReader
    {
        internal static PhoneDetails Get(Contact contact) => contact.Phone;
    }
}

namespace App
{
    using System.Collections.Generic;
    using Talnelia._360Sync.Platform;

    /// <summary>Hub of a new project.</summary>
    internal sealed class HubIdReader
    {
        internal static string Invoke(ForgeBridge.CreateProjectInput input) => input.HubId;
    }

    /// <summary>Kind of the hub a new project is created in.</summary>
    internal sealed class LanternHolder
    {
        internal static Talnelia.Bim360.Forge.ProjectType Invoke(ForgeBridge.CreateProjectInput input) => ForgeClientBase.GetForgeProjectType(input.HubId);
    }

    /// <summary>Address line of a new project.</summary>
    internal sealed class CreateProjectInputAddressLine1Reader
    {
        internal static string Invoke(ForgeBridge.CreateProjectInput input) => input.AddressLine1;
    }

    /// <summary>City of a new project.</summary>
    internal sealed class ProjectCityReader
    {
        internal static string Invoke(ForgeBridge.CreateProjectInput input) => input.City;
    }

    /// <summary>State or province of a new project.</summary>
    internal sealed class ProjectStateOrProvinceReader
    {
        internal static string Invoke(ForgeBridge.CreateProjectInput input) => input.StateOrProvince;
    }

    /// <summary>Postal code of a new project.</summary>
    internal sealed class CreateProjectInputPostalCodeReader
    {
        internal static string Invoke(ForgeBridge.CreateProjectInput input) => input.PostalCode;
    }

    /// <summary>Country of a new project.</summary>
    internal sealed class ProjectCountryReader
    {
        internal static string Invoke(ForgeBridge.CreateProjectInput input) => input.Country;
    }

    /// <summary>Template of a new project.</summary>
    internal sealed class ProjectTemplateIdReader
    {
        internal static string Invoke(ForgeBridge.CreateProjectInput input) => input.TemplateId;
    }

    /// <summary>Property names of a node's attribute settings.</summary>
    internal sealed class AttributeConfigPropertyNamesSetter
    {
        internal static void Invoke(AttributeConfig config, List<string> names) => config.PropertyNames = names;
    }

    /// <summary>Attribute names of a folder's attribute settings.</summary>
    internal sealed class ConfigSection
    {
        internal static void Invoke(AttributeConfig config, List<string> names) => config.AttributeNames = names;
    }

    /// <summary>Platform of a project (cached per hub and project).</summary>
    internal sealed class PlatformResolver
    {
        internal static Talnelia.Bim360.Forge.ProjectPlatform Invoke(DocumentClient3 client, string hubId, string projectId) => client.GetProjectPlatformLookupCache(hubId, projectId);
        internal static Talnelia.Bim360.Forge.ProjectPlatform Resolve(DocumentClient3 client, string hubId, string projectId) => client.GetProjectPlatformLookupCache(hubId, projectId);
    }

    /// <summary>Id of a hub.</summary>
    internal sealed class ForgeItemIdReader
    {
        internal static string Invoke(ForgeItem item) => item.Id;
        internal static string Call(ForgeItem item) => item.Id;
    }

    /// <summary>Kind of a hub.</summary>
    internal sealed class ForgeItemHubTypeReader
    {
        internal static Talnelia.Bim360.Forge.ProjectType GetStatus(ForgeItem item) => item.HubType;
        internal static Talnelia.Bim360.Forge.ProjectType Invoke(ForgeItem item) => item.HubType;
    }

    /// <summary>Sets the id of a hub.</summary>
    internal sealed class RecordInitializer
    {
        internal static void Invoke(ForgeItem item, string id) => item.Id = id;
    }

    /// <summary>Projects of a hub.</summary>
    internal sealed class ForgeItemDetailsReader
    {
        internal static List<ForgeProject> Invoke(ForgeItem item) => item.Details;
        internal static List<ForgeProject> Call(ForgeItem item) => item.Details;
    }

    /// <summary>A new hub map.</summary>
    internal sealed class ForgeItemMapFactory
    {
        internal static Dictionary<string, ForgeItem> Create() => new Dictionary<string, ForgeItem>();
    }

    /// <summary>A new connection input.</summary>
    internal sealed class UpsertInputFactory
    {
        internal static ForgeBridge.UpsertConnectionInput Call() => new ForgeBridge.UpsertConnectionInput();
    }

    /// <summary>Folder the sub-item listing starts from.</summary>
    internal sealed class InputFolderIdReader
    {
        internal static string Get(ForgeBridge.GetSubItemsInput input) => input.ParentFolderId;
    }

    /// <summary>Whether the sub-item listing also returns files.</summary>
    internal sealed class InputFlagReader
    {
        internal static bool Get(ForgeBridge.GetSubItemsInput input) => input.IsPublishModel;
    }

    /// <summary>Folder whose ancestors are listed.</summary>
    internal sealed class GetSubItemsInputSelectedFolderIdReader
    {
        internal static string Get(ForgeBridge.GetSubItemsInput input) => input.SelectedFolderId;
    }

    /// <summary>No items.</summary>
    internal sealed class EmptyStorageItems
    {
        internal static IEnumerable<StorageItem> Create() => new StorageItem[0];
    }

    /// <summary>Items of a folder.</summary>
    internal sealed class FolderContentsReader
    {
        internal static List<StorageItem> Get(ForgeFolder2 folder) => folder.Items;
    }

    /// <summary>Id of a sheet collection.</summary>
    internal sealed class AuditedRecordIdReader
    {
        internal static System.Guid GetId(AuditedRecord record) => record.Id;
    }

    /// <summary>Name of a sheet collection.</summary>
    internal sealed class AuditedRecordNameReader
    {
        internal static string GetName(AuditedRecord record) => record.Name;
    }

    /// <summary>Value under a key.</summary>
    internal sealed class DictionaryValueReader
    {
        internal static object Get(Dictionary<string, object> values, string key) => values[key];
    }

    /// <summary>Name of a field definition.</summary>
    internal sealed class FieldTextReader
    {
        internal static string Get(FieldDefinition2 field) => field.Name;
    }

    /// <summary>Text of a response option.</summary>
    internal sealed class AttributeOptionReader
    {
        internal static string Get(AttributeOption option) => option.Value;
    }

    /// <summary>Id of a version set.</summary>
    internal sealed class BadgeIdReader
    {
        internal static string Get(IssuedBadge badge) => badge?.Id;
    }

    /// <summary>Clears a nullable id.</summary>
    internal sealed class NullableGuidResetter
    {
        internal static void Clear(ref System.Guid? value) => value = null;
    }

    /// <summary>Collection of a version set.</summary>
    internal sealed class IssuedBadgeCollectionReader
    {
        internal static BadgeCollection Get(IssuedBadge badge) => badge.Collection;
        internal static BadgeCollection Invoke(IssuedBadge badge) => badge.Collection;
    }

    /// <summary>Items of a folder.</summary>
    internal sealed class FolderItemReader
    {
        internal static List<StorageItem> Invoke(ForgeFolder2 folder) => folder.Items;
        internal static List<FolderRecord> Invoke(FolderItem4 reply) => reply.Items;
    }

    /// <summary>Entries of a lookup-list reply.</summary>
    internal sealed class FileItemReader
    {
        internal static List<ProjectRecord> Invoke(FileItem2 reply) => reply.Items;
    }

    /// <summary>A new lookup list.</summary>
    internal sealed class FolderRecordListFactory
    {
        internal static List<FolderRecord> Invoke() => new List<FolderRecord>();
    }

    /// <summary>Name of a lookup entry.</summary>
    internal sealed class FolderRecordNameReader
    {
        internal static string Invoke(FolderRecord record) => record.Name;
    }

    /// <summary>Type of a lookup entry.</summary>
    internal sealed class FolderRecordTypeReader
    {
        internal static string Invoke(FolderRecord record) => record.Type;
    }

    /// <summary>Type of a related entity.</summary>
    internal sealed class EntityTypeReader
    {
        internal static string Invoke(EntityRef entity) => entity.Type;
    }

    /// <summary>Entities of a relationship.</summary>
    internal sealed class RelationshipEntitiesReader
    {
        internal static List<EntityRef> Invoke(Relationship record) => record.Entities;
    }

    /// <summary>Sets the RFI title of an attachment.</summary>
    internal sealed class ItemFieldSetter
    {
        internal static void Invoke(CachedItem item, string title) => item.RfiTitle = title;
    }

    /// <summary>Id of an attribute definition.</summary>
    internal sealed class ItemAttributeIdReader
    {
        internal static string Invoke(ItemAttribute attribute) => attribute.Id;
    }

    /// <summary>Label of an attribute definition.</summary>
    internal sealed class ItemTextReader
    {
        internal static string Invoke(ItemAttribute attribute) => attribute.DisplayName;
    }

    /// <summary>Sets the label of an attribute definition.</summary>
    internal sealed class ItemTextWriter
    {
        internal static void Invoke(ItemAttribute attribute, string text) => attribute.DisplayName = text;
    }

    /// <summary>Value of an attribute definition.</summary>
    internal sealed class ItemValueReader
    {
        internal static string Get(ItemAttribute attribute) => attribute.Value;
    }

    /// <summary>Name of an attribute definition.</summary>
    internal sealed class NameTextReader
    {
        internal static string Invoke(ItemAttribute attribute) => attribute.Name;
    }

    /// <summary>URN of an item found at a path.</summary>
    internal sealed class UrnReferenceUrnReader
    {
        internal static string Get(UrnReference reference) => reference?.Urn;
        internal static string Apply(UrnReference reference) => reference?.Urn;
    }

    /// <summary>Sets the address of a link.</summary>
    internal sealed class ResourceLinkUrlSetter
    {
        internal static void Invoke(ResourceLink link, string url) => link.Url = url;
    }

    /// <summary>A new submittal item list.</summary>
    internal sealed class SubmittalItemListFactory
    {
        internal static List<SubmittalItem> Invoke() => new List<SubmittalItem>();
        internal static List<SubmittalItem> Call() => Invoke();
    }

    /// <summary>A new entry array.</summary>
    internal sealed class FiveStringTupleArrayFactory
    {
        internal static FieldTuple<string, string, string, string, string>[] NewArray(int length) => new FieldTuple<string, string, string, string, string>[length];
    }

    /// <summary>Logger of a session's logger.</summary>
    internal sealed class LogAccessor
    {
        internal static WelvaVia.Logging.Logger Execute(WelvaVia.Logging.Logger logger) => logger;
    }

    /// <summary>Session of a Forge client.</summary>
    internal sealed class ForgeClientSessionReader
    {
        internal static ForgeSession Invoke(ForgeClientBase client) => client.ForgeConnectionData;
        internal static ForgeSession Invoke(object client) => ((ForgeClientBase)client).ForgeConnectionData;
        internal static ForgeSession Call(ForgeClientBase client) => client.ForgeConnectionData;
    }

    /// <summary>Options of a field's metadata.</summary>
    internal sealed class SequenceWrapper
    {
        internal static OptionList Invoke(FieldMetadata metadata) => metadata.List;
    }

    /// <summary>Options of an option list.</summary>
    internal sealed class SequenceSource
    {
        internal static List<FieldOption> Invoke(OptionList list) => list.Options;
    }
}

namespace App
{
    /// <summary>URN of the sheet folder.</summary>
    internal sealed class Folder3FolderUrnReader
    {
        internal static string Get(Folder3 folder) => folder.FolderUrn;
    }

    /// <summary>URN of the project root, used when the sheet folder has none.</summary>
    internal sealed class FolderFallbackReader
    {
        internal static string Get(Folder3 folder) => folder.RootUrn;
    }

    /// <summary>Parent of a folder; path of the sheet folder; container id of a project.</summary>
    internal sealed partial class FolderPathReader
    {
        internal static string Get(ForgeFolder2 folder) => folder.ParentId;
        internal static string Apply(Folder3 folder) => folder.FolderPath;
        internal static string Call(ForgeProject project) => project.ContainerId;
    }

    /// <summary>Sets the file name of an RFI.</summary>
    internal sealed class JournalWriter2
    {
        internal static void Invoke(Issue5 issue, string name) => issue.RFIFileName = name;
    }

    /// <summary>Identifier of a submittal.</summary>
    internal sealed class Submittal2CustomIdentifierReader
    {
        internal static string Invoke(Submittal2 submittal) => submittal.CustomIdentifier;
    }

    /// <summary>Stored (encoded) password of document service settings.</summary>
    internal sealed class SeldedexConnectionSettingsPasswordReader
    {
        internal static string Invoke(Talnelia._360Sync.Platform.SeldedexConnectionSettings settings) => settings.Password;
    }


    /// <summary>Sets the assignee type of an issue (read right after the assignee).</summary>
    internal sealed class AssignedToTypeSetter
    {
        internal static void Apply(Issue2 issue, string value) => issue.AssignedToType = value;
    }

    /// <summary>Assignee of an issue.</summary>
    internal sealed class Issue2AssignedToReader
    {
        internal static string Invoke(Issue2 issue) => issue.AssignedTo;
        internal static string Get(Issue2 issue) => issue.AssignedTo;
    }

    /// <summary>Answer of an issue.</summary>
    internal sealed class Issue2AnswerReader
    {
        internal static string Invoke(Issue2 issue) => issue.Answer;
    }

    /// <summary>Priority of an issue.</summary>
    internal sealed class Issue2PriorityReader
    {
        internal static string Invoke(Issue2 issue) => issue.Priority;
    }

    /// <summary>Handle of the BIM 360 (Forge) connection type.</summary>
    internal sealed class OpaqueTypeHandleF
    {
        internal static RuntimeTypeHandle GetTypeHandle() => typeof(DocumentClient3).TypeHandle;
    }

    /// <summary>Email to user id map of an import (the users the assignees start from).</summary>
    internal sealed class ProjectUsersOrEmptyReader
    {
        internal static System.Collections.Generic.Dictionary<string, string> Call(ForgeImportData data) => data.ProjectUsers ?? new System.Collections.Generic.Dictionary<string, string>();
        internal static System.Collections.Generic.Dictionary<string, string> Invoke(ForgeImportData data) => Call(data);
    }

    /// <summary>Issues an import sends.</summary>
    internal sealed class FormattedIssuesReader
    {
        internal static System.Collections.Generic.List<Issue2> Call(ForgeImportData data) => data.FormattedForgeIssues;
    }

    /// <summary>Number of issues in a list (none when there is no list).</summary>
    internal sealed class Issue2ListCounter
    {
        internal static int Call(System.Collections.Generic.List<Issue2> issues) => issues?.Count ?? 0;
    }

    /// <summary>Sets the name of a stored file.</summary>
    internal sealed class ValueSetter
    {
        internal static void Call(StoredFile2 file, string name) => file.Name = name;
    }
}

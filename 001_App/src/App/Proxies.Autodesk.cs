using System;
using System.Net;
using Talnelia.Bim360.Glue.Dto.Response.V1;
using Talnelia.Bim360.Glue.Enumerations;

namespace App
{
    /// <summary>Status code of a Glue reply.</summary>
    internal sealed class InstanceHolder913
    {
        internal static HttpStatusCode Call(ApiResponse2 response) => response.StatusCode;
    }

    /// <summary>Body text of a Glue reply.</summary>
    internal sealed class WatermarkStamp
    {
        internal static string Call(ApiResponse2 response) => response.Content;
    }

    /// <summary>Login reply held after a logout (none).</summary>
    internal sealed class LoginResponseHolder
    {
        internal static LoginResponseDto_V1 Value => null;
    }

    /// <summary>Sets the message of a Glue reply.</summary>
    internal sealed class SyncFlag54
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
    internal sealed class SlotHolder042
    {
        internal static void Set(JsonDocument document, System.Collections.Generic.List<ForgeFolder2> folders) => document.Items = folders;
    }

    /// <summary>Id of a folder.</summary>
    internal sealed class FjordHaven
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
    internal sealed class InstanceHolder12913
    {
        internal static void Set(ForgeFolder2 folder, System.Collections.Generic.List<StorageItem> items) => folder.Items = items;
    }

    /// <summary>Replaces the subfolders of a folder.</summary>
    internal sealed class SingletonHolder0324
    {
        internal static void Set(ForgeFolder2 folder, System.Collections.Generic.List<ForgeFolder2> folders) => folder.ProjectHierarchy = folders;
    }

    /// <summary>A new, empty folder list.</summary>
    internal sealed class Probe132
    {
        internal static System.Collections.Generic.List<ForgeFolder2> Create() => new System.Collections.Generic.List<ForgeFolder2>();
    }

    /// <summary>Subfolders of a folder.</summary>
    internal sealed class Sentinel019
    {
        internal static System.Collections.Generic.List<ForgeFolder2> Get(ForgeFolder2 folder) => folder.ProjectHierarchy;
        internal static System.Collections.Generic.List<ForgeFolder2> Invoke(ForgeFolder2 folder) => folder.ProjectHierarchy;
        internal static System.Collections.Generic.List<ForgeFolder2> Call(ForgeFolder2 folder) => folder.ProjectHierarchy;
        internal static System.Collections.Generic.List<ForgeFolder2> Access(ForgeFolder2 folder) => folder.ProjectHierarchy;
    }

    /// <summary>Name of a folder.</summary>
    internal sealed class SlotHolder135
    {
        internal static string Get(ForgeFolder2 folder) => folder.Name;
    }

    /// <summary>Id of a created folder.</summary>
    internal sealed class FolderIdReader
    {
        internal static string Get(ForgeFolder folder) => folder.Id;
    }

    /// <summary>Id of a created folder.</summary>
    internal sealed class FolderValueReader
    {
        internal static string Call(ForgeFolder folder) => folder.Id;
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
    internal sealed class SharedHolder1182
    {
        internal static string Wrap(CursorInfo links) => links.Next;
    }
}

namespace App
{
    /// <summary>Type id of a submittal item.</summary>
    internal sealed partial class SingletonHolder13310
    {
        internal static string Read(Submittal2 submittal) => submittal.TypeId;
        internal static string Invoke(Submittal2 submittal) => submittal.TypeId;
        internal static string Resolve(Submittal2 submittal) => submittal.TypeId;
    }

    /// <summary>Spec id of a submittal item.</summary>
    internal sealed partial class SingletonHolder027
    {
        internal static string Read(Submittal2 submittal) => submittal.SpecId;
        internal static string Invoke(Submittal2 submittal) => submittal.SpecId;
    }

    /// <summary>Subsection of a submittal item.</summary>
    internal sealed partial class InstanceHolder09610
    {
        internal static string Read(Submittal2 submittal) => submittal.Subsection;
        internal static string Invoke(Submittal2 submittal) => submittal.Subsection;
    }

    /// <summary>Description of a submittal item.</summary>
    internal sealed partial class SharedHolder51
    {
        internal static string Read(Submittal2 submittal) => submittal.Description;
        internal static string Invoke(Submittal2 submittal) => submittal.Description;
    }

    /// <summary>Priority of a submittal item.</summary>
    internal sealed class ItemFieldReader
    {
        internal static string Read(Submittal2 submittal) => submittal.Priority;
    }

    /// <summary>Manager of a submittal item.</summary>
    internal sealed class ItemLinkReader
    {
        internal static string Read(Submittal2 submittal) => submittal.Manager;
    }

    /// <summary>Subcontractor of a submittal item.</summary>
    internal sealed class SingletonHolder13512
    {
        internal static string Read(Submittal2 submittal) => submittal.Subcontractor;
    }

    /// <summary>Package id of a submittal item.</summary>
    internal sealed class SingletonHolder1337
    {
        internal static string Read(Submittal2 submittal) => submittal.PackageId;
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
        internal static SyncCursor Get(PageRelationships page) => page.Page;
    }

    /// <summary>Manager of an RFI.</summary>
    internal sealed class InstanceHolder1417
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
    internal sealed class ValueHolder41
    {
        internal static System.Collections.Generic.List<ShareRecord> Create() => new System.Collections.Generic.List<ShareRecord>();
    }

    /// <summary>A new array of resource batches.</summary>
    internal sealed class NestedTupleArrayFactory
    {
        internal static EntityHolder<ResourceKey<string, string, string>[]>[] CreateArray(int length) => new EntityHolder<ResourceKey<string, string, string>[]>[length];
    }

    /// <summary>Contacts of a contact page.</summary>
    internal sealed class SlotHolder127
    {
        internal static System.Collections.Generic.List<Contact> Get(PagedResult<Contact> page) => page.Results;
    }

    /// <summary>Permissions of Field credentials.</summary>
    internal sealed class LocaleSettings
    {
        internal static Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope Invoke(ForgeCredentials credentials) => credentials.Permissions;
    }
}

namespace App
{
    /// <summary>Phone of a contact.</summary>
    internal sealed class ItemStreamOpener
    {
        internal static PhoneDetails Get(Contact contact) => contact.Phone;
    }
}

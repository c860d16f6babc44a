// Proxies whose argument or result types are still missing from the program (or whose member is
// not reachable yet); they compile once those types/members are in.
using Talnelia._360Sync.WindowsSync;
using Talnelia.Bim360.Forge.HelperClasses;
namespace App
{
    /// <summary>FileMetadata4 gateway of an item API client.</summary>
    internal sealed class GatewayHolder
    {
        internal static ItemGateway Call(ItemApiClient client) => client.ItemService;
    }

    /// <summary>Sets the server location of a Glue connection builder.</summary>
    internal sealed class GlueConnectionServerLocationSetter
    {
        internal static void Apply(GlueConnectionBuilder builder, Talnelia.Bim360.Glue.Enumerations.ApiServerLocation value) => builder.ServerLocation = value;
    }

    /// <summary>Sets the server location of a Glue upload builder.</summary>
    internal sealed class GlueUploadServerLocationSetter
    {
        internal static void Apply(GlueUploadBuilder builder, Talnelia.Bim360.Glue.Enumerations.ApiServerLocation value) => builder.ServerLocation = value;
    }

    /// <summary>Sets the folder type of an RFI folder.</summary>
    internal sealed class FolderTypeSetter
    {
        internal static void Invoke(ConflictPolicy folder, RFIFolderType type) => folder.FolderType = type;
    }

    /// <summary>Sets the token type of an auth session (its field is private).</summary>
    internal sealed class SessionTokenTypeSetter
    {
        internal static void Invoke(AuthSession session, string value) => session.tokenType = value;
    }

    /// <summary>Entities linked by a relationship.</summary>
    internal sealed class GroupExpander
    {
        internal static System.Collections.Generic.IEnumerable<EntityRef> Invoke(Relationship relationship) => relationship.Entities;
    }

    /// <summary>Whether an attachment handler is initialised (its field is private).</summary>
    internal sealed class InitializedProbe
    {
        internal static bool Invoke(AttachmentHandlerBase handler) => handler.mergeAttachments;
    }

    /// <summary>Id of an id/value pair, or the hub id of an attachment handler (its field is private).</summary>
    internal sealed class IdAccessor
    {
        internal static string Invoke(IdValuePair2 pair) => pair.Id;

        internal static string Invoke(AttachmentHandlerBase handler) => handler.hubId;
    }

    /// <summary>Result items of a file list response, or the items of a folder (empty when none).</summary>
    internal sealed class ItemListReader
    {
        internal static System.Collections.Generic.List<ItemAttribute> Get(FileListResponse response) => response.Results;
        internal static System.Collections.Generic.List<StorageItem> Invoke(ForgeFolder2 folder) => folder?.Items ?? new System.Collections.Generic.List<StorageItem>();
    }

    /// <summary>New empty list of segment item references.</summary>
    internal sealed class ItemListFactory
    {
        internal static System.Collections.Generic.List<SegmentItemRef> Call() => new System.Collections.Generic.List<SegmentItemRef>();
    }

    /// <summary>Sets the item gateway of an item API client (its property is private).</summary>
    internal sealed class ItemServiceSetter
    {
        internal static void Call(ItemApiClient client, ItemGateway gateway) => client.ItemService = gateway;
    }

    /// <summary>Permissions of Forge credentials.</summary>
    internal sealed class ObjectHelper
    {
        internal static Talnelia.Bim360.Forge.Dto.Credentials.PermissionScope Invoke(ForgeCredentials2 credentials) => credentials.Permissions;
    }

    /// <summary>The value as an RFI, or null when it is none.</summary>
    internal sealed class OpaqueTryCastE
    {
        internal static Rfi TryCast(object value) => value as Rfi;
    }

    /// <summary>Hard cast to a folder entry.</summary>
    internal sealed class OpaqueCastF
    {
        internal static FolderEntry Cast(object value) => (FolderEntry)value;
    }

    /// <summary>File information of a path (long-path aware file system).</summary>
    internal sealed class LongPathFileInfoFactory
    {
        internal static Alphaleonis.Win32.Filesystem.FileInfo GetInfo(string path) => new Alphaleonis.Win32.Filesystem.FileInfo(path);

        internal static Alphaleonis.Win32.Filesystem.FileInfo Call(string path) => GetInfo(path);
    }

    /// <summary>Shared pending change slot (null until set).</summary>
    internal sealed class PendingChangeDefault
    {
        internal static Issue5 Value;
    }

    /// <summary>Procore budget row of a budget sync entry (that nested class is private to FileSync).</summary>
    internal sealed class PayloadReader
    {
        internal static BudgetLineItem Invoke(FileSync.BudgetSyncEntry entry) => entry.ProcoreBudgetRow;
    }
}

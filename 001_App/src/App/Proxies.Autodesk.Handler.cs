using Talnelia.Bim360.Forge.HelperClasses;

namespace App
{
    /// <summary>
    /// Accessors of a BIM 360 sync node, nested so they reach its private state.
    /// </summary>
    internal abstract partial class AttachmentHandlerBase
    {
        /// <summary>BIM 360 client of a sync node.</summary>
        internal sealed class IssueQueryBuilder
        {
            internal static DocumentClient3 Invoke(AttachmentHandlerBase handler) => handler.Connection;
            internal static DocumentClient3 Call(AttachmentHandlerBase handler) => handler.Connection;
            internal static DocumentClient3 Resolve(AttachmentHandlerBase handler) => handler.Connection;
            internal static DocumentClient3 GetStore(AttachmentHandlerBase handler) => handler.Connection;
            internal static DocumentClient3 GetBuilder(AttachmentHandlerBase handler) => handler.Connection;
        }

        /// <summary>What a sync node works on (documents, RFIs, submittals, photos, sheets).</summary>
        internal sealed class HandlerConnectionTypeReader
        {
            internal static ForgeConnectionType Invoke(AttachmentHandlerBase handler) => handler.ConnectionType;
            internal static ForgeConnectionType Call(AttachmentHandlerBase handler) => handler.ConnectionType;
            internal static ForgeConnectionType Get(AttachmentHandlerBase handler) => handler.ConnectionType;
            internal static ForgeConnectionType Resolve(AttachmentHandlerBase handler) => handler.ConnectionType;
        }

        /// <summary>Document folder a sync node works in.</summary>
        internal sealed class CurrentForgeFolderReader
        {
            internal static ForgeFolder2 Invoke(AttachmentHandlerBase handler) => handler.CurrentForgeFolder;
            internal static ForgeFolder2 Call(AttachmentHandlerBase handler) => handler.CurrentForgeFolder;
            internal static ForgeFolder2 Get(AttachmentHandlerBase handler) => handler.CurrentForgeFolder;
        }

        /// <summary>RFI folder a sync node works in.</summary>
        internal sealed class CurrentForgeRfiFolderReader
        {
            internal static ConflictPolicy Invoke(AttachmentHandlerBase handler) => handler.CurrentForgeRFIFolder;
        }

        /// <summary>Submittal folder a sync node works in.</summary>
        internal sealed class CurrentForgeSubmittalFolderReader
        {
            internal static ProjectFolder Invoke(AttachmentHandlerBase handler) => handler.CurrentForgeSubmittalFolder;
        }

        /// <summary>Sheets (version set) folder a sync node works in.</summary>
        internal sealed class CurrentForgeSheetsReader
        {
            internal static Folder3 Invoke(AttachmentHandlerBase handler) => handler.CurrentForgeSheets;
            internal static Folder3 Get(AttachmentHandlerBase handler) => handler.CurrentForgeSheets;
        }

        /// <summary>Photo gallery a sync node works in.</summary>
        internal sealed class PageCacheHolder
        {
            internal static FolderNode2 Invoke(AttachmentHandlerBase handler) => handler.CurrentForgePhotoGallery;
        }

        /// <summary>Submittal types read for a sync node.</summary>
        internal sealed class MarigoldSlot
        {
            internal static System.Collections.Generic.List<SubmittalType> Invoke(AttachmentHandlerBase handler) => handler.SubmittalTypesCache;
            internal static System.Collections.Generic.List<SubmittalType> Call(AttachmentHandlerBase handler) => handler.SubmittalTypesCache;
        }
    
        /// <summary>Whether RFIs are loaded with their attachments.</summary>
        internal sealed class LoadOptionHolder
        {
            internal static bool Invoke(AttachmentHandlerBase handler) => handler.MergeAttachments;
        }
    
        /// <summary>Sets the submittals a sync node tracks.</summary>
        internal sealed class FileListSetter
        {
            internal static void Invoke(AttachmentHandlerBase handler, System.Collections.Generic.List<Submittal2> items) => handler.deviceFiles = items;
        }

        /// <summary>Spec sections read for a sync node.</summary>
        internal sealed class SubmittalSpecsCacheReader
        {
            internal static System.Collections.Generic.List<EntryState> Invoke(AttachmentHandlerBase handler) => handler.SubmittalSpecsCache;
        }

        /// <summary>Sets the spec sections read for a sync node.</summary>
        internal sealed class DirectoryListSetter
        {
            internal static void Invoke(AttachmentHandlerBase handler, System.Collections.Generic.List<EntryState> items) => handler.SubmittalSpecsCache = items;
        }

        /// <summary>Sets the submittal types read for a sync node.</summary>
        internal sealed class SubdirectoryListSetter
        {
            internal static void Invoke(AttachmentHandlerBase handler, System.Collections.Generic.List<SubmittalType> items) => handler.SubmittalTypesCache = items;
        }

        /// <summary>Sets the submittal response options read for a sync node.</summary>
        internal sealed class FileRuleListSetter
        {
            internal static void Invoke(AttachmentHandlerBase handler, System.Collections.Generic.List<AttributeOption> items) => handler.SubmittalResponsesCache = items;
        }

        /// <summary>Submittal statuses a sync node filters on.</summary>
        internal sealed class SubmittalFilterStatusesReader
        {
            internal static System.Collections.Generic.List<string> Invoke(AttachmentHandlerBase handler) => handler.SubmittalFilterStatuses;
        }

        /// <summary>Submittal responses a sync node leaves out.</summary>
        internal sealed class SyncNamesReader
        {
            internal static System.Collections.Generic.List<string> Invoke(AttachmentHandlerBase handler) => handler.SubmittalFilterResponses;
        }

        /// <summary>Whether folders are built with their attachments.</summary>
        internal sealed class LichenHolder
        {
            internal static bool Invoke(AttachmentHandlerBase handler) => handler.MergeAttachments;
        }

        /// <summary>Whether folders are built without their PDF reports (flat).</summary>
        internal sealed class ParentFolderReader
        {
            internal static bool Invoke(AttachmentHandlerBase handler) => handler.SkipPdfGeneration;
        }
    
        /// <summary>Whether RFI and submittal file names are written in their export form.</summary>
        internal sealed class DirSyncFlag
        {
            internal static bool Invoke(AttachmentHandlerBase handler) => handler.ExportAsJson;
        }

        /// <summary>Name of a sync node, logged with a failed entry.</summary>
        internal sealed class FernHolder
        {
            internal static string Invoke(AttachmentHandlerBase handler) => handler.DisplayName;
        }
    
        /// <summary>Metadata settings of a sync node.</summary>
        internal sealed class UploadCacheSentinel
        {
            internal static AttributeConfig Invoke(AttachmentHandlerBase handler) => handler.Attributes;
        }

        /// <summary>Photo gallery of a sync node (its albums are listed).</summary>
        internal sealed class ValuesAccessor
        {
            internal static FolderNode2 Invoke(AttachmentHandlerBase handler) => handler.CurrentForgePhotoGallery;
        }

        /// <summary>Sets the hub a sync node works in.</summary>
        internal sealed class HubIdSetter
        {
            internal static void Invoke(AttachmentHandlerBase handler, string hubId) => handler.HubId = hubId;
        }

        /// <summary>Local file a sync node downloaded (removed on clean-up), or a folder's name.</summary>
        internal sealed class PathAccessor
        {
            internal static string Invoke(AttachmentHandlerBase handler) => handler.DownloadFile_ToCleanup;
            internal static string Invoke(ConflictPolicy folder) => folder.Name;
        }

        /// <summary>Sets the local file a sync node downloaded.</summary>
        internal sealed class PathSetter
        {
            internal static void Invoke(AttachmentHandlerBase handler, string path) => handler.DownloadFile_ToCleanup = path;
        }
    
        /// <summary>Id of the user a sync node's submittal permissions are read for.</summary>
        internal sealed class OwnerProfileReader
        {
            internal static string Call(AttachmentHandlerBase handler) => handler.ForgeCurrentUserSubmittalInfo?.Id;
        }

        /// <summary>Submittal permissions of the user a sync node works for.</summary>
        internal sealed class WorkflowSource
        {
            internal static AccessProfile Call(AttachmentHandlerBase handler) => handler.ForgeCurrentUserSubmittalInfo;
        }
    
        /// <summary>Sets whether a sync node updates items even when their metadata did not change.</summary>
        internal sealed class ResultSet
        {
            internal static void Resolve(AttachmentHandlerBase handler, bool force) => handler.ForceUpdate = force;
        }
    
        /// <summary>Separator text a sync node builds file names with (compared as a marker).</summary>
        internal sealed class ModeAccessor
        {
            internal static string Call(AttachmentHandlerBase handler) => handler.FileNameSeparator ?? string.Empty;
        }
    
        /// <summary>Version sets a sync node made this run, by folder key.</summary>
        internal sealed class RunUpdateVersionSetIdsReader
        {
            internal static System.Collections.Generic.Dictionary<string, string> Invoke(AttachmentHandlerBase handler) => handler.RunUpdateVersionSetIds;
        }

        /// <summary>Sheets listed per version set folder (a cache of the node).</summary>
        internal sealed class EntryCacheAccessor
        {
            internal static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Document2>> Invoke(AttachmentHandlerBase handler) => handler.SheetsByVersionSetCache;
        }
    }
}

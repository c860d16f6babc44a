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
        }

        /// <summary>What a sync node works on (documents, RFIs, submittals, photos, sheets).</summary>
        internal sealed class SharedHolder029
        {
            internal static ForgeConnectionType Invoke(AttachmentHandlerBase handler) => handler.ConnectionType;
            internal static ForgeConnectionType Call(AttachmentHandlerBase handler) => handler.ConnectionType;
            internal static ForgeConnectionType Get(AttachmentHandlerBase handler) => handler.ConnectionType;
            internal static ForgeConnectionType Resolve(AttachmentHandlerBase handler) => handler.ConnectionType;
        }

        /// <summary>Document folder a sync node works in.</summary>
        internal sealed class SingletonHolder069
        {
            internal static ForgeFolder2 Invoke(AttachmentHandlerBase handler) => handler.CurrentForgeFolder;
            internal static ForgeFolder2 Call(AttachmentHandlerBase handler) => handler.CurrentForgeFolder;
            internal static ForgeFolder2 Get(AttachmentHandlerBase handler) => handler.CurrentForgeFolder;
        }

        /// <summary>RFI folder a sync node works in.</summary>
        internal sealed class SingletonHolder1165
        {
            internal static ConflictPolicy Invoke(AttachmentHandlerBase handler) => handler.CurrentForgeRFIFolder;
        }

        /// <summary>Submittal folder a sync node works in.</summary>
        internal sealed class SingletonHolder13312
        {
            internal static ProjectFolder Invoke(AttachmentHandlerBase handler) => handler.CurrentForgeSubmittalFolder;
        }

        /// <summary>Sheets (version set) folder a sync node works in.</summary>
        internal sealed class SingletonHolder08210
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
    }
}

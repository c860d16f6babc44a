/*
 * Declares the shared state of an abstract integration source that subclasses complete: fields
 * holding project, folder, user, RFI, submittal, photo and sheet data, filter settings and cleanup
 * paths, plus constants for folder and label names. Three IIntegrationSource members are
 * implemented explicitly by forwarding to abstract properties, so each subclass gives its type,
 * display name and scope names once and the interface reads them through these. Connect stays
 * abstract, so each concrete subclass supplies its own way to use the connections and a config
 * file path.
 */
using Talnelia.Bim360.Forge.Dto.ApiObjects;
using WelvaVia.Logging;
using Talnelia._360Sync.Platform.Extension;
using static Talnelia._360Sync.Platform.Extension.IntegrationExtensions;
using static Talnelia._360Sync.WindowsSync.FileSync;
using System;
using System.Collections.Generic;

namespace App
{


    /// <summary>
    /// class to facilitate integration(s)
    /// </summary>


    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        private DocumentClient3 projectSettings;

        /// <summary>
        /// Internal rather than private like most fields here, so other types in the same assembly
        /// can read and set it.
        /// </summary>
        internal string hubId;

        private ForgeProject project;

        private ForgeFolder2 currentForgeFolder;

        private ConflictPolicy currentForgeRfiFolder;

        private ProjectFolder currentForgeSubmittalFolder;

        private FolderNode2 currentForgePhotoGallery;

        private Folder3 currentForgeSheets;

        private List<Talnelia.Bim360.Forge.Dto.ApiObjects.MediaTypes> mediaTypes;

        private bool isSource;

        private AttributeConfig attributes;

        private List<Issue5> rfiCache;

        private List<Submittal2> submittalCache;

        private List<SubmittalType> submittalTypesCache;

        private List<EntryState> submittalSpecsCache;

        private List<AttributeOption> submittalResponsesCache;

        private Dictionary<string, string> folderNames;

        /// <summary>
        /// Starts false, and is internal, so code elsewhere in the assembly can switch it on before
        /// the handler runs.
        /// </summary>
        internal Boolean mergeAttachments = false;

        private bool skipPdfGeneration;

        private bool exportAsJson;

        private string fileNameSeparator;

        private List<User2> projectUsers;

        private List<UserIdentity> submittalManagersCache;

        private List<FileMetadata4> photoCache;

        private List<Document2> sheetsCache;

        private List<IssuedBadge> versionSets;

        private Dictionary<string, List<Document2>> sheetsByVersionSetCache;

        private Dictionary<string, string> runUpdateVersionSetIds;

        private Dictionary<string, List<FieldValue>> sheetUploads;

        private RfiAccessInfo forgeCurrentUserRfiInfo;

        private AccessProfile forgeCurrentUserSubmittalInfo;

        private List<Issue5> pendingChanges;

        private List<Submittal2> deviceFiles;

        private Dictionary<string, string> fileNames2;

        private Dictionary<string, bool> fileFlags;

        private AuthToken currentUser;

        private Dictionary<string, string> rfiOfficialResponses;

        private bool forceUpdate;

        private IssueTemplate forgeCurrentProjectMetadata;

        private List<FileSyncInfo> fileSyncInfos;

        private List<string> rfiFilterStatuses;

        private List<string> rfiFilterAssignees;

        private bool rfiFilterResponsesOnly;

        /// <summary>
        /// Null until an updated-after date is set for RFIs.
        /// </summary>
        private DateTime? rfiFilterUpdatedAfter = null;

        /// <summary>
        /// Null until an updated-after date is set for submittals; apart from rfiFilterUpdatedAfter.
        /// </summary>
        private DateTime? submittalFilterUpdatedAfter = null;

        private List<string> submittalFilterStatuses;

        private List<string> submittalFilterResponses;

        private AttachmentHandlerBase.FileRecord versionSetConfig;

        private bool isConnected;

        /// <summary>
        /// Written with a leading slash, so it has the form of a rooted path rather than a bare
        /// folder name.
        /// </summary>
        const string ProjectFilesFolder = "/Project Files";
        const string LogFolderName = "360SyncFileLogFolder";

        const string RfiAttachmentsName = "X-360Sync RFI Attachments";
        const string NoSpecSectionLabel = "360 Sync - No Spec Section Provided";

        private const string DefaultFlag = "1";

        private bool isLoggingEnabled;

        /// <summary>
        /// takes care of log files creation, message
        /// </summary>
        private Logger logger;

        private string downloadFileToCleanup;

        private string[] additionalFilesToCleanup;

        /// <summary>
        /// Static, so one dictionary is shared by every instance and every subclass; readonly fixes
        /// only the reference, not its entries.
        /// </summary>
        private static readonly Dictionary<string, string> KeyLabels;

        private string[] ignoredNames;

        /// <summary>
        /// Each concrete subclass must supply this; the explicit interface member below returns it
        /// as ConnectionType2.
        /// </summary>
        public abstract Type IntegrationType { get; }

        public abstract Requirements Requirements { get; }

        public abstract string DisplayName { get; }
        public abstract string[] ScopeNames { get; }

        /// <summary>
        /// Reachable only through an IIntegrationSource reference, not through the class itself,
        /// and it always returns the subclass's IntegrationType.
        /// </summary>
        Type IIntegrationSource.ConnectionType2 => IntegrationType;

        string IIntegrationSource.IntegrationName => DisplayName;

        /// <summary>
        /// Maps the interface's RequiredFiles onto ScopeNames, so both names give the same array.
        /// </summary>
        string[] IIntegrationSource.RequiredFiles => ScopeNames;

        /// <summary>
        /// Protected and abstract, so only this class and its subclasses can call it, and every
        /// concrete subclass must implement it.
        /// </summary>
        protected abstract void Connect(IIntegrationConnection[] connections, string ConfigFilePath);
    }
}

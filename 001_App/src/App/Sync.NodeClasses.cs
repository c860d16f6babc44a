/*
 * Holds one part of an attachment handler base class: the current hub, project and folder nodes,
 * caches for RFIs, submittals, photos, sheets and version sets, and the RFI and submittal filter
 * settings. A few flags are not stored but computed on every read from ConstantTable entries or
 * resolved values. TryGetFileMetadata fills the shared folderNames dictionary from a snapshot
 * query and returns that same dictionary on later calls. GetUserProducts and SetFileMetadata pass
 * straight through to the same resolved query object. SyncFiles reads a sync configuration and
 * copies its character-replacement and metadata options onto this handler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Versioning;
using Talnelia.Bim360.Forge.HelperClasses;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// These protected properties can be read by derived handlers, but only this class can
        /// assign them, because the setters are private; each one just wraps its backing field.
        /// </summary>
        protected string HubId { get { return hubId; } private set { hubId = value; } }
        protected ForgeProject Project { get { return project; } private set { project = value; } }
        protected ForgeFolder2 CurrentForgeFolder { get { return currentForgeFolder; } private set { currentForgeFolder = value; } }
        protected ConflictPolicy CurrentForgeRFIFolder { get { return currentForgeRfiFolder; } private set { currentForgeRfiFolder = value; } }
        protected ProjectFolder CurrentForgeSubmittalFolder { get { return currentForgeSubmittalFolder; } private set { currentForgeSubmittalFolder = value; } }
        protected FolderNode2 CurrentForgePhotoGallery { get { return currentForgePhotoGallery; } private set { currentForgePhotoGallery = value; } }
        protected Folder3 CurrentForgeSheets { get { return currentForgeSheets; } private set { currentForgeSheets = value; } }
        protected System.Collections.Generic.List<Talnelia.Bim360.Forge.Dto.ApiObjects.MediaTypes> MediaTypes { get { return mediaTypes; } private set { mediaTypes = value; } }
        /// <summary>
        /// This is worked out on each read and reads no instance field: it is true whenever the
        /// ConstantTable entry is nonzero.
        /// </summary>
        public bool IsConnected { get { return ConstantTable.Get(13280) != 0; } }

        /// <summary>
        /// Unlike the protected properties above, any code in the assembly can set this, because it
        /// has an internal setter.
        /// </summary>
        internal bool IsSource { get { return isSource; } set { isSource = value; } }

        public override bool SkipsSubfolders 
        {
            get 
            {
                // Like IsConnected, this override is recomputed on every access from a table
                // entry, so nothing is cached between calls.
                var result = ConstantTable.Get(13284) != 0;
                return result;
            }
        }

        public override bool ScanEnabled
        {
            get 
            {
                // The resolved connection type is cast to its integer value and compared with a
                // table entry, so the result can change whenever the resolved type changes.
                return (int)HandlerConnectionTypeReader.Resolve(this) == ConstantTable.Get(13288);
            }
        }

        private AttributeConfig Attributes { get { return attributes; } set { attributes = value; } }
        /// <summary>
        /// This auto-property has a public setter, unlike the field-backed caches around it.
        /// </summary>
        public Talnelia.Bim360.Forge.HelperClasses.ForgeConnectionType ConnectionType { get; set; }
        private System.Collections.Generic.List<Issue5> RFICache { get { return rfiCache; } set { rfiCache = value; } }
        private System.Collections.Generic.List<Submittal2> SubmittalCache { get { return submittalCache; } set { submittalCache = value; } }
        private System.Collections.Generic.List<SubmittalType> SubmittalTypesCache { get { return submittalTypesCache; } set { submittalTypesCache = value; } }
        private System.Collections.Generic.List<EntryState> SubmittalSpecsCache { get { return submittalSpecsCache; } set { submittalSpecsCache = value; } }
        private System.Collections.Generic.List<AttributeOption> SubmittalResponsesCache { get { return submittalResponsesCache; } set { submittalResponsesCache = value; } }
        private bool MergeAttachments { get { return mergeAttachments; } set { mergeAttachments = value; } }
        private bool SkipPdfGeneration { get { return skipPdfGeneration; } set { skipPdfGeneration = value; } }
        private bool ExportAsJson { get { return exportAsJson; } set { exportAsJson = value; } }
        private string FileNameSeparator { get { return fileNameSeparator; } set { fileNameSeparator = value; } }
        private System.Collections.Generic.List<User2> ProjectUsers { get { return projectUsers; } set { projectUsers = value; } }
        private System.Collections.Generic.List<UserIdentity> SubmittalManagersCache { get { return submittalManagersCache; } set { submittalManagersCache = value; } }
        private System.Collections.Generic.List<FileMetadata4> PhotoCache { get { return photoCache; } set { photoCache = value; } }
        private System.Collections.Generic.List<App.Document2> SheetsCache { get { return sheetsCache; } set { sheetsCache = value; } }
        private System.Collections.Generic.List<IssuedBadge> VersionSets { get { return versionSets; } set { versionSets = value; } }
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<App.Document2>> SheetsByVersionSetCache { get { return sheetsByVersionSetCache; } set { sheetsByVersionSetCache = value; } }
        private System.Collections.Generic.Dictionary<string, string> RunUpdateVersionSetIds { get { return runUpdateVersionSetIds; } set { runUpdateVersionSetIds = value; } }
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<FieldValue>> SheetUploads { get { return sheetUploads; } set { sheetUploads = value; } }
        private RfiAccessInfo ForgeCurrentUserRFIInfo { get { return forgeCurrentUserRfiInfo; } set { forgeCurrentUserRfiInfo = value; } }
        private AccessProfile ForgeCurrentUserSubmittalInfo { get { return forgeCurrentUserSubmittalInfo; } set { forgeCurrentUserSubmittalInfo = value; } }
        private AuthToken CurrentUser { get { return currentUser; } set { currentUser = value; } }
        private System.Collections.Generic.Dictionary<string, string> RFIOfficialResponses { get { return rfiOfficialResponses; } set { rfiOfficialResponses = value; } }
        public bool ForceUpdate { get { return forceUpdate; } set { forceUpdate = value; } }
        private IssueTemplate ForgeCurrentProjectMetadata { get { return forgeCurrentProjectMetadata; } set { forgeCurrentProjectMetadata = value; } }
        /// <summary>
        /// The result is built into the shared folderNames dictionary and returned as that same
        /// dictionary. Callers therefore all see one instance, and entries added here stay for
        /// later calls.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> TryGetFileMetadata(string itemId)
        {
            // Once the dictionary holds more entries than the table threshold, it is returned
            // as-is and no new query is made.
            if (DictionaryEntryCounter.Invoke(folderNames) > ConstantTable.Get(13492))
            {
                return folderNames;
            }
            try
            {
                // The snapshot for itemId is fetched, and its list of configuration options is
                // walked with an explicit list enumerator.
                var records = IssueQueryBuilder.Resolve(this).GetSnapshot(itemId);
                System.Collections.Generic.List<ConfigOption>.Enumerator enumerator = EnumeratorProvider.Invoke(SubmittalSettingsStatusesReader.Invoke(records));
                try
                {
                    // Each option's key and value is added to folderNames through
                    // DictionaryEntryAdder.
                    while (ListEnumeratorStepper.Invoke(ref enumerator))
                    {
                        var option = ListEnumeratorCurrentReader.Invoke(ref enumerator);
                        DictionaryEntryAdder.Invoke(folderNames, ConfigOptionKeyReader.Invoke(option), OptionValueAccessor.Invoke(option));
                    }
                }
                finally
                {
                    // The enumerator is disposed in finally, so it is released even when adding an
                    // entry throws.
                    enumerator.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, in the query or part-way through the loop, is only logged as a
                // warning with the exception message. The method does not rethrow.
                WarningLogger.Invoke(AttachmentHandlerLogReader.Resolve(this), SingletonHolder0849.Resolve(StringTable.Get(71212), ExceptionMessageGetter.Invoke(ex)));
            }
            // After a failure this may be partly filled, holding the entries added before the
            // exception.
            return folderNames;
        }
        /// <summary>
        /// This does no caching or error handling of its own, so exceptions from the query object
        /// reach the caller.
        /// </summary>
        public UserProducts GetUserProducts(string itemId)
        {
            return IssueQueryBuilder.Resolve(this).GetFolderByPath(itemId);
        }
        /// <summary>
        /// The item, version and date are passed unchanged to the resolved query object's
        /// UpdateFolderPath.
        /// </summary>
        public void SetFileMetadata(string itemId, string versionId, string fileDate)
        {
            var store = IssueQueryBuilder.Resolve(this);
            store.UpdateFolderPath(itemId, versionId, fileDate);
        }

        private System.Collections.Generic.List<string> RfiFilterStatuses {get { return rfiFilterStatuses; } set { rfiFilterStatuses = value; } }
        private System.Collections.Generic.List<string> RfiFilterAssignees { get { return rfiFilterAssignees; } set { rfiFilterAssignees = value; } }
        private bool RfiFilterResponsesOnly { get { return rfiFilterResponsesOnly; } set { rfiFilterResponsesOnly = value; } }
        private System.Nullable<System.DateTime> RfiFilterUpdatedAfter { get { return rfiFilterUpdatedAfter; } set { rfiFilterUpdatedAfter = value; } }
        private System.Nullable<System.DateTime> SubmittalFilterUpdatedAfter { get { return submittalFilterUpdatedAfter; } set { submittalFilterUpdatedAfter = value; } }
        private System.Collections.Generic.List<string> SubmittalFilterStatuses { get { return submittalFilterStatuses; } set { submittalFilterStatuses = value; } }
        private System.Collections.Generic.List<string> SubmittalFilterResponses { get { return submittalFilterResponses; } set { submittalFilterResponses = value; } }
        internal AttachmentHandlerBase.FileRecord VersionSetConfig { get { return versionSetConfig; } set { versionSetConfig = value; } }
        internal bool HasVersionSetConfig
        {
            get {
                // A missing record falls back to DefaultPath.Value instead of throwing, so a null
                // VersionSetConfig is handled here.
                AttachmentHandlerBase.FileRecord record = VersionSetConfigAccessor.Resolve(this);
                string value;
                if (record == null)
                {
                    value = DefaultPath.Value;
                }
                else
                {
                    value = FileRecordIdReader.Resolve(record);
                }
                // The empty-or-null test is turned into 1 or 0 and compared with a table entry.
                // The property is true only when that number equals the entry.
                var result = (StringNullOrEmptyChecker.Resolve(value) ? 1 : 0) == ConstantTable.Get(13292);
                return result;
            }
        }
        /// <summary>
        /// This only reads configuration and sets handler state; the shown body does not transfer
        /// any files itself.
        /// </summary>
        public void SyncFiles(SyncContext context, Talnelia._360Sync.WindowsSync.FileSync.FolderInfo folder, Talnelia._360Sync.WindowsSync.FileSync.SyncOptions options, bool force)
        {
            // A null context falls back to NullConfigHolder.Value; if that also gives null, the
            // method returns at the next line.
            Talnelia._360Sync.WindowsSync.ConfigFileSync config = context != null ? SyncConfigurationReader.Resolve(context) : NullConfigHolder.Value;
            if (config == null) { return; }
            var checkNames = ConfigFileSyncReplaceUnsupportedCharsReader.Invoke(config);
            // When unsupported characters must be replaced, the set of characters to replace is
            // taken from the destination folder's InvalidNameCharacters.
            if (checkNames) {
                var folderSource = FolderInfoDestinationReader.Invoke(folder);
                PathNormalizerBaseCharsToReplaceSetter.Invoke(this, folderSource.InvalidNameCharacters);
            }
            var hasResult = ForceSyncIgnoreMetadataReader.Invoke(config);
            if (hasResult)
            {
                // This is reached only when the flag is true, so the value passed on here is
                // always true.
                ResultSet.Resolve(this, ForceSyncIgnoreMetadataReader.Invoke(config));
            }
        }
    }
}

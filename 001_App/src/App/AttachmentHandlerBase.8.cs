/*
 * Builds file entries from handler metadata and folds incoming entries into the handler's
 * pending-change state. CopyItemToFolder picks between a sheet-style and a folder-style metadata
 * build based on the handler's connection type, then copies name, id, source and metadata onto a
 * new FileEntry4. ProcessEntry records the sync info and gets or adds an index entry for the
 * resolved source path. A readable entry then has its change merged into the PendingChanges list,
 * and a writable one is turned into an attachment. Both methods also touch state shared across the
 * handler: fileSyncInfos, PendingChanges, pendingChanges and the responses dictionary.
 */
namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        public override FileEntry4 CopyItemToFolder(string folderPath, string itemName, Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo syncInfo, FileEntry4 entry, bool overwrite)
        {
            FileMetadata2 metadata;
            // The connection type is compared with a feature-flag value. When they are equal, the
            // metadata is built from the current sheets object and the incoming entry. Otherwise a
            // folder entry is built without that entry.
            if ((int)HandlerConnectionTypeReader.Get(this) == FeatureFlags.Get(14320))
            {
                metadata = BuildEntry(CurrentForgeSheetsReader.Get(this), folderPath, itemName, entry);
                FileEntry4 result = new FileEntry4();
                FileEntry4FileNameSetter.Invoke(result, ResponseItemReader.Invoke(metadata));
                FileEntry4VersionIdentifierSetter.Invoke(result, FileMetadata2IdReader.Invoke(metadata));
                FileEntry4SourceSetter.Invoke(result, metadata);
                result.Metadata = MetadataReader.Invoke(metadata);
                return result;
            }
            FileMetadata2 folderMetadata;
            // Unlike the sheet branch, this branch passes ValueHolder.Value in place of the entry
            // and also sets a source file id on the result.
            folderMetadata = BuildFolderEntry(
                CurrentForgeFolderReader.Get(this),
                folderPath,
                itemName,
                ValueHolder.Value);
            FileEntry4 folderResult = new FileEntry4();
            FileEntry4FileNameSetter.Invoke(folderResult, ResponseItemReader.Invoke(folderMetadata));
            FileEntry4VersionIdentifierSetter.Invoke(folderResult, FileMetadata2IdReader.Invoke(folderMetadata));
            FileEntry4 target = folderResult;
            ResourceLink link = MetadataItemLinkReader.Invoke(folderMetadata);
            string linkValue;
            // Metadata with no item link falls back to DefaultPath.Value, so the source file id is
            // set in every case.
            if (link == null)
            {
                linkValue = DefaultPath.Value;
            }
            else
            {
                linkValue = ResourceLinkIdReader.Get(link);
            }
            FileEntry4SourceFileIdSetter.Invoke(target, linkValue);
            FileEntry4SourceSetter.Invoke(folderResult, folderMetadata);
            folderResult.Metadata = MetadataReader.Invoke(folderMetadata);
            return folderResult;
        }

        public FileMetadata2 ProcessEntry(FileEntry4 entry, string path, Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo syncInfo)
        {
            // The sync info is added only when absent, so repeated calls with the same info leave
            // one copy in the list.
            if (!ListContains.Invoke(fileSyncInfos, syncInfo))
            {
                ListItemAppender.Invoke(fileSyncInfos, syncInfo);
            }
            string fileName = FileNameExtractor.Get(path);
            bool useEntry;
            // ResolveSourcePath reports through useEntry whether the entry itself should be passed
            // to the index lookup. When it is false, ValueHolder.Value is passed instead.
            string sourcePath = ResolveSourcePath(entry, fileName, out useEntry);
            Issue5 existing = (!useEntry) ? GetOrAddIndexEntry(sourcePath, syncInfo, ValueHolder.Value) : GetOrAddIndexEntry(sourcePath, syncInfo, entry);
            // This empty metadata is what gets returned when the entry is neither readable nor
            // writable.
            FileMetadata2 result = new FileMetadata2();
            try
            {
                // CanRead is checked first, so an entry that is both readable and writable always
                // takes the merge path.
                if (CanRead(entry))
                {
                    AttachmentHandlerBase.EntryProcessingState state = new AttachmentHandlerBase.EntryProcessingState();
                    bool isPending;
                    string message;
                    bool replace;
                    Issue5 change = ReadPendingChange(entry, existing, out isPending, out message, out replace);
                    // An existing index entry is merged with the change, honouring the replace
                    // flag. Without one, the change is merged with the base instead.
                    state.ExpectedType = ((existing != null) ? MergeSyncItem(existing, change, replace) : MergeWithBase(change));
                    if (message != null)
                    {
                        DictionaryEntryAdder.Invoke(
                            RfiOfficialResponsesReader.Get(this),
                            ServiceHolder077.Invoke(Issue5IdReader.Invoke(state.ExpectedType)),
                            message);
                    }
                    // Cached items default to an empty value from CachedItemListFactory when the merged
                    // change has none.
                    IssueItemsSetter.Invoke(
                        state.ExpectedType,
                        Issue5AttachmentsReader.Invoke(state.ExpectedType)
                        ?? CachedItemListFactory.Get());
                    // A new item is appended to PendingChanges. An existing one replaces the first
                    // list item that state.IsExactType matches.
                    if (existing == null)
                    {
                        ListAdder.Invoke(PendingChangesReader.Get(this), state.ExpectedType);
                    }
                    else
                    {
                        int index = PredicateIndexFinder.Invoke(PendingChangesReader.Get(this), new System.Predicate<Issue5>(state.IsExactType));
                        // Replacement happens only when the finder's index differs from this flag
                        // value. Otherwise the list is left unchanged.
                        if (index != FeatureFlags.Get(14324))
                        {
                            // The replaced item's attachments are carried onto the merged item,
                            // overwriting the default list set above.
                            System.Collections.Generic.List<CachedItem> cachedItems = Issue5AttachmentsReader.Invoke(IndexedItemSelector.Invoke(PendingChangesReader.Get(this), index));
                            IssueItemsSetter.Invoke(state.ExpectedType, cachedItems);
                            ListIndexItemReplacer.Invoke(PendingChangesReader.Get(this), index, state.ExpectedType);
                        }
                    }
                    result = BuildDateEntry(state.ExpectedType, FileEntry4FileNameReader.Invoke(entry));
                    // A pending change is also queued in the pendingChanges field, which is
                    // separate from the PendingChanges list.
                    if (isPending)
                    {
                        ListAdder.Invoke(pendingChanges, state.ExpectedType);
                    }
                }
                else if (CanWrite(entry))
                {
                    result = GetOrCreateAttachment(entry, existing, path);
                }
            }
            catch (System.Exception exception)
            {
                // The failure is logged with the exception message and then rethrown with its
                // original stack trace.
                ErrorReporter.Invoke(AttachmentHandlerLogReader.Get(this), StringTable2.Get(76264), ExceptionMessageGetter.Invoke(exception));
                throw;
            }
            return result;
        }
    }
}

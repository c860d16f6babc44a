/*
 * Implements ICloudFileSystem: the permission checks come from FeatureFlags values, and Disconnect
 * makes a closing pass over shared instance state. Disconnect first may update the sync entry of
 * each local file that matches a loaded document, giving it a name built from the document id and
 * a timestamp. It then takes each dirty id, syncs the stored record, copies remote attachment ids
 * onto the tracked files, and deletes that id's local files and folders. QueueDocumentLoad and
 * QueueGroupedLoad fill documents and items only while items is empty, and CreateItem wraps items
 * and the given project files in one folder node. Disconnect reads documents, localFiles,
 * dirtyIds, entriesById, entries and filesByIdAndName, and removes each finished id from the last
 * two.
 */
namespace App
{
    internal sealed partial class ArtifactResolver : ICloudFileSystem
    {
        /// <summary>
        /// The result depends only on whether the FeatureFlags value is non-zero; groupKey and
        /// fileName are not read.
        /// </summary>
        public bool CanAttachFile(long groupKey, string fileName)
        {
            return FeatureFlags.Get(18676) != 0;
        }

        /// <summary>
        /// As with CanAttachFile, the result comes from a FeatureFlags value alone; the arguments
        /// are not read.
        /// </summary>
        public bool CanDeleteFile(long targetId, string fileName)
        {
            return FeatureFlags.Get(18680) != 0;
        }

        public FileVersion2 GetItemRecord(long targetId)
        {
            throw NotImplementedExceptionFactory.Invoke();
        }

        public FolderItem GetItemDetails(long groupKey)
        {
            throw NotImplementedExceptionFactory.Invoke();
        }

        /// <summary>
        /// Runs two separate phases. The first is a rename pass over documents, run only when the
        /// configuration reader returns true. The second is a cleanup pass over dirtyIds, run only
        /// when the set's count is above a FeatureFlags threshold.
        /// </summary>
        public void Disconnect()
        {
            // Both values are reset before each use: emptyDate is the comparison value for the
            // date checks, and emptyDateValue is the second argument to TimestampConverter.
            System.DateTime emptyDate = default;
            System.Nullable<System.DateTime> emptyDateValue = default;
            if (ProcoreConfigMergeAttachmentsReader.Invoke(config))
            {
                System.Collections.Generic.List<Submittal>.Enumerator documentEnumerator = EnumeratorProvider.Invoke(documents);
                try
                {
                    while (ListEnumeratorStepper.Invoke(ref documentEnumerator))
                    {
                        Submittal submittal = ListEnumeratorCurrentReader.Invoke(ref documentEnumerator);
                        // Each document gets a fresh closure holding its key, so the
                        // FirstOrDefault predicate compares localFiles against this document's key
                        // alone.
                        ArtifactResolver.ItemLookupClosure lookup = new ArtifactResolver.ItemLookupClosure();
                        lookup.Key = SingletonHolder0849.Invoke(HttpHelpers.UrlEncode(SubmittalNumberReader.Invoke(submittal), FeatureFlags.Get(18756) != 0), StringTable2.Get(18714));
                        Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo localFile = System.Linq.Enumerable.FirstOrDefault(localFiles, lookup.Matches);
                        // Only a matched local file with a non-empty source file name gets a new
                        // name; other documents are skipped.
                        if (!StringNullOrEmptyChecker.Invoke(SourceFileNameReader.Invoke(ref localFile)))
                        {
                            string localPath = LocalPathReader.Invoke(ref localFile);
                            // The separator array's length, the index that is filled and the
                            // character placed there all come from FeatureFlags values; the kept
                            // segment sits at another FeatureFlags index.
                            char[] separators = CharArrayFactory.CreateArray(FeatureFlags.Get(18760));
                            separators[FeatureFlags.Get(18764)] = (char)FeatureFlags.Get(18768);
                            string segment = StringSplitter.Invoke(localPath, separators)[FeatureFlags.Get(18772)];
                            System.DateTime firstDate = SubmittalUpdatedAtReader.Invoke(submittal);
                            DateTimeResetter.ResetValue(ref emptyDate);
                            long stamp;
                            // DateInequality returning false means updated-at equals the reset
                            // date. The stamp then falls back to the document date, or to Clock
                            // when that date also equals it; otherwise updated-at is used.
                            // Example: an unset updated-at with a set document date stamps the
                            // document date.
                            if (!DateInequality.Invoke(firstDate, emptyDate))
                            {
                                System.DateTime secondDate = SubmittalDateReader.Invoke(submittal);
                                DateTimeResetter.ResetValue(ref emptyDate);
                                System.Nullable<System.DateTime> date = new System.Nullable<System.DateTime>(DateInequality.Invoke(secondDate, emptyDate) ? SubmittalDateReader.Invoke(submittal) : Clock.Invoke());
                                NullableDateTimeResetter.Clear(ref emptyDateValue);
                                stamp = TimestampConverter.Invoke(date, emptyDateValue);
                            }
                            else
                            {
                                System.Nullable<System.DateTime> date = new System.Nullable<System.DateTime>(SubmittalUpdatedAtReader.Invoke(submittal));
                                NullableDateTimeResetter.Clear(ref emptyDateValue);
                                stamp = TimestampConverter.Invoke(date, emptyDateValue);
                            }

                            // The new name is formatted from a string table entry with the
                            // document id and the stamp, and is applied under the path segment
                            // taken above.
                            string newName = InstanceHolder1332.Format(StringTable2.Get(42499), SubmittalIdAccessor.Invoke(submittal), stamp);
                            Talnelia._360Sync.WindowsSync.FileSync.UpdateEntry(segment, newName, localFile);
                        }
                    }
                }
                finally
                {
                    documentEnumerator.Dispose();
                }
            }

            System.Collections.Generic.List<long>.Enumerator idEnumerator;
            Submittal2 record = default;
            System.Collections.Generic.List<string> paths = default;
            System.Collections.Generic.Dictionary<string, Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo> files = default;
            // The cleanup pass walks a List copy of dirtyIds.
            if (HashSetCounter.Invoke(dirtyIds) > FeatureFlags.Get(18776))
            {
                idEnumerator = EnumeratorProvider.Invoke(System.Linq.Enumerable.ToList(dirtyIds));
                try
                {
                    while (ListEnumeratorStepper.Invoke(ref idEnumerator))
                    {
                        long id = ListEnumeratorCurrentReader.Invoke(ref idEnumerator);
                        // An id with no stored record, or a null one, is skipped entirely, so its
                        // file and path entries stay in place.
                        if (KeyLookup.Invoke(entriesById, id, ref record) && record != null)
                        {
                            // The deletion step further down runs only if paths is non-null after
                            // this lookup.
                            KeyLookup.Invoke(entries, id, ref paths);
                            // Attachment ids are copied only when TrySyncRecord succeeds and
                            // filesByIdAndName holds files for the id. Path deletion below runs
                            // whether or not the sync succeeded.
                            if (TrySyncRecord(client, ProcoreConfigProjectOrCompanyIdReader.Invoke(config), id, record, ProjectIdReader.Invoke(client.GetProject()), paths) && KeyLookup.Invoke(filesByIdAndName, id, ref files))
                            {
                                if (DictionaryEntryCounter.Invoke(files) > FeatureFlags.Get(18780))
                                {
                                    try
                                    {
                                        // If the remote record or its approver list is null, the
                                        // list becomes empty, and every tracked file is then
                                        // logged as unmatched.
                                        Submittal remote = client.Invoices.FetchRecord(ProcoreConfigProjectOrCompanyIdReader.Invoke(config), id);
                                        System.Collections.Generic.List<Attachment2> attachments;
                                        if (remote == null)
                                        {
                                            attachments = null;
                                        }
                                        else
                                        {
                                            System.Collections.Generic.List<Approver2> approvers = ApproversReader.Invoke(remote);
                                            if (approvers == null)
                                            {
                                                attachments = null;
                                            }
                                            else
                                            {
                                                // Flattens every approver's attachments into one
                                                // list. The selector delegate is built on first use,
                                                // stored in a static SelectorCache field, and reused
                                                // afterwards.
                                                attachments = System.Linq.Enumerable.ToList(System.Linq.Enumerable.SelectMany(approvers, ArtifactResolver.SelectorCache.ExpandSubItems ?? (ArtifactResolver.SelectorCache.ExpandSubItems = new System.Func<Approver2, System.Collections.Generic.IEnumerable<Attachment2>>(ArtifactResolver.SelectorCache.Instance.ListAllItems))));
                                            }
                                        }

                                        if (attachments == null)
                                        {
                                            attachments = AttachmentListFactory.Invoke();
                                        }

                                        System.Collections.Generic.Dictionary<string, Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo>.Enumerator fileEnumerator = DictionaryEnumeratorSource.Invoke(files);
                                        try
                                        {
                                            while (DictionaryEnumeratorMover.Call(ref fileEnumerator))
                                            {
                                                ArtifactResolver.FileMatchClosure match = new ArtifactResolver.FileMatchClosure();
                                                match.Entry = FileEntryReader.Invoke(ref fileEnumerator);
                                                // Each tracked file gets a new closure carrying its
                                                // dictionary entry into the predicate, which picks
                                                // the first matching attachment.
                                                Attachment2 attachment = System.Linq.Enumerable.FirstOrDefault(attachments, match.Matches);
                                                if (attachment != null)
                                                {
                                                    // A matched attachment whose id is not above the
                                                    // FeatureFlags threshold is handled like no match
                                                    // and falls through to the error log.
                                                    if (ProcoreAttachmentIdReader.Invoke(attachment) > FeatureFlags.Get(18784))
                                                    {
                                                        Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo fileInfo = KeyValuePairValueReader.Invoke(ref match.Entry);
                                                        long attachmentId = ProcoreAttachmentIdReader.Invoke(attachment);
                                                        Talnelia._360Sync.WindowsSync.FileSync.AssignId(fileInfo, ExpiryWrapper.Invoke(ref attachmentId));
                                                        continue;
                                                    }
                                                }

                                                OneValueErrorLogger.Invoke(logger, StringTable2.Get(99201), UploadBuffer.Invoke(ref match.Entry));
                                            }
                                        }
                                        finally
                                        {
                                            fileEnumerator.Dispose();
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        // Any failure while fetching or matching is logged as a
                                        // warning with the exception message, and processing goes
                                        // on to the removal below.
                                        ObjectWarningLogger.Invoke(logger, SingletonHolder0849.Invoke(StringTable2.Get(99377), ExceptionMessageGetter.Invoke(ex)));
                                    }

                                    // The id's file map is removed whether the attachment pass
                                    // finished or threw.
                                    ConnectionRemover.Invoke(filesByIdAndName, id);
                                }
                            }

                            // For each path, the file is deleted if it exists, then its parent
                            // directory if that exists. An exception on one path is swallowed so
                            // the remaining paths are still tried.
                            if (paths != null)
                            {
                                System.Collections.Generic.List<string>.Enumerator pathEnumerator = EnumeratorProvider.Invoke(paths);
                                try
                                {
                                    while (ListEnumeratorStepper.Invoke(ref pathEnumerator))
                                    {
                                        string path = ListEnumeratorCurrentReader.Invoke(ref pathEnumerator);
                                        try
                                        {
                                            if (FileChecker.Invoke(path))
                                            {
                                                FileDeleter.Invoke(path);
                                            }

                                            string directory = ParentPathReader.Invoke(path);
                                            if (!StringNullOrEmptyChecker.Invoke(directory))
                                            {
                                                if (DirectoryExistenceChecker.Invoke(directory))
                                                {
                                                    DirectoryDeleter.Invoke(directory);
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                finally
                                {
                                    pathEnumerator.Dispose();
                                }

                                // The id's path list is removed only after every path has been
                                // attempted, including those that threw.
                                IdPathListRemover.Invoke(entries, id);
                            }
                        }
                    }
                }
                finally
                {
                    idEnumerator.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds one root folder node. Its id is itemId, one string table entry serves as both
        /// name and path, the parent id is reset, and updated-at is Clock plus a FeatureFlags
        /// number of days; the remaining flags come from FeatureFlags. Children come from the items
        /// field and files from projectFiles, each an empty array when its source is empty, and
        /// HasChildren mirrors whether items has entries. Both lists must be non-null, because
        /// Enumerable.Any throws on null.
        /// </summary>
        private FolderItem CreateItem(long itemId, System.Collections.Generic.List<ProjectFile> projectFiles)
        {
            FolderItem item = new FolderItem();
            FolderItemIdSetter.Invoke(item, itemId);
            NameSetter.Invoke(item, StringTable2.Get(73501));
            System.Nullable<long> parentId = default;
            NullableLongResetter.ResetNullableLong(ref parentId);
            ParentIdSetter.Invoke(item, parentId);
            FolderFlagSetter.Invoke(item, FeatureFlags.Get(18788) != 0);
            System.DateTime timestamp = Clock.Invoke();
            FolderUpdatedAtSetter.Invoke(item, DaysAdder.Invoke(ref timestamp, FeatureFlags.GetNumber(18792)));
            FolderItemIsTrackedSetter.Invoke(item, FeatureFlags.Get(18800) != 0);
            FolderItemNameWithPathSetter.Invoke(item, StringTable2.Get(73501));
            FolderItem[] children;
            if (!System.Linq.Enumerable.Any(items))
            {
                children = System.Array.Empty<FolderItem>();
            }
            else
            {
                children = FolderItemArrayConverter.Invoke(items);
            }

            ChildrenSetter.Invoke(item, children);
            FolderItemFilesSetter.Invoke(item, System.Linq.Enumerable.Any(projectFiles) ? ProjectFileArrayConverter.Invoke(projectFiles) : System.Array.Empty<ProjectFile>());
            FolderItemReadOnlySetter.Invoke(item, FeatureFlags.Get(18804) != 0);
            DeletedFlagSetter.Invoke(item, FeatureFlags.Get(18808) != 0);
            SecondaryFlagSetter.Invoke(item, FeatureFlags.Get(18812) != 0);
            FolderItemHasChildrenSetter.Invoke(item, System.Linq.Enumerable.Any(items));
            return item;
        }

        /// <summary>
        /// Loads only while items is empty, so later calls keep the first load. It fetches
        /// documents with a null status filter and an empty response list, and FilterSubmittals
        /// runs between the fetch and the projection. Each document is then mapped through
        /// context.BuildFilter, with the context carrying containerId and this instance.
        /// </summary>
        private void QueueDocumentLoad(ApiClient2 apiClient, long projectId, long containerId, bool firstOption, bool secondOption)
        {
            ArtifactResolver.NodeLookupContext context = new ArtifactResolver.NodeLookupContext();
            context.GroupKey = containerId;
            context.Owner = this;
            if (ListCountReader.Invoke(items) == 0)
            {
                documents = apiClient.Invoices.FetchRecordDetails(projectId, firstOption, secondOption, null, EmptyListProvider.Default);
                FilterSubmittals();
                items = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(documents, context.BuildFilter));
            }
        }

        /// <summary>
        /// Uses the same load-once guard as QueueDocumentLoad, but the fetch applies the configured
        /// status and response filters, and documents are grouped before projection.
        /// </summary>
        private void QueueGroupedLoad(ApiClient2 apiClient, long projectId, long containerId, bool firstOption, bool secondOption)
        {
            ArtifactResolver.NodeLookupContext context = new ArtifactResolver.NodeLookupContext();
            context.GroupKey = containerId;
            context.Owner = this;
            if (ListCountReader.Invoke(items) == 0)
            {
                documents = apiClient.Invoices.FetchRecordDetails(projectId, firstOption, secondOption, ProcoreConfigSubmittalFilterStatusesReader.Invoke(config), ProcoreConfigSubmittalFilterResponsesReader.Invoke(config));
                FilterSubmittals();
                // Groups documents by the ResolveKey value and turns each group into a triple with
                // CreateGroup, both delegates cached in SelectorCache. Example: documents with
                // keys 5, 5 and 7 form two groups, which FindMatches turns into two items.
                System.Collections.Generic.List<SubmittalTriple<long, System.Collections.Generic.List<Submittal>, SpecificationSection>> groups = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.GroupBy(documents, ArtifactResolver.SelectorCache.EntryTicks ?? (ArtifactResolver.SelectorCache.EntryTicks = new System.Func<Submittal, long>(ArtifactResolver.SelectorCache.Instance.ResolveKey))), ArtifactResolver.SelectorCache.GroupByTicks ?? (ArtifactResolver.SelectorCache.GroupByTicks = new System.Func<System.Linq.IGrouping<long, Submittal>, SubmittalTriple<long, System.Collections.Generic.List<Submittal>, SpecificationSection>>(ArtifactResolver.SelectorCache.Instance.CreateGroup))));
                items = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(groups, context.FindMatches));
            }
        }
    }
}

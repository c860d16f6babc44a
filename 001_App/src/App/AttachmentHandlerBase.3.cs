/*
 * Synchronize reconciles the handler's tracked items with the remote project through the query
 * builder, and the connection type read from the handler picks one of two branches. In the first
 * branch, each response entry and each pending change is looked up remotely, and the result
 * replaces the matching element of the pending-change list in place. In the second branch, a state
 * transition is applied to each device file and computed row values are merged into it; after an
 * optional pause, remote submittals are reloaded and swapped in for their local counterparts. When
 * the directory-sync flag is set, both branches register a split name and a formatted remark for
 * every item whose file-sync record has a non-empty source file name. The second branch clears the
 * device list and its two lookup maps at the end, so they must be refilled before the next pass.
 */
namespace App
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Runs one synchronization pass. Failures on single items are logged and the loop moves
        /// on, so no exception from a lookup leaves this method. The return value comes from a
        /// configured flag, not from how many items succeeded.
        /// </summary>
        public bool Synchronize()
        {
            InfoLogger.Call(AttachmentHandlerLogReader.Invoke(this), StringTable2.Get(71293));

            // ValidateAndApply only runs when the handler is uninitialized and logging is enabled;
            // with logging off this preparation step is skipped entirely.
            if (!InitializedProbe.Invoke(this))
            {
                if (isLoggingEnabled)
                {
                    InfoLogger.Call(AttachmentHandlerLogReader.Invoke(this), StringTable2.Get(71342));
                    ValidateAndApply();
                }
            }
            // The connection type is cast to int and compared with configured values; the second
            // branch additionally requires the handler to still be uninitialized.
            if ((int)HandlerConnectionTypeReader.Invoke(this) == FeatureFlags.Get(13496))
            {
                foreach (KeyValuePair<string, string> item in RfiOfficialResponsesReader.Invoke(this))
                {
                    // The pair is copied into a local because the key and value readers take it by
                    // ref.
                    KeyValuePair<string, string> entry = item;
                    var update = new PendingUpdate();
                    string filePath = PairKeyReader.Invoke(ref entry);
                    string fileKey = KeyValuePairValueReader.Invoke(ref entry);

                    // Target starts at the shared default. If the lookup throws, the catch only
                    // logs, and this update is then dropped.
                    update.Target = DefaultTargetHolder.Value;
                    try
                    {
                        // An empty or null key selects the name-only lookup; otherwise the key is
                        // passed to GetItemByName along with the path.
                        if (StringNullOrEmptyChecker.Invoke(fileKey))
                        {
                            update.Target = IssueQueryBuilder.Invoke(this).FindItemByName(AttachmentHandlerProjectReader.Invoke(this), filePath, fileKey);
                        }
                        else
                        {
                            update.Target = IssueQueryBuilder.Invoke(this).GetItemByName(AttachmentHandlerProjectReader.Invoke(this), filePath, fileKey);
                        }

                        if (update.Target != null)
                        {
                            // Finds the first pending change that IsSameFile accepts; the
                            // replacement happens only when the result differs from the configured
                            // not-found value.
                            int index = PredicateIndexFinder.Call(PendingChangesReader.Invoke(this), new Predicate<Issue5>(update.IsSameFile));
                            if (index != FeatureFlags.Get(13500))
                            {
                                ListIndexItemReplacer.Call(PendingChangesReader.Invoke(this), index, update.Target);
                            }
                        }
                    }
                    catch
                    {
                        // Logs the failing path together with the error text held by the handler,
                        // then continues with the next entry.
                        ThreeValueErrorLogger.Call(AttachmentHandlerLogReader.Invoke(this), StringTable2.Get(71435), StringTable2.Get(6810), filePath, TextAsObjectConverter.Call(ErrorTextReader.Call(FernHolder.Invoke(this))));
                    }
                }

                // Queue up any File Removals from Tracking
                foreach (Issue5 change in pendingChanges)
                {
                    // Each pending change is resolved through GetOrCreateItem, and the returned
                    // item overwrites the first list element that IsSameItem matches.
                    try
                    {
                        var removal = new PendingRemoval();
                        removal.Source = IssueQueryBuilder.Invoke(this).GetOrCreateItem(AttachmentHandlerProjectReader.Invoke(this), change);
                        if (removal.Source != null)
                        {
                            int index = PredicateIndexFinder.Call(PendingChangesReader.Invoke(this), new Predicate<Issue5>(removal.IsSameItem));
                            if (index != FeatureFlags.Get(13504))
                            {
                                ListIndexItemReplacer.Call(PendingChangesReader.Invoke(this), index, removal.Source);
                            }
                        }
                    }
                    catch
                    {
                        TwoValueErrorLogger.Call(AttachmentHandlerLogReader.Invoke(this), StringTable2.Get(71546), StringTable2.Get(6810), TextAsObjectConverter.Call(ErrorTextReader.Call(FernHolder.Invoke(this))));
                    }
                }
                // Mappings are registered only when directory sync is on, after both refresh loops
                // have updated the pending list.
                if (DirSyncFlag.Invoke(this))
                {
                    foreach (Issue5 change in PendingChangesReader.Invoke(this))
                    {
                        var pathContext = new PathContext();
                        // The file name is built with the sync flag, and the first file-sync
                        // record whose path matches it is taken; only records with a non-empty
                        // source file name go on to be registered.
                        pathContext.Path = IssueQueryBuilder.Invoke(this).BuildFileName(change, new bool?(DirSyncFlag.Invoke(this)));
                        Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo mapping = fileSyncInfos.FirstOrDefault(pathContext.MatchesPath);
                        if (!StringNullOrEmptyChecker.Invoke(SourceFileNameReader.Invoke(ref mapping)))
                        {
                            string format = StringTable2.Get(42499);
                            string name = Issue5IdReader.Call(change);
                            DateTime? changeDate = ChangeDueDateReader.Call(change);
                            // Uses the due date when it has a value, else the creation date.
                            // Example: no due date and created on the 1st gives the 1st.
                            // changeDate is then reset to no value before both are combined.
                            DateTime? date = new DateTime?(NullablePresenceChecker.Invoke(ref changeDate) ? DateValue.Invoke(ref changeDate) : CreatedDateReader.Call(change));
                            NullableDateTimeResetter.Clear(ref changeDate);
                            string remark = InstanceHolder1332.Format(format, name, NullableDateCombiner.Invoke(date, changeDate));
                            string mappedName = FileSyncInfoNameReader.Invoke(ref mapping);
                            // A separator array of configured size gets one configured character;
                            // the mapped name is split on it and the configured piece becomes the
                            // key passed to RegisterMapping.
                            char[] separators = CharArrayFactory.CreateArray(FeatureFlags.Get(13508));
                            separators[FeatureFlags.Get(13512)] = (char)FeatureFlags.Get(13516);
                            RegisterMapping(StringSplitter.Call(mappedName, separators)[FeatureFlags.Get(13520)], remark, mapping);
                        }
                    }
                }
            }
            else if ((int)HandlerConnectionTypeReader.Invoke(this) == FeatureFlags.Get(13524) && !InitializedProbe.Invoke(this))
            {
                // Iterates a copy, so the in-place replacements in deviceFiles below do not
                // disturb the enumeration.
                foreach (Submittal2 file in deviceFiles.ToList())
                {
                    var idContext = new IdContext();
                    idContext.File = file;
                    try
                    {
                        // A file whose id is present in fileFlags with a true value is skipped
                        // with a warning and left unchanged.
                        if (FlagKeyCheck.Call(fileFlags, Submittal2IdReader.Call(idContext.File)) && DictionaryItemReader.Call(fileFlags, Submittal2IdReader.Call(idContext.File)))
                        {
                            ObjectWarningLogger.Call(AttachmentHandlerLogReader.Invoke(this), ThreeStringConcatenator.Invoke(StringTable2.Get(71669), SubmittalTitleSource.Call(idContext.File), StringTable2.Get(71730)));
                            continue;
                        }

                        // Picks a transition from the file's permitted actions and status for a
                        // fixed action name; when none fits, a warning with the file id is logged
                        // and the file stays as it was.
                        StateTransition2 transition = FindMatchingFile(Submittal2PermittedActionsReader.Call(idContext.File), Submittal2StatusReader.Call(idContext.File), StringTable2.Get(41408));
                        if (transition != null)
                        {
                            // Row values are built from the file, the transition and the shared
                            // default dictionary. The type is set before merging, and the merged
                            // copy replaces the element with the same id.
                            Dictionary<string, object> values = BuildRowValues(idContext.File, transition, StringTable2.Get(41408), DictionaryHolder.Values);
                            SubmittalTypeSetter.Invoke(idContext.File, StringTable2.Get(71799));
                            Submittal2 merged = MergePropertiesWithValues(idContext.File, idContext.File, values);
                            int index = PredicateIndexFinder.Call(DeviceFilesReader.Invoke(this), new Predicate<Submittal2>(idContext.IsSameId));
                            if (index != FeatureFlags.Get(13528))
                            {
                                ListIndexItemReplacer.Call(DeviceFilesReader.Invoke(this), index, merged);
                            }
                            InfoLogger.Call(AttachmentHandlerLogReader.Invoke(this), SingletonHolder0849.Invoke(StringTable2.Get(71802), SubmittalTitleSource.Call(idContext.File)));
                        }
                        else
                        {
                            ObjectWarningLogger.Call(AttachmentHandlerLogReader.Invoke(this), SingletonHolder0849.Invoke(StringTable2.Get(71863), Submittal2IdReader.Call(idContext.File)));
                        }
                    }
                    catch (Exception error)
                    {
                        // Any failure for one file is logged with its id and message, and the loop
                        // continues.
                        TwoValueErrorLogger.Call(AttachmentHandlerLogReader.Invoke(this), StringTable2.Get(71966), Submittal2IdReader.Call(idContext.File), ExceptionMessageGetter.Call(error));
                    }
                }
                if (DirSyncFlag.Invoke(this))
                {
                    if (deviceFiles.Any())
                    {
                        // Waits a configured interval before reloading, but only when there were
                        // device files to process.
                        IntervalSleeper.Invoke(IntervalFactory.Invoke(FeatureFlags.GetValue(13532)));
                    }
                    // Local files are snapshotted, and the remote list is loaded once rather than
                    // once per file.
                    List<Submittal2> localFiles = DeviceFilesReader.Invoke(this).ToList();
                    List<Submittal2> remoteFiles = IssueQueryBuilder.Invoke(this).LoadSubmittals(AttachmentHandlerProjectReader.Invoke(this), EmptyListProvider.Value);
                    foreach (Submittal2 file in localFiles)
                    {
                        var pairContext = new IdPairContext();
                        pairContext.File = file;
                        // A local file without a remote counterpart is left as it is and gets no
                        // mapping.
                        Submittal2 remote = remoteFiles.FirstOrDefault(pairContext.IsSameIdentity);
                        if (remote != null)
                        {
                            var nameContext = new FileNameContext();
                            int index = PredicateIndexFinder.Call(DeviceFilesReader.Invoke(this), new Predicate<Submittal2>(pairContext.IsEquivalentId));
                            if (index != FeatureFlags.Get(13540))
                            {
                                ListIndexItemReplacer.Call(DeviceFilesReader.Invoke(this), index, remote);
                            }

                            // The display name of the remote copy drives the mapping lookup, and
                            // the remark uses the modified date, falling back to the creation
                            // time.
                            nameContext.Extension = IssueQueryBuilder.Invoke(this).GetDisplayName(remote, new bool?(DirSyncFlag.Invoke(this)));
                            Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo mapping = fileSyncInfos.FirstOrDefault(nameContext.IsNamedFile);
                            if (!StringNullOrEmptyChecker.Invoke(SourceFileNameReader.Invoke(ref mapping)))
                            {
                                string format = StringTable2.Get(42499);
                                string name = Submittal2IdReader.Call(remote);
                                DateTime? changeDate = ModifiedDateReader.Call(remote);
                                DateTime? date = new DateTime?(NullablePresenceChecker.Invoke(ref changeDate) ? DateValue.Invoke(ref changeDate) : Submittal2CreatedAtReader.Read(remote));
                                NullableDateTimeResetter.Clear(ref changeDate);
                                string remark = InstanceHolder1332.Format(format, name, NullableDateCombiner.Invoke(date, changeDate));
                                string mappedName = FileSyncInfoNameReader.Invoke(ref mapping);
                                char[] separators = CharArrayFactory.CreateArray(FeatureFlags.Get(13544));
                                separators[FeatureFlags.Get(13548)] = (char)FeatureFlags.Get(13552);
                                RegisterMapping(StringSplitter.Call(mappedName, separators)[FeatureFlags.Get(13556)], remark, mapping);
                            }
                        }
                    }
                }

                // Clearing happens whatever the individual items' outcomes were, so the next pass
                // starts with empty device data.
                ListClearer.Call(deviceFiles);
                FileNameMapCleaner.Call(fileNames2);
                FlagMapCleaner.Call(fileFlags);
            }
            return FeatureFlags.Get(13560) != 0;
        }

        internal static string EmptyValue
        {
            get
            {
                // Returns a fixed entry from the string table on each access; nothing is cached
                // here.
                return StringTable2.Get(69503);
            }
        }
    }
}

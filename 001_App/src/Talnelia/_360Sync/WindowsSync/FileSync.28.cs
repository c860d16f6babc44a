/*
 * Settles which destination folder one source folder maps to during a sync, and records that
 * choice. Run derives a source path and a target name from SourceFolder, then tries each lookup in
 * turn while destinationPath is still empty. Once a path is settled and the update flag allows it,
 * Run may register a sync index, upserts the project's folder mapping and records old-to-new paths
 * in Owner.PathRenames. Context, SourceFolder and the cached Predicate are state of the
 * FolderMappingFilter instance that Run reads and, for Predicate, fills in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        private sealed partial class FolderMappingFilter
        {
            /// <summary>
            /// Chooses the destination for SourceFolder in a fixed order: the project mapping for SourceFolder,
            /// then the first matching candidate mapping whose path exists, then the project's
            /// named destination, then the loaded index, and finally a path built from the root
            /// folder. The result is always written to Context.Mappings.
            /// </summary>
            internal void Run(bool force)
            {
                // sourcePath is fetched for SourceFolder through ItemRef2 on the owner's context;
                // force is passed on to most of the later existence checks, reads and path
                // resolutions in this method.
                string sourcePath = ItemRef2.Invoke(Context.Owner.Context).DownloadFile2(SourceFolder, null, FeatureFlags.Get(77176) != 0, force);
                // targetPath is Context.Pattern applied to sourcePath; it is the name later
                // compared against a mapping's recorded target to tell whether a rename changes
                // the destination.
                string targetPath = TextReplacer.Invoke(Context.Pattern, sourcePath, StringTable2.Get(10358));
                if (Context.Owner.HasVolume())
                {
                    // The trim array's size, the slot written and the character stored all come
                    // from feature flags, so the trimmed characters are set by configuration
                    // rather than by this code.
                    char[] trimChars = CharArrayFactory.CreateArray(FeatureFlags.Get(77180));
                    trimChars[FeatureFlags.Get(77184)] = (char)FeatureFlags.Get(77188);
                    targetPath = CharTrimmer.Invoke(targetPath, trimChars);
                }
                // The name is made unique against RootFolder before any lookup, so every later
                // comparison and the final ResolvePath fallback use the de-duplicated name.
                targetPath = Context.Owner.BuildUniqueName(targetPath, Context.RootFolder);
                DebugLog.Invoke(FileSync.logger, StringTable2.Get(307877), StringTable2.Get(6810), targetPath);
                // LogLevelCheck guards the call so ReadFileText on the source runs only when that
                // log level is enabled; its result is used for logging alone.
                if (LogLevelCheck.Invoke(FileSync.logger))
                {
                    InfoFormatWriter.Invoke(FileSync.logger, StringTable2.Get(307926), ItemRef2.Invoke(Context.Owner.Context).ReadFileText(SourceFolder, force, FeatureFlags.Get(77192) != 0));
                }

                // destinationPath starts from DefaultPath.Value, and an empty destinationPath is
                // the signal that lets each later fallback run; shouldUpdate starts from a flag
                // and each branch may overwrite it.
                string destinationPath = DefaultPath.Value;
                bool shouldUpdate = FeatureFlags.Get(77196) != 0;
                // mapping starts from the holder's default and is what the update step later reads
                // previousSource and previousDestination from, so every reset below must restore
                // it too.
                SyncIndexFolderMapping mapping = FolderMappingHolder.FolderMapping;

                // All project-based lookups run only when the owner reports required connections
                // must be connected and a project exists; otherwise control goes straight to the
                // root-folder fallback.
                if (FileSyncRequiredConnectionsMustBeConnectedReader.Call(Context.Owner) && Context.Project != null)
                {
                    mapping = Context.Project.FindMappingBySource(SourceFolder);
                    // The candidate search runs only when the project has no mapping for
                    // SourceFolder and the source side's object type equals the type resolved from
                    // DialogOwnerTypeHandle.
                    if (mapping == null
                        && TypeEquality.Call(ObjectTypeReader.Invoke(ItemRef2.Invoke(Context.Owner.Context)), TypeResolver2.Call(DialogOwnerTypeHandle.GetTypeHandle())))
                    {
                        // The closure carries this filter and the combined relative path into
                        // IsFolderIncluded, which serves as the Where predicate over the project's
                        // mappings.
                        FolderFilterClosure folderFilter = new FolderFilterClosure();
                        folderFilter.parentFilter = this;
                        folderFilter.relativePath = PathPartsCombiner.Transform(SourceFolder);
                        List<SyncIndexFolderMapping> projectMappings = Context.Project.FolderMappings;
                        // When the project has no mapping list, the holder's list is used
                        // unfiltered instead.
                        List<SyncIndexFolderMapping> candidates = projectMappings == null
                            ? FolderMappingListHolder.FolderMappings
                            : projectMappings.Where(folderFilter.IsFolderIncluded).ToList();

                        if (candidates != null && candidates.Any())
                        {
                            foreach (SyncIndexFolderMapping candidate in candidates)
                            {
                                // Candidates whose source folder id fails StringCheck are skipped
                                // without checking their destination.
                                if (StringCheck.Check(FolderMappingSourceFolderIdReader.Invoke(candidate)))
                                    continue;

                                // Destination ids are passed through ToLocalPath only when the
                                // destination side has the DialogOwnerTypeHandle type; the same
                                // conversion is repeated for the chosen mapping, the named
                                // destination and the indexed mapping.
                                string candidatePath = TypeEquality.Call(ObjectTypeReader.Invoke(FolderInfoDestinationReader.Invoke(Context.Owner.Context)), TypeResolver2.Call(DialogOwnerTypeHandle.GetTypeHandle()))
                                    ? Context.Owner.ToLocalPath(FolderMappingDestinationFolderIdReader.Invoke(candidate))
                                    : FolderMappingDestinationFolderIdReader.Invoke(candidate);
                                // The first candidate whose destination exists wins and break ends
                                // the scan, so list order decides between several valid
                                // candidates.
                                if (FolderInfoDestinationReader.Invoke(Context.Owner.Context).FileExists(candidatePath, FeatureFlags.Get(77200) != 0, force))
                                {
                                    DebugLog.Invoke(FileSync.logger, StringTable2.Get(307963), FolderMappingSourceFolderIdReader.Invoke(candidate), SourceFolder);
                                    mapping = candidate;
                                    shouldUpdate = FeatureFlags.Get(77204) != 0;
                                    break;
                                }
                            }
                        }
                    }

                    if (mapping != null)
                    {
                        destinationPath = TypeEquality.Call(ObjectTypeReader.Invoke(FolderInfoDestinationReader.Invoke(Context.Owner.Context)), TypeResolver2.Call(DialogOwnerTypeHandle.GetTypeHandle()))
                            ? Context.Owner.ToLocalPath(FolderMappingDestinationFolderIdReader.Invoke(mapping))
                            : FolderMappingDestinationFolderIdReader.Invoke(mapping);
                        // An existing destination is then judged three ways: equal to RootFolder,
                        // recorded under a different parent than RootFolder, or accepted.
                        if (FolderInfoDestinationReader.Invoke(Context.Owner.Context).FileExists(destinationPath, FeatureFlags.Get(77208) != 0, force))
                        {
                            // A mapping that points at RootFolder itself is discarded; both
                            // destination and mapping go back to defaults so the named and index
                            // lookups can run.
                            if (PathComparer.Call(destinationPath, Context.RootFolder, FeatureFlags.Get(77212) != 0))
                            {
                                destinationPath = DefaultPath.Value;
                                mapping = FolderMappingHolder.FolderMapping;
                            }
                            else if (!StringNullOrEmptyChecker.Call(FolderMappingParentDestinationFolderIdReader.Invoke(mapping))
                                && !PathComparer.Call(FolderMappingParentDestinationFolderIdReader.Invoke(mapping), Context.RootFolder, FeatureFlags.Get(77216) != 0))
                            {
                                // Array size and slots come from flags; this branch drops the
                                // mapping because its recorded parent destination is set and is
                                // not RootFolder.
                                object[] logArgs = ArrayFactory.CreateArray(FeatureFlags.Get(77220));
                                logArgs[FeatureFlags.Get(77224)] = StringTable2.Get(6810);
                                logArgs[FeatureFlags.Get(77228)] = SourceFolder;
                                logArgs[FeatureFlags.Get(77232)] = FolderMappingParentDestinationFolderIdReader.Invoke(mapping);
                                logArgs[FeatureFlags.Get(77236)] = Context.RootFolder;
                                InfoFormatLogger.Invoke(FileSync.logger, StringTable2.Get(308189), logArgs);
                                destinationPath = DefaultPath.Value;
                                mapping = FolderMappingHolder.FolderMapping;
                            }
                            else
                            {
                                // The mapping's destination is kept; the nested checks only act
                                // when the mapping has an original source name that differs from
                                // sourcePath, meaning the source was renamed since it was
                                // recorded.
                                TwoValueWarningLogger.Invoke(FileSync.logger, StringTable2.Get(308401), SourceFolder, destinationPath);
                                if (!StringNullOrEmptyChecker.Call(SyncIndexFolderMappingOriginalSourceNameReader.Invoke(mapping))
                                    && !PathComparer.Call(sourcePath, SyncIndexFolderMappingOriginalSourceNameReader.Invoke(mapping), FeatureFlags.Get(77240) != 0))
                                {
                                    // mappedTarget is the name the old source would produce; if it
                                    // equals targetPath the rename leaves the target unchanged and
                                    // only shouldUpdate is set.
                                    string mappedTarget = TextReplacer.Invoke(Context.Pattern, SyncIndexFolderMappingOriginalSourceNameReader.Invoke(mapping), StringTable2.Get(10358));
                                    if (!PathComparer.Call(targetPath, mappedTarget, FeatureFlags.Get(77244) != 0))
                                    {
                                        // The destination's own source is read back; a null result
                                        // becomes an empty string before the pattern is applied.
                                        string destinationSource = FolderInfoDestinationReader.Invoke(Context.Owner.Context).DownloadFile2(destinationPath, null, FeatureFlags.Get(77248) != 0, force);
                                        string destinationTarget = TextReplacer.Invoke(Context.Pattern, destinationSource ?? "", StringTable2.Get(10358));
                                        // If the destination already carries the new target name,
                                        // it is kept as it is.
                                        if (PathComparer.Call(targetPath, destinationTarget, FeatureFlags.Get(77252) != 0))
                                        {
                                            OneArgumentWarningLogger.Invoke(FileSync.logger, StringTable2.Get(308480), targetPath);
                                            shouldUpdate = FeatureFlags.Get(77256) != 0;
                                        }
                                        else
                                        {
                                            DebugLog.Invoke(FileSync.logger, StringTable2.Get(308622), SyncIndexFolderMappingOriginalSourceNameReader.Invoke(mapping), sourcePath);
                                            // Otherwise targetPath is looked for relative to the
                                            // mapped destination; a non-empty result replaces it,
                                            // while an empty one leaves the mapped destination in
                                            // place with shouldUpdate unchanged.
                                            string foundPath = FolderInfoDestinationReader.Invoke(Context.Owner.Context).ResolvePath(destinationPath, targetPath, force);
                                            if (!StringNullOrEmptyChecker.Call(foundPath))
                                            {
                                                OneArgumentWarningLogger.Invoke(FileSync.logger, StringTable2.Get(308790), targetPath);
                                                destinationPath = foundPath;
                                                shouldUpdate = FeatureFlags.Get(77260) != 0;
                                            }
                                            else
                                            {
                                                LogInfoWriter.Invoke(FileSync.logger, StringTable2.Get(308887), Array.Empty<object>());
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Same target as before the rename, so only the update
                                        // flag changes.
                                        shouldUpdate = FeatureFlags.Get(77264) != 0;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The mapped destination no longer exists, so destinationPath is
                            // reset; mapping is not reset, so its old destination still reaches
                            // the update step as previousDestination.
                            LogInfoWriter.Invoke(FileSync.logger, StringTable2.Get(309033), Array.Empty<object>());
                            destinationPath = DefaultPath.Value;
                        }
                    }

                    if (StringNullOrEmptyChecker.Call(destinationPath))
                    {
                        // The named lookup is keyed by SourceFolder and is used only if the path
                        // exists on the destination side; shouldUpdate is not touched here.
                        string namedDestination = Context.Project.GetDestinationByName(SourceFolder);
                        if (!StringNullOrEmptyChecker.Call(namedDestination))
                        {
                            string namedPath = TypeEquality.Call(ObjectTypeReader.Invoke(FolderInfoDestinationReader.Invoke(Context.Owner.Context)), TypeResolver2.Call(DialogOwnerTypeHandle.GetTypeHandle()))
                                ? Context.Owner.ToLocalPath(namedDestination)
                                : namedDestination;
                            if (FolderInfoDestinationReader.Invoke(Context.Owner.Context).FileExists(namedPath, FeatureFlags.Get(77268) != 0, force))
                            {
                                destinationPath = namedPath;
                                TwoValueWarningLogger.Invoke(FileSync.logger, StringTable2.Get(309169), SourceFolder, destinationPath);
                            }
                        }

                        // The loaded index is tried only when the named lookup also left
                        // destinationPath empty.
                        if (StringNullOrEmptyChecker.Call(destinationPath))
                        {
                            try
                            {
                                // A null index, null Projects or empty project list leaves
                                // indexProject at the holder's default rather than failing.
                                SyncIndex index = SyncIndexLoader.Call(Context.Owner, Context.RootFolder, SourceFolder, FeatureFlags.Get(77272) != 0, FeatureFlags.Get(77276) != 0);
                                SyncIndexProject indexProject = SyncIndexProjectHolder.SyncIndexProject;
                                IndexLookup<SyncIndexProject> lookup = index?.Projects?.FirstOrDefault();
                                if (lookup != null)
                                {
                                    indexProject = IndexLookupReader.Call(lookup);
                                }

                                if (indexProject?.FolderMappings != null)
                                {
                                    // Predicate is built once and kept on the instance, so
                                    // repeated Run calls on the same filter reuse it.
                                    if (Predicate == null)
                                    {
                                        Predicate = new Func<SyncIndexFolderMapping, bool>(IsMappingIncluded);
                                    }
                                    SyncIndexFolderMapping indexedMapping = indexProject.FolderMappings.FirstOrDefault(Predicate);
                                    if (indexedMapping != null)
                                    {
                                        string indexedPath = TypeEquality.Call(ObjectTypeReader.Invoke(FolderInfoDestinationReader.Invoke(Context.Owner.Context)), TypeResolver2.Call(DialogOwnerTypeHandle.GetTypeHandle()))
                                            ? Context.Owner.ToLocalPath(FolderMappingSourceFolderIdReader.Invoke(indexedMapping))
                                            : FolderMappingSourceFolderIdReader.Invoke(indexedMapping);
                                        // An indexed path is used only if it exists; otherwise it
                                        // is just logged and destinationPath stays empty for the
                                        // root-folder fallback.
                                        if (FolderInfoDestinationReader.Invoke(Context.Owner.Context).FileExists(indexedPath, FeatureFlags.Get(77280) != 0, force))
                                        {
                                            destinationPath = indexedPath;
                                            DebugLog.Invoke(FileSync.logger, StringTable2.Get(309250), SourceFolder, destinationPath);
                                        }
                                        else
                                        {
                                            InfoFormatWriter.Invoke(FileSync.logger, StringTable2.Get(309365), FolderMappingSourceFolderIdReader.Invoke(indexedMapping));
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception from loading or reading the index is logged and
                                // swallowed, so the root-folder fallback still runs.
                                InfoFormatWriter.Invoke(FileSync.logger, StringTable2.Get(309478), ExceptionMessageGetter.Invoke(ex));
                            }
                        }
                    }
                }

                // This fallback also covers the case where the project branch was skipped
                // entirely.
                if (StringNullOrEmptyChecker.Call(destinationPath))
                {
                    // The path is resolved from RootFolder and targetPath, and shouldUpdate is
                    // then set from a flag regardless of what earlier branches chose.
                    destinationPath = FolderInfoDestinationReader.Invoke(Context.Owner.Context).ResolvePath(Context.RootFolder, targetPath, FeatureFlags.Get(77284) != 0);
                    shouldUpdate = FeatureFlags.Get(77288) != 0;
                }

                // Outside the project branch hasDestination comes straight from a flag; inside it,
                // the emptiness of destinationPath, as 1 or 0, is compared with a flag value.
                bool hasDestination = !FileSyncRequiredConnectionsMustBeConnectedReader.Call(Context.Owner) || Context.Project == null
                    ? FeatureFlags.Get(77296) != 0
                    : (StringNullOrEmptyChecker.Call(destinationPath) ? 1 : 0) == FeatureFlags.Get(77292);
                if (hasDestination && shouldUpdate)
                {
                    // Both previous values come from mapping as it stands after selection; with no
                    // mapping they are DefaultPath.Value, which turns off both rename records
                    // below.
                    string previousSource = mapping != null ? FolderMappingSourceFolderIdReader.Call(mapping) : DefaultPath.Value;
                    string previousDestination = mapping != null ? FolderMappingDestinationFolderIdReader.Call(mapping) : DefaultPath.Value;
                    // With no previous destination the result comes from a flag; otherwise the
                    // PathComparer outcome, as 1 or 0, is compared with a flag value.
                    bool destinationChanged = StringNullOrEmptyChecker.Call(previousDestination)
                        ? FeatureFlags.Get(77308) != 0
                        : (PathComparer.Call(previousDestination, destinationPath, FeatureFlags.Get(77300) != 0) ? 1 : 0) == FeatureFlags.Get(77304);
                    bool noPreviousDestination = StringNullOrEmptyChecker.Call(previousDestination);
                    // A sync index for SourceFolder and the new destination is loaded only when
                    // the destination moved or none was recorded before.
                    if (destinationChanged || noPreviousDestination)
                    {
                        try
                        {
                            SyncIndex staleIndex = SyncIndexLoader.Call(Context.Owner, SourceFolder, destinationPath, FeatureFlags.Get(77312) != 0, FeatureFlags.Get(77316) != 0);
                            // The index is registered only if its path is non-empty and passes
                            // FileOperations.Check; any exception is logged and ignored so the
                            // mapping upsert still happens.
                            if (!StringNullOrEmptyChecker.Call(SyncIndexReader.Invoke(staleIndex))
                                && FileOperations.Check(SyncIndexReader.Invoke(staleIndex)))
                            {
                                ThreeValueDebugLogger.Invoke(FileSync.logger, StringTable2.Get(309589), SourceFolder, destinationChanged, noPreviousDestination);
                                Context.Owner.RegisterSyncIndex(staleIndex);
                            }
                        }
                        catch (Exception ex)
                        {
                            InfoFormatWriter.Invoke(FileSync.logger, StringTable2.Get(309813), ExceptionMessageGetter.Invoke(ex));
                        }
                    }

                    // The upsert stores both sourcePath and targetPath, which gives a later Run
                    // the original source name it compares against to detect a rename.
                    Context.Project.UpsertFolderMapping(SourceFolder, destinationPath, sourcePath, targetPath, Context.RootFolder);
                    TwoValueWarningLogger.Invoke(FileSync.logger, StringTable2.Get(309884), SourceFolder, destinationPath);

                    // A source rename is recorded only when a previous source exists and differs
                    // from SourceFolder.
                    if (TypeEquality.Call(ObjectTypeReader.Invoke(ItemRef2.Invoke(Context.Owner.Context)), TypeResolver2.Call(DialogOwnerTypeHandle.GetTypeHandle()))
                        && !StringNullOrEmptyChecker.Call(previousSource)
                        && !PathComparer.Call(previousSource, SourceFolder, FeatureFlags.Get(77320) != 0))
                    {
                        // PathRenames gets an entry from the previous source to SourceFolder.
                        DictionaryEntryAdder.Invoke(Context.Owner.PathRenames, previousSource, SourceFolder);
                        TwoValueWarningLogger.Invoke(FileSync.logger, StringTable2.Get(309967), previousSource, SourceFolder);
                    }

                    // A destination rename is recorded the same way, gated on the destination
                    // side's type instead of the source side's.
                    if (TypeEquality.Call(ObjectTypeReader.Invoke(FolderInfoDestinationReader.Invoke(Context.Owner.Context)), TypeResolver2.Call(DialogOwnerTypeHandle.GetTypeHandle()))
                        && !StringNullOrEmptyChecker.Call(previousDestination)
                        && !PathComparer.Call(previousDestination, destinationPath, FeatureFlags.Get(77324) != 0))
                    {
                        DictionaryEntryAdder.Invoke(Context.Owner.PathRenames, previousDestination, destinationPath);
                        TwoValueWarningLogger.Invoke(FileSync.logger, StringTable2.Get(310060), previousDestination, destinationPath);
                    }
                }

                // The final read of the destination is done only for logging and only when that
                // log level is on.
                if (LogLevelCheck.Invoke(FileSync.logger))
                {
                    InfoFormatWriter.Invoke(FileSync.logger, StringTable2.Get(310163), FolderInfoDestinationReader.Invoke(Context.Owner.Context).ReadFileText(destinationPath, force, FeatureFlags.Get(77328) != 0));
                }
                // A null destination is stored as an empty string, so SourceFolder always gets an entry.
                DictionaryWriter2.Invoke(Context.Mappings, SourceFolder, destinationPath ?? "");
            }
        }
    }
}

/*
 * Decides, for one source file in a sync pass, whether its content and its properties must be
 * copied to the destination, returning both answers through out parameters. If the destination
 * entry is missing, it rebuilds one from the handler by looking up the item named in the stored
 * target hash. It then checks the source hash and the destination hash against the hashes saved in
 * the sync index record, and honours the device's force-sync mode. Each path reports a message
 * through the progress callback and sets the outputs from FeatureFlags values.
 */
using System;
using App;
using static App.AttachmentHandlerBase;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        /// <summary>
        /// The handler's CanRead and CanWrite choose which lookup rebuilds a missing destination
        /// entry and whether the destination hash check runs; destPath is used only as a fallback
        /// match for the destination hash.
        /// </summary>
        private void ResolveSyncEntry(FileEntry4 srcFile, FileEntry4 destFile, SyncIndexFile srcIndexFile, string destPath, AttachmentHandlerBase handler, Action<string> progressCallback, out bool contentChanged, out bool propertiesChanged)
        {
            // Both outputs and the skip switch are set first, so every early return below leaves
            // them assigned.
            contentChanged = FeatureFlags.GetValue(7988) != 0;
            propertiesChanged = FeatureFlags.GetValue(7992) != 0;
            bool skipRemoteHashCheck = FeatureFlags.GetValue(7996) != 0;
            // With no destination entry and no stored target hash, there is no way to find the
            // remote item, so the method reports and stops here.
            if (destFile == null)
            {
                if (srcIndexFile == null || StringNullOrEmptyChecker.IsEmpty(PathProvider2.GetTargetHash(srcIndexFile)))
                {
                    StringCallbackInvoker.Report(progressCallback, StringTable2.GetString(41690));
                    contentChanged = FeatureFlags.GetValue(8000) != 0;
                    return;
                }
            }
            // From here destFile is null only when srcIndexFile has a non-empty target hash, so
            // the lookup key below can be built from it.
            if (destFile == null)
            {
                string lookupKey = DefaultPath.Value;
                if (!StringNullOrEmptyChecker.IsEmpty(PathProvider2.GetTargetHash(srcIndexFile)))
                {
                    // The stored target hash may carry a suffix after a separator character. When
                    // that character is found at or past the flag threshold, only the part before
                    // it is kept as the key to look up.
                    int separatorIndex = StringSearcher.IndexOf(PathProvider2.GetTargetHash(srcIndexFile), (char)FeatureFlags.GetValue(8004));
                    lookupKey = separatorIndex >= FeatureFlags.GetValue(8008)
                        ? InstanceHolder0688.Substring(PathProvider2.GetTargetHash(srcIndexFile), FeatureFlags.GetValue(8012), separatorIndex)
                        : PathProvider2.GetTargetHash(srcIndexFile);
                }
                if (!StringNullOrEmptyChecker.IsEmpty(lookupKey))
                {
                    // Readable sources are matched to a child item under the lookup key, by the
                    // source's folder id, project file name or file key, in that order of
                    // preference.
                    if (handler.CanRead(srcFile))
                    {
                        Issue5 folder = Issue5SafeCaster.TryCast(FileIdReader.GetData(srcFile));
                        string childId;
                        if (folder == null)
                        {
                            ProjectFile projectFile = RendererCast.AsRenderer(FileIdReader.GetData(srcFile));
                            childId = projectFile != null ? ProjectFileNameReader.Apply(projectFile) : FileEntry4FileNameReader.GetKey(srcFile);
                        }
                        else
                        {
                            childId = Issue5TitleReader.GetId(folder);
                        }
                        Issue5 child = handler.FindChild(lookupKey, childId);
                        if (child != null)
                        {
                            FileEntry4 fileInfo = new FileEntry4();
                            // The rebuilt entry mirrors the child: file name from the handler's
                            // builder, a hash formatted from its ETag and dates, its modified
                            // time, and the child itself as source item.
                            FileEntry4FileNameSetter.SetPath(fileInfo, IssueQueryBuilder.GetBuilder(handler).BuildFileName(child, new bool?(FeatureFlags.GetValue(8016) != 0)));
                            string format = StringTable2.GetString(42499);
                            string eTag = Issue5IdReader.GetETag(child);
                            DateTime? lastModified = IssueDateReader.Get(child);
                            // modifiedOrCreated falls back to the creation time when the child has
                            // no last-modified value.
                            DateTime? modifiedOrCreated = new DateTime?(NullablePresenceChecker.HasValue(ref lastModified) ? DateValue.GetValue(ref lastModified) : IssueCreatedReader.GetCreated(child));
                            NullableDateTimeResetter.Clear(ref lastModified);
                            FileEntry4VersionIdentifierSetter.SetHash(fileInfo, InstanceHolder1332.Format(format, eTag, NullableDateCombiner.Combine(modifiedOrCreated, lastModified)));
                            // lastModified was cleared above before the hash was built, so it is
                            // read again to set the entry's timestamp.
                            lastModified = IssueDateReader.Get(child);
                            fileInfo.LastModified = NullablePresenceChecker.HasValue(ref lastModified) ? DateValue.GetValue(ref lastModified) : IssueCreatedReader.GetCreated(child);
                            FileEntry4SourceSetter.SetItem(fileInfo, child);
                            destFile = fileInfo;
                        }
                    }
                    else if (handler.CanWrite(srcFile))
                    {
                        CachedItem cachedItem = SettingsBaseCast.AsSettingsBase(FileIdReader.GetData(srcFile));
                        string descendantId;
                        if (cachedItem == null)
                        {
                            ProjectFile projectFile = RendererCast.AsRenderer(FileIdReader.GetData(srcFile));
                            descendantId = projectFile != null ? ProjectFileNameReader.Apply(projectFile) : "";
                        }
                        else
                        {
                            descendantId = CachedItemIdentifierReader.GetId(cachedItem);
                        }
                        CachedItem descendant = handler.FindDescendant(lookupKey, descendantId);
                        if (descendant != null)
                        {
                            FileEntry4 fileInfo = new FileEntry4();
                            FileEntry4FileNameSetter.SetPath(fileInfo, CachedItemPathReader.GetPath(descendant));
                            FileEntry4VersionIdentifierSetter.SetHash(fileInfo, CachedItemIdReader.GetHash(descendant));
                            DateTime? lastModified = CachedItemLastModifiedTimeReader.GetModified(descendant);
                            fileInfo.LastModified = NullablePresenceChecker.HasValue(ref lastModified) ? DateValue.GetValue(ref lastModified) : CachedItemCreateTimeReader.GetCreated(descendant);
                            FileEntry4SourceSetter.SetItem(fileInfo, descendant);
                            destFile = fileInfo;
                        }
                        // This reassignment happens whether or not a descendant was found.
                        skipRemoteHashCheck = FeatureFlags.GetValue(8020) != 0;
                    }
                }
                // Neither lookup produced an entry, so the source is treated as having no
                // counterpart and the method returns.
                if (destFile == null)
                {
                    StringCallbackInvoker.Report(progressCallback, StringTable2.GetString(42835));
                    contentChanged = FeatureFlags.GetValue(8024) != 0;
                    return;
                }
            }
            else if (handler.CanWrite(srcFile))
            {
                skipRemoteHashCheck = FeatureFlags.GetValue(8028) != 0;
            }
            // Both the source hash and the target hash must be stored in the index record. If
            // either is empty, the record cannot be compared and the method reports and returns.
            if (StringNullOrEmptyChecker.IsEmpty(srcIndexFile != null ? SyncIndexFileSourceVersionReader.ReadSourceHash(srcIndexFile) : DefaultPath.Value) || StringNullOrEmptyChecker.IsEmpty(srcIndexFile != null ? PathProvider2.ReadTargetHash(srcIndexFile) : DefaultPath.Value))
            {
                StringCallbackInvoker.Report(progressCallback, StringTable2.GetString(6403));
                contentChanged = FeatureFlags.GetValue(8032) != 0;
                propertiesChanged = FeatureFlags.GetValue(8036) != 0;
                return;
            }
            // A source hash differing from the one stored in the index means the source changed
            // since the last sync; the message names the source integration.
            if (!StringEquality.Matches(VersionIdentifierReader.GetHash(srcFile), SyncIndexFileSourceVersionReader.GetSourceHash(srcIndexFile), (StringComparison)FeatureFlags.GetValue(8040)))
            {
                StringCallbackInvoker.Report(progressCallback, OneValueFormatter.Format(StringTable2.GetString(40561), ItemRef2.GetHandler(this.Context).IntegrationName));
                contentChanged = FeatureFlags.GetValue(8044) != 0;
                propertiesChanged = FeatureFlags.GetValue(8048) != 0;
                return;
            }
            string destHash = VersionIdentifierReader.GetHash(destFile);
            string storedTargetHash = PathProvider2.GetTargetHash(srcIndexFile);
            // The destination comparison is narrowed only for readable handlers when the skip
            // switch is off and both hashes exist.
            if (!skipRemoteHashCheck && handler.CanRead(srcFile) && destHash != null && storedTargetHash != null)
            {
                // Each hash is cut at its separator the same way as the lookup key, so suffixes do
                // not cause a mismatch.
                int destSeparatorIndex = StringSearcher.IndexOf(destHash, (char)FeatureFlags.GetValue(8052));
                int storedSeparatorIndex = StringSearcher.IndexOf(storedTargetHash, (char)FeatureFlags.GetValue(8056));
                if (destSeparatorIndex >= FeatureFlags.GetValue(8060))
                {
                    destHash = InstanceHolder0688.Substring(destHash, FeatureFlags.GetValue(8064), destSeparatorIndex);
                }
                if (storedSeparatorIndex >= FeatureFlags.GetValue(8068))
                {
                    storedTargetHash = InstanceHolder0688.Substring(storedTargetHash, FeatureFlags.GetValue(8072), storedSeparatorIndex);
                }
                // When the trimmed hashes differ but the destination hash equals destPath, the
                // stored hash is replaced by it, so the check below sees no change.
                if (!StringEquality.Matches(destHash, storedTargetHash, (StringComparison)FeatureFlags.GetValue(8076)) && StringEquality.Matches(destHash, destPath, (StringComparison)FeatureFlags.GetValue(8080)))
                {
                    storedTargetHash = destHash;
                }
            }
            // A remaining mismatch means the destination changed; the message names the
            // destination integration. Skipping the remote check bypasses this.
            if (!StringEquality.Matches(destHash, storedTargetHash, (StringComparison)FeatureFlags.GetValue(8084)) && !skipRemoteHashCheck)
            {
                StringCallbackInvoker.Report(progressCallback, OneValueFormatter.Format(StringTable2.GetString(40561), FolderInfoDestinationReader.GetHandler(this.Context).IntegrationName));
                contentChanged = FeatureFlags.GetValue(8088) != 0;
                propertiesChanged = FeatureFlags.GetValue(8092) != 0;
                return;
            }
            // In force-sync mode the hash results above are not the final word, and the outputs
            // come from this block instead.
            if (ForceSyncIgnoreMetadataReader.IsEnabled(SyncConfigurationReader.GetMode(this.device)))
            {
                // If either side's data is a CachedItem, a separate message and content result
                // apply and propertiesChanged keeps its earlier value.
                if (srcFile != null && SettingsBaseCast.AsSettingsBase(FileIdReader.GetData(srcFile)) != null || destFile != null && SettingsBaseCast.AsSettingsBase(FileIdReader.GetData(destFile)) != null)
                {
                    StringCallbackInvoker.Report(progressCallback, StringTable2.GetString(42724));
                    contentChanged = FeatureFlags.GetValue(8096) != 0;
                    return;
                }
                StringCallbackInvoker.Report(progressCallback, StringTable2.GetString(41607));
                contentChanged = FeatureFlags.GetValue(8100) != 0;
                propertiesChanged = FeatureFlags.GetValue(8104) != 0;
                return;
            }
            // Reached only when all checks passed without a force-sync; only contentChanged is
            // reassigned, so propertiesChanged keeps its initial flag value.
            StringCallbackInvoker.Report(progressCallback, StringTable2.GetString(41709));
            contentChanged = FeatureFlags.GetValue(8108) != 0;
        }
    }
}

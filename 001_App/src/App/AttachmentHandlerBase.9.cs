/*
 * Opens one sync entry by recording its sync info, resolving a target path and looking up any
 * existing device record, then taking one of two paths. When CanCreate holds, it builds a record,
 * ties it to a spec entry, either merges it with the existing record or sends a report for a new
 * one, applies any stored name mapping from fileNames2, and writes the outcome into
 * SubmittalCache. Otherwise, when CanExecute holds, it saves the attachment and sets a flag for
 * the affected path in fileFlags. Every exception from either path is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talnelia._360Sync.WindowsSync;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Returns an empty FileMetadata2 when neither CanCreate nor CanExecute holds for the
        /// entry.
        /// </summary>
        public FileMetadata2 OpenEntry(FileEntry4 entry, string path, FileSync.FileSyncInfo syncInfo)
        {
            // The Contains check keeps fileSyncInfos from gaining the same sync info twice.
            if (!fileSyncInfos.Contains(syncInfo))
            {
                fileSyncInfos.Add(syncInfo);
            }
            // Only the file-name part of the path is used to resolve the target, so the folder
            // part of the path has no effect here.
            string fileName = System.IO.Path.GetFileName(path);
            bool touched;
            // The touched flag set by ResolveTargetPath is passed on unchanged to FindDeviceFile.
            string targetPath = ResolveTargetPath(entry, fileName, out touched);
            Submittal2 existing = FindDeviceFile(targetPath, syncInfo, entry, touched);
            FileMetadata2 result = new FileMetadata2();
            try
            {
                if (CanCreate(entry))
                {
                    EntryDraft draft = new EntryDraft();
                    Submittal2 record = CreateDeviceFile(entry, existing);
                    // The spec entry is looked up by identifier first. If that fails, the latest
                    // entry is used when the title or identifier is empty. Otherwise a value is
                    // fetched or created from both and cached in SubmittalSpecsCache.
                    EntryState state = FindEntryByPath(record.SpecIdentifier);
                    if (state == null)
                    {
                        if (string.IsNullOrEmpty(record.SpecTitle) || string.IsNullOrEmpty(record.SpecIdentifier))
                        {
                            state = GetLatestEntry();
                        }
                        else
                        {
                            state = GetOrCreateValue(record.SpecTitle, record.SpecIdentifier);
                            SubmittalSpecsCache.Add(state);
                        }
                    }
                    // The record's spec id and title are overwritten from the resolved state, so a
                    // title the record already had is replaced.
                    record.SpecId = state.Id;
                    record.SpecTitle = state.Title;
                    string error;
                    // Validation runs only for one specific state id. A failure is only logged and
                    // does not stop the entry.
                    if (string.Equals(record.StateId, StringTable2.Get(76347)))
                    {
                        if (!TryValidateEntry(record, ForgeCurrentUserSubmittalInfo, out error))
                        {
                            Log.Error(error);
                        }
                    }
                    if (existing != null)
                    {
                        // The folder path, Title and Revision are taken from the new record after merging,
                        // so the merge cannot keep stale values for them.
                        draft.ExpectedMember = MergeProperties(existing, record);
                        draft.ExpectedMember.SubmittalFolderPath = record.SubmittalFolderPath;
                        draft.ExpectedMember.Title = record.Title;
                        draft.ExpectedMember.Revision = record.Revision;
                        // The suffixed file name is tried before the plain file name, so a
                        // suffixed mapping wins when both exist.
                        string key = string.Concat(existing.SubmittalFileName, StringTable2.Get(76358));
                        string mappedName;
                        string localName;
                        // LoadRecord replaces the whole expected member, so the folder and title
                        // are saved before the call and restored after it. The mapping is removed
                        // so it is applied only once.
                        if (fileNames2.TryGetValue(key, out mappedName))
                        {
                            string folder = draft.ExpectedMember.SubmittalFolderPath;
                            string title = draft.ExpectedMember.Title;
                            draft.ExpectedMember = LoadRecord(draft.ExpectedMember, mappedName);
                            fileNames2.Remove(key);
                            draft.ExpectedMember.SubmittalFolderPath = folder;
                            draft.ExpectedMember.Title = title;
                            // The loaded member is added to deviceFiles only when its state
                            // matches, its folder is non-empty and no equal member is already
                            // listed.
                            if (string.Equals(draft.ExpectedMember.StateId, StringTable2.Get(76383)))
                            {
                                if (!string.IsNullOrEmpty(draft.ExpectedMember.SubmittalFolderPath))
                                {
                                    if (!deviceFiles.Any(draft.IsSameMember))
                                    {
                                        deviceFiles.Add(draft.ExpectedMember);
                                    }
                                }
                            }
                        }
                        else if (fileNames2.TryGetValue(existing.SubmittalFileName, out localName))
                        {
                            // The plain-name mapping is applied and consumed only when the mapped
                            // name ends with the member's state id. Otherwise it stays in
                            // fileNames2.
                            if (localName.EndsWith(draft.ExpectedMember.StateId))
                            {
                                draft.ExpectedMember = LoadRecord(draft.ExpectedMember, localName);
                                fileNames2.Remove(existing.SubmittalFileName);
                            }
                        }
                    }
                    else
                    {
                        string valueText = ResolveValueText(entry);
                        string reportId;
                        // With no existing record, a report must be sent first. Failing to send
                        // aborts this entry by throwing, so nothing is added to SubmittalCache.
                        if (!TrySendReport(record.SpecIdentifier, record.Description, record.SubmittalFolderPath, valueText, out reportId, out error))
                        {
                            Log.Error(error);
                            if (string.Equals(error, StringTable2.Get(76394)))
                            {
                                Log.Error(string.Concat(StringTable2.Get(76489), record.SubmittalFolderPath, StringTable2.Get(76548)));
                                Log.Error(StringTable2.Get(76675));
                            }
                            throw new Exception(string.Concat(StringTable2.Get(76489), record.SubmittalFolderPath, StringTable2.Get(76821)));
                        }
                        // The report id returned by TrySendReport becomes the record's PackageId
                        // before the expected member is resolved from it.
                        record.PackageId = reportId;
                        Log.Info(string.Concat(StringTable2.Get(77097), reportId, StringTable2.Get(10441)));
                        // As in the merge path, the folder, title and revision are reapplied from
                        // the record after resolution.
                        draft.ExpectedMember = ResolveWithFallback(record);
                        draft.ExpectedMember.SubmittalFolderPath = record.SubmittalFolderPath;
                        draft.ExpectedMember.Title = record.Title;
                        draft.ExpectedMember.Revision = record.Revision;
                        string resolvedName;
                        // For a new record the mapping is keyed by the value text rather than by a
                        // file name, and it has the same state-id suffix check.
                        if (fileNames2.TryGetValue(valueText, out resolvedName))
                        {
                            if (resolvedName.EndsWith(draft.ExpectedMember.StateId))
                            {
                                draft.ExpectedMember = LoadRecord(draft.ExpectedMember, resolvedName);
                                fileNames2.Remove(valueText);
                            }
                        }
                    }
                    // Ensures later code can rely on Attachments being a list even when resolution
                    // or loading left it null.
                    draft.ExpectedMember.Attachments = draft.ExpectedMember.Attachments ?? new List<SubmittalItem>();
                    if (existing == null)
                    {
                        SubmittalCache.Add(draft.ExpectedMember);
                    }
                    else
                    {
                        // The cached entry matching the expected member is replaced, but it keeps
                        // its existing attachment list. If the index equals the flag value, the
                        // cache is left unchanged.
                        int index = SubmittalCache.FindIndex(draft.IsMemberOfExpected);
                        if (index != FeatureFlags.Get(14328))
                        {
                            List<SubmittalItem> items = SubmittalCache[index].Attachments;
                            draft.ExpectedMember.Attachments = items;
                            SubmittalCache[index] = draft.ExpectedMember;
                        }
                    }
                    // The returned metadata comes from the final expected member together with the
                    // entry's version identifier.
                    result = BuildDateEntryFromValue(draft.ExpectedMember, entry.VersionIdentifier);
                }
                else if (CanExecute(entry))
                {
                    try
                    {
                        result = SaveAttachment(entry, existing, path);
                        // The flag key is the existing file name, then the existing folder, and
                        // DefaultPath.Value when there is no existing record. For example, an
                        // existing record with a null file name and folder "A" gives the key "A".
                        string savedPath = existing != null ? existing.SubmittalFileName : null;
                        if (savedPath == null)
                        {
                            savedPath = existing != null ? existing.SubmittalFolderPath : DefaultPath.Value;
                        }
                        if (!string.IsNullOrEmpty(savedPath))
                        {
                            // The flag is set through the indexer, so a path that is already
                            // present is overwritten.
                            fileFlags[savedPath] = FeatureFlags.Get(14332) != 0;
                        }
                    }
                    catch (Exception ex)
                    {
                        string failedPath = existing != null ? existing.SubmittalFileName : null;
                        if (failedPath == null)
                        {
                            failedPath = existing != null ? existing.SubmittalFolderPath : DefaultPath.Value;
                        }
                        if (!string.IsNullOrEmpty(failedPath))
                        {
                            // The failure flag uses the same key choice as the success path. It is
                            // set before rethrowing, so the outer catch logs the error a second
                            // time.
                            fileFlags[failedPath] = FeatureFlags.Get(14336) != 0;
                            Log.Error(string.Concat(StringTable2.Get(77176), failedPath, StringTable2.Get(18526), ex.Message));
                        }
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                // Both branches end here on failure, including a report that could not be sent.
                // The bare throw keeps the original stack trace.
                Log.Error(StringTable2.Get(77255), ex.Message);
                throw;
            }
            return result;
        }
    }
}

/*
 * Maps synced files and attachments to workflow transitions, RFI-style items and submittal spec
 * sections, and decides whether a conflicting entry is a reference or a local file. Two caches,
 * RFICache and SubmittalSpecsCache, are shared by these methods and are filled from Connection on
 * first use while they are empty. ResolveSourcePath and ResolveTargetPath check the entry's source
 * type and return either the given path or a normalized name. GetOrAddIndexEntry looks up a cached
 * item by type name or file name, and otherwise by the sync index's destination id. The status
 * helpers read the permitted statuses from ForgeCurrentUserRFIInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talnelia._360Sync;
using Talnelia._360Sync.WindowsSync;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Returns null when neither search finds a transition. The library fallback matches on
        /// fileName only and ignores folderPath.
        /// </summary>
        private StateTransition2 FindMatchingFile(List<WorkflowAction> actions, string fileName, string folderPath)
        {
            // Only the first action outside the library path is searched, and both of its ids are
            // compared ignoring case.
            var action = actions.FirstOrDefault(candidate => candidate.Id.IndexOf("$/360 Vault/Library", StringComparison.InvariantCultureIgnoreCase) < 0);
            var file = action?.Transitions.FirstOrDefault(candidate => candidate.StateFrom.Id.Equals(fileName, StringComparison.InvariantCultureIgnoreCase) && candidate.StateTo.Id.Equals(folderPath, StringComparison.InvariantCultureIgnoreCase));

            if (file != null)
            {
                return file;
            }

            //if above is null, check to see if its in the library folder?
            var libraryAction = actions.FirstOrDefault(candidate => candidate.Id.IndexOf("$/360 Vault/Library", StringComparison.InvariantCultureIgnoreCase) >= 0);
            return libraryAction?.Transitions.FirstOrDefault(candidate => candidate.StateFrom.Id.Equals(fileName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// RFIs, and Procore files that carry an RFI, count as references and keep the given
        /// path. Cached items and plain Procore files return their own normalized name instead.
        /// </summary>
        internal string ResolveSourcePath(FileEntry4 entry, string path, out bool isReference)
        {
            isReference = false;
            if (entry.Source is Issue5)
            {
                isReference = true;
                return path;
            }

            var cachedItem = entry.Source as CachedItem;
            if (cachedItem != null)
            {
                return DocumentClient3.NormalizeName(cachedItem.DisplayName);
            }

            var projectFile = entry.Source as ProjectFile;
            if (projectFile != null)
            {
                // A ProjectFile is a reference exactly when its source_data is an Rfi. Otherwise
                // it returns NormalizeName applied to its own name, whatever path was passed in.
                bool isLocal = !(projectFile.source_data is Rfi);
                isReference = !isLocal;
                if (!isLocal)
                {
                    return path;
                }

                return DocumentClient3.NormalizeName(projectFile.name);
            }

            //not sure if this can be hit, but throwing just in case
            throw new Exception("Cannot determine if merge conflict is a reference, file ID is null AND Version ID is null");
        }

        /// <summary>
        /// Mirrors ResolveSourcePath for the submittal side. Submittal2 sources are references that
        /// return path unchanged, SubmittalItem returns its normalized DisplayName, and any other
        /// source type throws.
        /// </summary>
        internal string ResolveTargetPath(FileEntry4 entry, string path, out bool isReference)
        {
            isReference = false;
            if (entry.Source is Submittal2)
            {
                isReference = true;
                return path;
            }

            var submittal = entry.Source as SubmittalItem;
            if (submittal != null)
            {
                return DocumentClient3.NormalizeName(submittal.DisplayName);
            }

            var projectFile = entry.Source as ProjectFile;
            if (projectFile != null)
            {
                // Unlike the source side, a ProjectFile always returns its normalized
                // submittal_title, even when it is flagged as a reference.
                isReference = projectFile.source_data is Submittal;
                return DocumentClient3.NormalizeName(projectFile.submittal_title);
            }

            //not sure if this can be hit, but throwing just in case
            throw new Exception("Cannot determine if merge conflict is a reference, file ID is null AND Version ID is null");
        }

        /// <summary>
        /// Without an entry, matches RFIFileName against key exactly and case-sensitively. With an
        /// entry, it first derives a type name from the source and then falls back to the sync
        /// index, returning null if nothing matches.
        /// </summary>
        private Issue5 GetOrAddIndexEntry(string key, FileSync.FileSyncInfo syncInfo, FileEntry4 entry = null)
        {
            // A load that returns zero items leaves the cache empty, so the load is repeated on
            // the next call.
            if (this.RFICache.Count == 0)
            {
                this.RFICache = this.Connection.LoadItems(this.Project, this.MergeAttachments, null);
            }

            if (entry != null)
            {
                var typeName = "";
                var change = entry.Source as Issue5;
                if (change != null)
                {
                    typeName = change.CustomIdentifier;
                }
                else
                {
                    var projectFile = entry.Source as ProjectFile;
                    if (projectFile != null)
                    {
                        var rfi = projectFile.source_data as Rfi;
                        typeName = rfi?.TypeName ?? "";
                    }
                }

                // A non-empty type name is matched against CustomIdentifier ignoring case. Only
                // when it is empty is key matched against RFIFileName.
                Issue5 cachedChange = !string.IsNullOrEmpty(typeName)
                    ? this.RFICache.FirstOrDefault(candidate => string.Equals(candidate.CustomIdentifier, typeName, StringComparison.InvariantCultureIgnoreCase))
                    : this.RFICache.FirstOrDefault(candidate => candidate.RFIFileName == key);

                if (cachedChange == null)
                {
                    string fullName = null;
                    // The index record's DestinationFileId is cut at the first separator
                    // character, and the part before it is taken as the item Id. For example, an
                    // id made of "abc", the separator and "7" gives "abc".
                    SyncIndexFile indexFile = syncInfo.SyncIndex.GetOrAddProject(syncInfo.IndexFileName).GetOrAddFile(entry.FileName, out bool found);
                    if (!string.IsNullOrEmpty(indexFile.DestinationFileId))
                    {
                        int separatorIndex = indexFile.DestinationFileId.IndexOf((char)ConstantTable.Get(14412));
                        if (separatorIndex >= 0)
                        {
                            fullName = indexFile.DestinationFileId.Substring(0, separatorIndex);
                        }
                        else
                        {
                            fullName = indexFile.DestinationFileId;
                        }
                    }

                    // When DestinationFileId is empty, fullName stays null and only an item whose
                    // Id is null would match.
                    cachedChange = this.RFICache.FirstOrDefault(candidate => string.Equals(candidate.Id, fullName, StringComparison.InvariantCultureIgnoreCase));
                }

                return cachedChange;
            }

            return this.RFICache.FirstOrDefault(candidate => candidate.RFIFileName == key);
        }

        /// <summary>
        /// Spec sections are loaded the first time they are needed, and the identifier is
        /// compared ignoring case.
        /// </summary>
        private EntryState FindEntryByPath(string path)
        {
            if (this.SubmittalSpecsCache.Count == 0)
            {
                this.SubmittalSpecsCache = this.Connection.LoadSubmittalSpecs(this.Project);
            }

            // Returns null when no identifier matches. Each cached section needs a non-null
            // Identifier, because Equals is called on it.
            return this.SubmittalSpecsCache.FirstOrDefault(entry => entry.Identifier.Equals(path, StringComparison.InvariantCultureIgnoreCase));

        }

        /// <summary>
        /// A section whose identifier starts with "1." is preferred. Otherwise a new one is built
        /// from the title of the most recently created section, and it is added to the cached
        /// list so later calls find it.
        /// </summary>
        private EntryState GetLatestEntry()
        {
            if (this.SubmittalSpecsCache.Count == 0)
            {
                this.SubmittalSpecsCache = this.Connection.LoadSubmittalSpecs(this.Project);
            }
            // When several sections start with "1.", the first in cache order wins.
            var latestEntry = this.SubmittalSpecsCache.FirstOrDefault(entry => entry.Identifier.StartsWith("1.", StringComparison.InvariantCultureIgnoreCase));
            if (latestEntry == null)
            {
                // With an empty cache the text comes from the string table. Otherwise it comes
                // from the section with the latest CreatedAt; OrderBy is stable, so on ties the
                // one later in the list wins.
                var entryText = this.SubmittalSpecsCache.Any() ? this.ReadEntryText(this.SubmittalSpecsCache.OrderBy(entry => entry.CreatedAt).LastOrDefault()) : StringTable.Get(12713);
                latestEntry = this.GetOrCreateValue(StringTable.Get(77991), entryText);
                this.SubmittalSpecsCache.Add(latestEntry);
            }

            return latestEntry;
        }

        /// <summary>
        /// Returns the section's Identifier via Path.Combine. Any exception, such as the
        /// ArgumentNullException for a null identifier, is logged with the title and identifier and
        /// then rethrown.
        /// </summary>
        private string ReadEntryText(EntryState entry)
        {
            try
            {
                return System.IO.Path.Combine(entry.Identifier);
            }
            catch (Exception exception)
            {
                App.Log.Track(WelvaVia.Logging.LogType.Error, string.Concat(this.DisplayName, ": Filename=", entry.Title, ", Path=", entry.Identifier));
                Log.LogError(string.Concat(this.DisplayName, ": CalculateFilePath"), exception);
                throw;
            }
        }

        private string[] GetFileNames()
        {
            // The null check covers only ForgeCurrentUserRFIInfo itself; when it is null, an empty
            // array is returned.
            return this.ForgeCurrentUserRFIInfo?.PermittedActions.CreateRfi.PermittedStatuses.Select(rule => rule.Status).ToArray() ?? new string[0];
        }

        private string[] GetAllNames()
        {
            // ForgeCurrentUserRFIInfo is read without a null check here, so it must be set before
            // this is called.
            return this.ForgeCurrentUserRFIInfo.Workflow.Roles.ToArray() ?? new string[0];
        }

        /// <summary>
        /// Picks the first permitted status that the current folder name starts with
        /// (culture-sensitive, case-sensitive), else the first status, else null. For example, a
        /// folder "Open - Review" with statuses "Draft" and "Open" gives "Open".
        /// </summary>
        private string GetPreferredName()
        {
            // CurrentForgeRFIFolder must be non-null; only its Name is allowed to be null, in
            // which case the first status is returned.
            var prefix = this.CurrentForgeRFIFolder.Name;
            var names = new List<string>();

            var rules = this.ForgeCurrentUserRFIInfo?.PermittedActions.CreateRfi.PermittedStatuses;
            foreach (var rule in rules ?? Enumerable.Empty<StatusRule>())
            {
                names.Add(rule.Status);
            }

            return names.FirstOrDefault(name => prefix != null && prefix.StartsWith(name)) ?? names.FirstOrDefault();
        }
    }
}

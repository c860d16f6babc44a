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
        /// The transition, among the permitted actions, that leaves the current state for a
        /// state ending with the wanted suffix; the first transition from the current state when
        /// none ends so; null when the submittal has no such transition.
        /// </summary>
        private StateTransition2 FindMatchingFile(List<WorkflowAction> actions, string stateId, string suffix)
        {
            var transitions = actions.Where(action => action.Transitions != null)
                .SelectMany(action => action.Transitions)
                .Where(transition => transition.StateFrom == null || string.Equals(transition.StateFrom.Id, stateId, StringComparison.InvariantCultureIgnoreCase))
                .ToList();
            return transitions.FirstOrDefault(transition => transition.StateTo?.Id != null && transition.StateTo.Id.EndsWith(suffix ?? "", StringComparison.InvariantCultureIgnoreCase))
                ?? transitions.FirstOrDefault();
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
        /// For a Procore file this returns the normalized name of the submittal it belongs to,
        /// whether or not it carries one. Only the reference flag depends on that.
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
                isReference = projectFile.source_data is Submittal;
                return DocumentClient3.NormalizeName(projectFile.submittal_title ?? projectFile.name);
            }

            //not sure if this can be hit, but throwing just in case
            throw new Exception("Cannot determine if merge conflict is a reference, file ID is null AND Version ID is null");
        }

        /// <summary>
        /// Loads the RFI cache from the client only while it is empty, so an empty result from
        /// LoadItems means the next call loads again. With an entry, matching goes by RFI number
        /// first, then by file name, then by the sync index's remote id.
        /// </summary>
        private Issue5 GetOrAddIndexEntry(string key, FileSync.FileSyncInfo syncInfo, FileEntry4 entry = null)
        {
            if (this.RFICache.Count == 0)
            {
                this.RFICache = this.Connection.LoadItems(this.Project, LoadOptionHolder.Invoke(this), null) ?? new List<Issue5>();
            }

            if (entry != null)
            {
                var number = "";
                var change = entry.Source as Issue5;
                if (change != null)
                {
                    number = change.CustomIdentifier;
                }
                else
                {
                    var projectFile = entry.Source as ProjectFile;
                    if (projectFile != null)
                    {
                        var rfi = projectFile.source_data as Rfi;
                        number = rfi?.Name;
                    }
                }

                // A non-empty number decides the match on its own, so the file name is not
                // compared when a number exists and nothing matches it.
                Issue5 cachedChange = !string.IsNullOrEmpty(number)
                    ? this.RFICache.FirstOrDefault(candidate => string.Equals(candidate.CustomIdentifier, number, StringComparison.InvariantCultureIgnoreCase))
                    : this.RFICache.FirstOrDefault(candidate => candidate.RFIFileName == key);

                if (cachedChange == null && syncInfo.SyncIndex != null)
                {
                    // The index entry of the source file records the RFI id it was synced to.
                    string remoteId = syncInfo.SyncIndex.GetOrAddProject(syncInfo.IndexFileName).GetOrAddFile(syncInfo.SourceFileName ?? key, out bool found).DestinationFileId;
                    if (!string.IsNullOrEmpty(remoteId))
                    {
                        cachedChange = this.RFICache.FirstOrDefault(candidate => string.Equals(candidate.Id, remoteId, StringComparison.InvariantCultureIgnoreCase));
                    }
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
                this.SubmittalSpecsCache = this.Connection.LoadSubmittalSpecs(this.Project) ?? new List<EntryState>();
            }

            return this.SubmittalSpecsCache.FirstOrDefault(entry => string.Equals(entry.Identifier, path, StringComparison.InvariantCultureIgnoreCase));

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
                this.SubmittalSpecsCache = this.Connection.LoadSubmittalSpecs(this.Project) ?? new List<EntryState>();
            }
            var latestEntry = this.SubmittalSpecsCache.FirstOrDefault(entry => entry.Identifier != null && entry.Identifier.StartsWith("1.", StringComparison.InvariantCultureIgnoreCase));
            if (latestEntry == null)
            {
                var entryText = this.SubmittalSpecsCache.Any() ? this.ReadEntryText(this.SubmittalSpecsCache.OrderBy(entry => entry.CreatedAt).LastOrDefault()) : StringTable.Get(12713);
                latestEntry = this.GetOrCreateValue(StringTable.Get(77991), entryText);
                this.SubmittalSpecsCache.Add(latestEntry);
            }

            return latestEntry;
        }

        /// <summary>
        /// The title of a spec section; a failure is logged with the section and thrown again.
        /// </summary>
        private string ReadEntryText(EntryState entry)
        {
            try
            {
                return entry.Title;
            }
            catch (Exception exception)
            {
                Log?.Error(string.Concat("Reading the spec section ", entry?.Identifier, " failed."), exception);
                throw;
            }
        }

        /// <summary>
        /// The statuses the user may create RFIs with; empty when the permissions are unknown.
        /// </summary>
        private string[] GetFileNames()
        {
            return this.ForgeCurrentUserRFIInfo?.PermittedActions?.CreateRfi?.PermittedStatuses?.Select(rule => rule.Status).ToArray() ?? new string[0];
        }

        /// <summary>
        /// The roles of the project's RFI workflow; empty when the workflow is unknown.
        /// </summary>
        private string[] GetAllNames()
        {
            return this.ForgeCurrentUserRFIInfo?.Workflow?.Roles ?? new string[0];
        }

        /// <summary>
        /// Returns the first workflow role the RFI folder's name starts with, using a
        /// case-sensitive comparison. If none matches it falls back to the first role, and it
        /// returns null when there are no roles.
        /// </summary>
        private string GetPreferredName()
        {
            var prefix = this.CurrentForgeRFIFolder?.Name;
            var names = new List<string>(GetAllNames());

            return names.FirstOrDefault(name => prefix != null && prefix.StartsWith(name)) ?? names.FirstOrDefault();
        }
    }
}

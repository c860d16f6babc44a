using System;
using System.Collections.Generic;
using System.Linq;
using Talnelia._360Sync;
using Talnelia._360Sync.WindowsSync;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        private StateTransition2 FindMatchingFile(List<WorkflowAction> actions, string fileName, string folderPath)
        {
            // Actions outside the library folder are searched first, and there both the name and
            // the folder path must match. Only the first such action is checked.
            var action = actions.FirstOrDefault(candidate => candidate.Folder.Path.IndexOf("$/360 Vault/Library", StringComparison.InvariantCultureIgnoreCase) < 0);
            var file = action?.Files.FirstOrDefault(candidate => candidate.File.Name.Equals(fileName, StringComparison.InvariantCultureIgnoreCase) && candidate.FolderPath.Equals(folderPath, StringComparison.InvariantCultureIgnoreCase));

            if (file != null)
            {
                return file;
            }

            //if above is null, check to see if its in the library folder?
            var libraryAction = actions.FirstOrDefault(candidate => candidate.Folder.Path.IndexOf("$/360 Vault/Library", StringComparison.InvariantCultureIgnoreCase) >= 0);
            return libraryAction?.Files.FirstOrDefault(candidate => candidate.File.Name.Equals(fileName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Pending changes, and project files that are not local, count as references and keep the
        /// given path. Cached items and local project files return their own normalized name
        /// instead.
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
                return DocumentClient3.NormalizeName(cachedItem.Name);
            }

            var projectFile = entry.Source as ProjectFile;
            if (projectFile != null)
            {
                isReference = !projectFile.IsLocal;
                if (!projectFile.IsLocal)
                {
                    return path;
                }

                return DocumentClient3.NormalizeName(projectFile.Name);
            }

            //not sure if this can be hit, but throwing just in case
            throw new Exception("Cannot determine if merge conflict is a reference, file ID is null AND Version ID is null");
        }

        /// <summary>
        /// For a project file this returns the normalized name of its parent, whether or not the
        /// file is local. Only the reference flag depends on IsLocal.
        /// </summary>
        internal string ResolveTargetPath(FileEntry4 entry, string path, out bool isReference)
        {
            isReference = false;
            if (entry.Source is LoadResult)
            {
                isReference = true;
                return path;
            }

            var submittal = entry.Source as SubmittalItem;
            if (submittal != null)
            {
                return DocumentClient3.NormalizeName(submittal.Name);
            }

            var projectFile = entry.Source as ProjectFile;
            if (projectFile != null)
            {
                isReference = !projectFile.IsLocal;
                return DocumentClient3.NormalizeName(projectFile.Parent.Name);
            }

            //not sure if this can be hit, but throwing just in case
            throw new Exception("Cannot determine if merge conflict is a reference, file ID is null AND Version ID is null");
        }

        /// <summary>
        /// Loads the pending-change cache from the client only while it is empty, so an empty
        /// result from LoadItems means the next call loads again. With an entry, matching goes by
        /// type name first, then by key, then by the index file's full name.
        /// </summary>
        private Issue5 GetOrAddIndexEntry(string key, FileSync.FileSyncInfo syncInfo, FileEntry4 entry = null)
        {
            if (this.PendingChanges.Count == 0)
            {
                this.PendingChanges = this.Client.LoadItems(this.Project, this.IncludeArchived, null);
            }

            if (entry != null)
            {
                var typeName = "";
                var change = entry.Source as Issue5;
                if (change != null)
                {
                    typeName = change.TypeName;
                }
                else
                {
                    var projectFile = entry.Source as ProjectFile;
                    if (projectFile != null)
                    {
                        var rfi = projectFile.Source as Rfi;
                        typeName = rfi.TypeName;
                    }
                }

                // A non-empty type name decides the match on its own, so the key is not compared
                // when a type name exists and nothing matches it.
                Issue5 cachedChange = !string.IsNullOrEmpty(typeName)
                    ? this.PendingChanges.FirstOrDefault(candidate => string.Equals(candidate.TypeName, typeName, StringComparison.InvariantCultureIgnoreCase))
                    : this.PendingChanges.FirstOrDefault(candidate => candidate.Key == key);

                if (cachedChange == null)
                {
                    string fullName = null;
                    // The index path is cut at the first separator character, and the text before
                    // it is taken as the full name. Without a separator the whole path is used,
                    // and with an empty path the full name stays null.
                    SyncIndexFile indexFile = FileSync.GetIndexFile(FileSync.GetRelativePath(entry), syncInfo);
                    if (!string.IsNullOrEmpty(indexFile.Path))
                    {
                        int separatorIndex = indexFile.Path.IndexOf((char)ConstantTable.Get(14412));
                        if (separatorIndex >= 0)
                        {
                            fullName = indexFile.Path.Substring(0, separatorIndex);
                        }
                        else
                        {
                            fullName = indexFile.Path;
                        }
                    }

                    cachedChange = this.PendingChanges.FirstOrDefault(candidate => string.Equals(candidate.FullName, fullName, StringComparison.InvariantCultureIgnoreCase));
                }

                return cachedChange;
            }

            return this.PendingChanges.FirstOrDefault(candidate => candidate.Key == key);
        }

        /// <summary>
        /// Reviewer entries are loaded the first time they are needed, and the name is compared
        /// ignoring case.
        /// </summary>
        private EntryState FindEntryByPath(string path)
        {
            if (this.Entries.Count == 0)
            {
                this.Entries = this.Client.LoadReviewers(this.Project);
            }

            return this.Entries.FirstOrDefault(entry => entry.Name.Equals(path, StringComparison.InvariantCultureIgnoreCase));

        }

        /// <summary>
        /// An entry whose name starts with "1." is preferred. Otherwise a new one is built from the
        /// text of the most recently created entry, and it is added to the cached list so later
        /// calls find it.
        /// </summary>
        private EntryState GetLatestEntry()
        {
            if (this.Entries.Count == 0)
            {
                this.Entries = this.Client.LoadReviewers(this.Project);
            }
            var latestEntry = this.Entries.FirstOrDefault(entry => entry.Name.StartsWith("1.", StringComparison.InvariantCultureIgnoreCase));
            if (latestEntry == null)
            {
                var entryText = this.Entries.Any() ? this.ReadEntryText(this.Entries.OrderBy(entry => entry.Created).LastOrDefault()) : StringTable.Get(12713);
                latestEntry = this.GetOrCreateValue(StringTable.Get(77991), entryText);
                this.Entries.Add(latestEntry);
            }

            return latestEntry;
        }

        /// <summary>
        /// Failures are tracked and logged with the file name and path, then thrown again to the
        /// caller.
        /// </summary>
        private string ReadEntryText(EntryState entry)
        {
            try
            {
                return System.IO.Path.Combine(this.Client.GetPermission(this.Project, entry.FileName));
            }
            catch (Exception exception)
            {
                GlobalValues.TrackException(this.LogSource, new Dictionary<string, string>() { { "Filename", entry.FileName }, { "Path", entry.Path } });
                Logger.LogError(this.LogSource, DebugInformation.Create("CalculateFilePath", exception));
                throw;
            }
        }

        /// <summary>
        /// Gives an empty array when the configuration has no permissions.
        /// </summary>
        private string[] GetFileNames()
        {
            return this.Configuration.Permissions?.Workflow.Rules.Select(rule => rule.Name).ToArray() ?? new string[0];
        }

        private string[] GetAllNames()
        {
            return this.Lookup.Pairs.Select(pair => pair.Name).ToArray() ?? new string[0];
        }

        /// <summary>
        /// Returns the first alias that the root folder's full path starts with, using a
        /// case-sensitive comparison. If none matches it falls back to the first alias, and it
        /// returns null when there are no aliases.
        /// </summary>
        private string GetPreferredName()
        {
            var prefix = this.RootFolder.FullPath;
            var names = new List<string>();

            var rules = this.Configuration.Permissions?.Workflow.Rules;
            foreach (var rule in rules ?? Enumerable.Empty<StatusRule>())
            {
                names.AddRange(rule.Aliases);
            }

            return names.FirstOrDefault(name => prefix != null && prefix.StartsWith(name)) ?? names.FirstOrDefault();
        }
    }
}

/*
 * Exposes workspace, folder, tag and folder-path lookups plus folder creation over pooled
 * connections, and answers each with an anonymous object carrying a success flag. Each lookup and
 * CreateFolder run their work as a lambda through WithConnection, which hands the connection pool,
 * the settings and UpsertConnection to BridgeUtil. Folder data is cached per
 * "{connectionId}_{projectId}" key. The first top-level GetSubFolders call for a key fills both
 * the top-level list and a flattened id-to-folder map, and later child, ancestor and path lookups
 * read these before falling back to live calls. CreateFolder and ClearCache drop entries, so the
 * next top-level listing rebuilds them, and every cache access is done under one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using Talnelia.Seldedex.Dto.Folder;
using Talnelia.Seldedex.Dto.Workspace;

namespace Talnelia._360Sync.Platform
{
    public class SeldedexBridge
    {
        /// <summary>
        /// Pooled connections keyed by settings.GetConnectionId(), filled through
        /// BridgeUtil.UpsertConnection.
        /// </summary>
        private Dictionary<string, SeldedexConnection> _connections;
        /// <summary>
        /// Root folders returned by GetFolders, keyed "{connectionId}_{projectId}".
        /// </summary>
        private readonly Dictionary<string, IEnumerable<SeldedexFolder>> _topLevelFolders;
        /// <summary>
        /// Same key as the top-level cache; maps FolderID to folder across the whole nested tree so
        /// any folder can be found without walking it.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, SeldedexFolder>> _folderTrees;
        /// <summary>
        /// Guards both folder caches, since plain Dictionary instances are shared across calls
        /// here.
        /// </summary>
        private readonly object _cacheLock = new object();

        public SeldedexBridge()
        {
            _connections = new Dictionary<string, SeldedexConnection>();
            _topLevelFolders = new Dictionary<string, IEnumerable<SeldedexFolder>>();
            _folderTrees = new Dictionary<string, Dictionary<string, SeldedexFolder>>();
        }

        public UpsertConnectionResult UpsertConnection(SeldedexConnectionSettings settings)
        {
            var dataSource = new SeldedexDataSource(settings);
            // When the data source declines to connect, a failure result carrying its reason is
            // returned and the pool is left untouched.
            if (!dataSource.ShouldAttemptConnection(null, new Extension.IIntegrationConnection[0], out var error))
            {
                var failure = new UpsertConnectionResult();
                failure.Success = false;
                failure.DoNotAttemptReason = error;
                return failure;
            }

            return BridgeUtil.UpsertConnection(_connections, settings.GetConnectionId(), dataSource.CreateConnection(false), false);
        }

        public object GetWorkspaces(SeldedexConnectionSettings settings)
        {
            return WithConnection(settings, ctx =>
            {
                // A null workspace list is treated as empty, giving an empty result instead of an
                // exception.
                var workspaces = ctx.Workspaces.GetWorkspaces() ?? Enumerable.Empty<SeldedexWorkspace>();
                var workspaceList = workspaces
                    .OrderBy(w => w.Name)
                    .Select(w => new { Value = w.WorkspaceId, Name = w.Name })
                    .ToList();

                return new { success = true, workspaces = workspaceList };
            });
        }

        /// <summary>
        /// Returns ancestor ids from the immediate parent upward, excluding folderId itself. A null
        /// folderId yields null, which GetSubFolders passes straight into its result. Any exception
        /// yields an empty list, so the caller still returns its folders.
        /// </summary>
        private List<string> GetUserSpecificAncestorChain(SeldedexConnection ctx, SeldedexWorkspace workspace, string folderId, string cacheKey = null)
        {
            var set = new List<string>();
            if (folderId == null) return null;

            try
            {
                lock (_cacheLock)
                {
                    // Cached path, for example C (parent B), B (parent A), A (no parent): C adds
                    // B, B adds A, A stops, giving [B, A]. If folderId is not in the map the
                    // result is empty, with no live fallback.
                    if (cacheKey != null && _folderTrees.TryGetValue(cacheKey, out var cachedTree))
                    {
                        set.Clear();
                        string currentId = folderId;
                        while (currentId != null && cachedTree.ContainsKey(currentId))
                        {
                            var folder = cachedTree[currentId];
                            // The walk also ends when a parent id is missing from the map, so the
                            // chain can stop short of the root.
                            if (folder.ParentFolderID == null || string.IsNullOrEmpty(folder.ParentFolderID))
                                break;

                            set.Add(folder.ParentFolderID);
                            currentId = folder.ParentFolderID;
                        }
                        return set;
                    }
                }

                // Live path when no tree is cached: each parent is fetched by id and its own
                // FolderID is added, stopping when a lookup returns null or a folder has a null
                // ParentFolderID.
                SeldedexFolder parent = ctx.Folders.GetFolderByPath(workspace, folderId);
                set = new List<string>();
                while (parent != null && parent.ParentFolderID != null)
                {
                    parent = ctx.Folders.GetFolderByPath(workspace, parent.ParentFolderID);
                    if (parent == null) break;
                    set.Add(parent.FolderID);
                }

                return set;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Depth-first flatten into targetCache. Folders with a null or empty FolderID are skipped
        /// together with their whole subtree, and a repeated id overwrites the earlier entry.
        /// </summary>
        private void PopulateExpansionCache(IEnumerable<SeldedexFolder> children, Dictionary<string, SeldedexFolder> targetCache)
        {
            if (children == null) return;
            foreach (var folder in children)
            {
                if (folder != null)
                {
                    if (!string.IsNullOrEmpty(folder.FolderID))
                    {
                        targetCache[folder.FolderID] = folder;
                        if (folder.Folders != null && folder.Folders.Any())
                        {
                            PopulateExpansionCache(folder.Folders, targetCache);
                        }
                    }
                }
            }
        }

        public object GetSubFolders(GetSubFoldersInput input)
        {
            return WithConnection(input.Settings, ctx =>
            {
                var workspace = ctx.Workspaces.FindWorkspace(input.ProjectId);
                var internalCacheId = $"{input.Settings.GetConnectionId()}_{input.ProjectId}";
                var ancestorIds = new List<string>();
                IEnumerable<SeldedexFolder> folders;

                // A null ParentFolderId means the root level. Only this mode fills the caches and
                // computes the ancestor chain for SelectedFolderId.
                if (input.ParentFolderId == null)
                {
                    lock (_cacheLock)
                    {
                        if (!_topLevelFolders.ContainsKey(internalCacheId))
                        {
                            // The live fetch runs while the lock is held, so other cache users
                            // wait for it.
                            folders = ctx.Folders.GetFolders(workspace);
                            _topLevelFolders[internalCacheId] = folders;

                            var treeCache = new Dictionary<string, SeldedexFolder>();
                            PopulateExpansionCache(folders, treeCache);
                            _folderTrees[internalCacheId] = treeCache;
                        }
                        else
                        {
                            folders = _topLevelFolders[internalCacheId];
                        }
                    }

                    // Called after the lock is released; the method takes the lock itself to read
                    // the tree just built or reused.
                    ancestorIds = GetUserSpecificAncestorChain(ctx, workspace, input.SelectedFolderId, internalCacheId);
                }
                else
                {
                    lock (_cacheLock)
                    {
                        IEnumerable<SeldedexFolder> children;
                        // Child request: the children of a cached entry are used when present,
                        // otherwise the folder is fetched live. Null becomes empty, and
                        // ancestorIds stays an empty list in this mode.
                        if (_folderTrees.ContainsKey(internalCacheId) && _folderTrees[internalCacheId].ContainsKey(input.ParentFolderId))
                        {
                            children = _folderTrees[internalCacheId][input.ParentFolderId].Folders;
                        }
                        else
                        {
                            children = ctx.Folders.GetFolderByPath(workspace, input.ParentFolderId)?.Folders;
                        }
                        folders = children ?? Enumerable.Empty<SeldedexFolder>();
                    }
                }

                var folderList = folders
                    .Select(f => new { Value = f.FolderID, Name = f.FolderName })
                    .ToList();

                return new { success = true, folders = folderList, ancestorIds = ancestorIds };
            });
        }

        public object CreateFolder(CreateFolderInput input)
        {
            return WithConnection(input.Settings, ctx =>
            {
                var workspace = ctx.Workspaces.FindWorkspace(input.ProjectId);
                // A null from EnsureFolder is turned into an exception rather than a success
                // result.
                var folder = ctx.Folders.EnsureFolder(workspace, input.Name, input.ParentFolderId);

                if (folder == null)
                    throw new System.InvalidOperationException("Folder creation failed");

                // Invalidate cache
                var cacheKey = $"{input.Settings.GetConnectionId()}_{input.ProjectId}";
                // Dropping both entries for this key makes the next top-level listing reload from
                // the service, so the new folder shows up; until then child lookups go live.
                lock (_cacheLock)
                {
                    _topLevelFolders.Remove(cacheKey);
                    _folderTrees.Remove(cacheKey);
                }

                return new { success = true };
            });
        }

        /// <summary>
        /// ParentFolderId selects root or child mode in GetSubFolders; SelectedFolderId is read
        /// only in root mode.
        /// </summary>
        public class GetSubFoldersInput
        {
            public SeldedexConnectionSettings Settings { get; set; }
            public string ProjectId { get; set; }
            public string ParentFolderId { get; set; }
            public string SelectedFolderId { get; set; }
        }

        /// <summary>
        /// Reuses Settings, ProjectId and ParentFolderId for CreateFolder, which does not read
        /// SelectedFolderId.
        /// </summary>
        public class CreateFolderInput : GetSubFoldersInput
        {
            public string Name { get; set; }
        }

        public object GetTags(GetTagsInput input)
        {
            return WithConnection(input.Settings, ctx =>
            {
                // Both lookups take the project id directly. Null lists become empty, and only
                // ActionCode and Code are kept.
                var statuses = ctx.Workspaces.GetDocStatuses(input.ProjectId);
                var purposes = ctx.Workspaces.GetPurposesOfIssue(input.ProjectId);
                var docStatuses = statuses != null ? statuses.Select(s => s.ActionCode).ToList() : new List<string>();
                var issuePurposes = purposes != null ? purposes.Select(p => p.Code).ToList() : new List<string>();

                return new { success = true, docStatuses = docStatuses, issuePurposes = issuePurposes };
            });
        }

        public class GetTagsInput
        {
            public SeldedexConnectionSettings Settings { get; set; }
            public string ProjectId { get; set; }
        }

        public object GetFolderName(GetFolderNameInput input)
        {
            return WithConnection(input.Settings, ctx =>
            {
                var workspace = ctx.Workspaces.FindWorkspace(input.ProjectId);
                var internalCacheId = $"{input.Settings.GetConnectionId()}_{input.ProjectId}";

                lock (_cacheLock)
                {
                    if (_folderTrees.ContainsKey(internalCacheId))
                    {
                        // A null path, such as an id missing from the map, falls through to the
                        // live GetFolderPath after the lock is released.
                        var path = ResolveFolderPath(_folderTrees[internalCacheId], input.FolderId);
                        if (path != null)
                        {
                            return new { success = true, folderName = path };
                        }
                    }
                }

                var folderName = ctx.Folders.GetFolderPath(workspace, input.FolderId);
                return new { success = true, folderName = folderName };
            });
        }

        /// <summary>
        /// Builds a root-first path joined by backslashes. Example: C "Specs" with parent B
        /// "Design" with parent A "Project" (no parent) collects [Specs, Design, Project], which
        /// reverses to "Project\Design\Specs". If an ancestor is missing from the map, the path
        /// starts at the highest cached one.
        /// </summary>
        private string ResolveFolderPath(Dictionary<string, SeldedexFolder> cache, string folderId)
        {
            if (string.IsNullOrEmpty(folderId) || !cache.ContainsKey(folderId)) return null;
            var path = new List<string>();
            var current = folderId;
            while (current != null && cache.ContainsKey(current))
            {
                var folder = cache[current];
                path.Add(folder.FolderName);
                if (folder.ParentFolderID == null || string.IsNullOrEmpty(folder.ParentFolderID)) break;
                current = folder.ParentFolderID;
            }

            if (path.Count == 0)
                return null;

            path.Reverse();
            return string.Join("\\", path);
        }

        public class GetFolderNameInput
        {
            public SeldedexConnectionSettings Settings { get; set; }
            public string ProjectId { get; set; }
            public string FolderId { get; set; }
        }

        // ---------------------------------------------------------------
        // Cache invalidation
        // ---------------------------------------------------------------

        public void ClearCache(string connectionId, string projectId = null)
        {
            lock (_cacheLock)
            {
                // With a project id, only that one key is removed; otherwise every key for the
                // connection is removed by prefix.
                if (projectId != null)
                {
                    var cacheKeyBase = $"{connectionId}_{projectId}";
                    _topLevelFolders.Remove(cacheKeyBase);
                    _folderTrees.Remove(cacheKeyBase);
                    return;
                }

                // Keys come from the top-level cache only, because both caches are filled and
                // cleared together. ToList copies them so removal does not change the collection
                // being enumerated.
                var keysToRemove = _topLevelFolders.Keys
                    .Where(k => k.StartsWith($"{connectionId}_"))
                    .ToList();

                foreach (var k in keysToRemove)
                {
                    _topLevelFolders.Remove(k);
                    _folderTrees.Remove(k);
                }
            }
        }

        // ---------------------------------------------------------------
        // Private plumbing
        // ---------------------------------------------------------------

        private object WithConnection(SeldedexConnectionSettings settings, Func<SeldedexConnection, object> action)
        {
            // UpsertConnection is passed as a method group so BridgeUtil can call it with these
            // settings.
            return BridgeUtil.WithConnection<SeldedexConnectionSettings, SeldedexConnection>(_connections, settings, UpsertConnection, action, false);
        }
    }
}

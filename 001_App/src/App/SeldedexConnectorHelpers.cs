/*
 * Wraps the Seldedex service clients for a connector. FolderService reads a workspace's folder
 * tree, finds folders by ID, builds display paths and creates folders. UserSession authenticates
 * and keeps either the user profile or the API error. WorkspaceService lists workspaces and loads
 * each workspace's purposes of issue and document statuses. Every folder lookup first fetches the
 * workspace summary and searches its root folder tree, and JSON replies are turned into DTOs
 * through GetResponse or ResponseDeserializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Talnelia.Seldedex.SeldedexAPIService;
using Talnelia.Seldedex.Attributes;
using Talnelia.Seldedex.Dto.Folder;
using Talnelia.Seldedex.Dto.User;
using Talnelia.Seldedex.Dto.Validation;
using Talnelia.Seldedex.Dto.Workspace;

namespace App
{
    /// <summary>
    /// All public lookups pass useCache as false, so each one requests a fresh workspace summary.
    /// </summary>
    internal sealed class FolderService : ApiClientBase3
    {
        private SeldedexRepositoryService Service { get; set; }
        public FolderService(string baseURL)
        {
            Service = new SeldedexRepositoryService(baseURL);
        }

        /// <summary>
        /// Returns only the root's direct children; deeper folders stay nested in each child's
        /// Folders.
        /// </summary>
        public IEnumerable<SeldedexFolder> GetFolders(SeldedexWorkspace seldedexWorkspace)
        {
            return FetchFolders(seldedexWorkspace, false).Folders;
        }

        public SeldedexFolder GetFolderByPath(SeldedexWorkspace seldedexWorkspace, string seldedexFolderPath)
        {
            return GetFolderByPath(seldedexWorkspace, seldedexFolderPath, false);
        }

        /// <summary>
        /// Creates the folder under the workspace root, or returns it when it is there already.
        /// </summary>
        public SeldedexFolder CreateFolder(SeldedexWorkspace seldedexWorkspace, string newfolderpath)
        {
            return EnsureFolder(seldedexWorkspace, newfolderpath);
        }

        /// <summary>
        /// Makes sure a folder named newfolderpath exists directly under the parent, or under the
        /// root when parentFolderId is null or whitespace, and returns the existing or newly
        /// created folder.
        /// </summary>
        public SeldedexFolder EnsureFolder(SeldedexWorkspace seldedexWorkspace, string newfolderpath, string parentFolderId = null)
        {
            SeldedexFolder root = FetchFolders(seldedexWorkspace, false);
            SeldedexFolder parentFolder;

            if (string.IsNullOrWhiteSpace(parentFolderId))
            {
                // parentFolderId is null, use root folder 
                parentFolder = root;
            }
            else
            {
                // GetSubFolder searches the whole tree by ID, so the parent can sit at any depth.
                parentFolder = GetSubFolder(root, parentFolderId);
            }

            // A missing parent is rejected; a parent with no subfolders may receive its first child.
            if (parentFolder == null)
            {
                throw new SeldedexException($"Could not find folder Details for parentFolderId {parentFolderId}");
            }

            // Only direct children are compared, by name and ignoring case, so "Docs" matches an
            // existing "docs" but a same-named folder deeper down does not.
            var existingFolder = parentFolder.Folders.FirstOrDefault(folder =>
                string.Equals(folder.FolderName, newfolderpath, StringComparison.OrdinalIgnoreCase));

            if (existingFolder != null)
            {
                return existingFolder;
            }

            // The service call sends the parent and the new name, and its JSON reply is parsed
            // into a folder only to learn the new FolderID.
            string relativeFolderPath = Service.GetFolderItems(parentFolder, newfolderpath);
            SeldedexFolder folder = GetSeldedexFolder(relativeFolderPath);

            // The tree is fetched again and searched by that ID, so the returned object comes from
            // the workspace summary, with its place in the tree.
            return GetFolderByPath(seldedexWorkspace, folder.FolderID);
        }

        public SeldedexFolder GetParentFolder(SeldedexWorkspace seldedexWorkspace, string folderId)
        {
            // The lookup matches folderId against FolderID across the whole tree.
            SeldedexFolder seldedexFolder = GetFolderByPath(seldedexWorkspace, folderId, false);
            if (seldedexFolder == null)
            {
                throw new SeldedexException("Could not find folder Details for folder ID: ");
            }

            // A folder without subfolders is returned as found in the summary; otherwise its
            // details are requested separately and parsed.
            if (!seldedexFolder.HasSubFolders)
            {
                return seldedexFolder;
            }

            string seldedexFolderJson = Service.GetFolderDetails(seldedexFolder);
            return GetSeldedexFolder(seldedexFolderJson);
        }
        public string GetFolderPath(SeldedexWorkspace seldedexWorkspace, string folderId)
        {
            // With root "Root", child A and grandchild B, BuildFolderPath gives "Root/A/B"; the
            // part up to the first separator is dropped and the workspace name is added, giving
            // "WS/A/B" for workspace WS.
            string rootFolderRelativePath = BuildFolderPath(FetchFolders(seldedexWorkspace, false), folderId);

            // When the path has no separator, IndexOf gives -1 and Substring(0) keeps the whole
            // string; for the root's own ID the path is "Root/", which leaves an empty remainder
            // and the result "WS/".
            string workspaceRelativePath = rootFolderRelativePath.Substring(rootFolderRelativePath.IndexOf(Path.DirectorySeparatorChar) + 1);

            return ((($"{seldedexWorkspace.Name}{Path.DirectorySeparatorChar}") + workspaceRelativePath));
        }

        /// <summary>
        /// Recursively search the folderId into the subfolders object started 
        /// looking  at rootFolder
        /// </summary>
        /// <param name="rootFolder">Root name</param>
        /// <param name="folderId">folder ID</param>
        /// <param name="relativeFolderPath">Relative path</param>
        internal static string BuildFolderPath(SeldedexFolder rootFolder, string folderId, string relativeFolderPath = null)
        {
            if (string.Equals(folderId, rootFolder.FolderID))
            {
                return $"{rootFolder.FolderName}{Path.DirectorySeparatorChar}{relativeFolderPath}";
            }
            if (!rootFolder.Folders.Any())
            {
                return string.Empty;
            }
            SeldedexFolder subFolder = GetSubFolder(rootFolder, folderId);
            if (subFolder == null)
            {
                throw new SeldedexException($"Could not find folder Details for folder ID: {folderId}");
            }
            relativeFolderPath = $"{subFolder.FolderName}{Path.DirectorySeparatorChar}{relativeFolderPath}";

            string path = BuildFolderPath(rootFolder, subFolder.ParentFolderID, relativeFolderPath);
            char[] charsToTrim = { Path.DirectorySeparatorChar };
            return path.TrimEnd(charsToTrim);

        }

        /// <summary>
        /// Find a folder by ID in the tree below and including the given folder
        /// </summary>
        /// <param name="folder"></param>
        private static SeldedexFolder GetSubFolder(SeldedexFolder folder, string subFolderName)
        {
            // The given folder itself is tested first, so passing the root's own ID returns the
            // root.
            return FindFolder(new[] { folder }, child => string.Equals(child.FolderID, subFolderName));
        }

        /// <summary>
        /// Breadth-first search: it tests every folder at the current level, then recurses on all
        /// their children, so the shallowest match wins and null comes back once a level has no
        /// folders.
        /// </summary>
        private static SeldedexFolder FindFolder(IEnumerable<SeldedexFolder> folders, Func<SeldedexFolder, bool> predicate)
        {
            SeldedexFolder nodeFound = folders.FirstOrDefault(predicate);
            if (nodeFound != null) return nodeFound;
            IEnumerable<SeldedexFolder> queue = folders.SelectMany(child => child.Folders);
            return queue.Count() == 0 ? null : FindFolder(queue, predicate);
        }

        /// <summary>
        /// Get root folder under seldedex project
        /// </summary>
        internal SeldedexFolder FetchFolders(SeldedexWorkspace seldedexWorkspace, bool useCache = false)
        {
            // useCache is passed to the service unchanged; the reply's RootFolder is the top of
            // the tree that every other lookup searches.
            string seldedexFolderJson = Service.GetWorkspaceSummary(seldedexWorkspace, useCache);
            return GetResponse<FolderListResponse>(seldedexFolderJson).RootFolder;
        }



        /// <summary>
        /// Get Seldedex folder from json response
        /// </summary>
        /// <param name="relativeFolderPath"></param>
        private SeldedexFolder GetSeldedexFolder(string relativeFolderPath)
        {
            // The error message passed here is the one for an unparsable root folder list, also
            // used for single-folder replies.
            return GetResponse<SeldedexFolder>(relativeFolderPath, SeldedexErrorMessages.GetErrorMessage(SeldedexErrorMessages.UnableToParseRootFolderList));
        }

        private SeldedexFolder GetFolderByPath(SeldedexWorkspace seldedexWorkspace, string seldedexFolderPath, bool useCache)
        {
            // The value is matched against FolderID, not against a path.
            return GetSubFolder(FetchFolders(seldedexWorkspace, useCache), seldedexFolderPath);
        }
    }

    /// <summary>
    /// Logs in on construction and keeps an auth service bound to the session ID when login
    /// succeeded, or an unbound one otherwise.
    /// </summary>
    internal sealed class UserSession
    {
        public UserSession(string userName, string password)
        {
            // Login runs first because the session ID it returns decides how Service is built.
            User = Login(userName, password);
            if (User == null)
            {
                Service = new SeldedexAuthService();
            }
            else
            {
                Service = new SeldedexAuthService(User.SessionId);
            }
        }

        public UserProfile User { get; private set; }
        private SeldedexAuthService Service { get; set; }
        public APIError AuthorizationError { get; set; }

        public UserProfile Login(string userName, string password)
        {
            // A fresh auth service is used because Service is not yet set when the constructor
            // calls this.
            string response = new SeldedexAuthService().Authenticate(userName, password);
            APIError error;
            // The reply is tried as an APIError first and only read as a profile when that fails,
            // so an error reply clears User and records AuthorizationError.
            if (ResponseDeserializer.TryDeserialize<APIError>(response, out error))
            {
                User = null;
                AuthorizationError = error;
                return null;
            }
            return ResponseDeserializer.Deserialize<UserProfile>(response);
        }
    }

    internal sealed class WorkspaceService : ApiClientBase3
    {
        private WorkspaceApi Service { get; set; }
        private UserProfile CurrentUser { get; set; }

        public WorkspaceService(UserProfile currentuser)
        {
            Service = new WorkspaceApi(currentuser);
        }

        public IEnumerable<SeldedexWorkspace> GetWorkspaces()
        {
            return GetResponse<WorkspaceListResponse>(Service.GetWorkSpaces()).Workspace;
        }
        public SeldedexWorkspace FindWorkspace(string workspaceName)
        {
            if (string.IsNullOrWhiteSpace(workspaceName))
            {
                throw new ArgumentException("Workspace name cannot be empty");
            }

            // Ordinal, case-sensitive comparison that returns null when no workspace matches and
            // the first one when several do.
            return GetWorkspaces().FirstOrDefault(ws => string.Equals(GetProjectNameFromWorkSpace(ws), workspaceName));

        }

        /// <summary>
        /// The name a workspace is chosen by in the settings: its id, the value the workspace list
        /// offers.
        /// </summary>
        private static string GetProjectNameFromWorkSpace(SeldedexWorkspace workspace) => workspace.WorkspaceId;
        public IEnumerable<SeldedexPurposeOfIssue> GetPurposesOfIssue(string workspaceName)
        {
            if (string.IsNullOrWhiteSpace(workspaceName))
            {
                throw new ArgumentException("Workspace name cannot be empty", "workspaceName");
            }
            // The workspace list is fetched again on each call before the purposes of issue are
            // requested.
            SeldedexWorkspace workspace = FindWorkspace(workspaceName);
            var poi = GetResponse<SeldedexPurposeOfIssueListResponse>(Service.GetPurposeOfIssue(workspace));
            return poi.PurposeOfIssue;

        }
        public IEnumerable<SeldedexDocStatus> GetDocStatuses(string workspaceName)
        {
            if (string.IsNullOrWhiteSpace(workspaceName))
            {
                throw new ArgumentException("Workspace name cannot be empty", "workspaceName");
            }
            SeldedexWorkspace workspace = FindWorkspace(workspaceName);
            // Same flow as GetPurposesOfIssue, reading DocStatus from the reply.
            var response = GetResponse<SeldedexDocStatusListResponse>(Service.GetDocStatus(workspace));
            return response.DocStatus;

        }
    }
}

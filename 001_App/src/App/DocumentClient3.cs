/*
 * Holds a two-legged Forge session and exposes public operations on projects, folders and files.
 * Most of these run through SafeInvoke, usually by building a small helper object whose Owner
 * points back to this instance and passing one of its methods. The constructor fills in the
 * session's credentials, server location and API version, and it wires token refresh to
 * IsForgeSessionValid. Several dictionaries serve as per-instance caches. Keys in cachedFiles are
 * pipe-joined strings from BuildQueryParams, which RemoveStaleEntries matches by prefix.
 * UpdateVersionCache walks a folder tree and applies one chosen option setter to every node.
 */
namespace App
{
    using Talnelia.Bim360.Forge;
    using Talnelia.Bim360.Forge.Dto.Credentials;
    using WelvaVia.Logging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security;

    /// <summary>
    /// Wrapper around the Autodesk Forge library to obtain and use an authentication towards the Autodesk Forge Services.
    /// </summary>
    public sealed partial class DocumentClient3
    {
        private ForgeSession connectionData;

        private const string ProjectRootMarker = "<ProjectRoot>";

        /// <summary>
        /// File listings cached under keys built by BuildQueryParams, each stored together with the
        /// time it was last updated.
        /// </summary>
        private readonly Dictionary<string, (DateTime LastUpdate, List<StorageItem> Items)> cachedFiles = new Dictionary<string, (DateTime LastUpdate, List<StorageItem> Items)>();

        Dictionary<string, Dictionary<string, ForgeFolder2>> bucketCache = new Dictionary<string, Dictionary<string, ForgeFolder2>>();

        private Dictionary<string, Dictionary<string, string>> settingCache = new Dictionary<string, Dictionary<string, string>>();

        private Dictionary<string, IssueLocationLink> cache = new Dictionary<string, IssueLocationLink>();

        private Dictionary<string, ProjectPlatform> platformCache = new Dictionary<string, ProjectPlatform>();

        /// <summary>
        /// Talnelia logging object
        /// </summary>
        internal static Logger DefaultLogger = new Logger();

        /// <summary>
        /// Object (type) containing all the settings for the Autodesk Forge
        /// </summary>
        internal ForgeSession ForgeConnectionData { get => connectionData; set => connectionData = value; }

        /// <summary>
        /// The Forge Authentication Type we are using
        /// </summary>
        public AuthenticationType AuthType => ForgeConnectionData.Credentials.AuthType;

        /// <summary>
        /// Reads and writes the session's ExecuteAsUserId, so it shares its value with whatever
        /// else uses that field.
        /// </summary>
        public string ProjectRootPath { get => ForgeConnectionData.ExecuteAsUserId; set => ForgeConnectionData.ExecuteAsUserId = value; }

        #region Constructors

        public DocumentClient3(string clientId, SecureString clientSecret, ServerLocation serverLocation, PermissionScope scope, Logger logger, bool useV2)
        {
            // If no logger is passed, a new one is created.
            ForgeConnectionData = new ForgeSession { Logger = logger ?? new Logger() };

            // The session has to exist before these assignments, because each one sets a property
            // on it.
            ForgeConnectionData.UseV2Api = useV2;
            ForgeConnectionData.ServerLocation = serverLocation;

            ForgeConnectionData.Credentials = new ForgeCredentials2
            {
                ClientId = clientId,
                ClientSecret = clientSecret,
                Permissions = scope,
                AuthType = AuthenticationType.TwoLegged
            };

            // Each token refresh calls IsForgeSessionValid on this instance, so the session keeps
            // a reference back to the client.
            ForgeConnectionData.RefreshAuthenticationToken = () => this.IsForgeSessionValid();
        }
        #endregion

        private static string BuildQueryParams(string parentId, string key, bool force, bool allowStale, bool preferLatest)
        {
            // Joins the five parts with pipes, and the bools print as True or False. For example,
            // ("p1", "k", true, false, false) gives "p1|k|True|False|False".
            return string.Format("{0}|{1}|{2}|{3}|{4}", parentId, key, force, allowStale, preferLatest);
        }

        private void RemoveStaleEntries(string parentId, string key)
        {
            // This prefix matches the first two fields of the BuildQueryParams format. Removing by
            // prefix therefore drops every flag combination cached for this parentId and key.
            string prefix = string.Concat(parentId, "|", key, "|");
            // ToList takes a snapshot of the matching keys, because removing entries from a
            // Dictionary while enumerating its live key collection throws.
            foreach (string cacheKey in cachedFiles.Keys.Where(k => k.StartsWith(prefix, StringComparison.Ordinal)).ToList())
            {
                cachedFiles.Remove(cacheKey);
            }
        }

        private void ClearCache()
        {
            // Only the file listings are emptied here. The bucket, setting, link and platform
            // caches stay as they are.
            cachedFiles.Clear();
        }

        #region Public Methods

        public bool CheckConnection()
        {
            return SafeInvoke<bool>(() =>
            {
                // Both caches are emptied before validation, so after a connection check later
                // lookups start from fresh data.
                ClearCache();
                ClearBucketCache();
                return IsForgeSessionValid();
            });
        }

        public bool Download(string status, Action<string> onProgress)
        {
            return SafeInvoke<bool>(() => this.GetToken(status, onProgress));
        }

        public bool Download(Func<string> labelProvider, Action<string> onProgress, bool isEnabled, string label)
        {
            return SafeInvoke<bool>(() => this.GetToken(labelProvider, onProgress, isEnabled, label));
        }

        public AuthToken GetConnection()
        {
            return SafeInvoke<AuthToken>(CreateSessionOptions);
        }

        public IEnumerable<ForgeItem> ListProjects()
        {
            return SafeInvoke<List<ForgeItem>>(GetCookies);
        }

        public ForgeItem GetProject(string issueId)
        {
            // The finder's FindFirst runs inside SafeInvoke, and its Owner gives it access back to
            // this client.
            return SafeInvoke<ForgeItem>(new EntryFinder { Owner = this, Target = issueId }.FindFirst);
        }

        public void SaveProject(ForgeItem issueComment)
        {
            SafeInvoke(new EntryCollector { Owner = this, Entry = issueComment }.Collect);
        }

        public HubUserInfo GetFolder(string projectId, string issueAttributeId)
        {
            return SafeInvoke<HubUserInfo>(new GetFolderContext { Owner = this, Key = projectId, Value = issueAttributeId }.CreateItem);
        }

        public ForgeProject GetFile(string projectId, string bimLocationId)
        {
            return SafeInvoke<ForgeProject>(new EntryGetter { Owner = this, Key = projectId, Name = bimLocationId }.GetEntry);
        }

        public void UpdateVersionCache(ForgeProject issueLocation, bool applyDefaultOptions = false, bool applySecondOptions = false, bool applyFirstOptions = false)
        {
            // Fetches the project's root folder through FindNode, which also runs inside
            // SafeInvoke.
            ForgeFolder2 first = FindNode(issueLocation.Id, issueLocation.RootFolderId);
            Action<ForgeFolder2> activeSetter = default(Action<ForgeFolder2>);
            // When more than one flag is set, the order of checks decides which one wins: first,
            // then second, then default. For example, applyFirstOptions=true and
            // applyDefaultOptions=true selects ApplyFirstOptions.
            if (applyFirstOptions)
            {
                activeSetter = new Action<ForgeFolder2>(ApplyFirstOptions);
            }
            else if (applySecondOptions)
            {
                activeSetter = new Action<ForgeFolder2>(ApplySecondOptions);
            }
            else if (applyDefaultOptions)
            {
                activeSetter = new Action<ForgeFolder2>(ApplyDefaultOptions);
            }
            else
            {
                // With no flag set, the call throws before it changes issueLocation or any folder.
                throw new InvalidOperationException("Something went terribly wrong");
            }
            activeSetter(first);
            // The timestamp uses local time and is set before the children are added to Folders.
            issueLocation.LastUpdated = DateTime.Now;
            foreach (ForgeFolder2 bim360ProjectFolder in first.ProjectHierarchy)
            {
                // Only the root's direct children are added to Folders. Deeper descendants receive
                // the setter but are not added.
                issueLocation.Folders.Add(bim360ProjectFolder);
                ApplyRecursively(bim360ProjectFolder, activeSetter);
            }
        }

        private void ApplyRecursively(ForgeFolder2 folder, Action<ForgeFolder2> activeSetter)
        {
            // A pre-order depth-first walk: each folder gets the setter before its subfolders, and
            // the recursion goes as deep as the hierarchy does.
            activeSetter(folder);
            foreach (ForgeFolder2 subFolder in folder.ProjectHierarchy)
            {
                ApplyRecursively(subFolder, activeSetter);
            }
        }

        public ForgeFolder2 FindNode(string v2ProjectId, string itemId)
        {
            return SafeInvoke<ForgeFolder2>(new EntryFactory { Owner = this, Name = v2ProjectId, Key = itemId }.GetOrCreate);
        }

        public List<ForgeFolder2> FindChildren(string projectId, string issueAttributeId)
        {
            return SafeInvoke<List<ForgeFolder2>>(new EntryListReader { Owner = this, Key = projectId, Name = issueAttributeId }.ReadList);
        }

        public void RefreshEntry(ForgeFolder2 folder, string[] tags = null)
        {
            SafeInvoke(new PageRefresher { Owner = this, Page = folder, Tags = tags }.Refresh);
        }

        public void RefreshEntry(ForgeFolder2 folder, bool allowStale, string[] tags = null)
        {
            // Unlike the overload without allowStale, this one syncs through ReloadState, which
            // passes allowStale on.
            SafeInvoke(new ReloadState { Owner = this, Page = folder, Tags = tags, AllowStale = allowStale }.Save);
        }

        public void SetEntryFlags(ForgeFolder2 folder, bool force, bool allowStale = false, bool expired = false)
        {
            // All three flags are passed unchanged to the CacheLoader, whose Load runs inside
            // SafeInvoke.
            SafeInvoke(new CacheLoader { Owner = this, Page = folder, Force = force, AllowStale = allowStale, Expired = expired }.Load);
        }

        public void SetEntryPermissions(ForgeFolder2 folder, bool force, string[] tags = null)
        {
            SafeInvoke(new PageRefresherWithFlag { Owner = this, Page = folder, Force = force, Tags = tags }.Refresh);
        }

        public void SetEntryPermissions(ForgeFolder2 folder, bool force, bool allowStale, string[] tags = null)
        {
            // allowStale is folded into Force and is not passed on separately. For example,
            // force=false with allowStale=true refreshes exactly as force=true would.
            SafeInvoke(new PageRefresherWithFlag { Owner = this, Page = folder, Force = force || allowStale, Tags = tags }.Refresh);
        }
        #endregion
    }
}

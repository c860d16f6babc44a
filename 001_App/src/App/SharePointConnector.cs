/*
 * Adapts a SharePoint site, reached through the client object model, to the sync engine's
 * IIntegrationSource contract. Initialize resolves a named connection, loads the site and can
 * check a starting folder. After that, every folder is addressed by a GUID string and resolved
 * through GetFolder, which caches Folder objects in CurrentFolders; operations that delete or move
 * a folder evict its entry. PrepareFolder has to run before ListFiles and ListFolderNames, because
 * both read the CurrentFolder or CustomCurrentFolder it fills. Downloads are written to a local
 * path that CompleteDownload later removes, and UpdateFileMetadata copies the source item's
 * attributes onto the target list item.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;
using Talnelia.Microsoft.SharePoint;
using Microsoft.SharePoint.Client;
using WelvaVia.Logging;
using Talnelia.Microsoft.SharePoint.Dto;
using Talnelia._360Sync.WindowsSync;
using Talnelia._360Sync.Platform.Extension;

namespace App
{
    internal sealed class SharePointConnector : PathNormalizerBase, IIntegrationSource
    {
        #region Private Members
        /// <summary>
        /// Backing field for Log. Initialize, FolderExists and TryResolveConflict call Log without
        /// a null check, so it must be assigned before they run; CopyFile uses null-conditional
        /// calls instead.
        /// </summary>
        private Logger logger;
        /// <summary>
        /// Local path of the most recent download. UploadFile sets it and CompleteDownload deletes
        /// that file and resets it to null.
        /// </summary>
        private string downloadFileToCleanup;
        private string[] additionalFilesToCleanup;
        /// <summary>
        /// Maps an attribute name to a field Id string. ScrubAndSetValue checks this table first;
        /// on a hit it looks the field up by Id and never creates one, so if no field has that Id,
        /// nothing is written.
        /// </summary>
        public static readonly Dictionary<string, string> MetadataNames = new Dictionary<string, string>
        {
            { StringTable.Get(73811), StringTable.Get(88769) },
            { StringTable.Get(88842), StringTable.Get(88857) }
        };
        /// <summary>
        /// Folder cache keyed by the id string exactly as the caller passed it, using the default
        /// case-sensitive comparer, so two spellings of the same GUID produce two entries.
        /// GetFolder replaces an entry when reloadSite is set, and delete or move operations remove
        /// it.
        /// </summary>
        private Dictionary<string, Folder> CurrentFolders = new Dictionary<string, Folder>();
        #endregion

        #region Interface

        public Type ObjectType => typeof(Connection);

        public IntegrationExtensions.Requirements Requirements => IntegrationExtensions.Requirements.SharePoint;

        public override bool SkipsSubfolders => true;

        /// <summary>
        /// Assigned only in Initialize; when connections is null, the previous value is kept.
        /// </summary>
        protected Connection Connection { get; private set; }

        /// <summary>
        /// Re-read from Connection.Web after every LoadWeb call, so later lookups use the freshly
        /// loaded site.
        /// </summary>
        protected Web Site { get; private set; }

        /// <summary>
        /// Set by PrepareFolder; ListFiles and ListFolderNames read it when no custom listing is
        /// present.
        /// </summary>
        protected Folder CurrentFolder { get; private set; }

        /// <summary>
        /// Replaced only in the large-folder branch of PrepareFolder and never reset to null; the
        /// other branch clears only its Files and Folders.
        /// </summary>
        protected CustomCurrentFolder CustomCurrentFolder { get; private set; }

        /// <summary>
        /// Casts a numeric constant to the Requirements enum and uses the member name, which
        /// appears in log lines and as IntegrationName.
        /// </summary>
        public string ConfigKey => ((IntegrationExtensions.Requirements)ConstantTable.Get(16364)).ToString();

        public string[] FileExtensionFilters => Array.Empty<string>();

        public bool SupportsDelete => true;

        /// <summary>
        /// Returns false, after logging an error, in three cases: no connection matches
        /// connectionName, loading siteUrl throws, or folderId is given but cannot be resolved.
        /// Returns true only when all of these steps pass.
        /// </summary>
        public bool Initialize(IIntegrationConnection[] connections, string siteUrl, string folderId, string libraryName, bool checkLocks, string connectionName, string[] fileTypes, string parentId = null)
        {
            if (null != connections)
            {
                this.Connection = IntegrationExtensions.GetConnection<Connection>(connections, connectionName, null);
            }
            if (null == this.Connection)
            {
                this.Log.Error(StringTable.Get(69330), StringTable.Get(6810), this.ConfigKey);
                return false;
            }

            this.Log.Debug(StringTable.Get(87765), StringTable.Get(6810), this.ConfigKey, siteUrl);

            try
            {
                this.Connection.LoadWeb(siteUrl);
                this.Site = this.Connection.Web;
                this.Log.Info(StringTable.Get(87820), StringTable.Get(6810), this.ConfigKey, this.Site.Url);
            }
            catch (Exception ex)
            {
                this.Log.Error(StringTable.Get(87863), StringTable.Get(6810), siteUrl, ex.ToString());
                return false;
            }

            try
            {
                // A null folderId skips the check. A non-GUID id makes GetFolder throw
                // ArgumentException, which the catch below logs before returning false.
                if (null != folderId)
                {
                    if (null == this.GetFolder(folderId, false))
                    {
                        // Sends a folder that did not resolve into the same catch and log path as
                        // any other lookup failure.
                        throw new NullReferenceException();
                    }
                    // This second lookup is served from the cache entry the check above just
                    // filled.
                    this.Log.Info(StringTable.Get(69466), StringTable.Get(6810), this.ConfigKey, this.GetFolderName(folderId, false, false));
                }
            }
            catch (Exception ex)
            {
                this.Log.Error(StringTable.Get(87936), StringTable.Get(6810), folderId, ex.ToString());
                return false;
            }

            return true;
        }

        public void HandleSyncEvent(SyncContext context, FileSync.FolderInfo folderInfo, FileSync.SyncOptions syncItem, bool checkLocks)
        {
            // When the flag is off, CharsToReplace keeps whatever value it already had.
            if (context.Configuration.ReplaceUnsupportedChars)
            {
                this.CharsToReplace = folderInfo.Destination.InvalidNameCharacters;
            }
        }

        public bool CanSyncFolders() => true;

        public Logger Log
        {
            get { return this.logger; }
            set { this.logger = value; }
        }

        /// <summary>
        /// With a custom listing loaded, the URL comes from Connection.GetFileUrl using those rows.
        /// Otherwise this method returns the UniqueId of the child folder called name, which is a
        /// GUID string that GetFolder accepts.
        /// </summary>
        public string GetFileUrl(string parentFolderId, string name, bool isFolder)
        {
            if (null != this.CustomCurrentFolder?.Folders)
            {
                return this.Connection.GetFileUrl(this.GetFolder(parentFolderId, false), name, this.CustomCurrentFolder.Folders);
            }
            return this.Connection.GetFolder(this.GetFolder(parentFolderId, false), name).UniqueId.ToString();
        }

        /// <summary>
        /// Deletes the folder resolved from folderId and drops it from the cache, so a later
        /// GetFolder call fetches it again instead of returning the deleted object.
        /// </summary>
        public void EnsureFolderExists(string folderId, bool reloadSite)
        {
            if (reloadSite)
            {
                this.Connection.LoadWeb(this.Connection.Web.Url);
                this.Site = this.Connection.Web;
            }

            // A non-GUID id makes GetFolder throw ArgumentException before any delete is sent.
            this.Connection.DeleteObject(this.GetFolder(folderId, false));
            this.CurrentFolders.Remove(folderId);
        }

        /// <summary>
        /// Renames a folder in place. The parent part of its server-relative URL is kept and the
        /// last segment is replaced. For example, /sites/x/Docs/Old is cut at its last '/' to give
        /// /sites/x/Docs, and then the separator string and newName are appended. Returns folderId
        /// on success, or null after logging.
        /// </summary>
        public override string CopyFile(string folderId, string newName, bool reloadSite = false)
        {
            try
            {
                if (reloadSite)
                {
                    this.Connection.LoadWeb(this.Connection.Web.Url);
                    this.Site = this.Connection.Web;
                }

                Folder thisDir = this.GetFolder(folderId, false);
                if (null == thisDir)
                {
                    this.Log?.ErrorFormat(StringTable.Get(88017), folderId);
                    return null;
                }

                string oldUrl = thisDir.ServerRelativeUrl;
                // If the URL contains no '/', LastIndexOf returns -1 and Substring throws; the
                // catch turns this into a null result.
                string newUrl = string.Concat(oldUrl.Substring(0, oldUrl.LastIndexOf('/')), StringTable.Get(33653), newName);
                thisDir.MoveTo(newUrl);
                // MoveTo is only queued on the client context; nothing changes on the server until
                // ExecuteQuery runs.
                this.Connection.Context.ExecuteQuery();
                // Evicts the cache entry because the cached Folder still holds the old URL.
                this.CurrentFolders.Remove(folderId);

                this.Log?.Debug(StringTable.Get(88106), oldUrl, newUrl);
                return folderId;
            }
            catch (Exception ex)
            {
                this.Log?.Error(StringTable.Get(73092), folderId, newName, ex.ToString());
            }
            return null;
        }

        public bool FileExists(string folderId, bool recursive = false, bool reloadSite = false)
        {
            try
            {
                // Returns true when the folder resolves and its normalized name is not empty. Any
                // exception, such as a malformed GUID or a failed load, gives false instead of
                // propagating.
                return !string.IsNullOrEmpty(this.GetFolderServerUrl(folderId, null, recursive, reloadSite));
            }
            catch
            {
                return false;
            }
        }

        public string GetFolderName(string folderId, bool recursive = false, bool reloadSite = false)
        {
            // Takes the server-relative URL and normalizes it with '\\' as the separator, using
            // PathNormalizerBase.
            string folderUrl = this.GetFolder(folderId, reloadSite).ServerRelativeUrl;
            return this.NormalizePath(folderUrl, '\\');
        }

        public string GetFolderServerUrl(string folderId, string key = null, bool recursive = false, bool reloadSite = false)
        {
            // Returns the folder's normalized Name, not its URL.
            return this.NormalizeName(this.GetFolder(folderId, reloadSite).Name);
        }

        /// <summary>
        /// Lists whatever the last PrepareFolder call loaded. Large folders return ListRow-based
        /// entries built by CreateFileEntry; otherwise the entries are built from the File objects
        /// of CurrentFolder.
        /// </summary>
        public FileEntry4[] ListFiles(string folderId, ConfigFileSyncMapping mapping, bool recursive = false, bool reloadSite = false)
        {
            if (reloadSite)
            {
                this.Connection.LoadWeb(this.Connection.Web.Url);
                this.Site = this.Connection.Web;
            }

            if (this.CustomCurrentFolder?.Files != null)
            {
                return this.CustomCurrentFolder.Files.Select(this.CreateFileEntry).ToArray();
            }

            // Each entry keeps the File object as Source, which UploadFile, RemoveFile and
            // TryResolveConflict later test for.
            return this.CurrentFolder.Files.Select(f => new FileEntry4
            {
                FileName = this.DecodeName(f.Name),
                VersionIdentifier = BuildVersionIdentifier(f),
                Source = f,
                LastModified = f.TimeLastModified,
                FileSize = f.Length
            }).ToArray();
        }

        /// <summary>
        /// The two branches return different kinds of values: the custom listing gives LinkFilename
        /// strings, while the loaded folder gives child UniqueIds.
        /// </summary>
        public string[] ListFolderNames(string folderId, string key = null, bool recursive = false, bool reloadSite = false)
        {
            if (reloadSite)
            {
                this.Connection.LoadWeb(this.Connection.Web.Url);
                this.Site = this.Connection.Web;
            }

            if (this.CustomCurrentFolder?.Folders != null)
            {
                return this.CustomCurrentFolder.Folders.Select(i => i.LinkFilename.ToString()).ToArray();
            }

            return this.CurrentFolder.Folders
                .Where(f => f.Name != StringTable.Get(88178))
                .Select(f => f.UniqueId.ToString())
                .ToArray();
        }

        /// <summary>
        /// Returns the root folders of the site's non-hidden lists that have one specific BaseType.
        /// Each result has Id set to the folder's UniqueId string and Name set to its name.
        /// </summary>
        public ChildItem[] ListSubFolders(string key)
        {
            this.Connection.LoadWeb(this.Connection.Web, ConstantTable.Get(16504) != 0, ConstantTable.Get(16508) != 0);

            var lists = this.Connection.Web.Lists;
            var foldersQuery = lists.Where(l => !l.Hidden && l.BaseType.ToString() == StringTable.Get(88189))
                .Select(l => l.RootFolder);
            // LoadContents acts as the filter here; ToList runs it once per root folder, and
            // folders for which it returns false are dropped.
            var folders = foldersQuery
                .Where(f => this.Connection.LoadContents(f, this.Connection.Context, ConstantTable.Get(16544) != 0, ConstantTable.Get(16552) != 0))
                .ToList();
            // A second load over the surviving folders, before their UniqueId and Name are read
            // below.
            this.Connection.LoadContents(folders, this.Connection.Context);

            // Sort by Name
            return folders.OrderBy(f => f.Name).Select(rootFolder =>
            {
                ChildItem folder = new ChildItem();
                var folderId = rootFolder.UniqueId;
                folder.Id = folderId.ToString();
                folder.Name = rootFolder.Name;
                return folder;
            }).ToArray();
        }

        public string GetMetadataValue(string key)
        {
            // Takes the first pair whose key matches. When there is none, FirstOrDefault returns a
            // default KeyValuePair, so the method returns null.
            KeyValuePair<string, string> keyValuePair = this.Connection.Metadata.Where(p => p.Key == key)
                .FirstOrDefault();
            return keyValuePair.Value;
        }

        public ChildItem[] GetSubItems(string parentId = null)
        {
            // Always returns null.
            return null;
        }

        public void RemoveFolder(string key)
        {
        }

        /// <summary>
        /// Despite the name, this method downloads entry's file into localPath, creating the
        /// directory if it is missing, and returns the local path. If Source is neither a File nor
        /// a ListRow, the path is still recorded and returned, but nothing is written.
        /// </summary>
        public string UploadFile(FileEntry4 entry, string localPath, string key = null, bool reloadSite = false)
        {
            // Recorded before the download starts, so the path is already held if a later step
            // throws.
            this.DownloadFile_ToCleanup = PathNormalizer.Combine(new string[] { localPath, entry.FileName });

            string downloadFilePath = PathNormalizer.GetDirectoryName(this.DownloadFile_ToCleanup);
            if (!string.IsNullOrEmpty(downloadFilePath))
            {
                if (!DirectoryHelpers.Exists(downloadFilePath))
                {
                    DirectoryHelpers.CreateDirectory(downloadFilePath);
                }
            }

            if (reloadSite)
            {
                this.Connection.LoadWeb(this.Connection.Web.Url);
                this.Site = this.Connection.Web;
            }

            if (null != entry.Source as File)
            { // source is file
                File file = (File)entry.Source;
                // Fetches the file again by its server-relative path from the current Site, so the
                // download uses the current context rather than the object captured at listing
                // time.
                file = this.Site.GetFileByServerRelativePath(ResourcePath.FromDecodedUrl(file.ServerRelativeUrl));
                Connection.Load(file, this.Site.Context);
                this.Connection.DownloadFile(file, this.DownloadFile_ToCleanup);
            }
            else if (null != entry.Source as ListRow)
            { // source is list row
                // A ListRow carries only FileRef, so the File is resolved from that URL.
                File file = this.Site.GetFileByServerRelativeUrl(((ListRow)entry.Source).FileRef);
                Connection.Load(file, this.Site.Context);
                this.Connection.DownloadFile(file, this.DownloadFile_ToCleanup);
            }

            return this.DownloadFile_ToCleanup;
        }

        public string DownloadFile_ToCleanup
        {
            get { return this.downloadFileToCleanup; }
            set { this.downloadFileToCleanup = value; }
        }

        public string[] AdditionalFiles_ToCleanup
        {
            get { return this.additionalFilesToCleanup; }
            set { this.additionalFilesToCleanup = value; }
        }

        public void CompleteDownload()
        {
            // Resetting the field afterwards means a second call passes null to RemoveFile.
            FileSync.RemoveFile(this.DownloadFile_ToCleanup, true);
            this.DownloadFile_ToCleanup = null;
        }

        /// <summary>
        /// Does not copy anything. It finds fileName, which must already be in the folder, applies
        /// the source's metadata, and returns an entry for it. FileSize is left at its default.
        /// </summary>
        public override FileEntry4 CopyItemToFolder(string folderId, string fileName, FileSync.FileSyncInfo syncInfo, FileEntry4 sourceEntry, bool reloadSite)
        {
            File file;
            string versionIdentifier;
            this.UpdateFileMetadata(folderId, fileName, sourceEntry, reloadSite, out file, out versionIdentifier);

            return new FileEntry4()
            {
                FileName = file.Name,
                VersionIdentifier = versionIdentifier,
                Source = file,
                LastModified = file.TimeLastModified
            };
        }

        /// <summary>
        /// Runs the same metadata update as CopyItemToFolder but returns only the resulting version
        /// identifier.
        /// </summary>
        public string GetVersionIdentifier(string folderId, string fileName, FileSync.FileSyncInfo syncInfo, FileEntry4 sourceEntry, bool reloadSite)
        {
            File file;
            string versionIdentifier;
            this.UpdateFileMetadata(folderId, fileName, sourceEntry, reloadSite, out file, out versionIdentifier);

            return versionIdentifier;
        }

        /// <summary>
        /// The identifier starts as BuildVersionIdentifier(file). A VersionDetails source, or a
        /// ProjectFile source with attributes, writes fields to the file's list item and then
        /// replaces the identifier with a field value read from the reloaded item. Any other source
        /// type writes nothing.
        /// </summary>
        private void UpdateFileMetadata(string folderId, string fileName, FileEntry4 sourceEntry,
            bool reloadSite, out File file, out string versionIdentifier)
        {
            if (reloadSite)
            {
                this.Connection.LoadWeb(this.Connection.Web.Url);
                this.Site = this.Connection.Web;
            }

            // reloadSite is passed on so the cached Folder is replaced as well.
            Folder folder = this.GetFolder(folderId, reloadSite);
            file = this.Connection.GetFile(folder, fileName, false);
            versionIdentifier = BuildVersionIdentifier(file);

            VersionDetails versionDetails = sourceEntry.Source as VersionDetails;
            if (null != versionDetails)
            {
                // A folder with no list item falls back to a list fetched by a fixed title. A null
                // ServerObjectIsNull (not yet loaded) does not equal true, so it uses ParentList.
                List list = folder.ListItemAllFields.ServerObjectIsNull == true
                    ? this.Connection.Web.Lists.GetByTitle(StringTable.Get(88220))
                    : folder.ListItemAllFields.ParentList;

                ListItem item = list.GetItemByUniqueId(file.UniqueId);

                // The item is loaded before any writes because ScrubAndSetValue reads an id field
                // from it.
                this.Connection.Context.Load(item);
                this.Connection.Context.ExecuteQuery();

                foreach (KeyValuePair<AttributeDefinition, string> v in versionDetails.ItemCustomAttributes)
                {
                    this.ScrubAndSetValue(list, item, v, StringTable.Get(88239));
                }

                foreach (KeyValuePair<AttributeDefinition, string> v in versionDetails.ItemDefaultAttributes)
                {
                    this.ScrubAndSetValue(list, item, v, StringTable.Get(88239));
                }

                // An extra field built only for this path carries the source's last-modified time.
                AttributeDefinition modifiedField = new AttributeDefinition()
                {
                    Name = StringTable.Get(88286),
                    Type = StringTable.Get(88327)
                };
                // ConvertTimeToUtc treats a DateTime of Unspecified kind as local time, and
                // ToString formats it with the current culture.
                DateTime modifiedUtc = TimeZoneInfo.ConvertTimeToUtc(versionDetails.ForgeVersion.LastModifiedTime);
                this.ScrubAndSetValue(list, item, new KeyValuePair<AttributeDefinition, string>(modifiedField, modifiedUtc.ToString()), StringTable.Get(88239));

                // Reloaded after the writes so that the field read next reflects them.
                this.Connection.Context.Load(item);
                this.Connection.Context.ExecuteQuery();
                versionIdentifier = item[StringTable.Get(88344)].ToString();
            }

            ProjectFile projectFile = sourceEntry.Source as ProjectFile;
            if (null != projectFile)
            {
                // Skipped only when both dictionaries are null; if just one is null, an empty
                // dictionary takes its place.
                if (projectFile.ItemDefaultAttributes != null || projectFile.ItemCustomAttributes != null)
                {
                    List list = folder.ListItemAllFields.ServerObjectIsNull == true
                        ? this.Connection.Web.Lists.GetByTitle(StringTable.Get(88220))
                        : folder.ListItemAllFields.ParentList;

                    ListItem item = list.GetItemByUniqueId(file.UniqueId);
                    this.Connection.Context.Load(item);
                    this.Connection.Context.ExecuteQuery();

                    // This suffix differs from the one used for VersionDetails. Field matching
                    // below requires the suffix in the Description, so fields created for one
                    // source type are not reused for the other.
                    string suffix = StringTable.Get(88377);

                    foreach (KeyValuePair<TypedName, string> v in projectFile.ItemDefaultAttributes ?? new Dictionary<TypedName, string>())
                    {
                        this.ScrubAndSetValue(list, item, v, suffix);
                    }

                    foreach (KeyValuePair<TypedName, string> v in projectFile.ItemCustomAttributes ?? new Dictionary<TypedName, string>())
                    {
                        this.ScrubAndSetValue(list, item, v, suffix);
                    }

                    this.Connection.Context.Load(item);
                    this.Connection.Context.ExecuteQuery();
                    versionIdentifier = item[StringTable.Get(88344)].ToString();
                }
            }
        }

        /// <summary>
        /// Finds the list field named by the key (creating it when missing) and sets the value on the item.
        /// </summary>
        private void ScrubAndSetValue<TKey>(List list, ListItem item, KeyValuePair<TKey, string> pair, string migrationSuffix = "_migrated_from_autodesk") where TKey : class
        {
            // Fields are reloaded on every call, so each attribute costs several server round
            // trips.
            FieldCollection fieldCollection = list.Fields;

            this.Connection.Context.Load(fieldCollection);
            this.Connection.Context.ExecuteQuery();

            Field field = null;

            // The key type is generic, so two properties are read by reflection, each named by a
            // string-table entry. A missing property or a null value gives null here.
            PropertyInfo nameProperty = pair.Key.GetType().GetProperty(StringTable.Get(49008));
            string internalName = nameProperty?.GetValue(pair.Key)?.ToString();

            PropertyInfo typeProperty = pair.Key.GetType().GetProperty(StringTable.Get(88422));
            string fieldType = typeProperty?.GetValue(pair.Key)?.ToString();

            // With no name there is nothing to match on, so the pair is dropped without any write.
            if (internalName == null) return;

            string cachedFieldId;
            if (MetadataNames.TryGetValue(internalName, out cachedFieldId))
            {
                field = fieldCollection
                    .FirstOrDefault(x => x.Id.ToString() == cachedFieldId);
            }
            else
            {
                // Otherwise a field matches only when its Title equals the name and its
                // Description contains the suffix; if none matches, one is created.
                field = fieldCollection
                    .FirstOrDefault(x => x.Title == internalName
                        && x.Description.Contains(migrationSuffix));
                if (null == field)
                {
                    // One specific type value maps to the first field type and every other value,
                    // null included, maps to the second.
                    string fieldTypeName = fieldType == StringTable.Get(88431) ?
                        StringTable.Get(88327) :
                        StringTable.Get(88462);
                    // The field XML has three attributes; the third is the name followed by the
                    // suffix.
                    XElement dynamicField = new XElement(StringTable.Get(88471),
                            new object[] { new XAttribute(StringTable.Get(88482), internalName),
                                            new XAttribute(StringTable.Get(88422), fieldTypeName),
                                            new XAttribute(StringTable.Get(73811), string.Concat(internalName, migrationSuffix)) });

                    // The new field is queued but not sent; the ExecuteQuery after the Load below
                    // creates it and fills in InternalName.
                    field = list.Fields.AddFieldAsXml(dynamicField.ToString(), false, AddFieldOptions.AddFieldInternalNameHint);
                }
            }

            if (null != field)
            {
                this.Connection.Context.Load(field);
                this.Connection.Context.ExecuteQuery();

                // The item is fetched again by the id read from the loaded item, and the value is
                // written as a string under the field's InternalName.
                ListItem li = list.GetItemById(item[StringTable.Get(88505)].ToString());
                li[field.InternalName] = pair.Value;

                li.Update();
                this.Connection.Context.ExecuteQuery();
            }
        }

        /// <summary>
        /// A File source is deleted directly and a ListRow source is first resolved through its
        /// FileRef. Any other source type is ignored.
        /// </summary>
        public void RemoveFile(FileEntry4 entry, bool reloadSite = false)
        {
            if (reloadSite)
            {
                this.Connection.LoadWeb(this.Connection.Web.Url);
                this.Site = this.Connection.Web;
            }

            if (null != entry.Source as File)
            {
                this.Connection.DeleteObject((File)entry.Source);
                return;
            }

            if (null != entry.Source as ListRow)
            {
                ListRow currentItem = (ListRow)entry.Source;
                File file = this.Site.GetFileByServerRelativeUrl(currentItem.FileRef);
                Connection.Load(file, this.Site.Context);
                this.Connection.DeleteObject(file);
            }
        }

        public void PrepareFolder(string folderId, bool reloadSite)
        {
            if (reloadSite)
            {
                this.Connection.LoadWeb(this.Connection.Web.Url);
                this.Site = this.Connection.Web;
            }

            // ItemCount comes from the folder as GetFolder loaded it, and it chooses between the
            // two loading strategies below.
            this.CurrentFolder = this.GetFolder(folderId, reloadSite);

            // Below the threshold, the folder's contents are loaded directly. Any custom lists are
            // cleared so that ListFiles and ListFolderNames fall back to CurrentFolder.
            if (this.CurrentFolder.ItemCount < ConstantTable.Get(16640))
            {
                this.Connection.LoadContents(this.CurrentFolder, this.Site.Context, ConstantTable.Get(16644) != 0, ConstantTable.Get(16648) != 0);
                if (null != this.CustomCurrentFolder?.Files)
                {
                    this.CustomCurrentFolder.Files = null;
                }

                if (null != this.CustomCurrentFolder?.Folders)
                {
                    this.CustomCurrentFolder.Folders = null;
                }
            }
            else
            {
                // At or above the threshold, a new custom listing replaces the old one, and
                // ListFiles and ListFolderNames read from it.
                this.CustomCurrentFolder = this.Connection.GetCustomCurrentFolder(this.CurrentFolder, this.Site.Context, ConstantTable.Get(16652) != 0, ConstantTable.Get(16656) != 0);
            }
        }

        public string Identity(string value)
        {
            return value;
        }

        public bool IsVersionable(FileEntry4 entry) => true;

        public bool FolderExists(string folderId)
        {
            // A non-GUID id throws ArgumentException here, and it is not caught in this method.
            Folder folder = this.GetFolder(folderId, false);

            // When IsEmpty is true, this method logs and returns true without consulting Exists.
            if (folder.IsEmpty())
            {
                this.Log.Debug(string.Concat(StringTable.Get(32594), folder.Name, StringTable.Get(88510)));
                return true;
            }

            return folder.Exists;
        }

        public bool IsFolderDeletable(string folderId) => true;

        /// <summary>
        /// Returns true, meaning the item should be skipped, only when checkLocks is set and the
        /// source File or ListRow is checked out; the skip is logged.
        /// </summary>
        public bool TryResolveConflict(bool checkLocks, FileEntry4 source, FileEntry4 target)
        {
            if (!checkLocks)
            {
                return false;
            }

            if (null != source.Source as File)
            {
                File file = (File)source.Source;
                if (file.IsCheckedOut())
                {
                    this.Log.Info(string.Concat(StringTable.Get(88656), file.Name, StringTable.Get(88510)));
                    return true;
                }
            }
            else if (null != source.Source as ListRow)
            {
                ListRow listItem = (ListRow)source.Source;
                if (listItem.IsCheckedOut)
                {
                    this.Log.Info(string.Concat(StringTable.Get(88656), listItem.FileName, StringTable.Get(88510)));
                    return true;
                }
            }

            return false;
        }

        public bool IsTemporaryFile(string fileName)
        {
            // Both results come from numeric constants, chosen by whether the name starts with a
            // string-table prefix. StartsWith without a comparison argument is culture-sensitive.
            if (fileName.StartsWith(StringTable.Get(10361)))
            {
                return ConstantTable.Get(16692) != 0;
            }
            return ConstantTable.Get(16696) != 0;
        }

        public string[] UnsupportedFileExtensions => Array.Empty<string>();
        public long? UnsupportedFileSize => null;
        public long? MaximumFileSize => null;

        #endregion

        #region IIntegrationSource

        /// <summary>
        /// Each explicit member forwards to a public member above. For example, IsConnected returns
        /// SupportsDelete, which is always true.
        /// </summary>
        Type IIntegrationSource.ConnectionType2 => this.ObjectType;

        string IIntegrationSource.IntegrationName => this.ConfigKey;

        string[] IIntegrationSource.RequiredFiles => this.FileExtensionFilters;

        bool IIntegrationSource.IsConnected => this.SupportsDelete;

        /// <summary>
        /// Returns MaximumFileSize, which is always null.
        /// </summary>
        long? IIntegrationSource.MinFileSize => this.MaximumFileSize;

        bool IIntegrationSource.TryConnect(IIntegrationConnection[] connections, string siteUrl, string folderId, string libraryName, bool checkLocks, string connectionName, string[] fileTypes, string parentId)
            => this.Initialize(connections, siteUrl, folderId, libraryName, checkLocks, connectionName, fileTypes, parentId);

        void IIntegrationSource.SyncFiles(SyncContext context, FileSync.FolderInfo folderInfo, FileSync.SyncOptions syncItem, bool checkLocks)
            => this.HandleSyncEvent(context, folderInfo, syncItem, checkLocks);

        bool IIntegrationSource.HasChanges() => this.CanSyncFolders();

        string IIntegrationSource.ResolvePath(string parentFolderId, string name, bool isFolder) => this.GetFileUrl(parentFolderId, name, isFolder);

        void IIntegrationSource.DeleteFile2(string folderId, bool reloadSite) => this.EnsureFolderExists(folderId, reloadSite);

        string IIntegrationSource.ReadFileText(string folderId, bool recursive, bool reloadSite) => this.GetFolderName(folderId, recursive, reloadSite);

        string IIntegrationSource.DownloadFile2(string folderId, string key, bool recursive, bool reloadSite) => this.GetFolderServerUrl(folderId, key, recursive, reloadSite);

        FileEntry4[] IIntegrationSource.GetFileItems(string folderId, ConfigFileSyncMapping mapping, bool recursive, bool reloadSite) => this.ListFiles(folderId, mapping, recursive, reloadSite);

        string[] IIntegrationSource.ListFileNames(string folderId, string key, bool recursive, bool reloadSite) => this.ListFolderNames(folderId, key, recursive, reloadSite);

        ChildItem[] IIntegrationSource.GetEntries(string key) => this.ListSubFolders(key);

        string IIntegrationSource.GetFolderPath(string key) => this.GetMetadataValue(key);

        ChildItem[] IIntegrationSource.GetAllEntries(string parentId) => this.GetSubItems(parentId);

        void IIntegrationSource.RemoveFile(string key) => this.RemoveFolder(key);

        string IIntegrationSource.UploadFile2(FileEntry4 entry, string localPath, string key, bool reloadSite) => this.UploadFile(entry, localPath, key, reloadSite);

        void IIntegrationSource.Cleanup() => this.CompleteDownload();

        string IIntegrationSource.BuildDestinationPath(string folderId, string fileName, FileSync.FileSyncInfo syncInfo, FileEntry4 sourceEntry, bool reloadSite)
            => this.GetVersionIdentifier(folderId, fileName, syncInfo, sourceEntry, reloadSite);

        void IIntegrationSource.MarkForDeletion(FileEntry4 entry, bool reloadSite) => this.RemoveFile(entry, reloadSite);

        void IIntegrationSource.RefreshFolder(string folderId, bool reloadSite) => this.PrepareFolder(folderId, reloadSite);

        string IIntegrationSource.EncodeName(string value) => this.Identity(value);

        bool IIntegrationSource.IsFolderItem(FileEntry4 entry) => this.IsVersionable(entry);

        bool IIntegrationSource.IsSupportedExtension(string folderId) => this.FolderExists(folderId);

        bool IIntegrationSource.IsSupportedPath(string folderId) => this.IsFolderDeletable(folderId);

        bool IIntegrationSource.ShouldSkipItem(bool checkLocks, FileEntry4 source, FileEntry4 target) => this.TryResolveConflict(checkLocks, source, target);

        bool IIntegrationSource.IsValidName(string fileName) => this.IsTemporaryFile(fileName);

        #endregion

        #region Private Members - File and Folder Utilities

        /// <summary>
        /// Throws ArgumentException, with the id in the message, when folderId is not a GUID.
        /// Otherwise it returns the cached Folder, fetching, loading and caching it on a miss or
        /// whenever reloadSite is true. Example: the first call with an id fetches it, a repeat
        /// call returns the cached object, and a call with reloadSite true fetches it again.
        /// </summary>
        private Folder GetFolder(string folderId, bool reloadSite = false)
        {
            Guid folderGuid;
            if (!Guid.TryParse(folderId, out folderGuid))
            {
                throw new ArgumentException(string.Concat(StringTable.Get(88685), folderId));
            }

            Folder folder;
            Folder cachedFolder;

            // If the instance was just created, or in case of configuration mapping change.
            if (!this.CurrentFolders.TryGetValue(folderId, out folder) | reloadSite)
            {
                if (this.CurrentFolders.TryGetValue(folderId, out cachedFolder))
                {
                    // Removed first because Dictionary.Add below throws on a duplicate key.
                    this.CurrentFolders.Remove(folderId);
                }

                folder = this.Site.GetFolderById(new Guid(folderId));
                Connection.Load(folder, this.Site.Context);

                var folders = new[] { folder };
                // Loads the folder's contents before it is cached, so callers such as
                // PrepareFolder can read ItemCount and children.
                this.Connection.LoadContents(folders, this.Site.Context);

                this.CurrentFolders.Add(folderId, folder);
            }

            return folder;
        }

        #endregion

        #region Private Members - DTO Response Helpers

        private static string BuildVersionIdentifier(File file)
        {
            // Combines UniqueId and UIVersionLabel, so the identifier changes whenever the file's
            // version label changes.
            return string.Format(StringTable.Get(88754), file.UniqueId, file.UIVersionLabel);
        }

        private FileEntry4 CreateFileEntry(ListRow row)
        {
            // A null or unparseable size becomes 0, because TryParse sets the out value to 0 on
            // failure. For example, "2048" gives 2048, while null or "1.5" gives 0.
            string fileSize = row.FileSize ?? "";
            long fileSizeConverted;
            long.TryParse(fileSize, out fileSizeConverted);

            return new FileEntry4()
            {
                FileName = this.DecodeName(row.FileName),
                VersionIdentifier = row.VersionId,
                Source = row,
                LastModified = row.Modified,
                FileSize = fileSizeConverted
            };
        }

        #endregion
    }
}

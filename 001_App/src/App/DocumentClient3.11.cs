/*
 * Nested state classes each capture an owner `DocumentClient3` plus the ids they need, and expose
 * one or two methods that run a single remote operation with those values. The pattern is to build
 * a fresh `ForgeProjectSync` or `ForgeRfiClient` from the owner's client on every call and pass
 * the captured fields through. Many of them resolve the project platform first, and some fill a
 * missing urn from the owner's session before use. All fields must be assigned before a method is
 * called, because the methods read them directly.
 */
using System;
using System.Collections.Generic;
using Talnelia.Bim360.Forge;

namespace App
{
    public sealed partial class DocumentClient3
    {
        internal sealed partial class DelegateCache
        {
            /// <summary>
            /// Returns a visibility flag that looks only at whether storage metadata exists and, if
            /// it does, whether its resource link type is empty.
            /// </summary>
            internal bool IsVisible(FileMetadata2 file)
            {
                if (FileMetadata2StorageReader.Get(file) != null)
                {
                    // The empty check is turned into 1 or 0 so it can be compared with an integer
                    // constant. For example, an empty link type gives 1, so the file is visible
                    // only when the constant is 1.
                    return (StringNullOrEmptyChecker.Check(ResourceLinkTypeReader.Get(FileMetadata2StorageReader.Get(file))) ? 1 : 0) == ConstantTable.Get(88500);
                }
                // Without storage metadata the file itself no longer matters, and the answer is
                // fixed by this constant.
                return ConstantTable.Get(88504) != 0;
            }
        }

        /// <summary>
        /// Holds the hub and project that select a platform and a field mapping.
        /// </summary>
        private sealed class FolderQueryState
        {
            public DocumentClient3 owner;
            public string hubId;
            public string projectId;

            internal Dictionary<string, string> GetProperties()
            {
                // The platform is resolved again on each call and is not stored in this object.
                ProjectPlatform platform = PlatformResolver.Resolve(owner, hubId, projectId);
                // The boolean option comes from a table constant tested for non-zero.
                return new ForgeProjectSync(ClientAccessor.Get(owner)).GetFieldMapping(platform, ConstantTable.Get(88508) != 0);
            }
        }

        /// <summary>
        /// Lists version items for a container urn, taking the urn from the session when none was
        /// given.
        /// </summary>
        private sealed class ItemListState
        {
            public string urn;
            public DocumentClient3 owner;
            public string hubId;
            public string projectId;

            internal List<IssueType2> GetVersionItems()
            {
                // A null or empty urn is replaced by the session's issue container id and written
                // back to the field. Later calls on the same instance therefore skip `GetSession`.
                if (StringNullOrEmptyChecker.Check(urn))
                {
                    IssueLocationLink session = owner.GetSession(hubId, projectId);
                    urn = IssueLocationLinkIssueContainerIdReader.Get(session);
                }
                ProjectPlatform platform = PlatformResolver.Resolve(owner, hubId, projectId);
                return new ForgeProjectSync(ClientAccessor.Get(owner)).ListProjects(urn, projectId, platform);
            }
        }

        /// <summary>
        /// Loads item properties through one of two sync calls that take the same arguments.
        /// </summary>
        private sealed class ItemDetailsState
        {
            public string urn;
            public DocumentClient3 owner;
            public string hubId;
            public string projectId;

            internal Dictionary<string, string> GetItemProperties()
            {
                if (StringNullOrEmptyChecker.Check(urn))
                {
                    IssueLocationLink session = owner.GetSession(hubId, projectId);
                    urn = IssueLocationLinkIssueContainerIdReader.Get(session);
                }
                ProjectPlatform platform = PlatformResolver.Resolve(owner, hubId, projectId);
                var sync = new ForgeProjectSync(ClientAccessor.Get(owner));
                // The list form is used when the platform's integer value equals this constant.
                // Every other platform gets `GetProjectDetails`.
                if ((int)platform == ConstantTable.Get(88512))
                {
                    return sync.ListProjectProperties(urn, projectId, platform);
                }
                return sync.GetProjectDetails(urn, projectId, platform);
            }
        }

        /// <summary>
        /// Unlike the other urn captures, this one resolves no platform. The hub and project are
        /// used only for the session fallback, and only the urn reaches `ReadGroupedItems`.
        /// </summary>
        private sealed class DisplayNameCapture
        {
            public string urn;
            public DocumentClient3 owner;
            public string hubId;
            public string projectId;

            internal Dictionary<string, string> GetDisplayName()
            {
                // This fallback reads the id through SessionIdReader rather than
                // IssueLocationLinkIssueContainerIdReader, so it can yield a different value from the other captures
                // for the same session.
                if (StringNullOrEmptyChecker.Check(urn))
                {
                    IssueLocationLink session = owner.GetSession(hubId, projectId);
                    urn = SessionIdReader.Get(session);
                }
                return new ForgeProjectSync(ClientAccessor.Get(owner)).ReadGroupedItems(urn);
            }
        }

        /// <summary>
        /// Loads folders for one segment of a path string.
        /// </summary>
        private sealed class FolderTreeState
        {
            public DocumentClient3 owner;
            public string path;
            public string projectId;
            public bool includeHidden;

            internal Dictionary<string, string> GetLocalUrl()
            {
                var sync = new ForgeProjectSync(ClientAccessor.Get(owner));
                string source = path;
                // The separator array's size, the slot that is filled and the character placed in
                // it all come from `ConstantTable`. The array is rebuilt on every call.
                char[] separators = CharArrayFactory.CreateArray(ConstantTable.Get(88516));
                separators[ConstantTable.Get(88520)] = (char)ConstantTable.Get(88524);
                // Only the part at the constant index is passed on, so `path` must split into
                // enough pieces for that index to exist.
                return sync.GetFolders(StringSplitter.Split(source, separators)[ConstantTable.Get(88528)], projectId, includeHidden);
            }
        }

        /// <summary>
        /// Follows the same split-and-pick pattern as `FolderTreeState`, with its own constants,
        /// but passes the chosen part to `GetHubProjects`.
        /// </summary>
        private sealed class CanonicalUrlCapture
        {
            public DocumentClient3 owner;
            public string path;
            public string projectId;
            public bool includeHidden;

            internal Dictionary<string, string> GetCanonicalUrl()
            {
                var sync = new ForgeProjectSync(ClientAccessor.Get(owner));
                string source = path;
                char[] separators = CharArrayFactory.CreateArray(ConstantTable.Get(88532));
                separators[ConstantTable.Get(88536)] = (char)ConstantTable.Get(88540);
                return sync.GetHubProjects(StringSplitter.Split(source, separators)[ConstantTable.Get(88544)], projectId, includeHidden);
            }
        }

        /// <summary>
        /// Needs no hub or platform. Only the project id and the flag are forwarded to
        /// `GetItemMap`.
        /// </summary>
        private sealed class FolderItemsCapture
        {
            public DocumentClient3 owner;
            public string projectId;
            public bool flag;

            internal Dictionary<string, string> GetFolderItems()
            {
                var sync = new ForgeProjectSync(ClientAccessor.Get(owner));
                return sync.GetItemMap(projectId, flag);
            }
        }

        /// <summary>
        /// Forwards the item dictionaries and the completion callback to `BuildPackage` and returns
        /// its tuple unchanged.
        /// </summary>
        private sealed class PageLoadCapture
        {
            public DocumentClient3 owner;
            public string hubId;
            public string projectId;
            public List<Dictionary<string, string>> items;
            public Action onComplete;

            internal (bool, IssueSummary) FetchPage()
            {
                ProjectPlatform platform = PlatformResolver.Resolve(owner, hubId, projectId);
                var sync = new ForgeProjectSync(ClientAccessor.Get(owner));
                return sync.BuildPackage(hubId, projectId, items, platform, onComplete);
            }
        }

        /// <summary>
        /// Creates a manifest from the captured properties for the resolved platform.
        /// </summary>
        private sealed class CreateItemState
        {
            public DocumentClient3 owner;
            public string hubId;
            public string projectId;
            public Dictionary<string, string> properties;

            internal ForgeImportData FetchDetails()
            {
                ProjectPlatform platform = PlatformResolver.Resolve(owner, hubId, projectId);
                var sync = new ForgeProjectSync(ClientAccessor.Get(owner));
                return sync.CreateManifest(hubId, projectId, properties, platform);
            }
        }

        /// <summary>
        /// Reads entries filtered by the captured properties for the resolved platform.
        /// </summary>
        private sealed class ItemListCapture
        {
            public DocumentClient3 owner;
            public string hubId;
            public string projectId;
            public Dictionary<string, string> properties;

            internal List<Issue2> FetchItemList()
            {
                ProjectPlatform platform = PlatformResolver.Resolve(owner, hubId, projectId);
                var sync = new ForgeProjectSync(ClientAccessor.Get(owner));
                return sync.ReadEntries(hubId, projectId, properties, platform);
            }
        }

        /// <summary>
        /// Resolves one item for the platform using both a child and a parent issue.
        /// </summary>
        private sealed class ItemLoadCapture
        {
            public DocumentClient3 owner;
            public string hubId;
            public string projectId;
            public Issue2 childItem;
            public Issue2 parentItem;

            internal Issue2 FetchItem()
            {
                ProjectPlatform platform = PlatformResolver.Resolve(owner, hubId, projectId);
                var sync = new ForgeProjectSync(ClientAccessor.Get(owner));
                // The argument order differs from the field order: the child comes before the
                // platform and the parent comes last.
                return sync.ResolveItemForPlatform(hubId, projectId, childItem, platform, parentItem);
            }
        }

        /// <summary>
        /// Resolves both the platform and the owner's session on each call, then asks for items
        /// related to `folderId`.
        /// </summary>
        private sealed class ChildItemsCapture
        {
            public DocumentClient3 owner;
            public string hubId;
            public string projectId;
            public string folderId;

            internal List<StoredFile2> FetchChildItems()
            {
                ProjectPlatform platform = PlatformResolver.Resolve(owner, hubId, projectId);
                IssueLocationLink session = owner.GetSession(hubId, projectId);
                return new ForgeProjectSync(ClientAccessor.Get(owner)).GetRelatedItems(projectId, folderId, platform, session);
            }
        }

        /// <summary>
        /// Posts a request for a key and checks the response with the owner before returning it.
        /// </summary>
        private sealed class DownloadUrlState
        {
            public string key;
            public DocumentClient3 owner;
            public string hubId;
            public string projectId;

            internal string ResolveValue()
            {
                // The key is normalized for the request, but the original key is what goes to
                // `RunGuarded` later.
                string normalizedKey = PathPartsCombiner.Normalize(key);
                var sync = new ForgeProjectSync(ClientAccessor.Get(owner));
                ForgeProject project = owner.GetFile(hubId, projectId);
                string location;
                // With no project the location falls back to `DefaultPath.Value`.
                if (project == null)
                {
                    location = DefaultPath.Value;
                }
                else
                {
                    location = ForgeProjectContainerIdReader.Invoke(project);
                }
                // A null or whitespace location stops the method here, before any request is
                // posted.
                if (StringNullOrWhiteSpaceChecker.Check(location))
                {
                    throw ExceptionFactory.Create(StringTable.Get(334755));
                }
                string result = sync.PostJsonRequest(projectId, normalizedKey, location);
                // A response the owner does not accept becomes an exception. Its message joins
                // table strings with the normalized key and the response text, at slots chosen by
                // constants.
                if (!owner.RunGuarded(key, result))
                {
                    string[] parts = StringArrayFactory.CreateStringArray(ConstantTable.Get(88548));
                    parts[ConstantTable.Get(88552)] = StringTable.Get(334895);
                    parts[ConstantTable.Get(88556)] = normalizedKey;
                    parts[ConstantTable.Get(88560)] = StringTable.Get(334932);
                    parts[ConstantTable.Get(88564)] = result;
                    parts[ConstantTable.Get(88568)] = StringTable.Get(81036);
                    throw ExceptionFactory.Create(StringConcatenator.Join(parts));
                }
                return result;
            }
        }

        /// <summary>
        /// Creates an item in a folder from a file name, extension and suffix, for the resolved
        /// platform and session.
        /// </summary>
        private sealed class CreateRelationshipState
        {
            public DocumentClient3 owner;
            public string hubId;
            public string projectId;
            public string folderId;
            public string fileName;
            public string extension;
            public string suffix;

            internal StoredFile2 CreateItem()
            {
                ProjectPlatform platform = PlatformResolver.Resolve(owner, hubId, projectId);
                IssueLocationLink session = owner.GetSession(hubId, projectId);
                return new ForgeProjectSync(ClientAccessor.Get(owner)).CreateItemByPlatform(projectId, folderId, fileName, extension, suffix, platform, session);
            }
        }

        /// <summary>
        /// Derives a token from the file name and writes it with the key to the owner's cache file.
        /// </summary>
        private sealed class DeleteItemState
        {
            public DocumentClient3 owner;
            public string fileName;
            public string key;

            internal bool SaveFlagState()
            {
                bool found;
                // The `found` result of `ExtractToken` is not used, so the token is written
                // whether or not it was found.
                string token = owner.ExtractToken(fileName, null, out found);
                owner.WriteCacheFile(token, key);
                // The return value comes from a constant, not from the outcome of the write.
                return ConstantTable.Get(88572) != 0;
            }
        }

        /// <summary>
        /// Both loaders build a new `ForgeRfiClient` and read the project id from `folder`, so
        /// `folder` must be set first.
        /// </summary>
        private sealed class FolderSourceCapture
        {
            public DocumentClient3 owner;
            public ForgeProject folder;
            public string folderUrn;
            public Func<List<ItemAttribute>> sourceFactory;

            internal List<Issue5> LoadFolderItems()
            {
                // Narrows the results to `folderUrn` within the folder's project.
                return new ForgeRfiClient(ClientAccessor.Get(owner)).GetFilteredRfis(ProjectIdReader.Get(folder), folderUrn);
            }

            internal List<ItemAttribute> LoadFolders()
            {
                // Takes only the project id, with no urn filter.
                return new ForgeRfiClient(ClientAccessor.Get(owner)).GetProjects(ProjectIdReader.Get(folder));
            }
        }

        /// <summary>
        /// Wraps one issue so its match test can be passed as a predicate over item attributes.
        /// </summary>
        private sealed class ItemEntry
        {
            public Issue5 item;

            internal bool MatchesItem(ItemAttribute attribute)
            {
                // Compares the issue's lbs ids with the attribute's value through
                // `ValueComparer.Matches`.
                return ValueComparer.Matches(Issue5LbsIdsReader.Get(item), ItemValueReader.Get(attribute));
            }
        }
    }
}

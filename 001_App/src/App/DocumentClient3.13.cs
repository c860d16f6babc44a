/*
 * Holds the small private objects DocumentClient3 uses to run one remote call each: every object
 * keeps an Owner plus the project, folder, item or name values that call needs, and exposes a
 * single method that makes it. Most methods get the client from ClientAccessor.GetClient(Owner),
 * wrap it in a new WebApiClient, ItemLister or TextCodec, and pass the stored fields through,
 * turning a ForgeProject into a key with ProjectKeyReader or into a container id with
 * ForgeProjectContainerIdReader. The fields are read exactly as set, so callers must fill them in
 * before invoking the method. Some methods call back into Owner instead, through DispatchAction,
 * Download, RunGuarded or WriteCacheFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Talnelia.Bim360.Forge.Dto.ApiObjects;

namespace App
{
    public sealed partial class DocumentClient3
    {
        private sealed partial class FindFileScope
        {
            /// <summary>
            /// Creates a new WebApiClient on every call and searches by the project key, FolderId,
            /// FileName and ContentType, returning the result unchanged.
            /// </summary>
            internal Attachment3 CreateUpload()
            {
                return new WebApiClient(ClientAccessor.GetClient(this.Owner)).SearchRecords(ProjectKeyReader.GetKey(this.ProjectRef), this.FolderId, this.FileName, this.ContentType);
            }
        }

        /// <summary>
        /// Carries the values for a lookup by ItemId and FileName, where IsNewVersion is passed as
        /// the search flag.
        /// </summary>
        private sealed class FindFileOrDefaultScope
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            public string ItemId;

            public string FileName;

            public bool IsNewVersion;

            internal Attachment3 BuildVersionUpload()
            {
                return new WebApiClient(ClientAccessor.GetClient(this.Owner)).SearchRecordsWithFlag(ProjectKeyReader.GetKey(this.ProjectRef), this.ItemId, this.FileName, this.IsNewVersion);
            }
        }

        /// <summary>
        /// Holds a Submittal2 payload and the Attributes map sent with it; the map is passed by
        /// reference, so later changes by the caller before the call are included.
        /// </summary>
        private sealed class AttributeUpdateContext
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            public Submittal2 Payload;

            public Dictionary<string, object> Attributes;

            internal Submittal2 BuildAttributeUpdate()
            {
                return new WebApiClient(ClientAccessor.GetClient(this.Owner)).UpdateItemFields(ProjectKeyReader.GetKey(this.ProjectRef), this.Payload, this.Attributes);
            }
        }

        private sealed class FolderLookupContext
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            public string ParentId;

            public string FolderName;

            /// <summary>
            /// Returns whatever ErrorResponse Authenticate produces for the project key, ParentId
            /// and FolderName; no result check is made here.
            /// </summary>
            internal ErrorResponse FindFolder()
            {
                return new WebApiClient(ClientAccessor.GetClient(this.Owner)).Authenticate(ProjectKeyReader.GetKey(this.ProjectRef), this.ParentId, this.FolderName);
            }
        }

        /// <summary>
        /// Needs only Owner and ProjectRef, since the call takes nothing but the project key.
        /// </summary>
        private sealed class ListProjectsScope
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            internal List<UserIdentity> ListProjects()
            {
                return new WebApiClient(ClientAccessor.GetClient(this.Owner)).GetActiveItems(ProjectKeyReader.GetKey(this.ProjectRef));
            }
        }

        /// <summary>
        /// Looks up a single Permission by ItemName within the project identified by its key.
        /// </summary>
        private sealed class GetPermissionScope
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            public string ItemName;

            internal Permission FindItem()
            {
                return new WebApiClient(ClientAccessor.GetClient(this.Owner)).GetUserProfile(ProjectKeyReader.GetKey(this.ProjectRef), this.ItemName);
            }
        }

        private sealed class ApplyChangeScope
        {
            public SubmittalItem Source;

            public DocumentClient3 Owner;

            public string Key;

            /// <summary>
            /// Takes only the first file of Source; when Source has no files, FirstOrDefault yields
            /// null and that null is passed on to DispatchAction together with Key.
            /// </summary>
            internal void ApplyFirstMatch()
            {
                FileMetadata2 file = ItemVersionsReader.GetFiles(this.Source).FirstOrDefault<FileMetadata2>();
                this.Owner.DispatchAction(file, this.Key);
            }
        }

        /// <summary>
        /// Unlike the other project scopes, this one uses the project's container id rather than
        /// its key, and calls an ItemLister instead of WebApiClient.
        /// </summary>
        private sealed class ListMediaTypesScope
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            public List<MediaTypes> MediaTypes;

            public bool IncludeHidden;

            internal List<FileMetadata4> ListMediaTypes()
            {
                return new ItemLister(ClientAccessor.GetClient(this.Owner)).FetchItems(ForgeProjectContainerIdReader.GetId(this.ProjectRef), this.MediaTypes, this.IncludeHidden);
            }
        }

        /// <summary>
        /// Lists entries by FolderId alone, with no project value involved.
        /// </summary>
        private sealed class FolderItemsContext
        {
            public DocumentClient3 Owner;

            public string FolderId;

            internal List<IssuedBadge> ListFolderItems()
            {
                return new TextCodec(ClientAccessor.GetClient(this.Owner)).ListEntries(this.FolderId);
            }
        }

        /// <summary>
        /// Fetches one entry by FolderId, ItemName and ItemType through a new TextCodec.
        /// </summary>
        private sealed class GetEntryScope
        {
            public DocumentClient3 Owner;

            public string FolderId;

            public string ItemName;

            public string ItemType;

            internal IssuedBadge CreateItem()
            {
                return new TextCodec(ClientAccessor.GetClient(this.Owner)).GetEntry(this.FolderId, this.ItemName, this.ItemType);
            }
        }

        private sealed class HasEntryScope
        {
            public DocumentClient3 Owner;

            public string FolderId;

            public string Name;

            /// <summary>
            /// Returns the bool from HasEntry directly, so a true result means Name was found under
            /// FolderId.
            /// </summary>
            internal bool CheckNameExists()
            {
                return new TextCodec(ClientAccessor.GetClient(this.Owner)).HasEntry(this.FolderId, this.Name);
            }
        }

        /// <summary>
        /// IncludeDeleted is forwarded unchanged to SearchEntries along with the container id and
        /// ItemId.
        /// </summary>
        private sealed class SearchClosure
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            public string ItemId;

            public bool IncludeDeleted;

            internal List<Document2> ListVersions()
            {
                return new TextCodec(ClientAccessor.GetClient(this.Owner)).SearchEntries(ForgeProjectContainerIdReader.GetId(this.ProjectRef), this.ItemId, this.IncludeDeleted);
            }
        }

        private sealed class DownloadContext
        {
            public DocumentClient3 Owner;

            public Action<string> OnProgress;

            public string Status;

            public EventHandler<string> StatusChanged;

            public Func<string> StatusProvider;

            public Func<bool> IsReady;

            /// <summary>
            /// Forwards each message to OnProgress through StringCallbackInvoker; sender is
            /// ignored.
            /// </summary>
            internal void Report(object sender, string message)
            {
                StringCallbackInvoker.Invoke(this.OnProgress, message);
            }

            internal string GetStatus()
            {
                return this.Status;
            }

            /// <summary>
            /// Builds the argument for Owner.Download from the session's access token by reading
            /// client, session credentials, token and access token in that order, and then returns
            /// Download's bool result.
            /// </summary>
            internal bool HasAccess()
            {
                return this.Owner.Download(IntegrationBuilder.Build(AccessTokenReader.Invoke(ForgeCredentials2TokenReader.Get(SessionCredentialsReader.Get(ClientAccessor.GetClient(this.Owner))))), this.OnProgress);
            }
        }

        private sealed class ItemVersionsContext
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            public string ItemName;

            public string FolderId;

            /// <summary>
            /// Loads versions by container id, ItemName and FolderId.
            /// </summary>
            internal List<Document2> ListItemVersions()
            {
                return new TextCodec(ClientAccessor.GetClient(this.Owner)).LoadEntries(ForgeProjectContainerIdReader.GetId(this.ProjectRef), this.ItemName, this.FolderId);
            }
        }

        private sealed class ListClosure
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            /// <summary>
            /// Lists folders for the whole project container.
            /// </summary>
            internal List<Document2> ListProjectFolders()
            {
                return new TextCodec(ClientAccessor.GetClient(this.Owner)).ListFolders(ForgeProjectContainerIdReader.GetId(this.ProjectRef));
            }
        }

        private sealed class GroupClosure
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            /// <summary>
            /// Returns AuditedRecord groups for the project container rather than Document2
            /// entries.
            /// </summary>
            internal List<AuditedRecord> ListTopFolders()
            {
                return new TextCodec(ClientAccessor.GetClient(this.Owner)).ListGroups(ForgeProjectContainerIdReader.GetId(this.ProjectRef));
            }
        }

        private sealed class OwnerClosure
        {
            public string RawPath;

            public DocumentClient3 Owner;

            public Folder3 Resolver;

            /// <summary>
            /// Resolves RawPath to a URN reference, or returns null when the path is invalid or the
            /// guarded check on Owner fails.
            /// </summary>
            internal UrnReference ResolvePath()
            {
                if (!FileOperations.IsValidPath(this.RawPath))
                {
                    return null;
                }
                // The path is decoded first, and the quoted span is then removed from that decoded
                // text.
                string path = PathPartsCombiner.Decode(this.RawPath);
                // The greedy pattern spans from the first to the last single quote in RawPath, so
                // at most one match exists; for "a/'b'/'c'" it matches "'b'/'c'".
                MatchCollection matches = Regex.Matches(this.RawPath, "(\\'(?<html>[\\s\\S]*)\\')");
                path = ((matches.Count > 0) ? path.Replace(matches[0].Value, "") : path);
                TextCodec codec = new TextCodec(ClientAccessor.GetClient(this.Owner));
                // Uses the Resolver's folder URN, and falls back to FolderFallbackReader only when
                // that URN is null.
                UrnReference reference = codec.GetUrnReference(Folder3FolderUrnReader.Get(this.Resolver) ?? FolderFallbackReader.Get(this.Resolver), path);
                // The reference is returned only if RunGuarded accepts RawPath with the resolved
                // URN; if it returns false, the caller gets null as for an invalid path.
                if (!this.Owner.RunGuarded(this.RawPath, UrnReferenceUrnReader.Get(reference)))
                {
                    return null;
                }
                return reference;
            }
        }

        private sealed class QueryContext
        {
            public DocumentClient3 Owner;

            public List<FieldValue> Filters;

            public string FieldName;

            public string FieldValue;

            /// <summary>
            /// Finds a single VersionRecord from the Filters list plus one FieldName/FieldValue
            /// pair.
            /// </summary>
            internal VersionRecord BuildQuery()
            {
                TextCodec codec = new TextCodec(ClientAccessor.GetClient(this.Owner));
                return codec.FindVersion(this.Filters, this.FieldName, this.FieldValue);
            }
        }

        private sealed class SearchRequestContext
        {
            public DocumentClient3 Owner;

            public string ParentId;

            public string Keyword;

            public string Filter;

            public string SortField;

            public string SortOrder;

            /// <summary>
            /// Passes the keyword, filter and sort settings through as strings; no defaults are
            /// applied here.
            /// </summary>
            internal DocumentSheet BuildSearch()
            {
                TextCodec codec = new TextCodec(ClientAccessor.GetClient(this.Owner));
                return codec.SearchDocuments(this.ParentId, this.Keyword, this.Filter, this.SortField, this.SortOrder);
            }
        }

        private sealed class ReadClosure
        {
            public DocumentClient3 Owner;

            public string ParentId;

            public string Key;

            /// <summary>
            /// Returns the untyped value stored under Key for ParentId, so callers must cast it.
            /// </summary>
            internal object ReadValue()
            {
                TextCodec codec = new TextCodec(ClientAccessor.GetClient(this.Owner));
                return codec.ReadValue(this.ParentId, this.Key);
            }
        }

        private sealed class HasEntryClosure
        {
            public DocumentClient3 Owner;

            public string ParentId;

            public Document2 Entry;

            public string Path;

            /// <summary>
            /// Resolves the entry to a file id, reads that file's content and writes it to Path
            /// through the owner's cache writer; it either returns true or throws.
            /// </summary>
            internal bool SaveEntry()
            {
                TextCodec codec = new TextCodec(ClientAccessor.GetClient(this.Owner));
                string fileId = codec.GetEntryFileId(this.ParentId, this.Entry);
                // A null or empty id stops the method before any read, by throwing a
                // NullReferenceException with a message.
                if (StringNullOrEmptyChecker.IsEmpty(fileId))
                {
                    throw new NullReferenceException("文件为空");
                }
                string content = codec.ReadEntryContent(this.ParentId, fileId);
                this.Owner.WriteCacheFile(content, this.Path);
                return true;
            }
        }

        /// <summary>
        /// Unlike DownloadContext, this passes LabelProvider, IsEnabled and Label to the other
        /// Download overload on Owner instead of building a token argument.
        /// </summary>
        private sealed class DownloadWithRetryContext
        {
            public DocumentClient3 Owner;

            public Action<string> OnProgress;

            public Func<string> LabelProvider;

            public bool IsEnabled;

            public string Label;

            public EventHandler<string> StatusChanged;

            public Func<bool> CanRunPredicate;

            internal void Report(object sender, string message)
            {
                StringCallbackInvoker.Invoke(this.OnProgress, message);
            }

            /// <summary>
            /// Returns the bool from Owner.Download; OnProgress receives the same callback that
            /// Report forwards to.
            /// </summary>
            internal bool CanRun()
            {
                return this.Owner.Download(this.LabelProvider, this.OnProgress, this.IsEnabled, this.Label);
            }
        }

        private sealed partial class DispatchClosure
        {
            /// <summary>
            /// Key is passed to the dispatch together with the FileMetadata2 stored in Result.
            /// </summary>
            public string Key;

            public FileMetadata2 Result;

            public DocumentClient3 Owner;
        }
    }
}

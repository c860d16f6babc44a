using System;
using System.Collections.Generic;
using System.Linq;
using Talnelia.Bim360.Forge.Dto.Credentials;

namespace App
{
    public sealed partial class DocumentClient3
    {
        /// <summary>
        /// Signs in with the stored refresh token (or interactively), keeps the token on the
        /// session and lets the session sign in again the same way when its token runs out. Each
        /// new refresh token is handed to onToken.
        /// </summary>
        private bool GetToken(string refreshToken, Action<string> onToken)
        {
            var context = new DownloadContext { Owner = this, OnProgress = onToken, Status = refreshToken };
            return SignIn(context.StatusProvider ?? (context.StatusProvider = context.GetStatus), onToken,
                context.StatusChanged ?? (context.StatusChanged = context.Report), context.IsReady ?? (context.IsReady = context.HasAccess), false, null);
        }

        private bool GetToken(Func<string> refreshTokenProvider, Action<string> onToken, bool silent, string code)
        {
            var context = new DownloadWithRetryContext { Owner = this, OnProgress = onToken, LabelProvider = refreshTokenProvider, IsEnabled = silent, Label = code };
            return SignIn(refreshTokenProvider, onToken, context.StatusChanged ?? (context.StatusChanged = context.Report),
                context.CanRunPredicate ?? (context.CanRunPredicate = context.CanRun), silent, code);
        }

        private bool SignIn(Func<string> refreshTokenProvider, Action<string> onToken, EventHandler<string> notified, Func<bool> renew, bool silent, string code)
        {
            var authenticator = new InteractiveAuthenticator(ForgeConnectionData);
            if (onToken != null)
            {
                authenticator.Notified += notified;
            }
            ForgeConnectionData.Credentials.Token = authenticator.AcquireToken(refreshTokenProvider, silent, code);
            ForgeConnectionData.Credentials.AuthType = AuthenticationType.ThreeLegged;
            ForgeConnectionData.RefreshAuthenticationToken = renew;
            return ForgeConnectionData.Credentials.Token != null;
        }

        /// <summary>
        /// Gets a client-credentials token for the session; true when one came back.
        /// </summary>
        private bool IsForgeSessionValid()
        {
            ForgeConnectionData.Credentials.Token = new InteractiveAuthenticator(ForgeConnectionData).GetToken();
            return ForgeConnectionData.Credentials.Token != null;
        }

        /// <summary>
        /// Runs the setting read of a file's storage details for the key.
        /// </summary>
        private object DispatchAction(FileMetadata2 result, string key)
        {
            return SafeInvoke<object>(new DispatchClosure { Owner = this, Key = key, Result = result }.ReadValue);
        }

        /// <summary>
        /// The top folder of the project with the name; it is created when missing, and kept
        /// per project until refresh asks for a new lookup.
        /// </summary>
        private sealed class BucketFinder
        {
            public DocumentClient3 Owner;

            public ForgeProject Project;

            public string Name;

            public bool Refresh;

            internal ForgeFolder2 FindOrCreate()
            {
                Dictionary<string, ForgeFolder2> cache = Owner.GetBucketCache(Project.Id);
                if (!Refresh && cache.TryGetValue(Name, out ForgeFolder2 cached))
                {
                    return cached;
                }
                ForgeFolder2 folder = Owner.FindChildren(Project.Id, Project.RootFolderId)?.FirstOrDefault(new NameMatcher2 { Name = Name }.MatchName);
                if (folder == null)
                {
                    ForgeFolder created = new ForgeProjectClient2(Owner.ForgeConnectionData).CreateFolder(Project.Id, Name, Project.RootFolderId);
                    folder = Owner.FindNode(Project.Id, created.Id);
                }
                cache[Name] = folder;
                return folder;
            }
        }

        private sealed partial class FindFileScope
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            public string FolderId;

            public string FileName;

            public string ContentType;
        }

        private sealed class SubmittalLoadClosure
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            public List<string> Ids;

            public List<AttributeOption> Options;

            public SubmittalSettings Settings;

            internal List<Submittal2> LoadAll()
            {
                return new WebApiClient(Owner.ForgeConnectionData).GetItems(ProjectRef.ContainerId, Ids);
            }

            internal List<AttributeOption> LoadOptions()
            {
                return new WebApiClient(Owner.ForgeConnectionData).GetTasks(ProjectRef.ContainerId);
            }

            internal SubmittalSettings LoadSettings()
            {
                return new WebApiClient(Owner.ForgeConnectionData).GetProfile(ProjectRef.ContainerId);
            }

            /// <summary>
            /// Attaches to the submittal the response options its response id names.
            /// </summary>
            internal void Populate(Submittal2 submittal)
            {
                submittal.Responses = (Options ?? new List<AttributeOption>()).Where(option => option.Id == submittal.ResponseId).ToList();
            }
        }

        private sealed class ReviewerLoadClosure
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            internal List<CommentItem> Load()
            {
                return new WebApiClient(Owner.ForgeConnectionData).GetGroups(ProjectRef.ContainerId)
                    .Select(group => new CommentItem { Id = group.Id, Name = group.Title }).ToList();
            }
        }

        private sealed class AttachmentLoadClosure
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            internal List<Attachment> Load()
            {
                return new WebApiClient(Owner.ForgeConnectionData).GetFolders(ProjectRef.ContainerId)
                    .Select(type => new Attachment { FileSID = type.Id, FileName = type.Value }).ToList();
            }
        }

        private sealed class ItemGroupLoadClosure
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            internal List<AttributeOption> Load()
            {
                return new WebApiClient(Owner.ForgeConnectionData).GetTasks(ProjectRef.ContainerId);
            }
        }

        /// <summary>
        /// The response option with the name, created with the content type when missing.
        /// </summary>
        private sealed class ItemGroupSearchClosure
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            public string GroupName;

            public string ContentType;

            internal AttributeOption Find()
            {
                var client = new WebApiClient(Owner.ForgeConnectionData);
                return client.GetTasks(ProjectRef.ContainerId).FirstOrDefault(option => string.Equals(option.Value, GroupName, StringComparison.OrdinalIgnoreCase))
                    ?? client.SubmitTask(ProjectRef.ContainerId, GroupName, ContentType);
            }
        }

        /// <summary>
        /// The files of a submittal item: the documents its relationships point at, and the
        /// attachments of its revisions.
        /// </summary>
        private sealed class GetItemsScope
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            public Submittal2 Submittal;

            public List<SubmittalItem> Items;

            internal List<Relationship> LoadRelationships()
            {
                return new WebApiClient(Owner.ForgeConnectionData).GetAllPages(ProjectRef.ContainerId, Submittal.Id);
            }

            internal List<Attachment3> LoadAttachments()
            {
                return new WebApiClient(Owner.ForgeConnectionData).GetEntries(ProjectRef.ContainerId, Submittal.Id);
            }

            internal StorageItem ToStorageItem(string urn)
            {
                return Owner.FindTag(ProjectRef.Id, urn);
            }

            internal SubmittalItem ToSubmittalItem(StorageItem item)
            {
                return new SubmittalItem
                {
                    Id = item?.Id,
                    DisplayName = item?.DisplayName,
                    CreateTime = item?.CreateTime ?? DateTime.MinValue,
                    LastModifiedTime = item?.LastModifiedTime,
                    SubmittalId = Submittal.Id,
                    SubmittalTitle = Submittal.Title,
                    SubmittalSource = Submittal,
                };
            }

            /// <summary>
            /// Uploaded attachments that were not deleted.
            /// </summary>
            internal bool IsIncluded(Attachment3 attachment)
            {
                return attachment.isFileUploaded && attachment.DeletedAt == null;
            }

            internal SubmittalItem AttachmentToItem(Attachment3 attachment)
            {
                return new SubmittalItem
                {
                    Id = attachment.Id,
                    DisplayName = attachment.Name,
                    CategoryId = attachment.CategoryId,
                    CreateTime = attachment.CreatedAt,
                    LastModifiedTime = attachment.UpdatedAt,
                    SubmittalId = Submittal.Id,
                    SubmittalTitle = Submittal.Title,
                    SubmittalSource = Submittal,
                };
            }
        }

        private sealed class FetchVersionScope
        {
            public DocumentClient3 Owner;

            public string ProjectId;

            public Attachment3 Attachment;

            internal FileMetadata2 Download()
            {
                return new WebApiClient(Owner.ForgeConnectionData).FindToken(ProjectId, Attachment.Urn);
            }
        }

        private sealed class FetchBindingScope
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            public string SourceId;

            public string TargetId;

            internal EntryState Fetch()
            {
                return new WebApiClient(Owner.ForgeConnectionData).AddGroupMember(ProjectRef.ContainerId, SourceId, TargetId);
            }
        }

        private sealed class ResolveParentScope
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            public Submittal2 Submittal;

            internal Submittal2 Resolve()
            {
                return new WebApiClient(Owner.ForgeConnectionData).UpdateItem(ProjectRef.ContainerId, Submittal);
            }
        }

        private sealed class ResolveRootScope
        {
            public DocumentClient3 Owner;

            public ForgeProject ProjectRef;

            public Submittal2 Payload;

            internal Submittal2 Resolve()
            {
                return new WebApiClient(Owner.ForgeConnectionData).PatchItem(ProjectRef.ContainerId, Payload);
            }
        }
    }
}

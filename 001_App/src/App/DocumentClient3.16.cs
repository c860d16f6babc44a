/*
 * Holds per-call state objects nested in DocumentClient3, plus a helper that uploads bytes to a
 * signed URL. Each context type keeps the owning DocumentClient3 and its call arguments in public
 * fields. Its one method builds a fresh DocumentApiClient or JsonApiClient from
 * ClientAccessor.GetClient(Owner), passes the fields to a single call on it, and returns that
 * call's result unchanged. Callers must fill Owner and the other fields before calling the method,
 * because nothing is checked here. Some types declare only fields, and DisposeContext wraps an
 * Action.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Amazon.S3;
using Amazon.S3.Model;
using WelvaVia.Logging;
using Newtonsoft.Json.Linq;

namespace App
{
    public sealed partial class DocumentClient3
    {
        private sealed partial class ItemListCapture2
        {
            internal List<StorageFile> GetTopics()
            {
                // Lists items for the ProjectId and FolderId pair through a client built on demand
                // for Owner; nothing is cached between calls.
                return new DocumentApiClient(ClientAccessor.GetClient(Owner)).ListItems(ProjectId, FolderId);
            }
        }

        private sealed partial class FileUploadContext
        {
            /// <summary>
            /// These fields only carry upload arguments; no method in this file reads them.
            /// </summary>
            public string FileName;
            public string ContentType;
            public DocumentClient3 Owner;
            public string ProjectId;
            public string FolderId;
        }

        private sealed partial class FolderContext
        {
            /// <summary>
            /// These fields only carry folder arguments; no method in this file reads them.
            /// </summary>
            public string FolderName;
            public DocumentClient3 Owner;
            public string ParentId;
            public string Description;
        }

        private sealed class FolderDeleteContext
        {
            public DocumentClient3 Owner;
            public string ProjectId;
            public string FolderName;
            public string Description;

            internal bool DeleteFolder()
            {
                // Any exception from DeleteEntry propagates, so the true below means only that the
                // call returned normally.
                new DocumentApiClient(ClientAccessor.GetClient(Owner)).DeleteEntry(ProjectId, FolderName, Description);
                return true;
            }
        }

        private sealed class ProjectListContext
        {
            public DocumentClient3 Owner;
            public string HubId;

            internal List<BudgetItem> GetProjects()
            {
                // A new client is built on every call, so a change to Owner's client is picked up
                // the next time.
                DocumentApiClient client = new DocumentApiClient(ClientAccessor.GetClient(Owner));
                return client.ListEntries2(HubId);
            }
        }

        private sealed class SearchContext
        {
            public DocumentClient3 Owner;
            public string ProjectId;

            internal List<CostCode> SearchItems()
            {
                DocumentApiClient client = new DocumentApiClient(ClientAccessor.GetClient(Owner));
                // Every occurrence of the table string is removed from ProjectId before the
                // lookup, so a ProjectId without it passes through unchanged.
                return client.GetHistory(ProjectId.Replace(StringTable.Get(259704), ""));
            }
        }

        private sealed class ItemLookupContext
        {
            public DocumentClient3 Owner;
            public string ItemId;
            public ContractLineItem Options;

            internal BudgetItem FindItem()
            {
                DocumentApiClient client = new DocumentApiClient(ClientAccessor.GetClient(Owner));
                // Returns the FindEntry result as is, including any null or exception it produces.
                return client.FindEntry(ItemId, Options);
            }
        }

        private sealed class ItemCreateContext
        {
            public DocumentClient3 Owner;
            public string ProjectId;
            public string ItemName;
            public EstimateItem ItemData;

            internal BudgetItem CreateItem()
            {
                DocumentApiClient client = new DocumentApiClient(ClientAccessor.GetClient(Owner));
                // Returns whatever FindEntryByKey yields for the project, name and data; this
                // method builds nothing itself.
                return client.FindEntryByKey(ProjectId, ItemName, ItemData);
            }
        }

        private sealed class DocumentListContext
        {
            public DocumentClient3 Owner;
            public string FolderId;

            internal List<Contact> GetDocuments()
            {
                JsonApiClient client = new JsonApiClient(ClientAccessor.GetClient(Owner));
                // Unlike the contexts above, this one goes through JsonApiClient, keyed by
                // FolderId.
                return client.ListForKey(FolderId);
            }
        }

        private sealed class ObjectGetContext
        {
            public DocumentClient3 Owner;
            public object ObjectKey;

            internal CompanyInfo GetObject()
            {
                JsonApiClient client = new JsonApiClient(ClientAccessor.GetClient(Owner));
                return client.Create(ObjectKey);
            }
        }

        private sealed class DocumentUpdateContext
        {
            public DocumentClient3 Owner;
            public string DocumentId;
            public Contact Revision;

            internal void UpdateDocument()
            {
                JsonApiClient client = new JsonApiClient(ClientAccessor.GetClient(Owner));
                // Has no result; a failed submit shows up only as an exception from Submit.
                client.Submit(DocumentId, Revision);
            }
        }

        private sealed class PermissionCheckContext
        {
            public DocumentClient3 Owner;
            public string ProjectId;
            public string UserId;
            public string Permission;

            internal bool HasPermission()
            {
                // The answer comes straight from Verify for this project, user and permission
                // triple.
                return new JsonApiClient(ClientAccessor.GetClient(Owner)).Verify(ProjectId, UserId, Permission);
            }
        }

        private sealed class DocumentDownloadContext
        {
            public DocumentClient3 Owner;
            public string DocumentId;
            public Contact Revision;

            internal MemberInfo2 DownloadDocument()
            {
                JsonApiClient client = new JsonApiClient(ClientAccessor.GetClient(Owner));
                // Hands back the record produced by SaveRecord for this document and revision.
                return client.SaveRecord(DocumentId, Revision);
            }
        }

        private sealed class FolderListContext
        {
            public DocumentClient3 Owner;
            public string ProjectId;

            internal List<HubUserInfo> GetFolders()
            {
                JsonApiClient client = new JsonApiClient(ClientAccessor.GetClient(Owner));
                return client.FetchAll(ProjectId);
            }
        }

        private sealed partial class NamePair
        {
            /// <summary>
            /// Holds two related strings with no rule linking them.
            /// </summary>
            public string First;
            public string Second;
        }

        private sealed class DisposeContext
        {
            public Action OnDispose;

            internal object Dispose()
            {
                // A null OnDispose throws NullReferenceException here; the null return carries no
                // data.
                OnDispose();
                return null;
            }
        }

        /// <summary>
        /// Sends dataBytes as the body of an HTTP PUT to signedUrl and returns the
        /// HttpResponseMessage typed as object, so callers must cast it to read the status.
        /// </summary>
        private static async Task<object> PutSignedUrl(byte[] dataBytes, string signedUrl)
        {
            var client = new HttpClient();
            // The content is disposed only after the awaited PUT completes, so the body lives for
            // the whole request.
            using (var content = new ByteArrayContent(dataBytes))
            {
                // A non-success status raises no exception; it is visible only on the returned
                // response.
                var response = await client.PutAsync(signedUrl, content);
                return response;
            }
        }
    }
}

/*
 * Fetches an item's connection details and child references from the remote API and turns the
 * replies into DocumentFolder, FolderItem5 and DocumentFile values. Two flags steer the work:
 * legacyMode picks which URL builder and request model is used, while IsEnabled picks which JSON
 * shape a reply is read as. Every request here goes through context.ApiClient.SendRequest. The two
 * POST helpers log a failure and rethrow it wrapped, while the two bool checks log it and return
 * false. In legacy mode, GetConnectionSummaries may call the API several times and gathers the
 * pages into one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using alleBex.Trimble.Dto;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace App
{
    internal sealed partial class ChunkedUploader : TransferHandlerBase
    {
        #region Model Retrieval

        /// <summary>
        /// Handles getting the connections based upon the response from the base api.
        /// </summary>
        /// <param name="connectionResponse"></param>
        /// <returns></returns>
        private DocumentFolder ParseConnection(object connectionResponse)
        {
            // connections starts as the holder's value and keeps it when the response is neither a
            // qualifying array nor a JObject, so the null check below depends on what that holder
            // yields.
            JObject connections = JObjectHolder.JObject;
            JArray connectionArray = connectionResponse as JArray;
            // For an array reply, one element is picked by a table index; an element that is not a
            // JObject becomes null through the "as" cast and leads to the null return.
            if (connectionArray != null && connectionArray.Count > ConstantTable.Get(75868))
            {
                connections = connectionArray[ConstantTable.Get(75872)] as JObject;
            }
            else
            {
                var tempConnection = connectionResponse as JObject;
                if (tempConnection != null)
                {
                    connections = tempConnection;
                }
            }

            if (connections == null)
            {
                return null;
            }

            // When IsEnabled is set, the object is mapped as FolderRecord2 with no connection-type
            // check; otherwise it is read as FolderItem3 and filtered by type.
            if (IsEnabled)
            {
                var dataConnection = connections.ToObject<FolderRecord2>();
                return ToRecord(dataConnection);
            }

            var connection = connections.ToObject<FolderItem3>();
            // Any type other than ProjectHub gives null, which callers cannot tell apart from an
            // unusable response.
            if (connection.Type != ConnectionType.ProjectHub)
            {
                return null;
            }

            return ToRecord(connection);
        }

        /// <summary>
        /// Sends the item id and token as a json body to the connection endpoint.
        /// </summary>
        /// <returns></returns>
        private FileEntry2 PostConnectionRequest(string itemId, string token)
        {
            try
            {
                // The URL comes straight from the string table, unlike PostWithToken, which builds
                // it from project and folder ids.
                string acquireFilesUrl = StringTable.Get(301249);
                // The JSON body holds the token and item id in that constructor order, encoded as
                // UTF-8 with a content type taken from the string table.
                StringContent requestBody = new StringContent(JsonConvert.SerializeObject(new FolderRef3<string, string>(token, itemId)), Encoding.UTF8, StringTable.Get(113697));
                return context.ApiClient.SendRequest<FileEntry2>(StringTable.Get(133338), acquireFilesUrl, null, requestBody, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception e)
            {
                Log.Error(StringTable.Get(301563) + StringTable.Get(15716) + e.Message, e);
                // The original exception is kept as the inner exception, and the token is appended
                // to the new message, so callers see both.
                throw new Exception(StringTable.Get(301610) + token, e);
            }
        }

        /// <summary>
        /// Replicates the request above, but builds the url from the project and folder ids
        /// </summary>
        /// <returns></returns>
        private FolderRecord3 PostWithToken(string projectId, string folderId, string itemId, string token)
        {
            try
            {
                string fileAttachmentDetailsUrl = Endpoints.PortfolioEndpoints.FolderEndpoints.CreateFolderUrl(projectId, folderId);
                // Same body layout and content type as PostConnectionRequest; only the URL and the
                // reply type differ.
                StringContent requestBody = new StringContent(JsonConvert.SerializeObject(new FolderInfo5<string, string>(token, itemId)), Encoding.UTF8, StringTable.Get(113697));
                return context.ApiClient.SendRequest<FolderRecord3>(StringTable.Get(133338), fileAttachmentDetailsUrl, null, requestBody, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception e)
            {
                Log.Error(StringTable.Get(301563) + StringTable.Get(15716) + e.Message, e);
                throw new Exception(StringTable.Get(301610) + token, e);
            }
        }

        /// <summary>
        /// Gets the connection details of an item, using the endpoint that fits the current mode.
        /// </summary>
        /// <returns></returns>
        public FolderItem5 GetConnectionInfo(string projectId, string folderId, string itemId, string token)
        {
            // Token is checked before itemId; projectId and folderId are not validated here and
            // only matter in legacy mode.
            if (String.IsNullOrWhiteSpace(token))
            {
                throw new ArgumentException(StringTable.Get(6642));
            }

            if (String.IsNullOrWhiteSpace(itemId))
            {
                throw new ArgumentException(StringTable.Get(277802));
            }

            // Outside legacy mode, projectId and folderId are ignored because the request URL is
            // fixed.
            if (!this.legacyMode)
            {
                return MapResponseToInfo(this.PostConnectionRequest(itemId, token));
            }

            return MapRecordToInfo(this.PostWithToken(projectId, folderId, itemId, token));
        }

        /// <summary>
        /// Copies only Id, Name and Status, so any other reply fields are dropped;
        /// MapResponseToInfo does the same for the other reply type.
        /// </summary>
        private static FolderItem5 MapRecordToInfo(FolderRecord3 record)
        {
            var json = new FolderItem5();
            json.Id = record.Id;
            json.Name = record.Name;
            json.Status = record.Status;
            return json;
        }
        
        private static FolderItem5 MapResponseToInfo(FileEntry2 response)
        {
            var json = new FolderItem5();
            json.Id = response.Id;
            json.Name = response.Name;
            json.Status = response.Status;
            return json;
        }

        /// <summary>
        /// Checks whether the given item has child references
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="folderId"></param>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public bool SendRequest(string projectId, string folderId, string itemId)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(itemId))
                {
                    // This throw sits inside the try, so an empty itemId is logged and reported as
                    // false instead of reaching the caller.
                    throw new ArgumentException(StringTable.Get(294910), StringTable.Get(130032));
                }

                var childRefsUrl = BuildResourceUrl(projectId, folderId, itemId);
                var refs = context.ApiClient.SendRequest<string>(StringTable.Get(221490), childRefsUrl, null, null, null, HttpResponseMessageActionHolder.Value);
                // The reply is kept as a raw string and never parsed; the result depends only on
                // whether its length exceeds the table threshold. A null reply throws here and is
                // caught, giving false.
                return refs.Length > ConstantTable.Get(75876);
            }
            catch (Exception e)
            {
                Log.Error(StringTable.Get(294979) + itemId + StringTable.Get(18526) + e.Message, e);
                return false;
            }
        }

        /// <summary>
        /// Gets the child entries of an item. In legacy mode they are read page by page until a page comes back short.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DocumentFile> GetConnectionSummaries(DocumentFolder folder, string projectId, string folderId, string itemId)
        {
            if (!this.legacyMode)
            {
                // Outside legacy mode, a single request with fixed paging arguments is made and
                // nothing further is fetched.
                var childRelationshipUrl = BuildPagedUrl(projectId, folderId, itemId, ConstantTable.Get(75884), ConstantTable.Get(75888));
                var refs = context.ApiClient.SendRequest<List<object>>(StringTable.Get(218757), childRelationshipUrl, null, null, null, HttpResponseMessageActionHolder.Value);
                return ConvertToSummaries(refs);
            }

            var results = new List<DocumentFile>();
            // If the initial table flag is zero, the loop never runs and an empty list is
            // returned.
            var pageIndex = ConstantTable.Get(75892);
            var hasMore = ConstantTable.Get(75896) != 0;
            while (hasMore)
            {
                var childRelationshipUrl = BuildPagedUrl(projectId, folderId, itemId, pageIndex, ConstantTable.Get(75900));
                var refs = context.ApiClient.SendRequest<List<object>>(StringTable.Get(218757), childRelationshipUrl, null, null, null, HttpResponseMessageActionHolder.Value);

                // ToList forces the lazy conversion once, so Count below is cheap and conversion
                // errors surface inside this loop.
                var result = System.Linq.Enumerable.ToList(ConvertToSummaries(refs)); //Always returns an IEnumerable, handle the empty array where applicable
                results.AddRange(result);

                // Paging continues only when a page's count equals the table value exactly; any
                // other count, including zero, ends the loop.
                hasMore = result.Count == ConstantTable.Get(75904);

                // The page index advances by a fixed table step after each request, whether or not
                // another page follows.
                pageIndex += ConstantTable.Get(75908);
            }
            return results;
        }

        private IEnumerable<DocumentFile> ConvertToSummaries(IEnumerable<object> items)
        {
            if (IsEnabled)
            {
                // Non-JObject items are silently dropped by OfType. The converter delegate is
                // cached in a static field on first use. This branch stays lazy, so conversion
                // runs, and can throw, only when the caller enumerates.
                return items.OfType<JObject>().Select(ChunkedUploader.Converters.SummaryConverter ?? (ChunkedUploader.Converters.SummaryConverter = new Func<JObject, FileMetadata3>(ChunkedUploader.Converters.Instance.ToSummary))).AsEnumerable().Select(this.ConvertToSummary);
            }

            // This branch keeps only items that pass IsWarningItem and materializes them at once
            // with ToList.
            return items.OfType<JObject>().Select(ChunkedUploader.Converters.ItemFactory ?? (ChunkedUploader.Converters.ItemFactory = new Func<JObject, FolderItem3>(ChunkedUploader.Converters.Instance.ToRecord))).Where(ChunkedUploader.Converters.IsFailurePredicate ?? (ChunkedUploader.Converters.IsFailurePredicate = new Func<FolderItem3, bool>(ChunkedUploader.Converters.Instance.IsWarningItem))).AsEnumerable().Select(this.ConvertToSummary).ToList();
        }

        private DocumentFile ConvertToSummary(object item)
        {
            // Dispatches on runtime type: FileMetadata3 comes from the IsEnabled branch and
            // FolderItem3 from the other. Both produce a ProjectHub entry.
            var idw = item as FileMetadata3;
            if (idw != null)
            {
                return new DocumentFile
                {
                    Id = idw.FileID.ToString(),
                    Path = idw.Path,
                    Version = idw.VersionNumber.ToString(),
                    LmvUrn = idw.LmvUrn,
                    UfId = idw.UfId,
                    ConnectionType = ConnectionType.ProjectHub,
                };
            }

            var file = item as FolderItem3;
            if (file != null)
            {
                return new DocumentFile
                {
                    Id = file.Id,
                    Path = file.Path == null ? null : string.Join("/", file.Path.Select(segment => segment.Name)),
                    Version = file.VersionId,
                    UfId = file.UfId,
                    VersionNumber = file.VersionNumber,
                    DocRootFileUfId = file.DocRootFileUfId,
                    ConnectionType = ConnectionType.ProjectHub,
                };
            }

            // Reached only for an object of neither expected type. Since the IsEnabled branch is
            // lazy, this may surface at the caller's enumeration.
            throw new Exception(StringTable.Get(301661));
        }

        /// <summary>
        /// Silently just returns a false on if the response from the api equals 0, 
        /// so a false for 404 or successful call with 0 for return result, a true for 
        /// success with 1 return result
        /// </summary>
        /// <returns></returns>
        public bool SendConfigUpdate(string itemId)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(itemId))
                {
                    throw new ArgumentException(StringTable.Get(294788), StringTable.Get(130872));
                }

                // Both ids default to DefaultPath.Value. Only in legacy mode are they replaced
                // from the current portfolio and project, and each falls back separately when its
                // source is null.
                var ufId = DefaultPath.Value;
                var fpId = DefaultPath.Value;
                if (this.legacyMode)
                {
                    var model = context.CurrentPortfolio;
                    ufId = model == null ? DefaultPath.Value : model.ResolvedId;
                    ConnectionSummary currentProject = context.CurrentProject;
                    fpId = currentProject == null ? DefaultPath.Value : currentProject.Id;
                }

                var childRefsUrl = this.BuildFolderUrl(ufId, fpId, itemId);
                var refs = context.ApiClient.SendRequest<string>(StringTable.Get(221490), childRefsUrl, null, null, null, HttpResponseMessageActionHolder.Value);
                // Same length-only test as SendRequest but with its own table threshold. Any
                // failure, including the empty-itemId check above, is caught and gives false.
                return refs.Length > ConstantTable.Get(75920);
            }
            catch (Exception e)
            {
                Log.Error(StringTable.Get(294853) + itemId + StringTable.Get(18526) + e.Message, e);
                return false;
            }
        }

        #endregion
    }
}

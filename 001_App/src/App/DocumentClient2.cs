/*
 * Wraps a set of remote HTTP endpoints for documents, pages, comments, tags, labels, members,
 * budget entries and folders, and reaches each one through the shared serializer and logger it
 * inherits from ApiClientBase4. Every public call first builds an HttpClient through CreateClient,
 * then builds a query dictionary, a JSON body or a multipart form, and sends it with
 * serializer.SendRequest. Most public calls log the serialized exception and rethrow it unchanged.
 * UploadFile chains three private steps in a fixed order: it requests an upload target, posts the
 * file bytes to that target, and then attaches the returned id through UploadPageBatch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// Each public call builds its own HttpClient and keeps no per-call state in fields, so one
    /// call's result does not depend on an earlier call.
    /// </summary>
    public sealed class DocumentClient2 : ApiClientBase4
    {
        /// <summary>
        /// The storage context goes to ApiClientBase4, which is where Log, Transport, Endpoints,
        /// serializer and isValidated come from.
        /// </summary>
        public DocumentClient2(ApiClient2 storageContext)
            : base(storageContext)
        {
        }

        /// <summary>
        /// optionKey picks the FeatureFlags entry that sets the boolean argument of the gateway: a
        /// flag value of 0 gives false and any other value gives true. Each public call passes its
        /// own key.
        /// </summary>
        private HttpClient CreateClient(int optionKey)
        {
            // The timeout starts as null and is passed by reference to
            // TimeSpanResetter.ResetTimeout, which may assign it before the gateway receives it.
            TimeSpan? timeout = null;
            TimeSpanResetter.ResetTimeout(ref timeout);
            return ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(optionKey) != 0, timeout);
        }

        public IEnumerable<Contract> ListDocuments(long projectId)
        {
            // The catch block logs the exception serialized with JsonConvert and then uses a bare
            // throw, so the caller gets the original exception and stack trace. The same pattern
            // repeats in the other public methods.
            try
            {
                HttpClient client = CreateClient(64084);
                // The project id goes in the query string as text, and the endpoint URL is used
                // without formatting.
                var query = new Dictionary<string, string>
                {
                    { StringTable2.Get(226478), projectId.ToString() }
                };
                // The deserialized array is returned as it comes back, with no substitution when
                // it is null.
                return serializer.SendRequest<Contract[]>(client, StringTable2.Get(218757), ApiConstants.DocumentEndpoints.DocumentUrl, query, null, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(234109), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        public IEnumerable<PayAppLineItem> ListPages(long projectId, long documentId)
        {
            try
            {
                HttpClient client = CreateClient(64088);
                // The document id is formatted into the path, while the project id travels in the
                // query.
                string url = string.Format(ApiConstants.DocumentEndpoints.DocumentVersionsUrl, documentId);
                var query = new Dictionary<string, string>
                {
                    { StringTable2.Get(226478), projectId.ToString() }
                };
                // When the response deserializes to null, an empty list is returned instead, so
                // callers can enumerate the result without a null check.
                return serializer.SendRequest<List<PayAppLineItem>>(client, StringTable2.Get(218757), url, query, null, null, HttpResponseMessageActionHolder.Value)
                    ?? new List<PayAppLineItem>();
            }
            catch (Exception ex)
            {
                Log.Error(string.Format(StringTable2.Get(227142), StringTable2.Get(234144), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        public Contract CreateDocument(long projectId, Subcontract subcontract)
        {
            try
            {
                HttpClient client = CreateClient(64092);
                // All 18 subcontract properties are always sent, including those that are null.
                // Newtonsoft's default settings write those as JSON nulls rather than leaving them
                // out, which is unlike the filtered bodies in the update methods below.
                var body = new Dictionary<string, object>
                {
                    { StringTable2.Get(234195), subcontract.Vendor },
                    { StringTable2.Get(6508), subcontract.Number },
                    { StringTable2.Get(6474), subcontract.Title },
                    { StringTable2.Get(6485), subcontract.Status },
                    { StringTable2.Get(234208), subcontract.ContractDate },
                    { StringTable2.Get(234237), subcontract.StartDate },
                    { StringTable2.Get(234328), subcontract.EstimatedCompletionDate },
                    { StringTable2.Get(234355), subcontract.ActualCompletionDate },
                    { StringTable2.Get(234378), subcontract.SignedDate },
                    { StringTable2.Get(234433), subcontract.IsPrivate },
                    { StringTable2.Get(234478), subcontract.IsExecuted },
                    { StringTable2.Get(234521), subcontract.RetainagePercent },
                    { StringTable2.Get(234580), subcontract.PaymentTerms },
                    { StringTable2.Get(234625), subcontract.Inclusions },
                    { StringTable2.Get(234694), subcontract.Description },
                    { StringTable2.Get(234733), subcontract.Exclusions },
                    { StringTable2.Get(234762), subcontract.BillingNotes },
                    { StringTable2.Get(234807), subcontract.AccountingMethod }
                };
                var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, StringTable2.Get(113697));
                // The URL combines the context's Endpoints.id with the project id. That order must
                // match the placeholders in DocumentListUrl.
                string url = string.Format(ApiConstants.DocumentEndpoints.DocumentListUrl, Endpoints.id, projectId);
                // The query holds one fixed key and value pair, and no input changes it.
                var query = new Dictionary<string, string>
                {
                    { StringTable2.Get(234842), StringTable2.Get(234851) }
                };
                ApiResponse response = serializer.SendRequest<ApiResponse>(client, StringTable2.Get(133338), url, query, content, null, HttpResponseMessageActionHolder.Value);
                // A null ApiResponse returns StaticHolderThirteen.Value. Otherwise the Contract
                // from its Data property is returned.
                return response == null ? StaticHolderThirteen.Value : response.Data;
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(234868) + JsonConvert.SerializeObject(ex));
                throw;
            }
        }

        /// <summary>
        /// Only the fields that have a value are sent. For example, a report with Title "A" and
        /// every other string empty produces a body with a single key, and a report with nothing
        /// set produces "{}". AttachUpload depends on this to send nothing but the upload ids.
        /// </summary>
        public Contract UploadPageBatch(long projectId, long documentId, SyncReport report)
        {
            try
            {
                HttpClient client = CreateClient(64096);
                var body = new Dictionary<string, object>();
                if (!string.IsNullOrEmpty(report.Title))
                {
                    body.Add(StringTable2.Get(6474), report.Title);
                }
                if (!string.IsNullOrEmpty(report.Number))
                {
                    body.Add(StringTable2.Get(6508), report.Number);
                }
                if (!string.IsNullOrEmpty(report.Status))
                {
                    body.Add(StringTable2.Get(6485), report.Status);
                }
                if (!string.IsNullOrEmpty(report.Description))
                {
                    body.Add(StringTable2.Get(234694), report.Description);
                }
                if (!string.IsNullOrEmpty(report.Exclusions))
                {
                    body.Add(StringTable2.Get(234733), report.Exclusions);
                }
                if (!string.IsNullOrEmpty(report.Inclusions))
                {
                    body.Add(StringTable2.Get(234625), report.Inclusions);
                }
                if (!string.IsNullOrEmpty(report.PaymentTerms))
                {
                    body.Add(StringTable2.Get(234580), report.PaymentTerms);
                }
                // Upload ids are added only for a non-null, non-empty collection. An empty list is
                // left out rather than sent as [].
                if (report.UploadIds != null && report.UploadIds.Any())
                {
                    body.Add(StringTable2.Get(234985), report.UploadIds);
                }
                var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, StringTable2.Get(113697));
                // The project id and the document id both go in the path after Endpoints.id, and
                // no query string is sent.
                string url = string.Format(ApiConstants.DocumentEndpoints.DocumentCountUrl, Endpoints.id, projectId, documentId);
                return serializer.SendRequest<Contract>(client, StringTable2.Get(227406), url, null, content, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(235006) + JsonConvert.SerializeObject(ex));
                throw;
            }
        }

        public PayAppLineItem FindPage(long projectId, long documentId, SubcontractLineItem lineItem)
        {
            try
            {
                HttpClient client = CreateClient(64100);
                // The local function AddIfNotEmpty captures this dictionary and adds a key only
                // for a non-null, non-empty string. Amount and Quantity are passed as strings, so
                // they are serialized as JSON strings rather than numbers.
                var values = new Dictionary<string, object>();

                void AddIfNotEmpty(string key, string value)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        values.Add(key, value);
                    }
                }

                AddIfNotEmpty(StringTable2.Get(235123), lineItem.CostCodeId);
                AddIfNotEmpty(StringTable2.Get(235136), lineItem.LineItemTypeId);
                AddIfNotEmpty(StringTable2.Get(6485), lineItem.Status);
                AddIfNotEmpty(StringTable2.Get(235159), lineItem.Amount);
                AddIfNotEmpty(StringTable2.Get(235176), lineItem.Quantity);
                AddIfNotEmpty(StringTable2.Get(235195), lineItem.Unit);
                var content = new StringContent(JsonConvert.SerializeObject(values), Encoding.UTF8, StringTable2.Get(113697));
                string url = string.Format(ApiConstants.DocumentEndpoints.DocumentDownloadUrl, Endpoints.id, projectId, documentId);
                return serializer.SendRequest<PayAppLineItem>(client, StringTable2.Get(133338), url, null, content, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(235202) + JsonConvert.SerializeObject(ex));
                throw;
            }
        }

        public PayAppLineItem FindPageRevision(long projectId, long documentId, long revisionId, PageFilter filter)
        {
            try
            {
                HttpClient client = CreateClient(64104);
                var body = new Dictionary<string, object>();
                // Only the three filter fields with a value are included. A filter with all three
                // empty produces an empty JSON object.
                if (!string.IsNullOrEmpty(filter.CostCodeId))
                {
                    body.Add(StringTable2.Get(235123), filter.CostCodeId);
                }
                if (!string.IsNullOrEmpty(filter.Status))
                {
                    body.Add(StringTable2.Get(6485), filter.Status);
                }
                if (!string.IsNullOrEmpty(filter.LineItemTypeId))
                {
                    body.Add(StringTable2.Get(235136), filter.LineItemTypeId);
                }
                var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, StringTable2.Get(113697));
                // The URL takes four values in order: Endpoints.id, the project, the document and
                // the revision.
                string url = string.Format(ApiConstants.DocumentEndpoints.DocumentUploadUrl, Endpoints.id, projectId, documentId, revisionId);
                return serializer.SendRequest<PayAppLineItem>(client, StringTable2.Get(227406), url, null, content, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(235336) + JsonConvert.SerializeObject(ex));
                throw;
            }
        }

        /// <summary>
        /// The target from RequestUpload supplies both the storage URL and the Uuid that is
        /// attached afterwards, so the three steps cannot be reordered. An exception in any step
        /// stops the chain, so a failed storage post never reaches AttachUpload. This method has no
        /// try/catch, so failures here are not logged by this class.
        /// </summary>
        public void UploadFile(long projectId, long documentId, string filePath, string fileName = null)
        {
            // When no explicit name is given, the file name is taken from the path. The name is
            // used for the upload request, while UploadToStorage always uses the name from the
            // path.
            string name = fileName ?? Path.GetFileName(filePath);
            UploadTarget target = RequestUpload(projectId, name, filePath);
            UploadToStorage(target, filePath);
            AttachUpload(projectId, documentId, target.Uuid);
        }

        private UploadTarget RequestUpload(long projectId, string fileName, string filePath)
        {
            // projectId is the only value formatted into SubmittalEndpoints.SubmittalHistoryUrl.
            string url = string.Format(ApiConstants.SubmittalEndpoints.SubmittalHistoryUrl, projectId);
            HttpClient client = CreateClient(64128);
            // Path.GetExtension returns the extension including its dot, or an empty string when
            // there is none. An empty extension reaches the default branch of GetContentType.
            string contentType = GetContentType(Path.GetExtension(fileName).ToLowerInvariant());
            // The request is a multipart form with three text parts: the file name, the detected
            // content type and one fixed value.
            var form = new MultipartFormDataContent();
            form.Add(new StringContent(fileName), StringTable2.Get(231852));
            form.Add(new StringContent(contentType), StringTable2.Get(231887));
            form.Add(new StringContent(StringTable2.Get(186802)), StringTable2.Get(231930));
            return serializer.SendRequest<UploadTarget>(client, StringTable2.Get(133338), url, null, form, null, HttpResponseMessageActionHolder.Value);
        }

        /// <summary>
        /// The extension is lowercased again here, so callers other than RequestUpload may pass any
        /// case. Two of the branches each accept two extensions, and anything unmatched falls
        /// through to one default content type.
        /// </summary>
        private static string GetContentType(string extension)
        {
            string ext = extension.ToLowerInvariant();
            if (ext == StringTable2.Get(67884) || ext == StringTable2.Get(67893))
            {
                return StringTable2.Get(235470);
            }
            if (ext == StringTable2.Get(57932))
            {
                return StringTable2.Get(235614);
            }
            if (ext == StringTable2.Get(67864) || ext == StringTable2.Get(67873))
            {
                return StringTable2.Get(235645);
            }
            return StringTable2.Get(9382);
        }

        /// <summary>
        /// The whole file is read into memory before the form is built, so memory use grows with
        /// the file size.
        /// </summary>
        private void UploadToStorage(UploadTarget target, string filePath)
        {
            byte[] bytes = File.ReadAllBytes(filePath);
            string name = Path.GetFileName(filePath);
            using (var form = new MultipartFormDataContent())
            {
                // The signed fields from the upload target are copied into the form under fixed
                // part names. Any field that is null makes the StringContent constructor throw
                // before the post is sent.
                form.Add(new StringContent(target.fields.Key), StringTable2.Get(146520));
                form.Add(new StringContent(target.fields.Content_Type), StringTable2.Get(221739));
                form.Add(new StringContent(target.fields.Content_Disposition), StringTable2.Get(139133));
                form.Add(new StringContent(target.fields.policy), StringTable2.Get(232100));
                form.Add(new StringContent(target.fields.x_amz_credential), StringTable2.Get(232113));
                form.Add(new StringContent(target.fields.x_amz_algorithm), StringTable2.Get(232146));
                form.Add(new StringContent(target.fields.x_amz_date), StringTable2.Get(232177));
                form.Add(new StringContent(target.fields.x_amz_signature), StringTable2.Get(232198));
                // The file part takes the content type the target returned rather than the one
                // computed in RequestUpload, and it is added after all the signed fields.
                var fileContent = new ByteArrayContent(bytes);
                fileContent.Headers.ContentType = new MediaTypeHeaderValue(target.fields.Content_Type);
                form.Add(fileContent, StringTable2.Get(157962), name);

                // A plain HttpClient is used here instead of one from CreateClient, so the log,
                // transport and flag settings passed to the gateway do not apply to this post.
                using (var client = new HttpClient())
                {
                    // The post blocks on the async call with GetAwaiter().GetResult(), which
                    // rethrows the original exception rather than wrapping it in an
                    // AggregateException.
                    HttpResponseMessage response = client.PostAsync(target.Url, form).GetAwaiter().GetResult();
                    // On a non-success status, the response body is read and both the status code
                    // and the body go into the message of the thrown exception.
                    if (!response.IsSuccessStatusCode)
                    {
                        string responseBody = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        throw new Exception(string.Format(StringTable2.Get(232229), response.StatusCode, responseBody));
                    }
                }
            }
        }

        /// <summary>
        /// A report that contains only the upload id makes UploadPageBatch send a body with just
        /// that one key, because the report's empty string fields are skipped.
        /// </summary>
        private void AttachUpload(long projectId, long documentId, string uploadId)
        {
            var report = new SyncReport
            {
                UploadIds = new List<string> { uploadId }
            };
            UploadPageBatch(projectId, documentId, report);
        }

        public IEnumerable<CodeEntry> ListComments(long projectId)
        {
            try
            {
                HttpClient client = CreateClient(64132);
                var query = new Dictionary<string, string>
                {
                    { StringTable2.Get(226478), projectId.ToString() }
                };
                // A null response becomes an empty list, as in the other list calls.
                return serializer.SendRequest<List<CodeEntry>>(client, StringTable2.Get(218757), ApiConstants.AssetEndpoints.AssetUrl, query, null, null, HttpResponseMessageActionHolder.Value)
                    ?? new List<CodeEntry>();
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(235777) + JsonConvert.SerializeObject(ex));
                throw;
            }
        }

        public CodeEntry AddComment(long projectId, string name, string body, long? parentId = null)
        {
            try
            {
                HttpClient client = CreateClient(64136);
                // Name and body are always sent. The parent id is added only when it has a value,
                // so the key is absent for a top-level entry rather than being sent as null.
                var values = new Dictionary<string, object>
                {
                    { StringTable2.Get(134899), name },
                    { StringTable2.Get(6642), body }
                };
                if (parentId.HasValue)
                {
                    values.Add(StringTable2.Get(235880), parentId.Value);
                }
                // The project id is placed in the JSON body as a number, not as query text, and
                // the field values are nested one level down under their own key.
                var payload = new Dictionary<string, object>
                {
                    { StringTable2.Get(226478), projectId },
                    { StringTable2.Get(11537), values }
                };
                var content = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, StringTable2.Get(113697));
                return serializer.SendRequest<CodeEntry>(client, StringTable2.Get(133338), ApiConstants.AssetEndpoints.AssetListUrl, null, content, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(235899) + JsonConvert.SerializeObject(ex));
                throw;
            }
        }

        public IEnumerable<AlbumInfo> ListTags(long projectId)
        {
            try
            {
                HttpClient client = CreateClient(64140);
                var query = new Dictionary<string, string>
                {
                    { StringTable2.Get(226478), projectId.ToString() }
                };
                // The project id is sent as a query parameter, and a null result becomes an empty
                // list.
                return serializer.SendRequest<List<AlbumInfo>>(client, StringTable2.Get(218757), ApiConstants.UserEndpoints.UserUrl, query, null, null, HttpResponseMessageActionHolder.Value)
                    ?? new List<AlbumInfo>();
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(236006) + JsonConvert.SerializeObject(ex));
                throw;
            }
        }

        public void PostEvent(long projectId, long groupId, string message)
        {
            try
            {
                HttpClient client = CreateClient(64144);
                // The project id and the group id fill the placeholders of GroupCountUrl in that
                // order.
                string url = string.Format(ApiConstants.GroupEndpoints.GroupCountUrl, projectId, groupId);
                // The message is wrapped in JsonWrapper<string> before serialization, so the body
                // is an object rather than a bare JSON string.
                var content = new StringContent(JsonConvert.SerializeObject(new JsonWrapper<string>(message)), Encoding.UTF8, StringTable2.Get(113697));
                // The response is deserialized as object and discarded. The call succeeds or
                // throws.
                serializer.SendRequest<object>(client, StringTable2.Get(227406), url, null, content, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(236117) + JsonConvert.SerializeObject(ex));
                throw;
            }
        }

        public IEnumerable<ProjectSummary> ListLabels(long projectId)
        {
            try
            {
                HttpClient client = CreateClient(64148);
                var query = new Dictionary<string, string>
                {
                    { StringTable2.Get(226478), projectId.ToString() }
                };
                return serializer.SendRequest<List<ProjectSummary>>(client, StringTable2.Get(218757), ApiConstants.IssueEndpoints.IssueUrl, query, null, null, HttpResponseMessageActionHolder.Value)
                    ?? new List<ProjectSummary>();
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(236244) + JsonConvert.SerializeObject(ex));
                throw;
            }
        }

        public IEnumerable<BudgetLineItem> ListMembers(long projectId, long groupId)
        {
            try
            {
                HttpClient client = CreateClient(64152);
                // The group id goes in the path and the project id in the query.
                string url = string.Format(ApiConstants.IssueEndpoints.IssueListUrl, groupId);
                var query = new Dictionary<string, string>
                {
                    { StringTable2.Get(226478), projectId.ToString() }
                };
                return serializer.SendRequest<List<BudgetLineItem>>(client, StringTable2.Get(218757), url, query, null, null, HttpResponseMessageActionHolder.Value)
                    ?? new List<BudgetLineItem>();
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(236351) + JsonConvert.SerializeObject(ex));
                throw;
            }
        }

        public BudgetDetail UpdateDocumentShare(long projectId, BudgetLineInput input)
        {
            try
            {
                HttpClient client = CreateClient(64156);
                // The project id sits at the top level of the payload, and the three budget fields
                // are nested under a single key.
                var payload = new Dictionary<string, object>
                {
                    { StringTable2.Get(226478), projectId },
                    {
                        StringTable2.Get(236468), new Dictionary<string, object>
                        {
                            { StringTable2.Get(235136), input.WbsCodeId },
                            { StringTable2.Get(236501), input.OriginalBudgetAmount },
                            { StringTable2.Get(236546), input.CalculationStrategy ?? StringTable2.Get(11370) }
                        }
                    }
                };
                var content = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, StringTable2.Get(113697));
                return serializer.SendRequest<BudgetDetail>(client, StringTable2.Get(133338), ApiConstants.IssueEndpoints.IssueDownloadUrl, null, content, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(236587) + JsonConvert.SerializeObject(ex));
                throw;
            }
        }

        public BudgetDetail UpdateDocumentRevision(long projectId, long revisionId, BudgetAmountUpdate update)
        {
            try
            {
                HttpClient client = CreateClient(64160);
                // Only the original budget amount is sent. The revision id is placed in the URL
                // rather than in the body.
                var payload = new Dictionary<string, object>
                {
                    { StringTable2.Get(226478), projectId },
                    {
                        StringTable2.Get(236468), new Dictionary<string, object>
                        {
                            { StringTable2.Get(236501), update.OriginalBudgetAmount }
                        }
                    }
                };
                var content = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, StringTable2.Get(113697));
                string url = string.Format(ApiConstants.IssueEndpoints.IssueUploadUrl, revisionId);
                return serializer.SendRequest<BudgetDetail>(client, StringTable2.Get(227406), url, null, content, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(236706) + JsonConvert.SerializeObject(ex));
                throw;
            }
        }

        public IEnumerable<IssueCustomField> ListFolders(long projectId)
        {
            try
            {
                HttpClient client = CreateClient(64164);
                // The project id is formatted into the path, and no query dictionary is sent.
                string url = string.Format(ApiConstants.GroupEndpoints.GroupUrl, projectId);
                return serializer.SendRequest<List<IssueCustomField>>(client, StringTable2.Get(218757), url, null, null, null, HttpResponseMessageActionHolder.Value)
                    ?? new List<IssueCustomField>();
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(236825) + JsonConvert.SerializeObject(ex));
                throw;
            }
        }

        public IssueCustomField GetFolder(long projectId, SegmentGroup group)
        {
            try
            {
                HttpClient client = CreateClient(64168);
                string url = string.Format(ApiConstants.GroupEndpoints.GroupListUrl, projectId);
                // The whole SegmentGroup object is serialized as the body using Newtonsoft's
                // default settings, so every public property it has, including nulls, is sent.
                var content = new StringContent(JsonConvert.SerializeObject(group), Encoding.UTF8, StringTable2.Get(113697));
                return serializer.SendRequest<IssueCustomField>(client, StringTable2.Get(133338), url, null, content, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                Log.Error(StringTable2.Get(236926) + JsonConvert.SerializeObject(ex));
                throw;
            }
        }
    }
}

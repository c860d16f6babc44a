/*
 * Sends submittal data to a remote API and returns the server's reply as typed objects. Each
 * public method builds a request URI from an ApiConstants template or a StringTable2 entry,
 * obtains an HttpClient from ApiGateway, builds a JSON or multipart body, and hands everything to
 * serializer.SendRequest. FetchItem and FetchItemPair send the same body built from a
 * SubmittalLog. UploadFile and FetchItemPair use the same URI template and method string.
 * SaveEntry routes through the private PostEntry helper. Every catch logs the serialized exception
 * and rethrows with a bare throw, so callers still see the original exception and stack trace.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using WelvaVia.Json;

namespace App
{
    public sealed partial class ApiClient5 : ApiClientBase4
    {
        /// <summary>
        /// Sends the log's fields as camel-cased JSON to a URI keyed only by projectId and returns
        /// the server's Submittal.
        /// </summary>
        public Submittal FetchItem(SubmittalLog log, long projectId)
        {
            try
            {
                string requestUri = String.Format(ApiConstants.FilterEndpoints.FilterRootListUrl, projectId);

                // Each call gets its client from ApiGateway, passing the shared Transport,
                // endpoint id and isValidated state, plus a feature flag that differs per method.
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(65368) != 0, null);

                JsonSerializerSettings settings = new JsonSerializerSettings();
                // The camel-case resolver changes the wire names, so ResponsibleContactId is sent
                // as "responsibleContactId"; with Ignore set, null members such as a missing
                // Description are left out instead of sent as null.
                settings.ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() };
                settings.NullValueHandling = NullValueHandling.Ignore;

                // All four dates are formatted as text with this one format string, so they always
                // reach the server as strings in the same shape.
                string dateFormat = StringTable2.Get(15532);
                var body = new
                {
                    log.Title,
                    DueDate = log.DueDate.ToString(dateFormat),
                    log.StatusId,
                    log.Description,
                    SentDate = log.SentDate.ToString(dateFormat),
                    ReceivedDate = log.ReceivedDate.ToString(dateFormat),
                    ReturnedDate = log.ReturnedDate.ToString(dateFormat),
                    log.ResponsibleContactId,
                    log.Number,
                    log.Revision,
                    log.SpecSection,
                    log.TypeId
                };

                string postBody = JsonConvert.SerializeObject(body, settings);
                StringContent content = new StringContent(postBody, Encoding.UTF8, StringTable2.Get(113697));

                // The method name comes from the string table; FetchItemPair and UploadFile use a
                // different entry with the same call shape.
                return serializer.SendRequest<Submittal>(client, StringTable2.Get(133338), requestUri, null, content, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                // The exception is serialized to JSON for the log, and then throw rethrows it
                // unchanged.
                Log.Error(String.Format(StringTable2.Get(227142), StringTable2.Get(245766), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Builds the same body as FetchItem but targets a URI that includes both projectId and
        /// submittalId, and sends it with the method entry that UploadFile also uses.
        /// </summary>
        public Submittal FetchItemPair(SubmittalLog log, long submittalId, long projectId)
        {
            try
            {
                string requestUri = String.Format(ApiConstants.FilterEndpoints.FilterCountUrl, projectId, submittalId);

                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(65376) != 0, null);

                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() };
                settings.NullValueHandling = NullValueHandling.Ignore;

                string dateFormat = StringTable2.Get(15532);
                var body = new
                {
                    log.Title,
                    DueDate = log.DueDate.ToString(dateFormat),
                    log.StatusId,
                    log.Description,
                    SentDate = log.SentDate.ToString(dateFormat),
                    ReceivedDate = log.ReceivedDate.ToString(dateFormat),
                    ReturnedDate = log.ReturnedDate.ToString(dateFormat),
                    log.ResponsibleContactId,
                    log.Number,
                    log.Revision,
                    log.SpecSection,
                    log.TypeId
                };

                string postBody = JsonConvert.SerializeObject(body, settings);
                StringContent content = new StringContent(postBody, Encoding.UTF8, StringTable2.Get(113697));

                return serializer.SendRequest<Submittal>(client, StringTable2.Get(227406), requestUri, null, content, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                Log.Error(String.Format(StringTable2.Get(227142), StringTable2.Get(245797), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Sends the submittal's JSON together with one file as multipart form data to the same URI
        /// as FetchItemPair, using submittal.Id as the second id.
        /// </summary>
        public Submittal UploadFile(string filePath, Submittal submittal, long projectId)
        {
            try
            {
                string requestUri = String.Format(ApiConstants.FilterEndpoints.FilterCountUrl, projectId, submittal.Id);

                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(65384) != 0, null);

                MultipartFormDataContent content = new MultipartFormDataContent();
                // The submittal travels as a named form part alongside the file part.
                content.Add(new StringContent(submittal.ToJson()), StringTable2.Get(245828));

                // A missing path throws FileNotFoundException before any request is sent; the
                // catch below logs it and rethrows it to the caller.
                if (File.Exists(filePath))
                {
                    StreamContent fileContent = new StreamContent(File.OpenRead(filePath));
                    fileContent.Headers.ContentType = new MediaTypeHeaderValue(StringTable2.Get(9382));

                    // The string that closes the header value is first replaced inside the file
                    // name, so the name cannot contain that closing sequence.
                    string fileName = Path.GetFileName(filePath).Replace(StringTable2.Get(93868), StringTable2.Get(245863));
                    string disposition = String.Concat(StringTable2.Get(245868), fileName, StringTable2.Get(93868));
                    fileContent.Headers.Add(StringTable2.Get(139133), disposition);

                    content.Add(fileContent);
                }
                else
                {
                    throw new FileNotFoundException(StringTable2.Get(244822), filePath);
                }

                return serializer.SendRequest<Submittal>(client, StringTable2.Get(227406), requestUri, null, content, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                Log.Error(String.Format(StringTable2.Get(227142), StringTable2.Get(245977), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Serializes a SubmittalResponse with the same camel-case and null-skipping settings and
        /// sends it with whatever method and URI the caller supplies.
        /// </summary>
        private SubmittalResponse PostEntry(SubmittalResponse entry, string requestUri, string method)
        {
            try
            {
                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(65388) != 0, null);

                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() };
                settings.NullValueHandling = NullValueHandling.Ignore;

                string postBody = JsonConvert.SerializeObject(entry, settings);
                StringContent content = new StringContent(postBody, Encoding.UTF8, StringTable2.Get(113697));

                return serializer.SendRequest<SubmittalResponse>(client, method, requestUri, null, content, null, HttpResponseMessageActionHolder.Value);
            }
            catch (Exception ex)
            {
                Log.Error(String.Concat(StringTable2.Get(246044), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }

        /// <summary>
        /// Chooses the URI template and method for PostEntry; both ids fill the template, project
        /// first.
        /// </summary>
        public SubmittalResponse SaveEntry(SubmittalResponse entry, long submittalId, long projectId)
        {
            string requestUri = String.Format(ApiConstants.FilterEndpoints.FilterDeleteUrl, projectId, submittalId);
            return PostEntry(entry, requestUri, StringTable2.Get(133338));
        }

        /// <summary>
        /// Fetches all responses for a project and deserializes them into a list.
        /// </summary>
        public List<SubmittalResponse> ListEntries(long projectId)
        {
            try
            {
                // ParseQueryString on an empty string gives an empty collection whose ToString
                // renders URL-encoded key=value pairs, which the format call below inserts into
                // the URI.
                NameValueCollection query = HttpUtility.ParseQueryString(string.Empty);
                query.Add(StringTable2.Get(226478), projectId.ToString());

                string requestUri = String.Format(StringTable2.Get(222741), ApiConstants.FilterEndpoints.FilterCopyUrl, query);

                HttpClient client = ApiGateway.CreateClient(Log, Transport, Endpoints.id, isValidated, FeatureFlags.Get(65396) != 0, null);

                // No body is sent, and the response check is EnsureSuccess rather than the shared
                // action holder used by the other methods.
                return serializer.SendRequest<List<SubmittalResponse>>(client, StringTable2.Get(218757), requestUri, null, null, null, new Action<HttpResponseMessage, string>(EnsureSuccess));
            }
            catch (Exception ex)
            {
                Log.Error(String.Concat(StringTable2.Get(246165), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }
    }
}

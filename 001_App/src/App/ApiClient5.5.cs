/*
 * Wraps a set of remote calls for this client, each built the same way: format an endpoint path
 * from ApiConstants.FilterEndpoints, let TimeSpanResetter fill a nullable timeout, create an HTTP
 * client through ApiGateway with a boolean taken from a FeatureFlags entry, build an optional
 * body, then pass everything to serializer.SendRequest with a looked-up verb string and a response
 * handler. Log, Transport, Endpoints, isValidated, serializer and context are shared with the rest
 * of the partial class. Failures are logged with the exception serialized to JSON and rethrown,
 * except in CheckConnection, which turns any failure into a flag-derived result.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;

namespace App
{
    public sealed partial class ApiClient5 : ApiClientBase4
    {
        public SubmittalResponse UpdateField(long revisionId, string key, string value)
        {
            try
            {
                // Only revisionId fills the endpoint template, so a template with a second
                // placeholder would throw FormatException, which is logged and rethrown below.
                var uri = string.Format(ApiConstants.FilterEndpoints.FilterDeleteUrl, revisionId);

                // The timeout starts as null and is passed by reference, so whatever ResetTimeout
                // stores is the value the client is created with.
                TimeSpan? timeout = default;
                TimeSpanResetter.ResetTimeout(ref timeout);
                var client = ApiGateway.CreateClient(
                       Log,
                       Transport,
                       AppGroupIdReader.Invoke(Endpoints),
                       isValidated,
                       FeatureFlags.Get(65400) != 0,
                       timeout
                       );

                // The key and value pair is wrapped in ResponseWrapper and serialized with
                // Json.NET's default settings, so property names keep their C# casing, unlike the
                // snake-case body in UpdateRecord.
                var jsonConfig = new StringContent(
                    JsonConvert.SerializeObject(
                        new ResponseWrapper<NamedConsideration<string, string>>(
                            new NamedConsideration<string, string>(key, value)
                        )
                    ),
                    InstanceHolder04311.Invoke(),
                    StringTable2.Get(113697)
                );

                // The second argument is a string-table entry that differs per method, and the
                // final argument is the response handler, which is EnsureSuccess here and in the
                // other JSON calls.
                return serializer
                    .SendRequest
                    <SubmittalResponse>(
                    client,
                    StringTable2.Get(133338),
                    uri,
                    null,
                    jsonConfig,
                    null,
                    EnsureSuccess
                );
            }
            catch (Exception ex)
            {
                // Serializing the exception puts its message, type and stack into one log line;
                // the bare throw keeps the original stack trace for the caller.
                InfoLogger.Invoke(
                    Log,
                    string.Concat(
                        StringTable2.Get(246288),
                        JsonConvert.SerializeObject(ex)
                    )
                );

                throw;
            }
        }

        public ApprovalRequest GetRecord(long revisionId, long postId)
        {
            try
            {
                // Both ids fill the template in the order revisionId, postId, so swapping them in
                // a call sends the request to a different resource.
                var uri = string.Format(
                    ApiConstants.FilterEndpoints.FilterShareUrl,
                    revisionId,
                    postId
                );

                TimeSpan? timeout = default;
                TimeSpanResetter.ResetTimeout(ref timeout);
                var client = ApiGateway.CreateClient(
                       Log,
                       Transport,
                       AppGroupIdReader.Invoke(Endpoints),
                       isValidated,
                       FeatureFlags.Get(65404) != 0,
                       timeout
                       );

                // No body is sent, so both content arguments are null and only the formatted URI
                // identifies the record.
                return serializer
                    .SendRequest
                    <ApprovalRequest>(
                    client,
                    StringTable2.Get(218757),
                    uri,
                    null,
                    null,
                    null,
                    EnsureSuccess
                );
            }
            catch (Exception ex)
            {
                InfoLogger.Invoke(
                    Log,
                    string.Concat(
                        StringTable2.Get(246426),
                        JsonConvert.SerializeObject(ex)
                    )
                );

                throw;
            }
        }

        public Submittal UpdateRecord(long revisionId, long postId, object payload, bool publish)
        {
            try
            {
                var uri = string.Format(
                    ApiConstants.FilterEndpoints.FilterCountUrl,
                    revisionId,
                    postId
                );

                // The final URL is the formatted path followed by two string-table fragments, for
                // example path + addStatus + the publish fragment, with no separator added here,
                // so any separator has to live inside the table entries.
                var addStatus = StringTable2.Get(246553);

                // The publish flag picks one of two fragments; the same two entries are reused as
                // the query value in UploadFormData.
                var publishStatus = publish
                    ? StringTable2.Get(70005)
                    : StringTable2.Get(186802);

                var url = string.Concat(uri, addStatus, publishStatus);

                TimeSpan? timeout = default;
                TimeSpanResetter.ResetTimeout(ref timeout);
                var client = ApiGateway.CreateClient(
                       Log,
                       Transport,
                       AppGroupIdReader.Invoke(Endpoints),
                       isValidated,
                       FeatureFlags.Get(65408) != 0,
                       timeout
                       );

                // The payload is serialized with a snake-case naming strategy, and null handling
                // is the FeatureFlags integer cast straight to the NullValueHandling enum, so that
                // flag decides whether null properties appear in the body.
                var FinalJsonConfig = JsonConvert.SerializeObject(
                        payload,
                        new JsonSerializerSettings
                        {
                            ContractResolver = new DefaultContractResolver
                            {
                                NamingStrategy = SnakeCaseNamingStrategyFactory.Invoke()
                            }
            ,
                            NullValueHandling = (NullValueHandling)FeatureFlags.Get(65412)
                        });

                // The encoding and media type come from the same sources as in UpdateField, so
                // both JSON bodies are sent with matching content headers.
                var jsonContent = new StringContent(FinalJsonConfig, InstanceHolder04311.Invoke(), StringTable2.Get(113697));

                return serializer
                    .SendRequest
                    <Submittal>(
                    client,
                    StringTable2.Get(227406),
                    url,
                    null,
                    jsonContent,
                    null,
                    EnsureSuccess
                );
            }
            catch (Exception ex)
            {
                InfoLogger.Invoke(
                   Log,
                    string.Concat(
                        StringTable2.Get(246580),
                        JsonConvert.SerializeObject(ex)
                    )
                );

                throw;
            }
        }

        public Approver2 UploadFormData(long targetId, long revisionId, long postId, long itemId, string name, DateTime? sourceDate, DateTime? expiryDate, System.Collections.Generic.IEnumerable<string> tags, bool publish)
        {
            try
            {
                // ParseQueryString on an empty string returns a collection whose ToString emits
                // URL-encoded key=value pairs joined by &, for example revisionId 7 and postId 9
                // give two pairs whose values are 7 and 9.
                var queryParameters = HttpUtility.ParseQueryString(string.Empty);

                queryParameters.Add(StringTable2.Get(226478), revisionId.ToString());

                queryParameters.Add(StringTable2.Get(246714), postId.ToString());

                queryParameters.Add(StringTable2.Get(246739), publish
                    ? StringTable2.Get(70005)
                    : StringTable2.Get(186802));

                // A string-table template joins the formatted path and the encoded query string,
                // so the path and query parts are produced separately and then combined.
                var url = string.Format(
                    StringTable2.Get(222741),
                    string.Format(
                        ApiConstants.FilterEndpoints.FilterMoveUrl,
                        targetId
                    ),
                    queryParameters
                );

                TimeSpan? timeout = default;
                TimeSpanResetter.ResetTimeout(ref timeout);
                var client = ApiGateway.CreateClient(
                        Log,
                        Transport,
                       AppGroupIdReader.Invoke(Endpoints),
                       isValidated,
                       FeatureFlags.Get(65416) != 0,
                       timeout
                       );

                // Each field becomes its own form part; itemId is always sent, while name, the two
                // dates and the tags are added only when present.
                var MultipartContent = new MultipartFormDataContent();
                MultipartContent.Add(new StringContent(itemId.ToString()), StringTable2.Get(246762));

                // Names the checker reports as null or whitespace are skipped rather than sent as
                // empty parts.
                if (!StringNullOrWhiteSpaceChecker.Invoke(name))
                {
                    MultipartContent.Add(new StringContent(
                        name), StringTable2.Get(246845));
                }

                // Both dates use the same string-table format string, so the server gets one
                // consistent text layout, and a null date simply leaves that part out.
                if (sourceDate.HasValue)
                {
                    MultipartContent.Add(new StringContent(
                        sourceDate.Value.ToString(StringTable2.Get(15532))), StringTable2.Get(246900));
                }
                if (expiryDate.HasValue)
                {
                    MultipartContent.Add(new StringContent(
                        expiryDate.Value.ToString(StringTable2.Get(15532))), StringTable2.Get(246959));
                }

                // A null tags sequence is treated as empty, null entries are dropped and
                // duplicates are removed with the default ordinal comparer, so { "a", null, "a",
                // "b" } sends two parts, "a" and "b", under the same field name.
                foreach (var tag in tags?.Where(o => o != null).Distinct()
                                         ?? Enumerable.Empty<string>())
                {
                    MultipartContent.Add(new StringContent(tag), StringTable2.Get(247026));
                }

                return serializer
                    .SendRequest
                    <Approver2>(
                    client,
                    StringTable2.Get(227406),
                    url,
                    null,
                    MultipartContent,
                    null,
                    EnsureSuccess
                );
            }
            catch (Exception ex)
            {
                InfoLogger.Invoke(
                    Log,
                    string.Concat(
                       StringTable2.Get(247091),
                        JsonConvert.SerializeObject(ex)
                    )
                );

                throw;
            }
        }

        public Approver2 UploadFile(string filePath, SubmittalResponse2 response, long targetId, long itemId, long postId, long revisionId)
        {
            try
            {
                // Unlike UploadFormData, no query string is appended, so postId and revisionId are
                // accepted but not used in the request.
                var uri = string.Format(
                           ApiConstants.FilterEndpoints.FilterMoveUrl,
                           targetId
                       );

                TimeSpan? timeout = default;
                TimeSpanResetter.ResetTimeout(ref timeout);
                var client = ApiGateway.CreateClient(
                        Log,
                        Transport,
                       AppGroupIdReader.Invoke(Endpoints),
                       isValidated,
                       FeatureFlags.Get(65420) != 0,
                       timeout
                       );

                var MultipartContent = new MultipartFormDataContent();
                MultipartContent.Add(new StringContent(itemId.ToString()), StringTable2.Get(246762));
                // The existence check runs before the file is opened; the FileNotFoundException it
                // throws is caught below, logged and rethrown like any other failure, and no
                // request is sent.
                if (!File.Exists(filePath))
                    throw new FileNotFoundException(StringTable2.Get(244822), filePath);

                // The return sits inside both using blocks, so the file stays open until
                // SendRequest has finished reading it; disposing the StreamContent also disposes
                // the underlying FileStream.
                using (var fileStream = File.OpenRead(filePath))
                using (var streamContent = new StreamContent(fileStream))
                {
                    streamContent.Headers.ContentType = new MediaTypeHeaderValue(StringTable2.Get(9382));
                    var fileName = Path.GetFileName(filePath);
                    // Only the file name, not the full path, is URL-encoded and appended to a
                    // string-table prefix to form the header value added on the next line.
                    var param = string.Concat(StringTable2.Get(244690), UrlEncoder.Invoke(fileName));
                    ContentHeaderAdder.Invoke(streamContent.Headers, StringTable2.Get(139133), string.Concat(StringTable2.Get(247231), param));

                    MultipartContent.Add(streamContent);

                    // This call uses HttpResponseMessageActionHolder.Value as the response handler
                    // instead of EnsureSuccess, so non-success responses are treated according to
                    // that handler.
                    return serializer
                        .SendRequest
                        <Approver2>(
                        client,
                        StringTable2.Get(227406),
                        uri,
                        null,
                        MultipartContent,
                        null,
                        HttpResponseMessageActionHolder.Value
                    );
                }
            }
            catch (Exception ex)
            {
                InfoLogger.Invoke(
                    Log,
                    string.Concat(
                        StringTable2.Get(247375),
                        JsonConvert.SerializeObject(ex)
                    )
                );

                throw;
            }
        }

        public bool CheckConnection(long postId, long revisionId)
        {
            try
            {
                var uri = string.Format(ApiConstants.FilterEndpoints.FilterSearchUrl, revisionId, postId);
                TimeSpan? timeout = default;
                TimeSpanResetter.ResetTimeout(ref timeout);
                var client = ApiGateway.CreateClient(
                      Log,
                        Transport,
                       AppGroupIdReader.Invoke(Endpoints),
                       isValidated,
                       FeatureFlags.Get(65424) != 0,
                       timeout
                       );

                // The deserialized response is discarded; the call matters only for whether it
                // completes without throwing.
                serializer.SendRequest<Rfi>(client, StringTable2.Get(221490), uri, null, null, null, HttpResponseMessageActionHolder.Value);
                // The result is not computed from the response: a completed call returns one
                // FeatureFlags entry tested against zero, and any exception returns another.
                return FeatureFlags.Get(65428) != 0;
            }
            catch
            {
                // Every exception is swallowed here, including formatting and client-creation
                // errors, and nothing is logged, unlike the other methods.
                return FeatureFlags.Get(65432) != 0;
            }
        }

        public void DownloadFile(Submittal submittal, long revisionId, string filePath)
        {
            try
            {
                // The submittal's DisplayLabel is used as the format template with revisionId
                // filled in, and the download itself is delegated to context.SubmitRequest with
                // the target path.
                context.SubmitRequest(string.Format(submittal.DisplayLabel, revisionId), filePath);
            }
            catch (Exception ex)
            {
                // A null submittal or a bad template surfaces here as an exception, is logged
                // through a string-table format with the serialized exception, and is then
                // rethrown.
                InfoLogger.Invoke(Log, string.Format(StringTable2.Get(227142), StringTable2.Get(247484), JsonConvert.SerializeObject(ex)));
                throw;
            }
        }
    }
}

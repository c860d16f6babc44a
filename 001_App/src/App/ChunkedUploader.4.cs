/*
 * Finishes a chunked upload and resolves a file version against a remote listing.
 * CompleteMultipartUploadAsync serializes the collected parts to camel-case JSON and posts them
 * with a header derived from a hash of the local file. It turns every outcome into a boolean:
 * success status gives true, while an error response or any exception is logged and gives false.
 * GetFileVersionAsync fetches a paged listing and matches the numeric name against entry ids,
 * falling back to a placeholder version when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace App
{
    internal sealed partial class ChunkedUploader : TransferHandlerBase
    {
        public async Task<bool> CompleteMultipartUploadAsync(string key, List<UploadPart> items, string location)
        {
            try
            {
                string url = SyncApi.TransformValue(Endpoints.Files.Uploads.Complete(key));
                // SyncApi is re-initialized only when its host differs from the context's service
                // URL, so the client created next targets the current service.
                if (SyncApi.ServiceHost != context.ServiceUrl)
                {
                    SyncApi.Initialize(context.ServiceUrl);
                }

                using (HttpClient client = SyncApi.CreateClient(Log, settingsWrapper.Settings, ApiConstants.Value))
                {
                    // Each part goes through ToKeyValuePair; an empty list still produces and
                    // posts an empty collection.
                    var payload = new PartCollection<IEnumerable<PartTag<int, string>>>(items.Select(ToKeyValuePair));
                    var serializerSettings = new JsonSerializerSettings();
                    var resolver = new DefaultContractResolver();
                    // Property names are written camel-case, so a property named PartNumber would
                    // appear as partNumber in the JSON.
                    resolver.NamingStrategy = new CamelCaseNamingStrategy();
                    serializerSettings.ContractResolver = resolver;
                    string json = JsonConvert.SerializeObject(payload, serializerSettings);

                    using (var content = new StringContent(json, Encoding.UTF8, StringTable.Get(113697)))
                    {
                        // The hash is read from the file at location, so a missing or unreadable
                        // file ends in the catch block below.
                        string hash = ComputeFileHash(location);
                        var request = new HttpRequestMessage(HttpMethod.Post, url)
                        {
                            Content = content
                        };
                        request.Headers.Add(StringTable.Get(339236), StringTable.Get(339249) + hash);

                        HttpResponseMessage response = await client.SendAsync(request);
                        if (response.IsSuccessStatusCode)
                        {
                            return true;
                        }

                        // The error body is parsed as ErrorResponse2; if parsing yields null or
                        // its Message is null, a fixed fallback text is logged with the numeric
                        // status, for example 409.
                        string body = await response.Content.ReadAsStringAsync();
                        ErrorResponse2 error = JsonConvert.DeserializeObject<ErrorResponse2>(body);
                        string message = (error != null ? error.Message : null) ?? StringTable.Get(339258);
                        Log.Error(string.Format(StringTable.Get(339305), (int)response.StatusCode, message));
                        Log.Debug(StringTable.Get(339406) + JsonConvert.SerializeObject(error, Formatting.Indented));
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, from hashing, serialization or the network, becomes false, so
                // callers only ever see the boolean.
                Log.Error(StringTable.Get(339439) + ex.Message);
                return false;
            }
        }

        public async Task<FileVersion> GetFileVersionAsync(string name, string fromKey, string kind, string lookupKey)
        {
            long expectedId;
            Log.Info(StringTable.Get(339490), name, fromKey);
            string url = BuildPagedUrl(kind, lookupKey, fromKey, ConstantTable.Get(89908), ConstantTable.Get(89912));
            // Only JObject items of the response survive the filter; other entries are dropped
            // before mapping to summary records.
            IEnumerable<FileMetadata3> entries = context.Api
                .Request<List<object>>(StringTable.Get(218757), url, null, null, null, HttpResponseMessageActionHolder.Value)
                .OfType<JObject>()
                .Select(ToSummaryRecord)
                .AsEnumerable();

            // Only a name that parses as a long can match, so "42" can match entry Id 42 while
            // "report.docx" goes straight to the fallback.
            if (long.TryParse(name, out expectedId))
            {
                FileMetadata3 match = entries.FirstOrDefault(entry => entry.Id == expectedId);
                if (match != null)
                {
                    Log.Debug(StringTable.Get(339595), match.VersionNumber, match.Name, match.Id);
                    var version = new FileVersion
                    {
                        Name = match.Name,
                        Version = match.VersionLabel,
                        Modified = match.Modified
                    };
                    long id = match.Id;
                    version.Id = id.ToString();
                    return version;
                }
            }

            Log.Warn(StringTable.Get(339737), name);
            // With no match, the name serves as both Name and Id, the version label is a fixed
            // value, and Modified keeps its default.
            var fallback = new FileVersion
            {
                Name = name,
                Version = StringTable.Get(10181),
                Id = name
            };
            return fallback;
        }
    }
}

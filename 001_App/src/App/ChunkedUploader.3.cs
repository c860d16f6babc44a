/*
 * Downloads a remote document to a local file, and fetches a file version for an existing local
 * file. DownloadFile builds a connection URL, then picks the base and request URLs from the
 * document's connection type and the shared legacyMode flag, and initializes SyncApi before asking
 * it for an HTTP client. SharePoint responses are streamed straight to disk, while other responses
 * are parsed as JSON and one property is handed to SaveContent. GetDocument validates its inputs
 * and then blocks on one of two async fetches, chosen by the same legacyMode flag.
 */
using System;
using System.IO;
using System.Net.Http;
using alleBex.Trimble.Dto;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using File = System.IO.File;
using Path = Alphaleonis.Win32.Filesystem.Path;

namespace App
{
    internal sealed partial class ChunkedUploader : TransferHandlerBase
    {
        /// <summary>
        /// The only return value is true, because every failure inside the try is logged with the
        /// document name and rethrown.
        /// </summary>
        public bool DownloadFile(string url, string path, DocumentFile document, string destination)
        {
            if (document == null)
            {
                throw new ArgumentException(StringTable2.Get(295040), StringTable2.Get(157962));
            }

            if (string.IsNullOrEmpty(destination)) { throw new ArgumentException(StringTable2.Get(295081), StringTable2.Get(301714)); }
            // This runs before the try, so an exception from building the URL skips the error log
            // below.
            string connectionUrl = BuildConnectionUrl(url, path, document.Id, document.ConnectionType);
            try
            {
                string baseUrl;
                string requestUrl;
                if (document.ConnectionType == ConnectionType.SharePoint)
                {
                    // Legacy mode keeps the full context base address and lets SyncApi transform
                    // the URL. Otherwise only the scheme and host are kept, and the request URL
                    // becomes a fixed prefix plus the connection URL.
                    if (legacyMode)
                    {
                        baseUrl = context.BaseAddress;
                        SyncApi.Initialize(baseUrl);
                        requestUrl = SyncApi.TransformValue(connectionUrl);
                    }
                    else
                    {
                        Uri siteUri = new Uri(context.BaseAddress);
                        string scheme = siteUri.Scheme;
                        string host = siteUri.Host;
                        baseUrl = string.Concat(scheme, StringTable2.Get(208108), host, StringTable2.Get(301739));
                        // TrimStart drops every leading slash, so "//a/b" becomes the prefix plus
                        // "a/b" with no doubled separator.
                        requestUrl = StringTable2.Get(301772) + connectionUrl.TrimStart('/');
                        SyncApi.Initialize(scheme + StringTable2.Get(208108) + host);
                    }
                }
                else
                {
                    baseUrl = ProjectSightConnectBaseUrlReader.GetValue();
                    SyncApi.Initialize(baseUrl);
                    requestUrl = SyncApi.TransformValue(connectionUrl);
                    Log.InfoFormat(StringTable2.Get(301805), document.Id, baseUrl, connectionUrl, requestUrl);
                }

                Uri baseUri = new Uri(baseUrl);
                string hostUrl = baseUri.Scheme + StringTable2.Get(208108) + baseUri.Authority;
                using (HttpClient client = SyncApi.CreateClient(Log, settingsWrapper.Cache, hostUrl))
                {
                    client.Timeout = SyncApi.RetryDelay;
                    // ResponseHeadersRead returns once the headers arrive, so the SharePoint body
                    // can be streamed without buffering it whole.
                    HttpResponseMessage response = client.GetAsync(requestUrl, HttpCompletionOption.ResponseHeadersRead).GetAwaiter().GetResult();
                    if (response.IsSuccessStatusCode)
                    {
                        // A bare file name gives an empty folder, so nothing is created and the
                        // file lands relative to the working directory.
                        string folder = Path.GetDirectoryName(destination);
                        if (!string.IsNullOrEmpty(folder) && !Alphaleonis.Win32.Filesystem.Directory.Exists(folder))
                        {
                            Alphaleonis.Win32.Filesystem.Directory.CreateDirectory(folder);
                        }

                        if (document.ConnectionType == ConnectionType.SharePoint)
                        {
                            // FileMode.Create overwrites any existing file at the destination.
                            using (FileStream fs = new FileStream(destination, FileMode.Create, FileAccess.Write))
                            {
                                response.Content.CopyToAsync(fs).GetAwaiter().GetResult();
                            }
                            Log.Info(StringTable2.Get(295223));
                        }
                        else
                        {
                            string json = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                            // If the body is the JSON literal null, data is null and SaveContent
                            // receives null.
                            object data = JsonConvert.DeserializeObject<object>(json);
                            SaveContent(destination, (string)((JToken)data)?[StringTable2.Get(219073)]);
                            Log.Info(StringTable2.Get(295223));
                        }
                    }
                    else
                    {
                        string error = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        ApiResponseHandler.ThrowForStatus(response, error);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the exception with its original stack trace.
                Log.Error(string.Concat(StringTable2.Get(295282), document.Name, StringTable2.Get(18526), ex.Message), ex);
                throw;
            }
        }

        public FileVersion GetDocument(string sourcePath, string fileName)
        {
            // The source path must name a file that already exists, not a directory.
            if (string.IsNullOrEmpty(sourcePath) || !File.Exists(sourcePath))
            {
                throw new ArgumentException(StringTable2.Get(295347), StringTable2.Get(91620));
            }

            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException(StringTable2.Get(295406), StringTable2.Get(295489));
            }

            if (legacyMode)
            {
                // GetAwaiter().GetResult() rethrows the task's own exception instead of wrapping
                // it in an AggregateException.
                return GetDocumentAsync(sourcePath, fileName).GetAwaiter().GetResult();
            }
            return FetchPageAsync(sourcePath, fileName).GetAwaiter().GetResult();
        }
    }
}

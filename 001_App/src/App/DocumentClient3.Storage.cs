using System.Collections.Generic;
using System.IO;
using System.Net;
using Newtonsoft.Json;

namespace App
{
    public sealed partial class DocumentClient3
    {
        /// <summary>
        /// Bucket and object key of a storage object id ("...:bucket/key"); the key is everything
        /// after the first slash.
        /// </summary>
        internal static string[] SplitObjectId(string objectId)
        {
            string path = objectId.Substring(objectId.LastIndexOf(':') + 1);
            int slash = path.IndexOf('/');
            return slash < 0 ? new[] { path, "" } : new[] { path.Substring(0, slash), path.Substring(slash + 1) };
        }

        private string SendStorage(string method, string path, string objectId, object body)
        {
            string[] parts = SplitObjectId(objectId);
            string json = body == null ? null : JsonConvert.SerializeObject(body);
            HttpWebRequest request = ApiClient4.CreateRequest(method, ForgeEndpoints.Url(path, parts[0], WebUtility.UrlEncode(parts[1])), null, "application/json", json == null ? null : "application/json");
            HttpRequestExtensions.ApplyRequestOptions(request, ForgeConnectionData, false);
            return ApiClient4.ReadResponse(ForgeConnectionData, request, json);
        }

        /// <summary>
        /// Writes the byte range [start, start + length) of the file at the address into the
        /// stream at the same position.
        /// </summary>
        private static void WriteSegment(long start, int length, string sourceUrl, Stream target)
        {
            var request = (HttpWebRequest)WebRequest.Create(sourceUrl);
            request.AddRange(start, start + length - 1);
            using (var response = request.GetResponse())
            using (Stream source = response.GetResponseStream())
            {
                target.Position = start;
                source.CopyTo(target);
            }
        }

        private sealed partial class ExtractContext
        {
            /// <summary>
            /// Uploads the local file InputName into the storage object TempName: a signed upload
            /// address is asked for, the bytes are put there and the upload is completed. False
            /// when the file is missing.
            /// </summary>
            internal bool Run()
            {
                if (!File.Exists(InputName))
                {
                    return false;
                }
                var signed = JsonConvert.DeserializeObject<Dictionary<string, object>>(Owner.SendStorage("GET", ForgeEndpoints.SignedUpload, TempName, null));
                var urls = ((Newtonsoft.Json.Linq.JArray)signed["urls"]).ToObject<List<string>>();
                UploadStreamAsync(urls[0], File.ReadAllBytes(InputName)).Wait();
                Owner.SendStorage("POST", ForgeEndpoints.SignedUpload, TempName, new Dictionary<string, object> { { "uploadKey", signed["uploadKey"] } });
                return true;
            }
        }

        private sealed partial class NamePair
        {
            public DocumentClient3 Owner;

            /// <summary>
            /// Downloads the storage object First into the local file Second and returns its path.
            /// </summary>
            internal string ReadSetting()
            {
                var signed = JsonConvert.DeserializeObject<Dictionary<string, object>>(Owner.SendStorage("GET", ForgeEndpoints.SignedDownload, First, null));
                Owner.DownloadToFile((string)signed["url"], Second);
                return Second;
            }
        }

        private sealed partial class FileUploadContext
        {
            internal StorageFile Upload()
            {
                return new DocumentApiClient(Owner.ForgeConnectionData).AddItem(ProjectId, FolderId, FileName, ContentType);
            }
        }

        private sealed partial class FolderContext
        {
            internal bool UpdateFolder()
            {
                return new DocumentApiClient(Owner.ForgeConnectionData).UpdateEntry(ParentId, FolderName, FolderName, Description);
            }
        }

        internal sealed partial class DelegateCache
        {
            internal bool HasKey(Attachment4 attachment)
            {
                return !string.IsNullOrEmpty(KeyOf(attachment));
            }
        }
    }
}

using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace App
{
    /// <summary>
    /// Sends the parts of a file to the addresses of a segmented upload the service opened.
    /// </summary>
    internal static class SegmentUploader
    {
        /// <summary>
        /// Reads the file in the order of the segments, puts each part to its own address with the
        /// headers the service gave for it, and returns the ETag of every part in the same order.
        /// </summary>
        internal static async Task<List<string>> UploadAsync(string path, UploadManifest.MultipartUpload upload)
        {
            List<string> etags = new List<string>();
            using (FileStream stream = File.OpenRead(path))
            using (HttpClient client = new HttpClient())
            {
                foreach (UploadManifest.UploadSegment segment in upload.segments)
                {
                    byte[] buffer = new byte[segment.size];
                    int read = await stream.ReadAsync(buffer, 0, buffer.Length);
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, segment.url);
                    request.Content = new ByteArrayContent(buffer, 0, read);
                    if (segment.headers != null)
                    {
                        foreach (KeyValuePair<string, string> header in segment.headers)
                        {
                            if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                            {
                                request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                            }
                        }
                    }
                    using (HttpResponseMessage response = await client.SendAsync(request))
                    {
                        response.EnsureSuccessStatusCode();
                        etags.Add(response.Headers.ETag?.Tag);
                    }
                }
            }
            return etags;
        }
    }
}

/*
 * Groups the shapes for a multipart file upload: a whole-file checksum with size, SHA-256 and MD5,
 * and an upload uuid listing its segments, each with its own checksums, url and headers.
 */
using System.Collections.Generic;

namespace App
{
    public sealed class UploadManifest
    {
        public sealed class FileChecksum
        {
            public int size { get; set; }
            public string sha256 { get; set; }
            public string md5 { get; set; }
        }

        public sealed class MultipartUpload
        {
            public string uuid { get; set; }
            public List<UploadSegment> segments { get; set; }
        }

        public sealed class UploadSegment
        {
            public int size { get; set; }
            public string sha256 { get; set; }
            public string md5 { get; set; }
            public string url { get; set; }
            /// <summary>
            /// Header names map to values, and each segment carries its own set.
            /// </summary>
            public Dictionary<string, string> headers { get; set; }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;

namespace App
{
    /// <summary>
    /// S3 client behind IValueStore: a section is a bucket, a key is an object key, and a folder
    /// is a key prefix ending in "/". serviceId is a region name, or the URL of an S3-compatible
    /// service (then requests go there).
    /// </summary>
    internal sealed class S3Storage : IValueStore
    {
        private readonly AmazonS3Client client;

        public S3Storage(string accessKey, string secretKey, string serviceId, bool pathStyle)
        {
            var config = new AmazonS3Config { ForcePathStyle = pathStyle };
            if (Uri.TryCreate(serviceId, UriKind.Absolute, out Uri serviceUrl))
            {
                config.ServiceURL = serviceUrl.ToString();
                config.ForcePathStyle = true;
            }
            else
            {
                config.RegionEndpoint = RegionEndpoint.GetBySystemName(serviceId);
            }
            client = new AmazonS3Client(new BasicAWSCredentials(accessKey, secretKey), config);
        }

        private static string FolderPrefix(string key) => string.IsNullOrEmpty(key) ? "" : key.TrimEnd('/') + "/";

        public List<string> ListBuckets() => client.ListBuckets().Buckets.Select(b => b.BucketName).ToList();

        /// <summary>The folders at the bucket root, as prefixes ending in "/".</summary>
        public List<string> ListNames(string bucketName) => FindNames(null, bucketName);

        /// <summary>The folders directly under key, as prefixes ending in "/".</summary>
        public List<string> FindNames(string key, string bucketName)
            => List(bucketName, FolderPrefix(key)).SelectMany(r => r.CommonPrefixes).Distinct().ToList();

        /// <summary>The objects directly under key (folder markers included).</summary>
        public List<S3Object> ListObjects(string key, string bucketName)
            => List(bucketName, FolderPrefix(key)).SelectMany(r => r.S3Objects).ToList();

        private IEnumerable<ListObjectsV2Response> List(string bucketName, string prefix)
        {
            var request = new ListObjectsV2Request { BucketName = bucketName, Prefix = prefix, Delimiter = "/" };
            ListObjectsV2Response response;
            do
            {
                response = client.ListObjectsV2(request);
                request.ContinuationToken = response.NextContinuationToken;
                yield return response;
            }
            while (response.IsTruncated == true);
        }

        /// <summary>Creates the folder key (an empty "key/" object) and returns it.</summary>
        public S3Object GetValue(string key, string bucketName)
        {
            PutObjectResponse response = client.PutObject(new PutObjectRequest { BucketName = bucketName, Key = FolderPrefix(key), InputStream = new MemoryStream() });
            return new S3Object { BucketName = bucketName, Key = key, ETag = response.ETag, LastModified = DateTime.Now };
        }

        /// <summary>Uploads the local file under the folder key toFolder; returns the new object.</summary>
        public S3Object ReadValue(string fromFilename, string toFolder, string bucketName)
        {
            string key = FolderPrefix(toFolder) + Path.GetFileName(fromFilename);
            PutObjectResponse response = client.PutObject(new PutObjectRequest { BucketName = bucketName, Key = key, FilePath = fromFilename });
            return new S3Object { BucketName = bucketName, Key = key, ETag = response.ETag, Size = new FileInfo(fromFilename).Length, LastModified = DateTime.Now };
        }

        /// <summary>Downloads the object to the local file; false when that fails.</summary>
        public bool TryWriteValue(string objectKey, string localFilename, string bucketName)
        {
            try
            {
                using (GetObjectResponse response = client.GetObject(bucketName, objectKey))
                using (FileStream file = File.Create(localFilename))
                {
                    response.ResponseStream.CopyTo(file);
                }
                return true;
            }
            catch (AmazonS3Exception)
            {
                return false;
            }
        }

        /// <summary>Deletes the object; true only when it was there.</summary>
        public bool HasKey(string objectKey, string bucketName)
        {
            if (ReadRaw(objectKey, bucketName) is S3Object)
            {
                client.DeleteObject(bucketName, objectKey);
                return true;
            }
            return false;
        }

        /// <summary>The object's details, or false when it is not there.</summary>
        public object ReadRaw(string objectKey, string bucketName)
        {
            try
            {
                GetObjectMetadataResponse meta = client.GetObjectMetadata(bucketName, objectKey);
                return new S3Object { BucketName = bucketName, Key = objectKey, ETag = meta.ETag, Size = meta.ContentLength, LastModified = meta.LastModified };
            }
            catch (AmazonS3Exception)
            {
                return false;
            }
        }

        /// <summary>One folder's listing: its subfolders and the objects directly in it.</summary>
        public ListingResult ReadCached(string key, string bucketName) => new ListingResult
        {
            Keys = FindNames(key, bucketName),
            Objects = ListObjects(key, bucketName),
            Content = string.IsNullOrEmpty(key) ? bucketName : key.TrimEnd('/').Split('/').Last()
        };

        /// <summary>Deletes everything under the folder key; false when nothing was there.</summary>
        public bool RemoveKey(string key, string bucketName)
        {
            List<S3Object> objects = new List<S3Object>();
            var request = new ListObjectsV2Request { BucketName = bucketName, Prefix = FolderPrefix(key) };
            ListObjectsV2Response response;
            do
            {
                response = client.ListObjectsV2(request);
                objects.AddRange(response.S3Objects);
                request.ContinuationToken = response.NextContinuationToken;
            }
            while (response.IsTruncated == true);
            foreach (S3Object item in objects)
            {
                client.DeleteObject(bucketName, item.Key);
            }
            return objects.Count > 0;
        }

        object IValueStore.GetValue(string key, string section) => GetValue(key, section);

        List<object> IValueStore.GetValues(string key, string section) => ListObjects(key, section).Cast<object>().ToList();

        object IValueStore.ReadValue(string path, string name, string section) => ReadValue(path, name, section);

        object IValueStore.ReadCached(string key, string section) => ReadCached(key, section);
    }

    /// <summary>
    /// One S3 folder: the keys of its subfolders, the objects in it, and its name.
    /// </summary>
    internal sealed class ListingResult
    {
        public List<string> Keys { get; set; } = new List<string>();

        public List<S3Object> Objects { get; set; } = new List<S3Object>();

        public string Content { get; set; }

        public List<string> FileNames => Keys;
    }
}

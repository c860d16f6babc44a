/*
 * Wraps an Azure BlobServiceClient, built from a connection string, so that containers act as
 * buckets and "/"-separated blob names act as folder paths. The constructor lists containers right
 * away, which makes a bad connection fail at construction and creates one container with a fixed
 * name when the account has none. Folder listings ask for a hierarchy listing with "/" as the
 * delimiter to get subfolder prefixes, and use a flat listing filtered to direct children for
 * files; ReadCached combines both into one folder view. Other methods upload or download local
 * files, delete one blob or a whole prefix, and read blob properties. Most failures are logged and
 * thrown again, usually wrapped, while TryWriteValue, HasKey and ReadRaw log and return false
 * instead.
 */
namespace App
{
    using Azure;
    using Azure.Storage.Blobs;
    using Azure.Storage.Blobs.Models;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.IO;
    using WelvaVia.Logging;


    /// <summary>
    /// Holds no state besides the client and the logger, so each call goes straight to the storage
    /// service.
    /// </summary>
    internal sealed class BlobStorageService : IValueStore
    {
        /// <summary>
        /// Created once in the constructor; every container and blob client below is derived from
        /// it per call.
        /// </summary>
        private readonly BlobServiceClient _blobServiceClient;

        private readonly WelvaVia.Logging.Logger _logger;

        public BlobStorageService(string connectionString)
        {
            _logger = new WelvaVia.Logging.Logger(MethodBase.GetCurrentMethod().DeclaringType);

            _blobServiceClient = new BlobServiceClient(connectionString);
            
            // The result is discarded; the call is here so that bad credentials or an unreachable
            // account throw out of the constructor, and an empty account gets its first container.
            GetContainerNames();

        }

        public List<string> GetContainerNames()
        {
            // Used only when the account lists no containers, and passed unchanged to
            // CreateContainer.
            string defaultContainerName = "{0BF44006 - D67C - 46E9 - B05A - 53095634B07C}";


            CancellationToken cancellationToken = default;
            try
            {
                // Enumerating the pageable walks every page of the listing; the metadata trait is
                // requested but only the names are kept.
                List<string> containerNames = _blobServiceClient.GetBlobContainers(BlobContainerTraits.Metadata, BlobContainerStates.None, null, cancellationToken).Select(bi => bi.Name).ToList();
                // For an empty account, the default container is created and its name appended, so
                // the caller gets the same list a later call would return.
                if (containerNames.Count == 0)
                {
                    CreateContainer(defaultContainerName);
                    containerNames.Add(defaultContainerName);
                }
                return containerNames;

            }
            catch (Exception e)
            {
                _logger?.Error("AzureBlob TestConnection Methods Error" + e.Message, e);
                // A bare throw keeps the original exception and stack trace, unlike the other
                // methods, which wrap it.
                throw;
            }
        }

        public void CreateContainer(string bucketName)
        {
            CancellationToken cancellationToken = default;
            try
            {
                BlobContainerClient containerClient = _blobServiceClient.GetBlobContainerClient(bucketName);
                // CreateIfNotExists makes repeat calls harmless: an existing container is not an
                // error, and the response is not inspected.
                Azure.Response<BlobContainerInfo> response = containerClient.CreateIfNotExists(PublicAccessType.None, cancellationToken: cancellationToken);

                _logger?.Info($"az blob CreateBlobContainer({bucketName}) OK");

            }
            catch (Exception e)
            {
                _logger?.Error($"Could not create blob: {bucketName}: {e.Message}", e);
                // The original exception is kept as the InnerException of the new one.
                throw new Exception($"Amazon CreateBlobContainer({bucketName})", e);
            }

        }

        /// <summary>
        /// Returns only the top-level folders of a container: with delimiter "/" and no prefix, a
        /// blob "a/b.png" is reported as the prefix item "a/", and blobs with no "/" in their name
        /// are skipped.
        /// </summary>
        public List<string> ListNames(string bucketName)
        {
            BlobContainerClient containerClient = _blobServiceClient.GetBlobContainerClient(bucketName);
            HashSet<string> bucketNames = new HashSet<string>();
            CancellationToken cancellationToken = default;
            try
            {
                using IEnumerator<BlobHierarchyItem> enumerator = containerClient.GetBlobsByHierarchy(traits: BlobTraits.Metadata, states: BlobStates.None, delimiter: "/", prefix: null, cancellationToken: cancellationToken).GetEnumerator();
                while (enumerator.MoveNext())
                {
                    BlobHierarchyItem blobItem = enumerator.Current;
                    if (blobItem.IsPrefix)
                    {
                        string name = blobItem.Prefix;
                        _ = bucketNames.Add(name);
                    }
                }

            }
            catch (Exception e)
            {
                _logger?.Error("AzureBlob ListBuckets() Methods Error" + e.Message, e);
                throw new Exception("Error in ListBuckets() AzureBlob", e);
            }
            // Returned after the try block, so a container without folders gives an empty list;
            // order follows the HashSet, not the service.
            return bucketNames.ToList();
        }

        /// <summary>
        /// Writes a zero-byte blob named pathInQuestion plus "/", which makes the path show up as a
        /// folder prefix in hierarchy listings, and reports it as a BlobFileInfo.
        /// </summary>
        public object GetValue(string pathInQuestion, string bucketName)
        {
            try
            {

                BlobContainerClient containerClient = _blobServiceClient.GetBlobContainerClient(bucketName);
                // Example: "docs/x" becomes the blob "docs/x/", which FindNames("docs") then
                // reports as the prefix "docs/x/".
                string blobName = pathInQuestion + "/";
                BlobClient blobClient = containerClient.GetBlobClient(blobName);

                BlobUploadOptions blobUploadOptions = new BlobUploadOptions();
                blobUploadOptions.HttpHeaders = new BlobHttpHeaders()
                {
                    ContentType = $"image/png"
                };
                blobUploadOptions.Metadata = new Dictionary<string, string>()
                {
                    { "" , null }
                };
                // The single-argument Upload does not overwrite, so a second call for the same
                // path throws and surfaces as the wrapped exception below.
                Response<BlobContentInfo> response = blobClient.Upload(new MemoryStream(new byte[0]));

                // LastModified comes from the service response; Name is the last path segment, so
                // "docs/x" gives "x".
                var retval = new BlobFileInfo
                {
                    LastModified = response.Value.LastModified,
                    Name = Path.GetFileName(pathInQuestion),
                    Path = pathInQuestion
                };

                return retval;


            }
            catch (Exception e)
            {
                _logger?.Error($"Error Uploading Blob Object \n \t bucket name {Path.GetFileName(pathInQuestion)} \n \t \t attachment name {pathInQuestion}, **{e.Message}", e);
                throw new Exception($"Error Uploading Blob Object {Path.GetFileName(pathInQuestion)} {pathInQuestion}", e);
            }
        }

        /// <summary>
        /// Lists the direct subfolders of key as full prefixes. Example: key "docs" becomes the
        /// prefix "docs/", and the blobs "docs/a/1.png" and "docs/b.png" yield only "docs/a/".
        /// </summary>
        public List<string> FindNames(string key, string bucketName)
        {
            HashSet<string> folderKeys;
            CancellationToken cancellationToken = default;
            int? pageSizeHint = default;
            try
            {
                BlobContainerClient containerClient = _blobServiceClient.GetBlobContainerClient(bucketName);
                folderKeys = new HashSet<string>();
                Pageable<BlobHierarchyItem> blobs = containerClient.GetBlobsByHierarchy(traits: BlobTraits.Metadata, states: BlobStates.None, delimiter: "/", prefix: EnsureTrailingSlash(key), cancellationToken: cancellationToken);
                // A null continuation token and a null size hint start from the first page and use
                // the service's page size; every page is read.
                foreach (Page<BlobHierarchyItem> page in blobs.AsPages(null, pageSizeHint))
                {
                    foreach (BlobHierarchyItem blobItem in page.Values.Where(item => item.IsPrefix))
                    {
                        _ = folderKeys.Add(blobItem.Prefix);
                    }
                }
                return folderKeys.ToList();
            }
            catch (Exception e)
            {
                string message = "AzureBlob ListObjects() Methods Error" + key + ", **" + e.Message;
                _logger?.Error(message, e);
                throw new Exception(message, e);
            }
        }

        public List<object> GetValues(string key, string bucketName)
        {
            // A null or empty key lists the container root; any other key gets a trailing slash so
            // that "docs" does not also match "docs2/...".
            var newKey = string.IsNullOrEmpty(key) ? "" : EnsureTrailingSlash(key);
            List<BlobItem> bucketObjects;
            CancellationToken cancellationToken = default;

            try
            {
                BlobContainerClient containerClient = _blobServiceClient.GetBlobContainerClient(bucketName);
                bucketObjects = new List<BlobItem>();

                using IEnumerator<BlobItem> enumerator = containerClient.GetBlobs(BlobTraits.Metadata, BlobStates.None, prefix: newKey, cancellationToken).GetEnumerator();
                while (enumerator.MoveNext())
                {
                    BlobItem blobItem = enumerator.Current;
                    // Only direct children are kept. With newKey "docs/", "docs/b.png" leaves
                    // "b.png" and is kept, while "docs/a/1.png" leaves "a/1.png" and is dropped.
                    // The folder marker "docs/x/" is dropped the same way. Deeper blobs are still
                    // fetched and filtered here.
                    if (!blobItem.Name.Substring(newKey.Length).Contains("/"))
                    {
                        bucketObjects.Add(blobItem);
                    }
                }
                return bucketObjects.Cast<object>().ToList();
            }
            catch (Exception e)
            {
                string message = "Error in ListRecursive() AzureBlob" + key + ", **" + e.Message;
                _logger?.Error(message, e);
                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Uploads the local file fromFilename to a blob named after its file name, placed under
        /// toFilename as a folder. Example: "C:\tmp\a.png" with "docs" becomes "docs/a.png"; an
        /// empty toFilename puts it at the root.
        /// </summary>
        public object ReadValue(string fromFilename, string toFilename, string bucketName)
        {
            string fileName = Path.GetFileName(fromFilename);
            string downloadFilepath = string.IsNullOrEmpty(toFilename) ? fileName : toFilename + "/" + fileName;
            CancellationToken cancellationToken = default;
            try
            {
                BlobContainerClient containerClient = _blobServiceClient.GetBlobContainerClient(bucketName);
                BlobClient blobClient = containerClient.GetBlobClient(downloadFilepath);
                // This check runs inside the try block, so the FileNotFoundException is logged and
                // wrapped like any upload failure.
                if (!File.Exists(fromFilename))
                {
                    throw new FileNotFoundException("Local file not found: " + fromFilename, fromFilename);
                }

                Response<BlobContentInfo> response;
                using (FileStream uploadFileStream = File.Open(fromFilename, FileMode.Open, FileAccess.Read))
                {
                    // Overwrite is true, so an existing blob with the same name is replaced.
                    response = blobClient.Upload(uploadFileStream, true, cancellationToken);
                }
                var retval = new UploadResult
                {
                    LastModified = response.Value.LastModified,
                    ETag = response.Value.ETag.ToString(),
                    VersionId = response.Value.VersionId,
                    Success = true
                };
                return retval;
            }
            catch (Exception e)
            {
                _logger?.Error("AzureBlob ListRecursive() Methods Error" + Path.GetFileName(fromFilename) + " " + downloadFilepath + ", **" + e.Message, e);
                throw new Exception("Error in ListRecursive() AzureBlob" + Path.GetFileName(fromFilename) + " ,* " + toFilename, e);
            }
        }

        /// <summary>
        /// Downloads the blob objectKey into localFilename and reports success as a bool instead of
        /// throwing.
        /// </summary>
        public bool TryWriteValue(string objectKey, string localFilename, string bucketName)
        {
            try
            {
                BlobClient blobClient = _blobServiceClient.GetBlobContainerClient(bucketName).GetBlobClient(objectKey);
                // File.Create creates or truncates the local file before the download starts, so a
                // failed download can leave an empty or partial file behind.
                using (FileStream downloadFileStream = File.Create(localFilename))
                {
                    Response response = blobClient.DownloadTo(downloadFileStream);
                }
                return true;
            }
            catch (Exception e)
            {
                _logger?.Error("AzureBlob download error " + Path.GetFileName(objectKey), e);
                return false;
            }
        }

        /// <summary>
        /// Deletes the blob together with its snapshots when it exists; returns true only if a blob
        /// was deleted, and false when it was absent or any error occurred.
        /// </summary>
        public bool HasKey(string objectKey, string bucketName)
        {
            CancellationToken cancellationToken = default;
            try
            {
                BlobClient blobClient = _blobServiceClient.GetBlobContainerClient(bucketName).GetBlobClient(objectKey);
                Response<bool> response = blobClient.DeleteIfExists(snapshotsOption: DeleteSnapshotsOption.IncludeSnapshots, conditions: null, cancellationToken);
                bool result = response.Value;
                return result;
            }
            catch (Exception e)
            {
                _logger?.Error("Unhandled error 1 checking object existence" + Path.GetFileName(objectKey), e);
                return false;
            }
        }

        /// <summary>
        /// Makes one properties request and maps it into a BlobFolder; on any failure it returns a
        /// boxed false, so callers must check the returned type.
        /// </summary>
        public object ReadRaw(string objectKey, string bucketName)
        {
            CancellationToken cancellationToken = default;
            try
            {
                BlobClient blobClient = _blobServiceClient.GetBlobContainerClient(bucketName).GetBlobClient(objectKey);
                BlobProperties properties = blobClient.GetProperties(null, cancellationToken).Value;
                var folder = new BlobFolder
                {
                    Id = objectKey,
                    Name = Path.GetFileName(objectKey),
                    Size = properties.ContentLength,
                    CreatedOn = properties.CreatedOn.DateTime,
                    LastModified = properties.LastModified.DateTime,
                    ContentType = properties.ContentType,
                    ETag = properties.ETag.ToString(),
                    ContentEncoding = properties.ContentEncoding,
                    ContentHash = properties.ContentHash,
                    Metadata = properties.Metadata,
                    Path = objectKey
                };
                return folder;
            }
            catch (Exception e)
            {
                _logger?.Error("AzureBlob GetProperties error " + Path.GetFileName(objectKey), e);
                return false;
            }
        }

        /// <summary>
        /// "docs" becomes "docs/" and "docs/" is left as it is; a null key throws, which callers
        /// catch and wrap.
        /// </summary>
        private string EnsureTrailingSlash(string key)
        {
            if (!key.EndsWith("/"))
            {
                return key + "/";
            }
            return key;
        }

        /// <summary>
        /// Deletes every blob whose name starts with key plus "/", meaning the whole subtree
        /// including any folder marker blob, and returns false when nothing matches.
        /// </summary>
        public bool RemoveKey(string key, string bucketName)
        {
            CancellationToken cancellationToken = default;
            try
            {
                BlobContainerClient containerClient = _blobServiceClient.GetBlobContainerClient(bucketName);

                string prefix = key + "/";

                // ToList loads the full listing before any delete runs, so deletions never overlap
                // a listing that is still being paged.
                var bucketObjects = containerClient.GetBlobs(BlobTraits.Metadata, BlobStates.None, prefix: prefix, cancellationToken: cancellationToken).ToList();
                if (!bucketObjects.Any())
                {
                    return false;
                }
           
                foreach (BlobItem blobItem in bucketObjects)
                {
                    var blobClient = containerClient.GetBlobClient(blobItem.Name);
                    // The per-blob result is ignored, so an already-removed blob does not stop the
                    // loop. A failure midway keeps the deletions made so far and then throws.
                    var blobDeletedOK = blobClient.DeleteIfExists(snapshotsOption: DeleteSnapshotsOption.IncludeSnapshots, conditions: null, cancellationToken);
                }

                return true;


            }
            catch (Exception e)
            {
                string message = "Error in DeleteObjects() AzureBlob" + Path.GetFileName(key) + ", **" + e.Message;
                _logger?.Error(message, e);
                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// One folder (category) of a container: its subfolders and the blobs directly in it. An
        /// empty key is the container root.
        /// </summary>
        public object ReadCached(string key, string bucketName)
        {
            // Runs two listings on every call. Name is the container name for the root; otherwise
            // the trailing slash is trimmed first, so "docs/a/" gives "a". The cast holds because
            // GetValues adds only BlobItem values.
            return new DetailedBlobFolder
            {
                Id = key,
                Path = key,
                Name = string.IsNullOrEmpty(key) ? bucketName : Path.GetFileName(key.TrimEnd('/')),
                Folders = string.IsNullOrEmpty(key) ? ListNames(bucketName) : FindNames(key, bucketName),
                Files = GetValues(key, bucketName).Cast<BlobItem>().ToList()
            };
        }

        /// <summary>
        /// Enumerates containers like GetContainerNames but never creates one, so an empty account
        /// gives an empty list.
        /// </summary>
        public List<string> ListContainers()
        {
            List<string> bucketNames;
            CancellationToken cancellationToken = default;
            try
            {
                bucketNames = new List<string>();
                using IEnumerator<BlobContainerItem> enumerator = _blobServiceClient.GetBlobContainers(BlobContainerTraits.Metadata, BlobContainerStates.None, null, cancellationToken).GetEnumerator();
                while (enumerator.MoveNext())
                {
                    BlobContainerItem containerItem = enumerator.Current;
                    bucketNames.Add(containerItem.Name);
                }
                return bucketNames;
            }
            catch (Exception e)
            {
                _logger?.Error("AzureBlob BucketList() Methods Error" + e.Message, e);
                throw new Exception("Error in BucketList() AzureBlob", e);
            }
        }
    }
}

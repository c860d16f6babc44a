using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using alleBex.CloudStorage;

namespace App
{
    /// <summary>
    /// Builds the storage client for the selected provider; callers receive only the IValueStore
    /// abstraction.
    /// </summary>
    internal sealed class StorageClientFactory
    {
        /// <summary>
        /// Which arguments matter depends on the provider: connectionString is used only for
        /// pCloud, while accessKey, secretKey, serviceId and pathStyle are used only for BackBlaze.
        /// The unused ones may stay null.
        /// </summary>
        public static IValueStore Create(CloudStorageProvider provider, string connectionString, string accessKey = null, string secretKey = null, string serviceId = null, bool pathStyle = false)
        {
            // pCloud is served by BlobStorageService, built from the connection string alone.
            if (provider == CloudStorageProvider.pCloud) return new BlobStorageService(connectionString);
            // BackBlaze goes through the S3 client, so it needs the key pair and service id
            // instead of a connection string.
            if (provider == CloudStorageProvider.BackBlaze)
                return new S3Storage(accessKey, secretKey, serviceId, pathStyle);

            // Any other enum value fails fast here instead of returning null, so adding a provider
            // to the enum requires a branch above.
            throw new NotSupportedException("Unknown CloudStorageProvider!");
        }
    }

    /// <summary>
    /// Maps a service id to the name shown to the user.
    /// </summary>
    internal static class ProviderSettings
    {
        /// <summary>
        /// Unknown ids fall back to the same name as the first entry instead of throwing. A null
        /// serviceId is not covered by that fallback: Dictionary.TryGetValue throws
        /// ArgumentNullException for a null key.
        /// </summary>
        public static string GetSetting(string serviceId)
        {
            // The table is rebuilt on every call. The Dictionary initializer throws
            // ArgumentException if two keys resolve to the same string, so every key in this list
            // must stay distinct.
            var providers = new Dictionary<string, string>
            {
                { StringTable.Get(303074), StringTable.Get(303832) },
                { StringTable.Get(303881), StringTable.Get(303900) },
                { StringTable.Get(303969), StringTable.Get(303994) },
                { StringTable.Get(304069), StringTable.Get(304088) },
                { StringTable.Get(304157), StringTable.Get(304176) },
                { StringTable.Get(304245), StringTable.Get(304270) },
                { StringTable.Get(304345), StringTable.Get(304370) },
                { StringTable.Get(304445), StringTable.Get(304470) },
                { StringTable.Get(304545), StringTable.Get(304566) },
                { StringTable.Get(304637), StringTable.Get(304656) },
                { StringTable.Get(304725), StringTable.Get(304744) },
                { StringTable.Get(304813), StringTable.Get(304832) },
                { StringTable.Get(304901), StringTable.Get(304930) },
                { StringTable.Get(305009), StringTable.Get(305038) },
                { StringTable.Get(305117), StringTable.Get(305146) },
                { StringTable.Get(305225), StringTable.Get(305254) },
            };

            if (providers.TryGetValue(serviceId, out var provider))
                return provider;

            return StringTable.Get(303832);
        }
    }

    /// <summary>
    /// JSON shape of a stored file entry. The property names, including the snake_case folder_id
    /// and parent_id, must match the service payload exactly.
    /// </summary>
    internal sealed class FileRecord3
    {
        private string name;

        [JsonProperty("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        long lastModified;

        [JsonProperty("lastModified")]
        public long LastModified
        {
            get { return lastModified; }
            set { lastModified = value; }
        }


        long uploaded;

        [JsonProperty("uploaded")]
        public long Uploaded
        {
            get { return uploaded; }
            set { uploaded = value; }
        }


        string path;

        [JsonProperty("path")]
        public string Path
        {
            get { return path; }
            set { path = value; }
        }


        string folderId;

        [JsonProperty("folder_id")]
        public string FolderId
        {
            get { return folderId; }
            set { folderId = value; }
        }


        string parentId;

        [JsonProperty("parent_id")]
        public string ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }
    }

    /// <summary>
    /// JSON shape of a file as listed for sync. Here last_modified arrives as a string, unlike the
    /// long timestamps in FileRecord3 and UploadedFileRecord.
    /// </summary>
    internal sealed class SyncFileRecord
    {
        string name;

        [JsonProperty("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        string groupId;

        [JsonProperty("group_id")]
        public string GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }


        string lastModified;

        [JsonProperty("last_modified")]
        public string LastModified
        {
            get { return lastModified; }
            set { lastModified = value; }
        }


        string path;

        [JsonProperty("path")]
        public string Path
        {
            get { return path; }
            set { path = value; }
        }


        string checksum;

        [JsonProperty("checksum")]
        public string Checksum
        {
            get { return checksum; }
            set { checksum = value; }
        }


        long size;

        [JsonProperty("size")]
        public long Size
        {
            get { return size; }
            set { size = value; }
        }


        /// <summary>
        /// Computed on each read and excluded from serialization, so it never round-trips back to
        /// the service.
        /// </summary>
        [JsonIgnore]
        public DateTime? ParsedLastModified
        {
            get
            {
                // TryParse uses the current culture, so the same text can parse differently on
                // machines with other regional settings.
                if (System.DateTime.TryParse(this.LastModified, out var parsedDate))
                    return parsedDate;

                // A null, empty or unparseable LastModified yields null instead of an exception,
                // so callers must handle a missing date.
                return null;
            }
        }
    }

    /// <summary>
    /// Outcome of one upload. It has no JSON attributes, so it is filled in code, not deserialized
    /// from a payload.
    /// </summary>
    internal sealed class UploadResult
    {
        string eTag;

        public string ETag
        {
            get { return eTag; }
            set { eTag = value; }
        }


        System.DateTimeOffset lastModified;

        public System.DateTimeOffset LastModified
        {
            get { return lastModified; }
            set { lastModified = value; }
        }


        string versionId;

        public string VersionId
        {
            get { return versionId; }
            set { versionId = value; }
        }


        byte[] contentHash;

        public byte[] ContentHash
        {
            get { return contentHash; }
            set { contentHash = value; }
        }

        /// <summary>
        /// Defaults to false, so a result whose Success flag is never set reads as a failed upload.
        /// </summary>
        bool success;

        public bool Success
        {
            get { return success; }
            set { success = value; }
        }
    }

    /// <summary>
    /// Folder listing that holds both the subfolder names and the Azure blob items directly under
    /// it.
    /// </summary>
    internal class BlobFolder
    {
        string id;

        public string Id
        {
            get { return id; }
            set { id = value; }
        }


        string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        long size;

        public long Size
        {
            get { return size; }
            set { size = value; }
        }

        System.DateTime lastModified;

        public DateTime LastModified
        {
            get { return lastModified; }
            set { lastModified = value; }
        }


        System.DateTime createdOn;

        public DateTime CreatedOn
        {
            get { return createdOn; }
            set { createdOn = value; }
        }


        string contentType;

        public string ContentType
        {
            get { return contentType; }
            set { contentType = value; }
        }


        string eTag;

        public string ETag
        {
            get { return eTag; }
            set { eTag = value; }
        }


        IDictionary<string, string> metadata;

        public IDictionary<string, string> Metadata
        {
            get { return metadata; }
            set { metadata = value; }
        }


        string versionId;

        public string VersionId
        {
            get { return versionId; }
            set { versionId = value; }
        }

        public string ContentEncoding { get; set; }

        public byte[] ContentHash { get; set; }


        string accessTier;

        public string AccessTier
        {
            get { return accessTier; }
            set { accessTier = value; }
        }


        string path;

        public string Path
        {
            get { return path; }
            set { path = value; }
        }


        string permission;

        public string Permission
        {
            get { return permission; }
            set { permission = value; }
        }


        /// <summary>
        /// Both lists start empty, so a freshly built folder can be enumerated without a null check
        /// unless a setter replaces them with null.
        /// </summary>
        List<string> folders = new List<string>();

        public List<string> Folders
        {
            get { return folders; }
            set { folders = value; }
        }


        List<Azure.Storage.Blobs.Models.BlobItem> files = new List<Azure.Storage.Blobs.Models.BlobItem>();

        public List<Azure.Storage.Blobs.Models.BlobItem> Files
        {
            get { return files; }
            set { files = value; }
        }
    }

    /// <summary>
    /// Adds no members; it exists as a distinct type for the BlobFolder data.
    /// </summary>
    internal sealed class DetailedBlobFolder : BlobFolder
    {
    }

    /// <summary>
    /// Metadata for one stored blob, used to compare a remote file against a local one.
    /// </summary>
    internal sealed class BlobFileInfo
    {
        string eTag;

        public string ETag
        {
            get { return eTag; }
            set { eTag = value; }
        }


        System.DateTimeOffset lastModified;

        public System.DateTimeOffset LastModified
        {
            get { return lastModified; }
            set { lastModified = value; }
        }


        string versionId;

        public string VersionId
        {
            get { return versionId; }
            set { versionId = value; }
        }


        string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        string path;

        public string Path
        {
            get { return path; }
            set { path = value; }
        }


        /// <summary>
        /// Storage services return ETags wrapped in double quotes, for example "\"abc123\"" becomes
        /// "abc123". Trim strips quotes only at the ends.
        /// </summary>
        public string DerivedKey
        {
            get
            {
                var contentMd5 = ETag;
                // When there is no ETag, the result is null rather than an empty string, so
                // callers can tell missing apart from blank.
                if (contentMd5 == null)
                    return null;

                return contentMd5.Trim('\"');
            }
        }
    }

    /// <summary>
    /// Same JSON shape as FileRecord3. Changing a property name in one does not update the other.
    /// </summary>
    internal sealed class UploadedFileRecord
    {
        string name;

        [JsonProperty("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        long lastModified;

        [JsonProperty("lastModified")]
        public long LastModified
        {
            get { return lastModified; }
            set { lastModified = value; }
        }



        long uploaded;

        [JsonProperty("uploaded")]
        public long Uploaded
        {
            get { return uploaded; }
            set { uploaded = value; }
        }



        string path;

        [JsonProperty("path")]
        public string Path
        {
            get { return path; }
            set { path = value; }
        }



        string folderId;

        [JsonProperty("folder_id")]
        public string FolderId
        {
            get { return folderId; }
            set { folderId = value; }
        }


        string parentId;

        [JsonProperty("parent_id")]
        public string ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }
    }
}

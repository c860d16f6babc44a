using App;
using Talnelia._360Sync.Platform;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talnelia._360Sync.WindowsSync.Bridge.EndPoints
{
    /// <summary>
    /// UI bridge for S3 buckets: connects through AwsS3DataSource and lists buckets and folders,
    /// keeping one S3 client per connection id.
    /// </summary>
    public class AwsS3Bridge
    {
        private readonly Dictionary<string, S3Storage> _s3Clients = new Dictionary<string, S3Storage>();

        public UpsertConnectionResult UpsertConnection(CloudStorageConnectionSettings request)
        {
            var dataSource = new AwsS3DataSource(request);
            if (!AuthenticateHelper.AreCredentialsValid(dataSource, out string error))
            {
                return new UpsertConnectionResult { Success = false, DoNotAttemptReason = error };
            }
            return BridgeUtil.UpsertConnection(_s3Clients, Utils.GetBlobServiceClientKey(request), dataSource.InitializeIntegrationConnection());
        }

        /// <summary>Drops the cached client and connects again.</summary>
        public UpsertConnectionResult ResetConnection(CloudStorageConnectionSettings request)
        {
            _s3Clients.Remove(Utils.GetBlobServiceClientKey(request));
            return UpsertConnection(request);
        }

        public object GetS3Buckets(CloudStorageConnectionSettings settings)
        {
            return WithS3Client(settings, client => new
            {
                Success = true,
                Buckets = client.ListBuckets().OrderBy(n => n).Select(n => new { Id = n, Name = n })
            });
        }

        /// <summary>The folders at the bucket root, or under ParentFolderId; ids are keys without the trailing "/".</summary>
        public object GetFolders(GetFoldersInput input)
        {
            return WithS3Client(input.Settings, client =>
            {
                bool isRootFolder = string.IsNullOrEmpty(input.ParentFolderId);
                List<string> folders = isRootFolder ? client.ListNames(input.BucketName) : client.FindNames(input.ParentFolderId, input.BucketName);
                char[] separator = FolderHierarchyBuilder.AZURE_BLOB_FOLDER_SEPARATOR.ToCharArray();
                return new
                {
                    Success = true,
                    Folders = folders.Select(x => new { Id = x.TrimEnd(separator), Path = x, Name = x.TrimEnd(separator).Split(separator).Last() }).ToList(),
                    ParentFolderId = input.ParentFolderId,
                    FolderId = input.ParentFolderId
                };
            });
        }

        /// <summary>Creates the folder Name under ParentFolderId (or at the bucket root).</summary>
        public object CreateFolder(CreateFolderInput input)
        {
            return WithS3Client(input.Settings, client =>
            {
                string key = string.IsNullOrEmpty(input.ParentFolderId) ? input.Name : input.ParentFolderId.TrimEnd('/') + "/" + input.Name;
                return new { Success = true, FolderId = client.GetValue(key, input.BucketName).Key };
            });
        }

        private object WithS3Client(CloudStorageConnectionSettings settings, Func<S3Storage, object> withInstance)
            => BridgeUtil.WithConnection(_s3Clients, settings, UpsertConnection, withInstance);

        public class GetFoldersInput
        {
            public CloudStorageConnectionSettings Settings { get; set; }
            public string BucketName { get; set; }
            public string ParentFolderId { get; set; }
        }

        public class CreateFolderInput : GetFoldersInput
        {
            public string Name { get; set; }
        }
    }
}

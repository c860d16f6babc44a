/*
 * Gives a bridge layer access to Azure Blob Storage. It validates connection settings, keeps one
 * BlobStorageService per connection key, and lists containers and folder names through those
 * services. UpsertConnection checks credentials before BridgeUtil updates the shared dictionary.
 * The listing methods go through WithAzureBlobClient, which hands the dictionary, the settings and
 * UpsertConnection to BridgeUtil.WithConnection. Results are anonymous objects carrying a Success
 * flag.
 */
using App;
using Talnelia._360Sync.Platform;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talnelia._360Sync.WindowsSync.Bridge.EndPoints
{
    public class AzureBlobBridge
    {
        /// <summary>
        /// Per-instance cache of services, keyed by Utils.GetBlobServiceClientKey(request) and
        /// shared by every call on this bridge.
        /// </summary>
        private Dictionary<string, BlobStorageService> _blobServiceClient;

        public AzureBlobBridge()
        {
            _blobServiceClient = new Dictionary<string, BlobStorageService>();
        }
        public UpsertConnectionResult UpsertConnection(CloudStorageConnectionSettings request)
        {
            var azSettings = new AzureBlobDataSource(request);
            string error;
            // When the credentials fail, the method returns Success false with the error text as
            // DoNotAttemptReason, and the dictionary is left untouched.
            if (!AuthenticateHelper.AreCredentialsValid(azSettings, out error))
            {
                var errorResult = new UpsertConnectionResult();
                errorResult.Success = false;
                errorResult.DoNotAttemptReason = error;
                return errorResult;
            }

            var result = BridgeUtil.UpsertConnection(_blobServiceClient, Utils.GetBlobServiceClientKey(request),
                azSettings.SaveSettingsOnLocalMachine, azSettings.Enabled);
            return result;
        }

        public UpsertConnectionResult ResetConnection(CloudStorageConnectionSettings request)
        {
            return BridgeUtil.ResetConnection(this, request);
        }

        public object GetBlobContainers(CloudStorageConnectionSettings settings)
        {
            return WithAzureBlobClient(settings, client =>
            {
                var containers = client.ListContainers();

                return new
                {
                    Success = true,
                    Containers = (containers != null ? containers : Enumerable.Empty<string>()).OrderBy(n => n).Select(n => new { Id = n, Name = n })
                };
            });
        }

        public object GetFolders(GetFoldersInput input)
        {
            return WithAzureBlobClient(input.Settings, client =>
            {
                // A null or empty parent means the root, which is listed with ListNames. Any other
                // parent goes through FindNames with the container.
                bool isRootFolder = String.IsNullOrEmpty(input.ParentFolderId);
                List<string> folders;

                try
                {
                    folders = isRootFolder ? client.ListNames(input.ContainerName) : client.FindNames(input.ParentFolderId, input.ContainerName);
                }
                catch (Exception ex)
                {
                    // Any listing failure is rethrown with a translated message naming the parent
                    // id, keeping the original exception as inner.
                    throw new Exception(Translator.Translate(MessageKeys.FolderLocationIsNotValid, input.ParentFolderId), ex);
                }

                var foldersWithIds = folders.Select(x =>
                {
                    // Id drops trailing separators from the path, and Name is the last segment of
                    // that trimmed path. For example, a path with segments x and y ending in a
                    // separator yields Name y.
                    var separator = FolderHierarchyBuilder.AZURE_BLOB_FOLDER_SEPARATOR.ToCharArray();
                    return new { Id = x.TrimEnd(separator), Path = x, Name = x.TrimEnd(separator).Split(separator).Last() };
                }).ToList();

                return new
                {
                    Success = true,
                    Folders = isRootFolder
                        ? foldersWithIds.OrderByDescending(x => x.Path).ToList()
                        : foldersWithIds,
                    ParentFolderId = input.ParentFolderId,
                    FolderId = input.ParentFolderId
                };
            });
        }

        private object WithAzureBlobClient(CloudStorageConnectionSettings settings, Func<BlobStorageService, object> withInstance)
        {
            return BridgeUtil.WithConnection(_blobServiceClient, settings, UpsertConnection, withInstance);
        }

        public class GetFoldersInput: InputBase
        {
            public string ParentFolderId { get; set; }
            public string ContainerName { get; set; }
        }

        public class CreateFolderInput : InputBase
        {
            public string ParentFolderId { get; set; }
            public string ContainerName { get; set; }
            public string Name { get; set; }
        }

        public abstract class InputBase {
            public CloudStorageConnectionSettings Settings { get; set; }
        }
    }
}

/*
 * Keeps a cache of FolderClient instances keyed by connection id and offers folder listing and
 * folder creation over those clients. UpsertConnection and ResetConnection first validate the
 * settings against the Egnyte requirements. If validation fails, they return an
 * UpsertConnectionResult that carries the error instead of registering a client. GetFolders and
 * CreateFolder go through WithConnection, which hands BridgeUtil the cache, the settings and
 * UpsertConnection before running the callback on a client. Folder results are anonymous objects
 * with a Success flag.
 */
using App;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talnelia._360Sync.Platform
{
    public class EgnyteBridge
    {
        /// <summary>
        /// Shared by every call on this instance and passed to BridgeUtil by each upsert and
        /// WithConnection call.
        /// </summary>
        Dictionary<string, FolderClient> Connections;
        public EgnyteBridge()
        {
            this.Connections = new Dictionary<string, FolderClient>();
        }
        public UpsertConnectionResult UpsertConnection(EgnyteConnectionSettings settings)
        {
            var BridgeConn = new EgnyteIntegration(settings);
            string ConnectionStringError;
            if (!GlobalUtils.ValidateConnectionString(BridgeConn, Extension.IntegrationExtensions.Requirements.Egnyte, null, out ConnectionStringError))
            {
                var badConnResult = new UpsertConnectionResult();
                // The Success value comes from a feature flag, so a result with a validation error
                // can still report success; DoNotAttemptReason always holds the error text.
                badConnResult.Success = FeatureFlags.Get(20832) != 0;
                badConnResult.DoNotAttemptReason = ConnectionStringError;
                return badConnResult;
            }
            else
            {
                return BridgeUtil.UpsertConnection<FolderClient>(this.Connections, settings.ConnectionId, EgnyteConnectionInitializer.Create(BridgeConn, FeatureFlags.Get(20836) != 0), BridgeConn.connectionRequired);
            }
        }
        public UpsertConnectionResult ResetConnection(EgnyteConnectionSettings settings)
        {
            var BridgeConn = new EgnyteIntegration(settings);
            string ConnectionStringError;
            if (!GlobalUtils.ValidateConnectionString(BridgeConn, Extension.IntegrationExtensions.Requirements.Egnyte, null, out ConnectionStringError))
            {
                var badConnResult = new UpsertConnectionResult();
                badConnResult.Success = FeatureFlags.Get(20840) != 0;
                badConnResult.DoNotAttemptReason = ConnectionStringError;
                return badConnResult;
            }
            else
            {
                // Connection state is saved before the client is upserted again; apart from this
                // step and the flag numbers, this method matches UpsertConnection.
                BridgeConn.SaveConnectionState();
                return BridgeUtil.UpsertConnection<FolderClient>(this.Connections, settings.ConnectionId, EgnyteConnectionInitializer.Create(BridgeConn, FeatureFlags.Get(20844) != 0), BridgeConn.connectionRequired);
            }
        }

        private object WithConnection(EgnyteConnectionSettings settings, Func<FolderClient, object> callClient)
        {
            // UpsertConnection is passed as a delegate so BridgeUtil can set up a client for these
            // settings on demand.
            return BridgeUtil.WithConnection<EgnyteConnectionSettings, FolderClient>(this.Connections, settings, this.UpsertConnection, callClient, FeatureFlags.Get(20848) != 0);
        }

        public abstract class InputBase
        {
            public EgnyteConnectionSettings Settings { get; set; }
        }

        public class GetFoldersInput : InputBase
        {
            public string ParentFolderId { get; set; }
        }

        public object GetFolders(GetFoldersInput input)
        {
            return this.WithConnection(input.Settings, StorageContext =>
            {
                var listing = new FolderListing();
                // A parent id equal to DefaultPath.Value selects the root, which is read with
                // GetFolder and a fixed table path rather than by id.
                bool isRoot = input.ParentFolderId == DefaultPath.Value;
                try
                {
                    listing = isRoot ? StorageContext.GetFolder(StringTable2.Get(33653)) : StorageContext.GetFolderById(input.ParentFolderId, FeatureFlags.Get(79284) != 0);
                }
                catch (Exception e)
                {
                    // Only errors whose message matches one specific code become a failed result
                    // with an empty folder list; any other exception is rethrown unchanged.
                    if (ErrorCodeComparer.Matches(e.Message, StringTable2.Get(85344)))
                    {
                        return new { Success = false, Folders = new List<object>() };
                    }
                    throw;
                }
                var folderList = (from folder in listing.Folders
                                  select new
                                  {
                                      FolderId = folder.FolderId,
                                      Path = folder.Path,
                                      Name = folder.Name,
                                      Linked = folder.Linked,
                                      HasSubfolders = folder.HasSubfolders
                                  }).ToList();
                // Only root listings are sorted by Path in descending order: paths "/A" and "/B"
                // come out as "/B", "/A". Child listings keep the client's order.
                var orderedFolders = isRoot ? folderList.OrderByDescending(f => f.Path).ToList() : folderList;
                return new { Success = true, Folders = orderedFolders, FolderId = listing.FolderId, Path = listing.Path };
            });
        }

        /// <summary>
        /// Inherits Settings and ParentFolderId, but CreateFolder reads only ParentFolderPath and
        /// Name.
        /// </summary>
        public class CreateFolderInput : GetFoldersInput
        {
            public string ParentFolderPath { get; set; }
            public string Name { get; set; }
        }

        public object CreateFolder(CreateFolderInput input)
        {
            return this.WithConnection(input.Settings, StorageContext =>
            {
                try
                {
                    var result = StorageContext.CreateLink(input.ParentFolderPath, input.Name);
                    // This exception is caught by the general handler below, which throws a new
                    // one with the same message.
                    if (!result.Success)
                    {
                        throw new Exception("Folder name already exists. Please try a different name.");
                    }

                    return new { Success = true, Folder = result };
                }
                catch (ApiErrorException e)
                {
                    // API errors return a failed result with the API message instead of
                    // propagating.
                    return new { Success = false, Message = e.Message };
                }
                catch (Exception)
                {
                    // Any other exception is replaced by one carrying the duplicate-name message,
                    // so the original message and type are not passed on.
                    throw new Exception("Folder name already exists. Please try a different name.");
                }
            });
        }
    }
}

/*
 * Exposes connection setup and folder browsing for a file-sharing data source, keeping clients in
 * a dictionary shared by every call on the instance. UpsertConnection and ResetConnection first
 * validate the settings through a freshly built data source. On failure they return a result
 * carrying the validator's message; otherwise BridgeUtil.UpsertConnection stores a client in
 * clientDict under a key derived from the settings. Every folder operation runs through
 * WithConnection, which hands clientDict, UpsertConnection and a handler to
 * BridgeUtil.WithConnection; the handler receives the client and builds the result object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;

namespace Talnelia._360Sync.Platform
{
    public partial class CitrixSharefileBridge
    {
        /// <summary>
        /// Clients keyed by SettingsKeyBuilder output, so settings that produce the same key share
        /// one entry.
        /// </summary>
        private Dictionary<string, ServiceClient2> clientDict;
        private Dictionary<string, List<AppGroup>> folderCache;

        public CitrixSharefileBridge()
        {
            clientDict = new Dictionary<string, ServiceClient2>();
            folderCache = new Dictionary<string, List<AppGroup>>();
        }

        public UpsertConnectionResult UpsertConnection(CitrixSharefileConnectionSettings settings)
        {
            var svc = new CitrixSharefileDataSource(settings);
            string error;
            // Validation runs before clientDict is touched, so settings that fail never reach the
            // client store.
            if (!ConnectionValidator.Invoke(svc, Knoll.Create(), null, out error))
            {
                UpsertConnectionResult res = UpsertConnectionResultFactory.Create();
                // The success flag comes from a feature-flag lookup rather than a literal, and the
                // validator's error text becomes the result message.
                UpsertConnectionResultSuccessSetter.Invoke(res, FeatureFlags.Get(20788) != 0);
                ResultMessageSetter.Invoke(res, error);
                return res;
            }
            return BridgeUtil.UpsertConnection<ServiceClient2>(
                clientDict,
                SettingsKeyBuilder.Invoke(settings),
                RequestFlagReader.Invoke(svc, FeatureFlags.Get(20792) != 0),
                FeatureFlags.Get(20796) != 0);
        }

        /// <summary>
        /// Same flow as UpsertConnection, except that connection data is saved once validation
        /// passes.
        /// </summary>
        public UpsertConnectionResult ResetConnection(CitrixSharefileConnectionSettings settings)
        {
            var svc = new CitrixSharefileDataSource(settings);
            string error;
            if (!ConnectionValidator.Invoke(svc, Knoll.Create(), null, out error))
            {
                UpsertConnectionResult res = UpsertConnectionResultFactory.Create();
                UpsertConnectionResultSuccessSetter.Invoke(res, FeatureFlags.Get(20800) != 0);
                ResultMessageSetter.Invoke(res, error);
                return res;
            }
            // Saving happens only after validation succeeds and before the client is stored, so
            // rejected settings are never persisted.
            svc.SaveConnectionData();
            return BridgeUtil.UpsertConnection<ServiceClient2>(
                clientDict,
                SettingsKeyBuilder.Invoke(settings),
                RequestFlagReader.Invoke(svc, FeatureFlags.Get(20804) != 0),
                FeatureFlags.Get(20808) != 0);
        }

        public class GetFolderInput
        {
            public CitrixSharefileConnectionSettings Settings { get; set; }
            public string FolderId { get; set; }
        }

        public class GetFolderNameInput
        {
            public CitrixSharefileConnectionSettings Settings { get; set; }
            public string FolderId { get; set; }
        }

        public class GetSubFoldersInput
        {
            public CitrixSharefileConnectionSettings Settings { get; set; }
            public string ParentFolderId { get; set; }
            public string SelectedFolderId { get; set; }
        }

        /// <summary>
        /// Inherits Settings and ParentFolderId; ParentFolderId is the folder the new one is
        /// created under.
        /// </summary>
        public class CreateFolderInput : GetSubFoldersInput
        {
            public string Name { get; set; }
        }

        public object GetFolder(GetFolderInput input) =>
            WithConnection(
                input.Settings,
                service =>
                {
                    // Rejects a null id before any service call is made.
                    if (input.FolderId == null)
                    {
                        throw ExceptionFactory.Create("GetFolder was given a request with a null FolderId");
                    }

                    FileItem item = service.GetItem(input.FolderId, FeatureFlags.Get(79248) != 0);
                    // Reduces the item to an (id, name) pair.
                    var pair = new Pair<string, string>(FileItemIdReader.Invoke(item), FileItemNameReader.Invoke(item));
                    return new ItemResult<bool, Pair<string, string>>(FeatureFlags.Get(79252) != 0, pair);
                }
            );

        public object GetRootFolders(CitrixSharefileConnectionSettings settings) =>
            WithConnection(
                settings,
                service =>
                {
                    int ok = FeatureFlags.Get(79240);
                    IEnumerable<FileItem> items = service.GetItems(FeatureFlags.Get(79244) != 0);
                    // ToList materialises the sorted pairs here, so the service items are read
                    // while the handler still runs.
                    return new Result<bool, List<Pair<string, string>>>(
                        ok != 0,
                        items
                            .OrderBy(f => FileItemNameReader.Invoke(f))
                            .Select(f => new Pair<string, string>(FileItemIdReader.Invoke(f), FileItemNameReader.Invoke(f)))
                            .ToList()
                    );
                }
            );

        public object GetSubFolders(GetSubFoldersInput input) =>
            WithConnection(
                input.Settings,
                service =>
                {
                    // Overwritten in every branch below; each branch builds history from
                    // SelectedFolderId.
                    List<string> history = EmptyListProvider.Empty;
                    // A null parent means the top of the tree: a single entry is returned, pairing
                    // the first item's folder name with a string-table label.
                    if (input.ParentFolderId == null)
                    {
                        history = BuildHistory(service, input.SelectedFolderId);
                        // First() throws InvalidOperationException if GetItems yields nothing.
                        string rootKey = FolderNameReader.Invoke(FolderIdConverter.Invoke(service.GetItems(FeatureFlags.Get(79256) != 0).First()));
                        return new FolderListResult<bool, List<Pair<string, string>>, List<string>>(
                            FeatureFlags.Get(79260) != 0,
                            ToList(new Pair<string, string>(rootKey, StringTable2.Get(313620))),
                            history
                        );
                    }

                    // When the converted parent id matches the string-table value, the top-level
                    // items are listed instead of shared items.
                    if (FlagChecker.Create(StringConverter.Invoke(input.ParentFolderId), StringTable2.Get(313643)))
                    {
                        history = BuildHistory(service, input.SelectedFolderId);
                        // OrderBy and Select are deferred, so this projection runs only when the
                        // result is enumerated, which can be after the handler returns.
                        IEnumerable<Pair<string, string>> items = service.GetItems(FeatureFlags.Get(79264) != 0)
                            .OrderBy(f => FileItemNameReader.Invoke(f))
                            .Select(f => new Pair<string, string>(FileItemIdReader.Invoke(f), FileItemNameReader.Invoke(f)));
                        return new FolderListResult<bool, IEnumerable<Pair<string, string>>, List<string>>(
                            FeatureFlags.Get(79268) != 0,
                            items,
                            history
                        );
                    }

                    // Any other parent id lists that folder's shared entries, sorted by entry
                    // name; the sequence stays lazy like the branch above.
                    IOrderedEnumerable<FileEntry> folders = service.GetSharedItems(input.ParentFolderId)
                        .OrderBy(f => FileEntryNameReader.Invoke(f));
                    history = BuildHistory(service, input.SelectedFolderId);
                    return new FolderListResult<bool, IEnumerable<Pair<string, string>>, List<string>>(
                        FeatureFlags.Get(79272) != 0,
                        folders.Select(f => new Pair<string, string>(ShareFileEntryIdReader.Invoke(f), FileEntryNameReader.Invoke(f))),
                        history
                    );
                }
            );

        public object CreateFolder(CreateFolderInput input) =>
            WithConnection(
                input.Settings,
                service =>
                {
                    // A null return from CreateItem is turned into an exception whose message
                    // comes from the string table. ParentFolderId is passed unchecked.
                    if (service.CreateItem(input.ParentFolderId, input.Name, StringTable2.Get(313650), FeatureFlags.Get(79276) != 0) == null)
                    {
                        throw ExceptionFactory.Create(StringTable2.Get(212245));
                    }
                    return new SuccessResult<bool>(FeatureFlags.Get(79280) != 0);
                }
            );

        /// <summary>
        /// Wraps one item in a new list, as used for the single root entry in GetSubFolders.
        /// </summary>
        private static List<T> ToList<T>(T item) => new List<T>() { item };

        /// <summary>
        /// Passes UpsertConnection as the routine that BridgeUtil can use to set up a client for
        /// these settings.
        /// </summary>
        private object WithConnection(CitrixSharefileConnectionSettings connection, Func<ServiceClient2, object> handler) =>
            BridgeUtil.WithConnection<CitrixSharefileConnectionSettings, ServiceClient2>(
                clientDict, connection, UpsertConnection, handler, FeatureFlags.Get(20812) != 0);
    }
}

/*
 * Adapts the base Procore endpoint to the API client's Executor. Every override except Connect
 * forwards its arguments to one Executor call and returns that call's result unchanged. Connect
 * first runs the base connection. It then takes the first company whose id equals the configured
 * project-or-company id and makes it the client's current company. GetItemDetails and
 * GetItemRecord pass that same configured id, plus the config's RequiresConnectionCheck flag, with
 * the item or file id.
 */
using System.Linq;
using static Talnelia._360Sync.WindowsSync.FileSync;
using WelvaVia.Logging;
using Newtonsoft.Json;

namespace App
{
    internal sealed class ProcoreEndPoint : ProcoreEndPointBase
    {
        public ProcoreEndPoint(ApiClient2 apiClient, Logger logger, Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config.ProcoreConfig config) : base(apiClient, logger, config)
        {
        }

        public override void Connect()
        {
            base.Connect();
            // LINQ First throws InvalidOperationException when no company matches, so Connect
            // fails instead of leaving the current company unset.
            ApiClient2CurrentCompanySetter.Set(apiClient, apiClient.GetCompanies().First(IsConfiguredCompany));
        }

        public override FolderItem GetRfiItem(long itemId, long revisionId = 0L)
        {
            // The revision id only becomes a flag: the default 0 passes false, any other value
            // passes true, e.g. GetRfiItem(5) calls FetchRecord(5, false, false).
            return apiClient.Executor.FetchRecord(itemId, revisionId != 0, false);
        }

        public override FolderItem GetOrCreateRfiItem(long parentId, string name)
        {
            return apiClient.Executor.FetchRecordByName(name, parentId, false, false);
        }

        public override bool HasItem(long fileId)
        {
            return apiClient.Executor.RecordExists(fileId);
        }

        public override bool IsItemReadOnly(long itemId)
        {
            return apiClient.Executor.TryDeleteRecord(itemId);
        }

        public override bool CanAttachFile(long itemId, string fileName)
        {
            return apiClient.Executor.TryUploadDocument(itemId, fileName);
        }

        public override bool CanDeleteFile(long fileId, string fileName)
        {
            return apiClient.Executor.TryUploadDocument(fileId, fileName);
        }

        public override void UpdateItemRevision(string path, long itemId, long fileId, long revisionId)
        {
            // Only path, itemId and fileId reach ReplicateRecord; revisionId is not forwarded.
            apiClient.Executor.ReplicateRecord(path, itemId, fileId);
        }

        public override FileVersion2 BuildFileEntry(string path, long itemId, FileEntry4 entry, FileSyncInfo syncInfo)
        {
            // entry and syncInfo are not forwarded; null takes the third argument's place.
            return apiClient.Executor.SubmitDocumentAsync(path, itemId, null, false, false);
        }

        public override FolderItem GetItemDetails(long itemId)
        {
            return apiClient.Executor.PostFileAttachment(ProcoreConfigProjectOrCompanyIdReader.Get(config), itemId, config.RequiresConnectionCheck);
        }

        public override FileVersion2 GetItemRecord(long fileId)
        {
            return apiClient.Executor.UploadDocument(ProcoreConfigProjectOrCompanyIdReader.Get(config), fileId, config.RequiresConnectionCheck);
        }

        /// <summary>
        /// Predicate for Connect: a group matches when its AppGroupIdReader value equals the configured
        /// ProcoreConfigProjectOrCompanyIdReader value, the same value passed to GetItemDetails and GetItemRecord.
        /// </summary>
        private bool IsConfiguredCompany(AppGroup group)
        {
            return AppGroupIdReader.Get(group) == ProcoreConfigProjectOrCompanyIdReader.Get(config);
        }
    }
}

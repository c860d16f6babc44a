/*
 * Maps each ProcoreEndPointBase override onto one apiClient.Executor call and returns that call's
 * result unchanged. Every call passes the project-or-company id read from config. Some calls also
 * pass boolean switches taken from ConstantTable entries. The record and detail reads first look
 * up a group id through the api client's current company.
 */
using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
using static Talnelia._360Sync.WindowsSync.FileSync;
using WelvaVia.Logging;

namespace App
{
    /// <summary>
    /// Every member hands its work to apiClient.Executor and resolves options from config on each
    /// call, so the provider itself keeps no cached state.
    /// </summary>
    internal sealed class ProcoreFileProvider : ProcoreEndPointBase
    {
        /// <summary>
        /// Adds nothing to the base constructor; the members below use the apiClient and config
        /// that it keeps.
        /// </summary>
        public ProcoreFileProvider(ApiClient2 apiClient, Logger logger, ProcoreConfig config) : base(apiClient, logger, config)
        {
        }
        public override FolderItem GetRfiItem(long itemId, long revisionId = 0)
        {
            // Each ConstantTable entry becomes a flag by comparing it with zero, so any nonzero
            // value gives true.
            return apiClient.Executor.FetchChildRecords(ProcoreConfigProjectOrCompanyIdReader.Resolve(config), itemId, ConstantTable.Get(18136) != 0, ConstantTable.Get(18140) != 0);
        }
        public override FolderItem GetOrCreateRfiItem(long projectId, string name)
        {
            // The name and projectId are forwarded as given, with a different pair of
            // ConstantTable switches from the child-record fetch.
            return apiClient.Executor.FetchRecordInFolder(ProcoreConfigProjectOrCompanyIdReader.Resolve(config), name, projectId, ConstantTable.Get(18144) != 0, ConstantTable.Get(18148) != 0);
        }
        public override bool HasItem(long recordId)
        {
            // The boolean returned is whatever RemoveRecord reports for this id.
            return apiClient.Executor.RemoveRecord(ProcoreConfigProjectOrCompanyIdReader.Resolve(config), recordId);
        }
        public override bool IsItemReadOnly(long itemId)
        {
            return apiClient.Executor.DeleteRecord(ProcoreConfigProjectOrCompanyIdReader.Resolve(config), itemId);
        }
        public override bool CanAttachFile(long itemId, string fileName)
        {
            return apiClient.Executor.TryUploadFile(ProcoreConfigProjectOrCompanyIdReader.Resolve(config), itemId, fileName);
        }
        public override bool CanDeleteFile(long recordId, string fileName)
        {
            // Sends the same arguments to the same executor method as CanAttachFile, so both
            // overrides give the same answer for the same id and file name.
            return apiClient.Executor.TryUploadFile(ProcoreConfigProjectOrCompanyIdReader.Resolve(config), recordId, fileName);
        }
        public override void UpdateItemRevision(string path, long itemId, long recordId, long revisionId)
        {
            // Only path, itemId and recordId reach the executor, along with the resolved id.
            apiClient.Executor.SyncLatestRecord(path, ProcoreConfigProjectOrCompanyIdReader.Resolve(config), itemId, recordId);
        }
        public override FileVersion2 BuildFileEntry(string path, long itemId, FileEntry4 entry, FileSyncInfo syncInfo)
        {
            // Hands the executor null in place of any file-entry data.
            return apiClient.Executor.SubmitDocument(path, ProcoreConfigProjectOrCompanyIdReader.Resolve(config), itemId, null, ConstantTable.Get(18152) != 0, ConstantTable.Get(18156) != 0);
        }
        public override FileVersion2 GetItemRecord(long recordId)
        {
            // Only record and detail reads pass config.RequiresConnectionCheck; the other lookups
            // send no such flag.
            return apiClient.Executor.UploadWithTag(AppGroupIdReader.Resolve(ApiClient2CurrentCompanyReader.Resolve(apiClient)), ProcoreConfigProjectOrCompanyIdReader.Resolve(config), recordId, config.RequiresConnectionCheck);
        }
        public override FolderItem GetItemDetails(long itemId)
        {
            // Resolves the group id the same way as GetItemRecord.
            return apiClient.Executor.UpdateRecord(AppGroupIdReader.Resolve(ApiClient2CurrentCompanyReader.Resolve(apiClient)), ProcoreConfigProjectOrCompanyIdReader.Resolve(config), itemId, config.RequiresConnectionCheck);
        }
    }
}

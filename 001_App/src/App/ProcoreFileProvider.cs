using Talnelia._360Sync.WindowsSync.EndPoints.ProcoreIntegration.Config;
using Talnelia._360Sync.WindowsSync.FileSync;
using WelvaVia.Logging;

namespace App
{
    /// <summary>
    /// Every member hands its work to Storage2.Operations and resolves options from Config2 on each
    /// call, so the provider itself keeps no cached state.
    /// </summary>
    internal sealed class ProcoreFileProvider : ProcoreEndPointBase
    {
        public ProcoreFileProvider(ApiClient2 apiClient, Logger logger, ProcoreConfig config) : base(apiClient, logger, config)
        {
        }
        public override FolderItem GetRfiItem(long itemId, long revisionId = 0)
        {
            // The two trailing flags are read from ConstantTable entries, and any nonzero entry
            // counts as true.
            return Storage2.Operations.FetchRfiItem(OptionSet44.Resolve(Config2), itemId, ConstantTable.Get(18136) != 0, ConstantTable.Get(18140) != 0);
        }
        public override FolderItem GetOrCreateRfiItem(long projectId, string name)
        {
            // The name goes before projectId here, which is the reverse of this method's own
            // parameter order.
            return Storage2.Operations.FetchOrCreateRfiItem(OptionSet44.Resolve(Config2), name, projectId, ConstantTable.Get(18144) != 0, ConstantTable.Get(18148) != 0);
        }
        public override bool HasItem(long recordId)
        {
            return Storage2.Operations.ItemExists(OptionSet44.Resolve(Config2), recordId);
        }
        public override bool IsItemReadOnly(long itemId)
        {
            return Storage2.Operations.IsReadOnly(OptionSet44.Resolve(Config2), itemId);
        }
        public override bool CanAttachFile(long itemId, string fileName)
        {
            return Storage2.Operations.CanAttach(OptionSet44.Resolve(Config2), itemId, fileName);
        }
        public override bool CanDeleteFile(long recordId, string fileName)
        {
            return Storage2.Operations.CanDelete(OptionSet44.Resolve(Config2), recordId, fileName);
        }
        public override void UpdateItemRevision(string path, long itemId, long recordId, long revisionId)
        {
            Storage2.Operations.UpdateRevision(path, OptionSet44.Resolve(Config2), itemId, recordId);
        }
        public override FileVersion2 BuildFileEntry(string path, long itemId, FileEntry4 entry, FileSyncInfo syncInfo)
        {
            return Storage2.Operations.CreateFileEntry(path, OptionSet44.Resolve(Config2), itemId, null, ConstantTable.Get(18152) != 0, ConstantTable.Get(18156) != 0);
        }
        public override FileVersion2 GetItemRecord(long recordId)
        {
            // Only record and detail reads pass Config2.RequiresConnectionCheck; the other lookups
            // send no such flag.
            return Storage2.Operations.FetchItemRecord(Marker108.Resolve(InstanceHolder1020.Resolve(Storage2)), OptionSet44.Resolve(Config2), recordId, Config2.RequiresConnectionCheck);
        }
        public override FolderItem GetItemDetails(long itemId)
        {
            return Storage2.Operations.FetchItemDetails(Marker108.Resolve(InstanceHolder1020.Resolve(Storage2)), OptionSet44.Resolve(Config2), itemId, Config2.RequiresConnectionCheck);
        }
    }
}

using System;
using Talnelia._360Sync.WindowsSync.EndPoints.TrimbleIntegration.Config;
using WelvaVia.Logging;

namespace App
{
    /// <summary>
    /// The provider the factory gives for the RFI service type. The RFI transfer it would run on
    /// (listing a project's RFIs as files and writing each as a report) is not part of this
    /// program, so every transfer call is refused with that reason; connecting and disconnecting
    /// do nothing.
    /// </summary>
    internal sealed class SecondaryFileSyncProvider : IFileSyncService
    {
        private readonly TrimbleConfig config;

        public SecondaryFileSyncProvider(ProjectSightClient client, Logger logger, TrimbleConfig config)
        {
            this.config = config;
        }

        public void Initialize() { }

        public void Disconnect() { }

        public bool IsFileChanged(bool compareContent, FileEntry4 sourceFile, FileEntry4 targetFile) => throw Refused();

        public DocumentFolder GetFolder(string folderPath, bool createIfMissing = true) => throw Refused();

        public FolderItem5 GetItem(string folderId, string itemName) => throw Refused();

        public bool ItemExists(string itemId) => throw Refused();

        public bool FolderExists(string folderPath) => throw Refused();

        public void DownloadFile(FileEntry4 file, string localPath) => throw Refused();

        public FileVersion UploadFile(string localPath, string folderPath, FileEntry4 existingFile, Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo syncInfo) => throw Refused();

        private NotSupportedException Refused() => new NotSupportedException("Transferring RFIs (service type " + config.ServiceType + ") is not available in this program.");
    }
}

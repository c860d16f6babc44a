/*
 * Declares an abstraction over vault server operations so that callers work with DTO types instead
 * of a client library. GetVaultConnection returns an untyped connection object, and each file and
 * folder method takes such an object as its first argument, while TestVaultConnection and
 * VerifyAcquireResults take none. Files and folders are addressed by long ids, string ids or path
 * strings, depending on the method.
 */
using System.Collections.Generic;

namespace Autodesk.Vault.Abstractions
{
    public interface IVaultApi
    {
        string VaultVersion { get; set; }

        /// <summary>
        /// Both the single file and the id array default to null, so a caller can pass whichever
        /// form it has.
        /// </summary>
        VaultAcquireFilesResultDto AcquireFiles(object connection, VaultFileDto file = null, long[] fileIds = null);
        VaultFolderDto AddFolder(object connection, string newFolderName, long parentId, bool isLibrary = false);
        /// <summary>
        /// By default an existing file is updated, the comment is empty and failures throw.
        /// </summary>
        VaultFileDto AddOrUpdateFile(object connection, string folderPath, string fileName, string newFilePath, VaultFileDto file = null, string comment = "", bool updateIfExists = true, bool throwException = true);
        void DeleteFile(object connection, VaultFileDto fileDto, bool deleteUnconditionally);
        void DeleteFolder(object connection, long folderId, bool deleteUnconditionally);
        /// <summary>
        /// Results are keyed by string, and by default subfolders are included and hidden items are
        /// left out.
        /// </summary>
        Dictionary<string, VaultFileDto> GetAllFilesInPath(object connection, string fullPath, bool includeSubfolders = true, bool includeHidden = false, bool throwErrors = true);
        VaultFolderDto[] GetAllFoldersInPath(object connection, string fullPath);
        VaultFileDto GetFileById(object connection, long processFileId);
        IEnumerable<VaultFileArray> GetFilesByHistoryType(object connection, long[] filesInFolder);
        VaultFolderDto GetFolderById(object connection, string folderId);
        VaultFolderDto GetFolderByPath(object connection, string folderId);
        List<VaultFolderDto> GetFoldersByParentId(object connection, long parentFolderId);
        List<VaultLifecycleState> GetLifecycleStates(object connection);
        List<VaultFolderDto> GetSubFolders(object connection, string parentFolderId);
        object GetVaultConnection(string server, string vaultName, bool useWindowsAuth, string username = null, string password = null);
        bool TestVaultConnection(string server, string vaultName, bool useWindowsAuth, string username = null, string password = null, bool showResultDialog = false);
        bool VerifyAcquireResults(object acquireResults, bool throwException = true);
    }
}

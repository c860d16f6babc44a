/*
 * VaultApi puts Vault web service calls and the shared Util helpers behind the IVaultApi
 * interface, converting every Vault result into DTOs through DtoMapper so callers never handle
 * Vault types directly. A connection travels through the interface as a plain object, and each
 * method casts it back to Connection to reach its WebServiceManager or to hand it to Util helpers.
 * File DTOs carry the original Vault file in SourceFile, which AddOrUpdateFile and AcquireFiles
 * cast back to File before calling Vault. The class keeps no state between calls apart from the
 * VaultVersion property.
 */
using Autodesk.Vault.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using VDF = Autodesk.DataManagement.Client.Framework;
using File = Autodesk.Connectivity.WebServices.File;

namespace Talnelia.Autodesk.Vault2025
{
    public class VaultApi : IVaultApi
    {
        public string VaultVersion { get; set; } = "2023";

        public VaultApi() { }

        public bool TestVaultConnection(string server, string vaultName, bool useWindowsAuth, string username = null, string password = null, bool showResultDialog = false)
        {
            return Util.Methods.TestVaultConnection(server, vaultName, useWindowsAuth, username, password, showResultDialog);
        }

        /// <summary>
        /// The value is returned as object, yet every other method here casts its connection
        /// argument to Connection, so only an object of that type can be passed back into them.
        /// </summary>
        public object GetVaultConnection(string server, string vaultName, bool useWindowsAuth, string username = null, string password = null)
        {
            return Util.Methods.GetVaultConnection(server, vaultName, useWindowsAuth, username, password);
        }

        public Dictionary<string, VaultFileDto> GetAllFilesInPath(object connection, string fullPath, bool includeSubfolders = true, bool includeHidden = false, bool throwErrors = true)
        {
            // Casting a null connection yields null, so the other methods would fail with
            // NullReferenceException on WebServiceManager; this method fails earlier with
            // ArgumentNullException instead.
            if (connection == null)
                throw new ArgumentNullException(nameof(connection));

            // The helper's keys are kept unchanged and each value is mapped to a VaultFileDto; the
            // keys stay unique because the source is already a dictionary.
            var vaultFilesDictionary = Util.API.GetAllFilesInPath(((Connection)connection).WebServiceManager, fullPath, includeSubfolders, includeHidden, throwErrors);

            // Convert the dictionary to a DTO format
            var convertedDictionary = vaultFilesDictionary.ToDictionary(
                kvp => kvp.Key,
                kvp => DtoMapper.ToVaultFileDto(kvp.Value)
            );

            return convertedDictionary;
        }

        public VaultFolderDto[] GetAllFoldersInPath(object connection, string fullPath)
        {
            var folders = Util.API.GetAllFoldersInPath(((Connection)connection).WebServiceManager, fullPath);
            return folders.Select(x => DtoMapper.ToVaultFolderDto(x)).ToArray();
        }

        public VaultFileDto AddOrUpdateFile(object connection, string folderPath, string fileName, string newFilePath, VaultFileDto file = null, string comment = "", bool updateIfExists = true, bool throwException = true)
        {
            // A null file leaves existingFile null, and the helper receives it unchanged; a
            // SourceFile of any type other than File throws InvalidCastException here.
            var existingFile = (File)file?.SourceFile;

            File savedFile = Util.FileManager.AddOrUpdateFile((Connection)connection, folderPath, fileName, newFilePath, existingFile, comment, updateIfExists, throwException);
            return DtoMapper.ToVaultFileDto(savedFile);
        }

        public VaultAcquireFilesResultDto AcquireFiles(object connection, VaultFileDto file = null, long[] fileIds = null)
        {
            // Files are fetched with the Download option. A given file becomes a one-element
            // array, otherwise null is passed, and fileIds is forwarded either way, so both
            // sources can be supplied together.
            VDF.Vault.Results.AcquireFilesResults acquireFilesResults = Util.FileManager.AcquireFiles((Connection)connection, VDF.Vault.Settings.AcquireFilesSettings.AcquisitionOption.Download, file != null ? new File[1] { (File)file.SourceFile } : null, fileIds);
            // The raw results are checked with throwing enabled before mapping, so the DTO is
            // built only after this check returns.
            Util.FileManager.VerifyAcquireResults(acquireFilesResults, true);
            return DtoMapper.ToVaultAcquireFilesResultDto(acquireFilesResults);
        }

        /// <summary>
        /// The argument must be the raw AcquireFilesResults, not the DTO returned by AcquireFiles,
        /// or the cast throws.
        /// </summary>
        public bool VerifyAcquireResults(object acquireResults, bool throwException = true)
        {
            return Util.FileManager.VerifyAcquireResults((VDF.Vault.Results.AcquireFilesResults)acquireResults, throwException);
        }

        public List<VaultFolderDto> GetSubFolders(object connection, string parentFolderId)
        {
            global::Autodesk.Connectivity.WebServices.DocumentService documentService = ((Connection)connection).WebServiceManager.DocumentService;
            List<VaultFolderDto> folders = new List<VaultFolderDto>();
            
            // A null or empty id returns a list holding only the root folder. Any other id must
            // parse as a long, so "abc" throws FormatException, and only direct children are asked
            // for because the flag is false.
            if (string.IsNullOrEmpty(parentFolderId))
            { 
                global::Autodesk.Connectivity.WebServices.Folder rootFolder =documentService.GetFolderRoot();
                folders.Add(DtoMapper.ToVaultFolderDto(rootFolder));
            }
            else
            {
                global::Autodesk.Connectivity.WebServices.Folder[] childFolders = documentService.GetFoldersByParentId(long.Parse(parentFolderId),false) ?? new global::Autodesk.Connectivity.WebServices.Folder[0];
                folders.AddRange(childFolders.Select(f => DtoMapper.ToVaultFolderDto(f)));
            }

            return folders;
        }

        public List<VaultLifecycleState> GetLifecycleStates(object connection)
        {
            // A null reply is swapped for an empty array so the query below yields an empty list;
            // each definition's StateArray is still read without a null check.
            var lifecycleDefinitions = ((Connection)connection).WebServiceManager.LifeCycleService.GetAllLifeCycleDefinitions() ?? Array.Empty<global::Autodesk.Connectivity.WebServices.LfCycDef>();

            // Each state becomes one entry whose DisplayText joins lifecycle and state names with
            // "~". For example, a lifecycle "Basic" with states "Work" and "Released" yields
            // "Basic~Released" and "Basic~Work", and sorting by DisplayText groups entries by
            // lifecycle name first.
            List<VaultLifecycleState> lifecycleStates = lifecycleDefinitions
                .Select(lifecycle => lifecycle.StateArray.Select(x => new VaultLifecycleState()
                { 
                    DisplayText = lifecycle.DispName + "~" + x.DispName,
                    LifecycleDefinitionId = lifecycle.Id, 
                    LifecycleStateName = x.DispName
                })).SelectMany(x => x) // Flattening the nested structure immediately
                 .OrderBy(x => x.DisplayText)
                 .ToList();

            return lifecycleStates;
        }

        public VaultFolderDto GetFolderById(object connection, string folderId)
        {
            var documentService = ((Connection)connection).WebServiceManager.DocumentService;

            // The service is fetched before this check, so a bad connection fails before an empty
            // id does; a non-numeric id throws FormatException from long.Parse.
            if (string.IsNullOrEmpty(folderId))
                throw new ArgumentException("Folder ID cannot be null or empty.", nameof(folderId));

            // Call the actual GetFolderById method from the service
            var folder = documentService.GetFolderById(long.Parse(folderId));

            return DtoMapper.ToVaultFolderDto(folder);
        }

        /// <summary>
        /// Despite its name, folderId holds a folder path that goes straight to GetFolderByPath,
        /// and the error message still refers to an ID.
        /// </summary>
        public VaultFolderDto GetFolderByPath(object connection, string folderId)
        {
            var documentService = ((Connection)connection).WebServiceManager.DocumentService;

            if (string.IsNullOrEmpty(folderId))
                throw new ArgumentException("Folder ID cannot be null or empty.", nameof(folderId));

            // Call the actual GetFolderByPath method from the service
            var folder = documentService.GetFolderByPath(folderId);

            return DtoMapper.ToVaultFolderDto(folder);
        }

        public VaultFolderDto AddFolder(object connection, string newFolderName, long parentId, bool isLibrary = false)
        {
            var documentService = ((Connection)connection).WebServiceManager.DocumentService;

            // Only the name is checked; parentId and isLibrary go to the service as given.
            if (string.IsNullOrEmpty(newFolderName))
                throw new ArgumentException("Folder ID cannot be null or empty.", nameof(newFolderName));

            // Call the actual AddFolder method from the service
            var folder = documentService.AddFolder(newFolderName, parentId, isLibrary);

            return DtoMapper.ToVaultFolderDto(folder);
        }

        public void DeleteFolder(object connection, long folderId, bool deleteUnconditionally)
        {
            var documentService = ((Connection)connection).WebServiceManager.DocumentService;

            // The flag selects between the unconditional and the regular hierarchy delete, and
            // both take the same folder id.
            if (deleteUnconditionally)
                documentService.DeleteFolderHierarchyUnconditional(folderId);
            else
                documentService.DeleteFolderHierarchy(folderId);
        }

        public void DeleteFile(object connection, VaultFileDto vaultFile, bool deleteUnconditionally)
        {
            global::Autodesk.Connectivity.WebServices.DocumentService documentService = ((Connection)connection).WebServiceManager.DocumentService;

            // The file is identified by its master id together with the folder it sits in, both
            // taken from the DTO.
            if (deleteUnconditionally)
                documentService.DeleteFileFromFolderUnconditional(vaultFile.MasterId, vaultFile.FolderId);
            else
                documentService.DeleteFileFromFolder(vaultFile.MasterId, vaultFile.FolderId);
        }

        public VaultFileDto GetFileById(object connection, long processFileId)
        {
            var documentService = ((Connection)connection).WebServiceManager.DocumentService;

            // Zero and negative ids are rejected before any service call, while a null reply from
            // the service comes back as null instead of a DTO.
            if (processFileId <= 0)
                throw new ArgumentException("File ID must be greater than zero.", nameof(processFileId));

            // Call the actual GetFileById method from the service
            var file = documentService.GetFileById(processFileId);

            if (file == null)
                return null;

            return DtoMapper.ToVaultFileDto(file);
        }

        public IEnumerable<VaultFileArray> GetFilesByHistoryType(
           object connection,
           long[] filesInFolder)
        {
            var documentService = ((Connection)connection).WebServiceManager.DocumentService;

            // A null or empty id array returns an empty sequence without calling the service.
            if (filesInFolder == null || filesInFolder.Length == 0)
                return Enumerable.Empty<VaultFileArray>(); // Return an empty list if no file IDs are provided

            // Use the actual DocumentService method to get files by history type
            var historyTypeFilter = global::Autodesk.Connectivity.WebServices.FileHistoryTypeOptions.GetLatestOnly;

            // GetLatestOnly limits the reply to the latest version of each given file before the
            // result is mapped into VaultFileArray objects.
            var fileByHistoryType = documentService.GetFilesByHistoryType(filesInFolder, historyTypeFilter);

            var historyFiles = DtoMapper.ToVaultFileArray(fileByHistoryType);
            
            return historyFiles;
        }

        public List<VaultFolderDto> GetFoldersByParentId(
           object connection,
           long parentFolderId)
        {
            var documentService = ((Connection)connection).WebServiceManager.DocumentService;

            // False requests direct children only. Unlike GetSubFolders, a parent id here never
            // falls back to the root.
            var folders = documentService.GetFoldersByParentId(parentFolderId, false);

            // A null reply becomes an empty list, so callers get a list even when the folder has
            // no children.
            if (folders == null)
            {
                return new List<VaultFolderDto>();
            }

            return folders.Select(f => DtoMapper.ToVaultFolderDto(f)).ToList();
        }
    }
}

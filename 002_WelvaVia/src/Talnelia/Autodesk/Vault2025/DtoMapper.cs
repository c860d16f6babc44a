/*
 * Converts Vault web-service File, Folder and FileArray objects, and the client framework's file
 * acquisition results, into the DTO types of the abstractions namespace, and rebuilds partial File
 * and Folder objects from those DTOs. Each method is a standalone static conversion with no shared
 * state, so the methods can be called in any order. ToVaultFileArray calls ToVaultFileDto for
 * every file, and ToVaultAcquireFilesResultDto calls ToVaultFileAcquisitionResultDto for every
 * result. The entity and file-array mappers return null when given null.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;

namespace Talnelia.Autodesk.Vault2025
{
    public static class DtoMapper
    {
        // Convert Autodesk File object to a DTO
        public static global::Autodesk.Vault.Abstractions.VaultFileDto ToVaultFileDto(global::Autodesk.Connectivity.WebServices.File file)
        {
            // A null file returns null, which ToVaultFileArray relies on to drop null entries.
            if (file == null)
                return null;

            return new global::Autodesk.Vault.Abstractions.VaultFileDto
            {
                Id = file.Id,
                Name = file.Name,
                FileSize = file.FileSize,
                Checksum = file.Cksum,
                FolderId = file.FolderId,
                FileLfCyc = new global::Autodesk.Vault.Abstractions.VaultLifecycleState
                {
                    // DisplayText is only the lifecycle definition id as text, so id 5 becomes "5"
                    // rather than a readable name.
                    DisplayText = file.FileLfCyc.LfCycDefId.ToString(),
                    LifecycleDefinitionId = file.FileLfCyc.LfCycDefId,
                    LifecycleStateName = file.FileLfCyc.LfCycStateName,
                    Consume = file.FileLfCyc.Consume
                },
                VersionNumber = file.VerNum,
                MasterId = file.MasterId,
                SourceFile = file
            };
        }

        // Convert Autodesk Folder object to a DTO
        public static global::Autodesk.Vault.Abstractions.VaultFolderDto ToVaultFolderDto(global::Autodesk.Connectivity.WebServices.Folder folder)
        {
            if (folder == null)
                return null;

            return new global::Autodesk.Vault.Abstractions.VaultFolderDto
            {
                // FullPath and FullName are both set from folder.FullName, so the two DTO
                // properties always hold the same string, and CreatedBy receives the creating
                // user's numeric id.
                Id = folder.Id,
                Name = folder.Name,
                FullPath = folder.FullName,
                CreatedBy = folder.CreateUserId,
                CreatedDate = folder.CreateDate,
                FullName = folder.FullName,
                FullUncName = folder.FullUncName,
                ParentId = folder.ParId,
                NumberOfChildFolders = folder.NumClds,
                LfCyc = folder.LfCyc == null ? null : new global::Autodesk.Vault.Abstractions.VaultLifecycleState
                {
                    // LifecycleStateName here is the state id as text, so state id 12 becomes
                    // "12", and Consume is not mapped for folders.
                    DisplayText = folder.LfCyc.LfCycDefId.ToString(),
                    LifecycleDefinitionId = folder.LfCyc.LfCycDefId,
                    LifecycleStateName = folder.LfCyc.LfCycStateId.ToString()
                }
            };
        }

        // Convert DTO back to Autodesk File object (if needed)
        public static global::Autodesk.Connectivity.WebServices.File FromVaultFileDto(global::Autodesk.Vault.Abstractions.VaultFileDto dto)
        {
            if (dto == null)
                return null;

            // Only Id, Name and FileSize are copied back, and every other File property keeps its
            // default, so this does not restore everything ToVaultFileDto read.
            return new global::Autodesk.Connectivity.WebServices.File
            {
                Id = dto.Id,
                Name = dto.Name,
                FileSize = dto.FileSize
            };
        }

        // Convert DTO back to Autodesk Folder object (if needed)
        public static global::Autodesk.Connectivity.WebServices.Folder FromVaultFolderDto(global::Autodesk.Vault.Abstractions.VaultFolderDto dto)
        {
            if (dto == null)
                return null;

            // Only Id and Name are restored, and every other Folder property keeps its default.
            return new global::Autodesk.Connectivity.WebServices.Folder
            {
                Id = dto.Id,
                Name = dto.Name
            };
        }
        /// <summary>
        /// Produces exactly one output entry for each input array, so output positions match input
        /// positions.
        /// </summary>
        internal static IEnumerable<global::Autodesk.Vault.Abstractions.VaultFileArray> ToVaultFileArray(global::Autodesk.Connectivity.WebServices.FileArray[] fileArrays)
        {
            if (fileArrays == null)
                return null;

            var list = new List<global::Autodesk.Vault.Abstractions.VaultFileArray>();

            foreach (var fileArray in fileArrays)
            {
                // A missing array, or one whose Files is null, still adds an entry, with Files
                // left null rather than empty, so later entries keep their positions.
                if (fileArray == null || fileArray.Files == null)
                {
                    // Handle empty FileArray gracefully
                    list.Add(new global::Autodesk.Vault.Abstractions.VaultFileArray { Files = null });
                    continue;
                }

                var files = new List<global::Autodesk.Vault.Abstractions.VaultFileDto>();

                foreach (var inputFile in fileArray.Files)
                {
                    // Null files inside an array are skipped, so input [f1, null, f2] yields a
                    // Files array of two DTOs.
                    var outputFile = ToVaultFileDto(inputFile);
                    if (outputFile != null)
                        files.Add(outputFile);
                }

                list.Add(new global::Autodesk.Vault.Abstractions.VaultFileArray
                {
                    Files = files.ToArray()
                });
            }

            // The list is fully built before returning, so the result does not depend on the input
            // array changing later.
            return list;
        }

        //Results
        public static global::Autodesk.Vault.Abstractions.VaultFileAcquisitionResultDto ToVaultFileAcquisitionResultDto(FileAcquisitionResult result)
        {
            return new global::Autodesk.Vault.Abstractions.VaultFileAcquisitionResultDto()
            {
                // FileName is null when the result carries no File.
                FileName = (result.File?.EntityName),
                // Map LocalPath to FilePathAbsoluteDto
                LocalPath = new global::Autodesk.Vault.Abstractions.FilePathAbsoluteDto
                {
                    // The LocalPath DTO is always created, and when result.LocalPath is null all
                    // four of its fields are null.
                    FullPath = result.LocalPath?.FullPath,
                    FileName = result.LocalPath?.FileName,
                    FileExtension = result.LocalPath?.FileExtension,
                    FolderPath = result.LocalPath?.FolderPath
                },
                // Convert enum to string for DTO
                AcquisitionOption = result.AcquisitionOption.ToString(),
                Status = result.Status.ToString(),
                Exception = result.Exception
            };
        }


        public static global::Autodesk.Vault.Abstractions.VaultAcquireFilesResultDto ToVaultAcquireFilesResultDto(AcquireFilesResults results)
        {
            return new global::Autodesk.Vault.Abstractions.VaultAcquireFilesResultDto()
            {
                IsCancelled = results.IsCancelled,
                
                FileResults = results.FileResults.Select(x => ToVaultFileAcquisitionResultDto(x)).ToList()
            };
        }
    }

}

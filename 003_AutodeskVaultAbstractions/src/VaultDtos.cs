using System;
using System.Collections.Generic;

namespace Autodesk.Vault.Abstractions
{
    /// <summary>
    /// A vault file as IVaultApi hands it over. SourceFile keeps the toolkit's own file object, so
    /// the implementation can cast it back when the DTO is passed in again.
    /// </summary>
    public class VaultFileDto
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public long FileSize { get; set; }
        public int Checksum { get; set; }
        public long FolderId { get; set; }
        public VaultLifecycleState FileLfCyc { get; set; }
        public int VersionNumber { get; set; }
        public long MasterId { get; set; }
        public object SourceFile { get; set; }
    }

    /// <summary>
    /// A vault folder as IVaultApi hands it over. LfCyc is null for a folder without lifecycle
    /// data.
    /// </summary>
    public class VaultFolderDto
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string FullPath { get; set; }
        public long CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string FullName { get; set; }
        public string FullUncName { get; set; }
        public long ParentId { get; set; }
        public int NumberOfChildFolders { get; set; }
        public VaultLifecycleState LfCyc { get; set; }
    }

    /// <summary>
    /// The versions of one file; Files is null when the server returned none.
    /// </summary>
    public class VaultFileArray
    {
        public VaultFileDto[] Files { get; set; }
    }

    /// <summary>
    /// A lifecycle state. Consume is true for a state whose files may be consumed (released).
    /// </summary>
    public class VaultLifecycleState
    {
        public string DisplayText { get; set; }
        public long LifecycleDefinitionId { get; set; }
        public string LifecycleStateName { get; set; }
        public bool Consume { get; set; }
    }

    /// <summary>
    /// The outcome of one acquire call: one entry per file, in the order the toolkit reports them.
    /// </summary>
    public class VaultAcquireFilesResultDto
    {
        public bool IsCancelled { get; set; }
        public List<VaultFileAcquisitionResultDto> FileResults { get; set; }
    }

    /// <summary>
    /// The outcome for one file; the toolkit's enums travel as their names.
    /// </summary>
    public class VaultFileAcquisitionResultDto
    {
        public string FileName { get; set; }
        public FilePathAbsoluteDto LocalPath { get; set; }
        public string AcquisitionOption { get; set; }
        public string Status { get; set; }
        public Exception Exception { get; set; }
    }

    /// <summary>
    /// A local path split into its parts.
    /// </summary>
    public class FilePathAbsoluteDto
    {
        public string FullPath { get; set; }
        public string FileName { get; set; }
        public string FileExtension { get; set; }
        public string FolderPath { get; set; }
    }
}

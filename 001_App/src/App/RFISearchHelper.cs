/*
 * Declares plain data holders for projects, cached items, attachments, RFI results, item filters
 * and a folder hierarchy, with no behavior of their own. ForgeProject is filled by
 * ForgeProjectResult.ProcessProjectResult, which sets every property except Folders and
 * LastUpdated.
 */
using Talnelia.Bim360.Forge;
using System;
using System.Collections.Generic;
using Talnelia.Bim360.Forge.HelperClasses;

namespace App
{
    public class ForgeProject
    {
        public string RawJsonResponse { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string Id { get; set; }
        public string SelfUrl { get; set; }
        /// <summary>
        /// Raw type string from the response; ProcessProjectResult passes it to its
        /// projectTypeHandler to compute ProjectType.
        /// </summary>
        public string ForgeType { get; set; }
        public ProjectType ProjectType { get; set; }
        public string RootFolderId { get; set; }
        public string HubId { get; set; }
        /// <summary>
        /// Not read directly from the response: it is the result of the projectTypeHandler1
        /// delegate given to ProcessProjectResult.
        /// </summary>
        public ProjectPlatform PlatformType { get; set; }
        /// <summary>
        /// ProcessProjectResult leaves this and LastUpdated at their default values.
        /// </summary>
        public List<ForgeFolder2> Folders { get; set; }

        public string ContainerId { get; set; }

        /// <summary>
        /// When the folder tree was last read into Folders.
        /// </summary>
        public DateTime LastUpdated { get; set; }
    }
    public class CachedItem
    {
        public string DisplayName { get; set; }
        public string Id { get; set; }
        public AttachmentType Type { get; set; }
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// Nullable, unlike CreateTime, so a missing modification time stays distinct from a real
        /// one.
        /// </summary>
        public DateTime? LastModifiedTime { get; set; }
        public List<FileMetadata2> Versions { get; set; }
        public string RfiId { get; set; }
        public string RfiTitle { get; set; }
    }
    public class Attachment4
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public AttachmentType Type { get; set; }
        public DateTime CreatedAt { get; set; }
        /// <summary>
        /// Nullable like DeletedAt, so an attachment can lack an update or deletion time.
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string DeletedBy { get; set; }
        public string Urn { get; set; }
    }
    internal class RFIResult
    {
        public List<Attachment4> Results { get; set; }
        public Pagination2 Pagination { get; set; }
    }
   
    public class ItemFilter
    {
        public List<string> Statuses { get; set; }
        public List<string> Assignees { get; set; }
        public bool ResponsesOnly { get; set; }
    }
    public class ConflictPolicy
    {
        public string ProjectId { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public List<object> ChildItems { get; set; }
        /// <summary>
        /// Child folders are ConflictPolicy nodes themselves, so the type forms a tree, while
        /// ChildItems holds untyped entries.
        /// </summary>
        public List<ConflictPolicy> ChildFolders { get; set; }
        public RFIFolderType FolderType { get; set; }
    }
}

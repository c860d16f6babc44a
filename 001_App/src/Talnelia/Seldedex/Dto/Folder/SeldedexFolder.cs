/*
 * Maps a folderVO element as a tree in which each folder lists its child folderVO elements in
 * Folders; inheriting DataListResponseBase lets any node carry error fields.
 */
namespace Talnelia.Seldedex.Dto.Folder
{
    using System.Xml.Serialization;
    using System;
    using System.Collections.Generic;
    using Talnelia.Seldedex.Dto.APIResponse;



    [Serializable()]
    [XmlType(AnonymousType = true)]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlRoot("folderVO")]
    public class SeldedexFolder : DataListResponseBase
    {
        public string FolderName { get; set; }

        public string FolderID { get; set; }

        public string ParentFolderID { get; set; }

        public bool IsMappedWithWorkset { get; set; }

        public int permissionId { get; set; }

        public bool IsActive { get; set; }

        [XmlElement("URI")]
        public string[] URI { get; set; }

        /// <summary>
        /// Nested folderVO elements repeat without a wrapper; HasSubFolders treats a null list and
        /// an empty one alike as having no children.
        /// </summary>
        [XmlElement("folderVO")]
        public List<SeldedexFolder> Folders { get; set; }

        public bool IsLocked { get; set; }

        /// <summary>
        /// True when the reply listed at least one child folder.
        /// </summary>
        [XmlIgnore]
        public bool HasSubFolders => Folders != null && Folders.Count > 0;
    }
}

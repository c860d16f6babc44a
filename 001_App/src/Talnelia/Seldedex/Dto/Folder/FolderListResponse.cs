namespace Talnelia.Seldedex.Dto.Folder
{
    using System;
    using Talnelia.Seldedex.Dto.APIResponse;
    using System.Xml.Serialization;



    /// <summary>
    /// Shares the seldedexDataList root with DocumentListsResponse, so the serializer type chosen
    /// decides which shape is read.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "seldedexDataList", IsNullable = false)]
    public class FolderListResponse : DataListResponseBase
    {
        /// <summary>
        /// Only the first top-level folderVO binds here; deeper folders come through Folders.
        /// </summary>
        [XmlElement("folderVO")]
        public SeldedexFolder RootFolder { get; set; }
    }
}

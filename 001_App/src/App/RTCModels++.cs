/*
 * Plain data holders: folder entries with a total count, and an upload's id, URL and content type.
 */
namespace App
{
    internal sealed class ProjectFileList
    {
        public FolderEntry[] ProjectFiles { get; set; }
        public int TotalCount { get; set; }
    }

    internal sealed class UploadInfo
    {
        public long Id { get; set; }
        public string UploadUrl { get; set; }
        public string UploadContentType { get; set; }
    }
}

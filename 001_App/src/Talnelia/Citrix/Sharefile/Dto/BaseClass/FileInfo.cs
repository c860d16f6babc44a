namespace Talnelia.Citrix.Sharefile.Dto.BaseClass
{
    /// <summary>
    /// A file of the file-sharing service as its API describes it.
    /// </summary>
    public class FileInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public long FileSizeBytes { get; set; }
    }
}

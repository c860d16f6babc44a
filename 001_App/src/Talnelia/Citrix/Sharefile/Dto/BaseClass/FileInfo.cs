namespace Talnelia.Citrix.Sharefile.Dto.BaseClass
{
    /// <summary>
    /// A file of the file-sharing service (named by FileShareApi's using alias).
    /// </summary>
    public class FileInfo
    {
    }
}

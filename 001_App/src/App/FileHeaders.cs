namespace App
{
    /// <summary>
    /// Response headers the storage service asks the download of a signed URL to use; none is read.
    /// </summary>
    internal sealed class FileHeaders
    {
    }
}

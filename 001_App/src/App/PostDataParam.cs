namespace App
{
    /// <summary>
    /// One form field of a multipart post; nothing makes one.
    /// </summary>
    internal sealed class PostDataParam
    {
    }
}

namespace App
{
    /// <summary>
    /// One form field of a multipart post: its name and text value.
    /// </summary>
    internal sealed class PostDataParam
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}

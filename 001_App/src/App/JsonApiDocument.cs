namespace App
{
    /// <summary>
    /// A JSON:API request document: one resource under "data". Property names are the wire
    /// names.
    /// </summary>
    internal sealed class JsonApiDocument
    {
        public ResourceData data { get; set; }
    }
}

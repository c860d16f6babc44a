namespace App
{
    /// <summary>
    /// One JSON:API resource: its attributes and its relationships. Property names are
    /// the wire names.
    /// </summary>
    internal sealed class ResourceData
    {
        public ExtensionHolder attributes { get; set; }

        public ResourceHolder relationships { get; set; }
    }
}

namespace App
{
    /// <summary>
    /// An item found at a path: its URN, its name and the path it was found at.
    /// </summary>
    public sealed class UrnReference
    {
        public string Urn { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }
    }
}

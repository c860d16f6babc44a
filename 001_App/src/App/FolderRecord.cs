namespace App
{
    /// <summary>
    /// One named entry of an issue lookup list (for example a company), with its type.
    /// </summary>
    internal sealed class FolderRecord
    {
        public string Name { get; set; }

        public string Type { get; set; }
    }
}

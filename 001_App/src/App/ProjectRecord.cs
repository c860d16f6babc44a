namespace App
{
    /// <summary>
    /// One named entry of an issue lookup list (for example a role), with its type.
    /// </summary>
    internal sealed class ProjectRecord
    {
        public string Name { get; set; }

        public string Type { get; set; }
    }
}

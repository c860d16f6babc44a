namespace App
{
    /// <summary>
    /// One end of a relationship: the entity's id, its type and the domain it belongs to.
    /// </summary>
    public sealed class EntityRef
    {
        public string Id { get; set; }

        public string Type { get; set; }

        public string Domain { get; set; }
    }
}

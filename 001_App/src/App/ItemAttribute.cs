namespace App
{
    /// <summary>
    /// One attribute definition of a project's items: its id, name, label and value.
    /// </summary>
    public sealed class ItemAttribute
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Value { get; set; }
    }
}

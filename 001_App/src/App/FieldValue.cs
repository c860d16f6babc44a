namespace App
{
    /// <summary>
    /// One field filter: the field's name and the value it must have.
    /// </summary>
    public sealed class FieldValue
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}

namespace App
{
    /// <summary>
    /// A location an RFI points at; shown by its name.
    /// </summary>
    public sealed class Summary
    {
        public string Name { get; set; }

        public override string ToString() => Name ?? string.Empty;
    }
}

namespace App
{
    /// <summary>
    /// A named value; NamePairEntry derives from it.
    /// </summary>
    internal class EntryRecord
    {
        internal EntryRecord(string name, string value)
        {
            Name = name;
            Value = value;
        }

        internal string Name { get; }

        internal string Value { get; }
    }
}

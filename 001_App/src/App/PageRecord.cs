namespace App
{
    /// <summary>
    /// A record of a page; PageRecordTypeHandle hands out its type handle and nothing else reads it.
    /// </summary>
    internal sealed class PageRecord
    {
    }
}

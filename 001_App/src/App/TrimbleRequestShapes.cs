namespace App
{
    // Request bodies the document client posts (anonymous objects in its code); the names are the
    // constructor's arguments.

    /// <summary>Token and item id posted to read an item's connection details.</summary>
    internal sealed class FolderRef3<T1, T2>
    {
        public FolderRef3(T1 token, T2 itemId) { this.token = token; this.itemId = itemId; }
        public T1 token { get; }
        public T2 itemId { get; }
    }

    /// <summary>Token and item id posted to a folder's address in the portfolio layout.</summary>
    internal sealed class FolderInfo5<T1, T2>
    {
        public FolderInfo5(T1 token, T2 itemId) { this.token = token; this.itemId = itemId; }
        public T1 token { get; }
        public T2 itemId { get; }
    }
}

namespace App
{
    // The reply shapes the bridges hand back to the UI (anonymous objects in the bridge code): a
    // success flag with the data, and the small records inside the data. The names follow the
    // readable bridges (success, data, Id, Name).

    /// <summary>Id and display name of one entry.</summary>
    internal sealed class Pair<T1, T2>
    {
        public Pair(T1 id, T2 name) { Id = id; Name = name; }
        public T1 Id { get; }
        public T2 Name { get; }
    }

    /// <summary>Success flag and the data of a bridge call.</summary>
    internal sealed class Result<T1, T2>
    {
        public Result(T1 success, T2 data) { this.success = success; this.data = data; }
        public T1 success { get; }
        public T2 data { get; }
    }

    /// <summary>Success flag, the data and a message for the user.</summary>
    internal sealed class ItemsResult<T1, T2, T3>
    {
        public ItemsResult(T1 success, T2 data, T3 message) { this.success = success; this.data = data; this.message = message; }
        public T1 success { get; }
        public T2 data { get; }
        public T3 message { get; }
    }

    /// <summary>Success flag and a message for the user.</summary>
    internal sealed class OperationResult4<T1, T2>
    {
        public OperationResult4(T1 success, T2 message) { this.success = success; this.message = message; }
        public T1 success { get; }
        public T2 message { get; }
    }

    /// <summary>Success flag and one name.</summary>
    internal sealed class NamedResult<T1, T2>
    {
        public NamedResult(T1 success, T2 name) { this.success = success; this.name = name; }
        public T1 success { get; }
        public T2 name { get; }
    }

    /// <summary>Success flag and one record.</summary>
    internal sealed class VersionResult<T1, T2>
    {
        public VersionResult(T1 success, T2 data) { this.success = success; this.data = data; }
        public T1 success { get; }
        public T2 data { get; }
    }

    /// <summary>Success flag, the entries of a folder and the names of its ancestors.</summary>
    internal sealed class FolderListResult<T1, T2, T3>
    {
        public FolderListResult(T1 success, T2 data, T3 ancestors) { this.success = success; this.data = data; this.ancestors = ancestors; }
        public T1 success { get; }
        public T2 data { get; }
        public T3 ancestors { get; }
    }

    /// <summary>One message entry.</summary>
    internal sealed class ItemWrapper<T>
    {
        public ItemWrapper(T message) { this.message = message; }
        public T message { get; }
    }

    /// <summary>One name entry.</summary>
    internal sealed class NameEntry<T>
    {
        public NameEntry(T name) { Name = name; }
        public T Name { get; }
    }

    /// <summary>Id and name of an entry that names both under other keys.</summary>
    internal sealed class ContentTypePair<T1, T2>
    {
        public ContentTypePair(T1 id, T2 name) { Id = id; Name = name; }
        public T1 Id { get; }
        public T2 Name { get; }
    }

    /// <summary>Id, name and collection id of an entry.</summary>
    internal sealed class CollectionEntry<T1, T2, T3>
    {
        public CollectionEntry(T1 id, T2 name, T3 collectionId) { Id = id; Name = name; CollectionId = collectionId; }
        public T1 Id { get; }
        public T2 Name { get; }
        public T3 CollectionId { get; }
    }

    /// <summary>Id, name and platform of a project.</summary>
    internal sealed class PlatformItem<T1, T2, T3>
    {
        public PlatformItem(T1 id, T2 name, T3 platform) { Id = id; Name = name; Platform = platform; }
        public T1 Id { get; }
        public T2 Name { get; }
        public T3 Platform { get; }
    }

    /// <summary>Name, id and folder flag of a folder entry.</summary>
    internal sealed class FolderItem2<T1, T2, T3>
    {
        public FolderItem2(T1 name, T2 id, T3 isFolder) { Name = name; Id = id; IsFolder = isFolder; }
        public T1 Name { get; }
        public T2 Id { get; }
        public T3 IsFolder { get; }
    }

    /// <summary>A filter with its label, key, initial state and choices.</summary>
    internal sealed class FilterEntry<T1, T2, T3, T4>
    {
        public FilterEntry(T1 label, T2 key, T3 selected, T4 options) { Label = label; Key = key; Selected = selected; Options = options; }
        public T1 Label { get; }
        public T2 Key { get; }
        public T3 Selected { get; }
        public T4 Options { get; }
    }

    /// <summary>An on/off filter with its label, key and initial state.</summary>
    internal sealed class FilterFlag<T1, T2, T3>
    {
        public FilterFlag(T1 label, T2 key, T3 selected) { Label = label; Key = key; Selected = selected; }
        public T1 Label { get; }
        public T2 Key { get; }
        public T3 Selected { get; }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Vault.Abstractions;
namespace App
{
    /// <summary>New empty list of vault folders.</summary>
    internal sealed class FolderListFactory
    {
        internal static List<VaultFolderDto> Create() => new List<VaultFolderDto>();
    }

    /// <summary>New empty list of audited records.</summary>
    internal sealed class GroupListFactory
    {
        internal static List<AuditedRecord> Call() => new List<AuditedRecord>();
    }

    /// <summary>Types of this program's assembly.</summary>
    internal sealed class GreenToken
    {
        internal static IEnumerable<Type> Invoke() => Assembly.GetExecutingAssembly().GetTypes();
    }

    /// <summary>Enumerator over a dictionary.</summary>
    internal sealed class DictionaryEnumeratorSource
    {
        internal static Dictionary<TKey, TValue>.Enumerator Invoke<TKey, TValue>(Dictionary<TKey, TValue> dictionary) => dictionary.GetEnumerator();
    }

    /// <summary>New empty list of ints.</summary>
    internal sealed class IdListFactory
    {
        internal static List<int> Get() => new List<int>();
    }

    /// <summary>Item of a list at an index.</summary>
    internal sealed class IndexedItemSelector
    {
        internal static T Invoke<T>(List<T> list, int index) => list[index];
    }

    /// <summary>New int array of a length.</summary>
    internal sealed class IntArrayFactory
    {
        internal static int[] Create(int length) => new int[length];

        internal static int[] CreateArray(int length) => Create(length);
    }

    /// <summary>New empty list of issue types.</summary>
    internal sealed class IssueTypeListFactory
    {
        internal static List<IssueType2> Invoke() => new List<IssueType2>();
    }

    /// <summary>Sets a dictionary entry.</summary>
    internal sealed class DictionaryValueSetter
    {
        internal static void Invoke<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, TValue value) => dictionary[key] = value;
    }

    /// <summary>Enumerator over a set.</summary>
    internal sealed class SetEnumeratorSource
    {
        internal static HashSet<T>.Enumerator Invoke<T>(HashSet<T> set) => set.GetEnumerator();
    }

    /// <summary>Whether a dictionary has a key.</summary>
    internal sealed class KeyPresence
    {
        internal static bool Invoke<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) => dictionary.ContainsKey(key);
    }

    /// <summary>Looks up a dictionary value by key.</summary>
    internal sealed class KeyLookup
    {
        internal static bool Invoke<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, ref TValue value) => dictionary.TryGetValue(key, out value);

        internal static bool TryGetValue<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, ref TValue value) => Invoke(dictionary, key, ref value);

        internal static bool TryGet<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, ref TValue value) => Invoke(dictionary, key, ref value);

        internal static bool Call<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, ref TValue value) => Invoke(dictionary, key, ref value);
    }

    /// <summary>New array of string pairs of a length.</summary>
    internal sealed class KeyValueArrayFactory
    {
        internal static KeyValuePair<string, string>[] CreateArray(int length) => new KeyValuePair<string, string>[length];
    }

    /// <summary>Moves a list enumerator to its next item.</summary>
    internal sealed class ListEnumeratorStepper
    {
        internal static bool Invoke<T>(ref List<T>.Enumerator enumerator) => enumerator.MoveNext();

        internal static bool Call<T>(ref List<T>.Enumerator enumerator) => Invoke(ref enumerator);
    }

    /// <summary>Adds an item to a collection.</summary>
    internal sealed class ListAdder
    {
        internal static void Invoke<T>(ICollection<T> collection, T item) => collection.Add(item);

        internal static void Add<T>(ICollection<T> collection, T item) => Invoke(collection, item);
    }

    /// <summary>Adds an item, or a range of items, to a list.</summary>
    internal sealed class ListAppender
    {
        internal static void Invoke<T>(ICollection<T> collection, T item) => collection.Add(item);

        internal static void Apply<T>(ICollection<T> collection, T item) => Invoke(collection, item);

        internal static void AppendRange<T>(List<T> list, IEnumerable<T> items) => list.AddRange(items);

        internal static void Append<T>(List<T> list, IEnumerable<T> items) => AppendRange(list, items);
    }

    /// <summary>Whether a collection holds an item.</summary>
    internal sealed class ListContains
    {
        internal static bool Invoke<T>(ICollection<T> collection, T item) => collection.Contains(item);
    }

    /// <summary>New empty list of string dictionaries.</summary>
    internal sealed class ListFactory
    {
        internal static List<Dictionary<string, string>> Create() => new List<Dictionary<string, string>>();
    }

    /// <summary>Adds a range of items to a list.</summary>
    internal sealed class ListRangeAdder
    {
        internal static void AddRange<T>(List<T> list, IEnumerable<T> items) => list.AddRange(items);
    }

    /// <summary>Items of a list as an array.</summary>
    internal sealed class ListToArray
    {
        internal static T[] Invoke<T>(List<T> list) => list.ToArray();
    }

    /// <summary>New empty list of custom attribute mappings.</summary>
    internal sealed class MappingListFactory
    {
        internal static List<CustomAttributeMapping> Invoke() => new List<CustomAttributeMapping>();
    }

    /// <summary>Adds a range of items to a list.</summary>
    internal sealed class ListRangeAppender
    {
        internal static void Invoke<T>(List<T> list, IEnumerable<T> items) => list.AddRange(items);
    }

    /// <summary>Clears a list.</summary>
    internal sealed class ListClearer
    {
        internal static void Call<T>(List<T> list) => list.Clear();
    }

    /// <summary>Items of an untyped list as a sequence of objects.</summary>
    internal sealed class ObjectSequence
    {
        internal static IEnumerable<object> From(ArrayList list) => list.Cast<object>();
    }

    /// <summary>Number of items of a list.</summary>
    internal sealed class PathResolver
    {
        internal static int Call<T>(List<T> list) => list.Count;
    }

    /// <summary>New empty list of drawing uploads.</summary>
    internal sealed class DrawingUploadListFactory
    {
        internal static List<DrawingUpload> Call() => new List<DrawingUpload>();
    }

    /// <summary>Looks up a dictionary value by key.</summary>
    internal sealed class PlatformCacheReader
    {
        internal static bool Invoke<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key, out TValue value) => dictionary.TryGetValue(key, out value);
    }
}

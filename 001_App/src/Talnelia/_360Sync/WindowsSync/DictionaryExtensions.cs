using System;
using System.Collections.Generic;

namespace Talnelia._360Sync.WindowsSync
{
    internal static class DictionaryExtensions
    {
        /// <summary>
        /// The value stored under key; when there is none, the one valueFactory makes for it,
        /// which is stored first.
        /// </summary>
        internal static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> valueFactory)
        {
            if (!dictionary.TryGetValue(key, out TValue value))
            {
                value = valueFactory(key);
                dictionary[key] = value;
            }
            return value;
        }
    }
}

/*
 * Immutable pair of an index and a key with value equality: Equals compares both fields through
 * the default comparers, GetHashCode combines their hashes, and ToString formats them with a
 * format string from the table.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace App
{
    internal sealed class KeyedPage<TIndex, TKey>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TIndex _index;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TKey _key;
        [DebuggerHidden]
        public KeyedPage(TIndex index, TKey key)
        {
            _index = index;
            _key = key;
        }

        public TIndex Index
        {
            get { return _index; }
        }

        public TKey Key
        {
            get { return _key; }
        }

        [DebuggerHidden]
        public override bool Equals(object value)
        {
            KeyedPage<TIndex, TKey> other = value as KeyedPage<TIndex, TKey>;
            // Reference identity check; a null or differently typed argument has already become
            // null through the as cast and falls through to the final return.
            if (this == other)
            {
                return ConstantTable.Get(2052) != 0;
            }

            if (other != null && EqualityComparer<TIndex>.Default.Equals(_index, other._index))
            {
                return EqualityComparer<TKey>.Default.Equals(_key, other._key);
            }

            return ConstantTable.Get(2048) != 0;
        }

        [DebuggerHidden]
        public override int GetHashCode()
        {
            // Computes (s*m1 + h(index))*m2 + h(key) with s, m1 and m2 read from the table, so
            // swapping the index and key values generally changes the hash.
            return (ConstantTable.Get(2056) * ConstantTable.Get(2060) + EqualityComparer<TIndex>.Default.GetHashCode(_index)) * ConstantTable.Get(2064) + EqualityComparer<TKey>.Default.GetHashCode(_key);
        }

        [DebuggerHidden]
        public override string ToString()
        {
            string format = StringTable.Get(5292);
            object[] args = ArrayFactory.Create(ConstantTable.Get(2068));
            args[ConstantTable.Get(2072)] = _index != null ? _index.ToString() : null;
            args[ConstantTable.Get(2076)] = _key != null ? _key.ToString() : null;
            return ProviderTextFormatter.Format(null, format, args);
        }
    }
}

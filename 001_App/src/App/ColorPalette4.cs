/*
 * Holds a default color name and a set of allowed color strings, built once in the static
 * constructor from two string-table entries and a provided comparer.
 */
using System.Collections.Generic;

namespace App
{
    internal static class ColorPalette4
    {
        internal const string DefaultColor = "Green";

        internal static readonly HashSet<string> AllowedColors;

        static ColorPalette4()
        {
            HashSet<string> hashSet = StringSetFactory.Create(ComparerProvider.Invoke());
            SetHelpers.Add(hashSet, StringTable.Get(5523));
            SetHelpers.Add(hashSet, StringTable.Get(5548));
            AllowedColors = hashSet;
        }
    }
}

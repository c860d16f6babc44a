/*
 * Returns the same nine global StringTable ids as App.StringTable's Text01 to Text09, under Label
 * names, so matching numbers yield equal strings.
 */
namespace App
{
    internal static class StringTableAlt
    {
        /// <summary>
        /// Each getter queries the global table on every read, with no caching.
        /// </summary>
        public static string Label01 => global::StringTable.Get(258492);

        public static string Label02 => global::StringTable.Get(258507);

        public static string Label03 => global::StringTable.Get(258526);

        public static string Label04 => global::StringTable.Get(258545);

        public static string Label05 => global::StringTable.Get(258574);

        public static string Label06 => global::StringTable.Get(258589);

        public static string Label07 => global::StringTable.Get(6508);

        public static string Label08 => global::StringTable.Get(258610);

        public static string Label09 => global::StringTable.Get(258631);
    }
}

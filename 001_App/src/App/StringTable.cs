/*
 * Exposes global StringTable entries, either by id through Get or as nine fixed named properties.
 */
namespace App
{
    internal static class StringTable
    {
        /// <summary>
        /// Inside namespace App this class shadows the global one, so Get forwards the id unchanged
        /// to reach it; each property reads the table on every access.
        /// </summary>
        public static string Get(int id) => global::StringTable.Get(id);

        public static string Text01 => global::StringTable.Get(258492);

        public static string Text02 => global::StringTable.Get(258507);

        public static string Text03 => global::StringTable.Get(258526);

        public static string Text04 => global::StringTable.Get(258545);

        public static string Text05 => global::StringTable.Get(258574);

        public static string Text06 => global::StringTable.Get(258589);

        public static string Text07 => global::StringTable.Get(6508);

        public static string Text08 => global::StringTable.Get(258610);

        public static string Text09 => global::StringTable.Get(258631);
    }
}

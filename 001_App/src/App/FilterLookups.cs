/*
 * Static lookup tables built from StringTable entries when the class is first used: two four-entry
 * key-to-label dictionaries, a key list and a default label. Both dictionaries share the same four
 * labels in the same order.
 */
using System.Collections.Generic;
using System.Management;
using System.Net.Http;

namespace App
{
    internal static class FilterLookups
    {
        /// <summary>
        /// Collection initializers call Add, so two equal keys would make the type initializer
        /// throw.
        /// </summary>
        public readonly static Dictionary<string, string> AttachmentLabels = new Dictionary<string, string> { { StringTable.Get(228413), StringTable.Get(6485) }, { StringTable.Get(228436), StringTable.Get(228445) }, { StringTable.Get(228454), StringTable.Get(228479) }, { StringTable.Get(228500), StringTable.Get(228519) } };
        public readonly static Dictionary<string, string> SubmittalStatusLabels = new Dictionary<string, string> { { StringTable.Get(73811), StringTable.Get(6485) }, { StringTable.Get(127193), StringTable.Get(228445) }, { StringTable.Get(228538), StringTable.Get(228479) }, { StringTable.Get(228563), StringTable.Get(228519) } };
        public readonly static List<string> SubmittalStatusKeys = new List<string> { StringTable.Get(73811), StringTable.Get(127193), StringTable.Get(228538), StringTable.Get(228563) };
        public readonly static string DefaultLabel = StringTable.Get(228582);
    }
}

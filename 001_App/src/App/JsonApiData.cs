using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace App
{
    /// <summary>
    /// Reads the entries of one top-level member of a JSON-API reply. The member may hold an array
    /// or a single object; both come back as an array. A missing member gives an empty array.
    /// </summary>
    internal static class JsonApiData
    {
        internal static Dictionary<string, object>[] Entries(Dictionary<string, object> reply, string member)
        {
            if (reply == null || !reply.TryGetValue(member, out object value) || value == null)
            {
                return new Dictionary<string, object>[0];
            }
            if (value is ArrayList list)
            {
                return list.Cast<object>().Select(HttpRequestExtensions.ToDictionary).ToArray();
            }
            return new[] { value.ToDictionary() };
        }

        /// <summary>
        /// A text field inside the named part of an entry (for example its attributes).
        /// </summary>
        internal static string Field(Dictionary<string, object> entry, string part, string name)
        {
            return HttpRequestExtensions.GetValueOrDefault<string>(entry.GetDictionary(part), name);
        }
    }
}

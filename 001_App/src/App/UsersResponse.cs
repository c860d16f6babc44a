/*
 * Parses a JSON response text into a list of User2 objects and keeps the original text. Load reads
 * one entry of the parsed dictionary, accepts it as an array of objects or as one object wrapped
 * into an array, and then maps each object to a User2 by key lookups. The flow matches
 * AttributeMappingResponse.Load, apart from the target type and the ConstantTable values used when
 * wrapping.
 */
namespace App
{
    internal sealed class UsersResponse
    {
        private string rawJsonResponse;

        /// <summary>
        /// Replaced with a new list on each Load that gets past the empty check, and never appended
        /// to.
        /// </summary>
        private System.Collections.Generic.List<User2> users;

        public UsersResponse()
        {
        }


        public string RawJsonResponse
        {
            get
            {
                string result = this.rawJsonResponse;
                return result;
            }
            set
            {
                this.rawJsonResponse = value;
            }
        }

        public System.Collections.Generic.List<User2> Users
        {
            get
            {
                System.Collections.Generic.List<User2> result = this.users;
                return result;
            }
            set
            {
                this.users = value;
            }
        }

        internal void Load(string json)
        {
            // Null or empty text returns at once, so RawJsonResponse and Users keep the values
            // from any earlier Load, or stay null.
            bool flag = string.IsNullOrEmpty(json);
            if (flag)
            {
                return;
            }
            this.RawJsonResponse = json;
            // The list is cleared before parsing, so if anything below throws, Users is left empty
            // while RawJsonResponse already holds the new text.
            this.Users = new System.Collections.Generic.List<User2>();
            System.Collections.Generic.Dictionary<string, object> response = JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, object>>(this.RawJsonResponse);
            System.Collections.Generic.Dictionary<string, object>[] items;
            // Indexing a Dictionary throws KeyNotFoundException when the key is absent. A non-null
            // ArrayList marks an array value, which is turned back into text and deserialized
            // again as dictionaries.
            if (ArrayListCast.AsArrayList(response[StringTable.Get(121212)]) != null)
            {
                items = System.Linq.Enumerable.ToArray<System.Collections.Generic.Dictionary<string, object>>(JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, object>[]>(JsonHelper.ToStringOrEmpty(response[StringTable.Get(121212)])));
            }
            else
            {
                System.Collections.Generic.Dictionary<string, object> single = JsonHelper.Deserialize<System.Collections.Generic.Dictionary<string, object>>(JsonHelper.ToStringOrEmpty(response[StringTable.Get(121212)]));
                // In the single-object case the object is stored in an array whose size and slot
                // come from ConstantTable, so both shapes reach the same mapping.
                System.Collections.Generic.Dictionary<string, object>[] wrapped = DictionaryArrayFactory.CreateDictionaryArray(ConstantTable.Get(69272));
                wrapped[ConstantTable.Get(69276)] = single;
                items = wrapped;
            }
            // The lazy Select runs inside ToList. The three list properties are read as ArrayList,
            // and CompanyName is not set here.
            this.Users = System.Linq.Enumerable.ToList<User2>(System.Linq.Enumerable.Select<System.Collections.Generic.Dictionary<string, object>, User2>(items, item => new User2
            {
                RawJsonResponse = JsonHelper.ToStringOrEmpty(item),
                id = HttpRequestExtensions.GetValueOrDefault<string>(item, StringTable.Get(111219)),
                email = HttpRequestExtensions.GetValueOrDefault<string>(item, StringTable.Get(262565)),
                name = HttpRequestExtensions.GetValueOrDefault<string>(item, StringTable.Get(6642)),
                firstName = HttpRequestExtensions.GetValueOrDefault<string>(item, StringTable.Get(336080)),
                lastName = HttpRequestExtensions.GetValueOrDefault<string>(item, StringTable.Get(336099)),
                autodeskId = HttpRequestExtensions.GetValueOrDefault<string>(item, StringTable.Get(336116)),
                analyticsId = HttpRequestExtensions.GetValueOrDefault<string>(item, StringTable.Get(336137)),
                jobTitle = HttpRequestExtensions.GetValueOrDefault<string>(item, StringTable.Get(336160)),
                companyId = HttpRequestExtensions.GetValueOrDefault<string>(item, StringTable.Get(262576)),
                status = HttpRequestExtensions.GetValueOrDefault<string>(item, StringTable.Get(6508)),
                services = HttpRequestExtensions.GetValueOrDefault<System.Collections.ArrayList>(item, StringTable.Get(336177)),
                roleIds = HttpRequestExtensions.GetValueOrDefault<System.Collections.ArrayList>(item, StringTable.Get(336194)),
                products = HttpRequestExtensions.GetValueOrDefault<System.Collections.ArrayList>(item, StringTable.Get(274497))
            }));
        }
    }
}

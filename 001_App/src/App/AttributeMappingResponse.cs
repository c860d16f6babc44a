/*
 * Turns a JSON response text into a list of CustomAttributeMapping objects and keeps the original
 * text. Load reads one entry of the parsed dictionary and accepts it either as an array of objects
 * or as one object wrapped into an array. It then maps each object to a CustomAttributeMapping by
 * key lookups and stores each object's own JSON with it.
 */
namespace App
{
    internal sealed class AttributeMappingResponse
    {
        private string rawJsonResponse;

        private System.Collections.Generic.List<CustomAttributeMapping> customAttributeMappings;

        public AttributeMappingResponse()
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

        public System.Collections.Generic.List<CustomAttributeMapping> CustomAttributemappings
        {
            get
            {
                System.Collections.Generic.List<CustomAttributeMapping> result = this.customAttributeMappings;
                return result;
            }
            set
            {
                this.customAttributeMappings = value;
            }
        }

        internal void Load(string json)
        {
            // Null or empty text returns at once, so both properties keep the values from any
            // earlier Load, or stay null if there was none.
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            this.RawJsonResponse = json;
            // The list is cleared before parsing, so if anything below throws, it is left empty
            // while RawJsonResponse already holds the new text.
            this.CustomAttributemappings = new System.Collections.Generic.List<CustomAttributeMapping>();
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
                // A single object is placed into an array whose size and slot come from
                // ConstantTable values, so one mapping step serves both shapes.
                System.Collections.Generic.Dictionary<string, object>[] singleItemArray = DictionaryArrayFactory.CreateDictionaryArray(ConstantTable.Get(69264));
                singleItemArray[ConstantTable.Get(69268)] = single;
                items = singleItemArray;
            }
            // ToList runs the lazy Select here. Convert.ToBoolean gives false for a null string
            // and throws FormatException for text other than true or false in any letter case,
            // which ends Load early with the empty list from above.
            this.CustomAttributemappings = System.Linq.Enumerable.ToList<CustomAttributeMapping>(System.Linq.Enumerable.Select<System.Collections.Generic.Dictionary<string, object>, CustomAttributeMapping>(items, item => new CustomAttributeMapping
            {
                RawJsonResponse = JsonHelper.ToStringOrEmpty(item),
                Id = HttpRequestExtensions.GetValueOrDefault<string>(item, StringTable.Get(111219)),
                AttributeDefinitionId = HttpRequestExtensions.GetValueOrDefault<string>(item, StringTable.Get(270701)),
                MappedItemType = HttpRequestExtensions.GetValueOrDefault<string>(item, StringTable.Get(336005)),
                MappedItemId = HttpRequestExtensions.GetValueOrDefault<string>(item, StringTable.Get(336034)),
                IsRequired = System.Convert.ToBoolean(HttpRequestExtensions.GetValueOrDefault<string>(item, StringTable.Get(336059)))
            }));
        }
    }
}

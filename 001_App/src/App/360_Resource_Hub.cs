/*
 * Turns a JSON response into a list of FieldDefinition objects, with option lists attached to
 * fields of one data type. ParseJsonResponse stores the raw text and deserializes it into a
 * dictionary. It pulls one entry that may hold either an array or a single object, normalizes it
 * to an array and maps each element through ToFieldDefinition. ToFieldDefinition copies string
 * entries into a definition and calls BuildMetadata, which repeats the same array-or-single
 * handling on a nested option list. The remaining classes are plain holders for the parsed result.
 */
using System.Collections.Generic;
using System.Linq;
namespace App {
    /// <summary>
    /// Keeps the last parsed response text and its definitions; both stay null until
    /// ParseJsonResponse receives non-empty input.
    /// </summary>
    internal sealed class FieldLoader {
        private string rawJsonResponse;
        private List<FieldDefinition> customAttributeDefinitions;
        public FieldLoader() {
        }
        public string RawJsonResponse { get { return rawJsonResponse; } set { rawJsonResponse = value; } }
        public List<FieldDefinition> CustomAttributeDefinitions { get { return customAttributeDefinitions; } set { customAttributeDefinitions = value; } }
        /// <summary>
        /// Null or empty input returns before anything is assigned, so the previous RawJsonResponse
        /// and CustomAttributeDefinitions remain as they were.
        /// </summary>
        internal void ParseJsonResponse(string json) {
            if (string.IsNullOrEmpty(json)) {
                return;
            }
            RawJsonResponse = json;
            // The list is replaced before parsing, so if deserialization below throws, callers see
            // the new raw text with an empty list rather than the old definitions.
            CustomAttributeDefinitions = new List<FieldDefinition>();
            Dictionary<string, object> response = JsonHelper.Deserialize<Dictionary<string, object>>(RawJsonResponse);
            Dictionary<string, object>[] items;
            // The dictionary indexer throws KeyNotFoundException when the key is absent, so the
            // response must carry this entry. It is read as an array when
            // ArrayListCast.AsArrayList returns non-null, and otherwise as one object.
            if (ArrayListCast.AsArrayList(response[StringTable.Get(121212)]) != null) {
                // Re-serializes the entry and deserializes it as an array of dictionaries, so
                // every element reaches the mapping step in the same shape.
                items = System.Linq.Enumerable.ToArray(JsonHelper.Deserialize<Dictionary<string, object>[]>(JsonHelper.ToStringOrEmpty(response[StringTable.Get(121212)])));
            } else {
                // A lone object is wrapped in an array from DictionaryArrayFactory, placed at the
                // slot ConstantTable supplies, so the mapping below treats both shapes alike.
                Dictionary<string, object> item = JsonHelper.Deserialize<Dictionary<string, object>>(JsonHelper.ToStringOrEmpty(response[StringTable.Get(121212)]));
                Dictionary<string, object>[] single = DictionaryArrayFactory.CreateDictionaryArray(ConstantTable.Get(69280));
                single[ConstantTable.Get(69284)] = item;
                items = single;
            }
            // Each item becomes one FieldDefinition, in input order.
            CustomAttributeDefinitions = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select<Dictionary<string, object>, FieldDefinition>(items, ToFieldDefinition));
        }
        /// <summary>
        /// Returns null unless the field's data-type entry equals the marker string, which is also
        /// the key of the nested list inside the metadata entry.
        /// </summary>
        internal FieldMetadata BuildMetadata(Dictionary<string, object> field) {
            object metadata;
            object list;
            object optionValues;
            if (HttpRequestExtensions.GetValueOrDefault<string>(field, StringTable.Get(262461)) == StringTable.Get(156764)) {
                // Each lookup uses TryGetValue, so a missing key leaves its variable null instead
                // of throwing, and that value is what the next step converts and deserializes.
                field.TryGetValue(StringTable.Get(86714), out metadata);
                JsonHelper.Deserialize<Dictionary<string, object>>(JsonHelper.ToStringOrEmpty(metadata)).TryGetValue(StringTable.Get(156764), out list);
                JsonHelper.Deserialize<Dictionary<string, object>>(JsonHelper.ToStringOrEmpty(list)).TryGetValue(StringTable.Get(129076), out optionValues);
                List<FieldOption> options;
                Dictionary<string, object>[] items;
                // Same array-or-single normalization as ParseJsonResponse, applied here to the
                // option values.
                if (ArrayListCast.AsArrayList(optionValues) != null) {
                    items = System.Linq.Enumerable.ToArray(JsonHelper.Deserialize<Dictionary<string, object>[]>(JsonHelper.ToStringOrEmpty(optionValues)));
                } else {
                    Dictionary<string, object> item = JsonHelper.Deserialize<Dictionary<string, object>>(JsonHelper.ToStringOrEmpty(optionValues));
                    Dictionary<string, object>[] single = DictionaryArrayFactory.CreateDictionaryArray(ConstantTable.Get(69288));
                    single[ConstantTable.Get(69292)] = item;
                    items = single;
                }
                // An option's Value is read with the same key that ToFieldDefinition uses for a
                // definition's Id; the option's Id comes from a separate key.
                options = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select<Dictionary<string, object>, FieldOption>(items, (option) => new FieldOption() {
                    Value = HttpRequestExtensions.GetValueOrDefault<string>(option, StringTable.Get(111219)),
                    Id = HttpRequestExtensions.GetValueOrDefault<string>(option, StringTable.Get(96867))
                }));
                // Only the List part of the metadata is filled.
                return new FieldMetadata() {
                    List = new OptionList() {
                        Options = options
                    }
                };
            }
            return null;
        }
        /// <summary>
        /// Builds one definition from a response item and keeps that item's serialized form in
        /// RawJsonResponse.
        /// </summary>
        private FieldDefinition ToFieldDefinition(Dictionary<string, object> field) {
            FieldDefinition definition = new FieldDefinition();
            definition.RawJsonResponse = JsonHelper.ToStringOrEmpty(field);
            definition.Id = HttpRequestExtensions.GetValueOrDefault<string>(field, StringTable.Get(111219));
            definition.ContainerId = HttpRequestExtensions.GetValueOrDefault<string>(field, StringTable.Get(262343));
            definition.Title = HttpRequestExtensions.GetValueOrDefault<string>(field, StringTable.Get(6474));
            definition.Description = HttpRequestExtensions.GetValueOrDefault<string>(field, StringTable.Get(6485));
            // DataType uses the key that BuildMetadata tests, so Metadata is non-null only for
            // definitions of that one data type.
            definition.DataType = HttpRequestExtensions.GetValueOrDefault<string>(field, StringTable.Get(262461));
            // The required flag stays as the raw string from the response, not a bool.
            definition.IsRequiredDefault = HttpRequestExtensions.GetValueOrDefault<string>(field, StringTable.Get(262478));
            definition.Metadata = BuildMetadata(field);
            return definition;
        }
    }
    /// <summary>
    /// Holds one parsed field: string values as read from the response, plus optional option
    /// metadata.
    /// </summary>
    public sealed class FieldDefinition {
        private string rawJsonResponse;
        private string id;
        private string containerId;
        private string title;
        private string description;
        private string dataType;
        private string isRequiredDefault;
        private FieldMetadata metadata;
        public FieldDefinition() {
        }
        public string RawJsonResponse { get { return rawJsonResponse; } set { rawJsonResponse = value; } }
        public string Id { get { return id; } set { id = value; } }
        public string ContainerId { get { return containerId; } set { containerId = value; } }
        public string Title { get { return title; } set { title = value; } }
        public string Description { get { return description; } set { description = value; } }
        public string DataType { get { return dataType; } set { dataType = value; } }
        public string IsRequiredDefault { get { return isRequiredDefault; } set { isRequiredDefault = value; } }
        public FieldMetadata Metadata { get { return metadata; } set { metadata = value; } }
    }
    /// <summary>
    /// Wraps an OptionList; BuildMetadata produces one only for the single data type it checks.
    /// </summary>
    public sealed class FieldMetadata {
        private OptionList list;
        public FieldMetadata() {
        }
        public OptionList List { get { return list; } set { list = value; } }
    }
    public sealed class OptionList {
        private List<FieldOption> options;
        public OptionList() {
        }
        public List<FieldOption> Options { get { return options; } set { options = value; } }
    }
    /// <summary>
    /// One selectable option, holding a value string and its id.
    /// </summary>
    public sealed class FieldOption {
        private string value;
        private string id;
        public FieldOption() {
        }
        public string Value { get { return this.value; } set { this.value = value; } }
        public string Id { get { return id; } set { id = value; } }
    }
}

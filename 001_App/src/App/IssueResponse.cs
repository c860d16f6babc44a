/*
 * Turns a JSON response text into a list of Issue2 objects. ParseResponse stores the raw text,
 * deserializes the root object, normalizes one root entry that may hold either an array or a
 * single object into an array of dictionaries, and maps each entry through ToIssue. ToIssue copies
 * keyed values from each dictionary into a new Issue2 through setter helpers, and hands the nested
 * attribute list to ToIssueSummaries, which builds CustomAttribute2 objects in the same way.
 * Properties are written and read through helper delegates rather than by direct assignment.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace App
{
    internal sealed class IssueResponse
    {
        public string RawJsonResponse { get; set; }
        public List<Issue2> Issues { get; set; }

        internal void ParseResponse(string json)
        {
            // Null or empty input returns early, leaving RawJsonResponse and Issues with whatever
            // values they held before the call.
            if (StringNullOrEmptyChecker.Invoke(json))
            {
                return;
            }
            // The raw text is stored and Issues is reset to an empty list first, so if
            // deserialization below throws, Issues is left empty rather than holding an earlier
            // result.
            IssueResponseRawJsonResponseSetter.Invoke(this, json);
            IssuesBinder.Invoke(this, Issue2ListFactory.Invoke());
            // The root is parsed from the stored raw text read back through the reader helper, not
            // from the json argument directly.
            Dictionary<string, object> root = JsonHelper.Deserialize<Dictionary<string, object>>(IssueResponseRawJsonResponseReader.Invoke(this));
            Dictionary<string, object>[] items;
            // The same root entry can arrive as a JSON array, which deserializes to an ArrayList,
            // or as one object; both branches end with items as a dictionary array.
            if (ArrayListCast.AsArrayList(DictionaryValueReader.Get(root, StringTable.Get(121212))) != null)
            {
                // The value is turned back into text and deserialized again to get typed
                // dictionaries.
                items = JsonHelper.Deserialize<Dictionary<string, object>[]>(JsonHelper.ToStringOrEmpty(DictionaryValueReader.Get(root, StringTable.Get(121212)))).ToArray();
            }
            else
            {
                Dictionary<string, object> single = JsonHelper.Deserialize<Dictionary<string, object>>(JsonHelper.ToStringOrEmpty(DictionaryValueReader.Get(root, StringTable.Get(121212))));
                // A single object is wrapped in an array whose size, and the slot it goes into,
                // come from the constant table.
                Dictionary<string, object>[] wrapped = DictionaryArrayFactory.CreateDictionaryArray(ConstantTable.Get(69200));
                wrapped[ConstantTable.Get(69204)] = single;
                items = wrapped;
            }
            // Each dictionary becomes one Issue2, in source order, replacing the empty list set
            // above.
            IssuesBinder.Invoke(this, items.Select(ToIssue).ToList());
        }

        /// <summary>
        /// Round-trips the attribute list through text into dictionaries and creates one
        /// CustomAttribute2 per entry from keyed string values.
        /// </summary>
        internal List<CustomAttribute2> ToIssueSummaries(ArrayList attributes)
        {
            Dictionary<string, object>[] dictionaries = JsonHelper.Deserialize<Dictionary<string, object>[]>(JsonHelper.ToStringOrEmpty(attributes)).ToArray();
            return dictionaries.Select(dictionary =>
            {
                CustomAttribute2 attribute = new CustomAttribute2();
                CustomAttribute2IdSetter.Apply(attribute, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(111219)));
                CustomAttribute2TitleSetter.Apply(attribute, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(6474)));
                // The value assigner is applied twice with two different keys, in this order.
                CustomAttribute2ValueAssigner.Apply(attribute, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(96867)));
                CustomAttribute2ValueAssigner.Apply(attribute, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(6815)));
                return attribute;
            }).ToList();
        }

        /// <summary>
        /// Builds one Issue2 from a dictionary, keeping the dictionary's text form as its raw JSON
        /// and reading most fields by key as strings.
        /// </summary>
        private Issue2 ToIssue(Dictionary<string, object> dictionary)
        {
            Issue2 issue = new Issue2();
            Issue2RawJsonResponseSetter.Apply(issue, JsonHelper.ToStringOrEmpty(dictionary));
            IssueIdSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(111219)));
            Issue2DisplayIdSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(262125)));
            Issue2CreatedAtSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(258507)));
            Issue2UpdatedAtSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(262144)));
            Issue2CreatedBySetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(258526)));
            Issue2UpdatedBySetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(262163)));
            Issue2TitleSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(6474)));
            Issue2DescriptionSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(6485)));
            Issue2LocationDescriptionSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(262182)));
            Issue2DueDateSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(258492)));
            Issue2StatusSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(6508)));
            Issue2AssignedToSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(258589)));
            AssignedToTypeSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(262213)));
            // The answer is read from a nested dictionary under one key rather than from the top
            // level.
            Issue2AnswerSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(HttpRequestExtensions.GetDictionary(dictionary, StringTable.Get(262242)), StringTable.Get(98555)));
            Issue2OwnerSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(258574)));
            Issue2RootCauseIdSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(258631)));
            // Permitted statuses are kept as the ArrayList read from the dictionary, not
            // converted.
            Issue2PermittedStatusesSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<ArrayList>(dictionary, StringTable.Get(262275)));
            Issue2LbsLocationSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(258610)));
            Issue2IssueSubtypeIdSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(258545)));
            Issue2IssueTypeIdSetter.Apply(issue, HttpRequestExtensions.GetValueOrDefault<string>(dictionary, StringTable.Get(9195)));
            // The attribute array is converted with ToIssueSummaries before it is assigned.
            Issue2CustomAttributesSetter.Apply(issue, ToIssueSummaries(HttpRequestExtensions.GetValueOrDefault<ArrayList>(dictionary, StringTable.Get(262310))));
            return issue;
        }
    }
}

/*
 * Turns JSON replies into issue type, subtype and root cause objects. PopulateIssueTypes reads the
 * reply's "results" value as either a list or a single object, and mapIssuesTypes maps each entry,
 * passing its "subtypes" list to ParseSubtypes. Nested lists are serialized back to text and
 * deserialized again as dictionary arrays before their fields are read. RootCauseResponse.Load
 * finds the reply's results list and maps it through DeserializeTasksJson, and
 * RootCauseListResponse.Load reuses that path for a page. Each mapped item keeps its own JSON text
 * in RawJsonResponse.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace App
{
    /// <summary>
    /// Holds the issue types parsed from one reply, plus that reply's text; both stay null until
    /// PopulateIssueTypes gets a non-empty string.
    /// </summary>
    internal sealed class IssueTypeResponse
    {
        private string rawJson;
        private List<IssueType2> _issueTypes;

        public IssueTypeResponse()
        {
        }

        public string RawJsonResponse
        {
            get => rawJson;
            set => rawJson = value;
        }
        public List<IssueType2> IssueTypes
        {
            get => _issueTypes;
            set => _issueTypes = value;
        }


        internal void PopulateIssueTypes(string resposneString)
        {
            // A null or empty reply returns before anything is assigned, so earlier values (null
            // on a new object) remain.
            if (string.IsNullOrEmpty(resposneString)) return;

            RawJsonResponse = resposneString;
            IssueTypes = new List<IssueType2>();

           var data = JsonHelper.Deserialize<Dictionary<string,object>>(RawJsonResponse);
            Dictionary<string, object>[] json = null;
            // The dictionary indexer throws KeyNotFoundException if the reply has no "results"
            // key. A non-null AsArrayList result takes the array branch.
            if(ArrayListCast.AsArrayList(data["results"]) != null){
                // The results value is turned back into JSON text and read again as an array of
                // dictionaries, one per issue type.
                json = JsonHelper.Deserialize<Dictionary<string, object>[]>(JsonHelper.ToStringOrEmpty(data["results"])).ToArray();
            }
            else
            {
                // Any other results value is read as one object and wrapped in a one-element
                // array, so the Select below handles both shapes alike.
                var jsonObj = JsonHelper.Deserialize<Dictionary<string, object>>(JsonHelper.ToStringOrEmpty(data["results"]));
                json = new[] {jsonObj };
            }
                // Replaces the empty list assigned above; a results list of three entries gives
                // three IssueType2 objects in the same order.
                IssueTypes = json.Select(mapIssuesTypes).ToList();
        }

        /// <summary>
        /// Maps a subtypes list by the same text round trip. IsActive and IsReadOnly are read as
        /// strings here, while IssueType2.IsActive is read as a bool.
        /// </summary>
        internal List<IssueSubtype> ParseSubtypes(System.Collections.ArrayList resposneString)
        {
            var json = JsonHelper.Deserialize<Dictionary<string, object>[]>(JsonHelper.ToStringOrEmpty(resposneString)).ToArray();

            return json.Select(dictionary =>
            {
                var subtype = new IssueSubtype();
                subtype.Id = HttpRequestExtensions.GetValueOrDefault<string>(dictionary, "id");
                subtype.IssueTypeId = HttpRequestExtensions.GetValueOrDefault<string>(dictionary, "issueTypeId");
                subtype.Title = HttpRequestExtensions.GetValueOrDefault<string>(dictionary, "title");
                subtype.IsActive = HttpRequestExtensions.GetValueOrDefault<string>(dictionary, "isActive");
                subtype.OrderIndex = HttpRequestExtensions.GetValueOrDefault<int>(dictionary, "orderIndex");
                subtype.IsReadOnly = HttpRequestExtensions.GetValueOrDefault<string>(dictionary, "isReadOnly");
                return subtype;
            }).ToList();
        }

        /// <summary>
        /// Each issue type's RawJsonResponse is its own dictionary serialized, not the whole reply.
        /// Its subtypes come from ParseSubtypes, so each level is mapped by the same round trip.
        /// </summary>
        private IssueType2 mapIssuesTypes(Dictionary<string, object> dictionary)
        {
            return new IssueType2()
            {
                RawJsonResponse = JsonHelper.ToStringOrEmpty(dictionary),
                OrderIndex = HttpRequestExtensions.GetValueOrDefault<int>(dictionary, "orderIndex"),
                Id = HttpRequestExtensions.GetValueOrDefault<string>(dictionary, "id"),
                ContainerId = HttpRequestExtensions.GetValueOrDefault<string>(dictionary, "containerId"),
                Title = HttpRequestExtensions.GetValueOrDefault<string>(dictionary, "title"),
                StatusSet = HttpRequestExtensions.GetValueOrDefault<string>(dictionary, "statusSet"),
                IsActive = HttpRequestExtensions.GetValueOrDefault<bool>(dictionary, "isActive"),
                Subtypes = ParseSubtypes(HttpRequestExtensions.GetValueOrDefault<ArrayList>(dictionary, "subtypes"))
            };

        }
    }

    /// <summary>
    /// One issue type with its ordered subtypes; filled only by mapIssuesTypes in this code.
    /// </summary>
    public sealed class IssueType2
    {
        private string rawJson;
        private string _id;
        private string _containerId;
        private string _title;
        private string _statusSet;
        private List<IssueSubtype> _subtypes;
        private bool _isActive;
        private int _orderIndex;

        public string RawJsonResponse
        {
            get => rawJson;
            set => rawJson = value;
        }
        public string Id
        {
            get => _id;
            set => _id = value;
        }
        public string ContainerId
        {
            get => _containerId;
            set => _containerId = value;
        }
        public string Title
        {
            get => _title;
            set => _title = value;
        }
        public string StatusSet
        {
            get => _statusSet;
            set => _statusSet = value;
        }

        public List<IssueSubtype> Subtypes
        {
            get => _subtypes;
            set => _subtypes = value;
        }

        public bool IsActive { get => _isActive; set => _isActive = value; }
        public int OrderIndex { get => _orderIndex; set => _orderIndex = value; }
    }

    /// <summary>
    /// One subtype. IsActive and IsReadOnly hold the text value from the JSON rather than a bool.
    /// </summary>
    public sealed class IssueSubtype
    {
        private string _Id;
        private string _issueTypeId;
        private string _title;
        private string _isActive;
        private int _orderIndex;
        private string _isRedOnly;

        public string Id
        { get { return _Id; } set { _Id = value; } }
        public string IssueTypeId
        { get { return _issueTypeId; } set { _issueTypeId = value; } }
        public string Title
        { get { return _title; } set { _title = value; } }
        public string IsActive
        { get { return _isActive; } set { _isActive = value; } }
        public int OrderIndex
        { get { return _orderIndex; } set { _orderIndex = value; } }
        public string IsReadOnly
        { get { return _isRedOnly; } set { _isRedOnly = value; } }

    }

    /// <summary>
    /// Holds root causes read from a reply's results list, along with the reply text.
    /// </summary>
    internal sealed class RootCauseResponse
    {
        private string rawJson;
        private List<RootCause> _rootCauses;

        public RootCauseResponse()
        {
        }

        public string RawJsonResponse
        {
            get => rawJson;
            set => rawJson = value;
        }
        public List<RootCause> RootCauses
        {
            get => _rootCauses;
            set => _rootCauses = value;
        }

        /// <summary>
        /// Sets rawJson to the list's JSON text and returns null when deserialization yields null.
        /// The local _rootCauses hides the field, so RootCauses is not set here; callers assign the
        /// returned list.
        /// </summary>
        internal List<RootCause> DeserializeTasksJson(System.Collections.ArrayList resposneString)
        {
            rawJson = JsonHelper.ToStringOrEmpty(resposneString);

            var json = JsonHelper.Deserialize<Dictionary<string, object>[]>(JsonHelper.ToStringOrEmpty(resposneString));
            List<RootCause> _rootCauses = new List<RootCause>();
            if (json != null)
            {

                // Each dictionary becomes one RootCause with its id, its title and its own
                // serialized JSON.
                _rootCauses = json.Select(dictionary => new RootCause
                {
                    Title = HttpRequestExtensions.GetValueOrDefault<string>(dictionary, "title"),
                    Id = HttpRequestExtensions.GetValueOrDefault<string>(dictionary, "id"),
                    RawJsonResponse = JsonHelper.ToStringOrEmpty(dictionary)

                }).ToList();

                return _rootCauses;
            }
            return null;
        }

        /// <summary>
        /// Reads the root causes of a reply's results list (key StringTable2 121212); a reply
        /// without that list leaves an empty list. RawJsonResponse keeps the whole reply.
        /// </summary>
        internal void Load(string response)
        {
            object results = null;
            Dictionary<string, object> root = JsonHelper.Deserialize<Dictionary<string, object>>(response);
            // A reply that does not parse to a dictionary skips the lookup, leaving results null.
            root?.TryGetValue(StringTable2.Get(121212), out results);
            // Any non-list value, a missing key, or a null from DeserializeTasksJson falls through
            // to an empty list, so RootCauses is never null after Load.
            RootCauses = (results is System.Collections.ArrayList list ? DeserializeTasksJson(list) : null) ?? new List<RootCause>();
            // Runs after DeserializeTasksJson, replacing the list text it stored in rawJson with
            // the full reply.
            RawJsonResponse = response;
        }
    }

    /// <summary>
    /// Holds raw JSON and a root-cause list read from one page of a paged reply.
    /// </summary>
    internal sealed class RootCauseListResponse
    {
        private string rawJson;
        private List<RootCause> _rootCauses;

        public RootCauseListResponse()
        {
        }

        public string RawJsonResponse
        {
            get => rawJson;
            set => rawJson = value;
        }
        public List<RootCause> RootCauses
        {
            get => _rootCauses;
            set => _rootCauses = value;
        }

        /// <summary>
        /// Reads one page the same way as RootCauseResponse.Load.
        /// </summary>
        internal void Load(string response)
        {
            // A new RootCauseResponse per page keeps earlier pages' state out; the list below is
            // that object's list, not a copy.
            var page = new RootCauseResponse();
            page.Load(response);
            RootCauses = page.RootCauses;
            RawJsonResponse = response;
        }
    }

    /// <summary>
    /// One root cause: its id, its title and the JSON text of its own entry.
    /// </summary>
    internal sealed class RootCause
    {
        private string rawJson;
        private string _id;
        private string _title;

        public string RawJsonResponse
        {
            get => rawJson;
            set => rawJson = value;
        }
        public string Id
        {
            get => _id;
            set => _id = value;
        }
        public string Title
        {
            get => _title;
            set => _title = value;
        }
    }
}

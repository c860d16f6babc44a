using System.Collections.Generic;
using Newtonsoft.Json;

namespace alleBex.Lorbenix.Common.Responses
{
    /// <summary>
    /// A page of a paged reply; DataSetSize is the size of the whole set.
    /// </summary>
    public class PagedDataBase
    {
        [JsonProperty("dataSetSize")]
        public int DataSetSize { get; set; }
    }

    /// <summary>
    /// The error body of a failed request: a message and the validation errors by field.
    /// </summary>
    public class Error
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("validationErrors")]
        public Dictionary<string, List<string>> ValidationErrors { get; set; }
    }
}

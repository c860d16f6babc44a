/*
 * Holds one element of FileItem3.Path: Json.NET maps the id, versionId and name keys onto settable
 * properties, and any absent key leaves its property null.
 */
using Newtonsoft.Json;

namespace App
{
    internal sealed class FilePathEntry
    {
        private string _id;
        private string _versionId;
        private string _name;

        [JsonProperty("id")]
        public string Id { get { return _id; } set { _id = value; } }

        [JsonProperty("versionId")]
        public string VersionId { get { return _versionId; } set { _versionId = value; } }

        [JsonProperty("name")]
        public string Name { get { return _name; } set { _name = value; } }
    }
}

/*
 * Holds one file entry as read from or written to JSON with Json.NET. Each property is a plain
 * get/set over a private field, and its JsonProperty attribute fixes the camelCase key it matches.
 * The nested Path array deserializes into FilePathEntry objects, so both types must follow the
 * same payload shape. Nothing here checks or links the values; any rules about them belong to the
 * callers.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace App
{
    internal sealed class FileItem3
    {
        private string _id;
        private string _name;
        private string _type;
        private string _versionId;
        private string _parentId;
        private string _parentType;
        /// <summary>
        /// Json.NET parses createdOn and modifiedOn into DateTime. A missing key leaves
        /// DateTime.MinValue rather than null, so callers cannot tell an absent date from a real
        /// one.
        /// </summary>
        private System.DateTime _createdOn;
        private System.DateTime _modifiedOn;
        /// <summary>
        /// Size and Revision are non-nullable, so an absent key gives 0, while an explicit JSON
        /// null makes Json.NET throw during conversion.
        /// </summary>
        private long _size;
        private string _projectId;
        private int _revision;
        private bool _hidden;
        /// <summary>
        /// ThumbnailUrl, Path and Tags stay null, not empty, when their keys are missing.
        /// </summary>
        private string[] _thumbnailUrl;
        private string _hash;
        private string _status;
        private FilePathEntry[] _path;
        /// <summary>
        /// Tags elements have no declared type, so their runtime types depend on what the JSON
        /// holds.
        /// </summary>
        private object[] _tags;
        private string _thumbStatus;
        private string _permission;

        [JsonProperty("id")]
        public string Id { get { return _id; } set { _id = value; } }

        [JsonProperty("name")]
        public string Name { get { return _name; } set { _name = value; } }

        [JsonProperty("type")]
        public string Type { get { return _type; } set { _type = value; } }

        [JsonProperty("versionId")]
        public string VersionId { get { return _versionId; } set { _versionId = value; } }

        [JsonProperty("parentId")]
        public string ParentId { get { return _parentId; } set { _parentId = value; } }

        [JsonProperty("parentType")]
        public string ParentType { get { return _parentType; } set { _parentType = value; } }

        [JsonProperty("createdOn")]
        public System.DateTime CreatedOn { get { return _createdOn; } set { _createdOn = value; } }

        [JsonProperty("modifiedOn")]
        public System.DateTime ModifiedOn { get { return _modifiedOn; } set { _modifiedOn = value; } }

        [JsonProperty("size")]
        public long Size { get { return _size; } set { _size = value; } }

        [JsonProperty("projectId")]
        public string ProjectId { get { return _projectId; } set { _projectId = value; } }

        [JsonProperty("revision")]
        public int Revision { get { return _revision; } set { _revision = value; } }

        [JsonProperty("hidden")]
        public bool Hidden { get { return _hidden; } set { _hidden = value; } }

        [JsonProperty("thumbnailUrl")]
        public string[] ThumbnailUrl { get { return _thumbnailUrl; } set { _thumbnailUrl = value; } }

        [JsonProperty("hash")]
        public string Hash { get { return _hash; } set { _hash = value; } }

        [JsonProperty("status")]
        public string Status { get { return _status; } set { _status = value; } }

        [JsonProperty("path")]
        public FilePathEntry[] Path { get { return _path; } set { _path = value; } }

        [JsonProperty("tags")]
        public object[] Tags { get { return _tags; } set { _tags = value; } }

        [JsonProperty("thumbStatus")]
        public string ThumbStatus { get { return _thumbStatus; } set { _thumbStatus = value; } }

        [JsonProperty("permission")]
        public string Permission { get { return _permission; } set { _permission = value; } }
    }

}

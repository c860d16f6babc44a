/*
 * Describes the JSON shape of a single document file for Newtonsoft.Json, each mapped property
 * given an explicit lowercase key. Besides its own identity and version fields, a file records its
 * parent's id, version id and type, so its link to a container is kept as values rather than an
 * object reference. Creator and modifier appear as plain strings, not as the user objects a folder
 * carries. One property, Source, is kept out of JSON entirely and can hold any object.
 */
using Newtonsoft.Json;
namespace App
{
    /// <summary>
    /// Backing-field properties and auto-properties behave alike here, storing whatever is assigned
    /// without checks.
    /// </summary>
    internal sealed class DocumentFile
    {
        private string id;
        private string versionId;
        private string parentId;
        private string parentVersionId;
        private string parentType;
        private string name;
        private string type;
        private string projectId;
        /// <summary>
        /// Held as long, so values past int's 2,147,483,647 limit still fit.
        /// </summary>
        private long size;
        /// <summary>
        /// A single string, while DocumentFolder.Path is an array of PathSegment, so the two are
        /// read differently.
        /// </summary>
        private string path;
        private string thumbnailUrl;
        /// <summary>
        /// Plain strings here, unlike the CreatorUser and ModifierUser objects on DocumentFolder.
        /// </summary>
        private string createdBy;
        private string modifiedBy;
        /// <summary>
        /// Both dates stay DateTime.MinValue when their keys are absent from the JSON.
        /// </summary>
        private System.DateTime createdOn;
        private System.DateTime modifiedOn;
        private object source;

        public DocumentFile()
        {
        }

        [JsonProperty("id")]
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        [JsonProperty("versionId")]
        public string VersionId
        {
            get
            {
                return versionId;
            }
            set
            {
                versionId = value;
            }
        }

        [JsonProperty("parentId")]
        public string ParentId
        {
            get
            {
                return parentId;
            }
            set
            {
                parentId = value;
            }
        }

        [JsonProperty("parentVersionId")]
        public string ParentVersionId
        {
            get
            {
                return parentVersionId;
            }
            set
            {
                parentVersionId = value;
            }
        }

        [JsonProperty("parentType")]
        public string ParentType
        {
            get
            {
                return parentType;
            }
            set
            {
                parentType = value;
            }
        }

        [JsonProperty("name")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        [JsonProperty("type")]
        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        [JsonProperty("projectId")]
        public string ProjectId
        {
            get
            {
                return projectId;
            }
            set
            {
                projectId = value;
            }
        }

        [JsonProperty("size")]
        public long Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }

        [JsonProperty("path")]
        public string Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }

        [JsonProperty("thumbnailUrl")]
        public string ThumbnailUrl
        {
            get
            {
                return thumbnailUrl;
            }
            set
            {
                thumbnailUrl = value;
            }
        }

        [JsonProperty("createdBy")]
        public string CreatedBy
        {
            get
            {
                return createdBy;
            }
            set
            {
                createdBy = value;
            }
        }

        [JsonProperty("modifiedBy")]
        public string ModifiedBy
        {
            get
            {
                return modifiedBy;
            }
            set
            {
                modifiedBy = value;
            }
        }

        [JsonProperty("createdOn")]
        public System.DateTime CreatedOn
        {
            get
            {
                return createdOn;
            }
            set
            {
                createdOn = value;
            }
        }

        [JsonProperty("modifiedOn")]
        public System.DateTime ModifiedOn
        {
            get
            {
                return modifiedOn;
            }
            set
            {
                modifiedOn = value;
            }
        }

        /// <summary>
        /// No JsonProperty attribute, so its key follows the serializer's default naming.
        /// </summary>
        public alleBex.Trimble.Dto.ConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Version is a string and VersionNumber a separate long; nothing keeps the two in step,
        /// and VersionNumber reads 0 when absent.
        /// </summary>
        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("versionNumber")]
        public long VersionNumber { get; set; }

        [JsonProperty("lmvUrn")]
        public string LmvUrn { get; set; }

        [JsonProperty("ufId")]
        public string UfId { get; set; }

        [JsonProperty("docRootFileUfId")]
        public string DocRootFileUfId { get; set; }

        /// <summary>
        /// JsonIgnore keeps this out of both writing and reading, so it lives only in memory and a
        /// file read from JSON has null here until code sets it.
        /// </summary>
        [JsonIgnore]
        public object Source
        {
            get
            {
                return source;
            }
            set
            {
                source = value;
            }
        }
    }
}

/*
 * Describes the JSON shape of a document folder and of the two user records nested in it, for
 * Newtonsoft.Json to read and write. DocumentFolder maps each scalar field to a fixed lowercase
 * key and holds a CreatorUser and a ModifierUser, which have the same five string fields but are
 * distinct types. A folder can hold child folders and files, so instances form a tree whose depth
 * comes only from the data. No property checks, converts or derives anything.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// Each JsonProperty name is written out, so renaming a C# property leaves its JSON key
    /// unchanged.
    /// </summary>
    internal sealed class DocumentFolder
    {
        private string id;

        private string name;

        private string versionId;

        private string parentId;

        private string type;

        private string permission;

        private CreatorUser createdBy;

        private ModifierUser modifiedBy;

        private long size;

        private string projectId;

        /// <summary>
        /// Stays at default(DateTime), which is DateTime.MinValue, when the JSON omits the key, so
        /// a missing date reads as year 1 rather than null.
        /// </summary>
        private DateTime createdOn;

        private DateTime modifiedOn;

        /// <summary>
        /// Stored as given and never compared with Folders, so a folder can report true here while
        /// Folders is empty.
        /// </summary>
        private bool hasChildren;

        /// <summary>
        /// This and files below start as empty arrays, so enumerating Folders or Files on a new
        /// instance yields zero items instead of throwing NullReferenceException.
        /// </summary>
        private IEnumerable<DocumentFolder> folders = Array.Empty<DocumentFolder>();

        private IEnumerable<DocumentFile> files = Array.Empty<DocumentFile>();

        public DocumentFolder()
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

        /// <summary>
        /// Has no JsonProperty attribute, unlike its neighbours, so its JSON key follows the
        /// serializer's default naming.
        /// </summary>
        public alleBex.Trimble.Dto.ConnectionType ConnectionType { get; set; }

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

        [JsonProperty("permission")]
        public string Permission
        {
            get
            {
                return permission;
            }
            set
            {
                permission = value;
            }
        }

        /// <summary>
        /// A nested CreatorUser object here, whereas DocumentFile keeps its creator as a plain
        /// string, so code walking folders and files meets both forms.
        /// </summary>
        [JsonProperty("createdBy")]
        public CreatorUser CreatedBy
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
        public ModifierUser ModifiedBy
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

        [JsonProperty("createdOn")]
        public DateTime CreatedOn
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
        public DateTime ModifiedOn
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

        [JsonProperty("hasChildren")]
        public bool HasChildren
        {
            get
            {
                return hasChildren;
            }
            set
            {
                hasChildren = value;
            }
        }

        /// <summary>
        /// The setter takes any value, null included, which replaces the empty default; a folder
        /// built by hand may therefore hold null here.
        /// </summary>
        public IEnumerable<DocumentFolder> Folders
        {
            get
            {
                return folders;
            }
            set
            {
                folders = value;
            }
        }

        /// <summary>
        /// IEnumerable offers no Add, so changing the contents through this property means
        /// assigning a new sequence.
        /// </summary>
        public IEnumerable<DocumentFile> Files
        {
            get
            {
                return files;
            }
            set
            {
                files = value;
            }
        }

        [JsonProperty("url")]
        public string Url { get; set; }

        /// <summary>
        /// Has no initializer, so unlike Folders and Files it stays null until set or read from
        /// JSON; it is a segment array, while DocumentFile.Path is one string.
        /// </summary>
        [JsonProperty("path")]
        public PathSegment[] Path { get; set; }
    }
    /// <summary>
    /// No field is required, so any of the five may be null after deserialization.
    /// </summary>
    internal sealed class CreatorUser
    {
        private string id;

        private string firstName;

        private string lastName;

        private string email;

        private string status;

        public CreatorUser()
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

        [JsonProperty("firstName")]
        public string FirstName
        {
            get
            {
                return firstName;
            }
            set
            {
                firstName = value;
            }
        }

        [JsonProperty("lastName")]
        public string LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                lastName = value;
            }
        }

        [JsonProperty("email")]
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }

        [JsonProperty("status")]
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }
    }
    /// <summary>
    /// Same fields and JSON keys as CreatorUser but a separate type, so one cannot stand in for the
    /// other without copying each field.
    /// </summary>
    internal sealed class ModifierUser
    {
        private string id;

        private string firstName;

        private string lastName;

        private string email;

        private string status;

        public ModifierUser()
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

        [JsonProperty("firstName")]
        public string FirstName
        {
            get
            {
                return firstName;
            }
            set
            {
                firstName = value;
            }
        }

        [JsonProperty("lastName")]
        public string LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                lastName = value;
            }
        }

        [JsonProperty("email")]
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }

        [JsonProperty("status")]
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

    }
}

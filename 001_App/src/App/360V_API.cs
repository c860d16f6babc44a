/*
 * Folder and file records from a remote API are described here as plain classes that
 * Newtonsoft.Json fills in by matching each JsonProperty name to a key in the response.
 * FolderRecord3 and FileEntry2 both derive from FolderItem5, so either kind can be handled through
 * that shared base type. A file record holds nested UserInfo4 objects for its creator and last
 * editor, and a list of FolderPathItem entries for its path. The four classes at the end declare
 * no JSON names, so their keys are their property names as written.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace App
{
    /// <summary>
    /// Maps one folder object from the folder response, with PascalCase keys such as FolderID and
    /// ParentSID.
    /// </summary>
    internal sealed class FolderRecord3 : FolderItem5
    {
        /// <summary>
        /// Empty public constructor that lets the serializer create the object before it sets each
        /// property from the JSON.
        /// </summary>
        public FolderRecord3()
        {

        }
        //V360 Folder API Response
        long folderId;
        /// <summary>
        /// Numeric id kept as long; if the key is missing from the JSON, the value stays 0.
        /// </summary>
        [JsonProperty("FolderID")]
        public long FolderID
        { get { return folderId; } set { folderId = value; } }

        long parentId;
        [JsonProperty("ParentID")]
        public long ParentID
        { get { return parentId; } set { parentId = value; } }

        /// <summary>
        /// String identifiers for the folder and its parent, held alongside the numeric FolderID
        /// and ParentID.
        /// </summary>
        string folderSid;
        [JsonProperty("FolderSID")]
        public string FolderSID
        { get { return folderSid; } set { folderSid = value; } }

        string folderName;
        [JsonProperty("FolderName")]
        public string FolderName
        { get { return folderName; } set { folderName = value; } }

        string parentSid;
        [JsonProperty("ParentSID")]
        public string ParentSID
        { get { return parentSid; } set { parentSid = value; } }

        string guid;
        [JsonProperty("GUID")]
        public string GUID
        { get { return guid; } set { guid = value; } }

        /// <summary>
        /// A missing Deleted key leaves this false, so absent means not deleted.
        /// </summary>
        bool deleted;
        [JsonProperty("Deleted")]
        public bool Deleted
        { get { return deleted; } set { deleted = value; } }

        string source;
        [JsonProperty("Source")]
        public string Source
        { get { return source; } set { source = value; } }

        long projectId;
        [JsonProperty("ProjectID")]
        public long ProjectID
        { get { return projectId; } set { projectId = value; } }

        /// <summary>
        /// The creation time stays as the raw string from the response and is not parsed into a
        /// date here.
        /// </summary>
        string whenCreated;
        [JsonProperty("WhenCreated")]
        public string WhenCreated
        { get { return whenCreated; } set { whenCreated = value; } }

        string createdBy;
        [JsonProperty("CreatedBy")]
        public string CreatedBy
        { get { return createdBy; } set { createdBy = value; } }
    }

    /// <summary>
    /// Maps one file or item object from a response that uses camelCase keys; unlike FolderRecord3,
    /// its ids are strings.
    /// </summary>
    internal sealed class FileEntry2 : FolderItem5
    {
        public FileEntry2()
        {

        }
        //V360 File API Response
        string id;
        [JsonProperty("id")]
        public string Id
        { get { return id; } set { id = value; } }

        string name;
        [JsonProperty("name")]
        public string Name
        { get { return name; } set { name = value; } }

        string type;
        [JsonProperty("type")]
        public string Type
        { get { return type; } set { type = value; } }

        string versionId;
        [JsonProperty("versionId")]
        public string VersionId
        { get { return versionId; } set { versionId = value; } }

        string parentId;
        [JsonProperty("parentId")]
        public string ParentId
        { get { return parentId; } set { parentId = value; } }

        string parentType;
        [JsonProperty("parentType")]
        public string ParentType
        { get { return parentType; } set { parentType = value; } }

        string permission;
        [JsonProperty("permission")]
        public string Permission
        { get { return permission; } set { permission = value; } }

        /// <summary>
        /// Deserialized from a nested JSON object into UserInfo4; it stays null when the key is
        /// absent.
        /// </summary>
        UserInfo4 createdBy;
        [JsonProperty("createdBy")]
        public UserInfo4 CreatedBy
        { get { return createdBy; } set { createdBy = value; } }

        string createdOn;
        [JsonProperty("createdOn")]
        public string CreatedOn
        { get { return createdOn; } set { createdOn = value; } }

        string modifiedOn;
        [JsonProperty("modifiedOn")]
        public string ModifiedOn
        { get { return modifiedOn; } set { modifiedOn = value; } }

        UserInfo4 modifiedBy;
        [JsonProperty("modifiedBy")]
        public UserInfo4 ModifiedBy
        { get { return modifiedBy; } set { modifiedBy = value; } }

        /// <summary>
        /// Held as long, so file sizes above the int range still fit.
        /// </summary>
        long size;
        [JsonProperty("size")]
        public long Size
        { get { return size; } set { size = value; } }

        string projectId;
        [JsonProperty("projectId")]
        public string ProjectId
        { get { return projectId; } set { projectId = value; } }

        bool hasChildren;
        [JsonProperty("hasChildren")]
        public bool HasChildren
        { get { return hasChildren; } set { hasChildren = value; } }

        /// <summary>
        /// Each element becomes a FolderPathItem; the list stays null, not empty, when the response
        /// has no path key.
        /// </summary>
        List<FolderPathItem> path;
        [JsonProperty("path")]
        public List<FolderPathItem> Path
        { get { return path; } set { path = value; } }

        /// <summary>
        /// Tags are kept as plain strings; the list is null when the key is absent.
        /// </summary>
        List<string> tags;
        [JsonProperty("tags")]
        public List<string> Tags
        { get { return tags; } set { tags = value; } }
    }
    /// <summary>
    /// Nested user object used for both CreatedBy and ModifiedBy on FileEntry2.
    /// </summary>
    internal sealed class UserInfo4
    {
        string id;
        [JsonProperty("id")]
        public string Id
        { get { return id; } set { id = value; } }

        string firstName;
        [JsonProperty("firstName")]
        public string FirstName
        { get { return firstName; } set { firstName = value; } }

        string lastName;
        [JsonProperty("lastName")]
        public string LastName
        { get { return lastName; } set { lastName = value; } }

        string email;
        [JsonProperty("email")]
        public string Email
        { get { return email; } set { email = value; } }

        string status;
        [JsonProperty("status")]
        public string Status
        { get { return status; } set { status = value; } }
    }
    /// <summary>
    /// One step in a file's path, giving the id, name and version id of that entry.
    /// </summary>
    internal sealed class FolderPathItem
    {
        string id;
        [JsonProperty("id")]
        public string Id
        { get { return id; } set { id = value; } }

        string name;
        [JsonProperty("name")]
        public string Name
        { get { return name; } set { name = value; } }

        string versionId;
        [JsonProperty("versionId")]
        public string VersionId
        { get { return versionId; } set { versionId = value; } }
    }
    /// <summary>
    /// Holds Id, Name, Size and VersionId, the same property names found on FileEntry2, without any
    /// JSON attributes.
    /// </summary>
    internal sealed class FileVersion
    {
        public FileVersion()
        { }

        public string Id { get; set; }

        public string Name { get; set; }

        public long Size { get; set; }

        public string VersionId { get; set; }
    }

    /// <summary>
    /// Pairs a folder name with a parent SID string, matching the names of two FolderRecord3
    /// properties.
    /// </summary>
    internal sealed class FolderReference
    {
        public FolderReference()
        { }

        public string FolderName { get; set; }

        public string ParentSID { get; set; }
    }
    /// <summary>
    /// Links a file name in a folder, given by a string id, to an outside location.
    /// </summary>
    internal sealed class ExternalFileLink
    {
        public ExternalFileLink()
        { }

        public string FolderId { get; set; }

        public string FileName { get; set; }

        public string ExternalLocation { get; set; }

        /// <summary>
        /// Defaults to false unless set.
        /// </summary>
        public bool Unmonitored { get; set; }
    }
    /// <summary>
    /// An integer id with an href string.
    /// </summary>
    internal sealed class LinkReference
    {
        public LinkReference()
        { }

        public int Id { get; set; }

        public string Href { get; set; }
    }

}
